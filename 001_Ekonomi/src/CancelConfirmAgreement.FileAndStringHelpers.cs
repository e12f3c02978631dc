/*
 * Helpers for the CancelConfirmAgreement form that check file headers, write a small settings
 * file, tidy file names and directories, compute check digits, sort lists, match wildcard patterns
 * and split strings. CheckLuhn and GetLuhn share one weighted digit sum. CreateOCR builds its
 * string from the form's ocr* order, length and fill fields, then GetLuhn appends a check digit
 * that CheckLuhn accepts. SortListView and SortComboBox both insert entries one at a time into a
 * placeholder-filled array, ordering them through CompareStrings and reading the form's
 * strDecimal. GetWords and GetServerStringArray size their result arrays from CountWords and
 * CountServerStrings, so each splitter must agree with its counter.
 */
namespace Ekonomi
{
    using System;
    using System.Windows.Forms;

    public partial class CancelConfirmAgreement : Form
    {
        /// <summary>
        /// Returns true only when the file opens for reading and the first length-prefixed string
        /// that BinaryReader reads from it is exactly "Users". A missing or locked file, a file too
        /// short to hold that string, or any other exception gives false. In the catch, fileStream
        /// is still null if the constructor threw, so Close sits in its own try to keep that second
        /// failure from escaping.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            System.IO.FileStream fileStream = null;
            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                if (new System.IO.BinaryReader(fileStream).ReadString() != "Users")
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
        /// Works like LoadUsersTest but accepts any first string that begins with "Settings", so
        /// "Settings" followed by more characters also passes. A first string shorter than eight
        /// characters makes Substring throw, which the catch turns into false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            System.IO.FileStream fileStream = null;
            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                if (new System.IO.BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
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
        /// Returns true without reading any file.
        /// </summary>
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes Ekonomi.bin as two BinaryWriter strings: the flag as "True" or "False", then
        /// fileNameFileSettings. The file name is joined to mainDirectory with no separator, so
        /// mainDirectory must already end with one. FileMode.Create replaces any existing file.
        /// Exceptions while opening the stream are not caught and reach the caller; only failures
        /// while writing return false.
        /// </summary>
        private bool SaveFileSettings()
        {
            string s = mainDirectory + "Ekonomi.bin";
            System.IO.FileStream output = new System.IO.FileStream(s, System.IO.FileMode.Create);
            System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(output);
            try
            {
                bool flag = useAdvancedFileSettings;
                binaryWriter.Write(flag.ToString());
                // A null fileNameFileSettings makes Write throw, and the catch returns false.
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            output.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for a null or empty name and the name unchanged for a null or empty
        /// extension. Dots are stripped from the extension, so ".pdf" and "pdf" act the same. With
        /// removeOtherExtensions the name is cut at its first dot anywhere in the string before the
        /// extension is added. For example, "report.old.txt" with "pdf" gives "report.pdf", or
        /// "report.old.txt.pdf" without removal.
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
            extension = extension.Replace(".", "");
            if (removeOtherExtensions)
            {
                int index;
                int num2 = fileName.Length - 1;
                for (index = 0; index <= num2; index++)
                {
                    if (fileName.Substring(index, 1) == ".")
                    {
                        fileName = fileName.Substring(0, index);
                        break;
                    }
                }
            }
            return (fileName + "." + extension);
        }

        /// <summary>
        /// Checks a number by the mod-10 rule. Dashes and spaces are dropped, and digits are
        /// weighted 1, 2, 1, 2 from the rightmost one. A product above 9 has 9 subtracted, which
        /// equals adding its two digits, and the total must end in 0. For "059": 9*1 = 9, 5*2 = 10
        /// becomes 1, 0*1 = 0, total 10, so true. Any non-digit character returns false. An empty
        /// string gives a total of 0 and returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            bool flag = false;
            short num2 = 1;
            short starter_Sum = 0;
            short num4 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (int i = strValue.Length; i > 0; i += -1)
            {
                try
                {
                    // Each character is parsed alone, so a product is at most 18 and the reduction
                    // below brings it back to a single digit.
                    num4 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num2);
                }
                catch (Exception)
                {
                    return false;
                }
                if (num4 > 9)
                {
                    starter_Sum = (short)(((starter_Sum + num4) - 9));
                }
                else
                {
                    starter_Sum = (short)(num4 + starter_Sum);
                }
                num2 = (short)(num2 + 1);
                if (num2 == 3)
                {
                    num2 = 1;
                }
            }
            // The total is never negative, so ending in "0" means it is divisible by 10.
            flag = Convert.ToString(starter_Sum).EndsWith("0");
            return flag;
        }

