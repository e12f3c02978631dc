/*
 * Helper methods for the BillException form: keeping a window on screen and scaling its minimum
 * size, cleaning and clamping numbers typed as text, computing a weighted modulus-11 check digit,
 * price, VAT and agreement arithmetic, growing arrays, and small dialog, cursor and colour
 * helpers. Most methods are self-contained and talk to the rest of the form only through instance
 * fields such as selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts,
 * timeBetweenSaveLoad and colorChangedText. SaveErrorLogEntry is also used inside this file, by
 * the IP address lookup, to record a failed host name query. ProcessStart and ProcessStop are
 * meant to bracket a long operation so the wait cursor is set and then restored.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillException : Form
    {
        /// <summary>
        /// Moves and resizes form so it fits the desktop, then, when the form's auto-scale ratios
        /// are above 1, enlarges its MinimumSize by a weighted part of that ratio. ratioX and
        /// ratioY set how much of the extra scale is applied, where 0 means none and 1 means all of
        /// it.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            Boolean TRUE = true;
            int i, width, x, y;
            Screen screen;
            int height = 700;
            width = 0;
            // The bounds are derived from all screens: width is the sum of every screen's
            // working-area width, so all screens are treated as one horizontal strip, while height
            // comes only from the primary screen and stays 700 if no screen reports itself as
            // primary.
            Screen[] screens = Screen.AllScreens;
            for (i = 0; i < screens.Length; i++)
            {
                screen = screens[i];
                if (screen.Primary == TRUE)
                {
                    height = screen.WorkingArea.Height;
                }
                width = screen.WorkingArea.Width + width;
            }
            string msg;
            // A form whose top-left corner lies within 3 pixels of the right or bottom bound, or
            // beyond it, triggers a localized question; any selectedLanguage value not matched
            // falls through to the last branch. Answering No returns at once, so none of the later
            // position, size or minimum-size adjustments run.
            if (form.Location.X + 3 > width || form.Location.Y + 3 > height)
            {
                if (selectedLanguage == "en")
                {
                    msg = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    msg = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    msg = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    msg = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    msg = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (MessageBox.Show(this, msg, GetMessageTitle(msg), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // A form reaching past the right bound is pulled left so its right edge meets the
            // bound, but never further left than x = 3. For example, width 1920 and form width 800
            // at x 1500 gives x = 1120. The bottom check below works the same way.
            if (form.Location.X + form.Width > width)
            {
                x = width - form.Width;
                if (x < 3)
                {
                    x = 3;
                }
                form.Location = new Point(x, form.Location.Y);
            }
            if (form.Location.Y + form.Height > height)
            {
                y = height - form.Height;
                if (y < 3)
                {
                    y = 3;
                }
                form.Location = new Point(form.Location.X, y);
            }
            // Positions left of or above the virtual screen's origin are reset to 3 on that axis
            // only.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // A form wider or taller than the bounds is shrunk to the bound minus 6 pixels, but
            // never below its MinimumSize, so a large minimum size can still leave it too big.
            if (form.Width > width)
            {
                x = width - 6;
                if(x < form.MinimumSize.Width)
                {
                    x = form.MinimumSize.Width;
                }
                form.Size = new Size(x, form.Height);
            }
            if (form.Height > height)
            {
                y = height - 6;
                if(y < form.MinimumSize.Height)
                {
                    y = form.MinimumSize.Height;
                }
                form.Size = new Size(form.Width, y);
            }
            // Only forms that can be resized in at least one direction get a larger minimum size.
            // newScale = (autoScaleRatio - 1) * ratio + 1, so autoScaleRatioX 1.5 with ratioX 0.25
            // gives 1.125, and a minimum width of 400 becomes 450. A dimension whose minimum
            // equals its maximum keeps its current minimum.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double newScaleX = (autoScaleRatioX - 1) * ratioX + 1;
                    double newScaleY = (autoScaleRatioY - 1) * ratioY + 1;
                    int newWidth = form.MinimumSize.Width, newHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        newWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newScaleX);
                        if (newWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no upper limit, so the scaled value is then
                            // kept even when it is larger.
                            if (form.MaximumSize.Width > 0)
                            {
                                newWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        newHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newScaleY);
                        if (newHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                newHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    form.MinimumSize = new Size(newWidth, newHeight);
                }
            }
        }

        /// <summary>
        /// Default weights: a quarter of the extra horizontal scale and half of the extra vertical
        /// scale are added to the minimum size.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            this.CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check digit for number and returns "0", a single digit, or charX
        /// when the check value would be 10. Both strings are first passed through
        /// OnlyKeepNumbersInString; an empty number gives "". Digits are weighted starting from the
        /// rightmost digit.
        /// </summary>
        private String GetMod11(String number, String multipliers, String charX)
        {
            multipliers = this.OnlyKeepNumbersInString(multipliers);
            number = this.OnlyKeepNumbersInString(number);
            if (String.IsNullOrEmpty(number))
            {
                return "";
            }
            double rest;
            int i, sum;
            short m, n, o, x;
            // The weight string is doubled until it is at least as long as the number, so the
            // Substring(n, 1) call further down stays in range.
            if (multipliers.Length > 0)
            {
                for (i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] numberArray = new int[number.Length];
            for (i = 0; i < numberArray.Length; i++)
            {
                numberArray[i] = 0;
            }
            // numberArray holds the digits in reverse, so index 0 is the last digit of number;
            // "1234" becomes [4, 3, 2, 1].
            for (x = 0; x < number.Length; x++)
            {
                numberArray[x] = Convert.ToInt32(number.Substring(number.Length - x - 1, 1));
            }
            m = 2;
            sum = 0;
            // With no weight string the weights cycle 2, 3, 4, 5, 6, 7, 2, … from the rightmost
            // digit. The pre-increment turns 7 into 8, which fails the test and resets m to 2.
            if (multipliers == "")
            {
                for (o = 0; o < numberArray.Length; o++)
                {
                    sum = numberArray[o] * m + sum;
                    m = (++m <= 7) ? m : (short)2;
                }
            }
            else
            {
                // With a weight string, its first character weights the rightmost digit, its
                // second the next digit to the left, and so on.
                for (n = 0; n < numberArray.Length; n++)
                {
                    sum = Convert.ToInt32(multipliers.Substring(n, 1)) * numberArray[n] + sum;
                }
            }
            // The remainder is taken as the fractional part of sum / 11. For "1234" with default
            // weights the sum is 4*2 + 3*3 + 2*4 + 1*5 = 30, and 30 / 11 leaves a fraction of
            // about 0.727; the tolerance treats a fraction near zero as remainder 0.
            double modResult = (Convert.ToDouble(sum) / 11);
            rest = modResult - Convert.ToDouble((sum / 11));
            if (rest < 0.001 && rest > -0.001)
            {
                return "0";
            }
            // rest becomes 11 minus the remainder, e.g. 11 - 8 = 3 for the sum of 30.
            // Convert.ToInt16 rounds to the nearest whole number, which absorbs the floating-point
            // error in the fraction. A remainder of 1 gives 10, which is returned as charX.
            rest = 11 - (rest * 11);
            if (Convert.ToInt16(rest) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(rest).ToString();
        }

        /// <summary>
        /// Uses "X" as the symbol when the check value is 10.
        /// </summary>
        private String GetMod11(String number, String multipliers)
        {
            return this.GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the cycling 2–7 weights and "X" as the symbol for 10.
        /// </summary>
        private String GetMod11(String number)
        {
            return this.GetMod11(number, "", "X");
        }

        /// <summary>
        /// A minus is kept only when allowNegative is set or min is negative, and only as the
        /// first character after trimming. When max is 0 and min is not negative, the digits are
        /// returned unparsed, so the result can be empty or have leading zeros.
        /// </summary>
        private String GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            short i;
            String chr, res;
            long resOut;
            Boolean isNegativeAllowed;
            // A negative min implies negative input is allowed, even when allowNegative is false.
            if (min < 0 || allowNegative)
            {
                isNegativeAllowed = true;
            }
            else
            {
                isNegativeAllowed = false;
            }
            @string = @string.Trim();
            res = "";
            for (i = 0; i < @string.Length; i++)
            {
                chr = @string.Substring((int)i, 1);
                if (chr == "0" || chr == "1" || chr == "2" || chr == "3" || chr == "4" || chr == "5" || chr == "6" || chr == "7" || chr == "8" || chr == "9")
                {
                    res += chr;
                }
                else if ((chr == "-") && (isNegativeAllowed) && (i == 0))
                {
                    res += chr;
                }
            }
            // Parsing and clamping happen only when a range is given. An empty result, a lone "-",
            // or a digit run too long for a long makes Convert.ToInt64 throw, so resOut stays 0
            // before clamping. For example, "12-3" with max 100 and min 0 keeps "123", which is
            // clamped to "100".
            if (max > 0 || min < 0)
            {
                resOut = 0;
                try
                {
                    resOut = Convert.ToInt64(res);
                }
                catch (Exception) { }
                if (resOut > max)
                {
                    resOut = max;
                }
                else if (resOut < min)
                {
                    resOut = min;
                }
                res = resOut.ToString();
            }
            return res;
        }

        /// <summary>
        /// When negatives are allowed the range is symmetric, so max 50 gives min -50. If max is 0
        /// with negatives allowed, both bounds are 0 and the filtered text is returned unparsed,
        /// minus sign included.
        /// </summary>
        private String GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return this.GetIntFromString(@string, true, (long)max, -((long)max));
            }
            return this.GetIntFromString(@string, allowNegative, max, 0);
        }

        /// <summary>
        /// With max and min both 0, this and the next overload only filter characters and never
        /// parse.
        /// </summary>
        private String GetIntFromString(string @string, bool allowNegative)
        {
            return this.GetIntFromString(@string, allowNegative, 0, 0);
        }

        private String GetIntFromString(string @string)
        {
            return this.GetIntFromString(@string, false, 0, 0);
        }

        /// <summary>
        /// Keeps the digits, a leading minus when allowed, and the first comma or period only. When
        /// max is non-zero, the result is parsed, clamped to plus or minus max (or to 0 and up when
        /// negatives are not allowed) and reformatted; with max 0 the filtered text is returned as
        /// is.
        /// </summary>
        private String GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            Boolean TRUE = true;
            @string = @string.Trim();
            String chr, res = "";
            double resOut;
            short i;
            double minus;
            String mathSymbol;
            Boolean decimalSeparator = false;
            for (i = 0; i < @string.Length; i++)
            {
                chr = @string.Substring((int)i, 1);
                if (chr == "0" || chr == "1" || chr == "2" || chr == "3" || chr == "4" || chr == "5" || chr == "6" || chr == "7" || chr == "8" || chr == "9")
                {
                    res += chr;
                }
                else if (chr == "-" && allowNegative == TRUE && i == 0)
                {
                    res += chr;
                }
                else if ((chr == "," || chr == ".") && !decimalSeparator)
                {
                    res += chr;
                    decimalSeparator = true;
                }
            }
            if (max != 0)
            {
                double test = 12.34;
                mathSymbol = test.ToString();
                if (mathSymbol.Contains(","))
                {
                    res = res.Replace(".", ",");
                }
                else if (mathSymbol.Contains("."))
                {
                    res = res.Replace(",", ".");
                }
                resOut = 0;
                try
                {
                    resOut = Convert.ToDouble(res);
                }
                catch (Exception) { }
                if (resOut > max)
                {
                    resOut = max;
                }
                if (allowNegative == TRUE)
                {
                    minus = -max;
                    if (resOut < minus)
                    {
                        resOut = minus;
                    }
                }
                else if (!allowNegative)
                {
                    if (resOut < 0)
                    {
                        resOut = 0;
                    }
                }
                res = resOut.ToString();
            }
            return res;
        }

        private String GetDoubleFromString(string @string, bool allowNegative)
        {
            return this.GetDoubleFromString(@string, allowNegative, 0);
        }

        private String GetDoubleFromString(string @string)
        {
            return this.GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Checks whether a string is made of digits. Strings under 12 characters must parse as a
        /// long greater than 0. Longer strings are checked in 10-character chunks, and those chunks
        /// are not required to be positive.
        /// </summary>
        private Boolean CheckIntString(string @string)
        {
            short subWithMax;
            if (@string.Length < 12)
            {
                try
                {
                    return (Convert.ToInt64(@string) > 0);
                }
                catch (Exception) { 
                    return false;
                }
            }
            // The string is padded with zeros so that the last chunk always has 10 characters. A
            // 25-character string gives 25 / 10 + 1 = 3 chunks at offsets 0, 10 and 20, and the
            // last chunk is 5 original characters plus 5 zeros.
            subWithMax = (short)(@string.Length / 10 + 1);
            @string = @string + "000000000000000000000";
            for (short i = 0; i < subWithMax; i++)
            {
                String subs = @string.Substring(i * 10, 10);
                try
                {
                    Convert.ToInt64(subs);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every selected item from listView, then selects the item that moved into the
        /// lowest removed position, or the new last item if that position is now past the end, and
        /// focuses the control.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            Boolean TRUE = true;
            int i, minIndex = listView.Items.Count - 1;
            // The loop walks backwards so that RemoveAt only shifts items that have already been
            // visited.
            for (i = (listView.Items.Count - 1); i > -1; i--)
            {
                if (listView.Items[i].Selected == TRUE)
                {
                    minIndex = (i < minIndex ? i : minIndex);
                    listView.Items.RemoveAt(i);
                }
            }
            // For example, with 5 items and indexes 3 and 4 removed, minIndex is 3 but only
            // indexes 0–2 remain, so index 2 is selected. When nothing was selected, minIndex
            // stays at the old last index, so the last item gets selected.
            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < minIndex)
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
        /// Builds a text from Environment.OSVersion: a platform name, the version numbers, and a
        /// bracketed label when the major, minor and build numbers match one of the combinations
        /// below. Any platform not listed is reported as "WinCE", and unmatched versions get no
        /// label.
        /// </summary>
        private String GetInformationOsVersion()
        {
            String res;
            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            switch (pid)
            {
                case PlatformID.Win32NT:
                    res = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    res = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    res = "Win32Windows";
                    break;
                default:
                    res = "WinCE";
                    break;
            }
            Version v = os.Version;
            if (v != null)
            {
                short minor;
                short major;
                short build;
                int revision;
                build = (short)v.Build;
                major = (short)v.Major;
                minor = (short)v.Minor;
                // The revision comes from os.Version and is kept as int.
                revision = v.Revision;
                // The numbers are joined in the order major.minor.revision.build, so a 10.0
                // version with build 19045 and revision 0 prints "10.0.0.19045".
                res = res + " " + major + "." + minor + "." + revision + "." + build;
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        res = res + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        res = res + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        res = res + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        res = res + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            res = res + " (Windows XP)";
                        }
                    }
                    else if (minor == 2 && build == 3790)
                    {
                        res = res + " (Windows XP 64-bit)";
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0 && build == 6000)
                    {
                        res = res + " (Vista / Win2008Server)";
                    }
                    else if (minor == 1 && build >= 7600)
                    {
                        res = res + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (minor == 2)
                    {
                        res = res + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        res = res + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    res = res + " (Windows 10)";
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the first address of this host whose text has four dot-separated parts, each at
        /// most 3 characters and parsable as a 16-bit number below 1000, or "" when none qualifies.
        /// A failed host name lookup is logged with SaveErrorLogEntry and gives "".
        /// </summary>
        private String GetInformationIpAddress()
        {
            String[] words;
            short i;
            String ipAddress, localIP;
            String hostName = "";
            Boolean isIP;
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch(Exception e)
            {
                DateTime dateTime = DateTime.Now;
                this.SaveErrorLogEntry(dateTime, @"Exception on System::Net::Dns::GetHostName()", e.Message);
                return "";
            }
            // Only GetHostName is wrapped in the try block, so an exception thrown by GetHostEntry
            // reaches the caller.
            System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(hostName);

            for (i = 0; i <= ipHostEntry.AddressList.Length - 1; i++)
            {
                ipAddress = ipHostEntry.AddressList[i].ToString();
                // Meeting the loopback text ends the whole search with "", even if later addresses
                // would qualify.
                if (ipAddress == "127.0.0.1")
                {
                    return "";
                }
                else
                {
                    localIP = ipAddress.Replace(".", " ");
                    if (this.CountWords(localIP) == 4)
                    {
                        words = this.GetWords(localIP);
                        isIP = true;
                        // The length test runs first, so the Int16 conversion only sees parts of 1
                        // to 3 characters. A part that still cannot be converted rejects the
                        // address through the catch.
                        if (words[0].Length >= 4 || words[1].Length >= 4 || words[2].Length >= 4 || words[3].Length >= 4)
                        {
                            isIP = false;
                        }
                        if (isIP)
                        {
                            try
                            {
                                if (Convert.ToInt16(words[0]) >= 1000 || Convert.ToInt16(words[1]) >= 1000 || Convert.ToInt16(words[2]) >= 1000 || Convert.ToInt16(words[3]) >= 1000)
                                {
                                    isIP = false;
                                }
                            }
                            catch (Exception)
                            {
                                isIP = false;
                            }
                        }
                        if (isIP)
                        {
                            return ipAddress;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns "" for null; otherwise swaps quote characters for an accent character and curly
        /// braces for parentheses, then cuts the text to at most maxLength characters.
        /// </summary>
        private String ProperSqlString(String text, int maxLength)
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
        /// The 999999999 limit leaves any shorter string at its full length.
        /// </summary>
        private String ProperSqlString(String text)
        {
            return this.ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Computes the price for one billing interval from a yearly price. discount is a
        /// percentage and becomes a factor: 10 gives 0.9. The result is rounded to two decimals.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double inclVat;
            // With billIntervallDays under 1, the interval is taken as months out of 12, so price
            // 1200, amount 1, discount 10 and 3 months gives 1200 * 3 * 0.9 / 12 = 270. Otherwise
            // it is taken as days out of 366, so price 366, amount 2, discount 0 and 30 days gives
            // 60.
            if (billIntervallDays < 1)
            {
                inclVat = amount * billIntervall * price * discount / 12;
            }
            else
            {
                inclVat = amount * billIntervallDays * price * discount / 366;
            }
            // Convert.ToInt64 rounds to the nearest whole number, with halves going to the even
            // neighbour, so this gives rounding to cents.
            return Convert.ToDouble(Convert.ToInt64(inclVat * 100)) / 100;
        }

        /// <summary>
        /// Adds vat percent to price without rounding: price 100 and vat 25 give 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat, unrounded: 125 with vat 25 gives 100 / 125 * 125 =
        /// 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }

        /// <summary>
        /// VAT amount rounded to cents: price 100 and vat 25 give 25.00; 9.99 at 25 percent gives
        /// 2.4975, which rounds to 2.50.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        /// <summary>
        /// Line total after a percentage discount, rounded to cents: 19.99 * 3 * 0.85 = 50.9745
        /// becomes 50.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array that is increase slots longer, with the old items copied to the
        /// front and new slots set to "" rather than null. An increase of 0 gives a same-length
        /// copy.
        /// </summary>
        private String[] IncreaseStringArray(String[] oldArray, int increase)
        {
            int length = oldArray.Length;
            String[] newArray = new String[length + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = "";
            }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for int, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int length = oldArray.Length;
            int[] newArray = new int[length + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for short, with new slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int length = oldArray.Length;
            short[] newArray = new short[length + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for long, with new slots set to 0.
        /// </summary>
        private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
        {
            int length = oldArray.Length;
            Int64[] newArray = new Int64[length + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for bool, with new slots set to false.
        /// </summary>
        private Boolean[] IncreaseBooleanArray(Boolean[] oldArray, int increase)
        {
            int length = oldArray.Length;
            Boolean[] newArray = new Boolean[length + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = false;
            }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for dates. Each new slot reads DateTime.Now on its own, so slots
        /// filled in one call can differ by a few ticks.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int length = oldArray.Length;
            DateTime[] newArray = new DateTime[length + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = DateTime.Now;
            }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for double, with new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int length = oldArray.Length;
            double[] newArray = new double[length + increase];
            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// Returns the end date of an agreement that renews every length months. If it has not been
        /// canceled, the end is set 100 periods after the start. If it has been canceled, the end
        /// is the first period boundary that is not before cancelDate plus cancelTime months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, Boolean canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }
            short i;
            DateTime dateTime2 = agreementStart.AddMonths(length);
            DateTime dateTime3 = cancelDate.AddMonths(cancelTime);
            // Each pass moves the end one period further while the notice date is still past it.
            // With length 12 and a notice date 23 months after the start, the end goes from month
            // 12 to month 24 and then stays. After 999 passes, at most 1000 periods are reached,
            // and a length of 0 never advances.
            for (i = 0; i < 999; i++)
            {
                if (dateTime3 > dateTime2)
                {
                    dateTime2 = agreementStart.AddMonths(length * (i + 2));
                }
            }
            return dateTime2;
        }

        /// <summary>
        /// Shows a localized no-permission notice with strStandard_Message as the caption. Any
        /// selectedLanguage value not matched uses the last branch.
        /// </summary>
        private void NoUserAccessMessage()
        {
            String msg;
            if (selectedLanguage == "en")
            {
                msg = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                msg = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                msg = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                msg = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                msg = "Användaren saknar behörighet.";
            }
            MessageBox.Show(msg, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Shortens an internet or e-mail address to its longer words. Text without a period is
        /// returned unchanged, and the original is also returned when nothing usable is left.
        /// </summary>
        private string GetStringFromInternetAddress(String address)
        {
            short i;
            String cleanAddress;
            String[] words;
            String str2 = address;
            if (!address.Contains("."))
            {
                return address;
            }
            // Periods become word breaks, and everything from the first "@" onward is dropped, so
            // only the part before "@" of an e-mail address is used.
            address = address.Replace(".", " ");
            for (i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return str2;
            }
            words = this.GetWords(address, " ");
            cleanAddress = "";
            for (i = 0; i < words.Length; i++)
            {
                // Only words longer than 4 characters that contain no colon, slash or comma are
                // kept, joined by single spaces. For example, "alpha.beta@host" leaves "alpha
                // beta", and only "alpha" passes.
                if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
                {
                    if (cleanAddress != "")
                    {
                        cleanAddress += " ";
                    }
                    cleanAddress += words[i];
                }
            }
            if (cleanAddress == "")
            {
                return str2;
            }
            return cleanAddress;
        }

        /// <summary>
        /// Appends the timestamp text and the two messages as three strings to ErrorLog.bin in
        /// binDirectory. It tries up to maxSaveAttempts times and waits timeBetweenSaveLoad
        /// milliseconds after each failure. Returns true on the first write that succeeds and false
        /// after the last attempt fails, or at once when maxSaveAttempts is 0 or less.
        /// </summary>
        private Boolean SaveErrorLogEntry(DateTime dateTime, String internalError, String exceptionError)
        {
            System.IO.FileStream fs = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    fs = new System.IO.FileStream(this.binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
                    bw.Write(dateTime.ToString());
                    bw.Write(internalError);
                    bw.Write(exceptionError);
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fs is still null when opening the file failed, so the close call is wrapped
                    // so that its own exception cannot break the retry loop.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception) {}
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            try
            {
                fs.Close();
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Sets the wait cursor on this form; ProcessStop restores the default cursor.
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
        /// Returns the rounding difference between the currency-formatted price including VAT and
        /// the sum of the formatted VAT and the formatted price excluding VAT. A difference that is
        /// not zero is pushed 0.00001 further from zero.
        /// </summary>
        private double GetRoundOffValue(String currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            Boolean TRUE = true;
            String mathSymbol = "";
            // Formatting 1.2 reveals the current decimal separator. The text from ConvertToPrice
            // then has both commas and periods rewritten to that separator before parsing. If the
            // formatted value shows neither character, both are removed.
            String test = Convert.ToString(1.2);
            if (test.Contains(",") == TRUE)
            {
                mathSymbol = ",";
            }
            if (test.Contains(".") == TRUE)
            {
                mathSymbol = ".";
            }
            double roundOff;
            dblVat = Convert.ToDouble(this.ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", mathSymbol).Replace(".", mathSymbol));
            dblPriceExcl = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", mathSymbol).Replace(".", mathSymbol));
            // Only the price including VAT is formatted with the third argument set to true.
            roundOff = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", mathSymbol).Replace(".", mathSymbol));
            roundOff = roundOff - dblVat - dblPriceExcl;
            if (roundOff > 0)
            {
                roundOff = roundOff + 0.00001;
            }
            else if (roundOff < 0)
            {
                roundOff = roundOff - 0.00001;
            }
            return roundOff;
        }

        /// <summary>
        /// Returns true when every byte of the ASCII-encoded string is in the accepted set, and
        /// true as well for an empty string. The listed codes, the three ranges in the first test
        /// and the ranges after it are accepted; code 64 is accepted only when email is true; every
        /// other byte returns false.
        /// </summary>
        private Boolean CheckValidInternetCharacters(String @string, Boolean email)
        {
            Boolean TRUE = true;
            byte chr;
            int i, subs;
            byte[] chrs;
            chrs = System.Text.Encoding.ASCII.GetBytes(@string);
            for (i = 0, subs = chrs.Length; i < subs; i++)
            {
                chr = chrs[i];
                switch (chr)
                {
                    case 33:
                    case 35:
                    case 36:
                    case 37:
                    case 38:
                    case 39:
                    case 42:
                    case 43:
                    case 45:
                    case 46:
                    case 47:
                    case 61:
                    case 63:
                    case 95:
                    case 140:
                    case 142:
                    case 156:
                    case 158:
                    case 159:
                    case 192:
                        break;
                    default:
                        if ((chr > 47 && chr < 58) || (chr > 64 && chr < 91) || (chr > 96 && chr < 123))
                        {
                            break;
                        }
                        else
                        {
                            if (chr == 64 && email == TRUE)
                            {
                                break;
                            }
                            if (chr > 192)
                            {
                                break;
                            }
                            if ((chr > 93 && chr < 97) || (chr > 122 && chr < 127))
                            {
                                break;
                            }
                        }
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The default overload validates as e-mail, so code 64 is accepted.
        /// </summary>
        private Boolean CheckValidInternetCharacters(String @string)
        {
            return this.CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the spin step from the current value: 1 below 20, 10 below 200, 100 below 2000,
        /// 1000 below 20000 and 10000 below 200000. At 200000 or above, the existing Increment is
        /// left unchanged; for example, a value of 150 gives a step of 10.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int level1 = 20, level2 = 200, level3 = 2000, level4 = 20000, level5 = 200000;
            if (numericUpDown.Value < level1)
            {
                numericUpDown.Increment = 1;
            }
            else if (numericUpDown.Value < level2)
            {
                numericUpDown.Increment = 10;
            }
            else if (numericUpDown.Value < level3)
            {
                numericUpDown.Increment = 100;
            }
            else if (numericUpDown.Value < level4)
            {
                numericUpDown.Increment = 1000;
            }
            else if (numericUpDown.Value < level5)
            {
                numericUpDown.Increment = 10000;
            }
        }

        /// <summary>
        /// Colours the label with colorChangedText to mark it as changed.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = this.colorChangedText;
        }

        /// <summary>
        /// Applies the changed-text colour to the calendar title and the calendar text of the
        /// picker.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }

        /// <summary>
        /// Trims the string and strips leading "0" characters, so "0012" becomes "12" and "000"
        /// becomes "". Only outer whitespace is trimmed, so "00 5" becomes " 5".
        /// </summary>
        private String RemoveInitialZeros(String @string)
        {
            @string = @string.Trim();
            int i;
            int length = @string.Length;
            for (i = 0; i < length; i++)
            {
                try
                {
                    if (@string.Length <= 0)
                    {
                        break;
                    }
                    if (@string.Substring(0, 1) != "0")
                    {
                        break;
                    }
                    // Each pass drops one character, so the loop, which is bounded by the trimmed
                    // length, can remove every character at most.
                    @string = @string.Substring(1, @string.Length - 1);
                }
                catch(Exception)
                {
                    break;
                }
            }
            return @string;
        }
    }
}
