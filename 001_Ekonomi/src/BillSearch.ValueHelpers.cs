/*
 * Helper methods for the BillSearch form. They keep a window on the desktop and scale its minimum
 * size, compute modulus-11 check digits, and filter typed text into integer or decimal strings
 * with optional limits. They also do price and VAT arithmetic, grow typed arrays, describe the OS
 * and local IPv4 address, and append error records to a binary log with retries. They share form
 * state: selectedLanguage picks the message text, autoScaleRatioX/Y drive size scaling,
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad control logging, and colorChangedText
 * marks edited controls. GetInformationIpAddress reports a host-name failure through
 * SaveErrorLogEntry, and GetMod11 depends on OnlyKeepNumbersInString to strip its input.
 */
using global::System;
using global::System.Collections;
using global::System.Data;
using global::System.Data.SqlClient;
using global::System.Drawing;
using global::System.Drawing.Printing;
using global::System.IO;
using global::System.Management;
using global::System.Net;
using global::System.Text;
using global::System.Threading;
using global::System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillSearch : global::System.Windows.Forms.Form
    {
        /// <summary>
        /// Fits a form onto the desktop in fixed steps. If the top-left corner lies off the
        /// desktop, the user is asked whether to move it to (3,3). The right and bottom edges are
        /// then pulled back inside, positions left of or above all screens are reset, and oversized
        /// forms are shrunk. Last, when auto scaling is above 1, MinimumSize is enlarged. Width is
        /// the sum of all screens' working-area widths, and height is the primary screen's
        /// working-area height.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool flag = true;
            int num;
            int left;
            string text;
            // Fallback height, kept only if no screen reports itself as primary.
            int num2 = 700;
            num = 0;
            Screen[] allScreens = Screen.AllScreens;
            left = 0;
            if (0 < allScreens.Length)
            {
                do
                {
                    Screen screen = allScreens[left];
                    if (screen.Primary == flag)
                    {
                        num2 = screen.WorkingArea.Height;
                    }
                    // Widths are added from every screen, so two 1920-pixel screens give a usable
                    // width of 3840, as if they sat side by side.
                    num = screen.WorkingArea.Width + num;
                    left++;
                }
                while (left < allScreens.Length);
            }
            Point location = form.Location;
            // The +3 makes a corner lying within 3 pixels of the far edge count as outside as
            // well.
            if (num < location.X + 3 || num2 < form.Location.Y + 3)
            {
                if (this.selectedLanguage == "en")
                {
                    text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (this.selectedLanguage == "no")
                {
                    text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (this.selectedLanguage == "de")
                {
                    text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // Answering No returns at once, which also skips every edge, size and minimum-size
                // step below.
                if (MessageBox.Show(this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            Point location3 = form.Location;
            // Pulls the right edge back inside. For example, with a width of 1920, a form 800 wide
            // at X 1500 ends at 2300, so X becomes 1120. A form wider than the desktop gives a
            // negative result, which is raised to the 3-pixel margin.
            if (form.Width + location3.X > num)
            {
                int num3 = num - form.Width;
                int num4;
                if (num3 >= 3)
                {
                    num4 = num3;
                }
                else
                {
                    num4 = 3;
                }
                num3 = num4;
                Point location4 = form.Location;
                form.Location = new Point(num3, location4.Y);
            }
            Point location5 = form.Location;
            // Same rule for the bottom edge, using the primary screen's height.
            if (form.Height + location5.Y > num2)
            {
                int num5 = num2 - form.Height;
                int num6;
                if (num5 >= 3)
                {
                    num6 = num5;
                }
                else
                {
                    num6 = 3;
                }
                num5 = num6;
                Point location6 = form.Location;
                form.Location = new Point(location6.X, num5);
            }
            Point location7 = form.Location;
            // A position left of or above all screens, left over from the earlier steps, is reset
            // to the 3-pixel margin.
            if (location7.X < System.Windows.Forms.SystemInformation.VirtualScreen.Left)
            {
                Point location8 = form.Location;
                form.Location = new Point(3, location8.Y);
            }
            Point location9 = form.Location;
            if (location9.Y < System.Windows.Forms.SystemInformation.VirtualScreen.Top)
            {
                Point location10 = form.Location;
                form.Location = new Point(location10.X, 3);
            }
            // A form wider than the desktop is narrowed to the width minus 6, but never below its
            // MinimumSize. With a width of 1366, a 1400-wide form becomes 1360.
            if (form.Width > num)
            {
                int num7 = num - 6;
                Size minimumSize = form.MinimumSize;
                if (num7 < minimumSize.Width)
                {
                    Size minimumSize2 = form.MinimumSize;
                    num7 = minimumSize2.Width;
                }
                form.Size = new Size(new Point(num7, form.Height));
            }
            // Same rule for height: primary height minus 6, but not below MinimumSize.Height.
            if (form.Height > num2)
            {
                int num8 = num2 - 6;
                Size minimumSize3 = form.MinimumSize;
                if (num8 < minimumSize3.Height)
                {
                    Size minimumSize4 = form.MinimumSize;
                    num8 = minimumSize4.Height;
                }
                form.Size = new Size(new Point(form.Width, num8));
            }
            // Minimum-size scaling runs only when an auto-scale ratio exceeds 1. A form whose
            // minimum equals its maximum on both axes has a fixed size and is left as it is.
            if (this.autoScaleRatioX > 1.0 || this.autoScaleRatioY > 1.0)
            {
                Size minimumSize5 = form.MinimumSize;
                Size maximumSize = form.MaximumSize;
                if (minimumSize5.Width == maximumSize.Width)
                {
                    Size minimumSize6 = form.MinimumSize;
                    Size maximumSize2 = form.MaximumSize;
                    if (minimumSize6.Height == maximumSize2.Height)
                    {
                        return;
                    }
                }
                // The ratio arguments damp the extra scale. With autoScaleRatioX 1.5 and ratioX
                // 0.25, the factor is 1.125, so a minimum width of 400 becomes 450.
                double num9 = (this.autoScaleRatioX - 1.0) * ratioX + 1.0;
                double num10 = (this.autoScaleRatioY - 1.0) * ratioY + 1.0;
                Size minimumSize7 = form.MinimumSize;
                int num11 = minimumSize7.Width;
                Size minimumSize8 = form.MinimumSize;
                int num12 = minimumSize8.Height;
                Size minimumSize9 = form.MinimumSize;
                Size maximumSize3 = form.MaximumSize;
                // An axis whose minimum equals its maximum keeps its current minimum. Otherwise
                // the scaled value is capped at MaximumSize, but only when that maximum is
                // positive, since 0 means no limit.
                if (minimumSize9.Width != maximumSize3.Width)
                {
                    Size minimumSize10 = form.MinimumSize;
                    num11 = Convert.ToInt32(Convert.ToDouble(minimumSize10.Width) * num9);
                    Size maximumSize4 = form.MaximumSize;
                    if (num11 > maximumSize4.Width)
                    {
                        Size maximumSize5 = form.MaximumSize;
                        if (maximumSize5.Width > 0)
                        {
                            Size maximumSize6 = form.MaximumSize;
                            num11 = maximumSize6.Width;
                        }
                    }
                }
                Size minimumSize11 = form.MinimumSize;
                Size maximumSize7 = form.MaximumSize;
                if (minimumSize11.Height != maximumSize7.Height)
                {
                    Size minimumSize12 = form.MinimumSize;
                    num12 = Convert.ToInt32(Convert.ToDouble(minimumSize12.Height) * num10);
                    Size maximumSize8 = form.MaximumSize;
                    if (num12 > maximumSize8.Height)
                    {
                        Size maximumSize9 = form.MaximumSize;
                        if (maximumSize9.Height > 0)
                        {
                            Size maximumSize10 = form.MaximumSize;
                            num12 = maximumSize10.Height;
                        }
                    }
                }
                form.MinimumSize = new Size(num11, num12);
            }
        }

        /// <summary>
        /// Uses damping of 0.25 for width and 0.5 for height, so heights grow faster than widths.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            this.CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Returns a modulus-11 check digit for the digits of number. Input with no digits gives
        /// "". Digits are stored right to left. Without weights they are multiplied by 2,3,4,5,6,7
        /// repeating; otherwise the i-th weight character multiplies the i-th digit from the right.
        /// A remainder of 0 gives "0", and otherwise 11 minus the remainder is returned, with 10
        /// replaced by charX. Example: "123" gives 3·2+2·3+1·4=16, remainder 5, result "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = this.OnlyKeepNumbersInString(multipliers);
            number = this.OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            int[] array;
            double num;
            int num2;
            // The weight string is repeated until it covers every digit.
            if (multipliers.Length > 0)
            {
                while (multipliers.Length < number.Length)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            // Every slot is overwritten by the loop below, so this zero fill has no effect on the
            // result.
            array = new int[number.Length];
            int num4 = 0;
            if (0 < array.Length)
            {
                do
                {
                    array[num4] = 0;
                    num4++;
                }
                while (num4 < array.Length);
            }
            short num5 = 0;
            if (0 < number.Length)
            {
                do
                {
                    // array[0] holds the last (rightmost) digit, so weighting starts from the
                    // right end.
                    array[num5] = Convert.ToInt32(number.Substring(number.Length - num5 - 1, 1));
                    num5 += 1;
                }
                while (num5 < number.Length);
            }
            short num6 = 2;
            num2 = 0;
            if (multipliers == "")
            {
                short num7 = 0;
                int num8 = array.Length;
                if (0 < num8)
                {
                    do
                    {
                        num2 = array[num7] * num6 + num2;
                        num6 += 1;
                        short num9;
                        // Wraps the default weight back to 2 after 7.
                        if (num6 <= 7)
                        {
                            num9 = num6;
                        }
                        else
                        {
                            num9 = 2;
                        }
                        num6 = num9;
                        num7 += 1;
                    }
                    while (num7 < num8);
                }
            }
            else
            {
                short num10 = 0;
                if (0 < array.Length)
                {
                    do
                    {
                        // The weight string is read from the left while the digits are read from
                        // the right, so the first weight applies to the last digit.
                        num2 = Convert.ToInt32(multipliers.Substring(num10, 1)) * array[num10] + num2;
                        num10 += 1;
                    }
                    while (num10 < array.Length);
                }
            }
            // num is the fractional part of sum/11, which is the remainder divided by 11. The
            // small tolerance treats float noise around a zero remainder as exactly 0.
            double num11 = Convert.ToDouble(num2) / 11.0;
            num = num11 - Convert.ToDouble(num2 / 11);
            if (num < 0.001 && num > -0.001)
            {
                return "0";
            }
            // Turns the fraction back into 11 minus the remainder; for a sum of 16, 0.4545·11 is
            // 5, giving 6. A remainder of 1 gives 10, which becomes charX.
            num = 11.0 - num * 11.0;
            if (Convert.ToInt16(num) == 10)
            {
                return charX;
            }
            short num12 = Convert.ToInt16(num);
            return num12.ToString();
        }

        /// <summary>
        /// Uses "X" when the check value works out to 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return this.GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the default cycling weights 2 to 7 and "X" for 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return this.GetMod11(number, "", "X");
        }

        /// <summary>
        /// A max of 0 turns off range checking, so only the filtered digit string is returned.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return this.GetIntFromString(@string, allowNegative, 0L);
        }

        /// <summary>
        /// Positive digits only, with no range checking.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return this.GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative. For example, " 12a3 " gives
        /// "123".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool flag = true;
            string text;
            long num;
            bool flag2;
            // A '-' is kept only as the very first character of the trimmed input; a '-' anywhere
            // else is dropped.
            if (min < 0L || allowNegative)
            {
                flag2 = true;
            }
            else
            {
                flag2 = false;
            }
            @string = @string.Trim();
            string text2 = "";
            short num2 = 0;
            if (0 < @string.Length)
            {
                do
                {
                    text = @string.Substring(num2, 1);
                    if (text == "0" || text == "1" || text == "2" || text == "3" || text == "4" || text == "5" || text == "6" || text == "7" || text == "8" || text == "9" || (text == "-" && flag2 == flag && num2 == 0))
                    {
                        text2 += text;
                    }
                    num2 += 1;
                }
                while (num2 < @string.Length);
            }
            // Clamping runs only if a limit was given. A failed conversion (empty text, a lone
            // "-", or more digits than Int64 holds) leaves 0, which is then clamped. Without
            // limits, leading zeros stay, so "007" is returned as is. With max 50, "99" gives "50"
            // and "abc" gives "0".
            if (max > 0L || min < 0L)
            {
                num = 0L;
                try
                {
                    num = Convert.ToInt64(text2);
                }
                catch (Exception)
                {
                }
                if (num > max)
                {
                    num = max;
                }
                else if (num < min)
                {
                    num = min;
                }
                text2 = num.ToString();
            }
            return text2;
        }

        /// <summary>
        /// allowNegative makes the range symmetric, so max 100 allows -100 to 100. With max 0 both
        /// limits are 0 and no clamping happens.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool flag = true;
            if (allowNegative == flag)
            {
                return this.GetIntFromString(@string, true, max, -max);
            }
            return this.GetIntFromString(@string, allowNegative, max, 0L);
        }

        /// <summary>
        /// A max of 0 returns the filtered text without conversion or limits.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return this.GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return this.GetDoubleFromString(@string, false, 0.0);
        }

        /// <summary>
        /// Keeps digits, a leading '-' when allowNegative is true, and only the first ',' or '.'.
        /// For example, "1.234,5" filters to "1.2345".
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool flag = true;
            @string = @string.Trim();
            string text2 = @string;
            string text = "";
            short num = 0;
            if (0 < @string.Length)
            {
                do
                {
                    text2 = @string.Substring(num, 1);
                    if (text2 == "0" || text2 == "1" || text2 == "2" || text2 == "3" || text2 == "4" || text2 == "5" || text2 == "6" || text2 == "7" || text2 == "8" || text2 == "9" || (text2 == "-" && allowNegative == flag && num == 0) || ((text2 == "," || text2 == ".") && !text.Contains(",") && !text.Contains(".")))
                    {
                        text += text2;
                    }
                    num += 1;
                }
                while (num < @string.Length);
            }
            // The separator is normalised, the text is parsed and clamped only when max is
            // non-zero, and the result is reformatted in the current culture.
            if (max != 0.0)
            {
                double num2 = 12.34;
                string text3 = num2.ToString();
                if (text3.Contains(","))
                {
                    text = text.Replace(".", ",");
                }
                else if (text3.Contains("."))
                {
                    text = text.Replace(",", ".");
                }
                // Unparseable text, such as "" or "-", becomes 0.
                double num3 = 0.0;
                try
                {
                    num3 = Convert.ToDouble(text);
                }
                catch (Exception)
                {
                }
                if (num3 > max)
                {
                    num3 = max;
                }
                // Limits are [-max, max] when negatives are allowed and [0, max] otherwise.
                if (allowNegative == flag)
                {
                    double num4 = -max;
                    if (num3 < num4)
                    {
                        num3 = num4;
                    }
                }
                else if (!allowNegative && num3 < 0.0)
                {
                    num3 = 0.0;
                }
                double num5 = num3;
                text = num5.ToString();
            }
            return text;
        }

        /// <summary>
        /// Strings shorter than 12 characters must convert to an Int64 greater than 0, so "0" and
        /// "-5" give false. Longer strings are checked in 10-character chunks, each of which must
        /// convert to Int64; their sign and size are not compared.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0L)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                }
                return false;
            }
            // For a 15-character string this gives 2 chunks. Adding 21 zeros makes the last chunk,
            // here 5 characters plus padding, always a full 10 characters long.
            short num = (short)(@string.Length / 10 + 1);
            @string += "000000000000000000000";
            short num2 = 0;
            while (num2 < num)
            {
                string value = @string.Substring(num2 * 10, 10);
                try
                {
                    Convert.ToInt64(value);
                }
                catch (Exception)
                {
                    return false;
                }
                num2 += 1;
            }
            return true;
        }

        /// <summary>
        /// Walks the items from last to first, so removing one never shifts the unvisited items.
        /// num2 ends as the lowest removed index.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool flag = true;
            int num;
            int num2 = listView.Items.Count - 1;
            num = listView.Items.Count - 1;
            if (num > -1)
            {
                do
                {
                    // With 5 items where 1 and 3 are selected, index 3 is removed and then index
                    // 1, so num2 is 1.
                    if (listView.Items[num].Selected == flag)
                    {
                        int num3;
                        if (num >= num2)
                        {
                            num3 = num2;
                        }
                        else
                        {
                            num3 = num;
                        }
                        num2 = num3;
                        listView.Items.RemoveAt(num);
                    }
                    num--;
                }
                while (num > -1);
            }
            // Selects the item that moved into the lowest removed position, or the last item if
            // that position is now past the end, and then focuses the list. If nothing was
            // selected, num2 stays at the old last index and the last item gets selected.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < num2)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[num2].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds "platform major.minor.x.build" and adds a Windows name when the numbers match a
        /// known pair. The build, major and minor values are truncated to short
        /// before they are compared.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string text;
            System.OperatingSystem oSVersion = Environment.OSVersion;
            System.PlatformID platform = oSVersion.Platform;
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
                // Any platform value not listed above is labelled "WinCE".
                text = "WinCE";
            }
            System.Version version = oSVersion.Version;
            if (version != null)
            {
                short num = (short)version.Build;
                short num2 = (short)version.Major;
                short num3 = (short)version.Minor;
                int revision = version.Revision;
                text = string.Concat(new string[]
                {
                    text,
                    " ",
                    num2.ToString(),
                    ".",
                    num3.ToString(),
                    ".",
                    revision.ToString(),
                    ".",
                    num.ToString()
                });
                if (num2 == 4)
                {
                    if (num3 == 1)
                    {
                        text += " (WinNT)";
                    }
                    else if (num3 == 10)
                    {
                        text += " (Windows 98)";
                    }
                    else if (num3 == 90)
                    {
                        text += " (Windows Me)";
                    }
                }
                else
                {
                    if (num2 != 5)
                    {
                        if (num2 == 6)
                        {
                            if (num3 == 0)
                            {
                                // Vista/2008 is named only for the exact build 6000.
                                if (num == 6000)
                                {
                                    text += " (Vista / Win2008Server)";
                                }
                            }
                            else if (num3 == 1)
                            {
                                // Windows 7 is recognised here by the OS build number.
                                if (num >= 7600)
                                {
                                    text += " (Windows 7 / Win2008Server R2)";
                                }
                            }
                            else if (num3 == 2)
                            {
                                text += " (Windows 8 / Win2012Server)";
                            }
                            else if (num3 == 3)
                            {
                                text += " (Windows 8.1 / Win2012Server R2)";
                            }
                        }
                        else if (num2 == 10)
                        {
                            text += " (Windows 10)";
                        }
                    }
                    else if (num3 == 0)
                    {
                        text += " (Windows 2000)";
                    }
                    else if (num3 == 1)
                    {
                        if (num == 2600)
                        {
                            text += " (Windows XP)";
                        }
                    }
                    else if (num3 == 2 && num == 3790)
                    {
                        text += " (Windows XP 64-bit)";
                    }
                }
            }
            return text;
        }

        private string GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                this.SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            short num = 0;
            while (num < hostEntry.AddressList.Length)
            {
                string text = hostEntry.AddressList[num].ToString();
                // Meeting the loopback address ends the search, even if a later address would
                // match.
                if (text == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so the address can be counted and split as four words. IPv6
                // text fails this check.
                string text2 = text.Replace(".", " ");
                if (this.CountWords(text2) == 4)
                {
                    string[] words = this.GetWords(text2);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            // A part that does not convert to Int16 throws, is caught, and the
                            // next address is tried.
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                            {
                                return text;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                num += 1;
            }
            return "";
        }

        /// <summary>
        /// Null gives "". The listed quote and brace characters are swapped for substitutes, and
        /// the text is cut to maxLength characters.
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
        /// The very large limit means the text is in practice never shortened.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return this.ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// discount is a percentage. With fewer than 1 billing day, price is per year and
        /// billIntervall counts months. Example: 1200 × 3 months × 0.9 / 12 = 270.00. Otherwise
        /// price is per 366-day year: 1200 × 30 days × 0.9 / 366 = 88.52. The result is rounded to
        /// 2 decimals.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100.0 - discount) / 100.0;
            double num;
            if (billIntervallDays < 1.0)
            {
                num = amount * billIntervall * price * discount / 12.0;
            }
            else
            {
                num = amount * billIntervallDays * price * discount / 366.0;
            }
            return Math.Round(num * 100.0) / 100.0;
        }

        /// <summary>
        /// Adds VAT percent without rounding, so 100 at 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100.0) * price / 100.0;
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat, without rounding, so 125 at 25 gives 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        /// <summary>
        /// VAT amount rounded to 2 decimals with Math.Round's default (midpoint to even); 99.99 at
        /// 25 gives 24.9975, which rounds to 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Math.Round(price * vat / 100.0 * 100.0) / 100.0;
        }

        /// <summary>
        /// Line total after percentage discount, rounded to 2 decimals: 19.90 × 3 at 10 gives
        /// 53.73.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Math.Round(price * amount * ((100.0 - discount) / 100.0) * 100.0) / 100.0;
        }

        /// <summary>
        /// Returns a new array increase slots longer, with old values copied and the new slots set
        /// to "". The old array is left unchanged.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int num = oldArray.Length;
            string[] array = new string[num + increase];
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    array[num3] = oldArray[num3];
                    num3++;
                }
                while (num3 < oldArray.Length);
            }
            int num4 = oldArray.Length;
            if (num4 < array.Length)
            {
                do
                {
                    array[num4] = "";
                    num4++;
                }
                while (num4 < array.Length);
            }
            return array;
        }

        /// <summary>
        /// Same growth as IncreaseStringArray; new slots are 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int num = oldArray.Length;
            int[] array = new int[num + increase];
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    array[num3] = oldArray[num3];
                    num3++;
                }
                while (num3 < oldArray.Length);
            }
            int num4 = oldArray.Length;
            if (num4 < array.Length)
            {
                do
                {
                    array[num4] = 0;
                    num4++;
                }
                while (num4 < array.Length);
            }
            return array;
        }

        /// <summary>
        /// Same growth; new slots are 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int num = oldArray.Length;
            short[] array = new short[num + increase];
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    array[num3] = oldArray[num3];
                    num3++;
                }
                while (num3 < oldArray.Length);
            }
            int num4 = oldArray.Length;
            if (num4 < array.Length)
            {
                do
                {
                    array[num4] = 0;
                    num4++;
                }
                while (num4 < array.Length);
            }
            return array;
        }

        /// <summary>
        /// Same growth; new slots are 0L.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int num = oldArray.Length;
            long[] array = new long[num + increase];
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    array[num3] = oldArray[num3];
                    num3++;
                }
                while (num3 < oldArray.Length);
            }
            int num4 = oldArray.Length;
            if (num4 < array.Length)
            {
                do
                {
                    array[num4] = 0L;
                    num4++;
                }
                while (num4 < array.Length);
            }
            return array;
        }

        /// <summary>
        /// Same growth; new slots are false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int num = oldArray.Length;
            bool[] array = new bool[num + increase];
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    array[num3] = oldArray[num3];
                    num3++;
                }
                while (num3 < oldArray.Length);
            }
            int num4 = oldArray.Length;
            if (num4 < array.Length)
            {
                do
                {
                    array[num4] = false;
                    num4++;
                }
                while (num4 < array.Length);
            }
            return array;
        }

        /// <summary>
        /// Same growth, but new slots get DateTime.Now, read again for each slot.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int num = oldArray.Length;
            DateTime[] array = new DateTime[num + increase];
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    array[num3] = oldArray[num3];
                    num3++;
                }
                while (num3 < oldArray.Length);
            }
            int num4 = oldArray.Length;
            if (num4 < array.Length)
            {
                do
                {
                    DateTime now = DateTime.Now;
                    array[num4] = now;
                    num4++;
                }
                while (num4 < array.Length);
            }
            return array;
        }

        /// <summary>
        /// Same growth; new slots are 0.0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int num = oldArray.Length;
            double[] array = new double[num + increase];
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    array[num3] = oldArray[num3];
                    num3++;
                }
                while (num3 < oldArray.Length);
            }
            int num4 = oldArray.Length;
            if (num4 < array.Length)
            {
                do
                {
                    array[num4] = 0.0;
                    num4++;
                }
                while (num4 < array.Length);
            }
            return array;
        }

        /// <summary>
        /// An agreement that is not canceled gets an end length×100 months away. A canceled one
        /// ends at the first whole period boundary, start + k·length months with k from 1 to 1000,
        /// that is not before cancelDate + cancelTime months. With a length of 0 every boundary
        /// equals the start date.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }
            DateTime dateTime = agreementStart.AddMonths(length);
            DateTime dateTime2 = cancelDate.AddMonths(cancelTime);
            short num = 0;
            do
            {
                // Example: start 1 Jan, length 12. A cancellation on 1 Nov with 3 months' notice
                // ends notice on 1 Feb, past the first boundary of 1 Jan, so the end moves to
                // start + 24 months. Later passes find no later notice date, so the end stays
                // there.
                if (dateTime2 > dateTime)
                {
                    dateTime = agreementStart.AddMonths(length * (num + 2));
                }
                num += 1;
            }
            while (num < 999);
            return dateTime;
        }

        /// <summary>
        /// Shows the no-permission text in the selected language. Any code not listed falls to the
        /// last branch.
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
            MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Builds a readable name from an address. Text without a dot is returned unchanged. Dots
        /// become spaces and anything from the first '@' onwards is dropped. Only words longer than
        /// 4 characters without ':', '/' or ',' are kept. If nothing remains, the original address
        /// is returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string text3 = address;
            short num;
            string text;
            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
            short num2 = 0;
            if (0 < address.Length)
            {
                do
                {
                    if (address.Substring(num2, 1) == "@")
                    {
                        address = address.Substring(0, num2);
                        break;
                    }
                    num2 += 1;
                }
                while (num2 < address.Length);
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return text3;
            }
            string[] words = this.GetWords(address, " ");
            text = "";
            num = 0;
            if (0 < words.Length)
            {
                do
                {
                    if (words[num].Length > 4 && !words[num].Contains(":") && !words[num].Contains("/") && !words[num].Contains(","))
                    {
                        if (text != "")
                        {
                            text += " ";
                        }
                        text += words[num];
                    }
                    num += 1;
                }
                while (num < words.Length);
            }
            if (text == "")
            {
                return text3;
            }
            return text;
        }

        /// <summary>
        /// Appends the time text, internal message and exception message to ErrorLog.bin in
        /// binDirectory as BinaryWriter strings. binDirectory is joined directly to the file name,
        /// so it needs its trailing separator. Each failed try waits timeBetweenSaveLoad
        /// milliseconds. Returns true on the first success and false after maxSaveAttempts
        /// failures, or at once if that count is 0 or less.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            int num = 0;
            while (num < this.maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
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
                        // fileStream is still null if opening failed. The exception from Close is
                        // swallowed, and the next attempt still runs.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                num++;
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

        /// <summary>
        /// Shows the wait cursor; ProcessStop restores the default cursor.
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
        /// Returns the price including VAT minus the VAT and the price excluding VAT, each first
        /// passed through ConvertToPrice for the currency. A non-zero difference is pushed 0.00001
        /// further from zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool flag = true;
            string text = "";
            double num = 0;
            // Formatting 1.2 shows the culture's decimal separator. Every ',' and '.' in
            // ConvertToPrice's output is then changed to it before parsing. text stays "" if
            // neither appears.
            string text2 = Convert.ToString(1.2);
            if (text2.Contains(",") == flag)
            {
                text = ",";
            }
            if (text2.Contains(".") == flag)
            {
                text = ".";
            }
            dblVat = Convert.ToDouble(this.ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", text).Replace(".", text));
            dblPriceExcl = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", text).Replace(".", text));
            num = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", text).Replace(".", text)) - dblVat - dblPriceExcl;
            if (num > 0.0)
            {
                num += 0.00001;
            }
            else if (num < 0.0)
            {
                num -= 0.00001;
            }
            return num;
        }

        /// <summary>
        /// Accepts a string only if every byte is allowed. Allowed are letters, digits, '.', '!',
        /// '#$%&amp;', '*', '+', '-', '/', '=', '?', '^_`' and '{|}~'; '@' is allowed only when
        /// email is true. Encoding.ASCII turns each non-ASCII character into '?', which is
        /// accepted. Space, quotes, parentheses, ',', ':', ';', '&lt;', '&gt;' and square brackets
        /// are rejected. An empty string returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool flag = true;
            byte[] bytes = Encoding.ASCII.GetBytes(@string);
            int num = 0;
            int num2 = bytes.Length;
            while (num < num2)
            {
                byte b = bytes[num];
                bool valid = b == 46
                    || (b > 64 && b < 91)
                    || (b > 96 && b < 123)
                    || (b > 47 && b < 58)
                    || b == 33
                    || (b > 34 && b < 40)
                    || b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63
                    || (b == 64
                        ? email == flag
                        : ((b > 93 && b < 97) || (b > 122 && b < 127) || b == 140 || b == 142 || b == 156 || b == 158 || b == 159 || b >= 192));
                if (!valid)
                {
                    return false;
                }
                num++;
            }
            return true;
        }

        /// <summary>
        /// Treats the text as an e-mail address, so '@' is allowed.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return this.CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step size from the current value: below 20 it is 1, below 200 it is 10, below
        /// 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000. So 150 steps by
        /// 10. At 200000 or more the Increment is left as it was.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int num = 20;
            int num2 = 1;
            int num3 = 200;
            int num4 = 10;
            int num5 = 2000;
            int num6 = 100;
            int num7 = 20000;
            int num8 = 1000;
            int num9 = 200000;
            int num10 = 10000;
            if (numericUpDown.Value < num)
            {
                decimal value = num2;
                numericUpDown.Increment = value;
            }
            else if (numericUpDown.Value < num3)
            {
                decimal value2 = num4;
                numericUpDown.Increment = value2;
            }
            else if (numericUpDown.Value < num5)
            {
                decimal value3 = num6;
                numericUpDown.Increment = value3;
            }
            else if (numericUpDown.Value < num7)
            {
                decimal value4 = num8;
                numericUpDown.Increment = value4;
            }
            else if (numericUpDown.Value < num9)
            {
                decimal value5 = num10;
                numericUpDown.Increment = value5;
            }
        }

        /// <summary>
        /// Marks a label as edited by colouring it with colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = this.colorChangedText;
        }

        /// <summary>
        /// Marks the picker as edited by colouring its calendar title and text.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }

        /// <summary>
        /// Trims the text and removes every leading '0'. "007" gives "7", "000" gives "" and "0.5"
        /// gives ".5". The loop runs at most once per original character.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int num;
            int num2 = @string.Length;
            num = 0;
            if (0 < num2)
            {
                do
                {
                    if (@string.Length <= 0 || !(@string.Substring(0, 1) == "0"))
                    {
                        break;
                    }
                    @string = @string.Substring(1, @string.Length - 1);
                    num++;
                }
                while (num < num2);
            }
            return @string;
        }
    }
}
