/*
 * Holds helper methods for the LogEntry form. They keep a form on the visible desktop and scale
 * its minimum size, filter and clamp numbers typed as text, compute a weighted mod-11 check digit,
 * do price and VAT arithmetic rounded to cents, grow arrays, build OS and IP information strings,
 * and append entries to a binary error log with retries. They share form state: selectedLanguage
 * picks the message text, autoScaleRatioX/Y drive minimum-size scaling, binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad control error-log writes, and colorChangedText marks
 * edited controls. The short overloads supply defaults and forward to one full version of each
 * method.
 */
namespace Ekonomi
{
    using System;
    using System.Web;
    using System.Runtime.InteropServices;
    using System.IO;
    using System.Xml.Serialization;
    using System.Net;
    using System.Threading;
    using System.Management;
    using System.Text;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Drawing.Printing;
    using System.DirectoryServices;
    using System.IO.Ports;
    using System.Security.Cryptography;
    using System.IO.Compression;
    using System.Resources;
    using System.Runtime.CompilerServices;


    public partial class LogEntry : System.Windows.Forms.Form
    {

        /// <summary>
        /// Pulls the form back inside the desktop, shrinks it to fit, then enlarges its MinimumSize
        /// by part of the auto-scale ratio. ratioX and ratioY set how much of the ratio above 1.0
        /// is applied. Each call scales the current MinimumSize again, so repeated calls on one
        /// form compound the growth.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            // screenX adds up the working-area widths of all screens, as if they stood side by
            // side, so two 1920-wide monitors give 3840. screenY starts at 700 and takes the
            // primary screen's working-area height when a primary screen is found.
            int screenX = 0;
            int screenY = 700;
            foreach (var screen in Screen.AllScreens)
            {
                if (screen.Primary == true)
                {
                    screenY = screen.WorkingArea.Height;
                }
                screenX = screenX + screen.WorkingArea.Width;
            }
            // A top-left corner within 3 pixels of the right or bottom edge, or past it, counts as
            // off the desktop and prompts the user.
            if ((screenX < form.Location.X + 3) || (screenY < form.Location.Y + 3))
            {
                string strMessage;
                // Each language code has its own text, and any other code falls through to the
                // final else text.
                if (selectedLanguage == "en")
                {
                    strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // Yes moves the form to (3, 3) and goes on to the clamps below. No returns at
                // once, so position, size and minimum size all stay as they were.
                DialogResult dialogResult = MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    form.Location = new System.Drawing.Point(3, 3);
                }
                else
                {
                    return;
                }
            }
            // The clamps keep a 3-pixel margin and run in this order, so the later left and top
            // checks fix any position that the earlier ones pushed off.
            if ((form.Width + form.Location.X) > screenX)
            {
                // Shifts the form left so its right edge meets screenX. Example: width 800, X
                // 1500, screenX 1920 gives 2300 > 1920, so X becomes 1120. A form wider than the
                // desktop goes to X = 3 instead of a negative X.
                int x = screenX - form.Width;
                if (x < 3) x = 3;
                form.Location = new System.Drawing.Point(x, form.Location.Y);
            }
            if ((form.Height + form.Location.Y) > screenY)
            {
                int y = screenY - form.Height;
                if (y < 3) y = 3;
                form.Location = new System.Drawing.Point(form.Location.X, y);
            }
            // VirtualScreen.Left can be negative when a monitor lies left of the primary one. A
            // form left of that bound is moved to X = 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }
            // Shrinks the form to leave a 3-pixel margin on each side, but never below
            // MinimumSize, so a large minimum can still leave the form wider than the desktop.
            if (form.Width > screenX)
            {
                int width = screenX - 6;
                if (width < form.MinimumSize.Width) width = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(width, form.Height);
            }
            if (form.Height > screenY)
            {
                int height = screenY - 6;
                if (height < form.MinimumSize.Height) height = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(form.Width, height);
            }
            // Scaling happens only when auto-scaling enlarged the layout and the form is resizable
            // in at least one direction, meaning MinimumSize and MaximumSize differ.
            if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only the fraction ratioX of the growth is applied. Example: autoScaleRatioX
                    // 1.5 and ratioX 0.25 give 1.125, so a minimum width of 400 becomes 450.
                    double ratioWidth = (autoScaleRatioX - 1.0) * ratioX + 1.0;
                    double ratioHeight = (autoScaleRatioY - 1.0) * ratioY + 1.0;
                    int width = form.MinimumSize.Width;
                    int height = form.MinimumSize.Height;
                    // A fixed dimension, where minimum equals maximum, keeps its minimum
                    // unchanged. A MaximumSize of 0 means no upper limit, so the cap applies only
                    // when the maximum is positive.
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        width = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * ratioWidth);
                        if (width > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                        {
                            width = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        height = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * ratioHeight);
                        if (height > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                        {
                            height = form.MaximumSize.Height;
                        }
                    }
                    form.MinimumSize = new System.Drawing.Size(width, height);
                }
            }
        }


        /// <summary>
        /// Applies a quarter of the width growth and half of the height growth.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }


        /// <summary>
        /// Returns a mod-11 check digit as text: "0" when the weighted sum divides by 11, charX
        /// when 11 minus the remainder is 10, otherwise that difference. Non-digits are stripped
        /// from both arguments first.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            // An input with no digits gives an empty result rather than a check digit.
            if (string.IsNullOrEmpty(number)) return "";

            // The multiplier string is doubled repeatedly until it is at least as long as the
            // number, so Substring(i, 1) below never runs past its end. Example: 3 multipliers and
            // 7 digits run the loop 2 times, giving 12 characters.
            if (multipliers.Length > 0)
            {
                // The doubling runs only when there are multipliers. An empty string would never
                // grow, and the loop would not end.
                for (int j = 0; multipliers.Length < number.Length; j++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            int[] numberArray = new int[number.Length];
            for (int j = 0; j < numberArray.Length; j++)
            {
                numberArray[j] = 0;
            }
            for (short i = 0; (i < number.Length); i++)
            {
                // The digits are stored reversed, so index 0 holds the rightmost digit and the
                // weights are applied from the right.
                numberArray[i] = System.Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            short numberMultiplier = 2;
            int totalNumber = 0;
            if (multipliers == "")
            {
                // With no multipliers the weights cycle 2, 3, 4, 5, 6, 7, 2, … from the rightmost
                // digit. Example: "123" gives 3·2 + 2·3 + 1·4 = 16.
                for (short i = 0; (i < numberArray.Length); i++)
                {
                    totalNumber = (numberArray[i] * numberMultiplier) + totalNumber;
                    numberMultiplier++;
                    if (numberMultiplier > 7) numberMultiplier = 2;
                }
            }
            else
            {
                for (short i = 0; (i < numberArray.Length); i++)
                {
                    // With explicit multipliers, the first multiplier character weights the
                    // rightmost digit, the second the next digit to its left, and so on.
                    totalNumber = (System.Convert.ToInt32(multipliers.Substring(i, 1)) * numberArray[i]) + totalNumber;
                }
            }

            // The remainder is found from the fractional part of total/11. The 0.001 tolerance
            // absorbs floating-point error when the sum divides evenly.
            double floatResult = System.Convert.ToDouble(totalNumber) / 11.0;
            double floatResultDiff = floatResult - System.Convert.ToDouble(totalNumber / 11);
            if (floatResultDiff < 0.001 && floatResultDiff > -0.001) return "0";

            // Example: total 16 gives 16/11 = 1.4545 and fraction 0.4545, which is remainder 5, so
            // the result is 11 − 5 = 6. Convert.ToInt16 rounds, so small float error still lands
            // on the whole number.
            floatResult = 11.0 - (floatResultDiff * 11.0);

            // A remainder of 1 gives 10, which a single digit cannot hold, so charX is returned.
            if (System.Convert.ToInt16(floatResult) == 10) return charX;

            return System.Convert.ToInt16(floatResult).ToString();
        }


        /// <summary>
        /// Uses "X" when the check value is 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }


        /// <summary>
        /// Uses the cycling 2–7 weights and "X" for 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }


        /// <summary>
        /// Passes max 0, which leaves min at 0 as well, so the digits are filtered but no range
        /// clamp applies.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }


        /// <summary>
        /// Keeps digits only and drops any minus sign.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }


        /// <summary>
        /// Keeps the digits of the trimmed text, plus a minus sign only as its first character. It
        /// parses and clamps to [min, max] only when max is positive or min is negative. Example:
        /// "1 234 567" with max 1000 gives "1234567", which is clamped to "1000".
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            string strChar;
            string newString = "";
            long intResult = 0;
            short i;
            bool lessThanZero;

            // Only allowNegative or a negative minimum permits a leading minus sign.
            if (min < 0 || allowNegative) lessThanZero = true;
            else lessThanZero = false;

            @string = @string.Trim();

            newString = "";
            for (i = 0; i < @string.Length; i++)
            {
                strChar = @string.Substring(i, 1);
                // A minus sign anywhere except position 0 is dropped, so "a-12" becomes "12" even
                // when negatives are allowed.
                if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" ||
                    strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" ||
                    (strChar == "-" && lessThanZero == true && i == 0)) newString = newString + strChar;
            }

            if (max > 0 || min < 0)
            {
                intResult = 0;

                try
                {
                    // Text that cannot be parsed, such as "" or a lone "-", or that overflows
                    // Int64, leaves intResult at 0, and 0 is then clamped into range.
                    intResult = System.Convert.ToInt64(newString);
                }
                catch (Exception)
                {
                }

                // Because of else-if, a value above max is not also checked against min.
                if (intResult > max)
                {
                    intResult = max;
                }
                else if (intResult < min)
                {
                    intResult = min;
                }
                newString = intResult.ToString();
            }

            return newString;
        }


        /// <summary>
        /// With allowNegative the range is symmetric, [-max, max], otherwise [0, max]. A max of 0
        /// turns off clamping in both cases.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }


        /// <summary>
        /// Passes max 0, which keeps the filtered text with its original separator and skips
        /// parsing and clamping.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }


        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }


        /// <summary>
        /// Keeps digits, a leading minus when allowed, and only the first ',' or '.'. Later
        /// separators are dropped, so "1.234,56" becomes "1.23456". A nonzero max also makes it
        /// parse the text and clamp it.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            string strChar;
            string newString = "";
            double doubleResult = 0;
            short i;
            bool separatorUsed = false;

            @string = @string.Trim();

            newString = "";
            for (i = 0; i < @string.Length; i++)
            {
                strChar = @string.Substring(i, 1);
                if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" ||
                    strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" ||
                    (strChar == "-" && allowNegative == true && i == 0) || ((strChar == "," || strChar == ".") && separatorUsed != true))
                {
                    newString = newString + strChar;
                    if (strChar == "," || strChar == ".")
                    {
                        separatorUsed = true;
                    }
                }
            }

            if (max != 0)
            {
                double number = 12.34;
                string strTemp = number.ToString();
                if (strTemp.Contains(","))
                {
                    newString = newString.Replace(".", ",");
                }
                else if (strTemp.Contains("."))
                {
                    newString = newString.Replace(",", ".");
                }
            }

            if (max != 0)
            {
                doubleResult = 0;

                try
                {
                    // A parse failure leaves 0, which then passes the clamps. Example: "12,5" with
                    // max 10 in a "." culture becomes "12.5", then 12.5, then clamped to 10.
                    doubleResult = System.Convert.ToDouble(newString);
                }
                catch (Exception)
                {
                }

                if (doubleResult > max)
                {
                    doubleResult = max;
                }
                // Negatives are clamped at -max when allowed and raised to 0 otherwise. The result
                // is formatted with the current culture's separator.
                if (allowNegative == true)
                {
                    double doubleMin = -max;
                    if (doubleResult < doubleMin)
                    {
                        doubleResult = doubleMin;
                    }
                }
                else if (allowNegative == false && doubleResult < 0)
                {
                    doubleResult = 0;
                }
                newString = doubleResult.ToString();
            }

            return newString;
        }


        /// <summary>
        /// Short strings pass only when they parse as an Int64 greater than zero, so "0",
        /// negatives, empty text and non-numbers fail. Strings of 12 or more characters are checked
        /// in 10-character chunks, which need not be positive.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    if (System.Convert.ToInt64(@string) > 0)
                        return true;
                    else
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // Example: 25 characters give 25/10 + 1 = 3 chunks, starting at 0, 10 and 20. The
                // appended zeros fill the last chunk, so Substring never runs past the end.
                short numChecks = System.Convert.ToInt16((@string.Length / 10) + 1);
                @string = @string + "000000000000000000000";
                for (short i = 0; (i < numChecks); i++)
                {
                    string checkString = @string.Substring(i * 10, 10);
                    try
                    {
                        // Any chunk that does not parse as Int64 makes the whole check return
                        // false.
                        System.Convert.ToInt64(checkString);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return true;
            }
        }


        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index, or
        /// the last item if that index is past the end. With nothing selected, the last item is
        /// selected.
        /// </summary>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            int i;
            int firstItem = listView.Items.Count - 1;

            // The walk goes from the end down to index 0, so RemoveAt never shifts an item that
            // has not been visited yet.
            i = listView.Items.Count - 1;
            if (i > -1)
            {
                do
                {
                    if (listView.Items[i].Selected == true)
                    {
                        if (i >= firstItem)
                        {
                            firstItem = firstItem;
                        }
                        else
                        {
                            // firstItem ends as the lowest removed index. Example: 5 items with 1
                            // and 3 selected removes 3, then 1, and item 2 of the original list
                            // ends up selected at index 1.
                            firstItem = i;
                        }
                        listView.Items.RemoveAt(i);
                    }
                    i = i - 1;
                } while (i > -1);
            }

            // Every selected item was removed, so the new selection is the only selected item.
            // Select() then gives the list focus.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < firstItem)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[firstItem].Selected = true;
                }
                listView.Select();
            }
        }


        /// <summary>
        /// Builds "&lt;platform&gt; major.minor.revision.build", with a Windows name appended only
        /// for the version combinations listed below.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string strReturn;

            switch (System.Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                    strReturn = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    strReturn = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    strReturn = "Win32Windows";
                    break;
                default:
                    // Any platform other than the three listed is reported as "WinCE".
                    strReturn = "WinCE";
                    break;
            }

            var version = System.Environment.OSVersion.Version;
            if (version != null)
            {
                // The build value is cast to short, so values above 32767 wrap around to
                // negative.
                short build = (short)version.Build;
                short major = (short)version.Major;
                short minor = (short)version.Minor;
                // The revision comes from the OS version and is kept as int.
                int revision = version.Revision;

                // Revision comes before build in this text.
                strReturn = strReturn + " " + major + "." + minor + "." + revision + "." + build;

                if (major == 4)
                {
                    if (minor == 1)
                    {
                        strReturn = strReturn + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        strReturn = strReturn + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        strReturn = strReturn + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        strReturn = strReturn + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        // Only build 2600 gets the XP label, and other 5.1 builds get no name.
                        // Versions 5.2 and 6.0 likewise need an exact build.
                        if (build == 2600)
                        {
                            strReturn = strReturn + " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            strReturn = strReturn + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            strReturn = strReturn + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        // The Windows 7 label depends on the OS build.
                        if (build >= 7600)
                        {
                            strReturn = strReturn + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        strReturn = strReturn + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        strReturn = strReturn + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    strReturn = strReturn + " (Windows 10)";
                }
            }

            return strReturn;
        }


        /// <summary>
        /// Returns the first host address that splits into four dotted parts, or "" when none is
        /// found.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string[] ipNumbers;

            string strHostName;
            try
            {
                // When the host name cannot be read, the error is logged through SaveErrorLogEntry
                // and "" is returned. GetHostEntry below is not wrapped, so its exceptions reach
                // the caller.
                strHostName = System.Net.Dns.GetHostName();
            }
            catch (Exception infoException)
            {
                DateTime timeNow = System.DateTime.Now;
                SaveErrorLogEntry(timeNow, "Exception on System::Net::Dns::GetHostName()", infoException.Message);
                return "";
            }

            var hostEntry = System.Net.Dns.GetHostEntry(strHostName);
            for (short i = 0; (i < hostEntry.AddressList.Length); i++)
            {
                string strIpAddress = hostEntry.AddressList[i].ToString();

                if (strIpAddress == "127.0.0.1")
                {
                    return "";
                }

                // Dots become spaces so CountWords and GetWords can treat the parts as words. IPv6
                // text has no dots and is skipped.
                string strIpAddressTemp = strIpAddress.Replace(".", " ");

                if (CountWords(strIpAddressTemp) == 4)
                {
                    ipNumbers = new string[4];

                    ipNumbers = GetWords(strIpAddressTemp);
                    if (ipNumbers[0].Length <= 3
                        && ipNumbers[1].Length <= 3
                        && ipNumbers[2].Length <= 3
                        && ipNumbers[3].Length <= 3)
                    {
                        try
                        {
                            // Parts that do not parse as Int16 throw. The exception is swallowed
                            // and the next address is tried.
                            if (
                                System.Convert.ToInt16(ipNumbers[0]) <= 999
                                && System.Convert.ToInt16(ipNumbers[1]) <= 999
                                && System.Convert.ToInt16(ipNumbers[2]) <= 999
                                && System.Convert.ToInt16(ipNumbers[3]) <= 999)
                            { return strIpAddress; }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            return "";
        }


        /// <summary>
        /// Returns "" for null. Otherwise it replaces apostrophes with an acute accent and braces
        /// with parentheses, then cuts the text to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null) return "";

            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }


        /// <summary>
        /// A limit of 999999999 leaves any practical string at full length.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }


        /// <summary>
        /// Turns the percent discount into a factor and prices the billing period. With no day
        /// count, billIntervall counts months of a yearly price (/12). Otherwise billIntervallDays
        /// counts days of a 366-day year.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double returnValue;

            discount = (100.0 - discount) / 100.0;
            if (billIntervallDays < 1.0)
            {
                // Example: price 1200, amount 2, discount 10, billIntervall 3 and 0 days give
                // 2·3·1200·0.9/12 = 540.00.
                returnValue = amount * billIntervall * price * discount / 12.0;
            }
            else
            {
                returnValue = amount * billIntervallDays * price * discount / 366.0;
            }

            // Rounds to cents by converting cents to Int64. Convert.ToInt64 rounds to nearest, and
            // a .5 goes to the even value.
            return (System.Convert.ToDouble(System.Convert.ToInt64((returnValue * 100))) / 100.0);
        }


        /// <summary>
        /// Example: price 100 at vat 25 gives 125. The result is not rounded.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return ((vat + 100.0) * price / 100.0);
        }


        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at vat 25 gives 100. The result is not rounded.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }


        /// <summary>
        /// Rounds to cents. Example: 99.99 at 25 gives 24.9975, which becomes 2499.75 cents, rounds
        /// to 2500 and returns 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return System.Convert.ToDouble(System.Convert.ToInt64((price * vat / 100.0) * 100)) / 100.0;
        }


        /// <summary>
        /// Example: price 100, amount 3, discount 10 give 270.00, rounded to cents like
        /// CalculateVat.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100)) / 100.0;
        }


        /// <summary>
        /// Returns a longer copy with the new slots set to "" rather than null. increase must be
        /// zero or more. A negative value makes the copy loop run past the shorter new array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int j;

            int vectorSize = System.Convert.ToInt32(oldArray.Length);
            string[] newArray = new string[vectorSize + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (j = oldArray.Length; j < newArray.Length; j++)
            {
                newArray[j] = "";
            }
            return newArray;
        }


        /// <summary>
        /// Same copy-and-extend as IncreaseStringArray, with the new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int j;

            int vectorSize = System.Convert.ToInt32(oldArray.Length);
            int[] newArray = new int[vectorSize + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (j = oldArray.Length; j < newArray.Length; j++)
            {
                newArray[j] = 0;
            }
            return newArray;
        }


        /// <summary>
        /// Same copy-and-extend for short values, with the new slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int j;

            int vectorSize = System.Convert.ToInt32(oldArray.Length);
            short[] newArray = new short[vectorSize + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (j = oldArray.Length; j < newArray.Length; j++)
            {
                newArray[j] = 0;
            }
            return newArray;
        }


        /// <summary>
        /// Same copy-and-extend for long values, with the new slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int j;

            int vectorSize = System.Convert.ToInt32(oldArray.Length);
            long[] newArray = new long[vectorSize + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (j = oldArray.Length; j < newArray.Length; j++)
            {
                newArray[j] = 0;
            }
            return newArray;
        }


        /// <summary>
        /// Same copy-and-extend for bool values, with the new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int j;

            int vectorSize = System.Convert.ToInt32(oldArray.Length);
            bool[] newArray = new bool[vectorSize + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (j = oldArray.Length; j < newArray.Length; j++)
            {
                newArray[j] = false;
            }
            return newArray;
        }


        /// <summary>
        /// New slots get the current time. DateTime.Now is read once per slot, so the new entries
        /// may differ by a few ticks.
        /// </summary>
        private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase)
        {
            int j;

            int vectorSize = System.Convert.ToInt32(oldArray.Length);
            System.DateTime[] newArray = new System.DateTime[vectorSize + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (j = oldArray.Length; j < newArray.Length; j++)
            {
                DateTime dateTime = System.DateTime.Now;
                newArray[j] = dateTime;
            }
            return newArray;
        }


        /// <summary>
        /// Same copy-and-extend for double values, with the new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int j;

            int vectorSize = System.Convert.ToInt32(oldArray.Length);
            double[] newArray = new double[vectorSize + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (j = oldArray.Length; j < newArray.Length; j++)
            {
                newArray[j] = 0;
            }
            return newArray;
        }


        /// <summary>
        /// Returns the end of the agreement period that covers the end of the cancellation notice.
        /// An agreement that is not canceled ends 100 periods after its start.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            else
            {
                short i;
                DateTime lastDate;

                // lastDate starts at the end of the first period, and used is the cancel date plus
                // cancelTime months of notice.
                lastDate = agreementStart.AddMonths(length);
                DateTime used = cancelDate.AddMonths(cancelTime);
                // Each pass moves lastDate one whole period further while notice runs past it.
                // Example: length 12 and notice ending 30 months after start give 12, then 24,
                // then 36, which holds. The loop runs at most 999 passes, and length 0 keeps the
                // start date.
                for (i = 0; (i < 999); i++)
                {
                    if (used > lastDate)
                    {
                        lastDate = agreementStart.AddMonths(length * (i + 2));
                    }
                }
                return lastDate;
            }
        }


        /// <summary>
        /// Shows the no-permission message in the selected language. Any unknown code gets the
        /// final else text, captioned with strStandard_Message.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string strMessage;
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

            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }


        /// <summary>
        /// Shortens an address to its longer dotted words and drops any part after '@'. Text
        /// without a dot is returned unchanged.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            short i;
            string newAddress;
            string[] strWords;
            string strReturn;

            string strOldAddress = address;
            if (!address.Contains("."))
            {
                return address;
            }

            address = address.Replace(".", " ");
            // Cuts at the first '@', so only the part before it is kept. An address that starts
            // with '@' leaves nothing and falls back to the original.
            for (i = 0; (i < address.Length); i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()))
            {
                return strOldAddress;
            }

            strWords = GetWords(address, " ");
            newAddress = "";
            for (i = 0; (i < strWords.Length); i++)
            {
                if (strWords[i].Length > 4 && !strWords[i].Contains(":") && !strWords[i].Contains("/") && !strWords[i].Contains(","))
                {
                    if (newAddress != "")
                    {
                        newAddress = newAddress + " ";
                    }
                    newAddress = newAddress + strWords[i];
                }
            }
            // When no word qualifies, the untouched original text is returned.
            if (newAddress == "")
            {
                strReturn = strOldAddress;
            }
            else
            {
                strReturn = newAddress;
            }
            return strReturn;
        }


        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory. It makes up to maxSaveAttempts tries,
        /// sleeping timeBetweenSaveLoad between them, and returns whether a write succeeded. A
        /// maxSaveAttempts of zero or less makes no attempt and returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            BinaryWriter writer;
            FileStream errorLog = null;

            short numberOfAttempts = 0;
            while (numberOfAttempts < maxSaveAttempts)
            {
                try
                {
                    errorLog = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    writer = new System.IO.BinaryWriter(errorLog);

                    // BinaryWriter writes each string with a length prefix. A reader must read the
                    // three strings of each entry in this order: time, internal error, exception
                    // text.
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    errorLog.Close();

                    return true;
                }
                catch (System.Exception)
                {
                    try
                    {
                        // errorLog can be null or left from an earlier attempt. The exception from
                        // closing it is swallowed so the retry still runs.
                        errorLog.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                numberOfAttempts++;
            }

            try
            {
                errorLog.Close();
            }
            catch (Exception)
            {
            }

            return false;
        }


        /// <summary>
        /// Shows the wait cursor. Pair it with ProcessStop after the long-running work.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }


        public void ProcessStop()
        {
            Cursor = System.Windows.Forms.Cursors.Default;
        }


        /// <summary>
        /// Returns the difference between the price including VAT and the sum of VAT and the price
        /// excluding VAT, each first passed through ConvertToPrice. A nonzero result is pushed
        /// 0.00001 further from zero, and zero stays zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool found = true;
            string strDecimalSeparator = "";
            string strConvert;
            double roundOffValue;
            strConvert = System.Convert.ToString(1.2);
            if (strConvert.Contains(",") == found) strDecimalSeparator = ",";
            if (strConvert.Contains(".") == found) strDecimalSeparator = ".";

            double num1 = dblVat;
            dblVat = System.Convert.ToDouble(this.ConvertToPrice(currency, num1.ToString(), false, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator));

            double num2 = dblPriceExcl;
            dblPriceExcl = System.Convert.ToDouble(this.ConvertToPrice(currency, num2.ToString(), false, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator));

            double num3 = dblPriceIncl;
            // Only the price including VAT is converted with true as the third ConvertToPrice
            // argument.
            roundOffValue = System.Convert.ToDouble(this.ConvertToPrice(currency, num3.ToString(), true, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator)) - dblVat - dblPriceExcl;

            if (roundOffValue > 0.0) roundOffValue = roundOffValue + 0.00001;
            else if (roundOffValue < 0.0) roundOffValue = roundOffValue - 0.00001;
            return roundOffValue;
        }


        /// <summary>
        /// Returns false at the first byte outside the accepted set: '.', ASCII letters and digits,
        /// and the listed punctuation codes. '@' (64) is accepted only when email is true, and an
        /// empty string passes. Encoding.ASCII turns each non-ASCII character into 63, which is
        /// accepted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            byte[] characters = System.Text.Encoding.ASCII.GetBytes(@string);
            for (int i = 0; i < characters.Length; i++)
            {
                byte character = characters[i];
                bool valid = character == 46
                    || (character >= 65 && character <= 90)
                    || (character >= 97 && character <= 122)
                    || (character >= 48 && character <= 57)
                    || character == 33
                    || (character >= 35 && character <= 39)
                    || character == 42 || character == 43 || character == 45 || character == 47
                    || character == 61 || character == 63
                    || (character == 64 && email == true)
                    || (character >= 94 && character <= 96)
                    || (character >= 123 && character <= 126)
                    || character == 140 || character == 142 || character == 156 || character == 158 || character == 159
                    || character >= 192;
                if (valid == false)
                {
                    return false;
                }
            }
            return true;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // Accepts '@' by default.
            return this.CheckValidInternetCharacters(@string, true);
        }


        /// <summary>
        /// Sets the step to match the value's size. Example: 150 steps by 10 and 5000 by 1000.
        /// Values of 200000 or more keep whatever increment they had, and negative values step by
        /// 1.
        /// </summary>
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            if (numericUpDown.Value < 20)
            {
                numericUpDown.Increment = 1;
            }
            else if (numericUpDown.Value < 200)
            {
                numericUpDown.Increment = 10;
            }
            else if (numericUpDown.Value < 2000)
            {
                numericUpDown.Increment = 100;
            }
            else if (numericUpDown.Value < 20000)
            {
                numericUpDown.Increment = 1000;
            }
            else if (numericUpDown.Value < 200000)
            {
                numericUpDown.Increment = 10000;
            }
        }


        /// <summary>
        /// Marks the label as edited by giving it the shared colorChangedText color.
        /// </summary>
        private void ValidateLabelChange(System.Windows.Forms.Label label)
        {
            label.ForeColor = this.colorChangedText;
        }


        /// <summary>
        /// Marks the picker as edited by giving its calendar title and text the colorChangedText
        /// color.
        /// </summary>
        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }


        /// <summary>
        /// Trims the text and strips every leading zero. "0012" gives "12", and "000" gives ""
        /// rather than "0".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int originalLength = @string.Length;
            int removedZeros = 0;
            if (originalLength > 0)
            {
                while (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    removedZeros++;
                    if (removedZeros >= originalLength)
                        break;
                }
            }
            return @string;
        }
    }
}
