/*
 * Helper routines of the SearchMonth form. They check the start of binary users and settings files
 * and write the settings file. They handle file names and directories, with prompts in the
 * language set by selectedLanguage, and they compute the Luhn check digits that CreateOCR appends
 * to a number built from form settings. SortListView and SortComboBox each run an insertion sort
 * that places every item through CompareStrings, which tries numbers, then dates, then text. The
 * methods read form fields such as strDecimal, selectedLanguage, mainDirectory and the ocr
 * settings, and keep no state of their own between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace Ekonomi
{
public partial class SearchMonth : Form
{
    /// <summary>
    /// Returns true only when the file's first length-prefixed string, as read by
    /// BinaryReader.ReadString, is exactly "Users". Any failure to open or read, such as a missing
    /// or too-short file, ends in false.
    /// </summary>
    private bool LoadUsersTest(string fileName)
    {
        // Starts as null so an open that fails leaves nothing to close; Close on null then throws,
        // and the inner catch swallows that.
        FileStream fs = null;
        try
        {
            fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fs);
            if (reader.ReadString() != "Users")
            {
                fs.Close();
                return false;
            }
            fs.Close();
            return true;
        }
        catch (System.Exception)
        {
            try
            {
                fs.Close();
            }
            catch (System.Exception)
            {
            }
        }
        return false;
    }
    /// <summary>
    /// Same check as LoadUsersTest, but only the first eight characters of the leading string must
    /// be "Settings", so a longer marker also passes. A leading string shorter than eight
    /// characters makes Substring throw, which ends in the catch and gives false.
    /// </summary>
    private bool LoadSettingsTest(string fileName)
    {
        FileStream fs = null;
        try
        {
            fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader reader = new BinaryReader(fs);
            if (reader.ReadString().Substring(0, 8) != "Settings")
            {
                fs.Close();
                return false;
            }
            fs.Close();
            return true;
        }
        catch (System.Exception)
        {
            try
            {
                fs.Close();
            }
            catch (System.Exception)
            {
            }
        }
        return false;
    }
    private bool LoadFileSettings()
    {
        return true;
    }
    /// <summary>
    /// Overwrites Ekonomi.bin with two length-prefixed strings: the advanced flag as "True" or
    /// "False", then the settings file name. mainDirectory is joined without a separator, so it
    /// must end with one. Because the stream is opened before the try, an error while creating the
    /// file reaches the caller instead of returning false.
    /// </summary>
    private bool SaveFileSettings()
    {
        FileStream fs = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fs);
        try
        {
            bool useAdvanced = this.useAdvancedFileSettings;
            writer.Write(useAdvanced.ToString());
            writer.Write(this.fileNameFileSettings);
        }
        catch (System.Exception)
        {
            fs.Close();
            return false;
        }
        fs.Close();
        return true;
    }
    /// <summary>
    /// Returns fileName followed by a dot and the extension; an empty file name gives "" and an
    /// empty extension gives fileName unchanged. Example: ("report.old", ".txt", true) gives
    /// "report.txt", and with false gives "report.old.txt".
    /// </summary>
    private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return "";
        }
        if (string.IsNullOrEmpty(extension))
        {
            return fileName;
        }
        // Every dot is removed, so ".txt" becomes "txt" and "tar.gz" becomes "targz".
        extension = extension.Replace(".", "");
        if (removeOtherExtensions == true)
        {
            // Cuts at the first dot anywhere in the string, so a dot in a folder name of a full
            // path also ends the name there.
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
    /// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are dropped,
    /// digits are weighted 1, 2, 1, 2 from the right, two-digit products lose 9, and the sum must
    /// end in 0. Example: "18" gives 8*1 + 1*2 = 10, so true. Any other character makes
    /// Convert.ToInt16 throw and returns false; an empty string sums to 0 and returns true.
    /// </summary>
    private bool CheckLuhn(string strValue)
    {
        short multiplier = 1;
        short sum = 0;
        short num = 0;
        strValue = strValue.Replace("-", "");
        strValue = strValue.Replace(" ", "");
        int length = strValue.Length;
        for (int index = length; index > 0; index--)
        {
            try
            {
                num = (short)((int)Convert.ToInt16(strValue.Substring(index - 1, 1)) * (int)multiplier);
            }
            catch (System.Exception)
            {
                return false;
            }
            // A doubled digit is at most 18, so subtracting 9 equals adding its two digits, e.g.
            // 14 becomes 5.
            if (num > 9)
            {
                sum = (short)((int)sum + (int)num - 9);
            }
            else
            {
                sum = (short)((int)num + (int)sum);
            }
            multiplier = (short)((int)multiplier + 1);
            // Wraps 3 back to 1 so the weight alternates 1, 2, 1, 2.
            multiplier = ((multiplier != 3) ? multiplier : (short)1);
        }
        return Convert.ToString(sum).EndsWith("0") == true;
    }
    /// <summary>
    /// Computes the Luhn check digit to append to strValue as a one-character string, or "E" when a
    /// character other than a digit, dash or space is found. Weights start at 2 on the rightmost
    /// digit because that digit moves one place left once the check digit is appended, so the
    /// joined result passes CheckLuhn. Example: "1" gives 1*2 = 2, then 10 - 2 = 8, so "18".
    /// </summary>
    private string GetLuhn(string strValue)
    {
        short multiplier = 2;
        short sum = 0;
        strValue = strValue.Replace("-", "");
        strValue = strValue.Replace(" ", "");
        int length = strValue.Length;
        for (int index = length; index > 0; index--)
        {
            short num;
            try
            {
                num = (short)((int)Convert.ToInt16(strValue.Substring(index - 1, 1)) * (int)multiplier);
            }
            catch (System.Exception)
            {
                return "E";
            }
            if (num > 9)
            {
                sum = (short)((int)sum + (int)num - 9);
            }
            else
            {
                sum = (short)((int)num + (int)sum);
            }
            multiplier = (short)((int)multiplier + 1);
            multiplier = ((multiplier != 3) ? multiplier : (short)1);
        }
        // The check digit is 10 minus the last digit of the sum, with 10 mapped to 0; a sum of 35
        // gives 5 and a sum of 40 gives 0.
        string value = Convert.ToString(sum);
        string text = value.Substring(value.Length - 1, 1);
        short checkDigit = (short)(10 - (int)Convert.ToInt16(text));
        checkDigit = ((checkDigit != 10) ? checkDigit : (short)0);
        return Convert.ToString(checkDigit);
    }
    /// <summary>
    /// Sorts the rows of listView by the text in column indexColumn (0 is the item text), inserting
    /// copies into a new array and then replacing all rows with them. For descending order the
    /// incoming row and the placed row swap sides in the comparison. The work is quadratic in the
    /// row count and shows the wait cursor meanwhile; an empty list is left untouched.
    /// </summary>
    private void SortListView(ListView listView, short indexColumn, bool ascending)
    {
        int itemCount = listView.Items.Count;
        if (itemCount >= 1)
        {
            // The width of the copies is taken from the first row.
            short subItemCount = (short)listView.Items[0].SubItems.Count;
            bool tryDouble = true;
            bool tryDate = true;
            // With the ListView's own sorting off, Items.Add keeps the sorted rows in the order
            // they are added.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            // Marks an empty slot; slots fill from the front, so the first slot with this text is
            // the end of the placed rows.
            string placeholder = "%&";
            ListViewItem[] sortedItems = new ListViewItem[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                // A new ListViewItem already has one subitem holding Text, so each copy ends up
                // with one subitem more than the first row. CloneListViewItem copies all but that
                // last one, which covers the source row's subitems.
                sortedItems[i] = new ListViewItem();
                sortedItems[i].Text = placeholder;
                for (int k = (int)subItemCount; k > 0; k -= 1)
                {
                    sortedItems[i].SubItems.Add(placeholder);
                }
            }
            int doubleFailures = 0;
            int dateFailures = 0;
            // For each source row, scans the placed rows from the front and stops at the first it
            // must precede or at the first empty slot; setting j past itemCount ends the scan.
            for (int i = 0; i < itemCount; i++)
            {
                for (int j = 0; j < itemCount; j++)
                {
                    string value1;
                    string value2;
                    if (ascending == true)
                    {
                        value1 = listView.Items[i].SubItems[(int)indexColumn].Text;
                        value2 = sortedItems[j].SubItems[(int)indexColumn].Text;
                    }
                    else
                    {
                        value2 = listView.Items[i].SubItems[(int)indexColumn].Text;
                        value1 = sortedItems[j].SubItems[(int)indexColumn].Text;
                    }
                    // Kept apart because value1 and value2 swap roles in descending order; this is
                    // always the slot's own text.
                    string currentText = sortedItems[j].SubItems[(int)indexColumn].Text;
                    // Number and date detection stay on until the values of three rows have
                    // failed to parse, each tested once; after that the column compares as text.
                    if (tryDouble == true)
                    {
                        try
                        {
                            // value1 and value2 get their separator changed to strDecimal before
                            // CompareStrings gets them.
                            if (this.strDecimal == ".")
                            {
                                value1 = value1.Replace(",", ".");
                                value2 = value2.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                value1 = value1.Replace(".", ",");
                                value2 = value2.Replace(".", ",");
                            }
                            if (j == 0)
                                Convert.ToDouble(ascending ? value1 : value2);
                        }
                        catch (System.Exception)
                        {
                            doubleFailures++;
                            tryDouble = ((doubleFailures > 2) ? false : tryDouble);
                        }
                    }
                    // Same once-per-row test for dates, also using the current culture.
                    if (tryDate == true && j == 0)
                    {
                        try
                        {
                            Convert.ToDateTime(ascending ? value1 : value2);
                        }
                        catch (System.Exception)
                        {
                            dateFailures++;
                            tryDate = ((dateFailures > 2) ? false : tryDate);
                        }
                    }
                    // A negative result means the incoming row goes before slot j in the chosen
                    // order.
                    if (this.CompareStrings(value1, value2, tryDouble, tryDate) < 0 && currentText != placeholder)
                    {
                        // Shifts slots j onward down by one. The last slot is still empty here,
                        // because at most i of the itemCount rows have been placed.
                        for (int k = itemCount - 1; k > j; k--)
                        {
                            this.CloneListViewItem(sortedItems[k], sortedItems[k - 1]);
                        }
                        // Copies the original row's text, so the separator rewriting above affects
                        // only the comparison, not what is shown.
                        this.CloneListViewItem(sortedItems[j], listView.Items[i]);
                        j = itemCount + 1;
                    }
                    else if (currentText == placeholder)
                    {
                        this.CloneListViewItem(sortedItems[j], listView.Items[i]);
                        j = itemCount + 1;
                    }
                }
            }
            listView.Items.Clear();
            for (int i = 0; i < itemCount; i++)
            {
                listView.Items.Add(sortedItems[i]);
            }
            this.Cursor = Cursors.Default;
        }
    }
    /// <summary>
    /// Copies item2's text into item1 subitem by subitem, leaving item1's own last subitem as it
    /// is. If item2 has fewer subitems, the exception at the first missing index is swallowed and
    /// item1 keeps its old text from there on.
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
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// Returns a value below zero, zero or above zero for string1 before, equal to or after
    /// string2. When tryDouble is set and both strings parse, they compare as numbers, so "9" comes
    /// before "10", unlike in text order.
    /// </summary>
    private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
    {
        // If a number parse fails, dates are tried next when tryDate is set, then text. Text order
        // is the culture-sensitive string.Compare.
        if (tryDouble == true)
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
            catch (System.Exception)
            {
            }
        }
        if (tryDate == true)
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
            catch (System.Exception)
            {
            }
        }
        // string.Compare may return any negative or positive value, not only -1 or 1; the callers
        // test only the sign.
        return (short)string.Compare(string1, string2);
    }
    /// <summary>
    /// Compares as numbers when tryDouble is set, otherwise as text; this overload never tries
    /// dates.
    /// </summary>
    private short CompareStrings(string string1, string string2, bool tryDouble)
    {
        return this.CompareStrings(string1, string2, tryDouble, false);
    }
    /// <summary>
    /// Tests strCheck against a list of patterns separated by ';' or '|', each trimmed. "%" matches
    /// anything, "x%" matches a prefix, "%x" a suffix and "%x%" a substring, while a pattern
    /// without % must equal strCheck; all comparisons are case-sensitive. Example: patterns
    /// "shop%;%fee|rent" with strCheck "shopping" match through "shop%".
    /// </summary>
    private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
    {
        // An empty or blank pattern list or value never matches.
        if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
        {
            return false;
        }
        strCheck = strCheck.Trim();
        // Counts parts as separators plus one, ignoring the last character, so a trailing
        // separator adds no empty part: "a;b;" gives two parts.
        int partCount = 1;
        for (int i = 0; i < strSubStrings.Length - 1; i++)
        {
            if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
            {
                partCount++;
            }
        }
        string[] parts = new string[partCount];
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = "";
        }
        short partIndex = 0;
        short partStart = 0;
        // The appended separators make sure the last part is closed by a separator, and the loop
        // stops once every part is filled. Empty parts, such as from ";;", stay "" and match
        // nothing.
        strSubStrings += ";;";
        for (int i = 0; i < strSubStrings.Length - 1; i++)
        {
            if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
            {
                parts[(int)partIndex] = strSubStrings.Substring((int)partStart, i - (int)partStart).Trim();
                partStart = (short)(i + 1);
                partIndex = (short)((int)partIndex + 1);
                if (partIndex == parts.Length)
                {
                    break;
                }
            }
        }
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i] == "%")
            {
                return true;
            }
            // The part must have text besides %, and that text must be no longer than strCheck; a
            // % that is not at an end makes no branch below match.
            if (parts[i].Replace("%", "").Length > 0 && parts[i].Replace("%", "").Length <= strCheck.Length)
            {
                if (!parts[i].Contains("%") && parts[i] == strCheck)
                {
                    return true;
                }
                if (parts[i].Substring(parts[i].Length - 1, 1) == "%" && parts[i].Substring(0, 1) == "%")
                {
                    // Strips one % from each end, e.g. "%fee%" becomes "fee".
                    parts[i] = parts[i].Substring(1, parts[i].Length - 2);
                    if (strCheck.Contains(parts[i]) || strCheck == parts[i])
                    {
                        return true;
                    }
                }
                else if (parts[i].Substring(parts[i].Length - 1, 1) == "%")
                {
                    // Strips the trailing %; strCheck must then start with the remaining text.
                    parts[i] = parts[i].Substring(0, parts[i].Length - 1);
                    if (parts[i].Length <= strCheck.Length)
                    {
                        string str = parts[i];
                        if (strCheck.Substring(0, str.Length) == str)
                        {
                            return true;
                        }
                    }
                }
                else if (parts[i].Substring(0, 1) == "%")
                {
                    // Strips the leading %; strCheck must then end with the remaining text.
                    parts[i] = parts[i].Substring(1, parts[i].Length - 1);
                    if (parts[i].Length <= strCheck.Length)
                    {
                        string str = parts[i];
                        if (strCheck.Substring(strCheck.Length - parts[i].Length, str.Length) == str)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Builds a reference number from customer, bill and organisation numbers, or returns "0" when
    /// ocrUse is off. Pieces go in order 1, 2, 3 as set by their order fields; a piece with any
    /// other order value is left out, and ties keep customer, bill, organisation order. The string
    /// is padded to minimumOcrNumber and cut to maximumOcrNumber. Its last two characters are then
    /// replaced by a length digit and a Luhn check digit, so the final length equals the length
    /// after cutting.
    /// </summary>
    private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
    {
        if (!this.ocrUse)
        {
            return "0";
        }
        string ocr = "";
        if (this.ocrCustomerNumberOrder == 1)
        {
            ocr += customerNumber;
        }
        if (this.ocrBillNumberOrder == 1)
        {
            ocr += billNumber;
        }
        if (this.ocrOrganisationNumberOrder == 1)
        {
            ocr += organisationNumber;
        }
        if (this.ocrCustomerNumberOrder == 2)
        {
            ocr += customerNumber;
        }
        if (this.ocrBillNumberOrder == 2)
        {
            ocr += billNumber;
        }
        if (this.ocrOrganisationNumberOrder == 2)
        {
            ocr += organisationNumber;
        }
        if (this.ocrCustomerNumberOrder == 3)
        {
            ocr += customerNumber;
        }
        if (this.ocrBillNumberOrder == 3)
        {
            ocr += billNumber;
        }
        if (this.ocrOrganisationNumberOrder == 3)
        {
            ocr += organisationNumber;
        }
        // Padding takes leading characters of fillOcrNumber first; zeros cover what remains when
        // fillOcrNumber is too short.
        if (ocr.Length < (int)this.minimumOcrNumber)
        {
            short fillLength = (short)((int)this.minimumOcrNumber - ocr.Length);
            if ((int)fillLength > this.fillOcrNumber.Length)
            {
                fillLength = (short)this.fillOcrNumber.Length;
            }
            ocr += this.fillOcrNumber.Substring(0, (int)fillLength);
        }
        if (ocr.Length < (int)this.minimumOcrNumber)
        {
            string zeros = "0000000000000000000000000000000000000000";
            ocr += zeros.Substring(0, (int)this.minimumOcrNumber - ocr.Length);
        }
        short maximum = this.maximumOcrNumber;
        if (ocr.Length > (int)maximum)
        {
            ocr = ocr.Substring(0, (int)maximum);
        }
        // For a one- or two-digit length this is its last digit, e.g. 10 gives "0" and 7 gives
        // "7". It counts the check digit too, since the total length does not change.
        string lengthDigit = Convert.ToString(ocr.Length);
        if (lengthDigit.Length > 1)
        {
            lengthDigit = lengthDigit.Substring(1, 1);
        }
        // Example with maximum at least 10: customer "123" at order 1, bill "4567" at order 2,
        // organisation left out, minimum 10, fill "99999". "1234567" is padded to "1234567999",
        // the last two characters give way to the length digit as "123456790", and GetLuhn adds 5,
        // giving "1234567905". Substring throws here if fewer than two characters remain.
        ocr = ocr.Substring(0, ocr.Length - 2);
        ocr += lengthDigit;
        // If a piece holds a non-digit, GetLuhn returns "E" and that letter becomes the last
        // character.
        return ocr + this.GetLuhn(ocr);
    }
    /// <summary>
    /// Removes apostrophes and asterisks always. With fileName set it also removes colon, both
    /// slashes, question mark, double quote, angle brackets and pipe, so the result has no folder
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
    /// Returns true for an existing directory without any message. Otherwise, with createPath set,
    /// asks the user in the language given by selectedLanguage ("en", "no", "de", "fi", anything
    /// else gets the last text) and creates the directory on Yes; No or a failed create gives
    /// false, the failure with a message. With createPath off it shows an invalid-path message and
    /// returns false.
    /// </summary>
    private bool ValidPath(string path, bool createPath)
    {
        if (Directory.Exists(path))
        {
            return true;
        }
        if (createPath == true)
        {
            string text;
            if (this.selectedLanguage == "en")
            {
                text = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
            }
            else if (this.selectedLanguage == "no")
            {
                text = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
            }
            else if (this.selectedLanguage == "de")
            {
                text = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
            }
            else if (this.selectedLanguage == "fi")
            {
                text = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
            }
            else
            {
                text = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
            }
            // The question box is owned by this form; the two error boxes below are shown without
            // an owner.
            if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (System.Exception)
            {
                string text2;
                if (this.selectedLanguage == "en")
                {
                    text2 = "Could not create directory.";
                }
                else if (this.selectedLanguage == "no")
                {
                    text2 = "Kunne ikke opprette mappen.";
                }
                else if (this.selectedLanguage == "de")
                {
                    text2 = "Kunne ikke oprette mappe.";
                }
                else if (this.selectedLanguage == "fi")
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
        string text3;
        if (this.selectedLanguage == "en")
        {
            text3 = "The path is invalid.";
        }
        else if (this.selectedLanguage == "no")
        {
            text3 = "Filbanen er ugyldig.";
        }
        else if (this.selectedLanguage == "de")
        {
            text3 = "Filstien er ugyldig.";
        }
        else if (this.selectedLanguage == "fi")
        {
            text3 = "Hakemistoa ei voitu luoda.";
        }
        else
        {
            text3 = "Sökvägen är ogiltig.";
        }
        MessageBox.Show(text3, GetMessageTitle(text3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return false;
    }
    /// <summary>
    /// Silent version of ValidPath's create step: Directory.CreateDirectory also makes any missing
    /// parent folders, and any error gives false with no message.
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
        catch (System.Exception)
        {
            return false;
        }
    }
    /// <summary>
    /// Sorts comboBox items by their ToString text with the same insertion scheme as SortListView,
    /// then refills the box with those strings, so items that were other objects come back as plain
    /// strings. It uses the three-argument CompareStrings, so values compare as numbers or as text.
    /// </summary>
    private void SortComboBox(ComboBox comboBox, bool ascending)
    {
        short itemCount = (short)comboBox.Items.Count;
        if (itemCount >= 1)
        {
            bool tryDouble = true;
            bool tryDate = true;
            string placeholder = "%&";
            string[] sortedItems = new string[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                sortedItems[i] = placeholder;
            }
            int doubleFailures = 0;
            int dateFailures = 0;
            for (int i = 0; i < itemCount; i++)
            {
                for (int j = 0; j < itemCount; j++)
                {
                    string value1;
                    string value2;
                    if (ascending == true)
                    {
                        value1 = comboBox.Items[i].ToString();
                        value2 = sortedItems[j];
                    }
                    else
                    {
                        value2 = comboBox.Items[i].ToString();
                        value1 = sortedItems[j];
                    }
                    if (tryDouble == true)
                    {
                        try
                        {
                            if (this.strDecimal == ".")
                            {
                                value1 = value1.Replace(",", ".");
                                value2 = value2.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                value1 = value1.Replace(".", ",");
                                value2 = value2.Replace(".", ",");
                            }
                            if (j == 0)
                                Convert.ToDouble(ascending ? value1 : value2);
                        }
                        catch (System.Exception)
                        {
                            doubleFailures++;
                            tryDouble = ((doubleFailures > 2) ? false : tryDouble);
                        }
                    }
                    if (tryDate == true)
                    {
                        try
                        {
                            Convert.ToDateTime(value1);
                        }
                        catch (System.Exception)
                        {
                            dateFailures++;
                            tryDate = ((dateFailures > 2) ? false : tryDate);
                        }
                    }
                    // As in SortListView, a negative result places the incoming text before slot j
                    // and shifts the rest down.
                    if (this.CompareStrings(value1, value2, tryDouble) < 0 && sortedItems[j] != placeholder)
                    {
                        for (int k = itemCount - 1; k > j; k--)
                        {
                            sortedItems[k] = sortedItems[k - 1];
                        }
                        sortedItems[j] = comboBox.Items[i].ToString();
                        j = itemCount + 1;
                    }
                    else if (sortedItems[j] == placeholder)
                    {
                        sortedItems[j] = comboBox.Items[i].ToString();
                        j = itemCount + 1;
                    }
                }
            }
            comboBox.Items.Clear();
            for (int j = 0; j < itemCount; j++)
            {
                comboBox.Items.Add(sortedItems[j]);
            }
        }
    }
    /// <summary>
    /// Returns the number of divider characters in the trimmed phrase plus one, so an empty phrase
    /// gives 1 and adjacent dividers count an empty word: "a,,b" gives 3. Only a one-character
    /// divider can ever match, since it is compared with single characters.
    /// </summary>
    private int CountWords(string phrase, string divider)
    {
        phrase = phrase.Trim();
        int count = 1;
        int length = phrase.Length;
        for (int i = 0; i < length; i++)
        {
            if (phrase.Substring(i, 1) == divider)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Counts space-separated words, with 0 for an empty or blank phrase. Each extra space adds
    /// one, so "a  b" gives 3, which is more than GetWords(phrase) returns.
    /// </summary>
    private int CountWords(string phrase)
    {
        phrase = phrase.Trim();
        if (phrase == "")
        {
            return 0;
        }
        int count = 1;
        int length = phrase.Length;
        for (int i = 0; i < length; i++)
        {
            if (phrase.Substring(i, 1) == " ")
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Splits the trimmed phrase at each divider into CountWords(phrase, divider) trimmed words,
    /// keeping empty ones: "a; ;b" with ";" gives "a", "", "b".
    /// </summary>
    private string[] GetWords(string phrase, string divider)
    {
        phrase = phrase.Trim();
        short wordCount = (short)this.CountWords(phrase, divider);
        if (wordCount == 0)
        {
            return new string[]
            {
                ""
            };
        }
        string[] words = new string[(int)wordCount];
        for (int i = 0; i < words.Length; i++)
        {
            words[i] = "";
        }
        // wordLength starts at -1 and is raised before each character is checked, so at a divider
        // it equals the number of characters since startIndex; after the loop, the +1 takes in the
        // last character.
        int wordLength = -1;
        int startIndex = 0;
        int wordIndex = 0;
        for (int i = 0; i < phrase.Length; i++)
        {
            wordLength++;
            if (phrase.Substring(i, 1).Contains(divider))
            {
                if (wordLength >= 0)
                {
                    words[wordIndex] = phrase.Substring(startIndex, wordLength);
                    words[wordIndex] = words[wordIndex].Trim();
                    wordIndex++;
                }
                if (wordIndex == this.CountWords(phrase, divider))
                {
                    return words;
                }
                startIndex = i + 1;
                wordLength = -1;
            }
        }
        if (phrase.Length > 0)
        {
            words[wordIndex] = phrase.Substring(startIndex, wordLength + 1).Trim();
        }
        return words;
    }
    /// <summary>
    /// Splits the trimmed phrase at spaces and cuts the array to the words found; a run of spaces
    /// yields no empty words, so "a  b" gives "a", "b". An empty or blank phrase gives an empty
    /// array.
    /// </summary>
    private string[] GetWords(string phrase)
    {
        phrase = phrase.Trim();
        if (phrase == "")
        {
            return new string[0];
        }
        int wordLength = 0;
        string[] words = new string[this.CountWords(phrase)];
        int startIndex = 0;
        int wordIndex = 0;
        // Starts at 1 with wordLength 0, so the first character is already counted; the phrase is
        // trimmed, so it never begins with a space.
        for (int i = 1; i < phrase.Length; i++)
        {
            wordLength++;
            if (phrase.Substring(i, 1).Contains(" "))
            {
                // Zero here means this space directly follows another space, so no word is stored.
                if (wordLength != 0)
                {
                    words[wordIndex] = phrase.Substring(startIndex, wordLength);
                    wordIndex++;
                }
                if (wordIndex == this.CountWords(phrase))
                {
                    return words;
                }
                startIndex = i + 1;
                wordLength = -1;
            }
        }
        words[wordIndex] = phrase.Substring(startIndex, wordLength + 1);
        // CountWords(phrase) counts every space, so the array may be longer than the number of
        // words found; this cuts it to the filled slots.
        Array.Resize(ref words, wordIndex + 1);
        return words;
    }
    /// <summary>
    /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and gives
    /// None.
    /// </summary>
    private SearchMonth.UserAccess ConvertToUserAccess(short i)
    {
        if (i == 0)
        {
            return SearchMonth.UserAccess.None;
        }
        if (i == 1)
        {
            return SearchMonth.UserAccess.Limited;
        }
        if (i == 2)
        {
            return SearchMonth.UserAccess.Full;
        }
        MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return SearchMonth.UserAccess.None;
    }
    /// <summary>
    /// Semicolons in the trimmed phrase plus one; an empty phrase still gives 1.
    /// </summary>
    private int CountServerStrings(string phrase)
    {
        phrase = phrase.Trim();
        int count = 1;
        int length = phrase.Length;
        for (int i = 0; i < length; i++)
        {
            if (phrase.Substring(i, 1) == ";")
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Splits the trimmed phrase at semicolons into trimmed parts and, unlike GetWords(phrase),
    /// keeps empty ones: "a;;b" gives "a", "", "b". A blank phrase gives an empty array.
    /// </summary>
    private string[] GetServerStringArray(string phrase)
    {
        phrase = phrase.Trim();
        if (phrase.Trim() == "")
        {
            return new string[0];
        }
        int partLength = 0;
        string[] parts = new string[this.CountServerStrings(phrase)];
        int partIndex = 0;
        int startIndex = 0;
        for (int i = 1; i < phrase.Length; i++)
        {
            partLength++;
            if (phrase.Substring(i, 1).Contains(";"))
            {
                if (partLength >= 0)
                {
                    parts[partIndex] = phrase.Substring(startIndex, partLength);
                    parts[partIndex] = parts[partIndex].Trim();
                    partIndex++;
                }
                if (partIndex == this.CountServerStrings(phrase))
                {
                    return parts;
                }
                startIndex = i + 1;
                partLength = -1;
            }
        }
        parts[partIndex] = phrase.Substring(startIndex, partLength + 1).Trim();
        return parts;
    }
}
}
