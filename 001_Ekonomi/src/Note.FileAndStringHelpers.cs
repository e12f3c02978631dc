using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Note : Form
    {
        // *************************************************************************
        private bool LoadUsersTest(string fileName)
        {
            // Testing Users.bin

            FileStream fileUser = null;
            // The reader is never closed on its own; closing fileUser releases the file handle for
            // both.
            BinaryReader binaryReader;

            try
            {
                fileUser = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                binaryReader = new BinaryReader(fileUser);

                // BinaryReader.ReadString reads a length-prefixed string, so the file must have
                // been written by BinaryWriter.Write(string) with "Users" as its first value. A
                // file that is empty or too short throws, and the catch then returns false.
                if (binaryReader.ReadString() != "Users")
                {
                    fileUser.Close();
                    return false;
                }

                fileUser.Close();
            }
            catch (Exception)
            {
                // fileUser is still null if the FileStream constructor threw, so Close can throw
                // here too; the inner catch keeps that from leaving the method.
                try
                {
                    fileUser.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }

            return true;
        }

        // *************************************************************************
        private bool LoadSettingsTest(string fileName)
        {
            // Testing settings file

            FileStream fileSettings = null;
            BinaryReader binaryReader;

            try
            {
                fileSettings = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                binaryReader = new BinaryReader(fileSettings);

                // Only the first eight characters are compared, so any header that begins with
                // "Settings" passes. A header shorter than eight characters makes Substring throw,
                // and the method then returns false.
                if (binaryReader.ReadString().Substring(0, 8) != "Settings")
                {
                    fileSettings.Close();
                    return false;
                }

                fileSettings.Close();
            }
            catch (Exception)
            {
                try
                {
                    // fileSettings is null when the file could not be opened, so this Close is
                    // wrapped in its own try.
                    fileSettings.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }

            return true;
        }



        // *************************************************************************
        private bool LoadFileSettings()
        {
            // This always reports success and reads nothing.
            return true;
        }

        // *************************************************************************
        private bool SaveFileSettings()
        {
            // FileMode.Create truncates an existing Ekonomi.bin before anything is written, so a
            // failed write leaves the file empty or partial.
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);

            try
            {
                // The flag is written as its ToString text ("True" or "False"), followed by the
                // file name, each as a length-prefixed string. A reader must take them in the same
                // order.
                binaryWriter.Write(this.useAdvancedFileSettings.ToString());
                binaryWriter.Write(this.fileNameFileSettings);
            }
            catch (Exception)
            {
                // On this path fileStream is not closed, so the file stays open until the stream
                // is collected.
                return false;
            }

            fileStream.Close();
            return true;
        }

        // *************************************************************************
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            int index;

            // A null or empty name gives "", not null, so callers never get null back.
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // All dots are stripped from the extension, so ".pdf" and "pdf" both give
            // "report.pdf".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // find any previous extensions
                for (index = 0; index < fileName.Length; index++)
                {
                    // The cut is made at the first dot, not the last. "a.b.txt" with "pdf" becomes
                    // "a.pdf", and a name like "..\\x" loses everything from its first dot.
                    if (fileName.Substring(index, 1) == ".")
                    {
                        // an extension was found, remove it.
                        fileName = fileName.Substring(0, index);
                        break;
                    }
                }
            }

            // rebuild the filename with the extension
            return fileName + "." + extension;
        }

        // *************************************************************************
        private bool CheckLuhn(string strValue)
        {
            // The final sum is compared to this flag, so the method passes when the sum ends in 0.
            bool boolLuhn = true;
            short shortWeight;
            short shortSum = 0;
            int index;
            short shortProduct = 0;

            // inital weight
            shortWeight = 1;

            // special signs are removed
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // Weights start at 1 on the rightmost digit, because that digit is the check digit
            // itself. Example: for "79927398713" the weighted digit sums total 70, so the check
            // passes.
            int integerStringLength = strValue.Length;

            // the string is examined, beginning from behind
            for (index = integerStringLength; index >= 1; index += -1)
            {
                try
                {
                    // extract a char and convert to short
                    shortProduct = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * shortWeight);
                }
                catch (Exception)
                {
                    // this check can not be performed because the value is not a number
                    return false;
                }

                // products above 9 are reduced to the sum of their digits
                if (shortProduct > 9)
                {
                    // A product from weight 2 is at most 18. Subtracting 9 gives the sum of its
                    // digits, for example 16 becomes 7.
                    shortSum = (short)(shortSum + shortProduct - 9);
                }
                else
                {
                    shortSum = (short)(shortProduct + shortSum);
                }

                // change weight from 1 to 2 or from 2 to 1
                shortWeight = (short)(shortWeight + 1);
                if (shortWeight == 3)
                {
                    shortWeight = 1;
                }
            }

            // this is the important part of the algorithm
            if (Convert.ToString(shortSum).EndsWith("0") == boolLuhn)
            {
                return true;
            }

            // incorrect (control number not the same)
            return false;
        }

        // *************************************************************************
        private string GetLuhn(string strValue)
        {
            // Unlike CheckLuhn, the weights here start at 2 on the rightmost digit, because the
            // check digit to be appended is not in the input yet.
            short shortWeight;
            short shortSum = 0;
            int index;
            short shortProduct = 0;
            string strChar;
            short shortLuhn;

            // inital weight
            shortWeight = 2;

            // special signs are removed
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int integerStringLength = strValue.Length;

            // the string is examined, beginning from behind
            for (index = integerStringLength; index >= 1; index += -1)
            {
                try
                {
                    // extract a char and convert to short
                    shortProduct = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * shortWeight);
                }
                catch (Exception)
                {
                    // this check can not be performed because the value is not a number
                    return "E";
                }

                // products above 9 are reduced to the sum of their digits
                if (shortProduct > 9)
                {
                    shortSum = (short)(shortSum + shortProduct - 9);
                }
                else
                {
                    shortSum = (short) (shortProduct + shortSum);
                }

                // change weight from 1 to 2 or from 2 to 1
                shortWeight = (short) (shortWeight + 1);
                if (shortWeight == 3)
                {
                    shortWeight = 1;
                }
            }

            // this is the important part of the algorithm
            string strSum = Convert.ToString(shortSum);
            // Only the last digit of the sum counts, so this is the sum mod 10. Example: for
            // "7992739871" the sum is 67, giving 10 - 7 = 3.
            strChar = strSum.Substring(strSum.Length - 1, 1);
            shortLuhn = (short)(10 - Convert.ToInt16(strChar));
            short shortCheckDigit = shortLuhn;
            // A sum ending in 0 would give 10; the check digit must be a single digit, so it
            // becomes 0.
            if (shortCheckDigit != 10)
            {
                shortCheckDigit = shortLuhn;
            }
            else
            {
                shortCheckDigit = 0;
            }
            shortLuhn = shortCheckDigit;
            return Convert.ToString(shortLuhn);
        }

        // *************************************************************************
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            bool boolTry = true;
            int integerListViewCounter;
            ListViewItem[] listViewItemArray;
            int intListViewItems = listView.Items.Count;

            if (intListViewItems < 1)
            {
                return;
            }

            int integerMainCounter, integerSecondaryCounter;
            // Every row is assumed to have as many subitems as row 0. indexColumn must be below
            // that count, or the indexing below throws.
            short shortSubItems = (short)listView.Items[0].SubItems.Count;
            bool boolTryDouble = true;
            bool boolTryDate = true;
            listView.Sorting = SortOrder.None;
            // The cursor is reset only on the normal path. An exception in between leaves the wait
            // cursor showing.
            this.Cursor = Cursors.WaitCursor;

            // the array dedicated to sorting
            string strEmpty = "%&";
            listViewItemArray = new ListViewItem[intListViewItems];

            // initialize the array
            for (integerMainCounter = 0; integerMainCounter < intListViewItems; integerMainCounter++)
            {
                listViewItemArray[integerMainCounter] = new ListViewItem();
                listViewItemArray[integerMainCounter].Text = strEmpty;

                // The loop adds shortSubItems subitems on top of the one a new ListViewItem
                // already has, so each placeholder holds one more subitem than the source rows.
                for (int i = shortSubItems; i > 0; i--)
                {
                    listViewItemArray[integerMainCounter].SubItems.Add(strEmpty);
                }
            }

            int integerTryDouble = 0;
            int integerTryDate = 0;

            // iterate through the main array
            for (integerMainCounter = 0; integerMainCounter < intListViewItems; integerMainCounter++)
            {
                // iterate through the sort array and find a place for the new value
                for (integerSecondaryCounter = 0; integerSecondaryCounter < intListViewItems; integerSecondaryCounter++)
                {
                    string string2;
                    string string1;
                    // For a descending sort the operands are swapped, so the same "less than" test
                    // below puts larger values first.
                    if (ascending == boolTry)
                    {
                        string2 = listView.Items[integerMainCounter].SubItems[indexColumn].Text;
                        string1 = listViewItemArray[integerSecondaryCounter].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        string1 = listView.Items[integerMainCounter].SubItems[indexColumn].Text;
                        string2 = listViewItemArray[integerSecondaryCounter].SubItems[indexColumn].Text;
                    }
                    string strIndexItem = listViewItemArray[integerSecondaryCounter].SubItems[indexColumn].Text;

                    // try to convert a value to a double to see if it's numeric
                    if (boolTryDouble == boolTry)
                    {
                        try
                        {
                            // The decimal separator is normalised in string2 and string1, which
                            // are compared below.
                            if (this.strDecimal == ".")
                            {
                                string2 = string2.Replace(",", ".");
                                string1 = string1.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                string2 = string2.Replace(".", ",");
                                string1 = string1.Replace(".", ",");
                            }

                            if (integerSecondaryCounter == 0)
                                Convert.ToDouble(ascending ? string2 : string1);
                        }
                        catch (Exception)
                        {
                            integerTryDouble = integerTryDouble + 1;
                            bool boolNewTryDouble;
                            // Numeric comparison is dropped only after the third value that fails
                            // to parse, so two blank or odd cells do not force a text sort. The
                            // flag can switch part way through a sort, which can leave earlier
                            // rows placed by numeric order.
                            if (integerTryDouble <= 2)
                            {
                                boolNewTryDouble = boolTryDouble;
                            }
                            else
                            {
                                boolNewTryDouble = false;
                            }
                            boolTryDouble = boolNewTryDouble;
                        }
                    }

                    // try to convert a value to a date to see if it's a date
                    if (boolTryDate == boolTry && integerSecondaryCounter == 0)
                    {
                        try
                        {
                            DateTime dateTest = Convert.ToDateTime(ascending ? string2 : string1);
                        }
                        catch (Exception)
                        {
                            integerTryDate = integerTryDate + 1;
                            bool boolNewTryDate;
                            if (integerTryDate <= 2)
                            {
                                boolNewTryDate = boolTryDate;
                            }
                            else
                            {
                                boolNewTryDate = false;
                            }
                            boolTryDate = boolNewTryDate;
                        }
                    }

                    // these values must be correct for a swap
                    if ((CompareStrings(string2, string1, boolTryDouble, boolTryDate) < 0 && (strIndexItem != strEmpty)))
                    {
                        // the new value is lower compared to the previous value

                        // build a new array
                        for (integerListViewCounter = intListViewItems - 1; integerListViewCounter > integerSecondaryCounter; integerListViewCounter += -1)
                        {
                            // Rows from the insertion point onward are shifted one slot to the
                            // right by copying text. The last slot is always empty at this point,
                            // because fewer than n rows have been placed.
                            CloneListViewItem (listViewItemArray[integerListViewCounter], listViewItemArray[integerListViewCounter - 1]);
                        }
                        CloneListViewItem (listViewItemArray [integerSecondaryCounter], listView.Items[integerMainCounter]);
                        // Setting the counter past the end exits the inner loop once the row has
                        // been placed.
                        integerSecondaryCounter = intListViewItems + 1;
                    }
                    else if (strIndexItem == strEmpty)
                    {
                        CloneListViewItem (listViewItemArray[integerSecondaryCounter], listView.Items[integerMainCounter]);
                        integerSecondaryCounter = intListViewItems + 1;
                    }
                }
            }

            // clear the original array
            listView.Items.Clear();

            // fill the original array with the sorted values
            for (integerListViewCounter = 0; integerListViewCounter < intListViewItems; integerListViewCounter++)
            {
                listView.Items.Add(listViewItemArray[integerListViewCounter]);
            }

            // return to the normal cursor
            this.Cursor = Cursors.Default;
        }

        // *************************************************************************
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // do not overwrite vital data
            try
            {
                item1.Text = item2.Text;

                // The last subitem of item1 is not copied, which matches the extra placeholder
                // subitem added in SortListView. Any index failure is swallowed, so a short source
                // row leaves the remaining cells unchanged.
                for (int integer1 = 0; integer1 < item1.SubItems.Count - 1; integer1++)
                {
                    item1.SubItems[integer1].Text = item2.SubItems[integer1].Text;
                }
            }
            catch (Exception)
            {
            }
        }

        // *************************************************************************
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool boolTrue = true;

            // compare strings, but try to convert them to doubles if they are numbers
            if (tryDouble == boolTrue)
            {
                try
                {
                    // both strings are converted to doubles that can be compared if they are real numbers
                    if (Convert.ToDouble(string1) < Convert.ToDouble(string2))
                    {
                        // string 1 is lower than string 2
                        return -1;
                    }
                    if (Convert.ToDouble(string1) > Convert.ToDouble(string2))
                    {
                        // string 1 is higher than string 2
                        return 1;
                    }
                    // string 1 is equal to string 2
                    return 0;
                }
                catch (Exception)
                {
                }
            }

            // compare strings, but try to convert them to dates if they are dates
            if (tryDate == boolTrue)
            {
                try
                {
                    // A date parse failure falls through to the plain text comparison at the end.
                    if (Convert.ToDateTime(string1) < Convert.ToDateTime(string2))
                    {
                        // string 1 is lower than string 2
                        return -1;
                    }

                    if (Convert.ToDateTime(string1) > Convert.ToDateTime(string2))
                    {
                        // string 1 is higher than string 2
                        return 1;
                    }
                    // string 1 is equal to string 2
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            return (short) string.Compare(string1, string2);
        }

        // *************************************************************************
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            // SortComboBox uses this overload, so combo boxes are never sorted by date.
            return CompareStrings(string1, string2, tryDouble, false);
        }

        // *************************************************************************
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // do not check if the string is empty or contains spaces only
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
            {
                return false;
            }

            // remove space from the string to be checked
            strCheck = strCheck.Trim();

            // number of substrings is the same as the original string
            int selectAllSubStrings = 1;

            // check how many strings there shall be in the array
            for (int index = 0; index < strSubStrings.Length - 1; index++)
            {
                if (strSubStrings.Substring (index , 1) == ";" || strSubStrings.Substring (index , 1) == "|")
                {
                    selectAllSubStrings = selectAllSubStrings + 1;
                }
            }

            // create the array
            string[] arrString = new string[selectAllSubStrings];
            for (int comboMonitorControl = 0; comboMonitorControl < arrString.Length; comboMonitorControl++)
            {
                arrString[comboMonitorControl] = "";
            }

            // copy the substrings to the array
            short intSubstringCounter = 0;
            // Positions are held in short, so pattern lists longer than 32767 characters overflow.
            short intLastPosition = 0;
            // Two separators are appended so that the final pattern is always followed by a
            // separator and gets copied into the array.
            strSubStrings = strSubStrings + ";;";

            // examine the entire string and search for separator characters ";" or "|" that indicate the end of a string
            for (int intStorePosition = 0; intStorePosition < strSubStrings.Length - 1; intStorePosition++)
            {
                // separator character found?
                if (strSubStrings.Substring (intStorePosition, 1) == ";" || strSubStrings.Substring (intStorePosition, 1) == "|")
                {
                    // copy to the array
                    arrString[intSubstringCounter] = strSubStrings.Substring (intLastPosition, intStorePosition - intLastPosition).Trim();
                    intLastPosition = (short) (intStorePosition + 1);
                    intSubstringCounter = (short) (intSubstringCounter + 1);

                    // all strings are found
                    if (intSubstringCounter == arrString.Length)
                    {
                        // end the loop
                        break;
                    }
                }
            }

            // now examine all the subtrings and see if any of them matches the string
            for (int intSqlCounter = 0; intSqlCounter < arrString.Length; intSqlCounter++)
            {
                // a single % matches every string
                if (arrString[intSqlCounter] == "%")
                {
                    // wildcard only
                    return true;
                }
                else if (arrString[intSqlCounter].Replace("%", "").Length > 0 && arrString[intSqlCounter].Replace("%", "").Length <= strCheck.Length)
                {
                    // The outer test requires the pattern without its "%" characters to be
                    // non-empty and no longer than strCheck. That keeps the Substring calls below
                    // in range, and it skips empty patterns that come from ";;".
                    if (arrString[intSqlCounter].Contains("%") == false && arrString[intSqlCounter] == strCheck)
                    {
                        // No wildcards, must exactly match
                        return true;
                    }
                    else if (arrString[intSqlCounter].Substring(arrString[intSqlCounter].Length - 1, 1) == "%" && arrString[intSqlCounter].Substring(0, 1) == "%")
                    {
                        // Wildcard both beginning and end, search anywhere
                        arrString[intSqlCounter] = arrString[intSqlCounter].Substring(1, arrString[intSqlCounter].Length - 2);
                        if (strCheck.Contains(arrString[intSqlCounter]) || strCheck == arrString[intSqlCounter])
                        {
                            return true;
                        }
                    }
                    else if (arrString[intSqlCounter].Substring(arrString[intSqlCounter].Length - 1, 1) == "%")
                    {
                        // Wildcard in end, begin with search
                        arrString[intSqlCounter] = arrString[intSqlCounter].Substring(0, arrString[intSqlCounter].Length - 1);
                        if (arrString[intSqlCounter].Length <= strCheck.Length)
                        {
                            if (strCheck.Substring(0, arrString[intSqlCounter].Length) == arrString[intSqlCounter])
                            {
                                return true;
                            }
                        }
                    }
                    else if (arrString[intSqlCounter].Substring(0, 1) == "%")
                    {
                        // Wildcard in beginning, end with search
                        arrString[intSqlCounter] = arrString[intSqlCounter].Substring(1, arrString[intSqlCounter].Length - 1);
                        if (arrString[intSqlCounter].Length <= strCheck.Length)
                        {
                            // A suffix match compares the tail of strCheck of the same length as
                            // the pattern. Example: "%son" matches "Olsson".
                            if (strCheck.Substring(strCheck.Length - arrString[intSqlCounter].Length, arrString[intSqlCounter].Length) == arrString[intSqlCounter])
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // no match was found
            return false;
        }

        // *************************************************************************
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // With OCR turned off, "0" is returned in place of a reference.
            if (this.ocrUse == false)
            {
                return "0";
            }
            // Two places are held at the front for the length digit and the check digit, so the
            // padding and the cut below count them.
            string ocrNumber = "00";
            // Each of the three parts is appended in the slot given by its order setting, from 1
            // to 3. A part whose order is outside 1 to 3 is left out, and two parts with the same
            // order are appended in the sequence customer, bill, organisation.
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
                short firstShort = (short)(minimumOcrNumber - ocrNumber.Length);
                // The fill text is used only up to its own length. Any gap left over is filled
                // with zeros by the next step.
                if (firstShort > fillOcrNumber.Length)
                {
                    firstShort = (short)fillOcrNumber.Length;
                }
                ocrNumber = ocrNumber + fillOcrNumber.Substring(0, firstShort);
            }

            if (ocrNumber.Length < minimumOcrNumber)
            {
                // Padding is taken from a fixed string of 40 zeros, so a minimum more than 40
                // characters above the current length makes Substring throw.
                string addString = "0000000000000000000000000000000000000000";
                ocrNumber = ocrNumber + addString.Substring(0, minimumOcrNumber - ocrNumber.Length);
            }

            short shortMaxLength = maximumOcrNumber;
            if (ocrNumber.Length > shortMaxLength)
            {
                ocrNumber = ocrNumber.Substring(0, shortMaxLength);
            }

            // Only the last digit of the length is kept: 12 becomes "2", and a length of 5 stays
            // "5". For two-digit lengths, character 1 is the last one, so a length of 100 or more
            // would give its middle digit.
            string strLength = Convert.ToString(ocrNumber.Length);
            if (strLength.Length > 1)
            {
                strLength = strLength.Substring(1, 1);
            }
            // The two places held at the front give way to the length digit and the check digit, so
            // the final length equals the length after padding and capping and none of the
            // reference's own digits is lost. Example: "00" and 8 digits keep the 8 digits, then
            // add "0" and their Luhn digit.
            ocrNumber = ocrNumber.Substring(2);
            ocrNumber = ocrNumber + strLength;
            // The check digit is computed over the text that already holds the length digit, so
            // CheckLuhn on the result passes.
            ocrNumber = ocrNumber + GetLuhn(ocrNumber);
            return ocrNumber;
        }

        // *************************************************************************
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Quote and "*" are always removed. The remaining characters are removed only when a
            // file name, not a path, is given, because ":" and "\\" are needed in a full path.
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

        // *************************************************************************
        private bool ValidPath(string path, bool createPath)
        {
            bool boolSetTrue = true;
            string strMessage;
            // does this path actually exist?

            if (Directory.Exists(path))
            {
                return true;
            }

            // if createPath is true, ask the user if to create the path
            if (createPath == boolSetTrue)
            {
                string strTitle;

                // Create a new path?
                if (this.selectedLanguage == "en")
                {
                    strTitle = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                }
                else if (this.selectedLanguage == "no")
                {
                    strTitle = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (this.selectedLanguage == "de")
                {
                    strTitle = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strTitle = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    // Any language code not listed, including an empty one, gets the Swedish text.
                    strTitle = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                // GetMessageTitle gets the message text itself, and the title is derived from
                // that.
                if (MessageBox.Show(this, strTitle, GetMessageTitle(strTitle), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                // Create the path
                try
                {
                    // CreateDirectory also creates any missing parent folders and does nothing if
                    // the folder already exists.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    if (this.selectedLanguage == "en")
                    {
                        strMessage = "Could not create directory.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        strMessage = "Kunne ikke opprette mappen.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        strMessage = "Kunne ikke oprette mappe.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        strMessage = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strMessage = "Kunde inte skapa katalogen.";
                    }
                    // Unlike the question above, this box has no owner window.
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            // Inform that the path is invalid

            if (this.selectedLanguage == "en")
            {
                strMessage = "The path is invalid.";
            }
            else if (this.selectedLanguage == "no")
            {
                strMessage = "Filbanen er ugyldig.";
            }
            else if (this.selectedLanguage == "de")
            {
                strMessage = "Filstien er ugyldig.";
            }
            else if (this.selectedLanguage == "fi")
            {
                // For "fi" this message says the folder could not be created, unlike the "path is
                // invalid" text of the other languages.
                strMessage = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                strMessage = "Sökvägen är ogiltig.";
            }

            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            return false;
        }

        // *************************************************************************
        private bool CreatePath(string path)
        {
            // does this path actually exist?
            if (Directory.Exists(path))
            {
                return true;
            }

            // Create the path
            try
            {
                // Failures are silent here; the caller only sees false, unlike ValidPath, which
                // shows a message.
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        // *************************************************************************
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool boolTry = true;
            // The count is stored in a short, so more than 32767 items overflow.
            short shortListItems = (short)comboBox.Items.Count;
            if (shortListItems < 1)
            {
                return;
            }

            int integerMainCounter, integerSecondaryCounter, integerArrayCounter;
            // An item whose text is "%&" is taken for an empty slot, the same as in SortListView.
            string strEmpty = "%&";
            bool boolTryDouble = true;
            int integerTryDouble = 0;

            // the array dedicated to sorting
            string[] stringArray = new string[shortListItems];

            // initialize the array
            for (integerArrayCounter = 0; integerArrayCounter < shortListItems; integerArrayCounter++)
            {
                stringArray[integerArrayCounter] = strEmpty;
            }

            // iterate through the items of the combo box
            for (integerMainCounter = 0; integerMainCounter < shortListItems; integerMainCounter++)
            {
                // iterate through the sort array and find a place for the new value
                for (integerSecondaryCounter = 0; integerSecondaryCounter < shortListItems; integerSecondaryCounter++)
                {
                    string strCombo2;
                    string strCombo1;
                    if (ascending == boolTry)
                    {
                        strCombo2 = comboBox.Items[integerMainCounter].ToString();
                        strCombo1 = stringArray[integerSecondaryCounter];
                    }
                    else
                    {
                        strCombo1 = comboBox.Items[integerMainCounter].ToString();
                        strCombo2 = stringArray[integerSecondaryCounter];
                    }
                    string strIndexItem = stringArray[integerSecondaryCounter];

                    // try to convert a value to a double to see if it's numeric
                    if (boolTryDouble == boolTry)
                    {
                        try
                        {
                            if (this.strDecimal == ".")
                            {
                                strCombo2 = strCombo2.Replace(",", ".");
                                strCombo1 = strCombo1.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                strCombo2 = strCombo2.Replace(".", ",");
                                strCombo1 = strCombo1.Replace(".", ",");
                            }

                            if (integerSecondaryCounter == 0)
                                Convert.ToDouble(ascending ? strCombo2 : strCombo1);
                        }
                        catch (Exception)
                        {
                            integerTryDouble = integerTryDouble + 1;
                            bool boolNewTryDouble;
                            if (integerTryDouble <= 2)
                            {
                                boolNewTryDouble = boolTryDouble;
                            }
                            else
                            {
                                boolNewTryDouble = false;
                            }
                            boolTryDouble = boolNewTryDouble;
                        }
                    }

                    if (CompareStrings(strCombo2, strCombo1, boolTryDouble) < 0 && strIndexItem != strEmpty)
                    {
                        // the new value is lower compared to the previous value, make room for it
                        for (integerArrayCounter = shortListItems - 1; integerArrayCounter > integerSecondaryCounter; integerArrayCounter += -1)
                        {
                            stringArray[integerArrayCounter] = stringArray[integerArrayCounter - 1];
                        }
                        // The sorted items are stored as ToString text, so after the refill the
                        // combo box holds strings, not the original objects.
                        stringArray[integerSecondaryCounter] = comboBox.Items[integerMainCounter].ToString();
                        integerSecondaryCounter = shortListItems + 1;
                    }
                    else if (strIndexItem == strEmpty)
                    {
                        stringArray[integerSecondaryCounter] = comboBox.Items[integerMainCounter].ToString();
                        integerSecondaryCounter = shortListItems + 1;
                    }
                }
            }

            // clear the combo box
            comboBox.Items.Clear();

            // fill the combo box with the sorted values
            for (integerArrayCounter = 0; integerArrayCounter < shortListItems; integerArrayCounter++)
            {
                comboBox.Items.Add(stringArray[integerArrayCounter]);
            }
        }

        // *************************************************************************
        private int CountWords(string phrase, string divider)
        {
            // remove spaces to the right and left on the entire string
            phrase = phrase.Trim();

            int index;

            int phraseLength = phrase.Length;

            int wordCounter = 0;

            // search the entire text
            for (index = 0; index < phraseLength; index++)
            {
                // Each divider counts as a boundary, so repeated dividers count as empty words.
                // Example: "a,,b" gives 3. A divider longer than one character never matches.
                if (phrase.Substring(index, 1) == divider)
                {
                    wordCounter = wordCounter + 1;
                }
            }

            // there are always one more word than locations separating the substrings
            return wordCounter + 1;
        }

        // *************************************************************************
        private int CountWords(string phrase)
        {
            // remove spaces to the right and left on the entire string
            phrase = phrase.Trim();

            // return if there is no text left
            if (phrase == "")
            {
                return 0;
            }

            int index;

            int phraseLength = phrase.Length;

            int wordCounter = 0;

            // search the entire text
            for (index = 0; index < phraseLength; index++)
            {
                if (phrase.Substring(index, 1) == " ")
                {
                    wordCounter = wordCounter + 1;
                }
            }

            // there are always one more word than locations separating the substrings
            return wordCounter + 1;
        }

        // *************************************************************************
        private string[] GetWords(string phrase, string divider)
        {

            // remove spaces to the right and left on the entire string
            phrase = phrase.Trim();

            int index;
            int indexCharacter;
            int indexWords;
            int phraseLength;

            // CountWords with a divider never returns less than 1, so the zero-word branch below
            // is never taken.
            short shortWordCount = (short)CountWords(phrase, divider);

            // Return an array with zero words if no words are found
            if (shortWordCount == 0)
            {
                string[] returnEmptyArray = new string[1];
                returnEmptyArray[0] = "";
                return returnEmptyArray;
            }

            string[] stringArrayWords = new string[shortWordCount];

            // clear the array
            for (int i=0; i < stringArrayWords.Length; i++)
            {
                stringArrayWords[i] = "";
            }

            indexCharacter = -1;
            int startIndex = 0;
            indexWords = 0;
            phraseLength = phrase.Length;

            // examine the entire text
            for (index = 0; index < phraseLength; index++)
            {
                // a new character found
                indexCharacter = indexCharacter + 1;

                if (phrase.Substring(index, 1).Contains(divider) == true)
                {
                    // substring with new word detected
                    if (indexCharacter >= 0)
                    {
                        // insert the new word in the array
                        stringArrayWords[indexWords] = phrase.Substring(startIndex, indexCharacter);
                        // Words found before a divider are trimmed, and so is the last word.
                        stringArrayWords[indexWords] = stringArrayWords[indexWords].Trim();

                        indexWords = indexWords + 1;
                    }

                    // return the string array if the max array length is reached
                    if (indexWords == CountWords(phrase, divider))
                    {
                        return stringArrayWords;
                    }

                    // set the first character to examine to the first position after the separator
                    startIndex = index + 1;

                    // one character will be added before the start index so it must have the init value -1
                    indexCharacter = -1;
                }
            }

            // return the string array
            if (phrase.Length > 0)
            {
                // get last word
                stringArrayWords[indexWords] = phrase.Substring(startIndex, indexCharacter + 1).Trim();
            }
            return stringArrayWords;
        }

        // *************************************************************************
        private string[] GetWords(string phrase)
        {
            // remove spaces to the right and left on the entire string
            phrase = phrase.Trim();

            if (phrase == "")
            {
                // An empty phrase gives an empty array here, while the divider overload gives one
                // empty string.
                return new string[0];
            }

            // the different character counters
            int numberCharacters;
            int index;
            int numberOfWords;
            // Runs of spaces count as several words, so "a  b" gives 3 slots; the slot of the
            // skipped empty word is cut off at the end.
            string[] arrayWords = new string[CountWords(phrase)];

            numberCharacters = 0;
            int intBeginArray = 0;
            numberOfWords = 0;
            index = 1;

            // examine the entire text
            for (index = 1; index < phrase.Length; index++)
            {
                // character found
                numberCharacters = numberCharacters + 1;

                // detect if the string includes a space " "
                if (phrase.Substring(index, 1).Contains(" "))
                {
                    // a substring with a complete word is found
                    // does the settings string consist of words and not just spaces " "?
                    if (numberCharacters != 0)
                    {
                        // insert the new word in the array
                        arrayWords[numberOfWords] = phrase.Substring(intBeginArray, numberCharacters);
                        numberOfWords = numberOfWords + 1;
                    }
                    // return the string array if the max array length is reached
                    if (numberOfWords == CountWords(phrase))
                    {
                        return arrayWords;
                    }
                    // set the first character to examine to the first position after the space character
                    intBeginArray = index + 1;
                    // one character will be added before the begin index so it must have the init value -1
                    numberCharacters = -1;
                }
            }

            // return the string array
            arrayWords[numberOfWords] = phrase.Substring(intBeginArray, numberCharacters + 1);
            Array.Resize(ref arrayWords, numberOfWords + 1);
            return arrayWords;
        }

        // *************************************************************************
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

            // Values outside 0 to 2 show an error box and fall back to None, the lowest access.
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        // *************************************************************************
        private int CountServerStrings(string phrase)
        {
            // remove spaces to the right and left on the entire string
            phrase = phrase.Trim();

            int index;

            int phraseLength = phrase.Length;

            int counter = 0;

            // search the entire text
            for (index = 0; index < phraseLength; index++)
            {
                // Only ";" separates entries, and empty entries are counted. Example: "a;;b" gives
                // 3.
                if (phrase.Substring(index, 1) == ";")
                {
                    counter = counter + 1;
                }
            }

            // there are always one more word than locations separating the substrings
            return counter + 1;
        }

        // *************************************************************************
        private string[] GetServerStringArray(string phrase)
        {
            // remove spaces to the right and left on the entire string
            phrase = phrase.Trim();

            // Trim has already been applied, so this test is only for the empty case. An empty
            // phrase gives an empty array, not one empty entry.
            if (phrase.Trim() == "" )
            {
                return new string[0];
            }

            // the different character counters
            int numberCharacters;
            int index;
            int array;
            string[] arrayServerString = new string[CountServerStrings(phrase)];

            numberCharacters = 0;
            int startArray = 0;
            array = 0;
            index = 1;

            // examine the entire text
            for (index = 1; index < phrase.Length; index++)
            {
                // character found
                numberCharacters = numberCharacters + 1;

                // detect if the string includes a separator ";"
                if (phrase.Substring(index, 1).Contains(";"))
                {
                    // a substring with a complete server string is found
                    if (numberCharacters >= 0)
                    {
                        // insert the new string in the array
                        arrayServerString[array] = phrase.Substring(startArray, numberCharacters);
                        // Entries before a ";" are trimmed, and so is the last entry.
                        arrayServerString[array] = arrayServerString[array].Trim();
                        array = array + 1;
                    }
                    // return the string array if the max array length is reached
                    if (array == CountServerStrings(phrase))
                    {
                        return arrayServerString;
                    }
                    // set the first character to examine to the first position after the separator
                    startArray = index + 1;
                    // one character will be added before the start index so it must have the init value -1
                    numberCharacters = -1;
                }
            }

            // return the string array
            arrayServerString[array] = phrase.Substring(startArray, numberCharacters + 1).Trim();
            return arrayServerString;
        }
    }
}
