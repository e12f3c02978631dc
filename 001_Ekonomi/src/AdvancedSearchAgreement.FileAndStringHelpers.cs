/*
 * Helper routines of the AdvancedSearchAgreement form for file checks, check-digit codes, sorting,
 * pattern matching and text splitting. LoadUsersTest and LoadSettingsTest read the first
 * BinaryReader string of a file to recognise its kind, and SaveFileSettings writes two strings to
 * Ekonomi.bin under mainDirectory. CreateOCR builds a payment reference from the ocr fields and
 * ends it with a GetLuhn digit, which CheckLuhn then accepts. SortListView and SortComboBox run an
 * insertion sort that asks CompareStrings for numeric, date or text order, after first aligning
 * decimal signs to strDecimal. ValidPath picks its prompts by selectedLanguage, and GetWords and
 * GetServerStringArray size their arrays with the matching counting methods.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class AdvancedSearchAgreement : System.Windows.Forms.Form
	{
        /// <summary>
        /// Reads the first length-prefixed string a BinaryWriter would have written and returns
        /// true only when it equals "Users". A missing, unreadable or too short file ends in the
        /// catch and gives false, and the stream is closed on each path before returning.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            bool result;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                if (binaryReader.ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception ex)
            {
                // When the FileStream constructor itself threw, fileStream is still null, so Close
                // fails here and this inner catch absorbs that second exception.
                try
                {
                    fileStream.Close();
                }
                catch (Exception ex2)
                {
                }
                result = false;
                return result;
            }
            return true;
        }
        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the header must read
        /// "Settings", so longer headers that start with it also pass. A header shorter than eight
        /// characters makes Substring throw, and the catch turns that into false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            bool result;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                if (binaryReader.ReadString().Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    fileStream.Close();
                }
                catch (Exception ex2)
                {
                }
                result = false;
                return result;
            }
            return true;
        }
        private bool LoadFileSettings()
        {
            return true;
        }
        /// <summary>
        /// Overwrites Ekonomi.bin in mainDirectory, which is joined by plain concatenation and so
        /// must already end with a directory separator. The file holds two length-prefixed strings:
        /// useAdvancedFileSettings as "True" or "False", then fileNameFileSettings, and a reader
        /// must follow that order.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fileStream = new FileStream(string.Concat(this.mainDirectory, "Ekonomi.bin"), FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            bool result;
            try
            {
                bool flag = this.useAdvancedFileSettings;
                binaryWriter.Write(flag.ToString());
                binaryWriter.Write(this.fileNameFileSettings);
            }
            catch (Exception ex)
            {
                result = false;
                return result;
            }
            fileStream.Close();
            return true;
        }
        /// <summary>
        /// Returns fileName with extension appended after a dot. Dots in extension are stripped
        /// first, so ".pdf" and "pdf" act alike. An empty fileName gives "", and an empty extension
        /// returns fileName unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            bool flag = true;
            if (string.IsNullOrEmpty(fileName))
            {
                string result = "";
                return result;
            }
            if (string.IsNullOrEmpty(extension))
            {
                string result = fileName;
                return result;
            }
            extension = extension.Replace(".", "");
            // Cuts at the first dot anywhere in the string, including a directory part. For
            // example, "report.v1.txt" with "pdf" gives "report.pdf", while removeOtherExtensions
            // set to false gives "report.v1.txt.pdf".
            if (removeOtherExtensions == flag)
            {
                int num = 0;
                if (0 < fileName.Length)
                {
                    do
                    {
                        if (fileName.Substring(num, 1) == ".")
                        {
                            fileName = fileName.Substring(0, num);
                            break;
                        }
                        num++;
                    }
                    while (num < fileName.Length);
                }
            }
            return fileName + "." + extension;
        }
        /// <summary>
        /// Validates a Luhn (mod 10) number after removing dashes and spaces. Digits are read right
        /// to left with weights 1, 2, 1, 2 and so on, a product above 9 has 9 taken off, and the
        /// number is valid when the sum ends in 0. For "18": 8*1 + 1*2 = 10, so true. Any other
        /// non-digit makes Convert.ToInt16 throw and gives false, while an empty string sums to 0
        /// and counts as valid.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            bool flag = true;
            short num = 1;
            short num2 = 0;
            short num3 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (int i = strValue.Length; i > 0; i = i - 1)
            {
                try
                {
                    num3 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num);
                }
                catch (Exception ex)
                {
                    bool result = false;
                    return result;
                }
                if (num3 > 9)
                {
                    num2 = (short)(num2 + num3 - 9);
                }
                else
                {
                    num2 = (short)(num3 + num2);
                }
                // Steps the weight from 1 to 2 and from 2 back to 1, since reaching 3 resets it.
                num = (short)((int)(num + 1));
                num = ((num != 3) ? num : (short)1);
            }
            return Convert.ToString(num2).EndsWith("0") == flag;
        }
        /// <summary>
        /// Computes the Luhn check digit to append to strValue. The weight starts at 2 because the
        /// rightmost payload digit sits next to the check digit once that is appended; apart from
        /// that, the sum is built as in CheckLuhn. For "1": 1*2 = 2, so the digit is 10 - 2 = 8,
        /// and "18" then passes CheckLuhn. Returns "E" on a non-digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short num = 2;
            short num2 = 0;
            short num3;
            short num4 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (int i = strValue.Length; i > 0; i = i - 1)
            {
                try
                {
                    num4 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num);
                }
                catch (Exception ex)
                {
                    string result = "E";
                    return result;
                }
                if (num4 > 9)
                {
                    num2 = (short)(num2 + num4 - 9);
                }
                else
                {
                    num2 = (short)(num4 + num2);
                }
                num = (short)((int)(num + 1));
                num = ((num != 3) ? num : (short)1);
            }
            string text = Convert.ToString(num2);
            string strS = text.Substring(text.Length - 1, 1);
            num3 = (short)(10 - Convert.ToInt16(strS));
            // When the sum already ends in 0, 10 - 0 gives 10, which maps to check digit 0.
            num3 = ((num3 != 10) ? num3 : (short)0);
            return Convert.ToString(num3);
        }
        /// <summary>
        /// Reorders listView rows by the text in column indexColumn, using an insertion sort into a
        /// fresh array of items, then replaces all rows. Each row needs at least indexColumn + 1
        /// sub-items, and the first row's sub-item count sizes every new item. Only texts are
        /// copied across, so other item properties such as Tag are not carried into the rebuilt
        /// list. An empty list is left untouched, and the work grows with the square of the row
        /// count.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            bool flag = true;
            int i = listView.Items.Count;
            if (i >= 1)
            {
                int num = (int)listView.Items[0].SubItems.Count;
                bool flag2 = true;
                bool flag3 = true;
                // Turns off the control's own sorting so the rows added at the end keep the
                // computed order instead of being re-sorted on insert.
                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;
                // Marker text for a still-empty slot: a slot counts as empty while its sort-column
                // text equals this value.
                string text = "%&";
                ListViewItem[] array = new ListViewItem[i];
                for (int j = 0; j < i; j++)
                {
                    // A new ListViewItem already has one sub-item for its Text, so each slot ends
                    // with num + 1 sub-items. That is why CloneListViewItem copies only Count - 1
                    // of them, exactly the source row's count.
                    array[j] = new ListViewItem();
                    array[j].Text = text;
                    int num2 = (int)num;
                    if (0 < num2)
                    {
                        uint num3 = (uint)num2;
                        do
                        {
                            array[j].SubItems.Add(text);
                            num3 -= 1U;
                        }
                        while (num3 > 0U);
                    }
                }
                int num4 = 0;
                int num5 = 0;
                for (int j = 0; j < i; j++)
                {
                    for (int k = 0; k < i; k++)
                    {
                        string text2;
                        string text3;
                        // For ascending order, text2 is the row being placed and text3 the slot
                        // value. Descending swaps them, so the same less-than test below reverses
                        // the order.
                        if (ascending == flag)
                        {
                            text2 = listView.Items[j].SubItems[(int)indexColumn].Text;
                            text3 = array[k].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            text3 = listView.Items[j].SubItems[(int)indexColumn].Text;
                            text2 = array[k].SubItems[(int)indexColumn].Text;
                        }
                        string text4 = array[k].SubItems[(int)indexColumn].Text;
                        // Numeric comparison is tried until more than two values fail to parse as
                        // a number. After that it stays off for the rest of the sort, and the same
                        // applies to dates below. The decimal sign in both values is first changed
                        // to strDecimal.
                        if (flag2 == flag)
                        {
                            try
                            {
                                if (this.strDecimal == ".")
                                {
                                    text2 = text2.Replace(",", ".");
                                    text3 = text3.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    text2 = text2.Replace(".", ",");
                                    text3 = text3.Replace(".", ",");
                                }
                                // Only at k == 0 is the row's own value test-parsed, so each row
                                // counts at most once toward the failure limits; the date test
                                // below follows the same rule.
                                if (k == 0)
                                    Convert.ToDouble(ascending ? text2 : text3);
                            }
                            catch (Exception ex)
                            {
                                num4++;
                                flag2 = ((num4 <= 2) ? flag2 : false);
                            }
                        }
                        if (flag3 == flag && k == 0)
                        {
                            try
                            {
                                DateTime dateTime = Convert.ToDateTime(ascending ? text2 : text3);
                            }
                            catch (Exception ex2)
                            {
                                num5++;
                                flag3 = (num5 <= 2) ? flag3 : false;
                            }
                        }
                        // Inserts the row before the first filled slot that should follow it,
                        // shifting later slots one place right, or else puts it into the first
                        // empty slot; setting k past i ends the scan. Rows that compare equal go
                        // after those already placed, so equal keys keep their original order.
                        // Ascending example with 5, 2, 9: 5 fills slot 0; 2 is less than 5, so 5
                        // moves to slot 1 and 2 takes slot 0; 9 reaches empty slot 2.
                        if (CompareStrings(text2, text3, flag2, flag3) < 0 && text4 != text)
                        {
                            for (int l = i - 1; l > k; l--)
                            {
                                this.CloneListViewItem(array[l], array[l - 1]);
                            }
                            this.CloneListViewItem(array[k], listView.Items[j]);
                            k = i + 1;
                        }
                        else if (text4 == text)
                        {
                            this.CloneListViewItem(array[k], listView.Items[j]);
                            k = i + 1;
                        }
                    }
                }
                listView.Items.Clear();
                for (int j = 0; j < i; j++)
                {
                    listView.Items.Add(array[j]);
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies the item text and sub-item texts of item2 into item1, stopping one short of
        /// item1's sub-item count. Any exception, such as item2 having fewer sub-items, is
        /// swallowed and leaves item1 partly copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Returns -1, 0 or 1 for numbers or dates, and otherwise string.Compare. If a number parse
        /// fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool flag = true;
            if (tryDouble == flag)
            {
                try
                {
                    double num = Convert.ToDouble(string1);
                    double num2 = Convert.ToDouble(string2);
                    short result;
                    if (num < num2)
                    {
                        result = -1;
                        return result;
                    }
                    if (num > num2)
                    {
                        result = 1;
                        return result;
                    }
                    result = 0;
                    return result;
                }
                catch (Exception ex)
                {
                }
            }
            if (tryDate == flag)
            {
                try
                {
                    DateTime dateTime = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);
                    short result;
                    if (dateTime < dateTime2)
                    {
                        result = -1;
                        return result;
                    }
                    if (dateTime > dateTime2)
                    {
                        result = 1;
                        return result;
                    }
                    result = 0;
                    return result;
                }
                catch (Exception ex)
                {
                }
            }
            // string.Compare uses the current culture and is case-sensitive; callers only test the
            // sign of the result.
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Compares as numbers or as text only; this overload never tries dates.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Tests strCheck against patterns separated by ';' or '|', each trimmed. "%" alone matches
        /// anything, "x%" means starts with x, "%x" means ends with x, "%x%" means contains x, and
        /// a pattern without % must equal strCheck exactly, case included. A pattern whose text
        /// without % is empty or longer than the trimmed strCheck is skipped, and a % only in the
        /// middle matches nothing. For example, "Ander%; %berg" matches "Andersson". Blank input on
        /// either side returns false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                int num = 1;
                // The last character is not examined, so a trailing separator adds no empty
                // pattern: "A;B;" and "A;B" both give two slots.
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        num++;
                    }
                }
                string[] array = new string[num];
                for (int j = 0; j < array.Length; j++)
                {
                    array[j] = "";
                }
                short num2 = 0;
                short num3 = 0;
                // The loop stops before the last character, so the two appended separators make
                // sure the final pattern is still closed by one it examines. For example, "A;B"
                // becomes "A;B;;" and is cut at positions 1 and 3.
                strSubStrings += ";;";
                for (int k = 0; k < strSubStrings.Length - 1; k++)
                {
                    if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
                    {
                        array[(int)num2] = strSubStrings.Substring((int)num3, k - num3).Trim();
                        num3 = (short)(k + 1);
                        num2 += 1;
                        if (num2 == array.Length)
                        {
                            break;
                        }
                    }
                }
                for (int l = 0; l < array.Length; l++)
                {
                    if (array[l] == "%")
                    {
                        return true;
                    }
                    if (array[l].Replace("%", "").Length > 0 && array[l].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!array[l].Contains("%") && array[l] == strCheck)
                        {
                            return true;
                        }
                        if (array[l].Substring(array[l].Length - 1, 1) == "%" && array[l].Substring(0, 1) == "%")
                        {
                            array[l] = array[l].Substring(1, array[l].Length - 2);
                            if (strCheck.Contains(array[l]) || strCheck == array[l])
                            {
                                return true;
                            }
                        }
                        else if (array[l].Substring(array[l].Length - 1, 1) == "%")
                        {
                            array[l] = array[l].Substring(0, array[l].Length - 1);
                            if (array[l].Length <= strCheck.Length)
                            {
                                string text = array[l];
                                if (strCheck.Substring(0, text.Length) == text)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (array[l].Substring(0, 1) == "%")
                        {
                            array[l] = array[l].Substring(1, array[l].Length - 1);
                            if (array[l].Length <= strCheck.Length)
                            {
                                string text = array[l];
                                if (strCheck.Substring(strCheck.Length - array[l].Length, text.Length) == text)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Builds an OCR reference from the three numbers, or returns "0" when ocrUse is off. Each
        /// part is placed by its order field (1 to 3), and a part whose order is any other value is
        /// left out. The text is padded and cut to maximumOcrNumber, and then its last two
        /// characters are replaced by a length digit and a Luhn check digit, so the final length
        /// equals the padded and cut length.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!this.ocrUse)
            {
                string result = "0";
                return result;
            }
            string text = "";
            if (this.ocrCustomerNumberOrder == 1)
            {
                text += customerNumber;
            }
            if (this.ocrBillNumberOrder == 1)
            {
                text += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 1)
            {
                text += organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 2)
            {
                text += customerNumber;
            }
            if (this.ocrBillNumberOrder == 2)
            {
                text += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 2)
            {
                text += organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 3)
            {
                text += customerNumber;
            }
            if (this.ocrBillNumberOrder == 3)
            {
                text += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 3)
            {
                text += organisationNumber;
            }
            // Padding first takes a prefix of fillOcrNumber, then adds zeros for any shortfall
            // that remains.
            if (text.Length < (int)this.minimumOcrNumber)
            {
                short num = (short)((int)this.minimumOcrNumber - text.Length);
                if (num > this.fillOcrNumber.Length)
                {
                    num = (short)this.fillOcrNumber.Length;
                }
                text += this.fillOcrNumber.Substring(0, (int)num);
            }
            if (text.Length < (int)this.minimumOcrNumber)
            {
                string text2 = "0000000000000000000000000000000000000000";
                text += text2.Substring(0, (int)this.minimumOcrNumber - text.Length);
            }
            short num2 = this.maximumOcrNumber;
            if (text.Length > (int)num2)
            {
                text = text.Substring(0, (int)num2);
            }
            // The length digit is the second character of the length, which is the units digit for
            // lengths 10 to 99: a length of 12 gives "2". A single-digit length is used whole.
            string text3 = Convert.ToString(text.Length);
            if (text3.Length > 1)
            {
                text3 = text3.Substring(1, 1);
            }
            // The text needs at least two characters here. Example: customer "123" at order 1,
            // bill "4567" at order 2, no organisation part, minimum 8, maximum 25 and an empty
            // fill. "1234567" is zero-padded to "12345670", becomes "1234568" with length digit 8,
            // and GetLuhn appends 2, giving "12345682".
            text = text.Substring(0, text.Length - 2);
            text += text3;
            string result2 = text + this.GetLuhn(text);
            return result2;
        }
        /// <summary>
        /// Removes apostrophes and asterisks from any path. When fileName is true it also removes :
        /// \ / ? " &lt; &gt; |, so directory separators disappear and the result is a single name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            bool flag = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == flag)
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
        /// Returns true when path exists. Otherwise, with createPath set, it asks the user in
        /// selectedLanguage (en, no, de or fi, with Swedish for any other value) whether to create
        /// the directory. Answering No returns false, and a failed create also returns false after
        /// an error message. Without createPath it only shows an invalid-path message and returns
        /// false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            bool flag = true;
            if (Directory.Exists(path))
            {
                bool result = true;
                return result;
            }
            if (createPath == flag)
            {
                string text;
                if (this.selectedLanguage == "en")
                {
                    text = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (this.selectedLanguage == "no")
                {
                    text = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (this.selectedLanguage == "de")
                {
                    text = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    text = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    text = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    bool result = false;
                    return result;
                }
                try
                {
                    Directory.CreateDirectory(path);
                    bool result = true;
                    return result;
                }
                catch (Exception ex)
                {
                    string text2;
                    if (this.selectedLanguage == "en")
                    {
                        text2 = "Could not create directory.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text2 = "Kunne ikke opprette mappen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text2 = "Kunne ikke oprette mappe.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text2 = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        text2 = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    bool result = false;
                    return result;
                }
            }
            string text3;
            if (this.selectedLanguage == "en")
            {
                text3 = "The path is invalid.";
            }
            else if (this.selectedLanguage == "no")
            {
                text3 = "Filbanen er ugyldig.";
            }
            else if (this.selectedLanguage == "de")
            {
                text3 = "Filstien er ugyldig.";
            }
            else if (this.selectedLanguage == "fi")
            {
                text3 = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                text3 = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(text3, GetMessageTitle(text3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }
        /// <summary>
        /// Creates path without asking; any exception from Directory.CreateDirectory turns into
        /// false.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        /// <summary>
        /// Sorts the combo box entries with the same insertion scheme as SortListView, using an
        /// array of strings in which "%&amp;" marks empty slots. Values are compared as numbers
        /// while parsing works and as text otherwise, since the three-argument CompareStrings never
        /// tries dates. The items are rebuilt from their ToString text, so non-string item objects
        /// come back as strings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool flag = true;
            int num = comboBox.Items.Count;
            if (num >= 1)
            {
                bool flag2 = true;
                bool flag3 = true;
                string text = "%&";
                string[] array = new string[(int)num];
                for (int i = 0; i < num; i++)
                {
                    array[i] = text;
                }
                int num2 = 0;
                int num3 = 0;
                for (int j = 0; j < num; j++)
                {
                    for (int k = 0; k < num; k++)
                    {
                        string text2;
                        string text3;
                        if (ascending == flag)
                        {
                            text2 = comboBox.Items[j].ToString();
                            text3 = (text3 = array[k]);
                        }
                        else
                        {
                            text3 = comboBox.Items[j].ToString();
                            text2 = (text2 = array[k]);
                        }
                        string text4 = array[k];
                        if (flag2 == flag)
                        {
                            try
                            {
                                if (this.strDecimal == ".")
                                {
                                    text2 = text2.Replace(",", ".");
                                    text3 = text3.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    text2 = text2.Replace(".", ",");
                                    text3 = text3.Replace(".", ",");
                                }
                                if (k == 0)
                                    Convert.ToDouble(ascending ? text2 : text3);
                            }
                            catch (Exception ex)
                            {
                                num2++;
                                flag2 = ((num2 <= 2) ? flag2 : false);
                            }
                        }
                        if (flag3 == flag)
                        {
                            try
                            {
                                DateTime dateTime = Convert.ToDateTime(text2);
                            }
                            catch (Exception ex2)
                            {
                                num3++;
                                flag3 = ((num3 <= 2) ? flag3 : false);
                            }
                        }
                        if (this.CompareStrings(text2, text3, flag2) < 0 && text4 != text)
                        {
                            for (int l = (int)num - 1; l > k; l--)
                            {
                                array[l] = array[l - 1];
                            }
                            array[k] = comboBox.Items[j].ToString();
                            k = (int)(num + 1);
                        }
                        else if (text4 == text)
                        {
                            array[k] = comboBox.Items[j].ToString();
                            k = (int)(num + 1);
                        }
                    }
                }
                comboBox.Items.Clear();
                // num3 is reused here as the index for refilling the items in sorted order.
                num3 = 0;
                int num5 = (int)num;
                if (0 < num5)
                {
                    do
                    {
                        comboBox.Items.Add(array[num3]);
                        num3++;
                    }
                    while (num3 < num5);
                }
            }
        }
        /// <summary>
        /// Counts divider occurrences in the trimmed phrase and adds one. divider is compared with
        /// single characters, so only a one-character divider can ever match. An empty phrase still
        /// returns 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int num = 0;
            for (int i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    num++;
                }
            }
            return num + 1;
        }
        /// <summary>
        /// Counts space-separated words, and a blank phrase gives 0. Each space counts, so "a  b"
        /// gives 3, and GetWords later drops the empty piece.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;
            int num = 0;
            for (int i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    num++;
                }
            }
            return num + 1;
        }
        /// <summary>
        /// Splits phrase at divider into trimmed pieces, one for each count from CountWords,
        /// keeping empty pieces as "". For example, "a,b" gives "a" and "b", "a," gives "a" and "",
        /// and an empty phrase gives a single "". num2 is the length of the current piece, so at a
        /// divider it equals the number of characters since num3.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short num = (short)this.CountWords(phrase, divider);
            if (num == 0)
            {
                return new string[]
				{
					""
				};
            }
            string[] array = new string[(int)num];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = "";
            }
            int num2 = -1;
            int num3 = 0;
            int num4 = 0;
            int j = 0;
            if (0 < phrase.Length)
            {
                do
                {
                    num2++;
                    if (phrase.Substring(j, 1).Contains(divider))
                    {
                        if (num2 >= 0)
                        {
                            array[num4] = phrase.Substring(num3, num2);
                            array[num4] = array[num4].Trim();
                            num4++;
                        }
                        if (num4 == this.CountWords(phrase, divider))
                        {
                            return array;
                        }
                        num3 = j + 1;
                        num2 = -1;
                    }
                    j++;
                }
                while (j < phrase.Length);
            }
            if (phrase.Length > 0)
            {
                array[num4] = phrase.Substring(num3, num2 + 1).Trim();
            }
            return array;
        }
        /// <summary>
        /// Splits on spaces and skips the empty pieces that runs of spaces produce. The scan starts
        /// at index 1 with num at 0 because the first character of a trimmed phrase is never a
        /// space. For "a  b", the array starts with three slots, the second space adds nothing
        /// because num is 0 there, and Resize trims the result to "a" and "b".
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int num = 0;
            string[] array = new string[this.CountWords(phrase)];
            int num2 = 0;
            int num4 = 0;
            int i = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    num++;
                    if (phrase.Substring(i, 1).Contains(" "))
                    {
                        if (num != 0)
                        {
                            array[num4] = phrase.Substring(num2, num);
                            num4++;
                        }
                        if (num4 == this.CountWords(phrase))
                        {
                            return array;
                        }
                        num2 = i + 1;
                        num = -1;
                    }
                    i++;
                }
                while (i < phrase.Length);
            }
            array[num4] = phrase.Substring(num2, num + 1);
            Array.Resize(ref array, num4 + 1);
            return array;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private AdvancedSearchAgreement.UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
            {
                return AdvancedSearchAgreement.UserAccess.None;
            }
            if (i == 1)
            {
                return AdvancedSearchAgreement.UserAccess.Limited;
            }
            if (i == 2)
            {
                return AdvancedSearchAgreement.UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return AdvancedSearchAgreement.UserAccess.None;
        }
        /// <summary>
        /// Counts ';' in the trimmed phrase and adds one; the result sizes the array in
        /// GetServerStringArray.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int num = 0;
            for (int i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    num++;
                }
            }
            return num + 1;
        }
        /// <summary>
        /// Splits phrase at ';' into trimmed entries and keeps empty ones, so "a;;b" gives "a", ""
        /// and "b". The scan starts at index 1, as in the space-only GetWords, so a ';' in the
        /// first position is not treated as a separator. Blank input gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] array = new string[this.CountServerStrings(phrase)];
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            int i = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    num2++;
                    if (phrase.Substring(i, 1).Contains(";"))
                    {
                        if (num2 >= 0)
                        {
                            array[num4] = phrase.Substring(num3, num2);
                            array[num4] = array[num4].Trim();
                            num4++;
                        }
                        if (num4 == this.CountServerStrings(phrase))
                        {
                            return array;
                        }
                        num3 = i + 1;
                        num2 = -1;
                    }
                    i++;
                }
                while (i < phrase.Length);
            }
            array[num4] = phrase.Substring(num3, num2 + 1).Trim();
            return array;
        }
    }
}
