/*
 * Holds helper members of the Accounts form: binary header checks and a small settings writer,
 * file-name and path handling, Luhn check digits and OCR reference building, wildcard pattern
 * matching, in-place sorting of ListView and ComboBox contents, and splitting text into words or
 * server setting entries. The members are mostly independent. Both sorters use the same insertion
 * scheme and compare through CompareStrings, and SortListView copies rows through
 * CloneListViewItem. CreateOCR ends by calling GetLuhn, and each splitter sizes its array with the
 * matching CountWords or CountServerStrings. Several members read form state such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr settings fields. Errors mostly come back as false,
 * "E" or empty results rather than exceptions, while ValidPath and ConvertToUserAccess also show
 * message boxes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Management.Instrumentation;

namespace Ekonomi
{
    public partial class Accounts : Form
    {

        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string, read by
        /// BinaryReader, is exactly "Users". A missing file, an unreadable stream or any other
        /// header gives false, and nothing after the header is read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {

            // Declared outside the try so the catch can close it; it is still null when the
            // FileStream constructor itself throws.
            FileStream fileStream = null;

            try
            {

                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader sr = new BinaryReader(fileStream);

                // ReadString expects the length prefix that BinaryWriter.Write(string) produces; a
                // file too short for it throws EndOfStreamException, which the catch turns into
                // false.
                string userString = sr.ReadString();

                if (userString != "Users")
                {
                    fileStream.Close();
                    return false;
                }

                fileStream.Close();

            }
            catch (Exception)
            {

                // Closing a null stream throws NullReferenceException, which this inner catch
                // swallows so the method still returns false.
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
        /// Same check as LoadUsersTest, except that only the first eight characters of the header
        /// must be "Settings", so a header with more text after that word also passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            
            FileStream fileStream = null;

            try
            {

                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader sr = new BinaryReader(fileStream);

                // A header shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch turns into false.
                string userString = sr.ReadString().Substring(0, 8);

                if (userString != "Settings")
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
        /// Writes the settings as two length-prefixed strings, the text of useAdvancedFileSettings
        /// first and then fileNameFileSettings, replacing any existing file; a reader must take
        /// them back in the same order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {

            // The path is built by plain concatenation, so mainDirectory must already end with a
            // separator. The stream is opened outside the try, so a missing directory or denied
            // access is thrown to the caller instead of being returned as false.
            FileStream fileStreamWrite = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter frw = new BinaryWriter(fileStreamWrite);

            try
            {
                frw.Write((useAdvancedFileSettings).ToString());
                frw.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            fileStreamWrite.Close();
            return true;
        }


        /// <summary>
        /// Returns fileName with a dot and the extension appended. Null or empty fileName gives "",
        /// and a null or empty extension returns fileName unchanged. With removeOtherExtensions
        /// set, everything from the first dot is cut first, so "a.b.c" with "bin" gives "a.bin";
        /// without it, "a.txt" becomes "a.txt.bin".
        /// </summary>
        string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)]bool removeOtherExtensions)
        {
            bool necessary = true;

            if (string.IsNullOrEmpty(fileName)) { return ""; }
            if (string.IsNullOrEmpty(extension)) { return fileName; }

            // Every dot is stripped, so ".txt" and "txt" give the same result.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == necessary)
            {
                // The scan covers the whole string, so a dot inside a directory name is also a cut
                // point: "C:\x.y\file" becomes "C:\x.bin".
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
        /// Checks a Luhn number for validity.
        /// </summary>
        /// <param name="strValue">The string to check for validity.</param>
        /// <returns>Return true if the Luhn string has a valid checksum, flase otherwise.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckLuhn(string strValue)
        {
            bool validLuhn = true;

            // strValue must not be null, because its Length is read before anything else.
            int strLength = strValue.Length;
            short intGroupOf2 = 1;
            short intSum = 0;
            short intTemp = 0;


            // Remove dashes and spaces
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;


            // Walks from the rightmost digit, including the check digit, with weights 1, 2, 1, 2
            // and so on. A doubled value above 9 has 9 taken off, which equals adding its two
            // digits. Example "18": 8×1 = 8 and 1×2 = 2, so the sum is 10 and the number is valid.
            for (int i = strLength; i > 0; i--)
            {
                try
                {
                    // Any character other than a digit, once dashes and spaces are gone, makes
                    // Convert.ToInt16 throw, and the number is reported invalid.
                    intTemp =
                        (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intGroupOf2);
                }
                catch (Exception)
                {
                    return false;
                }

                if (intTemp > 9)
                {
                    intSum = (short)(intSum + intTemp - 9);
                }
                else
                {
                    intSum = (short)(intTemp + intSum);
                }


                intGroupOf2 = (short)(intGroupOf2 + 1);

                if (intGroupOf2 == 3)
                {
                    intGroupOf2 = 1;
                }
            }


            // Valid means the sum is a multiple of ten, which shows as a last digit of 0. An empty
            // or all-dash string leaves the sum at 0 and counts as valid.
            return Convert.ToString(intSum).EndsWith("0") == validLuhn;

        }


        /// <summary>
        /// Gets the Luhn control code for a number.
        /// </summary>
        /// <param name="strValue">The numer to check.</param>
        /// <returns>Return the Luhn control code of a number.</returns>
        string GetLuhn(string strValue)
        {
            int i;
            int strLength = strValue.Length;
            // Weights start at 2 on the rightmost digit because the check digit will be appended
            // to its right, which shifts every position by one compared with CheckLuhn. Example
            // "1": 1×2 = 2, so the sum is 2, its last digit is 2, and 10 − 2 = 8; "18" then passes
            // CheckLuhn.
            short intGroupOf2 = 2;
            short intSum = 0;
            short intTemp = 0;
            string luhnString;


            // Remove dashes and spaces.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;


            for (i = strLength; i > 0; i--)
            {
                try
                {
                    intTemp =
                        (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intGroupOf2);
                }
                catch (Exception)
                {
                    // "E" is returned in place of a digit when any character is not a digit.
                    return "E";
                }

                if (intTemp > 9)
                {
                    intSum = (short)(intSum + intTemp - 9);
                }
                else
                {
                    intSum = (short)(intTemp + intSum);
                }


                intGroupOf2 = (short)(intGroupOf2 + 1);

                if (intGroupOf2 == 3)
                {
                    intGroupOf2 = 1;
                }

            }


            string strConvert = Convert.ToString(intSum);

            // Only the last decimal digit of the sum is used, which is the sum modulo 10.
            luhnString = strConvert.Substring(strConvert.Length - 1, 1);

            intSum = (short)(10 - Convert.ToInt16(luhnString));

            // A sum that already ends in 0 would give 10 here, and that becomes check digit 0.
            if (intSum == 10)
            {
                intSum = 0;
            }


            return Convert.ToString(intSum);
        }


        /// <summary>
        /// Simple sorting method. Inefficient, but it works. Used for smaller lists.
        /// </summary>
        void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)]bool ascending)
        {
            // Sorts the rows by the text in column indexColumn through an array of placeholder
            // rows. Each row k is compared with the filled slots in turn and goes in front of the
            // first slot it should precede, or into the first empty slot, so filled slots always
            // form a prefix of the array. Work grows with the square of the row count.
            bool yes = true;
            int i = listView.Items.Count;


            // An empty list is left untouched.
            if (i >= 1)
            {
                // The copies are sized from the first row, so every row is expected to have at
                // least that many sub-items for indexColumn and the cloning to stay in range.
                short numberOfColumns = (short)listView.Items[0].SubItems.Count;
                bool isNumeric = true;    // If all fields can be a numeric
                bool isDate = true;    // If all fields can be a date
                int errCountNumeric = 0;
                int errCountDate = 0;
                int j, index;
                string string1;
                string temp = "%&";    // Something that is so unlikely that it is never used in a listview item.
                string string2;

                ListViewItem[] listViewItemArray;


                // Turning off the control's own sorting keeps it from reordering rows while the
                // sorted copies are added back.
                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;


                // Create a COPY of the values as listViewItemArray.
                listViewItemArray = new ListViewItem[i];
                // Every copy starts with the temp marker in all its fields, which marks the slot
                // as empty. Each copy gets numberOfColumns added sub-items beyond its text entry.
                // CloneListViewItem copies one fewer than the target's sub-item count, so this
                // leaves room for every column.
                for (int b = 0; b < i; b++)
                {
                    listViewItemArray[b] = new ListViewItem();
                    listViewItemArray[b].Text = temp;
                    for (uint l = (uint)numberOfColumns; l > 0; l--)
                    {
                        listViewItemArray[b].SubItems.Add(temp);
                    }
                }


                // Sort the values
                for (int k = 0; k < i; k++)
                {

                    for (j = 0; j < i; j++)
                    {
                        // In ascending order string1 is the incoming row and string2 the slot.
                        // Descending swaps them, so the same "less than" test puts a larger row in
                        // front.
                        if (ascending == yes)
                        {
                            string1 = listView.Items[k].SubItems[indexColumn].Text;
                            string2 = listViewItemArray[j].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            string2 = listView.Items[k].SubItems[indexColumn].Text;
                            string1 = listViewItemArray[j].SubItems[indexColumn].Text;
                        }


                        // The slot's raw text is kept before decimal rewriting, and that raw text
                        // is what is tested against the temp marker.
                        string listViewItem1 = listViewItemArray[j].SubItems[indexColumn].Text;


                        if (isNumeric == true)
                        {
                            // Each row's own value is tested once. After more than two failed parses, numeric
                            // or date comparison is switched off for the rest of the sort; up to
                            // two failures still allow numeric comparison.
                            try
                            {

                                // Both operands are rewritten to the separator in strDecimal
                                // before numeric parsing. For example, with strDecimal "," the
                                // text "1.5" becomes "1,5".
                                if (this.strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }

                                if (this.strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }

                                // The parse test runs only against the first slot, so each
                                // incoming row's own value is tested once per row.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);

                            }
                            catch (Exception)
                            {
                                errCountNumeric = errCountNumeric + 1;

                                isNumeric = (errCountNumeric <= 2) ? isNumeric : false;
                            }
                        }


                        // Dates are detected the same way: once per row, and switched off at the
                        // third failed parse.
                        if (isDate == true && j == 0)
                        {
                            try
                            {
                                DateTime address = Convert.ToDateTime(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                errCountDate = errCountDate + 1;

                                isDate = (errCountDate <= 2) ? isDate : false;
                            }
                        }


                        // The mode can switch off partway through, so rows placed earlier keep the
                        // positions they got under numeric or date comparison.
                        if (CompareStrings(string1, string2, isNumeric, isDate) < 0 && listViewItem1 != temp)
                        {
                            // Insert the item
                            for (index = i - 1; index > j; index--)
                            {
                                // Shifts the filled prefix one slot toward the end, starting from
                                // slot j. The last slot is still a placeholder at this point, so
                                // no row is lost.
                                CloneListViewItem(listViewItemArray[index], listViewItemArray[index - 1]);
                            }

                            CloneListViewItem(listViewItemArray[j], listView.Items[k]);
                            // Setting j past the end stops the inner loop once the row is placed.
                            j = i + 1;    // Hopp ut av for-loopen

                        }
                        else if (listViewItem1 == temp)
                        {
                            // Reaching the first empty slot means the row goes after every row
                            // placed so far.
                            CloneListViewItem(listViewItemArray[j], listView.Items[k]);
                            j = i + 1;    // Hopp ut av for-loopen
                        }
                    }
                }

                // Clear the items
                listView.Items.Clear();


                // Copy the new sorted list to the listview
                for (int k = 0; k < i; k++)
                {
                    // The list is rebuilt from the copies, which carry only item and sub-item
                    // text, so other properties of the items that were in the list are not kept.
                    listView.Items.Add(listViewItemArray[k]);
                }

                this.Cursor = Cursors.Default;
            }

        }


        /// <summary>
        /// Copies item2's text and its sub-item texts into item1, stopping one short of item1's
        /// sub-item count. Any exception, such as item2 having fewer sub-items, is swallowed and
        /// leaves the rest of item1 unchanged.
        /// </summary>
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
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
        /// Returns a negative, zero or positive value as string1 is below, equal to or above
        /// string2. It tries numbers when tryDouble is set, then dates when tryDate is set, then a
        /// culture-sensitive string.Compare. Example "10" against "9": as numbers the result is 1,
        /// as text it is negative because "1" sorts before "9".
        /// </summary>
        short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)]bool tryDouble, [MarshalAs(UnmanagedType.U1)]bool tryDate)
        {

            bool yes = true;

            // Try to compare the strings as numericals.
            if (tryDouble == yes)
            {

                // Both strings must parse; if either fails, the pair falls through to the next
                // mode.
                try
                {
                    double d1 = Convert.ToDouble(string1);
                    double d2 = Convert.ToDouble(string2);

                    if (d1 < d2)
                    {
                        return -1;
                    }
                    else if (d1 > d2)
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
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }

            }


            // Try to compare the strings as date.
            if (tryDate == yes)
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


            // Number and date comparisons give exactly -1, 0 or 1, but string.Compare can return
            // other values, so callers must test only the sign.
            return (short)string.Compare(string1, string2);

        }


        /// <summary>
        /// Same comparison without the date step.
        /// </summary>
        short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)]bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }


        /// <summary>
        /// Method to check a string against the instructions in the sub string. Sub strings are separated by ';' or '|'. Example "xx;xx%;%xx;%xx%".
        /// </summary>
        /// <param name="strCheck">The string to check.</param>
        /// <param name="strSubStrings">The string with the instructions.</param>
        /// <returns>True if the string matches, false otherwise.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            
            // Matching is case-sensitive. "%" alone matches anything, a plain pattern must equal
            // the trimmed string, "%x%" means contains, "x%" means starts with and "%x" means ends
            // with. For example, "invoice" matches "inv%", "%ice" and "%voi%". A blank string or
            // blank pattern list gives false, and a null one throws from Trim.
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {

                strCheck = strCheck.Trim();
                string[] strArray;
                int i;

                // Count the number of delimiters (;) in the string to create the string-array.
                int intNoOfDelimiters = 1;

                // The count stops before the last character, so a trailing delimiter adds no slot:
                // "ab%;%cd" and "ab%;%cd;" both give two slots.
                for (int k = 0; k < strSubStrings.Length - 1; k++)
                {
                    if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
                    {
                        intNoOfDelimiters = intNoOfDelimiters + 1;
                    }
                }


                strArray = new string[intNoOfDelimiters];

                for (int k = 0; k < strArray.Length; k++)
                {
                    strArray[k] = "";
                }



                // Copy the substrings from the string into the string-array.
                short p01 = 0;
                short p02 = 0;

                // The added ";" ensures that the last substring is added if marked with delimiter.
                strSubStrings = strSubStrings + ";;";

                // The loop stops before the final added ";", so the first added one closes the
                // last pattern. For example, "ab%;%cd;;" yields "ab%" and then "%cd".
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        strArray[p01] = strSubStrings.Substring(p02, i - p02).Trim();
                        p02 = (short)(i + 1);
                        p01 = (short)(p01 + 1);


                        // Once every slot is filled, any remaining delimiters, such as the added
                        // ";" after a trailing one, are not stored.
                        if (p01 == strArray.Length)
                        {
                            break;    // To avoid the '-1 index is out of bounds' message
                        }
                    }
                }



                // Check the sub strings with the instructions.
                for (i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i] == "%") { return true; }

                    // Skips patterns that are empty once "%" is removed, such as "%%", and
                    // patterns whose text without "%" is longer than the string.
                    if (strArray[i].Replace("%", "").Length > 0 && strArray[i].Replace("%", "").Length <= strCheck.Length)
                    {

                        if (strArray[i].Contains("%") == false && strArray[i] == strCheck) { return true; }


                        // A pattern with "%" only in the middle, such as "a%b", fits none of these
                        // branches and never matches.
                        if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%" &&
                            strArray[i].Substring(0, 1) == "%")
                        {
                            // Both "%" signs are stripped and the rest is searched anywhere in the
                            // string.
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 2);
                            if (strCheck.Contains(strArray[i]) == true || strCheck == strArray[i]) { return true; }
                        }
                        else if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%")
                        {
                            // The trailing "%" is stripped and the rest must be a prefix of the
                            // string.
                            strArray[i] = strArray[i].Substring(0, strArray[i].Length - 1);
                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string compareString = strArray[i];
                                if (strCheck.Substring(0, compareString.Length) == compareString) { return true; }
                            }
                        }
                        else if (strArray[i].Substring(0, 1) == "%")
                        {
                            // The leading "%" is stripped and the rest must be a suffix of the
                            // string.
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 1);
                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string compareString = strArray[i];
                                if (strCheck.Substring(strCheck.Length - strArray[i].Length, compareString.Length) == compareString) { return true; }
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
        /// Create a new OCR according to the defined order in the settings.
        /// </summary>
        /// <param name="customerNumber">The number of the customer.</param>
        /// <param name="billNumber">The bill number.</param>
        /// <param name="organisationNumber">Your organisation number.</param>
        string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {

            // With OCR turned off, the reference is "0".
            if (this.ocrUse == false) { return "0"; }



            // First compile the numbers in any order.
            string ocr = "";


            // 1 Order
            if (ocrCustomerNumberOrder == 1)
            {
                // Parts are placed by their order fields 1 to 3. Parts sharing an order number
                // follow in the order customer, bill, organisation, and a part with any other
                // order number is left out.
                ocr = ocr + customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                ocr = ocr + billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                ocr = ocr + organisationNumber;
            }


            // 2 Order
            if (ocrCustomerNumberOrder == 2)
            {
                ocr = ocr + customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                ocr = ocr + billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                ocr = ocr + organisationNumber;
            }


            // Third Order
            if (ocrCustomerNumberOrder == 3)
            {
                ocr = ocr + customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                ocr = ocr + billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                ocr = ocr + organisationNumber;
            }



            // Check and add fillings
            if (ocr.Length < this.minimumOcrNumber)
            {
                // Pads from fillOcrNumber first and then with zeros. For example, with
                // minimumOcrNumber 10, "12345" and fill "99", the result is "1234599" and then
                // "1234599000".
                short index = (short)(this.minimumOcrNumber - ocr.Length);

                if (index > this.fillOcrNumber.Length)
                {
                    index = (short)(this.fillOcrNumber.Length);
                }

                ocr = ocr + this.fillOcrNumber.Substring(0, index);
            }


            if (ocr.Length < this.minimumOcrNumber)
            {
                // Zeros can cover at most 40 missing characters; a larger gap makes Substring
                // throw.
                string strOfZeroes = "0000000000000000000000000000000000000000";
                ocr = ocr + strOfZeroes.Substring(0, this.minimumOcrNumber - ocr.Length);
            }


            // Anything beyond maximumOcrNumber is cut off.
            short max = this.maximumOcrNumber;

            if (ocr.Length > max)
            {
                ocr = ocr.Substring(0, max);
            }


            // Create prefix
            string prefix = Convert.ToString(ocr.Length);

            // For lengths 10 to 99 this keeps the units digit, and a one-digit length is used as
            // it is.
            if (prefix.Length > 1)
            {
                prefix = prefix.Substring(1, 1);
            }


            // Add prefix
            ocr = ocr.Substring(0, ocr.Length - 2);

            // The last two characters give way to the length digit here and the Luhn digit next,
            // so the result keeps its padded length. At least two characters are needed, or
            // Substring throws. Example: "1234567890" becomes "123456780", GetLuhn gives 6, and
            // the result is "1234567806".
            ocr = ocr + prefix;
            
            // A non-digit anywhere in the reference makes GetLuhn return "E", so the result then
            // ends in "E".
            return ocr + GetLuhn(ocr);

        }


        /// <summary>
        /// Remove invalid character from a path.
        /// </summary>
        /// <param name="path">The path to check, i.e a full path with drive, path and file name.</param>
        /// <returns>The path without invalid character.</returns>
        string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {

            // Apostrophes and asterisks are always removed. With fileName set, separators and the
            // other listed characters go too, so the whole string becomes one name: "a:b/c?.txt"
            // becomes "abc.txt". Without it, drive and directory separators are kept.
            bool yes = true;


            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == yes)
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


        [return: MarshalAs(UnmanagedType.U1)]
        bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)]bool createPath)
        {
            
            // An existing directory returns true at once. Otherwise createPath chooses between
            // asking the user and creating the directory, or reporting the path as invalid. Every
            // message is chosen by selectedLanguage, and any unlisted value falls to the last
            // branch.
            bool yes = true;


            if (Directory.Exists(path))
            {
                return true;
            }

            
            if (createPath == yes)
            {
                string query;

                if (this.selectedLanguage == "en")
                {
                    query = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (this.selectedLanguage == "no")
                {
                    query = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (this.selectedLanguage == "de")
                {
                    query = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    query = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    query = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }


                // Exit if the user do not want to create the folder.
                if (MessageBox.Show(this, query, GetMessageTitle(query), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }


                // Create the folder.
                try
                {
                    // CreateDirectory also creates missing parent directories. Any failure shows a
                    // message and returns false.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    string message;

                    if (this.selectedLanguage == "en")
                    {
                        message = "Could not create directory.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        message = "Kunne ikke opprette mappen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        message = "Kunne ikke oprette mappe.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        message = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        message = "Kunde inte skapa katalogen.";
                    }


                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return false;

                }
            }
            else
            {
                // Without createPath, a missing directory is reported as invalid and false is
                // returned.
                string message;

                if (this.selectedLanguage == "en")
                {
                    message = "The path is invalid.";
                }
                else if (this.selectedLanguage == "no")
                {
                    message = "Filbanen er ugyldig.";
                }
                else if (this.selectedLanguage == "de")
                {
                    message = "Filstien er ugyldig.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    message = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    message = "Sökvägen är ogiltig.";
                }


                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;

            }
            
        }


        /// <summary>
        /// Works like ValidPath but shows no message: true when the directory exists or can be
        /// created along with its parents, false on any exception.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CreatePath(string path)
        {

            // Exit if the folder allready exist.
            if (Directory.Exists(path))
            {
                return true;
            }


            // Create the folder.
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
        /// Simple sorting method. Inefficient, but it works. Used for comboboxes.
        /// </summary>
        void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)]bool ascending)
        {

            // Uses the same insertion scheme as SortListView, with string slots so shifting is
            // plain assignment. Items are rebuilt from their ToString text, so non-string items
            // come back as strings. Comparison goes through the three-argument CompareStrings,
            // which tries numbers and then text but never dates.
            bool yes = true;
            int j;
            short num = (short)comboBox.Items.Count;


            // An empty box is left untouched.
            if (num >= 1)
            {

                string string1;
                string[] array;
                int index;
                int b;
                string sub;
                int w;
                bool isNumeric = true;    // If all fields can be a numeric
                int errCountNumeric = 0;
                bool isDate = true;
                int errCountDate = 0;
                string temp = "%&";    // Something that is so unlikely that it is never used in a combobox item.
                string string2;


                // Create a COPY of the values as a array.
                array = new string[num];


                // The temp marker marks a slot as empty.
                for (w = 0; w < num; w++)
                {
                    array[w] = temp;
                }


                // Sort the values
                for (int k = 0; k < num; k++)
                {
                    for (j = 0; j < num; j++)
                    {
                        if (ascending == yes)
                        {
                            string1 = comboBox.Items[k].ToString();
                            sub = array[j];
                            string2 = sub;
                        }
                        else
                        {
                            string2 = comboBox.Items[k].ToString();
                            sub = array[j];
                            string1 = sub;
                        }


                        // The raw slot text is kept for the empty-slot test, before any decimal
                        // rewriting.
                        string string_j = sub;


                        if (isNumeric == yes)
                        {
                            try
                            {

                                if (this.strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }

                                if (this.strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }

                                // Each incoming item's value is parse-tested once, against the
                                // first slot; the third failure switches numeric comparison off
                                // for the rest of the sort.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);

                            }
                            catch (Exception)
                            {

                                errCountNumeric = errCountNumeric + 1;

                                isNumeric = (errCountNumeric <= 2) ? isNumeric : false;

                            }
                        }


                        if (isDate == yes)
                        {
                            try
                            {
                                DateTime address = Convert.ToDateTime(string1);
                            }
                            catch (Exception)
                            {
                                errCountDate = errCountDate + 1;

                                isDate = (errCountDate <= 2) ? isDate : false;
                            }
                        }


                        // The item goes in front of the first filled slot it should precede, and
                        // filled slots stay a prefix of the array.
                        if (CompareStrings(string1, string2, isNumeric) < 0 && string_j != temp)
                        {
                            // Insert the item
                            for (index = num - 1; index > j; index--)
                            {
                                // The last slot is still empty when this shift runs, so no item is
                                // lost.
                                array[index] = array[index - 1];
                            }

                            array[j] = comboBox.Items[k].ToString();
                            j = num + 1;    // Hopp ut av for-loopen

                        }
                        else if (string_j == temp)
                        {
                            // Reaching the first empty slot means the item goes after every item
                            // placed so far.
                            array[j] = comboBox.Items[k].ToString();
                            j = num + 1;    // Hopp ut av for-loopen
                        }
                    }

                }

                // Clear the items
                comboBox.Items.Clear();


                // Copy the new sorted list to the combobox.
                for (b = 0; b < num; b++)
                {
                    // The box is refilled from the sorted strings.
                    comboBox.Items.Add(array[b]);
                }


            }
        }


        /// <summary>
        /// Count the number of words in a phrase.
        /// </summary>
        int CountWords(string phrase, string divider)
        {

            // Counts single-character matches of divider in the trimmed phrase and adds one. An
            // empty phrase gives 1 and adjacent dividers each count, so "a;;b" gives 3. A divider
            // longer than one character never matches, so the result is then 1.
            phrase = phrase.Trim();
            int i;
            short count;
            int b = phrase.Length;

            count = 0;

            for (i = 0; i < b; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    count = (short)(count + 1);
                }
            }

            return (count + 1);

        }


        /// <summary>
        /// Count the number of words separated by space in a phrase.
        /// </summary>
        int CountWords(string phrase)
        {

            // An empty phrase gives 0. Runs of spaces each count, so "a  b" gives 3, which the
            // space-only GetWords uses only as an upper bound.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }


            int i;
            short count;
            int b = phrase.Length;

            count = 0;

            for (i = 0; i < b; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    count = (short)(count + 1);
                }
            }

            return (count + 1);

        }


        /// <summary>
        /// Extract words from a phrase.
        /// </summary>
        string[] GetWords(string phrase, string divider)
        {

            // The phrase is trimmed of spaces only.
            phrase = phrase.Trim();
            string[] array;
            int len, i, start, b;
            int j = 0;
            string[] ret;
            short count = (short)CountWords(phrase, divider);


            if (count == 0)
            {
                ret = new string[1];
                ret[0] = "";
                return ret;
            }
            else
            {

                array = new string[count];

                for (j = 0; j < array.Length; j++)
                {
                    array[j] = "";
                }


                // i counts characters since the word start b. When the character at start is the
                // divider, the i characters from b are stored trimmed and b moves past the
                // divider. For example, "x ; y;z" with ";" gives "x", "y" and "z". Empty segments
                // from adjacent or trailing dividers are kept as "", and an empty phrase gives one
                // "" entry.
                i = -1;
                b = 0;
                len = 0;
                start = 0;

                for (j = 0; j < phrase.Length; j++)
                {
                    i = i + 1;

                    if (phrase.Substring(start, 1).Contains(divider))
                    {

                        if (i >= 0)
                        {
                            array[len] = phrase.Substring(b, i);
                            array[len] = array[len].Trim();
                            len = len + 1;
                        }


                        if (len == CountWords(phrase, divider))
                        {
                            return array;    // To avoid the '-1 index is out of bounds' message
                        }


                        b = start + 1;
                        i = -1;

                    }

                    start = start + 1;
                }

                // Stores the text after the last divider, or the whole phrase when there is none.
                if (phrase.Length > 0)
                {
                    // The last word is trimmed like the words before it.
                    array[len] = phrase.Substring(b, i + 1).Trim();
                }


                return array;
            }

        }


        /// <summary>
        /// Extract words from a phrase.
        /// </summary>
        string[] GetWords(string phrase)
        {

            // An empty phrase gives an empty array.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }


            int i, start;
            string[] ret = new string[CountWords(phrase)];
            int temp;


            i = 0;
            int b = 0;
            temp = 0;
            // Scanning starts at index 1 because a trimmed phrase cannot begin with a space.
            start = 1;


            for (int x = 1; x < phrase.Length; x++)
            {
                i = i + 1;

                if (phrase.Substring(start, 1).Contains(" "))
                {
                    // i is 0 when a space directly follows another space, so runs of spaces
                    // produce no empty words.
                    if (i != 0)
                    {
                        ret[temp] = phrase.Substring(b, i);
                        temp = temp + 1;
                    }


                    if (temp == CountWords(phrase))
                    {
                        return ret;    // To avoid the '-1 index is out of bounds' message
                    }


                    b = start + 1;
                    i = -1;

                }

                start = start + 1;
            }

            ret[temp] = phrase.Substring(b, i + 1);

            // Shrinks the array to the words actually found, so "a  b" gives "a" and "b" even
            // though CountWords allotted three slots.
            Array.Resize(ref ret, temp + 1);

            return ret;
        }


        /// <summary>
        /// Converts a short to an UserAccess form.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {

            // Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
            // falls back to None.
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


            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);


            // Default to no user access if error..
            return UserAccess.None;

        }


        /// <summary>
        /// Count the number of words in a string of server settings.
        /// </summary>
        int CountServerStrings(string phrase)
        {
            
            // Counts ";" in the trimmed phrase and adds one; an empty phrase gives 1.
            phrase = phrase.Trim();
            int i;
            short count;
            int b = phrase.Length;


            count = 0;

            for (i = 0; i < b; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    count = (short)(count + 1);
                }
            }

            return (count + 1);

        }


        /// <summary>
        /// Extract server settings from a string.
        /// </summary>
        string[] GetServerStringArray(string phrase)
        {
            
            // Splits on ";". Every entry, the last one too, is trimmed.
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }


            int i, start;
            // Splits on ";" into CountServerStrings entries, scanning from index 1, and trims each
            // one. Empty entries between adjacent delimiters are kept, so "a;;b" gives "a", "" and
            // "b", and a trailing ";" leaves a last entry of "".
            string[] ret = new string[CountServerStrings(phrase)];
            int temp;


            i = 0;
            int b = 0;
            temp = 0;
            start = 1;


            for (int j = 1; j < phrase.Length; j++)
            {
                i = i + 1;

                if (phrase.Substring(start, 1).Contains(";"))
                {

                    if (i >= 0)
                    {
                        ret[temp] = phrase.Substring(b, i);
                        ret[temp] = ret[temp].Trim();
                        temp = temp + 1;
                    }


                    if (temp == CountServerStrings(phrase))
                    {
                        return ret;    // To avoid the '-1 index is out of bounds' message
                    }


                    b = start + 1;
                    i = -1;
                }

                start = start + 1;
            }

            ret[temp] = phrase.Substring(b, i + 1).Trim();


            return ret;
        }


    }
}
