/*
 * Provides the form's shared helpers: window placement and minimum-size scaling, mod-11 check
 * characters, digit and decimal filtering of typed text, price and VAT arithmetic rounded to
 * cents, array growth, agreement end dates, and small UI and logging utilities. Most methods work
 * only on their arguments. The rest read form fields such as selectedLanguage, autoScaleRatioX,
 * autoScaleRatioY, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. Short
 * overloads fill in default arguments and forward to one full version, so behaviour changes belong
 * in that full version. GetInformationIpAddress records its failures through SaveErrorLogEntry,
 * which appends to ErrorLog.bin in binDirectory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class VerificationExport : Form
    {
        #pragma warning disable 0169, 0219, 0414

        #region "Allmänn funktion"

            /// <summary>
            /// Pulls the form back onto the desktop and then enlarges its minimum size for display
            /// scaling. The horizontal limit is the summed working-area width of all screens, while
            /// the vertical limit is only the primary screen's working-area height. With two
            /// 1920-wide screens the horizontal limit is 3840. ratioX and ratioY set how much of
            /// the auto-scale growth reaches the minimum size.
            /// </summary>
            private void CheckFormValues(Form form, double ratioX, double ratioY)
            {
                string message;
                Int32 maxWidth = 700, maxHeight = 700;
                Int32 screenWidth = 0;
                // If no screen is flagged primary, maxHeight keeps its default of 700.
                foreach (Screen screen in Screen.AllScreens)
                {
                    if (screen.Primary)
                    {
                        maxWidth = screen.WorkingArea.Width;
                        maxHeight = screen.WorkingArea.Height;
                    }
                    screenWidth += screen.WorkingArea.Width;
                }
                // The 3-pixel margin means a form whose left edge is at 3838 on a 3840-wide
                // desktop already counts as outside. Only the right and bottom bounds are tested
                // here; positions beyond the top or left are handled by the VirtualScreen checks
                // further down.
                if (screenWidth < (form.Location.X + 3)
                    || maxHeight < (form.Location.Y + 3))
                {
                    // The prompt text follows selectedLanguage. Any value other than the four
                    // listed falls through to the last text.
                    if (selectedLanguage == "en")
                    {
                        message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";

                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                    }
                    else
                    {
                        //sv
                        message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                    }
                    // Answering No returns at once, so none of the later position, size or
                    // minimum-size corrections run for this call.
                    if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                    form.Location = new Point(3, 3);
                }

                // Shifts the form left so its right edge meets the desktop limit, but never
                // further left than X = 3. For example, a width of 800 at X 3500 on a 3840 limit
                // moves to X 3040.
                if (form.Location.X + form.Width > screenWidth)
                {
                    int newX = (screenWidth - (form.Width));
                    newX = ((3 > (newX)) ? (3):(newX));
                    form.Location = new Point(newX, form.Location.Y);
                }
                // Same rule vertically, against the primary screen's height and again floored at
                // 3.
                if (form.Location.Y + form.Height > maxHeight)
                {
                    int newY = (maxHeight - (form.Height));
                    newY = ((3 > (newY)) ? (3):(newY));
                    form.Location = new Point(form.Location.X, newY);
                }
                // Compares against the virtual-screen origin, which can be negative when a monitor
                // sits left of or above the primary one. Only positions past that origin are reset
                // to 3.
                if (form.Location.X < SystemInformation.VirtualScreen.Left)
                {
                    form.Location = new Point(3, form.Location.Y);
                }
                if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                {
                    form.Location = new Point(form.Location.X, 3);
                }

                // A form wider than the desktop is shrunk to the limit minus 6, but never below
                // its MinimumSize, so it can still end up wider than the limit.
                if (form.Width > screenWidth)
                {
                    int newWidth = screenWidth - 6;
                    if (newWidth < form.MinimumSize.Width)
                    {
                        newWidth = form.MinimumSize.Width;
                    }
                    form.Size = new Size(newWidth, form.Height);
                }
                if (form.Height > maxHeight)
                {
                    int newHeight = maxHeight - 6;
                    if (newHeight < form.MinimumSize.Height)
                    {
                        newHeight = form.MinimumSize.Height;
                    }
                    form.Size = new Size(form.Width, newHeight);
                }

                // Minimum-size scaling runs only when the auto-scale ratio is above 1 in at least
                // one direction.
                if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
                {
                    if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                    {
                        //Do nothing, the size of the window has been deliberatly set this way
                    }
                    else
                    {
                        // Only part of the growth is applied: with autoScaleRatioX 1.5 and ratioX
                        // 0.25, modRatioX = 0.5 * 0.25 + 1 = 1.125.
                        double modRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                        double modRatioY = (autoScaleRatioY - 1) * ratioY + 1;

                        int newX = form.MinimumSize.Width;
                        int newY = form.MinimumSize.Height;

                        // An axis whose minimum equals its maximum is left as it is. Otherwise a
                        // minimum width of 400 becomes 450 at 1.125, capped at MaximumSize.Width
                        // unless that is 0, which in WinForms means no maximum.
                        if (form.MinimumSize.Width != form.MaximumSize.Width)
                        {
                            newX = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * modRatioX);
                            if (newX > form.MaximumSize.Width)
                                if (form.MaximumSize.Width > 0) newX = form.MaximumSize.Width;
                        }
                        if (form.MinimumSize.Height != form.MaximumSize.Height)
                        {
                            newY = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * modRatioY);
                            if (newY > form.MaximumSize.Height)
                                if (form.MaximumSize.Height > 0) newY = form.MaximumSize.Height;
                        }
                        // The new minimum is computed from the current MinimumSize, so calling
                        // this again on the same form compounds the growth.
                        form.MinimumSize = new Size(newX, newY);
                    }
                }
            }

            /// <summary>
            /// Default weights apply a quarter of the horizontal and half of the vertical
            /// auto-scale growth.
            /// </summary>
            private void CheckFormValues(Form form)
            {
                this.CheckFormValues(form, 0.25, 0.5);
            }

            /// <summary>
            /// Computes a modulus-11 check character. Digits are taken from the right, so the first
            /// multiplier, or the first default weight, applies to the last digit. The result is
            /// "0" when the weighted sum divides by 11 and charX when 11 minus the remainder is 10.
            /// Otherwise it is that difference as text, and an empty number gives "".
            /// </summary>
            private string GetMod11(string number, string multipliers, string charX)
            {
                multipliers = OnlyKeepNumbersInString(multipliers);
                number = OnlyKeepNumbersInString(number);
                if (string.IsNullOrEmpty(number))
                {
                    return "";
                }
                
                if(multipliers.Length > 0)
                {
                    // Doubles the multiplier string until it is at least as long as number, so
                    // that Substring(i3, 1) below stays in range. For 6 multipliers and 13 digits
                    // the loop runs 2 times and gives 24 characters.
                    for (int i = 0; multipliers.Length < number.Length; i++)
                    {
                        multipliers = multipliers + multipliers;
                    }
                }

                int[] numbers;
                int intSum;
                Int16 i2, i3, i4, i5, i6;
                double dblValue, modValue;

                numbers = new int[number.Length];

                for (int i = 0; i < numbers.Length; i++)
                {
                    numbers[i] = 0;
                }

                for (i5 = 0; i5 < number.Length; i5++)
                {
                    // numbers[0] holds the rightmost digit, so "123" becomes {3, 2, 1}.
                    numbers[i5] = Convert.ToInt32(number.Substring(number.Length - i5 - 1, 1));
                }

                i2 = 2;
                intSum = 0;

                // Without multipliers the weights cycle 2, 3, 4, 5, 6, 7 and back to 2. For "123"
                // the sum is 3*2 + 2*3 + 1*4 = 16.
                if (multipliers == "")
                {
                    for (i6 = 0; i6 < numbers.Length; i6++)
                    {
                        intSum = (numbers[i6] * i2) + intSum;
                        i2++;
                        if (i2 > 7) { i2 = 2; }
                    }
                }
                else
                {
                    // Multiplier i3 pairs with digit i3 counted from the right. The doubling above
                    // keeps this index inside the multiplier string.
                    for (i3 = 0; i3 < numbers.Length; i3++)
                    {
                        intSum = (Convert.ToInt32(multipliers.Substring(i3, 1)) * numbers[i3]) + intSum;
                    }
                }

                // The remainder is rebuilt from floating division, because intSum / 11 on the next
                // line is integer division. For 16 the fraction is 1.4545 - 1 = 0.4545.
                dblValue = Convert.ToDouble(intSum) / Convert.ToDouble(11);

                modValue = dblValue - Convert.ToDouble(intSum / 11);
                if ((modValue < 0.001) && (modValue > -0.001))
                {
                    return "0";
                }
                // For 16 this gives 11 - 0.4545 * 11 = 6, returned as "6". Convert.ToInt16 rounds
                // the small floating error back to a whole number. A remainder of 1 leaves 10,
                // which maps to charX.
                modValue = 11 - (modValue * 11);

                if ((Convert.ToInt16(modValue) == 10))
                {
                    return charX;
                }
                else
                {
                    return Convert.ToInt16(modValue).ToString();
                }
            }

            /// <summary>
            /// Uses "X" for the case where the check value is 10.
            /// </summary>
            private string GetMod11(string number, string multipliers)
            {
                return this.GetMod11(number, multipliers, "X");
            }

            /// <summary>
            /// Uses the cycling default weights 2 to 7 and "X" for the case where the check value
            /// is 10.
            /// </summary>
            private string GetMod11(string number)
            {
                return this.GetMod11(number, "", "X");
            }

            /// <summary>
            /// Passes max 0 to the three-argument form, which yields min 0 in both of its branches,
            /// so no clamping happens. For example, " -12a3" with allowNegative true returns
            /// "-123".
            /// </summary>
            private string GetIntFromString(string @string, bool allowNegative)
            {
                return this.GetIntFromString(@string, allowNegative, 0L);
            }

            /// <summary>
            /// Keeps digits only, with no sign and no clamping. Text with no digits yields an empty
            /// string.
            /// </summary>
            private string GetIntFromString(string @string)
            {
                return this.GetIntFromString(@string, false, 0, 0);
            }

            /// <summary>
            /// Keeps only the digits, plus a leading '-' when allowNegative is set or min is
            /// negative, and clamps the result to [min, max]. Clamping happens only when max &gt; 0
            /// or min &lt; 0. With both at zero, the digit string is returned as it is and may be
            /// empty.
            /// </summary>
            private string GetIntFromString(string @string, bool allowNegative, Int64 max, Int64 min)
            {
                string newString;
                Int16 i4;
                string @char;
                bool negIf0 = false;
                Int64 number;

                if (min < 0 || allowNegative)
                {
                    negIf0 = true;
                }

                // Trimming comes first so that a '-' preceded by spaces still sits at index 0 and
                // is kept. A '-' anywhere else is dropped.
                @string = @string.Trim();
                newString = "";
                for (i4 = 0; i4 < @string.Length; i4++)
                {
                    @char = @string.Substring(i4, 1);
                    if ((@char == "0") || (@char == "1") || (@char == "2") || (@char == "3") || (@char == "4") || (@char == "5") || (@char == "6") || (@char == "7") || (@char == "8") || (@char == "9")
                        || (@char == "-" && negIf0 == true && i4 == 0))
                    {
                        newString = newString + @char;
                    }
                }

                // Clamping step: "abc12-3" with max 100 and min 0 is filtered to "123" and then
                // clamped to "100".
                if (max > 0 || min < 0)
                {
                    number = 0;
                    // An empty result or a lone '-' fails to parse and is treated as 0 before
                    // clamping.
                    try
                    {
                        number = Convert.ToInt64(newString);
                    }
                    catch (Exception) { };
                    if (number > max)
                    {
                        number = max;
                    }
                    else if (number < min)
                    {
                        number = min;
                    }
                    newString = number.ToString();
                }

                return newString;
            }

            /// <summary>
            /// With allowNegative the range is symmetric, [-max, max]; otherwise it is [0, max]. A
            /// max of 0 turns clamping off in both cases.
            /// </summary>
            private string GetIntFromString(string @string, bool allowNegative, Int64 max)
            {
                if (allowNegative == true)
                {
                    return this.GetIntFromString(@string, true, max, -max);
                }
                else
                {
                    return this.GetIntFromString(@string, allowNegative, max, 0);
                }
            }

            /// <summary>
            /// With max 0 the full version only filters and neither normalises the separator nor
            /// clamps.
            /// </summary>
            private string GetDoubleFromString(string @string, bool allowNegative)
            {
                return this.GetDoubleFromString(@string, allowNegative, 0);
            }

            private string GetDoubleFromString(string @string)
            {
                return this.GetDoubleFromString(@string, false);
            }

            /// <summary>
            /// Keeps digits, a '-' only at index 0 of the trimmed text when allowNegative is set,
            /// and only the first ',' or '.'. Later separators are dropped, so "1.234,5" becomes
            /// "1.2345". With max 0 the filtered text is returned with its separator unchanged.
            /// </summary>
            private string GetDoubleFromString(string @string, bool allowNegative, double max)
            {
                string newString;
                Int16 i4;
                string @char;
                double number;
                string testDot;
                bool commaIncluded = false;


                @string = @string.Trim();
                newString = "";
                for (i4 = 0; i4 < @string.Length; i4++)
                {
                    @char = @string.Substring(i4, 1);
                    if ((@char == "0") || (@char == "1") || (@char == "2") || (@char == "3") || (@char == "4") || (@char == "5") || (@char == "6") || (@char == "7") || (@char == "8") || (@char == "9")
                        || (@char == "-" && allowNegative == true && i4 == 0))
                    {
                        newString = newString + @char;
                    }
                    else if (((@char == ",") || (@char == ".")) && !commaIncluded)
                    {
                        newString = newString + @char;
                        commaIncluded = true;
                    }
                }

                if (max != 0)
                {
                    testDot = (12.34).ToString();
                    if (testDot.Contains(","))
                    {
                        newString = newString.Replace(".", ",");
                    }
                    else if (testDot.Contains("."))
                    {
                        newString = newString.Replace(",", ".");
                    }
                    number = 0;
                    // Text that cannot be parsed, such as "" or "-", counts as 0.
                    try
                    {
                        number = Convert.ToDouble(newString);
                    }
                    catch (Exception) { };
                    // Clamps to [-max, max] with allowNegative, or else to [0, max]. The returned
                    // text is formatted with the current culture's separator.
                    if (number > max)
                    {
                        number = max;
                    }
                    if (allowNegative == true)
                    {
                        if (number < -max)
                        {
                            number = -max;
                        }
                    }
                    else
                    {
                        if (number < 0)
                        {
                            number = 0;
                        }
                    }
                    newString = number.ToString();
                }

                return newString;
            }

            /// <summary>
            /// Tells whether a string parses as whole-number text. Strings shorter than 12
            /// characters must parse as an Int64 greater than 0, so "0" and negative values return
            /// false.
            /// </summary>
            private bool CheckIntString(string @string)
            {
                byte b;
                Int16 n, times;
                bool result;
                string sub;

                if(@string.Length < 12)
                {
                    try
                    {
                        if (Convert.ToInt64(@string) > 0)
                        {
                            b = 1;
                        }
                        else
                        {
                            b = 0;
                        }
                    }
                    catch (Exception) { return false; }
                }
                else
                {
                    // Longer strings are checked in 10-character chunks: 25 characters give times
                    // = 3, covering positions 0 to 29. The appended zeros keep the last Substring
                    // in range, and each chunk must parse as an Int64.
                    times = (Int16)((@string.Length / 10) + 1);
                    @string = @string + "000000000000000000000";
                    for (n = 0; n < times; n++)
                    {
                        sub = @string.Substring((n * 10), 10);
                        try
                        {
                            Convert.ToInt64(sub);
                        }
                        catch (Exception) {
                            return false;
                        }
                    }
                    return true;
                }
                return (b != 0);
            }

            /// <summary>
            /// Removes every selected item and then selects one of the remaining items.
            /// </summary>
            private void RemoveSelectedItems(ListView listView)
            {
                int n, lastItemToClear;
                lastItemToClear = listView.Items.Count - 1;
                // Walks from the end so that RemoveAt does not shift the indices still to be
                // visited.
                for (n = listView.Items.Count-1; n > -1; n--)
                {
                    if (listView.Items[n].Selected == true)
                    {
                        int newInt;
                        // Because n only decreases, lastItemToClear ends as the lowest removed
                        // index. It stays at the original last index when nothing was selected.
                        if (n >= lastItemToClear)
                        {
                            newInt = lastItemToClear;
                        }
                        else
                        {
                            newInt = n;
                        }
                        lastItemToClear = newInt;
                        listView.Items.RemoveAt(n);
                    }
                }

                // Selects the item that moved into the first removed slot, or the new last item if
                // that slot is past the end. Five items with 1 and 3 selected leave three items,
                // and the one now at index 1 is selected. With nothing selected, the last item
                // becomes selected.
                if (listView.Items.Count >= 1)
                {
                    if ((listView.Items.Count - 1) < lastItemToClear)
                    {
                        listView.Items[listView.Items.Count - 1].Selected = true;
                    }
                    else
                    {
                        listView.Items[lastItemToClear].Selected = true;
                    }
                    listView.Select();
                }
            }

            /// <summary>
            /// Builds "Platform major.minor.revision.build" with a friendly name for known
            /// versions. The revision comes from the OS version. The Windows 7 check tests the
            /// build against 7600.
            /// </summary>
            private string GetInformationOsVersion()
            {
                // A friendly name is added only for the exact major, minor and build combinations
                // below. For example, 5.1 with a build other than 2600 gets no suffix.
                OperatingSystem os = System.Environment.OSVersion;
                string userString;
                short build, major, minor;
                int revis;
                string[] parts;

                // Any platform value not listed is reported as "WinCE".
                switch (os.Platform)
                {
                    case PlatformID.Win32NT: userString = "Win32NT"; break;
                    case PlatformID.Win32S: userString = "Win32S"; break;
                    case PlatformID.Win32Windows: userString = "Win32Windows"; break;
                    default: userString = "WinCE"; break;
                }
                Version v = os.Version;
                if (v != null)
                {
                    build = (Int16)v.Build;
                    major = (Int16)v.Major;
                    minor = (Int16)v.Minor;
                    revis = v.Revision;
                    parts = new string[9];
                    parts[0] = userString;
                    parts[1] = " ";
                    parts[2] = major.ToString();
                    parts[3] = ".";
                    parts[4] = minor.ToString();
                    parts[5] = ".";
                    parts[6] = revis.ToString();
                    parts[7] = ".";
                    parts[8] = build.ToString();
                    userString = string.Concat(parts);

                    // Every 10.x version gets the same suffix, whatever its minor or build.
                    if (major == 4)
                    {
                        if (minor == 1)
                        {
                            userString = userString + " (WinNT)";
                        }
                        else if (minor == 10)
                        {
                            userString = userString + " (Windows 98)";
                        }
                        else if (minor == 90)
                        {
                            userString = userString + " (Windows Me)";
                        }
                    }
                    else if (major == 5)
                    {
                        if (minor == 0)
                        {
                            userString = userString + " (Windows 2000)";
                        }
                        else if (minor == 1)
                        {
                            if (build == 2600)
                            {
                                userString = userString + " (Windows XP)";
                            }
                        }
                        else if (minor == 2 && build == 3790)
                        {
                            userString = userString + " (Windows XP 64-bit)";
                        }
                    }
                    else if (major == 6)
                    {
                        if (minor == 0)
                        {
                            if (build == 6000)
                            {
                                userString = userString + " (Vista / Win2008Server)";
                            }
                        }
                        else if (minor == 1)
                        {
                            if (build >= 7600)
                            {
                                userString = userString + " (Windows 7 / Win2008Server R2)";
                            }
                        }
                        else if (minor == 2)
                        {
                            userString = userString + " (Windows 8 / Win2012Server)";
                        }
                        else if (minor == 3)
                        {
                            userString = userString + " (Windows 8.1 / Win2012Server R2)";
                        }
                    }
                    else if (major == 10)
                    {
                        userString = userString + " (Windows 10)";
                    }
                }
                return userString;
            }

            /// <summary>
            /// Returns the first local address that looks like dotted four-part text, or an empty
            /// string. A host-name failure is logged through SaveErrorLogEntry and gives an empty
            /// string.
            /// </summary>
            private String GetInformationIpAddress()
            {
                String hostName = "";
                try
                {
                    hostName = System.Net.Dns.GetHostName();
                }
                catch (Exception exception)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                    return string.Empty;
                }
                System.Net.IPHostEntry myHost = System.Net.Dns.GetHostEntry(hostName);

                for (Int16 i = 0; i < myHost.AddressList.Length; i++)
                {
                    string dirtyAddress = myHost.AddressList[i].ToString();
                    if (dirtyAddress == "127.0.0.1")
                    {
                        return "";
                    }
                    string[] strArray;
                    // Dots are turned into spaces so that CountWords and GetWords can treat the
                    // parts as words.
                    String newDirtyAddress = dirtyAddress.Replace(".", " ");
                    if (this.CountWords(newDirtyAddress) == 4)
                    {
                        strArray = GetWords(newDirtyAddress);
                        // Each part must be at most three characters long and parse as an Int16
                        // below 1000. A part that fails to parse is caught here, and the next
                        // address is tried.
                        if (strArray[0].Length < 4 && strArray[1].Length < 4 && strArray[2].Length < 4 && strArray[3].Length < 4)
                        {
                            try
                            {
                                if (Convert.ToInt16(strArray[0]) < 1000 && Convert.ToInt16(strArray[1]) < 1000 && Convert.ToInt16(strArray[2]) < 1000 && Convert.ToInt16(strArray[3]) < 1000)
                                {
                                    String address = dirtyAddress;
                                    return address;
                                }
                            }
                            catch (Exception) { };
                        }
                    }
                }

                return "";
            }

            #pragma warning restore 0168

            /// <summary>
            /// Null gives an empty string. Otherwise quote characters become an acute accent,
            /// braces become parentheses, and the text is cut to maxLength characters. Each
            /// replacement swaps one character for one, so truncating after the replacements cuts
            /// at the same position as before.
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
                if (text.Length > maxLength)
                {
                    text = text.Substring(0, maxLength);
                }
                return text;
            }

            /// <summary>
            /// 999999999 works as no length limit for any realistic text.
            /// </summary>
            private string ProperSqlString(string text)
            {
                return ProperSqlString(text, 999999999);
            }

            /// <summary>
            /// Prices an agreement period and rounds it to cents. discount is a percentage turned
            /// into a factor, so 10 gives 0.9. With billIntervallDays below 1, billIntervall is a
            /// month count divided by 12; otherwise the day count is divided by 366. Price 100,
            /// amount 2, discount 10 and 3 months give 2*3*100*0.9/12 = 45.00. With 30 days instead
            /// the result is 5400/366 = 14.754..., rounded to 14.75.
            /// </summary>
            private Double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
            {
                double total;

                discount = (100 - discount) / 100;

                if (billIntervallDays < 1)
                    total = amount * billIntervall * price * discount / 12;
                else
                    total = amount * billIntervallDays * price * discount / 366;

                // Scaling by 100, converting to Int64 and dividing back rounds to two decimals.
                // Convert.ToInt64 rounds exact halves to the nearest even value.
                return Convert.ToDouble(Convert.ToInt64(total * 100)) / 100;
            }

            /// <summary>
            /// vat is a percentage, so a price of 100 at 25 gives 125. No rounding is applied.
            /// </summary>
            private Double CalculatePriceInclVat(double price, double vat)
            {
                return (vat + 100) * price / 100;
            }


            /// <summary>
            /// Inverse of CalculatePriceInclVat: 125 at 25 gives 100/125*125 = 100, also unrounded.
            /// </summary>
            private Double CalculatePriceExclVat(double priceIncl, double vat)
            {
                return (100 / (vat + 100)) * priceIncl;
            }

            /// <summary>
            /// Returns the VAT amount rounded to cents: 80 at 25 gives 20.00, and 19.99 at 12 gives
            /// 2.3988, rounded to 2.40.
            /// </summary>
            private Double CalculateVat(double price, double vat)
            {
                return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
            }

            /// <summary>
            /// Returns the line total after a percentage discount, rounded to cents: 19.99 * 3 at
            /// 10 gives 53.973, returned as 53.97.
            /// </summary>
            private Double CalculateServicePrice(double price, double amount, double discount)
            {
                return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
            }

            /// <summary>
            /// Returns a new array that is increase elements longer, copying the old items and
            /// filling the new tail with empty strings. The old array is not changed, so callers
            /// must keep the returned one. increase must be 0 or more, because the copy loop
            /// indexes the new array up to the old length.
            /// </summary>
            private String[] IncreaseStringArray(String[] oldArray, int increase)
            {
                int oldIncrease, n;
                String[] newStringArray;
                oldIncrease = oldArray.Length;
                newStringArray = new String[oldIncrease + increase];
                for (n = 0; n < oldArray.Length; n++)
                {
                    newStringArray[n] = oldArray[n];
                }
                for (n = oldArray.Length; n < newStringArray.Length; n++)
                {
                    newStringArray[n] = "";
                }
                return newStringArray;
            }

            /// <summary>
            /// Same growth for int arrays, with new slots set to 0.
            /// </summary>
            private int[] IncreaseInt32Array(int[] oldArray, int increase)
            {
                int oldIncrease, n;
                int[] newStringArray;
                oldIncrease = oldArray.Length;
                newStringArray = new int[oldIncrease + increase];
                for (n = 0; n < oldArray.Length; n++)
                {
                    newStringArray[n] = oldArray[n];
                }
                for (n = oldArray.Length; n < newStringArray.Length; n++)
                {
                    newStringArray[n] = 0;
                }
                return newStringArray;
            }

            /// <summary>
            /// Same growth for Int16 arrays, with new slots set to 0.
            /// </summary>
            private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
            {
                int oldIncrease, n;
                Int16[] newStringArray;
                oldIncrease = oldArray.Length;
                newStringArray = new Int16[oldIncrease + increase];
                for (n = 0; n < oldArray.Length; n++)
                {
                    newStringArray[n] = oldArray[n];
                }
                for (n = oldArray.Length; n < newStringArray.Length; n++)
                {
                    newStringArray[n] = 0;
                }
                return newStringArray;
            }

            /// <summary>
            /// Same growth for Int64 arrays, with new slots set to 0.
            /// </summary>
            private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
            {
                int oldIncrease, n;
                Int64[] newStringArray;
                oldIncrease = oldArray.Length;
                newStringArray = new Int64[oldIncrease + increase];
                for (n = 0; n < oldArray.Length; n++)
                {
                    newStringArray[n] = oldArray[n];
                }
                for (n = oldArray.Length; n < newStringArray.Length; n++)
                {
                    newStringArray[n] = 0;
                }
                return newStringArray;
            }

            /// <summary>
            /// Same growth for Boolean arrays, with new slots set to false.
            /// </summary>
            private Boolean[] IncreaseBooleanArray(Boolean[] oldArray, int increase)
            {
                int oldIncrease, n;
                Boolean[] newStringArray;
                oldIncrease = oldArray.Length;
                newStringArray = new Boolean[oldIncrease + increase];
                for (n = 0; n < oldArray.Length; n++)
                {
                    newStringArray[n] = oldArray[n];
                }
                for (n = oldArray.Length; n < newStringArray.Length; n++)
                {
                    newStringArray[n] = false;
                }
                return newStringArray;
            }

            /// <summary>
            /// Same growth for DateTime arrays. DateTime.Now is read once per new slot, so the
            /// filled values can differ by a few ticks.
            /// </summary>
            private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
            {
                int oldIncrease, n;
                DateTime[] newStringArray;
                oldIncrease = oldArray.Length;
                newStringArray = new DateTime[oldIncrease + increase];
                for (n = 0; n < oldArray.Length; n++)
                {
                    newStringArray[n] = oldArray[n];
                }
                for (n = oldArray.Length; n < newStringArray.Length; n++)
                {
                    newStringArray[n] = DateTime.Now;
                }
                return newStringArray;
            }

            /// <summary>
            /// Same growth for Double arrays, with new slots set to 0.
            /// </summary>
            private Double[] IncreaseDoubleArray(Double[] oldArray, int increase)
            {
                int oldIncrease, n;
                Double[] newStringArray;
                oldIncrease = oldArray.Length;
                newStringArray = new Double[oldIncrease + increase];
                for (n = 0; n < oldArray.Length; n++)
                {
                    newStringArray[n] = oldArray[n];
                }
                for (n = oldArray.Length; n < newStringArray.Length; n++)
                {
                    newStringArray[n] = 0;
                }
                return newStringArray;
            }

            /// <summary>
            /// Finds the agreement's end date. An agreement that is not canceled gets start plus
            /// length * 100 months as a distant end. A canceled one starts at one period and is
            /// extended period by period until it is no earlier than cancelDate plus cancelTime
            /// months.
            /// </summary>
            private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
            {
                short b = 0;
                DateTime end, cancel;

                //If not canceled return a date far in the future
                if (!canceled)
                {
                    end = agreementStart.AddMonths(length * 100);
                    return end;
                }

                end = agreementStart.AddMonths(length);
                cancel = cancelDate.AddMonths(cancelTime);

                // The loop always runs 999 times. While the notice date lies after end, end
                // becomes start plus (b + 2) periods, so each pass adds one period. With length 12
                // and the notice date at month 20, end goes from 12 to 24 and then stays.
                // Extension stops after 999 passes, and with length 0 end never moves.
                while(true) {
                    if (cancel > end)
                    {
                        end = agreementStart.AddMonths(length * (b + 2));
                    }
                    b++;
                    if (b >= 999)
                    {
                        break;
                    }
                }
                return end;
            }

            /// <summary>
            /// Shows the no-permission notice in the language chosen by selectedLanguage, with
            /// strStandard_Message as the caption. Any other language value gets the last text.
            /// </summary>
            private void NoUserAccessMessage()
            {
                string message;
                if (selectedLanguage == "en")
                {
                    message = "The user has no permission.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Brukeren mangler tillatelse.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Brugeren mangler tilladelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Käyttäjälle puuttuu lupa.";
                }
                else
                {
                    //sv
                    message = "Användaren saknar behörighet.";
                }
                MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }


            /// <summary>
            /// Reduces an address to its longer name parts. Text without a dot is returned
            /// unchanged. Dots become spaces, everything from the first '@' on is cut off, and only
            /// words longer than four characters with no ':', '/' or ',' are kept, joined by single
            /// spaces. "ab.cdefg.hi" gives "cdefg". If nothing is kept, or nothing comes before the
            /// '@', the original text is returned.
            /// </summary>
            private String GetStringFromInternetAddress(string address)
            {
                Int16 i, i2;
                String finalString;

                string[] parts;
                string str1 = address;

                if (!address.Contains("."))
                {
                    return address;
                }
                address = address.Replace(".", " ");
                for (i = 0; i < address.Length; i++)
                {
                    if ((address.Substring(i, 1) == "@"))
                    {
                        address = address.Substring(0, i);
                        break;
                    }
                }

                if (String.IsNullOrEmpty(address.Trim()))
                {
                    return str1;
                }

                finalString = "";
                parts = GetWords(address, " ");
                for (i2 = 0; i2 < parts.Length; i2++)
                {
                    if (parts[i2].Length > 4 && !parts[i2].Contains(":") && !parts[i2].Contains("/") && !parts[i2].Contains(","))
                    {
                        if (finalString != "")
                        {
                            finalString = finalString + " ";
                        }
                        finalString = finalString + parts[i2];
                    }
                }
                if (finalString == "")
                {
                    finalString = str1;
                }
                return finalString;
            }

            /// <summary>
            /// Appends one record of three strings, the date as text and then the two messages, to
            /// ErrorLog.bin in binDirectory, using BinaryWriter's length-prefixed string format.
            /// Each failed attempt closes the stream and waits timeBetweenSaveLoad before retrying,
            /// up to maxSaveAttempts times. Returns true on the first success and false when every
            /// attempt fails.
            /// </summary>
            private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
            {
                System.IO.BinaryWriter binWri;
                System.IO.FileStream srOut = null;

                int cou = 0;
                while (cou < maxSaveAttempts)
                {
                    try
                    {
                        srOut = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                        binWri = new System.IO.BinaryWriter(srOut);
                        binWri.Write(dateTime.ToString());
                        binWri.Write(internalError);
                        binWri.Write(exceptionError);

                        srOut.Close();
                        return true;

                    }
                    catch (Exception)
                    {
                        try
                        {
                            // srOut may still be null if opening the file failed. The resulting
                            // exception is caught here.
                            srOut.Close();
                        }
                        catch (Exception) { };
                        System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                    }
                    cou++;
                }
                try
                {
                    srOut.Close();
                }
                catch (Exception) { };
                return false;
            }

            /// <summary>
            /// Shows the wait cursor on this form. Each call should be paired with ProcessStop,
            /// which restores the default cursor.
            /// </summary>
            public void ProcessStart()
            {
                this.Cursor = Cursors.WaitCursor;
            }

            public void ProcessStop()
            {
                this.Cursor = Cursors.Default;
            }

            /// <summary>
            /// Returns the rounding difference: the rounded price including VAT minus the VAT and
            /// the price excluding VAT. Each of the three values is first passed through
            /// ConvertToPrice for the currency.
            /// </summary>
            private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
            {
                double roundedOff;

                string strLocalComma;
                string strTestLocalComma;

                strTestLocalComma = System.Convert.ToString(1.2);
                strLocalComma = "";
                if(strTestLocalComma.Contains(",")==true) {
                    strLocalComma = ",";
                }
                if(strTestLocalComma.Contains(".")==true) {
                    strLocalComma = ".";
                }


                dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strLocalComma).Replace(".", strLocalComma));
                dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strLocalComma).Replace(".", strLocalComma));

                // Only this call passes true to ConvertToPrice. If the three converted values were
                // 125.00, 25.00 and 99.80, roundedOff would be 0.20 before the adjustment below.
                roundedOff = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strLocalComma).Replace(".", strLocalComma));
                roundedOff = roundedOff - dblVat - dblPriceExcl;

                // A non-zero difference is moved 0.00001 further from zero, so 0.2 becomes 0.20001
                // and -0.2 becomes -0.20001. An exact zero stays zero.
                if (roundedOff > 0)
                {
                    roundedOff = roundedOff + 0.00001;
                }
                else if (roundedOff < 0)
                {
                    roundedOff = roundedOff - 0.00001;
                }

                return roundedOff;
            }

            /// <summary>
            /// Passes email as true, so byte 0x40 is accepted.
            /// </summary>
            private Boolean CheckValidInternetCharacters(string @string)
            {
                return CheckValidInternetCharacters(@string, true);
            }

            /// <summary>
            /// Encodes the text as ASCII and returns false at the first byte outside the accepted
            /// ranges. An empty string returns true. Byte 0x40 is accepted only when email is true.
            /// </summary>
            private Boolean CheckValidInternetCharacters(string @string, bool email)
            {
                int num2, num3;
                byte[] buffer = System.Text.ASCIIEncoding.ASCII.GetBytes(@string);

                num2 = 0;
                num3 = buffer.Length;
                while (num2 < num3)
                {
                    byte b = buffer[num2];
                    bool valid = (b == 0x2e)
                        || (b > 0x40 && b < 0x5b)
                        || (b > 0x60 && b < 0x7b)
                        || (b > 0x2f && b < 0x3a)
                        || (b == 0x21)
                        || (b > 0x22 && b < 0x28)
                        || (b == 0x2a) || (b == 0x2b) || (b == 0x2d) || (b == 0x2f)
                        || (b == 0x3d) || (b == 0x3f)
                        || (b == 0x40 && email)
                        || (b > 0x5d && b < 0x61)
                        || (b > 0x7a && b < 0x7f)
                        || (b == 140) || (b == 0x8e) || (b == 0x9c) || (b == 0x9e) || (b == 0x9f)
                        || (b >= 0xc0);
                    if (!valid)
                    {
                        return false;
                    }
                    num2 = num2 + 1;
                }

                return true;
            }

            #region "NumericUpDown"

                /// <summary>
                /// Picks a step that grows tenfold per band of the current value: 1 below 20, 10
                /// below 200, and so on up to 10000 below 200000. A value of 150 gets step 10. At
                /// 200000 or more the existing Increment is kept.
                /// </summary>
                private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
                {
                    int incMinValue1 = 20, increment1 = 1,
                            incMinValue2 = 200, increment2 = 10,
                            incMinValue3 = 2000, increment3 = 100,
                            incMinValue4 = 20000, increment4 = 1000,
                            incMinValue5 = 200000, increment5 = 10000;
                    if (numericUpDown.Value < incMinValue1)
                    {
                        numericUpDown.Increment = increment1;
                    }
                    else if (numericUpDown.Value < incMinValue2)
                    {
                        numericUpDown.Increment = increment2;
                    }
                    else if (numericUpDown.Value < incMinValue3)
                    {
                        numericUpDown.Increment = increment3;
                    }
                    else if (numericUpDown.Value < incMinValue4)
                    {
                        numericUpDown.Increment = increment4;
                    }
                    else if (numericUpDown.Value < incMinValue5)
                    {
                        numericUpDown.Increment = increment5;
                    }
                }

            #endregion

            #region "Övrigt"

                /// <summary>
                /// Marks a label as edited by giving it the colorChangedText colour.
                /// </summary>
                private void ValidateLabelChange(Label label)
                {
                    label.ForeColor = colorChangedText;
                }

                /// <summary>
                /// Only the calendar title and calendar text colours change. The picker's own
                /// ForeColor is left as it is.
                /// </summary>
                private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
                {
                    dateTimePicker.CalendarTitleForeColor = colorChangedText;
                    dateTimePicker.CalendarForeColor = colorChangedText;
                }

                /// <summary>
                /// Trims the text and strips leading '0' characters. "  0070" gives "70", and an
                /// all-zero string such as "000" gives an empty string.
                /// </summary>
                private String RemoveInitialZeros(string @string)
                {
                    @string = @string.Trim();
                    short byteLength = 0, i, tempLength;
                
                    tempLength = (short)@string.Length;
                    // The loop is bounded by the trimmed length, so it can remove at most every
                    // character. byteLength stops it once all of them are gone.
                    for (i = 0; i < tempLength; i++) {
                        if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                            {
                                 @string = @string.Substring(1, @string.Length - 1);
                                byteLength = (short)(byteLength + 1);
                                if(byteLength >= tempLength)
                                {
                                    break;
                                }
                            }
                    }
                    return @string;
                }

            #endregion
        #endregion
     }
}
