/*
 * Serves the StatisticsData form with file checks, settings output and string helpers. The two
 * test methods open a file and accept it only when its first length-prefixed string, as
 * BinaryWriter writes it, is the expected marker, while SaveFileSettings writes two strings to
 * Ekonomi.bin under mainDirectory. CreateOCR joins customer, bill and organisation numbers in the
 * order set by the ocr fields, pads and cuts the result, and ends it with the digit from GetLuhn,
 * which CheckLuhn can verify. SortListView and SortComboBox insert each entry into a
 * placeholder-filled buffer using CompareStrings, which tries numbers, then dates, then text, and
 * the splitters size their arrays from the matching count methods.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi {

    public partial class StatisticsData : Form {

        //==========================================================================================================================
        // ADMINISTRATIVA
        //==========================================================================================================================
        // LoadUsers()
        // LoadSettings()
        // 
        // LoadFileSettings()
        // SaveFileSettings()
        // 
        // LoadUsersTest()
        // LoadSettingsTest()


        private bool LoadUsersTest(string fileName)
        {
            //======================================================================================================================
            // Testar bara att det angivna filnamnet är av korrekt format.
            //======================================================================================================================
            // Returnerar true om filen finns och är av korrekt format.
            //======================================================================================================================

            FileStream objFS = null;
            // Only the first string of the file is read; true means the file opened and that
            // string is exactly "Users", and every failure, a missing file included, comes back as
            // false rather than as an exception.
            bool replyTest;

            try
            {
                string str;

                // FileMode.Open throws when the file is missing, and FileAccess.Read needs read
                // permission only; either failure goes to the catch below.
                objFS = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader objBR = new BinaryReader(objFS);

                // ReadString expects the length-prefixed form that BinaryWriter.Write(string)
                // produces, so the marker has to be the first value written to the file; an empty
                // or too short file throws EndOfStreamException and ends as false.
                str = objBR.ReadString();

                // The test is exact and case-sensitive, so "users" or "Users " fails.
                if (str != "Users")
                {
                    // Fel filformat.
                    objFS.Close();
                    return false;
                }

                objFS.Close();

            }
            catch (Exception)
            {

                // Close gets its own try because objFS is still null when the FileStream
                // constructor threw, and calling Close on it would raise a NullReferenceException.
                try
                {
                    objFS.Close();
                }
                catch (Exception)
                {
                }

                return false;
            }

            // Reached only after the marker matched and the stream was closed.
            return replyTest = true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, but the first string only has to begin with "Settings", so
        /// longer markers that start with that word also pass.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            //======================================================================================================================
            // Testar bara att det angivna filnamnet är korrekt.
            //======================================================================================================================
            // Returnerar true om filen finns och är korrekt.
            //======================================================================================================================

            FileStream objFS = null;
            bool replyTest = false;

            try
            {
                string str;

                objFS = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader objBR = new BinaryReader(objFS);

                // Substring(0, 8) keeps the first eight characters; a first string shorter than
                // eight throws ArgumentOutOfRangeException, which the catch turns into false.
                // Example: "SettingsV2" gives "Settings" and passes, while "Users" throws and
                // fails.
                str = objBR.ReadString().Substring(0, 8);

                if (str != "Settings")
                {
                    // Fel filformat.
                    objFS.Close();
                    return false;
                }

                objFS.Close();

            }
            catch (Exception)
            {

                try
                {
                    // objFS is null here when opening the file failed, which is why this Close has
                    // its own try.
                    objFS.Close();
                }
                catch (Exception)
                {
                }

                return false;
            }

            // true only when the file opened and its first string started with the marker.
            return true;
        }

        private bool LoadFileSettings()
        {
            // Nothing is read here; every call reports success.
            return true;
        }

        /// <summary>
        /// Writes useAdvancedFileSettings as text and then fileNameFileSettings, two
        /// length-prefixed strings in that order, so whatever reads Ekonomi.bin must read them back
        /// in the same order.
        /// </summary>
        private bool SaveFileSettings()
        {
            //======================================================================================================================
            // Sparar inställningar för filhantering (Ekonomi.bin).
            //======================================================================================================================
            // Returnerar true om inställningarna sparades korrekt.
            //======================================================================================================================

            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            // The FileStream above uses FileMode.Create, which creates Ekonomi.bin or empties an
            // existing one before anything is written, and it is opened outside the try, so a
            // failure to open reaches the caller as an exception instead of false. mainDirectory
            // is joined by plain concatenation, so it needs its trailing separator for the file to
            // land inside it.
            BinaryWriter binaryWriter = new BinaryWriter((Stream)fileStream);

            try
            {
                // bool.ToString gives "True" or "False", so the flag is stored as a string and has
                // to be parsed back after ReadString.
                binaryWriter.Write(useAdvancedFileSettings.ToString());
                // A null fileNameFileSettings makes BinaryWriter throw ArgumentNullException,
                // which ends in the catch after the flag string has already been written.
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                fileStream.Close();
                return false;
            }

            // Closing the FileStream flushes its buffered bytes to the file; the BinaryWriter is
            // not closed on its own.
            fileStream.Close();

            return true;
        }



        //==========================================================================================================================
        // STRÄNGHANTERING ALLMÄNT
        //==========================================================================================================================
        // SetFileNameExtension()
        // CheckLuhn()
        // GetLuhn()
        // SortListView()
        // SortComboBox()
        // CompareStrings()
        // CheckStringForSubstrings()
        // CreateOCR()
        // RemoveInvalidPathChar()
        // ValidPath()
        // CreatePath()
        // CountWords()
        // CountServerStrings
        // GetWords()
        // GetServerStringArray
        // ConvertToUserAccess

        private string SetFileNameExtension(string fileName,  string extension, bool removeOtherExtensions)
        {
            //======================================================================================================================
            // Säkerställer att ett filnamn har korrekt filändelse.
            //======================================================================================================================
            // Om removeOtherExtensions är true så tar denna funktion bort alla övriga filändelser i filnamnet
            // innan filändelsen läggs till på slutet av filnamnet.
            // OBS Fungerar ej med filändelser som innehåller några punkter i namnet (tex .tar.bz2).
            //======================================================================================================================

            string returnString = "";
            // Held at true, so the test below reads as removeOtherExtensions being true.
            bool removeDots = true;
            int n;

            // Null or empty input gives an empty string, with no extension added.
            if (string.IsNullOrEmpty(fileName) == true) {
                return "";
            }

            // Without an extension the name is returned unchanged, even when removeOtherExtensions
            // is true, so existing extensions stay.
            if (string.IsNullOrEmpty(extension) == true) {
                return fileName;
            }

            // Every dot is stripped from the extension, so ".txt" and "txt" both give "txt", and
            // "tar.bz2" becomes "tarbz2".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == removeDots) {
                // Ta bort annan filändelse.
                for (n = 0; n < fileName.Length; n++) {
                    // Cutting at the first dot shortens fileName below the next index, which ends
                    // the loop, so everything from the first dot on is dropped. Example:
                    // "data.old.bak" is cut at index 4 to "data".
                    if (fileName.Substring(n, 1) == ".") {
                        fileName = fileName.Substring(0, n);
                    }
                }
            }

            // Example: ("report.old", ".pdf", true) gives "report.pdf"; with false it gives
            // "report.old.pdf".
            returnString = fileName + "." + extension;

            return returnString;
        }

        /// <summary>
        /// Validates a number whose last digit is its Luhn check digit: digits are weighted 1, 2,
        /// 1, 2 from the right, doubled values above 9 lose 9, and the sum must end in 0.
        /// </summary>
        private bool CheckLuhn(string strValue) {
            //======================================================================================================================
            // Kollar om strValue har korrekt kontrollsiffra.
            //======================================================================================================================
            // Returnerar true om strValue har korrekt kontrollsiffra.
            //======================================================================================================================

            bool returnValue = true;

            // A null strValue throws NullReferenceException here, before any check runs.
            int strLength = strValue.Length;
            short factor=0;
            short resultValue=0;
            short tempValue=0;
            int i;

            // Weight 1 falls on the rightmost digit, the check digit itself, and the weights then
            // alternate.
            factor = 1;

            // Ta bort eventuella minus och mellanslag från strValue.
            strValue = strValue.Replace("-", "");
            // Only hyphens and spaces are dropped; any other non-digit character makes
            // Convert.ToInt16 throw below and the method return false.
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;

            for (i = strLength; i > 0; i--) {
                try {
                    // Each character is parsed on its own, so "18" is read as the digits 1 and 8.
                    tempValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor);
                }
                catch (Exception ex) {
                    return returnValue = false;
                }

                // Subtracting 9 from a doubled digit above 9 equals adding its two digits: 7 times
                // 2 is 14, which counts as 1 plus 4, that is 5.
                if (tempValue > 9) {
                    resultValue = (short)(resultValue + tempValue - 9);
                }
                else {
                    resultValue = (short)(tempValue + resultValue);
                }

                factor++;

                // The factor cycles 1, 2, 1, 2 as the loop moves left.
                if (factor == 3) {
                    factor = 1;
                }
            }

            // Checking the last character of the decimal text is the same as testing resultValue
            // modulo 10 for zero. Example: "18" gives 8 times 1 plus 1 times 2, which is 10, so it
            // passes; "19" gives 11 and fails. An empty string sums to 0 and passes.
            if (Convert.ToString(resultValue).EndsWith("0") == false) {
                return returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Computes the digit that, appended to strValue, makes CheckLuhn accept it; a non-digit
        /// character other than a hyphen or space gives "E" instead.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            //======================================================================================================================
            // Returnerar strValue's kontrollsiffra.
            //======================================================================================================================

            int strLength = strValue.Length;
            short factor=0;
            short resultValue=0;
            short tempValue=0;
            short returnValue = 0;
            string returnString;
            int i;
            string tempString;

            // Weight 2 falls on the rightmost given digit because the check digit will be appended
            // to its right and take weight 1.
            factor = 2;

            // Ta bort eventuella minus och mellanslag från strValue.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;

            for (i = strLength; i > 0; i--) {
                try {
                    tempValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor);
                }
                catch (Exception ex) {
                    // A single "E" marks a non-digit character; a caller that appends the result,
                    // as CreateOCR does, then ends its string with "E".
                    return "E";
                }

                if (tempValue > 9) {
                    resultValue = (short)(resultValue + tempValue - 9);
                }
                else {
                    resultValue = (short)(tempValue + resultValue);
                }

                factor++;

                if (factor == 3) {
                    factor = 1;
                }
            }

            // Only the last decimal digit of the sum counts, the same as resultValue modulo 10.
            tempString = Convert.ToString(resultValue);
            returnString = tempString.Substring(tempString.Length - 1, 1);
            // Example: "1" gives 1 times 2, a sum of 2, and 10 minus 2 is 8, so "18" results,
            // which CheckLuhn accepts.
            returnValue = (short)(10 - Convert.ToInt16(returnString));

            // A sum ending in 0 would give 10; the digit becomes 0 instead, so the result is one
            // digit. An empty strValue sums to 0 and gives "0".
            if (returnValue == 10) {
                returnValue = 0;
            }

            return Convert.ToString(returnValue);
        }

        /// <summary>
        /// Rebuilds the items in sorted order by insertion: each row is placed into a buffer of
        /// placeholder rows at the first filled slot it sorts before, or else at the first empty
        /// slot, and the list is then refilled from the buffer.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            //======================================================================================================================
            // Sorterar en listview på rubriker.
            //======================================================================================================================
            // indexColumn är aktuell kolumn som ska sorteras (räknas från 0 även om rubriken finns med).
            // Om ascending är true så sorteras resultatet i stigande ordning, annars i fallande.
            // OBS ! Listview måste ha FullRowSelect satt till true.
            //======================================================================================================================

            int nCount = listView.Items.Count;

            // An empty list is left as it is.
            if (nCount < 1) {
                return;
            }

            // The first row's subitem count sets the buffer width; it includes the item text,
            // which is SubItems[0]. Every row needs a subitem at indexColumn, or the indexer
            // throws.
            short properties = (short)listView.Items[0].SubItems.Count;
            bool tryDouble = true;
            bool tryDate = true;
            string string1, string3, string4;
            string dummyString = "%&";
            int n1, n2, n3;
            short tryDoubleCount, tryDateCount;
            bool doCheckCell;

            // Turning off the control's own sorting keeps it from reordering the rows while they
            // are added back at the end.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;

            // The buffer holds new ListViewItem objects, not the original items; only their texts
            // get filled in.
            ListViewItem[] listViewItem = new ListViewItem[nCount];

            // Skapa hjälpunkter i arrayen för temporär lagring.
            for (n1 = 0; n1 < nCount; n1++) {
                listViewItem[n1] = new ListViewItem();
                // The placeholder text "%&" marks an unused slot, and the loops below test string3
                // against it to find the end of the filled part.
                listViewItem[n1].Text = dummyString;

                // Setting Text above already gave the item its first subitem, so after this loop
                // each buffer item has one more subitem than the source rows; CloneListViewItem
                // copies Count - 1 of them, which matches the source width.
                for (n2 = properties; n2 > 0; n2--) {
                    listViewItem[n1].SubItems.Add(dummyString);
                }
            }

            // The failure counters persist across all rows of this sort.
            tryDoubleCount = 0;
            tryDateCount = 0;

            for (n1 = 0; n1 < nCount; n1++) {
                for (n2 = 0; n2 < nCount; n2++) {

                    // Swapping the roles of source and slot lets one "less than zero" test serve
                    // both directions: ascending inserts before the first slot the row is smaller
                    // than, descending before the first slot that is smaller than the row.
                    if (ascending == true) {
                        string1 = listView.Items[n1].SubItems[indexColumn].Text;
                        string4 = listViewItem[n2].SubItems[indexColumn].Text;
                    }
                    else {
                        string4 = listView.Items[n1].SubItems[indexColumn].Text;
                        string1 = listViewItem[n2].SubItems[indexColumn].Text;
                    }

                    // string3 keeps the slot text untouched, because string1 and string4 may be
                    // rewritten for the decimal separator below.
                    string3 = listViewItem[n2].SubItems[indexColumn].Text;

                    if (tryDouble == true) {  // Kollar om cellerna innehåller tal.
                        try {
                            // string1 and string4 are rewritten to the decimal separator in strDecimal.
                            if (strDecimal == ".") {
                                // The rewrite touches only these local copies, never the cells,
                                // and it runs on every comparison while tryDouble stays true, text
                                // cells included.
                                string1 = string1.Replace(",", ".");
                                string4 = string4.Replace(",", ".");
                            }

                            if (strDecimal == ",") {
                                string1 = string1.Replace(".", ",");
                                string4 = string4.Replace(".", ",");
                            }

                            // The parse test runs only against the first slot, so each row is
                            // tested once, and it tests the row's own cell in either direction;
                            // the parsed value is discarded and only an exception counts.
                            if (n2 == 0)
                                Convert.ToDouble(ascending ? string1 : string4);
                        }
                        catch (Exception ex) {
                            // After the third row that does not parse, numbers are no longer tried
                            // for the rest of the sort; rows compared before that point were
                            // compared with numbers tried first.
                            tryDoubleCount++;
                            if (tryDoubleCount > 2) {
                                tryDouble = false;
                            }
                        }
                    }

                    // The date probe follows the same rule: once per row, turned off after the
                    // third failure.
                    if (tryDate == true && n2 == 0) {  // Kollar om cellerna innehåller ett datum.
                        try {
                            DateTime dateValue = Convert.ToDateTime(ascending ? string1 : string4);
                        }
                        catch (Exception ex) {
                            tryDateCount++;
                            if (tryDateCount > 2) {
                                tryDate = false;
                            }
                        }
                    }

                    doCheckCell = false;
                    // Only a strict "less than" inserts, so a row equal to a filled slot moves on
                    // past it and rows with equal keys keep their original order.
                    if (CompareStrings(string1, string4, tryDouble, tryDate) < 0) {
                        doCheckCell = true;
                    }

                    if (doCheckCell == true && string3 != dummyString) {
                        // Each slot from the last down to n2 + 1 takes a copy of the one before
                        // it, moving the filled part down by one; the last slot is still a
                        // placeholder because fewer than nCount rows are in. Example: ascending
                        // row 7 into [5, 9, %&] passes 5, stops at 9 and leaves [5, 7, 9].
                        for (n3 = nCount - 1; n3 > n2; n3--) {
                            CloneListViewItem(listViewItem[n3], listViewItem[n3 - 1]);
                        }
                        CloneListViewItem(listViewItem[n2], listView.Items[n1]);
                        // Setting n2 past nCount ends the inner loop, since each row takes exactly
                        // one slot.
                        n2 = nCount + 1;
                    }
                    else {
                        // The first placeholder reached marks the end of the filled part, so the
                        // row goes there when no filled slot sorted after it.
                        if (string3 == dummyString) {
                            CloneListViewItem(listViewItem[n2], listView.Items[n1]);
                            n2 = nCount + 1;
                        }
                    }

                }
            }

            // The original items are removed and the buffer items added, so anything beyond the
            // texts copied by CloneListViewItem, such as tags or images, is not carried into the
            // new rows.
            listView.Items.Clear();
            for (n1 = 0; n1 < nCount; n1++) {
                listView.Items.Add(listViewItem[n1]);
            }

            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Copies the texts of item2 into item1; item1's subitem count decides how many are copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            //======================================================================================================================
            // Kopierar item2 till item1
            //======================================================================================================================

            try {
                int n;

                // Text is the text of SubItems[0], so the loop below sets index 0 again with the
                // same value.
                item1.Text = item2.Text;
                // Count - 1 subitems are copied, sized for SortListView's buffer items that carry
                // one extra subitem; if item2 has fewer, its indexer throws and the empty catch
                // leaves item1 partly copied.
                for (n = 0; n < item1.SubItems.Count - 1; n++) {
                    item1.SubItems[n].Text = item2.SubItems[n].Text;
                }
            }
            catch (Exception ex) {
            }
        }

        /// <summary>
        /// Returns below zero, zero or above zero. Numbers are tried first, then dates, then text.
        /// If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate) {
            //======================================================================================================================
            // Jämför två strängar.
            //======================================================================================================================

            bool tryPassed = true;

            if (tryDouble == tryPassed) {  // Kollar om cellerna innehåller tal.
                try {
                    double d1 = Convert.ToDouble(string1);
                    double d2 = Convert.ToDouble(string2);

                    if (d1 < d2) {
                        return -1;
                    }

                    if (d1 > d2) {
                        return 1;
                    }

                    return 0;
                }
                catch (Exception ex) {
                }
            }

            if (tryDate == tryPassed) {  // Kollar om cellerna innehåller ett datum.
                try {
                    // Convert.ToDateTime also uses the current culture; a failure on either side
                    // falls through to text.
                    DateTime d1 = Convert.ToDateTime(string1);
                    DateTime d2 = Convert.ToDateTime(string2);

                    if (d1 < d2) {
                        return -1;
                    }

                    if (d1 > d2) {
                        return 1;
                    }

                    return 0;
                }
                catch (Exception ex) {
                }
            }

            // String.Compare here is culture-sensitive and case-sensitive, and its sign is what
            // callers test; the int is narrowed to short.
            return (short)String.Compare(string1, string2);
        }

        /// <summary>
        /// Passes tryDate as false, so comparisons made through this overload, as SortComboBox
        /// makes them, never compare dates.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble) {
            //======================================================================================================================
            // Jämför två strängar.
            //======================================================================================================================

            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Matches strCheck against a list of patterns separated by ";" or "|": "%" alone matches
        /// anything, a pattern without "%" must equal strCheck, "%x%" asks for x anywhere, "x%" for
        /// a prefix and "%x" for a suffix. The first matching pattern gives true, and comparisons
        /// are case-sensitive.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            //======================================================================================================================
            // Kontrollerar om en eller flera av substrängarna i strSubStrings finns med i strCheck.
            //======================================================================================================================
            
            if (string.IsNullOrEmpty(strSubStrings.Trim()) == false) {
                // With either string blank after trimming the method returns false; a null in
                // either throws NullReferenceException from Trim.
                if (string.IsNullOrEmpty(strCheck.Trim()) == false) {
                    string[] strArray;
                    int Count;
                    int n;
                    short nShort;
                    int Count2;
                    short nStart;

                    int strArrayCount = 1;

                    // The last character is not counted, so a trailing separator adds no entry:
                    // "a;b" and "a;b;" both give 2.
                    for (n = 0; n < strSubStrings.Length - 1; n++) {
                        if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|") {
                            strArrayCount++;
                        }
                    }
                    
                    strArray = new string[strArrayCount];

                    for (Count2 = 0; Count2 < strArray.Length; Count2++) {
                        strArray[Count2] = "";
                    }

                    nShort = 0;
                    nStart = 0;

                    strCheck = strCheck.Trim();
                    // The two appended separators make sure the final entry is closed by a
                    // separator in the loop below, which breaks once every entry is filled.
                    strSubStrings = strSubStrings + ";;";

                    for (n = 0; n < strSubStrings.Length - 1; n++) {

                        if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|") {
                            // Each entry is the trimmed text between separators. Example: " Sto% |
                            // %holm" gives "Sto%" and "%holm".
                            strArray[nShort] = strSubStrings.Substring(nStart, n - nStart).Trim();
                            nStart = (short)(n + 1);
                            nShort = (short)(nShort + 1);

                            if (nShort == strArray.Length) {
                                break;
                            }
                        }
                    }

                    for (Count = 0; Count < strArray.Length; Count++) {
                        // A bare "%" matches any strCheck, which is known to be non-blank here.
                        if (strArray[Count] == "%")  {
                            return true;
                        }

                        // Entries that are empty or only "%" signs, or that are longer than
                        // strCheck once "%" is removed, are skipped as unable to match.
                        if (strArray[Count].Replace("%", "").Length > 0 && strArray[Count].Replace("%", "").Length <= strCheck.Length) {
                            
                            if (strArray[Count].Contains("%") == false) {
                                // Without "%" the entry must equal the trimmed strCheck exactly.
                                if (strArray[Count] == strCheck) {
                                    return true;
                                }
                            }
                            else {
                                
                                if (strArray[Count].Substring(strArray[Count].Length - 1, 1) == "%" && strArray[Count].Substring(0, 1) == "%") {
                                    // Both ends are stripped; Contains already covers the case
                                    // where the rest equals strCheck. Example: "%olm%" matches
                                    // "Stockholm".
                                    strArray[Count] = strArray[Count].Substring(1, strArray[Count].Length - 2);
                                    if (strCheck.Contains(strArray[Count]) == true || strCheck == strArray[Count]) {
                                        return true;
                                    }
                                }
                                else {
                                    if (strArray[Count].Substring(strArray[Count].Length - 1, 1) == "%") {
                                        // Prefix test: "Sto%" becomes "Sto" and matches
                                        // "Stockholm".
                                        strArray[Count] = strArray[Count].Substring(0, strArray[Count].Length - 1);
                                        if (strArray[Count].Length <= strCheck.Length) {
                                            if (strCheck.Substring(0, strArray[Count].Length) == strArray[Count]) {
                                                return true;
                                            }
                                        }
                                    }
                                    else {
                                        // An entry whose "%" signs are only inside, such as "a%b",
                                        // takes none of these branches and cannot match.
                                        if (strArray[Count].Substring(0, 1) == "%") {
                                            // Suffix test: "%holm" becomes "holm" and is compared
                                            // with the last four characters of strCheck.
                                            strArray[Count] = strArray[Count].Substring(1, strArray[Count].Length - 1);
                                            if (strArray[Count].Length <= strCheck.Length) {
                                                if (strCheck.Substring(strCheck.Length - strArray[Count].Length, strArray[Count].Length) == strArray[Count]) {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }
            }

            // Reached when no entry matched or an input was blank.
            return false;
        }

        /// <summary>
        /// Builds a payment reference from up to three parts placed by the ocr order fields, padded
        /// to minimumOcrNumber and cut to maximumOcrNumber, then adds a length digit and the
        /// GetLuhn check digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            //======================================================================================================================
            // Skapar OCR-nummer.
            //======================================================================================================================

            // Two places are held at the front for the length digit and the check digit, so the
            // padding and the cut below count them.
            string ret="00";
            short n, n2;
            string strTemp;

            // With OCR turned off the reference is the single character "0".
            if (ocrUse == false) {
                return "0";
            }

            // Three rounds over positions 1, 2 and 3 place the parts: a part whose order is none
            // of these is left out, and parts sharing a number follow each other in customer,
            // bill, organisation order. Example: bill 1, customer 2, organisation 0 gives "00"
            // plus bill plus customer. A null part adds nothing, since string concatenation treats
            // null as empty.
            if (ocrCustomerNumberOrder == 1) {
                ret = ret + customerNumber;
            }

            if (ocrBillNumberOrder == 1) {
                ret = ret + billNumber;
            }

            if (ocrOrganisationNumberOrder == 1) {
                ret = ret + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2) {
                ret = ret + customerNumber;
            }

            if (ocrBillNumberOrder == 2) {
                ret = ret + billNumber;
            }

            if (ocrOrganisationNumberOrder == 2) {
                ret = ret + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3) {
                ret = ret + customerNumber;
            }

            if (ocrBillNumberOrder == 3) {
                ret = ret + billNumber;
            }

            if (ocrOrganisationNumberOrder == 3) {
                ret = ret + organisationNumber;
            }

            // ===================== FYLL =====================

            if (ret.Length < minimumOcrNumber) {
                // The gap is filled from the start of fillOcrNumber, taking no more than it holds.
                // Example: minimum 10, "00123" and fill "99" give "0012399".
                n = (short)(minimumOcrNumber - ret.Length);
                if (n > fillOcrNumber.Length) {
                    n = (short)fillOcrNumber.Length;
                }
                ret = ret + fillOcrNumber.Substring(0, n);
            }

            if (ret.Length < minimumOcrNumber) {
                // Any gap left is filled with zeros; the literal has 40, so a gap above 40 makes
                // Substring throw. Continuing the example, three zeros give "0012399000".
                string temp = "0000000000000000000000000000000000000000";
                ret = ret + temp.Substring(0, minimumOcrNumber - ret.Length);
            }

            n2 = maximumOcrNumber;
            // Example: maximum 8 cuts "0012399000" to "00123990".
            if (ret.Length > n2) {
                ret = ret.Substring(0, n2);
            }

            // The two places held at the front give way to a length digit and the check digit, so
            // the final length equals the length after truncation, and the length digit is that
            // length's ones digit. Example: "00" and 10 digits give the 10 digits, then "2", then
            // the check digit, for 12 in all.
            strTemp = System.Convert.ToString(ret.Length);
            // Example: length 8 gives "8"; length 12 gives "12", whose second character "2" is
            // kept.
            if (strTemp.Length > 1) {
                strTemp = strTemp.Substring(1, 1);
            }
            // Dropping the two held places leaves the parts with their padding, and the length
            // digit follows them. Example: "00123990" becomes "123990" and then "1239908".
            ret = ret.Substring(2);            
            ret = ret + strTemp;

            // The check digit is computed over everything including the length digit; a non-digit
            // in any part makes GetLuhn return "E", which then ends the reference.
            return ret + this.GetLuhn(ret);
        }

        /// <summary>
        /// Strips characters from a path or, when fileName is true, from a single file name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            //======================================================================================================================
            // Tar bort alla tecken som inte kan hanteras i en fil.
            //======================================================================================================================

            bool validFileName = true;

            // Apostrophes and asterisks go in both modes.
            path = path.Replace("'", "");
            path = path.Replace("*", "");
            
            // validFileName is a fixed true, so this tests the fileName flag. In file name mode
            // the separators and the colon go too, so a full path collapses into one name:
            // "C:\Data\a*b" becomes "CDataab".
            if (fileName == validFileName) {
                // Dessa tecken går ej att använda i filnamn.
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace("/", "");
                path = path.Replace(@"/", "");
                path = path.Replace("?", "");
                path = path.Replace(@"""", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            }

            return path;
        }

        /// <summary>
        /// Returns true when the directory exists or was created after the user said yes; every
        /// other outcome shows a message box in the language set by selectedLanguage and returns
        /// false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            //======================================================================================================================
            // Kontrollerar att sökvägen "path" finns ("true").
            //======================================================================================================================
            // createPath skapar aktuell mapp om den inte finns ("true").
            //======================================================================================================================
            // Returnerar true om vägen är välformerad.            
            //======================================================================================================================

            bool createValue = true;
            string strMessage;

            // An existing directory passes with no dialog, whatever createPath says.
            if (Directory.Exists(path) == true) {
                return true;
            }
            else {
                // createValue is a fixed true. When createPath is false, control skips to the
                // invalid path message at the end, so a missing directory is reported rather than
                // offered for creation.
                if (createPath == createValue) {
                    // Den angivna vägen (path) existerar inte. Vill du skapa denna?

                    if (this.selectedLanguage == "en") {
                        // The codes "en", "no", "de" and "fi" pick a text; any other value, null
                        // included, gets the Swedish one.
                        strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                    }
                    else {
                        if (this.selectedLanguage == "no") {
                            strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                        }
                        else {
                            if (this.selectedLanguage == "de") {
                                strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                            }
                            else {
                                if (this.selectedLanguage == "fi") {
                                    strMessage =  "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                                }
                                else {
                                    strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                                }
                            }
                        }
                    }

                    // The question is owned by this form; answering No returns false without a
                    // further message.
                    if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                        return false;
                    }

                    try {
                        // CreateDirectory also creates missing parent directories; any exception
                        // from it, such as bad characters or no access, leads to the error
                        // message.
                        Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception ex) {
                        if (this.selectedLanguage == "en") {
                            strMessage = "Could not create directory.";
                        }
                        else {
                            if (this.selectedLanguage == "no") {
                                strMessage = "Kunne ikke opprette mappen.";
                            }
                            else {
                                if (this.selectedLanguage == "de") {
                                    strMessage = "Kunne ikke oprette mappe.";
                                }
                                else {
                                    if (this.selectedLanguage == "fi") {
                                        strMessage = "Hakemistoa ei voitu luoda.";
                                    }
                                    else {
                                        strMessage = "Kunde inte skapa katalogen.";
                                    }
                                }
                            }
                        }
                        MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }

            // Sökvägen (path) är ogiltig.
            if (this.selectedLanguage == "en") {
                strMessage = "The path is invalid.";
            }
            else {
                if (this.selectedLanguage == "no") {
                    strMessage = "Filbanen er ugyldig.";
                }
                else {
                    if (this.selectedLanguage == "de") {
                        strMessage = "Filstien er ugyldig.";
                    }
                    else {
                        if (this.selectedLanguage == "fi") {
                            strMessage = "Hakemistoa ei voitu luoda.";
                        }
                        else {
                            strMessage = "Sökvägen är ogiltig.";
                        }
                    }
                }
            }
            // This message is reached only when the directory is missing and createPath is false.
            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            
            return false;
        }

        /// <summary>
        /// Silent counterpart of ValidPath: no dialogs, true when the directory exists or
        /// CreateDirectory succeeds, false on any exception.
        /// </summary>
        private bool CreatePath(string path)
        {
            //======================================================================================================================
            // Skapar angiven mapp (path).
            //======================================================================================================================
            // Returnerar true om mappen kunde skapas.
            //======================================================================================================================

            if (Directory.Exists(path) == true) {
                return true;
            }
            else {
                try {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception ex) {
                    return false;
                }
            }
        }

        /// <summary>
        /// Same insertion sort as SortListView, run over the items' ToString texts and kept in a
        /// string buffer.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            //======================================================================================================================
            // Sorterar en combobox i stigande eller fallande ordning.
            //======================================================================================================================
            // Om ascending är true så sorteras resultatet i stigande ordning, annars i fallande.
            //======================================================================================================================

            int n;
            short nCount = (short)comboBox.Items.Count;

            if (nCount < 1) {
                return;
            }

            bool tryDouble = true;
            bool tryDate = true;
            string string1, string3, string4;
            string[] tempArray;
            string dummyString = "%&";
            int  n2, n3;
            short tryDoubleCount, tryDateCount;
            bool doCheckCell;

            // Skapa hjälparrayen tempArray och fyll den med platshållare.
            tempArray = new string[nCount];
            for (n3=0; n3<nCount; n3++) {
                tempArray[n3] = dummyString;
            }

            tryDoubleCount = 0;
            tryDateCount = 0;

            for (n = 0; n < nCount; n++) {
                for (n2 = 0; n2 < nCount; n2++) {

                    if (ascending == true) {
                        string1 = comboBox.Items[n].ToString();
                        string4 = tempArray[n2];
                    }
                    else {
                        string4 = comboBox.Items[n].ToString();
                        string1 = tempArray[n2];
                    }

                    string3 = tempArray[n2];

                    if (tryDouble == true) {  // Kollar om cellerna innehåller tal.
                        try {
                            if (strDecimal == ".") {
                                string1 = string1.Replace(",", ".");
                                string4 = string4.Replace(",", ".");
                            }

                            if (strDecimal == ",") {
                                string1 = string1.Replace(".", ",");
                                string4 = string4.Replace(".", ",");
                            }

                            // As in SortListView, the number probe runs once per item and only its
                            // exception counts.
                            if (n2 == 0)
                                Convert.ToDouble(ascending ? string1 : string4);
                        }
                        catch (Exception ex) {
                            tryDoubleCount++;
                            if (tryDoubleCount > 2) {
                                tryDouble = false;
                            }
                        }
                    }

                    if (tryDate == true) {  // Kollar om cellerna innehåller ett datum.
                        try {
                            DateTime dateValue = Convert.ToDateTime(string1);
                        }
                        catch (Exception ex) {
                            tryDateCount++;
                            if (tryDateCount > 2) {
                                tryDate = false;
                            }
                        }
                    }

                    doCheckCell = false;
                    // The three-argument CompareStrings passes no date flag, so numbers and then
                    // text decide the order.
                    if (CompareStrings(string1, string4, tryDouble) < 0) {
                        doCheckCell = true;
                    }

                    if (doCheckCell == true && string3 != dummyString) {
                        for (n3 = nCount - 1; n3 > n2; n3--) {
                            // Shifting the strings down one slot frees n2 for the item; the last
                            // slot is still a placeholder at this point.
                            tempArray[n3] = tempArray[n3 - 1];
                        }
                        tempArray[n2] = comboBox.Items[n].ToString();
                        // n2 past nCount ends the inner loop once the item is placed.
                        n2 = nCount + 1;
                    }
                    else {
                        if (string3 == dummyString) {
                             // The first placeholder reached marks the end of the filled part.
                             tempArray[n2] = comboBox.Items[n].ToString();
                            n2 = (int)nCount + 1;
                        }
                    }
                }
            }

            // The combo box is refilled with the sorted strings, so items that were other objects
            // come back as their ToString text.
            comboBox.Items.Clear();
            for (n3=0; n3<nCount; n3++) {
                comboBox.Items.Add(tempArray[n3]);
            }
        }

        /// <summary>
        /// Counts divider characters in the trimmed phrase and adds one, so the result is never
        /// below 1: "" gives 1, "a;;b" gives 3 and "a;" gives 2. The divider is compared as one
        /// character, so a longer divider never matches and the count is 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            //======================================================================================================================
            // Räkna ord i "phrase" där "divider" avgränsar orden.
            //======================================================================================================================

            phrase = phrase.Trim();
            int n;
            int Length = phrase.Length;
            int Count = 0;

            for (n = 0; n < Length; n++) {
                if (phrase.Substring(n, 1) == divider) {
                    Count++;
                }
            }
            
            return Count + 1;
        }

        /// <summary>
        /// Unlike the divider overload, a blank phrase gives 0. Every space counts, so "a  b" with
        /// two spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            //======================================================================================================================
            // Räkna ord i "phrase" där mellanslag avgränsar orden.
            //======================================================================================================================

            phrase = phrase.Trim();
            if (phrase == "") {
                return 0;
            }

            int n;
            int Length = phrase.Length;
            int Count = 0;

            for (n = 0; n < Length; n++) {
                if (phrase.Substring(n, 1) == " ") {
                    Count++;
                }
            }

            return Count + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at each divider into a CountWords-sized array of trimmed
        /// entries; adjacent dividers give empty entries, so "a;;b" gives "a", "", "b", and a blank
        /// phrase gives one empty entry.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            //======================================================================================================================
            // Hämta ord i "phrase" där "divider" avgränsar orden.
            //======================================================================================================================

            phrase = phrase.Trim();
            string[] ret;
            int n, n2, nuCount, beginIndex;

            // CountWords with a divider returns at least 1, so the array has a slot for every
            // piece.
            short wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0) {
                ret = new string[1];
                ret[0] = "";
                return ret;
            }

            ret = new string[wordCount];
            for (nuCount = 0; nuCount < ret.Length; nuCount++) {
                ret[nuCount] = "";
            }

            // n2 starts at -1 because it is raised before the character is checked; at a divider
            // it then equals the number of characters since beginIndex.
            n2 = -1;
            beginIndex = 0;
            n = 0;

            // n2 counts the characters of the current word.
            for (nuCount = 0; nuCount < phrase.Length; nuCount++) {
                n2++;

                if (phrase.Substring(nuCount, 1).Contains(divider)) {
                    
                    if (n2 >= 0) {
                        // Example: in "ab;c" the divider at index 2 finds n2 at 2, giving "ab",
                        // and the next word starts at index 3.
                        ret[n] = phrase.Substring(beginIndex, n2);
                        ret[n] = ret[n].Trim();
                        n++;
                    }

                    if (n == this.CountWords(phrase, divider)) {
                        return ret;
                    }

                    // The next word begins after the divider; n2 goes back to -1 so that the next
                    // character raises it to 0.
                    beginIndex = nuCount + 1;
                    n2 = -1;
                }
            }

            // A phrase ending in a divider gives an empty last entry, since n2 + 1 is 0 there:
            // "a;" gives "a" and "".
            if (phrase.Length > 0) {
                // The last word runs to the end of the phrase. Like the earlier words, it is
                // trimmed.
                ret[n] = phrase.Substring(beginIndex, n2 + 1).Trim();
            }

            return ret;
        }

        /// <summary>
        /// Splits on single spaces. The array is sized by CountWords and cut to the words found, so
        /// the skipped empty words of runs of spaces leave no null entries.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            //======================================================================================================================
            // Hämta ord i "phrase" där mellanslag avgränsar orden.
            //======================================================================================================================

            phrase = phrase.Trim();
            // A blank phrase gives an empty array, not the single empty entry the divider overload
            // returns.
            if (phrase == "") {
                return new string[0];
            }

            int n2;
            int beginIndex;
            int n;

            string[] ret = new string[this.CountWords(phrase)];

            // n2 starts at 0 and the loop at index 1, since the trimmed phrase cannot begin with a
            // space, so the first character is already counted.
            n2 = 0;
            beginIndex = 0;
            n = 0;

            for (int nuCount = 1; nuCount < phrase.Length; nuCount++) {

                n2++;

                if (phrase.Substring(nuCount, 1).Contains(" ")) {

                    // n2 is 0 only for a space right after another space, which is skipped.
                    // Example: "a  b" stores "a" at the first space, skips the second and ends
                    // with "b".
                    if (n2 != 0) {
                        ret[n] = phrase.Substring(beginIndex, n2);
                        n++;
                    }

                    if (n == this.CountWords(phrase)) {
                        return ret;
                    }

                    beginIndex = nuCount + 1;
                    n2 = -1;
                }
            }

            // The last word runs from beginIndex to the end; a single word such as "a" never meets
            // a space and is taken whole here.
            ret[n] = phrase.Substring(beginIndex, n2 + 1);
            Array.Resize(ref ret, n + 1);

            return ret;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and then
        /// gives None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            //======================================================================================================================
            // Konverterar mellan datatypen UserAccess och ett short-värde.
            //======================================================================================================================

            if (i == 0) {
                return UserAccess.None;
            }

            if (i == 1) {
                return UserAccess.Limited;
            }

            if (i == 2) {
                return UserAccess.Full;                
            }

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            return UserAccess.None;
        }

        /// <summary>
        /// Counts ";" in the trimmed phrase plus one, so "" gives 1, "a;b" gives 2 and "a;;b" gives
        /// 3.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            //======================================================================================================================
            // Räkna strängar i "phrase" där semikolon (;) avgränsar strängarna.
            //======================================================================================================================

            phrase = phrase.Trim();
            int n;
            int Length = phrase.Length;
            int Count = 0;

            for (n = 0; n < Length; n++) {
                if (phrase.Substring(n, 1) == ";") {
                    Count++;
                }
            }

            return Count + 1;
        }

        /// <summary>
        /// Same splitting rule as GetWords with a divider, using ";". Entries are trimmed, and
        /// an empty phrase gives an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            //======================================================================================================================
            // Hämta strängar i "phrase" där semikolon (;) avgränsar strängarna.
            //======================================================================================================================

            phrase = phrase.Trim();
            if (phrase.Trim() == "") {
                return new string[0];
            }

            int n2;
            int beginIndex;
            int n;

            // Sized by CountServerStrings; each separator met in the loop fills one slot, leaving
            // the last slot for the final piece.
            string[] ret = new string[this.CountServerStrings(phrase)];

            n2 = 0;
            beginIndex = 0;
            n = 0;

            // The scan starts at index 1 with n2 at 0, so the first character belongs to the first
            // entry without being checked as a separator.
            for (int nuCount = 1; nuCount < phrase.Length; nuCount++) {

                n2++;

                if (phrase.Substring(nuCount, 1).Contains(";")) {

                    // n2 is never negative here, so adjacent separators store an empty entry:
                    // "a;;b" gives "a", "", "b".
                    if (n2 >= 0) {
                        ret[n] = phrase.Substring(beginIndex, n2);
                        ret[n] = ret[n].Trim();
                        n++;
                    }

                    if (n == this.CountServerStrings(phrase)) {
                        return ret;
                    }

                    beginIndex = nuCount + 1;
                    n2 = -1;
                }
            }

            // A trailing separator leaves n2 at -1, so the last entry is empty: "a;" gives "a" and
            // "".
            ret[n] = phrase.Substring(beginIndex, n2 + 1).Trim();

            return ret;
        }

    }

}
