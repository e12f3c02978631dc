/*
 * Form-level helpers for window placement, check digits, input parsing, price arithmetic, array
 * growth, system information and error logging. Most of them are self-contained calculations.
 * GetIntFromString and GetDoubleFromString filter characters first and clamp only when limits are
 * given. CheckFormValues, RemoveSelectedItems and the numeric-control helpers change the controls
 * passed to them. Message helpers choose their text from the selectedLanguage field.
 * SaveErrorLogEntry is used by GetInformationIpAddress and reads the binDirectory, maxSaveAttempts
 * and timeBetweenSaveLoad fields.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Text;
using System.Windows.Forms;
using BarcodeLib;
using ZXing;
using ZXing.Common;
using FlowDirection = System.Windows.Forms.FlowDirection;
using Path = System.IO.Path;

namespace Ekonomi
{
    public partial class CustomerListColorSettings : Form
    {
        /// <summary>
        /// Check if the program is outside the form of the screen (is not visible).
        /// Move the form into the screen if the nesessery.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Compares against a named true constant, the same pattern the other helpers here use.
            const bool booTrue = true;

            string strMessage;

            // Width adds up across all screens, so it starts at zero; height keeps 700 only when
            // no screen reports itself as primary.
            int intScreenWidth = 0;
            int intScreenHeight = 700;

            // The working areas are laid side by side, so a form sitting on a second monitor to
            // the right still counts as inside. Only the primary screen's height is used.
            foreach (Screen Screen in Screen.AllScreens)
            {
                if (Screen.Primary == booTrue)
                {
                    intScreenHeight = Screen.WorkingArea.Height;
                }

                intScreenWidth = Screen.WorkingArea.Width + intScreenWidth;
            }

            // The 3-pixel allowance matches the margin used further down. A form whose corner lies
            // beyond the combined area triggers a localized prompt.
            if (form.Location.X + 3 > intScreenWidth ||
                form.Location.Y + 3 > intScreenHeight)
            {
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

                // Yes moves the form to (3, 3) and continues with the remaining size and position
                // fixes. No leaves the form exactly where it is.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    form.Location = new Point(3, 3);
                }
                else
                {
                    // Declining skips every later adjustment, including the minimum-size scaling.
                    return;
                }
            }
            
            // Pulls the right edge back inside the total width. If the form is wider than the
            // screens, the left edge is pinned at 3 instead of going negative.
            if (form.Location.X + form.Width > intScreenWidth)
            {
                int intNewPosition = intScreenWidth - form.Width;
                if (intNewPosition < 3)
                {
                    intNewPosition = 3;
                }

                form.Location = new Point(intNewPosition, form.Location.Y);
            }
            if (form.Location.Y + form.Height > intScreenHeight)
            {
                int intNewPosition = intScreenHeight - form.Height;
                if (intNewPosition < 3)
                {
                    intNewPosition = 3;
                }

                form.Location = new Point(form.Location.X, intNewPosition);
            }
            // The left and top checks use the virtual screen bounds, which can be negative when a
            // monitor lies left of or above the primary one.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // Shrinks the form to the screen minus a 3-pixel margin on each side, but never below
            // its MinimumSize.
            if (form.Width > intScreenWidth)
            {
                int intNewWidth = intScreenWidth - 6;
                if (intNewWidth < form.MinimumSize.Width)
                {
                    intNewWidth = form.MinimumSize.Width;
                }

                form.Size = new Size(new Point(intNewWidth, form.Height));
            }
            if (form.Height > intScreenHeight)
            {
                int intNewHeight = intScreenHeight - 6;
                if (intNewHeight < form.MinimumSize.Height)
                {
                    intNewHeight = form.MinimumSize.Height;
                }

                form.Size = new Size(new Point(form.Width, intNewHeight));
            }

            
            // autoScaleRatioX and autoScaleRatioY are fields; only ratios above 1 enlarge the
            // minimum size.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // A form whose minimum and maximum sizes are equal in both directions has a fixed
                // size and is left alone.
                if (form.MinimumSize.Width == form.MaximumSize.Width &&
                    form.MinimumSize.Height == form.MaximumSize.Height)
                {
                    return;
                }

                int intNewWidth;
                int intNewHeight;

                // Only a fraction of the extra scale is applied. For example, autoScaleRatioX 1.5
                // with ratioX 0.25 gives (0.5 × 0.25) + 1 = 1.125, so a minimum width of 400
                // becomes 450.
                double dblAutoScaleFactorX = (autoScaleRatioX - 1) * ratioX + 1;
                double dblAutoScaleFactorY = (autoScaleRatioY - 1) * ratioY + 1;

                intNewWidth = form.MinimumSize.Width;
                intNewHeight = form.MinimumSize.Height;

                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    intNewWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * dblAutoScaleFactorX);
                    // A MaximumSize of 0 means no limit in WinForms, so the scaled value is capped
                    // only when a positive maximum exists.
                    if (intNewWidth > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width > 0)
                        {
                            intNewWidth = form.MaximumSize.Width;
                        }
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    intNewHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * dblAutoScaleFactorY);
                    if (intNewHeight > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                        {
                            intNewHeight = form.MaximumSize.Height;
                        }
                    }
                }

                // Only MinimumSize is changed here. WinForms then enlarges the form itself if it
                // is smaller than the new minimum.
                form.MinimumSize = new Size(intNewWidth, intNewHeight);
            }
        }
        /// <summary>
        /// The default overload applies a quarter of the horizontal and half of the vertical extra
        /// scale ratio.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check digit. With no multipliers, weights 2 to 7 repeat from the
        /// rightmost digit. A result of 10 is returned as charX, a remainder of 0 as "0", and an
        /// input with no digits as "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {

            long intMultiplier = 0;

            short intCounter;
            short intCounter2;
            short intModuliNumber;
            double dblResult;
            int intSum;

            // Both inputs are reduced by OnlyKeepNumbersInString before weighting, so only what
            // that helper keeps is used.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            // The multiplier string is doubled repeatedly so it is at least as long as the number.
            if (multipliers.Length > 0)
            {
                for (intCounter2 = 0; multipliers.Length < number.Length; intCounter2++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            // The digits are stored right to left. Index 0 holds the last digit, so the first
            // weight or multiplier applies to the rightmost digit.
            int[] allNumbers = new int[number.Length];
            for (int counter = 0; counter < allNumbers.Length; counter++)
            {
                allNumbers[counter] = 0;
            }

            for (intCounter = 0; intCounter < number.Length; intCounter++)
            {
                allNumbers[intCounter] = System.Convert.ToInt32(number.Substring(number.Length - intCounter - 1, 1));
            }

            intModuliNumber = 2;
            intSum = 0;

            // Example: "12345" reversed is 5,4,3,2,1. With weights 2,3,4,5,6 the sum is
            // 10+12+12+10+6 = 50.
            if (multipliers == "")
            {
                for (intCounter = 0; intCounter < allNumbers.Length; intCounter++)
                {
                    intSum = (allNumbers[intCounter] * intModuliNumber) + intSum;
                    intModuliNumber++;
                    if (intModuliNumber > 7)
                    {
                        intModuliNumber = 2;
                    }
                }
            }
            else
            {
                // Explicit multipliers are single digits read left to right and paired with the
                // digits from the right. The doubled string guarantees enough of them.
                for (intCounter = 0; intCounter < allNumbers.Length; intCounter++)
                {
                    intMultiplier = System.Convert.ToInt32(multipliers.Substring(intCounter, 1));
                    intSum = (int)(intMultiplier * allNumbers[intCounter]) + intSum;
                }
            }

            // The fractional part of sum/11 gives the remainder divided by 11; for 50 it is
            // 4.5454… − 4 = 0.5454…. The tolerance allows for floating-point error when the
            // remainder is 0.
            dblResult = System.Convert.ToDouble(intSum) / 11 - System.Convert.ToDouble(System.Convert.ToInt32(intSum) / 11);
            if (dblResult < 0.001 && dblResult > -0.001)
            {
                return "0";
            }

            // Turns the fraction back into 11 minus the remainder. For 50 this is 11 − 6 = 5, so
            // "12345" gets check digit "5".
            dblResult = 11 - dblResult * 11;

            // A remainder of 1 gives 10, which is not a single digit, so the caller's substitute
            // character is returned.
            if (System.Convert.ToInt16(dblResult) == 10)
            {
                return charX;
            }

            return System.Convert.ToInt16(dblResult).ToString();

        }
        /// <summary>
        /// Uses the given multipliers and returns "X" when the check value is 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Keeps digits, plus a leading minus when allowed, and never clamps because the maximum is
        /// 0.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        /// <summary>
        /// Filters the text to digits and an optional leading minus, then clamps to [min, max] when
        /// max is positive or min negative. Example: "  -4500 " with min −1000 and max 1000 gives
        /// "-1000".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            const bool booTrue = true;

            string strCurrentCharacter;
            long longNumber;

            string strReturn;

            bool negative;

            // allowNegative or a negative minimum permits a leading minus sign.
            if (min < 0 || allowNegative) { negative = true; }
            else { negative = false; }

            strReturn = "";
            // The text is trimmed first, so a minus counts as leading only when it is the first
            // non-blank character. "a-5" becomes "5".
            @string = @string.Trim();

            // Every other character is dropped rather than rejected; for instance "12 kr 3" yields
            // "123".
            for (short counter = 0; counter < @string.Length; counter++)
            {
                strCurrentCharacter = @string.Substring(counter, 1);

                if (strCurrentCharacter == "0" ||
                    strCurrentCharacter == "1" ||
                    strCurrentCharacter == "2" ||
                    strCurrentCharacter == "3" ||
                    strCurrentCharacter == "4" ||
                    strCurrentCharacter == "5" ||
                    strCurrentCharacter == "6" ||
                    strCurrentCharacter == "7" ||
                    strCurrentCharacter == "8" ||
                    strCurrentCharacter == "9" ||
                    (strCurrentCharacter == "-" && negative == booTrue && counter == 0) )
                {
                    strReturn = strReturn + strCurrentCharacter;
                }
            }

            // Without limits the filtered text is returned as it is, and it may be "" or a lone
            // "-".
            if (max > 0 || min < 0)
            {
                longNumber = 0;
                // Text that cannot be parsed, such as "", "-" or a number beyond the Int64 range,
                // leaves 0, which is then clamped.
                try
                {
                    longNumber = System.Convert.ToInt64(strReturn);
                }
                catch
                {
                }

                // With max 0 and a negative min, every positive number is clamped to 0.
                if (longNumber > max)
                {
                    longNumber = max;
                }
                else if (longNumber < min)
                {
                    longNumber = min;
                }

                strReturn = longNumber.ToString();
            }


            return strReturn;
        }
        /// <summary>
        /// Treats max as symmetric when negatives are allowed. A max of 0 turns off clamping
        /// entirely.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)        //max is an absolute value
        {
            const bool booTrue = true;

            if (allowNegative == booTrue)
            {
                // Example: allowNegative with max 50 clamps "-80" to "-50" and "80" to "50".
                return GetIntFromString(@string, allowNegative, max, -max);
            }

            return GetIntFromString(@string, allowNegative, max, 0);
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a leading minus when allowed, and only the first comma or dot. A non-zero
        /// max then parses the result and clamps it to [−max, max], or to [0, max] without
        /// negatives.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)       //max is an absolute value
        {
            const bool booTrue = true;

            string strCurrentCharacter;
            string strReturn = "";
            @string = @string.Trim();

            double dblNumberWithComma;

            double dblNumber;
            string strMaxString;

            bool booContinue = false;

            for (short counter = 0; counter < @string.Length; counter++)
            {
                strCurrentCharacter = @string.Substring(counter, 1);

                // After the first comma or dot, later separators are dropped. "1.234,5" therefore
                // becomes "1.2345", not a thousands-grouped value.
                if ( (strCurrentCharacter == "0" ||
                    strCurrentCharacter == "1" ||
                    strCurrentCharacter == "2" ||
                    strCurrentCharacter == "3" ||
                    strCurrentCharacter == "4" ||
                    strCurrentCharacter == "5" ||
                    strCurrentCharacter == "6" ||
                    strCurrentCharacter == "7" ||
                    strCurrentCharacter == "8" ||
                    strCurrentCharacter == "9") ||
                    (strCurrentCharacter == "-" && allowNegative == booTrue && counter == 0) ||
                    ((strCurrentCharacter == "," || strCurrentCharacter == ".") && booContinue == false) )
                {
                    strReturn = strReturn + strCurrentCharacter;
                    if (strCurrentCharacter == "," || strCurrentCharacter == ".")
                    {
                        booContinue = true;
                    }
                }
            }


            // With max 0 the filtered string is returned unparsed, keeping whichever separator the
            // input had.
            if (max != 0)
            {
                dblNumberWithComma = 12.34;
                strMaxString = dblNumberWithComma.ToString();


                if (strMaxString.Contains(","))
                {
                    strReturn = strReturn.Replace(".", ",");
                }
                else if (strMaxString.Contains("."))
                {
                    strReturn = strReturn.Replace(",", ".");
                }


                // Unparseable text such as "" or "-" is treated as 0 before clamping.
                dblNumber = 0;
                try
                {
                    dblNumber = System.Convert.ToDouble(strReturn);
                }
                catch
                {
                }

                if (dblNumber > max)
                {
                    dblNumber = max;
                }
                // Without negatives any negative result becomes 0, though a minus is already
                // filtered out in that case unless it failed to parse.
                if (allowNegative == booTrue)
                {
                    if (dblNumber < -max)
                    {
                        dblNumber = -max;
                    }
                }
                else
                {
                    if (dblNumber < 0)
                    {
                        dblNumber = 0;
                    }
                }

                strReturn = dblNumber.ToString();
            }


            return strReturn;
        }

        /// <summary>
        /// Checks whether the text is a whole number. Short strings must parse as a positive Int64,
        /// so "0" and "-3" fail; long strings only need every 10-character block to parse.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short intNumber;
            long intCounter;
            bool booReturn;
            string partOfString;
            short modulo;

            // Strings of 12 or more characters may exceed the Int64 range, so they are validated
            // block by block instead of as one number.
            if (@string.Length >= 12)
            {
                //The number is to large, check in blocks of 10 characters.

                modulo = (short)(@string.Length / 10 + 1);
                // The padding lets the last block be cut at full length. For a 25-character string
                // there are 25/10 + 1 = 3 blocks covering characters 0 to 29, and the last five
                // come from the padding.
                @string = @string + "000000000000000000000";

                // Ten digits always fit in Int64, so a block fails only on a non-numeric
                // character. Zero values pass in this branch.
                for (intNumber = 0; intNumber < modulo; intNumber++)
                {
                    partOfString = @string.Substring(intNumber * 10, 10);

                    try
                    {
                        intCounter = System.Convert.ToInt64(partOfString);
                    }
                    catch
                    {
                        booReturn = false;
                        return booReturn;

                    }
                }

                return true;
            }
            else
            {
                // Parse failures and overflow both return false.
                try
                {
                    if (System.Convert.ToInt64(@string) > 0)
                    {
                        booReturn = true;
                    }
                    else
                    {
                        booReturn = false;
                    }
                }
                catch
                {
                    return false;
                }

                return booReturn;
            }
        }

        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index, or
        /// the last item if that index is past the end, and gives the list focus.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            const bool booTrue = true;

            int intTrueLocation = listView.Items.Count - 1;

            // Walking backwards keeps the indices of items not yet visited valid while items are
            // removed.
            for (int counter = listView.Items.Count - 1; counter > -1; counter--)
            {
                if (listView.Items[counter].Selected == booTrue)
                {
                    if (counter < intTrueLocation)
                    {
                        intTrueLocation = counter;
                    }
                    listView.Items.RemoveAt(counter);
                }
            }

            // When nothing was selected, the tracked index stays at the last item, so the last
            // item becomes selected.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intTrueLocation)
                {
                    listView.Items[listView.Items.Count - 1].Selected = booTrue;
                }
                else
                {
                    listView.Items[intTrueLocation].Selected = booTrue;
                }

                listView.Select();
            }

        }

        /// <summary>
        /// Builds text from the platform name and version, with a Windows name added for known
        /// major/minor/build combinations. An example result is "Win32NT 6.1.0.7601 (Windows 7 /
        /// Win2008Server R2)".
        /// </summary>
        private string GetInformationOsVersion()
        {

            string strPlatform;

            System.OperatingSystem osInfo = Environment.OSVersion;

            switch (osInfo.Platform)
            {
                case System.PlatformID.Win32NT:
                    strPlatform = "Win32NT"; break;
                case System.PlatformID.Win32S:
                    strPlatform = "Win32S"; break;
                case System.PlatformID.Win32Windows:
                    strPlatform = "Win32Windows"; break;
                case System.PlatformID.WinCE:
                    strPlatform = "WinCE"; break;
                default:
                    strPlatform = "WinCE";
                    break;
            }

            short intMajorVersion;
            short intMinorVersion;
            short intVersionBuild;
            int intVersionRevision;

            // Without version data only the platform name is returned.
            if (osInfo.Version != null)
            {
                intVersionBuild = (short)osInfo.Version.Build;
                intMajorVersion = (short)osInfo.Version.Major;
                intMinorVersion = (short)osInfo.Version.Minor;
                // The revision is read from the OS version and is kept as int.
                intVersionRevision = osInfo.Version.Revision;



                // The version parts are joined as major.minor.revision.build.
                strPlatform = strPlatform + " " + intMajorVersion + "." + intMinorVersion + "." + intVersionRevision + "." + intVersionBuild;
                if (intMajorVersion == 4)
                {
                    if (intMinorVersion == 1)
                    {
                        strPlatform = strPlatform + " (WinNT)";
                    }
                    else if (intMinorVersion == 10)
                    {
                        strPlatform = strPlatform + " (Windows 98)";
                    }
                    else if (intMinorVersion == 90)
                    {
                        strPlatform = strPlatform + " (Windows Me)";
                    }
                }
                else if (intMajorVersion == 5)
                {
                    if (intMinorVersion == 0)
                    {
                        strPlatform = strPlatform + " (Windows 2000)";
                    }
                    else if (intMinorVersion == 1)
                    {
                        if (intVersionBuild == 2600)
                        {
                            strPlatform = strPlatform + " (Windows XP)";
                        }
                    }
                    else if (intMinorVersion == 2)
                    {
                        if (intVersionBuild == 3790)
                        {
                            strPlatform = strPlatform + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (intMajorVersion == 6)
                {
                    if (intMinorVersion == 0)
                    {
                        if (intVersionBuild == 6000)
                        {
                            strPlatform = strPlatform + " (Vista / Win2008Server)";
                        }
                    }
                    else if (intMinorVersion == 1)
                    {
                        // This compares the OS build, as the other cases do.
                        if (intVersionBuild >= 7600)
                        {
                            strPlatform = strPlatform + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (intMinorVersion == 2)
                    {
                        strPlatform = strPlatform + " (Windows 8 / Win2012Server)";
                    }
                    else if (intMinorVersion == 3)
                    {
                        strPlatform = strPlatform + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (intMajorVersion == 10)
                {
                    strPlatform = strPlatform + " (Windows 10)";
                }

            }

            return strPlatform;

        }
        /// <summary>
        /// Returns the first address of the local host that splits into four numeric dot-separated
        /// parts, i.e. an IPv4 form, or "" when none is found or the host name cannot be read.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostName = "";
            string strIpAddress;
            string strIpWithSpaces;

            string[] strIpToArray;

            try
            {
                // A failure to read the host name is logged through SaveErrorLogEntry and reported
                // as "".
                hostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            IPHostEntry IPHost = Dns.GetHostEntry(hostName);

            for (short counter = 0; counter < IPHost.AddressList.Length; counter++)
            {
                strIpAddress = IPHost.AddressList[counter].ToString();

                // Reaching the loopback address ends the search at once with "", even if a usable
                // address comes later in the list.
                if (strIpAddress == "127.0.0.1")
                {
                    return "";
                }

                // The dots become spaces so that CountWords and GetWords can treat the four parts
                // as words.
                strIpWithSpaces = strIpAddress.Replace(".", " ");
                if (CountWords(strIpWithSpaces) == 4)
                {
                    strIpToArray = GetWords(strIpWithSpaces);

                    // Each part must have at most three characters and parse as a number, which
                    // rules out other address forms with four space-separated parts.
                    if (strIpToArray[0].Length < 4 && strIpToArray[1].Length < 4 && strIpToArray[2].Length < 4 && strIpToArray[3].Length < 4)
                    {
                        try
                        {
                            if (System.Convert.ToInt16(strIpToArray[0]) < 1000 && System.Convert.ToInt16(strIpToArray[1]) < 1000 && System.Convert.ToInt16(strIpToArray[2]) < 1000 && System.Convert.ToInt16(strIpToArray[3]) < 1000)
                            {
                                return strIpAddress;
                            }
                        }
                        catch
                        {
                        }
                    }
                }

            }

            return "";
        }

        /// <summary>
        /// Replaces quote characters with an acute accent and curly braces with parentheses, then
        /// cuts the text to maxLength characters. Null becomes "".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
            {
                return "";
            }

            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");


            // Truncation happens after the replacements, which are one-for-one, so the length
            // check sees the final text.
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }


            return text;
        }
        /// <summary>
        /// The very large limit means the text is in practice never truncated.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Pro-rates a yearly price for one billing period after a percentage discount, rounded to
        /// cents.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double dblReturn;

            // A discount given in percent becomes a multiplier; 10 becomes 0.9.
            discount = (100 - discount) / 100;

            // With no day count the interval is in months. Example: price 1200, amount 2, discount
            // 10, interval 3 gives 2 × 3 × 1200 × 0.9 / 12 = 540.
            if (billIntervallDays < 1)
            {
                dblReturn = amount * billIntervall * price * discount / 12.0;
            }
            else
            {
                dblReturn = amount * billIntervallDays * price * discount / 366.0;
            }

            // Convert.ToInt64 rounds to the nearest integer, with ties to even. A day-based result
            // of 177.04918 becomes 17705 cents, i.e. 177.05.
            return System.Convert.ToDouble(System.Convert.ToInt64(dblReturn * 100)) / 100.0;
        }
        /// <summary>
        /// Adds VAT given in percent, with no rounding; 100 at 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100.0;
        }
        /// <summary>
        /// Reverses CalculatePriceInclVat, also unrounded; 125 at 25 gives 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }
        /// <summary>
        /// Example: 10.33 at 25 percent is 2.5825, which becomes 258.25 cents and rounds to 258, so
        /// the result is 2.58.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            //round off the double value to two decimals
            return System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100.0 * 100)) / 100.0;
        }

        /// <summary>
        /// Example: 19.99 × 3 with 15 percent off is 50.9745, which rounds through cents to 50.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100)) / 100.0;
        }

        /// <summary>
        /// The Increase…Array helpers return a new, longer copy; the original array is not
        /// modified. Callers must use the returned array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intCounter;

            int intSizeOldArray = oldArray.Length;

            string[] newArray = new string[intSizeOldArray + increase];
            for (intCounter = 0; intCounter < oldArray.Length; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }

            //use empty values for the remaining positions
            for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter++)
            {
                newArray[intCounter] = "";
            }

            return newArray;
        }
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intCounter;

            int intSizeOldArray = oldArray.Length;

            int[] newArray = new int[intSizeOldArray + increase];
            for (intCounter = 0; intCounter < oldArray.Length; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }

            //use empty values for the remaining positions
            for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter++)
            {
                newArray[intCounter] = 0;
            }

            return newArray;
        }
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intCounter;

            int intSizeOldArray = oldArray.Length;

            short[] newArray = new short[intSizeOldArray + increase];
            for (intCounter = 0; intCounter < oldArray.Length; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }

            //Use empty values for the remaining positions.
            for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter++)
            {
                newArray[intCounter] = 0;
            }

            return newArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intCounter;

            int intSizeOldArray = oldArray.Length;

            long[] newArray = new long[intSizeOldArray + increase];
            for (intCounter = 0; intCounter < oldArray.Length; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }

            //Use empty values for the remaining positions.
            for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter++)
            {
                newArray[intCounter] = 0;
            }

            return newArray;
        }
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int intCounter;

            int intSizeOldArray = oldArray.Length;

            bool[] newArray = new bool[intSizeOldArray + increase];
            for (intCounter = 0; intCounter < oldArray.Length; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }

            //Use empty values for the remaining positions.
            for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter++)
            {
                newArray[intCounter] = false;
            }

            return newArray;
        }
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intCounter;

            int intSizeOldArray = oldArray.Length;

            DateTime[] newArray = new DateTime[intSizeOldArray + increase];
            for (intCounter = 0; intCounter < oldArray.Length; intCounter++)
            {
                newArray[intCounter] = (DateTime)oldArray[intCounter];
            }

            //Use empty values for the remaining positions.
            for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter++)
            {
                // Each added slot gets the current time, read again for every slot, rather than
                // DateTime.MinValue.
                DateTime datetimeEmpty = DateTime.Now;
                newArray[intCounter] = datetimeEmpty;
            }

            return newArray;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intCounter;

            int intSizeOldArray = oldArray.Length;

            double[] newArray = new double[intSizeOldArray + increase];
            for (intCounter = 0; intCounter < oldArray.Length; intCounter++)
            {
                newArray[intCounter] = (double)oldArray[intCounter];
            }

            //Use empty values for the remaining positions.
            for (intCounter = oldArray.Length; intCounter < newArray.Length; intCounter++)
            {
                newArray[intCounter] = 0.0;
            }

            return newArray;
        }


        /// <summary>
        /// Finds the date an agreement ends. Uncancelled agreements get a date length × 100 months
        /// out. Cancelled ones end at the first whole multiple of length months from the start that
        /// is not before cancelDate plus cancelTime months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }

            short counter;

            // The first period always counts, so a cancellation inside it still runs to start +
            // length months.
            DateTime returnDate = agreementStart.AddMonths(length);
            DateTime cancelDateAdded = cancelDate.AddMonths(cancelTime);

            // Each pass where the notice end lies beyond the current end extends the end by one
            // more period. Example: length 12, notice ending at month 14 gives start + 24 months.
            // The loop allows up to 1000 periods.
            for (counter = 0; counter < 999; counter++)
            {
                if (cancelDateAdded > returnDate)
                {
                    returnDate = agreementStart.AddMonths(length * (counter + 2));
                }
            }

            return returnDate;
        }

        /// <summary>
        /// Shows a localized "no permission" message. Language codes other than those listed get
        /// the last text.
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

            // strStandard_Message is used as the caption for every language.
            MessageBox.Show(strMessage, strStandard_Message,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Derives readable text from an address. It keeps the part before '@', with dots turned
        /// into spaces, as words longer than four characters. For example, "sales.office@…" gives
        /// "sales office".
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {

            // Text without a dot is returned unchanged.
            if (!address.Contains("."))
            {
                return address;
            }

            string strCurrent;
            string[] aWords;

            string temp = address;

            address = address.Replace(".", " ");

            // The dots were already replaced, so the cut at '@' leaves only the space-separated
            // local part.
            for (short intCounter = 0; intCounter < address.Length; intCounter++)
            {
                if (address.Substring(intCounter, 1) == "@")
                {
                    address = address.Substring(0, intCounter);
                    break;
                }
            }

            // Nothing before the '@' means there is no word to use, so the original text is
            // returned.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return temp;
            }


            aWords = GetWords(address, " ");

            strCurrent = "";

            for (short intCounter = 0; intCounter < aWords.Length; intCounter++)
            {
                // Words of four or fewer characters and parts containing ':', '/' or ',' are
                // dropped.
                if (aWords[intCounter].Length > 4 &&
                    !aWords[intCounter].Contains(":") &&
                    !aWords[intCounter].Contains("/") &&
                    !aWords[intCounter].Contains(","))
                {
                    if (strCurrent != "")
                    {
                        strCurrent = strCurrent + " ";
                    }
                    strCurrent = strCurrent + aWords[intCounter];
                }
            }

            // If every word was dropped, as with "abc.de", the caller gets the original text back.
            if (strCurrent == "")
            {
                return temp;
            }

            return strCurrent;

        }

        /// <summary>
        /// Appends one record of three strings to ErrorLog.bin in binDirectory. It tries up to
        /// maxSaveAttempts times, sleeping timeBetweenSaveLoad milliseconds after each failure, and
        /// returns true on the first success.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream objFileStream = null;
            BinaryWriter objBinaryWriter;

            for (int counter = 0; counter < maxSaveAttempts; counter++)
            {
                try
                {
                    // FileMode.Append creates the file if needed and writes at its end, so records
                    // accumulate across runs.
                    objFileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    objBinaryWriter = new BinaryWriter(objFileStream);

                    // BinaryWriter writes each string with a length prefix, so a reader must use
                    // BinaryReader.ReadString three times per record. The date is in the current
                    // culture's format.
                    objBinaryWriter.Write(dateTime.ToString());
                    objBinaryWriter.Write(internalError);
                    objBinaryWriter.Write(exceptionError);

                    objFileStream.Close();

                    return true;
                }
                catch
                {
                    // Closing after a failure releases a handle that may have opened before the
                    // write failed. When the open itself failed the stream may be null, and the
                    // resulting exception is swallowed.
                    try
                    {
                        objFileStream.Close();
                    }
                    catch
                    {
                    }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // This last close only matters if no attempt ran or all attempts failed. With zero
            // attempts the stream is still null and the method simply returns false.
            try
            {
                objFileStream.Close();
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// ProcessStart and ProcessStop only switch this form's cursor between wait and default, so
        /// they are meant to be called in pairs around long work.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }


        /// <summary>
        /// Returns the amount to be rounded off.
        /// If a product has several different vat (25 and %12 for example) this
        /// function will need a parameter with the vat.
        /// The output of this function can also be negative.
        /// The output is always the amount of currency that are to be rounded off.
        /// Ex: price excl vat = 10.33, vat = 2.58 and price incl = 12.80
        /// The result will be 12.91 if rounded up and 12.90 if rounded down.
        /// Meaning 12.91=12.90+0.01 or 12.91=12.80+0.51-0.01-0.50.
        ///
        /// -0.01 is the returned value.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            // Results that are not zero are pushed a further 0.00001 away from zero; a zero result
            // stays zero.
            const bool booTrue = true;

            string separator = "";
            double amount;
            // Formatting 1.2 reveals whether the current culture uses a comma or a dot as its
            // decimal separator.
            string tempStr2 = System.Convert.ToString(1.2);
            if (tempStr2.Contains(",") == booTrue)
            {
                separator = ",";
            }
            if (tempStr2.Contains(".") == booTrue)
            {
                separator = ".";
            }

            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));

            // Only the incl-VAT value is converted with the third argument true. The difference
            // between it and the other two values is the round-off amount.
            amount = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), booTrue, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
            if (amount > 0)
            {
                amount = amount + 0.00001;
            }
            else if (amount < 0)
            {
                amount = amount - 0.00001;
            }

            return amount;
        }
        /// <summary>
        /// Checks that every byte of the ASCII-encoded text is in the accepted set. Rejected
        /// characters include space, '"', parentheses, comma, colon, semicolon, angle brackets,
        /// square brackets, backslash and control codes. '@' passes only when email is true, and
        /// empty text passes.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            const bool booTrue = true;
            byte asciiCharNumber;

            int intCounter;
            int intStringSize;

            // Encoding.ASCII turns each character into a single byte, so the checks below test
            // byte values.
            byte[] byteString = Encoding.ASCII.GetBytes(@string);
            for (intCounter = 0, intStringSize = byteString.Length; intCounter < intStringSize; intCounter++)
            {
                asciiCharNumber = byteString[intCounter];

                if (asciiCharNumber == 46 ||                                //. (dot)
                    (asciiCharNumber > 64 && asciiCharNumber < 91) ||       //A-Z
                    (asciiCharNumber > 96 && asciiCharNumber < 123) ||      //a-z
                    (asciiCharNumber > 47 && asciiCharNumber < 58) ||       //0-9

                    //Avanced characters accepted by webbrowsers of today.
                    asciiCharNumber == 33 ||                                //!
                    (asciiCharNumber > 34 && asciiCharNumber < 40) ||       //# $ % & '
                    asciiCharNumber == 42 ||                                //* 
                    asciiCharNumber == 43 ||                                //+
                    asciiCharNumber == 45 ||                                //-
                    asciiCharNumber == 47 ||                                ///
                    asciiCharNumber == 61 ||                                //=
                    asciiCharNumber == 63 ||                                //?
                    (asciiCharNumber == 64 && email == booTrue) ||          //@
                    (asciiCharNumber > 93 && asciiCharNumber < 97) ||       //^ _ `
                    (asciiCharNumber > 122 && asciiCharNumber < 127) ||     //{ | } ~
                    asciiCharNumber == 140 ||                               //Œ
                    asciiCharNumber == 142 ||                               //Ž
                    asciiCharNumber == 156 ||                               //œ
                    asciiCharNumber == 158 ||                               //ž
                    asciiCharNumber == 159 ||                               //Ÿ
                    asciiCharNumber >= 192)                                 //À Á Â Ã Ä Å Æ Ç È É Ê Ë Ì Í Î Ï Ð Ñ Ò Ó Ô Õ Ö × Ø Ù Ú Û Ü Ý Þ ß à á â ã ä å æ ç è é ê ë ì í î ï ð ñ ò ó ô õ ö ÷ ø ù ú û ü ý þ ÿ
                {
                    //allow the character to be saved the internet
                }
                else
                {
                    return false;
                }
            }


            return booTrue;
        }
        /// <summary>
        /// The one-argument form accepts '@', as for e-mail addresses.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the spin step to match the current magnitude: 1 below 20, 10 below 200, 100 below
        /// 2000, 1000 below 20000 and 10000 below 200000. At 200000 and above the existing
        /// increment stays unchanged.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            //All values can also be above the value added depended of the program method.
            const int intMaxEven = 20;
            const int intMaxEven2 = 200;
            const int intMaxEven3 = 2000;
            const int intMaxEven4 = 20000;
            const int intMaxEven5 = 200000;

            //All values must be less than or equal to the value added depended of the program method.
            const int intMax1Increment = 1;
            const int intMax10Increment = 10;
            const int intMax100Increment = 100;
            const int intMax1000Increment = 1000;
            const int intMax10000Increment = 10000;

            if (numericUpDown.Value < intMaxEven)
            {
                numericUpDown.Increment = intMax1Increment;
            }
            else if (numericUpDown.Value < intMaxEven2)
            {
                numericUpDown.Increment = intMax10Increment;
            }
            else if (numericUpDown.Value < intMaxEven3)
            {
                numericUpDown.Increment = intMax100Increment;
            }
            else if (numericUpDown.Value < intMaxEven4)
            {
                numericUpDown.Increment = intMax1000Increment;
            }
            else if (numericUpDown.Value < intMaxEven5)
            {
                numericUpDown.Increment = intMax10000Increment;
            }
        }
        /// <summary>
        /// ValidateLabelChange and ValidateDateTimePickerChange mark a control as edited by
        /// painting it with the shared colorChangedText field.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Removes the numeric zeroes at the begining of a numeric string.
        /// It does not work for negative strings.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            //remove blanks
            @string = @string.Trim();


            //remove zeros at begining
            short zeroMax = (short)@string.Length;                                 //number of zeroes in string
            // The loop is bounded by the original length and stops at the first non-zero
            // character. "00120" becomes "120", "0.5" becomes ".5" and "000" becomes "".
            short zeroCounter;
            for (zeroCounter = 0; zeroCounter < zeroMax; zeroCounter++)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    if (zeroCounter >= zeroMax)
                    {
                        break;                                          //this shouldn´t occur
                    }
                }
                else
                {
                    break;                                          //exit loop
                }
            }


            return @string;
        }

    }
}
