using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using static System.Convert;
using static System.Environment;
using static System.PlatformID;
using static System.String;
using static System.Windows.Forms.DialogResult;
using static System.Windows.Forms.MessageBox;

namespace Ekonomi
{
    public partial class ExportListPayment : Form
    {
        // Summary: Validate that the form is located and have a size that is included on the current desktop of Windows.
        //          Correct the values if it's outside the workspaces of the desktop.
        // Parameters: ratioX and ratioY weight the auto scale ratio that is used for the new minimum size.
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Only the primary screen sets the usable height, while the widths of all screens are
            // added up. This assumes the screens sit side by side. If no screen reports itself as
            // primary, the height stays at 700.
            const bool TRUE = true;
            int maxEndOfDesktopX = 0;
            int maxEndOfDesktopY = 700;


            // Calculate the desktop's size
            foreach (var screen in Screen.AllScreens)
            {
                if (screen.Primary == TRUE)
                {
                    maxEndOfDesktopY = screen.WorkingArea.Height;
                }

                maxEndOfDesktopX = screen.WorkingArea.Width + maxEndOfDesktopX;
            }

            // A form whose top-left corner lies less than 3 pixels inside the right or bottom edge
            // counts as off the desktop. The user must agree before it is moved.
            if (maxEndOfDesktopX < form.Location.X + 3
                || maxEndOfDesktopY < form.Location.Y + 3)
            {
                // An unknown language code falls through to the last branch, which is the default
                // text.
                string question;
                if (selectedLanguage == "en")
                {
                    question = "The program is located outside the desktop's workspace. Do you want" +
                               " to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen"
                               + " til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den"
                               + " programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun"
                               + " asennon?";
                }
                else
                {
                    question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för"
                               + " programmed?";
                }
            
                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo
                                  , MessageBoxIcon.Question) == DialogResult.No)
                {
                    // If the user declines, the method returns here, so none of the edge or
                    // minimum-size corrections below are applied either.
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // The steps below run in order. First the form is pushed back from the right and
            // bottom edges, then it is pushed back from left of or above all screens, and finally
            // it is shrunk.
            // A form wider than the desktop therefore ends up at X = 3.
            if (form.Width + form.Location.X > maxEndOfDesktopX)
            {
                // The 3-pixel margin is the same one used for the restored position above.
                int intNewLocationX = maxEndOfDesktopX - form.Width;
                if (intNewLocationX < 3)
                {
                    intNewLocationX = 3;
                }
                form.Location = new Point(intNewLocationX, form.Location.Y);
            }
            if (form.Height + form.Location.Y > maxEndOfDesktopY)
            {
                int intLocationY = maxEndOfDesktopY - form.Height;
                if (intLocationY < 3)
                {
                    intLocationY = 3;
                }
                form.Location = new Point(form.Location.X, intLocationY);
            }
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            if (form.Width > maxEndOfDesktopX)
            {
                // The width is cut to the desktop width less 6 pixels, which is a 3-pixel margin
                // on each side. It is never cut below the form's minimum width.
                int intLocationX = maxEndOfDesktopX - 6;
                if (intLocationX < form.MinimumSize.Width)
                {
                    intLocationX = form.MinimumSize.Width;
                }
                form.Size = new Size(intLocationX, form.Height);
            }
            if (form.Height > maxEndOfDesktopY)
            {
                int intLocationY = maxEndOfDesktopY - 6;
                if (intLocationY < form.MinimumSize.Height)
                {
                    intLocationY = form.MinimumSize.Height;
                }
                form.Size = new Size(form.Width, intLocationY);
            }

            // autoScaleRatioX and autoScaleRatioY are fields of this form. The minimum size only
            // grows when scaling enlarges the layout. A ratio of 1 or less leaves it alone.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // Calculate the new minimum value if the form is resized
                if (form.MinimumSize.Width != form.MaximumSize.Width
                    || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // ratioX keeps only part of the scaling. For example, autoScaleRatioX 1.5 with
                    // ratioX 0.25 gives (0.5 × 0.25) + 1 = 1.125, so a minimum width of 400
                    // becomes 450.
                    double ratioXNew = (autoScaleRatioX - 1) * ratioX + 1;
                    double ratioYNew = (autoScaleRatioY - 1) * ratioY + 1;
                    int minimumSizeX = form.MinimumSize.Width;
                    int minimumSizeY = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minimumSizeX = ToInt32(ToDouble(form.MinimumSize.Width) * ratioXNew);
                        // A maximum of 0 means no limit, so the scaled minimum is only capped
                        // against a positive maximum.
                        if (minimumSizeX > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                minimumSizeX = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minimumSizeY = ToInt32(ToDouble(form.MinimumSize.Height) * ratioYNew);
                        if (minimumSizeY > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                minimumSizeY = form.MaximumSize.Height;
                            }
                        }
                    }
                    form.MinimumSize = new Size(minimumSizeX, minimumSizeY);
                }
            }
        }

        // Summary: Validate that the form is located and have a size that is included on the current desktop of
        //          Windows. Correct the values if it's outside the workspaces of the desktop.
        private void CheckFormValues(Form form)
        {
            // By default a quarter of the horizontal scaling and half of the vertical scaling are
            // applied to the minimum size.
            CheckFormValues(form, 0.25, 0.5);
        }

        // Summary: Calculate the Mod-11 control digit for the argument "number". Use the parameters "multipliers" to
        //          identify the multipliers for each digit.
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Any non-digit characters in both strings are dropped before the calculation.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (!IsNullOrEmpty(number))
            {
                int[] intArray;
                double intQuotient;

                // The multipliers are repeated until they are at least as long
                // as the number. Each multiplier digit is paired with one number digit, starting
                // from the rightmost digit.
                if (multipliers.Length > 0)
                {
                    for (int i = 0; multipliers.Length < number.Length; i++)
                    {
                        multipliers = multipliers + multipliers;
                    }
                }

                // Convert the number to a number array.
                intArray = new int[number.Length];
                foreach (int counter in Enumerable.Range(0, intArray.Length))
                {
                    intArray[counter] = 0;
                }

                foreach (short counter in Enumerable.Range(0, number.Length))
                {
                    // The array is filled in reverse order, so intArray[0] holds the rightmost
                    // digit of the number.
                    intArray[counter] = ToInt32(number.Substring(number.Length - counter - 1, 1));
                }

                // Calculate the MOD11 sum
                short j = 2;
                int intSum = 0;
                // Without multipliers, the weights 2, 3, 4, 5, 6, 7 are used from the right and
                // then start over at 2.
                if (multipliers == "")
                {
                    foreach (short counter in Enumerable.Range(0, intArray.Length))
                    {
                        intSum = intArray[counter] * j + intSum;
                        j++;
                        if (j > 7)
                        {
                            j = 2;
                        }
                    }
                }
                else
                {
                    foreach (short counter in Enumerable.Range(0, intArray.Length))
                    {
                        // For example, the number "123" with multipliers "234" gives 3×2 + 2×3 +
                        // 1×4 = 16.
                        intSum = (ToInt32(multipliers.Substring(counter, 1)) * intArray[counter]) + intSum;
                    }
                }

                // Calculate the check digit
                double intMod11Quotient = ToDouble(intSum) / 11;
                // This is the fractional part of intSum / 11. The integer division on the right
                // side drops the fraction, so only the remainder share is left. For 16 this gives
                // 1.4545 − 1 = 0.4545.
                intQuotient = intMod11Quotient - ToDouble(intSum / 11);

                // Remainder is zero.
                if (intQuotient < 0.001 && intQuotient > -0.001)
                {
                    return "0";
                }

                // Calculate the control digit.
                intQuotient = 11 - (intQuotient * 11);
                // A remainder of 1 gives 10, which is not a single digit, so charX is returned in
                // its place ("X" by default).
                if (ToInt16(intQuotient) == 10)
                {
                    return charX;
                }

                return ToInt16(intQuotient).ToString();
            }

            // A number with no digits at all has no check digit, and an empty string is returned.
            return "";
        }

        // Summary: Calculate the Mod-11 control digit for the argument "number" with the given multipliers.
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        // Summary: Calculate the Mod-11 control digit for the argument "number" with multipliers of 2 to 7.
        private string GetMod11(string number)
        {
            return GetMod11(number, "");
        }

        // Summary: Get the integer part of a string.
        //      Max and min values can optionally set as parameters. A min value below zero allows a
        //      negative number.
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            const bool TRUE = true;

            string chrChecked;
            long getIntSizeBefore;
            string returnValue;

            // A minus sign is kept only when allowNegative is set or min is below zero, and only
            // when it is the first character after trimming. For example, "a-12" gives "12",
            // because the minus sign is not at position 0.
            bool blnMinZero;
            if (min < 0 || allowNegative)
            {
                blnMinZero = true;
            }
            else
            {
                blnMinZero = false;
            }

            @string = @string.Trim();
            returnValue = "";

            foreach (short counter in Enumerable.Range(0, @string.Length))
            {
                chrChecked = @string.Substring(counter, 1);
                if (chrChecked == "0"
                    || chrChecked == "1"
                    || chrChecked == "2"
                    || chrChecked == "3"
                    || chrChecked == "4"
                    || chrChecked == "5"
                    || chrChecked == "6"
                    || chrChecked == "7"
                    || chrChecked == "8"
                    || chrChecked == "9"
                    || (chrChecked == "-" && blnMinZero == TRUE & counter == 0))
                {
                    returnValue = returnValue + chrChecked;
                }
            }

            // Clamping happens only when a positive max or a negative min is given. Otherwise the
            // digits are returned unchanged, and an input without digits gives an empty string.
            if (max > 0L || min < 0L)
            {
                getIntSizeBefore = 0;
                try
                {
                    // Text that cannot be converted, such as "" or a lone "-", counts as 0 before
                    // it is clamped. In this branch an input without digits therefore returns "0".
                    getIntSizeBefore = ToInt64(returnValue);
                }
                catch (Exception)
                {
                }
                // For example, with max 100 and min 0, "12345" becomes "100".
                if (getIntSizeBefore > max)
                {
                    getIntSizeBefore = max;
                }
                else if (getIntSizeBefore < min)
                {
                    getIntSizeBefore = min;
                }
                returnValue = getIntSizeBefore.ToString();
            }

            return returnValue;
        }

        // Summary: Get the integer part of a string.
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false);
        }

        // Summary: Get the integer part of a string.
        // Parameter allowNegative: If allowNegative is true, negative numbers will not be removed.
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        // Summary: Get the integer part of a string.
        //      Max and min values can optionally set as parameters.
        // Parameter allowNegative (Optional): If allowNegative is true, negative numbers will not be removed.
        // Parameter max (Optional)          : The default value is zero (0), which sets no limit.
        //                                     A value other than 0 will set a max value. If the parameter negative
        //                                     is set to true, max will also limit the minimum value to -max.
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            const bool TRUE = true;

            // With allowNegative and max 0, min becomes 0 as well, so no clamping is done and the
            // minus sign is kept.
            if (allowNegative == TRUE)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        // Summary: Get the numeric and decimal part of a string.
        //      Max and min values can also be identified with the parameters.
        // Parameter allowNegative (Optional)  : If allowNegative is true, negative numbers are kept,
        //                                       otherwise the minus sign is removed.
        // Parameter max (Optional)            : The default value is zero (0), which sets no limit.
        //                                       A value other than 0 will set a max value. If the
        //                                       "allowNegative" parameter is set to true, max will also
        //                                       set a minimum value of -max.
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            const bool TRUE = true;

            @string = @string.Trim();
            bool blnDecimalSeparator = false;
            string strRestString = "";

            foreach (short counter in Enumerable.Range(0, @string.Length))
            {
                string chrChecked = @string.Substring(counter, 1);

                if (chrChecked == "0"
                    || chrChecked == "1"
                    || chrChecked == "2"
                    || chrChecked == "3"
                    || chrChecked == "4"
                    || chrChecked == "5"
                    || chrChecked == "6"
                    || chrChecked == "7"
                    || chrChecked == "8"
                    || chrChecked == "9"
                    || (chrChecked == "-" && allowNegative == TRUE && counter == 0)
                )
                {
                    strRestString = strRestString + chrChecked;
                }
                else if ((chrChecked == "," || chrChecked == ".") && blnDecimalSeparator == false)
                {
                    strRestString = strRestString + chrChecked;
                    blnDecimalSeparator = true;
                }
            }

            // With max 0 the filtered text is returned as it is, with whichever separator the
            // input used. Only the clamped path converts it to the current culture's form.
            if (max != 0)
            {
                double dblReturnValue;

                double dblTestDecimalPoint = 12.34;
                string strTheSeparator = dblTestDecimalPoint.ToString();
                if (strTheSeparator.Contains(","))
                {
                    strRestString = strRestString.Replace(".", ",");
                }
                else if (strTheSeparator.Contains("."))
                {
                    strRestString = strRestString.Replace(",", ".");
                }

                double dblbGetDoubleFromStringBefore = 0;
                try
                {
                    // Text that cannot be converted counts as 0. It is then clamped to the range
                    // from -max (or 0) up to max.
                    dblbGetDoubleFromStringBefore = ToDouble(strRestString);
                }
                catch (Exception)
                {
                }
                if (dblbGetDoubleFromStringBefore > max)
                {
                    dblbGetDoubleFromStringBefore = max;
                }
                if (allowNegative == TRUE)
                {
                    double dblNegativeMax = -max;
                    if (dblbGetDoubleFromStringBefore < dblNegativeMax)
                    {
                        dblbGetDoubleFromStringBefore = dblNegativeMax;
                    }
                }
                else if (allowNegative == false && dblbGetDoubleFromStringBefore < 0)
                {
                    dblbGetDoubleFromStringBefore = 0;
                }

                dblReturnValue = dblbGetDoubleFromStringBefore;
                strRestString = dblReturnValue.ToString();
            }

            return strRestString;
        }

        // Summary: Get the numeric and decimal part of a string.
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false, 0);
        }

        // Summary: Get the numeric and decimal part of a string.
        // Parameter allowNegative (Optional)  : If allowNegative is true, negative numbers are kept,
        //                                       otherwise the minus sign is removed.
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        private bool CheckIntString(string @string)
        {
            // Strings shorter than 12 characters must convert to a value above zero. For example,
            // "0" and "-5" both return false.
            if (@string.Length < 12)
            {
                try
                {
                    return ToInt64(@string) > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Longer strings are checked in 10-character blocks, because a single conversion could
            // overflow Int64. The zero padding fills the last block. For example, 25 characters
            // give 3 blocks, covering positions 0–9, 10–19 and 20–29.
            short intNoOfSegments = (short)((@string.Length / 10) + 1);
            @string = @string + "000000000000000000000";

            // Check the strings 10 first characters, then the 10 next characters and so on.
            foreach (short counter in Enumerable.Range(0, intNoOfSegments))
            {
                string strThisInt64 = @string.Substring(counter * 10, 10);
                try
                {
                    Convert.ToInt64(strThisInt64);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        private void RemoveSelectedItems(ListView listView)
        {
            const bool TRUE = true;


            int intLowestIndexSelected = listView.Items.Count - 1;
            // The list is walked from the end, so that removing an item does not shift the indexes
            // of items not yet checked.
            for (int i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected == TRUE)
                {
                    if (i < intLowestIndexSelected)
                    {
                        intLowestIndexSelected = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }

            // After removal, the item now at the lowest removed index is selected. If that index
            // is past the end, the last item is selected. The list then gets focus, which lets the
            // user keep deleting with the keyboard.
            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < intLowestIndexSelected)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[intLowestIndexSelected].Selected = true;
                }
                listView.Select();
            }
        }

        // Summary: Return an information text about the operating system version
        private string GetInformationOsVersion()
        {
            OperatingSystem osVersion = OSVersion;

            string osString;
            // Every platform not tested here is reported as WinCE.
            PlatformID platForm = osVersion.Platform;
            if (platForm == Win32NT)
            {
                osString = nameof(Win32NT);
            }
            else if (platForm == Win32S)
            {
                osString = nameof(Win32S);
            }
            else if (platForm == Win32Windows)
            {
                osString = nameof(Win32Windows);
            }
            else
            {
                osString = nameof(WinCE);
            }

            Version version = osVersion.Version;
            if (version != null)
            {
                // Build, major and minor are cast to short. The text is built in the
                // order major.minor.revision.build.
                short build = (short)version.Build;
                short major = (short)version.Major;
                short minor = (short)version.Minor;
                int revision = version.Revision;
                osString = osString + " " + major + "." + minor + "." + revision + "." + build;

                if (major == 4)
                {
                    // Windows NT
                    if (minor == 1)
                    {
                        osString = osString + " (WinNT)";
                    }
                    // Windows 98
                    else if (minor == 10)
                    {
                        osString = osString + " (Windows 98)";
                    }
                    // Windows ME
                    else if (minor == 90)
                    {
                        osString = osString + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    // Windows XP 1 och 2
                    if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            osString = osString + " (Windows XP)";
                        }
                    }
                    // Windows XP Professional X64
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            osString = osString + " (Windows XP 64-bit)";
                        }
                    }
                    // Windows 2000
                    else if (minor == 0)
                    {
                        osString = osString + " (Windows 2000)";
                    }
                }
                else if (major == 6)
                {
                    // Windows Vista / Windows Server 2008
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            osString = osString + " (Vista / Win2008Server)";
                        }
                    }
                    // Windows 7 / Windows Server 2008 R2
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            osString = osString + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    // Windows 8 / Windows Server 2012
                    else if (minor == 2)
                    {
                        osString = osString + " (Windows 8 / Win2012Server)";
                    }
                    // Windows 8.1 / Windows Server 2012 R2
                    else if (minor == 3)
                    {
                        osString = osString + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                // Windows 10 / Windows Server 2016
                else if (major == 10)
                {
                    osString = osString + " (Windows 10)";
                }
            }

            return osString;
        }

        private string GetInformationIpAddress()
        {
            string localIp = "";

            try
            {
                localIp = Dns.GetHostName();
            }
            catch (Exception exception)
            {
                DateTime systemDateTime = DateTime.Now;
                SaveErrorLogEntry(systemDateTime, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }
            // This lookup is outside the try block, so an exception thrown by GetHostEntry reaches
            // the caller.
            IPHostEntry ipHostEntry = Dns.GetHostEntry(localIp);

            // Check all IP-addresses in the ipHostEntry.
            for (int i = 0; i < ipHostEntry.AddressList.Length; i++)
            {
                string strIp = ipHostEntry.AddressList[i].ToString();

                // This address is the local 127.0.0.1
                if (strIp == "127.0.0.1")
                {
                    return "";
                }
                else
                {
                    // Replace the full stops in the IP-address for a space
                    string strIpWithoutFullStops = strIp.Replace(".", " ");

                    // Check that the address has 4 words, separated by a space
                    if (CountWords(strIpWithoutFullStops) == 4)
                    {
                        string[] ip;

                        // ReSharper disable once RedundantAssignment
                        ip = new string[4];
                        ip = GetWords(strIpWithoutFullStops);

                        // Only checks the IP-number is not more than 3 characters
                        if (ip[0].Length < 4
                            && ip[1].Length < 4
                            && ip[2].Length < 4
                            && ip[3].Length < 4)
                        {
                            try
                            {
                                if (ToInt16(ip[0]) < 1000
                                    && ToInt16(ip[1]) < 1000
                                    && ToInt16(ip[2]) < 1000
                                    && ToInt16(ip[3]) < 1000)
                                {
                                    // OK, this is an IP-number for a IP-4 based computer.
                                    return strIp;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }

            // Can't find any local network IP-address
            return "";
        }

        // Summary: Return a text string that is optimized to avoid SQL-injection. The Max() parameter will cut
        //          the string after "n" characters.
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
            {
                return "";
            }

            // Single quotes become acute accents, and curly braces become round brackets, before
            // the text is used in SQL. A null input returns an empty string.
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            // Text is cut to maxLength characters. The overload without a length uses 999999999,
            // which in practice means no cut.
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }

        // Summary: Return a text string that is optimized to avoid SQL-injection.
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        // Summary: Calculate the fee for the items in an agreement if the current values are used.
        private double CalculateAgreementPrice(
            double price,
            double amount,
            double discount,
            double billIntervall,
            double billIntervallDays)
        {
            // The discount is a percentage. For example, 10 becomes the factor 0.9.
            discount = (100 - discount) / 100;
            double price2;
            // A billIntervallDays value below 1 means billIntervall counts months, and the price
            // is a yearly price split into twelfths. Otherwise the yearly price is split over 366
            // days. For example, price 1200, amount 2, discount 10 and 3 months gives 540. With 30
            // days the result is 177.05.
            if (billIntervallDays < 1)
            {
                // The billing interval is based on whole months.
                price2 = amount * billIntervall * price * discount / 12;
            }
            else
            {
                // The billing interval is based on number of days.
                price2 = amount * billIntervallDays * price * discount / 366;
            }
            // The result is rounded to two decimals through Int64. Convert.ToInt64 rounds to the
            // nearest whole number, and exact halves go to the even number.
            return ToDouble(ToInt64(price2 * 100)) / 100;
        }

        // Summary: Calculate a price value to a value including VAT, if the current values are used.
        private double CalculatePriceInclVat(double price, double vat)
        {
            // The VAT is a percentage. For example, price 100 at vat 25 gives 125. No rounding is
            // done here.
            return ((vat + 100) * price) / 100;
        }

        // Summary: Calculate a price value to a value without VAT, if the current values are used.
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This is the reverse of CalculatePriceInclVat. For example, 125 at vat 25 gives 100.
            return 100 / (vat + 100) * priceIncl;
        }

        // Summary: Calculate the VAT amount, including the current tax.
        private double CalculateVat(double price, double vat)
        {
            // This is the VAT part of a price excluding VAT, rounded to two decimals. For example,
            // 100 at vat 25 gives 25.00.
            return ToDouble(ToInt64(price * vat / 100 * 100)) / 100;
        }

        // Summary: Calculate the fee in service order item if the current values are used.
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // For example, price 49.90, amount 3 and discount 20 gives 149.70 × 0.8 = 119.76,
            // rounded to two decimals.
            return ToDouble(ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        // Summary: Takes a string array and return an array that is as many steps (incrementation info) longer
        //          on the new array.
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            // The existing elements are copied in order. The new slots at the end get an empty
            // string, not null.
            int strStringsArrayCounter = oldArray.Length;
            var newArray = new string[strStringsArrayCounter + increase];
            foreach (int counter in Enumerable.Range(0, oldArray.Length))
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = "";
            }
            return newArray;
        }

        // Summary: Takes a integer array and return an array that is as many steps (incrementation info) longer
        //          on the new array.
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int strStringsArrayCounter = oldArray.Length;
            var newArray = new int[strStringsArrayCounter + increase];
            foreach (int counter in Enumerable.Range(0, oldArray.Length))
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = 0;
            }
            return newArray;
        }

        // Summary: Takes a integer array and return an array that is as many steps (incrementation info) longer
        //          on the new array.
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int strInt16ArrayCounter = oldArray.Length;
            var newArray = new short[strInt16ArrayCounter + increase];
            foreach (int counter in Enumerable.Range(0, oldArray.Length))
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = 0;
            }
            return newArray;
        }

        // Summary: Takes a integer array and return an array that is as many steps (incrementation info) longer
        //          on the new array.
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int strInt64ArrayCounter = oldArray.Length;
            var newArray = new long[strInt64ArrayCounter + increase];
            foreach (int counter in Enumerable.Range(0, oldArray.Length))
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = 0;
            }
            return newArray;
        }

        // Summary: Takes a boolean array and return an array that is as many steps (incrementation info) longer
        //          on the new array.
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int strBooleanArrayCounter = oldArray.Length;
            var newArray = new bool[strBooleanArrayCounter + increase];
            foreach (int counter in Enumerable.Range(0, oldArray.Length))
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = false;
            }
            return newArray;
        }

        // Summary: Takes a date array and return an array that is as many steps (incrementation info) longer
        //          on the new array.
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int strDateArrayCounter = oldArray.Length;
            var newArray = new DateTime[strDateArrayCounter + increase];
            foreach (int counter in Enumerable.Range(0, oldArray.Length))
            {
                newArray[counter] = oldArray[counter];
            }

            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                // New date slots get the current time, not DateTime.MinValue.
                DateTime systemDateTime = DateTime.Now;
                newArray[counter] = systemDateTime;
            }

            return newArray;
        }

        // Summary: Takes a double array and return an array that is as many steps (incrementation info) longer
        //          on the new array.
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int strDoubleArrayCounter = oldArray.Length;
            var newArray = new double[strDoubleArrayCounter + increase];
            foreach (int counter in Enumerable.Range(0, oldArray.Length))
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = 0;
            }
            return newArray;
        }

        // Summary: Calculate an Order Agreement's last date - when the agreement also has an invoice.
        private DateTime GetLastOrderAgreementEndDate(
            DateTime agreementStart,
            int length,
            bool canceled,
            DateTime cancelDate,
            int cancelTime)
        {
            // An agreement that is not canceled gets an end date 100 periods ahead, which stands
            // in for an open end.
            if (!canceled)
            {
                // If the agreement isn't canceled, it's valid forever.
                return agreementStart.AddMonths(length * 100);
            }
            DateTime dateAgreementEnd = agreementStart.AddMonths(length);
            DateTime dateAgreementCanceled = cancelDate.AddMonths(cancelTime);
            // The end date moves forward one period at a time until it reaches the cancel date
            // plus the notice time in cancelTime months. For example, with periods of 12 months
            // and a cancellation 14 months in with 3 months' notice (17), the end moves from 12 to
            // 24. At most 999 periods are added, and a length of 0 leaves the end at the start.
            for (short counter = 0; counter < 999; counter++)
            {
                // First, add the length of period as long as it doesn't exceeds the cancel date.
                if (dateAgreementCanceled > dateAgreementEnd)
                {
                    dateAgreementEnd = agreementStart.AddMonths(length * (counter + 2));
                }
            }
            
            return dateAgreementEnd;
        }

        // Summary: A message box with the message that the user has no permission to the program.
        //          The message changes in accordance with the current language in the program.
        private void NoUserAccessMessage()
        {
            string strMessage;
            // An unknown language code falls through to the default text in the last branch.
            if (selectedLanguage == "en")
            {
                strMessage = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                strMessage = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                strMessage = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessage = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                strMessage = "Användaren saknar behörighet.";
            }
            MessageBox.Show(strMessage, strStandard_Message,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // Return the actual company's/organization's name and dispose the e-mail part and unusable characters.
        private string GetStringFromInternetAddress(string address)
        {
            string strAddress = address;

            // Text without a dot is returned unchanged.
            if (!address.Contains("."))
            {
                return address;
            }

            // Dispose of the e-mail's domain part
            address = address.Replace(".", " ");
            for (short counter = 0; counter < address.Length; counter++)
            {
                if (address.Substring(counter, 1) == "@")
                {
                    address = address.Substring(0, counter);
                    break;
                }
            }

            // If nothing is left before the "@", the original input is returned.
            if (IsNullOrEmpty(address.Trim()))
            {
                return strAddress;
            }

            string[] addressWords = GetWords(address, " ");

            string strReturn = "";
            for (short counter = 0; counter < addressWords.Length; counter++)
            {
                // Only words longer than four characters are kept. This drops short parts such as
                // "www", "com" and "http", as well as any word with ":", "/" or ",". If no word is
                // left, the original input is returned.
                if (addressWords[counter].Length > 4)
                {
                    if (addressWords[counter].Contains(":") == false
                        && addressWords[counter].Contains("/") == false
                        && addressWords[counter].Contains(",") == false)
                    {
                        if (strReturn != "")
                        {
                            strReturn = strReturn + " ";
                        }

                        strReturn = strReturn + addressWords[counter];
                    }
                }
            }

            if (strReturn == "")
            {
                return strAddress;
            }

            return strReturn;
        }

        // Summary: Save the error log to file.
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream oFileStream = null;
            BinaryWriter oBinaryWriter;

            // Each attempt opens the file in Append mode, so a failed attempt never overwrites
            // earlier entries. When a write fails, the stream is closed and the method waits
            // timeBetweenSaveLoad before the next try. The result is false when all
            // maxSaveAttempts attempts fail.
            for (int saveAttemptCounter = 0; saveAttemptCounter < maxSaveAttempts; saveAttemptCounter++)
            {
                try
                {
                    oFileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    oBinaryWriter = new BinaryWriter(oFileStream);
                    // BinaryWriter stores each string with a length prefix, so each entry is three
                    // strings that must be read back in this same order. The date is written as
                    // text in the current culture.
                    oBinaryWriter.Write(dateTime.ToString());
                    oBinaryWriter.Write(internalError);
                    oBinaryWriter.Write(exceptionError);
                    oFileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        if (oFileStream != null)
                        {
                            oFileStream.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            try
            {
                if (oFileStream != null)
                {
                    oFileStream.Close();
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        // Summary: Change the cursor to an wait state.
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        // Summary: Change the cursor back to normal.
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        // Summary: Get the round off value that needs to be added to column priceIncl, to make the values exact
        //          in the database.
        private double GetRoundOffValue(
            string currency,
            double dblPriceIncl,
            double dblPriceExcl,
            double dblVat)
        {
            const bool TRUE = true;

            // Get the decimal separator
            string strSeparator = "";
            string strTestNumber = Convert.ToString(1.2);
            if (strTestNumber.Contains(",") == TRUE)
            {
                strSeparator = ",";
            }
            if (strTestNumber.Contains(".") == TRUE)
            {
                strSeparator = ".";
            }

            double dblRoundOffValue;
            double dblTestVat = dblVat;
            dblVat = ToDouble(ConvertToPrice(currency, dblTestVat.ToString(), false, false).Replace(",", strSeparator).Replace(".", strSeparator));
            double dblTestPriceExcl = dblPriceExcl;
            dblPriceExcl = ToDouble(ConvertToPrice(currency, dblTestPriceExcl.ToString(), false, false).Replace(",", strSeparator).Replace(".", strSeparator));
            double dblTestPriceIncl = dblPriceIncl;
            // The round-off value is the formatted price including VAT, minus the formatted VAT
            // and the formatted price excluding VAT. It is the amount needed so that the parts
            // stored in the database add up to the price including VAT.
            dblRoundOffValue = ToDouble(ConvertToPrice(currency, dblTestPriceIncl.ToString(), true, false).Replace(",", strSeparator).Replace(".", strSeparator)) - dblVat - dblPriceExcl;

            // Round off the difference upwards if the value is above zero
            if (dblRoundOffValue > 0)
            {
                dblRoundOffValue = dblRoundOffValue + 0.00001;
            }
            else if (dblRoundOffValue < 0)
            {
                dblRoundOffValue = dblRoundOffValue - 0.00001;
            }

            return dblRoundOffValue;
        }

        // Summary: Validate the argument String to be syntactically correct.
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            const bool TRUE = true;

            // The text is checked byte by byte after ASCII encoding. An empty string is valid.
            byte[] chrString = System.Text.Encoding.ASCII.GetBytes(@string);

            for (int counter = 0, loopUpperLimit = chrString.Length; counter < loopUpperLimit; counter++)
            {
                var chrValue = chrString[counter];

                // The valid characters
                // --------------------
                if (chrValue == 46 // Period
                    || (chrValue > 64 && chrValue < 91) // @A-Z
                    || (chrValue > 96 && chrValue < 123) // @a-z
                    || (chrValue > 47 && chrValue < 58) // @0-9
                    || chrValue == 33 // @!
                    || (chrValue > 34 && chrValue < 40) // @#$%&'
                    || chrValue == 42 // @*
                    || chrValue == 43 // @+
                    || chrValue == 45 // @-
                    || chrValue == 47 // /
                    || chrValue == 61 // @=
                    || chrValue == 63 // ?
                    || (chrValue == 64 && email == TRUE) // @@
                    || (chrValue > 93 && chrValue < 97) // @^_`
                    || (chrValue > 122 && chrValue < 127) // @{|}~
                    || chrValue == 140 // @Œ
                    || chrValue == 142 // @Ž
                    || chrValue == 156 // @œ
                    || chrValue == 158 // @ž
                    || chrValue == 159 // @Ÿ
                    || chrValue >= 192) // @À Á Â Ã Ä Å Æ Ç È É Ê Ë Ì Í Î Ð Ñ Ò Õ Õ Ö / Þ ß à á â ã ä å æ ç è
                                        // é ê ë ì í ³ ð ñ ò õ õ ö / þ ÿ
                {
                    continue;
                }

                // The character is not valid.
                return false;
            }
            return true;
        }

        // Summary: Validate the argument String to be syntactically correct.
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        // Summary: Set the NumericUpDown's incrementing value.
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            const int REFERENCE_1 = 20;
            const int REFERENCE_DEC_PLACES_1 = 1;
            const int REFERENCE_1_2 = 200;
            const int REFERENCE_DEC_PLACES_1_2 = 10;
            const int REFERENCE_1_2_3 = 2000;
            const int REFERENCE_DEC_PLACES_1_2_3 = 100;
            const int REFERENCE_1_2_3_4 = 20000;
            const int REFERENCE_DEC_PLACES_1_2_3_4 = 1000;
            const int REFERENCE_1_2_3_4_5 = 200000;
            const int REFERENCE_DEC_PLACES_1_2_3_4_5 = 10000;

            // The step grows with the value: 1 below 20, 10 below 200, 100 below 2000, 1000 below
            // 20000 and 10000 below 200000. For example, a value of 150 steps by 10. At 200000 and
            // above, the current increment is left unchanged.
            if (numericUpDown.Value < REFERENCE_1)
            {
                decimal referenceDecPlaces = (decimal)REFERENCE_DEC_PLACES_1;
                numericUpDown.Increment = referenceDecPlaces;
            }
            else if (numericUpDown.Value < REFERENCE_1_2)
            {
                decimal referenceDecPlaces = (decimal)REFERENCE_DEC_PLACES_1_2;
                numericUpDown.Increment = referenceDecPlaces;
            }
            else if (numericUpDown.Value < REFERENCE_1_2_3)
            {
                decimal referenceDecPlaces = (decimal)REFERENCE_DEC_PLACES_1_2_3;
                numericUpDown.Increment = referenceDecPlaces;
            }
            else if (numericUpDown.Value < REFERENCE_1_2_3_4)
            {
                decimal referenceDecPlaces = (decimal)REFERENCE_DEC_PLACES_1_2_3_4;
                numericUpDown.Increment = referenceDecPlaces;
            }
            else if (numericUpDown.Value < REFERENCE_1_2_3_4_5)
            {
                decimal referenceDecPlaces = (decimal)REFERENCE_DEC_PLACES_1_2_3_4_5;
                numericUpDown.Increment = referenceDecPlaces;
            }
        }

        // Summary: Change a label's contents text colour.
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        // Summary: Change a date time picker's calendar text colour.
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        // Summary: Remove initial zeros (0) on the string.
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int intLengthBefore = @string.Length;

            // Zeros are removed only from the start of the trimmed text. For example, "0012"
            // becomes "12", and "000" becomes an empty string.
            foreach (int counter in Enumerable.Range(0, intLengthBefore))
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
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
