/*
 * Helpers for the settings form: they keep a form on the desktop and scale its minimum size, turn
 * typed text into clamped integer or decimal strings, compute modulus-11 check digits, do price,
 * VAT and agreement arithmetic rounded to two decimals, grow arrays, and report OS and IP details.
 * Shared state comes from fields of the partial class such as selectedLanguage for message text,
 * autoScaleRatioX/Y for scaling, and binDirectory, maxSaveAttempts and timeBetweenSaveLoad for the
 * error log. GetInformationIpAddress writes its failures through SaveErrorLogEntry.
 * GetDoubleFromString and GetRoundOffValue find the culture's decimal separator by formatting 1.2
 * and looking for a comma or a dot.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
namespace Ekonomi
{
    public partial class SettingsPdf : Form
    {
        #region Methods

        /// <summary>
        /// Pulls the form back inside the desktop, shrinks it to fit, and then, when
        /// autoScaleRatioX or autoScaleRatioY is above 1, raises its MinimumSize by a share of that
        /// ratio. ratioX and ratioY set how much of the extra scale is applied to each axis.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // The width is the sum of every screen's working-area width, which assumes the screens
            // sit side by side. The height is only the primary screen's height.
            int screenWidth = 0;
            // This 700 stays as the height only if no screen reports itself as primary.
            int screenHeight = 700;
            foreach (System.Windows.Forms.Screen theScreen in System.Windows.Forms.Screen.AllScreens)
            {
                if (theScreen.Primary == true)
                {
                    screenHeight = theScreen.WorkingArea.Height;
                }
                screenWidth += theScreen.WorkingArea.Width;
            }

            // A top-left corner within 3 pixels of the right or bottom edge counts as off the
            // desktop, and the user is asked before the form is moved to (3,3).
            if (form.Location.X > screenWidth - 3 || form.Location.Y > screenHeight - 3)
            {
                string question;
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

                // Answering No returns at once, so none of the later moves, resizes or scaling
                // run.
                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                form.Location = new System.Drawing.Point(3, 3);
            }

            // A form that runs past the right edge is shifted left, but never to less than x = 3.
            // Example: width 1920 and form width 800 at x 1500 gives x 1120.
            if (form.Location.X + form.Width > screenWidth)
            {
                int newX = screenWidth - form.Width; if (newX < 3) newX = 3;
                form.Location = new System.Drawing.Point(newX, form.Location.Y);
            }
            if (form.Location.Y + form.Height > screenHeight)
            {
                int newY = screenHeight - form.Height; if (newY < 3) newY = 3;
                form.Location = new System.Drawing.Point(form.Location.X, newY);
            }
            // Negative coordinates left of or above the virtual screen snap to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new System.Drawing.Point(3, form.Location.Y);

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new System.Drawing.Point(form.Location.X, 3);

            // Width is cut to the screen width minus 6 but never below MinimumSize, so a large
            // MinimumSize can still leave the form wider than the screen.
            if (form.Width > screenWidth)
            {
                int newWidth = screenWidth - 6;
                if (newWidth < form.MinimumSize.Width) newWidth = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(newWidth, form.Height));
            }
            if (form.Height > screenHeight)
            {
                int newHeight = screenHeight - 6;
                if (newHeight < form.MinimumSize.Height) newHeight = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, newHeight));
            }

            // Scaling is skipped for a fixed-size form, where MinimumSize equals MaximumSize on
            // both axes.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                    return;
                // Only a fraction of the scale increase is applied. Example: autoScaleRatioX 1.5
                // and ratioX 0.25 give 1.125, so a minimum width of 800 becomes 900.
                double ratioXOwn = (autoScaleRatioX - 1) * ratioX + 1;
                double ratioYOwn = (autoScaleRatioY - 1) * ratioY + 1;
                int ownWidth = form.MinimumSize.Width;
                int ownHeight = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    ownWidth = Convert.ToInt32((Convert.ToDouble(form.MinimumSize.Width) * ratioXOwn));
                    // The scaled value is capped at MaximumSize only when that maximum is
                    // positive, because a maximum of 0 means there is no limit.
                    if (ownWidth > form.MaximumSize.Width)
                        if (form.MaximumSize.Width > 0)
                            ownWidth = form.MaximumSize.Width;
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    ownHeight = Convert.ToInt32((Convert.ToDouble(form.MinimumSize.Height) * ratioYOwn));
                    if (ownHeight > form.MaximumSize.Height)
                        if (form.MaximumSize.Height > 0)
                            ownHeight = form.MaximumSize.Height;
                }
                form.MinimumSize = new System.Drawing.Size(ownWidth, ownHeight);
            }
        }

        private void CheckFormValues(Form form)
        {
            // Uses the default shares: a quarter of the extra horizontal scale and half of the
            // extra vertical scale.
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Returns a modulus-11 check digit as a string: "0" when the weighted sum divides by 11,
        /// charX when the result would be 10, and otherwise 11 minus the remainder. An empty number
        /// returns "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Both inputs go through OnlyKeepNumbersInString first. Each character left in
            // multipliers is used as a single-digit weight.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (String.IsNullOrEmpty(number))
                return "";

            // The multiplier string is doubled until it is at least as long as the number. Its first
            // character weighs the rightmost digit.
            if (multipliers.Length > 0)
                for (Int32 a = 0; multipliers.Length < number.Length; a++)
                    multipliers += multipliers;
            // nrInUse holds the digits reversed, so index 0 is the rightmost digit and lines up
            // with the first weight.
            int[] nrInUse = new int[number.Length];
            for (int a = 0; a < nrInUse.Length; a++)
                nrInUse[a] = 0;

            for (Int16 a = 0; a < number.Length; a++)
                nrInUse[a] = Convert.ToInt32(number.Substring(number.Length - a - 1, 1));

            // With no weights given, the weights run 2,3,4,5,6,7 from the right and then start
            // again at 2.
            Int16 multiplier = 2;
            int total = 0;
            if (multipliers == "")
            {
                for (Int16 a = 0; a < nrInUse.Length; a++)
                {
                    total = nrInUse[a] * multiplier + total;
                    multiplier++;
                    if (multiplier > 7) multiplier = 2;
                }
            }
            else
                for (Int16 a = 0; a < nrInUse.Length; a++)
                    total = Convert.ToInt32(multipliers.Substring(a, 1)) * nrInUse[a] + total;

            // The remainder is taken from the fraction part. Example: "123" weighs to 3·2+2·3+1·4
            // = 16; 16/11 leaves 5/11, and 11−5 = 6, so "6" is returned.
            double division = Convert.ToDouble(total) / 11;
            double divisionDec = division - Convert.ToDouble((total / 11));
            // The tolerance absorbs floating error when the sum is an exact multiple of 11.
            if (divisionDec < 0.001 && divisionDec > -0.001) return "0";
            divisionDec = 11 - divisionDec * 11;
            // A remainder of 1 gives 10, which has no single digit, so charX is returned instead.
            if (Convert.ToInt16(divisionDec) == 10) return charX;

            return Convert.ToInt16(divisionDec).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            // The check character defaults to "X" for a result of 10.
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            // An empty weight string selects the 2–7 cycle.
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// max 0 leaves min 0, so no clamping is done; a minus sign is kept when allowNegative is
        /// set. The result is the digit string, possibly empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            // Passes max 0, which picks the three-argument overload below.
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            // No minus sign is kept and nothing is clamped. Example: " -5a " gives "5".
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only ASCII digits, plus a minus sign at the first position after trimming, and
        /// only when allowNegative is set or min is negative. Clamping happens only when max is
        /// positive or min negative. Text that does not parse, including empty or overflowing
        /// text, then becomes 0 before clamping. With min negative and max 0, any positive value
        /// becomes 0. Example: "-12b" with max 100 and min -100 gives "-12".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, Int64 max, Int64 min)
        {
            bool minUsed;
            if (min < 0 || allowNegative)
                minUsed = true;
            else
                minUsed = false;

            @string = @string.Trim();
            string character;
            string returnString = "";
            for (Int16 i = 0; i < @string.Length; i++)
            {
                character = @string.Substring(i, 1);
                if ((character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6"
                    || character == "7" || character == "8" || character == "9" || (character == "-" && minUsed == true && i == 0)))
                    returnString = returnString + character;
            }

            if (max > 0 || min < 0)
            {
                Int64 returnValue = 0;
                try { returnValue = Convert.ToInt64(returnString); }
                catch (Exception) { }
                if (returnValue > max)
                    returnValue = max;
                else if (returnValue < min)
                    returnValue = min;
                returnString = returnValue.ToString();
            }
            return returnString;
        }

        private string GetIntFromString(string @string, bool allowNegative, Int64 max)
        {
            // allowNegative makes the range symmetric. Example: max 50 turns "-80" into "-50".
            // Without it the minimum is 0.
            if (allowNegative == true)
                return GetIntFromString(@string, true, max, -max);
            return GetIntFromString(@string, allowNegative, max, 0);
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            // With max 0 nothing is parsed or normalized, so the filtered text comes back with the
            // separator just as it was typed.
            return GetDoubleFromString(@string, allowNegative, 0d);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading minus only when allowNegative is set, and only the first comma
        /// or dot. When max is non-zero the text is parsed and clamped, and the result is formatted
        /// in the current culture.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string character;
            string returnString = "";
            // After the first separator, any later comma or dot is dropped. Example: "1.234,5"
            // keeps "1.2345".
            bool commaOrDotAdded = false;
            for (Int16 i = 0; i < @string.Length; i++)
            {
                character = @string.Substring(i, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6"
                    || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative == true && i == 0) ||
                    ((character == "," || character == ".") && commaOrDotAdded == false))
                {
                    returnString = returnString + character;
                    if (character == "," || character == ".")
                    commaOrDotAdded = true;
                }
            }

            if (max != 0)
            {
                // check for decimal separater
                string decimalSeparator = Convert.ToString(1.2);
                if (decimalSeparator.Contains(","))
                    returnString = returnString.Replace(".", ",");
                else if (decimalSeparator.Contains("."))
                    returnString = returnString.Replace(",", ".");
                double returnValue = 0;
                // Text that does not parse, including empty text or a lone "-", becomes 0 before
                // clamping.
                try { returnValue = Convert.ToDouble(returnString); }
                catch (Exception) { }
                if (returnValue > max)
                    returnValue = max;
                // The lower bound is −max when negatives are allowed. Otherwise negative values
                // are raised to 0.
                if (allowNegative == true)
                {
                    double maxMin = -max;
                    if (returnValue < maxMin)
                        returnValue = maxMin;
                }
                else if (allowNegative == false && returnValue < 0)
                    returnValue = 0;
                returnString = returnValue.ToString();
            }
            return returnString;
        }

        /// <summary>
        /// Tells whether a string is all numeric, tested in pieces so that strings too long for
        /// Int64 can still be checked.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            // Short strings must parse as an Int64 greater than zero, so "0" and "-3" are
            // rejected.
            if (@string.Length < 12)
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                        return true;
                    else
                        return false;
                }
                catch (Exception) { return false; }
            else
            {
                // Longer strings are padded with zeros and checked in 10-character slices.
                // Example: 25 characters gives 3 slices covering positions 0–29, and the padding
                // keeps the last Substring in range. This branch does not test for a positive
                // value.
                Int16 times = Convert.ToInt16((@string.Length / 10 + 1));
                @string += "000000000000000000000";
                string tenString;
                for (Int16 time = 0; time < times; time++)
                {
                    tenString = @string.Substring(time * 10, 10);
                    try
                    {
                        Convert.ToInt64(tenString);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item that now sits where the first removed
        /// one was, or the last item if that spot is past the end, and gives the list focus.
        /// </summary>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            // Starting at the last index means that when nothing was selected, the last item
            // becomes selected.
            int indexFirstSelectedIndex = listView.Items.Count - 1;
            // Walking backward keeps the indexes still to be visited valid after each RemoveAt.
            // Example: with 5 items and items 1 and 3 selected, 3 remain and index 1 is selected.
            for (int i = listView.Items.Count - 1; i > -1; i--)
                if (listView.Items[i].Selected == true)
                {
                    if (i < indexFirstSelectedIndex)
                        indexFirstSelectedIndex = i;
                    listView.Items.RemoveAt(i);
                }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < indexFirstSelectedIndex)
                    listView.Items[listView.Items.Count - 1].Selected = true;
                else
                    listView.Items[indexFirstSelectedIndex].Selected = true;

                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text such as "Win32NT major.minor.revision.build" and adds a product label for
        /// known major/minor/build values.
        /// </summary>
        private string GetInformationOsVersion()
        {
            OperatingSystem os = System.Environment.OSVersion;
            string osVersion;
            switch (os.Platform)
            {
                case System.PlatformID.Win32NT:
                    osVersion = "Win32NT";
                    break;
                case System.PlatformID.Win32S:
                    osVersion = "Win32S";
                    break;
                case System.PlatformID.Win32Windows:
                    osVersion = "Win32Windows";
                    break;
                // Any platform not listed, including Unix, is reported as "WinCE".
                default:
                    osVersion = "WinCE";
                    break;
            }
            Version v = os.Version;
            if (v != null)
            {
                Int16 build = (Int16)v.Build;
                Int16 major = (Int16)v.Major;
                Int16 minor = (Int16)v.Minor;
                // revision comes from os.Version and is kept as int.
                int revision = v.Revision;
                // The revision is written before the build in the output.
                osVersion = osVersion + " " + major + "." + minor + "." + revision + "." + build;

                if (major == 4)
                {
                    if (minor == 1)  // 4.1.x
                        osVersion = osVersion + " (WinNT)";
                    else if (minor == 10)  // 4.10.x
                        osVersion = osVersion + " (Windows 98)";
                    else if (minor == 90)   // 4.90.x
                        osVersion = osVersion + " (Windows Me)";
                }
                else if (major == 5)
                {
                    if (minor == 0)  // 5.0.x
                        osVersion = osVersion + " (Windows 2000)";
                    else if (minor == 1)  // 5.1.x
                    {
                        if (build == 2600)
                            osVersion = osVersion + " (Windows XP)";
                    }
                    else if (minor == 2)  // 5.2.x
                    {
                        if (build == 3790)
                            osVersion = osVersion + " (Windows XP 64-bit)";
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)  // 6.0.x
                    {
                        if (build == 6000)
                            osVersion = osVersion + " (Vista / Win2008Server)";
                    }
                    else if (minor == 1)  // 6.1.x
                    {
                        if (build >= 7600)
                            osVersion = osVersion + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (minor == 2)  // 6.2.x
                        osVersion = osVersion + " (Windows 8 / Win2012Server)";
                    else if (minor == 3)  // 6.3.x
                        osVersion = osVersion + " (Windows 8.1 / Win2012Server R2)";
                }
                else if (major == 10)
                    osVersion = osVersion + " (Windows 10)";
            }
            return osVersion;
        }

        /// <summary>
        /// Returns the first address of the local host whose dotted form has four numeric parts of
        /// at most three digits each. It returns "" on failure or when no address matches.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string[] ipNumbers;

            string hostName = "";
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception exc)
            {
                DateTime systemDateTime = DateTime.Now;
                SaveErrorLogEntry(systemDateTime, "Exception on System::Net::Dns::GetHostName()", exc.Message);
                // A failure to get the host name is logged with the current time and gives "".
                return "";
            }
            // An exception from GetHostEntry is not caught here and passes to the caller.
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(hostName);

            string ipAddress;
            string ipAddressStr;
            for (int i = 0; i < ipEntry.AddressList.Length; i++)
            {
                ipAddress = ipEntry.AddressList[i].ToString();
                // Finding the loopback text ends the search with "", even if a later address would
                // match.
                if (ipAddress == "127.0.0.1")
                    return "";
                ipAddressStr = ipAddress.Replace(".", " ");
                // Dots are turned into spaces so CountWords and GetWords can split the four parts.
                if (CountWords(ipAddressStr) == 4)
                {
                    bool allWordLengthsSmaller = true;
                    ipNumbers = new string[4];
                    ipNumbers = GetWords(ipAddressStr);
                    if (ipNumbers[0].Length > 3 || ipNumbers[1].Length > 3 || ipNumbers[2].Length > 3 || ipNumbers[3].Length > 3)
                        allWordLengthsSmaller = false;
                    if (allWordLengthsSmaller == true)
                        try
                        {
                            // A part that Convert.ToInt16 cannot parse throws, and that address is
                            // skipped.
                            if (Convert.ToInt16(ipNumbers[0]) > 999 || Convert.ToInt16(ipNumbers[1]) > 999 || Convert.ToInt16(ipNumbers[2]) > 999 || Convert.ToInt16(ipNumbers[3]) > 999)
                                allWordLengthsSmaller = false;
                            if (allWordLengthsSmaller == true)
                                return ipAddress;
                        }
                        catch (Exception)
                        {
                        }
                }
            }
            return "";
        }

        /// <summary>
        /// Replaces apostrophes with an acute accent and braces with parentheses, then cuts the
        /// text to maxLength characters. Null gives "".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
                return "";

            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            // maxLength must not be negative, because Substring would throw.
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }

        private string ProperSqlString(string text)
        {
            // A limit this large leaves the length unchanged.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Prices an agreement for one billing period. billIntervallDays below 1 means the period
        /// is billIntervall months (divided by 12). Otherwise the period is that many days (divided
        /// by 366).
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // discount is a percentage and becomes a factor. Example: 10 becomes 0.9.
            discount = (100 - discount) / 100;

            double total;
            // Example: price 1200, amount 1, discount 10 and billIntervall 3 give 1·3·1200·0.9/12
            // = 270.
            if (billIntervallDays < 1)
                total = amount * billIntervall * price * discount / 12;
            else
                total = amount * billIntervallDays * price * discount / 366;

            // Convert.ToInt64 rounds to the nearest whole number, with ties going to even, so the
            // result is kept to two decimals.
            return Convert.ToDouble(Convert.ToInt64(total * 100)) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Not rounded. Example: price 100 with vat 25 gives 125.
            return (vat + 100) * price / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This undoes CalculatePriceInclVat without rounding. Example: 125 with vat 25 gives
            // 100.
            return 100 / (vat + 100) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to two decimals. Example: 99.99 at 25 gives 24.9975, which
            // rounds to 25.
            return Convert.ToDouble(Convert.ToInt64((price * vat / 100 * 100))) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Line total after a percentage discount, rounded to two decimals. Example: 10 × 3 at
            // 10% gives 27.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Each Increase…Array method returns a new copy that is longer by increase, with the new
        /// slots filled by a default value. A negative increase makes the copy loop go past the new
        /// array and throw.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            string[] newArray = new string[oldArrayLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];
            int x = oldArray.Length;
            if (x < newArray.Length)
                while (x < newArray.Length)
                {
                    // New string slots get "" rather than null.
                    newArray[x] = "";
                    x++;
                }
            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            int[] newArray = new int[oldArrayLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];
            int x = oldArray.Length;
            if (x < newArray.Length)
                while (x < newArray.Length)
                {
                    newArray[x] = 0;
                    x++;
                }
            return newArray;
        }

        private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            Int16[] newArray = new Int16[oldArrayLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];
            int x = oldArray.Length;
            if (x < newArray.Length)
                while (x < newArray.Length)
                {
                    newArray[x] = 0;
                    x++;
                }
            return newArray;
        }

        private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            Int64[] newArray = new Int64[oldArrayLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];
            int x = oldArray.Length;
            if (x < newArray.Length)
                while (x < newArray.Length)
                {
                    newArray[x] = 0;
                    x++;
                }
            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            bool[] newArray = new bool[oldArrayLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];
            int x = oldArray.Length;
            if (x < newArray.Length)
                while (x < newArray.Length)
                {
                    newArray[x] = false;
                    x++;
                }
            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            DateTime[] newArray = new DateTime[oldArrayLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];
            int x = oldArray.Length;
            if (x < newArray.Length)
                while (x < newArray.Length)
                {
                    // New date slots get the current time, not DateTime.MinValue.
                    newArray[x] = DateTime.Now;
                    x++;
                }
            return newArray;
        }

        private Double[] IncreaseDoubleArray(Double[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            Double[] newArray = new Double[oldArrayLength + increase];
            for (int i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];
            int x = oldArray.Length;
            if (x < newArray.Length)
                while (x < newArray.Length)
                {
                    newArray[x] = 0;
                    x++;
                }
            return newArray;
        }

        /// <summary>
        /// Finds when an agreement ends. One that is not canceled gets a far-off end at 100
        /// periods. One that is canceled ends at the first whole period boundary on or after the
        /// cancel date plus the notice months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            // Example: a length of 12 gives a date 1200 months after the start.
            if (canceled == false)
                return agreementStart.AddMonths(length * 100);
            DateTime endDate = agreementStart.AddMonths(length);
            DateTime maxCancelDate = cancelDate.AddMonths(cancelTime);
            // endDate only moves while it is still before maxCancelDate, and once it reaches that
            // date it stays. Example: length 12, cancelTime 3 and a cancel 20 months in give a
            // 23-month limit and an end 24 months in. A length of 0 leaves the start date.
            for (Int16 x = 0; x < 999; x++)
            {
                if (maxCancelDate > endDate)
                    endDate = agreementStart.AddMonths(length * (x + 2));
            }
            return endDate;
        }

        /// <summary>
        /// Shows a no-permission notice in the selected language. Any language code not listed uses
        /// the last text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string question;
            if (selectedLanguage == "en")
                question = "The user has no permission.";
            else if (selectedLanguage == "no")
                question = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                question = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                question = "Käyttäjälle puuttuu lupa.";
            else
                question = "Användaren saknar behörighet.";

            // The caption comes from the strStandard_Message field. Unlike CheckFormValues, no
            // owner window is passed.
            MessageBox.Show(question, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shortens an address to its words longer than four characters, taking only the part
        /// before any "@". Example: "aaaa.bbbbbb.cc" gives "bbbbbb". The original text is returned
        /// when nothing qualifies.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string originalAddress = address;
            // Text with no dot is returned untouched, which also covers the empty string.
            if (!address.Contains(".")) return address;
            address = address.Replace(".", " ");
            Int16 i;
            // When there is no "@", i ends at the length and the whole string is kept.
            for (i = 0; i < address.Length; i++)
                if (address.Substring(i, 1) == "@")
                    break;

            if (address.Length > 0)
                address = address.Substring(0, i);

            // An address that starts with "@" leaves nothing, so the original is returned.
            if (String.IsNullOrEmpty(address.Trim())) return originalAddress;
            string[] words = GetWords(address, " ");
            string returnString = "";
            for (Int16 a = 0; a < words.Length; a++)
                if (words[a].Length > 4 && !words[a].Contains(":") && !words[a].Contains("/") && !words[a].Contains(","))
                {
                    if (returnString != "") returnString = returnString + " ";
                    returnString = returnString + words[a];
                }
            // Words with ":", "/" or "," are dropped, and if every word is dropped the original is
            // returned.
            if (returnString == "") return originalAddress;
            return returnString;
        }

        /// <summary>
        /// Appends three length-prefixed strings (the time, the internal message and the exception
        /// message) to ErrorLog.bin in binDirectory. It retries up to maxSaveAttempts times and
        /// returns false if every attempt fails.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream file = null;
            BinaryWriter writer;
            // A maxSaveAttempts of 0 or less writes nothing and returns false.
            for (int i = 0; i < maxSaveAttempts; i++)
                try
                {
                    // binDirectory is joined directly to the file name, so it must end with a path
                    // separator.
                    file = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writer = new BinaryWriter(file);
                    // The time is stored as culture-dependent text.
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    file.Close();
                    return true;
                }
                catch (Exception)
                {
                    // file can still be null here. The NullReferenceException from Close is
                    // swallowed, and the wait of timeBetweenSaveLoad milliseconds runs before the
                    // next try.
                    try { file.Close(); }
                    catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }

            try { file.Close(); }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// There is no nesting count, so one ProcessStop restores the cursor whatever the number of
        /// ProcessStart calls.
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
        /// Returns the rounding difference between the formatted price including VAT and the
        /// formatted VAT plus the formatted price excluding VAT. Each is formatted through
        /// ConvertToPrice, and the true flag is used only for the price including VAT.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string decimalString = "";
            // The decimal mark is found by formatting 1.2. Both commas and dots from
            // ConvertToPrice are then changed to it before parsing.
            string decimalTest = System.Convert.ToString(1.2);
            if (decimalTest.Contains(",") == true)
                decimalString = ",";
            if (decimalTest.Contains(".") == true)
                decimalString = ".";

            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalString).Replace(".", decimalString));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalString).Replace(".", decimalString));
            double returnValue = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalString).Replace(".", decimalString)) - dblVat - dblPriceExcl;

            // A non-zero result is pushed 0.00001 further from zero, while zero stays zero.
            if (returnValue > 0)
                returnValue += 0.00001;
            else if (returnValue < 0)
                returnValue -= 0.00001;
            return returnValue;
        }

        /// <summary>
        /// Checks each ASCII byte of the string against a fixed set of allowed codes and returns
        /// false at the first code that is not allowed. An empty string returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            // only for ASCII codes
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            int len = bytes.Length;
            byte ch;
            for (int i = 0; i < len; ++i)
            {
                ch = bytes[i];
                if (ch == 46)
                    continue;
                if (ch > 64 && ch < 91)
                    continue;
                if (ch > 96 && ch < 123)
                    continue;
                if (ch > 47 && ch < 58)
                    continue;
                if (ch == 33)
                    continue;
                if (ch > 34 && ch < 40)
                    continue;
                if (ch == 42)
                    continue;
                if (ch == 43)
                    continue;
                if (ch == 45)
                    continue;
                if (ch == 47)
                    continue;
                if (ch == 61)
                    continue;
                if (ch == 63)
                    continue;
                // Code 64 is accepted only when email is true.
                if (ch == 64 && email == true)
                    continue;
                if (ch > 93 && ch < 97)
                    continue;
                if (ch > 122 && ch < 127)
                    continue;
                if (ch == 140 || ch == 142 || ch == 156 || ch == 158 || ch == 159)
                    continue;
                if (ch > 191)
                    continue;
                return false;
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // The overload without a flag checks as an e-mail address.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Chooses the step from the current value. Below 20 the step is 1, below 200 it is 10,
        /// below 2000 it is 100, below 20000 it is 1000 and below 200000 it is 10000. Example: 150
        /// steps by 10.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            Int32 intOneDayLimit = 20;
            Int32 intOneDay = 1;
            Int32 intOneWeekLimit = 200;
            Int32 intOneWeek = 10;
            Int32 intOneMonthLimit = 2000;
            Int32 intOneMonth = 100;
            Int32 intOneQuarterLimit = 20000;
            Int32 intOneQuarter = 1000;
            Int32 intOneYearLimit = 200000;
            Int32 intOneYear = 10000;
            // At 200000 or more none of the branches match, so the previous Increment stays.
            if (numericUpDown.Value < (Decimal)intOneDayLimit)
                numericUpDown.Increment = (Decimal)intOneDay;
            else if (numericUpDown.Value < (Decimal)intOneWeekLimit)
                numericUpDown.Increment = (Decimal)intOneWeek;
            else if (numericUpDown.Value < (Decimal)intOneMonthLimit)
                numericUpDown.Increment = (Decimal)intOneMonth;
            else if (numericUpDown.Value < (Decimal)intOneQuarterLimit)
                numericUpDown.Increment = (Decimal)intOneQuarter;
            else if (numericUpDown.Value < (Decimal)intOneYearLimit)
                numericUpDown.Increment = (Decimal)intOneYear;
        }

        /// <summary>
        /// Colors the label with colorChangedText to show it has changed.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = this.colorChangedText;
        }

        /// <summary>
        /// Only the calendar colors change, and the text in the closed control keeps its color.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }

        /// <summary>
        /// Trims the text and removes leading zeros. Example: "007" gives "7", while "0" and "000"
        /// give "". A leading minus stops the removal, so "-05" stays.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int lengthOld = @string.Length;
            // One pass per original character is enough to remove every leading zero, and the
            // length check stops Substring once the string is empty.
            for (int a = 0; a < lengthOld; a++)
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                }
            return @string;
        }

        #endregion
    }
}
