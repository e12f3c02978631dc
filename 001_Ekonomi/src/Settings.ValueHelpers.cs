/*
 * Gives the Settings form its shared helpers. These keep a form on the desktop and scale its
 * minimum size, compute modulus-11 check digits, and filter typed text into integer or decimal
 * strings with optional clamping. They also do price and VAT arithmetic rounded to hundredths,
 * grow arrays by copying, and handle small UI and diagnostic jobs. The methods mostly stand alone
 * and read form-level state such as selectedLanguage, autoScaleRatioX/Y, binDirectory,
 * maxSaveAttempts and colorChangedText. Parsing failures are caught and turned into a default
 * value instead of being thrown. GetInformationIpAddress logs a failed host name lookup through
 * SaveErrorLogEntry.
 */
namespace Ekonomi
{
    public partial class Settings : System.Windows.Forms.Form
    {
        #region Programwide Methods

        /// <summary>
        /// Pulls a form back onto the desktop, then raises its minimum size for display scaling.
        /// ratioX and ratioY set how much of the extra scale is applied in each direction.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            // maxX ends as the sum of every screen's working-area width, so all screens are
            // treated as one horizontal strip. maxY is the primary screen's working-area height;
            // 700 remains only if no screen reports Primary.
            int maxX = 0; int maxY = 700;
            System.Windows.Forms.Screen[] screen = System.Windows.Forms.Screen.AllScreens;

            for (int a = 0; a < screen.Length; ++a)
            {
                if (screen[a].Primary == true)
                {
                    maxY = screen[a].WorkingArea.Height;
                }
                maxX = (int)screen[a].WorkingArea.Width + (int)maxX;
            }

            // A top-left corner less than 3 pixels from the right or bottom limit counts as off
            // the desktop. If the user answers No, the method returns at once and leaves position,
            // size and minimum size untouched.
            if (maxX < form.Location.X + 3 || maxY < form.Location.Y + 3)
            {
                string messageString;
                if (selectedLanguage == "en") messageString = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no") messageString = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de") messageString = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi") messageString = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else messageString = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                if (System.Windows.Forms.MessageBox.Show(this, messageString, GetMessageTitle(messageString), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) return;
                form.Location = new System.Drawing.Point(3, 3);
            }
            // Example: maxX 1920, width 800, X 1500 gives 2300 > 1920, so X becomes 1120. A form
            // wider than the desktop would give a value below 3, which is raised to 3.
            if (form.Location.X + form.Width > maxX)
            {
                int tempX = maxX - form.Width; if (tempX < 3) tempX = 3;
                form.Location = new System.Drawing.Point(tempX, form.Location.Y);
            }
            if (form.Location.Y + form.Height > maxY)
            {
                int tempY = maxY - form.Height; if (tempY < 3) tempY = 3;
                form.Location = new System.Drawing.Point(form.Location.X, tempY);
            }
            // Screens left of or above the primary one can give negative coordinates; only a
            // position beyond the virtual screen's edge is reset to 3.
            if (form.Location.X < System.Windows.Forms.SystemInformation.VirtualScreen.Left) form.Location = new System.Drawing.Point(3, form.Location.Y);
            if (form.Location.Y < System.Windows.Forms.SystemInformation.VirtualScreen.Top) form.Location = new System.Drawing.Point(form.Location.X, 3);

