using Microsoft.Win32;
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CommentSingleLine : Form
    {
        /// <summary>
        /// Passes only when the first string stored in the file is exactly "Users". Missing or
        /// unreadable files also give false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            // Test if a file is a proper Users file
            FileStream fileStream = null;
            bool isUsersFile;

            // Try to read file
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                isUsersFile = new BinaryReader(fileStream).ReadString() == "Users";
                fileStream.Close();
                if (isUsersFile == false)
                    return false;
            }
            catch
            {
                // fileStream is null if opening failed, and the inner catch absorbs that case.
                try
                {
                    fileStream.Close();
                }
                catch
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes only when the first string stored in the file begins with "Settings". A shorter
        /// string makes Substring throw, which is caught and gives false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            // Test if a file is a proper Settings file
            FileStream fileStream = null;
            bool isSettingsFile;

            // Try to read file
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                isSettingsFile = new BinaryReader(fileStream).ReadString().Substring(0, 8) == "Settings";
                fileStream.Close();
                if (isSettingsFile == false)
                    return false;
            }
            catch
            {
                try
                {
                    fileStream.Close();
                }
                catch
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

        private bool SaveFileSettings()
        {
            // Save the settings in file
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);

            try
            {
                binaryWriter.Write(useAdvancedFileSettings.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Only the part before the first '.' is kept when other extensions are removed, so
        /// "a.b.txt" with "pdf" gives "a.pdf". Dots inside the extension argument are dropped, so
        /// ".pdf" and "pdf" behave the same.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // Set fileName final extension str

            // Exits if file name is empty
            if (string.IsNullOrEmpty(fileName))
                return "";

            // Exit if extension is empty
            if (string.IsNullOrEmpty(extension))
                return fileName;

            // Remove any points in extension string
            extension = extension.Replace(".", "");

            // Remove any other extension in fileName string
            if (removeOtherExtensions == true)
            {
                for (int index = 0; index < fileName.Length; ++index)
                {
                    if (fileName.Substring(index, 1) == ".")
                    {
                        fileName = fileName.Substring(0, index);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// Digits are weighted 1, 2, 1, 2 and so on from the right, and any product above 9 has 9
        /// taken off, which is the same as adding its two digits. For "18", 8*1 = 8 and 1*2 = 2, so
        /// the sum is 10 and the result is true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            // Checks the sum of the luhn calculation of the given string. If the sum equals x0 then return true otherwise return false e.g. 380 returns true 385 returns false

            int intLuhnValue;
            short sumLuhn = 0;
            short addLuhnSum = 0;

            // The rightmost digit starts at weight 1 because here it is taken to be the check
            // digit already in place.
            intLuhnValue = 1;

            // Remove any blanks in the string given, e.g. in the credit card number 1001 2232 3212 1231
            strValue = strValue.Replace( "-", "");
            strValue = strValue.Replace( " ", "");

            // Do a luhn calculation starting from the right
            for (int i = strValue.Length; i > 0; i += -1)
            {
                try
                {
                    // A non-digit character makes the conversion throw, so the result is false
                    // instead of skipping the character. Only dashes and spaces are removed before
                    // this point.
                    addLuhnSum = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intLuhnValue);
                }
                catch (System.Exception excep)
                {
                    // Cannot convert e.g. points or comma to short
                    return false;
                }
                // A product is at most 9*2 = 18, so taking off 9 once always gives its digit sum.
                if (addLuhnSum > 9)
                {
                    sumLuhn = (short)(sumLuhn + addLuhnSum - 9);
                }
                else
                {
                    sumLuhn = (short)(addLuhnSum + sumLuhn);
                }
                // Weights alternate 1, 2, 1, 2, because at 3 the value is set back to 1.
                intLuhnValue = (short)(intLuhnValue + 1);
                if (intLuhnValue == 3)
                {
                    intLuhnValue = 1;
                }
            }

            // Return true or false
            if (Convert.ToString(sumLuhn).EndsWith("0"))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// This computes the digit to append, not a check of the string. For "1": 1*2 = 2, so the
        /// sum is 2, 10 - 2 gives 8, and the result is "8", which makes "18" pass CheckLuhn.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            // Checks the sum of the luhn calculation of the given string.
            // Returns the needed char to make the string a proper luhn string
            // String "E" is returned on error

            int intLuhnValue;

            short sumLuhn = 0;

            string strAddLuhn;

            short addLuhnSum = 0;

            short returnLuhnValue;

            // The weights start at 2 because the digit returned here will take weight 1 once it is
            // appended on the right.
            intLuhnValue = 2;

            // Remove any blanks in the string given, e.g. in the credit card number 1001 2232 3212 1231
            strValue = strValue.Replace( "-", "");
            strValue = strValue.Replace( " ", "");

            // Do a luhn calculation starting from the right
            for (int i = strValue.Length; i > 0; i += -1)
            {
                try
                {
                    addLuhnSum = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intLuhnValue);
                }
                catch (System.Exception excep)
                {
                    // Cannot convert e.g. points or comma to short
                    return "E";
                }
                if (addLuhnSum > 9)
                {
                    sumLuhn = (short)(sumLuhn + addLuhnSum - 9);
                }
                else
                {
                    sumLuhn = (short)(addLuhnSum + sumLuhn);
                }
                intLuhnValue = (short)(intLuhnValue + 1);
                if (intLuhnValue == 3)
                {
                    intLuhnValue = 1;
                }
            }

            strAddLuhn = Convert.ToString(sumLuhn);

            // The check digit is 10 minus the last digit of the sum. A sum ending in 0 gives 10,
            // which the next step turns into 0.
            returnLuhnValue = (short)(10 - Convert.ToInt16(strAddLuhn.Substring(strAddLuhn.Length - 1, 1)));

            if (returnLuhnValue == 10)
            {
                returnLuhnValue = 0;
            }

            return Convert.ToString(returnLuhnValue);
        }

        /// <summary>
        /// This sorts by building a new list. Each source item is put at the first slot whose value
        /// it sorts before, and the later items are shifted down. Slots that are still empty hold
        /// the marker "%&amp;", and an item is placed in the first empty slot it reaches. The whole
        /// sort is O(n²).
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            ListViewItem[] new_items;
            int i;
            int j;
            int item_num;
            short num_sub_items;
            string text1;
            string text2;
            string text_new;
            bool is_text_double;
            bool is_text_date;
            int num_compare_fail;
            int num_compare_fail_date;

            // Get the the number of items
            int itemNumber = listView.Items.Count;

            // Return if the ListView is empty
            if (itemNumber < 1)
                return;

            // Get the number of subitems
            num_sub_items = (short)listView.Items[0].SubItems.Count;

            // Expect all values to be numeric
            is_text_double = true;
            is_text_date = true;

            // Sort
            listView.Sorting = System.Windows.Forms.SortOrder.None;
            Cursor = Cursors.WaitCursor;

            // Make an array to hold the new item order
            new_items = new ListViewItem[itemNumber - 1 + 1];

            // Fill the new items with empty markers
            for (i = 0; i < itemNumber; i++)
            {
                new_items[i] = new ListViewItem();
                new_items[i].Text = "%&";
                for (j = 0; j < num_sub_items; j++)
                {
                    new_items[i].SubItems.Add("%&");
                }
            }

            // Perform a bubble sort
            num_compare_fail = 0;
            num_compare_fail_date = 0;
            for (item_num = 0; item_num < itemNumber; item_num++)
            {
                for (j = 0; j < itemNumber; j++)
                {
                    // Get the values of the subitems
                    if (ascending == true)
                    {
                        text1 = listView.Items[item_num].SubItems[indexColumn].Text;
                        text2 = new_items[j].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        text2 = listView.Items[item_num].SubItems[indexColumn].Text;
                        text1 = new_items[j].SubItems[indexColumn].Text;
                    }
                    text_new = new_items[j].SubItems[indexColumn].Text;

                    // Attempt to convert to see if anything is not numeric
                    if (is_text_double == true)
                    {
                        try
                        {
                            // Both '.' and ',' are changed to the decimal separator set in
                            // strDecimal before parsing, in text1 and text2, and the changed
                            // texts are what gets compared below.
                            if (strDecimal == ".")
                            {
                                text1 = text1.Replace(",", ".");
                                text2 = text2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                text1 = text1.Replace(".", ",");
                                text2 = text2.Replace(".", ",");
                            }
                            if (j == 0)
                                Convert.ToDouble(ascending ? text1 : text2);
                        }
                        catch (System.Exception excep)
                        {
                            // Cannot convert, sorting as text
                            num_compare_fail += 1;
                            if (num_compare_fail > 2)
                            {
                                // More than 2 items which is not doubles, sorting all items as strings
                                is_text_double = false;
                            }
                        }
                    }
                    // Attempt to convert to see if anything is not a date
                    if (is_text_date == true && j == 0)
                    {
                        try
                        {
                            System.DateTime dateValue = Convert.ToDateTime(ascending ? text1 : text2);
                        }
                        catch (System.Exception excep)
                        {
                            // Cannot convert, sorting as text
                            num_compare_fail_date += 1;
                            if (num_compare_fail_date > 2)
                            {
                                // More than 2 items which is not dates, sorting all items as strings
                                is_text_date = false;
                            }
                        }
                    }

                    // Compare this item with item j
                    if (CompareStrings(text1, text2, is_text_double, is_text_date) < 0 && text_new != "%&")
                    {
                        // Shifts the items from j onward down by one to open slot j. The last slot
                        // is overwritten, and it is always still empty at this point because fewer
                        // than itemNumber items have been placed.
                        for (i = itemNumber - 1; i >= j + 1; i += -1)
                        {
                            CloneListViewItem(new_items[i], new_items[i - 1]);
                        }
                        CloneListViewItem(new_items[j], listView.Items[item_num]);
                        // Setting j past the end leaves the inner loop once the item is placed.
                        j = itemNumber + 1;
                    }
                    else if (text_new == "%&")
                    {
                        CloneListViewItem(new_items[j], listView.Items[item_num]);
                        j = itemNumber + 1;
                    }
                }
            }

            // Place the items in their new order
            listView.Items.Clear();
            for (i = 0; i < itemNumber; i++)
            {
                listView.Items.Add(new_items[i]);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text of item2 into item1 in place, because the items in new_items must keep
        /// their own instances to be added to the list later. Any exception is swallowed and leaves
        /// a partial copy.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // Clone item 2 in item 1
            try
            {
                item1.Text = item2.Text;
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (System.Exception excep)
            {
            }
        }

        /// <summary>
        /// Numbers are tried first, then dates, then text. If a number parse fails, dates are tried
        /// next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Compare the values of string1 and string2. If they both can be converted to numeric values then convert them and compare the numeric values

            double double1;
            double double2;

            System.DateTime date1;
            System.DateTime date2;

            // Check if both strings can be converted to integers
            if (tryDouble == true)
            {
                try
                {
                    double1 = Convert.ToDouble(string1);
                    double2 = Convert.ToDouble(string2);

                    // Has to be converted to doubles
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
                catch (System.Exception excep)
                {
                }
            }

            // Check if both strings can be converted to dates
            if (tryDate == true)
            {
                try
                {
                    date1 = Convert.ToDateTime(string1);
                    date2 = Convert.ToDateTime(string2);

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
                catch (System.Exception excep)
                {
                    // Not both can be converted to dates
                }
            }

            // Compare as text
            return (short)(string.Compare(string1, string2));
        }

        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when strCheck matches any pattern in a ';' or '|' separated list. "abc"
        /// matches exactly, "abc%" matches the start, "%abc" matches the end, "%abc%" matches
        /// anywhere, and "%" alone matches anything. Matching is case-sensitive and works on the
        /// trimmed strCheck.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Returns true if substring in array is found in strCheck otherwise returns false
            // The substrings in strSubStrings has to be divided by a ';' or a '|'
            // You can also add substring like this: %stringParameter or this stringParameter%, both works the same way
            // Add both of them like this: %stringParameter%
            // Add a divider in check string in the end of strings if you search for %

            string[] strTempSubStrings;
            int i;
            int j;
            short numberSubStrings = 1;
            short counTemp;
            short lastIndex;

            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
                return false;

            strCheck = strCheck.Trim();

            // Make array
            for (j = 0; j < strSubStrings.Length - 1; j++)
            {
                if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                {
                    numberSubStrings += 1;
                }
            }
            strTempSubStrings = new string[numberSubStrings];

            // Empty array
            for (j = 0; j < strTempSubStrings.Length; j++)
            {
                strTempSubStrings[j] = "";
            }

            counTemp = 0;
            lastIndex = 0;

            // The appended dividers make sure the final pattern is closed off by a divider and
            // saved by the loop below.
            strSubStrings = strSubStrings + ";;";
            for (j = 0; j < strSubStrings.Length - 1; j++)
            {
                if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                {
                    strTempSubStrings[counTemp] = strSubStrings.Substring(lastIndex, j - lastIndex).Trim();
                    lastIndex = (short)(j + 1);
                    counTemp = (short)(counTemp + 1);
                    // Stops once every slot is filled, so the extra dividers added above create no
                    // entries beyond the counted ones.
                    if (counTemp == strTempSubStrings.Length)
                        break;
                }
            }

            // Check if any of the strings are good
            for (i = 0; i < strTempSubStrings.Length; i++)
            {
                if (strTempSubStrings[i] == "%")
                {
                    // Empty check, return true
                    return true;
                }
                // Patterns that are empty once the '%' signs are removed, and patterns longer than
                // strCheck, are skipped. This also protects the Substring calls below from going
                // out of range.
                if (strTempSubStrings[i].Replace("%", "").Length > 0 && strTempSubStrings[i].Replace("%", "").Length <= strCheck.Length)
                {
                    if (strTempSubStrings[i].Contains("%") == false && strTempSubStrings[i] == strCheck)
                    {
                        // Exact match without any '%' in the string
                        return true;
                    }
                    else if (strTempSubStrings[i].Substring(strTempSubStrings[i].Length - 1, 1) == "%" && strTempSubStrings[i].Substring(0, 1) == "%")
                    {
                        // One of the strings contain both a starting and ending '%' in it
                        strTempSubStrings[i] = strTempSubStrings[i].Substring(1, strTempSubStrings[i].Length - 2);
                        // Now we have removed the '%' we now look for the remaining string in strCheck

                        // Check sub string contains without any '%' on either side, works also if there is none '%' on either end after the '%' has been taken off
                        if (strCheck.Contains(strTempSubStrings[i]) || strCheck == strTempSubStrings[i])
                        {
                            return true;
                            // Sub string found
                        }
                    }
                    else if (strTempSubStrings[i].Substring(strTempSubStrings[i].Length - 1, 1) == "%")
                    {
                        // One of the strings contain an ending '%'
                        strTempSubStrings[i] = strTempSubStrings[i].Substring(0, strTempSubStrings[i].Length - 1);

                        // Now we have removed the '%' we now look for the remaining string in strCheck from the start

                        // Check sub string contains without any '%' on either side, works also if there is none '%' on either end after the '%' has been taken off
                        if (strTempSubStrings[i].Length <= strCheck.Length)
                        {
                            string strTemp = strTempSubStrings[i];
                            if (strCheck.Substring(0, strTemp.Length) == strTemp)
                            {
                                return true;
                                // Sub string found
                            }
                        }

                    }
                    else if (strTempSubStrings[i].Substring(0, 1) == "%")
                    {
                        // One of the strings contain a starting '%'
                        strTempSubStrings[i] = strTempSubStrings[i].Substring(1, strTempSubStrings[i].Length - 1);

                        // Now we have removed the '%' we now look for the remaining string in strCheck from the end

                        // Check sub string contains without any '%' on either side, works also if there is none '%' on either end after the '%' has been taken off
                        if (strTempSubStrings[i].Length <= strCheck.Length)
                        {
                            string strTemp = strTempSubStrings[i];
                            if (strCheck.Substring(strCheck.Length - strTempSubStrings[i].Length, strTemp.Length) == strTemp)
                            {
                                return true;
                                // Sub string found
                            }

                        }
                    }
                }
            }
            
            // Sub string not found
            return false;
        }

        /// <summary>
        /// This builds a payment reference from up to three numbers. The fields whose order setting
        /// is 1 go first, then those with 2, then those with 3. A field whose order is not 1 to 3
        /// is left out.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // Returns a calculated OCR number with added sum control digit. 
            // If ocrUse is not activated return "0"

            string strOCR = "";
            string strSum;
            short numberOcr;
            
            // When OCR is not in use, the text "0" is returned instead of a reference.
            if (ocrUse == false)
                return "0";

            // Add customerNumber
            if (ocrCustomerNumberOrder == 1)
                strOCR = strOCR + customerNumber;

            // Add billNumber
            if (ocrBillNumberOrder == 1)
                strOCR = strOCR + billNumber;

            // Add organisationNumber
            if (ocrOrganisationNumberOrder == 1)
                strOCR = strOCR + organisationNumber;

            // Add customerNumber
            if (ocrCustomerNumberOrder == 2)
                strOCR = strOCR + customerNumber;

            // Add billNumber
            if (ocrBillNumberOrder == 2)
                strOCR = strOCR + billNumber;

            // Add organisationNumber
            if (ocrOrganisationNumberOrder == 2)
                strOCR = strOCR + organisationNumber;

            // Add customerNumber
            if (ocrCustomerNumberOrder == 3)
                strOCR = strOCR + customerNumber;

            // Add billNumber
            if (ocrBillNumberOrder == 3)
                strOCR = strOCR + billNumber;

            // Add organisationNumber
            if (ocrOrganisationNumberOrder == 3)
                strOCR = strOCR + organisationNumber;

            // Add extra numbers to fill minimum length
            if (strOCR.Length < minimumOcrNumber)
            {
                numberOcr = (short)(minimumOcrNumber - strOCR.Length);
                if (numberOcr > fillOcrNumber.Length)
                    numberOcr = (short)fillOcrNumber.Length;
                strOCR = strOCR + fillOcrNumber.Substring(0, numberOcr);
            }

            // Add zeros to fill minimum length
            if (strOCR.Length < minimumOcrNumber)
            {
                // This holds 40 zeros, so a minimumOcrNumber that needs more than 40 padding
                // characters makes Substring throw.
                string strTemp = "0000000000000000000000000000000000000000";
                strOCR = strOCR + strTemp.Substring(0, minimumOcrNumber - strOCR.Length);
            }

            // If the string is too long clip it
            numberOcr = maximumOcrNumber;
            if (strOCR.Length > numberOcr)
            {
                strOCR = strOCR.Substring(0, numberOcr);
            }

            // Add the amount of OCR numbers
            strSum = Convert.ToString(strOCR.Length);
            // For a one-digit length that digit is used as it is. For a two-digit length only its
            // second digit is kept, so 12 and 22 both give "2".
            if (strSum.Length > 1)
            {
                strSum = strSum.Substring(1, 1);
            }
            // At least two characters are needed here, or Substring throws.
            strOCR = strOCR.Substring(0, strOCR.Length - 2);
            strOCR = strOCR + strSum;

            // Add the luhn sum control digit
            return strOCR + GetLuhn(strOCR);
        }

        /// <summary>
        /// Single quotes and '*' are always removed. When fileName is true, the characters ':',
        /// '\', '/', '?', '"', '&lt;', '&gt;' and '|' are also removed, so the result can be used
        /// as one path segment.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Remove invalid path characters for a path, returns a clean path.

            // Single quote is not valid
            path = path.Replace("'", "");
            path = path.Replace(@"*", "");

            // Remove additional chars if it is a file name
            if (fileName == true)
            {
                // Remove colon ':'
                path = path.Replace(":", "");
                path = path.Replace("\\", "");
                path = path.Replace("/", "");
                path = path.Replace(@"/", "");
                path = path.Replace(@"?", "");
                path = path.Replace(@"""", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }

            return path;
        }

        /// <summary>
        /// An existing directory returns true with no prompt. Otherwise the user is asked to create
        /// it only when createPath is true, and false is returned on "No" or on failure. Languages
        /// other than en, no, de and fi get the Swedish text.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            // Validate paths

            string strString;

            // Return true if the path exists
            if (Directory.Exists(path) == true)
                return true;

            // If the path does not exist
            if (createPath == true)
            {
                // Check if the directory should be create
                if (selectedLanguage == "en")
                {
                    strString = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strString = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strString = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strString = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strString = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                if (MessageBox.Show(this, strString, GetMessageTitle(strString)
                    , MessageBoxButtons.YesNo
                    , MessageBoxIcon.Question) == DialogResult.No)

                    return false;

                // Create directory
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception ex)
                {
                    if (selectedLanguage == "en")
                    {
                        strString = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strString = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strString = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strString = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strString = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(strString, GetMessageTitle(strString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            // Path is invalid
            if (selectedLanguage == "en")
            {
                strString = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                strString = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                strString = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                strString = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                strString = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(strString, GetMessageTitle(strString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Creates the directory without asking. Any failure is reported only as false.
        /// </summary>
        private bool CreatePath(string path)
        {
            // Return true if path exist otherwise create the path

            if (Directory.Exists(path) == true)
                return true;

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

        /// <summary>
        /// Same insertion approach and "%&amp;" empty marker as SortListView, but the items are
        /// stored as their ToString() text. The dropdown therefore holds strings afterwards,
        /// whatever objects it held before.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            string[] new_items;
            int i;
            int j;
            int item_num;
            string text1;
            string text2;
            string text_new;
            bool is_text_double;
            bool is_text_date;
            int num_compare_fail;
            int num_compare_fail_date;

            // Get the the number of items
            short itemNumber = (short)comboBox.Items.Count;

            // Return if the ComboBox is empty
            if (itemNumber < 1)
                return;

            // Expect all values to be numeric
            is_text_double = true;
            is_text_date = true;

            // Make an array to hold the new item order
            new_items = new string[itemNumber - 1 + 1];

            // Fill the new items with empty markers
            for (i = 0; i < itemNumber; i++)
            {
                new_items[i] = "%&";
            }

            // Perform a bubble sort
            num_compare_fail = 0;
            num_compare_fail_date = 0;
            for (item_num = 0; item_num < itemNumber; item_num++)
            {
                for (j = 0; j < itemNumber; j++)
                {
                    // Get the values of the items
                    if (ascending == true)
                    {
                        text1 = comboBox.Items[item_num].ToString();
                        text2 = new_items[j];
                    }
                    else
                    {
                        text2 = comboBox.Items[item_num].ToString();
                        text1 = new_items[j];
                    }
                    text_new = new_items[j];

                    // Attempt to convert to see if anything is not numeric
                    if (is_text_double == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                text1 = text1.Replace(",", ".");
                                text2 = text2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                text1 = text1.Replace(".", ",");
                                text2 = text2.Replace(".", ",");
                            }
                            if (j == 0)
                                Convert.ToDouble(ascending ? text1 : text2);
                        }
                        catch (System.Exception excep)
                        {
                            // Cannot convert, sorting as text
                            num_compare_fail += 1;
                            if (num_compare_fail > 2)
                            {
                                // More than 2 items which is not doubles, sorting all items as strings
                                is_text_double = false;
                            }
                        }
                    }
                    // Attempt to convert to see if anything is not a date
                    if (is_text_date == true)
                    {
                        try
                        {
                            System.DateTime dateValue = Convert.ToDateTime(text1);
                        }
                        catch (System.Exception excep)
                        {
                            // Cannot convert, sorting as text
                            num_compare_fail_date += 1;
                            if (num_compare_fail_date > 2)
                            {
                                // More than 2 items which is not dates, sorting all items as strings
                                is_text_date = false;
                            }
                        }
                    }

                    // Compare this item with item j
                    if (CompareStrings(text1, text2, is_text_double) < 0 && text_new != "%&")
                    {
                        for (i = itemNumber - 1; i >= j + 1; i += -1)
                        {
                            new_items[i] = new_items[i - 1];
                        }
                        new_items[j] = comboBox.Items[item_num].ToString();
                        j = itemNumber + 1;
                    }
                    else if (text_new == "%&")
                    {
                        new_items[j] = comboBox.Items[item_num].ToString();
                        j = itemNumber + 1;
                    }
                }
            }

            // Place the items in their new order
            comboBox.Items.Clear();
            for (i = 0; i < itemNumber; i++)
            {
                comboBox.Items.Add(new_items[i]);
            }
        }

        /// <summary>
        /// Counts dividers and adds 1, so an empty or blank phrase still gives 1. The overload
        /// without a divider gives 0 for that case.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            // Returns the number of words in a string  
            //  e.g. CountWords("Test1 Test2 Test3") returns 3,   CountWords("Test1")  return 1
            //  The space is replaces with divider in search
            int count;
            int i;

            phrase = phrase.Trim();

            count = 0;

            for (i = 0; i < phrase.Length; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    count = count + 1;
                }
            }

            return (int)(count + 1);
        }

        /// <summary>
        /// Each space is counted, so runs of spaces add extra words. For example "a  b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            // Returns the number of words in a string  
            //  e.g. CountWords("Test1 Test2 Test3") returns 3,   CountWords("Test1")  return 1
            int count;
            int i;

            phrase = phrase.Trim();

            if (phrase == "")
                return 0;

            count = 0;

            for (i = 0; i < phrase.Length; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    count = count + 1;
                }
            }

            return (int)(count + 1);
        }

        /// <summary>
        /// The split happens on each divider, and each part is trimmed.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // Returns the a string array of the words in the string
            // e.g. a string "Test1,Test2::Test3" with divider ',' givs 'Test1','Test2::Test3' as outcome
            string[] words;
            int num_chars;
            int i;
            int word_num;
            int num_words;
            string[] new_array = { "" };

            phrase = phrase.Trim();

            // Return an empty word if there are no words
            short arrayCount = (short)CountWords(phrase, divider);
            if (arrayCount == 0)
            {
                new_array = new string[1];
                new_array[0] = "";
                return new_array;
            }

            // Make room for all the words
            words = new string[arrayCount];

            // Empty words array
            for (i = 0; i < words.Length; i++)
            {
                words[i] = "";
            }

            // Extract the words
            num_chars = -1;
            word_num = 0;
            num_words = 0;
            for (i = 0; i < phrase.Length; i++)
            {
                num_chars = num_chars + 1;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    // Found a divider

                    // Save the words we've found so far
                    if (num_chars >= 0)
                    {
                        words[word_num] = phrase.Substring(num_words, num_chars);
                        words[word_num] = words[word_num].Trim();
                        word_num = word_num + 1;
                    }

                    // Returns early once the array is full, so a part after the last counted
                    // divider is never written out of bounds.
                    if (word_num == CountWords(phrase, divider))
                    {
                        return words;
                    }

                    // Get ready to look for the next word
                    num_words = i + 1;
                    // Starting at -1 balances the increment at the top of the loop, so the next
                    // part starts counting from 0 at index i + 1.
                    num_chars = -1;
                }
            }
            if (phrase.Length > 0)
            {
                // The rest after the last divider becomes the final word, and like the earlier
                // words it is trimmed.
                words[word_num] = phrase.Substring(num_words, (int)(num_chars + 1)).Trim();
            }

            return words;
        }

        /// <summary>
        /// Splits on single spaces, and the array size comes from CountWords(phrase). An empty or
        /// blank phrase returns an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            // Returns the a string array of the words in the string
            int num_chars;
            int i;
            int word_num;
            int num_words;

            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];

            string[] words = new string[CountWords(phrase)];

            num_chars = 0;

            num_words = 0;
            word_num = 0;
            // Extract the words
            for (i = 1; i < phrase.Length; i++)
            {
                num_chars = num_chars + 1;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // Found a space
                    if (num_chars != 0)
                    {
                        words[word_num] = phrase.Substring(num_words, num_chars);
                        word_num = word_num + 1;
                    }

                    if (word_num == CountWords(phrase))
                    {
                        return words;
                    }

                    // Get ready to look for the next word
                    num_words = i + 1;
                    num_chars = -1;
                }
            }
            words[word_num] = phrase.Substring(num_words, num_chars + 1);
            Array.Resize(ref words, word_num + 1);
            return words;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {
            // Convert short to UserAccess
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
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Same counting as CountWords with ';', so an empty phrase still gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            // Returns the number of strings in a string divided by ';'
            //  e.g. CountServerStrings("Test1;Test2;Test3") returns 3,   CountServerStrings("Test1")  return 1
            int count;
            int i;

            phrase = phrase.Trim();

            count = 0;

            for (i = 0; i < phrase.Length; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    count = count + 1;
                }
            }

            return (int)(count + 1);
        }

        /// <summary>
        /// Splits on ';' and trims each part. A blank phrase returns an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Returns a string array of the strings divided by ';' in the string
            int num_chars;
            int i;
            int word_num;
            int num_words;

            phrase = phrase.Trim();

            if (phrase.Trim() == "")
                return new string[0];

            string[] words = new string[CountServerStrings(phrase)];

            num_chars = 0;

            num_words = 0;
            word_num = 0;
            // Extract the words
            for (i = 1; i < phrase.Length; i++)
            {
                num_chars = num_chars + 1;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    // Found a divider

                    // Save the words we've found so far
                    if (num_chars >= 0)
                    {
                        words[word_num] = phrase.Substring(num_words, num_chars);
                        words[word_num] = words[word_num].Trim();
                        word_num = word_num + 1;
                    }

                    if (word_num == CountServerStrings(phrase))
                    {
                        return words;
                    }

                    // Get ready to look for the next word
                    num_words = i + 1;
                    num_chars = -1;
                }
            }
            words[word_num] = phrase.Substring(num_words, num_chars + 1).Trim();
            return words;
        }
    }
}
