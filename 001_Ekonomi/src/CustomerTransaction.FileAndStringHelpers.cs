/*
 * Helpers for the CustomerTransaction form, reading shared fields of that class such as
 * strDecimal, selectedLanguage, mainDirectory and the ocr settings. They check a file's leading
 * string, write the settings file, and tidy file names and directories, asking the user in the
 * selected language. They compute Luhn check digits, from which CreateOCR builds a payment
 * reference. They sort ListView and ComboBox contents through CompareStrings, match text against
 * wildcard pattern lists, and split text into words or entries.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CustomerTransaction : Form
	{
		/// <summary>
		/// Reads the first length-prefixed string written by a BinaryWriter and returns true only
		/// if it is exactly "Users"; a missing file, a read error or any other text gives false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;

			bool LoadUsersTest;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

				string text = new BinaryReader(fileStream).ReadString();
				if (text != "Users")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
				LoadUsersTest = true;
			}
			catch (Exception measuredException1)
			{
				// The stream may never have opened, so closing is wrapped again and any error from
				// it is dropped before returning false.
				try
				{
					fileStream.Close();
				}
				catch (Exception measuredException2)
				{
				}

				LoadUsersTest = false;
			}

			return LoadUsersTest;
		}

		/// <summary>
		/// Accepts any leading string that starts with "Settings", since only its first eight
		/// characters are compared. A shorter string makes Substring throw, and the catch turns
		/// that into false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;

			bool LoadSettingsTest;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

				string text = new BinaryReader(fileStream).ReadString().Substring(0, 8);
				if (text != "Settings")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
				LoadSettingsTest = true;
			}
			catch (Exception measuredException1)
			{
				try
				{
					fileStream.Close();
				}
				catch (Exception measuredException2)
				{
				}

				LoadSettingsTest = false;
			}

			return LoadSettingsTest;
		}

		/// <summary>
		/// Reads nothing and always reports success.
		/// </summary>
		private bool LoadFileSettings()
		{
			return true;
		}

		private bool SaveFileSettings()
		{
			// FileMode.Create truncates an existing file. Each Write puts a length prefix before
			// the string, so a reader must call ReadString twice in this order: the flag's text
			// ("True"/"False"), then the file name.
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);

			try
			{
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
		/// Example: ("report.old.txt", ".pdf", true) cuts at the first dot to give "report.pdf";
		/// with false it gives "report.old.txt.pdf". An empty extension returns fileName unchanged.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			bool flag = true;
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			// Dots are stripped so that ".pdf" and "pdf" both give a single dot in the result.
			extension = extension.Replace(".", "");
			if (removeOtherExtensions == flag)
			{
				int num = 0;
				int num2 = fileName.Length;
				while (num < num2 && fileName.Substring(num, 1) != ".")
				{
					num++;
				}
				if (num < num2)
				{
					fileName = fileName.Substring(0, num);
				}
			}
			return fileName + "." + extension;
		}

		/// <summary>
		/// Luhn check over the whole string, check digit included, with weights 1,2,1,2… from the
		/// rightmost digit and products above 9 reduced by 9. Example "79927398713" sums to 70, so
		/// it passes. Dashes and spaces are ignored.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			bool flag = true;
			short num2 = 0;
			short num3 = 0;
			short num4 = 1;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int num5 = strValue.Length - 1;
			for (int i = num5; i >= 0; i--)
			{
				try
				{
					// Any character other than a digit makes the parse throw, and the number is
					// then rejected.
					num3 = (short)(Convert.ToInt16(strValue.Substring(i, 1)) * num4);
				}
				catch (Exception)
				{
					return false;
				}

				if (num3 > 9)
				{
					num2 = (short)(num2 + num3 - 9);
				}
				else
				{
					num2 = (short)(num3 + num2);
				}
				num4 = (short)(num4 + 1);
				if (num4 == 3)
				{
					num4 = 1;
				}
			}

			// The sum passes when its last decimal digit is 0; an input that is empty after
			// stripping sums to 0 and therefore passes.
			return Convert.ToString(num2).EndsWith("0") == flag;
		}

		/// <summary>
		/// Computes the Luhn check digit to append. Weights start at 2 on the rightmost digit
		/// because the check digit will take weight 1. Example "7992739871" sums to 67, giving 10−7
		/// = 3. A non-digit returns "E".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short num2 = 0;
			short num3 = 0;
			short num4 = 2;
			short num6 = 10;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int num7 = strValue.Length - 1;
			for (int i = num7; i >= 0; i--)
			{
				try
				{
					num2 = (short)(Convert.ToInt16(strValue.Substring(i, 1)) * num4);
				}
				catch (Exception)
				{
					return "E";
				}

				if (num2 > 9)
				{
					num3 = (short)(num3 + num2 - 9);
				}
				else
				{
					num3 = (short)(num2 + num3);
				}
				num4 = (short)(num4 + 1);
				if (num4 == 3)
				{
					num4 = 1;
				}
			}

			string text = Convert.ToString(num3);
			string text2 = text.Substring(text.Length - 1, 1);
			// A last digit of 0 would give 10, so it is mapped to 0 to keep a single digit.
			short num5 = (short)(num6 - Convert.ToInt16(text2));
			if (num5 == 10)
			{
				num5 = 0;
			}
			return Convert.ToString(num5);
		}

		/// <summary>
		/// Insertion sort into a buffer of fresh items. Each source row is placed before the first
		/// filled slot it sorts ahead of, with later slots shifted down, or otherwise into the
		/// first empty slot. Equal keys keep their input order.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			bool flag = true;
			int num = listView.Items.Count;
			if (num >= 1)
			{
				short num2 = (short)listView.Items[0].SubItems.Count;
				bool flag2 = true;
				bool flag3 = true;
				// With Sorting left on, the control would reorder items itself as they are added
				// back at the end.
				listView.Sorting = SortOrder.None;
				this.Cursor = Cursors.WaitCursor;
				// This text marks buffer slots not yet filled. Each buffer item gets the first
				// row's subitem count plus its own Text subitem.
				string text = "%&";
				ListViewItem[] array = new ListViewItem[num];
				for (int i = 0; i < num; i++)
				{
					array[i] = new ListViewItem();
					array[i].Text = text;
					for (int j = 1; j <= num2; j++)
					{
						array[i].SubItems.Add(text);
					}
				}

				int num6 = 0;
				int num7 = 0;
				int num8 = 0;
				while (num8 < num)
				{
					int num9 = 0;
					while (num9 < num)
					{
						string text2;
						string text3;
						if (ascending == flag)
						{
							// For descending order the operands are swapped, so the same "less
							// than" test inserts larger values first.
							text2 = listView.Items[num8].SubItems[indexColumn].Text;
							text3 = array[num9].SubItems[indexColumn].Text;
						}
						else
						{
							text3 = listView.Items[num8].SubItems[indexColumn].Text;
							text2 = array[num9].SubItems[indexColumn].Text;
						}
						string text4 = array[num9].SubItems[indexColumn].Text;
						if (flag2 == flag)
						{
							try
							{
								// The probe swaps the decimal separator to match strDecimal.
								// CompareStrings gets text2 and text3 both swapped.
								if (strDecimal == ".")
								{
									text2 = text2.Replace(",", ".");
									text3 = text3.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									text2 = text2.Replace(".", ",");
									text3 = text3.Replace(".", ",");
								}
								if (num9 == 0)
									Convert.ToDouble(ascending ? text2 : text3);
							}
							catch (Exception)
							{
								// The source row is probed once per row, at slot 0. After the
								// third row that fails to parse, number comparison is switched off
								// for every later comparison; rows placed earlier keep their
								// order. Dates follow the same rule below.
								num6++;
								bool flag4;
								if (num6 <= 2)
								{
									flag4 = flag2;
								}
								else
								{
									flag4 = false;
								}
								flag2 = flag4;
							}
						}
						if (flag3 == flag && num9 == 0)
						{
							try
							{
								DateTime dateTime = Convert.ToDateTime(ascending ? text2 : text3);
							}
							catch (Exception)
							{
								num7++;
								bool flag5;
								if (num7 <= 2)
								{
									flag5 = flag3;
								}
								else
								{
									flag5 = false;
								}
								flag3 = flag5;
							}
						}
						// The last slot is always empty here, because only num8 rows have been
						// placed so far, so the shift from the end drops nothing. Setting num9
						// past num ends the scan for this row.
						if (CompareStrings(text2, text3, flag2, flag3) < 0 && text4 != text)
						{
							int num11 = num - 1;
							if (num11 > num9)
							{
								int num12 = num11;
								do
								{
									CloneListViewItem(array[num12], array[num12 - 1]);
									num12--;
								}
								while (num12 > num9);
							}
							CloneListViewItem(array[num9], listView.Items[num8]);
							num9 = num + 1;
						}
						else if (text4 == text)
						{
							CloneListViewItem(array[num9], listView.Items[num8]);
							num9 = num + 1;
						}
						num9++;
					}
					num8++;
				}
				// Only texts reach the new items, through CloneListViewItem; the original item
				// objects are not put back.
				listView.Items.Clear();
				int num14 = 0;
				while (num14 < num)
				{
					listView.Items.Add(array[num14]);
					num14++;
				}
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies item2's text and subitem texts into item1, stopping one short of item1's subitem
		/// count, which matches the source row's count for the buffer items built in SortListView.
		/// Any index error is swallowed, leaving a partial copy.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;

				int num = 0;
				while (num < item1.SubItems.Count - 1)
				{
					item1.SubItems[num].Text = item2.SubItems[num].Text;
					num++;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Numbers are compared first, then dates, then culture-aware text. If a number parse fails,
		/// dates are tried next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			bool flag = true;
			if (tryDouble == flag)
			{
				try
				{
					double num = Convert.ToDouble(string1);

					double num2;
					num2 = Convert.ToDouble(string2);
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
					DateTime dateTime;
					dateTime = Convert.ToDateTime(string1);
					DateTime dateTime2;
					dateTime2 = Convert.ToDateTime(string2);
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

			// The culture-aware text fallback. Example: "10" against "9" gives 1 as numbers but −1
			// as text.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// Leaves dates out, so only numbers and then text are tried.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Matches strCheck, trimmed, against patterns split on ";" or "|". "%" alone matches
		/// anything, "ab%" is a prefix, "%ab" a suffix, "%ab%" a substring, and text without "%"
		/// must be equal. Comparisons are case-sensitive. Blank input on either side gives false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				int num = 1;
				// The last character is not counted, so a trailing separator adds no empty
				// pattern.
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
				int num6 = 0;
				int num7 = 0;
				// The appended separators close the final pattern so the loop below cuts it like
				// the others.
				strSubStrings = strSubStrings + ";;";
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						array[num6] = strSubStrings.Substring(num7, i - num7).Trim();
						num7 = i + 1;
						num6++;
						if (num6 == array.Length)
						{
							break;
						}
					}
				}

				for (int k = 0; k < array.Length; k++)
				{
					if (array[k] == "%")
					{
						return true;
					}
					// Empty patterns, such as those between two adjacent separators, are skipped.
					// The length check keeps the Substring calls below inside strCheck. A "%" only
					// in the middle matches nothing.
					if (array[k].Replace("%", "").Length > 0 && array[k].Replace("%", "").Length <= strCheck.Length)
					{
						if (!array[k].Contains("%") && array[k] == strCheck)
						{
							return true;
						}
						if (array[k].Substring(array[k].Length - 1, 1) == "%" && array[k].Substring(0, 1) == "%")
						{
							array[k] = array[k].Substring(1, array[k].Length - 2);
							if (strCheck.Contains(array[k]) || strCheck == array[k])
							{
								return true;
							}
						}
						else if (array[k].Substring(array[k].Length - 1, 1) == "%")
						{
							array[k] = array[k].Substring(0, array[k].Length - 1);
							if (array[k].Length <= strCheck.Length && strCheck.Substring(0, array[k].Length) == array[k])
							{
								return true;
							}
						}
						else if (array[k].Substring(0, 1) == "%")
						{
							array[k] = array[k].Substring(1, array[k].Length - 1);
							if (array[k].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - array[k].Length, array[k].Length) == array[k])
							{
								return true;
							}
						}
					}
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Builds a payment reference: fields ordered 1 to 3 are joined, with a field whose order
		/// is any other value left out. The text is padded to minimumOcrNumber and cut to
		/// maximumOcrNumber, then its last two characters become a length digit and a Luhn check
		/// digit, keeping the overall length.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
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
			// Padding takes fill characters first and then zeros. Example: "123"+"4567", minimum
			// 10, fill "99" gives "123456799", and one zero makes "1234567990".
			if (text.Length < minimumOcrNumber)
			{
				short num = (short)(minimumOcrNumber - text.Length);
				if (num > fillOcrNumber.Length)
				{
					num = (short)fillOcrNumber.Length;
				}
				text += fillOcrNumber.Substring(0, num);
			}
			if (text.Length < minimumOcrNumber)
			{
				string text2 = "0000000000000000000000000000000000000000";
				text += text2.Substring(0, minimumOcrNumber - text.Length);
			}
			short num2 = maximumOcrNumber;
			if (text.Length > num2)
			{
				text = text.Substring(0, num2);
			}
			// For a two-digit length this keeps the ones digit, so length 10 gives "0".
			string text3 = Convert.ToString(text.Length);
			if (text3.Length > 1)
			{
				text3 = text3.Substring(1, 1);
			}
			// Continuing the example: "12345679" + "0" = "123456790"; GetLuhn sums 35, giving
			// check digit 5 and "1234567905", still 10 long.
			text = text.Substring(0, text.Length - 2);
			text += text3;
			return text + GetLuhn(text);
		}

		/// <summary>
		/// Quotes and asterisks are always removed. When fileName is true, the separator and
		/// reserved characters are removed as well, so a full path collapses into one name.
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
				return path;
			}
			return path;
		}

		/// <summary>
		/// An existing directory returns true. Otherwise, with createPath it asks in the selected
		/// language and creates the directory on Yes. Without createPath it only shows an error.
		/// Any language other than the four listed falls back to the final branch.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			bool flag = true;
			if (Directory.Exists(path))
			{
				return true;
			}
			string text;
			string text3;
			if (createPath == flag)
			{
				string text2;
				if (selectedLanguage == "en")
				{
					text2 = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					text2 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					text2 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					text2 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					text2 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				// Answering No returns false and shows no further message.
				if (MessageBox.Show(this, text2, GetMessageTitle(text2), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				try
				{
					DirectoryInfo directoryInfo = Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception)
				{
					if (selectedLanguage == "en")
					{
						text = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						text = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						text = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						text = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						text = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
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
		/// Silent counterpart of ValidPath: it creates the directory without asking and turns any
		/// exception into false.
		/// </summary>
		private bool CreatePath(string path)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			try
			{
				DirectoryInfo directoryInfo = Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Same insertion scheme as SortListView, applied to the item strings. It uses the
		/// three-argument CompareStrings, so only numbers and text decide the order.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			bool flag = true;
			short num = (short)comboBox.Items.Count;
			if (num >= 1)
			{
				bool flag2 = true;
				bool flag3 = true;
				string text = "%&";
				string[] array = new string[num];
				for (int i = 0; i < num; i++)
				{
					array[i] = text;
				}
				int num4 = 0;
				int num5 = 0;
				int num6 = 0;
				while (num6 < num)
				{
					int num7 = 0;
					while (num7 < num)
					{
						string text2;
						string text3;
						if (ascending == flag)
						{
							text2 = comboBox.Items[num6].ToString();
							text3 = array[num7];
						}
						else
						{
							text3 = comboBox.Items[num6].ToString();
							text2 = array[num7];
						}
						string text4 = array[num7];
						if (flag2 == flag)
						{
							try
							{
								if (strDecimal == ".")
								{
									text2 = text2.Replace(",", ".");
									text3 = text3.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									text2 = text2.Replace(".", ",");
									text3 = text3.Replace(".", ",");
								}
								if (num7 == 0)
									Convert.ToDouble(ascending ? text2 : text3);
							}
							catch (Exception)
							{
								num4++;
								bool flag6;
								if (num4 <= 2)
								{
									flag6 = flag2;
								}
								else
								{
									flag6 = false;
								}
								flag2 = flag6;
							}
						}
						if (flag3 == flag)
						{
							try
							{
								DateTime dateTime = Convert.ToDateTime(text2);
							}
							catch (Exception)
							{
								num5++;
								bool flag7;
								if (num5 <= 2)
								{
									flag7 = flag3;
								}
								else
								{
									flag7 = false;
								}
								flag3 = flag7;
							}
						}
						if (CompareStrings(text2, text3, flag2) < 0 && text4 != text)
						{
							int num9 = num - 1;
							if (num9 > num7)
							{
								int num10 = num9;
								do
								{
									array[num10] = array[num10 - 1];
									num10--;
								}
								while (num10 > num7);
							}
							// The list is rebuilt from strings, so items that were other objects
							// come back as their ToString text.
							array[num7] = comboBox.Items[num6].ToString();
							num7 = num + 1;
						}
						else if (text4 == text)
						{
							array[num7] = comboBox.Items[num6].ToString();
							num7 = num + 1;
						}
						num7++;
					}
					num6++;
				}
				comboBox.Items.Clear();
				for (int i = 0; i < num; i++)
				{
					comboBox.Items.Add(array[i]);
				}
			}
		}

		/// <summary>
		/// Counts single-character dividers plus one, so "a;b;c" gives 3 and an empty phrase gives
		/// 1. A divider longer than one character never matches.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int num = phrase.Length;
			int num2 = 0;
			for (int i = 0; i < num; i++)
			{
				if (phrase.Substring(i, 1) == divider)
				{
					num2++;
				}
			}
			return num2 + 1;
		}

		/// <summary>
		/// Spaces plus one, so a run of spaces counts once per space; a blank phrase gives 0.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int num = phrase.Length;
			int num2 = 0;
			for (int i = 0; i < num; i++)
			{
				if (phrase.Substring(i, 1) == " ")
				{
					num2++;
				}
			}
			return num2 + 1;
		}

		/// <summary>
		/// Example "a;b": the divider at index 1 stores "a" (num4 is then 1), resets the start to
		/// 2, and the remainder "b" fills the last slot. An empty phrase yields one empty entry.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short num = (short)CountWords(phrase, divider);
			string[] array;
			if (num == 0)
			{
				array = new string[1];

				array[0] = "";

				return array;
			}
			array = new string[num];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = "";
			}
			int num4 = -1;
			int num5 = 0;
			int num7 = 0;
			// Words are cut at each later divider, and the rest after the last one fills the final
			// slot.
			for (int num10 = 0; num10 < phrase.Length; num10++)
			{
				num4++;
				if (phrase.Substring(num10, 1).Contains(divider))
				{
					if (num4 >= 0)
					{
						array[num5] = phrase.Substring(num7, num4);
						array[num5] = array[num5].Trim();
						num5++;
					}
					if (num5 == CountWords(phrase, divider))
					{
						return array;
					}
					num7 = num10 + 1;
					num4 = -1;
				}
			}
			if (phrase.Length > 0)
			{
				array[num5] = phrase.Substring(num7, num4 + 1).Trim();
			}
			return array;
		}

		/// <summary>
		/// Splits on spaces. Example "a  b": the first space stores "a". The second space finds
		/// num2 at 0 and stores nothing. The end stores "b". The result is untrimmed words with no
		/// empty entries.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			int num = CountWords(phrase);
			string[] array = new string[num];
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			for (int num8 = 1; num8 < phrase.Length; num8++)
			{
				num2++;
				if (phrase.Substring(num8, 1).Contains(" "))
				{
					if (num2 != 0)
					{
						array[num4] = phrase.Substring(num3, num2);
						num4++;
					}
					if (num4 == CountWords(phrase))
					{
						return array;
					}
					num3 = num8 + 1;
					num2 = -1;
				}
			}
			array[num4] = phrase.Substring(num3, num2 + 1);
			// CountWords counted every space, so slots left unused by space runs are cut off here.
			Array.Resize(ref array, num4 + 1);
			return array;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to the three access levels. Any other value shows an error box and falls
		/// back to None.
		/// </summary>
		private CustomerTransaction.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return CustomerTransaction.UserAccess.None;
			}
			if (i == 1)
			{
				return CustomerTransaction.UserAccess.Limited;
			}
			if (i == 2)
			{
				return CustomerTransaction.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return CustomerTransaction.UserAccess.None;
		}

		/// <summary>
		/// Counts ";" separators plus one, giving the number of slots GetServerStringArray fills.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int num = phrase.Length;
			int num2 = 0;
			for (int i = 0; i < num; i++)
			{
				if (phrase.Substring(i, 1) == ";")
				{
					num2++;
				}
			}
			return num2 + 1;
		}

		/// <summary>
		/// Splits on ";" into trimmed entries. A blank input gives an empty array, and the last
		/// entry is trimmed too.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			int num = CountServerStrings(phrase);
			string[] array = new string[num];
			int num2 = 0;
			int num3 = 0;
			int num5 = 0;
			// Unlike GetWords, adjacent separators keep an empty entry. Example "a; b;;c" gives
			// "a", "b", "" and "c", because num2 >= 0 also holds when num2 is 0.
			for (int num8 = 1; num8 < phrase.Length; num8++)
			{
				num2++;
				if (phrase.Substring(num8, 1).Contains(";"))
				{
					if (num2 >= 0)
					{
						array[num3] = phrase.Substring(num5, num2);
						array[num3] = array[num3].Trim();
						num3++;
					}
					if (num3 == CountServerStrings(phrase))
					{
						return array;
					}
					num5 = num8 + 1;
					num2 = -1;
				}
			}
			array[num3] = phrase.Substring(num5, num2 + 1).Trim();
			return array;
		}
	}
}
