/*
 * Helper methods for the form: they check binary file headers, save a small settings file, clean
 * and check paths, compute Luhn check digits and OCR references, sort ListView and ComboBox
 * contents, match text against wildcard patterns, and split delimited strings. They read form
 * fields set elsewhere, such as mainDirectory, strDecimal, selectedLanguage and the ocr* settings.
 * CreateOCR finishes each reference with GetLuhn. Both sorters run an insertion sort that calls
 * CompareStrings. The split methods size their arrays from the matching count methods, so a count
 * and its split method must agree on which characters separate parts.
 */
#undef DEBUG
#undef TRIAL

using System;
using System.Drawing.Printing;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Management;
using System.Web;

namespace Ekonomi
{
	public partial class MassUpdateString : Form
	{
		/// <summary>
		/// Returns true only when the file's first length-prefixed string, as BinaryReader reads
		/// it, is exactly "Users". A missing file, an unreadable file or an empty file throws
		/// inside the try and gives false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStreamUsers = null;

			try
			{
				fileStreamUsers = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReaderUsers = new BinaryReader(fileStreamUsers);
				if (binaryReaderUsers.ReadString() != "Users")
				{
					fileStreamUsers.Close();
					return false;
				}
				fileStreamUsers.Close();
			}
			catch (Exception ex)
			{
				// If the FileStream constructor threw, fileStreamUsers is still null, so Close
				// throws NullReferenceException; the inner catch swallows it so that false is
				// still returned.
				try
				{
					fileStreamUsers.Close();
				}
				catch (Exception ex3)
				{
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same check as LoadUsersTest, but only the first eight characters must read "Settings",
		/// so any header that starts with that word passes.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStreamSettings = null;

			try
			{
				fileStreamSettings = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReaderSettings = new BinaryReader(fileStreamSettings);
				// A header shorter than eight characters makes Substring throw
				// ArgumentOutOfRangeException, which the catch turns into false.
				if (binaryReaderSettings.ReadString().Substring(0, 8) != "Settings")
				{
					fileStreamSettings.Close();
					return false;
				}
				fileStreamSettings.Close();
			}
			catch (Exception ex)
			{
				try
				{
					fileStreamSettings.Close();
				}
				catch (Exception ex3)
				{
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true without reading any file.
		/// </summary>
		private bool LoadFileSettings()
		{
			return true;
		}

		private bool SaveFileSettings()
		{
			FileStream fileStream = null;

			// FileMode.Create truncates an existing Ekonomi.bin. This open is outside the try, so
			// a failure here propagates to the caller instead of returning false.
			fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);

			try
			{
				bool newLanguages;
				newLanguages = useAdvancedFileSettings;
				// The flag is stored as its string form, "True" or "False", followed by the
				// settings file name, so a reader must read two strings in this order.
				binaryWriter.Write(newLanguages.ToString());
				binaryWriter.Write(fileNameFileSettings);
			}
			catch (Exception ex)
			{
				return false;
			}
			fileStream.Close();
			return true;
		}

		/// <summary>
		/// Example: "report.tar.gz" with ".txt" gives "report.txt" when removeOtherExtensions is
		/// true, and "report.tar.gz.txt" when it is false. Dots are stripped from the extension, so
		/// "txt" and ".txt" give the same result.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			if (string.IsNullOrEmpty(fileName))
				return "";

			if (string.IsNullOrEmpty(extension))
				return fileName;

			extension = extension.Replace(".", "");

			// The cut is made at the first dot anywhere in the string, so a dot in a directory
			// name also truncates the path there.
			if (removeOtherExtensions == true)
				for (int index = 0, loopTo = fileName.Length - 1; index <= loopTo; index++)
				{
					if (fileName.Substring(index, 1) == ".")
					{
						fileName = fileName.Substring(0, index);
						break;
					}
				}

			return fileName + "." + extension;
		}

		/// <summary>
		/// Luhn validation. Dashes and spaces are removed, then digits are weighted 1,2,1,2… from
		/// the right. Example "79927398713": the weighted digits sum to 70, which ends in 0, so the
		/// method returns true. An empty string sums to 0 and also returns true.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			bool success = true;
			int length;
			int index = 0;
			short weight = 1;
			short sum = 0;
			short i = 0;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			length = strValue.Length;

			for (index = 1; index <= length; index++)
			{
				try
				{
					// Any non-digit character makes Convert.ToInt16 throw, and the method returns
					// false.
					i = (short)(Convert.ToInt16(strValue.Substring(length - index, 1)) * weight);
				}
				catch (Exception ex)
				{
					return false;
				}

				// For a doubled digit of 10 to 18, subtracting 9 gives the sum of its two digits;
				// for example 16 becomes 7.
				if (i > 9)
				{
					sum = (short)(sum + i - 9);
				}
				else
				{
					sum = (short)(i + sum);
				}
				weight = (short)(weight + 1);
				if (weight == 3)
				{
					weight = 1;
				}
			}

			// A sum ending in "0" is a multiple of 10.
			return Convert.ToString(sum).EndsWith("0") == success;
		}

		/// <summary>
		/// Weights start at 2 because the returned check digit will sit to the right of these
		/// digits at weight 1. Example: "7992739871" sums to 67, the last digit is 7, and 10 − 7
		/// gives "3".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			int length;
			int index = 0;
			short weight = 2;
			short sum = 0;
			short i = 0;
			string value;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			length = strValue.Length;

			for (index = 1; index <= length; index++)
			{
				try
				{
					i = (short)(Convert.ToInt16(strValue.Substring(length - index, 1)) * weight);
				}
				catch (Exception ex)
				{
					// A non-digit input returns "E" instead of a digit, and CreateOCR appends it
					// as it is.
					value = "E";
					return value;
				}

				if (i > 9)
				{
					sum = (short)(sum + i - 9);
				}
				else
				{
					sum = (short)(i + sum);
				}
				weight = (short)(weight + 1);
				if (weight == 3)
				{
					weight = 1;
				}
			}

			value = Convert.ToString(sum);
			string n = value.Substring(value.Length - 1, 1);
			// A last digit of 0 would give 10, which is mapped to check digit 0.
			int n2b = 10 - Convert.ToInt16(n);
			if (n2b == 10)
			{
				n2b = 0;
			}

			value = Convert.ToString(n2b);
			return value;
		}

