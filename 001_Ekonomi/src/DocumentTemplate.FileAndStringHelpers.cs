/*
 * Helper routines for the document form, covering files, check digits, sorting and string
 * splitting. Two header checks open a binary file and look at its first length-prefixed string,
 * and SaveFileSettings writes the file-settings pair under mainDirectory. CheckLuhn and GetLuhn
 * share one weighting scheme. CreateOCR builds a reference from customer, bill and organisation
 * numbers using the form's OCR order, length and fill fields, then ends it with a length digit and
 * GetLuhn's check digit. SortListView and SortComboBox run the same insertion sort, adjust decimal
 * separators to strDecimal and rank values through CompareStrings as numbers, dates or text, while
 * path messages depend on selectedLanguage.
 */
using System;
using System.IO;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
	public partial class DocumentTemplate : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true only when the file opens for reading and its first BinaryReader string,
		/// which is length-prefixed, equals "Users" exactly; a missing file, an unreadable header
		/// or a too-short file all end in the catch and give false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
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
				else
				{
					fileStream.Close();

					return true;
				}
			}
			catch (Exception)
			{
				// fileStream is still null when the constructor itself threw, so the close is
				// wrapped in its own try to keep the method returning false rather than throwing.
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Unlike LoadUsersTest, only the first eight characters of the header string are compared,
		/// so "Settings" followed by more text passes; a header shorter than eight characters makes
		/// Substring throw, which the catch turns into false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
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
				else
				{
					fileStream.Close();

					return true;
				}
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
		}

		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Creates or overwrites Ekonomi.bin in mainDirectory and writes two length-prefixed
		/// strings in this order: the advanced-settings flag as "True" or "False", then
		/// fileNameFileSettings; a reader must take them back in the same order.
		/// </summary>
		private bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try
			{
				bool advancedSettings = useAdvancedFileSettings;
				binaryWriter.Write(advancedSettings.ToString());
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
		/// Returns "" for a null or empty name and the name unchanged for a null or empty
		/// extension. Dots are stripped from the extension, and with removeOtherExtensions
		/// everything from the name's first dot on is cut: ("report.v2.txt", ".pdf", true) gives
		/// "report.pdf", while false gives "report.v2.txt.pdf".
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
			extension = extension.Replace(".", "");
			if (removeOtherExtensions == trueValue)
			{
				for (int i = 0; i < fileName.Length; i++)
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
		/// Validates a number whose last digit is its Luhn check digit. Digits are weighted 1, 2,
		/// 1, 2 from the right, two-digit products lose 9, and the total must end in 0: "125" gives
		/// 5 + 4 + 1 = 10, so true. Dashes and spaces are ignored, any other non-digit makes
		/// Convert.ToInt16 throw and the result false, and an empty string sums to 0 and passes.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			bool result = true;
			short weight = 1;
			short sum = 0;
			short product = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int position = strValue.Length;
			try
			{
				while (position > 0)
				{
					product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
					if (product > 9)
					{
						sum += (short)(product - 9);
					}
					else
					{
						sum += product;
					}
					weight++;
					weight = ((weight == 3) ? ((short)1) : weight);
					position--;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return Convert.ToString(sum).EndsWith("0") == result;
		}

		/// <summary>
		/// Computes the digit to append so the result passes CheckLuhn. Weighting starts at 2 on
		/// the rightmost digit because that digit sits second from the right once the check digit
		/// is added. For "7992739871" the sum is 67, whose last digit 7 gives 10 - 7 = 3. Returns
		/// "E" when a character other than a digit, dash or space is found.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short weight = 2;
			short checkDigit = 0;
			string lastDigit = "";
			short sum = 0;
			short product = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int position = strValue.Length;
			try
			{
				while (position > 0)
				{
					product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
					if (product > 9)
					{
						sum = (short)(sum + product - 9);
					}
					else
					{
						sum = (short)(product + sum);
					}
					weight++;
					weight = ((weight == 3) ? ((short)1) : weight);
					position--;
				}
			}
			catch (Exception)
			{
				return "E";
			}
			string sumText = Convert.ToString(sum);
			lastDigit = sumText.Substring(sumText.Length - 1, 1);
			checkDigit = (short)(10 - Convert.ToInt16(lastDigit));
			// A sum ending in 0 would give 10, which is not a single digit, so it maps to 0.
			checkDigit = ((checkDigit != 10) ? checkDigit : ((short)0));
			return Convert.ToString(checkDigit);
		}

		/// <summary>
		/// Insertion sort on column indexColumn. A parallel array of items is filled with the
		/// placeholder "%&amp;"; each source row is inserted before the first filled slot it should
		/// precede, or into the first placeholder slot, shifting later slots right by copying text.
		/// The list is then cleared and refilled with the new items.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			bool trueValue = true;
			int targetIndex = 0;
			ListViewItem[] sorted = null;
			int count = listView.Items.Count;
			if (count >= 1)
			{
				short subItemCount = (short)listView.Items[0].SubItems.Count;
				bool tryDouble = true;
				bool tryDate = true;
				// Turning off the control's own sorting keeps it from reordering the items as they
				// are added back.
				listView.Sorting = SortOrder.None;
				Cursor = Cursors.WaitCursor;
				string bigCharacter = "%&";
				sorted = new ListViewItem[count];
				for (int i = 0; i < count; i++)
				{
					sorted[i] = new ListViewItem();
					sorted[i].Text = bigCharacter;
					// Each slot gets subItemCount subitems on top of its text, one more than the
					// first row has, so copying a row of that width reaches all of its columns.
					for (uint remaining = (uint)subItemCount; remaining > 0; remaining--)
					{
						sorted[i].SubItems.Add(bigCharacter);
					}
				}
				int doubleFailures = 0;
				int dateFailures = 0;
				string value1 = "";
				string value2 = "";
				int sourceIndex;
				for (sourceIndex = 0; sourceIndex < count; sourceIndex++)
				{
					for (targetIndex = 0; targetIndex < count; targetIndex++)
					{
						// For descending order the operands swap, so the same "less than" test
						// places larger values first.
						if (ascending == trueValue)
						{
							value1 = listView.Items[sourceIndex].SubItems[indexColumn].Text;
							value2 = sorted[targetIndex].SubItems[indexColumn].Text;
						}
						else
						{
							value2 = listView.Items[sourceIndex].SubItems[indexColumn].Text;
							value1 = sorted[targetIndex].SubItems[indexColumn].Text;
						}
						string current = sorted[targetIndex].SubItems[indexColumn].Text;
						if (tryDouble == trueValue)
						{
							try
							{
								// value1 and value2 have their decimal separator normalised to the
								// setting in strDecimal.
								if (strDecimal == ".")
								{
									value1 = value1.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								else if (strDecimal == ",")
								{
									value1 = value1.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								// Number parsing is probed once per source row, at the first slot;
								// after three failing rows tryDouble stays false for the rest of
								// the sort, separators are no longer adjusted and CompareStrings
								// stops trying numbers.
								if (targetIndex == 0)
									Convert.ToDouble(ascending ? value1 : value2);
							}
							catch (Exception)
							{
								doubleFailures++;
								tryDouble = ((doubleFailures > 2) ? false : tryDouble);
							}
						}
						// Same three-strike probe for dates; once tryDate is off, comparison falls
						// back to text unless numbers still parse.
						if (tryDate && targetIndex == 0)
						{
							try
							{
								Convert.ToDateTime(ascending ? value1 : value2);
							}
							catch (Exception)
							{
								dateFailures++;
								tryDate = ((dateFailures > 2) ? false : tryDate);
							}
						}
						// Placeholder slots are never compared against; reaching one means every
						// filled slot sorts before this row. Ascending 3, 1, 2: 3 lands in slot 0,
						// 1 is less than 3 and shifts it to give 1, 3, then 2 passes 1, is less
						// than 3, and gives 1, 2, 3.
						if (CompareStrings(value1, value2, tryDouble, tryDate) < 0 && current != bigCharacter)
						{
							// Shifting runs from the end backwards so each slot is copied before
							// being overwritten; the last slot is a placeholder here because fewer
							// than count rows have been placed.
							for (int j = count - 1; j > targetIndex; j--)
							{
								CloneListViewItem(sorted[j], sorted[j - 1]);
							}
							CloneListViewItem(sorted[targetIndex], listView.Items[sourceIndex]);
							// Setting the index past count ends the scan of slots for this row.
							targetIndex = count + 1;
						}
						else if (current == bigCharacter)
						{
							CloneListViewItem(sorted[targetIndex], listView.Items[sourceIndex]);
							targetIndex = count + 1;
						}
					}
				}
				listView.Items.Clear();
				for (int j = 0; j < count; j++)
				{
					listView.Items.Add(sorted[j]);
				}
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies text into an existing item rather than replacing it, so each slot in SortListView
		/// keeps its own ListViewItem. SubItems[0] is the item text, and subitems are copied up to
		/// the second-to-last index of item1; an exception, such as item2 having fewer subitems, is
		/// swallowed and leaves the rest uncopied.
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
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Tries to compare as numbers, then as dates, then as plain text. If a number parse fails, dates
		/// are tried next when tryDate is set, then text.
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
			// Reached also when number parsing was enabled but failed for either string.
			if (tryDate == trueValue)
			{
				try
				{
					DateTime date1 = Convert.ToDateTime(string1);
					DateTime date2 = Convert.ToDateTime(string2);
					if (date1 < date2)
					{
						return -1;
					}
					if (date1 > date2)
					{
						return 1;
					}
					return 0;
				}
				catch (Exception)
				{
				}
			}
			// string.Compare here is culture-sensitive, and callers use only its sign.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// Date comparison is turned off, so callers of this overload compare as numbers or text
		/// only.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Matches strCheck against patterns separated by ";" or "|", where "%" at the start, end
		/// or both means suffix, prefix or substring match. Matching is case-sensitive and both
		/// sides are trimmed; "Invoice 12" matches "Inv%;%99" through the prefix pattern. Null
		/// arguments throw on Trim.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				string[] patterns = null;
				int patternCount = 1;
				// The last character is not counted as a separator, so a trailing ";" adds no
				// empty pattern: "a;b;" gives two.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						patternCount++;
					}
				}
				patterns = new string[patternCount];
				for (int j = 0; j < patterns.Length; j++)
				{
					patterns[j] = "";
				}
				short patternIndex = 0;
				short start = 0;
				// The appended separators make sure the last pattern is closed; the break stops
				// once every counted slot is filled.
				strSubStrings += ";;";
				for (int k = 0; k < strSubStrings.Length - 1; k++)
				{
					if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
					{
						patterns[patternIndex] = strSubStrings.Substring(start, k - start).Trim();
						start = (short)(k + 1);
						patternIndex++;
						if (patternIndex == patterns.Length)
						{
							break;
						}
					}
				}
				for (int l = 0; l < patterns.Length; l++)
				{
					// A lone "%" matches anything, ahead of the length checks below.
					if (patterns[l] == "%")
					{
						return true;
					}
					// Patterns that are only wildcards, or whose text is longer than strCheck, can
					// never match and are skipped.
					if (patterns[l].Replace("%", "").Length <= 0 || patterns[l].Replace("%", "").Length > strCheck.Length)
					{
						continue;
					}
					if (!patterns[l].Contains("%") && patterns[l] == strCheck)
					{
						return true;
					}
					if (patterns[l].Substring(patterns[l].Length - 1, 1) == "%" && patterns[l].Substring(0, 1) == "%")
					{
						patterns[l] = patterns[l].Substring(1, patterns[l].Length - 2);
						if (strCheck.Contains(patterns[l]) || strCheck == patterns[l])
						{
							return true;
						}
						continue;
					}
					if (patterns[l].Substring(patterns[l].Length - 1, 1) == "%")
					{
						patterns[l] = patterns[l].Substring(0, patterns[l].Length - 1);
						if (patterns[l].Length <= strCheck.Length && strCheck.Substring(0, patterns[l].Length) == patterns[l])
						{
							return true;
						}
						continue;
					}
					// A pattern whose only "%" sits in the middle, such as "a%b", takes none of
					// these branches and matches nothing.
					if (patterns[l].Substring(0, 1) == "%")
					{
						patterns[l] = patterns[l].Substring(1, patterns[l].Length - 1);
						if (patterns[l].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - patterns[l].Length, patterns[l].Length) == patterns[l])
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Builds a payment reference from the three numbers, placed in the order their order
		/// settings give (1, 2, 3); a part with any other order value is left out. Returns "0" when
		/// OCR use is off.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (!ocrUse)
			{
				return "0";
			}
			string ocr = "";
			if (ocrCustomerNumberOrder == 1)
			{
				ocr += customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				ocr += billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				ocr += organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				ocr += customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				ocr += billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				ocr += organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				ocr += customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				ocr += billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				ocr += organisationNumber;
			}
			// Padding first takes up to the missing length from the start of fillOcrNumber, then
			// zeros, and the result is then cut to maximumOcrNumber.
			if (ocr.Length < minimumOcrNumber)
			{
				short fillLength = (short)(minimumOcrNumber - ocr.Length);
				if (fillLength > fillOcrNumber.Length)
				{
					fillLength = (short)fillOcrNumber.Length;
				}
				ocr += fillOcrNumber.Substring(0, fillLength);
			}
			if (ocr.Length < minimumOcrNumber)
			{
				string zeros = "0000000000000000000000000000000000000000";
				ocr += zeros.Substring(0, minimumOcrNumber - ocr.Length);
			}
			if (ocr.Length > maximumOcrNumber)
			{
				ocr = ocr.Substring(0, maximumOcrNumber);
			}
			// The length digit, the last digit of the length for lengths up to 99, replaces the
			// last two characters together with the check digit, so the total length is kept.
			// Customer "123" first, bill "4567" second, organisation left out, fill "9", minimum
			// 10: "1234567" pads to "1234567900", length 10 gives "0", "12345679" plus "0" is
			// "123456790", and its Luhn digit 5 yields "1234567905".
			string lengthDigit = Convert.ToString(ocr.Length);
			if (lengthDigit.Length > 1)
			{
				lengthDigit = lengthDigit.Substring(1, 1);
			}
			ocr = ocr.Substring(0, ocr.Length - 2);
			ocr += lengthDigit;
			ocr += GetLuhn(ocr);
			return ocr;
		}

		/// <summary>
		/// Apostrophes and asterisks are always removed; with fileName set, separators and other
		/// characters Windows rejects in file names go too, so a whole path should be passed with
		/// fileName false.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			bool trueValue = true;
			path = path.Replace("'", "");
			path = path.Replace("*", "");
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
		/// Returns true for an existing directory. Otherwise, with createPath, asks in
		/// selectedLanguage whether to create it and returns true only if the user agrees and
		/// creation succeeds; without createPath it reports an invalid path. Each false result
		/// other than the user answering No shows a message box.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			bool trueValue = true;
			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath == trueValue)
			{
				string question;
				if (selectedLanguage == "en")
				{
					question = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				// The question box is owned by this form, unlike the two error boxes below.
				if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
					string errorText;
					if (selectedLanguage == "en")
					{
						errorText = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						errorText = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						errorText = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						errorText = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						errorText = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(errorText, GetMessageTitle(errorText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					return false;
				}
			}
			string invalidText;
			if (selectedLanguage == "en")
			{
				invalidText = "The path is invalid.";
			}
			else if (selectedLanguage == "no")
			{
				invalidText = "Filbanen er ugyldig.";
			}
			else if (selectedLanguage == "de")
			{
				invalidText = "Filstien er ugyldig.";
			}
			else if (selectedLanguage == "fi")
			{
				invalidText = "Hakemistoa ei voitu luoda.";
			}
			else
			{
				invalidText = "Sökvägen är ogiltig.";
			}
			MessageBox.Show(invalidText, GetMessageTitle(invalidText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			return false;
		}

		/// <summary>
		/// Silent counterpart of ValidPath: creates the directory without asking and turns any
		/// failure into false.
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
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Same insertion sort as SortListView, over the items' ToString() texts, with shifting
		/// moving string references. The box is refilled with those strings, so the original item
		/// objects are replaced by their text.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			bool trueValue = true;
			int limit = 0;
			short count = (short)comboBox.Items.Count;
			if (count >= 1)
			{
				string value1 = null;
				string[] sorted = null;
				bool tryDouble = true;
				bool tryDate = true;
				string bigCharacter = "%&";
				sorted = new string[count];
				int fillIndex = 0;
				int targetIndex;
				for (limit = count; fillIndex < limit; fillIndex++)
				{
					sorted[fillIndex] = bigCharacter;
				}
				int doubleFailures = 0;
				int dateFailures = 0;
				int i = 0;
				while (true)
				{
                    limit = count;
					if (i >= limit)
					{
						break;
					}
					for (targetIndex = 0; ; targetIndex++)
					{
                        limit = count;
						if (targetIndex >= limit)
						{
							break;
						}
						string value2;
						if (ascending == trueValue)
						{
							value1 = comboBox.Items[i].ToString();
							value2 = sorted[targetIndex];
						}
						else
						{
							value1 = sorted[targetIndex];
							value2 = comboBox.Items[i].ToString();
						}
						string current = sorted[targetIndex];
						if (tryDouble == trueValue)
						{
							try
							{
								if (strDecimal == ".")
								{
									value1 = value1.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								else if (strDecimal == ",")
								{
									value1 = value1.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								if (targetIndex == 0)
									Convert.ToDouble(ascending ? value1 : value2);
							}
							catch (Exception)
							{
								doubleFailures++;
								tryDouble = ((doubleFailures > 2) ? false : tryDouble);
							}
						}
						if (tryDate)
						{
							try
							{
								Convert.ToDateTime(value1);
							}
							catch (Exception)
							{
								dateFailures++;
								tryDate = ((dateFailures > 2) ? false : tryDate);
							}
						}
						// This overload never compares dates, so the order is numeric while
						// tryDouble holds and text after that.
						if (CompareStrings(value1, value2, tryDouble) < 0 && current != bigCharacter)
						{
							for (int j = count - 1; j > targetIndex; j--)
							{
								sorted[j] = sorted[j - 1];
							}
							sorted[targetIndex] = comboBox.Items[i].ToString();
                            limit = count;
							targetIndex = limit + 1;
						}
						else if (current == bigCharacter)
						{
							sorted[targetIndex] = comboBox.Items[i].ToString();
                            limit = count;
							targetIndex = limit + 1;
						}
					}
					i++;
				}
				comboBox.Items.Clear();
				for (int k = 0; k < count; k++)
				{
					comboBox.Items.Add(sorted[k]);
				}
			}
		}

		/// <summary>
		/// Counts single-character occurrences of divider in the trimmed phrase plus one, so an
		/// empty phrase gives 1 and "a;;b" gives 3; a divider longer than one character never
		/// matches.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int dividerCount = 0;
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == divider)
				{
					dividerCount++;
				}
			}
			return dividerCount + 1;
		}

		/// <summary>
		/// Counts spaces plus one after trimming, with 0 only for an empty phrase; each space in a
		/// run counts, so "a  b" gives 3.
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
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == " ")
				{
					spaceCount++;
				}
			}
			return spaceCount + 1;
		}

		/// <summary>
		/// Splits on a single-character divider and trims each part.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			// Empty pieces are kept: "a; b ;c" gives "a", "b", "c", "a;" gives "a" and "", and an
			// empty phrase gives one empty string because CountWords returns 1.
			phrase = phrase.Trim();
			short wordCount = (short)CountWords(phrase, divider);
			if (wordCount == 0)
			{
				string[] emptyWords = new string[1];
				emptyWords[0] = "";
				return emptyWords;
			}
			string[] words = new string[wordCount];
			for (int i = 0; i < words.Length; i++)
			{
				words[i] = "";
			}
			// length starts at -1 and is raised before each check, so at a divider it equals the
			// characters since start, the word without the divider.
			int length = -1;
			int start = 0;
			int index = 0;
			for (int position = 0; position < phrase.Length; position++)
			{
				length++;
				if (phrase.Substring(position, 1).Contains(divider))
				{
					words[index] = phrase.Substring(start, length);
					words[index] = words[index].Trim();
					index++;
					if (index == CountWords(phrase, divider))
					{
						return words;
					}
					start = position + 1;
					length = -1;
				}
			}
			if (phrase.Length > 0)
			{
				words[index] = phrase.Substring(start, length + 1).Trim();
			}
			return words;
		}

		/// <summary>
		/// Splits on spaces and drops the empty pieces that runs of spaces would create: "a  b"
		/// sizes the array for 3, and Array.Resize trims it to "a", "b". An empty phrase gives an
		/// empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			string[] words = new string[CountWords(phrase)];
			int length = 0;
			int start = 0;
			int index = 0;
			// Scanning starts at index 1 with length already counting the first character.
			for (int position = 1; position < phrase.Length; position++)
			{
				length++;
				if (phrase.Substring(position, 1).Contains(" "))
				{
					if (length != 0)
					{
						words[index] = phrase.Substring(start, length);
						index++;
					}
					if (index == CountWords(phrase))
					{
						return words;
					}
					start = position + 1;
					length = -1;
				}
			}
			words[index] = phrase.Substring(start, length + 1);
			Array.Resize(ref words, index + 1);
			return words;
		}

		/// <summary>
		/// Maps stored numbers 0, 1 and 2 to None, Limited and Full; any other value shows an error
		/// box and falls back to None.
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

		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int separatorCount = 0;
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == ";")
				{
					separatorCount++;
				}
			}
			return separatorCount + 1;
		}

		/// <summary>
		/// Splits a ";"-separated server list and trims each entry; empty entries are kept, so
		/// "srv1; srv2;" gives "srv1", "srv2" and "". An empty phrase gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			string[] servers = new string[CountServerStrings(phrase)];
			int length = 0;
			int start = 0;
			int index = 0;
			for (int position = 1; position < phrase.Length; position++)
			{
				length++;
				if (phrase.Substring(position, 1).Contains(";"))
				{
					servers[index] = phrase.Substring(start, length);
					servers[index] = servers[index].Trim();
					index++;
					if (index == CountServerStrings(phrase))
					{
						return servers;
					}
					start = position + 1;
					length = -1;
				}
			}
			servers[index] = phrase.Substring(start, length + 1).Trim();
			return servers;
		}
	}
}
