/*
 * Helpers for a Windows Forms dialog: probing binary files for a header string, writing a settings
 * file, fixing file name extensions, computing and checking Luhn digits, building OCR references,
 * sorting ListView rows and ComboBox entries, matching text against %-wildcard patterns, splitting
 * strings, and checking or creating directories with messages in the selected language. The two
 * sort methods each build a new ordered copy by insertion, placing each entry through
 * CompareStrings, which tries numbers, then dates, then plain text. CreateOCR appends a GetLuhn
 * check digit, and GetWords sizes its result with CountWords. Several methods read fields of the
 * partial form, such as strDecimal, selectedLanguage, mainDirectory and the ocr settings.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroupMassAdd : Form
    {
        /// <summary>
        /// Reads one length-prefixed string from the start of the file, in the
        /// BinaryReader.ReadString format, and returns true only if it is exactly "Users". A
        /// missing file, an unreadable header or any other exception returns false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            System.IO.FileStream fileStream = null;
            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // The reader is not kept; only the stream is closed, and the inner try in the
                // catch also absorbs the case where the stream was never opened.
                if (new System.IO.BinaryReader(fileStream).ReadString() != "Users")
                { fileStream.Close(); return false; }
                fileStream.Close();
                return true;
            }
            catch (Exception)
            { try { fileStream.Close(); } catch (Exception) { } return false; }
        }

        /// <summary>
        /// Like LoadUsersTest, but only the first eight characters of the header must be
        /// "Settings", so text after them is allowed. A header shorter than eight characters makes
        /// Substring throw, which lands in the catch and returns false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            System.IO.FileStream fileStream = null;
            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                if (new System.IO.BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
                { fileStream.Close(); return false; }
                fileStream.Close();
                return true;
            }
            catch (Exception)
            { try { fileStream.Close(); } catch (Exception) { } return false; }
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        private bool SaveFileSettings()
        {
            // FileMode.Create overwrites any existing file. mainDirectory is joined by plain
            // concatenation, so it has to end with a path separator.
            var fileStream = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            var memoryStream = new System.IO.BinaryWriter(fileStream);
            try
            {
                // The flag is written as the text of bool.ToString ("True" or "False"), then the
                // file name, each as a length-prefixed string that BinaryReader.ReadString can
                // read back in the same order.
                memoryStream.Write(useAdvancedFileSettings.ToString());
                memoryStream.Write(fileNameFileSettings);
            }
            catch (Exception)
            { return false; }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for an empty name and the name unchanged for an empty extension. Dots are
        /// stripped from the extension, so ".pdf" and "pdf" act the same.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName)) return "";
            if (string.IsNullOrEmpty(extension)) return fileName;
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot in the whole string, not the last: "report.v2.txt" with
                // "pdf" gives "report.pdf", while without removal it gives "report.v2.txt.pdf".
                for (int i = 0; i < fileName.Length; i++)
                {
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
                }
            }
            return fileName + "." + extension;
        }

        /// <summary>
        /// Luhn check over the whole string, check digit included. Hyphens and spaces are removed
        /// first; any other non-digit makes Convert.ToInt16 throw, which returns false. An empty
        /// string sums to 0 and counts as valid.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            short n;
            short sum = 0;
            short factor = 1, i;
            short product = 0;
            n = factor;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // Walks from the rightmost digit with weights 1, 2, 1, 2, and so on; a doubled digit
            // above 9 has 9 taken off. Example "79927398713": the sum is 70, which ends in 0, so
            // it is valid.
            for (i = (short)strValue.Length; i > 0; i--)
            {
                try { product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * n); }
                catch (Exception) { return false; }
                if (product > 9) sum = (short)(sum + (product - 9));
                else sum = (short)(product + sum);
                //Use a value of 2 or 1
                n = (short)(n + 1);
                n = (n == 3 ? (short)1 : n);
            }
            return Convert.ToString(sum).EndsWith("0");
        }

        /// <summary>
        /// Computes the check digit to append to a payload. The rightmost payload digit gets weight
        /// 2 because the appended digit will take weight 1. A non-digit returns "E".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short n;
            short sum = 0;
            short i;
            short product = 0;
            n = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (i = (short)strValue.Length; i > 0; i--)
            {
                try { product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * n); }
                catch (Exception) { return "E"; }
                if (product > 9) sum = (short)(sum + (product - 9));
                else sum = (short)(product + sum);
                //Use a value of 2 or 1
                n = (short)(n + 1);
                n = (n == 3 ? (short)1 : n);
            }
            string strSum = Convert.ToString(sum);
            string lastSifra = strSum.Substring(strSum.Length - 1, 1);
            // The digit is (10 - last digit of sum), with 10 mapped to 0. Example "7992739871":
            // the sum is 67, so 10 - 7 gives "3", matching the valid number in CheckLuhn.
            i = (short)(10 - Convert.ToInt16(lastSifra));
            if (i == 10) i = 0;
            return Convert.ToString(i);
        }

        /// <summary>
        /// Insertion sort on one column: each source row walks the slots of a new array and is
        /// inserted before the first filled slot it sorts ahead of, or into the first empty slot.
        /// Ties go after existing entries, so equal rows keep their order. Only texts are copied,
        /// so the rebuilt rows carry no other item properties such as Tag.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            if (listView.Items.Count < 1) return;
            int i = listView.Items.Count;
            short indexColumnCount = (short)listView.Items[0].SubItems.Count;

            bool tryDouble = true;
            bool tryDate = true;
            // Sorting is turned off so the control does not reorder the rows while they are added
            // back.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            string newText = "%&";
            // Every slot starts as a placeholder row with the text "%&", which marks it as empty.
            // Each gets indexColumnCount extra subitems besides its own text, one more than a
            // source row has.
            ListViewItem[] listViewItem = new ListViewItem[i];
            
            for (int a = 0; a < (int)i; a++)
            {
                listViewItem[a] = new ListViewItem();
                listViewItem[a].Text = newText;
                for (uint b = (uint)indexColumnCount; b > 0; b--)
                    listViewItem[a].SubItems.Add(newText);
            }
            int totalTriesDouble = 0;
            int totalTriesDate = 0;
            for (int i1 = 0; i1 < (int)i; i1++)
            {
                for (int i2 = 0; i2 < (int)i; i2++)
                {
                    string text1, text2, text3;
                    if (ascending == true)
                    {
                        text1 = listView.Items[i1].SubItems[indexColumn].Text;
                        text2 = listViewItem[i2].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        text2 = listView.Items[i1].SubItems[indexColumn].Text;
                        text1 = listViewItem[i2].SubItems[indexColumn].Text;
                    }
                    text3 = listViewItem[i2].SubItems[indexColumn].Text;
                    if (tryDouble == true)
                    {

                        // The decimal separator is changed only in the values used for parse
                        // testing and comparison; the row is copied with its own text.
                        if (strDecimal == ".")
                        {
                            text1 = text1.Replace(",", ".");
                            text2 = text2.Replace(",", ".");
                        }
                        if (strDecimal == ",")
                        {
                            text1 = text1.Replace(".", ",");
                            text2 = text2.Replace(".", ",");
                        }
                        try
                        {
                            // The parse test runs once per source row (at i2 == 0) on that row's
                            // text. After the third failure, numbers are no longer tried for later
                            // rows; rows already placed keep their numeric order.
                            if (i2 == 0)
                                Convert.ToDouble(ascending ? text1 : text2);
                        }
                        catch (Exception)
                        {
                            totalTriesDouble++;
                            if (totalTriesDouble > 2) tryDouble = false;
                        }
                    }
                    if (tryDate == true && i2 == 0)
                    {
                        try
                        {
                            DateTime dateTime = Convert.ToDateTime(ascending ? text1 : text2);
                        }
                        catch (Exception)
                        {
                            totalTriesDate++;
                            if (totalTriesDate > 2) tryDate = false;
                        }
                    }
                    // Ascending inserts when the source text sorts before the slot; descending
                    // swaps the operands, so it inserts when the source sorts after. Placeholder
                    // slots are left out of the comparison and handled below.
                    if (CompareStrings(text1, text2, tryDouble, tryDate) < 0 &&
                        text3 != newText)
                    {
                        // Shifts the filled slots from i2 one place right, dropping the last slot,
                        // which is still a placeholder while rows remain to be placed, then copies
                        // the source row into i2. Setting i2 to i ends the inner loop.
                        for (int i3 = (int)i - 1; i3 > i2; i3--)
                            CloneListViewItem(listViewItem[i3], listViewItem[i3 - 1]);
                        CloneListViewItem(listViewItem[i2], listView.Items[i1]);
                        i2 = (int)i;
                        continue;
                    }
                    if (text3 == newText)
                    {
                        CloneListViewItem(listViewItem[i2], listView.Items[i1]);
                        i2 = (int)i;
                        continue;
                    }
                }
            }
            // The placeholders have all been filled, one per source row, so the list is rebuilt
            // from them in sorted order.
            listView.Items.Clear();
            for (int i4 = 0; i4 < (int)i; i4++)
                listView.Items.Add(listViewItem[i4]);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the texts of item2 into item1. Any exception, such as item2 having fewer
        /// subitems, is swallowed, which leaves a partial copy.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                // Count - 1 because the placeholder rows of SortListView hold one more subitem
                // than the rows copied into them.
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
            }
            catch (Exception) { }
            return;
        }

        /// <summary>
        /// Returns a negative value, zero or a positive value, like String.Compare. If a number
        /// parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2,
            bool tryDouble, bool tryDate)
        {
            bool retBool = true;
            if (tryDouble == retBool)
            {
                try
                {
                    Double d1 = Convert.ToDouble(string1);
                    Double d2 = Convert.ToDouble(string2);
                    if (d1 < d2) return -1;
                    if (d1 > d2) return 1;
                    //If the two numbers are equal, return 0
                    return 0;
                }
                catch (Exception) {}
            }
            if (tryDate == retBool)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);
                    if (date1 < date2) return -1;
                    if (date1 > date2) return 1;
                    return 0;
                }
                catch (Exception) { }
            }
            // Falls back to String.Compare, which is culture-sensitive and not ordinal.
            return ((short)String.Compare(string1, string2));
        }

        /// <summary>
        /// Dates are never tried through this overload. SortComboBox calls it, so combo entries
        /// compare as numbers or text.
        /// </summary>
        private short CompareStrings(string string1, string string2,
            bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests strCheck against a list of patterns split on ";" or "|" and trimmed. "%" alone
        /// matches anything; "x" matches exactly, "x%" as a prefix, "%x" as a suffix and "%x%"
        /// anywhere. A % only in the middle matches nothing. The comparisons are case-sensitive,
        /// and an empty or blank input returns false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == false
                && string.IsNullOrEmpty(strCheck.Trim()) == false)
            {
                //strCheck == the string to check against substrings   //example: "Test"
                //strSubStrings == substrings in an array separated by ; or |  //example: "Tes|Ote;%Te%;Tes%"
                strCheck = strCheck.Trim();
                int arrayMax = 1;
                int i;
                // Counts separators in all but the last character, so a trailing separator adds no
                // slot: "a;b" and "a;b;" both give one separator.
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                        arrayMax++;
                }
                string[] arraySubString = new string[arrayMax];
                for (int a = 0; a < arraySubString.Length; a++)
                    arraySubString[a] = "";
                short x = 0;
                short lastx = 0;
                // Two separators are appended so the last pattern is also closed by a separator;
                // the loop stops once every slot is filled.
                strSubStrings = strSubStrings + ";;";
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        arraySubString[x] = strSubStrings.Substring((short)lastx,
                            i - lastx).Trim();
                        lastx = (short)(i + 1);
                        x++;
                        if (x == arraySubString.Length) break;
                    }
                }
                for (i = 0; i < arraySubString.Length; i++)
                {
                    // Example: for "Test" with "Tes|Ote;%Te%;Tes%", "Tes" and "Ote" fail and
                    // "%Te%" matches because "Test" contains "Te".
                    if (arraySubString[i] == "%") return true;
                    // A pattern whose text without % is empty or longer than strCheck can never
                    // match and is skipped.
                    if (arraySubString[i].Replace("%", "").Length > 0 &&
                        arraySubString[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (arraySubString[i].Contains("%") == false && arraySubString[i] == strCheck)
                        {
                            return true;
                        }
                        if (arraySubString[i].Substring(arraySubString[i].Length - 1, 1) == "%" &&
                            arraySubString[i].Substring(0, 1) == "%")
                        {
                            arraySubString[i] = arraySubString[i].Substring(1, arraySubString[i].Length - 2);
                            if (strCheck.Contains(arraySubString[i]) || strCheck == arraySubString[i])
                                return true;
                        }
                        else if (arraySubString[i].Substring(arraySubString[i].Length - 1, 1) == "%")
                        {
                            arraySubString[i] = arraySubString[i].Substring(0, arraySubString[i].Length - 1);
                            if (arraySubString[i].Length <= strCheck.Length &&
                                strCheck.Substring(0, arraySubString[i].Length) == arraySubString[i])
                                return true;
                        }
                        else if (arraySubString[i].Substring(0, 1) == "%")
                        {
                            arraySubString[i] = arraySubString[i].Substring(1, arraySubString[i].Length - 1);
                            if (arraySubString[i].Length <= strCheck.Length &&
                                strCheck.Substring(strCheck.Length - arraySubString[i].Length,
                                arraySubString[i].Length) == arraySubString[i])
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a payment reference from up to three numbers, joined in the order set by the ocr
        /// order fields. A number whose order is not 1, 2 or 3 is left out. Returns "0" when OCR is
        /// switched off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false) return "0";
            string ocr = "";
            if (ocrCustomerNumberOrder == 1) ocr = ocr + customerNumber;
            if (ocrBillNumberOrder == 1) ocr = ocr + billNumber;
            if (ocrOrganisationNumberOrder == 1) ocr = ocr + organisationNumber;
            if (ocrCustomerNumberOrder == 2) ocr = ocr + customerNumber;
            if (ocrBillNumberOrder == 2) ocr = ocr + billNumber;
            if (ocrOrganisationNumberOrder == 2) ocr = ocr + organisationNumber;
            if (ocrCustomerNumberOrder == 3) ocr = ocr + customerNumber;
            if (ocrBillNumberOrder == 3) ocr = ocr + billNumber;
            if (ocrOrganisationNumberOrder == 3) ocr = ocr + organisationNumber;

            // Below the minimum length, the start of fillOcrNumber pads the reference first; if
            // that is still too short, zeros fill the rest.
            if (ocr.Length < minimumOcrNumber)
            {
                short y = (short)(minimumOcrNumber - ocr.Length);
                if (y > fillOcrNumber.Length) y = (short)fillOcrNumber.Length;
                ocr = ocr + fillOcrNumber.Substring(0, y);
            }
            if (ocr.Length < minimumOcrNumber)
            {
                string strGet = "0000000000000000000000000000000000000000";
                ocr = ocr + strGet.Substring(0, minimumOcrNumber - ocr.Length);
            }
            short i;
            i = maximumOcrNumber;
            // Truncation to the maximum happens before the two trailing digits are set, so they
            // are never cut off.
            if (ocr.Length > i) ocr = ocr.Substring(0, (short)i);
            // For a one- or two-digit length this is its last digit. The last two characters are
            // then replaced by this digit and the check digit, so the digit states the length of
            // the returned reference.
            string length = Convert.ToString(ocr.Length);
            if (length.Length > 1) length = length.Substring(1, 1);
            // Example with minimum 10 and fill "99": "1234"+"5678" pads to "1234567899", the
            // length digit is 0, giving "123456780", and GetLuhn appends 6 for "1234567806". A
            // non-digit anywhere makes GetLuhn return "E", which then ends the reference.
            ocr = ocr.Substring(0, ocr.Length - 2);
            ocr = ocr + length;
            return ocr + GetLuhn(ocr);
        }

        /// <summary>
        /// Always removes ' and *. Separators and colons are removed only for a bare file name, so
        /// a full path keeps its structure.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == true)
            {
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
        /// Returns true at once for an existing directory. Otherwise, with createPath it asks the
        /// user and creates the directory on Yes; without it, it only reports an invalid path.
        /// Messages follow selectedLanguage, and any unknown code falls back to the last text.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            bool retBool = true;
            string strMessage;
            if (System.IO.Directory.Exists(path)) return true;
            if (createPath == retBool)
            {
                if (selectedLanguage == "en") strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no") strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de") strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi") strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                // A creation failure shows a message and returns false, as does a No answer.
                try { System.IO.Directory.CreateDirectory(path); return true; }
                catch (Exception)
                {
                    if (selectedLanguage == "en") strMessage = "Could not create directory.";
                    else if (selectedLanguage == "no") strMessage = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de") strMessage = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi") strMessage = "Hakemistoa ei voitu luoda.";
                    else strMessage = "Kunde inte skapa katalogen.";
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }

            if (selectedLanguage == "en") strMessage = "The path is invalid.";
            else if (selectedLanguage == "no") strMessage = "Filbanen er ugyldig.";
            else if (selectedLanguage == "de") strMessage = "Filstien er ugyldig.";
            else if (selectedLanguage == "fi") strMessage = "Hakemistoa ei voitu luoda.";
            else strMessage = "Sökvägen är ogiltig.";
            MessageBox.Show(strMessage, GetMessageTitle(strMessage),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Same check as ValidPath without prompts: true if the directory exists or can be created,
        /// false on any exception.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (System.IO.Directory.Exists(path)) return true;
            try { System.IO.Directory.CreateDirectory(path); return true; }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Same insertion sort as SortListView over the entry texts, with "%&amp;" marking empty
        /// slots. Ties keep their order. The items are replaced by their ToString texts, so the
        /// original objects are not kept.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            if (comboBox.Items.Count < 1) return;
            int i = comboBox.Items.Count;

            bool tryDouble = true;
            bool tryDate = true;
            string newText = "%&";
            string[] stringCombobox = new string[i];
            int a;
            for (a = 0; a < i; a++)
                stringCombobox[a] = newText;
            int totalTriesDouble = 0;
            int totalTriesDate = 0;
            for (int i1 = 0; i1 < comboBox.Items.Count; i1++)
            {
                for (int i2 = 0; i2 < i; i2++)
                {
                    string text1, text2, text3;
                    if (ascending == true)
                    {
                        text1 = comboBox.Items[i1].ToString();
                        text2 = stringCombobox[i2];
                        text3 = text2;
                    }
                    else
                    {
                        text2 = comboBox.Items[i1].ToString();
                        text1 = stringCombobox[i2];
                        text3 = text1;
                    }
                    if (tryDouble == true)
                    {
                        if (strDecimal == ".")
                        {
                            text1 = text1.Replace(",", ".");
                            text2 = text2.Replace(",", ".");
                        }
                        if (strDecimal == ",")
                        {
                            text1 = text1.Replace(".", ",");
                            text2 = text2.Replace(".", ",");
                        }
                        try
                        {
                            if (i2 == 0)
                                Convert.ToDouble(ascending ? text1 : text2);
                        }
                        catch (Exception)
                        {
                            totalTriesDouble++;
                            if (totalTriesDouble > 2) tryDouble = false;
                        }
                    }
                    if (tryDate == true)
                    {
                        try
                        {
                            DateTime dateTime = Convert.ToDateTime(text1);
                        }
                        catch (Exception)
                        {
                            totalTriesDate++;
                            if (totalTriesDate > 2) tryDate = false;
                        }
                    }

                    // For descending order text3 holds the slot text from text1, so the
                    // placeholder test still looks at the slot, not at the source entry.
                    if (CompareStrings(text1, text2, tryDouble) < 0 &&
                        text3 != newText)
                    {
                        for (int i3 = i - 1; i3 > i2; i3--)
                            stringCombobox[i3] = stringCombobox[i3 - 1];
                        stringCombobox[i2] = comboBox.Items[i1].ToString();
                        i2 = i;
                        continue;
                    }
                    if (text3 == newText)
                    {
                        stringCombobox[i2] = comboBox.Items[i1].ToString();
                        i2 = i;
                        continue;
                    }
                }
            }
            // The array holds one entry per source item, so the list is refilled in full.
            comboBox.Items.Clear();
            for(a = 0; a < i; a++)
                comboBox.Items.Add(stringCombobox[a]);
        }

        /// <summary>
        /// Counts one-character matches of divider and adds one, so "a;b;;c" gives 4 and an empty
        /// string gives 1. A divider longer than one character never matches.
        /// </summary>
        private Int32 CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int x = 0;
            for (int pos = 0; pos < i; pos++)
            {
                if (phrase.Substring(pos, 1) == divider)
                    x++;
            }
            return x + 1;
        }

        /// <summary>
        /// Counts spaces plus one, except that an empty string gives 0. Each space counts, so "a
        /// b" gives 3; GetWords trims its array to fit.
        /// </summary>
        private Int32 CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "") return 0;
            int i = phrase.Length;
            int x = 0;
            for (int pos = 0; pos < i; pos++)
            {
                if (phrase.Substring(pos, 1) == " ")
                    x++;
            }
            return x + 1;
        }

        /// <summary>
        /// Splits on the divider and trims each part.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            // CountWords with a divider is always at least 1, so the array has one slot per piece.
            // Empty pieces are kept: "a;;b" gives "a", "" and "b".
            short i = (short)CountWords(phrase, divider);
            if (i == 0)
            {
                string[] zero = new string[1];
                zero[0] = "";
                return zero;
            }
            string[] strValue = new string[i];
            short charNumber = -1;
            int arrayNumber = 0;
            short lastChar = 0;
            for (i = 0; i < strValue.Length; i++)
                strValue[i] = "";
            // charNumber is the length of the current piece; at a divider at index i it equals i -
            // lastChar, and the reset to -1 makes the next character count as 0.
            for (i = 0; i < phrase.Length; i++)
            {
                charNumber++;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (charNumber >= 0)
                    {
                        strValue[arrayNumber] = phrase.Substring(lastChar, charNumber);
                        strValue[arrayNumber] = strValue[arrayNumber].Trim();
                        arrayNumber++;
                    }
                    if (arrayNumber == CountWords(phrase, divider)) return strValue;
                    lastChar = (short)(i + 1);
                    charNumber = -1;
                }
            }
            // The text after the last divider forms the final piece; an empty phrase leaves the
            // single "" slot.
            if (phrase.Length > 0)
                strValue[arrayNumber] = phrase.Substring(lastChar, charNumber + 1).Trim();
            return strValue;
        }

        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            // Splits on the space character only, not on tabs. The scan starts at index 1 because
            // the trimmed phrase cannot begin with a space.
            if (phrase == "") return new string[0];
            int charNumber;
            int i;
            string[] strValue = new string[CountWords(phrase)];
            charNumber = 0;
            int lastChar = 0;
            var arrayNumber = 0;
            for (i = 1; i < phrase.Length; i++)
            {
                charNumber++;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // Two spaces in a row give charNumber 0 here, so no word is stored; the array
                    // is cut to the words stored at the end.
                    if (charNumber != 0)
                    {
                        strValue[arrayNumber] = phrase.Substring(lastChar, charNumber);
                        arrayNumber++;
                    }
                    if (arrayNumber == CountWords(phrase)) return strValue;
                    lastChar = (short)(i + 1);
                    charNumber = -1;
                }
            }
            strValue[arrayNumber] = phrase.Substring(lastChar, charNumber + 1);
            // The array was sized from the count of all spaces, so it is shrunk to the stored
            // words: "a  b" gives two entries, not three.
            Array.Resize(ref strValue, arrayNumber + 1);
            return strValue;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and gives
        /// None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0) return UserAccess.None;
            else if (i == 1) return UserAccess.Limited;
            else if (i == 2) return UserAccess.Full;
            MessageBox.Show("The value of UserAccess could not be found.", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }

        /// <summary>
        /// Counts semicolons plus one, so "a;b" gives 2 and an empty string gives 1.
        /// </summary>
        private Int32 CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int x = 0;
            for (int pos = 0; pos < i; pos++)
            {
                if (phrase.Substring(pos, 1) == ";")
                    x++;
            }
            return x + 1;
        }

        /// <summary>
        /// Splits a ";" list, trimming each entry.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            int charNumber;
            int i;
            phrase = phrase.Trim();
            if (phrase.Trim() == "") return new string[0];
            // The array holds one slot per semicolon plus one. Empty entries are kept as "":
            // "a;;b" gives "a", "" and "b". A blank phrase returns an empty array.
            string[] strValue = new string[CountServerStrings(phrase)];
            charNumber = 0;
            int lastChar = 0;
            var arrayNumber = 0;
            // The scan starts at index 1, and charNumber equals i - lastChar at each semicolon,
            // giving the length of the entry before it. The text after the last semicolon is
            // stored after the loop.
            for (i = 1; i < phrase.Length; i++)
            {
                charNumber = charNumber + 1;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (charNumber >= 0)
                    {
                        strValue[arrayNumber] = phrase.Substring((int)lastChar, charNumber);
                        strValue[arrayNumber] = strValue[arrayNumber].Trim();
                        arrayNumber++;
                    }
                    if (arrayNumber == CountServerStrings(phrase)) return strValue;
                    lastChar = (short)(i + 1);
                    charNumber = -1;
                }
            }
            strValue[arrayNumber] = phrase.Substring(lastChar, charNumber + 1).Trim();
            return strValue;
        }
    }
}
