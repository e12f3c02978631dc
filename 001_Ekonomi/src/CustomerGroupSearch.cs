using System;
using System.IO;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroupSearch : System.Windows.Forms.Form
    {
        // Load table "Users" to check that we have the correct file
        private bool LoadUsersTest(string fileName)
        {
            // Check reading the file with the file streams and the binary readers.
            // If table "Users" is successfully read, the file is correct.
            FileStream fileStreamUsers = null;
            try
            {
                // Validate that this file holds the right table ("Users")
                fileStreamUsers = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // BinaryReader.ReadString reads a length-prefixed string, so the file must have
                // been written with BinaryWriter and begin with the table name.
                BinaryReader binaryReader = new BinaryReader(fileStreamUsers);
                // Successfully open would mean database correct
                string str = binaryReader.ReadString();
                // The Users file must start with exactly "Users"; any read error also counts as
                // the wrong file.
                if (str != "Users")
                {
                    fileStreamUsers.Close();
                    return false;
                }
                fileStreamUsers.Close();
            }
            catch (System.Exception)
            {
                try
                {
                    fileStreamUsers.Close();
                }
                catch (System.Exception)
                {
                }
                return false;
            }
            return true;
        }

        // Load table "Settings" to check that we have the correct file (in some context user must start several different programs and it might 
        // be easy to mistake between files of the same name but containing different tables)
        private bool LoadSettingsTest(string fileName)
        {
            // Check reading the file with the file streams and the binary readers.
            // If table "Settings" is successfully read, the file is correct.
            FileStream fileStreamSettings = null;
            try
            {
                // Validate that this file holds the right table ("Settings")
                fileStreamSettings = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStreamSettings);
                // Successfully open would mean database correct
                string str = binaryReader.ReadString();
                // Only the first eight characters are compared, so any stored name beginning with
                // "Settings" is accepted; a shorter string throws and returns false.
                if (str.Substring(0, 8) != "Settings")
                {
                    fileStreamSettings.Close();
                    return false;
                }
                fileStreamSettings.Close();
            }
            catch (System.Exception)
            {
                try
                {
                    fileStreamSettings.Close();
                }
                catch (System.Exception)
                {
                }
                return false;
            }
            return true;
        }

        // Load the configurations for the file
        private bool LoadFileSettings()
        {
            return true;
        }

        // Save the configurations for the file
        private bool SaveFileSettings()
        {
            // FileMode.Create truncates an existing Ekonomi.bin. The writes below must stay in the
            // order the reader expects: the flag as text, then the file name.
            FileStream fileStreamConfiguration = new System.IO.FileStream(mainDirectory + 
                "Ekonomi.bin", System.IO.FileMode.Create);        // For the file which point out where the database file is located
            BinaryWriter binaryWriterConfiguration = new BinaryWriter(fileStreamConfiguration);
            try
            {
                binaryWriterConfiguration.Write(Convert.ToString(useAdvancedFileSettings));
                binaryWriterConfiguration.Write(fileNameFileSettings);
            }
            catch (System.Exception)
            {
                // On a write failure false is returned without closing the stream.
                return false;
            }
            fileStreamConfiguration.Close();
            return true;
        }

        // Check the name of the file
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // A null or empty name yields "", not null.
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            // Dots are stripped so both "pdf" and ".pdf" give a single dot in the result.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                // Only the text before the first dot is kept, e.g. "report.old.txt" with "pdf"
                // gives "report.pdf".
                foreach (string s in fileName.Split('.'))
                {
                    fileName = s;
                    break;
                }
            }
            return fileName + "." + extension;
        }

        // Check if "Luhn Formula" is used for the number
        private bool CheckLuhn(string strValue)
        {
            // Dashes and spaces are stripped so grouped input such as "7992 7398 713" is checked
            // as one digit run.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            short strLength = (short)strValue.Length;
            short i = 1;
            short digits = 0;
            short value = 0;
            // Walks from the rightmost digit with weights 1, 2, 1, 2…, so the last digit (the
            // check digit) keeps weight 1. Example: "79927398713" sums to 70 and passes.
            for (int intcounter = strLength; intcounter > 0; intcounter--)
            {
                try
                {
                    // Any non-digit makes Convert.ToInt16 throw, which returns false instead of
                    // propagating.
                    value = (short)(Convert.ToInt16(strValue.Substring(intcounter - 1, 1)) * i);
                }
                catch (System.Exception)
                {
                    return false;
                }
                // A doubled digit is at most 18; subtracting 9 equals adding its two digits (16
                // becomes 7).
                if (value > 9)
                {
                    digits = (short)(digits + value - 9);
                }
                else
                {
                    digits = (short)(value + digits);
                }
                i = (short)(i + 1);
                if (i == 3)
                {
                    i = 1;
                }
            }
            // Passing means the weighted sum is a multiple of 10. An empty string sums to 0 and so
            // returns true.
            return Convert.ToString(digits).EndsWith("0");
        }

        // Get the "Luhn Formula" check digit needed for number
        private string GetLuhn(string strValue)
        {
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            short strLength = (short)strValue.Length;
            // The weight starts at 2 because the returned digit will be appended to the right,
            // pushing every existing digit one place left compared with CheckLuhn.
            short i = 2;
            short digits = 0;
            short value = 0;
            for (int intcounter = strLength; intcounter > 0; intcounter--)
            {
                try
                {
                    value = (short)(Convert.ToInt16(strValue.Substring(intcounter - 1, 1)) * i);
                }
                catch (System.Exception)
                {
                    // "E" instead of a digit is returned when any character is not a digit;
                    // callers see it appended to the number.
                    return "E";
                }
                if (value > 9)
                {
                    digits = (short)(digits + value - 9);
                }
                else
                {
                    digits = (short)(value + digits);
                }
                i = (short)(i + 1);
                if (i == 3)
                {
                    i = 1;
                }
            }
            // Only the last decimal digit of the sum matters. Example: "7992739871" sums to 67,
            // last digit 7, so the check digit is 10 - 7 = 3.
            string tenth = Convert.ToString(digits);
            tenth = tenth.Substring(tenth.Length - 1, 1);
            i = (short)(10 - Convert.ToInt32(tenth));
            // A sum already ending in 0 needs check digit 0, not 10.
            if (i == 10)
            {
                i = 0;
            }
            return Convert.ToString(i);
        }

        // Sort a list view based on visible listview items
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int intCounter1;
            int intCount = listView.Items.Count;
            if (intCount >= 1)
            {
                string str1;
                string OriginalItem;
                bool boolPosibleDoubleSort = true;
                bool boolPosibleDateSort = true;
                int intReplaceDoubleFails = 0;
                int intReplaceDateFails = 0;
                string temp1;
                string temp2;
                // The column layout is taken from the first item; every item must have at least
                // indexColumn + 1 sub items.
                int intSubItemCount = listView.Items[0].SubItems.Count;
                listView.Sorting = System.Windows.Forms.SortOrder.None;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Put the same start items into listViewTemp
                ListViewItem[] listViewTemp = new ListViewItem[intCount];
                // "%&" marks an empty slot in listViewTemp; an item whose text in the sort column
                // is exactly "%&" would be taken as empty.
                OriginalItem = "%&";
                for (intCounter1 = 0; intCounter1 < intCount; intCounter1++)
                {
                    listViewTemp[intCounter1] = new ListViewItem();
                    listViewTemp[intCounter1].Text = OriginalItem;
                    for (int intCounter2 = 0; intCounter2 < intSubItemCount; intCounter2++)
                    {
                        listViewTemp[intCounter1].SubItems.Add(OriginalItem);
                    }
                }
                // End of put the same start items into listViewTemp
                int h;
                // Insertion sort into listViewTemp: each original item is placed before the first
                // filled slot that compares greater, or into the first still-empty slot. Cost is
                // quadratic in the item count.
                for (int j1 = 0; j1 < listView.Items.Count; j1++)
                {
                    for (int j2 = 0; j2 < listView.Items.Count; j2++)
                    {
                        // Descending order is produced by swapping the operands of the comparison
                        // rather than by reversing the result.
                        if (ascending == true)
                        {
                            str1 = listView.Items[j1].SubItems[indexColumn].Text;
                            temp2 = listViewTemp[j2].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            temp2 = listView.Items[j1].SubItems[indexColumn].Text;
                            str1 = listViewTemp[j2].SubItems[indexColumn].Text;
                        }
                        temp1 = listViewTemp[j2].SubItems[indexColumn].Text;
                        if (boolPosibleDoubleSort == true)
                        {
                            // Try if we can succeffully sort this listview as double
                            try
                            {
                                // Replace with user selected decimal sign
                                if (strDecimal == ".")
                                {
                                    str1 = str1.Replace(",", ".");
                                    temp2 = temp2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    str1 = str1.Replace(".", ",");
                                    temp2 = temp2.Replace(".", ",");
                                }
                                if (j2 == 0)
                                    Convert.ToDouble(ascending ? str1 : temp2);
                            }
                            catch (System.Exception)
                            {
                                // Up to two failed conversions are tolerated over the whole sort;
                                // the third switches numeric comparison off for all remaining
                                // comparisons, so earlier placements may have used a different
                                // rule.
                                intReplaceDoubleFails = intReplaceDoubleFails + 1;
                                if (intReplaceDoubleFails <= 2)
                                {
                                    // One problem might be that part of the items could not be converted, so we let the sorting method
                                    // continue and judge from the first item(s)
                                }
                                else
                                {
                                    boolPosibleDoubleSort = false;
                                }
                            }
                        }
                        if (boolPosibleDateSort == true && j2 == 0)
                        {
                            // Try if we can successfully sort this listview as date
                            try
                            {
                                DateTime replaceTime = Convert.ToDateTime(ascending ? str1 : temp2);
                            }
                            catch (System.Exception)
                            {
                                intReplaceDateFails = intReplaceDateFails + 1;
                                if (intReplaceDateFails <= 2)
                                {
                                    // One problem might be that part of the items could not be converted, so we let the sorting method
                                    // continue and judge from the first item(s)
                                }
                                else
                                {
                                    boolPosibleDateSort = false;
                                }
                            }
                        }
                        // Empty slots are never compared, so the first empty slot ends the scan
                        // when the item is greater than everything placed so far.
                        if (CompareStrings(str1, temp2, boolPosibleDoubleSort, boolPosibleDateSort) < 0 && temp1 != OriginalItem)
                        {
                            // Move the following items one step down and insert the original item here
                            for (h = intCount - 1; h > j2; h--)
                            {
                                // Shifting down one place loses the last slot, which is still
                                // empty because at most j1 items have been placed.
                                CloneListViewItem(listViewTemp[h], listViewTemp[h - 1]);
                            }
                            CloneListViewItem(listViewTemp[j2], listView.Items[j1]);
                            // Setting j2 past the end stops the inner scan once the item is
                            // placed.
                            j2 = listView.Items.Count + 1;
                        }
                        else if (temp1 == OriginalItem)
                        {
                            // This is the empty item on which we fill the original ones
                            CloneListViewItem(listViewTemp[j2], listView.Items[j1]);
                            j2 = listView.Items.Count + 1;
                        }
                    }
                }
                // Clear original listview
                listView.Items.Clear();
                // Put the new sorted listview back into original listview
                for (int j3 = 0; j3 < intCount; j3++)
                {
                    listView.Items.Add(listViewTemp[j3]);
                }
                // The wait cursor is only reset on this path; an exception in the sort leaves it
                // set.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        // Copy the text and the sub items of item2 into item1
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int j = 0; j < item1.SubItems.Count - 1; j++)
                {
                    item1.SubItems[j].Text = item2.SubItems[j].Text;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Numeric comparison is tried first, then date, then ordinal-culture string comparison. If
        /// both values parse as numbers they are compared by value, so "10" sorts after "9".
        /// </summary>
        private Int16 CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double String1Value = Convert.ToDouble(string1);
                    double String2Value = Convert.ToDouble(string2);
                    if (String1Value < String2Value)
                    {
                        return -1;
                    }
                    else if (String1Value > String2Value)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (System.Exception)
                {
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime ConvertTime = Convert.ToDateTime(string1);
                    DateTime ConvertTime2 = Convert.ToDateTime(string2);
                    if (ConvertTime < ConvertTime2)
                    {
                        return -1;
                    }
                    else if (ConvertTime > ConvertTime2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (System.Exception)
                {
                    // Here just nothing
                }
            }
            return (Int16)String.Compare(string1, string2); // Default compare
        }

        /// <summary>
        /// Date comparison is never used through this overload.
        /// </summary>
        private Int16 CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        // Check if the string matches any of the substrings (divided by ";" or "|", "%" as wildcard)
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // An empty or all-blank check string or pattern list never matches.
            if (strSubStrings.Trim() != "" && strCheck.Trim() != "")
            {
                // Trim to make sure there are no spaces in beginning and end of string
                strCheck = strCheck.Trim();
                int intMaximumStrings = 1;
                // The last character is not counted, so a trailing separator does not create an
                // extra empty slot in the array.
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        intMaximumStrings = intMaximumStrings + 1;
                    }
                }
                string[] strSubStringSplit = new string[intMaximumStrings];
                for (int j = 0; j < strSubStringSplit.Length; j++)
                {
                    strSubStringSplit[j] = "";
                }
                Int16 stringCounter = 0;
                Int16 iStart = 0;
                // To get the last item added (semicolon missing at end)
                strSubStrings = strSubStrings + ";;";
                // End of to get the last item added (semicolon missing at end)
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        strSubStringSplit[stringCounter] = strSubStrings.Substring(iStart, i - iStart).Trim();
                        iStart = (Int16)(i + 1);
                        stringCounter = (Int16)(stringCounter + 1);
                        if (stringCounter == strSubStringSplit.Length)
                        {
                            // Do not start new segment if we reach end of table
                            break;
                        }
                    }
                }
                // Important to rotate for #substrings, not for strings in individual substring
                for (int intCounter = 0; intCounter < strSubStringSplit.Length; intCounter++)
                {
                    // Patterns are tried in order and the first match returns; comparisons are
                    // case-sensitive.
                    if (strSubStringSplit[intCounter] == "%")
                    {
                        // A single % matches everything
                        return true;
                    }
                    else if (strSubStringSplit[intCounter].Replace("%", "").Length > 0 &&
                        strSubStringSplit[intCounter].Replace("%", "").Length <= strCheck.Length)
                    {
                        // The new string cannot be zero after all % are removed
                        // The specified string cannot be longer than here
                        if (strSubStringSplit[intCounter].Contains("%") == false &&
                            strSubStringSplit[intCounter] == strCheck)
                        {
                            // String that exactly corresponds.
                            return true;
                        }
                        else if (strSubStringSplit[intCounter].Substring(strSubStringSplit[intCounter].Length - 1, 1) == "%" &&
                            strSubStringSplit[intCounter].Substring(0, 1) == "%")
                        {
                            // See if substring contain ie. "%BOOK%" (beginning and end are %)
                            strSubStringSplit[intCounter] = strSubStringSplit[intCounter].Substring(1, strSubStringSplit[intCounter].Length - 2);
                            if (strCheck.Contains(strSubStringSplit[intCounter]) ||
                                strCheck == strSubStringSplit[intCounter])
                            {
                                return true;
                            }
                        }
                        else if (strSubStringSplit[intCounter].Substring(strSubStringSplit[intCounter].Length - 1, 1) == "%")
                        {
                            // See if substring contains eg. "BOOK%" beginning matters
                            strSubStringSplit[intCounter] = strSubStringSplit[intCounter].Substring(0, 
                                strSubStringSplit[intCounter].Length - 1);
                            // Compare with the beginning of strCheck.
                            if (strSubStringSplit[intCounter].Length <= strCheck.Length && strCheck.Substring(0, 
                                strSubStringSplit[intCounter].Length) == strSubStringSplit[intCounter])
                            {
                                return true;
                            }
                        }
                        else if (strSubStringSplit[intCounter].Substring(0, 1) == "%")
                        {
                            // See if substring contains eg. "%BOOK" ending matters
                            strSubStringSplit[intCounter] = strSubStringSplit[intCounter].Substring(1, strSubStringSplit[intCounter].Length - 1);
                            // Compare with the end of strCheck.
                            if (strSubStringSplit[intCounter].Length <= strCheck.Length)
                            {
                                string strOriginal = strSubStringSplit[intCounter];
                                if (strCheck.Substring(strCheck.Length - strSubStringSplit[intCounter].Length, 
                                    strOriginal.Length) == strOriginal)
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

        // Create the OCR number from the customer number, bill number and organisation number
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // With OCR disabled the reference is the fixed string "0" and none of the length or
            // check-digit rules apply.
            if (ocrUse == false)
            {
                return "0";
            }
            string strOCR = "";
            // Each part is appended in the position given by its order setting (1, 2 or 3). A part
            // whose order is outside 1 to 3 is left out; two parts with the same order are
            // appended in the fixed sequence customer, bill, organisation.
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

            // Filling (if the number is shorter than minimum)
            if (strOCR.Length < minimumOcrNumber)
            {
                // Padding takes at most the whole fill string; any shortfall is made up with zeros
                // below.
                short intExtra = (short)(minimumOcrNumber - strOCR.Length);
                if (intExtra > fillOcrNumber.Length)
                {
                    intExtra = (short)(fillOcrNumber.Length);
                }
                strOCR = strOCR + fillOcrNumber.Substring(0, intExtra);
            }
            // End of Filling (if the number is shorter than minimum)

            // Number extra if even the number with filling is shorter the needed length
            if (strOCR.Length < minimumOcrNumber)
            {
                // The zero source is 40 characters long, so this step can supply at most 40 zeros.
                string tempInt = "0000000000000000000000000000000000000000";
                strOCR = strOCR + tempInt.Substring(0, minimumOcrNumber - strOCR.Length);
            }
            // End of Number extra if even the number with filling is shorter the needed length

            // Check length of breaking number
            Int16 intMax = maximumOcrNumber;
            // Truncation happens after padding, so the maximum wins if it is below the minimum.
            if (strOCR.Length > intMax)
            {
                strOCR = strOCR.Substring(0, intMax);
            }
            // Ending End of Check length of breaking number

            // Indicator one digit for the length in end
            string tempLength = Convert.ToString(strOCR.Length);
            if (tempLength.Length > 1)
            {
                tempLength = tempLength.Substring(1, 1);
            }

            // Remove the last two characters from the OCR number
            strOCR = strOCR.Substring(0, strOCR.Length - 2);

            strOCR = strOCR + tempLength;
            // End of Indicator one digit for the length in end
                        
            // Caclulate "Luhn Formula" Add control code in the end
            return strOCR + GetLuhn(strOCR);
        }

        // Check path or filename, maybe not all chars are unique to both (although ":" is not)
        // fileName can be neccesary to distinguish, i.e. for getting ":" ok in the path 
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");       // Single quotes are removed from names
            // The star is removed from both paths and file names.
            path = path.Replace("*", "");       // When replacing wrong drive with letter we cannot start with *
            if (fileName == true)
            {
                // With fileName false the colon, slashes and other separators are kept so full
                // paths pass through unchanged.
                path = path.Replace(":", "");       // Only one ":" is enough. We assume that the drive ie "C:" is valid (Nothing will hinder us creating paths/files at some other/wrong place without this assumption).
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

        // Check for valid path
        private bool ValidPath(string path, bool createPath)
        {
            string strMessage;
            // An existing directory is accepted silently without any prompt.
            if (Directory.Exists(path) == true)
            {
                return true;
            }
            else if (createPath == true)
            {
                // Check if this is a valid path(then we could be able to print report to here)
                if (selectedLanguage == "en")
                {
                    strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                // Answering No returns false without creating anything.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                // End of Do you want to create this directory?

                // Create directory
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (System.Exception)
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strMessage = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                // Without permission to create, a missing directory is reported and rejected.
                if (selectedLanguage == "en")
                {
                    strMessage = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strMessage = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        // Create the specified path if it does not exist
        private bool CreatePath(string path)
        {
            // Unlike ValidPath, this creates the directory without asking and reports failure only
            // by returning false.
            if (Directory.Exists(path) == true)
            {
                return true;
            }
            else
            {
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }

        // Sort a combo box based on its items
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int intCount = comboBox.Items.Count;
            if (intCount >= 1)
            {
                string str1;
                string[] comboBoxTemp;
                string temp1;
                string temp2;
                int intCounter2;
                string s;
                int intHeighestItem;
                int intBackItem;
                bool boolPosibleDoubleSort = true;
                int intReplaceDoubleFails = 0;
                bool boolPosibleDateSort = true;
                int intReplaceDateFails = 0;
                // Just to get a start item for the initial return
                s = "%&";
                // End of just to get a start item for the initial return
                // Put the same start items into comboBoxTemp
                comboBoxTemp = new string[intCount];
                for (intCounter2 = 0; intCounter2 < intCount; intCounter2++)
                {
                    comboBoxTemp[intCounter2] = s;
                }
                // Same slot-insertion sort as SortListView, with "%&" marking an empty slot; items
                // are compared and stored as their ToString text.
                int temp = (short)comboBoxTemp.Length;
                for (int j1x = 0; j1x < temp; j1x++)
                {
                    for (int j2x = 0; j2x < temp; j2x++)
                    {
                        if (ascending == true)
                        {
                            str1 = comboBox.Items[j1x].ToString();
                            temp1 = comboBoxTemp[j2x];
                            temp2 = temp1;
                        }
                        else
                        {
                            temp2 = comboBox.Items[j1x].ToString();
                            temp1 = comboBoxTemp[j2x];
                            str1 = temp1;
                        }
                        if (boolPosibleDoubleSort == true)
                        {
                            // Try if we can succeffully sort this combo box as double
                            try
                            {
                                // Replace with user selected decimal sign
                                if (strDecimal == ".")
                                {
                                    str1 = str1.Replace(",", ".");
                                    temp2 = temp2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    str1 = str1.Replace(".", ",");
                                    temp2 = temp2.Replace(".", ",");
                                }
                                if (j2x == 0)
                                    Convert.ToDouble(ascending ? str1 : temp2);
                            }
                            catch (System.Exception)
                            {
                                intReplaceDoubleFails = intReplaceDoubleFails + 1;
                                if (intReplaceDoubleFails <= 2)
                                {
                                    // One problem might be that part of the items could not be converted, so we let the sorting method
                                    // continue and judge from the first item(s)
                                }
                                else
                                {
                                    boolPosibleDoubleSort = false;
                                }
                            }
                        }
                        if (boolPosibleDateSort == true)
                        {
                            // Try if we can successfully sort this combo box as date
                            try
                            {
                                DateTime replaceTime = Convert.ToDateTime(str1);
                            }
                            catch (System.Exception)
                            {
                                intReplaceDateFails = intReplaceDateFails + 1;
                                if (intReplaceDateFails <= 2)
                                {
                                    // One problem might be that part of the items could not be converted, so we let the sorting method
                                    // continue and judge from the first item(s)
                                }
                                else
                                {
                                    boolPosibleDateSort = false;
                                }
                            }
                        }
                        // Only numeric comparison is passed on; the date detection above does not
                        // affect the order here.
                        if (CompareStrings(str1, temp2, boolPosibleDoubleSort) < 0 && temp1 != s)
                        {
                            intHeighestItem = intCount - 1;
                            if (intHeighestItem > j2x)
                            {
                                for (intBackItem = intHeighestItem; intBackItem > j2x; intBackItem--)
                                {
                                    comboBoxTemp[intBackItem] = comboBoxTemp[intBackItem - 1];
                                }
                            }
                            comboBoxTemp[j2x] = comboBox.Items[j1x].ToString();
                            intHeighestItem = intCount;
                            // Moving j2x past the end stops the inner scan once the item is
                            // placed.
                            j2x = intHeighestItem + 1;
                        }
                        else if (temp1 == s)
                        {
                            // This is the empty item on which we fill the original ones
                            comboBoxTemp[j2x] = comboBox.Items[j1x].ToString();
                            intHeighestItem = intCount;
                            j2x = intHeighestItem + 1;
                        }
                    }
                }
                // The combo box is refilled with strings, so the original item objects are
                // replaced by their text.
                comboBox.Items.Clear();
                for (int j3x = 0;j3x < intCount;j3x++)
                {
                    comboBox.Items.Add(comboBoxTemp[j3x]);
                }
            }
        }

        // Count the number of words in the phrase (used here ";" to divide words)
        private int CountWords(string phrase, string divider)
        {
            // An empty phrase still counts as one word, and each divider adds one, so "a;;b"
            // counts 3.
            phrase = phrase.Trim();
            int i = phrase.Length;
            int counter = 0;
            for (int j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == divider)
                {
                    counter = counter + 1;
                }
            }
            // Add one for first number, ie 1, 2, 3 has 2 devider but 3 numbers
            return counter + 1;
        }

        // Count the number of words in the phrase (words divided by space)
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            // Each space counts, so two spaces in a row count as an extra word.
            if (phrase == "")
            {
                return 0;
            }
            int i = phrase.Length;
            int counter = 0;
            for (int j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == " ")
                {
                    counter = counter + 1;
                }
            }
            // Add one for first number, ie 1, 2, 3 has 2 devider but 3 numbers
            return counter + 1;
        }

        // Get the chosen word in the phrase
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            // CountWords with a divider is always at least 1, so the zero branch below is not
            // reached through it.
            short intMax = (short)CountWords(phrase, divider);
            if (intMax == 0)
            {
                string[] str = new string[1];
                str[0] = "";
                return str;
            }
            string[] splitPhrase = new string[intMax];
            for (int i = 0; i < splitPhrase.Length; i++)
            {
                splitPhrase[i] = "";
            }
            int counter = -1;
            int startChar = 0;
            int writeWord = 0;
            // counter is set to -1 after a divider so the next step brings it to 0 at the new
            // start. Example: "a;b;c" gives "a", "b", "c".
            for (int j = 0; j < phrase.Length; j++)
            {
                counter = counter + 1;
                if (phrase.Substring(j, 1).Contains(divider))
                {
                    if (counter >= 0)
                    {
                        splitPhrase[writeWord] = phrase.Substring(startChar, counter);
                        splitPhrase[writeWord] = splitPhrase[writeWord].Trim();
                        writeWord = writeWord + 1;
                    }
                    // Returns early once as many words as counted are written, which happens only
                    // when the phrase ends with a divider.
                    if (writeWord == CountWords(phrase, divider))
                    {
                        return splitPhrase;
                    }
                    startChar = j + 1;
                    counter = -1;
                }
            }
            if (phrase.Length > 0)
            {
                // The last word is trimmed like the earlier ones.
                splitPhrase[writeWord] = phrase.Substring(startChar, counter + 1).Trim();
            }
            return splitPhrase;
        }

        // Get the chosen word in the phrase
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            string[] splitPhrase = new string[CountWords(phrase)];
            int counter = 0;
            int startChar = 0;
            int writeWord = 0;
            for (int j = 1; j < phrase.Length; j++)
            {
                counter = counter + 1;
                if (phrase.Substring(j, 1).Contains(" "))
                {
                    // Empty words between repeated spaces are not stored; the array, sized by the
                    // space count, is cut to the words stored at the end.
                    if (counter != 0)
                    {
                        splitPhrase[writeWord] = phrase.Substring(startChar, counter);
                        writeWord = writeWord + 1;
                    }
                    if (writeWord == CountWords(phrase))
                    {
                        return splitPhrase;
                    }
                    startChar = j + 1;
                    counter = -1;
                }
            }
            if (phrase.Length > 0)
            {
                splitPhrase[writeWord] = phrase.Substring(startChar, counter + 1);
                Array.Resize(ref splitPhrase, writeWord + 1);
            }
            return splitPhrase;
        }

        // Convert to user "Access"
        private UserAccess ConvertToUserAccess(short i)
        {
            // 0, 1 and 2 map to None, Limited and Full; any other value shows an error and yields
            // None.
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
                // Should not happen
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        // Count the number of server strings in the phrase (used here ";" to divide words)
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int counter = 0;
            for (int j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == ";")
                {
                    counter = counter + 1;
                }
            }
            // Add one for first number, ie 1, 2, 3 has 2 devider but 3 numbers
            return counter + 1;
        }

        // Get the chosen server string in the phrase
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            // Server strings are split on ";" the same way as GetWords, with each trimmed; the
            // array always has one slot more than the number of semicolons.
            string[] splitStrings = new string[CountServerStrings(phrase)];
            int counter = 0;
            int startString = 0;
            int writeString = 0;
            for (int j = 1; j < phrase.Length; j++)
            {
                counter = counter + 1;
                if (phrase.Substring(j, 1).Contains(";"))
                {
                    if (counter >= 0)
                    {
                        splitStrings[writeString] = phrase.Substring(startString, counter);
                        splitStrings[writeString] = splitStrings[writeString].Trim();
                        writeString = writeString + 1;
                    }
                    if (writeString == CountServerStrings(phrase))
                    {
                        return splitStrings;
                    }
                    startString = j + 1;
                    counter = -1;
                }
            }
            splitStrings[writeString] = phrase.Substring(startString, counter + 1).Trim();
            return splitStrings;
        }
    }
}
