/*
 * Helpers shared by the TextEditor form. One keeps a window inside the desktop and scales its
 * minimum size. Others parse, clamp and check numbers and text typed by the user, work out mod-11
 * check digits, prices, VAT and agreement end dates, grow arrays by copying, and collect OS and
 * network details. Most methods depend only on their arguments; the rest read form fields such as
 * selectedLanguage, autoScaleRatioX/Y, colorChangedText, binDirectory and the save retry settings.
 * Parse failures are swallowed and become zero or an empty result, while a host name failure is
 * written through SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class TextEditor : Form {
        /// <summary>
        /// Moves and resizes a form so it fits the desktop. ratioX and ratioY set how much of the
        /// extra auto-scale factor is applied to the form's MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY) {
            bool trueValue = true;
            // The desktop width is the sum of every screen's working width, as if all screens sat
            // side by side. The height comes from the primary screen only, and 700 is kept if no
            // screen reports Primary.
            int maxScreenWidth = 0;
            int maxScreenHeight = 700;
            int i;

            foreach (var screen in Screen.AllScreens) {
                if (screen.Primary == trueValue) {
                    var _with1 = screen;
                    maxScreenHeight = _with1.WorkingArea.Height;
                }
                maxScreenWidth += screen.WorkingArea.Width;
            }

            // The 3 px margin means a form whose corner is within 3 px of the far edge also counts
            // as off the desktop. Answering No returns at once, so none of the size and edge
            // checks below run.
            if (maxScreenWidth < form.Location.X + 3 || maxScreenHeight < form.Location.Y + 3) {
                string strInformation;

                // Any language code other than the four tested falls through to the last text.
                if (selectedLanguage == "en") {
                    strInformation = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                } else if (selectedLanguage == "no") {
                    strInformation = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                } else if (selectedLanguage == "de") {
                    strInformation = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                } else if (selectedLanguage == "fi") {
                    strInformation = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                } else {
                    strInformation = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                if (MessageBox.Show(this, strInformation, GetMessageTitle(strInformation), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No) {
                    return;
                }

                // The form is reset to (3,3), and the checks below then work from this new
                // position.
                form.Location = new Point(3, 3);
            }

            // Pulls the right edge back inside. Example: desktop 1920 wide, form 800 wide at X
            // 1500 gives 2300 > 1920, so X becomes 1120. A form wider than the desktop would get a
            // negative X, which is raised to 3.
            if (form.Width + form.Location.X > maxScreenWidth) {
                i = maxScreenWidth - form.Width;
                if (i < 3) {
                    i = 3;
                }
                form.Location = new Point(i, form.Location.Y);
            }

            if (form.Height + form.Location.Y > maxScreenHeight) {
                i = maxScreenHeight - form.Height;
                if (i < 3) {
                    i = 3;
                }
                form.Location = new Point(form.Location.X, i);
            }

            // VirtualScreen.Left and Top can be negative when a monitor sits left of or above the
            // primary, so only positions beyond the whole virtual screen are snapped to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) {
                form.Location = new Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top) {
                form.Location = new Point(form.Location.X, 3);
            }

            // Shrinks the form to the desktop width less 6 px, but never below its MinimumSize.
            if (form.Width > maxScreenWidth) {
                i = maxScreenWidth - 6;

                if (i < form.MinimumSize.Width) {
                    i = form.MinimumSize.Width;
                }

                form.Size = new Size(new Point(i, form.Height));
            }

            if (form.Height > maxScreenHeight) {
                i = maxScreenHeight - 6;

                if (i < form.MinimumSize.Height) {
                    i = form.MinimumSize.Height;
                }

                form.Size = new Size(new Point(form.Width, i));
            }

            // The MinimumSize is only scaled up when the form runs at an auto-scale factor above
            // 1.
            if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0) {
                int minWidth = 0;
                int minHeight = 0;

                // Forms whose minimum equals their maximum in both dimensions are fixed-size and
                // are left alone.
                if (form.MinimumSize.Width != form.MaximumSize.Width ||
                    form.MinimumSize.Height != form.MaximumSize.Height) {
                    // Only a fraction of the extra scale is applied. Example: autoScaleRatioX 1.5
                    // with ratioX 0.25 gives 1.125, so a minimum width of 400 becomes 450.
                    double xScale = (autoScaleRatioX - 1.0) * ratioX + 1.0;
                    double yScale = (autoScaleRatioY - 1.0) * ratioY + 1.0;

                    minWidth = form.MinimumSize.Width;
                    minHeight = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width) {
                        minWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * xScale);

                        // A MaximumSize of 0 means no maximum in WinForms, so the cap applies only
                        // when a real maximum is set.
                        if (minWidth > form.MaximumSize.Width) {
                            if (form.MaximumSize.Width > 0) {
                                minWidth = form.MaximumSize.Width;
                            }
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height) {
                        minHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * yScale);

                        if (minHeight > form.MaximumSize.Height) {
                            if (form.MaximumSize.Height > 0) {
                                minHeight = form.MaximumSize.Height;
                            }
                        }
                    }

                    // The scaling starts from the current MinimumSize, so calling this again
                    // scales the already-scaled minimum once more.
                    form.MinimumSize = new Size(minWidth, minHeight);
                }
            }
        }

        private void CheckFormValues(Form form) {
            // Applies a quarter of the extra horizontal scale and half of the extra vertical
            // scale.
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Works out a mod-11 check digit. It returns "" for input with no digits, "0" when the
        /// weighted sum divides by 11, charX when the check value is 10, and the digit otherwise.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX) {
            int i;
            int j;
            int[] numbersArray;
            double calculatedValue;
            int totalSum = 0;
            short multiplierStep = 2;

            // Both strings are reduced to their digits first, so separators such as spaces or
            // dashes in the number are ignored.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number)) {
                return "";
            }

            // Doubles the weight string until it is at least as long as number, so Substring(j, 1)
            // below never runs past the end.
            if (multipliers.Length > 0) {
                // The Length > 0 guard around this loop matters because doubling an empty weight
                // string would never make it longer.
                for (i = 0; multipliers.Length < number.Length; i++) {
                    multipliers += multipliers;
                }
            }

            numbersArray = new int[number.Length];

            for (i = 0; i < numbersArray.Length; i++) {
                numbersArray[i] = 0;
            }

            // Digits are stored reversed, so index 0 is the rightmost digit of the number.
            for (i = 0; i < number.Length; i++) {
                numbersArray[i] = System.Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            // With no weights given, the weights cycle 2,3,4,5,6,7,2… starting at the rightmost
            // digit. Example: "12" gives 2*2 + 1*3 = 7.
            if (multipliers == "") {
                for (i = 0; i < numbersArray.Length; i++) {
                    totalSum = numbersArray[i] * multiplierStep + totalSum;
                    multiplierStep = (short)(multiplierStep + 1);

                    if (multiplierStep > 7) {
                        multiplierStep = 2;
                    }
                }
            } else {
                // With custom weights, the first weight character applies to the rightmost digit,
                // the second to the next one, and so on.
                for (j = 0; j < numbersArray.Length; j++) {
                    totalSum = System.Convert.ToInt32(multipliers.Substring(j, 1)) * numbersArray[j] + totalSum;
                }
            }

            // This is the fractional part of totalSum/11, that is the remainder divided by 11. The
            // ±0.001 test below absorbs floating-point error when the remainder is zero.
            calculatedValue = ((double)(totalSum) / 11.0 - System.Convert.ToDouble(totalSum / 11));

            if (calculatedValue < 0.001 && calculatedValue > -0.001) {
                return "0";
            } else {
                // This gives 11 minus the remainder. Example: sum 7 leaves remainder 7, so the
                // result is "4". A remainder of 1 gives 10, which returns charX.
                calculatedValue = 11.0 - calculatedValue * 11.0;

                if (System.Convert.ToInt16(calculatedValue) == 10) {
                    return charX;
                } else {
                    return System.Convert.ToInt16(calculatedValue).ToString();
                }
            }
        }

        private string GetMod11(string number, string multipliers) {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number) {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// A max of 0 reaches the four-argument overload with min 0, so the digits come back
        /// unclamped.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative) {
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string) {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative.
        /// Clamping happens only when max &gt; 0 or min &lt; 0, so with max 0 and min 0 the raw
        /// digit string is returned, possibly empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min) {
            bool includeNegative;

            // A leading minus is kept whenever min is negative, even if allowNegative is false.
            if (min < 0 || allowNegative) {
                includeNegative = true;
            } else {
                includeNegative = false;
            }

            string calcString;
            long longValue;
            short i;

            // After trimming, a '-' is kept only at index 0 and every other non-digit is dropped.
            // Example: "-12-3" gives "-123", and "4 5" gives "45".
            @string = @string.Trim();
            calcString = "";

            for (i = 0; i < @string.Length; i++) {
                string character = @string.Substring(i, 1);

                if (character == "0" || character == "1" || character == "2" || character == "3" ||
                    character == "4" || character == "5" || character == "6" || character == "7" ||
                    character == "8" || character == "9" || (character == "-" && includeNegative == true && i == 0)) {
                    calcString += character;
                }
            }

            if (max > 0 || min < 0) {
                longValue = 0;

                // An empty string, a lone "-" or a value beyond the long range fails to parse and
                // is treated as 0 before clamping.
                try {
                    longValue = System.Convert.ToInt64(calcString);
                } catch (Exception exception) {
                }

                // Example: "12a3" with max 100 becomes 123 and is clamped to "100". With max 0 and
                // a negative min, any positive value is clamped down to 0.
                if (longValue > max) {
                    longValue = max;
                } else if (longValue < min) {
                    longValue = min;
                }

                calcString = longValue.ToString();
            }

            return calcString;
        }

        /// <summary>
        /// allowNegative gives a range symmetric around zero. Example: max 50 turns "-80" into
        /// "-50".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max) {
            if (allowNegative == true) {
                return GetIntFromString(@string, true, max, -max);
            } else {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        /// <summary>
        /// A max of 0.0 skips the clamping block, so the filtered text comes back as typed,
        /// including its separator.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative) {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string) {
            return GetDoubleFromString(@string, false);
        }

        private string GetDoubleFromString(string @string, bool allowNegative, double max) {
            string commaCharacter = System.Convert.ToString(11.2);
            string character;
            string calcString = "";
            double doubleValue;
            short i;
            double minValue;
            bool containsValidComma = false;

            @string = @string.Trim();

            for (i = 0; i < @string.Length; i++) {
                character = @string.Substring(i, 1);

                // Only the first ',' or '.' is kept and later ones are dropped. Example: "1.234,5"
                // becomes "1.2345".
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" ||
                    character == "5" || character == "6" || character == "7" || character == "8" || character == "9" ||
                    (character == "-" && allowNegative == true && i == 0) ||
                    ((character == "," || character == ".") && containsValidComma == false)) {
                    calcString += character;
                }

                if (character == "," || character == ".") {
                    containsValidComma = true;
                }
            }

            if (max != 0) {
                // The kept separator is converted to the culture's separator so the parse below
                // reads it as a decimal point.
                if (commaCharacter.Contains(",")) {
                    calcString = calcString.Replace(".", ",");
                } else if (commaCharacter.Contains(".")) {
                    calcString = calcString.Replace(",", ".");
                }

                doubleValue = 0.0;

                // Text that cannot be parsed, such as "" or "-", counts as 0.
                try {
                    doubleValue = System.Convert.ToDouble(calcString);
                } catch (Exception exception) {
                }

                if (doubleValue > max) {
                    doubleValue = max;
                }

                // With allowNegative the range is -max to max; without it, negative results become
                // 0.
                if (allowNegative == true) {
                    minValue = -max;

                    if (doubleValue < minValue) {
                        doubleValue = minValue;
                    }
                } else if (!allowNegative && doubleValue < 0) {
                    doubleValue = 0;
                }

                // The clamped value is formatted in the current culture, so its separator may
                // differ from the one typed.
                calcString = doubleValue.ToString();
            }

            return calcString;
        }

        /// <summary>
        /// Checks whether text is a whole number. Short text must parse as a long greater than
        /// zero; longer text is checked in 10-character chunks that must each parse.
        /// </summary>
        private bool CheckIntString(string @string) {
            short i;
            string calcString;
            short stringSections;

            // Any text under 12 characters that fails to parse, or is zero or negative, returns
            // false.
            if (@string.Length < 12) {
                try {
                    if (System.Convert.ToInt64(@string) > 0) {
                        return true;
                    } else {
                        return false;
                    }
                } catch (Exception exception) {
                    return false;
                }
            }

            // Example: 15 characters give 2 chunks. The appended zeros make the second chunk (5
            // original characters plus 5 zeros) a full 10 characters, so Substring never runs past
            // the end. All-zero long text passes here.
            stringSections = (short)(@string.Length / 10 + 1);
            @string += "000000000000000000000";

            for (i = 0; i < stringSections; i++) {
                calcString = @string.Substring(i * 10, 10);

                try {
                    System.Convert.ToInt64(calcString);
                } catch (Exception exception) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item that moved into the lowest removed
        /// position, or the last item if that position no longer exists.
        /// </summary>
        private void RemoveSelectedItems(ListView listView) {
            int i;
            int defaultSelect = listView.Items.Count - 1;

            // Walking backwards keeps the indexes of the items not yet visited unchanged when
            // RemoveAt shifts the list.
            for (i = listView.Items.Count - 1; i >= 0; i--) {
                if (listView.Items[i].Selected == true) {
                    if (i < defaultSelect) {
                        defaultSelect = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }

            // Example: 5 items with indexes 3 and 4 selected leaves 3 items, so index 2 is
            // selected. If nothing was selected, defaultSelect stays at the last index and that
            // item becomes selected.
            if (listView.Items.Count >= 1) {
                if (listView.Items.Count - 1 < defaultSelect) {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                } else {
                    listView.Items[defaultSelect].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text with the platform name, the version numbers and, when known, a Windows
        /// release name.
        /// </summary>
        private string GetInformationOsVersion() {
            string information;
            short minor;
            int revision;
            short major;
            short build;
            PlatformID platformId = Environment.OSVersion.Platform;

            if (platformId == PlatformID.Win32NT) {
                information = "Win32NT";
            } else if (platformId == PlatformID.Win32S) {
                information = "Win32S";
            } else if (platformId == PlatformID.Win32Windows) {
                information = "Win32Windows";
            } else {
                information = "WinCE";
            }

            var version = Environment.OSVersion.Version;

            if (version != null) {
                build = (short)version.Build;
                major = (short)version.Major;
                minor = (short)version.Minor;
                // The revision comes from the OS version and is kept as int.
                revision = version.Revision;

                // The parts are joined as major.minor.revision.build, which is not the order
                // Version.ToString uses. Example: "Win32NT 10.0.0.19045 (Windows 10)".
                information += " " + major + "." + minor + "." + revision + "." + build;

                // A major/minor/build combination not listed gets no release name.
                if (major == 4) {
                    if (minor == 1) {
                        information += " (WinNT)";
                    } else if (minor == 10) {
                        information += " (Windows 98)";
                    } else if (minor == 90) {
                        information += " (Windows Me)";
                    }
                } else if (major == 5) {
                    if (minor == 0) {
                        information += " (Windows 2000)";
                    } else if (minor == 1) {
                        if (build == 2600) {
                            information += " (Windows XP)";
                        }
                    } else if (minor == 2) {
                        if (build == 3790) {
                            information += " (Windows XP 64-bit)";
                        }
                    }
                } else if (major == 6) {
                    if (minor == 0) {
                        if (build == 6000) {
                            information += " (Vista / Win2008Server)";
                        }
                    } else if (minor == 1) {
                        if (build >= 7600) {
                            information += " (Windows 7 / Win2008Server R2)";
                        }
                    } else if (minor == 2) {
                        information += " (Windows 8 / Win2012Server)";
                    } else if (minor == 3) {
                        information += " (Windows 8.1 / Win2012Server R2)";
                    }
                } else if (major == 10) {
                    information += " (Windows 10)";
                }
            }

            return information;
        }

        /// <summary>
        /// Returns the first address of the local host that looks like a dotted IPv4 address, or ""
        /// if there is none.
        /// </summary>
        private string GetInformationIpAddress() {
            string hostname = "";

            try {
                hostname = System.Net.Dns.GetHostName();
            } catch (Exception exception) {
                // A host name failure is logged to the error file, and "" is returned.
                DateTime currentDateTime = DateTime.Now;
                SaveErrorLogEntry(currentDateTime, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }

            var hostEntry = System.Net.Dns.GetHostEntry(hostname);
            short i;
            string ipAddress, ipAddress2;
            string[] address;

            for (i = 0; i < hostEntry.AddressList.Length; i++) {
                ipAddress = hostEntry.AddressList[i].ToString();

                // Meeting the loopback address ends the search with "" even if later entries hold
                // other addresses.
                if (ipAddress == "127.0.0.1") {
                    return "";
                }

                // Dots become spaces so CountWords and GetWords can treat the four octets as
                // words.
                ipAddress2 = ipAddress.Replace(".", " ");

                if (CountWords(ipAddress2) == 4) {
                    address = new string[4];
                    address = GetWords(ipAddress2);

                    if (address[0].Length < 4 && address[1].Length < 4 &&
                        address[2].Length < 4 && address[3].Length < 4) {
                        // An octet that will not parse as a short is caught here, and the search
                        // moves on to the next address.
                        try {
                            if (System.Convert.ToInt16(address[0]) < 1000 && System.Convert.ToInt16(address[1]) < 1000 &&
                                System.Convert.ToInt16(address[2]) < 1000 && System.Convert.ToInt16(address[3]) < 1000) {
                                return ipAddress;
                            }
                        } catch (Exception exception) {
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Returns "" for null. Otherwise it swaps quote marks for an acute accent and curly braces
        /// for parentheses, then cuts the text to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength) {
            if (text == null) {
                return "";
            }

            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            // Truncation runs after the replacements, which are one character each, so the length
            // limit holds for the final text.
            if (text.Length > maxLength) {
                text = text.Substring(0, maxLength);
            }

            return text;
        }

        private string ProperSqlString(string text) {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Price for one billing period. discount is a percentage, and the result is rounded to
        /// cents.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
            discount = (100.0 - discount) / 100.0;

            double calcValue;
            double calcValue2;

            // With billIntervallDays below 1, billIntervall is taken as twelfths of a year.
            // Otherwise the price is prorated by days over 366. Example: price 1200, amount 1,
            // discount 10, interval 3 gives 270. With 30 days instead, it gives 32400/366, about
            // 88.52.
            if (billIntervallDays < 1) {
                calcValue = amount * billIntervall * price * discount / 12.0;
            } else {
                calcValue = amount * billIntervallDays * price * discount / (365.0 + 1.0);
            }

            // Convert.ToInt64 rounds to the nearest whole number, ties to even, so the value is
            // rounded to cents, not truncated.
            calcValue2 = System.Convert.ToDouble(System.Convert.ToInt64(calcValue * 100)) / 100.0;

            return (calcValue2);
        }

        /// <summary>
        /// Example: 100 at 25 % VAT gives 125. CalculatePriceExclVat reverses it, and neither
        /// rounds.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat) {
            return (vat + 100.0) * price / 100.0;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat) {
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        /// <summary>
        /// The VAT amount is rounded to cents. Example: 99.99 at 25 % is 24.9975, which rounds to
        /// 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat) {
            return System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
        }

        /// <summary>
        /// price × amount less a percentage discount, rounded to cents. Example: 19.99 × 3 at 10 %
        /// is 53.973, which becomes 53.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount) {
            return System.Convert.ToDouble(System.Convert.ToInt64((price * amount * (((double)(100) - (double)(discount)) / 100.0) * 100))) / 100.0;
        }

        /// <summary>
        /// Returns a new array that is longer by increase, with the old values copied in order and
        /// new slots set to "" rather than null. increase must not be negative, or the allocation
        /// or copy throws. The overloads below follow the same pattern for their types.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase) {
            string[] newArray;
            int oldArrayLength;
            int i;

            oldArrayLength = oldArray.Length;
            newArray = new string[oldArrayLength + increase];

            for (i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }

            for (i = oldArray.Length; i < newArray.Length; i++) {
                newArray[i] = "";
            }

            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase) {
            int[] newArray;
            int oldArrayLength;
            int i;

            oldArrayLength = oldArray.Length;
            newArray = new int[oldArrayLength + increase];

            for (i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }

            for (i = oldArray.Length; i < newArray.Length; i++) {
                newArray[i] = 0;
            }

            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase) {
            short[] newArray;
            int oldArrayLength;
            int i;

            oldArrayLength = oldArray.Length;
            newArray = new short[oldArrayLength + increase];

            for (i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }

            for (i = oldArray.Length; i < newArray.Length; i++) {
                newArray[i] = 0;
            }

            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase) {
            long[] newArray;
            int oldArrayLength;
            int i;

            oldArrayLength = oldArray.Length;
            newArray = new long[oldArrayLength + increase];

            for (i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }

            for (i = oldArray.Length; i < newArray.Length; i++) {
                newArray[i] = 0;
            }

            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {
            bool[] newArray;
            int oldArrayLength;
            int i;

            oldArrayLength = oldArray.Length;
            newArray = new bool[oldArrayLength + increase];

            for (i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }

            for (i = oldArray.Length; i < newArray.Length; i++) {
                newArray[i] = false;
            }

            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) {
            DateTime[] newArray;
            DateTime defaultDateTime;
            int oldArrayLength;
            int i;

            oldArrayLength = oldArray.Length;
            newArray = new DateTime[oldArrayLength + increase];

            for (i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }

            // Each new slot reads DateTime.Now on its own, so the filled values can differ
            // slightly from one another.
            for (i = oldArray.Length; i < newArray.Length; i++) {
                defaultDateTime = DateTime.Now;
                newArray[i] = defaultDateTime;
            }

            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase) {
            double[] newArray;
            int oldArrayLength;
            int i;

            oldArrayLength = oldArray.Length;
            newArray = new double[oldArrayLength + increase];

            for (i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }

            for (i = oldArray.Length; i < newArray.Length; i++) {
                newArray[i] = 0.0;
            }

            return newArray;
        }

        /// <summary>
        /// End date of an agreement that renews in periods of length months, starting at
        /// agreementStart.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime) {
            DateTime agreementEnd;
            DateTime cancelAgreementEnd;
            short i;

            // An agreement that is not cancelled is given an end 100 periods away.
            if (canceled == false) {
                return agreementStart.AddMonths(length * 100);
            }

            agreementEnd = agreementStart.AddMonths(length);
            cancelAgreementEnd = cancelDate.AddMonths(cancelTime);

            // The end moves forward a whole period at a time until it reaches the cancel date plus
            // the notice months. Example: periods of 12, cancellation at month 14 with 3 months'
            // notice gives month 17, so the end moves from month 12 to month 24. A length of 0
            // keeps the end at the start.
            for (i = 0; i < 999; i++) {
                if (cancelAgreementEnd > agreementEnd) {
                    agreementEnd = agreementStart.AddMonths(length * (i + 2));
                }
            }

            return agreementEnd;
        }

        /// <summary>
        /// Shows the localized no-permission message, with strStandard_Message as the title.
        /// </summary>
        private void NoUserAccessMessage() {
            string strInformation;

            if (selectedLanguage == "en") {
                strInformation = "The user has no permission.";
            } else if (selectedLanguage == "no") {
                strInformation = "Brukeren mangler tillatelse.";
            } else if (selectedLanguage == "de") {
                strInformation = "Brugeren mangler tilladelse.";
            } else if (selectedLanguage == "fi") {
                strInformation = "Käyttäjälle puuttuu lupa.";
            } else {
                strInformation = "Användaren saknar behörighet.";
            }

            MessageBox.Show(strInformation, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Turns a web or mail address into a short readable name. Text without a dot comes back
        /// unchanged.
        /// </summary>
        private string GetStringFromInternetAddress(string address) {
            string calcString;
            string checkString = address;
            string[] strAddressWords;
            short i;

            if (!address.Contains(".")) {
                return address;
            }

            address = address.Replace(".", " ");

            for (i = 0; i < address.Length; i++) {
                if (address.Substring(i, 1) == "@") {
                    // Everything from the first '@' on is dropped, so for a mail address only the
                    // part before it is used.
                    address = address.Substring(0, i);
                    break;
                }
            }

            // If nothing is left before the '@', the original address is returned.
            if (string.IsNullOrEmpty(address.Trim())) {
                return checkString;
            }

            strAddressWords = GetWords(address, " ");
            calcString = "";

            for (i = 0; i < strAddressWords.Length; i++) {
                if (strAddressWords[i].Length > 4 && !strAddressWords[i].Contains(":") &&
                    !strAddressWords[i].Contains("/") && !strAddressWords[i].Contains(",")) {
                    if (calcString != "") {
                        calcString += " ";
                    }

                    calcString += strAddressWords[i];
                }
            }

            // If no word passes the filter, the original address is returned.
            if (calcString == "") {
                return checkString;
            }

            return calcString;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory and returns true, or false after
        /// maxSaveAttempts failures. Each entry is three length-prefixed strings in a fixed order
        /// (date, internal text, exception text), and any reader must read them in that order.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError) {
            System.IO.FileStream fileStreamSave = null;
            int count = 0;

            while (count < maxSaveAttempts) {
                try {
                    System.IO.BinaryWriter binaryWriter;
                    fileStreamSave = new System.IO.FileStream(binDirectory + "ErrorLog.bin",
                        System.IO.FileMode.Append);
                    binaryWriter = new System.IO.BinaryWriter(fileStreamSave);

                    // The date is written through ToString, so its format follows the current
                    // culture.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);

                    fileStreamSave.Close();
                    return true;
                } catch (Exception exception) {
                    // The stream may still be null if its constructor threw, so the Close call has
                    // its own catch.
                    try {
                        fileStreamSave.Close();
                    } catch (Exception exception2) {
                    }

                    // The thread waits timeBetweenSaveLoad milliseconds before retrying, since
                    // another writer may still hold the file.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }

                count += 1;
            }

            // With maxSaveAttempts of 0 or less the loop never runs, and this Close on null is
            // caught, giving false.
            try {
                fileStreamSave.Close();
            } catch (Exception exception) {
            }

            return false;
        }

        public void ProcessStart() {
            // Changes only this form's cursor. ProcessStop sets it back, so each ProcessStart
            // needs a matching ProcessStop.
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop() {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Round-off amount: the inclusive price as formatted by ConvertToPrice, less the formatted
        /// VAT and exclusive price. Zero stays zero; any other result is moved 0.00001 further from
        /// zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {
            bool trueValue = true;
            string decimalSeparator = "";
            string testString = System.Convert.ToString(1.2);
            double calcValue;

            // The culture's decimal separator is found by formatting 1.2. If the text held both
            // ',' and '.', the later test chooses '.'.
            if (testString.Contains(",") == trueValue) {
                decimalSeparator = ",";
            }

            if (testString.Contains(".") == trueValue) {
                decimalSeparator = ".";
            }

            string strVat = ConvertToPrice(currency, dblVat.ToString(), false, false);
            dblVat = System.Convert.ToDouble(strVat.Replace(",", decimalSeparator).Replace(".", decimalSeparator));

            string strPriceExcl = ConvertToPrice(currency, dblPriceExcl.ToString(), false, false);
            dblPriceExcl = System.Convert.ToDouble(strPriceExcl.Replace(",", decimalSeparator).Replace(".", decimalSeparator));

            string strPrice = ConvertToPrice(currency, dblPriceIncl.ToString(), true, false);
            calcValue = System.Convert.ToDouble(strPrice.Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;

            if (calcValue > 0) {
                calcValue = calcValue + 0.00001;
            } else if (calcValue < 0) {
                calcValue = calcValue - 0.00001;
            }

            return calcValue;
        }

        /// <summary>
        /// Checks that every character belongs to the allowed set. Encoding.ASCII turns non-ASCII
        /// characters into '?', which is allowed, so such characters pass.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email) {
            bool trueValue = true;
            byte character;
            int i;
            int maxLength;
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);

            i = 0;
            maxLength = bytes.Length;

            for (i = 0; i < maxLength; i++) {
                character = bytes[i];

                // Allowed: letters, digits and . ! # $ % & ' * + - / = ? ^ _ ` { | } ~, plus '@'
                // only when email is true. Space and '"' are rejected.
                if (character != 46 && ((character <= 64) || (character >= 91)) && ((character <= 96) || (character >= 123)) &&
                    ((character <= 47) || (character >= 58)) && character != 33 && ((character <= 34) || (character >= 40)) &&
                    character != 42 && character != 43 && character != 45 && character != 47 && character != 61 && character != 63 &&
                    (character != 64 || email != trueValue) && ((character <= 93) || (character >= 97)) && ((character <= 122) || (character >= 127)) &&
                    character != 140 && character != 142 && character != 156 && character != 158 && character != 159 && character < 192) {
                    return false;
                }
            }

            return true;
        }

        private bool CheckValidInternetCharacters(string @string) {
            // The one-argument form treats the text as a mail address, so '@' is accepted.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step by the current value's size. Example: 150 steps by 10. Values of 200000 or
        /// more keep the previous increment.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {
            if (numericUpDown.Value < 20) {
                numericUpDown.Increment = 1;
            } else if (numericUpDown.Value < 200) {
                numericUpDown.Increment = 10;
            } else if (numericUpDown.Value < 2000) {
                numericUpDown.Increment = 100;
            } else if (numericUpDown.Value < 20000) {
                numericUpDown.Increment = 1000;
            } else if (numericUpDown.Value < 200000) {
                numericUpDown.Increment = 10000;
            }
        }

        private void ValidateLabelChange(Label label) {
            // Marks the label as changed by giving it the shared colorChangedText color.
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker) {
            // Only the calendar colors change, not the text shown in the closed picker.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips its leading zeros. Example: "007" becomes "7", and "000"
        /// becomes "".
        /// </summary>
        private string RemoveInitialZeros(string @string) {
            int i;
            int maxLength;

            @string = @string.Trim();
            i = 0;
            maxLength = @string.Length;

            // The loop is bounded by the original length, so it always ends even when every
            // character is a zero.
            for (i = 0; i < maxLength; i++) {
                if (@string.Length > 0) {
                    if (@string.Substring(0, 1) != "0") {
                        break;
                    }

                    @string = @string.Substring(1, @string.Length - 1);
                }
            }

            return @string;
        }
    }
}
