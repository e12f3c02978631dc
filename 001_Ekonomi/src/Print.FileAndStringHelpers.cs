/*
 * Utility routines for the Print form. They check binary files for a leading marker string, write
 * a small settings file, adjust file-name extensions and directories, compute and verify Luhn
 * check digits, and build an OCR reference from customer, bill and organisation numbers. The sort
 * helpers reorder a ListView or ComboBox in place. Each runs an insertion sort into a scratch
 * array whose empty slots hold a placeholder text, and CompareStrings compares values as numbers,
 * then as dates, then as text. Other helpers split delimited strings into words or server entries
 * and match a string against wildcard patterns. Several methods read form state shared with the
 * rest of the class, such as strDecimal, selectedLanguage, mainDirectory and the OCR settings, so
 * that state has to be set before these calls.
 */
using System;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Linq;

namespace Ekonomi
{
    public partial class Print : Form
    {
        //============================================================Load and save binary file
        private bool LoadUsersTest(string fileName)
        {
            // Succeeds only when the file begins with a string written by
            // BinaryWriter.Write(string) that reads exactly "Users". A missing file, a locked file
            // or one too short to hold a length-prefixed string throws and ends in the catch, so
            // each failure returns false.
            FileStream fstream = null;

            string str;
            try
            {
                fstream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fstream);

                str = reader.ReadString();
                // The comparison is exact and case-sensitive, so "users" or "Users2" is rejected.
                if (str != "Users")
                {
                    fstream.Close();
                    return false;
                }
                fstream.Close();
            }
            catch (Exception)
            {
                // The stream may already be open when the exception occurs, so it is closed here.
                // An error while closing is swallowed so the method still returns false instead of
                // throwing.
                try
                {
                    if (fstream != null)
                    {
                        fstream.Close();
                    }
                }
                catch (Exception)
                {
                }
                return false;
            }

            return true;
        }

        private bool LoadSettingsTest(string fileName)
        {
            // Same probe as LoadUsersTest, but for a marker that begins with "Settings".
            FileStream fstream = null;

            string str;
            try
            {
                fstream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(fstream);

                str = reader.ReadString();
                // Only the first eight characters must read "Settings", so any longer marker that
                // starts with that word also passes. A string shorter than eight characters makes
                // Substring throw, and the catch turns that into false.
                if (str.Substring(0, 8) != "Settings")
                {
                    fstream.Close();
                    return false;
                }
                fstream.Close();
            }
            catch (Exception)
            {
                try
                {
                    if (fstream != null)
                    {
                        fstream.Close();
                    }
                }
                catch (Exception)
                {
                }
                return false;
            }

            return true;
        }
        //===================================================================================
        //================================================Files settings
        private bool LoadFileSettings()
        {
            return true;
        }

        private bool SaveFileSettings()
        {
            // FileMode.Create truncates an existing Ekonomi.bin. mainDirectory is prefixed without
            // adding a separator, so it must already end with one for the file to land inside that
            // directory.
            FileStream fstream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fstream);

