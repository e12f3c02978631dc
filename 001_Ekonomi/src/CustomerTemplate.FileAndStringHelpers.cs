/*
 * Provides helper routines for the CustomerTemplate form: header checks on binary files, writing
 * the settings file, file name and path handling, Luhn check digits and OCR reference numbers,
 * sorting of ListView and ComboBox contents, %-wildcard matching, and splitting text into words.
 * These routines read shared form fields such as mainDirectory, strDecimal, selectedLanguage and
 * the ocr* settings, and they do not change those fields. CreateOCR builds on GetLuhn. Both sort
 * routines fill a buffer of "%&" placeholders and rank values with CompareStrings. SortListView
 * copies rows into that buffer with CloneListViewItem. GetWords and GetServerStringArray size
 * their result arrays with the matching counting method before they scan.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the file read-only and reads the first string with BinaryReader. It returns true
        /// only when that string is exactly "Users". Any failure to open or read returns false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            // ## Test filstruktur ## //
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fs);
                // ReadString expects the length-prefixed format that BinaryWriter.Write(string)
                // produces, so the file must begin with a header string in that format.
                if (reader.ReadString() != "Users")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor threw, fs is still null here. Calling Close then
                // throws again, and the inner catch absorbs that so the method still returns
                // false.
                try
                {
                    fs.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the header are
        /// compared, so any header starting with "Settings" passes. A header shorter than eight
        /// characters makes Substring throw, and the catch turns that into false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            // ## Test filstruktur ## //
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
            }
            catch (Exception)
            {
                try
                {
                    fs.Close();
                }
                catch (Exception)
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
        /// Writes Ekonomi.bin into mainDirectory and replaces any existing file, because
        /// FileMode.Create truncates it. Two length-prefixed strings are written:
        /// useAdvancedFileSettings as "True" or "False", then fileNameFileSettings. mainDirectory
        /// is joined to the name by plain concatenation, so it must already end with a directory
        /// separator.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fsSave = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fsSave);

            try
            {
                writer.Write(useAdvancedFileSettings.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            // Closing the stream flushes the buffered bytes to disk, so the file is complete only
            // after this call.
            fsSave.Close();
            return true;
        }

        /// <summary>
        /// Example: ("report.old.txt", ".bin", true) gives "report.bin", and with false it gives
        /// "report.old.txt.bin". An empty fileName returns "", and an empty extension returns
        /// fileName unchanged.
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

            // Removing every dot means "bin" and ".bin" both end up with exactly one dot before
            // the extension.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                // ## Remove other extensions ## //
                for (int i = 0; i < fileName.Length; i++)
                {
                    // The cut is made at the first dot anywhere in the string, so all text after
                    // that dot is dropped before the new extension is added.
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
        /// Runs a Luhn mod-10 check. Digits are read from the right and weighted 1, 2, 1, 2 and so
        /// on. A product above 9 has 9 subtracted, which equals the sum of its digits. Example
        /// "79927398713": the terms are 3,2,7,7,9,6,7,4,9,9,7, the sum is 70, so the result is
        /// true. Dashes and spaces are ignored. Any other non-digit makes Convert.ToInt16 throw,
        /// which gives false. An empty string sums to 0 and returns true. A null argument throws at
        /// Replace, which is outside the try.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            short i;
            short iSum = 0;
            short strVal = 0;
            i = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int iLength = strValue.Length;
            try
            {
                for (int j = iLength; j > 0; j--)
                {
                    strVal = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * i);
                    // Strings for check digit calculation
                    if (strVal > 9)
                    {
                        iSum = (short)(iSum + strVal - 9);
                    }
                    else
                    {
                        iSum = (short)(strVal + iSum);
                    }
                    // Alternate number 2
                    i = (short)(i + 1);
                    // Resetting the weight from 3 back to 1 keeps it alternating between 1 and 2.
                    if (i == 3)
                    {
                        i = 1;
                    }
                }
                // The sum is never negative, so ending in "0" is the same as being divisible by
                // 10.
                if (Convert.ToString(iSum).EndsWith("0"))
                {
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }
        /// <summary>
        /// Computes the digit to append so that CheckLuhn accepts the result. The rightmost given
        /// digit gets weight 2 because the appended digit will take weight 1. Example "7992739871":
        /// the terms are 2,7,7,9,6,7,4,9,9,7, the sum is 67, and the result is "3", which gives the
        /// valid "79927398713" shown above. Any character other than a digit, dash or space returns
        /// "E". An empty input returns "0".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short i;
            short iSum = 0;
            short strVal = 0;
            i = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int iLength = strValue.Length;
            for (int j = iLength; j > 0; j--)
            {
                try
                {
                    strVal = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * i);
                    // Strings for check digit calculation
                }
                catch (Exception)
                {
                    return "E";
                }
                if (strVal > 9)
                {
                    iSum = (short)(iSum + strVal - 9);
                }
                else
                {
                    iSum = (short)(strVal + iSum);
                }
                // Alternate number 2 & 1
                i = (short)(i + 1);
                if (i == 3)
                {
                    i = 1;
                }
            }

            string tempString = Convert.ToString(iSum);
            string siffra;
            siffra = tempString.Substring(tempString.Length - 1, 1);
            // The result is 10 minus the last digit of the sum: 67 gives 3. A sum ending in 0
            // gives 10, which becomes 0 below.
            i = (short)(10 - Convert.ToInt16(siffra));
            if (i == 10)
            {
                i = 0;
            }
            return Convert.ToString(i);
        }

        /// <summary>
        /// Sorts rows by an insertion sort into a new buffer. Each source row, in its original
        /// order, is placed at the first buffer slot whose value it sorts before, or at the first
        /// empty slot. Buffer slots hold "%&amp;" until they are filled. Only column indexColumn is
        /// compared, and the number of subitems is taken from the first row. The work grows with
        /// the square of the row count. The list is then refilled from the buffer.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            ListViewItem[] items;
            short itemsSubItemsCount;
            int itemsCount;

            // ## Get items count ## //
            itemsCount = listView.Items.Count;

            // ## There has to be at least one item to sort ## //
            if (itemsCount >= 1)
            {
                string str1, str2;
                int i, j;
                string markerString;
                bool dblConvert = true, dateConvert = true;
                int dblConvertCount = 0, dateConvertCount = 0;

                // ## Get items subitems count ## //
                itemsSubItemsCount = (short)listView.Items[0].SubItems.Count;

                // ## Sorting logic ## //
                listView.Sorting = SortOrder.None;

                // ## Begin wait ## //
                this.Cursor = Cursors.WaitCursor;

                // "%&" marks an empty buffer slot. Any real cell whose text is exactly "%&" is
                // treated as empty too.
                markerString = "%&";

                // ## Create new items ## //
                items = new ListViewItem[itemsCount];
                for (i = 0; i < itemsCount; i++)
                {
                    // ## Create new items ## //
                    items[i] = new ListViewItem();

                    // ## Add items to sort ## //
                    items[i].Text = markerString;
                    // A new ListViewItem already has one subitem for its Text. After this loop
                    // each buffer row therefore has one more subitem than the first source row,
                    // and CloneListViewItem relies on that.
                    for (j = itemsSubItemsCount; j > 0; j--)
                    {
                        items[i].SubItems.Add(markerString);
                    }
                }
                for (i = 0; i < itemsCount; i++)
                {
                    for (j = 0; j < itemsCount; j++)
                    {
                        // ## Get strings to compare ## //
                        if (ascending == true)
                        {
                            str1 = listView.Items[i].SubItems[indexColumn].Text;
                            str2 = items[j].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            str1 = items[j].SubItems[indexColumn].Text;
                            str2 = listView.Items[i].SubItems[indexColumn].Text;
                        }
                        // This holds the current slot's text. If it is still "%&", the slot is
                        // empty and the row goes there whatever the comparison returns.
                        markerString = items[j].SubItems[indexColumn].Text;

                        // ## Double ## //
                        if (dblConvert == true)
                        {
                            try
                            {
                                // str1 and str2 are normalised to the current decimal separator before
                                // the trial parse and the compare below.
                                if (strDecimal == ".") { str1 = str1.Replace(",", "."); str2 = str2.Replace(",", "."); }
                                if (strDecimal == ",") { str1 = str1.Replace(".", ","); str2 = str2.Replace(".", ","); }
                                // The trial parse runs once per source row (only at j == 0) and
                                // always on the source value, since str1 holds it when ascending
                                // and str2 holds it when descending. Numeric comparison stays on
                                // until the third failed parse, then stays off for the rest of the
                                // sort. The date test works the same way.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                dblConvertCount = dblConvertCount + 1;
                                dblConvert = (dblConvertCount > 2 ? false : dblConvert);
                            }
                        }
                        // ## Date ## //
                        if (dateConvert == true && j == 0)
                        {
                            try
                            {
                                DateTime val;
                                val = Convert.ToDateTime(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                dateConvertCount = dateConvertCount + 1;
                                dateConvert = (dateConvertCount > 2 ? false : dateConvert);
                            }
                        }

                        // ## Compare ## //
                        if (CompareStrings(str1, str2, dblConvert, dateConvert) < 0 && markerString != "%&")
                        {
                            // Ascending example with values 3, 1, 2: "3" goes into empty slot 0.
                            // "1" sorts before "3", so "3" moves to slot 1 and "1" goes to slot 0.
                            // "2" sorts before "3", giving 1, 2, 3. The last slot overwritten by
                            // the shift is always still empty, because fewer rows have been placed
                            // than there are slots.
                            for (int n = itemsCount - 1; n > j; n--)
                            {
                                CloneListViewItem(items[n], items[n - 1]);
                            }
                            CloneListViewItem(items[j], listView.Items[i]);
                            // Moving j past the end ends the inner loop once the row is placed.
                            j = itemsCount + 1;
                        }
                        else if (markerString == "%&")
                        {
                            CloneListViewItem(items[j], listView.Items[i]);
                            j = itemsCount + 1;
                        }
                    }
                }

                // ## Clear current listview ## //
                listView.Items.Clear();

                // ## Set sorted items ## //
                for (i = 0; i < itemsCount; i++)
                {
                    // The list now holds the new buffer items, not the original ListViewItem
                    // objects. Only the texts copied by CloneListViewItem are carried over.
                    listView.Items.Add(items[i]);
                }

                // ## End wait ## //
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies the texts from item2 into item1, so the destination is the first argument. Any
        /// exception, for example when item2 has fewer subitems, is swallowed and leaves a partial
        /// copy.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                // The loop stops one before item1's count. Because buffer rows are built one
                // subitem longer than the source rows, this copies every subitem of a source row
                // that has as many subitems as the first row.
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
        /// Returns -1, 0 or 1 for numbers and dates, or the String.Compare result otherwise.
        /// Numeric comparison takes priority. If a number parse fails, dates are tried next when
        /// tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // ## Sort double values ## //
            if (tryDouble == true)
            {
                try
                {
                    double dbl1, dbl2;

                    // ## Read doubles ## //
                    dbl1 = Convert.ToDouble(string1);
                    dbl2 = Convert.ToDouble(string2);

                    // ## Compare and return value ## //
                    if (dbl1 < dbl2)
                    {
                        return -1;
                    }
                    if (dbl1 > dbl2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }

            // ## Sort date values ## //
            if (tryDate == true)
            {
                // Convert.ToDateTime also parses by the current culture. Two parseable dates are
                // ordered by time, not by their text.
                try
                {
                    DateTime dt1, dt2;

                    // ## Read dates ## //
                    dt1 = Convert.ToDateTime(string1);
                    dt2 = Convert.ToDateTime(string2);

                    // ## Compare and return value ## //
                    if (dt1 < dt2)
                    {
                        return -1;
                    }
                    if (dt1 > dt2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }

            // ## Compare and return normal strings value ## //
            return (short)String.Compare(string1, string2);
        }
        /// <summary>
        /// Leaves out the date step, so values compare as numbers when both parse and otherwise as
        /// text. SortComboBox calls this overload.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary> Check a string to see if it fits one or more sub strings </summary> <param name="strCheck"> The string to check </param> <param name="strSubStrings"> Substrings to check against. Separated with ';' or '|'. Example: "mySubString1;mySubString2" or "mySubString1|mySubString2" </param> <returns> True if the string fits one or more of the sub strings, false otherwise </returns> <remarks> The check is performed as following: <p>No %: The strings must be equal</p> <p>% at the end: The string must begin with the sub string</p> <p>% at the beginning: The string must end with the sub string</p> <p>% at both ends: The sub string must exist in the string</p> <p>A single %: Every string fits</p> </remarks>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // ## One of the parameters is empty, so return false ## //
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
            {
                // Trim is called before the null test, so a null argument throws instead of
                // returning false.
                return false;
            }

            strCheck = strCheck.Trim();
            string[] checkStrings;
            int i;
            short x;
            int j;

            // ## Get item count ## //
            short itemCount = 1;
            // Counts the separators to size the pattern array. The loop stops before the last
            // character, so a trailing separator adds no slot: "a;b;" gives 2.
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    itemCount = (short)(itemCount + 1);
                }
            }

            checkStrings = new string[itemCount];
            for (i = 0; i < checkStrings.Length; i++)
            {
                checkStrings[i] = "";
            }
            x = 0;
            j = 0;

            // Appending ";;" ensures the last pattern is followed by a separator, so the loop
            // below closes it. Example "abc%|%xyz" yields "abc%" and "%xyz", and the loop stops
            // once both slots are filled.
            strSubStrings += ";;";

            // ## Set filters strings ## //
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    checkStrings[x] = strSubStrings.Substring(j, i - j).Trim();
                    j = (short)(i + 1);
                    x = (short)(x + 1);
                    if (x == checkStrings.Length)
                    {
                        break;
                    }
                }
            }

            for (i = 0; i < checkStrings.Length; i++)
            {
                if (checkStrings[i] == "%")
                {
                    return true;
                }
                else
                {
                    // ## Check the check string for matches ## //
                    if (checkStrings[i].Replace("%", "").Length > 0 && checkStrings[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        // ## Equality ## //
                        if (checkStrings[i].Contains("%") == false && checkStrings[i] == strCheck)
                        {
                            return true;
                        }
                        // ## Inner match ## //
                        else if (checkStrings[i].Substring(checkStrings[i].Length - 1, 1) == "%" && checkStrings[i].Substring(0, 1) == "%")
                        {
                            // Both "%" signs are removed from the pattern. Example: "%bc%" becomes
                            // "bc", which is found inside "abcd".
                            checkStrings[i] = checkStrings[i].Substring(1, checkStrings[i].Length - 2);
                            if (strCheck.Contains(checkStrings[i]) || strCheck == checkStrings[i])
                            {
                                return true;
                            }
                        }
                        // ## Pre match ## //
                        else if (checkStrings[i].Substring(checkStrings[i].Length - 1, 1) == "%")
                        {
                            // Example: "ab%" becomes "ab", which matches "abcd" because the first
                            // two characters are equal.
                            checkStrings[i] = checkStrings[i].Substring(0, checkStrings[i].Length - 1);
                            if (checkStrings[i].Length <= strCheck.Length && (strCheck.Substring(0, checkStrings[i].Length) == checkStrings[i]))
                            {
                                return true;
                            }
                        }
                        // ## Post match ## //
                        else if (checkStrings[i].Substring(0, 1) == "%")
                        {
                            // Example: "%cd" becomes "cd", which matches "abcd" because the last
                            // two characters are equal.
                            checkStrings[i] = checkStrings[i].Substring(1, checkStrings[i].Length - 1);
                            if (checkStrings[i].Length <= strCheck.Length && (strCheck.Substring(strCheck.Length - checkStrings[i].Length, checkStrings[i].Length) == checkStrings[i]))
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
        /// Builds an OCR reference. Parts with order 1 come first, then 2, then 3, and within each
        /// order the sequence is customer, bill, organisation. A part whose order is not 1 to 3 is
        /// left out. The string is padded up to minimumOcrNumber and cut to maximumOcrNumber. Its
        /// last two characters are then replaced by a length digit, and a check digit is appended,
        /// so the final length equals the padded or cut length. When ocrUse is off the result is
        /// "0".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }

            string str = "";
            int len = 0;
            string luhn;	// Luhn group
            short requestCharCount = 0;
            // Build and format the OCR
            if (ocrCustomerNumberOrder == 1)
            {
                str += customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                str += billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                str += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                str += customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                str += billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                str += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                str += customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                str += billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                str += organisationNumber;
            }

            // Padding uses the start of fillOcrNumber first, and never more characters than it
            // holds.
            if (str.Length < minimumOcrNumber)
            {
                // ## Add with fill character(s) ## //
                requestCharCount = (short)(minimumOcrNumber - str.Length);
                if (requestCharCount > fillOcrNumber.Length)
                {
                    requestCharCount = (short)fillOcrNumber.Length;
                }
                str += fillOcrNumber.Substring(0, requestCharCount);
            }
            if (str.Length < minimumOcrNumber)
            {
                // ## Add the last needed character(s) ## //
                string filler = "0000000000000000000000000000000000000000";
                // Zeros fill whatever gap remains. The filler holds 40 characters, so the
                // remaining gap must be at most 40.
                str += filler.Substring(0, minimumOcrNumber - str.Length);
            }
            if (str.Length > maximumOcrNumber)
            {
                str = str.Substring(0, maximumOcrNumber);
            }

            len = str.Length;
            string strLen;
            strLen = Convert.ToString(len);
            // For a two-digit length only its second digit is kept: 12 becomes "2".
            if (strLen.Length > 1)
            {
                strLen = strLen.Substring(1, 1);
            }
            // The string must have at least two characters here. Example: "123" + "4567" with no
            // padding gives length 7, so "12345" + "7" + GetLuhn("123457") = "1234574".
            str = str.Substring(0, str.Length - 2);
            str += strLen;
            luhn = GetLuhn(str);

            return str + luhn;
        }

        /// <summary>
        /// Removes apostrophes and asterisks in every case. When fileName is true it also removes
        /// the separators ':', '\' and '/' and the characters ? " &lt; &gt; |, so the result can
        /// serve as a single name component.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == true)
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
        /// Returns true at once if the directory exists. Otherwise, with createPath set, the user
        /// is asked whether to create it, and a failed creation is reported in a message box. With
        /// createPath off, an invalid-path message is shown. Messages follow selectedLanguage, and
        /// any code not listed uses the text in the final else branch.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            // ## Test the path ## //
            if (Directory.Exists(path) == true)
            {
                return true;
            }

            // ## Create path if wanted by the parameter ## //
            if (createPath == true)
            {
                string message;
                if (selectedLanguage == "en")
                {
                    message = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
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

                // The box offers only Yes and No, so any answer other than No goes on to create
                // the directory.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                // ## Create the new path ## //
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    string error;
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

            // ## The path is invalid ## //
            string messageString;
            if (selectedLanguage == "en")
            {
                messageString = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                messageString = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                messageString = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                messageString = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                messageString = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(messageString, GetMessageTitle(messageString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Does the same as ValidPath with creation turned on, but without dialogs: failure just
        /// returns false.
        /// </summary>
        private bool CreatePath(string path)
        {
            // ## Test the path ## //
            if (Directory.Exists(path) == true)
            {
                return true;
            }

            // ## Create the new path ## //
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
        /// Uses the same insertion sort into "%&amp;" slots as SortListView, on the ToString text
        /// of each entry. CompareStrings is called without the date flag, so entries are ranked as
        /// numbers while numeric parsing stays enabled, and otherwise as text. After sorting, the
        /// ComboBox holds these strings instead of the original item objects.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            short itemsCount;

            // ## Get items count ## //
            itemsCount = (short)comboBox.Items.Count;

            // ## There has to be at least one item to sort ## //
            if (itemsCount >= 1)
            {
                string str1, str2;
                string[] items;
                int i, j, itemsSubItemsCount;
                string markerString;
                bool dblConvert = true, dateConvert = true;
                int dblConvertCount = 0, dateConvertCount = 0;
                markerString = "%&";

                // ## Create new items ## //
                items = new string[itemsCount];
                for (i = 0; i < itemsCount; i++)
                {
                    // ## Create new items ## //
                    items[i] = markerString;
                }
                for (i = 0; i < comboBox.Items.Count; i++)
                {
                    for (j = 0; j < itemsCount; j++)
                    {
                        // ## Get strings to compare ## //
                        if (ascending == true)
                        {
                            str1 = comboBox.Items[i].ToString();
                            str2 = items[j];
                        }
                        else
                        {
                            str1 = items[j];
                            str2 = comboBox.Items[i].ToString();
                        }
                        markerString = items[j];

                        // ## Double ## //
                        if (dblConvert == true)
                        {
                            try
                            {
                                // Separators are rewritten before both the trial parse and the
                                // comparison, so "1,5" and "1.5" are treated the same way.
                                if (strDecimal == ".") { str1 = str1.Replace(",", "."); str2 = str2.Replace(",", "."); }
                                if (strDecimal == ",") { str1 = str1.Replace(".", ","); str2 = str2.Replace(".", ","); }
                                if (j == 0)
                                    Convert.ToDouble(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                dblConvertCount = dblConvertCount + 1;
                                dblConvert = (dblConvertCount > 2 ? false : dblConvert);
                            }
                        }
                        // ## Date ## //
                        if (dateConvert == true)
                        {
                            try
                            {
                                DateTime val;
                                val = Convert.ToDateTime(str1);
                            }
                            catch (Exception)
                            {
                                dateConvertCount = dateConvertCount + 1;
                                dateConvert = (dateConvertCount > 2 ? false : dateConvert);
                            }
                        }

                        // ## Compare ## //
                        if (CompareStrings(str1, str2, dblConvert) < 0 && markerString != "%&")
                        {
                            // The later slots move one place right before the entry is written at
                            // j. The last slot is still empty at that point, so nothing placed is
                            // lost.
                            for (int n = itemsCount - 1; n > j; n--)
                            {
                                items[n] = items[n - 1];
                            }
                            items[j] = comboBox.Items[i].ToString();
                            // j is set beyond itemsCount, which ends the search once the entry is
                            // placed.
                            itemsSubItemsCount = itemsCount + 1;
                            j = itemsSubItemsCount + 1;
                        }
                        else if (markerString == "%&")
                        {
                            items[j] = comboBox.Items[i].ToString();
                            itemsSubItemsCount = itemsCount + 1;
                            j = itemsSubItemsCount + 1;
                        }
                    }
                }

                // ## Clear current combobox ## //
                comboBox.Items.Clear();

                // ## Set sorted items ## //
                for (i = 0; i < itemsCount; i++)
                {
                    // ## Add items to sort collection ## //
                    comboBox.Items.Add(items[i]);
                }
            }
        }
        /// <summary>
        /// Counts the single-character divider in the trimmed phrase and adds one. Example "a;b;;c"
        /// with ";" gives 4, because the empty entry counts. An empty phrase gives 1. Each
        /// character is compared as a one-character string, so a longer divider never matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int wordCount = 0;
            for (int j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == divider)
                {
                    wordCount = wordCount + 1;
                }
            }
            return wordCount + 1;
        }
        /// <summary>
        /// Counts spaces in the trimmed phrase and adds one, and an empty phrase gives 0. Each
        /// space counts, so "a  b" with two spaces gives 3. GetWords(string) relies on that upper
        /// bound and then shrinks its array.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int i = phrase.Length;
            int wordCount = 0;
            for (int j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == " ")
                {
                    wordCount = wordCount + 1;
                }
            }
            return wordCount + 1;
        }

        /// <summary>
        /// Splits on a one-character divider, trimming each word.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            string[] retValue;
            int position;
            int wordLength, i, start;
            int j;
            short itemCount;
            string[] result;

            itemCount = (short)CountWords(phrase, divider);
            if (itemCount == 0)
            {
                result = new string[1];
                result[0] = "";
                return result;
            }
            retValue = new string[itemCount];
            j = 0;
            for (i = 0; i < retValue.Length; i++)
            {
                retValue[i] = "";
            }

            wordLength = -1;
            start = 0;
            position = 0;
            j = 1;

            // wordLength counts the characters since start, and each divider closes the word
            // before it. Example "a; b;c" gives "a", then " b" trimmed to "b", and the loop leaves
            // start on "c" for the final step.
            for (j = 0; j < phrase.Length; j++)
            {
                wordLength = wordLength + 1;
                if (phrase.Substring(j, 1).Contains(divider))
                {
                    if (wordLength >= 0)
                    {
                        retValue[position] = phrase.Substring(start, wordLength);
                        retValue[position] = retValue[position].Trim();
                        position = position + 1;
                    }
                    if (position == CountWords(phrase, divider))
                    {
                        return retValue;
                    }
                    start = j + 1;
                    wordLength = -1;
                }
            }

            // The text after the last divider becomes the final word. Like the earlier words it
            // is trimmed.
            if (phrase.Length > 0)
            {
                retValue[position] = phrase.Substring(start, wordLength + 1).Trim();
            }
            return retValue;
        }

        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int wordLength, j;
            // The array is sized by counting every space, so it may be larger than the number of
            // words. Resize below removes the unused slots.
            string[] wordArr = new string[CountWords(phrase)];
            wordLength = 0;
            int start = 0, position = 0;
            j = 1;
            // The scan starts at index 1 because the first character already belongs to the first
            // word. A one-character phrase skips the loop and is stored whole as the only word.
            for (j = 1; j < phrase.Length; j++)
            {
                wordLength = wordLength + 1;
                if (phrase.Substring(j, 1).Contains(" "))
                {
                    // The scan starts at 1 and resets to -1 after a space, so wordLength is at
                    // least 0 here. Consecutive spaces store no word.
                    if (wordLength != 0)
                    {
                        wordArr[position] = phrase.Substring(start, wordLength);
                        position = position + 1;
                    }
                    if (position == CountWords(phrase))
                    {
                        return wordArr;
                    }
                    start = j + 1;
                    wordLength = -1;
                }
            }
            wordArr[position] = phrase.Substring(start, wordLength + 1);
            // Example "ab  cd": the array starts with 3 slots, "ab" and "cd" are stored, and
            // Resize cuts it to 2.
            Array.Resize(ref wordArr, position + 1);
            return wordArr;
        }


        /// <summary>
        /// Compares the value with the numeric value of each of the three UserAccess members. An
        /// unmatched value shows an error box and returns UserAccess.None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == (short)UserAccess.None)
            {
                return UserAccess.None;
            }
            else if (i == (short)UserAccess.Limited)
            {
                return UserAccess.Limited;
            }
            else if (i == (short)UserAccess.Full)
            {
                return UserAccess.Full;
            }
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }

        /// <summary>
        /// Gives the number of ';'-separated entries: the count of ';' in the trimmed phrase plus
        /// one. GetServerStringArray sizes its array with it.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int wordCount = 0;
            for (int j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == ";")
                {
                    wordCount = wordCount + 1;
                }
            }
            return wordCount + 1;
        }
        /// <summary>
        /// Splits a ';'-separated list into trimmed entries. An empty or blank input gives an
        /// empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            int wordLength, j;
            string[] wordArr = new string[CountServerStrings(phrase)];
            wordLength = 0;
            int start = 0, position = 0;
            j = 1;
            // wordLength is never negative when a ';' is found, so every separator stores an
            // entry. Adjacent separators keep an empty entry: "a;;b" gives "a", "", "b". A
            // trailing ';' gives a trailing "".
            for (j = 1; j < phrase.Length; j++)
            {
                wordLength = wordLength + 1;
                if (phrase.Substring(j, 1).Contains(";"))
                {
                    if (wordLength >= 0)
                    {
                        wordArr[position] = phrase.Substring(start, wordLength);
                        wordArr[position] = wordArr[position].Trim();
                        position = position + 1;
                    }
                    if (position == CountServerStrings(phrase))
                    {
                        return wordArr;
                    }
                    start = j + 1;
                    wordLength = -1;
                }
            }
            // The text after the last separator becomes the last entry. wordLength + 1 is its
            // length, because a separator resets wordLength to -1 and each later character adds
            // one.
            wordArr[position] = phrase.Substring(start, wordLength + 1).Trim();
            return wordArr;
        }
    }
}
