/*
 * Utility methods for the login form: they check file headers, save file settings, clean file
 * names and paths, compute Luhn check digits, build OCR payment references, sort list and combo
 * boxes, match wildcard patterns and split text into words. CreateOCR builds its reference from
 * form fields and finishes it with GetLuhn. Both sort methods insert each row into a
 * placeholder-filled buffer using CompareStrings, and the list view version copies rows with
 * CloneListViewItem. GetWords and GetServerStringArray size their result arrays from CountWords
 * and CountServerStrings. Behaviour also depends on form fields such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
    public partial class LoginBox : Form
    {
#region Methods
        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string, as read by
        /// BinaryReader.ReadString, is exactly "Users". A missing file, a locked file or a stream
        /// too short to hold a string all end in the catch and give false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
		{
			FileStream fileStr = null;
			
			try
			{
                fileStr = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                BinaryReader binReader = new System.IO.BinaryReader(fileStr);

                string strTemp;
                
                strTemp = binReader.ReadString();

                if (strTemp != "Users")
                {
                    fileStr.Close();
                    return false;
                }
                
                fileStr.Close();

			}
			catch (Exception)
			{
                try
                {
                    // If the FileStream constructor threw, fileStr is still null and this Close
                    // throws too. The empty inner catch absorbs that, so the method still returns
                    // false.
                    fileStr.Close();
                }
                catch (Exception)
                { }

				return false;
			}

			return true;

        }

        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the header string must
        /// be "Settings", so "SettingsX" also passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStr = null;
			
			try
			{
                fileStr = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                BinaryReader binReader = new System.IO.BinaryReader(fileStr);

                string strTemp;
                
                strTemp = binReader.ReadString();

                // A header shorter than eight characters makes Substring throw. The outer catch
                // turns that into false.
                if (strTemp.Substring(0, 8) != "Settings")
                {
                    fileStr.Close();
                    return false;
                }
                
                fileStr.Close();

			}
			catch (Exception)
			{
                try
                {
                    fileStr.Close();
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
            // The file name is appended directly to mainDirectory, so that value must end with a
            // path separator. Opening the file is outside the try, so errors from opening reach
            // the caller; only write errors return false.
            FileStream fileStr = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);

            BinaryWriter binWriter = new System.IO.BinaryWriter(fileStr);

            try
            {
                // The bool is stored as its text "True" or "False", followed by the file name.
                // Both are written as length-prefixed strings, so a reader must use ReadString
                // twice in this order.
                binWriter.Write(useAdvancedFileSettings.ToString());
                binWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            fileStr.Close();

            return true;
        }

        /// <summary>
        /// Returns "" for a null or empty file name and returns the name unchanged for a null or
        /// empty extension. Otherwise it appends the extension once, with a single dot.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (fileName == null)
                return "";

            if (fileName == "")
                return "";

            if (extension == null)
                return fileName;

            if (extension == "")
                return fileName;

            // Dots are removed from the extension, so ".txt" and "txt" give the same result.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Cuts the name at its first dot, so "report.tar.gz" with "txt" becomes
                // "report.txt". Without removal, "a.b" with "c" becomes "a.b.c".
                for (int n = 0; n < fileName.Length; n++)
                {
                    if (fileName.Substring(n, 1) == ".")
                    {
                        fileName = fileName.Substring(0, n);
                        break;
                    }
                }
            }

            fileName += "." + extension;

            return fileName;
        }


        #region Luhn algorithm

        // Check a Luhn algorithm
        private bool CheckLuhn(String strValue)
        {
            // Digits are weighted 1, 2, 1, 2 from the rightmost digit. A product above 9 has 9
            // subtracted, and the number is valid when the sum ends in 0. For example, "18" gives
            // 8*1 + 1*2 = 10, which is valid.
            bool isCorrectLuhn = true;

            int intValueStringLength = strValue.Length;
            short intMultiplyWith = 1;
            short sumAll = 0;
            int countLuhn;
            short tempSum = 0;

            // Remove "-" and " "

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // The length is taken again after removing separators, because the loop indexes the
            // cleaned string.
            intValueStringLength = strValue.Length;

            for (countLuhn = intValueStringLength; countLuhn > 0; countLuhn--)
            {
                try
                {
                    // Any character that is not a digit makes Convert.ToInt16 throw, which rejects
                    // the whole value. An empty string skips the loop, leaves a sum of 0 and
                    // counts as valid.
                    tempSum = (short)(Convert.ToInt16(strValue.Substring(countLuhn - 1, 1)) * intMultiplyWith);
                }
                catch (Exception)
                {
                    return false;
                }

                if (tempSum > 9)
                {
                    sumAll += (short)(tempSum - 9);
                }
                else
                {
                    sumAll += tempSum;
                }

                intMultiplyWith++; // Only 1 and 2 for Luhn. 3 is not used.

                if (intMultiplyWith == 3)
                {
                    intMultiplyWith = 1;
                }
            }
            
            // isCorrectLuhn is always true here, so this simply tests whether the decimal text of
            // the sum ends in "0".
            if (Convert.ToString(sumAll).EndsWith("0") == isCorrectLuhn)
                return true;
            else
                return false;
        }

        // Get a Luhn code. This method differs from CheckLuhn slightly
        private string GetLuhn(String strValue)
        {
            int intValueStringLength = strValue.Length;
            // The multiplier starts at 2, not 1, because the check digit appended later takes the
            // rightmost weight-1 position. Every existing digit therefore moves one place left.
            // For example, "1" gives 1*2 = 2, the check digit is 8, and "18" then passes
            // CheckLuhn.
            short intMultiplyWith = 2;
            short sumAll = 0;
            int countLuhn;
            short tempSum = 0;
            String strLastNumber;
            short nextRoundUp;

            // Remove "-" and " "

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intValueStringLength = strValue.Length;

            for (countLuhn = intValueStringLength; countLuhn > 0; countLuhn--)
            {
                try
                {
                    tempSum = (short)(Convert.ToInt16(strValue.Substring(countLuhn - 1, 1)) * intMultiplyWith);
                }
                catch (Exception)
                {
                    // "E" is returned instead of a digit when any character is not a digit, so
                    // callers receive a non-numeric check character.
                    return "E";
                }                

                if (tempSum > 9)
                {
                    sumAll += (short)(tempSum - 9);
                }
                else
                {
                    sumAll += tempSum;
                }
                
                intMultiplyWith++; // Only 1 and 2 for Luhn. 3 is not used.

                if (intMultiplyWith == 3)
                {
                    intMultiplyWith = 1;
                }                
            }

            String str1 = Convert.ToString(sumAll);
            // Only the last decimal digit of the sum matters. The check digit is 10 minus that
            // digit, and a result of 10 becomes 0, so a sum of 28 gives 2 and a sum of 30 gives 0.
            strLastNumber = str1.Substring(str1.Length - 1, 1);

            nextRoundUp = (short)(10 - Convert.ToInt16(strLastNumber));
            nextRoundUp = (short)((nextRoundUp != 10) ? nextRoundUp : 0);

            return Convert.ToString(nextRoundUp);           

        }
#endregion

        #region Sort listview

        /// <summary>
        /// Sorts the rows by the text in column indexColumn. Each row is inserted in turn into a
        /// buffer that is kept sorted, and the list is then rebuilt from that buffer. Numbers and
        /// dates are compared as such until three rows fail to parse as that type. Only texts are
        /// carried into the new items; other properties of the original items are not copied.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            bool isLargest = true;

            ListViewItem[] itemArr;
            int getListViewItemCount = listView.Items.Count;
            short columnCount;
            int countItems;
            string strCheck;
            int countCheckCount = 0;
            int count2Item;
            bool waitingForDouble = true;
            int countSuccess = 0;
            bool waitingForDate = true;
            int countSuccessDate = 0;
            int countClone;
            int countClone2;
            string strCheck2;

            String strReplacement;

            if (getListViewItemCount < 1)
                return;

            // The column count comes from the first row, and every row is assumed to have at least
            // indexColumn + 1 subitems.
            columnCount = (short)listView.Items[0].SubItems.Count;
            
            // Automatic sorting is switched off so the control does not reorder the items while
            // they are added back.
            listView.Sorting = SortOrder.None;
            Cursor = Cursors.WaitCursor;

            // Assign temporary string replacement value

            strReplacement = "%&";
            
            // Setup array for storing all values temporarily.

            itemArr = new ListViewItem[getListViewItemCount];

            for (countItems = 0; countItems < getListViewItemCount; countItems++)
            {
                // Each placeholder item gets columnCount subitems in addition to its text, one
                // more than a source row. CloneListViewItem copies Count - 1 subitems, which then
                // matches the source row exactly.
                itemArr[countItems] = new ListViewItem();
                itemArr[countItems].Text = strReplacement;
                
                for(uint n = (uint)columnCount; n > 0; n--)
                {
                    itemArr[countItems].SubItems.Add(strReplacement);
                }
            }

            // Start following code once for each item in ListView

            for (countClone2 = 0; countClone2 < getListViewItemCount; countClone2++)
            {
                // Loop through array

                for (count2Item = 0; count2Item < getListViewItemCount; count2Item++)
                {
                    // In ascending order the new row is the left operand, so it goes before the
                    // first buffer entry greater than it. In descending order the operands swap,
                    // so it goes before the first entry smaller than it. Equal values never give a
                    // negative result, so they keep their original relative order.
                    if (ascending == isLargest)
                    {
                        strCheck = listView.Items[countClone2].SubItems[indexColumn].Text; 
                        strCheck2 = itemArr[count2Item].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        strCheck2 = listView.Items[countClone2].SubItems[indexColumn].Text;
                        strCheck = itemArr[count2Item].SubItems[indexColumn].Text;
                    }

                    String strCheckOriginal;

                    // Keeps the buffer text before separator normalisation, so the placeholder
                    // test below compares the raw value.
                    strCheckOriginal = itemArr[count2Item].SubItems[indexColumn].Text;

                    // Check for double numbers

                    if (waitingForDouble == isLargest)
                    {
                        try
                        {
                            // The decimal separator is normalised to strDecimal before parsing.
                            // The normalised strCheck and strCheck2 are what CompareStrings receives.
                            if (strDecimal == ".")
                            {
                                strCheck = strCheck.Replace(",", ".");
                                strCheck2 = strCheck2.Replace(",", ".");
                            }
                            else if (strDecimal == ",")
                            {
                                strCheck = strCheck.Replace(".", ",");
                                strCheck2 = strCheck2.Replace(".", ",");
                            }

                            // Only the row's own value is test-parsed, and only once per row, when
                            // count2Item is 0. Both branches of the ternary pick the source row's
                            // text.
                            if (count2Item == 0)
                                Convert.ToDouble(ascending ? strCheck : strCheck2);
                        }
                        catch (Exception)
                        {
                            // countSuccess counts parse failures. After the third non-numeric row,
                            // numeric comparison is off for every later row.
                            countSuccess++;

                            if (countSuccess > 2)
                            {
                                waitingForDouble = false;
                            }
                        }
                    }

                    // Check for dates

                    if (waitingForDate == isLargest && count2Item == 0)
                    {
                        try
                        {
                            DateTime testIfDate = Convert.ToDateTime(ascending ? strCheck : strCheck2);
                        }
                        catch (Exception)
                        {
                            // Dates use the same rule: after three rows fail to parse as a date,
                            // date comparison is disabled for the rest of the sort.
                            countSuccessDate++;

                            if (countSuccessDate > 2)
                            {
                                waitingForDate = false;
                            }
                        }
                    }

                    // Check conditions

                    if (CompareStrings(strCheck, strCheck2, waitingForDouble, waitingForDate) < 0
                        && strCheckOriginal != strReplacement)
                    {
                        // Filled buffer slots are always contiguous from index 0, so the last slot
                        // is still a placeholder. Shifting from the end moves each entry one step
                        // right without losing a filled one.
                        countCheckCount = getListViewItemCount - 1;

                        if (countCheckCount > count2Item)
                        {
                            for (; countCheckCount > count2Item; countCheckCount--)
                            {
                                CloneListViewItem(itemArr[countCheckCount], itemArr[countCheckCount - 1]);
                            }
                        }

                        CloneListViewItem(itemArr[count2Item], listView.Items[countClone2]);
                        // Setting the index past the end ends the scan, so each source row is
                        // placed exactly once.
                        count2Item = getListViewItemCount + 1;

                    }
                    else if (strCheckOriginal == strReplacement)
                    {
                        CloneListViewItem(itemArr[count2Item], listView.Items[countClone2]);
                        count2Item = getListViewItemCount + 1;
                    }
                }
            }

            // The rows are replaced by the buffer items, which are new objects built by
            // CloneListViewItem.
            listView.Items.Clear();

            for (countClone = 0; countClone < getListViewItemCount; countClone++)
            {
                listView.Items.Add(itemArr[countClone]);
            }   

            Cursor = Cursors.Default;
        }

        // Copy a listview item to another listview item

        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // Copies texts from item2 into item1: the main text, then the first Count - 1 subitems
            // of item1. An exception, for example when item2 has fewer subitems, is swallowed and
            // may leave a partial copy.
            try
            {
                item1.Text = item2.Text;

                for (int n = 0; n < item1.SubItems.Count - 1; n++)
                {
                    item1.SubItems[n].Text = item2.SubItems[n].Text;
                }    
            }
            catch (Exception)
            {
            }
        }

        // Compares two strings, returns 1 if string1 is largest, returns -1 if string2 is largest, 0 if they are equal. Can try to convert value as doubles.

        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Numbers and dates give exactly -1, 0 or 1. The text fallback returns
            // string.Compare's sign-carrying value, which uses the current culture and can be any
            // negative or positive number, so callers should test the sign only. For example, "10"
            // against "9" is 1 as numbers but negative as text.
            bool isBigger = true;

            // If a number parse fails, dates are tried next when tryDate is set, then text.
            if (tryDouble == isBigger)
            {
                try
                {
                    // Both values must parse. If only one is numeric, the pair falls through to
                    // the date or text comparison.
                    double first = Convert.ToDouble(string1);
                    double second = Convert.ToDouble(string2);

                    if (first < second)
                    {
                        return -1;
                    }
                    else if (first > second)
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

            if (tryDate == isBigger)
            {
                try
                {
                    DateTime first = Convert.ToDateTime(string1);
                    DateTime second = Convert.ToDateTime(string2);

                    if (first < second)
                    {
                        return -1;
                    }
                    else if (first > second)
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

            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Dates are never tried by this overload, so it compares as numbers when tryDouble holds
        /// and otherwise as text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }


        #endregion

        #region Misc methods

        // String1: "abc;b%;%A"

        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Returns false when either string is empty or blank. Patterns are separated by ';' or
            // '|', and '%' at the start or end of a pattern is a wildcard. Comparisons are
            // case-sensitive against the trimmed text.
            if (strSubStrings.Trim() == "" || strCheck.Trim() == "")
                return false;

            strCheck = strCheck.Trim();
                
            int countSubString;

            String[] arraySubString;
            int subCount;

            int count = 1;

            // The last character is skipped while counting, so a trailing separator does not add
            // an empty pattern. For example, "a;b" and "a;b;" both count two and one patterns
            // respectively, with "a;" counting one.
            for (subCount = 0; subCount < strSubStrings.Length - 1; subCount++)
            {
                if (strSubStrings.Substring(subCount, 1) == ";" || strSubStrings.Substring(subCount, 1) == "|")
                    count++;
            }

            arraySubString = new string[count];

            for(int n = 0; n < arraySubString.Length; n++)
            {
                arraySubString[n] = "";
            }

            short count2 = 0;
            short countBegin = 0;

            // The ";;" added at the end makes the final pattern end at a separator. The loop stops
            // before the last character and breaks once every slot is filled.
            strSubStrings += ";;";

            for(countSubString = 0; countSubString < strSubStrings.Length - 1; countSubString++)
            {
                if (strSubStrings.Substring(countSubString, 1) == ";" || strSubStrings.Substring(countSubString, 1) == "|")
                {
                    arraySubString[count2] = strSubStrings.Substring(countBegin, countSubString - countBegin).Trim();
                    countBegin = (short)(countSubString + 1);
                    count2++;

                    if (count2 == arraySubString.Length)
                        break;
                }
            }
            
            for(countSubString = 0; countSubString < arraySubString.Length; countSubString ++)
            {
                // A pattern of only "%" matches any non-blank text.
                if (arraySubString[countSubString] == "%")
                    return true;

                // Patterns that are empty or are just '%' characters are skipped, as are patterns
                // whose literal part is longer than the text being checked.
                if ((arraySubString[countSubString].Replace("%", "")).Length > 0 && (arraySubString[countSubString].Replace("%", "")).Length <= strCheck.Length)
                {
                    // Text

                    if (arraySubString[countSubString].Contains("%") == false && arraySubString[countSubString] == strCheck)
                        return true;

                    // Intext

                    if (arraySubString[countSubString].Substring(arraySubString[countSubString].Length - 1, 1) == "%" && arraySubString[countSubString].Substring(0, 1) == "%")
                    {
                        // "%ab%" matches when the text contains "ab" anywhere. A '%' only in the
                        // middle, as in "a%b", fits none of the branches and matches nothing.
                        arraySubString[countSubString] = arraySubString[countSubString].Substring(1, arraySubString[countSubString].Length - 2);

                        if (strCheck.Contains(arraySubString[countSubString]) || strCheck == arraySubString[countSubString])
                            return true;

                        continue;                        
                    }

                    // Begintext

                    if (arraySubString[countSubString].Substring(arraySubString[countSubString].Length - 1, 1) == "%")
                    {
                        // "ab%" matches text that begins with "ab".
                        arraySubString[countSubString] = arraySubString[countSubString].Substring(0, arraySubString[countSubString].Length - 1);

                        if (arraySubString[countSubString].Length <= strCheck.Length)
                        {
                            string test = arraySubString[countSubString];

                            if (strCheck.Substring(0, test.Length) == test)
                                return true;
                        }

                        continue;
                    }

                    // Endingtext

                    if (arraySubString[countSubString].Substring(0, 1) == "%")
                    {
                        // "%ab" matches text that ends with "ab".
                        arraySubString[countSubString] = arraySubString[countSubString].Substring(1, arraySubString[countSubString].Length - 1);

                        if (arraySubString[countSubString].Length <= strCheck.Length)
                        {
                            string temp = arraySubString[countSubString];

                            if (strCheck.Substring(strCheck.Length - arraySubString[countSubString].Length, temp.Length) == temp)
                                return true;
                        }

                        continue;
                    }
                }
            }

            return false;

        }

        #region Generate ocr

        // Create a valid OCR number, based upon input and current settings

        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // With OCR switched off, the fixed reference "0" is returned and no check digit is
            // added.
            if (!ocrUse)
            {
                return "0";
            }
            
            // The three inputs are concatenated by their order settings, 1 to 3. An input whose
            // order is none of these is left out. Inputs that share an order number follow
            // customer, bill, organisation order.
            string OcrNumber = "";

            // The ocr number is created according to current settings

            if (ocrCustomerNumberOrder == 1)
                OcrNumber += customerNumber;

            if (ocrBillNumberOrder == 1)
                OcrNumber += billNumber;

            if (ocrOrganisationNumberOrder == 1)
                OcrNumber += organisationNumber;

            // Second number
            
            if (ocrCustomerNumberOrder == 2)
                OcrNumber += customerNumber;
            
            if (ocrBillNumberOrder == 2)
                OcrNumber += billNumber;
            
            if (ocrOrganisationNumberOrder == 2)
                OcrNumber += organisationNumber;
            
            // Third number

            if (ocrCustomerNumberOrder == 3)
                OcrNumber += customerNumber;
            
            if (ocrBillNumberOrder == 3)
                OcrNumber += billNumber;
            
            if (ocrOrganisationNumberOrder == 3)
                OcrNumber += organisationNumber;

            // Fill number to minimum length

            if (OcrNumber.Length < minimumOcrNumber)
            {
                // The fill text can cover only as much as it is long. The zero padding below makes
                // up any shortfall that remains.
                short neededLength = (short)(minimumOcrNumber - OcrNumber.Length);

                if (neededLength > fillOcrNumber.Length)
                    neededLength = (short)fillOcrNumber.Length;
                
                OcrNumber += fillOcrNumber.Substring(0, neededLength);
            }

            // Fill number to minimum length (again)
            
            if (OcrNumber.Length < minimumOcrNumber)
            {
                String stringZero = "0000000000000000000000000000000000000000";
                // The zero string covers a shortfall of up to 40 characters.
                OcrNumber += stringZero.Substring(0, minimumOcrNumber - OcrNumber.Length);
            }

            short numberStringLength;

            // Truncation happens after padding, so maximumOcrNumber wins when it is smaller than
            // the minimum.
            numberStringLength = maximumOcrNumber;

            // Check OCR number if it is longer than maximum string length

            if (OcrNumber.Length > numberStringLength)
                OcrNumber = OcrNumber.Substring(0, numberStringLength);

            // Get the OCR number length number

            string ocrSecondNumber = Convert.ToString(OcrNumber.Length);

            // For a two-digit length, the second character is its last digit, so 12 gives "2". For
            // three digits it is the middle digit.
            if (ocrSecondNumber.Length > 1)
            {
                ocrSecondNumber = ocrSecondNumber.Substring(1, 1);
            }
            
            // Replace the 2 last characters with highly important numbers!

            OcrNumber = OcrNumber.Substring(0, OcrNumber.Length - 2);
            OcrNumber += ocrSecondNumber;

            // Add luhn check numbers and return OCR number

            return OcrNumber + GetLuhn(OcrNumber);

        }

        #endregion

#region Path control

        /// <summary>
        /// Always removes apostrophes and asterisks. When fileName is true, it also removes the
        /// separators and reserved characters that cannot appear in a single file name, so only in
        /// that mode does the result lose its directory structure.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            bool isFileName = true;

            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == isFileName)
            {
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace(@"/", "");
                path = path.Replace("/", "");
                path = path.Replace("?", "");
                path = path.Replace("\"", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }

            return path;
        }

        // Check is a path is valid

        private bool ValidPath(string path, bool createPath)
        {
            // Returns true when the directory exists. Otherwise, when createPath is true, it asks
            // the user in selectedLanguage before creating the directory; when false, it reports
            // the path as invalid. Every message text is picked from the language codes "en",
            // "no", "de" and "fi", and any other code gets the final text.
            bool isNeedCreate = true;

            string strShow;
            string strShow2;
            string messageText;

            if (System.IO.Directory.Exists(path))
            {
                return true;
            }

            if (createPath == isNeedCreate)
            {
                if (selectedLanguage == "en")
                {
                    messageText = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";                    
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    messageText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                                
                // Answering No leaves the file system untouched and returns false.
                if (MessageBox.Show(this, messageText, GetMessageTitle(messageText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                        strShow2 = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strShow2 = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strShow2 = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strShow2 = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strShow2 = "Kunde inte skapa katalogen.";
                    }

                    // A failed creation is reported to the user and returns false. The exception
                    // itself is not passed on.
                    MessageBox.Show(strShow2, GetMessageTitle(strShow2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

            }

            if (selectedLanguage == "en")
            {
                strShow = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                strShow = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                strShow = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                strShow = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                strShow = "Sökvägen är ogiltig.";
            }

            MessageBox.Show(strShow, GetMessageTitle(strShow), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// The silent form of ValidPath: it creates the directory if needed and returns false on
        /// any failure, with no messages.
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
            catch (Exception)
            {
                return false;
            }
        }
       
#endregion

        #region Sort ComboBox

        /// <summary>
        /// Uses the same buffer insertion sort as SortListView, with the same placeholder, operand
        /// swap and three-failure switch-off for numbers. Items are read and re-added through
        /// ToString, so the combo box ends up holding strings whatever objects it held before.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool isLargest = true;
            int count1;
            int count2;

            int getComboBoxItemCount = comboBox.Items.Count;

            if (getComboBoxItemCount < 1)
                return;

            string[] itemArr;
            int countItems;
            string strCheck;
            int countCheckCount = 0;
            bool waitingForDouble = true;
            int countSuccess = 0;
            bool waitingForDate = true;
            int countSuccessDate = 0;
            string strCheck2;

            String strReplacement;

            // Assign temporary string replacement value

            strReplacement = "%&";

            // Setup array for storing all values temporarily.

            itemArr = new string[getComboBoxItemCount];

            for (countItems = 0; countItems < getComboBoxItemCount; countItems++)
            {
                itemArr[countItems] = strReplacement;
            }

            // Start following code once for each item in ComboBox

            for (count2 = 0; count2 < getComboBoxItemCount; count2++)
            {
                // Loop through array

                for (count1 = 0; count1 < getComboBoxItemCount; count1++)
                {
                    if (ascending == isLargest)
                    {
                        strCheck = comboBox.Items[count2].ToString();
                        strCheck2 = itemArr[count1];
                    }
                    else
                    {
                        strCheck2 = comboBox.Items[count2].ToString();
                        strCheck = itemArr[count1];
                    }

                    String strCheckOriginal;

                    strCheckOriginal = itemArr[count1];

                    // Check for double numbers

                    if (waitingForDouble == isLargest)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                strCheck = strCheck.Replace(",", ".");
                                strCheck2 = strCheck2.Replace(",", ".");
                            }
                            else if (strDecimal == ",")
                            {
                                strCheck = strCheck.Replace(".", ",");
                                strCheck2 = strCheck2.Replace(".", ",");
                            }

                            // As in the list view sort, only the item's own value is test-parsed,
                            // once per item, and later positions reuse the normalised text.
                            if (count1 == 0)
                                Convert.ToDouble(ascending ? strCheck : strCheck2);
                        }
                        catch (Exception)
                        {
                            countSuccess++;

                            if (countSuccess > 2)
                            {
                                waitingForDouble = false;
                            }
                        }
                    }
                    
                    // Check for dates

                    if (waitingForDate == isLargest)
                    {
                        try
                        {
                            DateTime testIfDate = Convert.ToDateTime(strCheck);
                        }
                        catch (Exception)
                        {
                            countSuccessDate++;

                            if (countSuccessDate > 2)
                            {
                                waitingForDate = false;
                            }
                        }
                    }

                    // Check conditions

                    if (CompareStrings(strCheck, strCheck2, waitingForDouble) < 0
                        && strCheckOriginal != strReplacement)
                    {
                        countCheckCount = getComboBoxItemCount - 1;

                        if (countCheckCount > count1)
                        {
                            for (; countCheckCount > count1; countCheckCount--)
                            {
                                // Shifting from the last slot keeps the filled part contiguous.
                                // The last slot is always a placeholder while an item is still
                                // being inserted.
                                itemArr[countCheckCount] = itemArr[countCheckCount - 1];
                            }
                        }

                        itemArr[count1] = comboBox.Items[count2].ToString();

                        int beginCheckLength = getComboBoxItemCount;

                        count1 = beginCheckLength + 1;
                    }
                    else if (strCheckOriginal == strReplacement)
                    {
                        itemArr[count1] = comboBox.Items[count2].ToString();

                        int checkAmount = getComboBoxItemCount;

                        count1 = checkAmount + 1;
                    }
                }
            }

            comboBox.Items.Clear();

            for (int n = 0; n < getComboBoxItemCount; n++)
            {
                comboBox.Items.Add(itemArr[n]);
            }   
        
        }
        #endregion

        #region Count words

        /// <summary>
        /// Counts the pieces between single-character dividers, which is the number of dividers
        /// plus one. An empty phrase therefore gives 1, and "a,,b" gives 3. A divider longer than
        /// one character never matches, so the result is then 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int countCharacters, count;
            int phraseLength = phrase.Length;

            count = 0;

            for (countCharacters = 0; countCharacters < phraseLength; countCharacters++)
            {
                if (phrase.Substring(countCharacters, 1) == divider)
                {
                    count = count + 1;
                }
            }

            return count + 1;
        }

        /// <summary>
        /// Counts the pieces between single spaces in the trimmed phrase, returning 0 when it is
        /// blank. Runs of spaces add pieces, so "a  b" gives 3, while GetWords without a divider
        /// skips the empty piece.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }

            int countCharacters, count;
            int phraseLength = phrase.Length;

            count = 0;

            for (countCharacters = 0; countCharacters < phraseLength; countCharacters++)
            {
                if (phrase.Substring(countCharacters, 1) == " ")
                {
                    count = count + 1;
                }
            }

            return count + 1;
        }
        #endregion

        #region Get single words

        /// <summary>
        /// Splits on a single-character divider and trims each piece, keeping empty pieces. For
        /// example, "a, b,,c" gives "a", "b", "" and "c". A blank phrase yields a single "".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int setLength;

            setLength = CountWords(phrase, divider);

            if (setLength == 0)
            {
                string[] arrayTemp;
                arrayTemp = new string[1];
                arrayTemp[0] = "";
                return arrayTemp;
            }

            string[] returnString = new string[setLength];
            int count;
            int countLength;
            int countDividers;
            int pastIndex;

            for (count = 0; count < returnString.Length; count++)
            {
                returnString[count] = "";
            }

            // Starting at -1 makes countLength equal the number of characters from pastIndex up to
            // the current divider once it is incremented. This gives each piece's exact length for
            // Substring.
            countLength = -1;
            pastIndex = 0;
            countDividers = 0;

            for (int n = 0; n < phrase.Length; n++)
            {
                countLength++;

                if (phrase.Substring(n, 1).Contains(divider))
                {
                    if (countLength >= 0)
                    {
                        // The array has one slot per divider plus one, so the slot after the last
                        // divider is still free for the final piece.
                        returnString[countDividers] = phrase.Substring(pastIndex, countLength);
                        returnString[countDividers] = (returnString[countDividers]).Trim();
                        countDividers++;
                    }

                    if (countDividers == CountWords(phrase, divider))
                    {
                        return returnString;
                    }

                    pastIndex = n + 1;
                    countLength = -1;
                }
            }

            // The final piece after the last divider is stored trimmed, like the earlier
            // pieces.
            if (phrase.Length > 0)
                returnString[countDividers] = phrase.Substring(pastIndex, countLength + 1).Trim();

            return returnString;
        }

        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];

            int countLength;
            int countDividers;
            int pastIndex;

            // The array is sized for every space. Empty pieces from repeated spaces are skipped
            // below, and Array.Resize then trims the unused slots. For example, "a  b" is sized 3
            // but returns "a" and "b".
            string[] returnString = new string[CountWords(phrase)];

            countLength = 0;
            pastIndex = 0;
            countDividers = 0;

            // Starting at 1 is safe because the trimmed phrase cannot begin with a space. With
            // countLength at 0, it counts the characters from pastIndex up to the current one.
            for (int n = 1; n < phrase.Length; n++)
            {
                countLength++;

                if (phrase.Substring(n, 1).Contains(" "))
                {
                    // countLength is 0 only when this space directly follows another space, so an
                    // empty piece is never stored.
                    if (countLength != 0)
                    {
                        returnString[countDividers] = phrase.Substring(pastIndex, countLength);
                        countDividers++;
                    }

                    if (countDividers == CountWords(phrase))
                    {
                        return returnString;
                    }

                    pastIndex = n + 1;
                    countLength = -1;
                }
            }
            
            // At loop end, countLength + 1 equals the characters left after the last space.
            returnString[countDividers] = phrase.Substring(pastIndex, countLength + 1);
            Array.Resize(ref returnString, countDividers + 1);

            return returnString;
        }
        #endregion
        #region Other methods

        /// <summary>
        /// Maps the stored numbers 0, 1 and 2 to None, Limited and Full. Any other value shows an
        /// error box and falls back to None, the lowest access.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;

            if (i == 1)
                return UserAccess.Limited;

            if (i == 2)
                return UserAccess.Full;

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return UserAccess.None;
        }

        #endregion

        #region SQL connection handling

        /// <summary>
        /// Returns the number of semicolons plus one. A blank string still gives 1, and a trailing
        /// ';' adds a slot.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int countCharacters, count;
            int phraseLength = phrase.Length;

            count = 0;

            for (countCharacters = 0; countCharacters < phraseLength; countCharacters++)
            {
                if (phrase.Substring(countCharacters, 1) == ";")
                {
                    count = count + 1;
                }
            }

            return count + 1;
        }

        /// <summary>
        /// Splits a semicolon-separated string, such as a connection string, into trimmed parts and
        /// returns an empty array for blank input. Empty parts are kept, so "a;b;" gives "a", "b"
        /// and "".
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
                return new string[0];

            int countLength;
            int countDividers;
            int pastIndex;

            string[] returnString = new string[CountServerStrings(phrase)];

            countLength = 0;
            pastIndex = 0;
            countDividers = 0;

            // As in GetWords, starting at 1 with countLength 0 makes countLength the length from
            // pastIndex up to the current character.
            for (int n = 1; n < phrase.Length; n++)
            {
                countLength++;

                if (phrase.Substring(n, 1).Contains(";"))
                {
                    if (countLength >= 0)
                    {
                        returnString[countDividers] = phrase.Substring(pastIndex, countLength);
                        returnString[countDividers] = returnString[countDividers].Trim();
                        countDividers++;
                    }

                    if (countDividers == CountServerStrings(phrase))
                    {
                        return returnString;
                    }

                    pastIndex = n + 1;
                    countLength = -1;
                }
            }
            
            // The text after the last semicolon fills the final slot, which CountServerStrings
            // reserved.
            returnString[countDividers] = phrase.Substring(pastIndex, countLength + 1).Trim();

            return returnString;
        }
#endregion
#endregion
#endregion
    }
}
