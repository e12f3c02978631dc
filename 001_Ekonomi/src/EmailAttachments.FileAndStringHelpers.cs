namespace Ekonomi
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    public partial class EmailAttachments : Form
    {
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);   // Open the file.
                string strTest = binaryReader.ReadString();
                if (strTest != "Users")     // Förmodligen inte en korrekt fil att ladda!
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

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);   // Open the file.
                // Only the first eight characters are compared, so anything may follow "Settings".
                // A shorter string makes Substring throw, and the method then returns false.
                string strTest = binaryReader.ReadString().Substring(0, 8);
                if (strTest != "Settings")     // Förmodligen inte en korrekt fil att ladda!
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

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Overwrites Ekonomi.bin in the main directory. The flag is written as text
        /// ("True"/"False") and is followed by the file name, and a reader must read them in that
        /// order. Opening the file happens outside the try, so a failure there throws instead of
        /// returning false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            FileStream filstream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(filstream);

            try
            {
                binaryWriter.Write(useAdvancedFileSettings.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (System.Exception)
            {
                return false;
            }
            filstream.Close();
            return true;
        }

        /// <summary>
        /// Example: ("a.b.txt", ".pdf", true) gives "a.pdf". The name is cut at its first dot, so a
        /// name with several dots loses everything after the first one. With false the result is
        /// "a.b.txt.pdf". Dots in the extension are removed, so "pdf" and ".pdf" behave the same.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            int intCounter;

            if (string.IsNullOrEmpty(fileName))
                return "";

            if (string.IsNullOrEmpty(extension))
                return fileName;

            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                for (intCounter = 0; intCounter < fileName.Length; intCounter++)
                {
                    if (fileName.Substring(intCounter, 1) == ".")
                    {
                        fileName = fileName.Substring(0, intCounter);
                        break;
                    }
                }
            }
            return fileName + "." + extension;
        }

        // Check a string that it adheres to Luhn's formula. A "string" is used to be able to handle text beginning
        // with zero. The formula is often used to check the validity of numbers, such as OCR-number, account numbers,
        // credit card numbers, etc.
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            short intNumberSum = 0;
            short intMultiplier = 1;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int intLenght = strValue.Length;                          // Undvik upprepade anrop av funktionen Length()

            for (int i = intLenght; i > 0; i--)                 // Välj ett, i sänder numera. Börjar på första numret från höger...
            {
                int j;

                try
                {
                    j = Convert.ToInt16(strValue.Substring(i - 1, 1)) * intMultiplier;      // Multiplicera
                }
                catch (System.Exception)
                {
                    return false;
                }

                // A product of two digits is at most 18, so subtracting 9 gives the digit sum of a
                // two-digit product.
                if (j > 9)
                    intNumberSum += (short)(j - 9);          // Om = större än 9, ska numret bytas ut med siffrornas summor. T.ex. 15 = 1 + 5 = 6
                else
                    intNumberSum += (short)j;

                intMultiplier = (short)(intMultiplier + 1);

                if (intMultiplier == 3)     // Multiplikatorn ska bytas mellan 1 och 2.
                    intMultiplier = 1;
            }

            // The value is valid only when the sum is a multiple of ten.
            return Convert.ToString(intNumberSum).EndsWith("0");
        }

        // Calculation control number (last number) of OCR number according to Luhn's algorithm.
        private string GetLuhn(string strValue)
        {
            short intNumberSum = 0;
            short intNumberOfSum;
            short intMultiplier = 2;        // OCR-nummer ska ha 2 i den numeriskt sist angivna multiplikatorn
            string strMaxValue, strFirstString;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int intLength = strValue.Length;                          // Undvik upprepade anrop av funktionen Length()
            for (int i = intLength; i > 0; i--)                 // Välj ett, i sänder numera. Börjar på första numret från höger...
            {
                short j;

                try
                {
                    j = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intMultiplier);      // Multiplicera
                }
                catch (System.Exception)
                {
                    return "E"; // Return error.
                }

                if (j > 9)
                    intNumberSum += (short)(j - 9);          // Om = större än 9, ska numret bytas ut med siffrornas summor. T.ex. 15 = 1 + 5 = 6
                else
                    intNumberSum = (short)(j + intNumberSum);

                intMultiplier = (short)(intMultiplier + 1);

                if (intMultiplier == 3)     // Multiplikatorn ska bytas mellan 1 och 2.
                    intMultiplier = 1;
            }
            strMaxValue = Convert.ToString(intNumberSum);                       // Konvertera talet till string.
            strFirstString = strMaxValue.Substring(strMaxValue.Length - 1, 1);   // Ta första tecknet från höger.

            // The check digit is ten minus the last digit of the sum. A last digit of 0 would give
            // 10, so that case is mapped to "0".
            intNumberOfSum = (short)(10 - Convert.ToInt16(strFirstString));
            return Convert.ToString(intNumberOfSum == 10 ? 0 : intNumberOfSum);
        }

        /// <summary>
        /// Insertion sort into a new array. Slots that are still empty hold the marker "%&amp;",
        /// and an item is placed in the first slot that is either the marker or compares greater.
        /// Every item is copied through CloneListViewItem and the list is rebuilt, so the original
        /// ListViewItem objects are not kept. With descending order the two compared strings swap
        /// roles.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            if (listView.Items.Count >= 1)
            {
                int intCounter;
                short intNumSubItems;
                string strComapreInBrackets;
                bool useDouble = true;
                bool useDate = true;

                // The number of sub-items in the first row is used for every row, so rows are
                // expected to have the same column count.
                intNumSubItems = (short)listView.Items[0].SubItems.Count;

                strComapreInBrackets = "%&";

                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;

                ListViewItem[] items = new ListViewItem[listView.Items.Count];

                for (intCounter = 0; intCounter < listView.Items.Count; intCounter++)
                {
                    items[intCounter] = new ListViewItem();
                    items[intCounter].Text = strComapreInBrackets;
                    for (int intCounter2 = 0; intCounter2 < intNumSubItems; intCounter2++)
                        items[intCounter].SubItems.Add(strComapreInBrackets);
                }

                int intNumDoubleRow = 0;
                int intNumDateRow = 0;
                string strSortString;
                string strComapreString;
                for (int intCounter3 = 0; intCounter3 < listView.Items.Count; intCounter3++)
                {
                    for (int intCounter4 = 0; intCounter4 < listView.Items.Count; intCounter4++)
                    {
                        if (ascending == true)
                        {
                            strSortString = listView.Items[intCounter3].SubItems[indexColumn].Text;
                            strComapreString = items[intCounter4].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            strComapreString = listView.Items[intCounter3].SubItems[indexColumn].Text;
                            strSortString = items[intCounter4].SubItems[indexColumn].Text;
                        }
                        string strComapreItem = items[intCounter4].SubItems[indexColumn].Text;

                        // 2014-06-22 Check up to two times. If an error occurs it is probably not a valid double.
                        if (useDouble == true)
                        {
                            try
                            {
                                // The value being sorted and the value it is compared with are both
                                // adjusted to the current decimal separator.
                                if (strDecimal == ".")
                                {
                                    strSortString = strSortString.Replace(",", ".");
                                    strComapreString = strComapreString.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strSortString = strSortString.Replace(".", ",");
                                    strComapreString = strComapreString.Replace(".", ",");
                                }

                                if (intCounter4 == 0)
                                    Convert.ToDouble(ascending ? strSortString : strComapreString);
                            }
                            catch (System.Exception)
                            {
                                intNumDoubleRow++;
                                if (intNumDoubleRow > 2)
                                    useDouble = false;
                            }
                        }

                        // 2015-07-11 Check up to two times. If an error occurs it is probably not a valid date.
                        if (useDate == true && intCounter4 == 0)
                        {
                            try
                            {
                                DateTime ftDate = Convert.ToDateTime(ascending ? strSortString : strComapreString);
                            }
                            catch (System.Exception)
                            {
                                intNumDateRow++;
                                if (intNumDateRow > 2)
                                    useDate = false;
                            }
                        }


                        // The text "%&" is reserved as the empty-slot marker. A real value equal
                        // to it would be treated as a free slot.
                        if (CompareStrings(strSortString, strComapreString, useDouble, useDate) < 0 && strComapreItem != strComapreInBrackets)
                        {
                            int intCounter2;
                            // Shifts the later entries one step to the right to open slot
                            // intCounter4. The last entry drops off, which is always an empty
                            // marker slot while items remain to be placed.
                            for (intCounter2 = listView.Items.Count - 1; intCounter2 > intCounter4; intCounter2--)
                                CloneListViewItem(items[intCounter2], items[intCounter2 - 1]);

                            CloneListViewItem(items[intCounter4], listView.Items[intCounter3]);
                            // Setting the counter past the end stops the inner loop once the item
                            // has been placed.
                            intCounter4 = listView.Items.Count + 1;
                        }
                        else if (strComapreItem == strComapreInBrackets)
                        {
                            CloneListViewItem(items[intCounter4], listView.Items[intCounter3]);
                            intCounter4 = listView.Items.Count + 1;
                        }
                    }
                }
                listView.Items.Clear();
                for (intCounter = 0; intCounter < items.Length; intCounter++)
                    listView.Items.Add(items[intCounter]);

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the text and sub-item texts from item2 into item1. Index 0 of SubItems is the
        /// item text itself. Exceptions are swallowed, so a source with fewer sub-items leaves the
        /// remaining target texts as they were.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int intCounter = 0; intCounter < item1.SubItems.Count - 1; intCounter++)
                    item1.SubItems[intCounter].Text = item2.SubItems[intCounter].Text;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1. If a number parse fails, dates are tried next when tryDate is set,
        /// then text. Number and date parsing follow the current culture.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double dblValue1 = Convert.ToDouble(string1);
                    double dblValue2 = Convert.ToDouble(string2);

                    if (dblValue1 < dblValue2)
                        return -1;
                    else if (dblValue1 > dblValue2)
                        return 1;
                    else
                        return 0;
                }
                catch (System.Exception)
                {
                }
            }

            // 2015-07-11 Users can press the column header "Date" to sort in the date column.
            if (tryDate == true)
            {
                try
                {
                    DateTime ftDateTime1 = Convert.ToDateTime(string1);
                    DateTime ftDateTime2 = Convert.ToDateTime(string2);

                    if (ftDateTime1 < ftDateTime2)
                        return -1;
                    else if (ftDateTime1 > ftDateTime2)
                        return 1;
                    else
                        return 0;
                }
                catch (System.Exception)
                {

                }
            }

            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Used by the combo box sort, which never compares dates even though it tracks them.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
                return false;

            strCheck = strCheck.Trim();

            // Count number of substrings from string.
            int intSCount2 = 1;
            int i;

            // The last character is not counted. A trailing separator therefore does not add an
            // empty pattern.
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    intSCount2++;
            }

            string[] arrCode = new string[intSCount2];
            for (i = 0; i < arrCode.Length; i++)
                arrCode[i] = "";

            short j2 = 0;
            short start = 0;
            // Appending ";;" ensures the final pattern is ended by a separator, so the loop below
            // also stores it.
            strSubStrings = strSubStrings + ";;";

            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    arrCode[j2] = strSubStrings.Substring(start, i - start).Trim();
                    start = (short)(i + 1);
                    j2 = (short)(j2 + 1);
                    // Extra pieces beyond the counted number are ignored, which keeps the index
                    // inside the array.
                    if (j2 == arrCode.Length)
                        break;
                }
            }

            // 2011-09-09 Check for % in substring.
            for (i = 0; i < arrCode.Length; i++)
            {
                if (arrCode[i] == "%")      // Kod matchar mot allt.
                    return true;

                // ; i parameter betyder ny sträng
                if (arrCode[i].Replace("%", "").Length > 0 &&                       // Substring cannot be empty. This is to avoid "a;a;a;" etc.
                    arrCode[i].Replace("%", "").Length <= strCheck.Length)          // Substring must have a length less or equal to the checking string.
                {
                    // Various checking when % is used. Not used doesn't the equal to be checked. 2013-04-04.
                    if (!arrCode[i].Contains("%") && arrCode[i] == strCheck)        // Sökord exakt lika med textsträng!
                        return true;
                    // A pattern that is exactly "%" was handled above, so a pattern that starts
                    // and ends with % has length of at least 2 here.
                    if (arrCode[i].Substring(arrCode[i].Length - 1, 1) == "%" &&
                        arrCode[i].Substring(0, 1) == "%")      // Använda *text* som sökord? Ta bort i så fall %! Vi kollar om den finns var som helst!
                    {
                        // Ta bort sista och första!
                        arrCode[i] = arrCode[i].Substring(1, arrCode[i].Length - 2);
                        if (strCheck.Contains(arrCode[i]) || strCheck == arrCode[i])
                            return true;
                    }
                    else if (arrCode[i].Substring(arrCode[i].Length - 1, 1) == "%")      // Använda okod* som sökord? 2013-04-04. Hämta första värdena på strängen.
                    {
                        arrCode[i] = arrCode[i].Substring(0, arrCode[i].Length - 1);
                        if (arrCode[i].Length <= strCheck.Length)
                        {
                            string strCode = arrCode[i];
                            if (strCheck.Substring(0, strCode.Length) == strCode)       // Jämför med början på sträng.
                                return true;
                        }
                    }
                    else if (arrCode[i].Substring(0, 1) == "%")      // Använda *okod som sökord? Ta bort i så fall %! Vi jämför slutet på sträng.
                    {
                        // Ta bort första!
                        arrCode[i] = arrCode[i].Substring(1, arrCode[i].Length - 1);
                        if (arrCode[i].Length <= strCheck.Length)
                        {
                            string strCode = arrCode[i];
                            if (strCheck.Substring(strCheck.Length - strCode.Length , strCode.Length) == strCode)     // Jämför med slutet på sträng.
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        // 2017-10-08 Support routine to create OCR numbers.
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)        // Should always use OCR?
                return "0";

            string ocrNumber = "";

            if (ocrCustomerNumberOrder == 1)
                ocrNumber = ocrNumber + customerNumber;
            if (ocrBillNumberOrder == 1)
                ocrNumber = ocrNumber + billNumber;
            if (ocrOrganisationNumberOrder == 1)
                ocrNumber = ocrNumber + organisationNumber;

            if (ocrCustomerNumberOrder == 2)
                ocrNumber = ocrNumber + customerNumber;
            if (ocrBillNumberOrder == 2)
                ocrNumber = ocrNumber + billNumber;
            if (ocrOrganisationNumberOrder == 2)
                ocrNumber = ocrNumber + organisationNumber;

            if (ocrCustomerNumberOrder == 3)
                ocrNumber = ocrNumber + customerNumber;
            if (ocrBillNumberOrder == 3)
                ocrNumber = ocrNumber + billNumber;
            if (ocrOrganisationNumberOrder == 3)
                ocrNumber = ocrNumber + organisationNumber;

            // Short numbers are first padded with the configured fill text, using no more of it
            // than is needed or available.
            if (ocrNumber.Length < minimumOcrNumber)
            {
                short intStringFill = (short)(minimumOcrNumber - ocrNumber.Length);
                if (intStringFill > fillOcrNumber.Length)
                    intStringFill = (short)fillOcrNumber.Length;

                ocrNumber = ocrNumber + fillOcrNumber.Substring(0, intStringFill);
            }

            // If the fill text was too short, zeros make up the rest. The zero string holds 40
            // characters, so a minimum that needs more zeros than that cannot be padded here.
            if (ocrNumber.Length < minimumOcrNumber)
            {
                string strZero = "0000000000000000000000000000000000000000";
                ocrNumber += strZero.Substring(0, minimumOcrNumber - ocrNumber.Length);
            }

            short shortOCRMax;

            shortOCRMax = maximumOcrNumber;

            if (ocrNumber.Length > shortOCRMax)
                ocrNumber = ocrNumber.Substring(0, shortOCRMax);

            // Add the "loeper" number to the end.
            string strOCRaddition = Convert.ToString(ocrNumber.Length);
            if (strOCRaddition.Length > 1)
                strOCRaddition = strOCRaddition.Substring(1, 1);

            // Remove the last two characters, which are replaced by the length digit and the check digit.
            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);

            ocrNumber += strOCRaddition;

            // Add the Luhn number
            return ocrNumber + GetLuhn(ocrNumber);
        }

        // 2014-11-26 Remove invalid chars for a path, so the file doesn't fail when exporting.
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool blnFileName = true;

            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == blnFileName)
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

        // Controls a path so it exists.
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool blnCreatePath = true;

            if (Directory.Exists(path) == true)
                return true;

            if (createPath == blnCreatePath)
            {
                string strTextToShowUser;
                
                if (selectedLanguage == "en")
                    strTextToShowUser = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")
                    strTextToShowUser = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")
                    strTextToShowUser = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")
                    strTextToShowUser = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    strTextToShowUser = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

                if (MessageBox.Show(this, strTextToShowUser, GetMessageTitle(strTextToShowUser), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;

                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (System.Exception)
                {
                    string strCouldNotCreateDirectory;
                    
                    if (selectedLanguage == "en")
                        strCouldNotCreateDirectory = "Could not create directory.";
                    else if (selectedLanguage == "no")
                        strCouldNotCreateDirectory = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de")
                        strCouldNotCreateDirectory = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi")
                        strCouldNotCreateDirectory = "Hakemistoa ei voitu luoda.";
                    else
                        strCouldNotCreateDirectory = "Kunde inte skapa katalogen.";

                    MessageBox.Show(strCouldNotCreateDirectory, GetMessageTitle(strCouldNotCreateDirectory), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string strInvalidPath;
                
                if (selectedLanguage == "en")
                    strInvalidPath = "The path is invalid.";
                else if (selectedLanguage == "no")
                    strInvalidPath = "Filbanen er ugyldig.";
                else if (selectedLanguage == "de")
                    strInvalidPath = "Filstien er ugyldig.";
                else if (selectedLanguage == "fi")
                    strInvalidPath = "Hakemistoa ei voitu luoda.";
                else
                    strInvalidPath = "Sökvägen är ogiltig.";

                MessageBox.Show(strInvalidPath, GetMessageTitle(strInvalidPath), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            return true;
        }

        // Controls a path so it exists. Creates it if it is not available.
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path) == true)
                return true;

            try
            {
                Directory.CreateDirectory(path);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works the same way as SortListView, with "%&amp;" marking empty slots. Items are
        /// replaced by their ToString() texts, so objects stored in the combo box are lost.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            if (comboBox.Items.Count >= 1)
            {
                string[] arrStrings;
                int intCounter;
                // The count is held in a short, so more than 32767 items would overflow it.
                short intItems = (short)comboBox.Items.Count;
                string strComapreInBrackets;
                bool useDouble = true;
                bool useDate = true;
                int intNumDoubleRow = 0;
                int intNumDateRow = 0;

                strComapreInBrackets = "%&";

                arrStrings = new string[intItems];
                for (intCounter = 0; intCounter < intItems; intCounter++)
                    arrStrings[intCounter] = strComapreInBrackets;

                for (int intCounter2 = 0; intCounter2 < comboBox.Items.Count; intCounter2++)
                {
                    for (int intCounter3 = 0; intCounter3 < intItems; intCounter3++)
                    {
                        string strSortString;
                        string strComapreString;

                        if (ascending == true)
                        {
                            strSortString = comboBox.Items[intCounter2].ToString();
                            strComapreString = arrStrings[intCounter3];
                        }
                        else
                        {
                            strComapreString = comboBox.Items[intCounter2].ToString();
                            strSortString = arrStrings[intCounter3];
                        }

                        string strComapreItem = arrStrings[intCounter3];
                        // 2014-06-22 Kolla upp till två gånger. Får vi ett fel är det förmodligen inget giltigt tal.
                        if (useDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    strSortString = strSortString.Replace(",", ".");
                                    strComapreString = strComapreString.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    strSortString = strSortString.Replace(".", ",");
                                    strComapreString = strComapreString.Replace(".", ",");
                                }

                                if (intCounter3 == 0)
                                    Convert.ToDouble(ascending ? strSortString : strComapreString);
                            }
                            catch (System.Exception)
                            {
                                intNumDoubleRow++;
                                if (intNumDoubleRow > 2)
                                    useDouble = false;
                            }
                        }

                        // 2015-07-09 Kolla upp till två gånger. Får vi ett fel är det förmodligen inget giltigt datum.
                        if (useDate == true)
                        {
                            try
                            {
                                DateTime ftDate = Convert.ToDateTime(strSortString);
                            }
                            catch (System.Exception)
                            {
                                intNumDateRow++;
                                if (intNumDateRow > 2)
                                    useDate = false;
                            }
                        }

                        if (CompareStrings(strSortString, strComapreString, useDouble) < 0 && strComapreItem != strComapreInBrackets)
                        {
                            int intCounter4;

                            for (intCounter4 = intItems - 1; intCounter4 > intCounter3; intCounter4--)
                                arrStrings[intCounter4] = arrStrings[intCounter4 - 1];

                            arrStrings[intCounter3] = comboBox.Items[intCounter2].ToString();
                            intCounter3 = intItems + 1;
                        }
                        else if (strComapreItem == strComapreInBrackets)
                        {
                            arrStrings[intCounter3] = comboBox.Items[intCounter2].ToString();
                            intCounter3 = intItems + 1;
                        }
                    }
                }

                comboBox.Items.Clear();

                for (intCounter = 0; intCounter < intItems; intCounter++)
                    comboBox.Items.Add(arrStrings[intCounter]);
            }
        }

        /// <summary>
        /// Counts occurrences of the divider plus one after trimming. An empty phrase therefore
        /// gives 1, and "a;;b" gives 3. The divider is compared one character at a time, so it
        /// should be a single character.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int intCounter;
            int intLengthPhrase = phrase.Length;
            int intCountWords;

            // Räkna hur många ord det finns i fakturapositionen.
            intCountWords = 0;
            for (intCounter = 0; intCounter < intLengthPhrase; intCounter++)
            {
                if (phrase.Substring(intCounter, 1) == divider)
                    intCountWords++;
            }
            return intCountWords + 1;
        }

        /// <summary>
        /// Same as above with a space as divider, except that an empty phrase gives 0. Runs of
        /// spaces each count, so "a  b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return 0;

            int intCounter;
            int intLengthPhrase = phrase.Length;
            int intCountWords;

            // Räkna hur många ord det finns i fakturapositionen.
            intCountWords = 0;
            for (intCounter = 0; intCounter < intLengthPhrase; intCounter++)
            {
                if (phrase.Substring(intCounter, 1) == " ")
                    intCountWords++;
            }
            return intCountWords + 1;
        }

        /// <summary>
        /// Example: "ab;cd" with ";" gives ["ab", "cd"]. intExtractWord counts the characters since
        /// intStartChar and is reset to -1 at a divider, so the character after the divider starts
        /// the count at 0.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short shortNumWords = (short)CountWords(phrase, divider);
            if (shortNumWords == 0)
            {
                string[] strArray = new string[1];
                strArray[0] = "";

                return strArray;
            }

            string[] arrWords = new string[shortNumWords];
            int intCounter3;

            for (intCounter3 = 0; intCounter3 < arrWords.Length; intCounter3++)
                arrWords[intCounter3] = "";

            int intCounter;
            int intStartChar = 0;
            int intArrayPos = 0;
            int intExtractWord = -1;
            for (intCounter = 0; intCounter < phrase.Length; intCounter++)
            {
                intExtractWord++;

                // Kolla om positionen innehåller avgränsaren. Om så är fallet kopiera istället ut
                // positionen fram tills nu.
                if (phrase.Substring(intCounter, 1).Contains(divider))
                {
                    // Extractword <= -1, blir beroende på att vi kan pekat på avgränsaren som en del i tecknet. Börjar vi på -1
                    // med substring() man går num till och med.
                    if (intExtractWord >= 0)
                    {
                        arrWords[intArrayPos] = phrase.Substring(intStartChar, intExtractWord);
                        arrWords[intArrayPos] = arrWords[intArrayPos].Trim();
                        intArrayPos++;
                    }

                    // Behöver vi inte kopiera mer därför att antalet ord redan är slut?
                    if (intArrayPos == CountWords(phrase, divider))
                        return arrWords;

                    intStartChar = intCounter + 1;    // + 1 är för att inte ha med avgränsaren som sista tecken på fakturapositionen.
                    intExtractWord = -1;
                }
            }

            // Kopiera ut det sista av fakturapositionen, som inte kopierats i loppen ovan. Totala charaktären - de 
            // som redan kopierats. Inkludera det sista charaktären (+ 1), i övriga fall skulle ord avhuggas med 1 teckens längd i slutet.
            if (phrase.Length > 0)
                arrWords[intArrayPos] = phrase.Substring(intStartChar, intExtractWord + 1).Trim();

            return arrWords;
        }

        /// <summary>
        /// Splits on single spaces. Runs of spaces produce no extra word; the array, which was sized
        /// from the space count, is cut to the words found. Example: "a  b" gives ["a", "b"]. Words
        /// are not trimmed here.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];

            int intCounter2;
            int intCounter = 0;
            int strExtractWord;
            int intStartChar;
            int intCountWords = CountWords(phrase);

            string[] strWords = new string[intCountWords];

            strExtractWord = 0;
            intStartChar = 0;
            for (intCounter2 = 1; intCounter2 < phrase.Length; intCounter2++)
            {
                strExtractWord++;

                // Kolla om positionen innehåller avgränsaren. Om så är fallet kopiera istället ut
                // positionen fram tills nu.
                if (phrase.Substring(intCounter2, 1).Contains(" "))
                {
                    // Extractword <= -1, blir beroende på att vi kan pekat på avgränsaren som en del i tecknet. Börjar vi på -1
                    // med substring() man går num till och med.
                    if (strExtractWord != 0)
                    {
                        strWords[intCounter] = phrase.Substring(intStartChar, strExtractWord);
                        intCounter++;
                    }

                    // Behöver vi inte kopiera mer därför att antalet ord redan är slut?
                    if (intCounter == intCountWords)
                        return strWords;

                    intStartChar = intCounter2 + 1;    // + 1 är för att inte ha med avgränsaren som sista tecken på fakturapositionen.
                    strExtractWord = -1;
                }
            }

            // Kopiera ut det sista av fakturapositionen, som inte kopierats i loppen ovan. Totala charaktären - de 
            // som redan kopierats. Inkludera det sista charaktären (+ 1), i övriga fall skulle ord avhuggas med 1 teckens längd i slutet.
            strWords[intCounter] = phrase.Substring(intStartChar, strExtractWord + 1);
            Array.Resize(ref strWords, intCounter + 1);
            return strWords;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None, which is the least access.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;
            else if (i == 1)
                return UserAccess.Limited;
            else if (i == 2)
                return UserAccess.Full;
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Entries are separated by ';'. The result is the separator count plus one, so an empty
        /// string gives 1 and a trailing ';' counts an extra empty entry.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            int intCounter;

            phrase = phrase.Trim();

            int intLengthPhrase = phrase.Length;
            int intCountWords = 0;

            for (intCounter = 0; intCounter < intLengthPhrase; intCounter++)
            {
                if (phrase.Substring(intCounter, 1) == ";")
                    intCountWords += 1;
            }
            return intCountWords + 1;
        }

        /// <summary>
        /// Splits on ';' and trims the entries, the last one too. An empty or whitespace phrase
        /// gives an empty array. Example: "srv1; srv2" gives ["srv1", "srv2"].
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
                return new string[0];

            int intCounter;
            int intStartChar;
            int intArrayPos;

            int intCountWords = CountServerStrings(phrase);
            string[] arrWords = new string[intCountWords];

            intCounter = 0;
            intStartChar = 0;
            intArrayPos = 0;

            for (int intCounter2 = 1; intCounter2 < phrase.Length; intCounter2++)
            {
                // intCounter is the length of the current entry. The reset to -1 at each ';' makes
                // the next character start it at 0.
                intCounter++;

                // Kolla om positionen innehåller avgränsaren. Om så är fallet kopiera istället ut
                // positionen fram tills nu.
                if (phrase.Substring(intCounter2, 1).Contains(";"))
                {
                    // Extractword <= -1, blir beroende på att vi kan pekat på avgränsaren som en del i tecknet. Börjar vi på -1
                    // med substring() man går num till och med.
                    if (intCounter >= 0)
                    {
                        arrWords[intArrayPos] = phrase.Substring(intStartChar, intCounter);
                        arrWords[intArrayPos] = arrWords[intArrayPos].Trim();
                        intArrayPos++;
                    }

                    // Behöver vi inte kopiera mer därför att antalet ord redan är slut?
                    if (intArrayPos == CountServerStrings(phrase))
                        return arrWords;

                    intStartChar = intCounter2 + 1;    // + 1 är för att inte ha med avgränsaren som sista tecken på fakturapositionen.
                    intCounter = -1;
                }
            }

            // Kopiera ut det sista av fakturapositionen, som inte kopierats i loppen ovan. Totala charaktären - de 
            // som redan kopierats. Inkludera det sista charaktären (+ 1), i övriga fall skulle ord avhuggas med 1 teckens längd i slutet.
            arrWords[intArrayPos] = phrase.Substring(intStartChar, intCounter + 1).Trim();
            return arrWords;
        }
    }
}
