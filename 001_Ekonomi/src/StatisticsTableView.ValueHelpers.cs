using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StatisticsTableView : Form
    {

        /// <summary>
        /// Keeps a form inside the combined working area of all screens and, on high-DPI displays,
        /// enlarges its minimum size by a share of the extra scale. ratioX and ratioY set how much
        /// of the scale above 100% is applied: 0 applies none and 1 applies all of it.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Primary desktop's screen data.  It is the desktop's workspace (working area) which also is restricted to it's workspace violation.
            bool primary = true;
            // Width is summed over every screen, but height comes only from the primary screen.
            // With no primary screen the height stays at 700.
            int desktopWidth = 0, desktopHeight = 700;
            int n = Screen.AllScreens.Length;
            for (int i = 0; i < n; i++)
            {
                Screen scr = Screen.AllScreens[i];
                if (scr.Primary == primary)
                {
                    int width = scr.WorkingArea.Width;
                    desktopHeight = scr.WorkingArea.Height;
                }
                // This assumes the monitors sit side by side, so the usable width is the sum and
                // not the widest screen.
                desktopWidth = desktopWidth + scr.WorkingArea.Width;  // Sum the workspace width.
            }
            // Ex. Two monitor 2560 + 1920 = 4480

            // Check the form's window position.
            if (form.Location.X <= desktopWidth - 3 && form.Location.Y <= desktopHeight - 3)
            {
                // The location is OK.
            }
            else
            {
                string question;
                // A language code that matches none of the branches falls back to the Swedish
                // text.
                if (selectedLanguage == "en") question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no") question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de") question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi") question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                // If the user answers No, the method returns at once, so neither the clamping
                // below nor the DPI adjustment runs.
                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                // A 3 pixel margin is kept from the desktop edge here and in every clamp below.
                form.Location = new Point(3, 3);
            }
            // The right and bottom edges are clamped before the left and top checks. A form wider
            // than the desktop is therefore pinned at 3, not at a negative position.
            if (form.Location.X + form.Width > desktopWidth)  // If the form is located outside the desktop's footprint.
            {
                int position = desktopWidth - form.Width;             // Try to shift the position to the left.
                position = position >= 3 ? position : 3;     // + Can not be negative.
                form.Location = new Point(position, form.Location.Y);
            }
            if (form.Location.Y + form.Height > desktopHeight)  // If the form is located outside the desktop's footprint.
            {
                int position = desktopHeight - form.Height;           // Try to shift the position up.
                position = position >= 3 ? position : 3;     // + Can not be negative.
                form.Location = new Point(form.Location.X, position);
            }
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);

            }
            // Check the form's size.
            if (form.Width > desktopWidth)
            {
                int w = desktopWidth - 6;
                if (w < form.MinimumSize.Width) w = form.MinimumSize.Width;
                // The fallback to MinimumSize means a form whose minimum is larger than the
                // desktop can still end up larger than the desktop.
                form.Size = new Size(w, form.Height);
            }
            if (form.Height > desktopHeight)
            {
                int h = desktopHeight - 6;
                if (h < form.MinimumSize.Height) h = form.MinimumSize.Height;
                form.Size = new Size(form.Width, h);
            }

            // autoScaleRatioX/Y above 1 means the display scaling is above the designed 100%.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)  // If the screen's resolution is higher than the designed 100%.
            {
                // Automatic Task Bar.
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // With ratioX 0.25 only a quarter of the extra scale is applied, so the form
                    // does not take over the screen at 280% scaling.
                    double factorX = (autoScaleRatioX - 1) * ratioX + 1;   // Ex. scale=2.8  ratioX=0.25 =>  (2.8-1)*0.25+1=1.45;
                    double factorY = (autoScaleRatioY - 1) * ratioY + 1;

                    int minWidth = form.MinimumSize.Width;
                    int minHeight = form.MinimumSize.Height;
                    // Only an axis whose minimum differs from its maximum can be resized, so fixed
                    // axes keep their size.
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * factorX);
                        if (minWidth > form.MaximumSize.Width)                 // Cannot be wider than MaximumSize.
                        {
                            // A MaximumSize of 0 means "no maximum" in Windows Forms, so the cap
                            // applies only when a real maximum is set.
                            if (form.MaximumSize.Width > 0)
                                minWidth = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * factorY);
                        if (minHeight > form.MaximumSize.Height)               // Cannot be taller than MaximumSize.
                        {
                            if (form.MaximumSize.Height > 0)
                                minHeight = form.MaximumSize.Height;
                        }
                    }
                    form.MinimumSize = new Size(minWidth, minHeight);
                }
            }
        }


        /// <summary>
        /// Restricts the form's position & size.
        /// </summary>
        /// <param name="form">The current form.</param>
        private void CheckFormValues(Form form)
        {
            // Restricted the ratios to 25% in X-axis & 50% in Y-axis.
            CheckFormValues(form, 0.25, 0.5);
        }


        /// <summary>
        /// Calculates the control sum for a string.
        /// Straight forward, each digit in the string is multiplied by the corresponding multiplier.  The result can be accessed with a positive modulo 11 function, which makes this a mod 11 function.
        /// If there isn't any numbers after the function this function returns an empty string.  This procedure doesn't check if the current string is empty and may cause unpredictable results.
        /// If the string is shorted than the multipliers string then the rest of the multipliers will simply be ignored.
        /// </summary>
        /// <param name="number">Any integer number.  May also contain other characters or white spaces, but only the numbers will be use.</param>
        /// <param name="multipliers">Each multiplier should be an integer for each digit of number.  If empty, the multipliers will be 2, 3, 4, 5, 6, 7 in consecutive matter starting from the last digit.  Char X represents 10.</param>
        /// <param name="charX">What char that should represent an X in the result.  Default X.</param>
        /// <returns>Returns the modulo result as a single integer.  Returns empty if number is empty or otherwise invalid.</returns>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Both inputs are reduced to digits first, so spaces, dashes and letters in the input
            // do not count.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
                return "";

            // If the multipliers also have many digits & several digits are forgotten.
            if (multipliers.Length > 0)
            {
                // Increase the multipliers length until it covers the full number.
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    // Doubling is repeated until the string is at least as long as the number.
                    // Only the first number.Length multipliers are read.
                    multipliers = multipliers + multipliers;
                }
            }

            // Create and fill number and multiplier [0] - [].
            int[] n = new int[number.Length];
            for (int i = 0; i < n.Length; i++)
                n[i] = 0;
            // Digits are stored in reverse, so n[0] is the rightmost digit and weighting starts
            // from the end of the number.
            for (short i = 0; i < number.Length; i++)
                n[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));

            // Default.
            short multiplier = 2;
            int sum = 0;
            // Default weights cycle 2,3,4,5,6,7,2,... from the rightmost digit. For example, "123"
            // gives 3*2 + 2*3 + 1*4 = 16.
            if (multipliers == "")
            {
                for (short i = 0; i < n.Length; i++)
                {
                    sum = (n[i] * multiplier) + sum;
                    multiplier = (short)(multiplier + 1);
                    multiplier = (multiplier <= 7) ? multiplier : (short)2;
                }
            }
            else
            {
                for (short i = 0; i < n.Length; i++)
                {
                    sum = (Convert.ToInt32(multipliers.Substring(i, 1)) * n[i]) + sum;
                }
            }

            // Calculate the control digit.
            double d = Convert.ToDouble(sum) / 11;
            // The fractional part of sum/11 stands for the remainder. For 16, 16/11 = 1.4545, so m
            // = 0.4545, which is remainder 5 divided by 11. The 0.001 tolerance absorbs
            // floating-point error when the remainder is 0.
            double m = d - Convert.ToDouble(sum / 11);
            if (m < 0.001 && m > -0.001)
                return "0";
            // The check digit is 11 minus the remainder. For 16 this gives 11 - 5 = 6.
            // Convert.ToInt16 rounds, which turns values such as 5.9999 back into whole digits.
            m = 11 - (m * 11);

            // Return digit.
            if (Convert.ToInt16(m) == 10)
                return charX;
            return Convert.ToInt16(m).ToString();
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
        /// Retrieves only numbers from a string.  Allows initial '-' to indicate that it is an negative number.
        /// There must be some digit between the min value & the max value.
        /// </summary>
        /// <param name="string">Any string or empty.</param>
        /// <param name="allowNegative">If the result is first allowed to contain a minus sign (-) to signal a negative number.</param>
        /// <param name="max">(Optional) The maximum value on the result, ex 100 becomes 100.  No fraction numbers are returned.</param>
        /// <param name="min">(Optional) The minimum value on the result, ex 0 becomes 0. No fraction numbers are returned. Only used for allowed Negative values.</param>
        /// <returns>Returns the numbers in the string, ex in 1.400 will result in 1400.  Totally empty if there are no numbers in string.</returns>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // Extracts the digits, and optionally a leading minus sign, from free text. When max >
            // 0 or min < 0 the result is clamped to [min, max]; otherwise the raw digit string is
            // returned unclamped.
            bool active = true;

            string s;
            @string = @string.Trim();
            string r = "";
            bool negativeAllowed;
            // A minus sign is kept when allowNegative is set or min is negative. The overload
            // that takes a max sets min to -max to enable negatives.
            if (min < 0 || allowNegative)
                negativeAllowed = active;
            else
                negativeAllowed = false;

            for (short i = 0; i < @string.Length; i++)
            {
                s = @string.Substring(i, 1);
                if (s == "0" || s == "1" || s == "2" || s == "3" || s == "4" || s == "5" || s == "6" || s == "7" || s == "8" || s == "9"
                         || (s == "-" && negativeAllowed == active && i == 0))
                {
                    r = r + s;
                }
            }
            if (max > 0 || min < 0)
            {
                long i = 0;
                // Text with no digits, or digits that overflow a long, becomes 0 before clamping.
                // For example, "" with max 100 returns "0" and not "".
                try { i = Convert.ToInt64(r); } catch (Exception) { }

                // Restrict the intervall.
                if (i > max)
                {
                    i = max;
                }
                else if (i < min)
                {
                    i = min;
                }
                // Example: "1.400" with max 100 gives "1400", which is clamped to "100".
                r = i.ToString();
            }
            return r;
        }
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool active = true;

            // With negatives allowed the range is symmetric, -max to max. A max of 0 then gives
            // min 0, so no clamping happens and the minus sign is kept.
            if (allowNegative == active)
                return GetIntFromString(@string, active, max, -max);
            else
                return GetIntFromString(@string, allowNegative, max, 0);
        }


        /// <summary>
        /// Retrieves only numbers & decimal(s) from a string.  Allows initial '-' to indicate that it is an negative number.  Allows decimal & comma decimal indication.
        /// There must be some digit between the min value & the max value.
        /// </summary>
        /// <param name="string">Any string or empty.</param>
        /// <param name="allowNegative">If the the result is first allowed to contain a minus sign (-) to signal a negative number.</param>
        /// <param name="max">(Optinonal) A max number for the result.  If the number is above the max value indicated it will be reduced to the max value.  Enter 0 for no restrictions.</param>
        /// <returns>Returns the doubles in the string, ex in 1.200,41 will result in 1200.41.  Empty if there are no numbers in string.</returns>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            // Like GetIntFromString, but keeps one decimal separator. Clamping and separator
            // normalisation happen only when max is non-zero; with max 0 the filtered characters
            // are returned as they stand.
            bool active = true;

            @string = @string.Trim();
            string s;
            string r = "";
            double n;
            short i;
            double min;
            string t;
            bool decimalSet = false;
            for (i = 0; i < @string.Length; i++)
            {
                s = @string.Substring(i, 1);
                if (s == "0" || s == "1" || s == "2" || s == "3" || s == "4" || s == "5" || s == "6" || s == "7" || s == "8" || s == "9"
                         || (s == "-" && allowNegative == active && i == 0))
                {
                    r = r + s;
                }
                else if ((s == "," || s == ".") && !decimalSet)
                {
                    r = r + s;
                    decimalSet = true;
                }
            }

            if (max != 0)
            {
                // Standardize the comma (,) or dot (.) to the one used at the Windows local language settings.
                double a = 12.34;
                t = a.ToString().ToString();
                if (t.Contains(","))
                    r = r.Replace(".", ",");
                else if (t.Contains("."))
                    r = r.Replace(",", ".");

                n = 0.0;
                // Unparsable text, such as a lone "-" or ".", becomes 0 before clamping.
                try { n = Convert.ToDouble(r); } catch (Exception) { }

                // Restrict the intervall.
                if (n > max)
                {
                    n = max;
                }
                if (allowNegative == active)
                {
                    min = -max;
                    if (n < min)
                    {
                        n = min;
                    }
                }
                else if (!allowNegative)
                {
                    // Without allowNegative the lower limit is 0; with it the limit is -max.
                    if (n < 0)
                    {
                        n = 0;
                    }
                }
                // The result is formatted in the current culture, so it uses the local decimal
                // separator.
                r = n.ToString();
            }
            return r;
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
        /// Check if a string is does represent an 64 bit integer (int64).  The range is betwen -9,223,372,036,854,775,808 and 9,223,372,036,854,775,807.
        /// </summary>
        /// <param name="string">Any string, empty also OK.</param>
        /// <returns>Returns TRUE if a short string is a positive 64 bit number (int64), or if every 10 digit part of a long string is a number, otherwise FALSE.</returns>
        private bool CheckIntString(string @string)
        {
            // Short strings must parse as a strictly positive long, so "0", negative numbers and
            // "" return false.
            const bool FALSE = false;
            const bool TRUE = true;

            // Integers will shift to text format if they have > 12 char length.
            short i;
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0) return TRUE;
                    else return FALSE;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // Check every 10 digit & assume that if the overall length is below 20 then the string will be within the 64 bit intervall.
                string s;
                // Longer strings are checked in 10-character chunks: Length / 10 + 1 chunks. The
                // zero padding makes sure the last chunk always has 10 characters. For example, 15
                // characters gives 2 chunks, 0-9 and 10-19, with the second chunk padded by 5
                // zeros.
                short n = (short)((@string.Length / 10) + 1);
                @string = @string + "000000000000000000000";
                for (i = 0; i < n; i++)
                {
                    s = @string.Substring(i * 10, 10);
                    // Each chunk only has to parse as a long, so signs or spaces inside a chunk
                    // may be accepted, and the total value is never range-checked.
                    try { Convert.ToInt64(s); }
                    catch (Exception) { return false; }
                }
                return true;
            }
        }

        /// <summary>
        /// Removes every selected item, then selects the item that now sits at the lowest removed
        /// index, or the last item if that index is past the end.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool TRUE = true;

            // Remove items in reverse matter.
            int a;
            int b = listView.Items.Count - 1;
            // Items are removed from the end so that removing one does not shift the indexes of
            // items still to be visited.
            for (a = listView.Items.Count - 1; a > -1; a--)
            {
                if (listView.Items[a].Selected == TRUE)
                {
                    // b ends up as the smallest removed index, which is where the next item slides
                    // in.
                    b = (a >= b) ? b : a;
                    listView.Items.RemoveAt(a);
                }
            }

            // Select a new item if there is any left.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < b)
                    listView.Items[listView.Items.Count - 1].Selected = true;
                else
                    listView.Items[b].Selected = true;

                // Gives focus back to the list so the new selection is visible.
                listView.Select();
            }
        }
        /// <summary>
        /// Builds a text of the form "platform major.minor.revision.build (name)". The revision
        /// comes from the OS version.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string osVersion;
            System.OperatingSystem s = Environment.OSVersion;
            PlatformID i = s.Platform;
            if (i == PlatformID.Win32NT)
                osVersion = "Win32NT";
            else if (i == PlatformID.Win32S)
                osVersion = "Win32S";
            else if (i == PlatformID.Win32Windows)
                osVersion = "Win32Windows";
            else
                osVersion = "WinCE";
            Version v = s.Version;
            if (v != null)
            {
                // The casts to short assume the version parts fit in 16 bits. Windows build
                // numbers above 32767 would wrap to negative values.
                short build = (short)v.Build;
                short major = (short)v.Major;
                short minor = (short)v.Minor;
                int revision = v.Revision;
                osVersion = osVersion + " " + major + "." + minor + "." + revision + "." + build;
                if (major == 4)
                {
                    if (minor == 1) osVersion = osVersion + " (WinNT)";
                    else if (minor == 10) osVersion = osVersion + " (Windows 98)";
                    else if (minor == 90) osVersion = osVersion + " (Windows Me)";
                }
                else if (major == 5)
                {
                    if (minor == 0) osVersion = osVersion + " (Windows 2000)";
                    else if (minor == 1)
                    {
                        if (build == 2600) osVersion = osVersion + " (Windows XP)";
                    }
                    else if (minor == 2 && build == 3790) osVersion = osVersion + " (Windows XP 64-bit)";
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        // Version 6.0.6000
                        // Vista, Windows Server 2008
                        if (build == 6000) osVersion = osVersion + " (Vista / Win2008Server)";
                    }
                    else if (minor == 1)
                    {
                        // Windows 7
                        // Windows Server 2008 R2
                        if (build >= 7600)
                            osVersion = osVersion + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (minor == 2)
                        osVersion = osVersion + " (Windows 8 / Win2012Server)";
                    else if (minor == 3)
                        osVersion = osVersion + " (Windows 8.1 / Win2012Server R2)";
                }
                else if (major == 10)
                    osVersion = osVersion + " (Windows 10)";
            }
            return osVersion;
        }
        /// <summary>
        /// Returns the first IPv4-looking address of the local host, or "" if none is found or the
        /// host name cannot be read.
        /// </summary>
        private string GetInformationIpAddress()
        {
            // Retrieve the HostName and try to extract the IP address.
            string hostname = "";
            try
            {
                hostname = System.Net.Dns.GetHostName();
            }
            catch (System.Exception e)
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", e.Message);
                return "";
            }
            // Only GetHostName is guarded. An exception from GetHostEntry propagates to the
            // caller.
            System.Net.IPHostEntry Host = System.Net.Dns.GetHostEntry(hostname);
            string ipAddress;
            string[] numbers;

            // Retrieve the local address which is an IPv4 version, although IPv6 and IPv8 versions also exist at some rare occasions.
            short i;
            for (i = 0; i < Host.AddressList.Length; i++)
            {
                ipAddress = Host.AddressList[i].ToString();
                // Reaching the loopback address stops the whole search with "", even if a real
                // address comes later in the list.
                if (ipAddress == "127.0.0.1")
                    return "";

                string ipAddress2 = ipAddress.Replace(".", " ");
                // Dots are replaced by spaces so that a dotted quad counts as four words. IPv6
                // addresses contain no dots and are skipped here.
                if (CountWords(ipAddress2) == 4)
                {
                    numbers = new string[4];
                    numbers = GetWords(ipAddress2);

                    // Simple approach to see if the IP address seems to be valid.
                    if (numbers[0].Length < 4 && numbers[1].Length < 4 && numbers[2].Length < 4 && numbers[3].Length < 4)
                    {
                        try
                        {
                            // Each part must parse as a short and be below 1000. Values from 256
                            // to 999 therefore still pass.
                            if (Convert.ToInt16(numbers[0]) < 1000 && Convert.ToInt16(numbers[1]) < 1000 && Convert.ToInt16(numbers[2]) < 1000 && Convert.ToInt16(numbers[3]) < 1000)
                                return ipAddress;
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }


        /// <summary>
        /// Cleans a user input for usage in a MySQL or MSSQL query statement. Also checks the max string length.
        /// </summary>
        /// <param name="text">The text that is about to be checked.</param>
        /// <param name="maxLength">Expected max string size after the clean-up.  Default is 999999999.  If the max size is 0 or below, then it will be ignored.</param>
        /// <returns>A safe-to-use string.  Unsafe chars will be removed and string truncated.</returns>
        private string ProperSqlString(string text, int maxLength)
        {
            // Null returns "" so callers can concatenate the result directly.
            if (text == null)
                return "";

            // Systemet tar inte :  ' { }
            // De skapar antingen interna MySQL-fel eller tolkar  till andra tecken.
            // Programmet använder sig utav     " för att använda kolumn namn med space i MS SQL queries.
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            // Braces are turned into parentheses rather than removed, so the text keeps its length
            // and readable shape.
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            // Restrict the max length.  Truncates the string if it is longer than maxlength.
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }


        /// <summary>
        /// Calculates what to charge the customer for a period.
        /// </summary>
        /// <param name="price">The price of 1 device/parameter, excluding vat.</param>
        /// <param name="amount">The total amount of devices to charge for. Can also be used for 'fractions', ex 0.9 devices.</param>
        /// <param name="discount">And optional discount percentage, ex 10.3 for 10.3% in discount. Use 0 for no discount.</param>
        /// <param name="billIntervall">(Optional, use 0 for default.) The amount of months the current agreement lasts. Default 12 months = 1 year. Pick one (or none) of billIntervall or billIntervallDays, not both.</param>
        /// <param name="billIntervallDays">(Optional, use 0 for default.) The amount of days the current agreement lasts. Default 0 = Disable. Pick one (or none) of billIntervall or billIntervallDays, not both.</param>
        /// <returns></returns>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            //Ex. App.CalculateAgreementPrice(350, 0.9, 10.3, 8, 0)
            const int SECOND_IN_DAYS = 366;

            // The discount percentage becomes a multiplier: 10.3 gives 0.897.
            discount = (100 - discount) / 100;
            double total;
            if (billIntervallDays < 1)
            {
                // The months price is pro-rated over 12 months. Example (350, 0.9, 10.3, 8, 0):
                // 0.9 * 8 * 350 * 0.897 / 12 = 188.37.
                total = amount * billIntervall * price * discount / 12;
            }
            else
            {
                // Alternate calculation option.
                total = amount * billIntervallDays * price * discount / SECOND_IN_DAYS;
            }
            // Convert.ToInt64 rounds to the nearest integer, with halves going to the even value.
            // This keeps two decimals without always truncating.
            return Convert.ToDouble(Convert.ToInt64(total * 100)) / 100; // Rounded to two decimals.
        }


        /// <summary>
        /// Calculates a price including vat (moms).
        /// </summary>
        /// <param name="price">The base price.</param>
        /// <param name="vat">The vat percentage in the form of 20 (%) and not 0.20 (%).</param>
        /// <returns></returns>
        private double CalculatePriceInclVat(double price, double vat)
        {
            //Ex. App.CalculatePriceInclVat(350, 25)
            return ((vat + 100) * price) / 100;
        }


        /// <summary>
        /// Calculates a price excluding vat (moms).
        /// </summary>
        /// <param name="priceIncl">The base price including vat.</param>
        /// <param name="vat">The vat percentage in the form of 20 (%) and not 0.20 (%).</param>
        /// <returns></returns>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Ex. 444 = 100 / (25 + 100) * 555
            return (100 / (vat + 100)) * priceIncl;
        }


        /// <summary>
        /// Calculates the exact Vat amount, ex 25% of 1000 vat i 250 vat.
        /// </summary>
        /// <param name="price">The base price for the vat calculation, ex the price.</param>
        /// <param name="vat">The vat percentage in the form of 20 (%) and not 0.20 (%).</param>
        /// <returns>Returns the Vat amount.</returns>
        private double CalculateVat(double price, double vat)
        {
            // Example: 1000 at 25% gives 250. The result is rounded to two decimals, with halves
            // going to the even value through Convert.ToInt64.
            return Convert.ToDouble(Convert.ToInt64(((price * vat) / 100) * 100)) / 100;
        }


        /// <summary>
        /// Calculates what to charge the customer for a service.
        /// </summary>
        /// <param name="price">The price of 1 device/parameter, excluding vat.</param>
        /// <param name="amount">The total amount of devices to charge for. Can also be used for 'fractions', ex 0.9 devices.</param>
        /// <param name="discount">And optional discount percentage, ex 10.3 for 10.3% in discount. Use 0 for no discount.</param>
        /// <returns></returns>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            //Ex. App.CalculateServicePrice(350, 0.9, 10.3)
            return Convert.ToDouble(Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100; // Rounded to two decimals.
        }


        /// <summary>
        /// Increases the max size for a single String array.
        /// </summary>
        /// <param name="oldArray">The Old String array</param>
        /// <param name="increase">The increase.</param>
        /// <returns>Returns a new array with the max size increased by increase.</returns>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int count;

            int limit = oldArray.Length;
            // A new array is always returned; the old array is left as it was. A negative increase
            // that makes the length negative throws.
            string[] newArray = new string[limit + increase];
            for (count = 0; count < limit; count++)
            {
                newArray[count] = oldArray[count];
            }

            // Fill the rest with blanks.
            for (count = oldArray.Length; count < newArray.Length; count++)
            {
                newArray[count] = "";
            }
            return newArray;
        }


        /// <summary>
        /// Increases the max size for a single Int32 array.
        /// </summary>
        /// <param name="oldArray">The Old Int32 array</param>
        /// <param name="increase">The increase.</param>
        /// <returns>Returns a new Int32 array with the max size increased by increase.</returns>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int count;
            int limit = oldArray.Length;
            int[] newArray;
            newArray = new int[limit + increase];
            for (count = 0; count < limit; count++)
            {
                newArray[count] = oldArray[count];
            }

            // Fill the rest with blanks.
            for (count = oldArray.Length; count < newArray.Length; count++)
            {
                newArray[count] = 0;
            }
            return newArray;
        }


        /// <summary>
        /// Increases the max size for a single Int16 array.
        /// </summary>
        /// <param name="oldArray">The Old Int16 array</param>
        /// <param name="increase">The increase.</param>
        /// <returns>Returns a new Int16 array with the max size increased by increase.</returns>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int count;
            int limit = oldArray.Length;
            short[] newArray;
            newArray = new short[limit + increase];
            for (count = 0; count < limit; count++)
            {
                newArray[count] = oldArray[count];
            }

            // Fill the rest with blanks.
            for (count = oldArray.Length; count < newArray.Length; count++)
            {
                newArray[count] = 0;
            }
            return newArray;
        }


        /// <summary>
        /// Increases the max size for a single Int64 array.
        /// </summary>
        /// <param name="oldArray">The Old Int64 array</param>
        /// <param name="increase">The increase.</param>
        /// <returns>Returns a new Int64 array with the max size increased by increase.</returns>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int count;
            int limit = oldArray.Length;
            long[] newArray;
            newArray = new long[limit + increase];
            for (count = 0; count < limit; count++)
            {
                newArray[count] = oldArray[count];
            }

            // Fill the rest with blanks.
            for (count = oldArray.Length; count < newArray.Length; count++)
            {
                newArray[count] = 0;
            }
            return newArray;
        }


        /// <summary>
        /// Increases the max size for a single Boolean array.
        /// </summary>
        /// <param name="oldArray">The Old Boolean array</param>
        /// <param name="increase">The increase.</param>
        /// <returns>Returns a new Boolean array with the max size increased by increase.</returns>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int count;
            int limit = oldArray.Length;
            bool[] newArray;
            newArray = new bool[limit + increase];
            for (count = 0; count < limit; count++)
            {
                newArray[count] = oldArray[count];
            }

            // Fill the rest with blanks.
            for (count = oldArray.Length; count < newArray.Length; count++)
            {
                newArray[count] = false;
            }
            return newArray;
        }


        /// <summary>
        /// Increases the max size for a single DateTime array.
        /// </summary>
        /// <param name="oldArray">The Old DateTime array</param>
        /// <param name="increase">The increase.</param>
        /// <returns>Returns a new DateTime array with the max size increased by increase.</returns>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int count;
            int limit = oldArray.Length;
            DateTime[] newArray;
            newArray = new DateTime[limit + increase];
            for (count = 0; count < limit; count++)
            {
                newArray[count] = oldArray[count];
            }

            // Fill the rest with the current date and time.
            for (count = oldArray.Length; count < newArray.Length; count++)
            {
                // Each new slot reads DateTime.Now separately, so new entries can differ by a few
                // ticks.
                DateTime dateTime = DateTime.Now;
                newArray[count] = dateTime;
            }
            return newArray;
        }


        /// <summary>
        /// Increases the max size for a single Double array.
        /// </summary>
        /// <param name="oldArray">The Old Double array</param>
        /// <param name="increase">The increase.</param>
        /// <returns>Returns a new Double array with the max size increased by increase.</returns>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int count;
            int limit = oldArray.Length;
            double[] newArray;
            newArray = new double[limit + increase];
            for (count = 0; count < limit; count++)
            {
                newArray[count] = oldArray[count];
            }

            // Fill the rest with blanks.
            for (count = oldArray.Length; count < newArray.Length; count++)
            {
                newArray[count] = 0.0;
            }
            return newArray;
        }


        /// <summary>
        /// Retrieves the order agreements end date.
        /// </summary>
        /// <param name="agreementStart"></param>
        /// <param name="length"></param>
        /// <param name="canceled"></param>
        /// <param name="cancelDate"></param>
        /// <param name="cancelTime"></param>
        /// <returns></returns>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            // Add 100 periods for non canceled orders.
            if (!canceled)
            {
                // A non-cancelled agreement is treated as running 100 periods ahead, which stands
                // in for "no end".
                return agreementStart.AddMonths(length * 100);
            }

            // Repeat to find a value after the cancel value.
            int repeatCount;
            // endDate starts one period after the start. The notice end is the cancel date plus
            // cancelTime months.
            DateTime endDate = agreementStart.AddMonths(length);
            DateTime cancelDate2 = cancelDate.AddMonths(cancelTime);
            // Whole periods are added until the end passes the notice end, capped at 999 periods.
            // Example: length 12 with notice ending at month 14 gives an end at month 24. A length
            // of 0 never advances.
            for (repeatCount = 0; repeatCount < 999; repeatCount++)
            {
                if (cancelDate2 > endDate)
                    endDate = agreementStart.AddMonths(length * (repeatCount + 2));
            }
            return endDate;
        }


        /// <summary>
        /// Language codes other than en, no, de and fi show the Swedish text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            // Set messages.
            string message;
            if (selectedLanguage == "en") message = "The user has no permission.";
            else if (selectedLanguage == "no") message = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de") message = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi") message = "Käyttäjälle puuttuu lupa.";
            else message = "Användaren saknar behörighet.";
            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// Retrieves a string from any provided address, internet domain or internet address.
        /// For example 'https://support.microsoft.com/sv-se/help/311240/how-to-check-the-microsoft-office-version' becomes 'microsoft'
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        private string GetStringFromInternetAddress(string address)
        {
            // Text without a dot is returned unchanged.
            if (!address.Contains("."))
                return address;

            // Replace end remove.
            string allText = address;
            // Dots become spaces so that domain parts split into words. Everything from the first
            // '@' onward is dropped, so for a mail address only the part before '@' is kept.
            address = address.Replace(".", " ");
            for (short i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))
                return allText;

            // If only valid text remain.
            string[] words;
            words = GetWords(address, " ");
            string text = "";
            for (short i = 0; i < words.Length; i++)
            {
                if (words[i].Length > 4)
                {
                    if (!words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
                    {
                        if (text != "")
                            text = text + " ";
                        text = text + words[i];
                    }
                }
            }

            // If every word is filtered out, the original input is returned unchanged.
            if (string.IsNullOrEmpty(text))
                return allText;
            return text;
        }


        /// <summary>
        ///  Save a single error log to file after an unhandled exception have occurred.
        ///  Internal or outside exceptions are accepted.
        ///  Internal errors should follow the format INTERNAL ERROR: Error Class = [form name],[Routine Name] Message: [Message],[Tag].
        ///  External exception errors can be delivered as written.
        /// </summary>
        /// <param name="dateTime">The date and time is generally DateTime.Now</param>
        /// <param name="internalError">The Exception Message written by the ErrorLog class.  Should have the INTERNAL ERROR assigned to it.</param>
        /// <param name="exceptionError">The Exception Message for the exception, if any.</param>
        /// <returns>Returns TRUE if save went OK, otherwise FALSE. No pop-up dialog are display by this function due to it shouldn't be saved manually by the user.</returns>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            // Appends one entry of three strings to ErrorLog.bin and retries up to maxSaveAttempts
            // times, waiting timeBetweenSaveLoad between attempts, for example while another
            // process holds the file.
            FileStream stream = null;
            for (int saveAttempts = 0; saveAttempts < maxSaveAttempts; saveAttempts++)
            {
                try
                {
                    stream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter saveFile = new BinaryWriter(stream);

                    // BinaryWriter writes length-prefixed strings, so a reader must read exactly
                    // three strings per entry in this order.
                    saveFile.Write(dateTime.ToString());
                    saveFile.Write(internalError);
                    saveFile.Write(exceptionError);

                    stream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // The stream is closed before the retry so the failed attempt does not keep
                    // the file locked. It may still be null if the constructor threw, which is why
                    // the call is wrapped.
                    try { stream.Close(); } catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try { stream.Close(); } catch (Exception) { }
            return false;
        }


        /// <summary>
        /// Changes the mouse pointer to a wait cursor, which is an hour glass for Window computers.
        /// The user wont be able to use the mouse until 'ProcessStop()' is used.
        /// This must only be used together with 'ProcessStop()'.
        /// Only use this statement if the operation will take more than a second or cause unresponsiveness.
        /// </summary>
        public void ProcessStart()
        {
            // Sets the cursor only for this form. ProcessStop must run afterwards, or the wait
            // cursor stays.
            Cursor = Cursors.WaitCursor;
        }


        /// <summary>
        /// Changes the mouse pointer back to normal.  This must only be used together with 'ProcessStart()'
        /// When the inactivated cursor hour glass is issued then this statement will remove it and make the mouse work as normal.
        /// </summary>
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }


        /// <summary>
        /// Retrieves a round off value.
        /// </summary>
        /// <param name="currency">The current currency ID to round for.</param>
        /// <param name="dblPriceIncl">The price including vat.</param>
        /// <param name="dblPriceExcl">The price excluding vat.</param>
        /// <param name="dblVat">The vat as an exact number or to calculate an exact vat (roundoff is what is missing to get from a correct correctly rounded off value).</param>
        /// <returns>Returns the Round Off.</returns>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            // Returns the difference between the rounded price including VAT and the sum of the
            // rounded VAT and the rounded price excluding VAT, all rounded through ConvertToPrice
            // for the currency.
            const double value = 0.00001;
            bool active = true;

            // Work out the decimal comma separator.
            string comma = "";
            // Formatting 1.2 shows the local decimal separator, and every ',' or '.' from
            // ConvertToPrice is mapped to it before parsing. A price text containing a thousands
            // separator would therefore gain a second decimal mark.
            double test = 1.2;
            string test2 = test.ToString();
            if (test2.Contains(",") == active)
                comma = ",";
            if (test2.Contains(".") == active)
                comma = ".";

            // Round by the localized currency separators.
            dblVat = Convert.ToDouble(ConvertToPrice(currency, (dblVat).ToString(), false, false).Replace(",", comma).Replace(".", comma));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", comma).Replace(".", comma));
            double roundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", comma).Replace(".", comma)) - dblVat - dblPriceExcl;

            // The result is pushed 0.00001 away from zero so that later rounding of a value like
            // 0.005 does not fall to the lower cent. Zero stays exactly zero.
            if (roundOff > 0.00)
                roundOff = roundOff + value;
            else if (roundOff < 0.00)
                roundOff = roundOff - value;

            return roundOff;
        }


        /// <summary>
        /// Ascertains that an string only contains valid internet address characters within the ASCII codes of 0 - 255.
        /// </summary>
        /// <param name="string">The string that is about to be checked.</param>
        /// <param name="email">Indicates that the result if a mail address is intended and the '@' hence are allowed.  Change to FALSE for other address types.</param>
        /// <returns>Returns TRUE if it only contains valid characters, otherwise FALSE.</returns>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            const bool FALSE = false;
            const bool TRUE = true;

            int i, n;
            byte c;
            // Encoding.ASCII turns every non-ASCII character into '?' (63), so such characters are
            // checked as '?' and accepted.
            byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(@string);
            for (i = 0, n = asciiBytes.Length; i < n; i++)
            {
                c = asciiBytes[i];
                // Control characters, space, '"', '(', ')', ',', ':', ';', '<', '>', '[', '\' and
                // ']' reach none of the accepting branches and make the check fail.
                if (c == 43 || c == 45 || c == 46 || c == 47)
                    continue;
                // + - . /
                if (c >= 65 && c <= 90) continue;
                // A - Z
                if (c >= 96 && c <= 122) continue;
                // ` a - z
                if (c >= 48 && c <= 57) continue;
                // 0 - 9
                if (c == 33) continue;
                // !
                if (c >= 35 && c <= 39) continue;
                // # $ % & '
                if (c == 42) continue;
                // *
                if (c == 61) continue;
                // =
                if (c == 63) continue;
                // ?
                if (c == 64)
                    if (email == TRUE)
                        continue;
                    else
                        return FALSE; // '@'
                if (c == 94) continue;
                // ^
                if (c == 95) continue;
                // _
                if (c >= 97 && c <= 122) continue;
                // a - z
                if (c >= 123 && c <= 126) continue;
                // { | } ~

                // Vietnamese, Chinese, etc
                if (c == 140) continue;
                // International LATIN SMALL LIGATURE OE
                if (c == 142) continue;
                // International ?
                if (c == 156) continue;
                // International LATIN SMALL LIGATURE OE
                if (c == 158) continue;
                // International ?
                if (c == 159) continue;
                // International Y diaresis
                if (c >= 192) continue;
                // LATIN SMALL LETTER A WITH GRAVE up to the end of the ASCII spectra adds a few new characters

                // Invalid character detected.
                return FALSE;
            }

            // All char are valid.
            return TRUE;
        }
        private bool CheckValidInternetCharacters(string @string)
        {
            // Defaults to mail-address rules, so '@' is allowed.
            return CheckValidInternetCharacters(@string, true);
        }


        /// <summary>
        /// Sets a predefined increment to a NumericalUpDown.
        /// </summary>
        /// <param name="numericUpDown">The NumericUpDown to change increment for.</param>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            // Limits.
            const int one = 20;
            // Thresholds are checked from the lowest up. For example, a value of 150 gets
            // increment 10 and 2500 gets 1000. Values of 200000 and above keep their current
            // increment.
            const int ten = 200;
            const int hundred = 2000;
            const int thousand = 20000;
            const int tenThousand = 200000;

            // Increment values.
            const int tiny = 1;
            const int small = 10;
            const int medium = 100;
            const int large = 1000;
            const int huge = 10000;

            if (numericUpDown.Value < one)
            {
                numericUpDown.Increment = tiny;
            }
            else if (numericUpDown.Value < ten)
            {
                numericUpDown.Increment = small;
            }
            else if (numericUpDown.Value < hundred)
            {
                numericUpDown.Increment = medium;
            }
            else if (numericUpDown.Value < thousand)
            {
                numericUpDown.Increment = large;
            }
            else if (numericUpDown.Value < tenThousand)
            {
                numericUpDown.Increment = huge;
            }
        }


        /// <summary>
        /// Visually indicates that a value have been changed.
        /// </summary>
        /// <param name="label">The label that needs change.</param>
        private void ValidateLabelChange(Label label)
        {
            // colorChangedText marks a control as edited. Nothing here restores the original
            // color.
            label.ForeColor = colorChangedText;
        }
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the calendar drop-down colors change. The text shown in the closed picker keeps
            // its color.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }


        /// <summary>
        /// Trims the text and strips leading '0' characters. "0042" gives "42", and an all-zero
        /// string such as "000" gives "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int c;
            int n = @string.Length;
            for (c = 0; c < n; c++)
            {
                if (@string.Length > 0)
                {
                    if (@string.Substring(0, 1) == "0")
                    {
                        @string = @string.Substring(1, @string.Length - 1);
                        if (c >= n)
                            break;
                    }
                    else break;
                }
                else break;
            }
            return @string;
        }
    }
}
