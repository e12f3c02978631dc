/*
 * Helpers for a Windows Forms form: keeping a window inside the screens and widening its minimum
 * size, modulus-11 check digits, pulling numbers out of typed text with optional clamping, price
 * and VAT arithmetic rounded to two decimals, growing arrays by copying, and a few UI,
 * system-information and logging routines. Most methods stand alone and only read their arguments,
 * but several share form state. selectedLanguage picks the message text. autoScaleRatioX and
 * autoScaleRatioY drive the size scaling. binDirectory, maxSaveAttempts and timeBetweenSaveLoad
 * control the error log. colorChangedText marks edited controls. GetInformationIpAddress writes to
 * the error log through SaveErrorLogEntry when the host name cannot be read.
 */
using BarcodeLib;
using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Net.NetworkInformation;
using System.Management;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class EmailCompanyAddress : Form
    {
        /// <summary>
        /// Runs in a fixed order: first measure the screens, then ask about a form that lies off
        /// screen, then pull the right and bottom edges back in, then raise coordinates that are
        /// too far left or up, then shrink an oversized form, and last widen MinimumSize by the
        /// auto scale ratios. A No answer to the question ends the method before any later step.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // The width is the sum of every screen's working area width, as if all screens stood
            // side by side; two 1920-wide screens give 3840. The height is the primary screen's
            // working height.
            int formScreenWidth = 0;
            // 700 is kept only when no screen reports itself as primary.
            int formScreenHeight = 700;
            string lastScreenResolution;
            Screen[] screens = Screen.AllScreens;
            for (int cnt = 0; cnt < screens.Length ; cnt++)
            {
                Screen scr = screens[cnt];
                if (scr.Primary == true)
                {
                    int primaryScreenWidth = scr.WorkingArea.Width;
                    formScreenHeight = scr.WorkingArea.Height;
                }
                formScreenWidth += scr.WorkingArea.Width;
            }

            // Check if the form is not within the screen bounds
            if (form.Location.X > (formScreenWidth - 3)  ||  form.Location.Y > (formScreenHeight - 3)  )
            {

                // The program is located outside the desktop's workspace.  Do you want to restore the position of the programmed?
                if (this.selectedLanguage == "en")
                {
                    lastScreenResolution = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (this.selectedLanguage == "no")
                {
                    lastScreenResolution = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (this.selectedLanguage == "de")
                {
                    lastScreenResolution = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    lastScreenResolution = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    lastScreenResolution = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // Answering No leaves the form exactly where it is, with no clamping, resizing or
                // scaling.
                if (MessageBox.Show(this, lastScreenResolution, this.GetMessageTitle(lastScreenResolution), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new System.Drawing.Point(3 , 3);
            }

            // Check if the form right side is located outside the screen
            if ((form.Location.X + form.Width) > formScreenWidth)
            {
                // For example, with a width of 3840, a form 1000 wide at X 3500 moves to X 2840. A
                // form wider than the area would get a negative left, so it is held at 3.
                int left = formScreenWidth - form.Width;
                if (left < 3)
                {
                    left = 3;
                }
                form.Location = new System.Drawing.Point(left, form.Location.Y);
            }
            // Check if the form's under border is located outside the screen
            if ((form.Location.Y + form.Height) > formScreenHeight)
            {
                // Same rule vertically: a form 600 high at Y 500 with a height of 1000 moves to Y
                // 400, and the top never goes below 3.
                int top = formScreenHeight - form.Height;
                if (top < 3)
                {
                    top = 3;
                }
                form.Location = new System.Drawing.Point(form.Location.X, top);
            }

            // Coordinates left of or above all screens can remain after the checks above, so they
            // are raised to 3. A screen left of the primary keeps its negative ones.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }

            // Check is the form width is larger than the program's screen width
            if (form.Width > formScreenWidth)
            {
                // Subtracting 6 leaves a 3-pixel margin on each side, matching the position of 3
                // used above. The width never goes under MinimumSize, so a large minimum can keep
                // the form wider than the area.
                int width = formScreenWidth - 6;
                if (width < form.MinimumSize.Width)
                {
                    width = form.MinimumSize.Width;
                }
                form.Size = new Size(width, form.Height);
            }
            if (form.Height > formScreenHeight)
            {
                int height = formScreenHeight - 6;
                if (height < form.MinimumSize.Height)
                {
                    height = form.MinimumSize.Height;
                }
                form.Size = new Size(form.Width, height);
            }

            // Scaling happens only when an auto scale ratio is above 1. It changes MinimumSize
            // only, and each call scales the minimum it finds, so a second call grows it again.
            if ((this.autoScaleRatioX > 1) || (this.autoScaleRatioY > 1))
            {
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                {
                    // Form cannot be resized.No scaling needed
                    return;
                }
                // Only the part of the ratio above 1 is weighted. With autoScaleRatioX 1.5 and
                // ratioX 0.25 this gives 0.5 * 0.25 + 1 = 1.125, so a minimum width of 800 becomes
                // 900.
                double temporaryRatioX = ((this.autoScaleRatioX - 1) * ratioX) + 1;
                double temporaryRatioY = ((this.autoScaleRatioY - 1) * ratioY) + 1;
                int newWidth = form.MinimumSize.Width;
                int newHeight = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    newWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * temporaryRatioX);
                    // A MaximumSize dimension of 0 means no maximum in Windows Forms, so the cap
                    // applies only when the maximum is positive.
                    if (newWidth > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width > 0)
                        {
                            newWidth = form.MaximumSize.Width;
                        }
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    newHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * temporaryRatioY);
                    if (newHeight > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                        {
                            newHeight = form.MaximumSize.Height;
                        }
                    }
                }
                form.MinimumSize = new Size(newWidth, newHeight);
            }
        }

        private void CheckFormValues(Form form)
        {
            // Default weights: a quarter of the extra scale horizontally, half vertically.
            this.CheckFormValues(form, 0.25, 0.50);
        }

        /// <summary>
        /// Weights the digits starting from the rightmost. With no multipliers the weights cycle
        /// through 2 to 7. The result is 11 minus the remainder of the weighted sum divided by 11.
        /// A sum divisible by 11 gives "0", and a result of 10 gives charX. For "123" the digits 3,
        /// 2 and 1 get weights 2, 3 and 4: the sum is 16 and the remainder 5, so the check digit is
        /// "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            //charX === "X" => Letter X returned as check number

            multipliers = OnlyKeepNumbersInString(multipliers);
            // Both strings go through OnlyKeepNumbersInString, because the later per-character
            // Convert.ToInt32 calls need a digit in every position.
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number) == true)
            {
                // An empty number yields an empty string, not a check digit.
                return "";
            }

            // The multiplier string is doubled repeatedly so it is at least as long as number and
            // every digit has a weight.
            if (multipliers.Length > 0)
            {
                // The string is doubled until it is at least as long as the number; "432" for
                // seven digits becomes "432432432432". Its weights are read from the left and
                // paired with the digits taken from the right.
                for (int cnt = 0; multipliers.Length < number.Length; cnt++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] numbers = new int[number.Length];
            for (int cnt = 0; cnt < numbers.Length; cnt++)
            {
                numbers[cnt] = 0;
            }
            for (short cnt = 0; cnt < number.Length; cnt++)
            {
                // Reverses the digits, so numbers[0] holds the last digit of the input and
                // receives the first weight.
                numbers[cnt] = Convert.ToInt32(number.Substring((number.Length - cnt) - 1, 1));
            }
            // The default weight starts at 2 and wraps from 7 back to 2: 2, 3, 4, 5, 6, 7, 2, 3
            // and so on.
            short multiply = 2;
            int sumX = 0;
            if (multipliers == "")
            {
                for (short cnt = 0; cnt < numbers.Length; cnt++)
                {
                    sumX = numbers[cnt] * multiply + sumX;
                    multiply++;
                    if (multiply > 7)
                    {
                        multiply = 2;
                    }
                }
            }
            else
            {
                for (short cnt = 0; cnt < numbers.Length; cnt++)
                {
                    sumX = (Convert.ToInt32(multipliers.Substring(cnt, 1)) * numbers[cnt]) + sumX;
                }
            }
            // The remainder is found through the fractional part of sum / 11 rather than with the
            // % operator. The 0.001 tolerance absorbs floating point error when the sum is an
            // exact multiple.
            int intDivided = (Convert.ToInt32(sumX) / 11);
            double dividedX = Convert.ToDouble(sumX) / 11;
            double decimals = dividedX - Convert.ToDouble(intDivided);
            if ((decimals < 0.001 && decimals > -0.001) == true)
            {
                // No decimal correction --> 0 as check number
                return "0";
            }

            // The fraction times 11 gives back the remainder, for example 5/11 * 11 = 5, and 11 -
            // 5 = 6. Convert.ToInt16 rounds to the nearest integer, so a value such as 5.9999
            // still becomes 6. A remainder of 1 yields 10, which is the case that returns charX.
            decimals = 11.0 - (decimals * 11.0);
            if (Convert.ToInt16(decimals) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(decimals).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            // Uses the given weights and returns "X" when the check value is 10.
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            // Uses the cycling weights 2 to 7 and returns "X" when the check value is 10.
            return GetMod11(number, "", "X");
        }


        private string GetIntFromString(string @string, bool allowNegative)
        {
            // A max of 0 reaches the three-argument overload, where min also ends up 0, so no
            // clamping happens.
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only the digits and a minus sign that is the first character after trimming;
        /// everything else is dropped, so "1a2" gives "12". It clamps to min and max only when max
        /// is positive or min is negative. Otherwise the digit string is returned as it is, which
        /// may be empty or longer than a long can hold.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            @string = @string.Trim();
            string character;
            string result = "";
            short letter;
            bool negativeAllowed;
            // A negative min allows the leading minus even when allowNegative is false.
            if (min < 0)
            {
                negativeAllowed = true;
            }
            else
            {
                negativeAllowed = false;
            }
            for (letter = 0; letter < @string.Length; letter++)
            {
                character = @string.Substring(letter, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4")
                {
                    result += character;
                }
                else if (character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
                {
                    result += character;
                }
                else if (character == "-" && (allowNegative == true || negativeAllowed == true) && letter == 0)
                {
                    result += character;
                }
            }
            // Check if min and max are supposed to be used
            if (max > 0 || min < 0)
            {
                long temporaryFigure = 0;
                try
                {
                    // An empty result, a lone "-" or a value beyond the range of a long fails to
                    // convert and is treated as 0 before clamping.
                    temporaryFigure = Convert.ToInt64(result);
                }
                catch (Exception)
                {
                }
                // For example, "abc 1500" with max 999 returns "999". When max is 0 and min is
                // negative, any positive value is above max and becomes "0".
                if (temporaryFigure > max)
                {
                    temporaryFigure = max;
                }
                else if (temporaryFigure < min)
                {
                    temporaryFigure = min;
                }
                result = temporaryFigure.ToString();
            }
            return result;
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            // The range is symmetric: a max of 100 with negatives allowed gives -100 to 100, and
            // without them 0 to 100.
            if (allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            // A max of 0 turns off clamping and separator conversion, so the filtered text comes
            // back as typed.
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading minus when allowNegative is true, and only the first comma or
        /// period as the decimal mark. "1.234,5" therefore becomes "1.2345", because the first
        /// separator is taken as the decimal point. Clamping to -max..max, or 0..max without
        /// negatives, happens only when max is not 0.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string character;
            string result = "";
            bool decimalPlace = false;
            short letter;
            string test;
            
            for (letter = 0; letter < @string.Length; letter++)
            {
                character = @string.Substring(letter, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4")
                {
                    result += character;
                }
                else if (character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
                {
                    result += character;
                }
                else if (character == "-" && allowNegative == true && letter == 0)
                {
                    result += character;
                }
                else if ((character == "," || character == ".") && decimalPlace == false)
                {
                    result += character;
                    decimalPlace = true;
                }
            }
            // Check if max is supposed to be used
            if (max != 0)
            {
                test = (12.34).ToString();
                if (test.Contains(",") == true)
                {
                    result = result.Replace(".", ",");
                }
                else if (test.Contains(".") == true)
                {
                    result = result.Replace(",", ".");
                }

                double temporaryFigure = 0.0;
                try
                {
                    // Text that still fails to parse, such as an empty string or a lone separator,
                    // is clamped as 0.
                    temporaryFigure = Convert.ToDouble(result);
                }
                catch (Exception)
                {
                }
                if (temporaryFigure > max)
                {
                    temporaryFigure = max;
                }
                if (allowNegative == true)
                {
                    double min = -max;
                    if (temporaryFigure < min)
                    {
                        temporaryFigure = min;
                    }
                }
                else if (allowNegative == false)
                {
                    if (temporaryFigure < 0.0)
                    {
                        temporaryFigure = 0.0;
                    }
                }
                // The clamped value is formatted again with the current culture, so its separator
                // can differ from the one the user typed.
                result = temporaryFigure.ToString();
            }
            return result;
        }

        /// <summary>
        /// Strings shorter than 12 characters must parse as a long greater than 0. Longer strings
        /// are checked in 10-character chunks instead, each of which must parse with
        /// Convert.ToInt64, and their sign is not tested.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short letter;
            int length;
            long temporaryLong;
            string chars;
            if (@string.Length < 12)
            {
                try
                {
                    temporaryLong = Convert.ToInt64(@string);
                    if (temporaryLong > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // A 25-character string gives 25 / 10 + 1 = 3 chunks covering 30 characters. The
                // appended zeros fill the last chunk, so Substring never runs past the end.
                length = @string.Length / 10 + 1;
                @string = @string + "000000000000000000000";
                try
                {
                    for (letter = 0; letter < length; letter++)
                    {
                        chars = @string.Substring(letter * 10, 10);
                        Convert.ToInt64(chars);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the selected items, then selects the item that now sits where the first removed
        /// item was, so the user stays at the same place in the list.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            int selectedIndexX;
            int itemsCount = listView.Items.Count - 1;
            // Walking from the last index down means removing an item never shifts an index that
            // has not been visited yet.
            for (selectedIndexX = listView.Items.Count - 1; selectedIndexX > -1; selectedIndexX--)
            {
                if (listView.Items[selectedIndexX].Selected == true)
                {
                    // itemsCount ends as the lowest selected index. If nothing was selected it
                    // stays at the last index, and that item gets selected.
                    if (selectedIndexX < itemsCount)
                    {
                        itemsCount = selectedIndexX;
                    }
                    listView.Items.RemoveAt(selectedIndexX);
                }
            }
            if (listView.Items.Count > 0)
            {
                // For example, with five items and items 1 and 3 selected, both are removed and
                // itemsCount is 1, so the item that was originally at index 2 is selected. If the
                // removed items were at the end, the new last item is selected instead.
                if (itemsCount > (listView.Items.Count - 1))
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[itemsCount].Selected = true;
                }
                // Gives the list view focus so the new selection is visible and usable from the
                // keyboard.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text such as "Win32NT 6.1.x.7601 (Windows 7 / Win2008Server R2)". The third
        /// field is the revision of the OS version, and the Windows 7 test reads the build. A
        /// platform outside the three listed is reported as "WinCE".
        /// </summary>
        private String GetInformationOsVersion()
        {
            string result;
            short minor;
            string[] reverseNumber;
            short build;
            int thirdNumber;
            OperatingSystem osVersion = System.Environment.OSVersion;
            PlatformID platform = osVersion.Platform;
            switch (platform)
            {
                case PlatformID.Win32NT: result = "Win32NT";
                    break;

                case PlatformID.Win32S: result = "Win32S";
                    break;

                case PlatformID.Win32Windows: result = "Win32Windows";
                    break;

                default: result = "WinCE";
                    break;
            };
            // When Version is null, only the platform name is returned.
            System.Version version = osVersion.Version;
            if (version != null)
            {
                build = (short)version.Build;
                short major = (short)version.Major;
                minor = (short)version.Minor;
                thirdNumber = version.Revision;
                reverseNumber = new string[9];
                reverseNumber[0] = result;
                reverseNumber[1] = " ";
                reverseNumber[2] = major.ToString();
                reverseNumber[3] = ".";
                reverseNumber[4] = minor.ToString();
                reverseNumber[5] = ".";
                reverseNumber[6] = thirdNumber.ToString();
                reverseNumber[7] = ".";
                reverseNumber[8] = build.ToString();
                result = String.Concat(reverseNumber);
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        result = String.Concat(result, " (WinNT)");
                    }
                    else if (minor == 10)
                    {
                        result = String.Concat(result, " (Windows 98)");
                    }
                    else if (minor == 90)
                    {
                        result = String.Concat(result, " (Windows Me)");
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        result = String.Concat(result, " (Windows 2000)");
                    }
                    else if (minor == 1)
                    {
                        // The XP and Vista labels need an exact build number; any other build
                        // under those versions gets only the numbers.
                        if (build == 2600)
                        {
                            result = String.Concat(result, " (Windows XP)");
                        }
                    }
                    else if (minor == 2 && build == 3790)
                    {
                        result = String.Concat(result, " (Windows XP 64-bit)");
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            result = String.Concat(result, " (Vista / Win2008Server)");
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            result = String.Concat(result, " (Windows 7 / Win2008Server R2)");
                        }
                    }
                    else if (minor == 2)
                    {
                        result = String.Concat(result, " (Windows 8 / Win2012Server)");
                    }
                    else if (minor == 3)
                    {
                        result = String.Concat(result, " (Windows 8.1 / Win2012Server R2)");
                    }

                }
                else if (major == 10)
                {
                    // Major version 10 is labelled the same way whatever its minor version and
                    // build are.
                    result = String.Concat(result, " (Windows 10)");
                }
            }
            return result;
        }

        private String GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception exception)
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }

            IPHostEntry IPhost = System.Net.Dns.GetHostEntry(hostName);
            short counter;
            for (counter = 0; counter < IPhost.AddressList.Length; counter++)
            {
                string address = IPhost.AddressList[counter].ToString();
                if (address == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces before the parts are counted and split with CountWords and
                // GetWords.
                string reverse = address.Replace(".", " ");
                if (CountWords(reverse) == 4)
                {
                    string[] numbers = new string[4];
                    numbers = GetWords(reverse);
                    if (numbers[0].Length < 4 && numbers[1].Length < 4 && numbers[2].Length < 4 && numbers[3].Length < 4)
                    {
                        try
                        {
                            // A part that Convert.ToInt16 cannot parse throws, the exception is
                            // swallowed, and the loop goes on to the next address.
                            if (Convert.ToInt16(numbers[0]) < 1000 && Convert.ToInt16(numbers[1]) < 1000 && Convert.ToInt16(numbers[2]) < 1000 && Convert.ToInt16(numbers[3]) < 1000)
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
        /// Null becomes "". Otherwise apostrophes are replaced with an acute accent and braces with
        /// parentheses, and the text is then cut to at most maxLength characters.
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

        private string ProperSqlString(string text)
        {
            // 999999999 works as "no length limit" for any realistic text.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// The discount is a percentage turned into a factor, so 10 gives 0.9. With
        /// billIntervallDays below 1, price is a yearly amount charged per month of the interval
        /// (/12). Otherwise it is charged per day (/366). For price 1200, amount 2, discount 10 and
        /// 30 days: 2 * 30 * 1200 * 0.9 / 366 = 177.049..., which rounds to 177.05.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Division for currency factor has already been made before CalculateAgreementPrice

            discount = (100 - discount) / 100;

            // 31.  Replaced by 366  to include possible leap year
            double agreementPrice = 0;
            if (billIntervallDays < 1)
            {
                agreementPrice = amount * billIntervall * price * discount / 12;
            }
            else
            {
                agreementPrice = amount * billIntervallDays * price * discount / 366;
            }
            // Multiplying by 100, converting to long and dividing by 100 rounds to two decimals.
            // Convert.ToInt64 rounds to the nearest whole number and sends exact halves to the
            // even neighbour.
            return (Convert.ToDouble(Convert.ToInt64(agreementPrice * 100)) / 100);
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // For example, 100 with 25 percent VAT gives 125. The result is not rounded.
            return (vat + 100)  *  price / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This is the inverse of CalculatePriceInclVat: 125 with 25 percent VAT gives 100 /
            // 125 * 125 = 100. It is also not rounded.
            return 100 / (vat + 100) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // The VAT is rounded to two decimals. For example, 99.99 at 25 percent is 24.9975, and
            // 2499.75 rounds to 2500, giving 25.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        /// <summary>
        /// Price times amount times the discount factor, rounded to two decimals. For example, 10 *
        /// 3 with 15 percent discount gives 25.50.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Price is normally not negative, but it might happen
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Each Increase...Array method returns a new array with the old elements copied in order
        /// and increase extra slots filled with a default value; the caller must use the returned
        /// array. Here the default is "", not null. A negative increase makes the copy loop run
        /// past the end of the shorter new array and throw IndexOutOfRangeException.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int origLength = oldArray.Length;
            int length;
            string[] newArray;
            newArray = new string[origLength + increase];
            for (length = 0; length < oldArray.Length; length++)
            {
                newArray[length] = oldArray[length];
            }
            for (length = oldArray.Length; length < newArray.Length; length++)
            {
                newArray[length] = "";
            }
            return newArray;
        }

        /// <summary>
        /// New slots hold 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int origLength = oldArray.Length;
            int length;
            int[] newArray;
            newArray = new int[origLength + increase];
            for (length = 0; length < oldArray.Length; length++)
            {
                newArray[length] = oldArray[length];
            }
            for (length = oldArray.Length; length < newArray.Length; length++)
            {
                newArray[length] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// New slots hold 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int origLength = oldArray.Length;
            int length;
            short[] newArray;
            newArray = new short[origLength + increase];
            for (length = 0; length < oldArray.Length; length++)
            {
                newArray[length] = oldArray[length];
            }
            for (length = oldArray.Length; length < newArray.Length; length++)
            {
                newArray[length] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// New slots hold 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int origLength = oldArray.Length;
            int length;
            long[] newArray;
            newArray = new long[origLength + increase];
            for (length = 0; length < oldArray.Length; length++)
            {
                newArray[length] = oldArray[length];
            }
            for (length = oldArray.Length; length < newArray.Length; length++)
            {
                newArray[length] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// New slots hold false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int origLength = oldArray.Length;
            int length;
            bool[] newArray;
            newArray = new bool[origLength + increase];
            for (length = 0; length < oldArray.Length; length++)
            {
                newArray[length] = oldArray[length];
            }
            for (length = oldArray.Length; length < newArray.Length; length++)
            {
                newArray[length] = false;
            }
            return newArray;
        }

        /// <summary>
        /// New slots hold the current time, read again for each slot, rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int origLength = oldArray.Length;
            int length;
            DateTime[] newArray;
            newArray = new DateTime[origLength + increase];
            for (length = 0; length < oldArray.Length; length++)
            {
                newArray[length] = oldArray[length];
            }
            for (length = oldArray.Length; length < newArray.Length; length++)
            {
                DateTime dateTime = DateTime.Now;
                newArray[length] = dateTime;
            }
            return newArray;
        }

        /// <summary>
        /// New slots hold 0.0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int origLength = oldArray.Length;
            int length;
            double[] newArray;
            newArray = new double[origLength + increase];
            for (length = 0; length < oldArray.Length; length++)
            {
                newArray[length] = oldArray[length];
            }
            for (length = oldArray.Length; length < newArray.Length; length++)
            {
                newArray[length] = 0.0;
            }
            return newArray;
        }

        /// <summary>
        /// Without a cancellation, the end is length * 100 months after the start. With one, the
        /// end moves forward one agreement period at a time until it is not earlier than cancelDate
        /// plus cancelTime months. For example, with a length of 12 and a cancellation 20 months
        /// after the start plus 3 months of notice (23 months), the end moves from 12 to 24 months
        /// and stops there.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false) 
            {
                return agreementStart.AddMonths(length * 100);
            }
            short counter;
            DateTime lastEndDate = agreementStart.AddMonths(length);
            DateTime cancelAddTime = cancelDate.AddMonths(cancelTime);
            // The loop stops after at most 999 passes, so the end can lie at most 1000 periods
            // after the start.
            for (counter = 0; counter < 999; counter++)
            {
                if (cancelAddTime > lastEndDate)
                {
                    lastEndDate = agreementStart.AddMonths(length * (counter + 2));
                }
            }
            return lastEndDate;
        }

        /// <summary>
        /// Any language code other than the four listed gets the text in the else branch. The box
        /// title comes from strStandard_Message.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string message;
            if (this.selectedLanguage == "en")
            {
                message = "The user has no permission.";
            }
            else if (this.selectedLanguage == "no")
            {
                message = "Brukeren mangler tillatelse.";
            }
            else if (this.selectedLanguage == "de")
            {
                message = "Brugeren mangler tilladelse.";
            }
            else if (this.selectedLanguage == "fi")
            {
                message = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                message = "Användaren saknar behörighet.";
            }
            MessageBox.Show(message, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string GetStringFromInternetAddress(string address)
        {
            // In this function, extensions, routes etcetera are removed for a search of related text
            // The function is mainly used for (CustomerNames)
            string addressOriginal = address;
            if (address.Contains("."))
            {
                // Remove extensions etc and replace the . with space
                address = address.Replace("."," ");

                short counter;
                for (counter = 0; counter < address.Length; counter++)
                {
                    if (address.Substring(counter , 1) == "@")
                    {
                        break;
                    }
                }
                // When no "@" is found, counter equals the length and nothing is cut.
                if (counter < address.Length)
                {
                    address = address.Substring(0 , counter);
                }

                if (String.IsNullOrEmpty(address.Trim()))
                {
                    return addressOriginal;
                }
                string[] words;
                words = this.GetWords(address, " ");
                string remaining = "";
                for (counter = 0; counter < words.Length; counter++)
                {
                    if (words[counter].Length > 4)
                    {
                        if (!words[counter].Contains(":"))
                        {
                            if (!words[counter].Contains("/"))
                            {
                                if (!words[counter].Contains(","))
                                {
                                    if (remaining != "")
                                    {
                                        remaining = remaining + " ";
                                    }
                                    remaining = remaining + words[counter];
                                }
                            }
                        }
                    }
                }
                // If every word was filtered out, the original input is returned instead of an
                // empty string.
                if (remaining == "")
                {
                    return addressOriginal;
                }
                return remaining;
            }
            return address;
        }

        /// <summary>
        /// Appends one record of three length-prefixed strings (date text, internal text, exception
        /// message) to ErrorLog.bin, trying up to maxSaveAttempts times. It sleeps
        /// timeBetweenSaveLoad milliseconds after each failure and returns true on the first
        /// success. The path is a plain concatenation, so binDirectory must end with a directory
        /// separator. A maxSaveAttempts of 0 or less writes nothing and returns false.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            BinaryWriter binaryWriter;
            for (int writeAttempts = 0; writeAttempts < this.maxSaveAttempts; writeAttempts++)
            {
                try
                {
                    fileStream = new FileStream(this.binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    binaryWriter = new BinaryWriter(fileStream);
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
                        // If the FileStream constructor itself threw, fileStream is still null or
                        // already closed; the exception from Close is swallowed so the next
                        // attempt can go ahead.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);
                    continue;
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
            // Pair with ProcessStop; the wait cursor stays on this form until ProcessStop resets
            // it.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Returns the difference between the including-VAT price as formatted by ConvertToPrice
        /// and the formatted VAT plus the formatted excluding-VAT price. A nonzero difference is
        /// pushed 0.00001 further from zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string locale = "";

            // Check how floating point decimal about to 1.2 is sent
            string temporaryX = Convert.ToString(1.2);
            if (temporaryX.Contains(",") == true)
            {
                locale = ",";
            }
            if (temporaryX.Contains(".") == true)
            {
                locale = ".";
            }

            double dblTemporaryPriceIncl, dblTemporaryPriceExcl;
            dblTemporaryPriceIncl = dblPriceIncl;
            dblTemporaryPriceExcl = dblPriceExcl;
            string text = ConvertToPrice(currency, dblVat.ToString(), false, false);
            dblVat = Convert.ToDouble(text.Replace(",", locale).Replace(".", locale));
            text = ConvertToPrice(currency, dblTemporaryPriceExcl.ToString(), false, false);
            dblTemporaryPriceExcl = Convert.ToDouble(text.Replace(",", locale).Replace(".", locale));
            text = ConvertToPrice(currency, dblTemporaryPriceIncl.ToString(), true, false);
            // Every operand has passed through ConvertToPrice, so the difference measures what the
            // formatting changed and not the raw double values.
            double decimals = Convert.ToDouble(text.Replace(",", locale).Replace(".", locale)) - dblVat - dblTemporaryPriceExcl;
            if (decimals > 0.0)
            {
                decimals += 0.00001;
            }
            else if (decimals < 0.0)
            {
                decimals -= 0.00001;
            }
            return decimals;
        }

        /// <summary>
        /// Each character is encoded with Encoding.ASCII and its byte must match one of the
        /// accepted codes or ranges below. The first byte that matches none of them returns false,
        /// and an empty string returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            // All allowed characters return true
            byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(@string);
            for (int counter = 0; counter < asciiBytes.Length; counter++)
            {
                byte asciiByte = asciiBytes[counter];
                if (asciiByte == 45)
                {
                    continue;
                }
                else if (asciiByte > 96 && asciiByte < 123)
                {
                    continue;
                }
                else if (asciiByte > 64 && asciiByte < 91)
                {
                    continue;
                }
                else if (asciiByte == 95)
                {
                    continue;
                }
                else if (asciiByte > 47 && asciiByte < 58)
                {
                    continue;
                }
                else if (asciiByte == 33)
                {
                    continue;
                }
                else if (asciiByte > 34 && asciiByte < 40)
                {
                    continue;
                }
                else if (asciiByte == 42 || asciiByte == 43 || asciiByte == 47)
                {
                    continue;
                }
                else if (asciiByte == 63)
                {
                    continue;
                }
                else if (asciiByte == 95 || (asciiByte > 93 && asciiByte < 97) || asciiByte == 96)
                {
                    continue;
                }
                else if (asciiByte == 46)
                {
                    continue;
                }
                else if (asciiByte >= 192)
                {
                    continue;
                }
                else if (asciiByte == 156 || asciiByte == 142 || asciiByte == 158 || asciiByte == 159)
                {
                    continue;
                }
                else if (asciiByte == 140 || asciiByte == 61 || asciiByte == 43)
                {
                    continue;
                }
                else if (asciiByte > 122 && asciiByte < 127)
                {
                    continue;
                }
                else if (asciiByte == 64)
                {
                    if (email == true)
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
            return true;
        }

        private bool CheckValidInternetCharacters(string @string)
        {
            // Checks as an email address, so that byte is allowed.
            return this.CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Larger values get larger steps: 150 steps by 10, 1500 by 100, and any value below 20,
        /// negatives included, by 1. At 200000 or above the Increment is left unchanged.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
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
        /// Colors the label with colorChangedText to mark it as changed.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Marks a changed date picker by coloring its calendar title and calendar text with
        /// colorChangedText.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text, then strips leading zeros one at a time. "0012" gives "12", " 007 "
        /// gives "7", and "000" gives an empty string. The loop is bounded by the trimmed length,
        /// and the inner length check stops it once the text is empty.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            
            int counter;
            int length = @string.Length;
            for (counter = 0; counter < length; counter++)
            {
                if (@string.Length > 0)
                {
                    if (@string.Substring(0, 1) == "0")
                    {
                        @string = @string.Substring(1, @string.Length - 1);
                    }
                    else
                    {
                        break;
                    }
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
