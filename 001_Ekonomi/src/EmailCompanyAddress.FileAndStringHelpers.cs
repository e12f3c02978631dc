/*
 * Form helpers that recognise user and settings files by the first length-prefixed string they
 * hold, write a small settings file, adjust file names and directories, compute and check mod-10
 * (Luhn) digits, build payment reference numbers, sort list view and combo box contents, match
 * text against '%' patterns and split delimited text. They read shared form state such as
 * strDecimal, selectedLanguage, mainDirectory and the ocr settings instead of taking it as
 * parameters. CreateOCR ends with GetLuhn, both sorts compare through CompareStrings, and
 * SortListView copies items with CloneListViewItem. Each splitting method first sizes its array
 * with the matching count method.
 */
using BarcodeLib;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class EmailCompanyAddress : Form
    {
        /// <summary>
        /// Opens the file read-only and reads one length-prefixed string, as
        /// BinaryReader.ReadString does, returning true only when that string is exactly "Users". A
        /// missing file, unreadable data or a too-short stream throws and ends in the catch, so
        /// each of these gives false rather than an exception.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fst = null;
            try
            {
                fst = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                string b = new BinaryReader(fst).ReadString();
                if (b != "Users")
                {
                    fst.Close();
                    return false;
                }
                fst.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    // If the FileStream constructor itself threw, fst is still null and this Close
                    // throws as well; the empty inner catch absorbs that so the method can still
                    // return false.
                    fst.Close();
                }
                catch (Exception ex2)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters of the first string
        /// must be "Settings", so a string such as "Settings2" also passes. A first string shorter
        /// than eight characters makes Substring throw, which the catch turns into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fst = null;
            try
            {
                fst = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                string b = new BinaryReader(fst).ReadString().Substring(0, 8);
                if (b != "Settings")
                {
                    fst.Close();
                    return false;
                }
                fst.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    fst.Close();
                }
                catch (Exception ex2)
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

        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // mainDirectory is joined to the file name directly, so it must already end with a
            // path separator. FileMode.Create replaces any existing file of that name.
            FileStream fst = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fst);
            try
            {
                // Both values are written as length-prefixed strings, the first one being the text
                // form of useAdvancedFileSettings.
                bw.Write(useAdvancedFileSettings.ToString());
                bw.Write(fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return false;
            }
            fst.Close();
            return true;
        }

        /// <summary>
        /// Returns fileName with extension appended after a single dot. Dots in extension are
        /// removed first, so ".pdf" and "pdf" give the same result. With removeOtherExtensions,
        /// everything from the first dot in fileName onwards is dropped, including a dot in a
        /// directory part. Example: ("report.old.xls", ".pdf", true) gives "report.pdf"; with false
        /// it gives "report.old.xls.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }
            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }
            extension = extension.Replace(".", "");
            if (removeOtherExtensions)
            {
                int i = 0;
                if (0 < fileName.Length)
                {
                    do
                    {
                        // Stops at the first dot, not the last, so all existing extensions are cut
                        // in one step.
                        if (fileName.Substring(i, 1) == ".")
                        {
                            fileName = fileName.Substring(0, i);
                            break;
                        }
                        i++;
                    }
                    while (i < fileName.Length);
                }
            }
            return fileName + "." + extension;
        }

        /// <summary>
        /// Checks a mod-10 (Luhn) check digit. After dashes and spaces are removed, digits are
        /// weighted 1, 2, 1, 2 from the right, a product above 9 has 9 subtracted (its digit sum),
        /// and the number is valid when the total ends in 0. Example: "18" gives 8*1 + 1*2 = 10, so
        /// true. Any other character makes Convert.ToInt16 throw and returns false; an empty string
        /// sums to 0 and returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            short ec = 1;
            short er = 0;
            short es = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int j = strValue.Length;
            int i = j;
            while (i > 0)
            {
                try
                {
                    er = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * ec);
                }
                catch (Exception ex)
                {
                    return false;
                }
                if (er > 9)
                {
                    es = (short)(es + er - 9);
                }
                else
                {
                    es = (short)(er + es);
                }
                ec = (short)(ec + 1);
                if (ec == 3)
                {
                    ec = 1;
                }
                i--;
            }
            // Testing the last character of the decimal text of a non-negative total is the same
            // as testing the total modulo 10.
            return Convert.ToString(es).EndsWith("0");
        }

        /// <summary>
        /// Computes the check digit to append. Weights start at 2 on the rightmost digit because
        /// that digit moves one place left once the check digit is added. The digit is 10 minus the
        /// last digit of the total, with 10 turned into 0. Example: "1" gives 1*2 = 2, so the digit
        /// is 8, and CheckLuhn accepts "18". A non-digit character returns "E" instead of a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short ec = 2;
            short er = 0;
            short es = 0;
            short et = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            int j = strValue.Length;
            int i = j;
            while (i > 0)
            {
                try
                {
                    er = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * ec);
                }
                catch (Exception ex)
                {
                    return "E";
                }
                if (er > 9)
                {
                    es = (short)(es + er - 9);
                }
                else
                {
                    es = (short)(er + es);
                }
                ec = (short)(ec + 1);
                if (ec == 3)
                {
                    ec = 1;
                }
                i--;
            }
            string sum = Convert.ToString(es);
            string lastDigit = sum.Substring(sum.Length - 1, 1);
            et = (short)(10 - Convert.ToInt16(lastDigit));
            if (et == 10)
            {
                et = 0;
            }
            return Convert.ToString(et);
        }

        /// <summary>
        /// Sorts the list view by column indexColumn (0 is the item text) by insertion into a new
        /// array. Each source item is compared with the filled slots in order and placed before the
        /// first slot it should precede, shifting later slots down; an empty slot takes it
        /// directly. Items that compare equal keep their original order. Number and date comparison
        /// both start on, and each is dropped after its third failed parse of a source value.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int i = listView.Items.Count;
            if (i < 1)
            {
                return;
            }
            // The subitem count is read from the first item only.
            short j = (short)listView.Items[0].SubItems.Count;
            bool tryDouble = true;
            bool tryDate = true;
            // Sorting is set to None so the control does not reorder the items again when they are
            // re-added at the end.
            listView.Sorting = SortOrder.None;
            base.Cursor = Cursors.WaitCursor;
            // Placeholder text that marks a slot as still empty; a real cell holding exactly this
            // text would also be taken as an empty slot.
            string tagValue = "%&";
            ListViewItem[] itemArray = new ListViewItem[i];
            int index = 0;
            if (0 < i)
            {
                do
                {
                    // A new ListViewItem already holds one subitem for its text, so each
                    // placeholder ends with j+1 subitems. CloneListViewItem copies all but the
                    // last of them, which matches the j of a source item.
                    itemArray[index] = new ListViewItem();
                    itemArray[index].Text = tagValue;
                    int subItemCount = j;
                    if (0 < subItemCount)
                    {
                        uint remaining = (uint)subItemCount;
                        do
                        {
                            itemArray[index].SubItems.Add(tagValue);
                            remaining = remaining - 1u;
                        }
                        while (remaining > 0u);
                    }
                    index++;
                }
                while (index < i);
            }
            int doubleFailures = 0;
            int dateFailures = 0;
            int source = 0;
            while (source < i)
            {
                int target = 0;
                while (target < i)
                {
                    string left;
                    string right;
                    if (ascending)
                    {
                        // In ascending order the source value is on the left, so it is inserted
                        // before the first stored value that is greater. Descending swaps the
                        // sides, so it goes before the first stored value that is smaller.
                        left = listView.Items[source].SubItems[indexColumn].Text;
                        right = itemArray[target].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        right = listView.Items[source].SubItems[indexColumn].Text;
                        left = itemArray[target].SubItems[indexColumn].Text;
                    }
                    // current is read before any separator change so that it can be compared with
                    // the placeholder text.
                    string current = itemArray[target].SubItems[indexColumn].Text;
                    if (tryDouble)
                    {
                        try
                        {
                            // The left and the right value are changed to the current decimal
                            // separator before CompareStrings gets them.
                            if (strDecimal == ".")
                            {
                                left = left.Replace(",", ".");
                                right = right.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                left = left.Replace(".", ",");
                                right = right.Replace(".", ",");
                            }
                            // Only the first comparison of each source item tests whether its
                            // value parses as a number; ascending ? left : right always picks the
                            // source value.
                            if (target == 0)
                                Convert.ToDouble(ascending ? left : right);
                        }
                        catch (Exception ex)
                        {
                            doubleFailures++;
                            // tryDouble stays true through two failures and turns off for good on
                            // the third, after which every comparison skips the number step.
                            tryDouble = ((doubleFailures <= 2) && tryDouble);
                        }
                    }
                    if (tryDate && target == 0)
                    {
                        try
                        {
                            Convert.ToDateTime(ascending ? left : right);
                        }
                        catch (Exception ex)
                        {
                            dateFailures++;
                            tryDate = ((dateFailures <= 2) && tryDate);
                        }
                    }
                    // The separator changes affect only the comparison; the item copied below is
                    // the unchanged source item.
                    if ((CompareStrings(left, right, tryDouble, tryDate) < 0) && (current != tagValue))
                    {
                        // Moves slots target..i-2 one step down. The last slot is overwritten, and
                        // it still holds a placeholder because fewer than i items have been placed
                        // so far.
                        int shift = (i - 1);
                        if (shift > target)
                        {
                            do
                            {
                                CloneListViewItem(itemArray[shift], itemArray[shift - 1]);
                                shift--;
                            }
                            while (shift > target);
                        }
                        CloneListViewItem(itemArray[target], listView.Items[source]);
                        // Setting target past the end makes the increment below end the inner
                        // loop.
                        target = (i + 1);
                    }
                    else if (current == tagValue)
                    {
                        CloneListViewItem(itemArray[target], listView.Items[source]);
                        target = (i + 1);
                    }
                    target++;
                }
                source++;
            }
            // Items are cleared and the filled copies are added back in array order.
            listView.Items.Clear();
            int k = 0;
            if (0 < i)
            {
                do
                {
                    listView.Items.Add(itemArray[k]);
                    k++;
                }
                while (k < i);
            }
            base.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text and the first Count-1 subitem texts of item2 into item1; index 0 of
        /// SubItems is the item text itself. Any exception, such as item2 having fewer subitems, is
        /// swallowed, so copying stops where it failed.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                int index = 0;
                while (index < (item1.SubItems.Count - 1))
                {
                    item1.SubItems[index].Text = item2.SubItems[index].Text;
                    index++;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The order of tries is number, then date, then text. If a number parse fails, dates are
        /// tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            // Both strings must parse as numbers for this branch to decide; if either fails, the
            // catch falls through to dates and then to text.
            if (tryDouble)
            {
                try
                {
                    double value1 = Convert.ToDouble(string1);
                    double value2 = Convert.ToDouble(string2);
                    if (value1 < value2)
                    {
                        return -1;
                    }
                    if (value1 > value2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                }
            }
            if (tryDate)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);
                    if (date1 < date2)
                    {
                        return -1;
                    }
                    if (date1 > date2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                }
            }
            // string.Compare may return any negative or positive value, so callers test only the
            // sign.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Number-then-text comparison without the date step.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
        /// split on ';' or '|'. A pattern of just '%' matches any non-blank text, 'abc' must match
        /// exactly, 'abc%' is a prefix test, '%abc' a suffix test and '%abc%' a contains test, all
        /// case-sensitive. Blank input on either side gives false. Example: "ab%;%xy" against "abc"
        /// splits into "ab%" and "%xy", and the first matches as a prefix.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!(string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim())))
            {
                strCheck = strCheck.Trim();
                // One slot per separator plus one. The last character is not counted, so a
                // trailing separator adds no empty slot.
                int maximumIndex = 1;
                int lastCountIndex = strSubStrings.Length - 1;
                int k = 0;
                if (0 < lastCountIndex)
                {
                    do
                    {
                        string character = strSubStrings.Substring(k, 1);
                        if ((character == ";") || (character == "|"))
                        {
                            maximumIndex++;
                        }
                        k++;
                    }
                    while (k < lastCountIndex);
                }
                string[] array = new string[maximumIndex];
                int n = 0;
                if (0 < array.Length)
                {
                    do
                    {
                        array[n] = "";
                        n++;
                    }
                    while (n < array.Length);
                }
                short partIndex = 0;
                short start = 0;
                // Appending ";;" ensures the final pattern is followed by a separator inside the
                // scanned range, since the scan below stops one character before the end.
                strSubStrings = strSubStrings + ";;";
                int lastSplitIndex = strSubStrings.Length - 1;
                int i = 0;
                if (0 < lastSplitIndex)
                {
                    do
                    {
                        string character = strSubStrings.Substring(i, 1);
                        if ((character == ";") || (character == "|"))
                        {
                            array[partIndex] = strSubStrings.Substring(start, i - start).Trim();
                            start = (short)(i + 1);
                            partIndex = (short)(partIndex + 1);
                            // Stops once every slot is filled, so the extra separators from the
                            // appended ";;" produce no further parts.
                            if (partIndex == array.Length)
                            {
                                break;
                            }
                        }
                        i++;
                    }
                    while (i < lastSplitIndex);
                }
                int partCount = array.Length;
                int j = 0;
                if (0 < partCount)
                {
                    do
                    {
                        if (array[j] == "%")
                        {
                            return true;
                        }
                        string withoutWildcards = array[j].Replace("%", "");
                        // A pattern whose text without '%' is empty or longer than strCheck cannot
                        // match and is skipped. A '%' only in the middle fits none of the branches
                        // below, so such a pattern never matches.
                        if ((withoutWildcards.Length > 0) && (withoutWildcards.Length <= strCheck.Length))
                        {
                            if (!array[j].Contains("%") && (array[j] == strCheck))
                            {
                                return true;
                            }
                            if ((array[j].Substring(array[j].Length - 1, 1) == "%") && (array[j].Substring(0, 1) == "%"))
                            {
                                array[j] = array[j].Substring(1, array[j].Length - 2);
                                if (strCheck.Contains(array[j]) || (array[j] == strCheck))
                                {
                                    return true;
                                }
                            }
                            else if (array[j].Substring(array[j].Length - 1, 1) == "%")
                            {
                                array[j] = array[j].Substring(0, array[j].Length - 1);
                                if (array[j].Length <= strCheck.Length)
                                {
                                    string compareString = array[j];
                                    if (strCheck.Substring(0, compareString.Length) == compareString)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (array[j].Substring(0, 1) == "%")
                            {
                                array[j] = array[j].Substring(1, array[j].Length - 1);
                                if (array[j].Length <= strCheck.Length)
                                {
                                    string suffix = array[j];
                                    if (strCheck.Substring(strCheck.Length - array[j].Length, suffix.Length) == suffix)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                        j++;
                    }
                    while (j < partCount);
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Builds a payment reference from up to three parts, each placed at position 1, 2 or 3 by
        /// its order field. A part whose order has another value is left out, and parts sharing a
        /// position are joined in the order customer, bill, organisation. When ocrUse is off the
        /// result is just "0". The number is padded to minimumOcrNumber and cut to
        /// maximumOcrNumber, and then its last two characters are replaced by a length digit and a
        /// GetLuhn check digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                return "0";
            }
            string ocrNumber = "";
            switch (ocrCustomerNumberOrder)
            {
                case 1:
                    ocrNumber += customerNumber;
                    break;
            }
            switch (ocrBillNumberOrder)
            {
                case 1:
                    ocrNumber += billNumber;
                    break;
            }
            switch (ocrOrganisationNumberOrder)
            {
                case 1:
                    ocrNumber += organisationNumber;
                    break;
            }
            switch (ocrCustomerNumberOrder)
            {
                case 2:
                    ocrNumber += customerNumber;
                    break;
            }
            switch (ocrBillNumberOrder)
            {
                case 2:
                    ocrNumber += billNumber;
                    break;
            }
            switch (ocrOrganisationNumberOrder)
            {
                case 2:
                    ocrNumber += organisationNumber;
                    break;
            }
            switch (ocrCustomerNumberOrder)
            {
                case 3:
                    ocrNumber += customerNumber;
                    break;
            }
            switch (ocrBillNumberOrder)
            {
                case 3:
                    ocrNumber += billNumber;
                    break;
            }
            switch (ocrOrganisationNumberOrder)
            {
                case 3:
                    ocrNumber += organisationNumber;
                    break;
            }
            // Padding comes first from the start of fillOcrNumber, as far as it reaches, and any
            // remaining gap is filled with zeros below.
            if (ocrNumber.Length < minimumOcrNumber)
            {
                short fillLength = (short)(minimumOcrNumber - ocrNumber.Length);
                if (fillLength > fillOcrNumber.Length)
                {
                    fillLength = (short)fillOcrNumber.Length;
                }
                ocrNumber += fillOcrNumber.Substring(0, fillLength);
            }
            if (ocrNumber.Length < minimumOcrNumber)
            {
                string zeros = "0000000000000000000000000000000000000000";
                ocrNumber += zeros.Substring(0, minimumOcrNumber - ocrNumber.Length);
            }
            short maximum = maximumOcrNumber;
            if (ocrNumber.Length > maximum)
            {
                ocrNumber = ocrNumber.Substring(0, maximum);
            }
            // The length digit is the ones digit of the final length, check digit included, for
            // lengths up to 99: a length of 12 gives "2".
            string strValue = Convert.ToString(ocrNumber.Length);
            if (strValue.Length > 1)
            {
                strValue = strValue.Substring(1, 1);
            }
            // Example: "12345678" becomes "123456" plus length digit "8". GetLuhn("1234568") gives
            // 2 (weighted sum 28), so the result is "12345682", which CheckLuhn accepts. Non-digit
            // parts make the check digit "E".
            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
            ocrNumber += strValue;
            return ocrNumber + GetLuhn(ocrNumber);
        }

        /// <summary>
        /// Removes apostrophes and asterisks everywhere. When fileName is true it also removes the
        /// colon, both slashes, question mark, double quote, angle brackets and vertical bar, so
        /// path separators are kept only for directory paths.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            if (fileName)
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
        /// Returns true for an existing directory. With createPath, the user is asked, in the
        /// language set by selectedLanguage, whether to create it; No returns false, and a failed
        /// creation shows a message and returns false. Without createPath, a message about an
        /// invalid path is shown and false is returned. Any language code other than the four
        /// tested falls to the last text of each chain.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            string text;
            string text2;
            if (Directory.Exists(path))
            {
                return true;
            }
            if (createPath)
            {
                if (selectedLanguage == "en")
                {
                    text = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    text = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                        text2 = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text2 = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text2 = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text2 = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        text2 = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            if (selectedLanguage == "en")
            {
                text2 = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                text2 = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                text2 = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                text2 = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                text2 = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>
        /// Silent form of the creation step in ValidPath: true when the directory exists or is
        /// created, and false with no message when CreateDirectory throws.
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
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Sorts the combo box with the same insertion scheme as SortListView, working on the
        /// ToString text of each item, so after sorting every entry is a string rather than the
        /// original object. Comparison tries numbers first and falls back to text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            // The item count is held as a short.
            short count = (short)comboBox.Items.Count;
            if (count < 1)
            {
                return;
            }
            bool tryDouble = true;
            bool tryDate = true;
            string tagValue = "%&";
            string[] strArray = new string[count - 1 + 1];
            int k = 0;
            int limit = count;
            if (0 < limit)
            {
                do
                {
                    strArray[k] = tagValue;
                    k++;
                }
                while (k < limit);
            }
            int doubleFailures = 0;
            int dateFailures = 0;
            int index = 0;
            while (true)
            {
                limit = count;
                if (index >= limit)
                {
                    break;
                }
                int target = 0;
                while (true)
                {
                    limit = count;
                    if (target >= limit)
                    {
                        break;
                    }
                    string left;
                    string right;
                    if (ascending)
                    {
                        left = comboBox.Items[index].ToString();
                        right = strArray[target];
                    }
                    else
                    {
                        right = comboBox.Items[index].ToString();
                        left = strArray[target];
                    }
                    string current = strArray[target];
                    if (tryDouble)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                left = left.Replace(",", ".");
                                right = right.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                left = left.Replace(".", ",");
                                right = right.Replace(".", ",");
                            }
                            if (target == 0)
                                Convert.ToDouble(ascending ? left : right);
                        }
                        catch (Exception ex)
                        {
                            doubleFailures++;
                            tryDouble = ((doubleFailures <= 2) && tryDouble);
                        }
                    }
                    if (tryDate)
                    {
                        try
                        {
                            Convert.ToDateTime(left);
                        }
                        catch (Exception ex)
                        {
                            dateFailures++;
                            tryDate = ((dateFailures <= 2) && tryDate);
                        }
                    }
                    if ((CompareStrings(left, right, tryDouble) < 0) && (current != tagValue))
                    {
                        // As in SortListView, the last slot still holds the placeholder while
                        // items remain to be placed, so shifting it out loses nothing.
                        int shift = (count - 1);
                        if (shift > target)
                        {
                            do
                            {
                                strArray[shift] = strArray[shift - 1];
                                shift--;
                            }
                            while (shift > target);
                        }
                        strArray[target] = comboBox.Items[index].ToString();
                        limit = count;
                        target = (limit + 1);
                    }
                    else if (current == tagValue)
                    {
                        strArray[target] = comboBox.Items[index].ToString();
                        limit = count;
                        target = (limit + 1);
                    }
                    target++;
                }
                index++;
            }
            // Every slot has been filled once all items are placed, so no placeholder text is
            // re-added.
            comboBox.Items.Clear();
            int n = 0;
            limit = count;
            if (0 < limit)
            {
                do
                {
                    comboBox.Items.Add(strArray[n]);
                    n++;
                }
                while (n < limit);
            }
        }

        /// <summary>
        /// Counts single-character occurrences of divider in the trimmed phrase and adds one, so an
        /// empty phrase gives 1 and "a,b,,c" with "," gives 4. Each character is compared with the
        /// whole divider, so a longer divider never matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int count = 0;
            int index = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(index, 1) == divider)
                    {
                        count++;
                    }
                    index++;
                }
                while (index < length);
            }
            return count + 1;
        }

        /// <summary>
        /// Space-divided count. A blank phrase gives 0, and each space counts separately, so "a  b"
        /// gives 3.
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
            int index = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(index, 1) == " ")
                    {
                        count++;
                    }
                    index++;
                }
                while (index < length);
            }
            return count + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase on divider into CountWords(phrase, divider) trimmed pieces and
        /// keeps empty pieces between adjacent dividers. Example: "a, b" with "," gives "a" and
        /// "b"; "a," gives "a" and ""; an empty phrase gives a single "".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            string[] strArray;
            short wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0)
            {
                strArray = new string[1];
                strArray[0] = "";
                return strArray;
            }
            strArray = new string[wordCount - 1 + 1];
            int k = 0;
            if (0 < strArray.Length)
            {
                do
                {
                    strArray[k] = "";
                    k++;
                } while (k < strArray.Length);
            }
            int length = -1;
            int start = 0;
            int index = 0;
            int position = 0;
            if (0 < phrase.Length)
            {
                do
                {
                    // After this increment, length equals position minus start, the size of the
                    // piece before the current character.
                    length++;
                    if (phrase.Substring(position, 1).Contains(divider))
                    {
                        if (length >= 0)
                        {
                            strArray[index] = phrase.Substring(start, length);
                            strArray[index] = strArray[index].Trim();
                            index++;
                        }
                        if (index == CountWords(phrase, divider))
                        {
                            return strArray;
                        }
                        start = position + 1;
                        length = -1;
                    }
                    position++;
                } while (position < phrase.Length);
            }
            if (phrase.Length > 0)
            {
                // The text after the last divider becomes the last piece; length + 1 covers it up
                // to the end of the phrase.
                strArray[index] = phrase.Substring(start, length + 1).Trim();
            }
            return strArray;
        }

        /// <summary>
        /// Splits the trimmed phrase on spaces and treats a run of spaces as one divider; a blank
        /// phrase gives an empty array. Example: "ab  cd" is sized for 3 words, stores "ab" and
        /// "cd", and is resized to 2.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            short wordCount = (short)CountWords(phrase);
            string[] strArray = new string[wordCount - 1 + 1];
            int length = 0;
            int start = 0;
            int index = 0;
            // Scanning starts at the second character because a trimmed phrase never begins with a
            // space.
            int position = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    length++;
                    // A space right after another space gives a zero-length word, which is not
                    // stored. Its slot is cut off at the end of the array.
                    if (phrase.Substring(position, 1).Contains(" "))
                    {
                        if (length != 0)
                        {
                            strArray[index] = phrase.Substring(start, length);
                            index++;
                        }
                        if (index == CountWords(phrase))
                        {
                            return strArray;
                        }
                        start = position + 1;
                        length = -1;
                    }
                    position++;
                } while (position < phrase.Length);
            }
            // The last word runs from start to the end; a single-character phrase skips the loop
            // and is stored whole.
            strArray[index] = phrase.Substring(start, length + 1);
            // Resizing drops the slots left unused by collapsed runs of spaces.
            Array.Resize(ref strArray, index + 1);
            return strArray;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and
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
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Number of ';'-separated entries: the separator count plus one, so an empty phrase gives
        /// 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int length = phrase.Length;
            int count = 0;
            int index = 0;
            if (0 < length)
            {
                do
                {
                    if (phrase.Substring(index, 1) == ";")
                    {
                        count++;
                    }
                    index++;
                }
                while (index < length);
            }
            return count + 1;
        }

        /// <summary>
        /// Entries are split on ';' and each is trimmed. A blank phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            int stringCount = CountServerStrings(phrase);
            int length;
            string[] strArray = new string[stringCount - 1 + 1];
            length = 0;
            int start = 0;
            int index = 0;
            int position = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    length++;
                    if (phrase.Substring(position, 1).Contains(";"))
                    {
                        // length is at least 0 here, so empty entries between adjacent separators
                        // are kept as "": "a;;b" gives "a", "" and "b".
                        if (length >= 0)
                        {
                            strArray[index] = phrase.Substring(start, length);
                            strArray[index] = strArray[index].Trim();
                            index++;
                        }
                        if (index == CountServerStrings(phrase))
                        {
                            return strArray;
                        }
                        start = position + 1;
                        length = -1;
                    }
                    position++;
                }
                while (position < phrase.Length);
            }
            // The entry after the last ';' fills the final slot; a trailing ';' leaves "" there.
            strArray[index] = phrase.Substring(start, length + 1).Trim();
            return strArray;
        }
    }
}
