/*
 * Gathers helper routines for the form: header checks and a write for small binary files, Luhn
 * check digits and the OCR reference numbers built on them, in-place sorting of ListView and
 * ComboBox contents, wildcard matching against a list of patterns, path cleaning and directory
 * creation with prompts in the selected language, and string splitting. Both sort methods run the
 * same insertion sort and hand each comparison to CompareStrings, which tries numbers, then dates,
 * then text. CreateOCR finishes its number with GetLuhn, whose digit CheckLuhn accepts. The
 * helpers read form fields such as strDecimal, selectedLanguage, mainDirectory and the OCR
 * settings but write none of them.
 */
namespace Ekonomi {
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.DirectoryServices;
    using System.Management;
    
    public partial class CustomerListColorSettings : Form {
        
        /// <summary>
        /// Returns true only when the file opens for reading and its first length-prefixed string,
        /// as BinaryReader.ReadString reads it, is exactly "Users". A missing or locked file, a
        /// malformed header or any other read failure makes it return false instead of throwing.
        /// </summary>
        private bool LoadUsersTest(string fileName) {
            FileStream fileStream = null;
            
            try {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                if ((binaryReader.ReadString() != "Users")) {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception ex) {
                // When the FileStream constructor itself threw, fileStream is still null and Close
                // throws again; this inner catch absorbs that so the method still returns false.
                try {
                    fileStream.Close();
                }
                catch (Exception ex2) {
                }
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters of the header string
        /// must be "Settings", so more text may follow. A header shorter than eight characters
        /// makes Substring throw, which the catch below turns into false.
        /// </summary>
        private bool LoadSettingsTest(string fileName) {
            FileStream fileStream = null;
            
            try {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                if ((binaryReader.ReadString().Substring(0, 8) != "Settings")) {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception ex) {
                try {
                    fileStream.Close();
                }
                catch (Exception ex2) {
                }
                return false;
            }
            return true;
        }
        
        private bool LoadFileSettings() {
            return true;
        }
        
        /// <summary>
        /// Overwrites (FileMode.Create) the file Ekonomi.bin in mainDirectory with two
        /// length-prefixed strings: the text of useAdvancedFileSettings and then
        /// fileNameFileSettings. Anything reading the file must take them back in that order.
        /// </summary>
        private bool SaveFileSettings() {
            // mainDirectory is joined to the file name by plain concatenation, so it must already
            // end with a directory separator.
            FileStream fileStream = new FileStream(((mainDirectory + "Ekonomi.bin")), FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            
            try {
                // The setting is stored as its ToString text, not as a binary value.
                object tempObject = useAdvancedFileSettings;
                binaryWriter.Write(tempObject.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception ex) {
                return false;
            }
            fileStream.Close();
            return true;
        }
        
        /// <summary>
        /// Returns fileName with extension appended after a dot; dots inside extension are removed
        /// first, so ".pdf" and "pdf" behave alike. A null or empty fileName gives an empty string,
        /// and an empty extension returns fileName unchanged. Example: "report.old.txt" with "pdf"
        /// gives "report.old.txt.pdf", or "report.pdf" when removeOtherExtensions is true.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) {
            if (string.IsNullOrEmpty(fileName)) {
                return "";
            }
            if (string.IsNullOrEmpty(extension)) {
                return fileName;
            }
            else {
                extension = extension.Replace(".", "");
                if ((removeOtherExtensions == true)) {
                    // Cuts fileName at the first dot found scanning from the left, wherever in the
                    // string it is.
                    for (int i = 0; (i < fileName.Length); i += 1) {
                        if ((fileName.Substring(i, 1) == ".")) {
                            fileName = fileName.Substring(0, i);
                            break;
                        }
                    }
                }
                return fileName + ("." + extension);
            }
        }
        
        /// <summary>
        /// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are
        /// removed, then digits are weighted 1, 2, 1, 2 starting from the rightmost; a product
        /// above 9 adds its digit sum. Example: "18" gives 8*1 + 1*2 = 10, so it passes. Any other
        /// character makes Convert.ToInt16 throw and the result false; an empty string sums to 0
        /// and passes.
        /// </summary>
        private bool CheckLuhn(string strValue) {
            bool result = true;
            int digits = strValue.Length;
            short weight = 1;
            short checkSum = 0;
            short tempValue = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            digits = strValue.Length;
            for (int i = digits; (i > 0); i -= 1) {
                try {
                    tempValue = (short)(Convert.ToInt16(strValue.Substring((i - 1), 1)) * weight);
                }
                catch (Exception ex) {
                    return false;
                }
                if ((tempValue > 9)) {
                    // Subtracting 9 from a two-digit product equals adding its two digits, e.g.
                    // 8*2 = 16 adds 7.
                    checkSum = (short)(((checkSum + tempValue) 
                                    - 9));
                }
                else {
                    checkSum = (short)((tempValue + checkSum));
                }
                weight = (short)((weight + 1));
                if ((weight == 3)) {
                    weight = 1;
                }
            }
            // result is always true here, so this returns whether the checksum's decimal text ends
            // in 0, that is whether it is a multiple of 10.
            return Convert.ToString(checkSum).EndsWith("0") == result;
        }
        
        /// <summary>
        /// Computes the Luhn check digit to append to strValue. Weights start at 2 on the rightmost
        /// digit because that digit moves one place left once the check digit is appended, which
        /// lines the weights up with CheckLuhn. Example: "1" gives 1*2 = 2, last digit 2, 10 - 2 =
        /// 8, so the full number is "18", which CheckLuhn accepts. Returns "E" when a character
        /// other than a digit, dash or space is present.
        /// </summary>
        private string GetLuhn(string strValue) {
            int digits = strValue.Length;
            short weight = 2;
            short checkSum = 0;
            short tempValue = 0;
            string tempString;
            short luhn;
            // Remove all - from the string
            strValue = strValue.Replace("-", "");
            // Remove all blanks from the string
            strValue = strValue.Replace(" ", "");
            digits = strValue.Length;
            // Loop through the string and calculate the checkSum
            for (int i = digits; (i > 0); i -= 1) {
                try {
                    tempValue = (short)(Convert.ToInt16(strValue.Substring((i - 1), 1)) * weight);
                }
                catch (Exception ex) {
                    return "E";
                }
                if ((tempValue > 9)) {
                    checkSum = (short)(((checkSum + tempValue) 
                                    - 9));
                }
                else {
                    checkSum = (short)((tempValue + checkSum));
                }
                weight = (short)((weight + 1));
                if ((weight == 3)) {
                    weight = 1;
                }
            }
            // Get the last digit in the calculated checkSum
            tempString = Convert.ToString(checkSum);
            tempString = tempString.Substring((tempString.Length - 1), 1);
            // Calculate the Luhn in checkSum
            luhn = (short)((10 - Convert.ToInt16(tempString)));
            // A luhn of 10 becomes 0
            luhn = (short)(((luhn 
                        != 10) 
                        ? luhn 
                        : 0));
            return Convert.ToString(luhn);
        }
        
        /// <summary>
        /// Reorders the items of listView by the text in column indexColumn, using an insertion
        /// sort into an array of fresh items, then replaces the list's contents. Each source item
        /// is compared with the placed items from the top and inserted before the first one it
        /// should precede, or put into the first free slot. The work grows with the square of the
        /// item count. Only the item text and sub-item texts are copied to the new items, so other
        /// item properties are not carried over.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending) {
            int i;
            int c = listView.Items.Count;
            if ((c >= 1)) {
                string first;
                int i1;
                int i2;
                int i3;
                string key;
                bool tryDouble = true;
                bool tryDate = true;
                int numberOfDateErrors = 0;
                int numberOfDoubleErrors = 0;
                // The sub-item count of the first item sets the size of every placeholder, and
                // indexColumn must index an existing sub-item of every item.
                short numberOfSubItems = ((short)(listView.Items[0].SubItems.Count));
                // Turning off the control's own sorting keeps it from reordering the items when
                // they are added back at the end.
                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;
                // "%&" marks an empty slot: any slot whose sort-column text is still this marker
                // has not been filled yet.
                key = "%&";
                ListViewItem[] tempItem = new ListViewItem[c];
                for (i1 = 0; (i1 < c); i1 += 1) {
                    tempItem[i1] = new ListViewItem();
                    tempItem[i1].Text = key;
                    // A new ListViewItem already holds one sub-item for its own text, so each
                    // placeholder ends with numberOfSubItems + 1 sub-items; CloneListViewItem
                    // copies one fewer than that.
                    for (i2 = numberOfSubItems; (i2 > 0); i2 -= 1) {
                        tempItem[i1].SubItems.Add(key);
                    }
                }
                // Example, ascending numbers 10, 9, 100: 10 fills slot 0; 9 is less than 10 and is
                // inserted before it; 100 is less than neither and fills slot 2, giving 9, 10,
                // 100, where text order would give 10, 100, 9.
                for (i1 = 0; (i1 < c); i1 += 1) {
                    for (i2 = 0; (i2 < c); i2 += 1) {
                        string tempString1;
                        string tempString2;
                        if ((ascending == true)) {
                            tempString1 = listView.Items[i1].SubItems[indexColumn].Text;
                            tempString2 = tempItem[i2].SubItems[indexColumn].Text;
                        }
                        else {
                            // For descending order the operands are swapped, so a negative
                            // comparison means the slot's value is smaller than the source value
                            // and the source goes first.
                            tempString2 = listView.Items[i1].SubItems[indexColumn].Text;
                            tempString1 = tempItem[i2].SubItems[indexColumn].Text;
                        }
                        // key tells whether slot i2 is still empty.
                        key = tempItem[i2].SubItems[indexColumn].Text;
                        // Test if the column is a double (a number)
                        if ((tryDouble == true)) {
                            try {
                                // Decimal separators are normalised to strDecimal in both values, for
                                // this probe and for CompareStrings.
                                if ((strDecimal == ".")) {
                                    tempString1 = tempString1.Replace(",", ".");
                                    tempString2 = tempString2.Replace(",", ".");
                                }
                                if ((strDecimal == ",")) {
                                    tempString1 = tempString1.Replace(".", ",");
                                    tempString2 = tempString2.Replace(".", ",");
                                }
                                // Whichever operand it is, the probed value is the source item's
                                // own, and only on the first slot, so each item is tested once.
                                if (i2 == 0)
                                    Convert.ToDouble(ascending ? tempString1 : tempString2);
                            }
                            catch (Exception ex) {
                                // more than 2 errors are needed before the sort as doubles is given up (the key character may cause some)
                                numberOfDoubleErrors = (numberOfDoubleErrors + 1);
                                tryDouble = ((numberOfDoubleErrors > 2) ? false : tryDouble);
                            }
                        }
                        // Test if the column is a date
                        if ((tryDate == true) && i2 == 0) {
                            try {
                                DateTime tempDateTime = Convert.ToDateTime(ascending ? tempString1 : tempString2);
                            }
                            catch (Exception ex) {
                                // more than 2 errors are needed before the sort as dates is given up (the key character may cause some)
                                numberOfDateErrors = (numberOfDateErrors + 1);
                                tryDate = ((numberOfDateErrors > 2) ? false : tryDate);
                            }
                        }
                        // A negative result means the source item belongs before the occupied slot
                        // i2. The shift loop moves slots i2 to c - 2 down one place, overwriting
                        // slot c - 1, which is still empty while items remain to place, then the
                        // source is copied into slot i2.
                        if (((CompareStrings(tempString1, tempString2, tryDouble, tryDate) < 0) 
                                    && key != "%&")) {
                            for (i3 = (c - 1); (i3 > i2); i3 -= 1) {
                                this.CloneListViewItem(tempItem[i3], tempItem[(i3 - 1)]);
                            }
                            this.CloneListViewItem(tempItem[i2], listView.Items[i1]);
                            // Setting i2 past c ends the inner loop, so the next source item scans
                            // again from slot 0.
                            i2 = (c + 1);
                        }
                        else if ((key == "%&")) {
                            this.CloneListViewItem(tempItem[i2], listView.Items[i1]);
                            i2 = (c + 1);
                        }
                    }
                }
                // The placeholder items themselves become the list's items.
                listView.Items.Clear();
                for (i = 0; (i < c); i += 1) {
                    listView.Items.Add(tempItem[i]);
                }
                this.Cursor = Cursors.Default;
            }
        }
        
        /// <summary>
        /// Copies the text of item2 and of its sub-items into item1, stopping one short of item1's
        /// sub-item count to match the extra sub-item a placeholder carries. Any exception, such as
        /// item2 having fewer sub-items, is swallowed, leaving item1 partly copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2) {
            try {
                item1.Text = item2.Text;
                for (int i = 0; (i 
                            < (item1.SubItems.Count - 1)); i += 1) {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception ex) {
            }
        }
        
        /// <summary>
        /// Returns -1, 0 or 1 for numbers and dates. If a number parse fails, dates are tried next
        /// when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate) {
            if ((tryDouble == true)) {
                try {
                    // Parses with the current culture's number format; the sort methods have
                    // already unified both decimal separators to strDecimal.
                    double double1 = Convert.ToDouble(string1);
                    double double2 = Convert.ToDouble(string2);
                    if ((double1 < double2)) {
                        return -1;
                    }
                    else if ((double1 > double2)) {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception ex) {
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }
            if ((tryDate == true)) {
                try {
                    DateTime dateTime1 = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);
                    if ((dateTime1 < dateTime2)) {
                        return -1;
                    }
                    else if ((dateTime1 > dateTime2)) {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception ex) {
                }
            }
            // The text fallback is string.Compare in the current culture; its result is cast to
            // short and callers look only at its sign.
            return ((short)(string.Compare(string1, string2)));
        }
        
        /// <summary>
        /// Compares as numbers while tryDouble is set, falling back to text; dates are never tried
        /// through this overload.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble) {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }
        
        /// <summary>
        /// Returns true when the trimmed strCheck matches at least one pattern in strSubStrings, a
        /// list split on ';' or '|' with each pattern trimmed. A lone "%" matches anything, "%x%"
        /// text containing x, "x%" text starting with x, "%x" text ending with x, and a pattern
        /// without % must equal the text. Matching is case-sensitive. Example: "AB%; %XY" matches
        /// "ABC" by its first pattern. A blank argument gives false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings) {
            if (((string.IsNullOrEmpty(strSubStrings.Trim()) == false) 
                        && (string.IsNullOrEmpty(strCheck.Trim()) == false))) {
                strCheck = strCheck.Trim();
                int numberOfStrings = 1;
                // Counts separators in every character but the last, so a trailing separator adds
                // no slot: "a;b" gives two slots and "a;" one.
                for (int i = 0; (i 
                            < (strSubStrings.Length - 1)); i += 1) {
                    if (((strSubStrings.Substring(i, 1) == ";") 
                                || (strSubStrings.Substring(i, 1) == "|"))) {
                        numberOfStrings = (numberOfStrings + 1);
                    }
                }
                string[] arrayStrings = new string[numberOfStrings];
                for (int i = 0; (i < arrayStrings.Length); i += 1) {
                    arrayStrings[i] = "";
                }
                short arrayIndex = 0;
                short prevArrayIndex = 0;
                // The appended ";;" gives the final pattern a closing separator that the loop,
                // which stops before the last character, still reaches; the break below ends the
                // split once every slot is filled.
                strSubStrings = (strSubStrings + ";;");
                for (int i = 0; (i 
                            < (strSubStrings.Length - 1)); i += 1) {
                    if (((strSubStrings.Substring(i, 1) == ";") 
                                || (strSubStrings.Substring(i, 1) == "|"))) {
                        arrayStrings[arrayIndex] = strSubStrings.Substring(prevArrayIndex, (i - prevArrayIndex)).Trim();
                        prevArrayIndex = ((short)((i + 1)));
                        arrayIndex = ((short)((arrayIndex + 1)));
                        // Leave the loop if there are more subtrings than numbers
                        if ((arrayIndex 
                                    == arrayStrings.Length)) {
                            break;
                        }
                    }
                }
                for (int i = 0; (i < arrayStrings.Length); i += 1) {
                    if ((arrayStrings[i] == "%")) {
                        return true;
                    }
                    else if (((arrayStrings[i].Replace("%", "").Length > 0) 
                                && (arrayStrings[i].Replace("%", "").Length <= strCheck.Length))) {
                        if (((arrayStrings[i].Contains("%") == false) 
                                    && (arrayStrings[i] == strCheck))) {
                            return true;
                        }
                        else if (((arrayStrings[i].Substring((arrayStrings[i].Length - 1), 1) == "%") 
                                    && (arrayStrings[i].Substring(0, 1) == "%"))) {
                            arrayStrings[i] = arrayStrings[i].Substring(1, (arrayStrings[i].Length - 2));
                            if (((strCheck.Contains(arrayStrings[i]) == true) 
                                        || (strCheck == arrayStrings[i]))) {
                                return true;
                            }
                        }
                        else if ((arrayStrings[i].Substring((arrayStrings[i].Length - 1), 1) == "%")) {
                            arrayStrings[i] = arrayStrings[i].Substring(0, (arrayStrings[i].Length - 1));
                            if ((arrayStrings[i].Length <= strCheck.Length)) {
                                string substring = arrayStrings[i];
                                // start with
                                if ((strCheck.Substring(0, substring.Length) == substring)) {
                                    return true;
                                }
                            }
                        }
                        else if ((arrayStrings[i].Substring(0, 1) == "%")) {
                            arrayStrings[i] = arrayStrings[i].Substring(1, (arrayStrings[i].Length - 1));
                            if ((arrayStrings[i].Length <= strCheck.Length)) {
                                string substring = arrayStrings[i];
                                // end with
                                if ((strCheck.Substring((strCheck.Length - arrayStrings[i].Length), substring.Length) == substring)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Builds an OCR payment reference from the customer, bill and organisation numbers, or
        /// returns "0" when ocrUse is off. Each part is placed by its order setting of 1, 2 or 3; a
        /// part with any other setting is left out, and parts sharing a setting follow in customer,
        /// bill, organisation order. The string is padded to minimumOcrNumber, cut to
        /// maximumOcrNumber, and its last two characters are replaced by a length digit and a Luhn
        /// check digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber) {
            short tempOcrSequens;
            // No OCR number when OCR is not used
            if ((ocrUse == false)) {
                return "0";
            }
            else {
                string tempString = "";
                if ((ocrCustomerNumberOrder == 1)) {
                    tempString = (tempString + customerNumber);
                }
                if ((ocrBillNumberOrder == 1)) {
                    tempString = (tempString + billNumber);
                }
                if ((ocrOrganisationNumberOrder == 1)) {
                    tempString = (tempString + organisationNumber);
                }
                if ((ocrCustomerNumberOrder == 2)) {
                    tempString = (tempString + customerNumber);
                }
                if ((ocrBillNumberOrder == 2)) {
                    tempString = (tempString + billNumber);
                }
                if ((ocrOrganisationNumberOrder == 2)) {
                    tempString = (tempString + organisationNumber);
                }
                if ((ocrCustomerNumberOrder == 3)) {
                    tempString = (tempString + customerNumber);
                }
                if ((ocrBillNumberOrder == 3)) {
                    tempString = (tempString + billNumber);
                }
                if ((ocrOrganisationNumberOrder == 3)) {
                    tempString = (tempString + organisationNumber);
                }
                // Padding takes the leading characters of fillOcrNumber, at most all of them, then
                // zeros for any remainder.
                if ((tempString.Length < minimumOcrNumber)) {
                    tempOcrSequens = ((short)((minimumOcrNumber - tempString.Length)));
                    if ((tempOcrSequens > fillOcrNumber.Length)) {
                        tempOcrSequens = ((short)((fillOcrNumber.Length)));
                    }
                    tempString = (tempString + fillOcrNumber.Substring(0, tempOcrSequens));
                }
                if ((tempString.Length < minimumOcrNumber)) {
                    // This zero string holds 40 characters, so the length still missing here may
                    // be at most 40.
                    string fillZeros = "0000000000000000000000000000000000000000";
                    tempString = (tempString 
                                + fillZeros.Substring(0, (minimumOcrNumber - tempString.Length)));
                }
                // tempOcrSequens is reused as maximumOcrNumber + 1, so anything longer than
                // maximumOcrNumber is cut to exactly that length.
                tempOcrSequens = ((short)((maximumOcrNumber + 1)));
                if ((tempString.Length > (tempOcrSequens - 1))) {
                    tempString = tempString.Substring(0, (tempOcrSequens - 1));
                }
                // The last two digits are replaced by the length digit and the check digit
                string modulus10BillCardPayments = Convert.ToString(tempString.Length);
                // Only one digit is kept: for a two-digit length such as 12 the second character,
                // 2, is used.
                modulus10BillCardPayments = ((modulus10BillCardPayments.Length > 1) 
                            ? modulus10BillCardPayments.Substring(1, 1) 
                            : modulus10BillCardPayments);
                // The string must hold at least two characters here, or Substring throws.
                tempString = tempString.Substring(0, (tempString.Length - 2));
                tempString = (tempString + modulus10BillCardPayments);
                // Non-digit characters in the parts make GetLuhn return "E", which then ends the
                // reference.
                return (tempString + GetLuhn(tempString));
            }
        }
        
        /// <summary>
        /// Strips characters from a file name or path. ' and * are always removed; when fileName is
        /// true, : \ / ? " &lt; &gt; | go as well, while with false they stay so a full path keeps
        /// its separators. Example: "a/b:c*.txt" with true gives "abc.txt".
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName) {
            bool tempFileName = true;
            // Remove the ' sign since it is used when naming files on multiple objects
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if ((fileName == tempFileName)) {
                path = path.Replace(":", "");
                path = path.Replace("\\", "");
                path = path.Replace("/", "");
                path = path.Replace("/", "");
                path = path.Replace("?", "");
                path = path.Replace("\"", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }
            return path;
        }
        
        /// <summary>
        /// Returns true at once for an existing directory. Otherwise, with createPath set, asks in
        /// selectedLanguage ("en", "no", "de", "fi", any other code taking the final branch)
        /// whether to create it, and returns true once it is created; No, or a failed create after
        /// an error message, returns false. With createPath false it shows an invalid-path message
        /// and returns false.
        /// </summary>
        private bool ValidPath(string path, bool createPath) {
            string tempMessage;
            if (Directory.Exists(path)) {
                return true;
            }
            bool tempResult = true;
            if ((createPath == tempResult)) {
                if ((selectedLanguage 
                            == "en")) {
                    tempMessage = ((("The specified directory \'" + path) 
                                + "\' does not exist. Do you want to create this directory?"));
                }
                else if ((selectedLanguage 
                            == "no")) {
                    tempMessage = ((("Den angitte mappen \'" + path) 
                                + "\' eksisterer ikke. Ønsker du å lage denne mappen?"));
                }
                else if ((selectedLanguage 
                            == "de")) {
                    tempMessage = ((("Den angivne mappe \'" + path) 
                                + "\' eksisterer ikke. Vil du oprette denne mappe?"));
                }
                else if ((selectedLanguage 
                            == "fi")) {
                    tempMessage = ((("Määritettyä hakemistoa \'" + path) 
                                + "\' ei ole olemassa. Haluatko luoda tämän hakemiston?"));
                }
                else {
                    tempMessage = ((("Den angivna katalogen \'" + path) 
                                + "\' existerar inte. Vill du skapa denna katalog?"));
                }
                if ((MessageBox.Show(this, tempMessage, GetMessageTitle(tempMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)) {
                    return false;
                }
                else {
                    try {
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception error) {
                        if ((selectedLanguage 
                                    == "en")) {
                            tempMessage = "Could not create directory.";
                        }
                        else if ((selectedLanguage 
                                    == "no")) {
                            tempMessage = "Kunne ikke opprette mappen.";
                        }
                        else if ((selectedLanguage 
                                    == "de")) {
                            tempMessage = "Kunne ikke oprette mappe.";
                        }
                        else if ((selectedLanguage 
                                    == "fi")) {
                            tempMessage = "Hakemistoa ei voitu luoda.";
                        }
                        else {
                            tempMessage = "Kunde inte skapa katalogen.";
                        }
                        MessageBox.Show(tempMessage, GetMessageTitle(tempMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            }
            else {
                if ((selectedLanguage 
                            == "en")) {
                    tempMessage = "The path is invalid.";
                }
                else if ((selectedLanguage 
                            == "no")) {
                    tempMessage = "Filbanen er ugyldig.";
                }
                else if ((selectedLanguage 
                            == "de")) {
                    tempMessage = "Filstien er ugyldig.";
                }
                else if ((selectedLanguage 
                            == "fi")) {
                    tempMessage = "Hakemistoa ei voitu luoda.";
                }
                else {
                    tempMessage = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(tempMessage, GetMessageTitle(tempMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        
        /// <summary>
        /// Returns true for an existing or newly created directory and false when creation throws,
        /// without showing any message.
        /// </summary>
        private bool CreatePath(string path) {
            if (Directory.Exists(path)) {
                return true;
            }
            try {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception error) {
                return false;
            }
        }
        
        /// <summary>
        /// Sorts the combo box's entries by their ToString text with the same insertion sort and
        /// empty-slot marker as SortListView, then refills the box. The entries are put back as
        /// strings, so other objects stored in Items are replaced by their text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending) {
            int i;
            short itemCount = ((short)(comboBox.Items.Count));
            if ((itemCount >= 1)) {
                string first;
                string second;
                int i1;
                int i2;
                int i3;
                string key;
                bool tryDouble = true;
                int numberOfDoubleErrors = 0;
                int numberOfDateErrors = 0;
                bool tryDate = true;
                key = "%&";
                string[] items = new string[itemCount];
                for (i1 = 0; (i1 < itemCount); i1 += 1) {
                    items[i1] = key;
                }
                for (i1 = 0; (i1 < itemCount); i1 += 1) {
                    for (i2 = 0; (i2 < itemCount); i2 += 1) {
                        if ((ascending == true)) {
                            first = comboBox.Items[i1].ToString();
                            second = items[i2];
                        }
                        else {
                            second = comboBox.Items[i1].ToString();
                            first = items[i2];
                        }
                        key = items[i2];
                        // Test if the column is a double (a number)
                        if ((tryDouble == true)) {
                            try {
                                if ((strDecimal == ".")) {
                                    first = first.Replace(",", ".");
                                    second = second.Replace(",", ".");
                                }
                                if ((strDecimal == ",")) {
                                    first = first.Replace(".", ",");
                                    second = second.Replace(".", ",");
                                }
                                if (i2 == 0)
                                    Convert.ToDouble(ascending ? first : second);
                            }
                            catch (Exception ex) {
                                // More than 2 errors are needed before the sort as doubles is given up (the key character may cause some)
                                numberOfDoubleErrors = (numberOfDoubleErrors + 1);
                                tryDouble = ((numberOfDoubleErrors > 2) ? false : tryDouble);
                            }
                        }
                        // Test if the column is a date
                        if ((tryDate == true) && i2 == 0) {
                            try {
                                DateTime tempDateTime = Convert.ToDateTime(ascending ? first : second);
                            }
                            catch (Exception ex) {
                                // More than 2 errors are needed before the sort as dates is given up (the key character may cause some)
                                numberOfDateErrors = (numberOfDateErrors + 1);
                                tryDate = ((numberOfDateErrors > 2) ? false : tryDate);
                            }
                        }
                        // This overload compares as numbers while tryDouble holds and otherwise as
                        // text.
                        if (((CompareStrings(first, second, tryDouble) < 0) 
                                    && key != "%&")) {
                            for (i3 = (itemCount - 1); (i3 > i2); i3 -= 1) {
                                // Shifts strings down one slot to open slot i2; the last slot is
                                // still empty at this point.
                                items[i3] = items[(i3 - 1)];
                            }
                            items[i2] = comboBox.Items[i1].ToString();
                            i2 = (itemCount + 1);
                        }
                        else if ((key == "%&")) {
                            items[i2] = comboBox.Items[i1].ToString();
                            i2 = (itemCount + 1);
                        }
                    }
                }
                comboBox.Items.Clear();
                for (i = 0; (i < itemCount); i += 1) {
                    comboBox.Items.Add(items[i]);
                }
            }
        }
        
        /// <summary>
        /// Counts occurrences of divider in the trimmed phrase and returns one more, so "a;b;;c"
        /// with ";" gives 4. An empty phrase still gives 1, and a divider longer than one character
        /// never equals a single character, also giving 1.
        /// </summary>
        private int CountWords(string phrase, string divider) {
            int i;
            phrase = phrase.Trim();
            int len = phrase.Length;
            int numberOfWords = 0;
            for (i = 0; (i < len); i += 1) {
                if ((phrase.Substring(i, 1) == divider)) {
                    numberOfWords = (numberOfWords + 1);
                }
            }
            return (numberOfWords + 1);
        }
        
        /// <summary>
        /// Counts spaces in the trimmed phrase plus one, or 0 for an empty phrase; each extra space
        /// between words adds one, so "a  b" gives 3. GetWords(string) sizes its array with this
        /// count and drops the unused slots afterwards.
        /// </summary>
        private int CountWords(string phrase) {
            int i;
            phrase = phrase.Trim();
            if ((phrase == "")) {
                return 0;
            }
            int len = phrase.Length;
            int numberOfWords = 0;
            for (i = 0; (i < len); i += 1) {
                if ((phrase.Substring(i, 1) == " ")) {
                    numberOfWords = (numberOfWords + 1);
                }
            }
            return (numberOfWords + 1);
        }
        
        /// <summary>
        /// Splits on a one-character divider and trims each part. Two adjacent dividers give an
        /// empty part.
        /// </summary>
        private string[] GetWords(string phrase, string divider) {
            int k;
            int j;
            int i;
            int x;
            int xPos;
            string[] tempString;
            phrase = phrase.Trim();
            // CountWords returns at least 1, so an empty phrase yields a one-element array holding
            // an empty string.
            short numberOfWords = ((short)(CountWords(phrase, divider)));
            if ((numberOfWords == 0)) {
                tempString = new string[1];
                tempString[0] = "";
                return tempString;
            }
            string[] words = new string[((short)(numberOfWords))];
            for (i = 0; (i < words.Length); i += 1) {
                words[i] = "";
            }
            // j counts characters since xPos, the start of the current part; after each divider it
            // restarts at -1 so the next character makes it 0.
            j = -1;
            xPos = 0;
            k = 0;
            for (x = 0; (x 
                        < phrase.Length); x += 1) {
                j = (j + 1);
                if (phrase.Substring(x, 1).Contains(divider)) {
                    if ((j >= 0)) {
                        words[k] = phrase.Substring(xPos, j);
                        words[k] = words[k].Trim();
                        k = (k + 1);
                    }
                    if ((k 
                                == CountWords(phrase, divider))) {
                        return words;
                    }
                    xPos = (x + 1);
                    j = -1;
                }
            }
            // The text after the last divider becomes the final part, empty after a trailing
            // divider, so "a;" gives "a" and "". Example: "a; b;;c" gives "a", "b", "" and "c".
            if ((phrase.Length > 0)) {
                words[k] = phrase.Substring(xPos, (j + 1)).Trim();
            }
            return words;
        }
        
        /// <summary>
        /// Splits the trimmed phrase on spaces, returning an empty array for a blank phrase.
        /// Example: "the  big cat" counts 4 slots, skips the empty gap between the two spaces,
        /// fills "the", "big" and "cat", and is resized to 3 elements. Only the space character
        /// separates; tabs stay inside words.
        /// </summary>
        private string[] GetWords(string phrase) {
            int i;
            int x;
            int xPos;
            phrase = phrase.Trim();
            if ((phrase == "")) {
                return new String[0];
            }
            string[] words = new string[CountWords(phrase)];
            short j = 0;
            xPos = 0;
            i = 0;
            // The scan starts at the second character, as the trimmed phrase cannot begin with a
            // space; j then equals x minus xPos, the length of the word so far.
            for (x = 1; (x 
                        < phrase.Length); x += 1) {
                j = ((short)((j + 1)));
                if (phrase.Substring(x, 1).Contains(" ")) {
                    // Zero-length words between spaces are skipped; the remaining slots in the
                    // array are cut off at the end.
                    if ((j != 0)) {
                        words[i] = phrase.Substring(xPos, j);
                        i = ((short)((i + 1)));
                    }
                    if ((i 
                                == CountWords(phrase))) {
                        return words;
                    }
                    xPos = (x + 1);
                    j = -1;
                }
            }
            // The last word runs from xPos to the end; i + 1 is the number of words stored.
            words[i] = phrase.Substring(xPos, (j + 1));
            Array.Resize(ref words, i + 1);
            return words;
        }
        
        /// <summary>
        /// Maps 0, 1 and 2 to UserAccess.None, Limited and Full. Any other value shows an error box
        /// and falls back to None, so callers only get one of those three.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i) {
            if ((i == 0)) {
                return UserAccess.None;
            }
            if ((i == 1)) {
                return UserAccess.Limited;
            }
            if ((i == 2)) {
                return UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }
        
        /// <summary>
        /// Counts ';' separators in the trimmed phrase plus one, so an empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase) {
            int i;
            phrase = phrase.Trim();
            int len = phrase.Length;
            int numberOfWords = 0;
            for (i = 0; (i < len); i += 1) {
                if ((phrase.Substring(i, 1) == ";")) {
                    numberOfWords = (numberOfWords + 1);
                }
            }
            return (numberOfWords + 1);
        }
        
        /// <summary>
        /// Same splitting as GetWords with a ';' divider. The final part is trimmed too.
        /// </summary>
        private string[] GetServerStringArray(string phrase) {
            int i;
            int xPos;
            int j;
            int x;
            phrase = phrase.Trim();
            // A blank phrase returns an empty array, where GetWords with a divider returns one
            // empty part.
            if ((phrase.Trim() == "")) {
                return new String[0];
            }
            string[] words = new string[CountServerStrings(phrase)];
            j = 0;
            xPos = 0;
            i = 0;
            for (x = 1; (x 
                        < phrase.Length); x += 1) {
                j = (j + 1);
                // Unlike GetWords(string), a ';' right after another still stores an empty part,
                // because j is at least 0 whenever a ';' is found: "a;;b" gives "a", "" and "b".
                if (phrase.Substring(x, 1).Contains(";")) {
                    if ((j >= 0)) {
                        words[i] = phrase.Substring(xPos, j);
                        words[i] = words[i].Trim();
                        i = (i + 1);
                    }
                    if ((i 
                                == CountServerStrings(phrase))) {
                        return words;
                    }
                    xPos = (x + 1);
                    j = -1;
                }
            }
            words[i] = phrase.Substring(xPos, (j + 1)).Trim();
            return words;
        }
    }
}
