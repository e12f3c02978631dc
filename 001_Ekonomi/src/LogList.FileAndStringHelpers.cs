/*
 * Helper routines for the LogList form. They check binary files for a leading marker string, write
 * a small settings file, adjust file names and paths, compute and check Luhn digits, and build OCR
 * numbers. They also sort ListView and ComboBox contents in place, match text against wildcard
 * pattern lists and split strings into pieces. All are private instance methods that share the
 * form's fields: the decimal separator used by both sort routines, the OCR length, order and fill
 * settings read by CreateOCR, and the language code that picks the text of ValidPath's messages.
 * Both sort routines use one slot-insertion algorithm and leave ordering to CompareStrings,
 * CreateOCR ends by calling GetLuhn, and the splitting routines first call CountWords or
 * CountServerStrings to size their result arrays.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class LogList : Form
    {
        /// <summary>
        /// Returns true only when the file opens and its first BinaryReader string, which is
        /// length-prefixed, equals "Users" exactly. A missing file, a file too short to hold that
        /// string or any read error yields false rather than an exception.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            // Declared outside the try so the catch can close it; it stays null if the FileStream
            // constructor throws.
            FileStream streamReader = null;

            try
            {
                streamReader = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(streamReader);
                if (reader.ReadString() != "Users")
                {
                    streamReader.Close();
                    return false;
                }
                streamReader.Close();
            }
            catch (Exception)
            {
                // The inner try absorbs the NullReferenceException raised when the stream was
                // never opened, so the method still returns false.
                try
                {
                    streamReader.Close();
                }
                catch (Exception) { }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters must read "Settings",
        /// so a marker with any suffix also passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream reader = null;

            try
            {
                reader = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(reader);
                // A first string shorter than eight characters makes Substring throw, and the
                // catch turns that into false.
                if (binaryReader.ReadString().Substring(0, 8) != "Settings")
                {
                    reader.Close();
                    return false;
                }
                reader.Close();
            }
            catch (Exception)
            {
                try
                {
                    reader.Close();
                }
                catch (Exception) { }

                return false;
            }
            return true;
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Recreates Ekonomi.bin, since FileMode.Create truncates an existing file. It holds two
        /// length-prefixed strings: the flag as "True" or "False", then fileNameFileSettings.
        /// </summary>
        private bool SaveFileSettings()
        {
            // The path is built by plain concatenation, so mainDirectory must already end with a
            // directory separator for the file to land inside it. The stream opens before the try,
            // so a failure to open reaches the caller instead of returning false.
            FileStream writer = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter outStream = new BinaryWriter(writer);

            try
            {
                bool bVariable = this.useAdvancedFileSettings;
                // The flag is stored as text rather than with Write(bool), so a reader gets it
                // back with ReadString and must parse it.
                outStream.Write(bVariable.ToString());
                outStream.Write(this.fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            // Closing the FileStream flushes its buffer, so the file content is complete only
            // after this point.
            writer.Close();

            return true;
        }

        /// <summary>
        /// Returns "" for an empty name and the name unchanged for an empty extension. Dots are
        /// stripped from the extension, so ".txt" and "txt" behave alike. With
        /// removeOtherExtensions the name is cut at its first dot: "report.v2.bak" with "txt" gives
        /// "report.txt". Without it, "data.bin" with "txt" gives "data.bin.txt".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
                return ("");
            if (string.IsNullOrEmpty(extension))
                return fileName;

            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                for (int i = 0; i < fileName.Length; i++)
                    if (fileName.Substring (i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
            }

            return (fileName + "." + extension);
        }

        /// <summary>
        /// Luhn check over the whole string, including its last (check) digit. Dashes and spaces
        /// are removed first. Digits are read right to left with weights 1, 2, 1, 2 and so on; a
        /// product above 9 counts as product minus 9, and the number is valid when the total ends
        /// in 0. Example: "59" gives 9×1 = 9 and 5×2 = 10 → 1, total 10, so true. Any other
        /// non-digit returns false, and an empty string totals 0 and counts as valid.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            int iLength = strValue.Length;
            short iProduct;
            short iReturn = 0;
            short iMultiply;
            int iIndex;
            short iOne = 0;

            iMultiply = 1;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // The length is taken again after the removals so the loop visits only the remaining
            // characters.
            iLength = strValue.Length;

            for (iIndex = iLength; iIndex > 0; iIndex += -1)
            {
                try
                {
                    // Convert.ToInt16 throws on any character that is not a digit, which ends the
                    // check with false.
                    iOne = (short) (Convert.ToInt16(strValue.Substring(iIndex - 1, 1)) * iMultiply);  // From right to left
                }
                catch (Exception)
                {
                    return (false);
                }

                // For a weighted digit from 10 to 18, subtracting 9 equals adding its two digits,
                // for example 16 → 7.
                if (iOne > 9)
                    iReturn = (short) (iReturn + iOne - 9);
                else
                    iReturn = (short) (iOne + iReturn);

                iMultiply = (short) (iMultiply + 1);

                // The weight toggles between 1 and 2: after 2 it becomes 3 and is reset to 1.
                iMultiply = (short) ((iMultiply == 3 ? 1 : iMultiply));
            }

            return (Convert.ToString(iReturn).EndsWith("0") == true ? true : false);
        }

        /// <summary>
        /// Computes the single check digit to append to strValue and returns it as a one-character
        /// string, or "E" when a non-digit remains after dashes and spaces are removed. Weights
        /// start at 2 because the current rightmost digit will sit second from the right once the
        /// check digit is added. The digit is (10 − last digit of the total) mod 10. Example: "5"
        /// gives 5×2 = 10 → 1, total 1, check digit 9, and "59" then passes CheckLuhn.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int iLength = strValue.Length;
            short iProduct;
            short iReturn = 0;
            short iMultiply;
            int iIndex;
            short iOne = 0;
            string strOne;
            string strTwo;
            short iThree;

            iMultiply = 2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            iLength = strValue.Length;

            for (iIndex = iLength; iIndex > 0; iIndex+= -1)
            {
                try
                {
                    iOne = (short) (Convert.ToInt16(strValue.Substring(iIndex - 1, 1)) * iMultiply);  // From right to left
                }
                catch (Exception)
                {
                    return ("E");
                }

                if (iOne > 9)
                    iReturn = (short) (iReturn + iOne - 9);
                else
                    iReturn = (short) (iOne + iReturn);

                iMultiply = (short) (iMultiply + 1);

                iMultiply = (short) ((iMultiply == 3 ? 1 : iMultiply));
            }

            strOne = Convert.ToString(iReturn);

            // Only the last decimal digit of the total matters; a total of 28 leaves "8".
            strTwo = strOne.Substring(strOne.Length - 1, 1);

            iThree = (short)(10 - Convert.ToInt16(strTwo));

            // A total ending in 0 would give 10, which is mapped to 0 so the result is always one
            // digit.
            iThree = (short) ((iThree == 10 ? 0 : iThree));

            return (Convert.ToString(iThree));
        }

        /// <summary>
        /// Sorts the rows of listView by the text in column indexColumn, using an insertion into a
        /// parallel array of placeholder rows, then replaces the control's items with that array.
        /// Each source row walks down the filled slots until it belongs before one, shifting the
        /// rest down, or until it reaches the first empty slot; equal values keep their original
        /// order. Values compare as numbers while that is enabled, then as dates, then as strings.
        /// Ascending "10", "9", "100" thus become "9", "10", "100" rather than the string order
        /// "10", "100", "9". Only item and subitem text is carried over.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i, ii;
            int iNumberOfRows = listView.Items.Count;
            ListViewItem[] lItems;
            short iNumberOfCols;
            string strOne;
            int iIndex;
            int iClearNumber;
            string strClear;
            short errorDouble = 0;
            bool tryDouble = true;
            short x;
            short errorDate = 0;
            bool tryDate = true;
            DateTime DateCheck;

            // An empty list returns at once. The column count is read from the first row, so every
            // row needs at least as many subitems.
            if (iNumberOfRows < 1)
                return;

            iNumberOfCols = (short)listView.Items[0].SubItems.Count;

            tryDouble = true;
            tryDate = true;

            // Sorting is turned off so the control does not reorder the rows again as they are
            // added back.
            listView.Sorting = System.Windows.Forms.SortOrder.None;      // The ordning in the listview
            this.Cursor = Cursors.WaitCursor;

            // "%&" marks a slot that is still empty, in both directions; a real cell with exactly
            // this text is treated as an empty slot.
            strClear = (ascending == true ? "%&" : "%&");
            string strTemp;
            string strCurrent;

            lItems = new ListViewItem[iNumberOfRows];

            // Create array with clear values
            for (i = 0; i < iNumberOfRows; i++)
            {
                // A new ListViewItem already holds one subitem for its Text, so each placeholder
                // ends up with one more subitem than the source rows; CloneListViewItem relies on
                // this.
                lItems[i] = new ListViewItem();
                lItems[i].Text = strClear;
                for (ii = 0; ii < iNumberOfCols; ii++)
                    lItems[i].SubItems.Add(strClear);
            }

            // The outer loop takes source rows in order. The inner loop scans slots from 0 and is
            // left by setting i past the end once the row is placed.
            for (iClearNumber = 0; iClearNumber < iNumberOfRows; iClearNumber++)
                for (i = 0; i < iNumberOfRows; i++)
                {
                    // Descending swaps the operands, so in either direction a result below zero
                    // from CompareStrings means "the source goes before this slot".
                    if (ascending == true)
                    {
                        strOne = listView.Items[iClearNumber].SubItems[indexColumn].Text;
                        strTemp = lItems[i].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        strTemp = listView.Items[iClearNumber].SubItems[indexColumn].Text;
                        strOne = lItems[i].SubItems[indexColumn].Text;
                    }

                    strCurrent = lItems[i].SubItems[indexColumn].Text;

                    if (tryDouble == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                strOne = strOne.Replace(",", ".");
                                strTemp = strTemp.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                strOne = strOne.Replace(".", ",");
                                strTemp = strTemp.Replace(".", ",");
                            }

                            // The parse test runs once per source row (at slot 0) on the source
                            // value. After three rows that fail, numeric comparison is switched
                            // off for the rest of the sort.
                            if (i == 0)
                                Convert.ToDouble(ascending ? strOne : strTemp);
                        }
                        catch (Exception)
                        {
                            errorDouble++;
                            tryDouble = (errorDouble > 2 ? false : tryDouble);
                        }
                    }

                    // Dates follow the same rule: three source values that fail to parse as dates
                    // end date comparison.
                    if (tryDate == true && i == 0)
                    {
                        try
                        {
                            DateCheck = Convert.ToDateTime(ascending ? strOne : strTemp);
                        }
                        catch (Exception)
                        {
                            errorDate++;
                            tryDate = (errorDate > 2 ? false : tryDate);
                        }
                    }


                    // A smaller value ahead of a filled slot is inserted there. Slots from i
                    // onward shift down by one and the last slot drops off; it is still a
                    // placeholder, because fewer rows than slots have been placed so far.
                    if (CompareStrings(strOne, strTemp, tryDouble, tryDate) < 0 && strCurrent != strClear)
                    {
                        for (iIndex = iNumberOfRows - 1; iIndex > i; iIndex += -1)
                            CloneListViewItem (lItems[iIndex], lItems[iIndex - 1]);

                        CloneListViewItem(lItems[i], listView.Items[iClearNumber]);

                        i = iNumberOfRows + 1;
                    }
                    else
                    {
                        // Reaching an empty slot means the row is not smaller than any placed row,
                        // so it goes right after the filled part.
                        if (strCurrent == strClear)
                        {
                            CloneListViewItem (lItems[i], listView.Items[iClearNumber]);
                            i = iNumberOfRows + 1;
                        }
                    }
                }

            // The control ends up holding the new ListViewItem objects, not the original ones.
            listView.Items.Clear();

            for (i = 0; i < iNumberOfRows; i++)
                listView.Items.Add(lItems[i]);

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies Text and the first SubItems.Count − 1 subitem texts from item2 into item1. The
        /// bound is one short because placeholder rows carry one extra subitem, so the count
        /// matches the source row. Any index error is swallowed and leaves item1 partly copied.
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
            catch (Exception) { }
        }

        /// <summary>
        /// Orders two strings as doubles when tryDouble is set and both parse, otherwise as dates
        /// when tryDate is set and both parse, otherwise with the culture-sensitive String.Compare.
        /// The numeric and date branches return -1, 0 or 1, and a failed parse in either falls
        /// through silently to the next kind.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double dbl_string1 = Convert.ToDouble(string1);
                    double dbl_string2;

                    dbl_string2 = Convert.ToDouble(string2);

                    if (dbl_string1 < dbl_string2)
                        return (-1);
                    else
                        if (dbl_string1 > dbl_string2)
                            return (1);
                        else
                            return (0);
                }
                catch (Exception)
                { }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime string1Date;
                    DateTime string2Date;

                    string1Date = Convert.ToDateTime(string1);
                    string2Date = Convert.ToDateTime(string2);

                    if (string1Date < string2Date)
                        return (-1);
                    else
                        if (string1Date > string2Date)
                            return (1);
                        else
                            return (0);
                }
                catch (Exception)
                { }
            }

            // The placeholder "%&" never parses as a number or date, so any comparison with it
            // ends here.
            return ((short)String.Compare(string1, string2));
        }

        /// <summary>
        /// Same ordering with date comparison switched off.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return (CompareStrings(string1, string2, tryDouble, false));
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings. Patterns
        /// are separated by ';' or '|' and trimmed. "%" alone matches anything, "x" must match
        /// exactly, "x%" is a prefix, "%x" a suffix and "%x%" a contained substring. Matching is
        /// case-sensitive and ordinal, and a '%' only in the middle, as in "a%b", never matches.
        /// Example: "abc%; %xyz" matches "abcdef" through the prefix "abc". Neither argument may be
        /// null, and a blank one gives false.
        /// </summary>
        private bool CheckStringForSubstrings (string strCheck, string strSubStrings)
        {
            int i, ii;
            short ii_old;
            int iiiiii;

            if (string.IsNullOrEmpty(strSubStrings.Trim()) == true)
                return (false);

            if (string.IsNullOrEmpty(strCheck.Trim()) == true)
                return (false);

            strCheck = strCheck.Trim();

            string[] CheckArray;

            short iArrayNumber;

            iArrayNumber = 1;

            // Counts separators to size the array, stopping before the last character, so a
            // trailing separator adds no slot: "a;b;" yields two slots.
            for (i = 0; i < strSubStrings.Length - 1; i++)
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    iArrayNumber = (short) (iArrayNumber + 1);

            CheckArray = new string[iArrayNumber];

            // Clear
            for (ii = 0; ii < CheckArray.Length; ii++)
                CheckArray[ii] = "";

            iArrayNumber = 0;
            iiiiii = 0;
            // The two added separators make sure the last pattern is followed by a separator and
            // gets stored by the loop below; the break stops once every slot is filled.
            strSubStrings = strSubStrings + ";;";

            for (i = 0; i < strSubStrings.Length - 1; i++)
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    CheckArray[iArrayNumber] = strSubStrings.Substring(iiiiii, i - iiiiii).Trim();
                    // iiiiii moves to the character after the separator, where the next pattern
                    // starts.
                    iiiiii = (short) (i + 1);
                    iArrayNumber = (short) (iArrayNumber + 1);
                    if (iArrayNumber == CheckArray.Length)
                        break;
                }

            for (i = 0; i < CheckArray.Length; i++)
            {
                if (CheckArray[i] == "%")
                    return (true);

                // Skips patterns that are empty apart from '%' (such as "%%"), and patterns longer
                // than strCheck once '%' is removed, since neither can match.
                if (CheckArray[i].Replace("%", "").Length == 0 || CheckArray[i].Replace("%", "").Length > strCheck.Length)
                    continue;

                if (CheckArray[i].Contains("%") == false && CheckArray[i] == strCheck)
                    return (true);

                if (CheckArray[i].Substring(CheckArray[i].Length - 1, 1) == "%" && CheckArray[i].Substring(0, 1) == "%")
                {
                    // Strips both '%' to leave the inner text, so "%mid%" becomes "mid".
                    CheckArray[i] = CheckArray[i].Substring(1, CheckArray[i].Length - 2);
                    if (strCheck.Contains(CheckArray[i]) || strCheck == CheckArray[i])
                        return (true);
                    else
                        continue;
                }

                if (CheckArray[i].Substring(CheckArray[i].Length - 1, 1) == "%")
                {
                    CheckArray[i] = CheckArray[i].Substring(0, CheckArray[i].Length - 1);
                    if (CheckArray[i].Length > strCheck.Length)
                        continue;

                    string strOne1 = CheckArray[i];
                    if (strCheck.Substring(0, strOne1.Length) == strOne1)
                        return (true);

                    continue;
                }

                if (CheckArray[i].Substring(0, 1) == "%")
                {
                    CheckArray[i] = CheckArray[i].Substring(1, CheckArray[i].Length - 1);
                    if (CheckArray[i].Length > strCheck.Length)
                        continue;

                    string strTwo = CheckArray[i];
                    // Compares the last CheckArray[i].Length characters of strCheck, so "%def"
                    // matches "abcdef".
                    if (strCheck.Substring(strCheck.Length - CheckArray[i].Length, strTwo.Length) == strTwo)
                        return (true);

                    continue;
                }
            }

            return (false);
        }

        /// <summary>
        /// Returns "0" when ocrUse is off. Otherwise it joins the three inputs in the positions 1,
        /// 2 and 3 set by the order fields, pads to minimumOcrNumber and cuts to maximumOcrNumber.
        /// It then replaces the last two characters with a length digit and appends a Luhn check
        /// digit, which leaves the length unchanged, so the length digit counts the finished
        /// number. Example: customer "12", bill "3456", organisation order 0, minimum 8, fill "9":
        /// "123456" → "1234569" → "12345690", length 8, "1234568", check digit 2, result
        /// "12345682".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            string strReturn;

            if (ocrUse == false)
                return ("0");

            strReturn = "";

            // A part whose order field is not 1, 2 or 3 is left out; parts that share a position
            // appear in the order customer, bill, organisation.
            if (ocrCustomerNumberOrder == 1)
                strReturn = strReturn + customerNumber;
            if (ocrBillNumberOrder == 1)
                strReturn = strReturn + billNumber;
            if (ocrOrganisationNumberOrder == 1)
                strReturn = strReturn + organisationNumber;

            if (ocrCustomerNumberOrder == 2)
                strReturn = strReturn + customerNumber;
            if (ocrBillNumberOrder == 2)
                strReturn = strReturn + billNumber;
            if (ocrOrganisationNumberOrder == 2)
                strReturn = strReturn + organisationNumber;

            if (ocrCustomerNumberOrder == 3)
                strReturn = strReturn + customerNumber;
            if (ocrBillNumberOrder == 3)
                strReturn = strReturn + billNumber;
            if (ocrOrganisationNumberOrder == 3)
                strReturn = strReturn + organisationNumber;

            // Padding first takes up to the missing number of characters from fillOcrNumber, then
            // fills any remaining gap with zeros.
            if (strReturn.Length < minimumOcrNumber)
            {
                short n = (short) (minimumOcrNumber - strReturn.Length);
                if (n > this.fillOcrNumber.Length)
                    n = (short) fillOcrNumber.Length;

                strReturn = strReturn + fillOcrNumber.Substring (0, n);
            }

            if (strReturn.Length < minimumOcrNumber)
            {
                // The zero source holds 40 characters, so the gap left after fillOcrNumber must
                // not exceed 40, or Substring throws.
                string strZero = "0000000000000000000000000000000000000000";
                strReturn = strReturn + strZero.Substring(0, this.minimumOcrNumber - strReturn.Length);
            }

            short maxLength = this.maximumOcrNumber;
            if (strReturn.Length > maxLength)
                strReturn = strReturn.Substring(0, maxLength);

            // For a two-digit length only the second character is kept: a length of 12 gives "2",
            // a length of 8 gives "8".
            string strNumberOfChars = Convert.ToString(strReturn.Length);

            if (strNumberOfChars.Length > 1)
                strNumberOfChars = strNumberOfChars.Substring(1, 1);

            // The number must hold at least two characters here or Substring throws;
            // minimumOcrNumber and maximumOcrNumber of 2 or more keep this true.
            strReturn = strReturn.Substring(0, strReturn.Length - 2);
            strReturn = strReturn + strNumberOfChars;
            // GetLuhn returns "E" if any input part contains a non-digit, and that "E" then ends
            // the number.
            return (strReturn + this.GetLuhn(strReturn));
        }

        /// <summary>
        /// Always removes ' and *. With fileName set it also removes : \ / ? " &lt; &gt; |, so the
        /// result is a single name with no directory part. Characters are dropped, not replaced, so
        /// "a/b.txt" becomes "ab.txt". With fileName false the separators stay and a full path
        /// survives.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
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

            return (path); //:|\*?<>/
        }

        /// <summary>
        /// Returns true at once for an existing directory. With createPath it asks the user and
        /// creates the directory on Yes; the text is chosen by selectedLanguage, and any code other
        /// than "en", "no", "de" or "fi" uses the last text. No, a failed creation or createPath
        /// false all return false, and the last two show a message first.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            string strMessage;

            if (Directory.Exists(path))
                return (true);

            if (createPath == true)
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

                // The question box is owned by this form; answering No returns false and creates
                // nothing.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return (false);

                try
                {
                    // CreateDirectory also creates any missing parent directories.
                    Directory.CreateDirectory (path);
                    return (true);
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
                    return (false);
                }
            }
            else
            {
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
                return (false);
            }
        }

        /// <summary>
        /// Silent counterpart of ValidPath: creates the directory and missing parents without
        /// asking, and reports any exception as false.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
                return (true);

            try
            {
                Directory.CreateDirectory (path);
                return (true);
            }
            catch (Exception)
            {
                return (false);
            }
        }

        /// <summary>
        /// Sorts the combo box entries with the same slot insertion as SortListView, using "%&amp;"
        /// to mark empty slots and CompareStrings with numbers first, then strings. Entries are
        /// rebuilt from their ToString text, so after sorting every item is a string.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i, ii;
            short NumberOfClearStrings = (short) comboBox.Items.Count;
            if (NumberOfClearStrings < 1)
                return;

            string strOne;
            string strTemp;
            string[] strClear = new string[NumberOfClearStrings];
            int iIndex;
            int iClearNumber;
            string strClearString;
            short errorDouble = 0;
            bool tryDouble = true;
            short errorDate = 0;
            bool tryDate = true;
            DateTime DateCheck;

            strClearString = "%&";

            for (i = 0; i < NumberOfClearStrings; i++)
                strClear[i] = strClearString;

            for (iClearNumber = 0; iClearNumber < NumberOfClearStrings; iClearNumber++)
                for (i = 0; i < NumberOfClearStrings; i++)
                {
                    if (ascending == true)
                    {
                        strOne = comboBox.Items[iClearNumber].ToString();
                        strTemp = strClear[i];
                    }
                    else
                    {
                        strTemp = comboBox.Items[iClearNumber].ToString();
                        strOne = strClear[i];
                    }

                    if (tryDouble == true)
                    {
                        try
                        {
                            // The separator swap only affects the copies being compared; the
                            // original ToString text is what goes into strClear.
                            if (strDecimal == ".")
                            {
                                strOne = strOne.Replace(",", ".");
                                strTemp = strTemp.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                strOne = strOne.Replace(".", ",");
                                strTemp = strTemp.Replace(".", ",");
                            }

                            // As in SortListView, after three source values fail to parse, numeric
                            // comparison ends for the rest of the sort.
                            if (i == 0)
                                Convert.ToDouble(ascending ? strOne : strTemp);
                        }
                        catch (Exception)
                        {
                            errorDouble++;
                            tryDouble = (errorDouble > 2 ? false : tryDouble);
                        }
                    }

                    if (tryDate == true)
                    {
                        try
                        {
                            DateCheck = Convert.ToDateTime(strOne);
                        }
                        catch (Exception)
                        {
                            errorDate++;
                            tryDate = (errorDate > 2 ? false : tryDate);
                        }
                    }

                    // Equal values keep their first order, because only a strictly smaller value
                    // moves ahead of a filled slot.
                    if (CompareStrings(strOne, strTemp, tryDouble) < 0 && strClear[i] != strClearString)
                    {
                        // Shifting drops the last slot, which still holds "%&" because fewer
                        // entries than slots have been placed.
                        for (iIndex = NumberOfClearStrings - 1; iIndex > i; iIndex += -1)
                            strClear[iIndex] = strClear[iIndex - 1];

                        strClear[i] = comboBox.Items[iClearNumber].ToString();

                        i = NumberOfClearStrings + 1;
                    }
                    else
                    {
                        if (strClear[i] == strClearString)
                        {
                            strClear[i] = comboBox.Items[iClearNumber].ToString();

                            i = NumberOfClearStrings + 1;
                        }
                    }
                }

            comboBox.Items.Clear();

            for (i = 0; i < NumberOfClearStrings; i++)
                comboBox.Items.Add(strClear[i]);
        }

        /// <summary>
        /// Counts the pieces that divider separates in the trimmed phrase: occurrences plus one.
        /// Only a one-character divider can match. Adjacent dividers count an empty piece, so
        /// "a;;b" gives 3, and an empty phrase gives 1.
        /// </summary>
        private int CountWords (string phrase, string divider)
        {
            phrase = phrase.Trim();
            int NumberWords = 0;
            int lenghtPhrase = phrase.Length;

            int i;

            for (i = 0; i < lenghtPhrase; i++)
                if (phrase.Substring(i, 1) == divider)
                    NumberWords = NumberWords + 1;

            return (NumberWords + 1);
        }

        /// <summary>
        /// Counts space-separated words as spaces plus one, or 0 for a blank phrase. Every space
        /// counts, so "a  b" gives 3; GetWords trims off the surplus.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return (0);

            int NumberWords = 0;
            int lenghtPhrase = phrase.Length;

            int i;

            for (i = 0; i < lenghtPhrase; i++)
                if (phrase.Substring(i, 1) == " ")
                    NumberWords = NumberWords + 1;

            return (NumberWords + 1);
        }

        /// <summary>
        /// Splits the trimmed phrase at every divider into exactly CountWords pieces, each trimmed,
        /// with empty pieces kept. "a; b ;c" gives "a", "b", "c", and "a;" gives "a" and "". An
        /// empty phrase gives one empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short numberWords = (short) CountWords(phrase, divider);

            if (numberWords == 0)
            {
                string[] strR = new string[1];
                strR[0] = "";
                return (strR);
            }

            string[] strReturn = new string[numberWords]; ;

            int i;

            for (i = 0; i < strReturn.Length; i++)
                strReturn[i] = "";

            int x;
            int strend;
            int strstart;
            int y;
            strstart = 0;
            strend = -1;
            x = 0;

            y = 0;

            if (phrase.Length>0)
            {
                do
                {
                    // strend counts characters since strstart, so at a divider it equals the
                    // length of the piece before it.
                    strend = strend + 1;
                    if (phrase.Substring (y, 1).Contains (divider) == true)
                    {
                        if (strend >= 0)
                        {
                            strReturn[x] = phrase.Substring(strstart, strend);
                            strReturn[x] = strReturn[x].Trim();
                            x = x + 1;
                        }

                        if (x == CountWords(phrase, divider))
                            return (strReturn);

                        strstart = y + 1;
                        // Reset to -1 so the next increment makes it 0 at the first character of
                        // the next piece.
                        strend = -1;
                    }
                    y = y + 1;
                }
                while (y < phrase.Length);
            }

            // The text after the last divider is stored as the final piece, and strend + 1 is its
            // length.
            if (phrase.Length > 0)
                strReturn[x] = phrase.Substring(strstart, strend + 1).Trim();

            return (strReturn);
        }

        /// <summary>
        /// Splits the trimmed phrase at spaces, collapsing runs of spaces; a blank phrase gives an
        /// empty array. The array is sized by CountWords, which counts every space, and is then cut
        /// back with Array.Resize to the pieces found: "a  b" gives "a" and "b".
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return (new string[0]);

            short numberWords = (short)CountWords(phrase);

            string[] strReturn = new string[CountWords(phrase)];

            int i,ii,iPosition;
            ii = 0;
            int iS = 0;
            int iStart = 0;

            iPosition = 0;

            // The scan starts at index 1 because a trimmed phrase cannot start with a space; a
            // one-character phrase skips the loop and is stored whole below.
            ii = 1;

            if (phrase.Length > 1)
            {
                do
                {
                    iS = iS + 1;
                    if (phrase.Substring (ii, 1).Contains (" ") == true)
                    {
                        // iS is 0 only when this space directly follows another, so no empty piece
                        // is stored.
                        if (iS != 0)
                        {
                            strReturn[iPosition] = phrase.Substring(iStart, iS);
                            iPosition = iPosition + 1;
                        }
                        if (iPosition == CountWords(phrase))
                            return (strReturn);

                        iStart = ii + 1;
                        // After this reset, iS equals the current index minus iStart, so at the
                        // next space it is the length of the piece before it.
                        iS = -1;
                    }
                    ii = ii + 1;
                }
                while (ii < phrase.Length);
            }
            strReturn[iPosition] = phrase.Substring(iStart, iS + 1);
            Array.Resize(ref strReturn, iPosition + 1);
            return (strReturn);
        }

        /// <summary>
        /// Maps 0, 1 and 2 to UserAccess.None, Limited and Full; any other value shows an English
        /// error box and returns None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return (UserAccess.None);
            if (i == 1)
                return (UserAccess.Limited);
            if (i == 2)
                return (UserAccess.Full);

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return (UserAccess.None); 
        }

        /// <summary>
        /// Counts the ';'-separated parts of the trimmed phrase as semicolons plus one, so an empty
        /// phrase gives 1 and "a;;b" gives 3.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int NumberWords = 0;
            int lenghtPhrase = phrase.Length;
            int i;

            for (i = 0; i < lenghtPhrase; i++)
                if (phrase.Substring(i, 1) ==";")
                    NumberWords = NumberWords + 1;

            return (NumberWords + 1);
        }

        /// <summary>
        /// Splits the trimmed phrase at ';' into CountServerStrings pieces, each trimmed, with
        /// empty pieces kept: "a;;b" gives "a", "", "b", and "a;" gives "a" and "". A blank phrase
        /// gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
                return(new string[0]);

            int i, ii;
            string[] strReturn = new string[CountServerStrings(phrase)];
            ii = 0;
            int strstart;
            int strend = 0;
            i = 0;
            int cc;
            strstart = 0;

            cc = 1;
            if (phrase.Length>1)
            {
                do
                {
                    // ii counts characters since strstart, so at a semicolon it is the length of
                    // the part before it; the -1 after a semicolon makes the next character count
                    // as 0.
                    ii = ii + 1;
                    if (phrase.Substring(cc, 1).Contains(";") == true)
                    {
                        if (ii >= 0)
                        {
                            strReturn[i] = phrase.Substring(strstart, ii);
                            strReturn[i] = strReturn[i].Trim();
                            i = i + 1;
                        }

                        if (i == CountServerStrings(phrase))
                            return (strReturn);

                        strstart = cc + 1;
                        ii = -1;
                    }
                    cc = cc + 1;
                }
                while (cc < phrase.Length);
            }
            // Stores the text after the last semicolon, which is ii + 1 characters long.
            strReturn[i] = phrase.Substring(strstart, ii + 1).Trim();
            return (strReturn);
        }
    }
}
