/*
 * Helper methods for the ChangeBillDate form. They cover header checks on binary data files,
 * writing a settings file, cleaning file names and paths, Luhn check digits and OCR reference
 * building, insertion sorting of ListView rows and ComboBox entries, wildcard text matching, and
 * splitting text into words. Settings come from the form's fields rather than parameters:
 * strDecimal steers number parsing during sorts, the ocr fields and minimum/maximum lengths steer
 * CreateOCR, selectedLanguage picks message texts, and mainDirectory locates the settings file.
 * CreateOCR ends with GetLuhn, so a generated reference passes CheckLuhn when all its parts are
 * digits. Both sort routines fill a placeholder array by repeated insertion through
 * CompareStrings, then replace the control's items with it.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
    public partial class ChangeBillDate : Form
    {
        #region Metoder

        // LoadsUsers metoder
        private bool LoadUsersTest(string fileName)
        {
            // Reads the first length-prefixed string, in the format BinaryWriter.Write(string)
            // produces, and returns true only when it is exactly "Users"; the rest of the file is
            // never read. A missing or unreadable file, or one too short to hold that string,
            // lands in the catch and gives false.
            FileStream fs = null;
            try
            {
                // Laser filen
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);

                // Tester om det er riktig opplastet
                if (br.ReadString() != "Users")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
            }
            catch (Exception)
            {
                // Lukker eventuelt
                try { fs.Close(); }
                catch (Exception) { }
                // When the FileStream constructor itself threw, fs is still null and the Close
                // call above throws again; the empty inner catch absorbs that so the method still
                // returns false.
                return false;
            }
            return true;
        }


        // LoadsSettings metoder
        private bool LoadSettingsTest(string fileName)
        {
            // Same header check as LoadUsersTest, but only the first eight characters must read
            // "Settings", so a header that starts with "Settings" and goes on with more text also
            // passes. A header shorter than eight characters makes Substring throw, which the
            // catch turns into false.
            FileStream fs = null;
            try
            {
                // Laser filen
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);

                // Tester om det er riktig opplastet
                if (br.ReadString().Substring(0, 8) != "Settings")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
            }
            catch (Exception)
            {
                // Lukker eventuelt
                try { fs.Close(); }
                catch (Exception) { }
                return false;
            }
            return true;
        }


        // LoadsFilSettings
        private bool LoadFileSettings()
        {
            return true;
        }

        // SaveFileSettings metoder
        private bool SaveFileSettings()
        {
            // FileMode.Create overwrites any existing Ekonomi.bin in mainDirectory; an exception
            // while opening it is not caught here and reaches the caller.
            FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);
            try
            {
                // Two length-prefixed strings are written in this order: the flag as "True" or
                // "False", then the file name. Anything reading the file must read them back in
                // the same order, and a null file name makes Write throw, giving false.
                bw.Write(useAdvancedFileSettings.ToString());
                bw.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            fs.Close();
            return true;
        }

        /// <summary>
        /// Builds fileName + "." + extension after stripping every dot from extension, so ".pdf"
        /// and "pdf" act the same. A null or empty fileName gives "", and a null or empty extension
        /// returns fileName untouched. Without removeOtherExtensions the new extension is stacked:
        /// "a.txt" with "pdf" gives "a.txt.pdf".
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
            extension = extension.Replace(".", "");
            // The cut is made at the first dot anywhere in the string, so "report.v2.txt" with
            // "pdf" becomes "report.pdf"; a dot in a directory name of a full path also ends the
            // name there.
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


        // AddItem metoder
        private bool CheckLuhn(string strValue)
        {
            // ------------------------------------------------------------------
            // Checks if a value is valid according to the Luhn formula.
            // ------------------------------------------------------------------
            short multiplier = 1;
            // Digits are taken from the right with weights 1, 2, 1, 2 and so on. A weighted digit
            // above 9 contributes its value minus 9, which equals the sum of its two digits, and
            // the value is valid when the total ends in 0. Example: "18" gives 8×1 = 8 plus 1×2 =
            // 2, total 10, so true. Hyphens and spaces are ignored, any other non-digit returns
            // false, and an empty string gives total 0 and thus true.
            short teller;
            short result = 0;
            short temp = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int i = strValue.Length;

            for (teller = (short)i; teller >= 1; teller--)
            {
                try
                {
                    // Changes the character to short
                    temp = (short)(Convert.ToInt16(strValue.Substring(teller - 1, 1)) * multiplier);
                }
                catch (Exception)
                {
                    // Convert.ToInt16 throws on a character that is not a digit, so any such
                    // character makes the whole value invalid.
                    return false;
                }
                if (temp > 9)
                {
                    result = (short)(result + temp - 9);
                }
                else
                {
                    result = (short)(temp + result);
                }
                // Changes between 2 and 1
                multiplier = (short)(multiplier + 1);
                // Wrapping 3 back to 1 keeps the weights alternating between 1 and 2 as the scan
                // moves left.
                multiplier = multiplier == 3 ? (short)1 : multiplier;
            }
            // Only the last decimal digit of the total is tested, which means the total is a
            // multiple of ten: 70 passes and 67 does not.
            bool returnResult = Convert.ToString(result).EndsWith("0") ? (true) : (false);
            return returnResult;
        }
        /// <summary>
        /// Computes the digit to append so the extended value passes CheckLuhn. Weights start at 2
        /// because the rightmost digit here will sit just left of the appended check digit, where
        /// CheckLuhn gives weight 2. Example: "1" gives 1×2 = 2, so the digit is 10 − 2 = 8, and
        /// "18" passes CheckLuhn. Returns "E" instead of a digit when a character other than a
        /// digit, hyphen or space is found; an empty string gives "0".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short multiplier = 2;
            short teller;
            short result = 0;
            string sResult;
            short temp = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int i = strValue.Length;

            for (teller = (short)i; teller >= 1; teller--)
            {
                // Changes the character to short
                try
                {
                    temp = (short)(Convert.ToInt16(strValue.Substring(teller - 1, 1)) * multiplier);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (temp > 9)
                {
                    result = (short)(result + temp - 9);
                }
                else
                {
                    result = (short)(temp + result);
                }
                // Changes between 1 and 2
                multiplier = (short)(multiplier + 1);
                multiplier = multiplier == 3 ? (short)1 : multiplier;
            }
            string sBase = Convert.ToString(result);
            // Only the last digit of the total matters: for a total of 67 this takes "7" and the
            // check digit becomes 10 − 7 = 3. A total ending in 0 would give 10, which the next
            // lines map to 0.
            sResult = sBase.Substring(sBase.Length - 1, 1);
            short luhn = (short)(10 - Convert.ToInt16(sResult));
            luhn = luhn == 10 ? (short)0 : luhn;
            return Convert.ToString(luhn);
        }
        /// <summary>
        /// Sorts the ListView rows by the text in column indexColumn using insertion. Each original
        /// row in turn is placed into an array of placeholder rows, either before the first filled
        /// slot it should precede or into the first slot still holding the placeholder. The filled
        /// array then replaces the control's items, so rows are rebuilt from their texts and other
        /// properties of the original ListViewItems are not carried over. An empty list returns at
        /// once, and the comparison work grows with the square of the row count.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int teller;
            ListViewItem[] rowItems;
            int numberOfFields = listView.Items.Count;
            if (numberOfFields < 1)
            {
                return;
            }
            string item;
            string compareItem;
            int teller2, helpTeller;
            // The column count is read from the first row, and every placeholder row gets that
            // many subitems on top of the one a ListViewItem always has; CloneListViewItem relies
            // on that extra one.
            short subItemsAntall = (short)listView.Items[0].SubItems.Count;

            // This marker text identifies an unfilled slot in rowItems; the compare step below
            // tests the slot text against it.
            string emptyItem = "%&";

            bool useDouble = true, useDate = true;
            // With Sorting set to None the control does not reorder the rows itself when the
            // sorted rows are added back at the end.
            listView.Sorting = SortOrder.None; // Stops events
            this.Cursor = Cursors.WaitCursor;

            // Creates new clones			
            rowItems = new ListViewItem[numberOfFields];
            for (teller = 0; teller < numberOfFields; teller++)
            {
                rowItems[teller] = new ListViewItem();
                rowItems[teller].Text = emptyItem;
                for (short teller3 = subItemsAntall; teller3 > 0; teller3--)
                {
                    rowItems[teller].SubItems.Add(emptyItem);
                }
            }

            // Sorts
            int doubleCounter = 0, dateCounter = 0;
            // doubleCounter and dateCounter count parse failures over the whole sort, not in a
            // row. After the third failure of a kind, number or date comparison is switched off
            // for all remaining rows.
            for (teller = 0; teller < numberOfFields; teller++)
            {
                for (teller2 = 0; teller2 < numberOfFields; teller2++)
                {
                    // In ascending order item is the row being placed and compareItem the slot
                    // text, so the row goes in front of the first slot it is smaller than.
                    // Descending swaps the roles, so it goes in front of the first slot smaller
                    // than it.
                    if (ascending == true)
                    {
                        item = listView.Items[teller].SubItems[indexColumn].Text;
                        compareItem = rowItems[teller2].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        compareItem = listView.Items[teller].SubItems[indexColumn].Text;
                        item = rowItems[teller2].SubItems[indexColumn].Text;
                    }

                    // The raw slot text is kept aside because item and compareItem may be
                    // rewritten below, and only the raw text can be matched against the
                    // placeholder.
                    string helpHelpTeller = rowItems[teller2].SubItems[indexColumn].Text;

                    // Checks if strings are numbers /dates
                    if (useDouble == true)
                    {
                        try
                        {
                            // Both strings are rewritten to use strDecimal as decimal separator,
                            // so "1,5" and "1.5" compare as the same number. These rewritten
                            // copies are used only for comparing; the row copied into the slot
                            // keeps its own text.
                            if (strDecimal == ".")
                            {
                                item = item.Replace(",", ".");
                                compareItem = compareItem.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                item = item.Replace(".", ",");
                                compareItem = compareItem.Replace(".", ",");
                            }
                            // The parse test runs only once per row, at the first slot, and only
                            // on the text of the row being placed, so placeholder text never
                            // counts as a failure.
                            if (teller2 == 0)
                                Convert.ToDouble(ascending ? item : compareItem);
                        }
                        catch (Exception)
                        {
                            doubleCounter = doubleCounter + 1;
                            if (doubleCounter > 2)
                            {
                                useDouble = false;
                            }
                        }
                    }
                    // Date parsing is tested the same way, once per row and on that row's own
                    // text.
                    if (useDate == true && teller2 == 0)
                    {
                        try
                        {
                            DateTime dateTime1 = Convert.ToDateTime(ascending ? item : compareItem);
                        }
                        catch (Exception)
                        {
                            dateCounter = dateCounter + 1;
                            if (dateCounter > 2)
                            {
                                useDate = false;
                            }
                        }
                    }

                    // Compares the strings
                    if (CompareStrings(item, compareItem, useDouble, useDate) < 0 && helpHelpTeller != emptyItem)
                    {
                        // Shifts every slot from teller2 up to the second-last one place to the
                        // right, dropping the last slot. That slot still holds the placeholder,
                        // because fewer rows than slots have been placed so far.
                        helpTeller = numberOfFields - 1;
                        if (helpTeller > teller2)
                        {
                            do
                            {
                                CloneListViewItem(rowItems[helpTeller], rowItems[helpTeller - 1]);
                                helpTeller--;
                            } while (helpTeller > teller2);
                        }


                        // The row being placed is copied into the freed slot teller2; for an empty
                        // slot the branch below makes the same copy without shifting.
                        CloneListViewItem(rowItems[teller2], listView.Items[teller]);
                        // Setting teller2 past the end stops the inner loop once the row has been
                        // placed.
                        teller2 = numberOfFields + 1;
                    }
                    else if (helpHelpTeller == emptyItem)
                    {
                        CloneListViewItem(rowItems[teller2], listView.Items[teller]);
                        teller2 = numberOfFields + 1;
                    }
                }
            }

            // Inserts new clones
            listView.Items.Clear();
            for (helpTeller = 0; helpTeller < numberOfFields; helpTeller++)
            {
                listView.Items.Add(rowItems[helpTeller]);
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Copies Text and subitem texts from item2 into item1 for indices below
        /// item1.SubItems.Count − 1. That matches the source row's count when item1 is a slot built
        /// by SortListView with one extra subitem, so that extra last subitem keeps its
        /// placeholder. Index 0 is the item text itself, so it is written twice. Any exception,
        /// such as a source row with fewer subitems, is swallowed and leaves the copy partly done.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int teller = 0; teller < item1.SubItems.Count - 1; teller++)
                {
                    item1.SubItems[teller].Text = item2.SubItems[teller].Text;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Numbers and dates give −1, 0 or 1. The text fallback returns string.Compare's result
            // cast to short, which is negative, zero or positive and follows the current culture's
            // rules. A number match needs both strings to parse: "10" against "9" gives 1
            // numerically, whereas as text "10" sorts before "9".
            if (tryDouble == true)
            {
                try
                {
                    double value1 = Convert.ToDouble(string1);
                    double value2 = Convert.ToDouble(string2);
                    if (value1 < value2)
                    {
                        return -1;
                    }
                    else if (value1 > value2)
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
            // Reached when tryDouble is false or either string failed number parsing; both strings
            // must parse as dates for this branch to decide.
            if (tryDate == true)
            {
                try
                {
                    DateTime dateValue1 = Convert.ToDateTime(string1);
                    DateTime dateValue2 = Convert.ToDateTime(string2);
                    if (dateValue1 < dateValue2)
                    {
                        return -1;
                    }
                    else if (dateValue1 > dateValue2)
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
                    //Is used at the end of the method
                }
            }
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Never tries dates: strings that are not both numbers are compared as text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            short result = CompareStrings(string1, string2, tryDouble, false);
            return result;
        }

        /// <summary>
        /// Matches strCheck against a list of patterns separated by ";" or "|" and returns true on
        /// the first entry that matches; matching is case-sensitive. An entry of "%" alone matches
        /// everything, "x" must equal strCheck exactly, "%x%" finds x anywhere, "x%" checks the
        /// start and "%x" the end. An entry with "%" only in the middle matches nothing. Both
        /// arguments must hold non-blank text, otherwise the result is false, and a null argument
        /// throws at Trim.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // -----------------------------------------------------------------------------
            // Checks a string if it contains specific Substring.
            // This is used at searches. This is given syntax.
            // In the strSubStrings you must devide the strings with "|" or ";.
            // -----------------------------------------------------------------------------
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == false && string.IsNullOrEmpty(strCheck.Trim()) == false)
            {
                strCheck = strCheck.Trim();
                string[] strbSubStrings;
                int i;
                short teller;
                // Teller number of substrings
                int intNumberOfSubstrings = 1;
                // The count skips the last character, so a trailing separator adds no entry:
                // "abc;" yields one entry and "abc;%de%" yields two.
                for (int i1 = 0; i1 < strSubStrings.Length - 1; i1++)
                {
                    if (strSubStrings.Substring(i1, 1) == ";" || strSubStrings.Substring(i1, 1) == "|")
                    {
                        intNumberOfSubstrings = intNumberOfSubstrings + 1;
                    }
                }

                strbSubStrings = new string[intNumberOfSubstrings];
                for (int i2 = 0; i2 < strbSubStrings.Length; i2++)
                {
                    strbSubStrings[i2] = "";
                }
                teller = 0;
                short oldTeller = 0;
                // The appended ";;" makes sure the last entry is followed by a separator, so every
                // entry is cut out by the same rule. The break stops before the extra separators
                // could write past the array.
                strSubStrings = strSubStrings + ";;";
                for (int i3 = 0; i3 < strSubStrings.Length - 1; i3++)
                {
                    if (strSubStrings.Substring(i3, 1) == ";" || strSubStrings.Substring(i3, 1) == "|")
                    {
                        strbSubStrings[teller] = strSubStrings.Substring(oldTeller, i3 - oldTeller).Trim();
                        oldTeller = (short)(i3 + 1);
                        teller = (short)(teller + 1);
                        if (teller == strbSubStrings.Length)
                        {
                            break;
                        }
                    }
                }


                // teller are now at number of strings in the array strbSubStrings.
                // Starts the search
                for (i = 0; i < strbSubStrings.Length; i++)
                {
                    // This is the answer
                    if (strbSubStrings[i] == "%")
                    {
                        return true;
                    }
                    // Entries that are empty once the % signs are removed, such as "%%", and
                    // entries whose text is longer than strCheck are skipped without testing.
                    if (strbSubStrings[i].Replace("%", "").Length > 0 && strbSubStrings[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        // 1. you must search for precise
                        if (strbSubStrings[i].Contains("%") == false && strbSubStrings[i] == strCheck)
                        {
                            return true;
                        }
                        // 2. You are searching for a string somewhere inside
                        if (strbSubStrings[i].Substring(strbSubStrings[i].Length - 1, 1) == "%" && strbSubStrings[i].Substring(0, 1) == "%")
                        {
                            // Strips the leading and trailing %: "%de%" against "abcdef" looks for
                            // "de" and returns true.
                            strbSubStrings[i] = strbSubStrings[i].Substring(1, strbSubStrings[i].Length - 2);
                            if (strCheck.Contains(strbSubStrings[i]) || strCheck == strbSubStrings[i])
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // 3. Searching at last
                            if (strbSubStrings[i].Substring(strbSubStrings[i].Length - 1, 1) == "%")
                            {
                                // For "ab%" against "abc", the remaining "ab" is compared with the
                                // first two characters of strCheck.
                                strbSubStrings[i] = strbSubStrings[i].Substring(0, strbSubStrings[i].Length - 1);
                                if (strbSubStrings[i].Length <= strCheck.Length)
                                {
                                    string helpString = strbSubStrings[i];
                                    if (strCheck.Substring(0, helpString.Length) == helpString)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                // 4. searching first
                                if (strbSubStrings[i].Substring(0, 1) == "%")
                                {
                                    // For "%bc" against "abc", the remaining "bc" is compared with
                                    // the last two characters of strCheck.
                                    strbSubStrings[i] = strbSubStrings[i].Substring(1, strbSubStrings[i].Length - 1);
                                    if (strbSubStrings[i].Length <= strCheck.Length)
                                    {
                                        string helpHelpString = strbSubStrings[i];
                                        if (strCheck.Substring(strCheck.Length - strbSubStrings[i].Length, helpHelpString.Length) == helpHelpString)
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

        // CreatesOCR
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // Builds a payment reference from the three numbers and the form's ocr fields; with
            // OCR turned off the result is "0". Each part is appended at the position 1, 2 or 3
            // given by its order field. A part whose order is none of these is left out, and parts
            // sharing a position follow in customer, bill, organisation order. The text is then
            // padded or cut to the length limits, and its last two characters are replaced by a
            // length digit and a Luhn check digit, so the final length is the padded length.
            if (!ocrUse)
            {
                return "0";
            }
            string result = "";
            if (ocrCustomerNumberOrder == 1)
            {
                result = result + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                result = result + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                result = result + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                result = result + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                result = result + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                result = result + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                result = result + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                result = result + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                result = result + organisationNumber;
            }
            // Padding comes first from fillOcrNumber, using no more of it than it holds; any
            // shortfall left after that is filled with zeros.
            if (result.Length < minimumOcrNumber)
            {
                short helpShort = (short)(minimumOcrNumber - result.Length);
                helpShort = helpShort > fillOcrNumber.Length ? (short)fillOcrNumber.Length : helpShort;
                result = result + fillOcrNumber.Substring(0, helpShort);
            }
            if (result.Length < minimumOcrNumber)
            {
                string fillZeros = "0000000000000000000000000000000000000000";
                result = result + fillZeros.Substring(0, minimumOcrNumber - result.Length);
            }

            // Longer text is cut to maximumOcrNumber, keeping the leading characters.
            short helpShort2 = maximumOcrNumber;
            if (result.Length > helpShort2)
            {
                // the value will not be so high
                result = result.Substring(0, helpShort2);
            }
            // For lengths of one or two digits, the length digit is the last digit of the length:
            // 8 gives "8" and 12 gives "2". Example: parts "1234" and "5678" with a minimum of 8
            // and a maximum of at least 8 give "12345678". Dropping the last two characters and
            // adding "8" gives "1234568", whose Luhn digit is 2, so the result is "12345682".
            string charNr = Convert.ToString(result.Length);
            if (charNr.Length > 1)
            {
                charNr = charNr.Substring(1, 1);
            }
            result = result.Substring(0, result.Length - 2);
            result = result + charNr;
            // If a part contains a character other than a digit, hyphen or space, GetLuhn returns
            // "E" and that letter ends the reference.
            return result + GetLuhn(result);
        }

        // CreateFilesStructure metoder

        // Creates a valid path
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Apostrophes and asterisks are removed from any path. When fileName is true, colons,
            // backslashes, slashes, question marks, double quotes, angle brackets and "|" go too,
            // so directory separators survive only when fileName is false.
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == true)
            {
                // If it is a file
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
        // Checks if the path is valid
        private bool ValidPath(string path, bool createPath)
        {
            // Returns true only when the directory exists, or when the user agrees to create it
            // and creation succeeds; every other outcome shows a message box and returns false.
            // Message texts are chosen by selectedLanguage, with the last branch covering any
            // value not listed.
            if (Directory.Exists(path))
            {
                // Exists
                return true;
            }
            // The directory does not exists
            else if (createPath == true)
            {
                string strBld;
                // Returns message
                if (selectedLanguage == "en")
                {
                    strBld = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strBld = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strBld = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strBld = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strBld = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                // Answering No leaves the directory missing and returns false without a further
                // message.
                if (MessageBox.Show(this, strBld, GetMessageTitle(strBld), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    // CreateDirectory also creates any missing parent directories along the path.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    // Error command
                    if (selectedLanguage == "en")
                    {
                        strBld = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strBld = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strBld = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strBld = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strBld = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(strBld, GetMessageTitle(strBld), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

            }
            else
            {
                // Display message
                string strBld;

                if (selectedLanguage == "en")
                {
                    strBld = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strBld = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strBld = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strBld = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strBld = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(strBld, GetMessageTitle(strBld), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        // Creates path
        private bool CreatePath(string path)
        {
            // Silent counterpart of ValidPath: no question or message is shown, and any failure to
            // create the directory, whatever the cause, just returns false.
            if (Directory.Exists(path))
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
            }
            return false;
        }

        // Sort strings metoder
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            // Sorts the ComboBox entries with the same placeholder insertion scheme as
            // SortListView, but on each entry's ToString text. The control is refilled with these
            // strings, so entries that were other objects come back as plain strings. Comparison
            // goes through the three-argument CompareStrings, so entries are ordered as numbers
            // when both parse, else as text.
            int teller;
            int numberOfFields = comboBox.Items.Count;
            if (numberOfFields < 1)
            {
                return;
            }
            string[] rowItems;
            string item;
            string compareItem;
            int teller2, helpTeller;

            string emptyItem = "%&";
            bool useDouble = true, useDate = true;

            // Creates new clones			
            rowItems = new string[numberOfFields];
            for (teller2 = 0; teller2 < numberOfFields; teller2++)
            {
                rowItems[teller2] = emptyItem;
            }

            // Sorts
            int doubleCounter = 0, dateCounter = 0;
            for (teller = 0; teller < numberOfFields; teller++)
            {
                for (teller2 = 0; teller2 < numberOfFields; teller2++)
                {
                    if (ascending == true)
                    {
                        item = comboBox.Items[teller].ToString();
                        compareItem = rowItems[teller2];
                    }
                    else
                    {
                        compareItem = comboBox.Items[teller].ToString();
                        item = rowItems[teller2];
                    }
                    string helpHelpTeller = rowItems[teller2];

                    // Checks if the strings are numbers
                    if (useDouble == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                item = item.Replace(",", ".");
                                compareItem = compareItem.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                item = item.Replace(".", ",");
                                compareItem = compareItem.Replace(".", ",");
                            }
                            // As in SortListView, the number test runs once per entry, at the
                            // first slot, on the text of the entry being placed.
                            if (teller2 == 0)
                                Convert.ToDouble(ascending ? item : compareItem);
                        }
                        catch (Exception)
                        {
                            doubleCounter = doubleCounter + 1;
                            if (doubleCounter > 2)
                            {
                                useDouble = false;
                            }
                        }
                    }
                    if (useDate == true)
                    {
                        try
                        {
                            DateTime dateTime1 = Convert.ToDateTime(item);
                        }
                        catch (Exception)
                        {
                            dateCounter = dateCounter + 1;
                            if (dateCounter > 2)
                            {
                                useDate = false;
                            }
                        }
                    }

                    // Compares the strings
                    if (CompareStrings(item, compareItem, useDouble) < 0 && helpHelpTeller != emptyItem)
                    {
                        helpTeller = numberOfFields - 1;
                        if (helpTeller > teller2)
                        {
                            do
                            {
                                // Slots are plain strings here, so shifting copies references
                                // instead of cloning subitem texts as SortListView does.
                                rowItems[helpTeller] = rowItems[helpTeller - 1];
                                helpTeller--;
                            } while (helpTeller > teller2);
                        }
                        rowItems[teller2] = comboBox.Items[teller].ToString();
                        teller2 = numberOfFields + 1;
                    }
                    else if (helpHelpTeller == emptyItem)
                    {
                        rowItems[teller2] = comboBox.Items[teller].ToString();
                        teller2 = numberOfFields + 1;
                    }
                }
            }

            // Inserts new clones
            comboBox.Items.Clear();
            for (helpTeller = 0; helpTeller < numberOfFields; helpTeller++)
            {
                comboBox.Items.Add(rowItems[helpTeller]);
            }
        }

        // byObjekter metoder

        // CountsWords
        private int CountWords(string phrase, string divider)
        {
            // Counts single-character occurrences of divider after trimming and adds one, so
            // "a;;b" gives 3 and an empty phrase gives 1. A divider longer than one character
            // never matches, giving 1.
            phrase = phrase.Trim();
            int i;
            int numOfFields = phrase.Length;
            int countIntLeilighet = 0;
            for (i = 0; i < numOfFields; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    countIntLeilighet = countIntLeilighet + 1;
                }
            }
            return countIntLeilighet + 1;
        }
        /// <summary>
        /// Space-separated word count. Unlike the other overload, blank input gives 0, and every
        /// space counts, so "a  b" with two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int i;
            int numOfFields = phrase.Length;
            int countIntLeilighet = 0;
            for (i = 0; i < numOfFields; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    countIntLeilighet = countIntLeilighet + 1;
                }
            }
            return countIntLeilighet + 1;
        }

        // Gets Words
        private string[] GetWords(string phrase, string divider)
        {
            // Splits on divider and trims every piece. The array always has CountWords entries, so
            // neighbouring dividers give empty pieces: "a; b;c" gives "a", "b", "c"; "a;;b" gives
            // "a", "", "b"; "a;" gives "a" and ""; and an empty phrase gives one empty string.
            phrase = phrase.Trim();
            string[] arrayWords;
            int firstPos, secPos, arrayPos;
            // Creates a new array
            short teller = (short)CountWords(phrase, divider);
            if (teller == 0)
            {
                string[] nullArray = new string[1];
                nullArray[0] = "";
                return nullArray;
            }
            else
            {
                arrayWords = new string[teller];
            }
            for (teller = 0; teller < arrayWords.Length; teller++)
            {
                arrayWords[teller] = "";
            }
            firstPos = -1;
            secPos = 0;
            arrayPos = 0;
            for (teller = 0; teller < phrase.Length; teller++)
            {
                // firstPos starts at −1 and is reset to −1 after each divider, so at a divider at
                // index teller it equals teller − secPos, the length of the piece before it.
                firstPos = firstPos + 1;
                if (phrase.Substring(teller, 1).Contains(divider))
                {
                    if (firstPos >= 0)
                    {
                        arrayWords[arrayPos] = phrase.Substring(secPos, firstPos);
                        arrayWords[arrayPos] = arrayWords[arrayPos].Trim();
                        arrayPos = arrayPos + 1;
                    }
                    if (arrayPos == CountWords(phrase, divider))
                    {
                        return arrayWords;
                    }
                    secPos = teller + 1;
                    firstPos = -1;
                }
            }
            if (phrase.Length > 0)
            {
                // Takes the text after the last divider as the final word; like earlier words it
                // is trimmed.
                arrayWords[arrayPos] = phrase.Substring(secPos, firstPos + 1).Trim();
            }
            return arrayWords;
        }
        // Gets Words
        private string[] GetWords(string phrase)
        {
            // Splits on spaces. Runs of spaces produce no empty words, because a space right after
            // a space is skipped, and the array is then shrunk to the words found. Example: "a  b"
            // with two spaces sizes the array to 3 and returns "a" and "b". Blank input gives an
            // empty array.
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int i;
            string[] array = new string[CountWords(phrase)];
            i = 0;
            int firstPos = 0;
            int arrayPos = 0;
            // The loop starts at index 1 since the trimmed phrase cannot begin with a space. i
            // counts characters since firstPos, so at a space it is the length of the word before
            // it, and it is 0 only directly after another space.
            for (int teller = 1; teller < phrase.Length; teller++)
            {
                i = i + 1;
                if (phrase.Substring(teller, 1).Contains(" "))
                {
                    if (i != 0)
                    {
                        array[arrayPos] = phrase.Substring(firstPos, i);
                        arrayPos = arrayPos + 1;
                    }
                    if (arrayPos == CountWords(phrase))
                    {
                        return array;
                    }
                    firstPos = teller + 1;
                    i = -1;
                }
            }
            array[arrayPos] = phrase.Substring(firstPos, i + 1);
            // Array.Resize drops the slots that were reserved for extra spaces but received no
            // word.
            Array.Resize(ref array, arrayPos + 1);
            return array;
        }

        // CompaniesInvoiceRow
        private UserAccess ConvertToUserAccess(short i)
        {
            // Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and
            // falls back to None.
            if (i == (short)0)
            {
                return UserAccess.None;
            }
            else if (i == (short)1)
            {
                return UserAccess.Limited;
            }
            else if (i == (short)2)
            {
                return UserAccess.Full;
            }
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return UserAccess.None;
            }
        }

        #region Database help methods

        /// <summary>
        /// Returns one more than the number of semicolons after trimming, the count of
        /// ";"-separated entries; GetServerStringArray sizes its array with it.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i;
            int numOfFields = phrase.Length;
            int countIntLeilighet = 0;
            for (i = 0; i < numOfFields; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    countIntLeilighet = countIntLeilighet + 1;
                }
            }
            return countIntLeilighet + 1;
        }

        // Gets Words
        private string[] GetServerStringArray(string phrase)
        {
            // Splits on ";" into trimmed entries, in an array sized by CountServerStrings. Blank
            // input gives an empty array and adjacent semicolons give an empty entry. Example:
            // "srv1; db ;x" gives "srv1", "db" and "x".
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] arrayWords;
            int firstPos, secPos, arrayPos;
            // Creates a new array
            short teller = (short)CountServerStrings(phrase);
            arrayWords = new string[teller];
            firstPos = 0;
            secPos = 0;
            arrayPos = 0;
            // Scanning starts at index 1 with firstPos already 0, so when a ";" is met firstPos
            // equals teller − secPos, the length of the entry before it.
            for (teller = 1; teller < phrase.Length; teller++)
            {
                firstPos = firstPos + 1;
                if (phrase.Substring(teller, 1).Contains(";"))
                {
                    if (firstPos >= 0)
                    {
                        arrayWords[arrayPos] = phrase.Substring(secPos, firstPos);
                        arrayWords[arrayPos] = arrayWords[arrayPos].Trim();
                        arrayPos = arrayPos + 1;
                    }
                    if (arrayPos == CountServerStrings(phrase))
                    {
                        return arrayWords;
                    }
                    secPos = teller + 1;
                    firstPos = -1;
                }
            }
            // Takes the part after the last ";" as the final entry, trimmed.
            arrayWords[arrayPos] = phrase.Substring(secPos, firstPos + 1).Trim();
            return arrayWords;
        }

        #endregion

        #endregion

    }
}
