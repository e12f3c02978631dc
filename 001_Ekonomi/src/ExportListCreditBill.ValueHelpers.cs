/*
 * Helper routines for the form, most of which work on their own. They keep a form inside the
 * screens' working area and scale its minimum size, and compute a modulus-11 check digit. They
 * filter typed text into integer or decimal strings with clamping, validate long digit strings,
 * and remove selected ListView rows. They describe the OS and the local IPv4 address, and prepare
 * text for SQL. They do price, VAT and agreement arithmetic, grow typed arrays, and append error
 * records to a binary log with retries. Short overloads forward to the fullest version with
 * defaults, and several methods read form members such as selectedLanguage, binDirectory and
 * colorChangedText.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListCreditBill : Form
    {
        /// <summary>
        /// Keeps a form reachable on screen, then raises its minimum size by part of the auto-scale
        /// ratio. The order matters: position is fixed first, then size, then MinimumSize.
        /// Returning early on a No answer skips every later step.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            bool @true = true;
            int maxScreenWidth;
            // 700 is used only if no screen reports itself as primary; otherwise the primary
            // working-area height replaces it.
            int maxScreenHeight = 700;
            maxScreenWidth = 0;
            foreach (System.Windows.Forms.Screen screen1 in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen1.Primary == @true)
                    maxScreenHeight = screen1.WorkingArea.Height;

                // Widths of all screens are added up, so the usable width is treated as one strip
                // of screens side by side, while height comes only from the primary screen.
                maxScreenWidth = screen1.WorkingArea.Width + maxScreenWidth;
            }

            // A 3-pixel margin is used: with a total width of 1920, a form at X 1918 gives 1921 >
            // 1920 and counts as outside.
            if (maxScreenWidth < form.Location.X + 3 || maxScreenHeight < form.Location.Y + 3)
            {
                string message;

                if (selectedLanguage == "en")
                    message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

                // GetMessageTitle builds the caption from the message; answering No leaves the
                // form exactly as it was, including its minimum size.
                if (System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    return;

                form.Location = new System.Drawing.Point(3, 3);
            }
            // Pulls the right edge back inside the width. Example: width 1920, form 800 wide at X
            // 1500 gives 2300 > 1920, so X becomes 1120; a form wider than the screens gets X 3
            // through Math.Max.
            if ((form.Width + form.Location.X) > maxScreenWidth)
                form.Location = new System.Drawing.Point(System.Math.Max(maxScreenWidth - form.Width, 3), form.Location.Y);
            if ((form.Height + form.Location.Y) > maxScreenHeight)
                form.Location = new System.Drawing.Point(form.Location.X, System.Math.Max(maxScreenHeight - form.Height, 3));

            // VirtualScreen.Left can be negative with screens left of the primary, so only
            // positions beyond the whole virtual desktop are reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new System.Drawing.Point(3, form.Location.Y);

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new System.Drawing.Point(form.Location.X, 3);


            // A form still wider than all screens is cut to the total minus 6 (3 pixels each
            // side), but never below its MinimumSize width.
            if (form.Width > maxScreenWidth)
            {
                maxScreenWidth = maxScreenWidth - 6;
                if (maxScreenWidth < (form.MinimumSize.Width))
                    maxScreenWidth = form.MinimumSize.Width;
                // It is limited to no less than the form's minimum width.
                form.Size = new System.Drawing.Size(new System.Drawing.Point(maxScreenWidth, form.Height));
            }
            // Same rule for height, using the primary working-area height minus 6 and the
            // MinimumSize height as the floor.
            if (form.Height > maxScreenHeight)
            {
                maxScreenHeight = maxScreenHeight - 6;
                if (maxScreenHeight < form.MinimumSize.Height)
                    maxScreenHeight = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, maxScreenHeight));
            }

            // Scaling runs only when either auto-scale ratio is above 1; ratios of 1 or less leave
            // MinimumSize untouched.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // A form whose minimum and maximum sizes are equal in both directions is
                // fixed-size and is skipped.
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only the part of the ratio above 1 is applied, weighted by ratioX/ratioY.
                    // Example: autoScaleRatioX 1.5 with ratioX 0.25 gives ratio1 = 0.5 * 0.25 + 1
                    // = 1.125, so a minimum width of 400 becomes 450.
                    double ratio2 = (autoScaleRatioY - 1) * ratioY + 1;
                    double ratio1 = (autoScaleRatioX - 1) * ratioX + 1;
                    int minWidth = form.MinimumSize.Width;
                    int minHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * ratio1);
                        if (minWidth > form.MaximumSize.Width)
                        {
                            // In WinForms a MaximumSize dimension of 0 means no maximum, so the
                            // cap is applied only when the maximum is positive.
                            if (form.MaximumSize.Width > 0)
                                minWidth = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * ratio2);
                        if (minHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                                minHeight = form.MaximumSize.Height;
                        }
                    }
                    form.MinimumSize = new System.Drawing.Size(minWidth, minHeight);
                }
            }
        }

        /// <summary>
        /// Default weights: a quarter of the horizontal scale excess and half of the vertical one.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        // private functions and sub's
        private string GetMod11 (string number, string multipliers, string charX)
        {
            // Both inputs are reduced to their digits through OnlyKeepNumbersInString; a number
            // with no digits gives an empty string. Digits are weighted from the right, summed,
            // and the check digit is 11 minus the sum modulo 11, with 0 for an exact multiple and
            // charX when the result is 10.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
                return "";

            // ------------------------
            // Expand the multipliers
            // ------------------------
            if (multipliers.Length > 0)
            {
                int localShort1 = 0;
                // A multiplier string shorter than the number is repeated by doubling. Example:
                // "21" against a five-digit number becomes "2121", then "21212121".
                if (multipliers.Length < number.Length)
                {
                    do
                    {
                        // Each pass doubles the string, so it grows geometrically. The loop ends
                        // once the multipliers cover at least every digit of the number.
                        multipliers = multipliers + multipliers;
                        ++localShort1;
                    } while (multipliers.Length < number.Length);
                }
            }

            // ------------------------
            // Calculate
            // ------------------------
            int[] numbersArray = new int [number.Length];
            int localShort2 = 0;
            int numbersArrayLength = numbersArray.Length;
            if (0 < numbersArrayLength)
            {
                do
                {
                    numbersArray[localShort2] = 0;
                    ++localShort2;
                } while (localShort2 < numbersArrayLength);
            }
            short localShort3 = 0;
            if (0 < number.Length)
            {
                do
                {
                    // Digits are stored reversed, so index 0 holds the rightmost digit. Example:
                    // "1234" gives [4, 3, 2, 1].
                    numbersArray[(int)localShort3] = System.Convert.ToInt32(number.Substring(number.Length - localShort3 - 1, 1));
                    localShort3 = (short) (localShort3 + 1);
                } while (localShort3 < number.Length);
            }
            short multiplierInt = 2;
            int total = 0;
            // Without multipliers the weights cycle 2, 3, 4, 5, 6, 7, 2, … from the rightmost
            // digit. Example: "1234" gives 4*2 + 3*3 + 2*4 + 1*5 = 30.
            if (multipliers == "")
            {
                short localShort = 0;
                int num2 = numbersArray.Length;
                if (0 < num2)
                {
                    do
                    {
                        total = numbersArray[(int)localShort] * multiplierInt + total;
                        multiplierInt = (short) (multiplierInt + 1);
                        multiplierInt = System.Convert.ToInt16(multiplierInt <= 7 ? System.Convert.ToInt32(multiplierInt) : 2);
                        localShort = (short) (localShort + 1);
                    } while (localShort < num2);
                }
            }
            else
            {
                short localShort = 0;
                if (0 < numbersArray.Length)
                {
                    do
                    {
                        // Multiplier digit i weights reversed digit i, so the first multiplier
                        // digit applies to the rightmost digit of the number.
                        total = System.Convert.ToInt32(multipliers.Substring((int)localShort, 1)) * numbersArray[(int)localShort] + total;
                        localShort = (short) (localShort + 1);
                    } while (localShort < numbersArray.Length);
                }
            }
            // Takes the fractional part of total / 11. For 30: 2.7272… minus the integer quotient
            // 2 gives 0.7272….
            double remainder = System.Convert.ToDouble(total) / 11.0 - 0.0;
            remainder = remainder - System.Convert.ToDouble(total / 11);

            // A fraction near zero means the sum is divisible by 11, giving check digit "0".
            if (remainder < 0.001 && remainder > -0.001)
                return "0";

            // 11 - 0.7272… * 11 = 11 - 8 = 3. Convert.ToInt16 rounds to the nearest whole number,
            // which absorbs the floating-point error, so "1234" yields "3".
            remainder = (11.0 - remainder * 11.0) - 0.0;
            if (System.Convert.ToInt16(remainder) == 10)
                return charX;
            else
                return System.Convert.ToInt16(remainder).ToString();

        }

        // private functions and sub's
        private string GetMod11 (string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        private string GetIntFromString(string @string, bool allowNegative)
        {
            // Passing max 0 goes through the three-argument overload, where min also becomes 0, so
            // no clamping happens and only filtering remains.
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps the digits of the trimmed text plus a leading minus. Then, if max is positive or
        /// min is negative, it parses and clamps the result into [min, max]. Example: "  -12a3 "
        /// with negatives allowed gives "-123".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool @true = true;
            string contentString;
            long maxMin;
            short localShort1;
            string returnString;
            bool localBoolean;
            // A negative min allows a minus sign even when allowNegative is false.
            if (min < 0 || allowNegative)
                localBoolean = (true);
            else
                localBoolean = (false);

            @string = @string.Trim();
            returnString = "";
            localShort1 = 0;
            if (0 < @string.Length)
            {
                do
                {
                    contentString = @string.Substring((int)localShort1, 1);
                    // A minus sign is kept only as the first character and only when
                    // allowNegative is set or min is negative.
                    if (contentString == "0" || contentString == "1" || contentString == "2" || contentString == "3" || contentString == "4" || contentString == "5" || contentString == "6" || contentString == "7" || contentString == "8" || contentString == "9" || (contentString == "-" && localBoolean == @true && (localShort1 == 0)))
                        returnString = returnString + contentString;

                    localShort1 = (short) (localShort1 + 1);
                } while (localShort1 < @string.Length);
            }

            // Text that cannot be parsed, such as "", "-" or digits too long for a long, stays 0
            // before it is clamped.
            if (max > 0 || min < 0)
            {
                maxMin = 0;
                try
                {
                    maxMin = System.Convert.ToInt64(returnString);
                }
                catch (System.Exception)
                {
                }
                // The checks are exclusive: a value above max is set to max and is not compared
                // against min.
                if (maxMin > max)
                    maxMin = max;
                else
                {
                    if (maxMin < min)
                        maxMin = min;
                }

                returnString = maxMin.ToString();
            }

            return returnString;
        }

        /// <summary>
        /// With negatives allowed the range is symmetric. Example: max 100 gives [-100, 100];
        /// otherwise it is [0, max].
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool @true = true;
            if (allowNegative == @true)
                return GetIntFromString(@string, allowNegative, max, -1 * max);
            else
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
        /// Keeps the digits, a minus sign only at position 0 when allowed, and only the first ","
        /// or "." as the decimal separator. Any later separators are dropped.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool @true = true;
            double value;
            double maxMinValue;
            string contentString;
            string returnString = "";
            short localShort;
            string localString;
            object objTest;
            @string = @string.Trim();

            bool decimalExists = false;
            localShort = 0;
            if (0 < @string.Length)
            {
                do
                {
                    contentString = @string.Substring((int)localShort, 1);
                    if (contentString == "0" || contentString == "1" || contentString == "2" || contentString == "3" || contentString == "4" || contentString == "5" || contentString == "6" || contentString == "7" || contentString == "8" || contentString == "9")
                        returnString = returnString + contentString;
                    else
                    {
                        if ((contentString == "-" && allowNegative == @true && (localShort == 0)))
                            returnString = returnString + contentString;
                        else if ((contentString == "," || contentString == ".") && decimalExists == false)
                        {
                            returnString = returnString + contentString;
                            decimalExists = true;
                        }
                    }

                    localShort = (short) (localShort + 1);
                } while (localShort < @string.Length);
            }

            // With max 0 the filtered text is returned as typed, with its separator unchanged and
            // not parsed.
            if (max == (0.0))
                return returnString;

            objTest = 12.34;
            localString = objTest.ToString();
            if (localString.Contains(","))
                returnString = returnString.Replace(".", ",");
            else
            {
                if (localString.Contains("."))
                    returnString = returnString.Replace(",", ".");
            }

            maxMinValue = 0.0;
            // A parse failure, such as an empty string or a lone "-", leaves 0.0 before clamping.
            try
            {
                maxMinValue = System.Convert.ToDouble(returnString);
            }
            catch (System.Exception)
            {
            }
            // Clamped to max, then to -max when negatives are allowed, or to 0 otherwise. Example:
            // max 10, input "12.5" gives 10.
            if (maxMinValue > max)
                maxMinValue = max;

            if (allowNegative == @true)
            {
                value = -max;
                if (maxMinValue < value)
                    maxMinValue = value;
            }
            else
            {
                if ((!(allowNegative)) && maxMinValue < 0)
                    maxMinValue = 0;
            }

            value = maxMinValue;
            // The result is reformatted in the current culture, so the separator and digits may
            // differ from the input.
            returnString = value.ToString();
            return returnString;
        }

        /// <summary>
        /// Strings shorter than 12 characters must parse as a long greater than 0. Longer strings
        /// only need every 10-character chunk to parse, and their overall value or sign is not
        /// checked.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                bool boolUpdate;
                try
                {
                    if (System.Convert.ToInt64(@string) > 0)
                        boolUpdate = (true);
                    else
                        boolUpdate = (false);
                }
                catch (System.Exception)
                {
                    return false;
                }
                return boolUpdate;
            }

            short i;
            // Chunk count is Length / 10 + 1. Example: 25 characters give 3 chunks covering
            // positions 0–29.
            short arraySize = System.Convert.ToInt16((@string.Length / 10 + 1));
            // The chunks reach at most 10 characters past the end, so the 21 appended zeros keep
            // every Substring in range.
            @string = @string + "000000000000000000000";
            for (i = 0; i < arraySize; i++)
            {
                string smallInt = @string.Substring(i * 10, 10);
                try
                {
                    System.Convert.ToInt64(smallInt);
                }
                catch (System.Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes every selected row, then selects the row that moved into the lowest removed
        /// position, or the last row if that position is past the end.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool @true = true;

            int listViewCount = listView.Items.Count;
            // Starts at the last index, so when nothing was selected the last remaining row gets
            // selected.
            int selectedIndex = listViewCount - 1;
            int localInt;

            // Walking backwards means RemoveAt never shifts a row that has not yet been visited.
            localInt = listView.Items.Count - 1;
            if (localInt > -1)
            {
                do
                {
                    if (listView.Items[localInt].Selected == @true)
                    {
                        // Keeps the lowest removed index. Example: five rows with rows 1 and 3
                        // selected leave three rows, and the one now at index 1 is selected.
                        selectedIndex = localInt >= selectedIndex ? selectedIndex : localInt;
                        listView.Items.RemoveAt(localInt);
                    }

                    localInt = localInt - 1;
                } while (localInt > -1);
            }

            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < selectedIndex)
                    listView.Items[listView.Items.Count - 1].Selected = true;
                else
                    listView.Items[selectedIndex].Selected = true;

                // Gives the ListView focus so that the new selection is visible.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds "Platform Major.Minor.Revision.Build" from Environment.OSVersion. Revision comes
        /// before Build in this string. A Windows name is appended for recognised major/minor pairs
        /// and build numbers.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string os;
            short systemMinorInt;
            short systemMajorInt;
            short int32;
            System.Version version1;

            System.OperatingSystem os1 = System.Environment.OSVersion;
            switch (os1.Platform)
            {
                case System.PlatformID.Win32NT:
                    os = "Win32NT";
                    break;
                case System.PlatformID.Win32S:
                    os = "Win32S";
                    break;
                case System.PlatformID.Win32Windows:
                    os = "Win32Windows";
                    break;
                // Any platform other than the three Win32 values is labelled "WinCE".
                default:
                    os = "WinCE";
                    break;
            }

            version1 = os1.Version;
            if (version1 != null)
            {
                // Build, Major and Minor are held as short values and are compared as such below.
                int32 = (short)version1.Build;
                systemMajorInt = (short)version1.Major;
                systemMinorInt = (short)version1.Minor;
                int int123 = version1.Revision;
                string[] itemArray = new string[9];
                itemArray[0] = os;
                itemArray[1] = " ";
                short systemMajorInt1 = systemMajorInt;
                itemArray[2] = systemMajorInt1.ToString();
                itemArray[3] = ".";
                short systemMinorInt1 = systemMinorInt;
                itemArray[4] = systemMinorInt1.ToString();
                itemArray[5] = ".";
                int int123_1 = int123;
                itemArray[6] = int123_1.ToString();
                itemArray[7] = ".";
                short int32_1 = int32;
                itemArray[8] = int32_1.ToString();
                os = string.Concat(itemArray);
                // Pairs with no match in these checks, such as 5.1 with a build other than 2600,
                // keep the version string without a name. Example: 6.1 with build 7601 gets the
                // Windows 7 label.
                if (systemMajorInt == 4)
                {
                    if (systemMinorInt == 1)
                        os = os + " (WinNT)";
                    else if (systemMinorInt == 10)
                        os = os + " (Windows 98)";
                    else if (systemMinorInt == 90)
                        os = os + " (Windows Me)";
                }
                else if (systemMajorInt == 5)
                {
                    if (systemMinorInt == 0)
                        os = os + " (Windows 2000)";
                    else if (systemMinorInt == 1)
                    {
                        if (int32 == 2600)
                            os = os + " (Windows XP)";
                    }
                    else if (systemMinorInt == 2)
                        if (int32 == 3790)
                            os = os + " (Windows XP 64-bit)";
                }
                else if (systemMajorInt == 6)
                {
                    if (systemMinorInt == 0)
                    {
                        if (int32 == 6000)
                            os = os + " (Vista / Win2008Server)";
                    }
                    else if (systemMinorInt == 1)
                    {
                        // Windows 7 is tested against the OS build number.
                        if (int32 >= 7600)
                            os = os + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (systemMinorInt == 2)
                        os = os + " (Windows 8 / Win2012Server)";
                    else if (systemMinorInt == 3)
                        os = os + " (Windows 8.1 / Win2012Server R2)";
                }
                else if (systemMajorInt == 10)
                    os = os + " (Windows 10)";
            }

            return os;
        }

        /// <summary>
        /// Returns the first resolved address of this host that has IPv4 form, or an empty string.
        /// A failure to read the host name is logged through SaveErrorLogEntry.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (System.Exception exception1)
            {
                SaveErrorLogEntry(System.DateTime.Now, "Exception on System::Net::Dns::GetHostName()", exception1.Message);
                return "";
            }


            var hostEntry = System.Net.Dns.GetHostEntry(hostName);
            for (short localShort = 0; localShort < hostEntry.AddressList.Length; localShort = (short) (localShort + 1))
            {
                string stringIp = hostEntry.AddressList[(int)localShort].ToString();
                // Reaching the loopback address ends the search with an empty string, even if
                // later addresses would match.
                if (stringIp == "127.0.0.1")
                    return "";

                string[] fourWords;

                string stringSplit = stringIp.Replace(".", " ");
                // Dots become spaces, and the address must split into exactly four words through
                // CountWords and GetWords.
                if (CountWords(stringSplit) == 4)
                {
                    fourWords = new string[4];
                    fourWords = GetWords(stringSplit);
                    if (fourWords[0].Length < 4 && fourWords[1].Length < 4 && fourWords[2].Length < 4 && fourWords[3].Length < 4)
                    {
                        try
                        {
                            // Each part must be under four characters and parse as a short below
                            // 1000. A parse failure is swallowed and the loop moves to the next
                            // address.
                            if (System.Convert.ToInt16(fourWords[0]) < 1000 && System.Convert.ToInt16(fourWords[1]) < 1000 && System.Convert.ToInt16(fourWords[2]) < 1000 && System.Convert.ToInt16(fourWords[3]) < 1000)
                                return stringIp;
                        }
                        catch (System.Exception)
                        {
                            ;
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Replaces quote characters and curly braces with look-alikes, then cuts the result to
        /// maxLength; a null text gives an empty string.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == (string) null)
                return "";

            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            // The replacements swap one character for one character, so truncating afterwards
            // still gives at most maxLength characters.
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }

        private string ProperSqlString(string text)
        {
            // 999999999 acts as an unlimited length.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Treats price as a yearly amount. It is split by months out of 12 when billIntervallDays
        /// is below 1, or else by days out of 366, after the percentage discount. The result is
        /// rounded to cents.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = ((100.0 - discount) / 100.0);
            double subtotal;
            if (billIntervallDays < 1)
                subtotal = (((amount * billIntervall) * price * discount) / 12);
            else
                subtotal = (((amount * billIntervallDays) * price * discount) / 366.0);
            // Convert.ToInt64 rounds to the nearest whole number, with ties to even. Example: 30
            // days at 1200 with 10% discount gives 88.5245… → 8852 → 88.52.
            return System.Convert.ToDouble(System.Convert.ToInt64(subtotal * 100)) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Adds VAT given as a percent, unrounded. Example: 100 at 25 gives 125.
            return ((vat + 100.0) * price / 100.0);
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Inverse of CalculatePriceInclVat, unrounded. Example: 125 at 25 gives 100.
            return ((100.0 / (vat + 100)) * priceIncl);
        }

        private double CalculateVat(double price, double vat)
        {
            // VAT amount rounded to cents. Example: 99.99 at 25 gives 24.9975 → 2499.75 → 25.00.
            return System.Convert.ToDouble(System.Convert.ToInt64(((price * vat) / 100.00) * 100.0)) / 100.0;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Line total after a percentage discount, rounded to cents. Example: 49.90 × 3 at 10%
            // gives 134.73.
            return System.Convert.ToDouble(System.Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100.0)) / 100.0;
        }

        /// <summary>
        /// Returns a copy that is larger by increase, with new slots set to "". Increase must not
        /// be negative, or the copy loop runs past the smaller new array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int oldSize = oldArray.Length;
            string[] newArray = new string[oldSize + increase];

            int localInt;
            for (localInt = 0; localInt < oldSize; localInt++)
                newArray[localInt] = oldArray[localInt];

            for (localInt = oldArray.Length; localInt < newArray.Length; localInt++)
                newArray[localInt] = "";

            return newArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int oldSize = oldArray.Length;
            int[] newArray = new int[oldSize + increase];

            int localInt;
            for (localInt = 0; localInt < oldSize; localInt++)
                newArray[localInt] = oldArray[localInt];

            for (localInt = oldArray.Length; localInt < newArray.Length; localInt++)
                newArray[localInt] = 0;

            return newArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern, for short arrays padded with 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int oldSize = oldArray.Length;
            short[] newArray = new short[oldSize + increase];

            int localInt;
            for (localInt = 0; localInt < oldSize; localInt++)
                newArray[localInt] = oldArray[localInt];

            for (localInt = oldArray.Length; localInt < newArray.Length; localInt++)
                newArray[localInt] = 0;

            return newArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern, for long arrays padded with 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int oldSize = oldArray.Length;
            long[] newArray = new long[oldSize + increase];

            int localInt;
            for (localInt = 0; localInt < oldSize; localInt++)
                newArray[localInt] = oldArray[localInt];

            for (localInt = oldArray.Length; localInt < newArray.Length; localInt++)
                newArray[localInt] = 0;

            return newArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int oldSize = oldArray.Length;
            bool[] newArray = new bool[oldSize + increase];

            int localInt;
            for (localInt = 0; localInt < oldSize; localInt++)
                newArray[localInt] = oldArray[localInt];

            for (localInt = oldArray.Length; localInt < newArray.Length; localInt++)
                newArray[localInt] = false;

            return newArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern; each new slot reads DateTime.Now separately, so padded values
        /// can differ slightly.
        /// </summary>
        private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase)
        {
            int oldSize = oldArray.Length;
            System.DateTime[] newArray = new System.DateTime[oldSize + increase];

            int localInt;
            for (localInt = 0; localInt < oldSize; localInt++)
                newArray[localInt] = oldArray[localInt];

            for (localInt = oldArray.Length; localInt < newArray.Length; localInt++)
                newArray[localInt] = System.DateTime.Now;

            return newArray;
        }

        /// <summary>
        /// Same copy-and-pad pattern, for double arrays padded with 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int oldSize = oldArray.Length;
            double[] newArray = new double[oldSize + increase];

            int localInt;
            for (localInt = 0; localInt < oldSize; localInt++)
                newArray[localInt] = oldArray[localInt];

            for (localInt = oldArray.Length; localInt < newArray.Length; localInt++)
                newArray[localInt] = 0;

            return newArray;
        }

        /// <summary>
        /// Computes the end of an agreement that renews every length months. A canceled agreement
        /// ends at the first renewal boundary that is not before cancelDate plus cancelTime months.
        /// </summary>
        private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime)
        {
            // An agreement that is not canceled gets an end 100 periods after its start.
            if (canceled == false)
                return agreementStart.AddMonths(length*100);

            short i;
            System.DateTime agreementEndDate = agreementStart.AddMonths(length);

            // Check if canceled
            System.DateTime cancelDateTime;
            cancelDateTime = cancelDate.AddMonths(cancelTime);
            // Each pass moves the end one more period out while the effective cancellation is
            // later. Example: length 12 with cancellation effective 30 months after start moves
            // the end from 12 to 24 to 36 months; the search stops after 999 passes.
            for (i = 0; i < 999; i++)
            {
                if (cancelDateTime > agreementEndDate)
                    agreementEndDate = agreementStart.AddMonths(length * (i + 2));
            }

            return agreementEndDate;
        }

        private void NoUserAccessMessage()
        {
            string message;

            // Language codes other than en, no, de and fi fall through to the last text.
            if (selectedLanguage == "en")
                message = "The user has no permission.";
            else if (selectedLanguage == "no")
                message = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                message = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                message = "Käyttäjälle puuttuu lupa.";
            else
                message = "Användaren saknar behörighet.";

            // The caption comes from strStandard_Message, and the box has only an OK button.
            System.Windows.Forms.MessageBox.Show(message, strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Shortens a dotted internet-style string to its words longer than four characters. Cuts
        /// at the first "@", and returns the input unchanged when it has no dot or when nothing is
        /// left.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            short i;
            string returnAddress;
            string[] splitted;

            string originalAddress = address;
            if (!address.Contains("."))
                return address;

            // Dots become spaces so that the text splits into words.
            address = address.Replace(".", " ");

            // Only save the information before '@'
            if (address != null)
            {
                for (i = 0; i < address.Length; i++)
                {
                    if (address.Substring((int)i, 1) == "@")
                    {
                        address = address.Substring(0, (int)i);
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(address.Trim()))
                return originalAddress;

            // Words containing ":", "/" or "," are dropped as well. Example: "alpha.be.gamma"
            // gives "alpha gamma".
            splitted = GetWords(address, " ");

            returnAddress = "";
            for (i = 0; i < splitted.Length; i++)
            {
                if (splitted[(int)i].Length > 4 && !splitted[(int)i].Contains(":") && !splitted[(int)i].Contains("/") && !splitted[(int)i].Contains(","))
                {
                    if (!string.IsNullOrEmpty(returnAddress))
                        returnAddress = returnAddress + " ";

                    returnAddress = returnAddress + splitted[(int)i];
                }
            }

            if (string.IsNullOrEmpty(returnAddress))
                return originalAddress;

            return returnAddress;
        }

        /// <summary>
        /// Appends one record of three length-prefixed strings (date text, internal message,
        /// exception message) to ErrorLog.bin under binDirectory. Returns true on the first
        /// success, retrying up to maxSaveAttempts times with timeBetweenSaveLoad milliseconds
        /// between attempts.
        /// </summary>
        private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.BinaryWriter aWriter;
            FileStream fs1 = null;

            int attempts = 0;
            while (attempts < maxSaveAttempts)
            {

                try
                {
                    fs1 = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    aWriter = new System.IO.BinaryWriter(fs1);

                    aWriter.Write(dateTime.ToString());
                    aWriter.Write(internalError);
                    aWriter.Write(exceptionError);
                    fs1.Close();
                    return true;
                }
                catch (System.Exception)
                {
                    try
                    {
                        // fs1 is null when opening the file failed, so this Close can throw; the
                        // empty catch absorbs that.
                        fs1.Close();
                    }
                    catch (System.Exception) { }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                attempts++;
            }
            // After the last failed attempt the stream is closed once more and false is returned,
            // so callers must handle a record that was not written.
            try
            {
                fs1.Close();
            }
            catch (System.Exception) { }
            return false;
        }

        public void ProcessStart()
        {
            // Pair with ProcessStop, since the wait cursor stays until ProcessStop resets it.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Returns the price including VAT minus the VAT and the price excluding VAT, after each is
        /// passed through ConvertToPrice. Non-zero differences are moved 0.00001 further from zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool @true = true;
            string splitChar = "";
            double returnValue;

            // Formatting 1.2 reveals the current culture's decimal separator; if both checks could
            // match, the second would win.
            object objTest = 1.2;
            if (objTest.ToString().Contains(",") == @true)
                splitChar = ",";
            if (objTest.ToString().Contains(".") == @true)
                splitChar = ".";

            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", splitChar).Replace(".", splitChar));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", splitChar).Replace(".", splitChar));
            returnValue = (System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", splitChar).Replace(".", splitChar)) - dblVat - dblPriceExcl);

            // Example: converted values 125.00, 25.00 and 99.99 give 0.01, returned as 0.01001.
            if (returnValue > 0)
                returnValue = returnValue + 0.00001;
            else if (returnValue < 0)
                returnValue = returnValue - 0.00001;

            return returnValue;
        }

        /// <summary>
        /// Returns false at the first byte of the ASCII encoding that is outside the listed codes
        /// and ranges. An empty string returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte localByte;

            byte[] tempAr = System.Text.Encoding.ASCII.GetBytes(@string);
            int strLen = tempAr.Length;
            int i;
            for (i = 0; i < strLen; i++)
            {
                localByte = tempAr[i];
                // Code 64 is accepted only when email is true; every other accepted code is
                // independent of that flag.
                if (localByte == 46 || (localByte >= 65 && localByte <= 90) || (localByte >= 97 && localByte <= 122) || (localByte >= 48 && localByte <= 57) || localByte == 33 || (localByte >= 35 && localByte <= 39) || localByte == 42 || localByte == 43 || localByte == 45 || localByte == 47 || localByte == 61 || localByte == 63 || (localByte == 64 && email == true) || (localByte >= 94 && localByte <= 96) || (localByte >= 123 && localByte <= 126) || localByte == 140 || localByte == 142 || localByte == 156 || localByte == 158 || localByte == 159 || localByte >= 192)
                {
                    ;
                }
                else
                    return false;
            }

            return true;
        }

        private bool CheckValidInternetCharacters(string @string)
        {
            // The default allows the email-only code.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the spinner step from the current value: below 20 the step is 1, below 200 it is
        /// 10, below 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000. At
        /// 200000 or more the step is left as it was. Example: 350 gives 100.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int int20 = 20;
            int int200 = 200;
            int int2000 = 2000;
            int int20000 = 20000;
            int int200000 = 200000;
            decimal smallIncr = 1;
            decimal mediumIncr = 10;
            decimal bigIncr = 100;
            decimal veryBigIncr = 1000;
            decimal veryVeryBigIncr = 10000;

            if (numericUpDown.Value < int20)
                numericUpDown.Increment = smallIncr;
            else
            {
                if (numericUpDown.Value < int200)
                    numericUpDown.Increment = mediumIncr;
                else
                {
                    if (numericUpDown.Value < int2000)
                        numericUpDown.Increment = bigIncr;
                    else
                    {
                        if (numericUpDown.Value < int20000)
                            numericUpDown.Increment = veryBigIncr;
                        else
                        {
                            if (numericUpDown.Value < int200000)
                                numericUpDown.Increment = veryVeryBigIncr;
                        }
                    }
                }
            }
        }

        private void ValidateLabelChange(Label label)
        {
            // Marks the label as changed using the form's colorChangedText.
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the drop-down calendar colours change, not the text shown in the closed
            // control.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text, then strips leading "0" characters one per pass. Example: "0012" gives
        /// "12" and "000" gives an empty string.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            int length;
            int test;

            @string = @string.Trim();
            length = @string.Length;
            // The pass count is capped at the trimmed length, which is enough to remove every
            // character if all are zeros.
            for (test = 0; test < length; test++)
            {
                if ((@string.Length > 0))
                {
                    if (@string.Substring(0, 1) == "0")
                    {
                        @string = @string.Substring(1, @string.Length - 1);

                        if (test >= length)
                            break;
                    }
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
