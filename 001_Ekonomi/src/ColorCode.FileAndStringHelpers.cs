/*
 * Helpers for the ColorCode form that check binary file headers, save a small settings file,
 * compute Luhn check digits and build the OCR reference from them, sort ListView and ComboBox
 * contents in place, match text against ';' or '|' separated wildcard patterns, clean up and
 * create paths, and split text into words or ';' separated server strings. CreateOCR joins its
 * parts, pads and trims them, writes a length digit and finishes with GetLuhn, so its output
 * passes CheckLuhn. Both sorters fill a buffer by insertion using CompareStrings and then replace
 * the control's items, relying on strDecimal to normalise number separators first. Messages shown
 * to the user take their text from selectedLanguage.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Ekonomi
{
    public partial class ColorCode : Form
    {
        public string strDecimal;
        /// <summary>
        /// Concatenated directly with "Ekonomi.bin" in SaveFileSettings, so it needs its trailing
        /// directory separator for the file to land inside the directory.
        /// </summary>
        public string mainDirectory;
        /// <summary>
        /// Returns true only when the file opens and its first BinaryReader string
        /// (length-prefixed) equals "Users" exactly; a missing file, an unreadable file or one too
        /// short for the prefix ends in the catch and gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileStream = null;
            bool result;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                if (binaryReader.ReadString() != "Users")
                {
                    fileStream.Close();
                    result = false;
                    return result;
                }
                fileStream.Close();
            }
            catch (Exception)
            {
                try
                {
                    // When opening the file failed, fileStream is still null and Close throws; the
                    // inner empty catch absorbs that so false is still returned.
                    fileStream.Close();
                }
                catch (Exception)
                {
                }
                result = false;
                return result;
            }
            return true;
        }
        /// <summary>
        /// Same check as LoadUsersTest, but only the first eight characters of the leading string
        /// must be "Settings", so longer headers that start with it pass; a string shorter than
        /// eight characters makes Substring throw, which the catch turns into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            bool result;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                if (binaryReader.ReadString().Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    result = false;
                    return result;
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
                result = false;
                return result;
            }
            return true;
        }
        /// <summary>
        /// Returns true without opening or reading any file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }
        /// <summary>
        /// Writes useAdvancedFileSettings in its text form ("True" or "False") followed by
        /// fileNameFileSettings, each as a length-prefixed BinaryWriter string; FileMode.Create
        /// replaces any existing file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // The stream is opened before the try, so a failure to create the file is not caught
            // here and reaches the caller.
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            bool result;
            try
            {
                bool flag = useAdvancedFileSettings;
                binaryWriter.Write(flag.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                result = false;
                return result;
            }
            fileStream.Close();
            return true;
        }
        /// <summary>
        /// Returns "" for an empty name and the name unchanged for an empty extension; dots are
        /// stripped from the extension before one is added back. With removeOtherExtensions,
        /// everything from the first dot anywhere in the string is dropped, so "report.old.txt"
        /// with ".pdf" gives "report.pdf"; without it the result is "report.old.txt.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool flag = true;
            if (string.IsNullOrEmpty(fileName))
                return "";
            if (string.IsNullOrEmpty(extension))
                return fileName;
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == flag)
            {
                int num = 0;
                while (num < fileName.Length)
                {
                    if (fileName.Substring(num, 1) == ".")
                    {
                        fileName = fileName.Substring(0, num);
                        break;
                    }
                    num++;
                }
            }
            return fileName + "." + extension;
        }
        /// <summary>
        /// Luhn test: hyphens and spaces are dropped, then digits from the right are weighted
        /// 1,2,1,2..., products above 9 lose 9, and the number is valid when the sum ends in 0.
        /// Example "18": 8*1=8, 1*2=2, sum 10, so true. A non-digit makes Convert.ToInt16 throw and
        /// gives false; an empty string sums to 0 and gives true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            bool result;
            bool flag = true;
            short num2 = 1;
            short num3 = 0;
            short num4 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for(int num5 = strValue.Length; num5 > 0; num5--)
            {
                try
                {
                    num4 = (short)(Convert.ToInt16(strValue.Substring(num5 - 1, 1)) * num2);
                }
                catch (Exception)
                {
                    result = false;
                    return result;
                }
                if (num4 > 9)
                {
                    num3 = (short)(num3 + num4 - 9);
                }
                else
                {
                    num3 = (short)(num4 + num3);
                }
                // The weight toggles between 1 and 2: incrementing 2 gives 3, which is reset to 1.
                num2 = (short)(num2 + 1);
                num2 = ((num2 != 3) ? num2 : (short)1);
            }
            return Convert.ToString(num3).EndsWith("0") == flag;
        }
        /// <summary>
        /// Computes the check digit to append. Weights start at 2 for the rightmost digit because
        /// that digit moves one place left once the check digit is added after it. Example "1":
        /// 1*2=2, sum 2, 10-2=8, and "18" passes CheckLuhn. A non-digit returns "E", and an empty
        /// string gives "0".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short num2 = 2;
            short num3 = 0;
            short num4 = 0;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            for (int num5 = strValue.Length; num5 > 0; num5--)
            {
                try
                {
                    num4 = (short)(Convert.ToInt16(strValue.Substring(num5 - 1, 1)) * num2);
                }
                catch (Exception)
                {
                    return "E";
                }
                if (num4 > 9)
                {
                    num3 = (short)(num3 + num4 - 9);
                }
                else
                {
                    num3 = (short)(num4 + num3);
                }
                num2 = (short)(num2 + 1);
                num2 = ((num2 != 3) ? num2 : (short)1);
            }
            string text = Convert.ToString(num3);
            // Only the last digit of the sum matters; 10 minus it gives the check digit, and a
            // result of 10 (sum ending in 0) becomes 0.
            string value = text.Substring(text.Length - 1, 1);
            short num6 = (short)(10 - Convert.ToInt16(value));
            num6 = ((num6 != 10) ? num6 : (short)0);
            return Convert.ToString(num6);
        }
        /// <summary>
        /// Sorts the items of listView by the text of column indexColumn, using an insertion sort
        /// into a buffer of blank items, then clears the control and adds the buffer back. Each
        /// existing item is compared against the filled buffer slots in order and goes before the
        /// first one it should precede, or into the first empty slot. Does nothing for an empty
        /// list; indexColumn must be below the subitem count of every item.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag = true;
            int num2 = listView.Items.Count;
            if (!(num2 < 1))
            {
                // The subitem count is taken from the first item and used to shape every buffer
                // item.
                short num1 = (short)listView.Items[0].SubItems.Count;
                bool flag2 = true;
                bool flag5 = true;
                // Turning off the control's own sorting keeps the Items.Add calls at the end from
                // reordering the result.
                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;
                // Placeholder marking a buffer slot as still empty; a slot counts as filled once
                // its column text differs from it.
                string text = "%&";
                ListViewItem[] array = new ListViewItem[num2];
                int num = 0;
                if (0 < num2)
                {
                    do
                    {
                        // A new ListViewItem already has subitem 0 for its Text, so after the
                        // inner loop it holds num1+1 subitems; CloneListViewItem copies Count-1 of
                        // them, which matches the source item's num1.
                        array[num] = new ListViewItem();
                        array[num].Text = text;
                        if (0 < (int)num1)
                        {
                            uint num9 = (uint)num1;
                            do
                            {
                                array[num].SubItems.Add(text);
                                num9 -= 1u;
                            }
                            while (num9 > 0u);
                        }
                        num++;
                    }
                    while (num < num2);
                }
                int num7 = 0;
                int num4 = 0;
                for(int num10 = 0; num10 < num2; num10++)
                {
                    for(int num11 = 0; num11 < num2; num11++)
                    {
                        string text2;
                        string text3;
                        // Swapping the operands flips the test below: ascending inserts when the
                        // item is less than the slot, descending when the slot is less than the
                        // item.
                        if (ascending == flag)
                        {
                            text2 = listView.Items[num10].SubItems[(int)indexColumn].Text;
                            text3 = array[num11].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            text3 = listView.Items[num10].SubItems[(int)indexColumn].Text;
                            text2 = array[num11].SubItems[(int)indexColumn].Text;
                        }
                        // text4 is always the slot's own column text, whatever the direction, so
                        // the empty-slot test does not depend on ascending.
                        string text4 = array[num11].SubItems[(int)indexColumn].Text;
                        // The column is treated as numeric until three values fail to parse, and
                        // the date check works the same way. The separator is swapped to
                        // strDecimal in both text2 and text3, which CompareStrings then gets.
                        // Empty slots are not probed.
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
                                if (num11 == 0)
                                    Convert.ToDouble(ascending ? text2 : text3);
                            }
                            catch (Exception)
                            {
                                num7++;
                                flag2 = ((num7 <= 2) ? flag2 : false);
                            }
                        }
                        if (flag5 == flag && num11 == 0)
                        {
                            try
                            {
                                DateTime dateTime = Convert.ToDateTime(ascending ? text2 : text3);
                            }
                            catch (Exception)
                            {
                                num4++;
                                flag5 = ((num4 <= 2) ? flag5 : false);
                            }
                        }
                        // Slots fill from the front, so the scan meets filled slots first; the
                        // item goes before the first filled slot it precedes, or into the first
                        // empty slot when it precedes none.
                        if (CompareStrings(text2, text3, flag2, flag5) < 0 && text4 != text)
                        {
                            // Shifts every slot from num11 onward down by one, starting from the
                            // last; fewer than num2 items have been placed so far, so the last
                            // slot is still empty and nothing is overwritten.
                            int num8 = num2 - 1;
                            if (num8 > num11)
                            {
                                do
                                {
                                    CloneListViewItem(array[num8], array[num8 - 1]);
                                    num8--;
                                }
                                while (num8 > num11);
                            }
                            CloneListViewItem(array[num11], listView.Items[num10]);
                            // Setting the index past the end leaves the inner loop once the item
                            // is placed.
                            num11 = num2 + 1;
                        }
                        else if (text4 == text)
                        {
                            CloneListViewItem(array[num11], listView.Items[num10]);
                            num11 = num2 + 1;
                        }
                    }
                }
                // The buffer items are added rather than the originals, so the control ends up
                // with items that carry only the copied text; other ListViewItem properties such
                // as Tag are not copied by CloneListViewItem.
                listView.Items.Clear();
                int num5 = 0;
                if (0 < num2)
                {
                    do
                    {
                        listView.Items.Add(array[num5]);
                        num5++;
                    }
                    while (num5 < num2);
                }
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies item2's Text and the text of the first Count-1 subitems into item1. Any
        /// exception, such as item2 having fewer subitems, is swallowed and leaves item1 partly
        /// copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for(int num = 0; num < item1.SubItems.Count - 1; num++)
                {
                    item1.SubItems[num].Text = item2.SubItems[num].Text;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns -1, 0 or 1 from a numeric or date comparison when the matching flag is set and
        /// both strings convert; otherwise it returns the culture-sensitive string.Compare result
        /// cast to short. Callers only test for a negative value. Example: "10" against "9" with
        /// tryDouble gives 1, while string.Compare alone would put "10" first.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool flag = true;
            short result;
            // If a number parse fails, dates are tried next when tryDate is set, then text.
            if (tryDouble == flag)
            {
                try
                {
                    double num = Convert.ToDouble(string1);
                    double num2 = Convert.ToDouble(string2);
                    if (num < num2)
                    {
                        result = -1;
                        return result;
                    }
                    if (num > num2)
                    {
                        result = 1;
                        return result;
                    }
                    result = 0;
                    return result;
                }
                catch (Exception)
                {
                }
            }
            // If a number parse fails, dates are tried next when tryDate is set, then text. Any
            // parse failure falls through to the plain string comparison.
            if (tryDate == flag)
            {
                try
                {
                    DateTime dateTime = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);
                    if (dateTime < dateTime2)
                    {
                        result = -1;
                        return result;
                    }
                    if (dateTime > dateTime2)
                    {
                        result = 1;
                        return result;
                    }
                    result = 0;
                    return result;
                }
                catch (Exception)
                {
                }
            }
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Overload with date comparison turned off, used by SortComboBox.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings separated by
        /// ';' or '|'. In a trimmed pattern, "%" alone matches any non-blank text, a pattern
        /// without % must equal strCheck, "%x%" needs x inside it, "x%" needs it to start with x,
        /// and "%x" needs it to end with x; matching is case-sensitive. A pattern with % only in
        /// the middle matches nothing. Blank input on either side gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                int num = 1;
                // The count stops before the last character, so a trailing separator does not add
                // an extra slot.
                for(int num1 = 0; num1 < strSubStrings.Length - 1; num1++)
                {
                    if (strSubStrings.Substring(num1, 1) == ";" || strSubStrings.Substring(num1, 1) == "|")
                    {
                        num++;
                    }
                }
                string[] array = new string[num];
                for(int num2 = 0; num2 < array.Length; num2++)
                {
                    array[num2] = "";
                }
                short num3 = 0;
                short num4 = 0;
                // The appended separators make sure the final pattern is followed by one and is
                // stored by the loop below, which stops once every slot is filled. Example:
                // "abc%;%xyz" gives "abc%" and "%xyz", and "abcdef" then matches the first.
                strSubStrings += ";;";
                for(int num5 = 0; num5 < strSubStrings.Length - 1; num5++)
                {
                    if (strSubStrings.Substring(num5, 1) == ";" || strSubStrings.Substring(num5, 1) == "|")
                    {
                        array[(int)num3] = strSubStrings.Substring((int)num4, num5 - (int)num4).Trim();
                        num4 = (short)(num5 + 1);
                        num3 = (short)(num3 + 1);
                        if (num3 == array.Length)
                        {
                            break;
                        }
                    }
                }
                for(int num6 = 0; num6 < array.Length; num6++)
                {
                    if (array[num6] == "%")
                    {
                        return true;
                    }
                    // The pattern without its % signs must be non-empty and no longer than
                    // strCheck, which also keeps the Substring calls below in range.
                    if (array[num6].Replace("%", "").Length > 0 && array[num6].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!array[num6].Contains("%") && array[num6] == strCheck)
                            return true;
                        if (array[num6].Substring(array[num6].Length - 1, 1) == "%" && array[num6].Substring(0, 1) == "%")
                        {
                            array[num6] = array[num6].Substring(1, array[num6].Length - 2);
                            if (strCheck.Contains(array[num6]) || strCheck == array[num6])
                                return true;
                        }
                        else if (array[num6].Substring(array[num6].Length - 1, 1) == "%")
                        {
                            array[num6] = array[num6].Substring(0, array[num6].Length - 1);
                            if (array[num6].Length <= strCheck.Length)
                            {
                                string text = array[num6];
                                if (strCheck.Substring(0, text.Length) == text)
                                    return true;
                            }
                        }
                        else if (array[num6].Substring(0, 1) == "%")
                        {
                            array[num6] = array[num6].Substring(1, array[num6].Length - 1);
                            if (array[num6].Length <= strCheck.Length)
                            {
                                string text2 = array[num6];
                                if (strCheck.Substring(strCheck.Length - array[num6].Length, text2.Length) == text2)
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
        /// Builds a numeric reference, returning "0" when ocrUse is off. Otherwise the three parts
        /// are joined in the slots given by their order fields, 1 then 2 then 3, and a part with
        /// any other order is left out. Example with minimumOcrNumber 8, fillOcrNumber "9" and the
        /// maximum not reached: "123"+"4567" pads to "12345679", the last two digits are replaced
        /// by the length digit 8 to give "1234568", and GetLuhn adds 2 for "12345682".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                return "0";
            }
            string text = "";
            if (ocrCustomerNumberOrder == 1)
            {
                text += customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                text += billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                text += organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                text += customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                text += billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                text += organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                text += customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                text += billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                text += organisationNumber;
            }
            // Padding first takes as much of fillOcrNumber as is needed, and zeros then make up
            // any shortfall that remains.
            if (text.Length < (int)minimumOcrNumber)
            {
                // num is the shortfall, capped at fillOcrNumber's length so the Substring below
                // stays in range.
                short num = (short)((int)minimumOcrNumber - text.Length);
                if ((int)num > fillOcrNumber.Length)
                {
                    num = (short)fillOcrNumber.Length;
                }
                text += fillOcrNumber.Substring(0, (int)num);
            }
            if (text.Length < (int)minimumOcrNumber)
            {
                string str = "0000000000000000000000000000000000000000";
                text += str.Substring(0, (int)((int)minimumOcrNumber - text.Length));
            }
            short num2 = maximumOcrNumber;
            if ((int)text.Length > (int)num2)
            {
                text = text.Substring(0, (int)num2);
            }
            // Only one digit of the length is kept: for lengths of 10 to 99 it is the second,
            // which is the last digit.
            string text2 = Convert.ToString(text.Length);
            if (text2.Length > 1)
            {
                text2 = text2.Substring(1, 1);
            }
            // Dropping two characters and then adding the length digit and the check digit keeps
            // the final length equal to the trimmed length, so the length digit describes the
            // finished reference.
            text = text.Substring(0, text.Length - 2);
            text += text2;
            return text + GetLuhn(text);
        }
        /// <summary>
        /// Always removes apostrophes and asterisks. With fileName set it also removes : \ / ? "
        /// &lt; &gt; |, so the result can serve as a single file name but no longer as a path.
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
        /// Returns true at once for an existing directory. With createPath set, the user is asked
        /// whether to create it, in the text chosen by selectedLanguage with the final else branch
        /// as the default; No gives false, and a failed CreateDirectory shows a message and gives
        /// false. Without createPath, a missing directory is reported as invalid and gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool result;
            bool flag = true;
            string text;
            string text2;
            bool flag2;
            if (Directory.Exists(path))
            {
                result = true;
                return result;
            }
            if (createPath == flag)
            {
                if (selectedLanguage == "en")
                {
                    text = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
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
                DialogResult dialogResult = MessageBox.Show(this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.No)
                {
                    result = false;
                    return result;
                }
                try
                {
                    Directory.CreateDirectory(path);
                    result = true;
                    return result;
                }
                catch (Exception)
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
                    MessageBox.Show(text2, this.GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    flag2 = false;
                }
                return flag2;
            }
            if (selectedLanguage == "en")
            {
                text = "The path is invalid.";
            }
            else if (selectedLanguage == "no")
            {
                text = "Filbanen er ugyldig.";
            }
            else if (selectedLanguage == "de")
            {
                text = "Filstien er ugyldig.";
            }
            else if (selectedLanguage == "fi")
            {
                text = "Hakemistoa ei voitu luoda.";
            }
            else
            {
                text = "Sökvägen är ogiltig.";
            }
            MessageBox.Show(text, this.GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            result = false;
            return result;
        }
        /// <summary>
        /// Counterpart of ValidPath that shows no messages: true when the directory exists or can
        /// be created, false when CreateDirectory throws.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            bool result;
            if (Directory.Exists(path))
            {
                result = true;
                return result;
            }
            try
            {
                Directory.CreateDirectory(path);
                result = true;
                return result;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Sorts comboBox items by their ToString text with the same buffer insertion as
        /// SortListView, but on plain strings and with comparisons by number or text only, never by
        /// date. The items are replaced by their strings, so item objects of other types do not
        /// survive. Does nothing when the list is empty.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool flag = true;
            short num = (short)comboBox.Items.Count;
            if (!(num < 1))
            {
                bool flag3 = true;
                bool flag2 = true;
                string text = "%&";
                string[] array = new string[(int)num];
                int num2 = 0;
                int num4 = (int)num;
                if (0 < num4)
                {
                    do
                    {
                        array[num2] = text;
                        num2++;
                    } while (num2 < num4);
                }
                int num6 = 0;
                int num7 = 0;
                for (int num9 = 0; num9 < num; num9++)
                {
                    for (int j = 0; j < num; j++)
                    {
                        string text2;
                        string text3;
                        if (ascending == flag)
                        {
                            text2 = comboBox.Items[num9].ToString();
                            text3 = array[j];
                        }
                        else
                        {
                            text3 = comboBox.Items[num9].ToString();
                            text2 = array[j];
                        }
                        string text4 = array[j];
                        if (flag3 == flag)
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
                                if (j == 0)
                                    Convert.ToDouble(ascending ? text2 : text3);
                            }
                            catch (Exception)
                            {
                                num6++;
                                flag3 = ((num6 <= 2) ? flag3 : false);
                            }
                        }
                        if (flag2 == flag)
                        {
                            try
                            {
                                DateTime dateTime = Convert.ToDateTime(text2);
                            }
                            catch (Exception)
                            {
                                num7++;
                                flag2 = ((num7 <= 2) ? flag2 : false);
                            }
                        }
                        if (CompareStrings(text2, text3, flag3) < 0 && text4 != text)
                        {
                            short num11 = (short)((int)num - 1);
                            if ((int)num11 > j)
                            {
                                do
                                {
                                    // Slots hold strings, so shifting simply moves each one down a
                                    // place instead of copying text between items.
                                    array[(int)num11] = array[(int)num11 - 1];
                                    num11 -= 1;
                                } while ((int)num11 > j);
                            }
                            array[j] = comboBox.Items[num9].ToString();
                            num4 = (int)num;
                            j = num4 + 1;
                        }
                        else if (text4 == text)
                        {
                            array[j] = comboBox.Items[num9].ToString();
                            num4 = (int)num;
                            j = num4 + 1;
                        }
                    }
                }
                comboBox.Items.Clear();
                int num12 = 0;
                int num13 = (int)num;
                if (0 < num13)
                {
                    do
                    {
                        comboBox.Items.Add(array[num12]);
                        num12++;
                    } while (num12 < num13);
                }
            }
        }
        /// <summary>
        /// Counts occurrences of divider in the trimmed phrase plus one, so an empty phrase counts
        /// 1 and "a,b,,c" with "," counts 4. Each character is compared with the whole divider, so
        /// only a single-character divider can ever match.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int num = phrase.Length;
            int num2 = 0;
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    if (phrase.Substring(num3, 1) == divider)
                    {
                        num2++;
                    }
                    num3++;
                } while (num3 < num);
            }
            return num2 + 1;
        }
        /// <summary>
        /// Counts spaces plus one in the trimmed phrase, giving 0 for a blank phrase. Each space in
        /// a run counts, so "a  b" gives 3, and GetWords(string) trims the surplus slots.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int num = phrase.Length;
            int num2 = 0;
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    if (phrase.Substring(num3, 1) == " ")
                    {
                        num2++;
                    }
                    num3++;
                } while (num3 < num);
            }
            return num2 + 1;
        }
        /// <summary>
        /// Splits the trimmed phrase at each divider and trims every piece, keeping empty pieces,
        /// so the array length is CountWords(phrase, divider). Example: "a, b" with "," stores
        /// Substring(0,1) = "a" at the comma, and after the loop the rest, " b", trims to "b". An
        /// empty phrase gives one empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            short num = (short)this.CountWords(phrase, divider);
            if (num == 0)
            {
                return new string[]
                {
                    ""
                };
            }
            string[] array = new string[(int)num];
            short num2 = 0;
            if (0 < array.Length)
            {
                do
                {
                    array[(int)num2] = "";
                    num2 = (short)((int)num2 + 1);
                }
                while ((int)num2 < array.Length);
            }
            // num3 counts the characters since the last divider, starting at -1 so it reads 0 on
            // the first character; num4 is where the current piece starts.
            int num3 = -1;
            int num4 = 0;
            short num5 = 0;
            int num6 = 0;
            if (0 < phrase.Length)
            {
                do
                {
                    num3++;
                    if (phrase.Substring(num6, 1).Contains(divider))
                    {
                        if (num3 >= 0)
                        {
                            array[(int)num5] = phrase.Substring(num4, num3);
                            array[(int)num5] = array[(int)num5].Trim();
                            num5 = (short)((int)num5 + 1);
                        }
                        if ((int)num5 == this.CountWords(phrase, divider))
                        {
                            return array;
                        }
                        num4 = num6 + 1;
                        num3 = -1;
                    }
                    num6++;
                }
                while (num6 < phrase.Length);
            }
            if (phrase.Length > 0)
            {
                array[(int)num5] = phrase.Substring(num4, num3 + 1).Trim();
            }
            return array;
        }
        /// <summary>
        /// Splits the trimmed phrase at spaces, skipping the empty pieces that runs of spaces
        /// produce, and shrinks the array to the words found. Example "a  b": the first space
        /// stores "a", the second finds num at 0 and stores nothing, and "b" is taken after the
        /// loop, giving two entries. An empty phrase gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            string[] array = new string[this.CountWords(phrase)];
            int num = 0;
            int num5 = 0;
            int num3 = 0;
            // Scanning starts at index 1 because a trimmed phrase cannot begin with a space. num
            // counts the current word's length, and -1 after a space makes it read 0 on the next
            // character.
            int num4 = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    num = ((num < 0) ? 0 : (num + 1));
                    if (phrase.Substring(num4, 1).Contains(" "))
                    {
                        if (num != 0)
                        {
                            array[num3] = phrase.Substring(num5, num);
                            num3++;
                        }
                        if (num3 == this.CountWords(phrase))
                        {
                            return array;
                        }
                        num5 = num4 + 1;
                        num = -1;
                    }
                    num4++;
                }
                while (num4 < phrase.Length);
            }
            // The last word has no space after it, so it is stored here; a one-character phrase
            // skips the loop and lands here whole.
            array[num3] = phrase.Substring(num5, num + 1);
            Array.Resize(ref array, num3 + 1);
            return array;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an English error box
        /// and falls back to None.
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
            System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }
        /// <summary>
        /// Number of ';' in the trimmed phrase plus one, which sizes the array in
        /// GetServerStringArray.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int num = phrase.Length;
            int num2 = 0;
            int num3 = 0;
            if (0 < num)
            {
                do
                {
                    if (phrase.Substring(num3, 1) == ";")
                    {
                        num2++;
                    }
                    num3++;
                } while (num3 < num);
            }
            return num2 + 1;
        }
        /// <summary>
        /// Splits the trimmed phrase at ';' and trims each entry, keeping empty entries, so "a;;b"
        /// gives "a", "" and "b", and a trailing ';' adds a final "". A blank phrase gives an empty
        /// array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] array = new string[CountServerStrings(phrase)];
            int num = 0;
            int num3 = 0;
            int num2 = 0;
            int num4 = 1;
            if (1 < phrase.Length)
            {
                do
                {
                    num = ((num < 0) ? 0 : (num + 1));
                    if (phrase.Substring(num4, 1).Contains(";"))
                    {
                        if (num >= 0)
                        {
                            // Two ';' in a row reach this with num at 0, so Substring stores an
                            // empty entry rather than skipping it.
                            array[num2] = phrase.Substring(num3, num);
                            array[num2] = array[num2].Trim();
                            num2++;
                        }
                        if (num2 == CountServerStrings(phrase))
                        {
                            return array;
                        }
                        num3 = num4 + 1;
                        num = -1;
                    }
                    num4++;
                }
                while (num4 < phrase.Length);
            }
            array[num2] = phrase.Substring(num3, num + 1).Trim();
            return array;
        }
    }
}