		/// <summary>
		/// Insertion sort into a new array. For each source row, the method scans the slots from
		/// the start. It stops at the first placeholder slot, or at the first filled slot the row
		/// sorts before, and inserts the row there. Rows that compare equal keep their source
		/// order.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			bool success = true;
			int index = 0;
			int index2 = 0;
			int index3 = 0;
			int num = 0;
			int count = listView.Items.Count;
			ListViewItem[] items;
			string phrase1;
			string phrase2;
			bool flag = true;
			bool flag2 = true;

			if (count >= 1)
			{
				// Each new item's Text is its subitem 0, so after the loop it holds columns+1
				// subitems. CloneListViewItem then copies exactly columns cells into it.
				short columns = (short)listView.Items[0].SubItems.Count;
				// Turning off the control's own sorting stops it from reordering rows as they are
				// added back.
				listView.Sorting = SortOrder.None;
				Cursor = Cursors.WaitCursor;
				// "%&" marks an empty slot. A cell that really holds "%&" would be taken for an
				// empty slot.
				string olditem = "%&";
				items = new ListViewItem[count];

				for (index = 0; index <= count - 1; index++)
				{
					items[index] = new ListViewItem();
					items[index].Text = olditem;
					for (num = columns; num > 0; num--)
					{
						items[index].SubItems.Add(olditem);
					}
				}

				int num2 = 0;
				int num3 = 0;
				for (num = 0; num < count; num++)
				{
					for (index2 = 0; index2 < count; index2++)
					{
						// For descending order the operands are swapped, so a row is placed before
						// any slot that compares smaller than it.
						if (ascending == success)
						{
							phrase1 = listView.Items[num].SubItems[indexColumn].Text;
							phrase2 = items[index2].SubItems[indexColumn].Text;
						}
						else
						{
							phrase2 = listView.Items[num].SubItems[indexColumn].Text;
							phrase1 = items[index2].SubItems[indexColumn].Text;
						}
						string strOldItem = items[index2].SubItems[indexColumn].Text;

						if (flag == success)
						{
							try
							{
								// Decimal separators are normalised to strDecimal in phrase1 and
								// phrase2, which are then passed on to CompareStrings.
								if (strDecimal == ".")
								{
									phrase1 = phrase1.Replace(",", ".");
									phrase2 = phrase2.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									phrase1 = phrase1.Replace(".", ",");
									phrase2 = phrase2.Replace(".", ",");
								}
								// Each row's cell is tested as a number once, on the first slot.
								// Numeric mode is dropped on the third failure across the whole
								// sort, and the change applies only to later comparisons.
								if (index2 == 0)
									Convert.ToDouble(ascending ? phrase1 : phrase2);
							}
							catch (Exception ex)
							{
								num2++;
								flag = num2 <= 2 ? flag : false;
							}
						}

						if (flag2 == success && index2 == 0)
						{
							try
							{
								DateTime d = Convert.ToDateTime(ascending ? phrase1 : phrase2);
							}
							catch (Exception ex2)
							{
								num3++;
								flag2 = num3 <= 2 ? flag2 : false;
							}
						}

						// Shifting the slots from index2 up to the end drops the last slot. That
						// slot is always a placeholder, because at most num of the count slots are
						// filled so far.
						if (CompareStrings(phrase1, phrase2, flag, flag2) < 0 && strOldItem != olditem)
						{
							for (index3 = count - 1; index3 > index2; index3--)
							{
								CloneListViewItem(items[index3], items[index3 - 1]);
							}

							CloneListViewItem(items[index2], listView.Items[num]);
							// Setting index2 past count ends the inner scan once the row has been
							// placed.
							index2 = count + 1;
						}
						else if (strOldItem == olditem)
						{
							CloneListViewItem(items[index2], listView.Items[num]);
							index2 = count + 1;
						}
					}
				}
				// The sorted copies replace the original items.
				listView.Items.Clear();
				for (index = 0; index < count; index++)
				{
					listView.Items.Add(items[index]);
				}

				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies Text and the first SubItems.Count−1 cells of item2 into item1. If item2 has fewer
		/// cells, the exception is swallowed and the rest of item1 is left as it was.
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
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Comparison order: numeric if tryDouble is set, otherwise date if tryDate is set, otherwise
		/// ordinal-culture string compare. If a number parse fails, dates are tried next when tryDate is
		/// set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			bool success = true;

			if (tryDouble == success)
			{
				try
				{
					double value1 = Convert.ToDouble(string1);
					double value2;
					value2 = Convert.ToDouble(string2);
					if (value1 < value2)
					{
						return -1;
					}
					else
					{
						if (value1 > value2)
						{
							return 1;
						}
						else
						{
							return 0;
						}
					}
				}
				catch (Exception ex)
				{
				}
			}

			if (tryDate == success)
			{
				try
				{
					DateTime value1 = Convert.ToDateTime(string1);
					DateTime value2;
					value2 = Convert.ToDateTime(string2);
					if (value1 < value2)
					{
						return -1;
					}
					else
					{
						if (value1 > value2)
						{
							return 1;
						}
						else
						{
							return 0;
						}
					}
				}
				catch (Exception ex)
				{
				}
			}

			// string.Compare without options compares by the current culture and is
			// case-sensitive.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// This overload never tries dates. A pair that does not parse as numbers goes straight to
		/// text comparison.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Patterns are separated by ';' or '|', trimmed, and may use '%' at either end as a
		/// wildcard. Example: "Invoice 12" against "Inv%;%12" gives the patterns "Inv%" and "%12",
		/// and the prefix test on "Inv" returns true. Null input throws from Trim. Blank input
		/// returns false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				short num = 1;
				// The last character is not counted, so a trailing separator does not add an empty
				// pattern.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						num = (short)(num + 1);
					}
				}
				string[] array = new string[num];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = "";
				}
				short num2 = 0;
				short num3 = 0;
				// The appended separators end the last pattern so that the split loop captures it.
				strSubStrings += ";;";
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						array[(int)num2] = strSubStrings.Substring((int)num3, i - num3).Trim();
						num3 = (short)(i + 1);
						num2 = (short)(num2 + 1);
						if (num2 == array.Length)
						{
							break;
						}
					}
				}
				for (int i = 0; i < array.Length; i++)
				{
					// A lone "%" matches any non-blank text.
					if (array[i] == "%")
					{
						return true;
					}
					// Empty patterns and patterns whose text without '%' is longer than strCheck
					// are skipped. A pattern with '%' only in the middle matches nothing.
					if (array[i].Replace("%", "").Length > 0 && array[i].Replace("%", "").Length <= strCheck.Length)
					{
						if (!array[i].Contains("%") && array[i] == strCheck)
						{
							return true;
						}
						if (array[i].Substring(array[i].Length - 1, 1) == "%" && array[i].Substring(0, 1) == "%")
						{
							// "%x%" matches when x occurs anywhere in the text.
							array[i] = array[i].Substring(1, array[i].Length - 2);
							if (strCheck.Contains(array[i]) || strCheck == array[i])
							{
								return true;
							}
						}
						else if (array[i].Substring(array[i].Length - 1, 1) == "%")
						{
							// "x%" matches when the text starts with x.
							array[i] = array[i].Substring(0, array[i].Length - 1);
							if (array[i].Length <= strCheck.Length)
							{
								string str = array[i];
								if (strCheck.Substring(0, str.Length) == str)
								{
									return true;
								}
							}
						}
						else if (array[i].Substring(0, 1) == "%")
						{
							// "%x" matches when the text ends with x.
							array[i] = array[i].Substring(1, array[i].Length - 1);
							if (array[i].Length <= strCheck.Length)
							{
								string str2 = array[i];
								if (strCheck.Substring(strCheck.Length - array[i].Length, str2.Length) == str2)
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
		/// Builds an OCR payment reference, or returns "0" when OCR is disabled. The three numbers
		/// are joined in order of their order fields, which take the values 1 to 3. A number whose
		/// order field has no value from 1 to 3 is left out. When two fields share a value, both
		/// are added in the fixed customer, bill, organisation order.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (!ocrUse)
			{
				return "0";
			}
			string str = "";
			if (ocrCustomerNumberOrder == 1)
			{
				str += customerNumber;
			}

			if (ocrBillNumberOrder == 1)
			{
				str += billNumber;
			}

			if (ocrOrganisationNumberOrder == 1)
			{
				str += organisationNumber;
			}

			if (ocrCustomerNumberOrder == 2)
			{
				str += customerNumber;
			}

			if (ocrBillNumberOrder == 2)
			{
				str += billNumber;
			}

			if (ocrOrganisationNumberOrder == 2)
			{
				str += organisationNumber;
			}

			if (ocrCustomerNumberOrder == 3)
			{
				str += customerNumber;
			}

			if (ocrBillNumberOrder == 3)
			{
				str += billNumber;
			}

			if (ocrOrganisationNumberOrder == 3)
			{
				str += organisationNumber;
			}

			// Short strings are padded first from the start of fillOcrNumber, then with zeros, up
			// to minimumOcrNumber.
			if (str.Length < (int)minimumOcrNumber)
			{
				short num = (short)(minimumOcrNumber - str.Length);
				if (num > fillOcrNumber.Length)
				{
					num = (short)fillOcrNumber.Length;
				}
				str += fillOcrNumber.Substring(0, num);
			}
			if (str.Length < (int)minimumOcrNumber)
			{
				string str2 = "0000000000000000000000000000000000000000";
				str += str2.Substring(0, minimumOcrNumber - str.Length);
			}
			short num3 = maximumOcrNumber;
			if (str.Length > (int)num3)
			{
				str = str.Substring(0, (int)num3);
			}
			// The last two characters are replaced by one digit: the units digit of the length.
			// For length 12 that digit is "2". With the check digit appended, the total length is
			// unchanged.
			string text = Convert.ToString(str.Length);
			if (text.Length > 1)
			{
				text = text.Substring(1, 1);
			}
			str = str.Substring(0, str.Length - 2);
			str += text;
			// Example: customer "1234" at order 1 and bill "5678" at order 2 give "12345678", with
			// length 8. This becomes "1234568", and the check digit "2" makes "12345682".
			return str + GetLuhn(str);
		}

		/// <summary>
		/// Quotes and asterisks are always removed. When fileName is true, directory separators and
		/// the other characters Windows forbids in file names are removed too.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			bool success = true;

			path = path.Replace("'", "");
			path = path.Replace("*", "");

			if (fileName == success)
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
		/// Returns true when the directory exists. Otherwise, when createPath is true, it asks the
		/// user and creates the directory. It returns false if the user says No or creation fails.
		/// When createPath is false, it reports an invalid path and returns false.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			bool success = true;
			string phraseMessage;
			string phraseHeading;

			if (!Directory.Exists(path))
			{
				if (createPath == success)
				{
					// The message language follows selectedLanguage. Any code other than the four
					// tested falls through to the last branch.
					if (selectedLanguage == "en")
					{
						phraseHeading = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
					}
					else if (selectedLanguage == "no")
					{
						phraseHeading = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
					}
					else if (selectedLanguage == "de")
					{
						phraseHeading = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
					}
					else if (selectedLanguage == "fi")
					{
						phraseHeading = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
					}
					else
					{
						phraseHeading = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
					}
					if (MessageBox.Show(this, phraseHeading, GetMessageTitle(phraseHeading), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return false;
					}

					try
					{
						Directory.CreateDirectory(path);
						return true;
					}
					catch (Exception ex2)
					{
						if (selectedLanguage == "en")
						{
							phraseMessage = "Could not create directory.";
						}
						else if (selectedLanguage == "no")
						{
							phraseMessage = "Kunne ikke opprette mappen.";
						}
						else if (selectedLanguage == "de")
						{
							phraseMessage = "Kunne ikke oprette mappe.";
						}
						else if (selectedLanguage == "fi")
						{
							phraseMessage = "Hakemistoa ei voitu luoda.";
						}
						else
						{
							phraseMessage = "Kunde inte skapa katalogen.";
						}
						MessageBox.Show(phraseMessage, GetMessageTitle(phraseMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}
				}
				if (selectedLanguage == "en")
				{
					phraseMessage = "The path is invalid.";
				}
				else if (selectedLanguage == "no")
				{
					phraseMessage = "Filbanen er ugyldig.";
				}
				else if (selectedLanguage == "de")
				{
					phraseMessage = "Filstien er ugyldig.";
				}
				else if (selectedLanguage == "fi")
				{
					phraseMessage = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					phraseMessage = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(phraseMessage, GetMessageTitle(phraseMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same result as ValidPath with creation, but it shows no dialogs. It returns false if
		/// creation throws.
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
			catch (Exception ex2)
			{
			}
			return false;
		}

		/// <summary>
		/// Same insertion sort as SortListView, applied to the items' ToString text. Because the
		/// three-argument CompareStrings is used, comparison is numeric while numeric mode lasts,
		/// and text otherwise.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			bool success = true;
			short count = (short)comboBox.Items.Count;

			if (count >= 1)
			{
				string phrase1;
				string phrase2;
				string[] items;
				int num2;
				int index4;
				int num4;
				string olditem;
				int num5;
				bool flag = true;
				int num6 = 0;
				int num7 = 0;
				bool flag2 = true;

				olditem = "%&";
				items = new string[count];
				for (num2 = 0; num2 < count; num2++)
				{
					items[num2] = olditem;
				}

				num6 = 0;
				num7 = 0;
				for (num4 = 0; num4 < count; num4++)
				{
					for (num5 = 0; num5 < count; num5++)
					{
						if (ascending == success)
						{
							phrase1 = comboBox.Items[num4].ToString();
							phrase2 = items[num5];
						}
						else
						{
							phrase2 = comboBox.Items[num4].ToString();
							phrase1 = items[num5];
						}
						string strOldItem = items[num5]; 

						if (flag == success)
						{
							try
							{
								if (strDecimal == ".")
								{
									phrase1 = phrase1.Replace(",", ".");
									phrase2 = phrase2.Replace(",", ".");
								}
								else if (strDecimal == ",")
								{
									phrase1 = phrase1.Replace(".", ",");
									phrase2 = phrase2.Replace(".", ",");
								}
								if (num5 == 0)
									Convert.ToDouble(ascending ? phrase1 : phrase2);
							}
							catch (Exception ex)
							{
								num6++;
								flag = num6 <= 2 ? flag : false;
							}
						}

						if (flag2 == success)
						{
							try
							{
								DateTime value = Convert.ToDateTime(phrase1);
							}
							catch (Exception ex2)
							{
								num7++;
								flag2 = num7 <= 2 ? flag2 : false;
							}
						}

						if (CompareStrings(phrase1, phrase2, flag) < 0 && strOldItem != olditem)
						{
							for (index4 = count - 1; index4 > num5; index4--)
							{
								items[index4] = items[index4 - 1];
							}
							items[num5] = comboBox.Items[num4].ToString();
							num5 = count + 1;
						}
						else if (strOldItem == olditem)
						{
							items[num5] = comboBox.Items[num4].ToString();
							num5 = count + 1;
						}
					}
				}

				// The original item objects are replaced by their string text.
				comboBox.Items.Clear();
				for (num2 = 0; num2 < count; num2++)
				{
					comboBox.Items.Add(items[num2]);
				}
			}
		}

		/// <summary>
		/// Counts divider occurrences plus one. A trimmed empty phrase gives 1, and each divider in
		/// a run counts: "a,,b" with "," gives 3. Only a one-character divider can match.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();

			int num = 0;
			int length = phrase.Length;
			int num2 = 0;
			num = 0;
			num2 = num;

			for (num = 0; num < length; num++)
			{
				if (phrase.Substring(num, 1) == divider)
				{
					num2++;
				}
			}

			return num2 + 1;
		}

		/// <summary>
		/// Returns 0 for blank input. Otherwise it counts spaces plus one, so repeated spaces add
		/// extra words.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}

			int num = 0;
			int length = phrase.Length;
			int num2 = 0;
			num = 0;
			num2 = num;

			for (num = 0; num < length; num++)
			{
				if (phrase.Substring(num, 1) == " ")
				{
					num2++;
				}
			}

			return num2 + 1;
		}

		/// <summary>
		/// Splits on a one-character divider and trims each part.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			int num = 0;
			int num2 = 0;

			phrase = phrase.Trim();

			short amountOfWords = (short)CountWords(phrase, divider);

			if (amountOfWords == 0)
			{
				string[] jabber = new string[1];
				jabber[0] = "";
				return jabber;
			}

			string[] array = new string[amountOfWords];

			for (num = 0; num < array.Length; num++)
			{
				array[num] = "";
			}

			// num2 marks the start of the current part and num4 is the scan position. num3 always
			// equals num4 − num2, the length of the part before a divider found at num4.
			int num3 = -1;
			num2 = 0;
			num = 0;
			int num4 = 0;

			if (phrase.Length > 0)
			{
				do
				{
					num3++;
					if (phrase.Substring(num4, 1).Contains(divider))
					{
						if (num3 >= 0)
						{
							array[num] = phrase.Substring(num2, num3);
							array[num] = array[num].Trim();
							num = num + 1;
						}
						if (num == amountOfWords)
						{
							return array;
						}
						num2 = num4 + 1;
						num3 = -1;
					}
					num4++;
				} while (num4 < phrase.Length);
			}

			if (phrase.Length > 0)
			{
				// The text after the last divider has length num3 + 1, which is phrase.Length −
				// num2. An empty phrase returns [""].
				array[num] = phrase.Substring(num2, num3 + 1).Trim();
			}

			return array;
		}

		/// <summary>
		/// Splits on spaces without trimming the parts. Empty parts between repeated spaces are
		/// skipped, but the array keeps the size from CountWords, so "a  b" gives ["a","b",""].
		/// </summary>
		private string[] GetWords(string phrase)
		{
			int num2;
			int num3 = 0;

			phrase = phrase.Trim();

			if (phrase == "")
			{
				return new string[0];
			}

			string[] array = new string[CountWords(phrase)];

			for (num2 = 0; num2 < array.Length; num2++)
			{
				array[num2] = "";
			}

			int num = 0;
			num3 = 0;
			num2 = 0;
			// The scan starts at index 1 because the trimmed phrase cannot start with a space.
			int num4 = 1;

			if (phrase.Length > 1)
			{
				do
				{
					num++;
					if (phrase.Substring(num4, 1).Contains(" "))
					{
						if (num != 0)
						{
							array[num3] = phrase.Substring(num2, num);
							num3 = num3 + 1;
						}

						if (num3 == CountWords(phrase))
						{
							return array;
						}

						num2 = num4 + 1;
						num = -1;
					}
					num4++;
				} while (num4 < phrase.Length);
			}

			array[num3] = phrase.Substring(num2, num + 1);

			return array;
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
			else if (i == 1)
			{
				return UserAccess.Limited;
			}
			else if (i == 2)
			{
				return UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return UserAccess.None;
		}

		/// <summary>
		/// Counts semicolons plus one in the trimmed phrase.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();

			int num = 0;
			int length = phrase.Length;
			int num2 = 0;
			num = 0;
			num2 = num;

			for (num = 0; num < length; num++)
			{
				if (phrase.Substring(num, 1) == ";")
				{
					num2++;
				}
			}

			return num2 + 1;
		}

		/// <summary>
		/// Splits on ';' and trims each entry, keeping empty ones: "srv1; srv2;srv3" gives three
		/// names, and "a;;b" gives ["a","","b"]. Blank input gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			int num2;
			int num3;
			int num4;

			phrase = phrase.Trim();

			if (phrase.Trim() == "")
			{
				return new string[0];
			}

			string[] array = new string[CountServerStrings(phrase)];

			num2 = 0;
			num4 = 0;
			num3 = 0;
			int num = 1;

			if (phrase.Length > 1)
			{
				do
				{
					num2++;
					if (phrase.Substring(num, 1).Contains(";"))
					{
						if (num2 >= 0)
						{
							array[num3] = phrase.Substring(num4, num2);
							array[num3] = array[num3].Trim();
							num3 = num3 + 1;
						}
						if (num3 == CountServerStrings(phrase))
						{
							return array;
						}
						num4 = num + 1;
						num2 = -1;
					}
					num++;
				} while (num < phrase.Length);
			}

			// The text after the last semicolon becomes the final entry.
			array[num3] = phrase.Substring(num4, num2 + 1).Trim();

			return array;
		}

	}
}
