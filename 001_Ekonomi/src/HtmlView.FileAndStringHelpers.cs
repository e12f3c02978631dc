/*
 * Helpers for the HtmlView form: probes that check the first BinaryWriter string of a file,
 * writing Ekonomi.bin, file name and directory checks, a mod-10 check digit used by CreateOCR to
 * build a payment reference, insertion sorts for ListView and ComboBox contents, pattern matching
 * against a ';' or '|' list, and splitting text into words or server strings. The two sorts share
 * one scheme: a slot array of placeholders is filled row by row, with each row placed before the
 * first filled slot it compares lower than. CompareStrings decides that order, trying numbers,
 * then dates, then text. The methods read form state they do not set here, such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr fields.
 */
namespace Ekonomi {
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Web.UI;

    public partial class HtmlView : System.Windows.Forms.Form {
        /// <summary>
        /// True only if the file opens and its first length-prefixed string, in the form
        /// BinaryWriter writes, is "Users". A locked file also gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName) {
            // fStream stays null until the constructor succeeds; if opening fails, the Close in
            // the catch throws NullReferenceException, which the inner catch swallows, so the
            // result is still false.
            FileStream fStream = null;
            try {
                fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader bReader = new BinaryReader(fStream);

                // ReadString first reads a 7-bit encoded length and then that many UTF-8 bytes; an
                // empty or too short file throws EndOfStreamException, which the catch turns into
                // false.
                if (bReader.ReadString() != "Users") {
                    fStream.Close();
                    return false;
                }
                fStream.Close();
            }
            catch (Exception ex) {
                try {
                    fStream.Close();
                }
                catch (Exception ex2) {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same probe as LoadUsersTest, but it only needs the first string to start with
        /// "Settings", so "Settings" followed by more text also passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName) {
            FileStream fStream = null;

            try {
                fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader bReader = new BinaryReader(fStream);
                // Substring(0, 8) throws on a first string shorter than eight characters; the
                // catch below turns that into false.
                if (bReader.ReadString().Substring(0, 8) != "Settings") {
                    fStream.Close();
                    return false;
                }
                fStream.Close();
            }
            catch (Exception ex) {
                try {
                    fStream.Close();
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

        private bool SaveFileSettings() {
            // FileMode.Create empties an existing file. mainDirectory is joined by plain
            // concatenation, so it must already end with a directory separator.
            FileStream fStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter bWriter = new BinaryWriter(fStream);

            try {
                // The write order is the file layout: entry 0 is the flag as the text "True" or
                // "False", and entry 1 is the file name, each as a length-prefixed string. A
                // reader must read them in this order.
                bWriter.Write(useAdvancedFileSettings.ToString()); //0
                bWriter.Write(fileNameFileSettings); //1
            } catch (Exception e) {
                return false;
            }

            // Closing the stream flushes the buffered bytes to disk and releases the file.
            fStream.Close();
            return true;
        }

        /// <summary>
        /// Example: ("report.tar.gz", ".pdf", true) strips the dots from the extension, cuts the
        /// name at the first dot to "report" and returns "report.pdf"; with false it returns
        /// "report.tar.gz.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) {
            int i;

            // A null or empty name gives "" rather than a bare extension.
            if (string.IsNullOrEmpty(fileName))
                return "";

            // Without an extension the name comes back unchanged, even when removeOtherExtensions
            // is set.
            if (string.IsNullOrEmpty(extension))
                return fileName;

            // remove all dots
            extension = extension.Replace(".", "");

            // The cut is made at the first dot anywhere in the string, not only in the last path
            // segment.
            if (removeOtherExtensions == true) {
                for (i = 0; i < fileName.Length; i++) {
                    if (fileName.Substring(i, 1) == ".") {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// Luhn check. Digits are read from the right with weights 1, 2, 1, 2; a product above 9
        /// counts as its digit sum (product minus 9). Example "79927398713": 3+2+7+7+9+6+7+4+9+9+7
        /// = 70, which ends in 0, so true.
        /// </summary>
        private bool CheckLuhn(string strValue) {
            short finalValue = 0;
            int i;
            short weight = 1;
            short temp = 0;

            // Dashes and spaces are removed so grouped numbers such as "1234-5678" can be checked.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int len = strValue.Length;

            // An empty string never enters the loop, so the sum stays 0 and the result is true.
            for (i = len; i > 0; i--) {
                try {
                    // Any character that is not a digit makes Convert.ToInt16 throw, and the check
                    // fails.
                    temp = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                } catch (Exception ex) {
                    return false;
                }

                if (temp > 9)
                    finalValue += (short)(temp - 9);
                else
                    finalValue += (short)(temp);

                weight++;
                if (weight == 3)
                    weight = 1;
            }

            return Convert.ToString(finalValue).EndsWith("0");
        }

        /// <summary>
        /// Computes the digit to append so that CheckLuhn accepts the result. Weights start at 2
        /// because the current rightmost digit moves to a doubled position once the check digit is
        /// added. Example "7992739871": the sum is 67, the last digit is 7, and 10 - 7 gives "3".
        /// </summary>
        private string GetLuhn(string strValue) {
            short finalValue = 0;
            int i;
            short weight = 2;
            short temp = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int len = strValue.Length;

            for (i = len; i > 0; i--) {
                try {
                    temp = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                } catch (Exception ex) {
                    // "E" marks input containing a non-digit. CreateOCR appends whatever is
                    // returned here.
                    return "E";
                }

                if (temp > 9)
                    finalValue += (short)(temp - 9);
                else
                    finalValue += (short)(temp);

                weight++;
                if (weight == 3)
                    weight = 1;
            }

            // Only the last decimal digit of the sum matters, because it gives the sum mod 10 for
            // non-negative totals.
            string txt = Convert.ToString(finalValue);
            string chr = txt.Substring(txt.Length - 1, 1);
            short output = (short)(10 - Convert.ToInt16(chr));

            // A sum that already ends in 0 gives 10 - 0 = 10, which must become the check digit 0.
            if (output == 10)
                output = 0;

            return Convert.ToString(output);
        }

        /// <summary>
        /// Insertion sort over the slot array newItems. Each source row i scans the slots from the
        /// front. It goes in before the first filled slot it compares lower than, after shifting
        /// the later slots right, or else into the first free slot. Rows with equal keys keep their
        /// original order. Descending order swaps the compared operands.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending) {
            int i;

            int itemCount = listView.Items.Count;

            if (itemCount < 1)
                return;

            string itemValue;
            int j, k, ll;
            string value;
            bool tryDouble = true;
            bool tryDate = true;
            int count1;
            int count2;
            uint uintLoopCount;
            string str1;
            string str2;
            int intLoopCount;
            // The sub-item count comes from the first row, and indexColumn must be a valid
            // sub-item index for every row.
            short subItemCount = (short)listView.Items[0].SubItems.Count;

            tryDouble = true;
            tryDate = true;

            // Sorting is switched off so the control does not reorder the rows added back at the
            // end.
            listView.Sorting = SortOrder.None;

            Cursor = Cursors.WaitCursor;

            // This marker text fills every slot not yet holding a row.
            value = "%&";

            ListViewItem[] newItems = new ListViewItem[itemCount];

            // A new ListViewItem already has one sub-item holding its Text, so each slot ends up
            // with one sub-item more than the source rows. CloneListViewItem's Count - 1 limit
            // then copies exactly the source row's count.
            for (j = 0; j < itemCount; j++) {
                newItems[j] = new ListViewItem();
                newItems[j].Text = value;
                intLoopCount = subItemCount;

                if (0 < intLoopCount) {
                    uintLoopCount = (uint)intLoopCount;
                    do {
                        newItems[j].SubItems.Add(value);

                        uintLoopCount--;
                    } while (uintLoopCount > 0);
                }
            }

            // count1 counts rows whose value does not parse as a number, and count2 counts rows
            // whose value does not parse as a date.
            count1 = 0;
            count2 = 0;

            for (i = 0; i < itemCount; i++) {
                for (j = 0; j < itemCount; j++) {
                    if (ascending == true) {
                        // Ascending compares row against slot, and descending compares slot
                        // against row. In both cases a result below 0 puts the row before that
                        // slot.
                        itemValue = listView.Items[i].SubItems[indexColumn].Text;
                        str2 = newItems[j].SubItems[indexColumn].Text;
                    } else {
                        str2 = listView.Items[i].SubItems[indexColumn].Text;
                        itemValue = newItems[j].SubItems[indexColumn].Text;
                    }

                    // The slot's raw text is kept so the free-slot test still works after the
                    // separator replacement below changes the compared values.
                    str1 = newItems[j].SubItems[indexColumn].Text;

                    // Failures are counted once per row, at its first comparison; after three
                    // numeric comparison is off for the rest of the sort. The
                    // normalised values are also what gets compared.
                    if (tryDouble == true) {
                        try {
                            // Both separators become strDecimal before parsing. For example, with
                            // "," as strDecimal, "1.5" becomes "1,5".
                            if (strDecimal == ".") {
                                itemValue = itemValue.Replace(",", ".");
                                str2 = str2.Replace(",", ".");
                            }

                            if (strDecimal == ",") {
                                itemValue = itemValue.Replace(".", ",");
                                str2 = str2.Replace(".", ",");
                            }

                            // At j == 0, both branches pick the row's own value, so each row is
                            // probed once.
                            if (j == 0)
                                Convert.ToDouble(ascending ? itemValue : str2);
                        } catch (Exception ex) {
                            count1++;
                            if (count1 == 3)
                                tryDouble = false;
                        }
                    }

                    // Same three-strikes rule for dates, probed on the row's value at its first
                    // comparison.
                    if (tryDate == true && j == 0) {
                        try {
                            DateTime dateTest = Convert.ToDateTime(ascending ? itemValue : str2);
                        }
                        catch (Exception ex) {
                            count2++;
                            if (count2 == 3)
                                tryDate = false;
                        }
                    }

					// Example: ascending over "10" and "9" compares them as numbers, so "9" is put
					// ahead of "10", where a text comparison would order "10" first.
					if ((CompareStrings(itemValue, str2, tryDouble, tryDate) < 0) && (str1 != value)) {
                        // Shifting from the end drops only the last slot. Before row i is placed
                        // only i slots are filled, so the dropped slot is always still free.
                        for (ll = (itemCount - 1); ll > j; ll--)
                            CloneListViewItem(newItems[ll], newItems[(ll - 1)]);

                        CloneListViewItem(newItems[j], listView.Items[i]);

                        // Setting j past the end leaves the inner loop once the row is placed.
                        j = (itemCount + 1);
                    }
                    else if (str1 == value) { // set next blank item
                        CloneListViewItem(newItems[j], listView.Items[i]);

                        j = (itemCount + 1);
                    }
                }
            }

            // The rows shown afterwards are the new items, which carry only the texts
            // CloneListViewItem copied.
            listView.Items.Clear();

            for (k = 0; k < itemCount; k++)
                listView.Items.Add(newItems[k]);

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// item1 gets the Text and then the first Count - 1 sub-item texts of item2. If item2 has
        /// fewer sub-items, the exception stops the copy there, and the rest of item1 keeps its old
        /// texts.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2) {
            int i;

            try {
                item1.Text = item2.Text;
                for (i = 0; i < (item1.SubItems.Count - 1); i++)
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
            }
            catch (Exception ex) {
            }
        }

        /// <summary>
        /// If a number parse fails, dates are tried next when tryDate is set, then text. Text
        /// comparison follows the current culture.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate) {
            // Both strings must parse under the current culture. If either fails, the method falls
            // through to the date test and then to text.
            if (tryDouble == true) {
                try {
                    double number1 = Convert.ToDouble(string1);
                    double number2 = Convert.ToDouble(string2);

                    if (number1 < number2)
                        return -1;
                    else if (number1 > number2)
                        return 1;
                    else
                        return 0;
                } catch (Exception ex) {
                }
            }

            if (tryDate == true) {
                try {
                    DateTime dt1 = Convert.ToDateTime(string1);
                    DateTime dt2 = Convert.ToDateTime(string2);

                    if (dt1 < dt2)
                        return -1;
                    else if (dt1 > dt2)
                        return 1;
                    else
                        return 0;
                } catch (Exception ex) {
                }
            }

            // Callers only test whether the result is below 0.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Compares as numbers and then as text; dates are not tried.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble) {
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Returns true when strCheck matches any pattern in a list split by ';' or '|'. "%" alone
        /// matches everything, and "abc" must match exactly. "%abc%" matches when the text contains
        /// "abc", "abc%" when it starts with it, and "%abc" when it ends with it. Matching is
        /// case-sensitive.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings) {
            int i;
            short subStrCount;
            short temp;
            string[] arrSubStrings;

            // Blank patterns or blank text give false before any parsing.
            if (strSubStrings.Trim() == "")
                return false;

            if (strCheck.Trim() == "")
                return false;

            strCheck = strCheck.Trim();

            subStrCount = 1;
            // The last character is not counted, so a trailing separator in "a;b;" does not create
            // an empty third slot: it gives two slots.
            for (i = 0; i < (strSubStrings.Length - 1); i++) {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    subStrCount++;
            }

            arrSubStrings = new string[subStrCount];

            for (i = 0; i < arrSubStrings.Length; i++)
                arrSubStrings[i] = "";

            temp = 0;
            short start = 0;

            // Two extra separators make sure the last pattern is closed. Example: "a;b" becomes
            // "a;b;;", which fills "a" and "b" and then stops at the slot count.
            strSubStrings = strSubStrings + ";" + ";";

            for (i = 0; i < (strSubStrings.Length - 1); i++) {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|") {
                    arrSubStrings[temp] = strSubStrings.Substring(start, (i - start)).Trim();
                    start = (short)(i + 1);
                    temp++;

                    if (temp == arrSubStrings.Length)
                        break;
                }
            }

            int x;
            for (x = 0; x < arrSubStrings.Length; x++) { // check all substrings
                if (arrSubStrings[x] == "%") // all
                    return true;

                // The pattern's text without '%' must be non-empty and no longer than strCheck. So
                // "%%" never matches, and a pattern longer than the text is skipped.
                if ((arrSubStrings[x].Replace("%", "")).Length > 0 && (arrSubStrings[x].Replace("%", "")).Length <= strCheck.Length) { // %smth or past%smth% or smth or smth%
                    if (!arrSubStrings[x].Contains("%")) { // smth1
                        if (arrSubStrings[x] == strCheck) // check by the substring is in the filename
                            return true;
                    } else if (arrSubStrings[x].Substring(arrSubStrings[x].Length - 1, 1) == "%" && arrSubStrings[x].Substring(0, 1) == "%") { // %smth%
                        // The surrounding '%' are cut off, so "%ab%" tests whether "ab" occurs
                        // anywhere in the text.
                        arrSubStrings[x] = arrSubStrings[x].Substring(1, (arrSubStrings[x].Length - 2));
                        if (strCheck.Contains(arrSubStrings[x]) || strCheck == arrSubStrings[x]) // check by the substring is in the filename
                            return true;
                    } else if (arrSubStrings[x].Substring(arrSubStrings[x].Length - 1, 1) == "%") { // past%
                        // "ab%" becomes a prefix test on "ab".
                        arrSubStrings[x] = arrSubStrings[x].Substring(0, (arrSubStrings[x].Length - 1));
                        if ((arrSubStrings[x].Length <= strCheck.Length) && (strCheck.Substring(0, arrSubStrings[x].Length) == arrSubStrings[x])) // check by the substring is in the filename
                            return true;
                    }else if(arrSubStrings[x].Substring(0, 1) == "%"){ // smth-end
                        // "%ab" becomes a suffix test. For example, "%.pdf" matches "report.pdf".
                        arrSubStrings[x] = arrSubStrings[x].Substring(1, (arrSubStrings[x].Length - 1));
                        string tempStr = arrSubStrings[x];
                        if ((arrSubStrings[x].Length <= strCheck.Length) && (strCheck.Substring((strCheck.Length - arrSubStrings[x].Length), tempStr.Length) == tempStr)) // check by the substring is in the filename
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The customer, bill and organisation numbers are joined in the positions set by their
        /// order fields (1, 2, 3). A part whose order is none of these is left out. The result is
        /// padded, cut to the maximum, given a length digit and ended with a GetLuhn check digit.
        /// With ocrUse off, "0" is returned.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber) {
            if (ocrUse == false)
                return "0";

            string str = "";

            if (ocrCustomerNumberOrder == 1)
                str = str + customerNumber;
            if (ocrBillNumberOrder == 1)
                str = str + billNumber;
            if (ocrOrganisationNumberOrder == 1)
                str = str + organisationNumber;

            if (ocrCustomerNumberOrder == 2)
                str = str + customerNumber;
            if (ocrBillNumberOrder == 2)
                str = str + billNumber;
            if (ocrOrganisationNumberOrder == 2)
                str = str + organisationNumber;

            if (ocrCustomerNumberOrder == 3)
                str = str + customerNumber;
            if (ocrBillNumberOrder == 3)
                str = str + billNumber;
            if (ocrOrganisationNumberOrder == 3)
                str = str + organisationNumber;

            // Padding first takes the start of fillOcrNumber. For example, "1234567" with a
            // minimum of 8 and fill "9" becomes "12345679".
            if (str.Length < minimumOcrNumber) {
                short addOcr = (short)(minimumOcrNumber - str.Length);

                if (addOcr > fillOcrNumber.Length)
                    addOcr = (short)fillOcrNumber.Length;
                
                str = str + fillOcrNumber.Substring(0, addOcr);
            }

            // Any length still missing after the fill text is made up with zeros.
            if (str.Length < minimumOcrNumber) {
                string insertZeroes = "0000000000000000000000000000000000000000";
                str = str + insertZeroes.Substring(0, (minimumOcrNumber - str.Length));
            }

            short maxLen = maximumOcrNumber;
            if (str.Length > maxLen)
                str = str.Substring(0, maxLen);

            // This takes the last digit of a one- or two-digit length. For example, a length of 15
            // gives "5".
            string strLen = Convert.ToString(str.Length);

            if (strLen.Length > 1)
                strLen = strLen.Substring(1, 1);

            // The last two characters are replaced by the length digit, and the check digit is
            // added next, so the total length stays the same. Continuing the example: "123456"
            // plus "8" plus GetLuhn("1234568") = "2" gives "12345682". With a minimum of at least
            // 2, there are always two characters to drop.
            str = str.Substring(0, (str.Length - 2));
            str = str + strLen;

            return str + this.GetLuhn(str);
        }

        /// <summary>
        /// Quotes and asterisks are always removed. With fileName set, separators and the other
        /// characters Windows forbids in names go too, so "a:b/c?.txt" becomes "abc.txt".
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName) {
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == true) {
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace("/", "");
                path = path.Replace(@"/", "");
                path = path.Replace("?", "");
                path = path.Replace(@"""", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }

            return path;
        }

        /// <summary>
        /// Returns true for an existing directory. Otherwise, with createPath set, it asks the user
        /// in selectedLanguage whether to create it, and any other language code uses the last
        /// text. Declining or a failed create gives false. Without createPath, it shows an
        /// invalid-path message and returns false.
        /// </summary>
        private bool ValidPath(string path, bool createPath) {
            if (Directory.Exists(path))
                return true;

            // invalid directory
            string phrase;

            if (createPath == true) {
                if (selectedLanguage == "en")
                    phrase = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")
                    phrase = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")
                    phrase = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")
                    phrase = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    phrase = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

                if (MessageBox.Show(this, phrase, GetMessageTitle(phrase), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                else
                {
                    // create directory
                    try
                    {
                        // CreateDirectory also creates any missing parent directories.
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        if (selectedLanguage == "en")
                            phrase = "Could not create directory.";
                        else if (selectedLanguage == "no")
                            phrase = "Kunne ikke opprette mappen.";
                        else if (selectedLanguage == "de")
                            phrase = "Kunne ikke oprette mappe.";
                        else if (selectedLanguage == "fi")
                            phrase = "Hakemistoa ei voitu luoda.";
                        else
                            phrase = "Kunde inte skapa katalogen.";

                        MessageBox.Show(phrase, GetMessageTitle(phrase), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }

            if (selectedLanguage == "en")
                phrase = "The path is invalid.";
            else if (selectedLanguage == "no")
                phrase = "Filbanen er ugyldig.";
            else if (selectedLanguage == "de")
                phrase = "Filstien er ugyldig.";
            else if (selectedLanguage == "fi")
                phrase = "Hakemistoa ei voitu luoda.";
            else
                phrase = "Sökvägen är ogiltig.";

            MessageBox.Show(phrase, GetMessageTitle(phrase), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Like ValidPath with creation, but with no prompt or message; any failure to create the
        /// directory just gives false.
        /// </summary>
        private bool CreatePath(string path) {
            if (Directory.Exists(path))
                return true;

            // create directory
            try {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex) {
            }

            return false;
        }
        /// <summary>
        /// The same insertion scheme as SortListView, applied to the item texts. The "%&amp;"
        /// marker fills free slots, and a descending sort swaps which side is the row.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending) {
            int i, j, k;

            short itemCount = (short)comboBox.Items.Count;

            if (itemCount < 1)
                return;

            string str2;
            string value;
            bool tryDouble = true;
            bool tryForDate = true;

            value = "%&";

            string[] newItems = new string[itemCount];

            for (j = 0; j < itemCount; j++)
                newItems[j] = value;

            int count1 = 0;
            int count2 = 0;

            for (i = 0; i < itemCount; i++) {
                for (j = 0; j < itemCount; j++) {
                    string str1;
                    if (ascending == true) {
                        str1 = comboBox.Items[i].ToString();
                        str2 = newItems[j];
                    } else {
                        str2 = comboBox.Items[i].ToString();
                        str1 = newItems[j];
                    }

                    if (tryDouble==true) {
                        try {
                            if (strDecimal == ".") {
                                str1 = str1.Replace(",", ".");
                                str2 = str2.Replace(",", ".");
                            }
                            if (strDecimal == ",") {
                                str1 = str1.Replace(".", ",");
                                str2 = str2.Replace(".", ",");
                            }

                            // As in SortListView, the row's value is probed once, at its first
                            // comparison; after three failures numbers are no longer tried.
                            if (j == 0)
                                Convert.ToDouble(ascending ? str1 : str2);
                        } catch (Exception ex) {
                            count1++;
                            if (count1 == 3)
                                tryDouble = false;
                        }
                    }
                    System.DateTime dateTest;

                    if (tryForDate == true) {
                        try {
                            dateTest = Convert.ToDateTime(str1);
                        } catch (Exception ex) {
                            count2++;
                            if (count2 == 3)
                                tryForDate = false;
                        }
                    }

                    // The raw slot text is tested for the marker, while the normalised str1 and
                    // str2 are what get compared.
                    if ((CompareStrings(str1, str2, tryDouble) < 0) && (newItems[j] != value)) {
                        for (int ll = (itemCount - 1); ll > j; ll--)
                            newItems[ll] = newItems[(ll - 1)];

                        newItems[j] = comboBox.Items[i].ToString();

                        j = itemCount + 1;
                    }
                    else if (newItems[j] == value) { // set next blank item
                        newItems[j] = comboBox.Items[i].ToString();

                        j = itemCount + 1;
                    }
                }
            }

            // The items put back are their ToString texts, not the original objects.
            comboBox.Items.Clear();

            for (k = 0; k < itemCount; k++)
                comboBox.Items.Add(newItems[k]);
        }

        /// <summary>
        /// Counts single characters equal to divider and adds 1, so a divider longer than one
        /// character never matches. An empty phrase gives 1, and "a;b;;c" gives 4.
        /// </summary>
        private int CountWords(string phrase, string divider) {
            phrase = phrase.Trim();
            int wordCount = 0;
            int len = phrase.Length;

            int i;
            for (i = 0; i < len; i++)
                if (phrase.Substring(i, 1) == divider)
                    wordCount++;

            return wordCount + 1;
        }

        /// <summary>
        /// Unlike the divider overload, a blank phrase gives 0. Every space counts, so "a  b" gives
        /// 3.
        /// </summary>
        private int CountWords(string phrase) {
            phrase = phrase.Trim();

            if (phrase == "")
                return 0;

            int wordCount = 0;
            int len = phrase.Length;

            int i;
            for (i = 0; i < len; i++)
                if (phrase.Substring(i, 1) == " ")
                    wordCount++;

            return wordCount + 1;
        }

        /// <summary>
        /// Parts are trimmed. "a; b;c" gives "a", "b", "c", and "a; c" gives "a" and "c".
        /// </summary>
        private string[] GetWords(string phrase, string divider) {
            // The slot count is the divider count plus 1, so an empty phrase still gets one slot
            // and returns [""].
            phrase = phrase.Trim();

            short wordCount = (short)CountWords(phrase, divider);

            if (wordCount == 0) {
                string[] output2 = new string[1];
                output2[0] = "";
                return output2;
            }

            string[] output = new string[wordCount];

            int p;

            for (p = 0; p < output.Length; p++)
                output[p] = "";

            int end = 0;
            int charCount = -1;
            int end_0 = 0;

            int k;
            for (k = 0; k < phrase.Length; k++) {
                charCount++;

                // A divider closes the part that runs from end for charCount characters, and the
                // next part starts just after it.
                if (phrase.Substring(k, 1).Contains(divider)) {
                    if (charCount >= 0) {
                        output[end_0] = phrase.Substring(end, charCount);
                        output[end_0] = output[end_0].Trim();
                        end_0++;
                    }
                    if (end_0 == CountWords(phrase, divider))
                        return output;

                    end = k + 1;
                    charCount = -1;
                }
            }

            // Whatever follows the last divider becomes the last part.
            if (phrase.Length > 0)
                output[end_0] = phrase.Substring(end, charCount + 1).Trim();

            return output;
        }

        /// <summary>
        /// The array is sized by the number of spaces and cut to the words found: "a  b" gives "a",
        /// "b".
        /// </summary>
        private string[] GetWords(string phrase) {
            // The scan starts at index 1 because after Trim the first character is never a space.
            // charCount then counts from the first character.
            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];

            int charCount;
            string[] output = new string[this.CountWords(phrase)];

            charCount = 0;
            int end = 0;
            int end_0 = 0;
            int k = 1;

            for (k = 1; k < phrase.Length; k++) {
                charCount++;
                if (phrase.Substring(k, 1).Contains(" ")) {
                    // charCount is 0 when a space directly follows another space, so no empty word
                    // is stored.
                    if (charCount != 0) {
                        output[end_0] = phrase.Substring(end, charCount);
                        end_0++;
                    }

                    if (end_0 == this.CountWords(phrase))
                        return output;

                    end = k + 1;
                    charCount = -1;
                }
            }

            // The last word runs from just after the last space to the end. Example: "ab c" gives
            // "ab" at the space and "c" here.
            output[end_0] = phrase.Substring(end, (charCount + 1));
            Array.Resize(ref output, end_0 + 1);

            return output;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i) {
            if (i == 0)
                return UserAccess.None;
            else if (i == 1)
                return UserAccess.Limited;
            else if (i == 2)
                return UserAccess.Full;

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }

        /// <summary>
        /// Semicolon count plus 1. An empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase) {
            phrase = phrase.Trim();

            int serverStrings = 0;
            int len = phrase.Length;

            int i;
            for (i = 0; i < len; i++)
                if (phrase.Substring(i, 1) == ";")
                    serverStrings++;

            return serverStrings + 1;
        }

        /// <summary>
        /// Splits on ';' and trims each part. For example, "srv1; srv2 ;srv3" gives "srv1", "srv2",
        /// "srv3". A blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase) {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
                return new string[0];

            int charCount;
            string[] serverStrings = new string[this.CountServerStrings(phrase)];

            charCount = 0;
            int start = 0;
            int end = 0;

            int k = 1;
            // As in GetWords, the scan starts at index 1, with charCount already counting the
            // first character.
            for (k = 1; k < phrase.Length; k++) {
                charCount++;
                if (phrase.Substring(k, 1).Contains(";")) {
                    if (charCount >= 0) {
                        serverStrings[end] = phrase.Substring(start, charCount);
                        serverStrings[end] = serverStrings[end].Trim();
                        end++;
                    }
                    if (end == this.CountServerStrings(phrase))
                        return serverStrings;
                    start = (k + 1);
                    charCount = -1;
                }
            }

            // The text after the last semicolon fills the last slot.
            serverStrings[end] = phrase.Substring(start, (charCount + 1)).Trim();

            return serverStrings;
        }
    }
}
