/*
 * Helpers for a Windows Forms form: fitting a form onto the desktop and scaling its minimum size,
 * cleaning typed numbers with optional clamping, a mod-11 check digit, price and VAT arithmetic
 * rounded to cents, growing typed arrays, agreement end dates, OS and IPv4 reporting, an error-log
 * writer with retries, character checks and small UI touches. Most overloads just fill in default
 * arguments and pass them to one fuller version, such as GetIntFromString, GetDoubleFromString,
 * GetMod11 and CheckFormValues. The methods read fields of the form that they never set, such as
 * selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and
 * colorChangedText. GetInformationIpAddress reports a host-name failure through SaveErrorLogEntry
 * before returning an empty string.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class PrintCustomerLabels : Form
    {
        /// <summary>
        /// Runs in four steps: an optional prompt to reset a form lying off the desktop, a shift so
        /// it fits, a shrink so it is no larger than the screens, and then a larger MinimumSize
        /// when the auto-scale ratios exceed 1. ratioX and ratioY set how much of that scaling is
        /// applied.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Compared with Screen.Primary below, so only the primary screen's working-area height
            // is used.
            var saveScreenWidth = true;

            // Sum of the working-area widths of all screens, so the screens are treated as if
            // placed side by side.
            var screenWidth = 0;

            // Used only when no screen reports Primary; otherwise it is replaced by the primary
            // screen's working-area height.
            var screenHeight = 700;

            {
                var withBlock = Screen.AllScreens;
                var loopTo = withBlock.Length - 1;
                for (var x = 0; x <= loopTo; x++)
                {
                    var withBlock1 = withBlock[x];
                    if (withBlock1.Primary == saveScreenWidth)
                    {
                        screenHeight = withBlock1.WorkingArea.Height;
                    }

                    // Example: screens 1920 and 1280 wide give screenWidth 3200, whichever of them
                    // is primary.
                    screenWidth = withBlock1.WorkingArea.Width + screenWidth;
                }
            }

            string whatsNext;
            // The +3 margin matches the (3, 3) reset position. A form whose top-left corner lies
            // beyond the summed width or the primary height is treated as off the desktop.
            if (form.Location.X + 3 > screenWidth || form.Location.Y + 3 > screenHeight)
            {
                // selectedLanguage chooses the prompt; any value other than the four codes tested
                // gets the last text.
                if (selectedLanguage == "en")
                    whatsNext = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    whatsNext = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    whatsNext = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    whatsNext = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    whatsNext = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                // Answering No leaves the form as it is and skips every later step, including the
                // size and MinimumSize changes.
                if (System.Windows.Forms.MessageBox.Show(this, text: whatsNext, caption: GetMessageTitle(whatsNext), buttons: MessageBoxButtons.YesNo, icon: MessageBoxIcon.Question) == DialogResult.No)
                    return;
                // On Yes the form goes to (3, 3) and the fitting steps below still run.
                form.Location = new Point(3, 3);
            }

            // Moves the form left until its right edge fits. Example: screenWidth 1920, width 800,
            // X 1500 gives X 1120. A form wider than the screens gets X = 3.
            if (form.Location.X + form.Width > screenWidth)
            {
                var x = screenWidth - form.Width;
                if (x < 3)
                    x = 3;
                form.Location = new Point(x, form.Location.Y);
            }

            // Same rule vertically against the primary screen's height, with Y never set below 3.
            if (form.Location.Y + form.Height > screenHeight)
            {
                var y = screenHeight - form.Height;
                if (y < 3)
                    y = 3;
                form.Location = new Point(form.Location.X, y);
            }

            // A negative X can come from a window placed on a monitor to the left of the primary
            // one, and is kept; only a position left of all screens is moved to
            // X = 3 here.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new Point(3, form.Location.Y);

            // A Y above the top of the virtual screen is moved to 3.
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new Point(form.Location.X, 3);

            // Shrinks an over-wide form to screenWidth - 6, which leaves 3 pixels on each side,
            // but never below MinimumSize.Width. Example: 1920 gives 1914.
            if (form.Width > screenWidth)
            {
                var maximumWidth = screenWidth - 6;
                if (maximumWidth < form.MinimumSize.Width)
                    maximumWidth = form.MinimumSize.Width;
                form.Size = new Size(new Point(maximumWidth, form.Height));
            }

            // Same rule for height against screenHeight.
            if (form.Height > screenHeight)
            {
                var maximumHeight = screenHeight - 6;
                if (maximumHeight < form.MinimumSize.Height)
                    maximumHeight = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, maximumHeight));
            }

            // autoScaleRatioX/Y are form fields. Scaling runs only when at least one of them is
            // above 1, and it raises MinimumSize while leaving the current Size alone.
            if (autoScaleRatioX > 1d || autoScaleRatioY > 1d)
            {
                // A form whose minimum and maximum sizes are equal in both dimensions is
                // fixed-size and keeps its MinimumSize.
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                    return;

                // Only part of the ratio above 1 is applied. Example: autoScaleRatioX 1.5 with
                // ratioX 0.25 gives 1.125, so a minimum width of 400 becomes 450.
                var doubleX = (autoScaleRatioX - 1d) * ratioX + 1d;
                var doubleY = (autoScaleRatioY - 1d) * ratioY + 1d;
                var x = form.MinimumSize.Width;
                var y = form.MinimumSize.Height;
                // A dimension whose minimum equals its maximum keeps its minimum. Otherwise the
                // scaled value is capped at MaximumSize, but only when a maximum is set, since 0
                // means none.
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    x = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * doubleX);
                    if (x > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width > 0)
                            x = form.MaximumSize.Width;
                    }
                }

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    y = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * doubleY);
                    if (y > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                            y = form.MaximumSize.Height;
                    }
                }

                form.MinimumSize = new Size(x, y);
            }
        }

        /// <summary>
        /// Default weights apply a quarter of the horizontal scaling and half of the vertical
        /// scaling.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25d, 0.5d);
        }

        /// <summary>
        /// Returns a mod-11 check character for the digits of number, weighted from the rightmost
        /// digit. Example with default weights: "1234" gives 4*2 + 3*3 + 2*4 + 1*5 = 30, and 30 mod
        /// 11 = 8, so the result is 11 - 8 = "3".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Only digits take part, through OnlyKeepNumbersInString. A number with no digits
            // returns an empty string.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
                return "";

            // Doubles the weight string until it is at least as long as number, so that every
            // digit has a weight.
            if (multipliers.Length > 0)
            {
                // Repeats the weight string until it covers every digit. Example: "21" with a
                // 5-digit number becomes "2121" and then "21212121"; the extra weights go unused.
                for (var n = 0; multipliers.Length < number.Length; n++)
                    multipliers = multipliers + multipliers;
            }

            int i;
            // decimalArray holds the digits in reverse order, so "1234" becomes [4, 3, 2, 1] and
            // index n pairs with weight n.
            var decimalArray = new int[number.Length];
            for (i = 0; i < decimalArray.Length; i++)
                decimalArray[i] = 0;
            var loopTo2 = (short)(number.Length - 1);
            for (short n = 0; n <= loopTo2; n++)
                decimalArray[n] = Convert.ToInt32(number.Substring(number.Length - n - 1, 1));
            short j = 2;
            i = 0;
            // With no weight string, the weights run 2, 3, 4, 5, 6, 7 and then start again at 2,
            // beginning with the rightmost digit.
            if (multipliers == "")
            {
                var loopTo3 = (short)(decimalArray.Length - 1);
                for (short n = 0; n <= loopTo3; n++)
                {
                    i = decimalArray[n] * j + i;
                    j = (short)(j + 1);
                    if (j > 7)
                        j = 2;
                }
            }
            else
            {
                var loopTo4 = (short)(decimalArray.Length - 1);
                // Weight n is the n-th character of the weight string, read from the left.
                for (short n = 0; n <= loopTo4; n++)
                    i = Convert.ToInt32(multipliers.Substring(n, 1)) * decimalArray[n] + i;
            }

            // number2 is the fraction of i / 11. A near-zero fraction means the remainder is 0, so
            // the check digit is "0".
            var number3 = Convert.ToDouble(i) / 11d;
            var number2 = number3 - Convert.ToDouble(i / 11);
            if (number2 < 1E-3d && number2 > -1E-3d)
                return "0";
            // Fraction times 11 gives the remainder, and 11 minus it gives the check value.
            // Convert.ToInt16 rounds to the nearest whole number, which absorbs floating error
            // such as 2.9999.
            number2 = 11d - number2 * 11d;
            // A check value of 10 has no single digit, so charX is returned instead.
            if (Convert.ToInt16(number2) == 10)
                return charX;
            return Convert.ToInt16(number2).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// With max 0 and no negative min, the four-argument version only filters characters and
        /// does no clamping.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only the digits, plus a leading '-' when allowNegative is set or min is negative.
        /// When a max or a negative min is given, the result is parsed and clamped to min..max.
        /// Text that cannot be parsed, such as an empty string, becomes 0 and is then clamped.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            var saveIsTrue = true;

            string character;
            bool saveIsNegative;
            // A '-' is allowed whenever the range reaches below zero, even if allowNegative is
            // false.
            if (min < 0L || allowNegative)
                saveIsNegative = true;
            else
                saveIsNegative = false;
            // Trimming first lets a '-' that follows spaces still sit at index 0. Example: " -5"
            // gives "-5".
            @string = @string.Trim();
            var tempString = "";
            short n = 0;
            if (@string.Length > 0)
            {
                var loopTo = (short)(@string.Length - 1);
                for (n = 0; n <= loopTo; n++)
                {
                    character = @string.Substring(n, 1);
                    // A '-' is kept only at index 0 of the trimmed text. Example: "12-3" gives
                    // "123", and "a-5" gives "5".
                    if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || character == "-" && saveIsNegative == saveIsTrue && n == 0)
                        tempString = tempString + character;
                }
            }

            // max 0 together with min 0 means no range. With max 0 and a negative min, positive
            // values clamp to 0.
            if (max > 0L || min < 0L)
            {
                long number = 0L;
                try
                {
                    // Convert.ToInt64 throws on "" or a lone "-" and on values beyond the long
                    // range. The exception is ignored, so number stays 0 and is then clamped.
                    number = Convert.ToInt64(tempString);
                }
                catch (Exception ex)
                {
                }

                // Example: "abc1500" with max 999 gives "999", and with min 5 an empty input gives
                // "5".
                if (number > max)
                    number = max;
                else if (number < min)
                    number = min;
                tempString = number.ToString();
            }

            return tempString;
        }

        /// <summary>
        /// With allowNegative the range is symmetric. Example: max 100 clamps "-250" to "-100".
        /// Otherwise the range is 0..max.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            var saveIsTrue = true;

            if (allowNegative == saveIsTrue)
                return GetIntFromString(@string, true, max, -max);
            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        /// <summary>
        /// max 0 makes the three-argument version filter characters only, with no parsing or
        /// clamping.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0d);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false, 0d);
        }

        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            var saveIsTrue = true;

            @string = @string.Trim();
            string character;
            var tempString = "";
            double number;
            short n;
            double minimumValue;
            string versuchString;
            // Only the first ',' or '.' is kept. Example: "1.234,56" gives "1.23456".
            var oneComma = false;
            n = 0;
            var loopTo = (short)(@string.Length - 1);
            for (n = 0; n <= loopTo; n++)
            {
                character = @string.Substring(n, 1);
                if (character != "0" && character != "1" && character != "2" && character != "3" && character != "4" && character != "5" && character != "6" && character != "7" && character != "8" && character != "9")
                {
                    // A '-' passes only at index 0 and only when allowNegative is true; any other
                    // character is dropped.
                    if (character != "-" || allowNegative != saveIsTrue || n != 0)
                    {
                        if ((character == "," || character == ".") && !oneComma)
                        {
                            tempString = tempString + character;
                            oneComma = true;
                        }

                        continue;
                    }
                }

                tempString = tempString + character;
            }

            // A non-zero max turns on parsing, clamping and reformatting; max 0 returns the
            // filtered text as it is.
            if (max != 0d)
            {
                var usTestZahl = 12.34d;
                versuchString = usTestZahl.ToString();
                if (versuchString.Contains(","))
                    tempString = tempString.Replace(".", ",");
                else if (versuchString.Contains("."))
                    tempString = tempString.Replace(",", ".");
                number = 0d;
                try
                {
                    // Text that cannot be parsed, such as "" or "-", leaves number at 0.
                    number = Convert.ToDouble(tempString);
                }
                catch (Exception ex)
                {
                }

                if (number > max)
                    number = max;
                // With allowNegative the lower limit is -max; otherwise negative values are raised
                // to 0.
                if (allowNegative == saveIsTrue)
                {
                    minimumValue = -max;
                    if (number < minimumValue)
                        number = minimumValue;
                }
                else if (allowNegative == false && number < 0d)
                    number = 0d;
                // The result is formatted in the current culture, so its decimal separator can
                // differ from the input's.
                tempString = number.ToString();
            }

            return tempString;
        }

        /// <summary>
        /// Short strings must parse as a positive long. Strings of 12 or more characters are
        /// checked in 10-character chunks instead, and a positive value is not required there.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            short n;

            // Each chunk must parse as a long. The zero padding lets the last Substring read a
            // full 10 characters. Example: 25 characters give 3 chunks, and the last one is 5 real
            // characters plus 5 zeros.
            if (@string.Length >= 12)
            {
                var maxLoops = (short)(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                var loopTo = (short)(maxLoops - 1);
                for (n = 0; n <= loopTo; n++)
                {
                    string tempString = @string.Substring(n * 10, 10);
                    try
                    {
                        Convert.ToInt64(tempString);
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }

                return true;
            }
            else
            {
                try
                {
                    // "0", "", negative numbers and text that cannot be parsed all give false.
                    return Convert.ToInt64(@string) > 0L;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        // RemoveSelectedItems
        // -----------------------------------------
        // Removes the seleceted items from a listview 
        private void RemoveSelectedItems(ListView listView)
        {
            // -----------------------------------
            // Remove any selected items
            // -----------------------------------
            var saveSelected = true;

            // i ends up as the lowest removed index. It starts at the last index, so when nothing
            // is selected the last item gets selected.
            var i = listView.Items.Count - 1;
            // Walks from the end so RemoveAt does not shift the items still to be checked.
            var j = listView.Items.Count - 1;
            if (j > -1)
            {
                do
                {
                    if (listView.Items[j].Selected == saveSelected)
                    {
                        if (j >= i)
                            i = i;
                        else
                            i = j;

                        // Remove
                        listView.Items.RemoveAt(j);
                    }

                    j = j - 1;
                }
                while (j > -1);
            }

            // Selects the item that moved into the lowest removed slot, or the last item if that
            // slot is now past the end. Example: 5 items with 1 and 3 selected leave 3 items, and
            // index 1 is selected.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < i)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[i].Selected = true;
                }

                // Gives the ListView focus so the new selection shows.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text of the platform name, then "major.minor.revision.build", then a Windows
        /// name for the known version combinations. Any PlatformID not listed is reported as
        /// "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            var saveReport = "";
            var os = Environment.OSVersion;
            var pid = os.Platform;

            switch (pid)
            {
                case PlatformID.Win32NT:
                    {
                        saveReport = "Win32NT";
                        break;
                    }

                case PlatformID.Win32S:
                    {
                        saveReport = "Win32S";
                        break;
                    }

                case PlatformID.Win32Windows:
                    {
                        saveReport = "Win32Windows";
                        break;
                    }

                default:
                    {
                        saveReport = "WinCE";
                        break;
                    }
            }

            var version = os.Version;
            if (version != null)
            {
                // The version parts are cast to short before they are compared and printed.
                var saveBuild = (short)version.Build;
                var saveMajor = (short)version.Major;
                var saveMinor = (short)version.Minor;
                // The revision printed comes from the OS version and is kept as int.
                int saveRevision = version.Revision;

                // The revision is printed before the build. Example: 10.0, revision 0, build 19045
                // gives "Win32NT 10.0.0.19045 (Windows 10)".
                saveReport = saveReport + " " + saveMajor + "." + saveMinor + "." + saveRevision + "." + saveBuild;
                // Combinations not matched below get no name suffix, such as 5.1 with a build
                // other than 2600.
                if (saveMajor == 4)
                {
                    if (saveMinor == 1)
                    {
                        saveReport = saveReport + " (WinNT)";
                    }
                    else if (saveMinor == 10)
                    {
                        saveReport = saveReport + " (Windows 98)";
                    }
                    else if (saveMinor == 90)
                    {
                        saveReport = saveReport + " (Windows Me)";
                    }
                }
                else if (saveMajor == 5)
                {
                    if (saveMinor == 0)
                    {
                        saveReport = saveReport + " (Windows 2000)";
                    }
                    else if (saveMinor == 1)
                    {
                        if (saveBuild == 2600)
                        {
                            saveReport = saveReport + " (Windows XP)";
                        }
                    }
                    else if (saveMinor == 2)
                    {
                        if (saveBuild == 3790)
                        {
                            saveReport = saveReport + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (saveMajor == 6)
                {
                    if (saveMinor == 0)
                    {
                        if (saveBuild == 6000)
                        {
                            saveReport = saveReport + " (Vista / Win2008Server)";
                        }
                    }
                    else if (saveMinor == 1)
                    {
                        if (saveBuild >= 7600)
                        {
                            saveReport = saveReport + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (saveMinor == 2)
                    {
                        saveReport = saveReport + " (Windows 8 / Win2012Server)";
                    }
                    else if (saveMinor == 3)
                    {
                        saveReport = saveReport + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (saveMajor == 10)
                {
                    saveReport = saveReport + " (Windows 10)";
                }
            }

            return saveReport;
        }

        /// <summary>
        /// Returns the first host address that looks like a dotted IPv4 address, or an empty
        /// string.
        /// </summary>
        private string GetInformationIpAddress()
        {
            var hostName = "";
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                // The failure is logged with the current time, and an empty result is returned.
                var currentDateTime = DateTime.Now;
                SaveErrorLogEntry(currentDateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            var saveHostEntry = Dns.GetHostEntry(hostName);
            // IP always comes in array, because a cumputer can have several adapters.
            {
                var loopTo = (short)(saveHostEntry.AddressList.Length - 1);
                for (short i = 0; i <= loopTo; i++)
                {
                    var ipAddressString = saveHostEntry.AddressList[i].ToString();
                    // Finding the loopback text at any position ends the search with an empty
                    // string, even if later addresses would match.
                    if (ipAddressString == "127.0.0.1")
                        return "";
                    // Dots become spaces so CountWords and GetWords can split the address into
                    // parts.
                    var words = ipAddressString.Replace(".", " ");
                    if (CountWords(words) == 4)
                    {
                        var wordArray = GetWords(words);
                        if (wordArray[0].Length < 4)
                        {
                            if (wordArray[1].Length < 4)
                            {
                                if (wordArray[2].Length < 4)
                                {
                                    if (wordArray[3].Length < 4)
                                    {
                                        try
                                        {
                                            // Each of the four parts must be shorter than 4
                                            // characters and parse as Int16 below 1000. A parse
                                            // failure goes to the catch, and the next address is
                                            // tried.
                                            if (Convert.ToInt16(wordArray[0]) < 1000 && Convert.ToInt16(wordArray[1]) < 1000 && Convert.ToInt16(wordArray[2]) < 1000 && Convert.ToInt16(wordArray[3]) < 1000)
                                            {
                                                return ipAddressString;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// null gives an empty string. Otherwise quote characters are replaced by ´ and braces by
        /// parentheses, and the text is cut to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
                return "";
            // Fix Sql Injection, however not mising bank account numbers
            text = text.Replace("'", "´");
            // Curved line up, Right
            text = text.Replace("'", "´");
            // Braces are swapped for parentheses.
            text = text.Replace("{", "(");
            // No curved tag, seen in certain versioins of Word
            text = text.Replace("}", ")");
            // No curved tag, seen in certain versioins of Word
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);
            // Example: "abc" with maxLength 2 returns "ab".
            return text;
        }

        private string ProperSqlString(string text)
        {
            // The very large cap means the text is in effect never cut.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Prices amount * price for one billing period, with discount as a percent. When
        /// billIntervallDays is below 1, billIntervall counts twelfths of a year; otherwise the
        /// days count as parts of a 366-day year.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Turns the percent into a factor. Example: 15 gives 0.85.
            discount = (100d - discount) / 100d;
            double price2;
            if (billIntervallDays < 1d)
                price2 = amount * billIntervall * price * discount / 12d;
            else
                price2 = amount * billIntervallDays * price * discount / 366d;

            // Convert.ToInt64 rounds to the nearest whole cent, with ties going to the even cent.
            // Example: amount 2, 30 days, price 100, no discount gives 6000 / 366 = 16.393, which
            // becomes 16.39.
            return Convert.ToDouble(Convert.ToInt64(price2 * 100d)) / 100d;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: price 100 at 25% VAT gives 125. No rounding is applied.
            return (vat + 100d) * price / 100d;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Reverses CalculatePriceInclVat, so 125 at 25% gives 100. No rounding is applied.
            return 100d / (vat + 100d) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // VAT amount rounded to cents. Example: 99.99 at 25% gives 24.9975, which becomes 25.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100d * 100d)) / 100d;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: price 19.99, amount 3, discount 10 gives 53.973, which becomes 53.97.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100d - discount) / 100d) * 100d)) / 100d;
        }

        /// <summary>
        /// Returns a new array of oldArray.Length + increase items, with the old items copied first
        /// and the new slots set to "" rather than null. increase must not be negative, because the
        /// copy loop writes every old index into the new array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i, j;
            var oldCount = oldArray.Length;
            var returnArray = new string[oldCount + increase];
            var loopTo = oldArray.Length - 1;
            for (j = 0; j <= loopTo; j++)
                returnArray[j] = oldArray[j];
            i = oldArray.Length;
            if (i < returnArray.Length)
            {
                do
                {
                    returnArray[i] = "";
                    i = i + 1;
                }
                while (i < returnArray.Length);
            }

            return returnArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern as IncreaseStringArray. The padding 0 equals the default value
        /// of a new int array.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int i, j;
            var oldCount = oldArray.Length;
            var returnArray = new int[oldCount + increase];
            var loopTo = oldArray.Length - 1;
            for (j = 0; j <= loopTo; j++)
                returnArray[j] = oldArray[j];
            i = oldArray.Length;
            if (i < returnArray.Length)
            {
                do
                {
                    returnArray[i] = 0;
                    i = i + 1;
                }
                while (i < returnArray.Length);
            }

            return returnArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern for short arrays, padded with 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int i, j;
            var oldCount = oldArray.Length;
            var returnArray = new short[oldCount + increase];
            var loopTo = oldArray.Length - 1;
            for (j = 0; j <= loopTo; j++)
                returnArray[j] = oldArray[j];
            i = oldArray.Length;
            if (i < returnArray.Length)
            {
                do
                {
                    returnArray[i] = 0;
                    i = i + 1;
                }
                while (i < returnArray.Length);
            }

            return returnArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern for long arrays, padded with 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int i, j;
            var oldCount = oldArray.Length;
            var returnArray = new long[oldCount + increase];
            var loopTo = oldArray.Length - 1;
            for (j = 0; j <= loopTo; j++)
                returnArray[j] = oldArray[j];
            i = oldArray.Length;
            if (i < returnArray.Length)
            {
                do
                {
                    returnArray[i] = 0L;
                    i = i + 1;
                }
                while (i < returnArray.Length);
            }

            return returnArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern for bool arrays, padded with false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i, j;
            var oldCount = oldArray.Length;
            var returnArray = new bool[oldCount + increase];
            var loopTo = oldArray.Length - 1;
            for (j = 0; j <= loopTo; j++)
                returnArray[j] = oldArray[j];
            i = oldArray.Length;
            if (i < returnArray.Length)
            {
                do
                {
                    returnArray[i] = false;
                    i = i + 1;
                }
                while (i < returnArray.Length);
            }

            return returnArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern, but each new slot holds the current time instead of
        /// DateTime.MinValue.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i, j;
            var oldCount = oldArray.Length;
            var returnArray = new DateTime[oldCount + increase];
            var loopTo = oldArray.Length - 1;
            for (j = 0; j <= loopTo; j++)
                returnArray[j] = oldArray[j];
            i = oldArray.Length;
            if (i < returnArray.Length)
            {
                do
                {
                    // The clock is read once per slot, so the new slots can differ by a few ticks.
                    var currentDate = DateTime.Now;
                    returnArray[i] = currentDate;
                    i = i + 1;
                }
                while (i < returnArray.Length);
            }

            return returnArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern for double arrays, padded with 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i, j;
            var oldCount = oldArray.Length;
            var returnArray = new double[oldCount + increase];
            var loopTo = oldArray.Length - 1;
            for (j = 0; j <= loopTo; j++)
                returnArray[j] = oldArray[j];
            i = oldArray.Length;
            if (i < returnArray.Length)
            {
                do
                {
                    returnArray[i] = 0d;
                    i = i + 1;
                }
                while (i < returnArray.Length);
            }

            return returnArray;
        }

        /// <summary>
        /// Without cancellation it returns a far end date, length * 100 months ahead. With
        /// cancellation it adds whole agreement periods until the end reaches the notice end,
        /// cancelDate plus cancelTime months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
                return agreementStart.AddMonths(length * 100);
            int x;
            var endDate = agreementStart.AddMonths(length);
            var cancelEnd = cancelDate.AddMonths(cancelTime);
            {
                // Pass x sets the end to start + (x + 2) periods while the notice end is still
                // later, so the periods grow one at a time. Example: length 12 with a notice end
                // at month 20 gives month 24. An equal end is not extended, and at most 1000
                // periods are reached.
                for (x = 0; x < 999; x++)
                {
                    if (cancelEnd > endDate)
                        endDate = agreementStart.AddMonths(length * (x + 2));
                }
            }

            return endDate;
        }

        /// <summary>
        /// Shows a text chosen by selectedLanguage, with strStandard_Message as the caption. Any
        /// value other than the four codes tested gets the last text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string whatsNext;
            if (selectedLanguage == "en")
                whatsNext = "The user has no permission.";
            else if (selectedLanguage == "no")
                whatsNext = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                whatsNext = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                whatsNext = "Käyttäjälle puuttuu lupa.";
            else
                whatsNext = "Användaren saknar behörighet.";
            System.Windows.Forms.MessageBox.Show(whatsNext, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Text without a dot is returned as it is. Otherwise the part before any '@' is split on
        /// its dots, and pieces longer than 4 characters with no ':', '/' or ',' are joined with
        /// spaces. Example: "aaaaa.bb.cccccc" gives "aaaaa cccccc".
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            short i;
            string stringReturn;
            var saveReturn = address;
            if (!address.Contains("."))
                return address;
            address = address.Replace(".", " ");
            for (i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    // The '@' and everything after it are dropped.
                    address = address.Substring(0, i);
                    break;
                }
            }

            // Text that starts with '@' leaves nothing, so the original text is returned.
            if (string.IsNullOrEmpty(address.Trim()))
                return saveReturn;
            var words = GetWords(address, " ");
            stringReturn = "";
            if (words.Length > 0)
            {
                var loopTo1 = (short)(words.Length - 1);
                for (i = 0; i <= loopTo1; i++)
                {
                    if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
                    {
                        if (stringReturn != "")
                            stringReturn = stringReturn + " ";
                        stringReturn = stringReturn + words[i];
                    }
                }
            }

            // When no piece survives the filter, the original text is returned.
            if (stringReturn == "")
                return saveReturn;

            return stringReturn;
        }

        /// <summary>
        /// Appends three strings (the date text in the current culture, the internal message and
        /// the exception message) to ErrorLog.bin. BinaryWriter puts a length prefix before each
        /// one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            var saveAttempts = 0;
            FileStream FileOut = null;
            // Tries up to maxSaveAttempts times and sleeps timeBetweenSaveLoad milliseconds after
            // each failure. It returns true at the first success, and returns false at once when
            // maxSaveAttempts is 0 or less.
            while (saveAttempts < maxSaveAttempts)
            {
                try
                {
                    // binDirectory is joined directly to the file name, so it must end with a path
                    // separator.
                    FileOut = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    var BinaryOut = new BinaryWriter(FileOut);
                    BinaryOut.Write(dateTime.ToString());
                    BinaryOut.Write(internalError);
                    BinaryOut.Write(exceptionError);
                    FileOut.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Closes the stream before retrying so the next attempt can open the file
                        // again. FileOut may still be null, and that error is ignored.
                        FileOut.Close();
                    }
                    catch (Exception ex2)
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }

                saveAttempts = saveAttempts + 1;
            }

            try
            {
                FileOut.Close();
            }
            catch (Exception ex3)
            {
            }

            return false;
        }

        /// <summary>
        /// Shows the wait cursor over this form; call ProcessStop afterwards to restore it.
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
        /// Returns the rounding difference: the price including VAT, as formatted by
        /// ConvertToPrice, minus the formatted VAT and the formatted price excluding VAT. Example:
        /// if the three formatted values are 125.00, 24.99 and 100.00, the result is 0.01001.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            var saveIsTrue = true;

            var delimiter = "";
            var getRoundoffValue = 111.11d;
            var usTestZahl = Convert.ToString(1.2d);
            if (usTestZahl.Contains(",") == saveIsTrue)
                delimiter = ",";
            if (usTestZahl.Contains(".") == saveIsTrue)
                delimiter = ".";
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", delimiter).Replace(".", delimiter));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", delimiter).Replace(".", delimiter));
            getRoundoffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", delimiter).Replace(".", delimiter)) - dblVat - dblPriceExcl;
            // Moves a non-zero result 0.00001 further from zero; an exact zero is left as it is.
            if (getRoundoffValue > 0d)
                getRoundoffValue = getRoundoffValue + 1E-5d;
            else if (getRoundoffValue < 0d)
                getRoundoffValue = getRoundoffValue - 1E-5d;
            return getRoundoffValue;
        }


        /// <summary>
        /// Checks each byte of the ASCII-encoded text against the ranges and single values below.
        /// It returns false at the first byte that matches none of them, and true for an empty
        /// string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            var saveIsTrue = true;

            var asciiBytes = Encoding.ASCII.GetBytes(@string);
            for (var x = 0; x < asciiBytes.Length; x++)
            {
                var character = asciiBytes[x];
                if (character == 46 || character > 64 && character < 91 || character > 96 && character < 123 || character > 47 && character < 58 || character == 33 || character > 34 && character < 40)
                    continue;

                switch (character)
                {
                    case 42:
                    case 43:
                    case 45:
                    case 47:
                    case 61:
                    case 63:
                    case 140:
                    case 142:
                    case 156:
                    case 158:
                    case 159:
                        continue;

                    // Byte 64 is accepted only when email is true.
                    case 64:
                        {
                            if (email != saveIsTrue)
                                return false;
                            continue;
                        }
                }

                if (character > 93 && character < 97 || character > 122 && character < 127 || character >= 192)
                    continue;

                return false;
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // With no flag given, the text is checked as an email address, so byte 64 is allowed.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the arrow step by value range: below 20 the step is 1, below 200 it is 10, and so
        /// on up to 10000 below 200000. Example: value 350 gives a step of 100. At 200000 or above,
        /// Increment is left unchanged.
        /// </summary>
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            const int NumericUpDownFirstMaximumNumber = 20;

            const int NumericUpDownFirstIncrease = 1;

            const int NumericUpDownSecondMaximumNumber = 200;

            const int NumericUpDownSecondIncrease = 10;

            const int NumericUpDownThirdMaximumNumber = 2000;

            const int NumericUpDownThirdIncrease = 100;

            const int NumericUpDownFourthMaximumNumber = 20000;

            const int NumericUpDownFourthIncrease = 1000;

            const int NumericUpDownFifthMaximumNumber = 200000;

            const int NumericUpDownFifthIncrease = 10000;
            decimal FifthIncrease, FourthIncrease, ThirdIncrease, SecondIncrease, FirstIncrease;
            if (numericUpDown.Value < NumericUpDownFirstMaximumNumber)
            {
                FirstIncrease = NumericUpDownFirstIncrease;
                numericUpDown.Increment = FirstIncrease;
            }
            else if (numericUpDown.Value < NumericUpDownSecondMaximumNumber)
            {
                SecondIncrease = NumericUpDownSecondIncrease;
                numericUpDown.Increment = SecondIncrease;
            }
            else if (numericUpDown.Value < NumericUpDownThirdMaximumNumber)
            {
                ThirdIncrease = NumericUpDownThirdIncrease;
                numericUpDown.Increment = ThirdIncrease;
            }
            else if (numericUpDown.Value < NumericUpDownFourthMaximumNumber)
            {
                FourthIncrease = NumericUpDownFourthIncrease;
                numericUpDown.Increment = FourthIncrease;
            }
            else if (numericUpDown.Value < NumericUpDownFifthMaximumNumber)
            {
                FifthIncrease = NumericUpDownFifthIncrease;
                numericUpDown.Increment = FifthIncrease;
            }
        }

        private void ValidateLabelChange(System.Windows.Forms.Label label)
        {
            // colorChangedText marks the label as edited.
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
        {
            // Only the drop-down calendar colors change; the picker's own text box keeps its
            // colors.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and removes every leading zero. Example: "0042" gives "42", and "000"
        /// gives "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int i;
            var stringLength = @string.Length;
            i = 0;
            if (stringLength > 0)
            {
                while (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    i = i + 1;
                    // The counter stops the loop after at most as many removals as the trimmed
                    // text has characters.
                    if (i >= stringLength)
                        break;
                }
            }

            return @string;
        }

    }
}
