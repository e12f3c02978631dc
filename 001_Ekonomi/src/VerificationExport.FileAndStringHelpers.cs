/*
 * Recognises user and settings files by the first string stored in them, writes Ekonomi.bin, fixes
 * file names, paths and directories, computes Luhn check digits and OCR reference numbers, sorts
 * ListView and ComboBox contents, matches text against wildcard patterns and splits text into
 * words or server entries. CreateOCR builds, pads and trims a number from the ocr fields and hands
 * it to GetLuhn for the check digit, while CheckLuhn verifies a finished number with weights
 * starting one place later. SortListView and SortComboBox both insert items one by one into a
 * buffer whose unfilled slots hold "%&", comparing through CompareStrings; number and date tests
 * stop after three failed parses. Each splitting method sizes its array with the matching counting
 * method, so the two must agree on separators. State comes from fields of the form, such as
 * strDecimal for sorting, selectedLanguage for messages, mainDirectory and the OCR settings.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;

namespace Ekonomi
{
    public partial class VerificationExport : Form
    {
        //Used to load user and setting files (to show valid, fileName other dialog box):
        bool LoadUsersTest(string fileName)
        {
            // Returns true only when the file opens for reading and its first length-prefixed
            // string, as read by BinaryReader.ReadString, equals "Users" exactly; a missing file,
            // an unreadable header or any other exception gives false.
            FileStream myFile = null;
            try
            {
                myFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader myBw = new BinaryReader(myFile);
                if (myBw.ReadString() != "Users") //Check correct file.
                {
                    myFile.Close();
                    return false;
                }
                else
                {
                    myFile.Close();
                }
            }
            catch (Exception)
            {
                try
                {
                    // If the FileStream constructor threw, myFile is still null and this Close
                    // throws; the empty inner catch absorbs that so the method still returns
                    // false.
                    myFile.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }

            return true;
        }
        bool LoadSettingsTest(string fileName)
        {
            // Same check as LoadUsersTest, but only the first eight characters must be "Settings",
            // so a header that starts with "Settings" and goes on with more text also passes.
            FileStream myFile = null;
            try
            {
                myFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader myBw = new BinaryReader(myFile);
                // A header string shorter than eight characters makes Substring throw, which lands
                // in the catch below and returns false.
                if (myBw.ReadString().Substring(0, 8) != "Settings") //Check correct file.
                {
                    myFile.Close();
                    return false;
                }
                else
                {
                    myFile.Close();
                }
            }
            catch (Exception)
            {
                try
                {
                    myFile.Close();
                }
                catch (Exception)
                {

                }
                return false;
            }

            return true;
        }

        bool LoadFileSettings()
        {
            return true;
        }
        bool SaveFileSettings() //Saves Ekonomi.bin.
        {
            // FileMode.Create truncates an existing Ekonomi.bin, and the name is appended to
            // mainDirectory directly, so mainDirectory must already end with a path separator.
            FileStream myFile = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter myBw = new BinaryWriter(myFile);

            try
            {
                // The flag is stored as its string form, "True" or "False", and before the file
                // name, so a reader of Ekonomi.bin has to read two strings in this order.
                bool tempVar  = useAdvancedFileSettings;
                myBw.Write(tempVar.ToString());
                myBw.Write(fileNameFileSettings);

            }
            catch (Exception)
            {
                return false;
            }

            myFile.Close();
            return true;
        }


        string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // A null or empty fileName gives an empty string, and an empty extension leaves
            // fileName as it is.
            if (String.IsNullOrEmpty(fileName))
            {
                return "";
            }

            else if (String.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            else
            {
                // All dots are removed from the extension, so ".txt" and "txt" both end up behind
                // exactly one dot.
                extension = extension.Replace(".", "");

                //Remove previous extensions in fileName:
                if (removeOtherExtensions == true)
                {
                    // The name is cut at the first '.' anywhere in the string. Example:
                    // "report.old.txt" with "txt" gives "report.txt" when removeOtherExtensions is
                    // true and "report.old.txt.txt" when it is false.
                    for (int k = 0; k < fileName.Length; k++)
                    {
                        if (fileName.Substring(k, 1) == ".")
                        {
                            fileName = fileName.Substring(0, k);
                            break;
                        }
                    }
                }
                return fileName + "." + extension;
            }
        }
        bool CheckLuhn(string strValue)
        {
            // Walks the digits from the right with weights 1, 2, 1, 2 and so on; a weighted digit
            // above 9 adds product minus 9, its digit sum. The number is valid when the total ends
            // in 0. Example "18": 8*1 = 8, 1*2 = 2, sum 10, so true.
            int strLength = strValue.Length;
            short weight = 1;
            short sum = 0;
            short product = 0;

            //Remove all dashed and blanks:
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;

            for (int i = strLength; i > 0; i--)
            {
                try
                {
                    // Any character left after removing dashes and blanks that is not a digit
                    // makes Convert.ToInt16 throw, and the method returns false.
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    return false;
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
                weight = (weight == 3 ? (short)1 : weight);
            }
            // An input with no digits left skips the loop, leaves sum at 0 and so returns true.
            return (Convert.ToString(sum).EndsWith("0") == true);
        }
        string GetLuhn(string strValue)
        {
            int strLength = strValue.Length;
            // The rightmost digit gets weight 2 here because the result is the digit appended to
            // its right, which takes weight 1 in CheckLuhn. Example "1": 1*2 = 2, sum 2, check
            // digit 10 - 2 = 8, and CheckLuhn("18") is true.
            short weight = 2;
            short sum = 0;
            short product = 0;

            //Remove all dashed and blanks:
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;


            for (int i = strLength; i > 0; i--)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    // A non-digit character yields "E" instead of a digit.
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
                weight = (weight == 3 ? (short)1 : weight);
            }

            string sResult = Convert.ToString(sum);
            string strResult = sResult.Substring(sResult.Length - 1, 1);

            // The check digit is 10 minus the last digit of the sum, with 10 turned into 0, so a
            // sum ending in 0 gives "0".
            short nResult = (short)(10 - Convert.ToInt16(strResult));
            nResult = (nResult == 10 ? (short)0 : nResult);
            return Convert.ToString(nResult);
        }
        void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            // Builds a sorted copy by insertion: each source row goes into tempArray before the
            // first filled slot it compares lower than, or into the first empty slot. Equal values
            // land after those already placed, so ties keep their original order. Example
            // ascending 3, 1, 2: [3], then [1, 3], then [1, 2, 3].
            int itemMaximum = listView.Items.Count;

            if (itemMaximum >= 1)
            {
                //Sort specific number or date to correct order.
                bool tryDouble = true;
                bool tryDate = true;

                // Sorting is switched off so the ListView does not reorder the rows while they are
                // added back at the end.
                listView.Sorting = SortOrder.None;

                this.Cursor = Cursors.WaitCursor;

                // The sub-item count of the first row sets the width of every temporary row;
                // indexColumn must be below the sub-item count of every row.
                short numberOfColumns = (short)listView.Items[0].SubItems.Count;

                ListViewItem[] tempArray = new ListViewItem[itemMaximum];

                // A slot counts as empty while its text in indexColumn still holds this marker.
                string decimalString = "%&";

                for (int i = 0; i < itemMaximum; i++)
                {
                    tempArray[i] = new ListViewItem();
                    tempArray[i].Text = decimalString;
                    // A new ListViewItem already has one sub-item for its Text, so each temporary
                    // row has one sub-item more than the source rows; CloneListViewItem copies
                    // Count - 1 of them, so the extra one keeps "%&".
                    for (uint j = (uint)numberOfColumns; j > 0; j--)
                    {
                        tempArray[i].SubItems.Add(decimalString);
                    }
                }

                int counterDouble = 0;
                int counterDate = 0;

                for (int i1 = 0; i1 < itemMaximum; i1++)
                {
                    for (int i2 = 0; i2 < itemMaximum; i2++)
                    {
                        string string1;
                        string string2;

                        // For descending order the operands are swapped, so the same "less than"
                        // test places larger values first.
                        if (ascending == true)
                        {
                            string1 = listView.Items[i1].SubItems[indexColumn].Text;
                            string2 = tempArray[i2].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            string1 = tempArray[i2].SubItems[indexColumn].Text;
                            string2 = listView.Items[i1].SubItems[indexColumn].Text;
                        }
                        // The empty test reads the slot text before the decimal translation below
                        // changes the copies.
                        string ifEmpty = tempArray[i2].SubItems[indexColumn].Text;

                        if (tryDouble == true)
                        {
                            // Both strings are rewritten to the separator in strDecimal before
                            // parsing; only these local copies change, so the rows keep their
                            // shown text.
                            try
                            {
                                //Translation decimal symbol:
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
                                //Test:
                                if (i2 == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                //Do not keep trying if it's not working:
                                counterDouble = counterDouble + 1;
                                // Numeric comparison is given up after the third failed parse.
                                // Failures are counted once per row, at its first comparison.
                                tryDouble = (counterDouble <= 2 ? tryDouble : false);
                            }
                        }
                        // Dates are tested once per source row, at its first comparison, and after
                        // the third failing row dates are no longer tried, as with numbers above.
                        if (tryDate == true && i2 == 0)
                        {
                            try
                            {
                                DateTime dateTest = Convert.ToDateTime(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                //Do not keep trying if it's not working:
                                counterDate = counterDate + 1;
                                tryDate = (counterDate <= 2 ? tryDate : false);
                            }
                        }

                        // The single & evaluates CompareStrings even against an empty slot; the
                        // second condition alone decides which branch such a slot takes.
                        if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 & ifEmpty != decimalString)
                        {
                            // Shifts the filled slots from i2 one step down, starting at the end.
                            // The last slot is still empty here, since at most i1 of the
                            // itemMaximum slots hold rows, so no placed row is overwritten.
                            for (int i3 = itemMaximum - 1; i3 > i2; i3 += -1)
                            {
                                CloneListViewItem(tempArray[i3], tempArray[i3 - 1]);
                            }

                            CloneListViewItem(tempArray[i2], listView.Items[i1]);

                            // Setting i2 past the end ends the inner loop once this row is placed.
                            i2 = itemMaximum + 1;
                        }
                        else if (ifEmpty == decimalString)
                        {
                            // The first empty slot is reached only when the row compares lower
                            // than none of the placed rows, so it goes after all of them.
                            CloneListViewItem(tempArray[i2], listView.Items[i1]);

                            i2 = itemMaximum + 1;
                        }
                    }
                }

                //Clear and sort listView:
                listView.Items.Clear();
                // The rows added back are the temporary copies, not the original ListViewItem
                // objects.
                for (int i = 0; i < itemMaximum; i++)
                {
                    listView.Items.Add(tempArray[i]);
                }

                this.Cursor = Cursors.Default;
            }
        }
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                // Only Text and sub-item texts are copied from item2 into item1; item1 keeps all
                // its other properties.
                item1.Text = item2.Text;
                // SubItems[0] is the Text sub-item, so its text is set twice. If item2 has fewer
                // sub-items, the exception ends the copy early and is ignored, leaving the rest of
                // item1 unchanged.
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
        /// The result is negative, zero or positive, like String.Compare. If a number parse fails,
        /// dates are tried next when tryDate is set, then text.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            //Sort number and date:

            if (tryDouble == true)
            {
                // Both strings must parse for a numeric result, using the current culture.
                // Example: "9" against "10" gives -1 here, whereas the text fallback would put
                // "10" first.
                try
                {
                    double number1 = Convert.ToDouble(string1);
                    double number2 = Convert.ToDouble(string2);

                    if (number1 < number2)
                    {
                        return -1;
                    }
                    else if (number1 > number2)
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
                    // If only one of the two strings is a date, the exception falls through to the
                    // text comparison.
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

            //Default:
            return (short)String.Compare(string1, string2);
        }
        /// <summary>
        /// Passes tryDate as false, so with this overload values compare as numbers or as text,
        /// never as dates.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble)
        {
            //Sort number and date:

            return CompareStrings(string1, string2, tryDouble, false);
        }
        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Tests strCheck against a list of patterns separated by ';' or '|' and returns true
            // at the first match; comparisons are ordinal and case-sensitive. A blank strCheck or
            // pattern list gives false.
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                string[] strArray;
                int i;

                //Count substrings:
                int lenghtArray = 1;
                // The count skips the last character, so a trailing separator adds no entry.
                // Example: "ab%;x|%cd" has two separators and gives three entries.
                for (i = 0; i <= strSubStrings.Length - 2; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        lenghtArray = lenghtArray + 1;
                    }
                }

                //Set array:
                strArray = new string[lenghtArray];
                for (i = 0; i < strArray.Length; i++)
                {
                    strArray[i] = "";
                }

                short j = 0;
                short startPosition = 0;

                //Add remaining strings:
                strSubStrings = strSubStrings + ";;";
                // The appended ";;" closes the last pattern with a separator so the loop stores it
                // too, and the break stops once every entry is filled. Example: "ab%;x|%cd;;"
                // yields "ab%", "x" and "%cd", each trimmed.
                for (i = 0; i <= strSubStrings.Length - 2; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        strArray[j] = strSubStrings.Substring(startPosition, i - startPosition).Trim();
                        startPosition = (short)(i + 1);
                        j = (short)(j + 1);

                        if (j == strArray.Length)
                        {
                            break;
                        }
                    }
                }

                //Check in order:
                for (i = 0; i < strArray.Length; i++)
                {
                    // A lone "%" accepts any non-blank strCheck.
                    if (strArray[i] == "%")
                    {
                        return true;
                    }
                    else if (strArray[i].Replace("%", "").Length > 0 && strArray[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        // Patterns whose text without '%' is empty or longer than strCheck are
                        // skipped above. Only a leading or trailing '%' acts as a wildcard; a
                        // pattern with '%' only inside, such as "a%b", matches none of the cases
                        // here.
                        if (!strArray[i].Contains("%") && strArray[i] == strCheck)                  //Default string.
                        {
                            return true;
                        }
                        else if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%" && strArray[i].Substring(0, 1) == "%")  //Any characters before and after.
                        {
                            // "%voice%" keeps "voice" and matches any strCheck containing it.
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 2);

                            if (strCheck.Contains(strArray[i]) || strCheck == strArray[i])
                            {
                                return true;
                            }
                        }
                        else if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%")                               //Any characters after.
                        {
                            // "Inv%" keeps "Inv" and matches "Invoice 12" by its first three
                            // characters.
                            strArray[i] = strArray[i].Substring(0, strArray[i].Length - 1);

                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string check = strArray[i];

                                if (strCheck.Substring(0, check.Length) == check)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strArray[i].Substring(0, 1) == "%")                                                    //Any characters before.
                        {
                            // "%12" keeps "12" and matches any strCheck ending in "12".
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 1);

                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string check = strArray[i];

                                if (strCheck.Substring(strCheck.Length - strArray[i].Length, check.Length) == check)
                                {
                                    return true;
                                }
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

        //Create OCR-number :
        string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // When OCR is on, the three parts are joined by their order settings 1, 2 and 3; a
            // part whose order is none of these is left out, and parts sharing an order follow
            // customer, bill, organisation.
            if (!ocrUse) //If not used.
            {
                return "0";
            }
            else
            {
                string strOCR = "";

                if (ocrCustomerNumberOrder == 1)
                {
                    strOCR = strOCR + customerNumber;
                }
                if (ocrBillNumberOrder == 1)
                {
                    strOCR = strOCR + billNumber;
                }
                if (ocrOrganisationNumberOrder == 1)
                {
                    strOCR = strOCR + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 2)
                {
                    strOCR = strOCR + customerNumber;
                }
                if (ocrBillNumberOrder == 2)
                {
                    strOCR = strOCR + billNumber;
                }
                if (ocrOrganisationNumberOrder == 2)
                {
                    strOCR = strOCR + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 3)
                {
                    strOCR = strOCR + customerNumber;
                }
                if (ocrBillNumberOrder == 3)
                {
                    strOCR = strOCR + billNumber;
                }
                if (ocrOrganisationNumberOrder == 3)
                {
                    strOCR = strOCR + organisationNumber;
                }

                //Fill up and remove:
                if (strOCR.Length < minimumOcrNumber)
                {
                    // Padding first takes characters from fillOcrNumber, at most as many as it
                    // has, and then zeros until minimumOcrNumber is reached.
                    short fillLength = (short)(minimumOcrNumber - strOCR.Length);
                    if (fillLength > fillOcrNumber.Length)
                    {
                        fillLength = (short)fillOcrNumber.Length;
                    }
                    strOCR = strOCR + fillOcrNumber.Substring(0, fillLength);
                }

                if (strOCR.Length < minimumOcrNumber)
                {
                    string zeroes = "0000000000000000000000000000000000000000";
                    // The zeros come from a 40-character string, so this step can add at most 40.
                    strOCR = strOCR + zeroes.Substring(0, minimumOcrNumber - strOCR.Length);
                }

                //Remove ending of OCRnumber:
                short tempShort = maximumOcrNumber;
                // Characters beyond maximumOcrNumber are cut off from the end.
                if (strOCR.Length > tempShort)
                {
                    strOCR = strOCR.Substring(0, tempShort);
                }

                //Add length number:
                string strLenght = Convert.ToString(strOCR.Length);
                // The length digit is the only digit below 10 and the last digit for lengths 10 to
                // 99. It describes the final length, since two characters are dropped and two
                // added afterwards.
                if (strLenght.Length > 1)
                {
                    strLenght = strLenght.Substring(1, 1);
                }

                // Example: customer "1234" at order 1, bill "5678" at order 2, minimum 10, maximum
                // at least 10, empty fill: "1234567800", length 10 gives "0", this leaves
                // "123456780", GetLuhn adds "6", result "1234567806".
                strOCR = strOCR.Substring(0, strOCR.Length - 2);
                strOCR = strOCR + strLenght;

                //Add luhn-number:
                return strOCR + GetLuhn(strOCR);
            }
        }

        //Removes all invalid path symbols with: boolean if file or path.
        string RemoveInvalidPathChar(string path, bool fileName)
        {
            //Characters that cannot be in path or file string:
            path = path.Replace("'", "");
            // Apostrophes and asterisks go in both modes; path mode keeps ':', '\' and '/', so
            // drive letters and separators survive.
            path = path.Replace("*", "");

            // With fileName true the separator and reserved characters go as well. Example:
            // "a/b:c?.txt" becomes "abc.txt".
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
        bool ValidPath(string path, bool createPath)
        {
            //Can create directory with this.
            if (Directory.Exists(path))
            {
                // An existing directory passes without any prompt.
                return true;
            }
            //If path is not existing:
            if (createPath == true)
            {
                string message;
                // The text follows selectedLanguage; any value other than "en", "no", "de" and
                // "fi" falls to the last branch, and the messages below follow the same pattern.
                if (selectedLanguage == "en")
                {
                    message = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else  if (selectedLanguage == "fi")
                {
                    message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                // Answering No returns false and creates nothing; the caption comes from
                // GetMessageTitle.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    // After a successful CreateDirectory, control falls through to the final
                    // return true.
                    Directory.CreateDirectory(path);
                }
                catch (Exception)
                {
                    string message2;
                    if (selectedLanguage == "en")
                    {
                        message2 = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message2 = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message2 = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message2 = "Hakemistoa ei voitu luoda.";
                    }
                    else {
                        message2 = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(message2, GetMessageTitle(message2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                // Without createPath a missing directory is reported as invalid with a message
                // box, and false is returned.
                string message;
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

                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        bool CreatePath(string path)
        {
            // Gives the same results as ValidPath with createPath true, but with no prompt or
            // message: true when the directory exists or was created, false when CreateDirectory
            // throws.
            if (Directory.Exists(path))
            {
                return true;
            }
            else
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

        void SortComboBox(ComboBox comboBox, bool ascending)
        {
            //Sort specific number or date to correct order.
            bool tryDouble = true;
            bool tryDate = true;

            // Same insertion sort as SortListView, holding each item's ToString text in a string
            // array.
            short numberOfRows = (short)comboBox.Items.Count;

            if (numberOfRows >= 1)
            {
                string[] tempArray = new string[numberOfRows];

                string decimalString = "%&";

                for (int i = 0; i < numberOfRows; i++)
                {
                    // "%&" marks an unfilled slot, as in SortListView.
                    tempArray[i] = decimalString;
                }

                int counterDouble = 0;
                int counterDate = 0;

                for (int i1 = 0; i1 < numberOfRows; i1++)
                {
                    for (int i2 = 0; i2 < numberOfRows; i2++)
                    {
                        string string1;
                        string string2;

                        if (ascending == true)
                        {
                            string1 = comboBox.Items[i1].ToString();
                            string2 = tempArray[i2];
                        }
                        else
                        {
                            string1 = tempArray[i2];
                            string2 = comboBox.Items[i1].ToString();
                        }
                        string ifEmpty = tempArray[i2];

                        if (tryDouble == true)
                        {
                            try
                            {
                                //Translation decimal symbol:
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
                                //Test:
                                if (i2 == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                //Do not keep trying if it's not working:
                                counterDouble = counterDouble + 1;
                                tryDouble = (counterDouble <= 2 ? tryDouble : false);
                            }
                        }
                        if (tryDate == true)
                        {
                            try
                            {
                                DateTime dateTest = Convert.ToDateTime(string1);
                            }
                            catch (Exception)
                            {
                                //Do not keep trying if it's not working:
                                counterDate = counterDate + 1;
                                tryDate = (counterDate <= 2 ? tryDate : false);
                            }
                        }

                        // The three-argument overload compares as numbers or as text only.
                        if (CompareStrings(string1, string2, tryDouble) < 0 & ifEmpty != decimalString)
                        {
                            //Move down pointer:
                            for (int pointer = numberOfRows - 1; pointer > i2; pointer += -1)
                            {
                                // Plain strings are moved by assignment; the last slot is still
                                // empty here, as in SortListView.
                                tempArray[pointer] = tempArray[pointer - 1];
                            }
                            //Move pointer to position:
                            tempArray[i2] = comboBox.Items[i1].ToString();

                            i2 = numberOfRows + 1;
                        }
                        else if (ifEmpty == decimalString)
                        {
                            tempArray[i2] = comboBox.Items[i1].ToString();

                            i2 = numberOfRows + 1;
                        }
                    }
                }

                //Clear and sort comboBox:
                comboBox.Items.Clear();
                // The box is refilled with the ToString texts, so items that were other objects
                // come back as strings.
                for (int i = 0; i < numberOfRows; i++)
                {
                    comboBox.Items.Add(tempArray[i]);
                }
            }
        }
        int CountWords(string phrase, string divider)
        {
            //Remove trailing and ending blanks:
            phrase = phrase.Trim();

            // Counts single characters equal to divider, plus one, so a divider longer than one
            // character never matches. A blank phrase gives 1, and "a;b;;c" with ";" gives 4.
            int counter = 0;
            for (int i = 0; i < phrase.Length; i++)
            {
                if (phrase.Substring(i, 1) == divider)     //If divider in phrase.
                {
                    counter = counter + 1;
                }
            }

            //Default:
            return counter + 1;
        }
        int CountWords(string phrase)
        {
            //Remove trailing and ending blanks:
            phrase = phrase.Trim();

            // Unlike the overload with a divider, a blank phrase counts as no words. Each single
            // space counts, so "a  b" with two spaces gives 3.
            if (phrase == "")
            {
                return 0;
            }
            int counter = 0;
            for (int i = 0; i < phrase.Length; i++)
            {
                if (phrase.Substring(i, 1) == " ")     //If 'Space' in phrase.
                {
                    counter = counter + 1;
                }
            }

            //Default:
            return counter + 1;
        }
        string[] GetWords(string phrase, string divider)
        {
            //Remove trailing and ending blanks:
            phrase = phrase.Trim();

            // The array gets one entry per divider plus one, counted on the same trimmed phrase;
            // an empty phrase keeps its single "" entry.
            short numberOfWords = (short)CountWords(phrase, divider);
            if (numberOfWords == 0)
            {
                string[] returnToSender = new string[1];
                returnToSender[0] = "";
                return returnToSender;
            }
            string[] words = new string[numberOfWords];

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = "";
            }

            // wordLength starts at -1 and grows by one per character, so at index i it equals i -
            // startPosition, the length of the text before the divider.
            int wordLength = -1;
            int startPosition = 0;
            int currentWord = 0;

            // The last word is added after the loop.
            for (int i = 0; i < phrase.Length; i++)
            {
                wordLength = wordLength + 1;

                if (phrase.Substring(i, 1).Contains(divider))     //If divider.
                {
                    if (wordLength >= 0)
                    {
                        // Each word is trimmed, and empty words between adjacent dividers are kept
                        // as "". Example: "a; b;c" with ";" gives "a", "b" and "c".
                        words[currentWord] = phrase.Substring(startPosition, wordLength);
                        words[currentWord] = words[currentWord].Trim();
                        currentWord = currentWord + 1;
                    }

                    if (currentWord == CountWords(phrase, divider))
                    {
                        return words;
                    }

                    startPosition = i + 1;
                    wordLength = -1;

                }
            }

            //Add last word if any left:
            if (phrase.Length > 0)
            {
                // After a trailing divider startPosition equals phrase.Length and wordLength is
                // -1, so the last entry is "".
                words[currentWord] = phrase.Substring(startPosition, wordLength + 1).Trim();
            }

            return words;
        }
        string[] GetWords(string phrase)
        {
            //Remove trailing and ending blanks:
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            int wordLength;
            int i;

            // The array size comes from CountWords, so it counts doubled spaces as extra
            // entries. A zero-length word is not stored, and those slots are cut off at the end.
            string[] words = new string[CountWords(phrase)];

            wordLength = 0;

            int startPosition = 0;

            i = 0;

            // The loop starts at index 1 because a trimmed phrase cannot begin with a space;
            // wordLength equals j - startPosition.
            for (int j = 1; j < phrase.Length; j++)
            {
                wordLength = wordLength + 1;

                // Only the space character separates words; tabs and other whitespace stay inside
                // a word, and words are not trimmed.
                if (phrase.Substring(j, 1).Contains(" "))     //If space.
                {
                    // A space right after another gives wordLength 0 and stores nothing. Example
                    // "a  b c": "a" at index 1, nothing at 2, "b" at 4, then "c" after the loop;
                    // the four slots shrink to three.
                    if (wordLength != 0)
                    {
                        words[i] = phrase.Substring(startPosition, wordLength);
                        i = i + 1;
                    }

                    if (i == CountWords(phrase))
                    {
                        return words;
                    }

                    startPosition = j + 1;
                    wordLength = -1;
                }
            }
            //Add last word if any left:
            words[i] = phrase.Substring(startPosition, wordLength + 1);
            Array.Resize(ref words, i + 1);

            return words;
        }

        UserAccess ConvertToUserAccess(short i)
        {
            // Maps 0, 1 and 2 to None, Limited and Full; any other value shows an English error
            // box and yields None.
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
            else {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        int CountServerStrings(string phrase)
        {
            //Remove trailing and ending blanks:
            phrase = phrase.Trim();

            // Counts ';' in the trimmed phrase plus one, so a blank phrase counts 1 and "a;;b"
            // counts 3.
            int counter = 0;
            for (int i = 0; i < phrase.Length; i++)
            {
                if (phrase.Substring(i, 1) == ";")          //If semicolon in phrase.
                {
                    counter = counter + 1;
                }
            }

            //Default:
            return counter + 1;
        }
        /// <summary>
        /// This splits a ';'-separated list of servers and trims each item. An empty input gives an
        /// empty array.
        /// </summary>
        string[] GetServerStringArray(string phrase)
        {
            //Remove trailing and ending blanks:
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int wordLength;
            int i;
            // Unlike GetWords, a piece is stored at every semicolon, so blank entries stay as "".
            // Example "a; ;b" gives "a", "" and "b"; "a;" gives "a" and "".
            string[] strServers = new string[CountServerStrings(phrase)];

            wordLength = 0;

            int startPosition = 0;

            i = 0;

            // Scanning starts at index 1 with wordLength equal to j - startPosition, as in
            // GetWords.
            for (int j = 1; j < phrase.Length; j++)
            {
                wordLength = wordLength + 1;

                if (phrase.Substring(j, 1).Contains(";"))     //If semicolon.
                {
                    if (wordLength >= 0)
                    {
                        strServers[i] = phrase.Substring(startPosition, wordLength);
                        strServers[i] = strServers[i].Trim();
                        i = i + 1;
                    }

                    if (i == CountServerStrings(phrase))
                    {
                        return strServers;
                    }

                    startPosition = j + 1;
                    wordLength = -1;
                }
            }
            //Add last word if any left:
            strServers[i] = phrase.Substring(startPosition, wordLength + 1).Trim();

            return strServers;
        }
    }
}