        /// <summary>
        /// Computes the digit to append so that CheckLuhn accepts the result. Weights start at 2 on
        /// the rightmost digit because the new check digit will take weight 1 to its right. For
        /// "05": 5*2 = 10 becomes 1, 0*1 = 0, total 1, so the digit is 9, and "059" passes
        /// CheckLuhn. A non-digit character returns "E" instead of a digit, and an empty string
        /// returns "0".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            string str;
            short num2 = 2;
            short starter_Sum = 0;
            short num4 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (int i = strValue.Length; i > 0; i += -1)
            {
                try
                {
                    num4 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num2);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (num4 > 9)
                {
                    starter_Sum = (short)(((starter_Sum + num4) - 9));
                }
                else
                {
                    starter_Sum = (short)(num4 + starter_Sum);
                }
                num2 = (short)(num2 + 1);
                if (num2 == 3)
                {
                    num2 = 1;
                }
            }
            string str2 = Convert.ToString(starter_Sum);
            str = str2.Substring(str2.Length - 1, 1);
            // The last character of the total's decimal text is the total modulo 10. Ten minus it,
            // with 10 turned into 0, brings the full sum up to a multiple of 10.
            starter_Sum = (short)((10 - Convert.ToInt16(str)));
            if (starter_Sum == 10)
            {
                starter_Sum = 0;
            }
            return Convert.ToString(starter_Sum);
        }

