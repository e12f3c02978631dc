/*
 * Collects helper routines for the NoteFollowUp form: file names and folders, Luhn check digits
 * and payment references, string splitting and wildcard matching, sorting of ListView and ComboBox
 * contents, and quick probes of binary settings files. CreateOCR builds a reference from the order
 * and length settings held on the form, and GetLuhn supplies its final digit in the form CheckLuhn
 * accepts. SortListView and SortComboBox share one insertion-sort scheme. It hands each pair of
 * values to CompareStrings after aligning the decimal separator to strDecimal and deciding from
 * the data whether numbers or dates are worth trying. Each splitter sizes its result array from
 * its matching counter. ValidPath talks to the user in the language held in selectedLanguage,
 * while CreatePath creates folders without any prompt.
 */
namespace Ekonomi {
    using System;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Drawing.Printing;
    using System.IO;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    public partial class NoteFollowUp : Form {
        /// <summary>
        /// Returns the name with the extension appended after a single dot, with any dots first
        /// stripped from extension. When removeOtherExtensions is set, everything from the first
        /// dot anywhere in the string is cut, so a dot in a folder name also truncates there.
        /// Example: "report.old.txt" with "pdf" gives "report.pdf" when set and
        /// "report.old.txt.pdf" when not. An empty file name gives "", and an empty extension
        /// returns the name untouched.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) {
            var flag = true;
            var chArray1 = new[] {
                '.'
            };
            if (string.IsNullOrEmpty(fileName)) {
                return "";
            }
            if (string.IsNullOrEmpty(extension)) {
                return fileName;
            }
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == flag) {
                fileName = fileName.Split(chArray1)[0];
            }
            return fileName + "." + extension;
        }
        /// <summary>
        /// Validates a number whose last digit is a Luhn check digit. Digits are weighted 1, 2, 1,
        /// 2… from the right, 9 is subtracted from any product above 9, and the sum must end in 0.
        /// Hyphens and spaces are ignored; any other non-digit makes Convert.ToInt16 throw, and the
        /// method returns false. An empty string sums to 0 and passes. Example: "18" gives 8*1 +
        /// 1*2 = 10, so the result is true.
        /// </summary>
        private bool CheckLuhn(string strValue) {
            var flag = true;
            short num = 1;
            short num2 = 0;
            short num3 = 0;
            num = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (var index = strValue.Length; index > 0; index--) {
                try {
                    num3 = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * num);
                } catch(Exception) {
                    var flag41 = false;
                    return flag41;
                }
                // Subtracting 9 from a product between 10 and 18 equals adding its two digits.
                if (num3 > 9) {
                    num2 = (short)((num2 + num3) - 9);
                } else {
                    num2 = (short)(num3 + num2);
                }
                num = (short)(num + 1);
                if (num == 3) {
                    num = 1;
                }
            }
            return Convert.ToString(num2).EndsWith("0") == flag;
        }
        /// <summary>
        /// Computes the digit to append to strValue so that CheckLuhn accepts the result. Weights
        /// start at 2 on the rightmost digit because that digit moves one place left once the check
        /// digit is added. The digit is 10 minus the last digit of the sum, with 10 mapped to 0.
        /// Returns "E" when any character other than a digit, hyphen or space is present. Example:
        /// "1" gives 1*2 = 2, so the digit is 8, and "18" passes CheckLuhn.
        /// </summary>
        private string GetLuhn(string strValue) {
            short num2 = 2;
            short num3 = 0;
            short num5 = 0;
            num2 = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (var index = strValue.Length; index > 0; index--) {
                try {
                    num5 = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * num2);
                } catch(Exception) {
                    var error1 = "E";
                    return error1;
                }
                if (num5 > 9) {
                    num3 = (short)((num3 + num5) - 9);
                } else {
                    num3 = (short)(num5 + num3);
                }
                num2 = (short)(num2 + 1);
                if (num2 == 3) {
                    num2 = 1;
                }
            }
            var s = Convert.ToString(num3);
            var str2 = s.Substring(s.Length - 1, 1);
            short num4 = (short)(10 - Convert.ToInt16(str2));
            if (num4 == 10) {
                num4 = 0;
            }
            return Convert.ToString(num4);
        }
        /// <summary>
        /// Stable insertion sort of all rows by the text in column indexColumn, built in a new
        /// array and then written back. Every cell of a placeholder row holds the marker "%&amp;",
        /// which lets empty slots be told apart from filled ones. For each source row, the inner
        /// loop walks the slots and stops either at the first filled slot the row should precede,
        /// shifting later slots right, or at the first empty slot. Equal rows keep their order
        /// because only a strictly smaller result inserts. An empty list is left untouched.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending) {
            var flag = true;
            var num = 0;
            var count = listView.Items.Count;
            if (count >= 1) {
                var num4 = (short)listView.Items[0].SubItems.Count;
                var flag3 = true;
                var flag4 = true;
                // Sorting is switched off so the control does not reorder rows while they are
                // added back.
                listView.Sorting = System.Windows.Forms.SortOrder.None;
                Cursor = Cursors.WaitCursor;
                var text1 = "%&";
                // A new ListViewItem already has one sub-item, so each placeholder ends up with
                // one more cell than the source rows; CloneListViewItem copies Count - 1 cells to
                // match.
                var itemArray = new ListViewItem[count];
                for (var i = 0; i < count; i = (i + 1)) {
                    itemArray[i] = new ListViewItem();
                    itemArray[i].Text = text1;
                    for (var j = (num4 - 1); j >= 0; j = (j - 1)) {
                        itemArray[i].SubItems.Add(text1);
                    }
                }
                var num6 = 0;
                var num7 = 0;
                for (var k = 0; k < count; k++) {
                    for (num = 0; num < count; num++) {
                        string otherString;
                        string str4;
                        // For descending order the operands are swapped, so the same "less than"
                        // test places a row before slots that hold smaller values.
                        if (ascending == flag) {
                            str4 = listView.Items[k].SubItems[indexColumn].Text;
                            otherString = itemArray[num].SubItems[indexColumn].Text;
                        } else {
                            otherString = listView.Items[k].SubItems[indexColumn].Text;
                            str4 = itemArray[num].SubItems[indexColumn].Text;
                        }
                        var str3 = itemArray[num].SubItems[indexColumn].Text;
                        // Numbers are tried first. Both strings get the separator held in
                        // strDecimal, and once per source row (at the first slot) the row's own
                        // value is parsed. After the third row whose value fails to parse, number
                        // comparison is dropped for the rest of the sort, so a few stray
                        // non-numeric cells do not switch a numeric column to text order.
                        if (flag3 == flag) {
                            try {
                                if (strDecimal == ".") {
                                    str4 = str4.Replace(",", ".");
                                    otherString = otherString.Replace(",", ".");
                                }
                                if (strDecimal == ",") {
                                    str4 = str4.Replace(".", ",");
                                    otherString = otherString.Replace(".", ",");
                                }
                                if (num == 0)
                                    Convert.ToDouble(ascending ? str4 : otherString);
                            } catch(Exception) {
                                num6++;
                                if (num6 > 2) {
                                    flag3 = false;
                                }
                            }
                        }
                        // Date detection works the same way with its own failure count, and it
                        // parses the strings after any separator change made above.
                        if (flag4 == flag && num == 0) {
                            try {
                                var time = Convert.ToDateTime(ascending ? str4 : otherString);
                            } catch(Exception) {
                                num7++;
                                if (num7 > 2) {
                                    flag4 = false;
                                }
                            }
                        }
                        // CompareStrings receives the current flags, so early rows may still be
                        // compared as numbers or dates before detection gives up. Setting num past
                        // count ends the inner loop once the row is placed.
                        if ((CompareStrings(str4, otherString, flag3, flag4) < 0) && (str3 != text1)) {
                            // Shifting from the end drops the last slot, which is still a
                            // placeholder because only k rows have been placed so far.
                            for (var m = count - 1; m > num; m--) {
                                CloneListViewItem(itemArray[m], itemArray[m - 1]);
                            }
                            CloneListViewItem(itemArray[num], listView.Items[k]);
                            num = (count + 1);
                        } else if (str3 == text1) {
                            CloneListViewItem(itemArray[num], listView.Items[k]);
                            num = (count + 1);
                        }
                    }
                }
                listView.Items.Clear();
                for (var n = 0; n < count; n++) {
                    listView.Items.Add(itemArray[n]);
                }
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies the text of item2 into item1 cell by cell and leaves item1's last sub-item as it
        /// was. Any exception, such as item2 having fewer cells, is swallowed, so the copy can stop
        /// part way through.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2) {
            try {
                item1.Text = item2.Text;
                for (var i = 0; i < (item1.SubItems.Count - 1); i++) {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            } catch(Exception) {
            }
        }
        /// <summary>
        /// Numbers are compared first. If a number parse fails, dates are tried next when tryDate
        /// is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate) {
            var flag = true;
            // Both strings must parse. If either fails, the exception is swallowed and the next
            // kind of comparison is tried. Example: "10" against "9" gives 1 as numbers but a
            // negative value as text.
            if (tryDouble == flag) {
                try {
                    var num = Convert.ToDouble(string1);
                    var num2 = Convert.ToDouble(string2);
                    if (num < num2) {
                        return -1;
                    }
                    if (num > num2) {
                        return 1;
                    }
                    return 0;
                } catch(Exception) {
                }
            }
            if (tryDate == flag) {
                try {
                    var time = Convert.ToDateTime(string1);
                    var time2 = Convert.ToDateTime(string2);
                    if (time < time2) {
                        return -1;
                    }
                    if (time > time2) {
                        return 1;
                    }
                    return 0;
                } catch(Exception) {
                }
            }
            // string.Compare uses the current culture and may return any negative or positive
            // value, not only -1 or 1; callers here only test whether the result is below zero.
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// The same comparison with date parsing turned off, as used by SortComboBox.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble) => 
            this.CompareStrings(string1, string2, tryDouble, false);

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings; patterns
        /// are separated by ';' or '|' and trimmed. "%" alone matches anything, "x" must equal
        /// strCheck, "x%" must start it, "%x" must end it and "%x%" must occur inside it, all
        /// case-sensitive. A % only in the middle never matches. Blank input on either side gives
        /// false. Example: "Invoice 12" against "Inv%; %99" matches through "Inv%".
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings) {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim())) {
                strCheck = strCheck.Trim();
                var count = 1;
                // The last character is not counted, so a trailing separator adds no extra slot;
                // "a;b;" gives 2 slots.
                for (var i = 0; i < strSubStrings.Length - 1; i++) {
                    if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|")) {
                        count++;
                    }
                }
                var strArray2 = new string[count];
                for (var k = 0; k < strArray2.Length; k++) {
                    strArray2[k] = "";
                }
                short index = 0;
                short start = 0;
                // Appending ";;" makes sure the final pattern is followed by a separator so the
                // split loop stores it; the loop stops once every slot is filled.
                strSubStrings = strSubStrings + ";;";
                for (var i = 0; i < strSubStrings.Length - 1; i++) {
                    if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|")) {
                        strArray2[index] = strSubStrings.Substring(start, i - start).Trim();
                        start = (short)(i + 1);
                        index = (short)(index + 1);
                        if (index == strArray2.Length) {
                            break;
                        }
                    }
                }
                for (var j = 0; j < strArray2.Length; j++) {
                    if (strArray2[j] == "%") {
                        return true;
                    }
                    // A pattern that is empty once its % signs are removed, or whose literal part
                    // is longer than strCheck, is skipped.
                    if ((strArray2[j].Replace("%", "").Length > 0) && (strArray2[j].Replace("%", "").Length <= strCheck.Length)) {
                        if (!strArray2[j].Contains("%") && (strArray2[j] == strCheck)) {
                            return true;
                        }
                        if ((strArray2[j].Substring(strArray2[j].Length - 1, 1) == "%") && (strArray2[j].Substring(0, 1) == "%")) {
                            strArray2[j] = strArray2[j].Substring(1, strArray2[j].Length - 2);
                            if (strCheck.Contains(strArray2[j]) || (strCheck == strArray2[j])) {
                                return true;
                            }
                        } else if (strArray2[j].Substring(strArray2[j].Length - 1, 1) == "%") {
                            strArray2[j] = strArray2[j].Substring(0, strArray2[j].Length - 1);
                            if (strArray2[j].Length <= strCheck.Length) {
                                var str2 = strArray2[j];
                                if (strCheck.Substring(0, str2.Length) == str2) {
                                    return true;
                                }
                            }
                        } else if (strArray2[j].Substring(0, 1) == "%") {
                            strArray2[j] = strArray2[j].Substring(1, strArray2[j].Length - 1);
                            if (strArray2[j].Length <= strCheck.Length) {
                                var str = strArray2[j];
                                if (strCheck.Substring(strCheck.Length - str.Length, str.Length) == str) {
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
        /// Builds a payment reference from the customer, bill and organisation numbers, placed at
        /// the positions 1 to 3 set by the three order fields. A field whose order is not 1, 2 or 3
        /// is left out. Fields that share a position follow customer, bill, organisation order.
        /// When ocrUse is off, the method returns "0" instead.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber) {
            if (!this.ocrUse) {
                return "0";
            }
            var text = "";
            if (this.ocrCustomerNumberOrder == 1) {
                text = text + customerNumber;
            }
            if (this.ocrBillNumberOrder == 1) {
                text = text + billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 1) {
                text = text + organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 2) {
                text = text + customerNumber;
            }
            if (this.ocrBillNumberOrder == 2) {
                text = text + billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 2) {
                text = text + organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 3) {
                text = text + customerNumber;
            }
            if (this.ocrBillNumberOrder == 3) {
                text = text + billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 3) {
                text = text + organisationNumber;
            }
            short minimumOcrNumber;
            // A short reference is padded first from the start of fillOcrNumber and then with
            // zeros, which covers a shortfall of up to 40 characters. A long reference is then cut
            // to maximumOcrNumber.
            if (text.Length < this.minimumOcrNumber) {
                minimumOcrNumber = (short)(this.minimumOcrNumber - text.Length);
                if (minimumOcrNumber > this.fillOcrNumber.Length) {
                    minimumOcrNumber = (short)this.fillOcrNumber.Length;
                }
                text = text + this.fillOcrNumber.Substring(0, minimumOcrNumber);
            }
            if (text.Length < this.minimumOcrNumber) {
                var fillOcrNumber = "0000000000000000000000000000000000000000";
                text = text + fillOcrNumber.Substring(0, this.minimumOcrNumber - text.Length);
            }
            minimumOcrNumber = this.maximumOcrNumber;
            if (text.Length > minimumOcrNumber) {
                text = text.Substring(0, minimumOcrNumber);
            }
            // The last two characters are replaced by a length digit and a Luhn digit, so the
            // reference keeps its length and the length digit describes the whole reference. For
            // lengths 10 to 99, the second character of the count is its last digit. The text must
            // hold at least two characters here or Substring throws, and any non-digit makes
            // GetLuhn append "E". Example: customer "123" then bill "4567" with minimum 6 gives
            // "1234567", length 7, so "12345" + "7" + Luhn digit "4" = "1234574".
            var str3 = Convert.ToString(text.Length);
            if (str3.Length > 1) {
                str3 = str3.Substring(1, 1);
            }
            text = text.Substring(0, text.Length - 2);
            text = text + str3;
            return (text + this.GetLuhn(text));
        }
        /// <summary>
        /// Always strips single quotes and asterisks. When fileName is set, it also strips colons,
        /// both slashes, ?, ", &lt;, &gt; and |, so the result can serve as one file name.
        /// Characters are removed rather than replaced, so "a/b" becomes "ab".
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName) {
            var flag = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == flag) {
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
        /// Returns true at once for an existing folder. Otherwise, with createPath off, it reports
        /// the path as invalid and returns false. With createPath on, it asks whether to create the
        /// folder and returns true only if the user answers Yes and Directory.CreateDirectory
        /// succeeds. Message texts are chosen by selectedLanguage, and the last branch of each
        /// chain is used for any other value.
        /// </summary>
        private bool ValidPath(string path, bool createPath) {
            var flag = true;
            if (Directory.Exists(path)) {
                return true;
            }
            if (createPath != flag) {
                string text2;
                if (this.selectedLanguage == "en") {
                    text2 = "The path is invalid.";
                } else if (this.selectedLanguage == "no") {
                    text2 = "Filbanen er ugyldig.";
                } else if (this.selectedLanguage == "de") {
                    text2 = "Filstien er ugyldig.";
                } else if (this.selectedLanguage == "fi") {
                    text2 = "Hakemistoa ei voitu luoda.";
                } else {
                    text2 = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(text2, this.GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            string text;
            if (this.selectedLanguage == "en") {
                text = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
            } else if (this.selectedLanguage == "no") {
                text = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
            } else if (this.selectedLanguage == "de") {
                text = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
            } else if (this.selectedLanguage == "fi") {
                text = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
            } else {
                text = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
            }
            if (MessageBox.Show(this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
                return false;
            }
            try {
                Directory.CreateDirectory(path);
                return true;
            } catch(Exception) {
                string text3;
                if (this.selectedLanguage == "en") {
                    text3 = "Could not create directory.";
                } else if (this.selectedLanguage == "no") {
                    text3 = "Kunne ikke opprette mappen.";
                } else if (this.selectedLanguage == "de") {
                    text3 = "Kunne ikke oprette mappe.";
                } else if (this.selectedLanguage == "fi") {
                    text3 = "Hakemistoa ei voitu luoda.";
                } else {
                    text3 = "Kunde inte skapa katalogen.";
                }
                MessageBox.Show(text3, this.GetMessageTitle(text3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }
        /// <summary>
        /// Works like ValidPath but shows no prompt or message; any exception from CreateDirectory
        /// gives false.
        /// </summary>
        private bool CreatePath(string path) {
            if (Directory.Exists(path)) {
                return true;
            }
            try {
                Directory.CreateDirectory(path);
                return true;
            } catch(Exception) {
                return false;
            }
        }
        /// <summary>
        /// Applies the same stable insertion sort as SortListView to the combo box texts, with
        /// number detection but no date detection. Items are rebuilt from ToString(), so after
        /// sorting the list holds only strings, whatever type the items had before. An empty box is
        /// left untouched.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending) {
            var flag = true;
            var tryDouble = true;
            string item;
            var num = 0;
            var count = comboBox.Items.Count;
            if (count >= 1) {
                var items = new string[count];
                var text1 = "%&";
                for (var num3 = 0; num3 < count; num3++) {
                    items[num3] = text1;
                }
                var num5 = 0;
                var num7 = 0;
                while (num7 < count) {
                    for (num = 0; num < count; num++) {
                        string str3;
                        if (ascending == flag) {
                            item = comboBox.Items[num7].ToString();
                            str3 = items[num];
                        } else {
                            str3 = comboBox.Items[num7].ToString();
                            item = items[num];
                        }
                        var str2 = items[num];
                        // As in SortListView, number comparison stops after the third item whose
                        // text fails to parse.
                        if (tryDouble == flag) {
                            try {
                                if (this.strDecimal == ".") {
                                    item = item.Replace(",", ".");
                                    str3 = str3.Replace(",", ".");
                                }
                                if (this.strDecimal == ",") {
                                    item = item.Replace(".", ",");
                                    str3 = str3.Replace(".", ",");
                                }
                                if (num == 0)
                                    Convert.ToDouble(ascending ? item : str3);
                            } catch(Exception) {
                                num5++;
                                if (num5 > 2) {
                                    tryDouble = false;
                                }
                            }
                        }
                        if ((this.CompareStrings(item, str3, tryDouble) < 0) && (str2 != text1)) {
                            for (var j = count - 1; j > num; j--) {
                                items[j] = items[j - 1];
                            }
                            items[num] = comboBox.Items[num7].ToString();
                            num = (count + 1);
                        } else if (str2 == text1) {
                            items[num] = comboBox.Items[num7].ToString();
                            num = (count + 1);
                        }
                    }
                    num7 = (num7 + 1);
                }
                comboBox.Items.Clear();
                for (var i = 0; i < count; i++) {
                    comboBox.Items.Add(items[i]);
                }
            }
        }
        /// <summary>
        /// Returns one more than the number of matches of divider in the trimmed phrase, so an
        /// empty phrase gives 1 and "a,,b" gives 3. Only a one-character divider can match, because
        /// each step compares a one-character substring.
        /// </summary>
        private int CountWords(string phrase, string divider) {
            phrase = phrase.Trim();
            var length = phrase.Length;
            short num2 = 0;
            for (var i = 0; i < length; i = (i + 1)) {
                if (phrase.Substring(i, 1) == divider) {
                    num2 = (short)(num2 + 1);
                }
            }
            return (num2 + 1);
        }
        /// <summary>
        /// Counts words by spaces after trimming: 0 for an empty phrase, otherwise spaces plus one,
        /// so each extra space between words adds one ("a  b" gives 3).
        /// </summary>
        private int CountWords(string phrase) {
            phrase = phrase.Trim();
            if (phrase == "") {
                return 0;
            }
            var length = phrase.Length;
            short num2 = 0;
            for (var i = 0; i < length; i = (i + 1)) {
                if (phrase.Substring(i, 1) == " ") {
                    num2 = (short)(num2 + 1);
                }
            }
            return (num2 + 1);
        }
        /// <summary>
        /// Splits the trimmed phrase on divider into CountWords pieces, each trimmed. An
        /// empty phrase yields one empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider) {
            phrase = phrase.Trim();
            var length = this.CountWords(phrase, divider);
            if (length == 0) {
                var error1 = new[] {
                    ""
                };
                return error1;
            }
            var strArray2 = new string[length];
            for (var i = 0; i < strArray2.Length; i++) {
                strArray2[i] = "";
            }
            short num4 = -1;
            short num5 = 0;
            short index = 0;
            // num4 counts the characters since the last divider and num5 marks where the current
            // piece starts; each divider stores the piece in front of it.
            for (var j = 0; j < phrase.Length; j++) {
                num4 = (short)(num4 + 1);
                if (!phrase.Substring(j, 1).Contains(divider)) {
                    continue;
                }
                if (num4 >= 0) {
                    strArray2[index] = phrase.Substring(num5, num4);
                    strArray2[index] = strArray2[index].Trim();
                    index = (short)(index + 1);
                }
                if (index == this.CountWords(phrase, divider)) {
                    return strArray2;
                }
                num5 = (short)(j + 1);
                num4 = -1;
            }
            // The text after the last divider becomes the final piece, so a trailing divider
            // yields a final empty string. Example: "a, b ,c" with "," gives "a", "b" and "c".
            if (phrase.Length > 0) {
                strArray2[index] = phrase.Substring(num5, num4 + 1).Trim();
            }
            return strArray2;
        }
        /// <summary>
        /// Splits the trimmed phrase on spaces. Runs of spaces produce no empty words because a
        /// piece of length zero is not stored. The array is sized by CountWords, which counts every
        /// space, and Array.Resize then cuts it to the words found. Example: "a  b" is sized 3 and
        /// returned as "a", "b".
        /// </summary>
        private string[] GetWords(string phrase) {
            phrase = phrase.Trim();
            if (phrase == "") {
                return new string[0];
            }
            var strArray2 = new string[this.CountWords(phrase)];
            var num4 = 0;
            var num5 = 0;
            var index = 0;
            // Scanning starts at index 1 because a trimmed phrase cannot begin with a space, so
            // num4 starts at 0 and equals the current word's length when a space is reached.
            for (var j = 1; j < phrase.Length; j++) {
                num4 = num4 + 1;
                if (!phrase.Substring(j, 1).Contains(" ")) {
                    continue;
                }
                if (num4 != 0) {
                    strArray2[index] = phrase.Substring(num5, num4);
                    index = index + 1;
                }
                if (index == this.CountWords(phrase)) {
                    return strArray2;
                }
                num5 = j + 1;
                num4 = -1;
            }
            strArray2[index] = phrase.Substring(num5, num4 + 1);
            Array.Resize(ref strArray2, index + 1);
            return strArray2;
        }
        /// <summary>
        /// Reports whether fileName opens and its first BinaryReader string (length-prefixed)
        /// equals "Users"; any failure to open or read gives false. The Close in the catch has its
        /// own try because input is still null when opening failed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName) {
            FileStream input = null;
            try {
                input = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(input).ReadString() != "Users") {
                    input.Close();
                    return false;
                }
                input.Close();
            } catch(Exception) {
                try {
                    input.Close();
                } catch(Exception) {
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// The same probe as LoadUsersTest, but only the first eight characters must read
        /// "Settings"; a shorter first string throws in Substring and gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName) {
            FileStream input = null;
            try {
                input = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(input).ReadString().Substring(0, 8) != "Settings") {
                    input.Close();
                    return false;
                }
                input.Close();
            } catch(Exception) {
                try {
                    input.Close();
                } catch(Exception) {
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true without reading anything.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings() {
            return true;
        }
        /// <summary>
        /// Overwrites Ekonomi.bin in mainDirectory, which is joined by plain concatenation and
        /// therefore needs its own trailing separator. It writes two BinaryWriter strings:
        /// useAdvancedFileSettings as "True" or "False", then fileNameFileSettings. Errors from
        /// opening the file are not caught here, while errors during writing return false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings() {
            var writer = new BinaryWriter(new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create));
            try {
                var useAdvancedFileSettings = this.useAdvancedFileSettings;
                var str3 = useAdvancedFileSettings.ToString();
                writer.Write(str3);
                writer.Write(this.fileNameFileSettings);
            } catch(Exception) {
                return false;
            }
            writer.Close();
            return true;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private NoteFollowUp.UserAccess ConvertToUserAccess(short i) {
            if (i == 0) {
                return NoteFollowUp.UserAccess.None;
            }
            if (i == 1) {
                return NoteFollowUp.UserAccess.Limited;
            }
            if (i == 2) {
                return NoteFollowUp.UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return NoteFollowUp.UserAccess.None;
        }

        /// <summary>
        /// Counts the ';'-separated entries in the trimmed phrase as semicolons plus one, so an
        /// empty phrase still gives 1.
        /// </summary>
        private int CountServerStrings(string phrase) {
            phrase = phrase.Trim();
            var length = phrase.Length;
            short num2 = 0;
            for (var i = 0; i < length; i = (i + 1)) {
                if (phrase.Substring(i, 1) == ";") {
                    num2 = (short)(num2 + 1);
                }
            }
            return (num2 + 1);
        }

        /// <summary>
        /// Splits on ';' and trims each entry. An empty or blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase) {
            // The array has one slot per semicolon plus one, and a trailing ';' leaves an empty
            // last entry. Position 0 is never tested as a separator, so a leading ';' stays part
            // of the first entry. Example: "srv1; srv2;" gives "srv1", "srv2" and "".
            phrase = phrase.Trim();
            if (phrase.Trim() == "") {
                var error1 = new string[0];
                return error1;
            }
            var strArray = new string[this.CountServerStrings(phrase) - 1 + 1];
            short count = 0;
            short num2 = 0;
            short index = 0;
            for (var i = 1; i < phrase.Length; i = (i + 1)) {
                count = (short)(count + 1);
                if (!phrase.Substring(i, 1).Contains(";")) {
                    continue;
                }
                if (count >= 0) {
                    strArray[index] = phrase.Substring(num2, count);
                    strArray[index] = strArray[index].Trim();
                    index = (short)(index + 1);
                }
                if (index == this.CountServerStrings(phrase)) {
                    return strArray;
                }
                num2 = (short)(i + 1);
                count = -1;
            }
            strArray[index] = phrase.Substring(num2, count + 1).Trim();
            return strArray;
        }
    }
}
