/*
 * Collects helper routines for the ExportListStock form, covering several jobs. They check
 * settings and user file headers, write the settings file, fix file extensions, and compute and
 * verify Luhn check digits, which CreateOCR uses to build payment references. They also
 * insertion-sort ListView and ComboBox contents through CompareStrings, match text against
 * %-wildcard pattern lists, and clean or create paths with prompts in the selected language.
 * Finally, they split phrases and server lists into pieces. The methods read form fields such as
 * strDecimal, selectedLanguage, mainDirectory and the ocr* settings rather than taking them as
 * parameters.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ExportListStock : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true only when the file opens for reading and its first BinaryReader string
		/// (length-prefixed) equals "Users". A missing file, an unreadable file or a different
		/// header all give false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				if (binaryReader.ReadString() != "Users")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				// fileStream is still null if the constructor threw; Close then throws, and the
				// empty catch swallows that.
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
		/// Works like LoadUsersTest, but only the first eight characters of the header string are
		/// compared.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				// A header shorter than eight characters makes Substring throw, which the catch
				// turns into false. Any header that starts with "Settings" passes.
				if (binaryReader.ReadString().Substring(0, 8) != "Settings")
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

		private bool SaveFileSettings()
		{
			// mainDirectory is joined without a separator, so it must already end with one.
			// FileMode.Create overwrites an existing file, and an error while opening it is
			// outside the try and reaches the caller.
			FileStream output = new FileStream($"{mainDirectory}Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(output);
			try
			{
				// The flag is stored as its text, "True" or "False", followed by the file name.
				// Both are length-prefixed strings, and a reader must take them in this order.
				binaryWriter.Write(useAdvancedFileSettings.ToString());
				binaryWriter.Write(fileNameFileSettings);
			}
			catch (Exception)
			{
				output.Close();
				return false;
			}
			output.Close();
			return true;
		}

		/// <summary>
		/// Returns "" for an empty name and the name unchanged for an empty extension.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			bool trueValue = true;
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			// Dots are stripped so that ".txt" and "txt" give the same result.
			extension = extension.Replace(".", "");
			// Cuts at the first dot anywhere in fileName, so "report.2020.csv" with "xlsx" becomes
			// "report.xlsx". Without removal, "a.csv" becomes "a.csv.txt".
			if (removeOtherExtensions == trueValue)
			{
				int position = 0;
				int lastPosition = fileName.Length - 1;
				while (position <= lastPosition)
				{
					if (fileName.Substring(position, 1) == ".")
					{
						fileName = fileName.Substring(0, position);
						break;
					}
					position++;
				}
			}
			return $"{fileName}.{extension}";
		}

		/// <summary>
		/// Checks a number that ends in its Luhn check digit. Dashes and spaces are ignored, and
		/// any other non-digit makes Convert.ToInt16 throw, giving false. An empty string leaves
		/// the sum at 0 and returns true.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			bool trueValue = true;
			short weight = 1;
			short sum = 0;
			short product = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			// Walks from the rightmost digit with weights 1, 2, 1, 2... For "18": 8*1=8 and 1*2=2,
			// the sum is 10, and it is valid.
			int position = strValue.Length;
			while (position > 0)
			{
				try
				{
					product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
				}
				catch (Exception)
				{
					return false;
				}
				// A product of 10 to 18 minus 9 equals its digit sum, for example 14 becomes 5.
				if (product > 9)
				{
					sum = (short)(sum + product - 9);
				}
				else
				{
					sum = (short)(product + sum);
				}
				weight = (short)(weight + 1);
				// The weight wraps from 3 back to 1, so it alternates between 1 and 2.
				weight = ((weight != 3) ? weight : ((short)1));
				position--;
			}
			return Convert.ToString(sum).EndsWith("0") == trueValue;
		}

		/// <summary>
		/// Computes the Luhn check digit to append to strValue, or "E" if a character other than a
		/// digit, dash or space is found.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			// Starts at weight 2 because the rightmost payload digit will sit left of the appended
			// check digit. For "1": 1*2=2, so the check digit is 10-2=8, and CheckLuhn accepts
			// "18".
			short weight = 2;
			short sum = 0;
			short checkDigit = 0;
			short product = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int position = strValue.Length;
			while (position > 0)
			{
				try
				{
					product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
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
				weight = (short)(weight + 1);
				weight = ((weight != 3) ? weight : ((short)1));
				position--;
			}
			string sumText = Convert.ToString(sum);
			string lastDigit = sumText.Substring(sumText.Length - 1, 1);
			// The check digit is 10 minus the sum's last digit, and 10 is mapped to 0. An empty
			// input gives "0".
			checkDigit = (short)(10 - Convert.ToInt16(lastDigit));
			checkDigit = ((checkDigit != 10) ? checkDigit : ((short)0));
			return Convert.ToString(checkDigit);
		}

		/// <summary>
		/// Sorts rows by the text in column indexColumn with an insertion sort over an array of
		/// placeholder items. Each source row goes before the first filled slot it compares less
		/// than, or into the first empty slot. Equal keys keep their original order, and the work
		/// grows quadratically with the row count.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			bool trueValue = true;
			int itemCount = listView.Items.Count;
			if (itemCount >= 1)
			{
				short subItemCount = (short)listView.Items[0].SubItems.Count;
				bool tryDouble = true;
				bool tryDate = true;
				// Built-in sorting is switched off so the re-added items keep the order built
				// here.
				listView.Sorting = SortOrder.None;
				Cursor = Cursors.WaitCursor;
				// A slot whose sort-column text is exactly "%&" counts as empty, so a real cell
				// holding that text is treated as a free slot.
				string emptyText = "%&";
				// Each placeholder gets subItemCount extra subitems, so its SubItems count is one
				// more than the source's. CloneListViewItem relies on that to copy every source
				// column.
				ListViewItem[] sortedItems = new ListViewItem[itemCount];
				for (int index = 0; index < itemCount; index++)
				{
					sortedItems[index] = new ListViewItem();
					sortedItems[index].Text = emptyText;
					for (int subIndex = 1; subIndex <= subItemCount; subIndex++)
					{
						sortedItems[index].SubItems.Add(emptyText);
					}
				}
				// After the third source row that fails to parse as a number or as a date, that
				// kind of comparison is turned off for the rest of the sort. It never turns back
				// on.
				int doubleFailures = 0;
				int dateFailures = 0;
				for (int sourceIndex = 0; sourceIndex < itemCount; sourceIndex++)
				{
					int targetIndex = 0;
					while (targetIndex < itemCount)
					{
						string valueText;
						string otherText;
						// Descending swaps the operands, so a row is placed before the first slot
						// that compares less than it.
						if (ascending == trueValue)
						{
							valueText = listView.Items[sourceIndex].SubItems[indexColumn].Text;
							otherText = sortedItems[targetIndex].SubItems[indexColumn].Text;
						}
						else
						{
							otherText = listView.Items[sourceIndex].SubItems[indexColumn].Text;
							valueText = sortedItems[targetIndex].SubItems[indexColumn].Text;
						}
						// targetText is read before the decimal-separator rewriting below, so the
						// placeholder test sees the stored text.
						string targetText = sortedItems[targetIndex].SubItems[indexColumn].Text;
						if (tryDouble == trueValue)
						{
							try
							{
								// Decimal separators are swapped to match strDecimal before
								// parsing. valueText and otherText are rewritten, and the
								// rewritten texts are what gets compared.
								if (strDecimal == ".")
								{
									valueText = valueText.Replace(",", ".");
									otherText = otherText.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									valueText = valueText.Replace(".", ",");
									otherText = otherText.Replace(".", ",");
								}
								// The parse test runs once per source row, at the first slot. In
								// either direction the expression picks the source row's text.
								if (targetIndex == 0)
									Convert.ToDouble(ascending ? valueText : otherText);
							}
							catch (Exception)
							{
								doubleFailures++;
								tryDouble = ((doubleFailures > 2) ? false : tryDouble);
							}
						}
						if (tryDate == trueValue && targetIndex == 0)
						{
							try
							{
								Convert.ToDateTime(ascending ? valueText : otherText);
							}
							catch (Exception)
							{
								dateFailures++;
								tryDate = ((dateFailures > 2) ? false : tryDate);
							}
						}
						// Slots fill front to back, so while rows remain the last slot is still a
						// placeholder. Shifting it out loses nothing.
						if (CompareStrings(valueText, otherText, tryDouble, tryDate) < 0 && targetText != emptyText)
						{
							for (int shiftIndex = itemCount - 1; shiftIndex > targetIndex; shiftIndex--)
							{
								CloneListViewItem(sortedItems[shiftIndex], sortedItems[shiftIndex - 1]);
							}
							CloneListViewItem(sortedItems[targetIndex], listView.Items[sourceIndex]);
							// Setting targetIndex past the end, followed by the increment, ends
							// the scan for this row.
							targetIndex = itemCount + 1;
						}
						else if (targetText == emptyText)
						{
							CloneListViewItem(sortedItems[targetIndex], listView.Items[sourceIndex]);
							targetIndex = itemCount + 1;
						}
						targetIndex++;
					}
				}
				// The new items carry only copied texts, so other properties of the original items
				// are not kept.
				listView.Items.Clear();
				for (int index = 0; index < itemCount; index++)
				{
					listView.Items.Add(sortedItems[index]);
				}
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the Text of item2 into item1, then subitem texts up to item1's count minus one,
		/// where index 0 is the Text again. A source with fewer subitems throws part way; the
		/// exception is swallowed and the remaining texts keep their old values.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				int index = 0;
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
		/// Compares as numbers first, then as dates, then as ordinal-culture strings. If a number parse
		/// fails, dates are tried next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			bool trueValue = true;
			if (tryDouble == trueValue)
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
			if (tryDate == trueValue)
			{
				try
				{
					DateTime value = Convert.ToDateTime(string1);
					DateTime value2 = Convert.ToDateTime(string2);
					if (value < value2)
					{
						return -1;
					}
					if (value > value2)
					{
						return 1;
					}
					return 0;
				}
				catch (Exception)
				{
				}
			}
			// string.Compare with two strings uses the current culture. Any sign it returns is
			// passed on as a short.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// Passes tryDate as false, so callers of this overload never get date comparison.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Returns true if trimmed strCheck matches any pattern in strSubStrings, separated by ";"
		/// or "|" and trimmed. "%" alone matches anything, and a pattern without % needs an exact
		/// match. "x%" means starts with, "%x" ends with and "%x%" contains. Matching is
		/// case-sensitive, and neither argument may be null.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				int partCount = 1;
				// The last character is not counted, so a trailing separator does not add an empty
				// part.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						partCount++;
					}
				}
				string[] parts = new string[partCount];
				for (int j = 0; j < parts.Length; j++)
				{
					parts[j] = "";
				}
				short partIndex = 0;
				short partStart = 0;
				// The appended ";;" ends the final part. For "abc%;%xyz" the parts are "abc%" and
				// "%xyz", and the loop breaks once both slots are filled.
				strSubStrings = $"{strSubStrings};;";
				for (int k = 0; k < strSubStrings.Length - 1; k++)
				{
					if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
					{
						parts[partIndex] = strSubStrings.Substring(partStart, k - partStart).Trim();
						partStart = (short)(k + 1);
						partIndex = (short)(partIndex + 1);
						if (partIndex == parts.Length)
						{
							break;
						}
					}
				}
				for (int l = 0; l < parts.Length; l++)
				{
					// A bare "%" matches any non-empty strCheck.
					if (parts[l] == "%")
					{
						return true;
					}
					// Patterns that are empty after removing %, or longer than strCheck, are
					// skipped. A % only in the middle, as in "a%b", never matches.
					if (parts[l].Replace("%", "").Length > 0 && parts[l].Replace("%", "").Length <= strCheck.Length)
					{
						if (!parts[l].Contains("%") && parts[l] == strCheck)
						{
							return true;
						}
						if (parts[l].Substring(parts[l].Length - 1, 1) == "%" && parts[l].Substring(0, 1) == "%")
						{
							parts[l] = parts[l].Substring(1, parts[l].Length - 2);
							if (strCheck.Contains(parts[l]) || strCheck == parts[l])
							{
								return true;
							}
						}
						else if (parts[l].Substring(parts[l].Length - 1, 1) == "%")
						{
							parts[l] = parts[l].Substring(0, parts[l].Length - 1);
							if (parts[l].Length <= strCheck.Length && strCheck.Substring(0, parts[l].Length) == parts[l])
							{
								return true;
							}
						}
						else if (parts[l].Substring(0, 1) == "%")
						{
							parts[l] = parts[l].Substring(1, parts[l].Length - 1);
							if (parts[l].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - parts[l].Length, parts[l].Length) == parts[l])
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a payment reference from up to three numbers, padded and truncated to the
		/// configured limits. It ends with a length digit and a Luhn check digit, or returns "0"
		/// when OCR is turned off.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (!ocrUse)
			{
				return "0";
			}
			string ocrNumber = "";
			// The numbers are placed by their order values 1, 2 and 3, and a number with any other
			// order value is left out. Equal order values join in the order customer, bill,
			// organisation.
			if (ocrCustomerNumberOrder == 1)
			{
				ocrNumber += customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				ocrNumber += billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				ocrNumber += organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				ocrNumber += customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				ocrNumber += billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				ocrNumber += organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				ocrNumber += customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				ocrNumber += billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				ocrNumber += organisationNumber;
			}
			// Padding first takes characters from fillOcrNumber, as many as it has. Zeros then
			// make up any remaining shortfall.
			if (ocrNumber.Length < minimumOcrNumber)
			{
				short fillLength = (short)(minimumOcrNumber - ocrNumber.Length);
				if (fillLength > fillOcrNumber.Length)
				{
					fillLength = (short)fillOcrNumber.Length;
				}
				ocrNumber += fillOcrNumber.Substring(0, fillLength);
			}
			if (ocrNumber.Length < minimumOcrNumber)
			{
				string zeros = "0000000000000000000000000000000000000000";
				ocrNumber += zeros.Substring(0, minimumOcrNumber - ocrNumber.Length);
			}
			short maximumLength = maximumOcrNumber;
			// Truncation keeps the leftmost maximumOcrNumber characters.
			if (ocrNumber.Length > maximumLength)
			{
				ocrNumber = ocrNumber.Substring(0, maximumLength);
			}
			// For lengths 10 to 99, the second character of the length text is its last digit.
			string lengthDigit = Convert.ToString(ocrNumber.Length);
			if (lengthDigit.Length > 1)
			{
				lengthDigit = lengthDigit.Substring(1, 1);
			}
			// The last two characters are replaced by the length digit and the check digit, so the
			// total length stays the same. The number needs at least two characters here or
			// Substring throws.
			ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
			ocrNumber += lengthDigit;
			// With customer "123" first, bill "4567" second, organisation unused, minimum 10 and
			// fillOcrNumber empty, the result is "1234567000". Then "123456700" is built, and
			// GetLuhn appends 4, giving "1234567004". Non-digit input gives a trailing "E".
			return ocrNumber + GetLuhn(ocrNumber);
		}

		/// <summary>
		/// Quotes and asterisks are always removed.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			bool trueValue = true;
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			// For a file name, the separators and other reserved characters are removed too, so
			// the result holds no directory parts.
			if (fileName == trueValue)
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
		/// An existing directory returns true with no prompt. Otherwise, with createPath set, the
		/// user is asked and the directory is created on Yes. Without createPath, an invalid-path
		/// message is shown. Every non-success path returns false.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			bool trueValue = true;
			// Any selectedLanguage value not listed below gets the else-branch text.
			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath == trueValue)
			{
				string question;
				if (selectedLanguage == "en")
				{
					question = $"The specified directory '{path}' does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					question = $"Den angitte mappen '{path}' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					question = $"Den angivne mappe '{path}' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					question = $"Määritettyä hakemistoa '{path}' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					question = $"Den angivna katalogen '{path}' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				try
				{
					Directory.CreateDirectory(path);
				}
				catch (Exception)
				{
					string errorMessage;
					if (selectedLanguage == "en")
					{
						errorMessage = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						errorMessage = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						errorMessage = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						errorMessage = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						errorMessage = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
				return true;
			}
			string invalidMessage;
			if (selectedLanguage == "en")
			{
				invalidMessage = "The path is invalid.";
			}
			else if (selectedLanguage == "no")
			{
				invalidMessage = "Filbanen er ugyldig.";
			}
			else if (selectedLanguage == "de")
			{
				invalidMessage = "Filstien er ugyldig.";
			}
			else if (selectedLanguage == "fi")
			{
				invalidMessage = "Hakemistoa ei voitu luoda.";
			}
			else
			{
				invalidMessage = "Sökvägen är ogiltig.";
			}
			MessageBox.Show(invalidMessage, GetMessageTitle(invalidMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return false;
		}

		/// <summary>
		/// Works like ValidPath with creation, but with no prompt or message. Any exception from
		/// CreateDirectory gives false.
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
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Uses the same insertion sort and "%&amp;" placeholder as SortListView, applied to the
		/// items' ToString texts.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			bool trueValue = true;
			short itemCount = (short)comboBox.Items.Count;
			if (itemCount >= 1)
			{
				bool tryDouble = true;
				bool tryDate = true;
				string emptyText = "%&";
				string[] sortedItems = new string[itemCount];
				for (int index = 0; index < itemCount; index++)
				{
					sortedItems[index] = emptyText;
				}
				int doubleFailures = 0;
				int dateFailures = 0;
				for (int sourceIndex = 0; sourceIndex < itemCount; sourceIndex++)
				{
					int targetIndex = 0;
					while (targetIndex < itemCount)
					{
						string valueText;
						string otherText;
						if (ascending == trueValue)
						{
							valueText = comboBox.Items[sourceIndex].ToString();
							otherText = sortedItems[targetIndex];
						}
						else
						{
							valueText = sortedItems[targetIndex];
							otherText = comboBox.Items[sourceIndex].ToString();
						}
						string targetText = sortedItems[targetIndex];
						if (tryDouble == trueValue)
						{
							try
							{
								if (strDecimal == ".")
								{
									valueText = valueText.Replace(",", ".");
									otherText = otherText.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									valueText = valueText.Replace(".", ",");
									otherText = otherText.Replace(".", ",");
								}
								if (targetIndex == 0)
									Convert.ToDouble(ascending ? valueText : otherText);
							}
							catch (Exception)
							{
								doubleFailures++;
								tryDouble = ((doubleFailures > 2) ? false : tryDouble);
							}
						}
						if (tryDate == trueValue)
						{
							try
							{
								Convert.ToDateTime(valueText);
							}
							catch (Exception)
							{
								dateFailures++;
								tryDate = ((dateFailures > 2) ? false : tryDate);
							}
						}
						// The three-argument overload never compares dates, so the date parse
						// results above do not affect the order.
						if (CompareStrings(valueText, otherText, tryDouble) < 0 && targetText != emptyText)
						{
							for (int shiftIndex = itemCount - 1; shiftIndex > targetIndex; shiftIndex--)
							{
								sortedItems[shiftIndex] = sortedItems[shiftIndex - 1];
							}
							sortedItems[targetIndex] = comboBox.Items[sourceIndex].ToString();
							targetIndex = itemCount + 1;
						}
						else if (targetText == emptyText)
						{
							sortedItems[targetIndex] = comboBox.Items[sourceIndex].ToString();
							targetIndex = itemCount + 1;
						}
						targetIndex++;
					}
				}
				// Items are re-added as strings, so objects that were not strings are replaced by
				// their ToString text.
				comboBox.Items.Clear();
				for (int index = 0; index < itemCount; index++)
				{
					comboBox.Items.Add((object)sortedItems[index]);
				}
			}
		}

		/// <summary>
		/// Counts one-character divider hits in the trimmed phrase and adds one. An empty phrase
		/// therefore gives 1, and a divider longer than one character never matches.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int dividerCount = 0;
			for (int position = 0; position < length; position++)
			{
				if (phrase.Substring(position, 1) == divider)
				{
					dividerCount++;
				}
			}
			return dividerCount + 1;
		}

		/// <summary>
		/// Counts spaces plus one, with 0 for an empty or blank phrase. Runs of spaces count each
		/// space.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int length = phrase.Length;
			int spaceCount = 0;
			for (int position = 0; position < length; position++)
			{
				if (phrase.Substring(position, 1) == " ")
				{
					spaceCount++;
				}
			}
			return spaceCount + 1;
		}

		/// <summary>
		/// Splits on divider with each piece trimmed.
		/// CountWords never returns 0, so the empty branch is not reached by a normal call.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			short wordCount = (short)CountWords(phrase, divider);
			phrase = phrase.Trim();
			if (wordCount == 0)
			{
				string[] emptyWords = new string[1];
				emptyWords[0] = "";
				return emptyWords;
			}
			string[] words = new string[wordCount];
			for (int index = 0; index < words.Length; index++)
			{
				words[index] = "";
			}
			// length starts at -1 and grows before each test, so at a divider it equals position
			// minus start. "a;b" gives "a" here and "b" after the loop.
			int length = -1;
			int start = 0;
			int wordIndex = 0;
			for (int position = 0; position < phrase.Length; position++)
			{
				length++;
				if (!phrase.Substring(position, 1).Contains(divider))
				{
					continue;
				}
				if (length >= 0)
				{
					words[wordIndex] = phrase.Substring(start, length);
					words[wordIndex] = words[wordIndex].Trim();
					wordIndex++;
				}
				if (wordIndex == CountWords(phrase, divider))
				{
					return words;
				}
				start = position + 1;
				length = -1;
			}
			if (phrase.Length > 0)
			{
				// A phrase ending with the divider leaves start at the end, so the last word is
				// "".
				words[wordIndex] = phrase.Substring(start, length + 1).Trim();
			}
			return words;
		}

		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			// Array length is spaces plus one. Consecutive spaces give fewer words than slots, so
			// the array is cut to the words stored.
			string[] words = new string[CountWords(phrase)];
			int length = 0;
			int start = 0;
			int wordIndex = 0;
			// Starting at position 1 with length 0 counts the first character as part of the first
			// word. "ab cd" gives "ab", then "cd" after the loop.
			for (int position = 1; position < phrase.Length; position++)
			{
				length++;
				if (!phrase.Substring(position, 1).Contains(" "))
				{
					continue;
				}
				// Zero length means this space directly follows another, so no word is stored.
				if (length != 0)
				{
					words[wordIndex] = phrase.Substring(start, length);
					wordIndex++;
				}
				if (wordIndex == CountWords(phrase))
				{
					return words;
				}
				start = position + 1;
				length = -1;
			}
			words[wordIndex] = phrase.Substring(start, length + 1);
			Array.Resize(ref words, wordIndex + 1);
			return words;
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
		/// Returns the number of ";" characters in the trimmed phrase plus one.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int separatorCount = 0;
			for (int position = 0; position < length; position++)
			{
				if (phrase.Substring(position, 1) == ";")
				{
					separatorCount++;
				}
			}
			return separatorCount + 1;
		}

		/// <summary>
		/// Splits a ";"-separated server list. Each piece is trimmed.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			string[] serverStrings = new string[CountServerStrings(phrase)];
			int length = 0;
			int start = 0;
			int stringIndex = 0;
			// Same scanning scheme as GetWords(phrase): the first character is taken into the
			// first piece without testing it.
			for (int position = 1; position < phrase.Length; position++)
			{
				length++;
				if (!phrase.Substring(position, 1).Contains(";"))
				{
					continue;
				}
				// Adjacent separators store an empty string, so "a;;b" gives "a", "", "b" and a
				// trailing ";" gives a final "".
				if (length >= 0)
				{
					serverStrings[stringIndex] = phrase.Substring(start, length);
					serverStrings[stringIndex] = serverStrings[stringIndex].Trim();
					stringIndex++;
				}
				if (stringIndex == CountServerStrings(phrase))
				{
					return serverStrings;
				}
				start = position + 1;
				length = -1;
			}
			serverStrings[stringIndex] = phrase.Substring(start, length + 1).Trim();
			return serverStrings;
		}
	}
}
