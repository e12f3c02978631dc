using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillList : Form
    {
        /// <summary>
        /// Keeps a form on the desktop and enlarges its minimum size. Horizontal checks use
        /// wwWidth, the sum of every screen's working-area width, as if the screens sat side by
        /// side. Vertical checks use screenX, the primary screen's working-area height, which stays
        /// 700 if no screen reports itself primary. The steps run in order: offer to reset a
        /// far-off position, pull the right and bottom edges back inside, stop at the virtual
        /// screen's left and top, shrink an oversize form, then scale MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool booleanTrue = true;
            int wwWidth, i;
            string text;
            int screenX = 700;
            wwWidth = 0;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == booleanTrue)
                {
                    screenX = screen.WorkingArea.Height;
                }
                wwWidth += screen.WorkingArea.Width;
            }
            // A form within 3 pixels of the right or bottom limit, or beyond it, counts as off the
            // desktop. The two tests are joined with |, so both are always evaluated.
            if ((wwWidth < form.Location.X + 3) | (screenX < form.Location.Y + 3))
            {
                // The message is picked by the selectedLanguage code. Any code other than the four
                // listed falls through to the last text.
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
                // Answering No returns at once, so none of the later position, size or
                // minimum-size adjustments run for this call.
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    return;
                form.Location = new System.Drawing.Point(3, 3);
            }

            // When the right edge passes wwWidth, the form is shifted left so it ends at wwWidth,
            // but never left of x = 3. Example: wwWidth 1920, width 800 and X 1500 give 2300 >
            // 1920, so X becomes 1120.
            if ((form.Location.X + form.Width) > wwWidth)
            {
                i = wwWidth - form.Width;
                if (i < 3)
                    i = 3;
                form.Location = new System.Drawing.Point(i, form.Location.Y);
            }
            if ((form.Location.Y + form.Height) > screenX)
            {
                i = screenX - form.Height;
                if (i < 3)
                    i = 3;
                form.Location = new System.Drawing.Point(form.Location.X, i);
            }
            // These compare with the virtual screen, whose left or top can be negative when a
            // screen sits left of or above the primary one. Only a position below those bounds is
            // reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new System.Drawing.Point(form.Location.X, 3);

            // Shrinking leaves a 6-pixel margin but never goes under MinimumSize, so a form whose
            // minimum is wider than the desktop stays wider. The location is not adjusted again
            // after resizing.
            if (form.Width > wwWidth)
            {
                i = wwWidth - 6;
                if (i < form.MinimumSize.Width)
                    i = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(i, form.Height));
            }
            if (form.Height > screenX)
            {
                i = screenX - 6;
                if (i < form.MinimumSize.Height)
                    i = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, i));
            }

            // autoScaleRatioX and autoScaleRatioY are fields of this class. Only a scale above 1
            // changes the minimum, and the minimum is only ever raised here.
            if ((autoScaleRatioX > 1) | (autoScaleRatioY > 1))
            {
                // A form with equal minimum and maximum in both directions has a fixed size and is
                // left as it is.
                if ((form.MinimumSize.Width == form.MaximumSize.Width) & (form.MinimumSize.Height == form.MaximumSize.Height))
                    return;
                // Only the given share of the extra scale is applied. With the default ratios 0.25
                // and 0.5 and an autoScaleRatio of 1.5 on both axes, ceRatioX is 1.125 and
                // ceRatioY is 1.25, so a 400 x 300 minimum becomes 450 x 375.
                double ceRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                double ceRatioY = (autoScaleRatioY - 1) * ratioY + 1;
                int minW = form.MinimumSize.Width;
                int minH = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to even.
                    // The result is capped at MaximumSize only when that maximum is above 0,
                    // because 0 means no maximum in Windows Forms.
                    minW = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ceRatioX);
                    if (minW > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width > 0)
                            minW = form.MaximumSize.Width;
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    minH = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ceRatioY);
                    if (minH > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                            minH = form.MaximumSize.Height;
                    }
                }
                form.MinimumSize = new System.Drawing.Size(minW, minH);
            }
        }
        /// <summary>
        /// Uses the default scaling shares: a quarter of the extra horizontal scale and half of the
        /// vertical.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, Convert.ToDouble(0.25), Convert.ToDouble(0.5));
        }
        /// <summary>
        /// Computes a modulus-11 check digit. Non-digits are stripped from number and multipliers
        /// first, and an empty number gives "". Digits are weighted from the right: without
        /// multipliers the weights cycle 2,3,4,5,6,7,2,...; with multipliers, the first multiplier
        /// digit weights the rightmost number digit. The check is 11 minus the weighted sum mod 11.
        /// A remainder of 0 gives "0", and a result of 10 gives charX.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            double divResult;
            short i, j, k, l;
            int result;
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
                return "";
            // The multiplier string is doubled repeatedly until it is at least as long as the
            // number, so Substring(j, 1) below stays in range.
            if (multipliers.Length > 0)
            {
                // Example: "21" used with a 5-digit number becomes "2121" and then "21212121".
                // Only its first five digits are read.
                for (j = 0; multipliers.Length < number.Length; j++)
                    multipliers = multipliers + multipliers;
            }
            int[] loValue = new int[number.Length];
            for (k = 0; k < loValue.Length; k++)
                loValue[k] = 0;
            // loValue holds the digits reversed, so loValue[0] is the last digit of number.
            for (j = 0; j < number.Length; j++)
                loValue[j] = Convert.ToInt32(number.Substring(number.Length - j - 1, 1));
            i = 2;
            result = 0;
            if (multipliers == "")
            {
                // Example with number "12345": the reversed digits 5,4,3,2,1 times the weights
                // 2,3,4,5,6 give 10+12+12+10+6 = 50.
                for (l = 0; l < loValue.Length; l++)
                {
                    result = loValue[l] * i + result;
                    i++;
                    if (i > 7)
                        i = 2;
                }
            }
            else
            {
                for (j = 0; j < loValue.Length; j++)
                    result = Convert.ToInt32(multipliers.Substring(j, 1)) * loValue[j] + result;
            }
            // result / 11 is integer division, so divResult ends as the fractional part of
            // result/11, that is the remainder divided by 11. For 50 this is 4.5454... minus 4,
            // about 0.5454. The tolerance test then treats a fraction near 0 as remainder 0.
            divResult = Convert.ToDouble(result) / 11;
            divResult = divResult - Convert.ToDouble(result / 11);
            if (divResult >= -0.001 && divResult <= 0.001)
            {
                return "0";
            }
            // 11 - 0.5454... x 11 is about 5. Convert.ToInt16 rounds to the nearest value and
            // absorbs the floating-point error, giving "5". A remainder of 1 yields 10, which is
            // replaced by charX.
            divResult = 11 - (divResult * 11);
            if (Convert.ToInt16(divResult) == 10)
                return charX;
            else
                return Convert.ToInt16(divResult).ToString();
        }
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// Uses the cycling weights 2 to 7 and "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// With max 0, this form and the one-argument form return the filtered digits without range
        /// clamping.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        /// <summary>
        /// Filters a string down to an integer text. After trimming, only digits are kept, plus a
        /// minus sign when it is the very first character and either negatives are allowed or min
        /// is negative. For example, " -12a3" with negatives allowed becomes "-123". Without a
        /// range (max not above 0 and min not below 0), that filtered text is returned as it is and
        /// can be empty or too long for a long.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool booleanTrue = true;
            long result;
            string text;
            short j;
            string loTxt;
            bool blAllowNegativeMinus;
            // A minus sign is kept only when negatives are allowed or the minimum is negative,
            // and only as the first character after trimming.
            if (min < 0 || allowNegative)
                blAllowNegativeMinus = true;
            else
                blAllowNegativeMinus = false;
            @string = @string.Trim();
            loTxt = "";
            for (j = 0; j < @string.Length; j++)
            {
                text = @string.Substring(j, 1);
                if ((text == "0") | (text == "1") | (text == "2") | (text == "3") | (text == "4") | (text == "5") | (text == "6") | (text == "7") | (text == "8") | (text == "9") | ((text == "-") & (blAllowNegativeMinus == booleanTrue) & (j == 0)))
                    loTxt = loTxt + text;
            }
            // With a range, the text is parsed. An empty string, a lone "-" or an overflowing
            // value fails and leaves result 0, which is then clamped. Example: "250" with max 100
            // and min 0 returns "100"; "abc" returns "0".
            if ((max > 0) | (min < 0))
            {
                result = 0;
                try
                {
                    result = Convert.ToInt64(loTxt);
                }
                catch (Exception)
                {
                }
                if (result > max)
                    result = max;
                else if (result < min)
                    result = min;
                loTxt = result.ToString();
            }
            return loTxt;
        }
        /// <summary>
        /// allowNegative gives the symmetric range -max..max; otherwise the range is 0..max. With
        /// max 0 and negatives allowed, min is 0 as well, so no clamping happens and a leading
        /// minus is still kept.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool booleanTrue = true;
            if (allowNegative == booleanTrue)
                return GetIntFromString(@string, true, max, -max);
            else
                return GetIntFromString(@string, allowNegative, max, 0);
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
        /// Filters a string down to a decimal number text: digits, a leading minus when
        /// allowNegative is set, and only the first '.' or ','. Later separators are dropped, so
        /// "1,234.5" gives "1,2345". With max 0, the filtered text is returned unchanged.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool booleanTrue = true;
            double result;
            @string = @string.Trim();
            string text;
            string loTxt = "";
            bool comma = false;
            for (short j = 0; j < @string.Length; j++)
            {
                text = @string.Substring(j, 1);
                if ((text == "0") | (text == "1") | (text == "2") | (text == "3") | (text == "4") | (text == "5") | (text == "6") | (text == "7") | (text == "8") | (text == "9") | ((text == "-") & (allowNegative == booleanTrue) & (j == 0)))
                    loTxt = loTxt + text;
                else if (((text == ",") | (text == ".")) & (comma == false))
                {
                    loTxt = loTxt + text;
                    comma = booleanTrue;
                }
            }
            if (max != 0)
            {
                double dTest = 12.34;
                string stest = Convert.ToString(dTest);
                if (stest.Contains(","))
                    loTxt = loTxt.Replace(".", ",");
                else if (stest.Contains("."))
                    loTxt = loTxt.Replace(",", ".");
                // A failed parse (empty text, a lone separator or a lone minus) leaves 0. The
                // value is then capped at max, and at -max when negatives are allowed, or raised
                // to 0 when they are not. Example: "12,5" with max 10 returns 10, formatted by the
                // current culture.
                result = 0;
                try
                {
                    result = Convert.ToDouble(loTxt);
                }
                catch (Exception)
                {
                }
                if (result > max)
                    result = max;
                if (allowNegative == booleanTrue)
                {
                    dTest = -max;
                    if (result < dTest)
                        result = dTest;
                }
                else if ((allowNegative == false) & (result < 0))
                    result = 0;
                loTxt = result.ToString();
            }
            return loTxt;
        }
        /// <summary>
        /// Tells whether a string is an integer text. Under 12 characters, it must parse as a long
        /// and be greater than 0, so "0", "-5" or "" give false. Longer strings are checked in
        /// 10-character blocks; each block only has to parse, so the whole value is not compared
        /// with 0.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                        return true;
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // The string is padded with zeros so the last 10-character Substring stays in range.
            // Example: 15 characters give loJ = 2, with blocks 0-9 and 10-19, the second holding
            // five real characters and five zeros. A length that is a multiple of 10 adds one
            // extra block made only of padding.
            short loJ = Convert.ToInt16((@string.Length / 10) + 1);
            @string = @string + "000000000000000000000";
            string sTest;
            for (short j = 0; j < loJ; j++)
            {
                sTest = @string.Substring(j * 10, 10);
                try
                {
                    _ = Convert.ToInt64(sTest);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Removes every selected item and then selects a neighbour, so the user keeps a position
        /// in the list. Walking from the end keeps RemoveAt from shifting items not yet visited.
        /// listMin ends as the lowest removed index. Afterwards the item now at that index is
        /// selected, or the last item if that index is past the end. Example: five items with 1 and
        /// 3 selected leave three items and select index 1, the former item 2. With nothing
        /// selected, the last item gets selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool booleanTrue = true;
            int i, listMin = listView.Items.Count - 1;
            for (i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected == booleanTrue)
                {
                    if (i < listMin)
                        listMin = i;
                    listView.Items.RemoveAt(i);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < listMin)
                    listView.Items[listView.Items.Count - 1].Selected = true;
                else
                    listView.Items[listMin].Selected = true;
                // Select gives the list focus, so the new selection is shown on the active
                // control.
                listView.Select();
            }
        }
        /// <summary>
        /// Builds "&lt;platform&gt; major.minor.revision.build", with the revision placed before
        /// the build. A readable name follows when the major/minor pair, and for some pairs the
        /// build, matches the table below; other versions get no name. Any platform other than the
        /// three listed is labelled "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string text;
            short sMinor, sMajor;
            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            switch (pid)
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
                default:
                    text = "WinCE";
                    break;
            }
            Version version = os.Version;
            short sBuild;
            int sRev;
            string[] astr;
            if (version != null)
            {
                // The other version parts are truncated to short without an overflow check; a
                // build above 32767 would print negative.
                sBuild = unchecked((short)version.Build);
                sMajor = unchecked((short)version.Major);
                sMinor = unchecked((short)version.Minor);
                // The revision shown comes from the OS version and is kept as int.
                sRev = version.Revision;
                astr = new string[] { text, " ", sMajor.ToString(), ".", sMinor.ToString(), ".", sRev.ToString(), ".", sBuild.ToString() };
                text = string.Concat(astr);
                // A name is added only for the listed combinations. For 5.1, 5.2 and 6.0 one exact
                // build must match, while 6.1 accepts any build from 7600 up.
                if (sMajor == 4)
                {
                    if (sMinor == 1)
                        text = string.Concat(text, " (WinNT)");
                    else
                    {
                        if (sMinor == 10)
                            text = string.Concat(text, " (Windows 98)");
                        else
                        {
                            if (sMinor == 90)
                                text = string.Concat(text, " (Windows Me)");
                        }
                    }
                }
                else
                {
                    if (sMajor == 5)
                    {
                        if (sMinor == 0)
                            text = string.Concat(text, " (Windows 2000)");
                        else
                        {
                            if (sMinor == 1)
                            {
                                if (sBuild == 2600)
                                    text = string.Concat(text, " (Windows XP)");
                            }
                            else if (sMinor == 2)
                            {
                                if (sBuild == 3790)
                                    text = string.Concat(text, " (Windows XP 64-bit)");
                            }
                        }
                    }
                    else
                    {
                        if (sMajor == 6)
                        {
                            if (sMinor == 0)
                            {
                                if (sBuild == 6000)
                                    text = string.Concat(text, " (Vista / Win2008Server)");
                            }
                            else if (sMinor == 1)
                            {
                                if (sBuild >= 7600)
                                    text = string.Concat(text, " (Windows 7 / Win2008Server R2)");
                            }
                            else if (sMinor == 2)
                                text = string.Concat(text, " (Windows 8 / Win2012Server)");
                            else if (sMinor == 3)
                                text = string.Concat(text, " (Windows 8.1 / Win2012Server R2)");
                        }
                        else
                        {
                            if (sMajor == 10)
                                text = string.Concat(text, " (Windows 10)");
                        }
                    }
                }
            }
            return text;
        }
        /// <summary>
        /// Returns the first address of this host that has four dotted parts, each under four
        /// characters and parsing as a short below 1000; otherwise it returns "". A GetHostName
        /// failure is logged through SaveErrorLogEntry and returns "". GetHostEntry is outside the
        /// try, so its exceptions reach the caller.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string text, text2;
            short i;
            string hostName = "";
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception e)
            {
                DateTime dt = DateTime.Now;
                SaveErrorLogEntry(dt, "Exception on System::Net::Dns::GetHostName()", e.Message);
                return "";
            }
            System.Net.IPHostEntry iPHostEntry = System.Net.Dns.GetHostEntry(hostName);
            for (i = 0; i < iPHostEntry.AddressList.Length; i++)
            {
                text = iPHostEntry.AddressList[i].ToString();
                // Meeting the loopback address ends the search with "", even if later entries
                // would qualify.
                if (text == "127.0.0.1")
                    return "";
                // Dots become spaces so that CountWords and GetWords can treat the parts as words.
                text2 = text.Replace(".", " ");
                if (CountWords(text2) == 4)
                {
                    string[] ipAddress = GetWords(text2);
                    if ((ipAddress[0].Length < 4) & (ipAddress[1].Length < 4) & (ipAddress[2].Length < 4) & (ipAddress[3].Length < 4))
                    {
                        try
                        {
                            // A part that does not parse as a short throws. The exception is
                            // caught, and the loop moves on to the next address.
                            if ((Convert.ToInt16(ipAddress[0]) < 1000) & (Convert.ToInt16(ipAddress[1]) < 1000) & (Convert.ToInt16(ipAddress[2]) < 1000) && (Convert.ToInt16(ipAddress[3]) < 1000))
                                return text;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Prepares text for use in SQL text: a null becomes "", apostrophes are replaced by an
        /// acute accent, and braces by parentheses. The result is then cut to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
                return "";
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);
            return text;
        }
        private string ProperSqlString(string text)
        {
            // 999999999 acts as no length limit.
            return ProperSqlString(text, 999999999);
        }
        /// <summary>
        /// Prices one agreement period. discount is a percentage turned into a factor, so 10
        /// becomes 0.9. Without a day count (billIntervallDays below 1), the period is
        /// billIntervall twelfths of price; otherwise it is billIntervallDays 366ths. Example:
        /// price 1200, amount 1, discount 10 and billIntervall 3 give 1 x 3 x 1200 x 0.9 / 12 =
        /// 270.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double ret;
            discount = (100 - discount) / 100;
            if (billIntervallDays < 1)
                ret = amount * billIntervall * price * discount / 12;
            else
                ret = amount * billIntervallDays * price * discount / 366;
            // Rounds to cents: Convert.ToInt64 rounds ret x 100 to the nearest whole number, with
            // halves going to even, before dividing back. CalculateVat and CalculateServicePrice
            // round the same way.
            return Convert.ToDouble(Convert.ToInt64(ret * 100)) / 100;
        }
        /// <summary>
        /// vat is a percentage. Price 100 at 25 gives 125, unrounded.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }
        /// <summary>
        /// Reverses CalculatePriceInclVat. 125 at 25 gives 100 / 125 x 125 = 100, unrounded.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }
        /// <summary>
        /// Gives the VAT amount on a price excluding VAT, rounded to cents. 80 at 25 gives 20.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }
        /// <summary>
        /// Example: price 19.99, amount 3 and discount 10 give 53.973, rounded to 53.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }
        /// <summary>
        /// Returns a new array that is increase slots longer. Old items are copied in order, and
        /// new slots are set to "". The input array is not changed, so callers must keep the
        /// returned one. The sibling methods below do the same for other element types, filling new
        /// slots with 0, false or the current time.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            string[] newArray;
            int i, size;
            size = oldArray.Length;
            newArray = new string[size + increase];
            for (i = 0; i < size; i++)
                newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = "";
            return newArray;
        }
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int[] newArray;
            int i, size;
            size = oldArray.Length;
            newArray = new int[size + increase];
            for (i = 0; i < size; i++)
                newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;
            return newArray;
        }
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            short[] newArray;
            int i, size;
            size = oldArray.Length;
            newArray = new short[size + increase];
            for (i = 0; i < size; i++)
                newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;
            return newArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            long[] newArray;
            int i, size;
            size = oldArray.Length;
            newArray = new long[size + increase];
            for (i = 0; i < size; i++)
                newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;
            return newArray;
        }
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            bool[] newArray;
            int i, size;
            size = oldArray.Length;
            newArray = new bool[size + increase];
            for (i = 0; i < size; i++)
                newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = false;
            return newArray;
        }
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime[] newArray;
            int i, size;
            size = oldArray.Length;
            newArray = new DateTime[size + increase];
            for (i = 0; i < size; i++)
                newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                // DateTime.Now is read separately for each new slot, so the filled values can
                // differ slightly from one another.
                DateTime dtNow = DateTime.Now;
                newArray[i] = dtNow;
            }
            return newArray;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] newArray;
            int i, size;
            size = oldArray.Length;
            newArray = new double[size + increase];
            for (i = 0; i < size; i++)
                newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;
            return newArray;
        }
        /// <summary>
        /// Finds the end of the agreement period in which a cancellation takes effect. An
        /// uncanceled agreement returns start plus length x 100 months. Otherwise the end moves
        /// from period to period (start plus length, then 2 x length, and so on, for at most 999
        /// steps) until it is not earlier than cancelDate plus cancelTime months. Example in
        /// months: length 12 and a cancellation at month 20 with 3 months' notice give 23; the end
        /// moves from 12 to 24 and stays there.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
                return agreementStart.AddMonths(length * 100);
            DateTime dtFrom = agreementStart.AddMonths(length);
            DateTime dtTo = cancelDate.AddMonths(cancelTime);
            short n;
            for (n = 0; n < 999; n++)
            {
                if (dtTo > dtFrom)
                    dtFrom = agreementStart.AddMonths(length * (n + 2));
            }
            return dtFrom;
        }
        /// <summary>
        /// Shows the no-permission message in the selected language, with strStandard_Message as
        /// the caption.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string text;

            if (selectedLanguage == "en")
                text = "The user has no permission.";
            else if (selectedLanguage == "no")
                text = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                text = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                text = "Käyttäjälle puuttuu lupa.";
            else
                text = "Användaren saknar behörighet.";
            MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Turns an internet or e-mail address into readable words. Text without a dot is returned
        /// unchanged. Dots become spaces, anything from the first '@' on is cut off, and only words
        /// longer than four characters with no ':', '/' or ',' are kept, joined by single spaces.
        /// Example: "billing.team.north" gives "billing north", since "team" has only four
        /// characters. If nothing is left, the original text is returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string text;
            string[] astrWords;
            short j;
            string testText = address;
            short i;
            if (address.Contains(".") == false)
                return address;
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
                return testText;
            astrWords = GetWords(address, " ");
            text = "";
            for (j = 0; j < astrWords.Length; j++)
            {
                if ((astrWords[j].Length > 4) & (astrWords[j].Contains(":") == false) & (astrWords[j].Contains("/") == false) & (astrWords[j].Contains(",") == false))
                {
                    if (text != "")
                        text = text + " ";
                    text = text + astrWords[j];
                }
            }
            if (text == "")
                return testText;
            return text;
        }
        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory: the date text, the internal
        /// description and the exception message, each written by BinaryWriter as a length-prefixed
        /// string. Up to maxSaveAttempts tries are made, with a wait of timeBetweenSaveLoad
        /// milliseconds after each failure. It returns true on the first success and false when
        /// every try fails.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            int i = 0;
            FileStream file = null;
            BinaryWriter writer;
            while (i < maxSaveAttempts)
            {
                try
                {
                    file = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writer = new BinaryWriter(file);
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    file.Close();
                    return true;
                }
                catch (Exception)
                {
                    // file is still null if the FileStream constructor threw. The exception that
                    // Close then raises is swallowed.
                    try
                    {
                        file.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                i++;
            }
            // This is the same guarded close after the last failed attempt. With maxSaveAttempts
            // at 0 or less, no attempt is made and false is returned.
            try
            {
                file.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Pairs with ProcessStop: this shows the wait cursor on the form, and ProcessStop restores
        /// the default cursor.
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
            bool booleanTrue = true;
            string dotOrComma = "";
            double ret;
            string test = Convert.ToString(1.2);
            if (test.Contains(",") == booleanTrue)
                dotOrComma = ",";
            if (test.Contains(".") == booleanTrue)
                dotOrComma = ".";
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", dotOrComma).Replace(".", dotOrComma));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", dotOrComma).Replace(".", dotOrComma));
            ret = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", dotOrComma).Replace(".", dotOrComma)) - dblVat - dblPriceExcl;
            // A nonzero difference is nudged 0.00001 away from zero; an exact zero stays 0.
            if (ret > 0)
                ret = ret + 0.00001;
            else if (ret < 0)
                ret = ret - 0.00001;
            return ret;
        }
        /// <summary>
        /// Checks that every byte is in an allowed set: letters, digits, '.', '!', '#' through the
        /// apostrophe, '*', '+', '-', '/', '=', '?', '^', '_', '`', '{', '|', '}', '~', and '@'
        /// only when email is true. Space, '"', '(', ')', ',', ':', ';', '&lt;', '&gt;', '[', '\'
        /// and ']' fail. Empty text passes.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool booleanTrue = true;
            byte[] Bytes = Encoding.ASCII.GetBytes(@string);
            byte characterNumeric;
            int i, size;
            size = Bytes.Length;
            for (i = 0; i < size; i++)
            {
                characterNumeric = Bytes[i];
                if (!((characterNumeric == 46) | ((characterNumeric > 64) & (characterNumeric < 91)) | ((characterNumeric > 96) & (characterNumeric < 123)) | ((characterNumeric > 47) & (characterNumeric < 58)) | (characterNumeric == 33) | ((characterNumeric > 34) & (characterNumeric < 40)) | (characterNumeric == 42) | (characterNumeric == 43) | (characterNumeric == 45) | (characterNumeric == 47) | (characterNumeric == 61) | (characterNumeric == 63) | ((characterNumeric == 64) & (email == booleanTrue)) | ((characterNumeric > 93) & (characterNumeric < 97)) | ((characterNumeric > 122) & (characterNumeric < 127)) | (characterNumeric == 140) | (characterNumeric == 142) | (characterNumeric == 156) | (characterNumeric == 158) | (characterNumeric == 159) | ((characterNumeric > 191))))
                {
                    return false;
                }
            }
            return true;
        }
        private bool CheckValidInternetCharacters(string @string)
        {
            // The one-argument form allows '@', as for an e-mail address.
            return CheckValidInternetCharacters(@string, true);
        }
        /// <summary>
        /// Sets the arrow step from the current value: below 20 it steps by 1, below 200 by 10,
        /// below 2000 by 100, below 20000 by 1000, and below 200000 by 10000. At 200000 or more,
        /// the increment is left as it was. Example: a value of 350 gets an increment of 100.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int limitIncValue = 20;
            int bigIncValue = 1;
            int limit1000IncValue = 200;     //20 * 10
            int big10IncValue = 10;
            int next1000Value = 2000; //200 * 10
            int big100Value = 100;
            int next10000Value = 20000;  //2000 * 10
            int big1000Value = 1000;
            int next100000Value = 200000; //20000 * 10
            int big10000Value = 10000;
            if (numericUpDown.Value < limitIncValue)
            {
                numericUpDown.Increment = bigIncValue;
            }
            else
            {
                if (numericUpDown.Value < limit1000IncValue)
                {
                    numericUpDown.Increment = big10IncValue;
                }
                else
                {
                    if (numericUpDown.Value < next1000Value)
                    {
                        numericUpDown.Increment = big100Value;
                    }
                    else
                    {
                        if (numericUpDown.Value < next10000Value)
                        {
                            numericUpDown.Increment = big1000Value;
                        }
                        else
                        {
                            if (numericUpDown.Value < next100000Value)
                            {
                                numericUpDown.Increment = big10000Value;
                            }
                        }
                    }
                }
            }
        }
        private void ValidateLabelChange(Label label)
        {
            // Marks a changed label with the colour held in the colorChangedText field.
            label.ForeColor = colorChangedText;
        }
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the calendar's title and text colours are set here.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        /// <summary>
        /// Trims the text and strips leading '0' characters, so "00120" gives "120" and "000" gives
        /// "". maxCount bounds the loop by the starting length, which is enough to remove every
        /// character.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int j;
            int maxCount = @string.Length;
            for (j = 0; j < maxCount; j++)
            {
                if ((@string.Length == 0) || (@string.Substring(0, 1) != "0"))
                    break;
                @string = @string.Substring(1, @string.Length - 1);
            }
            return @string;
        }
    }
}
