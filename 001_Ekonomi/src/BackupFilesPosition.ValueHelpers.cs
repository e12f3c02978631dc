/*
 * Helper methods for this form. They keep a form inside the desktop and scale up its MinimumSize,
 * clean numeric text typed by users, and compute modulus-11 check characters. They also do price,
 * VAT and discount arithmetic rounded to cents, grow arrays, find agreement end dates, show
 * localized messages and report the OS version and IPv4 address. Each method stands mostly on its
 * own. They read shared class fields such as selectedLanguage, autoScaleRatioX/Y, binDirectory,
 * maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. Short overloads pass default
 * arguments to the full versions, and GetInformationIpAddress writes its failures through
 * SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;



namespace Ekonomi
{
	public partial class BackupFilesPosition : Form
	{
        /// <summary>
        /// Keeps a form on the desktop, then enlarges its MinimumSize for scaled displays. The
        /// steps run in a fixed order: the off-screen prompt, the right and bottom clamps, the left
        /// and top reset, the shrink to fit, then the MinimumSize scaling. Answering No to the
        /// prompt returns at once and skips every later step, including the scaling. ratioX and
        /// ratioY set how much of the scale factor is applied.
        /// </summary>
        void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool primaryScreen = true;

            int screenWidth = 0;
            // The desktop is treated as one strip. Its width is the sum of every screen's
            // working-area width, and its height comes only from the primary screen. The 700 stays
            // in use when no screen reports Primary.
            int screenHeight = 700;

            System.Windows.Forms.Screen[] screen = System.Windows.Forms.Screen.AllScreens;
            for (int i = 0; i < screen.Length; i++)
            {
                if (screen[i].Primary == primaryScreen)
                {
                    Screen screenTmp = screen[i];
                    screenHeight = screenTmp.WorkingArea.Height;
                }

                Screen screenTmp2 = screen[i];
                // Each screen adds its width wherever it is placed, so screens stacked vertically
                // still widen the strip.
                screenWidth = screenWidth + screenTmp2.WorkingArea.Width;
            }

            // A corner within 3 pixels of the right or bottom limit also counts as outside. For
            // example, with a strip width of 1920 and X at 1918, the test 1920 < 1921 is true and
            // the prompt is shown.
            if (screenWidth < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
            {
                string strMess;

                if (selectedLanguage == "en") strMess = "The program is located outside the desktop\'s workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no") strMess = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de") strMess = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi") strMess = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else strMess = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

                // No leaves the form where it is and returns. Yes moves it to (3, 3) and lets the
                // remaining steps run.
                if (MessageBox.Show(this, strMess, GetMessageTitle(strMess), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                
                form.Location = new Point(3, 3);
            }

            // Pulls the right edge back inside the strip. Example: strip width 1920 and a form 800
            // wide at X 1500 gives 2300 > 1920, so newX is 1120. A form wider than the strip gives
            // a negative newX, which is raised to 3, and the width step below then shrinks it.
            if (form.Width + form.Location.X > screenWidth)
            {
                int newX;

                newX = screenWidth - form.Width;
                if (newX < 3)
                    newX = 3;

                form.Location = new Point(newX, form.Location.Y);
            }

            // Same clamp for the bottom edge. Example: working height 1040 and a form 600 high at
            // Y 700 gives newY 440.
            if (form.Height + form.Location.Y > screenHeight)
            {
                int newY;

                newY = screenHeight - form.Height;
                if (newY < 3)
                    newY = 3;

                form.Location = new Point(form.Location.X, newY);
            }

            // A position left of or above all screens is reset to 3 so the title
            // bar can be reached.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) form.Location = new Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) form.Location = new Point(form.Location.X, 3);

            // Runs after the position steps, which have already moved an over-wide form to X = 3,
            // so after the shrink the form fits inside the strip.
            if (form.Width > screenWidth)
            {
                int tmpWidth;

                tmpWidth = screenWidth - 6;
                if (tmpWidth < form.MinimumSize.Width) tmpWidth = form.MinimumSize.Width;
                // It leaves a 3-pixel margin on each side, but never goes below the form's
                // MinimumSize.
                form.Size = new Size(new Point(tmpWidth, form.Height));
            }

            // Example: a working height of 1040 shrinks a taller form to 1034, unless
            // MinimumSize.Height is larger.
            if (form.Height > screenHeight)
            {
                int tmpHeight;

                tmpHeight = screenHeight - 6;
                if (tmpHeight < form.MinimumSize.Height) tmpHeight = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, tmpHeight));
            }

            // Scaling only ever grows MinimumSize, because it runs only when a ratio is above 1.
            // Forms whose MinimumSize equals MaximumSize in both dimensions are left alone.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            { 
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double newRatioX, newRatioY;

                    // Only part of the growth above 1 is applied. autoScaleRatioX 1.5 with ratioX
                    // 0.25 gives 1.125, so a minimum width of 400 becomes 450. The same ratio with
                    // ratioY 0.5 gives 1.25.
                    newRatioX = ((autoScaleRatioX - 1) * ratioX) + 1;
                    newRatioY = ((autoScaleRatioY - 1) * ratioY) + 1;

                    int width = form.MinimumSize.Width;
                    int height = form.MinimumSize.Height;

                    // A dimension whose minimum equals its maximum keeps its value. A MaximumSize
                    // of 0 means no maximum in WinForms, so the cap applies only when the maximum
                    // is positive. Convert.ToInt32 rounds to the nearest whole number.
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newRatioX);
                        if (width > form.MaximumSize.Width && form.MaximumSize.Width > 0) width = form.MaximumSize.Width;
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newRatioY);
                        if (height > form.MaximumSize.Height && form.MaximumSize.Height > 0) height = form.MaximumSize.Height;
                    }

                    // Only MinimumSize is assigned here; this step never sets Size itself.
                    form.MinimumSize = new Size(width, height);
                }
            }
        }

        void CheckFormValues(Form form)
        {
            // Applies a quarter of the horizontal growth and half of the vertical growth.
            CheckFormValues(form, .25, .5);
        }

        /// <summary>
        /// Computes a modulus-11 check character for the digits of number. The digits are weighted
        /// from the right: by default the weights cycle 2 through 7, otherwise they come from the
        /// multipliers string. The result is "0" when the weighted sum divides by 11, charX when
        /// the remainder is 1, and otherwise 11 minus the remainder. An empty number gives "".
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            // Increase multytipliers to be equal to number length
            if (multipliers.Length > 0)
            {
                // The string is doubled until it is at least as long as the number. Example:
                // weights "21" with 5 digits become 8 characters after 2 passes.
                while (multipliers.Length < number.Length)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            int[] digits = new int[number.Length];
            for (int i = 0; i < digits.Length; i++)
            {
                digits[i] = 0;
            }

            // digits[0] holds the last character, so weight position 0 always applies to the
            // rightmost digit.
            for (short i = 0; i < number.Length; i++)
            {
                digits[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            short weight = 2;
            int sum = 0;
            if (multipliers == "")
            {
                // The weight starts at 2. The weight++ in the body reaches 8 after a digit
                // weighted by 7, and the loop's update resets it to 2, so the weights run
                // 2,3,4,5,6,7,2,3 and so on. "1234" gives 4*2 + 3*3 + 2*4 + 1*5 = 30.
                for (short i = 0; i < digits.Length; i++, 
                        weight = weight <= 7 ? weight : (short)2)
                {
                    sum = (digits[i] * weight) + sum;
                    weight++;
                }
            }
            else
            {
                // Each digit is multiplied by the weight character at the same index. With weights
                // "21" and number "1234", the weights become "2121" and the sum is 4*2 + 3*1 + 2*2
                // + 1*1 = 16, remainder 5, result "6".
                for (short i = 0; i < digits.Length; i++)
                {
                    sum = (Convert.ToInt32(multipliers.Substring(i, 1)) * digits[i]) + sum;
                }
            }

            // The remainder is found as a fraction: sum/11.0 minus the integer quotient. Because
            // this is floating point, the test uses a small tolerance, and a near-zero fraction
            // means the sum divides evenly.
            double multiplierMedian = Convert.ToDouble(sum) / 11;
            double diff = multiplierMedian - Convert.ToDouble(sum / 11);

            if (diff < .001 && diff > -.001)
            {
                return "0";
            }

            // Multiplying the fraction by 11 gives back the remainder as a near-whole double, and
            // Convert.ToInt16 rounds it. For a sum of 30 the fraction is 0.7272…, so the result is
            // 11 − 8 = 3. A remainder of 1 gives 10, which cannot be one digit, so charX is
            // returned instead.
            diff = 11 - (diff * 11);

            if (Convert.ToInt16(diff) == 10)
            {
                return charX;
            }
            else
            {
                return Convert.ToInt16(diff).ToString();
            }
        }

        string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// An empty multipliers string selects the cycling weights 2 to 7.
        /// </summary>
        string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Passes max 0 to the three-argument overload. That produces a range of zero width, which
        /// the full version treats as no range, so only the character filtering happens.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }

        string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only digits, plus a leading "-" when allowNegative is set or min is negative, then
        /// clamps the result to min..max. The range is only enforced when max &gt; 0 or min &lt; 0.
        /// Text that cannot be converted, including empty text, becomes 0 inside a range. Outside a
        /// range it is returned as "". The dash is only kept at index 0 after trimming, so "-"
        /// placed elsewhere is dropped.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool negativeAllowed = true;
            // The dash is accepted at index 0 when either the caller allows negatives or the lower
            // bound itself is negative.
            bool minNegative = min < 0 || allowNegative;

            @string = @string.Trim();
            string newString = "";

            string nextChar;
            for (short i = 0; i < @string.Length; i++)
            {
                nextChar = @string.Substring(i, 1);
                // Characters are tested one at a time. Spaces, letters and separators are dropped,
                // so "1 200 kr" becomes "1200".
                if (nextChar == "0" || nextChar == "1" || nextChar == "2" || nextChar == "3" || nextChar == "4" || nextChar == "5" || nextChar == "6" || nextChar == "7" || nextChar == "8" || nextChar == "9" || (nextChar == "-" && minNegative == negativeAllowed && i == 0))
                {
                    newString = newString + nextChar;
                }
            }

            // Example with max 999 and min 0: "12 345" is filtered to "12345" and clamped to
            // "999". Digits too many for a long make Convert.ToInt64 throw, so the value is
            // treated as 0 and then raised to min if min is positive.
            if (max > 0 || min < 0)
            {
                long newMax = 0;

                try
                {
                    newMax = Convert.ToInt64(newString);
                }
                catch (Exception) { }

                if (newMax > max)
                {
                    newMax = max;
                }
                else if (newMax < min)
                {
                    newMax = min;
                }

                newString = newMax.ToString();
            }

            return newString;
        }

        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool negativeAllowed = true;

            // Allowing negatives makes the range symmetric, −max to max; otherwise it is 0 to max.
            // With max 100 and negatives allowed, "-250" becomes "-100".
            if (allowNegative == negativeAllowed)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        string GetDoubleFromString(string @string, bool allowNegative)
        {
            // A max of 0 skips numeric conversion, so the result is the filtered text with its
            // separator left as typed.
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps the digits, a dash at index 0 when allowNegative is set, and only the first "," or
        /// "." found. Later separators are dropped, so "1.234,50" becomes "1.23450". The text is
        /// converted and clamped only when max is non-zero.
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool negativeAllowed = true;

            @string = @string.Trim();
            string newString = "";

            string nextChar;
            bool decimalAdded = false;
            for (short i = 0; i < @string.Length; i++)
            {
                nextChar = @string.Substring(i, 1);
                if (nextChar == "0" || nextChar == "1" || nextChar == "2" || nextChar == "3" || nextChar == "4" || nextChar == "5" || nextChar == "6" || nextChar == "7" || nextChar == "8" || nextChar == "9" || (nextChar == "-" && allowNegative == negativeAllowed && i == 0))
                {
                    newString = newString + nextChar;
                }
                else if ((nextChar == "," || nextChar == ".") && decimalAdded == false)
                {
                    newString = newString + nextChar;
                    decimalAdded = true;
                }
            }

            if (max != 0)
            {
                double num, max2;

                double decimalTest = 12.34;
                string strDecimalTest = decimalTest.ToString();
                if (strDecimalTest.Contains(","))
                {
                    newString = newString.Replace(".", ",");
                }
                else if (strDecimalTest.Contains("."))
                {
                    newString = newString.Replace(",", ".");
                }

                num = 0;
                // Text that fails to convert, such as "" or a lone "-", leaves num at 0.
                try
                {
                    num = Convert.ToDouble(newString);
                }
                catch (Exception) { }

                if (num > max)
                {
                    num = max;
                }

                // With allowNegative the range is −max to max; otherwise negative values become 0.
                // num.ToString uses the current culture, so the output separator can differ from
                // the input. With max 100, "250,7" gives "100".
                if (allowNegative == negativeAllowed)
                {
                    max2 = -max;
                    if (num < max2) num = max2;
                }
                else if (allowNegative == false && num < 0) num = 0;

                newString = num.ToString();
            }

            return newString;
        }

        /// <summary>
        /// A string shorter than 12 characters must parse as a long and be greater than zero, so
        /// "0" and "-5" both return false. Longer strings are checked in 10-character chunks, each
        /// of which must parse. That path has no test for a value above zero, so a long run of
        /// zeros returns true.
        /// </summary>
        bool CheckIntString(string @string)
        {
            if (@string.Length >= 12)
            {
                short loops;
                string checkString;

                // Example: 25 characters give 3 loops, at offsets 0, 10 and 20. The 21 appended
                // zeros keep the last Substring(20, 10) inside the string, with padding zeros
                // filling its tail.
                loops = Convert.ToInt16((@string.Length / 10) + 1);
                @string = @string + "000000000000000000000";

                for (short i = 0; i < loops; i++)
                {
                    checkString = @string.Substring(i * 10, 10);
                    try
                    {
                        Convert.ToInt64(checkString);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            else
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

            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index, or
        /// the last item when that index is past the end. The loop runs backwards so RemoveAt never
        /// shifts items not yet visited. Example: five items with 1 and 3 selected leave three
        /// items, and the one that was at index 2 becomes selected. If nothing was selected, the
        /// last item is selected. An empty list gets neither a selection nor focus.
        /// </summary>
        void RemoveSelectedItems(ListView listView)
        {
            bool selected = true;

            int topNewSelected = listView.Items.Count - 1;
            for (int i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected == selected)
                {
                    topNewSelected = i < topNewSelected ? i : topNewSelected;
                    listView.Items.RemoveAt(i);
                }
            }

            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < topNewSelected)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[topNewSelected].Selected = true;
                }

                listView.Select();
            }
        }

        /// <summary>
        /// Builds a "platform major.minor.revision.build" string, plus a Windows name for known
        /// versions. The revision comes from the OS version.
        /// </summary>
        string GetInformationOsVersion()
        {
            OperatingSystem osInfo;
            Version v;
            string strOs;
            short versionBuild;
            short versionMajor, versionMinor;
            int versionRevision;

            osInfo = Environment.OSVersion;
            // Any platform id not named in a case gets the default label.
            switch (osInfo.Platform)
            {
                case PlatformID.Win32NT:
                    strOs = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    strOs = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    strOs = "Win32Windows";
                    break;
                default:
                    strOs = "WinCE";
                    break;
            }

            v = osInfo.Version;
            if (v != null)
            {
                // Build, Major and Minor are narrowed to short, while Revision stays an int. The
                // version labels check major and minor, and for some versions the build too. For
                // example, 6.1 with build 7601 passes the ">= 7600" test. Major 10 is labeled
                // whatever the minor. Combinations not matched, such as 5.1 with a build other
                // than 2600, get no label.
                versionBuild = (short)v.Build;
                versionMajor = (short)v.Major;
                versionMinor = (short)v.Minor;
                versionRevision = v.Revision;

                strOs = strOs + " " + versionMajor.ToString() + "." + versionMinor.ToString() + "." + versionRevision.ToString() + "." + versionBuild.ToString();

                if (versionMajor == 4)
                {
                    if (versionMinor == 1)
                        strOs = strOs + " (WinNT)";
                    else if (versionMinor == 10)
                        strOs = strOs + " (Windows 98)";
                    else if (versionMinor == 90)
                        strOs = strOs + " (Windows Me)";
                }
                else if (versionMajor == 5)
                {
                    if (versionMinor == 0)
                        strOs = strOs + " (Windows 2000)";
                    else if (versionMinor == 1)
                    {
                        if (versionBuild == 2600)
                            strOs = strOs + " (Windows XP)";
                    }
                    else if (versionMinor == 2)
                    {
                        if (versionBuild == 3790)
                            strOs = strOs + " (Windows XP 64-bit)";
                    }
                }
                else if (versionMajor == 6)
                {
                    if (versionMinor == 0)
                    {
                        if (versionBuild == 6000)
                            strOs = strOs + " (Vista / Win2008Server)";
                    }
                    else if (versionMinor == 1)
                    {
                        if (versionBuild >= 7600)
                            strOs = strOs + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (versionMinor == 2)
                        strOs = strOs + " (Windows 8 / Win2012Server)";
                    else if (versionMinor == 3)
                        strOs = strOs + " (Windows 8.1 / Win2012Server R2)";
                }
                else if (versionMajor == 10)
                {
                    strOs = strOs + " (Windows 10)";
                }
            }

            return strOs;
        }

        string GetInformationIpAddress()
        {
            string strHostName;
            string[] strWords;
            string strTemp;
            System.Net.IPHostEntry ipEntry;

            // Get IP-addresses
            strHostName = "";
            try
            {
                strHostName = System.Net.Dns.GetHostName();
            }
            catch (Exception ex)
            {
                DateTime date = DateTime.Now;
                SaveErrorLogEntry(date, "Exception on System::Net::Dns::GetHostName()", ex.Message);

                return "";
            }

            ipEntry = System.Net.Dns.GetHostEntry(strHostName);
            for (short i = 0; i < ipEntry.AddressList.Length; i++)
            {
                strTemp = ipEntry.AddressList[i].ToString();
                if (strTemp == "127.0.0.1") return "";

                if (CountWords(strTemp.Replace(".", " ")) == 4)
                {
                    strWords = new string[4];
                    strWords = GetWords(strTemp.Replace(".", " "));
                    if (strWords[0].Length < 4 && strWords[1].Length < 4 && strWords[2].Length < 4 && strWords[3].Length < 4)
                    {
                        try
                        {
                            // A group that does not parse as Int16 throws, and the empty catch
                            // moves on to the next address.
                            if (Convert.ToInt16(strWords[0]) < 1000 && Convert.ToInt16(strWords[1]) < 1000 && Convert.ToInt16(strWords[2]) < 1000 && Convert.ToInt16(strWords[3]) < 1000) return strTemp;
                        }
                        catch (Exception) { }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Replaces apostrophes with the acute accent character and curly braces with round
        /// brackets, then cuts the text to maxLength characters. Null returns "". Example: "it's
        /// {a}" with maxLength 6 becomes "it´s (".
        /// </summary>
        string ProperSqlString(string text, int maxLength)
        {
            if (text == null) return "";

            text = text.Replace("\'", "´");
            text = text.Replace("\'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            // maxLength must not be negative, or Substring throws.
            if (text.Length > maxLength) text = text.Substring(0, maxLength);

            return text;
        }

        string ProperSqlString(string text)
        {
            // The limit is large enough that ordinary text is never cut.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// discount is a percentage turned into a factor, so 10 becomes 0.9. When billIntervallDays
        /// is below 1, the price is divided by 12 and multiplied by billIntervall; otherwise it is
        /// divided by 366 and multiplied by the days. With price 1200, amount 2, discount 10 and 3
        /// as the interval, the result is 540. With 30 days it is 177.0491…, which rounds to
        /// 177.05.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double tmpPrice;

            discount = (100 - discount) / 100;
            if (billIntervallDays < 1)
            {
                tmpPrice = amount * billIntervall * price * discount / 12;
            }
            else
            {
                tmpPrice = amount * billIntervallDays * price * discount / 366;
            }

            // Rounds to two decimals by scaling to cents. Convert.ToInt64 rounds to the nearest
            // whole number, with halves going to the even neighbour.
            return (Convert.ToDouble(Convert.ToInt64(tmpPrice * 100)) / 100);
        }

        double CalculatePriceInclVat(double price, double vat)
        {
            // Unrounded. Price 100 at 25 VAT gives 125.
            return (vat + 100) * price / 100;
        }

        double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Undoes CalculatePriceInclVat: 125 at 25 gives 100. The result is unrounded, so it
            // can carry small floating-point remainders.
            return (100 / (vat + 100) * priceIncl);
        }

        double CalculateVat(double price, double vat)
        {
            // Rounded to cents. 19.99 at 25 gives 4.9975, then 499.75 cents, then 500, returned as
            // 5.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        double CalculateServicePrice(double price, double amount, double discount)
        {
            // Price times amount, less the discount percentage, rounded to cents. 19.99 × 3 at a
            // 15 discount gives 50.9745, returned as 50.97.
            return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
        }

        /// <summary>
        /// Returns a new array that is increase slots longer, with the old elements copied to the
        /// same indexes. The new slots hold "" rather than null. The old array is not changed, so
        /// callers must keep the returned one. A negative increase gives a shorter new array, and
        /// the copy loop then throws IndexOutOfRangeException.
        /// </summary>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int tmpFor1, tmpFor2;

            int length;

            string[] newArray;

            length = oldArray.Length;
            newArray = new string[length + increase];

            tmpFor1 = 0;
            for (int i = 0; i < length; i++)
            {
                newArray[tmpFor1] = oldArray[tmpFor1];
                tmpFor1++;
            }

            tmpFor2 = oldArray.Length;
            for (int i = tmpFor2; i < newArray.Length; i++)
            {
                newArray[tmpFor2] = "";
                tmpFor2++;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int tmpFor1, tmpFor2;

            int length;

            int[] newArray;

            length = oldArray.Length;
            newArray = new int[length + increase];

            tmpFor1 = 0;
            for (int i = 0; i < length; i++)
            {
                newArray[tmpFor1] = oldArray[tmpFor1];
                tmpFor1++;
            }

            tmpFor2 = oldArray.Length;
            for (int i = tmpFor2; i < newArray.Length; i++)
            {
                newArray[tmpFor2] = 0;
                tmpFor2++;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for short arrays, with new slots set to 0.
        /// </summary>
        short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int tmpFor1, tmpFor2;

            int length;

            short[] newArray;

            length = oldArray.Length;
            newArray = new short[length + increase];

            tmpFor1 = 0;
            for (int i = 0; i < length; i++)
            {
                newArray[tmpFor1] = oldArray[tmpFor1];
                tmpFor1++;
            }

            tmpFor2 = oldArray.Length;
            for (int i = tmpFor2; i < newArray.Length; i++)
            {
                newArray[tmpFor2] = 0;
                tmpFor2++;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for long arrays, with new slots set to 0.
        /// </summary>
        long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int tmpFor1, tmpFor2;

            int length;

            long[] newArray;

            length = oldArray.Length;
            newArray = new long[length + increase];

            tmpFor1 = 0;
            for (int i = 0; i < length; i++)
            {
                newArray[tmpFor1] = oldArray[tmpFor1];
                tmpFor1++;
            }

            tmpFor2 = oldArray.Length;
            for (int i = tmpFor2; i < newArray.Length; i++)
            {
                newArray[tmpFor2] = 0;
                tmpFor2++;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for bool arrays, with new slots set to false.
        /// </summary>
        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int tmpFor1, tmpFor2;

            int length;

            bool[] newArray;

            length = oldArray.Length;
            newArray = new bool[length + increase];

            tmpFor1 = 0;
            for (int i = 0; i < length; i++)
            {
                newArray[tmpFor1] = oldArray[tmpFor1];
                tmpFor1++;
            }

            tmpFor2 = oldArray.Length;
            for (int i = tmpFor2; i < newArray.Length; i++)
            {
                newArray[tmpFor2] = false;
                tmpFor2++;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for dates. Each new slot reads DateTime.Now separately, so the filled values
        /// can differ by a few ticks.
        /// </summary>
        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int tmpFor1, tmpFor2;

            int length;

            DateTime[] newArray;

            length = oldArray.Length;
            newArray = new DateTime[length + increase];

            tmpFor1 = 0;
            for (int i = 0; i < length; i++)
            {
                newArray[tmpFor1] = oldArray[tmpFor1];
                tmpFor1++;
            }

            tmpFor2 = oldArray.Length;
            for (int i = tmpFor2; i < newArray.Length; i++)
            {
                newArray[tmpFor2] = DateTime.Now;
                tmpFor2++;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for double arrays, with new slots set to 0.
        /// </summary>
        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int tmpFor1, tmpFor2;

            int length;

            double[] newArray;

            length = oldArray.Length;
            newArray = new double[length + increase];

            tmpFor1 = 0;
            for (int i = 0; i < length; i++)
            {
                newArray[tmpFor1] = oldArray[tmpFor1];
                tmpFor1++;
            }

            tmpFor2 = oldArray.Length;
            for (int i = tmpFor2; i < newArray.Length; i++)
            {
                newArray[tmpFor2] = 0;
                tmpFor2++;
            }

            return newArray;
        }

        /// <summary>
        /// An agreement that is not canceled gets a far-off end: length × 100 months after the
        /// start. A canceled one ends at the first period boundary, a multiple of length months
        /// after agreementStart, that is not earlier than cancelDate plus cancelTime months. The
        /// count is capped at 1000 periods.
        /// </summary>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            else
            {
                short loops;

                DateTime[] sn_tmpDate;

                sn_tmpDate = new DateTime[2];

                sn_tmpDate[0] = agreementStart.AddMonths(length);
                sn_tmpDate[1] = cancelDate.AddMonths(cancelTime);

                // Each pass moves the candidate on one period while the notice end is still later.
                // After that the condition stays false and the remaining passes change nothing.
                // Example: length 12, with the cancellation 20 months after the start and
                // cancelTime 3. The notice end is month 23, the candidate moves from 12 to 24 and
                // stays there. A length of 0 never moves the candidate.
                for (loops = 0; loops < 999; loops++)
                {
                    if (sn_tmpDate[1].CompareTo(sn_tmpDate[0]) == 1)
                    {
                        sn_tmpDate[0] = agreementStart.AddMonths(length * (loops + 2));
                    }
                }

                return sn_tmpDate[0];
            }
        }

        /// <summary>
        /// Any selectedLanguage value other than the four codes gets the last text. The title comes
        /// from strStandard_Message. Unlike the prompt in CheckFormValues, no owner window is
        /// passed.
        /// </summary>
        void NoUserAccessMessage()
        {
            string strMess;

            if (selectedLanguage == "en")
                strMess = "The user has no permission.";
            else if (selectedLanguage == "no")
                strMess = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                strMess = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                strMess = "Käyttäjälle puuttuu lupa.";
            else
                strMess = "Användaren saknar behörighet.";

            MessageBox.Show(strMess, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shortens an address to its descriptive words. Text without a dot comes back unchanged.
        /// Otherwise dots become spaces and everything from the first "@" onward is cut off. The
        /// remaining words are filtered and joined with single spaces. Whenever the filtering
        /// leaves nothing, the original text is returned.
        /// </summary>
        string GetStringFromInternetAddress(string address)
        {
            string[] words;
            string newString, strSaveAddress;

            strSaveAddress = address;
            if (!address.Contains("."))
            {
                return address;
            }

            address = address.Replace(".", " ");
            for (short i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            // An address that begins with "@" leaves nothing here, so the original is returned.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return strSaveAddress;
            }

            words = GetWords(address, " ");
            newString = "";
            for (short i = 0; i < words.Length; i++)
            {
                // Words of four characters or fewer are dropped, as are words containing ":", "/"
                // or ",". "alpha.beta" becomes "alpha".
                if (words[i].Length > 4 && words[i].Contains(":") == false && words[i].Contains("/") == false && words[i].Contains(",") == false)
                {
                    if (newString != "") newString = newString + " ";
                    newString = newString + words[i];
                }
            }

            if (newString == "")
            {
                return strSaveAddress;
            }
            else
            {
                return newString;
            }
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory as three BinaryWriter strings: the
        /// date text in the current culture, the internal message and the exception message.
        /// Readers must read three strings per entry in that order. The write is tried up to
        /// maxSaveAttempts times, waiting timeBetweenSaveLoad milliseconds after each failure. The
        /// method returns true on the first success and false when every attempt fails, or when
        /// maxSaveAttempts is zero or less.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            int attempts;

            FileStream binFile= null;
            BinaryWriter binBinaryWriter;

            attempts = 0;
            while (attempts < maxSaveAttempts)
            {
                try
                {
                    binFile = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    binBinaryWriter = new BinaryWriter(binFile);

                    binBinaryWriter.Write(dateTime.ToString());
                    binBinaryWriter.Write(internalError);
                    binBinaryWriter.Write(exceptionError);

                    binFile.Close();

                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // binFile is still null when the FileStream constructor failed, and the
                        // exception Close then throws is swallowed.
                        binFile.Close();
                    }
                    catch (Exception) { }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }

                attempts++;
            }

            try
            {
                binFile.Close();
            }
            catch (Exception) { }

            return false;
        }

        public void ProcessStart()
        {
            // Sets the wait cursor on this form. Call ProcessStop afterwards to restore the
            // default cursor.
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Formats VAT, the price excluding VAT and the price including VAT through ConvertToPrice,
        /// parses them back, and returns what is left of the inclusive price after subtracting the
        /// other two. A non-zero result is moved 0.00001 further from zero; zero stays exactly
        /// zero. Formatted amounts of 125, 24.96 and 99.84 give about 0.20001.
        /// </summary>
        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string strDelimiter;

            double dblRoundOffValue;

            bool useComma = true;

            strDelimiter = "";
            if (Convert.ToString(1.2).Contains(",") == useComma) strDelimiter = ",";
            if (Convert.ToString(1.2).Contains(".") == useComma) strDelimiter = ".";

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strDelimiter).Replace(".", strDelimiter));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strDelimiter).Replace(".", strDelimiter));
            dblPriceIncl = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strDelimiter).Replace(".", strDelimiter));

            dblRoundOffValue = (dblPriceIncl - dblVat - dblPriceExcl);
            if (dblRoundOffValue > 0)
            {
                dblRoundOffValue = dblRoundOffValue + .00001;
            }
            else if (dblRoundOffValue < 0)
            {
                dblRoundOffValue = dblRoundOffValue - .00001;
            }

            return dblRoundOffValue;
        }

        /// <summary>
        /// Checks the ASCII bytes of the text one at a time against a fixed list of accepted values
        /// and ranges. The first byte outside all of them makes the result false, and an empty
        /// string returns true. Byte 64 is accepted only when email is true; with email false it
        /// returns false at once.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool allowed = true;

            byte aByte;

            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            byte[] byteArray = asciiEncoding.GetBytes(@string);
            for (int i = 0; i < byteArray.Length; i++)
            {
                aByte = byteArray[i];
                if (aByte == 46) continue;
                if (aByte > 64 && aByte < 91) continue;
                if (aByte > 96 && aByte < 123) continue;
                if (aByte > 47 && aByte < 58) continue;
                if (aByte == 33) continue;
                if (aByte > 34 && aByte < 40) continue;
                if (aByte == 42 || aByte == 43 || aByte == 45|| aByte == 47 || aByte == 61 || aByte == 63) continue;
                if (email == allowed)
                {
                    if (aByte == 64) continue;
                }
                else
                {
                    if (aByte == 64) return false;
                }
                if (aByte > 93 && aByte < 97) continue;
                if (aByte > 122 && aByte < 127) continue;
                if (aByte == 140 || aByte == 142 || aByte == 156 || aByte == 158 || aByte == 159) continue;
                if (aByte > 191) continue;

                return false;
            }

            return true;
        }

        bool CheckValidInternetCharacters(string @string)
        {
            // Checks with byte 64 accepted.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step size from the current value: under 20 steps by 1, under 200 by 10, under
        /// 2000 by 100, under 20000 by 1000 and under 200000 by 10000. A value of 350 steps by 100.
        /// At 200000 or more the current Increment is left unchanged.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int sv_startValue1 = 20;
            int sv_incrementLess1Value1 = 1;

            int sv_startValue2 = 200;
            int sv_incrementLess1Value2 = 10;

            int sv_startValue3 = 2000;
            int sv_incrementLess1Value3 = 100;

            int sv_startValue4 = 20000;
            int sv_incrementLess1Value4 = 1000;

            int sv_startValue5 = 200000;
            int sv_incrementLess1Value5 = 10000;

            if (numericUpDown.Value < sv_startValue1)
            {
                numericUpDown.Increment = sv_incrementLess1Value1;
            }
            else if (numericUpDown.Value < sv_startValue2)
            {
                numericUpDown.Increment = sv_incrementLess1Value2;
            }
            else if (numericUpDown.Value < sv_startValue3)
            {
                numericUpDown.Increment = sv_incrementLess1Value3;
            }
            else if (numericUpDown.Value < sv_startValue4)
            {
                numericUpDown.Increment = sv_incrementLess1Value4;
            }
            else if (numericUpDown.Value < sv_startValue5)
            {
                numericUpDown.Increment = sv_incrementLess1Value5;
            }
        }

        void ValidateLabelChange(Label label)
        {
            // Marks the label with the colorChangedText field's color.
            label.ForeColor = colorChangedText;
        }

        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Colors the calendar title and text of the drop-down with colorChangedText.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading "0" characters. "0070" becomes "70", "000" becomes ""
        /// and "-007" is unchanged because it starts with "-". The loop is bounded by the trimmed
        /// length, so it always ends.
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            int sv_tmpFor1;
            int sv_tmpFor1TopValue;

            @string = @string.Trim();
            sv_tmpFor1TopValue = @string.Length;

            sv_tmpFor1 = 0;
            for (int i = 0; i < sv_tmpFor1TopValue; i++)
            {
                if (@string.Length <= 0) break;
                if (@string.Substring(0, 1) != "0") break;

                @string = @string.Substring(1, @string.Length - 1);

                sv_tmpFor1++;
                if (sv_tmpFor1 >= sv_tmpFor1TopValue) break;
            }

            return @string;
        }
    }
}
