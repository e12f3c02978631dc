#region Imports
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.Net.NetworkInformation;
using System.Management;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Data;
using BarcodeLib;
#endregion
namespace Ekonomi
{
    /// <summary>
    /// Summary description for printTextEditor.
    /// </summary>
    public partial class PrintTextEditor : System.Windows.Forms.Form
    {
        #region Local_Functions

        #region CheckFormValues
        /// <summary>
        /// Checks form minimum size, and if the form will be inside the work area
        /// </summary>
        /// <param name="form">selected form for calculation and possible correction.</param>
        /// <param name="ratioX">X ratio when autoscaling.</param>
        /// <param name="ratioY">Y ratio when autoscaling.</param>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            #region Variables
            int minWidth;
            int maxHeight = 700;
            int newWidth;
            int newHeight;
            string text;
            Screen[] screens;
            #endregion

            minWidth = 0;

            #region Get_screen_values

            screens = Screen.AllScreens;

            for (int s = 0; s < screens.Length; ++s)
            {
                Screen screen = screens[s];

                if (screen.Primary == true)
                {
                    maxHeight = screen.WorkingArea.Height;
                }

                // Working-area widths of all screens are added up as if they sat side by side.
                // Height comes only from the primary screen, and 700 is kept if no screen reports
                // itself as primary.
                minWidth += screen.WorkingArea.Width;
            }

            #endregion

            #region Restore_position_if_outside_desktop

            // The form counts as off the desktop when its top-left corner is within 3 pixels of
            // the right or bottom edge, or past it. Example: two 1920-pixel screens give minWidth
            // 3840, so X = 3838 triggers the question.
            if (minWidth < form.Location.X + 3 || maxHeight < form.Location.Y + 3)
            {
                if (selectedLanguage == "en")
                    text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

                // Answering No leaves position and size as they are and also skips the autoscale
                // step, because the method returns here.
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                form.Location = new Point(3, 3);
            }
            #endregion

            #region Move_form_left_if_outside_desktop

            // The form moves left so that its right edge meets minWidth, but never further left
            // than X = 3. Example: width 800 with minWidth 1920 gives X = 1120.
            if (form.Width + form.Location.X > minWidth)
            {
                newWidth = (int)(minWidth - form.Width);
                form.Location = new Point((int)((newWidth < 3) ? 3 : newWidth), form.Location.Y);
            }

            if (form.Height + form.Location.Y > maxHeight)
            {
                newHeight = (int)(maxHeight - form.Height);
                form.Location = new Point(form.Location.X, (int)((newHeight < 3) ? 3 : newHeight));
            }

            // Coordinates left of or above all screens are reset to 3 after the right and
            // bottom moves, so the top-left corner always ends up on screen.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new Point(3, form.Location.Y);

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new Point(form.Location.X, 3);

            #endregion

            #region Decrease_form_size_if_outside_desktop

            if (form.Width > minWidth)
            {
                // The target width is the combined width minus a 6-pixel margin, but never below
                // the form's MinimumSize.Width.
                newWidth = (int)(minWidth - 6);
                if (newWidth < form.MinimumSize.Width)
                    newWidth = form.MinimumSize.Width;

                form.Size = new Size(new Point(newWidth, form.Height));
            }

            if (form.Height > maxHeight)
            {
                newHeight = (int)(maxHeight - 6);
                if (newHeight < form.MinimumSize.Height)
                    newHeight = form.MinimumSize.Height;

                form.Size = new Size(new Point(form.Width, newHeight));
            }

            #endregion

            #region Autoscale

            // Scaling happens only when a stored ratio is above 1. A form whose minimum and
            // maximum sizes are equal in both directions is left unscaled.
            if (autoScaleRatioX > 1d || autoScaleRatioY > 1d)
            {
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                    return;

                double newRatioX;
                double newRatioY;

                // ratioX and ratioY set how much of the extra scale is applied. Example:
                // autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 400
                // becomes 450.
                newRatioX = (autoScaleRatioX - 1d) * ratioX + 1d;
                newRatioY = (autoScaleRatioY - 1d) * ratioY + 1d;

                newWidth = form.MinimumSize.Width;
                newHeight = form.MinimumSize.Height;

                #region DoesFormAllowAutoscaleHorizontallyy

                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    newWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newRatioX);
                    if (newWidth > form.MaximumSize.Width)
                    {
                        // A MaximumSize of 0 means no maximum in Windows Forms, so the clamp
                        // applies only to a positive maximum.
                        if (form.MaximumSize.Width > 0)
                            newWidth = form.MaximumSize.Width;
                    }
                }

                #endregion

