/*
 * Provides the shared helpers of the EmailAdd form. They check the header string of binary data
 * files and write the settings file, adjust file names and paths, and compute and verify Luhn
 * mod-10 check digits, which CreateOCR uses to build a payment reference. They also sort ListView
 * rows and ComboBox entries by insertion, with a numeric, date or text comparison, match text
 * against wildcard pattern lists, and split phrases into words or semicolon parts. State is read
 * from form fields: strDecimal steers the decimal-separator rewriting in both sorts,
 * selectedLanguage picks message texts, and the ocr fields shape the reference. CreateOCR depends
 * on GetLuhn, both sorts depend on CompareStrings, the GetWords overloads depend on the matching
 * CountWords overloads, and GetServerStringArray depends on CountServerStrings.
 */
using BarcodeLib;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Ekonomi
{
    public partial class EmailAdd : Form
    {
        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string, as read by
        /// BinaryReader.ReadString, is exactly "Users". A missing file, a file too short to hold
        /// that string, or any other read error takes the catch path and returns false. The file is
        /// closed on every path before returning.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            bool result;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // An empty or truncated file makes ReadString throw an EndOfStreamException, which
                // the catch below turns into false.
                string version = new BinaryReader(fileStream).ReadString();
                if (version != "Users")
                {
                    fileStream.Close();
                    result = false;
                    return result;
                }
                fileStream.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor itself threw, fileStream is still null, so Close
                // raises a NullReferenceException; this inner catch absorbs it so the method still
                // returns false.
                try
                {
                    fileStream.Close();
                }
                catch (Exception)
                {
                }
                result = false;
                return result;
            }
            return true;
        }

        /// <summary>
        /// Same header test as LoadUsersTest, but it only compares the first eight characters of
        /// the header string with "Settings". A header such as "Settings2" therefore passes. A
        /// header shorter than eight characters makes Substring throw, and that exception is caught
        /// as a plain false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            bool result;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // Substring(0, 8) throws ArgumentOutOfRangeException when the string has fewer
                // than eight characters, so short headers end in the catch block rather than at
                // the comparison.
                string version = new BinaryReader(fileStream).ReadString().Substring(0, 8);
                if (version != "Settings")
                {
                    fileStream.Close();
                    result = false;
                    return result;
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
                result = false;
                return result;
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes the settings file as two length-prefixed strings in this order: the
        /// useAdvancedFileSettings flag as text, then fileNameFileSettings. Any reader of the file
        /// has to read them in the same order. Returns true once the stream is closed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // The name is appended to mainDirectory directly, so mainDirectory must already end
            // with a directory separator. FileMode.Create truncates an existing file, and because
            // the stream is opened before the try block, a failure to open reaches the caller as
            // an exception instead of a false result.
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            bool result;
            try
            {
                bool flag = useAdvancedFileSettings;
                // bool.ToString gives "True" or "False", so the flag is stored as text and has to
                // be parsed back from those words.
                binaryWriter.Write(flag.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                result = false;
                return result;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Returns fileName with one extension appended. An empty or null fileName gives "", and an
        /// empty extension returns fileName unchanged. Example: ("report.v2.pdf", ".xml", true)
        /// gives "report.xml", and ("a.txt", "pdf", false) gives "a.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool flag = true;
            string result;
            if (string.IsNullOrEmpty(fileName))
            {
                result = "";
            }
            else if (string.IsNullOrEmpty(extension))
            {
                result = fileName;
            }
            else
            {
                // Every dot is stripped from the extension, not only a leading one, so ".tar.gz"
                // becomes "targz".
                extension = extension.Replace(".", "");
                if (removeOtherExtensions == flag)
                {
                    int num = 0;
                    // The scan stops at the first dot anywhere in the string, including dots in
                    // any directory part, and keeps everything before it.
                    while (num < fileName.Length)
                    {
                        if (fileName.Substring(num, 1) == ".")
                        {
                            fileName = fileName.Substring(0, num);
                            break;
                        }
                        num++;
                    }
                }
                result = fileName + "." + extension;
            }
            return result;
        }

        /// <summary>
        /// Verifies a number whose last digit is a Luhn check digit. Dashes and spaces are ignored,
        /// and any other non-digit character returns false. Example: "79927398713" gives products
        /// 3,2,7,16,9,6,7,4,9,9,7 from the right; reducing 16 to 7 gives a sum of 70, which ends in
        /// 0, so the result is true. An empty string sums to 0 and also returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            bool flag = true;
            short weight;
            short sum = 0;
            short product = 0;
            weight = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (int i = strValue.Length; i >= 1; i += -1)
            {
                try
                {
                    // Convert.ToInt16 throws a FormatException on a non-digit character, which the
                    // catch turns into false.
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * (int)weight);
                }
                catch (Exception)
                {
                    bool result = false;
                    return result;
                }
                // A doubled digit is at most 18, so subtracting 9 equals adding its two digits (16
                // becomes 1+6=7).
                if (product > 9)
                {
                    sum = (short)((int)sum + product - 9);
                }
                else
                {
                    sum = (short)((int)product + (int)sum);
                }
                weight = (short)(weight + 1);
                // The weight runs 1, 2, 1, 2 from the rightmost digit: after it becomes 3 it is
                // reset to 1.
                weight = (short)((weight != 3) ? weight : 1);
            }
            // The number is valid when the sum is a multiple of ten, tested here by its decimal
            // text ending in "0".
            return Convert.ToString(sum).EndsWith("0") == flag;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. Doubling starts at the rightmost
        /// payload digit, because the appended digit will then take the undoubled rightmost place
        /// that CheckLuhn expects. Example: "7992739871" sums to 67, so the digit is 10 - 7 = 3,
        /// and "79927398713" passes CheckLuhn.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short weight;
            short sum = 0;
            short product = 0;
            weight = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (int i = strValue.Length; i >= 1; i += -1)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * (int)weight);
                }
                catch (Exception)
                {
                    // "E" is returned in place of a digit when any remaining character is not a
                    // digit. Callers that append the result get a non-numeric reference.
                    return "E";
                }
                if (product > 9)
                {
                    sum = (short)((int)sum + product - 9);
                }
                else
                {
                    sum = (short)((int)product + (int)sum);
                }
                weight = (short)(weight + 1);
                weight = (short)((weight != 3) ? weight : 1);
            }
            string sumText = Convert.ToString(sum);
            // Only the last decimal digit of the sum matters: a sum of 67 gives "7".
            string text = sumText.Substring(sumText.Length - 1, 1);
            short checkDigit = checked((short)(10 - Convert.ToInt16(text)));
            // A sum already ending in 0 would give 10, which becomes the single digit 0.
            checkDigit = (short)((checkDigit != 10) ? checkDigit : 0);
            return Convert.ToString(checkDigit);
        }

        /// <summary>
        /// Sorts the rows by the text of column indexColumn with an insertion sort into a fresh
        /// array of slot items, then replaces the list's rows. Each source row is compared against
        /// the already-placed slots from the front and is inserted before the first slot it sorts
        /// below. For ascending order, rows that compare equal keep their original order. The wait
        /// cursor is shown while the sort runs.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            checked
            {
                bool flag = true;
                int count = listView.Items.Count;
                if (count >= 1)
                {
                    // The number of columns is taken from the first row only, and every slot is
                    // built to that width.
                    short subItemCount = (short)listView.Items[0].SubItems.Count;
                    bool tryDouble = true;
                    bool tryDate = true;
                    listView.Sorting = SortOrder.None;
                    Cursor = Cursors.WaitCursor;
                    // Slots whose sort-column text equals this marker count as not yet filled; the
                    // insertion test below relies on it.
                    string emptyMarker = "%&";
                    ListViewItem[] array = new ListViewItem[count];
                    int i = 0;
                    while (i < count)
                    {
                        array[i] = new ListViewItem();
                        array[i].Text = emptyMarker;
                        // A new ListViewItem already holds one sub-item for its Text, so each slot
                        // ends up with one more sub-item than the first row. CloneListViewItem
                        // copies Count - 1 entries, which matches exactly the source row's width.
                        for (short subIndex = 1; subIndex <= subItemCount; subIndex += 1)
                        {
                            array[i].SubItems.Add(emptyMarker);
                        }
                        i++;
                    }
                    int doubleErrors = 0;
                    int dateErrors = 0;
                    // Invariant: before row j is placed, slots 0..j-1 are filled in sorted order
                    // and all later slots still hold the marker.
                    for (int j = 0; j < count; j++)
                    {
                        for (int k = 0; k < count; k++)
                        {
                            string value1;
                            string value2;
                            // For descending order the operands are swapped, so "less than" means
                            // the slot value sorts below the incoming row.
                            if (ascending == flag)
                            {
                                value1 = listView.Items[j].SubItems[(int)indexColumn].Text;
                                value2 = array[k].SubItems[(int)indexColumn].Text;
                            }
                            else
                            {
                                value2 = listView.Items[j].SubItems[(int)indexColumn].Text;
                                value1 = array[k].SubItems[(int)indexColumn].Text;
                            }
                            string current = array[k].SubItems[(int)indexColumn].Text;
                            if (tryDouble == flag)
                            {
                                try
                                {
                                    // Both separators are mapped to the current decimal character
                                    // so that "1,5" and "1.5" parse the same, in both compared
                                    // values.
                                    if (strDecimal == ".")
                                    {
                                        value1 = value1.Replace(",", ".");
                                        value2 = value2.Replace(",", ".");
                                    }
                                    if (strDecimal == ",")
                                    {
                                        value1 = value1.Replace(".", ",");
                                        value2 = value2.Replace(".", ",");
                                    }
                                    // The parse test runs once per source row (on k == 0) and only
                                    // checks whether the row's value is numeric. After the third
                                    // failing row, numeric comparison is switched off for the rest
                                    // of the sort. Before that, CompareStrings still falls back
                                    // per pair.
                                    if (k == 0)
                                        Convert.ToDouble(ascending ? value1 : value2);
                                }
                                catch (Exception)
                                {
                                    doubleErrors++;
                                    if (doubleErrors > 2)
                                    {
                                        tryDouble = false;
                                    }
                                }
                            }
                            // The date test works the same way: it runs once per row, and three
                            // failures switch date comparison off.
                            if (tryDate == flag && k == 0)
                            {
                                try
                                {
                                    Convert.ToDateTime(ascending ? value1 : value2);
                                }
                                catch (Exception)
                                {
                                    dateErrors++;
                                    if (dateErrors > 2)
                                    {
                                        tryDate = false;
                                    }
                                }
                            }
                            // An incoming row that sorts before a filled slot is inserted at k; an
                            // empty slot is taken directly. The rewritten decimal separators are
                            // what CompareStrings sees.
                            if (CompareStrings(value1, value2, tryDouble, tryDate) < 0 && current != emptyMarker)
                            {
                                // Slots k..last-1 move one place right. Nothing real is lost,
                                // because the last slot is always still empty while fewer than
                                // count rows are placed.
                                int last = count - 1;
                                if (last > k)
                                {
                                    for (int l = last; l >= k + 1; l += -1)
                                    {
                                        CloneListViewItem(array[l], array[l - 1]);
                                    }
                                }
                                CloneListViewItem(array[k], listView.Items[j]);
                                // Setting k past count ends the inner loop, so each row is placed
                                // exactly once.
                                k = count + 1;
                            }
                            else if (current == emptyMarker)
                            {
                                CloneListViewItem(array[k], listView.Items[j]);
                                k = count + 1;
                            }
                        }
                    }
                    // The list is refilled with the slot items, which carry only the cell texts
                    // copied from the original rows.
                    listView.Items.Clear();
                    for (i = 0; i < count; i++)
                    {
                        listView.Items.Add(array[i]);
                    }
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Copies item2's text and sub-item texts into item1. Any exception, such as item2 having
        /// fewer sub-items than item1 expects, is swallowed and leaves the remaining cells of item1
        /// unchanged.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                int num = 0;
                // The bound Count - 1 skips item1's last sub-item. This fits the slot items built
                // in SortListView, which have one extra sub-item.
                while (num < item1.SubItems.Count - 1)
                {
                    item1.SubItems[num].Text = item2.SubItems[num].Text;
                    num++;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Orders two strings and returns -1, 0 or 1 for numbers and dates, or the sign of a text
        /// comparison. Example: "10" against "9" gives 1 numerically, whereas the text comparison
        /// alone would put "10" first.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool flag = true;
            short result;
            checked
            {
                // If a number parse fails, dates are tried next when tryDate is set, then text.
                if (tryDouble == flag)
                {
                    try
                    {
                        double num = Convert.ToDouble(string1);
                        double num2 = Convert.ToDouble(string2);
                        if (num < num2)
                        {
                            result = -1;
                            return result;
                        }
                        if (num > num2)
                        {
                            result = 1;
                            return result;
                        }
                        result = 0;
                        return result;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (tryDate == flag)
                {
                    try
                    {
                        DateTime value = Convert.ToDateTime(string1);
                        DateTime value2 = Convert.ToDateTime(string2);
                        if (value < value2)
                        {
                            result = -1;
                            return result;
                        }
                        if (value > value2)
                        {
                            result = 1;
                            return result;
                        }
                        result = 0;
                        return result;
                    }
                    catch (Exception)
                    {
                    }
                }
                // string.Compare is culture-sensitive, and its value is only cast to short. The
                // sort callers only test whether it is below zero.
                result = (short)string.Compare(string1, string2);
            }
            return result;
        }

        /// <summary>
        /// Compares with dates disabled, so only numbers and text are tried.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests strCheck against patterns separated by ';' or '|'. Both the text and each pattern
        /// are trimmed, and matching is case-sensitive. "%" alone matches anything; a pattern
        /// without % must equal the text; "x%" is a prefix, "%x" a suffix and "%x%" a substring.
        /// Example: "abc%;%son" matches "Johnson" through its suffix pattern.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            checked
            {
                bool result;
                // Blank text or a blank pattern list returns false; a null argument throws on
                // Trim.
                if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
                {
                    strCheck = strCheck.Trim();
                    int partCount = 1;
                    // The last character is not counted, so a trailing separator does not add an
                    // empty part: "a;b;" gives two parts.
                    int lastIndex = strSubStrings.Length - 2;
                    for (int i = 0; i <= lastIndex; i++)
                    {
                        if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                        {
                            partCount++;
                        }
                    }
                    string[] array = new string[partCount];
                    int lastPart = array.Length - 1;
                    for (int i = 0; i <= lastPart; i++)
                    {
                        array[i] = "";
                    }
                    short partIndex = 0;
                    short partStart = 0;
                    // Appending ";;" ensures the final part is also followed by a separator and is
                    // cut out inside the loop.
                    strSubStrings += ";;";
                    int lastSearchIndex = strSubStrings.Length - 2;
                    for (int i = 0; i <= lastSearchIndex; i++)
                    {
                        if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                        {
                            array[(int)partIndex] = strSubStrings.Substring((int)partStart, i - (int)partStart).Trim();
                            partStart = (short)(i + 1);
                            partIndex += 1;
                            // Separators beyond the counted parts, such as the appended ones, are
                            // ignored once every slot is filled.
                            if ((int)partIndex == array.Length)
                            {
                                break;
                            }
                        }
                    }
                    int lastCheck = array.Length - 1;
                    for (int i = 0; i <= lastCheck; i++)
                    {
                        if (array[i] == "%")
                        {
                            result = true;
                            return result;
                        }
                        // Patterns that are empty once the % signs are removed, or longer than the
                        // text, are skipped. A pattern with a % only in the middle, such as "a%b",
                        // fits none of the branches below and never matches.
                        if (array[i].Replace("%", "").Length > 0 && array[i].Replace("%", "").Length <= strCheck.Length)
                        {
                            if (!array[i].Contains("%") && array[i] == strCheck)
                            {
                                result = true;
                                return result;
                            }
                            if (array[i].Substring(array[i].Length - 1, 1) == "%" && array[i].Substring(0, 1) == "%")
                            {
                                // Both % signs are removed: "%son%" becomes "son", and the test is
                                // then a substring test.
                                array[i] = array[i].Substring(1, array[i].Length - 2);
                                if (strCheck.Contains(array[i]) || strCheck == array[i])
                                {
                                    result = true;
                                    return result;
                                }
                            }
                            else if (array[i].Substring(array[i].Length - 1, 1) == "%")
                            {
                                // The trailing % is removed, and the pattern must then match the
                                // start of the text: "Jo%" matches "Johnson".
                                array[i] = array[i].Substring(0, array[i].Length - 1);
                                if (array[i].Length <= strCheck.Length)
                                {
                                    string value = array[i];
                                    if (strCheck.Substring(0, value.Length) == value)
                                    {
                                        result = true;
                                        return result;
                                    }
                                }
                            }
                            else if (array[i].Substring(0, 1) == "%")
                            {
                                // The leading % is removed, and the pattern must then match the
                                // end of the text.
                                array[i] = array[i].Substring(1, array[i].Length - 1);
                                if (array[i].Length <= strCheck.Length)
                                {
                                    string value = array[i];
                                    if (strCheck.Substring(strCheck.Length - array[i].Length, value.Length) == value)
                                    {
                                        result = true;
                                        return result;
                                    }
                                }
                            }
                        }
                    }
                }
                result = false;
                return result;
            }
        }

        /// <summary>
        /// Builds the payment reference from the three numbers when ocrUse is set, and otherwise
        /// returns "0". The parts are joined by their order settings (1, 2, then 3), padded to
        /// minimumOcrNumber and cut to maximumOcrNumber. The last two characters are then replaced
        /// by a length digit and a Luhn digit, so the final length equals the padded length.
        /// Example: customer "123" (order 1), bill "4567" (order 2), minimum 8, empty fill:
        /// "12345670", then "123456" + "8" + Luhn("1234568") gives "12345682".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            checked
            {
                string result;
                if (!this.ocrUse)
                {
                    result = "0";
                }
                else
                {
                    string text = "";
                    // A part whose order value is not 1, 2 or 3 is left out. Parts that share an
                    // order value are appended in the sequence customer, bill, organisation.
                    if (this.ocrCustomerNumberOrder == 1)
                    {
                        text += customerNumber;
                    }
                    if (this.ocrBillNumberOrder == 1)
                    {
                        text += billNumber;
                    }
                    if (this.ocrOrganisationNumberOrder == 1)
                    {
                        text += organisationNumber;
                    }
                    if (this.ocrCustomerNumberOrder == 2)
                    {
                        text += customerNumber;
                    }
                    if (this.ocrBillNumberOrder == 2)
                    {
                        text += billNumber;
                    }
                    if (this.ocrOrganisationNumberOrder == 2)
                    {
                        text += organisationNumber;
                    }
                    if (this.ocrCustomerNumberOrder == 3)
                    {
                        text += customerNumber;
                    }
                    if (this.ocrBillNumberOrder == 3)
                    {
                        text += billNumber;
                    }
                    if (this.ocrOrganisationNumberOrder == 3)
                    {
                        text += organisationNumber;
                    }
                    // The padding is first taken from the start of fillOcrNumber, using at most
                    // its whole length.
                    if (text.Length < (int)this.minimumOcrNumber)
                    {
                        short num = (short)((int)this.minimumOcrNumber - text.Length);
                        if (num > this.fillOcrNumber.Length)
                        {
                            num = (short)this.fillOcrNumber.Length;
                        }
                        text += this.fillOcrNumber.Substring(0, (int)num);
                    }
                    // Any shortfall is then filled with zeros. The zero string holds 40
                    // characters, so a gap larger than 40 makes Substring throw.
                    if (text.Length < (int)this.minimumOcrNumber)
                    {
                        string str = "0000000000000000000000000000000000000000";
                        text += str.Substring(0, (int)this.minimumOcrNumber - text.Length);
                    }
                    // Truncation comes after padding, so a maximum below the minimum wins.
                    int num2 = (int)this.maximumOcrNumber;
                    if (text.Length > num2)
                    {
                        text = text.Substring(0, num2);
                    }
                    // For lengths of 1 to 9 this is the length itself; for two-digit lengths it is
                    // the second digit, so 12 gives "2".
                    string str2 = Convert.ToString(text.Length);
                    if (str2.Length > 1)
                    {
                        str2 = str2.Substring(1, 1);
                    }
                    // The text must hold at least two characters here, or Substring throws. The
                    // two dropped characters are replaced by the length digit and the check digit,
                    // which keeps the total length unchanged.
                    text = text.Substring(0, text.Length - 2);
                    text += str2;
                    // The check digit covers the length digit too, and it is "E" if any part
                    // contained a non-digit.
                    text += this.GetLuhn(text);
                    result = text;
                }
                return result;
            }
        }

        /// <summary>
        /// Removes apostrophes and asterisks from any path. When fileName is true, it also removes
        /// the characters that cannot appear in a file name, separators included: "a:b/c?.txt"
        /// becomes "abc.txt".
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool flag = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == flag)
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
        /// Returns true when the directory exists. Otherwise, with createPath set, it asks the user
        /// whether to create it and returns true only if creation succeeds; without createPath it
        /// shows an invalid-path message and returns false. Every message is chosen by
        /// selectedLanguage, and any value other than en, no, de or fi gets the last branch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool flag = true;
            bool result;
            if (Directory.Exists(path))
            {
                result = true;
            }
            else
            {
                if (createPath == flag)
                {
                    string text;
                    if (this.selectedLanguage == "en")
                    {
                        text = string.Concat(new object[]
						{
							"The specified directory '",
							path,
							"' does not exist. Do you want to create this directory?"
						});
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text = string.Concat(new object[]
						{
							"Den angitte mappen '",
							path,
							"' eksisterer ikke. Ønsker du å lage denne mappen?"
						});
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text = string.Concat(new object[]
						{
							"Den angivne mappe '",
							path,
							"' eksisterer ikke. Vil du oprette denne mappe?"
						});
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text = string.Concat(new object[]
						{
							"Määritettyä hakemistoa '",
							path,
							"' ei ole olemassa. Haluatko luoda tämän hakemiston?"
						});
                    }
                    else
                    {
                        text = string.Concat(new object[]
						{
							"Den angivna katalogen '",
							path,
							"' existerar inte. Vill du skapa denna katalog?"
						});
                    }
                    // Answering No returns false without creating anything.
                    if (MessageBox.Show(this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        result = false;
                        return result;
                    }
                    try
                    {
                        // CreateDirectory also creates any missing parent directories; a failure
                        // shows a message and returns false.
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception)
                    {
                        if (selectedLanguage == "en")
                        {
                            text = "Could not create directory.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            text = "Kunne ikke opprette mappen.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            text = "Kunne ikke oprette mappe.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            text = "Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            text = "Kunde inte skapa katalogen.";
                        }
                        MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        result = false;
                        return result;
                    }
                }
                string text2;
                if (this.selectedLanguage == "en")
                {
                    text2 = "The path is invalid.";
                }
                else if (this.selectedLanguage == "no")
                {
                    text2 = "Filbanen er ugyldig.";
                }
                else if (this.selectedLanguage == "de")
                {
                    text2 = "Filstien er ugyldig.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    text2 = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    text2 = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(text2, this.GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Silent counterpart of ValidPath: it returns true if the directory exists or can be
        /// created, and false on any exception, without showing any message.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            bool result;
            if (Directory.Exists(path))
            {
                result = true;
            }
            else
            {
                try
                {
                    Directory.CreateDirectory(path);
                    result = true;
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Insertion sort of the combo box entries by their ToString text, following the same slot
        /// scheme and numeric fallback as SortListView. After the sort, every entry is a string,
        /// because the items are rebuilt from the sorted texts.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag = true;
            short count = (short)comboBox.Items.Count;
            if (count >= 1)
            {
                bool tryDouble = true;
                bool tryDate = true;
                string emptyMarker = "%&";
                // Each slot starts as the marker; a slot still holding it counts as free for the
                // insertion test.
                string[] array = new string[(int)count];
                for (int i = 0; i < count; i++)
                {
                    array[i] = emptyMarker;
                }
                int doubleErrors = 0;
                int dateErrors = 0;
                int itemIndex = 0;
                while (itemIndex < count)
                {
                    int position = 0;
                    while (position < count)
                    {
                        string value1;
                        string value2;
                        if (ascending == flag)
                        {
                            value1 = comboBox.Items[itemIndex].ToString();
                            value2 = array[position];
                        }
                        else
                        {
                            value2 = comboBox.Items[itemIndex].ToString();
                            value1 = array[position];
                        }
                        string current = array[position];
                        if (tryDouble == flag)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    value1 = value1.Replace(",", ".");
                                    value2 = value2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    value1 = value1.Replace(".", ",");
                                    value2 = value2.Replace(".", ",");
                                }
                                // Only the first comparison of each entry checks whether it is
                                // numeric; the third failing entry turns numeric comparison off.
                                if (position == 0)
                                    Convert.ToDouble(ascending ? value1 : value2);
                            }
                            catch (Exception)
                            {
                                doubleErrors++;
                                if (doubleErrors > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }
                        if (tryDate == flag)
                        {
                            try
                            {
                                Convert.ToDateTime(value1);
                            }
                            catch (Exception)
                            {
                                dateErrors++;
                                if (dateErrors > 2)
                                {
                                    tryDate = false;
                                }
                            }
                        }
                        if (CompareStrings(value1, value2, tryDouble) < 0 && current != emptyMarker)
                        {
                            // Entries shift right from the end. The last slot is always still
                            // free, so nothing placed is lost.
                            for (int k = count - 1; k > position; k--)
                            {
                                array[k] = array[k - 1];
                            }
                            array[position] = comboBox.Items[itemIndex].ToString();
                            // Together with the increment below, this pushes position past count
                            // and ends the scan for this entry.
                            position = count + 1;
                        }
                        else if (current == emptyMarker)
                        {
                            array[position] = comboBox.Items[itemIndex].ToString();
                            position = count + 1;
                        }
                        position++;
                    }
                    itemIndex++;
                }
                // The original item objects are replaced by their text, so any non-string item
                // loses its type here.
                comboBox.Items.Clear();
                for (int i = 0; i < count; i++)
                {
                    comboBox.Items.Add(array[i]);
                }
            }
        }

        /// <summary>
        /// Counts the occurrences of divider in the trimmed phrase and adds one. Each character is
        /// compared with divider as a one-character string, so a longer divider never matches. An
        /// empty phrase gives 1, and "a,b,,c" with "," gives 4.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            checked
            {
                int length = phrase.Length;
                int count = 0;
                int index = 0;
                while (index < length)
                {
                    if (phrase.Substring(index, 1) == divider)
                    {
                        count++;
                    }
                    index++;
                }
                return count + 1;
            }
        }

        /// <summary>
        /// Counts the spaces in the trimmed phrase and adds one, while an empty phrase gives 0.
        /// Every space counts, so "a  b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            int result;
            if (phrase == "")
            {
                result = 0;
            }
            else
            {
                checked
                {
                    int length = phrase.Length;
                    int count = 0;
                    int index = 0;
                    while (index < length)
                    {
                        if (phrase.Substring(index, 1) == " ")
                        {
                            count++;
                        }
                        index++;
                    }
                    result = count + 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Splits the trimmed phrase at each divider and trims every piece, keeping empty pieces:
        /// "a, b,c" gives "a", "b", "c", and "a,,b" gives "a", "", "b". The array is sized by
        /// CountWords(phrase, divider), so an empty phrase yields one empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            checked
            {
                short wordCount = (short)this.CountWords(phrase, divider);
                if (wordCount == 0)
                {
                    return new string[]
					{
						""
					};
                }
                string[] array = new string[(int)wordCount];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = "";
                }
                // wordLength starts at -1 because it is incremented before the character at that
                // position is tested; at a divider it then equals the length of the text since
                // wordStart.
                int wordLength = -1;
                int wordStart = 0;
                int wordIndex = 0;
                int position = 0;
                int lastPosition = phrase.Length - 1;
                for (int j = 0; j <= lastPosition; j++)
                {
                    wordLength++;
                    if (phrase.Substring(position, 1).Contains(divider))
                    {
                        if (wordLength >= 0)
                        {
                            array[wordIndex] = phrase.Substring(wordStart, wordLength);
                            array[wordIndex] = array[wordIndex].Trim();
                            wordIndex++;
                        }
                        if (wordIndex == this.CountWords(phrase, divider))
                        {
                            return array;
                        }
                        wordStart = position + 1;
                        wordLength = -1;
                    }
                    position++;
                }
                if (phrase.Length > 0)
                {
                    // The tail after the last divider becomes the final word; it is trimmed
                    // like the others.
                    array[wordIndex] = phrase.Substring(wordStart, wordLength + 1).Trim();
                }
                return array;
            }
        }

        /// <summary>
        /// Splits the trimmed phrase at spaces into non-empty words, and returns an empty array for
        /// a blank phrase. Example: "a  b" gets an array of three, fills "a" and "b", and is cut to
        /// two entries.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            string[] result;
            if (phrase == "")
            {
                result = new string[0];
            }
            else
            {
                checked
                {
                    string[] array = new string[this.CountWords(phrase)];
                    int wordLength = 0;
                    int wordStart = 0;
                    int wordIndex = 0;
                    // The scan starts at index 1 because after Trim the first character cannot be
                    // a space, so it always belongs to the first word.
                    int position = 1;
                    int lastPosition = phrase.Length - 1;
                    for (int i = 1; i <= lastPosition; i++)
                    {
                        wordLength++;
                        if (phrase.Substring(position, 1).Contains(" "))
                        {
                            // Zero-length words between two spaces are skipped; the unused slots are
                            // cut off at the end.
                            if (wordLength != 0)
                            {
                                array[wordIndex] = phrase.Substring(wordStart, wordLength);
                                wordIndex++;
                            }
                            if (wordIndex == this.CountWords(phrase))
                            {
                                result = array;
                                return result;
                            }
                            wordStart = position + 1;
                            wordLength = -1;
                        }
                        position++;
                    }
                    array[wordIndex] = phrase.Substring(wordStart, wordLength + 1);
                    // wordIndex + 1 slots were filled, one for each word found plus the tail.
                    Array.Resize(ref array, wordIndex + 1);
                    result = array;
                }
            }
            return result;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and returns None.
        /// </summary>
        private EmailAdd.UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
            {
                return EmailAdd.UserAccess.None;
            }

            if (i == 1)
            {
                return EmailAdd.UserAccess.Limited;
            }

            if (i == 2)
            {
                return EmailAdd.UserAccess.Full;
            }

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return EmailAdd.UserAccess.None;
        }

        /// <summary>
        /// Counts the semicolons in the trimmed phrase and adds one, so an empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            checked
            {
                int length = phrase.Length;
                int count = 0;
                int index = 0;
                while (index < length)
                {
                    if (phrase.Substring(index, 1) == ";")
                    {
                        count++;
                    }
                    index++;
                }
                return count + 1;
            }
        }

        /// <summary>
        /// Splits the trimmed phrase at semicolons into trimmed parts, keeping empty ones: "a; b
        /// ;c" gives "a", "b", "c", and "a;;b" gives "a", "", "b". A blank phrase returns an empty
        /// array. Like GetWords, the scan starts at index 1.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            string[] result;
            if (phrase.Trim() == "")
            {
                result = new string[0];
            }
            else
            {
                checked
                {
                    string[] array = new string[this.CountServerStrings(phrase)];
                    int partLength = 0;
                    int partStart = 0;
                    int partIndex = 0;
                    int position = 1;
                    int lastPosition = phrase.Length - 1;
                    for (int i = 1; i <= lastPosition; i++)
                    {
                        partLength++;
                        // Each part between semicolons is trimmed; the last part after the loop is
                        // too.
                        if (phrase.Substring(position, 1).Contains(";"))
                        {
                            if (partLength >= 0)
                            {
                                array[partIndex] = phrase.Substring(partStart, partLength);
                                array[partIndex] = array[partIndex].Trim();
                                partIndex++;
                            }
                            if (partIndex == this.CountServerStrings(phrase))
                            {
                                result = array;
                                return result;
                            }
                            partStart = position + 1;
                            partLength = -1;
                        }
                        position++;
                    }
                    // The text after the last semicolon is the final part; the length is increased
                    // by one because the counter lags one behind the scan position.
                    array[partIndex] = phrase.Substring(partStart, partLength + 1).Trim();
                    result = array;
                }
            }
            return result;
        }
    }
}
