/*
 * Helper routines for the TicketSearch form. They recognise data files by the length-prefixed
 * marker string at their start, write the file-settings file, clean and extend file names, check
 * and create directories, split and count delimited words, match text against %-wildcard patterns,
 * and build OCR references. CreateOCR joins customer, bill and organisation numbers in a
 * configured order, pads and trims the result to a length range, then ends it with a length digit
 * and a check digit from GetLuhn. SortListView and SortComboBox share one insertion-sort scheme
 * whose comparisons go through CompareStrings, which tries numbers, then dates, then text. The
 * methods read form state such as mainDirectory, strDecimal, selectedLanguage and the ocr
 * settings, and SortListView also sets the form's Cursor.
 */
using System;
using BarcodeLib;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TicketSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Checks if the designated file in question is a Users file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool LoadUsersTest(string fileName)
        {
            // Declared before the try so the catch can still close it. If the FileStream
            // constructor itself throws, the variable is still null, so Close in the catch throws,
            // and the inner empty catch absorbs that.
            FileStream fileStreamUsers = null;

            try
            {
                fileStreamUsers = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader binaryReaderUsers = new BinaryReader(fileStreamUsers);
                // ReadString expects a length-prefixed string as written by
                // BinaryWriter.Write(string). The file passes only if that first value equals
                // "Users" exactly, in an ordinal, case-sensitive comparison. A missing, locked,
                // empty or too-short file throws, and the catch turns that into false.
                string strTemp = binaryReaderUsers.ReadString();

                if (strTemp != "Users")
                {
                    // The BinaryReader is not closed on its own; closing the stream releases the
                    // file handle on both paths.
                    fileStreamUsers.Close();
                    return false;
                }
                else
                {
                    fileStreamUsers.Close();
                }

                return true;
            }
            catch (Exception)
            {
                try { fileStreamUsers.Close(); }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Checks if the designated file in question is the correct settings file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStreamSettings = null;

            try
            {
                fileStreamSettings = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader binaryReaderSettings = new BinaryReader(fileStreamSettings);
                // Only the first eight characters are compared, so any first string that begins
                // with "Settings" is accepted, including one with more text after it. A first
                // string shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch turns into false.
                string strTemp = binaryReaderSettings.ReadString().Substring(0, 8);

                if (strTemp != "Settings")
                {
                    fileStreamSettings.Close();
                    return false;
                }
                else
                {
                    fileStreamSettings.Close();
                }

                return true;
            }
            catch (Exception)
            {
                try { fileStreamSettings.Close(); }
                catch { }
                return false;
            }
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Saves the advanced file settings
        /// </summary>
        /// <returns></returns>
        private bool SaveFileSettings()
        {
            // FileMode.Create truncates an existing Ekonomi.bin or creates a new one, so earlier
            // content is replaced. mainDirectory is joined by plain concatenation, so it must
            // already end with a directory separator.
            FileStream fileStreamFileSettings = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriterFileSettings = new BinaryWriter(fileStreamFileSettings);

            try
            {
                // Both values are written as length-prefixed strings, the flag first converted to
                // its text form. A reader must call BinaryReader.ReadString twice in this same
                // order and convert the first value back.
                binaryWriterFileSettings.Write(Convert.ToString(useAdvancedFileSettings));
                binaryWriterFileSettings.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            // Closing the FileStream flushes what the writer passed to it and releases the file.
            fileStreamFileSettings.Close();
            return true;
        }

        /// <summary>
        /// Makes a filename have a certain extension
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="extension"></param>
        /// <param name="removeOtherExtensions"></param>
        /// <returns></returns>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // A null or empty name yields an empty string, not a bare extension. A null or empty
            // extension returns the name unchanged.
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // Every dot is removed from the extension, so ".pdf" and "pdf" both become "pdf", and
            // "tar.gz" becomes "targz".
            extension = extension.Replace(".", "");

            // When true, the name is cut at its first dot, not its last: "report.v2.old" with
            // "pdf" gives "report.pdf". The scan covers the whole string, so a dot in a directory
            // part of a full path cuts there. When false, the extension is simply appended, so
            // "a.txt" with "txt" gives "a.txt.txt".
            if (removeOtherExtensions == true)
            {
                int i = 0;

                // Check if there is a dot somewhere in the file name
                while (i < fileName.Length)
                {
                    if (fileName.Substring(i, 1) == ".")
                    {
                        // Dot found! Take these letters away
                        fileName = fileName.Substring(0, i);
                        break;
                    }

                    i = i + 1;
                }
            }

            // Finally, add the extension to the name
            return fileName + "." + extension;
        }

        /// <summary>
        /// Checks if a string is a Luhn number (or KID number) and returns true if it is.
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private bool CheckLuhn(string strValue)
        {
            // iLuhn is the weight of the current digit. Walking from the rightmost digit, it
            // alternates 1, 2, 1, 2, so the last character of the string counts as the check digit
            // itself.
            short iLuhn = 1;
            short iSum = 0;
            short iValue = 0;
            // Hyphens and spaces are removed first, so grouped numbers such as "1234 5678" can be
            // checked. Any other non-digit character makes Convert.ToInt16 throw, and the method
            // returns false.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int iLoop = strValue.Length;

            for (int i = iLoop; i > 0; i -= 1)
            {
                try
                {
                    iValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * iLuhn);
                }
                catch (Exception)
                {
                    return false;
                }

                // A doubled digit gives 10 to 18, and subtracting 9 equals the sum of its two
                // digits. For 7: 7*2=14, and 14-9=5=1+4.
                if (iValue > 9)
                {
                    iSum += (short)(iValue - 9);
                }
                else
                {
                    iSum += iValue;
                }

                iLuhn++;
                if (iLuhn == 3)
                {
                    iLuhn = 1;
                }
            }

            // The number is valid when the weighted sum ends in 0, that is, when it is divisible
            // by 10. Example "59": 9*1=9, 5*2=10 which becomes 1, sum 10, so true. An empty
            // string, or one holding only hyphens and spaces, leaves the sum at 0 and also returns
            // true.
            return Convert.ToString(iSum).EndsWith("0");
        }

        /// <summary>
        /// Returns the Luhn digit to a string.
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private string GetLuhn(string strValue)
        {
            // Weighting starts at 2 rather than 1 because the returned digit will be appended on
            // the right, which moves every existing digit one place left. Once that digit is in
            // place, the weights match the ones CheckLuhn uses.
            short iLuhn = 2;
            short iSum = 0;
            short iValue = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int iLoop = strValue.Length;
            short iDigit;
            string strDigit;

            for (int i = iLoop; i > 0; i -= 1)
            {
                try
                {
                    iValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * iLuhn);
                }
                catch (Exception)
                {
                    // Any non-digit character yields the marker "E" instead of a digit, and
                    // CreateOCR appends whatever this method returns.
                    return "E";
                }

                if (iValue > 9)
                {
                    iSum += (short)(iValue - 9);
                }
                else
                {
                    iSum += iValue;
                }

                iLuhn++;
                if (iLuhn == 3)
                {
                    iLuhn = 1;
                }
            }

            string substringIluhn = Convert.ToString(iSum);
            // The last character of the sum's decimal text is the sum modulo 10. The check digit
            // is whatever brings the sum up to the next multiple of 10, with 10 folded back to 0
            // below. Example "1": 1*2=2, sum 2, digit 8; "18" then passes CheckLuhn, since 8*1 +
            // 1*2 = 10.
            strDigit = substringIluhn.Substring(substringIluhn.Length - 1, 1);
            iDigit = (short)(10 - Convert.ToInt16(strDigit));

            if (iDigit == 10)
            {
                iDigit = 0;
            }

            return Convert.ToString(iDigit);
        }

        /// <summary>
        /// Sorts the list items in a ListView
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="indexColumn"></param>
        /// <param name="ascending"></param>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            string strFirst;
            string strSecond;
            int intLV1Count = default;
            int intLV2Count = default;
            int x;
            int i;
            short intColumnCount;
            int intLV2Loop;
            string strUncountable;

            // An empty list is left untouched. The column count is read from the first item, so
            // every item must have at least indexColumn + 1 sub-items.
            intLV1Count = listView.Items.Count;
            if (intLV1Count < 1)
            {
                return;
            }

            intColumnCount = (short)listView.Items[0].SubItems.Count;
            ListViewItem[] templvitems = new ListViewItem[intLV1Count];
            bool TryDouble = true;
            bool TryDate = true;

            // Turning off the ListView's own sorting stops it from reordering the items when they
            // are added back at the end.
            listView.Sorting = SortOrder.None;
            Cursor = Cursors.WaitCursor;
            strUncountable = "%&";

            // Fill the items max array
            for (int i1 = 0; i1 < intLV1Count; i1++)
            {
                // Each output slot starts as a new item whose text and sub-items hold the marker
                // "%&", which means the slot is still free. A new ListViewItem already has one
                // sub-item (its own text), so each slot has one sub-item more than the source
                // items. CloneListViewItem copies Count - 1 sub-items, which is exactly the
                // source's column count.
                templvitems[i1] = new ListViewItem();
                templvitems[i1].Text = strUncountable;

                for (uint i5 = (uint)intColumnCount; i5 > 0; i5 -= 1)
                {
                    templvitems[i1].SubItems.Add(strUncountable);
                }
            }

            int intCountOuter = 0;
            int intCountInner = 0;

            // Sort the items
            for (x = 0; x < intLV1Count; x++)
            {
                // This is an insertion sort. Each source item x is compared against the output
                // slots from the start. It lands before the first placed item it precedes, or else
                // in the first free slot. Equal values never precede each other, so equal items
                // keep their original relative order.
                for (i = 0; i < intLV1Count; i++)
                {
                    // For descending order the operands swap, so the item goes in before the first
                    // placed item that compares smaller than it.
                    if (ascending == true)
                    {
                        strFirst = listView.Items[x].SubItems[indexColumn].Text;
                        strSecond = templvitems[i].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        strSecond = listView.Items[x].SubItems[indexColumn].Text;
                        strFirst = templvitems[i].SubItems[indexColumn].Text;
                    }

                    string strUncountableTest = templvitems[i].SubItems[indexColumn].Text;

                    // Check if it's a number
                    double TestDouble;
                    DateTime TestDate;

                    if (TryDouble == true)
                    {
                        try
                        {
                            // Both ',' and '.' are rewritten to the separator held in strDecimal
                            // before parsing, so "1.5" and "1,5" compare as the same number.
                            // CompareStrings also receives these rewritten strings.
                            if (strDecimal == ".")
                            {
                                strFirst = strFirst.Replace(",", ".");
                                strSecond = strSecond.Replace(",", ".");
                            }

                            if (strDecimal == ",")
                            {
                                strFirst = strFirst.Replace(".", ",");
                                strSecond = strSecond.Replace(".", ",");
                            }

                            // Only at the first slot is the source item's own value probed:
                            // strFirst when ascending, strSecond when descending. Each item is
                            // therefore tested once. After the third item that fails to parse,
                            // TryDouble stays false and later comparisons skip numbers. The date
                            // probe below counts its failures the same way.
                            if (i == 0)
                                Convert.ToDouble(ascending ? strFirst : strSecond);
                        }
                        catch (Exception)
                        {
                            intCountOuter = intCountOuter + 1;
                            if (intCountOuter > 2)
                            {
                                TryDouble = false;
                            }
                        }
                    }

                    // Check if it's a date
                    if (TryDate == true && i == 0)
                    {
                        try
                        {
                            TestDate = Convert.ToDateTime(ascending ? strFirst : strSecond);
                        }
                        catch (Exception)
                        {
                            intCountInner = intCountInner + 1;
                            if (intCountInner > 2)
                            {
                                TryDate = false;
                            }
                        }
                    }

                    // Check if the outer string is smaller than the inner
                    if (CompareStrings(strFirst, strSecond, TryDouble, TryDate) < 0
                        & strUncountableTest != strUncountable)
                    {
                        // intLV2Count is the last slot index. Shifting from the end down to i
                        // drops the content of the last slot. That slot is still free, because
                        // fewer than intLV1Count items have been placed at this point.
                        intLV2Count = intLV1Count - 1;

                        // Move all items one step to the back
                        if (intLV2Count > i)
                        {
                            for (intLV2Loop = intLV2Count; intLV2Loop > i; intLV2Loop -= 1)
                            {
                                CloneListViewItem(templvitems[intLV2Loop], templvitems[intLV2Loop - 1]);
                            }
                        }

                        // Copy the small one to the inner array
                        CloneListViewItem(templvitems[i], listView.Items[x]);

                        // Setting i past the end makes the loop's increment and test end the scan
                        // for this item once it is placed.
                        i = intLV1Count + 1;
                    }
                    else if (strUncountableTest == strUncountable)
                    {
                        // Move this instance to the inner array
                        CloneListViewItem(templvitems[i], listView.Items[x]);
                        i = intLV1Count + 1;
                    }
                }
            }

            // The ListView is rebuilt from the slot items, so it ends up holding new ListViewItem
            // objects. CloneListViewItem carries over only texts, not tags, images, colours or
            // selection.
            listView.Items.Clear();

            for (int i7 = 0; i7 < intLV1Count; i7++)
            {
                listView.Items.Add(templvitems[i7]);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the properties from a ListViewItem onto aother ListViewItem
        /// </summary>
        /// <param name="item1"></param>
        /// <param name="item2"></param>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // item1 is the destination and item2 the source. Any exception, such as item2 having
            // fewer sub-items than the loop reads, is swallowed and leaves item1 only partly
            // copied.
            try
            {
                item1.Text = item2.Text;

                // Sub-item 0 is the item's own text, so the loop copies it again. Stopping at
                // Count - 1 leaves item1's last sub-item untouched.
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compares strings as texts, date or doubles. If a comparison fails thenit assumes it's a text-comparison
        /// </summary>
        /// <param name="string1"></param>
        /// <param name="string2"></param>
        /// <param name="tryDouble"></param>
        /// <param name="tryDate"></param>
        /// <returns></returns>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // If a number parse fails, dates are tried next when tryDate is set, then text.
            if (tryDouble == true)
            {
                // Numeric order needs both strings to parse. If only one parses, the exception
                // falls through to the date and text checks. Example: "10" against "9" returns 1
                // here, while text order would put "10" first.
                try
                {
                    double double1 = Convert.ToDouble(string1);
                    double double2 = Convert.ToDouble(string2);

                    if (double1 < double2)
                    {
                        return -1;
                    }
                    else if (double1 > double2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Dates likewise need both sides to parse with Convert.ToDateTime, which follows the
            // current culture's formats.
            if (tryDate == true)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);

                    if (date1 < date2)
                    {
                        return -1;
                    }
                    else if (date1 > date2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception)
                {
                }
            }

            // If all else fails then compare the two as strings
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// This overload compares as numbers, then as text, and never as dates; SortComboBox uses
        /// it.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Checks a string of substrings in a semi-colon delimited string
        /// </summary>
        /// <param name="strCheck"></param>
        /// <param name="strSubStrings"></param>
        /// <returns></returns>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // A blank pattern list or blank text never matches, even with the pattern "%".
            if (strSubStrings.Trim() == "")
            {
                return false;
            }

            if (strCheck.Trim() == "")
            {
                return false;
            }

            string[] strSingle;
            short i2;
            short intStart;
            short intFCount;
            int intSubStrings;
            int i;
            int i1;
            int i3;

            // Only the text is trimmed here; each pattern is trimmed when it is cut out below. All
            // comparisons are ordinal and case-sensitive.
            strCheck = strCheck.Trim();

            intSubStrings = 1;
            // Counts the ';' and '|' separators to size the array, but stops before the last
            // character, so a trailing separator adds no slot: "a;b" and "a;b;" both give 2.
            for (i1 = 0; i1 < strSubStrings.Length - 1; i1++)
            {
                if (strSubStrings.Substring(i1, 1) == ";"
                    || strSubStrings.Substring(i1, 1) == "|")
                {
                    intSubStrings = intSubStrings + 1;
                }
            }

            strSingle = new string[intSubStrings];

            for (i3 = 0; i3 < strSingle.Length; i3++)
            {
                strSingle[i3] = "";
            }

            intFCount = 0;
            intStart = 0;
            // Appending ";;" makes sure the final pattern is followed by a separator, so the split
            // loop can cut it like any other. The loop breaks once every slot is filled.
            strSubStrings = strSubStrings + ";;";

            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";"
                    || strSubStrings.Substring(i, 1) == "|")
                {
                    // Example "abc%|x": the slots become "abc%" (cut at the '|') and "x" (cut at
                    // the first appended ';').
                    strSingle[intFCount] = strSubStrings.Substring((int)intStart, i - intStart).Trim();
                    intStart = (short)(i + 1);
                    intFCount = (short)(intFCount + 1);

                    if (intFCount == strSingle.Length)
                    {
                        break;
                    }
                }
            }

            for (i2 = 0; i2 < strSingle.Length; i2++)
            {
                // A lone "%" matches any non-blank text.
                if (strSingle[i2] == "%")
                {
                    return true;
                }

                // A pattern is used only if it has at least one character besides '%', and that
                // remainder is no longer than the text. So "", "%%" and over-long patterns are
                // skipped. A '%' only in the middle, as in "a%b", fits none of the branches below
                // and never matches.
                if (strSingle[i2].Replace("%", "").Length > 0
                    & strSingle[i2].Replace("%", "").Length <= strCheck.Length)
                {
                    // No % sign => search text must be completely identical
                    if (!strSingle[i2].Contains("%")
                        && strSingle[i2] == strCheck)
                    {
                        return true;
                    }

                    // % at both ends => search text may be anywhere
                    if (strSingle[i2].Substring(strSingle[i2].Length - 1, 1) == "%"
                        && strSingle[i2].Substring(0, 1) == "%")
                    {
                        // One '%' is removed from each end, and the rest may appear anywhere in
                        // the text: "%ick%" matches "ticket".
                        strSingle[i2] = strSingle[i2].Substring(1, strSingle[i2].Length - 2);
                        if (strCheck.Contains(strSingle[i2]) || strCheck == strSingle[i2])
                        {
                            return true;
                        }
                    }
                    // % at the end => search text must be in the beginning but may be longer
                    else if (strSingle[i2].Substring(strSingle[i2].Length - 1, 1) == "%")
                    {
                        // Prefix match: "tic%" keeps "tic" and matches "ticket", because the first
                        // three characters are equal.
                        strSingle[i2] = strSingle[i2].Substring(0, strSingle[i2].Length - 1);
                        if (strSingle[i2].Length <= strCheck.Length)
                        {
                            string substringStrSingle = strSingle[i2];
                            if (strCheck.Substring(0, substringStrSingle.Length) == substringStrSingle)
                            {
                                return true;
                            }
                        }
                    }
                    // % in the beginning => search text must be in the end but may be longer
                    else if (strSingle[i2].Substring(0, 1) == "%")
                    {
                        // Suffix match: "%et" keeps "et" and compares it with the last two
                        // characters of the text, so it matches "ticket".
                        strSingle[i2] = strSingle[i2].Substring(1, strSingle[i2].Length - 1);
                        if (strSingle[i2].Length <= strCheck.Length)
                        {
                            string substringStrSingle = strSingle[i2];
                            if (strCheck.Substring(strCheck.Length - strSingle[i2].Length, substringStrSingle.Length) == substringStrSingle)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Creates a full OCR number
        /// </summary>
        /// <param name="customerNumber"></param>
        /// <param name="billNumber"></param>
        /// <param name="organisationNumber"></param>
        /// <returns></returns>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // With OCR turned off, the reference is the fixed string "0", and no padding, length
            // digit or check digit is added.
            if (ocrUse == false)
            {
                return "0";
            }

            string strOCR = "";

            // 1
            if (ocrCustomerNumberOrder == 1)
            {
                // The three parts are appended by their order settings 1, 2 and 3. A part whose
                // order is outside 1 to 3 is left out. Parts that share an order value follow in
                // the sequence customer, bill, organisation.
                strOCR = strOCR + customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                strOCR = strOCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                strOCR = strOCR + organisationNumber;
            }

            //2
            if (ocrCustomerNumberOrder == 2)
            {
                strOCR = strOCR + customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                strOCR = strOCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                strOCR = strOCR + organisationNumber;
            }

            // 3
            if (ocrCustomerNumberOrder == 3)
            {
                strOCR = strOCR + customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                strOCR = strOCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                strOCR = strOCR + organisationNumber;
            }

            // If the parts were less than the mimimum then add the "fillOcrNumber"
            if (strOCR.Length < minimumOcrNumber)
            {
                // Padding first takes leading characters of fillOcrNumber, never more than it
                // holds. Any shortfall after that is made up with zeros below.
                short fillCount = (short)(minimumOcrNumber - strOCR.Length);
                if (fillCount > fillOcrNumber.Length)
                {
                    fillCount = (short)fillOcrNumber.Length;
                }

                strOCR = strOCR + (string)fillOcrNumber.Substring(0, fillCount);
            }

            // If there are still to be more chars then fill with zeroes
            if (strOCR.Length < minimumOcrNumber)
            {
                string zeroString = "0000000000000000000000000000000000000000";
                // Example: parts "123" and "4567" give "1234567". With a minimum of 10 and
                // fillOcrNumber "9", one fill character is taken, giving "12345679", and two zeros
                // make "1234567900".
                strOCR = strOCR + (string)zeroString.Substring(0, (int)((long)minimumOcrNumber - strOCR.Length));
            }

            short maximumCount = maximumOcrNumber;

            // If the number is too long then take off the excess characters from the end of the string
            if (strOCR.Length > maximumCount)
            {
                // Truncation keeps the leftmost characters, so the parts placed last lose their
                // tail first.
                strOCR = strOCR.Substring(0, maximumCount);
            }

            // The length digit is the length itself for 1 to 9, and otherwise the second character
            // of its text: 10 gives "0" and 25 gives "5".
            string strOCRLengthDigit = Convert.ToString(strOCR.Length);
            if (strOCRLengthDigit.Length > 1)
            {
                strOCRLengthDigit = strOCRLengthDigit.Substring(1, 1);
            }

            // The last two characters are replaced by the length digit, and GetLuhn's single
            // character goes after it. The final reference therefore has exactly the length
            // reached after padding and truncation. That length must be at least two for this
            // Substring call to succeed.
            strOCR = strOCR.Substring(0, strOCR.Length - 2);
            strOCR = strOCR + strOCRLengthDigit;

            // Continuing the example: "1234567900" has length 10, so "12345679" plus "0" gives
            // "123456790". Its check digit is 5, which makes "1234567905".
            return strOCR + GetLuhn(strOCR);
        }

        /// <summary>
        /// Removes invalid path characters
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Apostrophes and asterisks are removed in every case.
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            // For a file name, colons and both kinds of slash are also removed, so a full path
            // passed with true collapses into one name: "C:\a\b.txt" becomes "Cab.txt".
            if (fileName == true)
            {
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
        /// Checks whether a path is valid or not and asks for creation if it's not existing
        /// </summary>
        /// <param name="path"></param>
        /// <param name="createPath"></param>
        /// <returns></returns>
        private bool ValidPath(string path, bool createPath)
        {
            string strErrorMessage;
            const bool create = true;

            // An existing directory returns true without any prompt, whatever createPath is.
            if (Directory.Exists(path))
            {
                return true;
            }

            // create is a constant true, so this tests createPath itself. When it is set, the user
            // is asked; No returns false and Yes attempts to create the directory.
            if (createPath == create)
            {
                string strMessageText;
                // Texts are chosen by the selectedLanguage codes "en", "no", "de" and "fi". Any
                // other value, including null, gets the text in the final else.
                if (selectedLanguage == "en")
                {
                    strMessageText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessageText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessageText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessageText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strMessageText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                // This question box is owned by the form; the message boxes further down are shown
                // without an explicit owner.
                if (MessageBox.Show(this, strMessageText, GetMessageTitle(strMessageText),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    // Any failure from CreateDirectory, such as a malformed path or missing
                    // rights, is shown in a message box and returns false.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strErrorMessage = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                // Without createPath, a missing directory is only reported and never created, and
                // the method returns false.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strErrorMessage = "Sökvägen är ogiltig.";
                }

                MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return false;
        }

        /// <summary>
        /// Creates a path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool CreatePath(string path)
        {
            // Like ValidPath, but silent: no prompts or messages, and any exception from
            // CreateDirectory just gives false. CreateDirectory also creates any missing parent
            // directories.
            if (Directory.Exists(path))
            {
                return true;
            }
            else
            {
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
        }

        /// <summary>
        /// Sorts a text combo box
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="ascending"></param>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            string strFirst;
            string strSecond;
            short iLengthPrec = (short)comboBox.Items.Count;
            int j;
            int x;
            int i;

            if (iLengthPrec < 1)
            {
                return;
            }
            
            // Output slots start as the "%&" marker, meaning free. The sort follows the same
            // insertion scheme as SortListView, but works on each item's ToString text.
            string[] strItems = new string[(short)iLengthPrec];
            string strUncountable = "%&";
            bool checkTryDouble = true;
            bool checkTryDate = true;

            for (i = 0; i < iLengthPrec; i++)
            {
                strItems[i] = strUncountable;
            }

            int countOuter = 0;
            int countInner = 0;

            for (x = 0; x < (int)comboBox.Items.Count; x++)
            {
                for (j = 0; j < iLengthPrec; j++)
                {
                    if (ascending == true)
                    {
                        strFirst = comboBox.Items[x].ToString();
                        strSecond = strItems[j];
                    }
                    else
                    {
                        strSecond = comboBox.Items[x].ToString();
                        strFirst = strItems[j];
                    }

                    string strUncountableTest = strItems[j];

                    // Check if it's a number
                    double TestDouble;
                    DateTime TestDate;

                    if (checkTryDouble == true)
                    {
                        try
                        {
                            // The separator rewrite applies only to the compared strings; the
                            // entries stored below are the unmodified item texts.
                            if (strDecimal == ".")
                            {
                                strFirst = strFirst.Replace(",", ".");
                                strSecond = strSecond.Replace(",", ".");
                            }

                            if (strDecimal == ",")
                            {
                                strFirst = strFirst.Replace(".", ",");
                                strSecond = strSecond.Replace(".", ",");
                            }

                            // Each item is probed once, as in SortListView; after the third
                            // failure, comparisons fall back to text for the rest of the sort.
                            if (j == 0)
                                Convert.ToDouble(ascending ? strFirst : strSecond);
                        }
                        catch (Exception)
                        {
                            countOuter = countOuter + 1;
                            if (countOuter > 2)
                            {
                                checkTryDouble = false;
                            }
                        }
                    }

                    if (checkTryDate == true)
                    {
                        try
                        {
                            TestDate = Convert.ToDateTime(strFirst);
                        }
                        catch (Exception)
                        {
                            countInner = countInner + 1;
                            if (countInner > 2)
                            {
                                checkTryDate = false;
                            }
                        }
                    }

                    // Check if the outer string is smaller than the inner
                    if (CompareStrings(strFirst, strSecond, checkTryDouble) < 0
                        & strUncountableTest != strUncountable)
                    {
                        // Shifting from the last slot down to j drops the last slot's content,
                        // which is still free while fewer than iLengthPrec items are placed.
                        short iCount = (short)(iLengthPrec - 1);

                        // Move all items one step to the back
                        if (iCount > j)
                        {
                            for (i = iCount; i > j; i--)
                            {
                                strItems[i] = strItems[i - 1];
                            }
                        }

                        // Copy the small one to the inner array
                        strItems[j] = comboBox.Items[x].ToString();
                        // Moving j past the end ends this item's scan once it is placed.
                        j = (int)iLengthPrec + 1;
                    }
                    else if (strUncountableTest == strUncountable)
                    {
                        // Move this instance to the inner array
                        strItems[j] = comboBox.Items[x].ToString();
                        j = (int)iLengthPrec + 1;
                    }
                }
            }

            // The items are replaced by their texts, so the combo box ends up holding strings
            // rather than the original item objects.
            comboBox.Items.Clear();

            for (i = 0; i < (int)iLengthPrec; i++)
            {
                comboBox.Items.Add(strItems[i]);
            }
        }

        /// <summary>
        /// Counts the number of words in a phrase separated by characters specified in the 'divider'
        /// </summary>
        /// <param name="phrase"></param>
        /// <param name="divider"></param>
        /// <returns></returns>
        private int CountWords(string phrase, string divider)
        {
            int i;
            int intLength;
            int intWordCount;

            phrase = phrase.Trim();
            intLength = phrase.Length;
            intWordCount = 0;

            for (i = 0; i < intLength; i++)
            {
                // Each character is compared with the whole divider, so only a one-character
                // divider can match; a longer divider leaves the count at 1.
                if (phrase.Substring(i, 1) == divider)
                {
                    intWordCount = intWordCount + 1;
                }
            }

            // The count is the number of dividers plus one, so empty words count: "a;;b" gives 3,
            // "a;" gives 2, and an empty phrase gives 1.
            return intWordCount + 1;
        }

        /// <summary>
        /// Counts the number of words in a phrase by a white space delimiter
        /// </summary>
        /// <param name="phrase"></param>
        /// <returns></returns>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            // A blank phrase gives 0, while the divider overload returns 1 for one.
            if (phrase == "")
            {
                return 0;
            }

            int i;
            int intLength;
            int intWordCount;

            intLength = phrase.Length;
            intWordCount = 0;

            for (i = 0; i < intLength; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    intWordCount = intWordCount + 1;
                }
            }

            // Each space adds one, so runs of spaces over-count: "a  b" gives 3. GetWords(phrase)
            // uses this only as an upper bound and shrinks its array afterwards.
            return intWordCount + 1;
        }

        /// <summary>
        /// Returns the words of a phrase in an array
        /// </summary>
        /// <param name="phrase"></param>
        /// <param name="divider"></param>
        /// <returns></returns>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            // The array gets one slot per divider plus one; an empty phrase comes back as a single
            // empty string from the filling loop.
            short i8 = (short)CountWords(phrase, divider);
            if (i8 == 0)
            {
                string[] strSingleNull = new string[1];
                strSingleNull[0] = "";
                return strSingleNull;
            }

            string[] strSingle = new string[(int)i8];

            // Fill the array with empty strings
            for (int i7 = 0; i7 < strSingle.Length; i7++)
            {
                strSingle[i7] = "";
            }

            // The character count within a word
            int intCount = -1;

            // The current word
            int intWord = 0;
            int i;
            int intStart = 0;

            // intCount trails by one. After a divider it is set to -1, so the next character brings
            // it back to 0, which matches the length of the word so far.
            for (i = 0; i < phrase.Length; i++)
            {
                intCount = intCount + 1;

                if (phrase.Substring(i, 1).Contains(divider))
                {
                    // Add the current word
                    if (intCount >= 0)
                    {
                        // Example "a; b;c" with ";": the first divider cuts "a", the second cuts "
                        // b" and trims it to "b", and the tail gives "c". Adjacent dividers leave
                        // an empty string between them.
                        strSingle[intWord] = phrase.Substring(intStart, intCount);
                        strSingle[intWord] = strSingle[intWord].Trim();
                        intWord = intWord + 1;
                    }

                    // Exit the sub of there are no more words to be added
                    if (intWord == CountWords(phrase, divider))
                    {
                        // No more new words!
                        return strSingle;
                    }

                    intStart = i + 1;
                    intCount = -1;
                }
            }

            // If the string isn't empty then treat it as a word
            if (phrase.Length > 0)
            {
                // The final word runs from intStart to the end of the text. The divider overload
                // trims each word, this tail word too.
                strSingle[intWord] = phrase.Substring(intStart, intCount + 1).Trim();
            }

            // A phrase that ends with the divider gets an empty last entry: "a;" gives "a" and "".
            return strSingle;
        }

        /// <summary>
        /// Returns the words of a phrase in an array
        /// </summary>
        /// <param name="phrase"></param>
        /// <returns></returns>
        private string[] GetWords(string phrase)
        {
            // Blank input gives an empty array here, unlike the one-empty-string array of the
            // divider overload.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            // The size comes from CountWords, which over-counts when spaces repeat; Array.Resize
            // at the end cuts off the unused tail.
            string[] strSingle = new string[CountWords(phrase)];

            // The character count within a word
            int intCount = 0;

            // The current word
            int intWord = 0;
            int i;
            int intStart = 0;

            // Scanning starts at index 1 with intCount at 0, so at each check intCount equals i -
            // intStart, the length of the current word. The trimmed phrase cannot start with a
            // space.
            for (i = 1; i < phrase.Length; i++)
            {
                intCount = intCount + 1;

                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // Add the current word
                    if (intCount != 0)
                    {
                        // A space right after another space leaves intCount at 0 and adds nothing,
                        // so runs of spaces collapse: "a  b" yields "a" and "b".
                        strSingle[intWord] = phrase.Substring(intStart, intCount);
                        intWord = intWord + 1;
                    }

                    // Exit the sub of there are no more words to be added
                    if (intWord == CountWords(phrase))
                    {
                        // No more new words!
                        return strSingle;
                    }

                    intStart = i + 1;
                    intCount = -1;
                }
            }

            // If the string isn't empty then treat it as a word
            strSingle[intWord] = phrase.Substring(intStart, intCount + 1);
            // After trimming, a last word always exists; the array is then shrunk to the number of
            // words actually found.
            Array.Resize(ref strSingle, intWord + 1);

            return strSingle;
        }

        /// <summary>
        /// Converts a short from 0 to 2 to UserAccess
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private UserAccess ConvertToUserAccess(short i)
        {
            // 0, 1 and 2 map to None, Limited and Full. Any other value shows an English error box
            // and returns None.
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
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Counts the number of words in a phrase separated by a semicolon
        /// </summary>
        /// <param name="phrase"></param>
        /// <returns></returns>
        private int CountServerStrings(string phrase)
        {
            int i;
            int intLength;
            int intWordCount;

            // Unlike CountWords(phrase), a blank phrase still counts as 1, and adjacent or
            // trailing semicolons each add an entry.
            phrase = phrase.Trim();
            intLength = phrase.Length;
            intWordCount = 0;

            for (i = 0; i < intLength; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    intWordCount = intWordCount + 1;
                }
            }

            return intWordCount + 1;
        }

        /// <summary>
        /// Returns the words of a phrase in an array
        /// </summary>
        /// <param name="phrase"></param>
        /// <returns></returns>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            // The phrase is already trimmed, so this only catches blank input, which gives an
            // empty array.
            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            string[] strSingle = new string[CountServerStrings(phrase)];

            // The character count within a word
            int intCount = 0;

            // The current word
            int intWord = 0;
            int i;
            int intStart = 0;

            // As in GetWords(phrase), scanning from index 1 with intCount at 0 keeps intCount
            // equal to i - intStart whenever a ';' is found.
            for (i = 1; i < phrase.Length; i++)
            {
                intCount = intCount + 1;

                // This splits on ";" like GetWords with a divider, and every entry is trimmed.
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    // Add the current word
                    if (intCount >= 0)
                    {
                        // Empty entries are kept: "a;;b" gives "a", "" and "b", and "a;b;" ends
                        // with an empty string.
                        strSingle[intWord] = phrase.Substring(intStart, intCount);
                        strSingle[intWord] = strSingle[intWord].Trim();
                        intWord = intWord + 1;
                    }

                    // Exit the sub of there are no more words to be added
                    if (intWord == CountServerStrings(phrase))
                    {
                        // No more new words!
                        return strSingle;
                    }

                    intStart = i + 1;
                    intCount = -1;
                }
            }

            // If the string isn't empty then treat it as a word
            strSingle[intWord] = phrase.Substring(intStart, intCount + 1).Trim();
            return strSingle;
        }
    }
}
