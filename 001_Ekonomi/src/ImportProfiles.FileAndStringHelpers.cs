/*
 * Checks whether binary files start with a Users or Settings header, writes the file-settings
 * record, and adjusts file names and directories. It also computes and verifies Luhn check digits
 * and builds OCR references. It sorts ListView rows and ComboBox items in place, matches text
 * against ';' or '|' pattern lists, and splits text into words or server entries. The methods read
 * form state: strDecimal for number parsing while sorting, selectedLanguage for message text, the
 * ocr* and OCR length fields for CreateOCR, and mainDirectory for the settings file. CreateOCR
 * finishes with GetLuhn, both sorts rank values through CompareStrings, and each splitter sizes
 * its array with the matching counting method.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ImportProfiles : Form
    {
        /// <summary>
        /// Reads the first length-prefixed string with BinaryReader.ReadString and accepts the file
        /// only when that string is exactly "Users". A missing, unreadable or too-short file throws
        /// and ends in false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            // Test to see if this is a valid 
            // Users file
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                String strTest = br.ReadString();
                if (strTest != "Users")
                {
                    fs.Close();
                    return false;
                }
                fs.Close();
            }
            catch (Exception ex)
            {
                // fs is still null when the FileStream constructor threw, so Close throws as well;
                // this inner catch swallows that so the method still returns false.
                try
                {
                    fs.Close();
                }
                catch (Exception ex2)
                {
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters must be "Settings", so
        /// a header of "Settings" followed by more text is also accepted.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            // Test to see if this is a valid 
            // Settings file
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                // Substring(0, 8) throws on a header shorter than eight characters, and the catch
                // below turns that into false.
                String strTest = br.ReadString().Substring(0, 8);
                if (strTest != "Settings")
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

        /// <summary>
        /// Recreates Ekonomi.bin under mainDirectory (FileMode.Create truncates an existing file)
        /// and writes two length-prefixed strings. The first is the useAdvancedFileSettings flag as
        /// text ("True" or "False") and the second is fileNameFileSettings, so a reader has to take
        /// them back in that order.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter br = new BinaryWriter(fs);
            try
            {
                br.Write(Convert.ToString(useAdvancedFileSettings));
                br.Write(fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return false;
            }
            // Closing the stream flushes the written bytes to the file.
            fs.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for a null or empty name, and returns the name unchanged when no extension is
        /// given.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName)) { return ""; }
            if (string.IsNullOrEmpty(extension)) { return fileName; }

            // Dots are stripped from the extension, so ".csv" and "csv" both give exactly one
            // separator.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot anywhere in the string. With "csv", "report.old.txt"
                // becomes "report.csv"; without removal it would become "report.old.txt.csv".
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
        /// Walks the digits from the right with weights 1, 2, 1, 2 and so on, reduces any product
        /// above 9 by subtracting 9 (its digit sum), and accepts the number when the total ends in
        /// 0. Example "18": 8×1=8 and 1×2=2 give a total of 10, so the result is true. Dashes and
        /// spaces are removed first; any other non-digit fails Convert.ToInt16 and gives false.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            // returnerar om kontrollsiffran stämmer
            int i;
            int PositionOfNumber = strValue.Length;
            Int16 MultiplyBy = 1;
            Int16 tmpCalculate = 0;
            Int16 ReturnInt = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            PositionOfNumber = strValue.Length;

            for (i = PositionOfNumber; i > 0; i += -1)
            {
                try { tmpCalculate = (Int16)(Convert.ToInt16(strValue.Substring((i - 1), 1)) * MultiplyBy); }
                catch (Exception ex)
                {
                    return false;
                }
                if (tmpCalculate > 9) { ReturnInt = (Int16)(ReturnInt + tmpCalculate - 9); }
                else { ReturnInt = (Int16)(tmpCalculate + ReturnInt); }
                MultiplyBy = (Int16)(MultiplyBy + 1);
                // Toggles the weight between 1 and 2.
                if (MultiplyBy == 3) { MultiplyBy = 1; } else { MultiplyBy = MultiplyBy; }
            }
            // For the non-negative totals produced here, a decimal text ending in "0" is the same
            // as total % 10 == 0.
            if (System.Convert.ToString(ReturnInt).EndsWith("0") == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Computes the digit that makes CheckLuhn accept strValue followed by that digit. Weights
        /// start at 2 on the rightmost payload digit because the appended check digit will take
        /// weight 1. Example "1": 1×2=2, whose last digit 2 gives 10-2=8, and "18" then passes
        /// CheckLuhn. A non-digit character other than a dash or space returns "E".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            // beräknar kontrollsiffran enligt luhn-modellen led10
            int PositionOfNumber = strValue.Length;
            Int16 MultiplyBy = 2;
            Int16 tmpI;
            Int16 tmpCalculate = 0;
            Int16 ReturnInt = 0;
            string @as;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            PositionOfNumber = strValue.Length;

            for (PositionOfNumber = PositionOfNumber; PositionOfNumber > 0; PositionOfNumber += -1)
            {
                try { tmpCalculate = (Int16)(Convert.ToInt16(strValue.Substring((PositionOfNumber - 1), 1)) * MultiplyBy); }
                catch (Exception ex)
                {
                    return "E";
                }
                if (tmpCalculate > 9) { ReturnInt = (Int16)(ReturnInt + tmpCalculate - 9); }
                else { ReturnInt = (Int16)(tmpCalculate + ReturnInt); }
                MultiplyBy = (Int16)(MultiplyBy + 1);
                if (MultiplyBy == 3) { MultiplyBy = 1; } else { MultiplyBy = MultiplyBy; }
            }

            // Only the last decimal digit of the total matters. Ten minus that digit is the check
            // digit, and a result of 10 (a total ending in 0) becomes 0 on the next lines.
            @as = System.Convert.ToString(ReturnInt);
            @as = @as.Substring(@as.Length - 1, 1);

            tmpI = (Int16)(10 - Convert.ToInt16(@as));
            if (System.Convert.ToString(tmpI).EndsWith("10") == true) { tmpI = 0; } else { tmpI = tmpI; }

            return System.Convert.ToString(tmpI);
        }

        /// <summary>
        /// Rebuilds every row of listView in the order of column indexColumn. It insertion-sorts
        /// copies into a temporary array, then clears the control and re-adds the sorted items.
        /// indexColumn must be a valid sub-item index for every row, and an empty list is left
        /// untouched.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            bool b1 = true;
            int i2;
            ListViewItem[] tmpItems;
            int itemCount = listView.Items.Count;
            if (itemCount >= 1)
            {
                string str1;
                int i, i4, i5, i6;
                string strOrg;
                bool gonDouble, gonDate;
                int gds, gdd;
                uint tmpCount;
                string str3, str4;
                int tmpCountSubItems;
                // The sub-item count of the first row sizes every placeholder row, so each
                // placeholder can be indexed at the same columns as that row.
                Int16 tmpCountSubItems1 = ((short)(listView.Items[0].SubItems.Count));

                gonDouble = true;
                gonDate = true;

                // ta bort sortering i listview
                listView.Sorting = SortOrder.None;

                // The control's own sorting has just been switched off, so re-added items keep the
                // order built here. The wait cursor stays until the rebuild is finished.
                this.Cursor = Cursors.WaitCursor;

                // skapa ny lista
                strOrg = "%&";

                // Each slot starts as a placeholder whose text and sub-items are "%&". A slot
                // still holding that value in the sort column counts as empty, and the first empty
                // slot reached takes the current row.
                tmpItems = new ListViewItem[itemCount];

                for (i6 = 0; i6 < itemCount; i6++)
                {
                    tmpItems[i6] = new ListViewItem();
                    tmpItems[i6].Text = strOrg;
                    // count subitems
                    tmpCountSubItems = tmpCountSubItems1;
                    if (0 < tmpCountSubItems)
                    {
                        // Adds one placeholder sub-item per counted sub-item of the first row. The
                        // guard above is needed because the do-while would otherwise run once for
                        // a count of zero.
                        tmpCount = (uint)tmpCountSubItems;
                        do
                        {
                            tmpItems[i6].SubItems.Add(strOrg);
                            tmpCount--;
                        } while (tmpCount > 0u);
                    }

                }

                // jämför texterna i raderna och sätter in i den nya listan
                gds = 0;
                gdd = 0;
                i = 0;
                // For each source row i, the slots are scanned from the top. Ascending puts the
                // row before the first filled slot with a greater value. Descending swaps the
                // operands, so the row goes before the first filled slot with a smaller value.
                // Failing both, the row takes the first empty slot. Example, ascending 3, 1, 2:
                // [3,_,_], then [1,3,_], then [1,2,3].
                while (i < itemCount)
                {
                    i2 = 0;
                    while (i2 < itemCount)
                    {
                        if (ascending == b1)
                        {
                            str1 = listView.Items[i].SubItems[indexColumn].Text;
                            str4 = tmpItems[i2].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            str4 = listView.Items[i].SubItems[indexColumn].Text;
                            str1 = tmpItems[i2].SubItems[indexColumn].Text;
                        }
                        // str3 keeps the slot text without separator rewriting and is used only to
                        // detect the placeholder.
                        str3 = tmpItems[i2].SubItems[indexColumn].Text;

                        // testa om det är string, datetime eller double
                        if (gonDouble == b1)
                        {
                            try
                            {
                                // Both operands are rewritten to the decimal separator in
                                // strDecimal, and CompareStrings compares this rewritten text
                                // below.
                                if (strDecimal == ".")
                                {
                                    str1 = str1.Replace(",", ".");
                                    str4 = str4.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    str1 = str1.Replace(".", ",");
                                    str4 = str4.Replace(".", ",");
                                }
                                // The parse test runs once per source row, at the first slot, and
                                // always on the row's own value, because the ternary picks the row
                                // text in both directions.
                                if (i2 == 0)
                                    Double.Parse(ascending ? str1 : str4);
                            }
                            catch (Exception ex)
                            {
                                // After three row values fail to parse as numbers, number
                                // comparison is switched off for the rest of the sort. Until then,
                                // CompareStrings still falls back on its own for each pair that
                                // fails.
                                gds++;
                                if (gds > 2) { gonDouble = false; } else { gonDouble = gonDouble; }
                            }
                        }

                        // Dates use the same once-per-row test on the row value and the same limit
                        // of three failures.
                        if (gonDate == b1 && i2 == 0)
                        {
                            try
                            {
                                DateTime.Parse(ascending ? str1 : str4);
                            }
                            catch (Exception ex)
                            {
                                gdd++;
                                if (gdd > 2) { gonDate = false; } else { gonDate = gonDate; }
                            }
                        }

                        // utför jämmförelsen och sorterar tills man hittar rätt rad
                        if (CompareStrings(str1, str4, gonDouble, gonDate) < 0 & str3 != strOrg)
                        {
                            // flytta först ner så att vi får en ledig rad
                            i4 = (int)(itemCount - 1);
                            // Slots from i2 to the end shift down by one, copying from the bottom
                            // up so no slot is overwritten before it has moved. The dropped last
                            // slot is always empty, because only i rows have been placed and
                            // filled slots stay contiguous at the top.
                            if (i4 > i2)
                            {
                                do
                                {
                                    CloneListViewItem(tmpItems[i4], tmpItems[i4 - 1]);
                                    i4--;
                                } while (i4 > i2);
                            }

                            // lägg in värdet på korrekt plats
                            CloneListViewItem(tmpItems[i2], listView.Items[i]);
                            // Setting i2 past the end makes the following i2++ end the scan for
                            // this row.
                            i2 = itemCount + 1;
                        }
                        else if (str3 == strOrg)
                        {
                            // lägg in värdet på korrekt plats
                            CloneListViewItem(tmpItems[i2], listView.Items[i]);
                            i2 = itemCount + 1;
                        }
                        i2++;
                    }
                    i++;
                }

                // rensa
                listView.Items.Clear();

                // återställ
                i5 = 0;
                // The placeholder items are added back, not the original ListViewItem objects, so
                // only text and sub-item text copied by CloneListViewItem carry over.
                Int32 TamCountValue = (int)(itemCount);
                if (0 < TamCountValue)
                {
                    do
                    {
                        listView.Items.Add(tmpItems[i5]);
                        i5++;
                    } while (i5 < TamCountValue);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies Text and sub-item texts from item2 into item1, stopping one short of item1's
        /// sub-item count. Any exception, such as item2 having fewer sub-items, is swallowed and
        /// leaves item1 partly copied.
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
            {
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 for numbers and dates. Text falls back to String.Compare, which uses
        /// the current culture. If a number parse fails, dates are tried next when tryDate is set,
        /// then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    Double d1 = Convert.ToDouble(string1);
                    Double d2 = Convert.ToDouble(string2);
                    if (d1 < d2) { return -1; }
                    else if (d1 > d2) { return 1; }
                    else { return 0; }
                }
                catch (Exception ex)
                {
                    // ta det som normalt
                }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime dt1 = Convert.ToDateTime(string1);
                    DateTime dt2 = Convert.ToDateTime(string2);
                    if (dt1 < dt2) { return -1; }
                    else if (dt1 > dt2) { return 1; }
                    else { return 0; }
                }
                catch (Exception ex)
                {
                    // ta det som normalt
                }
            }
            // The sorters use only the sign of this value.
            return (short)(String.Compare(string1, string2));
        }

        /// <summary>
        /// Never tries dates; SortComboBox ranks items through this overload.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Matches the trimmed strCheck against patterns separated by ';' or '|'. "%" alone matches
        /// anything, a pattern without '%' must equal strCheck, "%x%" needs x inside it, "x%" needs
        /// x as a prefix and "%x" as a suffix. All comparisons are case-sensitive. Example:
        /// "AB%;%XY" matches "ABCD" through the prefix rule. Returns false when either argument is
        /// blank, and neither may be null.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // returnerar om en del av stränget finns i strCheck
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                string[] astrSubString;
                int i, i2;
                Int16 tempCount = 0;
                int tmpCount;
                Int16 tmpEnd = 0;
                Int16 numberOfParts = 1;

                // The last character is not counted, so a trailing separator adds no extra
                // pattern: "a;b" gives 2 parts and "a;" gives 1.
                for (i2 = 0; i2 < strSubStrings.Length - 1; i2++)
                {
                    if (strSubStrings.Substring(i2, 1) == ";" || strSubStrings.Substring(i2, 1) == "|")
                    {
                        numberOfParts = (Int16)(numberOfParts + 1);
                    }
                }

                astrSubString = new string[numberOfParts];

                for (tmpCount = 0; tmpCount < astrSubString.Length; tmpCount++)
                {
                    astrSubString[tmpCount] = "";
                }

                // The appended separators make sure the final pattern is closed by one, and the
                // loop stops as soon as every slot is filled.
                strSubStrings = strSubStrings + ";;";
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        astrSubString[tempCount] = strSubStrings.Substring(tmpEnd, i - tmpEnd).Trim();
                        tmpEnd = (Int16)(i + 1);
                        tempCount = (Int16)(tempCount + 1);
                        if (tempCount == astrSubString.Length) { break; }
                    }
                }

                for (i = 0; i < astrSubString.Length; i++)
                {
                    if (astrSubString[i] == "%")
                    {
                        return true;
                    }
                    // Patterns that are empty once '%' is removed (such as "" from ";;" or "%%")
                    // are skipped, and so are patterns longer than strCheck.
                    if (astrSubString[i].Replace("%", "").Length > 0 && astrSubString[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (astrSubString[i].Contains("%") == false && astrSubString[i] == strCheck)
                        {
                            return true;
                        }
                        else if (astrSubString[i].Substring(astrSubString[i].Length - 1, 1) == "%" && astrSubString[i].Substring(0, 1) == "%")
                        {
                            // Strips the outer '%' characters; any '%' left inside is compared
                            // literally.
                            astrSubString[i] = astrSubString[i].Substring(1, astrSubString[i].Length - 2);
                            if (strCheck.Contains(astrSubString[i]) || strCheck == astrSubString[i]) { return true; }
                        }
                        else if (astrSubString[i].Substring(astrSubString[i].Length - 1, 1) == "%")
                        {
                            astrSubString[i] = astrSubString[i].Substring(0, astrSubString[i].Length - 1);
                            if (astrSubString[i].Length <= strCheck.Length)
                            {
                                string str1 = astrSubString[i];
                                if (strCheck.Substring(0, str1.Length) == str1) { return true; }
                            }
                        }
                        else if (astrSubString[i].Substring(0, 1) == "%")
                        {
                            astrSubString[i] = astrSubString[i].Substring(1, astrSubString[i].Length - 1);
                            if (astrSubString[i].Length <= strCheck.Length)
                            {
                                string str1 = astrSubString[i];
                                // Compares the tail of strCheck that has the same length as the
                                // pattern.
                                if (strCheck.Substring(strCheck.Length - astrSubString[i].Length, str1.Length) == str1) { return true; }
                            }
                        }
                    }
                }
                return false;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds an OCR reference by joining the customer, bill and organisation numbers in the
        /// order set by their ocr*Order fields (1, 2, 3). A part with any other order value is left
        /// out, and parts sharing an order value keep the sequence customer, bill, organisation.
        /// The joined text is padded to minimumOcrNumber and cut to maximumOcrNumber. Its last two
        /// characters are then replaced by a length digit and a Luhn check digit, so the length
        /// stays the same. Returns "0" when OCR is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false) { return "0"; }

            string retString = "";
            string tmpString;
            short tmpMaximum;
            if (ocrCustomerNumberOrder == 1) { retString = retString + customerNumber; }
            if (ocrBillNumberOrder == 1) { retString = retString + billNumber; }
            if (ocrOrganisationNumberOrder == 1) { retString = retString + organisationNumber; }
            if (ocrCustomerNumberOrder == 2) { retString = retString + customerNumber; }
            if (ocrBillNumberOrder == 2) { retString = retString + billNumber; }
            if (ocrOrganisationNumberOrder == 2) { retString = retString + organisationNumber; }
            if (ocrCustomerNumberOrder == 3) { retString = retString + customerNumber; }
            if (ocrBillNumberOrder == 3) { retString = retString + billNumber; }
            if (ocrOrganisationNumberOrder == 3) { retString = retString + organisationNumber; }
            // Padding first takes leading characters of fillOcrNumber, as many as are needed and
            // available, and then zeros.
            if (retString.Length < minimumOcrNumber)
            {
                Int16 tmpFillOcrNumber = (Int16)(minimumOcrNumber - retString.Length);
                if (tmpFillOcrNumber > fillOcrNumber.Length) { tmpFillOcrNumber = (Int16)(fillOcrNumber.Length); }
                retString = retString + fillOcrNumber.Substring(0, tmpFillOcrNumber);
            }
            if (retString.Length < minimumOcrNumber)
            {
                string str1 = "0000000000000000000000000000000000000000";
                retString = retString + str1.Substring(0, minimumOcrNumber - retString.Length);
            }

            // Truncation comes after padding, so when the minimum exceeds the maximum the result
            // ends at the maximum length.
            tmpMaximum = maximumOcrNumber;
            if (retString.Length > tmpMaximum) { retString = retString.Substring(0, tmpMaximum); }


            // The length digit is the ones digit of a two-digit length, or the whole length when
            // it has one digit. It describes the final string, because the two dropped characters
            // are replaced by exactly two. Example without padding or truncation: "12345678901"
            // (11 characters) becomes "123456789" + "1" + GetLuhn("1234567891"), which is "1",
            // giving "12345678911".
            tmpString = Convert.ToString(retString.Length);
            if (tmpString.Length > 1) { tmpString = tmpString.Substring(1, 1); }
            retString = retString.Substring(0, retString.Length - 2);
            retString = retString + tmpString;
            return retString + GetLuhn(retString);

        }

        /// <summary>
        /// Always strips apostrophes and asterisks. When fileName is true it also strips ':', both
        /// slashes, '?', '"', '&lt;', '&gt;' and '|', so the result contains no directory
        /// separators.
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
        /// Returns true at once for an existing directory. With createPath, it asks the user in the
        /// language chosen by selectedLanguage (Swedish by default) and creates the directory on
        /// Yes. No or a failed creation returns false. Without createPath it only shows a message
        /// and returns false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            bool b1 = true;
            string str1, str2, str3;

            if (Directory.Exists(path))
            {
                return true;
            }
            if (createPath == b1)
            {
                if (selectedLanguage == "en") { str3 = "The specified directory '" + path + " does not exist. Do you want to create this directory?"; }
                else if (selectedLanguage == "no") { str3 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?"; }
                else if (selectedLanguage == "de") { str3 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?"; }
                else if (selectedLanguage == "fi") { str3 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?"; }
                else { str3 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?"; }
                // This prompt is owned by the form; the messages below are shown without an owner.
                if (MessageBox.Show(this, str3, GetMessageTitle(str3), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
                try
                {
                    // CreateDirectory also creates any missing parent directories.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception ex)
                {
                    if (selectedLanguage == "en") { str2 = "Could not create directory."; }
                    else if (selectedLanguage == "no") { str2 = "Kunne ikke opprette mappen."; }
                    else if (selectedLanguage == "de") { str2 = "Kunne ikke oprette mappe."; }
                    else if (selectedLanguage == "fi") { str2 = "Hakemistoa ei voitu luoda."; }
                    else { str2 = "Kunde inte skapa katalogen."; }
                    MessageBox.Show(str2, GetMessageTitle(str2), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                if (selectedLanguage == "en") { str1 = "The path is invalid."; }
                else if (selectedLanguage == "no") { str1 = "Filbanen er ugyldig."; }
                else if (selectedLanguage == "de") { str1 = "Filstien er ugyldig."; }
                else if (selectedLanguage == "fi") { str1 = "Hakemistoa ei voitu luoda."; }
                else { str1 = "Sökvägen är ogiltig."; }
                MessageBox.Show(str1, GetMessageTitle(str1), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Silent counterpart of ValidPath with creation: it shows no prompt or message and returns
        /// true when the directory exists or could be created.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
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
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Sorts comboBox items with the same insertion scheme as SortListView, working on each
        /// item's ToString text. Afterwards every item is replaced by that string, so non-string
        /// items are not kept as objects. Ranking tries numbers first, then text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool b1 = true;
            int i2, i;
            short comboBoxCount = (short)(comboBox.Items.Count);
            if (comboBoxCount >= 1)
            {
                string str1;
                string[] tmpItems;
                int i4, i5;
                string strOrg;
                int i6;
                bool gonDouble = true;
                int gds, gdd;
                string str2;
                bool gonDate = true;

                // skapa ny lista
                strOrg = "%&";
                tmpItems = new string[comboBoxCount];
                for (i6 = 0; i6 < comboBoxCount; i6++)
                {
                    tmpItems[i6] = strOrg;
                }

                // jämför texterna i raderna och sätter in i den nya listan
                gds = 0;
                gdd = 0;
                // The outer loop runs over source items i5 and the inner loop over slots i.
                // Setting i to comboBoxCount + 1 ends the inner loop once the item is placed.
                for (i5 = 0; i5 < comboBoxCount; i5++)
                {
                    for (i = 0; i < comboBoxCount; i++)
                    {
                        string str3, str4;
                        // In descending mode the operands swap, so the item is inserted before the
                        // first filled slot holding a smaller value.
                        if (ascending == b1)
                        {
                            str1 = comboBox.Items[i5].ToString();
                            str3 = tmpItems[i];
                            str2 = str3;
                        }
                        else
                        {
                            str2 = comboBox.Items[i5].ToString();
                            str3 = tmpItems[i];
                            str1 = str3;
                        }
                        str4 = str3;

                        // testa om det är string, datetime eller double
                        if (gonDouble == b1)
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
                                // The number test parses the item's own text once per item, at the
                                // first slot.
                                if (i == 0)
                                    double.Parse(ascending ? str1 : str2);
                            }
                            catch (Exception ex)
                            {
                                gds++;
                                if (gds > 2) { gonDouble = false; } else { gonDouble = gonDouble; }
                            }
                        }

                        if (gonDate == b1)
                        {
                            try
                            {
                                DateTime.Parse(str1);
                            }
                            catch (Exception ex)
                            {
                                gdd++;
                                if (gdd > 2) { gonDate = false; } else { gonDate = gonDate; }
                            }
                        }

                        // utför jämmförelsen och sorterar tills man hittar rätt rad
                        if (CompareStrings(str1, str2, gonDouble) < 0 & str4 != strOrg)
                        {
                            // flytta först ner så att vi får en ledig rad
                            i2 = comboBoxCount - 1;
                            // Shifts from the bottom up. The last slot is still a placeholder at
                            // this point, so nothing is lost.
                            if (i2 > i)
                            {
                                do
                                {
                                    tmpItems[i2] = tmpItems[i2 - 1];
                                    i2--;
                                } while (i2 > i);
                            }

                            // lägg in värdet på korrekt plats
                            tmpItems[i] = comboBox.Items[i5].ToString();
                            i = comboBoxCount + 1;
                        }
                        else if (str4 == strOrg)
                        {
                            // lägg in värdet på korrekt plats
                            tmpItems[i] = comboBox.Items[i5].ToString();
                            i = comboBoxCount + 1;
                        }
                    }
                }

                // rensa
                comboBox.Items.Clear();

                // återställ
                i4 = 0;
                Int32 TamCountValue = (int)(comboBoxCount);
                if (0 < TamCountValue)
                {
                    do
                    {
                        comboBox.Items.Add(tmpItems[i4]);
                        i4++;
                    } while (i4 < TamCountValue);
                }
            }
        }

        /// <summary>
        /// Counts occurrences of divider in the trimmed phrase and adds one. Each single character
        /// is compared with the whole divider, so only a one-character divider can match. An empty
        /// phrase still counts as one word.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            Int32 PhraseLength = phrase.Length;
            short counter = 0;
            int i;
            for (i = 0; i < PhraseLength; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    counter = (Int16)(counter + 1);
                }
            }
            return counter + 1;
        }

        /// <summary>
        /// Space-separated count: an empty or blank phrase gives 0, and every space counts, so "a
        /// b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "") { return 0; }
            Int32 PhraseLength = phrase.Length;
            short counter = 0;
            int i;
            for (i = 0; i < PhraseLength; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    counter = (Int16)(counter + 1);
                }
            }
            return counter + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase on a one-character divider into CountWords(phrase, divider)
        /// trimmed entries. Empty pieces are kept: "a,,b" with "," gives ["a", "", "b"], and an
        /// empty phrase gives [""].
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // returnerar delords orden som en array
            phrase = phrase.Trim();
            short i;

            short wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0) { return new string[] { "" }; }
            string[] strReturn = new string[wordCount];
            for (Int32 i7 = (0); i7 < strReturn.Length; i7++)
            {
                strReturn[i7] = "";
            }

            Int32 PhraseLength = phrase.Length;

            string str1;
            // i2 counts the characters of the current piece. Starting at -1 and resetting to -1
            // after each divider makes it equal i6 - arrayIndex at the next divider, so the
            // Substring leaves the divider out.
            int i2 = -1;
            int arrayIndex = 0;
            i = 0;
            int i6;
            for (i6 = 0; i6 < PhraseLength; i6++)
            {
                i2 = i2 + 1;
                if (phrase.Substring(i6, 1).Contains(divider))
                {
                    if (i2 >= 0)
                    {
                        str1 = phrase.Substring(arrayIndex, i2);
                        strReturn[i] = str1;
                        strReturn[i] = strReturn[i].Trim();
                        i = (short)(i + 1);
                    }
                    if (i == CountWords(phrase, divider))
                    {
                        return strReturn;
                    }
                    else
                    {
                        arrayIndex = i6 + 1;
                        i2 = -1;
                    }
                }
            }
            // The text after the last divider becomes the final entry; i2 + 1 is its length up to
            // the end of the phrase.
            if (phrase.Length > 0)
            {
                strReturn[i] = phrase.Substring(arrayIndex, i2 + 1).Trim();
            }
            return strReturn;
        }

        /// <summary>
        /// Splits on spaces. Unlike the divider overload, entries are not trimmed and runs of
        /// spaces produce no empty entries.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "") { return new string[0]; }
            Int32 PhraseLength = phrase.Length;

            string[] strReturn = new string[CountWords(phrase)];
            string str1;
            int i2 = 0;
            int arrayIndex = 0;
            int i = 0;
            int i6;
            // Scanning starts at index 1. After a space, i2 is reset to -1, so a second space
            // right after it gives i2 == 0 and is skipped.
            for (i6 = 1; i6 < PhraseLength; i6++)
            {
                i2 = i2 + 1;
                if (phrase.Substring(i6, 1).Contains(" "))
                {
                    if (i2 != 0)
                    {
                        str1 = phrase.Substring(arrayIndex, i2);
                        strReturn[i] = str1;
                        i = i + 1;
                    }
                    if (i == CountWords(phrase))
                    {
                        return strReturn;
                    }
                    else
                    {
                        arrayIndex = i6 + 1;
                        i2 = -1;
                    }
                }
            }
            str1 = phrase.Substring(arrayIndex, i2 + 1);
            strReturn[i] = str1;
            // CountWords counts every space, so the array can be longer than the number of words
            // found, and the resize trims it. Example "a  b": CountWords gives 3, the loop stores
            // "a", the tail adds "b", and the result is ["a", "b"].
            Array.Resize(ref strReturn, i + 1);
            return strReturn;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and falls back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0) { return UserAccess.None; }
            else if (i == 1) { return UserAccess.Limited; }
            else if (i == 2) { return UserAccess.Full; }
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Number of ';' characters in the trimmed phrase plus one; this sizes the array
        /// GetServerStringArray returns.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            Int32 PhraseLength = phrase.Length;
            short counter = 0;
            int i;
            for (i = 0; i < PhraseLength; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    counter = (Int16)(counter + 1);
                }
            }
            return counter + 1;
        }

        /// <summary>
        /// Splits phrase on ";" into CountServerStrings(phrase) entries, trimming each one.
        /// Whitespace-only input gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "") { return new string[0]; }
            Int32 PhraseLength = phrase.Length;

            string[] strReturn = new string[CountServerStrings(phrase)];
            string str1;
            int i2 = 0;
            int arrayIndex = 0;
            int i = 0;
            int i6;
            // Unlike GetWords(phrase), empty pieces are kept. i2 is never negative at a ';', so
            // "a;;b" gives ["a", "", "b"].
            for (i6 = 1; i6 < PhraseLength; i6++)
            {
                i2 = i2 + 1;
                if (phrase.Substring(i6, 1).Contains(";"))
                {
                    if (i2 >= 0)
                    {
                        str1 = phrase.Substring(arrayIndex, i2);
                        strReturn[i] = str1;
                        strReturn[i] = strReturn[i].Trim();
                        i = i + 1;
                    }
                    if (i == CountServerStrings(phrase))
                    {
                        return strReturn;
                    }
                    else
                    {
                        arrayIndex = i6 + 1;
                        i2 = -1;
                    }
                }
            }
            // The remaining text after the last ';' becomes the final entry.
            str1 = phrase.Substring(arrayIndex, i2 + 1);
            strReturn[i] = str1.Trim();
            return strReturn;
        }
    }
}
