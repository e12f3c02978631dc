/*
 * Helper routines for a Windows Forms form that check binary files for a leading header string,
 * save two settings values to a binary file, tidy file names, and check or create directories with
 * prompts in the language set by selectedLanguage. CheckLuhn and GetLuhn compute the mod-10 digit
 * check, and CreateOCR uses it to finish a reference number built from customer, bill and
 * organisation numbers under the ocr* settings fields. SortListView and SortComboBox reorder
 * control contents with an insertion pass. They ask CompareStrings to compare values as numbers,
 * dates or text, and first use strDecimal to normalise decimal separators. The remaining methods
 * split and count delimited text, and match a value against ";"- or "|"-separated wildcard
 * patterns.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportList : System.Windows.Forms.Form
    {

        #region Variables
        #endregion

        /// <summary>
        /// Returns true only when the file opens for reading and its first BinaryReader string
        /// equals "Users" exactly. A missing or locked file, a file too short to hold a
        /// length-prefixed string, or any other header gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // ReadString expects the length-prefixed format that BinaryWriter.Write(string)
                // produces, so this check only recognises files whose first value was written that
                // way.
                string str = new BinaryReader(fileStream).ReadString();
                if (str != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception ex)
            {
                // If the FileStream constructor threw, fileStream is still null and Close raises a
                // NullReferenceException; this inner catch discards it so the result stays false.
                try
                {
                    fileStream.Close();
                }
                catch (Exception ext)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest but compares only the first eight characters of the header, so
        /// "Settings" followed by more text also passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // A header shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch turns into false.
                string str = new BinaryReader(fileStream).ReadString().Substring(0, 8);
                if (str != "Settings")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    fileStream.Close();
                }
                catch (Exception ext)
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
        /// Creates or truncates Ekonomi.bin under mainDirectory and writes the two settings as
        /// length-prefixed strings. The name is appended without a separator, so mainDirectory must
        /// already end in one. The FileStream is opened before the try, so an error while opening
        /// reaches the caller instead of returning false.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream saveFile = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter bw = new BinaryWriter(saveFile);
            try
            {
                
                // The bool is written as its text "True" or "False", followed by the file name;
                // any reader of this file must read the two strings back in this order.
                bw.Write(useAdvancedFileSettings.ToString());
                bw.Write(fileNameFileSettings);
            }
            catch
            {
                return false;
            }
            saveFile.Close();
            return true;
        }

        /// <summary>
        /// Appends extension after a single dot, and can first cut fileName at its first dot.
        /// Example: ("report.old.txt", ".csv", true) gives "report.csv"; with false it gives
        /// "report.old.txt.csv". A null or empty fileName gives "", and a null or empty extension
        /// returns fileName unchanged even when removeOtherExtensions is true.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) 
        {
            //no fileName returns empty string
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            //no extension, returns fileName
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            //remove dots in extension to ensure that dots will not get into the fileName in excess ways
            extension = extension.Replace(".", "");

            //should other extensions be removed?
            if (removeOtherExtensions == true)
            {
                //remove all dots and after in fileName
                for (int i = 0; i < fileName.Length; ++i)
                {
                    // The cut happens at the first dot found, so "a.b.c" becomes "a".
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
                }
            }         

            //set extension
            return fileName + "." + extension;
        }

        /// <summary>
        /// Validates a Luhn (mod 10) number: dashes and spaces are dropped, digits are weighted 1,
        /// 2, 1, 2 from the right, and the total must end in 0. Example: "79927398713" totals 70
        /// and passes. Any other character makes Convert.ToInt16 throw and returns false; input
        /// that is empty after cleaning totals 0 and returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            short j = 1;
            short numberCheck = 0;
            short multiplier = 0;

            //remove dashes and spaces in person identification number and organisation number
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;

            for (int i = length; i > 0; i--)
            {
                try
                {
                    multiplier = Convert.ToInt16(strValue.Substring(i - 1, 1));
                    multiplier = (short)(multiplier * j);
                }
                catch
                {
                    return false;
                }
                // A doubled digit lies between 10 and 18, so subtracting 9 gives its digit sum;
                // for example 8 × 2 = 16 counts as 7.
                if (multiplier > 9)
                {
                    numberCheck = (short)(numberCheck + multiplier - 9);
                }
                else
                {
                    numberCheck = (short)(multiplier + numberCheck);
                }
                j = (short)(j + 1);
                if (j == 3)
                {
                    j = 1;
                }
            }
            if (Convert.ToString(numberCheck).EndsWith("0") == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue and returns it as a one-character
        /// string. It returns "E" when it meets a character other than a digit, dash or space.
        /// CreateOCR appends this result to its reference number.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            // Weighting starts at 2 because the check digit will sit to the right, which makes the
            // current last digit the second position from the right.
            short j = 2;
            short numberCheck = 0;
            short numberLastDigit;
            short multiplier = 0;

            //remove dashes and spaces in person identification number and organisation number
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;

            for (int i = length; i > 0; i--)
            {
                try
                {
                    multiplier = Convert.ToInt16(strValue.Substring(i - 1, 1));
                    multiplier = (short)(multiplier * j);
                }
                catch
                {
                    return "E";
                }
                if (multiplier > 9)
                {
                    numberCheck = (short)(numberCheck + multiplier - 9);
                }
                else
                {
                    numberCheck = (short)(multiplier + numberCheck);
                }
                j = (short)(j + 1);
                if (j == 3)
                {
                    j = 1;
                }
            }

            // The check digit is 10 minus the last digit of the total, with 10 mapped to 0.
            // Example: "7992739871" totals 67, whose last digit is 7, so the result is "3";
            // appending it gives "79927398713", which CheckLuhn accepts.
            string returnString = Convert.ToString(numberCheck);
            returnString = returnString.Substring(returnString.Length - 1, 1);
            numberLastDigit = (short)(10 - Convert.ToInt16(returnString));
            if (numberLastDigit == 10)
            {
                numberLastDigit = 0;
            }

            return Convert.ToString(numberLastDigit);
        }

        /// <summary>
        /// Sorts the rows of listView by the text of column indexColumn and replaces every row with
        /// a new item that carries only the copied text. Each source row is inserted into a work
        /// array kept in order, so the pass makes up to n² comparisons. indexColumn must be a valid
        /// subitem index in every row.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i = listView.Items.Count;          
            if (i >= 1)
            {
                String s, t;
	            // n is read from the first row only. Each work item gets n subitems on top of the
	            // one ListViewItem already holds for its Text, giving n + 1.
	            short n = (short)listView.Items[0].SubItems.Count;
	            short j, k, iMinusOne;
	            int tempN;
	            bool keepGoing, useDouble, useDate;
	            keepGoing = true;
	            useDouble = keepGoing;
	            useDate = keepGoing;
	            // With Sorting set to None the ListView keeps items in the order they are added,
	            // so its own sorting cannot reorder the rows added back below.
	            listView.Sorting = SortOrder.None;
	            this.Cursor = Cursors.WaitCursor;
	            // The marker "%&" fills every cell of an unused work slot. A slot whose sort
	            // column still holds it counts as free, and a real value equal to "%&" is treated
	            // the same way.
	            String v = "%&";
	            ListViewItem[] workItem;
	            workItem = new ListViewItem[i];

                for (j = 0; j < i; j++)
                {
                    workItem[j] = new ListViewItem();
                    workItem[j].Text = v;
       	            tempN = new int();
		            tempN = n;
		            if (0 < tempN)
		            {
		                do
		                {
			                workItem[j].SubItems.Add(v); 
			                tempN--;
		                }
                        while (tempN > 0);
	                }
                }

                DateTime testDateTime;
                int countFailed = 0;
                int countFailed2 = 0;
	            // For each source row k, j walks the work array. The row goes in front of the
	            // first filled entry it sorts before, or into the first free slot if there is
	            // none. Because the array fills from the front, the free slots are always at the
	            // end.
	            for (k = 0; k < i; k++)
	            {
	                for (j = 0; j < i; j++)
	                {
                        //get compare values
                        if (ascending == keepGoing)
                        {
                            // In ascending order s is the source row and t the work entry, so a
                            // negative comparison puts the row before the entry. Descending swaps
                            // them, so the row goes before any entry it is greater than.
                            s = listView.Items[k].SubItems[indexColumn].Text;
                            t = workItem[j].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            t = listView.Items[k].SubItems[indexColumn].Text;
                            s = workItem[j].SubItems[indexColumn].Text;
                        }
                        
                        //get work values
                        v = workItem[j].SubItems[indexColumn].Text;

                        //try double convert to see if the column only contains nummeric values
                        if (useDouble == keepGoing)
                        {
                            try
                            {
                                // The decimal separator in s and t is rewritten to match strDecimal
                                // before parsing, so the values actually compared keep this
                                // change.
                                if (strDecimal == ".")
                                {
                                    s = s.Replace(",", ".");
                                    t = t.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    s = s.Replace(".", ",");
                                    t = t.Replace(".", ",");
                                }
                                if (j == 0)
                                    Convert.ToDouble(ascending ? s : t);
                            }
                            catch
                            {
                                //to avoid performancey issues, stop double convert after a few failed convertions in a row
                                countFailed++;
                                // countFailed is never reset after a success, so the third source
                                // row that fails to parse, in any position, turns numeric
                                // comparison off for the rest of the sort. With up to two
                                // failures, CompareStrings still tries numbers first and falls
                                // back pair by pair.
                                if (countFailed <= 2)
                                {
                                    useDouble = useDouble;
                                }
                                else
                                {
                                    useDouble = false;
                                }
                            }
                        }

                        //try date convert to see if the column only contains dates
                        if (useDate == keepGoing && j == 0)
                        {
                            try
                            {
                                // The same check for dates, on the source row's value and with its
                                // own counter. useDate only lets CompareStrings try dates after a
                                // numeric attempt has failed for that pair.
                                testDateTime = Convert.ToDateTime(ascending ? s : t);
                            }
                            catch
                            {
                                //to avoid performancey issues, stop date convert after a few failed convertions in a row
                                countFailed2++;
                                if (countFailed2 <= 2)
                                {
                                    useDate = useDate;
                                }
                                else
                                {
                                    useDate = false;
                                }
                            }
                        }

                        //make the sorting 
                        if (CompareStrings(s, t, useDouble, useDate) < 0 && v != "%&")
                        {
                            // To insert before entry j, entries j to i - 2 move one place right
                            // and overwrite the last slot, which is still free because only k of
                            // the i slots are filled.
                            iMinusOne = (short)(i - 1);
		                    if (iMinusOne > j)
		                    {
		                        do
		                        {		       
		                            CloneListViewItem(workItem[iMinusOne], workItem[iMinusOne - 1]);		            
		                            iMinusOne--;
		                        }
		   	                    while (iMinusOne > j);
		                    }	
		                    CloneListViewItem(workItem[j], listView.Items[k]);
		                    // Setting j past i makes the j++ below end the inner loop, so each
		                    // source row is placed exactly once.
		                    j = (short)(i + 1);
                        }
                        else if (v == "%&")
                        {
				            CloneListViewItem(workItem[j], listView.Items[k]);
				            j = (short)(i + 1);
			            }	
                        j++;
	                }
	            }	
            	
	            // Refill the list view with the sorted items
                listView.Items.Clear();
	            tempN = new int();
	            tempN = 0;
	            if (0 < i)
	            {
		            do
		            {
			            // The work items replace the original items, so only text survives the
			            // sort; the Tag, images, colours and check state of the old items are not
			            // copied.
			            listView.Items.Add(workItem[tempN]);
			            tempN++;
		            }
                    while (tempN < i);
	            }
	            this.Cursor = Cursors.Default;
	        }
        }

        /// <summary>
        /// Copies item2's Text and subitem texts into item1 for indices 0 to item1.SubItems.Count -
        /// 2, leaving item1's last subitem unchanged. Example: a work item with n + 1 subitems
        /// receives subitems 0 to n - 1 from a row of n. If item2 has fewer subitems, the index
        /// exception is swallowed and the copy stops where it failed.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int j = 0; j < item1.SubItems.Count - 1; j++)
                {
                    item1.SubItems[j].Text = item2.SubItems[j].Text;
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Compares string1 with string2 and returns a negative, zero or positive result. It
        /// compares as doubles when tryDouble is set and both parse, then as dates when tryDate is
        /// set and both parse, and otherwise with culture-aware String.Compare. Example: "10"
        /// against "9" gives 1 as numbers, but as text "10" sorts first. A pair where only one side
        /// parses falls through to the next method.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            //use double compare?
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
                    if (string1Double > string2Double)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch
                {
                }
            }

            //use DateTime compare?
            if (tryDate == true)
            {
                try
                {
                    DateTime string1DateTime = Convert.ToDateTime(string1);
                    DateTime string2DateTime = Convert.ToDateTime(string2);
                    if (string1DateTime < string2DateTime)
                    {
                        return -1;
                    }
                    if (string1DateTime > string2DateTime)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch
                {
                }
            }         
        
            //use string compare   
            return (short)String.Compare(string1, string2);
        }

        /// <summary>
        /// Two-argument form that never tries dates; SortComboBox uses it, so combo box items
        /// compare only as numbers or text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
        /// split on ";" or "|" with each pattern trimmed. A pattern without % must match exactly,
        /// case-sensitive. With %, "%" alone matches anything, "x%" matches a prefix, "%x" a suffix
        /// and "%x%" a substring. Example: the patterns "ab%; %xyz|q" match "abc" through the
        /// prefix "ab". A blank strCheck or blank strSubStrings gives false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == false && string.IsNullOrEmpty(strCheck.Trim()) == false)
            {
                strCheck = strCheck.Trim();
                string[] strings;
                int semicolonCount = 1;
                // The loop stops before the last character, so a trailing separator adds no
                // pattern: "a;" yields one pattern.
                for (int i = 0; i < strSubStrings.Length - 1; ++i)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        semicolonCount++;
                    }
                }
                strings = new string[semicolonCount];
                for (int i = 0; i < strings.Length; ++i)
                {
                    strings[i] = "";
                }
                short currentPlacing = 0;
                short currentCar = 0;
                // The appended ";;" ends the last pattern so the loop below can cut it at a
                // separator like the others. The loop breaks as soon as the array is full.
                strSubStrings = strSubStrings + ";;";
                for (int i = 0; i < strSubStrings.Length - 1; ++i)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        strings[currentPlacing] = strSubStrings.Substring(currentCar, i - currentCar).Trim();
                        currentCar = (short)(i + 1);
                        currentPlacing = (short)(currentPlacing + 1);
                        if (currentPlacing == strings.Length)
                        {
                            break;
                        }
                    }
                }
                for (int i = 0; i < strings.Length; ++i)
                {
                    if (strings[i] == "%")
                    {
                        return true;
                    }

                    // Patterns that are empty or contain only percent signs, other than the single
                    // "%" above, are skipped. So are patterns whose literal part is longer than
                    // strCheck.
                    if (strings[i].Replace("%", "").Length > 0 && strings[i].Replace("%", "").Length <= strCheck.Length)
                    {

                        if (strings[i].Contains("%") == false)
                        {
                            if (strings[i] == strCheck)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // A % with characters on both sides, as in "a%b", fits none of the
                            // three forms below, so such a pattern never matches.
                            if (strings[i].Substring(strings[i].Length - 1, 1) == "%" && strings[i].Substring(0, 1) == "%")  // %vas%
                            {
                                strings[i] = strings[i].Substring(1, strings[i].Length - 2);
                                if (strCheck.Contains(strings[i]) || strCheck == strings[i])
                                {
                                    return true;
                                }
                            }
                            else if (strings[i].Substring(strings[i].Length - 1, 1) == "%") // vas%
                            {
                                strings[i] = strings[i].Substring(0, strings[i].Length - 1);
                                if (strings[i].Length <= strCheck.Length)
                                {
                                    string substring = strings[i];
                                    if (strCheck.Substring(0, substring.Length) == substring)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (strings[i].Substring(0, 1) == "%") // %vas
                            {
                                strings[i] = strings[i].Substring(1, strings[i].Length - 1);
                                if (strings[i].Length <= strCheck.Length)
                                {
                                    string substring = strings[i];
                                    if (strCheck.Substring(strCheck.Length - strings[i].Length, substring.Length) == substring)
                                    {
                                        return true;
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
        /// Builds a reference number from the three given numbers and ends it with a length digit
        /// and a Luhn check digit; returns "0" when ocrUse is off. The parts should be digits,
        /// because a non-digit makes GetLuhn return "E" as the last character.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }
            string ocr = "";

            // Parts are joined by their order setting, 1, then 2, then 3. A part with any other
            // order value is left out, and parts that share a value follow customer, bill,
            // organisation order.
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
            
            // A short result is padded first from the start of fillOcrNumber, as far as it
            // reaches, then with zeros from the literal below, which supplies at most 40 of them.
            if (ocr.Length < minimumOcrNumber)
            {
                short fillLength = (short)(minimumOcrNumber - ocr.Length);
                if (fillLength > fillOcrNumber.Length)
                {
                    fillLength = (short)fillOcrNumber.Length;
                }
                ocr = ocr + fillOcrNumber.Substring(0, fillLength);
            }
            if (ocr.Length < minimumOcrNumber)
            {
                string zeros = "0000000000000000000000000000000000000000";
                ocr = ocr + zeros.Substring(0, minimumOcrNumber - ocr.Length);
            }

            // A longer result is cut to maximumOcrNumber. The two characters replaced next fall
            // within this length, so the final result keeps the length it has after this step.
            short max = maximumOcrNumber;
            if (ocr.Length > max)
            {
                ocr = ocr.Substring(0, max);
            }

            // Only one character of the length is kept; for a two-digit length such as 12 it is
            // the ones digit "2".
            string strLength = Convert.ToString(ocr.Length);
            if (strLength.Length > 1)
            {
                strLength = strLength.Substring(1, 1);
            }
            // The last two characters give way to the length digit and the check digit. Example:
            // customer "123" with order 1, bill "4567" with order 2, organisation unused, minimum
            // 8, maximum at least 8 and an empty fillOcrNumber. "1234567" is padded to "12345670",
            // becomes "1234568", and GetLuhn adds 2, giving "12345682". The result needs at least
            // two characters at this point.
            ocr = ocr.Substring(0, ocr.Length - 2);
            ocr = ocr + strLength;
            return ocr + GetLuhn(ocr);
        }

        /// <summary>
        /// Strips ' and * from any path. With fileName true it also strips : \ / ? " &lt; &gt; |,
        /// which removes directory separators too, so pass true only for a bare file name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == true)
            {
                path = path.Replace(":",""); 
                path = path.Replace("\\",""); 
                path = path.Replace("/",""); 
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
        /// Returns true at once for an existing directory. Otherwise, with createPath set, it asks
        /// whether to create the directory and returns true only when creation succeeds; without
        /// createPath it reports the path as invalid and returns false. The message language
        /// follows selectedLanguage: "en", "no", "de" and "fi" each have a text, and any other
        /// value gets the final else branch's text.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            string strMsgText;
            string strMsgTitle;

            //is the directory valid?
            if (Directory.Exists(path) == true)
            {
                return true;
            }

            //create the directory?
            if (createPath == true)
            {
                //ask the user if the directory should be created
                if (selectedLanguage == "en")
                {
                    strMsgText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strMsgText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strMsgText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMsgText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strMsgText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                strMsgTitle = GetMessageTitle(strMsgText);
                // The question is shown with this form as owner. A No answer returns false without
                // creating anything.
                if (MessageBox.Show(this, strMsgText, strMsgTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }

                //create the directory
                try
                {
                    // CreateDirectory also creates any missing parent directories; any exception
                    // here is reported and turns into false.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch
                {
                    if (selectedLanguage == "en")
                    {
                        strMsgText = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMsgText = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMsgText = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMsgText = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strMsgText = "Kunde inte skapa katalogen.";
                    }
                    strMsgTitle = GetMessageTitle(strMsgText);
                    MessageBox.Show(strMsgText, strMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);                   
                    return false;
                }

            }
            else
            {
                //the path is not valid
                if (selectedLanguage == "en")
                {
                    strMsgText = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strMsgText = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strMsgText = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMsgText = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strMsgText = "Sökvägen är ogiltig.";
                }
                strMsgTitle = GetMessageTitle(strMsgText);
                MessageBox.Show(strMsgText, strMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Information); 
                return false;
            }
        }

        /// <summary>
        /// Works like ValidPath with creation, but silently: true when the directory exists or
        /// could be created, false on any exception, with no prompt or message.
        /// </summary>
        private bool CreatePath(string path)
        {
            //is the directory valid?
            if (Directory.Exists(path) == true)
            {
                return true;
            }

            //try to create the directory
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sorts comboBox items by their ToString text with the same insertion scheme as
        /// SortListView, comparing as numbers or text through the two-argument CompareStrings.
        /// Items are replaced by their strings, so non-string items come back as strings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i = comboBox.Items.Count;           
            if (i >= 1)
            {
                String s, t, v;
	            short j, k, iMinusOne;
	            int m;
	            bool keepGoing;
	            keepGoing = true;
	            bool useDouble = keepGoing;
	            bool useDate = keepGoing;
	            v = "%&";

                //fill work array with placeholders
	            String[] workString;
                // Each slot starts as the "%&" marker, which marks it free; an item whose text is
                // "%&" is treated as a free slot too.
                workString = new String[i];
                for (m = 0; m < i; m++)
                {
		            workString[m] = v;
                }

                int countFailed = 0;
                int countFailed2 = 0;
	            for (k = 0; k < i; k++)
                {
	                for (j = 0; j < i; j++)
	                {
	                    if (ascending == keepGoing)
	                    {
		                    s = comboBox.Items[k].ToString();
		                    t = workString[j];
	                    }
	                    else
	                    {
		                    t = comboBox.Items[k].ToString();
		                    s = workString[j];
	                    }
	                    v = workString[j];
	                    

                        //try double convert to see if the column only contains nummeric values
                        if (useDouble == keepGoing)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    s = s.Replace(",", ".");
                                    t = t.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    s = s.Replace(".", ",");
                                    t = t.Replace(".", ",");
                                }
                                if (j == 0)
                                    Convert.ToDouble(ascending ? s : t);
                            }
                            catch
                            {
                                //to avoid performancey issues, stop double convert after a few failed convertions in a row
                                countFailed++;
                                if (countFailed <= 2)
                                {
                                    useDouble = useDouble;
                                }
                                else
                                {
                                    useDouble = false;
                                }
                            }
                        }

                        //try date convert to see if the column only contains dates
                        if (useDate == keepGoing)
                        {
                            try
                            {
                                // Unlike the list view version, this date check runs for every j
                                // and on s, which in descending order is the work entry rather
                                // than the source item.
                                DateTime testDateTime = Convert.ToDateTime(s);
                            }
                            catch
                            {
                                //to avoid performancey issues, stop date convert after a few failed convertions in a row
                                countFailed2++;
                                if (countFailed2 <= 2)
                                {
                                    useDate = useDate;
                                }
                                else
                                {
                                    useDate = false;
                                }
                            }
                        }

                        //make the sorting 
		                if (CompareStrings(s, t, useDouble) < 0 && v != "%&")
		                {	
			                // Entries j to i - 2 move one place right into the free tail, which
			                // opens slot j for the item.
			                iMinusOne = (short)(i-1);
			                if (iMinusOne > j)
		                    {
				                do
				                {			
					               workString[iMinusOne] = workString[iMinusOne - 1];				
					                iMinusOne--;
	                            }
		                        while (iMinusOne > j);
		                    }	
		                    workString[j] = comboBox.Items[k].ToString();
		                    j = (short)(i+1);
	                    }
                        else if (v == "%&")
		                {
			                workString[j] = comboBox.Items[k].ToString();
			                j = (short)(i+1);
		                }	
		                // After a placement j was set to i + 1, so this increment ends the inner
		                // loop.
		                j++;
	                }
	            }             	
                comboBox.Items.Clear();
	            int l = 0;
	            if (0 < i)
	            {
		            do
		            {
			            comboBox.Items.Add(workString[l]);
			            l++;
		            }
                    while(l < i);
	            }
	        }
        }

        /// <summary>
        /// Returns the number of divider occurrences plus one. Example: "a, b,,c" with "," gives 4,
        /// since adjacent dividers each count. A phrase that is empty after trimming still gives 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int count = 0;
            int j = 0;
            if (0 < i)
            {
				do
				{
					// Each character is compared on its own to divider, so a divider longer than
					// one character never matches and the result is 1.
					if (phrase.Substring(j, 1) == divider)
			        {
						count++;
			        }
					j++;
                }
	            while(j < i);
            }
            return (count + 1);
        }

        /// <summary>
        /// Counts space-separated words as the number of spaces plus one after trimming. An empty
        /// phrase gives 0, and "a  b" with two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }

            int i = phrase.Length;
            int count = 0;
            int j = 0;
            if (0 < i)
            {
				do
				{
					if (phrase.Substring(j, 1) == " ")
			        {
						count++;
			        }
					j++;
                }
	            while(j < i);
            }
            return (count + 1);
        }

        /// <summary>
        /// Splits phrase at each occurrence of the one-character divider into CountWords(phrase,
        /// divider) trimmed entries and keeps empty entries. Example: "x, y,,z" with "," gives "x",
        /// "y", "", "z". A trailing divider adds a final "", and an empty phrase gives one ""
        /// entry.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int j, l, q, n, m;
            string[] lWordArray;
            short i = (short)CountWords(phrase,divider);
            if (i == 0)
            {
                lWordArray = new string[1];
                lWordArray[0] = "";
                return lWordArray;
            }
            lWordArray = new string[(short)i];
            n = 0;
            if (0 < lWordArray.Length) 
            {
				do 
				{
					lWordArray[n] = "";
					n++;
				}
	            while(n < lWordArray.Length);
            }

            l = -1;
            m = 0;
            j = 0;
            q = 0;
            if (0 < phrase.Length) 
            {
				do 
				{
					l++;
					if (phrase.Substring(q, 1).Contains(divider)) 
					{
						if (l >= 0) 
						{
							// l counts the characters since the segment start m, so the segment
							// runs from m up to the divider at q.
							lWordArray[j] = phrase.Substring(m, l);
							lWordArray[j] = lWordArray[j].Trim();
							j++;
						}
						if (j == CountWords(phrase,divider)) 
						{
							return lWordArray;
						}
						m = q+1;
						l = -1;
					} 
					q++;
                }
                while (q < phrase.Length);
            }
            if (phrase.Length > 0)
            {
                // After the loop, l is the offset of the phrase's last character from m, so l + 1
                // characters form the last segment.
                lWordArray[j] = phrase.Substring(m, l+1).Trim();
            }
            return lWordArray;
        }

        /// <summary>
        /// Splits phrase on spaces into untrimmed words and collapses runs of spaces: "a  b" gives
        /// "a" and "b". The array is sized by CountWords(phrase) and shrunk to the words found; an
        /// empty phrase gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                string[] arr = new string[0];
                return arr;
            }

            int j, l, q;
            string[] lWordArray = new string[CountWords(phrase)];           
            j = 0;               
            int m = 0;
            l = 0;
            // Scanning starts at the second character because a trimmed phrase cannot begin with a
            // space. j equals q - m, the length of the current word up to position q - 1.
            q = 1;
            if (1 < phrase.Length) 
            {
				do 
				{
					j++;
					if (phrase.Substring(q, 1).Contains(" ")) 
					{
						// j is 0 when a space directly follows another space, so runs of spaces
						// add no empty word.
						if (j != 0) 
						{
							lWordArray[l] = phrase.Substring(m, j);
							l++;
						}
						if (l == CountWords(phrase)) 
						{
							return lWordArray;
						}
						m = q+1;
						j = -1;
					} 
					q++;
                }
                while (q < phrase.Length);
            }
            lWordArray[l] = phrase.Substring(m, j+1);
            // l + 1 words were found; Resize drops the unused slots that runs of spaces left in
            // the array.
            Array.Resize(ref lWordArray, l + 1);
            return lWordArray;
        }

        /// <summary>
        /// Maps the codes 0, 1 and 2 to UserAccess.None, Limited and Full; any other value shows an
        /// error box and falls back to None.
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
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Returns the number of ";" characters plus one after trimming, so an empty phrase gives
        /// 1; GetServerStringArray sizes its array with this count.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int count = 0;
            int k = 0;
            if (0 < i)
            {
				do
				{
					if (phrase.Substring(k, 1) == ";")
			        {
						count++;
			        }
					k++;
                }
	            while (k < i);
            }
            return (count + 1);
        }

        /// <summary>
        /// Splits a ";"-separated list into entries. Each entry is trimmed.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                string[] arr = new string[0];
                return arr;
            }
            int j, l, q;
            string[] lWordArray = new string[CountServerStrings(phrase)];
            j = 0;
            int m = 0;
            l = 0;
            q = 1;
            if (1 < phrase.Length)
            {
				do 
				{
					j++;
					if (phrase.Substring(q, 1).Contains(";")) 
					{
						// Unlike in GetWords(phrase), j is 0 for a ";" that follows another ";"
						// and still passes this test, so empty entries are kept: "a;;b" gives "a",
						// "", "b".
						if (j >= 0) 
						{
							lWordArray[l] = phrase.Substring(m, j);
							lWordArray[l] = lWordArray[l].Trim();
							l++;
						}
						if (l == CountServerStrings(phrase)) 
						{
							return lWordArray;
						}
						m = q+1;
						j = -1;
					} 
					q++;
                }
                while (q < phrase.Length);
            }
            // The last entry takes whatever follows the final ";", which is "" when the phrase
            // ends in one: "a;" gives "a" and "".
            lWordArray[l] = phrase.Substring(m, j+1).Trim();
            return lWordArray;
        }
    }
}
