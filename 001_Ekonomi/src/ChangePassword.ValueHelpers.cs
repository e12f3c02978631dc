/*
 * Collects helper routines for the ChangePassword form: keeping a window on the visible desktop,
 * computing mod-11 check digits, filtering typed text into integer or decimal strings with
 * optional clamping, price, VAT and agreement arithmetic rounded to cents, growing arrays by
 * copying, and small UI helpers for list views, numeric spinners, labels and the wait cursor. Most
 * methods work only on their arguments, while the rest read form-level fields such as
 * selectedLanguage for message text, autoScaleRatioX and autoScaleRatioY for minimum-size scaling,
 * colorChangedText, and binDirectory with maxSaveAttempts and timeBetweenSaveLoad for the error
 * log. GetInformationIpAddress records lookup failures through SaveErrorLogEntry, and several
 * methods hand splitting or formatting to GetWords, CountWords, OnlyKeepNumbersInString and
 * ConvertToPrice. The shorter overloads fill in defaults and forward to the fullest variant.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace Ekonomi
{
    public partial class ChangePassword : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pulls the form back onto the desktop and then enlarges its minimum size for scaled
        /// displays. The steps run in a fixed order: an optional reset for far-off positions,
        /// clamping the right and bottom edges, clamping the left and top edges, shrinking oversize
        /// dimensions, and finally scaling MinimumSize. Each later step works on the location or
        /// size left by the earlier ones.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            bool primaryScreen = true;
            // Width is the sum of every screen's working-area width, so two 1920-pixel screens
            // give 3840, treated as one strip starting at zero. Height comes from the primary
            // screen only, and 700 remains only if no screen reports itself as primary.
            int totalWidth = 0;
            int totalHeight = 700;

            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.Primary == primaryScreen)
                {
                    totalHeight = screen.WorkingArea.Height;
                }

                totalWidth += screen.WorkingArea.Width;
            }

            // A form whose top-left corner lies within 3 pixels of the right or bottom limit, or
            // beyond it, is treated as lost. Answering No leaves the form where it is and skips
            // every later correction, including the size scaling.
            if (totalWidth < form.Location.X + 3 || totalHeight < form.Location.Y + 3)
            {
                string question;

                if (selectedLanguage == "en")
                {
                    question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                // After Yes the form sits at (3, 3), and the edge and size checks below still run
                // on that position.
                form.Location = new System.Drawing.Point(3, 3);
            }
            // Slides the form left so its right edge meets the limit, but never to an X below 3.
            // For a 3840-wide strip and an 800-wide form at X 3500, X becomes 3040.
            if (form.Location.X + form.Width > totalWidth)
            {
                int x = totalWidth - form.Width;

                if (x < 3)
                {
                    x = 3;
                }

                form.Location = new System.Drawing.Point(x, form.Location.Y);
            }
            if (form.Location.Y + form.Height > totalHeight)
            {
                int y = totalHeight - form.Height;

                if (y < 3)
                {
                    y = 3;
                }

                form.Location = new System.Drawing.Point(form.Location.X, y);
            }
            // VirtualScreen.Left and Top can be negative when a monitor sits left of or above the
            // primary one. These checks therefore catch only positions beyond the whole virtual
            // desktop and snap them to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }
            // A form larger than the area is shrunk to leave a 3-pixel margin on each side, but
            // never below its MinimumSize, so it can still overflow.
            if (form.Width > totalWidth)
            {
                int x = totalWidth - 6;

                if (x < form.MinimumSize.Width)
                {
                    x = form.MinimumSize.Width;
                }

                form.Size = new System.Drawing.Size(new System.Drawing.Point(x, form.Height));
            }
            if (form.Height > totalHeight)
            {
                int y = totalHeight - 6;

                if (y < form.MinimumSize.Height)
                {
                    y = form.MinimumSize.Height;
                }
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, y));
            }
            // Scaling runs only when a ratio field exceeds 1 and the form is resizable in at least
            // one direction. The factor keeps part of the extra scale: with autoScaleRatioX 1.5
            // and ratioX 0.25 the factor is 1.125, so a 400-pixel minimum width becomes 450. A
            // MaximumSize of 0 means no limit, so the cap applies only when it is positive, and a
            // fixed axis keeps its minimum.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double autoScaleX = ((autoScaleRatioX - 1) * ratioX) + 1;
                    double autoScaleY = ((autoScaleRatioY - 1) * ratioY) + 1;
                    int width = form.MinimumSize.Width;
                    int height = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * autoScaleX);

                        if (width > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                        {
                            width = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * autoScaleY);

                        if (height > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                        {
                            height = form.MaximumSize.Height;
                        }
                    }
                    // MinimumSize is rescaled from its current value, so each further call
                    // enlarges it again by the same factor until the maximum caps it.
                    form.MinimumSize = new System.Drawing.Size(width, height);
                }
            }
        }
        /// <summary>
        /// CheckFormValues with default ratios.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            // The defaults scale width by a quarter of the extra ratio and height by half.
            CheckFormValues(form, 0.25, 0.5);
        }
        /// <summary>
        /// Computes one mod-11 check character for a digit string, applying weights from the
        /// rightmost digit. The weights are either the cycle 2,3,4,5,6,7,2,… or, when multipliers
        /// holds digits, those digits in order, with the first weight going to the last digit. An
        /// empty number after filtering gives "". A remainder of 0 yields "0", a remainder of 1
        /// yields charX, and any other remainder r yields 11 − r. Example: "123" reversed is 3,2,1,
        /// weights 2,3,4 give 16, 16 mod 11 is 5, so the result is "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (String.IsNullOrEmpty(number))
            {
                return "";
            }

            int sum, i;
            double mod;
            short multiplier, j, k, l;
            int[] numbers;

            // Doubling the weight string until it is at least as long as the number lets a short
            // pattern repeat over a long number. Only the first number.Length weights are read.
            if (multipliers.Length > 0)
            {
                k = 0;

                for (; multipliers.Length < number.Length; k++)
                {
                    multipliers += multipliers;
                }
            }
            numbers = new int[number.Length];
            i = 0;

            for (; i < numbers.Length; i++)
            {
                numbers[i] = 0;
            }
            l = 0;

            for (; l < number.Length; l++)
            {
                // Reverses the digits so index 0 holds the rightmost digit, which is where both
                // weighting schemes start.
                numbers[(int)l] = Convert.ToInt32(number.Substring(number.Length - l - 1, 1));
            }
            multiplier = 2;
            sum = 0;

            if (multipliers == "")
            {
                for (j = 0; j < numbers.Length; j++)
                {
                    sum += numbers[j] * multiplier;
                    multiplier++;

                    if (multiplier > 7)
                    {
                        multiplier = 2;
                    }
                }
            }
            else
            {
                for (j = 0; j < numbers.Length; j++)
                {
                    sum += Convert.ToInt32(multipliers.Substring(j, 1)) * numbers[j];
                }
            }
            // The remainder is found as the fractional part of sum / 11, since the next line
            // subtracts the integer quotient. The tolerance absorbs floating-point error when the
            // sum divides evenly.
            mod = Convert.ToDouble(sum) / 11;
            mod -= Convert.ToDouble(sum / 11);

            if (mod < 0.001 && mod > -0.001)
            {
                return "0";
            }

            // mod * 11 is close to a whole number, and Convert.ToInt16 rounds it, so 5.9999 still
            // counts as 6.
            mod = 11 - (mod * 11);
            return Convert.ToInt16(mod) == 10 ? charX : Convert.ToInt16(mod).ToString();
        }
        /// <summary>
        /// GetMod11 with charX set to 'X'.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// GetMod11 with multipliers blank and charX set to 'X'.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// GetIntFromString without parameters max.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        /// <summary>
        /// GetIntFromString without parameters max and allowNegative.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        /// <summary>
        /// GetIntFromString with limits max and min. The limits apply only if max > 0 or min < 0.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // Keeps only digits and a minus sign in the first position of the trimmed input, so
            // "12-3" becomes "123". A minus is accepted when min is negative, or when negatives
            // are allowed and no positive max is given. Clamping runs when max > 0 or min < 0.
            // Text that does not parse, such as "" or a lone "-", becomes 0 before clamping, and
            // the upper limit is checked before the lower. Example: "ab1234" with max 100 and min
            // 0 gives "1234", clamped to "100". Without limits the filtered text is returned as
            // is, possibly empty.
            bool minusSetAgreement;

            if (min < 0 || (allowNegative == true && max <= 0))
            {
                minusSetAgreement = true;
            }
            else
            {
                minusSetAgreement = false;
            }

            @string = @string.Trim();
            string stringInteger = "";
            string temporary;

            for (short s = 0; s < @string.Length; s++)
            {
                temporary = @string.Substring(s, 1);

                if (temporary == "0" || temporary == "1" || temporary == "2" || temporary == "3" ||
                    temporary == "4" || temporary == "5" || temporary == "6" || temporary == "7" ||
                    temporary == "8" || temporary == "9" ||
                    (temporary == "-" && minusSetAgreement == true && s == 0))
                {
                    stringInteger += temporary;
                }
            }
            if (max > 0 || min < 0)
            {
                long integer = 0;

                try
                {
                    integer = Convert.ToInt64(stringInteger);
                }
                catch (Exception)
                {
                }
                if (integer > max)
                {
                    integer = max;
                }
                else if (integer < min)
                {
                    integer = min;
                }

                stringInteger = integer.ToString();
            }

            return stringInteger;
        }
        /// <summary>
        /// GetIntFromString without parameter min.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            // With negatives allowed the range is symmetric, from -max to max. A max of 0 then
            // disables clamping while still permitting a leading minus.
            if (allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }

            return GetIntFromString(@string, allowNegative, max, 0);
        }
        /// <summary>
        /// GetDoubleFromString without parameters max.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        /// <summary>
        /// GetDoubleFromString without parameters max and allowNegative.
        /// </summary>
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// GetDoubleFromString with max (min = -max). '0' means not to set any upper limits.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            // minusSetAgreement is always true here, so the comparisons with allowNegative reduce
            // to testing allowNegative itself.
            bool minusSetAgreement = true;

            @string = @string.Trim();
            string temporary;
            string stringDouble = "";
            double doubleDouble;
            short s;
            double doubleMax;
            string multiplicationSign = 12.34.ToString();
            bool decimalSymbolSet = false;

            // Keeps digits, a leading minus when negatives are allowed, and only the first comma
            // or period. Later separators are dropped, so "1.234,5" becomes "1.2345".
            for (s = 0; s < @string.Length; s++)
            {
                temporary = @string.Substring(s, 1);

                if (temporary == "0" || temporary == "1" || temporary == "2" || temporary == "3" ||
                    temporary == "4" || temporary == "5" || temporary == "6" || temporary == "7" ||
                    temporary == "8" || temporary == "9" ||
                    (temporary == "-" && allowNegative == minusSetAgreement && s == 0) ||
                    ((temporary == "," || temporary == ".") && decimalSymbolSet == false))
                {
                    stringDouble = stringDouble + temporary;

                    if (temporary == "," || temporary == ".")
                    {
                        decimalSymbolSet = true;
                    }
                }
            }
            // This block runs only when max is nonzero. With max 0 the filtered text is returned
            // with whichever separator the user typed.
            if (max != -0 || max != 0)
            {
                if (multiplicationSign.Contains(","))
                {
                    stringDouble = stringDouble.Replace(".", ",");
                }
                else if (multiplicationSign.Contains("."))
                {
                    stringDouble = stringDouble.Replace(",", ".");
                }

                doubleDouble = 0;

                try
                {
                    doubleDouble = Convert.ToDouble(stringDouble);
                }
                catch (Exception)
                {
                }
                // Text that fails to parse counts as 0. The value is capped at max, then floored
                // at -max when negatives are allowed, or at 0 otherwise, and finally formatted
                // back in the current culture.
                if (doubleDouble > max)
                {
                    doubleDouble = max;
                }

                if (allowNegative == minusSetAgreement)
                {
                    doubleMax = -max;

                    if (doubleDouble < doubleMax)
                    {
                        doubleDouble = doubleMax;
                    }
                }
                else if (allowNegative == false && doubleDouble < 0)
                {
                    doubleDouble = 0;
                }
                stringDouble = doubleDouble.ToString();
            }

            return stringDouble;
        }
        /// <summary>
        /// Checks that the string is numeric, in groups of ten digits when it is longer than eleven characters.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            // Short strings must parse as a positive Int64, so "0", "" and negative numbers return
            // false.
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
            // Longer strings are checked in ten-character chunks, each parsed as Int64, and the
            // zero padding lets the last chunk be read in full. A 25-character string gives 3
            // chunks, the third holding 5 real characters and 5 zeros. A 20-character string also
            // gives 3 chunks, the last made only of padding.
            short groups = (short)((@string.Length / 10) + 1);
            string temporary;

            @string += "000000000000000000000";

            for (short s = 0; s < groups; s++)
            {
                temporary = @string.Substring(s * 10, 10);

                try
                {
                    Convert.ToInt64(temporary);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Deletes the selected listView.Items from listView and
        /// selects the next listView item.
        /// </summary>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            // Walks from the last item down so that removing an item never shifts the indices
            // still to be visited. maximum ends as the lowest removed index, or as the last index
            // when nothing is selected.
            bool stateSelected = true;
            int index;
            int maximum = listView.Items.Count - 1;
            index = listView.Items.Count - 1;

            if (index > -1)
            {
                do
                {
                    if (listView.Items[index].Selected == stateSelected)
                    {
                        maximum = index >= maximum ? maximum : index;
                        listView.Items.RemoveAt(index);
                    }

                    index--;
                }
                while (index > -1);
            }
            // Selects the item now sitting where the lowest removed one was, that is the one that
            // followed it, or the last item if the removals ran past the end. Example: five items
            // with 1 and 3 selected leave three, and index 1, the former item 2, is selected and
            // the list gets focus.
            if (listView.Items.Count >= 1)
            {
                if (!((listView.Items.Count - 1) < maximum))
                {
                    listView.Items[maximum].Selected = true;
                }
                else
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }

                listView.Select();
            }
        }
        private string GetInformationOsVersion()
        {
            string type;
            OperatingSystem operatingSystem = Environment.OSVersion;
            PlatformID platform = operatingSystem.Platform;

            // Any platform other than the three Win32 values falls into the final label.
            if (platform == PlatformID.Win32NT)
            {
                type = "Win32NT";
            }
            else if (platform == PlatformID.Win32S)
            {
                type = "Win32S";
            }
            else if (platform == PlatformID.Win32Windows)
            {
                type = "Win32Windows";
            }
            else
            {
                type = "WinCE";
            }

            Version osVersion = operatingSystem.Version;

            if (osVersion != null)
            {
                // The other parts are cast to short, so values above 32767 wrap around. The
                // revision shown comes from the OS version and is kept as int.
                short build = (short)osVersion.Build;
                short major = (short)osVersion.Major;
                short minor = (short)osVersion.Minor;
                int revision = osVersion.Revision;

                // The parts are joined as major.minor.revision.build, so the build comes last. For
                // example, 6.1 with build 7601 and revision 0 reads "Win32NT 6.1.0.7601".
                type = type + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();

                // A release name is appended only for known major and minor pairs, and some pairs
                // also require an exact build. Other combinations, such as 5.1 with a build other
                // than 2600, get no name.
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        type += " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        type += " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        type += " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        type += " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            type += " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            type += " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            type += " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            type += " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        type += " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        type += " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    type += " (Windows 10)";
                }
            }

            return type;
        }
        /// <summary>
        /// Returns the first local-host address that looks like dotted IPv4, or "" when none is
        /// found. A failure of GetHostName is also written to the error log and returns "".
        /// </summary>
        private string GetInformationIpAddress()
        {
            string[] array;
            string hostname = "";

            try
            {
                hostname = System.Net.Dns.GetHostName();
            }
            catch (Exception error)
            {
                System.DateTime dateTime = System.DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", error.Message);

                return "";
            }

            System.Net.IPHostEntry ipHost = System.Net.Dns.GetHostEntry(hostname);

            for (short s = 0; s < ipHost.AddressList.Length; s++)
            {
                string ipString = ipHost.AddressList[s].ToString();

                // Reaching the loopback address ends the search with "", even if a usable address
                // follows later in the list.
                if (ipString == "127.0.0.1")
                {
                    return "";
                }

                // An address passes only if, with its dots turned into spaces, it splits into four
                // words, each at most three characters long and parsing as a number below 1000.
                string ipValidationString = ipString.Replace(".", " ");

                if (CountWords(ipValidationString) == 4)
                {
                    array = GetWords(ipValidationString);

                    if (array[0].Length < 4 && array[1].Length < 4 && array[2].Length < 4 && array[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(array[0]) < 1000 && Convert.ToInt16(array[1]) < 1000 && Convert.ToInt16(array[2]) < 1000 && Convert.ToInt16(array[3]) < 1000)
                            {
                                return ipString;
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
        private string ProperSqlString(string text, int maxLength)
        {
            // null gives "". Straight apostrophes become acute accents and curly braces become
            // parentheses, so the text carries no single quotes or braces into SQL text. It is
            // then cut to maxLength characters.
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
        /// All text to function ProperSqlString. Maximum lenght = 999.999.999.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }
        /// <summary>
        /// discount is a percentage turned into a factor, so 10 becomes 0.9. With billIntervallDays
        /// below 1, price is treated as a yearly price charged for billIntervall months; otherwise
        /// it is charged for that many days of a 366-day year. The result is rounded to cents with
        /// Convert.ToInt64, which rounds halves to even. Example: price 1200, amount 1, discount 10
        /// and interval 3 give 270.00, while 30 days instead give 88.5245…, returned as 88.52.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double agreementPrice;

            if (billIntervallDays < 1)
            {
                agreementPrice = amount * billIntervall * price * discount / 12;
            }
            else
            {
                agreementPrice = amount * billIntervallDays * price * discount / 366;
            }

            return Convert.ToDouble(Convert.ToInt64(agreementPrice * 100)) / 100;
        }
        /// <summary>
        /// Adds VAT given as a percentage, so 100 at 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return ((vat + 100) * price) / 100;
        }
        /// <summary>
        /// Reverses CalculatePriceInclVat, so 125 at 25 gives 100. Neither method rounds.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return (100 / (vat + 100)) * priceIncl;
        }
        /// <summary>
        /// The VAT amount is rounded to cents: 19.99 at 25 percent is 4.9975, returned as 5.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }
        /// <summary>
        /// Line total after a percentage discount, rounded to cents: 19.99 × 3 at a 5 percent
        /// discount is 56.9715, returned as 56.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
        }
        /// <summary>
        /// Returns a new array that is increase elements longer, with the old values copied in
        /// order and the new slots set to "". The caller must use the returned array, since
        /// oldArray is left as it was.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int s;
            int length = oldArray.Length;
            string[] newArray = new string[length + increase];

            for (s = 0; s < length; s++)
            {
                newArray[s] = oldArray[s];
            }

            for (s = oldArray.Length; s < newArray.Length; s++)
            {
                newArray[s] = "";
            }

            return newArray;
        }
        /// <summary>
        /// Same pattern as IncreaseStringArray, with new slots holding 0. The short, long, bool and
        /// double versions below work the same way, using zero or false.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int s;
            int length = oldArray.Length;
            int[] newArray = new int[length + increase];

            for (s = 0; s < length; s++)
            {
                newArray[s] = oldArray[s];
            }

            for (s = oldArray.Length; s < newArray.Length; s++)
            {
                newArray[s] = 0;
            }

            return newArray;
        }
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int s;
            int length = oldArray.Length;
            short[] newArray = new short[length + increase];

            for (s = 0; s < length; s++)
            {
                newArray[s] = oldArray[s];
            }

            for (s = oldArray.Length; s < newArray.Length; s++)
            {
                newArray[s] = 0;
            }

            return newArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int s;
            int length = oldArray.Length;
            long[] newArray = new long[length + increase];

            for (s = 0; s < length; s++)
            {
                newArray[s] = oldArray[s];
            }

            for (s = oldArray.Length; s < newArray.Length; s++)
            {
                newArray[s] = 0;
            }

            return newArray;
        }
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int s;
            int length = oldArray.Length;
            bool[] newArray = new bool[length + increase];

            for (s = 0; s < length; s++)
            {
                newArray[s] = oldArray[s];
            }

            for (s = oldArray.Length; s < newArray.Length; s++)
            {
                newArray[s] = false;
            }

            return newArray;
        }
        /// <summary>
        /// New slots get DateTime.Now, read separately for each slot, so their values can differ
        /// slightly.
        /// </summary>
        private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase)
        {
            int s;
            int length = oldArray.Length;
            System.DateTime[] newArray = new System.DateTime[length + increase];

            for (s = 0; s < length; s++)
            {
                newArray[s] = oldArray[s];
            }

            for (s = oldArray.Length; s < newArray.Length; s++)
            {
                newArray[s] = System.DateTime.Now;
            }

            return newArray;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int s;
            int length = oldArray.Length;
            double[] newArray = new double[length + increase];

            for (s = 0; s < length; s++)
            {
                newArray[s] = oldArray[s];
            }

            for (s = oldArray.Length; s < newArray.Length; s++)
            {
                newArray[s] = 0;
            }

            return newArray;
        }
        /// <summary>
        /// Calculate end date for last order agreement. If canceled, return corrected end date.
        /// </summary>
        private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime)
        {
            // Without cancellation the end is pushed length × 100 months ahead, far beyond any
            // normal term. When canceled, the end moves forward in whole terms of length months
            // from agreementStart until it is no earlier than the notice end, cancelDate plus
            // cancelTime months. Example: a 12-month term started at month 0 and canceled at month
            // 14.5 with 3 months' notice has its notice end at 17.5; the end at month 12 is too
            // early, so it becomes month 24.
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }

            short s;
            System.DateTime agreementEndDate = agreementStart.AddMonths(length);
            System.DateTime canceledAgreementEndDate = cancelDate.AddMonths(cancelTime);

            // The loop always makes 999 passes, so at most 1000 terms are reached. Once the end
            // passes the notice end, the condition stays false.
            for (s = 0; s < 999; s++)
            {
                if (canceledAgreementEndDate > agreementEndDate)
                {
                    agreementEndDate = agreementStart.AddMonths(length * (s + 2));
                }
            }

            return agreementEndDate;
        }
        private void NoUserAccessMessage()
        {
            string message;

            // Picks the message by the selectedLanguage code, with the final branch covering every
            // other code. The caption comes from strStandard_Message.
            if (selectedLanguage == "en")
            {
                message = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                message = "Användaren saknar behörighet.";
            }

            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Returns a string from an internet address without protocol and something after an '@' sign.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string originalAddress = address;

            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
            short s;
            string[] words;
            string stringFromInternetAddress = "";

            for (s = 0; s < address.Length; s++)
            {
                if (address.Substring(s, 1) == "@")
                {
                    address = address.Substring(0, s);

                    break;
                }
            }
            if (String.IsNullOrEmpty(address.Trim()))
            {
                return originalAddress;
            }
            words = GetWords(address, " ");

            for (s = 0; s < words.Length; s++)
            {
                if (words[s].Length > 4 && !words[s].Contains(":") && !words[s].Contains("/") && !words[s].Contains(","))
                {
                    if (stringFromInternetAddress != "")
                    {
                        stringFromInternetAddress += " ";
                    }

                    stringFromInternetAddress += words[s];
                }
            }
            if (stringFromInternetAddress == "")
            {
                return originalAddress;
            }

            return stringFromInternetAddress;
        }
        /// <summary>
        /// Appends one record of three length-prefixed strings to ErrorLog.bin under binDirectory:
        /// the date in the current culture's text form, internalError and exceptionError. A reader
        /// must read them back in that order. Each failed try closes any opened stream and waits
        /// timeBetweenSaveLoad before the next of up to maxSaveAttempts tries, and false means
        /// every try failed.
        /// </summary>
        private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileStream = null;
            System.IO.BinaryWriter binaryWriter;

            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                try
                {
                    fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    binaryWriter = new System.IO.BinaryWriter(fileStream);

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
        /// Start process. Set cursor to busy.
        /// </summary>
        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }
        /// <summary>
        /// Stops process. Set cursor to default.
        /// </summary>
        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool setAgreement = true;
            string decimalString = "";
            double dblRoundOff;
            string multiplicationSign = (1.2).ToString();

            if (multiplicationSign.Contains(",") == setAgreement)
            {
                decimalString = ",";
            }
            if (multiplicationSign.Contains(".") == setAgreement)
            {
                decimalString = ".";
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalString).Replace(".", decimalString));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalString).Replace(".", decimalString));
            dblRoundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalString).Replace(".", decimalString)) - dblVat - dblPriceExcl;

            if (dblRoundOff > 0)
            {
                dblRoundOff += 0.001 / 100;
            }
            else if (dblRoundOff < 0)
            {
                dblRoundOff -= 0.001 / 100;
            }

            return dblRoundOff;
        }
        /// <summary>
        /// Converts the text to ASCII bytes and accepts it only if every byte is allowed. Allowed
        /// are letters, digits, '.', '!', '#' through the apostrophe, '*', '+', '-', '/', '=', '?',
        /// '^', '_', '`' and '{' through '~', plus '@' when email is true. Spaces, double quotes,
        /// parentheses, commas, colons, semicolons, angle brackets, square brackets and backslash
        /// are rejected, and an empty string returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte[] bytes = System.Text.ASCIIEncoding.ASCII.GetBytes(@string);

            for (int d = 0; d < bytes.Length; d++)
            {
                byte @byte = bytes[d];

                if (@byte == 46 || (@byte > 64 && @byte < 91) || (@byte > 96 && @byte < 123) ||
                    (@byte > 47 && @byte < 58) || @byte == 33 || (@byte > 34 && @byte < 40) ||
                    @byte == 42 || @byte == 43 || @byte == 45 || @byte == 47 ||
                    @byte == 61 || @byte == 63 || (@byte == 64 && email == true) ||
                    (@byte > 93 && @byte < 97) || (@byte > 122 && @byte < 127) ||
                    @byte == 140 || @byte == 142 || @byte == 156 || @byte == 158 ||
                    @byte == 159 || @byte >= 192)
                {
                    continue;
                }

                return false;
            }

            return true;
        }
        /// <summary>
        /// CheckValidInternetCharacters without @-parameter.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            // Passing true means '@' is accepted.
            return CheckValidInternetCharacters(@string, true);
        }
        /// <summary>
        /// Sets the NumericUpDown's Increment.
        /// </summary>
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            // Chooses the step from the current value: below 20 it steps by 1, below 200 by 10,
            // and so on up to steps of 10000 below 200000. At 200000 or more the Increment is left
            // as it was. Example: a value of 150 gets an Increment of 10, and negative values fall
            // into the first band.
            int limit1 = 20;
            int stepSize1 = 1;
            int limit2 = 200;
            int stepSize2 = 10;
            int limit3 = 2000;
            int stepSize3 = 100;
            int limit4 = 20000;
            int stepSize4 = 1000;
            int limit5 = 200000;
            int stepSize5 = 10000;

            if (numericUpDown.Value < limit1)
            {
                decimal i = (decimal)stepSize1;
                numericUpDown.Increment = i;
            }
            else if (numericUpDown.Value < limit2)
            {
                decimal i = (decimal)stepSize2;
                numericUpDown.Increment = i;
            }
            else if (numericUpDown.Value < limit3)
            {
                decimal i = (decimal)stepSize3;
                numericUpDown.Increment = i;
            }
            else if (numericUpDown.Value < limit4)
            {
                decimal i = (decimal)stepSize4;
                numericUpDown.Increment = i;
            }
            else if (numericUpDown.Value < limit5)
            {
                decimal i = (decimal)stepSize5;
                numericUpDown.Increment = i;
            }
        }
        /// <summary>
        /// Changes label text color according to program settings.
        /// </summary>
        private void ValidateLabelChange(System.Windows.Forms.Label label)
        {
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Changes DateTimePicker text color according to program settings.
        /// </summary>
        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        /// <summary>
        /// Trims the text and strips every leading '0', so "0012" becomes "12" and "000" becomes
        /// "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int index;
            int maximum = @string.Length;
            index = 0;

            if (index < maximum)
            {
                do
                {
                    if (@string.Length <= 0)
                    {
                        break;
                    }

                    if (!(@string.Substring(0, 1) == "0"))
                    {
                        break;
                    }

                    @string = @string.Substring(1, @string.Length - 1);
                    index++;

                    if (index >= maximum)
                    {
                        break;
                    }
                }
                while (index < maximum);
            }

            return @string;
        }
    }
}
