using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillDivide : Form
    {
        #region LOAD AND SAVE SETTINGS FILES
        //Load the users file and test if it is OK
        private bool LoadUsersTest(string fileName)
        {
            FileStream fStream = null;
            try {
                fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader bReader = new BinaryReader(fStream);
                // The header is the first length-prefixed BinaryWriter string in the file and must
                // equal "Users" exactly. An unreadable or missing file also gives false.
                string string_ss = bReader.ReadString();
                //Test if it has the correct start so that we know it is a correct file
                if (string_ss != "Users") {
                    fStream.Close();
                    return false;
                }
                //Close the database file
                fStream.Close();
            }
            catch (Exception ex)
            {
                // This inner try is needed because fStream is still null when the file could not
                // be opened.
                try {
                    fStream.Close();
                }
                catch (Exception eh2) {
                }
                return false;
            }
            return true;
        }


        //Load the settings file and test if it is OK
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fStream = null;
            try {
                fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader bReader = new BinaryReader(fStream);
                // Only the first 8 characters of the header are compared, so a header that has
                // text after "Settings" is accepted. A header shorter than 8 characters throws and
                // is reported as false.
                string string_ss = bReader.ReadString().Substring(0, 8);
                //Test if it has the correct start so that we know it is a correct file
                if (string_ss != "Settings") {
                    fStream.Close();
                    return false;
                }
                //Close the database file
                fStream.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    fStream.Close();
                }
                catch(Exception eh2)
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

        //Save the file settings
        private bool SaveFileSettings()
        {
            // The file is truncated before anything is written, so a failed write leaves it empty
            // or partly written. On failure the stream is not closed.
            FileStream fStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter bWriter = new BinaryWriter(fStream);
            try {
                // The flag is stored as its ToString text, "True" or "False", not as a
                // BinaryWriter boolean.
                bWriter.Write(useAdvancedFileSettings.ToString());
                bWriter.Write(fileNameFileSettings);
            }
            catch (Exception ex) {
                return false;
            }
            fStream.Close();
            return true;
        }
        #endregion

		#region SETTINGS SECTION
		//Set the file name extension of a specified file name
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			int int_si;

			if(string.IsNullOrEmpty(fileName)) {
				return "";
			}
			if(string.IsNullOrEmpty(extension)) {
				return fileName;
			}

			// Dots are removed from the extension so that ".pdf" and "pdf" both give a single dot.
			extension = extension.Replace(".", "");
			if(removeOtherExtensions == true) {
				for(int_si = 0; int_si < fileName.Length; int_si++) {
					if(fileName.Substring(int_si, 1) == ".") {
						fileName = fileName.Substring(0, int_si);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}
        #endregion

        #region OCR SOCTION
        //Check the OCR with Lunh
        private bool CheckLuhn(string strValue)
        {
            short int_si;
            short short_y;
            short short_k;
            int int_l;
            short i;

            // Dashes and spaces are removed so that formatted numbers such as "1234-5678" are
            // checked on their digits only.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int_l = strValue.Length;
            // Weights alternate 1,2,1,2 starting from the rightmost character, which is taken to
            // be the check digit already in place.
            int_si = 1;
            short_y = 0;
            // The loop counter is a short, so a string longer than 32767 characters wraps the
            // start value.
            for (i = (short)int_l; i > 0; i--)
            {
                try
                {
                    short_k = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * int_si);
                }
                catch (Exception ex)
                {
                    return false;
                }
                // A product above 9 can only be 10 to 18, so subtracting 9 gives the same result
                // as adding its two digits. Example: 7 times 2 is 14, and 14 minus 9 is 5, which
                // equals 1 + 4.
                if (short_k > 9)
                {
                    short_y += (short)(short_k - 9);
                }
                else
                {
                    short_y += short_k;
                }
                if (++int_si == 3) int_si = 1;
            }
            // The value is valid only when the weighted sum is a multiple of ten. An empty string
            // gives a sum of 0 and counts as valid.
            if (Convert.ToString(short_y).EndsWith("0"))
            { return true; }
            else
            { return false; }
        }

        //Create an OCR Luhn value
        private string GetLuhn(string strValue)
        {
            int int_l;
            short int_si;
            short short_y;
            short short_k;
            string str_m;
            short i;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int_l = strValue.Length;
            // Weighting starts at 2 on the rightmost digit because the check digit will be
            // appended to its right and will itself take weight 1. Example: "12" weighs 2 by 2 and
            // 1 by 1, giving 4 + 1 = 5, so the check digit is 5 and "125" passes CheckLuhn.
            int_si = 2;
            short_y = 0;
            for (i = (short)int_l; i > 0; i--)
            {
                try
                {
                    short_k = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * int_si);
                }
                catch (Exception ex)
                {
                    // Any character that is not a digit makes the result "E" instead of a digit,
                    // so callers that append this value get a non-numeric reference.
                    return "E";
                }
                if (short_k > 9)
                {
                    short_y += (short)(short_k - 9);
                }
                else
                {
                    short_y += short_k;
                }
                if (++int_si == 3) int_si = 1;
            }
            // Keep only the last digit of the weighted sum; the check digit is what brings that
            // sum up to the next multiple of ten. Example: sum 23 gives last digit 3 and check
            // digit 7, and sum 20 gives 10, which becomes 0.
            str_m = Convert.ToString(short_y);
            strValue = str_m.Substring(str_m.Length - 1, 1);
            short_k = (short)(10 - Convert.ToInt16(strValue));
            if (short_k == 10) short_k = 0;
            return Convert.ToString(short_k);
        }
        #endregion

        #region LIST VIEW SECTION
        //Sort a list view
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int int_i, int_k, int_l;
            string str_n, str_o, str_c;
            ListViewItem[] itemCopy;
            bool useNumbers = true;
            bool useDate = true;
            short short_n;
            int teller1, teller2;
            int antNull1 = 0;
            int antNull2 = 0;

            int_i = listView.Items.Count;
            if(int_i >= 1)
            {
                short_n = (short)listView.Items[0].SubItems.Count;
                //Try to see if the items in the lists are numbers to get better sorting performance
                useNumbers = true;

                //Try to see if the items in the lists are dates to get better sorting performance
                useDate = true;

                listView.Sorting = SortOrder.None;
                Cursor = Cursors.WaitCursor;
                // "%&" marks an empty slot in the sorted copy. A real entry with exactly this text
                // would be taken for an empty slot and overwritten.
                str_n = "%&";
                itemCopy = new ListViewItem[int_i];
                for (int_l = 0; int_l < int_i; int_l++)
                {
                    itemCopy[int_l] = new ListViewItem();
                    itemCopy[int_l].Text = str_n;
                    for (uint counter2 = (uint)short_n; counter2 > 0; counter2--)
                    {
                        itemCopy[int_l].SubItems.Add(str_n);
                    }
                }

                // This is an insertion sort into itemCopy. Each source row goes before the first
                // used slot it compares lower than, or into the first empty slot. It is O(n²) and
                // also makes a number and date parse attempt once for each row.
                for (teller1 = 0; teller1 < int_i; teller1++) {
                    for (teller2 = 0; teller2 < int_i; teller2++) {
                        //Be sure the strings are correct before trying to convert
                        if(ascending == true)
                        {
                            str_n = listView.Items[teller1].SubItems[indexColumn].Text;
                            str_o = itemCopy[teller2].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            str_o = listView.Items[teller1].SubItems[indexColumn].Text;
                            str_n = itemCopy[teller2].SubItems[indexColumn].Text;
                        }
                        // str_c is always the slot's own text. str_n may hold the slot text when
                        // sorting descending, so it cannot serve as the empty marker.
                        str_c = itemCopy[teller2].SubItems[indexColumn].Text;

                        if (useNumbers == true)
                        {
                            try
                            {
                                // The decimal separator is normalised in str_n and str_o, for this
                                // parse check and for CompareStrings.
                                if(strDecimal == ".") {
                                    str_n = str_n.Replace(",", ".");
                                    str_o = str_o.Replace(",", ".");
                                }
                                if(strDecimal == ",") {
                                    str_n = str_n.Replace(".", ",");
                                    str_o = str_o.Replace(".", ",");
                                }
                                if (teller2 == 0)
                                    Convert.ToDouble(ascending ? str_n : str_o);
                            }
                            catch (Exception ex)
                            {
                                antNull1++;
                                // Once more than two values fail to parse, numeric comparison is
                                // switched off for the rest of the sort. The "%&" placeholders are
                                // not parsed.
                                if (antNull1 > 2) useNumbers = false;
                            }
                        }

                        if (useDate == true && teller2 == 0)
                        {
                            //Try to see if the items in the lists are dates to get better sorting performance
                            try
                            {
                                DateTime dateV = Convert.ToDateTime(ascending ? str_n : str_o);
                            }
                            catch (Exception ex)
                            {
                                antNull2++;
                                if (antNull2 > 2) useDate = false;
                            }
                        }
                        if(CompareStrings(str_n, str_o, useNumbers, useDate) < 0 && (str_c != "%&"))
                        {
                            //The item has a lower alphabetical value, and is shuffled before the item that have an larger alphabetical value
                            for (int_k = int_i - 1; int_k > teller2; int_k--)
                            {
                                CloneListViewItem(itemCopy[int_k], itemCopy[int_k - 1]);
                            }
                            CloneListViewItem(itemCopy[teller2], listView.Items[teller1]);
                            // Setting the inner counter past the end stops the inner loop once the
                            // row has been placed.
                            teller2 = int_i + 1;
                        }
                        else if (str_c == "%&") {
                            //One of the items are not used, so we must insert the correct value in this place
                            CloneListViewItem(itemCopy[teller2], listView.Items[teller1]);
                            teller2 = int_i + 1;
                        }
                    }
                }

                // The list is rebuilt from the fresh copies, so each rebuilt item has only text
                // and subitem text. Tag, colours and other properties of the old items are not
                // carried over.
                listView.Items.Clear();
                for (int_l = 0; int_l < int_i; int_l++)
                {
                    listView.Items.Add(itemCopy[int_l]);
                }

				Cursor = Cursors.Default;
			}
        }

        //Clone a list view item
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                // The last subitem is skipped, because the copies get one more subitem than the
                // source rows through Text plus the added subitems. Any exception is swallowed, so
                // a short source row leaves the rest as it was.
                for (int counter2 = 0; counter2 < (item1.SubItems.Count-1); counter2++)
                {
                    item1.SubItems[counter2].Text = item2.SubItems[counter2].Text;
                }
            }
            catch (Exception ex)
            {
            }
        }

        //This method compares two values for sorting a listview
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
			//Convert the strings to double/datetime
            if (tryDouble == true)
            {
                try
                {
                    double double1 = Convert.ToDouble(string1);
                    double double2 = Convert.ToDouble(string2);

                    if (double1 < double2)
                    {
                        return -1;
                    }
                    else if (double1 > double2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            if(tryDate == true)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);

                    if(date1 < date2)
                    {
                        return -1;
                    }
                    else if(date1 > date2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch(Exception ex)
                {
                }
            }

            //Compare them as strings instead
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// This overload never tries dates, so the combo box sort compares dates as text even when
        /// useDate stays on.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }
        #endregion

        #region ADVANCED FILE NAME
        //Check if a check string is valid from a substring
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            bool validString = false;

            //Test if the file name is OK
            if(strSubStrings.Trim() != "" && strCheck.Trim() != "") {
                strCheck = strCheck.Trim();
                string[] strFormats;
                int int_i;
                short short_k;
                short short_l;
                int int_si;
                short i;

                //First count the ";" in the string
                int_si = 1;
                // Separators in the last character are not counted. A pattern list ending in ";"
                // therefore gets one slot fewer than the split below would fill.
                for(i = 0; i < strSubStrings.Length - 1; i++) {
                    if(strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|") {
                        int_si++;
                    }
                }

                //Create an array of the correct length
                strFormats = new string[int_si];
                for(int_i = 0; int_i < strFormats.Length; int_i++) {
                    strFormats[int_i] = "";
                }

                //Then insert each value into an array
                short_k = 0;
                short_l = 0;
                // Two separators are appended so that the last pattern also ends in a separator.
                // The loop stops early once every slot is filled.
                strSubStrings = strSubStrings + ";;";
                for(i = 0; i < strSubStrings.Length - 1; i++) {
                    if(strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|") {
                        strFormats[short_k] = strSubStrings.Substring(short_l, i - short_l).Trim();
                        short_l = (short)(i + 1);
                        short_k++;
                        if(short_k == strFormats.Length) break;
                    }
                }

                //Test all possibilites of the file names
                for(int_i = 0; int_i < strFormats.Length; int_i++) {
                    // A pattern of only "%" matches any check string that is not empty.
                    if(strFormats[int_i] == "%") {
                        return true;
                    }
                    // A pattern longer than the check string, once its "%" signs are removed, can
                    // never match, so it is skipped. This guard also keeps the Substring calls
                    // below in range.
                    if(strFormats[int_i].Replace("%", "").Length > 0 && strFormats[int_i].Replace("%", "").Length <= strCheck.Length) {
                        //It is just a letter or a word
                        if(strFormats[int_i].Contains("%") == false && strFormats[int_i] == strCheck) {
                            return true;
                        }
                        //It is a format like this -> %abc%
                        else if(strFormats[int_i].Substring(strFormats[int_i].Length - 1, 1) == "%" && strFormats[int_i].Substring(0, 1) == "%") {
                            // The pattern is changed in place in the array. This is harmless only
                            // because each entry is tested once.
                            strFormats[int_i] = strFormats[int_i].Substring(1, strFormats[int_i].Length - 2);
                            if(strCheck.Contains(strFormats[int_i]) || strCheck == strFormats[int_i]) {
                                return true;
                            }
                        }
                        //It is a format like this -> abc%
                        else if(strFormats[int_i].Substring(strFormats[int_i].Length - 1, 1) == "%") {
                            strFormats[int_i] = strFormats[int_i].Substring(0, strFormats[int_i].Length - 1);
                            if(strFormats[int_i].Length <= strCheck.Length) {
                                string string_x = (string)strFormats[int_i];
                                if(strCheck.Substring(0, string_x.Length) == string_x) {
                                    return true;
                                }
                            }
                        }
                        //It is a format like this -> %abc
                        else if(strFormats[int_i].Substring(0, 1) == "%") {
                            strFormats[int_i] = strFormats[int_i].Substring(1, strFormats[int_i].Length - 1);
                            if(strFormats[int_i].Length <= strCheck.Length) {
                                string string_x = (string)strFormats[int_i];
                                if(strCheck.Substring(strCheck.Length - ((string)strFormats[int_i]).Length, ((string)strFormats[int_i]).Length) == string_x) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        #region OCR
        //Create OCR
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// When the OCR is turned off the reference is just "0" and no check digit is added.
			if(ocrUse == false) {
				return "0";
			}

			string ocr = "";
			// The three parts are appended in slot order 1, 2, 3. A part whose order value is not
			// 1 to 3 is left out, and two parts that share a slot are added customer, bill, then
			// organisation.
			if(ocrCustomerNumberOrder == 1) {
				ocr = ocr + customerNumber;
			}
            if (ocrBillNumberOrder == 1)
            {
                ocr = ocr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                ocr = ocr + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                ocr = ocr + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                ocr = ocr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                ocr = ocr + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                ocr = ocr + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                ocr = ocr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                ocr = ocr + organisationNumber;
            }

            short e;
			string str_t;
			short s;

			//Fill the ocr string until it reach the minimum amount of chars
			if(ocr.Length < minimumOcrNumber) {
				e = (short)(minimumOcrNumber - ocr.Length);
				if(e > fillOcrNumber.Length) {
					e = (short)fillOcrNumber.Length;
				}
				ocr = ocr + fillOcrNumber.Substring(0, e);
			}

			// Zeros fill whatever is still missing. The zero string has 40 characters, so a
			// minimum above 40 plus the current length makes Substring throw.
			if(ocr.Length < minimumOcrNumber) {
				string str_w = "0000000000000000000000000000000000000000";
				ocr = ocr + str_w.Substring(0, minimumOcrNumber - ocr.Length);
			}

			//Check if it is greater than the max length, if so, trunk it
			s = maximumOcrNumber;
			if(ocr.Length > s) {
				ocr = ocr.Substring(0, s);
			}

			// The second to last position is replaced by the last digit of the total length, which
			// is the length digit that comes before the check digit. Example: length 17 gives
			// "17", and then "7". Length 5 gives "5" as it is.
			str_t = Convert.ToString(ocr.Length);
			if(str_t.Length > 1) {
				str_t = str_t.Substring(1, 1);
			}
			// This replaces the last two characters with the single length digit, so the result
			// before the check digit is one character shorter than ocr was. If ocr has fewer than
			// 2 characters, Substring throws here.
			ocr = ocr.Substring(0, ocr.Length - 2);
			ocr = ocr + str_t;

			// The Luhn digit is worked out over the body including the length digit and appended
			// last. If ocr contains a non-digit it is "E".
			return ocr + GetLuhn(ocr);
		}
        #endregion
        #endregion

        #region FILE SYSTEM HELP
        //Remove invalid path character
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			// Quotes and "*" are always removed. Separators and ":" are removed only for a bare
			// file name, so full paths keep their drive letter and folders.
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			
			if(fileName == true) {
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

		//Test if a path is valid on the current system. If not, create it
		private bool ValidPath(string path, bool createPath)
		{
			if(Directory.Exists(path)) {
				return true;
			}
            else
            {
                if (createPath == true)
                {
                    string str;

                    // The prompt language comes from selectedLanguage. Any code that is not listed
                    // falls back to the Swedish text.
                    if (selectedLanguage == "en")
                    {
                        str = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        str = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        str = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        str = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                    }
                    else
                    {
                        str = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                    }

                    // Answering No makes the method return false without creating anything.
                    if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                            path = "Could not create directory.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            path = "Kunne ikke opprette mappen.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            path = "Kunne ikke oprette mappe.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            path = "Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            path = "Kunde inte skapa katalogen.";
                        }

                        MessageBox.Show(path, GetMessageTitle(path), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                else
                {
                    // When the path is missing and creation is not allowed, the user is told and
                    // false is returned.
                    string str;

                    if (selectedLanguage == "en")
                    {
                        str = "The path is invalid.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        str = "Filbanen er ugyldig.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        str = "Filstien er ugyldig.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        str = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        str = "Sökvägen är ogiltig.";
                    }

                    MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
		}

        //Create a path
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            else
            {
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
        }
        #endregion

		#region COMBO BOX
        //Sort a combobox
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int int_i, int_k, int_l, int_m;
            string str_n, str_o, str_c;
            string[] itemCopy;
            short short_i;
            bool useNumbers = true;
            bool useDate = true;

            //Test if we have anything to sort, if not, exit
            short_i = (short)comboBox.Items.Count;
            if (short_i >= 1)
            {
                // This is the same insertion sort as SortListView, on the entries' ToString text.
                // The box ends up holding strings in place of the original item objects.
                str_n = "%&";
                itemCopy = new string[short_i];
                for (int_l = 0; int_l < short_i; int_l++)
                {
                    itemCopy[int_l] = str_n;
                }

                //Try to see if the items in the lists are numbers to get better sorting performance
                useNumbers = true;

                //Try to see if the items in the lists are dates to get better sorting performance
                useDate = true;

                int antNull1 = 0;
                int antNull2 = 0;
                for(int_i = 0; int_i < short_i; int_i++) {
                    for (int_k = 0; int_k < short_i; int_k++)
                    {
                        //Be sure the strings are correct before trying to convert
                        if(ascending == true)
                        {
                            str_n = comboBox.Items[int_i].ToString();
                            str_o = itemCopy[int_k];
                        }
                        else
                        {
                            str_o = comboBox.Items[int_i].ToString();
                            str_n = itemCopy[int_k];
                        }
                        str_c = itemCopy[int_k];

                        if (useNumbers == true)
                        {
                            try
                            {
                                if(strDecimal == ".") {
                                    str_n = str_n.Replace(",", ".");
                                    str_o = str_o.Replace(",", ".");
                                }
                                if(strDecimal == ",") {
                                    str_n = str_n.Replace(".", ",");
                                    str_o = str_o.Replace(".", ",");
                                }
                                if (int_k == 0)
                                    Convert.ToDouble(ascending ? str_n : str_o);
                            }
                            catch (Exception ex)
                            {
                                antNull1++;
                                // After more than two failed parses, numeric comparison is turned
                                // off for the rest of the sort. The "%&" placeholders are not
                                // parsed.
                                if (antNull1 > 2) useNumbers = false;
                            }
                        }

                        if (useDate == true)
                        {
                            //Try to see if the items in the lists are dates to get better sorting performance
                            try
                            {
                                DateTime dateV = Convert.ToDateTime(str_n);
                            }
                            catch (Exception ex)
                            {
                                antNull2++;
                                if (antNull2 > 2) useDate = false;
                            }
                        }
                        if(CompareStrings(str_n, str_o, useNumbers) < 0 && (str_c != "%&"))
                        {
                            //The item has a lower alphabetical value, and is shuffled before the item that have an larger alphabetical value
                            for (int_m = short_i - 1; int_m > int_k; int_m--)
                            {
                                itemCopy[int_m] = itemCopy[(int_m - 1)];
                            }
                            itemCopy[int_k] = comboBox.Items[int_i].ToString();
                            int_k = short_i + 1;
                        }
                        else if (str_c == "%&") {
                            //One of the items are not used, so we must insert the correct value in this place
                            itemCopy[int_k] = comboBox.Items[int_i].ToString();
                            int_k = short_i + 1;
                        }
                    }
                }

                comboBox.Items.Clear();
                for (int_l = 0; int_l < short_i; int_l++)
                {
                    comboBox.Items.Add(itemCopy[int_l]);
                }
            }
        }
		#endregion

		#region WORD COUNTER
		//Count how many words a phrase is consisting of 
		private int CountWords(string phrase, string divider)
		{
			int int_si, int_i;

			//Remove the leading and ending spaces
			phrase = phrase.Trim();

			// The count is the number of divider characters plus one. The divider must be a single
			// character to ever match. Empty input still returns 1, and neighbouring dividers
			// count as empty words.
			int_si = phrase.Length;
			int_i = 0;
			for(int_si = 0; int_si < phrase.Length; int_si++) {
				if(phrase.Substring(int_si, 1) == divider) {
					int_i++;
				}
			}
			return int_i + 1;
		}
		//Count how many words a phrase is consisting of - There are spaces that divide the words
		private int CountWords(string phrase)
		{
			int int_si, int_i;

			//Remove the leading and ending spaces
			phrase = phrase.Trim();
			// An empty phrase counts as zero words, unlike the divider overload. Double spaces
			// still add an extra word.
			if(phrase == "") {
				return 0;
			}

			int_si = phrase.Length;
			int_i = 0;
			for (int_si = 0; int_si < phrase.Length; int_si++) {
				if (phrase.Substring(int_si, 1) == " ") {
					int_i++;
				}
			}
			return int_i + 1;
		}
		//Get the words from a phrase
		private string[] GetWords(string phrase, string divider)
		{
			int int_i, int_si, int_k, int_l;
			string[] phraseWords;

			//Remove the leading and ending spaces
			phrase = phrase.Trim();

			//Create an array for the words
			int_k = CountWords(phrase, divider);
			// CountWords with a divider never returns 0, so this early return is never reached.
			if(int_k == 0) {
				return new string[]{""};
			}
			phraseWords = new string[int_k];
			for(int_l = 0; int_l < phraseWords.Length; int_l++) {
				phraseWords[int_l] = "";
			}

            //Get the first word
            //Then get the other words
            int_i = -1;
            short short_k = 0;
            int_k = 0;
            int_l = 1;
            // int_i counts the characters of the current word since short_k.
            for (int_l = 0; int_l < phrase.Length; int_l++)
            {
                int_i++;
                if (phrase.Substring(int_l, 1).Contains(divider) == true)
                {
                    //If there is no text, we should not do anything
                    if (int_i >= 0)
                    {
                        phraseWords[int_k] = phrase.Substring(short_k, int_i);
                        phraseWords[int_k] = phraseWords[int_k].Trim();
                        int_k++;
                    }
                    // The method stops once as many words as the count are stored. Without this,
                    // the last word written after the loop would go past the array end.
                    if (int_k == CountWords(phrase, divider))
                    {
                        return phraseWords;
                    }
                    short_k = (short)(int_l + 1);
                    int_i = -1;
                }
            }
			if(phrase.Length > 0) {
                // Whatever follows the last divider goes into the final slot, trimmed like the
                // others.
                phraseWords[int_k] = phrase.Substring(short_k, int_i + 1).Trim();
			}
			return phraseWords;
		}
		//Get the words from a phrase - There are spaces that divide the words
		private string[] GetWords(string phrase)
		{
			int int_i, int_si, int_k, int_l;

			//Remove the leading and ending spaces
			phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }

			string[] phraseWords = new string[CountWords(phrase)];

            //Get the first word
            //Then get the other words
            int_si = 0;
            short short_k = 0;
            int_i = 0;
            int_l = 1;
            for (int_l = 1; int_l < phrase.Length; int_l++)
            {
                int_si++;
                if (phrase.Substring(int_l, 1).Contains(" ") == true)
                {
                    //If there is no text, we should not do anything
                    if (int_si != 0)
                    {
                        phraseWords[int_i] = phrase.Substring(short_k, int_si);
                        int_i++;
                    }
                    if(int_i == CountWords(phrase))
                    {
                        return phraseWords;
                    }
                    short_k = (short)(int_l + 1);
                    int_si = -1;
                }
            }
            phraseWords[int_i] = phrase.Substring(short_k, int_si + 1);
            Array.Resize(ref phraseWords, int_i + 1);
			return phraseWords;
		}
		#endregion

		#region CONVERT
		//Convert a short to a UserAccess
		private UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return UserAccess.None;
			}
			else if (i == 1)
			{
				return UserAccess.Limited;
			}
			else if (i == 2)
			{
				return UserAccess.Full;
			}
            // Any value other than 0, 1 or 2 shows an error box and gives the lowest access, None.
            System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            return UserAccess.None;
		}
		#endregion


		#region COUNT WORDS FROM PHRASE
        //Count how many strings a phrase is consisting of - There are semicolons that divide the strings
        private int CountServerStrings(string phrase)
        {
            int int_si, int_i;

            //Remove the leading and ending spaces
            phrase = phrase.Trim();

            int_si = phrase.Length;
            int_i = 0;
            for (int_si = 0; int_si < phrase.Length; int_si++) {
                // Gives one more entry than there are semicolons. A trailing semicolon counts as
                // an empty entry.
                if (phrase.Substring(int_si, 1) == ";") {
                    int_i++;
                }
            }
            return int_i + 1;
        }
		//Get the strings from a phrase - There are semicolons that divide the strings
		private string[] GetServerStringArray(string phrase)
		{
			int int_i, int_si, int_k, int_l;

			//Remove the leading and ending spaces
			phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            string[] phraseWords = new string[CountServerStrings(phrase)]; 

            //Get the first word
            //Then get the other words
            int_si = 0;
            short short_k = 0;
            int_i = 0;
            int_l = 1;
            for (int_l = 1; int_l < phrase.Length; int_l++)
            {
                int_si++;
                if (phrase.Substring(int_l, 1).Contains(";") == true)
                {
                    if (int_si >= 0)
                    {
                        // The index names are swapped compared with GetWords: short_k is the slot
                        // and int_i is the start. The start offset is kept in an int, but it is
                        // cast through short.
                        phraseWords[short_k] = phrase.Substring(int_i, int_si);
                        phraseWords[short_k] = phraseWords[short_k].Trim();
                        short_k++;
                    }
                    if (short_k == CountServerStrings(phrase))
                    {
                        return phraseWords;
                    }
                    int_i = (short)(int_l + 1);
                    int_si = -1;
                }
            }
            // The text after the last semicolon is stored trimmed. An entry that is empty in the
            // middle is still stored as "".
            phraseWords[short_k] = phrase.Substring(int_i, int_si + 1).Trim();
			return phraseWords;
		}
		#endregion
	}
}
