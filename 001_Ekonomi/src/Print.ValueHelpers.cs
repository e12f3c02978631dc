/*
 * Helper methods on the Print form: they keep a form on the visible desktop and scale its minimum
 * size, compute modulus-11 check digits, filter typed text into integer or decimal strings with
 * optional clamping, check character sets, do price and VAT arithmetic rounded to cents, grow
 * typed arrays, and answer small environment and UI queries. Most methods stand alone. The
 * overload chains pass defaults down to the fullest overload. They read form-level state such as
 * selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and
 * colorChangedText, and call helpers such as GetWords, CountWords, ConvertToPrice and
 * GetMessageTitle. Most parsing failures are caught here and replaced by a default value or a
 * false result.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Print : Form
    {
        /// <summary>
        /// Pulls a form back onto the desktop and then scales its minimum size. The horizontal
        /// limit is the sum of the working-area widths of every screen. The vertical limit is the
        /// working-area height of the primary screen, or 700 if no screen reports as primary.
        /// Example: two screens 1920 wide give screenMaxX 3840. The steps run in a fixed order: an
        /// optional prompt and reset to (3,3), clamping of the right and bottom edges, clamping of
        /// the left and top edges, shrinking the size, then scaling MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            var calc = true;
            int screenMaxX;
            string text;
            var screenMaxY = 700;
            screenMaxX = 0;
            var array = Screen.AllScreens;
            for (int i = 0, loopTo = array.Length - 1; i <= loopTo; i++)
            {
                var screen = array[i];
                if (screen.Primary == calc)
                {
                    screenMaxY = screen.WorkingArea.Height;
                }

                screenMaxX = screen.WorkingArea.Width + screenMaxX;
            }

            // Bitwise | evaluates both comparisons. The prompt appears when the top-left corner
            // lies within 3 pixels of either limit or beyond it.
            if (screenMaxX < form.Location.X + 3 | screenMaxY < form.Location.Y + 3)
            {
                if (selectedLanguage == "en")
                {
                    text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                // Answering No returns at once, so none of the later clamping or minimum-size
                // scaling runs in that case.
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                form.Location = new Point(3, 3);
            }

            // For a form wider than the area, newX comes out below 3 and is raised to 3; the size
            // step further down then shrinks the form.
            if (form.Location.X + form.Width > screenMaxX)
            {
                int newX = screenMaxX - form.Width;
                if (newX < 3)
                    newX = 3;
                form.Location = new Point(newX, form.Location.Y);
            }

            if (form.Location.Y + form.Height > screenMaxY)
            {
                int newY = screenMaxY - form.Height;
                if (newY < 3)
                    newY = 3;
                form.Location = new Point(form.Location.X, newY);
            }

            // The virtual screen origin can be negative when a screen lies left of or above the
            // primary one. Only positions further out than that origin are reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // The form keeps a 6-pixel margin but never goes below its MinimumSize. Example: width
            // 2000 on a 1920 total becomes 1914.
            if (form.Width > screenMaxX)
            {
                int newX = screenMaxX - 6;
                if (newX < form.MinimumSize.Width)
                    newX = form.MinimumSize.Width;
                form.Size = new Size(newX, form.Height);
            }

            if (form.Height > screenMaxY)
            {
                int newY = screenMaxY - 6;
                if (newY < form.MinimumSize.Height)
                    newY = form.MinimumSize.Height;
                form.Size = new Size(form.Width, newY);
            }

            // Runs only when a stored scale ratio is above 1 and at least one dimension is
            // resizable (its minimum differs from its maximum). The growth above 1 is damped by
            // the ratio argument. Example: autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a
            // minimum width of 400 becomes 450.
            if (autoScaleRatioX > 1.0d | autoScaleRatioY > 1.0d)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width | form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double newRatioX = (autoScaleRatioX - 1d) * ratioX + 1d;
                    double newRatioY = (autoScaleRatioY - 1d) * ratioY + 1d;
                    int newX = form.MinimumSize.Width;
                    int newY = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        newX = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newRatioX);
                        if (newX > form.MaximumSize.Width)
                        {
                            // A MaximumSize dimension of 0 means no maximum, so the cap applies
                            // only when the maximum is positive. Convert.ToInt32 above rounds
                            // halves to the even neighbour.
                            if (form.MaximumSize.Width > 0)
                                newX = form.MaximumSize.Width;
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        newY = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newRatioY);
                        if (newY > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                                newY = form.MaximumSize.Height;
                        }
                    }

                    // A fixed dimension keeps its existing minimum, because newX and newY start
                    // from it.
                    form.MinimumSize = new Size(newX, newY);
                }
            }
        }

        private void CheckFormValues(Form form)
        {
            // Default damping: a quarter of the horizontal scale growth and half of the vertical
            // growth.
            CheckFormValues(form, 0.25d, 0.5d);
        }

        /// <summary>
        /// Computes a modulus-11 check digit. Digits are read from the right, each is multiplied by
        /// a weight, and the products are summed. The weights are either the cycling 2 to 7 or the
        /// given weight string. The result is 11 minus the remainder; a remainder of 0 gives "0"
        /// and a result of 10 gives charX. Example with no weights: "123" reads 3,2,1 against 2,3,4
        /// for a sum of 16; 16 mod 11 is 5, so the digit is "6". A number with no digits returns
        /// "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            int sum;
            double rest;
            short m;
            short x;
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
                return "";
            // Each pass doubles the weight string until it is at least as long as number.
            // Example: 4 weights and 11 digits give 2 doublings, 16 weights.
            if (multipliers.Length > 0)
            {
                // The surrounding length check keeps this loop off an empty string, which doubling
                // would never lengthen, so the loop would not end.
                for (int j = 0; multipliers.Length < number.Length; j++)
                    multipliers = string.Concat(multipliers, multipliers);
            }

            var specificNumbers = new int[number.Length];
            for (int k = 0, loopTo1 = specificNumbers.Length - 1; k <= loopTo1; k++)
                specificNumbers[k] = 0;
            // Index 0 holds the rightmost digit, so weights are applied from the right end of the
            // number.
            for (x = 0; x <= number.Length - 1; x = (short)(x + 1))
                specificNumbers[x] = Convert.ToInt32(number.Substring(number.Length - x - 1, 1));
            m = 2;
            sum = 0;
            if (multipliers == "")
            {
                int loopTo2 = specificNumbers.Length - 1;
                // Weights run 2, 3, … 7 and restart at 2 for the seventh digit from the right.
                for (x = 0; x <= loopTo2; x = (short)(x + 1))
                {
                    sum = specificNumbers[x] * m + sum;
                    m = (short)(m + 1);
                    if (m > 7)
                        m = 2;
                }
            }
            else
            {
                // The weight string is read from its left end, one character per weight, while
                // digits run from the right. So the first weight pairs with the last digit, and
                // each weight is a single digit.
                for (x = 0; x <= specificNumbers.Length - 1; x = (short)(x + 1))
                    sum = Convert.ToInt32(multipliers.Substring(x, 1)) * specificNumbers[x] + sum;
            }

            // The remainder is found in floating point. sum/11.0 minus the integer quotient leaves
            // the fraction; for a sum of 16 that is 1.4545 - 1 = 0.4545.
            var originalSum = Convert.ToDouble(sum) / 11.0d;
            rest = originalSum - Convert.ToDouble(sum / 11);
            if (rest < 0.001d & rest > -0.001d)
                return "0";
            // Multiplying the fraction by 11 recovers the remainder (0.4545 × 11 = 5), and
            // Convert.ToInt16 rounds away the floating-point error. A remainder of 1 gives 10,
            // which is returned as charX.
            rest = 11.0d - rest * 11.0d;
            if (Convert.ToInt16(rest) == 10)
                return charX;
            return Convert.ToInt16(rest).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            // Empty weights select the cycling weights 2 to 7.
            return GetMod11(number, "", "X");
        }

        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            // With max 0 the three-argument overload ends with max and min both 0, so only
            // filtering happens and no range is applied.
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only the digits of the trimmed input, plus a leading minus sign when allowNegative
        /// is set or min is negative. Clamping to [min, max] happens only when max &gt; 0 or min
        /// &lt; 0. Otherwise the filtered digits are returned as they are, and empty input stays
        /// "".
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            const bool value = true;
            string charString;
            long newInt;
            bool useMin;
            // useMin only decides whether a leading minus sign is kept; the range itself is
            // applied further down.
            if (min < 0L || allowNegative)
                useMin = true;
            else
                useMin = false;
            @string = @string.Trim();
            var newString = "";
            for (short i = 0, loopTo = (short)(@string.Length - 1); i <= loopTo; i = (short)(i + 1))
            {
                charString = @string.Substring(i, 1);
                // & binds tighter than |, so the extra conditions apply only to the minus sign. It
                // is kept only at index 0 of the trimmed input and only when useMin is set, while
                // digits are kept anywhere. Example: " 12-3a4 " gives "1234", and "-15" with
                // useMin gives "-15". "x-15" loses its minus because the minus is not first.
                if (charString == "0" | charString == "1" | charString == "2" | charString == "3" | charString == "4" | charString == "5" | charString == "6" |
                    charString == "7" | charString == "8" | charString == "9" | charString == "-" & useMin == value & i == 0)
                {
                    newString = newString + charString;
                }
            }

            if (max > 0L | min < 0L)
            {
                newInt = 0L;
                try
                {
                    // Empty text, a lone "-", or more digits than a long holds all throw here.
                    // newInt then stays 0 and is clamped like any other value, so "" comes back as
                    // "0" when 0 lies in range.
                    newInt = Convert.ToInt64(newString);
                }
                catch (Exception ex)
                {
                }

                // max is applied even when it is 0, so with max 0 and a negative min any positive
                // input becomes "0". Example: "250" with max 100 and min 0 gives "100", and "-50"
                // with min -20 gives "-20".
                if (newInt > max)
                {
                    newInt = max;
                }
                else if (newInt < min)
                    newInt = min;
                newString = newInt.ToString();
            }

            return newString;
        }

        /// <summary>
        /// With allowNegative the range is symmetric, [-max, max]. Passing max = 0 with
        /// allowNegative gives min = 0, so no clamping happens and a minus sign is kept.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            var value = true;
            if (allowNegative == value)
                return GetIntFromString(@string, true, max, -max);
            // The lower bound here is 0, so a positive max gives the range [0, max]. No minus sign
            // can survive, because useMin stays false.
            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            // max 0 skips conversion and clamping, so the filtered text comes back as typed.
            return GetDoubleFromString(@string, allowNegative, 0.0d);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a minus sign at index 0 of the trimmed input when allowNegative is set,
        /// and only the first comma or period. Example: "1.234,5" gives "1.2345". When max is
        /// non-zero, the text is parsed and clamped to [-max, max] with allowNegative or to [0,
        /// max] without it. Otherwise the filtered text is returned unparsed.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            const bool value = true;
            @string = @string.Trim();
            string charString;
            var newString = "";
            double newDouble;
            short i, loopTo;
            double newMin;
            string test;
            bool decimalAvailable = false;
            for (i = 0, loopTo = (short)(@string.Length - 1); i <= loopTo; i = (short)(i + 1))
            {
                charString = @string.Substring(i, 1);
                if (charString == "0" | charString == "1" | charString == "2" | charString == "3" | charString == "4" | charString == "5" | charString == "6" |
                    charString == "7" | charString == "8" | charString == "9" |
                    charString == "-" & allowNegative == value & i == 0 | (charString == "," | charString == ".") & decimalAvailable == false)
                {
                    newString = newString + charString;
                    if (charString == "," | charString == ".")
                        decimalAvailable = true;
                }
            }

            if (max != 0.0d)
            {
                double test1 = 12.34d;
                test = test1.ToString();
                if (test.Contains(","))
                    newString = newString.Replace(".", ",");
                else if (test.Contains("."))
                    newString = newString.Replace(",", ".");
                newDouble = 0.0d;
                try
                {
                    // Empty text, a lone "-" or ".", or any unparsable string leaves newDouble at
                    // 0, which is then clamped.
                    newDouble = Convert.ToDouble(newString);
                }
                catch (Exception ex)
                {
                }

                if (newDouble > max)
                {
                    newDouble = max;
                }

                if (allowNegative == value)
                {
                    newMin = -max;
                    if (newDouble < newMin)
                        newDouble = newMin;
                }
                else if (!allowNegative)
                {
                    if (newDouble < 0.0d)
                        newDouble = 0.0d;
                }

                test1 = newDouble;
                // The value is formatted back in the current culture, so trailing zeros are
                // dropped: "12,50" becomes "12,5" under a comma culture.
                newString = test1.ToString();
            }

            return newString;
        }

        /// <summary>
        /// Strings under 12 characters are true only when they parse to a long above zero, so "0",
        /// "-5" and "abc" are false. Longer strings take the chunked path instead.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            byte isInt;
            short i;
            string tempString;
            short loops;
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0L)
                        isInt = 1;
                    else
                        isInt = 0;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            else
            {
                // Ten characters of digits always fit in a long, so a string of any length can be
                // checked without overflow. The zero padding keeps the last Substring from running
                // past the end. Example: 15 characters give 2 chunks, the second being 5
                // characters plus 5 padding zeros. This path only requires every chunk to parse,
                // not the value to be above zero.
                loops = (short)(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                for (i = 0; i <= loops - 1; i = (short)(i + 1))
                {
                    tempString = @string.Substring(i * 10, 10);
                    try
                    {
                        _ = Convert.ToInt64(tempString);
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }

                return true;
            }

            return isInt != 0;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now sitting where the first removed
        /// one was, or the last item if that position is gone. Walking from the end keeps the
        /// indices of items not yet visited stable during removal. Example: five items with 1 and 3
        /// selected leave old items 0, 2 and 4, and old item 2 (now index 1) is selected. With
        /// nothing selected, the last item is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            var deleteFromItem = true;
            int itemNumber;
            int deleteTo = listView.Items.Count - 1;
            for (itemNumber = listView.Items.Count - 1; itemNumber >= 0; itemNumber = itemNumber - 1)
            {
                if (listView.Items[itemNumber].Selected == deleteFromItem)
                {
                    if (itemNumber < deleteTo)
                        deleteTo = itemNumber;
                    listView.Items.RemoveAt(itemNumber);
                }
            }

            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < deleteTo)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[deleteTo].Selected = true;
                }

                // Focus moves to the list only when items remain.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds "platform major.minor.revision.build" with a friendly name where the numbers are
        /// recognised. The revision part is taken from the OS version as int; the other values are
        /// cast to short.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string osVersion;
            string[] GetInformationOsVersion;
            short iMajorVersion, iMinorVersion;
            Version os;
            PlatformID platform;
            int Revision;
            short iBuildVersion;
            var OSinfo = Environment.OSVersion;
            platform = OSinfo.Platform;
            if (platform == PlatformID.Win32NT)
            {
                osVersion = "Win32NT";
            }
            else if (platform == PlatformID.Win32S)
            {
                osVersion = "Win32S";
            }
            else if (platform == PlatformID.Win32Windows)
            {
                osVersion = "Win32Windows";
            }
            else
            {
                // Any platform other than the three Windows values is reported as "WinCE".
                osVersion = "WinCE";
            }

            os = OSinfo.Version;
            // This is a non-null test; without a version only the platform name is returned.
            if (os is object)
            {
                iBuildVersion = (short)os.Build;
                iMajorVersion = (short)os.Major;
                iMinorVersion = (short)os.Minor;
                Revision = os.Revision;
                // Example: Win32NT with version 6.1, build 7601 and revision 0 gives "Win32NT
                // 6.1.0.7601", and " (Windows 7 / Win2008Server R2)" is appended below.
                GetInformationOsVersion = new[] { osVersion, " ", iMajorVersion.ToString(), ".", iMinorVersion.ToString(), ".", Revision.ToString(), ".", iBuildVersion.ToString() };
                osVersion = string.Concat(GetInformationOsVersion);
                if (iMajorVersion == 4)
                {
                    if (iMinorVersion == 1)
                    {
                        osVersion = osVersion + " (WinNT)";
                    }
                    else if (iMinorVersion == 10)
                    {
                        osVersion = osVersion + " (Windows 98)";
                    }
                    else if (iMinorVersion == 90)
                    {
                        osVersion = osVersion + " (Windows Me)";
                    }
                }
                else if (iMajorVersion == 5)
                {
                    if (iMinorVersion == 0)
                    {
                        osVersion = osVersion + " (Windows 2000)";
                    }
                    else if (iMinorVersion == 1)
                    {
                        // Some combinations append nothing. 5.1 is labelled only for build 2600,
                        // 5.2 only for 3790 and 6.0 only for 6000.
                        if (iBuildVersion == 2600)
                        {
                            osVersion = osVersion + " (Windows XP)";
                        }
                    }
                    else if (iMinorVersion == 2)
                    {
                        if (iBuildVersion == 3790)
                        {
                            osVersion = osVersion + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (iMajorVersion == 6)
                {
                    if (iMinorVersion == 0)
                    {
                        if (iBuildVersion == 6000)
                        {
                            osVersion = osVersion + " (Vista / Win2008Server)";
                        }
                    }
                    else if (iMinorVersion == 1)
                    {
                        // This check uses the OS build number.
                        if (iBuildVersion >= 7600)
                        {
                            osVersion = osVersion + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (iMinorVersion == 2)
                    {
                        osVersion = osVersion + " (Windows 8 / Win2012Server)";
                    }
                    else if (iMinorVersion == 3)
                    {
                        osVersion = osVersion + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (iMajorVersion == 10)
                {
                    // Every minor and build number under major version 10 gets the same label.
                    osVersion = osVersion + " (Windows 10)";
                }
            }

            return osVersion;
        }

        private string GetInformationIpAddress()
        {
            string[] words;
            short loops;
            string thisIpAddress;
            IPHostEntry ipHostEntry;
            var systemName = "";
            string ipAddres;
            string hostIp;
            DateTime workDateTime;
            try
            {
                systemName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                workDateTime = DateTime.Now;
                SaveErrorLogEntry(workDateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            // This lookup sits outside any try block, so an exception from Dns.GetHostEntry
            // reaches the caller.
            ipHostEntry = Dns.GetHostEntry(systemName);
            for (loops = 0; loops <= ipHostEntry.AddressList.Length - 1; loops = (short)(loops + 1))
            {
                thisIpAddress = ipHostEntry.AddressList[loops].ToString();
                if (thisIpAddress == "127.0.0.1")
                {
                    return "";
                }

                ipAddres = thisIpAddress.Replace(".", " ");
                if (CountWords(ipAddres) == 4)
                {
                    words = GetWords(ipAddres);
                    if (words[0].Length < 4 & words[1].Length < 4 & words[2].Length < 4 & words[3].Length < 4)
                    {
                        try
                        {
                            // Each part must be at most three characters and parse as a 16-bit
                            // number under 1000. A part that fails to parse is caught, and the
                            // next address is tried.
                            if (Convert.ToInt16(words[0]) < 1000 & Convert.ToInt16(words[1]) < 1000 & Convert.ToInt16(words[2]) < 1000 & Convert.ToInt16(words[3]) < 1000)
                            {
                                hostIp = thisIpAddress;
                                return hostIp;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Replaces apostrophes with an acute accent and curly braces with parentheses, then cuts
        /// the text to maxLength characters; null gives "". Example: "it's {a}" becomes "it´s (a)".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text is null)
                return "";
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
            // 999999999 acts as no length limit.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// price is a yearly amount and discount a percentage. With billIntervallDays below 1 the
        /// period is billIntervall months out of 12; otherwise it is billIntervallDays days out of
        /// 366. Example: price 1200, amount 2, discount 25 and 3 months give 2 × 3 × 1200 × 0.75 /
        /// 12 = 450. With 30 days and price 366 the result is 30.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double agreementPrice;
            discount = (100.0d - discount) / 100.0d;
            if (billIntervallDays < 1.0d)
                agreementPrice = amount * billIntervall * price * discount / 12.0d; // 1 year means 12 months
            else
                agreementPrice = amount * billIntervallDays * price * discount / 366.0d;
            // Convert.ToInt64 rounds to the nearest whole number, with halves going to the even
            // neighbour, so the result is rounded to cents.
            return Convert.ToDouble(Convert.ToInt64(agreementPrice * 100.0d)) / 100.0d;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: 100 at 25 percent gives 125.
            return (vat + 100.0d) * price / 100.0d;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This is the inverse of the inclusive price and is not rounded: 125 at 25 percent
            // gives 100.
            return 100.0d / (vat + 100.0d) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // Rounded to cents with halves to even. 80 at 25 percent gives 20; 0.5 at 25 percent
            // is 12.5 cents, which rounds to 0.12.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0d * 100.0d)) / 100.0d;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 19.99 × 3 at a 10 percent discount is 53.973, returned as 53.97.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0d - discount) / 100.0d) * 100.0d)) / 100.0d;
        }

        /// <summary>
        /// Returns a new array with increase extra slots. Old elements are copied in order, and the
        /// new slots are set to "", not null. increase must not be negative, since every old
        /// element is copied into the new array. The old array is left as it was, so callers must
        /// keep the returned one.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            string[] newArray;
            int start;
            int @in;
            int loopTo;
            int itemsInOldArray;
            itemsInOldArray = oldArray.Length;
            newArray = new string[itemsInOldArray + increase];
            for (@in = 0, loopTo = itemsInOldArray - 1; @in <= loopTo; @in++)
                newArray[@in] = oldArray[@in];
            start = oldArray.Length;
            if (start < newArray.Length)
            {
                for (int i = start, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
                    newArray[i] = "";
            }

            return newArray;
        }

        /// <summary>
        /// The same copy-and-extend pattern for int, with new slots at 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int[] newArray;
            int start;
            int @in;
            int loopTo;
            int itemsInOldArray;
            itemsInOldArray = oldArray.Length;
            newArray = new int[itemsInOldArray + increase];
            for (@in = 0, loopTo = itemsInOldArray - 1; @in <= loopTo; @in++)
                newArray[@in] = oldArray[@in];
            start = oldArray.Length;
            if (start < newArray.Length)
            {
                for (int i = start, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
                    newArray[i] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// The same pattern for short, with new slots at 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            short[] newArray;
            int start;
            int @in;
            int loopTo;
            int itemsInOldArray;
            itemsInOldArray = oldArray.Length;
            newArray = new short[itemsInOldArray + increase];
            for (@in = 0, loopTo = itemsInOldArray - 1; @in <= loopTo; @in++)
                newArray[@in] = oldArray[@in];
            start = oldArray.Length;
            if (start < newArray.Length)
            {
                for (int i = start, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
                    newArray[i] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// The same pattern for long, with new slots at 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            long[] newArray;
            int start;
            int @in;
            int loopTo;
            int itemsInOldArray;
            itemsInOldArray = oldArray.Length;
            newArray = new long[itemsInOldArray + increase];
            for (@in = 0, loopTo = itemsInOldArray - 1; @in <= loopTo; @in++)
                newArray[@in] = oldArray[@in];
            start = oldArray.Length;
            if (start < newArray.Length)
            {
                for (int i = start, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
                    newArray[i] = 0L;
            }

            return newArray;
        }

        /// <summary>
        /// The same pattern for bool, with new slots false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            bool[] newArray;
            int start;
            int @in;
            int loopTo;
            int itemsInOldArray;
            itemsInOldArray = oldArray.Length;
            newArray = new bool[itemsInOldArray + increase];
            for (@in = 0, loopTo = itemsInOldArray - 1; @in <= loopTo; @in++)
                newArray[@in] = oldArray[@in];
            start = oldArray.Length;
            if (start < newArray.Length)
            {
                for (int i = start, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
                    newArray[i] = false;
            }

            return newArray;
        }

        /// <summary>
        /// New slots get DateTime.Now, read separately for each slot, so their values can differ
        /// slightly.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime[] newArray;
            int start;
            int @in;
            int loopTo;
            int itemsInOldArray;
            itemsInOldArray = oldArray.Length;
            newArray = new DateTime[itemsInOldArray + increase];
            for (@in = 0, loopTo = itemsInOldArray - 1; @in <= loopTo; @in++)
                newArray[@in] = oldArray[@in];
            start = oldArray.Length;
            if (start < newArray.Length)
            {
                for (int i = start, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
                {
                    var workDateTime = DateTime.Now;
                    newArray[i] = workDateTime;
                }
            }

            return newArray;
        }

        /// <summary>
        /// The same pattern for double, with new slots at 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] newArray;
            int start;
            int @in;
            int loopTo;
            int itemsInOldArray;
            itemsInOldArray = oldArray.Length;
            newArray = new double[itemsInOldArray + increase];
            for (@in = 0, loopTo = itemsInOldArray - 1; @in <= loopTo; @in++)
                newArray[@in] = oldArray[@in];
            start = oldArray.Length;
            if (start < newArray.Length)
            {
                for (int i = start, loopTo1 = newArray.Length - 1; i <= loopTo1; i++)
                    newArray[i] = 0.0d;
            }

            return newArray;
        }

        /// <summary>
        /// For a canceled agreement, the end is the first whole number of periods after
        /// agreementStart that is not before cancelDate plus cancelTime notice months. It uses at
        /// least 1 and at most 1000 periods. Example in months from the start: length 12 and a
        /// cancellation at month 14 with 3 months notice give month 17. The first end at 12 is
        /// earlier, so the end moves to 24, which holds. A non-canceled agreement ends 100 periods
        /// after its start.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            short lengths;
            if (canceled)
            {
                var workDateTime = agreementStart.AddMonths(length);
                var cancelDateTime = cancelDate.AddMonths(cancelTime);
                // The loop has no break. Once the end reaches the cancellation date the condition
                // stays false, and the remaining passes change nothing. A length of 0 keeps every
                // candidate at agreementStart.
                for (lengths = 0; lengths <= 998; lengths = (short)(lengths + 1))
                {
                    if (cancelDateTime > workDateTime)
                    {
                        workDateTime = agreementStart.AddMonths(length * (lengths + 2));
                    }
                }

                return workDateTime;
            }

            return agreementStart.AddMonths(length * 100);
        }

        /// <summary>
        /// Shows the no-permission message in the selected language. Any language code other than
        /// the four listed gets the last text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string text;
            if (selectedLanguage == "en")
            {
                text = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                text = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                text = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                text = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                text = "Användaren saknar behörighet.";
            }

            MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Turns an address into a few readable words. Periods become spaces and everything from
        /// the first @ on is dropped. The remaining words are kept only if they are longer than
        /// four characters and contain no ':', '/' or ','. Example: "sales.office@host" gives
        /// "sales office". If no word is kept, or nothing precedes the @, the original text comes
        /// back.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            short i, j;
            string newString;
            string[] words;
            short loopTo, loopTo1;
            string oldAddress = address;
            // Text without a period is returned unchanged.
            if (!address.Contains("."))
                return address;
            address = address.Replace(".", " ");
            for (i = 0, loopTo = (short)(address.Length - 1); i <= loopTo; i = (short)(i + 1))
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()))
                return oldAddress;
            words = GetWords(address, " ");
            newString = "";
            for (j = 0, loopTo1 = (short)(words.Length - 1); j <= loopTo1; j = (short)(j + 1))
            {
                if (words[j].Length > 4)
                {
                    if (!words[j].Contains(":"))
                    {
                        if (!words[j].Contains("/"))
                        {
                            if (!words[j].Contains(","))
                            {
                                if (newString != "")
                                    newString = newString + " ";
                                newString = newString + words[j];
                            }
                        }
                    }
                }
            }

            if (newString == "")
                return oldAddress;
            return newString;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory: the date as current-culture text,
        /// then internalError, then exceptionError. BinaryWriter writes each as a length-prefixed
        /// string, so a reader must take the three strings in that order. A failed attempt closes
        /// the stream, waits timeBetweenSaveLoad and retries, up to maxSaveAttempts times. False
        /// means every attempt failed or none was allowed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream errorLogToSave = null;
            short saveAttempts;
            BinaryWriter writer;
            bool saved;
            for (saveAttempts = 0; saveAttempts <= maxSaveAttempts - 1; saveAttempts = (short)(saveAttempts + 1))
            {
                try
                {
                    errorLogToSave = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writer = new BinaryWriter(errorLogToSave);
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    errorLogToSave.Close();
                    saved = true;
                    return saved;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // The stream may be null when opening failed on the first attempt; any
                        // exception from Close is ignored.
                        errorLogToSave.Close();
                    }
                    catch (Exception ex2)
                    {
                    }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            try
            {
                errorLogToSave.Close();
            }
            catch (Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Shows the wait cursor on the form until ProcessStop restores the default, so the two
        /// calls should come in pairs.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            var value = true;
            string decimalSeparator = "";
            double roundOffValue;
            // Formatting 1.2 reveals the current culture's decimal separator.
            string decimalNumber = Convert.ToString(1.2d);
            if (decimalNumber.Contains(",") == value)
                decimalSeparator = ",";
            if (decimalNumber.Contains(".") == value)
                decimalSeparator = ".";
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            roundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;
            // A non-zero result is pushed 0.00001 further from zero, so 0.3 becomes 0.30001 and
            // -0.3 becomes -0.30001. Exactly zero stays zero.
            if (roundOffValue > 0.0d)
            {
                roundOffValue = roundOffValue + 0.00001d;
            }
            else if (roundOffValue < 0.0d)
                roundOffValue = roundOffValue - 0.00001d;
            return roundOffValue;
        }

        /// <summary>
        /// Returns true when every character is allowed; an empty string gives true. Rejected are
        /// control characters, space, the characters " ( ) , : ; &lt; &gt; [ \ ], DEL, and @ unless
        /// email is true. Letters, digits, the period and the other printable punctuation pass.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            const bool value = true;
            byte asciiCode;
            int loops;
            int loopTo;
            // Encoding.ASCII turns each character outside ASCII into '?', which then passes as
            // byte 63.
            byte[] valid = System.Text.Encoding.ASCII.GetBytes(@string);
            for (loops = 0, loopTo = valid.Length - 1; loops <= loopTo; loops++)
            {
                asciiCode = valid[loops];
                if (asciiCode != 46)
                {
                    if (asciiCode <= 64u || asciiCode >= 91u)
                    {
                        if (asciiCode <= 96u || asciiCode >= 123u)
                        {
                            if (asciiCode <= 47u || asciiCode >= 58u)
                            {
                                if (asciiCode != 33)
                                {
                                    if (asciiCode <= 34u || asciiCode >= 40u)
                                    {
                                        switch (asciiCode)
                                        {
                                            case 42:
                                            case 43:
                                            case 45:
                                            case 47:
                                            case 61:
                                            case 63:
                                                {
                                                    break;
                                                }

                                            default:
                                                {
                                                    // @ is the only character whose result depends on
                                                    // email.
                                                    if (asciiCode == 64)
                                                    {
                                                        if (email != value)
                                                            return false;
                                                    }
                                                    else if (asciiCode <= 93u || asciiCode >= 97u)
                                                    {
                                                        if (asciiCode <= 122u || asciiCode >= 127u)
                                                        {
                                                            switch (asciiCode)
                                                            {
                                                                case 140:
                                                                case 142:
                                                                case 156:
                                                                case 158:
                                                                case 159:
                                                                    {
                                                                        break;
                                                                    }

                                                                default:
                                                                    {
                                                                        if (asciiCode < 192u)
                                                                            return false;
                                                                        break;
                                                                    }
                                                            }
                                                        }
                                                    }

                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // Defaults to email mode, so @ is allowed.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step by the size of the current value: below 20 it steps by 1, below 200 by 10,
        /// below 2000 by 100, below 20000 by 1000 and below 200000 by 10000. Example: 150 gets a
        /// step of 10. Negative values get 1. At 200000 or more the increment is left as it was.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            short huntMaxValue = 20;
            decimal smallIncrement = 1M;
            short maxValue1 = 200;
            decimal increment1 = 10M;
            short maxValue2 = 2000;
            decimal increment2 = 100M;
            short maxValue3 = 20000;
            decimal increment3 = 1000M;
            int maxValue4 = 200000;
            decimal increment4 = 10000M;
            if (numericUpDown.Value < huntMaxValue)
            {
                numericUpDown.Increment = smallIncrement;
            }
            else if (numericUpDown.Value < maxValue1)
            {
                numericUpDown.Increment = increment1;
            }
            else if (numericUpDown.Value < maxValue2)
            {
                numericUpDown.Increment = increment2;
            }
            else if (numericUpDown.Value < maxValue3)
            {
                numericUpDown.Increment = increment3;
            }
            else if (numericUpDown.Value < maxValue4)
                numericUpDown.Increment = increment4;
        }

        private void ValidateLabelChange(Label label)
        {
            // Marks the label as changed by giving it colorChangedText.
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the drop-down calendar's title and day text take the color.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading zeros: "0070" gives "70", "000" gives "", and "-007"
        /// is unchanged because it does not start with 0. The loop can run once more than there are
        /// characters, which is enough to strip them all.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int loopTo;
            int stringLength = @string.Length;
            for (loopTo = 0; loopTo <= stringLength; loopTo++)
            {
                if (@string.Length <= 0 || @string.Substring(0, 1) != "0")
                    break;
                @string = @string.Substring(1, @string.Length - 1);
                if (loopTo >= stringLength)
                    break;
            }

            return @string;
        }
    }
}
