/*
 * Supplies shared helpers for the Bill form: checks on binary data files by their leading string,
 * a save of the file-location settings, file-name and directory handling with localized prompts,
 * and Luhn check digits with the OCR payment reference built on them. It also sorts ListView and
 * ComboBox contents by their text, matches text against wildcard patterns, and splits space-,
 * divider- and semicolon-separated text. Both sort methods use one insertion-sort scheme: each
 * entry is placed into a buffer prefilled with a free-slot marker, CompareStrings decides the
 * order, and the control is then refilled from the buffer. CreateOCR takes its last digit from
 * GetLuhn, and the splitters size their arrays from CountWords and CountServerStrings. The decimal
 * separator, language, OCR settings and main directory read here are fields of the partial class.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Bill : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string, as
		/// BinaryReader.ReadString reads it, is exactly "Users". A missing, locked or too short
		/// file ends in the catch and gives false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			BinaryReader binaryReader;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				binaryReader = new BinaryReader(fileStream);
				if (binaryReader.ReadString() != "Users")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				// fileStream is still null when the FileStream constructor threw, so Close can
				// throw here too. The empty catch keeps the result false in that case.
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
		/// Works like LoadUsersTest, but the header only has to start with "Settings", so
		/// "Settings2" passes. A string shorter than eight characters makes Substring throw, which
		/// the catch turns into false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			BinaryReader binaryReader;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				binaryReader = new BinaryReader(fileStream);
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

		/// <summary>
		/// Rewrites Ekonomi.bin in mainDirectory from scratch, because FileMode.Create truncates
		/// it. The path is built by plain concatenation, so mainDirectory has to end with a
		/// directory separator.
		/// </summary>
		private bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try
			{
				// The flag is stored in its string form, "True" or "False", followed by the
				// settings file name, each as a length-prefixed string. A reader must read them in
				// this order.
				string s = this.useAdvancedFileSettings.ToString();
				binaryWriter.Write(s);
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
		/// Returns "" for an empty name and the name unchanged for an empty extension. Dots are
		/// stripped from the extension, so ".pdf" and "pdf" act alike.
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
			extension = extension.Replace(".", "");
			// Cuts the name at its first dot anywhere in the string. Example: "report.old.txt"
			// with "pdf" gives "report.pdf" when removeOtherExtensions is set and
			// "report.old.txt.pdf" when it is not.
			if (removeOtherExtensions)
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
		/// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are dropped
		/// first; any other non-digit makes Convert.ToInt16 throw and the result false. An empty
		/// string sums to 0 and counts as valid.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			bool flag = true;
			int length = strValue.Length;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			length = strValue.Length;
			// Weights run 1, 2, 1, 2 from the rightmost digit, so the check digit itself gets
			// weight 1. Example: "18" gives 8·1 + 1·2 = 10, which ends in 0, so it is valid.
			short num = 1;
			short num2 = 0;
			for (int i = length; i > 0; i--)
			{
				short num3;
				try
				{
					num3 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num);
				}
				catch (Exception)
				{
					return false;
				}
				// A weighted digit of 10 to 18 is reduced by 9, which equals adding its two digits
				// (16 becomes 7).
				if (num3 > 9)
				{
					num2 += (short)(num3 - 9);
				}
				else
				{
					num2 += num3;
				}
				num += 1;
				if (num == 3)
				{
					num = 1;
				}
			}
			return Convert.ToString(num2).EndsWith("0") == flag;
		}

		/// <summary>
		/// Computes the check digit to append to strValue and returns "E" on a non-digit. Weights
		/// start at 2 on the rightmost digit because that digit moves one place left once the check
		/// digit is appended.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			int length = strValue.Length;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			length = strValue.Length;
			short num = 2;
			short num2 = 0;
			for (int i = length; i > 0; i--)
			{
				short num3;
				try
				{
					num3 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num);
				}
				catch (Exception)
				{
					return "E";
				}
				if (num3 > 9)
				{
					num2 += (short)(num3 - 9);
				}
				else
				{
					num2 += num3;
				}
				num += 1;
				if (num == 3)
				{
					num = 1;
				}
			}
			// The check digit is 10 minus the last digit of the sum, with 10 folded to 0. Example:
			// "1" sums to 2, giving 8, and CheckLuhn accepts "18".
			string text = Convert.ToString(num2);
			string value = text.Substring(text.Length - 1, 1);
			short num4 = (short)(10 - Convert.ToInt16(value));
			short num5;
			if (num4 == 10)
			{
				num5 = 0;
			}
			else
			{
				num5 = num4;
			}
			num4 = num5;
			return Convert.ToString(num4);
		}

		/// <summary>
		/// Reorders the rows by the text of column indexColumn with an insertion sort into a fresh
		/// buffer, then replaces all items. CompareStrings decides whether cells compare as
		/// numbers, dates or text. Only texts are copied across, so other properties of the
		/// original items are not carried to the new ones. The sort takes up to count² comparisons.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			bool flag = true;
			int count = listView.Items.Count;
			int num;
			int num2;
			if (count >= 1)
			{
				short count2 = (short)listView.Items[0].SubItems.Count;
				bool flag2 = true;
				bool flag3 = true;
				// Automatic sorting is turned off so the control does not reorder the rows while
				// they are added back.
				listView.Sorting = SortOrder.None;
				this.Cursor = Cursors.WaitCursor;
				// Marks an empty buffer slot. A slot whose sort-column text equals it counts as
				// free, and the first free slot ends the scan for a row.
				string value = "%&";
				ListViewItem[] array = new ListViewItem[count];
				for (num = 0; num < count; num++)
				{
					array[num] = new ListViewItem();
					array[num].Text = value;
					// Adds count2 subitems on top of the one each new ListViewItem already has.
					// This is why CloneListViewItem copies one subitem fewer than the target
					// holds.
					for (int num3 = (int)count2; num3 > 0; num3--)
					{
						array[num].SubItems.Add(value);
					}
				}
				int num4 = 0;
                int num5 = 0;
				for (num = 0; num < count; num++)
				{
					for (num2 = 0; num2 < count; num2++)
					{
						string str;
						string value2;
						// For a descending sort the operands are swapped, so a row goes before a
						// slot whose text is smaller rather than larger. In both cases the row's
						// own cell is the one parsed below.
						if (ascending == flag)
						{
							str = listView.Items[num].SubItems[indexColumn].Text;
							value2 = array[num2].SubItems[indexColumn].Text;
						}
						else
						{
							value2 = listView.Items[num].SubItems[indexColumn].Text;
							str = array[num2].SubItems[indexColumn].Text;
						}
						string text = array[num2].SubItems[indexColumn].Text;
						if (flag2 == flag)
						{
							try
							{
								// Separators are normalized to strDecimal so that "1,5" and "1.5"
								// parse the same way. This rewritten text is also what
								// CompareStrings compares.
								if (this.strDecimal == ".")
								{
									str = str.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									str = str.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								if (num2 == 0)
									Convert.ToDouble(ascending ? str : value2);
							}
							catch (Exception)
							{
								// Failures are counted once per row, at its first comparison. After the
								// third failed parse, number comparison is switched off for the
								// rest of the sort.
								num4++;
								flag2 = (flag2 && num4 <= 2);
							}
						}
						// Date detection follows the same rule as the number check: failures are
						// counted once per row, and the third one switches date comparison off.
						if (flag3 == flag && num2 == 0)
						{
							try
							{
								DateTime dateTime = Convert.ToDateTime(ascending ? str : value2);
							}
							catch (Exception)
							{
								num5++;
                                flag3 = (flag3 && num5 <= 2);
							}
						}
						// When the row sorts before an occupied slot, the slots from num2 on shift
						// down one place and the row goes into num2. The last slot is free at that
						// point, since only num rows have been placed. Equal keys skip this
						// branch, so rows with the same key keep their original order.
						if (this.CompareStrings(str, value2, flag2, flag3) < 0 && text != value)
						{
							int num7 = count - 1;
							if (num7 > num2)
							{
								do
								{
									this.CloneListViewItem(array[num7], array[num7 - 1]);
									num7--;
								}
								while (num7 > num2);
							}
							this.CloneListViewItem(array[num2], listView.Items[num]);
							// Setting num2 past count ends the inner loop once the row is placed.
							num2 = count + 1;
						}
						else if (text == value)
						{
							this.CloneListViewItem(array[num2], listView.Items[num]);
							num2 = count + 1;
						}
					}
				}
				// The items are replaced by the buffer copies, not moved.
				listView.Items.Clear();
				for (num = 0; num < count; num++)
				{
					listView.Items.Add(array[num]);
				}
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the text and the first SubItems.Count - 1 subitem texts of item2 into item1. Any
		/// exception, such as item2 having fewer subitems, is swallowed and leaves item1 partly
		/// copied.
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
		/// Returns -1, 0 or 1. If a number parse fails, dates are tried next when tryDate is set, then
		/// text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			bool flag = true;
			if (tryDouble == flag)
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
			if (tryDate == flag)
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
			// The text fallback is the culture-aware string.Compare; the sort methods only test
			// the sign of the result.
			return (short)string.Compare(string1, string2);
		}

		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			// Dates are not tried here; SortComboBox uses this overload.
			return this.CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Reports whether the trimmed strCheck matches any pattern in strSubStrings, a list split
		/// on ';' or '|'. A pattern with no '%' must match exactly. '%' at the end means starts
		/// with, at the start means ends with, and at both ends means contains; "%" alone matches
		/// anything. Matching is case-sensitive, and a blank strCheck or pattern list gives false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()))
			{
				if (!string.IsNullOrEmpty(strCheck.Trim()))
				{
					strCheck = strCheck.Trim();
					int num = 1;
					// Counts separators but not the final character, so a trailing separator adds
					// no empty pattern. Example: "a;b" gives 2 slots and "a;" gives 1.
					for (int i = 0; i < strSubStrings.Length - 1; i++)
					{
						if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
						{
							num++;
						}
					}
					string[] array = new string[num];
					for (int i = 0; i < array.Length; i++)
					{
						array[i] = "";
					}
					short num2 = 0;
					short num3 = 0;
					// The appended separators close the last pattern. The loop stops once every
					// slot is filled, so the extra separators are ignored.
					strSubStrings += ";;";
					for (int i = 0; i < strSubStrings.Length - 1; i++)
					{
						if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
						{
							array[(int)num2] = strSubStrings.Substring((int)num3, i - num3).Trim();
							num3 = (short)(i + 1);
							num2 += 1;
							if ((int)num2 == array.Length)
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
						if (array[i].Replace("%", "").Length > 0)
						{
							// Patterns whose literal part is longer than strCheck are skipped. A
							// '%' only in the middle matches nothing. Example: "ab%; %cd" against
							// "abcd" matches through the prefix "ab".
							if (array[i].Replace("%", "").Length <= strCheck.Length)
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
			}
			return false;
		}

		/// <summary>
		/// Builds a payment reference. The three numbers are joined in positions 1 to 3 given by
		/// the order fields, padded to minimumOcrNumber with fillOcrNumber and then with zeros, cut
		/// to maximumOcrNumber, and finished with a length digit and a Luhn check digit. A part
		/// whose order is not 1, 2 or 3 is left out, and parts with the same order are added in
		/// parameter order. Returns "0" when OCR is off.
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
			if (text.Length < (int)this.minimumOcrNumber)
			{
				short num = (short)(this.minimumOcrNumber - text.Length);
				if (num > (short)this.fillOcrNumber.Length)
				{
					num = (short)this.fillOcrNumber.Length;
				}
				text += this.fillOcrNumber.Substring(0, (int)num);
			}
			if (text.Length < (int)this.minimumOcrNumber)
			{
				string text2 = "0000000000000000000000000000000000000000";
				text += text2.Substring(0, this.minimumOcrNumber - text.Length);
			}
			short num2 = this.maximumOcrNumber;
			if (text.Length > (int)num2)
			{
				text = text.Substring(0, (int)num2);
			}
			// The last two characters are replaced by one length digit and GetLuhn adds one more,
			// so the length is kept and the length digit describes the final reference. For
			// lengths 10 to 99 it is the ones digit. Example: "1234" and "567" at orders 1 and 2,
			// minimum 6, maximum at least 7: "1234567" becomes "123457", and its check digit 4
			// gives "1234574".
			string text3 = Convert.ToString(text.Length);
			if (text3.Length > 1)
			{
				text3 = text3.Substring(1, 1);
			}
			// Substring needs at least two characters here.
			text = text.Substring(0, text.Length - 2);
			text += text3;
			return text + this.GetLuhn(text);
		}

		/// <summary>
		/// Always removes apostrophes and asterisks. With fileName set it also strips separators
		/// and the other characters Windows forbids in a name, so "a:b/c.txt" becomes "abc.txt".
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			bool flag = true;
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == flag)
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
		/// Returns true for an existing directory. Otherwise, with createPath set, it asks the user
		/// and creates the directory on Yes. It returns false with createPath clear, after No, or
		/// after a failed creation, and shows a message in each case except No. Messages follow
		/// selectedLanguage, and any code other than the four tested falls to the last branch.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			bool flag = true;
			if (Directory.Exists(path))
			{
				return true;
			}
			string text;
			if (createPath == flag)
			{
				if (this.selectedLanguage == "en")
				{
					text = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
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
					string text2 = "";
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
					MessageBox.Show(text2, GetMessageTitle(text2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}                
			}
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
			MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return false;
		}

		/// <summary>
		/// Works like ValidPath without any prompts: it creates the directory directly and turns
		/// any failure into false.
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
				return false;
			}
		}

		/// <summary>
		/// Uses the same insertion sort as SortListView, on the items' ToString() texts. The items
		/// are replaced by those strings, so objects stored in the list come back as text. Numbers
		/// are detected as in SortListView, but dates are never compared because the three-argument
		/// CompareStrings is used.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			bool flag = true;
			int num;
			int num2;
			short num3 = (short)comboBox.Items.Count;
			if (num3 >= 1)
			{
				bool flag2 = true;
				bool flag3 = true;
				string value = "%&";
				string[] array = new string[(int)num3];
				int num4 = 0;
				for (num2 = (int)num3; num2 > 0; num2--)
				{
					array[num4] = value;
					num4++;
				}
				int num5 = 0;
                int num6 = 0;
				for (num = 0; num < (int)num3; num++)
				{
					for (num2 = 0; num2 < (int)num3; num2++)
					{
						string text;
						string text2;
						if (ascending == flag)
						{
							text = comboBox.Items[num].ToString();
							text2 = array[num2];
						}
						else
						{
							text2 = comboBox.Items[num].ToString();
							text = array[num2];
						}
						string text3 = array[num2];
						if (flag2 == flag)
						{
							try
							{
								if (this.strDecimal == ".")
								{
									text = text.Replace(",", ".");
									text2 = text2.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									text = text.Replace(".", ",");
									text2 = text2.Replace(".", ",");
								}
								if (num2 == 0)
									Convert.ToDouble(ascending ? text : text2);
							}
							catch (Exception)
							{
								num5++;
								flag2 = (flag2 && num5 <= 2);
							}
						}
						if (flag3 == flag)
						{
							try
							{
                                DateTime dateTime = Convert.ToDateTime(text);
							}
							catch (Exception)
							{
								num6++;
                                flag3 = (flag3 && num6 <= 2);
							}
						}
						// Shifting and placement work as in SortListView, on plain strings in
						// array.
						if (this.CompareStrings(text, text2, flag2) < 0 && text3 != value)
						{
							int num7 = (int)num3 - 1;
							if (num7 > num2)
							{
								do
								{
									array[num7] = array[num7 - 1];
									num7--;
								}
								while (num7 > num2);
							}
							array[num2] = comboBox.Items[num].ToString();
							num2 = (int)num3 + 1;
						}
						else if (text3 == value)
						{
							array[num2] = comboBox.Items[num].ToString();
							num2 = (int)num3 + 1;
						}
					}
				}
				comboBox.Items.Clear();
				for (int num7 = 0; num7 < (int)num3; num7++)
				{
					comboBox.Items.Add(array[num7]);
				}
			}
		}

		/// <summary>
		/// Counts occurrences of the one-character divider in the trimmed phrase, plus one. An
		/// empty phrase gives 1, and a longer divider never matches, which also gives 1.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int num = 0;
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == divider)
				{
					num++;
				}
			}
			return num + 1;
		}

		/// <summary>
		/// Counts spaces plus one, so a blank phrase gives 0 but each extra space adds to the
		/// count: "a  b" gives 3. GetWords uses this only as an upper bound.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int length = phrase.Length;
			int num = 0;
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == " ")
				{
					num++;
				}
			}
			return num + 1;
		}

		/// <summary>
		/// Splits on a single-character divider. The number of parts is the divider count plus one,
		/// so adjacent dividers give empty parts. "a,b" gives ["a","b"].
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short num = (short)this.CountWords(phrase, divider);
			if (num == 0)
			{
				return new string[]
				{
					""
				};
			}
			string[] array = new string[(int)num];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = "";
			}
			// num2 counts the characters since the part began at num3. On a divider, the part
			// before it is stored and trimmed; the part after the last divider is taken below.
			// Example: "a, b" stores "a", then " b" trimmed to "b".
			int num2 = -1;
			int num3 = 0;
			int num4 = 0;
			for (int i = 0; i < phrase.Length; i++)
			{
				num2++;
				if (phrase.Substring(i, 1).Contains(divider))
				{
					if (num2 >= 0)
					{
						array[num4] = phrase.Substring(num3, num2);
						array[num4] = array[num4].Trim();
						num4++;
					}
					if (num4 == this.CountWords(phrase, divider))
					{
						return array;
					}
					num3 = i + 1;
					num2 = -1;
				}
			}
			// A trailing divider leaves an empty last part, so "a," gives ["a", ""].
			if (phrase.Length > 0)
			{
				array[num4] = phrase.Substring(num3, num2 + 1).Trim();
			}
			return array;
		}

		/// <summary>
		/// Splits on single spaces. Returns an empty array for a blank phrase, and repeated spaces
		/// give no empty entries.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			string[] array = new string[this.CountWords(phrase)];
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			// Starts at 1 because the trimmed phrase cannot begin with a space; num holds the
			// length of the current word. After a space num is -1, so a space right after it finds
			// num at 0 and stores nothing.
			for (int i = 1; i < phrase.Length; i++)
			{
				num++;
				if (phrase.Substring(i, 1).Contains(" "))
				{
					if (num != 0)
					{
						array[num3] = phrase.Substring(num2, num);
						num3++;
					}
					if (num3 == this.CountWords(phrase))
					{
						return array;
					}
					num2 = i + 1;
					num = -1;
				}
			}
			array[num3] = phrase.Substring(num2, num + 1);
			// The array was sized from CountWords, which counts repeated spaces, so it is shrunk
			// to the words actually stored. Example: "a  b" fills 2 of 3 slots.
			Array.Resize(ref array, num3 + 1);
			return array;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and yields
		/// None.
		/// </summary>
		private Bill.UserAccess ConvertToUserAccess(short accessValue)
		{
			if (accessValue == 0)
			{
				return Bill.UserAccess.None;
			}
			if (accessValue == 1)
			{
				return Bill.UserAccess.Limited;
			}
			if (accessValue == 2)
			{
				return Bill.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return Bill.UserAccess.None;
		}

		/// <summary>
		/// Gives the number of ';'-separated entries in the trimmed phrase, counting empty ones.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int length = phrase.Length;
			int num = 0;
			for (int i = 0; i < length; i++)
			{
				if (phrase.Substring(i, 1) == ";")
				{
					num++;
				}
			}
			return num + 1;
		}

		/// <summary>
		/// Splits a ';'-separated list. Every part, the last one too, is trimmed.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			string[] array = new string[this.CountServerStrings(phrase)];
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			// Runs the same scan as GetWords(string), on ';', except that empty entries are kept:
			// "a;;b" gives ["a", "", "b"] and "a;" gives ["a", ""].
			for (int i = 1; i < phrase.Length; i++)
			{
				num++;
				if (phrase.Substring(i, 1).Contains(";"))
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
					num2 = i + 1;
					num = -1;
				}
			}
			array[num3] = phrase.Substring(num2, num + 1).Trim();
			return array;
		}
	}
}