        /// <summary>
        /// Sorts listView's rows by the text in column indexColumn, where column 0 is the item
        /// text. Each row, taken in its current order, goes into the first blank slot of itemArray
        /// or ahead of the first filled slot that ranks after it, with later slots shifted down.
        /// Rows that compare equal keep their input order, since only a result below zero inserts
        /// ahead of an existing row. indexColumn must be below every row's sub-item count.
        /// Comparisons grow with the square of the row count, and an empty list is left alone.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            if (listView.Items.Count >= 1)
            {
                short num = (short)listView.Items[0].SubItems.Count;
                bool flag = true;
                bool flag2 = true;
                // Turning off the control's own sorting keeps it from reordering the rows when
                // they are added back at the end.
                listView.Sorting = SortOrder.None;
                Cursor = Cursors.WaitCursor;
                // The placeholder marks a slot that no row has filled yet. A slot counts as empty
                // only when its column text is exactly this string.
                string text1 = "%&";
                int count = listView.Items.Count;
                ListViewItem[] itemArray = new ListViewItem[count];
                for (int i = 0; i < count; i++)
                {
                    itemArray[i] = new ListViewItem();
                    itemArray[i].Text = text1;
                    if (num > 0)
                    {
                        uint num5 = (uint)num;
                        while (num5 > 0)
                        {
                            itemArray[i].SubItems.Add(text1);
                            num5 -= 1;
                        }
                    }
                }
                int num3 = 0;
                int num4 = 0;
                for (int j = 0; j < count; j++)
                {
                    for (int k = 0; k < count; k++)
                    {
                        string x;
                        string y;
                        // Descending order swaps which side the new row's value sits on, so the
                        // same below-zero test places it ahead of smaller values instead of larger
                        // ones.
                        if (ascending)
                        {
                            x = listView.Items[j].SubItems[indexColumn].Text;
                            y = itemArray[k].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            y = listView.Items[j].SubItems[indexColumn].Text;
                            x = itemArray[k].SubItems[(int)indexColumn].Text;
                        }
                        // The slot text is read before the separator normalisation below, so the
                        // placeholder test sees the raw text.
                        string text6 = itemArray[k].SubItems[indexColumn].Text;
                        // The numeric mode is switched off for good after three failed parses,
                        // each row's own value parsed once, at its first comparison. A few
                        // non-numeric cells therefore still leave the column compared as numbers.
                        if (flag)
                        {
                            try
                            {
                                // Normalises both values to the local decimal separator before
                                // parsing, so "1.5" and "1,5" both parse, and the comparison
                                // below uses the normalised strings.
                                if (strDecimal == ".")
                                {
                                    x = x.Replace(",", ".");
                                    y = y.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    x = x.Replace(".", ",");
                                    y = y.Replace(".", ",");
                                }
                                if (k == 0)
                                    double.Parse(ascending ? x : y);
                            }
                            catch (Exception)
                            {
                                num3++;
                                if (num3 > 2)
                                {
                                    flag = false;
                                }
                            }
                        }
                        // Date mode follows the same rule as numeric mode: each row's own value is
                        // tried once, and the third failure turns date comparison off for the rest
                        // of the sort. While numeric mode is on, the value tried here is the
                        // separator-normalised one.
                        if (flag2 && k == 0)
                        {
                            try
                            {
                                DateTime.Parse(ascending ? x : y);
                            }
                            catch (Exception)
                            {
                                num4++;
                                if (num4 > 2)
                                {
                                    flag2 = false;
                                }
                            }
                        }
                        // At row j only j slots are filled, so the last slot is still blank and
                        // nothing is lost when slots k onward shift down by one. The new row is
                        // then copied into slot k, and setting k past count ends the scan for this
                        // row.
                        if ((CompareStrings(x, y, flag, flag2) < 0) && (text6 != text1))
                        {
                            for (int m = count - 1; m > k; m += -1)
                            {
                                CloneListViewItem(itemArray[m], itemArray[m - 1]);
                            }
                            CloneListViewItem(itemArray[k], listView.Items[j]);
                            k = count + 1;
                        }
                        else if (text6 == text1)
                        {
                            // Reaching the first blank slot means the new row ranks after every
                            // row placed so far, so it goes at the end of the filled part.
                            CloneListViewItem(itemArray[k], listView.Items[j]);
                            k = count + 1;
                        }
                    }
                }
                // The control now holds the new ListViewItem objects, which carry only the texts
                // copied by CloneListViewItem.
                listView.Items.Clear();
                for (int n = 0; n < count; n++)
                {
                    listView.Items.Add(itemArray[n]);
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies item2's Text into item1, plus the text of each sub-item of item1 except its last,
        /// taken from the sub-item at the same index in item2. Any exception, for example when
        /// item2 has fewer sub-items, is swallowed and leaves item1 partly copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                int num3 = (short)(item1.SubItems.Count - 2);
                for (int i = 0; i <= num3; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception)
            {
            }
        }

        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble)
            {
                try
                {
                    double num2 = Convert.ToDouble(string1);
                    double num3 = Convert.ToDouble(string2);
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
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }
            if (tryDate)
            {
                try
                {
                    // Convert.ToDateTime also uses the current culture, so the accepted date
                    // formats follow the machine's regional settings.
                    DateTime time = Convert.ToDateTime(string1);
                    DateTime time2 = Convert.ToDateTime(string2);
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
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Gives the same ordering with the date step left out. SortComboBox uses this overload.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
        /// split on ";" or "|" with each entry trimmed. "%" alone matches anything. "%text%"
        /// matches when text occurs anywhere, "text%" on a prefix, "%text" on a suffix, and a
        /// pattern with no "%" only on an exact match. Comparisons are ordinal and case-sensitive.
        /// A blank strCheck or a blank list returns false. A pattern with "%" only in its middle,
        /// or made only of "%" signs beyond the lone one, never matches.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if ((strSubStrings.Trim() != "") && (strCheck.Trim() != ""))
            {
                strCheck = strCheck.Trim();
                // Separators are counted in every character but the last, so a trailing separator
                // adds no slot: "a;b;" gives two patterns.
                int num = 1;
                int index = 0;
                int num3 = strSubStrings.Length - 2;
                for (index = 0; index <= num3; index++)
                {
                    if ((strSubStrings.Substring(index, 1) == ";") || (strSubStrings.Substring(index, 1) == "|"))
                    {
                        num++;
                    }
                }
                string[] strArray = new string[num];
                int num4 = strArray.Length - 1;
                for (index = 0; index <= num4; index++)
                {
                    strArray[index] = "";
                }
                short num5 = 0;
                short num6 = 0;
                // The appended separators close the last pattern so the split loop stores it. The
                // break stops once every counted slot is filled, so extra separators never run
                // past the array.
                strSubStrings = strSubStrings + ";;";
                num3 = strSubStrings.Length - 2;
                for (index = 0; index <= num3; index++)
                {
                    if ((strSubStrings.Substring(index, 1) == ";") || (strSubStrings.Substring(index, 1) == "|"))
                    {
                        strArray[num5] = strSubStrings.Substring((int)num6, index - num6).Trim();
                        num6 = (short)(index + 1);
                        num5 = (short)(num5 + 1);
                        if (num5 == strArray.Length)
                        {
                            break;
                        }
                    }
                }
                int num7 = strArray.Length - 1;
                for (index = 0; index <= num7; index++)
                {
                    // A lone "%" is accepted here, before the length test below, which would
                    // otherwise skip it because it has no characters left once "%" is removed.
                    if (strArray[index] == "%")
                    {
                        return true;
                    }
                    // A pattern is skipped when, without its "%" signs, it is empty or longer than
                    // strCheck, since no match is possible then. This test also keeps the
                    // Substring calls below within range.
                    if ((strArray[index].Replace("%", "").Length > 0) && (strArray[index].Replace("%", "").Length <= strCheck.Length))
                    {
                        if (!strArray[index].Contains("%") && (strArray[index] == strCheck))
                        {
                            return true;
                        }
                        // Patterns with "%" at both ends are tested first, since otherwise they
                        // would take the prefix branch.
                        if ((strArray[index].Substring(strArray[index].Length - 1, 1) == "%") && (strArray[index].Substring(0, 1) == "%"))
                        {
                            strArray[index] = strArray[index].Substring(1, strArray[index].Length - 2);
                            if (strCheck.Contains(strArray[index]) || (strCheck == strArray[index]))
                            {
                                return true;
                            }
                        }
                        else if (strArray[index].Substring(strArray[index].Length - 1, 1) == "%")
                        {
                            strArray[index] = strArray[index].Substring(0, strArray[index].Length - 1);
                            if (strArray[index].Length <= strCheck.Length)
                            {
                                string text2 = strArray[index];
                                if (strCheck.Substring(0, text2.Length) == text2)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strArray[index].Substring(0, 1) == "%")
                        {
                            // For "Invoice 17" against "Bill%;%17", "Bill%" fails in the prefix
                            // branch and "%17" matches here on the suffix "17".
                            strArray[index] = strArray[index].Substring(1, strArray[index].Length - 1);
                            if (strArray[index].Length <= strCheck.Length)
                            {
                                string text3 = strArray[index];
                                if (strCheck.Substring(strCheck.Length - strArray[index].Length, text3.Length) == text3)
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
        /// Builds the OCR string from up to three numbers placed by their ocr*Order values. Each
        /// field goes in slot 1, 2 or 3, fields sharing a slot follow in customer, bill,
        /// organisation order, and a field with any other order value is left out. The result is
        /// padded to minimumOcrNumber, cut to maximumOcrNumber, and then ends in a length digit and
        /// a GetLuhn check digit. When ocrUse is off, it returns "0" without building anything.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                return "0";
            }
            // Two places are held at the front for the length digit and the check digit, so the
            // padding and the cut below count them.
            string str = "00";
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
            // Padding first takes characters from the start of fillOcrNumber, at most its whole
            // length. Any shortfall is made up with zeros in the next step.
            if (str.Length < this.minimumOcrNumber)
            {
                short num = (short)(this.minimumOcrNumber - str.Length);
                if (num > this.fillOcrNumber.Length)
                {
                    num = (short)this.fillOcrNumber.Length;
                }
                str = str + this.fillOcrNumber.Substring(0, num);
            }
            if (str.Length < this.minimumOcrNumber)
            {
                // This step can add at most 40 zeros, the length of the literal; a larger gap
                // makes Substring throw.
                str = str + "0000000000000000000000000000000000000000".Substring(0, this.minimumOcrNumber - str.Length);
            }
            short maximumOcrNumber = this.maximumOcrNumber;
            // The cut drops characters from the end, so the slot 3 field, or any padding, loses
            // digits first.
            if (str.Length > maximumOcrNumber)
            {
                str = str.Substring(0, maximumOcrNumber);
            }
            // The length digit is the last digit of the total length. For example, 12 characters
            // give "2" and 7 give "7". The two places held at the front are then dropped so that the
            // length digit plus the check digit keep the total length unchanged and none of the
            // reference's own digits is lost.
            string str2 = Convert.ToString(str.Length);
            if (str2.Length > 1)
            {
                str2 = str2.Substring(1, 1);
            }
            str = str.Substring(2);
            str = str + str2;
            // Take customer "123" in slot 1, bill "4567" in slot 2, no organisation number,
            // minimumOcrNumber 10, fill "9" and a maximum of at least 10. "0012345679" has 10
            // characters, so the length digit is 0. "123456790" follows, and GetLuhn adds 5,
            // giving "1234567905".
            return (str + this.GetLuhn(str));
        }

        /// <summary>
        /// Removes characters rather than replacing them: apostrophes and asterisks always, and in
        /// file-name mode also : \ / ? " &lt; &gt; |. Separators and drive colons therefore survive
        /// when fileName is false. For example, "a/b:c*.txt" becomes "abc.txt" as a file name and
        /// "a/b:c.txt" as a path. Two different inputs can end up with the same result.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName)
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
        /// Returns true when the directory already exists. Otherwise, with createPath, it asks the
        /// user whether to create it, in the language picked by selectedLanguage, where any value
        /// other than "en", "no", "de" or "fi" takes the last branch. No returns false with no
        /// further message. Yes returns true when creation succeeds, or shows a failure message and
        /// returns false when it throws. Without createPath, it only reports the path as invalid
        /// and returns false. GetMessageTitle receives each message to supply the box caption.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (!System.IO.Directory.Exists(path))
            {
                string text3;
                if (createPath)
                {
                    if (this.selectedLanguage == "en")
                    {
                        text3 = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text3 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text3 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text3 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                    }
                    else
                    {
                        text3 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                    }
                    if (MessageBox.Show(this, text3, this.GetMessageTitle(text3), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                    try
                    {
                        // CreateDirectory also creates any missing parent directories along the
                        // path.
                        System.IO.Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception)
                    {
                        string text2;
                        if (this.selectedLanguage == "en")
                        {
                            text2 = "Could not create directory.";
                        }
                        else if (this.selectedLanguage == "no")
                        {
                            text2 = "Kunne ikke opprette mappen.";
                        }
                        else if (this.selectedLanguage == "de")
                        {
                            text2 = "Kunne ikke oprette mappe.";
                        }
                        else if (this.selectedLanguage == "fi")
                        {
                            text2 = "Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            text2 = "Kunde inte skapa katalogen.";
                        }
                        MessageBox.Show(text2, this.GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                if (this.selectedLanguage == "en")
                {
                    text3 = "The path is invalid.";
                }
                else if (this.selectedLanguage == "no")
                {
                    text3 = "Filbanen er ugyldig.";
                }
                else if (this.selectedLanguage == "de")
                {
                    text3 = "Filstien er ugyldig.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    text3 = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    text3 = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(text3, this.GetMessageTitle(text3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A silent counterpart of ValidPath with creation. It returns true when the directory
        /// exists or Directory.CreateDirectory succeeds, and false when creation throws, showing no
        /// message either way.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (!System.IO.Directory.Exists(path))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sorts comboBox.Items by their ToString text with the same insertion scheme as
        /// SortListView, so equal items keep their order. Items compare as numbers while numeric
        /// mode lasts, with the same separator normalisation and three-failure rule, and as text
        /// otherwise. The items come back as strings, so any other objects in the list are replaced
        /// by their text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            if (comboBox.Items.Count >= 1)
            {
                short num = (short)comboBox.Items.Count;
                bool flag = true;
                bool flag2 = true;
                string text1 = "%&";
                string[] strArray = new string[num];
                int num2 = 0;
                // num3 keeps the item count for the final refill, since num2 is reused below to
                // end the inner loop.
                int num3 = num;
                num2 = 0;
                while (num2 < num3)
                {
                    strArray[num2] = text1;
                    num2++;
                }
                int num4 = 0;
                int num5 = 0;
                for (int i = 0; i < num; i++)
                {
                    for (int j = 0; j < num; j++)
                    {
                        string str3;
                        string str4;
                        if (ascending)
                        {
                            str3 = comboBox.Items[i].ToString();
                            str4 = strArray[j];
                        }
                        else
                        {
                            str4 = comboBox.Items[i].ToString();
                            str3 = strArray[j];
                        }
                        string str2 = strArray[j];
                        if (flag)
                        {
                            try
                            {
                                if (this.strDecimal == ".")
                                {
                                    str3 = str3.Replace(",", ".");
                                    str4 = str4.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    str3 = str3.Replace(".", ",");
                                    str4 = str4.Replace(".", ",");
                                }
                                if (j == 0)
                                    double.Parse(ascending ? str3 : str4);
                            }
                            catch (Exception)
                            {
                                num4++;
                                if (num4 > 2)
                                {
                                    flag = false;
                                }
                            }
                        }
                        if (flag2)
                        {
                            try
                            {
                                DateTime.Parse(str3);
                            }
                            catch (Exception)
                            {
                                num5++;
                                if (num5 > 2)
                                {
                                    flag2 = false;
                                }
                            }
                        }
                        if ((this.CompareStrings(str3, str4, flag) < 0) && (str2 != text1))
                        {
                            for (int m = num - 1; m > j; m += -1)
                            {
                                strArray[m] = strArray[m - 1];
                            }
                            strArray[j] = comboBox.Items[i].ToString();
                            // Setting j to the item count ends the scan for this item.
                            num2 = num;
                            j = num2;
                        }
                        else if (str2 == text1)
                        {
                            strArray[j] = comboBox.Items[i].ToString();
                            num2 = num;
                            j = num2;
                        }
                    }
                }
                comboBox.Items.Clear();
                for (num4 = 0; num4 < num3; num4++)
                {
                    comboBox.Items.Add(strArray[num4]);
                }
            }
        }

        /// <summary>
        /// Counts the pieces that divider splits the trimmed phrase into, as its occurrences plus
        /// one. Each character is compared with divider as a one-character string, so a longer
        /// divider never matches and the result is 1. An empty phrase also gives 1. Adjacent
        /// dividers each count, so "a,,b" with "," gives 3.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            int num;
            phrase = phrase.Trim();
            int length = phrase.Length;
            short num2 = 0;
            short num3 = 0;
            length--;
            for (num3 = 0; num3 <= length; num3 += 1)
            {
                if (phrase.Substring(num3, 1) == divider)
                {
                    num2 += 1;
                }
            }
            num = num2 + 1;
            return num;
        }

        /// <summary>
        /// Counts space-separated words in the trimmed phrase and returns 0 when it is blank. Every
        /// space counts, so "a  b" with two spaces gives 3. GetWords(phrase) shrinks its array to
        /// the two words it actually finds.
        /// </summary>
        private int CountWords(string phrase)
        {
            int num;
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;
            short num2 = 0;
            short num3 = 0;
            length--;
            for (num3 = 0; num3 <= length; num3 += 1)
            {
                if (phrase.Substring(num3, 1) == " ")
                {
                    num2 += 1;
                }
            }
            num = num2 + 1;
            return num;
        }

        /// <summary>
        /// Splits the trimmed phrase on a single-character divider.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // Empty pieces are kept: "a,,b" with "," gives "a", "" and "b". A blank phrase gives
            // one empty string, because CountWords returns 1 for it. Pieces are trimmed, so "a, b
            // ,c" gives "a", "b" and "c".
            phrase = phrase.Trim();
            short num = (short)CountWords(phrase, divider);
            if (num == 0)
            {
                string[] strArray2 = new string[] { "" };
                return strArray2;
            }
            string[] strArray = new string[num];
            int num2 = 0;
            num2 = 0;
            short num3 = (short)(strArray.Length - 1);
            while (num2 <= num3)
            {
                strArray[num2] = "";
                num2 += 1;
            }
            int num4 = -1;
            int num5 = 0;
            short num6 = 0;
            short num7 = 0;
            while (num7 < phrase.Length)
            {
                // num4 is -1 just after a divider and reaches num7 - num5 at the next divider,
                // which is exactly the length of the piece that began at num5.
                num4++;
                if (phrase.Substring(num7, 1).Contains(divider))
                {
                    if (num4 >= 0)
                    {
                        strArray[num6] = phrase.Substring(num5, num4);
                        strArray[num6] = strArray[num6].Trim();
                        num6 += 1;
                    }
                    if (num6 == this.CountWords(phrase, divider))
                    {
                        return strArray;
                    }
                    num5 = num7 + 1;
                    num4 = -1;
                }
                num7++;
            }
            if (phrase.Length > 0)
            {
                // The text after the last divider becomes the final word. Like the earlier
                // words, it is trimmed.
                strArray[num6] = phrase.Substring(num5, num4 + 1).Trim();
            }
            return strArray;
        }

        /// <summary>
        /// Splits the trimmed phrase on the space character only, without trimming pieces, and
        /// returns an empty array for a blank phrase. The scan starts at index 1, which works
        /// because trimming leaves no space at index 0. num counts the current word's characters,
        /// so at a space num is the word's length. A zero-length word between adjacent spaces fails
        /// the num != 0 test and is dropped, so "a  b" gives "a" and "b".
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            string[] strArray = new string[this.CountWords(phrase)];
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            short num4 = 1;
            while (num4 < phrase.Length)
            {
                num++;
                if (phrase.Substring(num4, 1).Contains(" "))
                {
                    if (num != 0)
                    {
                        strArray[num2] = phrase.Substring(num3, num);
                        num2 += 1;
                    }
                    if (num2 == this.CountWords(phrase))
                    {
                        return strArray;
                    }
                    num3 = num4 + 1;
                    num = -1;
                }
                num4++;
            }
            // num + 1 equals Length minus num3, the rest of the phrase. Array.Resize then drops
            // the slots that CountWords reserved for skipped empty words.
            strArray[num2] = phrase.Substring(num3, num + 1);
            Array.Resize(ref strArray, num2 + 1);
            return strArray;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and still returns None, so the caller always receives a value.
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
        /// Counts ";"-separated entries in the trimmed phrase as semicolons plus one. A blank
        /// phrase gives 1, but GetServerStringArray returns early for blank input before using this
        /// count to size its array.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            int num;
            phrase = phrase.Trim();
            int length = phrase.Length;
            short num2 = 0;
            short num3 = 0;
            length--;
            for (num3 = 0; num3 <= length; num3 += 1)
            {
                if (phrase.Substring(num3, 1) == ";")
                {
                    num2 += 1;
                }
            }
            num = num2 + 1;
            return num;
        }

        /// <summary>
        /// Splits a ";"-separated list into trimmed entries and returns an empty array for blank
        /// input. The same scan rules as GetWords apply, so the last entry is trimmed too.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Unlike GetWords(phrase), empty entries are kept, because the stored length is never
            // negative: "a;;b" gives "a", "" and "b", and "a;" ends with an empty entry. Each
            // entry is trimmed, so spaces around semicolons do not reach the result.
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] strArray = new string[this.CountServerStrings(phrase)];
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            short num4 = 1;
            while (num4 < phrase.Length)
            {
                num++;
                if (phrase.Substring(num4, 1).Contains(";"))
                {
                    if (num >= 0)
                    {
                        strArray[num3] = phrase.Substring(num2, num);
                        strArray[num3] = strArray[num3].Trim();
                        num3 += 1;
                    }
                    if (num3 == this.CountServerStrings(phrase))
                    {
                        return strArray;
                    }
                    num2 = num4 + 1;
                    num = -1;
                }
                num4++;
            }
            strArray[num3] = phrase.Substring(num2, num + 1).Trim();
            return strArray;
        }
    }
}
