/*
 * Provides helpers for a Windows Forms dialog: checking binary files for an expected header
 * string, writing two settings values to Ekonomi.bin, and string utilities for extensions, path
 * characters, wildcard lists and word splitting. CreateOCR builds a reference number from
 * customer, bill and organisation numbers in the order held by the ocr fields, pads or cuts it,
 * embeds a length digit and appends a check digit from GetLuhn, which CheckLuhn can verify.
 * SortListView and SortComboBox insertion-sort their controls through CompareStrings, choosing
 * numeric, date or text order and using strDecimal to normalise separators. ValidPath and
 * CreatePath make sure a directory exists, and ValidPath prompts in the language given by
 * selectedLanguage.
 */
namespace Ekonomi
{
	using System;
	using System.CodeDom.Compiler;
	using System.IO;
	using System.Resources;
	using System.Windows.Forms;

	public partial class Comments : Form
	{
		public string selectedLanguage;
		/// <summary>
		/// Decimal separator that the sorts rewrite values to: "." turns commas into dots, ","
		/// turns dots into commas, and any other value leaves the text unchanged.
		/// </summary>
		public string strDecimal;
		/// <summary>
		/// Joined to "Ekonomi.bin" by plain concatenation, so it needs a trailing directory
		/// separator.
		/// </summary>
		public string mainDirectory;

		/// <summary>
		/// SaveFileSettings writes this as "True" or "False", followed by fileNameFileSettings.
		/// </summary>
		private bool useAdvancedFileSettings;
		private string fileNameFileSettings;
		/// <summary>
		/// When false, CreateOCR returns the literal "0" without building a number.
		/// </summary>
		private bool ocrUse;
		/// <summary>
		/// Positions 1 to 3 set the order in which CreateOCR appends the customer, bill and
		/// organisation numbers. Any other value leaves that field out, and fields that share a
		/// position are appended customer first, then bill, then organisation.
		/// </summary>
		private short ocrCustomerNumberOrder;
		private short ocrBillNumberOrder;
		private short ocrOrganisationNumberOrder;
		/// <summary>
		/// CreateOCR pads up to the minimum and truncates to the maximum. The final string keeps
		/// that length because two characters are replaced by the length digit and the check digit.
		/// </summary>
		private short maximumOcrNumber;
		private short minimumOcrNumber;
		/// <summary>
		/// Padding source: CreateOCR takes as much of its start as it needs, or the whole string if
		/// it is shorter.
		/// </summary>
		private string fillOcrNumber;

		// ---> Start Functions <---

		// Checks if the user file is corrupted or not.
		private bool LoadUsersTest(string fileName)
		{
			FileStream fs;
			BinaryReader br;
			string currentString = "";
			bool output = true;

			fs = null;

			try
			{
				// The first value is read as a length-prefixed string. A missing file, a read
				// error or a file too short to hold that string lands in the catch and gives
				// false, as does any first string other than exactly "Users".
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				br = new BinaryReader(fs);
				currentString = br.ReadString();

				if (currentString != "Users")
				{
					fs.Close();
					return false;
				}
				else
				{
					fs.Close();
				}
			}
			catch (Exception ex)
			{
				try
				{
					// fs is still null when the FileStream constructor itself threw; the empty
					// inner catch absorbs the resulting exception, so the method still returns
					// false.
					fs.Close();
				}
				catch (Exception ex2)
				{
				}

				output = false;
			}

			return output;
		}

		// Checks if the setting file is corrupted or not.
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fs;
			BinaryReader br;
			bool output = true;

			fs = null;

			try
			{
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				br = new BinaryReader(fs);

				// Only the first eight characters must read "Settings", so longer headers pass. A
				// first string shorter than eight makes Substring throw, which the catch turns
				// into false.
				if (br.ReadString().Substring(0, 8) != "Settings")
				{
					fs.Close();
					return false;
				}
				else
				{
					fs.Close();
				}
			}
			catch (Exception ex)
			{
				try
				{
					fs.Close();
				}
				catch (Exception ex2)
				{
				}

				output = false;
			}

			return output;
		}

		// This loads the file settings for Ekonomi.
		private bool LoadFileSettings()
		{
			return true;
		}

