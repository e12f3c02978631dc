/*
 * Provides helper routines for the TextEditor form. Some routines probe binary files for a leading
 * header string, write a settings file, and clean up file names and directories. Another group
 * computes and checks a mod-10 check digit and uses it to build OCR reference numbers from
 * configured fields. The remaining routines reorder ListView and ComboBox contents with an
 * insertion pass that compares values as numbers, dates or text, match a value against a wildcard
 * pattern list, and split strings into words or semicolon entries. Shared form fields steer all of
 * this: strDecimal, selectedLanguage, mainDirectory and the ocr settings.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextEditor : Form
    {
        public string selectedLanguage;
        /// <summary>
        /// Decimal separator the two sort methods normalise values to before parsing: with "."
        /// every comma becomes a dot, with "," every dot becomes a comma, and any other value
        /// leaves the text alone.
        /// </summary>
        public string strDecimal;
        /// <summary>
        /// Concatenated directly with the file name in SaveFileSettings, so it must already end
        /// with a directory separator.
        /// </summary>
        public string mainDirectory;
        bool useAdvancedFileSettings;
        string fileNameFileSettings;
        bool ocrUse;
        /// <summary>
        /// Positions 1 to 3 used by CreateOCR for the customer, bill and organisation numbers; a
        /// field with any other value is left out, and fields sharing a position are appended in
        /// customer, bill, organisation order.
        /// </summary>
        short ocrCustomerNumberOrder;
        short ocrBillNumberOrder;
        short ocrOrganisationNumberOrder;
        /// <summary>
        /// Length bounds applied by CreateOCR before its last two characters are replaced by the
        /// length digit and the check digit.
        /// </summary>
        short maximumOcrNumber;
        short minimumOcrNumber;
        /// <summary>
        /// Padding text for CreateOCR; only its leading characters are used, and zeros make up
        /// whatever it cannot fill.
        /// </summary>
        string fillOcrNumber;

        /// <summary>
        /// Returns true only when the file opens and the first length-prefixed string, in the
        /// format BinaryWriter.Write(string) produces, equals "Users"; any failure to open or read
        /// gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fileStream);

                string loadString = reader.ReadString();
                if(loadString != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
                    
            }
            catch (Exception ex)
            {
                // If the constructor threw, fileStream is still null and Close throws; the empty
                // inner catch absorbs that so the method still returns false.
                try {
                        fileStream.Close();
                    }
                catch (Exception ex2)
                    {
                    }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same probe as LoadUsersTest, but only the first eight characters are compared, so
        /// "Settings" followed by more text passes. A header shorter than eight characters makes
        /// Substring throw, and the result is false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fileStream);

                string loadString = reader.ReadString().Substring(0,8);
                if (loadString != "Settings")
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

        private bool LoadFileSettings()
            {
            return true;
            }

        /// <summary>
        /// Replaces mainDirectory + "Ekonomi.bin" with two length-prefixed strings, the flag as
        /// "True" or "False" and then the settings file name, which a reader has to consume in that
        /// order.
        /// </summary>
        private bool SaveFileSettings()
        {
            // The stream is created outside the try, so a failure to create the file reaches the
            // caller as an exception instead of a false result.
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fileStream);

            try
            {
                writer.Write(useAdvancedFileSettings.ToString());
                // BinaryWriter.Write throws on a null string, so a null fileNameFileSettings ends
                // in the catch and a false result.
                writer.Write(fileNameFileSettings);
            }

            catch (Exception ex)
            {
                return false;
            }

            fileStream.Close();

            return true;
        }

        /// <summary>
        /// Example: ("report.old.txt", ".pdf", true) strips dots from the extension, cuts the name
        /// at its first dot and returns "report.pdf"; with removeOtherExtensions false the result
        /// is "report.old.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // A null or empty name gives an empty string, while an empty extension returns the
            // name unchanged with no dot added.
            if (string.IsNullOrEmpty(fileName)) return "";

            if (string.IsNullOrEmpty(extension)) return fileName;

            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                // The cut happens at the first dot anywhere in the string, including a dot inside
                // a directory part of a path.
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
        /// Weights the digits from the right as 1, 2, 1, 2 and subtracts 9 from any product above
        /// 9, which equals summing its digits. The number is valid when the sum ends in 0. Example:
        /// for "18" the 8 counts 8 and the 1 counts 2, the sum is 10, and the result is true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            // Svensk OCR-nummer 2, modulus 10

            bool useLuhn = true;

            int numberLength = strValue.Length;
            short multiplyBy;
            short summedValue = 0;
            short actValue = 0;
            multiplyBy = 1;

            // Dashes and spaces are removed before the length is taken, so a formatted value such
            // as "1234-5" is checked on its digits alone.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            numberLength = strValue.Length;

            for (int pos = numberLength; pos > 0; pos--)
            {
                try
                {
                    // Any other non-digit character makes ToInt16 throw, and the value is then
                    // reported as invalid.
                    actValue = (short)(Convert.ToInt16(strValue.Substring(pos - 1, 1)) * multiplyBy);
                }
                catch (Exception ex)
                {
                    return false;
                }
                if (actValue > 9)
                    {
                    summedValue = (short)(summedValue + actValue - 9);
                    }
                else
                    {
                    summedValue = (short)(actValue + summedValue);
                    }
                multiplyBy = (short)(multiplyBy + 1);
                if (multiplyBy == 3)
                    {
                    multiplyBy = 1;
                    }
                }

            return Convert.ToString(summedValue).EndsWith("0") == useLuhn;
        }

        /// <summary>
        /// Weights start at 2 for the rightmost input digit because the returned digit is appended
        /// on the right and takes weight 1. Example: "1" gives 2, the digit is 8, and "18" passes
        /// CheckLuhn.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            // Svensk OCR-nummer 2, modulus 10
            int numberLength = strValue.Length;
            short multiplyBy;
            short summedValue = 0;
            short remainder;
            string remainderString;
            short actValue = 0;
            multiplyBy = 2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            numberLength = strValue.Length;

            for (int pos = numberLength; pos > 0; pos--)
            {
                try
                {
                    actValue = (short)(Convert.ToInt16(strValue.Substring(pos - 1, 1)) * multiplyBy);
                }
                catch (Exception ex)
                {
                    // Returns "E" in place of a digit when a character other than a digit, dash or
                    // space is found; CreateOCR appends whatever comes back.
                    return("E");
                }
                if (actValue > 9)
                {
                    summedValue = (short)(summedValue + actValue - 9);
                }
                else
                {
                    summedValue = (short)(actValue + summedValue);
                }
                multiplyBy = (short)(multiplyBy + 1);
                if (multiplyBy == 3)
                {
                    multiplyBy = 1;
                }
            }

            {
            // The check digit is 10 minus the last decimal digit of the sum, with 10 mapped to 0:
            // a sum of 23 gives 7, and a sum of 20 gives 0.
            string tmpString = Convert.ToString(summedValue);
            remainderString = tmpString.Substring(tmpString.Length - 1, 1);
            remainder = (short)(10 - Convert.ToInt16(remainderString));
            if (remainder == 10) remainder = 0;
            }

            return Convert.ToString(remainder);
        }

        /// <summary>
        /// Insertion sort into a new array of placeholder rows. For each source row i, the inner
        /// loop finds the first slot that is still a placeholder, or whose text the row sorts
        /// before, shifts later slots down one place and copies the row in. Example, ascending 3,
        /// 1, 2: [3], then [1, 3], then [1, 2, 3]. Only texts are carried over, and the list ends
        /// up holding new ListViewItem objects.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            const bool useAscending = true;
            int i, listViewItemsCount, ii;
            ListViewItem[] items;

            listViewItemsCount = listView.Items.Count;
            if (listViewItemsCount < 1) return;

            string firstItem, secondItem, currentItem;
            const string defaultItem = "%&";
            // SubItems includes the item's own Text at index 0, so this is the full column count
            // of the first row.
            short columnCount = (short)listView.Items[0].SubItems.Count;
            bool tryDouble = true;
            bool tryDateTime = true;
            int checkNumberFormat = 0;
            int checkDateTimeFormat = 0;
            // The wait cursor stays up until the rows are re-added at the end of the method.
            Cursor = Cursors.WaitCursor;
            // With Sorting set to None, the ListView keeps the rows in the order they are added
            // back.
            listView.Sorting = SortOrder.None;

            // Create new listview
            items = new ListViewItem[listViewItemsCount];
            for (i = 0; i < listViewItemsCount; i++)
            {
                items[i] = new ListViewItem();
                items[i].Text = defaultItem;
                // Each new item already has one subitem for its Text, so it ends with columnCount
                // + 1 subitems. CloneListViewItem copies count minus one of them, which covers
                // every source column: 3 source subitems lead to 4 here and copies of indices 0 to
                // 2.
                for (ii = columnCount; ii > 0; ii--)
                    items[i].SubItems.Add(defaultItem);
            }

            // Sort
            for (i = 0; i < listViewItemsCount; i++)
            {
                for (ii = 0; ii < listViewItemsCount; ii++)
                {
                    // Descending order swaps the operands, so a negative comparison then means the
                    // source row sorts after the slot's content.
                    if (ascending == useAscending)
                    {
                        firstItem = listView.Items[i].SubItems[indexColumn].Text;
                        secondItem = items[ii].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        secondItem = listView.Items[i].SubItems[indexColumn].Text;
                        firstItem = items[ii].SubItems[indexColumn].Text;
                    }
                    // The slot text before any separator normalisation, used to recognise the
                    // placeholder "%&"; a real cell containing exactly "%&" is treated as an empty
                    // slot.
                    currentItem = items[ii].SubItems[indexColumn].Text;

                    // If all symbols had number format, we try to use doubles instead.
                    // If could not convert, we don't use double anymore.
                    if (tryDouble == true) {
                        try
                        {
                            if (strDecimal == ".") {
                                firstItem = firstItem.Replace(",", ".");
                                secondItem = secondItem.Replace(",", ".");
                                }
                            if (strDecimal == ",")
                                {
                                firstItem = firstItem.Replace(".", ",");
                                secondItem = secondItem.Replace(".", ",");
                                }
                            // The parse runs only when ii is 0, so each source row is tested once
                            // under the current culture. The third failing row, when
                            // checkNumberFormat reaches 3, turns numeric comparison off for every
                            // later row.
                            if (ii == 0)
                                Convert.ToDouble(ascending ? firstItem : secondItem);
                            }
                        catch (Exception ex)
                            {
                            checkNumberFormat++;
                            tryDouble = checkNumberFormat > 2 ? false : tryDouble;
                            }
                        }
                    // Same three-strike rule for dates, also tested once per source row on that
                    // row's text.
                    if (tryDateTime == true && ii == 0)
                    {
                        try
                        {
                            DateTime checkDateTime = Convert.ToDateTime(ascending ? firstItem : secondItem);
                        }
                        catch (Exception ex)
                        {
                            checkDateTimeFormat++;
                            tryDateTime = checkDateTimeFormat > 2 ? false : tryDateTime;
                        }
                    }


                    // Filled slots always form a prefix of the array, so reaching the first
                    // placeholder means the row sorts after everything placed so far.
                    if (CompareStrings(firstItem, secondItem, tryDouble, tryDateTime) < 0 && currentItem != defaultItem)
                    {
                        // Shifting runs from the end toward ii so that each slot is copied before
                        // it is overwritten; the last slot's content falls off, which is only ever
                        // a placeholder.
                        for (int pos = listViewItemsCount - 1; pos > ii; pos--)
                            CloneListViewItem(items[pos], items[pos - 1]);
                        CloneListViewItem(items[ii], listView.Items[i]);
                        // Setting ii past the count ends the inner loop once the row has been
                        // placed.
                        ii = listViewItemsCount + 1;
                    }
                    else if (currentItem == defaultItem)
                    {
                        CloneListViewItem(items[ii], listView.Items[i]);
                        ii = listViewItemsCount + 1;
                    }
                }
            }

            // Update old listview with new order
            listView.Items.Clear();
            // Rows are added back in array order, which is the sorted order.
            for (i = 0; i < listViewItemsCount; i++)
                listView.Items.Add(items[i]);

            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Copies Text and the subitem texts from item2 into item1 for indices 0 to item1's count
        /// minus two. Any exception, such as item2 having fewer subitems, is swallowed, and the
        /// remaining subitems are left as they were.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// If a number parse fails, dates are tried next when tryDate is set, then text.
        /// String.Compare returns any sign-correct int, which is cast to short here.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            const bool useTryDouble = true;

            // Compare strings. Return 1 if first string should be sorted after second string
            // return 0 if strings are equal, and -1 if first string should be sorted before second string.
            if (tryDouble == useTryDouble)
            {
                try
                {
                    // Both values are parsed under the current culture, so the separator
                    // normalisation in the sort methods decides whether "1,5" parses.
                    double double1 = Convert.ToDouble(string1);
                    double double2 = Convert.ToDouble(string2);
                    if (double1 < double2)
                        return -1;

                    if (double1 > double2)
                        return 1;

                    return 0;
                }
                catch (Exception ex)
                {
                }
            }


            // The constant is simply true, so this branch runs whenever tryDate is set.
            if (tryDate == useTryDouble)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);
                    if (date1 < date2)
                        return -1;

                    if (date1 > date2)
                        return 1;

                    return 0;
                }
                catch (Exception ex)
                {
                }
            }

            // String.Compare here is culture-sensitive, and a null string sorts before any
            // non-null string.
            return (short) String.Compare(string1, string2);

        }
        /// <summary>
        /// Used by SortComboBox; through this overload the date comparison is never attempted.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Matches the trimmed value against patterns separated by ";" or "|". A lone "%" matches
        /// anything, a pattern without "%" needs an exact match, "x%" is a prefix, "%x" is a suffix
        /// and "%x%" is a substring. Example: ("invoice42", "bill%; %42") returns true through the
        /// suffix rule.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            const bool returnTrue = true;
            const bool returnFalse = false;
            bool result = returnFalse;
            // Both arguments must be non-null, since Trim is called on them; a blank value or
            // blank pattern list returns false.
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                int dimAttributes = 1;
                // The last character is never counted, so a trailing separator adds no pattern:
                // "a;b;" gives 2 slots.
                for (int pos = 0; pos < strSubStrings.Length - 1; pos++)
                {
                    if (strSubStrings.Substring(pos, 1) == ";" || strSubStrings.Substring(pos, 1) == "|")
                        dimAttributes++;
                }

                string[] strAttributeArray = new string[dimAttributes];
                for (int i = 0; i < strAttributeArray.Length; i++)
                    strAttributeArray[i] = "";

                short next = 0;
                short lastdiv = 0;
                string strDivider = ";";
                // Two extra separators make sure the final pattern is closed inside the loop,
                // which stops one character before the end; extraction stops once every slot is
                // filled.
                strSubStrings = strSubStrings + strDivider + strDivider;
                for (int pos = 0; pos < strSubStrings.Length - 1; pos++)
                {
                    if (strSubStrings.Substring(pos, 1) == ";" || strSubStrings.Substring(pos, 1) == "|")
                    {
                        strAttributeArray[next] = strSubStrings.Substring(lastdiv, pos - lastdiv).Trim();
                        lastdiv = (short)(pos + 1);
                        next = (short)(next + 1);
                        if (next == strAttributeArray.Length)
                            break;
                    }
                }

                for (int i = 0; i < strAttributeArray.Length; i++)
                {
                    if (strAttributeArray[i] == "%")
                    {
                        return returnTrue;
                    }
                    // Patterns whose text without "%" is empty, such as "%%", or longer than the
                    // value are skipped.
                    if (strAttributeArray[i].Replace("%", "").Length > 0 && strAttributeArray[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!strAttributeArray[i].Contains("%") && strAttributeArray[i] == strCheck)
                        {
                            return returnTrue;
                        }

                        string strComp;
                        // Exactly one "%" is stripped from each end before the containment test. A
                        // pattern with "%" only in the middle, such as "a%b", reaches none of
                        // these branches and never matches.
                        if (strAttributeArray[i].Substring(strAttributeArray[i].Length - 1, 1) == "%" && strAttributeArray[i].Substring(0, 1) == "%")
                        {
                            strAttributeArray[i] = strAttributeArray[i].Substring(1, strAttributeArray[i].Length - 2);
                            if (strCheck.Contains(strAttributeArray[i]) || strCheck == strAttributeArray[i])
                            {
                                return returnTrue;
                            }
                        }
                        else if (strAttributeArray[i].Substring(strAttributeArray[i].Length - 1, 1) == "%")
                        {
                            strAttributeArray[i] = strAttributeArray[i].Substring(0, strAttributeArray[i].Length-1);
                            if (strAttributeArray[i].Length <= strCheck.Length)
                            {
                                strComp = strAttributeArray[i];
                                if (strCheck.Substring(0, strComp.Length) == strComp)
                                {
                                    return returnTrue;
                                }
                            }
                        }
                        else if (strAttributeArray[i].Substring(0, 1) == "%")
                        {
                            strAttributeArray[i] = strAttributeArray[i].Substring(1, strAttributeArray[i].Length - 1);
                            if (strAttributeArray[i].Length <= strCheck.Length)
                            {
                                strComp = strAttributeArray[i];
                                // Compares the last characters of the value, as many as the
                                // stripped pattern has, against that pattern.
                                if ((strCheck.Substring((strCheck.Length - strAttributeArray[i].Length), strComp.Length)) == strComp)
                                {
                                    return returnTrue;
                                }
                            }
                        }
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Returns "0" when OCR is disabled. Example: customer "123" at position 1, bill "4567" at
        /// position 2, minimum 8, maximum 25 and an empty fill give "12345670". The last two
        /// characters then become the length digit 8 and the check digit 2, so the result is
        /// "12345682", which CheckLuhn accepts.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false) return "0";

            string OCR = "";

            if (ocrCustomerNumberOrder == 1) OCR = OCR + customerNumber;
            if (ocrBillNumberOrder == 1) OCR = OCR + billNumber;
            if (ocrOrganisationNumberOrder == 1) OCR = OCR + organisationNumber;

            if (ocrCustomerNumberOrder == 2) OCR = OCR + customerNumber;
            if (ocrBillNumberOrder == 2) OCR = OCR + billNumber;
            if (ocrOrganisationNumberOrder == 2) OCR = OCR + organisationNumber;

            if (ocrCustomerNumberOrder == 3) OCR = OCR + customerNumber;
            if (ocrBillNumberOrder == 3) OCR = OCR + billNumber;
            if (ocrOrganisationNumberOrder == 3) OCR = OCR + organisationNumber;

            // A null fillOcrNumber makes this line throw, so a value must be set whenever the
            // fields come up short.
            if (OCR.Length < minimumOcrNumber)
            {
                short addLength = (short)(minimumOcrNumber - OCR.Length);
                if (addLength > fillOcrNumber.Length) addLength = (short)fillOcrNumber.Length;
                OCR = OCR + fillOcrNumber.Substring(0, addLength);
            }
            
            if (OCR.Length < minimumOcrNumber)
            {
                // The zero padding can supply at most 40 characters.
                string zeros = "0000000000000000000000000000000000000000";
                OCR = OCR + zeros.Substring(0, minimumOcrNumber - OCR.Length);
            }

            {
                short act = maximumOcrNumber;
                if (OCR.Length > act)
                    OCR = OCR.Substring(0, (int)act);
            }

            string length = Convert.ToString(OCR.Length);
            // For lengths 10 to 99 the second character is the units digit, so a length of 15
            // gives "5".
            if (length.Length > 1) length = length.Substring(1, 1);

            // At least two characters must remain here or Substring throws. Dropping two and then
            // adding two keeps the final length equal to the truncated length, so the length digit
            // describes the finished number.
            OCR = OCR.Substring(0, OCR.Length - 2);
            OCR = OCR + length;
            OCR = OCR + GetLuhn(OCR);
            return(OCR);

        }

        /// <summary>
        /// Always removes ' and *; with fileName set, it also removes : \ / ? " &lt; &gt; |.
        /// Example: "a/b:c*.txt" gives "abc.txt" with true and "a/b:c.txt" with false, so
        /// separators survive only when a whole path is cleaned.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            const bool removeMore = true;

            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if(fileName == removeMore)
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
        /// An existing directory passes without a prompt. Otherwise, with createPath set, the user
        /// is asked Yes or No, and Yes tries to create the directory; without createPath the user
        /// is told the path is invalid. Message texts depend on selectedLanguage, and the last
        /// branch covers any unlisted value.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            const bool checkIfCreate = true;
            if (Directory.Exists(path)) return true;

            string errorMessage;
            if (createPath == checkIfCreate)
                {
                string infoStr;
                if (selectedLanguage == "en")         infoStr = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")	  infoStr = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")	  infoStr = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")	  infoStr = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else                                    infoStr = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

                // Choosing No returns false without showing a further message.
                if (MessageBox.Show(this, infoStr, GetMessageTitle(infoStr), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;

                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception ex)
                {
                    if (selectedLanguage == "en") errorMessage = "Could not create directory.";
                    else if (selectedLanguage == "no") errorMessage = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de") errorMessage = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi") errorMessage = "Hakemistoa ei voitu luoda.";
                    else errorMessage = "Kunde inte skapa katalogen.";
                    MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                }
            else
                {
                if (selectedLanguage == "en") errorMessage = "The path is invalid.";
                else if (selectedLanguage == "no") errorMessage = "Filbanen er ugyldig.";
                else if (selectedLanguage == "de") errorMessage = "Filstien er ugyldig.";
                else if (selectedLanguage == "fi") errorMessage = "Hakemistoa ei voitu luoda.";
                else errorMessage = "Sökvägen är ogiltig.";
                MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
                }

            }

        /// <summary>
        /// Silent counterpart of ValidPath: true if the directory exists or can be created, and
        /// false on any exception, with no prompt or message.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path)) return true;

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }


        /// <summary>
        /// Same insertion pass as SortListView, but over a string array, so slots are shifted by
        /// assignment rather than by cloning. Items are taken through ToString, so the ComboBox
        /// holds plain strings afterwards, whatever objects it held before.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            const bool useAscending = true;
            int i, ii, iii;
            // The count is held in a short, as are the loop bounds derived from it.
            short comboBoxItemsCount = (short)comboBox.Items.Count;

            if (comboBoxItemsCount < 1) return;

            string firstItem, secondItem, currentItem;
            string[] items;
            int i4;
            const string defaultItem = "%&";
            bool tryDouble = true;
            bool tryDateTime = true;
            int checkNumberFormat = 0;
            int checkDateTimeFormat = 0;

            // Create new array
            items = new string[comboBoxItemsCount];
            for (i4 = 0, iii = comboBoxItemsCount; i4 < iii; i4++)
                items[i4] = defaultItem;

            // Sort
            for (i = 0; i < comboBoxItemsCount; i++)
            {
                for (ii = 0; ii < comboBoxItemsCount; ii++)
                {
                    if (ascending == useAscending)
                    {
                        firstItem = comboBox.Items[i].ToString();
                        secondItem = items[ii];
                    }
                    else
                    {
                        secondItem = comboBox.Items[i].ToString();
                        firstItem = items[ii];
                    }
                    currentItem = items[ii];

                    // If all symbols had number format, we try to use doubles instead.
                    // If could not convert, we don't use double anymore.
                    if (tryDouble == true) {
                        try
                        {
                            if (strDecimal == ".") {
                                firstItem = firstItem.Replace(",", ".");
                                secondItem = secondItem.Replace(",", ".");
                                }
                            if (strDecimal == ",")
                                {
                                firstItem = firstItem.Replace(".", ",");
                                secondItem = secondItem.Replace(".", ",");
                                }
                            if (ii == 0)
                                Convert.ToDouble(ascending ? firstItem : secondItem);
                        }
                        catch (Exception ex)
                            {
                            checkNumberFormat++;
                            tryDouble = checkNumberFormat > 2 ? false : tryDouble;
                            }
                        }
                    if (tryDateTime == true)
                    {
                        try
                        {
                            DateTime checkDateTime = Convert.ToDateTime(firstItem);
                        }
                        catch (Exception ex)
                        {
                            checkDateTimeFormat++;
                            tryDateTime = checkDateTimeFormat > 2 ? false : tryDateTime;
                        }
                    }

                    // This goes through the overload that never compares dates, so only the
                    // numeric flag affects the order.
                    if (CompareStrings(firstItem, secondItem, tryDouble) < 0 && currentItem != defaultItem)
                    {
                        for (i4 = comboBoxItemsCount - 1; i4 > ii; i4--)
                            items[i4] = items[i4 - 1];
                        // Later slots have already moved one place down, so slot ii is free for
                        // the current item.
                        items[ii] = comboBox.Items[i].ToString();
                        ii = comboBoxItemsCount + 1;
                    }
                    else if (currentItem == defaultItem)
                    {
                        items[ii] = comboBox.Items[i].ToString();
                        ii = comboBoxItemsCount + 1;
                    }
                }
            }

            // Update comboBox with new order
            comboBox.Items.Clear();
            // Items are re-added in array order, which is the sorted order.
            for (int i3 = 0, ii3 = comboBoxItemsCount; i3 < ii3; i3++)
                comboBox.Items.Add(items[i3]);

        }

        // Table of words

        private int CountWords(string phrase, string divider)
        {
            // Counts occurrences of the single-character divider in the trimmed phrase and adds
            // one, so an empty phrase still gives 1 and "a;;b" gives 3.
            phrase = phrase.Trim();

            int classNumberOfContainers;
            int numberLength = phrase.Length;
            classNumberOfContainers = 0;
            for (int i = 0; i < numberLength; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                    {
                    classNumberOfContainers++;
                    }
            }
            return (classNumberOfContainers + 1);
        }
        private int CountWords(string phrase)
        {
            // Unlike the divider overload, a blank phrase gives 0; otherwise every space counts,
            // so "a  b" gives 3.
            phrase = phrase.Trim();
            if (phrase == "") return 0;

            int classNumberOfContainers;
            const string defaultDiv = " ";

            int numberLength = phrase.Length;
            classNumberOfContainers = 0;
            for (int i = 0; i < numberLength; i++)
            {
                if (phrase.Substring(i, 1) == defaultDiv)
                {
                    classNumberOfContainers++;
                }
            }
            return (classNumberOfContainers + 1);
        }

        /// <summary>
        /// Splits the trimmed phrase at a single-character divider and trims each part, keeping
        /// empty parts. Example: " a ; b ;c " with ";" gives "a", "b" and "c", while "a;" gives "a"
        /// and an empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short desiredLength = (short)CountWords(phrase, divider);
            if (desiredLength == 0) return new string[1] { "" };

            string[] wordsTable;
            int charCount, beginPos, lastTablePos, numberLength;
            wordsTable = new string[desiredLength];
            for (int i = 0; i < wordsTable.Length; i++)
                wordsTable[i] = "";

            charCount = -1;
            beginPos = 0;
            lastTablePos = 0;
            numberLength = phrase.Length;

            // charCount is set to -1 after a divider so the next character brings it back to 0 as
            // the count of the new word.
            for (int pos = 0; pos < phrase.Length; pos++)
            {
                charCount = charCount + 1;
                if (phrase.Substring(pos, 1).Contains(divider))
                {
                    if (charCount >= 0)
                    {
                        wordsTable[lastTablePos] = phrase.Substring(beginPos, charCount);
                        wordsTable[lastTablePos] = wordsTable[lastTablePos].Trim();
                        lastTablePos = lastTablePos + 1;
                    }
                    // Once every slot is filled, the rest of the phrase is ignored.
                    if (lastTablePos == CountWords(phrase, divider))
                        return wordsTable;
                    beginPos = pos + 1;
                    charCount = -1;
                }
            }

            // Stores the text after the last divider; charCount + 1 is its length, and it is 0
            // when the phrase ends in the divider.
            if (phrase.Length > 0)
                wordsTable[lastTablePos] = phrase.Substring(beginPos, charCount + 1).Trim();

            return wordsTable;
        }


        // Return a list of words in a phrase
        private string[] GetWords(string phrase)
        {
            // The scan starts at position 1 because the trimmed phrase cannot begin with a space.
            // Example: "a  b" has 3 slots, stores "a" and then "b", and is resized to 2 entries; a
            // single character such as "x" skips the loop and is stored whole.
            phrase = phrase.Trim();
            if (phrase == "") return new string[0];

            int charCount, lastTablePos, beginPos;
            string[] wordsTable = new string[CountWords(phrase)];

            charCount = 0;
            beginPos = 0;
            lastTablePos = 0;

            for (int pos = 1; pos < phrase.Length; pos++)
            {
                charCount = charCount + 1;
                if (phrase.Substring(pos, 1).Contains(" "))
                {
                    // A run of spaces leaves unused slots at the end of the array, since CountWords
                    // counted every space; they are cut off below.
                    if (charCount != 0)
                    {
                        wordsTable[lastTablePos] = phrase.Substring(beginPos, charCount);
                        lastTablePos = lastTablePos + 1;
                    }
                    if (lastTablePos == CountWords(phrase))
                        return (wordsTable);
                    beginPos = pos + 1;
                    charCount = -1;
                }
            }
            // The last word has no trailing space to close it, so it is stored here before the
            // array is cut to the slots actually used.
            wordsTable[lastTablePos] = phrase.Substring(beginPos, charCount + 1);
            Array.Resize(ref wordsTable, lastTablePos + 1);


            return (wordsTable);
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an English error box
        /// and yields None.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {
            // Convert number to enum

            if (i == 0) return UserAccess.None;
            if (i == 1) return UserAccess.Limited;
            if (i == 2) return UserAccess.Full;

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }

        // Server String
        int CountServerStrings(string phrase)
        {
            // Counts semicolons in the trimmed phrase and adds one, so an empty phrase gives 1 and
            // "a;b" gives 2.
            phrase = phrase.Trim();

            const string defaultDiv = ";";
            int classNumberOfContainers;
            int numberLength = phrase.Length;
            classNumberOfContainers = 0;
            for (int i = 0; i < numberLength; i++)
            {
                if (phrase.Substring(i, 1) == defaultDiv)
                {
                    classNumberOfContainers++;
                }
            }
            return (classNumberOfContainers + 1);
        }


        // Return a list of server strings in a phrase
        string[] GetServerStringArray(string phrase)
        {
            // The scan begins at position 1, so a semicolon in the first position is never treated
            // as a separator. Example: "srv1; srv2" gives "srv1" and "srv2", and "a;" gives "a"
            // and an empty string.
            phrase = phrase.Trim();
            // Entries are trimmed, the last one too, the same as GetWords with a divider.
            if (phrase.Trim() == "") return new string[0];

            int charCount, beginPos, lastTablePos;
            string[] wordsTable = new string[CountServerStrings(phrase)];

            charCount = 0;
            beginPos = 0;
            lastTablePos = 0;

            for (int pos = 1; pos < phrase.Length; pos++)
            {
                charCount = charCount + 1;
                if (phrase.Substring(pos, 1).Contains(";"))
                {
                    if (charCount >= 0)
                    {
                        wordsTable[lastTablePos] = phrase.Substring(beginPos, charCount);
                        wordsTable[lastTablePos] = wordsTable[lastTablePos].Trim();
                        lastTablePos = lastTablePos + 1;
                    }
                    if (lastTablePos == CountServerStrings(phrase))
                        return (wordsTable);
                    beginPos = pos + 1;
                    charCount = -1;
                }
            }
            // Stores the part after the last semicolon; charCount + 1 is its length before
            // trimming.
            wordsTable[lastTablePos] = phrase.Substring(beginPos, charCount + 1).Trim();

            return (wordsTable);
        }

    }
}
