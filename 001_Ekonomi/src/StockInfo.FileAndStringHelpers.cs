/*
 * Helpers for the StockInfo form. They check binary data files for a leading marker string, write
 * a small settings file, and build file names and folders. They also compute Luhn check digits and
 * OCR reference numbers, match text against ";"- or "|"-separated wildcard patterns, split
 * delimited text, and sort ListView and ComboBox contents in place. Both sort routines fill a
 * buffer by insertion, ordering values with CompareStrings as numbers, dates or text, and then
 * replace the control's items with that buffer. CreateOCR appends the digit from GetLuhn, a digit
 * CheckLuhn accepts. GetWords and GetServerStringArray size their result arrays from CountWords
 * and CountServerStrings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Media;

namespace Ekonomi
{
	public partial class StockInfo: System.Windows.Forms.Form
    {
		/// <summary>
		/// Returns true only when the file opens for reading and its first length-prefixed string,
		/// as BinaryWriter.Write(string) stores it, is exactly "Users". A missing file, a file too
		/// short to hold the string, or any other read failure gives false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				if (new System.IO.BinaryReader(fileStream).ReadString() != "Users")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception exception)
			{
				// If the FileStream constructor threw, fileStream is still null and this Close
				// throws as well; the empty inner catch absorbs that so the method still returns
				// false.
				try
				{
					fileStream.Close();
				}
				catch (Exception exception2)
				{
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Works like LoadUsersTest, but only the first eight characters of the leading string must
		/// be "Settings", so a longer marker that starts with that word also passes.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				// Substring throws when the stored string has fewer than eight characters, and the
				// catch below turns that into false.
				if (new System.IO.BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception exception)
			{
				try
				{
					fileStream.Close();
				}
				catch (Exception exception2)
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

        /// <summary>
        /// Creates or overwrites Ekonomi.bin and writes two length-prefixed strings: the text of
        /// useAdvancedFileSettings ("True" or "False"), then fileNameFileSettings. Returns false if
        /// a write throws.
        /// </summary>
        private bool SaveFileSettings()
        {
            BinaryWriter binaryWriter;
            // mainDirectory is concatenated directly with the file name, so it has to end with a
            // path separator.
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            binaryWriter = new BinaryWriter(fileStream);
            try
            {
                bool useDefaultFileSettings = useAdvancedFileSettings;
                binaryWriter.Write(useDefaultFileSettings.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return false;
            }
            fileStream.Close();

            return true;
        }

        /// <summary>
        /// Example: ("report.v2.txt", "pdf", true) gives "report.pdf", and with false it gives
        /// "report.v2.txt.pdf". A null or empty file name gives "", and a null or empty extension
        /// returns the name unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            int i;

            if (String.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (String.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // Every dot in the extension is stripped, so ".pdf" and "pdf" give the same result.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // The cut is at the first dot anywhere in the string, so a dot in a folder name
                // also ends the result there.
                for (i = 0; i < fileName.Length; i++)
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
        /// Luhn validation of a number whose last digit is the check digit. Hyphens and spaces are
        /// ignored. Example: "18" gives 8*1 + 1*2 = 10, which ends in 0, so it is accepted.
        /// </summary>
        bool CheckLuhn(string strValue)
        {
            bool odd = true;
            short number;
            short evenDigit = 0;
            int i;
            short a;

            int intLen = strValue.Length;

            number = 1;

            //Fjerne bindestreker og mellomrom
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intLen = strValue.Length;

            // Walks from the rightmost digit with weights 1, 2, 1, 2 and so on. A doubled digit
            // above 9 adds a - 9, which equals the sum of its two digits (7*2 = 14 adds 5).
            for (i = intLen; i > 0; i--)
            {
                try
                {
                    // Any character that is not a single decimal digit makes Convert.ToInt16
                    // throw, and the whole number is rejected.
                    a = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * number);
                }
                catch (Exception ex)
                {
                    return false;
                }

                if (a > 9) evenDigit = (short)(evenDigit + a - 9);
                else evenDigit = (short)(a + evenDigit);

                number = (short)(number + 1);
                if (number == 3) number = 1;
            }

            // odd is always true, so the result is true exactly when the weighted sum is a
            // multiple of 10.
            return (Convert.ToString(evenDigit).EndsWith("0") == odd);
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. Weights start at 2 on the rightmost
        /// digit, because that digit moves to the second position once the check digit is added.
        /// Example: "1" gives 1*2 = 2 and 10 - 2 = 8, and CheckLuhn then accepts "18".
        /// </summary>
        string GetLuhn(string strValue)
        {
            int intLen = strValue.Length;
            short number;
            short evenDigit = 0;
            short kontrollsiffer;
            int i;
            short a = 0;
            string temp;

            number = 2;

            //Fjerne bindestreker og mellomrom
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            intLen = strValue.Length;

            for (i = intLen; i > 0; i--)
            {
                try
                {
                    a = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * number);
                }
                catch (Exception ex)
                {
                    // "E" stands in for the digit when any character is not a decimal digit.
                    return "E";
                }

                if (a > 9)
                {
                    evenDigit = (short)(evenDigit + a - 9);
                }
                else
                {
                    evenDigit = (short)(a + evenDigit);
                }

                number = (short)(number + 1);
                if (number == 3) number = 1;
            }

            // Takes the last decimal digit of the sum, and 10 minus that digit is the check digit.
            // A sum of 26 gives 6 and then 4. A sum ending in 0 gives 10, which is folded to 0. An
            // empty input has sum 0 and so yields "0".
            temp = Convert.ToString(evenDigit);
            temp = temp.Substring(temp.Length - 1, 1);
            kontrollsiffer = (short)(10 - Convert.ToInt16(temp));
            if (kontrollsiffer == 10) kontrollsiffer = 0;

            return Convert.ToString(kontrollsiffer);
        }

        /// <summary>
        /// Reorders the rows by the text in column indexColumn. It builds a buffer of new items by
        /// insertion, with O(n²) comparisons, then clears the control and adds the buffer back.
        /// indexColumn has to be a valid subitem index in every row. An empty list is left
        /// untouched.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i = listView.Items.Count;
            int j;
            int k;
            int m;
            ListViewItem[] arrItems;
            short columnCount;

            if (i >= 1)
            {
                string string1;
                string string2;
                string string3;
                int a;
                bool tryNumDouble = true;
                bool tryDateDouble = true;
                int intMembersTryDouble;
                int intMembersTryDate;
                string temp;
                int m2;

                // Buffer rows get columnCount + 1 subitems, one more than the first row has.
                // CloneListViewItem copies all but the last, so every source column fits and the
                // extra one keeps the placeholder.
                columnCount = (short)listView.Items[0].SubItems.Count;

                // Switching off the control's own sorting stops it from reordering the rows as
                // they are added back.
                listView.Sorting = SortOrder.None;

                this.Cursor = Cursors.WaitCursor;
                // "%&" marks a free buffer slot, and string3 reads it back to tell placed rows
                // from free ones.
                temp = "%&";
                arrItems = new ListViewItem[i];
                for (m = 0; m < i; m++)
                {
                    arrItems[m] = new ListViewItem();
                    arrItems[m].Text = temp;
                    for (m2 = columnCount; m2 > 0; m2--)
                    {
                        arrItems[m].SubItems.Add(temp);
                    }
                }
                intMembersTryDouble = 0;
                intMembersTryDate = 0;
				// Each source row goes in front of the first placed entry it compares below, or
				// into the first free slot. Equal values therefore keep their source order.
				for (j = 0; j < i; j++)
				{
					for (k = 0; k < i; k++)
					{
						// Swapping the operands for descending order reverses the sense of the "<
						// 0" test below without a second code path.
						if (ascending == true)
						{
							string1 = listView.Items[j].SubItems[indexColumn].Text;
							string2 = arrItems[k].SubItems[indexColumn].Text;
						}
						else
						{
							string2 = listView.Items[j].SubItems[indexColumn].Text;
							string1 = arrItems[k].SubItems[indexColumn].Text;
						}

						string3 = arrItems[k].SubItems[indexColumn].Text;

						// Numeric comparison stays on until three values fail to parse as numbers.
						// The date check below works the same way. string1 and string2 have their
						// decimal mark normalised to strDecimal.
						if (tryNumDouble == true)
						{
							try
							{
								if (strDecimal == ".") { string1 = string1.Replace(",", "."); string2 = string2.Replace(",", "."); }
								if (strDecimal == ",") { string1 = string1.Replace(".", ","); string2 = string2.Replace(".", ","); }
								// The source value is probed only at k == 0, so each row counts at
								// most once toward the failure limit. The ternary always picks the
								// source string, whichever operand holds it.
								if (k == 0)
									Convert.ToDouble(ascending ? string1 : string2);
							}
							catch (Exception ex)
							{
								intMembersTryDouble++;
								if (intMembersTryDouble > 2) tryNumDouble = false;
							}
						}

						// The number and date flags persist across rows, so once one goes off it
						// stays off for the rest of this sort.
						if (tryDateDouble == true && k == 0)
						{
							try
							{
								DateTime tempDateTime = Convert.ToDateTime(ascending ? string1 : string2);
							}
							catch (Exception ex)
							{
								intMembersTryDate++;
								if (intMembersTryDate > 2) tryDateDouble = false;
							}
						}

                        // Example: with numbers on, ascending order puts "9" before "10" because 9
                        // < 10, whereas a text compare would put "10" first.
                        if ((CompareStrings(string1, string2, tryNumDouble, tryDateDouble) < 0) && (string3 != temp))
                        {
                            // Shifts entries k to i-2 down one slot, overwriting slot i-1. Only j
                            // < i rows have been placed so far, so that last slot is still free.
                            a = i - 1;
                            if (a > k)
                            {
                                do
                                {
                                    CloneListViewItem(arrItems[a], arrItems[a - 1]);
                                    a--;
                                }
                                while (a > k);
                            }
                            CloneListViewItem(arrItems[k], listView.Items[j]);
                            // Moving k past the end stops the scan once the row is placed.
                            k = i + 1;
                        }
                        else if (string3 == temp)
                        {
                            CloneListViewItem(arrItems[k], listView.Items[j]);
                            k = i + 1;
                        }
                    }
                }
                // The buffer holds new items, not the originals, so the list is rebuilt entirely
                // from copies.
                listView.Items.Clear();

                for (m = 0; m < i; m++)
                {
                    listView.Items.Add(arrItems[m]);
                }

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies Text and the subitem texts from item2 into item1 for indices below
        /// item1.SubItems.Count - 1. If item2 has fewer subitems, the out-of-range read is
        /// swallowed and the remaining target subitems keep their old text.
        /// </summary>
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            int i;
            try
            {
                item1.Text = item2.Text;
                for (i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Numbers are compared first. If a number parse fails, dates are tried next when tryDate
        /// is set, then text.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool ok = true;

            if (tryDouble == ok)
            {
                try
                {
                    double Num1 = System.Convert.ToDouble(string1);
                    double Num2 = System.Convert.ToDouble(string2);

                    if (Num1 < Num2) return -1;
                    if (Num1 > Num2) return 1;
                    return 0;
                }
                catch (Exception ex)
                {
                }
            }

            if (tryDate == ok)
            {
                try
                {
                    DateTime DateTime1 = System.Convert.ToDateTime(string1);
                    DateTime DateTime2 = System.Convert.ToDateTime(string2);

                    if (DateTime1 < DateTime2) return -1;
                    if (DateTime1 > DateTime2) return 1;
                    return 0;
                }
                catch (Exception ex)
                {

                }
            }

            // String.Compare is culture-aware and may return any negative or positive value, not
            // just -1 or 1. Callers only test the sign.
            return (short)String.Compare(string1, string2);
        }

        /// <summary>
        /// Same comparison with the date step always off, so values are compared as numbers or as
        /// text.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return (CompareStrings(string1, string2, tryDouble, false));
        }

        /// <summary>
        /// Returns true if strCheck matches any pattern in strSubStrings, which are separated by
        /// ";" or "|". "%" on its own matches anything, "x%" is a prefix, "%x" a suffix, "%x%" a
        /// substring, and a pattern without "%" must match exactly. Example: "ABCD" against
        /// "zz|AB%" matches via "AB". Neither argument may be null, because both are trimmed first.
        /// </summary>
        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!String.IsNullOrEmpty(strSubStrings.Trim()) && !String.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();

                string[] strArray;
                int i;
                short iCount;
                int j;
                short iStart;
                int k;

                int ArrayLength = 1;

                // Counts separators to size the pattern array. The final character is not
                // examined, so a trailing separator adds no slot.
                for (j = 0; j < strSubStrings.Length - 1; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        ArrayLength++;
                    }
                }

                strArray = new string[ArrayLength];


                for (k = 0; k < strArray.Length; k++)
                {
                    strArray[k] = "";
                }


                iCount = 0;
                iStart = 0;

                // The two appended ";" ensure the last pattern is followed by a separator. The
                // split stops as soon as every slot is filled.
                strSubStrings = strSubStrings + ";;";

                for (j = 0; j < strSubStrings.Length - 1; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        strArray[iCount] = strSubStrings.Substring(iStart, j - iStart).Trim();
                        iStart = (short)(j + 1);

                        iCount++;
                        if (iCount == strArray.Length) break;
                    }
                }

                for (i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i] == "%")
                    {
                        return (true);
                    }

                    // Patterns that are empty once "%" is removed, or longer than strCheck, are
                    // skipped. A pattern with "%" only in its middle, such as "a%b", fits none of
                    // the branches and matches nothing.
                    if (strArray[i].Replace("%", "").Length > 0 && strArray[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        // All the comparisons below are ordinal and case-sensitive.
                        if (!strArray[i].Contains("%") && strArray[i] == strCheck)
                        {
                            return (true);
                        }
                        else if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%" && strArray[i].Substring(0, 1) == "%")
                        {
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 2);

                            if (strCheck.Contains(strArray[i]) || strCheck == strArray[i])
                            {
                                return (true);
                            }
                        }
                        else if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%")
                        {
                            strArray[i] = strArray[i].Substring(0, strArray[i].Length - 1);

                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string temp = strArray[i];
                                if (strCheck.Substring(0, temp.Length) == temp)
                                {
                                    return (true);
                                }
                            }
                        }
                        else if (strArray[i].Substring(0, 1) == "%")
                        {
                            strArray[i] = strArray[i].Substring(1, strArray[i].Length - 1);
                            if (strArray[i].Length <= strCheck.Length)
                            {
                                string temp = strArray[i];
                                if (strCheck.Substring(strCheck.Length - strArray[i].Length, temp.Length) == temp)
                                {
                                    return (true);
                                }
                            }
                        }
                    }
                }
            }

            return (false);
        }

        /// <summary>
        /// Builds an OCR reference from the three parts in their configured order. It pads or trims
        /// the result to the configured length, puts the last digit of that length second to last,
        /// and ends with a Luhn digit. Returns "0" when ocrUse is off.
        /// </summary>
        string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            string str = "";

            if (!ocrUse) return "0";

            // Parts are appended by their order setting, 1 then 2 then 3. A part with any other
            // order value is left out, and parts sharing a position stay in customer, bill,
            // organisation order.
            if (ocrCustomerNumberOrder == 1) str = str + customerNumber;
            if (ocrBillNumberOrder == 1) str = str + billNumber;
            if (ocrOrganisationNumberOrder == 1) str = str + organisationNumber;

            if (ocrCustomerNumberOrder == 2) str = str + customerNumber;
            if (ocrBillNumberOrder == 2) str = str + billNumber;
            if (ocrOrganisationNumberOrder == 2) str = str + organisationNumber;

            if (ocrCustomerNumberOrder == 3) str = str + customerNumber;
            if (ocrBillNumberOrder == 3) str = str + billNumber;
            if (ocrOrganisationNumberOrder == 3) str = str + organisationNumber;

            string strTemp;

            // Pads toward minimumOcrNumber with as much of fillOcrNumber as is needed and
            // available. Any gap still left is filled with zeros below.
            if (str.Length < minimumOcrNumber)
            {
                short iCount = (short)(minimumOcrNumber - str.Length);

                if (iCount > fillOcrNumber.Length) iCount = (short)(fillOcrNumber.Length);

                str = str + fillOcrNumber.Substring(0, iCount);
            }

            if (str.Length < minimumOcrNumber)
            {
                string temp;

                temp = "0000000000000000000000000000000000000000";

                // The zero source has 40 characters, so the remaining gap must not exceed 40.
                str =  str + temp.Substring(0, minimumOcrNumber - str.Length);
            }

            short i = maximumOcrNumber;

            if (str.Length > i) str = str.Substring(0, i);

            // Example: parts "123" and "4567", a minimum of 10 and an empty fill give
            // "1234567000". The length is 10, so "10" becomes "0". Dropping two characters and
            // adding it gives "123456700", and GetLuhn adds 4, giving "1234567004".
            strTemp = Convert.ToString(str.Length);
            if (strTemp.Length > 1) strTemp = strTemp.Substring(1, 1);

            // Removes two characters and adds back the length digit and the Luhn digit, so the
            // final length equals the length used for that digit. At least two characters are
            // needed here.
            str = str.Substring(0, str.Length - 2);

            str = str + strTemp;

            return str + GetLuhn(str);
        }

        /// <summary>
        /// Always removes apostrophes and asterisks. With fileName true it also removes the drive
        /// and path separators and the other characters Windows rejects in file names, so a folder
        /// path keeps its separators only when fileName is false.
        /// </summary>
        string RemoveInvalidPathChar(string path, bool fileName)
        {
            bool ok = true;

            path = path.Replace("\'", "");
            path = path.Replace("*", "");

            if (fileName == ok)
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

            return (path);
        }

        /// <summary>
        /// Returns true if path exists. Otherwise, with createPath set, it asks Yes/No, creates the
        /// folder on Yes, and returns false on No or on a failed create. Without createPath it
        /// reports an invalid path and returns false.
        /// </summary>
        bool ValidPath(string path, bool createPath)
        {
            bool ok = true;
            string strTemp;

            if (!Directory.Exists(path))
            {
                if (createPath == ok)
                {
                    // selectedLanguage picks the message text. Any code other than the four tested
                    // ones falls through to the last branch, and the dialog title comes from
                    // GetMessageTitle for the same text.
                    if (selectedLanguage == "en") strTemp = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                    else if (selectedLanguage == "no") strTemp = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    else if (selectedLanguage == "de") strTemp = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                    else if (selectedLanguage == "fi") strTemp = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                    else strTemp = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

                    if (MessageBox.Show(this, strTemp, GetMessageTitle(strTemp), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return (false);
                    }

                    try
                    {
                        Directory.CreateDirectory(path);
                        return (true);
                    }
                    catch (Exception ex)
                    {
                        if (selectedLanguage == "en") strTemp = "Could not create directory.";
                        else if (selectedLanguage == "no") strTemp = "Kunne ikke opprette mappen.";
                        else if (selectedLanguage == "de") strTemp = "Kunne ikke oprette mappe.";
                        else if (selectedLanguage == "fi") strTemp = "Hakemistoa ei voitu luoda.";
                        else strTemp = "Kunde inte skapa katalogen.";

                        MessageBox.Show(strTemp, GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return (false);
                    }
                }
                else
                {
                    if (selectedLanguage == "en") strTemp = "The path is invalid.";
                    else if (selectedLanguage == "no") strTemp = "Filbanen er ugyldig.";
                    else if (selectedLanguage == "de") strTemp = "Filstien er ugyldig.";
                    else if (selectedLanguage == "fi") strTemp = "Hakemistoa ei voitu luoda.";
                    else strTemp = "Sökvägen är ogiltig.";

                    MessageBox.Show(strTemp, GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return (false);
                }
            }


            return (true);
        }

        /// <summary>
        /// Silent counterpart of ValidPath's create step. It returns true if the folder exists or
        /// was created, and false if CreateDirectory throws for any reason.
        /// </summary>
        bool CreatePath(string path)
        {
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                    return (true);
                }
                catch (Exception ex)
                {
                    return (false);
                }
            }
            else
            {
                return (true);
            }
        }

        /// <summary>
        /// Applies the same buffered insertion sort as SortListView to the combo box's item
        /// strings, with "%&amp;" marking free slots and the same numeric detection. An empty combo
        /// box is left untouched.
        /// </summary>
        void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i = comboBox.Items.Count;
            int j;
            int k;
            int m;
            string[] arrItems;

            if (i >= 1)
            {
                string string1;
                string string2;
                string string3;
                int a;
                bool tryNumDouble = true;
                bool tryDateDouble = true;
                int intMembersTryDouble;
                int intMembersTryDate;
                string temp;

                temp = "%&";
                arrItems = new string[i];
                for (m = 0; m < i; m++)
                {
                    arrItems[m] = temp;
                }

                intMembersTryDouble = 0;
                intMembersTryDate = 0;
                for (j = 0; j < i; j++)
                {
                    for (k = 0; k < i; k++)
                    {
                        if (ascending == true)
                        {
                            string1 = comboBox.Items[j].ToString();
                            string2 = arrItems[k];
                        }
                        else
                        {
                            string2 = comboBox.Items[j].ToString();
                            string1 = arrItems[k];
                        }

                        string3 = arrItems[k];

                        if (tryNumDouble == true)
                        {
                            try
                            {
                                if (strDecimal == ".") { string1 = string1.Replace(",", "."); string2 = string2.Replace(",", "."); }
                                if (strDecimal == ",") { string1 = string1.Replace(".", ","); string2 = string2.Replace(".", ","); }
                                if (k == 0)
                                    Convert.ToDouble(ascending ? string1 : string2);
                            }
                            catch (Exception ex)
                            {
                                intMembersTryDouble++;
                                if (intMembersTryDouble > 2) tryNumDouble = false;
                            }
                        }

                        if (tryDateDouble == true)
                        {
                            try
                            {
                                DateTime tempDateTime = Convert.ToDateTime(string1);
                            }
                            catch (Exception ex)
                            {
                                intMembersTryDate++;
                                if (intMembersTryDate > 2) tryDateDouble = false;
                            }
                        }


                        // This matches SortListView without the date compare, and works on the item
                        // strings, so any non-string combo items come back as their ToString text.
                        if (CompareStrings(string1, string2, tryNumDouble) < 0 && string3 != temp)
                        {
                            a = i - 1;
                            if (a > k)
                            {
                                do
                                {
                                    arrItems[a] = arrItems[a - 1];
                                    a--;
                                }
                                while (a > k);
                            }
                            arrItems[k] = comboBox.Items[j].ToString();
                            k = i + 1;

                        }
                        else if (string3 == temp)
                        {
                            arrItems[k] = comboBox.Items[j].ToString();
                            k = i + 1;
                        }
                    }
                }
                // The combo box is cleared before the sorted strings go in, so the item count
                // stays i.
                comboBox.Items.Clear();

                for (m = 0; m < i; m++)
                {
                    comboBox.Items.Add(arrItems[m]);
                }
            }
        }

        /// <summary>
        /// Counts single-character occurrences of divider in the trimmed phrase and adds one. An
        /// empty phrase gives 1, "a;;b" gives 3, and a divider longer than one character never
        /// matches, so the result is 1.
        /// </summary>
        int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int i;
            int len = phrase.Length;
            int count;

            count = 0;
            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    count++;
                }
            }

            return count + 1;
        }

        /// <summary>
        /// Counts spaces plus one in the trimmed phrase, and an empty phrase gives 0. Runs of
        /// spaces each count, so "a  b" gives 3.
        /// </summary>
        int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "") return 0;

            int i;
            int len = phrase.Length;
            int count;

            count = 0;
            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    count++;
                }
            }

            return count + 1;
        }

        /// <summary>
        /// The result length always equals CountWords for the same divider. Entries are
        /// trimmed.
        /// </summary>
        string[] GetWords(string phrase, string divider)
        {
            // Example with ";": "a; b;c" gives "a", "b" and "c". A trailing divider gives a final
            // empty entry, so "a;" gives "a" and "".
            phrase = phrase.Trim();

            string[] result;
            int i;
            int start;
            int count;
            int index;
            int j;
            short wordCount;

            wordCount = (short)CountWords(phrase, divider);
            if (wordCount == 0)
            {
                string[] tempResult;

                tempResult = new string[1];
                tempResult[0] = "";

                return tempResult;
            }
            result = new string[wordCount];
            for (j = 0; j < result.Length; j++)
            {
                result[j] = "";
            }

            count = -1;
            start = 0;
            index = 0;
            for (i = 0; i < phrase.Length; i++)
            {
                // count starts at -1 after each divider and is raised on every character, so at
                // the next divider it equals the length of the word since start.
                count++;

                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (count >= 0)
                    {
                        result[index] = phrase.Substring(start, count);
                        result[index] = result[index].Trim();
                        index++;
                    }
                    if (index == CountWords(phrase, divider)) return result;
                    start = i + 1;
                    count = -1;
                }
            }
            if (phrase.Length > 0)
            {
                result[index] = phrase.Substring(start, count + 1).Trim();
            }

            return result;
        }

        /// <summary>
        /// Splits on spaces without trimming entries. Runs of spaces produce no empty entries, and
        /// a blank phrase gives an empty array.
        /// </summary>
        string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "") return new string[0];

            string[] result;
            int i;
            int start;
            int count;
            int index;

            result = new string[CountWords(phrase)];

            count = 0;
            start = 0;
            index = 0;
            // The scan starts at 1 because a trimmed phrase cannot begin with a space.
            for (i = 1; i < phrase.Length; i++)
            {
                count++;
                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // count is 0 right after another space, so a run of spaces adds no entry.
                    // Array.Resize then drops the unused slots, so "a  b" becomes "a" and "b"
                    // rather than three slots.
                    if (count != 0)
                    {
                        result[index] = phrase.Substring(start, count);
                        index++;
                    }
                    if (index == CountWords(phrase)) return result;
                    start = i + 1;
                    count = -1;
                }
            }
            result[index] = phrase.Substring(start, count + 1);
            Array.Resize(ref result, index + 1);

            return result;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {
            if (i == (short)0) return UserAccess.None;
            if (i == (short)1) return UserAccess.Limited;
            if (i == (short)2) return UserAccess.Full;
            else MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Counts ";" plus one in the trimmed phrase, so an empty phrase gives 1 and "a;b" gives 2.
        /// </summary>
        int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int i;
            int len = phrase.Length;
            int count;

            count = 0;
            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    count++;
                }
            }

            return count + 1;
        }

        /// <summary>
        /// This splits on ";" and trims each entry. A blank input gives an empty array.
        /// </summary>
        string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "") return new string[0];

            string[] result;
            int i;
            int start;
            int count;
            int index;

            result = new string[CountServerStrings(phrase)];

            count = 0;
            start = 0;
            index = 0;
            // count equals the characters since start when a ";" is reached. Adjacent separators
            // keep an empty entry, so "a;;b" gives "a", "" and "b".
            for (i = 1; i < phrase.Length; i++)
            {
                count++;
                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (count >= 0)
                    {
                        result[index] = phrase.Substring(start, count);
                        result[index] = result[index].Trim();
                        index++;
                    }
                    if (index == CountServerStrings(phrase)) return result;
                    start = i + 1;
                    count = -1;
                }
            }
            result[index] = phrase.Substring(start, count + 1).Trim();

            return result;
        }
    }
}
