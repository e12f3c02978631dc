/*
 * Helpers for the ChangePassword form that check the header string of binary files, write the two
 * file-setting values, clean and create paths, compute and check Luhn digits, build an OCR
 * reference, sort ListView and ComboBox contents, match text against wildcard lists, and split
 * strings into words or server entries. Both sort helpers fill a buffer of "%&" placeholder slots
 * by insertion and compare through CompareStrings, which tries numbers, then dates, then text.
 * CreateOCR builds its digits from the ocr* fields and finishes with GetLuhn, and CheckLuhn
 * accepts what GetLuhn appends. Shared form state read here includes strDecimal, selectedLanguage,
 * mainDirectory and the OCR settings.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
    public partial class ChangePassword : Form
    {
        /// <summary>
        /// Returns true only when the file opens read-only and its first length-prefixed string is
        /// exactly "Users". A missing file, an empty file or an unreadable length prefix throws,
        /// and the catch turns that into false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                // ReadString expects the 7-bit encoded length prefix that
                // BinaryWriter.Write(string) produces, so the header must have been written that
                // way.
                if (binaryReader.ReadString() != "Users")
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
                    // If the FileStream constructor threw, fileStream is still null, so Close
                    // throws a NullReferenceException that the inner catch swallows.
                    fileStream.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest but compares only the first eight characters, so any header
        /// starting with "Settings" passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                // A header shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which ends in false.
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
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Creates or truncates Ekonomi.bin by plain concatenation with mainDirectory, so
        /// mainDirectory must already end with a path separator. Writes two length-prefixed
        /// strings: the flag, then fileNameFileSettings.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            try
            {
                bool flag = useAdvancedFileSettings;
                // bool.ToString gives "True" or "False", so a reader must use ReadString and parse
                // the text, not ReadBoolean.
                binaryWriter.Write(flag.ToString());
                // A null fileNameFileSettings makes BinaryWriter.Write throw
                // ArgumentNullException, and the method returns false.
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for a null or empty name and the name unchanged for a null or empty
        /// extension.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            bool flag1 = true;
            if (string.IsNullOrEmpty(fileName))
                return "";
            if (string.IsNullOrEmpty(extension))
                return fileName;
            // Dots are stripped, so ".txt" and "txt" both give "name.txt".
            extension = extension.Replace(".", "");
            int index;
            if (removeOtherExtensions == flag1)
            {
                // Cuts at the first '.' anywhere in the string: "report.old.bak" with "txt"
                // becomes "report.txt", or "report.old.bak.txt" when removeOtherExtensions is
                // false.
                for (index = 0; index < fileName.Length; ++index)
                {
                    if (fileName.Substring(index, 1) == ".")
                    {
                        fileName = fileName.Substring(0, index);
                        break;
                    }
                }
            }
            return fileName + "." + extension;
        }

        /// <summary>
        /// Luhn check: dashes and spaces are dropped, then digits are read right to left with
        /// weights 1, 2, 1, 2 and so on. A product above 9 adds its digit sum (product minus 9).
        /// The input is valid when the total is a multiple of ten. Example "18": 8*1=8, 1*2=2,
        /// total 10, so true. An empty string gives a total of 0 and also returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            bool flag1 = true;
            int length = strValue.Length;
            short num1;
            short num2 = 0;
            short num3 = 0;
            num1 = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;
            int num4;
            for (num4 = length; num4 > 0; --num4)
            {
                try
                {
                    // Any character other than a digit after stripping, such as a letter or '+',
                    // makes Convert.ToInt16 throw, and the whole check returns false.
                    num3 = (short)((int)Convert.ToInt16(strValue.Substring(num4 - 1, 1)) * (int)num1);
                }
                catch (Exception ex)
                {
                    return false;
                }
                if ((int)num3 > 9)
                    num2 = (short)((int)num2 + (int)num3 - 9);
                else
                    num2 = (short)((int)num3 + (int)num2);
                num1 = (short)((int)num1 + 1);
                // The weight goes 1 to 2, then 2 to 3, and 3 is reset to 1, so the weight
                // alternates.
                num1 = num1 != (short)3 ? num1 : (short)1;
            }
            // The total is never negative, so a decimal text ending in "0" means the total is
            // divisible by ten.
            return Convert.ToString((int)num2).EndsWith("0") == flag1;
        }

        /// <summary>
        /// Computes the check digit to append. The weight starts at 2 because the appended digit
        /// will take the weight-1 position that CheckLuhn reads first. Returns "E" when a character
        /// other than a digit is found.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int length = strValue.Length;
            short num1;
            short num2 = 0;
            short num3;
            short index;
            short num4 = 0;
            // Example "1": 1*2=2, total 2, so the check digit is 10-2=8, and CheckLuhn accepts
            // "18".
            num1 = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;
            for (index = (short)length; index > 0; --index)
            {
                try
                {
                    num4 = (short)((int)Convert.ToInt16(strValue.Substring((int)index - 1, 1)) * (int)num1);
                }
                catch (Exception ex)
                {
                    return "E";
                }
                if ((int)num4 > 9)
                    num2 = (short)((int)num2 + (int)num4 - 9);
                else
                    num2 = (short)((int)num4 + (int)num2);
                num1 = (short)((int)num1 + 1);
                num1 = num1 != (short)3 ? num1 : (short)1;
            }
            string text1 = Convert.ToString((int)num2);
            string text2 = text1.Substring(text1.Length - 1, 1);
            // The check digit is ten minus the last decimal digit of the total. A total ending in
            // 0, such as 20, gives 10, which the next line maps to 0.
            num3 = (short)((int)(short)10 - (int)Convert.ToInt16(text2));
            num3 = num3 != (short)10 ? num3 : (short)0;
            return Convert.ToString((int)num3);
        }

        /// <summary>
        /// Insertion sort of the rows by the text of column indexColumn. A buffer the size of the
        /// list starts as "%&amp;" placeholder items. Each source row scans the buffer from the
        /// start and is placed either before the first filled slot it sorts ahead of, shifting the
        /// rest right, or into the first placeholder. The comparisons are O(n²), and the list is
        /// rebuilt from the buffer at the end.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            bool flag1 = true;
            int num1 = listView.Items.Count;
            if (num1 < 1)
                return;
            int index1 = 0;
            string Value1 = "%&";
            // The column count is taken from the first row, so every row is expected to have at
            // least as many sub-items.
            int count = (int)(short)listView.Items[0].SubItems.Count;
            ListViewItem[] listViewItemArray = new ListViewItem[num1];
            int index2;
            for (index2 = 0; index2 < num1; ++index2)
            {
                // A new ListViewItem already holds its own text as sub-item 0, so each buffer item
                // ends with count+1 sub-items. This is why CloneListViewItem copies Count-1 of
                // them.
                listViewItemArray[index2] = new ListViewItem();
                listViewItemArray[index2].Text = Value1;
                for (int index3 = count; index3 > 0; --index3)
                    listViewItemArray[index2].SubItems.Add(Value1);
            }
            int num2 = 0;
            int num3 = 0;
            bool flag2 = true;
            bool flag3 = true;
            // With Sorting set, ListView.Items.Add would insert in its own order, so sorting is
            // switched off before the buffer is added back.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            for (; index1 < num1; ++index1)
            {
                for (index2 = 0; index2 < num1; ++index2)
                {
                    string Value2;
                    string Value3;
                    if (ascending == flag1)
                    {
                        // For descending order the source and buffer values swap operands, so a
                        // "less than" result from CompareStrings means "greater than".
                        Value2 = listView.Items[index1].SubItems[(int)indexColumn].Text;
                        Value3 = listViewItemArray[index2].SubItems[(int)indexColumn].Text;
                    }
                    else
                    {
                        Value3 = listView.Items[index1].SubItems[(int)indexColumn].Text;
                        Value2 = listViewItemArray[index2].SubItems[(int)indexColumn].Text;
                    }
                    // Value4 keeps the buffer text before decimal normalization and shows whether
                    // the slot is still a placeholder. A real cell whose text is exactly "%&"
                    // cannot be told apart from an empty slot.
                    string Value4 = listViewItemArray[index2].SubItems[(int)indexColumn].Text;
                    if (flag2 == flag1)
                    {
                        try
                        {
                            // Decimal separators are made to match strDecimal before parsing.
                            // Value2 and Value3 are both normalized before CompareStrings gets
                            // them.
                            if (strDecimal == ".")
                            {
                                Value2 = Value2.Replace(",", ".");
                                Value3 = Value3.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                Value2 = Value2.Replace(".", ",");
                                Value3 = Value3.Replace(".", ",");
                            }
                            // The source value is parsed only at buffer position 0, so each row is
                            // tested once. The parsed value is thrown away, and only the exception
                            // counts.
                            if (index2 == 0)
                                Convert.ToDouble(ascending ? Value2 : Value3);
                        }
                        catch (Exception ex)
                        {
                            ++num2;
                            // Number comparison stays on until a third source value fails to
                            // parse. With "1","x","y","z", it switches off at "z". Until then
                            // CompareStrings still falls back to dates or text on each failure.
                            flag2 = num2 <= 2 ? flag2 : false;
                        }
                    }
                    // Date detection follows the same three-failure rule, tested once per row at
                    // position 0.
                    if (flag3 == flag1 && index2 == 0)
                    {
                        try
                        {
                            DateTime dateTime = Convert.ToDateTime(ascending ? Value2 : Value3);
                        }
                        catch (Exception ex)
                        {
                            ++num3;
                            flag3 = num3 <= 2 ? flag3 : false;
                        }
                    }
                    if ((int)this.CompareStrings(Value2, Value3, flag2, flag3) < 0 && Value4 != Value1)
                    {
                        // Shifting runs from the end toward index2. The last slot is always still
                        // a placeholder, because fewer than num1 rows have been placed.
                        int index3 = num1 - 1;
                        if (index3 > index2)
                        {
                            do
                            {
                                this.CloneListViewItem(listViewItemArray[index3], listViewItemArray[index3 - 1]);
                                --index3;
                            }
                            while (index3 > index2);
                        }
                        // Only text is copied into the buffer item. Normalized separators affect
                        // the comparison only, and the stored cell keeps its original text.
                        this.CloneListViewItem(listViewItemArray[index2], listView.Items[index1]);
                        // Setting index2 past the end stops the inner scan once the row is placed.
                        index2 = num1 + 1;
                    }
                    else if (Value4 == Value1)
                    {
                        this.CloneListViewItem(listViewItemArray[index2], listView.Items[index1]);
                        index2 = num1 + 1;
                    }
                }
            }
            // The original ListViewItem objects are replaced by the buffer items, so only their
            // text and sub-item text carry over.
            listView.Items.Clear();
            int index4;
            for (index4 = 0; index4 < num1; ++index4)
                listView.Items.Add(listViewItemArray[index4]);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies text from item2 into item1 (target first). Sub-item 0 is the item text, so the
        /// loop copies it again. Any exception, such as a source with fewer sub-items, is
        /// swallowed, and the rest of item1 stays unchanged.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int index = 0; index < item1.SubItems.Count - 1; ++index)
                    item1.SubItems[index].Text = item2.SubItems[index].Text;
            }
            catch (Exception ex)
            {
            }
        }

        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool flag = true;
            // If a number parse fails, dates are tried next when tryDate is set, then text.
            if (tryDouble == flag)
            {
                try
                {
                    double num1 = Convert.ToDouble(string1);
                    double num2 = Convert.ToDouble(string2);
                    return num1 < num2 ? (short)-1 : (num1 > num2 ? (short)1 : (short)0);
                }
                catch (Exception ex)
                {
                }
            }
            if (tryDate == flag)
            {
                try
                {
                    DateTime dateTime1;
                    DateTime dateTime2 = dateTime1 = Convert.ToDateTime(string1);
                    DateTime dateTime3;
                    DateTime dateTime4 = dateTime3 = Convert.ToDateTime(string2);
                    return dateTime1 < dateTime3 ? (short)-1 : (dateTime1 > dateTime3 ? (short)1 : (short)0);
                }
                catch (Exception ex)
                {
                }
            }
            // string.Compare is culture-sensitive and may return any negative or positive value.
            // Callers test only for less than zero.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Dates are never tried in this overload. Only a number comparison, then a text
        /// comparison, decides the order.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any entry of a list separated by ';' or
        /// '|'. An entry "%" matches anything, "x%" means starts with, "%x" ends with, "%x%"
        /// contains, and an entry without '%' must be equal. Matching is case-sensitive. A '%' in
        /// the middle of an entry never matches. Null arguments throw on Trim.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
                return false;
            strCheck = strCheck.Trim();
            string[] strArray = new string[1];
            int length = 1;
            int index1;
            // The last character is not counted, so a trailing separator adds no entry. "a;b;"
            // counts two entries.
            for (index1 = 0; index1 < strSubStrings.Length - 1; ++index1)
            {
                if (strSubStrings.Substring(index1, 1) == ";" || strSubStrings.Substring(index1, 1) == "|")
                    ++length;
            }
            strArray = new string[length];
            int index2;
            for (index2 = 0; index2 < strArray.Length; ++index2)
                strArray[index2] = "";
            short index3 = 0;
            int num = 0;
            // The two appended separators ensure the final entry is ended by a separator that the
            // loop, which stops one character early, still inspects. "a;b" becomes "a;b;;" and
            // yields "a" and "b".
            strSubStrings = strSubStrings + ";;";
            for (index1 = 0; index1 < strSubStrings.Length - 1; ++index1)
            {
                if (strSubStrings.Substring(index1, 1) == ";" || strSubStrings.Substring(index1, 1) == "|")
                {
                    strArray[(int)index3] = strSubStrings.Substring(num, index1 - num).Trim();
                    num = (int)(short)((int)(short)index1 + 1);
                    index3 = (short)((int)index3 + 1);
                    if ((int)index3 == strArray.Length)
                        break;
                }
            }
            for (index2 = 0; index2 < strArray.Length; ++index2)
            {
                if (strArray[index2] == "%")
                    return true;
                // Entries that are longer than strCheck without their '%' are skipped, which also
                // keeps the Substring calls below in range.
                if (strArray[index2].Replace("%", "").Length > 0 && strArray[index2].Replace("%", "").Length <= strCheck.Length)
                {
                    if (!strArray[index2].Contains("%") && strArray[index2] == strCheck)
                        return true;
                    // Example: entry "%ab%" against "xaby" is cut to "ab" and matches by
                    // containment.
                    if (strArray[index2].Substring(strArray[index2].Length - 1, 1) == "%" && strArray[index2].Substring(0, 1) == "%")
                    {
                        strArray[index2] = strArray[index2].Substring(1, strArray[index2].Length - 2);
                        if (strCheck.Contains(strArray[index2]) || strCheck == strArray[index2])
                            return true;
                    }
                    else if (strArray[index2].Substring(strArray[index2].Length - 1, 1) == "%")
                    {
                        strArray[index2] = strArray[index2].Substring(0, strArray[index2].Length - 1);
                        if (strArray[index2].Length <= strCheck.Length)
                        {
                            string str = strArray[index2];
                            // Example: entry "ab%" against "abcd" compares the first two
                            // characters and matches.
                            if (strCheck.Substring(0, str.Length) == str)
                                return true;
                        }
                    }
                    else if (strArray[index2].Substring(0, 1) == "%")
                    {
                        strArray[index2] = strArray[index2].Substring(1, strArray[index2].Length - 1);
                        if (strArray[index2].Length <= strCheck.Length)
                        {
                            string str = strArray[index2];
                            // Compares the tail of strCheck with the same length as the entry
                            // without its '%'.
                            if (strCheck.Substring(strCheck.Length - strArray[index2].Length, str.Length) == str)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns "0" when OCR is off. Otherwise it joins the customer, bill and organisation
        /// numbers in positions 1, 2 and 3, taken from their order fields. A part whose order is
        /// none of these is left out, and parts sharing a position follow customer, bill,
        /// organisation. The result is padded to the minimum, cut to the maximum, and its last two
        /// characters are replaced by a length digit and a Luhn digit, so the final length equals
        /// the padded, cut length.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!this.ocrUse)
                return "0";
            string str1 = "";
            if ((int)this.ocrCustomerNumberOrder == 1)
                str1 = str1 + customerNumber;
            if ((int)this.ocrBillNumberOrder == 1)
                str1 = str1 + billNumber;
            if ((int)this.ocrOrganisationNumberOrder == 1)
                str1 = str1 + organisationNumber;
            if ((int)this.ocrCustomerNumberOrder == 2)
                str1 = str1 + customerNumber;
            if ((int)this.ocrBillNumberOrder == 2)
                str1 = str1 + billNumber;
            if ((int)this.ocrOrganisationNumberOrder == 2)
                str1 = str1 + organisationNumber;
            if ((int)this.ocrCustomerNumberOrder == 3)
                str1 = str1 + customerNumber;
            if ((int)this.ocrBillNumberOrder == 3)
                str1 = str1 + billNumber;
            if ((int)this.ocrOrganisationNumberOrder == 3)
                str1 = str1 + organisationNumber;
            if (str1.Length < (int)this.minimumOcrNumber)
            {
                // Padding comes first from fillOcrNumber, limited to its length, and then from
                // zeros at the next step.
                short length = (short)((int)this.minimumOcrNumber - str1.Length);
                if ((int)length > this.fillOcrNumber.Length)
                    length = (short)this.fillOcrNumber.Length;
                str1 += this.fillOcrNumber.Substring(0, (int)length);
            }
            if (str1.Length < (int)this.minimumOcrNumber)
                str1 += "0000000000000000000000000000000000000000".Substring(0, (int)this.minimumOcrNumber - str1.Length);
            short maximumOcrNumber = this.maximumOcrNumber;
            if ((int)str1.Length > (int)maximumOcrNumber)
                str1 = str1.Substring(0, (int)maximumOcrNumber);
            // The length digit is the second character of the length text, which is the ones digit
            // for lengths 10 to 99.
            string str2 = Convert.ToString(str1.Length);
            if (str2.Length > 1)
                str2 = str2.Substring(1, 1);
            // Example: customer "123" at position 1 and bill "4567" at position 2 give "1234567",
            // length 7. The last two characters are dropped and "7" is added, giving "123457".
            // GetLuhn gives a total of 26, so the check digit is 4 and the result is "1234574".
            // Fewer than two characters here makes Substring throw.
            string strValue = str1.Substring(0, str1.Length - 2) + str2;
            // A character other than a digit in any part makes GetLuhn return "E", so the
            // reference then ends in "E".
            return strValue + this.GetLuhn(strValue);
        }

        /// <summary>
        /// Quotes and '*' are always removed. In file-name mode, ':' , '\\', '/', '?', '"', '&lt;',
        /// '&gt;' and '|' are removed as well, so the result contains no directory separators.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            bool flag1 = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == flag1)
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
        /// Returns true at once for an existing directory. Otherwise it either asks to create the
        /// directory or reports an invalid path. Message text is chosen by selectedLanguage, and
        /// any code not listed uses the last branch.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            bool flag = true;
            if (Directory.Exists(path))
                return true;
            if (createPath == flag)
            {
                string format;
                if (this.selectedLanguage == "en")
                    format = "The specified directory '{0} does not exist. Do you want to create this directory?";
                else if (this.selectedLanguage == "no")
                    format = "Den angitte mappen '{0}' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (this.selectedLanguage == "de")
                    format = "Den angivne mappe '{0}' eksisterer ikke. Vil du oprette denne mappe?";
                else if (this.selectedLanguage == "fi")
                    format = "Määritettyä hakemistoa '{0}' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    format = "Den angivna katalogen '{0}' existerar inte. Vill du skapa denna katalog?";
                // Answering No returns false without creating anything. The question box is owned
                // by this form.
                if (MessageBox.Show((IWin32Window)this, string.Format(format, (object)path), this.GetMessageTitle(string.Format(format, (object)path)), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                try
                {
                    // CreateDirectory also creates missing parent directories.
                    Directory.CreateDirectory(path);
                    return flag;
                }
                catch (Exception ex)
                {
                    string text;
                    if (this.selectedLanguage == "en")
                        text = "Could not create directory.";
                    else if (this.selectedLanguage == "no")
                        text = "Kunne ikke opprette mappen.";
                    else if (this.selectedLanguage == "de")
                        text = "Kunne ikke oprette mappe.";
                    else if (this.selectedLanguage == "fi")
                        text = "Hakemistoa ei voitu luoda.";
                    else
                        text = "Kunde inte skapa katalogen.";
                    int num = (int)MessageBox.Show(text, this.GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string text;
                if (this.selectedLanguage == "en")
                    text = "The path is invalid.";
                else if (this.selectedLanguage == "no")
                    text = "Filbanen er ugyldig.";
                else if (this.selectedLanguage == "de")
                    text = "Filstien er ugyldig.";
                else if (this.selectedLanguage == "fi")
                    text = "Hakemistoa ei voitu luoda.";
                else
                    text = "Sökvägen är ogiltig.";
                int num = (int)MessageBox.Show(text, this.GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Same existence check and creation as ValidPath, but silent. Any exception returns false.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
                return true;
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Same placeholder insertion sort as SortListView, applied to the items' ToString texts.
        /// The combo box is refilled with those strings, so items that were other objects come back
        /// as strings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool flag = true;
            int index1 = (int)(short)comboBox.Items.Count;
            if (index1 < 1)
                return;
            string[] strArray = new string[(int)(short)index1];
            string Value1 = "%&";
            int num1 = (int)(short)index1;
            int index2;
            for (index2 = 0; index2 < num1; ++index2)
                strArray[index2] = Value1;
            int index3 = 0;
            int index4 = 0;
            int index5 = 0;
            bool tryDouble = true;
            bool flag2 = true;
            for (; index5 < (int)(short)index1; ++index5)
            {
                for (int index6 = 0; index6 < (int)(short)index1; ++index6)
                {
                    string Value2;
                    string Value3;
                    if (ascending == flag)
                    {
                        Value2 = comboBox.Items[index5].ToString();
                        Value3 = strArray[index6];
                    }
                    else
                    {
                        Value3 = comboBox.Items[index5].ToString();
                        Value2 = strArray[index6];
                    }
                    string Value4 = strArray[index6];
                    if (tryDouble == flag)
                    {
                        try
                        {
                            if (this.strDecimal == ".")
                            {
                                Value2 = Value2.Replace(",", ".");
                                Value3 = Value3.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                Value2 = Value2.Replace(".", ",");
                                Value3 = Value3.Replace(".", ",");
                            }
                            if (index6 == 0)
                                Convert.ToDouble(ascending ? Value2 : Value3);
                        }
                        catch (Exception ex)
                        {
                            ++index3;
                            tryDouble = index3 <= 2 ? tryDouble : false;
                        }
                    }
                    if (flag2 == flag)
                    {
                        try
                        {
                            DateTime dateTime = Convert.ToDateTime(Value2);
                        }
                        catch (Exception ex)
                        {
                            ++index4;
                            flag2 = index4 <= 2 ? flag2 : false;
                        }
                    }
                    // The three-argument CompareStrings is used, so only number and text
                    // comparison decide the order.
                    if ((int)this.CompareStrings(Value2, Value3, tryDouble) < 0 && Value4 != Value1)
                    {
                        int index7;
                        for (index7 = (short)index1 - 1; index7 > index6; --index7)
                            strArray[index7] = strArray[index7 - 1];
                        // The original ToString text is stored, not the separator-normalized copy
                        // used for comparing.
                        strArray[index6] = comboBox.Items[index5].ToString();
                        index6 = (int)(short)index1 + 1;
                    }
                    else if (Value4 == Value1)
                    {
                        strArray[index6] = comboBox.Items[index5].ToString();
                        index6 = (int)(short)index1 + 1;
                    }
                }
            }
            comboBox.Items.Clear();
            int num3 = (int)(short)index1;
            for (int index6 = 0; index6 < num3; ++index6)
                comboBox.Items.Add((object)strArray[index6]);
        }

        /// <summary>
        /// Counts single-character occurrences of divider and adds one. An empty phrase gives 1,
        /// each adjacent divider counts, and a divider longer than one character never matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int index1 = -1;
            int length = phrase.Length;
            int num = 0;
            for (index1 = 0; index1 < length; ++index1)
            {
                if (phrase.Substring(index1, 1) == divider)
                    ++num;
            }
            return num + 1;
        }

        /// <summary>
        /// Space-separated count. An empty or blank phrase gives 0. Each space counts, so "a  b"
        /// gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return 0;
            int index1 = -1;
            int length = phrase.Length;
            int num = 0;
            for (index1 = 0; index1 < length; ++index1)
            {
                if (phrase.Substring(index1, 1) == " ")
                    ++num;
            }
            return num + 1;
        }

        /// <summary>
        /// Splits on the one-character divider and trims each piece. Empty fields are kept: "a,,b"
        /// gives {"a","","b"} and "a," gives {"a",""}. An empty phrase gives {""}.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short num1 = (short)this.CountWords(phrase, divider);
            if (num1 == (short)0)
                return new string[1] { "" };
            string[] strArray = new string[(int)num1];
            int index1;
            for (index1 = 0; index1 < strArray.Length; ++index1)
                strArray[index1] = "";
            int length1 = -1;
            int startIndex = 0;
            int index2 = 0;
            int index3 = 0;
            // After a split, length is set to -1 so that the next increment starts the new word
            // at length 0.
            for (; index3 < phrase.Length; ++index3)
            {
                ++length1;
                if (phrase.Substring(index3, 1).Contains(divider))
                {
                    if (length1 >= 0)
                    {
                        strArray[index2] = phrase.Substring(startIndex, length1);
                        strArray[index2] = strArray[index2].Trim();
                        ++index2;
                    }
                    if (index2 == this.CountWords(phrase, divider))
                        return strArray;
                    startIndex = index3 + 1;
                    length1 = -1;
                }
            }
            // The text after the last divider becomes the final entry. Its length is length1+1
            // because the counter trails the scan by one.
            if (phrase.Length > 0)
                strArray[index2] = phrase.Substring(startIndex, length1 + 1).Trim();
            return strArray;
        }

        /// <summary>
        /// Splits on spaces. The scan starts at index 1, so the first character always belongs to
        /// the first word. An empty phrase gives an empty array. Example: "a  b" gives {"a","b"}.
        /// Tabs and other whitespace are not separators.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return new string[0];
            string[] strArray = new string[this.CountWords(phrase)];
            int index1 = 0;
            int startIndex = 0;
            int index2 = 0;
            int index3 = 1;
            for (; index3 < phrase.Length; ++index3)
            {
                ++index1;
                // Consecutive spaces produce no empty words; the slots CountWords counted for
                // them are cut off at the end.
                if (phrase.Substring(index3, 1).Contains(" "))
                {
                    if (index1 != 0)
                    {
                        strArray[index2] = phrase.Substring(startIndex, index1);
                        ++index2;
                    }
                    if (index2 == this.CountWords(phrase))
                        return strArray;
                    startIndex = index3 + 1;
                    index1 = -1;
                }
            }
            strArray[index2] = phrase.Substring(startIndex, index1 + 1);
            // The array is cut down to the words actually filled, which drops the slots counted
            // for extra spaces.
            Array.Resize(ref strArray, index2 + 1);
            return strArray;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
        /// returns None.
        /// </summary>
        private ChangePassword.UserAccess ConvertToUserAccess(short i)
        {
            if (i == (short)0)
                return ChangePassword.UserAccess.None;
            if (i == (short)1)
                return ChangePassword.UserAccess.Limited;
            if (i == (short)2)
                return ChangePassword.UserAccess.Full;
            int num = (int)MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return ChangePassword.UserAccess.None;
        }

        /// <summary>
        /// Counts ';' in the trimmed phrase and adds one, so an empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int index1 = -1;
            int length = phrase.Length;
            int num = 0;
            for (index1 = 0; index1 < length; ++index1)
            {
                if (phrase.Substring(index1, 1) == ";")
                    ++num;
            }
            return num + 1;
        }

        /// <summary>
        /// Splits on ';' into trimmed entries and keeps empty fields: "a;;b" gives {"a","","b"}. A
        /// blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
                return new string[0];
            string[] strArray = new string[this.CountServerStrings(phrase)];
            int length = 0;
            int startIndex = 0;
            int index = 0;
            int index2 = 1;
            // The scan starts at index 1 with length 0, so the first character is always taken as
            // part of the first entry.
            for (; index2 < phrase.Length; ++index2)
            {
                ++length;
                if (phrase.Substring(index2, 1).Contains(";"))
                {
                    if (length >= 0)
                    {
                        strArray[index] = phrase.Substring(startIndex, length);
                        strArray[index] = strArray[index].Trim();
                        ++index;
                    }
                    if (index == this.CountServerStrings(phrase))
                        return strArray;
                    startIndex = index2 + 1;
                    length = -1;
                }
            }
            // The text after the last ';' becomes the final entry, and it is trimmed too.
            strArray[index] = phrase.Substring(startIndex, length + 1).Trim();
            return strArray;
        }
    }
}
