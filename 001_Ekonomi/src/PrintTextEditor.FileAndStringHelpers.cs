/*
 * Supports the PrintTextEditor form in several ways. It probes and writes small binary settings
 * files, fixes file-name extensions and strips path characters, and checks or creates directories
 * with prompts chosen by selectedLanguage. It computes Luhn check digits and builds OCR reference
 * numbers, matches text against %-wildcard pattern lists, and sorts ListView and ComboBox
 * contents. Both sorts insert each entry into a buffer prefilled with the "%&" sentinel, deciding
 * per value whether to compare as numbers through CompareStrings, and then replace the control's
 * contents with the buffer. CreateOCR ends with GetLuhn, and the GetWords and GetServerStringArray
 * splitters size their arrays with the matching Count methods.
 */
namespace Ekonomi
{
    using System;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;

    public partial class PrintTextEditor : Form
    {
        /// <summary>
        /// Opens the file read-only and reads one length-prefixed string with BinaryReader. The
        /// result is true only when that first string is exactly "Users". A missing file, a file
        /// too short to hold a string, or any other read error gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream input = null;
            try
            {
                input = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(input).ReadString() != "Users")
                {
                    input.Close();
                    return false;
                }
                input.Close();
            }
            catch (Exception)
            {
                // If the FileStream constructor threw, input is still null and Close raises
                // NullReferenceException. This inner catch absorbs that, so the method still
                // returns false.
                try
                {
                    input.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest, but only the first 8 characters of the first stored string
        /// must be "Settings", so "Settings" followed by more text also passes. A first string
        /// shorter than 8 characters makes Substring throw, which lands in the catch and gives
        /// false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream input = null;
            try
            {
                input = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (new BinaryReader(input).ReadString().Substring(0, 8) != "Settings")
                {
                    input.Close();
                    return false;
                }
                input.Close();
            }
            catch (Exception)
            {
                try
                {
                    input.Close();
                }
                catch (Exception)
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
        /// Creates or overwrites Ekonomi.bin under mainDirectory, joined by plain concatenation, so
        /// mainDirectory needs its trailing separator. It writes useAdvancedFileSettings as its
        /// ToString text and then fileNameFileSettings, and a reader must take them back in that
        /// order. A write that throws gives false. An error while opening the file is not caught
        /// here and reaches the caller.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream output = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter writer = new BinaryWriter(output);
            try
            {
                writer.Write(useAdvancedFileSettings.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            output.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for a null or empty name, and the name unchanged for a null or empty
        /// extension. Every dot is stripped from the extension before one dot is added, so ".pdf"
        /// and "pdf" behave alike. With removeOtherExtensions the name is cut at its first dot:
        /// "report.old.txt" with "pdf" gives "report.pdf", and without the flag gives
        /// "report.old.txt.pdf". The cut looks at the whole string, so a dot in a directory part
        /// also ends it.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            int index = 0;
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == true)
            {
                index = 0;
                if (0 < fileName.Length)
                {
                    do
                    {
                        if (fileName.Substring(index, 1) == ".")
                        {
                            fileName = fileName.Substring(0, index);
                            break;
                        }
                        ++index;
                    }
                    while (index < fileName.Length);
                }
            }
            return fileName + "." + extension;
        }

        /// <summary>
        /// Luhn check over the digits left after dashes and spaces are removed. Walking from the
        /// rightmost digit, the weights go 1, 2, 1, 2…, and a product above 9 has 9 taken off. The
        /// number is valid when the total ends in 0, e.g. "1230": 0×1 + 3×2 + 2×1 + 1×2 = 10, so
        /// true. Any character Convert.ToInt16 can't parse returns false, and an empty string
        /// totals 0 and returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            short num1 = 1;
            short num2 = 0;
            short num3 = 0;
            int length = strValue.Length;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;
            for (int index = length; index > 0; --index)
            {
                try
                {
                    num3 = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * num1);
                }
                catch (Exception)
                {
                    return false;
                }
                if (num3 > 9)
                    num2 = (short)(num2 + num3 - 9);
                else
                    num2 = (short)(num3 + num2);
                ++num1;
                // Reaching 3 resets the weight to 1, so it alternates 1, 2, 1, 2, or 2, 1, 2 when
                // started at 2.
                num1 = num1 != 3 ? num1 : (short)1;
            }
            return Convert.ToString(num2).EndsWith("0") == true;
        }

        /// <summary>
        /// Computes the check digit to append to strValue. It walks like CheckLuhn, but the
        /// rightmost digit starts at weight 2, because appending the check digit moves that digit
        /// to the second position. The result is 10 minus the last digit of the total, with 10
        /// mapped to 0. Example "1234568": from the right 8×2=16→7, 6, 5×2=10→1, 4, 3×2=6, 2,
        /// 1×2=2, total 28, digit 10−8 = 2. A non-digit character returns "E" instead of a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int length = strValue.Length;
            short num1 = 2;
            short num2 = 0;
            short num3 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;
            for (int index = length; index > 0; --index)
            {
                try
                {
                    num3 = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * num1);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (num3 > 9)
                    num2 = (short)(num2 + num3 - 9);
                else
                    num2 = (short)(num3 + num2);
                ++num1;
                num1 = num1 != 3 ? num1 : (short)1;
            }
            // The last decimal digit of the total is taken from its string form: a total of 28
            // gives "8".
            string str = Convert.ToString(num2);
            string s = str.Substring(str.Length - 1, 1);
            short num4 = (short)(10 - Convert.ToInt16(s));
            int num5;
            if (num4 != 10)
            { num5 = num4; }
            else
            {
                num5 = 0;
            }
            num4 = (short)num5;
            return Convert.ToString(num4);
        }