                #region DoesFormAllowAutoscaleVertically

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    newHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newRatioY);
                    if (newHeight > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                            newHeight = form.MaximumSize.Height;
                    }
                }

                #endregion

                // Only MinimumSize is changed here. Windows Forms enlarges a form whose current
                // size is below its new minimum.
                form.MinimumSize = new Size(newWidth, newHeight);
            }

            #endregion
        }
        #endregion

        #region CheckFormValues v2
        /// <summary>
        /// Calculates minimum form size and checks if it will fit inside the work area.
        /// </summary>
        /// <param name="form">The selected form.</param>
        private void CheckFormValues(Form form)
        {
            // Width receives a quarter of the extra scale and height half of it.
            CheckFormValues(form, 0.25, 0.5);
        }
        #endregion

        #region GetMod11

        /// <summary>
        /// Get MOD 11 value for selected number.
        /// </summary>
        /// <param name="number">selected number</param>
        /// <param name="multipliers">number of multipliers</param>
        /// <param name="charX">character to replace X value</param>
        /// <returns>MOD 11 value for selected number</returns>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);

            number = OnlyKeepNumbersInString(number);
            // Once stripped with OnlyKeepNumbersInString, an empty number yields "" rather than a
            // check digit.
            if (string.IsNullOrEmpty(number))
                return "";

            #region Variables
            int value;
            double mod;
            int total;

            int[] values;

            int m;
            #endregion

            #region AdjustMultiplyNumbers

            if (multipliers.Length > 0)
            {
                // Doubling makes the multiplier string at least as long as the number. Example:
                // 10 digits and "212" double 2 times, from 3 to 12 characters.
                for (m = 0; multipliers.Length < number.Length; ++m)
                    multipliers = multipliers + multipliers;
            }

            #endregion

            #region InitializeValues

            values = new int[number.Length];

            for (int i = 0; i < values.Length; ++i)
                values[i] = 0;

            #endregion

            #region GetValuesFromNumber

            // Digits are stored in reverse, so values[0] is the rightmost digit. Both weighting
            // schemes count from the right.
            for (short i = 0; i < number.Length; ++i)
                values[i] = Convert.ToInt32(number.Substring((int)(number.Length - i - 1), 1));

            #endregion

            #region Calculate_MOD_11_Value

            #region ManuallyMultiplyGivenMultipliers
            if (multipliers == "")
            {
                // Default weights run 2, 3, 4, 5, 6, 7 and then start again at 2, beginning at the
                // rightmost digit. Example: "123" gives 3*2 + 2*3 + 1*4 = 16.
                value = 2;
                total = 0;

                for (short i = 0; i < values.Length; ++i)
                {
                    total = (values[i] * value) + total;
                    value += 1;
                    value = (value <= 7) ? value : (short)2;
                }
            }

            #endregion

            #region UsingGivenMultipliers
            else
            {
                value = 0;
                total = 0;

                for (short i = 0; i < values.Length; ++i)
                    total = (Convert.ToInt32(multipliers.Substring((int)i, 1)) * values[i]) + total;
            }

            #endregion

            #region GetModFromValue
            // The fractional part of total / 11 equals the remainder divided by 11. The small
            // tolerance absorbs floating-point error, so a total divisible by 11 gives check digit
            // "0".
            mod = (Convert.ToDouble(total) / 11d);
            mod = mod - Convert.ToDouble(total / 11);
            if (mod < 0.001 && mod > -0.001)
                return "0";

            // The check digit is 11 minus the remainder. Example: "123" with default weights gives
            // 16; 16 / 11 leaves 5, so the result is 6. A remainder of 1 gives 10, which is
            // returned as charX.
            mod = 11d - mod * 11d;
            if (Convert.ToInt16(mod) == 10)
                return charX;
            #endregion
            #endregion

            // Convert.ToInt16 rounds to the nearest whole number, so a value such as 5.9999 from
            // the double arithmetic still becomes 6.
            return ((short)Convert.ToInt16(mod)).ToString();
        }

        /// <summary>
        /// Get MOD 11 value for selected number.
        /// </summary>
        /// <param name="number">selected number</param>
        /// <param name="multipliers">number of multipliers</param>
        /// <returns>MOD 11 value for selected number</returns>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Get MOD 11 value for selected number.
        /// </summary>
        /// <param name="number">selected number</param>
        /// <returns>MOD 11 value for selected number</returns>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        #endregion

        #region GetIntFromString

        #region Normal_method

        /// <summary>
        /// Save numbers in a string variable and returns it.
        /// </summary>
        /// <param name="string">Original string.</param>
        /// <param name="allowNegative">If the negative value is allowed.</param>
        /// <returns>String variable with integers.</returns>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            // max 0 means the digits come back unclamped and never with a minus sign.
            return GetIntFromString(@string, allowNegative, 0);
        }

        /// <summary>
        /// Save numbers in a string variable and returns it.
        /// </summary>
        /// <param name="string">Original string.</param>
        /// <returns>String variable with integers only.</returns>
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        #endregion

        #region InRange_method

        /// <summary>
        /// Save numbers in a string variable and returns it with numers in range.
        /// </summary>
        /// <param name="string">Original string.</param>
        /// <param name="allowNegative">If the negative value is allowed.</param>
        /// <param name="max">Max distance from 0.</param>
        /// <param name="min">Min value.</param>
        /// <returns>String variable with integers in selected range.</returns>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            string character;
            long total;

            short s;
            string newString;

            bool allowNegativeSign;

            // The minus sign is admitted by allowNegative or by min < 0. It is kept only as the
            // first character after trimming.
            if (min < 0 || allowNegative)
                allowNegativeSign = true;
            else
                allowNegativeSign = false;

            @string = @string.Trim();

            newString = "";

            #region Get_Only_Numbers

            for (s = 0; s < @string.Length; ++s)
            {
                character = @string.Substring((int)s, 1);

                if (character == "0" || character == "1" || character == "2" || character == "3"
                    || character == "4" || character == "5" || character == "6" || character == "7"
                    || character == "8" || character == "9" || (character == "-" && allowNegativeSign == true && s == 0))
                    newString = newString + character;
            }

            #endregion

            #region CalculatesMaxMinValues

            // With max 0 and min 0 the digits are returned without parsing, so the result may be
            // empty or keep leading zeros.
            if (max > 0 || min < 0)
            {
                total = 0;

                try
                {
                    // Text that cannot be parsed, such as an empty string, a lone "-" or a number
                    // beyond the range of long, counts as 0 before clamping.
                    total = Convert.ToInt64(newString);
                }
                catch (Exception) { }

                // Example: "12x345" with max 999 keeps "12345" and returns "999".
                if (total > max)
                    total = max;
                else if (total < min)
                    total = min;

                newString = total.ToString();
            }

            #endregion

            return newString;
        }

        /// <summary>
        /// Save numbers in a string variable and returns it with numers in range.
        /// </summary>
        /// <param name="string">Original string.</param>
        /// <param name="allowNegative">If the negative value is allowed.</param>
        /// <param name="max">Max distance from 0.</param>
        /// <returns>String variable with integers in selected range.</returns>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            // allowNegative becomes the symmetric range -max..max. With max 0 the minimum is also
            // 0, so no clamping happens and a minus sign is kept.
            if (allowNegative == true)
                return GetIntFromString(@string, true, max, -max);
            return GetIntFromString(@string, allowNegative, max, (long)0);
        }
        #endregion

        #endregion

        #region GetDouleFromString

        #region Normal_method

        /// <summary>
        /// Save numbers and a comma or dot in a string variable and returns it.
        /// </summary>
        /// <param name="string">Original string.</param>
        /// <param name="allowNegative">If the negative value is allowed.</param>
        /// <returns>String variable with double values and negative sign if first character in string.</returns>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0d);
        }

        /// <summary>
        /// Save numbers and a comma or dot in a string variable and returns it.
        /// </summary>
        /// <param name="string">Original string.</param>
        /// <returns>String variable with positive values.</returns>
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        #endregion

        #region InRange_method

        /// <summary>
        /// Save numbers in a string variable and returns it with numers in range.
        /// </summary>
        /// <param name="string">Original string.</param>
        /// <param name="allowNegative">If the negative value is allowed.</param>
        /// <param name="max">Max distance from 0.</param>
        /// <returns>String variable with double values in selected range.</returns>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            #region Variables

            string commaOrDot;
            string newString;

            double total;

            short s;

            string disPutCommaAsText;

            bool commaOrDotAdded;

            disPutCommaAsText = "";

            #endregion

            @string = @string.Trim();

            #region Is_Comma_or_Dot_Used_to_Separate_Integer_and_Decimals

            newString = "";
            commaOrDotAdded = false;

            // Only digits and the first comma or dot are kept; later separators are dropped.
            // Example: "1.234,50" becomes "1.23450".
            for (s = 0; s < @string.Length; ++s)
            {
                commaOrDot = @string.Substring((int)s, 1);
                if (commaOrDot == "0" || commaOrDot == "1" || commaOrDot == "2" || commaOrDot == "3"
                    || commaOrDot == "4" || commaOrDot == "5" || commaOrDot == "6" || commaOrDot == "7"
                    || commaOrDot == "8" || commaOrDot == "9" || (commaOrDot == "-" && allowNegative == true && s == 0))
                    newString = newString + commaOrDot;

                else if ((commaOrDot == "," || commaOrDot == ".") && commaOrDotAdded == false)
                {
                    newString = newString + commaOrDot;
                    commaOrDotAdded = true;
                }
            }

            #endregion

            #region AdjustAndSetMaxMinValues
            // With max 0 the filtered text is returned unparsed, keeping whichever separator was
            // typed.
            if (max != 0)
            {
                double separatorTest = 12.34;
                disPutCommaAsText = separatorTest.ToString();

                if (disPutCommaAsText.Contains(",") == true)
                    newString = newString.Replace(".", ",");
                else if (disPutCommaAsText.Contains(".") == true)
                    newString = newString.Replace(",", ".");

                total = 0;

                try
                {
                    // Text that cannot be parsed counts as 0 before clamping.
                    total = Convert.ToDouble(newString);
                }
                catch (Exception) { }

                if (total > max)
                    total = max;

                // The lower bound is -max only when negatives are allowed; otherwise anything
                // below 0 becomes 0.
                if (allowNegative == true)
                {
                    double negativeMax = -max;
                    if (total < negativeMax)
                        total = negativeMax;
                }
                else if (allowNegative == false && total < 0)
                    total = 0;

                // The result is written with the current culture's decimal separator.
                newString = total.ToString();
            }

            #endregion

            return newString;
        }
        #endregion
        #endregion

        /// <summary>
        /// Checks if the given string contains only integers (and - sign).
        /// </summary>
        /// <param name="string">String to check.</param>
        /// <returns>True if the string contains integers and false if it contains letters or symbols.</returns>
        private bool CheckIntString(string @string)
        {
            // Strings shorter than 12 characters are parsed whole and pass only when above 0, so
            // "0", negatives and non-numbers return false.
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                        return true;
                }
                catch (Exception) { return false; }
                return false;
            }

            // Longer strings are padded with zeros and parsed in 10-character parts, each of which
            // fits in a long. Example: 25 characters give 3 parts covering positions 0 to 29, with
            // the padding filling the last part.
            short partCount = (short)((@string.Length / 10) + 1);
            @string = @string + "000000000000000000000";

            for (short p = 0; p < partCount; ++p)
            {
                string part = @string.Substring(p * 10, 10);
                try
                {
                    Convert.ToInt64(part);
                }
                catch (Exception) { return false; }
            }

            return true;
        }

        private void RemoveSelectedItems(ListView listView)
        {
            int smallestIndex;
            int count = listView.Items.Count - 1;

            smallestIndex = listView.Items.Count - 1;

            // Items are walked from the end so that RemoveAt never shifts an index not yet
            // visited.
            for (; smallestIndex > -1; --smallestIndex)
                if (listView.Items[smallestIndex].Selected == true)
                {
                    // count ends as the lowest removed index, or the last index when nothing was
                    // selected. The item that moved into that position gets selected, or the last
                    // item when the removed items were at the end.
                    count = (smallestIndex < count) ? smallestIndex : count;
                    listView.Items.RemoveAt(smallestIndex);
                }

            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < count)
                    listView.Items[listView.Items.Count - 1].Selected = true;

                else
                    listView.Items[count].Selected = true;

                // Focusing the list makes the new selection visible.
                listView.Select();
            }
        }

        #region GetInformationOsVersion
        private string GetInformationOsVersion()
        {
            #region Variables
            string osString;
            #endregion
            #region Get_OS_Version
            OperatingSystem osInfo = Environment.OSVersion;

            switch (osInfo.Platform)
            {
                case PlatformID.Win32NT:
                    osString = "Win32NT";
                    break; // This value is set for Windows NT/2000/XP.
                case PlatformID.Win32S:
                    osString = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    osString = "Win32Windows";
                    break; // This value is set for Windows ME/98/95.
                // Every platform ID not listed above is reported as "WinCE".
                default:
                    osString = "WinCE";
                    break;
            }

            #region Other_OS_specified_information

            Version vs = osInfo.Version;

            if (vs != null)
            {
                short build = (short)vs.Build;
                short major = (short)vs.Major;
                short minor = (short)vs.Minor;
                int revision = vs.Revision;

                osString = osString + " " + major + "." + minor + "." + revision + "." + build;

                // A name is appended only for the listed version combinations; any other version
                // is shown as numbers only.
                if (major == 4)
                {
                    if (minor == 1)
                        osString = osString + " (WinNT)";
                    else if (minor == 10)
                        osString = osString + " (Windows 98)";
                    else if (minor == 90)
                        osString = osString + " (Windows Me)";
                }

                else if (major == 5)
                {
                    if (minor == 0)
                        osString = osString + " (Windows 2000)";
                    else if (minor == 1)
                    {
                        if (build == 2600)
                            osString = osString + " (Windows XP)";
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                            osString = osString + " (Windows XP 64-bit)";
                    }
                }

                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                            osString = osString + " (Vista / Win2008Server)";
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                            osString = osString + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (minor == 2)
                        osString = osString + " (Windows 8 / Win2012Server)";
                    else if (minor == 3)
                        osString = osString + " (Windows 8.1 / Win2012Server R2)";
                }
                else if (major == 10)
                    osString = osString + " (Windows 10)";

            }
            #endregion
            #endregion
            return osString;
        }

        #endregion

        #region GetInformationIpAddress
        private string GetInformationIpAddress()
        {
            #region Variables
            string test;

            string wordString;
            string hostName = "";

            string[] words;
            
            IPHostEntry hostEntry;
            #endregion
            #region Get_host_information
            // A failure to get the host name is logged and gives "". GetHostEntry is outside the
            // try, so its exceptions reach the caller.
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception exception)
            {
                DateTime now = DateTime.Now;

                SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }

            hostEntry = Dns.GetHostEntry(hostName);

            for (short i = 0; i < hostEntry.AddressList.Length; ++i)
            {
                test = hostEntry.AddressList[i].ToString();
                // Finding the loopback address ends the search with "", even if later entries in
                // the list exist.
                if (test == "127.0.0.1")
                    return "";

                wordString = test.Replace(".", " ");

                #region Check_if_ip_address
                if (CountWords(wordString) == 4)
                {
                    words = GetWords(wordString);

                    // Each of the four parts must have at most 3 characters and parse as Int16
                    // below 1000. The first address that passes is returned.
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                                return test;
                        }
                        catch (Exception) { };
                    }
                }
                #endregion
            }
            #endregion
        // "" is returned when no address qualifies.
        return "";
        }
        #endregion

        #region ProperSqlString
        /// <summary>
        /// Replaces all special characters, to prevent errors and sql injections.
        /// </summary>
        /// <param name="text">Selected text.</param>
        /// <param name="maxLength">Max string length.</param>
        /// <returns>String with no bad characters.</returns>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
                return "";
            
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            // Braces become parentheses. The length limit is applied after all the replacements.
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }

        /// <summary>
        /// Replaces all special characters, to prevent errors and sql injections.
        /// </summary>
        /// <param name="text">Selected text.</param>
        /// <returns>String with no bad characters.</returns>
        private string ProperSqlString(string text)
        {
            // 999999999 acts as no length limit. A null text still gives "".
            return ProperSqlString(text, 999999999);
        }
        #endregion

        #region Calculate_Price
        /// <summary>
        /// Calculate agreement price, with discount, and bill intervall or bill number of days.
        /// </summary>
        /// <param name="price">Agreement price.</param>
        /// <param name="amount">Agreement amount.</param>
        /// <param name="discount">Discount in procent.</param>
        /// <param name="billIntervall">Months between bills.</param>
        /// <param name="billIntervallDays">Days between bills if bill intervall is not set.</param>
        /// <returns>Calculated price.</returns>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // The discount percent becomes a factor: 15 gives 0.85.
            discount = ((100d - discount) / 100d);

            double returnPrice;

            // Months are used unless billIntervallDays is at least 1. The price is treated as
            // yearly, so months divide by 12 and days by 366. Example: price 1200, amount 1, 3
            // months, no discount gives 300.
            if (billIntervallDays < 1)
                returnPrice = amount * billIntervall * price * discount / 12d;
            else
                returnPrice = amount * billIntervallDays * price * discount / 366d;

            // Convert.ToInt64 rounds to the nearest cent, with exact halves going to the even
            // value. Example: price 1200 for 30 days gives 98.3606..., returned as 98.36.
            return (Convert.ToDouble(Convert.ToInt64(returnPrice * 100d)) / 100d);
        }

        /// <summary>
        /// Calculates price including vat from price excluding vat.
        /// </summary>
        /// <param name="price">Price excluding vat.</param>
        /// <param name="vat">Vat.</param>
        /// <returns>Price including vat.</returns>
        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: 100 at VAT 25 gives 125. The result is not rounded.
            return (((vat + 100) * price) / 100);
        }

        /// <summary>
        /// Calculates price excluding vat from price including vat.
        /// </summary>
        /// <param name="priceIncl">Price including vat.</param>
        /// <param name="vat">Vat.</param>
        /// <returns>Price excluding vat.</returns>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Example: 125 at VAT 25 gives 100. The result is not rounded.
            return ((100 / (vat + 100)) * priceIncl);
        }

        /// <summary>
        /// Calculates vat from price excluding vat.
        /// </summary>
        /// <param name="price">Price excluding vat.</param>
        /// <param name="vat">Vat.</param>
        /// <returns>Calculated vat.</returns>
        private double CalculateVat(double price, double vat)
        {
            // VAT is rounded to cents. Example: 9.99 at 25 gives 2.4975, returned as 2.50.
            return (Convert.ToDouble(Convert.ToInt64(price * vat / 100d * 100d)) / 100d);
        }

        /// <summary>
        /// Calculates service price, with discount.
        /// </summary>
        /// <param name="price">Price per unit.</param>
        /// <param name="amount">Amount.</param>
        /// <param name="discount">Discount in procent.</param>
        /// <returns>Calculated Price.</returns>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 3 units at 19.90 with 10 percent discount gives 53.73, rounded to cents.
            return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100d - discount) / 100d) * 100d)) / 100d);
        }
        #endregion

        #region IncreaseArray

        #region String
        /// <summary>
        /// Increase the array size, but keep the old values in it.
        /// </summary>
        /// <param name="oldArray">Array to increase size of.</param>
        /// <param name="increase">Number to increase the array with.</param>
        /// <returns>Array increased in size.</returns>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int q;
            int p;

            // A new array is returned and the old one is not changed. An increase of 0 gives a
            // copy of the same length.
            string[] array = new string[(oldArray.Length + increase)];

            p = 0;
            for (p = 0; p < oldArray.Length; ++p)
                array[p] = oldArray[p];

            q = oldArray.Length;
            for (; q < array.Length; ++q)
                array[q] = "";

            return array;
        }
        #endregion

        #region Int32
        /// <summary>
        /// Increase the array size, but keep the old values in it.
        /// </summary>
        /// <param name="oldArray">Array to increase size of.</param>
        /// <param name="increase">Number to increase the array with.</param>
        /// <returns>Array increased in size.</returns>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int p;
            int q;

            int[] array = new int[(oldArray.Length + increase)];

            p = 0;
            for (p = 0; p < oldArray.Length; ++p)
                array[p] = oldArray[p];

            q = oldArray.Length;
            for (; q < array.Length; ++q)
                array[q] = 0;

            return array;
        }
        #endregion

        #region Int16
        /// <summary>
        /// Increase the array size, but keep the old values in it.
        /// </summary>
        /// <param name="oldArray">Array to increase size of.</param>
        /// <param name="increase">Number to increase the array with.</param>
        /// <returns>Array increased in size.</returns>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int p;
            int q;

            short[] array = new short[(oldArray.Length + increase)];

            p = 0;
            for (p = 0; p < oldArray.Length; ++p)
                array[p] = oldArray[p];

            q = oldArray.Length;
            for (; q < array.Length; ++q)
                array[q] = 0;

            return array;
        }
        #endregion

        #region Int64
        /// <summary>
        /// Increase the array size, but keep the old values in it.
        /// </summary>
        /// <param name="oldArray">Array to increase size of.</param>
        /// <param name="increase">Number to increase the array with.</param>
        /// <returns>Array increased in size.</returns>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int p;
            int q;

            long[] array = new long[(oldArray.Length + increase)];

            p = 0;
            for (p = 0; p < oldArray.Length; ++p)
                array[p] = oldArray[p];

            q = oldArray.Length;
            for (; q < array.Length; ++q)
                array[q] = 0;

            return array;
        }
        #endregion

        #region Boolean
        /// <summary>
        /// Increase the array size, but keep the old values in it.
        /// </summary>
        /// <param name="oldArray">Array to increase size of.</param>
        /// <param name="increase">Number to increase the array with.</param>
        /// <returns>Array increased in size.</returns>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int p;
            int q;

            bool[] array = new bool[(oldArray.Length + increase)];

            p = 0;
            for (p = 0; p < oldArray.Length; ++p)
                array[p] = oldArray[p];

            q = oldArray.Length;
            for (; q < array.Length; ++q)
                array[q] = false;

            return array;
        }
        #endregion

        #region DateTime
        /// <summary>
        /// Increase the array size, but keep the old values in it.
        /// </summary>
        /// <param name="oldArray">Array to increase size of.</param>
        /// <param name="increase">Number to increase the array with.</param>
        /// <returns>Array increased in size.</returns>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int p;
            int q;

            DateTime[] array = new DateTime[(oldArray.Length + increase)];

            p = 0;
            for (p = 0; p < oldArray.Length; ++p)
                array[p] = oldArray[p];

            q = oldArray.Length;
            for (; q < array.Length; ++q)
                array[q] = DateTime.Now;

            return array;
        }
        #endregion

        #region Double
        /// <summary>
        /// Increase the array size, but keep the old values in it.
        /// </summary>
        /// <param name="oldArray">Array to increase size of.</param>
        /// <param name="increase">Number to increase the array with.</param>
        /// <returns>Array increased in size.</returns>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int p;
            int q;

            double[] array = new double[(oldArray.Length + increase)];

            p = 0;
            for (p = 0; p < oldArray.Length; ++p)
                array[p] = oldArray[p];

            q = oldArray.Length;
            for (; q < array.Length; ++q)
                array[q] = 0;

            return array;
        }
        #endregion

        #endregion

        #region GetLastOrderAgreementEndDate
        /// <summary>
        /// Calculates agreement end-date.
        /// </summary>
        /// <param name="agreementStart">Agreement start date.</param>
        /// <param name="length">Agreement length.</param>
        /// <param name="canceled">If the agreement is canceled.</param>
        /// <param name="cancelDate">Agreement canceled date.</param>
        /// <param name="cancelTime">Agreement canceled time left.</param>
        /// <returns>Calculated end-date.</returns>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            // A running agreement ends length * 100 months after the start.
            if (canceled == false)
                return agreementStart.AddMonths(length * 100);

            #region Variables
            short orderCount;
            // The end date starts one period after the start and advances one whole period at a
            // time while it is still before cancelDate plus cancelTime months. The loop makes at
            // most 999 such steps. Example: length 12, cancelled in month 5 with 3 months left
            // gives month 8, so the end stays at month 12; with 14 months left the end moves to
            // month 24.
            DateTime newDate = agreementStart.AddMonths(length);
            DateTime latestDate = cancelDate.AddMonths(cancelTime);
            #endregion

            #region For_loop
            for (orderCount = 0; orderCount < 999; ++orderCount)
            {
                if (latestDate > newDate)
                    newDate = agreementStart.AddMonths(length * (orderCount + 2));
            }
            return newDate;

            #endregion
        }
        #endregion

        #region NoUserAccessMessage
        /// <summary>
        /// Display user has no acces to this part of the program, due to low security level.
        /// </summary>
        private void NoUserAccessMessage()
        {
            #region Variables
            string accessMessage;
            #endregion

            #region Get_message
            // Any language code not listed gets the text in the final branch.
            if (selectedLanguage == "en")
                accessMessage = "The user has no permission.";
            else if (selectedLanguage == "no")
                accessMessage = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                accessMessage = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                accessMessage = "Käyttäjälle puuttuu lupa.";
            else
                accessMessage = "Användaren saknar behörighet.";
            #endregion

            MessageBox.Show(accessMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion

        #region GetStringFromInternetAddress
        /// <summary>
        /// Removes all bad characters from email or website address, for example "www." and extension like ".com".
        /// </summary>
        /// <param name="address">Original email or website address.</param>
        /// <returns>Address with no bad characters.</returns>
        private string GetStringFromInternetAddress(string address)
        {
            // An address without a dot is returned unchanged.
            if (address.Contains(".") == false)
                return address;

            #region Variables
            string fullAddress = address;
            string tempAddress;

            string[] words;
            #endregion
            #region Check_number_of_"."_in_address
            // Dots become spaces and everything from the first "@" on is cut, so an e-mail address
            // keeps only the part before "@".
            address = address.Replace(".", " ");

            #region Get_email_address_if_email_address()
            for (short i = 0; i < address.Length; ++i)
            {
                if (address.Substring((int)i, 1) == "@")
                {
                    address = address.Substring(0, (int)i);
                    break;
                }
            }
            #endregion

            #region If_only_dots_in_string()_return fullAddress
            if (string.IsNullOrEmpty(address.Trim()) == true)
                return fullAddress;

            words = GetWords(address, " ");

            tempAddress = "";
            for (short i = 0; i < words.Length; ++i)
            {
                if (words[i].Length > 4
                    && words[i].Contains(":") == false
                    && words[i].Contains("/") == false
                    && words[i].Contains(",") == false)
                {
                    if (tempAddress != "")
                        tempAddress = tempAddress + " ";
                    tempAddress = tempAddress + words[i];
                }
            }
            #endregion
            #region Return_only_address_name_without_www_or.something
            if (tempAddress == "")
                return fullAddress;
            return tempAddress;
            #endregion
            #endregion
        }
        #endregion

        #region SaveErrorLogEntry
        /// <summary>
        /// Saves internal and exception error in a log about all internal errors.
        /// </summary>
        /// <param name="dateTime">Time of error.</param>
        /// <param name="internalError">Internal error text.</param>
        /// <param name="exceptionError">Exception error text.</param>
        /// <returns>True if saved.</returns>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            #region Variables
            FileStream fileStream = null;
            BinaryWriter binaryWriter;

            int attempts = 0;
            #endregion
            #region Try_to_save
            // Each failed attempt sleeps timeBetweenSaveLoad on the calling thread before the next
            // one. A maxSaveAttempts of 0 or less returns false without writing.
            while (attempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Append creates the file when it is missing. binDirectory is
                    // concatenated directly, so it has to end with a path separator.
                    fileStream = new FileStream((binDirectory + "ErrorLog.bin"), FileMode.Append);
                    binaryWriter = new BinaryWriter(fileStream);
                    // BinaryWriter writes length-prefixed strings. Every entry is three strings in
                    // this order, so any reader has to read them the same way. The time text
                    // follows the current culture.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    // Closing the FileStream flushes the entry to disk.
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // fileStream is still null when the constructor failed, and the resulting
                        // exception is swallowed here.
                        fileStream.Close();
                    }
                    catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                ++attempts;
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception) { }

            #endregion

            return false;
        }
        #endregion

        #region ProcessStart
        /// <summary>
        /// Start a procees.
        /// </summary>
        public void ProcessStart()
        {
            // The wait cursor is set on this form only and stays until ProcessStop is called.
            Cursor = Cursors.WaitCursor;
        }
        #endregion

        #region ProcessStop
        /// <summary>
        /// Stop a procees.
        /// </summary>
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }
        #endregion

        #region GetRoundOffValue
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string doubleComma = "";
            string separatorTest = Convert.ToString(1.2);

            double returnVal;

            if (separatorTest.Contains(",") == true)
                doubleComma = ",";

            if (separatorTest.Contains(".") == true)
                doubleComma = ".";

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", doubleComma).Replace(".", doubleComma));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", doubleComma).Replace(".", doubleComma));
            // The round-off is the ConvertToPrice value of the price including VAT, minus the VAT
            // and the price excluding VAT after their own ConvertToPrice pass.
            returnVal = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", doubleComma).Replace(".", doubleComma)) - dblVat - dblPriceExcl;

            // A nonzero result is moved 0.00001 further from zero; zero stays exactly zero.
            // Example: 0.005 becomes 0.00501.
            if (returnVal > 0)
                returnVal = returnVal + 0.00001;
            else if (returnVal < 0)
                returnVal = returnVal - 0.00001;

            return returnVal;
        }
        #endregion

        #region CheckValidInternetCharacters
        /// <summary>
        /// Checks that address are not holding any illegal characters.
        /// </summary>
        /// <param name="string">Address to check.</param>
        /// <param name="email">If email address.</param>
        /// <returns>False if some illegal characters are found</returns>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            #region Variables
            byte val;

            byte[] bytes;

            int byteCount;
            int byteSize;
            #endregion

            // Bytes come from Encoding.ASCII. Each rule below that accepts a byte moves on to the
            // next one; a byte accepted by none of them and below 192 makes the whole string
            // invalid. An empty string returns true.
            bytes = System.Text.Encoding.ASCII.GetBytes(@string);

            for (byteCount = 0, byteSize = bytes.Length; byteCount < byteSize; ++byteCount)
            {
                val = bytes[byteCount];

                #region Letters_numbers_and_allowed_symbols
                if (val == 46)
                    continue;

                if (val > 64 && val < 91)
                    continue;

                if (val > 96 && val < 123)
                    continue;

                if (val > 47 && val < 58)
                    continue;

                if (val == 33)
                    continue;

                if (val > 34 && val < 40)
                    continue;

                if (val == 42 || val == 43 || val == 45 || val == 47 || val == 61 || val == 63)
                    continue;
                #endregion

                #region Special_characters_that_are_invalid
                // "@" is rejected unless email is true.
                if (val == 64)
                {
                    if (email == false)
                        return false;
                    continue;
                }
                #endregion

                #region Range_with_invalid_characters
                if (val > 93 && val < 97)
                    continue;

                if (val > 122 && val < 127)
                    continue;

                // Œ Ž œ ž Ÿ
                if (val == 140 || val == 142 || val == 156 || val == 158 || val == 159)
                    continue;

                if (val < 192)
                    return false;
                #endregion
            }

            return true;
        }

        /// <summary>
        /// Checks that address are not holding any illegal characters.
        /// </summary>
        /// <param name="string">Address to check.</param>
        /// <returns>False if some illegal characters are found</returns>
        private bool CheckValidInternetCharacters(string @string)
        {
            // Without the flag, the string is checked as an e-mail address, so "@" is allowed.
            return CheckValidInternetCharacters(@string, true);
        }
        #endregion

        #region NumericUpDownSetIncrement
        /// <summary>
        /// Set numeric up down minimum increment, based on selected numer.
        /// </summary>
        /// <param name="numericUpDown">Selected numericUpDown.</param>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            #region Set_increments
            // Values of 200000 and above keep their current Increment, and negative values get 1.
            // Example: 150 gives steps of 10.
            if (numericUpDown.Value < 20)
                numericUpDown.Increment = 1;

            else if (numericUpDown.Value < 200)
                numericUpDown.Increment = 10;

            else if (numericUpDown.Value < 2000)
                numericUpDown.Increment = 100;

            else if (numericUpDown.Value < 20000)
                numericUpDown.Increment = 1000;

            else if (numericUpDown.Value < 200000)
                numericUpDown.Increment = 10000;
            #endregion
        }
        #endregion

        #region ValidateLabelChange
        /// <summary>
        /// Change forecolor of selected label to the changed text color.
        /// </summary>
        /// <param name="label">Selected label.</param>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        #endregion

        #region ValidateDateTimePickerChange
        /// <summary>
        /// Change forecolor of selected date time picker to the changed text color.
        /// </summary>
        /// <param name="dateTimePicker">Select date time picker.</param>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the drop-down calendar colours change.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        #endregion

        #region RemoveInitialZeros
        /// <summary>
        /// Removes initial zeros in a string.
        /// </summary>
        /// <param name="string">The original string.</param>
        /// <returns>String with no initial zeros.</returns>
        private string RemoveInitialZeros(string @string)
        {
            #region Variables
            short i;
            int length;
            #endregion
            #region Remove_leaving_and_trailing_spaces_and_zeros
            @string = @string.Trim();
            length = @string.Length;

            // The loop runs as many times as the trimmed string has characters, so every leading
            // zero is removed. Examples: "007" gives "7", "000" gives "" and "0.5" gives ".5".
            for (i = 0; i < length; ++i)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                    @string = @string.Substring(1, @string.Length - 1);
            }
            #endregion
            return @string;
        }
        #endregion

        #endregion
    }
}
