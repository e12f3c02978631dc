/*
 * Helper routines for the DocumentSearch form: header checks on binary files, saving two settings,
 * file-name and directory handling with prompts in the chosen language, Luhn check digits and OCR
 * reference building, sorting of ListView and ComboBox contents, wildcard pattern matching, and
 * splitting of delimited strings. SortListView and SortComboBox both order values through
 * CompareStrings, which picks a numeric, date or text comparison. CreateOCR ends by calling
 * GetLuhn, and CheckLuhn validates numbers built that way. GetWords and GetServerStringArray size
 * their arrays with CountWords and CountServerStrings. The routines read form fields such as
 * strDecimal, selectedLanguage, mainDirectory and the ocr settings rather than taking them as
 * parameters.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DocumentSearch : Form
    {
        /// <summary>
        /// Returns true only when the file opens for reading and its first value, read as a
        /// length-prefixed BinaryReader string, equals "Users" exactly. Any failure is caught and
        /// gives false, such as a missing file, a file too short to hold the prefix and text, or a
        /// bad prefix.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                string stringTest = binaryReader.ReadString();

                if (stringTest != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception ex)
            {
                // fileStream is still null when the constructor itself threw, so this Close can
                // throw in turn; the inner catch swallows that so the method still returns false.
                try
                {
                    fileStream.Close();
                }
                catch (Exception ex2)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters of the leading string
        /// must be "Settings", so a header of "Settings" followed by more text also passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                string stringTest = binaryReader.ReadString();
                // A header shorter than eight characters makes Substring throw, which lands in the
                // catch and returns false instead of escaping.
                if (stringTest.Substring(0, 8) != "Settings")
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
                return false;
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Overwrites Ekonomi.bin in mainDirectory with two length-prefixed strings in this order:
        /// the flag as text ("True" or "False") and then the file name. A reader must take them
        /// back in the same order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // The name is joined by plain concatenation, so mainDirectory has to end with a
            // directory separator for the file to land inside that directory.
            FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            try
            {
                binaryWriter.Write(this.useAdvancedFileSettings.ToString());
                binaryWriter.Write(this.fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Appends extension to fileName after a single dot, and strips any dots from extension, so
        /// ".pdf" and "pdf" act alike. With removeOtherExtensions the name is first cut at its
        /// first dot anywhere in the string: "report.v2.txt" with "pdf" gives "report.pdf", and
        /// without it gives "report.v2.txt.pdf". An empty name gives "", and an empty extension
        /// returns the name unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool removeOtherExt = true;
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == removeOtherExt)
            {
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
        /// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are
        /// removed, then digits are walked from the right with weights 1, 2, 1, 2 and so on. A
        /// weighted digit above 9 has 9 subtracted, which equals adding its two digits. The number
        /// passes when the sum ends in 0; for example 79927398713 sums to 70. Any non-digit makes
        /// Convert throw and gives false, and an empty string leaves the sum at 0 and passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            bool cLeft = true;
            Int16 multiply = 1;
            Int16 total = 0;
            Int16 multTotal = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;
            for (int i = length; i > 0; i--)
            {
                try
                {
                    multTotal = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * multiply);
                }
                catch (Exception ex)
                {
                    return false;
                }
                if (multTotal > 9)
                {
                    total = (short)(total + multTotal - 9);
                }
                else
                {
                    total = (short)(multTotal + total);
                }
                // The weight cycles 1, 2, 1: stepping past 2 gives 3, which is reset to 1.
                int num = multiply + 1;
                if (num != 3)
                {
                    multiply = Convert.ToInt16(num);
                }
                else
                {
                    multiply = 1;
                }
            }
            return Convert.ToString(total).EndsWith("0") == cLeft;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. The walk is the same as in
        /// CheckLuhn, but it starts with weight 2 on the rightmost digit, because the digit still
        /// to be appended will take weight 1. For "7992739871" the sum is 67, and its last digit 7
        /// gives 10 - 7 = 3. A non-digit returns "E" instead of a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            Int16 multiply = 2;
            Int16 multTotal = 0;
            Int16 total2 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;
            for (int i = length; i > 0; i--)
            {
                try
                {
                    multTotal = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * multiply);
                }
                catch (Exception ex)
                {
                    return "E";
                }
                if (multTotal > 9)
                {
                    total2 = (short)(total2 + multTotal - 9);
                }
                else
                {
                    total2 = (short)(multTotal + total2);
                }
                int num2 = multiply + 1;
                if (num2 != 3)
                {
                    multiply = Convert.ToInt16(num2);
                }
                else
                {
                    multiply = 1;
                }
            }
            // Only the last decimal digit of the sum matters. The check digit is 10 minus it, and
            // a sum ending in 0 would give 10, which the next step maps to 0.
            string total = Convert.ToString(total2);
            string totalFinal = total.Substring(total.Length - 1, 1);
            total2 = Convert.ToInt16(10 - Convert.ToInt16(totalFinal));
            if (total2 == 10)
            {
                total2 = 0;
            }
            return Convert.ToString(total2);
        }

        /// <summary>
        /// Sorts the rows of listView by the text in column indexColumn with an insertion sort into
        /// a scratch array, then replaces the list's items with the sorted copies. Scratch slots
        /// start filled with the marker "%&amp;", and placed rows stay packed at the front. For
        /// each source row, the scan either finds a placed row it should precede, shifts the tail
        /// right and writes there, or reaches the first marker slot and appends. An empty list is
        /// left untouched.
        /// </summary>
        private void SortListView(ListView listView, Int16 indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int num = listView.Items.Count;
            if (num >= 1)
            {
                short num2 = (short)listView.Items[0].SubItems.Count;
                bool tryDouble = true;
                bool tryDate = true;
                // The control's own sorting is switched off so that it does not reorder the rows
                // added back below.
                listView.Sorting = SortOrder.None;
                // The wait cursor covers the whole sort, whose work grows with the square of the
                // row count: each row may be compared with every placed row, and an insertion
                // shifts the tail.
                Cursor = Cursors.WaitCursor;
                string strTest = "%&";
                // A new ListViewItem already holds its text as subitem 0, so after num2 additions
                // each scratch row has num2 + 1 subitems. CloneListViewItem copies Count - 1 of
                // them, which matches the num2 values of the first source row.
                ListViewItem[] listTemp = new ListViewItem[num];
                for (int j = 0; j < num; j++)
                {
                    listTemp[j] = new ListViewItem();
                    listTemp[j].Text = strTest;
                    for (int k = 0; k < num2; k++)
                    {
                        listTemp[j].SubItems.Add(strTest);
                    }
                }
                int countDouble = 0;
                int countDate = 0;
                for (int j2 = 0; j2 < num; j2++)
                {
                    for (int num4 = 0; num4 < num; num4++)
                    {
                        string text;
                        string text2;
                        // For descending order the operands are swapped, so "insert before" fires
                        // when the new value is greater. Ascending example: rows 5, 2, 9 give
                        // scratch [5]; then 2 < 5 inserts before it for [2, 5]; then 9 passes both
                        // and fills the first marker slot for [2, 5, 9].
                        if (ascending == true)
                        {
                            text = listView.Items[j2].SubItems[(int)indexColumn].Text;
                            text2 = listTemp[num4].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            text2 = listView.Items[j2].SubItems[(int)indexColumn].Text;
                            text = listTemp[num4].SubItems[(int)indexColumn].Text;
                        }
                        // text3 is the raw slot text, kept apart from the separator-rewritten
                        // copies so that the marker test below is exact.
                        string text3 = listTemp[num4].SubItems[(int)indexColumn].Text;
                        // Numeric and date comparison stay on until more than two values fail to
                        // parse. After that they stay off for the rest of the sort, so mixed
                        // columns fall back to text ordering. Both operands are normalised to the
                        // decimal separator in strDecimal.
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (this.strDecimal == ".")
                                {
                                    text = text.Replace(",", ".");
                                    text2 = text2.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    text = text.Replace(".", ",");
                                    text2 = text2.Replace(".", ",");
                                }
                                // The parse test runs once per source row, at the first scan
                                // position, and checks only the source row's value. The failure
                                // count therefore tallies rows, not comparisons.
                                if (num4 == 0)
                                    Convert.ToDouble(ascending ? text : text2);
                            }
                            catch (Exception ex)
                            {
                                countDouble++;
                                if (countDouble > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }
                        // Dates get the same once-per-row test and are dropped after the third
                        // failing row.
                        if (tryDate == true && num4 == 0)
                        {
                            try
                            {
                                DateTime tryTestDate = Convert.ToDateTime(ascending ? text : text2);
                            }
                            catch (Exception ex)
                            {
                                countDate++;
                                if (countDate > 2)
                                {
                                    tryDate = false;
                                }
                            }
                        }
                        // Insertion shifts every scratch row from num4 onward one place right,
                        // overwriting the last slot. That slot is still a marker because fewer
                        // than num rows have been placed so far.
                        if (CompareStrings(text, text2, tryDouble, tryDate) < 0 && text3 != strTest)
                        {
                            for (int pos = num - 1; pos > num4; pos--)
                            {
                                CloneListViewItem(listTemp[pos], listTemp[pos - 1]);
                            }
                            CloneListViewItem(listTemp[num4], listView.Items[j2]);
                            break;
                        }
                        else if (text3 == strTest)
                        {
                            CloneListViewItem(listTemp[num4], listView.Items[j2]);
                            break;
                        }
                    }
                }
                // The sorted scratch rows themselves are added back, so the original ListViewItem
                // objects leave the list.
                listView.Items.Clear();
                for (int j3 = 0; j3 < num; j3++)
                {
                    listView.Items.Add(listTemp[j3]);
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the text and subitem texts of item2 into item1, stopping one short of item1's
        /// subitem count. item1 keeps its own subitem objects, and only their Text changes. Any
        /// exception, for example item2 having fewer subitems, ends the copy silently and leaves
        /// the rest of item1 as it was.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                int i = 0;
                while (i < item1.SubItems.Count - 1)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                    i++;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 for numbers and dates, or the result of string.Compare cast to short
        /// for text. Example: "10" and "9" give 1 with tryDouble set, but as text "10" sorts before
        /// "9". If only one operand parses, as with "5" against "%&amp;", the pair falls through to
        /// the next kind. Convert parses with the current culture, which is why the sort methods
        /// rewrite separators to strDecimal first.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool ok = true;
            short CompareStrings;
            // Numbers are tried first, then dates, then a culture-sensitive string comparison. If a
            // number parse fails, dates are tried next when tryDate is set, then text.
            if (tryDouble == ok)
            {
                try
                {
                    double tryS1 = Convert.ToDouble(string1);
                    double tryS2 = Convert.ToDouble(string2);
                    if (tryS1 < tryS2)
                    {
                        CompareStrings = -1;
                        return CompareStrings;
                    }
                    if (tryS1 > tryS2)
                    {
                        CompareStrings = 1;
                        return CompareStrings;
                    }
                    CompareStrings = 0;
                    return CompareStrings;
                }
                catch (Exception ex)
                {
                }
            }
            if (tryDate == ok)
            {
                try
                {
                    DateTime tryDateS1 = Convert.ToDateTime(string1);
                    DateTime tryDateS2 = Convert.ToDateTime(string2);
                    if (tryDateS1 < tryDateS2)
                    {
                        CompareStrings = -1;
                        return CompareStrings;
                    }
                    if (tryDateS1 > tryDateS2)
                    {
                        CompareStrings = 1;
                        return CompareStrings;
                    }
                    CompareStrings = 0;
                    return CompareStrings;
                }
                catch (Exception ex2)
                {
                }
            }
            // Reached when neither the numeric nor the date comparison succeeded for both strings;
            // the sort marker "%&" ends up here.
            CompareStrings = unchecked((short)string.Compare(string1, string2));
            return CompareStrings;
        }

        /// <summary>
        /// Shorter form used by SortComboBox. Date comparison is off in this path, so dates sort as
        /// text unless they also parse as numbers.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests strCheck against patterns split on ';' or '|', each pattern trimmed. A lone "%"
        /// matches anything, "x%" matches a prefix, "%x" a suffix and "%x%" anywhere, and a pattern
        /// without '%' must equal strCheck. Matching is case-sensitive against the trimmed
        /// strCheck, and a blank strCheck or pattern list gives false. Example: "Inv%;%42" matches
        /// "Invoice 42" and "Bill 42" but not "invoice 7".
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                int num = 1;
                // The last character is not counted as a separator, so a trailing separator adds
                // no empty slot: "a;b;" gives two slots.
                for (int k = 0; k < strSubStrings.Length - 1; k++)
                {
                    if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
                    {
                        num++;
                    }
                }
                // Appending ";;" makes sure the last pattern is followed by a separator, so the
                // split loop below captures it. The loop stops once every slot is filled.
                strSubStrings = strSubStrings + ";;";
                string[] subStrings = new string[num];
                for (int i = 0; i < subStrings.Length; i++)
                {
                    subStrings[i] = "";
                }
                short counter = 0;
                short oldPos = 0;
                for (int m = 0; m < strSubStrings.Length - 1; m++)
                {
                    if (strSubStrings.Substring(m, 1) == ";" || strSubStrings.Substring(m, 1) == "|")
                    {
                        subStrings[(int)counter] = strSubStrings.Substring((int)oldPos, m - (int)oldPos).Trim();
                        oldPos = (short)(m + 1);
                        counter += 1;
                        if (counter == subStrings.Length)
                        {
                            break;
                        }
                    }
                }
                for (int j5 = 0; j5 < subStrings.Length; j5++)
                {
                    if (subStrings[j5] == "%")
                    {
                        return true;
                    }
                    // A pattern is skipped when its text without '%' is empty or longer than
                    // strCheck. A '%' in the middle of a pattern is not a wildcard, so "a%b" never
                    // matches.
                    if (subStrings[j5].Replace("%", "").Length > 0 && subStrings[j5].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!subStrings[j5].Contains("%") && subStrings[j5] == strCheck)
                        {
                            return true;
                        }
                        if (subStrings[j5].Substring(subStrings[j5].Length - 1, 1) == "%" && subStrings[j5].Substring(0, 1) == "%")
                        {
                            subStrings[j5] = subStrings[j5].Substring(1, subStrings[j5].Length - 2);
                            if (strCheck.Contains(subStrings[j5]) || strCheck == subStrings[j5])
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if (subStrings[j5].Substring(subStrings[j5].Length - 1, 1) == "%")
                            {
                                subStrings[j5] = subStrings[j5].Substring(0, subStrings[j5].Length - 1);
                                if (subStrings[j5].Length <= strCheck.Length)
                                {
                                    string substring1 = subStrings[j5];
                                    if (strCheck.Substring(0, substring1.Length) == substring1)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (subStrings[j5].Substring(0, 1) == "%")
                            {
                                subStrings[j5] = subStrings[j5].Substring(1, subStrings[j5].Length - 1);
                                if (subStrings[j5].Length <= strCheck.Length)
                                {
                                    string substring1 = subStrings[j5];
                                    if (strCheck.Substring(strCheck.Length - subStrings[j5].Length, substring1.Length) == substring1)
                                    {
                                        return true;
                                    }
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
        /// Builds an OCR payment reference from up to three numbers placed by their order settings
        /// 1, 2 and 3. A number whose order is none of these is left out, and numbers sharing an
        /// order go customer, bill, organisation. The result is padded to minimumOcrNumber and cut
        /// to maximumOcrNumber. Its last two characters are then replaced by a length digit and a
        /// Luhn check digit, so the final length equals the length before that step. When OCR is
        /// off, the result is "0".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (this.ocrUse == false)
            {
                return "0";
            }
            string num = "";
            if (this.ocrCustomerNumberOrder == 1)
            {
                num += customerNumber;
            }
            if (this.ocrBillNumberOrder == 1)
            {
                num += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 1)
            {
                num += organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 2)
            {
                num += customerNumber;
            }
            if (this.ocrBillNumberOrder == 2)
            {
                num += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 2)
            {
                num += organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 3)
            {
                num += customerNumber;
            }
            if (this.ocrBillNumberOrder == 3)
            {
                num += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 3)
            {
                num += organisationNumber;
            }
            // Example: customer "123" and bill "4567" at orders 1 and 2 give "1234567". With a
            // minimum of 10 and fill "99", both fill characters are taken ("123456799"), and the
            // zero step below adds one "0" for "1234567990".
            if (num.Length < this.minimumOcrNumber)
            {
                short addNumber = (short)(this.minimumOcrNumber - num.Length);
                if (addNumber > this.fillOcrNumber.Length)
                {
                    addNumber = (short)this.fillOcrNumber.Length;
                }
                num += this.fillOcrNumber.Substring(0, (int)addNumber);
            }
            if (num.Length < this.minimumOcrNumber)
            {
                // The remaining shortfall must not exceed the 40 zeros held here for the Substring
                // to succeed.
                string theZeros = "0000000000000000000000000000000000000000";
                num += theZeros.Substring(0, this.minimumOcrNumber - num.Length);
            }
            short max = this.maximumOcrNumber;
            if (num.Length > max)
            {
                num = num.Substring(0, (int)max);
            }
            // The length digit is the second character of the length as text: 10 gives "0" and 12
            // gives "2", while a single-digit length is used as is. Continuing the example,
            // "1234567990" becomes "12345679" plus "0", and GetLuhn appends "5" for "1234567905".
            // The string must hold at least two characters here for the Substring below to
            // succeed.
            string strCont = Convert.ToString(num.Length);
            if (strCont.Length > 1)
            {
                strCont = strCont.Substring(1, 1);
            }
            num = num.Substring(0, num.Length - 2);
            num += strCont;
            return num + this.GetLuhn(num);
        }

        /// <summary>
        /// Always strips apostrophes and '*' from path. With fileName set it also strips ':',
        /// slashes, '?', '"', '&lt;', '&gt;' and '|', so a directory path keeps its separators and
        /// drive colon while a file name loses them. Example: "a/b:c*.txt" with fileName gives
        /// "abc.txt".
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool fileNameTest = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == fileNameTest)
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
        /// Returns true when the directory exists. Otherwise, with createPath set, it asks the user
        /// in the language from selectedLanguage, where any unlisted code falls to the last text.
        /// It creates the directory on Yes, and returns false on No or after an error message when
        /// creation fails. Without createPath it shows an invalid-path message and returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool createPathTest = true;
            bool ValidPath;
            if (Directory.Exists(path))
            {
                return true;
            }
            string stringRes;
            string stringRes2;
            if (createPath == createPathTest)
            {
                if (this.selectedLanguage == "en")
                {
                    stringRes = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (this.selectedLanguage == "no")
                {
                    stringRes = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (this.selectedLanguage == "de")
                {
                    stringRes = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    stringRes = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    stringRes = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                if (MessageBox.Show(this, stringRes, this.GetMessageTitle(stringRes), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    ValidPath = false;
                }
                else
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        if (this.selectedLanguage == "en")
                        {
                            stringRes2 = "Could not create directory.";
                        }
                        else if (this.selectedLanguage == "no")
                        {
                            stringRes2 = "Kunne ikke opprette mappen.";
                        }
                        else if (this.selectedLanguage == "de")
                        {
                            stringRes2 = "Kunne ikke oprette mappe.";
                        }
                        else if (this.selectedLanguage == "fi")
                        {
                            stringRes2 = "Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            stringRes2 = "Kunde inte skapa katalogen.";
                        }
                        MessageBox.Show(stringRes2, this.GetMessageTitle(stringRes2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ValidPath = false;
                    }
                }
            }
            else
            {
                if (this.selectedLanguage == "en")
                {
                    stringRes2 = "The path is invalid.";
                }
                else if (this.selectedLanguage == "no")
                {
                    stringRes2 = "Filbanen er ugyldig.";
                }
                else if (this.selectedLanguage == "de")
                {
                    stringRes2 = "Filstien er ugyldig.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    stringRes2 = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    stringRes2 = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(stringRes2, this.GetMessageTitle(stringRes2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ValidPath = false;
            }
            return ValidPath;
        }

        /// <summary>
        /// Silent counterpart of the create branch in ValidPath. An existing directory or a
        /// successful CreateDirectory gives true, any exception gives false, and no message is
        /// shown.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            bool CreatePath;
            try
            {
                Directory.CreateDirectory(path);
                CreatePath = true;
            }
            catch (Exception ex)
            {
                CreatePath = false;
            }
            return CreatePath;
        }

        /// <summary>
        /// Sorts the combo box entries by their ToString text with the same marker-slot insertion
        /// scheme as SortListView, and drops numeric parsing after three failing entries.
        /// Comparison goes through the three-argument CompareStrings. Entries are written back as
        /// strings, so any non-string objects in Items are replaced by their text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            short j = (short)comboBox.Items.Count;
            if (j >= 1)
            {
                string str1 = "%&";
                string[] strTemp = new string[(int)j];
                for (int i2 = 0; i2 < j; i2++)
                {
                    strTemp[i2] = str1;
                }
                bool tryDouble = true;
                bool testDate = true;
                int countDouble = 0;
                int countDate = 0;
                for (int k = 0; k < j; k++)
                {
                    for (int i3 = 0; i3 < j; i3++)
                    {
                        string text;
                        string value;
                        if (ascending == true)
                        {
                            text = comboBox.Items[k].ToString();
                            value = strTemp[i3];
                        }
                        else
                        {
                            value = comboBox.Items[k].ToString();
                            text = strTemp[i3];
                        }
                        string strText = strTemp[i3];
                        // As in SortListView, separators are rewritten to strDecimal only while
                        // numeric comparison is still on.
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (this.strDecimal == ".")
                                {
                                    text = text.Replace(",", ".");
                                    value = value.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    text = text.Replace(".", ",");
                                    value = value.Replace(".", ",");
                                }
                                if (i3 == 0)
                                    Convert.ToDouble(ascending ? text : value);
                            }
                            catch (Exception ex)
                            {
                                countDouble++;
                                if (countDouble > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }
                        if (testDate == true)
                        {
                            try
                            {
                                Convert.ToDateTime(text);
                            }
                            catch (Exception ex)
                            {
                                countDate++;
                                if (countDate > 2)
                                {
                                    testDate = false;
                                }
                            }
                        }
                        // A match shifts the placed strings one place right. The last slot is
                        // still a marker because fewer than j entries have been placed.
                        if (this.CompareStrings(text, value, tryDouble) < 0 && strText != str1)
                        {
                            for (int num5 = j - 1; num5 > i3; num5--)
                            {
                                strTemp[num5] = strTemp[num5 - 1];
                            }
                            strTemp[i3] = comboBox.Items[k].ToString();
                            break;
                        }
                        else if (strText == str1)
                        {
                            strTemp[i3] = comboBox.Items[k].ToString();
                            break;
                        }
                    }
                }
                comboBox.Items.Clear();
                for (int i4 = 0; i4 < j; i4++)
                {
                    comboBox.Items.Add(strTemp[i4]);
                }
            }
        }

        /// <summary>
        /// Returns the number of divider characters in the trimmed phrase plus one. An empty phrase
        /// gives 1, and adjacent dividers count separately: "a,,b" gives 3. The divider is compared
        /// with one character at a time, so only a one-character divider is ever counted.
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
        /// Space-separated version that returns 0 for a blank phrase. Each space in a run counts,
        /// so "a  b" gives 3, more than the words it holds.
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
        /// Splits the trimmed phrase at each divider into CountWords(phrase, divider) trimmed
        /// pieces and keeps empty ones. "a, b ,c" gives ["a","b","c"], "a,,b" gives ["a","","b"],
        /// "a," gives ["a",""], and an empty phrase gives [""].
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short num = (short)this.CountWords(phrase, divider);
            string[] words;
            if (num == 0)
            {
                words = new string[1];
                words[0] = "";
                return words;
            }
            words = new string[(int)num];
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = "";
            }
            // length starts at -1 and is bumped before each test, so at position j2 it equals j2 -
            // startPos, the size of the piece before the divider.
            int length = -1;
            int startPos = 0;
            int counter = 0;
            // Pieces are trimmed, and the last piece is taken after the loop.
            for (int j2 = 0; j2 < phrase.Length; j2++)
            {
                length++;
                if (phrase.Substring(j2, 1).Contains(divider) == true)
                {
                    if (length >= 0)
                    {
                        words[counter] = phrase.Substring(startPos, length);
                        words[counter] = words[counter].Trim();
                        counter++;
                    }
                    if (counter == this.CountWords(phrase, divider))
                    {
                        return words;
                    }
                    startPos = j2 + 1;
                    length = -1;
                }
            }
            if (phrase.Length > 0)
            {
                words[counter] = phrase.Substring(startPos, length + 1).Trim();
            }
            return words;
        }

        /// <summary>
        /// Splits the trimmed phrase on spaces and drops the empty pieces that runs of spaces would
        /// leave, shrinking the array at the end. "a  b" gives ["a","b"], "x" gives ["x"], and a
        /// blank phrase gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            string[] words = new string[this.CountWords(phrase)];
            int length = 0;
            int startPos = 0;
            int counter = 0;
            // The scan starts at 1; the phrase is trimmed. A piece is stored only when at least one
            // character precedes the space, and the last piece is taken after the loop without
            // trimming.
            for (int j = 1; j < phrase.Length; j++)
            {
                length++;
                if (phrase.Substring(j, 1).Contains(" "))
                {
                    // length is 0 only when this space directly follows another one. That gap is
                    // skipped, and the slot it leaves unused is cut off by the Resize below.
                    if (length != 0)
                    {
                        words[counter] = phrase.Substring(startPos, length);
                        counter++;
                    }
                    if (counter == this.CountWords(phrase))
                    {
                        return words;
                    }
                    startPos = j + 1;
                    length = -1;
                }
            }
            words[counter] = phrase.Substring(startPos, length + 1);
            Array.Resize(ref words, counter + 1);
            return words;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
            {
                return UserAccess.None;
            }
            if (i == 1)
            {
                return UserAccess.Limited;
            }
            if (i == 2)
            {
                return UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Counts the ';' characters in the trimmed phrase plus one, giving the slot count that
        /// GetServerStringArray allocates. An empty phrase still gives 1.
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
        /// Example: "srv1; srv2" is cut at the ';' into "srv1" and " srv2", which trims to "srv2".
        /// Adjacent separators keep an empty entry, so "a;;b" gives ["a","","b"].
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            // The phrase is split on ';' into trimmed entries. The final entry is taken after the
            // loop and is trimmed too. A blank phrase gives an empty array.
            string[] words = new string[this.CountServerStrings(phrase)];
            int length = 0;
            int counter = 0;
            int startPos = 0;
            for (int j = 1; j < phrase.Length; j++)
            {
                length++;
                if (phrase.Substring(j, 1).Contains(";"))
                {
                    if (length >= 0)
                    {
                        words[counter] = phrase.Substring(startPos, length);
                        words[counter] = words[counter].Trim();
                        counter++;
                    }
                    if (counter == this.CountServerStrings(phrase))
                    {
                        return words;
                    }
                    startPos = j + 1;
                    length = -1;
                }
            }
            words[counter] = phrase.Substring(startPos, length + 1).Trim();
            return words;
        }
    }
}
