/*
 * Helpers for the server selection form: probing binary files for a leading header string, writing
 * the settings file, building file names, Luhn check digits and OCR numbers, matching text against
 * ";"- or "|"-separated wildcard patterns, sorting ListView and ComboBox contents, splitting
 * phrases and server strings into fields, and checking or creating directories. The methods read
 * form state held elsewhere in the class, such as mainDirectory, strDecimal, selectedLanguage and
 * the ocr* settings, at call time. CreateOCR ends its result with a digit from GetLuhn, which
 * CheckLuhn accepts. Both sorters order rows through CompareStrings, and SortListView copies rows
 * through CloneListViewItem. GetWords and GetServerStringArray size their arrays with the matching
 * counting method before filling them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    // Class for selecting the server and setting default parameters.
    public partial class ServerSelection : Form
    {
        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string, as read by
        /// BinaryReader.ReadString, is exactly "Users". A missing file, an unreadable header or any
        /// other exception gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream anInStream = null;

            try
            {
                anInStream = new FileStream(fileName, FileMode.@Open);
                BinaryReader aBinaryReader = new BinaryReader(anInStream);
                string str = aBinaryReader.ReadString();
                if (str != "Users")
                {
                    anInStream.Close();
                    return false;
                }

                anInStream.Close();
            }
            catch (Exception ex)
            {
                // anInStream is still null when the FileStream constructor itself threw, so Close
                // can throw here; that second exception is swallowed.
                try { anInStream.Close(); }
                catch (Exception ex1) { }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the header must be
        /// "Settings", so longer headers that start with it pass. A header shorter than eight
        /// characters makes Substring throw, and the catch turns that into false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream anInStream = null;

            try
            {
                anInStream = new FileStream(fileName, FileMode.@Open);
                BinaryReader aBinaryReader = new BinaryReader(anInStream);
                string str = aBinaryReader.ReadString();
                if (str.Substring(0, 8) != "Settings")
                {
                    anInStream.Close();
                    return false;
                }

                anInStream.Close();
            }
            catch (Exception ex)
            {
                try { anInStream.Close(); }
                catch (Exception ex1) { }
                return false;
            }
            return true;
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Overwrites Ekonomi.bin in mainDirectory (FileMode.Create) with two length-prefixed
        /// strings: useAdvancedFileSettings as "True" or "False", then fileNameFileSettings.
        /// mainDirectory is joined by plain concatenation, so it has to end with a directory
        /// separator. A reader must take the two strings in this order.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream FileStream1 = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter aBinaryWriter = new BinaryWriter(FileStream1);

            try
            {
                bool varCheckBitmap = useAdvancedFileSettings;
                // The bool is written as its text form, not as BinaryWriter's one-byte bool, so it
                // has to be read back with ReadString.
                aBinaryWriter.Write(varCheckBitmap.ToString());
                aBinaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return false;
            }
            FileStream1.Close();
            return true;
        }

        /// <summary>
        /// Returns fileName with the given extension. A null or empty fileName gives "", and a null
        /// or empty extension returns fileName unchanged. Dots are stripped from extension, so
        /// ".txt" and "txt" act the same. Example: ("report.old.txt", ".pdf") gives "report.pdf" by
        /// default, and "report.old.txt.pdf" with removeOtherExtensions false.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions = true)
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

            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot anywhere in the string, not the last one, so everything
                // after that dot is dropped.
                for (int i = 0, loopTo = fileName.Length - 1; i <= loopTo; i++)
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
        /// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are
        /// removed. The digits are then weighted 1, 2, 1, 2 from the rightmost one, products above
        /// 9 lose 9, and the total must end in 0. Example: "1230" gives 0 + 6 + 2 + 2 = 10, so
        /// true. Any other character makes Convert.ToInt16 throw and returns false. An empty string
        /// sums to 0 and returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            bool boolResult = true;
            int j;
            short i, intTemp = 0;
            short intResult = 0;
            i = 1;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (j = strValue.Length; j >= 1; j -= 1)
            {
                try
                {
                    intTemp = (short)(Convert.ToInt16(strValue.Substring((int)(j - 1), 1)) * i);
                }
                catch (Exception ex)
                {
                    return false;
                }

                // A weighted digit is at most 18, so subtracting 9 equals adding its two digits;
                // for example, 7 * 2 = 14 counts as 5.
                if (intTemp > 9)
                {
                    intResult = (short)(intResult + intTemp - 9);
                }
                else
                {
                    intResult = (short)(intTemp + intResult);
                }

                i = (short)(i + 1);
                // Toggles the weight between 1 and 2 for the next digit to the left.
                i = i == 3 ? (short)1 : i;
            }

            // boolResult is never changed from true, so this is true exactly when the total's last
            // decimal digit is 0.
            return Convert.ToString(intResult).EndsWith("0") == boolResult;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. The weights start at 2 on the
        /// rightmost digit, because once the check digit is appended that digit moves to the
        /// position CheckLuhn doubles. Example: "123" gives 3*2 + 2*1 + 1*2 = 10, whose last digit
        /// is 0, so the result is "0", and "1230" then passes CheckLuhn. Returns "E" when any
        /// character other than a dash or space is not a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int j;
            short i, intTemp = 0;
            short intResult = 0;
            i = 2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (j = strValue.Length; j >= 1; j -= 1)
            {
                try
                {
                    intTemp = (short)(Convert.ToInt16(strValue.Substring((int)(j - 1), 1)) * i);
                }
                catch (Exception ex)
                {
                    return "E";
                }

                if (intTemp > 9)
                {
                    intResult = (short)(intResult + intTemp - 9);
                }
                else
                {
                    intResult = (short)(intTemp + intResult);
                }

                i = (short)(i + 1);
                i = i == 3 ? (short)1 : i;
            }

            string strResult = Convert.ToString(intResult);
            string strResultTemp = strResult.Substring(strResult.Length - 1, 1);
            // Ten minus the total's last digit, with 10 mapped to 0, is the digit that brings the
            // total to a multiple of 10.
            i = (short)(10 - Convert.ToInt16(strResultTemp));
            i = i == 10 ? (short)0 : i;
            return Convert.ToString(i);
        }

        /// <summary>
        /// Sorts listView rows by the text of column indexColumn with an insertion sort into a
        /// separate array of blank rows, then replaces the list contents with that array. Slots
        /// still holding the "%&amp;" marker count as empty. Each source row scans the slots from
        /// the start. It goes before the first filled slot it compares less than, shifting later
        /// slots right, or else into the first empty slot. Example, ascending with 3, 1, 2: 3 goes
        /// to slot 0, then 1 shifts it to give 1, 3, and 2 lands before 3.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending = true)
        {
            int i, j;
            ListViewItem[] listViewItemSort;
            int intItems = listView.Items.Count;
            if (intItems >= 1)
            {
                string string1, string2;
                int j2, j3, j4;
                int loopTo, loopTo1, loopTo2, loopTo3;
                string strSpecial = "%&";
                bool firstRowIsDouble = true, firstRowIsDate = true;
                // Switching off the control's own sorting keeps Items.Add below from reordering
                // the rows as they are put back.
                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;
                // Create empty items
                listViewItemSort = new ListViewItem[intItems];
                for (j3 = 0, loopTo = intItems - 1; j3 <= loopTo; j3++)
                {
                    listViewItemSort[j3] = new ListViewItem();
                    listViewItemSort[j3].Text = strSpecial;
                    {
                        // Each blank row gets as many extra subitems as row 0 has subitems. With
                        // the one a new ListViewItem already holds, a blank row has one more
                        // subitem than a source row, and CloneListViewItem's Count - 2 bound
                        // relies on that.
                        int withBlock = (int)listView.Items[0].SubItems.Count;
                        j4 = withBlock;
                    }
                    if (0 < j4)
                    {
                        for (i = j4; i > 0; i--)
                            listViewItemSort[j3].SubItems.Add(strSpecial);
                    }
                }

                // The items to the new ListView
                int numErrors = 0;
                int numErrorsDate = 0;
                for (j2 = 0, loopTo1 = intItems - 1; j2 <= loopTo1; j2++)
                {
                    for (j = 0, loopTo2 = intItems - 1; j <= loopTo2; j++)
                    {
                        // Descending swaps the operands, so a row is inserted before the first
                        // slot whose text is smaller than its own.
                        if (ascending == true)
                        {
                            string1 = listView.Items[j2].SubItems[(int)indexColumn].Text;
                            string2 = listViewItemSort[j].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            string1 = listViewItemSort[j].SubItems[(int)indexColumn].Text;
                            string2 = listView.Items[j2].SubItems[(int)indexColumn].Text;
                        }

                        // checkString is read before any separator rewrite, so the "%&" empty-slot
                        // test sees the stored text.
                        string checkString = listViewItemSort[j].SubItems[(int)indexColumn].Text;
                        // A column is treated as numeric until more than two conversion failures
                        // have been seen. Each row's own value is parsed once, at its first
                        // comparison, so a few failures are tolerated before falling back to
                        // dates or text.
                        if (firstRowIsDouble == true)
                        {
                            // Test if the column is Double
                            try
                            {
                                // The separator the source cell uses is swapped for strDecimal
                                // before parsing, so "1,5" and "1.5" both parse. string1 and
                                // string2 are rewritten, and the compare below uses the rewritten texts.
                                if (strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }

                                if (j == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception ex)
                            {
                                numErrors += 1;
                                // Rows placed before the switch keep the slots they got under
                                // numeric comparison.
                                firstRowIsDouble = numErrors <= 2 ? firstRowIsDouble : false;
                            }
                        }

                        // The date test follows the same rule as the number test: it parses the
                        // source row's text once per row and turns off after the third failure.
                        if (firstRowIsDate == true && j == 0)
                        {
                            // Test if the column is Date
                            try
                            {
                                DateTime varTest = Convert.ToDateTime(ascending ? string1 : string2);
                            }
                            catch (Exception ex)
                            {
                                numErrorsDate = numErrorsDate + 1;
                                firstRowIsDate = numErrorsDate <= 2 ? firstRowIsDate : false;
                            }
                        }

                        // The source row is placed here, and setting j past the end ends the scan
                        // for this row. A comparison against an empty slot never counts as less,
                        // because the checkString test excludes it.
                        if (CompareStrings(string1, string2, firstRowIsDouble, firstRowIsDate) < 0 && checkString != strSpecial)
                        {
                            // Shifts slots j to intItems - 2 one place right by copying texts,
                            // then overwrites slot j. The last slot is always empty at this point,
                            // because fewer than intItems rows have been placed.
                            for (j3 = intItems - 1; j3 > j; j3 -= 1)
                                CloneListViewItem(listViewItemSort[j3], listViewItemSort[j3 - 1]);
                            CloneListViewItem(listViewItemSort[j], listView.Items[j2]);
                            j = intItems + 1;
                        }
                        else if (checkString == strSpecial)
                        {
                            CloneListViewItem(listViewItemSort[j], listView.Items[j2]);
                            j = intItems + 1;
                        }
                    }
                }

                // The sorted items to the original ListView
                listView.Items.Clear();
                // The blank-row objects themselves are added, so the original ListViewItem objects
                // are no longer in the list afterwards.
                for (j3 = 0, loopTo3 = intItems - 1; j3 <= loopTo3; j3++)
                    listView.Items.Add(listViewItemSort[j3]);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies item2's text and subitem texts into item1. The loop stops at item1.SubItems.Count
        /// - 2, which matches item2's subitem count when item1 is a slot built in SortListView.
        /// Exceptions, such as a source row with fewer subitems, are swallowed and leave item1
        /// partly copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                int i, loopTo;
                item1.Text = item2.Text;
                for (i = 0, loopTo = item1.SubItems.Count - 2; i <= loopTo; i++)
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
            }
            catch (Exception ex)
            {
            }
        }

        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // If a number parse fails, dates are tried next when tryDate is set, then text.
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
                    if (double1 > double2)
                    {
                        return 1;
                    }

                    return 0;
                }
                catch (Exception ex)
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
                    if (date1 > date2)
                    {
                        return 1;
                    }

                    return 0;
                }
                catch (Exception ex)
                {
                }
            }

            // string.Compare without options uses the current culture. The sorters use only the
            // sign of the result.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Two-flag overload used by SortComboBox; dates are never tried through it.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
        /// split at ";" or "|". A pattern of "%" alone matches anything, and a pattern without %
        /// must equal strCheck. "%x%" tests containment, "x%" a prefix and "%x" a suffix. Patterns
        /// are trimmed, and a pattern whose text without % is empty or longer than strCheck is
        /// skipped. Example: ("abxy", "zz; ab%|%cd") is true through "ab%". A blank strCheck or
        /// strSubStrings gives false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == false && string.IsNullOrEmpty(strCheck.Trim()) == false)
            {
                strCheck = strCheck.Trim();
                int j;
                int loopTo, loopTo1, loopTo2;
                int intCountSlash = 1;
                // The last character is left out of the count, so a trailing separator does not
                // add an empty pattern.
                for (j = 0, loopTo = strSubStrings.Length - 2; j <= loopTo; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                        intCountSlash = intCountSlash + 1;
                }

                string[] strArrays;
                strArrays = new string[(int)intCountSlash];
                int i;
                for (i = 0, loopTo1 = strArrays.Length - 1; i <= loopTo1; i++)
                    strArrays[i] = "";
                short intNumArray = 0;
                short intStartIndex = 0;
                // Appending ";;" makes sure the last pattern is followed by a separator so the
                // loop below stores it. The loop stops once every array slot is filled.
                strSubStrings = strSubStrings + ";;";
                for (j = 0, loopTo2 = strSubStrings.Length - 2; j <= loopTo2; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        strArrays[(int)intNumArray] = strSubStrings.Substring((int)intStartIndex, j - intStartIndex).Trim();
                        intStartIndex = (short)(j + 1);
                        intNumArray = (short)(intNumArray + 1);
                        if (intNumArray == strArrays.Length)
                            break;
                    }
                }



                for (i = 0; i <= strArrays.Length - 1; i++)
                {
                    if (strArrays[i] == "%")
                    {
                        return true;
                    }
                    else if (strArrays[i].Replace("%", "").Length > 0 && strArrays[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (strArrays[i].Contains("%") == false && strArrays[i] == strCheck)
                        {
                            return true;
                        }
                        else if (strArrays[i].Substring(strArrays[i].Length - 1, 1) == "%" && strArrays[i].Substring(0, 1) == "%")
                        {
                            // Strips both % signs before the containment test.
                            strArrays[i] = strArrays[i].Substring(1, strArrays[i].Length - 2);
                            if (strCheck.Contains(strArrays[i]) || strCheck == strArrays[i])
                            {
                                return true;
                            }
                        }
                        else if (strArrays[i].Substring(strArrays[i].Length - 1, 1) == "%")
                        {
                            strArrays[i] = strArrays[i].Substring(0, strArrays[i].Length - 1);
                            if (strArrays[i].Length <= strCheck.Length && strCheck.Substring(0, strArrays[i].Length) == strArrays[i])
                            {
                                return true;
                            }
                        }
                        else if (strArrays[i].Substring(0, 1) == "%")
                        {
                            strArrays[i] = strArrays[i].Substring(1, strArrays[i].Length - 1);
                            if (strArrays[i].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - strArrays[i].Length, strArrays[i].Length) == strArrays[i])
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds an OCR number from the three numbers, or returns "0" when ocrUse is off. The
        /// parts are joined in the order of their ocr*Order values; a part whose value is not 1, 2
        /// or 3 is left out. The result is padded to minimumOcrNumber, cut to maximumOcrNumber, and
        /// its last two characters are replaced by a length digit and a Luhn digit. Example:
        /// customer "1234" (order 1), bill "56" (order 2), organisation order 0, minimum 8, fill
        /// "99" and a maximum of 8 or more give "12345699", then "1234568", and finally "12345682".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }
            else
            {

                // Ladda in numret i ordning
                string strResult = "";
                if (ocrCustomerNumberOrder == 1)
                {
                    strResult = strResult + customerNumber;
                }

                if (ocrBillNumberOrder == 1)
                {
                    strResult = strResult + billNumber;
                }

                if (ocrOrganisationNumberOrder == 1)
                {
                    strResult = strResult + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 2)
                {
                    strResult = strResult + customerNumber;
                }

                if (ocrBillNumberOrder == 2)
                {
                    strResult = strResult + billNumber;
                }

                if (ocrOrganisationNumberOrder == 2)
                {
                    strResult = strResult + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 3)
                {
                    strResult = strResult + customerNumber;
                }

                if (ocrBillNumberOrder == 3)
                {
                    strResult = strResult + billNumber;
                }

                if (ocrOrganisationNumberOrder == 3)
                {
                    strResult = strResult + organisationNumber;
                }

                short varLength;
                // Minimilängd
                if (strResult.Length < minimumOcrNumber)
                { 
                    varLength = (short)(minimumOcrNumber - strResult.Length);
                    // fillOcrNumber supplies at most its own length, and any remaining shortfall
                    // is filled with zeros below.
                    if (varLength > fillOcrNumber.Length)
                        varLength = (short)fillOcrNumber.Length;
                    strResult = strResult + fillOcrNumber.Substring(0, varLength);
                }

                if (strResult.Length < minimumOcrNumber)
                {
                    // The zero string holds 40 characters, which bounds the gap this step can
                    // fill.
                    string tempString = "0000000000000000000000000000000000000000";
                    strResult = strResult + tempString.Substring(0, minimumOcrNumber - strResult.Length);
                }

                // Maxlängd
                varLength = maximumOcrNumber;
                if (strResult.Length > varLength)
                {
                    strResult = strResult.Substring(0, varLength);
                }

                // For lengths 1 to 9 the length digit is the length itself; for two-digit lengths
                // it is the second digit, so 12 gives "2". The digit describes the final length,
                // because the two removed characters are replaced one for one.
                string strCheckSumTemp = Convert.ToString(strResult.Length);
                if (strCheckSumTemp.Length > 1)
                {
                    strCheckSumTemp = strCheckSumTemp.Substring(1, 1);
                }

                // At least two characters are needed here. The last two make room for the length
                // digit and the Luhn digit, and the Luhn digit is computed over everything
                // including the length digit.
                strResult = strResult.Substring(0, strResult.Length - 2);
                strResult = strResult + strCheckSumTemp;
                return strResult + GetLuhn(strResult);
            }
        }

        /// <summary>
        /// Removes ' and * from any path. With fileName set it also removes : \ / ? " &lt; &gt; |,
        /// so a full path passed with fileName true loses its directory separators and drive colon.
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
        /// Returns true when path exists. With createPath set, it asks in selectedLanguage whether
        /// to create the directory and returns true only if the user agrees and
        /// Directory.CreateDirectory succeeds; a failure shows a message and gives false. With
        /// createPath false it only shows an invalid-path message and returns false. Language codes
        /// other than "en", "no", "de" and "fi" get the text in the final else branch.
        /// </summary>
        private bool ValidPath(string path, bool createPath = true)
        {
            string strTemp, strTemp1, question;
            if (Directory.Exists(path))
            {
                return true;
            }
            else if (createPath == true)
            {
                if (selectedLanguage == "en")
                    question = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")
                    question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")
                    question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")
                    question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                // Answering No leaves the disk unchanged and returns false without a further
                // message.
                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                else
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        if (selectedLanguage == "en")
                            strTemp = "Could not create directory.";
                        else if (selectedLanguage == "no")
                            strTemp = "Kunne ikke opprette mappen.";
                        else if (selectedLanguage == "de")
                            strTemp = "Kunne ikke oprette mappe.";
                        else if (selectedLanguage == "fi")
                            strTemp = "Hakemistoa ei voitu luoda.";
                        else
                            strTemp = "Kunde inte skapa katalogen.";
                        MessageBox.Show(strTemp, GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            }
            else
            {
                if (selectedLanguage == "en")
                    strTemp = "The path is invalid.";
                else if (selectedLanguage == "no")
                    strTemp = "Filbanen er ugyldig.";
                else if (selectedLanguage == "de")
                    strTemp = "Filstien er ugyldig.";
                else if (selectedLanguage == "fi")
                    strTemp = "Hakemistoa ei voitu luoda.";
                else
                    strTemp = "Sökvägen är ogiltig.";
                MessageBox.Show(strTemp, GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }
        }

        /// <summary>
        /// Silent form of ValidPath's create step: returns true if the directory exists or is
        /// created, and false on any exception, with no prompt or message.
        /// </summary>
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
            catch (Exception ex)
            {
                return false;
            }
        }

        // Sorters a combobox in alphabetical order in ascending order if ascending equals true
        // and in descending order if ascending equals false
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            // Uses the same slot-insertion sort as SortListView on each item's ToString text, with
            // "%&" marking empty slots. Afterwards the ComboBox holds those strings, not the
            // original item objects.
            int i, j;
            int intItems = (short)comboBox.Items.Count;
            if (intItems >= 1)
            {
                string string1, string2;
                string[] comboBoxItemSort;
                int j2, j3;
                string strSpecial = "%&";
                bool firstRowIsDouble = true, firstRowIsDate = true;

                // Create empty items
                comboBoxItemSort = new string[(int)intItems];
                int loopTo = intItems;
                for (j3 = 0; j3 < loopTo; j3++)
                    comboBoxItemSort[j3] = strSpecial;

                // The items to the new ComboBox list
                int numErrors = 0;
                int numErrorsDate = 0;
                for (j2 = 0; j2 < intItems; j2++)
                {
                    for (j = 0; j < intItems; j++)
                    {
                        if (ascending == true)
                        {
                            string1 = comboBox.Items[j2].ToString();
                            string2 = comboBoxItemSort[j];
                        }
                        else
                        {
                            string1 = comboBoxItemSort[j];
                            string2 = comboBox.Items[j2].ToString();
                        }

                        string checkString = comboBoxItemSort[j];
                        if (firstRowIsDouble == true)
                        {
                            // Test if the column is Double
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }

                                if (j == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception ex)
                            {
                                numErrors = numErrors + 1;
                                firstRowIsDouble = numErrors <= 2 ? firstRowIsDouble : false;
                            }
                        }

                        if (firstRowIsDate == true)
                        {
                            // Test if the column is Date
                            try
                            {
                                DateTime varTest = Convert.ToDateTime(string1);
                            }
                            catch (Exception ex)
                            {
                                numErrorsDate = numErrorsDate + 1;
                                firstRowIsDate = numErrorsDate <= 2 ? firstRowIsDate : false;
                            }
                        }

                        // Calls the overload that never tries dates, so combo items are ordered as
                        // numbers or as text only.
                        if (CompareStrings(string1, string2, firstRowIsDouble) < 0 && checkString != strSpecial)
                        {
                            for (j3 = intItems - 1; j3 > j; j3 -= 1)
                                comboBoxItemSort[j3] = comboBoxItemSort[j3 - 1];
                            // Shifting copies strings one slot to the right, and slot j then takes
                            // the source item's text.
                            comboBoxItemSort[j] = comboBox.Items[j2].ToString();
                            j = intItems + 1;
                        }
                        else if (checkString == strSpecial)
                        {
                            comboBoxItemSort[j] = comboBox.Items[j2].ToString();
                            j = intItems + 1;
                        }
                    }
                }

                // The sorted items to the original ComboBox
                comboBox.Items.Clear();
                int loopTo1 = intItems;
                for (j3 = 0; j3 < loopTo1; j3++)
                    comboBox.Items.Add(comboBoxItemSort[j3]);
            }
        }

        /// <summary>
        /// Counts occurrences of divider in the trimmed phrase and adds one, so an empty phrase
        /// gives 1 and "a,,b" gives 3. Each single character is compared with the whole divider, so
        /// a divider longer than one character never matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int i, count;
            int phraseLength = phrase.Length;
            count = 0;
            int loopTo = phraseLength;
            for (i = 0; i < loopTo; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                    count = count + 1;
            }

            return count + 1;
        }

        /// <summary>
        /// Counts spaces in the trimmed phrase plus one, with 0 for an empty or blank phrase. Runs
        /// of spaces count each space, so "a  b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            // Method to calculate the amount of words in phrase
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            else
            {
                int i, count;
                int phraseLength = phrase.Length;
                count = 0;
                int loopTo = phraseLength;
                for (i = 0; i < loopTo; i++)
                {
                    if (phrase.Substring(i, 1) == " ")
                        count = count + 1;
                }

                return count + 1;
            }
        }

        /// <summary>
        /// Splits the trimmed phrase at divider into trimmed fields, one per divider plus one, and
        /// keeps empty fields in place. Example: "a, b,,c" with "," gives "a", "b", "", "c". An
        /// empty phrase gives a single empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // Method to put the words in a string array

            phrase = phrase.Trim();
            string[] phraseArray;
            int i, startIndex, word, count;
            short intNoWords = (short)CountWords(phrase, divider);
            if (intNoWords == 0)
            {
                string[] emptyArray = new string[1];
                emptyArray[0] = "";
                return emptyArray;
            }

            phraseArray = new string[(int)intNoWords];
            int loopTo = phraseArray.Length - 1;
            for (count = 0; count <= loopTo; count++)
                phraseArray[count] = "";
            count = -1;
            startIndex = 0;
            word = 0;
            int loopTo1 = phrase.Length;
            // count tracks the length of the current word.
            for (i = 0; i < loopTo1; i++)
            {
                // count starts at -1 and becomes 0 on a word's first character, so at a divider it
                // equals the number of characters since startIndex.
                count = count + 1;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (count >= 0)
                    {
                        phraseArray[word] = phrase.Substring(startIndex, count);
                        phraseArray[word] = phraseArray[word].Trim();
                        word = word + 1;
                    }

                    if (word == CountWords(phrase, divider))
                        return phraseArray;
                    startIndex = i + 1;
                    count = -1;
                }
            }

            // Here the last word is trimmed like the words stored inside the loop.
            if (phrase.Length > 0)
            {
                // count + 1 includes the final character, which the loop counted but which no
                // divider followed.
                phraseArray[word] = phrase.Substring(startIndex, count + 1).Trim();
            }

            return phraseArray;
        }

        /// <summary>
        /// Splits the trimmed phrase at spaces into non-empty words, and a blank phrase gives an
        /// empty array. Example: "ab  cd" gives "ab" and "cd".
        /// </summary>
        private string[] GetWords(string phrase)
        {
            // Method to put the words in a string array

            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            else
            {
                string[] phraseArray;
                phraseArray = new string[(int)CountWords(phrase)];
                int i, count, startIndex, word;
                count = 0;
                startIndex = 0;
                word = 0;
                int loopTo = phrase.Length;
                // Consecutive spaces produce empty slots, because CountWords counts every space
                // while count != 0 skips empty words. Those trailing array entries are cut off.
                for (i = 1; i < loopTo; i++)
                {
                    // The loop starts at index 1 with count 0, so on reaching a space, count is
                    // the length from startIndex. After a split, count is reset to -1 for the same
                    // reason.
                    count = count + 1;
                    if (phrase.Substring(i, 1).Contains(" "))
                    {
                        if (count != 0)
                        {
                            phraseArray[(int)word] = phrase.Substring(startIndex, count);
                            word = word + 1;
                        }

                        if (word == CountWords(phrase))
                            return phraseArray;
                        startIndex = i + 1;
                        count = -1;
                    }
                }

                // The final word has no space after it, so it is stored here with count + 1
                // characters.
                phraseArray[(int)word] = phrase.Substring(startIndex, count + 1);
                Array.Resize(ref phraseArray, (int)word + 1);
                return phraseArray;
            }
        }

        /// <summary>
        /// Maps the stored codes 0, 1 and 2 to None, Limited and Full. Any other value shows an
        /// error box and returns None.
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

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }

        /// <summary>
        /// Counts ";" characters in the trimmed phrase and adds one, which is the number of slots
        /// GetServerStringArray allocates; an empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {

            // Format of phrase "*203.0.113.2;46;user;password;67;abcd;efgh*"

            // Method to calculate the amount of ; in phrase, used for server addresses
            phrase = phrase.Trim();
            int i, count;
            int phraseLength = phrase.Length;
            count = 0;
            int loopTo = phraseLength;
            for (i = 0; i < loopTo; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                    count = count + 1;
            }

            return count + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at ";" into trimmed fields and keeps empty fields in place.
        /// Example: "a;b;;c" gives "a", "b", "", "c". The scan starts at index 1, so a ";" in the
        /// first position is not treated as a split. A blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Format of phrase "*203.0.113.2;46;user;password;67;abcd;efgh*"

            // Method to split phrase into different strings and put these in array at return
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            else
            {
                string[] phraseArray;
                phraseArray = new string[(int)CountServerStrings(phrase)];
                int i, count, startIndex, word;
                count = 0;
                startIndex = 0;
                word = 0;
                int loopTo = phrase.Length;
                for (i = 1; i < loopTo; i++)
                {
                    count = count + 1;
                    if (phrase.Substring(i, 1).Contains(";"))
                    {
                        // count is never below 0 at a separator, so every field, including an
                        // empty one, takes a slot.
                        if (count >= 0)
                        {
                            phraseArray[(int)word] = phrase.Substring(startIndex, count);
                            phraseArray[(int)word] = phraseArray[(int)word].Trim();
                            word = word + 1;
                        }

                        if (word == CountServerStrings(phrase))
                            return phraseArray;
                        startIndex = i + 1;
                        count = -1;
                    }
                }

                // The last field is taken after the loop and, like the others, is trimmed.
                phraseArray[(int)word] = phrase.Substring(startIndex, count + 1).Trim();
                return phraseArray;
            }
        }
    }
}
