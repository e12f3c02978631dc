/*
 * Helpers used by the customer group form. They probe binary files for a leading marker string,
 * write the settings file, adjust file names and paths, and compute and check Luhn check digits;
 * CreateOCR uses the check digit to build payment references. Two sorts reorder ListView and
 * ComboBox contents by insertion into a placeholder-filled buffer, using CompareStrings to decide
 * order, which tries numbers, then dates, then text. Several helpers split or count text by a
 * divider character. The code reads shared form state (strDecimal, selectedLanguage, the ocr
 * settings, mainDirectory) but changes none of it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Linq;

namespace Ekonomi
{
	public partial class CustomerGroups : System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string, as written
        /// by BinaryWriter.Write(string), is exactly "Users". Any read or open error gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName )
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if (new BinaryReader(fileStream).ReadString() != "Users")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				// If the constructor threw, fileStream is still null and Close throws; the inner
				// empty catch absorbs that so the method can still return false.
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
				return false;
			}
			return true;
		}


        /// <summary>
        /// Like LoadUsersTest, but it only compares the first eight characters with "Settings", so
        /// a header such as "Settings2" also passes. A header shorter than eight characters makes
        /// Substring throw, which the catch turns into false.
        /// </summary>
        private bool LoadSettingsTest(string fileName )
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if (new BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				try
				{
					fileStream.Close();
				}
				catch (Exception)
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
        /// FileMode.Create truncates any existing Ekonomi.bin. Two length-prefixed strings are
        /// written: the flag as the text "True" or "False", then fileNameFileSettings. A reader
        /// must take them in that order.
        /// </summary>
        private bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try
			{
				bool useAdvancedFileSettings = this.useAdvancedFileSettings;
				binaryWriter.Write(useAdvancedFileSettings.ToString());
				binaryWriter.Write(fileNameFileSettings);
			}
			catch (Exception)
			{
				return false;
			}
			fileStream.Close();
			return true;
		}


        /// <summary>
        /// Returns "" for a null or empty name and the name unchanged for an empty extension. Dots
        /// are stripped from the extension, so ".pdf" and "pdf" behave alike.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions )
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			extension = extension.Replace(".", "");
			// Cuts at the first dot anywhere in the name, so "report.old.txt" with "csv" becomes
			// "report.csv". Without this flag it would become "report.old.txt.csv".
			if (removeOtherExtensions)
			{
				int index = 0;
				while (index < fileName.Length)
				{
					if (fileName.Substring(index, 1) == ".")
					{
						fileName = fileName.Substring(0, index);
						break;
					}
					index++;
				}
			}
			fileName = fileName + "." + extension;
			return fileName;
		}


        /// <summary>
        /// Standard Luhn validation. Hyphens and spaces are dropped, then digits are weighted 1, 2,
        /// 1, 2… starting from the rightmost one, and a product above 9 is reduced by 9, which
        /// equals summing its digits. For example "79927398713" sums to 70 and passes. Any
        /// non-digit makes Convert.ToInt16 throw and gives false.
        /// </summary>
        private bool CheckLuhn(string strValue )
		{
			short factor = 1;
			short sum = 0;
			short product = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (int position = length; position > 0; position--)
			{
				try
				{
					product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * factor);
				}
				catch (Exception)
				{
					return false;
				}
				if (product > 9)
				{
					sum = (short)(sum + product - 9);
				}
				else
				{
					sum = (short)(product + sum);
				}
				factor++;
				if (factor == 3)
				{
					factor = 1;
				}
			}
			// An empty string leaves the sum at 0, and "0" ends with "0", so it passes.
			return Convert.ToString(sum).EndsWith("0");
		}


        /// <summary>
        /// Computes the digit to append to strValue. Weighting starts at 2 on the rightmost digit
        /// because that digit moves one place left once the check digit is added. Returns "E" if
        /// any character is not a digit.
        /// </summary>
        private string GetLuhn(string strValue )
		{
			short factor = 2;
			short sum = 0;
			short product = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (int position = length; position > 0; position--)
			{
				try
				{
					product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * factor);
				}
				catch (Exception)
				{
					return "E";
				}
				if (product > 9)
				{
					sum = (short)(sum + product - 9);
				}
				else
				{
					sum = (short)(product + sum);
				}
				factor++;
				if (factor == 3)
				{
					factor = 1;
				}
			}
			string sumText = Convert.ToString(sum);
			string lastDigit = sumText.Substring(sumText.Length - 1, 1);
			// Worked example: "7992739871" sums to 67, the last digit is 7, and 10 - 7 gives check
			// digit 3. A sum ending in 0 gives 10, which is mapped to 0.
			short checkDigit = (short)(10 - Convert.ToInt16(lastDigit));
			if (checkDigit == 10)
			{
				checkDigit = 0;
			}
			return Convert.ToString(checkDigit);
		}


        /// <summary>
        /// Sorts rows by the text of column indexColumn. Each source row is inserted into a buffer
        /// of placeholder rows, and the control is then refilled from that buffer. Descending order
        /// is produced by swapping the two operands passed to CompareStrings, not by reversing the
        /// result.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending )
		{
			int count = listView.Items.Count;
			if (count >= 1)
			{
				short subItemCount = (short)listView.Items[0].SubItems.Count;
				bool tryDouble = true;
				bool tryDate = true;
				// Turns off the control's own sorting so that re-adding the rows at the end keeps
				// the buffer's order.
				listView.Sorting = System.Windows.Forms.SortOrder.None;
				base.Cursor = Cursors.WaitCursor;
				// Buffer slots whose column text still equals this mark count as free. The first
				// source row therefore always lands in slot 0.
				string emptyMark = "%&";
				ListViewItem[] sortedItems = new ListViewItem[count];
				for (int index = 0; index < count; index++)
				{
					sortedItems[index] = new ListViewItem();
					sortedItems[index].Text = emptyMark;
					for (int subIndex = 0; subIndex < subItemCount; subIndex++)
					{
						sortedItems[index].SubItems.Add(emptyMark);
					}
				}
				int doubleFailures = 0;
				int dateFailures = 0;
				// For each source row, walks the buffer from the front to the first slot that
				// should come after it, or to the first free slot.
				for (int itemIndex = 0; itemIndex < count; itemIndex++)
				{
					int position = 0;
					while (position < count)
					{
						string value1;
						string value2;
						if (ascending)
						{
							value1 = listView.Items[itemIndex].SubItems[(int)indexColumn].Text;
							value2 = sortedItems[position].SubItems[(int)indexColumn].Text;
						}
						else
						{
							value2 = listView.Items[itemIndex].SubItems[(int)indexColumn].Text;
							value1 = sortedItems[position].SubItems[(int)indexColumn].Text;
						}
						string currentText = sortedItems[position].SubItems[(int)indexColumn].Text;
						// Number and date detection are tested only on the incoming row's text at
						// position 0. After the third failed parse of either kind, that kind of
						// comparison is switched off for all later rows.
						if (tryDouble)
						{
							try
							{
								// Decimal separators are changed to match strDecimal in both values,
								// for this parse test and for CompareStrings.
								if (strDecimal == ".")
								{
									value1 = value1.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									value1 = value1.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								if (position == 0)
									Convert.ToDouble(ascending ? value1 : value2);
							}
							catch (Exception)
							{
								doubleFailures++;
								if (doubleFailures > 2)
								{
									tryDouble = false;
								}
							}
						}
						if (tryDate && position == 0)
						{
							try
							{
								Convert.ToDateTime(ascending ? value1 : value2);
							}
							catch (Exception)
							{
								dateFailures++;
								if (dateFailures > 2)
								{
									tryDate = false;
								}
							}
						}
						// On a strict "less than" against an occupied slot, every later slot is
						// shifted one step right, dropping the last one, which is still free at
						// this point. The row is then copied into the opened slot.
						if (CompareStrings(value1, value2, tryDouble, tryDate) < 0 && currentText != emptyMark)
						{
							int shiftIndex = count - 1;
							while (shiftIndex > position)
							{
								CloneListViewItem(sortedItems[shiftIndex], sortedItems[shiftIndex - 1]);
								shiftIndex--;
							}
							CloneListViewItem(sortedItems[position], listView.Items[itemIndex]);
							// Pushing position past count ends the while loop once the row is
							// placed.
							position = count + 1;
						}
						else if (currentText == emptyMark)
						{
							CloneListViewItem(sortedItems[position], listView.Items[itemIndex]);
							position = count + 1;
						}
						position++;
					}
				}
				listView.Items.Clear();
				for (int index = 0; index < count; index++)
				{
					listView.Items.Add(sortedItems[index]);
				}
				base.Cursor = Cursors.Default;
			}
		}


        /// <summary>
        /// Copies the text of item2 into item1, the target. Errors are swallowed, so a source row
        /// with fewer sub-items leaves the rest of the target unchanged.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2 )
		{
			try
			{
				item1.Text = item2.Text;
				int index = 0;
				// Buffer rows hold one more sub-item than source rows: SubItems[0] is the item
				// text, plus subItemCount added ones. Stopping at Count - 1 keeps the index within
				// the source row.
				while (index < item1.SubItems.Count - 1)
				{
					item1.SubItems[index].Text = item2.SubItems[index].Text;
					index++;
				}
			}
			catch (Exception)
			{
			}
		}


        /// <summary>
        /// If a number parse fails, dates are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate )
		{
			// Returns -1, 0 or 1 only when both strings parse as numbers (or dates); if either
			// fails, the next kind is tried.
			if (tryDouble)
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
				catch (Exception)
				{
				}
			}
			if (tryDate)
			{
				try
				{
					DateTime time = Convert.ToDateTime(string1);
					DateTime time2 = Convert.ToDateTime(string2);
					if (time < time2)
					{
                        return -1;
					}
					if (time > time2)
					{
						return 1;
					}
					return 0;
				}
				catch (Exception)
				{
				}
			}
			// Falls back to culture-sensitive string.Compare, whose sign is what callers use.
			return (short)string.Compare(string1, string2);
		}


        /// <summary>
        /// Compares as numbers or text, with no date detection; SortComboBox uses it.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble )
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}


        /// <summary>
        /// Returns true when strCheck matches any pattern in a list separated by ';' or '|'. A bare
        /// "%" matches anything, a pattern with no '%' must equal the text, "%x%" means contains,
        /// "x%" means starts with, and "%x" means ends with. Matching is case-sensitive. A blank
        /// strCheck or pattern list gives false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings )
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				int partCount = 1;
				// The last character is not counted, so a trailing separator does not add an empty
				// part: "a;b;" gives two parts.
				for (int index = 0; index < strSubStrings.Length - 1; index++)
				{
					if (strSubStrings.Substring(index, 1) == ";" || strSubStrings.Substring(index, 1) == "|")
					{
						partCount++;
					}
				}
				string[] parts = new string[partCount];
				for (int index = 0; index < parts.Length; index++)
				{
					parts[index] = "";
				}
				short partIndex = 0;
				short partStart = 0;
				// The appended separators guarantee that the final part is terminated and copied
				// by the loop below.
				strSubStrings += ";;";
				for (int index = 0; index < strSubStrings.Length - 1; index++)
				{
					if (strSubStrings.Substring(index, 1) == ";" || strSubStrings.Substring(index, 1) == "|")
					{
						parts[partIndex] = strSubStrings.Substring(partStart, index - partStart).Trim();
						partStart = (short)(index + 1);
						partIndex++;
						if (partIndex == parts.Length)
						{
							break;
						}
					}
				}
				for (int index = 0; index < parts.Length; index++)
				{
					if (parts[index] == "%")
					{
						return true;
					}
					// Patterns that are empty without their '%' signs, or longer than the text,
					// are skipped. A '%' only in the middle, as in "a%b", matches none of the
					// branches.
					if (parts[index].Replace("%", "").Length > 0 && parts[index].Replace("%", "").Length <= strCheck.Length)
					{
						if (!parts[index].Contains("%") && parts[index] == strCheck)
						{
							return true;
						}
						if (parts[index].Substring(parts[index].Length - 1, 1) == "%" && parts[index].Substring(0, 1) == "%")
						{
							parts[index] = parts[index].Substring(1, parts[index].Length - 2);
							if (strCheck.Contains(parts[index]) || strCheck == parts[index])
							{
								return true;
							}
						}
						else if (parts[index].Substring(parts[index].Length - 1, 1) == "%")
						{
							parts[index] = parts[index].Substring(0, parts[index].Length - 1);
							if (parts[index].Length <= strCheck.Length)
							{
								string start = parts[index];
								if (strCheck.Substring(0, start.Length) == start)
								{
									return true;
								}
							}
						}
						else if (parts[index].Substring(0, 1) == "%")
						{
							parts[index] = parts[index].Substring(1, parts[index].Length - 1);
							if (parts[index].Length <= strCheck.Length)
							{
								string end = parts[index];
								if (strCheck.Substring(strCheck.Length - parts[index].Length, end.Length) == end)
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}


        /// <summary>
        /// Builds an OCR payment reference, or returns "0" when OCR is off. Fields whose order
        /// value is 1, 2 or 3 are concatenated in that order, and a field with any other order
        /// value is left out.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber )
		{
			if (!ocrUse)
			{
				return "0";
			}
			string text = "";
			if (ocrCustomerNumberOrder == 1)
			{
				text += customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				text += billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				text += organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				text += customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				text += billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				text += organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				text += customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				text += billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				text += organisationNumber;
			}
			// Short references are padded first from fillOcrNumber, then with zeros, up to
			// minimumOcrNumber; they are then cut to maximumOcrNumber.
			if (text.Length < minimumOcrNumber)
			{
				short fillLength = (short)(minimumOcrNumber - text.Length);
				if (fillLength > fillOcrNumber.Length)
				{
					fillLength = (short)fillOcrNumber.Length;
				}
				text += fillOcrNumber.Substring(0, (int)fillLength);
			}
			if (text.Length < minimumOcrNumber)
			{
				string zeros = "0000000000000000000000000000000000000000";
				text += zeros.Substring(0, minimumOcrNumber - text.Length);
			}
			short maximumLength = maximumOcrNumber;
			if (text.Length > (int)maximumLength)
			{
				text = text.Substring(0, (int)maximumLength);
			}
			// The last two characters are replaced by a length digit, and the check digit is
			// appended, so the final length is unchanged. For example, with 12 characters, "12"
			// gives "2", ten characters plus "2" plus the Luhn digit makes 12 again.
			string lengthDigit = Convert.ToString(text.Length);
			if (lengthDigit.Length > 1)
			{
				lengthDigit = lengthDigit.Substring(1, 1);
			}
			text = text.Substring(0, text.Length - 2);
			text += lengthDigit;
			return text + GetLuhn(text);
		}


        /// <summary>
        /// Strips ' and * from any path. For a file name it also strips directory separators and
        /// the other characters Windows rejects in names.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName )
		{
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName)
			{
				path = path.Replace(":", "");
				path = path.Replace("/", "");
				path = path.Replace("\\", "");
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
        /// Returns true for an existing directory. With createPath set, it asks the user in the
        /// language chosen by selectedLanguage, with a default text for any other value, and
        /// creates the directory on Yes. A No, a failed creation or a missing directory without
        /// createPath returns false after showing a message.
        /// </summary>
        private bool ValidPath(string path, bool createPath )
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath)
			{
				string text;
				if (selectedLanguage == "en")
				{
					text = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					text = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					text = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					text = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					text = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				try
				{
					Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception)
				{
					string text2;
					if (selectedLanguage == "en")
					{
						text2 = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						text2 = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						text2 = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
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
			if (selectedLanguage == "en")
			{
				text3 = "The path is invalid.";
			}
			else if (selectedLanguage == "no")
			{
				text3 = "Filbanen er ugyldig.";
			}
			else if (selectedLanguage == "de")
			{
				text3 = "Filstien er ugyldig.";
			}
			else if (selectedLanguage == "fi")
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
        /// Silent counterpart of ValidPath: no prompt or message, just true when the directory
        /// exists or is created.
        /// </summary>
        private bool CreatePath(string path )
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
			catch (Exception)
			{
				return false;
			}
		}


        /// <summary>
        /// Same insertion scheme as SortListView, but over the items' ToString text and without
        /// date detection.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending )
		{
			short count = (short)comboBox.Items.Count;
			if (count >= 1)
			{
				bool tryDouble = true;
				string emptyMark = "%&";
				string[] sortedItems = new string[(int)count];
				for (int index = 0; index < count; index++)
				{
					sortedItems[index] = emptyMark;
				}
				int doubleFailures = 0;
				for (int itemIndex = 0; itemIndex < count; itemIndex++)
				{
					int position = 0;
					while (position < count)
					{
						string value1;
						string value2;
						string currentText;
						if (ascending)
						{
							value1 = comboBox.Items[itemIndex].ToString();
							currentText = sortedItems[position];
							value2 = currentText;
						}
						else
						{
							value2 = comboBox.Items[itemIndex].ToString();
							currentText = sortedItems[position];
							value1 = currentText;
						}
						if (tryDouble)
						{
							try
							{
								if (strDecimal == ".")
								{
									value1 = value1.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									value1 = value1.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								if (position == 0)
									Convert.ToDouble(ascending ? value1 : value2);
							}
							catch (Exception)
							{
								doubleFailures++;
								if (doubleFailures > 2)
								{
									tryDouble = false;
								}
							}
						}
						if (CompareStrings(value1, value2, tryDouble) < 0 && currentText != emptyMark)
						{
							int shiftIndex = count - 1;
							while (shiftIndex > position)
							{
								sortedItems[shiftIndex] = sortedItems[shiftIndex - 1];
								shiftIndex--;
							}
							sortedItems[position] = comboBox.Items[itemIndex].ToString();
							position = count + 1;
						}
						else if (currentText == emptyMark)
						{
							sortedItems[position] = comboBox.Items[itemIndex].ToString();
							position = count + 1;
						}
						position++;
					}
				}
				// Items are re-added as strings, so any non-string item objects are replaced by
				// their text.
				comboBox.Items.Clear();
				for (int index = 0; index < count; index++)
				{
					comboBox.Items.Add(sortedItems[index]);
				}
			}
		}


        /// <summary>
        /// Counts single-character matches of divider in the trimmed phrase, plus one. An empty
        /// phrase therefore gives 1, and a divider longer than one character never matches.
        /// </summary>
        private int CountWords(string phrase, string divider )
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int dividerCount = 0;
			for (int index = 0; index < length; index++)
			{
				if (phrase.Substring(index, 1) == divider)
				{
					dividerCount++;
				}
			}
			return dividerCount + 1;
		}


        /// <summary>
        /// Unlike the divider overload, an empty phrase gives 0. Each space counts, so "a  b" gives
        /// 3.
        /// </summary>
        private int CountWords(string phrase )
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int length = phrase.Length;
			int spaceCount = 0;
			for (int index = 0; index < length; index++)
			{
				if (phrase.Substring(index, 1) == " ")
				{
					spaceCount++;
				}
			}
			return spaceCount + 1;
		}


        /// <summary>
        /// Splits on a one-character divider and trims each piece. "a;b;c" gives "a", "b", "c".
        /// Adjacent dividers yield "" entries, and an empty phrase yields a single "".
        /// </summary>
        private string[] GetWords(string phrase, string divider )
		{
			phrase = phrase.Trim();
			short wordCount = (short)CountWords(phrase, divider);
			if (wordCount == 0)
			{
				return new string[]
				{
					""
				};
			}
			string[] words = new string[(int)wordCount];
			for (int index = 0; index < words.Length; index++)
			{
				words[index] = "";
			}
			// Starting at -1 and incrementing before the test means that, at a divider, wordLength
			// equals the number of characters since wordStart.
			int wordLength = -1;
			int wordStart = 0;
			int wordIndex = 0;
			int position = 0;
			while (position < phrase.Length)
			{
				wordLength++;
				if (phrase.Substring(position, 1).Contains(divider))
				{
					if (wordLength >= 0)
					{
						words[wordIndex] = phrase.Substring(wordStart, wordLength);
						words[wordIndex] = words[wordIndex].Trim();
						wordIndex++;
					}
					if (wordIndex == CountWords(phrase, divider))
					{
						return words;
					}
					wordStart = position + 1;
					wordLength = -1;
				}
				position++;
			}
			if (phrase.Length > 0)
			{
				// The last word, after the final divider, is trimmed like the words before
				// it.
				words[wordIndex] = phrase.Substring(wordStart, wordLength + 1).Trim();
			}
			return words;
		}


        /// <summary>
        /// Splits on spaces, dropping the empty pieces from runs of spaces.
        /// </summary>
        private string[] GetWords(string phrase )
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			string[] words = new string[CountWords(phrase)];
			int wordLength = 0;
			int wordStart = 0;
			int wordIndex = 0;
			// Scanning starts at index 1, with the first character already counted, so a leading
			// word is never empty.
			int position = 1;
			while (position < phrase.Length)
			{
				wordLength++;
				if (phrase.Substring(position, 1).Contains(" "))
				{
					if (wordLength != 0)
					{
						words[wordIndex] = phrase.Substring(wordStart, wordLength);
						wordIndex++;
					}
					if (wordIndex == CountWords(phrase))
					{
						return words;
					}
					wordStart = position + 1;
					wordLength = -1;
				}
				position++;
			}
			words[wordIndex] = phrase.Substring(wordStart, wordLength + 1);
			// Runs of spaces make CountWords overestimate ("a  b" counts 3 but holds 2 words), so
			// the array is shrunk to the words actually found.
			Array.Resize(ref words, wordIndex + 1);
			return words;
		}


        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
        /// returns None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i )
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
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return UserAccess.None;
		}


        /// <summary>
        /// Number of ';' characters in the trimmed phrase plus one, used to size
        /// GetServerStringArray's result.
        /// </summary>
        private int CountServerStrings(string phrase )
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int separatorCount = 0;
			for (int index = 0; index < length; index++)
			{
				if (phrase.Substring(index, 1) == ";")
				{
					separatorCount++;
				}
			}
			return separatorCount + 1;
		}


        /// <summary>
        /// Splits a ';'-separated list into trimmed entries. Returns an empty array for
        /// blank input.
        /// </summary>
        private string[] GetServerStringArray(string phrase )
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			string[] serverStrings = new string[CountServerStrings(phrase)];
			int stringLength = 0;
			int stringIndex = 0;
			int stringStart = 0;
			int position = 1;
			while (position < phrase.Length)
			{
				stringLength++;
				if (phrase.Substring(position, 1).Contains(";"))
				{
					// The test is always true here because stringLength was just incremented from
					// at least -1. Consecutive ';' therefore produce empty entries that are kept,
					// and "srv1; srv2" yields "srv1" and "srv2".
					if (stringLength >= 0)
					{
						serverStrings[stringIndex] = phrase.Substring(stringStart, stringLength);
						serverStrings[stringIndex] = serverStrings[stringIndex].Trim();
						stringIndex++;
					}
					if (stringIndex == CountServerStrings(phrase))
					{
						return serverStrings;
					}
					stringStart = position + 1;
					stringLength = -1;
				}
				position++;
			}
			serverStrings[stringIndex] = phrase.Substring(stringStart, stringLength + 1).Trim();
			return serverStrings;
		}

    }
}
