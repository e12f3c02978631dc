namespace Ekonomi {
    using System;
    
    
    /// <summary>
    ///     A class representing the ExportListStock form.
    /// </summary>
    public partial class ExportListStock : System.Windows.Forms.Form {

        /// <summary>
        ///     Check form values.
        /// </summary>
        /// <param name="form">   The form.</param>
        /// <param name="ratioX"> The x coordinate ratio.</param>
        /// <param name="ratioY"> The y coordinate ratio.</param>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY) {
            int pixelTotal = 0;
            int pixelMin = 700;
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens) {
                if (screen.Primary == true) {
                    pixelMin = screen.WorkingArea.Height;
                }
                pixelTotal = screen.WorkingArea.Width + pixelTotal;
            }
            if (form.Location.X + 3 > pixelTotal || form.Location.Y + 3 > pixelMin) {
                string str;
                if (selectedLanguage == "en") {
                    str = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                } else if (selectedLanguage == "no") {
                    str = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                } else if (selectedLanguage == "de") {
                    str = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                } else if (selectedLanguage == "fi") {
                    str = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                } else {
                    str = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (System.Windows.Forms.MessageBox.Show(this, 
                            str, GetMessageTitle(str), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes) {
                    form.Location = new System.Drawing.Point(3, 3);
                } else {
                    return;
                }
            }
            int testPixels;
            if (form.Location.X + form.Width > pixelTotal) {
                testPixels = pixelTotal - form.Width;
                if (testPixels < 3) {
                    testPixels = 3;
                }
                form.Location = new System.Drawing.Point(testPixels, form.Location.Y);
            }
            if (form.Location.Y + form.Height > pixelMin) {
                testPixels = pixelMin - form.Height;
                if (testPixels < 3) {
                    testPixels = 3;
                }
                form.Location = new System.Drawing.Point(form.Location.X, testPixels);
            }
            if (form.Location.X < System.Windows.Forms.SystemInformation.VirtualScreen.Left) {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < System.Windows.Forms.SystemInformation.VirtualScreen.Top) {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }
            if (form.Width > pixelTotal) {
                testPixels = pixelTotal - 6;
                if (testPixels < form.MinimumSize.Width) {
                    testPixels = form.MinimumSize.Width;
                }
                form.Size = new System.Drawing.Size(testPixels, form.Height);
            }
            if (form.Height > pixelMin) {
                testPixels = pixelMin - 6;
                if (testPixels < form.MinimumSize.Height) {
                    testPixels = form.MinimumSize.Height;
                }
                form.Size = new System.Drawing.Size(form.Width, testPixels);
            }
            if (autoScaleRatioX > 1 | autoScaleRatioY > 1) {
                if (form.MinimumSize.Width != form.MaximumSize.Width | form.MinimumSize.Height != form.MaximumSize.Height) {
                    double newRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    double newRatioY = (autoScaleRatioY - 1) * ratioY + 1;
                    int newSizeX = form.MinimumSize.Width;
                    int newSizeY = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width) {
                        newSizeX = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newRatioX);
                        if (newSizeX > form.MaximumSize.Width & form.MaximumSize.Width > 0) {
                            newSizeX = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height) {
                        newSizeY = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newRatioY);
                        if (newSizeY > form.MaximumSize.Height & form.MaximumSize.Height > 0) {
                            newSizeY = form.MaximumSize.Height;
                        }
                    }
                    form.MinimumSize = new System.Drawing.Size(newSizeX, newSizeY);
                }
            }
        }
        
        /// <summary>
        ///     Check form values.
        /// </summary>
        /// <param name="form"> The form.</param>
        private void CheckFormValues(System.Windows.Forms.Form form) {
            this.CheckFormValues(form, 0.25, 0.5);
        }
        
        /// <summary>
        ///     Return the letters checksum in an account number, length: 11 digits (zero or letter X).
        /// </summary>
        /// <param name="number">       Number.</param>
        /// <param name="multipliers">  Multipliers.</param>
        /// <param name="charX">        Char X.</param>
        private string GetMod11(string number, string multipliers, string charX) {
            string result;
            number = OnlyKeepNumbersInString(number);
            multipliers = OnlyKeepNumbersInString(multipliers);
            if (string.IsNullOrEmpty(number)) {
                return "";
            }
            if (multipliers.Length > 0) {
                for (int i = 0; multipliers.Length < number.Length; i++) {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] arr = new int[number.Length];
            for (int j = 0; j < arr.Length; j++) {
                arr[j] = 0;
            }
            for (short k = 0; k < number.Length; k++) {
                arr[k] = Convert.ToInt32(number.Substring(number.Length - k - 1, 1));
            }
            short multiplierCount = 2;
            int multiplyTotal = 0;
            if (multipliers == "") {
                for (short l = 0; l < arr.Length; l++) {
                    multiplyTotal = arr[l] * multiplierCount + multiplyTotal;
                    multiplierCount++;
                    if (multiplierCount > 7) {
                        multiplierCount = 2;
                    }
                }
            } else {
                for (short l = 0; l < arr.Length; l++) {
                    multiplyTotal = Convert.ToInt32(multipliers.Substring(l, 1)) * arr[l] + multiplyTotal;
                }
            }
            double doubleDivided = Convert.ToDouble(multiplyTotal) / 11;
            double doubleMod = doubleDivided - Convert.ToDouble(multiplyTotal / 11);
            if (doubleMod < 0.001 & doubleMod > -0.001) {
                return "0";
            }
            doubleMod = 11 - doubleMod * 11;
            if (Convert.ToInt16(doubleMod) == 10) {
                return charX;
            }
            short checkDigit = Convert.ToInt16(doubleMod);
            result = checkDigit.ToString();
            return result;
        }
        
        /// <summary>
        ///     Return the letters checksum in an account number, length: 11 digits (zero or letter X).
        /// </summary>
        /// <param name="number">       Number.</param>
        /// <param name="multipliers">  Multipliers.</param>
        private string GetMod11(string number, string multipliers) {
            return this.GetMod11(number, multipliers, "X");
        }
        
        /// <summary>
        ///     Return the letters checksum in an account number, length: 11 digits (zero or letter X).
        /// </summary>
        /// <param name="number">       Number.</param>
        private string GetMod11(string number) {
            return this.GetMod11(number, "", "X");
        }
        
        /// <summary>
        ///     Return a string with only integers included.
        /// </summary>
        /// <param name="str">          The string.</param>
        /// <param name="allowNegative">True to allow negative values.</param>
        private string GetIntFromString(string str, bool allowNegative) {
            return this.GetIntFromString(str, allowNegative, 0);
        }
        
        /// <summary>
        ///     Return a string with only integers included.
        /// </summary>
        /// <param name="str">          The string.</param>
        private string GetIntFromString(string str) {
            return this.GetIntFromString(str, false, 0);
        }
        
        private string GetIntFromString(string str, bool allowNegative, long max, long min) {
            bool negativeAllowed;
            if (min < 0 || allowNegative) {
                negativeAllowed = true;
            } else {
                negativeAllowed = false;
            }
            string tempChar;
            str = str.Trim();
            string tempStr = "";
            for (short i = 0; i < str.Length; i++) {
                tempChar = str.Substring(i, 1);
                if (tempChar == "0" | tempChar == "1" | tempChar == "2" | tempChar == "3" | tempChar == "4" | tempChar == "5" | tempChar == "6" | tempChar == "7" | tempChar == "8" | tempChar == "9" | (tempChar == "-" & negativeAllowed == true & i == 0)) {
                    tempStr = tempStr + tempChar;
                }
            }
            if (max > 0 | min < 0) {
                long tempLng = 0;
                try {
                    tempLng = Convert.ToInt64(tempStr);
                } catch (Exception) {
                }
                if (tempLng > max) {
                    tempLng = max;
                } else if (tempLng < min) {
                    tempLng = min;
                }
                tempStr = tempLng.ToString();
            }
            return tempStr;
        }
        
        private string GetIntFromString(string str, bool allowNegative, long max) {
            if (allowNegative == true) {
                return this.GetIntFromString(str, true, max, -max);
            } else {
                return this.GetIntFromString(str, allowNegative, max, 0);
            }
        }
        
        /// <summary>
        ///     Gets a double from a string by removing all chars except double.
        /// </summary>
        /// <param name="str">          String to be reformatted to a double.</param>
        /// <param name="allowNegative">True to allow negative numbers.</param>
        private string GetDoubleFromString(string str, bool allowNegative) {
            return this.GetDoubleFromString(str, allowNegative, 0);
        }
        
        /// <summary>
        ///     Gets a double from a string by removing all chars except double.
        /// </summary>
        /// <param name="str">          String to be reformatted to a double.</param>
        private string GetDoubleFromString(string str) {
            return this.GetDoubleFromString(str, false);
        }
        
        /// <summary>
        ///     Gets a double from a string by removing all chars except double.
        /// </summary>
        /// <param name="str">          String to be reformatted to a double.</param>
        /// <param name="allowNegative">True to allow negative numbers.</param>
        /// <param name="max">          Max accepted value.</param>
        private string GetDoubleFromString(string str, bool allowNegative, double max) {
            str = str.Trim();
            string tempChar;
            string tempStr = "";
            double doubleTemp;
            short i;
            string strNum;
            double doubleTemp2;
            bool foundComma = false;
            for (i = 0; i < str.Length; i++) {
                tempChar = str.Substring(i, 1);
                if ((tempChar == "0" | tempChar == "1" | tempChar == "2" | tempChar == "3" | tempChar == "4" | tempChar == "5" | tempChar == "6" | tempChar == "7" | tempChar == "8" | tempChar == "9") | ((tempChar == "-" & allowNegative == true) & i == 0) | (((tempChar == "," | tempChar == ".") & foundComma == false))) {
                    tempStr = tempStr + tempChar;
                    if ((tempChar == "," | tempChar == ".")) {
                        foundComma = true;
                    }
                }
            }
            if (max != 0) {
                double tempMinDbl = 12.34;
                strNum = tempMinDbl.ToString();
                if (strNum.Contains(",")) {
                    tempStr = tempStr.Replace(".", ",");
                } else if (strNum.Contains(".")) {
                    tempStr = tempStr.Replace(",", ".");
                }
                doubleTemp = 0;
                try {
                    doubleTemp = Convert.ToDouble(tempStr);
                } catch (Exception) {
                }
                if (doubleTemp > max) {
                    doubleTemp = max;
                }
                if (allowNegative == true) {
                    doubleTemp2 = -max;
                    if (doubleTemp < doubleTemp2) {
                        doubleTemp = doubleTemp2;
                    }
                } else if ((!allowNegative) & doubleTemp < 0) {
                    doubleTemp = 0;
                }
                doubleTemp2 = doubleTemp;
                tempStr = doubleTemp2.ToString();
            }
            return tempStr;
        }
        
        /// <summary>
        ///     Check int string.
        /// </summary>
        /// <param name="str">          The string.</param>
        private bool CheckIntString(string str) {
            if (str.Length < 12) {
                try {
                    if (Convert.ToInt64(str) > 0) {
                        return true;
                    } else {
                        return false;
                    }
                } catch (Exception) {
                    return false;
                }
            }
            short loops = (short)((str.Length / 10) + 1);
            str = str + "000000000000000000000";
            short i;
            string tempStr;
            for (i = 0; i < loops; i++) {
                tempStr = str.Substring(i * 10, 10);
                try {
                    Convert.ToInt64(tempStr);
                } catch (Exception) {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        ///     Removes the selected items.
        /// </summary>
        /// <param name="listView"> The list view.</param>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView) {
            int i;
            int k = listView.Items.Count - 1;
            for (i = listView.Items.Count - 1; i > -1; i += -1) {
                if (listView.Items[i].Selected == true) {
                    if (i < k) {
                        k = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }
            if (listView.Items.Count >= 1) {
                if (listView.Items.Count - 1 < k) {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                } else {
                    listView.Items[k].Selected = true;
                }
                listView.Select();
            }
        }
        
        /// <summary>
        ///     Gets information operating system version
        /// </summary>
        private string GetInformationOsVersion() {
            string result;
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            switch (osInfo.Platform) {
                case System.PlatformID.Win32NT:
                    result = "Win32NT";
                    break;
                case System.PlatformID.Win32S:
                    result = "Win32S";
                    break;
                case System.PlatformID.Win32Windows:
                    result = "Win32Windows";
                    break;
                default:
                    result = "WinCE";
                    break;
            }
            System.Version verInfo = osInfo.Version;
            if (verInfo != null) {
                short iBuild = (short)verInfo.Build;
                short iMajor = (short)verInfo.Major;
                short iMinor = (short)verInfo.Minor;
                int iRevision = verInfo.Revision;
                result = result + " " + iMajor + "." + iMinor + "." + iRevision + "." + iBuild;
                if (iMajor == 4) {
                    if (iMinor == 1) {
                        result = result + " (WinNT)";
                    } else if (iMinor == 10) {
                        result = result + " (Windows 98)";
                    } else if (iMinor == 90) {
                        result = result + " (Windows Me)";
                    }
                } else if (iMajor == 5) {
                    if (iMinor == 0) {
                        result = result + " (Windows 2000)";
                    } else if (iMinor == 1) {
                        if (iBuild == 2600) {
                            result = result + " (Windows XP)";
                        }
                    } else if (iMinor == 2) {
                        if (iBuild == 3790) {
                            result = result + " (Windows XP 64-bit)";
                        }
                    }
                } else if (iMajor == 6) {
                    if (iMinor == 0) {
                        if (iBuild == 6000) {
                            result = result + " (Vista / Win2008Server)";
                        }
                    } else if (iMinor == 1) {
                        if (iBuild >= 7600) {
                            result = result + " (Windows 7 / Win2008Server R2)";
                        }
                    } else if (iMinor == 2) {
                        result = result + " (Windows 8 / Win2012Server)";
                    } else if (iMinor == 3) {
                        result = result + " (Windows 8.1 / Win2012Server R2)";
                    }
                } else if (iMajor == 10) {
                    result = result + " (Windows 10)";
                }
            }
            return result;
        }
        
        /// <summary>
        ///     Gets information ip address
        /// </summary>
        private string GetInformationIpAddress() {
            string hostName;
            try {
                hostName = System.Net.Dns.GetHostName();
            } catch (Exception eX) {
                SaveErrorLogEntry(System.DateTime.Now, "Exception on System::Net::Dns::GetHostName()", eX.Message);
                return "";
            }
            System.Net.IPHostEntry ipDetails = System.Net.Dns.GetHostEntry(hostName);
            short i;
            for (i = 0; i < ipDetails.AddressList.Length; i++) {
                string computerAddress = ipDetails.AddressList[i].ToString();
                if (computerAddress == "127.0.0.1") {
                    return "";
                }
                string testIp = computerAddress.Replace(".", " ");
                if (CountWords(testIp) == 4) {
                    string[] testIpParts = GetWords(testIp);
                    if (testIpParts[0].Length < 4 & testIpParts[1].Length < 4 & testIpParts[2].Length < 4 & testIpParts[3].Length < 4) {
                        try {
                            if (Convert.ToInt16(testIpParts[0]) < 1000 & Convert.ToInt16(testIpParts[1]) < 1000 & Convert.ToInt16(testIpParts[2]) < 1000 & Convert.ToInt16(testIpParts[3]) < 1000) {
                                return computerAddress;
                            }
                        } catch (Exception) {
                        }
                    }
                }
            }
            return "";
        }
        
        /// <summary>
        ///     Proper sql string.
        /// </summary>
        /// <param name="text">     The text.</param>
        /// <param name="maxLength">Length of the maximum.</param>
        private string ProperSqlString(string text, int maxLength) {
            if (text == null) {
                return "";
            }
            text = text.Replace("\'", "´");
            text = text.Replace("\'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength) {
                text = text.Substring(0, maxLength);
            }
            return text;
        }
        
        /// <summary>
        ///     Proper sql string.
        /// </summary>
        /// <param name="text"> The text.</param>
        private string ProperSqlString(string text) {
            return this.ProperSqlString(text, 999999999);
        }
        
        /// <summary>
        ///     Calculate the agreement price including discount.
        /// </summary>
        /// <param name="price">            The price excluding VAT.</param>
        /// <param name="amount">           The amount.</param>
        /// <param name="discount">         The discount.</param>
        /// <param name="billIntervall">    The length of the agreement in month.</param>
        /// <param name="billIntervallDays">The length of the agreement in days.</param>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
            discount = (100 - discount) / 100;
            double result;
            if (billIntervallDays < 1) {
                result = (amount * billIntervall * price * discount) / 12;
            } else {
                result = (amount * billIntervallDays * price * discount) / 366;
            }
            return Convert.ToDouble(Convert.ToInt64(result * 100)) / 100;
        }
        
        /// <summary>
        ///     Calculate the price including vat.
        /// </summary>
        /// <param name="price">    The price.</param>
        /// <param name="vat">      The vat.</param>
        private double CalculatePriceInclVat(double price, double vat) {
            return (vat + 100) * price / 100;
        }
        
        /// <summary>
        ///     Calculate the price excluding vat.
        /// </summary>
        /// <param name="priceIncl">    The price including VAT.</param>
        /// <param name="vat">          The vat.</param>
        private double CalculatePriceExclVat(double priceIncl, double vat) {
            return 100 / (vat + 100) * priceIncl;
        }
        
        /// <summary>
        ///     Calculate the vat from the given price.
        /// </summary>
        /// <param name="price">    The price.</param>
        /// <param name="vat">      The vat.</param>
        private double CalculateVat(double price, double vat) {
            return Convert.ToDouble(Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }
        
        /// <summary>
        ///     Calculate the price for a service related to the price with the discount included. Rounded off to nearest øre.
        /// </summary>
        /// <param name="price">    The price.</param>
        /// <param name="amount">   The amount.</param>
        /// <param name="discount"> The discount.</param>
        private double CalculateServicePrice(double price, double amount, double discount) {
            return Convert.ToDouble(Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
        }
        
        /// <summary>
        ///     Increase size on a string array.
        /// </summary>
        /// <param name="oldArray"> The old array.</param>
        /// <param name="increase"> The increase in size on array.</param>
        private string[] IncreaseStringArray(string[] oldArray, int increase) {
            string[] newArray = new string[oldArray.Length + increase];
            for (int i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }
            for (int j = oldArray.Length; j < newArray.Length; j++) {
                newArray[j] = "";
            }
            return newArray;
        }
        
        /// <summary>
        ///     Increase size on a int array.
        /// </summary>
        /// <param name="oldArray"> The old array.</param>
        /// <param name="increase"> The increase in size on array.</param>
        private int[] IncreaseInt32Array(int[] oldArray, int increase) {
            int[] newArray = new int[oldArray.Length + increase];
            for (int i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }
            for (int j = oldArray.Length; j < newArray.Length; j++) {
                newArray[j] = 0;
            }
            return newArray;
        }
        
        /// <summary>
        ///     Increase size on a short array.
        /// </summary>
        /// <param name="oldArray"> The old array.</param>
        /// <param name="increase"> The increase in size on array.</param>
        private short[] IncreaseInt16Array(short[] oldArray, int increase) {
            short[] newArray = new short[oldArray.Length + increase];
            for (int i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }
            for (int j = oldArray.Length; j < newArray.Length; j++) {
                newArray[j] = 0;
            }
            return newArray;
        }
        
        /// <summary>
        ///     Increase size on a long array.
        /// </summary>
        /// <param name="oldArray"> The old array.</param>
        /// <param name="increase"> The increase in size on array.</param>
        private long[] IncreaseInt64Array(long[] oldArray, int increase) {
            long[] newArray = new long[oldArray.Length + increase];
            for (int i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }
            for (int j = oldArray.Length; j < newArray.Length; j++) {
                newArray[j] = 0;
            }
            return newArray;
        }
        
        /// <summary>
        ///     Increase size on a boolean array.
        /// </summary>
        /// <param name="oldArray"> The old array.</param>
        /// <param name="increase"> The increase in size on array.</param>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {
            bool[] newArray = new bool[oldArray.Length + increase];
            for (int i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }
            for (int j = oldArray.Length; j < newArray.Length; j++) {
                newArray[j] = false;
            }
            return newArray;
        }
        
        /// <summary>
        ///     Increase size on a date array.
        /// </summary>
        /// <param name="oldArray"> The old array.</param>
        /// <param name="increase"> The increase in size on array.</param>
        private System.DateTime[] IncreaseDateArray(System.DateTime[] oldArray, int increase) {
            System.DateTime[] newArray = new System.DateTime[oldArray.Length + increase];
            for (int i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }
            for (int j = oldArray.Length; j < newArray.Length; j++) {
                System.DateTime tempDate = System.DateTime.Now;
                newArray[j] = tempDate;
            }
            return newArray;
        }
        
        /// <summary>
        ///     Increase size on a double array.
        /// </summary>
        /// <param name="oldArray"> The old array.</param>
        /// <param name="increase"> The increase in size on array.</param>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase) {
            double[] newArray = new double[oldArray.Length + increase];
            for (int i = 0; i < oldArray.Length; i++) {
                newArray[i] = oldArray[i];
            }
            for (int j = oldArray.Length; j < newArray.Length; j++) {
                newArray[j] = 0;
            }
            return newArray;
        }
        
        /// <summary>
        ///     Gets last order agreement end date.
        /// </summary>
        /// <param name="agreementStart">   The agreement start.</param>
        /// <param name="length">           The length.</param>
        /// <param name="canceled">         True to canceled.</param>
        /// <param name="cancelDate">       The cancel date.</param>
        /// <param name="cancelTime">       The cancel time.</param>
        private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime) {
            if (!canceled) {
                return agreementStart.AddMonths(length * 100);
            }
            short count;
            System.DateTime endDate = agreementStart.AddMonths(length);
            System.DateTime tempDate = cancelDate.AddMonths(cancelTime);
            for (count = 0; count < 999; count++) {
                if (tempDate > endDate) {
                    endDate = agreementStart.AddMonths(length * (count + 2));
                }
            }
            return endDate;
        }
        
        /// <summary>
        ///     No user access message.
        /// </summary>
        private void NoUserAccessMessage() {
            string str;
            if (selectedLanguage == "en") {
                str = "The user has no permission.";
            } else if (selectedLanguage == "no") {
                str = "Brukeren mangler tillatelse.";
            } else if (selectedLanguage == "de") {
                str = "Brugeren mangler tilladelse.";
            } else if (selectedLanguage == "fi") {
                str = "Käyttäjälle puuttuu lupa.";
            } else {
                str = "Användaren saknar behörighet.";
            }
            System.Windows.Forms.MessageBox.Show(str, this.strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
        
        /// <summary>
        ///     Gets a string internet address.
        /// </summary>
        /// <param name="address">  The address.</param>
        private string GetStringFromInternetAddress(string address) {
            // This method cleans up an internet address
            string savedAddressTemp = address;
            if (!address.Contains(".")) {
                return address;
            }
            short count;
            address = address.Replace(".", " ");
            for (count = 0; count < address.Length; count++) {
                if (address.Substring(count, 1) == "@") {
                    address = address.Substring(0, count);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim())) {
                return savedAddressTemp;
            }
            string[] test = GetWords(address, " ");
            string tempStr = "";
            for (count = 0; count < test.Length; count++) {
                if (test[count].Length > 4 && (!test[count].Contains(":") && !test[count].Contains("/") && !test[count].Contains(","))) {
                    if (!string.IsNullOrEmpty(tempStr)) {
                        tempStr = tempStr + " ";
                    }
                    tempStr = tempStr + test[count];
                }
            }
            if (tempStr == "") {
                return savedAddressTemp;
            }
            return tempStr;
        }
        
        /// <summary>
        ///     Save error log entry.
        /// </summary>
        /// <param name="dateTime">         The date time.</param>
        /// <param name="internalError">    The internal error.</param>
        /// <param name="exceptionError">   The exception error.</param>
        private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError) {
            System.IO.FileStream fileStreamFi = null;
            for (int i = 0; i < this.maxSaveAttempts; i++) {
                try {
                    fileStreamFi = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    System.IO.BinaryWriter output = new System.IO.BinaryWriter(fileStreamFi);
                    output.Write(dateTime.ToString());
                    output.Write(internalError);
                    output.Write(exceptionError);
                    fileStreamFi.Close();
                    return true;
                } catch (Exception) {
                    try {
                        fileStreamFi.Close();
                    } catch (Exception) {
                    }
                    System.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            try {
                fileStreamFi.Close();
            } catch (Exception) {
            }
            return false;
        }
        
        /// <summary>
        ///     Process start.
        /// </summary>
        public void ProcessStart() {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }
        
        /// <summary>
        ///     Process stop.
        /// </summary>
        public void ProcessStop() {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        
        /// <summary>
        ///     Gets an ore needed to match priceIncl = priceExcl + vat.
        /// </summary>
        /// <param name="currency">     The currency.</param>
        /// <param name="dblPriceIncl"> The price incl.</param>
        /// <param name="dblPriceExcl"> The price excl.</param>
        /// <param name="dblVat">       The vat.</param>
        private double GetRoundOffValue(string currency, double dblPriceIncl, 
                    double dblPriceExcl, double dblVat) {
            string strDot = "";
            string strTest = Convert.ToString(1.2);
            if (strTest.Contains(",") == true) {
                strDot = ",";
            }
            if (strTest.Contains(".") == true) {
                strDot = ".";
            }
            double roundOffValue;
            double testDbl = Convert.ToDouble(dblVat);
            dblVat = Convert.ToDouble(ConvertToPrice(currency, testDbl.ToString(), false, false).Replace(",", strDot).Replace(".", strDot));
            testDbl = Convert.ToDouble(dblPriceExcl);
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, testDbl.ToString(), false, false).Replace(",", strDot).Replace(".", strDot));
            testDbl = Convert.ToDouble(dblPriceIncl);
            roundOffValue = Convert.ToDouble(ConvertToPrice(currency, testDbl.ToString(), true, false).Replace(",", strDot).Replace(".", strDot)) - dblVat - dblPriceExcl;
            if (roundOffValue > 0) {
                roundOffValue = roundOffValue + 0.00001;
            } else if (roundOffValue < 0) {
                roundOffValue = roundOffValue - 0.00001;
            }
            return roundOffValue;
        }
        
        /// <summary>
        ///     Check valid internet characters.
        /// </summary>
        /// <param name="string">           The string.</param>
        /// <param name="email">            True to email.</param>
        private bool CheckValidInternetCharacters(string @string, bool email) {
            byte tempCode;
            // ASCII mapping: http://www.asciitable.com/
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            int i;
            int loops = bytes.Length;
            for (i = 0; i < loops; i++) {
                tempCode = bytes[i];
                if (tempCode == 46) {
                    continue;
                }
                if ((tempCode > 64 & tempCode < 91) | (tempCode > 96 & tempCode < 123) | (tempCode > 47 & tempCode < 58) | tempCode == 33 | (tempCode > 34 & tempCode < 40) | tempCode == 42 | tempCode == 43 | tempCode == 45 | tempCode == 47 | tempCode == 61 | tempCode == 63 | (tempCode == 64 & email == true) | (tempCode > 93 & tempCode < 97) | (tempCode > 122 & tempCode < 127) | tempCode == 140 | tempCode == 142 | tempCode == 156 | tempCode == 158 | tempCode == 159 | (tempCode > 191)) {
                    continue;
                } else {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        ///     Check valid internet characters.
        /// </summary>
        /// <param name="string">   The string.</param>
        private bool CheckValidInternetCharacters(string @string) {
            return this.CheckValidInternetCharacters(@string, true);
        }
        
        /// <summary>
        ///     Numeric up down set increment depending on size.
        /// </summary>
        /// <param name="numericUpDown">    The numeric up down.</param>
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown) {
            int val1 = 20;
            int val2 = 200;
            int val3 = 2000;
            int val4 = 20000;
            int val5 = 200000;
            int incr1 = 1;
            int incr2 = 10;
            int incr3 = 100;
            int incr4 = 1000;
            int incr5 = 10000;
            if (numericUpDown.Value < val1) {
                numericUpDown.Increment = incr1;
            } else if (numericUpDown.Value < val2) {
                numericUpDown.Increment = incr2;
            } else if (numericUpDown.Value < val3) {
                numericUpDown.Increment = incr3;
            } else if (numericUpDown.Value < val4) {
                numericUpDown.Increment = incr4;
            } else if (numericUpDown.Value < val5) {
                numericUpDown.Increment = incr5;
            }
        }
        
        /// <summary>
        ///     Validate label change.
        /// </summary>
        /// <param name="label">    The label.</param>
        private void ValidateLabelChange(System.Windows.Forms.Label label) {
            label.ForeColor = this.colorChangedText;
        }
        
        /// <summary>
        ///     Validate date time picker change.
        /// </summary>
        /// <param name="dateTimePicker">   The date time picker.</param>
        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker) {
            dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
            dateTimePicker.CalendarForeColor = this.colorChangedText;
        }
        
        /// <summary>
        ///     Removes the initial zeros.
        /// </summary>
        /// <param name="string">  The string to be reformatted.</param>
        private string RemoveInitialZeros(string @string) {
            @string = @string.Trim();
            int i;
            int maxCount = @string.Length;
            for (i = 0; i < maxCount; i++) {
                if (!(@string.Length > 0 && @string.Substring(0, 1) == "0")) {
                    break;
                }
                @string = @string.Substring(1, @string.Length - 1);
            }
            return @string;
        }
    }
}
