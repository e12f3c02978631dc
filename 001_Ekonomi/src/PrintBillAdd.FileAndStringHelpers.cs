/*
 * Helper routines for the PrintBillAdd form. They check binary data files for a leading tag
 * string, write a small settings file, clean file names and paths, compute Luhn check digits and
 * build OCR payment references from them, sort ListView and ComboBox contents by insertion, match
 * text against wildcard lists, and split strings into parts. Several methods read form state:
 * strDecimal steers number parsing during sorts, selectedLanguage picks message texts, and the ocr
 * fields shape CreateOCR. CompareStrings decides the order in both sorts. The Count methods size
 * the arrays that GetWords and GetServerStringArray fill, so both must see the same trimmed
 * phrase.
 */
namespace Ekonomi
{
	using System;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public partial class PrintBillAdd : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string, as
		/// BinaryReader.ReadString reads it, is exactly "Users". A missing file, an unreadable
		/// stream or any other tag gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				// ReadString expects a length prefix, so the file must have been written with
				// BinaryWriter.Write(string) for the tag to match.
				if (!binaryReader.ReadString().Equals("Users"))
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				// If the FileStream constructor threw, fileStream is still null, and the empty
				// inner catch absorbs the NullReferenceException that Close then raises.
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
		/// Like LoadUsersTest, but only the first eight characters of the leading string must equal
		/// "Settings", so a longer tag such as "Settings2" also passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				// A leading string shorter than eight characters makes Substring throw, which
				// lands in the catch and returns false.
				string text = binaryReader.ReadString().Substring(0, 8);
				if (!text.Equals("Settings"))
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

		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Overwrites Ekonomi.bin in mainDirectory with two length-prefixed strings: the
		/// advanced-settings flag and the settings file name.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			// mainDirectory is joined by plain concatenation, so it must already end with a
			// directory separator. FileMode.Create truncates any existing file. The constructor
			// sits outside the try, so an open failure propagates to the caller rather than
			// returning false.
			FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try
			{
				bool expression = this.useAdvancedFileSettings;
				// The flag is stored as the text "True" or "False", so a reader must parse it back
				// from a string.
				binaryWriter.Write(expression.ToString());
				binaryWriter.Write(this.fileNameFileSettings);
			}
			catch (Exception)
			{
				return false;
			}
			fileStream.Close();
			return true;
		}

		/// <summary>
		/// Appends extension with a single dot. For example ("bill.txt", ".pdf", false) gives
		/// "bill.txt.pdf" and ("bill.2020.txt", "pdf", true) gives "bill.pdf". A null or empty name
		/// gives "", and a null or empty extension returns the name unchanged.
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
			// Every dot is stripped from the extension, so callers may pass "pdf" or ".pdf" alike.
			extension = extension.Replace(".", "");
			if (removeOtherExtensions)
			{
				// Cuts at the first dot, not the last, so everything after the first dot in the
				// name is dropped.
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
		/// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are
		/// ignored, and any other non-digit character returns false. An empty string sums to 0 and
		/// returns true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			short sum = 0;
			short weight = 1;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (int i = length; i > 0; i--)
			{
				short product;
				try
				{
					product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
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
				weight = (short)(weight + 1);
				// Weights alternate 1, 2, 1, 2 starting from the rightmost digit, which is the
				// check digit. Doubled digits above 9 have 9 subtracted, which equals adding their
				// two digits.
				weight = (short)((weight != 3) ? weight : 1);
			}
			// Testing that the decimal text ends in "0" is the same as sum % 10 == 0. For "18":
			// 8×1 + 1×2 = 10, so the result is true.
			return Convert.ToString(sum).EndsWith("0");
		}

		/// <summary>
		/// Computes the Luhn check digit to append to strValue. Weighting starts at 2 because the
		/// digit will sit to the right of the current last digit. A non-digit other than a dash or
		/// space returns "E".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short sum = 0;
			short weight = 2;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (int i = length; i > 0; i--)
			{
				short product;
				try
				{
					product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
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
				weight = (short)((weight != 3) ? weight : 1);
			}
			string text = Convert.ToString(sum);
			// The check digit is 10 minus the last digit of the sum, with 10 folded to 0. For "1":
			// 1×2 = 2, so 10 − 2 = 8, and CheckLuhn("18") holds.
			short checkDigit = (short)(10 - Convert.ToInt16(text.Substring(text.Length - 1, 1)));
			checkDigit = (short)((checkDigit != 10) ? checkDigit : 0);
			return Convert.ToString(checkDigit);
		}

		/// <summary>
		/// Rebuilds the list sorted on column indexColumn by insertion into a fixed array of count
		/// slots. Slots still holding the placeholder text "%&amp;" are empty. The pass makes O(n²)
		/// comparisons, and every item must have a sub-item at indexColumn.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int count = listView.Items.Count;
			if (count >= 1)
			{
				string placeholder = "%&";
				bool tryDouble = true;
				bool tryDate = true;
				int doubleFailures = 0;
				int dateFailures = 0;
				short subItemCount = (short)listView.Items[0].SubItems.Count;
				// With Sorting set to None, the control will not reorder the items again when they
				// are re-added at the end.
				listView.Sorting = SortOrder.None;
				this.Cursor = Cursors.WaitCursor;
				// Each slot gets the item text plus subItemCount extra sub-items, so it has room
				// for every sub-item that CloneListViewItem copies.
				ListViewItem[] array = new ListViewItem[count];
				for (int i = 0; i < count; i++)
				{
					array[i] = new ListViewItem();
					array[i].Text = placeholder;
					for (int k = 0; k < subItemCount; k++)
					{
						array[i].SubItems.Add(placeholder);
					}
				}
				// Each source item i is inserted before the first filled slot it sorts ahead of,
				// or else into the first empty slot. Ascending, "10", "9", "2" become [10], then
				// [9, 10], then [2, 9, 10], because the numeric compare puts 9 before 10 where
				// plain text would not.
				for (int i = 0; i < count; i++)
				{
					for (int j = 0; j < count; j++)
					{
						string text1;
						string text2;
						if (ascending)
						{
							text1 = listView.Items[i].SubItems[indexColumn].Text;
							text2 = array[j].SubItems[indexColumn].Text;
						}
						else
						{
							text2 = listView.Items[i].SubItems[indexColumn].Text;
							text1 = array[j].SubItems[indexColumn].Text;
						}
						string sortedText = array[j].SubItems[indexColumn].Text;
						if (tryDouble)
						{
							try
							{
								// text1 and text2 are rewritten to the local decimal separator before
								// they are compared.
								if (this.strDecimal == ".")
								{
									text1 = text1.Replace(",", ".");
									text2 = text2.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									text1 = text1.Replace(".", ",");
									text2 = text2.Replace(".", ",");
								}
								// The decimal separator is made consistent on every pass, but the
								// number probe runs only once per source item, at j == 0, on the
								// source text.
								if (j == 0)
									Convert.ToDouble(ascending ? text1 : text2);
							}
							catch (Exception)
							{
								doubleFailures++;
								// Numeric comparison stays on until three source values have
								// failed to parse. After that it is off for the rest of the sort,
								// and the separator rewrite stops too.
								tryDouble = (doubleFailures <= 2) ? tryDouble : false;
							}
						}
						if (tryDate && j == 0)
						{
							try
							{
								Convert.ToDateTime(ascending ? text1 : text2);
							}
							catch (Exception)
							{
								dateFailures++;
								tryDate = (dateFailures <= 2) ? tryDate : false;
							}
						}
						// Descending order swaps text1 and text2, so the same "< 0" test inserts
						// larger values first. The shift copies contents from the end backward so
						// nothing is overwritten before it is moved.
						if (this.CompareStrings(text1, text2, tryDouble, tryDate) < 0 && sortedText != placeholder)
						{
							for (int k = count - 1; k > j; k--)
							{
								this.CloneListViewItem(array[k], array[k - 1]);
							}
							this.CloneListViewItem(array[j], listView.Items[i]);
							break;
						}
						else if (sortedText == placeholder)
						{
							this.CloneListViewItem(array[j], listView.Items[i]);
							break;
						}
					}
				}
				// The list is cleared and refilled from the sorted slots, replacing the original
				// item objects.
				listView.Items.Clear();
				for (int i = 0; i < count; i++)
				{
					listView.Items.Add(array[i]);
				}
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the text of item2 into item1 in place, leaving item1's own identity and position
		/// unchanged. The loop stops one short of item1's sub-item count, which in SortListView
		/// equals item2's count. Index errors are swallowed.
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
		/// If a number parse fails, dates are tried next when tryDate is set, then text. The result is
		/// clamped into a short.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
		{
			// Both values must parse as numbers. If either throws, the pair falls through to the
			// date test and then to text, so a number paired with a non-number is compared as
			// dates or text.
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
			// Falls back to string.Compare with the current culture. Callers rely only on the sign
			// of the result.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// Dates are never tried through this overload.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			return this.CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Tests strCheck against a list of patterns separated by ';' or '|'. A lone "%" matches
		/// anything, "x" must be equal, "%x%" contains, "x%" starts with and "%x" ends with.
		/// Matching is case-sensitive, and an empty strCheck or an empty list gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				int count = 1;
				// The last character is not scanned, so a trailing separator adds no empty entry.
				// For example "a;b;" gives two entries.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						count++;
					}
				}
				string[] array = new string[count];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = "";
				}
				short index = 0;
				short start = 0;
				// Two separators are appended because the loop stops before the final character,
				// so one extra ';' would never be reached and the last entry would be lost.
				strSubStrings += ";;";
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						array[index] = strSubStrings.Substring(start, i - start).Trim();
						start = (short)(i + 1);
						index = (short)(index + 1);
						if (index == array.Length)
						{
							break;
						}
					}
				}
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] == "%")
					{
						return true;
					}
					// Entries that are only '%' characters, or whose literal part is longer than
					// strCheck, are skipped. A '%' only in the middle, as in "a%b", matches
					// nothing.
					if (array[i].Replace("%", "").Length > 0 && array[i].Replace("%", "").Length <= strCheck.Length)
					{
						if (!array[i].Contains("%") && array[i] == strCheck)
						{
							return true;
						}
						if (array[i].Substring(array[i].Length - 1, 1) == "%" && array[i].Substring(0, 1) == "%")
						{
							array[i] = array[i].Substring(1, array[i].Length - 2);
							if (strCheck.Contains(array[i]) || strCheck == array[i])
							{
								return true;
							}
						}
						else if (array[i].Substring(array[i].Length - 1, 1) == "%")
						{
							array[i] = array[i].Substring(0, array[i].Length - 1);
							if (array[i].Length <= strCheck.Length)
							{
								string text = array[i];
								if (strCheck.Substring(0, text.Length) == text)
								{
									return true;
								}
							}
						}
						else if (array[i].Substring(0, 1) == "%")
						{
							array[i] = array[i].Substring(1, array[i].Length - 1);
							if (array[i].Length <= strCheck.Length)
							{
								string text = array[i];
								if (strCheck.Substring(strCheck.Length - array[i].Length, text.Length) == text)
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
		/// Builds an OCR reference from up to three parts, in the order set by the ocr order
		/// fields. When OCR is off it returns "0".
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (!this.ocrUse)
			{
				return "0";
			}
			string text = "";
			// A part whose order value is not 1, 2 or 3 is left out. Parts sharing a value are
			// joined in the order customer, bill, organisation.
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
			// Short results are padded first from the start of fillOcrNumber and then with zeros
			// up to minimumOcrNumber, and are then cut to maximumOcrNumber.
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
			short maximum = this.maximumOcrNumber;
			if (text.Length > maximum)
			{
				text = text.Substring(0, maximum);
			}
			// The last two characters are replaced by the length's final digit and a Luhn digit,
			// so the total length stays the same. For customer "123", bill "4567" and minimum 10
			// with an empty fill, "1234567000" becomes "1234567004".
			string lengthDigit = Convert.ToString(text.Length);
			if (lengthDigit.Length > 1)
			{
				lengthDigit = lengthDigit.Substring(1, 1);
			}
			text = text.Substring(0, text.Length - 2);
			text += lengthDigit;
			// Dashes or spaces in the parts stay in the result but are ignored by the check digit.
			// Any other non-digit makes the final character "E".
			return text + this.GetLuhn(text);
		}

		/// <summary>
		/// Strips ' and * from every path. When fileName is true it also strips the drive,
		/// directory and reserved characters that Windows forbids in a single file name.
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
		/// Returns true if the directory exists. Otherwise, when createPath is set, it asks in the
		/// selected language whether to create it and reports failure. Without createPath it shows
		/// an invalid-path message. Any language not matched falls through to the last text.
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
				string message;
				if (this.selectedLanguage == "en")
				{
					message = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (this.selectedLanguage == "no")
				{
					message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (this.selectedLanguage == "de")
				{
					message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (this.selectedLanguage == "fi")
				{
					message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, message, this.GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
				return true;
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
		/// Silent counterpart of ValidPath. CreateDirectory also makes any missing parent
		/// directories.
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
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same insertion sort as SortListView but on plain strings, with a shifted slot simply
		/// reassigned. Afterwards the combo box holds the items' ToString texts, not the original
		/// objects.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			short count = (short)comboBox.Items.Count;
			if (count >= 1)
			{
				string placeholder = "%&";
				string[] array = new string[count];
				for (int i = 0; i < count; i++)
				{
					array[i] = placeholder;
				}
				bool tryDouble = true;
				bool tryDate = true;
				int doubleFailures = 0;
				int dateFailures = 0;
				for (int i = 0; i < count; i++)
				{
					for (int j = 0; j < count; j++)
					{
						string text1;
						string text2;
						if (ascending)
						{
							text1 = comboBox.Items[i].ToString();
							text2 = array[j];
						}
						else
						{
							text2 = comboBox.Items[i].ToString();
							text1 = array[j];
						}
						string sortedText = array[j];
						if (tryDouble)
						{
							try
							{
								if (this.strDecimal == ".")
								{
									text1 = text1.Replace(",", ".");
									text2 = text2.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									text1 = text1.Replace(".", ",");
									text2 = text2.Replace(".", ",");
								}
								if (j == 0)
									Convert.ToDouble(ascending ? text1 : text2);
							}
							catch (Exception)
							{
								doubleFailures++;
								tryDouble = (doubleFailures <= 2) ? tryDouble : false;
							}
						}
						if (tryDate)
						{
							try
							{
								Convert.ToDateTime(text1);
							}
							catch (Exception)
							{
								dateFailures++;
								tryDate = (dateFailures <= 2) ? tryDate : false;
							}
						}
						if (this.CompareStrings(text1, text2, tryDouble) < 0 && sortedText != placeholder)
						{
							for (int k = count - 1; k > j; k--)
							{
								array[k] = array[k - 1];
							}
							array[j] = comboBox.Items[i].ToString();
							break;
						}
						else if (sortedText == placeholder)
						{
							array[j] = comboBox.Items[i].ToString();
							break;
						}
					}
				}
				comboBox.Items.Clear();
				for (int i = 0; i < count; i++)
				{
					comboBox.Items.Add(array[i]);
				}
			}
		}

		/// <summary>
		/// Counts divider characters after trimming, plus one. An empty phrase gives 1. Each
		/// divider counts, so "a,,b" with "," gives 3, and a divider longer than one character
		/// never matches.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int count = 0;
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == divider)
				{
					count++;
				}
			}
			return count + 1;
		}

		/// <summary>
		/// Space-separated count. An empty or blank phrase gives 0, and each space counts, so "a
		/// b" gives 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int length = phrase.Length;
			int count = 0;
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == " ")
				{
					count++;
				}
			}
			return count + 1;
		}

		/// <summary>
		/// Splits on divider, keeping empty parts and trimming each one. "a, b,,c" with "," gives
		/// ["a", "b", "", "c"], and an empty phrase gives [""].
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short count = (short)this.CountWords(phrase, divider);
			if (count == 0)
			{
				string[] result = new string[1];
				result[0] = "";
				return result;
			}
			string[] array = new string[count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = "";
			}
			int wordLength = -1;
			int start = 0;
			int index = 0;
			// wordLength starts at -1 and rises once per character, so at a divider at position i
			// it equals i − start, the length of the word before it.
			for (int i = 0; i < phrase.Length; i++)
			{
				wordLength++;
				if (phrase.Substring(i, 1).Contains(divider))
				{
					if (wordLength >= 0)
					{
						array[index] = phrase.Substring(start, wordLength);
						array[index] = array[index].Trim();
						index++;
					}
					if (index == this.CountWords(phrase, divider))
					{
						return array;
					}
					start = i + 1;
					wordLength = -1;
				}
			}
			// The last word is trimmed like the words found inside the loop.
			if (phrase.Length > 0)
			{
				array[index] = phrase.Substring(start, wordLength + 1).Trim();
			}
			return array;
		}

		/// <summary>
		/// Splits on spaces and drops empty words. The array is sized by CountWords, which counts
		/// every space, so it is shrunk at the end. "a  b" gives ["a", "b"].
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			int wordLength = 0;
			string[] array = new string[this.CountWords(phrase)];
			int start = 0;
			int index = 0;
			for (int i = 1; i < phrase.Length; i++)
			{
				wordLength++;
				if (phrase.Substring(i, 1).Contains(" "))
				{
					// A zero wordLength means a second space directly after the previous one, so
					// no word is stored.
					if (wordLength != 0)
					{
						array[index] = phrase.Substring(start, wordLength);
						index++;
					}
					if (index == this.CountWords(phrase))
					{
						return array;
					}
					start = i + 1;
					wordLength = -1;
				}
			}
			array[index] = phrase.Substring(start, wordLength + 1);
			Array.Resize(ref array, index + 1);
			return array;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
		/// returns None.
		/// </summary>
		private PrintBillAdd.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return PrintBillAdd.UserAccess.None;
			}
			if (i == 1)
			{
				return PrintBillAdd.UserAccess.Limited;
			}
			if (i == 2)
			{
				return PrintBillAdd.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return PrintBillAdd.UserAccess.None;
		}

		/// <summary>
		/// Number of ';'-separated parts in the trimmed phrase. An empty phrase gives 1.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int count = 0;
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == ";")
				{
					count++;
				}
			}
			return count + 1;
		}

		/// <summary>
		/// Splits on ';' and trims each part. The array size comes from
		/// CountServerStrings on the same trimmed phrase, so every index written fits.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			int partLength = 0;
			string[] array = new string[this.CountServerStrings(phrase)];
			int start = 0;
			int index = 0;
			for (int i = 1; i < phrase.Length; i++)
			{
				partLength++;
				if (phrase.Substring(i, 1).Contains(";"))
				{
					// Empty parts are kept, so "a;;b" gives ["a", "", "b"].
					if (partLength >= 0)
					{
						array[index] = phrase.Substring(start, partLength);
						array[index] = array[index].Trim();
						index++;
					}
					if (index == this.CountServerStrings(phrase))
					{
						return array;
					}
					start = i + 1;
					partLength = -1;
				}
			}
			array[index] = phrase.Substring(start, partLength + 1).Trim();
			return array;
		}
	}
}
