/*
 * Provides the helper routines behind the MassUpdateDate form: probing binary files for a leading
 * type string, writing a small settings file, fixing file-name extensions, Luhn check digits,
 * sorting ListView and ComboBox contents in place, wildcard matching against pattern lists,
 * building OCR reference numbers, checking or creating folders with localized prompts, and
 * splitting text into words or server entries. The methods read form fields such as strDecimal for
 * the decimal separator, selectedLanguage for message text, mainDirectory and the ocr* settings,
 * and keep no state of their own between calls. CreateOCR ends with a digit from GetLuhn. Both
 * sort routines order their keys through CompareStrings, which chooses between numeric, date and
 * text comparison.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class MassUpdateDate : Form
    {
        #region Loading/Saving file in general
        /// <summary>
        /// Returns true only when the file opens and its first BinaryReader string
        /// (length-prefixed) is exactly "Users"; a missing, locked or too-short file lands in the
        /// catch and yields false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream readStream = null; 
            try{
                readStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                string type_r = new BinaryReader(readStream).ReadString();
                if (type_r != "Users" ){
                    readStream.Close();
                    return false;
                }
                else{
                    readStream.Close();
                    return true;
                }
            } 
            catch (Exception exception){
                // When the FileStream constructor itself threw, readStream is still null and Close
                // raises again; this inner try swallows that so the method still returns false.
                try{
                    readStream.Close();
                } 
                catch (Exception generatedExceptionName){
                }
                return false;
            }
        }
        
        /// <summary>
        /// Same probe as LoadUsersTest, but only the first eight characters must read "Settings",
        /// so a header such as "Settings2" also passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream readStream = null;
            try
            {
                readStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                string type_r = new BinaryReader(readStream).ReadString();
                // A header shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch below turns into false.
                if (type_r.Substring(0, 8)!= "Settings")
                {
                    readStream.Close();
                    return false;
                }
                else
                {
                    readStream.Close();
                    return true;
                }
            }
            catch (Exception generatedExceptionName)
            {
                try{
                    readStream.Close();
                }
                catch (Exception generatedExceptionName0){
                }
            }
            return false;
        }
        #endregion

        #region Save/Load File and Folder Settings
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes two length-prefixed strings to Ekonomi.bin: first the flag as its ToString text
        /// ("True" or "False"), then fileNameFileSettings; anything reading the file must take them
        /// back in that order.
        /// </summary>
        private bool SaveFileSettings()
        {
            String fileName;
            // mainDirectory is joined by plain concatenation, so it must already end with a path
            // separator.
            fileName = mainDirectory + "Ekonomi.bin";
            // FileMode.Create replaces any existing file; an exception from opening it is outside
            // the try and reaches the caller.
            FileStream writeStream = new FileStream(fileName, FileMode.Create);
            BinaryWriter sw = new BinaryWriter(writeStream);

            try{
                sw.Write(useAdvancedFileSettings.ToString());
                sw.Write(fileNameFileSettings);
            }
            catch (Exception exception){
                return false;
            }
            writeStream.Close();
            return true;
        }

        /// <summary>
        /// Example: ("report.v2.doc", ".pdf", true) gives "report.pdf", while with false it gives
        /// "report.v2.doc.pdf".
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // Returns a filename with an extension

            if (String.IsNullOrEmpty(fileName))
                return "";

            // A null or empty extension leaves the name untouched, without even a trailing dot.
            if (String.IsNullOrEmpty(extension))
                return fileName;

            // Every dot is stripped from extension, so ".txt" and "txt" behave the same.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                int n = 0;
                if (n < fileName.Length)
                {
                    do
                    {
                        // Cuts at the first dot anywhere in the string, so everything after it,
                        // later dots included, is dropped.
                        if (fileName.Substring(n, 1) == ".")
                        {
                            fileName = fileName.Substring(0, n);
                            break;
                        }
                        n = n + 1;
                    }
                    while (n < fileName.Length);
                }
            }

            return fileName + "." + extension;
        }
        #endregion

        #region General algorithms
        /// <summary>
        /// Validates a digit string with the Luhn scheme: after removing hyphens and spaces it
        /// walks from the rightmost digit with weights 1, 2, 1, 2 and so on, and the total must end
        /// in 0. Example: "18" gives 8*1 + 1*2 = 10, so it returns true.
        /// </summary>
        private Boolean CheckLuhn(string strValue)
        {
            const bool wrong = false;
            const bool correct = true;

            int strLength;
            short weight;
            short sum = 0;
            int i;
            short value = 0;

            weight=1;            

            // Hyphens and spaces are the only separators removed; any other non-digit makes
            // Convert.ToInt16 throw and the method return false.
            strValue = strValue.Replace("-","");
            strValue = strValue.Replace(" ", "");

            strLength = strValue.Length;

            // An input that is empty after stripping skips this loop, leaves sum at 0 and
            // therefore returns true.
            for (i = strLength; i >= 1; i--){
                try{
                    value = (short)( System.Convert.ToInt16(strValue.Substring(i-1, 1)) * weight);
                }
                catch (Exception exception){
                    return wrong;
                }
                // A doubled digit of 10 to 18 is reduced by 9, which equals the sum of its two
                // digits; for example 7*2 = 14 adds 5.
                if (value > 9){
                    sum = (short)(sum + value - 9);
                }
                else{
                    sum = (short) (value + sum);
                }
                // The weight toggles between 1 and 2: it climbs to 3 and is reset to 1.
                weight = (short) (weight + 1);
                if (weight == 3)
                    weight=1;
            }
            string strSum = Convert.ToString(sum);

            // Testing the last character of the decimal text gives the same answer as testing sum
            // % 10 == 0.
            if (strSum.EndsWith("0"))
                return correct;
            else
                return wrong;
        }

        /// <summary>
        /// Computes the check digit to append to strValue so that CheckLuhn accepts the result, or
        /// "E" when a character other than a digit, hyphen or space is present.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int strLength;
            short weight;
            short sum = 0;
            int i;
            short value = 0;

            string strSum;
            string lastNumber;
            short luhn;

            
            // Weighting starts at 2 because the digit to be appended will occupy the rightmost,
            // weight-1 position.
            weight = 2;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            strLength = strValue.Length;

            for (i = strLength; i >= 1; i--)
            {
                try
                {
                    value = (short)(System.Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch (Exception exception)
                {
                    return "E";
                }
                if (value > 9)
                    sum = (short)(sum + value - 9);
                else
                    sum = (short)(value + sum);
                weight = (short)(weight + 1);
                if (weight == 3)
                    weight = 1;
            }

            strSum = Convert.ToString(sum);
            lastNumber = strSum.Substring(strSum.Length - 1, 1);

            // The check digit is 10 minus the last digit of the sum, with 10 mapped to 0. Example:
            // "1" gives sum 1*2 = 2, so the digit is 8, and CheckLuhn("18") holds.
            luhn = (short)(10 - System.Convert.ToInt16(lastNumber));
            if (luhn == 10)
                luhn = 0;

            return System.Convert.ToString(luhn);
        }


        /// <summary>
        /// Reorders all rows of listView by the text of one column by insertion: each row in turn
        /// is placed into a scratch array ahead of the first occupied slot it should precede, or in
        /// the first empty slot, and the control is then refilled from that array. indexColumn
        /// indexes SubItems, so 0 is the row's own text. Equal keys keep their original relative
        /// order in both directions.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            const bool correct = true;

            int i;
            int j;
            int k;

            ListViewItem[] itemTemp;

            int count = listView.Items.Count;

            if (count >= 1)
            {
                short count2 = (short) listView.Items[0].SubItems.Count;
                string p;
                string p2;
                bool tryDouble = true;
                bool tryDate = true;
                int tryDoubleCount;
                int tryDateCount;
                // Turning off the control's built-in sorting keeps it from reordering the rows
                // that are re-added at the end.
                listView.Sorting = SortOrder.None;

                this.Cursor = Cursors.WaitCursor;

                // Marker text that flags a scratch slot as still empty.
                string stringStop = "%&";

                itemTemp = new ListViewItem[count];

                // Each scratch row gets the constructor's own subitem plus count2 more, taken from
                // the first row, so it has one subitem more than that row; CloneListViewItem
                // relies on that extra one.
                for (k = 0; k < count; k++)
                {
                    itemTemp[k] = new ListViewItem();
                    itemTemp[k].Text = stringStop;
                    for (int l = 0; l < count2; l++)
                    {
                        itemTemp[k].SubItems.Add(stringStop);
                    }
                }

                tryDoubleCount = 0;
                tryDateCount = 0;

                for (i = 0; i < count; i++)
                {
                    for (j = 0; j < count; j++)
                    {
                        // For descending order the operands are swapped, so the test below asks
                        // whether the slot's text is smaller than the row's, which places larger
                        // keys first.
                        if (ascending == correct)
                        {
                            p = listView.Items[i].SubItems[indexColumn].Text;
                            p2 = itemTemp[j].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            p2 = listView.Items[i].SubItems[indexColumn].Text;
                            p = itemTemp[j].SubItems[indexColumn].Text;
                        }

                        // Get the previous item
                        string strTemp = itemTemp[j].SubItems[indexColumn].Text;
                        // Numeric mode stays on until three rows fail to parse. The test
                        // conversion runs only at j == 0 and always on the row's own text, so the
                        // counter rises once per failing row and the flag drops on the third
                        // failure.
                        if (tryDouble == correct)
                        {
                            try
                            {
                                // Normalises the decimal separator to strDecimal before the
                                // numeric test, in p and p2.
                                if (strDecimal == ".")
                                {
                                    // Both sides are rewritten to use strDecimal, so "1,5" and
                                    // "1.5" compare as the same number; this rewriting only
                                    // happens while numeric mode is on.
                                    p = p.Replace(",", ".");
                                    p2 = p2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    p = p.Replace(".", ",");
                                    p2 = p2.Replace(".", ",");
                                }
                                if (j == 0)
                                    System.Convert.ToDouble(ascending ? p : p2);
                            }
                            catch (Exception generatedExceptionName)
                            {
                                tryDoubleCount = tryDoubleCount + 1;
                                tryDouble = tryDouble && tryDoubleCount <= 2 ? tryDouble : false;
                            }
                        }
                        // Date mode follows the same rule: the third row whose text
                        // Convert.ToDateTime rejects turns it off for the rest of the sort.
                        if (tryDate == correct && j == 0)
                        {
                            try
                            {
                                DateTime dt = System.Convert.ToDateTime(ascending ? p : p2);
                            }
                            catch (Exception generatedExceptionName)
                            {
                                tryDateCount = tryDateCount + 1;
                                tryDate = tryDate && tryDateCount <= 2 ? tryDate : false;
                            }
                        }

                        // The row goes before an occupied slot when it compares lower. Later
                        // occupied slots then shift one place right, which only discards an empty
                        // slot because fewer than count rows have been placed so far.
                        if (CompareStrings(p, p2, tryDouble, tryDate) < 0 && strTemp != stringStop)
                        {
                            // Switch elements
                            for (k = count - 1; k > j; k--)
                            {
                                // Shifting runs from the end backwards so each text is copied
                                // before its slot is overwritten.
                                CloneListViewItem(itemTemp[k], itemTemp[k - 1]);
                            }

                            // Insert current item
                            CloneListViewItem(itemTemp[j], listView.Items[i]);

                            // Setting j past count ends the inner loop once the row has been
                            // placed.
                            j = count + 1;
                        }
                        else if (strTemp == stringStop)
                        {
                            // Reaching an empty slot means the row sorts after everything placed
                            // so far.
                            CloneListViewItem(itemTemp[j], listView.Items[i]);

                            j = count + 1;
                        }
                    }
                }

                // The control ends up holding the scratch rows, which carry only the copied texts;
                // other properties of the original rows are not carried over.
                listView.Items.Clear();

                for (int l = 0; l < count; l++)
                {
                    listView.Items.Add(itemTemp[l]);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the text and subitem texts of item2 into item1. The bound Count - 1 matches the
        /// scratch rows built in SortListView, which have one subitem more than a source row; an
        /// index error from a shorter row is swallowed, leaving the rest of item1 unchanged.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try{
                item1.Text = item2.Text;
                for (int i = 0; i < item1.SubItems.Count - 1; i++){
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception generatedExceptionName){
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 for numbers or dates. If parsing fails, it falls back to
        /// culture-sensitive String.Compare. If a number parse fails, dates are tried next when
        /// tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double d1 = System.Convert.ToDouble(string1);
                    double d2 = System.Convert.ToDouble(string2);

                    if (d1 < d2)
                        return -1;
                    if (d1 > d2)
                        return 1;
                    else
                        return 0;
                }
                catch (Exception generatedExceptionName)
                {
                }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime d1 = System.Convert.ToDateTime(string1);
                    DateTime d2 = System.Convert.ToDateTime(string2);

                    if (d1 < d2)
                        return -1;
                    if (d1 > d2)
                        return 1;
                    else
                        return 0;
                }
                catch (Exception generatedExceptionName)
                {
                }
            }
            else
            {
                // Callers only test the sign of the String.Compare result.
                return (short)String.Compare(string1, string2);
            }
            return (short)String.Compare(string1, string2);
        }

        /// <summary>
        /// Never tries dates; callers get numeric comparison when tryDouble holds and both values
        /// parse, and culture-sensitive text comparison otherwise.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        
        }

        /// <summary>
        /// Returns true when strCheck matches any pattern in the list. Example: "Oslo" against
        /// "Ber%; %slo" fails the starts-with pattern "Ber%" and matches the ends-with pattern
        /// "%slo". Matching is case-sensitive, and both arguments must be non-null because Trim is
        /// called on them.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Substrings are divided by ';' or '|', '%' is used as wildcard

            if (String.IsNullOrEmpty(strSubStrings.Trim()) || String.IsNullOrEmpty(strCheck.Trim()))
                return false;

            strCheck = strCheck.Trim();

            int i;
            int countSubStrings = 1;

            // Counts separators but skips the last character, so a trailing ';' or '|' adds no
            // extra slot; "a;b;" gives two slots.
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    countSubStrings = countSubStrings + 1;
            }

            string[] subStrings = new string[countSubStrings];

            for (i = 0; i < subStrings.Length; i++)
            {
                subStrings[i] = "";
            }

            int index = 0;
            int start = 0;

            // Appending ";;" guarantees a separator after the final pattern so the loop below
            // stores it; the loop stops as soon as every slot is filled.
            strSubStrings = strSubStrings + ";;";

            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    subStrings[index] = strSubStrings.Substring(start, i - start).Trim();
                    start = i + 1;
                    index = index + 1;
                    if (index == subStrings.Length)
                        break;
                }
            }

            for (i = 0; i < subStrings.Length; i++)
            {
                // A lone "%" matches any non-blank strCheck.
                if (subStrings[i] == "%")
                    return true;

                // Patterns made only of '%' signs, or whose literal part is longer than strCheck,
                // cannot match and are skipped.
                if (subStrings[i].Replace("%", "").Length > 0 && subStrings[i].Replace("%", "").Length <= strCheck.Length)
                {
                    // Without '%', only an exact match counts.
                    if (!subStrings[i].Contains("%") && subStrings[i] == strCheck)
                        return true;

                    // "%x%" is a contains test, "x%" a starts-with test and "%x" an ends-with
                    // test.
                    if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%" && subStrings[i].Substring(0, 1) == "%")
                    {
                        subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);
                        if (strCheck.Contains(subStrings[i]) || strCheck == subStrings[i])
                            return true;
                    }
                    else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%")
                    {
                        subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);
                        if (subStrings[i].Length <= strCheck.Length && strCheck.Substring(0, subStrings[i].Length) == subStrings[i])
                            return true;
                    }
                    else if (subStrings[i].Substring(0, 1) == "%")
                    {
                        subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 1);
                        if (subStrings[i].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - subStrings[i].Length, subStrings[i].Length) == subStrings[i])
                            return true;
                    }
                }
            }

            return false;
        }
        #endregion

        #region OCR Creation
        /// <summary>
        /// Builds an OCR reference from up to three parts placed by the ocr*Order settings, pads it
        /// to minimumOcrNumber, cuts it to maximumOcrNumber, then replaces the last two characters
        /// with a length digit and a Luhn check digit, so the result keeps the padded and cut
        /// length. Returns "0" when ocrUse is off.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            short countDigits;

            if (ocrUse == false)
                return "0";

            // A part whose order value is not 1, 2 or 3 is left out; parts sharing a position are
            // appended in customer, bill, organisation order.
            string OCR = "";

            // Position 1
            if (ocrCustomerNumberOrder == 1)
                OCR = OCR + customerNumber;
            if (ocrBillNumberOrder == 1)
                OCR = OCR + billNumber;
            if (ocrOrganisationNumberOrder == 1)
                OCR = OCR + organisationNumber;

            // Position 2
            if (ocrCustomerNumberOrder == 2)
                OCR = OCR + customerNumber;
            if (ocrBillNumberOrder == 2)
                OCR = OCR + billNumber;
            if (ocrOrganisationNumberOrder == 2)
                OCR = OCR + organisationNumber;

            // Position 3
            if (ocrCustomerNumberOrder == 3)
                OCR = OCR + customerNumber;
            if (ocrBillNumberOrder == 3)
                OCR = OCR + billNumber;
            if (ocrOrganisationNumberOrder == 3)
                OCR = OCR + organisationNumber;
                                              
            // Padding first takes as many leading characters of fillOcrNumber as needed and then
            // tops up with zeros from zeroString.
            if (OCR.Length < minimumOcrNumber)
            {
                countDigits = (short) (minimumOcrNumber - OCR.Length);
                // countDigits is capped at the fill string's length so Substring stays in range;
                // the zero padding below covers any remainder.
                if (countDigits > fillOcrNumber.Length)
                    countDigits = (short)fillOcrNumber.Length;
                OCR = OCR + fillOcrNumber.Substring(0, countDigits);
            }
            if (OCR.Length < minimumOcrNumber)
            {
                string zeroString = "0000000000000000000000000000000000000000";

                // zeroString has 40 characters, so the shortfall here must not exceed 40.
                OCR = OCR + zeroString.Substring(0, minimumOcrNumber - OCR.Length);
            }

            short setLength = maximumOcrNumber;

            // Cutting happens after padding, so maximumOcrNumber wins when it is below
            // minimumOcrNumber.
            if (OCR.Length > setLength)
                OCR = OCR.Substring(0, setLength);

            // The length digit is the last digit of the current length for lengths below 100 (15
            // gives "5"). It is taken before the two trailing characters are dropped, so it
            // matches the final length once the length and check digits are appended.
            string strLength = System.Convert.ToString(OCR.Length);
            if (strLength.Length > 1)
                strLength = strLength.Substring(1, 1);
            // OCR must hold at least two characters here or Substring throws.
            OCR = OCR.Substring(0, OCR.Length - 2);

            OCR = OCR + strLength;

            // Example: customer "12345" at position 1 and bill "67890" at position 2, with no
            // padding or cutting, give length 10, so "12345678" + "0", and GetLuhn("123456780") =
            // "6" gives "1234567806".
            return OCR + GetLuhn(OCR);
        }
        #endregion

        #region File and Folder algorithms
        /// <summary>
        /// Removes apostrophes and asterisks from any path. With fileName true it also strips
        /// characters Windows forbids in a single file name, including ':' and both slash kinds, so
        /// a full path must be passed with fileName false to keep its separators.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            const bool correct = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == correct)
            {
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace("/", "");
                path = path.Replace(@"/", "");
                path = path.Replace("?", "");
                path = path.Replace("\"", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }

            return path;
        }

        /// <summary>
        /// Returns true for an existing folder. Otherwise, with createPath, it asks the user in the
        /// language chosen by selectedLanguage and creates the folder on Yes; without createPath it
        /// reports an invalid path. Each negative outcome returns false, and any language code not
        /// listed gets the final else text.
        /// </summary>
        private Boolean ValidPath(string path, bool createPath)
        {
            const bool correct = true;
            string strTemp;

            if (Directory.Exists(path))
                return true;

            if (createPath == correct)
            {
                if (selectedLanguage == "en")
                    strTemp = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")
                    strTemp = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")
                    strTemp = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")
                    strTemp = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    strTemp = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

                // Answering No returns false without trying to create anything.
                if (System.Windows.Forms.MessageBox.Show(this, strTemp, GetMessageTitle(strTemp),
                    System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception exception)
                {
                    if (selectedLanguage == "en")
                        strTemp = "Could not create directory.";
                    else if (selectedLanguage == "no")
                        strTemp = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de")
                        strTemp = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi")
                        strTemp = "Hakemistoa ei voitu luoda.";
                    else
                        strTemp = "Kunde inte skapa katalogen.";

                    System.Windows.Forms.MessageBox.Show(strTemp, GetMessageTitle(strTemp), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                if (selectedLanguage == "en")
                    strTemp = "The path is invalid.";
                else if (selectedLanguage == "no")
                    strTemp = "Filbanen er ugyldig.";
                else if (selectedLanguage == "de")
                    strTemp = "Filstien er ugyldig.";
                else if (selectedLanguage == "fi")
                    strTemp = "Hakemistoa ei voitu luoda.";
                else
                    strTemp = "Sökvägen är ogiltig.";

                System.Windows.Forms.MessageBox.Show(strTemp, GetMessageTitle(strTemp), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Quiet counterpart to ValidPath: no prompts or messages, just true when the folder exists
        /// or could be created and false if creation throws.
        /// </summary>
        private Boolean CreatePath(string path)
        {
            if (Directory.Exists(path))
                return true;

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception exception)
            {
                return false;
            }
        }
        #endregion

        #region ComboBox Algorithms
        /// <summary>
        /// Sorts the combo box entries with the same insertion scheme as SortListView, using
        /// "%&amp;" as the empty-slot marker in a string array. It then refills the box with each
        /// entry's ToString text, so non-string items come back as strings.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            const bool correct = true;
            int i, j, k;
            short count = (short)comboBox.Items.Count;

            if (count >= 1)
            {
                string p, p2;

                string[] listTemp = new string[count];

                for (k = 0; k < count; k++)
                {
                    listTemp[k] = "%&";
                }

                int tryDoubleCount = 0;

                bool tryDouble = true;
                bool tryDate = true;
                int tryDateCount = 0;

                for (i = 0; i < count; i++)
                {
                    for (j = 0; j < count; j++)
                    {
                        string strTemp;
                        // strTemp keeps the slot text from before the separator rewriting, so the
                        // empty-slot test below still sees the exact marker.
                        if (ascending == correct)
                        {
                            p = comboBox.Items[i].ToString();
                            p2 = listTemp[j];
                            strTemp = p2;
                        }
                        else
                        {
                            p2 = comboBox.Items[i].ToString();
                            p = listTemp[j];
                            strTemp = p;
                        }

                        // Get the previous item

                        if (tryDouble == correct)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    p = p.Replace(",", ".");
                                    p2 = p2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    p = p.Replace(".", ",");
                                    p2 = p2.Replace(".", ",");
                                }
                                if (j == 0)
                                    System.Convert.ToDouble(ascending ? p : p2);
                            }
                            catch (Exception generatedExceptionName)
                            {
                                tryDoubleCount = tryDoubleCount + 1;
                                tryDouble = tryDouble && tryDoubleCount <= 2 ? tryDouble : false;
                            }
                        }
                        if (tryDate == correct)
                        {
                            try
                            {
                                DateTime dt = System.Convert.ToDateTime(p);
                            }
                            catch (Exception generatedExceptionName)
                            {
                                tryDateCount = tryDateCount + 1;
                                tryDate = tryDate && tryDateCount <= 2 ? tryDate : false;
                            }
                        }
                        // Comparison here is numeric or text only; the insertion and empty-slot
                        // steps mirror SortListView.
                        if (CompareStrings(p, p2, tryDouble) < 0 && strTemp != "%&")
                        {
                            // Switch elements
                            for (k = count - 1; k > j; k--)
                            {
                                listTemp[k] = listTemp[k - 1];
                            }

                            // Insert current item
                            listTemp[j] = comboBox.Items[i].ToString();
                            // Setting j past count leaves the inner loop after placing the entry.
                            j = count + 1;
                        }
                        else if (strTemp == "%&")
                        {
                            listTemp[j] = comboBox.Items[i].ToString();
                            j = count + 1;
                        }
                    }
                }
                comboBox.Items.Clear();

                for (int l = 0; l < count; l++)
                {
                    comboBox.Items.Add(listTemp[l]);
                }
            }
        }
        #endregion

        #region Word Functions
        /// <summary>
        /// Counts divider occurrences in the trimmed phrase plus one, so it never returns 0: ""
        /// gives 1 and "a,b,,c" with "," gives 4. Only a one-character divider can match.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int i, counter;
            int length = phrase.Length;
            counter = 0;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                    counter = counter + 1;
            }

            return counter + 1;
        }

        /// <summary>
        /// Counts words separated by spaces, returning 0 for a blank phrase. Every space counts, so
        /// "a  b" with two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
                return 0;

            int i, counter;
            int length = phrase.Length;
            counter = 0;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                    counter = counter + 1;
            }

            return counter + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at each occurrence of a one-character divider and trims each
        /// piece. Empty pieces are kept, so "a,,b" gives "a", "" and "b", and "a," gives "a" and
        /// "". A blank phrase yields a single empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            string[] setWords;
            int i, j, k, count1, getCountWords, countLength;

            getCountWords = (short)CountWords(phrase, divider);

            if (getCountWords == 0)
            {
                string[] returnString = new string[1];
                returnString[0] = "";
                return returnString;
            }
            setWords = new string[getCountWords];

            for (i = 0; i < setWords.Length; i++)
            {
                setWords[i] = "";
            }

            count1 = -1;
            countLength = 0;
            k = 0;
            j = 0;

            for (i = j; i < phrase.Length; i++)
            {
                // count1 holds the number of characters since the current piece began: it restarts
                // at -1 after each divider and is raised before the divider test, so at a divider
                // it equals the piece length.
                count1 = count1 + 1;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (count1 >= 0)
                    {
                        setWords[countLength] = phrase.Substring(k, count1);
                        setWords[countLength] = setWords[countLength].Trim();
                        countLength = countLength + 1;
                    }
                    if (countLength == CountWords(phrase, divider))
                        return setWords;

                    k = i + 1;
                    count1 = -1;
                }
            }
            // The last piece runs from k to the end, count1 + 1 characters, because the loop ended
            // without meeting another divider.
            if (phrase.Length > 0)
                setWords[countLength] = phrase.Substring(k, count1 + 1).Trim();

            return setWords;
        }

        /// <summary>
        /// Splits a phrase on spaces without trimming the pieces. Runs of spaces produce no empty
        /// entries, so "a  b" gives "a" and "b". Blank input gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
                return new string[0];

            int i, j, count1, countLength;
            string[] setWords = new string[CountWords(phrase)];

            count1 = 0;

            int count2 = 0;

            countLength = 0;
            // Scanning starts at index 1 with count1 already counting character 0, which cannot be
            // a space after the trim.
            j = 1;

            for (i = j; i < phrase.Length; i++)
            {
                count1 = count1 + 1;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // count1 is 0 only when this space directly follows another one, so repeated
                    // spaces add nothing.
                    if (count1 != 0)
                    {
                        setWords[countLength] = phrase.Substring(count2, count1);
                        countLength = countLength + 1;
                    }
                    if (countLength == CountWords(phrase))
                        return setWords;

                    count2 = i + 1;
                    count1 = -1;
                }
            }
            setWords[countLength] = phrase.Substring(count2, count1 + 1);
            // CountWords counts every space, so the array is sized for the worst case; resizing
            // drops the slots that runs of spaces left unused.
            Array.Resize(ref setWords, countLength + 1);

            return setWords;
        }
        #endregion

        #region User Access Control
        /// <summary>
        /// Maps the stored numbers 0, 1 and 2 to None, Limited and Full; any other value shows an
        /// error box and falls back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;
            else if (i == 1)
                return UserAccess.Limited;
            else if (i == 2)
                return UserAccess.Full;
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return UserAccess.None;
            }
        }

        #endregion        

        #region Server Strings
        /// <summary>
        /// Number of semicolons in the trimmed phrase plus one; a blank phrase still gives 1, so
        /// GetServerStringArray checks for blank input itself.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int i, counter;
            int length = phrase.Length;
            counter = 0;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                    counter = counter + 1;
            }

            return counter + 1;
        }

        /// <summary>
        /// Splits a semicolon-separated list of server strings and trims each entry. Blank
        /// input gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            if (phrase.Trim() == "")
                return new string[0];

            phrase = phrase.Trim();

            int i, j, count1, countLength;
            string[] setWords = new string[CountServerStrings(phrase)];

            countLength = 0;

            int firstChar = 0;

            count1 = 0;
            // Scanning starts at index 1 with countLength already counting the first character; it
            // is reset to -1 after each semicolon so that it equals the entry length at the next
            // one. Consecutive semicolons give empty entries: "a;;b" yields "a", "" and "b".
            j = 1;

            for (i = j; i < phrase.Length; i++)
            {
                countLength = countLength + 1;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (countLength >= 0)
                    {
                        setWords[count1] = phrase.Substring(firstChar, countLength);
                        setWords[count1] = setWords[count1].Trim();
                        count1 = count1 + 1;
                    }
                    if (count1 == CountServerStrings(phrase))
                        return setWords;

                    firstChar = i + 1;
                    countLength = -1;
                }
            }
            // The final entry runs from firstChar to the end; after a trailing semicolon it is
            // empty, so "a;" gives "a" and "".
            setWords[count1] = phrase.Substring(firstChar, countLength + 1).Trim();

            return setWords;
        }
        #endregion
    }
}
