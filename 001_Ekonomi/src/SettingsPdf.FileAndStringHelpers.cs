/*
 * Collects helper routines for the settings form: header checks on binary files, writing two file
 * settings, file name and folder handling, Luhn check digits, OCR reference building, wildcard
 * matching and string splitting. SortListView and SortComboBox share one insertion-sort scheme,
 * normalise decimal separators with the form's strDecimal, and decide order through
 * CompareStrings, which tries numbers, then dates, then text. CreateOCR builds a reference from
 * the ocr fields, pads and trims it, and ends it with a length digit and a GetLuhn digit. The
 * GetWords and GetServerStringArray splitters size their result arrays with the matching counting
 * method before filling them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Ekonomi
{
    public partial class SettingsPdf : Form
    {
        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string, as
        /// BinaryReader reads it, is exactly "Users". Any open or read failure returns false, for
        /// example a missing file or a stream shorter than its prefix says.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileReader = null;

            try
            {
                fileReader = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader sr = new BinaryReader(fileReader);

                if (sr.ReadString() != "Users")
                {
                    fileReader.Close();
                    return false;
                }

                fileReader.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor threw, fileReader is still null, so this Close
                // throws and the inner catch swallows it before false is returned.
                try
                {
                    fileReader.Close();
                }
                catch (Exception)
                { /* dummy-statement */ }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters must be "Settings", so
        /// a header such as "Settings2" also passes. A first string shorter than eight characters
        /// makes Substring throw, and the catch turns that into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileReader = null;

            try
            {
                fileReader = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader sr = new BinaryReader(fileReader);

                if (sr.ReadString().Substring(0, 8) != "Settings")
                {
                    fileReader.Close();
                    return false;
                }

                fileReader.Close();
            }
            catch (Exception)
            {
                try
                {
                    fileReader.Close();
                }
                catch (Exception)
                { /* dummy-statement */ }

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
        /// Overwrites mainDirectory + "Ekonomi.bin" with two length-prefixed strings: the ToString
        /// text of useAdvancedFileSettings, then fileNameFileSettings. FileMode.Create truncates
        /// any existing file. A reader must take the strings back in that order and parse the first
        /// from text. The FileStream is created before the try, so an error opening the file
        /// reaches the caller instead of returning false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            FileStream fileWriter = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter sw = new BinaryWriter(fileWriter);

            try
            {
                sw.Write(useAdvancedFileSettings.ToString());
                sw.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            fileWriter.Close();

            return true;
        }

        /// <summary>
        /// Returns "" for a null or empty name and returns the name unchanged for an empty
        /// extension. Dots are removed from the extension, so ".pdf" and "pdf" give the same
        /// result. Without removeOtherExtensions the extension is only appended, so "a.txt" becomes
        /// "a.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
                return "";

            if (string.IsNullOrEmpty(extension))
                return fileName;

            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot anywhere in the string, folder names included. So
                // "a.b.txt" with "pdf" becomes "a.pdf", and a name with no dot is kept whole.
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
        /// Validates a Luhn number. Hyphens and spaces are dropped, and digits are weighted 1, 2,
        /// 1, 2 from the right. Products above 9 lose 9, which equals adding their two digits, and
        /// the number passes when the total ends in 0. Example: "18" gives 8×1 + 1×2 = 10, so true.
        /// A non-digit makes Convert.ToInt16 throw and returns false. An empty string leaves the
        /// sum at 0 and returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            int i;
            short weight, sum = 0, product = 0;
            weight = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (i = strValue.Length; i > 0; i--)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    return false;
                }
                if (product > 9)
                    sum = (short)(sum + product - 9);
                else
                    sum = (short)(product + sum);
                weight = (short)(weight + 1);
                if (weight == 3)
                    weight = 1;
            }
            return Convert.ToString(sum).EndsWith("0") == true;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. Weights start at 2 on the rightmost
        /// digit because the appended digit will take the weight-1 place. The digit is 10 minus the
        /// last digit of the sum, with 10 turned into 0. Example: "1" gives 1×2 = 2, so 10 − 2 =
        /// "8", and CheckLuhn("18") is then true. Returns "E" when a character is not a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int i;
            short weight, sum = 0, product = 0, checkDigit;
            weight = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (i = strValue.Length; i > 0; i--)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (product > 9)
                    sum = (short)(sum + product - 9);
                else
                    sum = (short)(product + sum);
                weight = (short)(weight + 1);
                if (weight == 3)
                    weight = 1;
            }
            string str = Convert.ToString(sum);
            string lastDigit = str.Substring(str.Length - 1, 1);
            checkDigit = (short)(10 - Convert.ToInt16(lastDigit));
            if (checkDigit == 10)
                checkDigit = 0;
            return Convert.ToString(checkDigit);
        }

        /// <summary>
        /// Sorts rows by the text in SubItems[indexColumn], where 0 is the item text, using an
        /// insertion sort into a separate array; the list's items are then replaced. Each source
        /// row walks the filled slots from the front. It takes the first slot it should precede,
        /// shifting later slots right, or else the first free slot. The work grows with the square
        /// of the row count. An empty list is left untouched.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            if (listView.Items.Count >= 1)
            {
                short numberOfColumns = (short)listView.Items[0].SubItems.Count;
                bool trydouble = true, trydate = true;

                // With Sorting left on, the ListView would order items itself as they are
                // re-added, overriding the result.
                listView.Sorting = SortOrder.None;
                Cursor = Cursors.WaitCursor;

                // Marks a slot as free. Slots are filled from the front, so free slots always
                // follow filled ones.
                string quest2 = "%&";
                ListViewItem[] temp = new ListViewItem[listView.Items.Count];

                for (int j = 0; j < listView.Items.Count; j++)
                {
                    temp[j] = new ListViewItem();
                    temp[j].Text = quest2;
                    // A new ListViewItem already holds one subitem for its text, so adding
                    // numberOfColumns more leaves one extra. CloneListViewItem copies Count − 1
                    // subitems, which then covers every source column.
                    for (long i = numberOfColumns; i > 0; i--)
                        temp[j].SubItems.Add(quest2);
                }

                string string1, string2;
                int errors = 0;
                int errors2 = 0;

                for (int i = 0; i < listView.Items.Count; i++)
                {
                    for (int j = 0; j < listView.Items.Count; j++)
                    {
                        // Descending swaps the operands, so a negative CompareStrings result means
                        // the new row is larger and goes first.
                        if (ascending == true)
                        {
                            string1 = listView.Items[i].SubItems[indexColumn].Text;
                            string2 = temp[j].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            string2 = listView.Items[i].SubItems[indexColumn].Text;
                            string1 = temp[j].SubItems[indexColumn].Text;
                        }

                        // Taken before separator normalisation so the free-slot test sees the raw
                        // slot text.
                        string compareString2 = temp[j].SubItems[indexColumn].Text;

                        if (trydouble == true)
                        {
                            try
                            {
                                // Swaps the separator to match strDecimal for the parse test.
                                // string1 and string2 are normalised, and CompareStrings parses
                                // them so.
                                if (strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }

                                // Only the new row's cell is test-parsed, once per row (j == 0).
                                // After the third row that fails, numeric comparison is turned off
                                // for the rest of the sort. Rows placed before that keep the
                                // numeric order they got.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                errors++;
                                if (errors > 2)
                                    trydouble = false;
                            }
                        }

                        // Same three-failure rule for dates, checked on the new row's cell once
                        // per row.
                        if (trydate == true && j == 0)
                        {
                            try
                            {
                                DateTime tempDateTime = Convert.ToDateTime(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                errors2++;
                                if (errors2 > 2)
                                    trydate = false;
                            }
                        }

                        if (CompareStrings(string1, string2, trydouble, trydate) < 0 && compareString2 != quest2)
                        {
                            // When row i is placed only i slots are filled, so the shift
                            // overwrites a free slot at the end and loses no row.
                            for (int k = listView.Items.Count - 1; k > j; k--)
                                CloneListViewItem(temp[k], temp[k - 1]);

                            CloneListViewItem(temp[j], listView.Items[i]);
                            // Setting j past the end ends the inner loop once the row is placed.
                            j = listView.Items.Count + 1;
                        }
                        else if (compareString2 == quest2)
                        {
                            CloneListViewItem(temp[j], listView.Items[i]);
                            j = listView.Items.Count + 1;
                        }
                    }
                }

                // The list now holds the clones, which carry only the texts CloneListViewItem
                // copies.
                listView.Items.Clear();

                for (int i = 0; i < temp.Length; i++)
                    listView.Items.Add(temp[i]);

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies item2's text into item1, then copies the texts of item1's first Count − 1
        /// subitems from item2. SubItems[0] is the item text, so it is written twice. An exception,
        /// such as item2 having fewer subitems, is swallowed and leaves item1 partly copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
            } 
            catch (Exception)
            { /* dummy statement */ }
        }

        /// <summary>
        /// Returns -1, 0 or 1 comparing as numbers, then dates, then text, depending on the flags.
        /// If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {

            if (tryDouble == true)
            {
                try
                {
                    // If either string fails to parse, the catch falls through to the date test
                    // and then to text.
                    double double1 = Convert.ToDouble(string1);
                    double double2 = Convert.ToDouble(string2);

                    if (double1 < double2)
                        return -1;

                    if (double1 > double2)
                        return 1;

                    return 0;
                }
                catch (Exception)
                {
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime datetime1 = Convert.ToDateTime(string1);
                    DateTime datetime2 = Convert.ToDateTime(string2);

                    if (datetime1 < datetime2)
                        return -1;

                    if (datetime1 > datetime2)
                        return 1;

                    return 0;
                }
                catch (Exception)
                { /* dummy-statement */ }
            }

            // string.Compare uses the current culture. The sorting methods only test the sign of
            // the result.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Dates are never tried, so SortComboBox, which uses this overload, orders a date that
        /// doesn't parse as a number as text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when strCheck, trimmed, matches any pattern in a list split on ';' or '|'.
        /// "%" alone matches anything, and a pattern without '%' must equal strCheck. "%x%" needs x
        /// inside, "x%" needs a prefix and "%x" needs a suffix. Matching is case-sensitive.
        /// Example: "a%;%z" matches "abc" through the prefix. Blank inputs return false, and a null
        /// input throws on Trim.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
                return false;

            int i, j;

            string[] strTemp;
            short numberOfStrings = 1;

            strCheck = strCheck.Trim();

            // The last character is not counted, so a trailing separator as in "abc;" adds no
            // empty slot.
            for (i = 0; i < (strSubStrings.Length - 1); i++)
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    numberOfStrings++;

            strTemp = new string[numberOfStrings];
            
            for (j = 0; j < strTemp.Length; j++)
                strTemp[j] = "";

            short h = 0, k = 0;

            // The extra separators make sure the last pattern ends with a separator. The loop
            // stops as soon as every slot is filled.
            strSubStrings += ";;";

            for (i = 0; i < (strSubStrings.Length - 1); i++)
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    strTemp[h] = strSubStrings.Substring(k, i - k).Trim();
                    k = (short)(i + 1);
                    h = (short)(h + 1);
                    if (h == strTemp.Length)
                        break;
                }

            for (i = 0; i < strTemp.Length; i++)
            {
                if (strTemp[i] == "%")
                    return true;

                // Patterns with nothing left after removing '%', such as "%%", are skipped, as are
                // patterns longer than strCheck.
                if (strTemp[i].Replace("%", "").Length > 0 && strTemp[i].Replace("%", "").Length <= strCheck.Length)
                {
                    if (!(strTemp[i].Contains("%")) && strTemp[i] == strCheck)
                        return true;

                    if (strTemp[i].Substring(strTemp[i].Length - 1, 1) == "%" && strTemp[i].Substring(0, 1) == "%")
                    {
                        strTemp[i] = strTemp[i].Substring(1, strTemp[i].Length - 2);

                        if (strCheck.Contains(strTemp[i]) || strCheck == strTemp[i])
                            return true;
                    }
                    else if (strTemp[i].Substring(strTemp[i].Length - 1, 1) == "%")
                    {
                        strTemp[i] = strTemp[i].Substring(0, strTemp[i].Length - 1);

                        if (strTemp[i].Length <= strCheck.Length)
                            if (strCheck.Substring(0, strTemp[i].Length) == strTemp[i])
                                return true;

                    }
                    else if (strTemp[i].Substring(0, 1) == "%")
                    {
                        strTemp[i] = strTemp[i].Substring(1, strTemp[i].Length - 1);

                        if (strTemp[i].Length <= strCheck.Length)
                            if (strCheck.Substring(strCheck.Length - strTemp[i].Length, strTemp[i].Length) == strTemp[i])
                                return true;
                    }
                }
            }

            return false;

        }
       
        /// <summary>
        /// Builds an OCR payment reference, or returns "0" when ocrUse is off. The parts are joined
        /// by their order fields 1, 2 and 3. A part with any other order value is left out, and
        /// parts sharing an order value follow customer, bill, organisation. The result is padded
        /// to minimumOcrNumber and cut to maximumOcrNumber. Its last two characters are then
        /// replaced by a length digit and a Luhn digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // *************************** OCR *******************************
            if (!ocrUse)
                return "0";

            string strOCR = "";

            if (ocrCustomerNumberOrder == 1)
                strOCR += customerNumber;
            if (ocrBillNumberOrder == 1)
                strOCR += billNumber;
            if (ocrOrganisationNumberOrder == 1)
                strOCR += organisationNumber;
            if (ocrCustomerNumberOrder == 2)
                strOCR += customerNumber;
            if (ocrBillNumberOrder == 2)
                strOCR += billNumber;
            if (ocrOrganisationNumberOrder == 2)
                strOCR += organisationNumber;
            if (ocrCustomerNumberOrder == 3)
                strOCR += customerNumber;
            if (ocrBillNumberOrder == 3)
                strOCR += billNumber;
            if (ocrOrganisationNumberOrder == 3)
                strOCR += organisationNumber;

            // Pads first from the start of fillOcrNumber, as far as its length allows.
            if (strOCR.Length < minimumOcrNumber)
            {
                short addNumber = (short)(minimumOcrNumber - strOCR.Length);

                if (addNumber > fillOcrNumber.Length)
                    addNumber = (short)fillOcrNumber.Length;

                strOCR += fillOcrNumber.Substring(0, addNumber);
            }

            // Any remaining shortfall is filled with zeros. The literal holds 40, so a larger
            // shortfall makes Substring throw.
            if (strOCR.Length < minimumOcrNumber)
            {
                string strTemp = "0000000000000000000000000000000000000000";
                strOCR += strTemp.Substring(0, minimumOcrNumber - strOCR.Length);
            }

            short removeNumber = maximumOcrNumber;

            if (strOCR.Length > removeNumber)
                strOCR = strOCR.Substring(0, removeNumber);


            // For lengths 10 to 99 the length digit is the ones digit; a one-digit length is used
            // whole. Example: length 12 gives "2". The string is then cut to 10, adding "2" makes
            // 11 and the Luhn digit makes 12, so the digit matches the final length. The string
            // must be at least two long here or the cut throws.
            string checkString = Convert.ToString(strOCR.Length);
            if (checkString.Length > 1)
                checkString = checkString.Substring(1, 1);

            strOCR = strOCR.Substring(0, strOCR.Length - 2);

            strOCR += checkString;

            // A non-digit anywhere in the parts makes GetLuhn return "E", which is appended in
            // place of a digit.
            strOCR += GetLuhn(strOCR);

            return strOCR;
        }

        /// <summary>
        /// Always strips apostrophes and asterisks. When fileName is true it also strips characters
        /// a Windows file name can't hold, including both path separators, so the result can't name
        /// a subfolder.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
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
        /// Returns true for an existing directory. With createPath it asks the user, in the
        /// language set by selectedLanguage, whether to create the directory. It returns true only
        /// after a Yes and a successful CreateDirectory. Otherwise it shows an invalid-path message
        /// and returns false. Codes other than "en", "no", "de" and "fi" use the last branch's
        /// text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            if (Directory.Exists(path))
                return true;

            if (createPath == true)
            {
                string strMesage, strTempMessage;
                if (selectedLanguage == "en")
                {
                    strTempMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strTempMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strTempMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strTempMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strTempMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                if (MessageBox.Show(this, strTempMessage, GetMessageTitle(strTempMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;

                // Any creation error is reported in a message box and gives false.
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    if (selectedLanguage == "en")
                    {
                        strMesage = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMesage = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMesage = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMesage = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strMesage = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(strMesage, GetMessageTitle(strMesage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            string strText;
            if (selectedLanguage == "en")
            {
                strText = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                strText = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                strText = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                strText = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                strText = "Sökvägen är ogiltig.";
            }

            MessageBox.Show(strText, GetMessageTitle(strText), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Silent counterpart of ValidPath with no prompt or message. Returns true when the
        /// directory exists or is created and false on any exception.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
                return true;

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sorts the items by their ToString text with the same slot-based insertion sort as
        /// SortListView. It then re-adds them as plain strings, so the original item objects are
        /// replaced by their text. numberOfColumns holds the item count.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            if (comboBox.Items.Count >= 1)
            {
                int i, j;
                short numberOfColumns = (short)comboBox.Items.Count;

                bool trydouble = true, trydate = true;

                string[] Temp1 = new string[numberOfColumns];
                string quest2 = "%&";
                for (j = 0; j < numberOfColumns; j++)
                    Temp1[j] = quest2;

                int errors = 0, errors2 = 0;

                for (i = 0; i < comboBox.Items.Count; i++)
                {
                    for (j = 0; j < numberOfColumns; j++)
                    {
                        string string1, string2;

                        if (ascending == true)
                        {
                            string1 = comboBox.Items[i].ToString();
                            string2 = Temp1[j];
                        }
                        else
                        {
                            string2 = comboBox.Items[i].ToString();
                            string1 = Temp1[j];
                        }

                        string compareString2 = Temp1[j];

                        if (trydouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }

                                if (j == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                errors++;
                                if (errors > 2)
                                    trydouble = false;
                            }
                        }

                        // Unlike SortListView, this test runs for every slot and parses string1,
                        // which is the slot text when descending. So three failures can come from
                        // a single item.
                        if (trydate == true)
                        {
                            try
                            {
                                DateTime tempDateTime = Convert.ToDateTime(string1);
                            }
                            catch (Exception)
                            {
                                errors2++;
                                if (errors2 > 2)
                                    trydate = false;
                            }
                        }

                        // This overload never compares as dates, so a date that doesn't parse as a
                        // number is ordered as text.
                        if (CompareStrings(string1, string2, trydouble) < 0 && compareString2 != quest2)
                        {
                            for (int k = numberOfColumns - 1; k > j; k--)
                                Temp1[k] = Temp1[k - 1];

                            Temp1[j] = comboBox.Items[i].ToString();
                            j = numberOfColumns + 1;
                        }
                        else if (compareString2 == quest2)
                        {
                            Temp1[j] = comboBox.Items[i].ToString();
                            j = numberOfColumns + 1;
                        }

                    }
                }

                comboBox.Items.Clear();

                for (j = 0; j < numberOfColumns; j++)
                    comboBox.Items.Add(Temp1[j]);
            }
        }

        /// <summary>
        /// Counts pieces as dividers + 1 in the trimmed phrase, so "" gives 1 and "a,,b" gives 3.
        /// Each single character is compared to divider, so a divider longer than one character
        /// never matches and the result is 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int j = phrase.Length, numberOfSpaces = 0;

            for (int i = 0; i < j; i++)
                if (phrase.Substring(i, 1) == divider)
                    numberOfSpaces++;

            return numberOfSpaces + 1;
        }

        /// <summary>
        /// Counts words as spaces + 1 after trimming, with 0 for a blank phrase. Every space
        /// counts, so "a  b" with two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return 0;

            int j = phrase.Length, numberOfSpaces = 0;

            for (int i = 0; i < j; i++)
                if (phrase.Substring(i, 1) == " ")
                    numberOfSpaces++;

            return numberOfSpaces + 1;
        }

        /// <summary>
        /// Splits on a single-character divider and trims each piece. Two dividers in a row
        /// give an empty piece.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            string[] strText;
            int length = -1, currentWord = 0, start = 0;  

            short numberOfWords = (short)CountWords(phrase, divider);

            if (numberOfWords == 0)
            {
                string[] temp = new string[1];
                temp[0] = "";
                return temp;
            }

            strText = new string[numberOfWords];

            for (int i = 0; i < strText.Length; i++)
                strText[i] = "";

            // length starts at −1 and grows each step, so at a divider it equals i − start.
            // Example "a,b": at i = 1 the piece is Substring(0, 1) = "a", and after the loop
            // Substring(2, 1) = "b".
            for (int i = 0; i < phrase.Length; i++)
            {
                length++;

                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (length >= 0)
                    {
                        strText[currentWord] = (phrase.Substring(start, length));
                        strText[currentWord] = strText[currentWord].Trim();
                        currentWord++;
                    }

                    if (currentWord == CountWords(phrase, divider))
                        return strText;

                    start = i + 1;
                    length = -1;
                }
            }

            // A blank phrase skips this and returns a single "" piece.
            if (phrase.Length > 0) 
                strText[currentWord] = phrase.Substring(start, length + 1).Trim();

            return strText;
        }

        /// <summary>
        /// Splits on single spaces. The array size counts every space; with double spaces the
        /// empty piece is skipped and the unused last slot is cut off.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];

            int length = 0, currentWord = 0, start = 0, i;

            string[] strText = new string[CountWords(phrase)];

            // Starts at 1 because trimming leaves a non-space at index 0, and length then equals i
            // − start at each space. Example "a  b": "a" fills slot 0, and the second space gives
            // length 0 and no piece. "b" then fills slot 1, and the resize cuts the three-slot
            // array to two.
            for (i = 1; i < phrase.Length; i++)
            {
                length++;

                if (phrase.Substring(i, 1).Contains(" "))
                {
                    if (length != 0)
                        strText[currentWord++] = phrase.Substring(start, length);

                    if (currentWord == CountWords(phrase))
                        return strText;

                    start = i + 1;
                    length = -1;
                }
            }

            strText[currentWord] = phrase.Substring(start, length + 1);
            Array.Resize(ref strText, currentWord + 1);
            return strText;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;

            if (i == 1)
                return UserAccess.Limited;

            if (i == 2)
                return UserAccess.Full;

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return UserAccess.None;
        }

        /// <summary>
        /// Same count as CountWords with ';' as the divider: the number of ';' plus 1 after
        /// trimming.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int j = phrase.Length, numberOfSpaces = 0;

            for (int i = 0; i < j; i++)
                if (phrase.Substring(i, 1) == ";")
                    numberOfSpaces++;

            return numberOfSpaces + 1;
        }

        /// <summary>
        /// Splits on ';' and trims each piece. A blank input gives an empty array. A trailing ';'
        /// leaves the last slot as "".
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
                return new string[0];

            int length = 0, currentWord = 0, start = 0, i;

            string[] strText = new string[CountServerStrings(phrase)];

            // Works like GetWords, but the loop starts at 1 with length 0. Example "a; b": the ';'
            // at i = 1 gives "a". The end piece Substring(2, 2) = " b" is trimmed to "b".
            for (i = 1; i < phrase.Length; i++)
            {
                length++;

                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (length >= 0)
                    {
                        strText[currentWord] = (phrase.Substring(start, length));
                        strText[currentWord] = strText[currentWord].Trim();
                        currentWord++;
                    }

                    if (currentWord == CountServerStrings(phrase))
                        return strText;

                    start = i + 1;
                    length = -1;
                }
            }

            strText[currentWord] = phrase.Substring(start, length + 1).Trim();

            return strText;
        }

    }
}