            // The width is cut to 6 pixels under the total desktop width, but never below
            // MinimumSize, so a large minimum can still leave the form wider than the desktop.
            if (form.Width > maxX)
            {
                int tempX = maxX - 6;
                if (tempX < form.MinimumSize.Width) tempX = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(tempX, form.Height));
            }
            if (form.Height > maxY)
            {
                int tempY = maxY - 6;
                if (tempY < form.MinimumSize.Height) tempY = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, tempY));
            }
            // Runs only when a scaling ratio is above 1 and the form can be resized in at least
            // one direction (minimum and maximum differ).
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only the fraction ratio of the extra scale is applied. Example:
                    // autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 400
                    // becomes 450.
                    double doubleX = (autoScaleRatioX - 1) * ratioX + 1;
                    double doubleY = (autoScaleRatioY - 1) * ratioY + 1;

                    int intTempX = form.MinimumSize.Width;
                    int intTempY = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        intTempX = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * doubleX);
                        // A MaximumSize of 0 means no upper limit in WinForms, so the cap applies
                        // only when the maximum is positive.
                        if (intTempX > form.MaximumSize.Width && form.MaximumSize.Width > 0) intTempX = form.MaximumSize.Width;
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intTempY = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * doubleY);
                        if (intTempY > form.MaximumSize.Height && form.MaximumSize.Height > 0) intTempY = form.MaximumSize.Height;
                    }
                    form.MinimumSize = new System.Drawing.Size(intTempX, intTempY);
                }
            }
        }

        /// <summary>
        /// Defaults to a quarter of the extra scale horizontally and half vertically.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form) { CheckFormValues(form, 0.25, 0.5); }

        /// <summary>
        /// Returns a modulus-11 check digit as text. Non-digits are stripped from both inputs, and
        /// an empty number gives "". Digits are weighted from the rightmost one, either by the
        /// multiplier digits or, when none remain, by the repeating cycle 2 to 7.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number)) return "";

            if (multipliers.Length > 0)
            {
                // Doubles the multiplier string until it covers every digit, e.g. "21" for a
                // five-digit number becomes "21212121"; its first digit weights the rightmost
                // number digit.
                for (int a = 0; multipliers.Length < number.Length; ++a) multipliers += multipliers;
            }

            int[] arrayNumber = new int[number.Length];
            for (int a = 0; a < arrayNumber.Length; ++a) arrayNumber[a] = 0;

            for (short a = 0; a < number.Length; ++a)
            {
                // arrayNumber[0] holds the rightmost digit, so the weights start from the end of
                // the number.
                arrayNumber[a] = System.Convert.ToInt32(number.Substring(number.Length - a - 1, 1));
            }

            short multiplier = 2; int sum = 0;
            if (multipliers == "")
            {
                // Example: "123" is reversed to 3,2,1 and weighted 2,3,4, giving a sum of 6+6+4 =
                // 16.
                for (short a = 0; a < arrayNumber.Length; ++a)
                {
                    sum = arrayNumber[a] * multiplier + sum;
                    ++multiplier;
                    if (multiplier > 7) multiplier = 2;
                }
            }
            else
            {
                for (short a = 0; a < arrayNumber.Length; ++a)
                {
                    sum = System.Convert.ToInt32(multipliers.Substring(a, 1)) * arrayNumber[a] + sum;
                }
            }

            // The fractional part of sum/11 equals remainder/11; for 16 that is 1.4545 - 1 =
            // 0.4545, i.e. remainder 5.
            double sumDouble = System.Convert.ToDouble(sum) / 11;
            double number11 = sumDouble - System.Convert.ToDouble(sum / 11);

            // A remainder of 0 gives the check digit "0" instead of 11.
            if (number11 < 0.001 && number11 > -0.001) return "0";

            // Turns the fraction into 11 minus the remainder: 11 - 0.4545*11 = 6 for the example.
            number11 = 11 - number11 * 11;

            // ToInt16 rounds to the nearest value, which absorbs floating error such as 5.9999. A
            // remainder of 1 gives 10, which is returned as charX.
            if (System.Convert.ToInt16(number11) == 10) return charX;
            return System.Convert.ToInt16(number11).ToString();
        }

        private string GetMod11(string number, string multipliers) { return GetMod11(number, multipliers, "X"); }

        /// <summary>
        /// Uses the 2 to 7 weight cycle and "X" for a result of 10.
        /// </summary>
        private string GetMod11(string number) { return GetMod11(number, "", "X"); }

        /// <summary>
        /// Passes max 0, which the overload below turns into min 0, so no clamping happens and only
        /// the filtered characters come back.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative) { return GetIntFromString(@string, allowNegative, 0L); }

        private string GetIntFromString(string @string) { return GetIntFromString(@string, false, 0L); }

        /// <summary>
        /// Keeps only digits, plus a leading '-' if allowNegative is set or min is negative,
        /// so "a1-2b3" gives "123".
        /// Clamping happens only when max is positive or min is negative. Text that cannot be
        /// parsed then becomes 0 and is clamped like any other number.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // A minus sign is allowed when allowNegative is set or min is negative. The overload
            // below passes -max to min when allowNegative is true.
            bool checkMinus = false; if (min < 0 || allowNegative) checkMinus = true;
            @string = @string.Trim();
            string character; string temp;
            temp = "";
            for (short a = 0; a < @string.Length; ++a)
            {
                character = @string.Substring(a, 1);
                // A minus sign survives only as the very first character after trimming, so "5-3"
                // becomes "53".
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && checkMinus == true && a == 0)) temp = temp + @character;
            }
            if (max > 0 || min < 0)
            {
                long number = 0;
                try
                {
                    number = System.Convert.ToInt64(temp);
                }
                catch (System.Exception) { }
                // Example: "abc250" with max 100 filters to "250" and is clamped to "100".
                if (number > max) number = max;
                else if (number < min) number = min;
                temp = number.ToString();
            }
            return temp;
        }

        /// <summary>
        /// With allowNegative the allowed range is symmetric, from -max to max; otherwise it runs
        /// from 0 to max.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max) { if (allowNegative == true) return GetIntFromString(@string, true, max, -max); else return GetIntFromString(@string, allowNegative, max, 0); }

        private string GetDoubleFromString(string @string, bool allowNegative) { return GetDoubleFromString(@string, allowNegative, 0); }

        private string GetDoubleFromString(string @string) { return GetDoubleFromString(@string, false); }

        /// <summary>
        /// Keeps digits, a leading '-' when allowNegative is set, and only the first ',' or '.'.
        /// Later separators are dropped, so "1.234,5" gives "1.2345".
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string character; string stringDouble = "";
            bool komma = false;
            for (short a = 0; a < @string.Length; ++a)
            {
                character = @string.Substring(a, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative == true && a == 0)) stringDouble = stringDouble + character;
                else if ((character == "," || character == ".") && komma == false)
                {
                    stringDouble = stringDouble + character;
                    komma = true;
                }
            }
            // With max 0 the filtered text is returned as it stands, without separator changes or
            // clamping.
            if (max != 0)
            {
                if (System.Convert.ToString(12.34).Contains(","))
                {
                    stringDouble = stringDouble.Replace(".", ",");
                }
                else if (System.Convert.ToString(12.34).Contains("."))
                {
                    stringDouble = stringDouble.Replace(",", ".");
                }

                double doubleTemp = 0;
                try
                {
                    doubleTemp = System.Convert.ToDouble(stringDouble);
                }
                catch (System.Exception) { }
                // Text that cannot be parsed stays 0. The value is then clamped to max and, with
                // allowNegative, to -max; without it, negatives become 0.
                if (doubleTemp > max) doubleTemp = max;
                if (allowNegative == true)
                {
                    double doubleTemp2 = -max;
                    if (doubleTemp < doubleTemp2) doubleTemp = doubleTemp2;
                }
                else if (allowNegative == false && doubleTemp < 0) doubleTemp = 0;
                // The result is formatted with the current culture, so its separator may differ
                // from the input's.
                stringDouble = doubleTemp.ToString();
            }
            return stringDouble;
        }

        /// <summary>
        /// Strings shorter than 12 characters pass only if they parse as an Int64 greater than
        /// zero.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try { if (System.Convert.ToInt64(@string) > 0) return true; else return false; }
                catch (System.Exception) { return false; }
            }

            // Longer strings are checked in 10-character chunks. Example: 25 characters gives 3
            // chunks at offsets 0, 10 and 20, and the trailing zeros pad the last chunk to full
            // length.
            int extraZeros = @string.Length / 10 + 1; string temp; string stringLong;
            stringLong = @string + "000000000000000000000";
            for (int a = 0; a < extraZeros; ++a)
            {
                // Each chunk must parse as an Int64; unlike the short path, a chunk of value zero
                // is accepted.
                temp = stringLong.Substring(a * 10, 10);
                try { System.Convert.ToInt64(temp); }
                catch (System.Exception) { return false; }
            }

            return true;
        }

        /// <summary>
        /// Removes all selected items and moves the selection to the item that now sits where the
        /// first removed one was, or to the last item if that position is past the end.
        /// </summary>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            int startIndex = listView.Items.Count - 1;
            // Runs backwards so RemoveAt does not shift the indexes still to be visited.
            for (int a = listView.Items.Count - 1; a > -1; --a)
            {
                if (listView.Items[a].Selected == true)
                {
                    // startIndex records the lowest removed index. With nothing selected it stays
                    // at the last index, and the last item ends up selected.
                    if (a < startIndex) startIndex = a;
                    listView.Items.RemoveAt(a);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < startIndex) listView.Items[listView.Items.Count - 1].Selected = true;
                else listView.Items[startIndex].Selected = true;
                // Gives the list focus so the new selection is visible.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)"; the revision is
        /// placed before the build number.
        /// </summary>
        private string GetInformationOsVersion()
        {
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            string osVersion;
            switch (osInfo.Platform)
            {
                case System.PlatformID.Win32NT: osVersion = "Win32NT"; break;
                case System.PlatformID.Win32S: osVersion = "Win32S"; break;
                case System.PlatformID.Win32Windows: osVersion = "Win32Windows"; break;
                // Any platform other than the three listed is reported as "WinCE".
                default: osVersion = "WinCE"; break;
            }
            System.Version osVersionNumbers = osInfo.Version;
            if (osVersionNumbers != null)
            {
                short build = (short)osVersionNumbers.Build;
                short major = (short)osVersionNumbers.Major;
                short minor = (short)osVersionNumbers.Minor;
                // The revision is read from the OS version and is kept as int.
                int revision = osVersionNumbers.Revision;
                osVersion = osVersion + " " + major + "." + minor + "." + revision + "." + build;
                // A name is added only for recognised major/minor pairs, and some pairs also need
                // a matching build. Example: 5.1 with a build other than 2600 gets no name.
                switch (major)
                {
                    case 4:
                        switch (minor)
                        {
                            case 1: osVersion = osVersion + " (WinNT)"; break;
                            case 10: osVersion = osVersion + " (Windows 98)"; break;
                            case 90: osVersion = osVersion + " (Windows Me)"; break;
                        }
                        break;
                    case 5:
                        switch (minor)
                        {
                            case 0: osVersion = osVersion + " (Windows 2000)"; break;
                            case 1: if (build == 2600) osVersion = osVersion + " (Windows XP)"; break;
                            case 2: if (build == 3790) osVersion = osVersion + " (Windows XP 64-bit)"; break;
                        }
                        break;
                    case 6:
                        switch (minor)
                        {
                            case 0: if (build == 6000) osVersion = osVersion + " (Vista / Win2008Server)"; break;
                            case 1: if (build >= 7600) osVersion = osVersion + " (Windows 7 / Win2008Server R2)"; break;
                            case 2: osVersion = osVersion + " (Windows 8 / Win2012Server)"; break;
                            case 3: osVersion = osVersion + " (Windows 8.1 / Win2012Server R2)"; break;
                        }
                        break;
                    case 10: osVersion = osVersion + " (Windows 10)"; break;
                }
            }
            return osVersion;
        }

        /// <summary>
        /// Returns the first host address whose text, with dots turned into spaces, gives four
        /// parts through CountWords and GetWords, each part under four characters and parsing as a
        /// number. Otherwise it returns "".
        /// </summary>
        private string GetInformationIpAddress()
        {
            string computerName = "";
            try { computerName = System.Net.Dns.GetHostName(); }
            catch (System.Exception exception) { SaveErrorLogEntry(System.DateTime.Now, "Exception on System::Net::Dns::GetHostName()", exception.Message); return ""; }
            System.Net.IPHostEntry ipHost = System.Net.Dns.GetHostEntry(computerName);
            for (short a = 0; a < ipHost.AddressList.Length; ++a)
            {
                string ipAddress = ipHost.AddressList[a].ToString();
                // Meeting the loopback address ends the search at once with "", even if a usable
                // address follows later in the list.
                if (ipAddress == "127.0.0.1") return "";

                string ipTemp = ipAddress.Replace(".", " ");
                if (CountWords(ipTemp) == 4)
                {
                    string[] arrayWords;
                    arrayWords = GetWords(ipTemp);
                    if (arrayWords[0].Length < 4 && arrayWords[1].Length < 4 && arrayWords[2].Length < 4 && arrayWords[3].Length < 4)
                    {
                        // Parts that fail to parse as Int16 are caught, and the loop moves on to
                        // the next address.
                        try { if (System.Convert.ToInt16(arrayWords[0]) < 1000 && System.Convert.ToInt16(arrayWords[1]) < 1000 && System.Convert.ToInt16(arrayWords[2]) < 1000 && System.Convert.ToInt16(arrayWords[3]) < 1000) return ipAddress; }
                        catch (System.Exception) { };
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Null gives "". Apostrophes become ´ and braces become parentheses, then the text is cut
        /// to maxLength characters. Example: "it's {x}" becomes "it´s (x)".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null) return "";
            text = text.Replace("'", "´"); text = text.Replace("'", "´"); text = text.Replace("{", "("); text = text.Replace("}", ")");
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            return text;
        }

        /// <summary>
        /// The very large length means the text is in practice never truncated.
        /// </summary>
        private string ProperSqlString(string text) { return ProperSqlString(text, 999999999); }

        /// <summary>
        /// Returns the price for one billing period, rounded to hundredths.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Turns a percent discount into a factor: 10 becomes 0.9.
            discount = (100 - discount) / 100;
            double priceTemp;
            // Without a day count, the price is yearly per unit and billed per billIntervall
            // months. Example: 1200 × 2 units × 3 months × 0.9 / 12 = 540. Otherwise it is billed
            // per day over a 366-day year.
            if (billIntervallDays < 1) priceTemp = amount * billIntervall * price * discount / 12;
            else priceTemp = amount * billIntervallDays * price * discount / 366;
            // Convert.ToInt64 rounds to the nearest whole number (ties to even), so scaling by 100
            // first rounds to cents.
            return System.Convert.ToDouble(System.Convert.ToInt64(priceTemp * 100)) / 100;
        }

        /// <summary>
        /// vat is a percent: 100 at 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat) { return (vat + 100) * price / 100; }

        /// <summary>
        /// Reverses the previous method: 125 at 25 gives 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat) { return 100 / (vat + 100) * priceIncl; }

        /// <summary>
        /// Returns the VAT amount rounded to hundredths: 19.99 at 25 gives 5.00 (4.9975 rounded).
        /// </summary>
        private double CalculateVat(double price, double vat) { return System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100 * 100)) / 100; }

        /// <summary>
        /// Example: 19.99 × 3 with 10% discount gives 53.973, which rounds to 53.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount) { return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100; }

        /// <summary>
        /// Returns a new, longer array with the old values copied first and new slots set to ""
        /// instead of null. The caller must use the returned array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            string[] newArray = new string[oldArray.Length + increase];
            for (int a = 0; a < oldArray.Length; ++a) newArray[a] = oldArray[a];
            for (int a = oldArray.Length; a < newArray.Length; ++a) newArray[a] = "";
            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int[] newArray = new int[oldArray.Length + increase];
            for (int a = 0; a < oldArray.Length; ++a) newArray[a] = oldArray[a];
            for (int a = oldArray.Length; a < newArray.Length; ++a) newArray[a] = 0;
            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            short[] newArray = new short[oldArray.Length + increase];
            for (int a = 0; a < oldArray.Length; ++a) newArray[a] = oldArray[a];
            for (int a = oldArray.Length; a < newArray.Length; ++a) newArray[a] = 0;
            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            long[] newArray = new long[oldArray.Length + increase];
            for (int a = 0; a < oldArray.Length; ++a) newArray[a] = oldArray[a];
            for (int a = oldArray.Length; a < newArray.Length; ++a) newArray[a] = 0;
            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            bool[] newArray = new bool[oldArray.Length + increase];
            for (int a = 0; a < oldArray.Length; ++a) newArray[a] = oldArray[a];
            for (int a = oldArray.Length; a < newArray.Length; ++a) newArray[a] = false;
            return newArray;
        }

        /// <summary>
        /// New slots get the current time, not a default date.
        /// </summary>
        private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase)
        {
            System.DateTime[] newArray = new System.DateTime[oldArray.Length + increase];
            for (int a = 0; a < oldArray.Length; ++a) newArray[a] = oldArray[a];
            for (int a = oldArray.Length; a < newArray.Length; ++a) newArray[a] = System.DateTime.Now;
            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] newArray = new double[oldArray.Length + increase];
            for (int a = 0; a < oldArray.Length; ++a) newArray[a] = oldArray[a];
            for (int a = oldArray.Length; a < newArray.Length; ++a) newArray[a] = 0;
            return newArray;
        }

        /// <summary>
        /// An agreement that is not canceled gets a far-off end date, 100 periods after the start.
        /// </summary>
        private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime)
        {
            if (canceled == false) return agreementStart.AddMonths(length * 100);
            // Starts from the end of the first period; cancelEndDate is the cancel date plus the
            // notice time in months.
            System.DateTime endDate = agreementStart.AddMonths(length); System.DateTime cancelEndDate = cancelDate.AddMonths(cancelTime);
            for (short a = 0; a < 999; ++a)
            {
                // Moves the end forward one whole period at a time until it is no earlier than the
                // notice end. Example: length 12 with the notice ending at month 13 gives an end
                // at month 24.
                if (cancelEndDate > endDate) endDate = agreementStart.AddMonths(length * (a + 2));
            }
            return endDate;
        }

        private void NoUserAccessMessage()
        {
            string messageString;
            // The text depends on selectedLanguage; any other code gets the last text.
            if (selectedLanguage == "en") messageString = "The user has no permission.";
            else if (selectedLanguage == "no") messageString = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de") messageString = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi") messageString = "Käyttäjälle puuttuu lupa.";
            else messageString = "Användaren saknar behörighet.";
            System.Windows.Forms.MessageBox.Show(messageString, strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        private string GetStringFromInternetAddress(string address)
        {
            string temp = address; if (address.Contains(".") == false) return address;

            address = address.Replace(".", " ");

            for (short a = 0; a < address.Length; ++a)
            {
                if (address.Substring(a, 1) == "@")
                {
                    address = address.Substring(0, a);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim())) return temp;

            string[] arrayWords; arrayWords = GetWords(address, " ");

            string returnString;
            returnString = "";
            for (short a = 0; a < arrayWords.Length; ++a)
            {
                if (arrayWords[a].Length > 4 && arrayWords[a].Contains(":") == false && arrayWords[a].Contains("/") == false && arrayWords[a].Contains(",") == false)
                {
                    if (returnString != "") returnString = returnString + " ";
                    returnString = returnString + arrayWords[a];
                }
            }
            // If no word qualifies, the original address is returned.
            if (returnString == "") return temp;
            return returnString;
        }

        /// <summary>
        /// Appends one entry of three length-prefixed strings (date, internal text, exception text)
        /// to ErrorLog.bin. Readers must take them in that order. It tries up to maxSaveAttempts
        /// times, returning true on the first success and false if every attempt fails.
        /// </summary>
        private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileH = null;

            for (int b = 0; b < maxSaveAttempts; ++b)
            {
                try
                {
                    fileH = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    System.IO.BinaryWriter writeBinaryH = new System.IO.BinaryWriter(fileH);
                    // The date is written with the current culture's format, so entries from
                    // different cultures differ in layout.
                    writeBinaryH.Write(@dateTime.ToString());
                    writeBinaryH.Write(internalError);
                    writeBinaryH.Write(exceptionError);
                    fileH.Close();
                }
                catch (System.Exception)
                {
                    try { fileH.Close(); }
                    catch (System.Exception) { };
                    // Waits timeBetweenSaveLoad before the next attempt, so a file that is still
                    // open elsewhere has time to be released.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                    continue;
                }
                return true;
            }
            try { fileH.Close(); }
            catch (System.Exception) { };

            return false;
        }

        #endregion

        #region Public Programwide Methods 

        /// <summary>
        /// Pair it with ProcessStop after long work; otherwise the wait cursor stays on the form.
        /// </summary>
        public void ProcessStart() { this.Cursor = System.Windows.Forms.Cursors.WaitCursor; }

        public void ProcessStop() { this.Cursor = System.Windows.Forms.Cursors.Default; }

        /// <summary>
        /// Returns the rounding difference: the price including VAT, minus VAT, minus the price
        /// excluding VAT, each first formatted by ConvertToPrice.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string decimalCharacter = "";
            string strDouble = System.Convert.ToString(1.2);

            if (strDouble.Contains(",") == true) decimalCharacter = ",";
            if (strDouble.Contains(".") == true) decimalCharacter = ".";

            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat + "", false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl + "", false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter));

            double retVal = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl + "", true, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter)) - dblVat - dblPriceExcl;
            // Moves a non-zero result 0.00001 further from zero; zero stays zero.
            if (retVal > 0) retVal = retVal + 0.00001; else if (retVal < 0) retVal = retVal - 0.00001;

            return retVal;
        }

        /// <summary>
        /// Returns false at the first byte that is neither among the listed cases nor in the ranges
        /// checked by the default branch. An empty string returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(@string);
            int length = asciiBytes.Length;
            for (int a = 0; a < length; ++a)
            {
                switch (asciiBytes[a])
                {
                    case 33:
                    case 42:
                    case 43:
                    case 45:
                    case 46:
                    case 47:
                    case 61:
                    case 63:
                    case 140:
                    case 142:
                    case 156:
                    case 158:
                    case 159:
                        break;
                    case 64:
                        // Byte 64 is accepted only when email is true.
                        if (email == false) return false;
                        break;
                    default:
                        byte character = asciiBytes[a];
                        if ((character >= 35 && character <= 39) || (character >= 48 && character <= 57) || (character >= 65 && character <= 90) || (character >= 94 && character <= 126) || character >= 192) break;
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Defaults to email mode.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string) { return CheckValidInternetCharacters(@string, true); }

        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            // The step grows with the value: 150 gives 10 and 1500 gives 100. At 200000 or more,
            // the increment is left unchanged.
            if (numericUpDown.Value < 20) numericUpDown.Increment = 1;
            else if (numericUpDown.Value < 200) numericUpDown.Increment = 10;
            else if (numericUpDown.Value < 2000) numericUpDown.Increment = 100;
            else if (numericUpDown.Value < 20000) numericUpDown.Increment = 1000;
            else if (numericUpDown.Value < 200000) numericUpDown.Increment = 10000;
        }

        /// <summary>
        /// Marks the label as changed by giving it the shared colorChangedText colour.
        /// </summary>
        private void ValidateLabelChange(System.Windows.Forms.Label label) { label.ForeColor = colorChangedText; }

        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker) { dateTimePicker.CalendarTitleForeColor = colorChangedText; dateTimePicker.CalendarForeColor = colorChangedText; }

        /// <summary>
        /// Trims, then strips leading zeros: "0070" becomes "70", and "000" becomes "" because
        /// every zero is removed.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int zeroCount = 0; int length = @string.Length;
            for (int a = 0; a < length; ++a)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    ++zeroCount;
                    if (zeroCount >= length) break;
                }
            }
            return @string;
        }

        #endregion
    }
}
