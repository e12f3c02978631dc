/*
 * Helper routines for the AddOrder form: probing and writing binary files, building file names,
 * checking and producing Luhn check digits, building OCR payment references, sorting ListView and
 * ComboBox contents, matching text against wildcard patterns and splitting text into parts. The
 * methods share only form fields such as strDecimal, selectedLanguage, mainDirectory and the ocr
 * settings. Both sorts use the same insertion scheme and call CompareStrings, which compares
 * values as numbers, then as dates, then as text. CreateOCR ends by calling GetLuhn, and the
 * GetWords and GetServerStringArray splitters size their arrays from the matching Count method.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class AddOrder : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first BinaryReader string is exactly
		/// "Users"; a missing, unreadable or empty file ends in the catch and gives false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				// ReadString reads a length-prefixed string, the same form
				// BinaryWriter.Write(string) produces.
				string header = binaryReader.ReadString();
				if (header != "Users")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				// fileStream is still null here when the FileStream constructor threw, so Close
				// fails too and that second exception is swallowed.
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
		/// The header only has to start with "Settings"; a header shorter than eight characters
		/// makes Substring throw, which the catch turns into false.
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
			BinaryWriter binaryWriter;
			// The file name is joined to mainDirectory without a separator, so mainDirectory must
			// already end with one; opening the file sits outside the try, so a failure to open is
			// thrown to the caller rather than returned as false.
			FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
			binaryWriter = new BinaryWriter(fileStream);
			try
			{
				// The record is two length-prefixed strings in this order, the flag's ToString
				// text followed by fileNameFileSettings, and any reader must take them back in the
				// same order.
				string value = this.useAdvancedFileSettings.ToString();
				binaryWriter.Write(value);
				binaryWriter.Write(this.fileNameFileSettings);
			}
			catch (Exception)
			{
				fileStream.Close();
				return false;
			}
			fileStream.Close();
			return true;
		}
		/// <summary>
		/// Returns "" for an empty name and the name unchanged for an empty extension. Example:
		/// ("report.old.txt", ".pdf", true) gives "report.pdf", and with false it gives
		/// "report.old.txt.pdf".
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			// Every dot is removed from the extension, so "pdf" and ".pdf" give the same result.
			extension = extension.Replace(".", "");
			if (removeOtherExtensions)
			{
				// The cut is at the first dot anywhere in the string, so with a full path it also
				// applies to any dot in a directory name.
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
		/// Luhn check on a number that already ends in its check digit: dashes and spaces are
		/// dropped, digits are weighted 1,2,1,2 from the right, products above 9 lose 9, and the
		/// number is valid when the sum ends in 0. Example: "18" gives 8*1 + 1*2 = 10, so it is
		/// valid.
		/// </summary>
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
					// A character that is not a digit makes Convert.ToInt16 throw, and the value
					// is then reported as invalid.
					product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
				}
				catch (Exception)
				{
					return false;
				}
				if (product > 9)
				{
					sum += (short)(product - 9);
				}
				else
				{
					sum += product;
				}
				// These steps make the weight alternate: 1 becomes 2, and 2 becomes 3, which is
				// turned back into 1.
				weight += 1;
				short nextWeight;
				if (weight == 3)
				{
					nextWeight = 1;
				}
				else
				{
					nextWeight = weight;
				}
				weight = nextWeight;
			}
			// With no digits the loop never runs and the sum 0 passes, so an empty string counts
			// as valid.
			return Convert.ToString(sum).EndsWith("0");
		}
		private string GetLuhn(string strValue)
		{
			// The weight starts at 2 because the check digit will be added to the right of the
			// value, where CheckLuhn then gives it weight 1 and this value's rightmost digit
			// weight 2.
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
					// "E" marks a character that is not a digit; CreateOCR appends whatever this
					// returns.
					return "E";
				}
				if (product > 9)
				{
					sum += (short)(product - 9);
				}
				else
				{
					sum += product;
				}
				weight += 1;
				short nextWeight;
				if (weight == 3)
				{
					nextWeight = 1;
				}
				else
				{
					nextWeight = weight;
				}
				weight = nextWeight;
			}
			string sumText = Convert.ToString(sum);
			// The check digit is 10 minus the last digit of the sum, with 10 turned into 0.
			// Example: "1" gives 1*2 = 2, so the digit is 8 and "18" passes CheckLuhn.
			sumText = sumText.Substring(sumText.Length - 1, 1);
			short checkDigit = (short)(10 - Convert.ToInt16(sumText));
			short result;
			if (checkDigit == 10)
			{
				result = 0;
			}
			else
			{
				result = checkDigit;
			}
			checkDigit = result;
			return Convert.ToString(checkDigit);
		}
		/// <summary>
		/// Sorts the rows by the text of one column using insertion into a new array: each source
		/// row is walked past the rows already placed until it compares lower (ascending) or higher
		/// (descending), the later rows are shifted one slot down, and the row is copied in. Equal
		/// values keep their original order.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			int itemCount = listView.Items.Count;
			if (itemCount < 1)
			{
				return;
			}
			short subItemCount = (short)listView.Items[0].SubItems.Count;
			bool tryDouble = true;
			bool tryDate = true;
			// Built-in sorting is switched off so the control does not reorder the rows as they
			// are added back.
			listView.Sorting = SortOrder.None;
			this.Cursor = Cursors.WaitCursor;
			// Slots that are still empty are recognised by this text in the sort column.
			string placeholder = "%&";
			ListViewItem[] sortedItems = new ListViewItem[itemCount];
			for (int j = 0; j < itemCount; j++)
			{
				sortedItems[j] = new ListViewItem();
				sortedItems[j].Text = placeholder;
				// A new ListViewItem already holds its Text as subitem 0, so each sort item ends
				// up with one more subitem than the first source row.
				uint remaining = (uint)subItemCount;
				while (remaining > 0u)
				{
					sortedItems[j].SubItems.Add(placeholder);
					remaining -= 1u;
				}
			}
			int doubleFailures = 0;
			int dateFailures = 0;
			for (int j = 0; j < itemCount; j++)
			{
				int k = 0;
				while (k < itemCount)
				{
					string firstText;
					string secondText;
					if (ascending)
					{
						firstText = listView.Items[j].SubItems[indexColumn].Text;
						secondText = sortedItems[k].SubItems[indexColumn].Text;
					}
					else
					{
						secondText = listView.Items[j].SubItems[indexColumn].Text;
						firstText = sortedItems[k].SubItems[indexColumn].Text;
					}
					// The slot's own text is kept apart because firstText and secondText swap
					// roles with the direction, and the empty-slot check must always look at the
					// slot.
					string slotText = sortedItems[k].SubItems[indexColumn].Text;
					// Numeric and date comparison stay on until more than two values fail to
					// parse. After that, the rest of the sort falls back to text comparison. Only
					// firstText is tested; it and secondText have the decimal separator
					// normalised to strDecimal.
					if (tryDouble)
					{
						try
						{
							if (this.strDecimal == ".")
							{
								firstText = firstText.Replace(",", ".");
								secondText = secondText.Replace(",", ".");
							}
							if (this.strDecimal == ",")
							{
								firstText = firstText.Replace(".", ",");
								secondText = secondText.Replace(".", ",");
							}
							// The parse test runs once per source row (k == 0) and always on that
							// row's own text; empty cells fail it too. The separator change still
							// applies to every comparison while numeric mode is on.
							if (k == 0)
								Convert.ToDouble(ascending ? firstText : secondText);
						}
						catch (Exception)
						{
							doubleFailures++;
							bool keepDouble;
							if (doubleFailures <= 2)
							{
								keepDouble = tryDouble;
							}
							else
							{
								keepDouble = false;
							}
							tryDouble = keepDouble;
						}
					}
					// The date test sees the text after any separator change made above while
					// numeric mode is on.
					if (tryDate && k == 0)
					{
						try
						{
							Convert.ToDateTime(ascending ? firstText : secondText);
						}
						catch (Exception)
						{
							dateFailures++;
							bool keepDate;
							if (dateFailures <= 2)
							{
								keepDate = tryDate;
							}
							else
							{
								keepDate = false;
							}
							tryDate = keepDate;
						}
					}
					// Example, ascending on "10","9": "10" fills slot 0; then "9" is compared with
					// "10" as numbers, is lower, so "10" moves to slot 1 and "9" takes slot 0.
					if (this.CompareStrings(firstText, secondText, tryDouble, tryDate) < 0 && slotText != placeholder)
					{
						// Only j of the itemCount slots are filled at this point, so the last slot
						// is always still empty and no row is lost by the shift.
						int l = itemCount - 1;
						if (l > k)
						{
							do
							{
								this.CloneListViewItem(sortedItems[l], sortedItems[l - 1]);
								l--;
							}
							while (l > k);
						}
						this.CloneListViewItem(sortedItems[k], listView.Items[j]);
						// Setting k past the end ends the inner loop once the row has been placed.
						k = itemCount + 1;
					}
					else if (slotText == placeholder)
					{
						this.CloneListViewItem(sortedItems[k], listView.Items[j]);
						k = itemCount + 1;
					}
					k++;
				}
			}
			// The rows added back are the new items, so only cell text survives the sort; other
			// properties of the original items are not copied.
			listView.Items.Clear();
			int index = 0;
			if (0 < itemCount)
			{
				do
				{
					listView.Items.Add(sortedItems[index]);
					index++;
				}
				while (index < itemCount);
			}
			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// Copies the text of item2 into item1, cell by cell; if item2 has fewer subitems, the
		/// exception stops the copy and the cells copied so far stay.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				// The Count - 1 bound offsets the extra subitem that sort items carry, so the copy
				// stays within the source row's subitems.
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
		/// Returns -1, 0 or 1 when both strings parse as numbers (if tryDouble) or else as dates
		/// (if tryDate); Convert uses the current culture for both. Otherwise it falls back to
		/// plain text comparison.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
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
					// If a number parse fails, dates are tried next when tryDate is set, then text.
				}
			}
			if (tryDate)
			{
				try
				{
					DateTime dateTime = Convert.ToDateTime(string1);
					DateTime dateTime2 = Convert.ToDateTime(string2);
					if (dateTime < dateTime2)
					{
						return -1;
					}
					if (dateTime > dateTime2)
					{
						return 1;
					}
					return 0;
				}
				catch (Exception)
				{
				}
			}
			// string.Compare is culture-sensitive and may return any negative or positive value,
			// so callers test only the sign.
			return (short)string.Compare(string1, string2);
		}
		/// <summary>
		/// This overload never compares as dates.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return this.CompareStrings(string1, string2, tryDouble, false);
		}
		/// <summary>
		/// Returns true if strCheck, trimmed, matches any pattern in a list split on ";" or "|".
		/// "%" alone matches anything, "x%" means starts with, "%x" ends with, "%x%" contains, and
		/// a pattern without "%" must equal strCheck exactly. A "%" in the middle is not a
		/// wildcard, and every test is case-sensitive. Example: "ab%;%cd" matches "abcd" through
		/// its first pattern.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
			{
				return false;
			}
			strCheck = strCheck.Trim();
			int count = 1;
			int position = 0;
			// The last character is not scanned, so a trailing separator does not add an extra
			// pattern.
			if (0 < strSubStrings.Length - 1)
			{
				do
				{
					if (strSubStrings.Substring(position, 1) == ";" || strSubStrings.Substring(position, 1) == "|")
					{
						count++;
					}
					position++;
				}
				while (position < strSubStrings.Length - 1);
			}
			string[] patterns = new string[count];
			int index = 0;
			if (0 < patterns.Length)
			{
				do
				{
					patterns[index] = "";
					index++;
				}
				while (index < patterns.Length);
			}
			short start = 0;
			short patternIndex = 0;
			// The two added separators make sure the final pattern is closed by a separator; the
			// loop stops as soon as every counted slot is filled.
			strSubStrings = strSubStrings + ";;";
			for (int i = 0; i < strSubStrings.Length - 1; i++)
			{
				if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
				{
					patterns[patternIndex] = strSubStrings.Substring(start, i - start).Trim();
					start = (short)(i + 1);
					patternIndex += 1;
					if (patternIndex == patterns.Length)
					{
						break;
					}
				}
			}
			for (int p = 0; p < patterns.Length; p++)
			{
				if (patterns[p] == "%")
				{
					return true;
				}
				// Patterns that are empty once "%" is removed, or longer than strCheck, are
				// skipped.
				if (patterns[p].Replace("%", "").Length > 0 && patterns[p].Replace("%", "").Length <= strCheck.Length)
				{
					if (!patterns[p].Contains("%") && patterns[p] == strCheck)
					{
						return true;
					}
					if (patterns[p].Substring(patterns[p].Length - 1, 1) == "%" && patterns[p].Substring(0, 1) == "%")
					{
						patterns[p] = patterns[p].Substring(1, patterns[p].Length - 2);
						if (strCheck.Contains(patterns[p]) || strCheck == patterns[p])
						{
							return true;
						}
					}
					else if (patterns[p].Substring(patterns[p].Length - 1, 1) == "%")
					{
						patterns[p] = patterns[p].Substring(0, patterns[p].Length - 1);
						if (patterns[p].Length <= strCheck.Length)
						{
							string prefix = patterns[p];
							if (strCheck.Substring(0, prefix.Length) == prefix)
							{
								return true;
							}
						}
					}
					else if (patterns[p].Substring(0, 1) == "%")
					{
						patterns[p] = patterns[p].Substring(1, patterns[p].Length - 1);
						if (patterns[p].Length <= strCheck.Length)
						{
							string suffix = patterns[p];
							if (strCheck.Substring(strCheck.Length - patterns[p].Length, suffix.Length) == suffix)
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
		/// Builds an OCR reference: customer, bill and organisation numbers are joined in the order
		/// set by their order fields 1 to 3, padded and cut to the allowed length, and then the
		/// last two characters are replaced by a length digit and a Luhn check digit. Returns "0"
		/// when OCR is turned off.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (!this.ocrUse)
			{
				return "0";
			}
			string ocr = "";
			// A part whose order field is not 1, 2 or 3 is left out; parts with the same order are
			// joined customer first, then bill, then organisation.
			if (this.ocrCustomerNumberOrder == 1)
			{
				ocr += customerNumber;
			}
			if (this.ocrBillNumberOrder == 1)
			{
				ocr += billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 1)
			{
				ocr += organisationNumber;
			}
			if (this.ocrCustomerNumberOrder == 2)
			{
				ocr += customerNumber;
			}
			if (this.ocrBillNumberOrder == 2)
			{
				ocr += billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 2)
			{
				ocr += organisationNumber;
			}
			if (this.ocrCustomerNumberOrder == 3)
			{
				ocr += customerNumber;
			}
			if (this.ocrBillNumberOrder == 3)
			{
				ocr += billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 3)
			{
				ocr += organisationNumber;
			}
			// Padding comes first from the start of fillOcrNumber, and only as much of it as
			// exists.
			if (ocr.Length < this.minimumOcrNumber)
			{
				short fillLength = (short)(this.minimumOcrNumber - ocr.Length);
				if (fillLength > this.fillOcrNumber.Length)
				{
					fillLength = (short)this.fillOcrNumber.Length;
				}
				ocr += this.fillOcrNumber.Substring(0, fillLength);
			}
			// Any remaining shortfall is filled with zeros, and this string covers at most 40 of
			// them.
			if (ocr.Length < this.minimumOcrNumber)
			{
				string zeros = "0000000000000000000000000000000000000000";
				ocr += zeros.Substring(0, this.minimumOcrNumber - ocr.Length);
			}
			short maximum = this.maximumOcrNumber;
			if (ocr.Length > maximum)
			{
				ocr = ocr.Substring(0, maximum);
			}
			// For a two-digit length the second character is the last digit; a one-digit length is
			// used as it is.
			string lengthDigit = Convert.ToString(ocr.Length);
			if (lengthDigit.Length > 1)
			{
				lengthDigit = lengthDigit.Substring(1, 1);
			}
			// Example: parts "1234" and "56789" padded to length 10 give "1234567890"; dropping
			// two characters and adding the length digit gives "123456780", whose Luhn digit 6
			// makes "1234567806". The result must be at least two characters long for this
			// Substring to work.
			ocr = ocr.Substring(0, ocr.Length - 2);
			ocr += lengthDigit;
			return ocr + this.GetLuhn(ocr);
		}
		/// <summary>
		/// Always removes apostrophes and asterisks; when fileName is true it also removes the
		/// characters that Windows rejects in file names, including path separators.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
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
		/// Returns true for an existing directory. Otherwise, without createPath it shows an error
		/// and returns false; with createPath it asks the user and creates the directory, returning
		/// false if the user says No or creation throws.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			if (!createPath)
			{
				string text;
				// The language codes must match exactly; any other value of selectedLanguage, null
				// included, gets the last text.
				if (this.selectedLanguage == "en")
				{
					text = "The path is invalid.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Filbanen er ugyldig.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Filstien er ugyldig.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					text = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(text, this.GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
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
			}
			catch (Exception)
			{
				string error;
				if (this.selectedLanguage == "en")
				{
					error = "Could not create directory.";
				}
				else if (this.selectedLanguage == "no")
				{
					error = "Kunne ikke opprette mappen.";
				}
				else if (this.selectedLanguage == "de")
				{
					error = "Kunne ikke oprette mappe.";
				}
				else if (this.selectedLanguage == "fi")
				{
					error = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					error = "Kunde inte skapa katalogen.";
				}
				MessageBox.Show(error, this.GetMessageTitle(error), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Same result as ValidPath with creation allowed, but with no prompt and no message.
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
		/// Sorts the entries with the same insertion scheme as SortListView, on each entry's
		/// ToString text.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			int count = comboBox.Items.Count;
			if (count < 1)
			{
				return;
			}
			string placeholder = "%&";
			string[] sortedItems = new string[count];
			int index = 0;
			if (0 < count)
			{
				do
				{
					sortedItems[index] = placeholder;
					index++;
				}
				while (index < count);
			}
			bool tryDouble = true;
			bool tryDate = true;
			int doubleFailures = 0;
			int dateFailures = 0;
			int itemIndex = 0;
			while (itemIndex < count)
			{
				int slot = 0;
				while (slot < count)
				{
					string firstText;
					string slotText;
					string secondText;
					if (ascending)
					{
						firstText = comboBox.Items[itemIndex].ToString();
						slotText = sortedItems[slot];
						secondText = slotText;
					}
					else
					{
						secondText = comboBox.Items[itemIndex].ToString();
						slotText = sortedItems[slot];
						firstText = slotText;
					}
					if (tryDouble)
					{
						try
						{
							if (this.strDecimal == ".")
							{
								firstText = firstText.Replace(",", ".");
								secondText = secondText.Replace(",", ".");
							}
							if (this.strDecimal == ",")
							{
								firstText = firstText.Replace(".", ",");
								secondText = secondText.Replace(".", ",");
							}
							// As in SortListView, the number test runs once per source entry, on
							// that entry's own text.
							if (slot == 0)
								Convert.ToDouble(ascending ? firstText : secondText);
						}
						catch (Exception)
						{
							doubleFailures++;
							bool keepDouble;
							if (doubleFailures <= 2)
							{
								keepDouble = tryDouble;
							}
							else
							{
								keepDouble = false;
							}
							tryDouble = keepDouble;
						}
					}
					// Unlike the list sort, this test runs on every slot and on firstText, which
					// in descending order is the slot's text and may be the empty-slot marker.
					if (tryDate)
					{
						try
						{
							Convert.ToDateTime(firstText);
						}
						catch (Exception)
						{
							dateFailures++;
							bool keepDate;
							if (dateFailures <= 2)
							{
								keepDate = tryDate;
							}
							else
							{
								keepDate = false;
							}
							tryDate = keepDate;
						}
					}
					// The three-argument overload passes tryDate as false, so entries are ordered
					// as numbers or as text, and dates compare as text.
					if (this.CompareStrings(firstText, secondText, tryDouble) < 0 && slotText != placeholder)
					{
						int shift = count - 1;
						if (shift > slot)
						{
							do
							{
								sortedItems[shift] = sortedItems[shift - 1];
								shift--;
							}
							while (shift > slot);
						}
						// The unchanged entry text is stored, not the separator-changed copy, so
						// entries come back as strings with their original text.
						sortedItems[slot] = comboBox.Items[itemIndex].ToString();
						slot = count + 1;
					}
					else if (slotText == placeholder)
					{
						sortedItems[slot] = comboBox.Items[itemIndex].ToString();
						slot = count + 1;
					}
					slot++;
				}
				itemIndex++;
			}
			comboBox.Items.Clear();
			int addIndex = 0;
			if (0 >= count)
			{
				return;
			}
			do
			{
				comboBox.Items.Add(sortedItems[addIndex]);
				addIndex++;
			}
			while (addIndex < count);
		}
		/// <summary>
		/// Counts the places where the one-character divider occurs in the trimmed phrase, plus
		/// one; an empty phrase still gives 1.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int dividers = 0;
			int position = 0;
			if (0 < length)
			{
				do
				{
					if (phrase.Substring(position, 1) == divider)
					{
						dividers++;
					}
					position++;
				}
				while (position < length);
			}
			return dividers + 1;
		}
		/// <summary>
		/// Counts the spaces in the trimmed phrase plus one, or gives 0 for an empty phrase; every
		/// space counts, including spaces next to each other.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int length = phrase.Length;
			int spaces = 0;
			int position = 0;
			if (0 < length)
			{
				do
				{
					if (phrase.Substring(position, 1) == " ")
					{
						spaces++;
					}
					position++;
				}
				while (position < length);
			}
			return spaces + 1;
		}
		/// <summary>
		/// Splits on a one-character divider and trims each part; empty parts between adjacent
		/// dividers are kept. Example: "a, b,c" with "," gives "a", "b", "c". An empty phrase gives
		/// one empty string.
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
			int index = 0;
			if (0 < words.Length)
			{
				do
				{
					words[index] = "";
					index++;
				}
				while (index < words.Length);
			}
			int wordLength = -1;
			int start = 0;
			int wordIndex = 0;
			int position = 0;
			if (0 < phrase.Length)
			{
				do
				{
					// wordLength always equals position minus start, the length of the word read
					// so far.
					wordLength++;
					// Each word is trimmed.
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
					position++;
				}
				while (position < phrase.Length);
			}
			if (phrase.Length > 0)
			{
				// The last word runs from the last divider to the end; with no divider it is the
				// whole phrase.
				words[wordIndex] = phrase.Substring(start, wordLength + 1).Trim();
			}
			return words;
		}
		/// <summary>
		/// Splits the trimmed phrase on spaces. Example: "a  b" is counted as three words, stores
		/// "a" and "b", and the array is cut to two.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			int wordLength = 0;
			string[] words = new string[this.CountWords(phrase)];
			int wordIndex = 0;
			int start = 0;
			// The scan starts at 1 because the trimmed phrase never begins with a space, so the
			// first word is known to be at least one character long.
			int position = 1;
			if (1 < phrase.Length)
			{
				do
				{
					wordLength++;
					if (phrase.Substring(position, 1).Contains(" "))
					{
						// Consecutive spaces give a word of zero length that is skipped. The count
						// still included it, so the array is cut to the words stored at the end.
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
					position++;
				}
				while (position < phrase.Length);
			}
			words[wordIndex] = phrase.Substring(start, wordLength + 1);
			Array.Resize(ref words, wordIndex + 1);
			return words;
		}
		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and gives
		/// None.
		/// </summary>
		private AddOrder.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return AddOrder.UserAccess.None;
			}
			if (i == 1)
			{
				return AddOrder.UserAccess.Limited;
			}
			if (i == 2)
			{
				return AddOrder.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return AddOrder.UserAccess.None;
		}
		/// <summary>
		/// Counts ";" in the trimmed phrase plus one, sizing the array in GetServerStringArray.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int separators = 0;
			int position = 0;
			if (0 < length)
			{
				do
				{
					if (phrase.Substring(position, 1) == ";")
					{
						separators++;
					}
					position++;
				}
				while (position < length);
			}
			return separators + 1;
		}
		/// <summary>
		/// Splits the trimmed phrase on ";" and trims each part; adjacent or trailing separators
		/// give empty parts. Example: "a;;b" gives "a", "", "b", and "a;" gives "a", "". An empty
		/// phrase gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			int partLength = 0;
			string[] parts = new string[this.CountServerStrings(phrase)];
			int start = 0;
			int partIndex = 0;
			int position = 1;
			if (1 < phrase.Length)
			{
				do
				{
					partLength++;
					// This splits on ";" the same way as GetWords with a divider; each part is
					// trimmed.
					if (phrase.Substring(position, 1).Contains(";"))
					{
						if (partLength >= 0)
						{
							parts[partIndex] = phrase.Substring(start, partLength);
							parts[partIndex] = parts[partIndex].Trim();
							partIndex++;
						}
						if (partIndex == this.CountServerStrings(phrase))
						{
							return parts;
						}
						start = position + 1;
						partLength = -1;
					}
					position++;
				}
				while (position < phrase.Length);
			}
			// The text after the last ";" becomes the final part; it is "" when the phrase ends
			// with ";".
			parts[partIndex] = phrase.Substring(start, partLength + 1).Trim();
			return parts;
		}
	}
}
