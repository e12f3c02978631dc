/*
 * Helper routines for the export form. They check whether a binary file starts with a "Users" or
 * "Settings" marker string, write the file-settings file, fix file extensions and path text, and
 * compute Luhn check digits and the OCR reference numbers built from them. They also split and
 * count words in delimited text, match text against ';' or '|' separated wildcard patterns, and
 * sort ListView and ComboBox contents in place. Both sort routines order values through
 * CompareStrings, which tries numbers, then optionally dates, then text, and the ListView sort
 * copies rows through CloneListViewItem. CreateOCR ends by calling GetLuhn, and several routines
 * read form fields such as strDecimal, selectedLanguage, mainDirectory and the ocr settings, which
 * must be set before they run.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Net.Mail;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListOrderService : System.Windows.Forms.Form
    {
        #region "File handling"
        /// <summary>
        /// Returns true only when the first length-prefixed string read by BinaryReader.ReadString
        /// is exactly "Users". A missing, unreadable or too short file lands in the catch and gives
        /// false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream file = null;

            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(file);
                if (reader.ReadString() != "Users")
                {
                    file.Close();
                    return false;
                }
                file.Close();
            }
            catch (Exception e)
            {
                // If the FileStream constructor itself threw, file is still null and Close throws
                // as well; this inner catch swallows that so the method still returns false.
                try
                {
                    file.Close();
                }
                catch (Exception e2)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts any file whose first stored string begins with "Settings", so text after those
        /// eight characters is allowed. A first string shorter than eight characters makes
        /// Substring throw, and the result is false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream file = null;

            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(file);
                if (reader.ReadString().Substring(0, 8) != "Settings")
                {
                    file.Close();
                    return false;
                }
                file.Close();
            }
            catch (Exception e)
            {
                try
                {
                    file.Close();
                }
                catch (Exception e2)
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
        /// Writes to mainDirectory + "Ekonomi.bin" with FileMode.Create, which replaces an existing
        /// file, so mainDirectory must already end with a path separator.
        /// </summary>
        private bool SaveFileSettings()
        {
            // The file is opened outside the try, so a failure to create it raises to the caller
            // instead of returning false.
            FileStream file = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(file);
            try
            {
                // Two length-prefixed strings are stored in this order: the flag as "True" or
                // "False", then the settings file name. A reader must consume them in the same
                // order.
                writer.Write(Convert.ToString(useAdvancedFileSettings));
                writer.Write(fileNameFileSettings);
            }
            catch (Exception e)
            {
                return false;
            }

            file.Close();
            return true;
        } /* SaveFileSettings */
        /// <summary>
        /// Returns "" for a null or empty fileName, and the name unchanged when extension is empty.
        /// Dots are stripped from extension, so ".txt" and "txt" act the same. Example:
        /// "report.old.csv" with "txt" gives "report.txt" when removeOtherExtensions is true and
        /// "report.old.csv.txt" when it is false.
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

            if (removeOtherExtensions == true)
            {
                int i = default(int);

                // Cuts at the first dot anywhere in the string, directory part included, and drops
                // everything after it, not just the last extension.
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

        #endregion File handling
        /* Calculates checksum with "luhn algoritm" - Returns true if ssn is valid */
        private bool CheckLuhn(string strValue)
        {
            int length = strValue.Length;
            short i;
            short value = 0;
            short sum = 0;

            // Weights alternate 1, 2, 1, 2 starting from the rightmost character, which is the
            // check digit itself.
            i = 1;

            // remove minus sign and space
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (length = strValue.Length; length >= 1; length += -1)
            {
                try
                {
                    // A non-digit character makes ToInt16 throw, and the string is then reported
                    // invalid. Products above 9 are reduced by 9 below, which equals adding their
                    // two digits, for example 8*2=16 becomes 7.
                    value = System.Convert.ToInt16(System.Convert.ToInt16(strValue.Substring(length - 1, 1)) * i);
                }
                catch (Exception e)
                {
                    return false;
                }

                if (value > 9)
                {
                    sum = (short)(sum + value - 9);
                }
                else
                {
                    sum = (short)(value + sum);
                }

                // The weight toggles between 1 and 2: reaching 3 resets it to 1.
                i = (short)(i + 1);
                if (i == 3)
                {
                    i = 1;
                }
            }

            // Valid when the weighted sum is a multiple of 10. Example "18": 8*1=8, 1*2=2, sum 10,
            // so true. A string that is empty after removing separators sums to 0 and also returns
            // true.
            return (Convert.ToString(sum).EndsWith("0") == true);
        } /* CheckLuhn */
        /* Calculates checksum with "luhn algoritm" */
        private string GetLuhn(string strValue)
        {
            int length = strValue.Length;
            short i;
            short sum = 0;
            short value = 0;

            i = 2; // Right to left

            // Remove minus sign and space
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            // The rightmost input digit gets weight 2 because the digit returned here is appended
            // after it and takes weight 1 in CheckLuhn.
            for (length = strValue.Length; length >= 1; length += -1)
            {
                try
                {
                    value = System.Convert.ToInt16(System.Convert.ToInt16(strValue.Substring(length - 1, 1)) * i);
                }
                catch (Exception e)
                {
                    // Any non-digit character gives "E" in place of a digit, and CreateOCR appends
                    // whatever is returned.
                    return "E";
                }

                if (value > 9)
                {
                    sum = (short)(sum + value - 9);
                }
                else
                {
                    sum = (short)(value + sum);
                }

                i = (short)(i + 1);
                if (i == 3)
                {
                    i = 1;
                }
            }

            string sum2 = Convert.ToString(sum);
            string temp = sum2.Substring(sum2.Length - 1, 1);
            // The check digit is 10 minus the last digit of the sum, with 10 folded to 0. Example
            // "7992739871": the weighted sum is 67, its last digit is 7, and the result is "3".
            i = (short)(10 - System.Convert.ToInt16(temp));

            if (i == 10)
            {
                i = 0;
            }

            return Convert.ToString(i);
        } /* GetLuhn */
        /* Sorts the listview by the column indexColumn, ascending or descending */
        private void SortListView(
    System.Windows.Forms.ListView listView, short indexColumn, bool ascending)
        {
            // Insertion sort into a side array: each source row is copied into tempListViewItem at
            // the position where it belongs, and the ListView is then refilled from that array.
            // Nothing happens for an empty list.
            int i = listView.Items.Count;
            if (i >= 1)
            {
                string tempValue;
                int length;
                int count;
                // The subitem count is taken from the first row only. indexColumn must be below
                // it, because every source and placeholder row is indexed with it.
                short NoOfSubItems = (short)listView.Items[0].SubItems.Count;
                bool tryDouble = true, tryDate = true;
                string tempValue2;
                int j = default(int);
                ListViewItem[] tempListViewItem;
                int ct = default(int);
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Automatic sorting is turned off so the rows re-added below keep the order built
                // here.
                listView.Sorting = System.Windows.Forms.SortOrder.None;

                // "%&" marks an empty slot in the side array; a slot whose sort column still holds
                // it has not been filled yet.
                tempValue2 = "%&";
                tempListViewItem = new ListViewItem[i];

                for (j = 0; j < i; j++)
                {
                    tempListViewItem[j] = new ListViewItem();
                    tempListViewItem[j].Text = tempValue2;
                    // Each placeholder row gets its text plus NoOfSubItems extra subitems, one
                    // more than a source row has. CloneListViewItem's Count - 1 bound relies on
                    // this.
                    for (ct = NoOfSubItems; ct > 0; ct += -1)
                    {
                        tempListViewItem[j].SubItems.Add(tempValue2);
                    }
                }
                int countErrors = 0;
                int countErrorsDate = 0;
                // For each source row, the inner loop walks the rows already placed until it finds
                // the new row's position. Placed rows always form a prefix of the array, because
                // rows are inserted only into that prefix or into the first empty slot.
                for (count = 0; count < i; count++)
                {
                    for (j = 0; j < i; j++)
                    {
                        // Ascending compares the source row against the slot; descending swaps the
                        // operands. In both cases a negative result means the new row goes before
                        // the slot's row. Equal values are not negative, so a new row lands after
                        // rows it ties with and ties keep their original order.
                        if (ascending == true)
                        {
                            tempValue = listView.Items[count].SubItems[indexColumn].Text;
                            tempValue2 = tempListViewItem[j].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            tempValue = tempListViewItem[j].SubItems[indexColumn].Text;
                            tempValue2 = listView.Items[count].SubItems[indexColumn].Text;
                        }
                        // Read from the slot before any decimal rewriting, so the "%&" checks
                        // below see the raw slot text.
                        string firstCharTempValue2 = tempListViewItem[j].SubItems[indexColumn].Text;

                        if (tryDouble == true)
                        {
                            try
                            {
                                // Decimal separators are normalized to strDecimal only in the
                                // working copies, and only while numeric sorting is still being
                                // tried. The changed values are also what CompareStrings receives.
                                if (strDecimal == ".")
                                {
                                    tempValue = tempValue.Replace(",", ".");
                                    tempValue2 = tempValue2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    tempValue = tempValue.Replace(".", ",");
                                    tempValue2 = tempValue2.Replace(".", ",");
                                }
                                // Numeric parsing of the source row's value is tested once per row
                                // (j == 0). After three failed rows tryDouble is cleared for the
                                // rest of the sort, and from then on values compare as dates or
                                // text.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? tempValue : tempValue2);
                            }
                            catch (Exception EX2)
                            {
                                countErrors++;
                                if (countErrors > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }
                        // Dates follow the same rule: one parse attempt per source row, and three
                        // failures turn date comparison off for the remaining rows.
                        if (tryDate == true && j == 0)
                        {

                            try
                            {
                                DateTime dDateValue = Convert.ToDateTime(ascending ? tempValue : tempValue2);
                            }
                            catch (Exception e)
                            {
                                countErrorsDate++;
                                if (countErrorsDate > 2)
                                {
                                    tryDate = false;
                                }
                            }
                        }




                        // Insert: rows from j onward shift one slot right, then the source row is
                        // copied into slot j. The last slot, which is overwritten, is still empty
                        // while rows remain to place. Setting j past the end leaves the inner
                        // loop.
                        if (CompareStrings(tempValue, tempValue2, tryDouble, tryDate) < 0 && firstCharTempValue2 != "%&")
                        {
                            for (length = i - 1; length > j; length += -1)
                            {
                                CloneListViewItem(tempListViewItem[length], tempListViewItem[length - 1]);
                            }
                            CloneListViewItem(tempListViewItem[j], listView.Items[count]);
                            j = i + 1;
                        }
                        else if (firstCharTempValue2 == "%&")
                        {
                            // Reaching the first empty slot means the new row sorts after every
                            // placed row, so it is stored there.
                            CloneListViewItem(tempListViewItem[j], listView.Items[count]);
                            j = i + 1;
                        }


                    }
                }
                // The control is refilled with the placeholder rows, so only the text and subitem
                // texts survive the sort; other properties of the original rows are not carried
                // over.
                listView.Items.Clear();
                for (ct = 0; ct < i; ct++)
                {
                    listView.Items.Add((System.Windows.Forms.ListViewItem)tempListViewItem[ct]);
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;


            }
        } /* SortListView */
        /* Copies the text and sub items of item2 into item1 */
        private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                int i = default(int);

                // The loop stops at item1's Count - 1. For SortListView's placeholder rows that
                // equals the source row's subitem count, including subitem 0, which mirrors Text.
                // Any index error is swallowed by the empty catch, leaving item1 partly copied.
                for (i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception e)
            {
            }
        } /* CloneListViewItem */
        /* Sorts the combobox ascending or descending */
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
        {
            // Same insertion scheme as SortListView, but on strings. The ComboBox is cleared and
            // refilled with each item's ToString text, so non-string items come back as strings.
            int i = comboBox.Items.Count;
            if (i >= 1)
            {
                string tempValue;
                string[] tempComboBoxItem;
                int length, j, ct;
                string tempValue2;
                int count;
                bool tryDouble = true, tryDate = true;
                tempValue2 = "%&";
                tempComboBoxItem = new string[i];

                for (j = 0; j < i; j++)
                {
                    tempComboBoxItem[j] = tempValue2;
                }

                int countErrors = 0;
                int countErrorsDate = 0;
                for (count = 0; count < i; count++)
                {
                    for (j = 0; j < i; j++)
                    {
                        if (ascending == true)
                        {
                            tempValue = comboBox.Items[count].ToString();
                            tempValue2 = tempComboBoxItem[j];
                        }
                        else
                        {
                            tempValue = tempComboBoxItem[j];
                            tempValue2 = comboBox.Items[count].ToString();
                        }
                        string firstCharTempValue2 = tempComboBoxItem[j];

                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    tempValue = tempValue.Replace(",", ".");
                                    tempValue2 = tempValue2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    tempValue = tempValue.Replace(".", ",");
                                    tempValue2 = tempValue2.Replace(".", ",");
                                }
                                if (j == 0)
                                    Convert.ToDouble(ascending ? tempValue : tempValue2);
                            }
                            catch (Exception e)
                            {
                                countErrors++;
                                if (countErrors > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }

                        // This date parse runs on every inner pass and always on tempValue, which
                        // in descending mode is the slot text. It does not affect ordering,
                        // because the comparison below uses the three-argument CompareStrings,
                        // which passes tryDate as false.
                        if (tryDate == true)
                        {

                            try
                            {
                                DateTime dDateValue = Convert.ToDateTime(tempValue);
                            }
                            catch (Exception e)
                            {
                                countErrorsDate++;
                                if (countErrorsDate > 2)
                                {
                                    tryDate = false;
                                }
                            }
                        }



                        if (CompareStrings(tempValue, tempValue2, tryDouble) < 0 && firstCharTempValue2 != "%&")
                        {
                            for (length = i - 1; length > j; length += -1)
                            {
                                tempComboBoxItem[length] = tempComboBoxItem[length - 1];
                            }
                            tempComboBoxItem[j] = comboBox.Items[count].ToString();
                            j = i + 1;
                        }
                        else if (firstCharTempValue2 == "%&")
                        {
                            tempComboBoxItem[j] = comboBox.Items[count].ToString();
                            j = i + 1;
                        }
                    }
                }
                comboBox.Items.Clear();
                for (ct = 0; ct < i; ct++)
                {
                    comboBox.Items.Add(tempComboBoxItem[ct]);
                }
            }
        } /* SortComboBox */
        /// <summary>
        /// Counts a one-character divider in the trimmed phrase and adds one: "a,b,c" gives 3, and
        /// an empty phrase gives 1. A longer divider never equals a single character, so it yields
        /// 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int counter = default(int);
            int i = default(int);

            counter = 0;
            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    counter++;
                }
            }

            return counter + 1;

        }

        /// <summary>
        /// Counts single spaces plus one after trimming, and returns 0 for an empty phrase.
        /// Repeated spaces each count, so "a  b" gives 3, which is why GetWords(string) resizes its
        /// array.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;
            int counter = default(int);
            int i = default(int);

            counter = 0;
            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    counter++;
                }
            }
            return counter + 1;
        }
        /// <summary>
        /// Splits on a single-character divider and trims each word. The numWords
        /// == 0 branch is never taken, because CountWords returns at least 1.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // Example "a, b ,c" with ",": CountWords gives 3, and each divider closes the text
            // since the previous one. The tail after the last divider fills the final slot, giving
            // "a", "b", "c". A trailing divider leaves "" as the last entry.
            phrase = phrase.Trim();
            string[] words;
            int charpos;
            int start;
            short numWords = (short)CountWords(phrase, divider);
            if (numWords == 0)
            {
                return new string[]{ "" };
            }
            words = (string[])(new string[numWords]);
            int i = default(int);
            for (i = 0; i < words.Length; i++)
            {
                words[i] = "";
            }
            int length = 0;
            charpos = -1;
            start = 0;
            int counter = default(int);
            for (counter = 0; counter < phrase.Length; counter++)
            {
                // charpos is the length of the current word up to the character being examined.
                charpos = charpos + 1;
                if (phrase.Substring(counter, 1).Contains(divider) == true)
                {
                    if (charpos >= 0)
                    {
                        words[length] = phrase.Substring(start, charpos);
                        words[length] = words[length].Trim();
                        length = length + 1;
                    }
                    if (length == CountWords(phrase, divider))
                    {
                        return words;
                    }
                    start = (counter + 1);
                    charpos = -1; // -1 because we will increment one step further ahead.
                }
            }
            if (phrase.Length > 0)
            {
                words[length] = phrase.Substring(start, charpos + 1).Trim();
            }
            return words;
        }

        /// <summary>
        /// Splits on single spaces. Repeated spaces produce no empty entries.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            // Example "ab cd": the scan starts at index 1 because a trimmed phrase cannot begin
            // with a space. The space at index 2 closes "ab", and the tail "cd" is stored after
            // the loop.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            int numChars, charpos, start;
            string[] words = (string[])(new string[CountWords(phrase)]);

            numChars = 0;
            charpos = 0;
            start = 0;
            int counter = default(int);

            for (counter = 1; counter < phrase.Length; counter++)
            {
                numChars = numChars + 1;
                if (phrase.Substring(counter, 1).Contains(" ") == true)
                {
                    // numChars is 0 only for a space right after another space, which is how runs
                    // of spaces are skipped.
                    if (numChars != 0)
                    {
                        words[charpos] = phrase.Substring(start, numChars);
                        charpos = charpos + 1;
                    }
                    if (charpos == CountWords(phrase))
                    {
                        return words;
                    }

                    start = (counter + 1);
                    numChars = -1; // -1 because we will increment one step further ahead.
                }
            }

            words[charpos] = phrase.Substring(start, numChars + 1);
            // Drops the slots CountWords reserved for extra spaces. A one-character phrase skips
            // the loop and returns just that character.
            Array.Resize(ref words, charpos + 1);

            return words;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and still
        /// returns None.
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
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            return UserAccess.None;
        }
        /// <summary>
        /// The same count as CountWords with ';' as the divider: separators plus one, so "a;b"
        /// gives 2 and "" gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int counter = default(int);
            int i = default(int);

            counter = 0;
            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    counter++;
                }
            }

            return counter + 1;
        } /* CountServerStrings */
        /// <summary>
        /// Splits a ';'-separated list of server entries. Every entry is trimmed.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Unlike GetWords(string), empty entries are kept: "a;;b" gives "a", "", "b", and a
            // trailing ';' gives a final "". Scanning begins at index 1, so a ';' in the first
            // position is not treated as a separator.
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            string[] words = new string[CountServerStrings(phrase)];


            int numChars, charpos, start;

            numChars = 0;
            charpos = 0;
            start = 0;
            int counter = default(int);

            for (counter = 1; counter < phrase.Length; counter++)
            {
                numChars = numChars + 1;
                if (phrase.Substring(counter, 1).Contains(";") == true)
                {
                    if (numChars >= 0)
                    {
                        words[charpos] = phrase.Substring(start, numChars);
                        words[charpos] = words[charpos].Trim();
                        charpos = charpos + 1;
                    }
                    if (charpos == CountServerStrings(phrase))
                    {
                        return words;
                    }
                    start = counter + 1;
                    numChars = -1; // -1 because we will increment one step further ahead.
                }
            }

            words[charpos] = phrase.Substring(start, numChars + 1).Trim();

            return words;
        } /* GetServerStringArray */
        /// <summary>
        /// Compares as numbers when tryDouble is set. If a number parse fails, dates are tried next
        /// when tryDate is set, then text. The result is -1/0/1 for numbers and dates, and the sign
        /// of String.Compare for text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // converts to double or date
            if (tryDouble == true)
            {
                try
                {
                    double d1, d2;
                    d1 = Convert.ToDouble(string1);
                    d2 = Convert.ToDouble(string2);

                    if (d1 < d2)
                    {
                        return -1;
                    }
                    else if (d1 > d2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception e)
                {
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime d1, d2;
                    d1 = Convert.ToDateTime(string1);
                    d2 = Convert.ToDateTime(string2);

                    if (d1 < d2)
                    {
                        return -1;
                    }
                    else if (d1 > d2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception e)
                {
                }
            }

            // String.Compare is culture-sensitive here, and its result is cast to short.
            return (short)(String.Compare(string1, string2));
        } /* CompareStrings */

        /// <summary>
        /// Overload that never compares as dates.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Returns true when strCheck matches any pattern in strSubStrings, split on ';' or '|'.
        /// "%" alone matches anything, "abc%" means starts with, "%abc" means ends with, "%abc%"
        /// means contains, and a pattern without '%' must equal strCheck exactly. Tests are
        /// case-sensitive, and a '%' only in the middle matches nothing. Example: "Nor%|%AB"
        /// matches "Norway". Blank input on either side returns false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                string[] subStrings;
                int i;
                int countChar;
                short count;
                int countSubStrings;
                short startChar;
                int numSubStrings = 1;


                // The last character is not counted, so a trailing separator does not add an extra
                // empty pattern.
                for (countChar = 0; countChar < strSubStrings.Length - 1; countChar++)
                {
                    if (strSubStrings.Substring(countChar, 1) == ";" || strSubStrings.Substring(countChar, 1) == "|")
                    {
                        numSubStrings++;
                    }
                }


                subStrings = new string[numSubStrings];
                countSubStrings = 0;
                for (countSubStrings = 0; countSubStrings < subStrings.Length; countSubStrings++)
                {
                    subStrings[countSubStrings] = "";
                }
                count = 0;
                startChar = 0;
                // Two separators are appended so the final pattern is always terminated. The loop
                // breaks once the counted number of patterns is filled, ignoring the extra ones.
                strSubStrings = strSubStrings + ";";
                strSubStrings = strSubStrings + ";";
                for (countChar = 0; countChar < strSubStrings.Length - 1; countChar++)
                {
                    if (strSubStrings.Substring(countChar, 1) == ";" || strSubStrings.Substring(countChar, 1) == "|")
                    {
                        subStrings[count] = strSubStrings.Substring(startChar, countChar - startChar).Trim();

                        startChar = (short)(countChar + 1);
                        count++;
                        if (count == subStrings.Length)
                        {
                            break;
                        }
                    }
                }

                for (i = 0; i < subStrings.Length; i++)
                {
                    if (subStrings[i] == "%")
                    {
                        return true;
                    }
                    else if (subStrings[i].Replace("%", "").Length > 0 && subStrings[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        // Only patterns whose text without '%' is non-empty and no longer than
                        // strCheck reach these tests; the others are skipped.
                        if (!subStrings[i].Contains("%") && subStrings[i] == strCheck)
                        {
                            return true;
                        }
                        else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%" && subStrings[i].Substring(0, 1) == "%")
                        {
                            subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);
                            if (strCheck.Contains(subStrings[i]) || strCheck == subStrings[i])
                            {
                                return true;
                            }
                        }
                        else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%")
                        {
                            subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);
                            if (subStrings[i].Length <= strCheck.Length)
                            {
                                string tempSubString = subStrings[i];
                                if (strCheck.Substring(0, tempSubString.Length) == tempSubString)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (subStrings[i].Substring(0, 1) == "%")
                        {
                            subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 1);
                            if (subStrings[i].Length <= strCheck.Length)
                            {
                                string tempSubString = subStrings[i];
                                if (strCheck.Substring(strCheck.Length - subStrings[i].Length, tempSubString.Length) == tempSubString)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        } /* CheckStringForSubstrings */
        /// <summary>
        /// Builds a reference number from the three parts, placed by their ocr...Order settings.
        /// The values 1, 2 and 3 set the position; any other value leaves that part out, and parts
        /// sharing a position keep the order customer, bill, organisation. The number is padded to
        /// minimumOcrNumber and cut to maximumOcrNumber, then its last two characters are replaced
        /// with a length digit and a Luhn check digit. Returns "0" when ocrUse is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }

            string OCR = "";
            if (ocrCustomerNumberOrder == 1)
            {
                OCR += customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                OCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                OCR += organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                OCR += customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                OCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                OCR += organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                OCR += customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                OCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                OCR += organisationNumber;
            }

            // Padding takes characters from the start of fillOcrNumber first and, if the number is
            // still short, zeros from the string below.
            if (OCR.Length < minimumOcrNumber)
            {
                short temp = (short)(minimumOcrNumber - OCR.Length);
                if (temp > fillOcrNumber.Length)
                {
                    temp = (short)fillOcrNumber.Length;
                }
                OCR += fillOcrNumber.Substring(0, temp);
            }
            if (OCR.Length < minimumOcrNumber)
            {
                string temp = "0000000000000000000000000000000000000000";
                OCR += temp.Substring(0, minimumOcrNumber - OCR.Length);
            }
            short modNumber = System.Convert.ToInt16(maximumOcrNumber);
            // The number is cut to at most maximumOcrNumber characters before the two control
            // digits replace its end.
            if (OCR.Length > modNumber)
            {
                OCR = OCR.Substring(0, modNumber);
            }

            // The length digit is the last digit of the final length, which includes both control
            // digits: for lengths 1 to 99, length 8 gives "8" and length 12 gives "2". At least
            // two characters are needed here for the Substring that drops them. Example: customer
            // "123" at order 1, bill "45" at order 2, an empty fillOcrNumber, minimum 8 and a
            // larger maximum. "12345" is padded to "12345000" and trimmed to "123450"; "8" is
            // added, and GetLuhn("1234508") appends "8", giving "12345088".
            string tempCheck = Convert.ToString(OCR.Length);
            if (tempCheck.Length > 1)
            {
                tempCheck = tempCheck.Substring(1, 1);
            }
            OCR = OCR.Substring(0, OCR.Length - 2);
            OCR += tempCheck;
            OCR += GetLuhn(OCR);
            return OCR;
        } /* CreateOCR */
        #region "Path functions"
        /// <summary>
        /// Apostrophes and asterisks are removed from any path. When fileName is true, ':', '\',
        /// '/', '?', '"', '&lt;', '&gt;' and '|' are removed too, so a whole path passed this way
        /// collapses into one name: "C:\a/b?.txt" becomes "Cab.txt".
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
            return path;
        } /* RemoveInvalidPathChar */
        /// <summary>
        /// Returns true at once for an existing directory. With createPath true it asks the user in
        /// the language chosen by selectedLanguage, where an unknown code uses the last branch's
        /// text. On Yes it creates the directory, showing an error and returning false if creation
        /// throws. With createPath false it only reports the path as invalid and returns false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            if (createPath == true)
            {
                string question, error;

                if (selectedLanguage == "en")
                {
                    question = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                // The question box is owned by this form; a No answer returns false without
                // creating anything.
                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    DirectoryInfo dir = System.IO.Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception e)
                {
                    if (selectedLanguage == "en")
                    {
                        error = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        error = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        error = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        error = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        error = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(error, GetMessageTitle(error), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string temp;
                if (selectedLanguage == "en")
                {
                    temp = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    temp = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    temp = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    temp = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    temp = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(temp, GetMessageTitle(temp), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        } /* ValidPath */

        /// <summary>
        /// Counterpart of ValidPath without messages: returns true for an existing directory or one
        /// created here, and Directory.CreateDirectory also creates missing parent directories. Any
        /// exception gives false.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            try
            {
                DirectoryInfo dir = System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        } /* CreatePath */
        #endregion
    }

}
