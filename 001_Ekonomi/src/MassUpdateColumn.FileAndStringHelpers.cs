/*
 * Provides the form's file, text and sorting helpers: probing and writing binary settings files,
 * file name and path handling, Luhn check digits and OCR reference building, wildcard matching,
 * and in-place sorting of ListView and ComboBox contents. The two sort methods share one insertion
 * scheme: a result array is filled with a "%&" placeholder, each source entry is inserted before
 * the first filled slot it precedes, and the control is then cleared and refilled from the array.
 * Both sorts and CompareStrings read the form field strDecimal to line up decimal separators
 * before numeric parsing. CreateOCR builds on GetLuhn, and the word and server-string splitters
 * each size their result array with the matching counting method.
 */
namespace Ekonomi
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class MassUpdateColumn : Form
    {
        /// <summary>
        /// Accepts a file only if its first length-prefixed string, as read by
        /// BinaryReader.ReadString, is exactly "Users"; a missing file, an unreadable or short
        /// file, or any other exception gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                string str = new BinaryReader(stream).ReadString();
                if (str != "Users")
                {
                    stream.Close();
                    return false;
                }
                stream.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor itself threw, stream is still null and this Close
                // throws; the inner empty catch swallows that so the method still returns false.
                try
                {
                    stream.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Like LoadUsersTest, but only the first eight characters of the leading string must be
        /// "Settings", so "Settings2" passes; a leading string shorter than eight characters makes
        /// Substring throw, which the catch turns into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                string str = new BinaryReader(stream).ReadString();
                if (str.Substring(0, 8) != "Settings")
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
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Overwrites Ekonomi.bin with two length-prefixed strings; mainDirectory is joined by
        /// plain concatenation, so it must already end with a directory separator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            FileStream output = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(output);
            try
            {
                bool useAdvancedFileSettings = this.useAdvancedFileSettings;
                // The flag is stored as the text "True" or "False", not as a binary bool, so a
                // reader must take two ReadString calls in this order and parse the first.
                writer.Write(useAdvancedFileSettings.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            // Closing the FileStream flushes its buffer, so the two strings reach the disk only
            // here.
            output.Close();
            return true;
        }

        /// <summary>
        /// Null or empty fileName gives "", and an empty extension leaves the name unchanged; dots
        /// in extension are dropped, so ".csv" and "csv" act alike. With removeOtherExtensions
        /// false, "report.txt" and "pdf" give "report.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool flag = true;
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == flag)
            {
                // Cuts at the first dot, not the last, so "a.b.txt" with "csv" becomes "a.csv".
                for (int i = 0; i < fileName.Length; i++)
                {
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
                }
            }
            return (fileName + "." + extension);
        }

        /// <summary>
        /// Luhn check over the whole number including its final check digit; hyphens and spaces are
        /// ignored, and any other non-digit makes Convert.ToInt16 throw, giving false. Example:
        /// "125" is 5*1 + 2*2 + 1*1 = 10, which ends in 0, so it is valid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            bool flag = true;
            int length = strValue.Length;
            short num2 = 0;
            short num3 = 0;
            int num4;
            short index = 0;

            // The rightmost digit is weighted 1 because it is the check digit itself.
            num2 = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;
            for (num4 = length; num4 > 0; num4 = (int)(num4 - 1))
            {
                try
                {
                    index = (short)(Convert.ToInt16(strValue.Substring(num4 - 1, 1)) * num2);
                }
                catch (Exception)
                {
                    return false;
                }
                // A doubled digit is at most 18, so subtracting 9 equals adding its two digits;
                // 7*2 = 14 counts as 5.
                if (index > 9)
                {
                    num3 = (short)((num3 + index) - 9);
                }
                else
                {
                    num3 = (short)(index + num3);
                }
                num2 = (short)(num2 + 1);
                // Advancing the weight and wrapping 3 back to 1 alternates the weights 1, 2, 1, 2
                // from the right.
                num2 = (short)((num2 != 3) ? num2 : 1);
            }
            // Testing whether the decimal text of the sum ends in "0" is the same as testing that
            // the sum is a multiple of 10.
            return (Convert.ToString(num3).EndsWith("0") == flag);
        }

        /// <summary>
        /// Computes the Luhn digit to append to strValue and returns it as one character, or "E"
        /// when a character other than a digit, hyphen or space is found. Example: "7992739871"
        /// sums to 67, so the result is 10 - 7 = "3".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int length = strValue.Length;
            short num2 =0;
            short num3 = 0;
            short num4 = 0;
            int num5;
            short index = 0;

            // The weight starts at 2 because the digit being computed will sit to the right of
            // strValue, so its current last digit is the one that gets doubled.
            num2 = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;
            for (num5 = length; num5 > 0; num5 = (int)(num5 - 1))
            {
                try
                {
                    index = (short)(Convert.ToInt16(strValue.Substring(num5 - 1, 1)) * num2);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (index > 9)
                {
                    num3 = (short)((num3 + index) - 9);
                }
                else
                {
                    num3 = (short)(index + num3);
                }
                num2 = (short)(num2 + 1);
                num2 = (short)((num2 != 3) ? num2 : 1);
            }
            string str2 = Convert.ToString(num3);
            string str = str2.Substring(str2.Length - 1, 1);
            // The check digit is 10 minus the sum's last digit, and a result of 10 is folded to 0;
            // a sum of 40 gives "0", not "10".
            num4 = (short)(10 - Convert.ToInt16(str));
            num4 = (short)((num4 != 10) ? num4 : 0);
            return Convert.ToString(num4);
        }

        /// <summary>
        /// Sorts listView in place by the text of column indexColumn, ascending or descending, by
        /// insertion into a placeholder-filled array of new items. Values are compared as numbers
        /// until three number parses fail, then as dates until three date parses fail, then as
        /// text. The shape of the first item sets how many placeholder subitems every new item
        /// gets.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag = true;
            int num2;

            int count = listView.Items.Count;
            if (count >= 1)
            {
                string text1;

                int num3;
                int index;
                int num5;
                string text4;
                bool flag2;
                bool flag3;
                int num6;
                int num7;
                uint num8;
                string text5;
                string text6;
                int num10;
                short num11;
                num11 = (short)listView.Items[0].SubItems.Count;
                flag3 = true;
                flag2 = true;
                // Sorting is switched off so the control does not reorder items on its own while
                // they are cleared and re-added below.
                listView.Sorting = SortOrder.None;
                base.Cursor = Cursors.WaitCursor;
                // "%&" marks a slot that has not been filled yet; a real cell holding exactly this
                // text would be taken for an empty slot.
                text4 = "%&";
                ListViewItem[] itemArray = new ListViewItem[count];
                num5 = 0;
                num10 = count;
                if (0 < num10)
                {
                    do
                    {
                        // Each placeholder item gets num11 extra subitems on top of the one that
                        // holds Text, so any column of the first item can be read from it.
                        itemArray[num5] = new ListViewItem();
                        itemArray[num5].Text = System.Convert.ToString(text4);
                        num10 = (short)num11;
                        if (0 < num10)
                        {
                            num8 = (uint)num10;
                            do
                            {
                                itemArray[num5].SubItems.Add(text4);
                                num8 -= 1;
                            }
                            while (num8 > 0);
                        }
                        num5++;
                    }
                    while (num5 < count);
                }
                // num6 and num7 count failed number and date parses across the whole sort; they
                // are never reset.
                num6 = 0;
                num7 = 0;
                num3 = 0;
                // Invariant: before source item num3 is placed, exactly num3 slots at the front of
                // itemArray are filled, in sorted order, and the rest still hold the placeholder.
                while (num3 < count)
                {
                    for (num2 = 0; num2 < count; num2++)
                    {
                        // For descending order the two operands are swapped, so the same "less
                        // than 0" test places larger values first.
                        if (ascending == flag)
                        {
                            text1 = listView.Items[num3].SubItems[(int)indexColumn].Text;
                            text6 = itemArray[num2].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            text6 = listView.Items[num3].SubItems[(int)indexColumn].Text;
                            text1 = itemArray[num2].SubItems[(int)indexColumn].Text;
                        }
                        text5 = itemArray[num2].SubItems[(int)indexColumn].Text;
                        if (flag3 == flag)
                        {
                            try
                            {
                                // Both separators are turned into the current strDecimal, so "1,5"
                                // and "1.5" parse alike. This changes only the compared values text1
                                // and text2, not the cell.
                                if (strDecimal == ".")
                                {
                                    text1 = text1.Replace(",", ".");
                                    text6 = text6.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    text1 = text1.Replace(".", ",");
                                    text6 = text6.Replace(".", ",");
                                }
                                // The parse test runs once per source item, at num2 == 0, and
                                // always on the source cell; once three have failed, flag3 stays
                                // false and the separator replacement also stops.
                                if (num2 == 0)
                                    Convert.ToDouble(ascending ? text1 : text6);
                            }
                            catch (Exception)
                            {
                                num6++;
                                // The ternary keeps flag3 until the failure count passes 2, so
                                // numeric comparison is dropped only on the third failed parse.
                                flag3 = (num6 <= 2) ? flag3 : false;
                            }
                        }
                        if (flag2 == flag && num2 == 0)
                        {
                            try
                            {
                                DateTime time = Convert.ToDateTime(ascending ? text1 : text6);
                            }
                            catch (Exception)
                            {
                                num7++;
                                flag2 = (num7 <= 2) ? flag2 : false;
                            }
                        }
                        // Inserts the source item before the first filled slot that it precedes;
                        // the placeholder check keeps an empty slot from being treated as a real
                        // value.
                        if ((CompareStrings(text1, text6, flag3, flag2) < 0) && (text5 != text4))
                        {
                            // Shifting runs from the end down to num2 + 1; slot count-1 is always
                            // a placeholder at this point, so nothing filled is lost.
                            index = (int)count - 1;
                            if (index > num2)
                            {
                                do
                                {
                                    CloneListViewItem(itemArray[index], itemArray[index - 1]);
                                    index -= 1;
                                }
                                while (index > num2);
                            }
                            CloneListViewItem(itemArray[num2], listView.Items[num3]);
                            // Setting num2 past count ends the scan, because continue still runs
                            // num2++ and the loop test then fails.
                            num2 = count + 1;
                            continue;
                        }
                        // Reaching a placeholder means the item follows every filled slot, so it
                        // goes into the first free position.
                        if (text5 == text4)
                        {
                            CloneListViewItem(itemArray[num2], listView.Items[num3]);
                            num2 = count + 1;
                        }
                    }
                    num3++;
                }
                // The control is refilled from itemArray, so the items shown afterwards are the
                // new copies, not the original ListViewItem objects.
                listView.Items.Clear();
                for (num2 = 0; num2 < count; num2++)
                {
                    listView.Items.Add(itemArray[num2]);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies Text and then subitem texts from item2 into item1, for indexes below item1's
        /// subitem count minus one. If item2 has fewer subitems, the exception stops the copy part
        /// way and is swallowed, leaving the remaining subitems of item1 unchanged.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                int index = 0;
                while (index < (item1.SubItems.Count - 1))
                {
                    item1.SubItems[index].Text = item2.SubItems[index].Text;
                    index++;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This returns -1, 0 or 1 for numbers and dates. For text it returns the string.Compare
        /// result cast to short, so callers test only the sign. If a number parse fails, dates are
        /// tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool flag = true;
            short num;
            if (tryDouble == flag)
            {
                try
                {
                    double num2 = Convert.ToDouble(string1);
                    double num3 = System.Convert.ToDouble(string2);
                    if (num2 < num3)
                    {
                        return -1;
                    }
                    if (num2 > num3)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            if (tryDate == flag)
            {
                try
                {
                    DateTime time = Convert.ToDateTime(string1);
                    DateTime time2 = System.Convert.ToDateTime(string2);
                    if (time < time2)
                    {
                        return -1;
                    }
                    if (time > time2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            // string.Compare is culture-sensitive and its raw result is narrowed to short, so only
            // its sign is meaningful.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Dates are never tried here: a failed number parse falls straight through to text
        /// comparison.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when strCheck, trimmed, matches any pattern in strSubStrings, where
        /// patterns are separated by ";" or "|" and each is trimmed. "%" alone matches anything,
        /// "ab%" is a prefix, "%ab" a suffix and "%ab%" a substring; a pattern without "%" must
        /// match exactly. "a%c" matches nothing. Example: "AB%;%yz" against "ABcd" gives pieces
        /// "AB%" and "%yz", and the first one matches as a prefix. Matching is case-sensitive.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            //Is there any strings to check?
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || (string.IsNullOrEmpty(strCheck.Trim())))
            {
                return false;
            }

            strCheck = strCheck.Trim();
            string[] strings;
            int index;
            int num3;
            short num4;
            int num5;
            short num6;
            int num2 = 1;
            //Count the number of strings
            for (num3 = 0; num3 < (strSubStrings.Length - 1); num3++)
            {
                if ((strSubStrings.Substring(num3, 1) == ";") || (strSubStrings.Substring(num3, 1) == "|"))
                {
                    num2++;
                }
            }
            //Create a array
            strings = new string[num2];
            for (num5 = 0; num5 < strings.Length; num5++)
            {
                strings[num5] = "";
            }
            num4 = 0;
            num6 = 0;
            // Appending ";;" guarantees that the final piece is followed by a separator and is
            // therefore cut out by the loop below.
            strSubStrings = strSubStrings + ";;";
            for (index = 0; index < (strSubStrings.Length - 1); index++)
            {
                if ((strSubStrings.Substring(index, 1) == ";") || (strSubStrings.Substring(index, 1) == "|"))
                {
                    strings[num4] = strSubStrings.Substring(num6, index - num6).Trim();
                    num6 = (short)(index + 1);
                    num4 = (short)(num4 + 1);
                    // The loop stops once every counted piece is stored, so the extra separators
                    // added above cannot overrun the array.
                    if (num4 == strings.Length)
                    {
                        break;
                    }
                }
            }
            //Time to check all strings
            for (index = 0; index < strings.Length; index++)
            {
                if (strings[index] == "%")
                {
                    return true;
                }
                // Patterns made only of "%" characters, and patterns whose literal part is longer
                // than strCheck, are skipped because they cannot match.
                if ((strings[index].Replace("%", "").Length > 0) && (strings[index].Replace("%", "").Length <= strCheck.Length))
                {
                    if (!strings[index].Contains("%") && (strings[index] == strCheck))
                    {
                        return true;
                    }
                    // With "%" at both ends, the inner text is kept; "%%" never reaches here
                    // because its inner text is empty.
                    if ((strings[index].Substring(strings[index].Length - 1, 1) == "%") && (strings[index].Substring(0, 1) == "%"))
                    {
                        strings[index] = strings[index].Substring(1, strings[index].Length - 2);
                        if (strCheck.Contains(strings[index]) || (strCheck == strings[index]))
                        {
                            return true;
                        }
                    }
                    else if (strings[index].Substring(strings[index].Length - 1, 1) == "%")
                    {
                        // For a trailing "%", the remaining literal must equal the start of
                        // strCheck.
                        strings[index] = strings[index].Substring(0, strings[index].Length - 1);
                        if ((strings[index].Length <= strCheck.Length) && (strCheck.Substring(0, strings[index].Length) == strings[index]))
                        {
                            return true;
                        }
                    }
                    else if (strings[index].Substring(0, 1) == "%")
                    {
                        // For a leading "%", the remaining literal must equal the end of strCheck.
                        strings[index] = strings[index].Substring(1, strings[index].Length - 1);
                        if ((strings[index].Length <= strCheck.Length) && (strCheck.Substring(strCheck.Length - strings[index].Length, strings[index].Length) == strings[index]))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Method to create the OCR.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // When OCR is switched off, "0" is returned and none of the order, length or padding
            // settings are read.
            if (!ocrUse)
            {
                return "0"; //OCR not used
            }

            string str = "";
            short index;
            short num3;
            // Each part whose order setting is 1, 2 or 3 is placed in that position; a part with
            // any other order value is left out, and two parts with the same order keep the
            // customer, bill, organisation sequence.
            if (ocrCustomerNumberOrder == 1)
            {
                str = str + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                str = str + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                str = str + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                str = str + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                str = str + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                str = str + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                str = str + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                str = str + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                str = str + organisationNumber;
            }
            // The fill string is appended first, cut to the shortfall, and zeros are added after
            // it only if it was too short.
            if (str.Length < minimumOcrNumber)
            {
                index = (short)(minimumOcrNumber - str.Length);
                if (index > fillOcrNumber.Length)
                {
                    index = (short)fillOcrNumber.Length;
                }
                str = str + fillOcrNumber.Substring(0, index);
            }
            if (str.Length < minimumOcrNumber)
            {
                string text2 = "0000000000000000000000000000000000000000";
                str = str + text2.Substring(0, minimumOcrNumber - str.Length);
            }
            // The maximum is applied after padding, so when maximumOcrNumber is below
            // minimumOcrNumber the maximum wins.
            num3 = maximumOcrNumber;
            if (str.Length > num3)
            {
                str = str.Substring(0, num3);
            }
            // The length digit is the last digit of the current length: 10 gives "0" and 9 gives
            // "9". It replaces the last two characters, and the Luhn digit appended below restores
            // the length, so the digit describes the final reference length.
            string text3 = Convert.ToString(str.Length);
            if (text3.Length > 1)
            {
                text3 = text3.Substring(1, 1);
            }
            str = str.Substring(0, str.Length - 2);
            str = str + text3;

            // Example: customer "123" at order 1, bill "4567" at order 2, fill "99" and minimum 10
            // give "1234567990". The length digit turns this into "123456790", whose Luhn digit is
            // 5, so the result is "1234567905".
            return str + GetLuhn(str);
        }

        /// <summary>
        /// Single quotes and asterisks are always removed; with fileName set, the separators ":",
        /// "\" and "/" and the characters ?, ", &lt;, &gt; and | are removed too, so the result can
        /// only be a single name, not a path.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool flag = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
           
            if (fileName == flag)
            {
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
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
        /// Returns true at once for an existing directory. Otherwise it shows a localized message
        /// box chosen by selectedLanguage, with any unlisted language code falling to the last
        /// branch, and returns true only if the directory was created.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool flag = true;
            string str;
            string text2;
            if (Directory.Exists(path))
            {
                return true;
            }
            // Without createPath, a missing directory is reported to the user and the method
            // returns false without asking.
            if (createPath != flag)
            {
                //Directory does not exist
                if (selectedLanguage == "en")
                {
                    str = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    str = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    str = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                    str = "Hakemistoa ei voitu luoda.";
                else
                {
                    str = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (selectedLanguage == "en")
            {
                text2 = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
            }
            else if (selectedLanguage == "no")
            {
                text2 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
            }
            else if (selectedLanguage == "de")
            {
                text2 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
            }
            else if (selectedLanguage == "fi")
                text2 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
            else
            {
                text2 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
            }
            // Answering No leaves the file system untouched and returns false.
            if (MessageBox.Show(this, text2, GetMessageTitle(text2), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return false;
            }
            // Any failure from CreateDirectory, such as a bad path or missing rights, is shown in
            // a message box and turned into false.
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            {
                if (selectedLanguage == "en")
                {
                    str = "Could not create directory.";
                }
                else if (selectedLanguage == "no")
                {
                    str = "Kunne ikke opprette mappen.";
                }
                else if (selectedLanguage == "de")
                {
                    str = "Kunne ikke oprette mappe.";
                }
                else if (selectedLanguage == "fi")
                    str = "Hakemistoa ei voitu luoda.";
                else
                {
                    str = "Kunde inte skapa katalogen.";
                }
                MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Silent counterpart of ValidPath: it creates a missing directory with no prompt and
        /// returns false on any exception, without a message.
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
        /// Sorts the combo box with the same placeholder insertion scheme as SortListView, but on
        /// each item's ToString text. Dates do not affect the order, because the three-argument
        /// CompareStrings is used. Afterwards the box holds strings, not the original item objects.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag = true;
            int num1;
            int num2;

            short count = (short)comboBox.Items.Count;
            if (count >= 1)
            {
                string text1;

                string[] strArray;
                int num4;
                int num5;
                int index;
                string text2;
                int num6;
                bool flag3 = true;
                int num7;
                int num8;
                string text3;
                bool flag4;
                flag4 = true;
                // "%&" marks an unfilled slot; an item whose text is exactly "%&" would be taken
                // for one.
                text3 = "%&";
                strArray = new string[(short)count];
                num6 = 0;
                for (num2 = (short)count; num6 < num2; num6 = (short)((int)num6 + 1))
                {
                    strArray[num6] = text3;
                }
                num8 = 0;
                num7 = 0;
                for (num4 = 0; num4 < ((short)comboBox.Items.Count); num4 = (short)((int)num4 + 1))
                {
                    for (num1 = 0; num1 < ((short)comboBox.Items.Count); num1 = (short)((int)num1 + 1))
                    {
                        if (ascending == flag)
                        {
                            text1 = comboBox.Items[num4].ToString();
                            text2 = strArray[num1];
                        }
                        else
                        {
                            text2 = comboBox.Items[num4].ToString();
                            text1 = strArray[num1];
                        }
                        string text6 = strArray[num1];

                        if (flag3 == flag)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    text1 = text1.Replace(",", ".");
                                    text2 = text2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    text1 = text1.Replace(".", ",");
                                    text2 = text2.Replace(".", ",");
                                }
                                // As in SortListView, numeric parsing is tested once per item, and
                                // the third failure turns numeric comparison off for the rest of
                                // the sort.
                                if (num1 == 0)
                                    Convert.ToDouble(ascending ? text1 : text2);
                            }
                            catch (Exception)
                            {
                                num7++;
                                flag3 = (num7 <= 2) ? flag3 : false;
                            }
                        }
                        if (flag4 == flag)
                        {
                            try
                            {
                                DateTime time = Convert.ToDateTime(text1);
                            }
                            catch (Exception)
                            {
                                num8++;
                                flag4 = (num8 <= 2) ? flag4 : false;
                            }
                        }
                        // This order test and the shifting below follow SortListView, but move
                        // strings instead of cloning items.
                        if ((CompareStrings(text1, text2, flag3) < 0) && (text6 != text3))
                        {
                            index = (short)count - 1;
                            if (index > num1)
                            {
                                do
                                {
                                    strArray[index] = strArray[index - 1];
                                    index = (short)(index - 1);
                                }
                                while ((int)index > num1);
                            }
                            // The original item text is stored, not text1 or text2, so the decimal
                            // separator replacement never changes what the box shows.
                            strArray[num1] = comboBox.Items[num4].ToString();
                            num1 = (short)count + 1;
                            continue;
                        }
                        if (text6 == text3)
                        {
                            strArray[num1] = comboBox.Items[num4].ToString();
                            num1 = (short)count + 1;
                        }
                    }
                }
                // Clearing and re-adding is done only after all items are placed, because the
                // loops above still read comboBox.Items by index.
                comboBox.Items.Clear();
                num5 = 0;
                for (num2 = (short)count; num5 < num2; num5 = (short)((int)num5 + 1))
                {
                    comboBox.Items.Add((object)strArray[num5]);
                }
            }
        }

        /// <summary>
        /// Returns the number of divider occurrences plus one, comparing one character at a time,
        /// so a divider longer than one character never matches and the result is 1. An empty or
        /// blank phrase also gives 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int num;
            int length = phrase.Length;
            int num3 = 0;
            for (num = 0; num < length; num++)
            {
                if (phrase.Substring(num, 1) == divider)
                {
                    num3++;
                }
            }
            return (num3 + 1);
        }
        /// <summary>
        /// Counts spaces plus one after trimming, so "a  b" gives 3 because each space counts;
        /// blank input gives 0.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int num;
            int length = phrase.Length;
            int num3 = 0;
            for (num = 0; num < length; num++)
            {
                if (phrase.Substring(num, 1) == " ")
                {
                    num3++;
                }
            }
            return (num3 + 1);
        }

        /// <summary>
        /// This splits on a one-character divider into CountWords pieces. Each piece is
        /// trimmed.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int index;
            string[] strArray;
            int endIndex;
            int num3;
            int startIndex;
            int num6;
            string[] strArray2;
            // Example: "a, b" with "," gives ["a", "b"]; "a,,b" keeps an empty middle piece, and a
            // trailing divider as in "a," gives ["a", ""].
            short sizeArray = (short)CountWords(phrase, divider);
            if (sizeArray == 0)
            {
                strArray2 = new string[1];
                strArray2[0] = "";
                return strArray2;
            }
            strArray = new string[sizeArray];
            for (num3 = 0; num3 < strArray.Length; num3++)
            {
                strArray[num3] = "";
            }
            endIndex = -1;
            startIndex = 0;
            index = 0;
            for (num6 = 0; num6 < phrase.Length; num6++)
            {
                endIndex++;
                // endIndex is the length of the piece read since startIndex; it is reset to -1
                // after a divider so the next increment makes it 0.
                if (phrase.Substring(num6, 1).Contains(divider))
                {
                    if (endIndex >= 0)
                    {
                        strArray[index] = phrase.Substring(startIndex, endIndex);
                        strArray[index] = strArray[index].Trim();
                        index++;
                    }
                    if (index == CountWords(phrase, divider))
                    {
                        return strArray;
                    }
                    startIndex = (short)(num6 + 1);
                    endIndex = -1;
                }
            }
            // The text after the last divider becomes the final piece, also trimmed.
            if (phrase.Length > 0)
            {
                strArray[index] = phrase.Substring(startIndex, endIndex + 1).Trim();
            }
            return strArray;
        }

        /// <summary>
        /// This splits on spaces into CountWords slots. An empty piece between two spaces is
        /// skipped, and the unused slots are cut off at the end.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            // Example: "ab  cd" gets three slots, yields "ab" and "cd", and is cut to two entries;
            // a single word such as "x" comes back as ["x"].
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int endIndex;
            int length;
            int index;
            int num5;
            string[] strArray = new string[CountWords(phrase)];
            endIndex = 0;
            int num3 = 0;
            index = 0;
            // Scanning starts at 1 because the trimmed phrase cannot begin with a space.
            for (length = 1; length < phrase.Length; length++)
            {
                endIndex++;
                if (phrase.Substring(length, 1).Contains(" "))
                {
                    // endIndex is 0 when a space directly follows another, so runs of spaces add
                    // no empty entries.
                    if (endIndex != 0)
                    {
                        strArray[index] = phrase.Substring(num3, endIndex);
                        index++;
                    }
                    if (index == CountWords(phrase))
                    {
                        return strArray;
                    }
                    num3 = (short)(length + 1);
                    endIndex = -1;
                }
            }
            strArray[index] = phrase.Substring(num3, endIndex + 1);
            // Slots reserved for the skipped empty pieces are cut off here, so the array holds
            // only real words.
            Array.Resize(ref strArray, index + 1);
            return strArray;
        }

        /// <summary>
        /// Maps the stored codes 0, 1 and 2 to None, Limited and Full; any other value shows an
        /// error box and falls back to None.
        /// </summary>
        private MassUpdateColumn.UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
            {
                return MassUpdateColumn.UserAccess.None;
            }
            if (i == 1)
            {
                return MassUpdateColumn.UserAccess.Limited;
            }
            if (i == 2)
            {
                return MassUpdateColumn.UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            
            return MassUpdateColumn.UserAccess.None;
        }

        /// <summary>
        /// Returns the count of ";" plus one after trimming; empty input gives 1, which
        /// GetServerStringArray avoids by checking for blank input first.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int num;
            int length = phrase.Length;
            int num3 = 0;
            for (num = 0; num < length; num++)
            {
                if (phrase.Substring(num, 1) == ";")
                {
                    num3++;
                }
            }
            return (num3 + 1);
        }

        /// <summary>
        /// This splits a ";"-separated list of server strings and trims each piece. An empty phrase
        /// gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Example: "a; b" gives ["a", "b"] and a trailing ";" as in "a;" gives ["a", ""].
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            int endIndex;
            string[] strArray = new string[CountServerStrings(phrase)];
            endIndex = 0;
            int num2;
            int startIndex = 0;
            int index = 0;
            for (num2 = 1; num2 < phrase.Length; num2++)
            {
                endIndex++;
                if (phrase.Substring(num2, 1).Contains(";"))
                {
                    if (endIndex >= 0)
                    {
                        strArray[index] = phrase.Substring(startIndex, endIndex);
                        strArray[index] = strArray[index].Trim();
                        index++;
                    }
                    if (index == CountServerStrings(phrase))
                    {
                        return strArray;
                    }
                    startIndex = (short)(num2 + 1);
                    endIndex = -1;
                }
            }
            // The text after the last ";" is stored as the final entry, trimmed like the others.
            strArray[index] = phrase.Substring(startIndex, endIndex + 1).Trim();
            return strArray;
        }
    }
}
