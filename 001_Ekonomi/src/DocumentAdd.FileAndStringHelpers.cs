/*
 * Helper routines for the DocumentAdd form: header checks for the users and settings files, saving
 * the file-settings file, cleaning file names and paths, Luhn check digits and OCR reference
 * numbers, sorting ListView and ComboBox contents, wildcard matching and word splitting. Several
 * helpers are built on others: CreateOCR finishes with GetLuhn, both sorts place items through
 * CompareStrings, and the array splitters size their result with CountWords or CountServerStrings.
 * They read form fields set elsewhere, such as strDecimal for decimal separators, selectedLanguage
 * for message text, the ocr* settings and mainDirectory. The two sorts work the same way: each
 * source item is inserted into a parallel array that starts filled with a "%&" placeholder, and
 * the control is then rebuilt from that array.
 */
namespace Ekonomi
{
    using Microsoft.Win32;
    using System;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Web.UI.DataVisualization.Charting;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Xml.XPath;

    public partial class DocumentAdd : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when the file's first value, read as a BinaryReader length-prefixed
        /// string, is exactly "Users" (case-sensitive); any failure to open or read gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            // Declared outside the try so the catch block can still reach it; it is still null
            // when the open itself failed.
            System.IO.FileStream fileStream = null;

            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);

                // ReadString reads a length prefix and then that many bytes, so a file too short
                // or not written with BinaryWriter throws and ends up in the catch as false.
                string strReadFile = binaryReader.ReadString();

                if (strReadFile != "Users")
                {
                    fileStream.Close();
                    return false;
                }

                fileStream.Close();
            }
            catch (System.Exception ex)
            {
                // If the FileStream constructor failed, fileStream is null here; the exception
                // from Close is absorbed by the inner catch, so the method still returns false.
                try
                {
                    fileStream.Close();
                }

                catch (Exception ex1)
                {
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Tests if the Settings file is an Ekonomi Settings file.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            // Declared before the try so the catch block can close it; it stays null if the open
            // fails.
            System.IO.FileStream fileStream = null;

            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);

                // The header string is length-prefixed, as written by BinaryWriter.Write(string).
                string strReadFile = binaryReader.ReadString();

                // Only the first eight characters must be "Settings", so "Settings" followed by
                // anything passes. A header shorter than eight characters makes Substring throw,
                // and the catch turns that into false.
                if (strReadFile.Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }

                fileStream.Close();
            }
            catch (System.Exception ex)
            {
                try
                {
                    fileStream.Close();
                }

                catch (Exception ex1)
                {
                }

                return false;
            }

            return true;
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Saves the file named Ekonomi.bin as a standard binary file.
        /// </summary>
        private bool SaveFileSettings()
        {
            // FileMode.Create replaces any existing Ekonomi.bin. The name is added to
            // mainDirectory by plain concatenation, so mainDirectory must already end with a path
            // separator. An exception from this constructor is outside the try and reaches the
            // caller.
            System.IO.FileStream fileStream = new System.IO.FileStream(this.mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);

            System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);

            try
            {
                // The flag is stored as the text "True" or "False", not as a binary bool, so a
                // reader must use ReadString and parse it.
                bool useAdvancedFileSettingsBool = this.useAdvancedFileSettings;
                binaryWriter.Write(useAdvancedFileSettingsBool.ToString());
                // The second record is the file-settings file name, also length-prefixed. A reader
                // must read the two strings in this order.
                binaryWriter.Write(this.fileNameFileSettings);
            }
            catch (System.Exception ex)
            {
                // Any write failure closes the stream and reports false; the file may already have
                // been truncated by FileMode.Create.
                fileStream.Close();

                return false;
            }

            fileStream.Close();

            return true;
        }

        /// <summary>
        /// Forces the filename to end with the proper extension.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            bool valueTrue = true;

            // Empty or null file name gives "", and an empty extension leaves the name unchanged.
            // Both checks run before any other work.
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // Every dot is removed from the extension, so ".txt" and "txt" give the same result,
            // and ".tar.gz" becomes "targz".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == valueTrue)
            {
                int i;

                // Cuts at the first dot anywhere in the string, so "report.v2.pdf" with "txt"
                // becomes "report.txt". Without this step, "a.txt" with "txt" would become
                // "a.txt.txt".
                for (i = 0; i < fileName.Length; i++)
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
        /// Checks the values of the String for errors, 
        /// returns true if OK
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            // Luhn validation: weights 1, 2, 1, 2 run from the rightmost digit, a product above 9
            // has 9 subtracted (its digit sum), and the number is valid when the total ends in 0.
            // Example "18": 8×1=8, 1×2=2, total 10, so the result is true.
            bool valueTrue = true;

            short intLuhnNum;
            short intLuhnSum = 0;
            int i;
            short intCheckSum = 0;

            intLuhnNum = 1;

            // Dashes and spaces are removed first so formatted numbers such as "1234-5678" are
            // accepted. Any other non-digit makes Convert.ToInt16 throw, and the result is false.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            // Walks from the last character to the first. An empty string skips the loop, leaves
            // the sum at 0, and so is accepted.
            for (i = strValue.Length; i >= 1; i += -1)
            {
                try
                {
                    intCheckSum = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intLuhnNum);
                }
                catch (System.Exception ex)
                {

                    return false;
                }

                if (intCheckSum > 9)
                {
                    intLuhnSum = (short)(intLuhnSum + intCheckSum - 9);
                }
                else
                {
                    intLuhnSum = (short)(intCheckSum + intLuhnSum);
                }

                intLuhnNum = (short)(intLuhnNum + 1);

                // Resets the weight so it alternates 1, 2, 1, 2.
                if (intLuhnNum == 3)
                {
                    intLuhnNum = 1;
                }
            }

            // Only the last decimal digit of the sum is tested, which is the same as sum mod 10 ==
            // 0 for the non-negative sums built here.
            return Convert.ToString(intLuhnSum).EndsWith("0") == valueTrue;
        }


        /// <summary>
        /// Gets the check digit in a string depending on specified values.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            // Computes the Luhn check digit to append to strValue; it returns "E" when a character
            // other than a digit, dash or space is present.
            short intLuhnNum;
            short intLuhnSum = 0;
            string strLastChrLuhnSum;
            short intResult;
            int i;
            short intCheckSum = 0;

            // The weight starts at 2, not 1 as in CheckLuhn, because the check digit will be
            // appended on the right. The current rightmost digit then becomes second from the
            // right, which CheckLuhn weights by 2.
            intLuhnNum = 2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (i = strValue.Length; i >= 1; i += -1)
            {
                try
                {
                    intCheckSum = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intLuhnNum);
                }
                catch (System.Exception ex)
                {
                    return "E";
                }

                if (intCheckSum > 9)
                {
                    intLuhnSum = (short)(intLuhnSum + intCheckSum - 9);
                }
                else
                {
                    intLuhnSum = (short)(intCheckSum + intLuhnSum);
                }

                intLuhnNum = (short)(intLuhnNum + 1);

                if (intLuhnNum == 3)
                {
                    intLuhnNum = 1;
                }
            }

            strLastChrLuhnSum = Convert.ToString(intLuhnSum);
            // Only the last digit of the sum matters. For example, a sum of 28 gives "8" and a
            // result of 10-8=2.
            strLastChrLuhnSum = strLastChrLuhnSum.Substring(strLastChrLuhnSum.Length - 1, 1);
            intResult = (short)(10 - Convert.ToInt16(strLastChrLuhnSum));

            // A sum ending in 0 would give 10; it is folded to 0 so the result is one digit.
            // Example "1": 1×2=2, so the check digit is 8, and CheckLuhn accepts "18".
            if (intResult == 10)
            {
                intResult = 0;
            }

            return Convert.ToString(intResult);
        }


        /// <summary>
        /// Sorts an existing Listview component.
        /// </summary>
        private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, bool ascending)
        {
            //Compares text values
            short swapCount2;
            int i;
            bool valueTrue = true;

            ListViewItem[] myLVItem;

            // With no items the method does nothing, not even change the cursor.
            int itemCount = listView.Items.Count;

            if (itemCount >= 1)
            {
                // The subitem count of the first row sizes every placeholder row, so all rows are
                // expected to have at least as many subitems as the first.
                short subItemCount = (short)listView.Items[0].SubItems.Count;
                bool valid = valueTrue;
                bool valid2 = valueTrue;
                string strFirst;
                string strSecond;

                // Turns off the ListView's own sorting so it does not reorder the rows added back
                // at the end.
                listView.Sorting = SortOrder.None;

                this.Cursor = Cursors.WaitCursor;

                // Marks a slot that is still empty. A real row whose sort-column text is exactly
                // "%&" is treated as an empty slot and can be overwritten.
                string strNull = "%&";

                // Fresh ListViewItems receive copies of the rows. Only text is carried over
                // through CloneListViewItem, so other row properties are not kept when the list is
                // rebuilt.
                myLVItem = new ListViewItem[itemCount];

                short j;

                for (j = 0; j < itemCount; j++)
                {
                    myLVItem[j] = new ListViewItem();

                    myLVItem[j].Text = strNull;

                    for (short k = 0; k < subItemCount; k++)
                    {
                        myLVItem[j].SubItems.Add(strNull);
                    }
                }

                swapCount2 = 0;

                short swapCount3;

                swapCount3 = 0;

                short j2;

                // Insertion sort: each source row j2 is placed into the sorted buffer. Filled
                // slots stay packed at the front, so the scan stops at the first placeholder.
                for (j2 = 0; j2 <= itemCount - 1; j2++)
                {
                    for (i = 0; i <= itemCount - 1; i++)
                    {
                        // In descending mode the two sides are swapped, so the test "new row sorts
                        // before slot" becomes "slot sorts before new row".
                        if (ascending == valueTrue)
                        {
                            strFirst = listView.Items[j2].SubItems[indexColumn].Text;
                            strSecond = myLVItem[i].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            strSecond = listView.Items[j2].SubItems[indexColumn].Text;
                            strFirst = myLVItem[i].SubItems[indexColumn].Text;
                        }

                        // The slot's raw sort-column text, read before any separator
                        // normalisation, is used only to spot the placeholder.
                        string strValue = myLVItem[i].SubItems[indexColumn].Text;

                        // Numeric mode stays on until a third source row fails to parse as a
                        // double. After that, valid stays false for the rest of the sort, and
                        // comparisons fall back to dates or text.
                        if (valid == valueTrue)
                        {
                            //Test for Double

                            try
                            {
                                // strFirst and strSecond are normalised to the current decimal
                                // separator.
                                if (this.strDecimal == ".")
                                {
                                    // The normalised strings are also what CompareStrings
                                    // receives, so "1,5" and "1.5" compare as the same number
                                    // whichever separator strDecimal holds.
                                    strFirst = strFirst.Replace(",", ".");
                                    strSecond = strSecond.Replace(",", ".");
                                }

                                if (this.strDecimal == ",")
                                {
                                    strFirst = strFirst.Replace(".", ",");
                                    strSecond = strSecond.Replace(".", ",");
                                }

                                // The test runs once per source row (i == 0). The expression
                                // always picks the source row's text: strFirst when ascending,
                                // strSecond when descending.
                                if (i == 0)
                                    System.Convert.ToDouble(ascending ? strFirst : strSecond);
                            }
                            catch (System.Exception ex)
                            {

                                // Up to two non-numeric rows, for example blanks, are tolerated
                                // before numeric comparison is dropped.
                                swapCount2 = (short)(swapCount2 + 1);

                                if (swapCount2 <= 2)
                                {
                                    valid = valueTrue;
                                }
                                else
                                {
                                    valid = false;
                                }

                            }
                        }

                        // Date detection works like the number test: it runs once per source row
                        // and is dropped after the third failure, which also stops CompareStrings
                        // from trying dates.
                        if (valid2 == valueTrue && i == 0)
                        {
                            //Test for Date()

                            try
                            {
                                System.DateTime DateTest = Convert.ToDateTime(ascending ? strFirst : strSecond);
                            }
                            catch (System.Exception ex)
                            {

                                swapCount3 = (short)(swapCount3 + 1);

                                if (swapCount3 <= 2)
                                {
                                    valid2 = valueTrue;
                                }
                                else
                                {
                                    valid2 = false;
                                }

                            }
                        }

                        // Ascending example with "10", "9" and "2" in numeric mode: "10" fills
                        // slot 0, "9" is less than "10" and is inserted before it, then "2" goes
                        // before "9", giving 2, 9, 10. A text sort would give 10, 2, 9. Equal
                        // values return 0 and are not inserted before each other, so rows with
                        // equal keys keep their original order.
                        if (this.CompareStrings(strFirst, strSecond, valid, valid2) < 0 && strValue != strNull)
                        {
                            int niene;
                            // Shifts the tail down one slot from the end. Before row j2 is placed
                            // only j2 slots are filled, so the last slot is always a placeholder
                            // and no row is lost.
                            for (niene = itemCount - 1; niene > i; niene += -1)
                            {
                                this.CloneListViewItem(myLVItem[niene], myLVItem[niene - 1]);
                            }

                            this.CloneListViewItem(myLVItem[i], listView.Items[j2]);

                            // Setting i past the end leaves the inner loop after the row has been
                            // placed.
                            i = itemCount + 1;
                        }
                        else if (strValue == strNull)
                        {
                            // The first placeholder reached means the new row sorts after
                            // everything already placed.
                            this.CloneListViewItem(myLVItem[i], listView.Items[j2]);
                            i = itemCount + 1;
                        }
                    }
                }

                // The original items are replaced by the buffer rows in sorted order.
                listView.Items.Clear();

                for (short l = 0; l < itemCount; l++)
                {
                    listView.Items.Add(myLVItem[l]);
                }

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies text from item2 into the existing item1 instead of replacing the reference, so
        /// the rows stay in the buffer array.
        /// </summary>
        private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;

                short i;

                // Stops one short of item1's subitem count. Buffer rows carry one subitem more
                // than the source rows, so this copies index 0 (the item text) through the last
                // source subitem, and the extra slot keeps its placeholder.
                for (i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns a negative, zero or positive value. If a number parse fails, dates are tried
        /// next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Numbers are tried first, then dates, and finally culture-sensitive string.Compare. A
            // parse failure on either string silently moves on to the next mode.
            bool agree = true;

            if (tryDouble == agree)
            {

                try
                {

                    // Both strings must parse; if only one does, the pair falls through, so a
                    // number compared with "%&" is never ordered numerically.
                    double doubleDouble1 = Convert.ToDouble(string1);
                    double doubleDouble2 = Convert.ToDouble(string2);
                    if (doubleDouble1 < doubleDouble2)
                    {
                        return -1;
                    }
                    else if (doubleDouble1 > doubleDouble2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }

                }
                catch (Exception ex)
                {

                }
            }

            if (tryDate == agree)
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
                catch (Exception ex)
                {

                }
            }

            // string.Compare returns an int, and only its sign is used by callers after the cast
            // to short.
            return (short)string.Compare(string1, string2);
        }

        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            // Passes false for tryDate, so this overload only ever compares as numbers or as text.
            return CompareStrings(string1, string2, tryDouble, default(bool));
        }


        /// <summary>
        /// Checks a string for substrings
        /// to determine if the original string
        /// should be used or not.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Returns true when strCheck matches any pattern in a list separated by ';' or '|'. A
            // pattern is exact text, or text with '%' at the start, at the end or at both ends for
            // "ends with", "starts with" or "contains", and "%" alone matches anything. Matching
            // is case-sensitive. Both arguments must be non-null, and a blank on either side gives
            // false.
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();

                string[] strArray;
                int i;
                int j;
                int n;
                short o;
                int m;
                short p;
                int numWords = 1;

                // Counts separators in every character but the last, so a trailing separator does
                // not add an extra empty pattern. Example: "ab%;%cd" gives two slots.
                for (j = 0; j < strSubStrings.Length - 1; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        numWords = numWords + 1;
                    }
                }

                strArray = new string[numWords];

                for (m = 0; m < strArray.Length; m++)
                {
                    strArray[m] = "";
                }

                o = 0;
                p = 0;
                // The appended ";;" ensures the final pattern is closed by a separator. The loop
                // below stops before the last added ';', and the break ends it once every slot is
                // filled.
                strSubStrings = strSubStrings + ";;";

                for (n = 0; n < strSubStrings.Length - 1; n++)
                {
                    if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|")
                    {
                        // Each pattern is the trimmed text between the previous separator (p) and
                        // this one. For example, "ab%;%cd;;" yields "ab%" and then "%cd".
                        strArray[o] = strSubStrings.Substring(p, n - p).Trim();
                        p = (short)(n + 1);
                        o = (short)(o + 1);

                        if (o == strArray.Length)
                        {
                            break;
                        }
                    }
                }

                for (i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i] == "%")
                    {
                        return true;
                    }
                    else if (strArray[i].Replace("%", "").Length > 0 && strArray[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!strArray[i].Contains("%") && strArray[i] == strCheck)
                        {
                            return true;
                        }
                        else if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%" && strArray[i].Substring(0, 1) == "%")
                        {
                            // Removes the '%' at both ends. Example: "%bc%" against "abcd" tests
                            // Contains("bc"), which is true.
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 2);

                            if (strCheck.Contains(strArray[i]) || strCheck == strArray[i])
                            {
                                return true;
                            }
                        }
                        else if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%")
                        {
                            // Trailing '%' means "starts with": "ab%" matches "abxx" because the
                            // first two characters are "ab".
                            strArray[i] = strArray[i].Substring(0, strArray[i].Length - 1);

                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string strStringArray = strArray[i];

                                if (strCheck.Substring(0, strStringArray.Length) == strStringArray)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strArray[i].Substring(0, 1) == "%")
                        {
                            // Leading '%' means "ends with": "%cd" is compared against the last
                            // two characters of strCheck.
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 1);

                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string strStringArray = strArray[i];

                                if (strCheck.Substring(strCheck.Length - strArray[i].Length, strStringArray.Length) == strStringArray)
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
        /// Creates an OCR conform number
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // When OCR is turned off the reference is the constant "0".
            if (ocrUse == false)
            {
                return "0";
            }
            else
            {
                string OCR = "";

                // Parts are joined by their order number 1, 2 or 3. A part whose order is outside
                // that range is left out, and parts that share a number are joined as customer,
                // bill, organisation.
                if (ocrCustomerNumberOrder == 1)
                {
                    OCR = OCR + customerNumber;
                }

                if (ocrBillNumberOrder == 1)
                {
                    OCR = OCR + billNumber;
                }

                if (ocrOrganisationNumberOrder == 1)
                {
                    OCR = OCR + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 2)
                {
                    OCR = OCR + customerNumber;
                }

                if (ocrBillNumberOrder == 2)
                {
                    OCR = OCR + billNumber;
                }

                if (ocrOrganisationNumberOrder == 2)
                {
                    OCR = OCR + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 3)
                {
                    OCR = OCR + customerNumber;
                }

                if (ocrBillNumberOrder == 3)
                {
                    OCR = OCR + billNumber;
                }

                if (ocrOrganisationNumberOrder == 3)
                {
                    OCR = OCR + organisationNumber;
                }

                short ocrLength;

                // Pads first from the start of fillOcrNumber, taking no more characters than it
                // holds.
                if (OCR.Length < minimumOcrNumber)
                {
                    ocrLength = (short)(minimumOcrNumber - OCR.Length);

                    if (ocrLength > fillOcrNumber.Length)
                    {
                        ocrLength = (short)fillOcrNumber.Length;
                    }

                    OCR = OCR + fillOcrNumber.Substring(0, ocrLength);
                }

                if (OCR.Length < minimumOcrNumber)
                {
                    // Any remaining shortfall is filled with zeros. The zero string has 40
                    // characters, so a shortfall above 40 makes Substring throw.
                    string strZeros = "0000000000" + "0000000000" + "0000000000" + "0000000000";
                    OCR = OCR + strZeros.Substring(0, minimumOcrNumber - OCR.Length);
                }

                // Truncation runs after padding, so the maximum wins if it is set below the
                // minimum.
                ocrLength = this.maximumOcrNumber;

                if (OCR.Length > ocrLength)
                {
                    OCR = OCR.Substring(0, ocrLength);
                }

                // The length digit is the units digit of the total length. For example, 12
                // characters give "2" and 8 give "8". The result must be at least two characters
                // long, or the Substring below throws.
                string strLengthVersion = Convert.ToString(OCR.Length);

                if (strLengthVersion.Length > 1)
                {
                    strLengthVersion = strLengthVersion.Substring(1, 1);
                }

                // The last two characters are replaced by the length digit and the Luhn check
                // digit, so the final reference keeps the length that was just counted. Example:
                // parts "123" and "4567", a minimum of 8 and an empty fill give "12345670", then
                // "1234568", and GetLuhn appends 2 for "12345682", which CheckLuhn accepts.
                OCR = OCR.Substring(0, OCR.Length - 2);
                OCR = OCR + strLengthVersion;
                return OCR + this.GetLuhn(OCR);
            }
        }

        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            bool agree = true;

            // Apostrophes and asterisks are always removed, whether a whole path or a single name
            // is given.
            path = path.Replace("'", "");

            path = path.Replace("*", "");

            // For a single file name, directory separators, the drive colon and the other
            // characters Windows forbids in names are removed too. A full path passed with
            // fileName true collapses into one name.
            if (fileName == agree)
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

        private bool ValidPath(string path, bool createPath)
        {
            bool agree = true;

            // An existing directory is accepted at once, without any prompt.
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }

            string strError;

            if (createPath == agree)
            {
                string questionString;

                // Language codes "en", "no", "de" and "fi" pick their own text; any other value,
                // including null, falls through to the last text.
                if (selectedLanguage == "en")
                {
                    questionString = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    questionString = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    questionString = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    questionString = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    questionString = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                // Answering No leaves the file system untouched and reports false.
                if (MessageBox.Show(this, questionString, this.GetMessageTitle(questionString), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    // CreateDirectory also creates any missing parent directories.
                    System.IO.Directory.CreateDirectory(path);
                    return true;
                }
                catch (System.Exception ex)
                {
                    if (selectedLanguage == "en")
                    {
                        strError = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strError = "Kunde inte skapa katalogen.";
                    }

                    // The failure is only shown to the user; the exception itself is not passed
                    // on.
                    MessageBox.Show(strError, this.GetMessageTitle(strError), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return false;
                }

            }
            else
            {
                // Without createPath, a missing directory is reported as an invalid path and false
                // is returned.
                if (selectedLanguage == "en")
                {
                    strError = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strError = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strError = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strError = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strError = "Sökvägen är ogiltig.";
                }

                MessageBox.Show(strError, this.GetMessageTitle(strError), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Silent counterpart of ValidPath with creation: true when the directory exists or was
        /// created, false on any exception, with no message shown.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }

            try
            {
                System.IO.Directory.CreateDirectory(path);

                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Sorts an existing Combobox component.
        /// </summary>
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
        {
            //Compares text values
            short swapCount2;
            int i;
            bool valueTrue = true;

            string[] myLVItem;

            // Works like SortListView on the items' ToString text. The combo box ends up holding
            // those strings, not the original item objects.
            short itemCount = (short)comboBox.Items.Count;

            if (itemCount >= 1)
            {
                string strFirst;
                string strSecond;
                string strNull;
                int j;
                bool valid = true;
                bool valid2;
                valid2 = true;

                // Marks an empty slot in the sorted buffer. An item whose text is exactly "%&" is
                // treated as an empty slot.
                strNull = "%&";

                myLVItem = new string[itemCount];

                for (j = 0; j < itemCount; j++)
                {
                    myLVItem[j] = strNull;
                }


                string strValue;

                swapCount2 = 0;

                short swapCount3;

                swapCount3 = 0;

                // Insertion sort: each item is inserted before the first filled slot it sorts
                // ahead of, or into the first empty slot. Equal values keep their original order.
                for (short j2 = 0; j2 <= itemCount - 1; j2++)
                {
                    for (i = 0; i <= itemCount - 1; i++)
                    {

                        if (ascending == valueTrue)
                        {
                            strFirst = comboBox.Items[j2].ToString();
                            strSecond = myLVItem[i];
                        }
                        else
                        {
                            strSecond = comboBox.Items[j2].ToString();
                            strFirst = myLVItem[i];
                        }

                        strValue = myLVItem[i];

                        // Numeric comparison is switched off for the rest of the sort after the
                        // third item that fails to parse. The normalised separators are what
                        // CompareStrings then compares.
                        if (valid == valueTrue)
                        {

                            //Test for Double
                            try
                            {
                                if (this.strDecimal == ".")
                                {
                                    strFirst = strFirst.Replace(",", ".");
                                    strSecond = strSecond.Replace(",", ".");
                                }

                                if (this.strDecimal == ",")
                                {
                                    strFirst = strFirst.Replace(".", ",");
                                    strSecond = strSecond.Replace(".", ",");
                                }

                                if (i == 0)
                                    Convert.ToDouble(ascending ? strFirst : strSecond);
                            }
                            catch (Exception ex)
                            {

                                swapCount2 = (short)(swapCount2 + 1);

                                if (swapCount2 <= 2)
                                {
                                    valid = valueTrue;
                                }
                                else
                                {
                                    valid = false;
                                }
                            }
                        }

                        if (valid2 == valueTrue)
                        {
                            //Test for Date()
                            try
                            {

                                System.DateTime DateTest = Convert.ToDateTime(strFirst);
                            }
                            catch (Exception ex)
                            {

                                swapCount3 = (short)(swapCount3 + 1);

                                if (swapCount3 <= 2)
                                {
                                    valid2 = valueTrue;
                                }
                                else
                                {
                                    valid2 = false;
                                }
                            }
                        }

                        // Uses the overload that passes tryDate as false, so items are ordered
                        // only as numbers or as text.
                        if (CompareStrings(strFirst, strSecond, valid) < 0 && strValue != strNull)
                        {
                            int niene;
                            // Before item j2 is placed only j2 slots are filled, so the last slot
                            // is a placeholder and the shift loses nothing.
                            for (niene = itemCount - 1; niene > i; niene += -1)
                            {
                                myLVItem[niene] = myLVItem[niene - 1];
                            }

                            myLVItem[i] = comboBox.Items[j2].ToString();

                            i = itemCount + 1;
                        }
                        else if (strValue == strNull)
                        {
                            myLVItem[i] = comboBox.Items[j2].ToString();

                            i = itemCount + 1;
                        }
                    }
                }


                // The control is refilled in sorted order with the buffered strings.
                comboBox.Items.Clear();

                int kKey;
                for (kKey = 0; kKey < itemCount; kKey++)
                {
                    comboBox.Items.Add(myLVItem[kKey]);
                }
            }
        }

        /// <summary>
        /// Returns the number of divider occurrences plus one after trimming, so "" gives 1 and
        /// "a,,b" gives 3. The comparison is one character at a time, so a divider longer than one
        /// character never matches and the result is 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int j;
            int i;
            int iLength = phrase.Length;
            i = 0;

            for (j = 0; j < iLength; j++)
            {
                if (phrase.Substring(j, 1) == divider)
                {
                    i = i + 1;
                }
            }

            return i + 1;
        }

        /// <summary>
        /// Space-only version: an empty or blank phrase gives 0, and each space counts, so "a  b"
        /// with two spaces gives 3. GetWords(phrase) relies on this count only as an upper bound.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int j;
            int i;
            int iLength = phrase.Length;
            i = 0;

            for (j = 0; j < iLength; j++)
            {
                if (phrase.Substring(j, 1) == " ")
                {
                    i = i + 1;
                }
            }

            return i + 1;
        }

        /// <summary>
        /// Returns an array that
        /// splits words at a certain character.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            string[] strArray;
            int j;
            int k;
            short intWord;
            int l;
            int m;
            string[] GetWords;
            // Sized from the divider count, so the array has one slot per piece, including empty
            // pieces between adjacent dividers.
            short intWords = (short)this.CountWords(phrase, divider);

            if (intWords == 0)
            {
                GetWords = new string[1];
                GetWords[0] = "";
                return GetWords;
            }

            strArray = new string[intWords];


            for (l = 0; l < strArray.Length; l++)
            {
                strArray[l] = "";
            }

            // k counts characters since the last divider and starts at -1, so at a divider it
            // equals j - m, the length of the piece that starts at m.
            k = -1;
            m = 0;
            intWord = 0;

            for (j = 0; j < phrase.Length; j++)
            {
                k = k + 1;

                if (phrase.Substring(j, 1).Contains(divider))
                {
                    if (k >= 0)
                    {
                        // Each piece is trimmed. Example "a, b,c" with ",": the divider at index 1
                        // gives "a", the one at index 4 gives Substring(2, 2) = " b", trimmed to
                        // "b".
                        strArray[intWord] = phrase.Substring(m, k);
                        strArray[intWord] = strArray[intWord].Trim();
                        intWord = (short)(intWord + 1);
                    }

                    if (intWord == CountWords(phrase, divider))
                    {
                        return strArray;
                    }

                    // The next piece starts after the divider, and k is reset so it becomes 0 on
                    // the next character.
                    m = j + 1;
                    k = -1;
                }
            }

            if (phrase.Length > 0)
            {
                // The text after the last divider fills the last slot. For "a, b,c" that is
                // Substring(5, 1) = "c", and a trailing divider as in "a," gives an empty last
                // piece.
                strArray[intWord] = phrase.Substring(m, k + 1).Trim();
            }

            return strArray;
        }

        /// <summary>
        /// Returns an array that
        /// splits words at a space character.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            // A blank phrase gives an empty array, unlike the divider overload, which returns one
            // empty string.
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }

            int i;
            short j;
            int k;
            // Allocated for one word per space, which is the most possible; the Array.Resize below
            // trims the slots that runs of spaces leave unused.
            string[] strArray = new string[CountWords(phrase)];

            i = 0;
            int m = 0;
            k = 0;

            // Starts at index 1 because a trimmed phrase cannot begin with a space. i then equals
            // j - m, the length of the current word.
            for (j = 1; j < phrase.Length; j++)
            {
                i = i + 1;

                if (phrase.Substring(j, 1).Contains(" "))
                {
                    // i is 0 only when a space directly follows another, so runs of spaces produce
                    // no empty words. Example "a  b": "a" is stored, the second space is skipped,
                    // and "b" comes from the tail.
                    if (i != 0)
                    {
                        strArray[k] = phrase.Substring(m, i);
                        k = (short)(k + 1);
                    }

                    if (k == CountWords(phrase))
                    {
                        return strArray;
                    }

                    m = j + 1;
                    i = -1;
                }
            }

            // The last word runs from m to the end. For a one-character phrase the loop never runs
            // and this takes Substring(0, 1).
            strArray[k] = phrase.Substring(m, i + 1);
            // The array shrinks to the words actually stored, so "a  b" gives two elements, not
            // the three that CountWords reserved.
            Array.Resize(ref strArray, k + 1);

            return strArray;
        }


        /// <summary>
        /// Converts a short value to
        /// UserAccess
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
            else
            {
                // Any value other than 0, 1 or 2 shows an English error box and maps to None, the
                // lowest access.
                System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Count server strings.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            // Counts ';' characters plus one after trimming, so "" gives 1 and "a;b;" gives 3.
            phrase = phrase.Trim();
            int j;
            int i;
            int iLength = phrase.Length;
            i = 0;

            for (j = 0; j < iLength; j++)
            {
                if (phrase.Substring(j, 1) == ";")
                {
                    i = i + 1;
                }
            }

            return i + 1;
        }

        /// <summary>
        /// Returns an array that
        /// splits words at a semicolon character.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            // A blank input gives an empty array before any counting.
            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int j;
            int k;
            // One slot per ';'-separated entry, including an empty last entry when the phrase ends
            // with ';'.
            string[] strArray = new string[CountServerStrings(phrase)];

            k = 0;
            int intCount;
            int intStart = 0;
            intCount = 0;

            // k is the length of the current entry. It equals j - intStart here and is reset to -1
            // after each ';' so it becomes 0 on the next character.
            for (j = 1; j < phrase.Length; j++)
            {
                k = k + 1;

                if (phrase.Substring(j, 1).Contains(";"))
                {
                    if (k >= 0)
                    {
                        // Entries are trimmed. Example "x;y;z": the ';' at index 1 gives "x" and
                        // the one at index 3 gives Substring(2, 1) = "y".
                        strArray[intCount] = phrase.Substring(intStart, k);
                        strArray[intCount] = strArray[intCount].Trim();
                        intCount = (short)(intCount + 1);
                    }

                    if (intCount == CountServerStrings(phrase))
                    {
                        return strArray;
                    }

                    intStart = j + 1;
                    k = -1;
                }
            }

            // The text after the last ';' goes into the final slot: "z" in the example, or "" when
            // the phrase ends with ';'.
            strArray[intCount] = phrase.Substring(intStart, k + 1).Trim();

            return strArray;
        }
    }

}
