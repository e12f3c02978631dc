/*
 * Checks the tag string at the start of Users and Settings binary files, writes the file settings,
 * cleans file names, and checks or creates directories for the ErrorReport form. It also computes
 * and validates Luhn check digits, builds OCR payment references from them, sorts ListView and
 * ComboBox contents, matches text against "%" wildcard patterns and splits text into words. The
 * two sort methods share one slot-insertion scheme and both call CompareStrings, which tries
 * numbers, then dates, then culture text; SortListView copies rows through CloneListViewItem.
 * CreateOCR ends with GetLuhn, whose digits CheckLuhn accepts, and the word and server-string
 * splitters size their arrays with the matching counting methods. Form fields such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr settings are read here but not assigned.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
    public partial class ErrorReport : Form
    {
        // GENERAL 

        private bool LoadUsersTest(String fileName)
        {
            // Returns true only when the file opens for reading and the first string BinaryReader
            // reads through its length prefix is exactly "Users"; a missing, unreadable, empty or
            // differently tagged file gives false.
            FileStream fileTest = null;
            String teststring = "";

            try
            {
                fileTest = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader readerTest = new BinaryReader(fileTest);
                // ReadString throws EndOfStreamException on an empty or truncated file, which the
                // catch below turns into false.
                teststring = readerTest.ReadString();
                if (teststring != "Users")
                {
                    fileTest.Close();
                    return false;
                }
                else
                {
                    fileTest.Close();
                }
            }
            catch (Exception)
            {
                // If the FileStream constructor itself failed, fileTest is still null and Close
                // throws; the inner empty catch absorbs that so the method still returns false.
                try { fileTest.Close(); }
                catch (Exception) { }
                return false;
            }

            return true;
        }
        /// <summary>
        /// Works like LoadUsersTest but only checks that the first stored string begins with
        /// "Settings", so "Settings" followed by more text also passes.
        /// </summary>
        private bool LoadSettingsTest(String fileName)
        {
            FileStream fileTest = null;
            BinaryReader readerTest;
            String teststring = "";

            try
            {
                fileTest = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                readerTest = new BinaryReader(fileTest);
                teststring = readerTest.ReadString();
                // A first string shorter than eight characters makes Substring throw, which lands
                // in the catch and gives false rather than letting a length error reach the
                // caller.
                if (teststring.Substring(0, 8) != "Settings")
                {
                    fileTest.Close();
                    return false;
                }
                else
                {
                    fileTest.Close();
                }
            }
            catch (Exception)
            {
                try { fileTest.Close(); }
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
        /// Overwrites mainDirectory + "Ekonomi.bin" with two length-prefixed strings: the
        /// advanced-settings flag as "True" or "False", then the file name setting. Anything
        /// reading the file must take them in that order.
        /// </summary>
        private bool SaveFileSettings()
        {
            // mainDirectory is joined without a separator, so it has to end with one for the file
            // to land inside that directory. FileMode.Create truncates an existing file, and
            // because the stream is opened outside the try, an open failure propagates to the
            // caller instead of returning false.
            FileStream settingsFile = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(settingsFile);

            try
            {
                writer.Write(useAdvancedFileSettings.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            settingsFile.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for an empty file name and the name unchanged for an empty extension;
        /// otherwise every dot is dropped from the extension before it is appended after a single
        /// dot.
        /// </summary>
        private String SetFileNameExtension(String fileName, String extension, bool removeOtherExtensions)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (String.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            // Stripping dots lets callers pass either "txt" or ".txt" without ending up with
            // "..txt".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // The cut happens at the first dot, so "report.2020.old" with "txt" becomes
                // "report.txt", while with removeOtherExtensions false it becomes
                // "report.2020.old.txt".
                for (int t = 0; t < fileName.Length; t++)
                {
                    if (fileName.Substring(t, 1) == ".")
                    {
                        fileName = fileName.Substring(0, t);
                        break;
                    }
                }
            }
            return fileName + "." + extension;
        }

        /// <summary>
        /// Validates a number that already ends with its Luhn check digit. Dashes and spaces are
        /// removed, and digits are weighted 1, 2, 1, 2 from the rightmost. Any product above 9 has
        /// 9 taken off, and the number is valid when the sum ends in 0. Example "18": 8 times 1
        /// gives 8, 1 times 2 gives 2, sum 10, so true.
        /// </summary>
        private bool CheckLuhn(String strValue)
        {
            int strLength = strValue.Length;
            short multi = 1;
            short carry = 0;
            short i;
            short number = 0;

            multi = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;

            // Walking right to left puts weight 1 on the check digit itself, which is what
            // separates this loop from the one in GetLuhn.
            for (i = (short)strLength; i >= 1; i--)
            {
                try
                {
                    number = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * multi);
                }
                catch (Exception)
                {
                    // Any character that is not a digit after the dash and space removal makes
                    // Convert.ToInt16 throw, and the whole number is reported invalid.
                    return false;
                }
                if (number > 9)
                {
                    carry = (short)(carry + number - 9);
                }
                else
                {
                    carry = (short)(number + carry);
                }

                multi = (short)(multi + 1);
                if (multi == 3)
                {
                    multi = 1;
                }
            }

            // An empty or all-separator input never enters the loop, leaves carry at 0 and
            // therefore counts as valid.
            if ((Convert.ToString(carry).EndsWith("0")) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue and returns it as a one-character
        /// string, or "E" when a non-digit remains after removing dashes and spaces. CreateOCR uses
        /// it for the last digit of the reference, and a number with this digit appended passes
        /// CheckLuhn.
        /// </summary>
        String GetLuhn(String strValue)
        {
            int strLength = strValue.Length;
            short multi = 1;
            short carry = 0;
            short i;
            short number = 0;
            String mstrString;
            // The weighting starts at 2 because the rightmost digit here will sit second from the
            // right once the check digit is appended.
            multi = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;

            for (i = (short)strLength; i >= 1; i--)
            {
                try
                {
                    number = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * multi);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (number > 9)
                {
                    carry = (short)(carry + number - 9);
                }
                else
                {
                    carry = (short)(number + carry);
                }

                multi = (short)(multi + 1);
                if (multi == 3)
                {
                    multi = 1;
                }
            }

            mstrString = Convert.ToString(carry);
            mstrString = mstrString.Substring(mstrString.Length - 1, 1);
            // Takes the last digit of the sum and subtracts it from 10; a sum ending in 0 gives
            // 10, which the return maps to 0. Example "1": 1 times 2 is 2, 10 minus 2 gives "8",
            // and "18" then validates.
            i = (short)(10 - Convert.ToInt16(mstrString));

            return Convert.ToString(i == 10 ? 0 : i);
        }

        /// <summary>
        /// Reorders the rows of listView by the text in column indexColumn using an insertion sort.
        /// Each source row is compared against the already filled slots of tempItems and copied
        /// into the first slot where it belongs, shifting later slots down. Comparison goes through
        /// CompareStrings, and the filled array then replaces the list's contents.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {

            int i, j;
            String strText1;
            String strText2;


            ListViewItem[] tempItems;

            int itemsAmount = listView.Items.Count;

            bool canSortDouble = true;

            bool canSortDate = true;

            if (itemsAmount >= 1)
            {
                // The column count comes from the first row only. The sort column index must exist
                // in every row, since reading SubItems[indexColumn] below is not guarded.
                short columnCount = (short)listView.Items[0].SubItems.Count;

                // Turning off the control's own sorting keeps it from reordering the rows when
                // they are added back at the end.
                listView.Sorting = SortOrder.None;

                // The wait cursor is set back to Default at the end of this block.
                this.Cursor = Cursors.WaitCursor;

                // "%&" marks a slot as not yet filled; a slot counts as empty when its text in the
                // sort column equals this marker.
                String strEmpty = "%&";
                tempItems = new ListViewItem[itemsAmount];

                for (i = 0; i < itemsAmount; i++)
                {
                    tempItems[i] = new ListViewItem();

                    tempItems[i].Text = "%&";
                    // A new ListViewItem already has one subitem for its text, so each placeholder
                    // ends with columnCount + 1 subitems. CloneListViewItem copies only the first
                    // Count - 1 of them, which covers all columnCount source subitems.
                    for (uint u = (uint)columnCount; u > 0; u--)
                    {
                        tempItems[i].SubItems.Add("%&");
                    }
                }

                int doubleErrorCounter = 0;
                int dateErrorCounter = 0;
                for (i = 0; i < itemsAmount; i++)
                {
                    for (j = 0; j < itemsAmount; j++)
                    {
                        // For descending order the source row and the slot swap operands, so the
                        // same "less than" test places a row before slots whose value is smaller
                        // than its own.
                        if (ascending == true)
                        {
                            strText1 = listView.Items[i].SubItems[(int)indexColumn].Text;
                            strText2 = tempItems[j].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            strText2 = listView.Items[i].SubItems[(int)indexColumn].Text;
                            strText1 = tempItems[j].SubItems[(int)indexColumn].Text;
                        }


                        String strEmptyTest = tempItems[j].SubItems[(int)indexColumn].Text;

                        if (canSortDouble == true)
                        {
                            try
                            {
                                // strText1 and strText2 get the separator normalised to strDecimal.
                                if (strDecimal == ".")
                                {
                                    // The replacements affect only these comparison copies, never
                                    // the stored row text; with strDecimal "." a value "1,5" is
                                    // compared as "1.5".
                                    strText1 = strText1.Replace(",", ".");
                                    strText2 = strText2.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    strText1 = strText1.Replace(".", ",");
                                    strText2 = strText2.Replace(".", ",");
                                }


                                // Only the j == 0 pass parses, so each source row's own sort text
                                // (strText1 when ascending, strText2 when descending) is tested
                                // once per row rather than once per slot.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? strText1 : strText2); // Exception if not possible

                            }
                            catch (Exception)
                            {
                                doubleErrorCounter = doubleErrorCounter + 1;
                                // Numeric comparison is dropped after the third failed row, so a
                                // column with at most two non-numeric entries is still sorted as
                                // numbers; rows placed before the switch keep their positions.
                                if (doubleErrorCounter > 2)
                                {
                                    canSortDouble = false;
                                }
                            }
                        }

                        // Date detection follows the same rule: from the third row that does not
                        // parse as a date, CompareStrings stops trying dates.
                        if (canSortDate == true && j == 0)
                        {
                            try
                            {
                                DateTime number = Convert.ToDateTime(ascending ? strText1 : strText2); // Exception if not possible

                            }
                            catch (Exception)
                            {
                                dateErrorCounter = dateErrorCounter + 1;
                                if (dateErrorCounter > 2)
                                {
                                    canSortDate = false;
                                }
                            }
                        }

                        // CompareStrings is evaluated before the empty test, so a comparison with
                        // the "%&" marker also runs. Its result is ignored for empty slots, where
                        // the row is placed directly by the branch below.
                        if ((CompareStrings(strText1, strText2, canSortDouble, canSortDate) < 0) && (strEmptyTest != strEmpty))
                        {

                            int k;
                            // Shifting from the end toward j moves each filled slot one place
                            // down. The last slot is still empty at this point because only i rows
                            // have been placed so far, so nothing is overwritten.
                            k = itemsAmount - 1;

                            if (k > j)
                            {
                                do
                                {
                                    CloneListViewItem(tempItems[k], tempItems[k - 1]);
                                    k = k - 1;
                                } while (k > j);
                            }

                            CloneListViewItem(tempItems[j], listView.Items[i]);
                            // Setting j past the end stops the inner loop, so each row is inserted
                            // exactly once. A row is never inserted before an equal value, so rows
                            // with equal keys keep their original relative order.
                            j = itemsAmount + 1;


                        }
                        else if (strEmptyTest == strEmpty)
                        {
                            // Reaching the first empty slot means the row is not smaller than any
                            // placed row, so it goes right after the filled part.
                            CloneListViewItem(tempItems[j], listView.Items[i]);
                            j = itemsAmount + 1;
                        }
                    }
                }

                // The re-added items are the placeholder objects with copied text. Properties
                // other than the text of the item and its subitems, such as Tag or checked state,
                // do not carry over.
                listView.Items.Clear();

                int e;
                for (e = 0; e < itemsAmount; e++)
                {
                    listView.Items.Add(tempItems[e]);
                }

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the text of item2 into item1, destination first: the item text, then subitems 0
        /// to item1.SubItems.Count - 2. Any exception, for example when item2 has fewer subitems,
        /// is swallowed and leaves the remaining subitems of item1 as they were.
        /// </summary>
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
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
            {

            }

        }

        /// <summary>
        /// Returns -1, 0 or 1 for number or date values, and String.Compare's sign for text.
        /// Numbers are tried first. If a number parse fails, dates are tried next when tryDate is
        /// set, then text. The parsing and text comparison follow the current culture.
        /// </summary>
        short CompareStrings(String string1, String string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    // Example: "10" against "9" gives 1 here, whereas the plain text comparison at
                    // the end would put "10" first. If either value fails to parse, the method
                    // moves on to dates.
                    double x1 = Convert.ToDouble(string1);
                    double y1 = Convert.ToDouble(string2);
                    if (x1 < y1)
                    {
                        return -1;
                    }
                    else if (x1 > y1)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                    
                }
                catch
                {
                }
            }

            // Equal numbers return 0 above, so dates and text are reached only when a number parse
            // failed or tryDouble is false.
            if (tryDate == true)
            {
                try
                {
                    DateTime x1 = Convert.ToDateTime(string1);  
                    DateTime y1 = Convert.ToDateTime(string2);
                    if (x1 < y1)
                    {
                        return -1;
                    }
                    else if (x1 > y1)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }

                }
                catch
                {


                }
            }


            // String.Compare can return any negative or positive int, so callers must test the
            // sign rather than compare with -1 or 1.
            return (short)String.Compare(string1, string2);
        }
        /// <summary>
        /// Date comparison is never tried through this overload, so SortComboBox orders by numbers
        /// or text only.
        /// </summary>
        short CompareStrings(String string1, String string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings; patterns
        /// are separated by ";" or "|" and trimmed. A "%" at the start, end or both ends means
        /// ends-with, starts-with or contains, and a pattern without "%" needs an exact,
        /// case-sensitive match. Blank input on either side gives false.
        /// </summary>
        bool CheckStringForSubstrings(String strCheck, String strSubStrings)
        {
            if ((String.IsNullOrEmpty(strSubStrings.Trim()) == false) && (String.IsNullOrEmpty(strCheck.Trim()) == false))
            {
                strCheck = strCheck.Trim();
                String[] arSubStrings;
                int i;
                short arPointer = 0;
                short startPosition = 0;
                int subStringsCount = 1;
                // The last character is not examined, so a trailing separator does not add an
                // entry: "a;b;" gives two patterns.
                for (int r = 0; r < strSubStrings.Length - 1; r++)
                {
                    if (strSubStrings.Substring(r, 1) == ";" || strSubStrings.Substring(r, 1) == "|")
                    {
                        subStringsCount = subStringsCount + 1;
                    }
                }

                arSubStrings = new String[subStringsCount];

                for (int k = 0; k < arSubStrings.Length; k++)
                {
                    arSubStrings[k] = "";
                }

                // Appending ";;" guarantees that the final pattern is followed by a separator
                // inside the range the next loop inspects, since that loop also stops before the
                // last character.
                strSubStrings = strSubStrings + ";;";

                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        arSubStrings[arPointer] = strSubStrings.Substring(startPosition, i - startPosition).Trim();
                        startPosition = (short)(i + 1);
                        arPointer = (short)(arPointer + 1);
                        // The break stops once the array is full, so the extra separators from the
                        // ";;" suffix never write past its end.
                        if (arPointer == arSubStrings.Length)
                        {
                            break;
                        }
                    }
                }


                for (i = 0; i < arSubStrings.Length; i++)
                {
                    // A lone "%" matches any non-blank strCheck.
                    if (arSubStrings[i] == "%") // only placeholder
                    {
                        return true;
                    }

                    // Patterns whose text without "%" is empty, such as "%%", or longer than
                    // strCheck are skipped. A "%" only in the middle, as in "a%b", enters none of
                    // the branches below and matches nothing. Example: "Invoice 12" with "Inv% |
                    // %99" matches through the "Inv%" prefix.
                    if (arSubStrings[i].Replace("%", "").Length > 0 && arSubStrings[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (arSubStrings[i].Contains("%") == false)
                        {
                            if (arSubStrings[i] == strCheck)
                            {
                                return true;
                            }

                        }
                        else if (arSubStrings[i].Substring(arSubStrings[i].Length - 1, 1) == "%" && arSubStrings[i].Substring(0, 1) == "%")
                        { // %something%

                            // The pattern entry is overwritten with the stripped text; it is not
                            // read again after this iteration.
                            arSubStrings[i] = arSubStrings[i].Substring(1, arSubStrings[i].Length - 2);

                            if (strCheck.Contains(arSubStrings[i]) || strCheck == arSubStrings[i])
                            {
                                return true;
                            }

                        }
                        else if (arSubStrings[i].Substring(arSubStrings[i].Length - 1, 1) == "%")
                        {  // something%

                            arSubStrings[i] = arSubStrings[i].Substring(0, arSubStrings[i].Length - 1);

                            if (arSubStrings[i].Length <= strCheck.Length)
                            {
                                String toCompare = arSubStrings[i];
                                if (strCheck.Substring(0, toCompare.Length) == toCompare)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (arSubStrings[i].Substring(0, 1) == "%")
                        { // %something

                            arSubStrings[i] = arSubStrings[i].Substring(1, arSubStrings[i].Length - 1);

                            if (arSubStrings[i].Length <= strCheck.Length)
                            {

                                String toCompare = arSubStrings[i];
                                // The suffix check compares the last toCompare.Length characters
                                // of strCheck.
                                if (strCheck.Substring(strCheck.Length - arSubStrings[i].Length, toCompare.Length) == toCompare)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }

                return false; // Nothing found.

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds an OCR payment reference, returning "0" when ocrUse is off. Otherwise it joins
        /// customerNumber, billNumber and organisationNumber in the order given by the three order
        /// fields. It pads to minimumOcrNumber, cuts to maximumOcrNumber, and replaces the last two
        /// characters with a length digit and a Luhn check digit from GetLuhn.
        /// </summary>
        private String CreateOCR(String customerNumber, String billNumber , String organisationNumber)
        {

            if (ocrUse == false)
            {
                return "0";
            }

            String newOCR = "";
            // A part is appended once for each position 1, 2 or 3 it is given. A part with any
            // other order value is left out, and parts sharing a position follow the customer,
            // bill, organisation sequence.
            if (ocrCustomerNumberOrder == 1)
            {
                newOCR = newOCR + customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                newOCR = newOCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                newOCR = newOCR + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                newOCR = newOCR + customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                newOCR = newOCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                newOCR = newOCR + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                newOCR = newOCR + customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                newOCR = newOCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                newOCR = newOCR + organisationNumber;
            }


            if (newOCR.Length < minimumOcrNumber)
            { // Fill up to the minimum length
                // Padding first takes characters from the start of fillOcrNumber, at most its
                // whole length; any remaining shortfall is filled with zeros below.
                short numberOfLoopings = (short)(minimumOcrNumber - newOCR.Length);
                if (numberOfLoopings > fillOcrNumber.Length)
                {
                    numberOfLoopings = (short)fillOcrNumber.Length;
                }
                newOCR = newOCR + fillOcrNumber.Substring(0, numberOfLoopings);
            }

            if (newOCR.Length < minimumOcrNumber)
            {

                String extraString = "0000000000000000000000000000000000000000";
                newOCR = newOCR + extraString.Substring(0, minimumOcrNumber - newOCR.Length);
            }
            short cutPos = maximumOcrNumber;
            if (newOCR.Length > cutPos)
            { // cut
                newOCR = newOCR.Substring(0, cutPos);
            }

            // The length digit describes the length after cutting. That is also the final length,
            // because two characters are removed before two are appended. For a two-digit length
            // the second, last digit is used.
            String textLength = Convert.ToString(newOCR.Length);
            if (textLength.Length > 1)
            {
                textLength = textLength.Substring(1, 1);
            }
            newOCR = newOCR.Substring(0, newOCR.Length - 2); // Remove two characters to place length digit and check digit
            newOCR = newOCR + textLength;
            // Example: customer "123" at order 1, bill "4567" at order 2, organisation at order 0,
            // minimum 5 and maximum 25 give "1234567" of length 7. Dropping "67" and adding "7"
            // gives "123457", whose Luhn sum is 26, so the check digit is 4 and the result is
            // "1234574".
            return newOCR + GetLuhn(newOCR);

        }

        // GENERAL
        private String RemoveInvalidPathChar(String path, bool fileName)
        {
            // Removes apostrophes and asterisks from any path. With fileName set it also strips
            // ":", "\", "/", "?", quotes, "<", ">" and "|", so the result holds no directory
            // separators; for example "a:b/c*.txt" becomes "abc.txt". With fileName false the
            // separators and drive colon stay, so a full path keeps its structure.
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
        /// Returns true for an existing directory. Otherwise, with createPath set, it asks the user
        /// in the language chosen by selectedLanguage whether to create the directory and returns
        /// whether creation succeeded. Without createPath it reports the path as invalid and
        /// returns false. Any language code other than the four listed falls through to the Swedish
        /// text.
        /// </summary>
        private bool ValidPath(String path, bool createPath)
        {
            if (Directory.Exists(path))
            {
                return true;
            }

            String message;

            if (createPath == true)
            {
                if (selectedLanguage == "en")
                {
                    message = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                // Answering No returns false without any further message; the question box is
                // owned by this form, while the error boxes below are not.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                        message = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        message = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }


            if (selectedLanguage == "en")
            {
                message = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                message = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Silent counterpart of ValidPath with no prompt or message: true when the directory
        /// exists or could be created.
        /// </summary>
        private bool CreatePath(String path)
        {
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
                return false;
            }
        }

        /// <summary>
        /// Sorts the combo box entries with the same slot-insertion scheme as SortListView, but on
        /// the strings from each item's ToString. After sorting, every entry is a string rather
        /// than the original object.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i, j;
            String strText1;
            String strText2;


            String[] tempItems;

            short itemsAmount = (short)comboBox.Items.Count;

            bool canSortDouble = true;

            bool canSortDate = true;

            if (itemsAmount >= 1)
            {
                String strEmpty = "%&";
                tempItems = new String[itemsAmount];
                for (int u = (int)0; u < itemsAmount; u++)
                {
                    tempItems[u] = strEmpty;
                }

                int doubleErrorCounter = 0;
                int dateErrorCounter = 0;
                for (i = 0; i < itemsAmount; i++)
                {
                    for (j = 0; j < itemsAmount; j++)
                    {
                        if (ascending == true)
                        {
                            strText1 = comboBox.Items[i].ToString();
                            strText2 = tempItems[j];
                        }
                        else
                        {
                            strText2 = comboBox.Items[i].ToString();
                            strText1 = tempItems[j];
                        }

                        String strEmptyTest = tempItems[j];


                        if (canSortDouble == true)
                        {
                            try
                            {
                                // As in SortListView, separators are normalised only in the
                                // comparison copies, and a row's own text is parsed only on its j
                                // == 0 pass.
                                if (strDecimal == ".")
                                {
                                    strText1 = strText1.Replace(",", ".");
                                    strText2 = strText2.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    strText1 = strText1.Replace(".", ",");
                                    strText2 = strText2.Replace(".", ",");
                                }


                                if (j == 0)
                                    Convert.ToDouble(ascending ? strText1 : strText2); // Exception if not possible

                            }
                            catch (Exception)
                            {
                                doubleErrorCounter = doubleErrorCounter + 1;
                                if (doubleErrorCounter > 2)
                                {
                                    canSortDouble = false;
                                }
                            }
                        }

                        // Unlike SortListView, this date check runs for every slot, not only when
                        // j is 0, and always parses strText1.
                        if (canSortDate == true)
                        {
                            try
                            {
                                DateTime number = Convert.ToDateTime(strText1); // Exception if not possible

                            }
                            catch (Exception)
                            {
                                dateErrorCounter = dateErrorCounter + 1;
                                if (dateErrorCounter > 2)
                                {
                                    canSortDate = false;
                                }
                            }
                        }

                        // The three-argument CompareStrings never compares as dates, so entries
                        // compare as numbers while canSortDouble holds and as culture text
                        // otherwise.
                        if ((CompareStrings(strText1, strText2, canSortDouble) < 0) && (strEmptyTest != strEmpty))
                        {

                            int k;
                            k = itemsAmount - 1;

                            if (k > j)
                            {
                                do
                                {
                                    // Slots hold strings, so shifting is a plain move between
                                    // array cells instead of the text copying that SortListView
                                    // needs.
                                    tempItems[k] = tempItems[k - 1];
                                    k = k - 1;
                                } while (k > j);
                            }

                            tempItems[j] = comboBox.Items[i].ToString();
                            j = itemsAmount + 1;


                        }
                        else if (strEmptyTest == strEmpty)
                        {
                            tempItems[j] = comboBox.Items[i].ToString();
                            j = itemsAmount + 1;
                        }
                    }
                }

                // The items are cleared and re-added in slot order, so the list ends with exactly
                // itemsAmount strings.
                comboBox.Items.Clear();

                int e;
                for (e = 0; e < itemsAmount; e++)
                {
                    comboBox.Items.Add(tempItems[e]);
                }
            }
        }


        /// <summary>
        /// Returns one more than the number of divider occurrences in the trimmed phrase, so even
        /// an empty phrase gives 1. Each single character is compared with the divider, so only a
        /// one-character divider can match; "a;b;;c" with ";" gives 4.
        /// </summary>
        private int CountWords(String phrase, String divider)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int words = 0;
            int j;
            for (j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == divider)
                {
                    words = words + 1;
                }
            }
            return words + 1;
        }
        /// <summary>
        /// Counts every space, so "a  b" gives 3 even though it holds two words; GetWords(phrase)
        /// uses this as an upper bound and shrinks its array afterwards. Blank input gives 0.
        /// </summary>
        private int CountWords(String phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int i = phrase.Length;
            int words = 0;
            int j;
            for (j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == " ")
                {
                    words = words + 1;
                }
            }
            return words + 1;
        }

        /// <summary>
        /// Splits the phrase at a single-character divider, trimming each piece.
        /// The array is sized by CountWords, so it has one entry per separator plus one.
        /// </summary>
        private String[] GetWords(String phrase, String divider)
        {
            phrase = phrase.Trim();
            short wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0)
            {
                return new String[] { "" };
            }
            String[] words = new String[wordCount];
            int range = -1;
            int j;
            for (j = 0; j < words.Length; j++)
            {
                words[j] = "";

            }

            int range2 = 0;
            int arrayPointer = 0;

            int i = 0;
            for (i = 0; i < phrase.Length; i++)
            {
                // range is the offset from range2 to the current character, so at a divider it
                // equals the length of the piece before it. Example: "x ; y" gives "x" and "y"
                // after trimming.
                range = range + 1;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (range >= 0)
                    {
                        // Empty pieces are kept, so "a;;b" yields "a", "" and "b", matching the
                        // count from CountWords.
                        words[arrayPointer] = phrase.Substring(range2, range);
                        words[arrayPointer] = words[arrayPointer].Trim();
                        arrayPointer = arrayPointer + 1;

                    }


                    if (arrayPointer == CountWords(phrase, divider))
                    {
                        return words;
                    }
                    range2 = i + 1;
                    range = -1;
                }
            }

            if (phrase.Length > 0)
            {
                // The text after the last divider fills the final slot; a trailing divider leaves
                // that slot as "".
                words[arrayPointer] = phrase.Substring(range2, range + 1).Trim();
            }
            return words;
        }
        /// <summary>
        /// Splits at spaces into words; blank input gives an empty array.
        /// </summary>
        private String[] GetWords(String phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new String[0];
            }
            int range = 0;

            String[] words = new String[CountWords(phrase)];


            int range2 = 0;

            int arrayPointer = 0;

            int i = 0;
            // The scan starts at index 1 because the trimmed phrase cannot begin with a space.
            // range holds the distance from range2 to the current character, which at a space is
            // the length of the word before it.
            for (i = 1; i < phrase.Length; i++)
            {
                range = range + 1;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // Adjacent spaces give an empty piece that is skipped. Its slot in the array
                    // is cut off at the end.
                    if (range != 0)
                    {
                        words[arrayPointer] = phrase.Substring(range2, range);
                        arrayPointer = arrayPointer + 1;

                    }

                    if (arrayPointer == CountWords(phrase))
                    {
                        return words;
                    }
                    range2 = i + 1;
                    range = -1;
                }
            }

            // The last word runs from range2 to the end of the phrase. Example "one  two three":
            // three spaces give a four-slot array, the empty piece at the double space is skipped,
            // and the resize leaves "one", "two" and "three".
            words[arrayPointer] = phrase.Substring(range2, range + 1);
            Array.Resize(ref words, arrayPointer + 1);
            return words;
        }

        // GENERAL END

        private UserAccess ConvertToUserAccess(short i)
        {
            // Maps 0, 1 and 2 to UserAccess.None, Limited and Full. Any other value shows an
            // English error box and falls back to None instead of throwing.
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
        /// Same count as CountWords with ";" as the divider: separators plus one, never 0.
        /// </summary>
        private int CountServerStrings(String phrase)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int words = 0;
            int j;
            for (j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == ";")
                {
                    words = words + 1;
                }
            }

            return words + 1;
        }

        /// <summary>
        /// Splits on ";" into trimmed entries, and blank input gives an empty array. Example "srv1;
        /// srv2;srv3" gives "srv1", "srv2" and "srv3"; adjacent separators leave an empty entry
        /// between them.
        /// </summary>
        private String[] GetServerStringArray(String phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new String[0];
            }

            int range = 0;

            String[] words = new String[CountServerStrings(phrase)];

            range = 0;

            int range2 = 0;

            int arrayPointer = 0;

            int i = 0;
            // Index 0 is never checked for a separator, so only separators after the first
            // character split the text.
            for (i = 1; i < phrase.Length; i++)
            {
                range = range + 1;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (range >= 0)
                    {
                        words[arrayPointer] = phrase.Substring(range2, range);
                        words[arrayPointer] = words[arrayPointer].Trim();
                        arrayPointer = arrayPointer + 1;

                    }

                    if (arrayPointer == CountServerStrings(phrase))
                    {
                        return words;
                    }
                    range2 = i + 1;
                    range = -1;
                }
            }

            // The text after the last separator fills the final slot, trimmed like the others.
            words[arrayPointer] = phrase.Substring(range2, range + 1).Trim();
            return words;
        }
    }
}
