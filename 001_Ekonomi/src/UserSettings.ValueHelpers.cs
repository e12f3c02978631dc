using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class UserSettings : Form
    {
        #region Form functions

        /// <summary>
        /// Corrects the form's size or position if it is placed wholly or partially outside the screen.
        /// </summary>
        /// <param name="form">The form is checked and corrected.</param>
        /// <param name="ratioX">AutoScaleSize X-axis.</param>
        /// <param name="ratioY">AutoScaleSize Y-axis.</param>
        void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Total width is summed over every screen's working area, so forms may sit on any
            // monitor placed side by side; height comes only from the primary screen and stays 700
            // if none reports as primary.
            bool boolPrimary = true;
            int width = 0, height = 700, x, y;
            string text;

            foreach (Screen s in Screen.AllScreens)
            {
                if (s.Primary == boolPrimary)
                {
                    height = s.WorkingArea.Height;
                }
                width = s.WorkingArea.Width + width;
            }

            // A form counts as visible while its top-left corner lies at least 3 pixels inside the
            // combined width and the primary height.
            if (form.Location.X <= width - 3 && form.Location.Y <= height - 3)
            {
            }
            else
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

                // Answering No leaves the form where it is and skips every later size and scaling
                // correction.
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The form is moved to 3,3 so that the clamping below starts from a known
                    // on-screen corner.
                    form.Location = new Point(3, 3);
                }
                else
                {
                    return;
                }
            }
            // Pulls the right edge back inside the combined width, but never closer than 3 pixels
            // to the left edge.
            if (form.Location.X + form.Width > width)
            {
                x = width - form.Width;
                if (x < 3)
                {
                    x = 3;
                }
                form.Location = new Point(x, form.Location.Y);
            }
            // Pulls the bottom edge back inside the primary height, but never closer than 3 pixels
            // to the top.
            if (form.Location.Y + form.Height > height)
            {
                y = height - form.Height;
                if (y < 3)
                {
                    y = 3;
                }
                form.Location = new Point(form.Location.X, y);
            }
            // Coordinates left of or above all screens can remain after the checks above, so
            // they are reset to the 3-pixel margin.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // The new width leaves a 3-pixel margin on each side, but it is never smaller than the
            // form's minimum width.
            if (form.Width > width)
            {
                int newWidth = width - 6;
                if(newWidth < form.MinimumSize.Width)
                {
                    newWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(newWidth, form.Height));
            }
            // The new height leaves a 3-pixel margin at top and bottom, but it is never smaller
            // than the form's minimum height.
            if (form.Height > height)
            {
                int newHeight = height - 6;
                if (newHeight < form.MinimumSize.Height)
                {
                    newHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, newHeight));
            }


            // Minimum sizes are only enlarged when the display scales up; with ratios of 1 or
            // lower they stay unchanged.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // Forms whose minimum and maximum sizes are equal have a fixed size and are not
                // rescaled.
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                {
                }
                else
                {
                    double ratioFormX;
                    double ratioFormY;
                    int ratioMinimumWidth;
                    int ratioMinimumHeight;

                    // Only a share of the extra scaling is applied. For example, autoScaleRatioX
                    // 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 800 becomes 900.
                    ratioFormX = (autoScaleRatioX - 1) * ratioX + 1;
                    ratioFormY = (autoScaleRatioY - 1) * ratioY + 1;

                    ratioMinimumWidth = form.MinimumSize.Width;
                    ratioMinimumHeight = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        ratioMinimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioFormX);
                        // A maximum of 0 means the form has no upper limit, so the scaled minimum
                        // is only capped by a maximum that has been set.
                        if (ratioMinimumWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                        {
                            ratioMinimumWidth = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        ratioMinimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioFormY);
                        if (ratioMinimumHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                        {
                            ratioMinimumHeight = form.MaximumSize.Height;
                        }
                    }
                    form.MinimumSize = new Size(ratioMinimumWidth, ratioMinimumHeight);
                }
            }
        }

        /// <summary>
        /// Corrects the form's size or position if it is placed wholly or partially outside the screen.
        /// </summary>
        /// <param name="form">The form is checked and corrected.</param>
        void CheckFormValues(Form form)
        {
            // By default a quarter of the horizontal and half of the vertical extra scaling is
            // applied to the minimum size.
            double ratioX = 0.25;
            double ratioY = 0.50;

           CheckFormValues(form, ratioX, ratioY);
        }

        /// <summary>
        /// Returns the check digit for modulus 11.
        /// </summary>
        /// <param name="number">Numbers for calculation of a check digit.</param>
        /// <param name="multipliers">Multipliers determines what type of modulus 11 should be used.</param>
        /// <param name="charX">The character used in modulus 11 when the check digit result is 10.</param>
        /// <returns></returns>
        string GetMod11(string number, string multipliers, string charX)
        {
            int[] setInt;
            double doubleMod11;
            int valMod11;
            short i, multiplierStart;
            
            // Only digits are kept, so spaces, dashes or letters in either argument are ignored.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            // If the number has no digits there is no check digit, and an empty string is
            // returned.
            if (string.IsNullOrEmpty(number) == true)
            {
                return "";
            }

            // The multiplier pattern is repeated until it is at least as long as the number, so
            // the weights can be read by position.
            if (multipliers.Length > 0)
            {
                for (i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            setInt = new int[number.Length];
            for (i = 0; i < setInt.Length; i++)
            {
                setInt[i] = 0;
            }
            // Digits are stored right to left, so index 0 holds the last digit and receives the
            // first weight.
            for (i = 0; i < number.Length; i++)
            {
                setInt[i] = Convert.ToInt32(number.Substring((number.Length - i) - 1, 1));
            }

            multiplierStart = 2;
            valMod11 = 0;
            // With no multipliers the standard weights 2,3,4,5,6,7 are used, repeating from the
            // rightmost digit. For example, "123" gives 3*2 + 2*3 + 1*4 = 16.
            if (multipliers == "")
            {
                for (i = 0; i < setInt.Length; i++)
                {
                    valMod11 = (setInt[i] * multiplierStart) + valMod11;
                    multiplierStart = (short)(multiplierStart + 1);
                    if (multiplierStart > 7)
                    {
                        multiplierStart = 2;
                    }
                }
            }
            else
            {
                for (i = 0; i < setInt.Length; i++)
                {
                    valMod11 = (Convert.ToInt32(multipliers.Substring(i, 1)) * setInt[i]) + valMod11;
                }
            }

            // The remainder is taken from the fractional part of the sum divided by 11. The
            // tolerance absorbs floating-point error when the sum is an exact multiple of 11.
            doubleMod11 = Convert.ToDouble(valMod11) / 11;
            doubleMod11 = doubleMod11 - Convert.ToDouble(valMod11 / 11);
            if (doubleMod11 < 0.001 && doubleMod11 > -0.001)
            {
                return "0";
            }
            else
            {
                // The check digit is 11 minus the remainder. For a sum of 16 the remainder is 5,
                // so the result is "6". A remainder of 1 gives 10, which is shown as charX.
                doubleMod11 = 11 - (doubleMod11 * 11);
                if (Convert.ToInt16(doubleMod11) == 10)
                {
                    return charX;
                }
                else
                {
                    return Convert.ToInt16(doubleMod11).ToString();
                }
            }
        }

        /// <summary>
        /// Returns the check digit for modulus 11.
        /// </summary>
        /// <param name="number">Numbers for calculation of a check digit.</param>
        /// <param name="multipliers">Multipliers determines what type of modulus 11 should be used.</param>
        /// <returns></returns>
        string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Returns the check digit for modulus 11.
        /// </summary>
        /// <param name="number">Numbers for calculation of a check digit.</param>
        /// <returns></returns>
        string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Clear non-numeric characters from a string.
        /// </summary>
        /// <param name="string">The string to be cleaned from non-numeric characters.</param>
        /// <param name="allowNegative">Enable negative numbers.</param>
        /// <returns></returns>
        string GetIntFromString(string @string, bool allowNegative)
        {
            // A max of 0 together with a min of 0 turns off clamping, so this overload only
            // removes characters.
            return GetIntFromString(@string, allowNegative, 0);
        }

        /// <summary>
        /// Clear non-numeric characters from a string.
        /// </summary>
        /// <param name="string">The string to be cleaned from non-numeric characters.</param>
        /// <returns></returns>
        string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Clear non-numeric characters from a string.
        /// </summary>
        /// <param name="string">The string to be cleaned from non-numeric characters.</param>
        /// <param name="allowNegative">Enable negative numbers.</param>
        /// <param name="max">If max and min is empty no limit to the number will be created, if not the number will be limited based on max (maximun) and min (minimum) values.</param>
        /// <param name="min">If max and min is empty no limit to the number will be created, if not the number will be limited based on max (maximun) and min (minimum) values.</param>
        /// <returns></returns>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool boolAllowNegative = true;
            string stringCharacter, stringNeutral;
            long longString;
            Int16 i;
            bool boolDash;

            // A leading minus sign is kept only when allowNegative is set or min is below
            // zero.
            if (min < 0 || allowNegative)
            {
                boolDash = boolAllowNegative;
            }
            else
            {
                boolDash = false;
            }

            // The input is trimmed first, so a minus sign after leading spaces still counts as the
            // first character. A null string throws here.
            @string = @string.Trim();
            stringNeutral = "";
            for (i = 0; i < @string.Length; i++)
            {
                stringCharacter = @string.Substring(i, 1);
                // Only digits are kept, plus a minus sign at index 0. For example, "a12-3" becomes
                // "123".
                if (stringCharacter == "0" || stringCharacter == "1" || stringCharacter == "2" || stringCharacter == "3" ||
                    stringCharacter == "4" || stringCharacter == "5" || stringCharacter == "6" || stringCharacter == "7" ||
                    stringCharacter == "8" || stringCharacter == "9" || (stringCharacter == "-" && boolDash == boolAllowNegative && i == 0))
                {
                    stringNeutral = stringNeutral + stringCharacter;
                }
            }

            // Clamping happens only when a limit is set. Text that cannot be parsed, such as "" or
            // a lone "-", becomes 0 and is then clamped.
            if (max > 0 || min < 0)
            {
                longString = 0;
                try
                {
                    longString = Convert.ToInt64(stringNeutral);
                }
                catch (Exception)
                {
                }
                // For example, with max 100 and min 0, "250" becomes "100".
                if (longString > max)
                {
                    longString = max;
                }
                else if (longString < min)
                {
                    longString = min;
                }

                stringNeutral = longString.ToString();
            }

            return stringNeutral;
        }

        /// <summary>
        /// Clear non-numeric characters from a string.
        /// </summary>
        /// <param name="string">The string to be cleaned from non-numeric characters.</param>
        /// <param name="allowNegative">Enable negative numbers.</param>
        /// <param name="max">If max and min is empty no limit to the number will be created, if not the number will be limited based on max (maximun) and min (minimum) values.</param>
        /// <returns></returns>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                // A negative range is made symmetric, so max 50 allows values from -50 to 50.
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        /// <summary>
        /// Clear non-numeric characters from a string.
        /// </summary>
        /// <param name="string">The string to be cleaned from non-numeric characters.</param>
        /// <param name="allowNegative">Enable negative numbers.</param>
        /// <returns></returns>
        string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        /// <summary>
        /// Clear non-numeric characters from a string.
        /// </summary>
        /// <param name="string">The string to be cleaned from non-numeric characters.</param>
        /// <returns></returns>
        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Clear non-numeric characters from a string.
        /// </summary>
        /// <param name="string">The string to be cleaned from non-numeric characters.</param>
        /// <param name="allowNegative">Enable negative numbers.</param>
        /// <param name="max">If max and min is empty no limit to the number will be created, if not the number will be limited based on max (maximun) and min (minimum) values.</param>
        /// <returns></returns>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            double formatCheckDouble;
            bool boolSeparator, boolAllowNegative = true;
            string formatCheckString, neutralString = "", stringCharacter;
            double val;
            short i;
            double maxAllowNegative;

            @string = @string.Trim();
            boolSeparator = false;
            // Only the first comma or period is kept. For example, "1.234,5" becomes "1.2345".
            for (i = 0; i < @string.Length; i++)
            {
                stringCharacter = @string.Substring(i, 1);
                if (stringCharacter == "0" || stringCharacter == "1" || stringCharacter == "2" || stringCharacter == "3" ||
                    stringCharacter == "4" || stringCharacter == "5" || stringCharacter == "6" || stringCharacter == "7" ||
                    stringCharacter == "8" || stringCharacter == "9" || (stringCharacter == "-" && allowNegative == boolAllowNegative && i == 0))
                {
                    neutralString = neutralString + stringCharacter;
                }
                else if ((stringCharacter == "," || stringCharacter == ".") && boolSeparator == false)
                {
                    neutralString = neutralString + stringCharacter;
                    boolSeparator = true;
                }
            }

            // A max of 0 turns off parsing and clamping, and the cleaned text is returned in its
            // original form.
            if (max > 0 || max < 0)
            {
                formatCheckDouble = 12.34;
                formatCheckString = formatCheckDouble.ToString();
                if (formatCheckString.Contains(",") == true)
                {
                    neutralString = neutralString.Replace(".", ",");
                }
                else if (formatCheckString.Contains(".") == true)
                {
                    neutralString = neutralString.Replace(",", ".");
                }

                // Text that cannot be parsed becomes 0 before clamping.
                val = 0;
                try
                {
                    val = Convert.ToDouble(neutralString);
                }
                catch (Exception)
                {
                }
                if (val > max)
                {
                    val = max;
                }
                // When negatives are allowed the range is from -max to max; otherwise negative
                // values become 0.
                if (allowNegative == boolAllowNegative)
                {
                    maxAllowNegative = -max;
                    if (val < maxAllowNegative)
                    {
                        val = -max;
                    }
                }
                else
                {
                    if (allowNegative == false && val < 0)
                    {
                        val = 0;
                    }
                }

                neutralString = val.ToString();
            }

            return neutralString;
        }

        /// <summary>
        /// Checks if the string is entirely numeric.
        /// </summary>
        /// <param name="string">The string to be checked.</param>
        /// <returns></returns>
        bool CheckIntString(string @string)
        {
            short i, length;
            string partString;

            // Short strings are parsed as a whole and must be greater than zero, so "0" and
            // negative numbers return false.
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // Longer strings are checked in 10-character chunks. Zeros are appended so that
                // the last chunk never reads past the end of the string.
                length = Convert.ToInt16(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                for (i = 0; i < length; i++)
                {
                    partString = @string.Substring(i * 10, 10);
                    try
                    {
                        Convert.ToInt64(partString);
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
        /// Remove the item that is selected in a ListView.
        /// </summary>
        /// <param name="listView">The ListView where the item is to be removed.</param>
        void RemoveSelectedItems(ListView listView)
        {
            bool boolSelected = true;
            int setSelect;
            int shortHighestIndex = listView.Items.Count - 1;

            // Items are removed from the end toward the start, so each RemoveAt leaves the indexes
            // that are still to be visited unchanged.
            for (setSelect = listView.Items.Count - 1; setSelect > -1; setSelect--)
            {
                if (listView.Items[setSelect].Selected == boolSelected)
                {
                    // shortHighestIndex ends up as the lowest index that was removed, which is
                    // where the selection is placed afterwards.
                    if (setSelect >= shortHighestIndex)
                    {
                        shortHighestIndex = shortHighestIndex;
                    }
                    else
                    {
                        shortHighestIndex = setSelect;
                    }
                    listView.Items.RemoveAt(setSelect);
                }
            }

            // The item that moved into the first removed position is selected. If that position is
            // now past the end, the last item is selected instead.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < shortHighestIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[shortHighestIndex].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Returns information about the operating system.
        /// </summary>
        /// <returns></returns>
        string GetInformationOsVersion()
        {
            string stringOs;
            Int16 bitBuild, bitMajor, bitMinor;
            int bitRevision;

            OperatingSystem operatingSystem = Environment.OSVersion;

            switch (operatingSystem.Platform)
            {
                case PlatformID.Win32NT:
                    {
                        stringOs = "Win32NT";
                        break;
                    }
                case PlatformID.Win32S:
                    {
                        stringOs = "Win32S";
                        break;
                    }
                case PlatformID.Win32Windows:
                    {
                        stringOs = "Win32Windows";
                        break;
                    }
                default:
                    {
                        stringOs = "WinCE";
                        break;
                    }
            }

            Version version = operatingSystem.Version;
            if (version != null)
            {
                bitBuild = (Int16)version.Build;
                bitMajor = (Int16)version.Major;
                bitMinor = (Int16)version.Minor;
                // The revision part is taken, like the other parts, from the operating
                // system version.
                bitRevision = version.Revision;
                stringOs = stringOs + " " + bitMajor + "." + bitMinor + "." + bitRevision + "." + bitBuild;
                if (bitMajor == 4)
                {
                    if (bitMinor == 1)
                    {
                        stringOs = stringOs + " (WinNT)";
                    }
                    else if (bitMinor == 10)
                    {
                        stringOs = stringOs + " (Windows 98)";
                    }
                    else if (bitMinor == 90)
                    {
                        stringOs = stringOs + " (Windows Me)";
                    }
                }
                else if (bitMajor == 5)
                {
                    if (bitMinor == 0)
                    {
                        stringOs = stringOs + " (Windows 2000)";
                    }
                    else if (bitMinor == 1)
                    {
                        if (bitBuild == 2600)
                        {
                            stringOs = stringOs + " (Windows XP)";
                        }
                    }
                    else if (bitMinor == 2)
                    {
                        if (bitBuild == 3790)
                        {
                            stringOs = stringOs + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (bitMajor == 6)
                {
                    if (bitMinor == 0)
                    {
                        if (bitBuild == 6000)
                        {
                            stringOs = stringOs + " (Vista / Win2008Server)";
                        }
                    }
                    else if (bitMinor == 1)
                    {
                        if (bitBuild >= 7600)
                        {
                            stringOs = stringOs + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (bitMinor == 2)
                    {
                        stringOs = stringOs + " (Windows 8 / Win2012Server)";
                    }
                    else if (bitMinor == 3)
                    {
                        stringOs = stringOs + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (bitMajor == 10)
                {
                    stringOs = stringOs + " (Windows 10)";
                }
            }

            return stringOs;
        }

        /// <summary>
        /// Returns the local Internet protocol address.
        /// </summary>
        /// <returns></returns>
        string GetInformationIpAddress()
        {
            IPHostEntry ipHost;
            string[] split;
            Int16 i;
            string returnString = "", stringIP, stringIPSplit;

            try
            {
                stringIP = Dns.GetHostName();
            }
            catch (Exception exceptionError)
            {
                DateTime dateTime = DateTime.Now;

                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", exceptionError.Message);

                return "";
            }
            // Only the first address with four dot-separated parts is used. IPv6 addresses contain
            // colons and no dots, so they are skipped.
            ipHost = Dns.GetHostEntry(stringIP);

            for (i = 0; i < ipHost.AddressList.Length; i++)
            {
                stringIP = ipHost.AddressList[i].ToString();
                // Meeting the loopback address ends the search at once with an empty result, even
                // if another address comes later in the list.
                if (stringIP == "127.0.0.1")
                {
                    return "";
                }
                stringIPSplit = stringIP.Replace(".", " ");
                if (CountWords(stringIPSplit) == 4)
                {
                    split = new string[4];
                    split = GetWords(stringIPSplit);
                    // Each part must be at most three characters long and parse as a number below
                    // 1000.
                    if (split[0].Length < 4 && split[1].Length < 4 && split[2].Length < 4 && split[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(split[0]) < 1000 && Convert.ToInt16(split[1]) < 1000
                                && Convert.ToInt16(split[2]) < 1000 && Convert.ToInt16(split[3]) < 1000)
                            {
                                returnString = stringIP;
                                // Setting i to the length ends the loop after the first matching
                                // address.
                                i = (short)ipHost.AddressList.Length;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            if (returnString == "")
            {
                return "";
            }
            else
            {
                return returnString;
            }
        }

        /// <summary>
        /// Generate a string with allowed characters in an SQL query.
        /// </summary>
        /// <param name="text">The string to be generated into an SQL query.</param>
        /// <param name="maxLength">The maximum number of allowed characters.</param>
        /// <returns></returns>
        string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
            {
                return "";
            }

            // Quotes become an acute accent and braces become parentheses, and this happens before
            // truncation so the length limit applies to the replaced text.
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
        /// Generate a string with allowed characters in an SQL query.
        /// </summary>
        /// <param name="text">The string to be generated into an SQL query.</param>
        /// <returns></returns>
        string ProperSqlString(string text)
        {
            // A limit of 999999999 means the text is not truncated in practice.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Calculates the agreement price on annual basis or the agreement day specific price.
        /// </summary>
        /// <param name="price">The price to be calculated.</param>
        /// <param name="amount">The number of times the service is charge during the billing intervals.</param>
        /// <param name="discount">The discount the customer receives per service.</param>
        /// <param name="billIntervall">The period between each billing period in months.</param>
        /// <param name="billIntervallDays">If calculation is based on day, then this contain period between each billing period in days, the input »billIntervall« will then be ignored.</param>
        /// <returns></returns>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Discount
            discount = ((100 - discount) / 100);

            // Calculate result
            double returnDouble;
            // A day interval below 1 means the price is based on months, and billIntervall is used
            // instead.
            if (billIntervallDays < 1)
            {
                // Gives the yearly share per billing period. For example, price 100, amount 2,
                // discount 10 and 3 months gives 2*3*100*0.9/12 = 45.
                returnDouble = amount * billIntervall * price * discount / 12;
            }
            else
            {
                // The day basis divides by 366 days. For example, 30 days with the same inputs
                // gives 5400/366 = 14.754..., which is stored as 14.75.
                returnDouble = amount * billIntervallDays * price * discount / 366;
            }

            // The result is rounded to cents. Convert.ToInt64 rounds halves to the nearest even
            // number.
            return Convert.ToDouble(Convert.ToInt64(returnDouble * 100)) / 100;
        }

        /// <summary>
        /// Calculates the price including VAT.
        /// </summary>
        /// <param name="price"></param>
        /// <param name="vat"></param>
        /// <returns></returns>
        double CalculatePriceInclVat(double price, double vat)
        {
            // For example, a price of 100 with 25 percent VAT gives 125.
            return (vat + 100) * price / 100;
        }

        /// <summary>
        /// Calculates the price without VAT.
        /// </summary>
        /// <param name="priceIncl"></param>
        /// <param name="vat"></param>
        /// <returns></returns>
        double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This is the inverse of CalculatePriceInclVat. For example, 125 with 25 percent VAT
            // gives 100. The result is not rounded.
            return (100 / (vat + 100)) * priceIncl;
        }

        /// <summary>
        /// Calculates the VAT.
        /// </summary>
        /// <param name="price">The price to be used in the calculation.</param>
        /// <param name="vat">VAT percentage rate.</param>
        /// <returns></returns>
        double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to cents. For example, a price of 100 with 25 percent
            // gives 25.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        /// <summary>
        /// Calculate the total price of a service based on unit price, amount and discount.
        /// </summary>
        /// <param name="price"></param>
        /// <param name="amount"></param>
        /// <param name="discount"></param>
        /// <returns></returns>
        double CalculateServicePrice(double price, double amount, double discount)
        {
            // Gives the line total after the percentage discount, rounded to cents. For example,
            // price 10, amount 3 and discount 20 gives 24.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Add new empty strings to the end of an array.
        /// </summary>
        /// <param name="oldArray">The original array where nothing has yet changed.</param>
        /// <param name="increase">The number of empty strings added to the end of the array.</param>
        /// <returns></returns>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i, oldLength;
            string[] newArray;

            int originalLength = oldArray.Length;
            // A new array is always returned and the original is left unchanged. An increase of 0
            // gives a copy of the same length.
            newArray = new string[originalLength + increase];

            // Transfer the info of the original array
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            // add space for the new array
            oldLength = oldArray.Length;
            for (i = oldLength; i < newArray.Length; i++)
            {
                // make new space empty
                newArray[i] = "";
            }

            return newArray;
        }

        /// <summary>
        /// Add new zero values to the end of an array.
        /// </summary>
        /// <param name="oldArray">The original array where nothing has yet changed.</param>
        /// <param name="increase">The number of zero values added to the end of the array.</param>
        /// <returns></returns>
        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int i, oldLength;
            int[] newArray;

            int originalLength = oldArray.Length;
            newArray = new int[originalLength + increase];

            // Transfer the info of the original array
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            // add space for the new array
            oldLength = oldArray.Length;
            for (i = oldLength; i < newArray.Length; i++)
            {
                // make new space 0
                newArray[i] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// Add new zero values to the end of an array.
        /// </summary>
        /// <param name="oldArray">The original array where nothing has yet changed.</param>
        /// <param name="increase">The number of zero values added to the end of the array.</param>
        /// <returns></returns>
        Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
        {
            int i, oldLength;
            Int16[] newArray;

            int originalLength = oldArray.Length;
            newArray = new Int16[originalLength + increase];

            // Transfer the info of the original array
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            // add space for the new array
            oldLength = oldArray.Length;
            for (i = oldLength; i < newArray.Length; i++)
            {
                // make new space 0
                newArray[i] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// Add new zero values to the end of an array.
        /// </summary>
        /// <param name="oldArray">The original array where nothing has yet changed.</param>
        /// <param name="increase">The number of zero values added to the end of the array.</param>
        /// <returns></returns>
        Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
        {
            int i, oldLength;
            Int64[] newArray;

            int originalLength = oldArray.Length;
            newArray = new Int64[originalLength + increase];

            // Transfer the info of the original array
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            // add space for the new array
            oldLength = oldArray.Length;
            for (i = oldLength; i < newArray.Length; i++)
            {
                // make new space 0
                newArray[i] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// Add new false values to the end of an array.
        /// </summary>
        /// <param name="oldArray">The original array where nothing has yet changed.</param>
        /// <param name="increase">The number of false values added to the end of the array.</param>
        /// <returns></returns>
        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i, oldLength;
            bool[] newArray;

            int originalLength = oldArray.Length;
            newArray = new bool[originalLength + increase];

            // Transfer the info of the original array
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            // add space for the new array
            oldLength = oldArray.Length;
            for (i = oldLength; i < newArray.Length; i++)
            {
                // make new space false
                newArray[i] = false;
            }

            return newArray;
        }

        /// <summary>
        /// Add the date and time of the moment the method is executed to the end of an array.
        /// </summary>
        /// <param name="oldArray">The original array where nothing has yet changed.</param>
        /// <param name="increase">The number of date and time (date and time for the method execution) added to the end of the array.</param>
        /// <returns></returns>
        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i, oldLength;
            DateTime[] newArray;

            int originalLength = oldArray.Length;
            newArray = new DateTime[originalLength + increase];

            // Transfer the info of the original array
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            // add space for the new array
            oldLength = oldArray.Length;
            // Each new slot reads the clock separately, so the added values can differ slightly
            // from each other.
            for (i = oldLength; i < newArray.Length; i++)
            {
                // make new space
                DateTime myDate = DateTime.Now;
                newArray[i] = myDate;
            }

            return newArray;
        }

        /// <summary>
        /// Add new zero values to the end of an array.
        /// </summary>
        /// <param name="oldArray">The original array where nothing has yet changed.</param>
        /// <param name="increase">The number of zero values added to the end of the array.</param>
        /// <returns></returns>
        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i, oldLength;
            double[] newArray;

            int originalLength = oldArray.Length;
            newArray = new double[originalLength + increase];

            // Transfer the info of the original array
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            // add space for the new array
            oldLength = oldArray.Length;
            for (i = oldLength; i < newArray.Length; i++)
            {
                // make new space 0
                newArray[i] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// Displays the new agreement end date, based on agreenment start, agreenment length (length is the agreenment length), agreenment period and cancelation informaiton .
        /// </summary>
        /// <param name="agreementStart"></param>
        /// <param name="length"></param>
        /// <param name="canceled"></param>
        /// <param name="cancelDate"></param>
        /// <param name="cancelTime"></param>
        /// <returns></returns>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                // An agreement that is not canceled is treated as running for 100 agreement
                // periods.
                return agreementStart.AddMonths(length * 100);
            }
            else
            {
                short i;
                DateTime dtTested;

                // The end date of the agreement.
                dtTested = agreementStart.AddMonths(length);

                // The agreement cancel date
                DateTime dtDateCancel = cancelDate.AddMonths(cancelTime);

                // The end date moves forward one agreement period at a time until it passes the
                // cancel date plus the notice period. The loop always runs 999 times, but it stops
                // changing the date once that is reached. For example, with a start in January, a
                // 12-month length, cancellation in March and 3 months' notice, the end is the next
                // January. A length of 0 never moves the date.
                for (i = 0; i < 999; i++)
                {
                    if (dtDateCancel > dtTested)
                    {
                        // Add one time more
                        dtTested = agreementStart.AddMonths(length * (i + 2));
                    }
                }

                return dtTested;
            }
        }

        /// <summary>
        /// Shows user account does not have access to the function message.
        /// </summary>
        void NoUserAccessMessage()
        {
            string stringMessage;
            if (selectedLanguage == "en")
            {
                stringMessage = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                stringMessage = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                stringMessage = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                stringMessage = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                stringMessage = "Användaren saknar behörighet.";
            }
            MessageBox.Show(stringMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        string GetStringFromInternetAddress(string address)
        {
            string returnString = address, oldString;
            string[] words;
            short i;

            // Text without a dot is returned unchanged.
            if (address.Contains(".") == false)
            {
                return address;
            }

            // Only the part before the first "@" is used, with its dot-separated parts treated as
            // words.
            address = address.Replace(".", " ");
            for (i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()) == true)
            {
                return returnString;
            }
            words = GetWords(address, " ");
            oldString = "";
            for (i = 0; i < words.Length; i++)
            {
                if (words[i].Length > 4 && words[i].Contains(":") == false && words[i].Contains("/") == false && words[i].Contains(",") == false)
                {
                    if (oldString != "")
                    {
                        oldString = oldString + " ";
                    }
                    oldString = oldString + words[i];
                }
            }

            if (oldString == "")
            {
                return returnString;
            }
            else
            {
                return oldString;
            }
        }

        /// <summary>
        /// Saving error information to a file that can be viewed for troubleshooting reasons.
        /// </summary>
        /// <param name="dateTime">The date and time of the error.</param>
        /// <param name="internalError">Information on the status before the error occurred.</param>
        /// <param name="exceptionError">Further error information.</param>
        /// <returns></returns>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            BinaryWriter binaryWrite;

            int i = 0;

            // Writing is tried up to maxSaveAttempts times, with a pause of timeBetweenSaveLoad
            // between tries, so a log file held by another process can still be written.
            while (i < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);

                    binaryWrite = new BinaryWriter(fileStream);
                    // BinaryWriter writes each string with a length prefix, so the log holds
                    // records of three strings in this order: time, internal error and exception
                    // message.
                    binaryWrite.Write(dateTime.ToString());
                    binaryWrite.Write(internalError);
                    binaryWrite.Write(exceptionError);
                    fileStream.Close();

                    fileStream = null;
                    return true;
                }
                catch (Exception)
                {
                    // If opening the file failed, fileStream can still be null or from an earlier
                    // try; the exception from Close is swallowed.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {

                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                i++;
            }

            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {

            }

            return false;
        }
        #endregion


        #region Cursor

        /// <summary>
        /// Shows loading cursor.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }


        /// <summary>
        /// Hide loading cursor.
        /// </summary>
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }
        #endregion

        #region Che

        /// <summary>
        /// The roundoff value.
        /// </summary>
        /// <param name="currency">The currency actually used by the order</param>
        /// <param name="dblPriceIncl">The total price including vat on the specific order or agreement</param>
        /// <param name="dblPriceExcl">The total price excluding vat on the specific order or agreement</param>
        /// <param name="dblVat">The total vat on the specific order or agreement</param>
        /// <returns></returns>
        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool boolFormatCheck = true;
            string formatSeparator = "";

            double dblGetValue;
            double formatCheckDouble;
            string formatCheckString2;
            formatCheckDouble = 1.20;
            formatCheckString2 = Convert.ToString(formatCheckDouble);
            if (formatCheckString2.Contains(",") == boolFormatCheck)
            {
                formatSeparator = ",";
            }
            else if (formatCheckString2.Contains(".") == boolFormatCheck)
            {
                formatSeparator = ".";
            }

            double setDouble;
            setDouble = dblVat;
            dblVat = Convert.ToDouble(ConvertToPrice(currency, setDouble.ToString(), false, false).Replace(",", formatSeparator).Replace(".", formatSeparator));

            setDouble = dblPriceExcl;
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, setDouble.ToString(), false, false).Replace(",", formatSeparator).Replace(".", formatSeparator));

            setDouble = dblPriceIncl;
            // The round-off is the rounded total including VAT minus the rounded VAT and the
            // rounded net price.
            dblGetValue = Convert.ToDouble(ConvertToPrice(currency, setDouble.ToString(), true, false).Replace(",", formatSeparator).Replace(".", formatSeparator)) - dblVat - dblPriceExcl;
            // Any value that is not zero is moved 0.00001 further from zero; a value of exactly
            // zero is left as it is.
            if (dblGetValue > 0)
            {
                dblGetValue = dblGetValue + 0.00001;
            }
            else if (dblGetValue < 0)
            {
                dblGetValue = dblGetValue - 0.00001;
            }

            return dblGetValue;
        }

        /// <summary>
        /// Checks if the character in the string is allowed as an Internet character.
        /// </summary>
        /// <param name="string">The character to be checked.</param>
        /// <param name="email">If true, allow the at sign (@) as valid character.</param>
        /// <returns></returns>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool boolEmail = true;
            // Encoding.ASCII turns every character outside ASCII into '?' (63), so such characters
            // reach the check as '?', which is allowed. The byte tests from 128 upward are never
            // reached.
            byte[] ascii = Encoding.ASCII.GetBytes(@string);
            byte byteNumber;
            int i, length;

            for (i = 0, length = ascii.Length; i < length; i++)
            {
                byteNumber = ascii[i];

                // The range from 46 to 57 covers '.', '/' and the digits. The '@' sign is allowed
                // only when email is true.
                if (
                    // If character is dot (.)
                    byteNumber == 46 ||
                    // If charecter is upper case (A-Z) 
                    (byteNumber >= (char)65 && byteNumber <= (char)90) ||
                    // If charecter is lower case (a-z) 
                    (byteNumber >= (char)97 && byteNumber <= (char)122) ||
                    // If character is number (0-9) or slash (/)
                    (byteNumber >= (char)46 && byteNumber <= (char)57) ||
                    // If charecter is ! 
                    (byteNumber == 33) ||
                    // If character is sign (# $ % & ')
                    (byteNumber >= 35 && byteNumber <= 39) ||
                    // If character is sign (* + - / = ?)
                    (byteNumber == 42) ||
                    (byteNumber == 43) ||
                    (byteNumber == 45) ||
                    (byteNumber == 47) ||
                    (byteNumber == 61) ||
                    (byteNumber == 63) ||
                    // If character is at sign (@)
                    (byteNumber == 64 && email == boolEmail) ||
                    // If character is sign (^ _ `)
                    (byteNumber >= 94 && byteNumber <= 96) ||
                    // If character is sign ({ | } ~)
                    (byteNumber >= 123 && byteNumber <= 126) ||
                    // If character is extra upper
                    (byteNumber == 140) ||
                    (byteNumber == 142) ||
                    // If character is extra lower
                    (byteNumber == 156) ||
                    (byteNumber == 158) ||
                    (byteNumber == 159) ||
                    // If character is extended (192-255)
                    (byteNumber >= (char)192))
                {
                }
                else
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Checks if the character in the string is allowed as an Internet character.
        /// </summary>
        /// <param name="string">The character to be checked.</param>
        /// <returns></returns>
        bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Set how much the increment and decrement arrows change the NumericUpDown.
        /// </summary>
        /// <param name="numericUpDown">The NumericUpDown to be changed.</param>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int setBoundary1, setBoundary2, setBoundary3, setBoundary4, setBoundary5;
            int setIncrement2, setIncrement3, setIncrement4, setIncrement5;
            decimal i1, i2, i3, i4, i5, i6;
            setBoundary1 = 20;
            setBoundary2 = 200;
            setBoundary3 = 2000;
            setBoundary4 = 20000;
            setBoundary5 = 200000;

            setIncrement2 = 10;
            setIncrement3 = 100;
            setIncrement4 = 1000;
            setIncrement5 = 10000;

            // The step grows with the value: 1 below 20, 10 below 200, 100 below 2000, 1000 below
            // 20000 and 10000 below 200000. At 200000 and above the current increment is left
            // unchanged.
            i1 = setBoundary1;
            if (numericUpDown.Value < i1)
            {
                i2 = 1;
                numericUpDown.Increment = i2;
            }
            else
            {
                i3 = setBoundary2;
                if (numericUpDown.Value < i3)
                {
                    i4 = setIncrement2;
                    numericUpDown.Increment = i4;
                }
                else
                {
                    i5 = setBoundary3;
                    if (numericUpDown.Value < i5)
                    {
                        i6 = setIncrement3;
                        numericUpDown.Increment = i6;
                    }
                    else
                    {
                        i5 = setBoundary4;
                        if (numericUpDown.Value < i5)
                        {
                            i4 = setIncrement4;
                            numericUpDown.Increment = i4;
                        }
                        else
                        {
                            i3 = setBoundary5;
                            if (numericUpDown.Value < i3)
                            {
                                i2 = setIncrement5;
                                numericUpDown.Increment = i2;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set the label color to the current color for required fields.
        /// </summary>
        /// <param name="label">The label to be set to the current color for required fields.</param>
        void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Change dateTimePicker color of shown years, months and days.
        /// </summary>
        /// <param name="dateTimePicker">The dateTimePicker to be changed to the required fields color.</param>
        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Remove all initial zeros in the string
        /// </summary>
        /// <param name="string">The string to be corrected</param>
        /// <returns></returns>
        string RemoveInitialZeros(string @string)
        {
            // The text is trimmed first, and all leading zeros are removed. For example, "007"
            // becomes "7", and "000" becomes an empty string.
            @string = @string.Trim();
            int i;
            int numberOfZeros = @string.Length;
            for (i = 0; i < numberOfZeros; i++)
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
        #endregion
    }
}
