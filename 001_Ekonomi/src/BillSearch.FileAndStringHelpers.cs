/*
 * Helper routines for the BillSearch form. They check the binary header of Users and Settings
 * files, save a small settings file, and fix up file names and directories, prompting in the
 * language held in selectedLanguage. They also compute Luhn check digits, which CreateOCR uses to
 * build a payment reference from the form's OCR settings. ListView and ComboBox contents are
 * re-sorted by insertion through CompareStrings, guided by the form's strDecimal. Strings are
 * matched against wildcard patterns and split into arrays, and each Get* splitter sizes its array
 * with the matching Count* method.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using BarcodeLib;
using System.IO.Compression;



namespace Ekonomi
{
    public partial class BillSearch : System.Windows.Forms.Form
    {
        // --------------------------------------------------Functions ---------------------------------------

        bool LoadUsersTest(string fileName) // test if the file is a Users file
        {
            FileStream fileStream = null;
            BinaryReader binaryReader;

            try
            {
                // The file is opened read-only, and only its first string is read, so the rest of
                // the file is never checked.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                binaryReader = new BinaryReader(fileStream);

                // ReadString reads a length-prefixed string from the start of the stream. Only an
                // exact match counts. An empty file, a missing file or a malformed prefix throws
                // and ends up in the catch, which returns false.
                if (binaryReader.ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }                

                fileStream.Close();
            }
            catch (Exception)
            {
                // fileStream is still null when the FileStream constructor itself threw, so Close
                // is wrapped in its own try.
                try { fileStream.Close(); }
                catch (Exception) { }
                return false;
            }

            return true;
        }

        bool LoadSettingsTest(string fileName) // test if the file is a Settings file
        {
            FileStream fileStream = null;
            BinaryReader binaryReader;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                binaryReader = new BinaryReader(fileStream);

                // Only the first eight characters are compared, so any header beginning with
                // "Settings" passes. A header shorter than eight characters makes Substring throw,
                // and the catch turns that into false.
                if (binaryReader.ReadString().Substring(0,8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }

                fileStream.Close();
            }
            catch (Exception)
            {
                try { fileStream.Close(); }
                catch (Exception) { }
                return false;
            }

            return true;
        }

        bool LoadFileSettings()
        {
            return true;
        }

        bool SaveFileSettings()
        {
            // The file name is appended straight onto mainDirectory, so the path is right only
            // when mainDirectory ends with a separator. FileMode.Create replaces any existing
            // Ekonomi.bin.
            FileStream stream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter w = new BinaryWriter(stream);
            try
            {
                // Concatenating with "" writes the flag as the text "True" or "False". Both values
                // are written as length-prefixed strings in this order, and a reader must take
                // them back in the same order.
                w.Write("" + useAdvancedFileSettings);
                w.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            stream.Close();

            return true;
        }

        string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
                return "";

            if (string.IsNullOrEmpty(extension))
                return fileName;

            // Dots are stripped from the extension, so ".pdf" and "pdf" give the same result, and
            // "tar.gz" becomes "targz".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // The name is cut at its first dot, not its last. "a.b.txt" with "pdf" becomes
                // "a.pdf". A dot in a directory part of a full path also cuts the name there.
                for (int intI = 0; intI < fileName.Length; intI++)
                {
                    if (fileName.Substring(intI, 1) == ".")
                    {
                        fileName = fileName.Substring(0, intI);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }

        // Checks the checksum using the Luhn (modulus 10) algorithm.
        bool CheckLuhn(string strValue)
        {
            // Digits are weighted 1, 2, 1, 2 from the rightmost digit, which is taken to be the
            // check digit. A null strValue throws at the Replace calls, which lie outside the try.
            short intSum = 0;
            short intDigit = 1;
            short intWeight;

            int i;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (i = strValue.Length; i > 0; i--)
            {
                try
                {
                    // Any character other than a digit, after dashes and spaces are removed, makes
                    // Convert.ToInt16 throw, and the method returns false.
                    intWeight = (short)( Convert.ToInt16(strValue.Substring(i - 1, 1)) * intDigit );
                }
                catch (Exception)
                {
                    return false;
                }

                // Subtracting 9 from a two-digit product gives the sum of its digits. For example,
                // 7×2=14 contributes 5.
                if (intWeight > 9)
                    intSum += (short)(intWeight - 9);
                else
                    intSum += intWeight;

                intDigit++;
                if (intDigit == 3)
                    intDigit = 1;
            }
            // The sum ends in 0 exactly when it is a multiple of 10. For "18": 8×1 + 1×2 = 10, so
            // the result is true. An empty string leaves the sum at 0 and also returns true.
            return Convert.ToString(intSum).EndsWith("0");
        }

        string GetLuhn(string strValue)
        {
            short intSum = 0;
            // Weighting starts at 2 because the digit returned here will be appended and take
            // weight 1. With that digit in place, CheckLuhn then accepts the whole string.
            short intDigit = 2;
            short intControl;
            string strControl;
            short intWeight = 0;

            int i;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (i = strValue.Length; i > 0; i--)
            {
                try
                {
                    intWeight = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intDigit);
                }
                catch (Exception)
                {
                    // "E" is returned instead of a digit when the input holds any character other
                    // than a digit, apart from the removed dashes and spaces.
                    return "E";
                }

                if (intWeight > 9)
                    intSum += (short)(intWeight - 9);
                else
                    intSum += intWeight;

                intDigit++;
                if (intDigit == 3)
                    intDigit = 1;
            }

            strControl = Convert.ToString(intSum);
            strControl = strControl.Substring(strControl.Length - 1, 1);


            // The check digit brings the sum up to the next multiple of 10. For "1": 1×2 = 2,
            // giving 10−2 = 8, so "18" passes CheckLuhn. A sum ending in 0 gives 10, which wraps
            // to 0.
            intControl = (short)(10 - Convert.ToInt16(strControl));

            if (intControl == 10)
                intControl = 0;


            return Convert.ToString(intControl);
        }

        void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int intI;
            int intJ;

            ListViewItem[] listViewItemTemp;

            // The sort is an insertion sort into a side array of placeholder items, after which
            // the ListView is refilled from that array. Every item is assumed to have as many
            // subitems as the first one.
            int intNumberOfItems = listView.Items.Count;            

            if (intNumberOfItems >= 1)
            {                
                short intNumberOfColumns = (short)listView.Items[0].SubItems.Count;

                string str1;
                string str2;
                string str3;

                bool tryDouble = true;
                bool tryDate = true;

                // Sorting is switched off so the control does not reorder the items itself when
                // they are added back.
                listView.Sorting = SortOrder.None;
                Cursor = Cursors.WaitCursor;

                // "%&" marks a slot in the side array that has not been filled yet. A real cell
                // whose text is exactly "%&" would also be taken as empty.
                string empty = "%&";

                listViewItemTemp = new ListViewItem[intNumberOfItems];

                for (intI = 0; intI < intNumberOfItems; intI++)
                {
                    listViewItemTemp[intI] = new ListViewItem();
                    listViewItemTemp[intI].Text = empty;
                    // A new ListViewItem already holds one subitem for its Text, so each
                    // placeholder ends up with one subitem more than the source items.
                    // CloneListViewItem relies on that extra subitem.
                    for (uint k = (uint)intNumberOfColumns; k > 0; k--)
                    {
                        listViewItemTemp[intI].SubItems.Add(empty);
                    }
                }

                int tryDoneIteration = 0;
                int tryDateDoneIteration = 0;

                for (intI = 0; intI < intNumberOfItems; intI++)
                {
                    for (intJ = 0; intJ < intNumberOfItems; intJ++)
                    {
                        if (ascending == true)
                        {
                            str1 = listView.Items[intI].SubItems[indexColumn].Text;
                            str2 = listViewItemTemp[intJ].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            str2 = listView.Items[intI].SubItems[indexColumn].Text;
                            str1 = listViewItemTemp[intJ].SubItems[indexColumn].Text;
                        }

                        str3 = listViewItemTemp[intJ].SubItems[indexColumn].Text;

                        // Numeric comparison stays on until a third value fails to parse, and
                        // after that the sort falls back to date or text comparison for the rest.
                        // Only str1 is probed; str1 and str2 get their decimal separator
                        // normalised to strDecimal.
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    str1 = str1.Replace(",", ".");
                                    str2 = str2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    str1 = str1.Replace(".", ",");
                                    str2 = str2.Replace(".", ",");
                                }
                                // Only at intJ == 0 is the source item's text parsed, so each
                                // source item is probed once. Either branch of the ternary picks
                                // the source value, because str1 and str2 were swapped above for
                                // descending order.
                                if (intJ == 0)
                                    Convert.ToDouble(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                tryDoneIteration++;
                                if (tryDoneIteration > 2)
                                    tryDouble = false;
                            }
                        }

                        if (tryDate == true && intJ == 0)
                        {
                            try
                            {
                                DateTime i = Convert.ToDateTime(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                tryDateDoneIteration++;
                                if (tryDateDoneIteration > 2)
                                    tryDate = false;
                            }
                        }

                        // Ascending order inserts the source item before the first filled slot it
                        // is smaller than; descending order swaps the operands. Trace for
                        // ascending 3, 1, 2: [3,_,_], then [1,3,_], then [1,2,3].
                        if (CompareStrings(str1, str2, tryDouble, tryDate) < 0 && str3 != empty)
                        {
                            // The slots from intJ onward are shifted down by one, dropping the
                            // last slot, which is still a placeholder because fewer items have
                            // been placed than there are slots.
                            for (int k = intNumberOfItems - 1; k > intJ; k--)
                            {
                                CloneListViewItem(listViewItemTemp[k], listViewItemTemp[k - 1]);
                            }
                            CloneListViewItem(listViewItemTemp[intJ], listView.Items[intI]);

                            // Setting intJ past the end stops the inner scan once the item has
                            // been placed.
                            intJ = intNumberOfItems + 1;
                        }
                        else if (str3 == empty)
                        {
                            CloneListViewItem(listViewItemTemp[intJ], listView.Items[intI]);
                            intJ = intNumberOfItems + 1;
                        }
                    }
                }

                // The temporary items themselves are added back, not the originals. Their text was
                // copied into them by CloneListViewItem.
                listView.Items.Clear();

                for (intJ = 0; intJ < intNumberOfItems; intJ++)
                {
                    listView.Items.Add(listViewItemTemp[intJ]);
                }

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// item2's subitems are copied into item1 for Count−1 indices, which is the source's
        /// subitem count given the extra placeholder subitem. Any exception, such as an index past
        /// item2's subitems, is swallowed, leaving item1 partly copied.
        /// </summary>
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int intI = 0; intI < item1.SubItems.Count - 1; intI++)
                {
                    item1.SubItems[intI].Text = item2.SubItems[intI].Text;
                }
            }
            catch (Exception) { }
        }

        // Compares as double or date when requested, otherwise as text
        short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // intElement is simply true, so the two tests below check whether tryDouble and
            // tryDate are set.
            bool intElement = true;

            if (tryDouble == intElement)
            {
                try
                {
                    double wait1 = Convert.ToDouble(string1);
                    double numbers = Convert.ToDouble(string2);
                    if (wait1 < numbers) return -1;
                    if (wait1 > numbers) return 1;
                    return 0;
                }
                catch (Exception)
                {
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }

            if (tryDate == intElement)
            {
                try
                {
                    DateTime dat1 = Convert.ToDateTime(string1);
                    DateTime dat2 = Convert.ToDateTime(string2);
                    if (dat1 < dat2) return -1;
                    if (dat1 > dat2) return 1; 
                    return 0;
                }
                catch (Exception) { }
            }

            // When neither the number nor the date comparison applies, string.Compare makes a
            // culture-sensitive text comparison, and its result is narrowed to short.
            return (short)string.Compare(string1, string2);
        }

        short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }


        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Patterns are separated by ';' or '|'. The overall result is true when any single
            // pattern matches the trimmed strCheck. A blank pattern list or a blank strCheck
            // returns false.
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();

                string[] subStrings;

                int i;

                short j;

                int noOfStrings = 1;

                // The loop stops before the last character, so a trailing separator does not add
                // an empty slot. "a;b" counts 2 patterns, and "a;" counts 1.
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                        noOfStrings++;
                }
                
                subStrings = new string[noOfStrings];
                for (i = 0; i < subStrings.Length; i++)
                    subStrings[i] = "";

                j = 0;
                short k = 0;

                // Appending ";;" closes the last pattern, so the split loop below handles it like
                // the others.
                strSubStrings = strSubStrings + ";;";

                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        // Each pattern is trimmed. For "a;b" padded to "a;b;;", the separators at
                        // indexes 1 and 3 yield "a" and "b", and the loop breaks once both slots
                        // are filled.
                        subStrings[j] = strSubStrings.Substring(k, i - k).Trim();
                        k = (short)(i + 1);

                        j++;
                        
                        if (j == subStrings.Length)
                            break;
                    }
                }

                for (i = 0; i < subStrings.Length; i++)
                {
                    // A lone "%" matches any non-blank strCheck.
                    if (subStrings[i] == "%")
                        return true;

                    // The literal part of a pattern, with '%' removed, must be non-empty and no
                    // longer than strCheck. So "%%" and over-long patterns never match.
                    if (subStrings[i].Replace("%","").Length > 0 && subStrings[i].Replace("%","").Length <= strCheck.Length)
                    {
                        // A pattern without '%' needs an exact, case-sensitive match. Patterns
                        // with '%' at the start, at the end or at both ends test ends-with,
                        // starts-with or contains. A '%' only in the middle matches nothing.
                        if (subStrings[i].Contains("%") == false)
                        {
                            if (subStrings[i] == strCheck)
                                return true;
                        }
                        else
                        {
                            // sök efter något som innehåller ex %12%
                            if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%" && subStrings[i].Substring(0, 1) == "%")
                            {
                                subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);
                                if (strCheck.Contains(subStrings[i]) || strCheck == subStrings[i])
                                    return true;
                            }
                            // sök efter något som börjar med ex 00%
                            else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%")
                            {
                                subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);

                                if (subStrings[i].Length <= strCheck.Length)
                                {
                                    string temp1 = subStrings[i];

                                    if (strCheck.Substring(0, temp1.Length) == temp1)
                                        return true;
                                }

                            }
                            // sök efter något som slutar på ex %12
                            else if (subStrings[i].Substring(0, 1) == "%")
                            {
                                subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 1);                                

                                if (subStrings[i].Length <= strCheck.Length)
                                {
                                    string temp1 = subStrings[i];

                                    if (strCheck.Substring(strCheck.Length - subStrings[i].Length, temp1.Length) == temp1)
                                        return true;
                                }


                            }
                        }
                    }
                }
            }

            return false;
        }

        string CreateOCR (string customerNumber, string billNumber, string organisationNumber)
        {
            // With OCR turned off, the literal "0" is returned instead of a reference.
            if (ocrUse == false)
                return "0";

            string OCRnumber = "";

            // Each part is placed at position 1, 2 or 3 by its order setting. A part whose order
            // is outside 1–3 is left out. Parts that share an order are appended as customer,
            // bill, then organisation.
            if (ocrCustomerNumberOrder == 1)
                OCRnumber += customerNumber;
            if (ocrBillNumberOrder == 1)
                OCRnumber += billNumber;
            if (ocrOrganisationNumberOrder == 1)
                OCRnumber += organisationNumber;

            if (ocrCustomerNumberOrder == 2)
                OCRnumber += customerNumber;
            if (ocrBillNumberOrder == 2)
                OCRnumber += billNumber;
            if (ocrOrganisationNumberOrder == 2)
                OCRnumber += organisationNumber;

            if (ocrCustomerNumberOrder == 3)
                OCRnumber += customerNumber;
            if (ocrBillNumberOrder == 3)
                OCRnumber += billNumber;
            if (ocrOrganisationNumberOrder == 3)
                OCRnumber += organisationNumber;

            // Short references are padded first with leading characters of fillOcrNumber, as many
            // as are needed and available.
            if (OCRnumber.Length < minimumOcrNumber)
            {
                short fillOCR = (short)(minimumOcrNumber - OCRnumber.Length);
                if (fillOCR > fillOcrNumber.Length)
                    fillOCR = (short)fillOcrNumber.Length;

                OCRnumber += fillOcrNumber.Substring(0, fillOCR);
            }

            // Any length still missing after that is made up with zeros.
            if (OCRnumber.Length < minimumOcrNumber)
            {
                string nullstring = "0000000000000000000000000000000000000000";
                OCRnumber += nullstring.Substring(0, minimumOcrNumber - OCRnumber.Length);
            }


            // Anything beyond maximumOcrNumber characters is cut off the end.
            short maxNumner = maximumOcrNumber;
            if (OCRnumber.Length > maxNumner)
                OCRnumber = OCRnumber.Substring(0, maxNumner);

            // This is the length digit. For a two-digit length such as 10, the second character
            // "0" is used; a one-digit length is used as it is.
            string controlNumber = Convert.ToString(OCRnumber.Length);
            if (controlNumber.Length > 1)
                controlNumber = controlNumber.Substring(1, 1);

            // The last two characters make way for the length digit and the Luhn digit, so the
            // final length equals the length after padding and truncation. For "1234567890" the
            // result is "12345678" + "0" + "6" = "1234567806".
            OCRnumber = OCRnumber.Substring(0, OCRnumber.Length - 2);
            OCRnumber += controlNumber;

            // GetLuhn weights the rightmost digit by 2, so the appended check digit makes the
            // whole reference pass CheckLuhn. Parts that hold a character other than a digit make
            // GetLuhn return "E" instead of a digit.
            return OCRnumber + GetLuhn(OCRnumber);
        }

        string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Quotes and asterisks are removed in every case, so with fileName false the path
            // keeps its separators and drive colon.
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            // With fileName true, separators and the other reserved characters are removed too, so
            // the result can only be a single name and not a path.
            if (fileName == true)
            {
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace(@"\", "");
                path = path.Replace(@"/", "");
                path = path.Replace(@"?", "");
                path = path.Replace(@"""", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace(@"|", "");
            }

            return path;
        }

        bool ValidPath(string path, bool createPath)
        {
            // An existing directory passes silently, whatever createPath is.
            if (Directory.Exists(path))
                return true;

            string hString;

            // The message text follows selectedLanguage: "en", "no", "de" and "fi" each have their
            // own text, and any other value falls back to Swedish.
            if (createPath == true)
            {
                if (selectedLanguage == "en")
                    hString = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")
                    hString = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")
                    hString = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")
                    hString = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    hString = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";


                // Choosing No returns false without creating anything.
                if (MessageBox.Show(this, hString, GetMessageTitle(hString), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                else
                {
                    try
                    {
                        // CreateDirectory also creates any missing parent directories. A failure
                        // is reported in a message box and returns false.
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception)
                    {
                        if (selectedLanguage == "en")
                            hString = "Could not create directory.";
                        else if (selectedLanguage == "no")
                            hString = "Kunne ikke opprette mappen.";
                        else if (selectedLanguage == "de")
                            hString = "Kunne ikke oprette mappe.";
                        else if (selectedLanguage == "fi")
                            hString = "Hakemistoa ei voitu luoda.";
                        else
                            hString = "Kunde inte skapa katalogen.";

                        MessageBox.Show(hString,GetMessageTitle(hString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }
            else
            {
                // Without createPath, a missing directory is always reported as an invalid path,
                // and the result is false.
                if (selectedLanguage == "en")
                    hString = "The path is invalid.";
                else if (selectedLanguage == "no")
                    hString = "Filbanen er ugyldig.";
                else if (selectedLanguage == "de")
                    hString = "Filstien er ugyldig.";
                else if (selectedLanguage == "fi")
                    hString = "Hakemistoa ei voitu luoda.";
                else
                    hString = "Sökvägen är ogiltig.";

                MessageBox.Show(hString, GetMessageTitle(hString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Unlike ValidPath, this shows no prompt or message: it returns true if the directory
        /// exists or was created and false on any exception.
        /// </summary>
        bool CreatePath(string path)
        { 
            if (Directory.Exists(path))
                return true;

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


        void SortComboBox(ComboBox comboBox, bool ascending) //Method to sort combobox
        {
            int intI;
            int intJ;  

            // The ComboBox version of SortListView's insertion sort, on item strings, with numeric
            // comparison but no date comparison. The item count is held in a short.
            short intNumberOfItems = (short)comboBox.Items.Count;
           
            if (intNumberOfItems >= 1)
            {                                               
                string str1;
                string str2;
                string str3;
                string empty = "%&";

                string[] temp;

                bool tryDouble = true;

                // "%&" marks an unfilled slot, and an item whose text is exactly "%&" is treated
                // the same way.
                temp = new string[intNumberOfItems];

                for (intI = 0; intI < intNumberOfItems; intI++)
                {
                    temp[intI] = empty;
                }

                int tryDoneIteration = 0;

                for (intI = 0; intI < intNumberOfItems; intI++)
                {
                    for (intJ = 0; intJ < intNumberOfItems; intJ++)
                    {
                        if (ascending == true)
                        {
                            str1 = comboBox.Items[intI].ToString();
                            str2 = temp[intJ];
                        }
                        else
                        {
                            str2 = comboBox.Items[intI].ToString();
                            str1 = temp[intJ];
                        }                        

                        str3 = temp[intJ];

                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    str1 = str1.Replace(",", ".");
                                    str2 = str2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    str1 = str1.Replace(".", ",");
                                    str2 = str2.Replace(".", ",");
                                }
                                if (intJ == 0)
                                    Convert.ToDouble(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                tryDoneIteration++;
                                if (tryDoneIteration > 2)
                                    tryDouble = false;
                            }
                        }

                        if (CompareStrings(str1, str2, tryDouble) < 0 && str3 != empty)
                        {
                            for (int k = intNumberOfItems - 1; k > intJ; k--)
                            {
                                temp[k] = temp[k - 1];
                            }
                            // The text from ToString is stored, so after sorting the ComboBox
                            // holds strings rather than the original item objects.
                            temp[intJ] = comboBox.Items[intI].ToString();

                            intJ = intNumberOfItems + 1;
                        }
                        else if (str3 == empty)
                        {
                            temp[intJ] = comboBox.Items[intI].ToString();
                            intJ = intNumberOfItems + 1;
                        }
                    }
                }


                // The items are replaced by the sorted strings.
                comboBox.Items.Clear();

                for (intJ = 0; intJ < intNumberOfItems; intJ++)
                {
                    comboBox.Items.Add(temp[intJ]);
                }
            }
        }

        int CountWords(string phrase, string divider) //Count words in string with delimiter
        {
            // The count is the number of divider occurrences plus one, so an empty phrase returns
            // 1. Each character is compared to the whole divider, so a divider longer than one
            // character never matches and the result is 1.
            phrase = phrase.Trim();

            int intJ;
            int noOfWord;
                       
            int length = phrase.Length;

            noOfWord = 0;
            for (intJ = 0; intJ < length; intJ++)
            {
                if (phrase.Substring(intJ, 1) == divider)
                        noOfWord++;
            }
            // Consecutive dividers are each counted: "a;;b" gives 3.
            return noOfWord + 1;
        }

        int CountWords(string phrase) //Count the words in the string separated by spaces
        {
            phrase = phrase.Trim();

            // Unlike the divider version, a blank phrase gives 0. Runs of spaces are still counted
            // per space, so "a  b" gives 3.
            if (phrase == "")
                return 0;

            int intJ;
            int noOfWord;            

            int length = phrase.Length;

            noOfWord = 0;
            for (intJ = 0; intJ < length; intJ++)
            {
                if (phrase.Substring(intJ, 1) == " ")
                    noOfWord++;
            }
            return noOfWord + 1;
        }

        string[] GetWords(string phrase, string divider) //Split a string into words by delimiter
        {
            phrase = phrase.Trim();

            string[] str1;            

            int intL;
            int intK;
            int noOfWord;

            // The size comes from counting dividers, so the array has a slot for every segment,
            // including empty ones.
            short arraySize = (short)CountWords(phrase, divider);

            if (arraySize == 0)
            {
                string[] str2 = new string[1];
                str2[0] = "";
                return str2;
            }

            str1 = new string[arraySize];

            for (intK = 0; intK < str1.Length; intK++)
            {
                str1[intK] = "";
            }


            // intL counts the length of the current word, and hString holds the index where that
            // word starts.
            intL = -1;
            int hString = 0;
            noOfWord = 0;
            intK = 0;
            int intJ = phrase.Length;
            // intL is set to -1 after a split, so the next increment lines it up with the start
            // of the following word.
            while (intK < intJ)
            {
                intL++;
                if (phrase.Substring(intK, 1).Contains(divider))
                {
                    // An empty segment, from a leading divider or from two dividers in a row, is
                    // skipped. It leaves an unfilled "" entry at the end instead. "a;;b" with ";"
                    // gives ["a","b",""].
                    if (intL != 0)
                    {
                        str1[noOfWord] = phrase.Substring(hString, intL);
                        str1[noOfWord] = str1[noOfWord].Trim();
                        noOfWord++;
                    }
                    // The loop stops early once every counted slot has been filled.
                    if (noOfWord == CountWords(phrase, divider))
                        break;

                    hString = intK + 1;
                    intL = -1;
                }
                intK++;
            }
            // Like the words taken inside the loop, the last word is trimmed.
            if (phrase.Length > 0)
                str1[noOfWord] = phrase.Substring(hString, intL + 1).Trim();

            return str1;
        }

        string [] GetWords(string phrase) //Split a string into words separated by spaces
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];                       

            int intL;
            int intK;
            int intM;

            // The array starts at the raw space count plus one and is shrunk at the end. Index 0
            // is never tested as a space because the phrase is trimmed, which is why scanning
            // starts at 1.
            string[] str1 = new string[CountWords(phrase)];            

            intL = 0;
            int hString = 0;
            intM = 0;
            // Starting with intK = 1 and intL = 0 makes the first increment give the length up to
            // and including index 1. For "ab cd" the first word is Substring(0,2) = "ab".
            intK = 1;
            int intJ = phrase.Length;
            while (intK < intJ)
            {
                intL++;
                if (phrase.Substring(intK, 1).Contains(" "))
                {
                    if (intL != 0)
                    {
                        str1[intM] = phrase.Substring(hString, intL);
                        intM++;
                    }
                    // This early exit compares against the raw space count, so it only stops the
                    // loop when no runs of spaces have been skipped.
                    if (intM == CountWords(phrase))
                        break;

                    hString = intK + 1;
                    intL = -1;
                }
                intK++;
            }
            // The tail after the last space becomes the final word. Consecutive spaces produce
            // no entries; the array is cut to the words stored.
            str1[intM] = phrase.Substring(hString, intL + 1);
            // The array is shrunk to the words actually stored. "a  b" gives ["a","b"] even though
            // CountWords returned 3.
            Array.Resize(ref str1, intM + 1);

            return str1;
        }

        UserAccess ConvertToUserAccess(short i)
        {
            // The stored numbers 0, 1 and 2 map to None, Limited and Full.
            if (i == 0)
                return UserAccess.None;
            else if (i == 1)
                return UserAccess.Limited;
            else if (i == 2)
                return UserAccess.Full;

            else
            {
                // Any other value shows an English error box and falls back to None instead of
                // throwing.
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        int CountServerStrings(string phrase) //Count strings separated by ;
        {
            phrase = phrase.Trim();

            int intJ;
            int noOfWord;
                       
            int length = phrase.Length;

            // This counts ';' separators plus one. An empty phrase still gives 1.
            noOfWord = 0;
            for (intJ = 0; intJ < length; intJ++)
            {
                if (phrase.Substring(intJ, 1) == ";")
                    noOfWord++;
            }
            return noOfWord + 1;
        }

        string[] GetServerStringArray(string phrase) //Split string on ; and put everything into an array
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
                return new string[0];
                       

            int intL;
            int intK;
            int intM;

            // Slots start out null and are never resized, so empty segments such as the middle of
            // "a;;b" leave null entries at the end: ["a","b",null].
            string[] str1 = new string[CountServerStrings(phrase)];            

            intL = 0;
            int hString = 0;
            intM = 0;
            intK = 1;
            int intJ = phrase.Length;
            while (intK < intJ)
            {
                intL++;
                if (phrase.Substring(intK, 1).Contains(";"))
                {
                    // Every stored segment is trimmed of surrounding whitespace.
                    if (intL != 0)
                    {
                        str1[intM] = phrase.Substring(hString, intL);
                        str1[intM] = str1[intM].Trim();
                        intM++;
                    }
                    if (intM == CountServerStrings(phrase))
                        break;

                    hString = intK + 1;
                    intL = -1;
                }
                intK++;
            }
            // The text after the last ';' is stored, trimmed, in the next free slot. A phrase
            // without ';' becomes a single entry.
            str1[intM] = phrase.Substring(hString, intL + 1).Trim();

            return str1;
        }

    }
}
