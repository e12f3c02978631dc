/*
 * Helpers for files, strings and list controls used by the form. Two checks open a binary file and
 * accept it only when its first length-prefixed string matches an expected header.
 * SaveFileSettings writes the file-setting fields to Ekonomi.bin in a fixed order. CreateOCR joins
 * the customer, bill and organisation numbers in their configured order, fits them to the length
 * limits and ends them with a length digit and a check digit from GetLuhn, which CheckLuhn can
 * verify. SortListView and SortComboBox run the same insertion sort and share CompareStrings,
 * which tries numbers, then dates where allowed, then text, while the splitting methods size their
 * arrays with the matching count methods.
 */
using System;
using System.IO;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Reflection;
namespace Ekonomi
{
    public partial class VerificationYear : System.Windows.Forms.Form
    {
        // Load file with users information
        private bool LoadUsersTest(string fileName)
        {
            // Returns true only when the file opens and its first string, as
            // BinaryReader.ReadString reads it, is exactly "Users". Nothing after that string is
            // read.
            FileStream fs = null;
            try
            {
                fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                BinaryReader r = new System.IO.BinaryReader(fs);
                string checkString = r.ReadString();



                // Any other header fails, including one that differs only in case. The stream is
                // closed before returning.
                if (checkString != "Users")
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
            }
            catch (Exception exc)
            {
                // Reached for a missing or locked file, or one too short to hold a string. When
                // the FileStream constructor itself threw, fs is still null, so Close throws and
                // the empty inner catch absorbs it.
                try
                {
                    fs.Close();
                }
                catch (Exception exc2)
                {
                }
                return false;
            }
            return true;
        }
        // Load file with settings
        private bool LoadSettingsTest(string fileName)
        {
            // Same check as LoadUsersTest, except that the header only has to start with
            // "Settings", so a longer header beginning with those eight characters also passes.
            FileStream fs = null;
            try
            {
                fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                BinaryReader r = new System.IO.BinaryReader(fs);
                string checkString = r.ReadString();


                // A header shorter than eight characters makes Substring throw, and the catch
                // below turns that into false.
                if (checkString.Substring(0, 8) != "Settings")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
            }
            catch (Exception exc)
            {
                try
                {
                    fs.Close();
                }
                catch (Exception exc2)
                {
                }
                return false;
            }
            return true;
        }
        // Load file settings
        private bool LoadFileSettings() 
        {
            return true;
        }
        /// <summary>
        /// FileMode.Create truncates an existing mainDirectory + "Ekonomi.bin". The method then
        /// writes two length-prefixed strings: first the useAdvancedFileSettings flag as the text
        /// "True" or "False", then fileNameFileSettings. Whatever reads the file has to take the
        /// strings back in that order.
        /// </summary>
        private bool SaveFileSettings()
        {
            // Save file to Ekonomi.bin at the end of the progress

            // Open filestream
            FileStream fs = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);

            // Create BinaryWriter
            BinaryWriter w = new System.IO.BinaryWriter(fs);

            try
            {
                // Write in useAdvancedFileSettings
                bool settingUseAdvancedFileSettings = useAdvancedFileSettings;
                // The flag is stored as text rather than as a binary bool, so a reader gets it
                // back with ReadString and has to parse "True" or "False".
                string strSettingUseAdvancedFileSettings = settingUseAdvancedFileSettings.ToString();
                w.Write(strSettingUseAdvancedFileSettings);
                // Write in fileNameFileSettings
                w.Write(fileNameFileSettings);
            }
            catch (Exception exc)
            {
                // A failed write ends here with false. One example is a null fileNameFileSettings,
                // which BinaryWriter.Write rejects.
                return false;
            }
            // Closing the FileStream also flushes its buffered bytes to disk.
            fs.Close();