            try
            {
                // Both values are written as length-prefixed strings, the flag as its ToString
                // text "True" or "False". A reader therefore needs two ReadString calls in this
                // order.
                writer.Write(useAdvancedFileSettings.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            fstream.Close();
            return true;
        }

        //==================================================================================================================
        //=============================================================
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // A null or empty name gives an empty string, and an empty extension returns the name
            // unchanged. Example: ("report.old.pdf", ".txt", true) gives "report.txt", while with
            // removeOtherExtensions false it gives "report.old.pdf.txt".
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            // Every dot is removed from the extension, so callers may pass "txt" or ".txt" and the
            // result never ends up with a doubled dot.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot found anywhere in the string, so that dot and everything
                // after it are dropped before the new extension is added.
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
        //==================================================================================================================
        //========================================================OCR Luhn
        private bool CheckLuhn(string strValue)
        {
            // Validates a number whose last digit is a Luhn check digit. Walking leftward from the
            // rightmost digit, weights alternate 1, 2, 1, 2. A product above 9 adds its digit sum,
            // and the number is valid when the total ends in 0. Example: "18" gives 8×1 + 1×2 =
            // 10, so it passes.
            short short1;
            short sLuhnSum = 0;
            short sLuhnDigit = 1;

            // Dashes and spaces are removed first, so grouped input such as "1234-5678" is checked
            // as plain digits.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int tempint = strValue.Length;

            for (int i = tempint; i >= 1; i--)
            {
                try
                {
                    // Any character that is not a digit makes the conversion throw, and the check
                    // then returns false. An empty string skips the loop, leaves the sum at 0 and
                    // counts as valid.
                    short1 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * sLuhnDigit);
                }
                catch (Exception)
                {
                    return false;
                }

                // A product can only be 0 to 18 here, so subtracting 9 equals adding its two
                // digits. Example: 7×2 = 14 contributes 5.
                if (short1 > 9)
                {
                    sLuhnSum = (short)((sLuhnSum + short1) - 9);
                }
                else
                {
                    sLuhnSum = (short)(short1 + sLuhnSum);
                }
                // Toggles the weight between 1 and 2 for the next digit to the left.
                sLuhnDigit = (short)(sLuhnDigit + 1);
                if (sLuhnDigit == 3)
                {
                    sLuhnDigit = 1;
                }
            }
            // Testing the last character of the decimal text gives the same answer as testing the
            // sum modulo 10.
            if (Convert.ToString(sLuhnSum).EndsWith("0") == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Computes the digit to append so that CheckLuhn accepts the result. Weighting starts at 2
        /// on the current rightmost digit, because once the check digit is appended that digit sits
        /// where CheckLuhn applies weight 2. Example: "1" gives 1×2 = 2, and 10 − 2 = 8, so "18"
        /// then validates.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short short1;
            short sLuhnSum = 0;
            string strTemp;
            short sLuhnDigit = 2;
            short sLuhnFinal;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int tempint = strValue.Length;

            for (int i = tempint; i >= 1; i--)
            {
                try
                {
                    short1 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * sLuhnDigit);
                }
                catch (Exception)
                {
                    // A non-digit character returns the letter "E" instead of a digit, so callers
                    // that append the result get a letter rather than an exception.
                    return "E";
                }

                if (short1 > 9)
                {
                    sLuhnSum = (short)((sLuhnSum + short1) - 9);
                }
                else
                {
                    sLuhnSum = (short)(short1 + sLuhnSum);
                }
                sLuhnDigit = (short)(sLuhnDigit + 1);
                if (sLuhnDigit == 3)
                {
                    sLuhnDigit = 1;
                }
            }
            // Takes the units digit of the sum and returns its complement to 10. A units digit of
            // 0 would give 10, which is mapped back to 0 so the digit result is always one
            // character.
            strTemp = Convert.ToString(sLuhnSum);
            strTemp = strTemp.Substring(strTemp.Length - 1, 1);
            sLuhnFinal = (short)(10 - Convert.ToInt16(strTemp));
            if (sLuhnFinal == 10)
            {
                sLuhnFinal = 0;
            }
            return Convert.ToString(sLuhnFinal);
        }
        //==================================================================================================================
        //=========================================================General functions
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            // Sorts the rows by the text in column indexColumn using an insertion sort into a
            // scratch array, then replaces the list's items with the scratch rows. Each source row
            // scans the filled slots from the top and goes before the first slot it should
            // precede, shifting the rest down. Otherwise it takes the first empty slot, so rows
            // with equal keys keep their original order. Example, ascending with keys "10", "9",
            // "2": the slots become [10], then [9, 10], then [2, 9, 10].
            bool tryDouble = true;
            bool tryDate = true;
            int n;

            int numberItems = listView.Items.Count;

