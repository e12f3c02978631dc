/*
 * Helpers for the ExportListBillRemind form that check binary file headers, write the settings
 * file, tidy file names and paths, build Luhn check digits and OCR references, sort ListView and
 * ComboBox contents, match text against '%' wildcard patterns and split delimited strings. The
 * sorts share one scheme: they fill an array of "%&" placeholders, insert each source entry in
 * order using CompareStrings, then reload the control from that array. CreateOCR reads the ocr*
 * fields and appends a digit from GetLuhn, while the sorts read strDecimal and ValidPath reads
 * selectedLanguage for its prompts. The split helpers size their result arrays with the matching
 * CountWords or CountServerStrings overload.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ExportListBillRemind : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first BinaryWriter-style length-prefixed
		/// string is exactly "Users"; a missing file, a read error or any other header gives false.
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
				fileStream.Close();
			}
			catch (Exception)
			{
				// If the FileStream constructor threw, fileStream is still null, so Close throws
				// here and this inner catch swallows it before returning false.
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
		/// Same check as LoadUsersTest, but only the first eight characters must be "Settings", so
		/// longer headers that begin with it pass.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				// A stored string shorter than eight characters makes Substring throw, which the
				// catch turns into false.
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

		/// <summary>
		/// Returns true without opening or reading any file.
		/// </summary>
		private bool LoadFileSettings()
		{
			return true;
		}

		private bool SaveFileSettings()
		{
			// FileMode.Create truncates an existing Ekonomi.bin, and because this line sits
			// outside the try, an exception while opening the file reaches the caller.
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			bool result;
			try
			{
				bool useAdvanced = useAdvancedFileSettings;
				// The flag is stored as the text "True" or "False", followed by the file name,
				// each as a length-prefixed string.
				binaryWriter.Write(useAdvanced.ToString());
				binaryWriter.Write(fileNameFileSettings);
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
		/// A null or empty name gives ""; an empty extension returns the name unchanged. Otherwise
		/// dots are removed from the extension and it is appended after a single dot.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			bool yes = true;
			string result;
			if (string.IsNullOrEmpty(fileName))
			{
				result = "";
			}
			else
			{
				if (!string.IsNullOrEmpty(extension))
				{
					extension = extension.Replace(".", "");
					if (removeOtherExtensions == yes)
					{
						// Cuts at the first '.' anywhere in the string: "a.b.txt" with "pdf"
						// becomes "a.pdf", while without removal "a.txt" becomes "a.txt.pdf".
						for (int i = 0; i < fileName.Length; i++)
						{
							if (fileName.Substring(i, 1) == ".")
							{
								fileName = fileName.Substring(0, i);
								break;
							}
						}
					}
					fileName = fileName + "." + extension;
				}
				result = fileName;
			}
			return result;
		}

		/// <summary>
		/// Validates a number whose last digit is a Luhn check digit: hyphens and spaces are
		/// ignored, digits are weighted 1,2,1,2 from the right, and the total must be a multiple of
		/// 10. An empty string sums to 0 and passes.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			short weight = 1;
			short sum = 0;
			short product = 0;
			weight = 1;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			bool result;
			for (int i = strValue.Length; i > 0; i--)
			{
				try
				{
					// Any character that is not a single digit makes Convert.ToInt16 throw, and
					// the method returns false.
					product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
				}
				catch (Exception)
				{
					result = false;
					return result;
				}
				// Subtracting 9 from a two-digit product equals adding its digits, e.g. 7*2=14
				// counts as 5.
				if (product > 9)
				{
					sum = (short)(sum + product - 9);
				}
				else
				{
					sum = (short)((int)product + sum);
				}
				// Steps the weight 1 to 2 and 2 to 3, which wraps back to 1, giving the
				// alternating 1,2 pattern.
				weight = (short)(weight + 1);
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
			// "18" passes: 8*1 + 1*2 = 10.
			return Convert.ToString(sum).EndsWith("0");
		}

		/// <summary>
		/// Computes the Luhn check digit to append to a payload, or "E" if it holds a non-digit;
		/// weighting starts at 2 because the payload's last digit will sit second from the right
		/// once the check digit is added.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short weight = 2;
			short sum = 0;
			short product = 0;
			weight = 2;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			string result;
			for (int i = strValue.Length; i > 0; i--)
			{
				try
				{
					product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
				}
				catch (Exception)
				{
					result = "E";
					return result;
				}
				if (product > 9)
				{
					sum = (short)(sum + product - 9);
				}
				else
				{
					sum = (short)((int)product + sum);
				}
				weight = (short)(weight + 1);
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
			string strNumber = Convert.ToString(sum);
			string lastDigit = strNumber.Substring(strNumber.Length - 1, 1);
			// The check digit is 10 minus the last digit of the sum, with 10 mapped to 0. For "1":
			// 1*2=2, giving 8, and "18" then passes CheckLuhn.
			sum = (short)(10 - Convert.ToInt16(lastDigit));
			short checkDigit;
			if (sum == 10)
			{
				checkDigit = 0;
			}
			else
			{
				checkDigit = sum;
			}
			sum = checkDigit;
			result = Convert.ToString(sum);
			return result;
		}

		/// <summary>
		/// Sorts rows by the text of one column using an insertion sort into a placeholder array,
		/// comparing as numbers, dates or text. Rows with equal keys keep their original relative
		/// order.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			bool yes = true;
			int count = listView.Items.Count;
			if (count >= 1)
			{
				short subItemCount = (short)listView.Items[0].SubItems.Count;
				bool tryDouble = true;
				bool tryDate = true;
				// Turning off the control's own sorting keeps it from reordering rows while they
				// are added back at the end.
				listView.Sorting = SortOrder.None;
				base.Cursor = Cursors.WaitCursor;
				string placeholder = "%&";
				// Each placeholder row holds "%&" in its text and in subItemCount added subitems;
				// a slot still holding "%&" marks the first unused position.
				ListViewItem[] sortedItems = new ListViewItem[count];
				int j = 0;
				if (j < count)
				{
					do
					{
						sortedItems[j] = new ListViewItem();
						sortedItems[j].Text = placeholder;
						int subItemTotal = (int)subItemCount;
						if (0 < subItemTotal)
						{
							uint remaining = (uint)subItemTotal;
							do
							{
								sortedItems[j].SubItems.Add(placeholder);
								remaining -= 1U;
							}
							while (remaining > 0U);
						}
						j++;
					}
					while (j < count);
				}
				int doubleFailures = 0;
				int dateFailures = 0;
				int k = 0;
				// Example, ascending keys 3,1,2: 3 fills slot 0; 1 is less than 3, so 3 shifts
				// right and 1 takes slot 0; 2 is not less than 1 but is less than 3, giving 1,2,3.
				while (k < count)
				{
					j = 0;
					while (j < count)
					{
						string string1;
						string string2;
						// Descending swaps the operands, so a row goes in front of the first
						// sorted row whose key is smaller than its own.
						if (ascending == yes)
						{
							string1 = listView.Items[k].SubItems[(int)indexColumn].Text;
							string2 = sortedItems[j].SubItems[(int)indexColumn].Text;
						}
						else
						{
							string2 = listView.Items[k].SubItems[(int)indexColumn].Text;
							string1 = sortedItems[j].SubItems[(int)indexColumn].Text;
						}
						string current = sortedItems[j].SubItems[(int)indexColumn].Text;
						if (tryDouble == yes)
						{
							try
							{
								// Both separators are mapped to the decimal character held in
								// strDecimal before the parse test. The adjusted string1 and string2
								// are what gets compared below.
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
								// The source row's key is test-parsed once, at j == 0; the
								// separator-adjusted strings feed the comparison, while the rows
								// copied in keep their original text.
								if (j == 0)
									Convert.ToDouble(ascending ? string1 : string2);
							}
							catch (Exception)
							{
								// After three source keys fail to parse, numeric comparison is
								// turned off for the rest of the sort; the date test below follows
								// the same rule.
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
						if (tryDate == yes && j == 0)
						{
							try
							{
								DateTime date = Convert.ToDateTime(ascending ? string1 : string2);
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
						// The new row goes before the first occupied slot that compares greater.
						// Rows from j onward shift right by one, and the last slot, which is still
						// a placeholder while rows remain to insert, is overwritten.
						if (this.CompareStrings(string1, string2, tryDouble, tryDate) < 0 && current != placeholder)
						{
							int shift = count - 1;
							if (shift > j)
							{
								do
								{
									this.CloneListViewItem(sortedItems[shift], sortedItems[shift - 1]);
									shift--;
								}
								while (shift > j);
							}
							this.CloneListViewItem(sortedItems[j], listView.Items[k]);
							// Setting j past count ends the inner scan once the row is placed.
							j = count + 1;
						}
						else if (current == placeholder)
						{
							this.CloneListViewItem(sortedItems[j], listView.Items[k]);
							j = count + 1;
						}
						j++;
					}
					k++;
				}
				// The control is cleared and refilled with the sorted copies, so it ends up
				// holding new ListViewItem objects rather than the originals.
				listView.Items.Clear();
				int l = 0;
				if (0 < count)
				{
					do
					{
						listView.Items.Add(sortedItems[l]);
						l++;
					}
					while (l < count);
				}
				base.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies text from item2 into item1 and swallows any exception, such as an index out of
		/// range.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				int i = 0;
				// Stops one short of item1's subitem count; placeholder rows from SortListView
				// carry one subitem more than subItemCount, so this copies indexes 0 to
				// subItemCount-1.
				while (i < item1.SubItems.Count - 1)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
					i++;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// If a number parse fails, dates are tried next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			bool yes = true;
			short result;
			// A tier applies only when both strings parse; otherwise control falls through. "10"
			// against "9" gives 1 as numbers, but as text "10" sorts before "9".
			if (tryDouble == yes)
			{
				try
				{
					double value1 = Convert.ToDouble(string1);
					double value2 = Convert.ToDouble(string2);
					if (value1 < value2)
					{
						result = -1;
					}
					else if (value1 > value2)
					{
						result = 1;
					}
					else
					{
						result = 0;
					}
					return result;
				}
				catch (Exception)
				{
				}
			}
			if (tryDate == yes)
			{
				try
				{
					DateTime date1 = Convert.ToDateTime(string1);
					DateTime date2 = Convert.ToDateTime(string2);
					if (date1 < date2)
					{
						result = -1;
					}
					else if (date1 > date2)
					{
						result = 1;
					}
					else
					{
						result = 0;
					}
					return result;
				}
				catch (Exception)
				{
				}
			}
			// Only the sign of the culture-aware string.Compare result is used by the callers.
			result = (short)string.Compare(string1, string2);
			return result;
		}

		/// <summary>
		/// Never tries dates, so comparison is numeric when allowed, otherwise text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return this.CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Returns true if the trimmed text matches any pattern in a list split on ';' or '|'. "%"
		/// alone matches anything, "x" must match exactly, "x%" is a prefix, "%x" a suffix and
		/// "%x%" a substring. Matching is case-sensitive, and blank text or a blank list gives
		/// false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				int partCount = 1;
				// The last character is not counted, so a trailing separator does not add an empty
				// pattern.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						partCount++;
					}
				}
				string[] parts = new string[partCount];
				for (int i = 0; i < parts.Length; i++)
				{
					parts[i] = "";
				}
				short partIndex = 0;
				short partStart = 0;
				// The appended separators ensure the final pattern is closed off and stored by the
				// loop below.
				strSubStrings += ";;";
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						parts[(int)partIndex] = strSubStrings.Substring((int)partStart, i - (int)partStart).Trim();
						partStart = (short)(i + 1);
						partIndex += 1;
						if (partIndex == parts.Length)
						{
							break;
						}
					}
				}
				for (int j = 0; j < parts.Length; j++)
				{
					if (parts[j] == "%")
					{
						return true;
					}
					// Patterns that are empty once '%' is removed, or longer than the text, are
					// skipped; "ab%" against "abc" matches as a prefix.
					if (parts[j].Replace("%", "").Length > 0 && parts[j].Replace("%", "").Length <= strCheck.Length)
					{
						// A '%' in the middle only, as in "a%b", matches none of the cases and
						// never succeeds.
						if (parts[j].IndexOf("%") == -1 && parts[j] == strCheck)
						{
							return true;
						}
						if (parts[j].Substring(parts[j].Length - 1, 1) == "%" && parts[j].Substring(0, 1) == "%")
						{
							parts[j] = parts[j].Substring(1, parts[j].Length - 2);
							if (strCheck.Contains(parts[j]) || strCheck == parts[j])
							{
								return true;
							}
						}
						else if (parts[j].Substring(parts[j].Length - 1, 1) == "%")
						{
							// Trailing '%' is removed and the remainder compared with the start of
							// the text.
							parts[j] = parts[j].Substring(0, parts[j].Length - 1);
							if (parts[j].Length <= strCheck.Length)
							{
								string part = parts[j];
								if (strCheck.Substring(0, part.Length) == part)
								{
									return true;
								}
							}
						}
						else if (parts[j].Substring(0, 1) == "%")
						{
							// Leading '%' is removed and the remainder compared with the end of
							// the text.
							parts[j] = parts[j].Substring(1, parts[j].Length - 1);
							if (parts[j].Length <= strCheck.Length)
							{
								string part = parts[j];
								if (strCheck.Substring(strCheck.Length - parts[j].Length, part.Length) == part)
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
		/// Builds an OCR payment reference, or "0" when OCR is off. Customer, bill and organisation
		/// numbers are joined by their order setting 1 to 3; a part with any other order is left
		/// out, and parts sharing an order keep customer, bill, organisation sequence.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (!this.ocrUse)
			{
				return "0";
			}
			string ocr = "";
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
			// Short references are padded first from the start of fillOcrNumber, then with zeros
			// below, up to minimumOcrNumber.
			if ((int)ocr.Length < (int)this.minimumOcrNumber)
			{
				int fillLength = (int)(this.minimumOcrNumber - (short)ocr.Length);
				if (fillLength > this.fillOcrNumber.Length)
				{
					fillLength = (int)((short)this.fillOcrNumber.Length);
				}
				ocr += this.fillOcrNumber.Substring(0, fillLength);
			}
			if ((int)ocr.Length < (int)this.minimumOcrNumber)
			{
				string zeros = "0000000000000000000000000000000000000000";
				ocr += zeros.Substring(0, (int)(this.minimumOcrNumber - (short)ocr.Length));
			}
			// After padding, references longer than maximumOcrNumber are cut.
			short maxLength = this.maximumOcrNumber;
			if ((int)ocr.Length > (int)maxLength)
			{
				ocr = ocr.Substring(0, (int)maxLength);
			}
			// For lengths 10 to 99 the second character is the ones digit of the length.
			string lengthDigit = Convert.ToString(ocr.Length);
			if (lengthDigit.Length > 1)
			{
				lengthDigit = lengthDigit.Substring(1, 1);
			}
			// Replacing the last two characters with the length digit and the check digit keeps
			// the length unchanged. Example with minimum 6: "123"+"45" pads to "123450", gives
			// length digit 6 and body "12346", check digit 3, result "123463".
			ocr = ocr.Substring(0, ocr.Length - 2);
			ocr += lengthDigit;
			return ocr + this.GetLuhn(ocr);
		}

		/// <summary>
		/// Always removes apostrophes and asterisks; in file-name mode it also removes the path
		/// separators and the other characters Windows disallows in names.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			bool yes = true;
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == yes)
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
		/// Returns true if the directory exists. Otherwise, with createPath it asks the user in the
		/// selected language and creates the directory on Yes; without createPath it only reports
		/// an invalid path. Every other outcome returns false.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			bool yes = true;
			bool result;
			if (Directory.Exists(path))
			{
				result = true;
			}
			else
			{
				if (createPath == yes)
				{
					string strMessage;
					if (this.selectedLanguage == "en")
					{
						strMessage = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
					}
					else if (this.selectedLanguage == "no")
					{
						strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
					}
					else if (this.selectedLanguage == "de")
					{
						strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
					}
					else if (this.selectedLanguage == "fi")
					{
						strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
					}
					else
					{
						strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
					}
					// Answering No returns false without creating anything or showing a further
					// message.
					if (MessageBox.Show(this, strMessage, this.GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
						string strMessage2;
						if (this.selectedLanguage == "en")
						{
							strMessage2 = "Could not create directory.";
						}
						else if (this.selectedLanguage == "no")
						{
							strMessage2 = "Kunne ikke opprette mappen.";
						}
						else if (this.selectedLanguage == "de")
						{
							strMessage2 = "Kunne ikke oprette mappe.";
						}
						else if (this.selectedLanguage == "fi")
						{
							strMessage2 = "Hakemistoa ei voitu luoda.";
						}
						else
						{
							strMessage2 = "Kunde inte skapa katalogen.";
						}
						MessageBox.Show(strMessage2, this.GetMessageTitle(strMessage2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
						return result;
					}
				}
				// Reached only when createPath is false.
				string strMessage3;
				if (this.selectedLanguage == "en")
				{
					strMessage3 = "The path is invalid.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage3 = "Filbanen er ugyldig.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage3 = "Filstien er ugyldig.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage3 = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					strMessage3 = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(strMessage3, this.GetMessageTitle(strMessage3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Silent counterpart of ValidPath: true if the directory exists or could be created, false
		/// on any exception, with no message.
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
		/// Insertion sort of the items' ToString text, following the same placeholder scheme as
		/// SortListView.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			bool yes = true;
			int count = comboBox.Items.Count;
			if (count >= 1)
			{
				bool tryDouble = true;
				string placeholder = "%&";
				// Strings are stored instead of the item objects, so after sorting the combo box
				// holds only strings.
				string[] sortedItems = new string[count];
				for (int i = 0; i < count; i++)
				{
					sortedItems[i] = placeholder;
				}
				int doubleFailures = 0;
				int dateFailures = 0;
				for (int i = 0; i < count; i++)
				{
					for (int j = 0; j < count; j++)
					{
						string string1;
						string string2;
						if (ascending == yes)
						{
							string1 = comboBox.Items[i].ToString();
							string2 = sortedItems[j];
						}
						else
						{
							string2 = comboBox.Items[i].ToString();
							string1 = sortedItems[j];
						}
						string current = sortedItems[j];
						if (tryDouble == yes)
						{
							try
							{
								if (this.strDecimal == ".")
								{
									string1 = string1.Replace(",", ".");
									string2 = string2.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									string1 = string1.Replace(".", ",");
									string2 = string2.Replace(".", ",");
								}
								if (j == 0)
									Convert.ToDouble(ascending ? string1 : string2);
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
						bool tryDate = true;
						if (tryDate == yes)
						{
							try
							{
								DateTime date = Convert.ToDateTime(string1);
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
						// This overload never compares as dates, so the date test above does not
						// change the ordering.
						if (this.CompareStrings(string1, string2, tryDouble) < 0 && current != placeholder)
						{
							int shift = count - 1;
							if (shift > j)
							{
								do
								{
									sortedItems[shift] = sortedItems[shift - 1];
									shift--;
								}
								while (shift > j);
							}
							sortedItems[j] = comboBox.Items[i].ToString();
							j = count + 1;
						}
						else if (current == placeholder)
						{
							sortedItems[j] = comboBox.Items[i].ToString();
							j = count + 1;
						}
					}
				}
				// The original item objects are removed and replaced by the sorted strings.
				comboBox.Items.Clear();
				int index = 0;
				int total = count;
				if (0 < total)
				{
					do
					{
						comboBox.Items.Add(sortedItems[index]);
						index++;
					}
					while (index < total);
				}
			}
		}

		/// <summary>
		/// Counts entries as divider occurrences plus one in the trimmed phrase, so "a;b;;c" gives
		/// 4 and an empty phrase gives 1. Each single character is compared with divider, so a
		/// longer divider never matches.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int dividerCount = 0;
			int j = 0;
			if (j < length)
			{
				do
				{
					if (phrase.Substring(j, 1) == divider)
					{
						dividerCount++;
					}
					j++;
				}
				while (j < length);
			}
			return dividerCount + 1;
		}

		/// <summary>
		/// Returns 0 for a blank phrase, otherwise spaces plus one; each space counts, so "a  b"
		/// gives 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			int result;
			if (phrase == "")
			{
				result = 0;
			}
			else
			{
				int length = phrase.Length;
				int spaceCount = 0;
				int j = 0;
				if (j < length)
				{
					do
					{
						if (phrase.Substring(j, 1) == " ")
						{
							spaceCount++;
						}
						j++;
					}
					while (j < length);
				}
				result = spaceCount + 1;
			}
			return result;
		}

		/// <summary>
		/// Splits on a single-character divider into CountWords(phrase, divider) entries, trimming
		/// every entry.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short count = (short)this.CountWords(phrase, divider);
			string[] result;
			if (count == 0)
			{
				result = new string[]
				{
					""
				};
			}
			else
			{
				string[] res = new string[(int)count];
				int k = 0;
				if (0 < res.Length)
				{
					do
					{
						res[k] = "";
						k++;
					}
					while (k < res.Length);
				}
				int wordLength = -1;
				int wordStart = 0;
				int j = 0;
				// wordLength is reset to -1 after each divider so the increment at the top of the
				// loop brings it back to 0 for the next word.
				int i = 0;
				while (i < phrase.Length)
				{
					wordLength++;
					// Consecutive dividers keep empty entries: "a;;b" yields "a", "", "b". An
					// empty phrase returns a single "".
					if (phrase.Substring(i, 1).Contains(divider))
					{
						if (wordLength >= 0)
						{
							res[j] = phrase.Substring(wordStart, wordLength);
							res[j] = res[j].Trim();
							j++;
						}
						if (j == this.CountWords(phrase, divider))
						{
							return res;
						}
						wordStart = i + 1;
						wordLength = -1;
					}
					i++;
				}
				if (phrase.Length > 0)
				{
					// Stores the text after the last divider as the final entry.
					res[j] = phrase.Substring(wordStart, wordLength + 1).Trim();
				}
				result = res;
			}
			return result;
		}

		/// <summary>
		/// Splits on single spaces. Repeated spaces yield no empty entries in the array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			string[] result;
			if (phrase == "")
			{
				result = new string[0];
			}
			else
			{
				string[] res = new string[this.CountWords(phrase)];
				int wordLength = 0;
				int wordStart = 0;
				int k = 0;
				// Scanning starts at index 1 because the trimmed phrase cannot begin with a space,
				// and the first character already belongs to the first word.
				int i = 1;
				while (i < phrase.Length)
				{
					wordLength++;
					if (phrase.Substring(i, 1).Contains(" "))
					{
						// A space directly after another leaves wordLength at 0 and stores
						// nothing, so "a  b" is sized 3 by CountWords but fills only two entries.
						if (wordLength != 0)
						{
							res[k] = phrase.Substring(wordStart, wordLength);
							k++;
						}
						if (k == this.CountWords(phrase))
						{
							return res;
						}
						wordStart = i + 1;
						wordLength = -1;
					}
					i++;
				}
				res[k] = phrase.Substring(wordStart, wordLength + 1);
				// Shrinks the array to the words actually stored, e.g. "a  b" becomes {"a", "b"}.
				Array.Resize(ref res, k + 1);
				result = res;
			}
			return result;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and gives
		/// None.
		/// </summary>
		private ExportListBillRemind.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return ExportListBillRemind.UserAccess.None;
			}
			if (i == 1)
			{
				return ExportListBillRemind.UserAccess.Limited;
			}
			if (i == 2)
			{
				return ExportListBillRemind.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return ExportListBillRemind.UserAccess.None;
		}

		/// <summary>
		/// Counts ';' occurrences plus one in the trimmed phrase; a blank phrase gives 1.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int separatorCount = 0;
			int j = 0;
			if (j < length)
			{
				do
				{
					if (phrase.Substring(j, 1) == ";")
					{
						separatorCount++;
					}
					j++;
				}
				while (j < length);
			}
			return separatorCount + 1;
		}

		/// <summary>
		/// Splits a ';'-separated list into trimmed entries. A blank input gives an empty array,
		/// and the last entry is trimmed too.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			string[] result;
			if (phrase.Trim() == "")
			{
				result = new string[0];
			}
			else
			{
				// Sized by CountServerStrings with no resize, so "a;;b" gives "a", "", "b", and
				// "a;" gives "a" and "".
				string[] res = new string[this.CountServerStrings(phrase)];
				int length = 0;
				int i = 0;
				int k = 0;
				int j = 1;
				while (j < phrase.Length)
				{
					length++;
					if (phrase.Substring(j, 1).Contains(";"))
					{
						if (length >= 0)
						{
							res[k] = phrase.Substring(i, length);
							res[k] = res[k].Trim();
							k++;
						}
						if (k == this.CountServerStrings(phrase))
						{
							return res;
						}
						i = j + 1;
						length = -1;
					}
					j++;
				}
				// Everything after the last ';' becomes the final entry.
				res[k] = phrase.Substring(i, length + 1).Trim();
				result = res;
			}
			return result;
		}
	}
}