            return true;
        }
        // Set extension
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // Declare
            int i;
            // Set so that no extension is used in the fileName.
            if (fileName != null)
            {
                // A null or empty fileName gives "" through the two else branches below. A null
                // extension returns fileName as given, and an empty extension falls through to the
                // final return, so the name is also unchanged.
                if (fileName != "")
                {
                    if (extension != null)
                    {
                        // Every dot is stripped from extension, so ".txt" and "txt" give the same
                        // result, while "tar.gz" becomes "targz".
                        if (extension != "")
                        {
                            // Remove ex. from ex.txt
                            extension = extension.Replace(".", "");
                            // Remove other file extensions?
                            if (removeOtherExtensions == true)
                            {
                                // The name is cut at its first dot, not its last, so every
                                // existing extension goes. With extension "pdf", "report.old.txt"
                                // becomes "report.pdf"; with removeOtherExtensions false it
                                // becomes "report.old.txt.pdf".
                                for (i = 0; i < fileName.Length; i++)
                                {
                                    // Find end of fileName
                                    if (fileName.Substring(i, 1) == ".")
                                    {
                                        // Set new fileName
                                        fileName = fileName.Substring(0, i);
                                        break;
                                    }
                                }
                            }
                            // Return fileName with requested extension
                            return fileName + "." + extension;
                        }
                    }
                    else
                    {
                        return fileName;
                    }
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }

            // Only reached when extension is the empty string.
            return fileName;
        }
        ///////////////////////////////////////////////////////////////////////
        // OCR
        ////////////////////////////////////////////////////////////////////////
        // Check luhn
        private bool CheckLuhn(string strValue)
        {
            // Digits are weighted from the right as 1, 2, 1, 2 and so on; any product above 9 has
            // 9 subtracted, and the check passes when the total ends in 0. For "18": 8×1 = 8 and
            // 1×2 = 2, a total of 10, so the result is true. Dashes and spaces are stripped first,
            // so grouped numbers can be checked as typed.
            short sumLuhn = 0;
            short sumAdd = 0;
            short intValue = 1;
            strValue = (strValue.Replace("-", ""));
            strValue = (strValue.Replace(" ", ""));
            for (int i = strValue.Length; i > 0; i--)
            {
                try
                {
                    // Any character that is not a digit makes Convert.ToInt16 throw, and the whole
                    // check fails. An empty string skips the loop, leaves the sum at 0 and so
                    // passes.
                    sumAdd = Convert.ToInt16(strValue.Substring(i - 1, 1));
                    sumAdd = (short)(sumAdd * intValue);
                }
                catch (Exception exc)
                {
                    return false;
                }
                // A doubled digit is at most 18, and subtracting 9 equals adding its two digits:
                // 7×2 = 14 adds 5.
                if (sumAdd > 9)
                {
                    sumLuhn = (short)(sumLuhn + sumAdd - 9);
                }
                else
                {
                    sumLuhn = (short)(sumAdd + sumLuhn);
                }
                intValue += 1;
                // Turning 3 back into 1 keeps the weight alternating between 1 and 2.
                intValue = (short)((intValue != 3) ? intValue : 1);
            }
            // Testing the last character of the decimal text is the same as testing sum % 10 == 0.
            return (Convert.ToString(sumLuhn).EndsWith("0"));
        }
        // Get luhn value
        private string GetLuhn(string strValue)
        {
            // Computes the check digit to append to strValue. The weights start at 2 on the
            // rightmost digit, one step ahead of CheckLuhn, because appending the result moves
            // every digit one place left. For "1": 1×2 = 2 and 10 − 2 = 8, and CheckLuhn("18") is
            // then true. A non-digit character gives "E" instead of a digit.
            short sumLuhn = 0;
            short value;
            string sLuhn;
            int i;
            short sumAdd = 0;
            short intValue = 2;
            strValue = (strValue.Replace("-", ""));
            strValue = (strValue.Replace(" ", ""));
            for (i = strValue.Length; i > 0; i--)
            {
                try
                {
                    sumAdd = Convert.ToInt16(strValue.Substring(i - 1, 1));
                    sumAdd = (short)(sumAdd * intValue);
                }
                catch (Exception exc)
                {
                    return "E";
                }
                if (sumAdd > 9)
                {
                    sumLuhn = (short)(sumLuhn + sumAdd - 9);
                }
                else
                {
                    sumLuhn = (short)(sumAdd + sumLuhn);
                }
                intValue += 1;
                intValue = (short)((intValue != 3) ? intValue : 1);
            }
            sLuhn = Convert.ToString(sumLuhn);
            string strItem;
            strItem = sLuhn.Substring(sLuhn.Length - 1, 1);
            // Takes the last digit of the sum; for a sum of 26, 10 − 6 = 4. A sum ending in 0
            // gives 10, which the next line maps to 0.
            value = (short)(10 - Convert.ToInt16(strItem));
            value = (short)((value != 10) ? value : 0);
            return Convert.ToString(value);
        }
        // Sort listview
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            // Get items
            int items = listView.Items.Count;
            // Check if any items
            if (items >= 1)
            {
                // Declare variables
                int i;
                // Builds a sorted copy of the rows in item1 by insertion. Each source row walks
                // down the slots until it sorts before an occupied slot or meets the first empty
                // one. The ListView is then cleared and refilled from item1, so its rows are
                // replaced by these copies.
                string intWinner;
                string intCheck;
                string intTemp;
                short item;
                // Get subitems count
                short subItem = (short)listView.Items[0].SubItems.Count;
                // Declare help variable
                bool tryDouble = true;
                bool tryDate = true;
                // Show wait curor
                listView.Sorting = System.Windows.Forms.SortOrder.None;
                // Sorting is set to None first, so the control does not apply its own text
                // ordering while the rows are re-added.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // This marker fills every slot until a row is placed there. Empty slots are told
                // apart from placed rows only by this text in the sort column.
                string stringRemove = "%&";
                //
                // Fill matrix rows
                System.Windows.Forms.ListViewItem[] item1 = new System.Windows.Forms.ListViewItem[items];
                for (i = 0; i < items; i++)
                {
                    // Each slot gets Text plus subItem extra subitems, one more than a source row
                    // has. CloneListViewItem copies one subitem fewer than the target holds, so
                    // every source column still arrives.
                    item1[i] = new System.Windows.Forms.ListViewItem();
                    item1[i].Text = stringRemove;
                    for (int l = subItem; l > 0; l--)
                    {
                        item1[i].SubItems.Add(stringRemove);
                    }

                }
                // Help integer
                int cannotTryDouble = 0;
                int cannotTryDate = 0;
                // Loop through all rows
                for (item = 0; item < items; item = (short)(item + 1))
                {
                    // Check which place in array
                    for (i = 0; i < items; i++)
                    {
                        // Get string to compare
                        if (ascending == true)
                        {
                            // In ascending order the row goes before the first slot whose text it
                            // compares lower than; in descending order the operands are swapped.
                            // For ascending rows "3", "1", "2": "3" fills slot 0, "1" pushes it
                            // down, and "2" lands between them.
                            intWinner = listView.Items[item].SubItems[indexColumn].Text;
                            intTemp = item1[i].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            intTemp = listView.Items[item].SubItems[indexColumn].Text;
                            intWinner = item1[i].SubItems[indexColumn].Text;
                        }
                        intCheck = item1[i].SubItems[indexColumn].Text;
                        // Numeric comparison is switched off for the rest of the sort after the
                        // third failed parse. The failures are counted once per row, at its first
                        // comparison. Before that point, text values may still be passed to
                        // CompareStrings with tryDouble set.
                        if (tryDouble == true)
                        {
                            try
                            {
                                // Commas and dots are both turned into the separator held in
                                // strDecimal, so "1,5" and "1.5" end up as the same text. The
                                // rewritten values, not the originals, are what CompareStrings
                                // receives.
                                if (strDecimal == ".")
                                {
                                    intWinner = intWinner.Replace(",", ".");
                                    intTemp = intTemp.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    intWinner = intWinner.Replace(".", ",");
                                    intTemp = intTemp.Replace(".", ",");
                                }
                                // Both branches of the conditional pick the source row's own text,
                                // so slot text is never test-parsed. The test runs once per row,
                                // at slot 0.
                                if (i == 0)
                                    Convert.ToDouble(ascending ? intWinner : intTemp);
                            }
                            catch (Exception exc)
                            {
                                cannotTryDouble += 1;
                                if (cannotTryDouble > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }
                        // Dates follow the same three-failure rule as numbers, and this parse sees
                        // the text after the separator rewrite.
                        if (tryDate == true && i == 0)
                        {
                            try
                            {
                                DateTime conDate = Convert.ToDateTime(ascending ? intWinner : intTemp);
                            }
                            catch (Exception exc)
                            {
                                cannotTryDate += 1;
                                if (cannotTryDate > 2)
                                {
                                    tryDate = false;
                                }
                            }
                        }
                        // intCheck is read from the slot before any rewrite. When the row compares
                        // lower than an occupied slot, each later slot moves down one place. The
                        // last slot is overwritten, which loses nothing: while rows remain to be
                        // placed, it still holds the marker.
                        if (CompareStrings(intWinner, intTemp, tryDouble, tryDate) < 0 && intCheck != stringRemove)
                        {
                            // Clone matrix
                            for (int j = items - 1; j > i; j--)
                            {
                                CloneListViewItem(item1[j], item1[j - 1]);
                            }
                            // Set new value:
                            CloneListViewItem(item1[i], listView.Items[item]);
                            // Setting i past items ends the inner loop, so each row is placed
                            // exactly once.
                            i = items + 1;
                        }
                        else if (intCheck == stringRemove)
                        {
                            // Reaching the first empty slot means the row sorts after every row
                            // placed so far.
                            CloneListViewItem(item1[i], listView.Items[item]);
                            i = items + 1;
                        }
                    }
                }
                // Delete listview
                listView.Items.Clear();
                // Loop througb items count num
                for (item = 0; item < items; item = (short)(item + 1))
                {
                    // Set temp
                    listView.Items.Add(item1[item]);
                }
                // Show correct cursor
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        // Clone listview item
        private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
        {
            // Copies the text of item2 into item1 rather than reusing item2. The subitem loop
            // stops one short of item1's count. Any exception, such as item2 having fewer
            // subitems, is swallowed and leaves the rest of item1 as it was.
            try
            {
                // Set text
                item1.Text = item2.Text;
                // Go trough subitems
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    //Set text
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception exc) { }
        }

        // Compare strings
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Declare help boolean
            bool compareBoolean = true;
            // Check if double:
            if (tryDouble == compareBoolean)
            {
                // Check if double
                try
                {
                    // Decalre doubles
                    double double1;
                    // Returns -1, 0 or 1. It uses numeric order when tryDouble is set and both
                    // strings parse as doubles, else date order when tryDate is set and both parse
                    // as dates, else string.Compare. For "10" and "9" the numeric path gives 1,
                    // while the text fallback would give -1.
                    double double2;
                    // Convert
                    double1 = Convert.ToDouble(string1);
                    // If either string fails to parse, the exception is swallowed and the next
                    // kind of comparison is tried; a failed parse never decides the order by
                    // itself.
                    double2 = Convert.ToDouble(string2);
                    // Check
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
                catch (Exception exc)
                {
                }
            }
            // Check if tryDate is true
            if (tryDate == compareBoolean)
            {
                // Check if date
                try
                {
                    // Declare dates
                    DateTime date1;
                    DateTime date2;
                    // Convert
                    date1 = Convert.ToDateTime(string1);
                    date2 = Convert.ToDateTime(string2);
                    // Check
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
                catch (Exception exc) { }
            }
            // Not double or date, return normal value
            return (short)(string.Compare(string1, string2));
        }
        // Another overload
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            // Leaves out the date comparison, so only numbers and then text are tried.
            return (CompareStrings(string1, string2, tryDouble, false));
        }
        //
        // Check string for substrings
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {


            // Check if substrings are given
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == false && string.IsNullOrEmpty(strCheck.Trim()) == false)
            {
                // Trim string
                strCheck = strCheck.Trim();
                // Declare variables
                int i;
                // Get lenght of string containing substrings
                int subItems = 1;
                // Remove from sub string
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    // Returns true when the trimmed strCheck matches any pattern in strSubStrings,
                    // a list split at ';' or '|'. A pattern is matched exactly unless % marks a
                    // wildcard: "%" alone matches anything, "ab%" a prefix, "%ab" a suffix and
                    // "%ab%" contained text. Trim is called on both arguments, so neither may be
                    // null, and a blank one gives false. This loop counts separators but skips the
                    // last character, so a trailing separator adds no slot.
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        subItems = subItems + 1;
                    }
                }
                // Create Array;
                string[] arrayStrings = new string[subItems];
                // Set?
                for (i = 0; i < arrayStrings.Length; i++)
                {
                    arrayStrings[i] = "";
                }
                // Help variables
                int arrayStringsPointer = 0;
                int index = 0;
                // Set substring
                strSubStrings = strSubStrings + ";;";
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        arrayStrings[arrayStringsPointer] = strSubStrings.Substring(index, i - index).Trim();
                        index = (short)(i + 1);
                        arrayStringsPointer = (short)(arrayStringsPointer + 1);
                        if (arrayStringsPointer == arrayStrings.Length)
                        {
                            break;
                        }
                    }
                }
                // Check item against substrings
                for (i = 0; i < arrayStrings.Length; i++)
                {
                    // Check if % All % symbol
                    if (arrayStrings[i] == "%")
                    {

                        // %, Ok, Go
                        return true;
                    }
                    // A pattern is skipped when it is empty, or consists only of % signs, or when
                    // its literal text is longer than strCheck, since none of these can match.
                    if (arrayStrings[i].Replace("%", "").Length > 0 && arrayStrings[i].Replace("%", "").Length <= strCheck.Length)
                    {

                        // Check if just *?*, "%", test
                        if (arrayStrings[i].Contains("%") == false && strCheck == arrayStrings[i])
                        {

                            return true;
                        }
                        // Check if begins or ends with *
                        if (arrayStrings[i].Substring(arrayStrings[i].Length - 1, 1) == "%" && arrayStrings[i].Substring(0, 1) == "%")
                        {
                            // Strips both outer % signs, so "%ab%" becomes "ab" and matches any
                            // occurrence inside strCheck.
                            arrayStrings[i] = arrayStrings[i].Substring(1, arrayStrings[i].Length - 2);
                            if (strCheck.Contains(arrayStrings[i]) || strCheck == arrayStrings[i])
                            {

                                // Done
                                return true;
                            }
                        }
                        else if (arrayStrings[i].Substring(arrayStrings[i].Length - 1, 1) == "%")
                        {
                            // Set without last %-sign
                            arrayStrings[i] = arrayStrings[i].Substring(0, arrayStrings[i].Length - 1);

                            if (arrayStrings[i].Length <= strCheck.Length)
                            {
                                // Prefix test with ordinal ==, so case matters: "Ab%" does not
                                // match "abc".
                                if (strCheck.Substring(0, arrayStrings[i].Length) == arrayStrings[i])
                                {

                                    // Found
                                    return true;
                                }
                            }
                        }
                        else if (arrayStrings[i].Substring(0, 1) == "%")
                        {
                            // Set without begining %
                            arrayStrings[i] = arrayStrings[i].Substring(1, arrayStrings[i].Length - 1);
                            // Easy match
                            if (arrayStrings[i].Length <= strCheck.Length)
                            {
                                // Suffix test against the last characters of strCheck.
                                if (strCheck.Substring(strCheck.Length - arrayStrings[i].Length, arrayStrings[i].Length) == arrayStrings[i])
                                {

                                    // Found
                                    return true;
                                }
                            }
                        }
                    }
                }
                // Not found, return false
                return false;
            }
            else
            {
                // Not found
                return false;
            }
        }

        
        // Get ocr
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // Check if OCR should be used
            if (ocrUse == false)
            {
                // Builds an OCR reference: the three parts are joined by their order settings and
                // padded or cut to the length limits. The last two characters are then replaced by
                // a length digit and a Luhn check digit. With ocrUse off, the result is just "0".
                return ("0");
            }
            // Create temporary local variable
            string tempOCR = "";
            // Set customerNumber to OCR
            if (ocrCustomerNumberOrder == 1)
            {
                // Parts are appended by order value 1, then 2, then 3. Parts sharing a value keep
                // the order customer, bill, organisation, and a part whose order is outside 1–3 is
                // left out. For example, customer order 2, bill order 1 and organisation order 0
                // give bill + customer.
                tempOCR = tempOCR + customerNumber;
            }
            // Set billNumber to OCR
            if (ocrBillNumberOrder == 1)
            {
                tempOCR = tempOCR + billNumber;
            }
            // Set organisationNumber to OCR
            if (ocrOrganisationNumberOrder == 1)
            {
                tempOCR = tempOCR + organisationNumber;
            }
            // Set customerNumber to OCR
            if (ocrCustomerNumberOrder == 2)
            {
                tempOCR = tempOCR + customerNumber;
            }
            // Set billNumber to OCR
            if (ocrBillNumberOrder == 2)
            {
                tempOCR = tempOCR + billNumber;
            }
            // Set organisationNumber to OCR
            if (ocrOrganisationNumberOrder == 2)
            {
                tempOCR = tempOCR + organisationNumber;
            }
            // Set customerNumber to OCR
            if (ocrCustomerNumberOrder == 3)
            {
                tempOCR = tempOCR + customerNumber;
            }
            // Set billNumber to OCR
            if (ocrBillNumberOrder == 3)
            {
                tempOCR = tempOCR + billNumber;
            }
            // Set organisationNumber to OCR
            if (ocrOrganisationNumberOrder == 3)
            {
                tempOCR = tempOCR + organisationNumber;
            }
            // Declare
            short maxLength;
            short minLength;
            short fillLength;
            string fillMax = "0000000000000000000000000000000000000000";
            string ocrLengthString;
            // Add filling
            minLength = minimumOcrNumber;
            // Padding first uses the leading characters of fillOcrNumber, no more than the gap to
            // minimumOcrNumber. With minimum 10, "1234567" and fill "99" become "123456799"; zeros
            // then cover any remaining gap.
            fillLength = (short)fillOcrNumber.Length;
            if (tempOCR.Length < minLength)
            {
                maxLength = (short)(minLength - tempOCR.Length);
                if (maxLength > fillLength)
                {
                    maxLength = fillLength;
                }
                tempOCR = tempOCR + fillOcrNumber.Substring(0, maxLength);
            }
            // Fill up more if neccesary
            if (tempOCR.Length < minLength)
            {
                // The zero string supplies at most 40 digits; a larger remaining gap makes
                // Substring throw.
                tempOCR = tempOCR + fillMax.Substring(0, minLength - tempOCR.Length);
            }
            // Restrict maximum length
            maxLength = maximumOcrNumber;
            // The cut keeps the first maximumOcrNumber characters and drops the rest from the end.
            if (tempOCR.Length > maxLength)
            {
                tempOCR = tempOCR.Substring(0, maxLength);
            }
            // Add length of OCR at the end.
            ocrLengthString = Convert.ToString(tempOCR.Length);
            // For lengths 10–99, Substring(1, 1) takes the ones digit, so length 25 gives "5".
            // One-digit lengths are used whole.
            if (ocrLengthString.Length > 1)
            {
                ocrLengthString = ocrLengthString.Substring(1, 1);
            }
            // Dropping two characters and then adding the length digit and the check digit keeps
            // the total length unchanged, so the length digit describes the finished number. At
            // least two characters are needed here, or Substring throws. Example: "1234567000"
            // (length 10) becomes "12345670" + "0", GetLuhn("123456700") gives "4", and the result
            // is "1234567004". A non-digit in any part makes the last character "E".
            tempOCR = tempOCR.Substring(0, tempOCR.Length - 2);
            tempOCR = tempOCR + ocrLengthString;
            // Add Luhn value
            tempOCR = tempOCR + GetLuhn(tempOCR);
            // Return OCR
            return (tempOCR);
        }
        //
        // Remove illegal characters
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Declare
            bool fileNameBoolean = true;
            // Remove chars that we never use
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            // Apostrophes and asterisks are always removed. With fileName true, ':', '\', '/',
            // '?', '"', '<', '>' and '|' go as well, so a full path collapses into a single name:
            // "C:\data\x.txt" becomes "Cdatax.txt".
            if (fileName == fileNameBoolean)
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
        // Valid path
        private bool ValidPath(string path, bool createPath)
        {
            // Declare
            bool createPathBoolean = true;
            // An existing directory returns true at once. Otherwise, with createPath set, the user
            // is asked with a Yes/No box and the directory is created on Yes; without createPath,
            // the method only reports that the path is invalid.
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            else if (createPath == createPathBoolean)
            {
                // Declare message
                string message;
                // Create custom message
                if(selectedLanguage == "en")
                {
                    message = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                }
                else if(selectedLanguage == "no")
                {
                    message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if(selectedLanguage == "de")
                {
                    message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";  
                }
                else if(selectedLanguage == "fi")
                {
                    message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                // Answering No returns false without a further message. On Yes,
                // Directory.CreateDirectory also creates any missing parent directories, and a
                // failure shows a message and returns false.
                if(System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
                // Try to create path
                try
                {
                    // Create directory
                    Directory.CreateDirectory(path);
                    // Done
                    return true;
                }
                catch (Exception exc)
                {
                    // Declare message
                    string message2;
                    // Create custom message
                    if(selectedLanguage == "en")
                    {
                        message2 = "Could not create directory.";
                    }
                    else if(selectedLanguage == "no")
                    {
                        message2 = "Kunne ikke opprette mappen.";
                    }
                    else if(selectedLanguage == "de")
                    {
                        message2 = "Kunne ikke oprette mappe.";
                    }
                    else if(selectedLanguage == "fi")
                    {
                        message2 = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        message2 = "Kunde inte skapa katalogen.";
                    }
                    System.Windows.Forms.MessageBox.Show(message2, GetMessageTitle(message2), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    // Cancel
                    return false;
                }
            }
            else
            {
                // Declare message
                string message;
                // Make custom message
                if(selectedLanguage == "en")
                {
                    message = "The path is invalid.";
                }
                else if(selectedLanguage == "no")
                {
                    message = "Filbanen er ugyldig.";
                }
                else if(selectedLanguage == "de")
                {
                    message = "Filstien er ugyldig.";
                }
                else if(selectedLanguage == "fi")
                {
                    message = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    message = "Sökvägen är ogiltig.";
                }
                // Tell user that the path is not valid
                System.Windows.Forms.MessageBox.Show(message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                // Cancel
                return false;
            }
        }
        //
        // Create path
        private bool CreatePath(string path)
        {
            // Check if path allready exist
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            // Behaves like ValidPath with creation allowed, but with no prompt and no message. Any
            // failure, such as an invalid path or missing rights, gives false.
            try
            {
                System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception exc)
            {
                return false;
            }
        }
        // Sort comboBox
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
        {
            // Get items
            Int16 items = (Int16)(comboBox.Items.Count);
            // Check if any items
            if (items >= 1)
            {
                // Declare variables
                int i;
                // Uses the same insertion sort as SortListView, over the item texts, with each
                // slot holding "%&" until it is filled. The comparison calls the three-argument
                // CompareStrings, so only numbers and text decide the order. The list is refilled
                // with strings, so items that were other objects come back as their ToString text.
                string[] tempArray = new string[items];
                string intWinner;
                string intCheck;
                string intTemp;
                Int16 item;
                // Declare help variable
                bool tryDouble = true;
                bool tryDate = true;
                // Declare help string
                string stringRemove = "%&";
                // Fill matrix rows
                for (i = 0; i < items; i++)
                {
                    tempArray[i] = stringRemove;
                }
                // Help integer
                int cannotTryDouble = 0;
                int cannotTryDate = 0;
                // Loop through all rows
                for (item = 0; item < items; item = (short)(item + 1))
                {
                    // Check which place in array
                    for (i = 0; i < items; i++)
                    {
                        // Get string to compare
                        if (ascending == true)
                        {
                            // For ascending values "10", "9", "100" the numeric path gives 9, 10,
                            // 100, where a text comparison would give 10, 100, 9. Descending swaps
                            // the operands.
                            intWinner = comboBox.Items[item].ToString();
                            intTemp = tempArray[i];
                        }
                        else
                        {
                            intTemp = comboBox.Items[item].ToString();
                            intWinner = tempArray[i];
                        }
                        intCheck = tempArray[i];
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    intWinner = intWinner.Replace(",", ".");
                                    intTemp = intTemp.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    intWinner = intWinner.Replace(".", ",");
                                    intTemp = intTemp.Replace(".", ",");
                                }
                                if (i == 0)
                                    Convert.ToDouble(ascending ? intWinner : intTemp);
                            }
                            catch (Exception exc)
                            {
                                cannotTryDouble += 1;
                                if (cannotTryDouble > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }
                        if (tryDate == true)
                        {
                            try
                            {
                                DateTime conDate = Convert.ToDateTime(intWinner);
                            }
                            catch (Exception exc)
                            {
                                cannotTryDate += 1;
                                if (cannotTryDate > 2)
                                {
                                    tryDate = false;
                                }
                            }
                        }
                        if (CompareStrings(intWinner, intTemp, tryDouble) < 0 && intCheck != stringRemove)
                        {
                            // Clone matrix
                            for (int j = items - 1; j > i; j--)
                            {
                                // Later entries shift down one place. The last one still holds the
                                // marker while rows remain, so nothing is lost.
                                tempArray[j] = tempArray[j - 1];
                            }
                            // Set new value:
                            tempArray[i] = comboBox.Items[item].ToString();
                            i = items + 1;
                        }
                        else if (intCheck == stringRemove)
                        {
                            tempArray[i] = comboBox.Items[item].ToString();
                            i = items + 1;
                        }
                    }
                }
                // Delete comboBox items
                comboBox.Items.Clear();
                // Loop througb items count num
                for (item = 0; item < items; item = (short)(item + 1))
                {
                    // Set temp
                    comboBox.Items.Add(tempArray[item]);
                }
            }
        }
        // Count words in string
        private int CountWords(string phrase, string divider)
        {
            // Trim phrase
            phrase = phrase.Trim();
            // Declare new integer
            int counter, wordsAmount;
            // Get length of phrase
            int phraseLength = phrase.Length;
            // Set wordsAmount to 0
            wordsAmount = 0;
            // Start counter
            for (counter = 0; counter < phraseLength; counter++)
            {
                // Check if char is a divider char
                if (phrase.Substring(counter, 1) == divider)
                {
                    // Counts the dividers in the trimmed phrase and adds one, so "a,b,,c" gives 4
                    // and an empty phrase gives 1, not 0. Each character is compared with divider
                    // as a one-character string, so a longer divider never matches and the count
                    // stays 1.
                    wordsAmount = wordsAmount + 1;
                }
            }
            // Return word count
            return (wordsAmount + 1);
        }
        // Another overload with space divider
        private int CountWords(string phrase)
        {
            // Trim phrase
            phrase = phrase.Trim();
            if (phrase == "")
            {
                // Unlike the divider overload, a blank phrase counts as zero words. Otherwise
                // every space counts, so "a  b" with two spaces gives 3.
                return 0;
            }
            // Declare new integer
            int counter, wordsAmount;
            // Get length of phrase
            int phraseLength = phrase.Length;
            // Set wordsAmount to 0
            wordsAmount = 0;
            // Start counter
            for (counter = 0; counter < phraseLength; counter++)
            {
                // Check if char is a space char
                if (phrase.Substring(counter, 1) == " ")
                {
                    wordsAmount = wordsAmount + 1;
                }
            }
            // Return word count
            return (wordsAmount + 1);
        }
        // Get words
        private string[] GetWords(string phrase, string divider)
        {
            // Trim phrase
            phrase = phrase.Trim();
            // Declare
            string[] words;
            // Splits the trimmed phrase at each divider into an array sized by CountWords. Each
            // piece is trimmed and empty pieces are kept, so "a,,b" gives "a", "", "b", and an
            // empty phrase gives a single "".
            int x, wordCount, size, index;
            // Get wordcount
            short wordAmount = (short)(CountWords(phrase, divider));
            // Check if phrase is empty, return empty array
            if (wordAmount == 0)
            {
                // Return empty array
                string[] noWord = new string[1];
                noWord[0] = "";
                return noWord;
            }
            // Create new array of strings
            words = new string[wordAmount];
            // Fill array with empty data
            for (wordCount = 0; wordCount < words.Length; wordCount++)
            {
                words[wordCount] = "";
            }
            // Set word count
            index = 0;
            // Start loop at an empty space
            // Start counter again
            size = -1;
            // Pointer
            wordCount = 0;
            // Start hte for) loop
            for (x = 0; x < phrase.Length; x++)
            {
                // Increase character counter
                size = size + 1;
                // Check if char is a divider char
                if (phrase.Substring(x, 1).Contains(divider))
                {
                    // Add if more than 0 chars
                    if (size >= 0)
                    {
                        // size counts characters since index, so at a divider it equals x − index.
                        // In "ab,c", at x = 2 it is 2 and the word is "ab".
                        words[wordCount] = phrase.Substring(index, size);
                        words[wordCount] = words[wordCount].Trim();
                        // Increase wordCount
                        wordCount = wordCount + 1;
                    }
                    // Done?
                    if (wordCount == CountWords(phrase, divider))
                    {
                        return words;
                    }
                    // Reset
                    index = x + 1;
                    // Starting at -1 lets the next character's increment bring size to 0, which is
                    // the right length for text that starts just after the divider.
                    size = -1;
                }
            }
            // Insert text
            if (phrase.Length > 0)
            {
                // The text after the last divider becomes the final word, which is trimmed like
                // the words above.
                words[wordCount] = phrase.Substring(index, size + 1).Trim();
            }
            // Return words
            return words;
        }
        // Another overload
        private string[] GetWords(string phrase)
        {
            // Trim phrase
            phrase = phrase.Trim();
            // Blank input gives an empty array here, unlike the divider overload.
            if (phrase == "")
            {
                return new string[0];
            }
            // Declare
            string[] words;
            // The array is sized by counting every space, so runs of spaces add slots that
            // Array.Resize trims at the end. "a  b" first gets 3 slots and returns "a", "b".
            int x, wordCount, size, index;
            // Get wordcount
            words = new string[CountWords(phrase)];
            // Start counter again
            size = 0;
            // Pointer
            index = 0;
            // The loop starts at the second character because, after Trim, the first one cannot be
            // a space; size reaches 1 at x = 1, which counts that first character.
            wordCount = 0;
            // Start hte for) loop
            for (x = 1; x < phrase.Length; x++)
            {
                // Increase character counter
                size = size + 1;
                // Check if char is a space char
                if (phrase.Substring(x, 1).Contains(" "))
                {
                    // Add if more than 0 chars
                    if (size != 0)
                    {
                        // size is 0 only for a space right after another space, which is how
                        // repeated spaces are skipped. Pieces need no trimming here, since they
                        // cannot contain spaces.
                        words[wordCount] = phrase.Substring(index, size);
                        // Increase wordCount
                        wordCount = wordCount + 1;
                    }
                    // Done?
                    if (wordCount == CountWords(phrase))
                    {
                        return words;
                    }
                    // Reset
                    index = x + 1;
                    size = -1;
                }
            }
            // Insert text
            words[wordCount] = phrase.Substring(index, size + 1);
            // Drops the slots left null by the skipped empty pieces.
            Array.Resize(ref words, wordCount + 1);
            // Return words
            return words;
        }
        ///////////////
        // Users
        ////////////////
        private UserAccess ConvertToUserAccess(short i)
        {
            // Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
            // returns None.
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
            System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            return UserAccess.None;
        }
        ///////////////
        // Server
        ///////////////
        // Count server string
        private int CountServerStrings(string phrase)
        {
            // Trim phrase
            phrase = phrase.Trim();
            // Declare new integer
            int counter, wordsAmount;
            // Get length of phrase
            int phraseLength = phrase.Length;
            // Set wordsAmount to 0
            wordsAmount = 0;
            // Start counter
            for (counter = 0; counter < phraseLength; counter++)
            {
                // Check if char is a separator char
                if (phrase.Substring(counter, 1) == ";")
                {
                    // The result is the number of ';' separators plus one, so a blank string still
                    // counts 1.
                    wordsAmount = wordsAmount + 1;
                }
            }
            // Return word count
            return (wordsAmount + 1);
        }
        // Get words
        private string[] GetServerStringArray(string phrase)
        {
            // Trim phrase
            phrase = phrase.Trim();
            // Blank input gives an empty array. Otherwise the phrase is split at ';' in the same
            // way as GetWords with a divider: pieces are trimmed and empty ones kept, so "a; ;b"
            // gives "a", "", "b".
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            // Declare
            string[] words;
            int x, wordCount, size, index;
            // Get wordcount
            words = new string[CountServerStrings(phrase)];
            // Start counter again
            size = 0;
            // Pointer
            index = 0;
            wordCount = 0;
            // Start hte for) loop
            for (x = 1; x < phrase.Length; x++)
            {
                // Increase character counter
                size = size + 1;
                // Check if char is a separator char
                if (phrase.Substring(x, 1).Contains(";"))
                {
                    // Add if more than 0 chars
                    if (size >= 0)
                    {
                        // Because the loop starts at x = 1 with size 0, size equals the
                        // separator's index at the first separator, and the first piece runs from
                        // the start of the phrase.
                        words[wordCount] = phrase.Substring(index, size);
                        words[wordCount] = words[wordCount].Trim();
                        // Increase wordCount
                        wordCount = wordCount + 1;
                    }

                    // Done?
                    if (wordCount == CountServerStrings(phrase))
                    {
                        return words;
                    }
                    // Reset
                    index = x + 1;
                    size = -1;
                }
            }
            // Insert text
            words[wordCount] = phrase.Substring(index, size + 1).Trim();
            // Return words
            return words;
        }
    }
}
