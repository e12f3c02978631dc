/*
 * Helpers for the LogTransaction form, most of which read form fields such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr* settings. File checks read the first
 * length-prefixed string from a binary file, and path helpers strip characters or create
 * directories, with prompts in the selected language. CreateOCR builds a reference number and ends
 * it with a check digit from GetLuhn, which CheckLuhn can verify. SortListView and SortComboBox
 * both build a sorted copy by insertion and rank values through CompareStrings. The remaining
 * methods split and count delimited text or match it against wildcard patterns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class LogTransaction : Form
    {
        /// <summary>
        /// Returns true only when the file opens and the first length-prefixed string read from it
        /// is exactly "Users". A missing file, an unreadable header or any other exception gives
        /// false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                // BinaryReader.ReadString reads a 7-bit-encoded length prefix and then that many
                // bytes, so this matches files whose first item was written with
                // BinaryWriter.Write(string).
                string str = new BinaryReader(fs).ReadString();

                if (str != "Users")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
            }
            catch (Exception ex)
            {
                // If the FileStream constructor threw, fs is still null. The exception from Close
                // is absorbed here so the method can still return false.
                try
                {
                    fs.Close();
                }
                catch (Exception ex2)
                { }

                return false;
            }

            return true;
        }
        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters of the header must be
        /// "Settings", so any longer header that starts with that word also passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                string str = new BinaryReader(fs).ReadString();
                // A header shorter than eight characters makes Substring throw, and the outer
                // catch turns that into false.
                if (str.Substring(0, 8) != "Settings")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    fs.Close();
                }
                catch (Exception ex2)
                { }

                return false;
            }

            return true;
        }
        private bool LoadFileSettings()
        {
            return true;
        }
        /// <summary>
        /// Writes two length-prefixed strings into Ekonomi.bin, replacing any existing file: first
        /// the useAdvancedFileSettings flag as text ("True" or "False"), then fileNameFileSettings.
        /// Any reader must take them in that order. Returns false if a write throws.
        /// </summary>
        private bool SaveFileSettings()
        {
            // The file name is appended directly to mainDirectory, so that field must already end
            // with a directory separator.
            FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);

            BinaryWriter w = new BinaryWriter(fs);

            try
            {
                w.Write(Convert.ToString(useAdvancedFileSettings));
                w.Write(fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return false;
            }

            fs.Close();

            return true;
        }
        /// <summary>
        /// Gives fileName a single extension. An empty or null name returns "", and an empty or
        /// null extension returns the name unchanged. With the default flag, "report.2023.txt" plus
        /// ".pdf" becomes "report.pdf". With the flag false, "a.txt" plus "pdf" becomes
        /// "a.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions = true)
        {
            if (fileName == "" || fileName == null)
            {
                return "";
            }

            if (extension == "" || extension == null)
            {
                return fileName;
            }

            // Removing every dot lets callers pass either "pdf" or ".pdf" without producing a
            // double dot.
            extension = extension.Replace(".", "");

            // The cut is made at the first dot anywhere in the string, so a dot inside a directory
            // part of a path also ends the name there.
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

            return fileName + "." + extension;
        }
        /// <summary>
        /// Luhn check of a number that already ends with its check digit; dashes and spaces are
        /// ignored. Returns false as soon as any remaining character is not a digit. Empty input
        /// leaves sum at 0 and so returns true. For example, "18" gives 8×1 + 1×2 = 10, which ends
        /// in 0, so the result is true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int intLength = strValue.Length;
            int intToAdd = 1;
            short sum = 0, tmp = 0;
            // Walks from the rightmost digit with weights 1, 2, 1, 2 and so on. A doubled digit
            // above 9 has 9 subtracted, which equals the sum of its two digits (16 gives 7).
            for (int i = intLength; i > 0; i--)
            {
                try
                {
                    tmp = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intToAdd);
                }
                catch (Exception ex)
                {
                    return false;
                }

                if (tmp > 9)
                {
                    sum = (short)(sum + tmp - 9);
                }
                else
                {
                    sum += tmp;
                }
                intToAdd = (short)(intToAdd + 1);

                if (intToAdd == 3)
                {
                    intToAdd = 1;
                }
            }
            // Testing the last character of the decimal text is the same as testing sum % 10 == 0.
            return (Convert.ToString(sum).EndsWith("0") == true);
        }
        /// <summary>
        /// Computes the Luhn check digit to append to strValue, ignoring dashes and spaces. Returns
        /// "E" if a non-digit remains. The rightmost payload digit gets weight 2 because the check
        /// digit will take the weight-1 position. For example, "1" gives a sum of 2 and a check
        /// digit of 8, so "18" passes CheckLuhn.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int intLength = strValue.Length;
            // The weight starts at 2 and cycles 2, 1, 2 and so on, since reaching 3 resets it to
            // 1.
            short intToAdd = 2;
            short sum = 0, tmp = 0, intCheckDigit;
            string strSum;

            for (int i = intLength; i > 0; i--)
            {
                try
                {
                    tmp = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intToAdd);
                }
                catch (Exception ex)
                {
                    return "E";
                }

                if (tmp > 9)
                {
                    sum = (short)(sum + tmp - 9);
                }
                else
                {
                    sum += tmp;
                }

                intToAdd = (short)(intToAdd + 1);

                if (intToAdd == 3)
                {
                    intToAdd = 1;
                }
            }

            strSum = Convert.ToString(sum);

            strSum = strSum.Substring(strSum.Length - 1, 1);

            // The digit is 10 minus the last digit of sum: a sum of 26 gives 4, and a sum of 0
            // gives 10, which the next line turns into 0.
            intCheckDigit = (short)(10 - Convert.ToInt16(strSum));

            intCheckDigit = (short)(intCheckDigit == 10 ? 0 : intCheckDigit);

            return Convert.ToString(intCheckDigit);
        }
        /// <summary>
        /// Insertion sort by column indexColumn into a parallel array of placeholder items, which
        /// then replaces the list contents. Each source row is compared against the filled slots
        /// until it finds its place, so the work grows with the square of the row count. Numeric
        /// comparison stays on until three source values fail to parse as numbers, and date
        /// comparison follows the same rule.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i, a;
            ListViewItem[] jim;
            bool isText = true, isDate = true;

            int itemCount = listView.Items.Count;

            if (itemCount < 1)
                return;

            // The width of every row is taken from the first row.
            short subItems = (short)listView.Items[0].SubItems.Count;

            int isTextCounter = 0, isDateCounter = 0;
            string str, str2;

            // Turning off the ListView's own sorting stops Items.Add from reordering the rows that
            // are written back at the end.
            listView.Sorting = SortOrder.None;

            Cursor = Cursors.WaitCursor;

            // The marker text shows which slots of jim are still empty. A slot whose cell still
            // reads "%&" is treated as the end of the filled region.
            string repl = "%&";

            jim = new ListViewItem[itemCount];

            for (int j = 0; j < itemCount; j++)
            {
                jim[j] = new ListViewItem();
                jim[j].Text = repl;

                // Each jim row ends up with one more subitem than the first source row, and
                // CloneListViewItem copies Count - 1 of them, which is the source width.
                for (int k = subItems; k > 0; k--)
                {
                    jim[j].SubItems.Add(repl);
                }
            }

            for (int j = 0; j < itemCount; j++)
            {
                for (i = 0; i < itemCount; i++)
                {
                    // Ascending compares the new value against the slot value; descending swaps
                    // the operands, so the new row is inserted before the first slot holding a
                    // smaller value.
                    if (ascending == true)
                    {
                        str = listView.Items[j].SubItems[indexColumn].Text;
                        str2 = jim[i].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        str2 = listView.Items[j].SubItems[indexColumn].Text;
                        str = jim[i].SubItems[indexColumn].Text;
                    }

                    // The unmodified slot text is kept for the placeholder test, since str and
                    // str2 may be rewritten below.
                    string strCheckEnd = jim[i].SubItems[indexColumn].Text;

                    if (isText == true)
                    {
                        try
                        {
                            // Both separators are mapped to strDecimal in str and str2, which
                            // CompareStrings later gets.
                            if (strDecimal == ".")
                            {
                                str = str.Replace(",", ".");
                                str2 = str2.Replace(",", ".");
                            }

                            if (strDecimal == ",")
                            {
                                str = str.Replace(".", ",");
                                str2 = str2.Replace(".", ",");
                            }

                            // Only the new row's value is test-parsed, and only once per row (at i
                            // == 0), so each failure counts against one source row.
                            if (i == 0)
                                Convert.ToDouble(ascending ? str : str2);
                        }
                        catch (Exception ex)
                        {
                            isTextCounter++;
                            // The counter reaches 3 on the third failed parse, which switches off
                            // numeric comparison for all later comparisons.
                            isText = isTextCounter <= 2 ? isText : false;
                        }
                    }
                    if (isDate == true && i == 0)
                    {
                        try
                        {
                            DateTime dateTime1 = Convert.ToDateTime(ascending ? str : str2);
                        }
                        catch (Exception ex)
                        {
                            isDateCounter++;
                            isDate = isDateCounter <= 2 ? isDate : false;
                        }
                    }
                    // CompareStrings gets the separator-normalised strings, while the values
                    // stored in jim are the original row texts.
                    if (CompareStrings(str, str2, isText, isDate) < 0 && strCheckEnd != repl)
                    {
                        // Shifts the filled slots from i onward one step right to open slot i.
                        // Sorting "3", "1", "2" ascending goes [3], then [1,3], then [1,2,3].
                        for (a = itemCount - 1; a > i; a--)
                            CloneListViewItem(jim[a], jim[a - 1]);

                        CloneListViewItem(jim[i], listView.Items[j]);
                        // Setting i past the end is how the inner loop stops once the row has been
                        // placed.
                        i = itemCount + 1;
                    }
                    else if (strCheckEnd == repl)
                    {
                        CloneListViewItem(jim[i], listView.Items[j]);
                        i = itemCount + 1;
                    }
                }
            }

            // The new rows are added in array order, so the sorted order depends on Sorting having
            // been set to None above.
            listView.Items.Clear();

            for (i = 0; i < itemCount; i++)
                listView.Items.Add(jim[i]);

            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Copies the text and the first Count - 1 subitems of item2 into item1. Any exception,
        /// such as item2 having fewer subitems, stops the copy partway and is swallowed.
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
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Returns -1, 0 or 1 for numeric or date order. When parsing fails, it falls back to
        /// string.Compare. That fallback is culture-sensitive and can return values other than -1,
        /// 0 or 1. If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate = false)
        {
            if (tryDouble == true)
            {
                try
                {
                    double int1 = Convert.ToDouble(string1);
                    double int2 = Convert.ToDouble(string2);

                    if (int1 < int2)
                    {
                        return -1;
                    }

                    if (int1 > int2)
                    {
                        return 1;
                    }

                    return 0;
                }
                catch (Exception ex)
                {
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime int1 = Convert.ToDateTime(string1);
                    DateTime int2 = Convert.ToDateTime(string2);

                    if (int1 < int2)
                    {
                        return -1;
                    }

                    if (int1 > int2)
                    {
                        return 1;
                    }

                    return 0;
                }
                catch (Exception ex)
                { }
            }

            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Returns true if the trimmed strCheck matches any pattern in strSubStrings. Patterns are
        /// separated by ";" or "|" and trimmed, and "%" works as a wildcard only at the start
        /// and/or end. For example, "Invoice 42" matches "Inv%; %42" through the prefix "Inv".
        /// Blank input on either side gives false, and all comparisons are case-sensitive.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (strSubStrings.Trim() != "" && strCheck.Trim() != "")
            {
                strCheck = strCheck.Trim();

                int arrSize;
                string[] subStrArr;
                short size = 1;

                // The last character is not examined, so a trailing separator does not add an
                // extra pattern slot.
                for (int j = 0; j < strSubStrings.Length - 1; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        size += 1;
                    }
                }
                subStrArr = new string[size];

                for (int j = 0; j < subStrArr.Length; j++)
                {
                    subStrArr[j] = "";
                }

                arrSize = 0;
                short temp2 = 0;

                // The appended separators make sure the final pattern is terminated, so it is also
                // captured by the split loop below.
                strSubStrings = strSubStrings + ";;";
                for (int j = 0; j < strSubStrings.Length - 1; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        subStrArr[arrSize] = strSubStrings.Substring(temp2, j - temp2).Trim();
                        temp2 = (short)(j + 1);
                        arrSize += 1;
                        // The split stops as soon as every counted slot is filled. This skips the
                        // extra separators appended above: "a;b" yields exactly "a" and "b".
                        if (arrSize == subStrArr.Length)
                        {
                            break;
                        }
                    }
                }
                for (int j = 0; j < subStrArr.Length; j++)
                {
                    // A lone "%" matches any non-blank strCheck.
                    if (subStrArr[j] == "%")
                    {
                        return true;
                    }

                    // Empty patterns and patterns longer than strCheck (not counting "%") are
                    // skipped. A pattern with "%" only in the middle matches none of the branches
                    // below.
                    if (subStrArr[j].Replace("%", "").Length > 0 && subStrArr[j].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (subStrArr[j].Contains("%") == false && subStrArr[j] == strCheck)
                        {
                            return true;
                        }

                        // "%x%" is a contains test, "x%" checks the start and "%x" checks the end.
                        // The wildcard is stripped from the array entry before comparing.
                        if (subStrArr[j].Substring(subStrArr[j].Length - 1, 1) == "%" && subStrArr[j].Substring(0, 1) == "%")
                        {
                            subStrArr[j] = subStrArr[j].Substring(1, subStrArr[j].Length - 2);

                            if (strCheck.Contains(subStrArr[j]) || strCheck == subStrArr[j])
                            {
                                return true;
                            }
                        }
                        else if (subStrArr[j].Substring(subStrArr[j].Length - 1, 1) == "%")
                        {
                            subStrArr[j] = subStrArr[j].Substring(0, subStrArr[j].Length - 1);

                            if (subStrArr[j].Length <= strCheck.Length && strCheck.Substring(0, subStrArr[j].Length) == subStrArr[j])
                            {
                                return true;
                            }
                        }
                        else if (subStrArr[j].Substring(0, 1) == "%")
                        {
                            subStrArr[j] = subStrArr[j].Substring(1, subStrArr[j].Length - 1);

                            if (subStrArr[j].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - subStrArr[j].Length, subStrArr[j].Length) == subStrArr[j])
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Builds a numeric reference from customer, bill and organisation numbers. It returns "0"
        /// when OCR is turned off. The result is padded to minimumOcrNumber and cut to
        /// maximumOcrNumber. Its last two characters are then replaced by a length digit and a Luhn
        /// check digit, so the padded and cut length is kept.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }

            string strOCR = "";

            // Each part goes in at the position (1 to 3) given by its order field. A part whose
            // order is any other value is left out.
            if (ocrCustomerNumberOrder == 1)
            {
                strOCR += customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                strOCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                strOCR += organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                strOCR += customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                strOCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                strOCR += organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                strOCR += customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                strOCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                strOCR += organisationNumber;
            }
            // Padding first uses the start of fillOcrNumber, capped at its length; an empty fill
            // string adds nothing.
            if (strOCR.Length < minimumOcrNumber)
            {
                short countFillNumbers = (short)(minimumOcrNumber - strOCR.Length);
                if (countFillNumbers > fillOcrNumber.Length)
                {
                    countFillNumbers = (short)fillOcrNumber.Length;
                }
                strOCR += fillOcrNumber.Substring(0, countFillNumbers);
            }
            // Any shortfall left after the fill string is made up with zeros.
            if (strOCR.Length < minimumOcrNumber)
            {
                strOCR += "0000000000000000000000000000000000000000".Substring(0, minimumOcrNumber - strOCR.Length);
            }
            // Truncation happens after padding, so if minimumOcrNumber exceeds maximumOcrNumber
            // the maximum wins.
            short a = maximumOcrNumber;
            if (strOCR.Length > a)
            {
                strOCR = strOCR.Substring(0, a);
            }

            // For lengths 10 to 99 the second character is the ones digit. With "123" and "4567"
            // in order 1 and 2, a minimum of 10 and no fill, the padded value "1234567000" gives
            // "0".
            string strOCR2 = Convert.ToString(strOCR.Length);
            if (strOCR2.Length > 1)
            {
                strOCR2 = strOCR2.Substring(1, 1);
            }
            // This drops two characters, one for the length digit and one for the check digit. In
            // the example, "12345670" plus "0" gives "123456700".
            strOCR = strOCR.Substring(0, strOCR.Length - 2);
            strOCR += strOCR2;

            // In the example, GetLuhn("123456700") returns "4", so the result is "1234567004". If
            // the string holds a non-digit, the letter "E" is appended instead.
            strOCR += (GetLuhn(strOCR));
            return strOCR;
        }
        /// <summary>
        /// Always removes apostrophes and asterisks. With fileName true it also removes the
        /// separator, drive-colon and wildcard characters, so the text can serve as a single file
        /// name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            // Directory mode keeps slashes and colons so a full path survives.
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
        /// Returns true for an existing directory. Otherwise, with createPath set, it asks the user
        /// in the selected language whether to create the directory, and returns false on No or
        /// when creation fails. Without createPath it shows an invalid-path message and returns
        /// false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path) == true)
            {
                return true;
            }
            if (createPath == true)
            {
                string strMsg;

                // Any language code other than the four checked here falls through to the final
                // else message.
                if (selectedLanguage == "en")
                {
                    strMsg = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strMsg = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strMsg = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMsg = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strMsg = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                if (MessageBox.Show(this, strMsg, GetMessageTitle(strMsg), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception ex)
                {
                    if (selectedLanguage == "en")
                    {
                        strMsg = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMsg = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMsg = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMsg = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strMsg = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(strMsg, GetMessageTitle(strMsg), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return false;
                }
            }

            // Reached only when the directory is missing and createPath is false.
            string strMsg2;
            if (selectedLanguage == "en")
            {
                strMsg2 = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                strMsg2 = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                strMsg2 = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                strMsg2 = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                strMsg2 = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(strMsg2, GetMessageTitle(strMsg2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }
        /// <summary>
        /// Silent counterpart of ValidPath: true if the directory exists or was created, false if
        /// CreateDirectory throws.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path) == true)
            {
                return true;
            }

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
        /// Same insertion-sort scheme as SortListView, applied to the combo box item texts, with
        /// "%&amp;" marking empty slots. The items are rebuilt as strings, so each non-string item
        /// is replaced by its ToString text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i, a;
            short length = (short)comboBox.Items.Count;
            if (length < 1)
            {
                return;
            }

            string str, str2;

            string repl = "%&";

            // tmpStr holds the sorted texts; the slot at i is empty while it still equals the
            // marker.
            string[] tmpStr = new string[length];

            for (int j = 0; j < tmpStr.Length; j++)
            {
                tmpStr[j] = repl;
            }

            bool boolIsText = true, boolIsDate = true;

            int isTextCounter = 0, isDateCounter = 0;

            for (int j = 0; j < length; j++)
            {
                for (i = 0; i < length; i++)
                {
                    if (ascending == true)
                    {
                        str = comboBox.Items[j].ToString();
                        str2 = tmpStr[i];
                    }
                    else
                    {
                        str2 = comboBox.Items[j].ToString();
                        str = tmpStr[i];
                    }

                    // The slot text is captured before the separator replacement below, so the
                    // placeholder test uses the original value.
                    string strCheckEnd = tmpStr[i];

                    if (boolIsText == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                str = str.Replace(",", ".");
                                str2 = str2.Replace(",", ".");
                            }

                            if (strDecimal == ",")
                            {
                                str = str.Replace(".", ",");
                                str2 = str2.Replace(".", ",");
                            }

                            if (i == 0)
                                Convert.ToDouble(ascending ? str : str2);
                        }
                        catch (Exception ex)
                        {
                            isTextCounter++;
                            boolIsText = (isTextCounter <= 2) ? boolIsText : false;
                        }
                    }
                    if (boolIsDate == true)
                    {
                        try
                        {
                            DateTime dateTime1 = Convert.ToDateTime(str);
                        }
                        catch (Exception ex)
                        {
                            isDateCounter++;
                            boolIsDate = (isDateCounter <= 2) ? boolIsDate : false;
                        }
                    }

                    // Only the numeric flag is passed, so this sort compares as numbers or falls
                    // back to text.
                    if (CompareStrings(str, str2, boolIsText) < 0 && strCheckEnd != repl)
                    {
                        for (a = length - 1; a > i; a--)
                            tmpStr[a] = tmpStr[a - 1];

                        // The original item text is stored, not the separator-normalised copy used
                        // for comparing.
                        tmpStr[i] = comboBox.Items[j].ToString();
                        i = length + 1;
                    }
                    else if (strCheckEnd == repl)
                    {
                        tmpStr[i] = comboBox.Items[j].ToString();
                        i = length + 1;
                    }
                }
            }

            // Clearing and re-adding puts the items in tmpStr order.
            comboBox.Items.Clear();

            for (i = 0; i < length; i++)
                comboBox.Items.Add(tmpStr[i]);
        }
        /// <summary>
        /// Counts divider characters in the trimmed phrase and adds one. Blank input gives 1, each
        /// divider counts even when two are adjacent, and a divider longer than one character never
        /// matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int length = phrase.Length;

            int temp = 0;
            int i;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                    temp += 1;
            }
            return temp + 1;
        }
        /// <summary>
        /// Counts spaces plus one in the trimmed phrase, or 0 when it is blank. Runs of spaces make
        /// this an upper bound, which GetWords(phrase) later trims with Array.Resize.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;

            int temp = 0;
            int i;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                    temp += 1;
            }
            return temp + 1;
        }
        /// <summary>
        /// Splits on a single-character divider and trims each word.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short numberOfWords = (short)CountWords(phrase, divider);

            if (numberOfWords == 0)
            {
                string[] errwords = new String[1];
                errwords[0] = "";
                return errwords;
            }

            string[] words = new string[numberOfWords];
            int i;
            int length = -1;
            int j;
            int lastIndex = 0;
            int z = 0;
            int k = 0;

            for (i = 0; i < words.Length; i++)
                words[i] = "";

            // length counts the characters since lastIndex; at a divider it starts again at -1, so
            // the next character brings it to 0. For example, "a, b,,c" split on "," gives "a",
            // "b", "" and "c".
            for (j = z; j < phrase.Length; j++)
            {
                length++;
                if (phrase.Substring(j, 1).Contains(divider))
                {
                    if (length >= 0)
                    {
                        words[k] = phrase.Substring(lastIndex, length);
                        words[k] = words[k].Trim();
                        k++;
                    }
                    if (k == CountWords(phrase, divider))
                        return words;
                    lastIndex = j + 1;
                    length = -1;
                }
            }
            // The remainder after the last divider becomes the final word, trimmed.
            if(phrase.Length>0)
            words[k] = phrase.Substring(lastIndex, length + 1).Trim();

            // Blank input returns one empty string, because the array was filled with "" and the
            // final assignment is skipped.
            return words;
        }
        /// <summary>
        /// Space-splitting version; consecutive spaces give no empty entries, and blank input gives an
        /// empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            // Returns an empty array for blank input; otherwise it returns the space-separated
            // words.
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int length;
            int j;
            // The scan starts at index 1 with length 0, because the trimmed phrase cannot begin
            // with a space, so index 0 always belongs to the first word.
            int z = 1;
            int k = 0;
            int lastIndex = 0;
            string[] words = new string[CountWords(phrase)];

            length = 0;
            for (j = z; j < phrase.Length; j++)
            {
                length++;
                if (phrase.Substring(j, 1).Contains(" "))
                {
                    // A length of 0 means this space directly follows another space, so no empty
                    // word is stored. "ab  c" yields "ab" and "c".
                    if (length != 0)
                    {
                        words[k] = phrase.Substring(lastIndex, length);
                        k++;
                    }
                    if (k == CountWords(phrase))
                        return words;
                    lastIndex = j + 1;
                    length = -1;
                }
            }
            words[k] = phrase.Substring(lastIndex, length + 1);
            // Cuts the array down to the words actually stored, dropping the slots reserved for
            // repeated spaces.
            Array.Resize(ref words, k + 1);
            return words;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
        /// returns None.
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
        /// <summary>
        /// Number of ";"-separated entries in the trimmed phrase: separators plus one, so blank
        /// input gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;

            int temp = 0;
            int i;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                    temp += 1;
            }
            return temp + 1;
        }
        /// <summary>
        /// Splits on ";" with the same rules as GetWords(phrase, divider); every entry is trimmed.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            int length;
            int j;
            // As in GetWords(phrase), index 0 is taken as the start of the first entry and the
            // scan begins at index 1.
            int z = 1;
            int k = 0;
            int lastIndex = 0;
            string[] words = new string[CountServerStrings(phrase)];

            length = 0;
            for (j = z; j < phrase.Length; j++)
            {
                length++;
                if (phrase.Substring(j, 1).Contains(";"))
                {
                    // Unlike the space splitter, empty entries are kept. "srv1; srv2;;srv3" yields
                    // "srv1", "srv2", "" and "srv3".
                    if (length >= 0)
                    {
                        words[k] = phrase.Substring(lastIndex, length);
                        words[k] = words[k].Trim();
                        k++;
                    }
                    if (k == CountServerStrings(phrase))
                        return words;
                    lastIndex = j + 1;
                    length = -1;
                }
            }
            // The text after the last ";" becomes the final entry, trimmed.
            words[k] = phrase.Substring(lastIndex, length + 1).Trim();
            return words;
        }
    }
}
