/*
 * Keeps forms on the visible desktop and scales their minimum size, computes modulus-11 check
 * digits, filters typed text into integer or decimal strings, and does price, VAT and
 * agreement-period arithmetic for the VerificationYear form. It also has small UI,
 * system-information and logging helpers. The methods mostly stand alone but read shared fields of
 * the class, such as selectedLanguage, autoScaleRatioX/Y, colorChangedText, binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad. Many helpers are overload chains in which the shorter
 * overloads fill in defaults and delegate to the longest one. GetInformationIpAddress reports a
 * failed host-name lookup through SaveErrorLogEntry.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class VerificationYear : System.Windows.Forms.Form  // Functions
    {

        /// <summary>
        /// Fits a form to the desktop in three stages. First, if the form is off screen, it asks
        /// the user whether to reset it to (3,3). Then it shifts and shrinks the form so it fits.
        /// Last, it enlarges its MinimumSize by a share of the auto-scale ratios. x becomes the sum
        /// of every monitor's working-area width, as if the monitors stood side by side. y becomes
        /// the primary monitor's working-area height, or 700 if no screen reports Primary.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            bool primary = true;
            int x;
            string message;
            int y = 700;

            x = 0;
            Screen[] allMonitors = System.Windows.Forms.Screen.AllScreens;
            // Widths add up over all screens while the height comes only from the primary, so a
            // taller secondary monitor does not raise the height limit.
            for (int i = 0; i < allMonitors.Length; i++)
            {
                Screen screen = allMonitors[i];
                if (screen.Primary == primary)
                    y = screen.WorkingArea.Height;
                x = screen.WorkingArea.Width + x;
            }
            // The 3-pixel slack means the form counts as off screen once its top-left corner is
            // closer than 3 pixels to the right or bottom limit, or beyond it.
            if (form.Location.X + 3 > x || form.Location.Y + 3 > y)
            {
                if (selectedLanguage == "en")
                    message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                // Answering No returns at once, so none of the later fitting or MinimumSize
                // scaling runs on this call.
                if (System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    return;
                form.Location = new System.Drawing.Point(3, 3);
            }

            // Moves the form left just enough for its right edge to fit. Example: x 1920, width
            // 800, X 1500 gives 2300 > 1920, so X becomes 1120. A form wider than x would get a
            // negative X, which is raised to 3.
            if (form.Location.X + form.Width > x)
            {
                int tempX = x - form.Width;
                tempX = tempX < 3 ? 3 : tempX;
                form.Location = new System.Drawing.Point(tempX, form.Location.Y);
            }
            if (form.Location.Y + form.Height > y)
            {
                int tempY = y - form.Height;
                tempY = tempY < 3 ? 3 : tempY;
                form.Location = new System.Drawing.Point(form.Location.X, tempY);
            }
            // VirtualScreen.Left and Top are the origin of the whole multi-monitor area, so a form
            // left of or above that origin is put back at 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            // Oversized forms are shrunk to leave a 3-pixel margin on each side, never below
            // MinimumSize.
            if (form.Width > x)
            {
                int tempWidth = x - 6;
                if (tempWidth < form.MinimumSize.Width)
                    tempWidth = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(tempWidth, form.Height));
            }
            if (form.Height > y)
            {
                int tempHeight = y - 6;
                if (tempHeight < form.MinimumSize.Height)
                    tempHeight = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, tempHeight));
            }

            // Only runs when a ratio exceeds 1 and the form can be resized in at least one
            // direction. The extra scale is damped by the ratio argument: autoScaleRatioX 1.5 with
            // ratioX 0.25 gives 1.125, so a MinimumSize width of 400 becomes 450. Each call
            // multiplies the current MinimumSize again, so two calls on one form enlarge it twice.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double newRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    double newRatioY = (autoScaleRatioY - 1) * ratioY + 1;
                    int newWidth = form.MinimumSize.Width;
                    int newHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        newWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * newRatioX);
                        // In Windows Forms a MaximumSize of 0 means no maximum, so the cap applies
                        // only when a real maximum is set.
                        if (newWidth > form.MaximumSize.Width)
                            if (form.MaximumSize.Width > 0)
                                newWidth = form.MaximumSize.Width;
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        newHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * newRatioY);
                        if (newHeight > form.MaximumSize.Height)
                            if (form.MaximumSize.Height > 0)
                                newHeight = form.MaximumSize.Height;
                    }
                    // A dimension whose minimum equals its maximum keeps its old MinimumSize
                    // value, because newWidth and newHeight start from it.
                    form.MinimumSize = new System.Drawing.Size(newWidth, newHeight);
                }
        }

        /// <summary>
        /// The defaults give width a quarter of the extra auto-scale and height half of it.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Returns a modulus-11 check digit for number, as a string. It returns charX when the
        /// check value is 10 and "0" when the weighted sum divides by 11. Example with default
        /// weights: for "123" the digits are read from the right as 3, 2, 1 and weighted 2, 3, 4,
        /// which gives 16. 16 mod 11 is 5, and 11 − 5 = 6, so the result is "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            int sum;
            short z, y, x;

            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            // Both inputs first pass through OnlyKeepNumbersInString. A number that ends up empty
            // yields "". A non-empty multiplier string is doubled until it is at least as long as
            // number, and only its first number.Length characters are used.
            if (string.IsNullOrEmpty(number))
                return "";
            
            //multipliers
            if (multipliers.Length > 0)
                if (number.Length > multipliers.Length)
                    for (int j = 0; multipliers.Length < number.Length; j++)
                        multipliers = multipliers + multipliers;

            //convert string to integer array
            int[] intArray = new int[number.Length];
            for (int j = 0; j < intArray.Length; j++)
                intArray[j] = 0;
            // intArray holds the digits in reverse order, so index 0 is the rightmost digit, and
            // weights are applied from the right.
            for (x = 0; x < number.Length; x++)
                intArray[x] = System.Convert.ToInt32(number.Substring(number.Length - x - 1, 1));

            //modulo 11 calculation
            y = 2;
            sum = 0;
            // Without multipliers the weights cycle 2, 3, 4, 5, 6, 7, 2, … starting at the
            // rightmost digit.
            if (multipliers == "")
            {
                for (x = 0; x < intArray.Length; x++)
                {
                    sum = intArray[x] * y + sum;
                    y = (short)(y + 1);
                    y = (short)(y <= 7 ? y : 2);
                }
            }
            else
                for (x = 0; x < intArray.Length; x++)
                    sum = System.Convert.ToInt32(multipliers.Substring(x, 1)) * intArray[x] + sum;

            // The remainder is found in floating point: sum / 11 on ints is integer division, so
            // modulo is the fractional part of sum/11. A value near 0 means the sum is a multiple
            // of 11.
            double decimalNumber = System.Convert.ToDouble(sum) / 11;
            double modulo = decimalNumber - System.Convert.ToDouble(sum / 11);            
            if (modulo < 0.001 && modulo > -0.001)
                return "0";

            // modulo 11 exceptions
            modulo = 11 - modulo * 11;
            // Convert.ToInt16 rounds the double to the nearest whole number, which absorbs
            // floating-point error in 11 − fraction × 11. A remainder of 1 gives 10, which returns
            // charX instead of two digits.
            if (System.Convert.ToInt16(modulo) == 10)
                return charX;

            z = System.Convert.ToInt16(modulo);
            return z.ToString();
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
        /// A max of 0 reaches the four-argument overload with max 0 and min 0, so the filtered
        /// digits come back without any range clamping.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only digits and, when allowNegative is set or min is negative, a minus sign in the
        /// first position after trimming. With both max ≤ 0 and min ≥ 0 the digits are returned
        /// unclamped, even an empty string.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            string tempChar, tempString;
            short i;
            bool tempAllowThisNegative;

            // A minus sign is kept only when it is the first character after trimming, and only if
            // negatives are allowed explicitly or implied by a negative min.
            if (min < 0 || allowNegative)
                tempAllowThisNegative = true;
            else
                tempAllowThisNegative = false;
            @string = @string.Trim();
            tempString = "";
            for (i = 0; i < @string.Length; i++)
            {
                tempChar = @string.Substring(i, 1);
                if (tempChar == "0" || tempChar == "1" || tempChar == "2" || tempChar == "3" || tempChar == "4" || tempChar == "5" || tempChar == "6" || tempChar == "7" || tempChar == "8" || tempChar == "9" || (tempChar == "-" && tempAllowThisNegative == true && i == 0))
                    tempString = (string)(tempString + tempChar);
            }
            // Clamping only runs when a range is given. Example: "12a34" with max 1000 filters to
            // "1234", which is clamped to "1000".
            if (max > 0 || min < 0)
            {
                long tempInteger = 0;
                try
                {
                    // If conversion fails (empty text, a lone "-", or more digits than Int64
                    // holds), tempInteger stays 0 and is then clamped. So with a range, an empty
                    // input becomes "0" or min, while without a range it stays "".
                    tempInteger = System.Convert.ToInt64(tempString);
                }
                catch (System.Exception)
                {
                }
                if (tempInteger > max)
                    tempInteger = max;
                else if (tempInteger < min)
                    tempInteger = min;
                tempString = tempInteger.ToString();
            }

            return tempString;
        }
        /// <summary>
        /// allowNegative gives the symmetric range −max to max; otherwise the range is 0 to max.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            bool positive = true;
            if (allowNegative == positive)
                return GetIntFromString(@string, positive, max, -max);
            else
                return GetIntFromString(@string, allowNegative, max, 0);
        }

        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Filters text into a decimal string that keeps digits, a leading minus when allowNegative
        /// is true, and the first '.' or ',' only. With max 0, which the shorter overloads pass,
        /// the filtered text comes back unparsed, with its separator as typed. Example: "1.234,5"
        /// becomes "1.2345".
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            bool positive = true;
            @string = @string.Trim();
            string tempChar;
            string tempString = "";
            double tempDouble;
            short i;
            double temp;
            string temporary;

            bool comma = false;

            for (i = 0; i < @string.Length; i++)
            {
                tempChar = @string.Substring(i, 1);
                if (tempChar == "0" || tempChar == "1" || tempChar == "2" || tempChar == "3" || tempChar == "4" || tempChar == "5" || tempChar == "6" || tempChar == "7" || tempChar == "8" || tempChar == "9" || 
                    (tempChar == "-" && allowNegative == positive && i == 0))
                    tempString = (string)(tempString + tempChar);
                else
                    if ((tempChar == "," || tempChar == ".") && !comma)
                    {
                        tempString = (string)(tempString + tempChar);
                        comma = true;
                    }
            }

            if (max != 0)
            {
                double tempVariable = 12.34;
                temporary = tempVariable.ToString();
                if (temporary.Contains(","))
                    tempString = tempString.Replace(".", ",");
                else if (temporary.Contains("."))
                    tempString = tempString.Replace(",", ".");

                tempDouble = 0;
                try
                {
                    // Unparsable text leaves tempDouble at 0, which is then clamped like any other
                    // value.
                    tempDouble = System.Convert.ToDouble(tempString);
                }
                catch (System.Exception)
                {
                }
                // The upper bound is max. The lower bound is −max when negatives are allowed,
                // otherwise 0.
                if (tempDouble > max)
                    tempDouble = max;
                if (allowNegative == positive)
                {
                    temp = -max;
                    if (tempDouble < temp)
                        tempDouble = temp;
                }
                else if (allowNegative == false && tempDouble < 0)
                    tempDouble = 0;
                // The result is formatted in the current culture, so its separator can differ from
                // the input's.
                tempString = tempDouble.ToString();
            }

            return tempString;
        }

        /// <summary>
        /// Returns true for a positive whole number. Text under 12 characters must parse as Int64
        /// and be greater than 0, so "0", "" and "-5" are false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    return System.Convert.ToInt64(@string) > 0;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            else
            {
                string temporaryString;
                // Longer text is padded with zeros and checked in 10-character chunks, each of
                // which must parse as Int64. This path has no positivity test. Example: 25
                // characters give 3 chunks covering positions 0 to 29, and the padding fills
                // positions 25 to 29.
                short numberOfParts = (short)(@string.Length / 10 + 1);
                @string = (string)(@string + "000000000000000000000");
                for (short i = 0; i < numberOfParts; i = (short)(i + 1))
                {
                    temporaryString = @string.Substring(i * 10, 10);

                    try
                    {
                        System.Convert.ToInt64(temporaryString);
                    }
                    catch (System.Exception)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Removes every selected item, then selects the item that now sits where the first removed
        /// item was, and gives the list focus.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            int newSelectedIndex, selectedIndexValue;
            newSelectedIndex = listView.Items.Count - 1;
            // Walking from the end keeps the indices of items not yet visited valid while items
            // are removed.
            for (int x = listView.Items.Count - 1; x > -1; x--)
            {
                if (listView.Items[x].Selected == true)
                {
                    // newSelectedIndex ends as the lowest removed index. If nothing was selected,
                    // it stays at the last index.
                    if (x < newSelectedIndex)
                        selectedIndexValue = x;
                    else
                        selectedIndexValue = newSelectedIndex;
                    newSelectedIndex = selectedIndexValue;
                    listView.Items.RemoveAt(x);
                }
            }
            // Example: with five items and items 1 and 3 selected, three items remain and index 1,
            // the former item 2, is selected. If the index is past the end, the last item is
            // chosen instead. An emptied list gets no selection.
            if (listView.Items.Count >= 1)
            {
                if (newSelectedIndex > listView.Items.Count - 1)
                    listView.Items[listView.Items.Count - 1].Selected = true;
                else
                    listView.Items[newSelectedIndex].Selected = true;
                listView.Select();
            }
        }

        /// <summary>
        /// Returns the platform name followed by major.minor.revision.build and, where recognized,
        /// a Windows name in brackets. The revision part comes from the OS
        /// version.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string result;
            short versionMinor, versionMajor, build;
            int revision;
            OperatingSystem os;

            os = System.Environment.OSVersion;
            // Any PlatformID other than the three named, including non-Windows platforms, is
            // reported as "WinCE".
            switch (os.Platform)
            {
                case PlatformID.Win32NT:
                    result = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    result = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    result = "Win32Windows";
                    break;
                default:
                    result = "WinCE";
                    break;
            }
            System.Version ver = os.Version;
            if (ver != null)
            {
                build = (short)ver.Build;
                versionMajor = (short)ver.Major;
                versionMinor = (short)ver.Minor;
                revision = ver.Revision;

                result = result + " " + versionMajor.ToString() + "." + versionMinor.ToString() + "." + revision.ToString() + "." + build.ToString();

                // A bracketed name is added only for the listed major/minor/build combinations.
                // Example: 6.1 with build 7601 gets the Windows 7 label because that branch
                // accepts any build from 7600 upward. Other versions get no bracket text.
                if (versionMajor == 4)
                {
                    if (versionMinor == 1)
                        result = result + " (WinNT)";
                    else if (versionMinor == 10)
                        result = result + " (Windows 98)";
                    else if (versionMinor == 90)
                        result = result + " (Windows Me)";
                }
                else if (versionMajor == 5)
                {
                    if (versionMinor == 0)
                        result = result + " (Windows 2000)";
                    else if (versionMinor == 1)
                    {
                        if (build == 2600)
                            result = result + " (Windows XP)";
                    }
                    else if (versionMinor == 2)
                    {
                        if (build == 3790)
                            result = result + " (Windows XP 64-bit)";
                    }
                }
                else if (versionMajor == 6)
                {
                    if (versionMinor == 0)
                    {
                        if (build == 6000)
                            result = result + " (Vista / Win2008Server)";
                    }
                    else if (versionMinor == 1)
                    {
                        if (build >= 7600)
                            result = result + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (versionMinor == 2)
                    {
                        result = result + " (Windows 8 / Win2012Server)";
                    }
                    else if (versionMinor == 3)
                    {
                        result = result + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (versionMajor == 10)
                {
                    result = result + " (Windows 10)";
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first address of the local host that looks like dotted IPv4, or "" in three
        /// cases: the host name cannot be read, the loopback address comes first, or no address
        /// matches.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string tempString, strHostName = "";
            string[] arrayIP = new string[4];

            try
            {
                // Getting Ip address of local machine...
                // First get the host name of local machine.
                strHostName = System.Net.Dns.GetHostName();
            }
            catch (System.Exception exception)
            {
                DateTime now = DateTime.Now;
                // The failure is written to the error log file with the current time before the
                // empty result is returned.
                SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }

            // Then using host name, get the IP address list..
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);
            for (short i = 0; i < ipEntry.AddressList.Length; i = (short)(i + 1))
            {
                tempString = ipEntry.AddressList[i].ToString();
                if (tempString == "127.0.0.1")
                    return "";
                string addressWords = tempString.Replace(".", " ");
                // Dots become spaces so the address can be split into words. IPv6 addresses
                // contain no dots, so they form one word and are skipped. Each of the four parts
                // must have at most three characters and parse as Int16.
                if (CountWords(addressWords) == 4)
                {
                    arrayIP = GetWords(addressWords);
                    if (arrayIP[0].Length < 4 && arrayIP[1].Length < 4 && arrayIP[2].Length < 4 && arrayIP[3].Length < 4)
                    {
                        try
                        {
                            if (System.Convert.ToInt16(arrayIP[0]) < 1000 && System.Convert.ToInt16(arrayIP[1]) < 1000 && System.Convert.ToInt16(arrayIP[2]) < 1000 && System.Convert.ToInt16(arrayIP[3]) < 1000)
                                return tempString;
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
        /// Returns "" for null. Otherwise it replaces the apostrophe with an acute accent, curly
        /// braces with parentheses, and cuts the text to maxLength characters.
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
            // The very large length means the text is in practice not truncated.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Prorates a yearly price to one billing period and rounds it to two decimals. With
        /// billIntervallDays below 1, billIntervall counts months out of 12. Otherwise days count
        /// out of 366. Example: price 1200, amount 2, discount 10, billIntervall 3 and days 0 give
        /// 2 × 3 × 1200 × 0.9 / 12 = 540.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double tempDouble;
            // A percentage discount becomes a factor, so 10 becomes 0.9.
            discount = (100 - discount) / 100;
            if (billIntervallDays < 1)
                tempDouble = amount * billIntervall * price * discount / 12;
            else
                // year has 365 days + leap year
                tempDouble = amount * billIntervallDays * price * discount / 366;
            // Convert.ToInt64 on a double rounds to the nearest whole number, with halves going to
            // the even one, so scaling by 100 first rounds to cents.
            return System.Convert.ToDouble(System.Convert.ToInt64(tempDouble * 100)) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: price 100 at 25 % VAT gives 125. CalculatePriceExclVat reverses this,
            // turning 125 back into 100. Neither method rounds.
            return ((vat + 100) * price / 100);
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return (100 / (vat + 100) * priceIncl);
        }

        private double CalculateVat(double price, double vat)
        {
            // Rounds the VAT amount to cents. Example: 99.99 at 25 % is 24.9975, which becomes
            // 2499.75 cents, rounds to 2500, and returns 25.00.
            return (System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100 * 100)) / 100);
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 19.99 × 3 with 10 % discount is 53.973, which rounds to 53.97.
            return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array that is increase elements longer. The old elements are copied first
        /// and the new slots are filled with "", not null. The typed variants below fill with 0 or
        /// false instead.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i;
            int lowerBound = oldArray.Length;
            string[] result = new string[lowerBound + increase];
            for (i = 0; i < oldArray.Length; i++)
                result[i] = oldArray[i];
            for (i = oldArray.Length; i < result.Length; i++)
                result[i] = "";
            return result;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int i;
            int lowerBound = oldArray.Length;
            int[] result = new int[lowerBound + increase];
            for (i = 0; i < oldArray.Length; i++)
                result[i] = oldArray[i];
            for (i = oldArray.Length; i < result.Length; i++)
                result[i] = 0;
            return result;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int i;
            int lowerBound = oldArray.Length;
            short[] result = new short[lowerBound + increase];
            for (i = 0; i < oldArray.Length; i++)
                result[i] = oldArray[i];
            for (i = oldArray.Length; i < result.Length; i++)
                result[i] = 0;
            return result;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int i;
            int lowerBound = oldArray.Length;
            long[] result = new long[lowerBound + increase];
            for (i = 0; i < oldArray.Length; i++)
                result[i] = oldArray[i];
            for (i = oldArray.Length; i < result.Length; i++)
                result[i] = 0;
            return result;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i;
            int lowerBound = oldArray.Length;
            bool[] result = new bool[lowerBound + increase];
            for (i = 0; i < oldArray.Length; i++)
                result[i] = oldArray[i];
            for (i = oldArray.Length; i < result.Length; i++)
                result[i] = false;
            return result;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i;
            int lowerBound = oldArray.Length;
            DateTime[] result = new DateTime[lowerBound + increase];
            for (i = 0; i < oldArray.Length; i++)
                result[i] = oldArray[i];
            // New date slots get the current time, not DateTime.MinValue.
            for (i = oldArray.Length; i < result.Length; i++)
                result[i] = DateTime.Now;
            return result;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i;
            int lowerBound = oldArray.Length;
            double[] result = new double[lowerBound + increase];
            for (i = 0; i < oldArray.Length; i++)
                result[i] = oldArray[i];
            for (i = oldArray.Length; i < result.Length; i++)
                result[i] = 0;
            return result;
        }

        /// <summary>
        /// Returns the end of the agreement period in which the notice runs out. Without a
        /// cancellation, the end is length × 100 months after the start, so the agreement is in
        /// practice open-ended.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            DateTime agreementEnd = new DateTime();
            DateTime cancelDateUntil;

            if (!canceled)
                return agreementStart.AddMonths(length * 100);
            agreementEnd = agreementStart.AddMonths(length);
            cancelDateUntil = cancelDate.AddMonths(cancelTime);
            // Extends the end one whole period at a time while the notice end lies after it, for
            // up to 999 periods. Example: length 12, with the cancel date at start plus 11 months
            // and 3 months' notice, the notice ends at start plus 14. That moves the end from
            // start plus 12 to start plus 24, where it stays. A length of 0 leaves the end at the
            // start.
            for (short i = 0; i < 999; i = (short)(i + 1))
            {
                if (cancelDateUntil > agreementEnd)
                    agreementEnd = agreementStart.AddMonths(length * (i + 2));
            }
            return agreementEnd;
        }

        /// <summary>
        /// Shows a permission-denied box in the selected language. Any unlisted language code falls
        /// back to the last text.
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

            System.Windows.Forms.MessageBox.Show(text, strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Turns an address into readable words. With no dot the input comes back unchanged.
        /// Otherwise dots become spaces and everything from the first '@' on is dropped. Words of
        /// more than four characters that contain no ':', '/' or ',' are kept. Example:
        /// "aaaaa.bb.ccccccc" gives "aaaaa ccccccc".
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string currentString;
            short i;
            string originalString = address;
            string[] strArray;

            if (!address.Contains("."))
                return address;

            address = address.Replace(".", " ");

            for (i = 0; i < address.Length; i++)
                if (address.Substring(i, 1) == "@" && i < address.Length)
                {
                    address = address.Substring(0, i);
                    break;
                }

            // The original text is returned when nothing is left before the '@', and also when no
            // word passes the filter.
            if (string.IsNullOrEmpty(address.Trim()))
                return originalString;

            strArray = GetWords(address, " ");

            currentString = "";
            for (i = 0; i < strArray.Length; i++)
            {
                if (strArray[i].Length > 4 && !strArray[i].Contains(":") && !strArray[i].Contains("/") && !strArray[i].Contains(","))
                {
                    if (currentString != "")
                        currentString = currentString + " ";
                    currentString = currentString + strArray[i];
                }
            }

            if (currentString == "")
                return originalString;
            else
                return currentString;

        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory. The entry is three length-prefixed
        /// strings from BinaryWriter: the date formatted in the current culture, the internal text,
        /// then the exception text. A reader must take them in that order. Returns true once a
        /// write succeeds.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            bool result = false;
            System.IO.FileStream fileStream = null;
            System.IO.BinaryWriter binaryWriter;
            int i = 0;

            // Each failed attempt waits timeBetweenSaveLoad milliseconds before retrying, up to
            // maxSaveAttempts tries. With maxSaveAttempts at 0 or below, nothing is written and
            // false is returned.
            while (i < maxSaveAttempts)
            {
                try
                {
                    fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    binaryWriter = new System.IO.BinaryWriter((System.IO.Stream)fileStream);
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    result = true;
                    break;
                }
                catch (Exception)
                {
                    // The Close calls are wrapped so that a stream that never opened, or one
                    // already closed, cannot raise an exception out of the method.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                    i++;
                }
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Sets the form's wait cursor. ProcessStop restores the default, so the two are called as
        /// a pair around long work.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Returns the rounding difference: the price including VAT, minus the VAT and the price
        /// excluding VAT. Each value is first formatted through ConvertToPrice, which receives true
        /// as its third argument only for the price including VAT. Each is then parsed back as a
        /// double.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool positive = true;
            string comma = "";
            double number;
            string tempComma = System.Convert.ToString(1.2);

            if (tempComma.Contains(",") == positive)
            {
                comma = ",";
            }
            if (tempComma.Contains(".") == positive)
            {
                comma = ".";
            }
            double dblVatTemp, dblPriceExclTemp, dblPriceInclTemp;
            dblVatTemp = dblVat;
            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVatTemp.ToString(), false, false).Replace(",", comma).Replace(".", comma));
            dblPriceExclTemp = dblPriceExcl;
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExclTemp.ToString(), false, false).Replace(",", comma).Replace(".", comma));
            dblPriceInclTemp = dblPriceIncl;
            number = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceInclTemp.ToString(), true, false).Replace(",", comma).Replace(".", comma)) - dblVat - dblPriceExcl;

            // A nonzero result is pushed 0.00001 further from zero, so 0.25 becomes 0.25001 and
            // −0.25 becomes −0.25001. Zero stays zero.
            if (number > 0)
            {
                number = number + 0.00001;
            }else if (number < 0)
            {
                number = number - 0.00001;
            }

            return number;
        }

        /// <summary>
        /// Returns false as soon as one byte falls outside every allowed value and range listed in
        /// the condition. An empty string returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            bool positive = true;

            byte currentByte;
            // Encoding.ASCII turns every non-ASCII character into byte 63, which the condition
            // lets through, so only bytes 0 to 127 are ever tested.
            byte[] array = System.Text.Encoding.ASCII.GetBytes(@string);
            for (int i = 0; i < array.Length; i++)
            {
                currentByte = array[i];
                // The '@' byte (64) passes only when email is true. Without email it matches none
                // of the allowed values and ranges, so it is rejected.
                if (currentByte != 46 && (currentByte <= 64 || currentByte >= 91) &&
                    (currentByte <= 96 || currentByte >= 123) &&
                    (currentByte <= 47 || currentByte >= 58) &&
                    (currentByte != 33 && (currentByte <= 34 || currentByte >= 40) &&
                    currentByte != 42 && currentByte != 43 && currentByte != 45 && currentByte != 47 && currentByte != 61 && currentByte != 63) &&
                    !(currentByte == 64 && email == positive) &&
                    (currentByte <= 93 || currentByte >= 97) && (currentByte <= 122 || currentByte >= 127) &&
                    currentByte != 140 && currentByte != 142 && currentByte != 156 && currentByte != 158 && currentByte != 159 &&
                    currentByte < 192)
                {
                    return false;
                }
            }
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // The one-argument form checks as an email address, so '@' is accepted.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the spin step from the current value band: below 20 the step is 1, below 200 it is
        /// 10, and so on up to 10000 below 200000. Example: 150 gets a step of 10. From 200000 up,
        /// Increment is left unchanged.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int limit1 = 20;
            int increment1 = 1;
            int limit2 = 200;
            int increment2 = 10;
            int limit3 = 2000;
            int increment3 = 100;
            int limit4 = 20000;
            int increment4 = 1000;
            int limit5 = 200000;
            int increment5 = 10000;
            if (numericUpDown.Value < limit1)
                numericUpDown.Increment = increment1;
            else if (numericUpDown.Value < limit2)
                numericUpDown.Increment = increment2;
            else if (numericUpDown.Value < limit3)
                numericUpDown.Increment = increment3;
            else if (numericUpDown.Value < limit4)
                numericUpDown.Increment = increment4;
            else if (numericUpDown.Value < limit5)
                numericUpDown.Increment = increment5;
        }

        /// <summary>
        /// Marks a changed label by giving it colorChangedText. ValidateDateTimePickerChange does
        /// the same for both calendar text colours of a date picker.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text, then strips leading '0' characters. "0012" becomes "12" and "000"
        /// becomes "". Text starting with another character, such as "-007", is returned unchanged.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int x;
            int length = @string.Length;
            // The loop runs as many times as the trimmed text had characters, so it can strip
            // every leading zero, even when the text is all zeros.
            for (x = 0; x < length; x++)
            {
                if (@string.Length > 0)
                {
                    if (@string.Substring(0, 1) == "0")
                    {
                        @string = @string.Substring(1, @string.Length - 1);
                    }
                }
            }
            return @string;
        }
    }
}
