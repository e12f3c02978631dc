/*
 * Helper routines for the order and offer form cover several jobs: probing and writing small
 * binary files, building file names and directories, Luhn check digits and OCR reference strings,
 * wildcard matching, word splitting, and in-place sorting of list and combo box contents. The file
 * probes open a file, read one length-prefixed string with BinaryReader, and map any exception to
 * false. CreateOCR assembles its digits from instance fields and finishes with GetLuhn, whose
 * digit CheckLuhn then accepts. SortListView and SortComboBox share one insertion scheme: they
 * fill a buffer marked with a sentinel text, compare through CompareStrings, and read the
 * strDecimal field to normalise decimal separators. The directory helpers read selectedLanguage to
 * choose the text shown to the user.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Ekonomi
{
	public partial class OrderAddOffer : Form
    {
        /// <summary>
        /// Returns true only when the file's first BinaryReader string equals "Users" exactly. A
        /// missing file, an unreadable file or one too short to hold the string lands in the catch
        /// and gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            // Declared outside the try so the catch can reach it; it stays null when the
            // FileStream constructor itself throws.
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // The reader is not disposed; closing the stream on each path releases the file
                // handle.
                BinaryReader binReader = new BinaryReader(fileStream);
                if (binReader.ReadString() == "Users")
                {
                    fileStream.Close();
                    return true;
                }
                else
                {
                    fileStream.Close();
                    return false;
                }
            }
            catch (Exception)
            {
                // The inner try absorbs the exception from Close when opening failed and
                // fileStream is still null, so the method still returns false.
                try
                {
                    fileStream.Close();
                }
                catch (Exception)
                {
                }

                return false;
            }
        }

        /// <summary>
        /// Same probe as LoadUsersTest, but only the first eight characters must read "Settings",
        /// so a header such as "Settings2" also passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binReader = new BinaryReader(fileStream);
                // A header shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch turns into false.
                if (binReader.ReadString().Substring(0, 8) == "Settings")
                {
                    fileStream.Close();
                    return true;
                }
                else
                {
                    fileStream.Close();
                    return false;
                }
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
        }

        /// <summary>
        /// Reads nothing and reports success every time.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes mainDirectory + "Ekonomi.bin", replacing any existing file, as two
        /// length-prefixed strings: first the advanced flag as "True" or "False", then
        /// fileNameFileSettings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            BinaryWriter binWriter;
            // FileMode.Create truncates an existing file. Because this line sits outside the try,
            // a failure to open (missing directory, no access) propagates to the caller instead of
            // returning false.
            FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
            binWriter = new BinaryWriter(fileStream);

            try
            {
                bool b = this.useAdvancedFileSettings;
                // The flag is stored as text, so a reader must parse the string "True" or "False"
                // rather than call ReadBoolean.
                binWriter.Write(b.ToString());
                binWriter.Write(this.fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            fileStream.Close();

            return true;
        }

        /// <summary>
        /// Returns fileName with one "." plus extension appended. An empty fileName yields "", and
        /// an empty extension returns fileName untouched. With removeOtherExtensions, everything
        /// from the first dot on is cut first, so ("report.old.txt", ".pdf", true) gives
        /// "report.pdf", while the same call with false gives "report.old.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // Dots are stripped so that ".pdf" and "pdf" both produce a single separator dot; a
            // dot inside the extension is removed too, so "tar.gz" becomes "targz".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                int i = 0;
                if (0 < fileName.Length)
                {
                    do
                    {
                        // The scan runs from the left, so the first dot wins; a name starting with
                        // a dot is cut to empty and the result is just "." plus the extension.
                        if (fileName.Substring(i, 1) == ".")
                        {
                            fileName = fileName.Substring(0, i);
                            break;
                        }
                        i++;
                    }
                    while (i < fileName.Length);
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// Validates a digit string whose last digit is a Luhn check digit. Dashes and spaces are
        /// dropped, then digits are weighted 1, 2, 1, 2 from the right, products above 9 are
        /// reduced by 9, and the string passes when the sum ends in 0. Example "1234567004": the
        /// products from the right are 4, 0, 0, 14→5, 6, 10→1, 4, 6, 2, 2, which sum to 30, so it
        /// passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            int intLength = strValue.Length;
            short i;
            short yld2Siffer = 0;
            short j = 0;
            short intA = 0;
            i = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // Length is re-read after the separators are removed so the loop indexes the cleaned
            // string.
            intLength = strValue.Length;

            for (j = (short)intLength; j > 0; j--)
            {
                try
                {
                    // Any non-digit makes Convert.ToInt16 throw and the check returns false. An
                    // empty string never enters the loop, leaving a sum of 0, which passes.
                    intA = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * (i + 1));
                }
                catch (Exception)
                {
                    return false;
                }

                // For a product of 10 to 18, subtracting 9 equals adding its two digits, e.g. 14
                // gives 5.
                if (intA > 9)
                {
                    yld2Siffer = (short)(yld2Siffer + intA - 9);
                }
                else
                {
                    yld2Siffer = (short)(intA + yld2Siffer);
                }

                i = (short)(i + 1);
                // i cycles 0, 1, 0, 1, giving weights 1 and 2 alternately, starting at the
                // rightmost character.
                i = (short)(i == 2 ? 0 : i);
            }

            // Testing the last decimal digit of the sum is the same as sum mod 10 == 0 for the
            // non-negative sums reached here.
            return Convert.ToString(yld2Siffer).EndsWith("0");
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. The new digit will become the
        /// rightmost position, so weighting starts at 2 for the current last digit. Returns "E"
        /// when a non-digit remains after dashes and spaces are removed. Example "123456700": the
        /// products from the right are 0, 0, 14→5, 6, 10→1, 4, 6, 2, 2, summing to 26. The ones
        /// digit 6 gives 10−6 = 4, and "1234567004" then passes CheckLuhn.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int intLength = strValue.Length;
            short i;
            short yld2Siffer = 0;
            short k, j = 0;
            short intA = 0;
            i = 2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intLength = strValue.Length;

            for (j = (short)intLength; j > 0; j--)
            {
                try
                {
                    intA = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * i);
                }
                catch (Exception)
                {
                    return "E";
                }

                if (intA > 9)
                {
                    yld2Siffer = (short)(yld2Siffer + intA - 9);
                }
                else
                {
                    yld2Siffer = (short)(intA + yld2Siffer);
                }

                i = (short)(i + 1);
                // i cycles 2, 1, 2, 1 from the rightmost digit.
                i = (short)(i == 3 ? 1 : i);
            }

            string s = Convert.ToString(yld2Siffer);
            string s2;
            // Only the ones digit of the sum matters; it is read from the decimal string rather
            // than with a modulo.
            s2 = s.Substring(s.Length - 1, 1);
            k = (short)(10 - Convert.ToInt16(s2));
            // A sum already ending in 0 needs check digit 0, not 10.
            k = (short)(k == 10 ? 0 : k);

            return Convert.ToString(k);
        }

        /// <summary>
        /// Reorders all rows of listView by the text in column indexColumn, using insertion into a
        /// fresh buffer. Each source row is compared with the buffer rows in order and placed
        /// before the first one it should precede, shifting the rest right; the rows are then
        /// replaced by the buffer's copies. Work grows with the square of the row count, and only
        /// cell texts are carried across.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int i, j;
            ListViewItem[] item;
            int itemCount = listView.Items.Count;

            if (itemCount >= 1)
            {
                string strA = null;
                int k;
                string strBlanc;
                uint n;
                bool boolDouble = true;
                bool boolDate = true;
                int intDoubleError = 0;
                int intDateError = 0;
                // The first row's subitem count sizes every buffer row, so indexColumn must be
                // below this count, and other rows are expected to have at least as many subitems.
                short subItemCount = (short)(listView.Items[0].SubItems.Count);

                // Built-in sorting is turned off so that adding the buffered rows back keeps the
                // computed order.
                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;

                // Sentinel marking a buffer slot as still empty; a real cell holding exactly "%&"
                // would be read as an empty slot.
                strBlanc = "%&";
                item = new ListViewItem[itemCount];

                for (k = 0; k < itemCount; k++)
                {
                    // A new ListViewItem already holds one subitem for its Text, so each buffer
                    // row ends with subItemCount + 1 subitems, one more than CloneListViewItem
                    // copies.
                    item[k] = new ListViewItem();
                    item[k].Text = strBlanc;

                    for (n = (uint)subItemCount; n > 0; n--)
                    {
                        item[k].SubItems.Add(strBlanc);
                    }
                }

                for (k = 0; k < itemCount; k++)
                {
                    for (i = 0; i < itemCount; i++)
                    {
                        string strB;

                        // For descending order the operands are swapped, so the same "less than"
                        // test places a row before the first buffered row with a smaller value.
                        if (ascending == true)
                        {
                            strA = listView.Items[k].SubItems[indexColumn].Text;
                            strB = item[i].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            strA = item[i].SubItems[indexColumn].Text;
                            strB = listView.Items[k].SubItems[indexColumn].Text;
                        }

                        // strC is the unmodified buffer text, used only to tell empty slots from
                        // filled ones.
                        string strC = item[i].SubItems[indexColumn].Text;

                        if (boolDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    strA = strA.Replace(",", ".");
                                    strB = strB.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strA = strA.Replace(".", ",");
                                    strB = strB.Replace(".", ",");
                                }

                                // The number probe runs once per source row, at i == 0, and always
                                // on the source row's value, whichever operand holds it.
                                if (i == 0)
                                    Convert.ToDouble(ascending ? strA : strB);
                            }
                            catch (Exception)
                            {
                                intDoubleError++;
                                // Numeric comparison stays on until three source values have
                                // failed to parse; after that, every remaining comparison is
                                // textual.
                                boolDouble = intDoubleError <= 2 ? boolDouble : false;
                            }
                        }

                        // Probes the source value as a date once per row, turning boolDate off
                        // after the third failure.
                        if (boolDate == true && i == 0)
                        {
                            try
                            {
                                DateTime dateA = Convert.ToDateTime(ascending ? strA : strB);
                            }
                            catch (Exception)
                            {
                                intDateError++;
                                boolDate = intDateError <= 2 ? boolDate : false;
                            }
                        }

                        // Filled slots form a prefix of the buffer, so reaching the first sentinel
                        // slot means the source row sorts after every row placed so far. Equal
                        // values do not test as less than, so a later row goes after earlier equal
                        // ones and their original order is kept.
                        if (CompareStrings(strA, strB, boolDouble) < 0 && strC != strBlanc)
                        {
                            // Shifts buffer rows one place right, from the end down to i. The last
                            // slot is overwritten, and it is still empty because at most k of the
                            // itemCount slots hold rows when row k is inserted.
                            for (j = itemCount - 1; j > i; j--)
                            {
                                CloneListViewItem(item[j], item[j - 1]);
                            }
                            CloneListViewItem(item[i], listView.Items[k]);
                            // Setting i past the end stops the inner loop so the next source row
                            // is processed.
                            i = itemCount + 1;
                        }
                        else if (strC == strBlanc)
                        {
                            CloneListViewItem(item[i], listView.Items[k]);
                            i = itemCount + 1;
                        }
                    }
                }

                // The original ListViewItem objects are dropped here; the list now shows the
                // buffer rows, which carry only the copied texts.
                listView.Items.Clear();

                for (i = 0; i < itemCount; i++)
                {
                    listView.Items.Add(item[i]);
                }

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the text of item2 into item1 cell by cell. Subitem 0 is the row's own Text, and
        /// the loop stops one short of item1's count because buffer rows from SortListView hold one
        /// extra subitem. Any exception, such as item2 having fewer subitems, is swallowed and
        /// leaves item1 partly copied.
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
        /// Numbers are compared first. If a number parse fails, dates are tried next when tryDate
        /// is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            // Returns 0,1,-1 based on value in string1 compared to in string2

            if (tryDouble == true)
            {
                try
                {
                    double double1 = Convert.ToDouble(string1);
                    double double2 = Convert.ToDouble(string2);

                    if (double1 < double2)
                    {
                        return -1;
                    }
                    else if (double1 > double2)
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
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);

                    if (date1 < date2)
                    {
                        return -1;
                    }
                    else if (date1 > date2)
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
                }
            }

            // The fallback is a culture-sensitive, case-sensitive String.Compare cast to short;
            // callers only test the sign.
            return (short)String.Compare(string1, string2);
        }

        /// <summary>
        /// Shorthand used by both sort routines; it never attempts date comparison.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests strCheck against a list of patterns separated by ";" or "|". "%" alone matches
        /// anything, and a pattern without "%" must equal the trimmed text. "%x%" matches when x
        /// occurs anywhere, "x%" matches as a prefix and "%x" as a suffix. Matching is
        /// case-sensitive, and a "%" only in the middle, as in "a%b", never matches. Example:
        /// "ABC%|%xyz" matches "ABCDE" by prefix. Blank input on either side returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            short i;
            string[] strArray;
            short j;
            int k, l;

            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();

                i = 1;
                // Counts separators to size the array. The last character is skipped so a trailing
                // separator does not add an empty pattern; "A;B;" gives two slots.
                for (j = 0; j < (strSubStrings.Length - 1); j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        i++;
                    }
                }

                strArray = new string[i];

                for (k = 0; k < strArray.Length; k++)
                {
                    strArray[k] = "";
                }

                l = 0;
                k = 0;
                // Appending ";;" guarantees a separator after the final pattern so the split loop
                // captures it; the break at a full array ignores the extra separators.
                strSubStrings = strSubStrings + ";;";
                for (j = 0; j < (strSubStrings.Length - 1); j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        strArray[l] = strSubStrings.Substring(k, j - k).Trim();

                        k = (short)(j + 1);
                        l = (short)(l + 1);

                        if (l == strArray.Length)
                        {
                            break;
                        }
                    }
                }

                for (j = 0; j < strArray.Length; j++)
                {
                    if (strArray[j] == "%")
                    {
                        return true;
                    }

                    // Patterns whose non-wildcard text is empty or longer than strCheck are
                    // skipped, which also keeps the Substring calls below in range.
                    if (strArray[j].Replace("%", "").Length > 0 && strArray[j].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (strArray[j].Contains("%") == false)
                        {
                            if (strArray[j] == strCheck)
                            {
                                return true;
                            }
                        }
                        else if (strArray[j].Substring(strArray[j].Length - 1, 1) == "%" && strArray[j].Substring(0, 1) == "%")
                        {
                            // Strips both wildcards; the inner text is then searched for with an
                            // ordinal Contains.
                            strArray[j] = strArray[j].Substring(1, strArray[j].Length - 2);
                            if (strCheck.Contains(strArray[j]) || strCheck == strArray[j])
                            {
                                return true;
                            }
                        }
                        else if (strArray[j].Substring(strArray[j].Length - 1, 1) == "%")
                        {
                            strArray[j] = strArray[j].Substring(0, strArray[j].Length - 1);
                            if (strArray[j].Length <= strCheck.Length)
                            {
                                string strK = strArray[j];
                                if (strCheck.Substring(0, strK.Length) == strK)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strArray[j].Substring(0, 1) == "%")
                        {
                            strArray[j] = strArray[j].Substring(1, strArray[j].Length - 1);
                            if (strArray[j].Length <= strCheck.Length)
                            {
                                string strK = strArray[j];
                                // Compares the last strK.Length characters of strCheck with the
                                // pattern text.
                                if (strCheck.Substring(strCheck.Length - strArray[j].Length, strK.Length) == strK)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds an OCR reference from up to three parts, placed in positions 1 to 3 by the
        /// ocr*Order fields; a part with any other order value is left out. The result is padded to
        /// minimumOcrNumber and cut to maximumOcrNumber. Its last two characters are then replaced
        /// by a length digit, and a Luhn check digit is appended, so the final length equals the
        /// padded or cut length. Returns "0" when ocrUse is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (this.ocrUse == false)
            {
                return "0";
            }

            string strReturn = "";

            // Parts with order 1 are appended first, then 2, then 3; two parts given the same
            // order keep the customer, bill, organisation sequence.
            if (this.ocrCustomerNumberOrder == 1)
            {
                strReturn = strReturn + customerNumber;
            }
            if (this.ocrBillNumberOrder == 1)
            {
                strReturn = strReturn + billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 1)
            {
                strReturn = strReturn + organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 2)
            {
                strReturn = strReturn + customerNumber;
            }
            if (this.ocrBillNumberOrder == 2)
            {
                strReturn = strReturn + billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 2)
            {
                strReturn = strReturn + organisationNumber;
            }
            if (this.ocrCustomerNumberOrder == 3)
            {
                strReturn = strReturn + customerNumber;
            }
            if (this.ocrBillNumberOrder == 3)
            {
                strReturn = strReturn + billNumber;
            }
            if (this.ocrOrganisationNumberOrder == 3)
            {
                strReturn = strReturn + organisationNumber;
            }

            short i;
            string strControl;

            // Short results are padded first from fillOcrNumber, taking at most as many characters
            // as it has, then with zeros. Example: "1234567" with a minimum of 10 and an empty
            // fill becomes "1234567000".
            if (strReturn.Length < this.minimumOcrNumber)
            {
                i = (short)(this.minimumOcrNumber - strReturn.Length);
                i = (short)(i > this.fillOcrNumber.Length ? this.fillOcrNumber.Length : i);
                strReturn = strReturn + this.fillOcrNumber.Substring(0, i);
            }
            if (strReturn.Length < this.minimumOcrNumber)
            {
                string strZero = "0000000000000000000000000000000000000000";
                strReturn = strReturn + strZero.Substring(0, this.minimumOcrNumber - strReturn.Length);
            }

            i = this.maximumOcrNumber;
            // The cut keeps the leftmost characters, so the part appended last loses digits first.
            if (strReturn.Length > i)
            {
                strReturn = strReturn.Substring(0, i);
            }

            // The length digit is the second character of the length written in decimal, which for
            // lengths of 10 to 99 is its ones digit. A length of 10 gives "0", 12 gives "2", and a
            // single-digit length such as 7 gives "7".
            strControl = Convert.ToString(strReturn.Length);
            if (strControl.Length > 1)
            {
                strControl = strControl.Substring(1, 1);
            }
            // Two characters are dropped, and one length digit plus one check digit are added
            // back. Tracing "1234567000": it becomes "12345670" + "0" = "123456700", then GetLuhn
            // adds "4" to give "1234567004".
            strReturn = strReturn.Substring(0, strReturn.Length - 2);
            strReturn = strReturn + strControl;

            // GetLuhn returns "E" if any part contained a non-digit, and that letter then ends the
            // reference.
            return strReturn + GetLuhn(strReturn);
        }

        /// <summary>
        /// Removes characters from path by plain replacement. Apostrophes and asterisks always go;
        /// with fileName true, so do the path separators and the other characters Windows rejects
        /// in file names, so "a/b:c?.txt" becomes "abc.txt". Nothing else is checked.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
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
        }

        /// <summary>
        /// Returns true at once for an existing directory. Otherwise, with createPath set, it asks
        /// the user and tries Directory.CreateDirectory, returning false on refusal or failure.
        /// Without createPath, it shows an invalid-path message and returns false. selectedLanguage
        /// chooses the text, with the final else used for every code other than the four named.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            if (Directory.Exists(path))
            {
                return true;
            }

            string strInvalidPath, strCreateDirectory;

            if (createPath == true)
            {
                if (selectedLanguage == "en")
                {
                    strCreateDirectory = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strCreateDirectory = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strCreateDirectory = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strCreateDirectory = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strCreateDirectory = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                if (MessageBox.Show(this, strCreateDirectory, GetMessageTitle(strCreateDirectory), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                else
                {
                    try
                    {
                        // CreateDirectory also creates any missing parent folders.
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception)
                    {
                        if (this.selectedLanguage == "en")
                        {
                            strCreateDirectory = "Could not create directory.";
                        }
                        else if (this.selectedLanguage == "no")
                        {
                            strCreateDirectory = "Kunne ikke opprette mappen.";
                        }
                        else if (this.selectedLanguage == "de")
                        {
                            strCreateDirectory = "Kunne ikke oprette mappe.";
                        }
                        else if (this.selectedLanguage == "fi")
                        {
                            strCreateDirectory = "Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            strCreateDirectory = "Kunde inte skapa katalogen.";
                        }
                        // Unlike the question above, this message is shown without an owner
                        // window.
                        MessageBox.Show(strCreateDirectory, GetMessageTitle(strCreateDirectory), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    strInvalidPath = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strInvalidPath = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strInvalidPath = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strInvalidPath = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strInvalidPath = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(strInvalidPath, GetMessageTitle(strInvalidPath), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Silent variant of ValidPath: it creates the directory, parents included, without asking,
        /// and reports failure only as false.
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
                return false;
            }
        }

        /// <summary>
        /// Sorts the combo box entries with the same buffer-and-insert scheme as SortListView,
        /// working on each item's ToString text. The list is rebuilt from those strings, so items
        /// of other types are replaced by their text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int i, j;
            // The count is held in a short, so this routine expects fewer than 32,768 items.
            short itemCount = (short)(comboBox.Items.Count);

            if (itemCount >= 1)
            {
                string strA;
                string[] strArray;
                int k, n;
                string strBlanc;
                int intDoubleError = 0;
                int intDateError = 0;
                bool boolDouble = true;
                bool boolDate = true;

                strBlanc = "%&";
                strArray = new string[itemCount];

                for (n = 0; n < itemCount; n++)
                {
                    strArray[n] = strBlanc;
                }

                for (k = 0; k < itemCount; k++)
                {
                    for (i = 0; i < itemCount; i++)
                    {
                        string strB;

                        if (ascending == true)
                        {
                            strA = comboBox.Items[k].ToString();
                            strB = strArray[i];
                        }
                        else
                        {
                            strA = strArray[i];
                            strB = comboBox.Items[k].ToString();
                        }

                        string strC = strArray[i];

                        if (boolDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    strA = strA.Replace(",", ".");
                                    strB = strB.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strA = strA.Replace(".", ",");
                                    strB = strB.Replace(".", ",");
                                }

                                if (i == 0)
                                    Convert.ToDouble(ascending ? strA : strB);
                            }
                            catch (Exception)
                            {
                                intDoubleError++;
                                boolDouble = intDoubleError <= 2 ? boolDouble : false;
                            }
                        }

                        // Unlike in SortListView, the date probe here runs on every comparison and
                        // reads strA, which in descending order is the buffer text.
                        if (boolDate == true)
                        {
                            try
                            {
                                DateTime dateSorter = Convert.ToDateTime(strA);
                            }
                            catch (Exception)
                            {
                                intDateError++;
                                boolDate = intDateError <= 2 ? boolDate : false;
                            }
                        }

                        // Same placement rule as in SortListView: insert before the first filled
                        // slot the item precedes, or take the first empty slot.
                        if (CompareStrings(strA, strB, boolDouble) < 0 && strC != strBlanc)
                        {
                            for (j = itemCount - 1; j > i; j--)
                            {
                                strArray[j] = strArray[j - 1];
                            }
                            strArray[i] = comboBox.Items[k].ToString();
                            // Ends the inner loop once the item is placed.
                            i = itemCount + 1;
                        }
                        else if (strC == strBlanc)
                        {
                            strArray[i] = comboBox.Items[k].ToString();
                            i = itemCount + 1;
                        }
                    }
                }

                comboBox.Items.Clear();

                for (i = 0; i < itemCount; i++)
                {
                    comboBox.Items.Add(strArray[i]);
                }
            }
        }

        /// <summary>
        /// Counts divider-separated pieces in the trimmed phrase as occurrences of divider plus
        /// one, so the result is at least 1, even for an empty phrase. Each character is compared
        /// on its own, so only a single-character divider can match; "a,,b" with "," gives 3.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int intWord;

            int lengthTmp = phrase.Length;
            intWord = 0;

            for (int i = 0; i < lengthTmp; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    intWord++;
                }
            }

            return ++intWord;
        }

        /// <summary>
        /// Counts space-separated words in the trimmed phrase, returning 0 for a blank phrase. Runs
        /// of spaces are counted one by one, so "a  b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int intWord;
            int lengthTmp = phrase.Length;
            intWord = 0;

            for (int i = 0; i < lengthTmp; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    intWord++;
                }
            }
            return ++intWord;
        }

        /// <summary>
        /// Splits the trimmed phrase at each divider and trims each piece, keeping empty pieces.
        /// Example: "a, b,c" with "," gives "a", "b", "c", and an empty phrase gives one empty
        /// string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short wordCount = (short)CountWords(phrase, divider);

            if (wordCount == 0)
            {
                string[] strArrayReturn = new string[1];
                strArrayReturn[0] = "";
                return strArrayReturn;
            }

            string[] wordArray = new string[wordCount];

            for (int i = 0; i < wordArray.Length; i++)
            {
                wordArray[i] = "";
            }

            int intCharacters = -1;
            int intStart = 0;
            int intWord = 0;
            int j = 0;
            if (0 < phrase.Length)
            {
                do
                {
                    // After the increment, intCharacters equals j − intStart, the length of the
                    // current piece up to but not including position j; the reset to -1 below
                    // keeps the divider out of the next piece.
                    intCharacters++;

                    if (phrase.Substring(j, 1).Contains(divider))
                    {
                        if (intCharacters >= 0)
                        {
                            wordArray[intWord] = phrase.Substring(intStart, intCharacters);
                            wordArray[intWord] = wordArray[intWord].Trim();
                            intWord++;
                        }

                        if (intWord == CountWords(phrase, divider))
                        {
                            return wordArray;
                        }

                        intStart = j + 1;
                        intCharacters = -1;
                    }
                    j++;
                }
                while (j < phrase.Length);
            }

            if (phrase.Length > 0)
            {
                // The text after the last divider becomes the final piece; with no divider, it is
                // the whole phrase.
                wordArray[intWord] = phrase.Substring(intStart, intCharacters + 1).Trim();
            }

            return wordArray;
        }

        /// <summary>
        /// Splits the trimmed phrase at spaces, skipping the empty pieces that runs of spaces
        /// produce, and shrinks the array to the words actually found; "a  b" gives "a" and "b". A
        /// blank phrase gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            int intCharacters;
            string[] wordArray = new string[CountWords(phrase)];

            intCharacters = 0;
            int intStart = 0;
            int intWord = 0;
            // Scanning starts at index 1 with one character already counted, since after trimming
            // index 0 is never a space.
            int j = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    intCharacters++;
                    if (phrase.Substring(j, 1).Contains(" "))
                    {
                        // A zero count means this space follows another space, so no empty word is
                        // stored.
                        if (intCharacters != 0)
                        {
                            wordArray[intWord] = phrase.Substring(intStart, intCharacters);
                            intWord++;
                        }
                        if (intWord == CountWords(phrase))
                        {
                            return wordArray;
                        }
                        intStart = j + 1;
                        intCharacters = -1;
                    }
                    j++;
                }
                while (j < phrase.Length);
            }

            wordArray[intWord] = phrase.Substring(intStart, intCharacters + 1);
            // CountWords counted every space, so the array can be longer than the number of words;
            // resizing drops the unused trailing slots.
            Array.Resize(ref wordArray, intWord + 1);
            return wordArray;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
        /// back to None.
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
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Gives the number of ";"-separated entries in the trimmed phrase as separators plus one,
        /// so a blank phrase still gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int intWord;

            int lengthTmp = phrase.Length;
            intWord = 0;

            for (int i = 0; i < lengthTmp; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    intWord++;
                }
            }

            return ++intWord;
        }

        /// <summary>
        /// Splits a ";"-separated list into trimmed entries, keeping empty ones; "a;;b" gives "a",
        /// "", "b". A blank phrase returns an empty array; otherwise the array length equals
        /// CountServerStrings of the phrase.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int intCharacters;
            string[] wordArray = new string[CountServerStrings(phrase)];

            intCharacters = 0;
            int intStart = 0;
            int intWord = 0;
            // Scanning begins at index 1, so a ";" in the first position is not treated as a
            // separator and stays part of the first entry.
            int j = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    intCharacters++;

                    if (phrase.Substring(j, 1).Contains(";"))
                    {
                        // intCharacters is at least 0 here, so every separator stores an entry,
                        // empty ones included.
                        if (intCharacters >= 0)
                        {
                            wordArray[intWord] = phrase.Substring(intStart, intCharacters);
                            wordArray[intWord] = wordArray[intWord].Trim();
                            intWord++;
                        }

                        if (intWord == CountServerStrings(phrase))
                        {
                            return wordArray;
                        }

                        intStart = j + 1;
                        intCharacters = -1;
                    }
                    j++;
                }
                while (j < phrase.Length);
            }

            // The text after the last separator is trimmed and stored in the last slot filled.
            wordArray[intWord] = phrase.Substring(intStart, intCharacters + 1).Trim();
            return wordArray;
        }
    }
}
