/*
 * Provides the SearchResults form's helpers for probing binary data files by their leading string,
 * saving file settings, computing Luhn check digits and OCR payment references, reordering
 * ListView and ComboBox contents, matching text against ';'-separated wildcard patterns, splitting
 * phrases into words, and checking or creating directories. CreateOCR builds its number from the
 * form's OCR fields and finishes with GetLuhn. SortListView and SortComboBox both rank values
 * through CompareStrings, and both first rewrite decimal separators according to the form's
 * strDecimal field. GetWords and GetServerStringArray size their result arrays with CountWords and
 * CountServerStrings. ValidPath picks its message text from selectedLanguage.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class SearchResults : Form
    {
        /// <summary>
        /// Returns true only when the file opens and its first string, as BinaryReader.ReadString
        /// reads it, is exactly "Users". A missing or locked file, or one too short to hold that
        /// string, throws inside the try and yields false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream inFile = null;

            try
            {
                inFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(inFile);
                // ReadString expects a length prefix before the text, so a file not written with
                // BinaryWriter.Write(string) usually fails this comparison or throws.
                if (reader.ReadString() != "Users")
                {
                    inFile.Close();
                    return false;
                }
                inFile.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor threw, inFile is still null and Close throws in
                // turn; the empty inner catch swallows that so the method still returns false.
                try
                {
                    inFile.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same probe as LoadUsersTest, but only the first eight characters of the leading string
        /// must be "Settings", so a header with more text after that word also passes. A leading
        /// string shorter than eight characters makes Substring throw, which the catch turns into
        /// false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream inFile = null;

            try
            {
                inFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(inFile);

                if (reader.ReadString().Substring(0, 8) != "Settings")
                {
                    inFile.Close();
                    return false;
                }
                inFile.Close();
            }
            catch (Exception)
            {
                try
                {
                    inFile.Close();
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
        /// Creates or truncates Ekonomi.bin, whose name is joined directly onto mainDirectory, so
        /// mainDirectory has to end with a path separator. Two length-prefixed strings are written,
        /// and a reader must take them in this order: useAdvancedFileSettings, then
        /// fileNameFileSettings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            FileStream outFile = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(outFile);

            try
            {
                bool bTemp = useAdvancedFileSettings;
                // The bool is stored as its text, "True" or "False", not as a one-byte bool, so a
                // reader must use ReadString for it.
                writer.Write(bTemp.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            // Closing the stream flushes the buffered strings to the file.
            outFile.Close();
            return true;
        }

        /// <summary>
        /// Dots are stripped from extension, so ".txt" and "txt" give the same result. With
        /// removeOtherExtensions the name is cut at its first dot: "report.v2.old" with "bin" gives
        /// "report.bin". Without it the extension is only appended, giving "report.v2.old.bin".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension,
            [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
                return "";

            if (string.IsNullOrEmpty(extension))
                return fileName;

            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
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
        /// Luhn validation: dashes and spaces are removed, then digits are weighted 1, 2, 1, 2
        /// starting from the rightmost one, and the number is valid when the total ends in 0.
        /// Example "18": 8×1 = 8, 1×2 = 2, total 10, so true. Any other character makes
        /// Convert.ToInt16 throw and gives false; a string with no digits leaves the total at 0 and
        /// passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            short i = 1;
            int j = strValue.Length;
            short k = 0;
            short count = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // j is measured again after the removals, because the loop must index the string that
            // now holds only digits.
            j = strValue.Length;


            for (int l = j; l >= 1; l--)
            {
                try
                {
                    count = (short)(Convert.ToInt16(strValue.Substring(l - 1, 1)) * i);
                }
                catch (Exception)
                {
                    return false;
                }

                // Subtracting 9 from a product of 10 to 18 gives the sum of its two digits; for
                // example 7×2 = 14 becomes 5.
                if (count > 9)
                    k = (short)(k + count - 9);
                else
                    k = (short)(count + k);
                i++;
                // Resets the weight from 3 back to 1, so it alternates 1, 2, 1, 2 while moving
                // leftward.
                i = (short)((i != 3) ? i : 1);
            }

            // Checks the total's last decimal digit; k only grows from 0, so this equals testing
            // that k is a multiple of ten.
            return Convert.ToString(k).EndsWith("0");
        }

        /// <summary>
        /// Computes the digit to append so that CheckLuhn accepts the result. Weights start at 2 on
        /// the rightmost digit, because the appended digit will take weight 1. Example "1": 1×2 =
        /// 2, total 2, 10 − 2 = 8, giving "8", and "18" passes CheckLuhn. Returns "E" when any
        /// character other than a digit, dash or space is found.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int j = strValue.Length;
            short i = 2;
            short k = 0;
            short amount, result;
            short count = 0;
            string tempAmount;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            j = strValue.Length;

            for (int l = j; l >= 1; l--)
            {
                try
                {
                    count = (short)(Convert.ToInt16(strValue.Substring(l - 1, 1)) * i);
                }
                catch (Exception)
                {
                    return "E";
                }


                if (count > 9)
                    k = (short)(k + count - 9);
                else
                    k = (short)(count + k);
                i++;
                i = (short)((i != 3) ? i : 1);
            }

            tempAmount = Convert.ToString(k);
            // amount is the total's last digit, and 10 − amount makes the total a multiple of ten;
            // a result of 10 becomes 0 when the total already ends in 0. An input with no digits
            // gives total 0 and returns "0".
            amount = Convert.ToInt16(tempAmount.Substring(tempAmount.Length - 1, 1));
            result = (short)(10 - amount);
            result = (short)((result != 10) ? result : 0);
            return Convert.ToString(result);
        }

        /// <summary>
        /// Insertion sort of the rows by the text in column indexColumn, built in a separate array
        /// and then written back. For each source row j, the slots are scanned from the top. The
        /// row goes in front of the first filled slot it sorts before, with later slots shifting
        /// down one, or else into the first empty slot. Rows that compare equal therefore keep
        /// their original order. Up to i×i comparisons are made.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int i;
            ListViewItem[] listViewFinal;
            i = listView.Items.Count;
            if (i >= 1)
            {
                //i is number of items we need to sort
                String strFirst;

                // The column count comes from the first row, and every placeholder row is built
                // with that many cells.
                short numberColumn = (short)listView.Items[0].SubItems.Count;

                int j, k, l;
                String strFinal;
                bool tryDouble = true;
                bool tryDate = true;
                uint m;
                String strCompSecond, strCompFirst;
                int n;

                // Built-in sorting is switched off so that the Items.Add calls at the end keep the
                // computed order.
                listView.Sorting = SortOrder.None;

                Cursor = Cursors.WaitCursor;
                // strFinal marks a slot that is not yet filled; a slot holding it always takes the
                // current row.
                strFinal = "%&";
                //Create a new listViewItemArray with the wanted gitems
                listViewFinal = new ListViewItem[i];
                for (l = 0; l < i; l++)
                {
                    listViewFinal[l] = new ListViewItem();
                    listViewFinal[l].Text = strFinal;
                    // A new ListViewItem already has one subitem for its Text, so each placeholder
                    // ends with numberColumn + 1 subitems. CloneListViewItem copies Count − 1 of
                    // them, which matches the number of cells in the source row.
                    for (n = numberColumn; n > 0; n--)
                    {
                        listViewFinal[l].SubItems.Add(strFinal);
                    }
                }

                int numberFailDouble = 0;
                int numberFailDate = 0;

                for (j = 0; j < i; j++)
                {
                    for (k = 0; k < i; k++)
                    {
                        // For descending order the operands are swapped, so the row goes before
                        // any filled slot whose value is smaller than its own.
                        if (ascending == true)
                        {
                            strFirst = listView.Items[j].SubItems[indexColumn].Text;
                            strCompFirst = listViewFinal[k].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            strCompFirst = listView.Items[j].SubItems[indexColumn].Text;
                            strFirst = listViewFinal[k].SubItems[indexColumn].Text;
                        }
                        strCompSecond = listViewFinal[k].SubItems[indexColumn].Text;

                        if (tryDouble == true)
                        {
                            try
                            {
                                // Harmonises the decimal separator of strFirst and strCompFirst,
                                // which CompareStrings receives.
                                if (strDecimal == ".")
                                {
                                    strFirst = strFirst.Replace(",", ".");
                                    strCompFirst = strCompFirst.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strFirst = strFirst.Replace(".", ",");
                                    strCompFirst = strCompFirst.Replace(".", ",");
                                }

                                if (k == 0)
                                    Convert.ToDouble(ascending ? strFirst : strCompFirst);
                            }
                            catch (Exception)
                            {
                                numberFailDouble++;
                                if (numberFailDouble > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }

                        // Date detection uses the same single probe per row at k = 0 and the same
                        // limit of three failures.
                        if (tryDate == true && k == 0)
                        {
                            try
                            {
                                DateTime value = Convert.ToDateTime(ascending ? strFirst : strCompFirst);
                            }
                            catch (Exception)
                            {
                                numberFailDate++;
                                if (numberFailDate > 2)
                                {
                                    tryDate = false;
                                }
                            }

                        }
                        // A negative result means the incoming row sorts before this filled slot.
                        // Slots from k onward shift down one place, and the slot dropped at the
                        // end is still empty, because only j rows have been placed so far. Setting
                        // k past i ends the scan for this row.
                        if (CompareStrings(strFirst, strCompFirst, tryDouble, tryDate) < 0 && strCompSecond != strFinal)
                        {
                            //Swap the strings
                            for (m = (uint)(i - 1); m > k; m--)
                            {
                                CloneListViewItem(listViewFinal[m], listViewFinal[m - 1]);
                            }
                            CloneListViewItem(listViewFinal[k], listView.Items[j]);
                            k = i + 1;
                        }
                        else if (strCompSecond == strFinal)
                        {
                            // This branch is reached only when the row sorted after every filled
                            // slot, so the row takes the first empty one.
                            CloneListViewItem(listViewFinal[k], listView.Items[j]);
                            k = i + 1;
                        }
                    }
                }
                // The rebuilt items replace the originals; only Text and the subitem texts are
                // carried over, into new ListViewItem objects.
                listView.Items.Clear();
                for (l = 0; l < i; l++)
                {
                    listView.Items.Add(listViewFinal[l]);
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies Text, then the first item1.SubItems.Count − 1 subitem texts, from item2 into
        /// item1. Index 0 of SubItems is the item's own Text, so the loop repeats that copy and
        /// stops one short of item1's count. Any exception, such as item2 having fewer subitems,
        /// ends the copy early without notice.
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
        /// Compares as doubles when tryDouble is set, else as dates when tryDate is set, else as
        /// text. If a number parse fails, dates are tried next when tryDate is set, then text.
        /// Returns -1, 0 or 1 for parsed values; the text result is passed on as string.Compare
        /// gives it.
        /// </summary>
        private short CompareStrings(string string1, string string2,
            [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool bValue = true;
            if (tryDouble == bValue)
            {
                //Try to convert the strings to doubles
                try
                {
                    double nr1 = Convert.ToDouble(string1);
                    double nr2 = Convert.ToDouble(string2);
                    if (nr1 < nr2)
                    {
                        return -1;
                    }
                    if (nr1 > nr2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }

            }

            if (tryDate == bValue)
            {
                //Try to convert the strings to dates
                try
                {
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
            //Try to compare.
            return (short)(string.Compare(string1, string2));

        }

        /// <summary>
        /// SortComboBox uses this two-argument form, so dates are never tried and any values that
        /// are not numbers compare as text.
        /// </summary>
        private short CompareStrings(string string1, string string2,
            [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Matches the trimmed strCheck against patterns separated by ';' or '|', each of them
        /// trimmed. "%" alone matches anything, "abc%" means starts with, "%abc" means ends with,
        /// and "%abc%" means contains. A pattern without % must equal strCheck exactly. Comparisons
        /// are ordinal and case-sensitive. Example: the patterns "x; abc%" match strCheck "abcdef"
        /// through "abc%".
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            //Check the string if it contains any of the substrings that are separtated with ';'.
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
            {
                return false;
            }
            else
            {
                string[] strSearchSplit;
                strCheck = strCheck.Trim();
                int j = 1;
                // j counts the parts. A separator in the last character is not counted, so a
                // trailing ';' adds no empty part: "a;b;" gives j = 2.
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" ||
                        strSubStrings.Substring(i, 1) == "|")
                    {
                        j++;
                    }
                }
                strSearchSplit = new string[j];

                for (int i = 0; i < strSearchSplit.Length; i++)
                {
                    strSearchSplit[i] = "";
                }

                short searchStart = 0;
                short counter = 0;
                // Appending ";;" gives the final part a separator to end on, so the split loop
                // below also captures it.
                strSubStrings = strSubStrings + ";;";

                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" ||
                        strSubStrings.Substring(i, 1) == "|")
                    {
                        strSearchSplit[counter] = strSubStrings.Substring(searchStart, i - searchStart).Trim();
                        searchStart = (short)(i + 1);
                        counter++;
                        // Stops once every counted slot is filled; the separators appended above
                        // would otherwise run past the array.
                        if (counter == strSearchSplit.Length)
                        {
                            break;
                        }
                    }
                }
                string word;
                for (int i = 0; i < strSearchSplit.Length; i++)
                {
                    word = strSearchSplit[i];
                    if (word == "%")
                    {
                        return true;
                    }

                    // Skips patterns that are empty once their % signs are removed, and patterns
                    // whose remaining text is longer than strCheck and so cannot match.
                    if ((word.Replace("%", "").Length > 0) && (word.Replace("%", "").Length <= strCheck.Length))
                    {
                        if (word.Contains("%") == false && word == strCheck)
                        {
                            return true;
                        }
                        // If first character is % and last character is %
                        if (word.Substring(word.Length - 1, 1) == "%" &&
                            word.Substring(0, 1) == "%")
                        {
                            //Removing character from beginning and end of string
                            word = word.Substring(1, word.Length - 2);
                            if (strCheck.Contains(word) || strCheck == word)
                            {
                                return true;
                            }
                        }
                        // If last character is % or first character is %
                        else if (word.Substring(word.Length - 1, 1) == "%")
                        {
                            //Removing character from end of string
                            word = word.Substring(0, word.Length - 1);
                            // The length check keeps the Substring below inside strCheck.
                            if (word.Length <= strCheck.Length)
                            {
                                if (strCheck.Substring(0, word.Length) == word)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (word.Substring(0, 1) == "%")
                        {
                            //Removing character from beginning of string
                            word = word.Substring(1, word.Length - 1);
                            if (word.Length <= strCheck.Length)
                            {
                                // Takes the last word.Length characters of strCheck, which makes
                                // this an ends-with test.
                                if (strCheck.Substring(strCheck.Length - word.Length, word.Length) == word)
                                {
                                    return true;
                                }
                            }
                        }

                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Builds a payment reference from up to three parts, placed in the order given by
        /// ocrCustomerNumberOrder, ocrBillNumberOrder and ocrOrganisationNumberOrder (1, 2, 3); a
        /// part whose order has another value is left out. The string is padded to minimumOcrNumber
        /// and cut to maximumOcrNumber. Its last two characters are then replaced by a length
        /// digit, and GetLuhn appends a check digit, which is "E" if any part holds a non-digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            //If OCR is not needed then return 0
            if (ocrUse == false)
            {
                return "0";
            }

            string strOcr;
            strOcr = "";
            // Parts that share an order value are all added, in customer, bill, organisation
            // order.
            if (ocrCustomerNumberOrder == 1)
                strOcr += customerNumber;
            if (ocrBillNumberOrder == 1)
                strOcr += billNumber;
            if (ocrOrganisationNumberOrder == 1)
                strOcr += organisationNumber;
            if (ocrCustomerNumberOrder == 2)
                strOcr += customerNumber;
            if (ocrBillNumberOrder == 2)
                strOcr += billNumber;
            if (ocrOrganisationNumberOrder == 2)
                strOcr += organisationNumber;
            if (ocrCustomerNumberOrder == 3)
                strOcr += customerNumber;
            if (ocrBillNumberOrder == 3)
                strOcr += billNumber;
            if (ocrOrganisationNumberOrder == 3)
                strOcr += organisationNumber;

            //Fill up with numbers so that OCR is minimum number of wanted digits
            if (strOcr.Length < minimumOcrNumber)
            {
                // Padding takes the leading characters of fillOcrNumber, at most as many as it
                // holds; any remaining shortfall is filled with zeros next.
                short i = (short)(minimumOcrNumber - strOcr.Length);
                if (i > fillOcrNumber.Length)
                {
                    i = (short)fillOcrNumber.Length;
                }
                strOcr = strOcr + fillOcrNumber.Substring(0, i);
            }
            //If the ocr number is less than the wanted number of minimum numbers, then fill with 0
            if (strOcr.Length < minimumOcrNumber)
            {
                // strFill holds 40 zeros, which is the most this step can add.
                string strFill = "0000000000000000000000000000000000000000";
                strOcr = strOcr + strFill.Substring(0, minimumOcrNumber - strOcr.Length);
            }
            //If the ocr number is more than the wanted number of maximum numbers, then remove the last
            short maxNumber;
            maxNumber = (short)(maximumOcrNumber);
            if (strOcr.Length > maxNumber)
            {
                strOcr = strOcr.Substring(0, maxNumber);
            }

            // Now calculate the check digit of the ocr number
            string strLength;
            // The length digit is the length itself below 10, and the length's last digit from 10
            // to 99. Dropping two characters, adding this digit and then the check digit brings
            // the result back to the length it had before this step, so the digit describes the
            // finished reference. Example: customer "123" at order 1, bill "45" at order 2,
            // minimum 8, fill "999": "12345999" has length 8 and becomes "1234598", and GetLuhn
            // adds 9, giving "12345989".
            strLength = Convert.ToString(strOcr.Length);

            //Handle if strLength is more than 1 digit
            if (strLength.Length > 1)
            {
                strLength = strLength.Substring(1, 1);
            }
            strOcr = strOcr.Substring(0, strOcr.Length - 2);
            strOcr = strOcr + strLength;

            return strOcr + GetLuhn(strOcr);
        }

        /// <summary>
        /// Apostrophes and asterisks are removed in every case. With fileName set, ':', '\', '/',
        /// '?', '"', '&lt;', '&gt;' and '|' are removed as well, so passing a full path with
        /// fileName true joins its folder names together.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            //Removes invlaid character given in the string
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
        /// Returns true at once for an existing directory. With createPath set, it asks the user
        /// whether to create the directory, in the language given by selectedLanguage, with Swedish
        /// text for any value not listed. It returns true only if the user agrees and
        /// CreateDirectory succeeds. Without createPath, a missing directory shows an invalid-path
        /// message and returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            string message;

            bool bPath = true;
            if (Directory.Exists(path) == true)
                return true;

            if (createPath == bPath)
            {
                //Kontrollerar om katalogen finns.
                if (selectedLanguage == "en")
                {
                    message = "The specified directory " + '\u0027' + path +
                            " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Den angitte mappen " + '\u0027' + path +
                            "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Den angivne mappe " + '\u0027' + path +
                            "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Määritettyä hakemistoa " + '\u0027' + path +
                           "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    message = "Den angivna katalogen " + '\u0027' + path +
                            "' existerar inte. Vill du skapa denna katalog?";
                }

                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                //Försöker skapa den förfrågade katalogen.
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

                    MessageBox.Show(message, GetMessageTitle(message),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            MessageBox.Show(message, GetMessageTitle(message),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Silent counterpart of ValidPath's create branch: there is no prompt and no message, and
        /// any exception from CreateDirectory, such as for a malformed or inaccessible path, gives
        /// false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path) == true)
                return true;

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
        /// Uses the same slot-based insertion sort as SortListView, applied to the combo box's
        /// items. Each item is put back as its ToString text, so items that are not strings come
        /// back as strings. Values compare as numbers while tryDouble holds and as text after that.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int i;
            string[] comboBoxFinal;
            i = comboBox.Items.Count;
            if (i >= 1)
            {
                //i is number of items we need to sort
                String strFirst;
                String strFinal;
                int j, k;
                bool tryDouble = true;
                bool tryDate = true;
                int m;
                String strCompSecond, strCompFirst;
                int n;

                strFinal = "%&";
                //Create a new string array with the wanted items
                comboBoxFinal = new string[i];
                for (n = 0; n < i; n++)
                {
                    comboBoxFinal[n] = strFinal;
                }
                int numberFailDouble = 0;
                int numberFailDate = 0;

                for (j = 0; j < i; j++)
                {
                    for (k = 0; k < i; k++)
                    {
                        if (ascending == true)
                        {
                            strFirst = comboBox.Items[j].ToString();
                            strCompFirst = comboBoxFinal[k];
                        }
                        else
                        {
                            strCompFirst = comboBox.Items[j].ToString();
                            strFirst = comboBoxFinal[k];
                        }
                        strCompSecond = comboBoxFinal[k];

                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    strFirst = strFirst.Replace(",", ".");
                                    strCompFirst = strCompFirst.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strFirst = strFirst.Replace(".", ",");
                                    strCompFirst = strCompFirst.Replace(".", ",");
                                }

                                if (k == 0)
                                    Convert.ToDouble(ascending ? strFirst : strCompFirst);
                            }
                            catch (Exception)
                            {
                                numberFailDouble++;
                                if (numberFailDouble > 2)
                                {
                                    tryDouble = false;
                                }
                            }
                        }

                        if (tryDate == true)
                        {
                            try
                            {
                                DateTime value = Convert.ToDateTime(strFirst);
                            }
                            catch (Exception)
                            {
                                numberFailDate++;
                                if (numberFailDate > 2)
                                {
                                    tryDate = false;
                                }
                            }

                        }

                        // Same shifting as in SortListView: slots k to i − 2 move down one place,
                        // and the last slot, which is still empty, is overwritten.
                        if (CompareStrings(strFirst, strCompFirst, tryDouble) < 0 && strCompSecond != strFinal)
                        {
                            //Swap the strings
                            for (m = i - 1; m > k; m--)
                            {
                                comboBoxFinal[m] = comboBoxFinal[m - 1];
                            }
                            comboBoxFinal[k] = comboBox.Items[j].ToString();
                            k = i + 1;
                        }
                        else if (strCompSecond == strFinal)
                        {
                            comboBoxFinal[k] = comboBox.Items[j].ToString();
                            k = i + 1;
                        }
                    }
                }
                comboBox.Items.Clear();
                for (n = 0; n < i; n++)
                {
                    comboBox.Items.Add(comboBoxFinal[n]);
                }
            }
        }

        /// <summary>
        /// Counts the characters equal to divider in the trimmed phrase and adds one, so an empty
        /// phrase gives 1 and "a,,b" with "," gives 3. Each character is compared on its own, so a
        /// divider longer than one character is never found.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            //Counts the number of words in the phrase, which is divided by the parameter divider
            phrase = phrase.Trim();
            int count;
            int j = phrase.Length;
            count = 0;
            for (int i = 0; i < j; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    count++;
                }
            }
            return count + 1;
        }

        /// <summary>
        /// Unlike the divider form, an empty phrase gives 0 here. Every space is counted, so "a  b"
        /// with two spaces gives 3; GetWords(string) trims its array to the words it actually
        /// finds.
        /// </summary>
        private int CountWords(string phrase)
        {
            //Counts the number of words in the phrase, which is divided by space
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            else
            {
                int count;
                int No;
                int i = phrase.Length;
                count = 0;
                for (int j = 0; j < i; j++)
                {
                    if (phrase.Substring(j, 1) == " ")
                    {
                        count++;
                    }
                }
                No = count + 1;
                return No;
            }
        }

        /// <summary>
        /// Splits at each divider character, trims every part and keeps empty parts: "a, b,,c" with
        /// "," gives "a", "b", "", "c". The array is sized by CountWords, so it has one entry more
        /// than the number of dividers.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            //Splits a string in different parts and places them in a string list.
            //The length of the parts are determinated by the divider, which can be more than one character.
            //The divider can be for example space (" "), comma , number etc.
            phrase = phrase.Trim();
            string[] strArray;
            int currentPosition, word;
            int wordCounter, k, nrOfWords;
            string[] strWord;

            nrOfWords = CountWords(phrase, divider);
            if (nrOfWords == 0)
            {
                strWord = new string[1];
                strWord[0] = "";
                return strWord;
            }


            strArray = new string[nrOfWords];

            for (k = 0; k < strArray.Length; k++)
            {
                strArray[k] = "";
            }


            // currentPosition starts at −1 and is raised before each test, so when a divider is
            // found it equals the length of the part before it.
            currentPosition = -1;
            wordCounter = 0;
            word = 0;

            // currentPosition counts the characters in the current part.
            for (int i = 0; i < phrase.Length; i++)
            {
                currentPosition++;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (currentPosition >= 0)
                    {
                        strArray[word] = phrase.Substring(wordCounter, (currentPosition));
                        strArray[word] = strArray[word].Trim();
                        word++;
                    }
                    if (word == CountWords(phrase, divider))
                    {
                        return strArray;
                    }
                    wordCounter = i + 1;
                    currentPosition = -1;
                }
            }
            // The text after the last divider becomes the final part; currentPosition + 1 is the
            // number of characters from wordCounter to the end.
            if (phrase.Length > 0)
            {
                strArray[word] = phrase.Substring(wordCounter, (currentPosition + 1)).Trim();
            }

            return strArray;
        }

        /// <summary>
        /// Space-only version of GetWords. Empty parts from double spaces are skipped, and the array
        /// is cut to the words found.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            //Splits a string in different parts and places them
            //in a string list. The length of the parts are determinated by the space character.
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int currentPosition, i;

            string[] strArray = new string[CountWords(phrase)];

            // The loop starts at index 1, because after Trim the first character cannot be a
            // space, and currentPosition starts at 0 to count that character. Example "ab  cd":
            // the first space ends "ab", the second finds currentPosition 0 and adds nothing, and
            // the tail gives "cd". The three slots from CountWords are then cut to two.
            currentPosition = 0;
            int wordCounter = 0;
            i = 0;

            for (int j = 1; j < phrase.Length; j++)
            {
                currentPosition++;
                if (phrase.Substring(j, 1).Contains(" "))
                {
                    if (currentPosition != 0)
                    {
                        strArray[i] = phrase.Substring(wordCounter, (currentPosition));
                        i++;
                    }
                    if (i == CountWords(phrase))
                    {
                        return strArray;
                    }
                    wordCounter = j + 1;
                    currentPosition = -1;
                }
            }
            strArray[i] = phrase.Substring(wordCounter, (currentPosition + 1));
            // Shrinks the array to the i + 1 words placed, which drops the slots left null by
            // repeated spaces.
            Array.Resize(ref strArray, i + 1);

            return strArray;
        }

        /// <summary>
        /// Maps the numbers 0, 1 and 2 to None, Limited and Full. Any other value shows an error
        /// box and falls back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;
            if (i == 1)
                return UserAccess.Limited;
            if (i == 2)
                return UserAccess.Full;
            MessageBox.Show("The value of UserAccess could not be found.", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }

        /// <summary>
        /// GetServerStringArray uses this count to size its array, one slot for each ';' plus one.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            //Counts the number of words in the phrase, which is divided by ';'
            //If there is an empty string in a list of words, it will be counted.
            //Ex. with div=';'. 'this;that;nothing' gives 3 and '' gives 1.
            phrase = phrase.Trim();
            int count;
            int j = phrase.Length;
            count = 0;
            for (int i = 0; i < j; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    count++;
                }
            }
            return count + 1;
        }

        /// <summary>
        /// Splits on ';' and trims each part, which keeps its inner spaces. Empty input gives an
        /// empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            //A derived version of GetWords with the divider ';'.
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int currentPosition, j;
            string[] strArray = new string[CountServerStrings(phrase)];
            // Parts between semicolons are kept even when they are empty: "a;;b" gives "a", "",
            // "b", and a trailing ';' adds a final "". The scan starts at index 1, with
            // currentPosition 0 counting the first character. Example "a; b": the ';' at index 1
            // ends "a", and the tail " b" is trimmed to "b".
            currentPosition = 0;
            int wordCounter = 0;
            j = 0;

            for (int i = 1; i < phrase.Length; i++)
            {
                currentPosition++;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (currentPosition >= 0)
                    {
                        strArray[j] = phrase.Substring(wordCounter, (currentPosition));
                        strArray[j] = strArray[j].Trim();
                        j++;
                    }
                    if (j == CountServerStrings(phrase))
                    {
                        return strArray;
                    }
                    wordCounter = i + 1;
                    currentPosition = -1;
                }
            }
            // The final part runs from wordCounter to the end and is trimmed like the others.
            strArray[j] = phrase.Substring(wordCounter, (currentPosition + 1)).Trim();
            return strArray;
        }
    }

}
