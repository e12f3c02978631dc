/*
 * Keeps a form inside the desktop work area and scales its minimum size, computes modulus 11 check
 * digits, filters typed text into integer or decimal strings with optional clamping, and does
 * price, VAT and agreement-period arithmetic rounded to two decimals. Other members grow arrays by
 * copying into larger ones, describe the OS and the host's IPv4 address, tidy text before database
 * writes, append to a binary error log with retries, and adjust list views, numeric spinners and
 * change-marking colors. The methods share form state such as selectedLanguage, the auto-scale
 * ratios, colorChangedText, binDirectory and the save-retry settings. Several call each other:
 * GetInformationIpAddress logs failures through SaveErrorLogEntry and splits addresses with
 * CountWords and GetWords, and the GetMod11 and GetIntFromString overloads funnel into their full
 * forms.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using ZXing;
using ZXing.Common;
using System.IO;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Ekonomi
{
    public partial class OrderAgreementInfo : System.Windows.Forms.Form
    {
        // A validation routine to check for values on x and y coordinates less that 0 on a form
        void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // The loop adds the working-area width of every screen as if they sat side by side,
            // but takes the height only from the primary screen; 700 is kept only when no screen
            // reports itself as primary. Example: a 1920-wide primary and a 1280-wide secondary
            // give desktopWidth 3200.
            bool primary = true;
            int desktopWidth = 0;
            int desktopHeight = 700;
            string stringText;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == primary)
                {
                    desktopWidth += screen.WorkingArea.Width;
                    desktopHeight = screen.WorkingArea.Height;
                }
                else
                {
                    desktopWidth += screen.WorkingArea.Width;
                }
            }
            // A top-left corner within 3 pixels of the summed right edge or the primary bottom
            // edge, or beyond them, counts as off the desktop; the user is asked, and Yes moves
            // the form to (3, 3) before the checks below run.
            if (form.Location.X > (desktopWidth - 3) || form.Location.Y > (desktopHeight - 3))
            {
                // The message text is picked by the selectedLanguage code, and any code not listed
                // here falls to the last branch.
                if (selectedLanguage == "en")
                {
                    stringText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    stringText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    stringText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    stringText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    stringText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // Answering No returns at once, so none of the edge clamping, shrinking or
                // minimum-size scaling below runs for this call.
                if (MessageBox.Show(this, stringText, GetMessageTitle(stringText), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                { // Do not change the position
                    return;
                }
                else
                { // Change the position
                    form.Location = new System.Drawing.Point(3, 3);
                }
            }
            // Pulls the right edge back inside the summed width but not left of x = 3. Example:
            // desktopWidth 3200 and a 1000-wide form at X 2500 give X 2200.
            if (((form.Location.X + form.Width) > desktopWidth))
            {
                int x = desktopWidth - form.Width;
                if (x < 3) x = 3;
                form.Location = new System.Drawing.Point(x, form.Location.Y);
            }
            // Same rule for the bottom edge against the primary screen's working height, keeping y
            // at 3 or more.
            if (((form.Location.Y + form.Height) > desktopHeight))
            {
                int y = desktopHeight - form.Height;
                if (y < 3) y = 3;
                form.Location = new System.Drawing.Point(form.Location.X, y);
            }
            // Positions left of or above the virtual screen origin are reset to 3; when a monitor
            // lies left of or above the primary, the origin is negative and only positions beyond
            // it are caught.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }
            // Shrinks to the desktop less a 3-pixel margin on each side, but never below the
            // designed minimum width.
            if (form.Width > desktopWidth)
            {
                int tempWidth = desktopWidth - 6;
                if (tempWidth < form.MinimumSize.Width) tempWidth = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(tempWidth, form.Height));
            }
            // Same shrink rule for the height. It keeps the width that is current at this point.
            if (form.Height > desktopHeight)
            {
                int tempHeight = desktopHeight - 6;
                if (tempHeight < form.MinimumSize.Height) tempHeight = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, tempHeight));
            }
            // The current form sizes may not match the designed minimum sizes, particularly not on older computers on a smaller resolution
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            { // Check for sizes that should probably not be adjusted
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                { // It is a resizeable form
                    // Only a share of the scaling above 1 is applied, weighted by ratioX and
                    // ratioY. Example: autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a
                    // minimum width of 800 becomes 900.
                    double ratioRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    double ratioRatioY = (autoScaleRatioY - 1) * ratioY + 1;
                    int adjustWidth = form.MinimumSize.Width;
                    int adjustHeight = form.MinimumSize.Height;
                    // Each axis is scaled only when its minimum and maximum differ; a fixed axis
                    // keeps its minimum. A MaximumSize of 0 means no limit in WinForms, hence the
                    // > 0 test before capping.
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        adjustWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * ratioRatioX);
                        if (adjustWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                        {
                            adjustWidth = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        adjustHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * ratioRatioY);
                        if (adjustHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                        {
                            adjustHeight = form.MaximumSize.Height;
                        }
                    }
                    // When the current size is below the new minimum, WinForms enlarges the form
                    // to it.
                    form.MinimumSize = new System.Drawing.Size(adjustWidth, adjustHeight); // Set new minimum value for user to adjust
                }
            }
        }
        /// <summary>
        /// Default weights apply a quarter of the extra horizontal scaling and half of the vertical
        /// scaling.
        /// </summary>
        void CheckFormValues(Form form)
        { // Ratio is 1920/0.25=7680 x 1080/0.5=2160
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Builds a modulus 11 check digit. Digits are weighted from the rightmost one: with no
        /// multipliers the weights run 2, 3, 4, 5, 6, 7 and restart at 2, otherwise the multiplier
        /// digits are read left to right against the digits from the right. Remainder r of the
        /// weighted sum by 11 gives "0" when r is 0, charX when 11 - r is 10, else 11 - r. Example:
        /// "123" gives 3×2 + 2×3 + 1×4 = 16, r = 5, result "6". An input with no digits returns "".
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
            // Multipliers must be reversed and can have length 1 to n - it will cycle through and apply the multiplication table inside the groups
            multipliers = OnlyKeepNumbersInString(multipliers); // remove - and other signs
            number = OnlyKeepNumbersInString(number); // remove - and other signs
            if (string.IsNullOrEmpty(number)) return "";
            int charIndex;
            // Doubles the multiplier string enough times that it has at least one weight per
            // digit, because the loop below indexes it by digit position.
            if (multipliers.Length > 0)
            {
                // Example: multipliers "37" against a 7-digit number become "37373737", long
                // enough for one weight per digit.
                for (int j = 0; multipliers.Length < number.Length; j++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            // nummer holds the digits reversed, so index 0 is the last digit of the cleaned input.
            int[] nummer = new int[number.Length];
            for (int i = 0; i < nummer.Length;  i++)
            {
                nummer[i] = 0;
            }
            for (charIndex = 0; charIndex < number.Length; charIndex++)
            {
                nummer[charIndex] = System.Convert.ToInt32(number.Substring(number.Length - charIndex - 1, 1));
            }
            // j2 is the current default weight; after 7 it goes back to 2.
            short j2 = 2;
            int factors = 0;
            if (multipliers == "")
            {
                for (charIndex = 0; charIndex < nummer.Length; charIndex++)
                {
                    factors = nummer[charIndex] * j2 + factors;
                    j2 = System.Convert.ToInt16(Convert.ToInt16(j2 + 1) <= 7 ? j2 + 1 : 2);
                }
            }
            else
            {
                for (charIndex = 0; charIndex < nummer.Length; charIndex++)
                {
                    factors = System.Convert.ToInt32(multipliers.Substring(charIndex, 1)) * nummer[charIndex] + factors;
                }
            }
            // dFactor is the fractional part of factors / 11, which equals remainder / 11; the
            // small tolerance catches a remainder of 0 despite floating-point error.
            double factor = (System.Convert.ToDouble(factors) / 11.0);
            double dFactor = factor - System.Convert.ToDouble(factors / 11);
            if (dFactor < 0.001 && dFactor > -0.001)
            {
                return "0";
            }
            // Turns the fraction back into 11 - remainder; Convert.ToInt16 rounds to the nearest
            // whole number, absorbing tiny floating-point error. A remainder of 1 yields 10, which
            // is returned as charX.
            dFactor = 11.0 - dFactor * 11.0;
            if (System.Convert.ToInt16(dFactor) == 10)
            {
                return charX;
            }
            else
            {
                return System.Convert.ToInt16(dFactor).ToString();
            }
        }
        /// <summary>
        /// Uses "X" as the character returned for a computed 10.
        /// </summary>
        string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// Uses the cycling 2 to 7 weights and "X" for a computed 10.
        /// </summary>
        string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Keeps only digits, plus a leading minus sign when allowNegative is set or min is
        /// negative. When max is positive or min is negative the result is clamped to [min,
        /// max], and input that does not parse is treated as 0.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool allowNegativeBool = true;
            if (min < 0 || allowNegative)
            {
                allowNegativeBool = true;
            }
            else
            {
                allowNegativeBool = false;
            }
            // The input must not be null, since Trim is called on it.
            @string = @string.Trim();
            string stringTemp;
            string stringReturn = "";
            short i;
            for (i = 0; i < @string.Length; i++)
            {
                stringTemp = @string.Substring(i, 1);
                // A minus is kept only as the very first character after trimming; every other
                // non-digit, including spaces and decimal separators, is dropped, so "1 234,50"
                // becomes "123450".
                if (stringTemp == "0" || stringTemp == "1" || stringTemp == "2" || stringTemp == "3" || stringTemp == "4" || stringTemp == "5" || stringTemp == "6" || stringTemp == "7" || stringTemp == "8" || stringTemp == "9"
                    || stringTemp == "-" && allowNegativeBool == true && i == 0)
                {
                    stringReturn = stringReturn + stringTemp;
                }
            }
            // Clamping runs only when a limit is given. An empty result or a lone "-" fails
            // Convert.ToInt64 and counts as 0, and so does a digit string beyond the long range.
            // Example: max 100, min 0 and "abc250" give "100".
            if (max > 0 || min < 0)
            {
                long longValue = 0;
                try
                {
                    longValue = Convert.ToInt64(stringReturn);
                }
                catch (Exception e)
                {
                }
                if (longValue > max)
                {
                    longValue = max;
                }
                else if (longValue < min)
                {
                    longValue = min;
                }
                stringReturn = longValue.ToString();
            }
            return stringReturn;
        }
        /// <summary>
        /// With allowNegative the range is symmetric, [-max, max]; otherwise it is [0, max]. A max
        /// of 0 makes both limits 0, so only the character filtering takes place.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool trueBool = true;
            // Max negative and positive value called from other function
            if (allowNegative == trueBool)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0);
        }
        /// <summary>
        /// Passes max 0, so the digits (and a leading minus when allowed) come back unclamped.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        /// <summary>
        /// Drops any minus and leaves the digits unclamped.
        /// </summary>
        string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }


        /// <summary>
        /// Passes max 0, so the filtered text is returned without parsing or clamping.
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        /// <summary>
        /// Drops any minus and returns the filtered text unparsed.
        /// </summary>
        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a leading minus when allowNegative is set, and only the first "." or ",";
        /// later separators are dropped, so "1.234,5" becomes "1.2345".
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool trueBool = true;
            @string = @string.Trim();
            string stringTemp;
            string stringReturn = "";
            double longValue;
            short i = 0;
            string stringDoubleTest;

            bool hasDecimalSymbol = false;
            for (i = 0; i < @string.Length; i++)
            {
                stringTemp = @string.Substring(i, 1);
                if (stringTemp == "0" || stringTemp == "1" || stringTemp == "2" || stringTemp == "3" || stringTemp == "4" || stringTemp == "5" || stringTemp == "6" || stringTemp == "7" || stringTemp == "8" || stringTemp == "9"
                    || stringTemp == "-" && allowNegative == trueBool && i == 0 || (stringTemp == "." || stringTemp == ",") && !hasDecimalSymbol)
                {
                    if (stringTemp == "." || stringTemp == ",")
                    {
                        stringReturn = stringReturn + stringTemp;
                        hasDecimalSymbol = true;
                    }
                    else
                    {
                        stringReturn = stringReturn + stringTemp;
                    }
                }
            }
            if (max != 0)
            {
                double testValue = 12.34;
                stringDoubleTest = testValue.ToString();
                if (stringDoubleTest.Contains(","))
                {
                    stringReturn = stringReturn.Replace(".", ",");
                }
                else if (stringDoubleTest.Contains("."))
                {
                    stringReturn = stringReturn.Replace(",", ".");
                }

                // Text that does not parse, such as "" or "-", counts as 0. The value is then
                // clamped to [-max, max] when negatives are allowed, otherwise to [0, max].
                // Example: max 100 and "150,5" give 100.
                longValue = 0;
                try
                {
                    longValue = Convert.ToDouble(stringReturn);
                }
                catch (Exception e)
                {
                }
                if (longValue > max)
                {
                    longValue = max;
                }

                if (allowNegative == trueBool)
                {
                    double min = -max;
                    if (longValue < min)
                    {
                        longValue = min;
                    }
                }
                else if (allowNegative == false && longValue < 0)
                {
                    longValue = 0;
                }
                // ToString uses the current culture, so the returned separator follows the
                // regional settings rather than the input.
                stringReturn = longValue.ToString();
            }
            return stringReturn;
        }

        /// <summary>
        /// Returns true for a positive whole number. Strings shorter than 12 characters are parsed
        /// as a long and must be above 0, so "0", "-5" and "12a" all give false.
        /// </summary>
        bool CheckIntString(string @string)
        {
            bool validInt;
            if (@string.Length < 12)
            { // 2^32 = 4294967296 (signed) is a 10 digit number
                try
                {
                    if (System.Convert.ToInt64(@string) > 0)
                    {
                        validInt = true;
                    }
                    else
                    {
                        validInt = false;
                    }
                    return validInt;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            // Use the array to check large strings beyond the int32.MaxValue of 2147483647
            short steps = System.Convert.ToInt16(@string.Length / 10 + 1); // We must have one empting loop to work around the do while
            @string = @string + "000000000000000000000";
            for (short i = 0; i < steps; i++)
            {
                string part = @string.Substring(i * 10, 10);
                try
                {
                    System.Convert.ToInt64(part);
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks backwards so each removal leaves the indexes still to be visited unchanged;
        /// minIndex ends as the lowest removed index, or Count - 1 when nothing was selected.
        /// </summary>
        void RemoveSelectedItems(ListView listView)
        {
            bool True = true;
            int minIndex = listView.Items.Count - 1;
            for (int i = listView.Items.Count - 1; i > -1; i--)
            {
                ListViewItem listViewItem = listView.Items[i];
                if (listViewItem.Selected == True)
                {
                    if (i < minIndex)
                    {
                        minIndex = i;
                    }
                    listViewItem.Remove();
                }
            }
            // Afterwards the item that moved into the first removed slot is selected, or the last
            // item when the removal ran to the end, and focus moves to the list. Example: with 5
            // items and items 3 and 4 selected, 3 remain and item 2 is selected.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < minIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[minIndex].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// The result is informational only. The platform name is followed by major.minor, then the
        /// revision of the OS, then the build, and a friendly name when one is recognised.
        /// </summary>
        string GetInformationOsVersion()
        {
            // Just an indication
            string osVersion = "";
            OperatingSystem osInfo = System.Environment.OSVersion;
            // Any platform value not listed here, Unix included, falls through to the "WinCE"
            // label.
            switch (osInfo.Platform)
            {
                case System.PlatformID.Win32NT:
                    osVersion = "Win32NT";
                    break;
                case System.PlatformID.Win32S:
                    osVersion = "Win32S";
                    break;
                case System.PlatformID.Win32Windows:
                    osVersion = "Win32Windows";
                    break;
                case System.PlatformID.WinCE:
                default:
                    osVersion = "WinCE";
                    break;
            }
            Version version = osInfo.Version;
            if (object.ReferenceEquals(version, null) == false)
            {
                // The text puts the revision before the build. Example: major 6, minor 1, revision
                // 0 and build 7601 give "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)".
                Int16 build = (Int16)version.Build;
                Int16 major = (Int16)version.Major;
                Int16 minor = (Int16)version.Minor;
                int revision = version.Revision; // Minor revision
                osVersion = osVersion + " " + major + "." + minor + "." + revision + "." + build;
                // Names are matched on major.minor, for 5.1, 5.2 and 6.0 also on an exact build,
                // and for 6.1 on a build of at least 7600; any other combination gets no name.
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        osVersion = osVersion + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        osVersion = osVersion + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        osVersion = osVersion + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        osVersion = osVersion + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        { // (5.1.2600.131072) or (5.1.2600.0000)
                            osVersion = osVersion + " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            osVersion = osVersion + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            osVersion = osVersion + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        // The Windows 7 check compares the OS build.
                        if (build >= 7600)
                        { // In Windows 7 Revision is major and build is minor. So the revisions have not been checked.
                            osVersion = osVersion + " (Windows 7 / Win2008Server R2)";
                        }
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
                    osVersion = osVersion + " (Windows 10)";
                }
            }
            return osVersion;
        }

        /// <summary>
        /// Looks up this machine's host name, then that host's addresses, and returns the first one
        /// that splits on dots into four numeric parts of at most three digits. IPv6 text such as
        /// "fe80::1" has no dots and fails the four-part test; "" means nothing qualified.
        /// </summary>
        string GetInformationIpAddress()
        {
            string[] words = new string[4];
            short i;
            string ipAddress = "";
            try
            { // Call is failing on Windows 10 machines?
                ipAddress = System.Net.Dns.GetHostName();
            }
            catch (Exception exception)
            {
                // A failed host-name lookup is logged with the current time and ends with an empty
                // string.
                DateTime dateTimeOperation = DateTime.Now;
                SaveErrorLogEntry(dateTimeOperation, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }
            // GetHostEntry sits outside the try, so its exceptions reach the caller.
            System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(ipAddress);
            for (i = 0; i < ipHostEntry.AddressList.Length; i++)
            {
                string ip = ipHostEntry.AddressList[i].ToString();
                // Meeting the loopback address ends the search with "", even when a later entry
                // would qualify.
                if (ip == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so the address can be counted and split with the word
                // helpers.
                string ipString = ip.Replace(".", " ");
                if (CountWords(ipString) == 4)
                {
                    words = GetWords(ipString);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            // A part that does not parse as Int16 throws; the exception is
                            // swallowed and the next address is tried. Parts up to 999 pass, so
                            // this checks the dotted four-number shape rather than the 0 to 255
                            // range.
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                            {
                                return ip;
                            }
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
            }
            return "";
        }

        // Removes critical words so the string can safly be written to the database (Not enough - the string must already have been processed by StringSyntax())
        string ProperSqlString(string text, int maxLength)
        {
            // Text must have been processed by StringSyntax()
            if (text == null)
            {
                return "";
            }
            text = text.Replace("'", "´"); // Replace single quotes
            text = text.Replace("'", "´"); // Replace double single quotes (’)
            text = text.Replace("{", "("); // Some words generate script errors if they are within { }
            text = text.Replace("}", ")");
            // Make sure no oversized text is sent to the database
            if (text.Length > maxLength)
            {
                // Each replacement swaps one character for one, so maxLength counts the final
                // characters.
                text = text.Substring(0, maxLength);
            }
            return text;
        }
        /// <summary>
        /// The default limit of 999999999 characters leaves truncation off for any practical text.
        /// </summary>
        string ProperSqlString(string text)
        {
            // Text must have been processed by StringSyntax()
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Returns the charge for one billing period from a yearly price: discount is a percent
        /// off, and the year is split by months (billIntervall / 12) or, when billIntervallDays is
        /// at least 1, by days over 366. Example: price 1200, amount 2, discount 10 and 3 months
        /// give 540; with 30 days instead, 64800 / 366 = 177.049... gives 177.05.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double priceTemp;
            if (billIntervallDays < 1)
            {
                priceTemp = amount * billIntervall * price * discount / 12;
            }
            else
            { // If a number of days are specified the months are replaced by days
                priceTemp = amount * billIntervallDays * price * discount / (365 + 1); // Leap year
            }
            // Convert.ToInt64 rounds to the nearest whole cent, with halves going to the even
            // value, so the result has two decimals.
            return Convert.ToDouble(Convert.ToInt64(priceTemp * 100)) / 100;
        }

        /// <summary>
        /// vat is a percentage: price 100 at 25 gives 125.
        /// </summary>
        double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }
        /// <summary>
        /// Inverse of CalculatePriceInclVat without rounding: 125 at 25 gives 100.
        /// </summary>
        double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }
        /// <summary>
        /// VAT amount rounded to whole cents the same way as CalculateAgreementPrice: 37 at 12
        /// gives 4.44.
        /// </summary>
        double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        /// <summary>
        /// Price times amount less the discount percent, rounded to whole cents: 150 × 3 at 10
        /// gives 405.
        /// </summary>
        double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        // Array resize
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i;
            int oldI = oldArray.Length;
            string[] newArray = new string[oldI + increase];
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = "";
            }
            return newArray;
        }

        /// <summary>
        /// Same copy-and-grow rule for int; new slots are 0.
        /// </summary>
        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int i;
            int oldI = oldArray.Length;
            int[] newArray = new int[oldI + increase];
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// Same copy-and-grow rule for short; new slots are 0.
        /// </summary>
        short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int i;
            int oldI = oldArray.Length;
            short[] newArray = new short[oldI + increase];
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// Same copy-and-grow rule for long; new slots are 0.
        /// </summary>
        long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int i;
            long oldI = oldArray.Length;
            long[] newArray = new long[oldI + increase];
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }
        /// <summary>
        /// Same copy-and-grow rule for bool; new slots are false.
        /// </summary>
        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i;
            int oldI = oldArray.Length;
            bool[] newArray = new bool[oldI + increase];
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = false;
            }
            return newArray;
        }
        /// <summary>
        /// Same copy-and-grow rule for DateTime; new slots get the current time rather than
        /// DateTime.MinValue.
        /// </summary>
        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i;
            int oldI = oldArray.Length;
            DateTime[] newArray = new DateTime[oldI + increase];
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = DateTime.Now;
            }
            return newArray;
        }
        /// <summary>
        /// Same copy-and-grow rule for double; new slots are 0.
        /// </summary>
        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i;
            int oldI = oldArray.Length;
            double[] newArray = new double[oldI + increase];
            for (i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// An agreement that is not canceled ends 100 periods after the start. A canceled one ends
        /// at the first period boundary, start plus k × length months with k from 1 to 1000, that
        /// is not before cancelDate plus cancelTime months of notice. Example: length 12 with
        /// notice ending 14 months after the start moves the end from start + 12 to start + 24.
        /// </summary>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            DateTime agreementEnd = agreementStart.AddMonths(length);
            DateTime cancelTimeDate = cancelDate.AddMonths(cancelTime);
            for (short i = 0; i < 999; i++)
            {
                // A notice end equal to the current boundary does not extend it; all 999 passes
                // run, but the end only moves while it is still earlier than the notice end.
                if (cancelTimeDate > agreementEnd)
                {
                    agreementEnd = agreementStart.AddMonths(length * (i + 2));
                }
            }
            return agreementEnd;
        }

        /// <summary>
        /// Shows a permission notice in the selectedLanguage text, titled with strStandard_Message
        /// and, unlike CheckFormValues, with no owner window.
        /// </summary>
        void NoUserAccessMessage()
        {
            string text, header;
            if (selectedLanguage == "en")
            {
                text = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                text = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                text = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                text = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                text = "Användaren saknar behörighet.";
            }
            header = strStandard_Message;
            MessageBox.Show(text, header, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // Gets as much text as possible from an internet adress in form url@email
        string GetStringFromInternetAddress(string address)
        {
            string[] words;
            string wordsString = "";
            short i;
            // stringOld keeps the untouched input for the fallback returns.
            string stringOld = address;
            if (!address.Contains("."))
            { // Nothing to change to no dots
                return address;
            }
            // Dots become spaces so the pieces can later be split into words.
            address = address.Replace(".", " "); // Email addresses are ok with loads of free spaces - preferable!
            // Remove @ and go backwards
            for (i = 0; i < address.Length; i++)
            {
                // Only the part before the first @ is kept; an input without @ is used whole.
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break; // At @ everything to the left is user address information
                }
            }
            // A blank part before the @ returns the original input.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return stringOld;
            }
            words = GetWords(address, " "); // Collects the first part with words in the email adress/Else the url with an unlimited amount of words as elements in the array
            for (i = 0; i < words.Length; i++)
            {
                // A word is kept only when it has five or more characters and contains no ":", "/"
                // or ","; kept words are joined by single spaces. Example: a left part made of a
                // 2-character and a 5-character piece keeps only the 5-character piece.
                if (words[i].Length > 4)
                { // Assume that words with less than 4 letters are not valid
                    if (!words[i].Contains(":"))
                    {
                        if (!words[i].Contains("/"))
                        {
                            if (!words[i].Contains(","))
                            { // UK formst
                                if (wordsString != "")
                                {
                                    wordsString = wordsString + " ";
                                }
                                wordsString = wordsString + words[i];
                            }
                        }
                    }
                }
            }
            // When no word qualifies, the untouched input is returned.
            if (wordsString == "")
            {
                return stringOld;
            }
            return wordsString;
        }

        /// <summary>
        /// Appends one record of three length-prefixed strings (the time as text in the current
        /// culture's format, the internal message and the exception message) to ErrorLog.bin in
        /// binDirectory. It retries up to maxSaveAttempts times, waiting timeBetweenSaveLoad
        /// milliseconds after each failure, and returns false when every attempt fails or when
        /// maxSaveAttempts is 0 or less.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            int attempt = 0;
            while (attempt < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        // After a failed open, fileStream is null or still holds the previous
                        // attempt's stream; any error from closing it is ignored.
                        fileStream.Close();
                    }
                    catch (Exception e)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                attempt++;
            }
            try
            {
                // Closes whatever stream a failed attempt left behind; any error is ignored.
                fileStream.Close();
            }
            catch (Exception e)
            {
            }
            return false;
        }

        /// <summary>
        /// Pair with ProcessStop around long work; the wait cursor stays on the form until
        /// ProcessStop runs, including after an exception in between.
        /// </summary>
        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }

        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool trueBool = true;
            string decimalSymbolCurrent = "";
            double d = 1.2; // or 1,2
            string stringValue = System.Convert.ToString(d); // On Windows 7 and 10, the number is converted according to local regional settings
            if (stringValue.Contains(",") == trueBool)
            {
                decimalSymbolCurrent = ",";
            }
            if (stringValue.Contains(".") == trueBool)
            {
                decimalSymbolCurrent = ".";
            }
            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSymbolCurrent).Replace(".", decimalSymbolCurrent));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSymbolCurrent).Replace(".", decimalSymbolCurrent));
            // The round-off is the included price from ConvertToPrice with its third argument
            // true, less the VAT and the excluding price passed through ConvertToPrice with it
            // false.
            double dblRoundOff = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSymbolCurrent).Replace(".", decimalSymbolCurrent)) - dblVat - dblPriceExcl;
            // A nonzero result is moved 0.00001 further from zero, while zero stays zero. Example:
            // 0.0049999 becomes 0.0050099.
            if (dblRoundOff > 0.0)
            {
                dblRoundOff += 0.00001;
            }
            else if (dblRoundOff < 0.0)
            {
                dblRoundOff -= 0.00001;
            }
            return dblRoundOff;
        }

        /// <summary>
        /// Returns true only when every byte is in the allowed list, and an empty string gives
        /// true. Encoding.ASCII turns each character above 127 into "?", which the list accepts.
        /// Among ASCII characters, control codes, space, double quote, "(", ")", ",", ":", ";",
        /// "&lt;", "&gt;", "[", "\" and "]" are rejected, as is "@" when email is false.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            // The string is received pre-Base64 encoded
            // Valid sign for nice interpretation of data on the server!
            byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(@string);
            for (int i = 0; i < byteArray.Length; i++)
            {
                if
                    (
                byteArray[i] == 46 || // .
                (byteArray[i] >= 65 && byteArray[i] <= 90) || // A - Z
                (byteArray[i] >= 97 && byteArray[i] <= 122) || // a - z
                (byteArray[i] >= 48 && byteArray[i] <= 57) || // 0 - 9
                byteArray[i] == 33 || // !
                (byteArray[i] >= 35 && byteArray[i] <= 39) || // # - '
                byteArray[i] == 42 || // *
                byteArray[i] == 43 || // +
                byteArray[i] == 45 || // -
                byteArray[i] == 47 || // /
                byteArray[i] == 61 || // =
                byteArray[i] == 63 || // ?
                (byteArray[i] == 64 && email) || // @
                (byteArray[i] >= 94 && byteArray[i] <= 96) || // ^ - `
                (byteArray[i] >= 123 && byteArray[i] <= 126) || // { - ~
                byteArray[i] == 140 || // Œ - Creates strange characters on an Apple
                byteArray[i] == 142 || // Ž
                byteArray[i] == 156 || // œ
                byteArray[i] == 158 || // ž
                byteArray[i] == 159 || // Ÿ
                (byteArray[i] >= 192) // À and later
                )
                {
                    // Valid character
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        bool CheckValidInternetCharacters(string @string)
        {
            // Defaults to true that shows emails
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// The step grows tenfold per band: below 20 it is 1, below 200 it is 10, below 2000 100,
        /// below 20000 1000, below 200000 10000; at 200000 or more the current increment is left as
        /// it is. Example: a value of 150 gets increment 10.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int step1 = 20;
            int step2 = 200;
            int step3 = 2000;
            int step4 = 20000;
            int step5 = 200000;
            if (numericUpDown.Value < step1)
            {
                decimal decimalValue = System.Convert.ToDecimal(1);
                numericUpDown.Increment = decimalValue;
            }
            else if (numericUpDown.Value < step2)
            {
                decimal decimalValue = System.Convert.ToDecimal(10);
                numericUpDown.Increment = decimalValue;
            }
            else if (numericUpDown.Value < step3)
            {
                decimal decimalValue = System.Convert.ToDecimal(100);
                numericUpDown.Increment = decimalValue;
            }
            else if (numericUpDown.Value < step4)
            {
                decimal decimalValue = System.Convert.ToDecimal(1000);
                numericUpDown.Increment = decimalValue;
            }
            else if (numericUpDown.Value < step5)
            {
                decimal decimalValue = System.Convert.ToDecimal(10000);
                numericUpDown.Increment = decimalValue;
            }
        }

        // Used to indicated changed values
        void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Only the drop-down calendar colors change; the text of the closed picker keeps its
        /// color.
        /// </summary>
        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims, then strips leading "0" characters: "00120" becomes "120" and an all-zero input
        /// such as "000" becomes empty. A leading sign stops the stripping, so "-007" stays as it
        /// is.
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            int i;
            @string = @string.Trim();
            int minLength = @string.Length;
            for (i = 0; i < minLength; i++)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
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
