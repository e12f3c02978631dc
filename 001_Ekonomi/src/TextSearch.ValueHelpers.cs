/*
 * Helpers for the TextSearch form that keep a form on the desktop and scale its minimum size, pull
 * numbers out of typed text and clamp them, compute a modulus-11 check digit, do price, VAT and
 * agreement arithmetic, grow arrays and collect OS and IP details. Several methods read form
 * fields such as selectedLanguage, autoScaleRatioX/Y, colorChangedText, binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad. User messages pick their text from selectedLanguage,
 * and any unmatched code gets Swedish. GetInformationIpAddress logs a failed host-name lookup
 * through SaveErrorLogEntry, and GetRoundOffValue depends on ConvertToPrice for its currency
 * rounding.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace Ekonomi {
    public partial class TextSearch : System.Windows.Forms.Form {

        //---------- Check values ----------
        private void CheckFormValues(Form form, double ratioX, double ratioY) {
            // Only the screen flagged Primary supplies the height; the 700 fallback stays if no
            // screen is flagged.
            bool primaryScreen = true;

            //Get the size of the desktop
            int height = 700;
            // Height comes from the primary screen alone, while the width below adds up every
            // screen, so monitors placed side by side widen the allowed X range but not the Y
            // range.
            foreach (Screen screen in Screen.AllScreens) {
                if (screen.Primary == primaryScreen) {
                    height = screen.WorkingArea.Height;
                }
            }

            int desktopWidth = 0;
            // Working-area widths are summed, e.g. screens 1920 and 1280 wide give 3200.
            foreach (Screen screen in Screen.AllScreens) desktopWidth = screen.WorkingArea.Width + desktopWidth;

            //If the form is located outside the desktop's workspace, reset the location of the programmed
            if (desktopWidth < form.Location.X + 3 || height < form.Location.Y + 3) {
                // The test above uses a 3 px margin, so a form at X = desktopWidth - 2 already
                // counts as outside. Message text is chosen for the codes en, no, de and fi.
                string strMessage = "";
                if (selectedLanguage == "en") strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                    else if (selectedLanguage == "no") strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                    else if (selectedLanguage == "de") strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                    else if (selectedLanguage == "fi") strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                    else strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                // Answering No returns at once, which skips all clamping and scaling below. Yes
                // moves the form to (3,3) and carries on.
                if (MessageBox.Show(this, strMessage,
                                    this.GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    return;
                }
                else form.Location = new Point(3, 3);
            }

            //If the form is larger than the desktop's workspace, reduce them to the maximum and reset the form's location 
            if (form.Width + form.Location.X > desktopWidth) {
                // Slides the form left so its right edge meets the desktop edge, e.g. desktopWidth
                // 1920, width 800, X 1500 gives left 1120. A form wider than the desktop gives a
                // negative left, which is raised to 3.
                int left = desktopWidth - form.Width;
                if (left < 3) left = 3;
                form.Location = new Point(left, form.Location.Y);
            }
            if (form.Height + form.Location.Y > height) {
                // Same as for the width: the bottom edge is pulled up to the primary screen's
                // working height, with 3 as the lowest top.
                int top = height - form.Height;
                if (top < 3) top = 3;
                form.Location = new Point(form.Location.X, top);
            }
            // Left and top are compared with the virtual screen bounds, which take in all
            // monitors.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) form.Location = new Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) form.Location = new Point(form.Location.X, 3);
            if (form.Width > desktopWidth) {
                // Leaves 3 px on each side but never goes below MinimumSize, so the form can still
                // be wider than the desktop. Location is not adjusted again after this resize.
                int width2 = desktopWidth - 6;
                if (width2 < form.MinimumSize.Width) width2 = form.MinimumSize.Width;
                form.Size = new Size(new Point(width2, form.Height));
            }
            if (form.Height > height) {
                // Same rule for the height: working height minus 6, but not below
                // MinimumSize.Height.
                int height2 = height - 6;
                if (height2 < form.MinimumSize.Height) height2 = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, height2));
            }

            //Calculate and resize the form to fit the computer used
            if ((autoScaleRatioX > 1 || autoScaleRatioY > 1) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)) {
                // ratioX and ratioY damp the extra scaling. With autoScaleRatioX 1.5 and ratioX
                // 0.25 the width factor is 1.125; with autoScaleRatioY 1.5 and ratioY 0.5 the
                // height factor is 1.25. The block runs only when a ratio is above 1 and at least
                // one dimension is resizable (min differs from max).
                double ratioWidth = (autoScaleRatioX - 1) * ratioX + 1;
                double ratioHeight = (autoScaleRatioY - 1) * ratioY + 1;

                // A dimension whose minimum equals its maximum keeps its minimum unchanged.
                int width2 = form.MinimumSize.Width;
                int height2 = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width) {
                    // E.g. minimum width 400 × 1.125 = 450. The cap applies only when
                    // MaximumSize.Width is above 0, because 0 means no maximum.
                    width2 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioWidth);
                    if (width2 > form.MaximumSize.Width) {
                        if (form.MaximumSize.Width > 0) width2 = form.MaximumSize.Width;
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height) {
                    height2 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioHeight);
                    if (height2 > form.MaximumSize.Height) {
                        if (form.MaximumSize.Height > 0) height2 = form.MaximumSize.Height;
                    }
                }

                // Only MinimumSize is written here; Location is not recomputed after the scaling.
                form.MinimumSize = new System.Drawing.Size(width2, height2);
            }
        }
        private void CheckFormValues(Form form) {
            // Default weights: a quarter of the extra scale for width and half for height.
            CheckFormValues(form, 0.25, 0.5);
        }

        //---------- Extract number ----------
        private string GetMod11(string number, string multipliers, string charX) {
            // Weights and number are both passed through OnlyKeepNumbersInString first, so
            // separators and spaces in either are dropped before weighting.
            multipliers = this.OnlyKeepNumbersInString(multipliers);

            number = this.OnlyKeepNumbersInString(number);
            // Input with no digits gives "" rather than a check digit.
            if (string.IsNullOrEmpty(number)) return "";

            // Doubles the weight string until it is at least as long as number, so that
            // Substring(i, 1) below never runs past its end.
            if (multipliers.Length > 0) {
                // E.g. weights "21" against a 5-digit number grow "2121" then "21212121".
                for (int i = 0; multipliers.Length < number.Length; i++) {
                    multipliers = multipliers + multipliers;
                }
            }

            // numbers holds the digits in reverse, so index 0 is the rightmost digit of the input.
            int[] numbers = new int[number.Length];
            for (int i = 0; i < numbers.Length; i++) {
                numbers[i] = 0;
            }
            for (short i = 0; i < number.Length; i++) {
                // E.g. "1234" becomes [4,3,2,1].
                numbers[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            int value = 0;
            // Default weights start at 2 on the rightmost digit and cycle 2..7.
            short multiplier = 2;

            // An empty weight string, after filtering, selects the built-in 2..7 cycle.
            if (multipliers == "") {
                for (short i = 0; i < numbers.Length; i++) {
                    value = numbers[i] * multiplier + value;
                    multiplier = (short)(multiplier + 1);
                    if (multiplier > 7) multiplier = 2;
                }
            }
            else {
                // Custom weights are read from the left of the weight string, yet the digits are
                // reversed, so the first weight multiplies the rightmost digit.
                for (short i = 0; i < numbers.Length; i++) {
                    value = Convert.ToInt32(multipliers.Substring(i, 1)) * numbers[i] + value;
                }
            }

            // The remainder of value / 11 is taken as the fraction left after integer division,
            // scaled back by 11 below. Worked case: "1234" with default weights gives
            // 4·2+3·3+2·4+1·5 = 30; 30/11 = 2.7272…, fraction .7272…, remainder 8, result 11−8 =
            // "3".
            double calculate = value / 11d;
            double difference = calculate - value / 11;
            // A sum that divides evenly by 11 gives "0".
            if (difference < 0.001 && difference > -0.001) return "0";
            difference = 11 - difference * 11;
            // Convert.ToInt16 rounds away the floating error. A remainder of 1 yields 10, which is
            // reported as charX instead of a digit.
            if (Convert.ToInt16(difference) == 10) return charX;
            return Convert.ToInt16(difference).ToString();
        }
        private string GetMod11(string number, string multipliers) {
            // Uses "X" for a check value of 10.
            return this.GetMod11(number, multipliers, "X");
        }
        private string GetMod11(string number) {
            // Built-in 2..7 weights and "X" for 10.
            return this.GetMod11(number, "", "X");
        }
        private string GetIntFromString(string @string, bool allowNegative) {
            // A max of 0 ends, through the three-argument overload, with max and min both 0, so
            // the text is only filtered and never clamped.
            return this.GetIntFromString(@string, allowNegative, 0);
        }
        private string GetIntFromString(string @string) {
            // Digits only, no minus sign, no clamping.
            return this.GetIntFromString(@string, false, 0);
        }
        /// <summary>
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min is below zero.
        /// When max &gt; 0 or min &lt; 0, the text is clamped to [min, max], and text that does not
        /// parse counts as 0.
        /// Otherwise the filtered digits are returned unclamped, possibly as "".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min) {
            bool negativeIsNegative = true;
            // The minus sign is kept only when negatives are allowed or the range goes below zero.
            if (min < 0 || allowNegative) negativeIsNegative = true; else negativeIsNegative = false;

            @string = @string.Trim();
            string str;
            string result = "";
            for (short i = 0; i < @string.Length; i++) {
                str = @string.Substring(i, 1);
                // Only the first character of the trimmed text may be '-'. E.g. " -12a3" gives
                // "-123" and "1-2" gives "12".
                if (str == "0" || str == "1" || str == "2" || str == "3" || str == "4" || str == "5" || str == "6" || str == "7" || str == "8" || str == "9" || (str == "-" && negativeIsNegative == true && i == 0)) result = result + str;
            }

            if (max > 0 || min < 0) {
                long resultInt = 0;
                try {
                    // Text that will not parse, such as "", "-" or too many digits for Int64,
                    // leaves 0.
                    resultInt = Convert.ToInt64(result);
                }
                catch (Exception)
                {
                }

                // E.g. max 100, min 0 and "250" give "100"; with min −100, "-400" gives "-100".
                if (resultInt > max) resultInt = max;
                else if (resultInt < min) resultInt = min;

                return resultInt.ToString();
            }

            return result;
        }
        private string GetIntFromString(string @string, bool allowNegative, long max) {
            bool allowed = true;
            // Allowing negatives makes the range symmetric, [−max, max]; otherwise it is [0, max].
            // E.g. max 50 turns "-80" into "-50".
            if (allowNegative == allowed) return this.GetIntFromString(@string, true, max, -max);
            else return this.GetIntFromString(@string, allowNegative, max, 0);
        }
        private string GetDoubleFromString(string @string, bool allowNegative) {
            // A max of 0 means the text is only filtered, not parsed or clamped.
            return this.GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string) {
            // No negatives and no clamping.
            return this.GetDoubleFromString(@string, false);
        }
        private string GetDoubleFromString(string @string, bool allowNegative, double max) {
            bool allowed = true;

            @string = @string.Trim();
            string str;
            string result = "";
            // Only the first ',' or '.' is kept, so "1.2,3" filters to "1.23".
            bool dot = false;
            for (short i = 0; i < @string.Length; i++) {
                str = @string.Substring(i, 1);
                if (str == "0" || str == "1" || str == "2" || str == "3" || str == "4" || str == "5" || str == "6" ||
                    str == "7" || str == "8" || str == "9" ||
                    (str == "-" && allowNegative == allowed && i == 0) || ((str == "," || str == ".") && dot == false)) {
                    result = result + str;
                    if (str == "," || str == ".") dot = true;
                }
            }

            if (max != 0) {
                var number = 12.34;
                string str2 = number.ToString();
                if (str2.Contains(",")) result = result.Replace(".", ",");
                else if (str2.Contains(".")) result = result.Replace(",", ".");

                double resultDbl = 0;
                try {
                    // Filtered text that still will not parse, e.g. "" or "-", becomes 0.
                    resultDbl = Convert.ToDouble(result);
                }
                catch (Exception) {
                }

                if (resultDbl > max) resultDbl = max;

                // With negatives allowed the range is [−max, max]; otherwise negative results
                // become 0.
                if (allowNegative == allowed) {
                    double min = 0;
                    min = -max;
                    if (resultDbl < min) resultDbl = min;
                }
                else if (allowNegative == false && resultDbl < 0) resultDbl = 0;

                // The number is reformatted in the current culture, so trailing zeros go, e.g.
                // "3.50" comes back as "3.5" or "3,5".
                result = resultDbl.ToString();
            }

            return result;
        }
        private bool CheckIntString(string @string) {
            // Strings shorter than 12 characters pass only if they parse as Int64 and are above
            // zero.
            if (@string.Length < 12) {
                try {
                    if (System.Convert.ToInt64(@string) > 0) return true;
                    else return false;
                }
                catch (Exception) {
                    return false;
                }
            }

            // Longer strings are checked in 10-character chunks, each of which must parse as
            // Int64; here a value above zero is not required. E.g. length 25 gives 3 chunks
            // covering 30 characters.
            short j = System.Convert.ToInt16((@string.Length / 10) + 1);
            // Padding with zeros keeps the last Substring(i * 10, 10) inside the string; 25
            // characters plus 21 give 46, enough for 30.
            @string = @string + "000000000000000000000";
            for (short i = 0; i < j; i++) {
                var checkString = @string.Substring(i * 10, 10);
                try {
                    System.Convert.ToInt64(checkString);
                }
                catch (Exception) {
                    return false;
                }
            }

            return true;
        }

        //---------- ListView Functions ----------
        private void RemoveSelectedItems(ListView listView) {
            // Walking backwards keeps RemoveAt from shifting items that have not been visited yet.
            bool selected = true;
            // focusedItem ends as the lowest removed index; if nothing was selected it stays at
            // the last item.
            int focusedItem = listView.Items.Count - 1;
            for (int i = listView.Items.Count - 1; i > -1; i--) {
                if (listView.Items[i].Selected == selected) {
                    if (focusedItem >= i) focusedItem = i;
                    listView.Items.RemoveAt(i);
                }
            }
            if (listView.Items.Count > 0) {
                // Reselects the item that moved into the lowest removed slot, or the last item if
                // that slot is now past the end. E.g. 5 items with 1 and 3 selected leave 3 items,
                // and the former item 2 (now index 1) is selected.
                if (listView.Items.Count - 1 < focusedItem) listView.Items[listView.Items.Count - 1].Selected = true;
                        else listView.Items[focusedItem].Selected = true;
                // Gives the list view focus so the new selection is visible.
                listView.Select();
            }
        }

        //---------- Other Functions ----------
        private string GetInformationOsVersion() {
            string returnVersion = "";

            // Any platform other than the three named ones, Unix included, is labelled "WinCE".
            switch (Environment.OSVersion.Platform) {
                case PlatformID.Win32NT:
                    returnVersion = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    returnVersion = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    returnVersion = "Win32Windows";
                    break;
                default:
                    returnVersion = "WinCE";
                    break;
            }

            // The text puts revision before build, e.g. "Win32NT 10.0.0.19045 (Windows 10)".
            Version vs = Environment.OSVersion.Version;
            if (vs != null) {
                short build = (short)vs.Build;
                short major = (short)vs.Major;
                short minor = (short)vs.Minor;
                // The revision comes from the OS version and is kept as int.
                int revision = vs.Revision;
                returnVersion = returnVersion + " " + major + "." + minor + "." + revision + "." + build;

                // A friendly name is added only for the major/minor/build combinations listed;
                // others get the numbers alone.
                if (major == 4) {
                    if (minor == 1) returnVersion = returnVersion + " (WinNT)";
                    else if (minor == 10) returnVersion = returnVersion + " (Windows 98)";
                    else if (minor == 90) returnVersion = returnVersion + " (Windows Me)";
                }
                else if (major == 5) {
                    if (minor == 0) returnVersion = returnVersion + " (Windows 2000)";
                    else if (minor == 1) {
                        if (build == 2600) returnVersion = returnVersion + " (Windows XP)";
                    }
                    else if (minor == 2) {
                        if (build == 3790) returnVersion = returnVersion + " (Windows XP 64-bit)";
                    }
                }
                else if (major == 6) {
                    if (minor == 0) {
                        if (build == 6000) returnVersion = returnVersion + " (Vista / Win2008Server)";
                    }
                    else if (minor == 1) {
                        if (build >= 7600) returnVersion = returnVersion + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (minor == 2) returnVersion = returnVersion + " (Windows 8 / Win2012Server)";
                    else if (minor == 3) returnVersion = returnVersion + " (Windows 8.1 / Win2012Server R2)";
                }
                else if (major == 10) returnVersion = returnVersion + " (Windows 10)";
            }

            return returnVersion;
        }
        private string GetInformationIpAddress() {
            string strHostName = "";
            try {
                // Getting Ip address of local machine...
                // First get the host name of local machine.
                strHostName = System.Net.Dns.GetHostName();
            }
            catch (Exception e1) {
                // A failed host-name lookup is written to the error log with the current time, and
                // "" is returned.
                DateTime firstActive = DateTime.Now;
                SaveErrorLogEntry(firstActive, "Exception on System::Net::Dns::GetHostName()", e1.Message);
                return "";
            }

            // Then using host name, get the IP address list..
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);

            // Returns the first address that reads as four dotted parts; "" if none does.
            for (short i = 0; i < ipEntry.AddressList.Length; i++) {
                var address = ipEntry.AddressList[i].ToString();
                // Meeting the loopback address ends the whole search with "", not only that entry.
                if (address == "127.0.0.1") return ""; //Refuse to collect this information

                var tempString = address.Replace(".", " ");
                if (CountWords(tempString) == 4) {
                    string[] tempWords = new string[4] { "", "", "", "" };
                    tempWords = GetWords(tempString);
                    // Each part must have at most 3 characters and parse as Int16 below 1000; a
                    // parse failure moves on to the next address.
                    if (tempWords[0].Length < 4 && tempWords[1].Length < 4 && tempWords[2].Length < 4 && tempWords[3].Length < 4) {
                        try {
                            if (Convert.ToInt16(tempWords[0]) < 1000 && Convert.ToInt16(tempWords[1]) < 1000 && Convert.ToInt16(tempWords[2]) < 1000 && Convert.ToInt16(tempWords[3]) < 1000) {
                                return address;
                            }
                        }
                        catch (Exception) {
                        }
                    }
                }
            }
            return "";
        }
        private string ProperSqlString(string text, int maxLength) {
            // Null becomes "".
            if (text == null) return "";

            // Apostrophes become an acute accent and braces become parentheses; each replacement
            // is one character for one, so the length check below sees the same length.
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            // Truncates after the replacements to at most maxLength characters.
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            return text;
        }
        private string ProperSqlString(string text) {
            // The default limit is large enough that it does not truncate in practice.
            return this.ProperSqlString(text, 999999999);
        }
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
            // discount is a percentage turned into a factor, e.g. 10 becomes 0.9.
            discount = ((100 - discount) / 100);
            double calcPrice;

            // Without a day count, price is treated as yearly per unit: amount × months × price ×
            // factor / 12. E.g. price 1200, amount 2, discount 10, 3 months gives 540.
            if (billIntervallDays < 1) {
                calcPrice = amount * billIntervall * price * discount / 12;
            }
            else {
                // With a day count the year is taken as 366 days; e.g. the same values over 30
                // days give 177.049…, stored as 177.05.
                calcPrice = amount * billIntervallDays * price * discount / 366;
            }
            // Convert.ToInt64 rounds to the nearest cent, ties to even, before dividing by 100
            // again.
            return (Convert.ToDouble(Convert.ToInt64(calcPrice * 100)) / 100);
        }
        private double CalculatePriceInclVat(double price, double vat) {
            // E.g. 100 at 25 % VAT gives 125.
            return (vat + 100) * price / 100;
        }
        private double CalculatePriceExclVat(double priceIncl, double vat) {
            // Reverses CalculatePriceInclVat: 125 at 25 % gives 100.
            return 100 / (vat + 100) * priceIncl;
        }
        private double CalculateVat(double price, double vat) {
            // VAT amount rounded to cents, e.g. 99.99 at 25 % gives 24.9975, stored as 25.00.
            return (Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100);
        }
        private double CalculateServicePrice(double price, double amount, double discount) {
            // Line total after percentage discount, rounded to cents, e.g. price 10, amount 3,
            // discount 15 gives 25.50.
            return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
        }
        private string[] IncreaseStringArray(string[] oldArray, int increase) {
            // Copies into a new array longer by increase; new slots are set to "" rather than
            // null. An increase of 0 returns a plain copy.
            int oldMax = oldArray.Length;
            string[] newArray = new string[oldMax + increase];
            for (int i = 0; i < oldArray.Length; i++) newArray[i] = oldArray[i];
            int j = oldArray.Length;
            // The if keeps the do-while from writing when no new slots exist.
            if (j < newArray.Length) do { newArray[j] = ""; j = j + 1; } while (j < newArray.Length);
            return newArray;
        }
        private int[] IncreaseInt32Array(int[] oldArray, int increase) {
            // New Int32 slots are 0.
            int oldMax = oldArray.Length;
            int[] newArray = new int[oldMax + increase];
            for (int i = 0; i < oldArray.Length; i++) newArray[i] = oldArray[i];
            int j = oldArray.Length;
            if (j < newArray.Length) do { newArray[j] = 0; j = j + 1; } while (j < newArray.Length);
            return newArray;
        }
        private short[] IncreaseInt16Array(short[] oldArray, int increase) {
            // New Int16 slots are 0.
            int oldMax = oldArray.Length;
            short[] newArray = new short[oldMax + increase];
            for (int i = 0; i < oldArray.Length; i++) newArray[i] = oldArray[i];
            int j = oldArray.Length;
            if (j < newArray.Length) do { newArray[j] = 0; j = j + 1; } while (j < newArray.Length);
            return newArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase) {
            // New Int64 slots are 0.
            int oldMax = oldArray.Length;
            long[] newArray = new long[oldMax + increase];
            for (int i = 0; i < oldArray.Length; i++) newArray[i] = oldArray[i];
            int j = oldArray.Length;
            if (j < newArray.Length) do { newArray[j] = 0; j = j + 1; } while (j < newArray.Length);
            return newArray;
        }
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {
            // New bool slots are false.
            int oldMax = oldArray.Length;
            bool[] newArray = new bool[oldMax + increase];
            for (int i = 0; i < oldArray.Length; i++) newArray[i] = oldArray[i];
            int j = oldArray.Length;
            if (j < newArray.Length) do { newArray[j] = false; j = j + 1; } while (j < newArray.Length);
            return newArray;
        }
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) {
            int oldMax = oldArray.Length;
            DateTime[] newArray = new DateTime[oldMax + increase];
            for (int i = 0; i < oldArray.Length; i++) newArray[i] = oldArray[i];
            int j = oldArray.Length;
            // New DateTime slots hold the current time, not DateTime.MinValue.
            if (j < newArray.Length) do { newArray[j] = DateTime.Now; j = j + 1; } while (j < newArray.Length);
            return newArray;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase) {
            // New double slots are 0.
            int oldMax = oldArray.Length;
            double[] newArray = new double[oldMax + increase];
            for (int i = 0; i < oldArray.Length; i++) newArray[i] = oldArray[i];
            int j = oldArray.Length;
            if (j < newArray.Length) do { newArray[j] = 0; j = j + 1; } while (j < newArray.Length);
            return newArray;
        }
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime) {
            // An agreement that is not canceled gets an end 100 periods away, which serves as
            // open-ended.
            if (canceled == false) return agreementStart.AddMonths(length * 100);

            DateTime lastDate = agreementStart.AddMonths(length);
            // The cancellation takes effect cancelTime months after cancelDate.
            DateTime cancelDateTime = cancelDate.AddMonths(cancelTime);
            short i = 0;
            do {
                // Moves to the next period end while the effective cancellation lies after it, so
                // the result is the first period end on or after that date, up to 1000 periods.
                // E.g. length 12 with cancellation effective 23 months after start ends 24 months
                // after start.
                if (cancelDateTime > lastDate) lastDate = agreementStart.AddMonths(length * (i + 2));
                i = (short)(i + 1);
            } while (i < 999);

            return lastDate;
        }
        private void NoUserAccessMessage() {
            string str;
            // Same language choice as the other messages; the caption is strStandard_Message.
            if (selectedLanguage == "en") str = "The user has no permission.";
            else if (selectedLanguage == "no") str = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de") str = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi") str = "Käyttäjälle puuttuu lupa.";
            else str = "Användaren saknar behörighet.";
            MessageBox.Show(str, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private string GetStringFromInternetAddress(string address) {
            var tempString = address;
            // Text with no dot is returned unchanged.
            if (!address.Contains(".")) return address;
            address = address.Replace(".", " ");

            for (short i = 0; i < address.Length; i++) {
                if (address.Substring(i, 1) == "@") {
                    // Everything from the first '@' on is dropped, so for an e-mail only the local
                    // part is kept.
                    address = address.Substring(0, i);
                    break;
                }
            }
            // Nothing before '@' means the original text is returned.
            if (string.IsNullOrEmpty(address.Trim())) return tempString;

            var tempStringSplit = GetWords(address, " ");
            string tempStringCombined = "";
            for (short i = 0; i < tempStringSplit.Length; i++) {
                if (tempStringSplit[i].Length > 4 && !tempStringSplit[i].Contains(":") && !tempStringSplit[i].Contains("/") && !tempStringSplit[i].Contains(",")) {
                    if (tempStringCombined != "") tempStringCombined = tempStringCombined + " ";
                    tempStringCombined = tempStringCombined + tempStringSplit[i];
                }
            }

            // If no word qualifies, the original text is returned.
            if (tempStringCombined == "") return tempString;
            return tempStringCombined;
        }
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError) {
            FileStream writeStream = null;
            BinaryWriter writeBinary = null;
            // Tries up to maxSaveAttempts times, pausing timeBetweenSaveLoad milliseconds between
            // tries; true on the first success, false when all fail.
            for (int i = 0; i < maxSaveAttempts; i++) {
                try {
                    writeStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writeBinary = new BinaryWriter(writeStream);
                    // Appends three length-prefixed strings per entry to ErrorLog.bin in
                    // binDirectory: time, internal text, exception message.
                    writeBinary.Write(dateTime.ToString());
                    writeBinary.Write(internalError);
                    writeBinary.Write(exceptionError);
                    writeStream.Close();
                    return true;
                }
                catch (Exception) {
                    try {
                        // Closes the stream before retrying so the file is not held open; the
                        // inner catch swallows the error when the stream was never opened.
                        writeStream.Close();
                    }
                    catch (Exception) {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try {
                writeStream.Close();
            }
            catch (Exception) {
            }
            return false;
        }
        public void ProcessStart() {
            // Pair with ProcessStop, which restores the default cursor.
            this.Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop() {
            this.Cursor = Cursors.Default;
        }
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {
            bool yes = true;
            string strDot = "";
            double value = 0;

            var number = 1.2;
            string str = Convert.ToString(number);
            if (str.Contains(",") == yes) strDot = ",";
            if (str.Contains(".") == yes) strDot = ".";

            var dblRoundOff = dblVat;

            // VAT and the price without VAT are rounded through ConvertToPrice, with every
            // separator turned into the local one before parsing.
            dblVat = Convert.ToDouble(this.ConvertToPrice(currency, dblRoundOff.ToString(), false, false).Replace(",", strDot).Replace(".", strDot));
            dblRoundOff = dblPriceExcl;
            dblPriceExcl = Convert.ToDouble(this.ConvertToPrice(currency, dblRoundOff.ToString(), false, false).Replace(",", strDot).Replace(".", strDot));
            dblRoundOff = dblPriceIncl;
            // The round-off is the rounded price with VAT minus the rounded VAT and the rounded
            // price without VAT, i.e. what is needed to reach the rounded total.
            value = Convert.ToDouble(this.ConvertToPrice(currency, dblRoundOff.ToString(), true, false).Replace(",", strDot).Replace(".", strDot)) - dblVat - dblPriceExcl;
            //So that the double is not only positive or negative growth
            if (value > 0) value = value + 0.00001;
            else if (value < 0) value = value - 0.00001;
            // A difference of exactly zero is returned unchanged.
            return value;
        }
        private bool CheckValidInternetCharacters(string @string, bool email) {
            bool allowed = true;
            // Characters outside ASCII are encoded as '?' (63), which the allowed set includes.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            int i = 0;
            for (int max = bytes.Length; i < max; i++) {
                byte zahl = bytes[i];
                // Allowed: letters, digits, '.', '!', '#'–''', '*', '+', '-', '/', '=', '?', '^',
                // '_', '`' and '{'–'~', plus '@' only when email is true. Space, '"', '(', ')',
                // ',', ':', ';', '<', '>', '[', '\' and ']' are rejected. An empty string passes.
                if (zahl == 46 || (zahl > 64 && zahl < 91) || (zahl > 96 && zahl < 123) || zahl > 47 && zahl < 58 || zahl == 33 || (zahl > 34 && zahl < 40) || zahl == 42 || zahl == 43 || zahl == 45 || zahl == 47 || zahl == 61 || zahl == 63 || zahl == 64 && email == allowed || (zahl > 93 && zahl < 97) || zahl == 140 || zahl == 142 || zahl == 156 || (zahl > 122 && zahl < 127) || zahl == 158 || zahl == 159 || zahl > 191) { }
                else return false;
            }

            return true;
        }
        private bool CheckValidInternetCharacters(string @string) {
            // Defaults to the e-mail rule, which allows '@'.
            return this.CheckValidInternetCharacters(@string, true);
        }
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {
            int numeric_level_1 = 20;
            int numeric_increment_1 = 1;
            int numeric_level_2 = 200;
            int numeric_increment_2 = 10;
            int numeric_level_3 = 2000;
            int numeric_increment_3 = 100;
            int numeric_level_4 = 20000;
            int numeric_increment_4 = 1000;
            int numeric_level_5 = 200000;
            int numeric_increment_5 = 10000;

            // Step size grows with the value: below 20 →1, 200 →10, 2000 →100, 20000 →1000, 200000
            // →10000; e.g. 350 steps by 100. At 200000 and above the increment is left as it was.
            if (numericUpDown.Value < numeric_level_1) numericUpDown.Increment = numeric_increment_1;
            else if (numericUpDown.Value < numeric_level_2) numericUpDown.Increment = numeric_increment_2;
            else if (numericUpDown.Value < numeric_level_3) numericUpDown.Increment = numeric_increment_3;
            else if (numericUpDown.Value < numeric_level_4) numericUpDown.Increment = numeric_increment_4;
            else if (numericUpDown.Value < numeric_level_5) numericUpDown.Increment = numeric_increment_5;
        }
        private void ValidateLabelChange(Label label) {
            // Marks the label as changed with colorChangedText.
            label.ForeColor = colorChangedText;
        }
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker) {
            // Both calendar colours are set, marking the picker as changed.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        private string RemoveInitialZeros(string @string) {
            @string = @string.Trim();
            int j = @string.Length;
            // Strips zeros from the front of the trimmed text, e.g. "0070" gives "70" and "000"
            // gives ""; the bound j caps the passes at the starting length.
            for (int i = 0; i < j; i++) {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0") @string = @string.Substring(1, @string.Length - 1);
                else break;
            }

            return @string;
        }
    }
}
