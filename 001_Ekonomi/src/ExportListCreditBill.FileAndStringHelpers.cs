/*
 * Helper methods for the bill-export form, covering five areas: checking the header string of
 * binary data files, writing the settings file, Luhn check digits and OCR reference numbers,
 * sorting ListView and ComboBox contents in place, and splitting text into words or server parts.
 * The two sort methods share one insertion-sort scheme. Each source item is placed into a
 * pre-filled array of "%&" slots, and CompareStrings decides the order. CreateOCR builds its
 * reference from form fields and finishes it with GetLuhn. ValidPath and SetFileNameExtension
 * prepare file names and directories, and ValidPath speaks to the user in the language set in
 * selectedLanguage.
 */
#region Using Directives

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace Ekonomi
{
    public partial class ExportListCreditBill : Form
    {
        /// <summary>
        /// Returns true only when the first length-prefixed string that BinaryReader.ReadString
        /// reads from the file is exactly "Users". A missing file, a stream too short to hold the
        /// string, or any other exception gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(fileStream).ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor itself threw, fileStream is still null and Close
                // throws again, so this inner try is what stops that second exception from
                // escaping.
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
        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters must read "Settings". A
        /// header such as "Settings2" therefore passes, and a header shorter than eight characters
        /// makes Substring throw, which the catch turns into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception)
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
        /// <summary>
        /// Reports success without reading any file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }
        /// <summary>
        /// Overwrites Ekonomi.bin with two length-prefixed strings in a fixed order: the flag as
        /// text ("True" or "False"), then fileNameFileSettings. Any reader must call ReadString
        /// twice in that order to get them back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // mainDirectory is joined by plain concatenation, so it must already end with a path
            // separator for the file to land inside that directory. FileMode.Create truncates any
            // existing file.
            FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            try
            {
                bool value = this.useAdvancedFileSettings;
                binaryWriter.Write(value.ToString());
                binaryWriter.Write(this.fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            // Closing the FileStream flushes its buffered bytes to disk. It is reached only when
            // both writes succeeded.
            fileStream.Close();
            return true;
        }
        /// <summary>
        /// Appends an extension to a file name. A null or empty name gives "", and a null or empty
        /// extension returns the name unchanged. Example: ("report.old", ".pdf", false) gives
        /// "report.old.pdf", while the same call with true gives "report.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            // Every dot is removed from the extension, so ".pdf" and "pdf" behave alike and the
            // single dot is added back on return.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                // The name is cut at the first dot anywhere in the string, including any directory
                // part, and everything after that dot is dropped.
                for (int start = 0; start < fileName.Length; start++)
                {
                    if (fileName.Substring(start, 1) == ".")
                    {
                        fileName = fileName.Substring(0, start);
                        break;
                    }
                }
            }
            return fileName + "." + extension;
        }
        /// <summary>
        /// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are removed
        /// first. Any other non-digit character makes Convert.ToInt16 throw, which returns false.
        /// An empty string sums to 0 and is accepted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            short weight = 1;
            short sum = 0;
            short product = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // Walks from the rightmost digit leftward with weights 1, 2, 1, 2, and so on, so the
            // check digit itself gets weight 1.
            int position = strValue.Length;
            while (position >= 1)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    return false;
                }
                // A doubled digit from 10 to 18 is replaced by its digit sum, which equals
                // subtracting 9. For example, 7 × 2 = 14 becomes 5.
                if (product > 9)
                {
                    sum = (short)(sum + product - 9);
                }
                else
                {
                    sum = (short)(product + sum);
                }
                weight = (short)(weight + 1);
                weight = ((weight == 3) ? (short)1 : weight);
                position--;
            }
            // The number is valid when the sum is a multiple of 10. Example: "59" gives 9 × 1 + (5
            // × 2 − 9) = 10, which ends in 0, so it is accepted.
            return Convert.ToString(sum).EndsWith("0");
        }
        /// <summary>
        /// Computes the Luhn check digit for a number that does not contain one yet. It returns the
        /// digit as text, or "E" when any character other than dash or space is not a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            // Weighting starts at 2 because the rightmost digit here sits just left of the future
            // check digit, which would carry weight 1 in CheckLuhn.
            short weight = 2;
            short sum = 0;
            short product = 0;
            short checkDigit;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int position = strValue.Length;
            while (position >= 1)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (product > 9)
                {
                    sum = (short)(sum + product - 9);
                }
                else
                {
                    sum = (short)(product + sum);
                }
                weight = (short)(weight + 1);
                weight = ((weight == 3) ? (short)1 : weight);
                position--;
            }
            string sumText = Convert.ToString(sum);
            string lastDigit = sumText.Substring(sumText.Length - 1, 1);
            // The check digit is the amount that tops the sum up to the next multiple of 10, and
            // 10 itself becomes 0. Example: "5" gives 5 × 2 = 10 → 1, so the digit is 9, and "59"
            // then passes CheckLuhn.
            checkDigit = (short)(10 - Convert.ToInt16(lastDigit));
            checkDigit = ((checkDigit == 10) ? (short)0 : checkDigit);
            return Convert.ToString(checkDigit);
        }
        /// <summary>
        /// Re-sorts a ListView on one column with an insertion sort into a new array. Each item's
        /// text and sub-item texts are copied into fresh ListViewItem objects, and those replace
        /// the original items. Other item properties, such as Tag, are not copied. indexColumn must
        /// be below the sub-item count of the first item.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int itemCount = listView.Items.Count;
            if (itemCount >= 1)
            {
                short subItemCount = (short)listView.Items[0].SubItems.Count;
                bool tryDouble = true;
                bool tryDate = true;
                // Turning off the control's own sorting keeps it from reordering the items when
                // they are added back at the end.
                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;
                // Marks a slot in sortedItems that has not been filled yet. Column text must never
                // equal this marker, or a filled slot would be taken for an empty one.
                string emptyMarker = "%&";
                ListViewItem[] sortedItems = new ListViewItem[itemCount];
                for (int index = 0; index < itemCount; index++)
                {
                    sortedItems[index] = new ListViewItem();
                    sortedItems[index].Text = emptyMarker;
                    // A new ListViewItem already has one sub-item for its Text, so each slot ends
                    // up with subItemCount + 1 sub-items. CloneListViewItem copies one fewer than
                    // the target holds to match this.
                    for (int subIndex = 0; subIndex < subItemCount; subIndex++)
                    {
                        sortedItems[index].SubItems.Add(emptyMarker);
                    }
                }
                // Counts source items whose column text failed to parse. After the third failure
                // (count > 2), numeric or date comparison is switched off for every later
                // comparison.
                int doubleFailures = 0;
                int dateFailures = 0;
                for (int source = 0; source < itemCount; source++)
                {
                    for (int target = 0; target < itemCount; target++)
                    {
                        string firstValue;
                        string secondValue;
                        // Swapping the operands reverses the order. In ascending mode a source
                        // that compares below a slot is inserted before it. In descending mode the
                        // slot must compare below the source.
                        if (ascending == true)
                        {
                            firstValue = listView.Items[source].SubItems[(int)indexColumn].Text;
                            secondValue = sortedItems[target].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            secondValue = listView.Items[source].SubItems[(int)indexColumn].Text;
                            firstValue = sortedItems[target].SubItems[(int)indexColumn].Text;
                        }
                        string targetText = sortedItems[target].SubItems[(int)indexColumn].Text;
                        if (tryDouble == true)
                        {
                            try
                            {
                                // firstValue and secondValue are normalised to the current decimal
                                // separator.
                                if (this.strDecimal == ".")
                                {
                                    firstValue = firstValue.Replace(",", ".");
                                    secondValue = secondValue.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    firstValue = firstValue.Replace(".", ",");
                                    secondValue = secondValue.Replace(".", ",");
                                }
                                // The parse probe runs once per source item, at the first slot.
                                // The expression always picks the source item's value, in either
                                // direction.
                                if (target == 0)
                                    Convert.ToDouble(ascending ? firstValue : secondValue);
                            }
                            catch (Exception)
                            {
                                doubleFailures++;
                                tryDouble = ((doubleFailures > 2) ? false : tryDouble);
                            }
                        }
                        if (tryDate == true && target == 0)
                        {
                            try
                            {
                                Convert.ToDateTime(ascending ? firstValue : secondValue);
                            }
                            catch (Exception)
                            {
                                dateFailures++;
                                tryDate = ((dateFailures > 2) ? false : tryDate);
                            }
                        }
                        // An item is inserted before the first filled slot it must precede, or it
                        // goes into the first empty slot. Items that compare equal therefore keep
                        // their original relative order.
                        if (this.CompareStrings(firstValue, secondValue, tryDouble, tryDate) < 0 && targetText != emptyMarker)
                        {
                            // Shifts the filled slots one place to the right, starting from the
                            // end. The last slot is always empty at this point because fewer than
                            // itemCount items have been placed.
                            for (int shift = itemCount - 1; shift > target; shift--)
                            {
                                this.CloneListViewItem(sortedItems[shift], sortedItems[shift - 1]);
                            }
                            this.CloneListViewItem(sortedItems[target], listView.Items[source]);
                            break;
                        }
                        else if (targetText == emptyMarker)
                        {
                            this.CloneListViewItem(sortedItems[target], listView.Items[source]);
                            break;
                        }
                    }
                }
                // The originals are removed and the new copies are added in sorted order.
                listView.Items.Clear();
                for (int index = 0; index < itemCount; index++)
                {
                    listView.Items.Add(sortedItems[index]);
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies the text of item2 and its sub-items into item1. If item2 has fewer sub-items than
        /// are copied, the exception is swallowed and the copy stops partway.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                int index = 0;
                // Stops one short of item1's sub-item count, because slots built in SortListView
                // carry one more sub-item than the source rows.
                while (index < item1.SubItems.Count - 1)
                {
                    item1.SubItems[index].Text = item2.SubItems[index].Text;
                    index++;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns -1, 0 or 1. If a number parse fails, dates are tried next when tryDate is set,
        /// then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    // With numbers enabled, "10" compares above "9", whereas plain text comparison
                    // would place "10" first. If either value fails to parse, comparison falls
                    // through to the next stage.
                    double value1 = Convert.ToDouble(string1);
                    double value2 = Convert.ToDouble(string2);
                    if (value1 < value2)
                    {
                        return -1;
                    }
                    if (value1 > value2)
                    {
                        return 1;
                    }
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
                    DateTime dateTime = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);
                    if (dateTime < dateTime2)
                    {
                        return -1;
                    }
                    if (dateTime > dateTime2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            // string.Compare is culture-sensitive and may return any negative or positive value.
            // The callers here test only whether the result is below zero.
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Compares as numbers, then as text, and never as dates.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Checks a value against a list of patterns separated by ";" or "|", where "%" is a
        /// wildcard at the start, the end or both. Returns true on the first match, and false when
        /// either argument is blank. Example: "ABC" matches "X;AB%" through the prefix pattern
        /// "AB%".
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!(string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim())))
            {
                strCheck = strCheck.Trim();
                int patternCount = 1;
                // The last character is not counted, so a trailing separator does not add an empty
                // pattern. For example, "a;b" gives 2 patterns and "a;" gives 1.
                for (int position = 0; position < strSubStrings.Length - 1; position++)
                {
                    if (strSubStrings.Substring(position, 1) == ";" || strSubStrings.Substring(position, 1) == "|")
                    {
                        patternCount++;
                    }
                }
                string[] patterns = new string[patternCount];
                for (int index = 0; index < patterns.Length; index++)
                {
                    patterns[index] = "";
                }
                short patternIndex = 0;
                int start = 0;
                // The padding ensures the last pattern also ends at a separator. Extraction stops
                // as soon as the counted number of patterns is filled.
                strSubStrings += ";;";
                for (int position = 0; position < strSubStrings.Length - 1; position++)
                {
                    if (strSubStrings.Substring(position, 1) == ";" || strSubStrings.Substring(position, 1) == "|")
                    {
                        patterns[(int)patternIndex] = strSubStrings.Substring(start, position - start).Trim();
                        start = position + 1;
                        patternIndex++;
                        if (patternIndex == patterns.Length)
                        {
                            break;
                        }
                    }
                }
                for (int index = 0; index < patterns.Length; index++)
                {
                    // A lone "%" matches any non-blank value.
                    if (patterns[index] == "%")
                    {
                        return true;
                    }
                    // Patterns that are only "%" signs, or that are longer than the value once "%"
                    // is stripped, are skipped.
                    if (patterns[index].Replace("%", "").Length > 0 && patterns[index].Replace("%", "").Length <= strCheck.Length)
                    {
                        // A pattern without "%" must equal the trimmed value exactly, with
                        // case-sensitive comparison.
                        if (!patterns[index].Contains("%") && patterns[index] == strCheck)
                        {
                            return true;
                        }
                        // A pattern like "%AB%" matches when the value contains "AB". A "%" only
                        // in the middle of a pattern never matches anything.
                        if (patterns[index].Substring(patterns[index].Length - 1, 1) == "%" && patterns[index].Substring(0, 1) == "%")
                        {
                            patterns[index] = patterns[index].Substring(1, patterns[index].Length - 2);
                            if (strCheck.Contains(patterns[index]) || strCheck == patterns[index])
                            {
                                return true;
                            }
                        }
                        else if (patterns[index].Substring(patterns[index].Length - 1, 1) == "%")
                        {
                            // A pattern like "AB%" matches a value that starts with "AB".
                            patterns[index] = patterns[index].Substring(0, patterns[index].Length - 1);
                            if (patterns[index].Length <= strCheck.Length && strCheck.Substring(0, patterns[index].Length) == patterns[index])
                            {
                                return true;
                            }
                        }
                        else if (patterns[index].Substring(0, 1) == "%")
                        {
                            // A pattern like "%AB" matches a value that ends with "AB".
                            patterns[index] = patterns[index].Substring(1, patterns[index].Length - 1);
                            if (patterns[index].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - patterns[index].Length, patterns[index].Length) == patterns[index])
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Builds an OCR payment reference. It returns "0" when OCR is turned off. The result
        /// always ends in two digits: the last digit of the total length, then a Luhn check digit
        /// from GetLuhn.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!this.ocrUse)
            {
                return "0";
            }
            string ocrNumber = "";
            // Customer, bill and organisation numbers are appended in slot order 1, 2, 3. A part
            // whose order field is not 1, 2 or 3 is left out. Two parts with the same order are
            // appended customer first, then bill, then organisation.
            if (this.ocrCustomerNumberOrder == 1)
            {
                ocrNumber += customerNumber;
            }
            if (this.ocrBillNumberOrder == 1)
            {
                ocrNumber += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 1)
            {
                ocrNumber += organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 2)
            {
                ocrNumber += customerNumber;
            }
            if (this.ocrBillNumberOrder == 2)
            {
                ocrNumber += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 2)
            {
                ocrNumber += organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 3)
            {
                ocrNumber += customerNumber;
            }
            if (this.ocrBillNumberOrder == 3)
            {
                ocrNumber += billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 3)
            {
                ocrNumber += organisationNumber;
            }
            // Pads toward minimumOcrNumber with the start of fillOcrNumber, taking no more
            // characters than that text holds.
            if (ocrNumber.Length < this.minimumOcrNumber)
            {
                short fillLength = (short)(this.minimumOcrNumber - ocrNumber.Length);
                if (fillLength > this.fillOcrNumber.Length)
                {
                    fillLength = (short)this.fillOcrNumber.Length;
                }
                ocrNumber += this.fillOcrNumber.Substring(0, (int)fillLength);
            }
            // Any length still missing is filled with zeros from a 40-character string.
            if (ocrNumber.Length < this.minimumOcrNumber)
            {
                string zeros = "0000000000000000000000000000000000000000";
                ocrNumber += zeros.Substring(0, this.minimumOcrNumber - ocrNumber.Length);
            }
            short maximumLength = this.maximumOcrNumber;
            string lengthDigit;
            // Numbers longer than maximumOcrNumber are truncated before the length digit is
            // computed.
            if (ocrNumber.Length > (int)maximumLength)
            {
                ocrNumber = ocrNumber.Substring(0, (int)maximumLength);
            }
            // For a two-digit length this is the units digit, so a length of 10 gives "0" and 15
            // gives "5".
            lengthDigit = Convert.ToString(ocrNumber.Length);
            if (lengthDigit.Length > 1)
            {
                lengthDigit = lengthDigit.Substring(1, 1);
            }
            // The last two characters are replaced by the length digit and the check digit, so the
            // final length equals the length computed above. Example: "12345" + "67800" gives
            // length 10, so "123456780" gets check digit 6, and the result is "1234567806".
            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
            ocrNumber += lengthDigit;
            return ocrNumber + this.GetLuhn(ocrNumber);
        }
        /// <summary>
        /// Removes ' and * always. When fileName is true it also removes : \ / ? " &lt; &gt; |, so
        /// "a:b/c.txt" becomes "abc.txt". With false, separators stay so that a whole path can be
        /// cleaned.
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
        /// Returns true when the directory exists. Otherwise it either offers to create it
        /// (createPath true) or reports the path as invalid. Every false result comes with a
        /// message box, except when the user answers No.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            // Each of "en", "no", "de" and "fi" selects its own text, and any other language code
            // gets the Swedish text.
            if (createPath == true)
            {
                string question;
                if (this.selectedLanguage == "en")
                {
                    question = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                }
                else
                {
                    if (this.selectedLanguage == "no")
                    {
                        question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    }
                    else
                    {
                        if (this.selectedLanguage == "de")
                        {
                            question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                        }
                        else
                        {
                            if (this.selectedLanguage == "fi")
                            {
                                question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                            }
                            else
                            {
                                question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                            }
                        }
                    }
                }
                // Answering No leaves the directory uncreated and returns false without a further
                // message.
                if (MessageBox.Show(this, question, this.GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    string errorMessage;
                    if (this.selectedLanguage == "en")
                    {
                        errorMessage = "Could not create directory.";
                    }
                    else
                    {
                        if (this.selectedLanguage == "no")
                        {
                            errorMessage = "Kunne ikke opprette mappen.";
                        }
                        else
                        {
                            if (this.selectedLanguage == "de")
                            {
                                errorMessage = "Kunne ikke oprette mappe.";
                            }
                            else
                            {
                                if (this.selectedLanguage == "fi")
                                {
                                    errorMessage = "Hakemistoa ei voitu luoda.";
                                }
                                else
                                {
                                    errorMessage = "Kunde inte skapa katalogen.";
                                }
                            }
                        }
                    }
                    MessageBox.Show(errorMessage, this.GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            // Reached only when the directory is missing and creation was not requested.
            string invalidMessage;
            if (this.selectedLanguage == "en")
            {
                invalidMessage = "The path is invalid.";
            }
            else
            {
                if (this.selectedLanguage == "no")
                {
                    invalidMessage = "Filbanen er ugyldig.";
                }
                else
                {
                    if (this.selectedLanguage == "de")
                    {
                        invalidMessage = "Filstien er ugyldig.";
                    }
                    else
                    {
                        if (this.selectedLanguage == "fi")
                        {
                            invalidMessage = "Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            invalidMessage = "Sökvägen är ogiltig.";
                        }
                    }
                }
            }
            MessageBox.Show(invalidMessage, this.GetMessageTitle(invalidMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }
        /// <summary>
        /// Creates the directory, including any missing parent directories, without asking the user
        /// or showing messages. Any failure returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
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
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Sorts a ComboBox with the same slot-based insertion sort as SortListView. The combo is
        /// refilled with the items' ToString() texts, so the original item objects are replaced by
        /// strings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            short itemCount = (short)comboBox.Items.Count;
            if (itemCount >= 1)
            {
                bool tryDouble = true;
                bool tryDate = true;
                string emptyMarker = "%&";
                // Slots hold the marker until they are filled, so an item whose text is "%&" would
                // be treated as an empty slot.
                string[] sortedItems = new string[(int)itemCount];
                for (int index = 0; index < itemCount; index++)
                {
                    sortedItems[index] = emptyMarker;
                }
                int doubleFailures = 0;
                int dateFailures = 0;
                for (int source = 0; source < (int)itemCount; source++)
                {
                    for (int target = 0; target < (int)itemCount; target++)
                    {
                        string firstValue;
                        string secondValue;
                        if (ascending == true)
                        {
                            firstValue = comboBox.Items[source].ToString();
                            secondValue = sortedItems[target];
                        }
                        else
                        {
                            secondValue = comboBox.Items[source].ToString();
                            firstValue = sortedItems[target];
                        }
                        string targetText = sortedItems[target];
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (this.strDecimal == ".")
                                {
                                    firstValue = firstValue.Replace(",", ".");
                                    secondValue = secondValue.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    firstValue = firstValue.Replace(".", ",");
                                    secondValue = secondValue.Replace(".", ",");
                                }
                                if (target == 0)
                                    Convert.ToDouble(ascending ? firstValue : secondValue);
                            }
                            catch (Exception)
                            {
                                doubleFailures++;
                                tryDouble = ((doubleFailures > 2) ? false : tryDouble);
                            }
                        }
                        // Unlike SortListView, this probe runs on firstValue at every slot, not
                        // only at the first one.
                        if (tryDate == true)
                        {
                            try
                            {
                                Convert.ToDateTime(firstValue);
                            }
                            catch (Exception)
                            {
                                dateFailures++;
                                tryDate = ((dateFailures > 2) ? false : tryDate);
                            }
                        }
                        // The three-argument overload is used here, so the order comes from
                        // numbers when tryDouble holds and from text otherwise.
                        if (this.CompareStrings(firstValue, secondValue, tryDouble) < 0 && targetText != emptyMarker)
                        {
                            for (int shift = (int)itemCount - 1; shift > target; shift--)
                            {
                                sortedItems[shift] = sortedItems[shift - 1];
                            }
                            sortedItems[target] = comboBox.Items[source].ToString();
                            break;
                        }
                        else if (targetText == emptyMarker)
                        {
                            sortedItems[target] = comboBox.Items[source].ToString();
                            break;
                        }
                    }
                }
                // Items are re-added in sorted order. The count matches the original because every
                // source item fills exactly one slot.
                comboBox.Items.Clear();
                for (int index = 0; index < (int)itemCount; index++)
                {
                    comboBox.Items.Add(sortedItems[index]);
                }
            }
        }

        /// <summary>
        /// Counts occurrences of a single-character divider in the trimmed phrase and adds one. An
        /// empty phrase gives 1, and "a,b,,c" with "," gives 4. A divider longer than one character
        /// never matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int dividerCount = 0;
            int position = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(position, 1) == divider)
                    {
                        dividerCount++;
                    }
                    position++;
                }
                while (position < length);
            }
            return dividerCount + 1;
        }
        /// <summary>
        /// Counts spaces in the trimmed phrase and adds one. A blank phrase gives 0. Each space
        /// counts separately, so "a  b" (two spaces) gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;
            int spaceCount = 0;
            int position = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(position, 1) == " ")
                    {
                        spaceCount++;
                    }
                    position++;
                }
                while (position < length);
            }
            return spaceCount + 1;
        }
        /// <summary>
        /// Splits on a single-character divider. Every word is trimmed. Example: "a,b" with ","
        /// gives "a" and "b".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short wordCount = (short)this.CountWords(phrase, divider);
            if (wordCount == 0)
            {
                return new string[]
                {
                    ""
                };
            }
            string[] words = new string[wordCount];
            for (int index = 0; index < words.Length; index++)
            {
                words[index] = "";
            }
            // wordLength starts at −1 and is increased before each test, so at a divider it equals
            // the divider position minus wordStart.
            int wordLength = -1;
            int wordStart = 0;
            int wordIndex = 0;
            for (int position = 0; position < phrase.Length; position++)
            {
                wordLength++;
                // Adjacent dividers produce empty words, so "a,,b" gives "a", "", "b".
                if (phrase.Substring(position, 1).Contains(divider))
                {
                    if (wordLength >= 0)
                    {
                        words[wordIndex] = phrase.Substring(wordStart, wordLength);
                        words[wordIndex] = words[wordIndex].Trim();
                        wordIndex++;
                    }
                    if (wordIndex == this.CountWords(phrase, divider))
                    {
                        return words;
                    }
                    wordStart = position + 1;
                    wordLength = -1;
                }
            }
            if (phrase.Length > 0)
            {
                // Takes the text after the last divider. Example: "a, b" with "," stores " b",
                // which is trimmed to "b".
                words[wordIndex] = phrase.Substring(wordStart, wordLength + 1).Trim();
            }
            return words;
        }
        /// <summary>
        /// Splits on spaces and drops the empty words that runs of spaces would produce. A blank
        /// phrase gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            string[] words = new string[this.CountWords(phrase)];
            int wordLength = 0;
            int wordStart = 0;
            int wordIndex = 0;
            // Scanning starts at position 1 because the trimmed phrase cannot begin with a space,
            // and wordLength already counts the first character.
            for (int position = 1; position < phrase.Length; position++)
            {
                wordLength++;
                if (phrase.Substring(position, 1).Contains(" "))
                {
                    // A second space in a row arrives with wordLength 0 and is skipped. For "a  b"
                    // only "a" is stored here, and "b" is stored after the loop.
                    if (wordLength != 0)
                    {
                        words[wordIndex] = phrase.Substring(wordStart, wordLength);
                        wordIndex++;
                    }
                    if (wordIndex == this.CountWords(phrase))
                    {
                        return words;
                    }
                    wordStart = position + 1;
                    wordLength = -1;
                }
            }
            words[wordIndex] = phrase.Substring(wordStart, wordLength + 1);
            // The array was sized from a count that includes every space, so it is shrunk to the
            // words actually stored. For "a  b", 3 slots shrink to 2.
            Array.Resize(ref words, wordIndex + 1);
            return words;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and returns None.
        /// </summary>
        private ExportListCreditBill.UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
            {
                return ExportListCreditBill.UserAccess.None;
            }
            if (i == 1)
            {
                return ExportListCreditBill.UserAccess.Limited;
            }
            if (i == 2)
            {
                return ExportListCreditBill.UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return ExportListCreditBill.UserAccess.None;
        }
        /// <summary>
        /// Counts ";" separators in the trimmed phrase and adds one. An empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int separatorCount = 0;
            int position = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(position, 1) == ";")
                    {
                        separatorCount++;
                    }
                    position++;
                }
                while (position < length);
            }
            return separatorCount + 1;
        }
        /// <summary>
        /// Splits on ";" like GetWords. Every part is trimmed, and a blank phrase gives an empty
        /// array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // A blank phrase returns an empty array before any counting.
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] serverStrings = new string[this.CountServerStrings(phrase)];
            int partLength = 0;
            int partStart = 0;
            int partIndex = 0;
            for (int position = 1; position < phrase.Length; position++)
            {
                partLength++;
                if (phrase.Substring(position, 1).Contains(";"))
                {
                    // partLength is never negative at a separator here, so consecutive separators
                    // keep empty parts: "a;;b" gives "a", "", "b".
                    if (partLength >= 0)
                    {
                        serverStrings[partIndex] = phrase.Substring(partStart, partLength);
                        serverStrings[partIndex] = serverStrings[partIndex].Trim();
                        partIndex++;
                    }
                    if (partIndex == this.CountServerStrings(phrase))
                    {
                        return serverStrings;
                    }
                    partStart = position + 1;
                    partLength = -1;
                }
            }
            // The part after the last separator is stored, so "a;" ends with an empty string as
            // its second element.
            serverStrings[partIndex] = phrase.Substring(partStart, partLength + 1).Trim();
            return serverStrings;
        }
    }
}
