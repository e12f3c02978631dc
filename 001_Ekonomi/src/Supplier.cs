/*
 * Collects helper methods for the Supplier form: fitting a window onto the screens, mod-11 check
 * digits, filtering and clamping numbers typed as text, price and VAT arithmetic rounded to cents,
 * growing arrays by copying, agreement end dates, OS and IP information, and appending entries to
 * an error log file. The methods share form state such as selectedLanguage for message text,
 * autoScaleRatioX/Y for minimum sizes, colorChangedText for marking edits, and binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad for logging. GetInformationIpAddress reports a failed
 * host name lookup through SaveErrorLogEntry. ProcessStart and ProcessStop only swap the form
 * cursor, so callers pair them themselves.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

namespace Ekonomi
{
    public partial class Supplier : Form
    {
        /// <summary>
        /// Pulls the form back onto the desktop and enlarges its minimum size by the auto-scale
        /// ratios. The width limit is the sum of every screen's working-area width, and the height
        /// limit is the primary screen's working-area height. Steps run in order: an optional
        /// prompt to reset the position, then the right and bottom edges are pushed inside, then
        /// the window is shrunk, then MinimumSize is scaled. Example: two screens 1920 wide give
        /// totalWidth 3840, so a form at X 3900 triggers the prompt.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            const bool findPrimaryScreen = true;

            string response;
            // totalHeight keeps 700 only when no screen reports Primary. Widths are added as if
            // the screens sat side by side, whatever their real arrangement.
            int totalWidth = 0, totalHeight = 700;

            foreach (Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.Primary == findPrimaryScreen)
                {
                    totalHeight = screen.WorkingArea.Height;
                }
                totalWidth = screen.WorkingArea.Width + totalWidth;
            }

            // Check if the wanted location lies outside the workspacr area.
            if (totalWidth < form.Location.X + 3 || totalHeight < form.Location.Y + 3)
            {
                // Any language code other than en, no, de or fi falls through to the final text.
                if (selectedLanguage == "en")
                {
                    response = "The program is located outside the desktop's workspace. Do you want to restore the " +
                        "position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    response = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen " +
                        "til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    response = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    response = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    response = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för " +
                        "programmed?";
                }
                // Answering No returns at once, so the edge, size and minimum-size steps below are
                // skipped as well. Answering Yes moves the form to (3, 3) and goes on.
                if (MessageBox.Show(this, response, GetMessageTitle(response), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // Shifts the form left so its right edge fits. Example: totalWidth 1920, width 800 and
            // X 1500 give X 1120. A form wider than the whole area is held at X 3.
            if (form.Location.X + form.Width > totalWidth)
            {
                int newPoint = totalWidth - form.Width;
                if (newPoint < 3) { newPoint = 3; }
                form.Location = new Point(newPoint, form.Location.Y);
            }
            // Same as the horizontal step, using totalHeight and the form height.
            if (form.Location.Y + form.Height > totalHeight)
            {
                int newPoint = totalHeight - form.Height;
                if (newPoint < 3) { newPoint = 3; }
                form.Location = new Point(form.Location.X, newPoint);
            }
            // A position left of or above the virtual screen origin is moved to 3 on that axis
            // only.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) { form.Location = new Point(3, form.Location.Y); }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) { form.Location = new Point(form.Location.X, 3); }
            
            // Check if the size is bigger than the workspace area.
            if (form.Width > totalWidth)
            {
                int newWidth = totalWidth - 6;  // 6 px less to make sure that the borders are visible.
                // MinimumSize wins over fitting, so a form with a large minimum width can still
                // stay wider than the workspace.
                if (newWidth < form.MinimumSize.Width) { newWidth = form.MinimumSize.Width; }
                form.Size = new Size(newWidth, form.Height);
            }
            if (form.Height > totalHeight)
            {
                int newHeight = totalHeight - 6; // 6 px less to make sure that the borders are visible.
                if (newHeight < form.MinimumSize.Height) { newHeight = form.MinimumSize.Height; }
                form.Size = new Size(form.Width, newHeight);
            }
            
            // Check that the form minimum sizes respects the ratio settings.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1 )
            {
                // Skipped only when both dimensions have equal minimum and maximum, which is a
                // fixed-size form.
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double parentRatioX;
                    double parentRatioY;
                    // Only the given share of the extra scale is applied. Example: autoScaleRatioX
                    // 1.4 with ratioX 0.25 gives 0.4 * 0.25 + 1 = 1.1, so a minimum width of 600
                    // becomes 660. A ratio below 1 on one axis gives a factor under 1 and shrinks
                    // that axis.
                    parentRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    parentRatioY = (autoScaleRatioY - 1) * ratioY + 1;

                    // check minimum size of the form.
                    int totalDesiredWidth = form.MinimumSize.Width;
                    int totalDesiredHeight = form.MinimumSize.Height;
                    // Change minimum width.
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {                                                        // Calculate desired  with.
                        // Convert.ToInt32 rounds to the nearest integer, sending an exact .5 to
                        // the even value.
                        totalDesiredWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * parentRatioX);
                        if (totalDesiredWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize width of 0 means no maximum in Windows Forms, so the
                            // scaled value is then kept uncapped.
                            if (form.MaximumSize.Width > 0) { totalDesiredWidth = form.MaximumSize.Width; }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {                                                        // Calculate the desired height.
                        totalDesiredHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * parentRatioY);
                        if (totalDesiredHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0) { totalDesiredHeight = form.MaximumSize.Height; }
                        }
                    }
                    // Both dimensions are written together; one that was skipped keeps its
                    // original minimum.
                    form.MinimumSize = new Size(totalDesiredWidth, totalDesiredHeight);
                }
            }
        }

        private void CheckFormValues(Form form)
        {
            // Weights 0.25 horizontally and 0.5 vertically, so a quarter and a half of the
            // auto-scale growth reach the minimum size.
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a mod-11 check digit over the digits of number, read from the rightmost digit.
        /// Without multipliers the weights cycle 2 to 7; with them, the first multiplier weights
        /// the last digit. Example: "123" gives 3*2 + 2*3 + 1*4 = 16, remainder 5, and check digit
        /// 11 - 5 = 6. Remainder 0 gives "0" and remainder 1 gives 10, which is replaced by charX.
        /// Empty input after filtering gives "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Both strings go through OnlyKeepNumbersInString first; if multipliers ends up empty
            // the default 2 to 7 weights are used.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (String.IsNullOrEmpty(number)) { return ""; }
            if (multipliers.Length > 0)
            {
                // Doubles the pattern until it covers every digit. Example: "27" with a five-digit
                // number becomes "2727", then "27272727"; extra multipliers are ignored.
                for (int counter = 0; multipliers.Length < number.Length; counter++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] numArray;
            double result;
            int sum, iNum;
            short iMult;
            short multiplierInt;
            short i, x;

            numArray = new int[number.Length];
            for (iNum = 0; iNum < numArray.Length; iNum++) { numArray[iNum] = 0; }
            for (i = 0; i < number.Length; i++)
            {
                // numArray[0] holds the last digit, so index i is the i-th digit from the right.
                numArray[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            iMult = 2;
            sum = 0;
            if (multipliers == "")
            {
                for (i = 0; i < numArray.Length; i++)
                {
                    sum = (numArray[i] * iMult) + sum;
                    iMult = (short)(iMult + 1);
                    // The weight runs 2, 3, 4, 5, 6, 7 and then starts again at 2.
                    iMult = iMult <= 7 ? iMult : (short)2;
                }
            }
            else
            {
                for (x = 0; x < numArray.Length; x++)
                {
                    // multipliers[x] pairs with the x-th digit from the right, so the multiplier
                    // string is applied right to left over the number.
                    multiplierInt = Convert.ToInt16(multipliers.Substring(x, 1));
                    sum = (Convert.ToInt32(multiplierInt)) * numArray[x] + sum;
                }
            }
            double dblSum = Convert.ToDouble(sum);
            dblSum = dblSum / 11;
            // This is the fractional part of sum / 11, which is remainder / 11. The 0.001
            // tolerance absorbs floating-point error when the remainder is zero.
            result = dblSum - Convert.ToDouble((sum / 11));
            if (result < 0.001 && result > -0.001)
            {
                return "0";
            }
            else
            {
                // 11 - fraction * 11 equals 11 - remainder. Convert.ToInt16 rounds away the small
                // floating error, so 5.9999999 still gives 6.
                result = 11 - result * 11;
                string checkDigit = Convert.ToInt16(result) == 10 ? charX : Convert.ToInt16(result).ToString();
                return checkDigit;
            }
        }

        private string GetMod11(string number, string multipliers)
        {
            // Uses "X" when the computed digit would be 10.
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            // Default weights 2 to 7 and "X" for a result of 10.
            return GetMod11(number, "", "X");
        }

        private string GetIntFromString(string @string, bool allowNegative)
        {
            // With max 0 the three-argument overload passes min 0 too, even when negatives are
            // allowed, because -0 is 0.
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only digits, plus a leading minus sign when allowNegative is set or min is
        /// negative. Clamping happens only when max &gt; 0 or min &lt; 0. Text that does not
        /// parse then becomes 0 before clamping. With max 100 and min -100, "-250kr" gives
        /// "-100". With max 0 and min 0 the digits come back unclamped, possibly as "".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            const bool trueValue = true;

            @string = @string.Trim();
            string thisCharacter, intString = "";
            long value;
            short counter;
            bool useNegative;
            // A minus is kept only as the first character of the trimmed text, so "12-3" loses its
            // minus and becomes "123".
            if (min < 0 || allowNegative) { useNegative = trueValue; } else { useNegative = false; }

            for (counter = 0; counter < @string.Length; counter++)
            {
                thisCharacter = @string.Substring(counter, 1);
                // Every other character is dropped, including decimal separators, so "1 234,56"
                // becomes "123456".
                if (thisCharacter == "0" || thisCharacter == "1" || thisCharacter == "2" || thisCharacter == "3"
                    || thisCharacter == "4" || thisCharacter == "5" || thisCharacter == "6" || thisCharacter == "7"
                    || thisCharacter == "8" || thisCharacter == "9" || (thisCharacter == "-" && useNegative == trueValue && counter == 0))
                {
                    intString = intString + thisCharacter;
                }
            }

            // Check for maximum value.
            if (max > 0 || min < 0)
            {
                value = 0;
                // Empty text, a lone "-" or a number too large for Int64 makes the parse throw;
                // the value then stays 0.
                try { value = Convert.ToInt64(intString); }
                catch (Exception) { }
                // max is tested first. With max 0 and min -50, "30" becomes "0" while "-80"
                // becomes "-50".
                if (value > max) { value = max; }
                else if (value < min) { value = min; }
                intString = value.ToString();
            }

            return intString;
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            const bool trueValue = true;

            // Allowing negatives makes the range symmetric: max 100 gives -100 to 100.
            if (allowNegative == trueValue) { return GetIntFromString(@string, trueValue, max, -max); }
            return GetIntFromString(@string, allowNegative, max, 0);
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            // max 0.0 turns off clamping, so the filtered text comes back with its separator as
            // typed.
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading minus when allowed, and only the first comma or period; later
        /// separators are dropped. Example: "1.234,5" becomes "1.2345". A nonzero max also parses,
        /// clamps and reformats the value.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            const bool trueValue = true;

            @string = @string.Trim();
            string thisCharacter;
            string fixedString = "";
            double value;
            short counter;
            string stringType;
            bool usedSeparator = false;

            for (counter = 0; counter < @string.Length; counter++)
            {
                thisCharacter = @string.Substring(counter, 1);
                if (thisCharacter == "0" || thisCharacter == "1" || thisCharacter == "2" || thisCharacter == "3"
                    || thisCharacter == "4" || thisCharacter == "5" || thisCharacter == "6" || thisCharacter == "7"
                    || thisCharacter == "8" || thisCharacter == "9" || (thisCharacter == "-" && allowNegative == trueValue && counter == 0))
                {
                    fixedString = fixedString + thisCharacter;
                }
                else if ((thisCharacter == "," || thisCharacter == ".") && usedSeparator == false)
                {
                    fixedString = fixedString + thisCharacter;
                    usedSeparator = trueValue;
                }
            }

            // Check for maximum value.
            if (max != 0)
            {
                double thisValue = 12.34;
                stringType = thisValue.ToString();
                if (stringType.Contains(","))
                {
                    fixedString = fixedString.Replace(".", ",");
                }
                else if (stringType.Contains("."))
                {
                    fixedString = fixedString.Replace(",", ".");
                }

                value = 0.0;
                // Text that does not parse, such as "" or "-", counts as 0.
                try { value = Convert.ToDouble(fixedString); }
                catch (Exception) { }

                if (value > max) { value = max; }

                if (allowNegative == trueValue)
                {
                    // Negatives are limited to -max. Example: max 50 turns "-80" into -50.
                    double negativeLimit = -max;
                    if (value < negativeLimit) { value = negativeLimit; }
                }
                else if (allowNegative == false && value < 0)
                {
                    value = 0;
                }
                // Reformatted with the current culture, so this path returns the culture's
                // separator while the max 0 path keeps the typed one.
                fixedString = value.ToString();
            }
            return fixedString;
        }

        /// <summary>
        /// Tells whether the text holds a whole number. Under 12 characters it must parse as Int64
        /// and be above zero, so "0", "-5" and "" give false. Longer text is checked in
        /// 10-character chunks that must each parse as Int64.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short counter;
            // Check what kind of string.
            byte stringType;
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0) { stringType = 1; }
                    else { stringType = 0; }
                }
                catch (Exception) { return false; }
            }
            else
            {
                // Check the last part of the string.
                short setsOfTen;
                string part;

                // Example: 25 characters give 3 chunks, covering characters 0 to 29.
                setsOfTen = (short)(@string.Length / 10 + 1);
                // The 21 padding zeros keep the last Substring inside the string, because the
                // chunks reach at most 10 characters past the original end.
                @string = @string + "000000000000000000000";

                for (counter = 0; counter < setsOfTen; counter++)
                {
                    part = @string.Substring(counter * 10, 10);
                    try { Convert.ToInt64(part); }
                    catch (Exception) { return false; }
                }
                return true;
            }

            // Check which parse has been used.
            if (stringType == 1) { return true; } else { return false; }
        }

        /// <summary>
        /// Removes the selected items and then selects the item now at the lowest removed position,
        /// or the last item when that position is past the end. Walking from the end keeps the
        /// indexes still to be visited valid during RemoveAt. Example: five items with 1 and 3
        /// selected leave three items, and the item now at index 1 is selected. When nothing
        /// remains, nothing is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            const bool itemIsSelected = true;

            int counter;
            int makeItemVisible = listView.Items.Count - 1;
            for (counter = listView.Items.Count - 1; counter > -1;
                counter = counter - 1)
            {
                if (listView.Items[counter].Selected == itemIsSelected)
                {
                    // Because the loop counts down, each match has a smaller index than the one
                    // before, so this keeps the lowest removed index.
                    if (counter >= makeItemVisible) { makeItemVisible = makeItemVisible; } else { makeItemVisible = counter; }
                    listView.Items.RemoveAt(counter);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < makeItemVisible)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else { listView.Items[makeItemVisible].Selected = true; }
                // Gives focus to the list so the new selection shows.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds "Platform major.minor.revision.build" with a known Windows name appended where
        /// the numbers match. Any platform that is not one of the three Win32 values is labelled
        /// WinCE. The revision comes from the OS version.
        /// </summary>
        private string GetInformationOsVersion()
        {
            //Get Operating system information.
            OperatingSystem osInformation = Environment.OSVersion;

            //Get version and platform ID.
            string software;
            //Get version numbers.
            short buildNumber, major, minor;
            int releaseNumber;

            if (osInformation.Platform == PlatformID.Win32NT)
            {
                software = "Win32NT";
            }
            else if (osInformation.Platform == PlatformID.Win32S)
            {
                software = "Win32S";
            }
            else if (osInformation.Platform == PlatformID.Win32Windows)
            {
                software = "Win32Windows";
            }
            else
            {
                software = "WinCE";
            }
            var version = osInformation.Version;
            if (version == null) return software;
            // The other version parts are cast to short, so values above 32767 wrap
            // around.
            buildNumber = (short)version.Build;
            major = (short)version.Major;
            minor = (short)version.Minor;
            releaseNumber = version.Revision;
            // The third and fourth fields are swapped compared with Version.ToString(), which
            // prints build before revision.
            software = software + " " + major + "." + minor + "." +
                       releaseNumber + "." + buildNumber;
            // Some labels need an exact or minimum build, while 6.2, 6.3 and any major 10 are
            // labelled from major and minor alone. Numbers that match no branch get no label.
            if (major == 4)
            {
                if (minor == 1)
                {
                    software = software + " (WinNT)";
                }
                else if (minor == 10)
                {
                    software = software + " (Windows 98)";
                }
                else if (minor == 90)
                {
                    software = software + " (Windows Me)";
                }
            }
            else if (major == 5)
            {
                if (minor == 0)
                {
                    software = software + " (Windows 2000)";
                }
                else if (minor == 1)
                {
                    // Minor 1 is labelled only for build 2600 exactly; any other build stays
                    // unlabelled.
                    if (buildNumber == 2600)
                    {
                        software = software + " (Windows XP)";
                    }
                }
                else if (minor == 2)
                {
                    if (buildNumber == 3790)
                    {
                        software = software + " (Windows XP 64-bit)";
                    }
                }
            }
            else if (major == 6)
            {
                if (minor == 0)
                {
                    if (buildNumber == 6000)
                    {
                        software = software + " (Vista / Win2008Server)";
                    }
                }
                else if (minor == 1)
                {
                    // Any build of 7600 or more on 6.1 gets this label.
                    if (buildNumber >= 7600)
                    {
                        software = software + " (Windows 7 / Win2008Server R2)";
                    }
                }
                else if (minor == 2)
                {
                    software = software + " (Windows 8 / Win2012Server)";
                }
                else if (minor == 3)
                {
                    software = software + " (Windows 8.1 / Win2012Server R2)";
                }
            }
            else if (major == 10)
            {
                software = software + " (Windows 10)";
            }
            return software;
        }
        
        /// <summary>
        /// Returns the first address of the local host written as four dot-separated groups of at
        /// most three digits, or "". A failed host name lookup is logged through SaveErrorLogEntry
        /// and also gives "".
        /// </summary>
        private string GetInformationIpAddress()
        {
            string[] words = new string[4];
            short counter;
            string ipAddress;
            string tempIPAddress = "";
            string fixedIpAddress;

            try { tempIPAddress = Dns.GetHostName(); }
            catch (Exception errorMessage)
            {
                DateTime dateTimeNow = System.DateTime.Now;
                SaveErrorLogEntry(dateTimeNow, "Exception on System::Net::Dns::GetHostName()", errorMessage.Message);
                return "";
            }
            
            IPHostEntry arrIPAddress = System.Net.Dns.GetHostEntry(tempIPAddress);

            for (counter = 0; counter < arrIPAddress.AddressList.Length; counter++)
            {
                ipAddress = arrIPAddress.AddressList[counter].ToString();
                if (ipAddress == "127.0.0.1") { return ""; }
                // Dots become spaces so CountWords and GetWords can split the groups; only a
                // result of four words is checked further.
                fixedIpAddress = ipAddress.Replace(".", " ");
                if (CountWords(fixedIpAddress) == 4)
                {
                    words = GetWords(fixedIpAddress);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            // Each group must convert to Int16 and be below 1000. A conversion
                            // failure is swallowed and the loop moves on to the next address.
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000
                                && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                            { return ipAddress; }
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Swaps quote characters for an acute accent and braces for parentheses, then cuts the
        /// text to maxLength. Example: "{a'b}" becomes "(a´b)". Null gives "".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null) { return ""; }
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength) { text = text.Substring(0, maxLength); }
            return text;
        }

        private string ProperSqlString(string text)
        {
            // 999999999 is the default length, so in practice nothing is cut.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Price for one billing period. With billIntervallDays below 1, billIntervall counts
        /// months out of 12; otherwise the days count out of 366. Example: price 1200, amount 2,
        /// discount 10, interval 3 and days 0 give 2 * 3 * 1200 * 0.9 / 12 = 540.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // The discount is a percentage turned into a factor: 10 becomes 0.9.
            discount = (100 - discount) / 100;
            double result;
            if (billIntervallDays < 1)
            {
                result = amount * billIntervall * price * discount / 12;
            }
            else
            {
                result = amount * billIntervallDays * price * discount / 366;
            }
            // Rounds to whole cents; Convert.ToInt64 sends an exact half to the even value.
            return (Convert.ToDouble(Convert.ToInt64(result * 100))) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: price 100 at VAT 25 gives 125. The result is not rounded.
            return (vat + 100) * price / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Inverse of CalculatePriceInclVat: 125 at VAT 25 gives 100, not rounded.
            return ((100 / (vat + 100)) * priceIncl);
        }

        private double CalculateVat(double price, double vat)
        {
            // VAT amount rounded to cents: 99.99 at 25 gives 24.9975, which rounds to 25.00.
            return (Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100))) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: price 10, amount 3 and discount 10 give 27.00.
            return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100))) / 100;
        }

        /// <summary>
        /// Returns a new array longer by increase, with the old values copied to the front and the
        /// new slots set to "". increase must be zero or more; a negative value makes the copy loop
        /// index past the new array. The caller has to use the returned array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int currentArray, counter;
            string[] newArray;
            
            int oldArrayLength = oldArray.Length;
            newArray = new string[oldArrayLength + increase];
            for (counter = 0; counter < oldArrayLength; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            currentArray = oldArray.Length;
            if (currentArray < newArray.Length)
            {
                for (currentArray = currentArray; currentArray < newArray.Length; currentArray++)
                {
                    newArray[currentArray] = "";
                }
            }
            return newArray;
        }

        /// <summary>
        /// Same copy-and-grow pattern as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int currentArray, counter;
            int[] newArray;
            
            int oldArrayLength = oldArray.Length;
            newArray = new int[oldArrayLength + increase];
            for (counter = 0; counter < oldArrayLength; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            currentArray = oldArray.Length;
            if (currentArray < newArray.Length)
            {
                for (currentArray = currentArray; currentArray < newArray.Length; currentArray++)
                {
                    newArray[currentArray] = 0;
                }
            }
            return newArray;
        }

        /// <summary>
        /// Same copy-and-grow pattern for short values, new slots 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int currentArray, counter;
            short[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new short[oldArrayLength + increase];
            for (counter = 0; counter < oldArrayLength; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            currentArray = oldArray.Length;
            if (currentArray < newArray.Length)
            {
                for (currentArray = currentArray; currentArray < newArray.Length; currentArray++)
                {
                    newArray[currentArray] = 0;
                }
            }
            return newArray;
        }
        
        /// <summary>
        /// Same copy-and-grow pattern for long values, new slots 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int currentArray, counter;
            long[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new long[oldArrayLength + increase];
            for (counter = 0; counter < oldArrayLength; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            currentArray = oldArray.Length;
            if (currentArray < newArray.Length)
            {
                for (currentArray = currentArray; currentArray < newArray.Length; currentArray++)
                {
                    newArray[currentArray] = 0;
                }
            }
            return newArray;
        }

        /// <summary>
        /// Same copy-and-grow pattern for bool values, new slots false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int currentArray, counter;
            bool[] newArray;
            
            int oldArrayLength = oldArray.Length;
            newArray = new bool[oldArrayLength + increase];
            for (counter = 0; counter < oldArrayLength; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            currentArray = oldArray.Length;
            if (currentArray < newArray.Length)
            {
                for (currentArray = currentArray; currentArray < newArray.Length; currentArray++)
                {
                    newArray[currentArray] = false;
                }
            }
            return newArray;
        }

        /// <summary>
        /// Same copy-and-grow pattern, but new slots get the current time.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int currentArray, counter;
            DateTime[] newArray;
            
            int oldArrayLength = oldArray.Length;
            newArray = new DateTime[oldArrayLength + increase];
            for (counter = 0; counter < oldArrayLength; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            currentArray = oldArray.Length;
            if (currentArray < newArray.Length)
            {
                for (currentArray = currentArray; currentArray < newArray.Length; currentArray++)
                {
                    // DateTime.Now is read once per slot, so the new entries can differ slightly
                    // from each other.
                    DateTime dateTimeNow = System.DateTime.Now;
                    newArray[currentArray] = dateTimeNow;
                }
            }
            return newArray;
        }

        /// <summary>
        /// Same copy-and-grow pattern for double values, new slots 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int currentArray, counter;
            double[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new double[oldArrayLength + increase];
            for (counter = 0; counter < oldArrayLength; counter++)
            {
                newArray[counter] = oldArray[counter];
            }
            currentArray = oldArray.Length;
            if (currentArray < newArray.Length)
            {
                for (currentArray = currentArray; currentArray < newArray.Length; currentArray++)
                {
                    newArray[currentArray] = 0;
                }
            }
            return newArray;
        }

        /// <summary>
        /// Without cancellation the end lies 100 periods after the start. With cancellation the end
        /// starts one period after the start and moves forward one period at a time while the
        /// cancel date plus cancelTime months still lies after it. Example: length 12, cancel date
        /// 14 months after the start, cancelTime 3: the limit is month 17, so the end moves from
        /// month 12 to month 24.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, Boolean canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length*100);
            }
            DateTime result = agreementStart.AddMonths(length);
            short counter;
            DateTime cancelDateTime = cancelDate.AddMonths(cancelTime);
            for (counter = 0; counter < 999; counter++)
            {
                // counter + 2 only grows, so each match moves the end by one more period. All 999
                // passes always run, which limits the end to 1000 periods after the start.
                if (cancelDateTime > result) { result = agreementStart.AddMonths(length * (counter + 2)); }
            }
            return result;
        }

        private void NoUserAccessMessage()
        {
            string message;
            // Any language code other than en, no, de or fi gets the last text.
            if (selectedLanguage == "en") { message = "The user has no permission."; }
            else if (selectedLanguage == "no") { message = "Brukeren mangler tillatelse."; }
            else if (selectedLanguage == "de") { message = "Brugeren mangler tilladelse."; }
            else if (selectedLanguage == "fi") { message = "Käyttäjälle puuttuu lupa."; }
            else { message = "Användaren saknar behörighet."; }
            // Shown without an owner window, with strStandard_Message as the caption.
            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        private string GetStringFromInternetAddress(string address)
        {
            string tempAddress;
            short counter;
            string result;
            string[] words;
            string initialAddress = address;
            if (!address.Contains(".")) { return address; }
            address = address.Replace(".", " ");
            for (counter = 0; counter < address.Length; counter++)
            {
                if (address.Substring(counter, 1) == "@")
                {
                    address = address.Substring(0, counter);
                    break;
                }
            }

            tempAddress = address.Trim();

            // An address that starts with "@", or is empty before it, returns the original text.
            if (String.IsNullOrEmpty(tempAddress)) { return initialAddress; }
            
            words = GetWords(address, " ");
            result = "";
            for (counter = 0; counter < words.Length; counter++)
            {
                if (words[counter].Length > 4 && !words[counter].Contains(":") && !words[counter].Contains("/") && !words[counter].Contains(",")) {
                    if (result != "") { result = result + " "; }
                    result = result + words[counter];
                }
            }
            // When no word qualifies, such as in "a.b", the original text is returned.
            if (result == "") { return initialAddress; }
            return result;
        }
        
        /// <summary>
        /// Appends one entry of three strings to ErrorLog.bin in binDirectory. BinaryWriter writes
        /// each string with a length prefix, so a reader must read three strings per entry in this
        /// order. It tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad after each
        /// failure, and returns false when all attempts fail.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream filestream = null;
            BinaryWriter createLogFile;
            int attempts = 0;

            while (attempts < maxSaveAttempts)
            {
                try
                {
                    filestream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    createLogFile = new BinaryWriter(filestream);
                    // The time is stored as text in the current culture's format.
                    createLogFile.Write(dateTime.ToString());
                    createLogFile.Write(internalError);
                    createLogFile.Write(exceptionError);
                    filestream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // Closing releases the file so the next attempt can open it. If the FileStream
                    // was never opened, filestream is null and the resulting exception is
                    // swallowed.
                    try { filestream.Close(); } catch (Exception) { }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                attempts = attempts + 1;
            }
            try { filestream.Close(); } catch (Exception) { }
            return false;
        }

        public void ProcessStart()
        {
            // Only changes this form's cursor; ProcessStop sets it back.
            Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Returns the gap between the price including VAT and the sum of VAT and the price
        /// excluding VAT, after all three pass through ConvertToPrice. Only the including-VAT price
        /// is passed true as the third argument.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            const bool trueValue = true;

            string decimalSeparator = "";
            double doubleValue;
            // Formatting 1.2 shows the culture's decimal separator; the second test wins if both
            // characters appear.
            string testValue = Convert.ToString(1.2);
            if (testValue.Contains(",") == trueValue) { decimalSeparator = ","; }
            if (testValue.Contains(".") == trueValue) { decimalSeparator = "."; }
            
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));

            doubleValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;
            // A nonzero gap is pushed 0.00001 further from zero: -0.01 becomes -0.01001, and 0
            // stays 0.
            if (doubleValue > 0)
            {
                doubleValue = doubleValue + 0.00001;
            }
            else if (doubleValue < 0)
            {
                doubleValue = doubleValue - 0.00001;
            }
            
            return doubleValue;
        }
        
        /// <summary>
        /// Accepts letters, digits and . ! # $ % &amp; ' * + - / = ? ^ _ ` { | } ~, and @ only when
        /// email is true. Space, the double quote, ( ) , : ; &lt; &gt; [ \ ] and control characters
        /// give false. Encoding.ASCII turns every non-ASCII character into "?" (63), which is
        /// accepted, so such characters pass.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            const bool trueValue = true;

            byte[] theseCharacters = System.Text.Encoding.ASCII.GetBytes(@string);
            byte thisCharacter;
            for (int counter = 0; counter < theseCharacters.Length; counter++)
            {
                thisCharacter = theseCharacters[counter];
                if (thisCharacter != 46 && (thisCharacter <= 64 || thisCharacter >= 91)  // . A-Z 
                    && (thisCharacter <= 96 || thisCharacter >= 123) && (thisCharacter <= 47 || thisCharacter >= 58) // a-z 0-9
                    && thisCharacter != 33 && (thisCharacter <= 34 || thisCharacter >= 40) // ! * - "
                    && thisCharacter != 42 && thisCharacter != 43 && thisCharacter != 45
                    && thisCharacter != 47 && thisCharacter != 61 && thisCharacter != 63
                    && (thisCharacter != 64 || email != trueValue) && (thisCharacter <= 93 || thisCharacter >= 97) // @ _
                    && (thisCharacter <= 122 || thisCharacter >= 127) // {|}~   
                    && thisCharacter != 140 && thisCharacter != 142 && thisCharacter != 156 // ŒŽœ
                    && thisCharacter != 158 && thisCharacter != 159 && thisCharacter < 192) // žŸÀ...
                {
                    return false;
                }
            }
            return trueValue;
        }

        private bool CheckValidInternetCharacters(string @string)
        {
            // Defaults to email rules, so "@" is accepted.
            return (CheckValidInternetCharacters(@string, true));
        }

        /// <summary>
        /// The step grows tenfold with each band: below 20 it is 1, below 200 it is 10, up to 10000
        /// below 200000. Example: a value of 150 steps by 10. At 200000 or more the increment is
        /// left as it was, and negative values get 1.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            const int valueOne = 20;
            const int valueTwo = 200;
            const int valueThree = 2000;
            const int valueFour = 20000;
            const int valueFive = 200000;

            const int increaseOne = 1;
            const int increaseTwo = 10;
            const int increaseThree = 100;
            const int increaseFour = 1000;
            const int increaseFive = 10000;

            if (numericUpDown.Value < valueOne) { numericUpDown.Increment = increaseOne; }
            else if (numericUpDown.Value < valueTwo) { numericUpDown.Increment = increaseTwo; }
            else if (numericUpDown.Value < valueThree) { numericUpDown.Increment = increaseThree; }
            else if (numericUpDown.Value < valueFour) { numericUpDown.Increment = increaseFour; }
            else if (numericUpDown.Value < valueFive) { numericUpDown.Increment = increaseFive; }
        }

        private void ValidateLabelChange(Label label)
        {
            // Marks the label as edited with the shared colorChangedText.
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the calendar colors change; the text shown in the closed control keeps its
            // color.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and drops every leading "0": "007" gives "7" and "000" gives "". The loop
        /// is bounded by the original length, so it stops once the text is used up.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int counter;
            int length = @string.Length;
            for (counter = 0; counter < length; counter++)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                }
                else { break; }
            }
            return @string;
        }
    }
}
