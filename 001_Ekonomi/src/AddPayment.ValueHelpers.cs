/*
 * Gathers the AddPayment form's helpers. They keep a window on the desktop, turn typed text into
 * clean integer or decimal strings and compute mod-11 check digits. They also do price, discount
 * and VAT arithmetic rounded to cents, grow arrays, find an agreement's last end date and report
 * OS and network details. Most methods depend only on their arguments; the rest read form state
 * such as selectedLanguage for message text, autoScaleRatioX and autoScaleRatioY for scaling, and
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad for the error log. Short overloads forward
 * to the fullest overload with fixed defaults, and GetInformationIpAddress records its host-name
 * failure through SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AddPayment : Form
    {
        /// <summary>
        /// Pulls a form back onto the desktop, shrinks it to fit, and then raises its MinimumSize
        /// by the auto-scale ratios weighted by ratioX and ratioY. The desktop is taken as one row:
        /// its width is the sum of every screen's working-area width and its height is the primary
        /// screen's working-area height only. Positions are kept at least 3 pixels from the
        /// top-left edge.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Fallback height, kept when no screen reports itself as primary.
            int num = 700;
            int num2 = 0;
            Screen[] allScreens = Screen.AllScreens;
            for (int i = 0; i < allScreens.Length; i++)
            {
                Screen screen = allScreens[i];
                if (screen.Primary)
                {
                    num = screen.WorkingArea.Height;
                }
                num2 += screen.WorkingArea.Width;
            }
            // The +3 lets a form sit up to 3 pixels past the edge before the user is asked.
            // Answering No returns at once, so none of the clamping or scaling below runs.
            if (num2 < form.Location.X + 3 || num < form.Location.Y + 3)
            {
                string messageWindowString;
                if (selectedLanguage == "en")
                {
                    messageWindowString = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    messageWindowString = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    messageWindowString = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    messageWindowString = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    messageWindowString = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (MessageBox.Show(this, messageWindowString, GetMessageTitle(messageWindowString), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // Moves the form left so its right edge meets the desktop edge, but never left of x =
            // 3; a form wider than the desktop stays at 3 and is shrunk further down. Example:
            // total width 1920 and a form 800 wide at x 1500 give x 1120.
            if (form.Width + form.Location.X > num2)
            {
                int num3 = num2 - form.Width;
                if (num3 < 3)
                {
                    num3 = 3;
                }
                form.Location = new Point(num3, form.Location.Y);
            }
            if (form.Height + form.Location.Y > num)
            {
                int num4 = num - form.Height;
                if (num4 < 3)
                {
                    num4 = 3;
                }
                form.Location = new Point(form.Location.X, num4);
            }
            // Only a position before the virtual screen's origin is reset to 3; screens left of or
            // above the primary give that origin negative coordinates.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // A form larger than the desktop gets 6 pixels less than the desktop, but never less
            // than its MinimumSize.
            if (form.Width > num2)
            {
                int num5 = num2 - 6;
                if (num5 < form.MinimumSize.Width)
                {
                    num5 = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(num5, form.Height));
            }
            if (form.Height > num)
            {
                int num6 = num - 6;
                if (num6 < form.MinimumSize.Height)
                {
                    num6 = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, num6));
            }
            // Skipped when neither auto-scale ratio is above 1, or when both dimensions are fixed
            // with minimum equal to maximum.
            if ((autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height))
            {
                // Only the part of the ratio above 1 is weighted. Example with the defaults:
                // autoScaleRatioX 1.4 and ratioX 0.25 give 1.1, so a minimum width of 400 becomes
                // 440, capped by the MaximumSize width when that is above 0.
                double num7 = (autoScaleRatioX - 1.0) * ratioX + 1.0;
                double num8 = (autoScaleRatioY - 1.0) * ratioY + 1.0;
                int num9 = form.MinimumSize.Width;
                int num10 = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    num9 = Convert.ToInt32((double)form.MinimumSize.Width * num7);
                    if (num9 > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                    {
                        num9 = form.MaximumSize.Width;
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    num10 = Convert.ToInt32((double)form.MinimumSize.Height * num8);
                    if (num10 > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                    {
                        num10 = form.MaximumSize.Height;
                    }
                }
                form.MinimumSize = new Size(num9, num10);
            }
        }

        /// <summary>
        /// Applies the default weights: a quarter of the extra horizontal scale and half of the
        /// extra vertical scale.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check digit for the digits in number. Without multipliers the
        /// weights run 2, 3, 4, 5, 6, 7, 2, ... from the rightmost digit; with multipliers, the
        /// multiplier string read left to right is paired with the digits read right to left. The
        /// result is "0" when the sum divides by 11, charX when 11 minus the remainder is 10, and
        /// that difference otherwise. Example: "12345" weighs 5, 4, 3, 2, 1 by 2 to 6 for a sum of
        /// 50; 50 mod 11 is 6, so "5" is returned.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            // The multiplier string is doubled until it covers every digit, so "21" for a
            // five-digit number becomes "21212121".
            if (multipliers.Length > 0)
            {
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers += multipliers;
                }
            }
            int[] array = new int[number.Length];
            for (int j = 0; j < array.Length; j++)
            {
                array[j] = 0;
            }
            for (short num = 0; num < number.Length; num++)
            {
                // Reverses the digits: array[0] holds the last digit of number.
                array[num] = Convert.ToInt32(number.Substring(number.Length - num - 1, 1));
            }
            short num2 = 2;
            int num3 = 0;
            if (multipliers == "")
            {
                for (short num4 = 0; num4 < array.Length; num4 = (short)(num4 + 1))
                {
                    num3 += array[num4] * num2;
                    num2 = (short)(num2 + 1);
                    // The weight wraps from 7 back to 2.
                    num2 = ((num2 <= 7) ? num2 : (short)2);
                }
            }
            else
            {
                for (short num5 = 0; num5 < array.Length; num5 = (short)(num5 + 1))
                {
                    num3 += Convert.ToInt32(multipliers.Substring(num5, 1)) * array[num5];
                }
            }
            // The remainder comes from the fractional part of sum / 11; the ±0.001 window absorbs
            // floating error when the sum is a multiple of 11.
            double num6 = Convert.ToDouble(num3) / 11.0;
            double num7 = num6 - Convert.ToDouble(num3 / 11);
            if (num7 < 0.001 && num7 > -0.001)
            {
                return "0";
            }
            // 11 − fraction × 11 equals 11 minus the remainder, and Convert.ToInt16 rounds it to a
            // whole number. A remainder of 1 gives 10, which maps to charX.
            num7 = 11.0 - num7 * 11.0;
            if (Convert.ToInt16(num7) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(num7).ToString();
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
        /// Passes max 0, which leads to min 0 as well, so the text is only filtered and never
        /// parsed or clamped.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, allowNegative: false, 0L);
        }

        /// <summary>
        /// Keeps only digits and an allowed leading '-'. If a bound is active (max above 0 or min
        /// below 0), it then parses the result and clamps it to [min, max]. Without a bound the
        /// text may be empty, a lone "-", or keep leading zeros. Example: " 12a34 " with max 1000
        /// and min 0 filters to "1234" and is clamped to "1000".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // The sign is allowed when allowNegative is set or min is negative. Only a
            // '-' at the first trimmed position is kept.
            bool flag = allowNegative || min < 0;
            @string = @string.Trim();
            string text = "";
            for (short num = 0; num < @string.Length; num = (short)(num + 1))
            {
                string text2 = @string.Substring(num, 1);
                if (text2 == "0" || text2 == "1" || text2 == "2" || text2 == "3" || text2 == "4" || text2 == "5" || text2 == "6" || text2 == "7" || text2 == "8" || text2 == "9" || (text2 == "-" && flag && num == 0))
                {
                    text += text2;
                }
            }
            if (max > 0 || min < 0)
            {
                long num2 = 0L;
                try
                {
                    // Empty text, a lone "-" or digits beyond the Int64 range throw here and leave
                    // the value at 0, which is then clamped.
                    num2 = Convert.ToInt64(text);
                }
                catch (Exception)
                {
                }
                // max applies even when it is 0, so a max of 0 with a negative min caps any
                // positive input at 0.
                if (num2 > max)
                {
                    num2 = max;
                }
                else if (num2 < min)
                {
                    num2 = min;
                }
                text = num2 + "";
            }
            return text;
        }

        /// <summary>
        /// With allowNegative the range is the symmetric [−max, max]; otherwise it is [0, max].
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative)
            {
                return GetIntFromString(@string, allowNegative: true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, allowNegative: false, 0.0);
        }

        /// <summary>
        /// Keeps digits, a '-' at the first trimmed position when allowNegative is set, and only
        /// the first ',' or '.'; later separators are dropped. When max is not 0 the text is also
        /// parsed and clamped; when max is 0 the filtered text is returned with its separator as
        /// typed. Example: "1.234,5" filters to "1.2345".
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string text = "";
            bool flag = false;
            for (short num = 0; num < @string.Length; num = (short)(num + 1))
            {
                string text2 = @string.Substring(num, 1);
                if (text2 == "0" || text2 == "1" || text2 == "2" || text2 == "3" || text2 == "4" || text2 == "5" || text2 == "6" || text2 == "7" || text2 == "8" || text2 == "9" || (text2 == "-" && allowNegative && num == 0))
                {
                    text += text2;
                }
                else if ((text2 == "," || text2 == ".") && !flag)
                {
                    text += text2;
                    flag = true;
                }
            }
            if (max != 0.0)
            {
                string text3 = 12.34 + "";
                if (text3.Contains(","))
                {
                    text = text.Replace(".", ",");
                }
                else if (text3.Contains("."))
                {
                    text = text.Replace(",", ".");
                }
                double num2 = 0.0;
                try
                {
                    // Unparsable text such as "" or "-" leaves 0.
                    num2 = Convert.ToDouble(text);
                }
                catch (Exception)
                {
                }
                if (num2 > max)
                {
                    num2 = max;
                }
                // With allowNegative the lower bound is −max; otherwise any negative value becomes
                // 0.
                if (allowNegative)
                {
                    double num3 = -max;
                    if (num2 < num3)
                    {
                        num2 = num3;
                    }
                }
                else if (!allowNegative && num2 < 0.0)
                {
                    num2 = 0.0;
                }
                // Formatted back with the current culture, so the output separator follows the
                // culture rather than the input.
                text = num2 + "";
            }
            return text;
        }

        /// <summary>
        /// Strings under 12 characters must parse as an Int64 greater than 0. Longer strings are
        /// checked in 10-character chunks, and each chunk only has to parse as an Int64. On that
        /// path neither the sign nor the size of the whole number is tested.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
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
            // The chunk count is Length / 10 + 1. Padding with 21 zeros keeps the last chunk's
            // Substring inside the string. Example: 25 characters give 3 chunks covering 30
            // characters.
            short num = (short)(@string.Length / 10 + 1);
            @string += "000000000000000000000";
            for (short num2 = 0; num2 < num; num2 = (short)(num2 + 1))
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
            }
            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index, or
        /// the last item if that index is past the end. Walking backward keeps the indexes of
        /// unvisited items valid during RemoveAt. If nothing was selected, the last item becomes
        /// selected; if the list ends empty, nothing is selected or activated.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            // Starts at the last index so the minimum test below finds the lowest removed index.
            int num = listView.Items.Count - 1;
            for (int num2 = listView.Items.Count - 1; num2 > -1; num2--)
            {
                if (listView.Items[num2].Selected)
                {
                    num = ((num2 < num) ? num2 : num);
                    listView.Items.RemoveAt(num2);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < num)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[num].Selected = true;
                }
                // Activates the ListView so keyboard input goes to it after the removal.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds "Platform major.minor.revision.build" and appends a Windows name for known
        /// major/minor pairs, some also gated by build number. Example: 6.1 with build 7601 gets "
        /// (Windows 7 / Win2008Server R2)". 5.1 is named only for build 2600 exactly, and any major
        /// 10 is called Windows 10.
        /// </summary>
        private string GetInformationOsVersion()
        {
            OperatingSystem oSVersion = Environment.OSVersion;
            string text;
            switch (oSVersion.Platform)
            {
            case PlatformID.Win32NT:
                text = "Win32NT";
                break;
            case PlatformID.Win32S:
                text = "Win32S";
                break;
            case PlatformID.Win32Windows:
                text = "Win32Windows";
                break;
            // Every platform outside the three Win32 cases, Unix and MacOSX included, is reported
            // as "WinCE".
            default:
                text = "WinCE";
                break;
            }
            Version version = oSVersion.Version;
            if (version != null)
            {
                // The other parts are cast to short, so build numbers above 32767 wrap to
                // negative values.
                short build = (short)version.Build;
                short major = (short)version.Major;
                short minor = (short)version.Minor;
                // The third part is the OS revision, kept as int. The string reads
                // major.minor.revision.build.
                int revision = version.Revision;
                string[] obj = new string[9]
                {
                    text,
                    " ",
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null
                };
                short num = major;
                obj[2] = num.ToString();
                obj[3] = ".";
                num = minor;
                obj[4] = num.ToString();
                obj[5] = ".";
                obj[6] = revision.ToString();
                obj[7] = ".";
                num = build;
                obj[8] = num.ToString();
                text = string.Concat(obj);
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
                    else if (minor == 2 && build == 3790)
                    {
                        text += " (Windows XP 64-bit)";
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
        /// Returns the first address of the local host entry that splits on dots into four numeric
        /// parts of at most three digits each, or "" if none does. A failed host-name lookup is
        /// logged through SaveErrorLogEntry and returns "".
        /// </summary>
        private string GetInformationIpAddress()
        {
            string text = "";
            try
            {
                text = System.Net.Dns.GetHostName();
            }
            catch (Exception exc)
            {
                DateTime now = DateTime.Now;
                SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exc.Message);
                return "";
            }
            System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(text);
            for (short num = 0; num < hostEntry.AddressList.Length; num = (short)(num + 1))
            {
                string text2 = hostEntry.AddressList[num].ToString();
                // Meeting the loopback address ends the search with "", even if a later address
                // would match.
                if (text2 == "127.0.0.1")
                {
                    return "";
                }
                string text3 = text2.Replace(".", " ");
                // Only addresses that CountWords splits into four parts go on to the checks below.
                if (CountWords(text3) != 4)
                {
                    continue;
                }
                string[] array = new string[4];
                array = GetWords(text3);
                if (array[0].Length >= 4 || array[1].Length >= 4 || array[2].Length >= 4 || array[3].Length >= 4)
                {
                    continue;
                }
                try
                {
                    // Part lengths are already under 4, so this mainly rejects parts that are not
                    // numbers. The parse failure is swallowed and the address skipped.
                    if (Convert.ToInt16(array[0]) < 1000 && Convert.ToInt16(array[1]) < 1000 && Convert.ToInt16(array[2]) < 1000 && Convert.ToInt16(array[3]) < 1000)
                    {
                        return text2;
                    }
                }
                catch (Exception)
                {
                }
            }
            return "";
        }

        /// <summary>
        /// Returns "" for null, replaces apostrophes with ´ and curly braces with parentheses, and
        /// cuts the text to maxLength characters.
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
        /// Uses a length limit far beyond normal text, so in practice only the replacements apply.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Turns a discount percent into a factor, so 10 becomes 0.9. When billIntervallDays is
        /// below 1, the price is treated as yearly and billIntervall as months, so the charge is
        /// price × months / 12; otherwise it is price × days / 366. Example: price 1200, amount 2,
        /// discount 10 and 3 months give 540; 30 days instead give 64800 / 366 = 177.049...,
        /// rounded to 177.05.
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
            // Rounds to cents: Convert.ToInt64 rounds to the nearest whole number and sends exact
            // halves to the even one.
            return (double)Convert.ToInt64(num * 100.0) / 100.0;
        }

        /// <summary>
        /// Adds a VAT percentage without rounding: price 100 at VAT 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100.0) * price / 100.0;
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat, also unrounded: 125 at VAT 25 gives 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        /// <summary>
        /// VAT amount for a net price, rounded to cents: 99.99 at 25 gives 24.9975, then 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return (double)Convert.ToInt64(price * vat / 100.0 * 100.0) / 100.0;
        }

        /// <summary>
        /// Price × amount less a percent discount, rounded to cents: 19.99 × 3 at 10 gives 53.973,
        /// then 53.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return (double)Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0) / 100.0;
        }

        /// <summary>
        /// The Increase*Array methods return a new array that is increase slots longer, copy the
        /// old values in and fill the new slots with the type's empty value. increase must be at
        /// least 0; a negative value makes the copy loop run past the new array's end.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int num = oldArray.Length;
            string[] array = new string[num + increase];
            for (int i = 0; i < num; i++)
            {
                array[i] = oldArray[i];
            }
            int j;
            for (j = oldArray.Length; j < array.Length; j++)
            {
                array[j] = "";
            }
            return array;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int num = oldArray.Length;
            int[] array = new int[num + increase];
            for (int i = 0; i < num; i++)
            {
                array[i] = oldArray[i];
            }
            int j;
            for (j = oldArray.Length; j < array.Length; j++)
            {
                array[j] = 0;
            }
            return array;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int num = oldArray.Length;
            short[] array = new short[num + increase];
            for (int i = 0; i < num; i++)
            {
                array[i] = oldArray[i];
            }
            int j;
            for (j = oldArray.Length; j < array.Length; j++)
            {
                array[j] = 0;
            }
            return array;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int num = oldArray.Length;
            long[] array = new long[num + increase];
            for (int i = 0; i < num; i++)
            {
                array[i] = oldArray[i];
            }
            int j;
            for (j = oldArray.Length; j < array.Length; j++)
            {
                array[j] = 0L;
            }
            return array;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int num = oldArray.Length;
            bool[] array = new bool[num + increase];
            for (int i = 0; i < num; i++)
            {
                array[i] = oldArray[i];
            }
            int j;
            for (j = oldArray.Length; j < array.Length; j++)
            {
                array[j] = false;
            }
            return array;
        }

        /// <summary>
        /// New slots get DateTime.Now, read separately for each slot, instead of the default date.
        /// </summary>
        private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase)
        {
            int num = oldArray.Length;
            System.DateTime[] array = new System.DateTime[num + increase];
            for (int i = 0; i < num; i++)
            {
                array[i] = oldArray[i];
            }
            int j;
            for (j = oldArray.Length; j < array.Length; j++)
            {
                System.DateTime now = System.DateTime.Now;
                array[j] = now;
            }
            return array;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int num = oldArray.Length;
            double[] array = new double[num + increase];
            for (int i = 0; i < num; i++)
            {
                array[i] = oldArray[i];
            }
            int j;
            for (j = oldArray.Length; j < array.Length; j++)
            {
                array[j] = 0.0;
            }
            return array;
        }

        /// <summary>
        /// For a canceled agreement, returns the first whole multiple of length months after
        /// agreementStart that is not before cancelDate plus cancelTime months, trying up to 1000
        /// periods. Example: length 12 and a cancellation taking effect 23 months after the start
        /// give 24 months after the start. An uncanceled agreement gets an end date 100 periods
        /// away.
        /// </summary>
        private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime)
        {
            if (canceled)
            {
                System.DateTime dateTime = agreementStart.AddMonths(length);
                System.DateTime dateTime2 = cancelDate.AddMonths(cancelTime);
                for (short num = 0; num < 999; num = (short)(num + 1))
                {
                    if (dateTime2 > dateTime)
                    {
                        // Recomputed from agreementStart instead of added to the previous end, so
                        // a start on the 31st keeps landing on month ends instead of drifting to
                        // the 28th.
                        dateTime = agreementStart.AddMonths(length * (num + 2));
                    }
                }
                return dateTime;
            }
            return agreementStart.AddMonths(length * 100);
        }

        /// <summary>
        /// Shows the no-permission notice in the language chosen by selectedLanguage, with
        /// strStandard_Message as the caption. Any other language code, null included, gets the
        /// default text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string text;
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
            MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private string GetStringFromInternetAddress(string address)
        {
            string result = address;
            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
            for (short num = 0; num < address.Length; num = (short)(num + 1))
            {
                if (address.Substring(num, 1) == "@")
                {
                    address = address.Substring(0, num);
                    break;
                }
            }
            // An address that is blank before its first '@' returns the original text.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return result;
            }
            string[] words = GetWords(address, " ");
            string text = "";
            for (short num2 = 0; num2 < words.Length; num2 = (short)(num2 + 1))
            {
                if (words[num2].Length > 4 && !words[num2].Contains(":") && !words[num2].Contains("/") && !words[num2].Contains(","))
                {
                    if (text != "")
                    {
                        text += " ";
                    }
                    text += words[num2];
                }
            }
            if (text == "")
            {
                return result;
            }
            return text;
        }

        /// <summary>
        /// Appends the time, the internal message and the exception message to ErrorLog.bin in
        /// binDirectory as three length-prefixed strings. A failed attempt waits
        /// timeBetweenSaveLoad and retries, up to maxSaveAttempts times. Returns true on the first
        /// success and false when every attempt fails.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileStream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
                    // The time is stored as text in the current culture's format.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fileStream is still null when the first attempt fails while opening, so
                    // Close is wrapped to swallow the resulting exception.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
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

        /// <summary>
        /// Switches the form's cursor to the wait cursor; ProcessStop restores the default one.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string text = "";
            string text2 = Convert.ToString(1.2);
            if (text2.Contains(",") == true)
            {
                text = ",";
            }
            if (text2.Contains(".") == true)
            {
                text = ".";
            }
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat + "", false, false).Replace(",", text).Replace(".", text));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl + "", false, false).Replace(",", text).Replace(".", text));
            // Example: converted values of 125, 25.01 and 99.98 give 0.01 before the nudge below.
            double num = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl + "", true, false).Replace(",", text).Replace(".", text)) - dblVat - dblPriceExcl;
            // A nonzero result is moved 0.00001 further from zero; an exact 0 stays 0.
            if (num > 0.0)
            {
                num += 1E-05;
            }
            else if (num < 0.0)
            {
                num -= 1E-05;
            }
            return num;
        }

        /// <summary>
        /// Returns false at the first byte outside the accepted code set and true otherwise,
        /// including for an empty string. Encoding.ASCII turns each character outside ASCII into a
        /// single replacement byte before the test. Code 64 is accepted only when email is true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            int num = bytes.Length;
            for (int i = 0; i < num; i++)
            {
                int num2 = bytes[i];
                if (num2 == 46 || (num2 > 64 && num2 < 91) || (num2 > 96 && num2 < 123) || (num2 > 47 && num2 < 58) || num2 == 33 || (num2 > 34 && num2 < 40) || num2 == 42 || num2 == 43 || num2 == 45 || num2 == 47 || num2 == 61 || num2 == 63 || (num2 == 64 && email) || (num2 > 93 && num2 < 97) || (num2 > 122 && num2 < 127) || num2 == 140 || num2 == 142 || num2 == 156 || num2 == 158 || num2 == 159 || num2 >= 192)
                {
                    continue;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Defaults email to true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, email: true);
        }

        /// <summary>
        /// Sets the step to a power of ten based on the current value: 1 below 20, 10 below 200,
        /// and so on up to 10000 below 200000. From 200000 on, the increment is left as it was.
        /// Example: 150 gets 10, and any negative value gets 1.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int num = 20;
            int num2 = 200;
            int num3 = 2000;
            int num4 = 20000;
            int num5 = 200000;
            if (numericUpDown.Value < num)
            {
                numericUpDown.Increment = 1m;
            }
            else if (numericUpDown.Value < num2)
            {
                numericUpDown.Increment = 10m;
            }
            else if (numericUpDown.Value < num3)
            {
                numericUpDown.Increment = 100m;
            }
            else if (numericUpDown.Value < num4)
            {
                numericUpDown.Increment = 1000m;
            }
            else if (numericUpDown.Value < num5)
            {
                numericUpDown.Increment = 10000m;
            }
        }

        /// <summary>
        /// Marks a label as edited by giving it colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Only the drop-down calendar's title and text colors change, not the picker's own field.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims, then strips leading '0' characters: "007" gives "7", "0.5" gives ".5" and "000"
        /// gives "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int num = @string.Length;
            for (int i = 0; i < num && @string.Length > 0 && !(@string.Substring(0, 1) != "0"); i++)
            {
                @string = @string.Substring(1, @string.Length - 1);
            }
            return @string;
        }
    }
}
