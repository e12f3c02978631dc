/*
 * Checks and writes small binary files, shapes file names and folders, computes and verifies Luhn
 * check digits, builds OCR reference numbers, sorts ListView and ComboBox contents, matches text
 * against %-wildcard lists and splits text into words for the TextSearch form. CreateOCR ends by
 * calling GetLuhn, and the digit it appends is one that CheckLuhn accepts. SortListView and
 * SortComboBox both insert entries one at a time into an array of slots marked "%&", compare
 * values through the CompareStrings overloads and then write the array back; SortListView copies
 * texts through CloneListViewItem. GetWords and GetServerStringArray size their arrays from
 * CountWords and CountServerStrings. Form state read here includes strDecimal, selectedLanguage,
 * mainDirectory and the OCR settings.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the file read-only and reads one length-prefixed string with BinaryReader; the
        /// result is true only when that first string is exactly "Users". Any failure, such as a
        /// missing or locked file or a stream too short for the string, lands in the catch and
        /// yields false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            // fs is declared before the try so that the catch can still reach it and close it.
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                if (br.ReadString() != "Users") { fs.Close(); return false; }
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                // fs is still null when the FileStream constructor threw, so Close can fail here;
                // the inner catch swallows that so the method still returns false.
                try
                {
                    fs.Close();
                }
                catch (Exception)
                {
                }

                return false;
            }
        }

        /// <summary>
        /// Same probe as LoadUsersTest, but the first string only has to begin with "Settings";
        /// exactly "Settings" or any longer text starting with it passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                // A first string shorter than eight characters makes Substring throw, and the
                // catch turns that into false.
                if (br.ReadString().Substring(0, 8) != "Settings") { fs.Close(); return false; }
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                try
                {
                    fs.Close();
                }
                catch (Exception)
                {
                }

                return false;
            }
        }

        /// <summary>
        /// Does no work; it returns true on every call.
        /// </summary>
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Creates or overwrites Ekonomi.bin and writes two length-prefixed strings in this order:
        /// the ToString text of useAdvancedFileSettings, then fileNameFileSettings. A reader has to
        /// take them back in the same order.
        /// </summary>
        private bool SaveFileSettings()
        {
			// The path is built by plain concatenation, so mainDirectory has to end with a
			// directory separator for the file to land inside that folder.
			FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fs);
            try
            {
                writer.Write(useAdvancedFileSettings.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            fs.Close();
            return true;
        }

        /// <summary>
        /// Appends an extension to a file name. A null or empty fileName gives "", a null or empty
        /// extension returns fileName untouched, and dots are stripped from the extension, so
        /// ".txt" and "txt" behave alike.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (String.IsNullOrEmpty(fileName)) return "";
            if (String.IsNullOrEmpty(extension)) return fileName;
            extension = extension.Replace(".", "");

            // With removal on, everything from the first dot onward is dropped: "report.old.doc"
            // with "pdf" gives "report.pdf". The search covers the whole string, so a dot in a
            // folder name also counts. Without removal, "a.b" with "c" gives "a.b.c".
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

        // Luhn function.
        private bool CheckLuhn(string strValue)
        {
            // Validates a number whose last digit is its Luhn check digit. Dashes and spaces are
            // removed, digits are weighted 1, 2, 1, 2 from the right, products above 9 lose 9, and
            // the number is valid when the sum ends in 0. Example: "18" gives 8*1 + 1*2 = 10, so
            // it passes.
            int intLength;
            short x, sum = 0, intValue = 0;

            // Convert the value.
            x = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intLength = strValue.Length;

            // Loop backwards through the string comparing each character.
            for (int i = intLength; i > 0; i--)
            {
                try
                {
                    // Each character is parsed on its own, so any non-digit throws and the whole
                    // check fails at once.
                    intValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * x);
                }
                catch (Exception)
                {
                    return false;
                }
                if (intValue > 9)
                {
                    sum = (short)(sum + intValue - 9);
                }
                else
                {
                    sum = (short)(intValue + sum);
                }
                x = (short)(x + 1);
                if (x == 3)
                {
                    x = 1;
                }
            }
            // An empty string never enters the loop and leaves sum at 0, so it counts as valid.
            return Convert.ToString(sum).EndsWith("0") == true;
        }

        // To get the check digit (LUHN).
        private string GetLuhn(string strValue)
        {
            // Computes the check digit to append to a number that does not have one yet. Weights
            // start at 2 on the rightmost digit because that digit moves one place left once the
            // check digit is added, which lines up with CheckLuhn's weight 1 on the check digit.
            // Example: "1" gives 1*2 = 2, so the result is "8", and "18" passes CheckLuhn.
            int intLength;
            short x, sum = 0;
            short intValue = 0;
            string strTest, strAv;

            // Convert the value.
            x = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intLength = strValue.Length;

            // Loop backwards through the string and get another digit.
            for (int i = intLength; i > 0; i--)
            {
                try
                {
                    intValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * x);
                }
                catch (Exception)
                {
                    // "E" is returned instead of a digit when any character is not a digit, so a
                    // caller that appends the result gets a letter in the number.
                    return "E";
                }
                if (intValue > 9)
                {
                    sum = (short)(sum + intValue - 9);
                }
                else
                {
                    sum = (short)(intValue + sum);
                }
                x = (short)(x + 1);
                if (x == 3)
                {
                    x = 1;
                }
            }
            // The check digit is ten minus the last digit of the sum, with 10 folded to 0: a sum
            // of 26 gives 4, and a sum of 30 gives 0.
            strTest = Convert.ToString(sum);
            strAv = strTest.Substring(strTest.Length - 1, 1); // Gets last character
            intValue = (short)(10 - Convert.ToInt16(strAv)); // Withdrawals from this value
            if (intValue == 10)
            {
                intValue = 0;
            }
            return Convert.ToString(intValue);
        }

        /// <summary>
        /// Sorts ListView rows by the text in column indexColumn by insertion into a separate
        /// array. Each source row is compared with the slots from the start; it goes before the
        /// first filled slot it ranks below, after the rest shift one step right, or into the first
        /// empty slot. Ascending, the values 3, 1, 2 build [3], then [1,3], then [1,2,3].
        /// indexColumn has to exist on every row, and the column count comes from the first row.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i;
            int iCount;
            int j, k;
            ListViewItem[] itemArray;

            iCount = listView.Items.Count;
            if (iCount < 1)
            {
                return;
            }

            short indexTotalColumns = (short)listView.Items[0].SubItems.Count;

            bool tryDouble = true;
            bool tryDate = true;

            // Automatic sorting is switched off so that the ListView does not reorder the rows
            // when they are added back below.
            listView.Sorting = System.Windows.Forms.SortOrder.None;

            this.Cursor = Cursors.WaitCursor;

            // Make a sorted array of values pulled from the ListView.
            string dummyTest = "%&";

            // Every slot starts as a placeholder whose text and sub-items all hold the marker
            // "%&"; a slot whose sort column still shows the marker counts as empty. A new
            // ListViewItem already has one sub-item for its text, so each placeholder has one more
            // sub-item than the first row, and the Count - 1 limit in CloneListViewItem still
            // copies every column.
            itemArray = new ListViewItem[iCount];
            for (i = 0; i < iCount; i++)
            {
                itemArray[i] = new ListViewItem();
                itemArray[i].Text = dummyTest;
                if (indexTotalColumns > 0)
                {
                    for (uint j1 = (uint)indexTotalColumns; j1 > 0; j1--)
                    {
                        itemArray[i].SubItems.Add(dummyTest);
                    }
                }
            }

            int intTestDouble = 0;
            int intTestDate = 0;

            for (i = 0; i < iCount; i++)
            {
                for (j = 0; j < iCount; j++)
                {
                    string strTest, strArrayTest;
                    // For descending order the operands are swapped, so CompareStrings below is
                    // negative when the source row ranks above the slot. Equal values never
                    // compare below zero, so ties keep their original order in both directions.
                    if (ascending == true)
                    {
                        strTest = listView.Items[i].SubItems[indexColumn].Text;
                        strArrayTest = itemArray[j].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        strArrayTest = listView.Items[i].SubItems[indexColumn].Text;
                        strTest = itemArray[j].SubItems[indexColumn].Text;
                    }
                    string strDummyTest = itemArray[j].SubItems[indexColumn].Text;

                    if (tryDouble == true)
                    {
                        // strTest and strArrayTest are changed to the current decimal separator,
                        // and these changed texts are what gets compared.
                        try
                        {
                            if (strDecimal == ".")
                            {
                                strTest = strTest.Replace(",", ".");
                                strArrayTest = strArrayTest.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                strTest = strTest.Replace(".", ",");
                                strArrayTest = strArrayTest.Replace(".", ",");
                            }
                            // Only this parse can throw, and it runs once per row, on the row's
                            // own value when j is 0. The third row that fails to parse turns
                            // tryDouble off for the rest of the sort, which also stops the
                            // separator rewrite above.
                            if (j == 0)
                                Convert.ToDouble(ascending ? strTest : strArrayTest);
                        }
                        catch (System.Exception)
                        {
                            intTestDouble = intTestDouble + 1;
                            if (intTestDouble <= 2)
                            {
                                tryDouble = true;
                            }
                            else
                            {
                                tryDouble = false;
                            }
                        }
                    }

                    // Dates get the same test: each row's own value is parsed once, and the third
                    // row that is not a date turns date comparison off for the remaining rows.
                    if (tryDate == true && j == 0)
                    {
                        try
                        {
                            DateTime dtTest = Convert.ToDateTime(ascending ? strTest : strArrayTest);
                        }
                        catch (System.Exception)
                        {
                            intTestDate = intTestDate + 1;
                            if (intTestDate <= 2)
                            {
                                tryDate = true;
                            }
                            else
                            {
                                tryDate = false;
                            }
                        }
                    }

                    // A filled slot that ranks above the source row makes room by copying each
                    // slot one step right, from the end down to j, before the row's texts go into
                    // slot j. The last slot is still empty here because fewer than iCount rows
                    // have been placed, so nothing is lost.
                    if (CompareStrings(strTest, strArrayTest, tryDouble, tryDate) < 0 && strDummyTest != dummyTest)
                    {
                        for (k = iCount - 1; k > j; k--)
                        {
                            CloneListViewItem(itemArray[k], itemArray[k - 1]);
                        }
                        CloneListViewItem(itemArray[j], listView.Items[i]);
                        // Pushing j past the end ends the inner loop, so each row is placed
                        // exactly once.
                        j = iCount + 1; // Break.
                    }
                    else if (strDummyTest == dummyTest)
                    {
                        CloneListViewItem(itemArray[j], listView.Items[i]);
                        j = iCount + 1; // Break.
                    }
                }
            }

            // Copy the sorted array back into the ListView.
            listView.Items.Clear();
            // The ListView ends up holding the new items built in this method, which carry only
            // the copied texts; properties other than Text, such as Tag, are not carried over from
            // the original rows.
            for (i = 0; i < iCount; i++)
            {
                listView.Items.Add(itemArray[i]);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text of item2 and of its sub-items into item1, stopping one short of item1's
        /// sub-item count. Only Text values move; the item objects stay where they are. An
        /// exception, for example when item2 has fewer sub-items, ends the copy silently and leaves
        /// item1 partly updated.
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
            catch (System.Exception)
            {
            }
        }

        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool YES = true;

            // Numbers take priority over dates. If a number parse fails, dates are tried next when
            // tryDate is set, then text.
            if (tryDouble == YES)
            {
                try
                {
                    double test1 = Convert.ToDouble(string1);
                    double test2 = Convert.ToDouble(string2);
                    if (test1 < test2) return -1;
                    if (test1 > test2) return 1;
                    return 0;
                }
                catch (System.Exception)
                {
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }

            if (tryDate == YES)
            {
                try
                {
                    DateTime test1 = Convert.ToDateTime(string1);
                    DateTime test2 = Convert.ToDateTime(string2);
                    if (test1 < test2) return -1;
                    if (test1 > test2) return 1;
                    return 0;
                }
                catch (System.Exception)
                {
                }
            }

            // String.Compare here is culture-sensitive and case-sensitive, and its result is cast
            // to short; the callers in this file use only its sign.
            return (short)String.Compare(string1, string2);
        }

        /// <summary>
        /// This overload never attempts dates; SortComboBox uses it.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests strCheck against a list of patterns separated by ";" or "|", each trimmed. A lone
        /// % matches anything, a pattern without % must equal strCheck, %abc% means contains, abc%
        /// means starts with and %abc means ends with, all case-sensitive. Example: "server01"
        /// against "db%;%01" fails the first and matches the second. Blank input on either side
        /// returns false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (String.IsNullOrEmpty(strSubStrings.Trim()) == false && String.IsNullOrEmpty(strCheck.Trim()) == false)
            {
                strCheck = strCheck.Trim(); // Checkstring.

                string[] arrayServers; // Array created in function.
                string strServerTest; // String from arrayServers.
                short indexServers = 0; // Index in dimension in arrayServers.
                short strStart = 0; // At what position in strSubStrings should be searched.
                int dimensionArray = 1; // Dimension for arrayServers.
                int i, j;

                // Count the number of substrings.
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        dimensionArray = dimensionArray + 1;
                    }
                }

                // One slot per separator plus one. The count stops before the last character, so a
                // trailing separator adds no slot: "a;b|c" gives 3 slots, and "a;" gives 1.
                arrayServers = new string[dimensionArray];
                for (i = 0; i < arrayServers.Length; i++)
                {
                    arrayServers[i] = "";
                }

                indexServers = 0;
                strStart = 0;

                // Move all substrings to arrayServers.
                strSubStrings = strSubStrings + ";;";
                // The appended ";;" puts a separator after the last pattern, so it is cut off like
                // the others; the loop stops once every slot is filled, which ignores the extra
                // separators. "a;b|c;;" yields "a", "b" and "c".
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        arrayServers[indexServers] = strSubStrings.Substring(strStart, i - strStart).Trim();
                        strStart = (short)(i + 1);
                        indexServers = (short)(indexServers + 1);
                        if (indexServers == arrayServers.Length)
                        {
                            break;
                        }
                    }
                }

                // Move through arrayServers and check
                for (i = 0; i < arrayServers.Length; i++)
                {
                    // If the string with % is %, return true because any string gives true
                    if (arrayServers[i] == "%")
                    {
                        return true;
                    }

                    // Check if the string consists only of % or if the string in arrayServers is longer than the string it will be checked for
                    if (arrayServers[i].Replace("%", "").Length == 0 || arrayServers[i].Replace("%", "").Length > strCheck.Length)
                    {
                        continue;
                    }

                    // Check if the string contains %
                    if (arrayServers[i].Contains("%") == false)
                    {
                        // No %, check if the strings match exactly
                        if (arrayServers[i] == strCheck)
                        {
                            return true;
                        }
                    }

                    else
                    {
                        // Has begin and end %
                        if (arrayServers[i].Substring(arrayServers[i].Length - 1, 1) == "%" && arrayServers[i].Substring(0, 1) == "%")
                        {
                            // "%abc%" becomes "abc" here and matches when it occurs anywhere in
                            // strCheck.
                            arrayServers[i] = arrayServers[i].Substring(1, arrayServers[i].Length - 2);
                            if (strCheck.Contains(arrayServers[i]) == true || strCheck == arrayServers[i] == true)
                            {
                                return true;
                            }
                        }

                        // Has end % but not beginning % - check is strings matches the search string begindisk
                        else if (arrayServers[i].Substring(arrayServers[i].Length - 1, 1) == "%")
                        {
                            arrayServers[i] = arrayServers[i].Substring(0, arrayServers[i].Length - 1);
                            if (arrayServers[i].Length <= strCheck.Length)
                            {
                                string check = arrayServers[i];
                                if (strCheck.Substring(0, check.Length) == check)
                                {
                                    return true;
                                }
                            }
                        }

                        // Has beginning % but not end % - check search string endsin
                        else if (arrayServers[i].Substring(0, 1) == "%")
                        {
                            arrayServers[i] = arrayServers[i].Substring(1, arrayServers[i].Length - 1);
                            if (arrayServers[i].Length <= strCheck.Length)
                            {
                                string strReverseString = arrayServers[i];
                                // The compared slice is the last n characters of strCheck, n being
                                // the pattern length without its leading %: "%01" against
                                // "server01" compares "01" with "01".
                                if (strCheck.Substring(strCheck.Length - arrayServers[i].Length, strReverseString.Length) == strReverseString)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                // A pattern whose only % sits inside, such as a%b, reaches none of the branches
                // above and so never matches.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Builds an OCR reference from up to three numbers placed by their order settings 1, 2 and
        /// 3. A number whose order is none of these is left out, and numbers sharing an order go in
        /// the sequence customer, bill, organisation. The joined text is padded, cut to the
        /// maximum, its last two characters are replaced by a length digit, and a check digit from
        /// GetLuhn is appended, so the result keeps the padded and cut length. Returns "0" when OCR
        /// is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false) return "0";

            string ocr = "";

            if (ocrCustomerNumberOrder == 1)
            {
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

            // The fill text first supplies as many characters as are missing, as far as it
            // reaches; any shortfall left after that is filled with zeros.
            if (ocr.Length < minimumOcrNumber)
            {
                short k = (short)(minimumOcrNumber - ocr.Length);
                if (k > fillOcrNumber.Length) k = (short)fillOcrNumber.Length;
                ocr = ocr + fillOcrNumber.Substring(0, k);
            }

            if (ocr.Length < minimumOcrNumber)
            {
                string strFill = "0000000000000000000000000000000000000000";
                ocr = ocr + strFill.Substring(0, minimumOcrNumber - ocr.Length);
            }

            // Text beyond maximumOcrNumber characters is cut from the end, so the part placed last
            // loses characters first.
            short intMax = maximumOcrNumber;
            if (ocr.Length > intMax)
            {
                ocr = ocr.Substring(0, intMax);
            }

            // A one-digit length is used as is, and for a two-digit length only its second digit
            // is kept: 12 gives "2". Example without padding or cutting: "1234567" has length 7,
            // becomes "12345" plus "7", and GetLuhn("123457") gives 4, so the result is "1234574".
            string strInfo = Convert.ToString(ocr.Length);
            if (strInfo.Length > 1)
            {
                strInfo = strInfo.Substring(1, 1);
            }

            ocr = ocr.Substring(0, ocr.Length - 2);
            ocr = ocr + strInfo;
            return ocr + GetLuhn(ocr);
        }

        /// <summary>
        /// Removes characters from a path or file name by plain replacement. Apostrophes and
        /// asterisks go in both modes; with fileName true, the characters : \ / ? " &lt; &gt; | are
        /// removed as well, so a full path passed this way collapses into one name: "C:\a\b.txt"
        /// becomes "Cab.txt".
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == true)
            {
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace(@"/", "");
                path = path.Replace(@"/", "");
                path = path.Replace("?", "");
                path = path.Replace("\"", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }

            return path;
        }

        /// <summary>
        /// Returns true when the directory exists. Otherwise, with createPath set, it asks the user
        /// whether to create it and returns true only after a successful creation; a No answer or a
        /// failed creation returns false, the latter after a message. Without createPath it shows
        /// an invalid-path message and returns false. Texts are picked by selectedLanguage, and any
        /// unlisted value gets the last text.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            // createPath: Whether to create the path if it does not exist.

            string strTemp;
            if (Directory.Exists(path) == true)
            {
                return true;
            }
            else if (createPath == true)
            {
                if (selectedLanguage == "en") strTemp = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no") strTemp = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de") strTemp = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi") strTemp = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else strTemp = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

                if (System.Windows.Forms.MessageBox.Show(this, strTemp, GetMessageTitle(strTemp), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (System.Exception)
                {
                    if (selectedLanguage == "en") strTemp = "Could not create directory.";
                    else if (selectedLanguage == "no") strTemp = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de") strTemp = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi") strTemp = "Hakemistoa ei voitu luoda.";
                    else strTemp = "Kunde inte skapa katalogen.";

                    System.Windows.Forms.MessageBox.Show(strTemp, GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                if (selectedLanguage == "en") strTemp = "The path is invalid.";
                else if (selectedLanguage == "no") strTemp = "Filbanen er ugyldig.";
                else if (selectedLanguage == "de") strTemp = "Filstien er ugyldig.";
                else if (selectedLanguage == "fi") strTemp = "Hakemistoa ei voitu luoda.";
                else strTemp = "Sökvägen är ogiltig.";

                System.Windows.Forms.MessageBox.Show(strTemp, GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Silent counterpart of ValidPath: true when the directory exists or can be created, false
        /// on any exception, with no dialog. Directory.CreateDirectory also creates missing parent
        /// folders.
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
                catch (System.Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Sorts ComboBox items with the same insertion scheme as SortListView, comparing the
        /// items' ToString texts as numbers where both parse and otherwise as text, never as dates.
        /// The items are replaced by those strings, so the original item objects and any data they
        /// carried are gone after the sort.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i;
            int j, k;
            string[] itemArray;

            short indexTotalColumns = (short)comboBox.Items.Count;
            if (indexTotalColumns < 1) return;

            bool tryDouble = true;
            bool tryDate = true;

            // Make a sorted array of values pulled from the ComboBox.
            string dummyTest = "%&";

            // Each slot starts with the marker "%&", which marks it as empty; slots hold plain
            // strings, so the marker test looks at the slot itself.
            itemArray = new string[indexTotalColumns];
            for (i = 0; i < indexTotalColumns; i++)
            {
                itemArray[i] = dummyTest;
            }

            int intTestDouble = 0;
            int intTestDate = 0;

            for (i = 0; i < indexTotalColumns; i++)
            {
                for (j = 0; j < indexTotalColumns; j++)
                {
                    string strTest, strArrayTest;
                    if (ascending == true)
                    {
                        strTest = comboBox.Items[i].ToString();
                        strArrayTest = itemArray[j];
                    }
                    else
                    {
                        strArrayTest = comboBox.Items[i].ToString();
                        strTest = itemArray[j];
                    }
                    string strDummyTest = itemArray[j];

                    if (tryDouble == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                strTest = strTest.Replace(",", ".");
                                strArrayTest = strArrayTest.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                strTest = strTest.Replace(".", ",");
                                strArrayTest = strArrayTest.Replace(".", ",");
                            }
                            if (j == 0)
                                Convert.ToDouble(ascending ? strTest : strArrayTest);
                        }
                        catch (System.Exception)
                        {
                            intTestDouble = intTestDouble + 1;
                            if (intTestDouble <= 2)
                            {
                                tryDouble = true;
                            }
                            else
                            {
                                tryDouble = false;
                            }
                        }
                    }

                    if (tryDate == true)
                    {
                        try
                        {
                            DateTime dtTest = Convert.ToDateTime(strTest);
                        }
                        catch (System.Exception)
                        {
                            intTestDate = intTestDate + 1;
                            if (intTestDate <= 2)
                            {
                                tryDate = true;
                            }
                            else
                            {
                                tryDate = false;
                            }
                        }
                    }

                    if (CompareStrings(strTest, strArrayTest, tryDouble) < 0 && strDummyTest != dummyTest)
                    {
                        // The last slot is still empty while fewer than all items have been
                        // placed, so shifting toward the end drops nothing.
                        for (k = indexTotalColumns - 1; k > j; k--)
                        {
                            itemArray[k] = itemArray[k - 1];
                        }
                        itemArray[j] = comboBox.Items[i].ToString();
                        j = indexTotalColumns + 1; // Break.
                    }
                    else if (strDummyTest == dummyTest)
                    {
                        itemArray[j] = comboBox.Items[i].ToString();
                        j = indexTotalColumns + 1; // Break.
                    }
                }
            }

            // Copy the sorted array back into the ComboBox.
            comboBox.Items.Clear();
            for (i = 0; i < indexTotalColumns; i++)
            {
                comboBox.Items.Add(itemArray[i]);
            }
        }

        /// <summary>
        /// Counts one-character dividers in the trimmed phrase and adds one. Every divider counts,
        /// including neighbouring ones, so "a;b;;c" gives 4, and an empty phrase gives 1. A divider
        /// longer than one character never matches, since each step compares a single character.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int wordCount = 0;
            int phraseLength = phrase.Length;

            for (int j = 0; j < phraseLength; j++)
            {
                if (phrase.Substring(j, 1) == divider)
                {
					wordCount = wordCount + 1;
                }
            }
            return wordCount + 1;
        }

        /// <summary>
        /// Same count with a space as divider, except that an empty or blank phrase gives 0. Runs
        /// of spaces each count, so "a  b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int wordCount = 0;
            int phraseLength = phrase.Length;

            for (int j = 0; j < phraseLength; j++)
            {
                if (phrase.Substring(j, 1) == " ")
                {
                    wordCount = wordCount + 1;
                }
            }

            return wordCount + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at each divider, trims every piece and keeps empty ones; the
        /// array length comes from CountWords with the same divider. "a; b;;c" with ";" gives "a",
        /// "b", "" and "c", and an empty phrase gives one empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int intLetterCount = -1;
            int intwordCount = 0;
            short wordCount = (short)CountWords(phrase, divider);

            if (wordCount == 0)
            {
                string[] emergency = new string[1];
                emergency[0] = "";
                return emergency;
            }

            int startIntPos = 0;
            string[] words = new string[wordCount];

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = "";
            }

            // intLetterCount set to −1 makes the next word start right after the divider.
            for (int j2 = 0; j2 < phrase.Length; j2++)
            {
                intLetterCount = intLetterCount + 1;
                if (phrase.Substring(j2, 1).Contains(divider))
                {
                    if (intLetterCount >= 0)
                    {
                        words[intwordCount] = phrase.Substring(startIntPos, intLetterCount);
                        words[intwordCount] = words[intwordCount].Trim();
                        intwordCount = intwordCount + 1;
                    }
                    if (intwordCount == CountWords(phrase, divider))
                    {
                        return words;
                    }

                    startIntPos = j2 + 1;
                    intLetterCount = -1;
                }
            }

            if (phrase.Length > 0)
            {
                // The final word is taken from the last divider to the end of the phrase, and
                // like the other words it is trimmed.
                words[intwordCount] = phrase.Substring(startIntPos, intLetterCount + 1).Trim();
            }

            return words;
        }

        /// <summary>
        /// Splits the trimmed phrase at spaces without keeping empty pieces, so "a  b" gives "a"
        /// and "b". An empty or blank phrase gives an empty array, unlike the divider overload.
        /// Only spaces divide; tabs stay inside words.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            int intLetterCount = 0;
            int intwordCount = 0;

            if (phrase == "")
            {
                return new string[0];
            }

            int startIntPos = 0;
            string[] words = new string[CountWords(phrase)];

            // The scan can start at 1 because a trimmed phrase cannot begin with a space;
            // intLetterCount then holds the number of characters from startIntPos to just before
            // position j.
            for (int j = 1; j < phrase.Length; j++)
            {
                intLetterCount = intLetterCount + 1;
                if (phrase.Substring(j, 1).Contains(" "))
                {
                    // Each space counts as a word in CountWords; the unused slots that runs of
                    // spaces leave at the end of the array are cut off.
                    if (intLetterCount != 0)
                    {
                        words[intwordCount] = phrase.Substring(startIntPos, intLetterCount);
                        intwordCount = intwordCount + 1;
                    }
                    if (intwordCount == words.Length)
                    {
                        return words;
                    }

                    startIntPos = j + 1;
                    intLetterCount = -1;
                }
            }

            // After the loop, intLetterCount + 1 characters remain from startIntPos to the end: in
            // "ab cd" that is "cd".
            words[intwordCount] = phrase.Substring(startIntPos, intLetterCount + 1);
            Array.Resize(ref words, intwordCount + 1);
            return words;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0) return UserAccess.None;
            else if (i == 1) return UserAccess.Limited;
            else if (i == 2) return UserAccess.Full;
            else
            {
                System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Number of ";"-separated entries: separators in the trimmed phrase plus one, so "a;b;"
        /// gives 3 and an empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int wordCount = 0;
            int phraseLength = phrase.Length;

            for (int j = 0; j < phraseLength; j++)
            {
                if (phrase.Substring(j, 1) == ";")
                {
                    wordCount = wordCount + 1;
                }
            }

            return wordCount + 1;
        }

        /// <summary>
        /// Splits a ";"-separated list into trimmed entries, with the array sized by
        /// CountServerStrings; empty entries between neighbouring separators are kept as "". "srv1;
        /// srv2 ;srv3" gives "srv1", "srv2" and "srv3", and a blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int intLetterCount;
            int intwordCount = 0;
            string[] words = new string[CountServerStrings(phrase)];

            intLetterCount = 0;
            int startIntPos = 0;

            // This has the same scan as GetWords with a divider. The last entry is trimmed too,
            // and the early return keeps the index inside the array.
            for (int j = 1; j < phrase.Length; j++)
            {
                intLetterCount = intLetterCount + 1;
                if (phrase.Substring(j, 1).Contains(";"))
                {
                    if (intLetterCount >= 0)
                    {
                        words[intwordCount] = phrase.Substring(startIntPos, intLetterCount);
                        words[intwordCount] = words[intwordCount].Trim();
                        intwordCount = intwordCount + 1;
                    }
                    if (intwordCount == CountServerStrings(phrase))
                    {
                        return words;
                    }

                    startIntPos = j + 1;
                    intLetterCount = -1;
                }
            }

            // The last entry runs from the last separator to the end of the phrase, so a trailing
            // ";" yields a final "".
            words[intwordCount] = phrase.Substring(startIntPos, intLetterCount + 1).Trim();
            return words;
        }
    }
}
