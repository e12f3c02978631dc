/*
 * Helper methods for the TicketTitle form: they keep a form inside the screens' working area and
 * scale its minimum size, turn typed text into bounded integer or decimal strings, compute modulus
 * 11 check digits and prices with discount and VAT, grow arrays, and build diagnostic strings for
 * the operating system and IP address. The methods share state on the form: selectedLanguage picks
 * the message text, colorChangedText marks edited controls, and binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad control SaveErrorLogEntry, which GetInformationIpAddress uses to log a
 * failed host-name lookup. Each shorter overload forwards to a fuller one with default arguments.
 * Several parsers find the decimal separator by formatting a known number in the current culture.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Threading;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Net;

namespace Ekonomi
{
    public partial class TicketTitle : Form
    {
        /* The code block below is needed for forms that may be placed outside
           the visible parts of the screen and/or is too large to fit the
           workspace.
         */

        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool blnPrimaryScreen = true;
            int intMaxWidth = 0;
            // The height stays 700 only if no screen reports itself as primary; otherwise it is
            // the primary screen's working-area height. The width adds up every screen's
            // working-area width, so two screens 1920 wide give 3840.
            int intMaxHeight = 700;

            foreach (Screen scrScreen in Screen.AllScreens)
            {
                if (scrScreen.Primary == blnPrimaryScreen)
                {
                    Rectangle tmpArea = scrScreen.WorkingArea;
                    intMaxHeight = tmpArea.Height;
                }
                Rectangle tmpArea2 = scrScreen.WorkingArea;
                intMaxWidth = tmpArea2.Width + intMaxWidth;
            }

            string strStandard_ResetEkonomi = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
            // Each recognized language code selects its own text, and any code not listed falls
            // through to the final else text.
            if (selectedLanguage == "en")
                strStandard_ResetEkonomi = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
            else if (selectedLanguage == "no")
                strStandard_ResetEkonomi = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
            else if (selectedLanguage == "de")
                strStandard_ResetEkonomi = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
            else if (selectedLanguage == "fi")
                strStandard_ResetEkonomi = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
            else
                strStandard_ResetEkonomi = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

            // The user is asked only when the form's top-left corner lies within 3 pixels of the
            // right or bottom limit, or beyond it. With a limit of 3840, an X of 3838 already
            // triggers the question.
            if (intMaxWidth < form.Location.X + 3 | intMaxHeight < form.Location.Y + 3)
            {
                // Answering No returns before any clamping or scaling, so the form keeps its
                // position, size and minimum size.
                if (MessageBox.Show(this, strStandard_ResetEkonomi, GetMessageTitle(strStandard_ResetEkonomi), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                else
                    form.Location = new Point(3, 3);
            }
            // The form is pushed left so that its right edge meets the limit, but never left of 3.
            // A form 800 wide at X 3500 with a limit of 3840 moves to X 3040.
            if (form.Width + form.Location.X > intMaxWidth)
            {
                int intX = intMaxWidth - form.Width;
                if (intX < 3)
                    intX = 3;
                form.Location = new Point(intX, form.Location.Y);
            }
            if (form.Height + form.Location.Y > intMaxHeight)
            {
                int intY = intMaxHeight - form.Height;
                if (intY < 3)
                    intY = 3;
                form.Location = new Point(form.Location.X, intY);
            }
            // Positions left of or above the virtual screen's origin are reset to 3, which can
            // happen after the clamping above on monitor layouts with negative coordinates.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new Point(form.Location.X, 3);

            // The result is 6 pixels under the available space but never below the form's
            // minimum size.
            int intWidth;
            if (form.Width > intMaxWidth)
            {
                intWidth = intMaxWidth - 6;
                if (intWidth < form.MinimumSize.Width)
                    intWidth = form.MinimumSize.Width;
                form.Size = new Size(new Point(intWidth, form.Height));
            }
            if (form.Height > intMaxHeight)
            {
                int intHeight = intMaxHeight - 6;
                if (intHeight < form.MinimumSize.Height)
                    intHeight = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, intHeight));
            }
            // Minimum-size scaling runs only when an automatic scale ratio above 1 is set. It runs
            // after the size checks, so a larger minimum size can make the form bigger again.
            if (autoScaleRatioX > 1.0 | autoScaleRatioY > 1.0)
            {
                // A form whose minimum and maximum sizes are equal in both directions has a fixed
                // size and is left unscaled.
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                    return;

                // Only the ratio's excess over 1 is scaled. With autoScaleRatioX 1.5 and ratioX
                // 0.25, dblRatioX is 1.125, so a minimum width of 400 becomes 450.
                double dblRatioX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
                double dblRatioY = (autoScaleRatioY - 1.0) * ratioY + 1.0;

                int intMinWidth = form.MinimumSize.Width;
                int intMinHeight = form.MinimumSize.Height;

                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    intMinWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblRatioX);
                    if (intMinWidth > form.MaximumSize.Width)
                    {
                        // A maximum of 0 means no maximum in Windows Forms, so in that case the
                        // scaled minimum is not capped.
                        if (form.MaximumSize.Width > 0)
                            intMinWidth = form.MaximumSize.Width;
                    }
                }

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    intMinHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblRatioY);
                    if (intMinHeight > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                            intMinHeight = form.MaximumSize.Height;
                    }
                }

                form.MinimumSize = new Size(intMinWidth, intMinHeight);
            }
        }

        private void CheckFormValues(Form form)
        {
            // The default applies a quarter of the horizontal and half of the vertical auto-scale
            // excess.
            CheckFormValues(form, 0.25, 0.5);
        }

        /* Calculates the modulus 11 check digit of a number */
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            // Both inputs are filtered before use. A number with no digits left gives an empty
            // check digit.
            if (String.IsNullOrEmpty(number))
                return "";

            // The multiplier string is doubled until it is longer than the number, so every digit
            // has a weight.
            if (multipliers.Length > 0)
            {
                // The multiplier string grows by doubling until it is at least as long as the
                // number. For example, "212" against a 7-digit number becomes "212212" and then
                // "212212212212".
                for (int i = 0; multipliers.Length < number.Length; ++i)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            int[] intMod = new int[number.Length];
            for (int i = 0; i < intMod.Length; ++i)
            {
                intMod[i] = 0;
            }

            // The digits are stored in reverse order, so intMod[0] holds the rightmost digit and
            // the weights are applied from the right.
            for (short shoLoop = Convert.ToInt16((double)(number.Length - 1)); shoLoop >= 0; shoLoop--)
                intMod[shoLoop] = Convert.ToInt32(number.Substring(number.Length - shoLoop - 1, 1));

            int intMultiply = 2;
            int intSum = 0;
            // Without multipliers the weights cycle 2 to 7 from the rightmost digit. For "1234"
            // the sum is 4·2 + 3·3 + 2·4 + 1·5 = 30.
            if (multipliers == "")
            {
                for (short shoLoop = 0; shoLoop < intMod.Length; shoLoop++)
                {
                    intSum = intMod[shoLoop] * intMultiply + intSum;
                    ++intMultiply;
                    if (intMultiply > 7)
                        intMultiply = 2;
                }
            }
            else
            {
                // The first multiplier digit weights the rightmost number digit, the second the
                // next digit to its left, and so on.
                for (short shoLoop = 0; shoLoop < intMod.Length; shoLoop++)
                    intSum = Convert.ToInt32(multipliers.Substring(shoLoop, 1)) * intMod[shoLoop] + intSum;
            }

            // The remainder is found as the fractional part of sum/11. For a sum of 30 that part
            // is 0.7272…, and multiplied by 11 it is 8. A fraction close to 0 means the remainder
            // is 0 and the digit is "0".
            double dblMod11 = (double)intSum / 11;
            double dblCC = dblMod11 - Convert.ToDouble(intSum / 11);
            if (dblCC < 0.001 & dblCC > -0.001)
                return "0";

            // The check digit is 11 minus the remainder, so a sum of 30 gives 3. Convert.ToInt16
            // rounds the result, which absorbs floating-point error. A remainder of 1 gives 10,
            // which is returned as charX.
            dblCC = 11 - dblCC * 11;
            if (Convert.ToInt16(dblCC) == 10)
                return charX;

            return Convert.ToString(Convert.ToInt16(dblCC));
        }

        /* Calculates the modulus 11 check digit of a number */
        private string GetMod11(string number, string multipliers)
        {
            // Uses the weights given in multipliers and "X" as the digit for a result of 10.
            return GetMod11(number, multipliers, "X");
        }

        /* Calculates the modulus 11 check digit of a number */
        private string GetMod11(string number)
        {
            // Uses the cycling 2 to 7 weights and "X" as the digit for a result of 10.
            return GetMod11(number, "", "X");
        }

        /* Returns a string with numbers only */
        private string GetIntFromString(string @string, bool allowNegative)
        {
            // A max of 0 and a min of 0 leave the digit string unbounded and unparsed.
            return GetIntFromString(@string, allowNegative, 0);
        }

        /* Returns a string with numbers only */
        private string GetIntFromString(string @string)
        {
            // Minus signs are dropped and no bounds are applied.
            return GetIntFromString(@string, false, 0);
        }

        /* Returns a string with numbers only. The number is kept between min and max
           when any of them is stated. */
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // This is only a constant for comparisons.
            bool blnNegative = true;

            // A negative min allows a leading minus even when allowNegative is false.
            bool blnMinNegative = min < 0 || allowNegative;

            string w, str = "";

            @string = @string.Trim();
            for (short shoLoop = 0; shoLoop < @string.Length; shoLoop++)
            {
                w = @string.Substring(shoLoop, 1);
                // A minus sign survives only as the first character after trimming and only when
                // allowNegative is set or min is negative. All other non-digits are dropped, so
                // "-12a5" becomes "-125".
                if (w == "0" || w == "1" || w == "2" || w == "3" || w == "4" || w == "5" || w == "6" || w == "7" || w == "8" || w == "9" || (w == "-" && blnMinNegative == blnNegative && shoLoop == 0))
                {
                    str = str + w;
                }
            }

            // Bounds apply only when max is positive or min is negative. Otherwise the raw digit
            // string is returned, possibly empty or just "-".
            if (max > 0 || min < 0)
            {
                long lngInt = 0;
                try
                {
                    // An empty string, a lone "-" or more digits than Int64 holds fails to convert
                    // and leaves 0, which is then clamped. For example, "abc" with min 5 and max
                    // 10 returns "5".
                    lngInt = Convert.ToInt64(str);
                }
                catch (Exception) { }

                // max is tested first. With max 0 and min -5, "-7" becomes "-5", and any positive
                // input becomes "0".
                if (lngInt > max)
                    lngInt = max;
                else if (lngInt < min)
                    lngInt = min;

                str = Convert.ToString(lngInt);
            }

            return str;
        }

        /* Returns a string with numbers only. If max is stated then the number can't be further
           away from 0 than max. */
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool blnNegative = true;
            // allowNegative gives the range -max to max, so ("-250", true, 100) returns "-100".
            // Otherwise the minus is stripped and ("-250", false, 100) returns "100". With max 0
            // no bounds apply in either case.
            if (allowNegative == blnNegative)
                return GetIntFromString(@string, true, max, -max);
            return GetIntFromString(@string, allowNegative, max, 0);
        }

        /* Returns a valid decimal number as a string */
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        /* Returns a valid decimal number as a string */
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /* Returns a valid decimal number as a string. If max is stated then the number can't be further
           away from 0 than max. */
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool blnNegative = true;
            @string = @string.Trim();

            string w, strString = "";
            double dblValue = 0;
            short shoLoop;
            string strValueString;
            bool blnDecimal = false;

            // Digits are kept, a minus is kept only as the first character when allowed, and only
            // the first "," or "." is kept. Later separators are dropped, so "1.234,5" becomes
            // "1.2345".
            for (shoLoop = 0; shoLoop < @string.Length; shoLoop++)
            {
                w = @string.Substring(shoLoop, 1);
                if (w == "0" || w == "1" || w == "2" || w == "3" || w == "4" || w == "5" || w == "6" || w == "7" || w == "8" || w == "9"
                | (w == "-" && allowNegative == blnNegative && shoLoop == 0))
                {
                    strString = strString + w;
                }
                else if ((w == "," || w == ".") && blnDecimal == false)
                {
                    strString = strString + w;
                    blnDecimal = true;
                }
            }

            // With max 0 the filtered text is returned without parsing, keeping whichever
            // separator was typed. It may be empty.
            if (max != 0.0)
            {
                // Formatting 12.34 shows whether the current culture uses "," or "." as its
                // decimal separator, and the text is rewritten to match before parsing.
                double dblTest = 12.34;
                strValueString = Convert.ToString(dblTest);
                if (strValueString.Contains(","))
                    strString = strString.Replace(".", ",");
                else if (strValueString.Contains("."))
                    strString = strString.Replace(",", ".");
                dblValue = 0;
                try
                {
                    // Text that still fails to parse counts as 0 before clamping.
                    dblValue = Convert.ToDouble(strString);
                }
                catch (Exception) { }

                if (dblValue > max)
                    dblValue = max;
                // With negatives allowed the value is held within -max to max. Otherwise it is
                // held within 0 to max. For example, "12,5" with max 10 returns "10".
                if (allowNegative == blnNegative)
                {
                    double dblMinValue = -max;
                    if (dblValue < dblMinValue)
                        dblValue = dblMinValue;
                }
                else if (!allowNegative && dblValue < 0.0)
                    dblValue = 0.0;

                // The result is formatted in the current culture, so its separator may differ from
                // the typed one.
                strString = Convert.ToString(dblValue);
            }

            return strString;
        }

        /* Check if the string is possible to convert to Int64/LongLong and that its value is greater than 0 */
        private bool CheckIntString(string @string)
        {
            short shoLoop;
            string strTest;
            // Strings under 12 characters must parse as Int64 and be greater than 0. Leading or
            // trailing spaces are accepted by Convert.ToInt64.
            if (@string.Length < 12)
            {
                try
                {
                    return Convert.ToInt64(@string) > 0;
                }
                catch (Exception) { return false; }
            }
            else
            {
                // Longer strings are checked in 10-character chunks after padding with zeros. A
                // length of 25 gives 3 chunks, the last made of 5 characters and 5 zeros. Each
                // chunk must only parse, so the greater-than-zero test is not applied here.
                short shoCorrections = Convert.ToInt16(Math.Truncate(Convert.ToDouble(@string.Length / 10.0)) + 1);
                @string = @string + "000000000000000000000";
                for (shoLoop = 0; shoLoop < shoCorrections; shoLoop++)
                {
                    strTest = @string.Substring(shoLoop * 10, 10);
                    try
                    {
                        Convert.ToInt64(strTest);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /* Removes selected items from a listview */
        private void RemoveSelectedItems(ListView listView)
        {
            bool blnSelected = true;
            int intLineFromEnd;
            int intIndex = listView.Items.Count - 1;
            // Items are removed from the end backwards, so each removal leaves the indexes of the
            // items not yet visited unchanged.
            for (intLineFromEnd = listView.Items.Count - 1; intLineFromEnd > -1; intLineFromEnd--)
            {
                if (listView.Items[intLineFromEnd].Selected == blnSelected)
                {
                    // intIndex ends at the lowest removed position. If nothing was selected, it
                    // stays at the last index.
                    if (intLineFromEnd < intIndex)
                        intIndex = intLineFromEnd;
                    listView.Items.RemoveAt(intLineFromEnd);
                }
            }

            if (listView.Items.Count < 1)
                return;

            // The item now at the first removed position gets the selection. If that position is
            // past the end, the last item gets it. For example, removing items 1 and 3 of 5
            // selects the item that was at 2. With no selection, the last item becomes selected.
            if (listView.Items.Count - 1 < intIndex)
                listView.Items[listView.Items.Count - 1].Selected = true;
            else
                listView.Items[intIndex].Selected = true;
            listView.Select();
        }

        /* Collects the operating system version as a string */
        private string GetInformationOsVersion()
        {
            string strString;

            OperatingSystem osOS = Environment.OSVersion;

            // Any PlatformID other than the three Win32 values, including non-Windows platforms,
            // is labeled "WinCE".
            if (osOS.Platform == PlatformID.Win32NT)
            {
                strString = "Win32NT";
            }
            else if (osOS.Platform == PlatformID.Win32S)
            {
                strString = "Win32S";
            }
            else if (osOS.Platform == PlatformID.Win32Windows)
            {
                strString = "Win32Windows";
            }
            else
            {
                strString = "WinCE";
            }

            Version versVersion = osOS.Version;
            if (versVersion != null)
            {
                // The other version parts are cast to short, so values above 32767
                // wrap around.
                short shoBuild = (short)versVersion.Build;
                short shoMajor = (short)versVersion.Major;
                short shoMinor = (short)versVersion.Minor;
                // The revision comes from the operating system and is kept as int.
                int shoRevision = versVersion.Revision;

                // The parts are written in the order Major.Minor.Revision.Build. For example,
                // Major 6, Minor 1, Revision 0 and Build 7601 give "Win32NT 6.1.0.7601 (Windows 7
                // / Win2008Server R2)".
                strString = strString + " " + Convert.ToString(shoMajor) + "." + Convert.ToString(shoMinor) + "." + Convert.ToString(shoRevision) + "." + Convert.ToString(shoBuild);

                // A name is appended only for the listed major, minor and build combinations. Any
                // other version gets no suffix.
                if (shoMajor == 4)
                {
                    if (shoMinor == 1)
                        strString = strString + " (WinNT)";
                    else if (shoMinor == 10)
                        strString = strString + " (Windows 98)";
                    else if (shoMinor == 90)
                        strString = strString + " (Windows Me)";
                }
                else if (shoMajor == 5)
                {
                    if (shoMinor == 0)
                        strString = strString + " (Windows 2000)";
                    else if (shoMinor == 1)
                    {
                        if (shoBuild == 2600)
                            strString = strString + " (Windows XP)";
                    }
                    else if (shoMinor == 2)
                    {
                        if (shoBuild == 3790)
                            strString = strString + " (Windows XP 64-bit)";
                    }
                }
                else if (shoMajor == 6)
                {
                    if (shoMinor == 0)
                    {
                        if (shoBuild == 6000)
                            strString = strString + " (Vista / Win2008Server)";
                    }
                    else if (shoMinor == 1)
                    {
                        // This test compares the OS build read above.
                        if (shoBuild >= 7600)
                            strString = strString + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (shoMinor == 2)
                    {
                        strString = strString + " (Windows 8 / Win2012Server)";
                    }
                    else if (shoMinor == 3)
                    {
                        strString = strString + " (Windows 8.1 / Win2012Server R2)";
                    }

                }
                else if (shoMajor == 10)
                {
                    strString = strString + " (Windows 10)";
                }
            }
            return strString;
        }

        /* Collects this program's internet address as a string */
        private string GetInformationIpAddress()
        {
            short shoLoop;
            string strAddress, strAddressWords;
            string[] strElement;
            string strComputerName = "";

            try
            {
                // A failed host-name lookup is written to the error log and gives an empty result.
                strComputerName = Dns.GetHostName();
            }
            catch (Exception error2)
            {
                DateTime dteStart = DateTime.Now;
                SaveErrorLogEntry(dteStart, "Exception on System::Net::Dns::GetHostName()", error2.Message);
                return "";
            }

            // The host-entry lookup is outside the try, so its exceptions reach the caller.
            IPHostEntry ipipHostEntry = Dns.GetHostEntry(strComputerName);
            for (shoLoop = 0; shoLoop < ipipHostEntry.AddressList.Length; shoLoop++)
            {
                strAddress = ipipHostEntry.AddressList[shoLoop].ToString();
                // Reaching the loopback address returns an empty string at once, even if later
                // addresses in the list would qualify.
                if (strAddress == "127.0.0.1")
                    return "";
                strAddressWords = strAddress.Replace(".", " ");
                if (CountWords(strAddressWords) == 4)
                {
                    strElement = GetWords(strAddressWords);
                    // An address is accepted only if its dot-separated parts form four words, each
                    // of at most 3 characters and parsing to less than 1000. Addresses without
                    // dots, such as IPv6 ones, are skipped. A part that fails to parse makes the
                    // loop go on to the next address.
                    if (strElement[0].Length < 4 & strElement[1].Length < 4 & strElement[2].Length < 4 & strElement[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(strElement[0]) < 1000 & Convert.ToInt16(strElement[1]) < 1000 & Convert.ToInt16(strElement[2]) < 1000 & Convert.ToInt16(strElement[3]) < 1000)
                            {
                                return strAddress;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }

            return "";
        }

        /* Validates string and changes characters that may damage the database */
        private string ProperSqlString(string text, int maxLength)
        {
            // null gives an empty string rather than an exception.
            if (text == null)
                return "";
            // Apostrophes become acute accents and curly braces become parentheses before
            // truncation.
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            // The text is cut to maxLength characters. For example, "abcdef" with 4 returns
            // "abcd".
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }

        /* Validates string and changes characters that may damage the database */
        private string ProperSqlString(string text)
        {
            // The very large limit means the text is in practice never truncated.
            return ProperSqlString(text, 999999999);
        }

        /* Calculates the agreement price */
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // The discount is a percentage turned into a factor, so 10 becomes 0.9.
            discount = (100.0 - discount) / 100.0;
            double dblPrice;
            // With billIntervallDays under 1 the price is treated as per 12 months and multiplied
            // by the interval in months. Price 1200, amount 2, discount 10 and interval 3 give
            // 2·3·1200·0.9/12 = 540.
            if (billIntervallDays < 1)
            {
                dblPrice = amount * billIntervall * price * discount / 12.0;
            }
            else
            {
                // With a day count the price is prorated over 366 days. Price 366, amount 1, no
                // discount and 30 days give 30.
                dblPrice = amount * billIntervallDays * price * discount / 366.0;
            }
            // The result is rounded to cents through Convert.ToInt64, which rounds to the nearest
            // value and sends exact halves to the even neighbour.
            return Convert.ToDouble(Convert.ToInt64(dblPrice * 100.0)) / 100.0;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // vat is a percentage and the result is not rounded. 100 at 25 gives 125.
            return (vat + 100.0) * price / 100.0;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This is the inverse of CalculatePriceInclVat, so 125 at 25 gives 100. It is not
            // rounded.
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to cents. 99.99 at 25 gives 24.9975, which becomes 25.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Price times amount, less the percentage discount, rounded to cents. 20 times 3 at 15
            // gives 51.00.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }

        /// <summary>
        /// Returns a new array holding the old elements followed by increase empty strings. The old
        /// array is not changed, so the caller must keep the returned one. increase must not be
        /// negative, because the copy loop writes every old element into the new array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intIndex;
            int intCount = oldArray.Length;
            string[] newArray = new string[intCount + increase];
            for (int i = 0; i < intCount; ++i)
            {
                newArray[i] = oldArray[i];
            }
            for (intIndex = oldArray.Length; intIndex < newArray.Length; ++intIndex)
            {
                newArray[intIndex] = "";
            }
            return newArray;
        }

        /// <summary>
        /// Same pattern as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intIndex;
            int intCount = oldArray.Length;
            int[] newArray = new int[intCount + increase];
            for (int i = 0; i < intCount; ++i)
            {
                newArray[i] = oldArray[i];
            }
            for (intIndex = oldArray.Length; intIndex < newArray.Length; ++intIndex)
            {
                newArray[intIndex] = 0;
            }
            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intIndex;
            int intCount = oldArray.Length;
            short[] newArray = new short[intCount + increase];
            for (int i = 0; i < intCount; ++i)
            {
                newArray[i] = oldArray[i];
            }
            for (intIndex = oldArray.Length; intIndex < newArray.Length; ++intIndex)
            {
                newArray[intIndex] = 0;
            }
            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intIndex;
            int intCount = oldArray.Length;
            long[] newArray = new long[intCount + increase];
            for (int i = 0; i < intCount; ++i)
            {
                newArray[i] = oldArray[i];
            }
            for (intIndex = oldArray.Length; intIndex < newArray.Length; ++intIndex)
            {
                newArray[intIndex] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// Same pattern as IncreaseStringArray, with new slots set to false.
        /// </summary>
        private Boolean[] IncreaseBooleanArray(Boolean[] oldArray, int increase)
        {
            int intIndex;
            int intCount = oldArray.Length;
            Boolean[] newArray = new Boolean[intCount + increase];
            for (int i = 0; i < intCount; ++i)
            {
                newArray[i] = oldArray[i];
            }
            for (intIndex = oldArray.Length; intIndex < newArray.Length; ++intIndex)
            {
                newArray[intIndex] = false;
            }
            return newArray;
        }

        /// <summary>
        /// Each new slot reads the clock separately, so the added dates may differ slightly.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intIndex;
            int intCount = oldArray.Length;
            DateTime[] newArray = new DateTime[intCount + increase];
            for (int i = 0; i < intCount; ++i)
            {
                newArray[i] = oldArray[i];
            }
            for (intIndex = oldArray.Length; intIndex < newArray.Length; ++intIndex)
            {
                DateTime dteNow = DateTime.Now;
                newArray[intIndex] = dteNow;
            }
            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intIndex;
            int intCount = oldArray.Length;
            double[] newArray = new double[intCount + increase];
            for (int i = 0; i < intCount; ++i)
            {
                newArray[i] = oldArray[i];
            }
            for (intIndex = oldArray.Length; intIndex < newArray.Length; ++intIndex)
            {
                newArray[intIndex] = 0;
            }
            return newArray;
        }

        /* Calculates order agreement end date */
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            // An agreement that is not canceled gets an end 100 periods ahead of its start.
            if (!canceled)
                return agreementStart.AddMonths(length * 100);

            // The cancellation takes effect cancelTime months after cancelDate.
            DateTime dteEndTime = agreementStart.AddMonths(length);
            DateTime dteCancelTime = cancelDate.AddMonths(cancelTime);
            // As the end grows, the test fails once it reaches the effective cancel time, so the
            // result is the first period boundary on or after it, up to 1000 periods. With length
            // 12 and a cancel effect 17 months after the start, the end moves from 12 to 24
            // months. A length of 0 keeps the end at the start.
            for (short shoLoop = 0; shoLoop < 999; shoLoop++)
            {
                if (dteCancelTime > dteEndTime)
                    dteEndTime = agreementStart.AddMonths(length * (shoLoop + 2));
            }

            return dteEndTime;
        }

        /* Displays a message stating the the logged on user has no permission on this event */
        private void NoUserAccessMessage()
        {
            string strString = "The user has no permission.";
            // Codes not listed fall to the final else text.
            if (selectedLanguage == "en")
                strString = "The user has no permission.";
            else if (selectedLanguage == "no")
                strString = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                strString = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                strString = "Käyttäjälle puuttuu lupa.";
            else
                strString = "Användaren saknar behörighet.";

            // The caption comes from strStandard_Message, and unlike CheckFormValues the box has
            // no owner window.
            MessageBox.Show(strString, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string GetStringFromInternetAddress(string address)
        {
            string strReturnValue, strString = address;

            // Text without a dot is returned unchanged.
            if (!address.Contains("."))
                return address;

            string strTest;
            address = address.Replace(".", " ");
            // Dots become spaces and everything from the first "@" on is cut off, so only the part
            // before an email's "@" is used.
            for (short shoLoop = 0; shoLoop < address.Length; shoLoop++)
            {
                strTest = address.Substring(shoLoop, 1);
                if (strTest == "@")
                {
                    address = address.Substring(0, shoLoop);
                    break;
                }
            }

            // If nothing remains before the "@", the original address is returned.
            if (String.IsNullOrEmpty(address.Trim()))
                return strString;

            string[] aryWords = GetWords(address, " ");

            strReturnValue = "";
            for (short shoLoop = 0; shoLoop < aryWords.Length; shoLoop++)
            {
                if (aryWords[shoLoop].Length > 4 & !aryWords[shoLoop].Contains(":") & !aryWords[shoLoop].Contains("/") & !aryWords[shoLoop].Contains(","))
                {
                    if (strReturnValue != "")
                        strReturnValue = strReturnValue + " ";
                    strReturnValue = strReturnValue + aryWords[shoLoop];
                }
            }

            // If no word qualifies, the original address is returned.
            if (strReturnValue == "")
                return strString;

            return strReturnValue;
        }

        /* Saves an error message for the programmer */
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            // Each attempt opens ErrorLog.bin for appending and writes the date, the internal text
            // and the exception text as three length-prefixed strings. If maxSaveAttempts is 0 or
            // less, no attempt is made and false is returned.
            for (int intAttempts = 0; intAttempts < maxSaveAttempts; intAttempts++)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception) {
                    // The stream may still be null when opening failed. The resulting exception is
                    // swallowed, and the thread sleeps timeBetweenSaveLoad milliseconds before the
                    // next attempt.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception) { }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            // After every attempt has failed, the last stream is closed if possible and false is
            // returned.
            try
            {
                fileStream.Close();
            }
            catch (Exception) { }

            return false;
        }

        public void ProcessStart()
        {
            // Shows the wait cursor over this form. ProcessStop must be called afterwards to
            // restore it.
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }


        /* Calculate rounding */
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool blnDot = true;
            string strDot = "";
            double dblValue;

            // Formatting 1.2 reveals the current culture's decimal separator. Both "," and "." in
            // ConvertToPrice output are then mapped to it before parsing.
            string strDouble = System.Convert.ToString(1.2);
            if (strDouble.Contains(",") == blnDot)
                strDot = ",";
            if (strDouble.Contains(".") == blnDot)
                strDot = ".";

            dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVat), false, false).Replace(",", strDot).Replace(".", strDot));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false).Replace(",", strDot).Replace(".", strDot));
            // The round-off is the price including VAT minus the VAT and the price excluding VAT,
            // each passed through ConvertToPrice, with only the price including VAT using true as
            // its first flag.
            dblValue = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false).Replace(",", strDot).Replace(".", strDot)) - dblVat - dblPriceExcl;

            // A nonzero result is moved 0.00001 further from zero, and zero is returned as it is.
            if (dblValue > 0)
                dblValue = dblValue + 0.00001;
            else if (dblValue < 0)
                dblValue = dblValue - 0.00001;

            return dblValue;
        }

        /* Check if string contains characters that can't be used for webaddresses and email */
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool blnEmail = true;
            Byte[] intStr;
            // Each character is checked through its ASCII byte, and the string is rejected at the
            // first byte outside the accepted ranges. An empty string passes.
            intStr = Encoding.ASCII.GetBytes(@string);

            for (int i = 0; i < intStr.Length; ++i)
            {
                byte w = intStr[i];
                if (w == 46)
                    continue;
                if (w > 64 && w < 91)
                    continue;
                if (w > 96 && w < 123)
                    continue;
                if (w > 47 && w < 58)
                    continue;
                if (w == 33 || (w > 34 && w < 40)
                | w == 42 | w == 43 | w == 45 | w == 47 | w == 61 | w == 63)
                    continue;
                // This byte value is accepted only when email is true. The one-argument overload
                // passes true.
                if (w == 64 && email == blnEmail)
                    continue;
                if (w > 93 && w < 97)
                    continue;
                if (w > 122 && w < 127)
                    continue;
                if ((w == 140) || (w == 142) || (w == 156) || (w == 158) || (w == 159))
                    continue;
                if (w >= 192)
                    continue;

                return false;
            }

            return true;
        }

        /* Check if string contains characters that can't be used for webaddresses and email */
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {

            // Increment tiers: below 20 the step is 1, below 200 it is 10, below 2000 it is 100,
            // below 20000 it is 1000, and below 200000 it is 10000. At 200000 or above the
            // increment is left as it was. A value of 150 gives a step of 10.
            int intLevelOne = 20;
            int intLevelTwo = 200;

            if (numericUpDown.Value < intLevelOne)
            {
                decimal intIncrement = 1;
                numericUpDown.Increment = intIncrement;
            }
            else if (numericUpDown.Value < intLevelTwo)
            {
                decimal intIncrement = 10;
                numericUpDown.Increment = intIncrement;
            }
            else if (numericUpDown.Value < 2000)
            {
                decimal intIncrement = 100;
                numericUpDown.Increment = intIncrement;
            }
            else if (numericUpDown.Value < 20000)
            {
                decimal intIncrement = 1000;
                numericUpDown.Increment = intIncrement;
            }
            else if (numericUpDown.Value < 200000)
            {
                decimal intIncrement = 10000;
                numericUpDown.Increment = intIncrement;
            }
        }

        private void ValidateLabelChange(Label label)
        {
            // Sets the label's text colour to colorChangedText.
            label.ForeColor = this.colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the drop-down calendar's title and text colours change, not the date shown in
            // the box.
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }

        /* Removes inital zeros from a string */
        private string RemoveInitialZeros(string @string)
        {
            // The text is trimmed first. The loop runs at most once per original character and
            // stops at the first character that is not "0".
            @string = @string.Trim();
            int intSum;
            int intLength = @string.Length;
            for (intSum = 0; intSum < intLength; ++intSum)
            {
                if (@string.Length > 0)
                {
                    // Leading zeros are stripped one at a time, so "007" becomes "7", "0.5"
                    // becomes ".5", and "000" becomes an empty string.
                    if (@string.Substring(0, 1) == "0")
                        @string = @string.Substring(1, @string.Length - 1);
                    else
                        break;
                }
                else
                {
                    break;
                }
            }
            return @string;
        }
    }
}
