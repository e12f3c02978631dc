/*
 * Helper routines for the MassCreditBill form cover several jobs: probing and writing small binary
 * settings files, shaping file names and folders, Luhn check digits and OCR reference numbers,
 * sorting ListView and ComboBox contents, wildcard matching, and splitting strings into words or
 * ';'-separated entries. Both sorts insert items one by one into a scratch array and rank each
 * pair through CompareStrings, which tries numbers, then dates, then text; the ListView sort
 * copies rows with CloneListViewItem. CreateOCR builds a reference from the form's OCR settings
 * and finishes it with GetLuhn, whose digit CheckLuhn accepts. Form fields such as mainDirectory,
 * strDecimal, selectedLanguage and the OCR settings are only read here, and SaveFileSettings is
 * the only method that writes a file.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;



namespace Ekonomi
{
    public partial class MassCreditBill
    {

        /// <summary>
        /// Reads the first length-prefixed string with BinaryReader.ReadString and returns true
        /// only when it is exactly "Users". A missing or unreadable file, or one too short or
        /// malformed for ReadString, ends in the catch and yields false; nothing past the header is
        /// read.
        /// </summary>
        private bool LoadUsersTest(String fileName)
        {
            FileStream strmIn = null;
            BinaryReader binIn = null;
            String str = "";

            try
            {
                // If the FileStream constructor throws, strmIn is still null and the Close in the
                // catch throws as well; the nested try absorbs that so false is still returned.
                strmIn = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                binIn = new BinaryReader(strmIn);

                str = binIn.ReadString();

                if (str != "Users")
                {
                    strmIn.Close();
                    return false;
                }
                strmIn.Close();

            }
            catch (Exception e)
            { try { strmIn.Close(); } catch (Exception ee) { }; return false; }


            return true;
        }

        /// <summary>
        /// Same probe as LoadUsersTest, except that only the first eight characters must be
        /// "Settings", so a header such as "Settings2" also passes.
        /// </summary>
        private bool LoadSettingsTest(String fileName)
        {
            FileStream strmIn = null;
            BinaryReader binIn = null;
            String str = "";

            try
            {
                strmIn = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                binIn = new BinaryReader(strmIn);

                str = binIn.ReadString();

                // A header shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which the catch turns into false.
                if (str.Substring(0, 8) != "Settings")
                {
                    strmIn.Close();
                    return false;
                }
                strmIn.Close();

            }
            catch (Exception e) { try { strmIn.Close(); } catch (Exception ee) { }; return false; }

            return true;
        }

        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes mainDirectory + "Ekonomi.bin", replacing any existing file, as two
        /// length-prefixed strings: useAdvancedFileSettings as "True" or "False", then
        /// fileNameFileSettings. Both can be read back in that order with BinaryReader.ReadString.
        /// </summary>
        private bool SaveFileSettings()
        {//Ekonomi.bin
            FileStream strmOut = null;
            BinaryWriter binOut = null;

            String fileName = mainDirectory + "Ekonomi.bin";
            // The stream is opened outside the try, so a failure to create the file (missing
            // directory, no access) reaches the caller as an exception instead of a false result.
            strmOut = new FileStream(fileName, FileMode.Create);
            binOut = new BinaryWriter(strmOut);

            try
            {
                bool boolTemp;

                boolTemp = useAdvancedFileSettings;
                binOut.Write(boolTemp.ToString());

                // BinaryWriter.Write(string) throws ArgumentNullException for a null string, which
                // makes the method return false.
                binOut.Write(fileNameFileSettings);
            }
            catch (Exception e)
            {
                return false;
            }

            // Closing the FileStream flushes its buffer, so the file on disk is complete only
            // after this line.
            strmOut.Close();

            return true;
        }


        /// <summary>
        /// Returns fileName with extension appended after a single dot. A null or empty fileName
        /// gives "", and a null or empty extension returns fileName unchanged.
        /// </summary>
        private String SetFileNameExtension(String fileName, String extension, bool removeOtherExtensions)
        {
            if (fileName == null || fileName == "") { return ""; }
            if (extension == null || extension == "") { return fileName; }


            // Every dot is removed from extension, so ".txt" and "txt" both give "txt", and
            // "tar.gz" becomes "targz".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot anywhere in the string, so "report.v2.pdf" with "txt"
                // gives "report.txt"; with removeOtherExtensions false the result is
                // "report.v2.pdf.txt".
                for (int i = 0; i < fileName.Length; i++)
                {//Om tecken i fileName är '.', ta bort det och allt efter det och hoppa ur loopen

                    if (fileName.Substring(i, 1) == ".")
                    {
                        fileName = fileName.Substring(0, i); break;
                    }
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// After dashes and spaces are removed, digits are weighted 1, 2, 1, 2... from the right,
        /// with products above 9 reduced by 9, and the total must end in 0. Example "7992739871-3":
        /// the weighted sum is 70, so the result is true.
        /// </summary>
        private bool CheckLuhn(String strValue)
        {
            //Beräknar enligt luhnmetoden om strValues sista tecken är samma som beräkningens.
            //Returnerar true om sista värdena har samma summa
            //Metoden anses vara rätt beräknad om slutsiffran är noll

            bool _resultat = true;
            int intCount = strValue.Length;
            short intMultiply = 1;
            short intSum = 0;
            short tSum = 0;
            int i;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intCount = strValue.Length;

            for (i = intCount; i > 0; i--)
            {
                // Any character other than a digit makes Convert.ToInt16 throw, so the check
                // returns false; an empty string sums to 0 and returns true.
                try { tSum = System.Convert.ToInt16(strValue.Substring(i - 1, 1)); }
                catch (Exception e) { return false; }

                tSum *= intMultiply;

                if (tSum > 9) { intSum += (short)(tSum - 9); }
                else { intSum += (short)tSum; }


                ++intMultiply;
                if (intMultiply == 3) { intMultiply = 1; }

            }

            return System.Convert.ToString(intSum).EndsWith("0") == _resultat;
        }

        /// <summary>
        /// Weighting starts at 2 on the rightmost digit because that digit moves to second from the
        /// right once the check digit is appended, which keeps GetLuhn and CheckLuhn in agreement.
        /// Example "7992739871": the weighted sum is 67, its last digit 7 gives 10 - 7 = 3, and
        /// CheckLuhn("79927398713") is true.
        /// </summary>
        private String GetLuhn(String strValue)
        {
            //Luhnmetoden (luhnalgoritmen) löser inte om tecken står i strValue. Därför de första raderna

            int intCount = strValue.Length;
            short intMultiply = 2;
            short intSum = 0;
            short tSum = 0;

            short i;

            string strLuhn;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intCount = strValue.Length;

            //Först skall värdena i strValue multipliceras med siffrorna start med 212121... för varje tecken
            //Sedan skall dessa multipar summeras
            for (i = (short)intCount; i > 0; i--)
            {
                // A non-digit returns "E" instead of a digit; CreateOCR appends that as it is.
                try { tSum = System.Convert.ToInt16(strValue.Substring(i - 1, 1)); }
                catch (Exception e) { return "E"; }

                tSum *= intMultiply;


                if (tSum > 9)
                {
                    intSum += (short)(tSum - 9);
                }
                else
                {
                    intSum += (short)tSum;
                }

                ++intMultiply;
                if (intMultiply == 3) { intMultiply = 1; }

            }


            strLuhn = System.Convert.ToString(intSum);
            string strLast;
            strLast = strLuhn.Substring(strLuhn.Length - 1, 1);

            // A sum ending in 0 would give 10, which is folded to 0 so the result is one
            // character. Empty input sums to 0 and gives "0".
            intSum = (short)(10 - System.Convert.ToInt16(strLast));
            if (intSum == 10) { intSum = 0; }

            return System.Convert.ToString(intSum);
        }

        /// <summary>
        /// Rebuilds the list by insertion: each source row is copied into the first scratch slot
        /// where it belongs, later slots shift right, and the list is then cleared and refilled in
        /// array order. Rows with equal keys keep their original order in both directions, because
        /// only a strictly smaller result moves a row ahead.
        /// </summary>
        private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, bool ascending)
        {
            if (listView.Items.Count < 1)
            {
                return;
            }

            string firstItem, astClone;
            string s, t;
            short columns = (short)listView.Items[0].SubItems.Count; ;
            bool tryDouble = true;
            bool tryDate = true;
            int countExceptionDouble = 0;
            int countExceptionDate = 0;

            int items = listView.Items.Count;

            // Sorting is switched off so the control does not reorder the rows itself when they
            // are added back at the end.
            listView.Sorting = SortOrder.None;
            Cursor = Cursors.WaitCursor;

            // "%&" marks a scratch slot that is still empty; such a slot always receives the
            // current row without any comparison deciding it.
            firstItem = "%&";
            s = firstItem;

            // Each scratch item gets the marker as text plus one marker sub-item per column of the
            // first row; CloneListViewItem later overwrites these texts.
            ListViewItem[] array = new ListViewItem[items];
            for (int i = 0; i < items; i++)
            {
                array[i] = new ListViewItem();
                array[i].Text = firstItem;

                for (uint u = (uint)(columns); u > 0; u--)
                {
                    array[i].SubItems.Add(firstItem);
                }
            }



            for (int l = 0; l < items; l++)
            {
                for (int i = 0; i < items; i++)
                {
                    // For descending order the operands swap, so "new value before slot" becomes
                    // "slot before new value" and the same insert rule sorts the other way.
                    if (ascending == true)
                    {
                        s = listView.Items[l].SubItems[indexColumn].Text;
                        astClone = array[i].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        astClone = listView.Items[l].SubItems[indexColumn].Text;
                        s = array[i].SubItems[indexColumn].Text;
                    }
                    t = array[i].SubItems[indexColumn].Text;


                    // The number and date probes parse only at i == 0, once per source row. After
                    // three rows fail, that kind of comparison is off for the rest of the sort, so
                    // a column with one or two odd cells is still compared numerically where pairs
                    // parse.
                    if (tryDouble == true)
                    {
                        try
                        {
                            // The decimal separator is normalized to strDecimal before the parse
                            // test, in both values that the comparison receives.
                            if (strDecimal == ".") { s = s.Replace(",", "."); astClone = astClone.Replace(",", "."); }
                            if (strDecimal == ",") { s = s.Replace(".", ","); astClone = astClone.Replace(".", ","); }

                            if (i == 0)
                                System.Convert.ToDouble(ascending ? s : astClone);
                        }
                        catch (Exception e)
                        { ++countExceptionDouble; if (countExceptionDouble > 2) { tryDouble = false; } }
                    }

                    if (tryDate == true && i == 0)
                    {
                        try
                        {
                            DateTime sortNumber = System.Convert.ToDateTime(ascending ? s : astClone);
                        }
                        catch (Exception e)
                        { ++countExceptionDate; if (countExceptionDate > 2) { tryDate = false; } }
                    }


                    // Example, ascending keys 5, 10, 1: 5 fills slot 0; 10 is not less than 5 and
                    // fills slot 1; 1 is less than 5, so 10 and 5 shift right and the order
                    // becomes 1, 5, 10. The last slot is still a marker whenever a shift happens,
                    // so no filled row is lost.
                    if (CompareStrings(s, astClone, tryDouble, tryDate) < 0 && t != firstItem)
                    {
                        for (int k = array.Length - 1; k > i; k--)
                        {
                            CloneListViewItem(array[k], array[k - 1]);
                        }
                        // The row is cloned from the list itself, so the separator rewriting
                        // applied to s and astClone never reaches the stored text.
                        CloneListViewItem(array[i], listView.Items[l]);
                        i = items + 1;
                    }
                    else if (t == firstItem)
                    {
                        CloneListViewItem(array[i], listView.Items[l]);
                        i = items + 1;
                    }
                }
            }



            listView.Items.Clear();
            for (int k = 0; k < items; k++)
            {
                listView.Items.Add(array[k]);
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies item2's text and sub-item texts into item1, stopping one short of item1's
        /// sub-item count. Any exception, such as item2 having fewer sub-items, is swallowed and
        /// leaves item1 only partly copied.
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
            catch (Exception e) { }
        }

        /// <summary>
        /// Tries the pair as doubles, then as dates, then as culture-sensitive text; each later
        /// kind is used only when its flag allows it and either string failed to convert. Example
        /// "5" against "10": the numbers give -1, while text order would put "10" first. Callers
        /// test only the sign, since the text branch returns String.Compare cast to short.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            //Returnera -1 om string1<string2
            //Returnera 0 om string1=string2
            //Returnera 1 om string1>string2

            if (tryDouble == true)
            {
                try
                {
                    double double1 = System.Convert.ToDouble(string1);
                    double double2 = System.Convert.ToDouble(string2);

                    if (double1 < double2) { return -1; }
                    else if (double1 > double2) { return 1; }
                    else { return 0; }
                }
                catch (Exception e) { }
            }
            if (tryDate == true)
            {
                try
                {
                    DateTime date1 = System.Convert.ToDateTime(string1);
                    DateTime date2 = System.Convert.ToDateTime(string2);

                    if (date1 < date2) { return -1; }
                    else if (date1 > date2) { return 1; }
                    else { return 0; }
                }
                catch (Exception e) { }
            }

            return (short)String.Compare(string1, string2);

        }

        /// <summary>
        /// Dates are never tried here, so values that are not numbers compare as text even when
        /// they look like dates.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            //Om variabeln tryDouble=true denns funktion kommer funktionen försöka konvertera strängarna till double typ. Om det lyckas 
            //jämförs de som double, annars som string. Detta ger bättre sortering av tal som t.ex. "1", "5", "10" och "20" (Utan true 
            //jämförs dessa som string och kommer i ändan "1", "10", "20", och "5" istället för "1", "5", "10", "20")

            return CompareStrings(string1, string2, tryDouble, false);
        }


        /// <summary>
        /// Tests trimmed strCheck against patterns separated by ';' or '|' and trimmed. "%" alone
        /// matches anything, "x%" means starts with x, "%x" ends with x, "%x%" contains x, and a
        /// pattern without % must equal strCheck exactly, case-sensitively. Example "ab%; %cd|xyz"
        /// against "abcd": the patterns are "ab%", "%cd" and "xyz", and "ab%" matches first.
        /// </summary>
        private bool CheckStringForSubstrings(String strCheck, String strSubStrings)
        {
            bool result = false;
            short i;
            short subStringsUse = 0;


            // A blank pattern list or a blank strCheck returns false before any pattern is read.
            if (strSubStrings.Trim() == "") { return false; }
            if (strCheck.Trim() == "") { return false; }
            strCheck = strCheck.Trim();




            // The last character is not counted, so a trailing separator adds no slot and "a;"
            // yields one pattern.
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {//strSubStrings.Length=1 en sträng med endast ett tecken: ";"
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|") { ++subStringsUse; }
            }
            String[] subStrings = new String[subStringsUse + 1];
            for (i = 0; i < subStrings.Length; i++)
            { subStrings[i] = ""; }


            short start = 0;
            short length = 0;


            // The appended separators guarantee that the final pattern is terminated and extracted
            // below; the loop stops once every slot is filled.
            strSubStrings += ";;";

            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    subStrings[start] = strSubStrings.Substring(length, i - length).Trim();

                    length = (short)(i + 1);
                    start = (short)(start + 1);

                    if (start == subStrings.Length) { break; }
                }
            }




            for (i = 0; i < subStrings.Length; i++)
            {
                if (subStrings[i] == "%") { result = true; break; }

                // Patterns that are empty apart from % (such as the middle entry of "a;;b") are
                // skipped, as are patterns that are longer than strCheck once their % is removed.
                // A % only in the middle, as in "a%b", fits none of the branches and never
                // matches.
                if (subStrings[i].Replace("%", "").Length > 0
                    && subStrings[i].Replace("%", "").Length <= strCheck.Length)
                {
                    if (subStrings[i].Contains("%") == false)
                    {
                        if (subStrings[i] == strCheck) { result = true; break; }
                    }
                    else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%"
                        && subStrings[i].Substring(0, 1) == "%")
                    {
                        subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);

                        if (strCheck.Contains(subStrings[i]) || strCheck == subStrings[i])
                        { result = true; break; }
                    }
                    else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%")
                    {
                        subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);
                        if (subStrings[i].Length <= strCheck.Length)
                        {
                            String str = subStrings[i];
                            if (strCheck.Substring(0, str.Length) == str)
                            { result = true; break; }
                        }

                    }
                    else if (subStrings[i].Substring(0, 1) == "%")
                    {
                        subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 1);
                        if (subStrings[i].Length <= strCheck.Length)
                        {
                            String str = subStrings[i];
                            if (strCheck.Substring(strCheck.Length - subStrings[i].Length, str.Length) == str)
                            { result = true; break; }
                        }
                    }
                }
            }




            return result;
        }


        /// <summary>
        /// With ocrUse off the result is "0". Otherwise the customer, bill and organisation numbers
        /// are joined in the positions 1 to 3 set by their order fields, then padded and truncated
        /// to the configured lengths. The last two characters are finally replaced by a length
        /// digit and a GetLuhn check digit, so the result keeps its truncated length.
        /// </summary>
        private String CreateOCR(String customerNumber, String billNumber, String organisationNumber)
        {
            if (ocrUse == false) { return "0"; }

            String strOCR = "";

            // A part whose order field is not 1, 2 or 3 is left out; parts that share a position
            // follow one another in customer, bill, organisation order.
            if (ocrCustomerNumberOrder == 1) { strOCR += customerNumber; }
            if (ocrBillNumberOrder == 1) { strOCR += billNumber; }
            if (ocrOrganisationNumberOrder == 1) { strOCR += organisationNumber; }

            if (ocrCustomerNumberOrder == 2) { strOCR += customerNumber; }
            if (ocrBillNumberOrder == 2) { strOCR += billNumber; }
            if (ocrOrganisationNumberOrder == 2) { strOCR += organisationNumber; }

            if (ocrCustomerNumberOrder == 3) { strOCR += customerNumber; }
            if (ocrBillNumberOrder == 3) { strOCR += billNumber; }
            if (ocrOrganisationNumberOrder == 3) { strOCR += organisationNumber; }




            // Padding first takes the start of fillOcrNumber, capped at its length, and any
            // remaining shortfall is filled with zeros below.
            if (strOCR.Length < minimumOcrNumber)
            {
                short intFill = (short)(minimumOcrNumber - strOCR.Length);
                if (intFill > fillOcrNumber.Length) { intFill = (short)fillOcrNumber.Length; }
                strOCR = strOCR + fillOcrNumber.Substring(0, intFill); ;
            }



            if (strOCR.Length < minimumOcrNumber)
            {
                String strFill = "0000000000000000000000000000000000000000"; //40

                strOCR = strOCR + strFill.Substring(0, minimumOcrNumber - strOCR.Length);
            }


            short ocrTemp = maximumOcrNumber;

            if (strOCR.Length > ocrTemp)
            { strOCR = strOCR.Substring(0, ocrTemp); };


            // The length digit is the second character of the length's decimal text: the last
            // digit for lengths 10 to 99, and the length itself for 1 to 9.
            String strRuleLength;
            strRuleLength = System.Convert.ToString(strOCR.Length);
            if (strRuleLength.Length > 1)
            {
                strRuleLength = strRuleLength.Substring(1, 1);
            }

            // Example: customer "1234" at position 1, bill "5678" at 2, no fill text, minimum 10.
            // "12345678" is padded to "1234567800", length 10 gives "0", the body becomes
            // "123456780", GetLuhn adds "6", and the result is "1234567806".
            strOCR = strOCR.Substring(0, strOCR.Length - 2);
            strOCR = strOCR + strRuleLength;

            // A non-digit anywhere in the reference makes GetLuhn return "E", which then becomes
            // the last character.
            return strOCR + GetLuhn(strOCR);
        }

        /// <summary>
        /// Quote and asterisk are always removed. With fileName true, path separators and colons go
        /// as well, so that mode suits a single file or folder name, not a full path: "Q1:
        /// Report/2" becomes "Q1 Report2".
        /// </summary>
        private String RemoveInvalidPathChar(String path, bool fileName)
        {//Tar bort tecken som ej kan innehålla i namn på fil eller mapp. Används för Export och Import

            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == true)
            {//Mål för denna är att ta bort tecken som ska finnas i ett fulladdressat fil/mapplänk men inte i vanliga strängar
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
        /// An existing directory returns true at once. Otherwise, with createPath true, the user is
        /// asked in selectedLanguage (any other value uses the last text), and the directory is
        /// created on Yes; No or a failed creation returns false. With createPath false a message
        /// is shown and false is returned. Directory.Exists is false for an existing file or an
        /// unreachable path too, and those take the same route.
        /// </summary>
        private bool ValidPath(String path, bool createPath)
        {//Kollar om en mapp existerar. Om inte skapar den vid createPath=true. Frågar först user om användaren vill att mappen ska skapas

            string message;

            if (Directory.Exists(path) == true) { return true; }

            if (createPath == true)
            {
                if (selectedLanguage == "en") { message = "The specified directory '" + path + "' does not exist. Do you want to create this directory?"; }
                else if (selectedLanguage == "no") { message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?"; }
                else if (selectedLanguage == "de") { message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?"; }
                else if (selectedLanguage == "fi") { message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?"; }
                else { message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?"; }

                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.No)
                { return false; }

                // Directory.CreateDirectory also creates any missing parent folders.
                try { Directory.CreateDirectory(path); }
                catch (Exception e)
                {
                    if (selectedLanguage == "en") { message = "Could not create directory."; }
                    else if (selectedLanguage == "no") { message = "Kunne ikke opprette mappen."; }
                    else if (selectedLanguage == "de") { message = "Kunne ikke oprette mappe."; }
                    else if (selectedLanguage == "fi") { message = "Hakemistoa ei voitu luoda."; }
                    else { message = "Kunde inte skapa katalogen."; }

                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                if (selectedLanguage == "en") { message = "The path is invalid."; }
                else if (selectedLanguage == "no") { message = "Filbanen er ugyldig."; }
                else if (selectedLanguage == "de") { message = "Filstien er ugyldig."; }
                else if (selectedLanguage == "fi") { message = "Hakemistoa ei voitu luoda."; }
                else { message = "Sökvägen är ogiltig."; }


                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;

            }
            return true;
        }

        /// <summary>
        /// Same check-and-create as ValidPath but without prompts or messages: true if the
        /// directory exists or was created, false if CreateDirectory threw.
        /// </summary>
        private bool CreatePath(String path)
        {//Kollar om en mapp existerar. Om inte skapas den

            if (Directory.Exists(path) == true) { return true; }


            try { Directory.CreateDirectory(path); }
            catch (Exception e) { return false; }
            return true;
        }

        /// <summary>
        /// Uses the same insertion sort as SortListView on the items' ToString text, with the
        /// three-argument CompareStrings, so dates play no part in the order. The box is refilled
        /// from the sorted strings, so items that were other objects come back as their string
        /// form.
        /// </summary>
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
        {
            //Om ng verkar problem med sortering är det troligt med typ. Använd en typ som kan innehålla alla ord som kan vara i comboboxen
            //String har varit gynnsammare än SortrOrder

            if (comboBox.Items.Count < 1) { return; }

            string s, t;
            bool tryDouble = true;
            bool tryDate = true;
            int countExceptionDouble = 0;
            int countExceptionDate = 0;

            int items = comboBox.Items.Count;


            string firstItem = "%&";
            string[] array = new string[items];

            for (int i = 0; i < items; i++)
            {
                array[i] = firstItem;
            }



            for (int l = 0; l < comboBox.Items.Count; l++)
            {
                for (int i = 0; i < items; i++)
                {
                    // Ascending puts the new item in s and the slot in t; descending swaps them so
                    // the same insert rule reverses the order.
                    if (ascending == true)
                    {
                        s = comboBox.Items[l].ToString();
                        t = array[i];
                    }
                    else
                    {
                        t = comboBox.Items[l].ToString();
                        s = array[i];
                    }
                    string astClone = array[i];

                    if (tryDouble == true)
                    {
                        try
                        {
                            if (strDecimal == ".") { s = s.Replace(",", "."); t = t.Replace(",", "."); }
                            if (strDecimal == ",") { s = s.Replace(".", ","); t = t.Replace(".", ","); }

                            if (i == 0)
                                Convert.ToDouble(ascending ? s : t);
                        }
                        catch (Exception e)
                        { ++countExceptionDouble; if (countExceptionDouble > 2) { tryDouble = false; } }
                    }

                    if (tryDate == true)
                    {
                        try
                        {
                            DateTime sortNumber = System.Convert.ToDateTime(s);
                        }
                        catch (Exception e)
                        { ++countExceptionDate; if (countExceptionDate > 2) { tryDate = false; } }
                    }


                    // If the new item sorts before a filled slot, later strings shift right and it
                    // takes slot i; a "%&" slot simply receives it. Setting i past items ends the
                    // scan for this item.
                    if (CompareStrings(s, t, tryDouble) < 0 && astClone != firstItem)
                    {
                        for (int k = array.Length - 1; k > i; k--)
                        {
                            array[k] = array[k - 1];
                        }
                        array[i] = comboBox.Items[l].ToString();
                        i = items + 1;
                    }
                    else if (astClone == firstItem)
                    {
                        array[i] = comboBox.Items[l].ToString();
                        i = items + 1;
                    }
                }
            }

            comboBox.Items.Clear();
            for (int k = 0; k < items; k++)
            {
                comboBox.Items.Add(array[k]);
            }
        }

        /// <summary>
        /// Counts the divider in the trimmed phrase plus one, so empty input gives 1 and "a;b;;c"
        /// with ";" gives 4. Only a one-character divider can match, since each character is
        /// compared alone.
        /// </summary>
        private int CountWords(String phrase, String divider)
        {
            phrase = phrase.Trim();

            int i;
            int length = phrase.Length;
            int words = 0;
            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == divider) { ++words; }
            }

            return words + 1;
        }

        /// <summary>
        /// Counts spaces plus one in the trimmed phrase, or 0 for blank input. Each space counts,
        /// so "ab  cd" gives 3 although it holds two words.
        /// </summary>
        private int CountWords(String phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "") { return 0; }

            int i;
            int length = phrase.Length;
            int words = 0;

            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == " ") { ++words; }
            }

            return words + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at each divider, trims every piece and keeps empty pieces. "a;
        /// b;;c" gives "a", "b", "", "c", "a;" gives "a" and "", and an empty phrase gives one
        /// empty string.
        /// </summary>
        private string[] GetWords(String phrase, String divider)
        {
            phrase = phrase.Trim();

            int i;
            int length = -1;
            int words = 0;
            int startPosition = 0;

            short thisLength = (short)CountWords(phrase, divider);
            if (thisLength == 0)
            {
                string[] returnValue1 = new string[1];
                returnValue1[0] = "";
                return returnValue1;
            }

            string[] returnValue = new string[thisLength];
            for (i = 0; i < returnValue.Length; i++) { returnValue[i] = ""; }


            for (i = 0; i < phrase.Length; i++)
            {
                // length counts characters since startPosition; a divider resets it to -1 so the
                // next increment makes it 0 at the first character of the following piece.
                ++length;
                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (length >= 0)
                    {
                        returnValue[words] = phrase.Substring(startPosition, length);
                        returnValue[words] = returnValue[words].Trim();
                        ++words;
                    }
                    if (words == CountWords(phrase, divider)) { return returnValue; }
                    startPosition = i + 1;
                    length = -1;
                }
            }

            // The text after the last divider becomes the final piece, and length + 1 is its
            // character count.
            if (phrase.Length > 0)
            { returnValue[words] = phrase.Substring(startPosition, length + 1).Trim(); }
            return returnValue;
        }


        /// <summary>
        /// Splits the trimmed phrase at spaces, and blank input gives an empty array. The loop
        /// starts at the second character because a trimmed phrase cannot begin with a space, and
        /// length starts at 0 to count the first character: for "abc" length ends at 2 and the
        /// final Substring takes 3 characters.
        /// </summary>
        private string[] GetWords(String phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "") { return new string[0]; }

            int i;
            int length = 0;
            int words = 0;
            int startPosition = 0;
            // Each space counts as a word boundary, but two spaces in a row produce no empty word.
            string[] returnValue = new string[CountWords(phrase)];

            for (i = 1; i < phrase.Length; i++)
            {
                ++length;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    if (length != 0)
                    {
                        returnValue[words] = phrase.Substring(startPosition, length);
                        ++words;

                    }
                    if (words == CountWords(phrase)) { return returnValue; }
                    startPosition = i + 1;
                    length = -1;
                }
            }

            returnValue[words] = phrase.Substring(startPosition, length + 1);
            // The array was sized from the space count, which is too large when spaces repeat: "ab
            // cd" has 3 slots but fills 2, so the array is cut to words + 1.
            Array.Resize(ref returnValue, words + 1);
            return returnValue;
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
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }


        /// <summary>
        /// Number of ';'-separated entries, counted as semicolons plus one, so blank input still
        /// gives 1.
        /// </summary>
        private int CountServerStrings(String phrase)
        {
            phrase = phrase.Trim();

            int i;
            int length = phrase.Length;
            int words = 0;
            for (i = 0; i < length; i++)
            {
                if (phrase.Substring(i, 1) == ";") { ++words; }
            }

            return words + 1;
        }


        /// <summary>
        /// Splits the trimmed phrase at ';', trims each entry and keeps empty ones: "a;;b" gives
        /// "a", "", "b", and "a;" gives "a" and "". Blank input returns an empty array, and
        /// otherwise the array has one slot per entry counted by CountServerStrings.
        /// </summary>
        private string[] GetServerStringArray(String phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "") { return new string[0]; }

            int i;
            int length = 0;
            int words = 0;
            int startPosition = 0;
            string[] returnValue = new string[CountServerStrings(phrase)];

            for (i = 1; i < phrase.Length; i++)
            {
                ++length;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (length >= 0)
                    {
                        returnValue[words] = phrase.Substring(startPosition, length);
                        returnValue[words] = returnValue[words].Trim();
                        ++words;
                    }
                    if (words == CountServerStrings(phrase)) { return returnValue; }
                    startPosition = i + 1;
                    length = -1;
                }
            }
            // The text after the last ';' fills the final slot.
            returnValue[words] = phrase.Substring(startPosition, length + 1).Trim();
            return returnValue;
        }
    }
}
