/*
 * Keeps a window inside the desktop work area, computes modulus-11 check digits, filters typed
 * text into integer or decimal strings with optional clamping, and does price, VAT and agreement
 * arithmetic rounded to two decimals. It also grows arrays of several element types, builds OS and
 * IP description strings, appends error log entries and sets a few control states. The methods are
 * independent helpers on the form and need no call order. They share form state such as
 * selectedLanguage, autoScaleRatioX and autoScaleRatioY, binDirectory, maxSaveAttempts,
 * timeBetweenSaveLoad and colorChangedText. Most overloads only supply defaults and pass through
 * to one full version that does the work.
 */
using BarcodeLib;
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region method CheckFormValues()
        /// <summary>
        /// Works in three stages: it asks the user before pulling a form whose corner lies off the
        /// desktop back to (3, 3), then fits position and size into the work area, and finally
        /// enlarges MinimumSize by the auto-scale ratio. ratioX and ratioY weight how much of the
        /// scale ratio above 1 is applied to each dimension.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool defaultValue = true;

            // The width limit is the sum of every screen's working-area width, so two screens 1920
            // wide give 3840. The height comes only from the primary screen; 700 is used only if
            // no screen reports Primary.
            int maxWidth = 0;
            int maxHeight = 700;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == defaultValue)
                {
                    maxHeight = screen.WorkingArea.Height;
                }

                maxWidth = screen.WorkingArea.Width + maxWidth;
            }

            // A top-left corner within 3 pixels of the limits, or beyond them, counts as off the
            // desktop. Answering No returns at once, leaving position, size and MinimumSize
            // untouched.
            if ((maxWidth < (form.Location.X + 3)) || (maxHeight < (form.Location.Y + 3)))
            {
                string question;
                // Any language code other than the four tested falls through to the last text.
                if (selectedLanguage == "en")
                    question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // Answering Yes moves the corner to (3, 3), and the fitting below then runs from
                // there.
                form.Location = new System.Drawing.Point(3, 3);
            }

            // Fitting the right and bottom edges runs before the left and top checks, so a form
            // wider than the desktop first goes to x = 3 and is then shrunk below.
            if ((form.Width + form.Location.X) > maxWidth)
            {
                // Example: a limit of 1920, width 800 and X 1500 overflow, since 1500 + 800 >
                // 1920, so X becomes 1120. A form wider than the limit would get a negative X and
                // is held at 3.
                int xPosition = maxWidth - form.Width;
                if (xPosition < 3)
                    xPosition = 3;

                form.Location = new System.Drawing.Point(xPosition, form.Location.Y);
            }

            if ((form.Height + form.Location.Y) > maxHeight)
            {
                int yPosition = maxHeight - form.Height;
                if (yPosition < 3)
                    yPosition = 3;

                form.Location = new System.Drawing.Point(form.Location.X, yPosition);
            }

            // VirtualScreen can start at a negative coordinate when a monitor sits left of or
            // above the primary one, and only positions before that start are reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new System.Drawing.Point(3, form.Location.Y);

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new System.Drawing.Point(form.Location.X, 3);

            if (form.Width > maxWidth)
            {
                // Subtracting 6 leaves 3 pixels on each side at X = 3, but the width never goes
                // below MinimumSize. Example: a limit of 1280 and width 1400 give 1274.
                int newWidth = maxWidth - 6;
                if (newWidth < form.MinimumSize.Width)
                    newWidth = form.MinimumSize.Width;

                form.Size = new System.Drawing.Size(new System.Drawing.Point(newWidth, form.Height));
            }

            if (form.Height > maxHeight)
            {
                int newHeight = maxHeight - 6;
                if (newHeight < form.MinimumSize.Height)
                    newHeight = form.MinimumSize.Height;

                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, newHeight));
            }

            // Runs only when either auto-scale ratio exceeds 1. Because MinimumSize is set last,
            // the form may grow again to meet it after the fitting above.
            if ((autoScaleRatioX > 1) || (autoScaleRatioY > 1))
            {
                // Only a form fixed in both dimensions is skipped. A form fixed in one dimension
                // keeps that dimension's current minimum.
                if ((form.MinimumSize.Width == form.MaximumSize.Width) && (form.MinimumSize.Height == form.MaximumSize.Height))
                    return;

                // With autoScaleRatioX 1.5 and the default weight 0.25, ratio = 0.5 * 0.25 + 1 =
                // 1.125, so a minimum width of 400 becomes 450.
                double ratio = (autoScaleRatioX - 1) * ratioX + 1;
                double ratio2 = (autoScaleRatioY - 1) * ratioY + 1;

                int scaleX = form.MinimumSize.Width;
                int scaleY = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    scaleX = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratio);
                    if (scaleX > form.MaximumSize.Width)
                    {
                        // A MaximumSize dimension of 0 means unlimited in Windows Forms, so the
                        // cap applies only when that dimension is positive.
                        if (form.MaximumSize.Width > 0)
                            scaleX = form.MaximumSize.Width;
                    }
                }

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    scaleY = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratio2);
                    if (scaleY > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                            scaleY = form.MaximumSize.Height;
                    }
                }

                form.MinimumSize = new Size(scaleX, scaleY);
            }
        }

        /// <summary>
        /// The default weights apply a quarter of the extra width ratio and half of the extra
        /// height ratio.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }
        #endregion

        #region method GetMod11()
        /// <summary>
        /// The check digit is 11 minus the weighted digit sum modulo 11. A remainder of 0 gives
        /// "0", and a result of 10 gives charX. Example with default weights for "123": digits from
        /// the right 3, 2, 1 times 2, 3, 4 give 16, 16 mod 11 = 5, so the result is "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);

            number = OnlyKeepNumbersInString(number);

            // A number with no digits after cleaning yields an empty string rather than a check
            // digit.
            if (string.IsNullOrEmpty(number))
                return "";

            if (multipliers.Length > 0)
            {
                // The multiplier string is doubled repeatedly so it is at least as long as number.
                for (int counter = 0; multipliers.Length < number.Length; counter++)
                    multipliers += multipliers;
            }

            // Example for the doubling above: multipliers "21" with a five-digit number grows to
            // "2121" and then to "21212121".
            int[] numbers = new int[number.Length];
            for (int counter = 0; counter < numbers.Length; counter++)
                numbers[counter] = 0;

            // Index 0 holds the last digit, so every later loop walks the number from right to
            // left.
            for (short counter = 0; counter < number.Length; counter++)
                numbers[counter] = Convert.ToInt32(number.Substring(number.Length - counter - 1, 1));

            // Without multipliers the weights cycle 2, 3, 4, 5, 6, 7, 2 and so on, starting at the
            // rightmost digit.
            short mod11 = 2;
            int calculate = 0;
            if (multipliers == "")
            {
                for (short counter = 0; counter < numbers.Length; counter++)
                {
                    calculate += numbers[counter] * mod11;

                    mod11++;
                    if (mod11 > 7)
                        mod11 = 2;
                }
            }
            else
            {
                // The multiplier string is read left to right against the digits read right to
                // left, so its first digit weights the last digit of the number.
                for (short counter = 0; counter < numbers.Length; counter++)
                    calculate += Convert.ToInt32(multipliers.Substring(counter, 1)) * numbers[counter];
            }

            // calculate / 11 is integer division, so the difference is the fractional part of the
            // quotient, which is the remainder divided by 11. A value near zero means the
            // remainder is 0.
            double divide = Convert.ToDouble(calculate) / 11;
            double calclulate2 = divide - Convert.ToDouble(calculate / 11);

            if ((calclulate2 < 0.001) && (calclulate2 > -0.001))
                return "0";

            // 11 minus the fraction times 11 equals 11 minus the remainder, and Convert.ToInt16
            // rounds away floating error such as 5.9999. Example: a sum of 12 gives remainder 1
            // and therefore 10, which returns charX.
            calclulate2 = 11 - (calclulate2 * 11);
            if (Convert.ToInt16(calclulate2) == 10)
                return charX;

            return Convert.ToInt16(calclulate2).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        #endregion

        #region method GetIntFromString()
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0, 0);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0, 0);
        }

        /// <summary>
        /// Keeps only digits and a minus in the first position, silently dropping everything else,
        /// so "1a2" becomes "12". Clamping applies only when max is positive or min negative. With
        /// a negative min and a max of 0, any positive value is clamped to 0.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool defaultValue = true;

            string stringNumber;
            long newValue;

            bool allowMinus;
            // The minus sign is allowed only when allowNegative is set or min is negative.
            if (min < 0 || allowNegative)
                allowMinus = true;
            else
                allowMinus = false;

            // A null argument throws here, because Trim is called on it.
            @string = @string.Trim();

            string new_string = "";
            for (short counter = 0; counter < @string.Length; counter++)
            {
                stringNumber = @string.Substring(counter, 1);
                // The minus is kept only as the very first character of the trimmed text, so "5-3"
                // becomes "53".
                if ((stringNumber == "0") || (stringNumber == "1") || (stringNumber == "2") || (stringNumber == "3") || (stringNumber == "4") || (stringNumber == "5") || (stringNumber == "6") || (stringNumber == "7")
                    || (stringNumber == "8") || (stringNumber == "9") || ((stringNumber == "-") && (allowMinus == defaultValue) && (counter == 0)))
                    new_string += stringNumber;
            }

            // Without bounds the filtered text is returned as is. It may be empty, a lone "-", or
            // keep leading zeros.
            if ((max > 0) || (min < 0))
            {
                newValue = 0;
                try
                {
                    // An empty string, a lone "-" or a value too large for long fails to parse and
                    // leaves 0, which is then clamped.
                    newValue = Convert.ToInt64(new_string);
                }
                catch (Exception exception)
                {
                }

                // Example: "12345" with max 1000 and min 0 returns "1000".
                if (newValue > max)
                    newValue = max;
                else if (newValue < min)
                    newValue = min;

                new_string = newValue.ToString();
            }

            return new_string;
        }

        /// <summary>
        /// With allowNegative the range is symmetric, so max 50 allows -50 to 50. A max of 0 then
        /// sets no bounds at all, because -0 is not negative.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool defaultValue = true;

            if (allowNegative == defaultValue)
                return GetIntFromString(@string, true, max, -max);
            else
                return GetIntFromString(@string, allowNegative, max, 0);
        }
        #endregion

        #region method GetDoubleFromString()
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading minus when allowNegative is true, and only the first comma or
        /// period, so "1.234,5" becomes "1.2345". A nonzero max converts the text to a number,
        /// clamps it and reformats it in the current culture.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool defaultValue = true;

            @string = @string.Trim();

            string stringLetter;
            string new_string = "";
            double value;
            bool DecimalUsed = false;
            for (short counter = 0; counter < @string.Length; counter++)
            {
                stringLetter = @string.Substring(counter, 1);
                if ((stringLetter == "0") || (stringLetter == "1") || (stringLetter == "2") || (stringLetter == "3") || (stringLetter == "4") || (stringLetter == "5") || (stringLetter == "6") || (stringLetter == "7")
                    || (stringLetter == "8") || (stringLetter == "9") || ((stringLetter == "-") && (allowNegative == defaultValue) && (counter == 0)) || (((stringLetter == ",") || (stringLetter == ".")) && (DecimalUsed == false)))
                {
                    new_string += stringLetter;

                    if ((stringLetter == ",") || (stringLetter == "."))
                        DecimalUsed = true;
                }
            }

            // With max 0 the filtered text is returned unconverted and keeps whichever separator
            // was typed.
            if (max != 0)
            {
                double number = 12.34;
                string decimalSeparator = number.ToString();
                if (decimalSeparator.Contains(","))
                    new_string = new_string.Replace(@".", @",");
                else if (decimalSeparator.Contains("."))
                    new_string = new_string.Replace(@",", @".");

                value = 0;
                try
                {
                    // Text that does not parse, such as "", "-" or ",", leaves the value 0.
                    value = Convert.ToDouble(new_string);
                }
                catch (Exception exception)
                {
                }

                if (value > max)
                    value = max;

                // With allowNegative the range is -max to max; otherwise negatives become 0.
                if (allowNegative == defaultValue)
                {
                    double maxMinus = -max;
                    if (value < maxMinus)
                        value = maxMinus;
                }
                else if (allowNegative == false)
                {
                    if (value < 0)
                        value = 0;
                }

                double tempValue = value;


                new_string = tempValue.ToString();
            }

            return new_string;
        }

        /// <summary>
        /// Strings shorter than 12 characters pass only when they parse as a long greater than
        /// zero. Longer strings are checked in 10-character chunks that must each parse as a long,
        /// and there the positive test is not made.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                        return true;
                    else
                        return false;
                }
                catch (System.Exception exception)
                {
                }
                return false;
            }

            // Example: 25 characters give 3 chunks covering 30 characters. The zero padding
            // supplies the last 5, so Substring never runs past the end.
            short strings = Convert.ToInt16(@string.Length / 10 + 1);

            string newString = @string + "000000000000000000000";
            for (short counter = 0; counter < strings; counter++)
            {
                string stringCheck = newString.Substring(counter * 10, 10);
                try
                {
                    Convert.ToInt64(stringCheck);
                }
                catch (System.Exception exception)
                {
                    return false;
                }
            }


            return true;
        }
        #endregion

        #region method RemoveSelectedItems()
        /// <summary>
        /// Removes every selected item and then selects the item that now sits at the lowest
        /// removed index, or the last item if that index is past the end. Example: removing indexes
        /// 1 and 3 of five items selects the item that was at index 2.
        /// </summary>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            bool defaultValue = true;

            int counter, selectedIndex = listView.Items.Count - 1;
            // Walking backwards keeps RemoveAt from shifting indexes not yet visited. Each later
            // match is lower, so selectedIndex ends at the lowest removed index.
            for (counter = listView.Items.Count - 1; counter > -1; counter--)
            {
                if (listView.Items[counter].Selected == defaultValue)
                {
                    if (counter >= selectedIndex)
                        selectedIndex = selectedIndex;
                    else
                        selectedIndex = counter;

                    listView.Items.RemoveAt(counter);
                }
            }

            // An emptied list gets no selection and no focus.
            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < selectedIndex)
                    listView.Items[listView.Items.Count - 1].Selected = true;
                else
                    listView.Items[selectedIndex].Selected = true;

                // Gives the list focus so the new selection is visible to the user.
                listView.Select();
            }
        }
        #endregion

        #region method GetInformationOsVersion()
        /// <summary>
        /// Builds text such as "Win32NT 10.0.0.19045 (Windows 10)": a platform label, then
        /// major.minor.revision.build, then a name when the version matches a known combination.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string information;
            short build, major, minor;
            int revision;

            OperatingSystem osInfo = Environment.OSVersion;
            switch (osInfo.Platform)
            {
                case PlatformID.Win32NT:
                    information = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    information = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    information = "Win32Windows";
                    break;
                // Every platform value not listed above gets the default label.
                default:
                    information = "WinCE";
                    break;
            }

            Version version = osInfo.Version;
            if (version != null)
            {
                // The version parts are cast to short before the name lookup below compares them.
                build = (short)version.Build;
                major = (short)version.Major;
                minor = (short)version.Minor;
                // The revision comes from the OS version, kept as int, and is printed
                // between minor and build.
                revision = version.Revision;
                information += " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();
                if (major == 4)
                {
                    if (minor == 1)
                        information += " (WinNT)";
                    else if (minor == 10)
                        information += " (Windows 98)";
                    else if (minor == 90)
                        information += " (Windows Me)";
                }
                else if (major == 5)
                {
                    if (minor == 0)
                        information += " (Windows 2000)";
                    else if (minor == 1)
                    {
                        // Only exact builds get the XP and Vista names; other builds of those
                        // versions get no suffix.
                        if (build == 2600)
                            information += " (Windows XP)";
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                            information += " (Windows XP 64-bit)";
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                            information += " (Vista / Win2008Server)";
                    }
                    else if (minor == 1)
                    {
                        // Windows 7 is recognized from the OS build.
                        if (build >= 7600)
                            information += " (Windows 7 / Win2008Server R2)";
                    }
                    else if (minor == 2)
                        information += " (Windows 8 / Win2012Server)";
                    else if (minor == 3)
                        information += " (Windows 8.1 / Win2012Server R2)";
                }
                else if (major == 10)
                    information = information + " (Windows 10)";
            }

            return information;
        }
        #endregion

        #region method GetInformationIpAddress()
        /// <summary>
        /// Returns the first address of this host whose dotted text has four parts of at most three
        /// characters, each parsing as a number, or "" if none does.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception exception)
            {
                // A host name failure is logged through SaveErrorLogEntry and yields "".
                // GetHostEntry is outside any try, so its exceptions reach the caller.
                System.DateTime dateTime = System.DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", exception.Message);

                return "";
            }

            System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(hostName);
            for (short counter = 0; counter < ipHostEntry.AddressList.Length; counter++)
            {
                string stringIP = ipHostEntry.AddressList[counter].ToString();
                // Meeting the loopback address ends the search with "" even when later entries
                // exist.
                if (stringIP == "127.0.0.1")
                    return "";

                string numByString = stringIP.Replace(".", " ");
                if (CountWords(numByString) == 4)
                {
                    string[] numBy = new string[4];
                    numBy = GetWords(numByString);
                    if ((numBy[0].Length < 4) && (numBy[1].Length < 4) && (numBy[2].Length < 4) && (numBy[3].Length < 4))
                    {
                        try
                        {
                            if ((Convert.ToInt16(numBy[0]) < 1000) && (Convert.ToInt16(numBy[1]) < 1000) && (Convert.ToInt16(numBy[2]) < 1000) && (Convert.ToInt16(numBy[3]) < 1000))
                                return stringIP;
                        }
                        catch (Exception exception)
                        {
                        }
                    }
                }
            }

            return "";
        }
        #endregion

        #region method ProperSqlString()
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
                return "";

            // Quote characters become an accent and braces become parentheses. Each replacement
            // swaps one character for one, so the length is unchanged before the cut to maxLength.
            // Null input yields "".
            text = text.Replace(@"'", @"´");
            text = text.Replace(@"'", @"´");                                    // This line must not be deleted!!!
            text = text.Replace(@"{", @"(");
            text = text.Replace(@"}", @")");

            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }

        private string ProperSqlString(string text)
        {
            // The very large default length leaves the text uncut in practice.
            return ProperSqlString(text, 999999999);
        }
        #endregion

        #region method CalculateAgreementPrice()
        /// <summary>
        /// discount is a percentage. With billIntervallDays below 1, price is spread over 12
        /// months; otherwise it is spread over 366 days. Example: price 1200, amount 2, discount 10
        /// and 3 months give 2 * 3 * 1200 * 0.9 / 12 = 540.00.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double priceCalculated;
            if (billIntervallDays < 1)
                priceCalculated = amount * billIntervall * price * discount / 12;
            else
                priceCalculated = amount * billIntervallDays * price * discount / 366;
            // Convert.ToInt64 rounds to the nearest whole cent, with halves going to the even
            // cent. Example: 30 days at 1200 gives 98.3606, which becomes 9836 cents and returns
            // 98.36.
            priceCalculated = (Convert.ToDouble(Convert.ToInt64(priceCalculated * 100)) / 100);

            return priceCalculated;
        }
        #endregion

        #region method CalculatePriceInclVat()
        private double CalculatePriceInclVat(double price, double vat)
        {
            // vat is a percentage: 100 at 25 returns 125.
            return (vat + 100) * price / 100;
        }
        #endregion

        #region method CalculatePriceExclVat()
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This is the inverse of the inclusive price: 125 at 25 gives 100 / 125 * 125 = 100.
            return (100 / (vat + 100) * priceIncl);
        }
        #endregion

        #region method CalculateVat()
        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to cents: 99.99 at 25 gives 24.9975, which becomes 2500
            // cents and returns 25.00.
            return (Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100);
        }
        #endregion

        #region method CalculateServicePrice()
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 19.95 times 3 with 15 percent off gives 50.8725, which becomes 5087 cents
            // and returns 50.87.
            return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
        }
        #endregion

        #region method IncreaseStringArray()
        /// <summary>
        /// Returns a new array longer by increase, with old entries copied and new slots set to ""
        /// rather than null. increase must not be negative, or the copy loop indexes past the
        /// shorter array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int counter;
            string[] arrayNewString;

            int arraySize = oldArray.Length;
            arrayNewString = new string[arraySize + increase];
            for (counter = 0; counter < arraySize; counter++)
                arrayNewString[counter] = oldArray[counter];

            for (counter = oldArray.Length; counter < arrayNewString.Length; counter++)
                arrayNewString[counter] = "";

            return arrayNewString;
        }
        #endregion

        #region method IncreaseInt32Array()
        /// <summary>
        /// Same copy-and-extend scheme as for strings, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int counter;
            int[] arrayNewInt32;

            int arraySize = oldArray.Length;
            arrayNewInt32 = new int[arraySize + increase];
            for (counter = 0; counter < arraySize; counter++)
                arrayNewInt32[counter] = oldArray[counter];

            for (counter = oldArray.Length; counter < arrayNewInt32.Length; counter++)
                arrayNewInt32[counter] = 0;

            return arrayNewInt32;
        }
        #endregion

        #region method IncreaseInt16Array()
        /// <summary>
        /// Same copy-and-extend scheme, with new short slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int counter;
            short[] arrayNewInt16;

            int arraySize = oldArray.Length;
            arrayNewInt16 = new short[arraySize + increase];
            for (counter = 0; counter < arraySize; counter++)
                arrayNewInt16[counter] = oldArray[counter];

            for (counter = oldArray.Length; counter < arrayNewInt16.Length; counter++)
                arrayNewInt16[counter] = 0;

            return arrayNewInt16;
        }
        #endregion

        #region method IncreaseInt64Array()
        /// <summary>
        /// Same copy-and-extend scheme, with new long slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int counter;
            long[] arrayNewInt64;

            int arraySize = oldArray.Length;
            arrayNewInt64 = new long[arraySize + increase];
            for (counter = 0; counter < arraySize; counter++)
                arrayNewInt64[counter] = oldArray[counter];

            for (counter = oldArray.Length; counter < arrayNewInt64.Length; counter++)
                arrayNewInt64[counter] = 0;

            return arrayNewInt64;
        }
        #endregion

        #region method IncreaseBooleanArray()
        /// <summary>
        /// Same copy-and-extend scheme, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int counter;
            bool[] arrayNewBoolean;

            int arraySize = oldArray.Length;
            arrayNewBoolean = new bool[arraySize + increase];
            for (counter = 0; counter < arraySize; counter++)
                arrayNewBoolean[counter] = oldArray[counter];

            for (counter = oldArray.Length; counter < arrayNewBoolean.Length; counter++)
                arrayNewBoolean[counter] = false;

            return arrayNewBoolean;
        }
        #endregion

        #region method IncreaseDateArray()
        /// <summary>
        /// New slots get the current time, read separately for each slot, rather than DateTime's
        /// default value.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int counter;
            DateTime[] arrayNewDate;

            int arraySize = oldArray.Length;
            arrayNewDate = new DateTime[arraySize + increase];
            for (counter = 0; counter < arraySize; counter++)
                arrayNewDate[counter] = oldArray[counter];

            for (counter = oldArray.Length; counter < arrayNewDate.Length; counter++)
                arrayNewDate[counter] = DateTime.Now;

            return arrayNewDate;
        }
        #endregion

        #region method IncreaseDoubleArray()
        /// <summary>
        /// Same copy-and-extend scheme, with new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int counter;
            double[] arrayNewDouble;

            int arraySize = oldArray.Length;
            arrayNewDouble = new double[arraySize + increase];
            for (counter = 0; counter < arraySize; counter++)
                arrayNewDouble[counter] = oldArray[counter];

            for (counter = oldArray.Length; counter < arrayNewDouble.Length; counter++)
                arrayNewDouble[counter] = 0;

            return arrayNewDouble;
        }
        #endregion

        #region method GetLastOrderAgreementEndDate()
        /// <summary>
        /// An uncancelled agreement returns start plus length * 100 months as a far-future end. A
        /// cancelled one returns the first period boundary, start plus k * length months with k at
        /// least 1, that is not before cancelDate plus cancelTime months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, System.DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
                return agreementStart.AddMonths(length * 100);

            short interVall;
            System.DateTime agreementDate = agreementStart.AddMonths(length);

            System.DateTime cancelDateMax = cancelDate.AddMonths(cancelTime);
            // Example in months from start: length 12 and a cancellation at month 30 with 3 months
            // notice give 33. The boundaries 12 and 24 fall before it, so 36 is returned. A
            // boundary equal to the notice end is kept because the test is strict. Later passes
            // change nothing once the boundary is reached.
            for (interVall = 0; interVall < 999; interVall++)
            {
                if (cancelDateMax > agreementDate)
                    agreementDate = agreementStart.AddMonths(length * (interVall + 2));
            }

            return agreementDate;
        }
        #endregion

        #region method NoUserAccessMessage()
        private void NoUserAccessMessage()
        {
            string message;
            if (selectedLanguage == "en")
                message = "The user has no permission.";
            else if (selectedLanguage == "no")
                message = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                message = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                message = "Käyttäjälle puuttuu lupa.";
            else
                message = "Användaren saknar behörighet.";

            // The message text follows selectedLanguage, with the same fallback as the other
            // texts, and strStandard_Message is the caption.
            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion

        #region method GetStringFromInternetAdress()
        private string GetStringFromInternetAddress(string address)
        {
            var oldString = address;

            if (!address.Contains("."))
                return address;

            address = address.Replace(@".", @" ");

            for (short counter = 0; counter < address.Length; counter++)
            {
                if (address.Substring(counter, 1) == "@")
                {
                    // Everything from the first "@" on is dropped, so only the name part of an
                    // e-mail address is used.
                    address = address.Substring(0, counter);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()))
                return oldString;

            string[] words = GetWords(address, " ");

            string returnString = "";
            for (short counter = 0; counter < words.Length; counter++)
            {
                if (words[counter].Length > 4)
                {
                    if ((!words[counter].Contains(":")) && (!words[counter].Contains("/")) && (!words[counter].Contains(",")))
                    {
                        if (returnString != "")
                            returnString += " ";

                        returnString += words[counter];
                    }
                }
            }

            if (returnString == "")
                return oldString;

            return returnString;
        }
        #endregion

        #region method SaveErrorLogEntry()
        /// <summary>
        /// Appends three length-prefixed strings to ErrorLog.bin in binDirectory: the date text,
        /// the internal message and the exception message. Each failed attempt waits
        /// timeBetweenSaveLoad milliseconds. It returns true on the first success and false after
        /// maxSaveAttempts failures.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileStreamLogFile = null;
            for (int saves = 0; saves < maxSaveAttempts; saves++)
            {
                try
                {
                    fileStreamLogFile = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStreamLogFile);

                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);

                    fileStreamLogFile.Close();

                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        // The stream may be null or belong to an earlier attempt. Any failure to
                        // close it is swallowed so the retry can go ahead.
                        fileStreamLogFile.Close();
                    }
                    catch (Exception exception2)
                    {
                    }

                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            try
            {
                fileStreamLogFile.Close();
            }
            catch (Exception exception)
            {
            }

            return false;
        }
        #endregion

        #region method ProcessStart()
        public void ProcessStart()
        {
            // Shows the wait cursor over the form until ProcessStop restores the default.
            Cursor = Cursors.WaitCursor;
        }
        #endregion

        #region method ProcessStop()
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }
        #endregion

        #region method GetRoundOffValue()
        /// <summary>
        /// Returns the price including VAT minus the VAT and the price excluding VAT, each passed
        /// through ConvertToPrice. A nonzero difference is moved a further 0.00001 away from zero;
        /// zero stays zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool defaultValue = true;
            string decimalSeparator = "";
            string number = Convert.ToString(1.2);
            if (number.Contains(",") == defaultValue)
                decimalSeparator = @",";
            if (number.Contains(".") == defaultValue)
                decimalSeparator = @".";

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(@",", decimalSeparator).Replace(@".", decimalSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(@",", decimalSeparator).Replace(@".", decimalSeparator));
            double roundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(@",", decimalSeparator).Replace(@".", decimalSeparator)) - dblVat - dblPriceExcl;
            if (roundOff > 0)
                roundOff = roundOff + 0.00001;
            else if (roundOff < 0)
                roundOff = roundOff - 0.00001;

            return roundOff;
        }
        #endregion

        #region method CheckValidInternetCharacters()
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool defaultValue = true;

            byte[] byteArray;
            byteArray = System.Text.Encoding.ASCII.GetBytes(@string);

            foreach (byte thechar in byteArray)
            {
                if (thechar == 46)
                    continue;
                else if ((thechar > 64) && (thechar < 91))
                    continue;
                else if ((thechar > 96) && (thechar < 123))
                    continue;
                else if ((thechar > 47) && (thechar < 58))
                    continue;
                switch (thechar)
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
                    case 47:
                    case 61:
                    case 63:
                    case 94:
                    case 95:
                    case 96:
                    case 124:
                    case 126:
                    case 140:
                    case 142:
                    case 156:
                    case 158:
                    case 159:
                        continue;
                    // Byte 64 is accepted only when email is true; otherwise it fails the whole
                    // string at once.
                    case 64:
                        if (email == defaultValue)
                            continue;
                        else
                            return false;
                }
                if (((thechar > 93) && (thechar < 97)) || ((thechar > 122) && (thechar < 127)) || (thechar > 191))
                    continue;

                return false;
            }

            return defaultValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // The default accepts byte 64, as for e-mail addresses.
            return CheckValidInternetCharacters(@string, true);
        }
        #endregion

        #region method NumericUpDownSetIncrement()
        /// <summary>
        /// Scales the step to the value's size: below 20 it is 1, below 200 it is 10, and so on up
        /// to 10000 below 200000. Example: 350 gets a step of 100. At 200000 or more the existing
        /// Increment is left as it is.
        /// </summary>
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            int value1 = 20;
            int value2 = 200;
            int value3 = 2000;
            int value4 = 20000;
            int value5 = 200000;

            int incValue1 = 1;
            int incValue2 = 10;
            int incValue3 = 100;
            int incValue4 = 1000;
            int incValue5 = 10000;

            if (numericUpDown.Value < value1)
                numericUpDown.Increment = incValue1;
            else if (numericUpDown.Value < value2)
                numericUpDown.Increment = incValue2;
            else if (numericUpDown.Value < value3)
                numericUpDown.Increment = incValue3;
            else if (numericUpDown.Value < value4)
                numericUpDown.Increment = incValue4;
            else if (numericUpDown.Value < value5)
                numericUpDown.Increment = incValue5;
        }
        #endregion

        #region method ValidateLabelChange()
        private void ValidateLabelChange(System.Windows.Forms.Label label)
        {
            // Recolors the label with colorChangedText to mark its value as edited.
            label.ForeColor = colorChangedText;
            return;
        }
        #endregion

        #region method ValidateDateTimePickerChange()
        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
        {
            // Only the calendar title and the calendar text take the changed color.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
            return;
        }
        #endregion

        #region method RemoveInitialZeros
        /// <summary>
        /// Trims the text, then strips leading "0" characters: "007" gives "7", "0.5" gives ".5",
        /// and "000" gives an empty string.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();

            int maxLoops = @string.Length;
            // The loop runs at most once per character, and it also stops at the first character
            // that is not "0" or when the text is empty.
            for (int counter = 0; counter < maxLoops; counter++)
            {
                if (@string.Length > 0)
                {
                    if (@string.Substring(0, 1) == "0")
                        @string = @string.Substring(1, @string.Length - 1);
                    else
                        break;
                }
                else
                    break;
            }

            return @string;
        }
        #endregion
    }
}
