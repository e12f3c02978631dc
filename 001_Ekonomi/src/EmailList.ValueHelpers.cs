/*
 * Helpers for the EmailList form that fit a window onto the desktop, compute modulus-11 check
 * digits, filter and clamp numbers typed as text, do price, VAT and agreement arithmetic, grow
 * typed arrays, trim ListView selections, report OS and IPv4 host details, and append error
 * records to a binary log. The methods are largely independent and share only form state.
 * selectedLanguage picks message text, and autoScaleRatioX and autoScaleRatioY drive minimum-size
 * scaling. binDirectory, maxSaveAttempts and timeBetweenSaveLoad govern the log writer, and
 * colorChangedText colours edited controls. GetInformationIpAddress sends a host-name failure
 * through SaveErrorLogEntry, and ProcessStart sets the wait cursor until ProcessStop restores the
 * default.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web.UI;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using BarcodeLib;
namespace Ekonomi
{
    public partial class EmailList : Form
    {
        /// <summary>
        /// Fits the form onto the desktop in stages: an optional reset to (3,3) when its corner is
        /// off the work area, then shifting, then shrinking, then raising MinimumSize. Usable width
        /// is the sum of every screen's working-area width, so screens count as one row. Usable
        /// height is the primary screen's working-area height, or 700 when no screen reports
        /// Primary. ratioX and ratioY set how much of the auto-scale growth reaches MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool trueCheck = true;
            int width = 0;
            string text;
            int length = 700;
            width = 0;
            Screen[] allScreens = System.Windows.Forms.Screen.AllScreens;
            for (int i = 0; i < allScreens.Length; i++)
            {
                Screen screen = allScreens[i];
                if (screen.Primary == trueCheck)
                {
                    length = screen.WorkingArea.Height;
                }
                width = screen.WorkingArea.Width + width;
            }
            // The corner counts as off the desktop when its X exceeds width − 3 or its Y exceeds
            // length − 3. Answering No returns at once, so none of the later shifting, shrinking
            // or minimum-size scaling happens. Yes moves the form to the 3-pixel margin before the
            // checks below.
            if (width < form.Location.X + 3 || length < form.Location.Y + 3)
            {
                // Message text follows selectedLanguage; any code other than en, no, de and fi
                // takes the final branch.
                if (selectedLanguage == "en")
                {
                    text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (MessageBox.Show(this, text, GetMessageTitle(text), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                form.Location = new System.Drawing.Point(3, 3);
            }
            // Slides the form left so its right edge meets the total width, but never left of x =
            // 3. Example: width 1920 and an 800-wide form at X 1500 give newX 1120. A 2000-wide
            // form gives −80, which is clamped to 3.
            if (form.Location.X + form.Width > width)
            {
                int newX = width - form.Width;
                int clampedX;
                if (newX >= 3)
                {
                    clampedX = newX;
                }
                else
                {
                    clampedX = 3;
                }
                newX = clampedX;
                form.Location = new System.Drawing.Point(newX, form.Location.Y);
            }
            // The same rule applies vertically: with length 1040, a 600-high form at Y 700 moves
            // to Y 440. A form taller than the work area lands at Y 3 and is shrunk below.
            if (form.Location.Y + form.Height > length)
            {
                int newY = length - form.Height;
                int clampedY;
                if (newY >= 3)
                {
                    clampedY = newY;
                }
                else
                {
                    clampedY = 3;
                }
                newY = clampedY;
                form.Location = new System.Drawing.Point(form.Location.X, newY);
            }
            // VirtualScreen.Left and Top are negative when a monitor sits left of or above the
            // primary one. These checks fire only when the form lies beyond every monitor, and
            // they snap it back to the 3-pixel margin.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }
            // Shrinks to the total width minus 6, a 3-pixel margin on each side. It never goes
            // below MinimumSize, which takes precedence over fitting.
            if (form.Width > width)
            {
                int newWidth = width - 6;
                if (newWidth < form.MinimumSize.Width)
                {
                    newWidth = form.MinimumSize.Width;
                }
                form.Size = new System.Drawing.Size(new System.Drawing.Point(newWidth, form.Height));
            }
            if (form.Height > length)
            {
                int newHeight = length - 6;
                if (newHeight < form.MinimumSize.Height)
                {
                    newHeight = form.MinimumSize.Height;
                }
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, newHeight));
            }
            // Runs only when auto-scaling enlarged at least one axis and the form is resizable on
            // at least one axis, meaning MinimumSize differs from MaximumSize. Only the part of
            // the scale above 1 is weighted: autoScaleRatioX 1.5 with ratioX 0.25 gives 1 + 0.5 ×
            // 0.25 = 1.125, so a 400-pixel minimum width becomes 450.
            if ((this.autoScaleRatioX > 1.0 || this.autoScaleRatioY > 1.0) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height))
            {
                double ratioX2 = (this.autoScaleRatioX - 1.0) * ratioX + 1.0;
                double ratioY2 = (this.autoScaleRatioY - 1.0) * ratioY + 1.0;
                int width2 = form.MinimumSize.Width;
                int height = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    // A fixed axis keeps its minimum. The scaled value is capped at MaximumSize
                    // only when that is positive, since a zero maximum in Windows Forms means no
                    // limit.
                    width2 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioX2);
                    if (width2 > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width > 0)
                        {
                            width2 = form.MaximumSize.Width;
                        }
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioY2);
                    if (height > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                        {
                            height = form.MaximumSize.Height;
                        }
                    }
                }
                form.MinimumSize = new System.Drawing.Size(width2, height);
            }
        }
        /// <summary>
        /// Applies a quarter of the horizontal and half of the vertical auto-scale growth to
        /// MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            this.CheckFormValues(form, 0.25, 0.5);
        }
        /// <summary>
        /// Returns a modulus-11 check digit as a string. It is "0" when the weighted sum divides by
        /// 11, charX when 11 − (sum mod 11) is 10, and otherwise that complement as one digit. A
        /// number left empty by OnlyKeepNumbersInString yields "". Weights start at the rightmost
        /// digit and follow either the cycle 2,3,4,5,6,7,2,… or, when multipliers is non-empty, the
        /// digits of multipliers in order.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = this.OnlyKeepNumbersInString(multipliers);
            number = this.OnlyKeepNumbersInString(number);
            string result;
            if (string.IsNullOrEmpty(number))
            {
                result = "";
            }
            else
            {
                if (multipliers.Length > 0)
                {
                    // Doubles the multiplier string until it covers every digit, so a short
                    // pattern repeats; for example "21" with a five-digit number becomes
                    // "21212121".
                    for (int repeat = 0; multipliers.Length < number.Length; repeat++)
                    {
                        multipliers += multipliers;
                    }
                }
                int[] digits = new int[number.Length];
                for (int i = 0; i < digits.Length; i++)
                {
                    digits[i] = 0;
                }
                short position = 0;
                // Reverses the digits so digits[0] is the rightmost one; weight and multiplier
                // index 0 therefore belong to the last digit of number.
                while ((int)position < number.Length)
                {
                    digits[(int)position] = Convert.ToInt32(number.Substring(number.Length - (int)position - 1, 1));
                    position += 1;
                }
                short weight = 2;
                int sum = 0;
                short index;
                if (multipliers == "")
                {
                    // Example: "123" reversed is 3,2,1, taken with weights 2,3,4, so the sum is 6
                    // + 6 + 4 = 16.
                    for (index = 0; (int)index < digits.Length; index += 1)
                    {
                        sum += digits[(int)index] * (int)weight;
                        weight += 1;
                        if (weight > 7)
                        {
                            weight = 2;
                        }
                    }
                }
                else
                {
                    for (index = 0; (int)index < digits.Length; index += 1)
                    {
                        sum += Convert.ToInt32(multipliers.Substring((int)index, 1)) * digits[(int)index];
                    }
                }
                // Gets the remainder through floating point: 16 / 11 = 1.4545…, and subtracting
                // the integer quotient 1 leaves 0.4545…, which is 5 (16 mod 11) divided by 11. The
                // 0.001 window treats a near-zero fraction as an exact multiple of 11.
                double quotient = Convert.ToDouble(sum) / 11.0;
                double remainder = quotient - Convert.ToDouble(sum / 11);
                if (remainder < 0.001 && remainder > -0.001)
                {
                    result = "0";
                }
                else
                {
                    // 11 − 0.4545… × 11 = 6, so "123" yields "6". Convert.ToInt16 rounds, which
                    // absorbs the floating error. A sum remainder of 1 gives 10 and returns charX.
                    remainder = 11.0 - remainder * 11.0;
                    if (Convert.ToInt16(remainder) == 10)
                    {
                        result = charX;
                    }
                    else
                    {
                        result = Convert.ToInt16(remainder).ToString();
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Uses "X" when the complement is 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return this.GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// Uses the default 2–7 weight cycle and "X".
        /// </summary>
        private string GetMod11(string number)
        {
            return this.GetMod11(number, "", "X");
        }
        /// <summary>
        /// Passes max 0 through the three-argument overload, so min is also 0 and the digits are
        /// filtered but never parsed or clamped.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return this.GetIntFromString(@string, allowNegative, 0L);
        }
        /// <summary>
        /// Keeps digits only, with no sign and no clamping.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return this.GetIntFromString(@string, false, 0L);
        }
        /// <summary>
        /// Keeps only digits, plus a leading '-' at position 0 when allowNegative is set or min
        /// is negative, and returns them as a string.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            // Digits are kept wherever they occur, but '-' only as the very first character after
            // trimming: " -1 2x" gives "-12", while "a-12" gives "12".
            bool flag = true;
            @string = @string.Trim();
            string text = "";
            short index = 0;
            while ((int)index < @string.Length)
            {
                string character = @string.Substring((int)index, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && (min < 0L || allowNegative) == flag && index == 0))
                {
                    text += character;
                }
                index += 1;
            }
            // Parsing and clamping happen only when max is positive or min is negative. Empty
            // text, a lone '-', or digits beyond the range of long leave value at 0, so such input
            // returns "0" or the nearer bound. For example, "12345" with max 999 returns "999".
            if (max > 0L || min < 0L)
            {
                long value = 0L;
                try
                {
                    value = Convert.ToInt64(text);
                }
                catch (System.Exception)
                {
                }
                if (value > max)
                {
                    value = max;
                }
                else if (value < min)
                {
                    value = min;
                }
                text = value.ToString();
            }
            return text;
        }
        /// <summary>
        /// With allowNegative the range is symmetric, −max to max; otherwise it is 0 to max. A max
        /// of 0 together with allowNegative still gives min 0, which turns clamping off in the
        /// four-argument overload.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            bool flag = true;
            string result;
            if (allowNegative == flag)
            {
                result = this.GetIntFromString(@string, true, max, -max);
            }
            else
            {
                result = this.GetIntFromString(@string, allowNegative, max, 0L);
            }
            return result;
        }
        /// <summary>
        /// Filters without clamping, because max 0 skips the parse step.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return this.GetDoubleFromString(@string, allowNegative, 0.0);
        }
        private string GetDoubleFromString(string @string)
        {
            return this.GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a '-' only at the very start and only with allowNegative, and only the
        /// first ',' or '.'. Later separators are dropped, so "1.234,56" becomes "1.23456". With
        /// max 0 the text comes back with the separator as typed.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            bool flag = true;
            @string = @string.Trim();
            string text = "";
            bool separatorFound = false;
            for (short index = 0; (int)index < @string.Length; index += 1)
            {
                string character = @string.Substring((int)index, 1);
                if (!(character == "0") && !(character == "1") && !(character == "2") && !(character == "3") && !(character == "4") && !(character == "5") && !(character == "6") && !(character == "7") && !(character == "8") && !(character == "9") && ((!(character == "-") || allowNegative != flag || index != 0) && ((!(character == ",") && !(character == ".")) || separatorFound)))
                {
                    continue;
                }
                text += character;
                if (character == "," || character == ".")
                {
                    separatorFound = true;
                }
            }
            // Before parsing, both separators are mapped to the one the current culture prints for
            // 12.34, so "2,5" and "2.5" read the same. Unparsable text counts as 0. The value is
            // capped at max, then floored at −max when negatives are allowed or at 0 otherwise;
            // "-7.5" with max 5 and allowNegative gives −5.
            if (max != 0.0)
            {
                string sample = 12.34.ToString();
                if (sample.Contains(","))
                {
                    text = text.Replace(".", ",");
                }
                else if (sample.Contains("."))
                {
                    text = text.Replace(",", ".");
                }
                double value = 0.0;
                try
                {
                    value = Convert.ToDouble(text);
                }
                catch (System.Exception)
                {
                }
                if (value > max)
                {
                    value = max;
                }
                if (allowNegative == flag)
                {
                    double negativeMax = -max;
                    if (value < negativeMax)
                    {
                        value = negativeMax;
                    }
                }
                else if (!allowNegative && value < 0.0)
                {
                    value = 0.0;
                }
                text = value.ToString();
            }
            return text;
        }
        /// <summary>
        /// Strings under 12 characters pass only if they parse as a long greater than zero, so "0",
        /// "-5", "" and "12a" fail. Longer strings are checked in 10-character chunks because a
        /// number that long may overflow long. For those, the value is not compared with zero.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            bool result;
            if (@string.Length < 12)
            {
                try
                {
                    result = (Convert.ToInt64(@string) > 0L);
                    return result;
                }
                catch (System.Exception)
                {
                    result = false;
                    return result;
                }
            }
            // The chunk count is length / 10 + 1, and the 21 appended zeros guarantee the last
            // chunk has 10 characters. A 25-character string is read as chunks at 0, 10 and 20;
            // the last chunk is its final 5 characters plus 5 zeros.
            short partCount = (short)((int)@string.Length / 10 + 1);
            @string += "000000000000000000000";
            for (short part = 0; part < partCount; part += 1)
            {
                string value = @string.Substring((int)part * 10, 10);
                try
                {
                    Convert.ToInt64(value);
                }
                catch (System.Exception)
                {
                    result = false;
                    return result;
                }
            }
            result = true;
            return result;
        }
        /// <summary>
        /// Removes every selected item, then selects one neighbour and focuses the list. Walking
        /// backwards keeps the indices of items not yet visited valid after each RemoveAt.
        /// </summary>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            bool trueCheck = true;
            int lowestIndex = listView.Items.Count - 1;
            for (int i = listView.Items.Count - 1; i > -1; i += -1)
            {
                if (listView.Items[i].Selected == trueCheck)
                {
                    if (i < lowestIndex)
                    {
                        lowestIndex = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }
            // Selects the item that moved into the lowest removed position, or the new last item
            // when the removal reached the end. Example: five items with 1 and 3 selected leave
            // three, and index 1 (formerly 2) is selected. With nothing selected, lowestIndex
            // stays at the last index, so the last item becomes selected; an empty list is left
            // alone.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < lowestIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[lowestIndex].Selected = true;
                }
                listView.Select();
            }
        }
        /// <summary>
        /// Builds text such as "Win32NT 10.0.0.19045 (Windows 10)": the platform name, then
        /// major.minor.revision.build in that order, then a label when the version and build match
        /// an entry below. Any platform other than the first three is reported as WinCE. Unlisted
        /// combinations get no label, for example 6.0 with a build other than 6000, or 6.1 below
        /// build 7600.
        /// </summary>
        private string GetInformationOsVersion()
        {
            OperatingSystem oSVersion = System.Environment.OSVersion;
            PlatformID platform = oSVersion.Platform;
            string text;
            if (platform == PlatformID.Win32NT)
            {
                text = "Win32NT";
            }
            else if (platform == PlatformID.Win32S)
            {
                text = "Win32S";
            }
            else if (platform == PlatformID.Win32Windows)
            {
                text = "Win32Windows";
            }
            else
            {
                text = "WinCE";
            }
            if (oSVersion.Version != null)
            {
                short build = (short)oSVersion.Version.Build;
                short major = (short)oSVersion.Version.Major;
                short minor = (short)oSVersion.Version.Minor;
                int revision = oSVersion.Version.Revision;
                object platformName = text;
                text = string.Concat(new object[]
                {
                    platformName,
                    " ",
                    major,
                    ".",
                    minor,
                    ".",
                    revision,
                    ".",
                    build
                });
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        text += " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        text += " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        text += " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        text += " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            text += " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            text += " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            text += " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            text += " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        text += " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        text += " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    text += " (Windows 10)";
                }
            }
            return text;
        }
        /// <summary>
        /// Returns the first host address that looks like dotted IPv4, or "". A GetHostName failure
        /// is logged through SaveErrorLogEntry and returns "". Exceptions from GetHostEntry
        /// propagate to the caller.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (System.Exception ex)
            {
                DateTime now = System.DateTime.Now;
                this.SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            string result;
            for (int i = 0; i < hostEntry.AddressList.Length; i++)
            {
                string text = hostEntry.AddressList[i].ToString();
                // If the loopback address comes before any qualifying address, the search stops
                // and returns "".
                if (text == "127.0.0.1")
                {
                    result = "";
                    return result;
                }
                // An address qualifies when, with dots turned into spaces, CountWords reports four
                // words, each shorter than four characters and parsing below 1000. Addresses that
                // do not split this way or fail to parse are skipped.
                string text2 = text.Replace(".", " ");
                if (this.CountWords(text2) == 4)
                {
                    string[] words = GetWords(text2);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                            {
                                result = text;
                                return result;
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
            result = "";
            return result;
        }
        /// <summary>
        /// Returns "" for null. Otherwise it replaces apostrophes with the acute accent ´ and curly
        /// braces with parentheses, then cuts the text to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            string result;
            if (text == null)
            {
                result = "";
            }
            else
            {
                text = text.Replace("'", "´");
                text = text.Replace("'", "´");
                text = text.Replace("{", "(");
                text = text.Replace("}", ")");
                if ((int)text.Length > maxLength)
                {
                    text = text.Substring(0, maxLength);
                }
                result = text;
            }
            return result;
        }
        /// <summary>
        /// maxLength 999999999 leaves the length effectively unlimited.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return this.ProperSqlString(text, 999999999);
        }
        /// <summary>
        /// Turns the discount percentage into the fraction kept, so 10 becomes 0.9. With
        /// billIntervallDays below 1 the total is amount × billIntervall × price × factor / 12;
        /// otherwise the 12 is replaced by a 366-day year and billIntervall by the day count.
        /// Example: price 1200, amount 2, discount 10, interval 3 gives 540; with 30 days it gives
        /// 2 × 30 × 1200 × 0.9 / 366 = 177.049…, returned as 177.05.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100.0 - discount) / 100.0;
            double total;
            if (billIntervallDays < 1.0)
            {
                total = amount * billIntervall * price * discount / 12.0;
            }
            else
            {
                total = amount * billIntervallDays * price * discount / 366.0;
            }
            // Rounds to two decimals through Convert.ToInt64, which sends halfway cases to the
            // even neighbour.
            return (double)Convert.ToInt64(total * 100.0) / 100.0;
        }
        /// <summary>
        /// Adds vat as a percentage: 100 at 25 gives 125. The result is not rounded.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100.0) * price / 100.0;
        }
        /// <summary>
        /// Reverses CalculatePriceInclVat: 125 at 25 gives 100. The result is not rounded.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }
        /// <summary>
        /// Gives the VAT amount on a price, rounded to two decimals with the same Convert.ToInt64
        /// step: 80 at 25 gives 20.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return (double)Convert.ToInt64(price * vat / 100.0 * 100.0) / 100.0;
        }
        /// <summary>
        /// Multiplies price by amount, removes the discount percentage and rounds to two decimals:
        /// 50 × 3 at 10 gives 135.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return (double)Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0) / 100.0;
        }
        /// <summary>
        /// Returns a new array longer by increase, copies the old values and fills the new slots
        /// with "" rather than null. The passed array itself is not resized, so callers must keep
        /// the returned one. increase must not be negative, since the copy walks the whole old
        /// array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            string[] array = new string[oldLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                array[i] = oldArray[i];
            }
            int j = oldArray.Length;
            if (j < array.Length)
            {
                do
                {
                    array[j] = "";
                    j++;
                }
                while (j < array.Length);
            }
            return array;
        }
        /// <summary>
        /// Follows the same pattern as IncreaseStringArray; new slots are 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            int[] array = new int[oldLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                array[i] = oldArray[i];
            }
            int j = oldArray.Length;
            if (j < array.Length)
            {
                do
                {
                    array[j] = 0;
                    j++;
                }
                while (j < array.Length);
            }
            return array;
        }
        /// <summary>
        /// Follows the same pattern as IncreaseStringArray; new slots are 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            short[] array = new short[oldLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                array[i] = oldArray[i];
            }
            int j = oldArray.Length;
            if (j < array.Length)
            {
                do
                {
                    array[j] = 0;
                    j++;
                }
                while (j < array.Length);
            }
            return array;
        }
        /// <summary>
        /// Follows the same pattern as IncreaseStringArray; new slots are 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            long[] array = new long[oldLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                array[i] = oldArray[i];
            }
            int j = oldArray.Length;
            if (j < array.Length)
            {
                do
                {
                    array[j] = 0L;
                    j++;
                }
                while (j < array.Length);
            }
            return array;
        }
        /// <summary>
        /// Follows the same pattern as IncreaseStringArray; new slots are false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            bool[] array = new bool[oldLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                array[i] = oldArray[i];
            }
            int j = oldArray.Length;
            if (j < array.Length)
            {
                do
                {
                    array[j] = false;
                    j++;
                }
                while (j < array.Length);
            }
            return array;
        }
        /// <summary>
        /// Follows the same pattern as IncreaseStringArray, but new slots get DateTime.Now instead
        /// of the DateTime default.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            DateTime[] array = new DateTime[oldLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                array[i] = oldArray[i];
            }
            int j = oldArray.Length;
            if (j < array.Length)
            {
                do
                {
                    array[j] = System.DateTime.Now;
                    j++;
                }
                while (j < array.Length);
            }
            return array;
        }
        /// <summary>
        /// Follows the same pattern as IncreaseStringArray; new slots are 0.0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            double[] array = new double[oldLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                array[i] = oldArray[i];
            }
            int j = oldArray.Length;
            if (j < array.Length)
            {
                do
                {
                    array[j] = 0.0;
                    j++;
                }
                while (j < array.Length);
            }
            return array;
        }
        /// <summary>
        /// When not canceled, returns start plus length × 100 months. When canceled, returns the
        /// first whole multiple of length months after start, from 1 up to 1000 periods, that is
        /// not before cancelDate plus cancelTime months. Example, in months from start: length 12,
        /// canceled at month 14 with 3 months' notice gives a notice end of 17; the candidates are
        /// 12, then 24, so month 24 is returned.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            DateTime result;
            if (!canceled)
            {
                result = agreementStart.AddMonths(length * 100);
            }
            else
            {
                DateTime dateTime = agreementStart.AddMonths(length);
                DateTime value = cancelDate.AddMonths(cancelTime);
                short counter = 0;
                // Each pass moves to the next period boundary (counter + 2 periods) only while the
                // notice end is still later, so the date holds once it catches up. After 999
                // passes the loop stops, even if the date is still short.
                while ((int)counter < 999)
                {
                    if (value > dateTime)
                    {
                        dateTime = agreementStart.AddMonths(length * (counter + 2));
                    }
                    counter += 1;
                }
                result = dateTime;
            }
            return result;
        }
        /// <summary>
        /// Shows the no-permission notice in selectedLanguage, titled with strStandard_Message. Any
        /// language code other than en, no, de and fi uses the last branch's text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string text;
            if (this.selectedLanguage == "en")
            {
                text = "The user has no permission.";
            }
            else if (this.selectedLanguage == "no")
            {
                text = "Brukeren mangler tillatelse.";
            }
            else if (this.selectedLanguage == "de")
            {
                text = "Brugeren mangler tilladelse.";
            }
            else if (this.selectedLanguage == "fi")
            {
                text = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                text = "Användaren saknar behörighet.";
            }
            MessageBox.Show(text, this.strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Turns an address into readable words. Text without dots comes back unchanged; otherwise
        /// dots become spaces and everything from the first '@' is dropped. If nothing precedes the
        /// '@', the original is returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string originalAddress = address;
            string result;
            if (!address.Contains("."))
            {
                result = address;
            }
            else
            {
                address = address.Replace(".", " ");
                for (short index = 0; (int)index < address.Length; index += 1)
                {
                    if (address.Substring((int)index, 1) == "@")
                    {
                        address = address.Substring(0, (int)index);
                        break;
                    }
                }
                if (string.IsNullOrEmpty(address.Trim()))
                {
                    result = originalAddress;
                }
                else
                {
                    string[] words = GetWords(address, " ");
                    string text = "";
                    for (short wordIndex = 0; (int)wordIndex < words.Length; wordIndex += 1)
                    {
                        if (words[(int)wordIndex].Length > 4 && !words[(int)wordIndex].Contains(":") && !words[(int)wordIndex].Contains("/") && !words[(int)wordIndex].Contains(","))
                        {
                            if (text != "")
                            {
                                text += " ";
                            }
                            text += words[(int)wordIndex];
                        }
                    }
                    if (text == "")
                    {
                        result = originalAddress;
                    }
                    else
                    {
                        result = text;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Appends one record to ErrorLog.bin in binDirectory as three length-prefixed BinaryWriter
        /// strings: the culture-formatted timestamp, internalError and exceptionError. A reader
        /// must call ReadString three times per record. Up to maxSaveAttempts tries are made,
        /// sleeping timeBetweenSaveLoad milliseconds after each failure. It returns true on the
        /// first success and false otherwise, including when maxSaveAttempts is 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            for (int i = 0; i < (int)this.maxSaveAttempts; i++)
            {
                try
                {
                    fileStream = new FileStream(this.binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    // Closing the FileStream flushes the written strings and releases the file
                    // before returning.
                    fileStream.Close();
                    return true;
                }
                catch (System.Exception)
                {
                    // fileStream may be null or the stream from the failed attempt, so the close
                    // is wrapped and its own failure ignored before waiting.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                    System.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            try
            {
                fileStream.Close();
            }
            catch (System.Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Shows the wait cursor on this form until ProcessStop restores the default.
        /// </summary>
        public void ProcessStart()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool trueCheck = true;
            string text = "";
            double sampleValue = System.Convert.ToDouble(1.2);
            if (sampleValue.ToString().Contains(",") == trueCheck)
            {
                text = ",";
            }
            if (sampleValue.ToString().Contains(".") == trueCheck)
            {
                text = ".";
            }
            double value = dblVat;
            dblVat = System.Convert.ToDouble(this.ConvertToPrice(currency, value.ToString(), false, false).Replace(",", text).Replace(".", text));
            value = dblPriceExcl;
            dblPriceExcl = System.Convert.ToDouble(this.ConvertToPrice(currency, value.ToString(), false, false).Replace(",", text).Replace(".", text));
            value = dblPriceIncl;
            double roundOff = System.Convert.ToDouble(this.ConvertToPrice(currency, value.ToString(), true, false).Replace(",", text).Replace(".", text)) - dblVat - dblPriceExcl;
            // A non-zero difference is pushed 0.00001 further from zero, while zero stays zero.
            // Example: 125.00 − 25.00 − 99.99 = 0.01 becomes 0.01001.
            if (roundOff > 0.0)
            {
                roundOff += 0.00001;
            }
            else if (roundOff < 0.0)
            {
                roundOff -= 0.00001;
            }
            return roundOff;
        }
        /// <summary>
        /// Returns false at the first character outside the accepted set and true otherwise,
        /// including for an empty string. Accepted codes are letters, digits, '.', '!', '#' through
        /// the apostrophe, '*', '+', '-', '/', '=', '?', '^', '_', '`' and '{' through '~'. '@' is
        /// accepted only when email is true. Space, '"', parentheses, ',', ':', ';', '&lt;',
        /// '&gt;', square brackets and backslash are rejected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            bool result = true;
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            int i = 0;
            int count = bytes.Length;
            if (i < count)
            {
                // Inside the loop result is still true, so email == result simply tests whether
                // email is set.
                while ((bytes[i] == 46 || (bytes[i] > 64 && bytes[i] < 91) || (bytes[i] > 96 && bytes[i] < 123) || (bytes[i] > 47 && bytes[i] < 58) || bytes[i] == 33 || (bytes[i] > 34 && bytes[i] < 40) || bytes[i] == 42 || bytes[i] == 43 || bytes[i] == 45 || bytes[i] == 47 || bytes[i] == 61 || bytes[i] == 63 || (bytes[i] == 64 && email == result) || (bytes[i] > 93 && bytes[i] < 97) || (bytes[i] > 122 && bytes[i] < 127) || bytes[i] == 140 || bytes[i] == 142 || bytes[i] == 156 || bytes[i] == 158 || bytes[i] == 159 || bytes[i] >= 192))
                {
                    i++;
                    if (i >= count)
                    {
                        return result;
                    }
                }
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Treats the text as an e-mail value, so '@' is accepted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            return this.CheckValidInternetCharacters(@string, true);
        }
        /// <summary>
        /// Makes the arrow step grow tenfold per band: below 20 it is 1, then 10 below 200, 100
        /// below 2000, 1000 below 20000 and 10000 below 200000. At 200000 or more the increment is
        /// left as it was. Example: value 150 gets step 10. The value is read only when called, so
        /// the method must run again after the value changes.
        /// </summary>
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            int limit1 = 20;
            int increment1 = 1;
            int limit2 = 200;
            int increment2 = 10;
            int limit3 = 2000;
            int increment3 = 100;
            int limit4 = 20000;
            int increment4 = 1000;
            int limit5 = 200000;
            int increment5 = 10000;
            if ((double)numericUpDown.Value < (double)limit1)
            {
                numericUpDown.Increment = increment1;
            }
            else if ((double)numericUpDown.Value < (double)limit2)
            {
                numericUpDown.Increment = increment2;
            }
            else if ((double)numericUpDown.Value < (double)limit3)
            {
                numericUpDown.Increment = increment3;
            }
            else if ((double)numericUpDown.Value < (double)limit4)
            {
                numericUpDown.Increment = increment4;
            }
            else if ((double)numericUpDown.Value < (double)limit5)
            {
                numericUpDown.Increment = increment5;
            }
        }
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = this.colorChangedText;
        }
        /// <summary>
        /// Applies colorChangedText to the calendar title and calendar text; the control's own text
        /// field keeps its colour.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }
        /// <summary>
        /// Trims, then strips leading '0' characters: "0012" gives "12", "0.5" gives ".5" and "000"
        /// gives "". The loop is bounded by the trimmed length and breaks at the first non-zero or
        /// once nothing is left.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int originalLength = @string.Length;
            for (int i = 0; i < originalLength; i++)
            {
                if (@string.Length <= 0 || !(@string.Substring(0, 1) == "0"))
                {
                    break;
                }
                @string = @string.Substring(1, @string.Length - 1);
            }
            return @string;
        }
    }
}
