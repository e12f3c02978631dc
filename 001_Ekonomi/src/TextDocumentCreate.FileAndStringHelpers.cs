/*
 * Shared helpers of the TextDocumentCreate form. They recognise and write its binary data files,
 * clean and check file names and directories, build OCR numbers with a Luhn check digit, sort list
 * and combo controls, and match and split text. The file tests read a length-prefixed header
 * string with BinaryReader and report every failure as false, and SaveFileSettings writes strings
 * in that same format. CreateOCR reads the form's ocr order, length and fill settings, assembles
 * the number and appends the digit from GetLuhn, which CheckLuhn can verify. SortListView and
 * SortComboBox both run an insertion sort over CompareStrings, after converting decimal separators
 * to match the strDecimal field. The Get... splitters size their arrays with the matching Count...
 * methods, so the two must agree on how separators are counted.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Drawing.Drawing2D;
namespace Ekonomi
{
    public partial class TextDocumentCreate : Form
    {
        /// <summary>
        /// Recognises a users file by its header. BinaryReader.ReadString reads one length-prefixed
        /// string from the start, and the file passes only if that string is exactly "Users". A
        /// missing or locked file, or one too short to hold the header, throws and ends in the
        /// catch, so each failure is reported as false rather than raised.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream myInStream = null;
            try
            {
                myInStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(myInStream).ReadString() != ("Users"))
                {
                    myInStream.Close();
                    // The first one does not contain "Users", meaning this is not a EkonomiUsers.bin file
                    return false;
                }
                myInStream.Close();
            }
            catch (Exception)
            {
                try
                {
                    // myInStream is still null when the FileStream constructor itself threw, so
                    // Close is wrapped in its own try to keep the method returning false.
                    myInStream.Close();
                }
                catch (Exception)
                { }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same header test as LoadUsersTest, but only the first eight characters of the leading
        /// string must be "Settings", so a header that continues after "Settings" also passes. A
        /// header shorter than eight characters makes Substring throw, which gives false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream myInStream = null;
            try
            {
                myInStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(myInStream).ReadString().Substring(0, 8) != ("Settings"))
                {
                    myInStream.Close();
                    // The first one does not contain "Settings", meaning this is not a EkonomiSettings.bin file
                    return false;
                }
                myInStream.Close();
            }
            catch (Exception)
            {
                try
                {
                    myInStream.Close();
                }
                catch (Exception)
                { }
                return false;
            }
            return true;
        }
        private bool LoadFileSettings()
        {
            return true;
        }
        private bool SaveFileSettings()
        {
            // FileMode.Create replaces any existing Ekonomi.bin. The stream is opened before the
            // try, so an error while opening it reaches the caller instead of returning false.
            FileStream myOutStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter myOutWriter = new BinaryWriter(myOutStream);

            try
            {
                // bool.ToString gives "True" or "False", and BinaryWriter stores each string with
                // a length prefix, the form BinaryReader.ReadString reads back in the same order.
                myOutWriter.Write(useAdvancedFileSettings.ToString());
                myOutWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                myOutStream.Close();
                return false;
            }

            myOutStream.Close();
            return true;
        }
        /// <summary>
        /// Returns "" for a null or empty name and the name unchanged when no extension is given;
        /// otherwise it appends the extension after exactly one dot.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return "";
            }
            else if (String.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            // Dots are stripped from the extension, so both "pdf" and ".pdf" end up after a single
            // separator dot.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                // The cut is made at the first dot in the whole string. With "pdf",
                // "report.old.txt" becomes "report.pdf", or "report.old.txt.pdf" when
                // removeOtherExtensions is false. A dot in a directory part of a path also ends
                // the name there.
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
        /// ignored.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            // Luhn's Algorithm
            // 049 125 642-4
            // 4970 9398 1123 3159
            // 12006 2450 1050 4731
            strValue = strValue.Replace("-", ""); // Remove - from number
            strValue = strValue.Replace(" ", ""); // Remove spaces from number
            int intCheckLuhnLength;
            intCheckLuhnLength = strValue.Length;
            short shortMultiplier;
            short shortSum = 0;
            short shortDigits = 0;
            shortMultiplier = 1;
            int j;
            // Walks right to left with weights 1, 2, 1, 2 and so on. A weighted product above 9
            // has 9 subtracted, which equals summing its two digits. For "59": 9*1 = 9, 5*2 = 10
            // becomes 1, the sum is 10, so the number passes.
            for (j = intCheckLuhnLength; j >= 1; j--)
            {
                try
                {
                    // Any character other than a digit makes Convert.ToInt16 throw, and the whole
                    // check returns false.
                    shortDigits = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * shortMultiplier);
                }
                catch (Exception)
                {
                    return false;
                }
                if (shortDigits > 9)
                {
                    shortSum = (short)(shortSum + (shortDigits) - 9);
                }
                else
                {
                    shortSum = (short)(shortDigits + shortSum);
                }
                shortMultiplier = (short)(shortMultiplier + 1);
                // Incrementing 1 gives 2, which is kept; incrementing 2 gives 3, which is reset to
                // 1, so the weights alternate.
                shortMultiplier = (short)((shortMultiplier != 3) ? shortMultiplier : 1);
            }
            // The sum ends in 0 exactly when it is a multiple of 10. An empty string, or one made
            // only of dashes and spaces, never enters the loop and passes with sum 0.
            if (Convert.ToString(shortSum).EndsWith("0") == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Computes the digit to append to strValue so that CheckLuhn accepts the result. The
        /// weights start at 2 because the rightmost given digit becomes second from the right once
        /// the check digit is appended. Returns "E" when a non-digit remains after dashes and
        /// spaces are removed.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int intLuhnLength;
            short shortMultiplier;
            short shortSum = 0;
            short shortLeftDigit;
            short shortDigits = 0;
            shortMultiplier = 2;
            strValue = strValue.Replace("-", ""); // Remove - from number
            strValue = strValue.Replace(" ", ""); // Remove spaces from number
            intLuhnLength = strValue.Length;
            int i;
            for (i = intLuhnLength; i >= 1; i--)
            {
                try
                {
                    shortDigits = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * shortMultiplier);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (shortDigits > 9)
                {
                    shortSum = (short)(shortSum + (shortDigits) - 9);
                }
                else
                {
                    shortSum = (short)(shortDigits + shortSum);
                }
                shortMultiplier = (short)(shortMultiplier + 1);
                shortMultiplier = (short)((shortMultiplier != 3) ? shortMultiplier : 1);
            }
            string strSum;
            strSum = Convert.ToString(shortSum);                         // Convert the number to a string to be able to get the last number
            // Takes the last decimal digit of the sum from its string form, that is, the sum mod
            // 10. For input "1": 1*2 = 2, the sum is 2, the digit is 10 - 2 = 8, and
            // CheckLuhn("18") returns true.
            shortLeftDigit = Convert.ToInt16(strSum.Substring(strSum.Length - 1, 1));
            shortLeftDigit = (short)(10 - Convert.ToInt16(shortLeftDigit));           // Subtract the last digit from 10...
            shortLeftDigit = (shortLeftDigit != 10) ? shortLeftDigit : (short)0;          // ...if it is 10 then it will be 0
            return Convert.ToString(shortLeftDigit);
            // Returns the right digit
        }
        /// <summary>
        /// Sorts the rows of listView by the text in sub-item indexColumn with an insertion sort.
        /// The rows are built into a separate array of items, then written back in place of the
        /// originals.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            const bool bTryDouble = true;
            const bool bTryDate = true;

            bool bTryDouble2 = bTryDouble;
            bool bTryDate2 = bTryDate;

            short shortSubItemMax;
            int i;

            int intListViewLength = listView.Items.Count;
            if (intListViewLength >= 1)
            {
                // The sub-item count of the first row sets the shape of every placeholder.
                // indexColumn must be a valid sub-item index in every row, or the lookups below
                // throw.
                shortSubItemMax = (short)listView.Items[0].SubItems.Count;
                string strSortSame;
                string strSortArray;
                string strSortArrayItemReference;
                string strSpaces;

                short shortChecksCountDouble = 0;
                short shortChecksCountDate = 0;

                // Built-in sorting is turned off so the rows added back at the end keep the order
                // built here.
                listView.Sorting = SortOrder.None;  // Disable auto sorting

                // "%&" marks a slot not filled yet. Filled slots always form a prefix of
                // arrSortArray, so the first placeholder reached is where a row goes when it sorts
                // after every placed row.
                strSortSame = "%&";

                this.Cursor = Cursors.WaitCursor;

                // Fill the sort array with placeholder items before the sorted items are inserted

                ListViewItem[] arrSortArray = new ListViewItem[intListViewLength];
                for (int k = 0; k < intListViewLength; k++)
                {
                    // A new ListViewItem already holds one sub-item for its Text, so each
                    // placeholder ends with one more sub-item than the first row.
                    // CloneListViewItem stops one short of that count.
                    arrSortArray[k] = new ListViewItem();
                    arrSortArray[k].Text = strSortSame;
                    for (uint sub = (uint)shortSubItemMax; sub > 0; sub--)
                    {
                        arrSortArray[k].SubItems.Add(strSortSame);
                    }
                }

                // Each source row j is compared with the placed rows from the top until its place
                // is found, giving about n*n/2 comparisons for n rows.
                for (int j = 0; j < listView.Items.Count; ++j)
                {
                    for (int k = 0; k < listView.Items.Count; ++k)
                    {
                        // For descending order the operands are swapped, so the row goes in front
                        // of the first placed row smaller than it. Ties never compare below 0, so
                        // an equal row goes after those already placed, and equal rows keep their
                        // original order.
                        if (ascending == true)
                        {
                            strSpaces = listView.Items[j].SubItems[indexColumn].Text;
                            strSortArrayItemReference = arrSortArray[k].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            strSortArrayItemReference = listView.Items[j].SubItems[indexColumn].Text;
                            strSpaces = arrSortArray[k].SubItems[indexColumn].Text;
                        }

                        // The raw slot text is kept apart because the placeholder test must see it
                        // before any separator replacement.
                        strSortArray = arrSortArray[k].SubItems[indexColumn].Text;

                        // Numeric parsing is tried on each probed cell. After the third failure
                        // numeric comparison is switched off for the rest of the sort. strSpaces
                        // and strSortArrayItemReference have their decimal separator adjusted to
                        // strDecimal.
                        if (bTryDouble2 == true)
                        {
                            try
                            {
                                // Only the comparison copies get their separator changed. The row
                                // cloned into the result is the untouched source item, so
                                // displayed text is unchanged. With strDecimal ",", the cell "1.5"
                                // is compared as "1,5".
                                if (strDecimal == ".")
                                {
                                    strSpaces = strSpaces.Replace(",", "."); // In some systems they are replaced with the decimal.ToString()...
                                    strSortArrayItemReference = strSortArrayItemReference.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strSpaces = strSpaces.Replace(".", ",");
                                    strSortArrayItemReference = strSortArrayItemReference.Replace(".", ",");
                                }

                                // The parse probe runs once per source row, at k == 0, and always
                                // on the source cell, which is in strSpaces when ascending and in
                                // strSortArrayItemReference when descending.
                                if (k == 0)
                                    Convert.ToDouble(ascending ? strSpaces : strSortArrayItemReference);
                            }
                            catch (Exception)
                            {
                                shortChecksCountDouble++;
                                bTryDouble2 = (shortChecksCountDouble <= 2) ? bTryDouble2 : false;
                                // If more than two tries to convert to double failed, than stop trying
                            }
                        }
                        // Dates are probed once per row in the same way. After the third failed
                        // date, comparison stops trying dates.
                        if (bTryDate2 == true && k == 0)
                        {
                            try
                            {
                                Convert.ToDateTime(ascending ? strSpaces : strSortArrayItemReference);
                            }
                            catch (Exception)
                            {
                                shortChecksCountDate++;
                                bTryDate2 = (shortChecksCountDate <= 2) ? bTryDate2 : false;
                                // If more than two tries to convert to date failed, than stop trying
                            }
                        }

                        // A smaller row goes into slot k after the rows from k on are shifted one
                        // slot down. The last slot is overwritten, and it still holds a
                        // placeholder because fewer than n rows are placed. Setting k past the end
                        // ends the inner loop.
                        if (CompareStrings(strSpaces, strSortArrayItemReference, bTryDouble2, bTryDate2) < 0 && strSortArray != strSortSame)
                        {
                            for (i = intListViewLength - 1; i > k; i--) // Push-Down
                            {
                                CloneListViewItem(arrSortArray[i], arrSortArray[i - 1]);    // Copies the item at position i-1 to position i
                            }
                            CloneListViewItem(arrSortArray[k], listView.Items[j]);
                            k = intListViewLength + 1;
                        }
                        else if (strSortArray == strSortSame)
                        {
                            // Reaching the first empty slot means the row sorts after every placed
                            // row, so it is appended there.
                            CloneListViewItem(arrSortArray[k], listView.Items[j]);
                            k = intListViewLength + 1;
                        }
                    }
                }

                // The placeholder items themselves are added back, carrying the copied texts. Item
                // properties other than Text and sub-item texts, such as Tag or colours, are not
                // carried over from the original rows.
                listView.Items.Clear();
                for (int k = 0; k < intListViewLength; k++)
                {
                    listView.Items.Add(arrSortArray[k]);
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies Text and sub-item texts from item2 into the existing item1 object. The loop stops
        /// at item1.SubItems.Count - 1, matching the extra sub-item that SortListView placeholders
        /// carry. If item2 has fewer sub-items, the indexer throws, the error is swallowed, and the
        /// remaining sub-items keep their earlier text.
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
            catch (Exception)
            { }
        }
        /// <summary>
        /// Returns -1, 0 or 1 when both values parse as numbers or dates, and otherwise the sign
        /// from String.Compare (culture-sensitive). If a number parse fails, dates are tried next
        /// when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double string1Double = Convert.ToDouble(string1);
                    double string2Double = Convert.ToDouble(string2);
                    if (string1Double < string2Double)
                    {
                        return -1;
                    }
                    else if (string1Double > string2Double)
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
            if (tryDate == true)
            {
                try
                {
                    DateTime string1Date = Convert.ToDateTime(string1);
                    DateTime string2Date = Convert.ToDateTime(string2);
                    if (string1Date < string2Date)
                    {
                        return -1;
                    }
                    else if (string1Date > string2Date)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception)
                { }
            }
            // String.Compare can return any negative or positive value, narrowed here to short.
            // Callers only test whether the result is below 0.
            return (short)String.Compare(string1, string2);
        }
        /// <summary>
        /// Overload used by SortComboBox. It never compares as dates.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Returns true when strCheck matches any pattern in strSubStrings. Only ';' and '|'
        /// separate patterns, so a comma stays part of a pattern. A pattern is a literal match, "%"
        /// alone matches anything, "%x%" means contains, "x%" starts with and "%x" ends with; a '%'
        /// only in the middle matches nothing. Matching is case-sensitive on trimmed text, and
        /// blank input on either side gives false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Input form:
            // Comparing the string "something" to "ings"(seperate with ';' or '|') or "%ings%,some%thig"
            // "%ings;%some%thing" would return true.
            // Input the string to check and the string to check against
            if (!String.IsNullOrEmpty(strSubStrings.Trim()) && !String.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                int i;
                int intArrLength = 1;
                // Counts separators to size the pattern array, skipping the last character so a
                // trailing separator adds no empty pattern. "ings;%some" gives 2 slots; "a;" gives
                // 1.
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        intArrLength++;
                    }
                }
                string[] strCheckString = new string[intArrLength];
                for (int k = 0; k < strCheckString.Length; k++)
                {
                    strCheckString[k] = "";
                }
                short subStringStart = 0;

                // The appended separators make sure the last pattern is closed by a separator in
                // the split loop.
                strSubStrings = strSubStrings + ";;"; // Fixes out of index errors
                short strCheckStringPos = 0;              // Index in array
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        strCheckString[strCheckStringPos] = strSubStrings.Substring(subStringStart, i - subStringStart).Trim();
                        subStringStart = (short)(i + 1);
                        strCheckStringPos = (short)(strCheckStringPos + 1);
                        // Once every slot is filled, the rest of the text, including the appended
                        // separators, is ignored.
                        if (strCheckStringPos == strCheckString.Length)
                        {
                            break;
                        }
                    }
                }
                int j;
                for (j = 0; j < strCheckString.Length; j++)
                {
                    if (strCheckString[j] == "%")
                    {
                        return true;
                    }
                    // Patterns that are empty once '%' is removed are skipped, and so are patterns
                    // longer than strCheck. Against "something", "thing%" fails the starts-with
                    // test, while "%thing" passes the ends-with test.
                    if (strCheckString[j].Replace("%", "").Length > 0 && strCheckString[j].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (strCheckString[j].Contains("%") == false)
                        {
                            // Normal comparision without '%'
                            if (strCheckString[j] == strCheck)
                            {
                                return true;
                            }
                        }
                        else if (strCheckString[j].Substring(strCheckString[j].Length - 1, 1) == "%" && strCheckString[j].Substring(0, 1) == "%")
                        {
                            // It has %'s at both ends and the one being compared is shorter than the string to compare to
                            strCheckString[j] = strCheckString[j].Substring(1, strCheckString[j].Length - 2);
                            // "%ings%" is stripped to "ings", which "something" contains, so it
                            // matches.
                            if (strCheck.Contains(strCheckString[j]) || strCheck == strCheckString[j])
                            {
                                return true;
                            }
                        }
                        else if (strCheckString[j].Substring(strCheckString[j].Length - 1, 1) == "%")
                        {
                            // It has % only at end
                            strCheckString[j] = strCheckString[j].Substring(0, strCheckString[j].Length - 1);
                            if (strCheckString[j].Length <= strCheck.Length)  // Is not longer than test-subject
                            {
                                string strTemp = strCheckString[j];
                                if (strCheck.Substring(0, strTemp.Length) == strTemp)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strCheckString[j].Substring(0, 1) == "%")
                        {
                            // It has % only in front
                            strCheckString[j] = strCheckString[j].Substring(1, strCheckString[j].Length - 1);
                            if (strCheckString[j].Length <= strCheck.Length)  // Is not longer than test-subject
                            {
                                string strTemp = strCheckString[j];
                                if (strCheck.Substring(strCheck.Length - strCheckString[j].Length, strTemp.Length) == strTemp)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Builds an OCR number from up to three parts. It returns "0" when ocrUse is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }
            // Use Luhn's Algorithm
            const string strZeroStart = "0000000000000000000000000000000000000000";
            string strTempOCR = "";  // Contains temporary OCR
            string strLuhnDigit;
            // Parts are appended for position 1, then 2, then 3, each taken from its ocr...Order
            // setting. A part whose order is none of these is left out, and parts sharing a
            // position follow the customer, bill, organisation sequence.
            if (ocrCustomerNumberOrder == 1)     // Customer number
            {
                strTempOCR = strTempOCR + customerNumber;
            }
            if (ocrBillNumberOrder == 1)    // Bill number
            {
                strTempOCR = strTempOCR + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1) // Organisation number
            {
                strTempOCR = strTempOCR + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)     // Customer number
            {
                strTempOCR = strTempOCR + customerNumber;
            }
            if (ocrBillNumberOrder == 2)    // Bill number
            {
                strTempOCR = strTempOCR + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2) // Organisation number
            {
                strTempOCR = strTempOCR + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)     // Customer number
            {
                strTempOCR = strTempOCR + customerNumber;
            }
            if (ocrBillNumberOrder == 3)    // Bill number
            {
                strTempOCR = strTempOCR + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3) // Organisation number
            {
                strTempOCR = strTempOCR + organisationNumber;
            }

            // A short number is first padded from fillOcrNumber, using at most all of it, then
            // with zeros up to minimumOcrNumber. The zero source holds 40 characters, so at most
            // 40 zeros can be added.
            if (strTempOCR.Length < minimumOcrNumber)
            {
                short renumber = (short)(minimumOcrNumber - strTempOCR.Length);
                if (renumber > fillOcrNumber.Length)
                {
                    renumber = (short)fillOcrNumber.Length;
                }
                strTempOCR = strTempOCR + fillOcrNumber.Substring(0, renumber);
            }
            if (strTempOCR.Length < minimumOcrNumber)
            {
                // Extend the length with zeros if the number is shorter than minimum OCR number
                strTempOCR = strTempOCR + strZeroStart.Substring(0, minimumOcrNumber - strTempOCR.Length);
            }
            short shortMaxCount;
            shortMaxCount = maximumOcrNumber;
            if (strTempOCR.Length > shortMaxCount)
            {
                // Remove the rightmost characters if the number is longer than the maximum OCR number
                strTempOCR = strTempOCR.Substring(0, shortMaxCount);
            }

            // Example with minimumOcrNumber 10, an empty fillOcrNumber and parts "123" and "4567".
            // Padding gives "1234567000", and its length 10 gives the length digit "0". Dropping
            // the last two characters and appending that digit gives "123456700", and GetLuhn adds
            // "4" for "1234567004". The result keeps the padded and truncated length.
            strLuhnDigit = Convert.ToString(strTempOCR.Length);
            // The length of the number is used as length digit
            if (strLuhnDigit.Length > 1)
            {
                // Cut down the length digit to its own number (rightmost)
                strLuhnDigit = strLuhnDigit.Substring(1, 1);
            }

            // The length digit and the check digit take the last two positions. The number must
            // have at least two characters here, or Substring throws.
            strTempOCR = strTempOCR.Substring(0, strTempOCR.Length - 2);    // Remove the 2 rightmost characters
            strTempOCR = strTempOCR + strLuhnDigit;    // Add the length digit
            return strTempOCR + (GetLuhn(strTempOCR));
            // Add the Luhn number
        }
        /// <summary>
        /// Quote and asterisk are removed in both modes. The other characters are removed only when
        /// fileName is set, so a full path keeps its separators and drive colon.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", ""); // Remove the ' as it is not supporte in some systems
            path = path.Replace("*", ""); // Remove the *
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
        /// Returns true for an existing directory without asking. Otherwise, with createPath, it
        /// asks whether to create the directory and returns true only when creation succeeds; a
        /// refusal or a failed creation gives false, the latter after a notice. Without createPath
        /// it shows an invalid-path notice and returns false. Any selectedLanguage not listed uses
        /// the text of the last branch.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path) == true)
            {
                return true;
            }
            else
            {
                if (createPath == true)
                {
                    string strMessage;
                    if (selectedLanguage == "en")
                    {
                        strMessage = @"The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = @"Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = @"Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = @"Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                    }
                    else
                    {
                        strMessage = @"Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                    }
                    // The question box is shown with this form as its owner. Answering No leaves
                    // the directory uncreated.
                    if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                        string strMessage2;
                        if (selectedLanguage == "en")
                        {
                            strMessage2 = @"Could not create directory.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            strMessage2 = @"Kunne ikke opprette mappen.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            strMessage2 = @"Kunne ikke oprette mappe.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strMessage2 = @"Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            strMessage2 = @"Kunde inte skapa katalogen.";
                        }
                        MessageBox.Show(strMessage2, GetMessageTitle(strMessage2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                else
                {
                    string strMessage;
                    if (selectedLanguage == "en")
                    {
                        strMessage = @"The path is invalid.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = @"Filbanen er ugyldig.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = @"Filstien er ugyldig.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = @"Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strMessage = @"Sökvägen är ogiltig.";
                    }
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
        }
        /// <summary>
        /// Silent counterpart of ValidPath, with no prompts or notices. An existing directory or a
        /// successful CreateDirectory gives true, and any failure gives false.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path) == true)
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
                { }
            }
            return false;
        }
        /// <summary>
        /// Sorts the items with the same insertion scheme as SortListView. Each item goes into a
        /// string array in front of the first placed value it compares before, or into the first
        /// "%&amp;" slot. Comparison uses numbers while parsing succeeds and otherwise
        /// culture-sensitive text. Afterwards the combo box holds the ToString text of each item,
        /// not the original objects.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            const bool bTryDouble = true;

            bool bTryDouble2 = bTryDouble;
            bool bTryDate = true;

            int intRun = 0;

            int intComboBoxLength = comboBox.Items.Count;
            if (intComboBoxLength >= 1)
            {
                string strSortSame;
                string strSortArrayItemReference;
                string strSortArrayItem;
                string[] strSortArray;
                string strSpaces = "";

                short shortChecksCountDouble = 0;
                short shortChecksCountDate = 0;

                strSortSame = "%&";

                strSortArray = new string[intComboBoxLength];
                for (int k = 0; k < intComboBoxLength; k++)
                {
                    strSortArray[k] = strSortSame;
                }

                for (int j = 0; j < comboBox.Items.Count; ++j)
                {
                    for (int k = 0; k < comboBox.Items.Count; ++k)
                    {
                        // When descending, strSpaces holds the placed value and the reference
                        // holds the source value, so the item goes in front of the first placed
                        // value smaller than it.
                        if (ascending == true)
                        {
                            strSpaces = comboBox.Items[j].ToString();
                            strSortArrayItemReference = strSortArray[k];
                            strSortArrayItem = strSortArray[k];
                        }
                        else
                        {
                            strSortArrayItemReference = comboBox.Items[j].ToString();
                            strSortArrayItem = strSortArray[k];
                            strSpaces = strSortArrayItem;
                        }

                        if (bTryDouble2 == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    strSpaces = strSpaces.Replace(",", "."); // In some systems they are replaced with the decimal.ToString()...
                                    strSortArrayItemReference = strSortArrayItemReference.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strSpaces = strSpaces.Replace(".", ",");
                                    strSortArrayItemReference = strSortArrayItemReference.Replace(".", ",");
                                }

                                // Number parsing is probed once per item, at k == 0, and stops
                                // after the third failure, as in SortListView.
                                if (k == 0)
                                    Convert.ToDouble(ascending ? strSpaces : strSortArrayItemReference);
                            }
                            catch (Exception)
                            {
                                shortChecksCountDouble++;
                                bTryDouble2 = (shortChecksCountDouble <= 2) ? bTryDouble2 : false;
                                // If more than two tries to convert to double failed, than stop trying
                            }
                        }
                        if (bTryDate == true)
                        {
                            try
                            {
                                Convert.ToDateTime(strSpaces);
                            }
                            catch (Exception)
                            {
                                shortChecksCountDate++;
                                bTryDate = (shortChecksCountDate <= 2) ? bTryDate : false;
                                // If more than two tries to convert to date failed, than stop trying
                            }
                        }

                        // The raw slot value strSortArrayItem decides the placeholder case. The
                        // separator-adjusted copies are only used for comparing.
                        if (CompareStrings(strSpaces, strSortArrayItemReference, bTryDouble2) < 0 && strSortArrayItem != strSortSame)
                        {
                            for (intRun = intComboBoxLength - 1; intRun > k; intRun--) // Push-Down
                            {
                                // Shifting from the bottom up frees slot k. The last slot still
                                // holds a placeholder because fewer items than slots are placed.
                                strSortArray[intRun] = strSortArray[intRun - 1];
                            }
                            strSortArray[k] = comboBox.Items[j].ToString();
                            k = intComboBoxLength + 1;
                        }
                        else if (strSortArrayItem == strSortSame)
                        {
                            strSortArray[k] = comboBox.Items[j].ToString();
                            k = intComboBoxLength + 1;
                        }
                    }
                }

                comboBox.Items.Clear();
                for (int k = 0; k < intComboBoxLength; k++)
                {
                    comboBox.Items.Add(strSortArray[k]);
                }
            }
        }
        /// <summary>
        /// Counts occurrences of a one-character divider in the trimmed phrase, plus one. Adjacent
        /// dividers count as empty words, and an empty phrase gives 1. "a,b,,c" with "," gives 4.
        /// GetWords sizes its array with this count.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int intLength = phrase.Length;
            int intCount = 0;
            for (int i = 0; i < intLength; ++i)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    ++intCount;
                }
            }

            return intCount + 1;
        }
        /// <summary>
        /// Counts space-separated words: blank gives 0, otherwise the number of spaces plus one. "a
        /// b" gives 3 even though it holds two words, and GetWords(phrase) trims its array to fit.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            else
            {
                int intLength = phrase.Length;
                int intCount = 0;
                for (int i = 0; i < intLength; ++i)
                {
                    if (phrase.Substring(i, 1) == " ")
                    {
                        ++intCount;
                    }
                }

                return intCount + 1;
            }
        }
        /// <summary>
        /// Splits the trimmed phrase at each divider and trims each part, keeping empty parts
        /// between adjacent dividers. "a, b ,c" with "," gives ["a","b","c"], "a," gives ["a",""]
        /// and an empty phrase gives [""].
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short shortArrayLength = (short)CountWords(phrase, divider);
            if (shortArrayLength == 0)
            {
                return new string[] { "" };
            }
            string[] wordArray = new string[shortArrayLength];
            for (int i = 0; i < wordArray.Length; i++)
            {
                wordArray[i] = "";
            }

            // ctr counts characters since start. It begins at -1 and is incremented before the
            // test, so at a divider it equals i - start, the length of the part before it.
            int ctr = -1, start = 0, wctr = 0;
            for (int i = 0; i < phrase.Length; ++i)
            {
                ctr = ctr + 1;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (ctr >= 0)
                    {
                        wordArray[wctr] = phrase.Substring(start, ctr);
                        wordArray[wctr] = wordArray[wctr].Trim();
                        wctr++;
                    }

                    if (wctr == CountWords(phrase, divider))
                    {
                        return wordArray;
                    }
                    start = i + 1;
                    ctr = -1;
                }
            }

            // The text after the last divider is stored here. Like the earlier parts, it is
            // trimmed.
            if (phrase.Length > 0)
            {
                // After the loop, ctr + 1 equals phrase.Length - start, so this takes everything
                // after the last divider.
                wordArray[wctr] = phrase.Substring(start, ctr + 1).Trim();
            }

            return wordArray;
        }
        /// <summary>
        /// Splits at spaces without keeping empty words. A space right after another finds ctr at 0
        /// and is skipped, so "a  b" gives ["a","b"]. CountWords counts every space, so the array
        /// can start too long, and Array.Resize cuts off the unused tail.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[] { };
            }

            string[] wordArray = new string[CountWords(phrase)];

            int ctr = 0, start = 0, wctr = 0;
            // Scanning starts at index 1 with ctr 0, which keeps ctr equal to i - start. The
            // phrase is trimmed, so its first character always belongs to the first word.
            for (int i = 1; i < phrase.Length; ++i)
            {
                ctr = ctr + 1;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    if (ctr != 0)
                    {
                        wordArray[wctr] = phrase.Substring(start, ctr);
                        wctr++;
                    }

                    if (wctr == CountWords(phrase))
                    {
                        return wordArray;
                    }
                    start = i + 1;
                    ctr = -1;
                }
            }

            // The last word runs from start to the end of the phrase.
            wordArray[wctr] = phrase.Substring(start, ctr + 1);
            Array.Resize(ref wordArray, wctr + 1);

            return wordArray;
        }
        /// <summary>
        /// Maps the stored codes 0, 1 and 2 to None, Limited and Full. Any other value shows an
        /// error box and falls back to None.
        /// </summary>
        private TextDocumentCreate.UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
            {
                return TextDocumentCreate.UserAccess.None;
            }
            else if (i == 1)
            {
                return TextDocumentCreate.UserAccess.Limited;
            }
            else if (i == 2)
            {
                return TextDocumentCreate.UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return TextDocumentCreate.UserAccess.None;
        }
        /// <summary>
        /// Counts ';' characters plus one, so a blank phrase gives 1 and a trailing ';' adds an
        /// empty entry. GetServerStringArray sizes its array with this count.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int intLength = phrase.Length;
            int intCount = 0;
            for (int i = 0; i < intLength; ++i)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    ++intCount;
                }
            }

            return intCount + 1;
        }
        /// <summary>
        /// Splits a ';'-separated list into CountServerStrings(phrase) parts, trimming each. For
        /// example, "a; b;c" gives ["a","b","c"]. Blank input gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[] { };
            }

            string[] serverArray = new string[CountServerStrings(phrase)];
            
            // ctr1 tracks the length of the current entry, as in GetWords. Scanning starts at
            // index 1, so a ';' in the first position is not treated as a separator.
            int ctr1 = 0, start = 0, wctr = 0;
            for (int i = 1; i < phrase.Length; ++i)
            {
                ctr1 = ctr1 + 1;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (ctr1 >= 0)
                    {
                        serverArray[wctr] = phrase.Substring(start, ctr1);
                        serverArray[wctr] = serverArray[wctr].Trim();
                        wctr++;
                    }
                    if (wctr == CountServerStrings(phrase))
                    {
                        return serverArray;
                    }
                    start = i + 1;
                    ctr1 = -1;
                }
            }

            // The text after the last ';' forms the final entry, so "a;" gives ["a",""].
            serverArray[wctr] = phrase.Substring(start, ctr1 + 1).Trim();

            return serverArray;
        }
    }
}
