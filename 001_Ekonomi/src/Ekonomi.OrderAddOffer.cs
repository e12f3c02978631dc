/*
 * Helper routines for this form. They keep windows inside the screen work area and raise their
 * minimum size by the auto-scale ratios. They pull digit or decimal strings out of free text and
 * clamp them, compute Mod 11 check digits, and work out prices, VAT and agreement end dates
 * rounded to hundredths. They grow arrays, append error-log entries with retries, and set cursor,
 * colour and increment on controls. Several of them read form fields: selectedLanguage chooses
 * message text, autoScaleRatioX/Y drive size scaling, colorChangedText marks edited controls, and
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad steer error logging.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Ekonomi
{
    public partial class OrderAddOffer : System.Windows.Forms.Form
    {
        #region "Functions"
        //Placera alla formulär i visningsområdet om de ligger utanför
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // i starts at 700 as the height used when no screen reports itself as primary. The
            // height limit comes from the primary screen only, while the width limit is the sum of
            // every screen's working-area width. For example, two screens 1920 wide give width
            // 3840.
            int i = 700;
            int width = 0;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == true)
                {
                    i = screen.WorkingArea.Height;
                }
                width += screen.WorkingArea.Width;
            }
            // A form whose left or top edge, plus a 3-pixel margin, lies past the limits triggers
            // a question. Answering No returns at once, so none of the later move, resize or
            // scaling steps run. Answering Yes moves the form to (3, 3) before those steps.
            if (form.Location.X + 3 > width || form.Location.Y + 3 > i)
            {
                string text;
                // Only "en", "no", "de" and "fi" get their own text; any other language value,
                // including null, falls through to the last branch.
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

                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // Pulls a form that sticks out on the right back so that its right edge meets the
            // width limit, but never left of X = 3. Example: width 1920, form width 800 at X 1500
            // gives X 1120.
            if (form.Location.X + form.Width > width)
            {
                int x = width - form.Width;
                x = x < 3 ? 3 : x;
                form.Location = new Point(x, form.Location.Y);
            }
            // Same rule vertically against the primary screen's working-area height, with Y kept
            // at 3 or more.
            if (form.Location.Y + form.Height > i)
            {
                int y = i - form.Height;
                y = y < 3 ? 3 : y;
                form.Location = new Point(form.Location.X, y);
            }
            // VirtualScreen Left and Top can be negative when monitors sit left of or above the
            // primary one, so only positions before the whole virtual desktop are reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // A form wider than the width limit shrinks to width minus 6, which leaves 3 pixels on
            // each side, but never below its MinimumSize width.
            if (form.Width > width)
            {
                int x = width - 6;
                if (x < form.MinimumSize.Width)
                {
                    x = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(x, form.Height));
            }
            // A form taller than the height limit shrinks to that height minus 6, but never below
            // its MinimumSize height.
            if (form.Height > i)
            {
                int y = i - 6;
                if (y < form.MinimumSize.Height)
                {
                    y = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, y));
            }
            // Scaling only happens when the display scale is above 1 and the form can be resized
            // in at least one direction, that is, when minimum and maximum differ.
            if (autoScaleRatioX > 1.0d || autoScaleRatioY > 1.0d)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // The ratio weights only the part of the scale above 1. With autoScaleRatioX
                    // 1.5 and ratioX 0.25, ratioChangeX is 1.125, so a minimum width of 400
                    // becomes 450.
                    double ratioChangeX = (autoScaleRatioX - 1.0d) * ratioX + 1.0d;
                    double ratioChangeY = (autoScaleRatioY - 1.0d) * ratioY + 1.0d;
                    int newMinWidth = form.MinimumSize.Width,
                        newMinHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        newMinWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioChangeX);
                        if (newMinWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no upper limit, so the new minimum is
                            // capped only when a positive maximum exists.
                            if (form.MaximumSize.Width > 0)
                            {
                                newMinWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        newMinHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioChangeY);
                        if (newMinHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                newMinHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // Both dimensions are written together. A dimension whose minimum equals its
                    // maximum keeps its old value.
                    form.MinimumSize = new Size(newMinWidth, newMinHeight);
                }
            }
        }
        private void CheckFormValues(Form form)
        {
            // Default weights: a quarter of the extra scale applies horizontally and half of it
            // vertically.
            CheckFormValues(form, 0.25, 0.5);
        }
        //Beräkning av modulus-kontrollsiffra med Mod 11
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Non-digits are stripped from both inputs first. An empty number after stripping
            // gives "".
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            // Doubles the multiplier string until it covers every digit. "212" for a 7-digit
            // number grows to "212212" and then to "212212212212".
            if (multipliers.Length > 0)
            {
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] value = new int[number.Length];
            for (int j = 0; j < value.Length; j++)
            {
                value[j] = 0;
            }
            // value holds the digits in reverse order, so value[0] is the rightmost digit of the
            // number.
            for (short n = 0; n < number.Length; n = (short)((int)n + 1))
            {
                value[(int)n] = Convert.ToInt32(number.Substring(number.Length - (int)n - 1, 1));
            }
            short num = 2;
            int num2 = 0;
            // With no multipliers, the weights cycle 2, 3, 4, 5, 6, 7, 2, ... starting at the
            // rightmost digit. Otherwise the first multiplier character weights the rightmost
            // digit, the second the next one, and so on.
            if (multipliers == "")
            {
                for (int k = 0; k < value.Length; k++)
                {
                    num2 = value[k] * (int)num + num2;
                    num += 1;
                    num = (num <= 7) ? num : (short)2;
                }
            }
            else
            {
                for (int l = 0; l < value.Length; l++)
                {
                    num2 = Convert.ToInt32(multipliers.Substring(l, 1)) * value[l] + num2;
                }
            }
            // result is the fractional part of sum / 11. A value near zero means the sum divides
            // evenly by 11, and the check digit is "0".
            double num3 = Convert.ToDouble(num2) / 11.0;
            double result = num3 - Convert.ToDouble(num2 / 11);
            if (result < 0.001 && result > -0.001)
            {
                return "0";
            }
            // The check digit is 11 minus the remainder. Example: "123" gives 3·2 + 2·3 + 1·4 =
            // 16, remainder 5, digit "6". A remainder of 1 gives 10, which returns charX instead
            // of a digit.
            result = 11.0 - result * 11.0;
            if (Convert.ToInt16(result) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(result).ToString();
        }
        private string GetMod11(string number, string multipliers)
        {
            // Uses "X" when a check digit of 10 comes out.
            return GetMod11(number, multipliers, "X");
        }
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// Keeps only digits, plus a leading minus when allowNegative is set or min is below zero.
        /// The minus is kept only when it is the first character after trimming. The result is
        /// clamped to [min, max] only when max &gt; 0 or min &lt; 0. Otherwise the bare digit
        /// string is returned, and it may be empty. Example: " 12a3 " with max 100 gives "100".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool flag = min < 0L || allowNegative;
            @string = @string.Trim();
            string text = "";
            for (short n = 0; n < @string.Length; n = (short)((int)n + 1))
            {
                string text2 = @string.Substring((int)n, 1);
                if (text2 == "0" || text2 == "1" || text2 == "2" || text2 == "3" || text2 == "4" || text2 == "5" || text2 == "6" || text2 == "7" || text2 == "8" || text2 == "9" || (text2 == "-" && flag && n == 0))
                {
                    text += text2;
                }
            }
            // A failed parse, for example of an empty digit string or a value beyond Int64, leaves
            // 0, which is then clamped. So "" with max 100 yields "0".
            if (max > 0L || min < 0L)
            {
                long num = 0L;
                try
                {
                    num = Convert.ToInt64(text);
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
                text = num.ToString();
            }
            return text;
        }
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                // With negatives allowed, the range is symmetric, from -max to max. When max is 0
                // no clamping happens at all, and the bare digits come back with any leading
                // minus.
                return GetIntFromString(@string, true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0L);
        }
        private string GetIntFromString(string @string, bool allowNegative)
        {
            // Max and min both 0 switch clamping off, so only the filtered digit string is
            // returned.
            return GetIntFromString(@string, allowNegative, 0L);
        }
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            // Keeps digits, a minus only at the first position when allowNegative is set, and only
            // the first comma or dot; later separators are dropped. So "1.234,5" becomes "1.2345".
            @string = @string.Trim();
            string text = "";
            bool flag = false;
            for (short n = 0; n < @string.Length; n = (short)((int)n + 1))
            {
                string text2 = @string.Substring((int)n, 1);
                if (text2 == "0" || text2 == "1" || text2 == "2" || text2 == "3" || text2 == "4" || text2 == "5" || text2 == "6" || text2 == "7" || text2 == "8" || text2 == "9")
                {
                    text += text2;
                }
                else if (text2 == "-" && allowNegative == true && n == 0)
                {
                    text += text2;
                }
                else if ((text2 == "," || text2 == ".") && !flag)
                {
                    text += text2;
                    flag = true;
                }
            }
            // A max of 0 returns the filtered text unparsed, with whichever separator the input
            // used.
            if (max != 0.0)
            {
                double num = 12.34;
                string text3 = num.ToString();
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
                    num2 = Convert.ToDouble(text);
                }
                catch (Exception)
                {
                }
                // The value is clamped to max. With negatives allowed the lower bound is -max;
                // otherwise any negative becomes 0.
                if (num2 > max)
                {
                    num2 = max;
                }
                if (allowNegative == true)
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
                num = num2;
                // The result is formatted back with the current culture's decimal sign.
                text = num.ToString();
            }
            return text;
        }
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        //Kontroll av en sträng som ska innehålla en sträng med en int64.
        private bool CheckIntString(string @string)
        {
            // Strings shorter than 12 characters pass only if they parse as a positive Int64;
            // zero, negatives and non-numbers give false.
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
            // Longer strings are checked in 10-character chunks, length / 10 + 1 of them. The 21
            // zeros appended keep the last Substring in range: a 15-character string is checked as
            // characters 0–9, then 10–14 plus five zeros. Chunks only need to parse, and no sign
            // check is made on them.
            short num = (short)(@string.Length / 10 + 1);
            @string += "000000000000000000000";
            for (short num2 = 0; num2 < num; num2 = (short)((int)num2 + 1))
            {
                string value = @string.Substring((int)num2 * 10, 10);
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
        //Förbättrad funktion att ta bort valda från ListView
        private void RemoveSelectedItems(ListView listView)
        {
            // num tracks the lowest removed index. It starts at the last index, so with nothing
            // selected the last item ends up selected.
            int num = listView.Items.Count - 1;
            // Walking backwards keeps RemoveAt from shifting indices that have not been visited
            // yet.
            for (int j = listView.Items.Count - 1; j > -1; j--)
            {
                if (listView.Items[j].Selected == true)
                {
                    num = ((j >= num) ? num : j);
                    listView.Items.RemoveAt(j);
                }
            }
            if (listView.Items.Count >= 1)
            {
                // Reselects the item that moved into the first removed slot, or the last item if
                // that slot is now past the end. Example: 5 items with indices 3 and 4 removed
                // leave 3 items, and index 2 is selected.
                if (listView.Items.Count - 1 < num)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[num].Selected = true;
                }
                listView.Select();
            }
        }
        /// <summary>
        /// Builds the platform name and the version numbers. The revision comes from the OS
        /// version.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string text;
            // Any platform value other than the three named ones is reported as "WinCE".
            PlatformID platform = Environment.OSVersion.Platform;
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
            Version version = Environment.OSVersion.Version;
            if (version != null)
            {
                // The parts are cast to short and written as major.minor.revision.build, with the
                // revision before the build.
                short build = (short)version.Build;
                short major = (short)version.Major;
                short minor = (short)version.Minor;
                int revision = version.Revision;
                text = string.Concat(new string[]
                {
                        text,
                        " ",
                        major.ToString(),
                        ".",
                        minor.ToString(),
                        ".",
                        revision.ToString(),
                        ".",
                        build.ToString()
                });
                // A label is appended only for the major, minor and build combinations tested
                // below; any other combination gets the numbers alone.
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
        private string GetInformationIpAddress()
        {
            string text = "";
            try
            {
                // If the host name lookup fails, the failure is written to the error log and "" is
                // returned.
                text = System.Net.Dns.GetHostName();
            }
            catch (Exception ex)
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }
            // GetHostEntry is outside any try, so exceptions it raises reach the caller.
            System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(text);
            for (short n = 0; n < hostEntry.AddressList.Length; n = (short)((int)n + 1))
            {
                string text2 = hostEntry.AddressList[(int)n].ToString();
                // The loop stops at the loopback address, so addresses listed after it are never
                // examined.
                if (text2 == "127.0.0.1")
                {
                    break;
                }
                // An address counts as IPv4-like when, with dots turned into spaces, it has four
                // words. Each word must be shorter than 4 characters and parse as a number below
                // 1000. The first address that passes is returned, and "" if none does.
                string text3 = text2.Replace(".", " ");
                if (CountWords(text3) == 4)
                {
                    string[] words = GetWords(text3);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            // A word that does not parse as Int16 throws, and that address is
                            // skipped.
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                            {
                                return text2;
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
        //Gör en sträng med { eller } SQL säker
        private string ProperSqlString(string text, int maxLength)
        {
            // Null gives "". Otherwise apostrophes become acute accents and braces become
            // parentheses, then the text is cut to maxLength characters.
            if (text == null)
            {
                return "";
            }
            text = text.Replace('\'', '´');
            text = text.Replace('\'', '´');
            text = text.Replace('{', '(');
            text = text.Replace('}', ')');
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }
        private string ProperSqlString(string text)
        {
            // The very large default length means the text is in practice never truncated.
            return ProperSqlString(text, 999999999);
        }
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Turns a discount percentage into a factor: 25 becomes 0.75.
            discount = (100.0 - discount) / 100.0;
            double value;
            // A billIntervallDays below 1 treats billIntervall as a number of months of a yearly
            // price. Example: price 1200, amount 2, 50% discount, 3 months gives 2·3·1200·0.5/12 =
            // 300. Otherwise the price is spread over 366 days.
            if (billIntervallDays < 1.0)
            {
                //price / days = price/day
                //price/day * agreementLength = price
                //Case: 1 item à 50 SEK with 50% discount
                //50 * 0,5 = cost of 1 item
                value = amount * billIntervall * price * discount / 12.0;
            }
            else
            {
                value = amount * billIntervallDays * price * discount / 366.0;
            }
            // Convert.ToInt64 rounds to the nearest whole number, with midpoints going to the even
            // neighbour. Multiplying by 100 first and dividing afterwards rounds the price to
            // hundredths.
            return Convert.ToDouble(Convert.ToInt64(value * 100.0)) / 100.0;
        }
        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: 100 at 25% VAT gives 125. No rounding is applied.
            return (vat + 100.0) * price / 100.0;
        }
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Inverse of the inclusive price: 125 at 25% gives 100. No rounding is applied.
            return 100.0 / (vat + 100.0) * priceIncl;
        }
        private double CalculateVat(double price, double vat)
        {
            // VAT amount rounded to hundredths the same way: 19.99 at 25% gives 5.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
        }
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 19.99 × 3 with a 10% discount is 53.973, which rounds to 53.97.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            // Returns a new array that is longer by increase, with the old values copied and the
            // new slots filled with "". The caller must keep the returned array; increase must not
            // be negative, because the copy loop walks the whole old array.
            int num = oldArray.Length;
            string[] array = new string[num + increase];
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
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int num = oldArray.Length;
            // Same growth rule as the string version, with new slots set to 0.
            int[] array = new int[num + increase];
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
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int num = oldArray.Length;
            short[] array = new short[num + increase];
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
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int num = oldArray.Length;
            long[] array = new long[num + increase];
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
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int num = oldArray.Length;
            // Same growth rule, with new slots set to false.
            bool[] array = new bool[num + increase];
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
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int num = oldArray.Length;
            DateTime[] array = new DateTime[num + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                array[i] = oldArray[i];
            }
            int j = oldArray.Length;
            if (j < array.Length)
            {
                do
                {
                    // New date slots get the current time, read again for each slot, so they may
                    // differ slightly.
                    DateTime now = DateTime.Now;
                    array[j] = now;
                    j++;
                }
                while (j < array.Length);
            }
            return array;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int num = oldArray.Length;
            double[] array = new double[num + increase];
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
        //Räknar ut avtalstid
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            // An agreement that is not canceled gets an end date 100 periods ahead, which acts as
            // open-ended.
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }
            // A canceled agreement ends at the first whole period end, start plus k·length months
            // with k ≥ 1, that falls on or after cancelDate plus the notice months. Example:
            // length 12 with notice ending 20 months after start gives start + 24 months. The
            // search stops after 999 steps.
            DateTime dateTime = agreementStart.AddMonths(length);
            DateTime dateTime2 = cancelDate.AddMonths(cancelTime);
            for (short num = 0; num < 999; num = (short)((int)num + 1))
            {
                if (dateTime2 <= dateTime)
                {
                    break;
                }
                dateTime = agreementStart.AddMonths(length * (num + 2));
            }
            return dateTime;
        }
        private void NoUserAccessMessage()
        {
            // The message text follows selectedLanguage like the other prompts, and the box is
            // shown with strStandard_Message as its title.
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
        //Konvertera .com- och .net-adress eller e-postadress till mer läsbar sträng.
        private string GetStringFromInternetAddress(string address)
        {
            // Addresses without a dot come back unchanged.
            string @string = address;
            if (!address.Contains("."))
            {
                return address;
            }
            // Dots become spaces and everything from the first "@" on is cut off, so an e-mail
            // address keeps only its local part.
            address = address.Replace(".", " ");
            for (short n = 0; n < address.Length; n = (short)((int)n + 1))
            {
                if (address.Substring((int)n, 1) == "@")
                {
                    address = address.Substring(0, (int)n);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return @string;
            }
            string[] words = GetWords(address, " ");
            string text = "";
            for (short num = 0; num < words.Length; num = (short)((int)num + 1))
            {
                if (words[(int)num].Length > 4 && !words[(int)num].Contains(":") && !words[(int)num].Contains("/") && !words[(int)num].Contains(","))
                {
                    if (text != "")
                    {
                        text += " ";
                    }
                    text += words[(int)num];
                }
            }
            if (text == "")
            {
                return @string;
            }
            return text;
        }
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            // Appends the time text and both messages as length-prefixed BinaryWriter strings to
            // ErrorLog.bin in binDirectory. It tries up to maxSaveAttempts times, waiting
            // timeBetweenSaveLoad milliseconds after each failure, and returns true on the first
            // successful write. With maxSaveAttempts at 0 or below, nothing is attempted and false
            // is returned.
            System.IO.FileStream fileStream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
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
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // The stream may be null or already closed here, so the close is wrapped in a try.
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
            // Meant to be paired with ProcessStop, which restores the default cursor.
            Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            // Formats 1.2 to learn the current culture's decimal sign, so that both ',' and '.' in
            // the converted strings can be turned into it before parsing.
            string @string = Convert.ToString(1.2);
            string decimalComma = "";
            if (@string.Contains(",") == true)
            {
                decimalComma = ",";
            }
            if (@string.Contains(".") == true)
            {
                decimalComma = ".";
            }

            //Vat & lines will get "," and if necessary "." as decimal signs
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalComma).Replace(".", decimalComma));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalComma).Replace(".", decimalComma));

            // The round-off is the converted inclusive price minus the converted VAT and the
            // converted exclusive price. Only the inclusive price is passed true as the third
            // ConvertToPrice argument.
            double roundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalComma).Replace(".", decimalComma)) - dblVat - dblPriceExcl;
            // A nonzero round-off is moved 0.00001 further from zero; exactly zero stays zero.
            if (roundOffValue > 0.0)
            {
                roundOffValue += 0.00001;
            }
            else if (roundOffValue < 0.0)
            {
                roundOffValue -= 0.00001;
            }
            return roundOffValue;
        }
        //Kontrollerar att strängen endast innehåller tillåtna tecken enligt standard för internetadresser och email.
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            //Från https://www.ascii-code.com/CP850 med tillägg från https://www.w3schools.com/tags/ref_urlencode.asp och https://www.ascii-code.com/

            byte @byte;
            // Works on the ASCII bytes of the text and returns false at the first byte outside the
            // allowed set. The email flag alone decides whether '@' is accepted. An empty string
            // returns true.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            for (int i = 0, n = bytes.Length; i < n; i++)
            {
                @byte = bytes[i];
                if (!(@byte == 46 || (@byte >= 65 && @byte <= 90 || @byte >= 97 && @byte <= 122 || @byte >= 48 && @byte <= 57) || //., A-Z, a-z, 0-9
                    @byte == 33 || (@byte >= 35 && @byte <= 39) || @byte == 42 || @byte == 43 || @byte == 45 || @byte == 47 || @byte == 61 || @byte == 63 || (@byte == 64 && email == true) || (@byte >= 94 && @byte <= 96) || (@byte >= 123 && @byte <= 126) || //!#$%&'*+-/=?@^_`{|}~
                    @byte == 140 || @byte == 142 || @byte == 156 || @byte == 158 || @byte == 159 || (@byte >= 192))) //·;Ö;£;×;ƒ;À ...
                {
                    return false;
                }
            }
            return true;
        }
        //Kontrollerar att strängen endast innehåller tillåtna tecken enligt standard för internetadresser och email.
        private bool CheckValidInternetCharacters(string @string)
        {
            // The default allows '@', as used for e-mail addresses.
            return CheckValidInternetCharacters(@string, true);
        }
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int ctrl_Level1 = 20;
            int inc_Level1 = 1;

            int ctrl_Level2 = 200;
            int inc_Level2 = 10;

            int ctrl_Level3 = 2000;
            int inc_Level3 = 100;

            int ctrl_Level4 = 20000;
            int inc_Level4 = 1000;

            int ctrl_Level5 = 200000;
            int inc_Level5 = 10000;

            // The step grows tenfold per band: below 20 it is 1, below 200 it is 10, and so on up
            // to 10000 below 200000. A value of 350 gets a step of 100. From 200000 up, the
            // increment is left as it was.
            if (numericUpDown.Value < ctrl_Level1)
            {
                numericUpDown.Increment = inc_Level1;
            }
            else if (numericUpDown.Value < ctrl_Level2)
            {
                numericUpDown.Increment = inc_Level2;
            }
            else if (numericUpDown.Value < ctrl_Level3)
            {
                numericUpDown.Increment = inc_Level3;
            }
            else if (numericUpDown.Value < ctrl_Level4)
            {
                numericUpDown.Increment = inc_Level4;
            }
            else if (numericUpDown.Value < ctrl_Level5)
            {
                numericUpDown.Increment = inc_Level5;
            }
        }
        private void ValidateLabelChange(Label label)
        {
            // Colours the label with colorChangedText to show that its value was edited.
            label.ForeColor = colorChangedText;
        }
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Marks an edited picker by setting both its calendar title and its calendar text to
            // colorChangedText.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        private string RemoveInitialZeros(string @string)
        {
            // Trims, then removes leading '0' characters one at a time. "0070" becomes "70" and
            // "000" becomes "". The loop is bounded by the trimmed length.
            @string = @string.Trim();
            int num = @string.Length;
            for (int i = 0; i < num; i++)
            {
                if (@string.Length <= 0 || @string.Substring(0, 1) != "0")
                {
                    break;
                }
                @string = @string.Substring(1, @string.Length - 1);
            }
            return @string;
        }
        #endregion
    }
}
