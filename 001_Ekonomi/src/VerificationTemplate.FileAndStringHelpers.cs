/*
 * Gives a WinForms form a set of helpers for its files, numbers, lists and text. The header checks
 * open a binary file and compare its first length-prefixed string with an expected word, and
 * SaveFileSettings writes two strings in a fixed order to Ekonomi.bin under mainDirectory. GetLuhn
 * computes a mod-10 check digit that CheckLuhn accepts, and CreateOCR assembles a reference number
 * from the form's ocr settings and ends it with GetLuhn. SortListView and SortComboBox insert each
 * entry into a buffer of placeholder slots, ordering through CompareStrings after rewriting
 * decimal separators to the form's strDecimal. The splitting helpers size their arrays from the
 * matching count helper before filling them.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Data.SqlClient;
using System.Security.Cryptography;
using BarcodeLib;

namespace Ekonomi
{
    public partial class VerificationTemplate : Form
    {
        /// <summary>
        /// Returns true only when the file opens and its first string, read in BinaryReader's
        /// length-prefixed format, equals "Users" exactly. A missing, locked, empty or truncated
        /// file raises an exception that the catch turns into false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fstream = null;
            try
            {
                fstream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fstream);
                if (br.ReadString() != "Users")
                {
                    fstream.Close();
                    return false;
                }
                fstream.Close();
            }
            catch (Exception)
            {
                // The FileStream constructor may have thrown before fstream was assigned, so Close
                // can fail on null here; the inner catch keeps that from escaping and the method
                // still returns false.
                try
                {
                    fstream.Close();
                }
                catch (Exception)
                { }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Works like LoadUsersTest but checks only the first eight characters, so a header such as
        /// "Settings2" also passes. A header shorter than eight characters makes Substring throw,
        /// which the catch turns into false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fstream = null;
            try
            {
                fstream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fstream);
                if (br.ReadString().Substring(0, 8) != "Settings")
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
                    fstream.Close();
                }
                catch (Exception)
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
        /// Creates or truncates Ekonomi.bin and writes useAdvancedFileSettings as the text "True"
        /// or "False", then fileNameFileSettings, each as a length-prefixed string; a reader must
        /// take them back in this order. The stream is opened outside the try, so failure to create
        /// the file reaches the caller as an exception instead of false.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fstream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fstream);
            try
            {
                Boolean a = useAdvancedFileSettings;
                bw.Write(a.ToString());
                bw.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            // Closing the stream flushes its buffered bytes to the file, so the written settings
            // are complete only after this call.
            fstream.Close();
            return true;
        }
        /// <summary>
        /// Builds name plus extension. Examples: ("report.old.doc", ".pdf", true) gives
        /// "report.pdf", and with false gives "report.old.doc.pdf". A null or empty name gives "",
        /// and a null or empty extension returns the name unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            int j;
            if (fileName == "" || fileName == null) return "";
            if (extension == "" || extension == null) return fileName;
            // Removing every dot lets callers pass "pdf" or ".pdf" with the same result; the
            // single dot is added back on return.
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot in the whole string, so everything after it is dropped,
                // including any dot that sits in a directory part.
                for (j = 0; j < fileName.Length; j++)
                {
                    if (fileName.Substring(j, 1) == ".")
                    {
                        fileName = fileName.Substring(0, j);
                        break;
                    }
                }
            }
            return fileName + "." + extension;
        }
        /// <summary>
        /// Validates a mod-10 (Luhn) number after removing dashes and spaces. Digits are weighted
        /// 1, 2, 1, 2 from the right, a weighted value above 9 has 9 subtracted, and the sum must
        /// end in 0. Example: "18" gives 8*1 + 1*2 = 10, so true. Any other character makes
        /// Convert.ToInt16 throw and the result false; an empty string sums to 0 and gives true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            int i, dbcValue = 0, dbcCalc = 0;
            int dblLen;
            int intSiffer;
            // dbcValue is the current weight; it alternates between 1 and 2 by stepping to 3 and
            // resetting to 1.
            dbcValue = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            dblLen = strValue.Length;
            for (i = dblLen; i > 0; i--)
            {
                try
                {
                    intSiffer = Convert.ToInt16(strValue.Substring(i - 1, 1)) * dbcValue;
                }
                catch (Exception)
                {
                    return false;
                }
                // For weight 2 the product is at most 18, and subtracting 9 equals adding its two
                // digits, e.g. 16 gives 7.
                if (intSiffer > 9)
                    dbcCalc += (intSiffer - 9);
                else
                    dbcCalc += intSiffer;
                dbcValue = dbcValue + 1;
                if (dbcValue == 3) dbcValue = 1;
            }

            if (Convert.ToString(dbcCalc).EndsWith("0"))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Computes the check digit that, appended to the input, makes CheckLuhn succeed. Weights
        /// start at 2 because the rightmost given digit sits second from the right once the check
        /// digit is added. Example: "1" gives 1*2 = 2, so 10 - 2 = 8, and CheckLuhn("18") is true.
        /// A non-digit character returns "E"; an empty string returns "0".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int i, dblLen;
            Int16 dbcValue = 0, dbcCalc = 0, intSiffer;
            string strCheck;
            dbcValue = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            dblLen = strValue.Length;
            for (i = dblLen; i > 0; i--)
            {
                try
                {
                    intSiffer = (Int16)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * dbcValue);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (intSiffer > 9)
                    dbcCalc += (Int16)(intSiffer - 9);
                else
                    dbcCalc += intSiffer;
                dbcValue = (Int16)(dbcValue + 1);
                if (dbcValue == 3) dbcValue = 1;
            }
            // Only the last digit of the sum matters: a sum of 34 gives 10 - 4 = 6, and a sum
            // ending in 0 gives 10, which is mapped to 0.
            strCheck = Convert.ToString(dbcCalc);
            strValue = strCheck.Substring(strCheck.Length - 1, 1);
            dbcValue = (Int16)(10 - Convert.ToInt16(strValue));
            if (dbcValue == 10) dbcValue = 0;
            return Convert.ToString(dbcValue);
        }
        /// <summary>
        /// Reorders the rows by the text in column indexColumn (0 is the item's own Text) with an
        /// insertion sort: each row is written into the first buffer slot it sorts before, shifting
        /// later slots down, or else into the first empty slot. Equal values move past each other,
        /// so rows with the same key keep their original relative order in both directions. The
        /// number of comparisons grows with the square of the row count.
        /// </summary>
        private void SortListView(ListView listView, Int16 indexColumn, bool ascending)
        {
            int i, j, k, m;
            ListViewItem[] items;
            int listViewItemCount = listView.Items.Count;
            if (listViewItemCount < 1) return;
            string string1, string2;
            // The buffer's layout is taken from the first row; CloneListViewItem ignores
            // exceptions, so a row with fewer subitems is copied only as far as it goes.
            Int16 subItemCount = (Int16)listView.Items[0].SubItems.Count;
            bool CompareAsDouble = true;
            bool CompareAsDate = true;
            // Turning off the control's own sorting keeps it from reordering the rows when they
            // are added back at the end.
            listView.Sorting = System.Windows.Forms.SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            // Placeholder text that marks a buffer slot as still empty, so column text must not be
            // exactly "%&" or its slot is taken for an empty one.
            string descendingCheck = "%&";
            items = new ListViewItem[listViewItemCount];
            for (j = 0; j < listViewItemCount; j++)
            {
                // A new ListViewItem already has one subitem for its Text, so each buffer item
                // ends with one more subitem than the source rows; CloneListViewItem's loop bound
                // relies on that extra slot.
                items[j] = new ListViewItem();
                items[j].Text = descendingCheck;
                for (k = subItemCount; k > 0; k--)
                {
                    items[j].SubItems.Add(descendingCheck);
                }
            }
            // These counters allow up to two values that fail to parse; the third failure switches
            // number or date comparison off for the rest of the sort.
            int ascendingForDoubleCounter = 0;
            int ascendingForDateCounter = 0;
            for (i = 0; i < listViewItemCount; i++)
            {
                for (j = 0; j < listViewItemCount; j++)
                {
                    // Swapping the operands for descending order lets the same "less than zero"
                    // test below mean "the source row goes before this slot" in both directions.
                    if (ascending == true)
                    {
                        string1 = listView.Items[i].SubItems[indexColumn].Text;
                        string2 = items[j].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        string2 = listView.Items[i].SubItems[indexColumn].Text;
                        string1 = items[j].SubItems[indexColumn].Text;
                    }
                    string string3 = items[j].SubItems[indexColumn].Text;
                    if (CompareAsDouble == true)
                    {
                        try
                        {
                            // string1 and string2 have their decimal separator changed to match
                            // strDecimal.
                            if (strDecimal == ".")
                            {
                                string1 = string1.Replace(",", ".");
                                string2 = string2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                string1 = string1.Replace(".", ",");
                                string2 = string2.Replace(".", ",");
                            }
                            // The row's own value (string1 when ascending, string2 otherwise) is
                            // test-parsed only on the first slot, so each row is checked once,
                            // using the current culture. The rewritten strings are also what
                            // CompareStrings receives for its date and text fallbacks.
                            if (j == 0)
                                Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch (Exception)
                        {
                            ascendingForDoubleCounter = ascendingForDoubleCounter + 1;
                            CompareAsDouble = ascendingForDoubleCounter <= 2 ? CompareAsDouble : false;
                        }
                    }
                    // Date detection tests the same row value once per row, independently of the
                    // number test, and lets CompareStrings order date text by date when number
                    // parsing fails.
                    if (CompareAsDate == true && j == 0)
                    {
                        try
                        {
                            DateTime date1 = Convert.ToDateTime(ascending ? string1 : string2);
                        }
                        catch (Exception)
                        {
                            ascendingForDateCounter = ascendingForDateCounter + 1;
                            CompareAsDate = ascendingForDateCounter <= 2 ? CompareAsDate : false;
                        }
                    }
                    // Inserting before an occupied slot moves slots j to the end down one place,
                    // copying from the bottom up so no text is overwritten before it is copied;
                    // the last slot is still empty while rows remain, so nothing placed is lost.
                    if (CompareStrings(string1, string2, CompareAsDouble, CompareAsDate) < 0 && string3 != descendingCheck)
                    {
                        for (m = (listViewItemCount - 1); m > j; --m)
                        {
                            CloneListViewItem(items[m], items[m-1]);
                        }
                        CloneListViewItem(items[j], listView.Items[i]);
                        // Setting j past the end ends the inner loop, so each source row is placed
                        // exactly once.
                        j = listViewItemCount + 1;
                    }
                    else if (string3 == descendingCheck)
                    {
                        CloneListViewItem(items[j], listView.Items[i]);
                        j = listViewItemCount + 1;
                    }
                }
            }
            // The buffer items replace the originals; only Text and subitem texts were copied, so
            // other item properties such as Tag or Checked are not carried over.
            listView.Items.Clear();
            for (i = 0; i < listViewItemCount; i++)
            {
                listView.Items.Add(items[i]);
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Copies texts from item2 into item1, target first. The loop stops at item1.SubItems.Count
        /// - 1 because buffer items carry one extra subitem beyond the source row's; any exception,
        /// such as from a shorter source row, is ignored and leaves the rest of item1 unchanged.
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
            { }
        }
        /// <summary>
        /// If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private Int16 CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double d1 = Convert.ToDouble(string1);
                    double d2 = Convert.ToDouble(string2);
                    if (d1 < d2) return -1;
                    else if (d1 > d2) return 1;
                    else return 0;
                }
                catch (Exception)
                {
                }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);
                    if (date1 < date2) return -1;
                    else if (date1 > date2) return 1;
                    else return 0;
                }
                catch (Exception)
                { }
            }
            // String.Compare is culture-aware text comparison, so "10" sorts before "9" here while
            // the number step puts it after; the sorts use only the sign of the result.
            return (Int16)String.Compare(string1, string2);
        }
        /// <summary>
        /// Same chain without the date step: numbers when tryDouble is set, and plain text
        /// otherwise or when parsing fails.
        /// </summary>
        private Int16 CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Tests strCheck against a list of patterns separated by ";" or "|", where "%" at the
        /// start or end is a wildcard. Example: "Invoice 2020" against "Inv%;%2020" matches through
        /// the first pattern's prefix test. A blank strCheck or a blank pattern list gives false;
        /// comparisons are case-sensitive and both sides are trimmed.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!strSubStrings.Trim().Equals("") && !strCheck.Trim().Equals(""))
            {
                strCheck = strCheck.Trim();
                int a, i, j;
                Int16 dblCounter = 0, PositionLow = 0;
                string[] allSubStrings;
                int NoOfSubStrings = 1;
                // Counting stops before the last character, so a trailing separator adds no entry:
                // "a;" and "a" both size the array at one.
                for (j = 0; j < strSubStrings.Length - 1; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|") NoOfSubStrings++;
                }
                allSubStrings = new string[NoOfSubStrings];
                for (j = 0; j < allSubStrings.Length; j++)
                {
                    allSubStrings[j] = "";
                }
                // The two extra separators make sure the last pattern is terminated, since the
                // scan below stops one character before the end and would miss a single trailing
                // one.
                strSubStrings = strSubStrings + ";;";
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        allSubStrings[dblCounter] = strSubStrings.Substring(PositionLow, i - (PositionLow)).Trim();
                        PositionLow = (Int16)(i + 1);
                        dblCounter = (Int16)(dblCounter + 1);
                        // Stopping when the array is full discards the appended terminators and
                        // any empty pieces they would produce.
                        if (dblCounter == allSubStrings.Length) break;
                    }
                }
                for (a = 0; a < allSubStrings.Length; a++)
                {
                    // A lone "%" matches any non-blank strCheck.
                    if (allSubStrings[a] == "%")
                    {
                        return true;
                    }
                    else if (allSubStrings[a].Replace("%", "").Length > 0 && allSubStrings[a].Replace("%", "").Length <= strCheck.Length)
                    {
                        // Without a wildcard the pattern must equal strCheck; with "%" at both
                        // ends it must occur anywhere in strCheck, with a trailing "%" it must
                        // start strCheck, and with a leading "%" it must end it. A "%" only in the
                        // middle fits none of these branches and never matches.
                        if (allSubStrings[a].Contains("%") == false && allSubStrings[a] == strCheck)
                        {
                            return true;
                        }
                        else if (allSubStrings[a].Substring(allSubStrings[a].Length - 1, 1) == "%" && allSubStrings[a].Substring(0, 1) == "%")
                        {
                            allSubStrings[a] = allSubStrings[a].Substring(1, allSubStrings[a].Length - 2);
                            if (strCheck.Contains(allSubStrings[a]) || strCheck == allSubStrings[a])
                            {
                                return true;
                            }
                        }
                        else if (allSubStrings[a].Substring(allSubStrings[a].Length - 1, 1) == "%")
                        {
                            allSubStrings[a] = allSubStrings[a].Substring(0, allSubStrings[a].Length - 1);
                            if (allSubStrings[a].Length <= strCheck.Length)
                            {
                                string checkString = allSubStrings[a];
                                if (strCheck.Substring(0, checkString.Length) == checkString)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (allSubStrings[a].Substring(0, 1) == "%")
                        {
                            allSubStrings[a] = allSubStrings[a].Substring(1, allSubStrings[a].Length - 1);
                            if (allSubStrings[a].Length <= strCheck.Length)
                            {
                                string checkString = allSubStrings[a];
                                if (strCheck.Substring(strCheck.Length - allSubStrings[a].Length, checkString.Length) == checkString)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Builds a reference number from up to three parts placed by their order settings 1, 2 and
        /// 3; a part with any other order value is left out, and parts sharing a value follow
        /// customer, bill, organisation order. The result is padded to minimumOcrNumber and cut to
        /// maximumOcrNumber, then its last two characters are replaced by a length digit and a
        /// GetLuhn check digit. Returns "0" when ocrUse is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }
            string tempCalc = "";
            if (ocrCustomerNumberOrder == 1)
            {
                tempCalc = tempCalc + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                tempCalc = tempCalc + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                tempCalc = tempCalc + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                tempCalc = tempCalc + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                tempCalc = tempCalc + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                tempCalc = tempCalc + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                tempCalc = tempCalc + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                tempCalc = tempCalc + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                tempCalc = tempCalc + organisationNumber;
            }
            // Padding first takes leading characters of fillOcrNumber, as many as are missing or
            // as many as the fill string has, whichever is fewer.
            if (tempCalc.Length < minimumOcrNumber)
            {
                Int16 minLength = (Int16)(minimumOcrNumber - tempCalc.Length);
                if (minLength > fillOcrNumber.Length)
                {
                    minLength = (Int16)fillOcrNumber.Length;
                }
                tempCalc = tempCalc + fillOcrNumber.Substring(0, minLength);
            }
            // Any shortfall left after the fill string is made up with zeros.
            if (tempCalc.Length < minimumOcrNumber)
            {
                string extraZeros = "0000000000000000000000000000000000000000";
                tempCalc = tempCalc + extraZeros.Substring(0, minimumOcrNumber - tempCalc.Length);
            }
            if (tempCalc.Length > maximumOcrNumber)
            {
                tempCalc = tempCalc.Substring(0, maximumOcrNumber);
            }
            // Two characters are dropped and two added, so the final length equals the current one
            // and the length digit describes the returned number; for a length of 10 to 99 the
            // units digit is used. Example: "1234567890" has length 10, becomes "123456780", and
            // GetLuhn appends 6, giving "1234567806".
            string checkNo = Convert.ToString(tempCalc.Length);
            if (checkNo.Length > 1) checkNo = checkNo.Substring(1, 1);
            tempCalc = tempCalc.Substring(0, tempCalc.Length - 2);
            tempCalc = tempCalc + checkNo;
            return tempCalc + GetLuhn(tempCalc);
        }
        /// <summary>
        /// Strips characters from a path or name. Single quotes and asterisks are always removed;
        /// with fileName set, ":", both slashes, "?", double quotes, "&lt;", "&gt;" and "|" also
        /// go, so the result cannot span directories. Example: "a/b:c?.txt" with fileName true
        /// gives "abc.txt".
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");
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
        /// Returns true at once for an existing directory. Otherwise, with createPath set, it asks
        /// whether to create the directory and returns true only on yes and successful creation;
        /// without createPath it reports the path as invalid and returns false. selectedLanguage
        /// picks the message text, any code other than the four tested falls to the last one, and
        /// GetMessageTitle supplies each caption.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path)) return true;
            string strMessage;
            string strCaption;
            if (createPath == true)
            {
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
                strCaption = GetMessageTitle(strMessage);
                // Only this question box is shown with the form as owner; the notices use the
                // overload without an owner.
                if (MessageBox.Show(this, strMessage, strCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                else
                {
                    try
                    {
                        // CreateDirectory also creates any missing parent directories.
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception)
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
                        strCaption = GetMessageTitle(strMessage);
                        MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            }
            else
            {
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
                strCaption = GetMessageTitle(strMessage);
                MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        /// <summary>
        /// Counterpart of ValidPath with no dialogs: it creates the directory, including missing
        /// parents, without asking, and turns any failure into false.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path)) return true;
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
        /// Sorts the combo box items by the same buffer insertion as SortListView, here on an array
        /// of strings, with the same "%&amp;" placeholder, the same two-failure allowance for
        /// number detection and the same tie handling. Comparison goes through the three-argument
        /// CompareStrings. Items are put back as their ToString() text, so objects in the list are
        /// replaced by strings, while the decimal-separator rewrite affects only the compared
        /// copies.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, Boolean ascending)
        {
            int j, k;
            string[] items;
            Int16 m = (Int16)comboBox.Items.Count;
            if (m < 1) return;
            string string1, string2;
            bool CompareAsDouble = true;
            bool CompareAsDate = true;
            string descendingCheck = "%&";
            items = new string[m];
            for (j = 0; j < m; j++)
            {
                items[j] = descendingCheck;
            }
            int ascendingForDoubleCounter = 0;
            int ascendingForDateCounter = 0;
            for (int i = 0; i < m; i++)
            {
                for (j = 0; j < m; j++)
                {
                    if (ascending == true)
                    {
                        string1 = comboBox.Items[i].ToString();
                        string2 = items[j];
                    }
                    else
                    {
                        string2 = comboBox.Items[i].ToString();
                        string1 = items[j];
                    }
                    string string3 = items[j];
                    if (CompareAsDouble == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                string1 = string1.Replace(",", ".");
                                string2 = string2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                string1 = string1.Replace(".", ",");
                                string2 = string2.Replace(".", ",");
                            }
                            if (j == 0)
                                Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch (Exception)
                        {
                            ascendingForDoubleCounter = ascendingForDoubleCounter + 1;
                            CompareAsDouble = ascendingForDoubleCounter <= 2 ? CompareAsDouble : false;
                        }
                    }
                    if (CompareAsDate == true)
                    {
                        try
                        {
                            DateTime date1 = Convert.ToDateTime(string1);
                        }
                        catch (Exception)
                        {
                            ascendingForDateCounter = ascendingForDateCounter + 1;
                            CompareAsDate = ascendingForDateCounter <= 2 ? CompareAsDate : false;
                        }
                    }
                    if (CompareStrings(string1, string2, CompareAsDouble) < 0 && string3 != descendingCheck)
                    {
                        // Shifting is plain array assignment from the bottom up; the last slot is
                        // still empty while rows remain to be placed.
                        for (k = (m - 1); k > j; --k)
                        {
                            items[k] = items[k - 1];
                        }
                        items[j] = comboBox.Items[i].ToString();
                        j = m + 1;
                    }
                    else if (string3 == descendingCheck)
                    {
                        items[j] = comboBox.Items[i].ToString();
                        j = m + 1;
                    }
                }
            }
            comboBox.Items.Clear();
            for (int i = 0; i < (Int16)(m); i++)
            {
                comboBox.Items.Add(items[i]);
            }
        }
        /// <summary>
        /// Counts pieces as dividers plus one in the trimmed phrase; divider is compared with
        /// single characters, so it is counted only if it is one character long. Example: "a;b;;c"
        /// has three dividers and gives 4, and an empty phrase gives 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int i, wordNo;
            int textLen = phrase.Length;
            wordNo = 0;
            for (i = 0; i < textLen; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                    wordNo = wordNo + 1;
            }
            return (wordNo + 1);
        }
        /// <summary>
        /// Counts spaces plus one, so each space in a run counts: "a  b" gives 3. Only a blank
        /// phrase gives 0.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "") return 0;
            int i, wordNo;
            int textLen = phrase.Length;
            wordNo = 0;
            for (i = 0; i < textLen; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                    wordNo = wordNo + 1;
            }
            return (wordNo + 1);
        }
        /// <summary>
        /// Splits on a single-character divider. Example: "a;b;c" gives {"a","b","c"}. Two dividers
        /// in a row give an empty entry. Every piece is trimmed.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // The array is sized from CountWords, which is at least 1, so the result has one entry
            // per divider plus one. Example: "a;" gives {"a", ""} and "" gives {""}.
            phrase = phrase.Trim();
            string[] folderPath;
            int i, j;
            int wordNumber;
            short noOfWords;
            int k, w;
            wordNumber = 0;
            noOfWords = (Int16)CountWords(phrase, divider);
            if (noOfWords == 0)
            {
                string[] word = new string[1]; word[0] = "";
                return word;
            }
            folderPath = new string[noOfWords];
            for (k = 0; k < folderPath.Length; k++)
            {
                folderPath[k] = "";
            }
            j = -1;
            w = 0;
            for (i = 0; i < phrase.Length; i++)
            {
                // j counts characters since the last divider, so at a divider it is the length of
                // the piece starting at w. Example: in "a ; b" the divider at index 2 gives
                // Substring(0, 2) = "a ", trimmed to "a".
                j = j + 1;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (j >= 0)
                    {
                        folderPath[wordNumber] = phrase.Substring(w, j);
                        folderPath[wordNumber] = folderPath[wordNumber].Trim();
                        wordNumber = wordNumber + 1;
                    }
                    if (wordNumber == CountWords(phrase, divider))
                        return folderPath;
                    w = i + 1;
                    j = -1;
                }
            }
            // After the last divider, the remaining j + 1 characters from w form the final piece;
            // for a trailing divider that is the empty string.
            if (phrase.Length > 0)
            {
                folderPath[(Int16)wordNumber] = phrase.Substring(w, j + 1).Trim();
            }
            return folderPath;
        }
        /// <summary>
        /// Splits the trimmed phrase on spaces. Runs of spaces give no empty words: the array is
        /// first sized by CountWords, which counts every space, then resized to the words found.
        /// Example: "a  b" is sized 3 and returned as {"a", "b"}. A blank phrase gives an empty
        /// array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int i, j, wordNumber;
            string[] words = new string[CountWords(phrase)];
            i = 0;
            int wordStart = 0;
            wordNumber = 0;
            // The scan starts at index 1 because a trimmed phrase cannot start with a space. i
            // grows with each character, so at a space it equals the length of the word before it;
            // after a space it restarts at -1, so a second space in a row sees i == 0 and stores
            // nothing.
            for (j = 1; j < phrase.Length; j++)
            {
                i = i + 1;
                if (phrase.Substring(j, 1).Contains(" "))
                {
                    if (i != 0)
                    {
                        words[wordNumber] = phrase.Substring(wordStart, i);
                        wordNumber = wordNumber + 1;
                    }
                    if (wordNumber == CountWords(phrase))
                        return words;
                    wordStart = j + 1;
                    i = -1;
                }
            }
            // The last word runs from wordStart for i + 1 characters; for "ab cd" that is
            // Substring(3, 2) = "cd".
            words[wordNumber] = phrase.Substring(wordStart, i + 1);
            Array.Resize(ref words, wordNumber + 1);
            return words;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(Int16 i)
        {
            if (i == 0) return UserAccess.None;
            else if (i == 1) return UserAccess.Limited;
            else if (i == 2) return UserAccess.Full;
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;
        }
        /// <summary>
        /// Counts ";"-separated entries as separators plus one; a blank phrase still gives 1, which
        /// is why GetServerStringArray checks for blank input first.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i, wordNo;
            int textLen = phrase.Length;
            wordNo = 0;
            for (i = 0; i < textLen; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                    wordNo = wordNo + 1;
            }
            return (wordNo + 1);
        }
        /// <summary>
        /// Splits a ";"-separated list of server strings. Every entry is trimmed. A blank input
        /// gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Unlike the space splitter, empty entries are kept: "a;;b" gives {"a", "", "b"} and
            // "a;" gives {"a", ""}. At each ";" the text from wordStart for i characters is
            // stored, then i restarts at -1, so an immediately following ";" stores an empty
            // string.
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            int i, wordNumber;
            string[] words = new string[CountServerStrings(phrase)];
            i = 0;
            int j = 0;
            int wordStart = 0;
            wordNumber = 0;
            for (j = 1; j < phrase.Length; j++)
            {
                i = i + 1;
                if (phrase.Substring(j, 1).Contains(";"))
                {
                    if (i >= 0)
                    {
                        words[wordNumber] = phrase.Substring(wordStart, i);
                        words[wordNumber] = words[wordNumber].Trim();
                        wordNumber = wordNumber + 1;
                    }
                    if (wordNumber == CountServerStrings(phrase))
                        return words;
                    wordStart = j + 1;
                    i = -1;
                }
            }
            words[wordNumber] = phrase.Substring(wordStart, i + 1).Trim();
            return words;
        }
    }
}
