/*
 * Helpers for the FileLink form: header checks on binary files, writing a small settings file,
 * file name and directory handling, Luhn check digits and payment reference numbers, in-place
 * sorting of ListView and ComboBox contents, wildcard pattern matching and splitting of delimited
 * strings. The methods read form fields declared elsewhere in the class, such as strDecimal for
 * the decimal separator, the ocr settings, selectedLanguage and mainDirectory. CreateOCR builds
 * its digits and finishes with GetLuhn. Both sort methods order values through CompareStrings. The
 * splitting methods size their result arrays from the matching CountWords or CountServerStrings
 * call.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class FileLink : Form
    {
        /// <summary>
        /// Reads the first length-prefixed string, in the format BinaryWriter.Write(string)
        /// produces, and reports whether it is exactly "Users". A missing, unreadable or empty
        /// file, or one whose first bytes are not a valid string, throws inside the try and gives
        /// false.
        /// </summary>
        bool LoadUsersTest(string fileName)
        {
            // Declared outside the try so the catch can close whatever was opened.
            FileStream Filestream = null;
            BinaryReader Reader = null;
            string strTest;
            try
            {
                Filestream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                Reader = new BinaryReader(Filestream);
                strTest = Reader.ReadString();
                if (strTest != "Users")
                {
                    Filestream.Close();
                    return false;                    
                }
                else
                {
                    Filestream.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                // When the FileStream constructor itself threw, Filestream is still null, so the
                // Close call throws as well. This empty catch absorbs that, and the method still
                // returns false.
                try
                {
                    Filestream.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
        }
        /// <summary>
        /// Same check as LoadUsersTest, except that only the first eight characters must equal
        /// "Settings", so any text after them is accepted. A header shorter than eight characters
        /// makes Substring throw, which the catch turns into false.
        /// </summary>
        bool LoadSettingsTest(string fileName)
        {
            FileStream Filestream = null;
            BinaryReader Reader = null;
            string strTest;
            try
            {
                Filestream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                Reader = new BinaryReader(Filestream);
                strTest = Reader.ReadString();
                if (strTest.Substring(0, 8) != "Settings")
                {
                    Filestream.Close();
                    return false;
                }
                else
                {
                    Filestream.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                try
                {
                    Filestream.Close();
                }
                catch (Exception)
                {
                }                
                return false;
            }
        }
        bool LoadFileSettings()
        {
            return true;
        }
        /// <summary>
        /// Writes mainDirectory + "Ekonomi.bin", replacing any existing file, as two
        /// length-prefixed strings: useAdvancedFileSettings in its text form, then
        /// fileNameFileSettings. The path is joined by plain concatenation, so mainDirectory has to
        /// end with a path separator.
        /// </summary>
        bool SaveFileSettings()
        {
            FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter Writer = new BinaryWriter(fs);
            try
            {
                // BinaryWriter writes no field names, so anything reading this file must take the
                // two strings in this same order.
                Writer.Write(Convert.ToString(useAdvancedFileSettings));
                Writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            fs.Close();
            return true;
        }
        /// <summary>
        /// Returns fileName with the given extension appended. A blank fileName gives "" and a
        /// blank extension returns fileName unchanged. Dots are stripped from the extension first,
        /// so ".pdf" and "pdf" behave alike. With removeOtherExtensions set, everything from the
        /// first dot onward is cut before appending, so "report.old.txt" with "pdf" becomes
        /// "report.pdf". Without it the result is "report.old.txt.pdf".
        /// </summary>
        string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName) == true)
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension) == true)
            {
                return fileName;
            }
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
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
        /// Verifies a number whose last digit is a Luhn check digit. Dashes and spaces are removed,
        /// then digits are weighted 1, 2, 1, 2 from the right. A product above 9 has 9 subtracted,
        /// and the number is valid when the sum ends in 0. For "18": 8×1 = 8 and 1×2 = 2, sum 10,
        /// so true. Any other character makes Convert.ToInt16 throw and gives false.
        /// </summary>
        bool CheckLuhn(string strValue)
        {
            int strValLength = strValue.Length;
            short weightFactor = 1;
            short totalSum = 0;
            short individualValue = 0;
            weightFactor = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strValLength = strValue.Length;
            for (int i = strValLength; i > 0; --i)
            {
                try
                {
                    individualValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weightFactor);
                }
                catch (Exception)
                {
                    return false;
                }
                if (individualValue > 9)
                {
                    totalSum += ((short)(individualValue - 9));
                }
                else
                {
                    totalSum += individualValue;
                }
                weightFactor += 1;
                // Alternates the weight between 1 and 2.
                weightFactor = weightFactor == 3 ? (short)1 : weightFactor;
            }
            return Convert.ToString(totalSum).EndsWith("0");
        }
        /// <summary>
        /// Computes the Luhn check digit to append to strValue. Weights start at 2 on the rightmost
        /// digit because the appended digit will take the weight-1 position when CheckLuhn runs.
        /// For "1": 1×2 = 2, sum 2, and 10 − 2 = 8, giving "8"; CheckLuhn("18") then holds. A
        /// non-digit character returns "E" instead of a digit, and an empty string gives "0".
        /// </summary>
        string GetLuhn(string strValue)
        {
            int strValLength = strValue.Length;
            short weightFactor = 0;
            short totalSum = 0;
            short individualValue = 0;
            weightFactor = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strValLength = strValue.Length;
            for (int i = strValLength; i > 0; --i)
            {
                try
                {
                    individualValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weightFactor);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (individualValue > 9)
                {
                    totalSum += ((short)(individualValue - 9));
                }
                else
                {
                    totalSum += individualValue;
                }
                weightFactor += 1;
                weightFactor = weightFactor == 3 ? (short)1 : weightFactor;
            }
            // Only the last decimal digit of the sum matters. A last digit of 0 would give 10,
            // which the step below turns into 0.
            string strTemp = Convert.ToString(totalSum);
            string strLast = strTemp.Substring(strTemp.Length - 1, 1);
            individualValue = ((short)(10 - Convert.ToInt16(strLast)));
            individualValue = individualValue == 10 ? (short)0 : individualValue;

            return (Convert.ToString(individualValue));

        }
        /// <summary>
        /// Sorts the rows of listView by the text in column indexColumn using insertion. Each row
        /// is placed into a cache array of placeholder rows, shifting later cache entries down by
        /// one, and the list is then cleared and refilled from the cache. Comparisons go through
        /// CompareStrings, which tries numbers, then dates, then text. Nothing happens for an empty
        /// list, and the number of comparisons grows with the square of the row count.
        /// </summary>
        void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i = listView.Items.Count;
            if (i >= 1)
            {
                string strTempListView;
                int extremeI;
                int x, y, intTemp;
                string strtempListViewItem;
                short colCount = (short)listView.Items[0].SubItems.Count;
                bool bolNumber = true;
                bool bolDate = true;
                int intNumberOfNulls = 0;
                int intNumberOfNullsDate = 0;
                System.DateTime dateTemp;
                string strListViewText;
                string strText;

                // Turns off the control's own sorting so that the Add calls at the end keep the
                // cache order instead of being re-sorted by item text.
                listView.Sorting = System.Windows.Forms.SortOrder.None;

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Marks a free cache slot. The loops below tell empty slots from filled ones by
                // comparing the sort column text against this value.
                strtempListViewItem = "%&";

                // Each cache row gets colCount extra subitems on top of the one a new ListViewItem
                // already holds, giving colCount + 1. CloneListViewItem copies Count − 1 of them,
                // which matches the source rows' subitem count taken from the first row.
                ListViewItem[] Cache = new ListViewItem[i];
                for (x = 0; x < i; ++x)
                {
                    Cache[x] = new ListViewItem();
                    Cache[x].Text = strtempListViewItem;
                    for (intTemp = colCount; intTemp > 0; --intTemp)
                    {
                        Cache[x].SubItems.Add(strtempListViewItem);
                    }
                }
                intNumberOfNulls = 0;
                intNumberOfNullsDate = 0;
                // The outer loop takes each source row in turn, and the inner loop scans the cache
                // from the top for its position. Setting y past i ends that scan once the row is
                // placed.
                for (extremeI = 0; extremeI < i; ++extremeI)
                {
                    for (y = 0; y < i; ++y)
                    {
                        // For ascending order, strText is the source row and strListViewText the
                        // cached row, so a source value smaller than the cached one goes in front
                        // of it. Descending swaps the roles, so a larger source value goes in
                        // front.
                        if (ascending == true)
                        {
                            strText = listView.Items[extremeI].SubItems[indexColumn].Text;
                            strListViewText = Cache[y].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            strListViewText = listView.Items[extremeI].SubItems[indexColumn].Text;
                            strText = Cache[y].SubItems[indexColumn].Text;
                        }

                        strTempListView = Cache[y].SubItems[indexColumn].Text;

                        // Both texts are rewritten so that either "," or "." becomes strDecimal.
                        // The parse test runs only at y == 0, so once per source row and on the
                        // source row's text. Up to two failures keep numeric comparison on; the
                        // third turns it off for every later row. A column with one or two blank
                        // or odd cells therefore still sorts as numbers.
                        if (bolNumber == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    strText = strText.Replace(",", ".");
                                    strListViewText = strListViewText.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strText = strText.Replace(".", ",");
                                    strListViewText = strListViewText.Replace(".", ",");
                                }
                                if (y == 0)
                                    Convert.ToDouble(ascending ? strText : strListViewText);
                            }
                            catch (Exception)
                            {
                                intNumberOfNulls = intNumberOfNulls + 1;
                                if (intNumberOfNulls <= 2)
                                {
                                    bolNumber = true;
                                }
                                else
                                {
                                    bolNumber = false;
                                }
                            }
                        }

                        // Date detection follows the same limit of two failures and is also tested
                        // once per source row. While numeric detection is still on, the tested
                        // text is the one after the separator rewrite.
                        if (bolDate == true && y == 0)
                        {
                            try
                            {
                                dateTemp = Convert.ToDateTime(ascending ? strText : strListViewText);
                            }
                            catch (Exception)
                            {
                                intNumberOfNullsDate = intNumberOfNullsDate + 1;
                                if (intNumberOfNullsDate <= 2)
                                {
                                    bolDate = true;
                                }
                                else
                                {
                                    bolDate = false;
                                }
                            }
                        }
                        // A source row that sorts before an occupied slot is inserted there.
                        // Entries from y onward shift down by one, dropping the last entry. That
                        // entry is still a placeholder, because only extremeI of the i slots are
                        // filled at this point.
                        if (CompareStrings(strText, strListViewText, bolNumber, bolDate) < 0 && strTempListView != strtempListViewItem)
                        {
                            for (intTemp = i - 1; intTemp > y; --intTemp)
                            {
                                CloneListViewItem(Cache[intTemp], Cache[intTemp - 1]);
                            }

                            CloneListViewItem(Cache[y], listView.Items[extremeI]);

                            y = i + 1;
                        }
                        else if (strTempListView == strtempListViewItem)
                        {
                            CloneListViewItem(Cache[y], listView.Items[extremeI]);
                            y = i + 1;
                        }
                    }
                }
                // The cache rows replace the originals, so afterward the list holds new
                // ListViewItem objects rather than the ones it had before.
                listView.Items.Clear();
                for (intTemp = 0; intTemp < i; ++intTemp)
                {
                    listView.Items.Add(Cache[intTemp]);
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// Copies the text of item2 and its subitems into item1 for indices 0 to
        /// item1.SubItems.Count − 2, leaving item1's last subitem untouched. Any exception, such as
        /// item2 having fewer subitems, is swallowed and leaves item1 partly copied.
        /// </summary>
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int i = 0; i < item1.SubItems.Count-1; ++i)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Numeric comparison is tried first. If a number parse fails, dates are tried next when
        /// tryDate is set, then text. Returns -1, 0 or 1 for numbers and dates; for text it returns
        /// the sign from string.Compare, which depends on the current culture.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double temp1 = Convert.ToDouble(string1);
                    double temp2 = Convert.ToDouble(string2);
                    if (temp1 < temp2)
                    {
                        return -1;
                    }
                    if (temp1 > temp2)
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
                    System.DateTime date = Convert.ToDateTime(string1);
                    System.DateTime date2 = Convert.ToDateTime(string2);
                    if (date < date2)
                    {
                        return -1;
                    }
                    if (date > date2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }

            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Same comparison without the date step, so values that are not numbers compare as text.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Reports whether strCheck, trimmed, matches any pattern in strSubStrings, a list
        /// separated by ";" or "|". A pattern of "%" alone matches anything. "x" needs an exact
        /// match, "x%" a prefix, "%x" a suffix and "%x%" a substring, all case-sensitive. A blank
        /// strCheck or pattern list gives false. For "Invoice 12" with "Bill%;%12", the prefix test
        /// fails and the suffix test succeeds, so the result is true.
        /// </summary>
        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == false && string.IsNullOrEmpty(strCheck.Trim()) == false)
            {
                strCheck = strCheck.Trim();
                string[] strGetString;
                int numberOfStrings = 1;
                // Counts separators to size the array. The last character is skipped, so a
                // trailing separator adds no empty pattern: "a;b;" gives 2.
                for (int i = 0; i < strSubStrings.Length-1; ++i)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        numberOfStrings = (numberOfStrings + 1);
                    }
                }
                strGetString = new string[numberOfStrings];
                for (int i = 0; i < strGetString.Length; ++i)
                {
                    strGetString[i] = "";
                }
                short strGetStringsCounter = 0;
                short divStart = 0;
                // Appending ";;" guarantees that the final pattern is followed by a separator, so
                // the split loop below stores it. The loop stops as soon as the array is full.
                strSubStrings = strSubStrings + ";;";
                for (int i = 0; i < strSubStrings.Length-1; ++i)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        strGetString[strGetStringsCounter] = strSubStrings.Substring(divStart, i - divStart);
                        strGetString[strGetStringsCounter] = strGetString[strGetStringsCounter].Trim();
                        divStart = (short)(i + 1);
                        strGetStringsCounter = (short)(strGetStringsCounter + 1);
                        if (strGetStringsCounter == strGetString.Length)
                        {
                            break;
                        }
                    }
                }
                for (int i = 0; i < strGetString.Length; ++i)
                {
                    if (strGetString[i] == "%")
                    {
                        return true;
                    }
                    // Patterns that are empty once "%" is removed, or whose fixed text is longer
                    // than strCheck, are skipped. A "%" only in the middle, as in "a%b", fits none
                    // of the branches and never matches.
                    if (strGetString[i].Replace("%", "").Length > 0 && strGetString[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (strGetString[i].Contains("%") == false && strGetString[i] == strCheck)
                        {
                            return true;
                        }
                        else if (strGetString[i].Substring(strGetString[i].Length - 1, 1) == "%" && strGetString[i].Substring(0, 1) == "%")
                        {
                            strGetString[i] = strGetString[i].Substring(1, strGetString[i].Length - 2);
                            if (strCheck.Contains(strGetString[i]) == true || strCheck == strGetString[i])
                            {
                                return true;
                            }
                        }
                        else if (strGetString[i].Substring(strGetString[i].Length - 1, 1) == "%")
                        {
                            strGetString[i] = strGetString[i].Substring(0, strGetString[i].Length - 1);
                            if (strGetString[i].Length <= strCheck.Length)
                            {
                                string compString = strGetString[i];
                                if (strCheck.Substring(0, compString.Length) == compString)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strGetString[i].Substring(0, 1) == "%")
                        {
                            strGetString[i] = strGetString[i].Substring(1, strGetString[i].Length - 1);
                            if (strGetString[i].Length <= strCheck.Length)
                            {
                                string compString = strGetString[i];
                                if (strCheck.Substring(strCheck.Length - strGetString[i].Length, compString.Length) == compString)
                                {
                                    return true;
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
        /// Builds a payment reference from up to three parts and returns "0" when ocrUse is off.
        /// Parts are joined according to their order settings 1, 2 and 3. A part with any other
        /// order value is left out, and parts sharing an order keep the customer, bill,
        /// organisation sequence. The result is padded to minimumOcrNumber and cut to
        /// maximumOcrNumber. Its last two characters are then replaced by a length digit and a Luhn
        /// check digit.
        /// </summary>
        string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            string tempOCR;
            short lengthDiffrence;
            if (ocrUse == false)
            {
                return "0";
            }
            tempOCR = "";
            if (ocrCustomerNumberOrder == 1)
            {
                tempOCR = tempOCR + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                tempOCR = tempOCR + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                tempOCR = tempOCR + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                tempOCR = tempOCR + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                tempOCR = tempOCR + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                tempOCR = tempOCR + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                tempOCR = tempOCR + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                tempOCR = tempOCR + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                tempOCR = tempOCR + organisationNumber;
            }
            // Padding is taken first from fillOcrNumber, as much of it as fits.
            if (tempOCR.Length < minimumOcrNumber)
            {
                lengthDiffrence = (short)(minimumOcrNumber - tempOCR.Length);
                if (lengthDiffrence > fillOcrNumber.Length)
                {
                    lengthDiffrence = (short)fillOcrNumber.Length;
                }
                tempOCR = tempOCR + fillOcrNumber.Substring(0, lengthDiffrence);
            }
            if (tempOCR.Length < minimumOcrNumber)
            {
                // Zeros cover whatever fillOcrNumber could not supply, up to 40 of them.
                string strAddToOCR = "0000000000000000000000000000000000000000";
                tempOCR = tempOCR + strAddToOCR.Substring(0, minimumOcrNumber - tempOCR.Length);
            }
            // Cutting to the maximum happens before the length and check digits are added, and
            // those steps keep the length unchanged, so the final length never exceeds
            // maximumOcrNumber.
            if (tempOCR.Length > maximumOcrNumber)
            {
                tempOCR = tempOCR.Substring(0, maximumOcrNumber);
            }
            // For lengths below 100 the length digit is the last digit of the total length.
            // Dropping two characters and then adding this digit and the check digit keeps the
            // length the same. Example: parts "123" and "456", minimum 8, fill "99". The padded
            // "12345699" has length 8, becomes "1234568", and GetLuhn adds "2", giving "12345682".
            string strLast = Convert.ToString(tempOCR.Length);
            if (strLast.Length > 1)
            {
                strLast = strLast.Substring(1, 1);
            }
            tempOCR = tempOCR.Substring(0, tempOCR.Length - 2);
            tempOCR = tempOCR + strLast;
            // If the reference contains a non-digit character, GetLuhn returns "E" and the
            // reference ends in "E".
            return tempOCR + GetLuhn(tempOCR);
        }
        /// <summary>
        /// Removes apostrophes and asterisks from any path. With fileName set it also removes the
        /// colon, both slashes, ?, ", &lt;, &gt; and |, so a full path passed that way collapses
        /// into a single name.
        /// </summary>
        string RemoveInvalidPathChar(string path, bool fileName)
        {
            //Replace invalid path characters!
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
        /// Returns true at once when the directory exists. Otherwise, with createPath set, it asks
        /// the user whether to create the directory, in the language picked by selectedLanguage;
        /// the last branch serves any unlisted code. Answering No gives false, a successful create
        /// gives true, and a failed create shows a message and gives false. Without createPath it
        /// shows a message and returns false.
        /// </summary>
        bool ValidPath(string path, bool createPath)
        {
            string strTempText;
            if (Directory.Exists(path) == true)
            {
                return true;
            }
            if (createPath == true)
            {
                if (selectedLanguage == "en")
                {
                    strTempText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strTempText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strTempText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strTempText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strTempText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                if (MessageBox.Show(this, strTempText,
                    GetMessageTitle(strTempText), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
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
                    if (selectedLanguage == "en")
                    {
                        strTempText = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strTempText = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strTempText = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strTempText = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strTempText = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(strTempText, GetMessageTitle(strTempText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    strTempText = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strTempText = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strTempText = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strTempText = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strTempText = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(strTempText, GetMessageTitle(strTempText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }
        /// <summary>
        /// Silent counterpart of ValidPath: true when the directory exists or could be created,
        /// false on any exception, with no messages shown.
        /// </summary>
        bool CreatePath(string path)
        {
            if (Directory.Exists(path) == true)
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
                return false;
            }
        }
        /// <summary>
        /// Sorts the combo box entries by their ToString text with the same cache-and-shift
        /// insertion as SortListView, then clears the box and adds the strings back. Afterward the
        /// box holds strings, not the original item objects. Numbers are tried before text through
        /// the three-argument CompareStrings, and numeric detection turns off after more than two
        /// parse failures.
        /// </summary>
        void SortComboBox(ComboBox comboBox, bool ascending)
        {
            // The count is held in a short, so this assumes at most 32767 entries.
            short _numberOfItems = (short)comboBox.Items.Count;
            if (_numberOfItems >= 1)
            {
                string[] strCache = new string[_numberOfItems];
                string str1;
                string str2;
                string strtempListViewItem;
                strtempListViewItem = "%&";
                for (int i = 0; i < _numberOfItems; ++i)
                {
                    strCache[i] = strtempListViewItem;
                }
                bool bolNumber = true;
                bool bolDate = true;
                int intNumberOfNulls = 0;
                int intNumberOfNullsDate = 0;
                for (int i = 0; i < _numberOfItems; ++i)
                {
                    for (int j = 0; j < _numberOfItems; ++j)
                    {
                        if (ascending == true)
                        {
                            str1 = comboBox.Items[i].ToString();
                            str2 = strCache[j];
                        }
                        else
                        {
                            str2 = comboBox.Items[i].ToString();
                            str1 = strCache[j];

                        }
                        string strTemp = strCache[j];
                        if (bolNumber == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    str1 = str1.Replace(",", ".");
                                    str2 = str2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    str1 = str1.Replace(".", ",");
                                    str2 = str2.Replace(".", ",");

                                }
                                if (j == 0)
                                    Convert.ToDouble(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                intNumberOfNulls = intNumberOfNulls + 1;
                                if (intNumberOfNulls <= 2)
                                {
                                    bolNumber = true;
                                }
                                else
                                {
                                    bolNumber = false;
                                }
                            }
                        }

                        if (bolDate == true)
                        {
                            try
                            {
                                DateTime dateTemp = Convert.ToDateTime(str1);
                            }
                            catch (Exception)
                            {
                                intNumberOfNullsDate = intNumberOfNullsDate + 1;
                                if (intNumberOfNullsDate <= 2)
                                {
                                    bolDate = true;
                                }
                                else
                                {
                                    bolDate = false;
                                }
                            }
                        }
                        // When sorting ascending, str1 is the new entry and str2 the cached one.
                        // Descending swaps them, so a smaller or a larger entry, respectively, is
                        // inserted ahead of the cached one, and later entries shift down.
                        if (CompareStrings(str1, str2, bolNumber) < 0 && strTemp != strtempListViewItem)
                        {
                            for (int intTemp = _numberOfItems - 1; intTemp > j; --intTemp)
                            {
                                strCache[intTemp] = strCache[intTemp - 1];
                            }
                            strCache[j] = comboBox.Items[i].ToString();
                            j = _numberOfItems;

                        }
                        else if (strTemp == "%&")
                        {
                            strCache[j] = comboBox.Items[i].ToString();
                            j = _numberOfItems;
                        }
                    }
                }
                comboBox.Items.Clear();
                for (int i = 0; i < _numberOfItems; ++i)
                {
                    comboBox.Items.Add(strCache[i]);
                }
            }
        }
        /// <summary>
        /// Counts occurrences of a one-character divider in the trimmed phrase, plus one. Adjacent
        /// dividers therefore count as empty words, and a blank phrase gives 1. With ";", "a;;b"
        /// gives 3.
        /// </summary>
        int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int numberOfWords = 0;
            for (int i = 0; i < length; ++i)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    numberOfWords = numberOfWords + 1;
                }
            }
            return numberOfWords + 1;
        }
        /// <summary>
        /// Counts single spaces plus one, and a blank phrase gives 0. Each extra space between
        /// words adds one, so "a  b" gives 3. GetWords(string) trims its result down to the real
        /// word count.
        /// </summary>
        int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;
            int numberOfWords = 0;
            for (int i = 0; i < length; ++i)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    numberOfWords = numberOfWords + 1;
                }
            }
            return numberOfWords + 1;
        }
        /// <summary>
        /// Splits the trimmed phrase on a one-character divider and trims every part.
        /// </summary>
        string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short numberOfWords = (short)CountWords(phrase, divider);
            if (numberOfWords == 0)
            {
                string[] retVal = new string[1];
                retVal[0] = "";
                return retVal;
            }
            string[] theWords = new string[numberOfWords];
            for (int i = 0; i < theWords.Length; ++i)
            {
                theWords[i] = "";
            }
            // CharCounter starts at −1 and is incremented before each test, so at a divider it
            // equals the length of the current segment.
            int CharcounterStart = 0;
            int CharCounter = -1;
            int j = 0;
            for (int i = 0; i < phrase.Length; ++i)
            {
                CharCounter = CharCounter + 1;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (CharCounter >= 0)
                    {
                        theWords[j] = phrase.Substring(CharcounterStart, CharCounter);
                        theWords[j] = theWords[j].Trim();
                        j = j + 1;
                    }
                    if (j == CountWords(phrase, divider))
                    {
                        return theWords;
                    }
                    CharcounterStart = i + 1;
                    CharCounter = -1;
                }
            }
            // Stores the segment after the last divider; a trailing divider leaves it as "".
            // Example: "a; b;;c" gives "a", "b", "", "c", and a blank phrase gives one empty
            // string.
            if (phrase.Length > 0)
            {
                theWords[j] = phrase.Substring(CharcounterStart, CharCounter + 1).Trim();
            }
            return theWords;
        }
        /// <summary>
        /// Splits on single spaces. Adjacent spaces give no empty entries, and a blank phrase gives an
        /// empty array.
        /// </summary>
        string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];

            }
            string[] theWords = new string[CountWords(phrase)];
            int CharCounter = 0;
            // Scanning starts at index 1 because the trimmed phrase cannot begin with a space. At
            // a space, CharCounter equals the length of the current word. A second space in a row
            // finds it at 0 and stores nothing.
            int CharcounterStart = 0;
            int j = 0;
            for (int i = 1; i < phrase.Length; ++i)
            {
                CharCounter = CharCounter + 1;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    if (CharCounter != 0)
                    {
                        theWords[j] = phrase.Substring(CharcounterStart, CharCounter);
                        j = j + 1;
                    }
                    if (j == CountWords(phrase))
                    {
                        return theWords;
                    }
                    CharcounterStart = i + 1;
                    CharCounter = -1;
                }
            }
            // Stores the last word and shrinks the array, which CountWords sized by counting every
            // space, to the words actually found. "a  b" is sized 3 and returns "a" and "b".
            theWords[j] = phrase.Substring(CharcounterStart, CharCounter + 1);
            Array.Resize(ref theWords, j + 1);
            return theWords;
        }
        /// <summary>
        /// Maps stored values 0, 1 and 2 to UserAccess None, Limited and Full. Any other value
        /// shows an English error box and falls back to None.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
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
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }
        /// <summary>
        /// Counts ";" separators in the trimmed phrase, plus one. A blank phrase still gives 1, so
        /// GetServerStringArray handles blank input before calling this.
        /// </summary>
        int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int numberOfWords = 0;
            for (int i = 0; i < length; ++i)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    numberOfWords = numberOfWords + 1;
                }
            }
            return numberOfWords + 1;
        }
        /// <summary>
        /// Splits on ";" and trims every part. A blank phrase gives an empty array.
        /// </summary>
        string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            // Unlike GetWords(string), adjacent separators produce empty entries and the array is
            // not resized. "a;;b" gives "a", "", "b", and a trailing ";" adds a final "".
            string[] theWords = new string[CountServerStrings(phrase)];

            int charCounter = 0;
            int charCounterStart = 0;
            int numberOfWords = 0;
            for (int i = 1; i < phrase.Length; ++i)
            {
                charCounter = charCounter + 1;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (charCounter >= 0)
                    {
                        theWords[numberOfWords] = phrase.Substring(charCounterStart, charCounter);
                        theWords[numberOfWords] = theWords[numberOfWords].Trim();
                        numberOfWords = numberOfWords + 1;
                    }
                    if (numberOfWords == CountServerStrings(phrase))
                    {
                        return theWords;
                    }
                    charCounterStart = i + 1;
                    charCounter = -1;
                }
            }
            // Stores the text after the last separator, trimmed, so "srv1; srv2" gives "srv1" and
            // "srv2".
            theWords[numberOfWords] = phrase.Substring(charCounterStart, charCounter + 1).Trim();
            return theWords;
        }
    }
}
