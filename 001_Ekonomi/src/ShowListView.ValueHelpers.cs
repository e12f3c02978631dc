/*
 * Gathers helper routines for the ShowListView form: keeping a window inside the desktop working
 * area, filtering typed text down to integers or decimals, a weighted modulus 11 check digit,
 * price, VAT and agreement sums rounded to two decimals, and growing typed arrays by copying. Most
 * helpers take all they need through parameters. Shared state comes from form members such as
 * selectedLanguage, autoScaleRatioX, autoScaleRatioY, colorChangedText, binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad. Many failures are swallowed by empty catch blocks that
 * fall back to 0, "" or false. SaveErrorLogEntry appends to an error log on disk and is called by
 * GetInformationIpAddress when the host name lookup fails.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ShowListView : Form
    {
        #region Check Form Values
        /// <summary>
        /// Adjusts the form in place so it sits inside the desktop. Usable width is the sum of
        /// every screen's working-area width, so screens are treated as placed side by side. Usable
        /// height is the primary screen's working-area height, or 700 if no screen reports itself
        /// primary. Position is corrected first, then size, and last the minimum size is scaled.
        /// ratioX and ratioY set what share of the extra auto-scale factor the minimum width and
        /// height receive.
        /// </summary>
        void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            string strMessage;
            int intAllScreenWidth = 0;
            int intAllScreenHeight = 700;

            Screen[] arrScreens = Screen.AllScreens;
            for (int intT1 = 0; intT1 < arrScreens.Length; intT1++)
            {
                Screen screen = arrScreens[intT1];
                if (screen.Primary == true)
                {
                    intAllScreenHeight = screen.WorkingArea.Height;
                }
                intAllScreenWidth = screen.WorkingArea.Width + intAllScreenWidth;
            }

            // The 3-pixel margin means a corner within 3 pixels of the right or bottom limit also
            // counts as outside. Answering No returns at once, so none of the later clamping or
            // minimum-size scaling runs. Yes moves the form to (3, 3) and carries on.
            if (form.Location.X + 3 > intAllScreenWidth || form.Location.Y + 3 > intAllScreenHeight)
            {
                // Any language code other than the four tested falls through to the last branch.
                if (selectedLanguage == "en")
                {
                    strMessage = "The program is located outside the desktop's " +
                        "workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Programmet ligger utenfor skrivebordets " +
                        "arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Programmet er placeret uden for skrivebordets " +
                        "arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }

            // Pulls the form left so its right edge meets the usable width, but never past x = 3.
            // Example: usable width 1920 and a form 800 wide at x 1500 gives a new x of 1120.
            if (form.Width + form.Location.X > intAllScreenWidth)
            {
                int intT2 = intAllScreenWidth - form.Width;
                if (intT2 < 3) { intT2 = 3; }
                form.Location = new Point(intT2, form.Location.Y);
            }

            // Same rule vertically against the primary screen's height. A form taller than that
            // area lands at y = 3 and is shrunk below.
            if (form.Height + form.Location.Y > intAllScreenHeight)
            {
                int intT2 = intAllScreenHeight - form.Height;
                if (intT2 < 3) { intT2 = 3; }
                form.Location = new Point(form.Location.X, intT2);
            }

            // Compares with the virtual screen's origin, which is negative when a monitor sits
            // left of or above the primary. A form beyond it is moved back to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) { form.Location = new Point(3, form.Location.Y); }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) { form.Location = new Point(form.Location.X, 3); }

            // Shrinks the form to 6 pixels under the usable width, but not below
            // MinimumSize.Width. A form whose minimum is wider than the desktop therefore stays
            // oversized.
            if (form.Width > intAllScreenWidth)
            {
                int intT2 = intAllScreenWidth - 6;
                if (intT2 < form.MinimumSize.Width) { intT2 = form.MinimumSize.Width; }
                form.Size = new Size(new Point(intT2, form.Height));
            }

            if (form.Height > intAllScreenHeight)
            {
                int intT2 = intAllScreenHeight - 6;
                if (intT2 < form.MinimumSize.Height) { intT2 = form.MinimumSize.Height; }
                form.Size = new Size(new Point(form.Width, intT2));
            }
            
            // Only enlarges: ratios of 1 or less leave MinimumSize alone. A form whose minimum
            // equals its maximum in both directions is fixed-size and skipped.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Applies a share of the extra scale. Example: autoScaleRatioX 1.5 with ratioX
                    // 0.25 gives 1 + 0.5 × 0.25 = 1.125, so a minimum width of 400 becomes 450.
                    double doubT1 = (autoScaleRatioX - 1) * ratioX + 1;
                    double doubT2 = (autoScaleRatioY - 1) * ratioY + 1;

                    int intT1 = form.MinimumSize.Width;
                    int intT2 = form.MinimumSize.Height;

                    // A direction whose minimum equals its maximum keeps its old minimum. The
                    // scaled value is capped at the maximum only when that maximum is positive,
                    // because a WinForms MaximumSize of 0 means no limit.
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        intT1 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * doubT1);
                        if (intT1 > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                intT1 = form.MaximumSize.Width;
                            }
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intT2 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * doubT2);
                        if (intT2 > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                intT2 = form.MaximumSize.Height;
                            }
                        }
                    }

                    // Only MinimumSize is set here. WinForms grows the form itself if its current
                    // size is now below the new minimum.
                    form.MinimumSize = new Size(intT1, intT2);
                }
            }
        }

        /// <summary>
        /// Default share: the minimum width gets a quarter of the extra scale factor and the
        /// minimum height half.
        /// </summary>
        void CheckFormValues(Form form) { CheckFormValues(form, 0.25, 0.5); }
        #endregion

        #region Other Methods
        /// <summary>
        /// Computes a modulus 11 check digit. Digits are weighted from the rightmost one. Without
        /// multipliers the weights run 2 to 7 and repeat. With multipliers, the first character
        /// weights the rightmost digit, the second the next, and so on. The result is 11 minus the
        /// remainder of the weighted sum, "0" for a zero remainder, and charX when it would be 10.
        /// Example: "1234" gives 4×2 + 3×3 + 2×4 + 1×5 = 30, remainder 8, check digit "3".
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            
            // Tested after filtering, so input with no digits yields an empty string.
            if (string.IsNullOrEmpty(number)) { return ""; }

            if (multipliers.Length > 0)
            {
                // Doubles the multiplier string until it is at least as long as the number, so
                // every digit position has a weight. The pattern then restarts from its first
                // character.
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers += multipliers;
                }
            }

            int[] numbers = new int[number.Length];
            for (int i = 0; i < numbers.Length; i++) { numbers[i] = 0; }
            short s = 0;
            while (s < number.Length)
            {
                // Stores the digits reversed: numbers[0] is the rightmost digit and pairs with the
                // first weight.
                numbers[s] = Convert.ToInt32(number.Substring(number.Length - s - 1, 1));
                s++;
            }

            short s1 = 2;

            int intTotal = 0;

            if (multipliers == "")
            {
                for (short s2 = 0; s2 < numbers.Length; s2++)
                {
                    intTotal = numbers[s2] * s1 + intTotal;

                    s1++;
                    if (s1 > 7) { s1 = 2; }
                }
            }
            else
            {
                for (short s2 = 0; s2 < numbers.Length; s2++)
                {
                    intTotal = Convert.ToInt32(multipliers.Substring(s2, 1)) * numbers[s2] + intTotal;
                }
            }

            // Finds the remainder through floating point, as the fractional part of total/11. The
            // tolerance test recognises a zero remainder despite rounding error.
            double doubRest = Convert.ToDouble(intTotal) / 11.0;
            double doubConvert = doubRest - Convert.ToDouble(intTotal / 11);

            if (doubConvert < 0.001 && doubConvert > -0.001) { return "0"; }

            doubConvert = 11.0 - doubConvert * 11.0;

            // Convert.ToInt16 rounds to the nearest integer, absorbing float error such as
            // 2.9999999 before the comparison.
            if (Convert.ToInt16(doubConvert) == 10) { return charX; }

            return Convert.ToInt16(doubConvert).ToString();
        }

        string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }

        string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only the digits, plus a leading minus when allowNegative is set or min is
        /// negative. The minus counts only as the first character after trimming. When a bound is
        /// given (max &gt; 0 or min &lt; 0) the result is clamped to [min, max]. Text with no
        /// digits then parses as 0, so "abc" gives "0". Without bounds it gives "".
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool negativeAllowed = min < 0 || allowNegative;
            @string = @string.Trim();
            string strOneChar = "";
            string strReturn = "";
            short s3 = 0; while (s3 < @string.Length)
            {
                strOneChar = @string.Substring(s3, 1);
                if (strOneChar == "0" || strOneChar == "1" || strOneChar == "2" || strOneChar == "3" || strOneChar == "4" || strOneChar == "5" || strOneChar == "6" || strOneChar == "7" || strOneChar == "8" || strOneChar == "9" || strOneChar == "-" && negativeAllowed == true && s3 == 0) { strReturn = strReturn + strOneChar; }
                s3 += 1;
            }
            if (max > 0 || min < 0)
            {
                long longTemp = 0;
                // A failed conversion, such as an empty result or a lone "-", leaves 0, which is
                // then clamped. With min 5 and max 10, "abc" returns "5".
                try { longTemp = Convert.ToInt64(strReturn); } catch (Exception ex) { }
                if (longTemp > max) { longTemp = max; } else if (longTemp < min) { longTemp = min; }
                strReturn = longTemp.ToString();
            }
            return strReturn;
        }

        /// <summary>
        /// With allowNegative the range is symmetric, [-max, max]; otherwise it is [0, max]. A max
        /// of 0 with allowNegative also gives min 0, so nothing is clamped and the text is only
        /// filtered. The two shorter overloads rely on that.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true) { return GetIntFromString(@string, true, max, -max); } else { return GetIntFromString(@string, allowNegative, max, 0); }
        }

        string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a minus only as the first character when allowNegative is set, and only
        /// the first '.' or ','. Later separators are dropped. With max 0 the filtered text is
        /// returned with its separator unchanged. Otherwise the text is parsed, clamped to [-max,
        /// max] or [0, max], and returned formatted for the current culture. Example with a comma
        /// culture and max 1000: "1.234,5" filters to "1.2345", becomes "1,2345" and returns
        /// "1,2345".
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string strOneChar = "";
            string strReturn = "";
            double doubTemp;
            short s3;
            string strChecker;
            bool commaIsIn = false;
            for (s3 = 0; s3 < @string.Length; s3++)
            {
                strOneChar = @string.Substring(s3, 1);
                if (!(strOneChar == "0") && !(strOneChar == "1") && !(strOneChar == "2") && !(strOneChar == "3") && !(strOneChar == "4") && !(strOneChar == "5") && !(strOneChar == "6") && !(strOneChar == "7") && !(strOneChar == "8") && !(strOneChar == "9"))
                {
                    if (!(strOneChar == "-") || allowNegative != true || s3 != 0) { if ((!(strOneChar == ",") && !(strOneChar == ".")) || commaIsIn) { continue; } strReturn = strReturn + strOneChar; commaIsIn = true; continue; }
                }
                strReturn = strReturn + strOneChar;
            }
            if (max == 0.0) { return strReturn; }
            double doubT1 = 12.34;
            strChecker = doubT1.ToString();
            if (strChecker.Contains(",")) { strReturn = strReturn.Replace(".", ","); } else if (strChecker.Contains(".")) { strReturn = strReturn.Replace(",", "."); }
            doubTemp = 0.0;
            // Unparseable text such as "" or "-" leaves 0, which then passes through the clamps.
            try { doubTemp = Convert.ToDouble(strReturn); } catch (Exception ex) { }
            if (doubTemp > max) { doubTemp = max; }
            if (allowNegative == true)
            {
                double doubT2 = -max;
                if (doubTemp < doubT2) { doubTemp = doubT2; }
            }
            else { if (allowNegative == false && doubTemp < 0.0) { doubTemp = 0.0; } }
            doubT1 = doubTemp;
            return doubT1.ToString();
        }

        /// <summary>
        /// Text under 12 characters must convert to a positive Int64, so "0", negatives and
        /// non-numbers give false. Longer text is checked in 10-character slices that each must
        /// convert to Int64, with no positivity test.
        /// </summary>
        bool CheckIntString(string @string)
        {
            bool boolReturn = false;
            if (@string.Length < 12)
            {
                try { if (Convert.ToInt64(@string) > 0) { boolReturn = true; } else { boolReturn = false; } return boolReturn; } catch (Exception ex) { return false; }
            }
            // The slice count is length/10 + 1. Appending zeros keeps the last slice inside the
            // string. Example: 25 characters give 3 slices, the last being characters 20 to 24
            // plus five padding zeros.
            short s1 = Convert.ToInt16(@string.Length / 10 + 1);
            @string = @string + "000000000000000000000";
            boolReturn = true;
            for (short s2 = 0; s2 < s1; s2++)
            {
                string strChecker = @string.Substring(s2 * 10, 10);
                try { Convert.ToInt64(strChecker); } catch (Exception ex) { boolReturn = false; break; }
            }
            return boolReturn;
        }
        #endregion

        #region Listview Methods
        /// <summary>
        /// Walks from the end so each removal shifts no index still to be visited. intCount ends as
        /// the lowest removed index. The item now at that index, the one that followed the first
        /// removed item, is then selected, or the last item if removal reached the end. Example:
        /// five items with 1 and 3 selected leave three items, and index 1 is selected. With
        /// nothing selected, the last item becomes selected.
        /// </summary>
        void RemoveSelectedItems(ListView listView)
        {
            int intT1;

            int intCount = listView.Items.Count - 1;
            for (intT1 = listView.Items.Count - 1; intT1 > -1; intT1--)
            {
                if (listView.Items[intT1].Selected == true)
                {
                    int intT2;
                    if (intT1 >= intCount) { intT2 = intCount; } else { intT2 = intT1; }
                    intCount = intT2;
                    listView.Items.RemoveAt(intT1);
                }
            }
            if (listView.Items.Count < 1) { return; }

            if (listView.Items.Count - 1 < intCount) { listView.Items[listView.Items.Count - 1].Selected = true; } else { listView.Items[intCount].Selected = true; }
            // Moves focus to the ListView so the new selection is active.
            listView.Select();
        }
        #endregion

        #region Internet Access Methods
        /// <summary>
        /// Builds text from the platform name, then major.minor.revision.build with revision before
        /// build, then a Windows name chosen from major, minor and sometimes build. Example: major
        /// 6, minor 1, revision 0, build 7600 give "Win32NT 6.1.0.7600 (Windows 7 / Win2008Server
        /// R2)".
        /// </summary>
        string GetInformationOsVersion()
        {
            string strReturn;

            PlatformID pltId = Environment.OSVersion.Platform;
            // Every PlatformID other than the three Win32 values, Unix included, is reported as
            // "WinCE".
            if (pltId == PlatformID.Win32NT) { strReturn = "Win32NT"; } else if (pltId == PlatformID.Win32S) { strReturn = "Win32S"; } else if (pltId == PlatformID.Win32Windows) { strReturn = "Win32Windows"; } else { strReturn = "WinCE"; }

            Version versionOpSys = Environment.OSVersion.Version;
            if (versionOpSys == null) { return strReturn; }
            int intBuild = versionOpSys.Build;
            int intMajor = versionOpSys.Major;
            int intMinor = versionOpSys.Minor;
            // The revision comes from the OS version.
            int intRevision = versionOpSys.Revision;

            strReturn = strReturn + " " + intMajor + "." + intMinor + "." + intRevision + "." + intBuild;

            // Some combinations are named only for set builds: 5.1 only with build 2600 and 6.0
            // only with 6000. Other builds and unlisted majors get no suffix.
            if (intMajor == 4)
            {
                if (intMinor == 1) { strReturn = strReturn + " (WinNT)"; } else if (intMinor == 10) { strReturn = strReturn + " (Windows 98)"; } else if (intMinor == 90) { strReturn = strReturn + " (Windows Me)"; }
            }
            else if (intMajor == 5)
            {
                if (intMinor == 0) { strReturn = strReturn + " (Windows 2000)"; } else if (intMinor == 1) { if (intBuild == 2600) { strReturn = strReturn + " (Windows XP)"; } } else if (intMinor == 2) { if (intBuild == 3790) { strReturn = strReturn + " (Windows XP 64-bit)"; } }
            }
            else if (intMajor == 6)
            {
                if (intMinor == 0) { if (intBuild == 6000) { strReturn = strReturn + " (Vista / Win2008Server)"; } } else if (intMinor == 1) { if (intBuild >= 7600) { strReturn = strReturn + " (Windows 7 / Win2008Server R2)"; } } else if (intMinor == 2) { strReturn = strReturn + " (Windows 8 / Win2012Server)"; } else if (intMinor == 3) { strReturn = strReturn + " (Windows 8.1 / Win2012Server R2)"; }
            }
            else if (intMajor == 10) { strReturn = strReturn + " (Windows 10)"; }

            return strReturn;
        }

        /// <summary>
        /// Returns the first address of the local host entry that splits into four short numeric
        /// parts, or "". A failing GetHostName is logged through SaveErrorLogEntry and yields "".
        /// GetHostEntry sits outside any try, so its exceptions reach the caller.
        /// </summary>
        string GetInformationIpAddress()
        {
            string[] strWords;
            string strIpAddress;
            short s1;

            string strHostName = "";

            try { strHostName = System.Net.Dns.GetHostName(); } catch (Exception ex) { SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message); return ""; }
            System.Net.IPHostEntry iPHostEntry = System.Net.Dns.GetHostEntry(strHostName);

            for (s1 = 0; s1 < iPHostEntry.AddressList.Length; s1++)
            {
                strIpAddress = iPHostEntry.AddressList[s1].ToString();
                // The loopback address ends the whole search, so entries listed after it are never
                // examined.
                if (strIpAddress == "127.0.0.1") { break; }
                string strT1 = strIpAddress.Replace(".", " ");
                if (CountWords(strT1) == 4)
                {
                    strWords = new string[4];
                    strWords = GetWords(strT1);
                    // Each part must be at most three characters and convert to Int16. A
                    // conversion error only skips this entry, and the search goes on.
                    if (strWords[0].Length < 4 && strWords[1].Length < 4 && strWords[2].Length < 4 && strWords[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(strWords[0]) < 1000 && Convert.ToInt16(strWords[1]) < 1000 && Convert.ToInt16(strWords[2]) < 1000 && Convert.ToInt16(strWords[3]) < 1000) { return strIpAddress; }
                        }
                        catch (Exception ex)
                        { }
                    }
                }
            }
            return "";
        }
        #endregion

        #region Sql Methods
        /// <summary>
        /// Replaces apostrophes with an acute accent and curly braces with parentheses, then cuts
        /// the text to maxLength characters. Null gives "". Example: "it's {ok}" with maxLength 6
        /// becomes "it´s (".
        /// </summary>
        string ProperSqlString(string text, int maxLength)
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

        string ProperSqlString(string text)
        {
            // With this limit, only text longer than 999999999 characters is cut.
            return ProperSqlString(text, 999999999);
        }
        #endregion

        #region Money Calculation Methods
        /// <summary>
        /// discount is a percentage. When billIntervallDays is below 1, price is divided by 12 and
        /// multiplied by billIntervall. Otherwise it is divided by 366 and multiplied by the day
        /// count. Example: price 1200, amount 2, discount 10 and 30 days give 2 × 30 × 1200 × 0.9 /
        /// 366 = 177.049…, returned as 177.05. With 0 days and an interval of 3 the result is 540.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100.0 - discount) / 100.0;
            double doubReturn;
            if (billIntervallDays < 1) { doubReturn = amount * billIntervall * price * discount / 12.0; } else { doubReturn = amount * billIntervallDays * price * discount / 366.0; }
            // Rounds to two decimals through Convert.ToInt64, which rounds to the nearest integer
            // with ties to even.
            return Convert.ToDouble(Convert.ToInt64(doubReturn * 100.0)) / 100.0;
        }

        /// <summary>
        /// Example: 100 at 25 percent gives 125. Not rounded, unlike CalculateVat.
        /// </summary>
        double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100.0) * price / 100.0;
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at 25 percent gives 100, also unrounded.
        /// </summary>
        double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        /// <summary>
        /// VAT amount on a price excluding VAT, rounded to two decimals: 80 at 25 percent gives 20.
        /// </summary>
        double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
        }

        /// <summary>
        /// Example: price 19.99, amount 3 and discount 15 give 50.9745, rounded to 50.97.
        /// </summary>
        double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }
        #endregion

        #region Array Methods
        /// <summary>
        /// Returns a new array longer by increase, with the old elements copied and the new slots
        /// set to "". The old array is left as it was, so callers must keep the returned one.
        /// increase must not be negative, or the copy loop runs past the end of the shorter new
        /// array.
        /// </summary>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            string[] returnArray = new string[oldArray.Length + increase];
            for (int intT1 = 0; intT1 < oldArray.Length; intT1++) { returnArray[intT1] = oldArray[intT1]; }
            for (int intT1 = oldArray.Length; intT1 < returnArray.Length; intT1++) { returnArray[intT1] = ""; }

            return returnArray;
        }

        /// <summary>
        /// Same pattern as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int[] returnArray = new int[oldArray.Length + increase];
            for (int intT1 = 0; intT1 < oldArray.Length; intT1++) { returnArray[intT1] = oldArray[intT1]; }
            for (int intT1 = oldArray.Length; intT1 < returnArray.Length; intT1++) { returnArray[intT1] = 0; }

            return returnArray;
        }

        short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            short[] returnArray = new short[oldArray.Length + increase];
            for (int intT1 = 0; intT1 < oldArray.Length; intT1++) { returnArray[intT1] = oldArray[intT1]; }
            for (int intT1 = oldArray.Length; intT1 < returnArray.Length; intT1++) { returnArray[intT1] = 0; }

            return returnArray;
        }

        long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            long[] returnArray = new long[oldArray.Length + increase];
            for (int intT1 = 0; intT1 < oldArray.Length; intT1++) { returnArray[intT1] = oldArray[intT1]; }
            for (int intT1 = oldArray.Length; intT1 < returnArray.Length; intT1++) { returnArray[intT1] = 0; }

            return returnArray;
        }

        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            bool[] returnArray = new bool[oldArray.Length + increase];
            for (int intT1 = 0; intT1 < oldArray.Length; intT1++) { returnArray[intT1] = oldArray[intT1]; }
            for (int intT1 = oldArray.Length; intT1 < returnArray.Length; intT1++) { returnArray[intT1] = false; }

            return returnArray;
        }

        /// <summary>
        /// New slots get DateTime.Now, read again for each slot, so their values can differ
        /// slightly.
        /// </summary>
        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime[] returnArray = new DateTime[oldArray.Length + increase];
            for (int intT1 = 0; intT1 < oldArray.Length; intT1++) { returnArray[intT1] = oldArray[intT1]; }
            for (int intT1 = oldArray.Length; intT1 < returnArray.Length; intT1++) { returnArray[intT1] = DateTime.Now; }

            return returnArray;
        }

        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] returnArray = new double[oldArray.Length + increase];
            for (int intT1 = 0; intT1 < oldArray.Length; intT1++) { returnArray[intT1] = oldArray[intT1]; }
            for (int intT1 = oldArray.Length; intT1 < returnArray.Length; intT1++) { returnArray[intT1] = 0; }

            return returnArray;
        }
        #endregion

        #region Date Methods
        /// <summary>
        /// When not canceled, the end is agreementStart plus 100 times length months. When
        /// canceled, the end is the first period boundary, counted in steps of length months from
        /// agreementStart, that is not earlier than cancelDate plus cancelTime months. Example:
        /// length 12 and a notice reaching 30 months after start move the end from 12 to 24 to 36
        /// months. The loop allows at most 999 extensions.
        /// </summary>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled) { return agreementStart.AddMonths(length * 100); }

            DateTime dateReturn = agreementStart.AddMonths(length);
            DateTime dateValid = cancelDate.AddMonths(cancelTime);
            for (short s1 = 0; s1 < 999; s1++)
            {
                if (dateValid > dateReturn) { dateReturn = agreementStart.AddMonths(length * (s1 + 2)); }
            }
            return dateReturn;
        }
        #endregion

        #region Access Methods
        /// <summary>
        /// Shows an information box in selectedLanguage, with codes other than the four tested
        /// using the last text. Unlike the prompt in CheckFormValues, it has no owner window and
        /// takes strStandard_Message as its title.
        /// </summary>
        void NoUserAccessMessage()
        {
            string strMessage;

            if (selectedLanguage == "en")
            {
                strMessage = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                strMessage = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                strMessage = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessage = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                strMessage = "Användaren saknar behörighet.";
            }

            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region Internet String Methods
        /// <summary>
        /// Reduces an address to its readable words. Dots become spaces, everything from the first
        /// "@" is dropped, and only words over four characters without ':', '/' or ',' are kept,
        /// joined by spaces. Text without a dot, or text that leaves nothing, comes back unchanged.
        /// Example: "ab.longword.cd:80/x" gives "longword", and "alpha.bravo@qq" gives "alpha
        /// bravo".
        /// </summary>
        string GetStringFromInternetAddress(string address)
        {
            string strReturn;

            string addressOrignal = address;

            if (!address.Contains(".")) { return address; }

            address = address.Replace(".", " ");

            short s1 = 0; while (s1 < address.Length) { string strT1 = address.Substring(s1, 1); if (strT1 == "@") { address = address.Substring(0, s1); break; } s1++; }

            if (string.IsNullOrEmpty(address.Trim())) { return addressOrignal; }

            string[] strWords = GetWords(address, " ");

            strReturn = "";
            for (short s = 0; s < strWords.Length; s++)
            {
                if (strWords[s].Length > 4)
                {
                    if (!strWords[s].Contains(":") && !strWords[s].Contains("/") && !strWords[s].Contains(","))
                    {
                        if (strReturn != "") { strReturn = strReturn + " "; }
                        strReturn = strReturn + strWords[s];
                    }
                }
            }

            if (strReturn == "") { return addressOrignal; }
            return strReturn;
        }
        #endregion

        #region Save Methods
        /// <summary>
        /// Appends the time, the internal message and the exception message as three
        /// length-prefixed BinaryWriter strings to ErrorLog.bin in binDirectory. On any error it
        /// closes the stream, waits timeBetweenSaveLoad and retries, up to maxSaveAttempts times.
        /// true means one attempt succeeded. The time is written with DateTime.ToString, so its
        /// format follows the current culture.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileStream = null;
            for (int intT1 = 0; intT1 < maxSaveAttempts; intT1++)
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
                catch (Exception ex)
                {
                    // fileStream can still be null here when the constructor failed on the first
                    // attempt. Any error from Close is ignored.
                    try { fileStream.Close(); } catch (Exception ex1) { }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            try { fileStream.Close(); } catch (Exception ex) { }

            return false;
        }
        #endregion

        #region Cursor Methods
        /// <summary>
        /// Only swaps the form's cursor. The wait cursor stays until ProcessStop is called.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Returns the included price minus the VAT and the excluded price, each passed through
        /// ConvertToPrice first, the included one with its third argument true. Before parsing,
        /// both '.' and ',' are replaced with the decimal separator the current culture prints for
        /// 1.2. A non-zero gap is pushed 0.00001 further from zero.
        /// </summary>
        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            double doubRoundOffTest;

            string strCharDecimal = "";
            string strT1 = System.Convert.ToString(1.2);
            if (strT1.Contains(",") == true) { strCharDecimal = ","; }
            if (strT1.Contains(".") == true) { strCharDecimal = "."; }

            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strCharDecimal).Replace(".", strCharDecimal));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strCharDecimal).Replace(".", strCharDecimal));
            doubRoundOffTest = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strCharDecimal).Replace(".", strCharDecimal));
            doubRoundOffTest = doubRoundOffTest - dblVat - dblPriceExcl;

            if (doubRoundOffTest > 0) { doubRoundOffTest = doubRoundOffTest + 0.00001; }
            else if (doubRoundOffTest < 0) { doubRoundOffTest = doubRoundOffTest - 0.00001; }

            return doubRoundOffTest;
        }

        /// <summary>
        /// Converts the text to ASCII bytes and accepts it only if every byte is allowed. An empty
        /// string passes. Allowed values are 33, 35–39, 42, 43, 45–57, 61, 63, 65–90, 94–126, 140,
        /// 142, 156, 158, 159 and 192 upward, plus 64 only when email is true. The first other byte
        /// returns false.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte byteChar;

            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            for (int intT1 = 0; intT1 < bytes.Length; intT1++)
            {
                byteChar = bytes[intT1];
                if (byteChar != 46 && (byteChar <= 64 || byteChar >= 91) && (byteChar <= 96 || byteChar >= 123) && (byteChar <= 47 || byteChar >= 58) && byteChar != 33)
                {
                    if (byteChar <= 34 || byteChar >= 40)
                    {
                        switch (byteChar)
                        {
                            case 42:
                            case 43:
                            case 45:
                            case 47:
                            case 61:
                            case 63:
                                break;
                            default:
                                if (byteChar == 64)
                                {
                                    if (email != true) { return false; }
                                }
                                else if ((byteChar < 94 || byteChar > 96) && (byteChar < 123 || byteChar > 126))
                                {
                                    switch (byteChar)
                                    {
                                        case 140:
                                        case 142:
                                        case 156:
                                        case 158:
                                        case 159:
                                            break;
                                        default:
                                            if (byteChar < 192) { return false; }
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Defaults email to true, so the value 64 is accepted.
        /// </summary>
        bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Picks the step from the current value: below 20 it steps by 1, below 200 by 10, and so
        /// on up to 10000 below 200000. From 200000 up, the increment is left as it was. Example: a
        /// value of 150 gives a step of 10.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            const int intLessThan01 = 20;
            const int intIs01 = 1;
            const int intLessThan02 = 200;
            const int intIs02 = 10;
            const int intLessThan03 = 2000;
            const int intIs03 = 100;
            const int intLessThan04 = 20000;
            const int intIs04 = 1000;
            const int intLessThan05 = 200000;
            const int intIs05 = 10000;

            if (numericUpDown.Value < intLessThan01) { numericUpDown.Increment = intIs01; }
            else if (numericUpDown.Value < intLessThan02) { numericUpDown.Increment = intIs02; }
            else if (numericUpDown.Value < intLessThan03) { numericUpDown.Increment = intIs03; }
            else if (numericUpDown.Value < intLessThan04) { numericUpDown.Increment = intIs04; }
            else if (numericUpDown.Value < intLessThan05) { numericUpDown.Increment = intIs05; }
        }

        /// <summary>
        /// Flags the label as edited by painting its text with colorChangedText.
        /// </summary>
        void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Only the drop-down calendar colours change. The date text shown in the closed picker
        /// keeps its colour.
        /// </summary>
        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text, then drops leading zeros one at a time: "0012" gives "12" and "000"
        /// gives "". Inner zeros stay, so "0102" gives "102". The loop is bounded by the trimmed
        /// length.
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int intLengthOrignal = @string.Length;
            for (int intT1 = 0; intT1 < intLengthOrignal; intT1++)
            {
                if (@string.Length <= 0 || @string.Substring(0, 1) != "0") { break; }
                @string = @string.Substring(1, @string.Length - 1);
            }
            return @string;
        }
    }
}
