/*
 * These are helpers the form uses to check the header of binary user and settings files, write the
 * file-settings record, build file names and directories, compute Luhn digits and OCR numbers,
 * match text against '%' patterns, sort ListView and ComboBox contents in place, and split text
 * into words or server entries. They read form fields such as strDecimal, selectedLanguage,
 * mainDirectory and the OCR settings, and only SaveFileSettings writes anything outside the
 * controls it is given. CreateOCR ends with GetLuhn, whose check digit CheckLuhn accepts. Both
 * sorters rely on CompareStrings, which tries numbers, then dates, then text. Many failures become
 * false, "E", or a swallowed exception instead of propagating.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.IO.Compression;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ExportListPayment : Form
	{
		/// <summary>
		/// Reads the first length-prefixed string with BinaryReader and accepts the file only when
		/// it is exactly "Users". A missing, unreadable or empty file gives false instead of
		/// throwing.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			bool result;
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
				// If the FileStream constructor itself failed, fileStream is still null, so Close
				// throws here; the inner catch swallows that and false is still returned.
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
				result = false;
				return result;
			}
			return true;
		}

		/// <summary>
		/// Same header test as LoadUsersTest, but only the first eight characters must be
		/// "Settings", so any longer header that starts with that word passes. A header shorter
		/// than eight characters makes Substring throw, which gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			bool result;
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
				result = false;
				return result;
			}
			return true;
		}

		/// <summary>
		/// Reads nothing and always reports success.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Overwrites Ekonomi.bin in mainDirectory (FileMode.Create truncates an existing file)
		/// with two strings: the advanced flag as text, "True" or "False", then the settings file
		/// name.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			// This open is outside the try, so a missing directory or an access error propagates
			// to the caller rather than giving false.
			FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			bool result;
			try
			{
				bool advanced = this.useAdvancedFileSettings;
				binaryWriter.Write(advanced.ToString());
				binaryWriter.Write(this.fileNameFileSettings);
			}
			catch (Exception)
			{
				result = false;
				return result;
			}
			fileStream.Close();
			return true;
		}

		/// <summary>
		/// Returns "" for a null or empty name and returns the name unchanged for a null or empty
		/// extension.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			// Every dot is removed from the extension, so ".csv" and "csv" both end up with
			// exactly one dot before them.
			extension = extension.Replace(".", "");
			// Cuts at the first dot anywhere in the string, counting from its start.
			// "report.old.csv" with "txt" gives "report.txt", while without removal it gives
			// "report.old.csv.txt".
			if (removeOtherExtensions)
			{
				int position = 0;
				while (position < fileName.Length)
				{
					if (fileName.Substring(position, 1) == ".")
					{
						fileName = fileName.Substring(0, position);
						break;
					}
					position++;
				}
			}
			return fileName + "." + extension;
		}

		/// <summary>
		/// Luhn test over a number whose last digit is its check digit. Hyphens and spaces are
		/// dropped, digits are weighted 1, 2, 1, 2 from the right, and the number passes when the
		/// sum ends in 0. For "59": 9 × 1 = 9 and 5 × 2 = 10 counts as 1, so the sum is 10 and the
		/// number passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			short weight = 1;
			short sum = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (int position = length; position > 0; position--)
			{
				short product;
				try
				{
					// Any remaining character that is not a digit makes Convert.ToInt16 throw,
					// which gives false.
					product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
				}
				catch (Exception)
				{
					return false;
				}
				// A doubled digit is at most 18, so subtracting 9 is the same as adding its two
				// digits.
				if (product > 9)
				{
					sum = (short)(sum + product - 9);
				}
				else
				{
					sum = (short)(product + sum);
				}
				weight = (short)(weight + 1);
				if (weight == 3)
				{
					weight = 1;
				}
			}
			// An empty string leaves the sum at 0 and therefore passes.
			return Convert.ToString(sum).EndsWith("0");
		}

		/// <summary>
		/// Computes the digit to append so that CheckLuhn accepts the result. Weights start at 2
		/// because the appended digit will take weight 1. For "5": 5 × 2 = 10 counts as 1, and the
		/// check digit is 10 - 1 = 9; "59" then passes CheckLuhn. A non-digit gives "E".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short weight = 2;
			short sum = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (int position = length; position > 0; position--)
			{
				short product;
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
				if (weight == 3)
				{
					weight = 1;
				}
			}
			string sumText = Convert.ToString(sum);
			string lastDigit = sumText.Substring(sumText.Length - 1, 1);
			// Only the last digit of the sum matters. A sum ending in 0 would give 10 here, which
			// wraps to 0.
			short checkDigit = (short)(10 - Convert.ToInt16(lastDigit));
			if (checkDigit == 10)
			{
				checkDigit = 0;
			}
			return Convert.ToString(checkDigit);
		}

		/// <summary>
		/// Insertion sort into a fresh array of placeholder rows, after which the control is
		/// refilled. Each source row scans the sorted part from the top and goes before the first
		/// row it compares below, or into the first free slot. Rows with equal values keep their
		/// original order. Cost grows with the square of the row count. Every row is assumed to
		/// have as many subitems as the first one.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int itemCount = listView.Items.Count;
			if (itemCount >= 1)
			{
				short subItemCount = (short)listView.Items[0].SubItems.Count;
				bool tryDouble = true;
				bool tryDate = true;
				// With Sorting left on, the control would reorder the rows by their Text as they
				// are re-added below.
				listView.Sorting = SortOrder.None;
				Cursor = Cursors.WaitCursor;
				// Marks placeholder slots that are not filled yet. A real cell with this exact
				// text is treated the same as a free slot.
				string emptyMarker = "%&";
				ListViewItem[] sortedItems = new ListViewItem[itemCount];
				for (int index = 0; index < itemCount; index++)
				{
					// Each placeholder gets the constructor's own first subitem plus one per
					// column, so it holds one subitem more than a source row; CloneListViewItem
					// relies on that.
					sortedItems[index] = new ListViewItem();
					sortedItems[index].Text = emptyMarker;
					for (int subIndex = 0; subIndex < subItemCount; subIndex++)
					{
						sortedItems[index].SubItems.Add(emptyMarker);
					}
				}
				int doubleFailures = 0;
				int dateFailures = 0;
				for (int source = 0; source < itemCount; source++)
				{
					for (int target = 0; target < itemCount; target++)
					{
						string value1;
						string value2;
						// Swapping the operands for descending order turns the same "compares
						// below" test into "compares above".
						if (ascending)
						{
							value1 = listView.Items[source].SubItems[indexColumn].Text;
							value2 = sortedItems[target].SubItems[indexColumn].Text;
						}
						else
						{
							value2 = listView.Items[source].SubItems[indexColumn].Text;
							value1 = sortedItems[target].SubItems[indexColumn].Text;
						}
						// Read before any separator normalisation, so the placeholder test below
						// sees the raw cell text.
						string current = sortedItems[target].SubItems[indexColumn].Text;
						if (tryDouble)
						{
							try
							{
								// The separator is normalised in both values, for this parse test
								// and for CompareStrings.
								if (this.strDecimal == ".")
								{
									value1 = value1.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									value1 = value1.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								// Only the source value is parsed, once per source row. After
								// three rows fail, numeric comparison is off for all later rows,
								// and rows placed earlier stay where they are.
								if (target == 0)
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
						// Date detection follows the same rule: three unparsable source values
						// turn it off for the rest of the sort.
						if (tryDate && target == 0)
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
						// A row placed before an occupied slot shifts the rest down by one. The
						// slot dropped off the end is always still a placeholder, because fewer
						// rows than slots have been placed. A free slot is filled whatever the
						// comparison against the marker text returned.
						if (this.CompareStrings(value1, value2, tryDouble, tryDate) < 0 && current != emptyMarker)
						{
							for (int shift = itemCount - 1; shift > target; shift--)
							{
								this.CloneListViewItem(sortedItems[shift], sortedItems[shift - 1]);
							}
							this.CloneListViewItem(sortedItems[target], listView.Items[source]);
							break;
						}
						else if (current == emptyMarker)
						{
							this.CloneListViewItem(sortedItems[target], listView.Items[source]);
							break;
						}
					}
				}
				// The placeholder objects become the new rows, still carrying their extra last
				// subitem with the marker text.
				listView.Items.Clear();
				for (int index = 0; index < itemCount; index++)
				{
					listView.Items.Add(sortedItems[index]);
				}
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies Text and subitem texts from item2 into item1. The loop stops one short of item1's
		/// count because placeholders carry one extra subitem. A source row with fewer subitems
		/// throws; the exception is swallowed and the copy is left partial.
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
		/// Returns -1, 0 or 1 when both strings parse as doubles, then when both parse as dates
		/// (current culture), and otherwise the culture-aware string.Compare result. A pair where
		/// only one side parses falls through to the next stage. "10" against "9" gives 1 as
		/// numbers, whereas text order would put "10" first.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
		{
			if (tryDouble)
			{
				try
				{
					double number1 = Convert.ToDouble(string1);
					double number2 = Convert.ToDouble(string2);
					if (number1 < number2)
					{
						return -1;
					}
					if (number1 > number2)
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
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// Same comparison without the date stage; SortComboBox uses this one.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			return this.CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Patterns are separated by ';' or '|' and trimmed. '%' alone matches any non-blank text,
		/// a leading and trailing '%' means contains, a trailing one means starts with, a leading
		/// one means ends with, and a pattern without '%' must equal the trimmed text. Comparisons
		/// are case-sensitive, and blank text or a blank pattern list gives false. "Ab%|%z" matches
		/// "Abcz" on its first pattern.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
			{
				return false;
			}
			strCheck = strCheck.Trim();
			int partCount = 1;
			// The last character is not counted, so a trailing separator adds no empty pattern.
			for (int position = 0; position < strSubStrings.Length - 1; position++)
			{
				if (strSubStrings.Substring(position, 1) == ";" || strSubStrings.Substring(position, 1) == "|")
				{
					partCount++;
				}
			}
			string[] parts = new string[partCount];
			for (int index = 0; index < parts.Length; index++)
			{
				parts[index] = "";
			}
			int partIndex = 0;
			int start = 0;
			// The two extra separators make sure the final pattern is cut off by the loop, which
			// stops before the last character.
			strSubStrings += ";;";
			for (int position = 0; position < strSubStrings.Length - 1; position++)
			{
				if (strSubStrings.Substring(position, 1) == ";" || strSubStrings.Substring(position, 1) == "|")
				{
					parts[partIndex] = strSubStrings.Substring(start, position - start).Trim();
					start = position + 1;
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
				// Patterns that are empty once '%' is removed, or longer than the text, are
				// skipped.
				if (parts[index].Replace("%", "").Length > 0 && parts[index].Replace("%", "").Length <= strCheck.Length)
				{
					// A pattern with '%' only in its middle fails this test and each test below,
					// so it matches nothing.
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
						// Keeps the prefix no longer than the text, so the Substring below stays
						// in range.
						if (parts[index].Length <= strCheck.Length)
						{
							string prefix = parts[index];
							if (strCheck.Substring(0, prefix.Length) == prefix)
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
							string suffix = parts[index];
							if (strCheck.Substring(strCheck.Length - suffix.Length, suffix.Length) == suffix)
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
		/// Returns "0" when OCR is off. Otherwise it joins the three fields in the positions 1 to 3
		/// set by the order settings; a field with any other order value is left out, and fields
		/// sharing a position follow the order customer, bill, organisation. The text is then
		/// padded to the minimum and cut to the maximum. Finally its last two characters are
		/// replaced by a length digit and a Luhn check digit, so the length does not change.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (!this.ocrUse)
			{
				return "0";
			}
			string text = "";
			if (this.ocrCustomerNumberOrder == 1)
			{
				text += customerNumber;
			}
			if (this.ocrBillNumberOrder == 1)
			{
				text += billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 1)
			{
				text += organisationNumber;
			}
			if (this.ocrCustomerNumberOrder == 2)
			{
				text += customerNumber;
			}
			if (this.ocrBillNumberOrder == 2)
			{
				text += billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 2)
			{
				text += organisationNumber;
			}
			if (this.ocrCustomerNumberOrder == 3)
			{
				text += customerNumber;
			}
			if (this.ocrBillNumberOrder == 3)
			{
				text += billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 3)
			{
				text += organisationNumber;
			}
			// Padding first takes as much of fillOcrNumber as is needed or available, then zeros;
			// the zero text holds forty characters.
			if (text.Length < this.minimumOcrNumber)
			{
				short fillLength = (short)(this.minimumOcrNumber - text.Length);
				if (fillLength > this.fillOcrNumber.Length)
				{
					fillLength = (short)this.fillOcrNumber.Length;
				}
				text += this.fillOcrNumber.Substring(0, fillLength);
			}
			if (text.Length < this.minimumOcrNumber)
			{
				string zeros = "0000000000000000000000000000000000000000";
				text += zeros.Substring(0, this.minimumOcrNumber - text.Length);
			}
			short maximumLength = this.maximumOcrNumber;
			if (text.Length > maximumLength)
			{
				text = text.Substring(0, maximumLength);
			}
			// The length digit is the final OCR length, which already counts both digits appended
			// below. For a two-digit length, Substring(1, 1) is its last digit.
			string lengthDigit = Convert.ToString(text.Length);
			if (lengthDigit.Length > 1)
			{
				lengthDigit = lengthDigit.Substring(1, 1);
			}
			// Example with customer "123", bill "4567", minimum 10, fill "9" and a larger maximum:
			// the text is padded to "1234567900", trimmed to "12345679", gets length digit "0" and
			// then check digit "5", giving "1234567905". This step needs at least two characters.
			text = text.Substring(0, text.Length - 2);
			text += lengthDigit;
			text += this.GetLuhn(text);
			return text;
		}

		/// <summary>
		/// Always strips apostrophes and asterisks. With fileName true it also strips the
		/// separators and other characters Windows does not allow in a file name, so that mode
		/// suits a single name rather than a whole path.
		/// </summary>
		private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
		{
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName)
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
		/// Returns true for an existing directory. With createPath it asks whether to create the
		/// directory, in the language picked by selectedLanguage; any other language code falls to
		/// the last text. Answering No gives false, and a failed creation gives false after an
		/// error box. Without createPath a missing directory shows an invalid-path box and gives
		/// false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath)
			{
				string question;
				if (this.selectedLanguage == "en")
				{
					question = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
				}
				else if (this.selectedLanguage == "no")
				{
					question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (this.selectedLanguage == "de")
				{
					question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (this.selectedLanguage == "fi")
				{
					question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, question, this.GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
					string errorMessage;
					if (this.selectedLanguage == "en")
					{
						errorMessage = "Could not create directory.";
					}
					else if (this.selectedLanguage == "no")
					{
						errorMessage = "Kunne ikke opprette mappen.";
					}
					else if (this.selectedLanguage == "de")
					{
						errorMessage = "Kunne ikke oprette mappe.";
					}
					else if (this.selectedLanguage == "fi")
					{
						errorMessage = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						errorMessage = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(errorMessage, this.GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			string invalidMessage;
			if (this.selectedLanguage == "en")
			{
				invalidMessage = "The path is invalid.";
			}
			else if (this.selectedLanguage == "no")
			{
				invalidMessage = "Filbanen er ugyldig.";
			}
			else if (this.selectedLanguage == "de")
			{
				invalidMessage = "Filstien er ugyldig.";
			}
			else if (this.selectedLanguage == "fi")
			{
				invalidMessage = "Hakemistoa ei voitu luoda.";
			}
			else
			{
				invalidMessage = "Sökvägen är ogiltig.";
			}
			MessageBox.Show(invalidMessage, this.GetMessageTitle(invalidMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return false;
		}

		/// <summary>
		/// Creates the directory like ValidPath but shows no dialogs; any exception from
		/// CreateDirectory just gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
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
				return false;
			}
		}

		/// <summary>
		/// Same insertion method as SortListView, applied to the items' ToString texts, with number
		/// detection but no date detection. The list is refilled with those strings, so items that
		/// are not strings are replaced by their text.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int itemCount = comboBox.Items.Count;
			if (itemCount >= 1)
			{
				bool tryDouble = true;
				string emptyMarker = "%&";
				string[] sortedItems = new string[itemCount];
				for (int index = 0; index < itemCount; index++)
				{
					sortedItems[index] = emptyMarker;
				}
				int doubleFailures = 0;
				for (int source = 0; source < itemCount; source++)
				{
					for (int target = 0; target < itemCount; target++)
					{
						string value1;
						string value2;
						if (ascending)
						{
							value1 = comboBox.Items[source].ToString();
							value2 = sortedItems[target];
						}
						else
						{
							value2 = comboBox.Items[source].ToString();
							value1 = sortedItems[target];
						}
						string current = sortedItems[target];
						if (tryDouble)
						{
							try
							{
								if (this.strDecimal == ".")
								{
									value1 = value1.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									value1 = value1.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								if (target == 0)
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
						if (this.CompareStrings(value1, value2, tryDouble) < 0 && current != emptyMarker)
						{
							for (int shift = itemCount - 1; shift > target; shift--)
							{
								sortedItems[shift] = sortedItems[shift - 1];
							}
							sortedItems[target] = comboBox.Items[source].ToString();
							break;
						}
						else if (current == emptyMarker)
						{
							sortedItems[target] = comboBox.Items[source].ToString();
							break;
						}
					}
				}
				comboBox.Items.Clear();
				for (int index = 0; index < itemCount; index++)
				{
					comboBox.Items.Add(sortedItems[index]);
				}
			}
		}

		/// <summary>
		/// Counts single-character matches of divider and adds one. An empty phrase gives 1, and a
		/// divider longer than one character never matches.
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
		/// Returns 0 for a blank phrase and otherwise the number of spaces plus one. Each space
		/// counts, so "a  b" gives 3.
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
		/// Splits on a one-character divider and trims each word. Neighbouring dividers give empty
		/// entries, so "a;;b" yields "a", "", "b".
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short wordCount = (short)this.CountWords(phrase, divider);
			if (wordCount == 0)
			{
				return new string[]
				{
					""
				};
			}
			string[] words = new string[wordCount];
			for (int index = 0; index < words.Length; index++)
			{
				words[index] = "";
			}
			int wordLength = -1;
			int start = 0;
			int wordIndex = 0;
			// The word length is reset to -1, so the increment at the next character makes it 0 for
			// the character after the divider.
			for (int position = 0; position < phrase.Length; position++)
			{
				wordLength++;
				if (phrase.Substring(position, 1).Contains(divider))
				{
					if (wordLength >= 0)
					{
						words[wordIndex] = phrase.Substring(start, wordLength);
						words[wordIndex] = words[wordIndex].Trim();
						wordIndex++;
					}
					if (wordIndex == this.CountWords(phrase, divider))
					{
						return words;
					}
					start = position + 1;
					wordLength = -1;
				}
			}
			if (phrase.Length > 0)
			{
				// wordLength ends one below the number of characters after the last divider, hence
				// the + 1; with no divider at all this takes the whole phrase.
				words[wordIndex] = phrase.Substring(start, wordLength + 1).Trim();
			}
			return words;
		}

		/// <summary>
		/// Splits on single spaces. An empty or blank phrase gives an empty array, and repeated
		/// spaces leave no empty entries.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			// The array is sized by the raw space count; Array.Resize below drops the slots that
			// repeated spaces left unused.
			string[] words = new string[this.CountWords(phrase)];
			int wordLength = 0;
			int start = 0;
			int wordIndex = 0;
			// Scanning starts at the second character because the trimmed phrase cannot begin with
			// a space. wordLength counts the characters of the current word before position.
			for (int position = 1; position < phrase.Length; position++)
			{
				wordLength++;
				if (phrase.Substring(position, 1).Contains(" "))
				{
					if (wordLength != 0)
					{
						words[wordIndex] = phrase.Substring(start, wordLength);
						wordIndex++;
					}
					if (wordIndex == this.CountWords(phrase))
					{
						return words;
					}
					start = position + 1;
					wordLength = -1;
				}
			}
			words[wordIndex] = phrase.Substring(start, wordLength + 1);
			Array.Resize(ref words, wordIndex + 1);
			return words;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
		/// back to None.
		/// </summary>
		private ExportListPayment.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return ExportListPayment.UserAccess.None;
			}
			if (i == 1)
			{
				return ExportListPayment.UserAccess.Limited;
			}
			if (i == 2)
			{
				return ExportListPayment.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return ExportListPayment.UserAccess.None;
		}

		/// <summary>
		/// Counts ';' and adds one, so blank input gives 1.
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
		/// Splits on ';' and trims each part. Blank input gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			string[] serverStrings = new string[this.CountServerStrings(phrase)];
			int partLength = 0;
			int partIndex = 0;
			int start = 0;
			// Scanning starts at the second character, so a ';' in the very first position is not
			// treated as a separator and stays in the first part. Neighbouring separators give
			// empty parts, as in GetWords with a divider.
			for (int position = 1; position < phrase.Length; position++)
			{
				partLength++;
				if (phrase.Substring(position, 1).Contains(";"))
				{
					if (partLength >= 0)
					{
						serverStrings[partIndex] = phrase.Substring(start, partLength);
						serverStrings[partIndex] = serverStrings[partIndex].Trim();
						partIndex++;
					}
					if (partIndex == this.CountServerStrings(phrase))
					{
						return serverStrings;
					}
					start = position + 1;
					partLength = -1;
				}
			}
			serverStrings[partIndex] = phrase.Substring(start, partLength + 1).Trim();
			return serverStrings;
		}
	}
}
