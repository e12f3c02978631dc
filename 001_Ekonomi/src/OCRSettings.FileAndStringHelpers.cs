using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class OCRSettings : Form
    {
        #region "Functions"
        private bool LoadUsersTest(string fileName)
        {
            //Open file
            FileStream fileStream = null;
            BinaryReader binaryReader;

            //Open file
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                binaryReader = new BinaryReader(fileStream);
                // The file counts as a users file only if its first BinaryWriter string is exactly
                // "Users". Any read error, including a missing file, returns false.
                if (binaryReader.ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch
            {
                try
                {
                    fileStream.Close();
                }
                catch { }

                return false;
            }

            return true;
        }

        private bool LoadSettingsTest(string fileName)
        {
            //Open file
            FileStream fileStream = null;
            BinaryReader binaryReader;

            //Open file
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                binaryReader = new BinaryReader(fileStream);
                // Only the first eight characters must be "Settings". A shorter first string
                // throws in Substring and ends as false through the catch.
                if (binaryReader.ReadString().Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch
            {
                try
                {
                    fileStream.Close();
                }
                catch { }

                return false;
            }

            return true;
        }
        private bool LoadFileSettings()
        {
            return true;
        }
        
        /// <summary>
        /// Writes two length-prefixed strings in this order: the flag as text, then the file name.
        /// A reader must read them in the same order. FileMode.Create replaces any existing file.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            try
            {
                //Settings
                binaryWriter.Write(useAdvancedFileSettings.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                // The stream is left open on this path.
                return false;
            }
            fileStream.Close();

            return true;
        }

        //Set File Name Extension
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

            // Every dot in the extension is dropped, so ".pdf" and "pdf" give the same result.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                for (int i = 0; i < fileName.Length; i++)
                {
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i); //Remove other extension and the dot
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }
        #endregion

        //Functions related to OCR Numbers

        //Options
        private bool CheckLuhn(string strValue)
        {
            short intMultiply = 1;
            int intLoop;
            Int16 intLength;
            int intStringLength = strValue.Length;
            int intValue;
            Int16 intCheckValue = 0; //The sum of all digits

            //Remove all dashes and spaces
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            //Loop through all digits in the string
            for (intLoop = strValue.Length; intLoop > 0; intLoop--)
            {
                //Get current digit
                try
                {
                    intLength = (short)(Convert.ToInt16(strValue.Substring(intLoop - 1, 1)) * intMultiply);
                }
                catch (Exception)
                {
                    return false;
                }

                //Add result to the check digit
                if (intLength > 9)
                    intCheckValue = (short)(intCheckValue + intLength - 9);
                else
                    intCheckValue = (short)(intLength + intCheckValue);

                //Set next multi
                intMultiply = (short)(intMultiply + 1);
                if (intMultiply == 3) intMultiply = 1;
            }

            //The check digit ends with 0 if luhn number is correct
            if (Convert.ToString(intCheckValue).EndsWith("0") == true)
                return true;
            else //Not using Luhn algorithm
                return false;
        }

        /// <summary>
        /// Computes the Luhn check digit to append. The rightmost digit is doubled, and the factor
        /// alternates 2, 1, 2 moving left. Products above 9 lose 9, which equals adding their
        /// digits. Example "123": 3*2=6, 2*1=2, 1*2=2, sum 10, last digit 0, 10-0=10, which becomes
        /// "0". Any character that is not a digit after removing dashes and spaces returns "E".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short intMultiply = 2;
            int intLoop;
            short intLength;
            int intStringLength = strValue.Length;
            short intValue;
            short intCheckValue = 0; //The sum of all digits
            string strCheckValue;

            //Remove all dashes and spaces
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            //Loop through all digits in the string
            for (intLoop = strValue.Length; intLoop > 0; intLoop--)
            {
                //Get current digit
                try
                {
                    // Convert.ToInt16 throws on a non-digit character, which ends the method with
                    // "E".
                    intLength = (short)(Convert.ToInt16(strValue.Substring(intLoop - 1, 1)) * intMultiply);
                }
                catch (Exception)
                {
                    return "E"; //Error
                }

                //Add result to the check digit
                if (intLength > 9)
                    intCheckValue = (short)(intCheckValue + intLength - 9);
                else
                    intCheckValue = (short)(intLength + intCheckValue);

                //Set next multi
                intMultiply = (short)(intMultiply + 1);
                if (intMultiply == 3) intMultiply = 1;
            }

            //Get the last digit of the check value and take minus from 10
            strCheckValue = Convert.ToString(intCheckValue);
            strValue = strCheckValue.Substring(strCheckValue.Length - 1, 1);
            intValue = (short)(10 - Convert.ToInt16(strValue));

            //Check if the last number is 10, then convert it to 0
            intValue = (intValue != 10 ? intValue : (short)0);

            return Convert.ToString(intValue); //The Luhn number to append to the string
        }

        /// <summary>
        /// Sorts the rows by one column through insertion into a new array. Slots holding the text
        /// "%&amp;" count as empty, so a cell whose text is exactly "%&amp;" is handled as an empty
        /// slot. Values are compared as numbers or dates until more than two values fail to parse,
        /// and from then on as plain strings.
        /// </summary>
        private void SortListView(ListView listView, Int16 indexColumn, bool ascending)
        {
            int intCount = listView.Items.Count;
            int intLoop;

            if (intCount >= 1)
            {
                string strString1;
                int intIndex;
                int intMove;
                int intLoop2;
                string strString2, strString3;
                int intCols;
                bool blnTryDouble = true;
                int intNumberErrorCount = 0;
                bool blnTryDate = true;
                int intDateErrorCount = 0;
                ListViewItem[] listViewItem = null;

                intCols = listView.Items[0].SubItems.Count;

                strString2 = "%&";

                listView.Sorting = System.Windows.Forms.SortOrder.None;
                this.Cursor = Cursors.WaitCursor;

                //Add items to a new array
                listViewItem = new System.Windows.Forms.ListViewItem[intCount];
                for (int i = 0; i < intCount; i++)
                {
                    listViewItem[i] = new ListViewItem();
                    listViewItem[i].Text = strString2;
                    for (int j = intCols; j > 0; j--)
                    {
                        listViewItem[i].SubItems.Add(strString2);
                    }
                }

                for (int i = 0; i < intCount; i++)
                {
                    for (intLoop = 0; intLoop < intCount; intLoop++)
                    {
                        //Count error if catch is used in the try method below
                        if (ascending == true)
                        {
                            //If ascending = true the highes values are bottom in the listview
                            strString1 = listView.Items[i].SubItems[indexColumn].Text;
                            strString3 = listViewItem[intLoop].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            strString3 = listView.Items[i].SubItems[indexColumn].Text;
                            strString1 = listViewItem[intLoop].SubItems[indexColumn].Text;
                        }

                        //Compare current string check if it is smaller or same as in the list the value should be placed. If it is placed between last
                        //item for the new list and the last one in the original list
                        strString2 = listViewItem[intLoop].SubItems[indexColumn].Text;
                        //Try to convert to double for validation
                        if (blnTryDouble == true)
                        {
                            try
                            {
                                //Check if decimal point is used and change it so convert is working as it should
                                if (strDecimal == ".")
                                {
                                    strString1 = strString1.Replace(",", ".");
                                    strString3 = strString3.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strString1 = strString1.Replace(".", ",");
                                    strString3 = strString3.Replace(".", ",");
                                }
                                if (intLoop == 0)
                                    Convert.ToDouble(ascending ? strString1 : strString3);
                            }
                            catch (Exception)
                            {
                                intNumberErrorCount++;
                                // After the third failed parse, comparisons stop treating the
                                // column as numeric for all later rows.
                                blnTryDouble = intNumberErrorCount > 2 ? false : blnTryDouble;
                            }
                        }
                        //Try to convert to date for validation
                        if (blnTryDate == true && intLoop == 0)
                        {
                            try
                            {
                                DateTime dtmTemp = Convert.ToDateTime(ascending ? strString1 : strString3);
                            }
                            catch (Exception)
                            {
                                intDateErrorCount++;
                                blnTryDate = intDateErrorCount > 2 ? false : blnTryDate;
                            }
                        }

                        //Try to see if double and date works with the current column, if the values is not the same it['s better to compare strings
                        if (CompareStrings(strString1, strString3, blnTryDouble, blnTryDate) < 0 && strString2 != "%&")
                        {
                            // The tail is shifted down one slot from the end to open intLoop. The
                            // last slot is still empty, since fewer than intCount rows are placed
                            // so far.
                            intIndex = intCount - 1;

                            //Move values down
                            if (intIndex > intLoop)
                            {
                                do
                                {
                                    CloneListViewItem(listViewItem[intIndex], listViewItem[intIndex - 1]);
                                    //Get next value
                                    intIndex--;
                                } while (intIndex > intLoop);
                            }

                            //Place value
                            CloneListViewItem(listViewItem[intLoop], listView.Items[i]);

                            //Go forward
                            intLoop = intCount + 1;
                        }
                        else if (strString2 == "%&")
                        {
                            CloneListViewItem(listViewItem[intLoop], listView.Items[i]);
                            intLoop = intCount + 1;
                        }
                    }

                }

                // The control is refilled from the sorted copies, so the original item objects are
                // replaced.
                listView.Items.Clear();
                for (intIndex = 0; intIndex < intCount; intIndex++)
                {
                    listView.Items.Add(listViewItem[intIndex]);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies text from item2 into item1. Any exception, for example a shorter item2, is
        /// swallowed, leaving item1 partly copied.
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
        /// Returns -1, 0 or 1 for the numeric and date cases. If a number parse fails, dates are
        /// tried next when tryDate is set, then text.
        /// </summary>
        private Int16 CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                //Check if the values is numbers
                try
                {
                    double dblString1 = Convert.ToDouble(string1);
                    double dblString2 = Convert.ToDouble(string2);
                    if (dblString1 < dblString2)
                    {
                        return -1;
                    }
                    if (dblString1 > dblString2)
                    {                     
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }

            //Check if the column containes dates
            if (tryDate == true)
            {
                try
                {
                    DateTime dateString1 = Convert.ToDateTime(string1);
                    DateTime dateString2 = Convert.ToDateTime(string2);
                    if (dateString1 < dateString2)
                    {
                        return -1;
                    }
                    if (dateString1 > dateString2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            //Compare the strings if neither date or number which is always ok for a string value
            return (Int16)string.Compare(string1, string2);
        }

        private Int16 CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false); //Do not try to compare using dates
        }

        //Functions related to strings
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            //Check a specific string if is contains or is containet by a substring

            string[] strStrings;
            short intCount = 1;
            int intStringLenght;
            int intLoop;
            Int16 intArrayLoop;
            int intWordLoop;
            short intCurrentPlace = 0;
            short intCurrentWord = 0;

            if (string.IsNullOrEmpty(strSubStrings.Trim()) == true || string.IsNullOrEmpty(strCheck.Trim()) == true)
            {
                return false;
            }

            strCheck = strCheck.Trim();

            //Determine no of words devided with ; and | if one of the following chars
            intStringLenght = strSubStrings.Length - 1;
            for (intLoop = 0; intLoop < intStringLenght; intLoop++)
            {
                if (strSubStrings.Substring(intLoop, 1) == ";" || strSubStrings.Substring(intLoop, 1) == "|")
                    intCount++;
            }
            
            //Create array to store all substrings
            strStrings = new string[intCount];
            for (intArrayLoop = 0; intArrayLoop < strStrings.Length; intArrayLoop++)
            {
                strStrings[intArrayLoop] = "";
            }

            //Separate substrings into objects in the array
            intCurrentPlace = 0;
            intCurrentWord = 0;
            // The appended separators make sure the last entry is closed by a separator and
            // stored. The break stops once the array is full.
            strSubStrings = strSubStrings + ";;"; //Add extra string because the method list starting at 0 and not ending in a ; or | char
            intStringLenght = (short)(strSubStrings.Length - 1);
            for (intLoop = 0; intLoop < intStringLenght; intLoop++)
            {
                if (strSubStrings.Substring(intLoop, 1) == ";" || strSubStrings.Substring(intLoop, 1) == "|")
                {
                    strStrings[intCurrentWord] = strSubStrings.Substring(intCurrentPlace, intLoop - intCurrentPlace).Trim();
                    intCurrentPlace = (short)(intLoop + 1);
                    intCurrentWord++;

                    if (intCurrentWord == strStrings.Length)
                        break;

                }
            }

            //Compare the substrings
            for (intWordLoop = 0; intWordLoop < strStrings.Length; intWordLoop++)
            {
                if (strStrings[intWordLoop] == "%") //Empty txbox
                {
                    return true;
                }
                //Check if current space in aray is not empty and the length is ok
                else if (strStrings[intWordLoop].Replace("%", "").Length > 0 && strStrings[intWordLoop].Replace("%", "").Length <= strCheck.Length)
                {
                    //Check if a sub string should be compared, like this "X%" if it should find all strings begining with X but not X it self
                    if (strStrings[intWordLoop].Contains("%") == false)
                    {
                        //Search for the individual word
                        if (strStrings[intWordLoop] == strCheck)
                        {
                            //Match is Ok
                            return true;
                        }
                    }
                    else //Search with substring characters
                    {
                        //Check if the percentage mark is 1) at the end and 2) at the begining of the string, for example "%RA%", and has 2 "%" chars
                        if (strStrings[intWordLoop].Substring(strStrings[intWordLoop].Length - 1, 1) == "%" && strStrings[intWordLoop].Substring(0, 1) == "%")
                        {
                            //Get the string to search
                            strStrings[intWordLoop] = strStrings[intWordLoop].Substring(1, strStrings[intWordLoop].Length - 2);

                            //Search if the search regex use contains() or is same as the check string
                            if (strCheck.Contains(strStrings[intWordLoop]) || strCheck == strStrings[intWordLoop])
                            {
                                return true;
                            }
                        }
                        else
                        {
                            //Check if the percentage mark is used to identify strings begining with ex. "CC%" or strings containing ex. "%CC"
                            if (strStrings[intWordLoop].Substring(strStrings[intWordLoop].Length - 1, 1) == "%")
                            {
                                //Strings is at the begining of the strCheck
                                strStrings[intWordLoop] = strStrings[intWordLoop].Substring(0, strStrings[intWordLoop].Length - 1);

                                //Check if the length is not larger than the current strCheck string and if it has the same begining
                                if (strStrings[intWordLoop].Length <= strCheck.Length)
                                {
                                    if (strCheck.Substring(0, strStrings[intWordLoop].Length) == strStrings[intWordLoop])
                                    {
                                        //The string is the same and the substring is the right lenght if it is no match
                                        return true;
                                    }
                                }
                            }
                            else if (strStrings[intWordLoop].Substring(0, 1) == "%")
                            {
                                //Strings end with the current word
                                strStrings[intWordLoop] = strStrings[intWordLoop].Substring(1, strStrings[intWordLoop].Length - 1);

                                //Check if the length is not larger than the current strCheck string and if it has the same begining
                                if (strStrings[intWordLoop].Length <= strCheck.Length)
                                {
                                    String strLast = strStrings[intWordLoop];
                                    if (strCheck.Substring(strCheck.Length - strStrings[intWordLoop].Length, strLast.Length) == strLast)
                                    {
                                        //The string is the same and the substring is the right lenght if it is no match
                                        return true;
                                    }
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
            // "0" is returned instead of a reference when OCR numbers are turned off.
            if (ocrUse == false)
            {
                return "0";
            }

            string strTmp = "";
            string strLast;
            short intLength;

            //Connect all together, the placing is stored into the variable
            if (ocrCustomerNumberOrder == 1)
            {
                strTmp = strTmp + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                strTmp = strTmp + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                strTmp = strTmp + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                strTmp = strTmp + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                strTmp = strTmp + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                strTmp = strTmp + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                strTmp = strTmp + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                strTmp = strTmp + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                strTmp = strTmp + organisationNumber;
            }

            //Check the length of the string, fill in numbers at the end of the string if there is any
            if (strTmp.Length < minimumOcrNumber)
            {
                intLength = (short)(minimumOcrNumber - strTmp.Length);
                if (intLength > fillOcrNumber.Length)
                {
                    intLength = (short)fillOcrNumber.Length;
                }
                strTmp = strTmp + fillOcrNumber.Substring(0, intLength);
            }

            //Check if the string have more, add zeroes if the string is too small
            if (strTmp.Length < minimumOcrNumber)
            {
                strLast = "0000000000000000000000000000000000000000";
                // The zero string has 40 characters, so the missing count must not exceed 40 or
                // Substring throws.
                strTmp = strTmp + strLast.Substring(0, minimumOcrNumber - strTmp.Length);
            }

            //Check the maximum length of the number, remove all numbers after the maximum allowed length
            intLength = maximumOcrNumber;
            if (strTmp.Length > intLength)
            {
                strTmp = strTmp.Substring(0, intLength);
            }

            //Append length number
            strLast = Convert.ToString(strTmp.Length);
            if (strLast.Length > 1)
                strLast = strLast.Substring(1, 1); //Set the right digit if its bigger than 9
            // Drops the last two characters and appends one length digit, so the result keeps the
            // truncated length. Example: "12345678" (8) becomes "123456" + "8", then the Luhn
            // digit makes it 8 characters again. strTmp must hold at least two characters here or
            // Substring throws.
            strTmp = strTmp.Substring(0, strTmp.Length - 2); //Remove the original digit
            strTmp = strTmp + strLast; //Append length number

            //Append luhn number
            return strTmp + GetLuhn(strTmp);
        }
        //Functions related to file handling
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            //Remove all chars that are not allowed in paths and filenames
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            // Quotes and asterisks are always removed. The rest are stripped only for file names,
            // because separators and drive colons are needed in a path.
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
        /// Returns true only if the folder exists or the user agrees and it is created. Any
        /// language code not listed uses the final message.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            //Check if path exists or check with user if the path should be created
            string infoMessage;
            string errorMessage;

            if (Directory.Exists(path))
            {
                //The path is okey
                return true;
            }

            if (createPath == true)
            {
                //Choose language for info message
                if (selectedLanguage == "en")
                {
                    infoMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    infoMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    infoMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    infoMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    infoMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                //Show info message
                if (MessageBox.Show(this, infoMessage, GetMessageTitle(infoMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false; 
                }

                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        errorMessage = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false; 
                }
            }
            else
            {
                //Choose language for info message
                if (selectedLanguage == "en")
                {
                    infoMessage = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    infoMessage = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    infoMessage = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    infoMessage = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    infoMessage = "Sökvägen är ogiltig.";
                }

                MessageBox.Show(infoMessage, GetMessageTitle(infoMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Unlike ValidPath, this creates the folder without asking and shows no message. Any
        /// failure returns false.
        /// </summary>
        private bool CreatePath(string path)
        {
            //Create path
            if (Directory.Exists(path))
            {
                //The path is okey
                return true;
            }

            //If the path should be created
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
        /// Same insertion sort as SortListView, but on the item strings only. Dates are never used
        /// for comparing here, though they are still test-parsed. The box is refilled with strings,
        /// not the original item objects.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            Int16 strCount = (short)comboBox.Items.Count;
            int intLoop;

            if (strCount >= 1)
            {
                string strString1;
                string[] strStings;
                int intIndex;
                int intMove;
                int intLoop2;
                string strString2, strString3;
                bool blnTryDouble = true;
                int intNumberErrorCount = 0;
                bool blnTryDate = true;
                int intDateErrorCount = 0;

                strString2 = "%&";

                strStings = new string[strCount];
                for (intLoop2 = 0; intLoop2 < strCount; intLoop2++)
                {
                    strStings[intLoop2] = strString2;
                }

                for (int i = 0; i < strCount; i++)
                {
                    for (intLoop = 0; intLoop < strCount; intLoop++)
                    {
                        //Count error if catch is used in the try method below
                        if (ascending == true)
                        {
                            //If ascending = true the highes values are bottom in the listview
                            strString1 = comboBox.Items[i].ToString();
                            strString3 = strStings[intLoop];
                        }
                        else
                        {
                            strString3 = comboBox.Items[i].ToString();
                            strString1 = strStings[intLoop];
                        }

                        //Compare current string check if it is smaller or same as in the list the value should be placed. If it is placed between last
                        //item for the new list and the last one in the original list
                        strString2 = strStings[intLoop];
                        //Try to convert to double for validation
                        if (blnTryDouble == true)
                        {
                            try
                            {
                                //Check if decimal point is used and change it so convert is working as it should
                                if (strDecimal == ".")
                                {
                                    strString1 = strString1.Replace(",", ".");
                                    strString3 = strString3.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strString1 = strString1.Replace(".", ",");
                                    strString3 = strString3.Replace(".", ",");
                                }
                                if (intLoop == 0)
                                    Convert.ToDouble(ascending ? strString1 : strString3);
                            }
                            catch (Exception)
                            {
                                intNumberErrorCount++;
                                blnTryDouble = intNumberErrorCount > 2 ? false : blnTryDouble;
                            }
                        }
                        //Try to convert to date for validation
                        if (blnTryDate == true)
                        {
                            try
                            {
                                DateTime dtmTemp = Convert.ToDateTime(strString1);
                            }
                            catch (Exception)
                            {
                                intDateErrorCount++;
                                blnTryDate = intDateErrorCount > 2 ? false : blnTryDate;
                            }
                        }

                        //Try to see if double and date works with the current column, if the values is not the same it['s better to compare strings
                        if (CompareStrings(strString1, strString3, blnTryDouble) < 0 && strString2 != "%&")
                        {
                            intIndex = strCount - 1;

                            //Move values down
                            if (intIndex > intLoop)
                            {
                                do
                                {
                                    strStings[intIndex] = strStings[intIndex - 1];
                                    //Get next value
                                    intIndex--;
                                } while (intIndex > intLoop);
                            }

                            //Place value
                            strStings[intLoop] = comboBox.Items[i].ToString();

                            //Go forward
                            intLoop = strCount + 1;
                        }
                        else if (strString2 == "%&")
                        {
                            strStings[intLoop] = comboBox.Items[i].ToString();
                            intLoop = strCount + 1;
                        }
                    }

                }

                comboBox.Items.Clear();
                for (intIndex = 0; intIndex < strCount; intIndex++)
                {
                    comboBox.Items.Add(strStings[intIndex]);
                }
            }
        }
        //Functions related to string strings
        private int CountWords(string phrase, string divider)
        {
            //Count number of words separated by the divider char

            phrase = phrase.Trim();

            int intLength = phrase.Length;
            int intWords = 0;
            for (int i = 0; i < intLength; i++)
            {
                if (phrase.Substring(i, 1) == divider) intWords++;
            }
            return intWords + 1;
        }

        /// <summary>
        /// Returns 0 for a blank phrase, otherwise spaces plus one. Each space counts, so "a  b"
        /// gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            //Count words
            if (phrase == "")
            {
                return 0;
            }

            int intLength = phrase.Length;
            int intWords = 0;
            for (int i = 0; i < intLength; i++)
            {
                if (phrase.Substring(i, 1) == " ") intWords++;
            }
            return intWords + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase on a one-character divider and trims each part. Example: "a;
        /// b;c" gives "a", "b", "c".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            //Get individual word into an a field
            string[] strWords;
            short intCount;
            short intIndex;
            int intCurWord = 0;

            intCount = (short)CountWords(phrase, divider);
            if (intCount == 0)
            {
                strWords = new string[1];
                strWords[0] = "";
                return strWords;
            }

            //Create field
            strWords = new string[intCount];

            //Clear field
            for (intIndex = 0; intIndex < strWords.Length; intIndex++)
            {
                strWords[intIndex] = "";
            }

            int intLength = -1; //Number of cars in the word
            int intStartPlace = 0; //Where does the word start
            short intCurPlace = 0; //The place of the current word
            
            //Loop through the current phrase, check each position in the string if the current char is the divider
            for (intCurPlace = 0; intCurPlace < phrase.Length; intCurPlace++)
            {
                intLength++;

                //Check if the current char is the divider
                if (phrase.Substring(intCurPlace, 1).Contains(divider))
                {
                    if (intLength >= 0)
                    {
                        //When the divider is found go back and get the last substring with one char and Trim() and return the final string
                        strWords[intCurWord] = phrase.Substring(intStartPlace, intLength);
                        strWords[intCurWord] = strWords[intCurWord].Trim();

                        intCurWord++;
                    }

                    if (intCurWord == CountWords(phrase, divider))
                    {
                        return strWords;
                    }

                    //Set new start value + one divider sign
                    intStartPlace = intCurPlace + 1;
                    //Reset the number of chars in the word
                    intLength = -1;
                }
            }

            //Get the last substring if the phrase is not empty
            if (phrase.Length > 0)
            {
                //The last substring from the first device and to the last char
                strWords[intCurWord] = phrase.Substring(intStartPlace, intLength + 1).Trim();
            }

            return strWords;
        }
        //Functions related to original program
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            //Get individual word into an a field
            string[] strWords;
            short intCount;
            short intIndex;
            int intCurWord = 0;

            //Create array
            if (phrase == "")
            {
                strWords = new string[0];
                return strWords;
            }
            strWords = new string[CountWords(phrase)];

            int intLength = 0; //Number of cars in the word
            int intStartPlace = 0; //Where does the word start
            short intCurPlace; //The place of the current word

            //Loop through the current phrase, check each position in the string if the current char is an empty space
            for (intCurPlace = 1; intCurPlace < phrase.Length; intCurPlace++)
            {
                intLength++;

                //Check if the current char is an empty space
                if (phrase.Substring(intCurPlace, 1).Contains(" "))
                {
                    if (intLength != 0)
                    {
                        //When the empty space is found go back and get the last substring with one char and Trim() and return the final string
                        strWords[intCurWord] =  phrase.Substring(intStartPlace, intLength);

                        intCurWord++;
                    }

                    if (intCurWord == CountWords(phrase))
                    {
                        return strWords;
                    }

                    //Set new start value + one empty space
                    intStartPlace = intCurPlace + 1;
                    //Reset the number of chars in the word
                    intLength = -1;
                }
            }

            //Get the last substring

            //The last substring from the first empty space and to the last char
            strWords[intCurWord] = phrase.Substring(intStartPlace, intLength + 1);
            Array.Resize(ref strWords, intCurWord + 1);
            
            return strWords;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error and returns
        /// None.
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

        private int CountServerStrings(string phrase) 
        {
            phrase = phrase.Trim();

            int intLength = phrase.Length;
            int intWords = 0;
            for (int i = 0; i < intLength; i++)
            {
                if (phrase.Substring(i, 1) == ";") intWords++;
            }
            return intWords + 1;
        }

        /// <summary>
        /// Splits a ';'-separated list the same way as GetWords with a divider. A blank phrase
        /// gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase) 
        {
            phrase = phrase.Trim();

            //Get individual word into an a field
            string[] strWords;
            short intCount;
            short intIndex;

            //Create array
            if (phrase.Trim() == "")
            {
                strWords = new string[0];
                return strWords;
            }
            strWords = new string[CountServerStrings(phrase)];

            int intLength = 0; //Number of cars in the word
            int intStartPlace = 0; //Where does the word start
            short intCurWord = 0;
            short intCurPlace; //The place of the current word

            //Loop through the current phrase, check each position in the string if the current char is a semicolon
            for (intCurPlace = 1; intCurPlace < phrase.Length; intCurPlace++)
            {
                intLength++;

                //Check if the current char is a semicolon
                if (phrase.Substring(intCurPlace, 1).Contains(";"))
                {
                    if (intLength >= 0)
                    {
                        //When the semicolon is found go back and get the last substring with one char and Trim() and return the final string
                        strWords[intCurWord] = phrase.Substring(intStartPlace, intLength);
                        strWords[intCurWord] = strWords[intCurWord].Trim();

                        intCurWord++;
                    }

                    if (intCurWord == CountServerStrings(phrase))
                    {
                        return strWords;
                    }

                    //Set new start value + one semicolon
                    intStartPlace = intCurPlace + 1;
                    //Reset the number of chars in the word
                    intLength = -1;
                }
            }

            //Get the last substring
            //The last substring from the last semicolon and to the last char
            strWords[intCurWord] = phrase.Substring(intStartPlace, intLength + 1).Trim();

            return strWords;
        }
    }
}
