/*
 * Helpers for the backup-files form. They probe the header of binary files and write a two-string
 * settings file. They clean file names and check or create directories, with prompts in the
 * selected language. They compute Luhn check digits and build OCR references. They sort ListView
 * and ComboBox contents in place, comparing as numbers, dates or text. They also match text
 * against wildcard patterns and split strings into words. Several methods read fields of the
 * partial class, such as strDecimal, selectedLanguage, mainDirectory and the ocr* settings.
 * CreateOCR relies on GetLuhn, both sorts rely on CompareStrings, and the splitters size their
 * arrays with CountWords or CountServerStrings.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Security.Cryptography;

#endregion

namespace Ekonomi
{
	public partial class BackupFilesPosition : Form
	{
        #region Language Independent

        #region Functions
        /// <summary>
        /// Reads one length-prefixed string with BinaryReader.ReadString and returns true only if
        /// it is exactly "Users". A missing file, a file too short or malformed for ReadString, or
        /// any other exception gives false. Only the first string is read, so the rest of the file
        /// is not examined.
        /// </summary>
        private bool LoadUsersTest(string fileName) 
		{
            FileStream fs = null;

            try 
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader r = new BinaryReader(fs);
                string strLine = r.ReadString();
                
                if (strLine != "Users")
                {
                    fs.Close();
                    return false;
                }
                else
                {
                    fs.Close();
                    return true;
                }

            }
            catch (Exception) 
            {
                // If the FileStream constructor threw, fs is still null and Close throws too; the
                // inner catch swallows that so the method still returns false.
                try { fs.Close(); }
                catch (Exception) { }
                return false;
            }
        }

        /// <summary>
        /// Same probe as LoadUsersTest, but only the first eight characters of the first string
        /// must be "Settings", so "Settings2" also passes. A first string shorter than eight
        /// characters makes Substring throw, which returns false.
        /// </summary>
        private bool LoadSettingsTest(string fileName) 
		{
            FileStream fs = null;

            try 
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader r = new BinaryReader(fs);
                string strLine = r.ReadString().Substring(0,8);
                
                if (strLine != "Settings")
                {
                    fs.Close();
                    return false;
                }
                else
                {
                    fs.Close();
                    return true;
                }

            }
            catch (Exception) 
            {
                try { fs.Close(); }
                catch (Exception) { }
                return false;
            }
        }

		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Overwrites Ekonomi.bin in mainDirectory with two length-prefixed strings: the text of
		/// useAdvancedFileSettings ("True" or "False"), then fileNameFileSettings. A reader must
		/// take them in that order. An exception while opening the file is not caught here and
		/// reaches the caller; a failing write returns false.
		/// </summary>
		private bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			
			try
			{
				writer.Write(useAdvancedFileSettings.ToString());
				writer.Write(fileNameFileSettings);
			}
			catch (Exception)
			{
				return false;
			}
			
			fileStream.Close();
			
			return true;
		}

		/// <summary>
		/// Returns "" for a null or empty fileName and the name unchanged for an empty extension;
		/// otherwise it appends exactly one dot and the extension.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			int i;
			
			if (string.IsNullOrEmpty(fileName)) return "";
			if (string.IsNullOrEmpty(extension)) { return fileName; }
			// Dots are stripped from the extension, so ".txt" and "txt" give the same result.
			extension = extension.Replace(".", "");

			if (removeOtherExtensions == true)
			{
				for(i = 0; i < fileName.Length; i = i + 1)
				{
					// Cuts at the first dot anywhere in the string, so "report.v2.txt" with "bak"
					// becomes "report.bak"; with removeOtherExtensions false the result is
					// "report.v2.txt.bak".
					if (fileName.Substring(i,1) == ".") { fileName = fileName.Substring(0, i); break; }
				}
			}

			return fileName + "." + extension;
		}

		/// <summary>
		/// Validates a number that already ends in its Luhn check digit. Hyphens and spaces are
		/// removed, and digits are weighted 1, 2, 1, 2... from the rightmost; a weighted value
		/// above 9 has 9 subtracted. The number is valid when the sum ends in 0. Example:
		/// 79927398713 sums to 70, so true. Any character Convert.ToInt16 cannot parse returns
		/// false, and an empty string sums to 0 and returns true.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			short digit = 1, sum = 0, product = 0;;
			int l;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			
			for(l = strValue.Length; l > 0; l = l - 1)
			{
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(l - 1, 1)) * digit);
                }
                catch (Exception) { return false; }

				
				if (product > 9) 
				{
					sum = (short)(sum + product - 9);
				}
				else 
				{
					sum = (short)(product + sum);
				}
				
				digit = (short)(digit + 1);
				// Wrapping from 3 back to 1 gives the alternating 1, 2 weights.
				if (digit == 3) { digit = 1; }
			}

            if (Convert.ToString(sum).EndsWith("0"))
                return true;
            else
                return false;

		}

		/// <summary>
		/// Computes the check digit to append. Weights start at 2 on the rightmost digit because
		/// that digit becomes second from the right once the check digit is added. Returns "E" for
		/// a non-digit. Example: 7992739871 sums to 67, last digit 7, 10 - 7 = 3, so "3", and
		/// 79927398713 then passes CheckLuhn.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short digit = 2, sum = 0, product = 0, i;
			string strSum, strLastChar;
			int k;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");

			for(k = strValue.Length; k > 0; k = k - 1)
			{
				
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(k - 1, 1)) * digit);
                }
                catch (Exception) { return "E"; }
				
				if (product > 9) 
				{
					sum = (short)(sum + product - 9);
				}
				else 
				{
					sum = (short)(product + sum);
				}
				
				digit = (short)(digit + 1);
				if (digit == 3) { digit = 1; }
			}
			
			strSum = Convert.ToString(sum);
			// Only the last decimal digit of the sum matters, which is the sum modulo 10 read as
			// text.
			strLastChar = strSum.Substring(strSum.Length - 1, 1);
			
			i = (short)(10 - Convert.ToInt16(strLastChar));
			// A sum already ending in 0 gives 10 here, which maps to check digit 0.
			if (i == 10) { i = 0; }

            return Convert.ToString(i);
		}

        /// <summary>
        /// Sorts the rows by the text in column indexColumn. Each row is inserted in turn into an
        /// ordered array of placeholder items, and then the ListView is refilled from that array.
        /// Each insertion may shift later entries by cloning their texts, so the work grows
        /// quadratically with the row count. A row goes only before an entry it compares strictly
        /// before, so equal values keep their original order.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i, j;
            ListViewItem[] dummy;
            bool boolAscending = true, boolDate = true, boolDouble = true, equal = true;
            short errorDate = 0, errorDouble = 0;
            int itemCount = listView.Items.Count;
            // "%&" marks a free slot in dummy; a slot whose column text equals it counts as empty.
            string str1, str2, dummyString = "%&";

            if (itemCount < 1) return;

            short colCount = (short)listView.Items[0].SubItems.Count;
           
            // Sorting is switched off so the control does not reorder the rows added back at the
            // end.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;

            //Create array to contain ListViewItems
            dummy = new ListViewItem[itemCount];

            //Initialise dummy-array
            for (i = 0; i < itemCount; i++)
            {
                dummy[i] = new ListViewItem();
                dummy[i].Text = dummyString;
                // A new ListViewItem already has one subitem holding its Text, so adding colCount
                // more gives colCount + 1. CloneListViewItem copies SubItems.Count - 1 entries,
                // which then covers every source column.
                for (uint r = (uint)colCount; r > 0; r--)
                {
                    dummy[i].SubItems.Add(dummyString); 
                }
            }

            //Sort data...
            for (i = 0; i < itemCount; i++)
            {
                for (j = 0; j < itemCount; j++)
                {
                    //Determine values to compare
                    if (ascending == boolAscending)
                    {
                        // boolAscending is true throughout, so this tests ascending. For ascending
                        // order the source row is str1; for descending the two are swapped, so the
                        // same "below zero" test places larger values first.
                        str1 = listView.Items[i].SubItems[indexColumn].Text;
                        str2 = dummy[j].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        str1 = dummy[j].SubItems[indexColumn].Text;
                        str2 = listView.Items[i].SubItems[indexColumn].Text;
                    }

                    // str3 keeps the raw dummy text so the free-slot test is not affected by the
                    // separator replacement below.
                    string str3 = dummy[j].SubItems[indexColumn].Text;

                    if (boolDouble == boolAscending)
                    {
                        //Check if we can convert to double...
                        try
                        {
                            // Both separators are mapped to strDecimal in str1 and str2, for this
                            // probe and for CompareStrings.
                            if (strDecimal == ".") { str1 = str1.Replace(",", "."); str2 = str2.Replace(",", "."); }
                            // With strDecimal "," the text "3.5" becomes "3,5"; these converted
                            // strings are also what CompareStrings receives.
                            if (strDecimal == ",") { str1 = str1.Replace(".", ","); str2 = str2.Replace(".", ","); }

                            // Only the first comparison of each row probes the source value. The
                            // third row that fails to parse switches numeric comparison off for
                            // every later row.
                            if (j == 0)
                                Convert.ToDouble(ascending ? str1 : str2);
                        }
                        catch (Exception)
                        {
                            ++errorDouble;
                            if (errorDouble > 2)
                                boolDouble = false;
                        }
                    }

                    // Date probing follows the same rule: the third failing row turns date
                    // comparison off for the remaining rows.
                    if (boolDate == boolAscending && j == 0)
                    {
                        //Check if we can convert to date...
                        try
                        {
                            DateTime d = Convert.ToDateTime(ascending ? str1 : str2);
                        }
                        catch (Exception)
                        {
                            ++errorDate;
                            if (errorDate > 2)
                                boolDate = false;
                        }
                    }


                    // An occupied slot that the row sorts before receives the row after all later
                    // entries move down one slot. Setting j past itemCount ends the inner loop.
                    if (CompareStrings(str1, str2, boolDouble, boolDate) < (short)0 && str3 != dummyString)
                    {
                        //Move down one row
                        for (int k = itemCount - 1; k > j; k--)
                        {
                            // The shift runs from the end backwards so each entry is copied before
                            // it is overwritten. The last slot is free here because only i of
                            // itemCount rows have been placed.
                            CloneListViewItem(dummy[k], dummy[k - 1]);
                        }
                        //And place ListViewItem in empty row
                        CloneListViewItem(dummy[j], listView.Items[i]);
                        j = itemCount + 1;
                    }
                    else if (str3 == dummyString)
                    {
                        // Reaching the first free slot means the row sorts after every placed row,
                        // so it is appended there.
                        CloneListViewItem(dummy[j], listView.Items[i]);
                        j = itemCount + 1;
                    }
                }
            }
            //Clone dummies to ListView
            listView.Items.Clear();
            // The rebuilt rows are the new items, which carry only the copied texts.
            for (i = 0; i < itemCount; i++)
            {
                listView.Items.Add(dummy[i]);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies item2's Text and the texts of its first item1.SubItems.Count - 1 subitems into
        /// item1; subitem 0 mirrors Text. An exception, such as item2 having fewer subitems, stops
        /// copying silently and leaves the remaining texts as they were.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            int i;

            try
            {

                item1.Text = item2.Text;
                for (i = 0; i < item1.SubItems.Count - 1; i = i + 1)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            double double1;

            // Numbers and dates give -1, 0 or 1, and a failed parse of either string falls through
            // to the next mode for this pair only. Example: "10" against "9" gives 1 as numbers
            // but a negative result as text.
            if (tryDouble == true)
            {
                try
                {
                    double1 = Convert.ToDouble(string1);
                    double double2 = Convert.ToDouble(string2);

                    if (double1 < double2) return (-1);
                    if (double1 > double2) return 1;

                    return 0;
                }
                catch (Exception) {}
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);

                    if (date1 < date2) return (-1);
                    if (date1 > date2) return 1;

                    return 0;
                }
                catch (Exception) { }
            }

            // Text comparison uses String.Compare with the current culture; its sign is kept after
            // the cast to short.
            return (short)String.Compare(string1, string2);

        }

        /// <summary>
        /// Dates are never tried through this overload.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
            
        }

        /// <summary>
        /// Returns true if the trimmed strCheck matches any pattern in a list separated by ';' or
        /// '|'. "%" alone matches anything, "x%" is a prefix, "%x" a suffix, "%x%" a substring, and
        /// a pattern without % must match exactly; comparisons are case-sensitive. Blank input on
        /// either side gives false. Example: "Invoice 12" against "Inv%;%99" matches through the
        /// first pattern.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            int i;
            string[] strSub;
            short subCount = 1, colon = 0, compare = 0;

            if (strSubStrings.Trim() == "" || strCheck.Trim() == "") return false;

            strCheck = strCheck.Trim();

            //Calculate number of substrings in strSubStrings
            for (i = 0; i < strSubStrings.Length - 1; i = i + 1)
            {
                // The last character is not examined, so a trailing separator adds no slot: "a;b;"
                // gives two.
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    subCount = (short)(subCount + 1);
                }
            }

            strSub = new string[subCount];
            for (i = 0; i < strSub.Length; i = i + 1)
            {
                strSub[i] = "";
            }

            colon = 0;
            compare = 0;

            // Appending ";;" puts a separator after the last pattern so the loop extracts it; the
            // break at a full array ignores the extra empty pieces.
            strSubStrings = strSubStrings + ";;";

            for (i = 0; i < strSubStrings.Length - 1; i = i + 1)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    strSub[colon] = strSubStrings.Substring(compare, i - compare).Trim();
                    compare = (short)(i + 1);
                    colon = (short)(colon + 1);
                    if (colon == strSub.Length)
                        break;

                }
            }

            for (i = 0; i < strSub.Length; i = i + 1)
            {
                //A substring set to % matches any value.
                if (strSub[i] == "%")
                    return true;

                //To avoid index errors
                if (strSub[i].Replace("%", "").Length <= 0)
                    continue;
                // A pattern whose literal part is longer than strCheck cannot match and is
                // skipped, which also keeps the Substring calls below in range.
                if (strSub[i].Replace("%", "").Length > strCheck.Length)
                    continue;

                if (!strSub[i].Contains("%") && strSub[i] == strCheck) return true;

                // A pattern with % only in the middle, such as "a%b", fits none of these branches
                // and does not match.
                if (strSub[i].Substring(strSub[i].Length - 1, 1) == "%" && strSub[i].Substring(0, 1) == "%")
                {
                    // Strips both % signs, so "%voice%" checks whether strCheck contains "voice".
                    strSub[i] = strSub[i].Substring(1, strSub[i].Length - 2);
                    if (strCheck.Contains(strSub[i]) || strCheck == strSub[i]) { return true; }
                }
                else if (strSub[i].Substring(strSub[i].Length - 1, 1) == "%")
                {
                    strSub[i] = strSub[i].Substring(0, strSub[i].Length - 1);
                    if (strSub[i].Length <= strCheck.Length)
                    {
                        string tempStr = strSub[i];
                        if (strCheck.Substring(0, tempStr.Length) == tempStr) { return true; }
                    }
                }
                else if (strSub[i].Substring(0, 1) == "%")
                {
                    strSub[i] = strSub[i].Substring(1, strSub[i].Length - 1);
                    if (strSub[i].Length <= strCheck.Length)
                    {
                        string tempStr = strSub[i];
                        // Compares the last characters of strCheck, so "%12" matches "Invoice 12".
                        if (strCheck.Substring(strCheck.Length - strSub[i].Length, tempStr.Length) == tempStr) { return true; }
                    }
                }

            }

            return false;


        }

        #region OCR
        /// <summary>
        /// Builds an OCR payment reference, or "0" when ocrUse is off. Fields are joined in
        /// positions 1, 2 and 3 taken from the ocr*Order fields. A field with another order value
        /// is left out, and fields sharing a position follow customer, bill, organisation order.
        /// The text is padded and truncated, and then its last two characters become a length digit
        /// and a Luhn check digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            string ocr = "";

            if (!ocrUse)
                return "0";

            if (ocrCustomerNumberOrder == 1) { ocr = ocr + customerNumber; }
            if (ocrBillNumberOrder == 1) { ocr = ocr + billNumber; }
            if (ocrOrganisationNumberOrder == 1) { ocr = ocr + organisationNumber; }

            if (ocrCustomerNumberOrder == 2) { ocr = ocr + customerNumber; }
            if (ocrBillNumberOrder == 2) { ocr = ocr + billNumber; }
            if (ocrOrganisationNumberOrder == 2) { ocr = ocr + organisationNumber; }

            if (ocrCustomerNumberOrder == 3) { ocr = ocr + customerNumber; }
            if (ocrBillNumberOrder == 3) { ocr = ocr + billNumber; }
            if (ocrOrganisationNumberOrder == 3) { ocr = ocr + organisationNumber; }

            // Padding takes as many leading characters of fillOcrNumber as needed and available.
            if (ocr.Length < minimumOcrNumber)
            {
                short s = (short)(minimumOcrNumber - ocr.Length);
                if (s > fillOcrNumber.Length) { s = (short)fillOcrNumber.Length; }
                ocr = ocr + fillOcrNumber.Substring(0, s);
            }

            // Any shortfall fillOcrNumber could not cover is filled with zeros from the
            // 40-character constant.
            if (ocr.Length < minimumOcrNumber)
            {
                string tempFill = "0000000000000000000000000000000000000000";
                ocr = ocr + tempFill.Substring(0, minimumOcrNumber - ocr.Length);
            }

            short max = maximumOcrNumber;
            if (ocr.Length > max)
            {
                ocr = ocr.Substring(0, max);
            }

            // The length digit is the units digit of the final length: 10 gives "0" and 9 gives
            // "9".
            string strLength = Convert.ToString(ocr.Length);
            if (strLength.Length > 1)
            {
                strLength = strLength.Substring(1, 1);
            }

            // Dropping two characters and adding a length digit and a check digit keeps the length
            // unchanged. Example: customer "123" first, bill "4567" second, minimum 10, empty
            // fill: "1234567" pads to "1234567000", becomes "123456700", and GetLuhn adds 4,
            // giving "1234567004".
            ocr = ocr.Substring(0, ocr.Length - 2);
            ocr = ocr + strLength;

            // If any field held a non-digit, GetLuhn returns "E" and that letter is appended.
            return ocr + GetLuhn(ocr);

        }

        #endregion

        /// <summary>
        /// Single quotes and asterisks are always removed. With fileName set, : \ / ? " &lt; &gt; |
        /// are removed too, so "Q1: A/B" becomes "Q1 AB". Characters are deleted, not replaced.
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
        /// Returns true if path exists. Otherwise, with createPath, asks in the language chosen by
        /// selectedLanguage ("en", "no", "de", "fi", or the last message for any other code) and
        /// creates the directory on Yes. Without createPath it reports an invalid path and returns
        /// false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path)) { return true; }

            if (createPath == true)
            {
                string strMessage;

                if (selectedLanguage == "en") { strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?"; }
                else if (selectedLanguage == "no") { strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?"; }
                else if (selectedLanguage == "de") { strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?"; }
                else if (selectedLanguage == "fi") { strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?"; }
                else { strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?"; }
                // The question box is owned by this form; No returns false without creating
                // anything.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) { return false; }

                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    // Creation failed, so the user is told and false is returned.
                    string strMessage2;
                    if (selectedLanguage == "en") { strMessage2 = "Could not create directory."; }
                    else if (selectedLanguage == "no") { strMessage2 = "Kunne ikke opprette mappen."; }
                    else if (selectedLanguage == "de") { strMessage2 = "Kunne ikke oprette mappe."; }
                    else if (selectedLanguage == "fi") { strMessage2 = "Hakemistoa ei voitu luoda."; }
                    else { strMessage2 = "Kunde inte skapa katalogen."; }
                    MessageBox.Show(strMessage2, GetMessageTitle(strMessage2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }


            string message;

            if (selectedLanguage == "en") { message = "The path is invalid."; }
            else if (selectedLanguage == "no") { message = "Filbanen er ugyldig."; }
            else if (selectedLanguage == "de") { message = "Filstien er ugyldig."; }
            else if (selectedLanguage == "fi") { message = "Hakemistoa ei voitu luoda."; }
            else { message = "Sökvägen är ogiltig."; }
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;

        }

        /// <summary>
        /// Like ValidPath but without any message: true if the directory exists or
        /// Directory.CreateDirectory succeeds, which also creates missing parent directories, and
        /// false on any exception.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path)) { return true; }

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception) { return false; }

        }

        /// <summary>
        /// Uses the same insertion scheme as SortListView, applied to the items' ToString() texts.
        /// The ComboBox is refilled with those strings, so each item becomes its text. Comparison
        /// uses the CompareStrings overload without dates.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i, j;
            string[] dummy;
            bool ascend = true, boolDouble = true, boolDate = true;
            short errorDouble = 0, errorDate = 0;
            int comboSize = comboBox.Items.Count;
            string str1, str2, dummyString = "%&";


            if (comboSize < 1) return;

            dummy = new string[comboSize];
            for (i = 0; i < comboSize; i = i + 1)
            {
                dummy[i] = dummyString;
            }

            for (i = 0; i < comboSize; i = i + 1)
            {
                for (j = 0; j < comboSize; j = j + 1)
                {
                    if (ascending == ascend)
                    {
                        str1 = comboBox.Items[i].ToString();
                        str2 = dummy[j];
                    }
                    else
                    {
                        str1 = dummy[j];
                        str2 = comboBox.Items[i].ToString();
                    }

                    string str3 = dummy[j];

                    if (boolDouble == ascend)
                    {
                        //Check if we can convert to double...
                        try
                        {
                            // Separator normalisation and the numeric probe work as in
                            // SortListView.
                            if (strDecimal == ".") { str1 = str1.Replace(",", "."); str2 = str2.Replace(",", "."); }
                            if (strDecimal == ",") { str1 = str1.Replace(".", ","); str2 = str2.Replace(".", ","); }

                            if (j == 0)
                                Convert.ToDouble(ascending ? str1 : str2);
                        }
                        catch (Exception)
                        {
                            ++errorDouble;
                            if (errorDouble > 2)
                                boolDouble = false;
                        }
                    }

                    if (boolDate == ascend)
                    {
                        //Check if we can convert to date...
                        try
                        {
                            DateTime d = Convert.ToDateTime(str1);
                        }
                        catch (Exception)
                        {
                            ++errorDate;
                            if (errorDate > 2)
                                boolDate = false;
                        }
                    }


                    if (CompareStrings(str1, str2, boolDouble) < 0 && str3 != dummyString)
                    {
                        //Move down one row
                        for (int k = comboSize - 1; k > j; k = k - 1)
                        {
                            // Plain string copies suffice here, moving from the end so each entry
                            // is read before it is overwritten.
                            dummy[k] = dummy[k - 1];
                        }
                        //And place comboBoxItem in empty row
                        dummy[j] = comboBox.Items[i].ToString();
                        j = comboSize + 1;
                    }
                    else if (str3 == dummyString)
                    {
                        dummy[j] = comboBox.Items[i].ToString();
                        j = comboSize + 1;
                    }
                }
            }
            //Clone dummies to ComboBox
            comboBox.Items.Clear();
            for (i = 0; i < comboSize; i = i + 1)
            {
                comboBox.Items.Add(dummy[i]);
            }

        }

        /// <summary>
        /// Counts a one-character divider in the trimmed phrase and adds one, so "a;b;;c" gives 4
        /// and an empty phrase gives 1. A longer divider never equals a single character and yields
        /// 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            int i;
            int len;
            int count;

            phrase = phrase.Trim();
            len = phrase.Length;
            count = 0;

            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == divider) { ++count; }
            }

            return (++count);

        }

        /// <summary>
        /// Unlike the divider overload, an empty phrase gives 0. Every space counts, so "a  b"
        /// gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            int i;
            int len;
            int count;

            phrase = phrase.Trim();
            len = phrase.Length;
            count = 0;

            if (phrase == "") { return 0; }

            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == " ") { ++count; }
            }

            return (++count);
        }

        /// <summary>
        /// Splits on a one-character divider into CountWords slots.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            int len, charsPerWord, arrayPos, position, last;
            string[] wordArray;
            short count;

            phrase = phrase.Trim();
            // CountWords returns at least 1 here, so there is one slot per divider plus one.
            count = (short)CountWords(phrase, divider);

            if (count == 0)
            {
                wordArray = new string[1] { "" };
                return wordArray;
            }

            wordArray = new string[count];

            for (arrayPos = 0; arrayPos < wordArray.Length; arrayPos++)
            {
                wordArray[arrayPos] = "";
            }

            // charsPerWord starts at -1 because it is incremented before the divider test; at a
            // divider it then equals the number of characters since last.
            charsPerWord = -1;
            last = 0;
            arrayPos = 0;

            for (position = 0; position < phrase.Length; position++)
            {
                charsPerWord = charsPerWord + 1;
                if (phrase.Substring(position, 1).Contains(divider))
                {
                    if (charsPerWord >= 0)
                    {
                        // Pieces are trimmed, and consecutive dividers give empty entries: "a; b
                        // ;;c" yields "a", "b", "", "c".
                        wordArray[arrayPos] = phrase.Substring(last, charsPerWord);
                        wordArray[arrayPos] = wordArray[arrayPos].Trim();
                        ++arrayPos;
                    }

                    if (arrayPos == CountWords(phrase, divider)) { return wordArray; }

                    last = position + 1;
                    charsPerWord = -1;
                }
            }
            
            if (phrase.Length > 0)
            {
                // Stores the text after the last divider. A trailing divider leaves an empty final
                // entry, so "a;" gives "a" and "", and an empty phrase returns one empty entry.
                wordArray[arrayPos] = phrase.Substring(last, charsPerWord + 1).Trim();
            }

            return wordArray;

        }

        /// <summary>
        /// Splits on spaces and collapses runs of spaces; empty or blank input returns an empty
        /// array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "") { return new string[0] { }; }

            int charsPerWord;
            int arrayPos;
            int position;
            int last;
            string[] wordArray;

            // CountWords counts every space, so repeated spaces make the array too large until the
            // Resize at the end trims it. Example: "a  b" allocates 3 slots, fills "a" and "b",
            // then shrinks to 2.
            wordArray = new string[CountWords(phrase)];
            charsPerWord = 0;
            last = 0;
            arrayPos = 0;

            // Scanning starts at 1 with charsPerWord 0, so the first character is already counted.
            // After a space charsPerWord is -1 and reaches 0 on the next character.
            for (position = 1; position < phrase.Length; position++)
            {
                charsPerWord = charsPerWord + 1;
                if (phrase.Substring(position, 1).Contains(" "))
                {
                    // charsPerWord is 0 only at a space right after another space, so no empty
                    // word is stored.
                    if (charsPerWord != 0)
                    {
                        wordArray[arrayPos] = phrase.Substring(last, charsPerWord);
                        ++arrayPos;
                    }

                    if (arrayPos == CountWords(phrase)) { return wordArray; }

                    last = position + 1;
                    charsPerWord = -1;
                }

            }

            // Stores the final word; "ab cd" ends with last 3 and charsPerWord 1, giving "cd".
            wordArray[arrayPos] = phrase.Substring(last, charsPerWord + 1);
            Array.Resize(ref wordArray, arrayPos + 1);

            return wordArray;

        }
        #endregion
        #endregion

        #region Language Dependent

        #region Functions

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and
        /// returns None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0) { return UserAccess.None; }
            else if (i == 1) { return UserAccess.Limited; }
            else if (i == 2) { return UserAccess.Full; }
            else MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            return UserAccess.None;

        }

        #region Server

        /// <summary>
        /// Counts ';' separators plus one, so an empty phrase gives 1 and "a;b" gives 2.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            int i;
            int len;
            int count;

            phrase = phrase.Trim();
            len = phrase.Length;
            count = 0;

            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == ";") { ++count; }
            }

            return (++count);

        }

        /// <summary>
        /// Splits a ";"-separated list and trims every entry.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // Unlike GetWords, empty entries are kept: "a;;b" gives "a", "", "b" and "a;" gives
            // "a", "".
            phrase = phrase.Trim();

            if (phrase.Trim() == "") { return new string[0] { }; }

            int charsPerWord;
            int arrayPos;
            int position;
            int last;
            string[] wordArray;

            wordArray = new string[CountServerStrings(phrase)];
            charsPerWord = 0;
            last = 0;
            arrayPos = 0;

            for (position = 1; position < phrase.Length; position++)
            {
                charsPerWord = charsPerWord + 1;
                if (phrase.Substring(position, 1).Contains(";"))
                {
                    // charsPerWord is at least 0 at any separator, so every separator stores an
                    // entry, including empty ones.
                    if (charsPerWord >= 0)
                    {
                        wordArray[arrayPos] = phrase.Substring(last, charsPerWord);
                        wordArray[arrayPos] = wordArray[arrayPos].Trim();
                        ++arrayPos;
                    }

                    if (arrayPos == CountServerStrings(phrase)) { return wordArray; }

                    last = position + 1;
                    charsPerWord = -1;
                }

            }

            // The text after the last separator is stored trimmed.
            wordArray[arrayPos] = phrase.Substring(last, charsPerWord + 1).Trim();

            return wordArray;

        }

        #endregion

        #endregion
        #endregion

	}
}
