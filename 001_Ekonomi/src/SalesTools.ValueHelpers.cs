/*
 * Keeps forms on the visible desktop, filters and clamps numeric text typed by users, computes
 * modulus 11 check digits, prices, VAT and agreement end dates, grows arrays by copying, and
 * appends binary error-log entries with retries. The helpers keep no state of their own between
 * calls but read form fields: selectedLanguage picks message text, autoScaleRatioX and
 * autoScaleRatioY drive minimum-size scaling, colorChangedText marks edited controls, and
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad control logging. Many overloads only fill
 * in default arguments and forward to one full version. Decimal parsing finds the current
 * culture's separator by formatting 1.2 and rewrites the input to match before converting.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Ekonomi
{
    public partial class SalesTools : Form
    {
        // =============================================================
        // Function definitions =======================================
        // =============================================================

        // CheckFormValues to check that the user does not place the form outside the visible screens

        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // The bounds are formX1, the summed working-area widths of all screens, and formY1,
            // the primary screen's working-area height, which stays 700 if no screen reports
            // Primary. The form is then moved and shrunk to fit those bounds, and MinimumSize is
            // scaled up when an auto-scale ratio exceeds 1.
            bool val1 = true;
            int formX1 = 0;
            int formY1 = 700;
            string strText;
            int intX1;
            int intY1;
            Screen scr1;

            foreach (var scr in Screen.AllScreens)
            {
                scr1 = scr;
                if (scr1.Primary == val1)
                    formY1 = scr1.WorkingArea.Height;
                formX1 = scr1.WorkingArea.Width + formX1;
            }

            // The 3-pixel margin means a form just inside an edge still counts as placed. If the
            // user answers No, the method returns before any of the clamping or scaling below
            // runs. Yes moves the form to (3,3) first.
            if (formX1 < form.Location.X + 3 || formY1 < form.Location.Y + 3) // Position is outside the workarea
            {
                // Any language code other than en, no, de or fi falls back to the Swedish text.
                if (selectedLanguage == "en")
                    strText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    strText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    strText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    strText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    strText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

                if (MessageBox.Show(this, strText, GetMessageTitle(strText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                form.Location = new Point(3, 3);
            }

            // Check if the form is outside the current working area

            if (form.Width + form.Location.X > formX1)
            {
                // The form is pulled left so its right edge lands on formX1, but never left of x =
                // 3. For example, formX1 1920, width 800 and X 1500 give X 1120.
                intX1 = formX1 - form.Width;
                if (intX1 < 3)
                    intX1 = 3;
                form.Location = new Point(intX1, form.Location.Y);
            }

            if (form.Height + form.Location.Y > formY1)
            {
                // Same rule vertically: the bottom edge is placed on formY1, with y never below 3.
                intY1 = formY1 - form.Height;
                if (intY1 < 3)
                    intY1 = 3;
                form.Location = new Point(form.Location.X, intY1);
            }

            // A position left of or above the virtual screen's origin is reset to a 3-pixel margin
            // on that axis only.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new Point(3, form.Location.Y);

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new Point(form.Location.X, 3);

            // Check if the form is larger than the current working area

            if (form.Width > formX1)
            {
                // The width shrinks to leave 6 pixels of margin, but never below MinimumSize. For
                // example, formX1 1280 and width 1400 give width 1274.
                intX1 = formX1 - 6;
                if (intX1 < form.MinimumSize.Width)
                    intX1 = form.MinimumSize.Width;
                form.Size = new Size(new Point(intX1, form.Height));
            }

            if (form.Height > formY1)
            {
                intY1 = formY1 - 6;
                if (intY1 < form.MinimumSize.Height)
                    intY1 = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, intY1));
            }

            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only part of the extra scaling is applied, weighted by ratioX and ratioY.
                    // For example, autoScaleRatioX 1.5 and ratioX 0.25 give 1.125, so a minimum
                    // width of 400 becomes 450.
                    double dblAutoScaleRatioX1 = (autoScaleRatioX - 1) * ratioX + 1;
                    double dblAutoScaleRatioY1 = (autoScaleRatioY - 1) * ratioY + 1;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        intX1 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblAutoScaleRatioX1);
                        // The scaled minimum is capped by MaximumSize only when a maximum is set
                        // (0 means none). A dimension whose minimum equals its maximum keeps its
                        // minimum.
                        if (intX1 > form.MaximumSize.Width)
                            if (form.MaximumSize.Width > 0)
                                intX1 = form.MaximumSize.Width;
                    }
                    else
                        intX1 = form.MinimumSize.Width;

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intY1 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblAutoScaleRatioY1);
                        if (intY1 > form.MaximumSize.Height)
                            if (form.MaximumSize.Height > 0)
                                intY1 = form.MaximumSize.Height;
                    }
                    else
                        intY1 = form.MinimumSize.Height;

                    // Only MinimumSize changes here. A form smaller than the new minimum is
                    // enlarged by WinForms when the minimum is set.
                    form.MinimumSize = new Size(intX1, intY1);
                }
            }
        }

        private void CheckFormValues(Form form)
        {
            // Default weights apply a quarter of the horizontal auto-scale increase and half of
            // the vertical one.
            CheckFormValues(form, 0.25, 0.5);
        }

        // GetMod11 - Calculates a modulus 11 check digit

        private string GetMod11(string number, string multipliers, string charX)
        {
            int[] digits;
            double dblRest;
            int intSum;
            short intWeight, cnt1, cnt2, cnt3;
            int cnt;

            // Both strings are filtered through OnlyKeepNumbersInString. An empty number after
            // filtering returns an empty string instead of a check digit.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number))
                return "";

            // The multiplier string is doubled until it is at least as long as the number, so each
            // digit has a weight.
            if (multipliers.Length > 0)
            {
                // For example, multipliers "21" for a five-digit number become "2121" and then
                // "21212121".
                for (cnt = 0; multipliers.Length < number.Length; cnt++)
                    multipliers = multipliers + multipliers;
            }

            digits = new int[number.Length];

            // digits holds the number reversed, so digits[0] is the rightmost digit and weighting
            // starts from the right.
            for (cnt1 = 0; cnt1 < number.Length; cnt1++)
                digits[cnt1] = Convert.ToInt32(number.Substring(number.Length - cnt1 - 1, 1));

            intWeight = 2;
            intSum = 0;

            if (multipliers == "")
            {
                // Without multipliers the weights run 2, 3, 4, 5, 6, 7 and then restart at 2,
                // beginning at the rightmost digit. For example, "123" gives 3*2 + 2*3 + 1*4 = 16.
                for (cnt2 = 0; cnt2 < digits.Length; cnt2++)
                {
                    intSum = digits[cnt2] * intWeight + intSum;
                    intWeight = (short)(intWeight + 1);
                    if (intWeight > 7)
                        intWeight = 2;
                }
            }
            else
            {
                // The i-th multiplier character is applied to the i-th digit from the right. The
                // multiplier string is read left to right against the number read right to left.
                for (cnt3 = 0; cnt3 < digits.Length; cnt3++)
                    intSum = Convert.ToInt32(multipliers.Substring(cnt3, 1)) * digits[cnt3] + intSum;
            }

            // dblRest is the fractional part of intSum / 11, that is (intSum mod 11) / 11, found
            // by subtracting the integer quotient. The tolerance treats a zero remainder as exact
            // and returns "0".
            dblRest = Convert.ToDouble(intSum) / 11.0 - Convert.ToDouble(intSum / 11);

            if (dblRest < 0.001 && dblRest > -0.001)
                return "0";

            // This turns the fraction back into 11 minus the remainder, and Convert.ToInt16 rounds
            // away floating error. For a sum of 16 the remainder is 5, so the digit is 6. A
            // remainder of 1 gives 10, which returns charX.
            dblRest = 11.0 - dblRest * 11.0;

            if (Convert.ToInt16(dblRest) == 10)
                return charX;

            return Convert.ToInt16(dblRest).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            // The value returned for a check result of 10 defaults to "X".
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            // With no multipliers the cyclic 2 to 7 weighting is used.
            return GetMod11(number, "", "X");
        }

        // GetIntFromString

        private string GetIntFromString(string @string, bool allowNegative)
        {
            // max 0 skips the numeric clamp even when negatives are allowed, so only the filtered
            // characters come back.
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            string strChar;
            long lngInt;
            short cnt1;
            bool blnNegative;
            string strText;

            // A leading minus is kept when allowNegative is set or min is negative.
            if (min < 0L || allowNegative)
                blnNegative = true;
            else
                blnNegative = false;

            // @string must not be null. Trimming lets a minus that follows leading spaces still
            // count as the first character.
            @string = @string.Trim();
            strText = "";
            cnt1 = 0;

            if (0 < @string.Length)
            {
                do
                {
                    strChar = @string.Substring(cnt1, 1);

                    // Digits are kept anywhere, and a minus only as the first character when
                    // negatives are allowed; every other character is dropped. So " -12a3 "
                    // becomes "-123" and "1-2" becomes "12".
                    if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || strChar == "-" && blnNegative && cnt1 == 0)
                        strText = strText + strChar;

                    cnt1 = (short)(cnt1 + 1);
                } while (cnt1 < @string.Length);
            }

            // Clamping happens only with a positive max or a negative min. Empty or unparsable
            // text, such as a lone "-" or a value beyond Int64, becomes 0 before clamping.
            if (max > 0L || min < 0L)
            {
                lngInt = 0L;

                try
                {
                    lngInt = Convert.ToInt64(strText);
                }
                catch (Exception)
                {
                    // Continue
                }

                // For example, "1234" with max 1000 becomes "1000". With negatives allowed and max
                // 50, "-80" becomes "-50".
                if (lngInt > max)
                    lngInt = max;
                else if (lngInt < min)
                    lngInt = min;

                strText = lngInt.ToString();
            }

            return strText;
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            // With negatives allowed the range is symmetric, from -max to max.
            if (allowNegative == true)
                return GetIntFromString(@string, true, max, -max);
            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        // GetDoubleFromString

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            // max 0.0 means no conversion or clamping, so the filtered text keeps the separator as
            // it was typed.
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            string strChar;
            string strText = "";
            // blnNegative is never changed, so the comparisons with it below simply test
            // allowNegative.
            bool blnNegative = true;
            bool blnDotUsed = false;
            double dblDouble;
            short cnt1;
            double dblMax;
            string strCult;

            @string = @string.Trim();

            cnt1 = 0;

            if (cnt1 < @string.Length)
            {
                do
                {
                    strChar = @string.Substring(cnt1, 1);

                    // Digits are kept, plus a minus only at position 0 when allowed, plus the
                    // first comma or period. Later separators are dropped, so "1.234,5" becomes
                    // "1.2345".
                    if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || strChar == "-" && allowNegative == blnNegative && cnt1 == 0 || (strChar == "," || strChar == ".") && !blnDotUsed)
                    {
                        if (strChar == "," || strChar == ".")
                        {
                            strText = strText + strChar;
                            blnDotUsed = true;
                        }
                        else
                            strText = strText + strChar;
                    }

                    cnt1 = (short)(cnt1 + 1);
                } while (cnt1 < @string.Length);
            }

            if (max != 0.0)
            {
                strCult = 1.2.ToString();

                if (strCult.Contains(","))
                    strText = strText.Replace(".", ",");
                else if (strCult.Contains("."))
                    strText = strText.Replace(",", ".");

                dblDouble = 0.0;

                try
                {
                    // Unparsable text such as "" or "-" leaves 0.0.
                    dblDouble = Convert.ToDouble(strText);
                }
                catch (Exception)
                {
                    // Continue
                }

                // The value is clamped to max, and below to -max when negatives are allowed or to
                // 0 otherwise. The result is formatted in the current culture.
                if (dblDouble > max)
                    dblDouble = max;

                if (allowNegative == blnNegative)
                {
                    dblMax = -max;

                    if (dblDouble < dblMax)
                        dblDouble = dblMax;
                }
                else if (!allowNegative)
                {
                    if (dblDouble < 0.0)
                        dblDouble = 0.0;
                }

                strText = dblDouble.ToString();
            }

            return strText;
        }

        // CheckIntString

        private bool CheckIntString(string @string)
        {
            short cnt;
            bool blnCheckInt;
            short intParts;
            string strPart;

            // For up to 11 characters the result is true only when the whole string parses as an
            // Int64 greater than zero. So "0", "-5" and "abc" all give false.
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0L)
                        return true;
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Longer strings are checked in 10-character blocks, and each block must parse as
            // Int64; zero padding fills the last block. For example, 25 characters give 3 blocks,
            // the third being the last 5 characters plus 5 zeros.
            intParts = (short)(@string.Length / 10 + 1);

            @string = @string + "000000000000000000000";

            blnCheckInt = true;

            for (cnt = 0; cnt < intParts; cnt++)
            {
                strPart = @string.Substring((int)cnt * 10, 10);

                try
                {
                    Convert.ToInt64(strPart);
                }
                catch (Exception)
                {
                    blnCheckInt = false;

                    break;
                }
            }

            return blnCheckInt;
        }

        // RemoveSelectedItems

        private void RemoveSelectedItems(ListView listView)
        {
            bool val1 = true;
            int intCount, cnt;

            // intCount starts at the last index and ends as the lowest removed index. Selection
            // then moves to the item that followed the first removed one.
            intCount = listView.Items.Count - 1;

            // The loop walks backwards so removing an item does not shift the indices still to be
            // visited.
            for (cnt = listView.Items.Count - 1; cnt > -1; cnt += -1)
            {
                if (listView.Items[cnt].Selected == val1)
                {
                    if (cnt >= intCount)
                        intCount = intCount;
                    else
                        intCount = cnt;

                    listView.Items.RemoveAt(cnt);
                }
            }

            // For example, with five items and indices 1 and 3 selected, both are removed,
            // intCount is 1, and the item formerly at index 2 is selected. With nothing selected
            // the last item becomes selected. An emptied list gets no selection and no focus.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intCount)
                    listView.Items[listView.Items.Count - 1].Selected = true;
                else
                    listView.Items[intCount].Selected = true;

                listView.Select();
            }
        }

        // GetInformationOsVersion

        private string GetInformationOsVersion()
        {
            string strOsPlatform;
            short intOsMinor;
            string[] strVersion;
            short intOsMajor, intOsBuild;
            int intOsRevision;
            Version objVersion;

            var os = Environment.OSVersion;
            // Any platform not matched here is reported under the WinCE name.
            if (os.Platform == PlatformID.Win32NT)
                strOsPlatform = Enum.GetName(typeof(PlatformID), PlatformID.Win32NT);
            else if (os.Platform == PlatformID.Win32S)
                strOsPlatform = Enum.GetName(typeof(PlatformID), PlatformID.Win32S);
            else if (os.Platform == PlatformID.Win32Windows)
                strOsPlatform = Enum.GetName(typeof(PlatformID), PlatformID.Win32Windows);
            else
                strOsPlatform = Enum.GetName(typeof(PlatformID), PlatformID.WinCE);

            objVersion = os.Version;

            // Without a Version object only the platform name is returned.
            if (objVersion != null)
            {
                // The other parts are narrowed to short. A build above 32767 would
                // wrap around.
                intOsBuild = (short)objVersion.Build;
                intOsMajor = (short)objVersion.Major;
                intOsMinor = (short)objVersion.Minor;
                // Revision comes from the OS version, kept as int, and it is printed between
                // minor and build.
                intOsRevision = objVersion.Revision;

                // For example, major 6, minor 1, revision 0 and build 7601 give "Win32NT
                // 6.1.0.7601". A friendly name is appended below when major and minor, and for
                // some entries the build, match.
                strVersion = new string[] { strOsPlatform, " ", intOsMajor.ToString(), ".", intOsMinor.ToString(), ".", intOsRevision.ToString(), ".", intOsBuild.ToString() };

                strOsPlatform = string.Concat(strVersion);

                if (intOsMajor == 4)
                {
                    if (intOsMinor == 1)
                        strOsPlatform = strOsPlatform + " (WinNT)";
                    else if (intOsMinor == 10)
                        strOsPlatform = strOsPlatform + " (Windows 98)";
                    else if (intOsMinor == 90)
                        strOsPlatform = strOsPlatform + " (Windows Me)";
                }
                else if (intOsMajor == 5)
                {
                    if (intOsMinor == 0)
                        strOsPlatform = strOsPlatform + " (Windows 2000)";
                    else if (intOsMinor == 1)
                    {
                        if (intOsBuild == 2600)
                            strOsPlatform = strOsPlatform + " (Windows XP)";
                    }
                    else if (intOsMinor == 2)
                    {
                        if (intOsBuild == 3790)
                            strOsPlatform = strOsPlatform + " (Windows XP 64-bit)";
                    }
                }
                else if (intOsMajor == 6)
                {
                    if (intOsMinor == 0)
                    {
                        if (intOsBuild == 6000)
                            strOsPlatform = strOsPlatform + " (Vista / Win2008Server)";
                    }
                    else if (intOsMinor == 1)
                    {
                        // Windows 7 is detected from the OS build.
                        if (intOsBuild >= 7600)
                            strOsPlatform = strOsPlatform + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (intOsMinor == 2)
                        strOsPlatform = strOsPlatform + " (Windows 8 / Win2012Server)";
                    else if (intOsMinor == 3)
                        strOsPlatform = strOsPlatform + " (Windows 8.1 / Win2012Server R2)";
                }
                else if (intOsMajor == 10)
                    strOsPlatform = strOsPlatform + " (Windows 10)";
            }

            return strOsPlatform;
        }

        // GetInformationIpAddress

        private string GetInformationIpAddress()
        {
            string pcHostName = "";

            try
            {
                // A failing host-name lookup is logged through SaveErrorLogEntry and returns an
                // empty string.
                pcHostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            IPHostEntry ipHostEntr = Dns.GetHostEntry(pcHostName);
            short cnt;
            string[] fourParts;

            for (cnt = 0; cnt < ipHostEntr.AddressList.Length; cnt++)
            {
                string address = ipHostEntr.AddressList[cnt].ToString();
                if (address == "127.0.0.1")
                    return "";

                // Dots become spaces so CountWords and GetWords can split the address. An address
                // is returned only when it has four parts of at most three characters each, all
                // parsing as Int16 below 1000; other text is skipped.
                string numbers = address.Replace(".", " ");

                if (CountWords(numbers) == 4)
                {
                    fourParts = new string[4];

                    fourParts = GetWords(numbers);

                    if (fourParts[0].Length < 4 && fourParts[1].Length < 4 && fourParts[2].Length < 4 && fourParts[3].Length < 4)
                    {
                        try
                        {
                            // A non-numeric part makes Convert.ToInt16 throw. The exception is
                            // swallowed and the next address is tried.
                            if (Convert.ToInt16(fourParts[0]) < 1000 && Convert.ToInt16(fourParts[1]) < 1000 && Convert.ToInt16(fourParts[2]) < 1000 && Convert.ToInt16(fourParts[3]) < 1000)
                                return address;
                        }
                        catch (Exception)
                        {
                            // Continue
                        }
                    }
                }
            }

            return "";
        }

        // ProperSqlString - To make a string proper before writing

        private string ProperSqlString(string text, int maxLength)
        {
            // Null becomes an empty string.
            if (text == null)
                return "";

            // Apostrophes become an acute accent and curly braces become parentheses, then the
            // text is cut to maxLength characters. For example, "it's {x}" becomes "it´s (x)".
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }

        private string ProperSqlString(string text)
        {
            // A limit of 999999999 leaves the length effectively unlimited.
            return ProperSqlString(text, 999999999);
        }

        // CalculateAgreementPrice

        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double dblPrice;

            // discount is a percentage turned into the share still paid, so 10 becomes 0.9.
            discount = (100.0 - discount) / 100.0;

            // Below 1 day, the period is billIntervall months out of 12; otherwise it is
            // billIntervallDays out of 366. For example, amount 2, interval 3, price 100 and
            // discount 10 give 2*3*100*0.9/12 = 45.
            if (billIntervallDays < 1.0)
                dblPrice = amount * billIntervall * price * discount / 12.0;
            else
                dblPrice = amount * billIntervallDays * price * discount / 366.0;

            // The price is rounded to two decimals through Convert.ToInt64, which rounds halves to
            // even. For example, 30 days at price 1000 gives 81.967…, which becomes 81.97.
            return Convert.ToDouble(Convert.ToInt64(dblPrice * 100.0)) / 100.0;
        }

        // CalculatePriceInclVat

        private double CalculatePriceInclVat(double price, double vat)
        {
            // For example, price 100 with vat 25 gives 125. The result is not rounded.
            return (vat + 100.0) * price / 100.0;
        }

        // CalculatePriceExclVat

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This is the inverse of CalculatePriceInclVat: 125 with vat 25 gives 100. The result
            // is not rounded.
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        // CalculateVat

        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to two decimals with half-to-even rounding. For example,
            // 80 at 25 gives 20.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
        }

        // CalculateServicePrice

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // For example, price 19.99, amount 3 and a 10% discount give 53.973, which is rounded
            // to 53.97.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }

        // IncreaseStringArray

        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            // A new array is returned with increase extra slots, old elements copied first.
            // increase must not be negative, because the copy loop would then index past the new
            // array's end. New string slots are "" rather than null.
            int cnt, cnt1;

            var oldSize = oldArray.Length;

            var newArray = new string[oldSize + increase];

            for (cnt1 = 0; cnt1 < oldSize; cnt1++)
                newArray[cnt1] = oldArray[cnt1];

            for (cnt = oldArray.Length; cnt < newArray.Length; cnt++)
                newArray[cnt] = "";

            return newArray;
        }

        // IncreaseInt32Array

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            // Same copy-and-extend pattern for int arrays; new slots are 0.
            int cnt, cnt1;

            var oldSize = oldArray.Length;

            var newInt = new int[oldSize + increase];

            for (cnt1 = 0; cnt1 < oldSize; cnt1++)
                newInt[cnt1] = oldArray[cnt1];

            for (cnt = oldArray.Length; cnt < newInt.Length; cnt++)
                newInt[cnt] = 0;

            return newInt;
        }

        // IncreaseInt16Array

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            // Same pattern for short arrays; new slots are 0.
            int cnt, cnt1;

            var oldSize = oldArray.Length;

            var longer = new short[oldSize + increase];

            for (cnt1 = 0; cnt1 < oldSize; cnt1++)
                longer[cnt1] = oldArray[cnt1];

            for (cnt = oldArray.Length; cnt < longer.Length; cnt++)
                longer[cnt] = 0;

            return longer;
        }

        // IncreaseInt64Array

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            // Same pattern for long arrays; new slots are 0.
            int cnt, cnt1;

            var oldSize = oldArray.Length;

            var longer = new long[oldSize + increase];

            for (cnt1 = 0; cnt1 < oldSize; cnt1++)
                longer[cnt1] = oldArray[cnt1];

            for (cnt = oldArray.Length; cnt < longer.Length; cnt++)
                longer[cnt] = 0L;

            return longer;
        }

        // IncreaseBooleanArray

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            // Same pattern for bool arrays; new slots are false.
            int cnt, cnt1;

            var oldSize = oldArray.Length;

            var longer = new bool[oldSize + increase];

            for (cnt1 = 0; cnt1 < oldSize; cnt1++)
                longer[cnt1] = oldArray[cnt1];

            for (cnt = oldArray.Length; cnt < longer.Length; cnt++)
                longer[cnt] = false;

            return longer;
        }

        // IncreaseDateArray

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            // Each new slot gets DateTime.Now, read separately per slot, so adjacent values can
            // differ slightly.
            int cnt, cnt1;

            var oldSize = oldArray.Length;

            var longer = new DateTime[oldSize + increase];

            for (cnt1 = 0; cnt1 < oldSize; cnt1++)
                longer[cnt1] = oldArray[cnt1];

            for (cnt = oldArray.Length; cnt < longer.Length; cnt++)
            {
                var dtDateTime = DateTime.Now;

                longer[cnt] = dtDateTime;
            }

            return longer;
        }

        // IncreaseDoubleArray

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            // Same pattern for double arrays; new slots are 0.0.
            int cnt, cnt1;

            var oldSize = oldArray.Length;

            var longer = new double[oldSize + increase];

            for (cnt1 = 0; cnt1 < oldSize; cnt1++)
                longer[cnt1] = oldArray[cnt1];

            for (cnt = oldArray.Length; cnt < longer.Length; cnt++)
                longer[cnt] = 0.0;

            return longer;
        }

        // GetLastOrderAgreementEndDate

        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            // Without a cancellation, the end is placed 100 agreement periods after the start.
            if (!canceled)
                return agreementStart.AddMonths(length * 100);

            short cnt1;

            // dtAgreementEnd1 is the earliest end the notice allows: cancelDate plus cancelTime
            // months.
            var dtAgreementEnd = agreementStart.AddMonths(length);
            var dtAgreementEnd1 = cancelDate.AddMonths(cancelTime);

            cnt1 = 0;

            // While the end is still before that earliest end, each pass moves it one more whole
            // period from agreementStart, up to 1000 periods. The result is the first period
            // boundary at or after the earliest end. For example, length 12, cancellation at month
            // 17 and notice 3 give an earliest end at month 20 and an end at month 24.
            do
            {
                if (dtAgreementEnd1 > dtAgreementEnd)
                    dtAgreementEnd = agreementStart.AddMonths(length * (cnt1 + 2));

                cnt1++;
            } while (cnt1 < 999);

            return dtAgreementEnd;
        }

        // NoUserAccessMessage - Message if access is denied

        private void NoUserAccessMessage()
        {
            string strText;

            // The message text follows selectedLanguage, with Swedish for unlisted values. The
            // caption comes from strStandard_Message.
            if (selectedLanguage == "en")
                strText = "The user has no permission.";
            else if (selectedLanguage == "no")
                strText = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                strText = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                strText = "Käyttäjälle puuttuu lupa.";
            else
                strText = "Användaren saknar behörighet.";

            MessageBox.Show(strText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // GetStringFromInternetAddress

        private string GetStringFromInternetAddress(string address)
        {
            short cnt;
            string strText;
            string[] words;
            string oldAddress;
            short intChar;

            oldAddress = address;

            // Text without a dot is returned unchanged.
            if (!address.Contains("."))
                return address;

            // Dots become word breaks, and everything from the first "@" on is cut off, so an
            // e-mail address keeps only its part before "@".
            address = address.Replace(".", " ");

            intChar = 0;

            if (intChar < address.Length)
            {
                do
                {
                    if (address.Substring(intChar, 1) == "@")
                    {
                        address = address.Substring(0, intChar);
                        break;
                    }

                    intChar = (short)(intChar + 1);
                } while (intChar < address.Length);
            }

            // If that leaves nothing, as with "@example.com", the original is returned.
            if (string.IsNullOrEmpty(address.Trim()))
                return oldAddress;

            words = GetWords(address, " ");

            strText = "";

            cnt = 0;

            if (cnt < words.Length)
            {
                do
                {
                    if (words[cnt].Length > 4 && !words[cnt].Contains(":") && !words[cnt].Contains("/") && !words[cnt].Contains(","))
                    {
                        if (strText != "")
                            strText = strText + " ";
                        strText = strText + words[cnt];
                    }

                    cnt = (short)(cnt + 1);
                } while (cnt < words.Length);
            }

            // If no word qualifies, the original address is returned.
            if (strText == "")
                return oldAddress;

            return strText;
        }

        // SaveErrorLogEntry

        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            short intSaveTry;
            FileStream fs = null;

            // There are up to maxSaveAttempts tries, with a Thread.Sleep of timeBetweenSaveLoad
            // after each failure. The first successful write returns true; false means every
            // attempt failed.
            for (intSaveTry = 0; intSaveTry < maxSaveAttempts; intSaveTry++)
            {
                try
                {
                    // Each entry is appended as three length-prefixed strings: date text in the
                    // current culture, the internal error and the exception message. A reader must
                    // read them back in that order with BinaryReader.ReadString.
                    fs = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);

                    var bw = new BinaryWriter(fs);

                    // Write the data
                    bw.Write(dateTime.ToString());
                    bw.Write(internalError);
                    bw.Write(exceptionError);

                    fs.Close();

                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // fs may be null or an earlier attempt's stream if the constructor threw.
                        // Any exception from Close is swallowed.
                        fs.Close();
                    }
                    catch (Exception)
                    {
                        // Continue
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            try
            {
                // The stream is closed once more after the loop, and any exception, including one
                // from a null fs, is ignored.
                fs.Close();
            }
            catch (Exception)
            {
                // Continue
            }

            return false;
        }

        // ProcessStart

        public void ProcessStart()
        {
            // The wait cursor stays on this form until ProcessStop restores the default, so pair
            // each call with ProcessStop.
            Cursor = Cursors.WaitCursor;
        }

        // ProcessStop

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        // GetRoundOffValue

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool val1 = true;
            string strSeparator = "";
            double dblRoundOff;
            string strCult = Convert.ToString(1.2);

            if (strCult.Contains(",") == val1)
                strSeparator = ",";
            if (strCult.Contains(".") == val1)
                strSeparator = ".";

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strSeparator).Replace(".", strSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strSeparator).Replace(".", strSeparator));

            // The round-off is the price including VAT, passed through ConvertToPrice with its
            // third argument true, minus the converted VAT and the converted price excluding VAT.
            dblRoundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strSeparator).Replace(".", strSeparator)) - dblVat - dblPriceExcl;

            // A non-zero result is moved 0.00001 further from zero, so 0.2 becomes 0.20001 and
            // -0.3 becomes -0.30001; zero stays zero.
            if (dblRoundOff > 0.0)
                dblRoundOff = dblRoundOff + 0.00001;
            else if (dblRoundOff < 0.0)
                dblRoundOff = dblRoundOff - 0.00001;

            return dblRoundOff;
        }

        // CheckValidInternetCharacters

        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool val1 = true;
            byte asciiChar;
            int cnt, charLen;
            // The string is checked byte by byte as ASCII, and an empty string passes.
            var chars = Encoding.ASCII.GetBytes(@string);

            cnt = 0;
            charLen = chars.Length;

            if (cnt < charLen)
            {
                do
                {
                    // Accepted characters are A to Z, a to z, digits, ".", "!", codes 35 to 39,
                    // "*", "+", "-", "/", "=", "?", codes 94 to 96 and codes 123 to 126. Space,
                    // quote, parentheses, comma, colon, semicolon, "<", ">", "[", backslash and
                    // "]" make the result false.
                    asciiChar = chars[cnt];

                    // "@" is allowed only when email is true.
                    if (asciiChar == 64)
                    {
                        if (email != val1)
                            return false;
                    }
                    else if (asciiChar != 46 && (asciiChar <= 64 || asciiChar >= 91) && (asciiChar <= 96 || asciiChar >= 123) 
                        && (asciiChar <= 47 || asciiChar >= 58) && asciiChar != 33 && (asciiChar <= 34 || asciiChar >= 40) 
                        && asciiChar != 42 && asciiChar != 43 && asciiChar != 45 && asciiChar != 47 && asciiChar != 61 
                        && asciiChar != 63 && (asciiChar <= 93 || asciiChar >= 97) 
                        && (asciiChar <= 122 || asciiChar >= 127) && asciiChar != 140 && asciiChar != 142 && asciiChar != 156 
                        && asciiChar != 158 && asciiChar != 159 && asciiChar < 192)
                        return false;

                    cnt++;
                } while (cnt < charLen);
            }

            return true;
        }

        // CheckValidInternetCharacters

        private bool CheckValidInternetCharacters(string @string)
        {
            // Without the flag, the string is checked as an e-mail address, so "@" is allowed.
            return CheckValidInternetCharacters(@string, true);
        }

        // NumericUpDownSetIncrement - To make it faster when increasing big numbers

        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int max1 = 20;
            int val1 = 1;
            int max2 = 200;
            int val2 = 10;
            int max3 = 2000;
            int val3 = 100;
            int max4 = 20000;
            int val4 = 1000;
            int max5 = 200000;
            int val5 = 10000;

            // The step grows tenfold per band: 1 below 20, 10 below 200, and so on up to 10000
            // below 200000. For example, a value of 350 steps by 100. At 200000 or more, Increment
            // is left as it was.
            if (numericUpDown.Value < max1)
                numericUpDown.Increment = val1;
            else if (numericUpDown.Value < max2)
                numericUpDown.Increment = val2;
            else if (numericUpDown.Value < max3)
                numericUpDown.Increment = val3;
            else if (numericUpDown.Value < max4)
                numericUpDown.Increment = val4;
            else if (numericUpDown.Value < max5)
                numericUpDown.Increment = val5;
        }

        // ValidateLabelChange

        private void ValidateLabelChange(Label label)
        {
            // The label is marked as edited by setting its text colour to colorChangedText.
            label.ForeColor = colorChangedText;
        }

        // ValidateDateTimePickerChange

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // colorChangedText is applied to the drop-down calendar's title and text colours.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        // RemoveInitialZeros

        private string RemoveInitialZeros(string @string)
        {
            short cnt1;

            // The string is trimmed, then leading "0" characters are stripped one at a time.
            // "00120" becomes "120" and "000" becomes an empty string. The loop is bounded by the
            // trimmed length.
            @string = @string.Trim();

            int intMax = @string.Length;

            for (cnt1 = 0; cnt1 < intMax; cnt1++)
            {
                if (@string.Length > 0)
                {
                    if (@string.Substring(0, 1) == "0")
                        @string = @string.Substring(1, @string.Length - 1);
                    else
                        break;
                }
                else
                    break;
            }

            return @string;
        }
    }
}
