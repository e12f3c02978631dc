/*
 * Helpers for the ListPosts form: they test the header string of users and settings files, write
 * the file-settings file, build file names, check or create directories, compute and check Luhn
 * digits, build OCR reference numbers, match text against wildcard lists, split text into words or
 * server names, and sort ListView and ComboBox contents. Both sort methods build a new ordered
 * array by inserting one entry at a time, compare entries through CompareStrings, then clear and
 * refill the control. Several methods read form fields: strDecimal for decimal marks,
 * selectedLanguage for message text, the ocr fields for CreateOCR, and mainDirectory for the
 * settings file. CreateOCR ends with GetLuhn, whose digit CheckLuhn accepts, and the word and
 * server splitters size their arrays with the matching counting method.
 */
using BarcodeLib;
using System;
using System.DirectoryServices;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ListPosts : Form
    {
        /// <summary>
        /// Returns true only when the file opens for reading and its first string, as
        /// BinaryReader.ReadString reads it, is exactly "Users". A missing, locked or unreadable
        /// file, or a read past the end, lands in the catch and gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // ReadString reads a length prefix and then that many characters, so this matches
                // files whose first write was a BinaryWriter.Write of a string.
                if (new BinaryReader(fileStream).ReadString() != "Users")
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
                    // If the constructor threw, fileStream is still null and this Close throws as
                    // well; the empty inner catch swallows that so the method still returns false.
                    fileStream.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, except only the first 8 characters must be "Settings", so a
        /// header that continues after that word also passes. A header shorter than 8 characters
        /// makes Substring throw, and the catch turns that into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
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

        /// <summary>
        /// Reports success without reading anything, so callers get true whatever is on disk.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes Ekonomi.bin in mainDirectory; FileMode.Create replaces any earlier file. The
        /// layout is two length-prefixed strings: the advanced flag, then fileNameFileSettings.
        /// Opening the file is outside the try, so a failure there is thrown to the caller instead
        /// of becoming false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            try
            {
                bool advanced = useAdvancedFileSettings;
                // bool.ToString gives "True" or "False", so whatever reads this file gets text
                // back and has to parse it, not a boolean byte.
                binaryWriter.Write(advanced.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Empty or null fileName gives "", and an empty extension returns fileName unchanged,
        /// before any other step.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool trueValue = true;
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            // Dots are stripped from the extension, so ".pdf" and "pdf" give the same result;
            // exactly one dot is then put back in front of it.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == trueValue)
            {
                int startIndex = 0;
                // The cut is at the first dot in the whole string, not the last, so every existing
                // extension goes: "report.old.doc" with "pdf" becomes "report.pdf", while with
                // removeOtherExtensions false it becomes "report.old.doc.pdf".
                while (startIndex < fileName.Length)
                {
                    if (fileName.Substring(startIndex, 1) == ".")
                    {
                        fileName = fileName.Substring(0, startIndex);
                        break;
                    }
                    startIndex++;
                }
            }
            return fileName + "." + extension;
        }

        /// <summary>
        /// Hyphens and spaces are removed first, so grouped numbers such as "1234 5678" are checked
        /// as one run of digits.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            bool trueValue = true;
            short weight = 1;
            short sum = 0;
            short product = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;
            int i;
            // Walks from the rightmost digit leftwards with weights 1, 2, 1, 2 and so on; the
            // check digit sits at the right end and gets weight 1.
            for (i = length; i > 0; i--)
            {
                try
                {
                    // Any character that is not a digit makes Convert.ToInt16 throw, and the whole
                    // number is reported invalid.
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    return false;
                }
                // A product above 9 can only be 10 to 18, a digit times 2, so subtracting 9 gives
                // the sum of its two digits.
                if (product > 9)
                {
                    sum = (short)(sum + product - 9);
                }
                else
                {
                    sum = (short)(product + sum);
                }
                // Weight goes from 1 to 2, and 3 is folded back to 1, so it alternates between 1
                // and 2.
                weight = (short)(weight + 1);
                short nextWeight;
                if (weight == 3)
                {
                    nextWeight = 1;
                }
                else
                {
                    nextWeight = weight;
                }
                weight = nextWeight;
            }
            // Valid when the sum's decimal text ends in 0, meaning the sum is a multiple of 10.
            // Example "18": 8×1 + 1×2 = 10, valid. An empty string leaves sum at 0 and also gives
            // true.
            return Convert.ToString(sum).EndsWith("0") == trueValue;
        }

        /// <summary>
        /// Computes the digit to append to strValue. Weights start at 2 on the rightmost digit
        /// because that digit moves one place left once the check digit is added, where CheckLuhn
        /// gives it weight 2. Returns "E" instead of a digit when any character is not a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short weight = 2;
            short sum = 0;
            short product = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;
            int i;
            for (i = length; i > 0; i--)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (product > 9)
                {
                    sum = (short)(sum + product - 9);
                }
                else
                {
                    sum = (short)(product + sum);
                }
                weight = (short)(weight + 1);
                short nextWeight;
                if (weight == 3)
                {
                    nextWeight = 1;
                }
                else
                {
                    nextWeight = weight;
                }
                weight = nextWeight;
            }
            string sumText = Convert.ToString(sum);
            string lastDigit = sumText.Substring(sumText.Length - 1, 1);
            // The check digit is 10 minus the last digit of the sum, with 10 turned into 0.
            // Example "1": 1×2 = 2, sum 2, check digit 8, and CheckLuhn("18") is true.
            short checkDigit = (short)(10 - Convert.ToInt16(lastDigit));
            short result;
            if (10 == checkDigit)
            {
                result = 0;
            }
            else
            {
                result = checkDigit;
            }
            checkDigit = result;
            return Convert.ToString(checkDigit);
        }

        /// <summary>
        /// Sorts by the text in column indexColumn, where 0 is the item text and higher values are
        /// subitems. An empty list returns at once; otherwise the wait cursor shows while the sort
        /// runs.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool trueValue = true;
            int count = listView.Items.Count;
            if (count < 1)
            {
                return;
            }
            // The subitem count is taken from the first item only, and every slot is built to that
            // size.
            short subItemCount = (short)listView.Items[0].SubItems.Count;
            bool tryDouble = true;
            bool tryDate = true;
            // Built-in sorting is switched off so that the later Items.Add calls keep the order
            // built here instead of re-sorting by item text.
            listView.Sorting = SortOrder.None;
            Cursor = Cursors.WaitCursor;
            string placeholder = "%&";
            // Each slot starts as a fresh item whose text and subitems hold the placeholder "%&";
            // a slot still holding it in the sort column counts as empty. A new ListViewItem
            // already has one subitem for its text, so each slot ends up with one more subitem
            // than the source items.
            ListViewItem[] sortedItems = new ListViewItem[count];
            for (int j = 0; j < count; j++)
            {
                sortedItems[j] = new ListViewItem();
                sortedItems[j].Text = placeholder;
                for (int m = 0; m < subItemCount; m++)
                {
                    sortedItems[j].SubItems.Add(placeholder);
                }
            }
            int doubleFailures = 0;
            int dateFailures = 0;
            // Insertion: each source item k walks along the slots from the front until it goes
            // before a filled slot or lands in the first empty one. Only k slots are filled when
            // item k arrives, so the last slot pushed out by a shift is always still empty.
            for (int k = 0; k < count; k++)
            {
                int i = 0;
                while (i < count)
                {
                    string value1;
                    string value2;
                    // For descending order the operands are swapped, so the test becomes "slot is
                    // less than item" and larger values end up first.
                    if (ascending == trueValue)
                    {
                        value1 = listView.Items[k].SubItems[indexColumn].Text;
                        value2 = sortedItems[i].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        value2 = listView.Items[k].SubItems[indexColumn].Text;
                        value1 = sortedItems[i].SubItems[indexColumn].Text;
                    }
                    string current = sortedItems[i].SubItems[indexColumn].Text;
                    // Numeric comparison stays on until more than two values fail to parse, and
                    // then it is off for the rest of the sort. A column can therefore be compared
                    // partly as numbers and partly as text. value1 and value2 have their decimal
                    // mark switched to match strDecimal before they are compared. Placeholder
                    // slots are not parsed.
                    if (tryDouble == trueValue)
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
                            // The parse is probed only at the first slot, so each source item
                            // counts at most once toward the failure limit.
                            if (i == 0)
                                Convert.ToDouble(ascending ? value1 : value2);
                        }
                        catch (Exception)
                        {
                            doubleFailures++;
                            bool stillTry;
                            if (doubleFailures <= 2)
                            {
                                stillTry = tryDouble;
                            }
                            else
                            {
                                stillTry = false;
                            }
                            tryDouble = stillTry;
                        }
                    }
                    // Dates are probed the same way, once per source item on the first slot, and
                    // dropped after more than two failures.
                    if (tryDate == trueValue && i == 0)
                    {
                        try
                        {
                            Convert.ToDateTime(ascending ? value1 : value2);
                        }
                        catch (Exception)
                        {
                            dateFailures++;
                            bool stillTry;
                            if (dateFailures <= 2)
                            {
                                stillTry = tryDate;
                            }
                            else
                            {
                                stillTry = false;
                            }
                            tryDate = stillTry;
                        }
                    }
                    // A filled slot that compares greater than the item makes room: slots from i
                    // onward move down one place by text copy, and the item is copied into slot i.
                    // Equal values do not stop the walk, so items with the same key keep their
                    // original relative order.
                    if (CompareStrings(value1, value2, tryDouble, tryDate) < 0 && current != placeholder)
                    {
                        for (int m = count - 1; m > i; m--)
                        {
                            CloneListViewItem(sortedItems[m], sortedItems[m - 1]);
                        }
                        CloneListViewItem(sortedItems[i], listView.Items[k]);
                        // Setting i past count ends the while loop once the i++ below runs.
                        i = count + 1;
                    }
                    else if (current == placeholder)
                    {
                        CloneListViewItem(sortedItems[i], listView.Items[k]);
                        i = count + 1;
                    }
                    i++;
                }
            }
            // The list is refilled with the slot items built here, so only texts carry over; other
            // properties of the original items are not on them.
            listView.Items.Clear();
            for (int n = 0; n < count; n++)
            {
                listView.Items.Add(sortedItems[n]);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies texts from item2 into item1 in place; item1 keeps its own object and its other
        /// properties. The loop stops one short of item1's subitem count, which for a SortListView
        /// slot with its one extra subitem is exactly the source's subitems, index 0 being the item
        /// text again. If item2 has fewer subitems, the out-of-range access throws and the empty
        /// catch leaves the rest of item1 unchanged.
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
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Numbers are tried first, then dates, then ordinal text. If a number parse fails, dates
        /// are tried next when tryDate is set, then text. The text comparison's sign is returned as
        /// a short.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool trueValue = true;
            if (tryDouble == trueValue)
            {
                try
                {
                    double number1 = Convert.ToDouble(string1);
                    double number2 = Convert.ToDouble(string2);
                    if (number1 < number2)
                    {
                        return -1;
                    }
                    if (number1 > number2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            if (tryDate == trueValue)
            {
                try
                {
                    // Convert.ToDateTime also follows the current culture's date formats; a
                    // placeholder or plain word fails here and drops to text.
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);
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
                catch (Exception)
                {
                }
            }
            // string.Compare with two arguments compares by the current culture, not ordinally;
            // callers use only the sign of the result, cast here to short.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Never tries dates, because tryDate is fixed to false; SortComboBox compares through this
        /// overload.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Blank pattern list or blank text gives false before any parsing. Trim is called on
            // both arguments, so neither may be null.
            if (string.IsNullOrEmpty(strSubStrings.Trim()))
            {
                return false;
            }
            if (string.IsNullOrEmpty(strCheck.Trim()))
            {
                return false;
            }
            strCheck = strCheck.Trim();
            // One pattern per ";" or "|" separator plus one. The loop stops before the last
            // character, so a separator in the final position is not counted: "a;b;" gives 2
            // patterns.
            int patternCount = 1;
            for (int n = 0; n < strSubStrings.Length - 1; n++)
            {
                if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|")
                {
                    patternCount++;
                }
            }
            string[] patterns = new string[patternCount];
            for (int n = 0; n < patterns.Length; n++)
            {
                patterns[n] = "";
            }
            short patternIndex = 0;
            short start = 0;
            // The two appended separators make sure the last pattern is closed by a separator;
            // parsing stops once every slot is filled, so extra separators are ignored. Example
            // "ab%;|%cd" gives "ab%", "" and "%cd", each trimmed.
            strSubStrings += ";;";
            for (int j = 0; j < strSubStrings.Length - 1; j++)
            {
                if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                {
                    patterns[patternIndex] = strSubStrings.Substring(start, j - start).Trim();
                    start = (short)(j + 1);
                    patternIndex++;
                    if (patternIndex == patterns.Length)
                    {
                        break;
                    }
                }
            }
            for (int p = 0; p < patterns.Length; p++)
            {
                // A lone "%" matches any text that is not blank.
                if (patterns[p] == "%")
                {
                    return true;
                }
                // Patterns that are empty once % is removed, such as the "" between two
                // separators, and patterns longer than the text are skipped. All matching below is
                // case-sensitive.
                if (patterns[p].Replace("%", "").Length > 0 && patterns[p].Replace("%", "").Length <= strCheck.Length)
                {
                    // A pattern without % must equal the whole trimmed text.
                    if (!patterns[p].Contains("%") && patterns[p] == strCheck)
                    {
                        return true;
                    }
                    // "%x%" matches when x appears anywhere in the text.
                    if (patterns[p].Substring(patterns[p].Length - 1, 1) == "%" && patterns[p].Substring(0, 1) == "%")
                    {
                        patterns[p] = patterns[p].Substring(1, patterns[p].Length - 2);
                        if (strCheck.Contains(patterns[p]) || strCheck == patterns[p])
                        {
                            return true;
                        }
                    }
                    else if (patterns[p].Substring(patterns[p].Length - 1, 1) == "%")
                    {
                        // "x%" matches text starting with x; example "ab%" matches "abxcd".
                        patterns[p] = patterns[p].Substring(0, patterns[p].Length - 1);
                        if (patterns[p].Length <= strCheck.Length)
                        {
                            string prefix = patterns[p];
                            if (strCheck.Substring(0, prefix.Length) == prefix)
                            {
                                return true;
                            }
                        }
                    }
                    else if (patterns[p].Substring(0, 1) == "%")
                    {
                        // "%x" matches text ending with x. A % only inside a pattern, as in "a%b",
                        // reaches none of these branches and matches nothing.
                        patterns[p] = patterns[p].Substring(1, patterns[p].Length - 1);
                        if (patterns[p].Length <= strCheck.Length)
                        {
                            string suffix = patterns[p];
                            if (strCheck.Substring(strCheck.Length - patterns[p].Length, suffix.Length) == suffix)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a payment reference from up to three number parts, padded, cut to length, then
        /// closed by a length digit and a Luhn digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // With OCR switched off the reference is just "0".
            if (!ocrUse)
            {
                return "0";
            }

            string ocrNumber = "";
            // Parts are appended by their order fields: every part with order 1, then 2, then 3,
            // customer before bill before organisation within one position. A part whose order is
            // none of 1 to 3 is left out.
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
            // Padding first takes as much as needed from the start of fillOcrNumber; if that is
            // too short, zeros make up the rest of minimumOcrNumber.
            if (ocrNumber.Length < minimumOcrNumber)
            {
                short fillLength = (short)(minimumOcrNumber - ocrNumber.Length);
                if (fillLength > fillOcrNumber.Length)
                {
                    fillLength = (short)fillOcrNumber.Length;
                }
                ocrNumber += fillOcrNumber.Substring(0, fillLength);
            }
            if (ocrNumber.Length < minimumOcrNumber)
            {
                string zeros = "0000000000000000000000000000000000000000";
                ocrNumber += zeros.Substring(0, minimumOcrNumber - ocrNumber.Length);
            }
            short maximum = maximumOcrNumber;
            // Longer numbers are cut at the end to maximumOcrNumber, keeping the leading parts.
            if (ocrNumber.Length > maximum)
            {
                ocrNumber = ocrNumber.Substring(0, maximum);
            }
            // The length digit is the last digit of a two-digit length, so 12 gives "2", or the
            // length itself when under 10.
            string lengthDigit = Convert.ToString(ocrNumber.Length);
            if (lengthDigit.Length > 1)
            {
                lengthDigit = lengthDigit.Substring(1, 1);
            }
            // The last two characters are replaced by the length digit and the Luhn digit, so the
            // final length equals the length after padding and cutting, which is the length the
            // length digit describes.
            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
            ocrNumber += lengthDigit;
            // Example: customer "123" at order 1, bill "4567" at order 2, organisation "" at order
            // 3, empty fill, minimum 10, maximum at least 10: "1234567" is padded to "1234567000",
            // the length digit is "0", giving "123456700", and GetLuhn adds "4" for "1234567004".
            // A non-digit in any part makes GetLuhn return "E" as the last character.
            return ocrNumber + this.GetLuhn(ocrNumber);
        }

        /// <summary>
        /// Apostrophes and asterisks are always removed. With fileName set, colons, both slash
        /// kinds and the other characters listed below go too, so "C:\a?b" becomes "Cab"; with it
        /// unset the separators stay and a whole path can be cleaned.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool trueValue = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == trueValue)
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
        /// An existing directory returns true with no dialog. With createPath set, the user is
        /// asked in selectedLanguage whether to create it; a refusal returns false silently, and a
        /// failed creation shows an error before returning false. With createPath unset, an
        /// invalid-path message is shown and false returned. Codes other than en, no, de and fi get
        /// the last text in each chain.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool trueValue = true;
            if (Directory.Exists(path))
            {
                return true;
            }
            if (createPath == trueValue)
            {
                string question;
                if (selectedLanguage == "en")
                {
                    question = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else
                {
                    if (selectedLanguage == "no")
                    {
                        question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    }
                    else
                    {
                        if (selectedLanguage == "de")
                        {
                            question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                        }
                        else
                        {
                            if (selectedLanguage == "fi")
                            {
                                question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                            }
                            else
                            {
                                question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                            }
                        }
                    }
                }
                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    // CreateDirectory also creates any missing parent directories, so a deep path
                    // needs only this one call.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    string errorMessage;
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "Could not create directory.";
                    }
                    else
                    {
                        if (selectedLanguage == "no")
                        {
                            errorMessage = "Kunne ikke opprette mappen.";
                        }
                        else
                        {
                            if (selectedLanguage == "de")
                            {
                                errorMessage = "Kunne ikke oprette mappe.";
                            }
                            else
                            {
                                if (selectedLanguage == "fi")
                                {
                                    errorMessage = "Hakemistoa ei voitu luoda.";
                                }
                                else
                                {
                                    errorMessage = "Kunde inte skapa katalogen.";
                                }
                            }
                        }
                    }
                    MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            string invalidMessage;
            if (selectedLanguage == "en")
            {
                invalidMessage = "The path is invalid.";
            }
            else
            {
                if (selectedLanguage == "no")
                {
                    invalidMessage = "Filbanen er ugyldig.";
                }
                else
                {
                    if (selectedLanguage == "de")
                    {
                        invalidMessage = "Filstien er ugyldig.";
                    }
                    else
                    {
                        if (selectedLanguage == "fi")
                        {
                            invalidMessage = "Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            invalidMessage = "Sökvägen är ogiltig.";
                        }
                    }
                }
            }
            MessageBox.Show(invalidMessage, GetMessageTitle(invalidMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// The creation step of ValidPath without any dialog: true when the directory exists or is
        /// created with its parents, false on any exception.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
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
            }
            return false;
        }

        /// <summary>
        /// Sorts with the same insertion scheme as SortListView, but on each item's ToString text
        /// and with the number-only CompareStrings overload. The box is refilled with those
        /// strings, so items that were other objects come back as plain strings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool trueValue = true;
            short count = (short)comboBox.Items.Count;
            if (count < 1)
            {
                return;
            }
            bool tryDouble = true;
            bool tryDate = true;
            string placeholder = "%&";
            string[] sortedItems = new string[count];
            for (int j = 0; j < count; j++)
            {
                // Every slot starts as the "%&" placeholder, which marks it as empty during
                // insertion.
                sortedItems[j] = placeholder;
            }
            int doubleFailures = 0;
            int dateFailures = 0;
            for (int k = 0; k < count; k++)
            {
                int i = 0;
                while (i < count)
                {
                    string value1;
                    string value2;
                    if (ascending == trueValue)
                    {
                        value1 = comboBox.Items[k].ToString();
                        value2 = sortedItems[i];
                    }
                    else
                    {
                        value2 = comboBox.Items[k].ToString();
                        value1 = sortedItems[i];
                    }
                    string current = sortedItems[i];
                    if (tryDouble == trueValue)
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
                            // As in SortListView, numbers are probed once per item at the first
                            // slot and given up after more than two failures.
                            if (i == 0)
                                Convert.ToDouble(ascending ? value1 : value2);
                        }
                        catch (Exception)
                        {
                            doubleFailures++;
                            bool stillTry;
                            if (doubleFailures <= 2)
                            {
                                stillTry = tryDouble;
                            }
                            else
                            {
                                stillTry = false;
                            }
                            tryDouble = stillTry;
                        }
                    }
                    if (tryDate == trueValue)
                    {
                        try
                        {
                            Convert.ToDateTime(value1);
                        }
                        catch (Exception)
                        {
                            dateFailures++;
                            bool stillTry;
                            if (dateFailures <= 2)
                            {
                                stillTry = tryDate;
                            }
                            else
                            {
                                stillTry = false;
                            }
                            tryDate = stillTry;
                        }
                    }
                    // Equal values walk on to the next slot, so ties keep their original order.
                    if (CompareStrings(value1, value2, tryDouble) < 0 && current != placeholder)
                    {
                        for (int m = count - 1; m > i; m--)
                        {
                            sortedItems[m] = sortedItems[m - 1];
                        }
                        sortedItems[i] = comboBox.Items[k].ToString();
                        i = count + 1;
                    }
                    else if (current == placeholder)
                    {
                        sortedItems[i] = comboBox.Items[k].ToString();
                        i = count + 1;
                    }
                    i++;
                }
            }
            comboBox.Items.Clear();
            for (int n = 0; n < count; n++)
            {
                comboBox.Items.Add(sortedItems[n]);
            }
        }

        /// <summary>
        /// Counts divider occurrences in the trimmed text and adds one, so empty text gives 1,
        /// "a,b,,c" with "," gives 4, and a divider longer than one character never matches and
        /// gives 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int dividers = 0;
            int i = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(i, 1) == divider)
                    {
                        dividers++;
                    }
                    i++;
                }
                while (i < length);
            }
            return dividers + 1;
        }

        /// <summary>
        /// Empty text gives 0; otherwise spaces plus one. Every space counts, so "a  b" gives 3
        /// although it holds two words; GetWords uses this as an upper bound.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;
            int spaces = 0;
            int i = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(i, 1) == " ")
                    {
                        spaces++;
                    }
                    i++;
                }
                while (i < length);
            }
            return spaces + 1;
        }

        /// <summary>
        /// Splits on a one-character divider and trims each piece. The last piece is taken after
        /// the loop, using wordLength + 1 because wordLength lags one behind the index. For
        /// example, "a,b,c" gives "a", "b" and "c".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0)
            {
                return new string[]
                {
                    ""
                };
            }
            string[] words = new string[wordCount];
            for (int n = 0; n < words.Length; n++)
            {
                words[n] = "";
            }
            int wordLength = -1;
            int start = 0;
            int wordIndex = 0;
            // Empty pieces are kept: "a,,b" gives "a", "" and "b", and empty text gives a single
            // "".
            for (int i = 0; i < phrase.Length; i++)
            {
                wordLength++;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (wordLength >= 0)
                    {
                        words[wordIndex] = phrase.Substring(start, wordLength);
                        words[wordIndex] = words[wordIndex].Trim();
                        wordIndex++;
                    }
                    if (wordIndex == CountWords(phrase, divider))
                    {
                        return words;
                    }
                    start = i + 1;
                    wordLength = -1;
                }
            }
            if (phrase.Length > 0)
            {
                words[wordIndex] = phrase.Substring(start, wordLength + 1).Trim();
            }
            return words;
        }

        /// <summary>
        /// Empty text gives an empty array. The array size comes from CountWords, and the slots of
        /// skipped empty words are cut off at the end.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            string[] words = new string[CountWords(phrase)];
            int wordLength = 0;
            int start = 0;
            int wordIndex = 0;
            // Starts at index 1 because after Trim the first character cannot be a space.
            for (int i = 1; i < phrase.Length; i++)
            {
                wordLength++;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // A space right after another leaves wordLength at 0, so no empty word is
                    // stored: "a  b" fills "a" and "b" in an array first sized 3.
                    if (wordLength != 0)
                    {
                        words[wordIndex] = phrase.Substring(start, wordLength);
                        wordIndex++;
                    }
                    if (wordIndex == CountWords(phrase))
                    {
                        return words;
                    }
                    start = i + 1;
                    wordLength = -1;
                }
            }
            // For text without spaces, wordLength has counted up to Length - 1, so "abc" gives
            // Substring(0, 3), the whole text.
            words[wordIndex] = phrase.Substring(start, wordLength + 1);
            Array.Resize(ref words, wordIndex + 1);
            return words;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and falls back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
            {
                return UserAccess.None;
            }
            if (i == 1)
            {
                return UserAccess.Limited;
            }
            if (i == 2)
            {
                return UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Counts ";" in the trimmed text plus one, so empty text gives 1; GetServerStringArray
        /// sizes its array with it.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int separators = 0;
            int i = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(i, 1) == ";")
                    {
                        separators++;
                    }
                    i++;
                }
                while (i < length);
            }
            return separators + 1;
        }

        /// <summary>
        /// Splits a ";" separated server list and trims every part. Empty or blank text gives
        /// an empty array. For example, "a; b;c" gives "a", "b" and "c".
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] servers = new string[CountServerStrings(phrase)];
            int partLength = 0;
            int start = 0;
            int serverIndex = 0;
            // Consecutive separators keep an empty entry: "a;;b" gives "a", "" and "b", and "a;"
            // ends with "".
            for (int i = 1; i < phrase.Length; i++)
            {
                partLength++;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (partLength >= 0)
                    {
                        servers[serverIndex] = phrase.Substring(start, partLength);
                        servers[serverIndex] = servers[serverIndex].Trim();
                        serverIndex++;
                    }
                    if (serverIndex == CountServerStrings(phrase))
                    {
                        return servers;
                    }
                    start = i + 1;
                    partLength = -1;
                }
            }
            // The final part runs from just after the last separator to the end; partLength + 1
            // covers its last character.
            servers[serverIndex] = phrase.Substring(start, partLength + 1).Trim();
            return servers;
        }
    }
}
