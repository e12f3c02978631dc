/*
 * Holds helper routines for the main form: header checks and saving for the program's binary
 * files, file-name and folder helpers, Luhn check digits and building an OCR payment reference,
 * and in-place sorting of ListView and ComboBox contents. The sorts fill a temporary array by
 * insertion and decide every order through CompareStrings, which tries numbers, then dates, then
 * text. CreateOCR assembles its digits from the form's ocr* settings and closes with a check digit
 * from GetLuhn. The sorts read the form field strDecimal to unify decimal separators, and
 * ValidPath reads selectedLanguage to choose its message text. The remaining methods split
 * delimited strings into trimmed pieces, match text against '%' wildcard patterns and map stored
 * numbers to UserAccess values.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.InteropServices;
using BarcodeLib;
using ZXing;
using ZXing.QrCode;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.PDF417;


namespace Ekonomi
{
    public partial class Form1 : Form
    {



        /// <summary>
        /// Returns true only when the first length-prefixed string that BinaryReader.ReadString
        /// reads from the file is exactly "Users". A missing file, an unreadable file or a file too
        /// short to hold that string throws inside the try and gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader binReader = new BinaryReader(fs);
                if (binReader.ReadString() != "Users")
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
            }
            catch (Exception)
            {

                // When the FileStream constructor itself threw, fs is still null and Close throws
                // NullReferenceException, which this inner catch swallows so that the method still
                // returns false.
                try { fs.Close(); }
                catch (Exception) { }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the leading string are
        /// compared with "Settings", so a header such as "Settings2" also passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader binReader = new BinaryReader(fs);
                // Substring(0, 8) throws on a header shorter than eight characters, and the outer
                // catch turns that into false.
                if (binReader.ReadString().Substring(0, 8) != "Settings")
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
            }
            catch (Exception)
            {

                try { fs.Close(); }
                catch (Exception) { }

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
            /// Writes the two file-settings values to Ekonomi.bin in mainDirectory and returns true
            /// when both writes succeed.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            private bool SaveFileSettings()
            {
                #region Variables

                    // mainDirectory is joined to the name by plain concatenation, so it must
                    // already end with a path separator. FileMode.Create overwrites any existing
                    // file, and an exception from opening the stream is not caught here, so it
                    // reaches the caller.
                    FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);

                    BinaryWriter binWriter;


                #endregion Variables


                binWriter = new BinaryWriter(fs);
                try
                {
                    // Both values are stored as length-prefixed strings in this order (the bool
                    // becomes "True" or "False"), so anything reading the file has to call
                    // ReadString twice in the same order.
                    binWriter.Write(useAdvancedFileSettings.ToString());
                    binWriter.Write(fileNameFileSettings);
                }
                catch (Exception)
                { return false; }

                fs.Close();

                return true;
            }
        

        /// <summary>
        /// Returns fileName with the given extension appended after a dot. For example,
        /// "report.old" with "pdf" gives "report.old.pdf" when removeOtherExtensions is false and
        /// "report.pdf" when it is true. A null or empty fileName gives "", and a null or empty
        /// extension returns fileName unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            const bool ADVANCED = true;
            int i;

            if (fileName == null || fileName == "")
            { return ""; }

            if (extension == null || extension == "")
            { return fileName; }

            // Every dot is removed from the extension, so ".pdf" and "pdf" give the same result,
            // and "tar.gz" becomes "targz".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == ADVANCED)
            {
                // The cut happens at the first '.' anywhere in the string, including any folder
                // part of a full path, and everything from that dot onward is dropped.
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
        /// Validates a number that carries a Luhn check digit as its last digit. For example, in
        /// "59" the digit 9 gets weight 1 and the digit 5 gets weight 2, giving 10 reduced to 1.
        /// The sum is 9 + 1 = 10, which ends in 0, so the number is valid. The argument must not be
        /// null, because its Length is read before anything else.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            const bool BASIC = true;
            short sLuhn;
            short sSum = 0;
            short sProduct = 0;
            int j;
            int intLength = strValue.Length;

            sLuhn = 1;


            // Hyphens and spaces are removed before weighting, so "5-9" and "5 9" are checked the
            // same way as "59".
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intLength = strValue.Length;

            // Digits are walked from the right, and sLuhn cycles through the weights 1, 2, 1, 2
            // and so on, so the last digit (the check digit itself) always gets weight 1.
            for (j = intLength; j >= 1; j--)
                {
                    try
                    {
                        // Any character that is not a digit makes Convert.ToInt16 throw, and the
                        // method then returns false.
                        sProduct = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * sLuhn);
                    }
                    catch (Exception)
                    { return false; }

                        // Subtracting 9 from a two-digit product gives the sum of its digits, so
                        // 14 counts as 5.
                        if (sProduct > 9)
                        { sSum = (short)(sSum + sProduct - 9); }
                        else
                        { sSum = (short)(sProduct + sSum); }

                        sLuhn++;

                if (sLuhn == 3)
                { sLuhn = 1; }
                }

                // A decimal string that ends in "0" means the sum is a multiple of 10. An empty or
                // separator-only input sums to 0 and passes.
                return (Convert.ToString(sSum).EndsWith("0") == BASIC);
        }

        /// <summary>
        /// Computes the single Luhn check digit to append to strValue, so CheckLuhn(strValue +
        /// GetLuhn(strValue)) holds for digit strings. For example, "1234" weighted from the right
        /// as 4×2, 3×1, 2×2, 1×1 sums to 8+3+4+1 = 16, and 10 − 6 gives "4". "12344" then checks
        /// out, with a sum of 20.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int intLength = strValue.Length;
            short sLuhn;
            short sSum = 0;
            short sModSum;
            int i;
            short sGetTen = 0;
            // Weighting starts at 2 because, once the check digit is appended, it takes the
            // rightmost weight-1 position, which moves every existing digit one place left.
            sLuhn = 2;


            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intLength = strValue.Length;

            for (i = intLength; i >= 1; i--)
            {
                try
                {
                    // A non-digit character returns "E" instead of a digit. CreateOCR appends this
                    // result unchanged.
                    sGetTen = (short)(Convert.ToInt16(strValue.Substring((int)i - 1, 1)) * sLuhn);
                }
                catch (Exception)
                { return "E"; }

                if (sGetTen > 9)
                {
                    // (p − 10) + 1 equals p − 9, so this is the same digit-sum reduction that
                    // CheckLuhn uses.
                    sSum = (short)(sSum + (sGetTen - 10) + 1);
                }
                else
                {
                    sSum = (short)(sGetTen + sSum);
                }

                sLuhn++;

                if (sLuhn == 3)
                { sLuhn = 1; }
            }

            string strSum = Convert.ToString(sSum);
            string strLastValue = strSum.Substring(strSum.Length - 1, 1);
            // The check digit is 10 minus the last digit of the sum, and 10 is mapped to 0, so the
            // result is always one character from "0" to "9". An empty input sums to 0 and gives
            // "0".
            sModSum = (short)(10 - Convert.ToInt16(strLastValue));
            if (sModSum == 10)
            {
                sModSum = 0;
            }
            

            return Convert.ToString(sModSum);
        }

        /// <summary>
        /// Reorders all rows of listView by the text in column indexColumn, using insertion into a
        /// temporary array. Every row is compared with the rows already placed, so the work grows
        /// with the square of the row count, and the wait cursor is shown meanwhile. Rows with
        /// equal keys keep their original relative order.
        /// </summary>
        private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            const bool ADVANCED = true;

            int i = listView.Items.Count;
            if (i < 1)
            { return; }

            // The sub-item count of the first row is used for every temporary row. SubItems
            // includes the row's own text at index 0.
            short sCountSubItemsForArray = (short)listView.Items[0].SubItems.Count;

            #region Variables

                int j;
                string s1;
                int k;
                int m;
                int n;
                System.Windows.Forms.ListViewItem[] arrayListViewItem;
                string s3;
                string s2;
                string s4;
                bool bolTryDouble = true;
                bool bolTryDate = true;
                int intCountDouble = 0;
                int intCountDate = 0;
                
            #endregion Variables


            // Turning the ListView's built-in sorting off stops it from reordering the rows while
            // they are cleared and added back in the computed order.
            listView.Sorting = System.Windows.Forms.SortOrder.None;
            Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // *** Adds only phrase in temporary array ***
            s2 = "%&";
            // "%&" marks an empty slot. A new ListViewItem already owns SubItems[0], so after the
            // loop each temporary row has one more sub-item than the source rows, and
            // CloneListViewItem depends on that extra entry.
            arrayListViewItem = new System.Windows.Forms.ListViewItem[i];
            for (n = 0; n < i; n++)
            {
                arrayListViewItem[n] = new System.Windows.Forms.ListViewItem();
                arrayListViewItem[n].Text = s2;
                for (m = 0; m < sCountSubItemsForArray; m++)
                {
                    arrayListViewItem[n].SubItems.Add(s2);
                }
            }

            // *** Adds all item from the listView in the temporary array in alfabetical order ***
            for (j = 0; j < i; j++)
            {
                // Slots are scanned from the left. Filled slots always form a prefix of the array,
                // followed only by placeholders.
                for (k = 0; k < i; k++)
                {
                    // For descending order the two operands are swapped, so the same "less than
                    // zero" test places larger keys first.
                    if (ascending == ADVANCED)
                    {
                        s1 = listView.Items[j].SubItems[indexColumn].Text;
                        s3 = arrayListViewItem[k].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        s3 = listView.Items[j].SubItems[indexColumn].Text;
                        s1 = arrayListViewItem[k].SubItems[indexColumn].Text;
                    }

                    // s4 keeps the slot's raw key, so the placeholder test still works after s1
                    // and s3 have had their separators rewritten below.
                    s4 = arrayListViewItem[k].SubItems[indexColumn].Text;

                    // *** if Items is convertable to a double, the list with be compare with double ***
                    if (bolTryDouble == ADVANCED)
                    {
                        try
                        {
                            // Commas and dots are swapped only in the local comparison copies, so
                            // the text shown in the list is unchanged. For example, with
                            // strDecimal ".", "3,5" is compared as "3.5".
                            if (strDecimal == ".")
                            {
                                s1 = s1.Replace(",", ".");
                                s3 = s3.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                s1 = s1.Replace(".", ",");
                                s3 = s3.Replace(".", ",");
                            }

                            // The parse test runs only when k is 0, which is once per source row,
                            // and always on the source row's key, whichever operand holds it in
                            // this direction.
                            if (k == 0)
                                Convert.ToDouble(ascending ? s1 : s3);
                        }
                        catch (Exception)
                        {
                            intCountDouble++;
                            // Up to two failed parses are tolerated. From the third, numeric
                            // comparison is off for the rest of the sort. Placeholder slots are
                            // not parsed.
                            if (intCountDouble > 2)
                            {
                                bolTryDouble = false;
                            }
                        }
                    }

                    // As with numbers, the third source row whose key does not parse as a date
                    // turns date comparison off for the rest of the sort.
                    if (bolTryDate == ADVANCED && k == 0)
                    {
                        try
                        {
                            DateTime date = Convert.ToDateTime(ascending ? s1 : s3);
                        }
                        catch (Exception)
                        {
                            intCountDate++;
                            if (intCountDate > 2)
                            {
                                bolTryDate = false;
                            }
                        }
                    }

                    // *** sorts the items in alphabetical order ***
                    if (CompareStrings(s1, s3, bolTryDouble, bolTryDate) < 0 && s4 != s2)
                    {
                        // The slots from k onward shift one place right to open slot k. The last
                        // slot is still a placeholder while fewer than all rows are placed, so no
                        // placed row is lost. For example, with "b" and "c" placed and "a"
                        // arriving, the slots become "a", "b", "c".
                        for (m = i - 1; m > k; m--)
                        {
                            CloneListViewItem(arrayListViewItem[m], arrayListViewItem[m - 1]);
                        }

                        CloneListViewItem(arrayListViewItem[k], listView.Items[j]);

                        break;
                    }
                    else if (s4 == s2)
                    {
                        // The first placeholder is the end of the filled prefix, so the row is
                        // appended there. A row whose key equals a placed key never meets the
                        // "less than zero" test, so it lands after the equal rows.
                        CloneListViewItem(arrayListViewItem[k], listView.Items[j]);

                        break;
                    }
                }
            }

            // The rows are rebuilt from the temporary items, which replace the original
            // ListViewItem objects in the list.
            listView.Items.Clear();
            for (j = 0; j < i; j++)
            {
                listView.Items.Add(arrayListViewItem[j]);
            }

            Cursor = System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Copies item2's text and its sub-items 0 to Count − 2 of item1 into item1. Temporary rows
        /// carry one extra sub-item, so every sub-item of a source row is covered. If item2 has
        /// fewer sub-items, the index exception ends the copy early and is swallowed, and the
        /// remaining sub-items keep their previous text.
        /// </summary>
        private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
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
        /// Returns a negative, zero or positive value, like String.Compare. Numbers are tried
        /// first. If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            const bool ADVANCED = true;

            if (tryDouble == ADVANCED)
            {
                try
                {
                    double db1 = Convert.ToDouble(string1);
                    double db2 = Convert.ToDouble(string2);

                    if (db1 < db2)
                    { return (-1); }
                    else if (db1 > db2)
                    { return (+1); }
                    else
                    { return (0); }

                }
                catch (Exception)
                {}

            }
            // Dates are tried only after a number comparison failed, or when numbers were not
            // tried at all.
            if (tryDate == ADVANCED)
            {
                try
                {
                    System.DateTime dbDate1 = Convert.ToDateTime(string1);
                    System.DateTime dbDate2 = Convert.ToDateTime(string2);

                    if (dbDate1 < dbDate2)
                    { return (-1); }
                    else if (dbDate1 > dbDate2)
                    { return (+1); }
                    else
                    { return (0); }

                }
                catch (Exception)
                { }
            }

            // String.Compare is culture-sensitive and may return values other than −1 and 1.
            // Callers here only test the sign.
            return (short)(String.Compare(string1, string2));
        }

        /// <summary>
        /// Compares as numbers (when tryDouble is set) and then as text, never as dates.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return (CompareStrings(string1, string2, tryDouble, false));
        }

        /// <summary>
        /// Returns true when strCheck matches any entry in strSubStrings, a list separated by ';'
        /// or '|' in which '%' at the start or end acts as a wildcard. "%x%" means contains, "x%"
        /// means starts with, "%x" means ends with, and a plain entry must equal the text exactly,
        /// case included. For example, "Invoice 12" matches "Inv%|%99" through its first entry. A
        /// blank list or blank strCheck gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            short sResult;
            int i;
            int iFinal;
            short sCountSeperator;
            string[] strCheckString;
            short sStart;
            int j;


            if (strSubStrings.Trim() == "" || strSubStrings == null)
            { return false; }

            if (strCheck == null || strCheck.Trim() == "")
            { return false; }

            // Leading and trailing spaces on the checked text are ignored. The entries are trimmed
            // when they are split below.
            strCheck = strCheck.Trim();

            sCountSeperator = 1;
            // The last character is not counted, so a trailing separator adds no entry. For
            // example, "a;b;" gives two entries.
            for (iFinal = 0; iFinal < strSubStrings.Length - (1); iFinal++)
            {
                if (strSubStrings.Substring(iFinal, 1) == ";" ||
                    strSubStrings.Substring(iFinal, 1) == "|")
                {
                    sCountSeperator++;
                }
            }

            strCheckString = new string[sCountSeperator];
            for (j = 0; j < strCheckString.Length; j++)
            {
                strCheckString[j] = "";
            }

            sResult = 0;
            sStart = 0;


            // Appending ";;" makes sure the final entry is also ended by a separator, so the split
            // loop below stores it.
            strSubStrings = strSubStrings + ";;";

            for (i = 0; i < strSubStrings.Length - (1); i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" ||
                    strSubStrings.Substring(i, 1) == "|")
                {
                    strCheckString[(int)sResult] = strSubStrings.Substring(sStart, i - sStart).Trim();
                    sStart = (short)(i + 1);
                    sResult++;

                    // The split stops once the array is full, which drops the empty text after a
                    // trailing separator.
                    if (sResult == strCheckString.Length)
                    { break; }
                }
            }


            for (i = 0; i < strCheckString.Length; i++)
            {
                // An entry of a lone "%" matches any non-blank text.
                if (strCheckString[i] == "%")
                { return true; }

                // An entry with no literal text (such as "" or "%%") is skipped, and so is one
                // whose literal text is longer than the checked text, since neither can match.
                if (strCheckString[i].Replace("%", "").Length <= 0 ||
                    strCheckString[i].Replace("%", "").Length > strCheck.Length)
                { continue; }

                // An entry that contains '%' skips the exact comparison, so an entry with '%' only
                // in the middle, such as "a%b", matches nothing.
                if (!strCheckString[i].Contains("%"))
                {
                    if (strCheckString[i] == strCheck)
                    { return true; }
                }

                if (strCheckString[i].Substring(strCheckString[i].Length - 1, 1) == "%" &&
                    strCheckString[i].Substring(0, 1) == "%")
                {
                    // Both outer '%' characters are removed, and the remaining text is searched
                    // for anywhere in strCheck.
                    strCheckString[i] = strCheckString[i].Substring(1, strCheckString[i].Length - 2);

                    if (strCheck.Contains(strCheckString[i]) || strCheck == strCheckString[i])
                    { 
                        return true;
                    }
                }
                else if (strCheckString[i].Substring(strCheckString[i].Length - 1, 1) == "%")
                {
                    // The trailing '%' is removed, and the rest must match the start of strCheck.
                    strCheckString[i] = strCheckString[i].Substring(0, strCheckString[i].Length - 1);

                    if (strCheckString[i].Length <= strCheck.Length)
                    {
                        if (strCheck.Substring(0, strCheckString[i].Length) == strCheckString[i])
                            { return true; }
                    }
                }
                else if (strCheckString[i].Substring(0, 1) == "%")
                {
                    // The leading '%' is removed, and the rest must match the end of strCheck.
                    strCheckString[i] = strCheckString[i].Substring(1, strCheckString[i].Length - 1);

                    if (strCheckString[i].Length <= strCheck.Length)
                    {
                        if (strCheck.Substring(strCheck.Length - strCheckString[i].Length, strCheckString[i].Length) == strCheckString[i])
                            { return true; }
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// Builds a payment reference from the three numbers in the order set by the ocr*Order
        /// fields. It pads the result with fillOcrNumber and then zeros up to minimumOcrNumber, and
        /// cuts it to maximumOcrNumber. The last two characters are then replaced by a length digit
        /// and a Luhn check digit, so the final length equals the length after cutting.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                // When OCR references are turned off, the caller receives "0" instead of a
                // reference.
                return "0";
            }

            string finalOCR = "";
            string luhn;
            short fillNumberSize;

            // Three passes append the parts whose order value is 1, then 2, then 3. Parts sharing
            // a value are appended in customer, bill, organisation order, and a part whose value
            // lies outside 1 to 3 is left out.
            if (ocrCustomerNumberOrder == 1)
            {
                finalOCR += customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                finalOCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                finalOCR += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                finalOCR += customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                finalOCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                finalOCR += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                finalOCR += customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                finalOCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                finalOCR += organisationNumber;
            }


            if (finalOCR.Length < minimumOcrNumber)
            {
                // Only as many leading characters of fillOcrNumber as are needed are used, capped
                // at its length. The zero padding below covers any shortfall.
                fillNumberSize = (short)(minimumOcrNumber - finalOCR.Length);
                if (fillNumberSize > fillOcrNumber.Length)
                {
                    fillNumberSize = (short)fillOcrNumber.Length;
                }
                finalOCR += fillOcrNumber.Substring(0, fillNumberSize);
            }

            if (finalOCR.Length < minimumOcrNumber)
            {
                // The zero string holds 40 characters, so it can only cover a gap of up to 40.
                string tempString = "0000000000000000000000000000000000000000";

                finalOCR += tempString.Substring(0, minimumOcrNumber - finalOCR.Length);
            }

            short maxOCR = maximumOcrNumber;
            if (finalOCR.Length > maxOCR)
            {
                finalOCR = finalOCR.Substring(0, maxOCR);
            }

            // The length digit is the single digit of the length, or its second character when the
            // length has two or more digits (the ones digit for lengths 10 to 99). For example, a
            // length of 10 gives "0".
            luhn = Convert.ToString(finalOCR.Length);
            if (luhn.Length > 1)
            {
                luhn = luhn.Substring(1, 1);
            }

            // The string must hold at least two characters here. Dropping two and adding the
            // length digit and the check digit keeps the length unchanged.
            finalOCR = finalOCR.Substring(0, finalOCR.Length - 2);

            finalOCR += luhn;

            // For example, with the parts "123" and "4567", a minimum of 10 and an empty
            // fillOcrNumber, "1234567" is padded to "1234567000". Its length of 10 gives the digit
            // 0, giving "123456700", whose Luhn sum is 26, so the check digit is 4 and the result
            // is "1234567004".
            return finalOCR + GetLuhn(finalOCR);
        }

        /// <summary>
        /// Always removes ' and *. When fileName is true, it also removes the characters that
        /// cannot appear in a single file name, including the path separators and the drive colon.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            const bool ADVANCED = true;

            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == ADVANCED)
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
        /// Returns true if the folder exists. Otherwise, when createPath is set, it asks the user
        /// in the selected language whether to create the folder and returns whether that
        /// succeeded. When createPath is not set, it reports the path as invalid and returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            const bool ADVANCED = true;

            string text;
            string text1;

            if (Directory.Exists(path))
            { return true; }

            if (createPath == ADVANCED)
            {
                // The codes "en", "no", "de" and "fi" select their own text. Any other value, null
                // included, gets the Swedish text.
                if (selectedLanguage == "en")
                { text1 = "The specified directory '" + path + " does not exist. Do you want to create this directory?"; }
                else if (selectedLanguage == "no")
                { text1 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?"; }
                else if (selectedLanguage == "de")
                { text1 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?"; }
                else if (selectedLanguage == "fi")
                { text1 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?"; }
                else
                { text1 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?"; }

                // Answering No returns false without touching the file system.
                if (MessageBox.Show(this, text1, GetMessageTitle(text1), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                { return false; }

                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    // Any exception from CreateDirectory is reported to the user, and the method
                    // returns false.
                    if (selectedLanguage == "en")
                    { text = "Could not create directory."; }
                    else if (selectedLanguage == "no")
                    { text = "Kunne ikke opprette mappen."; }
                    else if (selectedLanguage == "de")
                    { text = "Kunne ikke oprette mappe."; }
                    else if (selectedLanguage == "fi")
                    { text = "Hakemistoa ei voitu luoda."; }
                    else
                    { text = "Kunde inte skapa katalogen."; }

                    MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return false;
                }
            }
            else
            {
                if (selectedLanguage == "en")
                { text1 = "The path is invalid."; }
                else if (selectedLanguage == "no")
                { text1 = "Filbanen er ugyldig."; }
                else if (selectedLanguage == "de")
                { text1 = "Filstien er ugyldig."; }
                else if (selectedLanguage == "fi")
                { text1 = "Hakemistoa ei voitu luoda."; }
                else
                { text1 = "Sökvägen är ogiltig."; }

                MessageBox.Show(text1, GetMessageTitle(text1), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return false;
            }
        }

        /// <summary>
        /// Creates the folder if needed, without asking or showing messages. Any exception from
        /// CreateDirectory gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
            { return true; }

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            { return false; }
        }

        /// <summary>
        /// Sorts the ComboBox entries with the same placeholder insertion scheme as SortListView,
        /// comparing as numbers and then as text. The entries come back as their ToString() text,
        /// so any non-string item objects are replaced by strings.
        /// </summary>
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            const bool ADVANCED = true;

            int i = comboBox.Items.Count;
            if (i < 1)
            { return; }

            #region Variables

                int j;
                int k;
                string s1;
                string[] arrayItem;
                int m;
                int n;
                string s3;
                string s2;
                string s4;
                bool bolTryDouble = true;
                bool bolTryDate = true;
                int intCountDouble = 0;
                int intCountDate = 0;
                
            #endregion Variables


            // *** Adds only phrase in temporary array ***
            s2 = "%&";
            arrayItem = new string[i];
            for (n = 0; n < i; n++)
            {
                arrayItem[n] = s2;
            }

            // *** Adds all item from the comboBox in the temporary array in alfabetical order ***
            for (j = 0; j < i; j++)
            {
                // The filled slots form a prefix of arrayItem. A new entry goes before the first
                // placed entry it sorts ahead of, or into the first placeholder.
                for (k = 0; k < i; k++)
                {
                    if (ascending == ADVANCED)
                    {
                        s1 = comboBox.Items[j].ToString();
                        s3 = arrayItem[k];
                    }
                    else
                    {
                        s3 = comboBox.Items[j].ToString();
                        s1 = arrayItem[k];
                    }

                    s4 = arrayItem[k];

                    // *** if Items is convertable to a double, the list with be compare with double ***
                    if (bolTryDouble == ADVANCED)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                s1 = s1.Replace(",", ".");
                                s3 = s3.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                s1 = s1.Replace(".", ",");
                                s3 = s3.Replace(".", ",");
                            }

                            // As in SortListView, the parse test runs once per source entry, on
                            // the source entry's key, and the third failure turns numeric
                            // comparison off.
                            if (k == 0)
                                Convert.ToDouble(ascending ? s1 : s3);
                        }
                        catch (Exception)
                        {
                            intCountDouble++;
                            if (intCountDouble > 2)
                            {
                                bolTryDouble = false;
                            }
                        }
                    }
                    if (bolTryDate == ADVANCED)
                    {
                        try
                        {
                            DateTime date = Convert.ToDateTime(s1);
                        }
                        catch (Exception)
                        {
                            intCountDate++;
                            if (intCountDate > 2)
                            {
                                bolTryDate = false;
                            }
                        }
                    }

                    // *** sorts the items in alphabetical order ***
                    if (CompareStrings(s1, s3, bolTryDouble) < 0 && s4 != s2)
                    {
                        // Shifting right overwrites only the trailing placeholder, since fewer
                        // than all entries have been placed so far.
                        for (m = i - 1; m > k; m--)
                        {
                            arrayItem[m] = arrayItem[m - 1];
                        }

                        arrayItem[k] = comboBox.Items[j].ToString();

                        break;
                    }
                    else if (s4 == s2)
                    {
                        arrayItem[k] = comboBox.Items[j].ToString();

                        break;
                    }
                }
            }

            // The list is refilled in sorted order from the string copies.
            comboBox.Items.Clear();
            for (j = 0; j < i; j++)
            {
                comboBox.Items.Add(arrayItem[j]);
            }
        }

        /// <summary>
        /// Counts the pieces that dividing the trimmed phrase by the divider yields: the number of
        /// divider characters plus one. Only single-character dividers can match. "a,,b" with ","
        /// gives 3, and a blank phrase gives 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int i;
            int iWords = 0;
            int iLength = phrase.Length;

            for (i = 0; i < iLength; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    iWords++;
                }
            }

            return iWords + 1;
        }

        /// <summary>
        /// Counts space-separated words, giving 0 for a blank phrase. Every space counts, so "a  b"
        /// with two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            { return 0; }

            int i;
            int iWords = 0;
            int iLength = phrase.Length;

            for (i = 0; i < iLength; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    iWords++;
                }
            }

            return iWords + 1;
        }

        /// <summary>
        /// Splits phrase at each divider into CountWords(phrase, divider) pieces. Every piece
        /// is trimmed. For example "a, b,c" with "," gives "a", "b", "c".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short sCountWords = (short)CountWords(phrase, divider);
            if (sCountWords == 0)
            {
                string[] s = new string[1];
                s[0] = "";
                return s;
            }

            // Each piece starts as "", so a piece the loop never reaches stays an empty string
            // rather than null.
            string[] words = new string[sCountWords];
            int i;
            int j;
            int k = 0;
            int iStart;
            int iLength;

            for (i = 0; i < words.Length; i++)
            {
                words[i] = "";
            }


            iLength = -1;
            iStart = 0;
            k = 0;
            // Setting iLength to -1 makes the next pass's increment start the new word at length
            // 0.
            for (j = 0; j < phrase.Length; j++)
            {
                iLength++;

                // Each divider ends the current piece, and adjacent dividers produce empty pieces.
                // For example, "a,,b" gives "a", "", "b".
                if (phrase.Substring(j, 1).Contains(divider))
                {
                    if (iLength >= 0)
                    {
                        words[k] = phrase.Substring(iStart, iLength);
                        words[k] = words[k].Trim();
                        k++;              
                    }

                    if (k == CountWords(phrase, divider))
                    { return words; }

                    iStart = j + 1;
                    iLength = -1;
                }
            }

            // The text after the last divider becomes the final piece. A trailing divider
            // therefore yields a final "", and an empty phrase keeps the single piece "".
            if (phrase.Length > 0)
            {
                words[k] = phrase.Substring(iStart, iLength + 1).Trim();
            }


            return words;
        }

        /// <summary>
        /// Splits the trimmed phrase at spaces, treating a run of spaces as one separator, so "a
        /// b" gives "a" and "b". A blank phrase gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            { return new string[0]; }


            string[] iWords = new string[CountWords(phrase)];
            int j;
            int k = 0;
            int iStart;
            int iLength;

            // After trimming, index 0 is never a space, so the scan starts at index 1 with that
            // first character already counted, which keeps iLength equal to j − iStart at each
            // space.
            iLength = 0;
            iStart = 0;
            k = 0;
            for (j = 1; j < phrase.Length; j++)
            {
                iLength++;

                if (phrase.Substring(j, 1).Contains(" "))
                {
                    // A length of 0 means a second space directly follows the first, so no empty
                    // word is stored.
                    if (iLength != 0)
                    {
                        iWords[k] = phrase.Substring(iStart, iLength);
                        k++;
                    }

                    if (k == CountWords(phrase))
                    { return iWords; }

                    iStart = j + 1;
                    iLength = -1;
                }
            }

            iWords[k] = phrase.Substring(iStart, iLength + 1);
            // CountWords counts every space, so the array can be larger than the number of words.
            // Resizing drops the unused slots.
            Array.Resize(ref iWords, k + 1);

            return iWords;
        }

        /// <summary>
        /// Maps the stored numbers 0, 1 and 2 to None, Limited and Full. Any other value shows an
        /// error box and falls back to None.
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
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return UserAccess.None;
            }
        }

        /// <summary>
        /// Returns the number of ';' characters in the trimmed phrase plus one, which is 1 for a
        /// blank phrase.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int i;
            int iWords = 0;
            int iLength = phrase.Length;

            for (i = 0; i < iLength; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    iWords++;
                }
            }

            return iWords + 1;
        }

        /// <summary>
        /// Splits phrase at ';' into trimmed entries. A blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            { return new string[0]; }


            string[] iWords = new string[CountServerStrings(phrase)];
            int j;
            int k = 0;
            int iStart;
            int iLength;

            iLength = 0;
            iStart = 0;
            k = 0;
            // The scan starts at index 1, so the character at index 0 is always taken as the start
            // of the first entry.
            for (j = 1; j < phrase.Length; j++)
            {
                iLength++;

                if (phrase.Substring(j, 1).Contains(";"))
                {
                    // After a separator iLength is reset to −1 and raised to 0 on the next step,
                    // so this test always holds and empty entries are kept. For example, "a;;b"
                    // gives "a", "", "b".
                    if (iLength >= 0)
                    {
                        iWords[k] = phrase.Substring(iStart, iLength);
                        iWords[k] = iWords[k].Trim();
                        k++;
                    }

                    if (k == CountServerStrings(phrase))
                    { return iWords; }

                    iStart = j + 1;
                    iLength = -1;
                }
            }

            // The text after the last ';' becomes the final entry, so a trailing ';' yields a
            // final "".
            iWords[k] = phrase.Substring(iStart, iLength + 1).Trim();

            return iWords;
        }
               
    }
}
