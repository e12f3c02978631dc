/*
 * Helpers for the VerificationList form that check and write its binary data files, build and
 * verify Luhn check digits, sort list controls in place, match wildcard patterns and split
 * delimited text. The file probes and the settings writer use the length-prefixed strings of
 * BinaryReader and BinaryWriter, so the first string in a file decides whether it passes as a
 * users or settings file. CreateOCR joins the configured numbers and pads or cuts them to the
 * configured bounds. It then ends the result with a length digit and a GetLuhn digit, and the
 * whole string passes CheckLuhn. Both sort methods run an insertion sort into a scratch array
 * using CompareStrings, then replace the control's items with that array. Behaviour depends on
 * form fields set elsewhere, such as strDecimal, selectedLanguage, mainDirectory and the ocr
 * fields.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.IO.Ports;
using System.Net.Mail;

namespace Ekonomi
{
    public partial class VerificationList : Form
    {
        // User
        //usersTest/LoadUsersTest is used to test if it is a valid 'Usersxxxx.bin' file
        private bool LoadUsersTest(string fileName)
        {
            // Checks whether the file opens and begins with the length-prefixed string "Users", as
            // written by BinaryWriter.Write(string). The file is only read. Any exception while
            // opening or reading returns false instead of propagating, for example a missing file
            // or a stream too short to hold the prefix and text.
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader br = new BinaryReader(fileStream);
                // The match is exact and case-sensitive, so a leading string such as "Users2" or
                // "users" fails.
                if (br.ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }


                fileStream.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor itself threw, fileStream is still null and Close
                // throws NullReferenceException. The inner catch swallows that, so the method
                // still returns false.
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

        //settingsTest/LoadSettingsTest is used to test if it is a valid 'Settingsxxxx.bin' file
        private bool LoadSettingsTest(string fileName)
        {
            // Same check as LoadUsersTest, except that only the first eight characters of the
            // leading string must be "Settings", so any text after them is accepted.
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader br = new BinaryReader(fileStream);
                // A leading string shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, and the catch below turns that into false.
                if (br.ReadString().Substring(0, 8) != "Settings")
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

        // fileSettings
        private bool LoadFileSettings()
        {
            return true;
        }

        private bool SaveFileSettings()
        {
            // mainDirectory is joined with no separator added, so it must already end with one.
            // FileMode.Create truncates any existing Ekonomi.bin.
            var fileStream = new FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            var bw = new BinaryWriter(fileStream);
            try
            {
                // Two length-prefixed strings are written in this order: the flag as the text
                // "True" or "False", then the file name. Reading them back must follow the same
                // order and parse the first as text.
                bw.Write(System.Convert.ToString(useAdvancedFileSettings));
                bw.Write(fileNameFileSettings);

            }
            catch (Exception)
            {
                return false;
            }

            fileStream.Close();

            return true;
        }

        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // A null or empty name gives "" whatever the extension, and an empty extension returns
            // the name untouched.
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // Every dot is stripped from the extension, so ".bin" and "bin" both give "bin", while
            // "tar.gz" becomes "targz".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // The cut happens at the first dot anywhere in the string, including a dot in a
                // directory part. Example: "report.old.txt" with "bin" gives "report.bin", and
                // with removeOtherExtensions false it gives "report.old.txt.bin".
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

        //CheckLuhn checks the control sum of a string of caracters with luhns algorithm 
        //E.g. for checking the control sum of a billNumber
        //CheckLuhn return true if the control sum is valid (equal to the endnumber)
        private bool CheckLuhn(string strValue)
        {
            // The input includes its check digit as the last character. Digits are weighted 1, 2,
            // 1, 2 from the right, and a weighted value above 9 adds its digit sum (value minus
            // 9). Example "1230": 0*1 + 3*2 + 2*1 + 1*2 = 10, which ends in 0, so the check
            // passes.
            bool returnValue = true;
            short factor;
            short total = 0;
            short temptotal = 0;
            factor = 1;

            // Dashes and spaces are removed first, so grouped numbers such as "12-30" are checked
            // as "1230".
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;

            for (int i = length; i > 0; i--)
            {
                try
                {

                    // Any other non-digit character makes Convert.ToInt16 throw, and the whole
                    // check returns false.
                    temptotal = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor);

                }

                catch (Exception)
                {
                    return false;
                }

                if (temptotal > 9)
                {
                    total = (short)(total + temptotal - 9);
                }
                else
                {
                    total = (short)(temptotal + total);
                }


                factor = (short)(factor + 1);

                if (factor == 3)
                {
                    factor = 1;
                }
            }


            // returnValue is still true here, so the test is whether the last decimal digit of the
            // sum is 0. An empty input leaves total at 0 and passes.
            if (System.Convert.ToString(total).EndsWith("0") == returnValue)
            {
                return true;
            }

            return false;
        }

        private string GetLuhn(string strValue)
        {
            // Computes the digit that CheckLuhn accepts when it is appended. Weighting starts at 2
            // on the rightmost digit because that digit moves one place left once the check digit
            // follows. Example "123": 3*2 + 2*1 + 1*2 = 10, whose last digit is 0; 10 - 0 = 10
            // folds to "0", and CheckLuhn("1230") then holds.
            short factor;
            short total = 0;
            short temptotal = 0;
            short returnvalue;
            string tempString;

            factor = 2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;

            for (int i = length; i > 0; i--)
            {
                try
                {
                    temptotal = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor);
                }

                catch (Exception)
                {
                    // A non-digit character yields the letter "E" instead of a digit, and callers
                    // that append the result end with "E".
                    return "E";
                }

                if (temptotal > 9)
                {
                    total = (short)(total + temptotal - 9);
                }
                else
                {
                    total = (short)(temptotal + total);
                }

                factor = (short)(factor + 1);

                if (factor == 3)
                {
                    factor = 1;
                }
            }

            // Only the last decimal digit of the sum is used. 10 minus that digit lies in 1..10,
            // and 10 is folded to 0 below.
            tempString = System.Convert.ToString((short)total);
            tempString = tempString.Substring(tempString.Length - 1, 1);
            returnvalue = (short)(10 - System.Convert.ToInt16(tempString));

            if (returnvalue == 10)
            {
                returnvalue = 0;
            }

            return System.Convert.ToString(returnvalue);
        }

        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            // Sorts the rows by the text in column indexColumn with an insertion sort into a
            // separate array of placeholder rows, then refills the list from that array. Each
            // source row goes into the first filled slot it compares below, shifting later slots
            // right, or else into the first empty slot. Rows with equal keys therefore keep their
            // original order. Work grows with the square of the row count.
            short numColumns;
            ListViewItem[] tempListViewItems;
            int numRows = listView.Items.Count;
            int a, b, c;
            bool tryDouble = true;
            bool tryDate = true;
            string string1, string2, tempString, currentString;

            if (numRows < 1)
            {
                return;
            }

            // The column count is taken from the first row only, so indexColumn must be a valid
            // subitem index in every row.
            numColumns = (short)listView.Items[0].SubItems.Count;
            tryDouble = true;
            tryDate = true;

            //Temporaerlistview som vi sorterer
            listView.Sorting = SortOrder.None;

            // The wait cursor is put back only by the last statement of the method.
            this.Cursor = Cursors.WaitCursor;

            // "%&" marks a slot that is not yet filled, so a cell whose text is exactly "%&" is
            // treated like an empty slot.
            tempString = "%&";
            tempListViewItems = new ListViewItem[numRows];

            for (b = 0; b < numRows; b++)
            {
                tempListViewItems[b] = new ListViewItem();
                tempListViewItems[b].Text = tempString;

                // Each placeholder gets numColumns subitems besides the one ListViewItem always
                // keeps for Text, one more than a source row has. CloneListViewItem copies all but
                // the target's last subitem, so every source column is transferred.
                for (int k = numColumns; k > 0; k--)
                {
                    tempListViewItems[b].SubItems.Add(tempString);
                }
            }

            int doubleUnsortableErrors = 0;
            int dateUnsortableErrors = 0;

            for (a = 0; a < numRows; a++)
            {
                for (b = 0; b < numRows; b++)
                {
                    // For descending order the operands swap, so "source below slot" becomes "slot
                    // below source", and the same insertion rule yields reverse order.
                    if (ascending == true)
                    {
                        string1 = listView.Items[a].SubItems[indexColumn].Text;
                        string2 = tempListViewItems[b].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        string2 = listView.Items[a].SubItems[indexColumn].Text;
                        string1 = tempListViewItems[b].SubItems[indexColumn].Text;
                    }

                    // currentString keeps the raw slot text, because string1 and string2 may be
                    // rewritten by the separator replacement below.
                    currentString = tempListViewItems[b].SubItems[indexColumn].Text;


                    // Decimal separators are rewritten toward strDecimal only in the compared
                    // copies; the cell text copied into the result is unchanged. Example with
                    // strDecimal ",": "1.5" is compared as "1,5".
                    if (tryDouble == true)
                    {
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

                            // The parse test runs only when b is 0, so each source row adds at
                            // most one failure. After three failing rows, number comparison is
                            // dropped for the rest of the sort, including for rows already placed.
                            if (b == 0)
                                System.Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch (Exception)
                        {
                            doubleUnsortableErrors = doubleUnsortableErrors + 1;
                            if (doubleUnsortableErrors > 2)
                            {
                                tryDouble = false;
                            }
                        }
                    }

                    // Dates use the same three-failure rule. While either flag holds,
                    // CompareStrings tries that type first and falls back to text for any pair
                    // that does not parse.
                    if (tryDate == true && b == 0)
                    {
                        try
                        {
                            DateTime dt1 = System.Convert.ToDateTime(ascending ? string1 : string2);
                        }
                        catch (Exception)
                        {
                            dateUnsortableErrors = dateUnsortableErrors + 1;
                            if (dateUnsortableErrors > 2)
                            {
                                tryDate = false;
                            }
                        }
                    }

                    // Insertion shifts slots b onward one place right, copies the source row into
                    // slot b, and sets b past the end to leave the inner loop. The content of the
                    // last slot is overwritten, but it is still a placeholder, since only a rows
                    // have been placed.
                    if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 && currentString != tempString)
                    {
                        for (c = numRows - 1; c > b; c--)
                        {
                            CloneListViewItem(tempListViewItems[c], tempListViewItems[c - 1]);
                        }

                        CloneListViewItem(tempListViewItems[b], listView.Items[a]);

                        b = numRows + 1;
                    }
                    //If the first row is empty
                    else if (currentString == tempString)
                    {
                        // The first empty slot means the source row compares at or above every row
                        // placed so far, so it is appended there.
                        CloneListViewItem(tempListViewItems[b], listView.Items[a]);
                        b = numRows + 1;
                    }
                }

            }

            // Only text moves into the new items. Other state of the original rows, such as Tag,
            // colours, check marks or selection, does not carry over.
            listView.Items.Clear();

            for (c = 0; c < numRows; c++)
            {
                listView.Items.Add(tempListViewItems[c]);
            }

            this.Cursor = Cursors.Default;
        }

        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // Copies item2's Text and the text of subitems 0 through item1.SubItems.Count-2 into
            // item1, where subitem 0 is the item text itself. An exception, for example item2
            // having fewer subitems, stops the copy silently and leaves the remaining target
            // subitems as they were.
            int a;

            try
            {
                //Clone an item
                item1.Text = item2.Text;

                for (a = 0; a < item1.SubItems.Count - 1; a++)
                {
                    item1.SubItems[a].Text = item2.SubItems[a].Text;
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Returns -1, 0 or 1 for numbers and dates, otherwise the culture-aware String.Compare
        /// result. If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double d1 = System.Convert.ToDouble(string1);
                    double d2 = System.Convert.ToDouble(string2);


                    if (d1 < d2)
                    {
                        return -1;
                    }

                    if (d1 > d2)
                    {
                        return 1;
                    }

                    // Equal numbers return 0 without trying dates or text, so "1.0" and "1" tie.
                    return 0;
                }
                catch (Exception)
                {
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime date1 = System.Convert.ToDateTime(string1);
                    DateTime date2 = System.Convert.ToDateTime(string2);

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


            // The cast keeps the sign of String.Compare, and the sort methods test only that sign.
            return (short)System.String.Compare(string1, string2);

        }

        private short CompareStrings(string string1, string string2, bool tryDouble)
        {

            // This overload compares as numbers or as text only; dates are never tried through it,
            // and SortComboBox uses it.
            return CompareStrings(string1, string2, tryDouble, false);
        }

        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Patterns in strSubStrings are separated by ';' or '|'. A pattern matches the whole
            // trimmed strCheck, or works as a prefix with '%' at its end, a suffix with '%' at its
            // start, or a substring with '%' at both ends. Comparisons are ordinal and
            // case-sensitive, and a blank strCheck or pattern list returns false.
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();

                int numSubStrings = 1;
                // Counting stops before the last character, so a trailing separator adds no slot.
                // Example: "a;b;" gives 2.
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        numSubStrings = numSubStrings + 1;
                    }
                }
                short wordsFound;

                string[] strArray = new string[numSubStrings];
                for (int i = 0; i < strArray.Length; i++)
                {
                    strArray[i] = "";
                }

                wordsFound = 0;
                short strStart = 0;
                // The appended ";;" ends the final pattern with a separator so the split loop
                // stores it, and the break stops once every slot is filled. Example: "abc%|%xyz"
                // splits into "abc%" and "%xyz".
                strSubStrings = string.Concat(strSubStrings, ";;");
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        strArray[wordsFound] = strSubStrings.Substring(strStart, i - strStart).Trim();
                        strStart = (short)(i + 1);
                        wordsFound = (short)(wordsFound + 1);
                        if (wordsFound == strArray.Length)
                        {
                            break;
                        }
                    }
                }


                for (int i = 0; i < strArray.Length; i++)
                {
                    // A lone "%" matches any non-blank strCheck.
                    if (strArray[i] == "%")
                    {
                        return true;
                    }

                    // A pattern is skipped when its text without '%' is empty or longer than
                    // strCheck, so "%%" matches nothing.
                    if (strArray[i].Replace("%", "").Length > 0 && strArray[i].Replace("%", "").Length <= strCheck.Length)
                    {

                        // A pattern with no '%' must equal the whole trimmed strCheck.
                        if (!strArray[i].Contains("%") && strArray[i] == strCheck)
                        {
                            return true;
                        }

                        // Example: "%bc%" against "abcd" checks that "bc" occurs inside, which it
                        // does. A '%' only in the middle, as in "a%c", fits none of these
                        // branches.
                        if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%" && strArray[i].Substring(0, 1) == "%")
                        {
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 2);
                            if (strCheck.Contains(strArray[i]) || strCheck == strArray[i])
                                return true;
                        }
                        else if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%")
                        {
                            // Example: "ab%" against "abcd" compares the first two characters and
                            // matches.
                            strArray[i] = strArray[i].Substring(0, strArray[i].Length - 1);
                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string s1 = strArray[i];

                                if (strCheck.Substring(0, s1.Length) == s1)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strArray[i].Substring(0, 1) == "%")
                        {
                            // Example: "%cd" against "abcd" compares the last two characters and
                            // matches.
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 1);
                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string s1 = strArray[i];

                                if (strCheck.Substring(strCheck.Length - strArray[i].Length, s1.Length) == s1)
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

        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // Joins the three numbers in the order set by ocrCustomerNumberOrder,
            // ocrBillNumberOrder and ocrOrganisationNumberOrder: 1 goes first, 2 next and 3 last.
            // A number with any other order value is left out, and equal order values keep
            // customer before bill before organisation. When ocrUse is off the result is just "0".
            if (ocrUse == false)
            {
                return "0";
            }

            string OCR = "";

            if (ocrCustomerNumberOrder == 1)
            {
                OCR = OCR + customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                OCR = OCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                OCR = OCR + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                OCR = OCR + customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                OCR = OCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                OCR = OCR + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                OCR = OCR + customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                OCR = OCR + billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                OCR = OCR + organisationNumber;
            }

            // Short results are padded up to minimumOcrNumber, first with leading characters of
            // fillOcrNumber, never more than its length, then with zeros in the next step.
            if (OCR.Length < minimumOcrNumber)
            {
                short diff;
                diff = (short)(minimumOcrNumber - OCR.Length);
                if (diff > fillOcrNumber.Length)
                {
                    diff = (short)fillOcrNumber.Length;
                }
                OCR = OCR + fillOcrNumber.Substring(0, diff);
            }

            if (OCR.Length < minimumOcrNumber)
            {
                string fillString;
                fillString = "0000000000000000000000000000000000000000";
                OCR = OCR + fillString.Substring(0, minimumOcrNumber - OCR.Length);
            }

            short maxLength;
            maxLength = maximumOcrNumber;

            // The cut to maximumOcrNumber comes before the last two characters are replaced, so
            // the final string keeps the cut length.
            if (OCR.Length > maxLength)
            {
                OCR = OCR.Substring(0, maxLength);
            }


            // Only the last digit of the length is kept: length 12 gives "2" and length 7 gives
            // "7".
            string strLength;
            strLength = System.Convert.ToString(OCR.Length);
            if (strLength.Length > 1)
            {
                strLength = strLength.Substring(1, 1);
            }


            // The last two characters give way to the length digit and the GetLuhn digit. Example:
            // customer "123" at order 1, bill "45" at order 2, organisation at order 0, minimum 8,
            // fill "9": "12345" becomes "123459", then "12345900", then "123459" plus "8", and
            // GetLuhn("1234598") adds "9" for "12345989".
            OCR = OCR.Substring(0, OCR.Length - 2);
            OCR = OCR + strLength;

            return OCR + GetLuhn(OCR);
        }

        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Apostrophes and asterisks are always removed. With fileName true, path separators,
            // the drive colon and the other characters Windows rejects in names are removed too,
            // so the result serves as one file name. Example: "a/b:c.txt" becomes "abc.txt".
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

        private bool ValidPath(string path, bool createPath)
        {
            // An existing directory returns true at once. Otherwise, with createPath, the user is
            // asked in selectedLanguage, and any unmatched value gets the last text. On yes the
            // directory is created; a no, or a failed creation after an error box, returns false.
            // Without createPath an invalid-path message is shown and false is returned, so every
            // miss involves a modal dialog.
            if (Directory.Exists(path))
            {
                return true;
            }

            if (createPath == true)
            {
                string strTemp;
                if (selectedLanguage == "en")
                {
                    strTemp = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strTemp = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strTemp = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strTemp = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strTemp = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                if (MessageBox.Show(this, strTemp, GetMessageTitle(strTemp), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    // Directory.CreateDirectory also creates any missing parent directories.
                    Directory.CreateDirectory(path);
                }
                catch (Exception)
                {
                    if (selectedLanguage == "en")
                    {
                        strTemp = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strTemp = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strTemp = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strTemp = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strTemp = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(strTemp, GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string strTemp;
                if (selectedLanguage == "en")
                {
                    strTemp = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strTemp = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strTemp = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strTemp = "Polku on virheellinen.";
                }
                else
                {
                    strTemp = "Sökvägen är ogiltig.";
                }

                MessageBox.Show(strTemp, GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            return true;
        }

        private bool CreatePath(string path)
        {
            // Does what the create branch of ValidPath does, but without any dialog. Parent
            // directories are created as needed, and any failure, such as an invalid path or
            // missing rights, returns false.
            if (Directory.Exists(path))
            {
                return true;
            }


            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            // Runs the same insertion sort as SortListView on the item strings. Items are put back
            // as their ToString() text, so objects of other types return as plain strings.
            short numRows;
            int a, b, c;
            bool tryDouble = true;
            bool tryDate = true;
            string string1, string2;
            string[] tempStrings;
            string tempString, currentString;

            numRows = (short)comboBox.Items.Count;

            if (numRows < 1)
            {
                return;
            }

            tryDouble = true;
            tryDate = true;

            tempString = "%&";
            tempStrings = new string[numRows];

            for (b = 0; b < numRows; b++)
            {
                tempStrings[b] = tempString;
            }

            int doubleUnsortableErrors = 0;
            int dateUnsortableErrors = 0;

            for (a = 0; a < numRows; a++)
            {
                for (b = 0; b < numRows; b++)
                {
                    if (ascending == true)
                    {
                        string1 = comboBox.Items[a].ToString();
                        string2 = tempStrings[b];
                    }
                    else
                    {
                        string2 = comboBox.Items[a].ToString();
                        string1 = tempStrings[b];
                    }

                    currentString = tempStrings[b];


                    // Uses the same separator rewriting and three-failure parse test as
                    // SortListView.
                    if (tryDouble == true)
                    {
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

                            if (b == 0)
                                System.Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch (Exception)
                        {
                            doubleUnsortableErrors = doubleUnsortableErrors + 1;
                            if (doubleUnsortableErrors > 2)
                            {
                                tryDouble = false;
                            }
                        }
                    }

                    if (tryDate == true)
                    {
                        try
                        {
                            DateTime dt1 = System.Convert.ToDateTime(string1);
                        }
                        catch (Exception)
                        {
                            dateUnsortableErrors = dateUnsortableErrors + 1;
                            if (dateUnsortableErrors > 2)
                            {
                                tryDate = false;
                            }
                        }
                    }

                    // The three-argument overload is used here, so items compare as numbers or as
                    // text, never as dates.
                    if (CompareStrings(string1, string2, tryDouble) < 0 && currentString != tempString)
                    {
                        for (c = numRows - 1; c > b; c--)
                        {
                            tempStrings[c] = tempStrings[c - 1];
                        }

                        // Insertion works as in SortListView: later slots shift right and the
                        // item's text goes into slot b.
                        tempStrings[b] = comboBox.Items[a].ToString();

                        b = numRows + 1;
                    }
                    //If the first row is empty
                    else if (currentString == tempString)
                    {
                        tempStrings[b] = comboBox.Items[a].ToString();
                        b = numRows + 1;
                    }
                }

            }

            comboBox.Items.Clear();

            for (c = 0; c < numRows; c++)
            {
                comboBox.Items.Add(tempStrings[c]);
            }
        }

        private int CountWords(string phrase, string divider)
        {
            // Counts divider characters in the trimmed phrase and adds one, so "" gives 1 and
            // "a,,b" gives 3. The divider is compared one character at a time, so only a
            // single-character divider is ever counted.
            phrase = phrase.Trim();
            int numDividers = 0;
            int lenghtOfString = phrase.Length;

            for (int i = 0; i < lenghtOfString; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    numDividers = numDividers + 1;
                }

            }

            return numDividers + 1;
        }

        private int CountWords(string phrase)
        {
            // Unlike the overload above, a blank phrase gives 0. Consecutive spaces each count, so
            // "a  b" gives 3; GetWords uses this as an upper bound and then shrinks its array.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int numDividers = 0;
            int lenghtOfString = phrase.Length;

            for (int i = 0; i < lenghtOfString; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    numDividers = numDividers + 1;
                }

            }

            return numDividers + 1;
        }

        private string[] GetWords(string phrase, string divider)
        {
            // Splits the trimmed phrase on the divider into CountWords slots and trims each part,
            // keeping "" for empty parts between adjacent dividers. Example: "a, b,,c" with ","
            // gives "a", "b", "" and "c".
            phrase = phrase.Trim();
            short words = (short)CountWords(phrase, divider);

            if (words == 0)
            {
                string[] emptyStrings;
                emptyStrings = new string[1];
                emptyStrings[0] = "";
                return emptyStrings;
            }

            string[] stringArray;
            stringArray = new string[words];

            for (int a = 0; a < stringArray.Length; a++)
            {
                stringArray[a] = "";
            }

            short foundDividers;
            short temp;
            short startPosition;
            foundDividers = 0;
            temp = -1;
            startPosition = 0;

            // temp is the length of the current word and is reset to -1 so the next step
            // makes it 0.
            for (int a = 0; a < phrase.Length; a++)
            {
                temp = (short)(temp + 1);
                // At a divider, temp holds the number of characters since the previous divider, or
                // 0 when two dividers are adjacent.
                if (phrase.Substring(a, 1).Contains(divider))
                {
                    if (temp >= 0)
                    {
                        stringArray[foundDividers] = phrase.Substring(startPosition, temp);
                        stringArray[foundDividers] = stringArray[foundDividers].Trim();
                        foundDividers = (short)(foundDividers + 1);
                    }

                    if (foundDividers == CountWords(phrase, divider))
                    {
                        return stringArray;
                    }

                    startPosition = (short)(a + 1);
                    temp = -1;
                }
            }

            // The last word runs from the last divider to the end and is trimmed like the
            // others.
            if ((foundDividers >= 1 && phrase.Length > 0) || phrase.Length >= 1)
            {
                // An empty phrase skips this and returns a single "".
                stringArray[foundDividers] = phrase.Substring(startPosition, temp + 1).Trim();
            }

            return stringArray;
        }

        private string[] GetWords(string phrase)
        {
            // Splits on single spaces, drops the empty pieces left by repeated spaces, and shrinks
            // the array to the words found. Example: "ab  c" sizes 3 slots and returns "ab" and
            // "c". Pieces are not trimmed, so tabs stay inside words.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }


            int temp;
            short wordsFound;
            string[] stringArray = new string[CountWords(phrase)];


            temp = 0;
            int startPosition = 0;
            wordsFound = 0;


            // The scan starts at index 1 with temp already counting index 0; after Trim, index 0
            // is never a space.
            for (int a = 1; a < phrase.Length; a++)
            {
                temp = (int)(temp + 1);
                if (phrase.Substring(a, 1).Contains(" "))
                {
                    // temp is 0 when this space directly follows another one, so there is nothing
                    // to store.
                    if (temp != 0)
                    {
                        stringArray[wordsFound] = phrase.Substring(startPosition, temp);
                        wordsFound = (short)(wordsFound + 1);
                    }

                    if (wordsFound == CountWords(phrase))
                    {
                        return stringArray;
                    }

                    startPosition = a + 1;
                    temp = -1;
                }
            }

            stringArray[wordsFound] = phrase.Substring(startPosition, temp + 1);
            Array.Resize(ref stringArray, wordsFound + 1);

            return stringArray;
        }

        private UserAccess ConvertToUserAccess(short i)
        {
            // Maps stored values 0, 1 and 2 to None, Limited and Full. Any other value shows a
            // modal error box and falls back to UserAccess.None.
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

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;

        }

        private int CountServerStrings(string phrase)
        {
            // Counts ';' in the trimmed phrase and adds one, which gives the slot count for
            // GetServerStringArray; adjacent separators each count.
            phrase = phrase.Trim();
            int numStrings = 0;
            int lenghtOfString = phrase.Length;

            for (int i = 0; i < lenghtOfString; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    numStrings = numStrings + 1;
                }

            }

            return numStrings + 1;
        }

        /// <summary>
        /// Splits a ';'-separated list. All parts are trimmed, and an empty or blank input gives
        /// an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Entries between adjacent ';' are kept as "", so "a;;b" gives "a", "" and "b". The
            // scan starts at index 1 with temp already covering index 0.
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            var returnValue = new string[CountServerStrings(phrase)];
            int temp;
            short stringsFound;
            temp = 0;
            short startPosition = 0;
            stringsFound = 0;
            for (int a = 1; a < phrase.Length; a++)
            {
                temp = (int)(temp + 1);
                if (phrase.Substring(a, 1).Contains(";"))
                {
                    if (temp >= 0)
                    {
                        returnValue[stringsFound] = phrase.Substring(startPosition, temp);
                        returnValue[stringsFound] = returnValue[stringsFound].Trim();
                        stringsFound = (short)(stringsFound + 1);
                    }

                    if (stringsFound == CountServerStrings(phrase))
                    {
                        return returnValue;
                    }

                    startPosition = (short)(a + 1);
                    temp = -1;
                }
            }

            // The final entry runs from after the last ';' to the end, so "a;" ends with an empty
            // entry: "a" and "".
            returnValue[stringsFound] = phrase.Substring(startPosition, temp + 1).Trim();
            return returnValue;
        }
    }
}
