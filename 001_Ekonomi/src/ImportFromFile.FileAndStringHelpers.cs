/*
 * Helper methods for the import form: probing binary files for a leading header string, writing a
 * small settings file, building file names and paths, Luhn check digits and OCR reference numbers,
 * wildcard matching against ';'- or '|'-separated patterns, counting and splitting words, and
 * rebuilding list view and combo box contents in sorted slots. The two sort methods share
 * CompareStrings, which tries numbers, then dates, then text, and both read the form's strDecimal
 * field to rewrite decimal separators before comparing. CreateOCR builds its digits from the
 * form's OCR settings fields and finishes by calling GetLuhn, whose weighting matches what
 * CheckLuhn expects once the check digit is appended. The path helpers show messages worded by
 * selectedLanguage.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ImportFromFile : Form
    {


        /// <summary>
        /// Reads the first length-prefixed string with BinaryReader and returns true only when it
        /// is exactly "Users"; a missing, locked or too short file raises an exception that becomes
        /// false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                string str1 = binaryReader.ReadString();
                if (str1 != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor threw, fileStream is still null, so this Close
                // fails as well and the inner catch absorbs it.
                try { fileStream.Close(); }
                catch (Exception) { }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same probe as LoadUsersTest, but only the first eight characters must read "Settings",
        /// so any longer header starting with that word passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                string str1 = binaryReader.ReadString();
                // A header shorter than eight characters makes Substring throw, which the catch
                // below turns into false.
                if (str1.Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception)
            {
                try { fileStream.Close(); }
                catch (Exception) { }
                return false;
            }
            return true;
        }

        private bool LoadFileSettings() { return true; }
        /// <summary>
        /// Overwrites Ekonomi.bin in mainDirectory (FileMode.Create truncates) with two
        /// length-prefixed strings: the text form of useAdvancedFileSettings, then
        /// fileNameFileSettings.
        /// </summary>
        private bool SaveFileSettings()
        {
            // mainDirectory is concatenated directly, so it must already end with a directory
            // separator.
            FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);

            try
            {
                binaryWriter.Write(this.useAdvancedFileSettings.ToString());
                binaryWriter.Write(this.fileNameFileSettings);
            }
            catch (Exception) { return false; }

            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for an empty name and the name unchanged for an empty extension; otherwise
        /// appends "." plus the extension with its dots stripped. Example: ("report.old.txt",
        /// ".csv", true) gives "report.csv", and with false gives "report.old.txt.csv".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Cuts at the first '.' in the whole string, so every existing extension is
                // removed, not only the last one.
                for (int n = 0; n < fileName.Length; ++n)
                {
                    if (fileName.Substring(n, 1) == ".")
                    {
                        fileName = fileName.Substring(0, n);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// Luhn test for a number that already ends with its check digit: hyphens and spaces are
        /// dropped, digits are weighted 1, 2, 1, 2... from the rightmost, and the sum must end in
        /// 0. Example: "1230" gives 0·1 + 3·2 + 2·1 + 1·2 = 10, so true. An empty string sums to 0
        /// and passes.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            bool boolValue = true;

            int intValueLength = strValue.Length;
            short shortValue = 1;
            short shortCheck = 0;
            short shortNumber = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // The length is taken again after removing separators so the loop visits only the
            // remaining characters.
            intValueLength = strValue.Length;

            for (int n = intValueLength; n > 0; --n)
            {
                try
                {
                    // A non-digit makes Convert.ToInt16 throw, which ends the check as false.
                    shortNumber = (short)(Convert.ToInt16(strValue.Substring(n - 1, 1)) * shortValue);
                }
                catch (Exception) { return false; }

                // A doubled digit giving 10 to 18 contributes its digit sum, which equals the
                // product minus 9; for example 7·2 = 14 adds 5.
                if (shortNumber > 9)
                {
                    shortCheck = (short)(shortCheck + shortNumber - 9);
                }
                else
                {
                    shortCheck = (short)(shortNumber + shortCheck);
                }

                shortValue = (short)(shortValue + 1);
                // The weight toggles between 1 and 2 on each step to the left.
                shortValue = (shortValue == 3) ? (short)1 : shortValue;
            }

            // boolValue is never changed from true, so this is true exactly when the last decimal
            // digit of the sum is 0.
            return (Convert.ToString(shortCheck).EndsWith("0") == boolValue);
        }

        /// <summary>
        /// Computes the check digit to append: the weight starts at 2 on the rightmost digit
        /// because that digit will sit next to the added one. Returns (10 - sum mod 10) mod 10 as
        /// text, or "E" when a non-digit is present. Example: "123" gives 3·2 + 2·1 + 1·2 = 10, so
        /// "0", and CheckLuhn("1230") then passes.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int intValueLength = strValue.Length;
            short shortValue = 2;
            short shortCheck = 0;
            short shortNumber = 0;
            string strLuhn;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intValueLength = strValue.Length;

            try
            {
                for (int n = intValueLength; n > 0; --n)
                {
                    shortNumber = (short)(Convert.ToInt16(strValue.Substring(n - 1, 1)) * shortValue);

                    if (shortNumber > 9)
                    {
                        shortCheck = (short)(shortCheck + shortNumber - 9);
                    }
                    else
                    {
                        shortCheck = (short)(shortNumber + shortCheck);
                    }

                    shortValue = (short)(shortValue + 1);
                    shortValue = (shortValue == 3) ? (short)1 : shortValue;
                }
            }
            catch (Exception) { return "E"; }


            string strLuhnNumber = Convert.ToString(shortCheck);
            // The last character of the sum's decimal text is the sum modulo 10.
            strLuhn = strLuhnNumber.Substring(strLuhnNumber.Length - 1, 1);

            shortValue = (short)(10 - Convert.ToInt16(strLuhn));
            // A sum already ending in 0 gives 10 - 0 = 10, which is folded back to check digit 0.
            shortValue = (shortValue == 10) ? (short)0 : shortValue;

            return Convert.ToString(shortValue);
        }

        /// <summary>
        /// Insertion sort into a scratch array of ListViewItems pre-filled with the marker
        /// "%&amp;", meaning an empty slot. Each source row scans the slots from the top and goes
        /// in front of the first occupied slot it compares below, shifting the rest down, or else
        /// into the first empty slot. Example, ascending numeric "10","2","5": [10,%&amp;,%&amp;],
        /// then 2 &lt; 10 gives [2,10,%&amp;], then 5 &lt; 10 gives [2,5,10]. The view is then
        /// cleared and refilled from the scratch items.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            bool boolTrue = true;
            int int1;
            ListViewItem[] listViewTempItem;
            int intMaxItems = listView.Items.Count;

            if (intMaxItems >= 1)
            {
                string strCompare;
                int n, n2, n3, n4;
                string sortDummyText;
                bool tryDouble;
                bool tryDate;
                int con1;
                int con2;
                // The column count is read from the first row only; every row is then treated as
                // having that many subitems.
                short shortColumns = (short)listView.Items[0].SubItems.Count;

                tryDouble = true;
                tryDate = true;

                // With Sorting set to None the control keeps the refilled items in the order they
                // are added instead of reordering them itself.
                listView.Sorting = SortOrder.None;
                sortDummyText = "%&";

                this.Cursor = Cursors.WaitCursor;

                // Create TempData
                listViewTempItem = new ListViewItem[intMaxItems];
                // Each scratch item gets its text plus shortColumns added subitems, one more than
                // a source row; CloneListViewItem relies on that extra entry to bound its copy
                // loop to the source's count.
                for (n4 = 0; n4 < intMaxItems; ++n4)
                {
                    listViewTempItem[n4] = new ListViewItem();
                    listViewTempItem[n4].Text = sortDummyText;

                    for (uint n5 = (uint)shortColumns; n5 > 0; --n5)
                    {
                        listViewTempItem[n4].SubItems.Add(sortDummyText);
                    }
                }

                // Test first 3 fields for validity. Probably holds for the rest too.
                con1 = 0;
                con2 = 0;
                for (n3 = 0; n3 < intMaxItems; ++n3)
                {
                    // Setting int1 past intMaxItems after a placement is what ends this scan for
                    // the current row.
                    for (int1 = 0; int1 < intMaxItems; ++int1)
                    {
                        // Make ListView with smallest sort information to the top.
                        // Shift all listviews below with one step
                        if (ascending == boolTrue)
                        {
                            // Descending swaps the operands, so a row goes in front of the first
                            // slot whose text compares below it, putting larger values first.
                            strCompare = listView.Items[n3].SubItems[indexColumn].Text;
                            sortDummyText = listViewTempItem[int1].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            sortDummyText = listView.Items[n3].SubItems[indexColumn].Text;
                            strCompare = listViewTempItem[int1].SubItems[indexColumn].Text;
                        }
                        // str1 keeps the slot's raw text, untouched by the separator rewrite
                        // below, so the "%&" empty-slot test is not affected by it.
                        string str1 = listViewTempItem[int1].SubItems[indexColumn].Text;

                        // Check Decimal
                        if (tryDouble == boolTrue)
                        {
                            // needed to know if it actually is a double.
                            // otherwise there will be excess loops
                            try
                            {
                                // Both operands are rewritten to use the form's strDecimal
                                // separator before parsing, so "1,5" and "1.5" are compared as the
                                // same number.
                                if (strDecimal == ".")
                                {
                                    strCompare = strCompare.Replace(",", ".");
                                    sortDummyText = sortDummyText.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strCompare = strCompare.Replace(".", ",");
                                    sortDummyText = sortDummyText.Replace(".", ",");
                                }
                                // Only the first slot probes the row's own value; every row that
                                // fails adds one to con1, and after the third failure numeric
                                // comparison stays off for all remaining rows.
                                if (int1 == 0)
                                    Convert.ToDouble(ascending ? strCompare : sortDummyText);
                            }
                            catch (Exception)
                            {
                                con1 = con1 + 1;
                                tryDouble = ((con1 > 2)) ? false : tryDouble;
                            }
                        }

                        // Check DateTime
                        if (tryDate == boolTrue && int1 == 0)
                        {
                            // needed to know if it actually is a date.
                            // otherwise there will be excess loops
                            try
                            {
                                // Dates follow the same rule with con2: once three rows fail to
                                // parse as dates, date comparison stays off for the remaining
                                // rows.
                                DateTime dd = Convert.ToDateTime(ascending ? strCompare : sortDummyText);
                            }
                            catch (Exception)
                            {
                                con2 = con2 + 1;
                                tryDate = ((con2 > 2)) ? false : tryDate;
                            }
                        }


                        // An occupied slot that the row sorts before triggers the insert; when the
                        // slot is the empty marker the else branch places the row there instead.
                        if (CompareStrings(strCompare, sortDummyText, tryDouble, tryDate) < 0 && str1 != "%&")
                        {
                            // Move all items down a notch, start from bottom
                            n2 = intMaxItems - 1;
                            // Shifting from the bottom up copies each slot's text into the one
                            // below, so nothing is overwritten before it moves; the last slot is
                            // still empty here because fewer rows than slots have been placed.
                            if (n2 > int1)
                            {
                                do
                                {
                                    CloneListViewItem(listViewTempItem[n2], listViewTempItem[n2 - 1]);
                                    --n2;
                                } while (n2 > int1);
                            }
                            // The row's texts are copied into the scratch slot; the scratch items,
                            // not the original items, are what end up in the view.
                            CloneListViewItem(listViewTempItem[int1], listView.Items[n3]);
                            int1 = intMaxItems + 1;
                        }
                        else
                        {
                            if (str1 == "%&")
                            {
                                CloneListViewItem(listViewTempItem[int1], listView.Items[n3]);
                                int1 = intMaxItems + 1;
                            }
                        }
                    }
                }

                // Reset items
                listView.Items.Clear();
                // The scratch items, holding the copied texts, replace the original items in slot
                // order.
                for (n = 0; n < intMaxItems; ++n)
                {
                    listView.Items.Add(listViewTempItem[n]);
                }

                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies Text and the subitem texts from item2 into item1 for indexes 0 to
        /// item1.SubItems.Count - 2, where subitem 0 is the item's own text; an index error is
        /// swallowed and leaves a partial copy.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int n5 = 0; n5 < item1.SubItems.Count - 1; ++n5)
                {
                    item1.SubItems[n5].Text = item2.SubItems[n5].Text;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns -1, 0 or 1 from a numeric, then date, then plain string comparison. If a number
        /// parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool boolTrue = true;
            short shortDummy;
            DateTime date1, date2;

            if (tryDouble == boolTrue)
            {
                try
                {
                    double s1 = Convert.ToDouble(string1);
                    double s2 = Convert.ToDouble(string2);

                    if (s1 < s2)
                    {
                        shortDummy = -1;
                    }
                    else if (s1 > s2)
                    {
                        shortDummy = 1;
                    }
                    else
                    {
                        shortDummy = 0;
                    }

                    return shortDummy;
                }
                catch (Exception) {}
            }

            if (tryDate == boolTrue)
            {
                try
                {
                    date1 = Convert.ToDateTime(string1);
                    date2 = Convert.ToDateTime(string2);

                    if (date1 < date2)
                    {
                        shortDummy = -1;
                    }
                    else if (date1 > date2)
                    {
                        shortDummy = 1;
                    }
                    else
                    {
                        shortDummy = 0;
                    }

                    return shortDummy;
                }
                catch (Exception) { }
            }

            // Callers only test the sign of this result; the culture-aware string.Compare decides
            // the text order.
            return (short)(string.Compare(string1, string2));
        }
        /// <summary>
        /// Two-argument form used by SortComboBox; dates are never tried, so only numbers and then
        /// text are compared.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
        /// split on ';' or '|' with each pattern trimmed. A lone "%" matches anything, "%x%" means
        /// contains x, "x%" starts with x, "%x" ends with x, and a pattern without '%' must equal
        /// strCheck; matching is case-sensitive. Example: "abc%;%xyz" matches "abcdef" through its
        /// first pattern. A blank check string or pattern list gives false; neither may be null.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();

                string[] strSearch;
                int n, n2, n9;
                short shortCounter;
                int intWords;
                short shortStartPosition;

                int intCount = 1;
                // Counts separators in all but the last character, so a trailing separator does
                // not add an empty pattern slot.
                for (n9 = 0; n9 < (strSubStrings.Length - 1); ++n9)
                {
                    if (strSubStrings.Substring(n9, 1) == ";" || strSubStrings.Substring(n9, 1) == "|")
                    {
                        intCount = intCount + 1;
                    }
                }

                strSearch = new string[intCount];

                for (intWords = 0; intWords < strSearch.Length; ++intWords)
                {
                    strSearch[intWords] = "";
                }

                shortCounter = 0;
                shortStartPosition = 0;
                // Appending ";;" gives the last pattern a closing separator, and the loop stops
                // one short of the end, so only the first added ';' is reached.
                strSubStrings = strSubStrings + ";;";
                for (n2 = 0; n2 < (strSubStrings.Length - 1); ++n2)
                {
                    if (strSubStrings.Substring(n2, 1) == ";" || strSubStrings.Substring(n2, 1) == "|")
                    {
                        strSearch[shortCounter] = strSubStrings.Substring(shortStartPosition, (n2 - shortStartPosition)).Trim();
                        shortStartPosition = (short)(n2 + 1);

                        shortCounter = (short)(shortCounter + 1);
                        // Stops once every slot is filled, so surplus separators cannot index past
                        // the array.
                        if (shortCounter == strSearch.Length)
                        {
                            break;
                        }
                    }
                }

                for (n = 0; n < strSearch.Length; ++n)
                {
                    if (strSearch[n] == "%")
                    {
                        return true;
                    }

                    // Patterns that are empty apart from '%' are skipped, as are patterns whose
                    // literal part is longer than strCheck, which could not match.
                    if ((strSearch[n].Replace("%", "").Length > 0) && (strSearch[n].Replace("%", "").Length <= strCheck.Length))
                    {
                        if (strSearch[n].Contains("%") == false)
                        {
                            if (strSearch[n] == strCheck)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Only a leading or trailing '%' acts as a wildcard; a pattern with
                            // '%' only in the middle falls through every branch and does not
                            // match.
                            if ((strSearch[n].Substring(strSearch[n].Length - 1, 1) == "%") && (strSearch[n].Substring(0, 1) == "%"))
                            {
                                // Any substring containing
                                strSearch[n] = strSearch[n].Substring(1, strSearch[n].Length - 2);
                                if (strCheck.Contains(strSearch[n]) || strCheck == strSearch[n])
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if (strSearch[n].Substring(strSearch[n].Length - 1, 1) == "%")
                                {
                                    strSearch[n] = strSearch[n].Substring(0, strSearch[n].Length - 1);
                                    if (strSearch[n].Length <= strCheck.Length)
                                    {
                                        string compString1 = strSearch[n];
                                        // Prefix test on the first compString1.Length characters
                                        // of strCheck.
                                        string sub_compString1 = strCheck.Substring(0, compString1.Length);
                                        if (sub_compString1 == compString1)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (strSearch[n].Substring(0, 1) == "%")
                                    {
                                        strSearch[n] = strSearch[n].Substring(1, strSearch[n].Length - 1);
                                        if (strSearch[n].Length <= strCheck.Length)
                                        {
                                            string compString1 = strSearch[n];
                                            // Takes the last strSearch[n].Length characters of
                                            // strCheck for the suffix test.
                                            string sub_compString2 = strCheck.Substring(strCheck.Length - strSearch[n].Length, compString1.Length);
                                            if (sub_compString2 == compString1)
                                            {
                                                return true;
                                            }
                                        }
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
        /// Builds an OCR reference from the customer, bill and organisation numbers in the
        /// positions 1 to 3 given by the ocr*Order fields; a part with any other order is left out,
        /// and parts sharing a position are appended as customer, bill, organisation. Returns "0"
        /// when ocrUse is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            string OCR;

            if (ocrUse == false)
            {
                return "0";
            }

            OCR = "";
            // Customer number
            if (ocrCustomerNumberOrder == 1)
            {
                OCR = OCR + customerNumber;
            }

            // Bill number
            if (ocrBillNumberOrder == 1)
            {
                OCR = OCR + billNumber;
            }

            // Organisation number
            if (ocrOrganisationNumberOrder == 1)
            {
                OCR = OCR + organisationNumber;
            }

            // Customer number
            if (ocrCustomerNumberOrder == 2)
            {
                OCR = OCR + customerNumber;
            }

            // Bill number
            if (ocrBillNumberOrder == 2)
            {
                OCR = OCR + billNumber;
            }

            // Organisation number
            if (ocrOrganisationNumberOrder == 2)
            {
                OCR = OCR + organisationNumber;
            }

            // Customer number
            if (ocrCustomerNumberOrder == 3)
            {
                OCR = OCR + customerNumber;
            }

            // Bill number
            if (ocrBillNumberOrder == 3)
            {
                OCR = OCR + billNumber;
            }

            // Organisation number
            if (ocrOrganisationNumberOrder == 3)
            {
                OCR = OCR + organisationNumber;
            }


            // Short results are padded first with the start of fillOcrNumber, then with zeros, up
            // to minimumOcrNumber, and afterwards cut to maximumOcrNumber.
            if (OCR.Length < minimumOcrNumber)
            {
                short shortFill = (short)(minimumOcrNumber - OCR.Length);
                // shortFill is capped at the fill text's length so Substring stays inside it; any
                // remaining shortfall is left to the zero padding below.
                if (shortFill > fillOcrNumber.Length)
                {
                    shortFill = (short)(fillOcrNumber.Length);
                }
                OCR = OCR + fillOcrNumber.Substring(0, shortFill);
            }

            // Add all zeroes
            if (OCR.Length < minimumOcrNumber)
            {
                string strZeroes = "0000000000000000000000000000000000000000";
                OCR = OCR + strZeroes.Substring(0, minimumOcrNumber - OCR.Length);
            }

            short strOcrSize = maximumOcrNumber;
            if (OCR.Length > strOcrSize)
            {
                OCR = OCR.Substring(0, strOcrSize);
            }

            string strLowValue;

            // Takes the length's decimal text and, for lengths of 10 or more, its second
            // character; lengths 10 to 99 thus give their units digit, for example 14 gives "4".
            strLowValue = Convert.ToString(OCR.Length);
            if (strLowValue.Length > 1)
            {
                strLowValue = strLowValue.Substring(1, 1);
            }

            // Dropping two characters and then adding the length digit and the check digit keeps
            // the total length unchanged, so the length digit describes the final reference.
            // Example: customer "123" at position 1, bill "4567" at 2, minimum 10, maximum at
            // least 10, empty fill: "1234567000" becomes "12345670" + "0", and GetLuhn adds "4",
            // giving "1234567004", which passes CheckLuhn.
            OCR = OCR.Substring(0, OCR.Length - 2);
            OCR = OCR + strLowValue;
            // If any part held a non-digit, GetLuhn yields "E" as the last character.
            OCR = OCR + GetLuhn(OCR);

            return OCR;
        }

        /// <summary>
        /// Strips apostrophes and asterisks from any path; for a file name it also strips ':', both
        /// slashes and the other reserved characters, which a folder path must keep as drive and
        /// separators.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            bool boolTrue = true;

            // Not allowed
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == boolTrue)
            {
                // Not on folder
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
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
        /// Returns true for an existing directory. Otherwise, with createPath set, it asks the user
        /// in the language chosen by selectedLanguage, with one fallback text for other codes, and
        /// creates the directory on Yes; No or a failed create returns false, the latter after a
        /// notice. Without createPath it only reports the path as invalid and returns false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            bool boolTrue = true;

            if (Directory.Exists(path))
            {
                return true;
            }

            string strCaption;
            string strText;

            if (createPath == boolTrue)
            {
                if (this.selectedLanguage == "en")
                {
                    strText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (this.selectedLanguage == "no")
                {
                    strText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (this.selectedLanguage == "de")
                {
                    strText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                strCaption = GetMessageTitle(strText);
                if (MessageBox.Show(this, strText, strCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    // Creation errors such as a malformed path or missing rights land in the catch
                    // below.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    if (this.selectedLanguage == "en")
                    {
                        strCaption = "Could not create directory.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strCaption = "Kunne ikke opprette mappen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strCaption = "Kunne ikke oprette mappe.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strCaption = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strCaption = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(strCaption, GetMessageTitle(strCaption), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            if (this.selectedLanguage == "en")
            {
                strCaption = "The path is invalid.";
            }
            else if (this.selectedLanguage == "no")
            {
                strCaption = "Filbanen er ugyldig.";
            }
            else if (this.selectedLanguage == "de")
            {
                strCaption = "Filstien er ugyldig.";
            }
            else if (this.selectedLanguage == "fi")
            {
                strCaption = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                strCaption = "Sökvägen är ogiltig.";
            }

            MessageBox.Show(strCaption, GetMessageTitle(strCaption), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Silent form of ValidPath: creates the directory when missing and returns false, without
        /// any message, when that fails.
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
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Rebuilds the combo box from a scratch string array pre-filled with the marker "%&amp;",
        /// using the same slot scan and tryDouble probing as SortListView, then clears the box and
        /// adds the array's strings back in slot order. Items are stored as their ToString text, so
        /// the box holds strings afterwards.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool boolTrue = true;
            int n, n2;
            short shortMaxItems = (short)comboBox.Items.Count;

            if (shortMaxItems >= 1)
            {
                string strCompare;
                string[] dataArray;
                int n3, n4, n5;
                string sortDummyText;
                bool tryDouble;
                int con1;
                bool tryDate;
                int con2;

                tryDouble = true;
                tryDate = true;

                sortDummyText = "%&";

                // Create TempData
                dataArray = new string[shortMaxItems];
                for (n2 = 0; n2 < shortMaxItems; ++n2)
                {
                    dataArray[n2] = sortDummyText;
                }

                // Test first 3 fields for validity. Probably holds for the rest too.
                con1 = 0;
                con2 = 0;
                for (n3 = 0; n3 < shortMaxItems; ++n3)
                {
                    for (n2 = 0; n2 < shortMaxItems; ++n2)
                    {
                        // Make ListView with smallest sort information to the top.
                        // Shift all listviews below with one step
                        if (ascending == boolTrue)
                        {
                            strCompare = comboBox.Items[n3].ToString();
                            sortDummyText = dataArray[n2];
                        }
                        else
                        {
                            sortDummyText = comboBox.Items[n3].ToString();
                            strCompare = dataArray[n2];
                        }
                        string str1 = dataArray[n2];

                        // Check Decimal
                        if (tryDouble == boolTrue)
                        {
                            // needed to know if it actually is a double.
                            // otherwise there will be excess loops
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    strCompare = strCompare.Replace(",", ".");
                                    sortDummyText = sortDummyText.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strCompare = strCompare.Replace(".", ",");
                                    sortDummyText = sortDummyText.Replace(".", ",");
                                }
                                // As in SortListView, each item probes its own value only at the
                                // first slot, and three failures switch numeric comparison off.
                                if (n2 == 0)
                                    Convert.ToDouble(ascending ? strCompare : sortDummyText);
                            }
                            catch (Exception)
                            {
                                con1 = con1 + 1;
                                tryDouble = ((con1 > 2)) ? false : tryDouble;
                            }
                        }

                        // Check DateTime
                        if (tryDate == boolTrue)
                        {
                            // needed to know if it actually is a date.
                            // otherwise there will be excess loops
                            try
                            {
                                DateTime dd = Convert.ToDateTime(strCompare);
                            }
                            catch (Exception)
                            {
                                con2 = con2 + 1;
                                tryDate = ((con2 > 2)) ? false : tryDate;
                            }
                        }

                        // The two-argument overload is used, so dates never take part in the
                        // comparison here.
                        if (CompareStrings(strCompare, sortDummyText, tryDouble) < 0 && str1 != sortDummyText)
                        {
                            // Move all items down a notch, start from bottom
                            n4 = shortMaxItems - 1;
                            if (n4 > n2)
                            {
                                do
                                {
                                    dataArray[n4] = dataArray[n4 - 1];
                                    --n4;
                                } while (n4 > n2);
                            }
                            dataArray[n2] = comboBox.Items[n3].ToString();
                            // Setting n2 beyond the item count ends the slot scan for the current
                            // item.
                            n5 = shortMaxItems;
                            n2 = n5 + 1;
                        }
                        else
                        {
                            if (str1 == sortDummyText)
                            {
                                dataArray[n2] = comboBox.Items[n3].ToString();
                                n5 = shortMaxItems;
                                n2 = n5 + 1;
                            }
                        }
                    }
                }

                // Reset items
                comboBox.Items.Clear();
                for (n = 0; n < shortMaxItems; n++)
                {
                    comboBox.Items.Add(dataArray[n]);
                }
            }
        }

        /// <summary>
        /// Counts single-character matches of divider in the trimmed phrase plus one, so an empty
        /// phrase still counts as 1 and a divider longer than one character never matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int n2, n3;
            int intLength = phrase.Length;

            n3 = 0;
            for (n2 = 0; n2 < intLength; ++n2)
            {
                if (phrase.Substring(n2, 1) == divider)
                {
                    n3 = n3 + 1;
                }
            }

            return n3 + 1;
        }
        /// <summary>
        /// Space-separated count: a blank phrase gives 0, and every space counts, so "a  b" with
        /// two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int n2, n3;
            int intLength = phrase.Length;

            n3 = 0;
            for (n2 = 0; n2 < intLength; ++n2)
            {
                if (phrase.Substring(n2, 1) == " ")
                {
                    n3 = n3 + 1;
                }
            }

            return n3 + 1;
        }
        /// <summary>
        /// Splits the trimmed phrase on a one-character divider and trims every part. n counts
        /// characters since the current part's start and equals its length when a divider is met;
        /// the tail after the last divider becomes the final part. Example: "a, b ,c" with ","
        /// gives "a", "b", "c"; an empty phrase gives one empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short shortNumberOfWords = (short)(this.CountWords(phrase, divider));
            if (shortNumberOfWords == 0)
            {
                string[] returnString = new string[1];
                returnString[0] = "";
                return returnString;
            }

            string[] words = new string[shortNumberOfWords];
            for (int n2 = 0; n2 < words.Length; ++n2)
            {
                words[n2] = "";
            }

            int n3;
            int n4 = 0;
            int n5 = 0;
            int n = -1;
            for (int n6 = 0; n6 < phrase.Length; ++n6)
            {
                n = n + 1;
                if (phrase.Substring(n6, 1).Contains(divider) == true)
                {
                    if (n >= 0)
                    {
                        words[n4] = phrase.Substring(n5, n);
                        words[n4] = words[n4].Trim();
                        n4 = n4 + 1;
                    }

                    if (n4 == this.CountWords(phrase, divider))
                    {
                        return words;
                    }

                    n5 = n6 + 1;
                    n = -1;
                }
            }

            // The text after the last divider becomes the final part and is trimmed too.
            if (phrase.Length > 0)
            {
                // n + 1 is the tail's length because n was reset to -1 after the last divider.
                words[n4] = phrase.Substring(n5, (n + 1)).Trim();
            }

            return words;
        }
        /// <summary>
        /// Splits on spaces without trimming the parts; the scan starts at index 1 because a
        /// trimmed phrase cannot begin with a space, and counter holds the current word's length
        /// when a space is met. Runs of spaces yield empty strings: "a  b" gives "a", "", "b". A
        /// blank phrase gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            int counter;
            int n3;
            string[] words = new string[this.CountWords(phrase)];

            counter = 0;
            int startPos = 0;
            n3 = 0;
            for (int n = 1; n < phrase.Length; ++n)
            {
                ++counter;
                if (phrase.Substring(n, 1).Contains(" ") == true)
                {
                    if (counter != 0)
                    {
                        words[n3] = phrase.Substring(startPos, counter);
                        n3 = n3 + 1;
                    }

                    if (n3 == this.CountWords(phrase))
                    {
                        return words;
                    }

                    startPos = n + 1;
                    counter = -1;
                }
            }

            // The last word runs from startPos to the end, with counter + 1 as its length; Resize
            // then fits the array to the words stored.
            words[n3] = phrase.Substring(startPos, (counter + 1));
            Array.Resize(ref words, n3 + 1);
            return words;

        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
            {
                return UserAccess.None;
            }
            else if (i == 1)
            {
                return UserAccess.Limited;
            }
            else if (i == 2)
            {
                return UserAccess.Full;
            }

            MessageBox.Show("The value of UserAccess could not be found.", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }


        /// <summary>
        /// Returns the number of ';'-separated strings in the phrase
        /// </summary>
        /// <param name="phrase"></param>
        /// <returns></returns>
        private int CountServerStrings(string phrase)
        {
            // A blank phrase still counts as 1; GetServerStringArray returns before calling this
            // in that case.
            phrase = phrase.Trim();

            int n2, n3;
            int intLength = phrase.Length;

            n3 = 0;
            for (n2 = 0; n2 < intLength; ++n2)
            {
                if (phrase.Substring(n2, 1) == ";")
                {
                    n3 = n3 + 1;
                }
            }

            return n3 + 1;
        }

        /// <summary>
        /// Splits on ';' and trims every part; a blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int counter;
            int n2;
            string[] words = new string[this.CountServerStrings(phrase)];

            counter = 0;
            int startPos = 0;
            n2 = 0;
            // Same scan as GetWords(string) with ';' as divider: counter is the part's length at
            // each ';'. A trailing ';' leaves a final empty entry, so "a;" gives "a" and "".
            for (int n = 1; n < phrase.Length; ++n)
            {
                ++counter;
                if (phrase.Substring(n, 1).Contains(";"))
                {
                    if (counter >= 0)
                    {
                        words[n2] = phrase.Substring(startPos, counter);
                        words[n2] = words[n2].Trim();
                        n2 = n2 + 1;
                    }

                    if (n2 == this.CountServerStrings(phrase))
                    {
                        return words;
                    }

                    startPos = n + 1;
                    counter = -1;
                }
            }

            // The text after the last ';' becomes the final entry, trimmed like the others;
            // counter + 1 is its length.
            words[n2] = phrase.Substring(startPos, (counter + 1)).Trim();
            return words;

        }
    }
}
