using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace Ekonomi
{
    public partial class ApplicationFiles : Form
    {
        #region Load methods
        /// <summary>
        /// Reads only the first length-prefixed string of the file with BinaryReader and returns
        /// true only when it is exactly "Users". A missing or unreadable file, or one too short to
        /// hold that string, throws inside the try and gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            // fin starts as null so the catch can try to close it. When the FileStream constructor
            // itself threw, fin is still null and the Close in the catch throws, which the inner
            // catch absorbs.
            FileStream fin = null;
            try
            {
                //Open file
                fin = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                //Initialise a BinaryReader
                BinaryReader binRead = new BinaryReader(fin);

                //Check if it is an users-file.
                if (binRead.ReadString() != "Users") { fin.Close(); return false; }

                //Close file
                fin.Close();
            }
            catch (Exception)
            {
                // A nested try is needed because fin may be null or already closed here, and no
                // exception may leave the catch.
                try
                {
                    fin.Close();
                }
                catch (Exception) { }

                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks only the first eight characters of the first string against "Settings", so any
        /// header that begins with that word passes. A first string shorter than eight characters
        /// makes Substring throw, which ends in false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fin = null;
            try
            {
                //Open file
                fin = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                //Initialise a BinaryReader
                BinaryReader binRead = new BinaryReader(fin);

                //Check if it is an settings-file.
                if (binRead.ReadString().Substring(0, 8) != "Settings") { fin.Close(); return false; }

                //Close file
                fin.Close();
            }
            catch (Exception)
            {
                try
                {
                    fin.Close();
                }
                catch (Exception) { }

                return false;
            }
            return true;
        }

        private bool LoadFileSettings()
        {
            return true;
        }
        /// <summary>
        /// FileMode.Create truncates an existing file, so each save replaces the file. The path is
        /// mainDirectory joined to the file name with no separator added, so mainDirectory must
        /// already end with one. The stream is opened outside the try, so an error when opening
        /// reaches the caller instead of giving false.
        /// </summary>
        private bool SaveFileSettings()
        {
            //Open file
            FileStream fin = new FileStream(this.mainDirectory + @"Ekonomi.bin", FileMode.Create);

            //Initialise a BinaryWriter
            BinaryWriter binRead = new BinaryWriter(fin);

            try
            {
                // The flag is stored as its text, "True" or "False", as a length-prefixed string,
                // followed by the file name. Any reader must take the two strings in this order.
                binRead.Write(this.useAdvancedFileSettings.ToString());
                // BinaryWriter.Write(string) throws on a null string, and that lands in the catch
                // that returns false.
                binRead.Write(this.fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            //Close file
            fin.Close();
            return true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// An empty or null name gives "", and an empty extension returns the name unchanged. Dots
        /// are stripped from the extension, so ".pdf" and "pdf" act the same.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, Boolean removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            else
            {
                if (string.IsNullOrEmpty(extension))
                {
                    return fileName;
                }
                else
                {
                    extension = extension.Replace(".", "");

                    // The cut is at the first dot of the whole string. For example,
                    // "report.v2.doc" with "pdf" becomes "report.pdf", while with the flag off it
                    // becomes "report.v2.doc.pdf". A dot in a directory part also counts as the
                    // first dot.
                    if (removeOtherExtensions == true)
                    {
                        for (int i = 0; i < fileName.Length; i++)
                        {
                            if (fileName.Substring(i, 1) == ".")
                            {
                                fileName = fileName.Substring(0, i);
                                break;
                            }
                        }
                    }
                    return fileName + '.' + extension;
                }
            }
        }
        /// <summary>
        /// Luhn check. Digits are read from the right with weights 1, 2, 1, 2, and so on, and a
        /// product above 9 has 9 taken off. The number passes when the sum ends in 0. Example:
        /// "79927398713" sums to 70, so it is true. A string that is empty, or holds only dashes
        /// and spaces, sums to 0 and also returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            short intValue, intControllingDigit;
            short intTempValue = 0;
            int intValueLength = strValue.Length;
            int count;

            intValue = 0;
            intControllingDigit = 1;

            // Dashes and spaces are removed so grouped input such as "1234-5678" is checked as
            // digits only. Any other non-digit character makes the parse below throw.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intValueLength = strValue.Length;

            for (count = intValueLength; count > 0; count--)
            {
                try
                {
                    // Each single character is parsed alone. A letter or any other non-digit
                    // throws FormatException and the method returns false.
                    intTempValue = Convert.ToInt16(strValue.Substring(count - 1, 1));
                    intTempValue *= intControllingDigit;
                }
                catch (Exception)
                {
                    return false;
                }
                // Taking 9 off a product from 10 to 18 gives the same result as adding its two
                // digits: 16 gives 7.
                if (intTempValue > 9)
                    intValue += (short)(intTempValue - 9);
                else
                    intValue += (short)(intTempValue);
                // The weight alternates between 1 and 2. When it reaches 3 it goes back to 1.
                intControllingDigit++; if (intControllingDigit == 3) intControllingDigit = 1;
            }
            return (Convert.ToString(intValue).EndsWith("0"));
        }
        /// <summary>
        /// Computes the Luhn check digit to append to strValue. The weights start at 2 because the
        /// appended digit will take the rightmost weight of 1. Example: "7992739871" sums to 67, so
        /// the digit is 10 - 7 = 3, which gives "79927398713". A non-digit character returns "E" in
        /// place of a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int intValueLength = strValue.Length;
            short intValue, intControllingDigit;
            short intTempValue = 0;
            string strControllingDigit;

            intValue = 0;
            intControllingDigit = 2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intValueLength = strValue.Length;

            for (int count = intValueLength; count > 0; count--)
            {
                try
                {
                    intTempValue = Convert.ToInt16(strValue.Substring(count - 1, 1));
                    intTempValue *= intControllingDigit;
                }
                catch (Exception)
                {
                    return "E";
                }
                if (intTempValue > 9)
                    intValue += (short)(intTempValue - 9);
                else
                    intValue += (short)(intTempValue);
                intControllingDigit++; if (intControllingDigit == 3) intControllingDigit = 1;
            }

            // Only the last decimal digit of the sum matters. The check digit is whatever brings
            // the sum up to the next multiple of ten.
            strControllingDigit = Convert.ToString(intValue);
            strControllingDigit = strControllingDigit.Substring(strControllingDigit.Length - 1, 1);
            intControllingDigit = (short)(10 - Convert.ToInt16(strControllingDigit));
            // A sum that already ends in 0 gives 10 - 0 = 10, which must become the single digit
            // 0.
            if (intControllingDigit == 10) intControllingDigit = 0;

            return Convert.ToString(intControllingDigit);
        }
        /// <summary>
        /// Insertion sort on one column into an array of holder items. Each source item is compared
        /// with the filled holders from the left. It is either inserted before the first holder it
        /// sorts ahead of, with the later holders shifted right, or placed in the first empty
        /// holder. Only subitem texts are copied, so other item properties are not carried into the
        /// rebuilt list.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i, j;
            ListViewItem[] listViewItems;
            int itemCount = listView.Items.Count;
            short columnCount;
            if (itemCount >= 1)
            {
                // "%&" marks a holder that has not been filled yet. Holders fill from the left, so
                // the first marker found ends the filled part.
                string string1, string2, sortString = "%&";
                int doubleFailures = 0;
                int dateFailures = 0;
                bool tryDouble = true;
                bool tryDate = true;

                columnCount = (short)listView.Items[0].SubItems.Count;
                // Sorting is set to None so the control does not reorder the items again when they
                // are re-added at the end.
                listView.Sorting = SortOrder.None;
                
                Cursor = Cursors.WaitCursor;

                listViewItems = new ListViewItem[itemCount];
                for (int l = 0; l < itemCount; l++)
                {
                    listViewItems[l] = new ListViewItem();
                    listViewItems[l].Text = sortString;
                    // Every ListViewItem already has one subitem for its Text, so each holder ends
                    // up with columnCount + 1 subitems. CloneListViewItem relies on this when it
                    // copies Count - 1 of them.
                    for (uint m = (uint)columnCount; m > 0; m--)
                        listViewItems[l].SubItems.Add(sortString);
                }

                for (i = 0; i < itemCount; i++)
                {
                    for (j = 0; j < itemCount; j++)
                    {
                        // In a descending sort the operands are swapped, so the same "less than"
                        // test puts larger values first.
                        if (ascending == true)
                        {
                            string1 = listView.Items[i].SubItems[indexColumn].Text;
                            string2 = listViewItems[j].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            string1 = listViewItems[j].SubItems[indexColumn].Text;
                            string2 = listView.Items[i].SubItems[indexColumn].Text;
                        }
                        string sortString2 = listViewItems[j].SubItems[indexColumn].Text;

                        if (tryDouble == true)
                        {
                            try
                            {
                                // The decimal separator is rewritten to match strDecimal before
                                // parsing, so "1,5" and "1.5" parse alike, in string1 and in
                                // string2, which the compare below gets.
                                if (this.strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }
                                // Only the source item's value is parse-tested, once per item,
                                // when j is 0. The result is discarded, and only whether it throws
                                // is used.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                doubleFailures++;
                                // Number comparison stays on through two failed parses. The third
                                // failure turns it off for the rest of the sort, so later
                                // comparisons fall through to dates or text.
                                tryDouble = doubleFailures <= 2 ? tryDouble : false;
                            }
                        }
                        if (tryDate == true && j == 0)
                        {
                            try
                            {
                                DateTime dateTest = Convert.ToDateTime(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                dateFailures++;
                                // The date mode uses the same three-failure limit, counted
                                // separately from the number failures.
                                tryDate = dateFailures <= 2 ? tryDate : false;
                            }
                        }
                        
                        // The item is inserted only before a filled holder. Comparing against an
                        // empty marker is never used to decide an insertion.
                        if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 && sortString2 != sortString)
                        {
                            // Shifts the filled holders from j onward one place to the right,
                            // working from the end, so that no holder is overwritten before it has
                            // been copied.
                            for (int l = itemCount - 1; l > j; l--)
                                CloneListViewItem(listViewItems[l], listViewItems[l - 1]);

                            CloneListViewItem(listViewItems[j], listView.Items[i]);
                            // Setting j past the end stops the inner scan once the item is placed,
                            // so each source item is placed exactly once.
                            j = itemCount + 1;
                        }
                        else if (sortString2 == sortString)
                        {
                            CloneListViewItem(listViewItems[j], listView.Items[i]);
                            j = itemCount + 1;
                        }
                    }
                }
                // The holders become the list's new items, in their sorted order.
                listView.Items.Clear();
                for (int l = 0; l < itemCount; l++)
                    listView.Items.Add(listViewItems[l]);
                Cursor = Cursors.Default;
            }
        }
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                // Copies SubItems.Count - 1 texts, which is the column count of a holder. Index
                // errors from a shorter source item are absorbed by the empty catch.
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns a negative, zero or positive value. If a number parse fails, dates are tried
        /// next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Both values must parse as numbers for a numeric result. If either one fails, the
            // pair is tried as dates and then as text.
            if (tryDouble == true)
            {
                try
                {
                    double d1 = Convert.ToDouble(string1);
                    double d2 = Convert.ToDouble(string2);
                    if (d1 < d2)
                        return -1;
                    if (d1 > d2)
                        return 1;
                    return 0;
                }
                catch (Exception)
                {
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime d1 = Convert.ToDateTime(string1);
                    DateTime d2 = Convert.ToDateTime(string2);
                    if (d1 < d2)
                        return -1;
                    if (d1 > d2)
                        return 1;
                    return 0;
                }
                catch (Exception) { }
            }
            // Culture-aware text comparison, used when neither parse mode is on or when both
            // parses failed. The sign alone carries the order.
            return (short)(string.Compare(string1, string2));
        }
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            // Passes false for tryDate, so callers of this overload compare as numbers first and
            // otherwise as text, never as dates.
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Matches strCheck against a list of patterns separated by ";" or "|". "%" alone matches
        /// anything, a plain word must equal the whole text, "%x%" means the text contains x, "x%"
        /// means it starts with x, and "%x" means it ends with x. Matching is case-sensitive.
        /// Example: "Invoice 12" with "Bill%;%12" is true through "%12". Blank input on either side
        /// gives false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!(string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim())))
            {
                strCheck = strCheck.Trim();
                short countWordsString = 1;
                // The last character is not counted, so a trailing separator does not add an empty
                // pattern. Both "a;b" and "a;b;" give two slots.
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        countWordsString++;
                    }
                }
                string[] subStrings = new String[countWordsString];
                for (int i = 0; i < subStrings.Length; i++)
                {
                    subStrings[i] = "";
                }
                short countWordsString2 = 0;
                short startPos = 0;
                // The extra ";;" gives the last pattern a closing separator, so the loop below can
                // cut it like the others.
                strSubStrings += ";;";
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        subStrings[countWordsString2] = strSubStrings.Substring(startPos, i - startPos).Trim();
                        startPos = (short)(i + 1);
                        countWordsString2++;
                        // Stops once every slot is filled, so separators that were appended but
                        // not counted are ignored.
                        if (countWordsString2 == subStrings.Length)
                            break;
                    }
                }

                for (int i = 0; i < subStrings.Length; i++)
                {
                    if (subStrings[i] == "%")
                    {
                        return true;
                    }
                    // A pattern with no characters left after its "%" signs are removed is
                    // skipped, and so is one longer than the text. A "%" in the middle of a
                    // pattern fits none of the forms below, so that pattern never matches.
                    if (subStrings[i].Replace("%", "").Length > 0 && subStrings[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        //Entire string
                        if ((!(subStrings[i].Contains("%"))) && subStrings[i] == strCheck)
                        {
                            return true;
                        }
                        //Starts and ends with "%"; part of string
                        else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%" && subStrings[i].Substring(0, 1) == "%")
                        {
                            // Removes one "%" from each end. What remains must appear somewhere in
                            // the text.
                            subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);
                            if (strCheck.Contains(subStrings[i]) || strCheck == subStrings[i])
                            {
                                return true;
                            }
                        }
                        //Starts with part of string.
                        else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%")
                        {
                            subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);
                            if (subStrings[i].Length <= strCheck.Length)
                            {
                                string subString = subStrings[i];
                                if (strCheck.Substring(0, subString.Length) == subString)
                                {
                                    return true;
                                }
                            }
                        }
                        //Ends with part of string.
                        else if (subStrings[i].Substring(0, 1) == "%")
                        {
                            subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 1);
                            if (subStrings[i].Length <= strCheck.Length)
                            {
                                string subString = subStrings[i];
                                // Compares the last characters of the text, as many as the pattern
                                // has, with the pattern.
                                if (strCheck.Substring(strCheck.Length - subStrings[i].Length, subString.Length) == subString)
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
        /// Builds a payment reference from up to three number parts. It pads the reference to
        /// minimumOcrNumber, cuts it to maximumOcrNumber, and then adds a length digit and a Luhn
        /// check digit. When ocrUse is off, the method returns "0" without building anything.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse) return "0";
            //Write OCR-number and generate controlling digit.
            // Two places are held at the front for the length digit and the check digit, so the
            // padding and the cut below count them.
            string ocrNumber = "00";
            // Parts are appended in three passes by their order value, 1, then 2, then 3. A part
            // whose order is not 1 to 3 is left out. Parts that share an order value are appended
            // as customer, bill, organisation.
            if (ocrCustomerNumberOrder == 1) ocrNumber += customerNumber;
            if (ocrBillNumberOrder == 1) ocrNumber += billNumber;
            if (ocrOrganisationNumberOrder == 1) ocrNumber += organisationNumber;

            if (ocrCustomerNumberOrder == 2) ocrNumber += customerNumber;
            if (ocrBillNumberOrder == 2) ocrNumber += billNumber;
            if (ocrOrganisationNumberOrder == 2) ocrNumber += organisationNumber;

            if (ocrCustomerNumberOrder == 3) ocrNumber += customerNumber;
            if (ocrBillNumberOrder == 3) ocrNumber += billNumber;
            if (ocrOrganisationNumberOrder == 3) ocrNumber += organisationNumber;

            // Pads with the start of fillOcrNumber, capped at its length. Example: minimum 10,
            // "00123" and a fill text of "99" give "0012399", and the zero step below makes it
            // "0012399000".
            if (ocrNumber.Length < minimumOcrNumber)
            {
                short filler = (short)(minimumOcrNumber - ocrNumber.Length);
                if (filler > fillOcrNumber.Length) filler = (short)fillOcrNumber.Length;
                ocrNumber += fillOcrNumber.Substring(0, filler);
            }

            if (ocrNumber.Length < minimumOcrNumber)
            {
                string str = "0000000000000000000000000000000000000000";
                // Any shortfall that the fill text could not cover is made up with trailing zeros.
                ocrNumber = ocrNumber + str.Substring(0, minimumOcrNumber - ocrNumber.Length);
            }

            // The cut to the maximum comes after padding, so it can drop digits from the parts
            // themselves.
            short dl = maximumOcrNumber;
            if (ocrNumber.Length > dl)
                ocrNumber = ocrNumber.Substring(0, dl);

            string lengthCode = Convert.ToString(ocrNumber.Length);
            // For a two-digit length only the second digit is kept. A length of 12 gives "2".
            if (lengthCode.Length > 1)
                lengthCode = lengthCode.Substring(1, 1);

            // The two places held at the front give way to the length digit and then the check
            // digit, so the final length equals the length before this step and none of the
            // reference's own digits is lost. Example: "0012345" becomes "12345" + "7" + its check
            // digit. A maximum below two makes Substring throw.
            ocrNumber = ocrNumber.Substring(2);
            ocrNumber = ocrNumber + lengthCode;

            // The check digit is computed over the reference including its length digit. A
            // non-digit anywhere in the parts makes GetLuhn add "E".
            ocrNumber += GetLuhn(ocrNumber);
            return ocrNumber;
        }
        /// <summary>
        /// Apostrophes and asterisks are always removed. Only when fileName is true are path
        /// separators, colons and the other reserved characters also removed, so a full path keeps
        /// its drive and folders.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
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
        /// <summary>
        /// An existing directory returns true with no prompt. Otherwise, with createPath set, the
        /// user is asked in selectedLanguage whether to create it, and an unknown language code
        /// falls to the last branch. Answering No, a failed create, or createPath being false all
        /// return false after a message.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            if (createPath == true)
            {
                string strMessage;
                if (selectedLanguage == "en")
                    strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")
                    strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")
                    strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")
                    strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                
                if (MessageBox.Show(this , strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                try
                {
                    // CreateDirectory also creates any missing parent directories. An exception
                    // here leads to the error message and false.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    string strMessage2;
                    if (selectedLanguage == "en")
                        strMessage2 = "Could not create directory.";
                    else if (selectedLanguage == "no")
                        strMessage2 = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de")
                        strMessage2 = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi")
                        strMessage2 = "Hakemistoa ei voitu luoda.";
                    else
                        strMessage2 = "Kunde inte skapa katalogen.";

                    MessageBox.Show(strMessage2, GetMessageTitle(strMessage2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string strMessage;
                if (selectedLanguage == "en")
                    strMessage = "The path is invalid.";
                else if (selectedLanguage == "no")
                    strMessage = "Filbanen er ugyldig.";
                else if (selectedLanguage == "de")
                    strMessage = "Filstien er ugyldig.";
                else if (selectedLanguage == "fi")
                    strMessage = "Hakemistoa ei voitu luoda.";
                else
                    strMessage = "Sökvägen är ogiltig.";

                MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }
        /// <summary>
        /// Same as ValidPath with creation allowed, but with no prompt and no messages. Failure
        /// shows only as false.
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
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Sorts the items with the same insertion scheme as SortListView, using strings and
        /// "%&amp;" as the marker for an empty slot. Each item is turned into a string with
        /// ToString, and the list is rebuilt from those strings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int itemCount = comboBox.Items.Count;
            if (itemCount >= 1)
            {
                string string1, sortString = "%&";
                string[] comboItems = new string[itemCount];
                for (int i = 0; i < itemCount; i++)
                {
                    comboItems[i] = sortString;
                }
                int doubleFailures = 0;
                int dateFailures = 0;
                bool tryDouble = true;

                bool tryDate = true;

                for (int i = 0; i < itemCount; i++)
                {
                    for (int j = 0; j < itemCount; j++)
                    {
                        string string2, sortString2;
                        if (ascending == true)
                        {
                            string1 = comboBox.Items[i].ToString();
                            sortString2 = comboItems[j];
                            string2 = sortString2;
                        }
                        else
                        {
                            // For a descending sort the placed value becomes string1.
                            string2 = comboBox.Items[i].ToString();
                            sortString2 = comboItems[j];
                            string1 = sortString2;
                        }
                        string sortString3 = sortString2;
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (this.strDecimal == ".")
                                {
                                    string1 = string1.Replace(",", ".");
                                    string2 = string2.Replace(",", ".");
                                }
                                if (this.strDecimal == ",")
                                {
                                    string1 = string1.Replace(".", ",");
                                    string2 = string2.Replace(".", ",");
                                }

                                if (j == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception)
                            {
                                doubleFailures++;
                                tryDouble = doubleFailures <= 2 ? tryDouble : false;
                            }
                        }
                        // The date test runs on string1, which in a descending sort is the slot
                        // value. It is skipped while that slot still holds the empty marker.
                        if (tryDate == true && string1 != sortString)
                        {
                            try
                            {
                                DateTime dateTest = Convert.ToDateTime(string1);
                            }
                            catch (Exception)
                            {
                                dateFailures++;
                                tryDate = dateFailures <= 2 ? tryDate : false;
                            }
                        }
                        // The three-argument overload is used, so values that do not parse as
                        // numbers are compared as text.
                        if (CompareStrings(string1, string2, tryDouble) < 0 && sortString3 != sortString)
                        {
                            for (int l = itemCount - 1; l > j; l--)
                                comboItems[l] = comboItems[l - 1];

                            // The original item's text is stored rather than string1, so the
                            // separator rewrite done for parsing never reaches the list.
                            comboItems[j] = comboBox.Items[i].ToString();
                            j = itemCount + 1;
                        }
                        else if (sortString3 == sortString)
                        {
                            comboItems[j] = comboBox.Items[i].ToString();
                            j = itemCount + 1;
                        }
                    }
                }
                comboBox.Items.Clear();
                for (int l = 0; l < itemCount; l++)
                    comboBox.Items.Add(comboItems[l]);
            }
        }        
        /// <summary>
        /// Counts the parts as the number of divider characters plus one. The result is never 0,
        /// even for an empty phrase. "a;b;;c" gives 4. A divider longer than one character never
        /// equals a single-character substring, so it gives 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int j = phrase.Length;
            int words = 0;
            for (int i = 0; i < j; i++)
                if (phrase.Substring(i, 1) == divider)
                    words++;
            return words + 1;
        }
        /// <summary>
        /// Unlike the overload above, an empty phrase gives 0. Each space counts, so "a  b", with
        /// two spaces, gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim(); if (phrase == "") return 0;
            int j = phrase.Length;
            int words = 0;
            for (int i = 0; i < j; i++)
                if (phrase.Substring(i, 1) == " ")
                    words++;
            return words + 1;
        }
        /// <summary>
        /// Splits on a single-character divider and trims each part.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // The phrase is trimmed here and again inside CountWords, so both agree on its length.
            phrase = phrase.Trim();
            short wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0)
            {
                string[] returnString = { "" };
                return returnString;
            }
            string[] strings = new string[wordCount];
            for (int i = 0; i < strings.Length; i++)
                strings[i] = "";
            int stringSize = -1;
            int stringSizeBefore = 0;
            int words = 0;
            for (int i = 0; i < phrase.Length; i++)
            {
                stringSize++;
                // stringSize holds the number of characters since the last divider. Empty parts
                // are kept, so "a;;b" gives "a", "", "b".
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (stringSize >= 0)
                    {
                        strings[words] = phrase.Substring(stringSizeBefore, stringSize);
                        strings[words] = strings[words].Trim();
                        words++;
                    }
                    if (words == CountWords(phrase, divider))
                    {
                        return strings;
                    }
                    // The next part starts just after the divider, and stringSize restarts at -1
                    // so that the increment on the next character brings it to 0.
                    stringSizeBefore = i + 1;
                    stringSize = -1;
                }
            }
            // A trimmed phrase is never empty at this point, so the last part is always taken, and
            // it is trimmed like the others.
            if (phrase.Length > 0)
                strings[words] = phrase.Substring(stringSizeBefore, stringSize + 1).Trim();
            return strings;
        }
        /// <summary>
        /// Splits on single spaces after trimming. A phrase that is blank gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                string[] strings1 = new string[0];
                return strings1;
            }
            string[] strings = new string[CountWords(phrase)];
            // The scan starts at index 1, and the trimmed first character is already counted in
            // stringSize, so it starts at 0 instead of -1.
            int stringSize = 0;
            int stringSizeBefore = 0;
            int words = 0;
            for (int i = 1; i < phrase.Length; i++)
            {
                stringSize++;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // Adjacent spaces produce no element here, yet CountWords counted them, so
                    // the array is cut to the elements stored at the end.
                    if (stringSize != 0)
                    {
                        strings[words] = phrase.Substring(stringSizeBefore, stringSize);
                        words++;
                    }
                    if (words == CountWords(phrase))
                    {
                        return strings;
                    }
                    stringSizeBefore = i + 1;
                    stringSize = -1;
                }
            }
            strings[words] = phrase.Substring(stringSizeBefore, stringSize + 1);
            // Example: "a  b" is counted as 3 words, stores "a" and "b", and is cut to a length of
            // 2.
            Array.Resize(ref strings, words + 1);
            return strings;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to UserAccess values. Any other number shows an error box in English and
        /// returns UserAccess.None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0) return UserAccess.None;
            if (i == 1) return UserAccess.Limited;
            if (i == 2) return UserAccess.Full;
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }
        /// <summary>
        /// Counts the entries as the number of ";" characters plus one, so a list without ";" is
        /// one entry.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int j = phrase.Length;
            int strings = 0;
            for (int i = 0; i < j; i++)
                if (phrase.Substring(i, 1) == ";")
                    strings++;
            return strings + 1;
        }
        /// <summary>
        /// Splits a ";" separated list into trimmed entries, and a blank list gives an empty array.
        /// As in GetWords the last entry is trimmed too.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim(); if (phrase.Trim() == "") { string[] strings1 = new string[0]; return strings1; }
            string[] strings = new string[CountServerStrings(phrase)];
            int stringSize = 0;
            int stringSizeBefore = 0;
            int words = 0;
            // The scan starts at index 1, so a ";" in the first position does not split the list.
            // Entries between adjacent ";" are kept as empty strings: "a;;b" gives "a", "", "b".
            for (int i = 1; i < phrase.Length; i++)
            {
                stringSize++;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (stringSize >= 0)
                    {
                        strings[words] = phrase.Substring(stringSizeBefore, stringSize);
                        strings[words] = strings[words].Trim();
                        words++;
                    }
                    if (words == CountServerStrings(phrase))
                    {
                        return strings;
                    }
                    stringSizeBefore = i + 1;
                    stringSize = -1;
                }
            }
            // Whatever follows the last ";" fills the final slot. A trailing ";" makes this entry
            // "".
            strings[words] = phrase.Substring(stringSizeBefore, stringSize + 1).Trim();
            return strings;
        }
        #endregion      
    }
}
