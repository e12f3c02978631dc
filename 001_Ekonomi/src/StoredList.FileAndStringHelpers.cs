using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class StoredList : Form
    {
        /// <summary>
        /// Check if the file is a users file.
        /// </summary>
        bool LoadUsersTest(string fileName)
        {
            FileStream binFile = null;
            try
            {
                // The file counts as a users file only when its first length-prefixed string is
                // exactly "Users". Any read or open error counts as false.
                binFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader fileData = new BinaryReader(binFile);

                if (fileData.ReadString() != "Users") {
                    binFile.Close();
                    return false;
                }

                binFile.Close();
                return true;
            }
            catch (Exception)
            {
                try
                {
                    binFile.Close();
                }
                catch (Exception){}

                return false;
            }
        }

        bool LoadSettingsTest(string fileName)
        {
            FileStream binFile = null;
            try
            {
                binFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader fileData = new BinaryReader(binFile);

                // Only the first 8 characters have to be "Settings". A shorter first string throws
                // an exception, which gives false.
                if (fileData.ReadString().Substring(0, 8) != "Settings")
                {
                    binFile.Close();
                    return false;
                }
                
                binFile.Close();
                return true;
            }
            catch (Exception)
            {
                try
                {
                    binFile.Close();
                }
                catch (Exception){}

                return false;
            }
        }

        bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Save file settings.
        /// </summary>
        bool SaveFileSettings()
        {
            // FileMode.Create replaces any existing Ekonomi.bin. mainDirectory is joined directly
            // to the name, so it has to end with a path separator.
            FileStream binFile = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binOutput = new BinaryWriter(binFile);

            try
            {
                // The flag is stored as the text "True" or "False", followed by the file name.
                // Anything that reads this file has to read the values in this same order.
                binOutput.Write(useAdvancedFileSettings.ToString());
                binOutput.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                // When a write fails, false is returned before the stream is closed.
                return false;
            }

            binFile.Close();
            return true;
        }

        /// <summary>
        /// Set the file name with a given extension.
        /// </summary>
        string SetFileNameExtension(
            string fileName,
            string extension,
            bool removeOtherExtensions)
        {
            //Some general code
            if (string.IsNullOrEmpty(fileName)) return "";
            if (string.IsNullOrEmpty(extension)) return fileName;

            //Modify extension
            extension = extension.Replace(".", "");

            //Update file name
            if (removeOtherExtensions == true)
            {
                // The name is cut at its first dot, so "a.b.txt" becomes "a" before the new
                // extension is added. A dot in a folder name would cut the name there too.
                for (int i = 0; i < fileName.Length; i++)
                {
                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i);
                        break;
                    }
                }
            }

            //Return file name
            return fileName + "." + extension;
        }

        /// <summary>
        /// Check Luhn.
        /// </summary>
        bool CheckLuhn(string strValue)
        {
            //This method checks if a valie OCR-number were entered in strValue.

            //ISO/IEC 7064, MOD 10-2, where value is Right To Left and Weights 2-1 2-1 (3). Valid 0.
            //If adding prefix, then 2-1 is begins with "2", else "1".
            int intLength = strValue.Length;
            bool valid = true;
            string sumString;
            short weight = (short)2;
            short sum = 0;
            short number = 0;
            
            // When checking, the rightmost digit is the check digit and so takes weight 1. "12344"
            // gives 4+8+3+4+1=20, which ends in 0 and is therefore valid.
            weight = (short)1;

            //Remove delimiter and empty space from strValue                                      
            strValue = strValue.Replace("-", "");
            // Dashes and spaces are removed first, so grouped input such as "1234-4" is accepted.
            strValue = strValue.Replace(" ", "");
            
            for (int i = strValue.Length;i > 0; i--)
            {
                try
                {
                    number = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    // A non-digit ends the loop and makes the result false, whatever the sum was.
                    valid = false;
                    
                    break;
                }

                if (number > 9)
                {
                    sum = (short)(sum + number - 9);
                }
                else
                {
                    sum = (short)(number + sum);
                }

                weight = (short)(weight + 1);
                if (weight == 3)
                {
                    weight = (short)1;
                }
            }

            sumString = System.Convert.ToString(sum);
            // A string that is empty after cleaning gives a sum of 0 and therefore counts as
            // valid.
            if (sumString.EndsWith("0") == true && valid == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Get Luhn.
        /// </summary>
        string GetLuhn(string strValue)
        {
            //ISO/IEC 7064, MOD 10-2, where value is Right To Left and Weights 2-1 2-1 (3).
            //If adding prefix, then 2-1 is begins with "2", else "1".
            
            int intLength = strValue.Length;
            string strMod;
            // Weights start at 2 on the rightmost digit, because the check digit added later takes
            // weight 1 at the far right. For "1234", reading from the right gives 4*2=8, 3*1=3,
            // 2*2=4 and 1*1=1, a sum of 16, and the check digit is 10-6=4.
            short weight = (short)2;
            short sum = 0;
            short i;
            short number = 0;

            weight = (short)2;

            //Remove delimiter and empty space from strValue                                      
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (i = (short)strValue.Length; i > 0; i--)
            {
                try
                {
                    number = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception)
                {
                    // Any character that is not a digit, after removing dashes and spaces, gives
                    // "E" instead of a digit.
                    return "E"; //"E" = Error.
                }

                // A product of two digits that is above 9 is reduced by 9, which equals the sum of
                // its digits, so 7*2=14 counts as 5.
                if (number > 9)
                {
                    sum = (short)(sum + number - 9);
                }
                else
                {
                    sum = (short)(number + sum);
                }

                weight = (short)(weight + 1);

                if (weight == 3)
                {
                    weight = (short)1;
                }
            }            

            string strSum = System.Convert.ToString(sum);
            string strShortSum = strSum.Substring(strSum.Length -1, 1);
            i = (short)(10 - System.Convert.ToInt16(strShortSum));

            // When the sum already ends in 0, the check digit is 0 and not 10.
            if (i == 10) i = (short)0;

            return System.Convert.ToString(i);
        }

        /// <summary>
        /// Sorts a TListView.
        /// </summary>
        void SortListView(ListView listView, short indexColumn, bool ascending)
		{
            int intNoOfItems = listView.Items.Count;

            if (intNoOfItems >= 1)
            {
                // Every row is given the same number of sub items as the first row.
                short intNoOfSubItems = (short)listView.Items[0].SubItems.Count;
                
                string strA;
                int i;
                int j;
                // "%&" marks slots in the ordered array that are still empty, so a real cell
                // holding exactly "%&" is treated as an empty slot.
                string strForMax = "%&";
                ListViewItem[] arrOrderedLvItems;

                bool tryDouble = true;
                bool tryDate = true;
                int intCountDouble = 0;
                int intCountDate = 0;

                listView.Sorting = SortOrder.None;

                //Set the cursor to an hour glass to show the user it
                //might take a second.  This application loops through
                //every item and if there are a lot of items it'll take
                //a little while.
                int k;
                int iCount;
                this.Cursor = Cursors.WaitCursor;
                
                //Copy the location of every item into an array  
                arrOrderedLvItems = new ListViewItem[intNoOfItems];
                for (i = 0; i < intNoOfItems; i++)
                {
                    arrOrderedLvItems[i] = new ListViewItem();
                    arrOrderedLvItems[i].Text = strForMax;
                    for (iCount = intNoOfSubItems, k = 0; iCount > 0; iCount--, k++)
                    {
                        arrOrderedLvItems[i].SubItems.Add(strForMax);
                    }
                }

                string compString;
                string compCheck;
                
                //Loop through all the items and order them
                for (i = 0; i < intNoOfItems; i++)
                {
                    for (j = 0; j < intNoOfItems; j++)
                    {
                        // For descending order the two values are compared the other way round, so
                        // the same "less than" test puts larger values first.
                        if (ascending == true)
                        {
                            strA = listView.Items[i].SubItems[(int)indexColumn].Text;
                            compString = arrOrderedLvItems[j].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            compString = listView.Items[i].SubItems[(int)indexColumn].Text;
                            strA = arrOrderedLvItems[j].SubItems[(int)indexColumn].Text;
                        }
                        
                        //Compare the current string to the ordered list it might be in.
                        compCheck = arrOrderedLvItems[j].SubItems[(int)indexColumn].Text;

                        // Number comparison stays on until three values fail to parse as numbers,
                        // and date comparison works the same way. After that, later rows are
                        // compared as text.
                        if (tryDouble == true)
                        {
                            try
                            {
                                // The values are written with the decimal sign in strDecimal before
                                // the parse test, and the rewritten values are what gets compared.
                                if (strDecimal == ".")
                                {
                                    strA = strA.Replace(",", ".");
                                    compString = compString.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    strA = strA.Replace(".", ",");
                                    compString = compString.Replace(".", ",");
                                }

                                if (j == 0)
                                    System.Convert.ToDouble(ascending ? strA : compString);
                            }
                            catch (Exception)
                            {
                                intCountDouble = intCountDouble + 1;
                                if (intCountDouble > 2) tryDouble = false;
                            }
                        }

                        if (tryDate == true && j == 0)
                        {
                            try
                            {
                                DateTime testDateA = System.Convert.ToDateTime(ascending ? strA : compString);
                            }
                            catch (Exception)
                            {
                                intCountDate = intCountDate + 1;
                                if (intCountDate > 2) tryDate = false;
                            }
                        }

                        // When the new value belongs before an item that is already placed, the
                        // later items move down one slot to make room.
                        if (CompareStrings(strA, compString, tryDouble, tryDate) < 0 && compCheck != strForMax)
                        {
                            //Cpoy the entire array one row over with a for loop
                            for (int l = intNoOfItems - 1; l > j; l--)
                            {
                                CloneListViewItem(arrOrderedLvItems[l], arrOrderedLvItems[l - 1]);
                            }

                            //Copy this object to the current index.
                            CloneListViewItem(arrOrderedLvItems[j], listView.Items[i]);
                            //Set j to maximum to break the loop.
                            j = intNoOfItems + 1;
                        }
                        
                        //If this is the first time we've looped
                        //OR
                        //The string we're checking is "further down the alphabet"
                        //than the string in the Order List then insert it.
                        else if (compCheck == strForMax)
                        {
                            //Replace the empty item with this object. 
                                CloneListViewItem(arrOrderedLvItems[j], listView.Items[i]);
                                //Set j to maximum to break the loop.
                                j = intNoOfItems + 1;
                        }
                    }
                }
                
                //Clear the TListView and add the array of ordered
                //items in its place with a simple for loop  
                listView.Items.Clear();
                for (i = 0; i < intNoOfItems; i++)
                {
                    listView.Items.Add(arrOrderedLvItems[i]);
                }

                //Set the cursor back to default so it doesn't show
                //an hour glass all the time.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the text of item2 into item1. The last sub item of item1 is not copied, and if
        /// item2 has fewer sub items, the copy stops silently at the error.
        /// </summary>
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;

                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception){}
        }

        /// <summary>
        /// Compares two strings.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            //Try to convert into a double and compare
            if (tryDouble == true)
            {
                try
                {
                    double string1Double = System.Convert.ToDouble(string1);
                    double string2Double = System.Convert.ToDouble(string2);
    
                    if (string1Double < string2Double) return -1;
                    else if (string1Double > string2Double) return 1;
                    return 0;
                }
                catch (Exception)
                {
                }
            }

            //Try to convert into a date and compare
            if (tryDate == true)
            {
                try
                {
                    DateTime string1Date = System.Convert.ToDateTime(string1);
                    DateTime string2Date = System.Convert.ToDateTime(string2);
    
                    if (string1Date < string2Date) return -1;
                    else if (string1Date > string2Date) return 1;
                    return 0;
                }
                catch (Exception){}
            }

            return (short)System.String.Compare(string1, string2);
        }

        /// <summary>
        /// This overload never compares as dates.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Check string for valid values.
        /// </summary>
        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            //If substrings were sent then:
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == false
                && string.IsNullOrEmpty(strCheck.Trim()) == false)
            {
                strCheck = strCheck.Trim();

                int i;
                short splitNumber;
                int j;
                string[] strSplitStrings;
                short positionFrom = 0;
                int q = 1;

                //Check how many numbers that has been sent in strSubStrings
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        q = q + 1;
                    }
                }
                
                strSplitStrings = new string[q];

                for (j = 0; j < strSplitStrings.Length; j++)
                {
                    strSplitStrings[j] = "";
                }

                positionFrom = 0;

                //Add ; to the end of the string to make the for loop stop. 
                splitNumber = 0;

                //Save all the sent substrings in an array called strSplitStrings 
                strSubStrings = strSubStrings + ";;";

                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        strSplitStrings[splitNumber] = strSubStrings.Substring(positionFrom, i - positionFrom).Trim();
                        positionFrom = (short)(i + 1);
                        splitNumber = (short)(splitNumber + 1);

                        if (splitNumber == strSplitStrings.Length) break;
                    }
                }

                //OK let's check this damn string!
                for (j = 0; j < strSplitStrings.Length; j++)
                {
                    //Check if all accounts are accepted. This is done with the sign % as the only char in the sent string.
                    if (strSplitStrings[j] == "%")
                    {
                        return true;
                    }

                    //Do this if the character length is ok
                    if (strSplitStrings[j].Replace("%", "").Length > 0
                        && strSplitStrings[j].Replace("%", "").Length <= strCheck.Length)
                    {
                        //Check exakt match
                        if (!strSplitStrings[j].Contains("%") && strSplitStrings[j] == strCheck)
                        {
                            return true;
                        }

                        //Check everything that includes
                        else if (strSplitStrings[j].Substring(strSplitStrings[j].Length - 1, 1) == "%"
                            && strSplitStrings[j].Substring(0, 1) == "%")
                        {
                            // Both "%" signs are removed before testing whether the value contains
                            // the remaining text.
                            strSplitStrings[j] = strSplitStrings[j].Substring(1, strSplitStrings[j].Length - 2);
                            
                            if (strCheck.Contains(strSplitStrings[j])
                            || strCheck == strSplitStrings[j])
                            {
                                return true;
                            }
                        }

                        //Check if the beginning is correct
                        else if (strSplitStrings[j].Substring(strSplitStrings[j].Length - 1, 1) == "%")
                        {
                            strSplitStrings[j] = strSplitStrings[j].Substring(0, strSplitStrings[j].Length - 1);

                            if (strSplitStrings[j].Length <= strCheck.Length)
                            {
                                string strSearch = strSplitStrings[j];
                                if (strCheck.Substring(0, strSearch.Length) == strSearch)
                                {
                                    return true;
                                }
                            }
                        }

                        //Check if the ending is correct
                        else if (strSplitStrings[j].Substring(0, 1) == "%")
                        {
                            strSplitStrings[j] = strSplitStrings[j].Substring(1, strSplitStrings[j].Length - 1);

                            //Check if the string fits
                            if (strSplitStrings[j].Length <= strCheck.Length)
                            {
                                //Save the string
                                string strSearch = strSplitStrings[j];

                                //Check if the string suuplies the strSearch
                                if (strCheck.Substring(strCheck.Length - strSplitStrings[j].Length, strSearch.Length) == strSearch)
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
        /// Create OCR.
        /// </summary>
        string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // When OCR is turned off, the fixed value "0" is returned and no parts are joined.
            if (!ocrUse) return "0";
            string ocr = "";

            //First number.
            if (ocrCustomerNumberOrder == 1)
            {
                ocr = ocr + customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                ocr = ocr + billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                ocr = ocr + organisationNumber;
            }

            //Second number.
            if (ocrCustomerNumberOrder == 2)
            {
                ocr = ocr + customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                ocr = ocr + billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                ocr = ocr + organisationNumber;
            }
            
            //Third number.
            if (ocrCustomerNumberOrder == 3)
            {
                ocr = ocr + customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                ocr = ocr + billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                ocr = ocr + organisationNumber;
            }

            //Fill with the fill number.
            if (ocr.Length < minimumOcrNumber)
            {
                // The fill value is used only up to the missing length and never past its own
                // length; any remaining gap is closed with zeros below.
                short markedLength = (short)(minimumOcrNumber - ocr.Length);
                if (markedLength > fillOcrNumber.Length) markedLength = (short)fillOcrNumber.Length;
                ocr = ocr + fillOcrNumber.Substring(0, markedLength);
            }

            //Fill with zeros if it is still too short.
            if (ocr.Length < minimumOcrNumber)
            {
                string zeros = "0000000000000000000000000000000000000000";
                // The zeros string holds 40 characters, so this step can add at most 40 zeros.
                ocr = ocr + zeros.Substring(0, minimumOcrNumber - ocr.Length);
            }

            //Check if it is too long
            short maxLength = maximumOcrNumber;
            // Values longer than maximumOcrNumber are cut from the right, so the end of the last
            // part is lost first.
            if (ocr.Length > maxLength) ocr = ocr.Substring(0, maxLength);

            //Create luhn.
            string Luhn = System.Convert.ToString(ocr.Length);
            // For a two-digit length only its second digit is kept, so a length of 12 gives "2"; a
            // one-digit length such as 9 stays "9".
            if (Luhn.Length > 1) Luhn = Luhn.Substring(1,1);

            //Calculate the Luhn.
            ocr = ocr.Substring(0, ocr.Length - 2);
            ocr = ocr + Luhn;
            return ocr + GetLuhn(ocr);
        }

        /// <summary>
        /// Removes invalid path chars.
        /// </summary>
        string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            // Path separators and ":" are removed only for plain file names, so a full path keeps
            // its structure.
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
        /// Check directory. If it does not exist - create it.
        /// </summary>
        bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            else if (createPath == true)
            {
                string message;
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
                else if (selectedLanguage == "fi")
                {
                    message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                            
                DialogResult result = MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.No)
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
                    string message2;

                    if (selectedLanguage == "en")
                    {
                        message2 = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message2= "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message2 = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message2 = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        message2 = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(message2, GetMessageTitle(message2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
                return false;
            }
            else
            {
                string strAlert;

                if (selectedLanguage == "en")
                {
                    strAlert = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strAlert = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strAlert = "Filstien er ugyldig.";
                    
                }
                else if (selectedLanguage == "fi")
                {
                    strAlert = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strAlert = "Sökvägen är ogiltig.";
                }

                MessageBox.Show(strAlert, GetMessageTitle(strAlert), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            
            return false;
        }

        /// <summary>
        /// Create path.
        /// </summary>
        bool CreatePath(string path)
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
            catch (Exception)
            {}

            return false;
        }

        /// <summary>
        /// Sorts a ComboBox.
        /// </summary>
        void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
		{
            int intNoOfItems = comboBox.Items.Count;

            if (intNoOfItems >= 1)
            {
                string strA;
                short i;
                int j;
                // The same ordering is used as in SortListView, with "%&" marking empty slots.
                // Items are put back as their ToString text, so items that were objects become
                // strings.
                string strForMax = "%&";
                string[] arrOrderedCbItems;

                bool tryDouble = true;
                bool tryDate = true;
                int intCountDouble = 0;
                int intCountDate = 0;

                int k;
                
                //Copy the location of every item into an array
                arrOrderedCbItems = new string[intNoOfItems];
                for (k = 0; k < intNoOfItems; k++)
                {
                    arrOrderedCbItems[k] = strForMax;
                }

                string compString;
                string compCheck;
                
                //Loop through all the items and order them
                for (i = 0; i < intNoOfItems; i++)
                {
                    for (j = 0; j < intNoOfItems; j++)
                    {
                        if (ascending == true)
                        {
                            strA = comboBox.Items[i].ToString();
                            compString = arrOrderedCbItems[j];
                        }
                        else
                        {
                            compString = comboBox.Items[i].ToString();
                            strA = arrOrderedCbItems[j];
                        }

                        //Compare the current string to the ordered list it might be in.
                        compCheck = arrOrderedCbItems[j];

                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    strA = strA.Replace(",", ".");
                                    compString = compString.Replace(",", ".");
                                }

                                if (strDecimal == ",")
                                {
                                    strA = strA.Replace(".", ",");
                                    compString = compString.Replace(".", ",");
                                }

                                if (j == 0)
                                    System.Convert.ToDouble(ascending ? strA : compString);
                            }
                            catch (Exception)
                            {
                                intCountDouble = intCountDouble + 1;
                                if (intCountDouble > 2) tryDouble = false;
                            }
                        }

                        if (tryDate == true)
                        {
                            try
                            {
                                DateTime testDateA = System.Convert.ToDateTime(strA);
                            }
                            catch (Exception)
                            {
                                intCountDate = intCountDate + 1;
                                if (intCountDate > 2) tryDate = false;
                            }
                        }

                        // Date parsing is tested here, but this overload compares only numbers or
                        // text.
                        if (CompareStrings(strA, compString, tryDouble) < 0 && compCheck != strForMax)
                        {
                            //Cpoy the entire array one row over with a for loop
                            for (int l = intNoOfItems - 1; l > j; l--)
                            {
                                arrOrderedCbItems[l] = arrOrderedCbItems[l - 1];
                            }

                            //Copy this object to the current index.
                            arrOrderedCbItems[j] = comboBox.Items[i].ToString();
                            
                            j = intNoOfItems + 1; //j = intNoOfItems + 1 to break the loop.
                        }
                        
                        //If this is the first time we've looped
                        //OR
                        //The string we're checking is "further down the alphabet"
                        //than the string in the Order List then insert it.
                        else if (compCheck == strForMax)
                        {
                            //Replace the empty item with this object. 
                                arrOrderedCbItems[j] = comboBox.Items[i].ToString();
                                
                                j = intNoOfItems + 1; //j = intNoOfItemsd + 1 to break the loop.
                        }
                    }
                }
                
                //Clear the ComboBox and add the array of ordered
                //items in its place with a simple for loop  
                comboBox.Items.Clear();
                for (i = 0; i < intNoOfItems; i++)
                {
                    comboBox.Items.Add(arrOrderedCbItems[i]);
                }
            }
        }

        /// <summary>
        /// Get the number of words in a line with a certain divider
        /// </summary>
        int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int i;
            // The divider is compared one character at a time, so only a single-character divider
            // is counted. An empty phrase still counts as one word.
            int j = phrase.Length;
            int dividerNumber = 0;
            //Get the amount of words in the line.
            for (i = 0; i < j; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    dividerNumber = dividerNumber + 1;
                }
            }

            return dividerNumber + 1;
        }
        int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            // Runs of spaces count each space, so "a  b" gives 3.
            if (phrase == "")
            {
                return 0;
            }

            int i;
            int j = phrase.Length;
            int spaceNumber = 0;
            //Get the amount of words in the line.
            for (i = 0; i < j; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    spaceNumber = spaceNumber + 1;
                }
            }

            return spaceNumber + 1;
        }

        /// <summary>
        /// Get the words in a line with a certain divider, in an array.
        /// </summary>
        string[] GetWords(string phrase, string divider)
        {
            // Each divider splits off one word, and every word, the last too, is trimmed.
            phrase = phrase.Trim();
            short noOfWords = (short)CountWords(phrase, divider);
            if (noOfWords == 0)
            {
                string[] represents = new string[1];
                represents[0] = "";
                return represents;
            }
            string[] words = new string[noOfWords];

            string room;
            short i;
            short j = 0;
            for (short k = 0; k < words.Length; k++)
            {
                words[k] = "";
            }

            for (room = phrase; j < noOfWords;)
            {
                i = (short)room.IndexOf(divider);
                if (i >= 0)
                {
                    words[j] = room.Substring(0, (0 + i));
                    words[j] = words[j].Trim();
                    // Skipping one character after the divider assumes that the divider is one
                    // character long.
                    room = room.Substring(i + 1);
                    j = (short)(j + 1);
                }
                else
                {
                    words[j] = room.Trim();
                    room = "";
                    j = (short)(j + 1);
                }
            }

            return words;
        }

        string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            }

            int i;
            int j;
            string[] words = new string[CountWords(phrase)];
            
            j = 0;
            int positionFrom = 0;

            //Get all words in the line.
            i = 0;
            int countNumber = 0;
            // j counts the characters of the current word, and a space ends that word. "ab cd"
            // gives "ab" and then "cd" from the tail step below.
            for (i = 1; i < phrase.Length; i++)
            {
                j = j + 1;

                if (phrase.Substring(i, 1).Contains(" "))
                {
                    if (j != 0)
                    {
                        words[countNumber] = phrase.Substring(positionFrom, j);
                        countNumber = countNumber + 1;
                    }

                    // Returns early when the word count is reached before the end of the phrase.
                    if (countNumber == CountWords(phrase))
                    {
                        return words;
                    }

                    positionFrom = i + 1;
                    j = -1;
                }
            }

            // The text after the last space becomes the final word.
            words[countNumber] = phrase.Substring(positionFrom, j + 1);
            Array.Resize(ref words, countNumber + 1);
            return words;
        }

        /// <summary>
        /// Converts a short into UserAccess.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0) return UserAccess.None;
            if (i == 1) return UserAccess.Limited;
            else if (i == 2) return UserAccess.Full;
            else MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }

        /// <summary>
        /// Count all server strings in a text with dividers (;).
        /// </summary>
        int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            //The +1 is used to make sure that the first string in a line is counted.
            int dividerCount = 0;
            int i;
            int phraseLength = phrase.Length;

            //Count all ; in the phrase to count how many DecimalServerStrings there are.
            for (i = 0; i < phraseLength; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    dividerCount = dividerCount + 1;
                }
            }

            // Without a ";" there is one string, and a trailing ";" adds an empty last string.
            return dividerCount + 1;
        }

        /// <summary>
        /// Get the array of server strings in a text with diverders (;)
        /// </summary>
        string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            string room;
            short i;
            short j = 0;
            string[] words = new string[CountServerStrings(phrase)];

            room = phrase;
            while (true)
            {
                i = (short)room.IndexOf(";");
                if (i >= 0)
                {
                    words[j] = room.Substring(0, (0 + i));
                    words[j] = words[j].Trim();
                    room = room.Substring(i + 1);
                    j = (short)(j + 1);
                }
                else
                {
                    // The last piece is trimmed like the pieces before it.
                    words[j] = room.Trim();
                    break;
                }
            }

            return words;
        }
    }
}
