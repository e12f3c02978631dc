/*
 * Helper routines for the ImageViewer form: probing binary data files by their leading
 * length-prefixed string, writing a small settings file, string utilities such as extension
 * replacement, wildcard matching and word splitting, Luhn check digits and OCR reference numbers,
 * and in-place sorting of ListView and ComboBox contents. CreateOCR ends by calling GetLuhn, and
 * the two sort routines share one insertion scheme that calls CompareStrings and reads the form's
 * strDecimal field. GetWords and GetServerStringArray size their arrays with CountWords and
 * CountServerStrings, and several methods read form state such as mainDirectory, selectedLanguage
 * and the ocr settings.
 */
using System;


using System.IO;

using System.Management;

using System.Drawing.Imaging;



using System.Windows.Forms;

using System.Windows.Forms.DataVisualization;





namespace Ekonomi
{
    public partial class ImageViewer : Form
    {
        /// <summary>
        /// True only if the file opens and its first length-prefixed string is exactly "Users". A
        /// missing or empty file returns false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            // Starts as null so the catch block can attempt a close; if the constructor itself
            // threw, that Close throws a NullReferenceException, which the inner catch swallows.
            FileStream fileStream = null;
            BinaryReader br;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fileStream);

                // ReadString reads a length prefix and then that many characters, so an empty or
                // truncated file throws EndOfStreamException and lands in the catch, returning
                // false.
                if (br.ReadString() != "Users") { fileStream.Close(); return false; }
                fileStream.Close();
            }
            catch (Exception)
            {
                try { fileStream.Close(); }
                catch (Exception) { }

                return false;
            }

            return true;
        }
        /// <summary>
        /// Works like LoadUsersTest, but the header only has to begin with "Settings", so
        /// "Settings" followed by any further characters passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileStream = null;
            BinaryReader br;

            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fileStream);
                // A header shorter than eight characters makes Substring throw, and the catch
                // turns that into false.
                if (br.ReadString().Substring(0, 8) != "Settings") { fileStream.Close(); return false; }
                fileStream.Close();
            }
            catch (Exception)
            {
                try { fileStream.Close(); }
                catch (Exception) { }
                return false;
            }
            return true;
        }
        private bool LoadFileSettings()
        {

            return true;
        }
        /// <summary>
        /// Truncates or creates Ekonomi.bin and writes two length-prefixed strings: the flag as
        /// "True" or "False", then the file name. mainDirectory is concatenated directly, so it
        /// must already end with a path separator.
        /// </summary>
        private bool SaveFileSettings()
        {
            // The stream is opened outside the try, so a failure to create the file propagates to
            // the caller instead of returning false.
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fileStream);

            try
            {
                bw.Write(useAdvancedFileSettings.ToString());
                bw.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }

            fileStream.Close();

            return true;
        }
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            //"removeOtherExtensions" skall vara true om namnet skall borttas om den innehaller andra "punkter"
            //t.ex.: om filen som angetts ar "abc.abc.pdvmkneko" och extension ar "pdf", kommer filnamnet i retur
            //att bli "abc.pdf"

            if (string.IsNullOrEmpty(fileName)) { return ""; }
            // An empty extension leaves the name untouched, even when removeOtherExtensions is
            // true.
            if (string.IsNullOrEmpty(extension)) { return fileName; }
            // Dots are stripped, so ".pdf" and "pdf" give the same result.
            extension = extension.Replace(".", "");

            // When false, existing extensions are kept: "report.txt" with "pdf" becomes
            // "report.txt.pdf".
            if (removeOtherExtensions == true)
            {
                for (int n = 0; n < fileName.Length; n++)
                {
                    // The cut happens at the first dot anywhere in the string, including one
                    // inside a directory part or at the very start, as in ".cfg", which leaves an
                    // empty name before the new extension.
                    if (fileName.Substring(n, 1) == ".")
                    {
                        fileName = fileName.Substring(0, n);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }
        /// <summary>
        /// Luhn mod-10 validation: digits are weighted 1, 2, 1, 2 from the right, products above 9
        /// are reduced by 9, and the number is valid when the total ends in 0. Example "18": 8×1 +
        /// 1×2 = 10, valid; "19" gives 11, invalid. An empty string gives total 0 and counts as
        /// valid.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            short mult = 1;
            short total = 0;
            short intVal = 0;

            // Hyphens and spaces are allowed as grouping; any other non-digit makes ToInt16 throw,
            // and the method returns false.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (int n = strValue.Length; n > 0; n--)
            {
                try
                {
                    intVal = (short)(System.Convert.ToInt16(strValue.Substring(n - 1, 1)) * mult);
                }
                catch (Exception)
                {
                    return false;
                }

                if (intVal > 9)
                {
                    // For a doubled digit between 10 and 18, subtracting 9 equals its digit sum,
                    // for example 14 gives 5.
                    total = (short)(total + intVal - 9);
                }
                else
                {
                    total = (short)(intVal + total);
                }

                mult = (short)(mult + 1);
                if (mult == 3) { mult = 1; }
            }

            return System.Convert.ToString(total).EndsWith("0") == true;
        }
        /// <summary>
        /// Computes the Luhn check digit to append. Weights start at 2 because the appended digit
        /// itself takes weight 1 in CheckLuhn. Example "1": 1×2 = 2, so 10 − 2 = 8, and "18" then
        /// passes CheckLuhn. A non-digit returns "E".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short mult = 2;
            short total = 0;
            short intVal = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (int n = strValue.Length; n > 0; n--)
            {
                try
                {
                    intVal = (short)(System.Convert.ToInt16(strValue.Substring(n - 1, 1)) * mult);
                }
                catch (Exception)
                {
                    return ("E");
                }

                if (intVal > 9)
                {
                    total = (short)(total + intVal - 9);
                }
                else
                {
                    total = (short)(intVal + total);
                }

                mult = (short)(mult + 1);
                if (mult == 3) { mult = 1; }
            }

            string strTotal = System.Convert.ToString(total);
            // The last decimal character of the non-negative total is total mod 10.
            string strLeft = strTotal.Substring(strTotal.Length - 1, 1);
            intVal = (short)(10 - System.Convert.ToInt16(strLeft));
            // A total that is already a multiple of 10 needs check digit 0, not 10.
            if (intVal == 10) { intVal = 0; }

            return System.Convert.ToString(intVal);
        }
        /// <summary>
        /// Builds a sorted copy by insertion. For each source item, the slots are scanned from the
        /// top; the item goes into the first filled slot it sorts before, after shifting the slots
        /// below it down, or else into the first empty slot. Equal keys are never inserted ahead,
        /// so ties keep their original order. For descending order the operands are swapped.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            if (listView.Items.Count >= 1)
            {
                string strCheck1;

                int iCount = listView.Items.Count;
                // The column count comes from the first item only; every placeholder is sized from
                // it.
                short iColumnCount = (short)listView.Items[0].SubItems.Count;
                bool tryDouble = true;
                bool tryDate = true;
                // Turns off the control's own sorting so it does not reorder the items re-added at
                // the end.
                listView.Sorting = SortOrder.None;

                ListViewItem[] arrayItems;

                this.Cursor = Cursors.WaitCursor;

                // Sentinel marking a slot not yet filled; a real cell whose text is exactly this
                // value is treated as an empty slot.
                string emptyString = "%&"; //Detta ar en tom strang
                arrayItems = new ListViewItem[iCount];

                for (int n = 0; n < iCount; n++)
                {
                    arrayItems[n] = new ListViewItem();
                    arrayItems[n].Text = emptyString;
                    // Each placeholder gets iColumnCount added subitems on top of SubItems[0],
                    // which is the item's own Text.
                    for (uint nSub = (uint)iColumnCount; nSub > 0; nSub = nSub - 1)
                    {
                        arrayItems[n].SubItems.Add(emptyString);
                    }
                }

                short countDoubleExceptions = 0;
                short countDateExceptions = 0;

                for (int n = 0; n < iCount; n++)
                {
                    for (int n2 = 0; n2 < iCount; n2++)
                    {
                        string strCheck2;

                        if (ascending == true)
                        {
                            strCheck1 = listView.Items[n].SubItems[indexColumn].Text;
                            strCheck2 = arrayItems[n2].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            strCheck2 = listView.Items[n].SubItems[indexColumn].Text;
                            strCheck1 = arrayItems[n2].SubItems[indexColumn].Text;
                        }

                        // Emptiness is read from the slot's text regardless of sort direction.
                        string strCheckEmpty = arrayItems[n2].SubItems[indexColumn].Text;

                        // Three failed number conversions switch numeric comparison off for every
                        // later comparison in this sort, and dates work the same way. Failures are
                        // counted once per item, at its first comparison. The decimal separator in
                        // strCheck1 and strCheck2 is rewritten to strDecimal, and the rewritten
                        // texts are what gets compared.
                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".") { strCheck1 = strCheck1.Replace(",", "."); strCheck2 = strCheck2.Replace(",", "."); }
                                if (strDecimal == ",") { strCheck1 = strCheck1.Replace(".", ","); strCheck2 = strCheck2.Replace(".", ","); }
                                // Only the new item's text is probed, and the converted value is
                                // discarded; only whether it throws matters.
                                if (n2 == 0)
                                    System.Convert.ToDouble(ascending ? strCheck1 : strCheck2);
                            }
                            catch (Exception)
                            {
                                countDoubleExceptions = (short)(countDoubleExceptions + 1);
                                if (countDoubleExceptions > 2) { tryDouble = false; }
                            }
                        }

                        if (tryDate == true && n2 == 0)
                        {
                            try
                            {
                                DateTime dtVariable1 = System.Convert.ToDateTime(ascending ? strCheck1 : strCheck2);
                            }
                            catch (Exception)
                            {
                                countDateExceptions = (short)(countDateExceptions + 1);
                                if (countDateExceptions > 2) { tryDate = false; }
                            }
                        }

                        // Example, ascending: slots [2, 5, empty] and new item 3. Slot 0 compares
                        // 3 with 2, gives 1, and is skipped; slot 1 compares 3 with 5, gives −1,
                        // so 5 moves to slot 2 and 3 takes slot 1.
                        if (CompareStrings(strCheck1, strCheck2, tryDouble, tryDate) < 0 && strCheckEmpty != emptyString)
                        {
                            //Flytta alla andra en plats
                            for (int n3 = iCount - 1; n3 > n2; n3 = n3 - 1)
                            {
                                CloneListViewItem(arrayItems[n3], arrayItems[n3 - 1]);
                            }

                            CloneListViewItem(arrayItems[n2], listView.Items[n]);
                            // Pushes n2 past the end to leave the inner loop once the item is
                            // placed.
                            n2 = iCount + 1;
                        }
                        else if (strCheckEmpty == emptyString)
                        {
                            CloneListViewItem(arrayItems[n2], listView.Items[n]);
                            n2 = iCount + 1;
                        }
                    }
                }

                // The control receives new items that hold copied texts only; other properties of
                // the original items, such as Tag, do not carry over.
                listView.Items.Clear();

                for (int n = 0; n < iCount; n++)
                {
                    listView.Items.Add(arrayItems[n]);
                }

                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Copies Text and subitem texts from item2 into item1 for every index of item1 except its
        /// last. With the placeholders from SortListView, which have one more subitem than the
        /// source items, that copies exactly the source's subitems. Any index error is swallowed
        /// and leaves the rest of item1 unchanged.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int n = 0; n < item1.SubItems.Count - 1; n++)
                {
                    item1.SubItems[n].Text = item2.SubItems[n].Text;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Numbers are tried first. If a number parse fails, dates are tried next when tryDate is
        /// set, then text. Conversions and text comparison follow the current culture, and only the
        /// sign of the text result is meaningful.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            //Returns: if string1 < string2 = -1, if string1 = string2 = 0, if string1 > string2 = 1
            if (tryDouble == true)
            {
                try
                {
                    // Both strings must parse; if either one fails, the comparison falls through
                    // to dates or text. Numeric comparison puts "9" before "10", while text
                    // comparison would put "10" first.
                    double dVariable1 = System.Convert.ToDouble(string1);
                    double dVariable2 = System.Convert.ToDouble(string2);
                    if (dVariable1 < dVariable2) { return -1; }
                    if (dVariable1 > dVariable2) { return 1; }

                    return 0;
                }
                catch (Exception)
                {
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime datetime1 = System.Convert.ToDateTime(string1);
                    DateTime datetime2 = System.Convert.ToDateTime(string2);

                    if (datetime1 < datetime2) { return -1; }
                    if (datetime1 > datetime2) { return 1; }

                    return 0;
                }
                catch (Exception)
                { }
            }

            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Dates are never tried through this overload, so comparison is numeric or textual only.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            //Returns: if string1 < string2 = -1, if string1 = string2 = 0, if string1 > string2 = 1
            return CompareStrings(string1, string2, tryDouble, false);
        }
        /// <summary>
        /// strSubStrings holds patterns separated by ';' or '|'. A lone "%" matches anything, a
        /// pattern without '%' must equal the trimmed strCheck, "%x%" means contains, "x%" means
        /// starts with, and "%x" means ends with. Matching is ordinal and case-sensitive, and the
        /// first matching pattern returns true. Example: "ab%;%cd" matches "abxyz" through the
        /// prefix rule.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                string[] strSubString;
                int nCount = 1;

                // The last character is not counted, so a trailing separator adds no slot: "a;b;"
                // gives two patterns.
                for (int n = 0; n < strSubStrings.Length - 1; n++)
                {
                    if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|") { nCount = nCount + 1; }
                }

                strSubString = new string[nCount];

                for (int n = 0; n < strSubString.Length; n++)
                {
                    strSubString[n] = "";
                }

                short subStringCount = 0;
                short temp = 0;
                // The appended separators make sure the final pattern is terminated and stored by
                // the loop below.
                strSubStrings = strSubStrings + ";;";

                for (int n = 0; n < strSubStrings.Length - 1; n++)
                {
                    if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|")
                    {
                        strSubString[(int)subStringCount] = strSubStrings.Substring(temp, n - temp).Trim();
                        temp = (short)(n + 1);
                        subStringCount = (short)(subStringCount + 1);
                        // Stops once every slot is filled, so extra separators cannot index past
                        // the array.
                        if (subStringCount == strSubString.Length) { break; }
                    }
                }

                for (int n = 0; n < strSubString.Length; n++)
                {
                    if (strSubString[n] == "%") { return true; } //Alla ar tillatna
                    // Patterns that are empty once '%' is removed, or longer than strCheck, are
                    // skipped. A '%' found only in the middle, as in "a%b", is not a wildcard, and
                    // such a pattern matches none of the branches.
                    if (strSubString[n].Replace("%", "").Length > 0 && strSubString[n].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (!strSubString[n].Contains("%") && strSubString[n] == strCheck) { return true; } //Substringen tillater summatecken innan och efter
                        // sa ska ordet finnas med i hela strCheck strangen.
                        else
                        {
                            if (strSubString[n].Substring(strSubString[n].Length - 1, 1) == "%" && strSubString[n].Substring(0, 1) == "%")
                            {
                                // "%ab%" becomes "ab" and then matches anywhere inside strCheck.
                                strSubString[n] = strSubString[n].Substring(1, strSubString[n].Length - 2);
                                if (strCheck.Contains(strSubString[n]) || strCheck == strSubString[n]) { return true; }
                            }
                            else
                            {
                                string strCheckBit;
                                if (strSubString[n].Substring(strSubString[n].Length - 1, 1) == "%")
                                {
                                    strSubString[n] = strSubString[n].Substring(0, strSubString[n].Length - 1);
                                    if (strSubString[n].Length <= strCheck.Length)
                                    {
                                        strCheckBit = strSubString[n];
                                        if (strCheck.Substring(0, strCheckBit.Length) == strCheckBit) { return true; }
                                    }
                                }
                                else if (strSubString[n].Substring(0, 1) == "%")
                                {
                                    strSubString[n] = strSubString[n].Substring(1, strSubString[n].Length - 1);
                                    if (strSubString[n].Length <= strCheck.Length)
                                    {
                                        strCheckBit = strSubString[n];
                                        // Compares the last characters of strCheck, as many as the
                                        // pattern has, with the pattern.
                                        if (strCheck.Substring(strCheck.Length - (strSubString[n].Length), strCheckBit.Length) == strCheckBit) { return true; }
                                    }
                                }

                            }
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Concatenates the customer, bill and organisation numbers in the positions 1 to 3 given
        /// by their order fields. A part with any other order value is left out, and parts sharing
        /// a position appear in customer, bill, organisation sequence. The result is padded,
        /// truncated, and its last two characters are replaced by a length digit and a Luhn check
        /// digit. Returns "0" when OCR is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse != true) { return "0"; }
            string strRet = "";

            if (ocrCustomerNumberOrder == 1) { strRet = strRet + customerNumber; }
            if (ocrBillNumberOrder == 1) { strRet = strRet + billNumber; }
            if (ocrOrganisationNumberOrder == 1) { strRet = strRet + organisationNumber; }
            if (ocrCustomerNumberOrder == 2) { strRet = strRet + customerNumber; }
            if (ocrBillNumberOrder == 2) { strRet = strRet + billNumber; }
            if (ocrOrganisationNumberOrder == 2) { strRet = strRet + organisationNumber; }
            if (ocrCustomerNumberOrder == 3) { strRet = strRet + customerNumber; }
            if (ocrBillNumberOrder == 3) { strRet = strRet + billNumber; }
            if (ocrOrganisationNumberOrder == 3) { strRet = strRet + organisationNumber; }

            if (strRet.Length < minimumOcrNumber)
            {
                // First pads from the start of fillOcrNumber, as far as that string reaches.
                short shortLength = (short)(minimumOcrNumber - strRet.Length);
                if (shortLength > fillOcrNumber.Length) { shortLength = (short)fillOcrNumber.Length; }
                strRet = strRet + fillOcrNumber.Substring(0, shortLength);
            }

            if (strRet.Length < minimumOcrNumber)
            {
                // Any remaining shortfall is filled with zeros; a shortfall longer than this
                // literal makes Substring throw.
                string nullString = "0000000000000000000000000000000000000000"; //Maximalt antal nuller som kan skrivas ut!
                strRet = strRet + nullString.Substring(0, minimumOcrNumber - strRet.Length);
            }

            short shortMaximumOcrNumber = maximumOcrNumber;

            if (strRet.Length > shortMaximumOcrNumber)
            {
                strRet = strRet.Substring(0, shortMaximumOcrNumber);
            }

            string strFormat = System.Convert.ToString(strRet.Length);
            // Keeps the last digit of a two-digit length, so 12 gives "2". Because two characters
            // are dropped and two are added, the final length equals this length.
            if (strFormat.Length > 1) { strFormat = strFormat.Substring(1, 1); }

            // At least two characters must be present here, or Substring throws. Example: "12" +
            // "345" padded with zeros to a minimum of 6 gives "123450", and dropping two
            // characters leaves "1234", then "12346" with the length digit, then "123463" with
            // check digit 3 (weighted total 17).
            strRet = strRet.Substring(0, strRet.Length - 2);
            strRet = strRet + strFormat;
            strRet = strRet + GetLuhn(strRet); //CheckDigit

            return strRet;
        }
        /// <summary>
        /// Always removes apostrophes and asterisks. With fileName true, it also removes
        /// separators, the colon and the other characters Windows forbids in a single file name;
        /// with false, the drive colon and separators stay so a full path survives.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            //Tar bort de invalid characters (pasta,'?","<,>,:,*,|) i filenamn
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
        /// Returns true when the directory exists. Otherwise, with createPath, it asks Yes or No in
        /// the language chosen by selectedLanguage and creates the directory, returning false if
        /// the user refuses or creation fails. Without createPath, it reports an invalid path and
        /// returns false. Any language code other than the four listed falls back to the last
        /// message.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            else
            {
                if (createPath == true)
                {
                    string strMsg;

                    if (selectedLanguage == "en") { strMsg = "The specified directory '" + path + " does not exist. Do you want to create this directory?"; }
                    else if (selectedLanguage == "no") { strMsg = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?"; }
                    else if (selectedLanguage == "de") { strMsg = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?"; }
                    else if (selectedLanguage == "fi") { strMsg = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?"; }
                    else { strMsg = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?"; }

                    // Passing this as owner keeps the question modal over the form.
                    if (MessageBox.Show(this, strMsg, GetMessageTitle(strMsg),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }

                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch (Exception)
                    {
                        string strMsgError;
                        if (selectedLanguage == "en") { strMsgError = "Could not create directory."; }
                        else if (selectedLanguage == "no") { strMsgError = "Kunne ikke opprette mappen."; }
                        else if (selectedLanguage == "de") { strMsgError = "Kunne ikke oprette mappe."; }
                        else if (selectedLanguage == "fi") { strMsgError = "Hakemistoa ei voitu luoda."; }
                        else { strMsgError = "Kunde inte skapa katalogen."; }

                        // Any exception from CreateDirectory, such as access denied or an invalid
                        // name, ends here.
                        MessageBox.Show(strMsgError, GetMessageTitle(strMsgError), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }

                    return true;
                }
                else
                {
                    string strMessage;

                    if (selectedLanguage == "en") { strMessage = "The path is invalid."; }
                    else if (selectedLanguage == "no") { strMessage = "Filbanen er ugyldig."; }
                    else if (selectedLanguage == "de") { strMessage = "Filstien er ugyldig."; }
                    else if (selectedLanguage == "fi") { strMessage = "Hakemistoa ei voitu luoda."; }
                    else { strMessage = "Sökvägen är ogiltig."; }

                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
        }
        /// <summary>
        /// Silent counterpart of ValidPath: no dialogs, and it returns false when creation throws.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path)) { return true; }

            try { Directory.CreateDirectory(path); }
            catch (Exception) { return false; }

            return true;
        }
        /// <summary>
        /// Uses the same insertion scheme as SortListView but on item texts, so the ComboBox ends
        /// up holding ToString strings instead of the original objects. The decimal-separator
        /// rewrite only affects the compared copies; stored texts are unchanged.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int n, n2;

            short iCount = (short)comboBox.Items.Count;
            if (iCount >= 1)
            {
                string strCheck1;
                string[] arrayItems;

                bool tryDouble = true;
                string emptyString = "%&"; //Detta ar en tom strang
                arrayItems = new string[iCount];
                for (n = 0; n < iCount; n++)
                {
                    arrayItems[n] = emptyString;
                }

                short countDoubleExceptions = 0;
                short countDateExceptions = 0;
                bool tryDate = true;

                for (n = 0; n < iCount; n++)
                {
                    for (n2 = 0; n2 < iCount; n2++)
                    {
                        string strCheck2;

                        if (ascending == true)
                        {
                            strCheck1 = comboBox.Items[n].ToString();
                            strCheck2 = arrayItems[n2];
                        }
                        else
                        {
                            strCheck2 = comboBox.Items[n].ToString(); ;
                            strCheck1 = arrayItems[n2];
                        }

                        string strCheckEmpty = arrayItems[n2];

                        if (tryDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".") { strCheck1 = strCheck1.Replace(",", "."); strCheck2 = strCheck2.Replace(",", "."); }
                                if (strDecimal == ",") { strCheck1 = strCheck1.Replace(".", ","); strCheck2 = strCheck2.Replace(".", ","); }
                                if (n2 == 0)
                                    System.Convert.ToDouble(ascending ? strCheck1 : strCheck2);
                            }
                            catch (Exception)
                            {
                                countDoubleExceptions = (short)(countDoubleExceptions + 1);
                                if (countDoubleExceptions > 2) { tryDouble = false; }
                            }
                        }

                        if (tryDate == true)
                        {
                            try
                            {
                                DateTime dtVariable1 = System.Convert.ToDateTime(strCheck1);
                            }
                            catch (Exception)
                            {
                                countDateExceptions = (short)(countDateExceptions + 1);
                                if (countDateExceptions > 2) { tryDate = false; }
                            }
                        }

                        // The three-argument overload is used, so numbers or text decide the
                        // order.
                        if (CompareStrings(strCheck1, strCheck2, tryDouble) < 0 && strCheckEmpty != emptyString)
                        {
                            //Flytta alla andra en plats
                            for (short n3 = (short)(iCount - 1); n3 > n2; n3 = (short)(n3 - 1))
                            {
                                // Bottom-up shift, as in SortListView; the last slot is still
                                // empty at this point.
                                arrayItems[n3] = arrayItems[n3 - 1];
                            }

                            arrayItems[n2] = comboBox.Items[n].ToString();
                            n2 = iCount + 1;
                        }
                        else if (strCheckEmpty == emptyString)
                        {
                            arrayItems[n2] = comboBox.Items[n].ToString();
                            n2 = iCount + 1;
                        }
                    }
                }

                comboBox.Items.Clear();

                for (n = 0; n < iCount; n++)
                {
                    comboBox.Items.Add(arrayItems[n]);
                }
            }
        }
        /// <summary>
        /// Returns the number of divider occurrences in the trimmed phrase plus one, so an empty
        /// phrase gives 1 and "a,,b" with "," gives 3. The divider is compared with single
        /// characters, so a multi-character divider never matches and the result is 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            //Counts the number of words
            phrase = phrase.Trim();

            int nWord = 0;

            int length = phrase.Length;

            for (int n = 0; n < length; n++)
            {
                if (phrase.Substring(n, 1) == divider)
                {
                    nWord = nWord + 1;
                }
            }

            return nWord + 1;
        }
        /// <summary>
        /// Space-separated version; a blank phrase gives 0, and each space counts, so "a  b" gives
        /// 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            //Counts the number of words
            phrase = phrase.Trim();
            if (phrase == "") { return 0; }

            int nWord = 0;

            int length = phrase.Length;

            for (int n = 0; n < length; n++)
            {
                if (phrase.Substring(n, 1) == " ")
                {
                    nWord = nWord + 1;
                }
            }

            return nWord + 1;
        }
        /// <summary>
        /// Splits the trimmed phrase on divider and trims each piece; empty pieces between adjacent
        /// dividers are kept as "". An empty phrase returns one "" entry.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            //Stores all words in a string array and trims the string
            phrase = phrase.Trim();

            short totLength = (short)CountWords(phrase, divider);
            if (totLength == 0)
            {
                var arrayEmpty = new string[1];
                arrayEmpty[0] = "";
                return arrayEmpty;
            }

            var array = new string[totLength];
            for (int n = 0; n < array.Length; n++)
            {
                array[n] = "";
            }

            // Starting at −1 makes nLength, after the increment, equal the count of characters
            // since nStart. For "a,b", the ',' at index 1 stores Substring(0, 1) = "a".
            int nLength = -1;
            int nStart = 0;
            int nText = 0;

            for (int n = 0; n < phrase.Length; n++)
            {
                nLength = nLength + 1;
                if (phrase.Substring(n, 1).Contains(divider))
                {
                    if (nLength >= 0)
                    {
                        array[nText] = phrase.Substring(nStart, nLength);
                        array[nText] = array[nText].Trim();
                        nText = nText + 1;
                    }

                    if (nText == CountWords(phrase, divider)) { break; }
                    nStart = n + 1;
                    nLength = -1;
                }
            }

            if (phrase.Length > 0)
            {
                // Stores the text after the last divider; for "a,b" this is Substring(2, 1) = "b".
                array[nText] = phrase.Substring(nStart, nLength + 1).Trim();
            }

            return array;
        }
        /// <summary>
        /// Splits on spaces without trimming the pieces. A blank phrase returns an empty array, and
        /// runs of spaces yield no empty entries: "a  b" gives ["a", "b"].
        /// </summary>
        private string[] GetWords(string phrase)
        {
            //Stores all words in a string array and trims the string
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }

            var array = new string[CountWords(phrase)];

            int nLength = 0;
            int nStart = 0;
            int nText = 0;

            // Starts at 1 because the first character of the trimmed phrase is never a space;
            // nLength 0 already accounts for it.
            for (int n = 1; n < phrase.Length; n++)
            {
                nLength = nLength + 1;
                if (phrase.Substring(n, 1).Contains(" ")) //Är det mellanslag?
                {
                    // A space right after another gives length 0 and stores nothing. The unused last
                    // slots of the array are cut off at the end.
                    if (nLength != 0)
                    {
                        array[nText] = phrase.Substring(nStart, nLength);
                        nText = nText + 1;
                    }

                    if (nText == CountWords(phrase)) { break; }
                    nStart = n + 1;
                    nLength = -1;
                }
            }

            // The final word runs from nStart to the end, and the array is cut to the words
            // actually stored.
            array[nText] = phrase.Substring(nStart, nLength + 1);
            Array.Resize(ref array, nText + 1);

            return array;
        }
        /// <summary>
        /// Maps 0, 1 and 2 to the three access levels; any other value shows an error box and
        /// yields UserAccess.None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0) { return UserAccess.None; }
            if (i == 1) { return UserAccess.Limited; }
            if (i == 2) { return UserAccess.Full; }

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return UserAccess.None;
        }
        /// <summary>
        /// Semicolon count plus one; unlike CountWords(phrase), a blank phrase still gives 1.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            //Counts the number of words which are divided with ';'
            phrase = phrase.Trim();
            int nWord = 0;
            int length = phrase.Length;

            for (int n = 0; n < length; n++)
            {
                if (phrase.Substring(n, 1) == ";")
                {
                    nWord = nWord + 1;
                }
            }

            return nWord + 1;
        }
        /// <summary>
        /// Splits on ';' and trims each piece, so "a; b;c" gives ["a", "b", "c"]. Adjacent
        /// semicolons keep an empty "" entry, as "a;;b" gives ["a", "", "b"], and a blank phrase
        /// returns an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            //Separates the words from the string which are divided with ';' and add them to string array
            //Does not need to be split into different languages, since this an internal split string between the program and the database
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            var array = new string[CountServerStrings(phrase)];
            int nLength = 0;
            int nStart = 0;
            int nText = 0;

            for (int n = 1; n < phrase.Length; n++)
            {
                nLength = nLength + 1;
                if (phrase.Substring(n, 1).Contains(";")) //Är det semicolon?
                {
                    if (nLength >= 0)
                    {
                        array[nText] = phrase.Substring(nStart, nLength);
                        array[nText] = array[nText].Trim();
                        nText = nText + 1;
                    }

                    if (nText == CountServerStrings(phrase)) { break; }
                    nStart = n + 1;
                    nLength = -1;
                }
            }

            // The piece after the last semicolon fills the remaining slot.
            array[nText] = phrase.Substring(nStart, nLength + 1).Trim();

            return array;
        }
    }
}
