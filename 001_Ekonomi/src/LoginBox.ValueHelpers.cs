/*
 * Helper methods for the LoginBox form. They keep a form inside the desktop working area and scale
 * its minimum size, and they reduce typed text to digit-only integer or decimal strings with
 * optional clamping. They also compute mod-11 check characters, prices, VAT and agreement end
 * dates, grow typed arrays by copying, and report the OS version and a local IPv4 address. Most
 * helpers depend only on their arguments. The rest read shared form fields: selectedLanguage for
 * localized message boxes, binDirectory and the retry settings for the error log, and
 * colorChangedText for marking edited controls. Several overload chains pass defaults down to one
 * full version that holds the logic, and GetInformationIpAddress logs failures through
 * SaveErrorLogEntry.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Linq;
using System.Management;
using System.Management.Instrumentation;
using System.Net;
using System.Resources;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Timers;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using ZXing;
using BarcodeLib;

namespace Ekonomi
{
	public partial class LoginBox : Form
	{
        /// <summary>
        /// The steps run in a fixed order: the off-screen prompt, moving the form back inside,
        /// shrinking it to fit, and finally growing MinimumSize by the autoScaleRatioX and
        /// autoScaleRatioY fields. ratioX and ratioY set how much of the scale above 1 is applied
        /// in each direction.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            //Note: this function will only check golden rules by default
            //decimal value for different ratios, based on windows resolution

            //Ensure that we're in the same workspace area at all times
            bool primary = true;
            // The allowed width is the sum of the working-area widths of all screens, so two
            // 1920-pixel screens give 3840. The height comes only from the primary screen and
            // stays at 700 when no screen reports itself as primary.
            int screenAreaWidth = 0;
            int screenAreaHeight = 700;
            Screen[] screens = Screen.AllScreens;
            int counter = 0;
            if (counter < screens.Length)
            {
                do
                {
                    Screen screen = screens[counter];
                    if (screen.Primary == primary)
                    {
                        screenAreaHeight = screen.WorkingArea.Height;
                    }
                    screenAreaWidth += screen.WorkingArea.Width;
                    counter += 1;
                }
                while (counter < screens.Length);
            }

            // Because of the 3-pixel margin, a form whose top-left corner is within 3 pixels of
            // the right or bottom limit counts as lost. Answering No returns at once, so none of
            // the later moves, shrinks or minimum-size scaling happen.
            if (form.Location.X > screenAreaWidth - 3 || form.Location.Y > screenAreaHeight - 3)
            {
                //Form gets off the screen area, therefore we ask the user to set it back again to original position

                string strMessage;
                // The message text is picked from selectedLanguage, and any code not listed falls
                // through to the last branch.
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
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                //Set default form position
                form.Location = new Point(3, 3);
            }

            //Set the lower right corner of the form to the narrower border of the working area
            //Don't let any member of the form be placed outside the workspace area

            //Check if form is too wide
            if (form.Location.X + form.Width > screenAreaWidth)
            {
                // The new X is the area width minus the form width, but never below 3. Example:
                // area 1920 with an 800-wide form at X 1500 ends at 2300, so X becomes 1120. A
                // form 2000 wide gets X 3.
                int temp = (screenAreaWidth - form.Width) >= 3 ? (screenAreaWidth - form.Width) : 3;
                form.Location = new Point(temp, form.Location.Y);
            }

            //Check if form is too high
            if (form.Location.Y + form.Height > screenAreaHeight)
            {
                // The same rule applies vertically: an area 1040 high with a 600-high form at Y
                // 700 gives Y 440.
                int temp = (screenAreaHeight - form.Height) >= 3 ? (screenAreaHeight - form.Height) : 3;
                form.Location = new Point(form.Location.X, temp);
            }

            //Check if form is too much off the left scren edge
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                // This is compared with the virtual screen, which spans every monitor. A form on a
                // monitor to the left of the primary one can therefore keep a negative X as long
                // as it stays inside that span.
                form.Location = new Point(3, form.Location.Y);
            }
            //Check if form is too much off the top scren edge
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            //Check if form is wider than the maximum width of the program
            if (form.Width > screenAreaWidth)
            {
                // Shrinking leaves 3 pixels on each side, but MinimumSize wins, so a form whose
                // minimum is wider than the area stays wider. The position is not checked again
                // after this resize.
                int newWidth = screenAreaWidth - 6;
                if (newWidth < form.MinimumSize.Width)
                {
                    newWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(newWidth, form.Height);
            }

            //Check if form is higher than the maximum height of the program
            if (form.Height > screenAreaHeight)
            {
                int newHeight = screenAreaHeight - 6;
                if (newHeight < form.MinimumSize.Height)
                {
                    newHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(form.Width, newHeight);
            }

            //Custom rules (can be bypassed individually by custom rules in each and every the form)
            //The minimum width should grow in relation to the resolution compared to a Full HD resolution screen (1920x1080)
            //However, the topmost processes, where the windows were sized numerically and set as locked, should NOT be resized!
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // Forms whose minimum equals their maximum in both directions have a fixed size
                // and are left alone. A direction that is fixed on its own is skipped in its own
                // block below.
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    //Decimals are not accepted as size values
                    double newWidthRatio = (autoScaleRatioX - 1) * ratioX + 1;
                    // Only part of the extra scale is applied. With autoScaleRatioX 1.5 and the
                    // default ratioX 0.25, the width factor is (1.5 - 1) * 0.25 + 1 = 1.125. A
                    // scale ratio below 1 gives a factor below 1 for that direction.
                    double newHeightRatio = (autoScaleRatioY - 1) * ratioY + 1;

                    //Keep these temporary or sizes will be changed, even though custom value will be used
                    int newMinimumWidth = form.MinimumSize.Width;
                    int newMinimumHeight = form.MinimumSize.Height;

                    //Increase the width of the form (current workspace area will limit this limit)
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        // Convert.ToInt32 rounds to the nearest integer, with halves going to the
                        // even value. A 400-pixel minimum times 1.125 becomes 450.
                        newMinimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newWidthRatio);
                        if (newMinimumWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no limit in WinForms, so the cap applies
                            // only when a real maximum is set.
                            if (form.MaximumSize.Width > 0)
                            {
                                newMinimumWidth = form.MaximumSize.Width;
                            }
                        }
                    }

                    //Increase the height of the form (current workspace area will limit this limit)
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        newMinimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newHeightRatio);
                        if (newMinimumHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                newMinimumHeight = form.MaximumSize.Height;
                            }
                        }
                    }

                    //Finally, set and save the new size for the form
                    Size newMinimumSize = new Size(newMinimumWidth, newMinimumHeight);
                    // Setting MinimumSize makes WinForms enlarge the form when its current size is
                    // below the new minimum.
                    form.MinimumSize = newMinimumSize;

                }
            }
        }

        /// <summary>
        /// The default ratios apply a quarter of the extra horizontal scale and half of the extra
        /// vertical scale.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            //Use default ratio if non value has been typed
            CheckFormValues(form, Convert.ToDouble(0.25), Convert.ToDouble(0.5));
        }

        /// <summary>
        /// Returns a weighted mod-11 check character. Digits are read from right to left, and the
        /// k-th multiplier digit (or the repeating default weights 2 through 7) weights the k-th
        /// digit from the right. The result is "0" for remainder 0, charX for remainder 1, and 11
        /// minus the remainder otherwise.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            //charX, usually "X" or "0"

            //Returns the check number for specially numerical series
            //Returns blank if blank is entered manually

            multipliers = OnlyKeepNumbersInString(multipliers);
            // Both inputs pass through OnlyKeepNumbersInString first, because every character is
            // later converted one by one as a digit.
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number) == true)
            {
                return "";
            }

            // The multiplier string is doubled until it is at least as long as the number.
            if (multipliers.Length > 0)
            {
                //Make sure that the multipliers are at least as long as the numerical string
                int counter = 0;
                // Example: multipliers "234" with a 7-digit number grow to "234234" and then to
                // "234234234234", and only the first 7 characters are read. A one-digit multiplier
                // string reaches length 8 for a 7-digit number.
                if (multipliers.Length < number.Length)
                {
                    do
                    {
                        multipliers = multipliers + multipliers;
                        counter += 1;
                    }
                    while (multipliers.Length < number.Length);
                }
            }

            int[] array = new int[number.Length];
            int position;
            int totalValue;
            double dblModEleven;

            int counter2 = 0;
            if (counter2 < array.Length)
            {
                do
                {
                    array[counter2] = 0;
                    counter2 += 1;
                }
                while (counter2 < array.Length);
            }

            //Split the numbers of the string into an array
            position = 0;
            if (position < number.Length)
            {
                do
                {
                    // array[0] holds the last digit, so the weights start at the right end of the
                    // number: "123" becomes [3, 2, 1].
                    array[(int)position] = Convert.ToInt32(number.Substring(number.Length - position - 1, 1));
                    position = (short)(position + 1);
                }
                while (position < number.Length);
            }

            short multiplier = 2;
            short counter3;
            totalValue = 0;
            // multipliers is empty here only if it had no digits to begin with, because doubling
            // never empties a non-empty string.
            if (multipliers == "")
            {
                //Default weights from 2 to 7 are used when no multipliers are given
                counter3 = 0;
                int debugThis = array.Length;
                if (counter3 < debugThis)
                {
                    do
                    {
                        // The weights run 2, 3, 4, 5, 6, 7 and then back to 2, one per digit from
                        // the right. For "123" the total is 3*2 + 2*3 + 1*4 = 16.
                        totalValue = array[(int)counter3] * multiplier + totalValue;
                        multiplier = (short)(multiplier + 1);
                        if (multiplier > 7)
                        {
                            multiplier = 2;
                        }
                        counter3 = (short)(counter3 + 1);
                    }
                    while (counter3 < debugThis);
                }
            }
            else
            {
                short counter4 = 0;
                if (counter4 < array.Length)
                {
                    do
                    {
                        // Each weight is a single digit character, so custom multipliers are
                        // limited to 0 through 9 per position.
                        totalValue = Convert.ToInt32(multipliers.Substring((int)counter4, 1)) * array[(int)counter4] + totalValue;
                        counter4 = (short)(counter4 + 1);
                    }
                    while (counter4 < array.Length);
                }
            }
            dblModEleven = Convert.ToDouble(totalValue) / 11.0;
            // totalValue / 11 is integer division, so dblRest is the fractional part of totalValue
            // / 11, which is the remainder divided by 11. For 16 this is 16/11 - 1 = 5/11. The
            // ±0.001 band absorbs floating-point error when the remainder is 0.
            double dblRest = dblModEleven - Convert.ToDouble(totalValue / 11);
            if (dblRest < 0.001 && dblRest > -0.001)
            {
                return "0";
            }
            else
            {
                // For the "123" example, 11 - (5/11) * 11 gives 6, and Convert.ToInt16 rounds away
                // any floating-point noise. A remainder of 1 gives 10, which does not fit in one
                // digit, so charX is returned instead.
                dblRest = 11 - dblRest * 11;
                if (Convert.ToInt16(dblRest) == 10)
                {
                    return charX;
                }
                else
                {
                    short output = Convert.ToInt16(dblRest);
                    return output.ToString();
                }
            }
        }

        /// <summary>
        /// Uses the given multipliers and "X" for remainder 1.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the default 2-to-7 weights and "X" for remainder 1.
        /// </summary>
        private string GetMod11(string number)
        {

            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// With no max, this goes through the three-argument overload with max 0, which also sets
        /// min to 0. The result is filtering only, with no clamping, though a leading "-" is still
        /// kept when allowNegative is true.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {

            return GetIntFromString(@string, allowNegative, 0L);
        }

        /// <summary>
        /// Keeps digits only, with no sign and no clamping, and leading zeros stay: " 007a "
        /// becomes "007".
        /// </summary>
        private string GetIntFromString(string @string)
        {

            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only digits from the text, plus a leading "-" when allowNegative is set or min is
        /// negative. When max &gt; 0 or min &lt; 0, the result is clamped to [min, max]. When max
        /// is 0 and min is 0, no clamping is done and the digit string is returned as it is,
        /// leading zeros included.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            string character;
            long convertedInt;
            short counter;
            string stringFinal;
            // A minus sign is accepted only when negatives are allowed or can survive
            // the clamp.
            bool minimumZero = min < 0 || allowNegative;

            // Trimming first means a minus sign after leading spaces still counts as the first
            // character. A null input throws here.
            @string = @string.Trim();
            stringFinal = "";

            counter = 0;
            if (counter < @string.Length)
            {
                do
                {
                    character = @string.Substring(counter, 1);
                    // With the non-short-circuit | and &, & binds tighter, so the minus test is
                    // one group. A "-" is kept only as the first character of the trimmed text and
                    // only when minimumZero is set. Digits are kept anywhere, and every other
                    // character is dropped.
                    if (character == "0" | character == "1" | character == "2" | character == "3" | character == "4" | character == "5" | character == "6" | character == "7" | character == "8" | character == "9" | character == "-" & minimumZero == true & counter == 0)
                    {
                        stringFinal = stringFinal + character;
                    }
                    counter = (short)(counter + 1);
                }
                while (counter < @string.Length);
            }

            // Clamping runs when max is positive or min is negative. Example: "12a34" with max 100
            // becomes "1234" and is clamped to "100". With max 0 and min -50, any positive value
            // is clamped down to "0".
            if (max > 0L | min < 0L)
            {
                //Make an additional check to see if the number is way too big, which can completely block the system
                convertedInt = 0L;
                try
                {
                    // Text that does not parse leaves convertedInt at 0, which is then clamped
                    // like any other value. This covers "", a lone "-", and digits beyond the
                    // Int64 range, so "abc" with max 100 returns "0". Clamped results also lose
                    // leading zeros: "007" with max 100 becomes "7".
                    convertedInt = Convert.ToInt64(stringFinal);
                }
                catch (Exception exception)
                {
                }
                if (convertedInt > max)
                {
                    convertedInt = max;
                }
                else if (convertedInt < min)
                {
                    convertedInt = min;
                }
                stringFinal = Convert.ToInt64(convertedInt).ToString();
            }

            return stringFinal;
        }

        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            // Negative input gets a symmetric range: max 500 allows -500 to 500. With max 0 the
            // range collapses to 0..0, which the full overload treats as no clamping.
            if (allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0L);
            }

        }

        /// <summary>
        /// A max of 0 means the filtered text is returned without parsing or clamping.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {

            return GetDoubleFromString(@string, allowNegative, 0d);
        }

        private string GetDoubleFromString(string @string)
        {

            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading "-" when allowNegative is true, and only the first "," or "." as
        /// the separator. Later separators are dropped, so "1.234,5" becomes "1.2345". With max 0
        /// this filtered text is returned as it is, separator included.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            @string = @string.Trim();

            string character;
            string stringFinal = "";
            double convertedDouble;
            short counter;
            double minimumDouble;
            string stringCheck;
            bool decimalSeparator = false;

            counter = 0;
            if (counter < @string.Length)
            {
                do
                {
                    character = @string.Substring(counter, 1);
                    // Here && binds tighter than ||, so the minus test is one group and a "-" is
                    // kept only at index 0 of the trimmed text.
                    if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || character == "-" && allowNegative == true && counter == 0)
                    {
                        stringFinal = stringFinal + character;
                    }
                    else if ((character == "," || character == ".") && decimalSeparator == false)
                    {
                        stringFinal = stringFinal + character;
                        decimalSeparator = true;
                    }
                    counter = (short)(counter + 1);
                }
                while (counter < @string.Length);
            }
            if (max != 0d)
            {
                //Make an additional check to see if the number is way too big or small, which can completely block the system
                stringCheck = Convert.ToString(1.2345);
                if (stringCheck.Contains(",") == true)
                {
                    stringFinal = stringFinal.Replace(".", ",");
                }
                else if (stringCheck.Contains(".") == true)
                {
                    stringFinal = stringFinal.Replace(",", ".");
                }
                convertedDouble = 0d;
                try
                {
                    // Text that does not parse, such as "" or "-", leaves 0 to be clamped.
                    convertedDouble = Convert.ToDouble(stringFinal);
                }
                catch (Exception exception)
                {
                }
                // The upper bound is max. The lower bound is -max when negatives are allowed,
                // otherwise 0: "-75,5" with allowNegative and max 50 gives -50. The result is
                // formatted in the current culture, so "1.5" with max 10 comes back as "1,5" under
                // a comma culture.
                if (convertedDouble > max)
                {
                    convertedDouble = max;
                }
                if (allowNegative == true)
                {
                    minimumDouble = -max;
                    if (convertedDouble < minimumDouble)
                    {
                        convertedDouble = minimumDouble;
                    }
                }
                else if (allowNegative == false && convertedDouble < 0)
                {
                    convertedDouble = 0;
                }
                stringFinal = Convert.ToDouble(convertedDouble).ToString();
            }
            return stringFinal;
        }

        /// <summary>
        /// Reports whether the text is a positive whole number. Text of 12 or more characters is
        /// checked in 10-character chunks, so lengths beyond the Int64 range can still be tested.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            short counter;
            bool booleanOutput;
            string tempString;
            short intConvert0;

            if (@string.Length >= 12)
            {
                // The chunk count is Length / 10 + 1, so a 25-character text gives 3 chunks
                // starting at 0, 10 and 20. The 21 padding zeros keep the last Substring in range,
                // because the chunks never reach past Length + 10.
                intConvert0 = Convert.ToInt16(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                counter = 0;
                do
                {
                    // Once every chunk has parsed, the result is true; the first chunk that throws
                    // ends the loop with false.
                    if (counter >= intConvert0)
                    {
                        return true;
                    }
                    tempString = @string.Substring(counter * 10, 10);
                    try
                    {
                        Convert.ToInt64(tempString);
                    }
                    catch (Exception exception)
                    {
                        booleanOutput = false;
                        break;
                    }
                    counter = (short)(counter + 1);
                }
                while (true);
                return booleanOutput;
            }
            else
            {
                try
                {
                    // Short text must parse as Int64 and be above 0; "0", negative values and
                    // unparsable text all give false.
                    if (Convert.ToInt64(@string) > 0L)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception exception1)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index, or
        /// the last item when that index is past the end. Walking from the end keeps RemoveAt from
        /// shifting items that have not been visited yet.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool selectedText = true;
            int counter;
            int intFirstIndex = listView.Items.Count - 1;
            counter = listView.Items.Count - 1;
            if (counter > -1)
            {
                do
                {
                    if (listView.Items[counter].Selected == selectedText)
                    {
                        // intFirstIndex ends as the smallest removed index. Example: with 5 items
                        // and 1 and 3 selected, 3 items remain and index 1 is selected, which is
                        // the item that followed the first removed one.
                        int newFirstIndex = counter >= intFirstIndex ? intFirstIndex : counter;
                        intFirstIndex = newFirstIndex;
                        listView.Items.RemoveAt(counter);
                    }
                    counter -= 1;
                }
                while (counter > -1);
            }
            // With nothing selected, intFirstIndex stays at the last index, so the last item
            // becomes selected; an emptied list selects nothing. listView.Select() then moves
            // focus to the list.
            if (listView.Items.Count >= 1)
            {
                int selectIndex = listView.Items.Count - 1;
                int firstIndex = intFirstIndex;
                if (selectIndex >= firstIndex)
                {
                    selectIndex = firstIndex;
                }
                listView.Items[selectIndex].Selected = true;
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text such as "Win32NT 6.1.0.7600 (Windows 7 / Win2008Server R2)": the platform
        /// name, then major, minor, revision and build in that order, plus a name for known
        /// combinations.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string platform;
            short intMinor;
            string[] strValue;
            short intBuild;
            short intMajor;

            //Get information about the operating system
            OperatingSystem os = System.Environment.OSVersion;
            PlatformID pid = os.Platform;
            switch (pid)
            {
                case PlatformID.Win32NT:
                    {
                        platform = "Win32NT";
                        break;
                    }
                case PlatformID.Win32S:
                    {
                        platform = "Win32S";
                        break;
                    }
                case PlatformID.Win32Windows:
                    {
                        platform = "Win32Windows";
                        break;
                    }
                default:
                    {
                        // Any platform not listed above, such as Unix or MacOSX, is reported as
                        // "WinCE".
                        platform = "WinCE";
                        break;
                    }
            }
            Version version = os.Version;
            // Without a Version object only the platform name is returned.
            if (version != null)
            {
                // The other version parts are cut to 16 bits, so build numbers above 32767
                // wrap to negative values in the text.
                intBuild = unchecked((short)version.Build);
                intMajor = unchecked((short)version.Major);
                intMinor = unchecked((short)version.Minor);
                // The third number in the text is the OS revision, kept as int.
                int intClrRevision = version.Revision;

                strValue = new string[] { platform, " ", null, null, null, null, null, null, null };
                short intConvert0 = intMajor;
                strValue[2] = intConvert0.ToString();
                strValue[3] = ".";
                short intConvert1 = intMinor;
                strValue[4] = intConvert1.ToString();
                strValue[5] = ".";
                int intConvert2 = intClrRevision;
                strValue[6] = intConvert2.ToString();
                strValue[7] = ".";
                short intConvert3 = intBuild;
                strValue[8] = intConvert3.ToString();
                platform = string.Concat(strValue);
                // Names are matched on major and minor, and for some pairs on the build as well.
                // 5.1 needs exactly 2600, 5.2 exactly 3790, 6.0 exactly 6000, and 6.1 at least
                // 7600. Unmatched combinations get no name, and every major 10 is named "Windows
                // 10".
                if (intMajor == 4)
                {
                    if (intMinor == 1)
                    {
                        platform = string.Concat(platform, " (WinNT)");
                    }
                    else if (intMinor == 10)
                    {
                        platform = string.Concat(platform, " (Windows 98)");
                    }
                    else if (intMinor == 90)
                    {
                        platform = string.Concat(platform, " (Windows Me)");
                    }
                }
                else if (intMajor == 5)
                {
                    if (intMinor == 0)
                    {
                        platform = string.Concat(platform, " (Windows 2000)");
                    }
                    else if (intMinor == 1)
                    {
                        if (intBuild == 2600)
                        {
                            platform = string.Concat(platform, " (Windows XP)");
                        }
                    }
                    else if (intMinor == 2)
                    {
                        if (intBuild == 3790)
                        {
                            platform = string.Concat(platform, " (Windows XP 64-bit)");
                        }
                    }
                }
                else if (intMajor == 6)
                {
                    if (intMinor == 0)
                    {
                        if (intBuild == 6000)
                        {
                            platform = string.Concat(platform, " (Vista / Win2008Server)");
                        }
                    }
                    else if (intMinor == 1)
                    {
                        if (intBuild >= 7600)
                        {
                            platform = string.Concat(platform, " (Windows 7 / Win2008Server R2)");
                        }
                    }
                    else if (intMinor == 2)
                    {
                        platform = string.Concat(platform, " (Windows 8 / Win2012Server)");
                    }
                    else if (intMinor == 3)
                    {
                        platform = string.Concat(platform, " (Windows 8.1 / Win2012Server R2)");
                    }
                }
                else if (intMajor == 10)
                {
                    platform = string.Concat(platform, " (Windows 10)");
                }
            }
            return platform;
        }

        /// <summary>
        /// Returns the first IPv4-looking address of this host. It returns "" when the host name
        /// can't be read, as soon as a loopback entry appears, or when no address qualifies.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string strComputerName = "";
            try
            {
                // A failure here is logged through SaveErrorLogEntry with the current time, and ""
                // is returned.
                strComputerName = Dns.GetHostName();
            }
            catch (Exception exception)
            {
                DateTime dtmTemp0 = DateTime.Now;
                SaveErrorLogEntry(dtmTemp0, "Exception on System::Net::Dns::GetHostName()", exception.Message.ToString());
                return "";
            }
            IPHostEntry ipEntry = Dns.GetHostEntry(strComputerName);
            string[] arrayIpAddress = new string[4];
            for (int i = 0; i < ipEntry.AddressList.Length; i++)
            {
                string ipAddress = ipEntry.AddressList[i].ToString();
                if (ipAddress == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so that an address splits into words, and it is accepted only
                // when CountWords counts four of them.
                string clearedAddress = ipAddress.Replace(".", " ");
                if (CountWords(clearedAddress) == 4)
                {
                    arrayIpAddress = GetWords(clearedAddress);
                    // Each part must be at most 3 characters and parse as an Int16 below 1000. A
                    // part that fails to parse throws, the exception is ignored, and the next
                    // address is tried.
                    if (arrayIpAddress[0].Length < 4 && arrayIpAddress[1].Length < 4 && arrayIpAddress[2].Length < 4 && arrayIpAddress[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(arrayIpAddress[0]) < 1000 && Convert.ToInt16(arrayIpAddress[1]) < 1000 && Convert.ToInt16(arrayIpAddress[2]) < 1000 && Convert.ToInt16(arrayIpAddress[3]) < 1000)
                            {
                                return ipAddress;
                            }
                        }
                        catch (Exception exception1)
                        {
                            //Don't save this type of error
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Replaces apostrophes with ´ and curly braces with parentheses, then cuts the text to
        /// maxLength characters; null gives "". The replacements keep the length unchanged, so the
        /// cut counts the same characters either way.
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
            // The very large default length effectively means no limit.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Returns the price for one billing period, spread over 12 months, or over 366 days when
        /// billIntervallDays is at least 1, after applying the discount percent. Example: price
        /// 1200, amount 2, discount 10 and billIntervall 3 with no days gives 2 * 3 * 1200 * 0.9 /
        /// 12 = 540.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            //Convert from 0-100 % to 0-1 scale
            discount = (100 - discount) / 100;

            double pricePeriod;
            if (billIntervallDays < 1)
            {
                pricePeriod = amount * billIntervall * price * discount / 12;
            }
            else
            {
                // Day-based example: amount 1, 30 days, price 366, no discount gives 30. The final
                // Convert.ToInt64 rounds halves to even, so a period price of 10.125 becomes 1012
                // hundredths, which is 10.12.
                pricePeriod = amount * billIntervallDays * price * discount / 366;
            }

            //Make sure that the values are rounded to only two digits
            return Convert.ToDouble(Convert.ToInt64(pricePeriod * 100)) / 100;
        }

        /// <summary>
        /// Adds the VAT percent without rounding: 100 at 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }

        /// <summary>
        /// Reverses CalculatePriceInclVat without rounding: 125 at 25 gives 100 / 125 * 125 = 100,
        /// and other inputs may keep floating-point digits.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }

        /// <summary>
        /// The VAT amount for a price excluding VAT, rounded to hundredths with halves going to
        /// even: 80 at 25 gives 20.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            //Make sure that the values are rounded to only two digits
            return Convert.ToDouble(Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }

        /// <summary>
        /// Unit price times quantity less the discount percent, rounded to hundredths: 40, 3 and 25
        /// give 90.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            //Make sure that the values are rounded to only two digits
            return Convert.ToDouble(Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array of oldSize + increase elements with the old elements copied in order
        /// and the new slots set to "" instead of null; the old array is left as it was. An
        /// increase of 0 returns a plain copy.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            //Create new arrays that consists of an old array with extra space from oldSize to oldSize + increase

            int increaseExpansion;
            string[] increasedArray;

            //Define old size
            int oldSize = oldArray.Length;

            //Define and copy old array to new array
            increasedArray = new string[oldSize + increase];
            increaseExpansion = 0;
            if (increaseExpansion < oldSize)
            {
                do
                {
                    increasedArray[increaseExpansion] = oldArray[increaseExpansion];
                    increaseExpansion = increaseExpansion + 1;
                }
                while (increaseExpansion < oldArray.Length);
            }

            int fillPosition = oldArray.Length;
            if (fillPosition < increasedArray.Length)
            {
                do
                {
                    increasedArray[fillPosition] = "";
                    fillPosition = fillPosition + 1;
                }
                while (fillPosition < increasedArray.Length);
            }

            return increasedArray;
        }

        /// <summary>
        /// Same copy-and-grow as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            //Create new arrays that consists of an old array with extra space from oldSize to oldSize + increase

            int increaseExpansion;
            int[] increasedArray;

            //Define old size
            int oldSize = oldArray.Length;

            //Define and copy old array to new array
            increasedArray = new int[oldSize + increase];
            increaseExpansion = 0;
            if (increaseExpansion < oldSize)
            {
                do
                {
                    increasedArray[increaseExpansion] = oldArray[increaseExpansion];
                    increaseExpansion = increaseExpansion + 1;
                }
                while (increaseExpansion < oldArray.Length);
            }

            int fillPosition = oldArray.Length;
            if (fillPosition < increasedArray.Length)
            {
                do
                {
                    increasedArray[fillPosition] = 0;
                    fillPosition = fillPosition + 1;
                }
                while (fillPosition < increasedArray.Length);
            }

            return increasedArray;
        }

        /// <summary>
        /// Same copy-and-grow, with new Int16 slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            //Create new arrays that consists of an old array with extra space from oldSize to oldSize + increase

            int increaseExpansion;
            short[] increasedArray;

            //Define old size
            int oldSize = oldArray.Length;

            //Define and copy old array to new array
            increasedArray = new short[oldSize + increase];
            increaseExpansion = 0;
            if (increaseExpansion < oldSize)
            {
                do
                {
                    increasedArray[increaseExpansion] = oldArray[increaseExpansion];
                    increaseExpansion = increaseExpansion + 1;
                }
                while (increaseExpansion < oldArray.Length);
            }

            int fillPosition = oldArray.Length;
            if (fillPosition < increasedArray.Length)
            {
                do
                {
                    increasedArray[fillPosition] = 0;
                    fillPosition = fillPosition + 1;
                }
                while (fillPosition < increasedArray.Length);
            }

            return increasedArray;
        }

        /// <summary>
        /// Same copy-and-grow, with new Int64 slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            //Create new arrays that consists of an old array with extra space from oldSize to oldSize + increase

            int increaseExpansion;
            long[] increasedArray;

            //Define old size
            int oldSize = oldArray.Length;

            //Define and copy old array to new array
            increasedArray = new long[oldSize + increase];
            increaseExpansion = 0;
            if (increaseExpansion < oldSize)
            {
                do
                {
                    increasedArray[increaseExpansion] = oldArray[increaseExpansion];
                    increaseExpansion = increaseExpansion + 1;
                }
                while (increaseExpansion < oldArray.Length);
            }

            int fillPosition = oldArray.Length;
            if (fillPosition < increasedArray.Length)
            {
                do
                {
                    increasedArray[fillPosition] = 0;
                    fillPosition = fillPosition + 1;
                }
                while (fillPosition < increasedArray.Length);
            }

            return increasedArray;
        }

        /// <summary>
        /// Same copy-and-grow, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            //Create new arrays that consists of an old array with extra space from oldSize to oldSize + increase

            int increaseExpansion;
            bool[] increasedArray;

            //Define old size
            int oldSize = oldArray.Length;

            //Define and copy old array to new array
            increasedArray = new bool[oldSize + increase];
            increaseExpansion = 0;
            if (increaseExpansion < oldSize)
            {
                do
                {
                    increasedArray[increaseExpansion] = oldArray[increaseExpansion];
                    increaseExpansion = increaseExpansion + 1;
                }
                while (increaseExpansion < oldArray.Length);
            }

            int fillPosition = oldArray.Length;
            if (fillPosition < increasedArray.Length)
            {
                do
                {
                    increasedArray[fillPosition] = false;
                    fillPosition = fillPosition + 1;
                }
                while (fillPosition < increasedArray.Length);
            }

            return increasedArray;
        }

        /// <summary>
        /// Same copy-and-grow, but each new slot gets DateTime.Now read separately. New slots
        /// therefore hold the current time, not default(DateTime), and they may differ slightly
        /// from one another.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            //Create new arrays that consists of an old array with extra space from oldSize to oldSize + increase

            int increaseExpansion;
            DateTime[] increasedArray;

            //Define old size
            int oldSize = oldArray.Length;

            //Define and copy old array to new array
            increasedArray = new DateTime[oldSize + increase];
            increaseExpansion = 0;
            if (increaseExpansion < oldSize)
            {
                do
                {
                    increasedArray[increaseExpansion] = oldArray[increaseExpansion];
                    increaseExpansion = increaseExpansion + 1;
                }
                while (increaseExpansion < oldArray.Length);
            }

            int fillPosition = oldArray.Length;
            if (fillPosition < increasedArray.Length)
            {
                do
                {
                    DateTime neverDate = DateTime.Now;
                    increasedArray[fillPosition] = neverDate;
                    fillPosition = fillPosition + 1;
                }
                while (fillPosition < increasedArray.Length);
            }

            return increasedArray;
        }

        /// <summary>
        /// Same copy-and-grow, with new slots set to 0.0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            //Create new arrays that consists of an old array with extra space from oldSize to oldSize + increase

            int increaseExpansion;
            double[] increasedArray;

            //Define old size
            int oldSize = oldArray.Length;

            //Define and copy old array to new array
            increasedArray = new double[oldSize + increase];
            increaseExpansion = 0;
            if (increaseExpansion < oldSize)
            {
                do
                {
                    increasedArray[increaseExpansion] = oldArray[increaseExpansion];
                    increaseExpansion = increaseExpansion + 1;
                }
                while (increaseExpansion < oldArray.Length);
            }

            int fillPosition = oldArray.Length;
            if (fillPosition < increasedArray.Length)
            {
                do
                {
                    increasedArray[fillPosition] = Convert.ToDouble(0);
                    fillPosition = fillPosition + 1;
                }
                while (fillPosition < increasedArray.Length);
            }

            return increasedArray;
        }

        /// <summary>
        /// Without a cancellation, the end is the start plus 100 periods of length months. With a
        /// cancellation, the end starts one period after the start and grows a whole period at a
        /// time until it is no earlier than cancelDate plus cancelTime months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            else
            {
                short counter;
                DateTime agreementEnd = agreementStart.AddMonths(length);
                DateTime cancelEnd = cancelDate.AddMonths(cancelTime);
                counter = 0;
                do
                {
                    // Each pass sets the end to start + length * (counter + 2), one period beyond
                    // what the previous pass tested; once it reaches cancelEnd, later passes
                    // change nothing. Example in month offsets: length 12 with a cancellation at
                    // month 10 and notice 3 gives cancelEnd 13 > 12, so the end becomes month 24.
                    // An equal date does not extend, and all 999 passes always run, so the end is
                    // at most 1000 periods out.
                    if (cancelEnd > agreementEnd)
                    {
                        agreementEnd = agreementStart.AddMonths(length * (counter + 2));
                    }
                    counter = (short)(counter + 1);
                }
                while (counter < 999);
                return agreementEnd;
            }

        }

        /// <summary>
        /// Shows the localized no-permission text with strStandard_Message as the title and no
        /// owner window.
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
            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reduces an address-like text to readable words: "abc.hello.world" becomes "hello world".
        /// Text without a dot comes back unchanged, and when no word survives the original text is
        /// returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            short counter;
            string new_string;
            string[] words;

            //Keep the original string in case of false detection
            string original_string = address;

            //If dot is not a part of the text, do not do any changes
            if (address.Contains(".") == false)
            {
                return address;
            }

            //Change all points to spaces, to make it easier to detect the internet address and remove prefixes
            address = address.Replace(".", " ");

            //Remove overflowing information
            counter = 0;
            if (counter < address.Length)
            {
                do
                {
                    // Only the text before the first "@" is kept. For e-mail-like text, the part
                    // before the "@" therefore decides the outcome, and if it is 4 characters or
                    // fewer the original text comes back.
                    if (address.Substring(counter, 1) == "@")
                    {
                        //Characters from the "@" and onwards should be deleted
                        address = address.Substring(0, counter);
                        break;
                    }
                    counter = (short)(counter + 1);
                }
                while (counter < address.Length);
            }

            //Check if there is any strings left, except for the prefix and suffix of the string
            if (string.IsNullOrEmpty(address.Trim()) == true)
            {
                return original_string;
            }

            words = GetWords(address, " ");
            new_string = "";
            counter = 0;
            if (counter < words.Length)
            {
                do
                {
                    //Do not collect anything shorter than 5 characters
                    if (words[(int)counter].Length > 4)
                    {
                        if (words[(int)counter].Contains(":") == false & words[(int)counter].Contains("/") == false & words[(int)counter].Contains(",") == false)
                        {
                            if (new_string != "")
                            {
                                new_string = new_string + " ";
                            }
                            new_string = new_string + words[(int)counter];
                        }
                    }
                    counter = (short)(counter + 1);
                }
                while (counter < words.Length);
            }

            // No word was longer than 4 characters and free of ":", "/" and ",".
            if (new_string == "")
            {
                //Failed to convert, return original string
                return original_string;
            }

            return new_string;
        }

        /// <summary>
        /// Appends three length-prefixed BinaryWriter strings: the date in current-culture text,
        /// the internal error and the exception message. Readers must read three strings per entry
        /// in this order. Up to maxSaveAttempts tries are made with a sleep of timeBetweenSaveLoad
        /// between them, and the method returns true on the first success.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream stream = null;
            BinaryWriter binWriter;
            int tries = 0;
            while (tries < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Append creates ErrorLog.bin under binDirectory if it is missing and
                    // starts writing at its end.
                    stream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    binWriter = new BinaryWriter(stream);
                    binWriter.Write(dateTime.ToString());
                    binWriter.Write(internalError);
                    binWriter.Write(exceptionError);
                    stream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                }
                // Closing after a failed write releases the handle so the next attempt can open
                // the file. If the open itself failed, stream is null or already closed, and the
                // exception from Close is swallowed.
                try
                {
                    stream.Close();
                }
                catch (Exception exception1)
                {
                }
                Thread.Sleep(timeBetweenSaveLoad);
                tries = tries + 1;
            }

            // This is reached only after every attempt has failed. A maxSaveAttempts of 0 or less
            // means no attempt is made and the result is false.
            try
            {
                stream.Close();
            }
            catch (Exception exception2)
            {
            }

            return false;
        }

        /// <summary>
        /// Call ProcessStart before long work and ProcessStop afterwards; only this form's cursor
        /// changes.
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
        /// Returns the round-off amount: the ConvertToPrice value of the price including VAT minus
        /// the ConvertToPrice values of the VAT and the price excluding VAT. Example: if these come
        /// out as 100.00, 19.99 and 79.99, the result is about 0.02 plus the 0.00001 nudge.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool blnNormalize = true;
            string strSystemSeparator = "";
            //checking for the decimal separator char of current system and
            //use that as the separator char from which to extract the unit and hundreds.
            //some countries gets differs here hence a clean method is calculated for this.
            double dblRoundOff;
            // Formatting 1.2 reveals the culture's decimal separator; if both characters were
            // somehow present, the "." check runs last and wins.
            string strSystemDecimal = Convert.ToString(1.2);

            if (strSystemDecimal.Contains(",") == blnNormalize)
            {
                strSystemSeparator = ",";
            }

            if (strSystemDecimal.Contains(".") == blnNormalize)
            {
                strSystemSeparator = ".";
            }

            //Convert all entered values to global (system) decimal values, to make sure the correct format is used
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strSystemSeparator).Replace(".", strSystemSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strSystemSeparator).Replace(".", strSystemSeparator));
            dblRoundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strSystemSeparator).Replace(".", strSystemSeparator)) - dblVat - dblPriceExcl;
            //Add extra decimal to ensure that the amount ending with .99 is taken in account
            if (dblRoundOff > 0)
            {
                // The nudge moves the value 0.00001 further from zero for either sign, so
                // 0.0199999 becomes 0.0200099, while an exact zero stays unchanged.
                dblRoundOff = dblRoundOff + 0.00001;
            }
            else if (dblRoundOff < 0)
            {
                dblRoundOff = dblRoundOff - 0.00001;
            }
            return dblRoundOff;
        }

        /// <summary>
        /// Checks each character's byte against a fixed allow-list and returns false at the first
        /// byte that is not on it. "@" passes only when email is true, and an empty string returns
        /// true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            byte character;
            int counter;
            int length;
            // Encoding.ASCII turns each character outside ASCII into a replacement byte, so the
            // checks below see the replacement and not the original character.
            byte[] asciiCode = Encoding.ASCII.GetBytes(@string);

            counter = 0;
            length = asciiCode.Length;
            if (counter < length)
            {
                do
                {
                    character = asciiCode[counter];
                    if (character == 64)
                    {
                        //The "@" sign is only accepted in e-mail addresses
                        if (email == false)
                        {
                            return false;
                        }
                    }
                    else if (!(character == 46 || character == 33 || character == 42 || character == 43 || character == 45 || character == 47 || character == 61 || character == 63
                        || (character >= 35 && character <= 39)
                        || (character >= 48 && character <= 57)
                        || (character >= 65 && character <= 90)
                        || (character >= 94 && character <= 126)
                        || character == 140 || character == 142 || character == 156 || character == 158 || character == 159
                        || character >= 192))
                    {
                        return false;
                    }

                    counter = counter + 1;
                }
                while (counter < length);
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // The default allows "@", so plain calls validate e-mail addresses.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the arrow step from the current value: below 20 it is 1, below 200 it is 10, below
        /// 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000. At 200000 and
        /// above the step is left unchanged. Example: a value of 150 gets a step of 10, and
        /// negative values get 1.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int intUpTo0 = 20;
            int intUpTo1 = 200;
            int intUpTo2 = 2000;
            int intUpTo3 = 20000;
            int intUpTo4 = 200000;

            int intIncreased0 = 1;
            int intIncreased1 = 10;
            int intIncreased2 = 100;
            int intIncreased3 = 1000;
            int intIncreased4 = 10000;

            if (numericUpDown.Value < intUpTo0)
            {
                numericUpDown.Increment = (decimal)intIncreased0;
            }
            else if (numericUpDown.Value < intUpTo1)
            {
                numericUpDown.Increment = (decimal)intIncreased1;
            }
            else if (numericUpDown.Value < intUpTo2)
            {
                numericUpDown.Increment = (decimal)intIncreased2;
            }
            else if (numericUpDown.Value < intUpTo3)
            {
                numericUpDown.Increment = (decimal)intIncreased3;
            }
            else if (numericUpDown.Value < intUpTo4)
            {
                numericUpDown.Increment = (decimal)intIncreased4;
            }
        }

        /// <summary>
        /// Marks the label as edited with colorChangedText; nothing here restores the old color.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Only the drop-down calendar's colors change; the closed picker's own text keeps its
        /// color.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Strips leading zeros after trimming: "00120" becomes "120", while "0" and "000" become
        /// "". Text that is not numeric is stripped too, so "0ab" becomes "ab". intDebug limits the
        /// passes to the trimmed length.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            //Affects strings that only contains numeric characters
            //This function makes sure that a number doesn't keep its initial 0s

            int intDebug;
            int totalLength;

            @string = @string.Trim();
            totalLength = @string.Length;
            intDebug = 0;
            if (intDebug < totalLength)
            {
                while (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    intDebug = intDebug + 1;
                    if (intDebug >= totalLength)
                    {
                        break;
                    }
                }
            }

            return @string;
        }

    }

}
