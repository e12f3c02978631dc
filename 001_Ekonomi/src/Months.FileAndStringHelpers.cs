/*
 * Supplies the form's helper routines: probing binary files for a leading marker string, saving
 * settings, fixing file names and paths, Luhn check digits, OCR payment references, sorting
 * ListView and ComboBox contents, '%' wildcard matching and splitting delimited text. Both sorts
 * insert items into a marker-filled array and compare through CompareStrings, which tries numbers,
 * then dates, then text. CreateOCR builds its digits from the ocr* fields and ends with GetLuhn,
 * whose weights pair with CheckLuhn so a value plus its GetLuhn digit passes the check. Form
 * fields such as strDecimal, selectedLanguage and mainDirectory are read throughout.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
    public partial class Months : Form
    {
        /// <summary>
        /// Returns true only when the file opens for reading and its first length-prefixed string,
        /// as BinaryReader.ReadString reads it, is exactly "Users". A missing file, a file too
        /// short to hold the string or any read error gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(fileStream).ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor threw, fileStream is still null and Close throws
                // in turn; the inner catch absorbs that so the method still returns false.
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

        /// <summary>
        /// Same probe as LoadUsersTest, but only the first eight characters of the leading string
        /// must be "Settings", so longer markers that start with it pass. A leading string under
        /// eight characters makes Substring throw, which the catch turns into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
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
        /// Overwrites Ekonomi.bin with two length-prefixed strings: the flag as "True" or "False",
        /// then fileNameFileSettings. Anything reading the file must take them in that order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // mainDirectory is joined without a separator, so it needs to end with one for the
            // file to land inside that directory.
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            try
            {
                bool flag = useAdvancedFileSettings;
                binaryWriter.Write(flag.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Returns fileName with the extension appended. Dots in the extension are removed first,
        /// so ".pdf" and "pdf" act the same. With removeOtherExtensions set, everything from the
        /// first dot of fileName on is dropped before appending: "report.old.txt" with "pdf" gives
        /// "report.pdf", and without the flag it gives "report.old.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string @extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool flag = true;
            // An empty name yields "" rather than ".ext", and an empty extension returns the name
            // untouched.
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(@extension))
            {
                return fileName;
            }
            @extension = @extension.Replace(".", "");
            if (removeOtherExtensions == flag)
            {
                int startIndex = 0;
                if (startIndex < fileName.Length)
                {
                    // Scans for the first dot. Reaching the end without one means there is nothing
                    // to strip, so the extension is appended to the full name.
                    while (fileName.Substring(startIndex, 1) != ".")
                    {
                        startIndex++;
                        if (startIndex >= fileName.Length)
                        {
                            return string.Concat(fileName, ".", @extension);
                        }
                    }
                    fileName = fileName.Substring(0, startIndex);
                }
            }
            return string.Concat(fileName, ".", @extension);
        }

        /// <summary>
        /// Validates a digit string by the Luhn rule: weights 1 and 2 alternate from the rightmost
        /// digit, two-digit products have 9 subtracted, and the total must end in 0. Dashes and
        /// spaces are ignored, so "1-8" and "18" both pass (8×1 + 1×2 = 10). Any other non-digit
        /// character makes the parse throw and the result is false; an empty string sums to 0 and
        /// passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            bool flag = true;
            int num = 1;
            short num2 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;
            for (int i = length; i > 0; i--)
            {
                short num3;
                try
                {
                    num3 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num);
                }
                catch (Exception)
                {
                    return false;
                }
                if (num3 > 9)
                {
                    num2 = (short)((int)num2 + (int)num3 - 9);
                }
                else
                {
                    num2 = (short)((int)num3 + (int)num2);
                }
                num++;
                // Wraps the weight back to 1 after 2, giving the 1, 2, 1, 2 pattern counted from
                // the right.
                num = (num == 3) ? 1 : num;
            }
            // Checking the last character of the decimal text is the same as testing total mod 10
            // for this non-negative sum.
            return Convert.ToString(num2).EndsWith("0") == flag;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. Weights start at 2 on the rightmost
        /// digit because the appended digit will take the weight-1 position. For "1": 1×2 = 2, so
        /// the digit is 8, and "18" then passes CheckLuhn. Returns "E" if any character other than
        /// digits, dashes and spaces is present.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int num = 2;
            short num2 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int length = strValue.Length;
            for (int i = length; i > 0; i--)
            {
                short num3;
                try
                {
                    num3 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (num3 > 9)
                {
                    num2 = (short)((int)num2 + (int)num3 - 9);
                }
                else
                {
                    num2 = (short)((int)num3 + (int)num2);
                }
                num++;
                num = (num == 3) ? 1 : num;
            }
            string text = Convert.ToString(num2);
            string text2 = text.Substring(text.Length - 1, 1);
            // Subtracting the total's last digit from 10 gives the amount that lifts the total to
            // the next multiple of ten. A result of 10 means the total already ends in 0, so the
            // digit becomes 0.
            num2 = (short)(10 - Convert.ToInt16(text2));
            num2 = ((num2 == 10) ? ((short)0) : num2);
            return Convert.ToString(num2);
        }

        /// <summary>
        /// Re-orders listView by insertion into a new array. Each existing item goes before the
        /// first filled slot it compares below (ascending) or above (descending), or into the first
        /// slot still holding the marker. Equal keys keep their original order, because an item
        /// only goes before a strictly greater slot. The work is quadratic in the item count, and
        /// indexColumn must exist on every item.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag = true;
            int i = listView.Items.Count;
            if (i >= 1)
            {
                short num = (short)listView.Items[0].SubItems.Count;
                bool flag2 = true;
                bool flag3 = true;
                // Turns off the control's own sorting so re-adding the items at the end keeps the
                // order computed here.
                listView.Sorting = System.Windows.Forms.SortOrder.None;
                Cursor = Cursors.WaitCursor;
                // Marker text that flags an empty slot in sortArray; any slot whose sort column
                // holds it counts as empty.
                string text = "%&";
                ListViewItem[] sortArray = new ListViewItem[i];
                int k = 0;
                if (k < i)
                {
                    do
                    {
                        sortArray[k] = new ListViewItem();
                        sortArray[k].Text = text;
                        // Each placeholder gets one more subitem than the first list item has. A
                        // new ListViewItem already holds one subitem for its own Text, and
                        // CloneListViewItem copies all but the last.
                        for (int l = num; l > 0; l--)
                        {
                            sortArray[k].SubItems.Add(text);
                        }
                        k++;
                    }
                    while (k < i);
                }
                int num2 = 0;
                int num3 = 0;
                for (int j = 0; j < i; j++)
                {
                    for (int m = 0; m < i; m++)
                    {
                        string stringToCompare;
                        string stringToRefer;
                        // Descending order comes from swapping the two operands, so the same
                        // less-than test inserts an item before any slot smaller than it.
                        if (ascending == flag)
                        {
                            stringToCompare = listView.Items[j].SubItems[(int)indexColumn].Text;
                            stringToRefer = sortArray[m].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            stringToRefer = listView.Items[j].SubItems[(int)indexColumn].Text;
                            stringToCompare = sortArray[m].SubItems[(int)indexColumn].Text;
                        }
                        string text2 = sortArray[m].SubItems[(int)indexColumn].Text;
                        if (flag2 == flag)
                        {
                            try
                            {
                                // Both values being compared are normalized to the current
                                // decimal separator, before the number test.
                                if (strDecimal == ".")
                                {
                                    stringToCompare = stringToCompare.Replace(",", ".");
                                    stringToRefer = stringToRefer.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    stringToCompare = stringToCompare.Replace(".", ",");
                                    stringToRefer = stringToRefer.Replace(".", ",");
                                }
                                // The source value is test-parsed only against the first slot, so
                                // each item counts at most once toward the failure tally.
                                if (m == 0)
                                    Convert.ToDouble(ascending ? stringToCompare : stringToRefer);
                            }
                            catch (Exception)
                            {
                                num2++;
                                // Number comparison is dropped for the rest of the sort after the
                                // third item that fails to parse. Until then, CompareStrings still
                                // falls back pair by pair when a parse fails; a column of names,
                                // for example, switches to text after three items.
                                flag2 = num2 > 2 ? false : flag2;
                            }
                        }
                        // Date comparison follows the same rule: the source value is test-parsed
                        // once per item, and date comparison is disabled after the third failure.
                        if (flag3 == flag && m == 0)
                        {
                            try
                            {
                                DateTime dateTime = Convert.ToDateTime(ascending ? stringToCompare : stringToRefer);
                            }
                            catch (Exception)
                            {
                                num3++;
                                flag3 = num3 > 2 ? false : flag3;
                            }
                        }
                        // The marker test keeps empty slots out of the insert-before branch.
                        // Shifting copies slot contents one step right from the end, overwriting
                        // the last slot, which still holds a marker whenever an item is being
                        // placed, since only j items are filled at that point.
                        if (CompareStrings(stringToCompare, stringToRefer, flag2, flag3) < 0 && text2 != text)
                        {
                            for (int n = i - 1; n > m; n--)
                            {
                                CloneListViewItem(sortArray[n], sortArray[n - 1]);
                            }
                            CloneListViewItem(sortArray[m], listView.Items[j]);
                            // Setting m past the end ends the inner loop once the item is placed.
                            m = i + 1;
                        }
                        else if (text2 == text)
                        {
                            CloneListViewItem(sortArray[m], listView.Items[j]);
                            m = i + 1;
                        }
                    }
                }
                // The list is refilled with the placeholder items. They hold only the text copied
                // by CloneListViewItem, so no other property of the original items is carried
                // over.
                listView.Items.Clear();
                for (int num5 = 0; num5 < i; num5++)
                {
                    listView.Items.Add(sortArray[num5]);
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the Text and the first SubItems.Count − 1 subitem texts of item2 into item1 in
        /// place, so array slots can be shifted by value. If item2 has fewer subitems, the
        /// exception stops the copy and the remaining subitems of item1 keep their earlier text.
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
        /// Returns -1, 0 or 1. If a number parse fails, dates are tried next when tryDate is set,
        /// then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool flag = true;
            if (tryDouble == flag)
            {
                try
                {
                    // Both values are parsed with the current culture, which is why callers
                    // normalise separators to strDecimal first. If either parse fails, the catch
                    // lets the date and text steps run.
                    double num = Convert.ToDouble(string1);
                    double num2 = Convert.ToDouble(string2);
                    if (num < num2)
                    {
                        return -1;
                    }
                    if (num > num2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            if (tryDate == flag)
            {
                try
                {
                    DateTime dateTime = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);
                    if (dateTime < dateTime2)
                    {
                        return -1;
                    }
                    if (dateTime > dateTime2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception)
                {
                }
            }
            // The text fallback is culture-sensitive and passes on the sign of string.Compare;
            // callers here test only whether the result is below zero.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Same comparison without the date step, so values are compared as numbers when enabled
        /// and otherwise as text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in a list separated by ';' or
        /// '|'. A pattern without '%' must equal it, "%x%" must occur in it, "x%" must start it and
        /// "%x" must end it; "%" alone matches any non-blank text. Matching is case-sensitive: for
        /// "Invoice 2" and "inv%;%2", the prefix test fails on case but "%2" matches. Both
        /// arguments must be non-null, and a blank one gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                
                // Count substrings
                int count = 1;
                // The last character is not scanned, so a trailing separator adds no empty
                // pattern: "a;b;" counts two.
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        count++;
                    }
                }

                // Split substrings
                string[] stringArray = new string[count];
                for (int j = 0; j < stringArray.Length; j++)
                {
                    stringArray[j] = "";
                }

                short num2 = 0;
                // Appending separators ensures the final pattern is followed by one, so every
                // counted pattern is cut out by the same branch.
                strSubStrings = string.Concat(strSubStrings, ";;");

                // Process each substring
                short num3 = 0;
                for (int i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        stringArray[(int)num3] = strSubStrings.Substring((int)num2, i - (int)num2).Trim();
                        num2 = (short)(i + 1);
                        num3 = (short)(num3 + 1);
                        // Stops once the counted number of patterns is filled, so the extra
                        // separators never index past the array.
                        if (num3 == stringArray.Length)
                            break;
                    }
                }

                // Check against each substring
                for (int i = 0; i < stringArray.Length; i++)
                {
                    if (stringArray[i] == "%")
                        return true;
                        
                    // Patterns made only of '%' signs, or whose literal part is longer than
                    // strCheck, are skipped.
                    if (stringArray[i].Replace("%", "").Length > 0 && stringArray[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!stringArray[i].Contains("%") && stringArray[i] == strCheck)
                            return true;

                        // A '%' in the middle of a pattern, as in "a%b", fits none of these
                        // branches, so such a pattern never matches.
                        if (stringArray[i].Substring(stringArray[i].Length - 1, 1) == "%" && 
                            stringArray[i].Substring(0, 1) == "%")
                        {
                            stringArray[i] = stringArray[i].Substring(1, stringArray[i].Length - 2);
                            if (strCheck.Contains(stringArray[i]) || strCheck == stringArray[i])
                                return true;
                        }
                        else if (stringArray[i].Substring(stringArray[i].Length - 1, 1) == "%")
                        {
                            stringArray[i] = stringArray[i].Substring(0, stringArray[i].Length - 1);
                            if (stringArray[i].Length <= strCheck.Length && 
                                strCheck.Substring(0, stringArray[i].Length) == stringArray[i])
                                return true;
                        }
                        else if (stringArray[i].Substring(0, 1) == "%")
                        {
                            stringArray[i] = stringArray[i].Substring(1, stringArray[i].Length - 1);
                            if (stringArray[i].Length <= strCheck.Length && 
                                strCheck.Substring(strCheck.Length - stringArray[i].Length, stringArray[i].Length) == stringArray[i])
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds an OCR reference from up to three number parts, or returns "0" when ocrUse is
        /// off. Each part goes in the position its ocr*Order field gives (1 to 3). A part with any
        /// other order value is left out, and parts sharing a position are joined customer, bill,
        /// organisation. The result is padded to minimumOcrNumber and cut to maximumOcrNumber, and
        /// its last two characters are then replaced by a length digit and a Luhn check digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                return "0";
            }

            string text = "";
            
            // First numeric string
            if (ocrCustomerNumberOrder == 1)
                text = string.Concat(text, customerNumber);
            if (ocrBillNumberOrder == 1)
                text = string.Concat(text, billNumber);
            if (ocrOrganisationNumberOrder == 1)
                text = string.Concat(text, organisationNumber);
                
            // Second numeric string
            if (ocrCustomerNumberOrder == 2)
                text = string.Concat(text, customerNumber);
            if (ocrBillNumberOrder == 2)
                text = string.Concat(text, billNumber);
            if (ocrOrganisationNumberOrder == 2)
                text = string.Concat(text, organisationNumber);
                
            // Third numeric string
            if (ocrCustomerNumberOrder == 3)
                text = string.Concat(text, customerNumber);
            if (ocrBillNumberOrder == 3)
                text = string.Concat(text, billNumber);
            if (ocrOrganisationNumberOrder == 3)
                text = string.Concat(text, organisationNumber);

            // Apply length restrictions
            if (text.Length < minimumOcrNumber)
            {
                short num = (short)(minimumOcrNumber - text.Length);
                if (num > fillOcrNumber.Length)
                    num = (short)fillOcrNumber.Length;
                text = string.Concat(text, fillOcrNumber.Substring(0, (int)num));
            }

            if (text.Length < minimumOcrNumber)
            {
                string text3 = "0000000000000000000000000000000000000000";
                text = string.Concat(text, text3.Substring(0, minimumOcrNumber - text.Length));
            }

            short num2 = maximumOcrNumber;
            if (text.Length > num2)
            {
                text = text.Substring(0, (int)num2);
            }

            // The length digit is the length itself below 10 and its last digit from 10 to 99 (12
            // gives "2"). Worked case with customer "123" at order 1, bill "4567" at order 2, no
            // organisation, empty fill, minimum 8 and maximum 25: "1234567" pads to "12345670",
            // drops "70" and adds "8", and GetLuhn("1234568") gives 2, so the result is
            // "12345682".
            string text2 = Convert.ToString(text.Length);
            if (text2.Length > 1)
            {
                text2 = text2.Substring(1, 1);
            }

            // Dropping two characters before adding two keeps the reference at its padded length,
            // so the length digit matches the finished reference. The text needs at least two
            // characters at this point.
            text = text.Substring(0, text.Length - 2);
            text = string.Concat(text, text2);
            // If any part holds a character other than digits, dashes or spaces, GetLuhn returns
            // "E" and that letter becomes the last character.
            return string.Concat(text, GetLuhn(text));
        }

        /// <summary>
        /// Removes apostrophes and asterisks from any path. With fileName set, it also removes
        /// colons, slashes, backslashes, question marks, quotes, angle brackets and pipes, so
        /// "a/b*c" becomes "abc" as a file name and "a/bc" as a path.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool flag = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName == flag)
            {
                path = path.Replace(":", "");
                path = path.Replace("\\", "");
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
        /// Returns true for an existing directory without asking. With createPath set, it asks in
        /// selectedLanguage whether to create the directory, and returns true only if the user
        /// agrees and creation succeeds. Otherwise it shows a failure or invalid-path message and
        /// returns false. Language codes other than "en", "no", "de" and "fi" get the last, default
        /// text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool flag = true;
            if (Directory.Exists(path))
            {
                return true;
            }

            if (createPath == flag)
            {
                string text;
                if (selectedLanguage == "en")
                    text = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")
                    text = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")
                    text = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")
                    text = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    text = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

                // Answering No returns false without any further message.
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                    
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    string text2;
                    if (selectedLanguage == "en")
                        text2 = "Could not create directory.";
                    else if (selectedLanguage == "no")
                        text2 = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de")
                        text2 = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi")
                        text2 = "Hakemistoa ei voitu luoda.";
                    else
                        text2 = "Kunde inte skapa katalogen.";
                        
                    MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            string text3;
            if (selectedLanguage == "en")
                text3 = "The path is invalid.";
            else if (selectedLanguage == "no")
                text3 = "Filbanen er ugyldig.";
            else if (selectedLanguage == "de")
                text3 = "Filstien er ugyldig.";
            else if (selectedLanguage == "fi")
                text3 = "Hakemistoa ei voitu luoda.";
            else
                text3 = "Sökvägen är ogiltig.";
                
            MessageBox.Show(text3, GetMessageTitle(text3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Silent counterpart of ValidPath: creates the directory if it is missing and reports
        /// failure only through the false return.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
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
            }
            return false;
        }

        /// <summary>
        /// Sorts comboBox items by their ToString text with the same insertion scheme as
        /// SortListView, comparing numbers when they parse and text otherwise. The list is rebuilt
        /// from strings, so the original item objects are replaced by their text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag = true;
            int i = comboBox.Items.Count;
            if (i >= 1)
            {
                string text = "%&";
                string[] sortArray = new string[i];
                
                for (int k = 0; k < i; k++)
                {
                    sortArray[k] = text;
                }

                bool flag2 = true;
                bool flag3 = true;
                int num = 0;
                int num2 = 0;
                
                for (int j = 0; j < i; j++)
                {
                    for (int m = 0; m < i; m++)
                    {
                        string text2;
                        string text3;
                        if (ascending == flag)
                        {
                            text2 = comboBox.Items[j].ToString();
                            text3 = sortArray[m];
                        }
                        else
                        {
                            text3 = comboBox.Items[j].ToString();
                            text2 = sortArray[m];
                        }
                        // text4 is the slot's stored, unnormalised value, used only to detect the
                        // empty-slot marker.
                        string text4 = sortArray[m];

                        if (flag2 == flag)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    text2 = text2.Replace(",", ".");
                                    text3 = text3.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    text2 = text2.Replace(".", ",");
                                    text3 = text3.Replace(".", ",");
                                }
                                if (m == 0)
                                    Convert.ToDouble(ascending ? text2 : text3);
                            }
                            catch (Exception)
                            {
                                num++;
                                // As in SortListView, number comparison is dropped after the third
                                // item whose text does not parse.
                                flag2 = num > 2 ? false : flag2;
                            }
                        }

                        if (flag3 == flag)
                        {
                            try
                            {
                                DateTime dateTime = Convert.ToDateTime(text2);
                            }
                            catch (Exception)
                            {
                                num2++;
                                flag3 = num2 > 2 ? false : flag3;
                            }
                        }

                        if (CompareStrings(text2, text3, flag2) < 0 && text4 != text)
                        {
                            for (int n = i - 1; n > m; n--)
                            {
                                sortArray[n] = sortArray[n - 1];
                            }
                            // The slot receives the item's original text; the normalised copies
                            // serve only the comparison.
                            sortArray[m] = comboBox.Items[j].ToString();
                            m = i + 1;
                        }
                        else if (text4 == text)
                        {
                            sortArray[m] = comboBox.Items[j].ToString();
                            m = i + 1;
                        }
                    }
                }

                comboBox.Items.Clear();
                for (int num4 = 0; num4 < i; num4++)
                {
                    comboBox.Items.Add(sortArray[num4]);
                }
            }
        }

        /// <summary>
        /// Counts the parts of the trimmed phrase split by a single-character divider, as
        /// occurrences plus one. Every divider counts, so "a;;b" gives 3. A blank phrase gives 1,
        /// and so does a divider longer than one character, since it never equals a single
        /// character.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int count = 0;
            for (int i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    count++;
                }
            }
            return count + 1;
        }

        /// <summary>
        /// Counts space-separated words in the trimmed phrase. A blank phrase gives 0, and each
        /// space counts, so "a  b" with two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int length = phrase.Length;
            int count = 0;
            for (int i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    count++;
                }
            }
            return count + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase on divider into CountWords(phrase, divider) parts, each
        /// trimmed. For example "a; b;c" gives "a", "b", "c".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0)
            {
                string[] emptyWords = new string[1];
                emptyWords[0] = "";
                return emptyWords;
            }
            string[] words = new string[(int)wordCount];
            for (int j = 0; j < words.Length; j++)
            {
                words[j] = "";
            }
            int wordLength = -1;
            int wordStart = 0;
            int wordIndex = 0;
            // wordLength restarts at -1 after a divider, so it is 0 at the next character.
            for (int i = 0; i < phrase.Length; i++)
            {
                wordLength++;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (wordLength >= 0)
                    {
                        words[wordIndex] = phrase.Substring(wordStart, wordLength);
                        words[wordIndex] = words[wordIndex].Trim();
                        wordIndex++;
                    }
                    if (wordIndex == CountWords(phrase, divider))
                    {
                        return words;
                    }
                    wordStart = i + 1;
                    wordLength = -1;
                }
            }
            // A trailing divider leaves wordLength at -1, so this stores an empty last word: "a;"
            // gives "a" and "". A blank phrase skips this and returns a single empty word.
            if (phrase.Length > 0)
            {
                words[wordIndex] = phrase.Substring(wordStart, wordLength + 1).Trim();
            }
            return words;
        }

        /// <summary>
        /// Splits the trimmed phrase on spaces; a blank phrase gives an empty array. Runs of spaces
        /// produce no empty words, and Array.Resize then drops the unused slots, so "a  b" gives
        /// {"a", "b"}.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            string[] words = new string[CountWords(phrase)];
            int wordLength = 0;
            int wordStart = 0;
            int wordIndex = 0;
            // Scanning starts at 1 because the trimmed phrase cannot begin with a space;
            // wordLength counts the characters from wordStart up to the current index.
            for (int i = 1; i < phrase.Length; i++)
            {
                wordLength++;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // A space directly after another leaves wordLength at 0 here, so no empty word
                    // is stored.
                    if (wordLength != 0)
                    {
                        words[wordIndex] = phrase.Substring(wordStart, wordLength);
                        wordIndex++;
                    }
                    if (wordIndex == CountWords(phrase))
                    {
                        return words;
                    }
                    wordStart = i + 1;
                    wordLength = -1;
                }
            }
            words[wordIndex] = phrase.Substring(wordStart, wordLength + 1);
            Array.Resize(ref words, wordIndex + 1);
            return words;
        }

        /// <summary>
        /// Maps stored codes 0, 1 and 2 to None, Limited and Full. Any other code shows an error
        /// box and falls back to None.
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
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Counts the ';'-separated parts of the trimmed phrase as separators plus one, so "a;;b"
        /// gives 3.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int count = 0;
            for (int i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    count++;
                }
            }
            return count + 1;
        }

        /// <summary>
        /// Splits a ';'-separated list into parts, each trimmed. A blank phrase gives an empty
        /// array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] serverStrings = new string[CountServerStrings(phrase)];
            int partLength = 0;
            int partStart = 0;
            int partIndex = 0;
            for (int i = 1; i < phrase.Length; i++)
            {
                partLength++;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    // partLength is never below 0 at this point, so every separator stores a part,
                    // and back-to-back separators store an empty string: "a;;b" gives "a", "",
                    // "b".
                    if (partLength >= 0)
                    {
                        serverStrings[partIndex] = phrase.Substring(partStart, partLength);
                        serverStrings[partIndex] = serverStrings[partIndex].Trim();
                        partIndex++;
                    }
                    if (partIndex == CountServerStrings(phrase))
                    {
                        return serverStrings;
                    }
                    partStart = i + 1;
                    partLength = -1;
                }
            }
            // The text after the last separator becomes the final part. A trailing ';' leaves
            // partLength at -1 and stores an empty last part, so "a;" gives "a" and "".
            serverStrings[partIndex] = phrase.Substring(partStart, partLength + 1).Trim();
            return serverStrings;
        }
    }
}
