/*
 * Helper methods for the form: they keep a window on the desktop, turn typed text into numbers,
 * compute check digits, do price and VAT arithmetic, grow arrays, describe the system and append
 * to an error log. Most methods work only from their arguments. The exceptions are
 * CheckFormValues, which reads the fields selectedLanguage, autoScaleRatioX and autoScaleRatioY;
 * the error log, which uses binDirectory, maxSaveAttempts and timeBetweenSaveLoad; and the IP
 * lookup, which writes to that log when the host name cannot be read. Money results are rounded to
 * two decimals through Convert.ToInt64. Many overloads only fill in default arguments before
 * calling the full version.
 */
namespace Ekonomi
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public partial class ExportListOrderAgreement : Form
    {
        /// <summary>
        /// Moves and resizes a form so that it fits the desktop, then enlarges its MinimumSize to
        /// follow the auto-scale ratios. The desktop is modelled as one row whose width is the sum
        /// of every screen's working-area width and whose height is that of the primary screen.
        /// ratioX and ratioY give the fraction of the extra scale to apply. If the user answers No
        /// to the restore question, the method returns at once, so no clamping or scaling happens
        /// at all.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            string text2;
            int num5;
            int num6;
            double num10;
            double num11;
            // 700 is the fallback height, used only when no screen reports itself as primary.
            int num8 = 700;
            int width2 = 0;
            // Screens are assumed to sit side by side, so their widths are added. Two 1920-wide
            // screens give width2 = 3840.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == true)
                {
                    Rectangle workingArea = screen.WorkingArea;
                    num8 = workingArea.Height;
                }
                Rectangle bounds = screen.WorkingArea;
                width2 += bounds.Width;
            }
            // The form counts as lost when its top-left corner lies within 3 pixels of the right
            // or bottom edge of that area, or beyond it. The prompt text is picked by
            // selectedLanguage, and any unmatched language gets the last text.
            if ((width2 < (form.Location.X + 3)) || (num8 < (form.Location.Y + 3)))
            {
                if (selectedLanguage == "en")
                {
                    text2 = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    text2 = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    text2 = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    text2 = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    text2 = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (MessageBox.Show(this, text2, this.GetMessageTitle(text2), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }
                // On Yes the form is first moved to (3, 3), and the clamps below then still apply
                // to it.
                form.Location = new Point(3, 3);
            }
            // Pulls the right edge back inside, with a minimum X of 3. For example, width2 1920,
            // width 800 and X 1500 overflow, so X becomes 1120.
            if ((form.Width + form.Location.X) > width2)
            {
                num6 = width2 - form.Width;
                num6 = (num6 >= 3) ? num6 : 3;
                form.Location = new Point(num6, form.Location.Y);
            }
            // Same clamp for the bottom edge against the primary working height.
            if ((form.Height + form.Location.Y) > num8)
            {
                num5 = num8 - form.Height;
                num5 = (num5 >= 3) ? num5 : 3;
                form.Location = new Point(form.Location.X, num5);
            }
            // A form left of or above the virtual screen, where coordinates can be negative, is
            // moved to 3 on that axis.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // A form wider than the desktop is shrunk to width2 − 6, which leaves the 3-pixel
            // margin on both sides, but never below MinimumSize.Width.
            if (form.Width > width2)
            {
                num6 = width2 - 6;
                if (num6 < form.MinimumSize.Width)
                {
                    num6 = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(num6, form.Height));
            }
            // Same shrink for height, limited by MinimumSize.Height.
            if (form.Height > num8)
            {
                num5 = num8 - 6;
                if (num5 < form.MinimumSize.Height)
                {
                    num5 = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, num5));
            }
            // Scaling runs only when a ratio field is above 1, and only on axes where the minimum
            // and maximum differ, so fixed-size forms are left alone. The factor is 1 plus ratio
            // times the extra scale. For example, autoScaleRatioX 1.4 with ratioX 0.25 gives 1.1,
            // and a minimum width of 500 becomes 550.
            if ((autoScaleRatioX > 1.0) || (autoScaleRatioY > 1.0))
            {
                if ((form.MinimumSize.Width != form.MaximumSize.Width) || (form.MinimumSize.Height != form.MaximumSize.Height))
                {
                    num11 = (autoScaleRatioX - 1.0) * ratioX + 1.0;
                    num10 = (autoScaleRatioY - 1.0) * ratioY + 1.0;
                    int num12 = form.MinimumSize.Width;
                    int num13 = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        num12 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * num11);
                        if (num12 > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no maximum in WinForms, so the scaled value
                            // is capped only when a real maximum exists.
                            if (form.MaximumSize.Width > 0)
                            {
                                num12 = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        num13 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * num10);
                        if (num13 > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                num13 = form.MaximumSize.Height;
                            }
                        }
                    }
                    form.MinimumSize = new Size(num12, num13);
                }
            }
        }

        /// <summary>
        /// Default fractions: a quarter of the extra horizontal scale and half of the extra
        /// vertical scale.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            this.CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check digit. Digits are read from the right and weighted, the
        /// weighted sum's remainder r modulo 11 is found, and the result is "0" for r = 0, charX
        /// when 11 − r is 10, and otherwise 11 − r as text. A number with no digits left after
        /// cleaning gives "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            int[] numArray;
            int num;
            int num2;
            short num3;
            short num4;
            short num5;
            short num6;
            int num7;
            int num8;
            multipliers = this.OnlyKeepNumbersInString(multipliers);
            if (string.IsNullOrEmpty(number = this.OnlyKeepNumbersInString(number)))
            {
                return "";
            }
            // Doubles the multiplier string until it is at least as long as the number, so every
            // digit gets a weight.
            if (multipliers.Length > 0)
            {
                num8 = 0;
                if (multipliers.Length < number.Length)
                {
                    do
                    {
                        multipliers = multipliers + multipliers;
                        num8 += 1;
                    }
                    while (multipliers.Length < number.Length);
                }
            }
            numArray = new int[number.Length];
            num7 = 0;
            if (0 < numArray.Length)
            {
                do
                {
                    numArray[num7] = 0;
                    num7 += 1;
                }
                while (num7 < numArray.Length);
            }
            num5 = 0;
            if (0 < number.Length)
            {
                do
                {
                    // Stores the digits reversed, so numArray[0] is the rightmost digit. This is
                    // the one the first weight applies to.
                    numArray[(int) num5] = Convert.ToInt32(number.Substring((number.Length - num5) - 1, 1));
                    num5 = (short) (num5 + 1);
                }
                while (num5 < number.Length);
            }
            num3 = 2;
            num = 0;
            // With no multipliers, the weights cycle 2, 3, 4, 5, 6, 7, 2, … from the rightmost
            // digit. For "123": 3·2 + 2·3 + 1·4 = 16.
            if (multipliers == "")
            {
                num6 = 0;
                num2 = numArray.Length;
                if (0 < num2)
                {
                    do
                    {
                        num = (numArray[(int) num6] * num3) + num;
                        num3 = (short) (num3 + 1);
                        num3 = (num3 > 7) ? ((short) 2) : num3;
                        num6 = (short) (num6 + 1);
                    }
                    while (num6 < num2);
                }
            }
            else
            {
                // With multipliers, the weight string is read left to right against the reversed
                // digits, so its first character weighs the rightmost digit. It was doubled above
                // so that it is long enough.
                num4 = 0;
                if (0 < numArray.Length)
                {
                    do
                    {
                        num = (Convert.ToInt32(multipliers.Substring((int) num4, 1)) * numArray[(int) num4]) + num;
                        num4 = (short) (num4 + 1);
                    }
                    while (num4 < numArray.Length);
                }
            }
            // The remainder is taken as the fractional part of sum / 11, using integer division
            // for the whole part. For 16, 16/11 = 1.4545…, so the fraction is 0.4545….
            double num9 = Convert.ToDouble(num) / 11.0;
            double num10 = num9 - Convert.ToDouble(num / 11);
            // A fraction near zero means the sum divides evenly by 11, so the check digit is 0.
            if ((num10 < 0.001) && (num10 > -0.001))
            {
                return "0";
            }
            // Turns the fraction back into 11 − r. For the example, 11 − 0.4545…·11 = 6, and
            // Convert.ToInt16 rounds off the floating-point noise.
            num10 = 11.0 - (num10 * 11.0);
            // r = 1 gives 10, which does not fit in one digit, so the caller's replacement
            // character is returned.
            if (Convert.ToInt16(num10) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(num10).ToString();
        }

        /// <summary>
        /// Uses "X" when the result would be 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return this.GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Default weights 2–7 and "X" for 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return this.GetMod11(number, "", "X");
        }

        /// <summary>
        /// max 0 and min 0 disable clamping, so this returns the raw digit string, which can be
        /// empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return this.GetIntFromString(@string, allowNegative, 0L);
        }

        /// <summary>
        /// Digits only, with no minus sign and no clamping.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return this.GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only digits, plus a minus sign when it is the first character after trimming and
        /// allowNegative is set or min is negative. Clamping only happens when max &gt; 0 or min
        /// &lt; 0. Then an unparsable or empty result becomes 0 and the value is forced into [min,
        /// max]. Otherwise the raw digit string is returned, which may be empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            string str;
            long num2;
            // A leading minus is allowed if negatives are requested or if the lower bound is below
            // zero.
            bool flag = (min < 0L || allowNegative) ? true : false;
            @string = @string.Trim();
            string str3 = "";
            short num = 0;
            if (0 < @string.Length)
            {
                do
                {
                    str = @string.Substring(num, 1);
                    // Drops every character that is not a digit, except a '-' at index 0 of the
                    // trimmed text when flag is set. "12a3-4" becomes "1234".
                    if ((((((str != "0") && (str != "1")) && ((str != "2") && (str != "3"))) && (((str != "4") && (str != "5")) && (str != "6"))) && ((str != "7") && (str != "8"))) && (str != "9") && !(((str == "-") && (flag == true)) && (num == 0)))
                    {
                        str = "";
                    }
                    str3 = str3 + str;
                    num = (short) (num + 1);
                }
                while (num < @string.Length);
            }
            // Clamping is turned on by a positive max or a negative min. For example, "12a34" with
            // max 1000 gives "1000".
            if ((max > 0L) || (min < 0L))
            {
                num2 = 0L;
                try
                {
                    // An empty or unparsable digit string, such as a lone "-" or one too long for
                    // Int64, leaves num2 at 0 before the bounds are applied.
                    num2 = Convert.ToInt64(str3);
                }
                catch (Exception)
                {
                }
                if (num2 > max)
                {
                    num2 = max;
                }
                else if (num2 < min)
                {
                    num2 = min;
                }
                return num2.ToString();
            }
            return str3;
        }

        /// <summary>
        /// With negatives allowed, the range is symmetric, [−max, max]. If max is 0, min is 0 too,
        /// so clamping stays off and the raw digits come back.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return this.GetIntFromString(@string, true, max, -max);
            }
            return this.GetIntFromString(@string, allowNegative, max, 0L);
        }

        /// <summary>
        /// max 0.0 turns off parsing and clamping, so the filtered text is returned as is.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return this.GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return this.GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading '-' when allowNegative is set, and only the first '.' or ','. A
        /// nonzero max then parses the text as a double and clamps it. A max of 0 returns the
        /// filtered text unchanged, which may be empty.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            double num;
            double num3;
            string str = @string.Trim();
            string str2 = "";
            bool flag = false;
            short num2 = 0;
            if (0 < str.Length)
            {
                do
                {
                    @string = str.Substring(num2, 1);
                    if ((((((@string == "0") || (@string == "1")) || ((@string == "2") || (@string == "3"))) || (((@string == "4") || (@string == "5")) || (@string == "6"))) || ((@string == "7") || (@string == "8"))) || (@string == "9") || (((@string == "-") && (allowNegative == true)) && (num2 == 0)))
                    {
                        str2 = str2 + @string;
                    }
                    else if (((@string == ".") || (@string == ",")) && (flag == false))
                    {
                        str2 = str2 + @string;
                        flag = true;
                    }
                    num2 = (short) (num2 + 1);
                }
                while (num2 < str.Length);
            }
            if (max != 0.0)
            {
                string str3 = (12.34).ToString();
                if (str3.Contains(","))
                {
                    str2 = str2.Replace(".", ",");
                }
                else if (str3.Contains("."))
                {
                    str2 = str2.Replace(",", ".");
                }
                num = 0.0;
                try
                {
                    // Text that does not parse, such as "" or "-", stays 0.
                    num = Convert.ToDouble(str2);
                }
                catch (Exception)
                {
                }
                if (num > max)
                {
                    num = max;
                }
                // The upper bound is always max. The lower bound is −max when negatives are
                // allowed and 0 otherwise.
                if (allowNegative == true)
                {
                    num3 = -max;
                    if (num < num3)
                    {
                        num = num3;
                    }
                }
                else if ((!allowNegative && (num < 0.0)) && (num != 0.0))
                {
                    num = 0.0;
                }
                return num.ToString();
            }
            return str2;
        }

        /// <summary>
        /// Returns whether a digit string is usable as a number. Strings under 12 characters must
        /// parse as an Int64 greater than zero. Longer strings are checked in 10-character chunks,
        /// each of which must parse, and they are not required to be positive.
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
                    return false;
                }
            }
            // The chunk count covers the whole string. A 25-character string gives 3 chunks, or 30
            // characters.
            short num = (short) ((@string.Length / 10) + 1);
            // Padding with zeros keeps the last Substring inside the string, since up to 9 extra
            // characters can be read.
            @string = @string + "000000000000000000000";
            short startIndex = 0;
            while (startIndex < num)
            {
                string @string2 = @string.Substring(startIndex * 10, 10);
                try
                {
                    Convert.ToInt64(@string2);
                }
                catch (Exception)
                {
                    return false;
                }
                startIndex = (short) (startIndex + 1);
            }
            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now standing where the lowest removed
        /// one was, or the last item if that index is past the end, and focuses the list.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            int index;
            int count = listView.Items.Count - 1;
            // Walking backwards keeps the indexes of items not yet visited valid after each
            // RemoveAt.
            for (index = listView.Items.Count - 1; index > -1; index--)
            {
                if (listView.Items[index].Selected == true)
                {
                    // count ends as the lowest removed index. If nothing was selected, it stays at
                    // the last index, so the last item gets selected.
                    count = (index >= count) ? count : index;
                    listView.Items.RemoveAt(index);
                }
            }
            // For example, with 6 items and 2 and 4 selected, 4 items remain and index 2, formerly
            // 3, is selected.
            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < count)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[count].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text of the form "&lt;platform&gt; major.minor.revision.build", with a Windows
        /// name in parentheses added for known major and minor pairs.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string[] textArray;
            string platform;
            OperatingSystem osVersion = System.Environment.OSVersion;
            switch (osVersion.Platform)
            {
                case PlatformID.Win32S:
                    platform = "Win32S";
                    break;

                case PlatformID.Win32Windows:
                    platform = "Win32Windows";
                    break;

                case PlatformID.Win32NT:
                    platform = "Win32NT";
                    break;

                // Every PlatformID not listed above, including non-Windows ones, is reported as
                // "WinCE".
                default:
                    platform = "WinCE";
                    break;
            }
            System.Version version = osVersion.Version;
            if (version != null)
            {
                // Casting to short makes build numbers above 32767 wrap to negative values.
                short build = (short) version.Build;
                short major = (short) version.Major;
                short minor = (short) version.Minor;
                int revision = version.Revision;
                // Note the order: revision comes before build.
                textArray = new string[] { platform, " ", major.ToString(), ".", minor.ToString(), ".", revision.ToString(), ".", build.ToString() };
                platform = string.Concat(textArray);
                switch (major)
                {
                    case 4:
                        switch (minor)
                        {
                            case 1:
                                platform = platform + " (WinNT)";
                                break;

                            case 10:
                                platform = platform + " (Windows 98)";
                                break;

                            case 90:
                                platform = platform + " (Windows Me)";
                                break;
                        }
                        break;

                    case 5:
                        switch (minor)
                        {
                            case 0:
                                platform = platform + " (Windows 2000)";
                                break;

                            case 1:
                                // For some pairs, the name is added only when the exact build or a
                                // minimum revision matches.
                                if (build == 0xa28L)
                                {
                                    platform = platform + " (Windows XP)";
                                }
                                break;

                            case 2:
                                if (build == 0xece)
                                {
                                    platform = platform + " (Windows XP 64-bit)";
                                }
                                break;
                        }
                        break;

                    case 6:
                        switch (minor)
                        {
                            case 0:
                                if (build == 0x1770L)
                                {
                                    platform = platform + " (Vista / Win2008Server)";
                                }
                                break;

                            case 1:
                                if (revision >= 0x1db0)
                                {
                                    platform = platform + " (Windows 7 / Win2008Server R2)";
                                }
                                break;

                            case 2:
                                platform = platform + " (Windows 8 / Win2012Server)";
                                break;

                            case 3:
                                platform = platform + " (Windows 8.1 / Win2012Server R2)";
                                break;
                        }
                        break;

                    case 10:
                        platform = platform + " (Windows 10)";
                        break;

                    // Majors not listed return the plain version text with no name.
                    default:
                        return platform;
                }
            }
            return platform;
        }

        /// <summary>
        /// Returns the first local address made of four dot-separated parts, each under four
        /// characters long and numerically small, which is the IPv4 form. It returns "" if none is
        /// found, if the host name fails (logging the error) or if the loopback address is met
        /// first.
        /// </summary>
        private string GetInformationIpAddress()
        {
            DateTime now;
            string hostName = "";
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception exception)
            {
                now = DateTime.Now;
                this.SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }
            // Unlike GetHostName above, this lookup is not wrapped in a try, so its exceptions
            // reach the caller.
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            short index = 0;
            while (index < hostEntry.AddressList.Length)
            {
                string str2 = hostEntry.AddressList[index].ToString();
                if (str2 == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so that the address can be counted and split as words.
                string userText = str2.Replace(".", " ");
                if (this.CountWords(userText) == 4)
                {
                    string[] words = this.GetWords(userText);
                    if (((words[0].Length < 4) && (words[1].Length < 4)) && ((words[2].Length < 4) && (words[3].Length < 4)))
                    {
                        try
                        {
                            if ((((Convert.ToInt16(words[0]) < 0x3e8) && (Convert.ToInt16(words[1]) < 0x3e8)) && (Convert.ToInt16(words[2]) < 0x3e8)) && (Convert.ToInt16(words[3]) < 0x3e8))
                            {
                                return str2;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                index = (short) (index + 1);
            }
            return "";
        }

        /// <summary>
        /// Prepares text for embedding in SQL. Apostrophes become ´, braces become parentheses and
        /// the text is cut to maxLength characters. null gives "".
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
        /// Passes a large fixed limit, so in practice nothing is cut.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return this.ProperSqlString(text, 0x3b9ac9ff);
        }

        /// <summary>
        /// Computes the price for one billing period of an agreement from a yearly price, with
        /// discount given as a percentage. If billIntervallDays is below 1, the period is
        /// billIntervall months, or 1/12 of the year each. Otherwise it is billIntervallDays, or
        /// 1/366 each.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double num;
            discount = (100.0 - discount) / 100.0;
            if (billIntervallDays < 1.0)
            {
                // For example, price 120, amount 1, discount 10 and 3 months give 120·3·0.9 / 12 =
                // 27.00.
                num = ((amount * billIntervall) * price) * discount;
                num /= 12.0;
            }
            else
            {
                num = ((amount * billIntervallDays) * price) * discount;
                num /= 366.0;
            }
            // Rounds to the nearest cent. Convert.ToInt64 rounds halves to even.
            return (((double) Convert.ToInt64((double) (num * 100.0))) / 100.0);
        }

        /// <summary>
        /// For example, 100 at 25 % VAT gives 125. No rounding is applied.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (((vat + 100.0) * price) / 100.0);
        }

        /// <summary>
        /// The inverse of CalculatePriceInclVat: 125 at 25 % gives 100. No rounding is applied.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return ((100.0 / (vat + 100.0)) * priceIncl);
        }

        /// <summary>
        /// Returns the VAT amount on a net price, rounded to cents. 80 at 25 % gives 20.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return (((double) Convert.ToInt64((double) (((price * vat) / 100.0) * 100.0))) / 100.0);
        }

        /// <summary>
        /// Returns price × amount less a percentage discount, rounded to cents. For example, 10 × 3
        /// at 20 % gives 24.00.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return (((double) Convert.ToInt64((double) (((price * amount) * ((100.0 - discount) / 100.0)) * 100.0))) / 100.0);
        }

        /// <summary>
        /// Returns a new array with the old elements first, followed by increase new empty strings.
        /// increase must not be negative, because a shorter new array makes the copy loop run past
        /// its end and throw.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int num2;
            int length = oldArray.Length;
            string[] strArray = new string[length + increase];
            int num = 0;
            if (0 < length)
            {
                do
                {
                    strArray[num] = oldArray[num];
                    num += 1;
                }
                while (num < oldArray.Length);
            }
            num2 = oldArray.Length;
            if (num2 < strArray.Length)
            {
                do
                {
                    strArray[num2] = "";
                    num2 += 1;
                }
                while (num2 < strArray.Length);
            }
            return strArray;
        }

        /// <summary>
        /// Same growth as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int num2;
            int length = oldArray.Length;
            int[] numArray = new int[length + increase];
            int num = 0;
            if (0 < length)
            {
                do
                {
                    numArray[num] = oldArray[num];
                    num += 1;
                }
                while (num < oldArray.Length);
            }
            num2 = oldArray.Length;
            if (num2 < numArray.Length)
            {
                do
                {
                    numArray[num2] = 0;
                    num2 += 1;
                }
                while (num2 < numArray.Length);
            }
            return numArray;
        }

        /// <summary>
        /// Same growth for short values, with new slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int num2;
            int length = oldArray.Length;
            short[] numArray = new short[length + increase];
            int num = 0;
            if (0 < length)
            {
                do
                {
                    numArray[num] = oldArray[num];
                    num += 1;
                }
                while (num < oldArray.Length);
            }
            num2 = oldArray.Length;
            if (num2 < numArray.Length)
            {
                do
                {
                    numArray[num2] = 0;
                    num2 += 1;
                }
                while (num2 < numArray.Length);
            }
            return numArray;
        }

        /// <summary>
        /// Same growth for long values, with new slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int num2;
            int length = oldArray.Length;
            long[] numArray = new long[length + increase];
            int num = 0;
            if (0 < length)
            {
                do
                {
                    numArray[num] = oldArray[num];
                    num += 1;
                }
                while (num < oldArray.Length);
            }
            num2 = oldArray.Length;
            if (num2 < numArray.Length)
            {
                do
                {
                    numArray[num2] = 0L;
                    num2 += 1;
                }
                while (num2 < numArray.Length);
            }
            return numArray;
        }

        /// <summary>
        /// Same growth for bool values, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int num2;
            int length = oldArray.Length;
            bool[] flagArray = new bool[length + increase];
            int num = 0;
            if (0 < length)
            {
                do
                {
                    flagArray[num] = oldArray[num];
                    num += 1;
                }
                while (num < oldArray.Length);
            }
            num2 = oldArray.Length;
            if (num2 < flagArray.Length)
            {
                do
                {
                    flagArray[num2] = false;
                    num2 += 1;
                }
                while (num2 < flagArray.Length);
            }
            return flagArray;
        }

        /// <summary>
        /// Same growth for DateTime values, with new slots set to the current time.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int num2;
            int length = oldArray.Length;
            DateTime[] timeArray = new DateTime[length + increase];
            int num = 0;
            if (0 < length)
            {
                do
                {
                    timeArray[num] = oldArray[num];
                    num += 1;
                }
                while (num < oldArray.Length);
            }
            num2 = oldArray.Length;
            if (num2 < timeArray.Length)
            {
                DateTime now;
                do
                {
                    // The clock is read again for each slot, so the added entries can differ
                    // slightly.
                    now = DateTime.Now;
                    timeArray[num2] = now;
                    num2 += 1;
                }
                while (num2 < timeArray.Length);
            }
            return timeArray;
        }

        /// <summary>
        /// Same growth for double values, with new slots set to 0.0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int num2;
            int length = oldArray.Length;
            double[] numArray = new double[length + increase];
            int num = 0;
            if (0 < length)
            {
                do
                {
                    numArray[num] = oldArray[num];
                    num += 1;
                }
                while (num < oldArray.Length);
            }
            num2 = oldArray.Length;
            if (num2 < numArray.Length)
            {
                do
                {
                    numArray[num2] = 0.0;
                    num2 += 1;
                }
                while (num2 < numArray.Length);
            }
            return numArray;
        }

        /// <summary>
        /// Finds when an agreement renewed every length months finally ends. An agreement that is
        /// not canceled gets a far-future date of 100 periods. A canceled one runs to the first
        /// period end on or after cancelDate + cancelTime months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            short num;
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            DateTime endDate = agreementStart.AddMonths(length);
            DateTime cancelEndDate = cancelDate.AddMonths(cancelTime);
            num = 0;
            // Extends period by period while the notice end lies beyond endDate. The loop always
            // runs all 999 passes, but endDate stops changing once it is reached. For example,
            // with length 12 and notice ending at month 20, 12 becomes 24 and stays there. A
            // length of 0 never catches up and returns agreementStart.
            do
            {
                if (cancelEndDate > endDate)
                {
                    endDate = agreementStart.AddMonths(length * (num + 2));
                }
                num = (short) (num + 1);
            }
            while (num < 999);
            return endDate;
        }

        /// <summary>
        /// Shows a localized "no permission" notice, with strStandard_Message as the title.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string text = (selectedLanguage == "en") ? "The user has no permission." : ((selectedLanguage == "no") ? "Brukeren mangler tillatelse." : ((selectedLanguage == "de") ? "Brugeren mangler tilladelse." : ((selectedLanguage == "fi") ? "Käyttäjälle puuttuu lupa." : "Användaren saknar behörighet.")));
            MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private string GetStringFromInternetAddress(string address)
        {
            short num;
            string str;
            string[] words;
            short startIndex;
            string str2 = address;
            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
            startIndex = 0;
            if (0 < address.Length)
            {
                do
                {
                    if (address.Substring(startIndex, 1) == "@")
                    {
                        address = address.Substring(0, startIndex);
                        break;
                    }
                    startIndex = (short) (startIndex + 1);
                }
                while (startIndex < address.Length);
            }
            // Text that starts with '@' leaves nothing before it, so the original is returned.
            if (string.IsNullOrEmpty(address.Trim()) == true)
            {
                return str2;
            }
            words = this.GetWords(address, " ");
            str = "";
            num = 0;
            if (0 < words.Length)
            {
                do
                {
                    if (((words[num].Length > 4) && !words[num].Contains(":")) && (!words[num].Contains("/") && !words[num].Contains(",")))
                    {
                        if (str != "")
                        {
                            str = str + " ";
                        }
                        str = str + words[num];
                    }
                    num = (short) (num + 1);
                }
                while (num < words.Length);
            }
            if (!(str == ""))
            {
                return str;
            }
            return str2;
        }

        /// <summary>
        /// Appends the time and two messages to ErrorLog.bin as length-prefixed BinaryWriter
        /// strings. It tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between
        /// tries, and returns true on the first success.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream stream = null;
            int num = 0;
            while (num < this.maxSaveAttempts)
            {
                try
                {
                    // binDirectory is joined without a separator, so it must already end with one.
                    stream = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    stream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // If opening the file failed, stream is null or is the stream of an
                        // earlier try. Close may then throw, and the error is swallowed.
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep((int) this.timeBetweenSaveLoad);
                }
                num += 1;
            }
            try
            {
                stream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Pair with ProcessStop to show a busy cursor around long work.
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
        /// Returns the rounding difference on a price: the price including VAT, as formatted by
        /// ConvertToPrice, minus the formatted VAT, minus the formatted price excluding VAT. Any
        /// nonzero difference is moved 0.00001 further from zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            double num2;
            string str = "";
            string str2 = 1.2.ToString();
            if (str2.Contains(",") == true)
            {
                str = ",";
            }
            if (str2.Contains(".") == true)
            {
                str = ".";
            }
            dblVat = Convert.ToDouble(this.ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", str).Replace(".", str));
            dblPriceExcl = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", str).Replace(".", str));
            double num = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", str).Replace(".", str)) - dblVat;
            if ((num2 = num - dblPriceExcl) > 0.0)
            {
                num2 += 1E-05;
            }
            else if (num2 < 0.0)
            {
                num2 -= 1E-05;
            }
            return num2;
        }

        /// <summary>
        /// Returns false as soon as a byte of the ASCII-encoded text matches none of the accepted
        /// values or ranges. One accepted value depends on email being true. An empty string
        /// returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            foreach (byte num in Encoding.ASCII.GetBytes(@string))
            {
                if (((((num != 0x2e) && ((num <= 0x40) || (num >= 0x5b))) && ((num <= 0x60) || (num >= 0x7b))) && (((num <= 0x2f) || (num >= 0x3a)) && (num != 0x21))) && ((((num <= 0x22) || (num >= 40)) && ((num != 0x2a) && (num != 0x2b))) && (((num != 0x2d) && (num != 0x2f)) && ((((num != 0x3d) && (num != 0x3f)) && (((num != 0x40) || (email != true)) && ((((num <= 0x5d) || (num >= 0x61)) && ((num <= 0x7a) || (num >= 0x7f))) && ((((num != 140) && (num != 0x8e)) && ((num != 0x9c) && (num != 0x9e))) && ((num != 0x9f) && (num < 0xc0))))))))))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks with email set to true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return this.CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step to grow with the current value. Below 20 the step is 1, below 200 it is
        /// 10, and each later band is tenfold wider with a tenfold step. For example, 150 gives 10.
        /// At or above the last bound the increment is left as it was.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int num = 20;
            int num2 = 1;
            int num3 = 200;
            int num4 = 10;
            int num5 = 0x7d0;
            int num6 = 100;
            int num7 = 0x4e20;
            int num8 = 0x3e8;
            int num9 = 0x30d40;
            int num10 = 0x2710;
            if (numericUpDown.Value < num)
            {
                numericUpDown.Increment = num2;
            }
            else if (numericUpDown.Value < num3)
            {
                numericUpDown.Increment = num4;
            }
            else if (numericUpDown.Value < num5)
            {
                numericUpDown.Increment = num6;
            }
            else if (numericUpDown.Value < num7)
            {
                numericUpDown.Increment = num8;
            }
            else if (numericUpDown.Value < num9)
            {
                numericUpDown.Increment = num10;
            }
        }

        /// <summary>
        /// Marks a label as changed by setting its text to colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = this.colorChangedText;
        }

        /// <summary>
        /// Marks a date picker as changed by setting its calendar colors.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading zeros. "0042" gives "42", and "000" gives "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int num = 0;
            int length = @string.Length;
            if (0 < length)
            {
                while ((@string.Length > 0) && (@string.Substring(0, 1) == "0"))
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    num += 1;
                    // Stops after at most as many removals as the trimmed text had characters.
                    if (num >= length)
                    {
                        break;
                    }
                }
            }
            return @string;
        }
    }
}
