/*
 * Form helpers that check the header of binary users and settings files, write the file settings
 * file, build and check Luhn digits and OCR references, match text against wildcard lists, split
 * words and server lists, clean and create paths, and sort ListView and ComboBox contents in
 * place. Both sorts use one insertion scheme: a buffer prefilled with the sentinel text "%&" is
 * filled slot by slot, and CompareStrings orders values as numbers, then dates, then text.
 * CreateOCR takes its final digit from GetLuhn, and CheckLuhn accepts strings built that way.
 * Messages follow selectedLanguage, and the sorts and OCR builder read form fields such as
 * strDecimal and the ocr settings.
 */
using System;
using System.Data.OleDb;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroupAdvanced : Form
    {
        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string, in the form
        /// BinaryWriter.Write(string) produces, is exactly "Users"; any exception, such as a
        /// missing or unreadable file, gives false.
        /// </summary>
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
            catch (Exception ex)
            {
                // fileStream is still null when the FileStream constructor threw, so Close can
                // fail here; that second exception is swallowed so the method still returns false.
                try
                {
                    fileStream.Close();
                }
                catch (Exception ex2)
                {
                }
                result = false;
                return result;
            }
            return true;
        }

        /// <summary>
        /// Like LoadUsersTest, but only the first eight characters of the leading string must be
        /// "Settings", so longer headers that begin with it pass. A string shorter than eight
        /// characters makes Substring throw, and the catch turns that into false.
        /// </summary>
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
            catch (Exception ex)
            {
                try
                {
                    fileStream.Close();
                }
                catch (Exception ex2)
                {
                }
                result = false;
                return result;
            }
            return true;
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Recreates Ekonomi.bin in mainDirectory, truncating any earlier copy, and writes two
        /// length-prefixed strings in this order: useAdvancedFileSettings as "True" or "False",
        /// then fileNameFileSettings. Code reading the file must take them back in the same order.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fileStream);
            bool result;
            try
            {
                bool flag = this.useAdvancedFileSettings;
                binaryWriter.Write(flag.ToString());
                binaryWriter.Write(this.fileNameFileSettings);
            }
            catch (Exception ex)
            {
                result = false;
                return result;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Returns fileName ending in "." plus extension. Example: ("report.v2.txt", ".pdf", true)
        /// gives "report.pdf", and with false gives "report.v2.txt.pdf". An empty fileName gives ""
        /// and an empty extension returns fileName unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            bool flag = true;

            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // Dots are stripped from the extension so ".pdf" and "pdf" give the same single-dot
            // result.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == flag)
            {
                // Finds the first dot anywhere in the string, directory parts included, and cuts
                // from there; a name with no dot is kept whole.
                int containsPoint = 0;

                while (containsPoint < fileName.Length)
                {
                    if (fileName.Substring(containsPoint, 1) == ".") break;
                    containsPoint += 1;
                }

                if (containsPoint < fileName.Length)
                {
                    fileName = fileName.Substring(0, containsPoint);
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// Luhn check of a full number including its check digit: from the rightmost digit the
        /// weights alternate 1, 2, 1, and so on, and the number is valid when the sum ends in 0.
        /// Example "79927398713" sums to 70, so true. Hyphens and spaces are ignored; any other
        /// non-digit makes Convert.ToInt16 throw and the result false. An empty string sums to 0
        /// and returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            bool flag = true;
            int length = strValue.Length;
            short multiplier = 1;
            short sum = 0;
            short adjusted = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // Length is recounted after the separators are removed so the loop indexes only the
            // cleaned digits.
            length = strValue.Length;

            for (int position = length; position > 0; position--)
            {
                try
                {
                    adjusted =
                        (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * multiplier);
                }
                catch (Exception ex)
                {
                    return false;
                }

                // A doubled digit is at most 18, so subtracting 9 is the same as adding its two
                // digits: 8 × 2 = 16 adds 7.
                if (adjusted > 9)
                {
                    sum = (short)(sum + adjusted - 9);
                }
                else
                {
                    sum = (short)(adjusted + sum);
                }

                multiplier++;

                if (multiplier == 3)
                {
                    multiplier = 1;
                }
            }

            // Testing the last character of the sum's text is the same as testing that the sum is
            // a multiple of ten.
            return Convert.ToString(sum).EndsWith("0") == flag;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue; weights start at 2 on the rightmost
        /// digit because the appended digit will take the weight-1 place. Example "7992739871" sums
        /// to 67, last digit 7, so the result is "3". A non-digit left after hyphen and space
        /// removal returns "E"; an empty string returns "0".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int length = strValue.Length;
            short multiplier = 2;
            short sum = 0;
            short control;
            short adjusted = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;

            for (int position = length; position > 0; position--)
            {
                try
                {
                    adjusted =
                        (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * multiplier);
                }
                catch (Exception ex)
                {
                    return "E";
                }

                if (adjusted > 9)
                {
                    sum = (short)(sum + adjusted - 9);
                }
                else
                {
                    sum = (short)(adjusted + sum);
                }

                multiplier++;
                if (multiplier == 3)
                {
                    multiplier = 1;
                }
            }

            // Only the last decimal digit of the sum matters; 10 minus it brings the total to a
            // multiple of ten, and a last digit of 0 would give 10, which becomes 0.
            string s1 = Convert.ToString(sum);
            string s2 = s1.Substring(s1.Length - 1, 1);
            control = (short)(10 - Convert.ToInt16(s2));
            if (control == 10)
            {
                control = 0;
            }

            return Convert.ToString(control);
        }

        /// <summary>
        /// Rebuilds the ListView sorted by the column at indexColumn, using an insertion sort into
        /// a buffer of new items rather than the control's own Sorting, which is set to None so the
        /// control does not reorder the rows again. Each row, in its current order, goes to the
        /// first buffer slot whose text it compares below, or to the first still-empty slot.
        /// Example ascending numeric "10", "9", "100": [10], then 9 &lt; 10 shifts to [9, 10], then
        /// 100 reaches the empty third slot, giving [9, 10, 100].
        /// </summary>
        private void SortListView(ListView listView, Int16 indexColumn, bool ascending)
        {
            bool flag = true;
            int length = listView.Items.Count;

            if (length < 1)
            {
                return;
            }

            short numberOfSubitems = (short)listView.Items[0].SubItems.Count;
            bool tryDouble = true;
            bool tryDate = true;

            listView.Sorting = SortOrder.None;

            // The wait cursor covers the nested scan, which makes up to n × n comparisons for n
            // rows, and is reset at the end.
            Cursor = Cursors.WaitCursor;

            // Sentinel text marking a buffer slot as not yet filled; slots fill from the front, so
            // the first sentinel met is just past the last placed row.
            const string biggestString = "%&";

            ListViewItem[] temporaryItem = new ListViewItem[length];

            for (int position = 0; position < length; position++)
            {
                // Each buffer item gets its Text plus numberOfSubitems more subitems, one more
                // than the source rows hold; CloneListViewItem copies one fewer than the target
                // holds, so every source column fits.
                temporaryItem[position] = new ListViewItem();
                temporaryItem[position].Text = biggestString;

                for (uint subitem = (uint)numberOfSubitems; subitem > 0; subitem--)
                {
                    temporaryItem[position].SubItems.Add(biggestString);
                }
            }

            int countParseDoubleError = 0;
            int countParseDataError = 0;
            for (int items = 0; items < length; items++)
            {
                for (int temporaryItems = 0; temporaryItems < length; temporaryItems++)
                {
                    string string1;
                    string string2;
                    // For a descending sort the operands are swapped, so "less than" puts larger
                    // values first with the same insertion code.
                    if (ascending == flag)
                    {
                        string1 = listView.Items[items].SubItems[indexColumn].Text;
                        string2 = temporaryItem[temporaryItems].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        string2 = listView.Items[items].SubItems[indexColumn].Text;
                        string1 = temporaryItem[temporaryItems].SubItems[indexColumn].Text;
                    }

                    string s3 = temporaryItem[temporaryItems].SubItems[indexColumn].Text;

                    // Parse failures are counted once per cell, at its first comparison. After the
                    // third failure, numeric comparison is turned off for the rest of the sort.
                    // The same rule applies to dates below.
                    if (tryDouble == flag)
                    {
                        try
                        {
                            // string1 and string2 have their decimal separator changed to match
                            // strDecimal before parsing.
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

                            // The parse uses the row's own cell, string1 when ascending and
                            // string2 otherwise, never the buffer slot, which may still hold the
                            // sentinel.
                            if (temporaryItems == 0)
                                Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch (Exception)
                        {
                            countParseDoubleError++;
                            if (countParseDoubleError > 2)
                            {
                                tryDouble = false;
                            }
                        }
                    }

                    if (tryDate == flag && temporaryItems == 0)
                    {
                        try
                        {
                            DateTime dateTime = Convert.ToDateTime(ascending ? string1 : string2);
                        }
                        catch (Exception)
                        {
                            countParseDataError++;
                            if (countParseDataError > 2)
                            {
                                tryDate = false;
                            }
                        }
                    }

                    // A row goes before a filled slot it compares below; the s3 test keeps
                    // sentinel slots out of this branch so the else-if handles them.
                    if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 && s3 != biggestString)
                    {
                        // Shifts the slots from temporaryItems onward one step right, dropping the
                        // last slot, which still holds the sentinel while rows remain to be
                        // placed, then copies the row into the freed slot.
                        int position2 = length - 1;
                        if (position2 > temporaryItems)
                        {
                            do
                            {
                                CloneListViewItem(temporaryItem[position2], temporaryItem[position2 - 1]);
                                position2--;
                            }
                            while (position2 > temporaryItems);
                        }

                        CloneListViewItem(temporaryItem[temporaryItems], listView.Items[items]);
                        // Setting the counter past length ends the inner loop once the row is
                        // placed, so each row is inserted once.
                        temporaryItems = length + 1;
                    }
                    else if (s3 == biggestString)
                    {
                        CloneListViewItem(temporaryItem[temporaryItems], listView.Items[items]);
                        temporaryItems = length + 1;
                    }
                }
            }

            // The buffer items, not the original rows, are added back, so only what
            // CloneListViewItem copied, the texts, is carried over.
            listView.Items.Clear();

            for (int i = 0; i < length; i++)
            {
                listView.Items.Add(temporaryItem[i]);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies Text and the first SubItems.Count - 1 subitem texts from item2 into item1;
        /// subitem 0 is the item's own text again. Any exception, such as item2 having fewer
        /// subitems, is swallowed and leaves item1 partly copied.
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
                    index++;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 from a numeric comparison when tryDouble is set. If a number parse
        /// fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private Int16 CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool flag = true;
            if (tryDouble == flag)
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

            if (tryDate == flag)
            {
                DateTime dateTime;
                DateTime dateTime2;
                try
                {
                    dateTime = Convert.ToDateTime(string1);
                    dateTime2 = Convert.ToDateTime(string2);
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
                catch (Exception ex)
                {
                }
            }

            // Falls back to culture-aware string.Compare, whose sign gives the order; this is
            // reached when both flags are off or the parses they allow fail.
            return (Int16)string.Compare(string1, string2);
        }

        /// <summary>
        /// This overload turns date comparison off, so callers get numeric order when both values
        /// parse and text order otherwise.
        /// </summary>
        private Int16 CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
        /// separated by ";" or "|". A "%" at the start, end or both asks for a suffix, prefix or
        /// contains match; a pattern without "%" must equal strCheck, and a lone "%" matches
        /// anything. Matching is case-sensitive. Example: "Stockholm" against "Sto%;Oslo" is true
        /// by prefix. Either argument blank gives false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if ((string.IsNullOrEmpty(strSubStrings.Trim()) == false) && (string.IsNullOrEmpty(strCheck.Trim()) == false))
            {
                strCheck = strCheck.Trim();

                string stringLines;
                int position;
                int initPositions = 1;

                // Counts separators to size the array; the last character is not checked, so a
                // trailing separator adds no extra entry.
                for (position = 0; position < strSubStrings.Length - 1; position++)
                {
                    if ((strSubStrings.Substring(position, 1) == ";") || (strSubStrings.Substring(position, 1) == "|"))
                    {
                        initPositions += 1;
                    }
                }

                string[] s1 = new string[initPositions];

                for (position = 0; position < s1.Length; position++)
                {
                    s1[position] = "";
                }

                short n1 = 0;
                short s = 0;

                // The two extra separators make sure the last pattern is followed by one and gets
                // cut off by the split loop; the break stops the loop once the array is full.
                strSubStrings = strSubStrings + ";;";

                for (position = 0; position < strSubStrings.Length - 1; position++)
                {
                    if ((strSubStrings.Substring(position, 1) == ";") || (strSubStrings.Substring(position, 1) == "|"))
                    {

                        s1[n1] = strSubStrings.Substring(s, position - s).Trim();

                        s = (short)(position + 1);
                        n1 = (short)(n1 + 1);

                        if (n1 == s1.Length)
                        {
                            break;
                        }
                    }
                }

                for (position = 0; position < s1.Length; position++)
                {
                    if (s1[position] == "%")
                    {
                        return true;
                    }

                    // Patterns with no text besides "%", and patterns longer than strCheck once
                    // "%" is removed, are skipped. A "%" that sits only inside a pattern fits none
                    // of the branches below, so such a pattern can match only by the exact test.
                    if ((s1[position].Replace("%", "").Length > 0) && (s1[position].Replace("%", "").Length <= strCheck.Length))
                    {
                        if ((s1[position].Contains("%") == false) && (s1[position] == strCheck))
                        {
                            return true;
                        }

                        if ((s1[position].Substring(s1[position].Length - 1, 1) == "%") && (s1[position].Substring(0, 1) == "%"))
                        {
                            s1[position] = s1[position].Substring(1, s1[position].Length - 2);

                            if (strCheck.Contains(s1[position]) || (strCheck == s1[position]))
                            {
                                return true;
                            }
                        }
                        else if (s1[position].Substring(s1[position].Length - 1, 1) == "%")
                        {
                            s1[position] = s1[position].Substring(0, s1[position].Length - 1);

                            if (s1[position].Length <= strCheck.Length)
                            {
                                stringLines = s1[position];
                                if (strCheck.Substring(0, stringLines.Length) == stringLines)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (s1[position].Substring(0, 1) == "%")
                        {
                            s1[position] = s1[position].Substring(1, s1[position].Length - 1);

                            if (s1[position].Length <= strCheck.Length)
                            {
                                stringLines = s1[position];
                                if (strCheck.Substring(strCheck.Length - s1[position].Length, stringLines.Length) == stringLines)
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
        /// Builds an OCR payment reference, or "0" when ocrUse is off. customerNumber, billNumber
        /// and organisationNumber are joined in the order given by their order fields (1, 2, 3); a
        /// part whose order is none of these is left out, and parts sharing an order keep customer,
        /// bill, organisation order. The result is padded, cut to maximumOcrNumber, given a length
        /// digit and a Luhn check digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                return "0";
            }

            string s1 = "";

            if (ocrCustomerNumberOrder == 1)
            {
                s1 = s1 + customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                s1 = s1 + billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                s1 = s1 + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                s1 = s1 + customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                s1 = s1 + billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                s1 = s1 + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                s1 = s1 + customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                s1 = s1 + billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                s1 = s1 + organisationNumber;
            }

            // Padding first takes as many characters from fillOcrNumber as are needed and
            // available, then zeros from s2 for any remainder.
            if (s1.Length < minimumOcrNumber)
            {
                Int16 length = (Int16)(minimumOcrNumber - s1.Length);

                if (length > fillOcrNumber.Length)
                {
                    length = (Int16)fillOcrNumber.Length;
                }

                s1 = s1 + fillOcrNumber.Substring(0, length);
            }

            if (s1.Length < minimumOcrNumber)
            {
                string s2 = "0000000000000000000000000000000000000000";
                s1 = s1 + s2.Substring(0, minimumOcrNumber - s1.Length);
            }

            Int16 length1 = maximumOcrNumber;
            if (s1.Length > length1)
            {
                s1 = s1.Substring(0, length1);
            }

            // Length digit: the whole length below 10, the units digit for lengths 10 to 99. The
            // last two characters are replaced by this one digit, and the check digit appended
            // below restores the length. Example "12345678": length 8, "123456" + "8" = "1234568",
            // GetLuhn gives "2", result "12345682", which CheckLuhn accepts.
            string s = Convert.ToString(s1.Length);
            if (s.Length > 1)
            {
                s = s.Substring(1, 1);
            }

            s1 = s1.Substring(0, s1.Length - 2);
            s1 = s1 + s;

            return s1 + GetLuhn(s1);
        }

        /// <summary>
        /// Strips apostrophes and asterisks from any path; with fileName set it also removes : \ /
        /// ? " &lt; &gt; |, so the result is only usable as a single name without directories.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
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
        /// Returns true if the directory exists. Otherwise, with createPath set, asks the user in
        /// selectedLanguage whether to create it and returns true only when creation succeeds; "No"
        /// returns false, and a failure returns false after a message. Without createPath it shows
        /// an invalid-path message and returns false. Languages other than en, no, de and fi get
        /// the final else text.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            bool flag = true;

            if (Directory.Exists(path))
            {
                return true;
            }

            if (createPath == flag)
            {
                string s1;
                if (selectedLanguage == "en")
                {
                    s1 = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    s1 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    s1 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    s1 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    s1 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                if (MessageBox.Show(this, s1, GetMessageTitle(s1), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                    string s2;
                    if (selectedLanguage == "en")
                    {
                        s2 = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        s2 = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        s2 = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        s2 = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        s2 = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(s2, GetMessageTitle(s2), MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);

                    return false;
                }
            }
            else
            {
                string s;
                if (selectedLanguage == "en")
                {
                    s = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    s = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    s = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    s = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    s = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(s, GetMessageTitle(s), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return false;
            }
        }

        /// <summary>
        /// Silent counterpart of ValidPath: creates the directory without asking, and returns false
        /// instead of showing a message when creation throws.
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
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Same insertion sort as SortListView, over each item's ToString text. The Items
        /// collection is cleared and refilled with those strings, so items that were other objects
        /// come back as plain strings. Comparisons use the three-argument CompareStrings, so only
        /// numeric and text order apply.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool flag = true;
            int position;

            short length = (short)comboBox.Items.Count;
            if (length < 1)
            {
                return;
            }

            bool tryDouble = true;
            string biggestString = "%&";
            string[] sortedItems = new String[length];
            for (position = 0; position < length; position++)
            {
                sortedItems[position] = biggestString;
            }

            int countDoubleError = 0;
            int countDataError = 0;
            bool tryDate = true;
            for (int i = 0; i < length; i++)
            {
                for (int k = 0; k < length; k++)
                {
                    string string1;
                    string string2;
                    if (ascending == flag)
                    {
                        string1 = comboBox.Items[i].ToString();
                        string2 = sortedItems[k];
                    }
                    else
                    {
                        string2 = comboBox.Items[i].ToString();
                        string1 = sortedItems[k];
                    }
                    string s = sortedItems[k];

                    if (tryDouble == flag)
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

                            if (k == 0)
                                Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch (Exception ex)
                        {
                            countDoubleError++;
                            if (countDoubleError > 2)
                            {
                                tryDouble = false;
                            }
                        }
                    }

                    if (tryDate == flag)
                    {
                        try
                        {
                            DateTime dateTime = Convert.ToDateTime(string1);
                        }
                        catch (Exception ex)
                        {
                            countDataError++;
                            if (countDataError > 2)
                            {
                                tryDate = false;
                            }
                        }
                    }

                    // The item goes ahead of the first filled slot it is less than, shifting later
                    // slots right; an empty slot takes it directly, and k = length + 1 ends the
                    // scan.
                    if (CompareStrings(string1, string2, tryDouble) < 0 && s != biggestString)
                    {
                        int j;
                        for (j = length - 1; j > k; j--)
                        {
                            sortedItems[j] = sortedItems[j - 1];
                        }

                        sortedItems[k] = comboBox.Items[i].ToString();
                        k = length + 1;
                    }
                    else if (s == biggestString)
                    {
                        sortedItems[k] = comboBox.Items[i].ToString();
                        k = length + 1;
                    }
                }
            }

            comboBox.Items.Clear();
            for (position = 0; position < length; position++)
            {
                comboBox.Items.Add(sortedItems[position]);
            }
        }

        /// <summary>
        /// Counts divider occurrences in the trimmed phrase plus one, so empty fields count: "a;;b"
        /// with ";" gives 3 and "" gives 1. Each character is compared to divider as a
        /// one-character string, so only a one-character divider can match.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int position;
            int countWords = 0;
            int length = phrase.Length;
            position = 0;
            while (0 < length)
            {
                if (phrase.Substring(position, 1) == divider)
                {
                    countWords++;
                }
                position++;
                length--;
            }
            return countWords + 1;
        }

        /// <summary>
        /// Blank input gives 0, otherwise spaces plus one. Repeated inner spaces each count, so "a
        /// b" gives 3; GetWords(string) shrinks its array afterwards to drop the extra slots.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int position;
            int countWords = 0;
            int length = phrase.Length;
            position = 0;
            while (0 < length)
            {
                if (phrase.Substring(position, 1) == " ")
                {
                    countWords++;
                }
                position++;
                length--;
            }
            return countWords + 1;
        }

        /// <summary>
        /// The array length comes from CountWords, so it has room for the empty entries caused by
        /// repeated dividers.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            string[] stringArray;
            int position1;
            int count;
            int start;
            int index;
            string[] emptyArray;
            short numberOfWords = (short)CountWords(phrase, divider);

            if (numberOfWords == 0)
            {
                emptyArray = new string[1];
                emptyArray[0] = "";
                return emptyArray;
            }

            stringArray = new string[numberOfWords];

            for (int i = 0; i < stringArray.Length; i++)
            {
                stringArray[i] = "";
            }

            // position1 counts the characters since the last divider, so at a divider it equals
            // the field length. Example "a;;b": "a" is stored at index 1, an empty field at index
            // 2, then "b" after the loop, giving ["a", "", "b"].
            position1 = -1;
            start = 0;
            count = 0;
            index = 0;

            while (index < phrase.Length)
            {
                position1++;
                if (phrase.Substring(index, 1).Contains(divider))
                {
                    if (position1 >= 0)
                    {
                        stringArray[count] = phrase.Substring(start, position1);
                        stringArray[count] = stringArray[count].Trim();
                        count++;
                    }
                    if (count == CountWords(phrase, divider))
                    {
                        return stringArray;
                    }
                    start = index + 1;
                    position1 = -1;
                }
                index++;
            }

            // The text after the last divider, empty when the phrase ends in one, fills the final
            // slot.
            if (phrase.Length > 0)
            {
                stringArray[count] = phrase.Substring(start, position1 + 1).Trim();
            }

            return stringArray;
        }

        /// <summary>
        /// Splits on spaces and drops the empty words from repeated spaces: "a  b" gets an array of
        /// CountWords = 3, fills two slots, and Array.Resize cuts it to ["a", "b"]. Blank input
        /// gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int position1 = 0;
            int count = 0;
            int wordIndex = 0;
            // Scanning starts at index 1 because the trimmed phrase cannot start with a space;
            // position1 starting at 0 already counts that first character.
            int index = 1;
            string[] stringArray = new string[CountWords(phrase)];

            while (index < phrase.Length)
            {
                position1++;
                if (phrase.Substring(index, 1).Contains(" "))
                {
                    // position1 is 0 only when a space directly follows another, and then nothing
                    // is stored.
                    if (position1 != 0)
                    {
                        stringArray[wordIndex] = phrase.Substring(count, position1);
                        wordIndex++;
                    }
                    if (wordIndex == CountWords(phrase))
                    {
                        return stringArray;
                    }
                    count = index + 1;
                    position1 = -1;
                }
                index++;
            }

            stringArray[wordIndex] = phrase.Substring(count, position1 + 1);
            Array.Resize(ref stringArray, wordIndex + 1);

            return stringArray;
        }

        /// <summary>
        /// Maps stored numbers 0, 1 and 2 to None, Limited and Full; any other value shows an
        /// English error box and falls back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(Int16 i)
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
        /// Semicolons in the trimmed phrase plus one, so blank input gives 1 and "a;;b" gives 3.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int countServers = 0;
            int length = phrase.Length;
            int position = 0;

            while (position < length)
            {
                if (phrase.Substring(position, 1) == ";")
                {
                    countServers += 1;
                }
                position += 1;
            }

            return countServers + 1;
        }

        /// <summary>
        /// Splits a ";" separated server list and trims each entry. A blank list gives an empty
        /// array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new String[] { };
            }
            string[] stringArray;

            int wordLength = 0;
            int start = 0;
            int count = 0;
            // As in GetWords(string), the scan begins at index 1, so the first character always
            // belongs to the first entry. Unlike that method, empty entries between adjacent
            // semicolons are kept: "a;;b" gives ["a", "", "b"].
            int index = 1;

            stringArray = new String[CountServerStrings(phrase)];

            while (index < phrase.Length)
            {
                wordLength += 1;
                if (phrase.Substring(index, 1).Contains(";"))
                {
                    // wordLength is never below 0 here, so every semicolon found closes an entry.
                    if (wordLength >= 0)
                    {
                        stringArray[count] = phrase.Substring(start, wordLength);
                        stringArray[count] = stringArray[count].Trim();

                        count += 1;
                    }
                    if (count == CountServerStrings(phrase))
                    {
                        return stringArray;
                    }
                    start = index + 1;
                    wordLength = -1;
                }
                index += 1;
            }

            // The text after the last semicolon, trimmed, fills the final slot.
            stringArray[count] = phrase.Substring(start, wordLength + 1).Trim();

            return stringArray;
        }
    }
}