        /// <summary>
        /// Sorts the rows by the text in column indexColumn, inserting each row into a buffer of
        /// new items and then replacing the list's items with that buffer. The rows put back are
        /// the new items, carrying only the copied texts, so any other state on the original items
        /// does not travel with them. The column count comes from row 0, so every row and
        /// indexColumn must fit it. An empty list returns at once.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int num1 = listView.Items.Count;
            if (num1 < 1)
                return;
            int num2 = listView.Items[0].SubItems.Count;
            bool flag1 = true;
            bool flag2 = true;
            // Turns off the control's own sorting, so the items added at the end keep the order
            // built here.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            // Sentinel text for a buffer slot that has no row yet. Slots fill from the front, so
            // the first sentinel met in a scan marks the end of the rows placed so far.
            string str2 = "%&";
            ListViewItem[] listViewItemArray = new ListViewItem[num1];
            int index1 = 0;
            if (0 < num1)
            {
                do
                {
                    // Each buffer item gets the text plus num2 added subitems, so it holds num2 +
                    // 1 subitems, all set to the sentinel.
                    listViewItemArray[index1] = new ListViewItem();
                    listViewItemArray[index1].Text = str2;
                    if (0 < num2)
                    {
                        for (int index2 = num2; index2 > 0; --index2)
                            listViewItemArray[index1].SubItems.Add(str2);
                    }
                    ++index1;
                }
                while (index1 < num1);
            }
            int num3 = 0;
            int num4 = 0;
            int index3 = 0;
            // Insertion sort, quadratic in the row count: for each source row, scan the buffer
            // from the front and stop at the first placed row that should come after it, or at the
            // first empty slot.
            while (index3 < num1)
            {
                int index2 = 0;
                while (index2 < num1)
                {
                    string str3;
                    string str4;
                    // Descending order comes from swapping the operands, so "compares lower" then
                    // means the source is the larger value.
                    if (ascending == true)
                    {
                        str3 = listView.Items[index3].SubItems[(int)indexColumn].Text;
                        str4 = listViewItemArray[index2].SubItems[(int)indexColumn].Text;
                    }
                    else
                    {
                        str4 = listView.Items[index3].SubItems[(int)indexColumn].Text;
                        str3 = listViewItemArray[index2].SubItems[(int)indexColumn].Text;
                    }
                    // Raw text of the buffer slot, taken before any separator rewriting, used to
                    // test for the sentinel.
                    string str5 = listViewItemArray[index2].SubItems[(int)indexColumn].Text;
                    // Numeric comparison stays on until the third failed parse. Failures are
                    // counted once per row, and once off it stays off for the
                    // rest of the sort. The date check below works the same way.
                    if (flag1 == true)
                    {
                        try
                        {
                            // Both separators are rewritten to the one in strDecimal, so "1.5" and
                            // "1,5" parse alike. The rewritten copies are used only for comparison
                            // and are never stored in the rows.
                            if (strDecimal == ".")
                            {
                                str3 = str3.Replace(",", ".");
                                str4 = str4.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                str3 = str3.Replace(".", ",");
                                str4 = str4.Replace(".", ",");
                            }
                            if (index2 == 0)
                                Convert.ToDouble(ascending ? str3 : str4);
                        }
                        catch (Exception)
                        {
                            ++num3;
                            flag1 = num3 > 2 ? false : flag1;
                        }
                    }
                    if (flag2 == true && index2 == 0)
                    {
                        try
                        {
                            DateTime dateTime = Convert.ToDateTime(ascending ? str3 : str4);
                        }
                        catch (Exception)
                        {
                            ++num4;
                            flag2 = num4 > 2 ? false : flag2;
                        }
                    }
                    // The source sorts before a placed row. Rows from index2 onward shift one slot
                    // right, dropping the last slot, which is still a sentinel while rows remain
                    // unplaced, and then the source is copied in. Setting index2 past num1 ends
                    // the scan.
                    if (CompareStrings(str3, str4, flag1, flag2) < (short)0 && str5 != str2)
                    {
                        for (int index4 = num1 - 1; index4 > index2; --index4)
                            CloneListViewItem(listViewItemArray[index4], listViewItemArray[index4 - 1]);
                        CloneListViewItem(listViewItemArray[index2], listView.Items[index3]);
                        index2 = num1 + 1;
                    }
                    else if (str5 == str2)
                    {
                        CloneListViewItem(listViewItemArray[index2], listView.Items[index3]);
                        index2 = num1 + 1;
                    }
                    ++index2;
                }
                ++index3;
            }
            // The buffer items, not the original rows, are what go back into the list.
            listView.Items.Clear();
            int index5 = 0;
            int num6;
            if (0 < num1)
            {
                int num5;
                do
                {
                    listView.Items.Add(listViewItemArray[index5]);
                    num5 = index5 + 1;
                    index5 = num5;
                    num6 = num1;
                }
                while (num5 < num6);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text and the first Count − 1 subitem texts from item2 into item1. For buffer
        /// items built with one extra subitem, that covers the num2 subitems of a source row. Any
        /// exception, such as item2 having fewer subitems, stops the copy where it is without
        /// reporting it.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                int index = 0;
                while (index < item1.SubItems.Count - 1)
                {
                    item1.SubItems[index].Text = item2.SubItems[index].Text;
                    ++index;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// If a number parse fails, dates are tried next when tryDate is set, then text. Parsing
        /// and text comparison use the current culture.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double num1 = Convert.ToDouble(string1);
                    double num2 = Convert.ToDouble(string2);
                    if (num1 < num2)
                        return (short)-1;
                    return num1 > num2 ? (short)1 : (short)0;
                }
                catch (Exception)
                {
                }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime dateTime1 = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);
                    if (dateTime1 < dateTime2)
                        return (short)-1;
                    return dateTime1 > dateTime2 ? (short)1 : (short)0;
                }
                catch (Exception)
                {
                }
            }
            // Numbers and dates give −1, 0 or 1. This text fallback returns string.Compare's
            // result, whose sign is what the sort callers test.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Compares as numbers and then as text, never as dates; SortComboBox uses this form.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests strCheck, trimmed, against patterns separated by ';' or '|', each trimmed. A
        /// pattern of just '%' matches anything, and one without '%' must equal strCheck. '%x%'
        /// matches if strCheck contains x, 'x%' if it starts with x, and '%x' if it ends with x; a
        /// '%' only in the middle matches nothing. Example: 'ab%;%cd' matches 'abxcd' and also
        /// 'xcd' through the second pattern. A blank list or blank strCheck gives false, and a null
        /// for either throws.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                int num1 = 1;
                // Separators are counted except in the last character, so a trailing separator
                // adds no slot: 'a;b' and 'a;b;' both size 2.
                for (int index = 0; index < strSubStrings.Length - 1; ++index)
                {
                    if (strSubStrings.Substring(index, 1) == ";" || strSubStrings.Substring(index, 1) == "|")
                        ++num1;
                }
                string[] strArray = new string[num1];
                int index1 = 0;
                if (0 < strArray.Length)
                {
                    do
                    {
                        strArray[index1] = "";
                        ++index1;
                    }
                    while (index1 < strArray.Length);
                }
                short num2 = 0;
                short num3 = 0;
                // Appending ';;' ensures the last pattern is followed by a separator inside the
                // scanned range, which stops one character short of the end. The scan breaks once
                // every slot is filled, so any extra separators are never used.
                string str = strSubStrings + ";;";
                int index2 = 0;
                if (0 < str.Length - 1)
                {
                    do
                    {
                        if (str.Substring(index2, 1) == ";" || str.Substring(index2, 1) == "|")
                        {
                            strArray[(int)num2] = str.Substring((int)num3, index2 - (int)num3).Trim();
                            num3 = (short)(index2 + 1);
                            ++num2;
                            if (num2 == strArray.Length)
                                break;
                        }
                        ++index2;
                    }
                    while (index2 < str.Length - 1);
                }
                for (int index3 = 0; 0 < strArray.Length ? index3 < strArray.Length : index3 > strArray.Length; ++index3)
                {
                    if (strArray[index3] == "%")
                        return true;
                    // Patterns whose text without '%' is empty, such as '%%', or longer than
                    // strCheck are skipped before any substring work. That skip also keeps the
                    // Substring calls below in range.
                    if (strArray[index3].Replace("%", "").Length > 0 && strArray[index3].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!strArray[index3].Contains("%") && strArray[index3] == strCheck)
                            return true;
                        if (strArray[index3].Substring(strArray[index3].Length - 1, 1) == "%" && strArray[index3].Substring(0, 1) == "%")
                        {
                            strArray[index3] = strArray[index3].Substring(1, strArray[index3].Length - 2);
                            if (strCheck.Contains(strArray[index3]) || strCheck == strArray[index3])
                                return true;
                        }
                        else if (strArray[index3].Substring(strArray[index3].Length - 1, 1) == "%")
                        {
                            strArray[index3] = strArray[index3].Substring(0, strArray[index3].Length - 1);
                            if (strArray[index3].Length <= strCheck.Length)
                            {
                                string str1 = strArray[index3];
                                if (strCheck.Substring(0, str1.Length) == str1)
                                    return true;
                            }
                        }
                        else if (strArray[index3].Substring(0, 1) == "%")
                        {
                            strArray[index3] = strArray[index3].Substring(1, strArray[index3].Length - 1);
                            if (strArray[index3].Length <= strCheck.Length)
                            {
                                string str1 = strArray[index3];
                                if (strCheck.Substring(strCheck.Length - strArray[index3].Length, str1.Length) == str1)
                                    return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds an OCR reference, or returns "0" when ocrUse is off. It joins the customer, bill
        /// and organisation numbers in the positions 1–3 set in the ocr…Order fields, leaving out
        /// any number whose order is not 1–3. It then pads to minimumOcrNumber and cuts to
        /// maximumOcrNumber. Finally it replaces the last two characters with a length digit and a
        /// Luhn check digit, so the total length stays the same.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
                return "0";
            string str1 = "";
            // Each position is checked for all three numbers in turn, so numbers sharing an order
            // are joined in customer, bill, organisation order.
            if (ocrCustomerNumberOrder == (short)1)
                str1 += customerNumber;
            if (ocrBillNumberOrder == (short)1)
                str1 += billNumber;
            if (ocrOrganisationNumberOrder == (short)1)
                str1 += organisationNumber;
            if (ocrCustomerNumberOrder == (short)2)
                str1 += customerNumber;
            if (ocrBillNumberOrder == (short)2)
                str1 += billNumber;
            if (ocrOrganisationNumberOrder == (short)2)
                str1 += organisationNumber;
            if (ocrCustomerNumberOrder == (short)3)
                str1 += customerNumber;
            if (ocrBillNumberOrder == (short)3)
                str1 += billNumber;
            if (ocrOrganisationNumberOrder == (short)3)
                str1 += organisationNumber;
            // Padding first comes from the start of fillOcrNumber, then from zeros if
            // fillOcrNumber was too short. The zero string limits that second step to 40
            // characters.
            if (str1.Length < (int)minimumOcrNumber)
            {
                short length = (short)((int)minimumOcrNumber - str1.Length);
                if (length > (short)fillOcrNumber.Length)
                    length = (short)fillOcrNumber.Length;
                str1 += fillOcrNumber.Substring(0, (int)length);
            }
            if (str1.Length < (int)minimumOcrNumber)
            {
                string str2 = "0000000000000000000000000000000000000000";
                str1 += str2.Substring(0, (int)minimumOcrNumber - str1.Length);
            }
            short num = maximumOcrNumber;
            if (str1.Length > (int)num)
                str1 = str1.Substring(0, (int)num);
            // The length digit is the length itself below 10, and otherwise the second character
            // of its decimal form: length 12 gives '2', and length 8 gives '8'.
            string str3 = Convert.ToString(str1.Length);
            if (str3.Length > 1)
                str3 = str3.Substring(1, 1);
            // The string needs at least 2 characters here. Example: customer '1234' and bill
            // '5678' in orders 1 and 2, with minimum 8 and maximum at least 8, give '12345678' of
            // length 8. That becomes '1234568', and GetLuhn appends '2' for '12345682'. If a part
            // holds non-digits, GetLuhn's 'E' ends the result.
            string str4 = str1.Substring(0, str1.Length - 2) + str3;
            return str4 + this.GetLuhn(str4);
        }

        /// <summary>
        /// Always removes ' and *. When fileName is true it also removes : \ / ? " &lt; &gt; |, so
        /// directory separators survive only when a full path is being cleaned.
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
        /// Returns true for an existing directory. Otherwise, with createPath, it asks the user
        /// whether to create the directory, choosing the text by selectedLanguage (en, no, de, fi,
        /// or the fallback). Answering No gives false, and a failed CreateDirectory shows a message
        /// and gives false. Without createPath it only reports the path and returns false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path))
                return true;
            if (createPath == true)
            {
                string text = selectedLanguage != "en" ? (selectedLanguage != "no" ? (selectedLanguage != "de" ? ( selectedLanguage != "fi" ? "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?" : "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?") : "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?") : "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?") : "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    string text1 = selectedLanguage != "en" ? (selectedLanguage != "no" ? (selectedLanguage != "de" ? (selectedLanguage != "fi" ? "Kunde inte skapa katalogen." : "Hakemistoa ei voitu luoda.") : "Kunne ikke oprette mappe.") : "Kunne ikke opprette mappen.") : "Could not create directory.";
                    MessageBox.Show(text1, GetMessageTitle(text1), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string text = selectedLanguage != "en" ? (selectedLanguage != "no" ? (selectedLanguage != "de" ? (selectedLanguage != "fi" ? "Sökvägen är ogiltig." : "Hakemistoa ei voitu luoda.") : "Filstien er ugyldig.") : "Filbanen er ugyldig.") : "The path is invalid.";
                MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Works like ValidPath without any messages: true if the directory exists or is created,
        /// false if creation throws.
        /// </summary>
        private bool CreatePath(string path)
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

        /// <summary>
        /// Sorts by each item's ToString text, using the same sentinel-buffer insertion as
        /// SortListView, and then refills the box with those strings. Non-string items therefore
        /// come back as their text. The comparison goes through the number-then-text overload of
        /// CompareStrings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int index1 = comboBox.Items.Count;
            if (index1 < 1)
                return;
            bool flag1 = true;
            bool flag2 = true;
            string[] items = new string[index1];
            string str1 = "%&";
            int num;
            int index2 = 0;
            if (0 < index1)
            {
                do
                {
                    items[index2] = str1;
                    ++index2;
                    num = index1;
                }
                while (index2 < num);
            }
            int num1 = 0;
            int num2 = 0;
            int index3 = 0;
            // The two while(true) loops with their breaks act as nested for loops: index3 runs
            // over the source items and index4 over the buffer slots.
            while (true)
            {
                int num3 = index3;
                num = index1;
                int num4 = num;
                if (num3 < num4)
                {
                    int index4 = 0;
                    while (true)
                    {
                        int num5 = index4;
                        num = index1;
                        int num6 = num;
                        if (num5 < num6)
                        {
                            string str2;
                            string str3;
                            if (ascending == true)
                            {
                                str2 = comboBox.Items[index3].ToString();
                                str3 = items[index4];
                            }
                            else
                            {
                                str3 = comboBox.Items[index3].ToString();
                                str2 = items[index4];
                            }
                            string str4 = items[index4];
                            if (flag1 == true)
                            {
                                try
                                {
                                    if (strDecimal == ".")
                                    {
                                        str2 = str2.Replace(",", ".");
                                        str3 = str3.Replace(",", ".");
                                    }
                                    if (strDecimal == ",")
                                    {
                                        str2 = str2.Replace(".", ",");
                                        str3 = str3.Replace(".", ",");
                                    }
                                    if (index4 == 0)
                                        Convert.ToDouble(ascending ? str2 : str3);
                                }
                                catch (Exception)
                                {
                                    ++num1;
                                    flag1 = num1 > 2 ? false : flag1;
                                }
                            }
                            if (flag2 == true)
                            {
                                try
                                {
                                    DateTime dateTime = Convert.ToDateTime(str2);
                                }
                                catch (Exception)
                                {
                                    ++num2;
                                    flag2 = num2 > 2 ? false : flag2;
                                }
                            }
                            // Same insertion step as SortListView: shift right and insert before
                            // the first placed string that sorts after the source, or fill the
                            // first empty slot. Setting index4 to index1 + 1 ends the scan.
                            if (this.CompareStrings(str2, str3, flag1) < (short)0 && str4 != str1)
                            {
                                for (int index5 = index1 - 1; index5 > index4; --index5)
                                    items[index5] = items[index5 - 1];
                                items[index4] = comboBox.Items[index3].ToString();
                                num = index1;
                                index4 = num + 1;
                            }
                            else if (str4 == str1)
                            {
                                items[index4] = comboBox.Items[index3].ToString();
                                num = index1;
                                index4 = num + 1;
                            }
                            ++index4;
                            continue;
                        }
                        ++index3;
                        break;
                    }
                }
                else
                    break;
            }
            comboBox.Items.Clear();
            int index6 = 0;
            num = index1;
            int num7 = num;
            if (0 >= num7)
                return;
            do
            {
                comboBox.Items.Add(items[index6]);
                ++index6;
                num = index1;
            }
            while (index6 < num);
        }

        /// <summary>
        /// Returns the number of divider occurrences plus one. Matching is one character at a time,
        /// so only a single-character divider can match. 'a,,b' gives 3, and an empty phrase gives
        /// 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int num = 0;
            int length = phrase.Length;
            for (int index = 0; index < length; ++index)
            {
                if (phrase.Substring(index, 1) == divider)
                    ++num;
            }
            return num + 1;
        }

        /// <summary>
        /// Counts single spaces plus one after trimming. An empty phrase gives 0, and 'a  b' gives
        /// 3, more than the words GetWords(phrase) returns for it.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return 0;
            int num = 0;
            int length = phrase.Length;
            for (int index = 0; index < length; ++index)
            {
                if (phrase.Substring(index, 1) == " ")
                    ++num;
            }
            return num + 1;
        }

        /// <summary>
        /// Empty parts are kept as "", e.g. "a,,b" gives "a", "", "b". Empty input gives one empty
        /// word.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short num1 = (short)this.CountWords(phrase, divider);
            if (num1 == (byte)0)
                return new string[1]
                {
                    ""
                };
            string[] strArray = new string[(int)num1];
            int index1 = 0;
            if (0 < strArray.Length)
            {
                do
                {
                    strArray[index1] = "";
                    ++index1;
                }
                while (index1 < strArray.Length);
            }
            // num2 is the current word's length minus one. At each divider the characters before
            // it, Substring(startIndex, num2), are stored, and num2 resets to −1 so the next
            // character makes it 0. Example 'a,b': at ',' num2 is 1, giving 'a', and after the
            // loop 'b' is taken with num2 + 1 = 1.
            int num2 = -1;
            int startIndex = 0;
            int index2 = 0;
            int index3;
            for (index3 = 0; index3 < phrase.Length; ++index3)
            {
                ++num2;
                if (phrase.Substring(index3, 1).Contains(divider))
                {
                    if (num2 >= 0)
                    {
                        strArray[index2] = phrase.Substring(startIndex, num2);
                        strArray[index2] = strArray[index2].Trim();
                        ++index2;
                    }
                    if (index2 == this.CountWords(phrase, divider))
                        return strArray;
                    startIndex = index3 + 1;
                    num2 = -1;
                }
            }
            if (phrase.Length > 0)
                strArray[index2] = phrase.Substring(startIndex, num2 + 1).Trim();
            return strArray;
        }

        /// <summary>
        /// Runs of spaces produce no empty words, and the array is cut from CountWords' length to the
        /// words found, so "a  b" gives "a", "b". Empty input gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return new string[0];
            int num1 = 0;
            string[] strArray = new string[this.CountWords(phrase)];
            int num2 = 0;
            int startIndex = 0;
            // Scanning starts at index 1, since the trimmed phrase can't begin with a space. num1
            // reset to −1 returns to 0 at the next character, so a space met with num1 = 0
            // directly follows another space and stores nothing.
            int index = 1;
            for (int length = phrase.Length; 1 < length ? index < length : index > length; ++index)
            {
                ++num1;
                if (phrase.Substring(index, 1).Contains(" "))
                {
                    if (num1 != 0)
                    {
                        strArray[num2] = phrase.Substring(startIndex, num1);
                        ++num2;
                    }
                    if (num2 == this.CountWords(phrase))
                        return strArray;
                    startIndex = index + 1;
                    num1 = -1;
                }
            }
            // The last word runs from startIndex to the end. A one-character phrase such as 'x'
            // never enters the loop and takes num1 + 1 = 1 character.
            strArray[num2] = phrase.Substring(startIndex, num1 + 1);
            Array.Resize(ref strArray, num2 + 1);
            return strArray;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private PrintTextEditor.UserAccess ConvertToUserAccess(short i)
        {
            if (i == (short)0)
                return PrintTextEditor.UserAccess.None;
            if (i == (short)1)
                return PrintTextEditor.UserAccess.Limited;
            if (i == (short)2)
                return PrintTextEditor.UserAccess.Full;
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return PrintTextEditor.UserAccess.None;
        }

        /// <summary>
        /// Returns the number of ';' plus one; an empty phrase gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int num = 0;
            int length = phrase.Length;
            for (int index = 0; index < length; ++index)
            {
                if (phrase.Substring(index, 1) == ";")
                    ++num;
            }
            return num + 1;
        }

        /// <summary>
        /// Splits on ';' and trims each part. Unlike GetWords(phrase), it keeps empty parts, so
        /// 'a;;b' gives 'a', '', 'b'. A blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
                return new string[0];
            int num1 = 0;
            string[] strArray = new string[this.CountServerStrings(phrase)];
            int num2 = 0;
            int startIndex = 0;
            int index = 1;
            for (int length = phrase.Length; 1 < length ? index < length : index > length; ++index)
            {
                ++num1;
                if (phrase.Substring(index, 1).Contains(";"))
                {
                    if (num1 >= 0)
                    {
                        strArray[num2] = phrase.Substring(startIndex, num1);
                        strArray[num2] = strArray[num2].Trim();
                        ++num2;
                    }
                    if (num2 == this.CountServerStrings(phrase))
                        return strArray;
                    startIndex = index + 1;
                    num1 = -1;
                }
            }
            strArray[num2] = phrase.Substring(startIndex, num1 + 1).Trim();
            return strArray;
        }
    }
}
