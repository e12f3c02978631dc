/*
 * Keeps a Windows Forms form on the visible desktop and scales up its minimum size. It pulls
 * digits or decimal numbers out of free text, with optional clamping, and computes a modulus-11
 * check digit. It also does price, VAT and agreement-period arithmetic rounded to two decimals,
 * grows typed arrays by copying, and runs small UI helpers for list views, spinners and change
 * colouring. The methods read form fields such as selectedLanguage for message text, binDirectory
 * with maxSaveAttempts and timeBetweenSaveLoad for the error log, and colorChangedText. Overloads
 * fill in defaults and forward to the fullest variant. A failed host-name lookup is recorded
 * through SaveErrorLogEntry before an empty string is returned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerTemplate : Form
    {
        /// <summary>
        /// Moves the form back onto the desktop, caps its size, and then, when auto-scaling
        /// enlarged the form, grows its minimum size by a damped share of that scale. Width is
        /// checked against the working-area widths of all screens added together. Height is checked
        /// only against the primary screen's working area. ratioX and ratioY set how much of the
        /// extra scale is applied.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Fallback height that stays in effect if no screen reports itself as primary.
            int screenHeight = 700;
            int totalWidth = 0;

            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary)
                {
                    screenHeight = screen.WorkingArea.Height;
                }

                // Widths are added as if the screens stood side by side, so two screens 1920 wide
                // give a totalWidth of 3840.
                totalWidth = screen.WorkingArea.Width + totalWidth;
            }

            // A position within 3 pixels of the right or bottom edge also counts as outside. With
            // totalWidth 3840, an X of 3838 triggers the prompt, because 3840 < 3841.
            if (totalWidth < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
            {
                string message;

                // Anything that matches none of the language codes, including null, falls through
                // to the last text.
                if (selectedLanguage == "en")
                {
                    message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                // Answering No returns at once, so none of the later position clamps, size caps or
                // minimum-size scaling are applied.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // The 3-pixel margin from the top-left corner is both the restore position and the
                // floor used by the clamps below.
                form.Location = new Point(3, 3);
            }

            // Pulls the right edge back inside the desktop. A form 800 wide at X 3500 with
            // totalWidth 3840 would end at 4300, so X becomes 3040. A form wider than the desktop
            // gets X 3 instead of a negative value.
            if (form.Width + form.Location.X > totalWidth)
            {
                int x = totalWidth - form.Width;
                if (x < 3)
                {
                    x = 3;
                }

                form.Location = new Point(x, form.Location.Y);
            }

            // The same clamp for the bottom edge, measured against the primary screen's height
            // only.
            if (form.Height + form.Location.Y > screenHeight)
            {
                int y = screenHeight - form.Height;
                if (y < 3)
                {
                    y = 3;
                }

                form.Location = new Point(form.Location.X, y);
            }

            // Coordinates left of or above all screens are moved to 3; those of a screen left of
            // or above the primary are kept.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // A form still wider than the desktop is shrunk to the desktop width minus 6, which
            // leaves a 3-pixel margin on each side. MinimumSize wins over this, so the form can
            // stay wider than the desktop.
            if (form.Width > totalWidth)
            {
                int width = totalWidth - 6;
                if (width < form.MinimumSize.Width)
                {
                    width = form.MinimumSize.Width;
                }

                form.Size = new Size(width, form.Height);
            }

            // The same rule for height, using the primary screen height minus 6, floored at
            // MinimumSize.Height.
            if (form.Height > screenHeight)
            {
                int height = screenHeight - 6;
                if (height < form.MinimumSize.Height)
                {
                    height = form.MinimumSize.Height;
                }

                form.Size = new Size(form.Width, height);
            }

            // Only scaling up is handled. With both autoScaleRatioX and autoScaleRatioY at 1 or
            // below, MinimumSize is left as it is.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // A fixed-size form, with minimum equal to maximum in both directions, keeps its
                // sizes.
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                {
                    return;
                }

                // Applies only a fraction of the extra scale. With autoScaleRatioX 1.6 and ratioX
                // 0.25, scaleX is (0.6 × 0.25) + 1 = 1.15.
                double scaleX = (autoScaleRatioX - 1) * ratioX + 1;
                double scaleY = (autoScaleRatioY - 1) * ratioY + 1;

                int minWidth = form.MinimumSize.Width;
                int minHeight = form.MinimumSize.Height;

                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    // A minimum width of 400 at scaleX 1.15 becomes 460. Convert.ToInt32 rounds to
                    // the nearest integer, and a .5 result rounds to even.
                    minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * scaleX);
                    // A MaximumSize of 0 means no maximum in Windows Forms, so the cap applies
                    // only when the maximum is positive.
                    if (minWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                    {
                        minWidth = form.MaximumSize.Width;
                    }
                }

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * scaleY);
                    if (minHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                    {
                        minHeight = form.MaximumSize.Height;
                    }
                }

                form.MinimumSize = new Size(minWidth, minHeight);
            }
        }

        private void CheckFormValues(Form form)
        {
            // Default damping: a quarter of the extra horizontal scale and half of the extra
            // vertical scale.
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check character from the digits of number, with non-digits
        /// stripped from both number and multipliers. Digits are weighted starting from the
        /// rightmost one. A sum divisible by 11 gives "0". Otherwise the result is 11 minus the
        /// remainder, and a result of 10 is returned as charX.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            // Input that holds no digits gives "" rather than a check character.
            if (String.IsNullOrEmpty(number))
            {
                return "";
            }

            // Doubles the multiplier string until it is longer than the number, so Substring(i, 1)
            // below cannot go past its end.
            if (multipliers.Length > 0)
            {
                // For example, multipliers "21" with a five-digit number grows from 2 to 4 to 8
                // characters.
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            int[] digits = new int[number.Length];

            for (int i = 0; i < digits.Length; i++)
            {
                digits[i] = 0;
            }

            for (short i = 0; i < number.Length; i++)
            {
                // digits[0] holds the rightmost digit, so "1234" is stored as {4, 3, 2, 1}.
                digits[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            short weight = 2;
            int sum = 0;

            // When no multipliers are given, the weights run 2 through 7 and then start again at
            // 2.
            if (multipliers == "")
            {
                for (short i = 0; i < digits.Length; i++)
                {
                    // For "1234" the sum is 4×2 + 3×3 + 2×4 + 1×5 = 30.
                    sum = digits[i] * weight + sum;
                    weight++;
                    if (weight > 7)
                    {
                        weight = 2;
                    }
                }
            }
            else
            {
                for (short i = 0; i < digits.Length; i++)
                {
                    // The i-th multiplier digit weights the i-th digit counted from the right, so
                    // the multiplier string reads right to left against number.
                    sum = Convert.ToInt32(multipliers.Substring(i, 1)) * digits[i] + sum;
                }
            }

            // Takes the fractional part of sum/11 by subtracting the integer quotient. For 30 this
            // is 2.7272… minus 2, which is 0.7272….
            double rest = Convert.ToDouble(sum) / 11 - Convert.ToDouble(sum / 11);

            // Tolerance for floating-point error when the sum is an exact multiple of 11.
            if (rest < 0.001 && rest > -0.001)
            {
                return "0";
            }

            // rest × 11 recovers the remainder, here 8, so the result is 11 − 8 = 3 and "1234"
            // yields "3". Convert.ToInt16 rounds the near-integer double.
            rest = 11 - rest * 11;

            // A remainder of 1 gives 10, which has no single digit, so charX is returned in its
            // place.
            if (Convert.ToInt16(rest) == 10)
            {
                return charX;
            }

            return Convert.ToInt16(rest).ToString();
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
        /// Filters to digits with no clamping, because max and min are both 0.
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
        /// Keeps only digits, plus a minus sign only when it is the first character and
        /// allowNegative is set or min is below 0. With max = 0 and min = 0 no clamping is done
        /// and an empty result stays "".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool allowMinus = min < 0 || allowNegative;

            @string = @string.Trim();
            string retval = "";

            for (short i = 0; i < @string.Length; i++)
            {
                string character = @string.Substring(i, 1);

                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowMinus && i == 0))
                {
                    retval = retval + character;
                }
            }

            // Clamping runs only when a range is given. With max and min both 0 the filtered
            // digits are returned unchanged, leading zeros included.
            if (max > 0 || min < 0)
            {
                long value = 0;

                try
                {
                    // An empty result, a lone "-", or digits beyond the long range fail to convert
                    // and count as 0 before clamping.
                    value = Convert.ToInt64(retval);
                }
                catch (Exception)
                {
                }

                // "abc150" with max 100 and min 0 gives "100". An empty input with min 0 gives
                // "0".
                if (value > max)
                {
                    value = max;
                }
                else if (value < min)
                {
                    value = min;
                }

                retval = value.ToString();
            }

            return retval;
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            // Allowing negatives makes the range symmetric, so max 50 gives −50 to 50. With max 0
            // both bounds are 0 and nothing is clamped.
            if (allowNegative)
            {
                return GetIntFromString(@string, true, max, -max);
            }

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
        /// Works like GetIntFromString, but also keeps the first ',' or '.' as a decimal separator
        /// and drops any later ones. "1.234,5" becomes "1.2345".
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string retval = "";
            bool separatorFound = false;

            for (short i = 0; i < @string.Length; i++)
            {
                string character = @string.Substring(i, 1);

                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative && i == 0))
                {
                    retval = retval + character;
                }
                else if ((character == "," || character == ".") && !separatorFound)
                {
                    retval = retval + character;
                    separatorFound = true;
                }
            }

            // With max 0 the filtered text is returned as typed, without separator rewriting or
            // parsing.
            if (max != 0)
            {
                double testValue = 12.34;
                string test = testValue.ToString();

                if (test.Contains(","))
                {
                    retval = retval.Replace(".", ",");
                }
                else if (test.Contains("."))
                {
                    retval = retval.Replace(",", ".");
                }

                double value = 0;

                try
                {
                    // Text that cannot be parsed, such as "", "-" or a lone ",", counts as 0.
                    value = Convert.ToDouble(retval);
                }
                catch (Exception)
                {
                }

                if (value > max)
                {
                    value = max;
                }

                // With allowNegative the range is −max to max, so max 10 turns "-25" into "-10".
                // Without it, negatives become 0.
                if (allowNegative)
                {
                    if (value < -max)
                    {
                        value = -max;
                    }
                }
                else if (value < 0)
                {
                    value = 0;
                }

                // The clamped value is formatted again in the current culture, so "12,5" with max
                // 100 comes back as "12.5" where '.' is the separator.
                retval = value.ToString();
            }

            return retval;
        }

        /// <summary>
        /// Strings shorter than 12 characters must parse as a long greater than 0, so "0" and
        /// negatives give false. Longer strings are cut into 10-character chunks that must each
        /// parse as a long, so an all-zero long string passes.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    return Convert.ToInt64(@string) > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Zero padding makes sure the last chunk exists. A 25-character string gives 3 parts,
            // is padded to 46 characters, and the chunks start at 0, 10 and 20.
            short parts = (short)(@string.Length / 10 + 1);
            @string = @string + "000000000000000000000";

            for (short i = 0; i < parts; i++)
            {
                try
                {
                    Convert.ToInt64(@string.Substring(i * 10, 10));
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes all selected items and then selects the item that now sits at the lowest removed
        /// index, falling back to the last item. With five items and items 1 and 3 selected, the
        /// new item 1, formerly item 2, ends up selected. If nothing was selected, nothing is
        /// removed and the last item gets selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            int selectIndex = listView.Items.Count - 1;

            // Walks backwards so that removing an item does not shift the indexes of items still
            // to be checked.
            for (int i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected)
                {
                    if (i < selectIndex)
                    {
                        selectIndex = i;
                    }

                    listView.Items.RemoveAt(i);
                }
            }

            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < selectIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[selectIndex].Selected = true;
                }

                // Gives focus to the list so the new selection is shown as active.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text made of the platform name, the version numbers and, for known
        /// major/minor/build combinations, a descriptive label in parentheses. Any platform other
        /// than the first three checked is reported as "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string retval;
            OperatingSystem operatingSystem = Environment.OSVersion;
            PlatformID platform = operatingSystem.Platform;

            if (platform == PlatformID.Win32NT)
            {
                retval = "Win32NT";
            }
            else if (platform == PlatformID.Win32S)
            {
                retval = "Win32S";
            }
            else if (platform == PlatformID.Win32Windows)
            {
                retval = "Win32Windows";
            }
            else
            {
                retval = "WinCE";
            }

            Version version = operatingSystem.Version;

            if (version != null)
            {
                short build = (short)version.Build;
                short major = (short)version.Major;
                short minor = (short)version.Minor;
                // The revision comes from the operating system version and is kept as int.
                int revision = version.Revision;

                // The order is major.minor.revision.build, with revision placed before build,
                // unlike Version.ToString.
                retval = retval + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();

                if (major == 4)
                {
                    if (minor == 1)
                    {
                        retval = retval + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        retval = retval + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        retval = retval + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        retval = retval + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        // Some labels need an exact build number as well. Combinations not listed
                        // here get no label.
                        if (build == 2600)
                        {
                            retval = retval + " (Windows XP)";
                        }
                    }
                    else if (minor == 2 && build == 3790)
                    {
                        retval = retval + " (Windows XP 64-bit)";
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            retval = retval + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            retval = retval + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        retval = retval + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        retval = retval + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    // Major 10 is labelled the same whatever the minor and build values are.
                    retval = retval + " (Windows 10)";
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns the first address of the local host that looks like four dot-separated numbers,
        /// or "". Failures of GetHostName are logged and give "". Exceptions from GetHostEntry
        /// reach the caller.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostName = "";

            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(hostName);

            for (short i = 0; i < hostEntry.AddressList.Length; i++)
            {
                string address = hostEntry.AddressList[i].ToString();

                // Meeting the loopback address ends the search with "", even if a qualifying
                // address would come later in the list.
                if (address == "127.0.0.1")
                {
                    return "";
                }

                // Dots become spaces so the address can be counted and split by CountWords and
                // GetWords. Only a four-word result is checked further.
                string words = address.Replace(".", " ");

                if (CountWords(words) == 4)
                {
                    string[] parts = GetWords(words);

                    if (parts[0].Length < 4 && parts[1].Length < 4 && parts[2].Length < 4 && parts[3].Length < 4)
                    {
                        try
                        {
                            // Each part must have at most three characters and parse as an Int16
                            // below 1000. Parse errors skip the address instead of failing.
                            if (Convert.ToInt16(parts[0]) < 1000 && Convert.ToInt16(parts[1]) < 1000 && Convert.ToInt16(parts[2]) < 1000 && Convert.ToInt16(parts[3]) < 1000)
                            {
                                return address;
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

        /// <summary>
        /// Null gives "". Apostrophes become acute accents and braces become parentheses, and the
        /// text is then cut to maxLength characters.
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

        private string ProperSqlString(string text)
        {
            // 999999999 acts as no practical length limit.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Prices an agreement for one billing period. The discount is a percentage, so 10 becomes
        /// a factor of 0.9. With billIntervallDays below 1 the period is billIntervall out of 12
        /// months; otherwise it is billIntervallDays out of 366 days.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double priceExact;

            if (billIntervallDays < 1)
            {
                // Price 1200, amount 2, discount 10 and a 3-month interval give 2 × 3 × 1200 × 0.9
                // / 12 = 540.
                priceExact = amount * billIntervall * price * discount / 12;
            }
            else
            {
                priceExact = amount * billIntervallDays * price * discount / 366;
            }

            // Rounds to cents through Convert.ToInt64, which rounds to the nearest value with ties
            // to even, so 10.456 becomes 10.46.
            return Convert.ToDouble(Convert.ToInt64(priceExact * 100)) / 100; ;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Price 100 at 25 % VAT gives 125. This result is not rounded.
            return ((vat + 100) * price) / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // The inverse of CalculatePriceInclVat, so 125 at 25 % gives 100. This result is not
            // rounded either.
            return (100 / (vat + 100) * priceIncl);
        }

        private double CalculateVat(double price, double vat)
        {
            // VAT on a price that excludes VAT, rounded to cents: 100 at 25 % gives 25.
            return Convert.ToDouble(Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // 19.99 × 3 at a 15 % discount gives 50.9745, which becomes 5097 cents, or 50.97.
            return Convert.ToDouble(Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new, longer array with the old entries copied to the front and the added slots
        /// set to "" instead of null. increase must not be negative, because a shorter result makes
        /// the copy loop run past its end and throw.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int start;
            string[] temp_array;
            int length = oldArray.Length;

            temp_array = new string[length + increase];

            for (int i = 0; i < length; i++)
            {
                temp_array[i] = oldArray[i];
            }

            start = oldArray.Length;
            if (start < temp_array.Length)
            {
                for (int i = start; i < temp_array.Length; i++)
                {
                    temp_array[i] = "";
                }
            }

            return temp_array;
        }

        /// <summary>
        /// The same grow-and-copy as for strings, with the added slots holding 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int start;
            int[] temp_array;
            int length = oldArray.Length;

            temp_array = new int[length + increase];

            for (int i = 0; i < length; i++)
            {
                temp_array[i] = oldArray[i];
            }

            start = oldArray.Length;
            if (start < temp_array.Length)
            {
                for (int i = start; i < temp_array.Length; i++)
                {
                    temp_array[i] = 0;
                }
            }

            return temp_array;
        }

        /// <summary>
        /// The same grow-and-copy for Int16 values, with the added slots holding 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int start;
            short[] temp_array;
            int length = oldArray.Length;

            temp_array = new short[length + increase];

            for (int i = 0; i < length; i++)
            {
                temp_array[i] = oldArray[i];
            }

            start = oldArray.Length;
            if (start < temp_array.Length)
            {
                for (int i = start; i < temp_array.Length; i++)
                {
                    temp_array[i] = 0;
                }
            }

            return temp_array;
        }

        /// <summary>
        /// The same grow-and-copy for Int64 values, with the added slots holding 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int start;
            long[] temp_array;
            int length = oldArray.Length;

            temp_array = new long[length + increase];

            for (int i = 0; i < length; i++)
            {
                temp_array[i] = oldArray[i];
            }

            start = oldArray.Length;
            if (start < temp_array.Length)
            {
                for (int i = start; i < temp_array.Length; i++)
                {
                    temp_array[i] = 0;
                }
            }

            return temp_array;
        }

        /// <summary>
        /// The same grow-and-copy for booleans, with the added slots holding false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int start;
            bool[] temp_array;
            int length = oldArray.Length;

            temp_array = new bool[length + increase];

            for (int i = 0; i < length; i++)
            {
                temp_array[i] = oldArray[i];
            }

            start = oldArray.Length;
            if (start < temp_array.Length)
            {
                for (int i = start; i < temp_array.Length; i++)
                {
                    temp_array[i] = false;
                }
            }

            return temp_array;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int start;
            DateTime[] temp_array;
            int length = oldArray.Length;

            temp_array = new DateTime[length + increase];

            for (int i = 0; i < length; i++)
            {
                temp_array[i] = oldArray[i];
            }

            start = oldArray.Length;
            if (start < temp_array.Length)
            {
                for (int i = start; i < temp_array.Length; i++)
                {
                    // DateTime.Now is read once per slot, so the added dates can differ by a few
                    // ticks.
                    DateTime dateTime = DateTime.Now;
                    temp_array[i] = dateTime;
                }
            }

            return temp_array;
        }

        /// <summary>
        /// The same grow-and-copy for doubles, with the added slots holding 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int start;
            double[] temp_array;
            int length = oldArray.Length;

            temp_array = new double[length + increase];

            for (int i = 0; i < length; i++)
            {
                temp_array[i] = oldArray[i];
            }

            start = oldArray.Length;
            if (start < temp_array.Length)
            {
                for (int i = start; i < temp_array.Length; i++)
                {
                    temp_array[i] = 0;
                }
            }

            return temp_array;
        }

        /// <summary>
        /// Without a cancellation the end is placed 100 periods of length months after the start.
        /// With one, the end moves forward one period at a time until it is no earlier than
        /// cancelDate plus cancelTime months, for at most 1000 periods.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }

            DateTime agreementEndDate = agreementStart.AddMonths(length);
            DateTime calcCancelDate = cancelDate.AddMonths(cancelTime);

            for (short i = 0; i < 999; i++)
            {
                if (calcCancelDate > agreementEndDate)
                {
                    // After the pass with loop counter i the end is start + (i + 2) × length
                    // months. With length 12 and a notice running out 30 months after the start,
                    // the end settles at 36 months.
                    agreementEndDate = agreementStart.AddMonths(length * (i + 2));
                }
            }

            return agreementEndDate;
        }

        /// <summary>
        /// Shows the localised no-permission text under the strStandard_Message title. An unmatched
        /// language uses the last text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string retval;

            if (selectedLanguage == "en")
            {
                retval = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                retval = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                retval = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                retval = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                retval = "Användaren saknar behörighet.";
            }

            MessageBox.Show(retval, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Turns an address into readable words. Text without a dot is returned as it is. Otherwise
        /// dots become spaces, everything from the first '@' is dropped, and only words longer than
        /// four characters with no ':', '/' or ',' are kept and joined with spaces.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string originalAddress = address;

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

            // An address that starts with '@' leaves nothing, so the original text is returned.
            if (String.IsNullOrEmpty(address.Trim()))
            {
                return originalAddress;
            }

            string[] temp = GetWords(address, " ");
            string origi = "";

            for (short j = 0; j < temp.Length; j++)
            {
                // Words of lengths 5, 2 and 6 give only the first and the third word. A part such
                // as one with "://" is dropped because of the ':'.
                if (temp[j].Length > 4 && !temp[j].Contains(":") && !temp[j].Contains("/") && !temp[j].Contains(","))
                {
                    if (origi != "")
                    {
                        origi = origi + " ";
                    }

                    origi = origi + temp[j];
                }
            }

            // When no word qualifies, the caller gets the untouched original text.
            if (origi == "")
            {
                return originalAddress;
            }
            
            return origi;
        }

        public void ProcessStart()
        {
            // Sets the wait cursor on the form. It stays until ProcessStop is called, so calls
            // should come in pairs.
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory as three length-prefixed BinaryWriter
        /// strings: the date text in the current culture, then the internal text, then the
        /// exception text. Readers must read them back in that order. It tries up to
        /// maxSaveAttempts times, waits timeBetweenSaveLoad milliseconds after each failure, and
        /// returns true on the first success.
        /// </summary>
        private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileStream = null;

            for (short i = 0; i < maxSaveAttempts; i++)
            {
                try
                { 
                    // FileMode.Append creates the file if it does not exist and positions writes
                    // at its end.
                    fileStream = new System.IO.FileStream(binDirectory + @"ErrorLog.bin", System.IO.FileMode.Append);

                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);

                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);

                    //Alltid stänga efter ... annars räcker detta för att ev korrupt filen.
                    fileStream.Close();

                    return true;
                }

                catch (Exception)
                {
                    try
                    {
                        // fileStream is still null if the constructor failed, and the resulting
                        // exception is swallowed here.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            //Alltid stänga efter ... annars räcker detta för att ev korrupt filen.
            try
            {
                // Runs only after every attempt failed. With maxSaveAttempts at 0 or below, it is
                // reached at once and false is returned.
                fileStream.Close();
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Passes the three amounts through ConvertToPrice, the price including VAT with true as
        /// third argument and the other two with false. It reads them back as doubles and returns
        /// the price including VAT minus VAT minus the price excluding VAT.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            //Localisation problem when parsing to double, replace ',' with correct seperator
            string localSeperator = "";
            // Formatting 1.2 in the current culture reveals whether ',' or '.' is the decimal
            // separator.
            string str = System.Convert.ToString(1.2);
            if (str.Contains(",") == true) { localSeperator = ","; }
            if (str.Contains(".") == true) { localSeperator = "."; }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", localSeperator).Replace(".", localSeperator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", localSeperator).Replace(".", localSeperator));

            double retval = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", localSeperator).Replace(".", localSeperator)) - dblVat - dblPriceExcl;

            // A non-zero difference is pushed 0.00001 further from zero, so 0.3 becomes 0.30001.
            // Zero stays zero.
            if (retval > 0)
            {
                retval = retval + 0.00001;
            }

            else if (retval < 0)
            {
                retval = retval - 0.00001;
            }

            return retval;
        }

        private bool CheckValidInternetCharacters(string @string)
        {
            // Without the flag, '@' counts as valid.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Checks if characters are valid to use in html/mail.
        /// </summary>
        /// <param name="string">The string to check</param>
        /// <param name="email">If it is an email you need to check</param>
        /// <returns>bool</returns>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            // Encoding.ASCII turns every non-ASCII character into '?' (63), which the test
            // accepts. Accepted characters are letters, digits and . ! # $ % & ' * + - / = ? ^ _ `
            // { | } ~, plus '@' when email is set. Space, quotes, ( ) , : ; < > [ \ ] and control
            // characters fail. An empty string gives true.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            foreach (byte b in bytes)
            {
                //not so nice but it's fastest ....
                if (b == 46 || ((b > 64 && b < 91) || (b > 96 && b < 123) || (b > 47 && b < 58) || b == 33 || (b > 34 && b < 40) || b == 42 || b == 43 || b == 45 || b == 47 || (email == true && b == 64) || b == 61 || b == 63 || (b > 93 && b < 97) || (b > 122 && b < 127) || b == 140 || b == 142 || b == 156 || b == 158 || b == 159 || b >= 192))
                {
                }

                else
                {
                    return false;
                }
            }

            return true;
        }

        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            // The step grows with the value: 150 gets 10 and 1500 gets 100. At 200000 or more the
            // current increment is kept.
            if (numericUpDown.Value < 20)
            {
                numericUpDown.Increment = 1;
            }

            else if (numericUpDown.Value < 200)
            {
                numericUpDown.Increment = 10;
            }

            else if (numericUpDown.Value < 2000)
            {
                numericUpDown.Increment = 100;
            }

            else if (numericUpDown.Value < 20000)
            {
                numericUpDown.Increment = 1000;
            }

            else if (numericUpDown.Value < 200000)
            {
                numericUpDown.Increment = 10000;
            }
        }

        private void ValidateLabelChange(Label label)
        {
            // Colours a label to mark that its value was changed.
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the colours of the drop-down calendar are changed, not the colour of the text
            // in the closed picker.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and then strips leading zeros, so "007" becomes "7" and "0" or "000"
        /// becomes "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int length = @string.Length;

            for (int i = 0; i < length && @string.Length > 0 && @string.Substring(0, 1) == "0"; i++)
            {
                @string = @string.Substring(1, @string.Length - 1);
            }

            return @string;
        }
    }
}
