/*
 * Helper routines for the DatabaseBackup form. They check binary files by their first stored
 * string, write the file-settings file, tidy file names and paths, compute Luhn check digits and
 * OCR references, sort ListView and ComboBox contents, match text against wildcard lists and split
 * delimited strings. Both sort methods build a new ordered copy by insertion, compare values
 * through CompareStrings, then clear and refill the control. CreateOCR builds its reference from
 * the form's ocr* settings and finishes it with GetLuhn. Form state read here includes strDecimal
 * for number detection, selectedLanguage for messages and mainDirectory for the settings file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class DatabaseBackup : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string is exactly
		/// "Users". A missing, locked or too-short file ends in the catch and gives false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				string a = binaryReader.ReadString();
				if (a != "Users")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				// If the FileStream constructor threw, fileStream is still null, so Close throws
				// here and the empty catch absorbs it.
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
		/// Same check as LoadUsersTest, but the first string only has to begin with "Settings". A
		/// first string shorter than eight characters makes Substring throw, which also returns
		/// false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				string a = binaryReader.ReadString();
				if (a.Substring(0, 8) != "Settings")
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
		/// FileMode.Create replaces any existing Ekonomi.bin. Two length-prefixed strings are
		/// written in order: the flag as the text "True" or "False", then fileNameFileSettings, so
		/// a reader must read them back in that order.
		/// </summary>
		private bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try
			{
				binaryWriter.Write((useAdvancedFileSettings ? true : false).ToString());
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
		/// Example: ("report.tar", ".zip", true) gives "report.zip", while removeOtherExtensions
		/// false gives "report.tar.zip".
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
			// Dots are stripped so ".zip" and "zip" give the same result.
			extension = extension.Replace(".", "");
			if (removeOtherExtensions)
			{
				// Cuts at the first dot anywhere in the string, so everything from that dot on is
				// dropped.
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
		/// Luhn validation: digits are weighted 1, 2, 1, 2... starting from the rightmost digit,
		/// products above 9 are reduced by 9, and the number is valid when the sum ends in 0.
		/// Example: "18" gives 8×1 + 1×2 = 10, so true. Dashes and spaces are ignored, any other
		/// non-digit returns false, and an empty string sums to 0 and returns true.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			bool flag = true;
			short num = 1;
			short num2 = 0;
			short num3 = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			for (int i = strValue.Length; i > 0; i--)
			{
				try
				{
					num3 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * (int)num);
				}
				catch (Exception)
				{
					return false;
				}
				if ((int)num3 > 9)
				{
					num2 = (short)((int)num2 + (int)num3 - 9);
				}
				else
				{
					num2 += num3;
				}
				num += 1;
				// Weight alternates 1, 2, 1, 2.
				num = ((num != 3) ? num : (short)1);
			}
			return Convert.ToString((int)num2).EndsWith("0") == flag;
		}

		/// <summary>
		/// Computes the check digit to append. Weighting starts at 2 on the rightmost digit because
		/// that digit moves one place left once the check digit is added. Example: "1" gives sum 2,
		/// and 10 - 2 = 8, so "18", which CheckLuhn accepts. A non-digit returns "E".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short num = 2;
			short num2 = 0;
			short num3 = 0;
			short num4 = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			for (int i = strValue.Length; i > 0; i--)
			{
				try
				{
					num4 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * (int)num);
				}
				catch (Exception)
				{
					return "E";
				}
				if ((int)num4 > 9)
				{
					num2 = (short)((int)num2 + (int)num4 - 9);
				}
				else
				{
					num2 += num4;
				}
				num += 1;
				num = ((num != 3) ? num : (short)1);
			}
			string text = Convert.ToString((int)num2);
			string text2 = text.Substring(text.Length - 1, 1);
			// Only the last digit of the sum matters. A last digit of 0 would give 10, which the
			// next line maps to 0.
			num3 = (short)(10 - Convert.ToInt16(text2));
			num3 = ((num3 != 10) ? num3 : (short)0);
			return Convert.ToString((int)num3);
		}

		/// <summary>
		/// Insertion sort into a fresh array. Each source item is placed before the first occupied
		/// slot it compares below, after shifting later slots one place right, or else into the
		/// first empty slot. Cost grows with the square of the item count.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			int count = listView.Items.Count;
			if (count >= 1)
			{
				short count2 = (short)listView.Items[0].SubItems.Count;
				bool flag = true;
				bool flag2 = true;
				// Placeholder text that marks a slot of the new array as still empty.
				string text = "%&";
				ListViewItem[] array = new ListViewItem[count];
				for (int i = 0; i < count; i++)
				{
					array[i] = new ListViewItem();
					array[i].Text = text;
					// new ListViewItem already holds one subitem for Text, so each slot ends with
					// one more subitem than the source rows. CloneListViewItem's loop bound relies
					// on this.
					for (int num = (int)count2; num > 0; num--)
					{
						array[i].SubItems.Add(text);
					}
				}
				int num2 = 0;
				int num3 = 0;
				// Turns off the control's own sorting so the later Items.Add calls keep the order
				// built here.
				listView.Sorting = SortOrder.None;
				Cursor = Cursors.WaitCursor;
				for (int i = 0; i < count; i++)
				{
					for (int j = 0; j < count; j++)
					{
						string text2;
						string text3;
						// For descending order the operands are swapped, so "less than" places
						// larger values first.
						if (ascending)
						{
							text2 = listView.Items[i].SubItems[(int)indexColumn].Text;
							text3 = array[j].SubItems[(int)indexColumn].Text;
						}
						else
						{
							text3 = listView.Items[i].SubItems[(int)indexColumn].Text;
							text2 = array[j].SubItems[(int)indexColumn].Text;
						}
						string text4 = array[j].SubItems[(int)indexColumn].Text;
						if (flag)
						{
							try
							{
								// Both values are normalised to the current decimal separator, for
								// this parse test and for the comparison.
								if (this.strDecimal == ".")
								{
									text2 = text2.Replace(",", ".");
									text3 = text3.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									text2 = text2.Replace(".", ",");
									text3 = text3.Replace(".", ",");
								}
								// Only the item being placed is parse-tested, once per item. The
								// third failed parse turns numeric comparison off for the rest of
								// the sort, and the date test below works the same way.
								if (j == 0)
									double.Parse(ascending ? text2 : text3);
							}
							catch (Exception)
							{
								num2++;
								flag = ((num2 <= 2) ? flag : false);
							}
						}
						if (flag2 && j == 0)
						{
							try
							{
								DateTime.Parse(ascending ? text2 : text3);
							}
							catch (Exception)
							{
								num3++;
								flag2 = ((num3 <= 2) ? flag2 : false);
							}
						}
						if (CompareStrings(text2, text3, flag, flag2) < 0 && text4 != text)
						{
							// At most i slots are filled before item i is placed, so the last slot
							// is always empty and shifting into it loses nothing.
							int num4 = count - 1;
							if (num4 > j)
							{
								do
								{
									CloneListViewItem(array[num4], array[num4 - 1]);
									num4--;
								}
								while (num4 > j);
							}
							CloneListViewItem(array[j], listView.Items[i]);
							// Setting j past count ends the scan once the item is placed.
							j = count + 1;
						}
						else if (text4 == text)
						{
							CloneListViewItem(array[j], listView.Items[i]);
							j = count + 1;
						}
					}
				}
				listView.Items.Clear();
				for (int i = 0; i < count; i++)
				{
					listView.Items.Add(array[i]);
				}
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies Text and subitems from item2 into item1. The bound stops one short of item1's
		/// subitem count, which for the sort array matches the source row's count. Any index error
		/// is swallowed, leaving a partial copy.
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

		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			// Numbers are tried first, then dates, then ordinal text order. If a number parse fails, dates
			// are tried next when tryDate is set, then text.
			if (tryDouble)
			{
				try
				{
					double num = Convert.ToDouble(string1);
					double num2 = Convert.ToDouble(string2);
					if (num < num2)
					{
						return -1;
					}
					if (num > num2)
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
			// The final text comparison is string.Compare, which is culture-sensitive and
			// case-sensitive.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// Never compares as dates.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return this.CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Matches strCheck against a list of patterns separated by ';' or '|'. "%" alone matches
		/// anything, "x%" means starts with, "%x" ends with, "%x%" contains, and a pattern without
		/// % must equal the trimmed text. Matching is case-sensitive. Example: "abc%;%xyz" matches
		/// "abcdef" through the first pattern. Empty or blank input on either side returns false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
			{
				return false;
			}
			strCheck = strCheck.Trim();
			int num2 = 1;
			// The last character is not checked, so a trailing separator adds no empty pattern.
			for (int n = 0; n < strSubStrings.Length - 1; n++)
			{
				if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|")
				{
					num2++;
				}
			}
			string[] array = new string[num2];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = "";
			}
			short num3 = 0;
			short num4 = 0;
			// The two extra separators make sure the final piece is followed by a separator and
			// gets extracted. Example: "a;b" becomes "a;b;;", giving "a" and "b".
			strSubStrings += ";;";
			for (int k = 0; k < strSubStrings.Length - 1; k++)
			{
				if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
				{
					array[(int)num3] = strSubStrings.Substring((int)num4, k - (int)num4).Trim();
					num4 = (short)(k + 1);
					num3 += 1;
					if (num3 == array.Length)
					{
						break;
					}
				}
			}
			int j;
			for (j = 0; j < array.Length; j++)
			{
				if (array[j] == "%")
				{
					break;
				}
				// Patterns with no literal text, or with literal text longer than strCheck, cannot
				// match and are skipped.
				if (array[j].Replace("%", "").Length > 0 && array[j].Replace("%", "").Length <= strCheck.Length)
				{
					if (!array[j].Contains("%") && array[j] == strCheck)
					{
						return true;
					}
					if (array[j].Substring(array[j].Length - 1, 1) == "%" && array[j].Substring(0, 1) == "%")
					{
						array[j] = array[j].Substring(1, array[j].Length - 2);
						if (strCheck.Contains(array[j]) || strCheck == array[j])
						{
							return true;
						}
					}
					else if (array[j].Substring(array[j].Length - 1, 1) == "%")
					{
						array[j] = array[j].Substring(0, array[j].Length - 1);
						if (array[j].Length <= strCheck.Length)
						{
							string text = array[j];
							if (strCheck.Substring(0, text.Length) == text)
							{
								return true;
							}
						}
					}
					else if (array[j].Substring(0, 1) == "%")
					{
						array[j] = array[j].Substring(1, array[j].Length - 1);
						if (array[j].Length <= strCheck.Length)
						{
							string text2 = array[j];
							if (strCheck.Substring(strCheck.Length - array[j].Length, text2.Length) == text2)
							{
								return true;
							}
						}
					}
				}
			}
			// The loop stops before the end only through the "%" break.
			if (j < array.Length)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds an OCR payment reference. Fields are appended by their order setting 1, 2, then
		/// 3, and a field whose order has any other value is left out. The result is padded up to
		/// minimumOcrNumber and cut to maximumOcrNumber. Its last two characters are then replaced
		/// by a length digit and a Luhn check digit, keeping the length. Example: customer "123"
		/// order 1, bill "4567" order 2, organisation order 0, minimum 8, fill "0000": "1234567" is
		/// padded to "12345670", becomes "1234568", and GetLuhn adds 2 to give "12345682". Returns
		/// "0" when ocrUse is off.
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
			if ((int)this.minimumOcrNumber > text.Length)
			{
				short num = (short)(this.minimumOcrNumber - text.Length);
				if ((int)num > this.fillOcrNumber.Length)
				{
					num = (short)this.fillOcrNumber.Length;
				}
				// Padding uses fillOcrNumber first, as far as it reaches, and zeros fill any
				// remaining gap.
				text += this.fillOcrNumber.Substring(0, (int)num);
			}
			if (text.Length < this.minimumOcrNumber)
			{
				string text2 = "0000000000000000000000000000000000000000";
				text += text2.Substring(0, (int)(this.minimumOcrNumber - (short)text.Length));
			}
			short num2 = this.maximumOcrNumber;
			if (text.Length > (int)num2)
			{
				text = text.Substring(0, (int)num2);
			}
			// For lengths 10 to 99 the second character is the last digit of the length. The digit
			// describes the final length, which the two lines below keep unchanged.
			string text3 = Convert.ToString(text.Length);
			if (text3.Length > 1)
			{
				text3 = text3.Substring(1, 1);
			}
			text = text.Substring(0, text.Length - 2);
			text += text3;
			return text + this.GetLuhn(text);
		}

		/// <summary>
		/// Removes ' and * from any path. With fileName set it also removes the separators and
		/// other characters Windows rejects in a file name.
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
		/// Returns true for an existing directory without asking. With createPath the user is
		/// asked, in the selected language, whether to create it, and answering No or a failed
		/// create returns false. Without createPath an invalid-path message is shown and false is
		/// returned. Unknown language codes use the Swedish texts.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath)
			{
				string text;
				if (this.selectedLanguage == "en")
				{
					text = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					text = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				try
				{
					Directory.CreateDirectory(path);
				}
				catch (Exception)
				{
					string text2;
					if (this.selectedLanguage == "en")
					{
						text2 = "Could not create directory.";
					}
					else if (this.selectedLanguage == "no")
					{
						text2 = "Kunne ikke opprette mappen.";
					}
					else if (this.selectedLanguage == "de")
					{
						text2 = "Kunne ikke oprette mappe.";
					}
					else if (this.selectedLanguage == "fi")
					{
						text2 = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						text2 = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(text2, this.GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
				return true;
			}
			else
			{
				string text;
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
			}
			return false;
		}

		/// <summary>
		/// Silent counterpart of ValidPath: true when the directory exists or is created, false
		/// when creation throws.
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
		/// Same insertion sort as SortListView, applied to the item strings. Every item is re-added
		/// as its ToString text, so the box holds plain strings afterwards.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			int j = (int)((short)comboBox.Items.Count);
			if (j >= 1)
			{
				bool flag = true;
				bool flag2 = true;
				string text = "%&";
				string[] array = new string[j];
				for (int i = 0; i < j; i++)
				{
					array[i] = text;
				}
				int num = 0;
				int num2 = 0;
				for (int i = 0; i < j; i++)
				{
					for (int k = 0; k < j; k++)
					{
						string text2;
						string text3;
						if (ascending)
						{
							text2 = comboBox.Items[i].ToString();
							text3 = array[k];
						}
						else
						{
							text3 = comboBox.Items[i].ToString();
							text2 = array[k];
						}
						string text4 = array[k];
						if (flag)
						{
							try
							{
								if (this.strDecimal == ".")
								{
									text2 = text2.Replace(",", ".");
									text3 = text3.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									text2 = text2.Replace(".", ",");
									text3 = text3.Replace(".", ",");
								}
								if (k == 0)
									double.Parse(ascending ? text2 : text3);
							}
							catch (Exception)
							{
								num++;
								flag = ((num <= 2) ? flag : false);
							}
						}
						if (flag2)
						{
							try
							{
								DateTime.Parse(text2);
							}
							catch (Exception)
							{
								num2++;
								flag2 = ((num2 <= 2) ? flag2 : false);
							}
						}
						// The three-argument overload tries numbers and then text.
						if (this.CompareStrings(text2, text3, flag) < 0 && text4 != text)
						{
							int num3 = j - 1;
							if (num3 > k)
							{
								do
								{
									array[num3] = array[num3 - 1];
									num3--;
								}
								while (num3 > k);
							}
							array[k] = comboBox.Items[i].ToString();
							k = j + 1;
						}
						else if (text4 == text)
						{
							array[k] = comboBox.Items[i].ToString();
							k = j + 1;
						}
					}
				}
				comboBox.Items.Clear();
				for (int i = 0; i < j; i++)
				{
					comboBox.Items.Add(array[i]);
				}
			}
		}

		/// <summary>
		/// Counts the one-character divider plus one, so "a;b;c" gives 3 and an empty phrase gives
		/// 1. A longer divider never equals a single character, so it always gives 1.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int result = phrase.Length;
			int num = 0;
			int i = 0;
			if (0 < result)
			{
				do
				{
					if (phrase.Substring(i, 1) == divider)
					{
						num++;
					}
					i++;
				}
				while (i < result);
			}
			return num + 1;
		}

		/// <summary>
		/// Counts spaces plus one, so each extra space raises the count: "a  b" gives 3. An empty
		/// or blank phrase gives 0.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int result = phrase.Length;
			int num = 0;
			int i = 0;
			if (0 < result)
			{
				do
				{
					if (phrase.Substring(i, 1) == " ")
					{
						num++;
					}
					i++;
				}
				while (i < result);
			}
			return num + 1;
		}

		/// <summary>
		/// Splits on a one-character divider and trims each piece, keeping empty ones. Example: "a;
		/// b;" gives "a", "b" and "". An empty phrase gives one empty string.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short wordCount = (short)this.CountWords(phrase, divider);
			string[] words = new string[(int)wordCount];
			for (int i = 0; i < words.Length; i++)
			{
				words[i] = "";
			}
			int wordLength = -1;
			int wordStart = 0;
			int wordIndex = 0;
			// Each piece is the text between dividers, and the last piece runs to the end of the
			// phrase.
			for (int position = 0; position < phrase.Length; position++)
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
					if (wordIndex == this.CountWords(phrase, divider))
					{
						return words;
					}
					wordStart = position + 1;
					wordLength = -1;
				}
			}
			if (phrase.Length > 0)
			{
				words[wordIndex] = phrase.Substring(wordStart, wordLength + 1).Trim();
			}
			return words;
		}

		/// <summary>
		/// Splits on spaces, skipping the empty pieces that repeated spaces produce, then shrinks
		/// the array to the words found. Example: "a  b" is sized for 3 by CountWords but returns
		/// "a" and "b". Blank input returns an empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			string[] words = new string[this.CountWords(phrase)];
			int wordLength = 0;
			int wordStart = 0;
			int wordIndex = 0;
			// Starts at 1 with wordLength 0 so that the first word's length equals the position of
			// the first space.
			for (int position = 1; position < phrase.Length; position++)
			{
				wordLength++;
				if (phrase.Substring(position, 1).Contains(" "))
				{
					if (wordLength != 0)
					{
						words[wordIndex] = phrase.Substring(wordStart, wordLength);
						wordIndex++;
					}
					if (wordIndex == this.CountWords(phrase))
					{
						return words;
					}
					wordStart = position + 1;
					wordLength = -1;
				}
			}
			words[wordIndex] = phrase.Substring(wordStart, wordLength + 1);
			Array.Resize(ref words, wordIndex + 1);
			return words;
		}

		/// <summary>
		/// Maps stored values 0, 1 and 2 to None, Limited and Full. Any other value shows an error
		/// box and falls back to None.
		/// </summary>
		private DatabaseBackup.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return DatabaseBackup.UserAccess.None;
			}
			if (i == 1)
			{
				return DatabaseBackup.UserAccess.Limited;
			}
			if (i == 2)
			{
				return DatabaseBackup.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return DatabaseBackup.UserAccess.None;
		}

		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int result = phrase.Length;
			int num = 0;
			int i = 0;
			if (0 < result)
			{
				do
				{
					if (phrase.Substring(i, 1) == ";")
					{
						num++;
					}
					i++;
				}
				while (i < result);
			}
			return num + 1;
		}

		/// <summary>
		/// Splits a server list separated by ';' into trimmed entries, keeping empty ones. Blank
		/// input returns an empty array. Example: "srv1; srv2;" gives "srv1", "srv2" and "".
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			int num = 0;
			string[] array = new string[this.CountServerStrings(phrase)];
			int num2 = 0;
			int num3 = 0;
			int num4 = 1;
			if (1 < phrase.Length)
			{
				do
				{
					num++;
					if (phrase.Substring(num4, 1).Contains(";"))
					{
						if (num >= 0)
						{
							array[num3] = phrase.Substring(num2, num);
							array[num3] = array[num3].Trim();
							num3++;
						}
						if (num3 == this.CountServerStrings(phrase))
						{
							return array;
						}
						num2 = num4 + 1;
						num = -1;
					}
					num4++;
				}
				while (num4 < phrase.Length);
			}
			array[num3] = phrase.Substring(num2, num + 1).Trim();
			return array;
		}
	}
}
