/*
 * Gives a form a set of helpers: it checks the first stored string of a file, writes a small
 * settings file and adjusts file name extensions. It also computes and checks Luhn digits, builds
 * OCR reference numbers, sorts ListView and ComboBox contents, matches text against %-wildcard
 * patterns, cleans and creates paths, and splits text into words or ';' entries. CreateOCR ends by
 * calling GetLuhn, and both sort routines insert items one at a time into a buffer ordered through
 * CompareStrings. The split routines size their arrays from the matching count routines. The
 * methods read form fields such as mainDirectory, strDecimal, selectedLanguage and the ocr
 * settings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Ekonomi
{
    public partial class ChangeAgreementDate : Form
    {
        // loadUsersTest tests for validity
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            // Declared outside the try so the catch block can still reach the stream and close it.
            System.IO.FileStream fileStream = null;

            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // BinaryReader.ReadString reads a length-prefixed string, so a file passes only
                // when its first stored string is exactly "Users"; extra data after it is not
                // examined.
                if (new System.IO.BinaryReader(fileStream).ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception)
            {
                // When the constructor itself threw, fileStream is still null and Close raises a
                // NullReferenceException; the inner empty catch absorbs that so the method still
                // returns false.
                try
                {
                    fileStream.Close();
                }
                catch (Exception)
                {
                }
                // Any failure counts as invalid: a missing or locked file, or a file too short to
                // hold a length-prefixed string.
                return false;
            }
            return true;
        }

        // loadSettingsTest tests for validity
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            System.IO.FileStream fileStream = null;

            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Only the first eight characters must read "Settings", so a first string such as
                // "Settings2" also passes. A first string shorter than eight characters makes
                // Substring throw, which the catch turns into false.
                if (new System.IO.BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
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

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // FileMode.Create replaces any existing Ekonomi.bin. The stream is opened before the
            // try, so a failure to open it reaches the caller as an exception rather than a false
            // result.
            System.IO.FileStream fileStream = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fileStream);

            try
            {
                bool local_useAdvancedFileSettings = useAdvancedFileSettings;
                // The flag is stored as the text "True" or "False", followed by the file name as a
                // second length-prefixed string. Code that reads the file must read two strings in
                // this order and parse the first.
                writer.Write(local_useAdvancedFileSettings.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// With removeOtherExtensions set, everything from the first dot is cut before the new
        /// extension is added: ("report.old.txt", "pdf", true) gives "report.pdf" and (…, false)
        /// gives "report.old.txt.pdf". An empty fileName gives "" and an empty extension returns
        /// fileName unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool _removeOtherExtensions = true;
            int index;

            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            // Dots are removed so that ".pdf" and "pdf" behave the same and the result never holds
            // two dots in a row.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == _removeOtherExtensions)
            {
                // Scans for the first dot; when there is none the loop ends with index equal to
                // the length, and the whole name is kept.
                for (index = 0; index < fileName.Length; index++)
                {
                    if (fileName.Substring(index, 1) == ".")
                    {
                        break;
                    }
                }
                fileName = fileName.Substring(0, index);
            }
            return fileName + "." + extension;
        }

        // Luhn algorithm for checking organisation number and coding an invoice number
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            // Checks a number whose last digit is a Luhn check digit. Weights 1 and 2 alternate
            // starting from the rightmost digit, and the number is valid when the weighted digit
            // sum ends in 0. Example: "125" gives 5·1 + 2·2 + 1·1 = 10, so it is valid.
            bool always = true;
            int strLength = strValue.Length, index;
            short addValue = 0, totalValue = 0;
            int number;
            short addValue1 = 1;

            // Dashes and spaces are dropped so formatted input such as "12-5" checks the same as
            // "125".
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;
            for (index = strLength; index >= 1; index--)
            {
                try
                {
                    // Any character that is not a digit makes int.Parse throw, and the number is
                    // then reported as invalid.
                    number = int.Parse(strValue.Substring(index - 1, 1));
                    addValue = (short)(number * addValue1);
                }
                catch (Exception)
                {
                    return false;
                }
                // A doubled digit gives at most 18; subtracting 9 equals adding its two digits (16
                // → 1 + 6 = 7).
                if (addValue > 9)
                {
                    totalValue = (short)(totalValue + addValue - 9);
                }
                else
                {
                    totalValue = (short)(addValue + totalValue);
                }
                // Counts 1, 2, 1, 2 … so the rightmost digit, which is the check digit itself,
                // gets weight 1.
                addValue1 = (short)(addValue1 + 1);
                if (addValue1 == 3)
                {
                    addValue1 = 1;
                }
            }
            // Valid when the total ends in 0. An input with no digits left after stripping totals
            // 0 and therefore passes.
            return totalValue.ToString().EndsWith("0") == always;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. The rightmost digit gets weight 2
        /// here, because after appending it becomes the second digit from the right, where
        /// CheckLuhn uses weight 2. Example: "12" gives 2·2 + 1·1 = 5, check digit 10 − 5 = 5, and
        /// CheckLuhn("125") accepts the result.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int strLength = strValue.Length;
            short subValue, addValue = 0;
            short multipleValue;
            int index;
            short totalValue = 0;

            multipleValue = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;
            for (index = strLength; index >= 1; index--)
            {
                try
                {
                    totalValue = (short)(int.Parse(strValue.Substring(index - 1, 1)) * multipleValue);
                }
                catch (Exception)
                {
                    // A non-digit yields "E" rather than a digit; CreateOCR appends whatever is
                    // returned.
                    return "E";
                }
                if (totalValue > 9)
                {
                    addValue = (short)(addValue + totalValue - 9);
                }
                else
                {
                    addValue = (short)(totalValue + addValue);
                }
                multipleValue = (short)(multipleValue + 1);
                if (multipleValue == 3)
                {
                    multipleValue = 1;
                }
            }
            string strReturn = addValue.ToString();
            // Only the last digit of the sum matters: a sum of 67 gives 7 and the check digit 10 −
            // 7 = 3, while a sum ending in 0 gives 10, which is turned into 0.
            strReturn = strReturn.Substring(strReturn.Length - 1, 1);
            subValue = (short)(10 - int.Parse(strReturn));
            if (subValue == 10)
            {
                subValue = 0;
            }
            return subValue.ToString();
        }

        /// <summary>
        /// Reorders the rows by the text in column indexColumn using an insertion sort into a
        /// separate buffer. Numeric, then date, then text comparison is chosen from what the values
        /// look like. Every row must have at least as many subitems as the first row, because the
        /// buffer rows are built from that count.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool always = true;
            int listViewCount = listView.Items.Count, index;
            ListViewItem[] buffer;

            if (listViewCount < 1)
            {
                return;
            }
            short subItemsCount = (short)listView.Items[0].SubItems.Count;
            bool isNumeric = true;
            bool isDate = true;
            string listItem1, listItem2;
            int index1, indexTest, index2, number1;
            string buffer1;
            uint number4;
            string buffer2;
            int number3;
            short index3;
            short index4;

            // With Sorting off, the control cannot reorder the rows on its own while the buffer is
            // added back below.
            listView.Sorting = SortOrder.None;
            // Display hourglass
            Cursor = Cursors.WaitCursor;

            // Mark each item in buffer as empty
            buffer1 = "%" + Convert.ToChar(38).ToString();
            // Every buffer slot starts with the marker text in its Text and subitems; a slot whose
            // column still holds the marker counts as free.
            buffer = new ListViewItem[listViewCount];
            index4 = 0;
            number1 = listViewCount;
            if (0 < number1)
            {
                do
                {
                    buffer[index4] = new ListViewItem();
                    buffer[index4].Text = buffer1;
                    // One extra subitem per column of the first row is added, so each buffer row
                    // ends with one more subitem than a source row. CloneListViewItem leaves that
                    // last one alone.
                    number3 = subItemsCount;
                    if (0 < number3)
                    {
                        number4 = (uint)number3;
                        do
                        {
                            buffer[index4].SubItems.Add(buffer1);
                            number4 = number4 - 1u;
                        }
                        while (number4 > 0u);
                    }
                    index4 = (short)(index4 + 1);
                }
                while (index4 < number1);
            }

            index1 = 0;
            index2 = 0;
            // Each source row is placed into the buffer in turn, before the first occupied slot it
            // sorts ahead of, or else into the first free slot. Ascending "3", "1", "2": "3" takes
            // slot 0; "1" < "3" shifts it down, giving "1","3"; "2" passes "1" and goes before
            // "3", giving "1","2","3".
            for (index3 = 0; index3 < listViewCount; index3 = (short)(index3 + 1))
            {
                for (index = 0; index < listViewCount; index = index + 1)
                {
                    // For descending order the operands swap, so a source row is inserted before a
                    // buffer row that is smaller than it.
                    if (ascending == always)
                    {
                        listItem1 = listView.Items[index3].SubItems[(int)indexColumn].Text;
                        listItem2 = buffer[index].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        listItem2 = listView.Items[index3].SubItems[(int)indexColumn].Text;
                        listItem1 = buffer[index].SubItems[indexColumn].Text;
                    }
                    // The raw buffer text is kept for the free-slot test, because listItem1 and
                    // listItem2 may be rewritten by the decimal normalisation below.
                    buffer2 = buffer[index].SubItems[indexColumn].Text;
                    // Test for number
                    if (isNumeric == always)
                    {
                        try
                        {
                            // Both compared strings are normalized to the current decimal
                            // separator.
                            if (strDecimal == ".")
                            {
                                listItem1 = listItem1.Replace(",", ".");
                                listItem2 = listItem2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                listItem1 = listItem1.Replace(".", ",");
                                listItem2 = listItem2.Replace(".", ",");
                            }
                            // The source value is parsed only at the first slot, that is once per
                            // source row. After a third row that cannot be parsed as a number,
                            // numeric comparison is switched off for all later comparisons; rows
                            // placed before that were ordered numerically.
                            if (index == 0)
                                Convert.ToDouble(ascending ? listItem1 : listItem2);
                        }
                        catch (Exception)
                        {
                            index1 = index1 + 1;
                            if (index1 <= 2)
                            {
                                isNumeric = isNumeric;
                            }
                            else
                            {
                                isNumeric = false;
                            }
                        }
                    }
                    // Test for date
                    if (isDate == always && index == 0)
                    {
                        // Date detection follows the same rule: the third source row that is not a
                        // date turns date comparison off.
                        try
                        {
                            var date = Convert.ToDateTime(ascending ? listItem1 : listItem2);
                        }
                        catch (Exception)
                        {
                            index2 = index2 + 1;
                            if (index2 <= 2)
                            {
                                isDate = isDate;
                            }
                            else
                            {
                                isDate = false;
                            }
                        }
                    }

                    // Insertion happens only on a strictly smaller result, so rows with equal
                    // values keep their original relative order.
                    if (this.CompareStrings(listItem1, listItem2, isNumeric, isDate) < 0 && buffer2 != buffer1)
                    {
                        // Insert before the buffer item, moving the rest down
                        indexTest = listViewCount - 1;
                        // Slots from the end down to index are each overwritten with the one above
                        // them. The last slot is always free at this point, because the buffer has
                        // exactly one slot per row and at least one is still empty, so nothing is
                        // lost.
                        if (indexTest > index)
                        {
                            do
                            {
                                CloneListViewItem(buffer[indexTest], buffer[indexTest - 1]);
                                indexTest = indexTest - 1;
                            }
                            while (indexTest > index);
                        }
                        CloneListViewItem(buffer[index], listView.Items[index3]);
                        // Pushing index past the end stops the inner loop once the row has been
                        // placed.
                        index = listViewCount + 1;
                    }
                    else if(buffer2 == buffer1)
                    {
                        // Reaching the first free slot means the row sorts after every row placed
                        // so far.
                        CloneListViewItem(buffer[index], listView.Items[index3]);
                        index = listViewCount + 1;
                    }
                }
            }
            // The rows put back are the new buffer items, which carry only the copied texts, not
            // any other properties of the original rows.
            listView.Items.Clear();
            // Put buffer in listView
            number1 = 0;
            if (0 < listViewCount)
            {
                do
                {
                    listView.Items.Add(buffer[number1]);
                    number1 = number1 + 1;
                }
                while (number1 < listViewCount);
            }
            // Turn off hourglass
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies item2's Text and subitem texts into item1, stopping before item1's last subitem.
        /// If item2 has fewer subitems, the exception is swallowed and item1 keeps a partial copy.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // Keep last column
            try
            {
                item1.Text = item2.Text;
                int index = 0;
                while (index < item1.SubItems.Count - 1)
                {
                    item1.SubItems[index].Text = item2.SubItems[index].Text;
                    index = index + 1;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 when the requested numeric or date parse works. If a number parse
        /// fails, dates are tried next when tryDate is set, then text. Numbers are checked before
        /// dates.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool always = true;
            DateTime value1;
            DateTime value2;

            // Only tries the given
            if (tryDouble == always)
            {
                try
                {
                    double value1_ = Convert.ToDouble(string1);
                    double value2_ = Convert.ToDouble(string2);
                    if (value1_ < value2_)
                    {
                        return -1;
                    }
                    if (value1_ > value2_)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            if (tryDate == always)
            {
                try
                {
                    value1 = Convert.ToDateTime(string1);
                    value2 = Convert.ToDateTime(string2);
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
            // string.Compare is culture-aware; callers only test the sign of the result.
            return (short)(string.Compare(string1, string2));
        }

        /// <summary>
        /// Never compares as dates, even when both strings are dates; SortComboBox orders through
        /// this overload.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Tests strCheck against patterns separated by ';' or '|'. "%" alone matches anything,
            // a pattern without % must equal the text, "%x%" means contains, "x%" starts with and
            // "%x" ends with. Matching is case-sensitive, strCheck is trimmed first, and a blank
            // text or pattern list gives false.
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                int index, lenghtIndex, delimiterCount = 1;
                string[] words;
                short inIndex = 0;
                short index0 = 0;

                index = 0;
                // The last character is not examined, so a trailing delimiter does not add a slot:
                // "a;b" and "a;b;" both give two patterns.
                if (0 < strSubStrings.Length - 1)
                {
                    do
                    {
                        if (strSubStrings.Substring(index, 1) == ";" || strSubStrings.Substring(index, 1) == "|")
                        {
                            delimiterCount = delimiterCount + 1;
                        }
                        index = index + 1;
                    }
                    while (index < strSubStrings.Length - 1);
                }
                words = new string[delimiterCount];
                lenghtIndex = 0;
                if (0 < words.Length)
                {
                    do
                    {
                        words[lenghtIndex] = "";
                        lenghtIndex = lenghtIndex + 1;
                    }
                    while (lenghtIndex < words.Length);
                }
                inIndex = 0;
                index0 = 0;
                // Add terminating semicolons
                strSubStrings = strSubStrings + ";;";
                // The appended ";;" ends the final pattern on a delimiter. Example: "ab%;%cd"
                // becomes "ab%;%cd;;", which fills words with "ab%" and "%cd", and then the loop
                // stops because every slot is filled.
                index = 0;
                if (0 < strSubStrings.Length - 1)
                {
                    do
                    {
                        if (strSubStrings.Substring(index, 1) == ";" || strSubStrings.Substring(index, 1) == "|")
                        {
                            words[inIndex] = strSubStrings.Substring(index0, index - index0).Trim();
                            index0 = (short)(index + 1);
                            inIndex = (short)(inIndex + 1);
                            if ((inIndex) == words.Length)
                            {
                                break;
                            }
                        }
                        index = index + 1;
                    }
                    while (index < strSubStrings.Length - 1);
                }
                lenghtIndex = 0;
                if (0 < words.Length)
                {
                    do
                    {
                        // A pattern that is just "%" accepts any non-blank text.
                        if (words[lenghtIndex] == "%")
                        {
                            return true;
                        }
                        // Patterns whose literal part is empty or longer than strCheck can never
                        // match and are skipped.
                        if (words[lenghtIndex].Replace("%", "").Length > 0 && words[lenghtIndex].Replace("%", "").Length <= strCheck.Length)
                        {
                            if (!words[lenghtIndex].Contains("%") && words[lenghtIndex] == strCheck)
                            {
                                return true;
                            }
                            // A pattern such as "%cd%" is cut to "cd" and matches wherever it
                            // occurs in the text.
                            if (words[lenghtIndex].Substring(words[lenghtIndex].Length - 1, 1) == "%" && words[lenghtIndex].Substring(0, 1) == "%")
                            {
                                words[lenghtIndex] = words[lenghtIndex].Substring(1, words[lenghtIndex].Length - 2);
                                if (strCheck.Contains(words[lenghtIndex]) || strCheck == words[lenghtIndex])
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                string checkString;
                                // A trailing % means the text must start with the rest, so "ab%"
                                // matches "abcd".
                                if (words[lenghtIndex].Substring(words[lenghtIndex].Length - 1, 1) == "%")
                                {
                                    words[lenghtIndex] = words[lenghtIndex].Substring(0, words[lenghtIndex].Length - 1);
                                    if (words[lenghtIndex].Length <= strCheck.Length)
                                    {
                                        string wordsString = words[lenghtIndex];
                                        if (strCheck.Substring(0, wordsString.Length) == wordsString)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                else if (words[lenghtIndex].Substring(0, 1) == "%")
                                {
                                    // A leading % means the text must end with the rest, so "%cd"
                                    // matches "abcd". A pattern whose % appears only inside, such
                                    // as "a%b", fits none of these branches and matches nothing.
                                    words[lenghtIndex] = words[lenghtIndex].Substring(1, words[lenghtIndex].Length - 1);
                                    if (words[lenghtIndex].Length <= strCheck.Length)
                                    {
                                        checkString = words[lenghtIndex];
                                        if (strCheck.Substring(strCheck.Length - words[lenghtIndex].Length, checkString.Length) == checkString)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                        lenghtIndex = lenghtIndex + 1;
                    }
                    while (lenghtIndex < words.Length);
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Builds an OCR reference from the three numbers, padded and truncated by the ocr
        /// settings, with a length digit and a Luhn check digit at the end. Returns "0" when OCR is
        /// turned off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                return "0";
            }
            string strReturn = "";

            // Parts are joined in positions 1, 2, 3 from their order fields. A part whose order is
            // none of these is left out, and parts sharing a position follow in the fixed sequence
            // customer, bill, organisation.
            if (ocrCustomerNumberOrder == 1)
            {
                strReturn = strReturn + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                strReturn = strReturn + billNumber;
            }
            if(ocrOrganisationNumberOrder == 1)
            {
                strReturn = strReturn + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                strReturn = strReturn + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                strReturn = strReturn + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                strReturn = strReturn + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                strReturn = strReturn + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                strReturn = strReturn + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                strReturn = strReturn + organisationNumber;
            }
            if (strReturn.Length < minimumOcrNumber)
            {
                // Short references are first filled from the start of fillOcrNumber, taking no
                // more characters than that string holds.
                short oCRlenght = (short)(minimumOcrNumber - strReturn.Length);
                if (oCRlenght > fillOcrNumber.Length)
                {
                    oCRlenght = (short)fillOcrNumber.Length;
                }

                strReturn = strReturn + fillOcrNumber.Substring(0, oCRlenght);
            }
            if (strReturn.Length < minimumOcrNumber)
            {
                // Any remaining shortfall is filled with zeros, up to the 40 available here.
                string strFill = "0000000000000000000000000000000000000000";
                strReturn = strReturn + strFill.Substring(0, minimumOcrNumber - strReturn.Length);
            }
            short oCRControlNumber;
            oCRControlNumber = maximumOcrNumber;
            // The reference is cut to maximumOcrNumber before the two trailing digits are added.
            if (strReturn.Length > oCRControlNumber)
            {
                strReturn = strReturn.Substring(0, oCRControlNumber);
            }
            // The length digit is the length itself for lengths 1–9, and for two-digit lengths its
            // last digit (10 → "0").
            string strNumber = strReturn.Length.ToString();
            if(strNumber.Length > 1)
            {
                strNumber = strNumber.Substring(1, 1);
            }
            // Dropping two characters, adding the length digit and then the Luhn digit keeps the
            // final length equal to the length checked above. Example: customer "123" at order 1,
            // bill "4567" at order 2, minimum 10 and empty fill give "1234567000", then
            // "123456700", and finally "1234567004".
            strReturn = strReturn.Substring(0, strReturn.Length - 2);
            strReturn = strReturn + strNumber;
            return strReturn + GetLuhn(strReturn);
        }

        /// <summary>
        /// Strips characters that cannot appear in a file or folder name. The quote and asterisk
        /// are always removed; the separators, the colon and the rest are removed only for a bare
        /// file name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool yes = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            // For a full path, the colon and both slashes are kept so drive and directory parts
            // survive.
            if (fileName == yes)
            {
                // File name - remove all invalid path chars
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

        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool yes = true;

            // Returns true at once for an existing directory. Otherwise it offers to create the
            // directory when createPath is set, or else reports the path as invalid. Messages
            // follow selectedLanguage, with the Swedish text as the default for any other value.
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            string strMessage;

            if(createPath == yes)
            {
                if (selectedLanguage == "en")
                {
                    strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                // Answering No leaves the file system untouched and returns false.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    // CreateDirectory also creates any missing parent directories.
                    System.IO.Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strMessage = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            // Without createPath a missing directory is only reported, never created.
            if (selectedLanguage == "en")
            {
                strMessage = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                strMessage = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                strMessage = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessage = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                strMessage = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            // Same as the creating branch of ValidPath but without prompts or messages: true if
            // the directory exists or could be created.
            if(System.IO.Directory.Exists(path))
            {
                return true;
            }

            try
            {
                System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sorts the combo box text with the same buffer insertion sort as SortListView, working on
        /// strings instead of rows. The items are compared through the two-type CompareStrings
        /// overload, so only numeric or text order is used.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool always = true;
            short listViewCount = (short)comboBox.Items.Count;
            int index, secondCount1;

            if (listViewCount < 1)
            {
                return;
            }
            bool isNumeric = true;
            bool isDate = true;
            string[] buffer;
            int index1;
            short index2, index3;
            string listItem1, listItem2, buffer1;
            int index5;
            short secondCount;
            string secondInBuffer;

            // Marks free buffer slots; a slot still equal to this string is free.
            buffer1 = "%" + Convert.ToChar(38).ToString();
            buffer = new string[listViewCount];
            index5 = 0;
            secondCount1 = listViewCount;
            if (0 < secondCount1)
            {
                do
                {
                    buffer[index5] = buffer1;
                    index5 = index5 + 1;
                }
                while (index5 < secondCount1);
            }
            secondCount = 0;
            secondInBuffer = "";
            index1 = 0;
            index3 = 0;
            for (index2 = 0; index2 < listViewCount; index2 = (short)(index2 + 1))
            {
                for (index = 0; index < listViewCount; index = index + 1)
                {
                    if (ascending == always)
                    {
                        listItem1 = comboBox.Items[index2].ToString();
                        listItem2 = buffer[index];
                    }
                    else
                    {
                        listItem2 = comboBox.Items[index2].ToString();
                        listItem1 = buffer[index];
                    }
                    // Kept before the decimal normalisation so the free-slot test sees the raw
                    // buffer text.
                    secondInBuffer = buffer[index];
                    // Test for number
                    if (isNumeric == always)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                listItem1 = listItem1.Replace(",", ".");
                                listItem2 = listItem2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                listItem1 = listItem1.Replace(".", ",");
                                listItem2 = listItem2.Replace(".", ",");
                            }
                            if (index == 0)
                                Convert.ToDouble(ascending ? listItem1 : listItem2);
                        }
                        catch (Exception)
                        {
                            index1 = index1 + 1;
                            if (index1 <= 2)
                            {
                                isNumeric = isNumeric;
                            }
                            else
                            {
                                isNumeric = false;
                            }
                        }
                    }
                    // Test for date
                    if (isDate == always)
                    {
                        try
                        {
                            var date = Convert.ToDateTime(listItem1);
                        }
                        catch (Exception)
                        {
                            index3 = (short)(index3 + 1);
                            if (index3 <= 2)
                            {
                                isDate = isDate;
                            }
                            else
                            {
                                isDate = false;
                            }
                        }
                    }

                    // As in SortListView, a strictly smaller result inserts before the occupied
                    // slot, so equal items keep their original order.
                    if (this.CompareStrings(listItem1, listItem2, isNumeric) < 0 && secondInBuffer != buffer1)
                    {
                        // Insert before the buffer item, moving the rest down
                        secondCount = (short)(listViewCount - 1);
                        if (secondCount > index)
                        {
                            do
                            {
                                // Strings are shifted down one slot; the last slot is always free,
                                // because one slot exists per item and at least one is unfilled.
                                buffer[secondCount] = buffer[secondCount - 1];
                                secondCount = (short)(secondCount - 1);
                            }
                            while (secondCount > index);
                        }
                        buffer[index] = comboBox.Items[index2].ToString();
                        index = listViewCount + 1;
                    }
                    else if (secondInBuffer == buffer1)
                    {
                        buffer[index] = comboBox.Items[index2].ToString();
                        index = listViewCount + 1;
                    }
                }
            }
            // Items are put back as their ToString text, so objects other than strings in Items
            // are replaced by strings.
            comboBox.Items.Clear();
            // Put buffer in comboBox
            secondCount = 0;
            secondCount1 = listViewCount;
            if (0 < secondCount1)
            {
                do
                {
                    comboBox.Items.Add(buffer[secondCount]);
                    secondCount = (short)(secondCount + 1);
                }
                while (secondCount < secondCount1);
            }
        }

        /// <summary>
        /// Returns the number of divider characters plus one, so "a;b;c" gives 3, "a;;b" gives 3
        /// and a blank phrase gives 1. Each character is compared with divider as a one-character
        /// string, so a longer divider never matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int maxIndex = phrase.Length, index, count;

            count = 0;
            index = 0;
            if (0 < maxIndex)
            {
                do
                {
                    if (phrase.Substring(index, 1) == divider)
                    {
                        count = count + 1;
                    }
                    index = index + 1;
                }
                while (index < maxIndex);
            }
            return count + 1;
        }

        /// <summary>
        /// Counts spaces plus one after trimming, with 0 for a blank phrase. Each space counts, so
        /// "a  b" gives 3; GetWords uses this as an upper bound.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int maxIndex = phrase.Length, index, count;

            count = 0;
            index = 0;
            if (0 < maxIndex)
            {
                do
                {
                    if (phrase.Substring(index, 1) == " ")
                    {
                        count = count + 1;
                    }
                    index = index + 1;
                }
                while (index < maxIndex);
            }
            return count + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase on divider and trims each piece: " a ; b ;c" gives "a", "b",
        /// "c". A blank phrase gives one empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int index, index0, count, index1;
            string[] words;

            short allWordsCount = (short)this.CountWords(phrase, divider);
            if (allWordsCount == 0)
            {
                words = new string[1];
                words[0] = "";
                return words;
            }
            words = new string[allWordsCount];
            index0 = 0;
            if (0 < words.Length)
            {
                do
                {
                    words[index0] = "";
                    index0 = index0 + 1;
                }
                while (index0 < words.Length);
            }
            index = -1;
            index1 = 0;
            count = 0;
            index0 = 0;
            if (0 < phrase.Length)
            {
                do
                {
                    index = index + 1;
                    // index counts the characters since the last divider, so at a divider it
                    // equals the length of the piece that ends there.
                    if (phrase.Substring(index0, 1).Contains(divider))
                    {
                        if (index >= 0)
                        {
                            words[count] = phrase.Substring(index1, index);
                            words[count] = words[count].Trim();
                            count = count + 1;
                        }
                        if (count == CountWords(phrase, divider))
                        {
                            return words;
                        }
                        index1 = index0 + 1;
                        index = -1;
                    }
                    index0 = index0 + 1;
                }
                while (index0 < phrase.Length);
            }
            if (phrase.Length > 0)
            {
                // The text after the last divider fills the final slot; a trailing divider leaves
                // an empty last entry.
                words[count] = phrase.Substring(index1, index + 1).Trim();
            }
            return words;
        }

        /// <summary>
        /// Splits on spaces, treating a run of spaces as one separator, and returns an empty array
        /// for a blank phrase. "a  b" gives "a", "b".
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int index, start, count1;
            string[] words = new string[(this.CountWords(phrase))];

            index = 0;
            start = 0;
            count1 = 0;
            // The scan starts at the second character, since a trimmed phrase cannot begin with a
            // space.
            int index0 = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    index = index + 1;
                    if (phrase.Substring(index0, 1).Contains(" "))
                    {
                        // index is 0 only when the previous character was also a space, so no
                        // empty word is stored.
                        if (index != 0)
                        {
                            words[count1] = phrase.Substring(start, index);
                            count1 = count1 + 1;
                        }
                        if (count1 == this.CountWords(phrase))
                        {
                            return words;
                        }
                        start = index0 + 1;
                        index = -1;
                    }
                    index0 = index0 + 1;
                }
                while (index0 < phrase.Length);
            }
            words[count1] = phrase.Substring(start, index + 1);
            // The array was sized by counting every space, so it is cut down to the words actually
            // found.
            Array.Resize(ref words, count1 + 1);
            return words;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full.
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
            // Any other value shows an error box and falls back to None.
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Gives the number of ';' characters plus one, which is the entry count
        /// GetServerStringArray allocates.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            // Delimiter is ';'
            phrase = phrase.Trim();
            int maxIndex = phrase.Length, index, count;

            count = 0;
            index = 0;
            if (0 < maxIndex)
            {
                do
                {
                    if (phrase.Substring(index, 1) == ";")
                    {
                        count = count + 1;
                    }
                    index = index + 1;
                }
                while (index < maxIndex);
            }
            return count + 1;
        }

        /// <summary>
        /// Splits on ';' and trims each entry. A blank phrase gives an empty array. The last entry
        /// is trimmed too.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Delimiter is ';'
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            int index, count, index1;
            string[] words = new string[(this.CountServerStrings(phrase))];

            count = 0;
            index1 = 0;
            index = 0;
            int index0 = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    count = count + 1;
                    // count is the length of the current entry. Empty entries are kept: "a;;b"
                    // gives "a", "", "b".
                    if (phrase.Substring(index0, 1).Contains(";"))
                    {
                        if (count != -1)
                        {
                            words[index] = phrase.Substring(index1, count);
                            words[index] = words[index].Trim();
                            index = index + 1;
                        }
                        if (index == CountServerStrings(phrase))
                        {
                            return words;
                        }
                        index1 = index0 + 1;
                        count = -1;
                    }
                    index0 = index0 + 1;
                }
                while (index0 < phrase.Length);
            }
            // Stores the text after the last ';'.
            words[index] = phrase.Substring(index1, count + 1).Trim();
            return words;
        }
    }
}