            if (numberItems >= 1)
            {
                // The column count is taken from the first row and used to size every scratch row.
                short numberColumns = (short)listView.Items[0].SubItems.Count;
                // Turning off the control's own sorting keeps the rows in the order they are
                // re-added below.
                listView.Sorting = System.Windows.Forms.SortOrder.None;
                this.Cursor = Cursors.WaitCursor;

                // This placeholder text marks a scratch slot that has not been filled yet. The
                // empty-slot tests below compare the sort column against it.
                string startXX = "%&";
                ListViewItem[] temp = new ListViewItem[numberItems];

                for (int i = 0; i < numberItems; i++)
                {
                    // A new ListViewItem already holds one sub-item for its own text, so each
                    // scratch row ends up with one more sub-item than numberColumns.
                    // CloneListViewItem copies Count - 1 sub-items, which is exactly the source
                    // row's column count.
                    temp[i] = new ListViewItem();
                    temp[i].Text = startXX;
                    for (uint k = (uint)numberColumns; k > 0; k--)
                    {
                        temp[i].SubItems.Add(startXX);
                    }
                }

                int nTries = 0;
                int nTries2 = 0;

                string textString;
                string textString2;
                for (int i = 0; i < numberItems; i++)
                {
                    for (int j = 0; j < numberItems; j++)
                    {
                        // For descending order the operands are swapped, so the same less-than
                        // test places a row before the first slot whose value is smaller than its
                        // own.
                        if (ascending == true)
                        {
                            textString = listView.Items[i].SubItems[indexColumn].Text;
                            textString2 = temp[j].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            textString2 = listView.Items[i].SubItems[indexColumn].Text;
                            textString = temp[j].SubItems[indexColumn].Text;
                        }
                        string textStringTemp = temp[j].SubItems[indexColumn].Text;
                        // While numeric comparison is enabled, both texts are rewritten to use the
                        // separator held in strDecimal, so "1,5" and "1.5" parse alike. These
                        // rewritten copies are used only for comparing; the cells are copied
                        // unchanged.
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    textString = textString.Replace(",", ".");
                                    textString2 = textString2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    textString = textString.Replace(".", ",");
                                    textString2 = textString2.Replace(".", ",");
                                }
                                // The parse test runs once per source row, when j is 0, and only
                                // on the source value. After three rows fail to parse, numeric
                                // comparison stays off for the rest of the sort.
                                if (j == 0)
                                    Convert.ToDouble(ascending ? textString : textString2);
                            }
                            catch (Exception)
                            {
                                nTries++;
                                tryDouble = nTries > 2 ? false : tryDouble;
                            }
                        }

                        // Dates are tested the same way, once per source row, and date comparison
                        // is dropped after three rows fail to parse.
                        if (tryDate == true && j == 0)
                        {
                            try
                            {
                                DateTime testd = Convert.ToDateTime(ascending ? textString : textString2);
                            }
                            catch (Exception)
                            {
                                nTries2++;
                                tryDate = nTries2 > 2 ? false : tryDate;
                            }
                        }