		// This saves the file settings for Ekonomi.
		private bool SaveFileSettings()
		{
			FileStream fs;
			BinaryWriter bw;

			// FileMode.Create truncates an existing file. This constructor sits outside the try,
			// so a failure to open reaches the caller instead of returning false.
			fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			bw = new BinaryWriter(fs);

			try
			{
				// A null fileNameFileSettings makes BinaryWriter throw, and the method then
				// returns false.
				bw.Write(useAdvancedFileSettings.ToString());
				bw.Write(fileNameFileSettings);
			}
			catch (Exception ex)
			{
				return false;
			}

			fs.Close();
			return true;
		}

		// This function sets a file extension on a file.
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			bool boolDoIt = true;
			short intI;

			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			else if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			else
			{
				// All dots are removed, so ".txt" and "txt" both become "txt".
				extension = extension.Replace(".", "");

				if (removeOtherExtensions == boolDoIt)
				{
					// Cuts at the first dot, not the last: "a.b.c" with "txt" gives "a.txt". With
					// removeOtherExtensions false the same call gives "a.b.c.txt".
					for (intI = 0; intI <= fileName.Length - 1; intI++)
					{
						if (fileName.Substring(intI, 1) == ".")
						{
							fileName = fileName.Substring(0, intI);
							break;
						}
					}
				}

				return fileName + "." + extension;
			}
		}

		// OCR
		private bool CheckLuhn(string strValue)
		{
			bool boolLuhn = true;
			int intLength = strValue.Length;
			short intHelp;
			short intSum = 0;
			int intI;
			short intAdd = 0;

			// Weights alternate 1, 2, 1, ... from the rightmost character, which is the check
			// digit itself. Example "79927398713": the weighted values from the right are
			// 3,2,7,7,9,6,7,4,9,9,7 and sum to 70, which ends in 0, so the number is valid.
			intHelp = 1;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			intLength = strValue.Length;

			for (intI = intLength; intI >= 1; intI -= 1)
			{
				try
				{
					// A non-digit character makes Convert.ToInt16 throw, and the number is then
					// invalid. An empty string gives a sum of 0 and counts as valid.
					intAdd = (short)(Convert.ToInt16(strValue.Substring(intI - 1, 1)) * intHelp);
				}
				catch (Exception ex)
				{
					return false;
				}

				// A doubled digit above 9 loses 9, which equals the sum of its two digits (16
				// becomes 7).
				if (intAdd > 9)
				{
					intSum = (short)(intSum + intAdd - 9);
				}
				else
				{
					intSum = (short)(intAdd + intSum);
				}

				intHelp += 1;

				if (intHelp == 3)
				{
					intHelp = 1;
				}
				else
				{
					intHelp = intHelp;
				}
			}

			if (Convert.ToString(intSum).EndsWith("0") == boolLuhn)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		// Luhn
		private string GetLuhn(string strValue)
		{
			int intLength = strValue.Length;
			short intHelp;
			short intSum = 0;
			short intAdd;
			int intI;
			short intAdd2 = 0;
			string strAdd;
			string strValue2;

			// Weights start at 2 because the computed digit will sit to the right of the last
			// payload digit. Example "7992739871": the weighted values 2,7,7,9,6,7,4,9,9,7 sum to
			// 67, and the last digit 7 gives 10 - 7 = 3.
			intHelp = 2;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			intLength = strValue.Length;

			for (intI = intLength; intI >= 1; intI -= 1)
			{
				try
				{
					intAdd2 = (short)(Convert.ToInt16(strValue.Substring(intI - 1, 1)) * intHelp);
				}
				catch (Exception ex)
				{
					// Callers such as CreateOCR append this "E" as is, in place of a digit.
					return "E";
				}

				if (intAdd2 > 9)
				{
					intSum = (short)(intSum + intAdd2 - 9);
				}
				else
				{
					intSum = (short)(intAdd2 + intSum);
				}

				intHelp += 1;

				if (intHelp == 3)
				{
					intHelp = 1;
				}
				else
				{
					intHelp = intHelp;
				}
			}

			strValue2 = Convert.ToString(intSum);
			strAdd = strValue2.Substring(strValue2.Length - 1, 1);
			intAdd = (short)(10 - Convert.ToInt16(strAdd));

			// A sum that already ends in 0 gives 10, which is folded back to 0; an empty input
			// also gives "0".
			if (intAdd == 10)
			{
				intAdd = 0;
			}
			else
			{
				intAdd = intAdd;
			}

			return Convert.ToString(intAdd);
		}


		// Sorts a list view.
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			// Builds the sorted order in a separate array by insertion. Each source item goes into
			// the first filled slot it sorts before, shifting later slots right, or into the first
			// unfilled slot. Example ascending on "3","10","2": 3 fills slot 0, 10 is not below 3
			// and fills slot 1, and 2 is below 3 and goes in at 0, giving 2, 3, 10 rather than
			// text order.
			short intI = (short)listView.Items.Count;
			short intJ;
			short intNumOfSubItems;
			ListViewItem[] tempItem;
			ListViewItem curItem;
			ListViewItem curCompareItem;
			string strHelpString;
			string strCheckCompareString;
			string strCheckCurString;
			string strTempCompareString;
			string strTempCurString;
			bool boolNumber = true;
			bool boolDate = true;
			short sintNumberFailed = 0;
			short sintDateFailed = 0;
			string strMaskItem = "%&";
			double dblTempCur;
			double dblTempCompare;
			DateTime datTempCur;
			DateTime datTempCompare;

			if (intI < 1)
			{
				return;
			}

			// The sub-item count of the first item sets the width of every temporary item.
			intNumOfSubItems = (short)listView.Items[0].SubItems.Count;

			listView.Sorting = SortOrder.None;
			Cursor = Cursors.WaitCursor;

			// Every sub-item of each slot starts as the "%&" marker, so a slot reads as unfilled
			// whatever indexColumn is.
			tempItem = new ListViewItem[intI];
			for (intJ = 0; intJ <= intI - 1; intJ++)
			{
				tempItem[intJ] = new ListViewItem();
				tempItem[intJ].Text = strMaskItem;
				// A new ListViewItem already has one sub-item for its text, so each slot ends up
				// with one more sub-item than the source; CloneListViewItem relies on this.
				for (long arrLng = (long)intNumOfSubItems; arrLng > 0; arrLng--)
					tempItem[intJ].SubItems.Add(strMaskItem);
			}

			// Main Loop.
			for (intJ = 0; intJ <= intI - 1; intJ++)
			{
				for (short k = 0; k <= intI - 1; k++)
				{
					// Ascending puts the source value first and descending swaps the pair. Either
					// way an item is inserted only where CompareStrings returns less than 0, so
					// equal values keep their original order.
					if (ascending == true)
					{
						strTempCompareString = listView.Items[intJ].SubItems[indexColumn].Text;
						strTempCurString = tempItem[k].SubItems[indexColumn].Text;
					}
					else
					{
						strTempCurString = listView.Items[intJ].SubItems[indexColumn].Text;
						strTempCompareString = tempItem[k].SubItems[indexColumn].Text;
					}
					strCheckCurString = tempItem[k].SubItems[indexColumn].Text;

					if (boolNumber == true)
					{
						//Number check.
						try
						{
							// Both values being compared get their decimal separator changed to
							// strDecimal. The parse result itself is not kept.
							if (strDecimal == ".")
							{
								strTempCompareString = strTempCompareString.Replace(",", ".");
								strTempCurString = strTempCurString.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								strTempCompareString = strTempCompareString.Replace(".", ",");
								strTempCurString = strTempCurString.Replace(".", ",");
							}
							// The parse runs once per source item, on the source value in either
							// direction. The third failure turns off numeric comparison and
							// separator rewriting for the remaining items.
							if (k == 0)
								Convert.ToDouble(ascending ? strTempCompareString : strTempCurString);
						}
						catch (Exception ex)
						{
							sintNumberFailed = (short)(sintNumberFailed + 1);
							if (sintNumberFailed <= 2)
							{
								boolNumber = boolNumber;
							}
							else
							{
								boolNumber = false;
							}
						}
					}

					// Dates follow the same pattern: the third source value that fails to parse
					// turns off date comparison for later items.
					if (boolDate == true && k == 0)
					{
						// Date check.
						try
						{
							datTempCompare = Convert.ToDateTime(ascending ? strTempCompareString : strTempCurString);
						}
						catch (Exception ex)
						{
							sintDateFailed = (short)(sintDateFailed + 1);
							if (sintDateFailed <= 2)
							{
								boolDate = boolDate;
							}
							else
							{
								boolDate = false;
							}
						}
					}

					// Results against an unfilled slot are ignored. Filled slots run contiguously
					// from index 0, so the first marker met is where an item goes when it sorts
					// after all placed ones.
					if (CompareStrings(strTempCompareString, strTempCurString, boolNumber, boolDate) < 0 && strCheckCurString != strMaskItem)
					{
						// Before item intJ is placed only slots 0 to intJ-1 hold items, so the
						// last slot is still a marker and the shift overwrites nothing.
						for (short n = (short)(intI - 1); n >= k + 1; n = (short)(n - 1))
						{
							CloneListViewItem(tempItem[n], tempItem[n - 1]);
						}

						CloneListViewItem(tempItem[k], listView.Items[intJ]);

						// Pushing k past the end stops the inner loop once the item is placed.
						k = (short)(intI + 1);
					}
					else if (strCheckCurString == strMaskItem)
					{
						CloneListViewItem(tempItem[k], listView.Items[intJ]);

						k = (short)(intI + 1);
					}
				}
			}

			// The list is rebuilt from the temporary items, so only Text and sub-item text carry
			// over; other properties of the original items are not copied.
			listView.Items.Clear();

			for (intJ = 0; intJ <= intI - 1; intJ++)
			{
				listView.Items.Add(tempItem[intJ]);
			}

			Cursor = Cursors.Default;
		}

		// Clones a list view item.
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			short intI;

			try
			{
				item1.Text = item2.Text;

				// Stops at Count - 2 because the target slot has one sub-item more than the source
				// row. An index error from a shorter row is swallowed by the empty catch.
				for (intI = 0; intI <= item1.SubItems.Count - 2; intI++)
					item1.SubItems[intI].Text = item2.SubItems[intI].Text;
			}
			catch (Exception ex)
			{
			}
		}

		// This function compares two strings.
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			bool boolTrue = true;
			double dblString1, dblString2;
			DateTime datString1, datString2;

			// If a number parse fails, dates are tried next when tryDate is set, then text.
			if (tryDouble == boolTrue)
			{
				try
				{
					dblString1 = Convert.ToDouble(string1);
					dblString2 = Convert.ToDouble(string2);

					if (dblString1 < dblString2)
					{
						return -1;
					}
					else if (dblString1 > dblString2)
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

			if (tryDate == boolTrue)
			{
				try
				{
					datString1 = Convert.ToDateTime(string1);
					datString2 = Convert.ToDateTime(string2);

					if (datString1 < datString2)
					{
						return -1;
					}
					else if (datString1 > datString2)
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

			// The text fallback uses culture-sensitive string.Compare, and callers use only the
			// sign of the result.
			return (short)string.Compare(string1, string2);
		}

		// A shorter version of the above.
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			// This overload never tries dates.
			return CompareStrings(string1, string2, tryDouble, false);
		}

		// Checks a string for substrings.
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			// Matches strCheck against a list of patterns separated by ';' or '|', where a pattern
			// may start or end with '%' as a wildcard. An empty list or an empty strCheck after
			// trimming gives false.
			if (!string.IsNullOrEmpty(strSubStrings.Trim()))
			{
			}
			else
			{
				return false;
			}

			if (!string.IsNullOrEmpty(strCheck.Trim()))
			{
			}
			else
			{
				return false;
			}

			strCheck = strCheck.Trim();

			string[] strArray;
			string strHelp;
			short intHelp;
			short intHelp2;
			int intI;
			short intPos;
			short intPos2;
			int intJ;

			string workingString;

			intHelp = 1;

			// Separators in the last position are not counted, so a trailing separator adds no
			// slot: "a;b;" gives two slots.
			for (intI = 0; intI <= strSubStrings.Length - 2; intI++)
			{
				if (strSubStrings.Substring(intI, 1) == ";" || strSubStrings.Substring(intI, 1) == "|")
				{
					intHelp = (short)(intHelp + 1);
				}
			}

			strArray = new string[intHelp];

			intHelp2 = (short)strArray.Length;

			for (intI = 0; intI <= strArray.Length - 1; intI++)
			{
				strArray[intI] = "";
			}

			intPos = 0;
			intPos2 = 0;
			// The appended ";;" makes sure the last pattern ends at a separator inside the scanned
			// range. The loop stops once every slot is filled.
			strSubStrings = strSubStrings + ";;";

			for (intI = 0; intI <= strSubStrings.Length - 2; intI++)
			{
				if (strSubStrings.Substring(intI, 1) == ";" || strSubStrings.Substring(intI, 1) == "|")
				{
					strArray[intPos] = strSubStrings.Substring(intPos2, intI - intPos2).Trim();

					intPos2 = (short)(intI + 1);

					intPos = (short)(intPos + 1);

					if (intPos == strArray.Length)
					{
						break;
					}
				}
			}

			for (intI = 0; intI <= strArray.Length - 1; intI++)
			{
				// A lone "%" matches any non-empty strCheck. Empty patterns and patterns made only
				// of '%', such as "%%", are skipped.
				if (strArray[intI] == "%")
				{
					return true;
				}

				if (strArray[intI].ToString().Replace("%", "").Length > 0)
				{
				}
				else
				{
					continue;
				}

				// Matching is case-sensitive. A '%' that is neither first nor last reaches none of
				// the branches below, so that pattern never matches.
				if (strCheck.Length < strArray[intI].Replace("%", "").Length)
				{
					continue;
				}

				if (!strArray[intI].Contains("%") && strArray[intI] == strCheck)
				{
					return true;
				}
				else if (strArray[intI].Substring(strArray[intI].Length - 1, 1) == "%" && strArray[intI].Substring(0, 1) == "%")
				{
					// With both ends wild, the pattern matches anywhere inside: "%voice%" matches
					// "invoice".
					strArray[intI] = strArray[intI].Substring(1, strArray[intI].Length - 2);

					if (strCheck.Contains(strArray[intI]) || strCheck == strArray[intI])
					{
						return true;
					}
				}
				else if (strArray[intI].Substring(strArray[intI].Length - 1, 1) == "%")
				{
					// A trailing wildcard is a prefix test: "inv%" matches "invoice".
					strArray[intI] = strArray[intI].Substring(0, strArray[intI].Length - 1);

					if (strArray[intI].Length > strCheck.Length)
					{
						continue;
					}

					workingString = strArray[intI];

					if (strCheck.Substring(0, workingString.Length) == workingString)
					{
						return true;
					}
				}
				else if (strArray[intI].Substring(0, 1) == "%")
				{
					// A leading wildcard is a suffix test: "%ice" matches "invoice".
					strArray[intI] = strArray[intI].Substring(1, strArray[intI].Length - 1);

					if (strArray[intI].Length > strCheck.Length)
					{
						continue;
					}

					workingString = strArray[intI];
					if (strCheck.Substring(strCheck.Length - strArray[intI].Length, workingString.Length) == workingString)
					{
						return true;
					}
				}
			}

			return false;

		}

		// This function makes an ocr number.
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (ocrUse == false)
			{
				return "0";
			}

			string currentOcr = "";
			string strLast;
			short intLast;
			short intNumToHigh;
			short intNumToHigh2;

			// Three passes, one per position 1 to 3, append the fields in their configured order.
			if (ocrCustomerNumberOrder == 1)
			{
				currentOcr = currentOcr + customerNumber;
			}
			else
			{
			}

			if (ocrBillNumberOrder == 1)
			{
				currentOcr = currentOcr + billNumber;
			}
			else
			{
			}

			if (ocrOrganisationNumberOrder == 1)
			{
				currentOcr = currentOcr + organisationNumber;
			}
			else
			{
			}

			if (ocrCustomerNumberOrder == 2)
			{
				currentOcr = currentOcr + customerNumber;
			}
			else
			{
			}

			if (ocrBillNumberOrder == 2)
			{
				currentOcr = currentOcr + billNumber;
			}
			else
			{
			}

			if (ocrOrganisationNumberOrder == 2)
			{
				currentOcr = currentOcr + organisationNumber;
			}
			else
			{
			}

			if (ocrCustomerNumberOrder == 3)
			{
				currentOcr = currentOcr + customerNumber;
			}
			else
			{
			}

			if (ocrBillNumberOrder == 3)
			{
				currentOcr = currentOcr + billNumber;
			}
			else
			{
			}

			if (ocrOrganisationNumberOrder == 3)
			{
				currentOcr = currentOcr + organisationNumber;
			}
			else
			{
			}

			// Short results are padded first from fillOcrNumber, then with zeros if the fill
			// string runs out.
			if (currentOcr.Length < minimumOcrNumber)
			{
				intNumToHigh = (short)(minimumOcrNumber - currentOcr.Length);
				if (intNumToHigh > fillOcrNumber.Length)
				{
					intNumToHigh = (short)fillOcrNumber.Length;
				}
				currentOcr = currentOcr + fillOcrNumber.Substring(0, intNumToHigh);
			}
			else
			{
			}

			if (currentOcr.Length < minimumOcrNumber)
			{
				string sTemp = "0000000000000000000000000000000000000000";
				currentOcr = currentOcr + sTemp.Substring(0, minimumOcrNumber - currentOcr.Length);
			}
			else
			{
			}

			// Truncating to maximumOcrNumber drops trailing characters.
			intNumToHigh2 = maximumOcrNumber;
			if (currentOcr.Length > intNumToHigh2)
			{
				currentOcr = currentOcr.Substring(0, intNumToHigh2);
			}
			else
			{
			}

			// The second-to-last character is replaced by a length digit: the length itself below
			// 10, otherwise its second character. Example: customer "123" at position 1, bill
			// "4567" at 2, minimum 10 and fill "00000" give "1234567000". Length 10 gives "0", the
			// body becomes "123456700" and GetLuhn adds "4", so "1234567004" keeps length 10.
			strLast = Convert.ToString(currentOcr.Length);
			if (strLast.Length > 1)
			{
				strLast = strLast.Substring(1, 1);
			}
			else
			{
			}

			currentOcr = currentOcr.Substring(0, currentOcr.Length - 2);
			currentOcr = currentOcr + strLast;
			// The check digit also covers the length digit; non-digit input makes it "E".
			return currentOcr + GetLuhn(currentOcr);
		}

		// Removes invalid characters from a path.
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			bool boolDoIt = true;

			// Apostrophes and asterisks are stripped from any path. With fileName set, separators
			// and the other reserved characters go too, so "a:b/c.txt" becomes "abc.txt", a bare
			// name.
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == boolDoIt)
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
			else
			{
			}

			return path;
		}

		// This method checks a path.
		private bool ValidPath(string path, bool createPath)
		{
			bool boolTrue = true;
			string strMessage;
			string strMessage2;
			string strQuestion;

			// An existing directory passes without a message. Otherwise the user is either asked
			// whether to create it or told the path is invalid, in the text picked by
			// selectedLanguage.
			if (Directory.Exists(path))
			{
				return true;
			}
			else
			{
				if (createPath == boolTrue)
				{
					// The codes "en", "no", "de" and "fi" pick their own text; any other value,
					// null included, gets the last branch.
					if (selectedLanguage == "en")
					{
						strQuestion = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
					}
					else if (selectedLanguage == "no")
					{
						strQuestion = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
					}
					else if (selectedLanguage == "de")
					{
						strQuestion = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
					}
					else if (selectedLanguage == "fi")
					{
						strQuestion = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
					}
					else
					{
						strQuestion = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
					}

					// Answering No returns false without creating anything. A failed creation is
					// reported and also returns false.
					if (MessageBox.Show(this, strQuestion, GetMessageTitle(strQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
							strMessage2 = "Could not create directory.";
						}
						else if (selectedLanguage == "no")
						{
							strMessage2 = "Kunne ikke opprette mappen.";
						}
						else if (selectedLanguage == "de")
						{
							strMessage2 = "Kunne ikke oprette mappe.";
						}
						else if (selectedLanguage == "fi")
						{
							strMessage2 = "Hakemistoa ei voitu luoda.";
						}
						else
						{
							strMessage2 = "Kunde inte skapa katalogen.";
						}

						MessageBox.Show(strMessage2, GetMessageTitle(strMessage2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}
				}
				else
				{
					if (selectedLanguage == "en")
					{
						strMessage = "The path is invalid.";
					}
					else if (selectedLanguage == "no")
					{
						strMessage = "Filbanen er ugyldig.";
					}
					else if (selectedLanguage == "de")
					{
						strMessage = "Filstien er ugyldig.";
					}
					else if (selectedLanguage == "fi")
					{
						strMessage = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						strMessage = "Sökvägen är ogiltig.";
					}

					MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
		}

		// Creates a path.
		private bool CreatePath(string path)
		{
			// Gives the same result as ValidPath with creation, but with no prompt and no message:
			// a CreateDirectory failure just returns false.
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

	private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			bool boolAsc = true;
			short intI = (short)comboBox.Items.Count;
			short intJ;
			string[] tempItem;
			string curItem;
			string curCompareItem;
			string strHelpString;
			string strCheckCompareString;
			string strCheckCurString;
			string strTempCompareString;
			string strTempCurString;
			string strMaskItem = "%&";
			bool boolNumber = true;
			bool boolDate = true;
			double dblTempCompare;
			double dblTempCur;
			DateTime datTempCompare;
			DateTime datTempCur;
			short sintNumberFailed = 0;
			short sintDateFailed = 0;

			if (intI < 1)
			{
				return;
			}

			// Uses the same insertion into slots as SortListView, but the slots hold each item's
			// ToString text, so the combo box is refilled with strings rather than its original
			// objects.
			tempItem = new string[intI];
			for (intJ = 0; intJ <= intI - 1; intJ++)
			{
				tempItem[intJ] = strMaskItem;
			}

			for (intJ = 0; intJ <= intI - 1; intJ++)
			{
				for (short k = 0; k <= intI - 1; k++)
				{
					if (ascending == boolAsc)
					{
						strTempCompareString = comboBox.Items[intJ].ToString();
						strTempCurString = tempItem[k];
					}
					else
					{
						strTempCurString = comboBox.Items[intJ].ToString();
						strTempCompareString = tempItem[k];
					}
					strCheckCurString = tempItem[k];

					if (boolNumber == true)
					{
						//Number check.
						try
						{
							if (strDecimal == ".")
							{
								strTempCompareString = strTempCompareString.Replace(",", ".");
								strTempCurString = strTempCurString.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								strTempCompareString = strTempCompareString.Replace(".", ",");
								strTempCurString = strTempCurString.Replace(".", ",");
							}
							if (k == 0)
								Convert.ToDouble(ascending ? strTempCompareString : strTempCurString);
						}
						catch (Exception ex)
						{
							sintNumberFailed = (short)(sintNumberFailed + 1);
							if (sintNumberFailed <= 2)
							{
								boolNumber = boolNumber;
							}
							else
							{
								boolNumber = false;
							}
						}
					}

					// This check runs for every slot, not just the first, and in descending order
					// it tests the slot text rather than the source.
					if (boolDate == true)
					{
						// Date check.
						try
						{
							datTempCompare = Convert.ToDateTime(strTempCompareString);
						}
						catch (Exception ex)
						{
							sintDateFailed = (short)(sintDateFailed + 1);
							if (sintDateFailed <= 2)
							{
								boolDate = boolDate;
							}
							else
							{
								boolDate = false;
							}
						}
					}

					// The three-argument overload passes no date flag, so items order numerically
					// while boolNumber holds and as text otherwise.
					if (CompareStrings(strTempCompareString, strTempCurString, boolNumber) < 0 && strCheckCurString != strMaskItem)
					{
						for (int n = intI - 1; n >= k + 1; n--)
						{
							// The last slot is still a marker at this point, so the shift loses
							// nothing.
							tempItem[n] = tempItem[n - 1];
						}

						tempItem[k] = comboBox.Items[intJ].ToString();

						k = (short)(intI + 1);
					}
					else if (strCheckCurString == strMaskItem)
					{
						tempItem[k] = comboBox.Items[intJ].ToString();

						k = (short)(intI + 1);
					}
				}
			}

			comboBox.Items.Clear();

			for (intJ = 0; intJ <= intI - 1; intJ++)
			{
				comboBox.Items.Add(tempItem[intJ]);
			}
		}

		// Counts the number of words in a phrase.
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short intWords = 0;
			int intI;
			int intLength = phrase.Length;

			intWords = 0;
			for (intI = 0; intI <= intLength - 1; intI++)
			{
				// Compares one character at a time, so a divider longer than one character never
				// matches and the count is 1. Each occurrence adds one even when dividers are
				// adjacent: "a,,b" gives 3. An empty phrase gives 1.
				if (phrase.Substring(intI, 1) == divider)
				{
					intWords = (short)(intWords + 1);
				}
			}

			return intWords + 1;
		}

		// Counts the number of words in a phrase.
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();

			// Unlike the overload with a divider, an empty phrase counts as 0 words. Consecutive
			// spaces still each count, so "a  b" gives 3.
			if (string.IsNullOrEmpty(phrase))
			{
				return 0;
			}
			else
			{
			}

			short intWords = 0;
			int intI;
			int intLength = phrase.Length;

			intWords = 0;
			for (intI = 0; intI <= intLength - 1; intI++)
			{
				if (phrase.Substring(intI, 1) == " ")
				{
					intWords = (short)(intWords + 1);
				}
			}

			return intWords + 1;
		}

		// Returns all the words in a phrase as an array.
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			string[] arrWords;
			int intI;
			int intNumHolder;
			short intWordNumber;
			short intTempWordNumber;
			int intIntHolder;
			string[] strReturnArray;

			// The count sizes the array as divider occurrences plus one, so empty pieces between
			// adjacent dividers keep their own slot.
			intWordNumber = (short)CountWords(phrase, divider);
			if (intWordNumber == 0)
			{
				strReturnArray = new string[1];
				strReturnArray[0] = "";
				return strReturnArray;
			}

			arrWords = new string[intWordNumber];
			for (intTempWordNumber = 0; intTempWordNumber <= arrWords.Length - 1; intTempWordNumber++)
			{
				arrWords[intTempWordNumber] = "";
			}

			intNumHolder = -1;
			intIntHolder = 0;
			intI = 0;

			// After each divider, intNumHolder is set to -1 so the next word starts just past it.
			for (int j = 0; j <= phrase.Length - 1; j++)
			{
				intNumHolder = intNumHolder + 1;

				if (phrase.Substring(j, 1).Contains(divider))
				{
					if (intNumHolder >= 0)
					{
						// Stores the intNumHolder characters before the divider, trimmed. Example
						// "a, b,c" with ",": the divider at index 4 takes " b" from index 2 and
						// stores "b", and the tail after the loop gives "c", for a, b, c.
						arrWords[intI] = phrase.Substring(intIntHolder, intNumHolder);
						arrWords[intI] = arrWords[intI].Trim();
						intI = intI + 1;
					}

					if (intI == CountWords(phrase, divider))
					{
						return arrWords;
					}

					intIntHolder = j + 1;
					intNumHolder = -1;
				}
			}

			if (phrase.Length > 0)
			{
				// The text after the last divider fills the final slot; a trailing divider leaves
				// that slot empty.
				arrWords[intI] = phrase.Substring(intIntHolder, intNumHolder + 1).Trim();
			}

			return arrWords;
		}

		// Returns all the words in a phrase as an array.
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();

			if (string.IsNullOrEmpty(phrase))
			{
				return new string[0];
			}
			else
			{
			}

			string[] arrWords;
			int intI;
			int intNumHolder;
			int intIntHolder;
			int j;

			arrWords = new string[CountWords(phrase)];

			intNumHolder = 0;
			intIntHolder = 0;
			intI = 0;

			// The phrase is trimmed, so index 0 is never a space. The scan starts at 1, with
			// intNumHolder already counting the first character.
			for (j = 1; j <= phrase.Length - 1; j++)
			{
				intNumHolder = intNumHolder + 1;

				if (phrase.Substring(j, 1).Contains(" "))
				{
					// Consecutive spaces give zero-length runs, which are skipped; the array is
					// cut to the words stored at the end.
					if (intNumHolder != 0)
					{
						arrWords[intI] = phrase.Substring(intIntHolder, intNumHolder);
						intI = intI + 1;
					}

					if (intI == CountWords(phrase))
					{
						return arrWords;
					}

					intIntHolder = j + 1;
					intNumHolder = -1;
				}
			}

			arrWords[intI] = phrase.Substring(intIntHolder, intNumHolder + 1);
			Array.Resize(ref arrWords, intI + 1);
			return arrWords;
		}

		private UserAccess ConvertToUserAccess(short i)
		{
			// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
			// falls back to None.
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
				MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return UserAccess.None;
			}
		}

		// Counts the number of words in a phrase.
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			short intWords = 0;
			int intI;
			int intLength = phrase.Length;

			intWords = 0;
			for (intI = 0; intI <= intLength - 1; intI++)
			{
				// Counts ';' separators plus one; unlike CountWords(phrase), an empty phrase still
				// gives 1.
				if (phrase.Substring(intI, 1) == ";")
				{
					intWords = (short)(intWords + 1);
				}
			}

			return intWords + 1;
		}

		// Returns all the words in a phrase as an array.
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();

			// Empty input gives an empty array; otherwise there is one trimmed entry per
			// separator, plus one.
			if (phrase.Trim() == "")
			{
				return new string[0];
			}

			string[] arrWords;
			int intI;
			int intNumHolder;
			int intIntHolder;

			arrWords = new string[CountServerStrings(phrase)];

			intNumHolder = 0;
			intIntHolder = 0;
			intI = 0;

			for (int j = 1; j <= phrase.Length - 1; j++)
			{
				intNumHolder = intNumHolder + 1;

				if (phrase.Substring(j, 1).Contains(";"))
				{
					// intNumHolder is never negative here, so adjacent separators store empty
					// entries: "a;;b" gives "a", "" and "b".
					if (intNumHolder >= 0)
					{
						arrWords[intI] = phrase.Substring(intIntHolder, intNumHolder);
						arrWords[intI] = arrWords[intI].Trim();
						intI = intI + 1;
					}
					if (intI == CountServerStrings(phrase))
					{
						return arrWords;
					}

					intIntHolder = j + 1;
					intNumHolder = -1;
				}

			}

			// The remainder after the last separator, possibly empty, fills the final slot.
			arrWords[intI] = phrase.Substring(intIntHolder, intNumHolder + 1).Trim();

			return arrWords;
		}
	}
}
