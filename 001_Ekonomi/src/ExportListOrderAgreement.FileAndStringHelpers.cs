/*
 * Provides the helper routines of the order-agreement export form. It probes binary files for a
 * leading marker string, writes two settings strings to a file, computes and checks Luhn-style
 * check digits, and builds OCR reference numbers from customer, bill and organisation numbers.
 * Rows of a ListView and entries of a ComboBox are re-sorted by an insertion scheme that places
 * each entry into a placeholder-filled array, comparing through CompareStrings as numbers, dates
 * or text. The splitting helpers first count divider characters and then cut the string into that
 * many slots. The helpers read shared form fields such as strDecimal, selectedLanguage,
 * mainDirectory and the ocr settings, and the path helpers ask the user in the selected language
 * before creating a directory.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListOrderAgreement : Form
    {
        /// <summary>
        /// Returns true only when the file opens for reading and its first BinaryReader string,
        /// which is length-prefixed, is exactly "Users". A missing file, an empty or too short
        /// file, or any other marker ends in the catch block or the mismatch branch and gives
        /// false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean LoadUsersTest(string fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fs);

                if (reader.ReadString() != "Users")
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
                return true;
            }
            catch (Exception)
            {
                // If the FileStream constructor threw, fs is still null here; the inner catch
                // absorbs that, so the method still returns false instead of throwing.
                try { fs.Close(); } catch (Exception) { }
                return false;
            }
        }

        /// <summary>
        /// Works like LoadUsersTest but compares only the first eight characters, so any marker
        /// that starts with "Settings" passes, for example "Settings2". A marker shorter than eight
        /// characters makes Substring throw, which the catch turns into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean LoadSettingsTest(string fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fs);

                if (reader.ReadString().Substring(0, 8) != "Settings")
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
                return true;
            }
            catch (Exception)
            {
                try { fs.Close(); } catch (Exception) { }
                return false;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Recreates mainDirectory + "Ekonomi.bin", truncating any earlier content, and writes two
        /// length-prefixed strings: the flag as "True" or "False", then fileNameFileSettings.
        /// mainDirectory is joined without a separator, so it has to end with one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean SaveFileSettings()
        {
            // The stream is opened before the try block, so an error while opening or creating the
            // file reaches the caller as an exception instead of a false result.
            FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fs);

            try
            {
                Boolean useAdvanced = useAdvancedFileSettings;
                writer.Write(useAdvanced.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            // Closing the stream writes the buffered bytes to disk; true is returned only after
            // both strings were written.
            fs.Close();
            return true;
        }

        /// <summary>
        /// Appends an extension to a file name. A null or empty name gives "", a null or empty
        /// extension returns the name unchanged, and dots are stripped from the extension so ".pdf"
        /// and "pdf" behave the same. Example: "report.v2.txt" with "pdf" gives "report.pdf" when
        /// removeOtherExtensions is true and "report.v2.txt.pdf" when it is false.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, Boolean removeOtherExtensions)
        {
            Boolean _true = true;

            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            extension = extension.Replace(".", "");

            // Cuts the name at its first dot. The scan covers the whole string, so for a full path
            // a dot in a folder name also ends the result there.
            if (removeOtherExtensions == _true)
            {
                int i = 0;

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

        /// <summary>
        /// Checks a number whose last digit is a Luhn check digit. Hyphens and spaces are removed,
        /// then digits are read from the right with weights 1, 2, 1, 2 and so on. The number is
        /// valid when the total ends in 0. Example: "79927398713" totals 70, so it passes. Any
        /// other character makes Convert.ToInt16 throw and gives false, and an empty string totals
        /// 0 and passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean CheckLuhn(string strValue)
        {
            Boolean _true = true;
            int i;
            short intWeight = 1;
            short intTotal = 0;
            short intTmp = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            i = strValue.Length;

            for (; i > 0; i--)
            {
                try { intTmp = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intWeight); }
                catch (Exception) { return false; }

                // Weights are only 1 or 2, so a product is at most 18 and subtracting 9 yields the
                // sum of its two digits, e.g. 8 × 2 = 16 becomes 7.
                if (intTmp > 9)
                {
                    intTotal = (short)(intTotal + intTmp - 9);
                }
                else
                {
                    intTotal = (short)(intTmp + intTotal);
                }

                intWeight = (short)(intWeight + 1);

                if (intWeight == 3)
                {
                    intWeight = 1;
                }
            }

            return Convert.ToString(intTotal).EndsWith("0") == _true;
        }

        /// <summary>
        /// Computes the check digit for a number that does not have one yet. Weights start at 2 at
        /// the rightmost digit because that digit moves one place left once the check digit is
        /// appended, so the extended number passes CheckLuhn. Example: "7992739871" totals 67, and
        /// its last digit 7 gives 10 - 7 = 3. A non-digit returns "E" instead of a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int i;
            short intWeight = 2;
            short intTotal = 0;
            short intTotal2 = 0;
            short intTmp = 0;
            string strTotal;
            string strTotal2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            i = strValue.Length;

            for (; i > 0; i--)
            {
                try { intTmp = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intWeight); }
                catch (Exception) { return "E"; }

                if (intTmp > 9)
                {
                    intTotal = (short)(intTotal + intTmp - 9);
                }
                else
                {
                    intTotal = (short)(intTmp + intTotal);
                }

                intWeight = (short)(intWeight + 1);

                if (intWeight == 3)
                {
                    intWeight = 1;
                }
            }

            strTotal = Convert.ToString(intTotal);
            strTotal2 = strTotal.Substring(strTotal.Length - 1, 1);

            intTotal2 = (short)(10 - Convert.ToInt16(strTotal2));

            // A total ending in 0 would give 10; the check digit must be a single digit, so it
            // becomes 0.
            if (intTotal2 == 10)
            {
                intTotal2 = 0;
            }

            return Convert.ToString(intTotal2);
        }

        /// <summary>
        /// Rebuilds the rows sorted by column indexColumn with an insertion scheme. items starts as
        /// placeholder rows whose texts are "%&amp;", and each source row j goes before the first
        /// occupied slot that compares greater (smaller when descending), or into the first
        /// placeholder. Later slots are shifted right to make room. Only Text values are copied, so
        /// other properties of the original rows are not carried into the new rows. Example
        /// ascending 3, 1, 2: 3 takes slot 0, 1 shifts it to give 1, 3, and 2 goes before 3 to give
        /// 1, 2, 3.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, Boolean ascending)
        {
            Boolean _true = true;
            Boolean _false = false;

            int i = listView.Items.Count;

            if (i < 1)
            {
                return;
            }

            string tempItem1;
            Boolean tryDouble = _true;
            Boolean tryDate = _true;
            int j;
            int k;
            int l;
            string tempItem2;
            string tempItem3;
            short tryDoubleCount = 0;
            short tryDateCount = 0;
            ListViewItem[] items;
            string emptyText = "%&";
            // indexColumn must be below the subitem count of every row, or the SubItems indexer
            // throws.
            short intSubItemsCount = (short)listView.Items[0].SubItems.Count;

            // Sorting is switched off so the control does not reorder the rows itself while they
            // are added back.
            listView.Sorting = SortOrder.None;
            Cursor = Cursors.WaitCursor;

            items = new ListViewItem[i];

            for (j = 0; j < i; j++)
            {
                items[j] = new ListViewItem();
                items[j].Text = emptyText;

                for (k = intSubItemsCount; k > 0; k--)
                {
                    items[j].SubItems.Add(emptyText);
                }
            }

            for (j = 0; j < i; j++)
            {
                for (k = 0; k < i; k++)
                {
                    // For descending order the operands are swapped, so the same strict "less
                    // than" test inserts a row before the first slot holding a smaller value.
                    // Equal values never pass the test, so they keep their source order.
                    if (ascending == _true)
                    {
                        tempItem1 = listView.Items[j].SubItems[indexColumn].Text;
                        tempItem2 = items[k].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        tempItem2 = listView.Items[j].SubItems[indexColumn].Text;
                        tempItem1 = items[k].SubItems[indexColumn].Text;
                    }

                    // tempItem3 holds the slot text from before any change. After a move it is
                    // still the old, non-placeholder text, so the add branch below is skipped for
                    // that slot.
                    tempItem3 = items[k].SubItems[indexColumn].Text;

                    if (tryDouble == _true)
                    {
                        try
                        {
                            double d;

                            // The decimal separator is made to match strDecimal before parsing.
                            // The converted texts stay in tempItem1 and tempItem2 and are the
                            // texts passed to the comparison.
                            if (strDecimal == ".")
                            {
                                tempItem1 = tempItem1.Replace(",", ".");
                                tempItem2 = tempItem2.Replace(",", ".");
                            }

                            if (strDecimal == ",")
                            {
                                tempItem1 = tempItem1.Replace(".", ",");
                                tempItem2 = tempItem2.Replace(".", ",");
                            }

                            // The numeric probe runs once per source row, at k == 0, and parses
                            // that row's own text. On the third failing row tryDouble is switched
                            // off, and later rows fall through to date or text comparison, while
                            // rows already placed keep their numeric order.
                            if (k == 0)
                                Convert.ToDouble(ascending ? tempItem1 : tempItem2);
                        }
                        catch (Exception)
                        {
                            tryDoubleCount++;

                            if (tryDoubleCount > 2)
                            {
                                tryDouble = _false;
                            }
                        }
                    }

                    // Same probe for dates: once three rows fail to parse as DateTime, date
                    // comparison is off for the remaining rows.
                    if (tryDate == _true && k == 0)
                    {
                        try
                        {
                            DateTime d = Convert.ToDateTime(ascending ? tempItem1 : tempItem2);
                        }
                        catch (Exception)
                        {
                            tryDateCount++;

                            if (tryDateCount > 2)
                            {
                                tryDate = _false;
                            }
                        }
                    }

                    // The last slot is always still a placeholder when row j is placed, because
                    // only j rows are in the array, so shifting from the end loses no row. Setting
                    // k past i ends the inner loop.
                    if ((CompareStrings(tempItem1, tempItem2, tryDouble, tryDate) < 0) && (tempItem3 != emptyText))
                    {
                        // move
                        for (l = i - 1; l > k; l--)
                        {
                            CloneListViewItem(items[l], items[l - 1]);
                        }

                        CloneListViewItem(items[k], listView.Items[j]);
                        k = i + 1; // break
                    }

                    if (tempItem3 == emptyText)
                    {
                        // add
                        CloneListViewItem(items[k], listView.Items[j]);
                        k = i + 1; // break
                    }
                }
            }

            // The original rows are removed and the new ListViewItem objects added, so references
            // held to the old rows no longer point at rows in this list.
            listView.Items.Clear();

            for (j = 0; j < i; j++)
            {
                listView.Items.Add(items[j]);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies texts from item2 into item1: the Text and the subitems from index 0 up to, but
        /// not including, item1's last one. If item2 has fewer subitems, the indexer throws and the
        /// catch leaves item1 partly copied.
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
                return;
            }
        }

        /// <summary>
        /// Compares as numbers, otherwise as dates, otherwise as text. If a number parse fails,
        /// dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, Boolean tryDouble, Boolean tryDate)
        {
            Boolean _true = true;
            double double1;
            double double2;
            DateTime date1;
            DateTime date2;

            if (tryDouble == _true)
            {
                try
                {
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
                catch (Exception)
                {
                }
            }

            if (tryDate == _true)
            {
                try
                {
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
                catch (Exception)
                {
                }
            }

            // String.Compare uses the current culture; the callers in this file only test whether
            // the result is below zero.
            return (short)String.Compare(string1, string2);
        }

        /// <summary>
        /// Passes false for dates, so comparisons are numeric when both texts parse and textual
        /// otherwise.
        /// </summary>
        private short CompareStrings(string string1, string string2, Boolean tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests strCheck against patterns separated by ";" or "|", each trimmed. "%" alone matches
        /// anything, "x" must equal strCheck, "%x%" must be contained, "x%" must start it and "%x"
        /// must end it, all case-sensitive. The first match returns true. Example: "AB%; %99"
        /// matches "AB123" through its first pattern. Blank input on either side gives false, and
        /// null input throws at Trim.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            int i;
            int j;
            short k;
            short l;
            short intSeparationCount;

            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
            {
                return false;
            }

            strCheck = strCheck.Trim();
            intSeparationCount = 1;

            // The count stops before the last character, so a trailing separator adds no slot:
            // "a;b;" gives two patterns.
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    intSeparationCount++;
                }
            }

            string[] subStrings = new string[intSeparationCount];

            for (j = 0; j < subStrings.Length; j++)
            {
                subStrings[j] = "";
            }

            k = 0;
            l = 0;

            // The two extra separators make sure the last pattern is also ended by a separator and
            // cut out in the loop below.
            strSubStrings = strSubStrings + ";;";

            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    subStrings[k] = strSubStrings.Substring(l, i - l).Trim();
                    l = (short)(i + 1);
                    k = (short)(k + 1);

                    if (k == subStrings.Length)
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

                // Patterns that are empty or made only of "%" signs, other than the single "%",
                // are skipped, as are patterns whose literal text is longer than strCheck.
                if (subStrings[i].Replace("%", "").Length > 0)
                {
                    if (subStrings[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!subStrings[i].Contains("%"))
                        {
                            if (subStrings[i] == strCheck)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Here the pattern holds a "%" and at least one other character. A
                            // pattern with "%" only in the middle, such as "a%b", reaches none of
                            // the branches below and never matches.
                            if ((subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%") && (subStrings[i].Substring(0, 1) == "%"))
                            {
                                subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);

                                if (strCheck.Contains(subStrings[i]) || strCheck == subStrings[i])
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                string strSubString;

                                if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%")
                                {
                                    subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);

                                    if (subStrings[i].Length <= strCheck.Length)
                                    {
                                        strSubString = subStrings[i];

                                        if (strCheck.Substring(0, strSubString.Length) == strSubString)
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
                                        strSubString = subStrings[i];

                                        if (strCheck.Substring(strCheck.Length - subStrings[i].Length, strSubString.Length) == strSubString)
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

        /// <summary>
        /// Builds an OCR reference number and returns "0" when ocrUse is off. The customer, bill
        /// and organisation numbers are joined in the order given by their order fields (1, 2, 3),
        /// and a part whose order is not 1 to 3 is left out. The result is padded to
        /// minimumOcrNumber, first from fillOcrNumber and then with zeros, and cut to
        /// maximumOcrNumber. Its last two characters are then replaced by a length digit and the
        /// GetLuhn check digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            string ocrNumber = "";
            string luhn;
            short strLength;

            if (!ocrUse)
            {
                return "0";
            }

            // Each order value is checked for every part, so two parts sharing a value are both
            // added, in customer, bill, organisation sequence.
            if (ocrCustomerNumberOrder == 1)
            {
                ocrNumber = ocrNumber + customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                ocrNumber = ocrNumber + billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                ocrNumber = ocrNumber + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                ocrNumber = ocrNumber + customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                ocrNumber = ocrNumber + billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                ocrNumber = ocrNumber + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                ocrNumber = ocrNumber + customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                ocrNumber = ocrNumber + billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                ocrNumber = ocrNumber + organisationNumber;
            }

            if (ocrNumber.Length < minimumOcrNumber)
            {
                strLength = (short)(minimumOcrNumber - ocrNumber.Length);

                // Only as much of fillOcrNumber as exists is used; any remaining shortfall is
                // covered by the zero padding below.
                if (strLength > fillOcrNumber.Length)
                {
                    strLength = (short)fillOcrNumber.Length;
                }

                ocrNumber = ocrNumber + fillOcrNumber.Substring(0, strLength);
            }

            if (ocrNumber.Length < minimumOcrNumber)
            {
                while (ocrNumber.Length < minimumOcrNumber)
                {
                    ocrNumber = ocrNumber + "0000000000000000000000000000000000000000".Substring(0, minimumOcrNumber - ocrNumber.Length);
                }
            }

            strLength = maximumOcrNumber;

            if (ocrNumber.Length > strLength)
            {
                ocrNumber = ocrNumber.Substring(0, strLength);
            }

            // For lengths 1 to 99 the length digit is the last digit of the length. Example:
            // customer "123" at order 1, bill "45" at order 2, no fill text and minimum 6 give
            // "123450", length digit 6, "1234" + "6" = "12346", check digit 3, result "123463".
            luhn = Convert.ToString(ocrNumber.Length);

            if (luhn.Length > 1)
            {
                luhn = luhn.Substring(1, 1);
            }

            // The number needs at least two characters here, or Substring throws. Removing two
            // characters and adding the length and check digits keeps the padded length. If any
            // part holds a character other than a digit, hyphen or space, GetLuhn appends "E".
            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
            ocrNumber = ocrNumber + luhn;
            ocrNumber = ocrNumber + GetLuhn(ocrNumber);

            return ocrNumber;
        }

        /// <summary>
        /// Removes the apostrophe and asterisk from any path. When fileName is true it also removes
        /// the colon, both slashes, question mark, double quote, angle brackets and vertical bar,
        /// so no separators remain and the result can only serve as a single file name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, Boolean fileName)
        {
            Boolean _true = true;

            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == _true)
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
        /// whether to create it, returns false on No, and returns true only if
        /// Directory.CreateDirectory succeeds; a failure shows a message and gives false. Without
        /// createPath it shows an invalid-path message and gives false. Each message is picked by
        /// selectedLanguage among "en", "no", "de" and "fi", with any other value using the last
        /// text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, Boolean createPath)
        {
            Boolean _true = true;
            string strMessageText;

            if (Directory.Exists(path))
            {
                return true;
            }

            if (createPath == _true)
            {
                if (selectedLanguage == "en")
                {
                    strMessageText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessageText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessageText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessageText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strMessageText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                if (MessageBox.Show(this, strMessageText, GetMessageTitle(strMessageText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                        strMessageText = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessageText = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessageText = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessageText = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strMessageText = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(strMessageText, GetMessageTitle(strMessageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    strMessageText = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessageText = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessageText = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessageText = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strMessageText = "Sökvägen är ogiltig.";
                }

                MessageBox.Show(strMessageText, GetMessageTitle(strMessageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Silent counterpart of ValidPath: creates a missing directory without asking and returns
        /// false only when creation throws.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean CreatePath(string path)
        {
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sorts the entries with the same insertion scheme as SortListView, working on ToString()
        /// texts. The combo is refilled with these strings, so entries that were other objects come
        /// back as their text. Comparison goes through the three-argument CompareStrings, so it is
        /// numeric while tryDouble holds and textual otherwise.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, Boolean ascending)
        {
            Boolean _true = true;

            short i = (short)comboBox.Items.Count;

            if (i < 1)
            {
                return;
            }

            int j;
            int k;
            int l;
            string tempItem1;
            Boolean tryDouble = _true;
            Boolean tryDate = _true;
            string[] items;
            short tryDoubleCount = 0;
            short tryDateCount = 0;
            string tempItem2;
            string tempItem3;
            string emptyText = "%&";

            items = new string[i];

            for (j = 0; j < i; j++)
            {
                items[j] = emptyText;
            }

            for (j = 0; j < i; j++)
            {
                for (k = 0; k < i; k++)
                {
                    if (ascending == _true)
                    {
                        tempItem1 = comboBox.Items[j].ToString();
                        tempItem2 = items[k];
                    }
                    else
                    {
                        tempItem2 = comboBox.Items[j].ToString();
                        tempItem1 = items[k];
                    }

                    tempItem3 = items[k];

                    if (tryDouble == _true)
                    {
                        try
                        {
                            double d;

                            if (strDecimal == ".")
                            {
                                tempItem1 = tempItem1.Replace(",", ".");
                                tempItem2 = tempItem2.Replace(",", ".");
                            }

                            if (strDecimal == ",")
                            {
                                tempItem1 = tempItem1.Replace(".", ",");
                                tempItem2 = tempItem2.Replace(".", ",");
                            }

                            if (k == 0)
                                Convert.ToDouble(ascending ? tempItem1 : tempItem2);
                        }
                        catch (Exception)
                        {
                            tryDoubleCount++;

                            if (tryDoubleCount > 2)
                            {
                                tryDouble = false;
                            }
                        }
                    }

                    if (tryDate == _true)
                    {
                        try
                        {
                            DateTime d = Convert.ToDateTime(tempItem1);
                        }
                        catch (Exception)
                        {
                            tryDateCount++;

                            if (tryDateCount > 2)
                            {
                                tryDate = false;
                            }
                        }
                    }

                    // As in SortListView, tempItem3 keeps the slot text from before the move, so a
                    // moved slot does not also take the add branch, and k = i + 1 ends the inner
                    // loop.
                    if ((CompareStrings(tempItem1, tempItem2, tryDouble) < 0) && (tempItem3 != emptyText))
                    {
                        // move
                        for (l = i - 1; l > k; l--)
                        {
                            items[l] = items[l - 1];
                        }

                        items[k] = comboBox.Items[j].ToString();
                        k = i + 1; // break
                    }

                    if (tempItem3 == emptyText)
                    {
                        items[k] = comboBox.Items[j].ToString();
                        k = i + 1; // break
                    }
                }
            }

            comboBox.Items.Clear();

            for (j = 0; j < i; j++)
            {
                comboBox.Items.Add(items[j]);
            }
        }

        /// <summary>
        /// Returns one more than the number of divider characters in the trimmed phrase. Only a
        /// one-character divider can match, since each character is compared on its own. An empty
        /// phrase gives 1, and adjacent dividers count separately: "a;;b" gives 3.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int i = phrase.Length;
            int j;
            int ni = 0;

            for (j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == divider)
                {
                    ni++;
                }
            }

            return ni + 1;
        }

        /// <summary>
        /// A blank phrase gives 0, otherwise the number of spaces plus one. Each space counts, so
        /// "a  b" with two spaces gives 3; GetWords(string) uses this as an upper bound and shrinks
        /// its array afterwards.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int i = phrase.Length;
            int j;
            int ni = 0;

            for (j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == " ")
                {
                    ni++;
                }
            }

            return ni + 1;
        }

        /// <summary>
        /// Splits on a one-character divider. Every word is trimmed. Example: "a;
        /// b;c" gives "a", "b", "c".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int i;
            int l;
            int x;
            int y;
            // CountWords returns at least 1, so words always has at least one slot. An empty
            // phrase skips the loop and the tail step and returns one empty word.
            short intWordCount = (short)CountWords(phrase, divider);

            if (intWordCount == 0)
            {
                return new string[] { "" };
            }

            string[] words = new string[intWordCount];

            for (l = 0; l < words.Length; l++)
            {
                words[l] = "";
            }

            l = -1;
            x = 0;
            y = 0;

            // l counts characters since the last divider. It restarts at -1, so after the
            // increment it equals the word length when the next divider is reached. Example "a;b":
            // at the ";" l is 1, giving "a", and the tail step takes Substring(2, 1), "b".
            // Adjacent dividers give empty words.
            for (i = 0; i < phrase.Length; i++)
            {
                l++;

                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (l >= 0)
                    {
                        words[y] = phrase.Substring(x, l);
                        words[y] = words[y].Trim();
                        y++;
                    }

                    if (y == CountWords(phrase, divider))
                    {
                        return words;
                    }

                    x = i + 1;
                    l = -1;
                }
            }

            if (phrase.Length > 0)
            {
                words[y] = phrase.Substring(x, l + 1).Trim();
            }

            return words;
        }

        /// <summary>
        /// Splits on spaces without trimming the words. Adjacent spaces produce no empty words
        /// because a zero-length segment is skipped, and the array sized by CountWords is then
        /// shrunk with Array.Resize to the words found. Example "a  b" with two spaces: CountWords
        /// gives 3, the words are "a" and "b", and the array ends with length 2. A blank phrase
        /// gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[] { };
            }
            
            int i;
            int j = 0;
            int l;
            int x = 0;
            string[] words = new string[CountWords(phrase)];

            l = 0;

            // The scan starts at index 1 since the trimmed phrase cannot begin with a space; l is
            // 0 at a space that directly follows another one.
            for (i = 1; i < phrase.Length; i++)
            {
                l++;

                if (phrase.Substring(i, 1).Contains(" "))
                {
                    if (l != 0)
                    {
                        words[j] = phrase.Substring(x, l);
                        j++;
                    }

                    if (j == CountWords(phrase))
                    {
                        return words;
                    }

                    x = i + 1;
                    l = -1;
                }
            }
            
            words[j] = phrase.Substring(x, l + 1);
            Array.Resize(ref words, j + 1);

            return words;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to UserAccess None, Limited and Full. Any other value shows an error box
        /// and still returns None, so callers cannot tell it apart from 0.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if(i == 0)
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

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return UserAccess.None;
        }

        /// <summary>
        /// Returns one more than the number of ";" in the trimmed phrase; an empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int i = phrase.Length;
            int j;
            int ni = 0;

            for (j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == ";")
                {
                    ni++;
                }
            }

            return ni + 1;
        }

        /// <summary>
        /// Splits a ";"-separated list of server names. Example: "srv1; srv2" gives "srv1" and
        /// "srv2". The last entry is trimmed too. A blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[] { };
            }

            int i;
            int j = 0;
            int l;
            int x = 0;
            string[] servers = new string[CountServerStrings(phrase)];

            l = 0;

            // As in GetWords, l counts characters of the current entry, starting from index 1. A
            // zero-length entry still passes the l >= 0 test, so "a;;b" gives "a", "" and "b".
            for (i = 1; i < phrase.Length; i++)
            {
                l++;

                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (l >= 0)
                    {
                        servers[j] = phrase.Substring(x, l);
                        servers[j] = servers[j].Trim();
                        j++;
                    }

                    if (j == CountServerStrings(phrase))
                    {
                        return servers;
                    }

                    x = i + 1;
                    l = -1;
                }
            }

            // The text after the last separator is never cut inside the loop, so it is taken and
            // trimmed here.
            servers[j] = phrase.Substring(x, l + 1).Trim();

            return servers;
        }
    }
}
