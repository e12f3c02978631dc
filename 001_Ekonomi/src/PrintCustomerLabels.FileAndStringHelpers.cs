/*
 * Helper methods used by the customer-label form, grouped in one partial class. They cover
 * checking file headers, saving a settings file, adjusting file names, computing Luhn check digits
 * and building OCR reference numbers, sorting ListView and ComboBox contents, matching text
 * against wildcard patterns, checking and creating directories, and splitting strings into pieces.
 * SortListView and SortComboBox both place each value with CompareStrings and read the decimal
 * mark from strDecimal, and SortListView copies rows through CloneListViewItem. CreateOCR finishes
 * its number with GetLuhn. ValidPath picks its message text from selectedLanguage, and
 * SaveFileSettings writes under mainDirectory.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZXing;
using ZXing.Common;

namespace Ekonomi
{
    public partial class PrintCustomerLabels : Form
    {
        #region Functions
        /// <summary>
        /// Returns true only when the file opens and its first value, read as a length-prefixed
        /// string by BinaryReader.ReadString, is exactly "Users". A missing file, a short or
        /// malformed prefix, or any other read failure lands in the catch and gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream stream = null;
            try
            {
                // A locked file fails here and the method returns false.
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // The reader is never disposed on its own; closing the stream is what releases the
                // file.
                BinaryReader binaryReader = new BinaryReader(stream);

                // Only the first string is read, so any data after the marker is not checked.
                string loadStr = binaryReader.ReadString();

                if (loadStr != "Users")
                {
                    stream.Close();
                    return false;
                }

                stream.Close();
            }
            catch (System.Exception)
            {
                try
                {
                    stream.Close();
                }
                catch (System.Exception) { }
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same header check as LoadUsersTest, but only the first eight characters must read
        /// "Settings", so a marker with more text after it also passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(stream);

                string loadStr = "";
                loadStr = binaryReader.ReadString();

                // A marker shorter than eight characters makes Substring throw, and the catch
                // turns that into false.
                if (loadStr.Substring(0, 8) != "Settings")
                {
                    stream.Close();
                    return false;
                }

                stream.Close();
            }
            catch (Exception)
            {
                try
                {
                    stream.Close();
                }
                catch (Exception) { }
                return false;
            }

            return true;
        }
        /// <summary>
        /// Does no work and always reports success.
        /// </summary>
        private bool LoadFileSettings()
        {
            return true;
        }
        /// <summary>
        /// Creates or truncates mainDirectory + "Ekonomi.bin" and writes two length-prefixed
        /// strings: the flag as "True" or "False", then the file name. The name is appended with no
        /// separator, so mainDirectory must end with one for the file to land inside that folder.
        /// </summary>
        private bool SaveFileSettings()
        {
            // FileMode.Create overwrites an existing file, so the old settings are gone even if a
            // later write fails.
            FileStream stream = new FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(stream);

            try
            {
                // The write order here is the order any reader has to follow: flag first, then the
                // file name.
                binaryWriter.Write(useAdvancedFileSettings.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            stream.Close();
            return true;
        }
        /// <summary>
        /// Adds an extension to a name. Example: ("report.v2.txt", ".pdf", true) gives
        /// "report.pdf", and ("a.txt", "pdf", false) gives "a.txt.pdf". A null or empty name gives
        /// "", and a null or empty extension returns the name unchanged.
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

            // Strips every dot from the extension, so ".pdf" and "pdf" give the same result and
            // exactly one dot is added below.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot anywhere in the string, so everything after it goes,
                // including any folder part that follows a dot.
                for (int i = 0; i < fileName.Length; i++)
                {
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
                }
            }

            // An extension made only of dots becomes "" after the Replace, so the name then just
            // gets a trailing dot.
            fileName += ("." + extension);
            return fileName;
        }
        /// <summary>
        /// Validates a number that already ends in its Luhn check digit. Hyphens and spaces are
        /// ignored, and any other non-digit gives false. Example "18": 8*1=8, 1*2=2, sum 10, ends
        /// in 0, so true. An empty string sums to 0 and also returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            #region Variables

            bool Cancel = true;

            int length;
            short luhnMultiplicator = 1;
            short luhn = 0;
            short luhndiv = 0;
            int i;

            #endregion

            // Hyphens and spaces are dropped so formatted numbers such as "1234-5678" can be
            // checked directly.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;

            // Walks from the rightmost digit leftwards, so the check digit itself gets weight 1.
            for (i = length; i > 0; i--)
            {
                try
                {
                    // Convert.ToInt16 on a single character that is not a digit throws, and the
                    // catch reports the whole number as invalid.
                    luhndiv = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * luhnMultiplicator);
                }
                catch (Exception)
                {
                    return false;
                }

                // A doubled digit of 10 to 18 adds its digit sum, for example 14 becomes 5. That
                // equals subtracting 9.
                if (luhndiv > 9)
                {
                    luhn += (short)(luhndiv - 9);
                }
                else
                {
                    luhn += (luhndiv);
                }

                luhnMultiplicator++;

                // The weight alternates 1, 2, 1, 2 going leftwards.
                luhnMultiplicator = luhnMultiplicator == 3 ? (short)1 : (short)luhnMultiplicator;
            }

            // Cancel is always true, so this only tests whether the decimal text of the sum ends
            // in "0", meaning the sum is a multiple of 10.
            if (Convert.ToString(luhn).EndsWith("0") == Cancel)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Computes the Luhn check digit to append to a number that has none yet, as a
        /// one-character string. It returns "E" if a non-digit other than a hyphen or space
        /// appears. Example "123457": from the right, 7*2=14 gives 5, then 5, 8, 3, 4, 1, for a sum
        /// of 26. The last digit is 6, and 10-6=4, so the result is "4".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            #region Variables

            int length;
            // Starts at weight 2 because the rightmost digit here sits next to where the check
            // digit will go, which CheckLuhn weights 1.
            short luhnMultiplicator = 2;
            short luhn = 0;
            short luhndiv = 0;
            short luhnReturn = 0;
            string luhnSum;
            string luhnstr;
            int i;

            #endregion

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;

            for (i = length; i > 0; i--)
            {
                try
                {
                    luhndiv = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * luhnMultiplicator);
                }
                catch (Exception)
                {
                    return "E";
                }

                if (luhndiv > 9)
                {
                    luhn += (short)(luhndiv - 9);
                }
                else
                {
                    luhn += (luhndiv);
                }

                luhnMultiplicator++;

                luhnMultiplicator = luhnMultiplicator == 3 ? (short)1 : (short)luhnMultiplicator;
            }

            luhnSum = Convert.ToString(luhn);
            // Takes the last decimal digit of the sum, which is the sum mod 10.
            luhnstr = luhnSum.Substring(luhnSum.Length - 1, 1);

            // 10 minus that digit gives the value that makes the total a multiple of 10. A last
            // digit of 0 would give 10, which the next line maps to 0.
            luhnReturn = (short)(10 - Convert.ToInt16(luhnstr));
            luhnReturn = luhnReturn == 10 ? (short)0 : (short)luhnReturn;

            return Convert.ToString(luhnReturn);
        }
        /// <summary>
        /// Rebuilds the ListView in the order of one column with an insertion sort. Each row is
        /// copied into a buffer of placeholder rows, shifting later entries down when needed, and
        /// then the list is cleared and refilled from the buffer. Values compare as numbers, then
        /// as dates, then as text, as detected on the fly. Equal values keep their input order.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            #region Variables

            bool Ok = true;

            int length, p;
            ListViewItem[] sortedValues;

            #endregion

            length = listView.Items.Count;

            if (length >= 1)
            {
                #region Variables

                string a, b;
                int j, i, k;
                // The column count is taken from the first row. Rows are assumed to share that
                // layout, and indexColumn must be a valid subitem index in every row.
                short columnLength = (short)listView.Items[0].SubItems.Count;
                string str;
                short columnLengthCounter;
                bool tryDouble = Ok;
                int wordCountDouble = 0;
                bool tryDate = Ok;
                int wordCountDate = 0;
                string c;

                #endregion

                // Turns off the control's own sorting so the order added below is the order shown.
                listView.Sorting = SortOrder.None;

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Marks an unused buffer slot. After j rows are placed, slots 0 to j-1 hold data
                // and the rest still hold this marker.
                str = "%&";

                // The buffer rows are new ListViewItem objects, and only text is copied into them,
                // so the rows put back carry only their text.
                sortedValues = new ListViewItem[length];

                #region Clone the ListView

                for (i = 0; i < length; i++)
                {
                    #region Create Blank Items

                    sortedValues[i] = new ListViewItem();
                    sortedValues[i].Text = str;

                    for (columnLengthCounter = columnLength; columnLengthCounter > 0; columnLengthCounter--)
                    {
                        sortedValues[i].SubItems.Add(str);
                    }

                    #endregion
                }

                #endregion

                // For each source row j, scans the buffer from the top for the first slot it
                // should go before, or for the first empty slot.
                for (j = 0; j < length; j++)
                {
                    for (i = 0; i < length; i++)
                    {
                        // Descending order swaps the operands, so the same "less than" test puts
                        // larger values first.
                        if (ascending == Ok)
                        {
                            a = listView.Items[j].SubItems[(int)indexColumn].Text;
                            b = sortedValues[i].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            a = sortedValues[i].SubItems[(int)indexColumn].Text;
                            b = listView.Items[j].SubItems[(int)indexColumn].Text;
                        }

                        // c keeps the slot's raw text so the empty-slot test is not affected by
                        // the decimal-mark rewrite below.
                        c = sortedValues[i].SubItems[(int)indexColumn].Text;

                        #region Check if tryDouble and tryDate is still true

                        // Numeric comparison stays on until three values fail to parse as doubles.
                        // The test parse happens only once per source row (i == 0), on that row's
                        // own value.
                        if (tryDouble == Ok)
                        {
                            try
                            {
                                // Turns either decimal mark into the one in strDecimal before the
                                // trial parse, in a and b, which CompareStrings gets converted.
                                if (strDecimal == ".")
                                {
                                    a = a.Replace(",", ".");
                                    b = b.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    a = a.Replace(".", ",");
                                    b = b.Replace(".", ",");
                                }

                                // The parse is only a probe. Its result is dropped, and only a
                                // failure, through the catch, matters.
                                if (i == 0)
                                    Convert.ToDouble(ascending ? a : b);
                            }
                            catch (Exception) { wordCountDouble++; if (wordCountDouble > 2) { tryDouble = false; } }
                        }

                        // Date detection follows the same rule: it is probed once per source row
                        // and turned off after three failures.
                        if (tryDate == Ok && i == 0)
                        {
                            try
                            {
                                DateTime dateTime = Convert.ToDateTime(ascending ? a : b);
                            }
                            catch (Exception) { wordCountDate++; if (wordCountDate > 2) { tryDate = false; } }
                        }

                        #endregion

                        // Inserts before the first filled slot that compares greater, in ascending
                        // order. Because equal values return 0, a new row goes after existing
                        // equal ones.
                        if (CompareStrings(a, b, tryDouble, tryDate) < 0 && c != str)
                        {
                            #region Swap object

                            // Shifts the filled slots down by one from the end. The last slot lost
                            // is still a placeholder, since fewer than length rows are placed so
                            // far.
                            for (k = length - 1; k > i; k--)
                            {
                                CloneListViewItem(sortedValues[k], sortedValues[k - 1]);
                            }

                            // Setting i past length ends the inner scan once the row is placed.
                            CloneListViewItem(sortedValues[i], listView.Items[j]); i = length + 1;
                            #endregion
                        }
                        else
                        {
                            // Reaching an empty slot means nothing placed so far sorts after this
                            // row, so it goes at the end of the filled part.
                            if (c == str)
                            {
                                CloneListViewItem(sortedValues[i], listView.Items[j]); i = length + 1;
                            }
                        }
                    }
                }

                // Items are only cleared after the buffer is complete, so the source rows are read
                // intact throughout the sort.
                listView.Items.Clear();
                #region Add Values to the list

                for (p = 0; p < length; p++)
                {
                    listView.Items.Add(sortedValues[p]);
                }

                #endregion

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// Copies the item text and subitem texts from item2 into item1. The loop stops one short
        /// of item1's subitem count. Any exception, such as item2 having fewer subitems, is
        /// swallowed and leaves item1 partly copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;

                // Index 0 of SubItems is the item's own text, so the loop starts by writing Text
                // again.
                for (int z = 0; z < item1.SubItems.Count - 1; z++)
                {
                    item1.SubItems[z].Text = item2.SubItems[z].Text;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns a negative, zero or positive result. It tries both strings as doubles, then as
        /// dates when allowed, and falls back to culture-aware string.Compare. Example: "10"
        /// against "9" gives 1 numerically, though as plain text "10" sorts first.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            #region Variables

            bool Ok = true;

            #endregion

            // Both strings must parse for the numeric result to be used. If one fails, the catch
            // falls through to the date and then the text comparison.
            if (tryDouble == Ok)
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
                catch (Exception) {}
            }

            // Dates use the same rule: both must convert, or the text comparison decides.
            if (tryDate == Ok)
            {
                try
                {
                    DateTime value1 = Convert.ToDateTime(string1);
                    DateTime value2 = Convert.ToDateTime(string2);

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
                catch (Exception) { }
            }

            // Narrows string.Compare's int to short.
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Same comparison with date detection off.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Tests strCheck against a list of patterns separated by ';' or '|'. A pattern matches
        /// exactly, or with a leading and/or trailing '%' as suffix, prefix or substring. A lone
        /// "%" matches any non-blank text. Example: patterns "abc%;%xyz" match "abcdef" through the
        /// prefix rule. Comparisons are case-sensitive, and a blank pattern list or blank input
        /// gives false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            #region Variables

            string[] array;

            int i;
            short numCount;
            short divStartPos;
            short numCounter;

            #endregion

            // Blank input on either side skips everything and returns false. A null argument would
            // throw here.
            if (strSubStrings.Trim() != "" && strCheck.Trim() != "")
            {
                strCheck = strCheck.Trim();
                numCount = 1;

                // The last character is not counted, so a trailing separator adds no empty
                // pattern. For "abc%;%xyz" there is one separator, so two slots.
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        numCount++;
                    }
                }

                array = new string[numCount];

                for (i = 0; i < array.Length; i++)
                {
                    array[i] = "";
                }

                numCounter = 0;
                divStartPos = 0;

                // The appended separators make sure the final pattern is closed off by a separator
                // during the split below.
                strSubStrings += ";;";

                // Cuts each pattern at a separator and trims it, stopping once every slot is
                // filled. "abc%;%xyz;;" yields "abc%" at index 4 and "%xyz" at index 9.
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        array[numCounter] = strSubStrings.Substring(divStartPos, i - divStartPos).Trim();
                        divStartPos = (short)(i + 1);
                        numCounter++;

                        if (numCounter == array.Length)
                        {
                            break;
                        }
                    }
                }

                for (i = 0; i < array.Length; i++)
                {
                    // The trimmed bare wildcard accepts anything, because strCheck was already
                    // found to be non-blank.
                    if (array[i] == "%")
                    {
                        return true;
                    }

                    // The literal part, with '%' removed, must be non-empty and no longer than
                    // strCheck. This keeps the Substring calls below in range.
                    if ((array[i].Replace("%", "").Length > 0) && (array[i].Replace("%", "").Length <= strCheck.Length))
                    {
                        #region No %..%
                        // A pattern with no wildcard needs an exact, case-sensitive match.
                        if (array[i].Contains("%") == false)
                        {
                            if (array[i] == strCheck)
                            {
                                return true;
                            }
                        }
                        #endregion
                        #region array[i].Contains("%")

                        #region Start and End
                        // With '%' at both ends the middle text may appear anywhere. "%bc%"
                        // matches "abcd".
                        if (array[i].Substring(array[i].Length - 1, 1) == "%" && array[i].Substring(0, 1) == "%")
                        {
                            array[i] = array[i].Substring(1, array[i].Length - 2);

                            if (strCheck.Contains(array[i]) || strCheck == array[i])
                            {
                                return true;
                            }
                        }
                        #endregion
                        #region End
                        else if (array[i].Substring(array[i].Length - 1, 1) == "%")
                        {
                            // A trailing '%' only requires a prefix match: "ab%" matches "abc".
                            array[i] = array[i].Substring(0, array[i].Length - 1);

                            if (array[i].Length <= strCheck.Length)
                            {
                                string arrayStr = array[i];

                                if (strCheck.Substring(0, arrayStr.Length) == arrayStr)
                                {
                                    return true;
                                }
                            }
                        }
                        #endregion
                        #region Start
                        else if (array[i].Substring(0, 1) == "%")
                        {
                            // A leading '%' only requires a suffix match: "%bc" matches "abc". A
                            // '%' that sits only in the middle reaches none of these branches and
                            // never matches.
                            array[i] = array[i].Substring(1, array[i].Length - 1);

                            if (array[i].Length <= strCheck.Length)
                            {
                                string arrayStr = array[i];

                                if (strCheck.Substring(strCheck.Length - array[i].Length, arrayStr.Length) == arrayStr)
                                {
                                    return true;
                                }
                            }
                        }
                        #endregion

                        #endregion
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Builds a reference number from the customer, bill and organisation numbers, then sets
        /// its last two digits to a length digit and a Luhn check digit. When OCR is off it returns
        /// "0". Example: customer "1234" with order 1, bill "567" with order 2, organisation order
        /// 0, minimum 6, maximum 25. "1234567" becomes "12345", plus "7" for the length, plus check
        /// digit "4", giving "1234574", which CheckLuhn accepts.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            #region Variables

            string ocrNumber = "";
            string luhn;
            short fill;
            short strLength;

            #endregion

            if (ocrUse == false)
            {
                return "0";
            }

            // The three blocks take positions 1, 2 and 3 in turn. A part whose order is none of
            // these is left out, and parts sharing an order follow customer, bill, organisation.
            if (ocrCustomerNumberOrder == 1)
            {
                ocrNumber += customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                ocrNumber += billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                ocrNumber += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                ocrNumber += customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                ocrNumber += billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                ocrNumber += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                ocrNumber += customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                ocrNumber += billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                ocrNumber += organisationNumber;
            }

            // Pads up to the minimum with the start of fillOcrNumber, capped at that string's
            // length.
            if (ocrNumber.Length < minimumOcrNumber)
            {
                fill = (short)(minimumOcrNumber - ocrNumber.Length);

                fill = fill > fillOcrNumber.Length ? (short)fillOcrNumber.Length : fill;

                ocrNumber += fillOcrNumber.Substring(0, fill);
            }

            // If fillOcrNumber was too short, zeros make up the rest. The shortfall must not
            // exceed the zero string's length, or Substring throws.
            if (ocrNumber.Length < minimumOcrNumber)
            {
                string zeros = "0000000000000000000000000000000000000000";

                ocrNumber += zeros.Substring(0, minimumOcrNumber - ocrNumber.Length);
            }

            // Cuts to the maximum length. The steps below keep that length, because two characters
            // are removed and two are added.
            strLength = maximumOcrNumber;

            if (ocrNumber.Length > strLength)
            {
                ocrNumber = ocrNumber.Substring(0, strLength);
            }

            // The length digit is the last digit of the length for lengths from 10 to 99, so 12
            // becomes "2". A one-digit length is used as it is.
            luhn = Convert.ToString(ocrNumber.Length);

            if (luhn.Length > 1)
            {
                luhn = luhn.Substring(1, 1);
            }

            // The two final characters of the built number are replaced, so it must be at least
            // two characters long at this point.
            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);

            ocrNumber += luhn;

            // The check digit covers the length digit too, so the whole result passes CheckLuhn.
            return ocrNumber + GetLuhn(ocrNumber);
        }
        /// <summary>
        /// Removes apostrophes and asterisks from any path. When fileName is true it also removes
        /// characters that are not allowed in a single file name, including both slash kinds and
        /// the colon, so a full path passed this way loses its folder separators.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {

            #region Variables

            bool Yes = true;

            #endregion

            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == Yes)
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
        /// Returns true if the directory exists. Otherwise, when createPath is true, it asks the
        /// user in the language chosen by selectedLanguage whether to create it, and returns true
        /// only if creation succeeds. When createPath is false it shows an invalid-path message and
        /// returns false. Unknown language codes fall to the last branch.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            #region Variables

            bool Ok = true;

            #endregion

            if (Directory.Exists(path) == true)
            {
                return true;
            }
            else
            {
                #region Variables

                string message;

                #endregion

                if (createPath == Ok)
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

                    // Answering No returns false without any further message.
                    if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }

                    // A creation failure is reported to the user and returned as false rather than
                    // thrown.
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

                        MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                else
                {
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

                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
        }
        /// <summary>
        /// Works like ValidPath but asks nothing and shows nothing: it returns true if the
        /// directory exists or can be created, and false if CreateDirectory throws.
        /// </summary>
        private bool CreatePath(string path)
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
            catch (Exception) { return false; }
        }
        /// <summary>
        /// Sorts ComboBox entries with the same slot insertion sort as SortListView, using a string
        /// buffer. Entries are put back as their ToString text, so item objects come back as
        /// strings. Numbers and text are compared, but never dates, because the two-flag
        /// CompareStrings overload is used.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            #region Variables

            bool Ok = true;

            int i, j;
            short length = (short)comboBox.Items.Count;

            #endregion

            if (length >= 1)
            {
                #region Variables

                string a;
                string[] sortedValues;
                int numCounter, o, p;
                string b;
                string c;
                int wordCountDouble = 0;
                bool tryDouble = Ok;
                int wordCountDate = 0;
                bool tryDate = Ok;
                string str;

                #endregion

                // Same empty-slot marker as in SortListView: slots after the placed entries still
                // hold it.
                str = "%&";

                sortedValues = new string[length];

                for (numCounter = 0; numCounter < length; numCounter++)
                {
                    sortedValues[numCounter] = str;
                }

                // For each entry i, scans the buffer for the first slot it should go before, or
                // for the first empty slot.
                for (i = 0; i < length; i++)
                {
                    for (j = 0; j < length; j++)
                    {
                        // Descending order swaps the operands so the same less-than test puts
                        // larger values first.
                        if (ascending == Ok)
                        {
                            a = comboBox.Items[i].ToString();
                            b = sortedValues[j];
                        }
                        else
                        {
                            b = comboBox.Items[i].ToString();
                            a = sortedValues[j];
                        }

                        c = sortedValues[j];

                        #region Check if tryDouble and tryDate is still true

                        if (tryDouble == Ok)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    a = a.Replace(",", ".");
                                    b = b.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    a = a.Replace(".", ",");
                                    b = b.Replace(".", ",");
                                }

                                // The numeric probe parses only the current entry's value, once
                                // per entry (j == 0). Three failures switch numeric comparison off
                                // for the rest of the sort.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? a : b);
                            }
                            catch (Exception) { wordCountDouble++; if (wordCountDouble > 2) { tryDouble = false; } }
                        }

                        if (tryDate == Ok)
                        {
                            try
                            {
                                DateTime dateTime = Convert.ToDateTime(a);
                            }
                            catch (Exception) { wordCountDate++; if (wordCountDate > 2) { tryDate = false; } }
                        }

                        #endregion

                        // Inserts ahead of the first filled slot that compares greater. Equal
                        // values keep their input order.
                        if (CompareStrings(a, b, tryDouble) < 0 && c != str)
                        {
                            for (o = length - 1; o > j; o--)
                            {
                                sortedValues[o] = sortedValues[o - 1];
                            }

                            // Setting j past length ends the scan for this entry.
                            sortedValues[j] = comboBox.Items[i].ToString(); ;
                            j = length + 1;
                        }
                        else
                        {
                            if (c == str)
                            {
                                sortedValues[j] = comboBox.Items[i].ToString(); ;
                                j = length + 1;
                            }
                        }
                    }
                }

                // The box is cleared only after every entry is in the buffer.
                comboBox.Items.Clear();

                for (p = 0; p < length; p++)
                {
                    comboBox.Items.Add(sortedValues[p]);
                }
            }
        }
        /// <summary>
        /// Counts space characters plus one after trimming, so runs of spaces each count: "a  b"
        /// gives 3. A blank phrase gives 0. GetWords uses this result only as an upper bound.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int number = 0;
            int i;
            int length = phrase.Length;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    number++;
                }
            }

            return number + 1;
        }
        /// <summary>
        /// Splits on single spaces. Two spaces in a row give no empty word.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            // The array is sized from CountWords and shrunk with Array.Resize at the end. Example
            // "a  b": size 3, pieces "a" and "b", result length 2.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            int wordCounter;
            int counter = 0;
            int wordStartPos = 0;
            // CountWords counts every space, so this size is at least the number of words and
            // Array.Resize trims the surplus.
            string[] words = new string[CountWords(phrase)];

            wordCounter = 0;

            // Starts at index 1 with wordCounter at 0, because the trimmed phrase cannot begin
            // with a space. wordCounter holds the length of the current word.
            for (int i = 1; i < phrase.Length; i++)
            {
                wordCounter++;

                if (phrase.Substring(i, 1).Contains(" "))
                {
                    if (wordCounter != 0)
                    {
                        words[counter] = phrase.Substring(wordStartPos, wordCounter);
                        counter++;
                    }

                    if (counter == CountWords(phrase))
                    {
                        return words;
                    }
                    wordStartPos = i + 1;
                    wordCounter = -1;
                }
            }

            // The last word runs from wordStartPos to the end. A single-character phrase such as
            // "x" gives Substring(0, 1).
            words[counter] = phrase.Substring(wordStartPos, wordCounter + 1);
            Array.Resize(ref words, counter + 1);

            return words;
        }
        /// <summary>
        /// Counts occurrences of a one-character divider plus one. It never returns 0: an empty
        /// phrase gives 1, and a divider longer than one character never matches, so it also gives
        /// 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int number = 0;
            int i;
            int length = phrase.Length;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    number++;
                }
            }

            return number + 1;
        }
        /// <summary>
        /// Splits on a one-character divider and keeps empty pieces, each trimmed. "a;;b" gives
        /// "a", "", "b", a trailing divider adds a final "", and an empty phrase gives one "".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            // Slots are filled with "" first so any piece never written stays empty rather than
            // null.
            string[] words = new string[CountWords(phrase, divider)];

            if (CountWords(phrase, divider) == 0)
            {
                return new string[] { "" };
            }

            int wordCounter;

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = "";
            }

            int counter = 0;
            int wordStartPos = 0;

            // Starting at -1 makes wordCounter equal i - wordStartPos after the increment, which
            // is the length of the piece that ends at a divider.
            wordCounter = -1;

            for (int i = 0; i < phrase.Length; i++)
            {
                wordCounter++;

                // A divider right after another produces a zero-length Substring, which is how the
                // empty piece is kept.
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (wordCounter >= 0)
                    {
                        words[counter] = phrase.Substring(wordStartPos, wordCounter);
                        words[counter] = words[counter].Trim();
                        counter++;
                    }

                    if (counter == CountWords(phrase, divider))
                    {
                        return words;
                    }
                    wordStartPos = i + 1;
                    wordCounter = -1;
                }
            }

            // Writes the piece after the last divider. It is "" when the phrase ends with the
            // divider.
            if (phrase.Length > 0)
            {
                words[counter] = phrase.Substring(wordStartPos, wordCounter + 1).Trim();
            }

            return words;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None, the lowest access.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            switch (i)
            {
                case 0: return UserAccess.None;
                case 1: return UserAccess.Limited;
                case 2: return UserAccess.Full;
                default: { MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); return UserAccess.None; }
            }
        }
        /// <summary>
        /// Counts semicolons plus one after trimming. It is used only to size the array in
        /// GetServerStringArray.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int number = 0;
            int i;
            int length = phrase.Length;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    number++;
                }
            }

            return number + 1;
        }
        /// <summary>
        /// Splits on ';' and trims each piece, keeping empty pieces: "a;;b" gives "a", "", "b". A
        /// blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int wordCounter;
            int counter = 0;
            int wordStartPos = 0;
            string[] words = new string[CountServerStrings(phrase)];

            wordCounter = 0;

            // Scanning starts at index 1 with wordCounter at 0, so wordCounter is the current
            // piece's length when a semicolon is found.
            for (int i = 1; i < phrase.Length; i++)
            {
                wordCounter++;

                if (phrase.Substring(i, 1).Contains(";"))
                {
                    // wordCounter is never negative here, so consecutive semicolons store an empty
                    // piece, unlike GetWords, which skips empty words.
                    if (wordCounter >= 0)
                    {
                        words[counter] = phrase.Substring(wordStartPos, wordCounter);
                        words[counter] = words[counter].Trim();
                        counter++;
                    }

                    if (counter == CountServerStrings(phrase))
                    {
                        return words;
                    }
                    wordStartPos = i + 1;
                    wordCounter = -1;
                }
            }

            // The text after the last semicolon fills the final slot. It is "" when the phrase
            // ends with ';'.
            words[counter] = phrase.Substring(wordStartPos, wordCounter + 1).Trim();

            return words;
        }
        #endregion
    }
}
