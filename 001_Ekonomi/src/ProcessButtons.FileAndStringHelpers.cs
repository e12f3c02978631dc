/*
 * Shared helpers for the ProcessButtons form: checks of binary file headers, saving file settings,
 * file-name and path handling, Luhn check digits, OCR reference building, wildcard matching, word
 * splitting and sorting of ListView and ComboBox contents. Both sort methods build a new ordered
 * buffer by insertion and ask CompareStrings to rank each pair, trying numbers before text.
 * CreateOCR joins the bill fields, pads or cuts them, writes a length digit and appends GetLuhn's
 * check digit. These helpers read form fields such as strDecimal, selectedLanguage, mainDirectory
 * and the ocr* settings, so the results depend on how those are set at the time of the call.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
	public partial class ProcessButtons : Form
		{
		#region File
		/// <summary>
		/// Opens the file read-only and reports whether its first length-prefixed string is exactly
		/// "Users". A missing file, unreadable file or short file gives false rather than an
		/// exception.
		/// </summary>
		private bool LoadUsersTest(string fileName)
			{
			FileStream fStream = null;
			
			try
				{
				fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader reader = new BinaryReader(fStream);

				if (reader.ReadString() != "Users")
					{
					fStream.Close();
					return false;
					}
				else
					{
					fStream.Close();
					return true;
					}
				}
			catch(Exception)
				{
				// fStream is still null when the FileStream constructor itself threw, so Close is
				// guarded by its own empty catch.
				try
					{
					fStream.Close();
					}
				catch(Exception)
					{
					}

				return false;
				}
			}

		/// <summary>
		/// Like LoadUsersTest, but only the first 8 characters of the leading string must be
		/// "Settings", so text may follow it. A leading string shorter than 8 makes Substring
		/// throw, and the catch turns that into false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
			{
			FileStream fStream = null;
			
			try
				{
				fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader reader = new BinaryReader(fStream);

				if (reader.ReadString().Substring(0, 8) != "Settings")
					{
					fStream.Close();
					return false;
					}
				else
					{
					fStream.Close();
					return true;
					}
				}
			catch(Exception)
				{
				try
					{
					fStream.Close();
					}
				catch(Exception)
					{
					}

				return false;
				}
			}

		private bool LoadFileSettings()
			{
			return true;
			}

		/// <summary>
		/// Overwrites Ekonomi.bin in mainDirectory, because FileMode.Create truncates an existing
		/// file. An exception while opening the file is outside the try and reaches the caller. A
		/// failed write returns false.
		/// </summary>
		private bool SaveFileSettings()
			{
			FileStream fStream = new FileStream(mainDirectory+"Ekonomi.bin", FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fStream);

			try
				{
				// Record order is the advanced flag as text ("True" or "False") and then the file
				// name, so any reader must read two strings in that order.
				writer.Write(useAdvancedFileSettings.ToString());
				writer.Write(fileNameFileSettings);
				}
			catch(Exception)
				{
				return false;
				}
	
			fStream.Close();
			return true;
			}
		#endregion

		#region String
		/// <summary>
		/// Returns "" for a null or empty name and the name unchanged for an empty extension.
		/// Example: "report.tar.gz" with ".txt" gives "report.txt" when removeOtherExtensions is
		/// true, and "report.tar.gz.txt" when it is false.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
			{
			if (String.IsNullOrEmpty(fileName))
				{
				return "";
				}

			if (String.IsNullOrEmpty(extension))
				{
				return fileName;
				}
			else
				{
				// Every dot is removed, so ".txt" and "txt" give the same result and only the one
				// dot added at the end remains.
				extension = extension.Replace(".", "");
				}

			if (removeOtherExtensions == true)
				{
				// Cuts at the first dot, which also drops everything after it when the name has
				// several dots.
				for (int i = 0 ; i < fileName.Length; i++)
					{
					if (fileName.Substring(i, 1) == ".")
						{
						fileName = fileName.Substring(0, i);
						break;
						}
					}
				}

			return fileName+"."+extension;
			}

		/// <summary>
		/// Validates a number whose last digit is a Luhn check digit, after dashes and spaces are
		/// removed. Digits are weighted 1,2,1,2… from the right and products above 9 lose 9.
		/// Example: "79927398713" sums to 70, which ends in 0, so it is valid. An empty string sums
		/// to 0 and passes.
		/// </summary>
		private bool CheckLuhn(string strValue)
			{
			short exponent = 1;
			short intSum = 0;
			short intLuhnNum = 0;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int intLength = strValue.Length;

			for (int i = intLength; i > 0; i--)
				{
				try
					{
					// Any character that is not a digit makes Convert.ToInt16 throw, and the
					// method returns false.
					intLuhnNum = (short)((Convert.ToInt16(strValue.Substring(i - 1, 1))) * exponent);
					}
				catch (Exception)
					{
					return false;
					}

				if (intLuhnNum > 9)
					{
					intSum = (short)(intSum + intLuhnNum - 9);
					}
				else
					{
					intSum = ((short)(intLuhnNum + intSum));
					}

				exponent = (short)(exponent + 1);

				if (exponent == 3)
					{
					exponent = 1;
					}
				}

			return  (Convert.ToString(intSum)).EndsWith("0");
			}

		/// <summary>
		/// Computes the check digit to append to strValue, or "E" when a character is not a digit.
		/// Weighting starts at 2 on the rightmost digit because that digit moves one step left once
		/// the check digit is added.
		/// </summary>
		private string GetLuhn(string strValue)
			{
			short exponent = 2;
			short intSum = 0;
			short intLuhnNum = 0;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int intLength = strValue.Length;

			for (int i = intLength; i > 0; i--)
				{
				try
					{
					intLuhnNum = ((short)((Convert.ToInt16(strValue.Substring(i - 1, 1))) * exponent));
					}
				catch (Exception)
					{
					return "E";
					}

				if (intLuhnNum > 9)
					{
					intSum = (short)(intSum + intLuhnNum - 9);
					}
				else
					{
					intSum = ((short)(intLuhnNum + intSum));
					}

				exponent = (short)(exponent + 1);

				if (exponent == 3)
					{
					exponent = 1;
					}
				}

			// Check digit is 10 minus the last digit of the sum, with 10 turned into 0. Example:
			// "7992739871" sums to 67, so 10 − 7 gives "3".
			string stringIntSum = Convert.ToString(intSum);
			string stringFirstSum = stringIntSum.Substring(stringIntSum.Length - 1, 1);
			intSum = (short)(10 - Convert.ToInt16(stringFirstSum));

			if (intSum == 10)
				{
				intSum = 0;
				}

			return Convert.ToString(intSum);
			}

		/// <summary>
		/// Sorts the rows by column indexColumn with an insertion sort into a buffer of new items,
		/// then replaces the list's items with that buffer. Equal values keep their original order
		/// because only a strictly smaller result moves a row ahead. An empty list is left
		/// untouched.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
			{
			ListViewItem[] item;

			int itemCount = listView.Items.Count;

			if (itemCount >= 1)
				{
				int i, j, k, num;

				string string1;
				string string2;
				// Sentinel text marking a buffer slot that has not yet been filled.
				string compareString = "%&";
				bool tryDouble = true;
				bool tryDate = true;
				int doubleResult = 0;
				int dateResult = 0;

				// The number of cells is taken from the first row, so each buffer item gets one
				// Text cell plus columnCount sub-items.
				short columnCount = (short)listView.Items[0].SubItems.Count;

				// Turns off the control's own sorting so that re-adding the items does not reorder
				// them again.
				listView.Sorting = SortOrder.None;
				this.Cursor = Cursors.WaitCursor;
				
				item = new ListViewItem[itemCount];

				for (i = 0; i < itemCount; i++)
					{
					item[i] = new ListViewItem();
					item[i].Text = compareString;

					for (j = columnCount; j > 0; j--)
						{
						item[i].SubItems.Add(compareString);
						}
					}

				// Example, ascending, values 3, 1, 2: 3 fills empty slot 0; 1 ranks before 3, so 3
				// shifts down to give [1,3]; 2 passes 1, ranks before 3 and gives [1,2,3].
				for (i = 0; i < itemCount; i++)
					{
					for (num = 0; num < itemCount; num++)
						{
						// For descending order the operands are swapped, so a buffer value smaller
						// than the row's value makes the row go in front of it.
						if (ascending == true)
							{
							string1 = listView.Items[i].SubItems[indexColumn].Text;
							string2 = item[num].SubItems[indexColumn].Text;
							}
						else
							{
							string1 = item[num].SubItems[indexColumn].Text;
							string2 = listView.Items[i].SubItems[indexColumn].Text;
							}

						// After three values fail to parse as a number, numeric comparison is
						// turned off for the rest of the sort. Dates get the same treatment below.
						// The decimal separator in string1 and string2 is switched to strDecimal
						// before the parse attempt.
						if (tryDouble == true)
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

								// The test parse runs only at num == 0, on the source row's value,
								// so each row counts at most once toward the three failures.
								if (num == 0)
									Convert.ToDouble(ascending ? string1 : string2);
								}
							catch(Exception)
								{
								doubleResult = doubleResult + 1;

								if (doubleResult > 2)
									{
									tryDouble = false;
									}
								}
							}

						if (tryDate == true && num == 0)
							{
							try
								{
								DateTime tryDateTime = Convert.ToDateTime(ascending ? string1 : string2);
								}
							catch(Exception)
								{
								dateResult = dateResult + 1;

								if (dateResult > 2)
									{
									tryDate = false;
									}
								}
							}

						// A row goes ahead of the first occupied slot it ranks before, after the
						// entries from that slot on are shifted down by one. Otherwise it fills
						// the first empty slot.
						if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 && item[num].SubItems[indexColumn].Text != compareString)
							{
							for (k = itemCount - 1; k > num; k--)
								{
								CloneListViewItem(item[k], item[k - 1]);
								}

							CloneListViewItem(item[num], listView.Items[i]);

							// Setting num past itemCount ends the inner scan once the row has been
							// placed.
							num = itemCount + 1;
							}
						else if (item[num].SubItems[indexColumn].Text == compareString)
							{
							CloneListViewItem(item[num], listView.Items[i]);
							num = itemCount + 1;
							}
						}
					}

				listView.Items.Clear();

				for (i = 0; i < itemCount; i++)
					{
					listView.Items.Add(item[i]);
					}

				this.Cursor = Cursors.Default;
				}
			}

		/// <summary>
		/// Copies item2's text and cells into item1, using item1's cell count minus one as the
		/// number of cells. Any exception, such as item2 having fewer cells, is swallowed and
		/// leaves item1 partly copied.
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
			catch(Exception)
				{
				}
			}

		/// <summary>
		/// Numbers are compared first, then dates, then ordinal text. If a number parse fails, dates are
		/// tried next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
			{
			if (tryDouble == true)
				{
				try
					{
					double dValue = Convert.ToDouble(string1);
					double sValue = Convert.ToDouble(string2);

					if (dValue < sValue)
						{
						return -1;
						}
					else if (dValue > sValue)
						{
						return 1;
						}
					else
						{
						return 0;
						}
					}
				catch(Exception)
					{
					}
				}

			if (tryDate == true)
				{
				try
					{
					DateTime dDate = Convert.ToDateTime(string1);
					DateTime sDate = Convert.ToDateTime(string2);

					if (dDate < sDate)
						{
						return -1;
						}
					else if (dDate > sDate)
						{
						return 1;
						}
					else
						{
						return 0;
						}
					}
				catch(Exception)
					{
					}
				}

			// String.Compare without a comparison type uses the current culture. Callers only test
			// whether the result is negative.
			return (short)String.Compare(string1, string2);
			}

		/// <summary>
		/// Never tries dates, so values are ranked as numbers when both parse and otherwise as
		/// text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
			{
			return CompareStrings(string1, string2, tryDouble, false);
			}

		/// <summary>
		/// Matches strCheck against patterns separated by ';' or '|', each trimmed. A lone "%"
		/// matches anything, "%x%" means contains, "x%" means starts with, "%x" means ends with,
		/// and no "%" means an exact match. Comparisons are case-sensitive. Returns false when
		/// either string is blank, and a "%" in the middle of a pattern never matches.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
			{
			if (!String.IsNullOrEmpty(strSubStrings.Trim()) && !String.IsNullOrEmpty(strCheck.Trim()))
				{
				int i;
				int k;
				int j;
				int intFirstChar;
				int intSize;

				short intNumberOfStrings;
				strCheck = strCheck.Trim();

				string[] strCheckList;

				intNumberOfStrings = 1;

				// The last character is not counted, so a trailing separator does not add an empty
				// pattern. Example: "ab%;%yz|x" has separators at 3 and 7, giving 3 patterns.
				for (j = 0; j < strSubStrings.Length - 1; j++)
					{
					if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
						{
						intNumberOfStrings = (short)(intNumberOfStrings + 1);
						}
					}

				strCheckList = new string[intNumberOfStrings];

				for (intSize = 0; intSize < strCheckList.Length; intSize++)
					{
					strCheckList[intSize] = "";
					}
				
				i = 0;
				intFirstChar = 0;

				// The appended separators ensure the final pattern is closed by a separator during
				// extraction.
				strSubStrings = strSubStrings+";;";

				for (j = 0; j < strSubStrings.Length - 1; j++)
					{
					if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
						{
						//Remove unneccessary spaces in front and in back of the string
						intSize = j - intFirstChar;

						strCheckList[i] = strSubStrings.Substring(intFirstChar, intSize).Trim();

						intFirstChar = j + 1;
						i = i + 1;

						if (i == strCheckList.Length)
							{
							break;
							}
						}
					}

				for (k = 0; k < strCheckList.Length; k++)
					{
					if (strCheckList[k] == "%")
						{
						return true;
						}

					// A pattern longer than strCheck, not counting its wildcards, cannot match and
					// is skipped.
					if (strCheckList[k].Replace("%", "").Length > 0)
						{
						if (strCheckList[k].Replace("%", "").Length <= strCheck.Length)
							{
							if (strCheckList[k].Contains("%") == false)
								{
								if (strCheckList[k] == strCheck)
									{
									return true;
									}
								}
							else
								{
								//Contains % but is not just %
								if (strCheckList[k].Substring(strCheckList[k].Length-1, 1) == "%" && strCheckList[k].Substring(0, 1) == "%")
									{
									//Check all
									strCheckList[k] = strCheckList[k].Substring(1, strCheckList[k].Length - 2);

									if (strCheck.Contains(strCheckList[k]) || strCheck == strCheckList[k])
										{
										return true;
										}
									}
								else if (strCheckList[k].Substring(strCheckList[k].Length-1, 1) == "%")
									{
									//Check all letters up until %
									strCheckList[k] = strCheckList[k].Substring(0, strCheckList[k].Length - 1);

									if (strCheckList[k].Length <= strCheck.Length)
										{
										string strCheckKString = strCheckList[k];

										if (strCheck.Substring(0, strCheckKString.Length) == strCheckKString)
											{
											return true;
											}
										}
									}
								else if (strCheckList[k].Substring(0, 1) == "%")
									{
									//Check all letters from % to end
									strCheckList[k] = strCheckList[k].Substring(1, strCheckList[k].Length - 1);

									if (strCheckList[k].Length <= strCheck.Length)
										{
										string strCheckKString = strCheckList[k];

										if (strCheck.Substring(strCheck.Length - strCheckList[k].Length, strCheckKString.Length) == strCheckKString)
											{
											return true;
											}
										}
									}
								}
							}
						}
					}

				return false;
				}
			else
				{
				return false;
				}
			}
		#endregion

		#region OCR
		/// <summary>
		/// Returns "0" when OCR is turned off. Otherwise it joins the fields whose order is 1, 2 or
		/// 3, pads the result to minimumOcrNumber, cuts it to maximumOcrNumber, overwrites the last
		/// two characters with a length digit and a Luhn digit, and so keeps the length. The padded
		/// string must be at least two characters long.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
			{
			if (ocrUse == false)
				{
				return "0";
				}

			string strOcr = "";

			// Fields are added in order 1, then 2, then 3. A field with another order value is
			// left out, and fields sharing an order are added customer, bill, organisation.
			if (ocrCustomerNumberOrder == 1)
				{
				strOcr = strOcr + customerNumber;
				}
				
			if (ocrBillNumberOrder == 1)
				{
				strOcr = strOcr + billNumber;
				}
				
			if (ocrOrganisationNumberOrder == 1)
				{
				strOcr = strOcr + organisationNumber;
				}

			if (ocrCustomerNumberOrder == 2)
				{
				strOcr = strOcr + customerNumber;
				}
				
			if (ocrBillNumberOrder == 2)
				{
				strOcr = strOcr + billNumber;
				}
				
			if (ocrOrganisationNumberOrder == 2)
				{
				strOcr = strOcr + organisationNumber;
				}

			if (ocrCustomerNumberOrder == 3)
				{
				strOcr = strOcr + customerNumber;
				}
				
			if (ocrBillNumberOrder == 3)
				{
				strOcr = strOcr + billNumber;
				}
				
			if (ocrOrganisationNumberOrder == 3)
				{
				strOcr = strOcr + organisationNumber;
				}

			// Padding uses fillOcrNumber's leading characters first and then zeros. Example:
			// "1234567" with minimum 10 and fill "99" becomes "123456799" and then "1234567990".
			if (strOcr.Length < minimumOcrNumber)
				{
				short fillNumber = (short)(minimumOcrNumber - strOcr.Length);

				if (fillNumber > fillOcrNumber.Length)
					{
					fillNumber = (short)(fillOcrNumber.Length);
					}

				strOcr = strOcr + fillOcrNumber.Substring(0, fillNumber);
				}

			if (strOcr.Length < minimumOcrNumber)
				{
				string zero = "0000000000000000000000000000000000000000";

				strOcr = strOcr + zero.Substring(0, minimumOcrNumber - strOcr.Length);
				}
				
			short shortMaxString = maximumOcrNumber;
			if (strOcr.Length > shortMaxString)
				{
				strOcr = strOcr.Substring(0, shortMaxString);
				}

			// For a length of 10 to 99 this is the ones digit. Example: "1234567990" has length
			// 10, so it becomes "12345679" + "0" + the check digit 5, which is "1234567905".
			string strShort = Convert.ToString(strOcr.Length);
			if (strShort.Length > 1)
				{
				strShort = strShort.Substring(1, 1);
				}

			strOcr = strOcr.Substring(0, strOcr.Length - 2);
			strOcr = strOcr + strShort;

			// GetLuhn returns "E" if any field contains a character that is not a digit.
			return strOcr + GetLuhn(strOcr);
			}
		#endregion

		#region Path
		/// <summary>
		/// Always strips ' and *. With fileName set it also strips separators and other characters
		/// not allowed in a file name, so the result can be used as a single name.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
			{
			path = path.Replace("'", "");
			path = path.Replace("*", "");

			if (fileName == true)
				{
				path = path.Replace(":", "");
				path = path.Replace(@"\", "");
				path = path.Replace("/", "");
				path = path.Replace(@"/", "");
				path = path.Replace("?", "");
				path = path.Replace("\"", "");
				path = path.Replace(">", "");
				path = path.Replace("<", "");
				path = path.Replace("|", "");
				}

			return path;
			}

		/// <summary>
		/// Returns true for an existing directory. With createPath set, it asks the user in
		/// selectedLanguage and creates the directory on Yes. Otherwise it shows an invalid-path
		/// message and returns false.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
			{
			if (Directory.Exists(path))
				{
				return true;
				}

			if (createPath == true)
				{
				string stringMessage;

				// Unlisted language codes fall through to the final else branch.
				if (selectedLanguage == "en")
					{
					stringMessage = "The specified directory '"+path+" does not exist. Do you want to create this directory?";
					}
				else if (selectedLanguage == "no")
					{
					stringMessage = "Den angitte mappen '"+path+"' eksisterer ikke. Ønsker du å lage denne mappen?";
					}
				else if (selectedLanguage == "de")
					{
					stringMessage = "Den angivne mappe '"+path+"' eksisterer ikke. Vil du oprette denne mappe?";
					}
				else if (selectedLanguage == "fi")
					{
					stringMessage = "Määritettyä hakemistoa '"+path+"' ei ole olemassa. Haluatko luoda tämän hakemiston?";
					}
				else
					{
					stringMessage = "Den angivna katalogen '"+path+"' existerar inte. Vill du skapa denna katalog?";
					}

				if (MessageBox.Show(this, stringMessage, GetMessageTitle(stringMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
					return false;
					}

				try
					{
					Directory.CreateDirectory(path);
					return true;
					}
				catch(Exception)
					{
					string stringMessageNew;

					if (selectedLanguage == "en")
						{
						stringMessageNew = "Could not create directory.";
						}
					else if (selectedLanguage == "no")
						{
						stringMessageNew = "Kunne ikke opprette mappen.";
						}
					else if (selectedLanguage == "de")
						{
						stringMessageNew = "Kunne ikke oprette mappe.";
						}
					else if (selectedLanguage == "fi")
						{
						stringMessageNew = "Hakemistoa ei voitu luoda.";
						}
					else
						{
						stringMessageNew = "Kunde inte skapa katalogen.";
						}

					MessageBox.Show(stringMessageNew, GetMessageTitle(stringMessageNew), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
					}
				}
			else
				{
				string stringMessage2;

				if (selectedLanguage == "en")
					{
					stringMessage2 = "The path is invalid.";
					}
				else if (selectedLanguage == "no")
					{
					stringMessage2 = "Filbanen er ugyldig.";
					}
				else if (selectedLanguage == "de")
					{
					stringMessage2 = "Filstien er ugyldig.";
					}
				else if (selectedLanguage == "fi")
					{
					stringMessage2 = "Hakemistoa ei voitu luoda.";
					}
				else
					{
					stringMessage2 = "Sökvägen är ogiltig.";
					}

				MessageBox.Show(stringMessage2, GetMessageTitle(stringMessage2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
				}
			}

		/// <summary>
		/// Creates the directory without any prompt. Returns false on any exception.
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
			catch(Exception)
				{
				return false;
				}
			}
		#endregion

		#region System
		/// <summary>
		/// Sorts the items with the same buffer insertion as SortListView. The items are added back
		/// as their ToString text, so the original item objects are replaced by strings.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
			{
			var string1 = "";
			var string2 = "";

			int itemCount = comboBox.Items.Count;

			if (itemCount >= 1)
				{
				int i = 0;
				int j = 0;
				int k = 0;

				string[] arrOwnerList = new string[itemCount];
				string compareString = "%&";

				var tryDouble = true;
				var tryDate = true;
				int doubleResult = 0;
				int dateResult = 0;

				for (j = 0; j < itemCount; j++)
					{
					arrOwnerList[j] = compareString;
					}

				for (k = 0; k < comboBox.Items.Count; k++)
					{
					for (j = 0; j < itemCount; j++)
						{
						if (ascending == true)
							{
							string1 = comboBox.Items[k].ToString();
							string2 = arrOwnerList[j];
							}
						else
							{
							string1 = arrOwnerList[j];
							string2 = comboBox.Items[k].ToString();
							}

						var thisString = arrOwnerList[j];

						if (tryDouble == true)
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

								if (j == 0)
									Convert.ToDouble(ascending ? string1 : string2);
								}
							catch(Exception)
								{
								doubleResult = doubleResult + 1;

								if (doubleResult > 2)
									{
									tryDouble = false;
									}
								}
							}

						if (tryDate == true)
							{
							try
								{
								DateTime tryDateTime = Convert.ToDateTime(string1);
								}
							catch(Exception)
								{
								dateResult = dateResult + 1;

								if (dateResult > 2)
									{
									tryDate = false;
									}
								}
							}

						// The three-argument overload is used here, so dates do not affect the
						// order.
						if (CompareStrings(string1, string2, tryDouble) < 0 && thisString != compareString)
							{
							for (i = itemCount - 1; i > j; i--)
								{
								arrOwnerList[i] = arrOwnerList[i - 1];
								}

							arrOwnerList[j] = comboBox.Items[k].ToString();

							j = itemCount + 1;
							}
						else if (thisString == compareString)
							{
							arrOwnerList[j] = comboBox.Items[k].ToString();
							j = itemCount + 1;
							}
						}
					}

				comboBox.Items.Clear();

				for (i = 0; i < itemCount; i++)
					{
					comboBox.Items.Add(arrOwnerList[i]);
					}
				}
			}

		/// <summary>
		/// Returns the number of divider matches plus one, so a blank phrase gives 1. Only a
		/// one-character divider can match. Example: "a,b,,c" with "," gives 4.
		/// </summary>
		private int CountWords(string phrase, string divider)
			{
			phrase = phrase.Trim();
			int i;
			int intWords;
			int intLength = phrase.Length;
			intWords = 0;

			for (i = 0; i < intLength; i++)
				{
				if (phrase.Substring(i, 1) == divider)
					{
					intWords = intWords + 1;
					}
				}

			return intWords + 1;
			}

		/// <summary>
		/// Counts each space, so a run of spaces counts more than once and the result can be higher
		/// than the number of real words. A blank phrase gives 0.
		/// </summary>
		private int CountWords(string phrase)
			{
			phrase = phrase.Trim();

			if (phrase == "")
				{
				return 0;
				}

			int i;
			int intWords;
			int intLength = phrase.Length;
			intWords = 0;

			for (i = 0; i < intLength; i++)
				{
				if (phrase.Substring(i, 1) == " ")
					{
					intWords = intWords + 1;
					}
				}

			return intWords + 1;
			}

		/// <summary>
		/// Splits on divider and trims each piece, keeping empty pieces. Example: "a, b,,c" gives
		/// ["a","b","","c"], and "a," gives ["a",""]. A blank phrase gives [""].
		/// </summary>
		private string[] GetWords(string phrase, string divider)
			{
			phrase = phrase.Trim();

			short intWords = (short)CountWords(phrase, divider);

			if (intWords == 0)
				{
				string[] arrWords2 = new string[1];
				
				arrWords2[0] = "";

				return arrWords2;
				}

			string[] arrWords = new string[intWords];

			for (int j = 0; j < arrWords.Length; j++)
				{
				arrWords[j] = "";
				}

			int i = -1;
			int intStart = 0;
			int intNumber = 0;

			for (int k = 0; k < phrase.Length; k++)
				{
				i = i + 1;

				if (phrase.Substring(k, 1).Contains(divider) == true)
					{
					if (i >= 0)
						{
						arrWords[intNumber] = phrase.Substring(intStart, i);
						arrWords[intNumber] = arrWords[intNumber].Trim();

						intNumber = intNumber + 1;
						}

					if (intNumber == CountWords(phrase, divider))
						{
						return arrWords;
						}

					intStart = k + 1;
					i = -1;
					}
				}		

			// The text after the last divider becomes the final entry, and it is "" when the
			// phrase ends with the divider.
			if (phrase.Length > 0)
				{
				arrWords[intNumber] = phrase.Substring(intStart, i + 1).Trim();
				}

			return arrWords;
			}

		/// <summary>
		/// This splits on single spaces and returns an empty array for blank input. Runs of spaces
		/// produce no empty entries.
		/// </summary>
		private string[] GetWords(string phrase)
			{
			phrase = phrase.Trim();

			if (phrase == "")
				{
				string[] strEmpty = new string[0];
				return strEmpty;
				}

			int i, j, k;

			string[] arrWords = new string[CountWords(phrase)];

			i = 0;
			int start = 0;
			k = 0;

			// Starts at 1 because a trimmed phrase cannot begin with a space.
			for (j = 1; j < phrase.Length; j++)
				{
				i = i + 1;

				if (phrase.Substring(j, 1).Contains(" ") == true)
					{
					if (i != 0)
						{
						arrWords[k] = phrase.Substring(start, i);
						k = k + 1;
						}

					if (k == CountWords(phrase))
						{
						return arrWords;
						}

					start = j + 1;
					i = -1;
					}
				}		

			arrWords[k] = phrase.Substring(start, i + 1);
			// CountWords overcounts runs of spaces, so the array is cut down to the entries
			// actually filled.
			Array.Resize(ref arrWords, k + 1);

			return arrWords;
			}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
		/// returns None.
		/// </summary>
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
			else
				{
				MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return UserAccess.None;
				}
			}
		#endregion

		#region Server
		/// <summary>
		/// Returns the number of semicolons plus one, after trimming.
		/// </summary>
		private int CountServerStrings(string phrase)
			{
			phrase = phrase.Trim();
			int i;
			int intWords;
			int intLength = phrase.Length;
			intWords = 0;

			for (i = 0; i < intLength; i++)
				{
				if (phrase.Substring(i, 1) == ";")
					{
					intWords = intWords + 1;
					}
				}

			return intWords + 1;
			}

		/// <summary>
		/// Splits a trimmed phrase on ';' and trims each entry, keeping empty entries between
		/// adjacent semicolons. A blank phrase gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
			{
			phrase = phrase.Trim();

			if (phrase.Trim() == "")
				{
				string[] strEmpty = new string[0];
				return strEmpty;
				}

			int i, j, k;

			string[] arrWords = new string[CountServerStrings(phrase)];
			
			k = 0;
			int start = 0;
			i = 0;

			for (j = 1; j < phrase.Length; j++)
				{
				k = k + 1;

				if (phrase.Substring(j, 1).Contains(";") == true)
					{
					if (k >= 0)
						{
						arrWords[i] = phrase.Substring(start, k);
						arrWords[i] = arrWords[i].Trim();

						i = i + 1;
						}

					if (i == CountServerStrings(phrase))
						{
						return arrWords;
						}

					start = j + 1;
					k = -1;
					}
				}

			arrWords[i] = phrase.Substring(start, k + 1).Trim();

			return arrWords;
			}
		#endregion
		}
	}
