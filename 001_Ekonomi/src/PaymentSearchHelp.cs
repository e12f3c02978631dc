/*
 * Provides helper routines for a Windows Forms form. They check the header of binary user and
 * settings files, write a small settings file, and clean file names and paths, offering to create
 * missing directories with prompts in the selected language. They also compute Luhn check digits
 * and build OCR references, sort ListView and ComboBox contents, match text against wildcard
 * pattern lists, and split phrases into words or ';'-separated pieces. The methods read form state
 * such as strDecimal, selectedLanguage, mainDirectory and the ocr* settings, and none of them
 * assigns it. CreateOCR builds on GetLuhn, both sorts rely on CompareStrings (the ListView sort
 * also on CloneListViewItem), and the splitters size their arrays with the matching count method.
 */
namespace Ekonomi {
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class PaymentSearch : Form {
        /// <summary>
        /// Opens the file read-only and reads one length-prefixed string with BinaryReader; returns
        /// true only when that string is exactly "Users". Any failure to open or read returns
        /// false. When the open itself fails, stream is still null, so the Close in the catch
        /// throws and the inner empty catch absorbs it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName) {
            System.IO.FileStream stream = null;
            try {
                stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                if (new System.IO.BinaryReader(stream).ReadString() != "Users") {
                    stream.Close();
                    return false;
                }
                stream.Close();
            }
            catch (Exception) {
                try {
                    stream.Close();
                }
                catch (Exception) {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters of the leading string
        /// must read "Settings", so longer headers starting with that word also pass. A leading
        /// string shorter than eight characters makes Substring throw, which lands in the catch and
        /// returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName) {
            System.IO.FileStream stream = null;
            try {
                stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                if (new System.IO.BinaryReader(stream).ReadString().Substring(0, 8) != "Settings") {
                    stream.Close();
                    return false;
                }
                stream.Close();
            }
            catch (Exception) {
                try {
                    stream.Close();
                }
                catch (Exception) {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports success without reading any file or changing any field.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings() {
            return true;
        }

        /// <summary>
        /// Creates or overwrites Ekonomi.bin in mainDirectory and writes two length-prefixed
        /// strings: the flag as text ("True" or "False") and then fileNameFileSettings.
        /// mainDirectory is joined with no separator, so it must already end with one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings() {
            System.IO.BinaryWriter writer;
            // The stream is opened outside the try, so a failure to create the file reaches the
            // caller instead of returning false.
            var stream = new System.IO.FileStream(mainDirectory + @"Ekonomi.bin", System.IO.FileMode.Create);
            writer = new System.IO.BinaryWriter(stream);
            try {
                bool advanced = useAdvancedFileSettings;
                writer.Write(advanced.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception) {
                stream.Close();
                return false;
            }
            stream.Close();
            return true;
        }

        /// <summary>
        /// Returns fileName with extension appended after a '.'; dots inside extension are dropped
        /// first, so ".pdf" and "pdf" act alike. With removeOtherExtensions set, everything from
        /// the first '.' in fileName is cut: "report.old.txt" with "pdf" gives "report.pdf", while
        /// without it the result is "report.old.txt.pdf". An empty fileName gives "" and an empty
        /// extension returns fileName unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions) {
            var flag = true;
            if (string.IsNullOrEmpty(fileName)) {
                return "";
            }
            if (string.IsNullOrEmpty(extension)) {
                return fileName;
            }
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == flag) {
                for (int index = 0; index < fileName.Length; index++) {
                    // The cut is at the first dot anywhere in the string, so a dot in a directory
                    // part of a full path also ends what is kept.
                    if (fileName.Substring(index, 1) == ".") {
                        fileName = fileName.Substring(0, index);
                        break;
                    }
                }
            }
            return (fileName + "." + extension);
        }

        /// <summary>
        /// Validates a number whose last digit is a Luhn check digit. Hyphens and spaces are
        /// stripped, then digits are weighted 1, 2, 1, 2 from the rightmost, products above 9 lose
        /// 9, and the number passes when the sum ends in 0. Example: "1234574" gives 4+5+5+8+3+4+1
        /// = 30, so true. Any other character makes the parse throw and returns false; an empty or
        /// all-separator string leaves the sum at 0 and returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue) {
            var flag = true;
            string digits = strValue;
            short sum = 0;
            short product = 0;
            short weight = 1;
            digits = digits.Replace("-", "");
            digits = digits.Replace(" ", "");
            // Digits are read right to left so the weights line up with the check digit whatever
            // the length.
            int index = digits.Length;
            while (index > 0) {
                try {
                    product = (short)(Convert.ToInt16(digits.Substring(index - 1, 1)) * weight);
                }
                catch (Exception) {
                    return false;
                }
                // Subtracting 9 equals adding the two digits of a doubled digit, since the product
                // is at most 18.
                if (product > 9) {
                    sum = (short)(sum + product - 9);
                }
                else {
                    sum = (short)(product + sum);
                }
                weight = (short)(weight + 1);
                if (weight == 3) {
                    weight = 1;
                }
                index--;
            }
            return (Convert.ToString(sum).EndsWith("0") == flag);
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. Weights start at 2 on the rightmost
        /// digit, because that digit will sit next to the appended check digit, then alternate 1,
        /// 2. The result is 10 minus the last digit of the sum, with 10 mapped to 0. Example:
        /// "123457" sums 5+5+8+3+4+1 = 26, giving "4", and CheckLuhn accepts "1234574". A non-digit
        /// character returns "E".
        /// </summary>
        private string GetLuhn(string strValue) {
            string lastDigit = "";
            short sum = 0;
            short weight = 2;
            short product = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int index = strValue.Length;
            while (index > 0) {
                try {
                    product = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * weight);
                }
                catch (Exception) {
                    return "E";
                }
                if (product > 9) {
                    sum = (short)(sum + product - 9);
                }
                else {
                    sum = (short)(product + sum);
                }
                weight = (short)(weight + 1);
                if (weight == 3) {
                    weight = 1;
                }
                index--;
            }
            string sumText = Convert.ToString(sum);
            lastDigit = sumText.Substring(sumText.Length - 1, 1);
            product = (short)(10 - Convert.ToInt16(lastDigit));
            if (product == 10) {
                product = 0;
            }
            return Convert.ToString(product);
        }

        /// <summary>
        /// Sorts the rows of listView by the text in column indexColumn by inserting each row in
        /// turn into a separate array, then replacing the list's items with that array.
        /// CompareStrings compares values as numbers, dates or text; numeric and date comparison
        /// stay on until the third row text fails to parse as that type. The control's own Sorting
        /// is switched off first so it does not reorder the rows added back. An empty list is left
        /// untouched.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending) {
            var flag = true;
            int itemCount = listView.Items.Count;
            if (itemCount >= 1) {
                // Every placeholder row gets as many subitems as the first row has, which
                // CloneListViewItem relies on.
                short subItemCount = (short)listView.Items[0].SubItems.Count;
                var tryDouble = true;
                var tryDate = true;
                listView.Sorting = SortOrder.None;
                Cursor = Cursors.WaitCursor;
                // Marks a slot in sortedItems that is not filled yet; the first such slot reached
                // takes the row without a comparison deciding it.
                string strEmpty = "%&";
                var sortedItems = new ListViewItem[itemCount];
                int index = 0;
                if (0 < itemCount) {
                    do {
                        sortedItems[index] = new ListViewItem();
                        sortedItems[index].Text = strEmpty;
                        for (int i = 0; i < subItemCount; i++) {
                            sortedItems[index].SubItems.Add(strEmpty);
                        }
                        index++;
                    }
                    while (index < itemCount);
                }
                // Failure counters shared across all source rows, not reset per row.
                short doubleErrors = 0;
                short dateErrors = 0;
                int sourceIndex = 0;
                while (sourceIndex < itemCount) {
                    int targetIndex = 0;
                    while (targetIndex < itemCount) {
                        string value;
                        string currentText;
                        string compareValue;
                        // For descending order the operands are swapped, so the test that value
                        // sorts before compareValue means the existing row is smaller than the new
                        // one, and the new row goes in front of it.
                        if (ascending == flag) {
                            value = listView.Items[sourceIndex].SubItems[indexColumn].Text;
                            compareValue = sortedItems[targetIndex].SubItems[indexColumn].Text;
                        }
                        else {
                            compareValue = listView.Items[sourceIndex].SubItems[indexColumn].Text;
                            value = sortedItems[targetIndex].SubItems[indexColumn].Text;
                        }
                        currentText = sortedItems[targetIndex].SubItems[indexColumn].Text;
                        if (tryDouble == flag) {
                            try {
                                // The decimal separator is changed to strDecimal. The changed texts
                                // are the values passed to CompareStrings.
                                if (strDecimal == ".") {
                                    value = value.Replace(",", ".");
                                    compareValue = compareValue.Replace(",", ".");
                                }
                                if (strDecimal == ",") {
                                    value = value.Replace(".", ",");
                                    compareValue = compareValue.Replace(".", ",");
                                }
                                // The parse probe runs once per source row, on that row's own
                                // text, only to count failures; the parsed number is discarded.
                                if (targetIndex == 0)
                                    Convert.ToDouble(ascending ? value : compareValue);
                            }
                            catch (Exception) {
                                doubleErrors++;
                                // A third failed parse turns numeric comparison off for all
                                // remaining rows; rows already placed keep the positions they got
                                // while it was on.
                                tryDouble = doubleErrors <= 2 ? tryDouble : false;
                            }
                        }
                        // The date probe follows the same rule: once per source row, and off after
                        // the third failure.
                        if (tryDate == flag && targetIndex == 0) {
                            try {
                                Convert.ToDateTime(ascending ? value : compareValue);
                            }
                            catch (Exception) {
                                dateErrors = (short)(dateErrors + 1);
                                tryDate = dateErrors <= 2 ? tryDate : false;
                            }
                        }
                        // When the new row sorts before an occupied slot, every row from that slot
                        // down moves one place and the row is copied in; setting targetIndex past
                        // the end leaves the inner loop. Equal values do not insert, so rows with
                        // equal keys keep their original relative order.
                        if ((CompareStrings(value, compareValue, tryDouble, tryDate) < 0) && (currentText != strEmpty)) {
                            int shiftIndex = itemCount - 1;
                            if (shiftIndex > targetIndex) {
                                do {
                                    // The last slot is overwritten by the one before it; it is
                                    // still a placeholder here because fewer rows than slots have
                                    // been placed so far.
                                    CloneListViewItem(sortedItems[shiftIndex], sortedItems[shiftIndex - 1]);
                                    shiftIndex--;
                                }
                                while (shiftIndex > targetIndex);
                            }
                            CloneListViewItem(sortedItems[targetIndex], listView.Items[sourceIndex]);
                            targetIndex = itemCount + 1;
                        }
                        else if (currentText == strEmpty) {
                            CloneListViewItem(sortedItems[targetIndex], listView.Items[sourceIndex]);
                            targetIndex = itemCount + 1;
                        }
                        targetIndex++;
                    }
                    sourceIndex++;
                }
                // The list now receives the placeholder copies, not the original ListViewItem
                // objects, so only the texts copied by CloneListViewItem carry over.
                listView.Items.Clear();
                int addIndex = 0;
                if (0 < itemCount) {
                    do {
                        listView.Items.Add(sortedItems[addIndex]);
                        addIndex++;
                    }
                    while (addIndex < itemCount);
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies texts from item2 into item1. In a ListViewItem the first subitem is the item's
        /// own text, and the placeholders built by SortListView have one more subitem than the
        /// per-row count they were given, so looping to Count - 1 covers exactly the source row's
        /// subitems. If item2 has fewer subitems, the out-of-range access is swallowed and the
        /// remaining texts stay as they were.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2) {
            try {
                item1.Text = item2.Text;
                for (int i = 0; i < (item1.SubItems.Count - 1); i++) {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Compares as numbers first, then as dates, then as culture-sensitive text. If a number
        /// parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate) {
            // Number and date stages return -1, 0 or 1 and decide only when both strings parse,
            // with Convert using the current culture. Example: "9" against "10" gives -1 as
            // numbers, while the text stage would place "10" first. The text stage returns
            // string.Compare's result, whose sign gives the order.
            var flag = true;
            short result;
            if (tryDouble == flag) {
                try {
                    double value1 = Convert.ToDouble(string1);
                    double value2 = Convert.ToDouble(string2);
                    if (value1 < value2) {
                        return -1;
                    }
                    if (value1 > value2) {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception) {
                }
            }
            if (tryDate == flag) {
                try {
                    var time1 = Convert.ToDateTime(string1);
                    var time2 = Convert.ToDateTime(string2);
                    if (time1 < time2) {
                        return -1;
                    }
                    if (time1 > time2) {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception) {
                }
            }
            result = (short)string.Compare(string1, string2);
            return result;
        }

        /// <summary>
        /// Date comparison is left off, so only numbers and text decide the order.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble) {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests the trimmed strCheck against patterns separated by ';' or '|' and returns true on
        /// the first match. A pattern without '%' must equal strCheck; '%' at the end, start or
        /// both makes it a prefix, suffix or contains test; a lone "%" matches anything. Example:
        /// "AB%;%99" with "AB123" matches through the prefix "AB". A '%' only in the middle of a
        /// pattern matches nothing, and a blank list or blank strCheck returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings) {
            if ((!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))) {
                strCheck = strCheck.Trim();
                int patternCount = 1;
                int countIndex = 0;
                // Separators are counted over all but the last character, so a trailing separator
                // adds no extra pattern.
                if (0 < (strSubStrings.Length - 1)) {
                    do {
                        if (((strSubStrings.Substring(countIndex, 1) == ";") || (strSubStrings.Substring(countIndex, 1) == "|"))) {
                            patternCount++;
                        }
                        countIndex++;
                    }
                    while (countIndex < (strSubStrings.Length - 1));
                }
                var patterns = new string[patternCount];
                int clearIndex = 0;
                if (0 < patterns.Length) {
                    do {
                        patterns[clearIndex] = "";
                        clearIndex++;
                    }
                    while (clearIndex < patterns.Length);
                }
                short patternIndex = 0;
                short start = 0;
                // The appended separators make sure the last pattern is followed by one and so is
                // stored by the loop below.
                strSubStrings = strSubStrings + ";;";
                int position = 0;
                if (0 < (strSubStrings.Length - 1)) {
                    do {
                        if (((strSubStrings.Substring(position, 1) == ";") || (strSubStrings.Substring(position, 1) == "|"))) {
                            patterns[patternIndex] = strSubStrings.Substring(start, position - start).Trim();
                            start = (short)(position + 1);
                            patternIndex = (short)(patternIndex + 1);
                            // Stops once every counted slot is filled; the extra separators are
                            // never turned into patterns.
                            if (patternIndex == patterns.Length) {
                                break;
                            }
                        }
                        position++;
                    }
                    while (position < (strSubStrings.Length - 1));
                }
                int checkIndex = 0;
                while (checkIndex < patterns.Length) {
                    if (patterns[checkIndex] == "%") {
                        return true;
                    }
                    // A pattern is tried only when something remains after removing '%' and that
                    // remainder is no longer than strCheck.
                    if ((patterns[checkIndex].Replace("%", "").Length > 0) && (patterns[checkIndex].Replace("%", "").Length <= strCheck.Length)) {
                        if (!patterns[checkIndex].Contains("%") && (patterns[checkIndex] == strCheck)) {
                            return true;
                        }
                        if ((patterns[checkIndex].Substring(patterns[checkIndex].Length - 1, 1) == "%") && (patterns[checkIndex].Substring(0, 1) == "%")) {
                            patterns[checkIndex] = patterns[checkIndex].Substring(1, patterns[checkIndex].Length - 2);
                            if (strCheck.Contains(patterns[checkIndex]) || (strCheck == patterns[checkIndex])) {
                                return true;
                            }
                        }
                        else if (patterns[checkIndex].Substring(patterns[checkIndex].Length - 1, 1) == "%") {
                            patterns[checkIndex] = patterns[checkIndex].Substring(0, patterns[checkIndex].Length - 1);
                            if ((patterns[checkIndex].Length <= strCheck.Length) && (strCheck.Substring(0, patterns[checkIndex].Length) == patterns[checkIndex])) {
                                return true;
                            }
                        }
                        else if (patterns[checkIndex].Substring(0, 1) == "%") {
                            patterns[checkIndex] = patterns[checkIndex].Substring(1, patterns[checkIndex].Length - 1);
                            if ((patterns[checkIndex].Length <= strCheck.Length) && (strCheck.Substring(strCheck.Length - patterns[checkIndex].Length, patterns[checkIndex].Length) == patterns[checkIndex])) {
                                return true;
                            }
                        }
                    }
                    checkIndex++;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Builds a payment reference from the three parts, placed in the order given by the
        /// ocr*Order fields (1, 2, 3). A part with any other order value is left out, and parts
        /// sharing a value follow customer, bill, organisation. The text is padded to
        /// minimumOcrNumber, first from fillOcrNumber and then with zeros, and cut to
        /// maximumOcrNumber. Its last two characters are then replaced by a length digit and a Luhn
        /// check digit, so the final length stays the same. With ocrUse off the reference is "0".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber) {
            short fillLength;
            string ocr = "";
            if (!ocrUse) {
                return "0";
            }
            if (ocrCustomerNumberOrder == 1) {
                ocr = ocr + customerNumber;
            }
            if (ocrBillNumberOrder == 1) {
                ocr = ocr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1) {
                ocr = ocr + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2) {
                ocr = ocr + customerNumber;
            }
            if (ocrBillNumberOrder == 2) {
                ocr = ocr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2) {
                ocr = ocr + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3) {
                ocr = ocr + customerNumber;
            }
            if (ocrBillNumberOrder == 3) {
                ocr = ocr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3) {
                ocr = ocr + organisationNumber;
            }
            // fillOcrNumber supplies at most its own length; any shortfall left over is filled
            // with zeros below.
            if (ocr.Length < minimumOcrNumber) {
                fillLength = (short)(minimumOcrNumber - ocr.Length);
                if (fillLength > fillOcrNumber.Length) {
                    fillLength = (short)fillOcrNumber.Length;
                }
                ocr = ocr + fillOcrNumber.Substring(0, fillLength);
            }
            if (ocr.Length < minimumOcrNumber) {
                ocr = ocr + "0000000000000000000000000000000000000000".Substring(0, minimumOcrNumber - ocr.Length);
            }
            short maxLength = maximumOcrNumber;
            if (ocr.Length > maxLength) {
                ocr = ocr.Substring(0, maxLength);
            }
            // For lengths under 100 this is the last digit of the length: 7 stays "7" and 25 gives
            // "5".
            string lengthDigit = Convert.ToString(ocr.Length);
            if (lengthDigit.Length > 1) {
                lengthDigit = lengthDigit.Substring(1, 1);
            }
            // Two characters are dropped here and two added back, so the reference needs at least
            // two characters at this point. Example: customer "123" and bill "4567" in orders 1
            // and 2, with minimum 5 and maximum at least 7, give "1234567". That becomes "12345"
            // plus length digit "7", and GetLuhn adds "4" for "1234574". A non-digit part makes
            // GetLuhn return "E" as the last character.
            ocr = ocr.Substring(0, ocr.Length - 2);
            ocr = ocr + lengthDigit;
            return (ocr + GetLuhn(ocr));
        }

        /// <summary>
        /// Single quotes and '*' are always removed. With fileName set, ':', both slashes, '?',
        /// '"', '&lt;', '&gt;' and '|' go too, so a full path passed that way loses its separators.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName) {
            var flag = true;
            path = path.Replace(@"'", "");
            path = path.Replace(@"*", "");
            if (fileName == flag) {
                path = path.Replace(@":", "");
                path = path.Replace(@"\", "");
                path = path.Replace(@"/", "");
                path = path.Replace(@"/", "");
                path = path.Replace(@"?", "");
                path = path.Replace(@"""", "");
                path = path.Replace(@"<", "");
                path = path.Replace(@">", "");
                path = path.Replace(@"|", "");
            }
            return path;
        }

        /// <summary>
        /// Returns true when the directory exists. Otherwise, with createPath set, it asks the user
        /// whether to create the directory, in the language chosen by selectedLanguage, and returns
        /// true only if the user agrees and creation succeeds. A refusal returns false silently,
        /// and a failed creation shows an error first. Without createPath it shows an invalid-path
        /// message and returns false. Language codes other than the four tested get the last text
        /// in each chain.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath) {
            var flag = true;
            string strMessage;
            if (System.IO.Directory.Exists(path)) {
                return true;
            }
            if (createPath == flag) {
                if (selectedLanguage == "en") {
                    strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no") {
                    strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de") {
                    strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi") {
                    strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else {
                    strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                // This question box is owned by the form, while the error boxes below are shown
                // without an owner.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    return false;
                }
                try {
                    System.IO.Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception) {
                    if (selectedLanguage == "en") {
                        strMessage = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no") {
                        strMessage = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de") {
                        strMessage = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi") {
                        strMessage = "Hakemistoa ei voitu luoda.";
                    }
                    else {
                        strMessage = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            if (selectedLanguage == "en") {
                strMessage = "The path is invalid.";
            }
            else if (selectedLanguage == "no") {
                strMessage = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de") {
                strMessage = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi") {
                strMessage = "Hakemistoa ei voitu luoda.";
            }
            else {
                strMessage = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Creates the directory, along with any missing parent directories, without asking or
        /// reporting; returns false only when creation throws.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path) {
            if (System.IO.Directory.Exists(path)) {
                return true;
            }
            try {
                System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Sorts the combo box entries with the same insertion scheme as SortListView, using each
        /// entry's ToString text. Afterwards the list holds those texts as strings, not the
        /// original item objects.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending) {
            var flag = true;
            short itemCount = (short)comboBox.Items.Count;
            if (itemCount >= 1) {
                var tryDouble = true;
                var tryDate = true;
                string strEmpty = "%&";
                var sortedItems = new string[itemCount];
                int index = 0;
                if (0 < itemCount) {
                    do {
                        sortedItems[index] = strEmpty;
                        index++;
                    }
                    while (index < itemCount);
                }
                short doubleErrors = 0;
                short dateErrors = 0;
                int sourceIndex = 0;
                while (sourceIndex < itemCount) {
                    int targetIndex = 0;
                    while (targetIndex < itemCount) {
                        string value;
                        string compareValue;
                        string currentText;
                        if (ascending == flag) {
                            value = comboBox.Items[sourceIndex].ToString();
                            compareValue = sortedItems[targetIndex];
                        }
                        else {
                            compareValue = comboBox.Items[sourceIndex].ToString();
                            value = sortedItems[targetIndex];
                        }
                        currentText = sortedItems[targetIndex];
                        if (tryDouble == flag) {
                            try {
                                if (strDecimal == ".") {
                                    value = value.Replace(",", ".");
                                    compareValue = compareValue.Replace(",", ".");
                                }
                                if (strDecimal == ",") {
                                    value = value.Replace(".", ",");
                                    compareValue = compareValue.Replace(".", ",");
                                }
                                if (targetIndex == 0)
                                    Convert.ToDouble(ascending ? value : compareValue);
                            }
                            catch (Exception) {
                                doubleErrors = (short)(doubleErrors + 1);
                                tryDouble = doubleErrors <= 2 ? tryDouble : false;
                            }
                        }
                        // This date probe runs for every slot and checks value, which in
                        // descending order is the slot text. Ordering ignores it, because the
                        // three-argument CompareStrings passes false for dates.
                        if (tryDate == flag) {
                            try {
                                Convert.ToDateTime(value);
                            }
                            catch (Exception) {
                                dateErrors = (short)(dateErrors + 1);
                                tryDate = dateErrors <= 2 ? tryDate : false;
                            }
                        }
                        // Same insertion step as in SortListView, moving plain strings instead of
                        // cloning items; equal entries keep their order.
                        if ((CompareStrings(value, compareValue, tryDouble) < 0) && (currentText != strEmpty)) {
                            int shiftIndex = itemCount - 1;
                            if (shiftIndex > targetIndex) {
                                do {
                                    sortedItems[shiftIndex] = sortedItems[shiftIndex - 1];
                                    shiftIndex--;
                                }
                                while (shiftIndex > targetIndex);
                            }
                            sortedItems[targetIndex] = comboBox.Items[sourceIndex].ToString();
                            targetIndex = itemCount + 1;
                        }
                        else if (currentText == strEmpty) {
                            sortedItems[targetIndex] = comboBox.Items[sourceIndex].ToString();
                            targetIndex = itemCount + 1;
                        }
                        targetIndex++;
                    }
                    sourceIndex++;
                }
                comboBox.Items.Clear();
                int addIndex = 0;
                if (0 < itemCount) {
                    do {
                        comboBox.Items.Add(sortedItems[addIndex]);
                        addIndex++;
                    }
                    while (addIndex < itemCount);
                }
            }
        }

        /// <summary>
        /// Counts divider occurrences in the trimmed phrase plus one, the number of pieces they
        /// split it into. An empty phrase still gives 1, and since the phrase is read one character
        /// at a time, a divider longer than one character never matches.
        /// </summary>
        private int CountWords(string phrase, string divider) {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int count = 0;
            int index = 0;
            if (0 < length) {
                do {
                    if (phrase.Substring(index, 1) == divider) {
                        count++;
                    }
                    index++;
                }
                while (index < length);
            }
            return (count + 1);
        }

        /// <summary>
        /// Counts spaces plus one, but returns 0 for a blank phrase. Every space counts, so "a  b"
        /// with two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase) {
            phrase = phrase.Trim();
            if (phrase == "") {
                return 0;
            }
            int length = phrase.Length;
            int count = 0;
            int index = 0;
            if (0 < length) {
                do {
                    if (phrase.Substring(index, 1) == " ") {
                        count++;
                    }
                    index++;
                }
                while (index < length);
            }
            return (count + 1);
        }

        /// <summary>
        /// Splits on a single-character divider. Each word is trimmed.
        /// </summary>
        private string[] GetWords(string phrase, string divider) {
            // The array is sized by CountWords, which is at least 1, so an empty phrase returns
            // one empty word. Consecutive dividers give empty words. Example: "a; b" with ";"
            // stores "a" at the divider and the tail "b" after the loop, giving ["a", "b"], while
            // "a;;b" gives ["a", "", "b"].
            phrase = phrase.Trim();
            short wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0) {
                return new[] { "" };
            }
            var words = new string[wordCount];
            int index = 0;
            if (0 < words.Length) {
                do {
                    words[index] = "";
                    index++;
                }
                while (index < words.Length);
            }
            int length = -1;
            int start = 0;
            int wordIndex = 0;
            int position = 0;
            if (0 < phrase.Length) {
                do {
                    length++;
                    // length counts the characters since the last divider. It is reset to -1 so the
                    // increment brings it back to 0.
                    if (phrase.Substring(position, 1).Contains(divider)) {
                        if (length >= 0) {
                            words[wordIndex] = phrase.Substring(start, length);
                            words[wordIndex] = words[wordIndex].Trim();
                            wordIndex++;
                        }
                        if (wordIndex == CountWords(phrase, divider)) {
                            return words;
                        }
                        start = position + 1;
                        length = -1;
                    }
                    position++;
                }
                while (position < phrase.Length);
            }
            // After the loop, length is one less than the number of characters following the last
            // divider, hence length + 1.
            if (phrase.Length > 0) {
                words[wordIndex] = phrase.Substring(start, length + 1).Trim();
            }
            return words;
        }

        /// <summary>
        /// Splits on spaces and skips empty pieces from runs of spaces; a blank phrase gives an
        /// empty array. Scanning starts at position 1 with length 0, so the first character is
        /// already counted. After a space, length drops to -1 and the next character brings it back
        /// to 0. Example: "a  b" is sized 3 by CountWords, the second space finds length 0 and
        /// stores nothing, and the result is trimmed to ["a", "b"].
        /// </summary>
        private string[] GetWords(string phrase) {
            phrase = phrase.Trim();
            if (phrase == "") {
                return new string[0];
            }
            int length = 0;
            var words = new string[CountWords(phrase)];
            int start = 0;
            int wordIndex = 0;
            int position = 1;
            if (1 < phrase.Length) {
                do {
                    length++;
                    if (phrase.Substring(position, 1).Contains(" ")) {
                        if (length != 0) {
                            words[wordIndex] = phrase.Substring(start, length);
                            wordIndex++;
                        }
                        if (wordIndex == CountWords(phrase)) {
                            return words;
                        }
                        start = position + 1;
                        length = -1;
                    }
                    position++;
                }
                while (position < phrase.Length);
            }
            words[wordIndex] = phrase.Substring(start, length + 1);
            // Shrinks the array to the pieces actually stored, dropping slots left null by skipped
            // empty pieces.
            Array.Resize(ref words, wordIndex + 1);
            return words;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i) {
            if (i == 0) {
                return UserAccess.None;
            }
            if (i == 1) {
                return UserAccess.Limited;
            }
            if (i == 2) {
                return UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Number of ';'-separated pieces in the trimmed phrase: the separator count plus one, so
        /// an empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase) {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int count = 0;
            int index = 0;
            if (0 < length) {
                do {
                    if (phrase.Substring(index, 1) == ";") {
                        count++;
                    }
                    index++;
                }
                while (index < length);
            }
            return (count + 1);
        }

        /// <summary>
        /// Splits on ';' and trims every piece. An empty or blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase) {
            // Follows the same scan as the space splitter but keeps empty pieces, because length
            // is at least 0 whenever a separator is met. Example: "a;;b" gives ["a", "", "b"], and
            // "a;" gives ["a", ""].
            phrase = phrase.Trim();
            if (phrase.Trim() == "") {
                return new string[0];
            }
            int length = 0;
            var strArray = new string[CountServerStrings(phrase)];
            int start = 0;
            int index = 0;
            int position = 1;
            if (1 < phrase.Length) {
                do {
                    length++;
                    if (phrase.Substring(position, 1).Contains(";")) {
                        if (length >= 0) {
                            strArray[index] = phrase.Substring(start, length);
                            strArray[index] = strArray[index].Trim();
                            index++;
                        }
                        if (index == CountServerStrings(phrase)) {
                            return strArray;
                        }
                        start = position + 1;
                        length = -1;
                    }
                    position++;
                }
                while (position < phrase.Length);
            }
            // The last piece runs from start to the end of the phrase; length + 1 is its character
            // count.
            strArray[index] = phrase.Substring(start, length + 1).Trim();
            return strArray;
        }
    }
}
