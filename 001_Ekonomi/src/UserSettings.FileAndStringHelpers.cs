/*
 * Helpers for the UserSettings form that check and write small binary files, build file names and
 * paths, compute Luhn check digits, assemble OCR references, sort list and combo box contents,
 * match wildcard search terms and split delimited text. Both sort methods insert each source row
 * into a buffer pre-filled with the placeholder "%&" and use CompareStrings to decide where it
 * goes. They read strDecimal to align decimal separators before comparing. CreateOCR depends on
 * the ocr* fields and ends by appending a digit from GetLuhn, which CheckLuhn verifies. ValidPath
 * picks its message text from selectedLanguage, and SaveFileSettings writes mainDirectory's file
 * from the two file-setting fields.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Ekonomi
{
        public partial class UserSettings : System.Windows.Forms.Form
        {
                /// <summary>
                /// Compared with "en", "no", "de" and "fi" in ValidPath; any other value, null
                /// included, gets the last fallback text of each message chain.
                /// </summary>
                public string selectedLanguage;
                /// <summary>
                /// When ".", the sorts turn commas into dots before comparing; when ",", dots into
                /// commas; any other value leaves the compared text as it is.
                /// </summary>
                public string strDecimal;

                /// <summary>
                /// Joined directly to "Ekonomi.bin" with no separator added, so it must end with a
                /// path separator for the file to land inside the directory.
                /// </summary>
                public string mainDirectory;

                /// <summary>
                /// Written by SaveFileSettings as its text form, "True" or "False", not as a binary
                /// bool.
                /// </summary>
                private bool useAdvancedFileSettings;
                /// <summary>
                /// Written second, after the flag; BinaryWriter.Write throws on a null string,
                /// which SaveFileSettings turns into a false result.
                /// </summary>
                private string fileNameFileSettings;

                /// <summary>
                /// When false, CreateOCR returns "0" at once and ignores all other OCR fields.
                /// </summary>
                private bool ocrUse;
                /// <summary>
                /// Position 1, 2 or 3 of the customer number in the OCR text; any other value
                /// leaves the customer number out.
                /// </summary>
                private short ocrCustomerNumberOrder;
                /// <summary>
                /// Position of the bill number, same rule; when two parts share a position they are
                /// appended customer first, then bill, then organisation.
                /// </summary>
                private short ocrBillNumberOrder;
                /// <summary>
                /// Position of the organisation number, same rule as the other two order fields.
                /// </summary>
                private short ocrOrganisationNumberOrder;
                /// <summary>
                /// Upper bound on the OCR length, applied after padding and before the length digit
                /// and check digit replace the last two characters.
                /// </summary>
                private short maximumOcrNumber;
                /// <summary>
                /// Lower bound on the OCR length; shorter text is padded first from fillOcrNumber,
                /// then with zeros.
                /// </summary>
                private short minimumOcrNumber;
                /// <summary>
                /// Source of padding characters, used from its start and only as far as the gap to
                /// minimumOcrNumber needs.
                /// </summary>
                private string fillOcrNumber;

                /// <summary>
                /// Returns true only when the file opens for reading and its first length-prefixed
                /// string equals "Users" exactly. A missing file, a locked file or one too short to
                /// hold the string all end in the catch and give false.
                /// </summary>
                [return: MarshalAs(UnmanagedType.U1)]
                private bool LoadUsersTest(string fileName)
                {
                        System.IO.FileStream filStr = null;
                        System.IO.BinaryReader binRead;

                        try
                        {
                                filStr = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                                binRead = new System.IO.BinaryReader(filStr);

                                // ReadString reads a 7-bit encoded length and then that many UTF-8
                                // bytes; a truncated file throws EndOfStreamException, which the
                                // outer catch handles.
                                if (binRead.ReadString() != "Users")
                                {
                                        filStr.Close();
                                        return false;
                                }

                                filStr.Close();
                        }
                        catch
                        {
                                // filStr is still null when the FileStream constructor threw, so
                                // Close raises here and the empty inner catch absorbs it before
                                // false is returned.
                                try
                                {
                                        filStr.Close();
                                }
                                catch
                                {
                                }
                                return false;
                        }

                        return true;
                }

                /// <summary>
                /// Same probe as LoadUsersTest, but only the first eight characters of the leading
                /// string are compared, so "Settings" followed by any further text also passes.
                /// </summary>
                [return: MarshalAs(UnmanagedType.U1)]
                private bool LoadSettingsTest(string fileName)
                {
                        System.IO.FileStream filStr = null;
                        System.IO.BinaryReader binRead;

                        try
                        {
                                filStr = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                                binRead = new System.IO.BinaryReader(filStr);

                                string strCheck = binRead.ReadString();
                                // A leading string shorter than eight characters makes Substring
                                // throw; the catch turns that into false.
                                strCheck = strCheck.Substring(0, 8);
                                if (strCheck != "Settings")
                                {
                                        filStr.Close();
                                        return false;
                                }

                                filStr.Close();
                        }
                        catch
                        {
                                try
                                {
                                        filStr.Close();
                                }
                                catch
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
                /// FileMode.Create truncates an existing Ekonomi.bin. The stream is opened outside
                /// the try, so a failure to open reaches the caller as an exception; only write
                /// failures return false.
                /// </summary>
                [return: MarshalAs(UnmanagedType.U1)]
                private bool SaveFileSettings()
                {
                        System.IO.FileStream filStr = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
                        System.IO.BinaryWriter binWrite = new System.IO.BinaryWriter(filStr);

                        try
                        {
                                bool boolToString = useAdvancedFileSettings;
                                // The flag goes out as the length-prefixed string "True" or
                                // "False", so a reader needs ReadString followed by a bool parse.
                                binWrite.Write(boolToString.ToString());
                                binWrite.Write(fileNameFileSettings);
                        }
                        catch
                        {
                                filStr.Close();
                                return false;
                        }

                        filStr.Close();
                        return true;
                }

                /// <summary>
                /// Appends extension to fileName; with removeOtherExtensions true it first cuts the
                /// name at its first dot. Example: "report.v2.txt" with "pdf" becomes "report.pdf",
                /// while with the flag false it becomes "report.v2.txt.pdf". The cut is at the
                /// first dot anywhere in the string, so a dot in a folder name cuts there too.
                /// </summary>
                private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
                {
                        bool bAdvanceFileSettingsChanged = true;

                        // An empty or null name yields "" whatever the extension.
                        if (string.IsNullOrEmpty(fileName))
                                return "";

                        // An empty extension returns the name untouched, so no trailing dot is
                        // added.
                        if (string.IsNullOrEmpty(extension))
                                return fileName;

                        // Every dot is stripped from the extension, so ".pdf" and "pdf" give the
                        // same result and ".tar.gz" becomes "targz".
                        extension = extension.Replace(".", "");

                        if (removeOtherExtensions == bAdvanceFileSettingsChanged)
                        {
                                short count = 0;

                                // count stops on the first dot, or ends at the length when there
                                // is none, so the Substring keeps the whole name in that case.
                                for (count = 0; count < fileName.Length; count++)
                                {
                                        if (fileName.Substring(count, 1) == ".")
                                                break;
                                }

                                fileName = fileName.Substring(0, count);
                        }

                        return fileName + "." + extension;
                }

                /// <summary>
                /// Luhn check over the whole number, check digit included: from the rightmost digit
                /// the weights alternate 1, 2, 1, 2, products above 9 lose 9, and the number is
                /// valid when the sum ends in 0. Example "18": 8*1 = 8, 1*2 = 2, sum 10, so true.
                /// An input that is empty after removing dashes and spaces sums to 0 and also
                /// returns true.
                /// </summary>
                [return: MarshalAs(UnmanagedType.U1)]
                private bool CheckLuhn(string strValue)
                {
                        bool bResult = true;
                        short weigh = 1;
                        short sum = 0;
                        short i;
                        short iMultiplication = 0;

                        // Remove "-" and " " from strValue
                        strValue = strValue.Replace("-", "");
                        strValue = strValue.Replace(" ", "");

                        for (i = (short)strValue.Length; i > 0; i--)
                        {
                                try
                                {
                                        // Each character is parsed alone; any non-digit such as a
                                        // letter or "+" throws, and the method returns false.
                                        iMultiplication = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weigh);
                                }
                                catch
                                {
                                        return false;
                                }

                                if (iMultiplication > 9)
                                        sum = (short)(sum + iMultiplication - 9);
                                else
                                        sum = (short)(iMultiplication + sum);

                                // Toggles the weight 1 -> 2 -> 3, and 3 is folded back to 1 on the
                                // next line.
                                weigh++;
                                weigh = (short)(weigh == 3 ? 1 : weigh);
                        }

                        // Control that last digit us 0
                        return Convert.ToString(sum).EndsWith("0") == bResult;
                }

                // Has to return a string because it can return invalid value (E)
                private string GetLuhn(string strValue)
                {
                        // The weight starts at 2 because the check digit will be appended on the
                        // right, which puts the current rightmost digit in a weight-2 position of
                        // CheckLuhn. Example "1": 1*2 = 2, last digit 2, 10 - 2 = 8, so "8", and
                        // CheckLuhn("18") is true. An empty input gives "0".
                        short weigh = 2;
                        short sum = 0;
                        short result;
                        short i;
                        short iMultiplication = 0;
                        string strLastChar;
                        string returnValue;

                        // Remove "-" and " " from strValue
                        strValue = strValue.Replace("-", "");
                        strValue = strValue.Replace(" ", "");

                        for (i = (short)strValue.Length; i > 0; i--)
                        {
                                try
                                {
                                        iMultiplication = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weigh);
                                }
                                catch
                                {
                                        // "E" is returned for any character that is not a digit
                                        // once dashes and spaces are removed.
                                        return "E";
                                }

                                if (iMultiplication > 9)
                                        sum = (short)(sum + iMultiplication - 9);
                                else
                                        sum = (short)(iMultiplication + sum);

                                weigh++;
                                weigh = (short)(weigh == 3 ? 1 : weigh);
                        }

                        // Last char in sum
                        string strSum = Convert.ToString(sum);
                        // The sum is never negative, so its last character is its last decimal
                        // digit, the same as sum % 10.
                        strLastChar = strSum.Substring(strSum.Length - 1, 1);

                        // Calculate Luhn result digit
                        result = (short)(10 - Convert.ToInt16(strLastChar));
                        // A sum ending in 0 gives 10 - 0 = 10, folded to the single digit 0.
                        result = (short)(result == 10 ? 0 : result);

                        returnValue = Convert.ToString(result);
                        return returnValue;
                }

                /// <summary>
                /// Sorts the rows by the text in column indexColumn through insertion into a buffer
                /// of placeholder rows. For each source row the buffer is scanned from the top: at
                /// the first filled slot that the row should precede, all later rows shift down one
                /// and the row is copied in; at the first placeholder slot the row is appended.
                /// Example, ascending on 5, 2, 9: [5], then 2 goes before 5 to give [2, 5], then 9
                /// reaches the empty slot to give [2, 5, 9]. Equal values never precede each other,
                /// so their input order is kept.
                /// </summary>
                private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
                {
                        bool bAscending = true;

                        int itemCount = listView.Items.Count;

                        if (itemCount >= 1)
                        {
                                string str1;
                                ListViewItem[] lsvResult;
                                int cnt;
                                // The first row's subitem count sets how many placeholder subitems
                                // every buffer row receives.
                                short columnCount2 = (short)listView.Items[0].SubItems.Count;
                                bool tryDouble1 = true;
                                bool tryDate1 = true;
                                short c1;
                                short errorCount1 = 0;
                                short errorCount2 = 0;
                                // Marks a buffer slot as empty; a real cell whose text is exactly
                                // "%&" is treated as an empty slot too.
                                string strReserved = "%&";

                                // Without this the control could apply its own ordering when the
                                // sorted rows are added back at the end.
                                listView.Sorting = SortOrder.None;
                                this.Cursor = Cursors.WaitCursor;

                                // Make listView2 like listView
                                lsvResult = new ListViewItem[itemCount];
                                for (cnt = 0; cnt < itemCount; cnt++)
                                {
                                        lsvResult[cnt] = new ListViewItem();
                                        lsvResult[cnt].Text = strReserved;
                                        // The placeholders are added after the subitems a new item
                                        // starts with, so buffer rows hold enough subitems for
                                        // indexColumn lookups and for CloneListViewItem's count.
                                        for (uint a = 0; a < columnCount2; a++)
                                                lsvResult[cnt].SubItems.Add(strReserved);
                                }

                                // Compare 2 and 2 items
                                int loop1, loop2;
                                int cnt3;
                                string str2;
                                string str3;

                                for (loop1 = 0; loop1 < itemCount; loop1++)
                                {
                                        for (loop2 = 0; loop2 < itemCount; loop2++)
                                        {
                                                // In descending order the operands swap, so a row is
                                                // inserted above a slot when the slot's value is
                                                // smaller than the row's.
                                                if (ascending == bAscending)
                                                {
                                                        str1 = listView.Items[loop1].SubItems[indexColumn].Text;
                                                        str3 = lsvResult[loop2].SubItems[indexColumn].Text;
                                                }
                                                else
                                                {
                                                        str3 = listView.Items[loop1].SubItems[indexColumn].Text;
                                                        str1 = lsvResult[loop2].SubItems[indexColumn].Text;
                                                }

                                                // The slot text is read raw, before separator
                                                // normalisation, so the placeholder test below sees
                                                // the exact "%&".
                                                str2 = lsvResult[loop2].SubItems[indexColumn].Text;

                                                // The decimal separator is normalised in str1 and str3,
                                                // which the compare below sees.
                                                if (tryDouble1 == bAscending)
                                                {
                                                        try
                                                        {
                                                                if (strDecimal == ".")
                                                                {
                                                                        str1 = str1.Replace(",", ".");
                                                                        str3 = str3.Replace(",", ".");
                                                                }

                                                                if (strDecimal == ",")
                                                                {
                                                                        str1 = str1.Replace(".", ",");
                                                                        str3 = str3.Replace(".", ",");
                                                                }

                                                                // Only on the first slot of each source row is its
                                                                // value probed as a number; ascending ? str1 : str3
                                                                // always picks the source row's value.
                                                                if (loop2 == 0)
                                                                        Convert.ToDouble(ascending ? str1 : str3);
                                                        }
                                                        catch
                                                        {
                                                                // After the third source value fails to parse,
                                                                // numeric comparison and separator normalisation
                                                                // stay off for the rest of the sort.
                                                                errorCount1++;
                                                                tryDouble1 = (errorCount1 <= 2 ? tryDouble1 : false);
                                                        }
                                                }

                                                // Dates are probed the same way, once per source
                                                // row, and switched off after the third failure.
                                                if (tryDate1 == bAscending && loop2 == 0)
                                                {
                                                        try
                                                        {
                                                                // Convert.ToDateTime uses the current culture, so
                                                                // the same text may or may not parse as a date
                                                                // depending on system settings.
                                                                DateTime date1 = Convert.ToDateTime(ascending ? str1 : str3);
                                                        }
                                                        catch
                                                        {
                                                                errorCount2++;
                                                                tryDate1 = (errorCount2 <= 2 ? tryDate1 : false);
                                                        }
                                                }

                                                // Comparing of two string
                                                if ((CompareStrings(str1, str3, tryDouble1, tryDate1) < 0) && str2 != strReserved)
                                                {
                                                        // Move the rest of line
                                                        for (c1 = (short)(itemCount - 1); c1 > loop2; c1--)
                                                                CloneListViewItem(lsvResult[c1], lsvResult[c1 - 1]);

                                                        // Move item to this line (place)
                                                        CloneListViewItem(lsvResult[loop2], listView.Items[loop1]);

                                                        // Leaves to next loop1
                                                        loop2 = itemCount + 1;
                                                }
                                                else
                                                {
                                                        // Empty Rows
                                                        if (str2 == strReserved)
                                                        {
                                                                // Slots fill from the top, so the first placeholder
                                                                // marks the end of the sorted part and the row goes
                                                                // after every row already placed.
                                                                CloneListViewItem(lsvResult[loop2], listView.Items[loop1]);

                                                                // Leaves to next loop1
                                                                loop2 = itemCount + 1;
                                                        }
                                                }
                                        }
                                }

                                // Copy listView2 to listView
                                listView.Items.Clear();
                                // The buffer items are new objects holding only the copied text,
                                // so other item properties of the original rows are not carried
                                // over.
                                for (cnt3 = 0; cnt3 < itemCount; cnt3++)
                                        listView.Items.Add(lsvResult[cnt3]);

                                // The wait cursor set before the loops is reset only on this
                                // normal path.
                                this.Cursor = Cursors.Default;
                        }
                        return;
                }

                /// <summary>
                /// Copies the text of item2 and of its subitems into item1, one subitem fewer than
                /// item1 holds. Any exception, such as item2 having fewer subitems, ends the copy
                /// where it is and is swallowed, leaving item1 partly copied.
                /// </summary>
                private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
                {
                        try
                        {
                                item1.Text = item2.Text;
                                for (int c = 0; c < (item1.SubItems.Count - 1); c++)
                                        item1.SubItems[c].Text = item2.SubItems[c].Text;
                        }
                        catch
                        {
                        }
                        return;
                }

                /// <summary>
                /// Returns -1, 0 or 1. It compares as doubles when tryDouble is set and both parse,
                /// otherwise as dates when tryDate is set and both parse, otherwise as text. If a
                /// number parse fails, dates are tried next when tryDate is set, then text.
                /// </summary>
                private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
                {
                        bool bIntOk = true;

                        if (tryDouble == bIntOk)
                        {
                                try
                                {
                                        double a1 = Convert.ToDouble(string1);
                                        double a2 = Convert.ToDouble(string2);

                                        if (a1 < a2)
                                        {
                                                return -1;
                                        }
                                        else
                                        {
                                                if (a1 > a2)
                                                        return 1;
                                                else
                                                        return 0;
                                        }
                                }
                                catch { }
                        }
                        // Reached when numbers are off or either value failed to parse as a
                        // number.
                        if (tryDate == bIntOk)
                        {
                                try
                                {
                                        DateTime date1 = Convert.ToDateTime(string1);
                                        DateTime date2 = Convert.ToDateTime(string2);

                                        if (date1 < date2)
                                        {
                                                return -1;
                                        }
                                        else
                                        {
                                                if (date1 > date2)
                                                        return 1;
                                                else
                                                        return 0;
                                        }
                                }
                                catch { }
                        }

                        // A culture-aware text comparison; the sorts only test whether the result
                        // is below zero.
                        return (short)string.Compare(string1, string2);
                }

                /// <summary>
                /// Dates are never tried through this overload; SortComboBox calls it, so combo
                /// items compare as numbers or as text only.
                /// </summary>
                private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
                {
                        return CompareStrings(string1, string2, tryDouble, false);
                }

                // strSubStrings = "abc;qwer;%;asd"
                // If strSubString contains ";" or "|" it means multisearch, so there can be more then one string to find in strCheck
                // strSubStrings is a list of strings separated with ";" which is extracted in a loop
                [return: MarshalAs(UnmanagedType.U1)]
                private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
                {
                        // Testing String1 to String2: strCheck and strSubstrings
                        if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
                        {
                                // Matching is against the trimmed text and is case-sensitive,
                                // since it uses == and Contains.
                                strCheck = strCheck.Trim();

                                string[] strArray;
                                int cnt, cnt2, cnt3;
                                short cnt1;

                                // One term plus one per ";" or "|" before the last character.
                                // Example: "abc;qwer;%;asd" has three separators, giving four
                                // terms, and "abc;" gives one, since its trailing separator is not
                                // counted.
                                short arrayCount = 1;

                                for (cnt3 = 0; cnt3 < strSubStrings.Length - 1; cnt3++)
                                {
                                        if (strSubStrings.Substring(cnt3, 1) == ";" || strSubStrings.Substring(cnt3, 1) == "|")
                                                arrayCount++;
                                }

                                strArray = new string[arrayCount];

                                for (cnt = 0; cnt < strArray.Length; cnt++)
                                {
                                        strArray[cnt] = "";
                                }

                                // Extracting strings to the array
                                cnt1 = 0;
                                short c2 = 0;
                                // The scan below stops before the last character, so two
                                // separators are appended to make sure the final term is closed.
                                // Example: "abc;qwer" becomes "abc;qwer;;", and the separators at
                                // indexes 3 and 8 end "abc" and "qwer".
                                strSubStrings = strSubStrings + ";;";

                                for (cnt2 = 0; cnt2 < strSubStrings.Length - 1; cnt2++)
                                {
                                        if (strSubStrings.Substring(cnt2, 1) == ";" || strSubStrings.Substring(cnt2, 1) == "|")
                                        {
                                                // The term runs from the previous cut c2 up to the
                                                // separator, and is trimmed.
                                                strArray[cnt1] = strSubStrings.Substring(c2, cnt2 - c2).Trim();

                                                c2 = (short)(cnt2 + 1);
                                                cnt1++;

                                                // All strings are extracted
                                                if (cnt1 == strArray.Length)
                                                        break;
                                        }
                                }

                                // Do the search loop
                                int cnt5;

                                for (cnt5 = 0; cnt5 < strArray.Length; cnt5++)
                                {
                                        // A lone "%" matches any text, even when earlier terms did
                                        // not match.
                                        if (strArray[cnt5] == "%")	// No string to check
                                                return true;

                                        // The term without its "%" signs must be non-empty and no
                                        // longer than the text; "%%" and an over-long term are
                                        // skipped.
                                        if (strArray[cnt5].Replace("%", "").Length > 0 && strArray[cnt5].Replace("%", "").Length <= strCheck.Length)
                                        {
                                                if (!strArray[cnt5].Contains("%"))
                                                {
                                                        // A term without "%" must equal the whole trimmed
                                                        // text.
                                                        if (strArray[cnt5] == strCheck)
                                                                return true;
                                                }
                                                else
                                                {
                                                        if (strArray[cnt5].Substring(strArray[cnt5].Length - 1, 1) == "%" && strArray[cnt5].Substring(0, 1) == "%")
                                                        {
                                                                // "%ab%" becomes "ab" and matches any text
                                                                // containing it.
                                                                strArray[cnt5] = strArray[cnt5].Substring(1, strArray[cnt5].Length - 2);
                                                                if (strCheck.Contains(strArray[cnt5]) || strCheck == strArray[cnt5])
                                                                        return true;
                                                        }
                                                        else
                                                        {
                                                                if (strArray[cnt5].Substring(strArray[cnt5].Length - 1, 1) == "%")	// Search from left
                                                                {
                                                                        // "ab%" becomes "ab" and matches text starting with
                                                                        // it.
                                                                        strArray[cnt5] = strArray[cnt5].Substring(0, strArray[cnt5].Length - 1);

                                                                        if (strArray[cnt5].Length <= strCheck.Length)
                                                                        {
                                                                                string strSearch = strArray[cnt5];
                                                                                if (strCheck.Substring(0, strSearch.Length) == strSearch)
                                                                                        return true;
                                                                        }
                                                                }
                                                                else
                                                                {
                                                                        if (strArray[cnt5].Substring(0, 1) == "%") // Search from right
                                                                        {
                                                                                // "%ab" becomes "ab" and matches text ending with
                                                                                // it; a term with "%" only in the middle, such as
                                                                                // "a%b", matches nothing.
                                                                                strArray[cnt5] = strArray[cnt5].Substring(1, strArray[cnt5].Length - 1);

                                                                                if (strArray[cnt5].Length <= strCheck.Length)
                                                                                {
                                                                                        string strSearch = strArray[cnt5];
                                                                                        if (strCheck.Substring(strCheck.Length - strArray[cnt5].Length, strSearch.Length) == strSearch)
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

                /// <summary>
                /// Concatenates the three numbers in the positions set by the order fields, pads to
                /// minimumOcrNumber, cuts to maximumOcrNumber, then replaces the last two
                /// characters with a length digit and a Luhn digit. Example: customer "123" at 1,
                /// bill "4567" at 2, organisation at 0, minimum 10, maximum 25, fill "99" gives
                /// "1234567" then "123456799" then "1234567990". Length 10 yields digit "0", so
                /// "12345679" plus "0" becomes "123456790", and GetLuhn adds "5" for "1234567905".
                /// The final length equals the padded length.
                /// </summary>
                private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
                {
                        if (!ocrUse)
                                return "0";

                        string ocr = "";

                        // Each order pass appends in customer, bill, organisation order, so equal
                        // order values keep that sequence.
                        if (ocrCustomerNumberOrder == 1)
                                ocr = ocr + customerNumber;
                        if (ocrBillNumberOrder == 1)
                                ocr += billNumber;
                        if (ocrOrganisationNumberOrder == 1)
                                ocr += organisationNumber;

                        if (ocrCustomerNumberOrder == 2)
                                ocr = ocr + customerNumber;
                        if (ocrBillNumberOrder == 2)
                                ocr += billNumber;
                        if (ocrOrganisationNumberOrder == 2)
                                ocr += organisationNumber;

                        if (ocrCustomerNumberOrder == 3)
                                ocr = ocr + customerNumber;
                        if (ocrBillNumberOrder == 3)
                                ocr += billNumber;
                        if (ocrOrganisationNumberOrder == 3)
                                ocr += organisationNumber;

                        // Fill blanc numbers with the fill number
                        if (ocr.Length < minimumOcrNumber)
                        {
                                short fOcrLenght;
                                fOcrLenght = (short)(minimumOcrNumber - ocr.Length);
                                // The gap is capped at the fill text's length so Substring stays
                                // in range.
                                if (fOcrLenght > fillOcrNumber.Length)
                                        fOcrLenght = (short)fillOcrNumber.Length;

                                ocr = ocr + fillOcrNumber.Substring(0, fOcrLenght);
                        }

                        // Fill blanc numbers with zeros
                        if (ocr.Length < minimumOcrNumber)
                        {
                                // The zero filler holds 40 characters; a remaining gap larger than
                                // that makes Substring throw.
                                string strOCRFiller = "0000000000000000000000000000000000000000";
                                ocr = ocr + strOCRFiller.Substring(0, minimumOcrNumber - ocr.Length);
                        }

                        // Control OCR length
                        short l;
                        l = maximumOcrNumber;
                        // Only the start is kept when the text is too long, so the trailing parts
                        // lose characters first.
                        if (ocr.Length > l)
                                ocr = ocr.Substring(0, l);

                        string strLength = Convert.ToString(ocr.Length);
                        // For two-digit lengths the second character is the last digit, e.g. 25
                        // gives "5"; lengths below 10 keep their single digit.
                        if (strLength.Length > 1)
                                strLength = strLength.Substring(1, 1);

                        // The last two characters make room for the length digit and the check
                        // digit; text shorter than two characters makes Substring throw.
                        ocr = ocr.Substring(0, ocr.Length - 2);
                        ocr = ocr + strLength;
                        // The check digit covers everything before it, the length digit included,
                        // so CheckLuhn on the result returns true when every character is a digit,
                        // and "E" is appended otherwise.
                        ocr = ocr + GetLuhn(ocr);

                        return ocr;
                }

                private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
                {
                        // Apostrophes and asterisks are always removed; with fileName true the
                        // characters : \ / ? " < > | go as well. Example: "C:\a\b.txt" as a file
                        // name becomes "Cab.txt". Dots and spaces are kept in both modes.
                        bool bFilePathChanges = true;

                        // Common for both
                        path = path.Replace("'", "");
                        path = path.Replace("*", "");

                        // Only for filenames
                        if (fileName == bFilePathChanges)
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

                // If path doesn't exist then CreatePath
                [return: MarshalAs(UnmanagedType.U1)]
                private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
                {
                        // An existing directory returns true with no dialog. When it is missing
                        // and createPath is true, the user is asked, and only Yes leads on to
                        // creation. When it is missing and createPath is false, an error message
                        // is shown and false is returned.
                        bool bFilePathChanges = true;

                        if (!System.IO.Directory.Exists(path))
                        {
                                string strText;

                                if (createPath == bFilePathChanges)
                                {
                                        // Each message picks its text from selectedLanguage; codes
                                        // other than en, no, de and fi fall through to the last
                                        // text.
                                        if (selectedLanguage == "en")
                                                strText = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                                        else
                                        {
                                                if (selectedLanguage == "no")
                                                        strText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                                                else
                                                {
                                                        if (selectedLanguage == "de")
                                                                strText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                                                        else
                                                        {
                                                                if (selectedLanguage == "fi")
                                                                        strText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                                                                else
                                                                        strText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                                                        }
                                                }
                                        }

                                        // The question box is owned by this form, so it stays in
                                        // front of it; a No answer returns false without creating
                                        // anything.
                                        if (MessageBox.Show(this, strText, GetMessageTitle(strText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                                return false;

                                        // Ok, create new directory
                                        try
                                        {
                                                // CreateDirectory also creates any missing parent
                                                // directories; an empty or malformed path throws,
                                                // which leads to the error message and a false
                                                // result.
                                                System.IO.Directory.CreateDirectory(path);
                                                return true;
                                        }
                                        catch
                                        {
                                                if (selectedLanguage == "en")
                                                        strText = "Could not create directory.";
                                                else
                                                {
                                                        if (selectedLanguage == "no")
                                                                strText = "Kunne ikke opprette mappen.";
                                                        else
                                                        {
                                                                if (selectedLanguage == "de")
                                                                        strText = "Kunne ikke oprette mappe.";
                                                                else
                                                                {
                                                                        if (selectedLanguage == "fi")
                                                                                strText = "Hakemistoa ei voitu luoda.";
                                                                        else
                                                                                strText = "Kunde inte skapa katalogen.";
                                                                }
                                                        }
                                                }

                                                // Unlike the question, this message and the one
                                                // below are shown without an owner window.
                                                MessageBox.Show(strText, GetMessageTitle(strText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                return false;
                                        }
                                }
                                else
                                {
                                        if (selectedLanguage == "en")
                                                strText = "The path is invalid.";
                                        else
                                        {
                                                if (selectedLanguage == "no")
                                                        strText = "Filbanen er ugyldig.";
                                                else
                                                {
                                                        if (selectedLanguage == "de")
                                                                strText = "Filstien er ugyldig.";
                                                        else
                                                        {
                                                                if (selectedLanguage == "fi")
                                                                        strText = "Hakemistoa ei voitu luoda.";
                                                                else
                                                                        strText = "Sökvägen är ogiltig.";
                                                        }
                                                }
                                        }

                                        MessageBox.Show(strText, GetMessageTitle(strText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return false;
                                }
                        }
                        else
                                return true;
                }

                // If path doesn't exist then CreatePath
                [return: MarshalAs(UnmanagedType.U1)]
                private bool CreatePath(string path)
                {
                        // The silent counterpart of ValidPath: true when the directory exists or
                        // is created, false when creation throws, and no message either way.
                        if (!System.IO.Directory.Exists(path))
                        {
                                // Ok, create new directory
                                try
                                {
                                        System.IO.Directory.CreateDirectory(path);
                                        return true;
                                }
                                catch
                                {
                                        return false;
                                }
                        }
                        else
                                return true;
                }

                /// <summary>
                /// The same insertion sort as SortListView, applied to each item's ToString text in
                /// a string buffer, with "%&amp;" again marking empty slots and the same separator
                /// alignment. Unlike SortListView, it leaves the cursor as it is and does not
                /// change any sort setting on the control.
                /// </summary>
                private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
                {
                        bool bAscending = true;

                        int itemCount = comboBox.Items.Count;

                        if (itemCount >= 1)
                        {
                                string str1;
                                string[] lsvResult;
                                int cnt;
                                bool tryDouble1 = true;
                                bool tryDate1 = true;
                                short c1;
                                short errorCount1 = 0;
                                short errorCount2 = 0;
                                string strReserved = "%&";

                                // Make listView2 like listView
                                lsvResult = new string[itemCount];
                                for (cnt = 0; cnt < itemCount; cnt++)
                                        lsvResult[cnt] = strReserved;

                                // Compare 2 and 2 items
                                int loop1, loop2;
                                string str2;
                                string str3;

                                for (loop1 = 0; loop1 < itemCount; loop1++)
                                {
                                        for (loop2 = 0; loop2 < itemCount; loop2++)
                                        {
                                                if (ascending == bAscending)
                                                {
                                                        str1 = comboBox.Items[loop1].ToString();
                                                        str3 = lsvResult[loop2];
                                                }
                                                else
                                                {
                                                        str3 = comboBox.Items[loop1].ToString();
                                                        str1 = lsvResult[loop2];
                                                }

                                                str2 = lsvResult[loop2];

                                                // As in SortListView, numeric comparison and
                                                // separator alignment switch off after the third
                                                // source value fails to parse.
                                                if (tryDouble1 == bAscending)
                                                {
                                                        try
                                                        {
                                                                if (strDecimal == ".")
                                                                {
                                                                        str1 = str1.Replace(",", ".");
                                                                        str3 = str3.Replace(",", ".");
                                                                }

                                                                if (strDecimal == ",")
                                                                {
                                                                        str1 = str1.Replace(".", ",");
                                                                        str3 = str3.Replace(".", ",");
                                                                }

                                                                if (loop2 == 0)
                                                                        Convert.ToDouble(ascending ? str1 : str3);
                                                        }
                                                        catch
                                                        {
                                                                errorCount1++;
                                                                tryDouble1 = (errorCount1 <= 2 ? tryDouble1 : false);
                                                        }
                                                }

                                                if (tryDate1 == bAscending)
                                                {
                                                        try
                                                        {
                                                                DateTime date1 = Convert.ToDateTime(str1);
                                                        }
                                                        catch
                                                        {
                                                                errorCount2++;
                                                                tryDate1 = (errorCount2 <= 2 ? tryDate1 : false);
                                                        }
                                                }

                                                // Comparing of two string
                                                if ((CompareStrings(str1, str3, tryDouble1) < 0) && str2 != strReserved)
                                                {
                                                        // Move the rest of line
                                                        for (c1 = (short)(itemCount - 1); c1 > loop2; c1--)
                                                                lsvResult[c1] = lsvResult[c1 - 1];

                                                        // Move item to this line (place)
                                                        lsvResult[loop2] = comboBox.Items[loop1].ToString();

                                                        // Leaves to next loop1
                                                        loop2 = itemCount + 1;
                                                }
                                                else
                                                {
                                                        // Empty Rows
                                                        if (str2 == strReserved)
                                                        {
                                                                lsvResult[loop2] = comboBox.Items[loop1].ToString();

                                                                // Leaves to next loop1
                                                                loop2 = itemCount + 1;
                                                        }
                                                }
                                        }
                                }

                                // Copy listView2 to listView
                                comboBox.Items.Clear();
                                // The items are added back as strings, so items that were other
                                // object types are replaced by their text.
                                for (cnt = 0; cnt < itemCount; cnt++)
                                        comboBox.Items.Add(lsvResult[cnt]);
                        }
                }

                /// <summary>
                /// Counts divider occurrences in the trimmed phrase plus one, so an empty phrase
                /// counts as 1. Example: "a;b;;c" with ";" gives 4, because the empty piece between
                /// ";;" counts. The phrase is compared one character at a time, so a divider longer
                /// than one character never matches and the result is 1.
                /// </summary>
                private int CountWords(string phrase, string divider)
                {
                        phrase = phrase.Trim();
                        int l = phrase.Length;
                        int numberOfWords = 0;
                        int c;

                        for (c = 0; c < l; c++)
                        {
                                if (phrase.Substring(c, 1) == divider)
                                        numberOfWords++;
                        }

                        return numberOfWords + 1;
                }

                /// <summary>
                /// Counts single spaces plus one, with 0 for an empty or all-space phrase. Two
                /// spaces in a row both count, so "a  b" gives 3; GetWords(phrase) relies on this
                /// as an upper bound.
                /// </summary>
                private int CountWords(string phrase)
                {
                        phrase = phrase.Trim();

                        if (phrase == "")
                                return 0;

                        int l = phrase.Length;
                        int numberOfWords = 0;
                        int c;
                        for (c = 0; c < l; c++)
                        {
                                if (phrase.Substring(c, 1) == " ")
                                        numberOfWords++;
                        }

                        return numberOfWords + 1;
                }

                /// <summary>
                /// Splits the trimmed phrase at each single-character divider and trims every
                /// piece, keeping empty pieces. Example: "a;bc;d" gives ["a", "bc", "d"], "a;;b"
                /// gives ["a", "", "b"] and "a;" gives ["a", ""]. The array is sized by CountWords
                /// with the same divider.
                /// </summary>
                private string[] GetWords(string phrase, string divider)
                {
                        phrase = phrase.Trim();
                        short arraySize = (short)CountWords(phrase, divider);

                        if (arraySize == 0)
                        {
                                string[] returnValue2 = new string[1];
                                returnValue2[0] = "";
                                return returnValue2;
                        }

                        string[] returnValue = new string[arraySize];

                        int c1;
                        for (c1 = 0; c1 < returnValue.Length; c1++)
                                returnValue[c1] = "";

                        // p2 is where the current piece starts; p1 counts from -1, so at a divider
                        // it equals the piece's length.
                        int p1 = -1;
                        int p2 = 0;
                        int words = 0;
                        int cnt;

                        for (cnt = 0; cnt < phrase.Length; cnt++)
                        {
                                p1++;
                                if (phrase.Substring(cnt, 1).Contains(divider))
                                {
                                        if (p1 >= 0)
                                        {
                                                // At the first ";" of "a;bc;d", p2 = 0 and p1 = 1,
                                                // giving "a"; at the second, p2 = 2 and p1 = 2,
                                                // giving "bc".
                                                returnValue[words] = phrase.Substring(p2, p1);
                                                returnValue[words] = returnValue[words].Trim();
                                                words++;
                                        }

                                        if (words == CountWords(phrase, divider))
                                                break;

                                        p2 = cnt + 1;
                                        p1 = -1;
                                }
                        }

                        // The last piece runs from p2 to the end, p1 + 1 characters. For an empty
                        // phrase nothing is stored, so the result is the single "" set above.
                        if (phrase.Length > 0)
                                returnValue[words] = phrase.Substring(p2, p1 + 1).Trim();

                        return returnValue;
                }

                /// <summary>
                /// Splits the trimmed phrase at spaces, dropping empty pieces from repeated spaces,
                /// and returns an empty array for an empty phrase. Example: "ab cd" gives ["ab",
                /// "cd"] and "a  b" gives ["a", "b"]. Only the space character divides, so tabs
                /// stay inside words.
                /// </summary>
                private string[] GetWords(string phrase)
                {
                        phrase = phrase.Trim();

                        if (phrase == "")
                                return new string[0];

                        int cnt, p1, words;

                        string[] returnValue = new string[CountWords(phrase)];

                        p1 = 0;
                        int p2 = 0;
                        words = 0;

                        // Scanning starts at index 1 with p1 = 0, which is safe because the
                        // trimmed phrase cannot start with a space.
                        for (cnt = 1; cnt < phrase.Length; cnt++)
                        {
                                p1++;
                                if (phrase.Substring(cnt, 1).Contains(" "))
                                {
                                        // With two spaces in a row p1 is 0 here, so no word is
                                        // stored; the unused slots are cut off at the end.
                                        if (p1 != 0)
                                        {
                                                returnValue[words] = phrase.Substring(p2, p1);
                                                words++;
                                        }

                                        if (words == CountWords(phrase))
                                                break;

                                        p2 = cnt + 1;
                                        p1 = -1;
                                }
                        }

                        // The final word, from p2 to the end, always lands at index words; the
                        // resize then drops the unused slots.
                        returnValue[words] = phrase.Substring(p2, p1 + 1);
                        Array.Resize(ref returnValue, words + 1);

                        return returnValue;
                }

                /// <summary>
                /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box
                /// and falls back to None.
                /// </summary>
                private UserAccess ConvertToUserAccess(short i)
                {
                        if (i == 0)
                                return UserAccess.None;

                        if (i == 1)
                                return UserAccess.Limited;

                        if (i == 2)
                                return UserAccess.Full;

                        MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return UserAccess.None;
                }

                /// <summary>
                /// Number of ";" in the trimmed phrase plus one; an empty phrase still gives 1, so
                /// callers handle the empty case first.
                /// </summary>
                private int CountServerStrings(string phrase)
                {
                        phrase = phrase.Trim();
                        int lnght = phrase.Length;
                        int numberOfServerStrings = 0;

                        for (int c = 0; c < lnght; c++)
                        {
                                if (phrase.Substring(c, 1) == ";")
                                        numberOfServerStrings++;
                        }

                        return numberOfServerStrings + 1;
                }

                /// <summary>
                /// Splits a ";"-separated list of server strings. The parts taken in the loop are
                /// trimmed, and so is the final part. An empty phrase gives an empty array, and a
                /// single entry without ";" gives a one-element array.
                /// </summary>
                private string[] GetServerStringArray(string phrase)
                {
                        phrase = phrase.Trim();

                        if (phrase.Trim() == "")
                                return new string[0];

                        int cnt, p1, p2, serverStrings;

                        string[] returnValue = new string[CountServerStrings(phrase)];

                        p1 = 0;
                        p2 = 0;
                        serverStrings = 0;

                        // Example "srv1; srv2": at the ";" p2 = 0 and p1 = 4 give "srv1", then p2
                        // = 5 and the final part " srv2" is trimmed to "srv2". Unlike
                        // GetWords(phrase), empty parts from ";;" are stored as "" and the array
                        // is not resized.
                        for (cnt = 1; cnt < phrase.Length; cnt++)
                        {
                                p1++;
                                if (phrase.Substring(cnt, 1).Contains(";"))
                                {
                                        if (p1 >= 0)
                                        {
                                                returnValue[serverStrings] = phrase.Substring(p2, p1);
                                                returnValue[serverStrings] = returnValue[serverStrings].Trim();
                                                serverStrings++;
                                        }

                                        if (serverStrings == CountServerStrings(phrase))
                                                break;

                                        p2 = cnt + 1;
                                        p1 = -1;
                                }
                        }

                        // The text after the last ";" fills the slot at serverStrings, p1 + 1
                        // characters from p2.
                        returnValue[serverStrings] = phrase.Substring(p2, p1 + 1).Trim();

                        return returnValue;
                }
        }
}
