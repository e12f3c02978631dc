   using System;

namespace Ekonomi {
    public partial class ExportListBill : System.Windows.Forms.Form {
        /********************/
        /* Global functions */
        /********************/
        private void CheckFormValues(System.Windows.Forms.Form form, Double ratioX, Double ratioY) {
            #region Finds the maximum correct size of the form (display width, display height)
            var displayWidth = 700;
            var displayHeight = 700;
            Int32 displayWidthTotal = 0;
            foreach (var screen in System.Windows.Forms.Screen.AllScreens) {
                if (screen.Primary == true)
                {
                    displayWidth = screen.WorkingArea.Width;
                    displayHeight = screen.WorkingArea.Height;
                }
                displayWidthTotal = screen.WorkingArea.Width + displayWidthTotal;
            }
            #endregion
            #region Corrects the position if the form is completly outside the workspace of the desktop
            if (form.Location.X +3 > displayWidthTotal || form.Location.Y +3 > displayHeight) {
                String strMessage = "";
                #region Selects the message
                if (selectedLanguage == "en") strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no") strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de") strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi") strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                #endregion
                if (System.Windows.Forms.MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) { return; }
                //Resets the location to the top left corner of the desktop
                form.Location = new System.Drawing.Point(3, 3);
            }
            #endregion
            #region Corrects the X position if part of the form is outside the workspace of the desktop
            if (form.Width + form.Location.X > displayWidthTotal) {
                var postitionX = displayWidthTotal - form.Width;
                if (postitionX < 3) postitionX = 3;
                form.Location = new System.Drawing.Point(postitionX, form.Location.Y);
            }
            #endregion
            #region Corrects the Y position if part of the form is outside the workspace of the desktop
            if (form.Height + form.Location.Y > displayHeight) {
                var postitionY = displayHeight - form.Height;
                if (postitionY < 3) postitionY = 3;
                form.Location = new System.Drawing.Point(form.Location.X, postitionY);
            }
            #endregion
            #region Corrects the X location if the left side of the form is outisde the workspace of the desktop
            if (form.Location.X < System.Windows.Forms.SystemInformation.VirtualScreen.Left) {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            #endregion
            #region Corrects the Y location if the upper side of the form is outisde the workspace of the desktop
            if (form.Location.Y < System.Windows.Forms.SystemInformation.VirtualScreen.Top) {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }
            #endregion
            #region Corrects the form's width and height if needed
            #region Corrects the width if form's width exceeds the display's width
            if (form.Width > displayWidthTotal) {
                var formWidth = displayWidthTotal - 6;
                if (formWidth < form.MinimumSize.Width) formWidth = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(formWidth, form.Height);
            }
            #endregion
            #region Corrects the height if form's height exceeds the display's height
            if (form.Height > displayHeight) {
                var formHeight = displayHeight - 6;
                if (formHeight < form.MinimumSize.Height) formHeight = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(form.Width, formHeight);
            }
            #endregion
            #endregion
            #region Corrects the minimum sizes if font scaling is choosen
            if (autoScaleRatioX > 1.0f || autoScaleRatioY > 1.0f) {
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height) return;
                var ratioX2 = (autoScaleRatioX - 1.0f) * ratioX + 1.0f;
                var ratioY2 = (autoScaleRatioY - 1.0f) * ratioY + 1.0f;
                Int32 newMinimumSizeWidth = form.MinimumSize.Width;
                Int32 newMinimumSizeHeight = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width) {
                    newMinimumSizeWidth = Convert.ToInt32((Convert.ToDouble(form.MinimumSize.Width)) * ratioX2);
                    if (newMinimumSizeWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0) newMinimumSizeWidth = form.MaximumSize.Width;
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height) {
                    newMinimumSizeHeight = Convert.ToInt32((Convert.ToDouble(form.MinimumSize.Height)) * ratioY2);
                    if (newMinimumSizeHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0) newMinimumSizeHeight = form.MaximumSize.Height;
                }
                form.MinimumSize = new System.Drawing.Size(newMinimumSizeWidth, newMinimumSizeHeight);
            }
            #endregion
        }
        private void CheckFormValues(System.Windows.Forms.Form form) {
            CheckFormValues(form, 0.25f, 0.5f);
        }

        private String GetMod11(String number, String multipliers, String charX) {
            #region Only keeps numbers
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            #endregion
            if (String.IsNullOrEmpty(number)) return "";
            #region Expands multipliers if multipliers is specified by too few
            if (multipliers.Length > 0) {
                for (var a = 0; multipliers.Length < number.Length; ++a) {
                    multipliers = multipliers + multipliers;
                }
            }
            #endregion
            #region Converts the number to an Int32 array
            Int32[] intArray = new Int32[number.Length];
            #region Resets the intArray
            for (var a = 0; a < intArray.Length; ++a) {
                intArray[a] = 0;
            }
            #endregion
            for (Int16 a = 0; a < number.Length; ++a) {
                intArray[a] = Convert.ToInt32(number.Substring((number.Length - a) - 1, 1));
            }
            #endregion
            #region Checks the digits
            Int16 mmm = 2;
            Int32 iii = 0;
            if (multipliers == "") {
                for (Int16 a = 0; a < intArray.Length; ++a) {
                    iii = (intArray[a] * mmm) + iii;
                    ++mmm;
                    if (mmm > 7) mmm = 2;
                }
            } else {
                for (Int16 a = 0; a < intArray.Length; ++a) {
                    iii = (Convert.ToInt32(multipliers.Substring(a, 1)) * intArray[a]) + iii;
                }
            }
            Double xxx = Convert.ToDouble(iii) / 11;
            Double modulus11 = xxx - Convert.ToInt32(iii / 11);
            if (modulus11 < 0.001 && modulus11 > -0.001) return "0";
            modulus11 = 11 - (modulus11 * 11);
            if (Convert.ToInt16(modulus11) == 10) return charX;
            return Convert.ToInt16(modulus11).ToString();
            #endregion
        }
        private String GetMod11(String number, String multipliers) {
            return GetMod11(number, multipliers, "X");
        }
        private String GetMod11(String number) {
            return GetMod11(number, "", "X");
        }

        private String GetIntFromString(String @string, Boolean allowNegative) {
            return GetIntFromString(@string, allowNegative, 0);
        }
        private String GetIntFromString(String @string) {
            return GetIntFromString(@string, false, 0);
        }
        private String GetIntFromString(String @string, Boolean allowNegative, Int64 max, Int64 min) {
            const Boolean allowNegative2 = true;
            Boolean checkMinimum;
            if (min < 0 || allowNegative) checkMinimum = true;
            else checkMinimum = false;
            @string = @string.Trim();
            String returnValue = "";
            for (Int16 j = 0; j < @string.Length; ++j) {
                String character = @string.Substring(j, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && checkMinimum == allowNegative2 && j == 0)) {
                    returnValue = returnValue + character;
                }
            }
            if (max > 0 || min < 0) {
                Int64 returnInteger = 0;
                try {
                    returnInteger = Convert.ToInt64(returnValue);
                }
                catch (Exception) { }
                if (returnInteger > max) returnInteger = max;
                else if (returnInteger < min) returnInteger = min;
                returnValue = returnInteger.ToString();
            }
            return returnValue;
        }
        private String GetIntFromString(String @string, Boolean allowNegative, Int64 max) {
            const Boolean allowNegative2 = true;
            if (allowNegative == allowNegative2) return GetIntFromString(@string, true, max, -max);
            return GetIntFromString(@string, allowNegative, max, 0);
        }

        private String GetDoubleFromString(String @string, Boolean allowNegative) {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private String GetDoubleFromString(String @string) {
            return GetDoubleFromString(@string, false);
        }
        private String GetDoubleFromString(String @string, Boolean allowNegative, Double max) {
            const Boolean allowNegative2 = true;
            @string = @string.Trim();
            String character;
            String returnValue = "";
            Double returnDouble = 0.0f;
            String decimalSeparator;
            Boolean usedDecimalSeparator = false;
            for (Int16 j = 0; j < @string.Length; ++j) {
                character = @string.Substring(j, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative == allowNegative2 && j == 0)) {
                    returnValue = returnValue + character;
                } else if (character == "," || character == ".") {
                    if (usedDecimalSeparator == false) {
                        returnValue = returnValue + character;
                        usedDecimalSeparator = true;
                    }
                }
            }
            if (max != 0) {
                decimalSeparator = 12.34d.ToString();
                if (decimalSeparator.Contains(",")) returnValue = returnValue.Replace(".", ",");
                else if (decimalSeparator.Contains(".")) returnValue = returnValue.Replace(",", ".");
                returnDouble = 0;
                try {
                    returnDouble = Convert.ToDouble(returnValue);
                }
                catch (Exception) { }
                if (returnDouble > max) returnDouble = max;
                if (allowNegative == allowNegative2) {
                    Double minValue = -max;
                    if (returnDouble < minValue) returnDouble = minValue;
                } else {
                    if (!allowNegative) {
                        if (returnDouble < 0) returnDouble = 0;
                    }
                }
                returnValue = returnDouble.ToString();
            }
            return returnValue;
        }

        private Boolean CheckIntString(String @string) {
            if (@string.Length < 12) {
                try {
                    if (Convert.ToInt64(@string) > 0) return true;
                    return false;
                }
                catch (Exception) { return false; }
            } else {
                var loops = Convert.ToInt16((@string.Length / 10) + 1);
                @string = @string + "000000000000000000000";
                for (short a = 0; a < loops; ++a) {
                    String currentLoop = @string.Substring(a * 10, 10);
                    try {
                        var tmpCheckInt = Convert.ToInt64(currentLoop);
                    }
                    catch (Exception) {
                        return false;
                    }
                }
                return true;
            }
        }

        private void RemoveSelectedItems(System.Windows.Forms.ListView listView) {
            const Boolean zeroIndexAccess = true;
            Int32 previsionList = listView.Items.Count - 1;
            for (Int32 a = (listView.Items.Count - 1); a > -1; --a) {
                if (listView.Items[a].Selected == zeroIndexAccess) {
                    if (a >= previsionList) previsionList = previsionList;
                    else previsionList = a;
                    listView.Items.RemoveAt(a);
                }
            }
            if (listView.Items.Count >= 1) {
                if ((listView.Items.Count - 1) < previsionList) listView.Items[listView.Items.Count - 1].Selected = true;
                else listView.Items[previsionList].Selected = true;
                listView.Select();
            }
        }

        private String GetInformationOsVersion() {
            String osVersion;
            System.OperatingSystem operatingSystem = Environment.OSVersion;
            switch (operatingSystem.Platform) {
                case PlatformID.Win32NT: osVersion = "Win32NT"; break;
                case PlatformID.Win32S: osVersion = "Win32S"; break;
                case PlatformID.Win32Windows: osVersion = "Win32Windows"; break;
                default: osVersion = "WinCE"; break;
            }
            osVersion = String.Concat(osVersion, " ", operatingSystem.Version.Major, ".", operatingSystem.Version.Minor, ".", operatingSystem.Version.Revision, ".", operatingSystem.Version.Build);
            if (operatingSystem.Version.Major == 4 && operatingSystem.Version.Minor == 1) osVersion = String.Concat(osVersion, " (WinNT)");
            else if (operatingSystem.Version.Major == 4 && operatingSystem.Version.Minor == 10) osVersion = String.Concat(osVersion, " (Windows 98)");
            else if (operatingSystem.Version.Major == 4 && operatingSystem.Version.Minor == 90) osVersion = String.Concat(osVersion, " (Windows Me)");

            else if (operatingSystem.Version.Major == 5 && operatingSystem.Version.Minor == 0) osVersion = String.Concat(osVersion, " (Windows 2000)");
            else if (operatingSystem.Version.Major == 5 && operatingSystem.Version.Minor == 1 && operatingSystem.Version.Build == 2600) osVersion = String.Concat(osVersion, " (Windows XP)");
            else if (operatingSystem.Version.Major == 5 && operatingSystem.Version.Minor == 2 && operatingSystem.Version.Build == 3790) osVersion = String.Concat(osVersion, " (Windows XP 64-bit)");

            else if (operatingSystem.Version.Major == 6 && operatingSystem.Version.Minor == 0 && operatingSystem.Version.Build == 6000) osVersion = String.Concat(osVersion, " (Vista / Win2008Server)");
            else if (operatingSystem.Version.Major == 6 && operatingSystem.Version.Minor == 1 && operatingSystem.Version.Build >= 7600) osVersion = String.Concat(osVersion, " (Windows 7 / Win2008Server R2)");
            else if (operatingSystem.Version.Major == 6 && operatingSystem.Version.Minor == 2) osVersion = String.Concat(osVersion, " (Windows 8 / Win2012Server)");
            else if (operatingSystem.Version.Major == 6 && operatingSystem.Version.Minor == 3) osVersion = String.Concat(osVersion, " (Windows 8.1 / Win2012Server R2)");
            else if (operatingSystem.Version.Major == 10) osVersion = String.Concat(osVersion, " (Windows 10)");
            return osVersion;
        }

        private String GetInformationIpAddress() {
            String ipAddress = "";
            try {
                ipAddress = System.Net.Dns.GetHostName();
            } catch (Exception e) {
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", e.Message);
                return "";
            }
            var host = System.Net.Dns.GetHostEntry(ipAddress);
            for (Int16 a = 0; a < host.AddressList.Length; ++a) {
                var ip = host.AddressList[a].ToString();
                if (ip == "127.0.0.1") return "";
                var ipAddress2 = ip.Replace(".", " ");
                if (CountWords(ipAddress2) == 4) {
                    var ipPart = new String[4];
                    ipPart = GetWords(ipAddress2);
                    if (ipPart[0].Length < 4 && ipPart[1].Length < 4 && ipPart[2].Length < 4 && ipPart[3].Length < 4) {
                        try {
                            if (Convert.ToInt16(ipPart[0]) < 1000 && Convert.ToInt16(ipPart[1]) < 1000 && Convert.ToInt16(ipPart[2]) < 1000 && Convert.ToInt16(ipPart[3]) < 1000) return ip;
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }

        private String ProperSqlString(String text, Int32 maxLength) {
            if (text == null) return "";
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            return text;
        }
        private String ProperSqlString(String text) {
            return ProperSqlString(text, 999999999);
        }

        private Double CalculateAgreementPrice(Double price, Double amount, Double discount, Double billIntervall, Double billIntervallDays) {
            discount = (100 - discount) / 100;
            Double returnPrice;
            if (billIntervallDays < 1) returnPrice = (amount * billIntervall * price * discount) / 12;
            else returnPrice = (amount * billIntervallDays * price * discount) / 366;
            return Convert.ToDouble(Convert.ToInt64(returnPrice * 100)) / 100;
        }
        private Double CalculatePriceInclVat(Double price, Double vat) {
            return ((vat + 100) * price) / 100;
        }
        private Double CalculatePriceExclVat(Double priceIncl, Double vat) {
            return (100 / (vat + 100)) * priceIncl;
        }
        private Double CalculateVat(Double price, Double vat) {
            return Convert.ToDouble(Convert.ToInt64(((price * vat) / 100) * 100)) / 100;
        }
        private Double CalculateServicePrice(Double price, Double amount, Double discount) {
            return Convert.ToDouble(Convert.ToInt64(((price * amount) * ((100 - discount) / 100)) * 100)) / 100;
        }

        private String[] IncreaseStringArray(String[] oldArray, Int32 increase) {
            Int32 oldLength = oldArray.Length;
            String[] newArray = new String[oldLength + increase];
            for (Int32 a = 0; a < oldLength; ++a) {
                newArray[a] = oldArray[a];
            }
            Int32 b = oldArray.Length;
            if (b < newArray.Length) {
                for (Int32 a = b; a < newArray.Length; ++a) {
                    newArray[a] = "";
                }
            }
            return newArray;
        }

        private Int32[] IncreaseInt32Array(Int32[] oldArray, Int32 increase) {
            Int32 oldLength = oldArray.Length;
            Int32[] newArray = new Int32[oldLength + increase];
            for (Int32 a = 0; a < oldLength; ++a) {
                newArray[a] = oldArray[a];
            }
            Int32 b = oldArray.Length;
            if (b < newArray.Length) {
                for (Int32 a = b; a < newArray.Length; ++a) {
                    newArray[a] = 0;
                }
            }
            return newArray;
        }

        private Int16[] IncreaseInt16Array(Int16[] oldArray, Int32 increase) {
            Int32 oldLength = oldArray.Length;
            Int16[] newArray = new Int16[oldLength + increase];
            for (Int32 a = 0; a < oldLength; ++a) {
                newArray[a] = oldArray[a];
            }
            Int32 b = oldArray.Length;
            if (b < newArray.Length) {
                for (Int32 a = b; a < newArray.Length; ++a) {
                    newArray[a] = 0;
                }
            }
            return newArray;
        }

        private Int64[] IncreaseInt64Array(Int64[] oldArray, Int32 increase) {
            Int32 oldLength = oldArray.Length;
            Int64[] newArray = new Int64[oldLength + increase];
            for (Int32 a = 0; a < oldLength; ++a) {
                newArray[a] = oldArray[a];
            }
            Int32 b = oldArray.Length;
            if (b < newArray.Length) {
                for (Int32 a = b; a < newArray.Length; ++a) {
                    newArray[a] = 0;
                }
            }
            return newArray;
        }

        private Boolean[] IncreaseBooleanArray(Boolean[] oldArray, Int32 increase) {
            Int32 oldLength = oldArray.Length;
            Boolean[] newArray = new Boolean[oldLength + increase];
            for (Int32 a = 0; a < oldLength; ++a) {
                newArray[a] = oldArray[a];
            }
            Int32 b = oldArray.Length;
            if (b < newArray.Length) {
                for (Int32 a = b; a < newArray.Length; ++a) {
                    newArray[a] = false;
                }
            }
            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, Int32 increase) {
            Int32 oldLength = oldArray.Length;
            DateTime[] newArray = new DateTime[oldLength + increase];
            for (Int32 a = 0; a < oldLength; ++a) {
                newArray[a] = oldArray[a];
            }
            Int32 b = oldArray.Length;
            if (b < newArray.Length) {
                for (Int32 a = b; a < newArray.Length; ++a) {
                    var dateTime = DateTime.Now;
                    newArray[a] = dateTime;
                }
            }
            return newArray;
        }

        private Double[] IncreaseDoubleArray(Double[] oldArray, Int32 increase) {
            Int32 oldLength = oldArray.Length;
            Double[] newArray = new Double[oldLength + increase];
            for (Int32 a = 0; a < oldLength; ++a) {
                newArray[a] = oldArray[a];
            }
            Int32 b = oldArray.Length;
            if (b < newArray.Length) {
                for (Int32 a = b; a < newArray.Length; ++a) {
                    newArray[a] = 0;
                }
            }
            return newArray;
        }

        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, Int32 length, Boolean canceled, DateTime cancelDate, Int32 cancelTime) {
            if (!canceled) return agreementStart.AddMonths(length * 100);
            var agreementEndDate = agreementStart.AddMonths(length);
            var agreementCancelDate = cancelDate.AddMonths(cancelTime);
            for (short a = 0; a < 999; ++a) {
                if (agreementCancelDate > agreementEndDate) agreementEndDate = agreementStart.AddMonths(length * (a + 2));
                else break;
            }
            return agreementEndDate;
        }

        private void NoUserAccessMessage() {
            String message;
            if (selectedLanguage == "en") message = "The user has no permission.";
            else if (selectedLanguage == "no") message = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de") message = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi") message = "Käyttäjälle puuttuu lupa.";
            else message = "Användaren saknar behörighet.";
            System.Windows.Forms.MessageBox.Show(message, strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        private String GetStringFromInternetAddress(String address) {
            var returnAddress = address;
            if (address.Contains(".") == false) return address;
            address = address.Replace(".", " ");
            for (Int32 a = 0; a < address.Length; ++a) {
                if (address.Substring(a, 1) == "@") {
                    address = address.Substring(0, a);
                    break;
                }
            }
            if (String.IsNullOrEmpty(address.Trim())) return returnAddress;
            String[] words = GetWords(address, " ");
            String returnValue = "";
            for (Int16 a = 0; a < words.Length; ++a) {
                if (words[a].Length > 4 && words[a].Contains(":") == false && words[a].Contains("/") == false && words[a].Contains(",") == false) {
                    if (returnValue != "") returnValue = returnValue + " ";
                    returnValue = returnValue + words[a];
                }
            }
            if (returnValue == "") return returnAddress;
            return returnValue;
        }

        private Boolean SaveErrorLogEntry(DateTime dateTime, String internalError, String exceptionError) {
            System.IO.FileStream fileStream = null;
            for (Int32 a = 0; a < maxSaveAttempts; ++a) {
                try {
                    fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    var binaryWriter = new System.IO.BinaryWriter(fileStream);
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception) {
                    try {
                        fileStream.Close();
                    }
                    catch (Exception) { }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try {
                fileStream.Close();
            }
            catch (Exception) { }
            return false;
        }

        public void ProcessStart() { this.Cursor = System.Windows.Forms.Cursors.WaitCursor; }
        public void ProcessStop() { this.Cursor = System.Windows.Forms.Cursors.Default; }

        private Double GetRoundOffValue(String currency, Double dblPriceIncl, Double dblPriceExcl, Double dblVat) {
            const Boolean unicodeDecimalSeparator = true;
            String decimalSeparator = "";
            String tmpDecimalSeparator = Convert.ToString(1.20);
            Double returnValue;
            if (tmpDecimalSeparator.Contains(",") == unicodeDecimalSeparator) decimalSeparator = ",";
            if (tmpDecimalSeparator.Contains(".") == unicodeDecimalSeparator) decimalSeparator = ".";
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            returnValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;
            if (returnValue > 0) returnValue = returnValue + 0.00001;
            else if (returnValue < 0) returnValue = returnValue - 0.00001;
            return returnValue;
        }

        private Boolean CheckValidInternetCharacters(String @string, Boolean email) {
            const Boolean checkValidEmailCharacters = true;
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            var length = bytes.Length;
            Int32 checkLength;
            for (checkLength = 0; checkLength < length; ++checkLength) {
                byte character = bytes[checkLength];
                if (character == 46 || character == 45 || character == 95) { }
                else if (character > 64 && character < 91) { }
                else if (character > 96 && character < 123) { }
                else if (character > 47 && character < 58) { }
                else if (character == 140 || character == 142 || character == 156 || character == 158 || character == 159) { }
                else if (character > 191) { }
                else if (character == 43 || character == 61) { }
                else if (character == 42 || character == 33) { }
                else if (character > 34 && character < 40) { }
                else if (character == 47) { }
                else if (character == 63) { }
                else if (character > 93 && character < 97) { }
                else if (character > 122 && character < 127) { }
                else if (character == 64 && email == checkValidEmailCharacters) { }
                else return false;
            }
            return true;
        }
        private Boolean CheckValidInternetCharacters(String @string) {
            return CheckValidInternetCharacters(@string, true);
        }

        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown) {
            Int32 DbPrecent_100 = 20;
            Int32 Dec_1 = 1;
            Int32 DbPrecent_1000 = 200;
            Int32 Dec_10 = 10;
            Int32 DbPrecent_10000 = 2000;
            Int32 Dec_100 = 100;
            Int32 DbPrecent_100000 = 20000;
            Int32 Dec_1000 = 1000;
            Int32 DbPrecent_1000000 = 200000;
            Int32 Dec_10000 = 10000;
            if (numericUpDown.Value < (decimal)DbPrecent_100) numericUpDown.Increment = (decimal)Dec_1;
            else if (numericUpDown.Value < (decimal)DbPrecent_1000) numericUpDown.Increment = (decimal)Dec_10;
            else if (numericUpDown.Value < (decimal)DbPrecent_10000) numericUpDown.Increment = (decimal)Dec_100;
            else if (numericUpDown.Value < (decimal)DbPrecent_100000) numericUpDown.Increment = (decimal)Dec_1000;
            else if (numericUpDown.Value < (decimal)DbPrecent_1000000) numericUpDown.Increment = (decimal)Dec_10000;
        }

        private void ValidateLabelChange(System.Windows.Forms.Label label) {
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker) {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        private String RemoveInitialZeros(String @string) {
            @string = @string.Trim();
            Int32 i;
            var length = @string.Length;
            for (i = 0; i < length; ++i) {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0") {
                    @string = @string.Substring(1, @string.Length - 1);
                } else break;
            }
            return @string;
        }
    }
}