                        // The comparison is acted on only when the slot is already filled. An
                        // empty slot is handled by the next branch whatever the comparison says.
                        if (CompareStrings(textString, textString2, tryDouble, tryDate) < 0 && textStringTemp != startXX)
                        {
                            // Shifts the rows from slot j onward down by one, copying from the
                            // bottom up so no row is overwritten before it moves. When row i is
                            // placed only i slots are filled, so the last slot is still empty.
                            n = numberItems - 1;
                            if (n > j)
                            {
                                do
                                {
                                    CloneListViewItem(temp[n], temp[n - 1]);
                                    n--;
                                } while (n > j);
                            }
                            CloneListViewItem(temp[j], listView.Items[i]);
                            // Moving j past the end leaves the inner loop, so each source row is
                            // placed exactly once.
                            j = numberItems + 1;
                        }
                        else if (textStringTemp == startXX)
                        {
                            CloneListViewItem(temp[j], listView.Items[i]);
                            j = numberItems + 1;
                        }
                    }
                }
                // The list is rebuilt from new ListViewItem objects that carry only the copied
                // texts. Other item state, such as Tag or check state, does not come across.
                listView.Items.Clear();
                for (int i = 0; i < numberItems; i++)
                {
                    listView.Items.Add(temp[i]);
                }
                this.Cursor = Cursors.Default;
            }
        }

        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // Copies item2's texts into item1, sub-item by sub-item, for one fewer than item1's
            // sub-item count. An index error from a shorter source row is swallowed, leaving the
            // remaining sub-items unchanged.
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

        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Tries a numeric comparison first, then a date comparison, then string.Compare. A
            // stage is skipped when its flag is false or when either string fails to parse, so
            // "10" and "9" compare as numbers while "10" and "abc" fall through to text order.
            // Parsing follows the current culture.
            if (tryDouble == true)
            {
                try
                {
                    double d1 = Convert.ToDouble(string1);
                    double d2 = Convert.ToDouble(string2);
                    if (d1 < d2)
                    {
                        return -1;
                    }
                    else if (d1 > d2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }

                }
                catch (Exception)
                {
                }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime Date1 = Convert.ToDateTime(string1);
                    DateTime Date2 = Convert.ToDateTime(string2);
                    if (Date1 < Date2)
                    {
                        return -1;
                    }
                    else if (Date1 > Date2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception)
                {
                }
            }
            // string.Compare here is culture-sensitive, and the callers only test whether its
            // result is below zero.
            return (short)string.Compare(string1, string2);
        }

        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            // Passes false for dates, so this overload compares numerically first and otherwise as
            // text.
            return CompareStrings(string1, string2, tryDouble, false);
        }

        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Returns true when strCheck matches any pattern in a list separated by ';' or '|'. A
            // pattern without '%' must match exactly. "x%" tests the start, "%x" the end, "%x%"
            // containment, and "%" alone matches anything. Example: "Invoice 2021" against
            // "Inv%;%2021" matches on the first pattern. All matching is case-sensitive.
            int n = 1;
            // A blank check text or blank pattern list returns false before any parsing, so even
            // "%" does not match an empty string.
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == true || string.IsNullOrEmpty(strCheck.Trim()) == true)
            {
                return false;
            }
            strCheck = strCheck.Trim();

            // Counts separators to size the array. The last character is not examined, so a
            // trailing separator adds no slot: "a;b" gives two slots and "a;" gives one.
            for (int i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    n++;
                }
            }
            string[] splitStrings = new string[n];
            for (int i = 0; i < splitStrings.Length; i++)
            {
                splitStrings[i] = "";
            }
            short short1 = 0;
            short short2 = 0;
            // The split loop also stops before the last character, so two separators are appended
            // to make sure it sees one after the final pattern. The loop breaks once every slot is
            // filled.
            strSubStrings += ";;";
            for (int i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    splitStrings[short1] = strSubStrings.Substring(short2, i - short2).Trim();
                    short2 = (short)(i + 1);
                    short1++;
                    if (short1 == splitStrings.Length)
                    {
                        break;
                    }
                }
            }
            for (int i = 0; i < splitStrings.Length; i++)
            {
                if (splitStrings[i] == "%")
                {
                    return true;
                }
                // A pattern is tried only when its text without '%' is non-empty and no longer
                // than strCheck. This also keeps the Substring calls below within range.
                if (splitStrings[i].Replace("%", "").Length > 0 && splitStrings[i].Replace("%", "").Length <= strCheck.Length)
                {
                    if (splitStrings[i].Contains("%") == false && splitStrings[i] == strCheck)
                    {
                        return true;
                    }
                    else if (splitStrings[i].Substring(splitStrings[i].Length - 1, 1) == "%" && splitStrings[i].Substring(0, 1) == "%")//strCheck %...%
                    {
                        splitStrings[i] = splitStrings[i].Substring(1, splitStrings[i].Length - 2);
                        if (strCheck.Contains(splitStrings[i]) || strCheck == splitStrings[i])
                        {
                            return true;
                        }
                    }
                    else if (splitStrings[i].Substring(splitStrings[i].Length - 1, 1) == "%")//strCheck....%
                    {
                        // Trailing wildcard: the text before it must be a prefix of strCheck.
                        splitStrings[i] = splitStrings[i].Substring(0, splitStrings[i].Length - 1);
                        if (splitStrings[i].Length <= strCheck.Length)
                        {
                            string str2 = splitStrings[i];
                            if (strCheck.Substring(0, str2.Length) == str2)
                            {
                                return true;
                            }
                        }
                    }
                    else if (splitStrings[i].Substring(0, 1) == "%")//strCheck %...
                    {
                        // Leading wildcard: the text after it must be a suffix of strCheck, taken
                        // from the last characters of strCheck.
                        splitStrings[i] = splitStrings[i].Substring(1, splitStrings[i].Length - 1);
                        if (splitStrings[i].Length <= strCheck.Length)
                        {
                            string str2 = splitStrings[i];
                            if (strCheck.Substring(strCheck.Length - splitStrings[i].Length, str2.Length) == str2)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        //===============================================
        //==================================================OCR
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // When OCR is disabled the reference is just "0". Otherwise the three numbers are
            // joined in positions 1 to 3 given by their order settings. A number whose order is
            // outside 1 to 3 is left out, and numbers sharing a position are joined customer,
            // bill, organisation.
            if (ocrUse == false)
            {
                return "0";
            }
            string str1 = "";

            if (ocrCustomerNumberOrder == 1)
            {
                str1 = str1 + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                str1 = str1 + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                str1 = str1 + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                str1 = str1 + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                str1 = str1 + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                str1 = str1 + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                str1 = str1 + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                str1 = str1 + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                str1 = str1 + organisationNumber;
            }

            // Pads up to minimumOcrNumber, first with the leading characters of fillOcrNumber (at
            // most all of it), then with zeros taken from a fixed 40-character string. The zero
            // padding therefore covers a remaining gap of at most 40 characters.
            if (str1.Length < minimumOcrNumber)
            {
                short n = (short)(minimumOcrNumber - str1.Length);
                if (n > fillOcrNumber.Length)
                {
                    n = (short)fillOcrNumber.Length;
                }
                str1 = str1 + fillOcrNumber.Substring(0, n);
            }

            if (str1.Length < minimumOcrNumber)
            {
                string strTemp = "0000000000000000000000000000000000000000";
                str1 = str1 + strTemp.Substring(0, minimumOcrNumber - str1.Length);
            }

            short sTemp;
            // Truncates to maximumOcrNumber characters, dropping digits from the right.
            sTemp = maximumOcrNumber;
            if (str1.Length > sTemp)
            {
                str1 = str1.Substring(0, sTemp);
            }

            // The last two characters are replaced by a length digit and a Luhn digit, so the
            // reference keeps the length reached above. Its next-to-last digit is the units digit
            // of that length (12 gives "2"). Example: customer "123" at order 1, bill "4567" at
            // order 2, minimum 8, fill "99". "1234567" is padded to "12345679", becomes "1234568",
            // and GetLuhn appends "2" to give "12345682".
            string str2 = Convert.ToString(str1.Length);
            if (str2.Length > 1)
            {
                str2 = str2.Substring(1, 1);
            }
            str1 = str1.Substring(0, str1.Length - 2);
            str1 = str1 + str2;
            return str1 + GetLuhn(str1);
        }
        //===========================================================================

        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Quotes and asterisks are always removed. The colon, slashes and other characters
            // below are removed only for a file name, so a full path passed with fileName false
            // keeps its drive and folder separators.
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
            // Returns true for an existing directory. Otherwise, when createPath is set, it asks
            // the user in the language from selectedLanguage (Swedish for any other value) and
            // creates the directory on Yes. A No answer returns false at once. A failed creation,
            // or createPath false, shows a message and then returns false.
            if (Directory.Exists(path) == true)
            {
                return true;
            }
            else if (createPath == true)
            {
                string strMessage;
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

                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    // Any exception from CreateDirectory, such as a denied or malformed path, is
                    // reported to the user instead of reaching the caller.
                    Directory.CreateDirectory(path);
                }
                catch (Exception )
                {
                    string str;
                    if (selectedLanguage == "en")
                    {
                        str = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        str = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        str = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        str = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        str = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            else
            {
                string str;
                if (selectedLanguage == "en")
                {
                    str = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    str = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    str = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    str = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    str = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        private bool CreatePath(string path)
        {
            // Silent counterpart of ValidPath. It returns true when the directory exists or was
            // created, and false on any exception, with no prompt or message.
            if (Directory.Exists(path) == true)
            {
                return true;
            }
            else
            {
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
        }

        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            // Uses the same slot-based insertion sort as SortListView, applied to the items'
            // ToString texts. Values compare as numbers until three items fail to parse. The
            // CompareStrings overload used here skips the date stage, so non-numeric texts sort as
            // text.
            bool tryDouble = true;
            bool tryDate = true;
            int n;

            short numberItems = (short)comboBox.Items.Count;
            if (numberItems >= 1)
            {
                string startXX = "%&";
                string[] temp = new string[numberItems];

                for (int i = 0; i < numberItems; i++)
                {
                    temp[i] = startXX;
                }

                int nTries = 0;
                int nTries2 = 0;

                string textString;
                string textString2;
                for (int i = 0; i < numberItems; i++)
                {
                    for (int j = 0; j < numberItems; j++)
                    {
                        if (ascending == true)
                        {
                            textString = comboBox.Items[i].ToString();
                            textString2 = temp[j];
                        }
                        else
                        {
                            textString2 = comboBox.Items[i].ToString();
                            textString = temp[j];
                        }
                        string textStringTemp = temp[j];
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    textString = textString.Replace(",", ".");
                                    textString2 = textString2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    textString = textString.Replace(".", ",");
                                    textString2 = textString2.Replace(".", ",");
                                }
                                if (j == 0)
                                    Convert.ToDouble(ascending ? textString : textString2);
                            }
                            catch (Exception)
                            {
                                nTries++;
                                tryDouble = nTries > 2 ? false : tryDouble;
                            }
                        }

                        if (tryDate == true)
                        {
                            try
                            {
                                DateTime testd = Convert.ToDateTime(textString);
                            }
                            catch (Exception)
                            {
                                nTries2++;
                                tryDate = nTries2 > 2 ? false : tryDate;
                            }
                        }

                        if (CompareStrings(textString, textString2, tryDouble) < 0 && textStringTemp != startXX)
                        {
                            n = numberItems - 1;
                            if (n > j)
                            {
                                do
                                {
                                    temp[n] = temp[n - 1];
                                    n--;
                                }
                                while (n > j);
                            }
                            // The stored value is the item's original text, not the
                            // separator-normalised copy used for comparing.
                            temp[j] = comboBox.Items[i].ToString();
                            j = numberItems + 1;
                        }
                        else if (textStringTemp == startXX)
                        {
                            temp[j] = comboBox.Items[i].ToString();
                            j = numberItems + 1;
                        }
                    }
                }
                // The combo box is refilled with strings, so after sorting each entry is its
                // former ToString text rather than the original object.
                comboBox.Items.Clear();
                n = 0;
                for (int i = numberItems; i > 0; i--)
                {
                    comboBox.Items.Add(temp[n]);
                    n++;
                }
            }
        }
        private int CountWords(string phrase, string divider)
        {
            // Counts occurrences of the one-character divider in the trimmed phrase, plus one. An
            // empty phrase gives 1, and "a;;b" gives 3. A divider longer than one character never
            // equals a one-character substring, so the count stays 1.
            phrase = phrase.Trim();
            int length = phrase.Length;
            int n1 = 0;
            int n;
            for (n = 0; n < length; n += 1)
                if (phrase.Substring(n, 1) == divider)
                    n1 += 1;
            return n1 + 1;
        }

        private int CountWords(string phrase)
        {
            // Counts single spaces plus one, and returns 0 for a blank phrase. A run of spaces is
            // counted space by space, so "a  b" gives 3; GetWords later trims the extra slot by
            // resizing.
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;
            int n1 = 0;
            int n;
            for (n = 0; n < length; n += 1)
                if (phrase.Substring(n, 1) == " ")
                    n1 += 1;
            return n1 + 1;
        }

        private string[] GetWords(string phrase, string divider)
        {
            // Splits on the divider into exactly CountWords slots, trimming each piece. Adjacent
            // dividers leave empty strings between them, and an empty phrase gives one empty
            // string. Example: "a; b" yields "a" and "b".
            phrase = phrase.Trim();
            short sNumberOfWords = (short)CountWords(phrase, divider);
            if (sNumberOfWords == 0)
            {
                var sWord1 = new string[1];
                sWord1[0] = "";
                return sWord1;
            }
            string[] sWord = new string[sNumberOfWords];
            for (int i = 0; i < sWord.Length; i++)
            {
                sWord[i] = "";
            }
            // n is where the current piece starts and n1 its length so far. After a divider n1
            // restarts at -1 because the next pass increments it before reading the next
            // character.
            int n1 = -1;
            int n = 0;
            int k = 0;
            short m = 0;
            while (k < phrase.Length)
            {
                n1 += 1;
                if (phrase.Substring(k, 1).Contains(divider))
                {
                    if (n1 >= 0)
                    {
                        sWord[m] = phrase.Substring(n, n1);
                        sWord[m] = sWord[m].Trim();
                        m += 1;
                    }
                    if (m == CountWords(phrase, divider))
                        return sWord;
                    n = k + 1;
                    n1 = -1;
                }
                k += 1;
            }
            if (phrase.Length > 0)
            {
                // Whatever follows the last divider becomes the final piece, or an empty string
                // after a trailing divider.
                sWord[m] = phrase.Substring(n, n1 + 1).Trim();
            }
            return sWord;
        }

        private string[] GetWords(string phrase)
        {
            // Splits the trimmed phrase on spaces, collapsing runs of spaces, and returns an empty
            // array for a blank phrase. The scan starts at index 1 because after Trim the first
            // character is never a space. Example: "a  b" gets three slots, fills "a" and "b", and
            // Array.Resize shortens the result to two.
            phrase = phrase.Trim();
            if (phrase == "")
            {
                var sWord1 = new string[0];
                return sWord1;
            }
            string[] sWord = new string[CountWords(phrase)];
            int n1 = 0;
            int n = 0;
            int m = 0;
            int k = 1;
            while (k < phrase.Length)
            {
                n1 += 1;
                if (phrase.Substring(k, 1).Contains(" "))
                {
                    // n1 is 0 when this space directly follows another space, so no empty word is
                    // stored.
                    if (n1 != 0)
                    {
                        sWord[m] = phrase.Substring(n, n1);
                        m += 1;
                    }
                    if (m == CountWords(phrase))
                        return sWord;
                    n = k + 1;
                    n1 = -1;
                }
                k += 1;
            }
            // The text after the last space is the final word. The resize drops slots left unused
            // by collapsed spaces.
            sWord[m] = phrase.Substring(n, n1 + 1);
            Array.Resize(ref sWord, m + 1);
            return sWord;
        }

        private UserAccess ConvertToUserAccess(short i)
        {
            // Maps the stored numbers 0, 1 and 2 to None, Limited and Full. Any other value shows
            // an error box and returns None.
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
            // Counts ';' separators plus one, so an empty phrase gives 1 and "a;b;" gives 3.
            // GetServerStringArray sizes its result from this count.
            phrase = phrase.Trim();
            int length = phrase.Length;
            int n1 = 0;
            int n;
            for (n = 0; n < length; n += 1)
                if (phrase.Substring(n, 1) == ";")
                    n1 += 1;
            return n1 + 1;
        }

        private string[] GetServerStringArray(string phrase)
        {
            // Splits on ';' into CountServerStrings entries and trims each one. A blank phrase
            // yields an empty array, and adjacent separators leave empty strings. Example: "s1;
            // s2" gives "s1" and "s2", while "a;;b" gives "a", "" and "b".
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                var sWord1 = new string[0];
                return sWord1;
            }
            string[] sWord = new string[CountServerStrings(phrase)];
            int n1 = 0;
            int n = 0;
            int m = 0;
            int k = 1;
            // As in GetWords, the scan starts at index 1. n marks where the current entry begins
            // and n1 its length, which is reset to -1 after each separator.
            while (k < phrase.Length)
            {
                n1 += 1;
                if (phrase.Substring(k, 1).Contains(";"))
                {
                    if (n1 >= 0)
                    {
                        sWord[m] = phrase.Substring(n, n1);
                        sWord[m] = sWord[m].Trim();
                        m += 1;
                    }
                    if (m == CountServerStrings(phrase))
                        return sWord;
                    n = k + 1;
                    n1 = -1;
                }
                k += 1;
            }
            // The text after the last separator fills the final slot, and a trailing separator
            // leaves that slot as an empty string.
            sWord[m] = phrase.Substring(n, n1 + 1).Trim();
            return sWord;
        }
    }
}
