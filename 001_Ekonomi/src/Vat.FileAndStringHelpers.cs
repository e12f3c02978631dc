/*
 * Helper routines for the Vat form: checking the leading string of binary files, saving a
 * two-value settings record, cleaning file names and creating directories with prompts in the
 * selected language, computing Luhn check digits and building OCR reference strings, sorting
 * ListView and ComboBox contents, matching text against %-wildcard patterns, and counting or
 * splitting delimited strings. The methods read form state such as mainDirectory, strDecimal,
 * selectedLanguage and the ocr settings instead of taking them as arguments. CreateOCR ends its
 * string with a digit from GetLuhn, and CheckLuhn accepts the result. Both sort routines order
 * values through CompareStrings, and SortListView copies rows with CloneListViewItem. The
 * splitting methods size their result arrays with the matching counting methods.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;
using System.DirectoryServices;
using BarcodeLib;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.IO;
using Microsoft.Win32;
using Ekonomi;

namespace Ekonomi
{
    public partial class Vat : Form
    {
        /// <summary>
        /// Opens the file read-only and reads one length-prefixed string with BinaryReader,
        /// returning true only when that first string is exactly "Users". Any exception, such as a
        /// missing file or data that is not a string, gives false. If the FileStream constructor
        /// itself failed, fileStream is still null, and the inner try absorbs the
        /// NullReferenceException that Close then raises.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                if (binaryReader.ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                else
                {
                    fileStream.Close();
                }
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
            // Successfull test
            return true;
        }

        /// <summary>
        /// Same header check as LoadUsersTest, but only the first eight characters must read
        /// "Settings", so a longer first string that starts that way also passes. A first string
        /// shorter than eight characters makes Substring throw, and the catch turns that into
        /// false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                if (binaryReader.ReadString().Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }
                else
                {
                    fileStream.Close();
                }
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
            // Successfull test
            return true;
        }

        /// <summary>
        /// Returns true unconditionally without reading anything.
        /// </summary>
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes mainDirectory + "Ekonomi.bin" and truncates any existing file (FileMode.Create).
        /// The record is two length-prefixed strings in a fixed order: useAdvancedFileSettings,
        /// then fileNameFileSettings. A reader must take them in that order. The stream is created
        /// outside the try, so a failure to open the file propagates to the caller instead of
        /// returning false.
        /// </summary>
        private bool SaveFileSettings()
        {
            // Open the file
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);

            try
            {
                bool emptyVar;

                // Write values
                emptyVar = useAdvancedFileSettings;
                // The bool is stored in its text form "True" or "False" rather than as a
                // BinaryWriter bool byte, so it has to be read back with ReadString and parsed.
                binaryWriter.Write(emptyVar.ToString());

                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            // Close the file, done writing
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for a null or empty name, and the name unchanged when no extension is given.
        /// With removeOtherExtensions the name is cut at its first period before the new extension
        /// is added. For example, ("report.old.txt", ".pdf", true) gives "report.pdf", while false
        /// gives "report.old.txt.pdf".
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

            // Remove period characters and replace them with nothing
            extension = extension.Replace(".", "");

            // If other extensions should be removed, do that
            if (removeOtherExtensions == true)
            {
                // Remove everything after the first period character
                for (int i = 0; i < fileName.Length; i++)
                {
                    // The scan covers the whole string, so it stops at the first period anywhere
                    // in it, including one inside a folder name when a path is passed.
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
                }
            }
            
            // The single dot is added here, and every period was stripped from the extension
            // beforehand, so an extension of "tar.gz" ends up as ".targz".
            return fileName + "." + extension;
        }

        /// <summary>
        /// Validates a number that already ends with its check digit. Dashes and spaces are
        /// removed, and the digits are weighted 1, 2, 1, 2 from the rightmost one. A product over 9
        /// has 9 subtracted, which equals the sum of its two digits, and the number is valid when
        /// the total ends in 0. Example: "79927398713" sums to 70, so it returns true. Any other
        /// character makes Convert.ToInt16 throw, giving false. An empty string sums to 0 and gives
        /// true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            short intCheckLuhn;
            short intCheckDigit = 0;
            short intI;
            short intPowerResult = 0;

            intCheckLuhn = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // intI is 1-based, so Substring(intI - 1, 1) reads from the last character back to the
            // first.
            for (intI = (short)strValue.Length; intI >= 1; intI--)
            {
                // Multiplicate powers if alternate digits
                try
                {
                    intPowerResult = (short)(Convert.ToInt16(strValue.Substring(intI - 1, 1)) * intCheckLuhn);
                }
                catch (Exception)
                {
                    return false;
                }
                if (intPowerResult > 9)
                {
                    intCheckDigit = (short)(intCheckDigit + intPowerResult - 9);
                }
                else
                {
                    intCheckDigit = (short)(intPowerResult + intCheckDigit);
                }

                // Set the check value 1 or 2
                intCheckLuhn = (short)(intCheckLuhn + 1);
                // The weight alternates 1, 2, 1 by counting up to 3 and wrapping back to 1.
                if (intCheckLuhn == 3)
                {
                    intCheckLuhn = 1;
                }
            }

            // Check the checkvalue
            return (Convert.ToString(intCheckDigit).EndsWith("0"));
        }

        /// <summary>
        /// Computes the check digit to append to strValue. Weighting starts at 2 for the rightmost
        /// payload digit, because the appended digit will take weight 1 when CheckLuhn runs.
        /// Example: "7992739871" sums to 67, so the result is 10 - 7 = "3", and
        /// CheckLuhn("79927398713") then returns true. Returns "E" if any character other than a
        /// dash or space is not a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short intCheckLuhn;
            short intCheckDigit = 0;
            short intPowerResult = 0;
            string strChecked;
            string strChecksum;
            short intResult;
            short intI;

            intCheckLuhn = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (intI = (short)strValue.Length; intI >= 1; intI--)
            {
                // Multiplicate powers if alternate digits
                try
                {
                    intPowerResult = (short)(Convert.ToInt16(strValue.Substring(intI - 1, 1)) * intCheckLuhn);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (intPowerResult > 9)
                {
                    intCheckDigit = (short)(intCheckDigit + intPowerResult - 9);
                }
                else
                {
                    intCheckDigit = (short)(intPowerResult + intCheckDigit);
                }

                // Set the check value 1 or 2
                intCheckLuhn = (short)(intCheckLuhn + 1);
                if (intCheckLuhn == 3)
                {
                    intCheckLuhn = 1;
                }
            }

            // Check the checkvalue
            strChecked = Convert.ToString(intCheckDigit);
            // The last character of the decimal sum is the sum modulo 10. The sum is never
            // negative, so no minus sign can be picked up.
            strChecksum = strChecked.Substring(strChecked.Length - 1, 1);
            intResult = (short)(10 - Convert.ToInt16(strChecksum));
            // A sum already ending in 0 would give 10, which is folded to the single digit 0.
            if (intResult == 10)
            {
                intResult = 0;
            }
            return Convert.ToString(intResult);
        }

        /// <summary>
        /// Sorts the rows of listView by the text in column indexColumn using an insertion scheme.
        /// Each source row in turn goes into itemArray, a set of placeholder rows, at the first
        /// slot whose row it precedes, shifting later slots down. Otherwise it goes into the first
        /// still-empty slot. Equal keys never compare below zero, so they keep their original
        /// relative order. Ascending 3, 1, 2 fills the slots as [3], then [1, 3], then [1, 2, 3].
        /// The control is then cleared and refilled from itemArray, and the work grows with the
        /// square of the row count.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i;
            int intRowCount = listView.Items.Count;                 // Get the number of rows
            int intColumnCount;
            ListViewItem[] itemArray;

            if (intRowCount < 1)
            {
                return;
            }

            // The column count comes from the first row, and every placeholder gets its own Text
            // plus that many added subitems.
            intColumnCount = (short)listView.Items[0].SubItems.Count;

            bool convertOK = true;                          // Try to convert to double
            bool convertOKdate = true;                      // Try to convert to date
            // With the control's own Sorting off, it does not reorder the rows when they are added
            // back at the end.
            listView.Sorting = SortOrder.None;              // None means that you can alter the values "manually"
            this.Cursor = Cursors.WaitCursor;

            // Fill the array "manually"
            string strCompare = "%&";
            // "%&" marks a placeholder slot that has not been filled yet. A slot counts as empty
            // while its text in the sort column still equals this marker.
            itemArray = new ListViewItem[intRowCount];
            for (int j = 0; j < intRowCount; j++)
            {
                itemArray[j] = new ListViewItem();
                itemArray[j].Text = strCompare;
                for (int h = 0; h < intColumnCount; h++)
                {
                    itemArray[j].SubItems.Add(strCompare);
                }
            }

            // Sort the columns
            int intConvertError = 0;
            // Number and date detection sample the sort column once per source row, on the first
            // inner pass. After the third value that fails to convert, that mode is switched off
            // for the rest of the sort, and CompareStrings falls back to the next kind of
            // comparison.
            int intConvertErrorDate = 0;
            for (int intOuter = 0; intOuter < intRowCount; intOuter++)
            {
                for (int intInner = 0; intInner < intRowCount; intInner++)
                {
                    string strToCheck;
                    string strChecked;
                    // Descending order comes from swapping the two operands, so "source row
                    // precedes slot" becomes "slot precedes source row".
                    if (ascending == true)
                    {
                        strToCheck = listView.Items[intOuter].SubItems[indexColumn].Text;
                        strChecked = itemArray[intInner].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        strChecked = listView.Items[intOuter].SubItems[indexColumn].Text;
                        strToCheck = itemArray[intInner].SubItems[indexColumn].Text;
                    }
                    // The slot's raw text is kept separately because strChecked may be
                    // decimal-normalised, or may hold the source row's value in descending order.
                    string strCheckedValue = itemArray[intInner].SubItems[indexColumn].Text;
                    if (convertOK == true)
                    {
                        try
                        {
                            // While numbers are still assumed, both values are rewritten to use
                            // the strDecimal separator. With strDecimal ",", a value "1.5" is
                            // compared as "1,5". Once convertOK is false this rewriting stops and
                            // raw text is compared.
                            if (strDecimal == ".")
                            {
                                strToCheck = strToCheck.Replace(",", ".");
                                strChecked = strChecked.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                strToCheck = strToCheck.Replace(".", ",");
                                strChecked = strChecked.Replace(".", ",");
                            }
                            // "ascending ? strToCheck : strChecked" is the source row's value in
                            // both orders, so only real cell text is tested, never a placeholder.
                            if (intInner == 0)
                                Convert.ToDouble(ascending ? strToCheck : strChecked); // Try to convert to double
                        }
                        catch (Exception)
                        {
                            intConvertError += 1;
                            if (intConvertError > 2)
                            {
                                convertOK = false;
                            }
                        }
                    }
                    if (convertOKdate == true && intInner == 0)
                    {
                        try
                        {
                            DateTime dateTimeSample = Convert.ToDateTime(ascending ? strToCheck : strChecked);   // Try to convert to date
                        }
                        catch (Exception)
                        {
                            intConvertErrorDate += 1;
                            if (intConvertErrorDate > 2)
                            {
                                convertOKdate = false;
                            }
                        }
                    }

                    // If the source row sorts before an occupied slot, later slots shift down one
                    // place and the row is copied into this slot. A placeholder slot is filled
                    // only by the else branch.
                    if ((CompareStrings(strToCheck, strChecked, convertOK, convertOKdate)) < 0 && strCheckedValue != strCompare)
                    {
                        // Shift all entries one step down
                        for (int intShift = intRowCount - 1; intShift > intInner; intShift--)
                        {
                            // The last slot is always still a placeholder when a shift happens,
                            // because fewer rows than slots have been placed so far, so nothing is
                            // lost by overwriting it.
                            CloneListViewItem(itemArray[intShift], itemArray[intShift - 1]);
                        }
                        CloneListViewItem(itemArray[intInner], listView.Items[intOuter]);

                        intInner = intRowCount + 1;     // " + 1" to escape any (remote) possibility to equal and = intRowCount
                    }
                    else
                    {
                        // Reaching a placeholder means the row follows every row placed so far, so
                        // it takes the first empty slot, which is the one right after them.
                        if (strCheckedValue == strCompare)
                        {
                            CloneListViewItem(itemArray[intInner], listView.Items[intOuter]);

                            intInner = intRowCount + 1;
                        }
                    }
                }
            }
            // Clear and repopulate the listView
            listView.Items.Clear();
            // The rows added back are the itemArray objects. The original ListViewItems are
            // dropped by Clear after their text has been copied.
            for (i = 0; i < intRowCount; i++)
            {
                listView.Items.Add(itemArray[i]);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies item2's text into item1, which must already hold its subitems. The loop covers
        /// item1's subitems 0 to Count-2, where index 0 is the item's own text again. A placeholder
        /// has one more subitem than a source row, so this range matches the source row's subitem
        /// count. Any exception, such as a source row with fewer subitems, ends the copy silently
        /// and leaves the rest of item1 unchanged.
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
            {
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 for numbers and dates, and the sign of String.Compare for text. If a
        /// number parse fails, dates are tried next when tryDate is set, then text. A failed
        /// conversion falls through to a culture-aware text comparison.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Checks if a string with numbers is greater than or less than another,
            // after trying to convert to double or date.

            if (tryDouble == true)
            {
                try
                {
                    double intString1 = Convert.ToDouble(string1);
                    double intString2 = Convert.ToDouble(string2);
                    if (intString1 < intString2)
                    {
                        return -1;
                    }
                    if (intString1 > intString2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                    // Continue...
                }
            }
            if (tryDate == true)
            {
                try
                {
                    // Convert.ToDateTime also parses with the current culture, so the same text
                    // can order differently under another culture setting.
                    DateTime dateTime1 = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);
                    if (dateTime1 < dateTime2)
                    {
                        return -1;
                    }
                    if (dateTime1 > dateTime2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                    // Continue...
                }
            }

            // String.Compare here is culture-sensitive and is only used for its sign. The sort
            // routines test just whether the result is below zero.
            return (short)(String.Compare(string1, string2));
        }

        /// <summary>
        /// This overload never tries dates; SortComboBox compares through it.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Matches the trimmed strCheck against patterns separated by ";" or "|", each trimmed, and
        /// returns true on the first pattern that matches. "%" alone matches anything, and a
        /// pattern without % must equal strCheck exactly. "%x%" needs x anywhere in strCheck, "x%"
        /// needs the prefix x, and "%x" needs the suffix x. Comparisons are ordinal and
        /// case-sensitive. A blank pattern list or blank strCheck returns false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
            {
                return false;
            }
            strCheck = strCheck.Trim();     // Remove possible spaces at start or end

            // Check the string passed, on delimiters of all delimited substrings in the array
            string[] strStringTable;

            short intArrayCount = 1;

            // Count the number of substrings
            int inti;
            // The last character is skipped, so a trailing delimiter adds no slot: "a;b;" gives
            // two patterns.
            for (inti = 0; inti <= strSubStrings.Length - 2; inti++)
            {
                if (strSubStrings.Substring(inti, 1) == ";" || strSubStrings.Substring(inti, 1) == "|")
                {
                    intArrayCount += 1;
                }
            }

            strStringTable = new string[intArrayCount];     // Create the array

            // Fill the array with substrings
            for (intArrayCount = 0; intArrayCount <= strStringTable.Length - 1; intArrayCount++)
            {
                strStringTable[intArrayCount] = "";     // Fill the array with nothings
            }

            short intStringTableCounter = 0;

            // Add one delimited string at the end, to get a "working" algorithm
            strSubStrings += ";;";
            // The appended ";;" ensures the final pattern is followed by a delimiter the loop
            // reaches, so it is cut out like the others. The break stops once every slot is
            // filled, before any empty trailing piece is stored.
            short intPosition = 0;
            for (inti = 0; inti <= strSubStrings.Length - 2; inti++)
            {
                if (strSubStrings.Substring(inti, 1) == ";" || strSubStrings.Substring(inti, 1) == "|")
                {
                    // Each piece runs from just after the previous delimiter up to this one. Two
                    // adjacent delimiters store an empty pattern, which the length test below
                    // skips.
                    strStringTable[intStringTableCounter] = strSubStrings.Substring(intPosition, inti - intPosition).Trim();     //Remove possible spaces in start and end
                    intPosition = (short)(inti + 1);
                    intStringTableCounter = (short)(intStringTableCounter + 1);
                    if (intStringTableCounter == strStringTable.Length)
                    {
                        break;
                    }
                }
            }

            // Check the contents of the array
            for (intArrayCount = 0; intArrayCount <= strStringTable.Length - 1; intArrayCount++)
            {
                if (strStringTable[intArrayCount] == "%")
                {
                    return true;
                }
                // A pattern is considered only if, with its % signs removed, it is non-empty and
                // no longer than strCheck. That excludes "%%" and over-long patterns. A pattern
                // whose % sits neither first nor last, such as "a%b", falls through every branch
                // below and matches nothing.
                if (strStringTable[intArrayCount].Replace("%", "").Length > 0 && strStringTable[intArrayCount].Replace("%", "").Length <= strCheck.Length)
                {
                    // No % -> check entire string

                    if (strStringTable[intArrayCount].Contains("%") == false)
                    {
                        if (strStringTable[intArrayCount] == strCheck)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // Two % -> search for contains substring
                        if (strStringTable[intArrayCount].Substring(strStringTable[intArrayCount].Length - 1, 1) == "%" &&
                            strStringTable[intArrayCount].Substring(0, 1) == "%")
                        {
                            // Both enclosing % signs are stripped before the Contains test, so
                            // "%ab%" searches for "ab".
                            strStringTable[intArrayCount] = strStringTable[intArrayCount].Substring(1, strStringTable[intArrayCount].Length - 2);

                            if (strCheck.Contains(strStringTable[intArrayCount]) || strCheck == strStringTable[intArrayCount])
                            {
                                return true;
                            }
                            else
                            {
                                // No match
                                continue;
                            }
                        }
                        else
                        {
                            // Search for left side substring
                            if (strStringTable[intArrayCount].Substring(strStringTable[intArrayCount].Length - 1, 1) == "%")
                            {
                                strStringTable[intArrayCount] = strStringTable[intArrayCount].Substring(0, strStringTable[intArrayCount].Length - 1);

                                if (strStringTable[intArrayCount].Length <= strCheck.Length)
                                {
                                    string strTemp = strStringTable[intArrayCount];
                                    // Prefix test: "INV%" matches "INV-17" because its first three
                                    // characters are "INV".
                                    if (strCheck.Substring(0, strTemp.Length) == strTemp)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                // Search for right side substring
                                if (strStringTable[intArrayCount].Substring(0, 1) == "%")
                                {
                                    strStringTable[intArrayCount] = strStringTable[intArrayCount].Substring(1, strStringTable[intArrayCount].Length - 1);
                                    if (strStringTable[intArrayCount].Length <= strCheck.Length)
                                    {
                                        string strTemp = strStringTable[intArrayCount];
                                        // Suffix test on the last characters of strCheck: "%-17"
                                        // matches "INV-17".
                                        if (strCheck.Substring(strCheck.Length - strStringTable[intArrayCount].Length, strTemp.Length) == strTemp)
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

        /// <summary>
        /// Returns "0" when ocrUse is false. Otherwise the customer, bill and organisation numbers
        /// are joined in the slots given by their Order settings (1, 2 and 3). A part with any
        /// other order value is left out, and parts sharing a slot appear in customer, bill,
        /// organisation order. The result is padded from fillOcrNumber and then with zeros up to
        /// minimumOcrNumber, and cut to maximumOcrNumber. Its last two characters are then replaced
        /// by a length digit and a Luhn digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == true)
            {
                // Create the OCR-string
                string strOCR = "";
                short intRow;

                if ((ocrCustomerNumberOrder == 1))
                {
                    strOCR = strOCR + customerNumber;
                }
                if ((ocrBillNumberOrder == 1))
                {
                    strOCR = strOCR + billNumber;
                }
                if ((ocrOrganisationNumberOrder == 1))
                {
                    strOCR = strOCR + organisationNumber;
                }
                if ((ocrCustomerNumberOrder == 2))
                {
                    strOCR = strOCR + customerNumber;
                }
                if ((ocrBillNumberOrder == 2))
                {
                    strOCR = strOCR + billNumber;
                }
                if ((ocrOrganisationNumberOrder == 2))
                {
                    strOCR = strOCR + organisationNumber;
                }
                if ((ocrCustomerNumberOrder == 3))
                {
                    strOCR = strOCR + customerNumber;
                }
                if ((ocrBillNumberOrder == 3))
                {
                    strOCR = strOCR + billNumber;
                }
                if ((ocrOrganisationNumberOrder == 3))
                {
                    strOCR = strOCR + organisationNumber;
                }

                // Make correct length (ocrMinimumLength)
                if (strOCR.Length < minimumOcrNumber)
                {
                    // The fill text can supply at most its own length; any remaining shortfall is
                    // covered by the zero padding that follows.
                    intRow = (short)(minimumOcrNumber - strOCR.Length);
                    if (intRow > fillOcrNumber.Length)
                    {
                        intRow = (short)((fillOcrNumber.Length));
                    }
                    strOCR = strOCR + fillOcrNumber.Substring(0, intRow);
                }

                // Make correct length
                if (strOCR.Length < minimumOcrNumber)
                {
                    // The zero string holds 40 characters, so this step can close a gap of at most
                    // 40.
                    string strX = "0000000000000000000000000000000000000000";
                    strOCR = strOCR + strX.Substring(0, minimumOcrNumber - strOCR.Length);
                }

                // Cut in desired length
                intRow = maximumOcrNumber;
                if (strOCR.Length > intRow)
                {
                    strOCR = strOCR.Substring(0, intRow);
                }

                // Replace check digit with length of string
                string strLen;
                // A one-digit length is used as is. Otherwise the second character is taken, which
                // is the last digit for lengths 10 to 99, so length 16 gives "6".
                strLen = Convert.ToString(strOCR.Length);
                if (strLen.Length > 1)
                {
                    strLen = strLen.Substring(1, 1);
                }
                // Dropping two characters and adding the length digit and the check digit keeps
                // the length unchanged, so the length digit describes the final string. Example:
                // "12345678" becomes "123456" + "8", and GetLuhn("1234568") returns "2", giving
                // "12345682". If a part holds a non-digit, GetLuhn returns "E" and that letter
                // ends the string.
                strOCR = strOCR.Substring(0, strOCR.Length - 2);    // Remove the last two digits
                strOCR = strOCR + strLen;

                // Add the Luhn check digit
                strOCR = strOCR + GetLuhn(strOCR);

                return strOCR;
            }
            return "0";
        }

        /// <summary>
        /// Apostrophes and asterisks are always removed. When fileName is true, separators, colons
        /// and ? " &lt; &gt; | go too, so "C:\a|b.txt" becomes "Cab.txt". With false, the drive and
        /// folders stay intact.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Don't care about invalid characters, when it's the path instead of just the filename (except drive :)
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
        /// Returns true at once for an existing directory. With createPath it asks Yes/No whether
        /// to create the directory, and returns true only if the user agrees and CreateDirectory
        /// succeeds. Without createPath it shows an invalid-path message and returns false. Texts
        /// follow selectedLanguage: "en", "no", "de" and "fi" each have their own text, and any
        /// other value gets the final fallback text.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            // Create the path, if it doesn't exist and parameter is passed
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            string message;
            if (createPath == true)
            {
                if (selectedLanguage == "en")
                {
                    message = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else
                {
                    if (selectedLanguage == "no")
                    {
                        message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    }
                    else
                    {
                        if (selectedLanguage == "de")
                        {
                            message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                        }
                        else
                        {
                            if (selectedLanguage == "fi")
                            {
                                message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                            }
                            else
                            {
                                message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                            }
                        }
                    }
                }
                // Answering No returns false without any further message.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    System.IO.Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    // The failure message uses the same language selection, and the exception
                    // itself is discarded.
                    if (selectedLanguage == "en")
                    {
                        message = "Could not create directory.";
                    }
                    else
                    {
                        if (selectedLanguage == "no")
                        {
                            message = "Kunne ikke opprette mappen.";
                        }
                        else
                        {
                            if (selectedLanguage == "de")
                            {
                                message = "Kunne ikke oprette mappe.";
                            }
                            else
                            {
                                if (selectedLanguage == "fi")
                                {
                                    message = "Hakemistoa ei voitu luoda.";
                                }
                                else
                                {
                                    message = "Kunde inte skapa katalogen.";
                                }
                            }
                        }
                    }
                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    message = "The path is invalid.";
                }
                else
                {
                    if (selectedLanguage == "no")
                    {
                        message = "Filbanen er ugyldig.";
                    }
                    else
                    {
                        if (selectedLanguage == "de")
                        {
                            message = "Filstien er ugyldig.";
                        }
                        else
                        {
                            if (selectedLanguage == "fi")
                            {
                                message = "Hakemistoa ei voitu luoda.";
                            }
                            else
                            {
                                message = "Sökvägen är ogiltig.";
                            }
                        }
                    }
                }
                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Dialog-free counterpart of ValidPath: returns true if the directory exists or was
        /// created, and false on any exception from CreateDirectory.
        /// </summary>
        private bool CreatePath(string path)
        {
            // Create the path, if it doesn't exist
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            try
            {
                System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same insertion scheme as SortListView, applied to item text held in comboBoxArray, with
        /// "%&amp;" marking empty slots and the operands swapped for descending order. Items are
        /// rebuilt from their ToString() text, so objects that were not strings come back as
        /// strings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i, j;
            short intRowCount = (short)comboBox.Items.Count;              // Get the number of rows

            if (intRowCount < 1)
            {
                return;
            }

            bool convertOK = true;                          // Try to convert to double
            bool convertOKdate = true;                      // Try to convert to date

            // Fill the array "manually"
            string strCompare = "%&";
            string[] comboBoxArray = new string[intRowCount];
            for (i = 0; i < intRowCount; i++)
            {
                comboBoxArray[i] = strCompare;
            }

            // Sort the items
            int intConvertError = 0;
            int intConvertErrorDate = 0;
            for (i = 0; i < intRowCount; i++)
            {
                for (j = 0; j < intRowCount; j++)
                {
                    string strToCheck;
                    string strChecked;
                    if (ascending == true)
                    {
                        strToCheck = comboBox.Items[i].ToString();
                        strChecked = comboBoxArray[j];
                    }
                    else
                    {
                        strChecked = comboBox.Items[i].ToString();
                        strToCheck = comboBoxArray[j];
                    }
                    string strCheckedValue = comboBoxArray[j];
                    if (convertOK == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                strToCheck = strToCheck.Replace(",", ".");
                                strChecked = strChecked.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                strToCheck = strToCheck.Replace(".", ",");
                                strChecked = strChecked.Replace(".", ",");
                            }
                            // As in the ListView version, only the first inner pass tests the
                            // source item for number conversion, and the third failure switches
                            // numeric comparison off.
                            if (j == 0)
                                Convert.ToDouble(ascending ? strToCheck : strChecked); // Try to convert to double
                        }
                        catch (Exception)
                        {
                            intConvertError += 1;
                            if (intConvertError > 2)
                            {
                                convertOK = false;
                            }
                        }
                    }
                    if (convertOKdate == true)
                    {
                        try
                        {
                            DateTime dateTimeSample = Convert.ToDateTime(strToCheck);   // Try to convert to date
                        }
                        catch (Exception)
                        {
                            intConvertErrorDate += 1;
                            if (intConvertErrorDate > 2)
                            {
                                convertOKdate = false;
                            }
                        }
                    }

                    if ((CompareStrings(strToCheck, strChecked, convertOK)) < 0 && strCheckedValue != strCompare)
                    {
                        // Shift all entries one step down
                        for (int intShift = intRowCount - 1; intShift > j; intShift--)
                        {
                            // Only strings are shifted. The last slot is still a placeholder
                            // whenever a shift happens, since fewer items than slots have been
                            // placed.
                            comboBoxArray[intShift] = comboBoxArray[intShift - 1];
                        }
                        comboBoxArray[j] = comboBox.Items[i].ToString();

                        j = intRowCount + 1;     // " + 1" to escape any (remote) possibility to equal and = intRowCount
                    }
                    else
                    {
                        if (strCheckedValue == strCompare)
                        {
                            comboBoxArray[j] = comboBox.Items[i].ToString();

                            j = intRowCount + 1;
                        }
                    }
                }
            }
            // Clear and repopulate the comboBox
            comboBox.Items.Clear();
            for (i = 0; i < intRowCount; i++)
            {
                comboBox.Items.Add(comboBoxArray[i]);
            }
        }

        /// <summary>
        /// Returns one more than the number of divider characters in the trimmed phrase.
        /// Consecutive dividers therefore count empty words, and an empty phrase gives 1. Only
        /// single characters are compared, so a divider longer than one character never matches and
        /// the result is 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short intCount = 0;
            string strTemp;
            int intLength = phrase.Length;

            for (int i = 0; i < intLength; i++)
            {
                strTemp = phrase.Substring(i, 1);

                if (strTemp == divider)
                {
                    intCount = (short)(intCount + 1);
                }
            }
            return intCount + 1;
        }

        /// <summary>
        /// Returns 0 for a blank phrase, otherwise the number of spaces plus 1. "a  b" counts 3
        /// because every space is counted, which is why GetWords(phrase) shrinks its array
        /// afterwards.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            short intCount = 0;
            string strTemp;
            int intLength = phrase.Length;

            for (int i = 0; i < intLength; i++)
            {
                strTemp = phrase.Substring(i, 1);

                if (strTemp == " ")
                {
                    intCount = (short)(intCount + 1);
                }
            }
            return intCount + 1;
        }

        /// <summary>
        /// Splits on divider into CountWords pieces. Every piece is trimmed. For
        /// example, "a; b;c" gives {"a", "b", "c"}.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short intCount = (short)(CountWords(phrase, divider));
            if (intCount == 0)
            {
                return new string[1] { "" };
            }
            // There is one slot per divider plus one. Consecutive dividers leave empty strings, so
            // "a;;b" gives {"a", "", "b"}, and a trailing divider adds a final "".
            string[] strPhrase = new string[intCount];
            string strTemp;
            for (int i = 0; i < strPhrase.Length; i++)
            {
                strPhrase[i] = "";
            }

            // intTempPosition is the length of the current piece. It is reset to -1 at a divider
            // and raised on every character, so at index i it equals i - intStartTemp, the number
            // of characters before the divider.
            short intTempPosition = -1;
            short intStartTemp = 0;
            short intArrayCounter = 0;

            for (int i = 0; i < phrase.Length; i++)
            {
                intTempPosition = (short)(intTempPosition + 1);
                strTemp = phrase.Substring(i, 1);
                if (strTemp.Contains(divider))
                {
                    if (intTempPosition >= 0)
                    {
                        strPhrase[intArrayCounter] = phrase.Substring(intStartTemp, intTempPosition);
                        strPhrase[intArrayCounter] = strPhrase[intArrayCounter].Trim();
                        intArrayCounter = (short)(intArrayCounter + 1);
                    }
                    if (intArrayCounter == CountWords(phrase, divider))
                    {
                        return strPhrase;
                    }
                    intStartTemp = (short)(i + 1);
                    intTempPosition = -1;
                }
            }
            if (phrase.Length > 0)
            {
                // The text after the last divider, possibly empty, fills the last slot. An empty
                // phrase leaves the single slot as "".
                strPhrase[intArrayCounter] = (phrase.Substring(intStartTemp, intTempPosition + 1).Trim());
            }
            return strPhrase;
        }

        /// <summary>
        /// Splits the trimmed phrase on spaces without trimming the pieces. Runs of spaces produce
        /// no empty words, and Array.Resize drops the spare slots that CountWords reserved for
        /// them. Example: "a  b" reserves 3 slots and returns {"a", "b"}. A blank phrase gives an
        /// empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            string[] strPhrase = new string[CountWords(phrase)];
            string strTemp;
            short intTempPosition = 0;
            short intStartTemp = 0;
            short intArrayCounter = 0;

            // The phrase is trimmed, so index 0 is never a space and the scan starts at 1, with
            // intTempPosition already counting that first character.
            for (int i = 1; i < phrase.Length; i++)
            {
                intTempPosition = (short)(intTempPosition + 1);
                strTemp = phrase.Substring(i, 1);
                if (strTemp.Contains(" "))
                {
                    // A length of 0 means this space directly follows another one, so nothing is
                    // stored and the start just moves past it.
                    if (intTempPosition != 0)
                    {
                        strPhrase[intArrayCounter] = phrase.Substring(intStartTemp, intTempPosition);
                        intArrayCounter = (short)(intArrayCounter + 1);
                    }
                    if (intArrayCounter == CountWords(phrase))
                    {
                        return strPhrase;
                    }
                    intStartTemp = (short)(i + 1);
                    intTempPosition = -1;
                }
            }
            // The final word runs from intStartTemp to the end. A one-word phrase such as "x"
            // skips the loop and is stored here whole.
            strPhrase[intArrayCounter] = (phrase.Substring(intStartTemp, intTempPosition + 1));
            Array.Resize(ref strPhrase, intArrayCounter + 1);
            return strPhrase;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            // Converts a numeric userAccess setting to Enum:ed version.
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
            // This will be "unreachable" code (in theory)...
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }

        /// <summary>
        /// Returns the number of semicolons in the trimmed phrase plus 1, so an empty string counts
        /// 1 and "a;;b" counts 3.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            
            // Counts the number of items seperated by semi colon, when used to store mulitple server addresses
            short intCount = 0;
            string tempValue;
            int intLength = phrase.Length;

            for (int i = 0; i < intLength; i++)
            {
                tempValue = phrase.Substring(i, 1);

                if (tempValue == ";")
                {
                    intCount += 1;
                }
            }
            return intCount + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase on ";" and trims each entry: "srv1; srv2" gives {"srv1",
        /// "srv2"}, and "a;;b" gives {"a", "", "b"}. A blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Creates an array of strings seperated by semi-colon
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] returnArray = new string[CountServerStrings(phrase)];
            string tempValue;
            short intTempPosition = 0;
            short intStartTemp = 0;
            short intArrayCounter = 0;

            for (int i = 1; i < phrase.Length; i++)
            {
                intTempPosition += 1;
                tempValue = phrase.Substring(i, 1);
                if (tempValue.Contains(";"))
                {
                    if (intTempPosition >= 0)
                    {
                        // intTempPosition equals i - intStartTemp here, the length of the entry
                        // before this semicolon.
                        returnArray[intArrayCounter] = (phrase.Substring(intStartTemp, intTempPosition));
                        returnArray[intArrayCounter] = returnArray[intArrayCounter].Trim();
                        intArrayCounter += 1;
                    }
                    if (intArrayCounter == CountServerStrings(phrase))
                    {
                        return returnArray;
                    }
                    intStartTemp = (short)(i + 1);
                    intTempPosition = -1;
                }
            }
            // The text after the last semicolon fills the next slot, trimmed like the others.
            returnArray[intArrayCounter] = (phrase.Substring(intStartTemp, intTempPosition + 1).Trim());
            return returnArray;
        }
    }
}
