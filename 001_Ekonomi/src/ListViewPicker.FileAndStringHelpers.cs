/*
 * Form helpers that probe and write small binary files, reshape file names and paths, compute and
 * verify Luhn check digits, build OCR reference numbers, sort ListView and ComboBox contents,
 * match text against wildcard patterns and split delimited strings. Both sort methods use the same
 * slot-filling insertion scheme and rank values through CompareStrings, which tries numbers, then
 * dates, then text. Before numbers are compared, the other decimal separator is swapped for the
 * one in the form's strDecimal field. CreateOCR joins the customer, bill and organisation numbers
 * using the form's OCR order, length and fill fields, and ends the result with a digit from
 * GetLuhn that CheckLuhn accepts. The word and server-string splitters size their arrays from the
 * matching count methods, and ValidPath picks its message texts from the form's selectedLanguage
 * field.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace Ekonomi
{
    public partial class ListViewPicker : System.Windows.Forms.Form
    {
        /// <summary>
        /// LoadUsersTest.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>True if success, otherwise false.</returns>
        private bool LoadUsersTest(string fileName)
        {
            // Opens the file read-only and reads one length-prefixed string with BinaryReader, the
            // layout that BinaryWriter.Write(string) produces; the result is true only when that
            // first string is exactly "Users".
            System.IO.FileStream fileStream = null;

            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);

                // A missing or locked file, or one too short to hold a string, throws instead of
                // reaching this test, and the catch below turns that into false.
                if (binaryReader.ReadString() != "Users")
                {
                    fileStream.Close();

                    return false;
                }

                fileStream.Close();
            }
            catch (Exception ex)
            {
                // If the FileStream constructor itself threw, fileStream is still null and Close
                // throws; the empty catch keeps that second exception inside, so the method still
                // returns false.
                try
                {
                    fileStream.Close();
                }
                catch
                {
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// LoadSettingsTest.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>True if success, otherwise false.</returns>
        private bool LoadSettingsTest(string fileName)
        {
            // Same probe as LoadUsersTest, but only the first eight characters of the first string
            // are tested, so "Settings" followed by any further text also passes.
            System.IO.FileStream fileStream = null;

            try
            {
                string readString;

                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                readString = (new System.IO.BinaryReader(fileStream)).ReadString();

                // A first string shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch turns into false.
                if (readString.Substring(0, 8) != "Settings")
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
                catch
                {
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// LoadFileSettings.
        /// </summary>
        /// <returns>True if success, otherwise false.</returns>
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// SaveFileSettings.
        /// </summary>
        /// <returns>True if success, otherwise false.</returns>
        private bool SaveFileSettings()
        {
            // FileMode.Create makes a new file or empties an existing one; mainDirectory is joined
            // by plain concatenation, so it must end with a directory separator for the file to
            // land inside that folder.
            System.IO.FileStream fileStream = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);

            try
            {
                // The flag is written as its text form ("True" or "False") and
                // fileNameFileSettings follows it, so anything reading this file has to take the
                // values back in this order.
                binaryWriter.Write(useAdvancedFileSettings.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// SetFileNameExtension.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="extension">Extension.</param>
        /// <param name="removeOtherExtensions">True if remove other extensions, otherwise false.</param>
        /// <returns>The file name with extensions is set. Besides an empty string, if fileName is empty.</returns>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // A null or empty name gives "" and a null or empty extension leaves the name
            // unchanged, so both checks come before any string is touched.
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // Dots are stripped from the extension so that exactly one separating dot is added:
            // ".pdf" and "pdf" both give "name.pdf".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Get the file name without the extension.
                int i;

                // After the name is cut at a dot, the loop condition fails on the next pass, so
                // the cut happens at the first dot and not the last: "report.old.txt" with "pdf"
                // gives "report.pdf". A dot earlier in the string, such as in a folder name of a
                // full path, cuts there too.
                for (i = 0; i < fileName.Length; i++)
                {
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                    }
                }
            }

            // With removeOtherExtensions false the extension is only appended, so "report.txt"
            // with "pdf" gives "report.txt.pdf".
            return fileName + "." + extension;
        }

        /// <summary>
        /// CheckLuhn.
        /// </summary>
        /// <param name="strValue">String value.</param>
        /// <returns>True if strValue is checked, otherwise false.</returns>
        private bool CheckLuhn(string strValue)
        {
            // Hyphens and spaces count only as separators and are removed before any digit is
            // read.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int length = strValue.Length;
            int pos;
            short Luhn = 0, y = 0;
            short weight = 1;

            // Walks from the rightmost digit with weights 1, 2, 1, 2 and so on; a weighted value
            // above 9 has 9 subtracted, which equals the sum of its two digits. Example "18":
            // 8×1=8 and 1×2=2, for a total of 10.
            for (pos = length; pos > 0; pos--)
            {
                try
                {
                    // A character that is not a digit makes Convert.ToInt16 throw, and the whole
                    // value is rejected.
                    y = (short)(Convert.ToInt16(strValue.Substring(pos - 1, 1)) * weight);
                }
                catch
                {
                    return false;
                }

                if (y > 9)
                    Luhn = (short)(Luhn + y - 9);
                else
                    Luhn = (short)(y + Luhn);

                weight++;
                if (weight == 3)
                    weight = 1;
            }
            // The value is valid when the total ends in 0, that is, when it is a multiple of ten.
            // An empty or separator-only string leaves the total at 0 and therefore counts as
            // valid.
            if (Convert.ToString(Luhn).EndsWith("0") == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// GetLuhn.
        /// </summary>
        /// <param name="strValue">String value.</param>
        /// <returns>Get a Luhn number as string.</returns>
        private string GetLuhn(string strValue)
        {
            // Computes the digit to append after strValue so that CheckLuhn accepts the longer
            // string; the digits are read in the same right-to-left order as there.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int length = strValue.Length;
            string checkDigit;
            short Luhn = 0, y = 0, i;
            // Weighting starts at 2 because the appended check digit will hold the weight-1
            // position at the right end, which shifts every existing digit by one place.
            short weight = 2;
            int pos;

            for (pos = length; pos > 0; pos--)
            {
                try
                {
                    y = (short)(Convert.ToInt16(strValue.Substring(pos - 1, 1)) * weight);
                }
                catch
                {
                    // "E" is returned instead of a digit when any character is not a digit, so a
                    // caller that appends the result, such as CreateOCR, ends up with that letter.
                    return "E";
                }

                if (y > 9)
                    Luhn = (short)(Luhn + y - 9);
                else
                    Luhn = (short)(y + Luhn);

                weight++;
                if (weight == 3)
                    weight = 1;
            }

            // Takes the last decimal digit of the total from its text form; for the non-negative
            // totals built here this equals Luhn % 10.
            y = Convert.ToInt16((Convert.ToString(Luhn)).Substring(Convert.ToString(Luhn).Length - 1, 1));

            if (y == 0)
                checkDigit = "0";
            else
            {
                // The check digit is ten minus that last digit. Example "1": 1×2=2, the last digit
                // is 2 and the check digit is 8, and CheckLuhn("18") then holds.
                i = (short)(10 - Convert.ToInt16(Convert.ToString(Convert.ToString(Luhn)).Substring(Convert.ToString(Luhn).Length - 1, 1)));

                // If Luhn is 100, then the check digit will be ten.
                if (i == 10)
                {
                    i = 0;
                }

                checkDigit = Convert.ToString(i);
            }
            return checkDigit;
        }

        /// <summary>
        /// SortListView.
        /// </summary>
        /// <param name="listView">ListView.</param>
        /// <param name="indexColumn">Index of column.</param>
        /// <param name="ascending">True if ascending, otherwise false.</param>
        private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, bool ascending)
        {
            // Stable insertion sort on the text of column indexColumn. Each row is placed into an
            // array of placeholder rows, and the control is then refilled from that array, so the
            // work grows with the square of the row count.
            int i = listView.Items.Count;

            if (i >= 1)
            {
                int i1, i2, i3, i4;
                int i5;
                string string1, string2;
                // "%&" marks a slot that has not been filled yet; a slot is recognised as empty
                // only by this exact text.
                string stringCompare = "%&";
                // The SubItems count includes the item's own text at index 0, and every row is
                // read at indexColumn, so indexColumn must be below each row's count.
                short j = (short)listView.Items[0].SubItems.Count;
                bool isDouble = true, isDate = true;
                ListViewItem[] mixedList;

                // Control sorting is switched off so that the rows added back at the end keep the
                // order computed here.
                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;

                // Set the list.
                mixedList = new ListViewItem[i];
                for (i3 = 0; i3 < i; i3++)
                {
                    // A new ListViewItem already holds one subitem (its Text), so each slot ends
                    // up with j+1 subitems, one more than the first source row; CloneListViewItem
                    // depends on that extra one.
                    mixedList[i3] = new ListViewItem();
                    mixedList[i3].Text = stringCompare;

                    for (i5 = j; i5 > 0; i5--)
                    {
                        mixedList[i3].SubItems.Add(stringCompare);
                    }
                }

                int icCount = 0, idCount = 0;

                // line 1
                for (i1 = 0; i1 < i; i1++)
                {
                    // line 2
                    for (i2 = 0; i2 < i; i2++)
                    {
                        // Ascending order compares the new row against the slot. Descending order
                        // swaps the operands, so the row goes before any slot holding a smaller
                        // value and larger values come first.
                        if (ascending == true)
                        {
                            string1 = listView.Items[i1].SubItems[indexColumn].Text;
                            string2 = mixedList[i2].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            string2 = listView.Items[i1].SubItems[indexColumn].Text;
                            string1 = mixedList[i2].SubItems[indexColumn].Text;
                        }

                        // The slot's own text is kept here before any separator swap; it only
                        // decides whether the slot is still empty.
                        stringCompare = mixedList[i2].SubItems[indexColumn].Text;

                        if (isDouble == true)
                        {
                            try
                            {
                                // The other decimal separator is swapped to the one in strDecimal
                                // before parsing, so both "1.5" and "1,5" are read as numbers. The
                                // converted string1 and string2 are compared below.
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

                                // The number probe runs once per source row (when i2 is 0), and
                                // both branches of the conditional pick that row's text. The
                                // separator swap changes only the strings being compared, not the
                                // text later copied into the result.
                                if (i2 == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch
                            {
                                // Failures are counted across rows, so the third row whose text
                                // does not parse switches numeric comparison off for the rest of
                                // the sort, while rows already placed keep their positions.
                                // Example: column values "10", "abc", "x", "y" switch it off at
                                // "y".
                                icCount++;

                                if (icCount > 2)
                                    isDouble = false;
                            }
                        }

                        // Same three-failure probe for dates, also run once per source row, so
                        // date comparison can be switched off independently of numbers.
                        if (isDate == true && i2 == 0)
                        {
                            try
                            {
                                DateTime test = Convert.ToDateTime(ascending ? string1 : string2);
                            }
                            catch
                            {
                                idCount++;

                                if (idCount > 2)
                                    isDate = false;
                            }
                        }

                        // The single & evaluates both sides, so CompareStrings runs even against
                        // an empty slot. When the row sorts before an occupied slot, the texts
                        // from i2 onward are copied one place down, starting from the end so that
                        // nothing is overwritten before it moves. The last slot is still empty at
                        // that point, since fewer rows than slots have been placed. Equal values
                        // move on to the next slot, so equal rows keep their input order.
                        if (CompareStrings(string1, string2, isDouble, isDate) < 0 & stringCompare != "%&")
                        {
                            for (i4 = i - 1; i4 > i2; i4--)
                            {
                                CloneListViewItem(mixedList[i4], mixedList[i4 - 1]);
                            }

                            CloneListViewItem(mixedList[i2], listView.Items[i1]);

                            // Setting i2 past the end stops the inner loop once the row has been
                            // placed.
                            i2 = i + 1;
                        }
                        else if (stringCompare == "%&")
                        {
                            // Reaching the first empty slot means the row sorts after every row
                            // placed so far.
                            CloneListViewItem(mixedList[i2], listView.Items[i1]);

                            i2 = i + 1;
                        }
                    }
                }

                // The rows added back are the new slot items, which carry only the copied texts;
                // other properties of the original items are not copied by this method.
                listView.Items.Clear();

                for (i1 = 0; i1 < i; i1++)
                {
                    listView.Items.Add(mixedList[i1]);
                }

                // The wait cursor set at the start is restored only here, after the control has
                // been refilled.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// CloneListViewItem.
        /// </summary>
        /// <param name="item1">Item 1.</param>
        /// <param name="item2">Item 2.</param>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // Copies the texts of item2 into item1 without replacing item1, so the slot objects in
            // SortListView stay the same instances while their content moves.
            try
            {
                item1.Text = item2.Text;
                // The loop stops one short of item1's count. Slots built in SortListView hold one
                // subitem more than a source row, so every source column is still copied and the
                // extra slot column keeps "%&". If item2 has fewer subitems, the exception ends
                // the copy and the rest of item1 keeps its old text.
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// CompareStrings.
        /// </summary>
        /// <param name="string1">String 1.</param>
        /// <param name="string2">String 2.</param>
        /// <param name="tryDouble">Try double.</param>
        /// <param name="tryDate">Try date.</param>
        /// <returns>Compare strings.</returns>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Returns a negative, zero or positive value. Both strings must parse for a stage to
            // apply, and the stages are numbers, then dates when tryDate is set, then
            // culture-aware text. Example "10" against "9" gives 1 as numbers, whereas as text
            // "10" would sort first.
            if (tryDouble == true)
            {
                try
                {
                    double double1, double2;

                    double1 = Convert.ToDouble(string1);
                    double2 = Convert.ToDouble(string2);

                    if (double1 < double2)
                    {
                        return -1;
                    }
                    if (double1 > double2)
                    {
                        return 1;
                    }

                    return 0;
                }
                catch
                {
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime date1, date2;

                    date1 = Convert.ToDateTime(string1);
                    date2 = Convert.ToDateTime(string2);

                    if (date1 < date2)
                    {
                        return -1;
                    }
                    if (date1 > date2)
                    {
                        return 1;
                    }

                    return 0;
                }
                catch
                {
                }
            }

            // The text result is narrowed to short; callers use only its sign.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// CompareStrings.
        /// </summary>
        /// <param name="string1">String 1.</param>
        /// <param name="string2">String 2.</param>
        /// <param name="tryDouble">True if double try will be done, otherwise false.</param>
        /// <returns>Compared string.</returns>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            // This overload always passes false for dates, so callers that use it, such as
            // SortComboBox, get numeric-then-text ordering only.
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// CheckStringForSubstrings.
        /// </summary>
        /// <param name="strCheck">String to check.</param>
        /// <param name="strSubStrings">Substrings.</param>
        /// <returns>True if strSubStrings, otherwise false.</returns>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // strSubStrings holds patterns separated by ';' or '|', and each pattern is trimmed. A
            // '%' at the start or end of a pattern is a wildcard. The method returns true at the
            // first pattern that matches the trimmed strCheck; a blank strCheck or blank pattern
            // list gives false.
            if (strSubStrings.Trim() != "" && strCheck.Trim() != "")
            {
                strCheck = strCheck.Trim();

                string[] arrSubstrings;
                int i, j, k;
                short l, q;
                string substring;
                int p;
                short o;

                // q counts the patterns: one more than the separators found among all characters
                // but the last, so a trailing separator adds no empty pattern ("abc;" gives one
                // pattern).
                q = 1;
                k = 0;
                for (j = 0; j < strSubStrings.Length - 1; j++)
                {
                    if (strSubStrings.Substring(k, 1) == ";" | strSubStrings.Substring(k, 1) == "|")
                        q++;

                    k++;
                }

                arrSubstrings = new string[q];
                for (p = 0; p < arrSubstrings.Length; p++)
                {
                    arrSubstrings[p] = "";
                }
                l = 0;
                o = 0;

                // Appending ";;" guarantees a separator after the last pattern so the split loop
                // stores it too; the break stops the loop once q pieces are filled.
                strSubStrings = strSubStrings + ";;";

                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" | strSubStrings.Substring(i, 1) == "|")
                    {
                        arrSubstrings[l] = (strSubStrings.Substring(o, i - o)).Trim();
                        o = (short)(i + 1);
                        l++;

                        if (l == arrSubstrings.Length)
                            break;
                    }
                }

                for (j = 0; j < arrSubstrings.Length; j++)
                {
                    // A pattern made of "%" alone matches any text.
                    if (arrSubstrings[j] == "%")
                        return (true);              // Match all

                    // A pattern is skipped when its text without '%' is empty or longer than
                    // strCheck, since it could not match. A pattern with '%' only in the middle,
                    // such as "a%b", fits none of the branches below and never matches.
                    if (arrSubstrings[j].Replace("%", "").Length > 0 && arrSubstrings[j].Replace("%", "").Length <= strCheck.Length)
                    {
                        // Without any '%' the pattern must equal strCheck exactly, including
                        // letter case.
                        if (!(arrSubstrings[j].Contains("%")) && arrSubstrings[j] == strCheck)
                        {
                            return (true);      // Exact match
                        }
                        else
                        {
                            // "%x%" matches when strCheck contains x anywhere.
                            if (arrSubstrings[j].Substring(arrSubstrings[j].Length - 1, 1) == "%" && arrSubstrings[j].Substring(0, 1) == "%")
                            {
                                arrSubstrings[j] = arrSubstrings[j].Substring(1, arrSubstrings[j].Length - 2);

                                if (strCheck.Contains(arrSubstrings[j]) | strCheck == arrSubstrings[j])
                                {
                                    return (true);
                                }
                            }
                            else if (arrSubstrings[j].Substring(arrSubstrings[j].Length - 1, 1) == "%")
                            {
                                // "x%" matches when strCheck starts with x.
                                arrSubstrings[j] = arrSubstrings[j].Substring(0, arrSubstrings[j].Length - 1);
                                if (arrSubstrings[j].Length <= strCheck.Length)
                                {
                                    substring = arrSubstrings[j];
                                    if (strCheck.Substring(0, substring.Length) == substring)
                                    {
                                        return (true);
                                    }
                                }
                            }
                            else if (arrSubstrings[j].Substring(0, 1) == "%")
                            {
                                // "%x" matches when strCheck ends with x. Example: strCheck
                                // "Invoice 17" with patterns "Bill%; %17" fails the prefix test
                                // and matches here.
                                arrSubstrings[j] = arrSubstrings[j].Substring(1, arrSubstrings[j].Length - 1);
                                if (arrSubstrings[j].Length <= strCheck.Length)
                                {
                                    substring = arrSubstrings[j];
                                    if (strCheck.Substring(strCheck.Length - arrSubstrings[j].Length, substring.Length) == substring)
                                    {
                                        return (true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return (false);
        }

        /// <summary>
        /// CreateOCR.
        /// </summary>
        /// <param name="customerNumber">Customer number.</param>
        /// <param name="billNumber">Bill number.</param>
        /// <param name="organisationNumber">Organisation number.</param>
        /// <returns>An OCR string, or "0" if OCR is not used.</returns>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // When OCR is disabled the placeholder "0" is returned and none of the order or length
            // fields are read.
            if (!ocrUse)
                return "0";

            // Each number is appended at the position given by its order field, from 1 to 3. A
            // number whose order is outside 1–3 is left out, and numbers sharing an order are
            // appended in customer, bill, organisation sequence.
            string strReturn = "";

            //
            // Setup the main OCR string.
            //

            // Set case 1
            if (ocrCustomerNumberOrder == 1) { strReturn = strReturn + customerNumber; }
            if (ocrBillNumberOrder == 1) { strReturn = strReturn + billNumber; }
            if (ocrOrganisationNumberOrder == 1) { strReturn = strReturn + organisationNumber; }

            // Set case 2
            if (ocrCustomerNumberOrder == 2) { strReturn = strReturn + customerNumber; }
            if (ocrBillNumberOrder == 2) { strReturn = strReturn + billNumber; }
            if (ocrOrganisationNumberOrder == 2) { strReturn = strReturn + organisationNumber; }

            // Set case 3
            if (ocrCustomerNumberOrder == 3) { strReturn = strReturn + customerNumber; }
            if (ocrBillNumberOrder == 3) { strReturn = strReturn + billNumber; }
            if (ocrOrganisationNumberOrder == 3) { strReturn = strReturn + organisationNumber; }

            if (strReturn.Length < minimumOcrNumber) //Add digits if the number is too short
            {
                // Padding is taken from the start of fillOcrNumber, and at most its whole length;
                // any shortfall that remains is filled with zeros below.
                short addNumber = (short)(minimumOcrNumber - strReturn.Length);

                if (addNumber > fillOcrNumber.Length)
                    addNumber = (short)fillOcrNumber.Length;

                strReturn = strReturn + fillOcrNumber.Substring(0, addNumber);
            }

            if (strReturn.Length < minimumOcrNumber) //If short add more zeros to the number
            {
                strReturn = strReturn + "0000000000000000000000000000000000000000".Substring(0, minimumOcrNumber - strReturn.Length);
            }

            // After padding, the string is cut to maximumOcrNumber, so its length is now fixed
            // before the length digit is computed.
            short nLength = maximumOcrNumber;
            if (strReturn.Length > nLength)                                           //Truncate the string to correct length
                strReturn = strReturn.Substring(0, nLength);

            //
            // Adjust the number of numbers.
            //
            string strLength;

            strLength = Convert.ToString(strReturn.Length);             // Number of numbers

            if (strLength.Length > 1)                                   // Keep only the second digit of the count
                strLength = strLength.Substring(1, 1);

            // Dropping two characters, then adding one length digit and one Luhn digit, keeps the
            // length unchanged, so the length digit describes the final number. The last two
            // characters assembled above never appear in the result.
            strReturn = strReturn.Substring(0, strReturn.Length - 2);   // Remove the last two digits

            strReturn = strReturn + strLength;                          // Add the number of numbers

            // Example: bill "1234" with order 1 and customer "55" with order 2 give "123455",
            // assuming no padding or cutting applies. The length 6 gives "1234" + "6" = "12346",
            // GetLuhn returns 3, and the result "123463" passes CheckLuhn.
            return strReturn + GetLuhn(strReturn);                      // Add the Luhn
        }

        /// <summary>
        /// RemoveInvalidPathChar.
        /// </summary>
        /// <param name="path">Path to remove invalid characters.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>Path with invalid characters removed.</returns>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Apostrophes and asterisks are removed in both modes. When fileName is true, path
            // separators and the other listed characters go too, so the result can no longer
            // contain folder parts.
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
        /// ValidPath.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="createPath">Create path.</param>
        /// <returns>True if success, otherwise false.</returns>
        private bool ValidPath(string path, bool createPath)
        {
            // An existing directory is accepted without any message.
            if (Directory.Exists(path)) 
            {
                return true;
            }

            string messageString;

            // With createPath set, the user is asked Yes/No in the language named by
            // selectedLanguage: "en", "no", "de" or "fi" each get their own text, and any other
            // value gets the default text. The title comes from GetMessageTitle; creating the
            // directory also creates any missing parent folders.
            if (createPath == true) 
            {
                if (this.selectedLanguage == "en") 
                { 
                    messageString = "The specified directory '" + path + " does not exist. Do you want to create this directory?"; 
                } 
                else if (this.selectedLanguage == "no") 
                { 
                    messageString = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?"; 
                } 
                else if (this.selectedLanguage == "de") 
                { 
                    messageString = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?"; 
                } 
                else if (this.selectedLanguage == "fi") 
                { 
                    messageString = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?"; 
                } 
                else 
                { 
                    messageString = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?"; 
                } 

                if (MessageBox.Show(this, messageString, GetMessageTitle(messageString), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch
                {
                    // A failed creation shows a message in the same language choice and returns
                    // false instead of throwing.
                    if (this.selectedLanguage == "en") 
                    { 
                        messageString = "Could not create directory."; 
                    } 
                    else if (this.selectedLanguage == "no") 
                    { 
                        messageString = "Kunne ikke opprette mappen."; 
                    } 
                    else if (this.selectedLanguage == "de") 
                    { 
                        messageString = "Kunne ikke oprette mappe."; 
                    } 
                    else if (this.selectedLanguage == "fi") 
                    { 
                        messageString = "Hakemistoa ei voitu luoda."; 
                    } 
                    else 
                    { 
                        messageString = "Kunde inte skapa katalogen."; 
                    } 

                    MessageBox.Show(messageString, GetMessageTitle(messageString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
                    return false;
                }
            }

            // Without createPath, a directory that does not exist is reported as an invalid path,
            // and the method returns false.
            if (this.selectedLanguage == "en") 
            { 
                messageString = "The path is invalid."; 
            } 
            else if (this.selectedLanguage == "no") 
            { 
                messageString = "Filbanen er ugyldig."; 
            } 
            else if (this.selectedLanguage == "de") 
            { 
                messageString = "Filstien er ugyldig."; 
            } 
            else if (this.selectedLanguage == "fi") 
            { 
                messageString = "Hakemistoa ei voitu luoda."; 
            } 
            else 
            { 
                messageString = "Sökvägen är ogiltig."; 
            } 

            MessageBox.Show(messageString, GetMessageTitle(messageString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
            return false;
        }

        /// <summary>
        /// CreatePath.
        /// </summary>
        /// <param name="path">Path.</param>
        /// <returns>True if path is created, otherwise false.</returns>
        private bool CreatePath(string path)
        {
            // Silent form of ValidPath: true if the directory exists or can be created, false on
            // any exception, and no message is shown.
            if (Directory.Exists(path))
            {
                return true;
            }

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
        /// SortComboBox.
        /// </summary>
        /// <param name="comboBox">Combo box.</param>
        /// <param name="ascending">Ascending.</param>
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
        {
            // Same slot-filling insertion sort as SortListView, run on each item's ToString text.
            // The combo box is then refilled with those strings, so item objects that are not
            // strings are replaced by their text.
            int count = comboBox.Items.Count;

            if (count >= 1)
            {
                int i1, i2, i3, i4;
                string string1, string2;
                string stringCompare = "%&";

                bool isDouble = true, isDate = true;
                string[] arrString;

                // Set the list
                arrString = new string[count];
                for (i3 = 0; i3 < count; i3++)
                {
                    // "%&" again marks an empty slot, so an item whose text is exactly "%&" would
                    // be taken for one.
                    arrString[i3] = stringCompare;
                }
                int icCount = 0, idCount = 0;
                for (i1 = 0; i1 < count; i1++)
                {
                    // line 2
                    for (i2 = 0; i2 < count; i2++)
                    {
                        if (ascending == true)
                        {
                            string1 = comboBox.Items[i1].ToString();
                            string2 = arrString[i2];
                        }
                        else
                        {
                            string2 = comboBox.Items[i1].ToString();
                            string1 = arrString[i2];
                        }

                        stringCompare = arrString[i2];

                        if (isDouble == true)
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

                                // The number probe runs once per item, on that item's text. Three
                                // failed items switch numeric comparison off, as in SortListView.
                                if (i2 == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch
                            {
                                icCount++;

                                if (icCount > 2)
                                    isDouble = false;
                            }
                        }

                        if (isDate == true)
                        {
                            try
                            {
                                DateTime test = Convert.ToDateTime(string1);
                            }
                            catch
                            {
                                idCount++;

                                if (idCount > 2)
                                    isDate = false;
                            }
                        }

                        // Works as in SortListView: an item that sorts before an occupied slot
                        // shifts the later strings down one place, and equal values keep their
                        // input order.
                        if (CompareStrings(string1, string2, isDouble) < 0 & stringCompare != "%&")
                        {
                            for (i4 = count - 1; i4 > i2; i4--)
                            {
                                arrString[i4] = arrString[i4 - 1];
                            }

                            arrString[i2] = comboBox.Items[i1].ToString();

                            i2 = (int)(count + 1);
                        }
                        else if (stringCompare == "%&")
                        {
                            arrString[i2] = comboBox.Items[i1].ToString();
                            i2 = count + 1;
                        }
                    }
                }

                comboBox.Items.Clear();

                for (i1 = 0; i1 < count; i1++)
                {
                    comboBox.Items.Add(arrString[i1]);
                }
            }
        }

        /// <summary>
        /// CountWords.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        /// <param name="divider">The divider.</param>
        /// <returns>The number of words.</returns>
        private int CountWords(string phrase, string divider)
        {
            // Counts single-character matches of divider in the trimmed phrase and adds one. A
            // divider longer than one character never matches and gives 1, and a blank phrase also
            // gives 1. Each divider in a run counts: "a,,b" with "," gives 3.
            phrase = phrase.Trim();

            int i, sum;
            int length = phrase.Length;

            sum = 0;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    sum++;
                }
            }

            return sum + 1;
        }

        /// <summary>
        /// CountWords.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        /// <returns>The number of words.</returns>
        private int CountWords(string phrase)
        {
            // A blank phrase gives 0; otherwise every space counts, so "a  b" gives 3, and
            // GetWords(string) corrects for this.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int i, sum;
            int length = phrase.Length;

            sum = 0;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    sum++;
                }
            }

            return sum + 1;
        }

        /// <summary>
        /// GetWords.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        /// <param name="divider">The divider.</param>
        /// <returns>A list of words.</returns>
        private string[] GetWords(string phrase, string divider)
        {
            // Returns the pieces between dividers, each trimmed, and keeps empty pieces. "a, b,c"
            // with "," gives "a", "b", "c"; "a," gives "a" and ""; a blank phrase gives one empty
            // string.
            phrase = phrase.Trim();

            string[] words;
            int i, j;
            int wordNumber;
            int sum, l;
            short length = (short)CountWords(phrase, divider);

            if (length == 0)
            {
                string[] words1 = new string[1];
                words1[0] = "";
                return words1;
            }

            words = new string[length];
            for (l = 0; l < words.Length; l++)
            {
                words[l] = "";
            }


            sum = -1;
            j = 0;
            wordNumber = 0;
            for (i = 0; i < phrase.Length; i++)
            {
                // sum equals the number of characters since the last divider (i - j), because it
                // restarts at -1 after each divider.
                sum++;

                if (phrase.Substring(i, 1).Contains(divider))
                {

                    if (sum >= 0)
                    {
                        // The text between the previous divider and this one.
                        words[wordNumber] = phrase.Substring(j, sum);
                        words[wordNumber] = words[wordNumber].Trim();
                        wordNumber++;

                    }
                    if (wordNumber == CountWords(phrase, divider))
                        return words;

                    j = i + 1;
                    sum = -1;
                }
            }

            if (phrase.Length > 0)
            {
                // The last word gets the Trim the other words get.
                words[wordNumber] = phrase.Substring(j, sum + 1).Trim();
            }

            return words;
        }

        /// <summary>
        /// GetWords.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        /// <returns>A word list.</returns>
        private string[] GetWords(string phrase)
        {
            // Splits on single spaces only (tabs are not separators). Runs of spaces produce no
            // empty words.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            int i, j, k;
            int l;
            // The array is sized from the space count plus one, which is too large when spaces
            // repeat; it is shrunk at the end.
            string[] words = new string[CountWords(phrase)];

            l = 0;
            j = 0;
            k = 0;
            // Scanning starts at index 1 because a trimmed phrase cannot begin with a space.
            for (i = 1; i < phrase.Length; i++)
            {
                l++;

                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // l is 0 when this space follows directly after another one, so no empty word
                    // is stored.
                    if (l != 0)
                    {
                        words[k] = phrase.Substring(j, l);
                        k++;
                    }

                    if (k == CountWords(phrase))
                        return words;

                    j = i + 1;
                    // l = -1 so that the increment at the top of the next pass makes it 0 at the
                    // first character after the space.
                    l = -1;
                }
            }

            // The last word runs to the end of the phrase. Example: "one  two" fills "one" and
            // "two" into a three-slot array, which is resized to two.
            words[k] = phrase.Substring(j, l + 1);
            Array.Resize(ref words, k + 1);

            return words;
        }

        /// <summary>
        /// ConvertToUserAccess.
        /// </summary>
        /// <param name="i">Value.</param>
        /// <returns>A converted user access level.</returns>
        private UserAccess ConvertToUserAccess(short i)
        {
            // Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error
            // box and falls back to None.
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
        /// CountServerStrings.
        /// </summary>
        /// <param name="phrase">The server phrase.</param>
        /// <returns>The number of server string with divider ";".</returns>
        private int CountServerStrings(string phrase)
        {
            // Semicolons plus one; a blank phrase gives 1, although GetServerStringArray returns
            // an empty array for it.
            phrase = phrase.Trim();

            int i, sum;
            int length = phrase.Length;

            sum = 0;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    sum++;
                }
            }

            return sum + 1;
        }

        /// <summary>
        /// GetServerStringArray.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        /// <returns>A server string array.</returns>
        private string[] GetServerStringArray(string phrase)
        {
            // Splits on ';' and trims each piece. Empty pieces are kept because l is never
            // negative after the increment, so the array size from CountServerStrings fits exactly
            // and no resize is needed. Example: "srv1; srv2;;srv3" gives "srv1", "srv2", "",
            // "srv3".
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int i, j, k;
            int l;
            string[] words = new string[CountServerStrings(phrase)];

            l = 0;
            j = 0;
            k = 0;
            for (i = 1; i < phrase.Length; i++)
            {
                l++;

                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (l >= 0)
                    {
                        words[k] = phrase.Substring(j, l);
                        words[k] = words[k].Trim();
                        k++;
                    }
                    if (k == CountServerStrings(phrase))
                        return words;

                    j = i + 1;
                    l = -1;
                }
            }

            // The piece after the last semicolon runs to the end; a trailing ';' leaves an empty
            // last entry.
            words[k] = phrase.Substring(j, l + 1).Trim();

            return words;
        }
    }
}
