/*
 * Holds helper routines for the settings form. They keep a window on the visible desktop and scale
 * its minimum size, filter and clamp numbers typed as text, compute a weighted modulus-11 check
 * digit, and do price and VAT arithmetic rounded to hundredths. Others grow arrays, work out
 * agreement end dates, append error log entries with retries, and build host and address strings.
 * The methods do not depend on each other's results; they share form fields such as
 * selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and
 * colorChangedText. The only required order is ProcessStart before ProcessStop around long work.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseSettings : Form
    {
        #region Form settings

        // This function prevents an application from starting outside the visible desktop area.
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Works in three stages: an optional move after asking the user, clamping location and
            // size to the screen extent, and growing MinimumSize by the auto scale ratios.
            // Answering No returns before all of them, so neither size nor MinimumSize changes in
            // that case.
            bool boolTrue = true;
            string question;
            // Calculate total extent of all screens.
            int screenSizeX = 0;
            // Horizontal extent is the summed working-area width of every screen, treated as if
            // laid side by side. Vertical extent comes only from the primary screen's working-area
            // height, and stays 700 if no screen reports Primary. Example: two 1920-wide screens
            // give 3840.
            int screenPrimarySizeY = 700;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == boolTrue)
                    screenPrimarySizeY = screen.WorkingArea.Width <= screen.WorkingArea.Height ? screen.WorkingArea.Height : screen.WorkingArea.Height;
                screenSizeX += screen.WorkingArea.Width;
            }

            // Tests if the application is outside the visible part of the desktop.
            if (screenSizeX < form.Location.X + 3 || screenPrimarySizeY < form.Location.Y + 3)
            {
                // Ask the user whether to restore the settings.
                if (selectedLanguage == "en")
                    question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // The 3 pixel margin is used throughout. The outside test above allows 3 px of
                // slack, and every reset puts the edge at 3 rather than 0.
                form.Location = new Point(3, 3);
            }

            // Pulls the form back so its right edge fits inside the summed width, never placing it
            // left of 3. Example: extent 1920, width 800, X 1500 gives X 1120.
            if (form.Location.X + form.Width > screenSizeX)
            {
                int x = screenSizeX - form.Width;
                x = x < 3 ? 3 : x;
                form.Location = new Point(x, form.Location.Y);
            }
            // Same clamp for the bottom edge against the primary screen's height.
            if (form.Location.Y + form.Height > screenPrimarySizeY)
            {
                int y = screenPrimarySizeY - form.Height;
                y = y < 3 ? 3 : y;
                form.Location = new Point(form.Location.X, y);
            }
            // Left and top are compared with the virtual screen's origin, which can be negative
            // when a screen sits left of or above the primary one.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // A form wider than the extent shrinks to the extent minus 6, a 3 px margin on each
            // side. MinimumSize wins if it is larger, so the form can still exceed the screen.
            if (form.Width > screenSizeX)
            {
                int x = screenSizeX - 6;
                if (x < form.MinimumSize.Width)
                    x = form.MinimumSize.Width;
                form.Size = new Size(new Point(x, form.Height));
            }
            if (form.Height > screenPrimarySizeY)
            {
                int y = screenPrimarySizeY - 6;
                if (y < form.MinimumSize.Height)
                    y = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, y));
            }

            // Runs only when the display scales up and at least one axis is resizable (minimum
            // differs from maximum). Each call multiplies the current MinimumSize again, so
            // calling this twice grows it twice.
            if ((autoScaleRatioX > 1 || autoScaleRatioY > 1) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height))
            {
                // Only a fraction of the extra scale is applied. Example: autoScaleRatioX 1.5 with
                // ratioX 0.25 gives 1 + 0.5 * 0.25 = 1.125, so a minimum width of 400 becomes 450.
                double ratioX2 = (autoScaleRatioX - 1) * ratioX + 1;
                double ratioY2 = (autoScaleRatioY - 1) * ratioY + 1;

                int maxX = form.MinimumSize.Width;
                int maxY = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    // A MaximumSize width of 0 means no maximum in Windows Forms, so the cap below
                    // applies only when a positive maximum is set.
                    maxX = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioX2);
                    if (maxX > form.MaximumSize.Width) // These sizes cannot be greater than maximum or null.
                    {
                        if (form.MaximumSize.Width > 0) // These sizes cannot be greater than maximum or null.
                        {
                            maxX = form.MaximumSize.Width;
                        }
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    maxY = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioY2);
                    if (maxY > form.MaximumSize.Height) // These sizes cannot be greater than maximum or null.
                    {
                        if (form.MaximumSize.Height > 0) // These sizes cannot be greater than maximum or null.
                        {
                            maxY = form.MaximumSize.Height;
                        }
                    }
                }

                // An axis whose minimum equals its maximum keeps its original minimum.
                form.MinimumSize = new Size(maxX, maxY);
            }
        }

        private void CheckFormValues(Form form)
        {
            // The defaults apply a quarter of the extra width scale and half of the extra height
            // scale.
            CheckFormValues(form, 0.25, 0.5);
        }
        #endregion

        #region Get functions

        /// <summary>
        /// Returns 11 minus the remainder of the weighted digit sum. It returns "0" when the sum
        /// divides evenly and charX when the subtraction gives 10. Example with default weights:
        /// "12345" read right to left is 5,4,3,2,1 times 2..6 = 10+12+12+10+6 = 50; 50 mod 11 = 6,
        /// and 11 - 6 = 5, so the result is "5".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // This function returns the control number for a number to check if the number is correct.
            // Example: Number "123456"
            // Multipliers "765432" The default multipliers are 2, 3, 4, 5, 6, 7, and restart.

            short count;
            short b;
            long newNumber;
            int counter;
            double rest;
            int[] numberXInt;

            // Removing possible dots in the number.
            multipliers = OnlyKeepNumbersInString(multipliers);
            // Non-digits are dropped from both inputs. A multipliers string with no digits
            // therefore falls back to the default weights, and a number with no digits returns an
            // empty string.
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
                return "";

            if (multipliers.Length > 0)
            {
                counter = 0;
                // Doubles the multiplier string until it is longer than the number, so every digit
                // gets a weight. Example: 12 digits with "765432" gives 12 weights after one
                // doubling.
                while (multipliers.Length < number.Length) // You check to see if the multiplier is too short.
                {
                    multipliers = multipliers + multipliers;
                    counter += 1;
                }
            }

            // "numberXInt" is an integer array that has the same length as the "number" string.
            // "numberXInt" is filled with all the chars in the "number" string.
            numberXInt = new int[number.Length];
            for (counter = 0; counter <= numberXInt.Length - 1; counter++)
            {
                numberXInt[counter] = 0;
            }
            // numberXInt holds the digits reversed: index 0 is the last digit of the number, so
            // weighting starts at the right end.
            for (count = 0; count <= number.Length - 1; count++)
            {
                numberXInt[count] = Convert.ToInt32(number.Substring(number.Length - count - 1, 1));
            }

            // count is the current multiplier.
            count = 2;
            newNumber = 0L;

            if (multipliers == "")
            {
                // Multiply the given numbers against each other (ex: 1*2 3*3 6*4 4*5 2*6 1*7 1*2 3*3 6*4 4*5 2*6 1*7).
                for (b = 0; b <= numberXInt.Length - 1; b++)
                {
                    // Default weights cycle 2,3,4,5,6,7 and restart at 2 for the seventh digit
                    // from the right.
                    newNumber = numberXInt[b] * count + newNumber;
                    count += 1;
                    if (count > 7)
                    {
                        count = 2;
                    }
                }
            }
            else
            {
                // Multiply The given numbers with manually entered numbers.
                for (count = 0; count <= numberXInt.Length - 1; count++)
                {
                    // Custom weights are read left to right from the multiplier string but paired
                    // with digits from the right, so the first multiplier character weights the
                    // last digit.
                    newNumber = Convert.ToInt32(multipliers.Substring(count, 1)) * numberXInt[count] + newNumber;
                }
            }

            // Change the sum to an integer and calculate the rest.
            rest = Convert.ToDouble(newNumber) / 11.0d;
            // The fractional part of sum/11 stands for the remainder, and it is compared with a
            // tolerance because it is a floating-point value. Example: 50/11 = 4.5454..., minus 4
            // leaves 0.5454..., and 0.5454... * 11 is about 6.
            rest = rest - Convert.ToDouble(newNumber / 11L);
            if (rest < 0.001d && rest > -0.001d)
            {
                return "0";
            }

            rest = 11.0d - rest * 11.0d;
            // Convert.ToInt16 rounds to the nearest whole number, which absorbs floating error
            // such as 4.9999. A remainder of 1 yields 10, which is not one digit, so charX is
            // returned instead.
            if (Convert.ToInt16(rest) == 10)
            {
                return charX;
            }
            else
            {
                return Convert.ToInt16(rest).ToString();
            }
        }

        private string GetMod11(string number, string multipliers)
        {
            // Standard char used for 10.
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Empty multipliers select the cycling 2 to 7 weights.
        /// </summary>
        private string GetMod11(string number)
        {
            // Standard multipliers and char used for 10.
            return GetMod11(number, "", "X");
        }

        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            // Passing max 0 makes the three-argument overload use max 0 and min 0, so no clamping
            // happens and the text is only filtered.
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only digits, plus a minus sign if it is the first character after trimming. A
        /// minus counts as allowed when allowNegative is set or min is below zero. Example: " -12a3
        /// " with negatives allowed gives "-123", while "12-3" gives "123".
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            bool boolTrue = true;
            string curChar;
            long number;
            short count;
            string resultString;
            bool boolNegative;
            if (min < 0 || allowNegative)
                boolNegative = true;
            else
                boolNegative = false;

            // Remove spaces at the start and end of the string.
            @string = @string.Trim();

            resultString = "";
            for (count = 0; count <= @string.Length - 1; count++)
            {
                curChar = @string.Substring(count, 1);
                if (curChar == "0" || curChar == "1" || curChar == "2" || curChar == "3" || curChar == "4" || curChar == "5" || curChar == "6" || curChar == "7" || curChar == "8" || curChar == "9")
                {
                    resultString = resultString + curChar;
                }
                else if (curChar == "-" && boolNegative == boolTrue && count == 0)
                {
                    resultString = resultString + curChar;
                }
            }

            // Clamping runs only for a positive max or a negative min. Text that does not parse,
            // such as "", a lone "-" or a value too large for long, becomes 0 before clamping.
            // Example: "250" with max 100 gives "100"; "abc" with max 100 and min 0 gives "0".
            if (max > 0 || min < 0)
            {
                number = 0L;
                try
                {
                    number = Convert.ToInt64(resultString);
                }
                catch(Exception)
                {
                }

                // With max 0 and min below zero, any positive value is clamped to 0.
                if (number > max)
                {
                    number = max;
                }
                else if (number < min)
                {
                    number = min;
                }

                resultString = number.ToString();
            }
            return resultString;
        }

        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            bool boolTrue = true;
            if (allowNegative == boolTrue)
            {
                // Builds a symmetric range: max 50 with negatives allowed clamps to -50..50.
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            // This function removed illegal chars from a string.
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        private string GetDoubleFromString(string @string)
        {
            // Passes false and reaches the three-argument overload with max 0, so the text is
            // filtered but never parsed or clamped.
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading minus when allowNegative is set, and only the first comma or
        /// dot. Example: "1.234,5" gives "1.2345" because the second separator is dropped.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            bool boolTrue = true;
            // Remove spaces at the start and end of the string.
            @string = @string.Trim();

            string j;
            double dblValue;

            string resultString = "";
            bool decimalsChar = false;
            for (short count = 0; count <= @string.Length - 1; count++)
            {
                j = @string.Substring(count, 1);
                if (j == "0" || j == "1" || j == "2" || j == "3" || j == "4" || j == "5" || j == "6" || j == "7" || j == "8" || j == "9")
                {
                    resultString = resultString + j;
                }
                else if ((j == "-" && allowNegative == boolTrue && count == 0))
                {
                    resultString = resultString + j;
                }
                else if ((j == "," || j == ".") && decimalsChar == false)
                {
                    resultString = resultString + j;
                    decimalsChar = true;
                }
            }

            // With max 0 the filtered text is returned with whatever separator the user typed;
            // otherwise it is parsed, clamped and reformatted.
            if (max != 0)
            {
                string converted = Convert.ToString(12.34);
                if (converted.Contains(",") == boolTrue)
                {
                    resultString = resultString.Replace(".", ",");
                }
                else if (converted.Contains(".") == boolTrue)
                {
                    resultString = resultString.Replace(",", ".");
                }

                dblValue = 0.0d;
                try
                {
                    dblValue = Convert.ToDouble(resultString);
                }
                catch(Exception)
                {
                }

                // The range is -max..max when negatives are allowed, otherwise 0..max, and
                // unparsable text counts as 0. Example: "-7,5" with max 5 and negatives allowed
                // gives -5.
                if (dblValue > max)
                {
                    dblValue = max;
                }
                if (allowNegative == boolTrue)
                {
                    if (dblValue < -max)
                    {
                        dblValue = -max;
                    }
                }
                else if (allowNegative == false && dblValue < 0.0d)
                {
                    dblValue = 0.0d;
                }

                // The returned text uses the current culture's separator, not necessarily the one
                // typed.
                resultString = dblValue.ToString();
            }

            return resultString;
        }
        #endregion

        #region Functions

        /// <summary>
        /// Text shorter than 12 characters must parse to a positive long. Longer text is checked in
        /// 10-character chunks, and every chunk must parse as Int64.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            byte boolTrue = 1;
            short count;
            string curSubString;

            if (@string.Length < 12)
            {
                try
                {
                    // Zero, negatives and anything Convert.ToInt64 rejects return false. Example:
                    // "0042" passes, "0" does not.
                    if (Convert.ToInt64(@string) <= 0L)
                    {
                        return false;
                    }
                    else
                    {
                        return boolTrue != 0;
                    }
                }
                catch(Exception)
                {
                    return false;
                }
            }

            // The chunk count is length/10 + 1, and the 21 padding zeros keep the last Substring
            // in range. Example: 25 characters give 3 chunks reading 30 characters, the last 5 of
            // them padding.
            short length = (short)(@string.Length / 10 + 1);
            @string = @string + "000000000000000000000";
            for (count = 0; count <= length - 1; count++)
            {
                // Only parsing success matters for long text; chunk values are not compared with
                // zero, so a long run of zeros passes.
                curSubString = @string.Substring(count * 10, 10);
                try
                {
                    Convert.ToInt64(curSubString);
                }
                catch(Exception)
                {
                    return false;
                }
            }
            return boolTrue != 0;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index, or
        /// the last item if that index is past the end.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool boolTrue = true;
            // Starting at the last index means that when nothing is selected, the last item ends
            // up selected.
            int selectIndex = listView.Items.Count - 1;
            // Walking from the end keeps the indices of unvisited items stable while RemoveAt
            // shifts later ones. Example: 5 items with 1 and 3 selected give selectIndex 1; three
            // items remain and index 1, formerly item 2, is selected.
            for (int counter = listView.Items.Count - 1; counter > -1; counter--)
            {
                if (listView.Items[counter].Selected == boolTrue)
                {
                    selectIndex = counter >= selectIndex ? selectIndex : counter;
                    listView.Items.RemoveAt(counter);
                }
            }

            // Select the item closest to the removed ones.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < selectIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[selectIndex].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds the platform name, then major.minor.revision.build, then a product label for
        /// known major/minor/build combinations. Combinations not listed get no label.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string osVersion;
            OperatingSystem operatingSystem = Environment.OSVersion;
            PlatformID platform = operatingSystem.Platform;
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
                // Any platform other than the three listed is reported as "WinCE".
                osVersion = "WinCE";
            }

            Version version = operatingSystem.Version;
            if (version != null)
            {
                short build = (short)version.Build;
                short major = (short)version.Major;
                short minor = (short)version.Minor;
                // The revision part is taken from the operating system version and is kept
                // as int.
                int revision = version.Revision;
                // Example: major 6, minor 1, revision 0, build 7601 gives "Win32NT 6.1.0.7601
                // (Windows 7 / Win2008Server R2)".
                osVersion = osVersion + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();

                if (major == 4)
                {
                    if (minor == 1)
                        osVersion = osVersion + " (WinNT)";
                    else if (minor == 10)
                        osVersion = osVersion + " (Windows 98)";
                    else if (minor == 90)
                        osVersion = osVersion + " (Windows Me)";
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        osVersion = osVersion + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        // Some labels require an exact build and others a minimum; major 5 minor 1
                        // with any build other than 2600 gets no label.
                        if (build == 2600)
                            osVersion = osVersion + " (Windows XP)";
                    }
                    else if (minor == 2 && build == 3790)
                    {
                        osVersion = osVersion + " (Windows XP 64-bit)";
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                            osVersion = osVersion + " (Vista / Win2008Server)";
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                            osVersion = osVersion + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (minor == 2)
                    {
                        osVersion = osVersion + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        osVersion = osVersion + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    // Major 10 is labelled without checking minor or build.
                    osVersion = osVersion + " (Windows 10)";
                }
            }
            return osVersion;
        }

        /// <summary>
        /// Returns the first host address whose four dot-separated parts are each at most three
        /// characters and parse below 1000, or "" when none qualifies.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                // A failure to read the host name is logged through SaveErrorLogEntry and yields
                // "".
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            // Dns.GetHostEntry is outside the try, so its exceptions reach the caller.
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            for (short count = 0; count < hostEntry.AddressList.Length; count++)
            {
                string address = hostEntry.AddressList[count].ToString();
                // Meeting the loopback text ends the search at once with "", even if later entries
                // would qualify.
                if (address == "127.0.0.1")
                {
                    return "";
                }

                // Only an address with four numeric parts is accepted.
                string addressWords = address.Replace(".", " ");
                // The dots become spaces so the parts can be counted with CountWords and split
                // with GetWords.
                if (CountWords(addressWords) == 4)
                {
                    string[] parts = GetWords(addressWords);
                    if (parts[0].Length < 4 && parts[1].Length < 4 && parts[2].Length < 4 && parts[3].Length < 4)
                    {
                        try
                        {
                            // Int16 parsing rejects non-numeric parts; the catch swallows that and
                            // the loop moves to the next address.
                            if (Convert.ToInt16(parts[0]) < 1000 && Convert.ToInt16(parts[1]) < 1000 && Convert.ToInt16(parts[2]) < 1000 && Convert.ToInt16(parts[3]) < 1000)
                            {
                                return address;
                            }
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
        /// Returns "" for null, replaces single quotes with an acute accent and curly braces with
        /// parentheses, then cuts the text to maxLength characters. Example: "it's {x}" becomes
        /// "it´s (x)".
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
            // Each replacement swaps one character for one, so the limit counts the same
            // characters before and after replacing.
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }

        private string ProperSqlString(string text)
        {
            // The very large limit means this overload effectively never truncates.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Treats price as a yearly price per unit and discount as a percentage. The price is
        /// prorated by months (billIntervall/12) when billIntervallDays is below 1, otherwise by
        /// days (billIntervallDays/366).
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100.0d - discount) / 100.0d;
            double agreementPrice;
            if (billIntervallDays < 1.0d)
            {
                // Example: price 1200, amount 2, discount 10, 3 months gives 2 * 3 * 1200 * 0.9 /
                // 12 = 540.
                agreementPrice = amount * billIntervall * price * discount / 12.0d;
            }
            else
            {
                // Example: price 366, amount 1, discount 0, 30 days gives 30.
                agreementPrice = amount * billIntervallDays * price * discount / 366.0d;
            }
            // Convert.ToInt64 rounds to the nearest whole number, so scaling by 100 first rounds
            // the price to hundredths. Example: 12.3456 becomes 1234.56, then 1235, then 12.35.
            return Convert.ToDouble(Convert.ToInt64(agreementPrice * 100.0d)) / 100.0d;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: price 100 at VAT 25 gives 125. The result is not rounded.
            return (vat + 100.0d) * price / 100.0d;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // The inverse of the previous method: 125 at VAT 25 gives 100, also unrounded.
            return 100.0d / (vat + 100.0d) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to hundredths. Example: 99.99 at 25 gives 24.9975, which
            // becomes 25.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0d * 100.0d)) / 100.0d;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 19.99 * 3 with discount 5 gives 56.9715, rounded to 56.97.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0d - discount) / 100.0d) * 100.0d)) / 100.0d;
        }

        /// <summary>
        /// Returns a new array of length old + increase, with old values at the same indices and
        /// new slots set to "" rather than null. The input array is left unchanged. increase must
        /// not be negative, since the copy loop walks the whole old array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            string[] newArray = new string[oldArray.Length + increase];
            for (int counter = 0; counter < oldArray.Length; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = "";
            }
            return newArray;
        }

        /// <summary>
        /// Same pattern as the string version, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int[] newArray = new int[oldArray.Length + increase];
            for (int counter = 0; counter < oldArray.Length; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = 0;
            }
            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            short[] newArray = new short[oldArray.Length + increase];
            for (int counter = 0; counter < oldArray.Length; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = 0;
            }
            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            long[] newArray = new long[oldArray.Length + increase];
            for (int counter = 0; counter < oldArray.Length; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = 0L;
            }
            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            bool[] newArray = new bool[oldArray.Length + increase];
            for (int counter = 0; counter < oldArray.Length; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = false;
            }
            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime[] newArray = new DateTime[oldArray.Length + increase];
            for (int counter = 0; counter < oldArray.Length; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                // Each new slot gets DateTime.Now read in its own iteration, so the filled values
                // can differ slightly.
                newArray[counter] = DateTime.Now;
            }
            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] newArray = new double[oldArray.Length + increase];
            for (int counter = 0; counter < oldArray.Length; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            for (int counter = oldArray.Length; counter < newArray.Length; counter++)
            {
                newArray[counter] = 0.0d;
            }
            return newArray;
        }

        /// <summary>
        /// Returns the end date of an agreement that renews every length months from
        /// agreementStart.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                // An agreement that is not canceled gets a fixed horizon of 100 periods. Example:
                // length 12 gives 1200 months after the start.
                return agreementStart.AddMonths(length * 100);
            }

            DateTime endDate = agreementStart.AddMonths(length);
            DateTime cancelEndDate = cancelDate.AddMonths(cancelTime);
            // Moves the end date forward to the first period boundary that is not earlier than
            // cancelEndDate; once reached, later iterations change nothing. Example: start in
            // January, length 12, cancelDate in March of year 2, cancelTime 3: the June end
            // exceeds the year 2 January boundary, so the result is January of year 3. With length
            // 0 the end date stays at the start.
            for (short count = 0; count < 999; count++)
            {
                if (cancelEndDate > endDate)
                {
                    endDate = agreementStart.AddMonths(length * (count + 2));
                }
            }
            return endDate;
        }

        private void NoUserAccessMessage()
        {
            string message;
            // Language codes other than "en", "no", "de" and "fi" fall back to the final message,
            // and the box title is strStandard_Message.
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

            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private string GetStringFromInternetAddress(string address)
        {
            string originalAddress = address;
            // An address without a dot is returned unchanged.
            if (!address.Contains("."))
            {
                return address;
            }

            address = address.Replace(".", " ");
            for (short count = 0; count < address.Length; count++)
            {
                // Cuts at the first "@" so only the part before it is turned into words.
                if (address.Substring(count, 1) == "@")
                {
                    address = address.Substring(0, count);
                    break;
                }
            }

            // If nothing but spaces precedes the "@", the original address is returned.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return originalAddress;
            }

            string[] words = GetWords(address, " ");
            string resultString = "";
            for (short count = 0; count < words.Length; count++)
            {
                // Keeps words longer than four characters that contain no ":", "/" or ",".
                // Example: "sales.team@host" gives "sales", because "team" has only four
                // characters.
                if (words[count].Length > 4 && !words[count].Contains(":") && !words[count].Contains("/") && !words[count].Contains(","))
                {
                    if (resultString != "")
                    {
                        resultString = resultString + " ";
                    }
                    resultString = resultString + words[count];
                }
            }

            // When no word qualifies, the original address is returned.
            if (resultString == "")
            {
                return originalAddress;
            }
            return resultString;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory, trying up to maxSaveAttempts times
        /// with a pause of timeBetweenSaveLoad between tries. It returns true on the first success
        /// and false when every try fails or maxSaveAttempts is 0 or less.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            BinaryWriter binaryWriter;
            for (int counter = 0; counter < maxSaveAttempts; counter++)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    binaryWriter = new BinaryWriter(fileStream);
                    // BinaryWriter writes each string length-prefixed, so a reader must read the
                    // date text, the internal error and the exception message in this order.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // fileStream may be null or left over from an earlier try; the inner catch
                        // absorbs a failing Close.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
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

        public void ProcessStart()
        {
            // Shows the wait cursor over this form until ProcessStop restores the default.
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool boolTrue = true;
            string fraction = "";

            // Formatting 1.2 with the current culture reveals the decimal separator used to
            // normalize the text returned by ConvertToPrice.
            string number = Convert.ToString(1.2);
            if (number.Contains(",") == boolTrue)
            {
                fraction = ",";
            }
            if (number.Contains(".") == boolTrue)
            {
                fraction = ".";
            }

            double newRoundOff;
            double theVat = dblVat;
            // Each value goes through ConvertToPrice and has its separators normalized before
            // parsing; only the price including VAT passes true as the third argument.
            dblVat = Convert.ToDouble(ConvertToPrice(currency, theVat.ToString(), false, false).Replace(",", fraction).Replace(".", fraction));
            double x = dblPriceExcl;
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, x.ToString(), false, false).Replace(",", fraction).Replace(".", fraction));
            double x2 = dblPriceIncl;
            // The round-off is the converted price including VAT minus the converted VAT minus the
            // converted price excluding VAT.
            newRoundOff = Convert.ToDouble(ConvertToPrice(currency, x2.ToString(), true, false).Replace(",", fraction).Replace(".", fraction)) - dblVat - dblPriceExcl;
            // A nonzero result is moved 0.00001 further from zero; an exact zero stays zero.
            if (newRoundOff > 0)
            {
                newRoundOff = newRoundOff + 0.00001;
            }
            else if (newRoundOff < 0)
            {
                newRoundOff = newRoundOff - 0.00001;
            }
            return newRoundOff;
        }

        /// <summary>
        /// Encodes the text as ASCII bytes and returns false at the first byte that matches none of
        /// the allowed single values or ranges. An empty string returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            bool boolTrue = true;
            var charAsciiArray = Encoding.ASCII.GetBytes(@string);
            for (int counter = 0, loopTo = charAsciiArray.Length; counter < loopTo; counter++)
            {
                var theChar = charAsciiArray[counter];
                // Each clause excludes one allowed value or range from the rejection test; byte 64
                // counts as allowed only when email is true.
                if (theChar != 46 && (theChar <= 64 || theChar >= 91) && (theChar <= 96 || theChar >= 123) && (theChar <= 47 || theChar >= 58) && theChar != 33 && (theChar <= 34 || theChar >= 40) && theChar != 42 && theChar != 43 && theChar != 45 && theChar != 47 && theChar != 61 && theChar != 63 && (theChar != 64 || email != boolTrue) && (theChar <= 93 || theChar >= 97) && (theChar <= 122 || theChar >= 127) && theChar != 140 && theChar != 142 && theChar != 156 && theChar != 158 && theChar != 159 && theChar < 192)
                {
                    return false;
                }
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // The one-argument overload passes true for email.
            return CheckValidInternetCharacters(@string, true);
        }
        #endregion

        #region Set functions


        /// <summary>
        /// Chooses the step from the current value: below 20 it is 1, below 200 it is 10, below
        /// 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000. At 200000 or more
        /// the increment is left as it was. Example: value 150 gives step 10.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int one = 20;
            int two = 200;
            int three = 2000;
            int four = 20000;
            int five = 200000;
            int sex = 1;
            int ten = 10;
            int hundred = 100;
            int thousand = 1000;
            int ten_thousand = 10000;
            if (numericUpDown.Value < one)
            {
                numericUpDown.Increment = sex;
            }
            else if (numericUpDown.Value < two)
            {
                numericUpDown.Increment = ten;
            }
            else if (numericUpDown.Value < three)
            {
                numericUpDown.Increment = hundred;
            }
            else if (numericUpDown.Value < four)
            {
                numericUpDown.Increment = thousand;
            }
            else if (numericUpDown.Value < five)
            {
                numericUpDown.Increment = ten_thousand;
            }
        }

        private void ValidateLabelChange(Label label)
        {
            // Recolors the label with colorChangedText; nothing in these helpers sets the color
            // back.
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the drop-down calendar's title and text colors change; the closed picker's text
            // is not touched.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims, then strips leading zeros. Example: "  0070 " gives "70", and "000" gives "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int length = @string.Length;
            int counter = 0;
            // The counter is bounded by the trimmed length, and the length check stops the loop
            // once the string is empty.
            while (counter < length && @string.Length > 0 && @string.Substring(0, 1) == "0")
            {
                @string = @string.Substring(1, @string.Length - 1);
                counter += 1;
            }
            return @string;
        }
        #endregion
    }
}
