/*
 * Helpers for the BillCredit form: binary header checks and saving of file settings, file-name and
 * path cleanup with directory creation, Luhn checking and OCR reference building, wildcard pattern
 * matching, and splitting of separated strings. The two sorters, for ListView rows and ComboBox
 * items, insert each entry into a buffer pre-filled with the marker "%&", compare through
 * CompareStrings and then rebuild the control from that buffer. CreateOCR relies on GetLuhn for
 * its final digit. The word and server-string splitters size their arrays with the matching
 * counting methods. Several methods read form state such as the decimal separator, the selected
 * language and the OCR settings.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class BillCredit : Form
	{
		/// <summary>
		/// Reads the first length-prefixed string written by a BinaryWriter and returns true only
		/// if it is exactly "Users". A missing, unreadable or empty file yields false instead of an
		/// exception.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			bool result;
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
			catch (Exception ex)
			{
				// If opening failed, fileStream is still null and Close throws; the inner catch
				// absorbs that so the method still returns false.
				try
				{
					fileStream.Close();
				}
				catch (Exception ex2)
				{
				}
				result = false;
				return result;
			}
			return true;
		}
		/// <summary>
		/// Same check as LoadUsersTest, but only the first eight characters must be "Settings", so
		/// longer headers pass. A header shorter than eight characters makes Substring throw, which
		/// is caught and gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			bool result;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				if (binaryReader.ReadString().Substring(0, 8) != "Settings")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception ex)
			{
				try
				{
					fileStream.Close();
				}
				catch (Exception ex2)
				{
				}
				result = false;
				return result;
			}
			return true;
		}
		/// <summary>
		/// Returns true without reading anything.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadFileSettings()
		{
			return true;
		}
		/// <summary>
		/// Overwrites Ekonomi.bin in mainDirectory with two length-prefixed strings: the text form
		/// of useAdvancedFileSettings, then fileNameFileSettings. The stream is created before the
		/// try, so an error while creating the file propagates to the caller rather than becoming
		/// false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			bool result;
			try
			{
				binaryWriter.Write(this.useAdvancedFileSettings.ToString());
				binaryWriter.Write(this.fileNameFileSettings);
			}
			catch (Exception ex)
			{
				result = false;
				return result;
			}
			fileStream.Close();
			return true;
		}
		/// <summary>
		/// Returns fileName with the given extension appended; dots in extension are dropped, so
		/// ".pdf" and "pdf" behave alike. With removeOtherExtensions the name is cut at its first
		/// dot, e.g. "report.old.txt" with "pdf" gives "report.pdf" rather than
		/// "report.old.txt.pdf". An empty fileName gives "", and an empty extension returns
		/// fileName unchanged.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
		{
			bool flag = true;
			string result;
			if (string.IsNullOrEmpty(fileName))
			{
				result = "";
			}
			else if (string.IsNullOrEmpty(extension))
			{
				result = fileName;
			}
			else
			{
				extension = extension.Replace(".", "");
				if (removeOtherExtensions == flag)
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
				result = fileName + "." + extension;
			}
			return result;
		}
		/// <summary>
		/// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are
		/// removed, digits are weighted 1, 2, 1, 2 from the right, products above 9 lose 9, and the
		/// sum must end in 0. Example: "79927398713" sums to 70, so it passes. Any other character
		/// makes Convert.ToInt16 throw and the result false; an empty string sums to 0 and passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			bool flag = true;
			short num = 1;
			short num2 = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			bool result;
			for (int i = length; i > 0; i--)
			{
				short num3;
				try
				{
					num3 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num);
				}
				catch (Exception ex)
				{
					result = false;
					return result;
				}
				if (num3 > 9)
				{
					num2 = (short)(num2 + num3 - 9);
				}
				else
				{
					num2 = (short)(num3 + num2);
				}
				// Alternates the weight: 2 steps to 3, which wraps back to 1.
				num = (short)(num + 1);
				num = ((num == 3) ? (short)1 : num);
			}
			result = (Convert.ToString(num2).EndsWith("0") == flag);
			return result;
		}
		/// <summary>
		/// Computes the check digit to append to strValue. Weighting starts at 2 on the rightmost
		/// digit because that digit will sit second from the right once the check digit is added.
		/// Example: "7992739871" sums to 67, whose last digit is 7, so the result is "3". A
		/// non-digit character returns "E" instead of a digit.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short num = 2;
			short num2 = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			string result;
			for (int i = length; i > 0; i--)
			{
				short num3;
				try
				{
					num3 = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * num);
				}
				catch (Exception ex)
				{
					result = "E";
					return result;
				}
				if (num3 > 9)
				{
					num2 = (short)(num2 + num3 - 9);
				}
				else
				{
					num2 = (short)(num3 + num2);
				}
				num = (short)(num + 1);
				num = ((num == 3) ? (short)1 : num);
			}
			string text = Convert.ToString(num2);
			string text2 = text.Substring(text.Length - 1, 1);
			num = (short)(10 - Convert.ToInt16(text2));
			// A sum already ending in 0 gives 10 here, which maps back to check digit 0.
			num = ((num == 10) ? (short)0 : num);
			result = Convert.ToString(num);
			return result;
		}
		/// <summary>
		/// Insertion sort that fills a buffer of placeholder items and rebuilds the list. Numeric
		/// comparison stays on until more than two cells in the column fail to parse as numbers,
		/// and date comparison likewise; each row's value is tried once, so the mode can change
		/// during the sort.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			// flag is a constant true used in equality tests; flag2 and flag3 are the date and
			// numeric mode switches.
			bool flag = true;
			bool flag2 = true;
			bool flag3 = true;
			int num = listView.Items.Count;
			if (num >= 1)
			{
				// Buffer items get this many added subitems plus their own text subitem, one more
				// than a source row; CloneListViewItem's Count - 1 loop relies on that difference.
				short num2 = (short)listView.Items[0].SubItems.Count;
				int num3 = 0;
				short num4 = 0;
				// The marker "%&" identifies buffer slots that have not been filled yet.
				string text = "%&";
				// Turning off the control's own sorting keeps it from reordering the rows when
				// they are re-added.
				listView.Sorting = SortOrder.None;
				this.Cursor = Cursors.WaitCursor;
				ListViewItem[] array = new ListViewItem[(int)num];
				for (int i = 0; i < (int)num; i++)
				{
					array[i] = new ListViewItem();
					array[i].Text = text;
					for (uint num5 = 0u; num5 < (uint)num2; num5 += 1u)
					{
						array[i].SubItems.Add(text);
					}
				}
				int num6 = 0;
				// Each source row is placed into the already-sorted prefix of the buffer. The
				// prefix holds num6 rows, so the last buffer slot is still a marker whenever a
				// shift happens.
				while (num6 < (int)num)
				{
					for (int j = 0; j < (int)num; j++)
					{
						string right;
						string left;
						// Ascending puts the incoming row on the left and descending swaps the
						// sides, so in either case a negative comparison means the incoming row
						// belongs before the buffered one. Equal values keep their original order.
						if (ascending == flag)
						{
							left = listView.Items[num6].SubItems[(int)indexColumn].Text;
							right = array[j].SubItems[(int)indexColumn].Text;
						}
						else
						{
							right = listView.Items[num6].SubItems[(int)indexColumn].Text;
							left = array[j].SubItems[(int)indexColumn].Text;
						}
						string text2 = array[j].SubItems[(int)indexColumn].Text;
						if (flag3 == flag)
						{
							try
							{
								// The current row's value and the buffered value are both normalised
								// to the configured decimal separator before the comparison.
								if (this.strDecimal == ".")
								{
									left = left.Replace(",", ".");
									right = right.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									left = left.Replace(".", ",");
									right = right.Replace(".", ",");
								}
								// The parse test runs once per row, at the first buffer slot, and
								// always on the incoming row's value. Each failure counts toward
								// switching numeric mode off.
								if (j == 0)
									Convert.ToDouble(ascending ? left : right);
							}
							catch (Exception ex)
							{
								num3++;
								flag3 = ((num3 <= 2) ? flag3 : false);
							}
						}
						if (flag2 == flag && j == 0)
						{
							try
							{
								DateTime dateTime = Convert.ToDateTime(ascending ? left : right);
							}
							catch (Exception ex2)
							{
								num4 += 1;
								flag2 = ((num4 <= 2) ? flag2 : false);
							}
						}
						// Example, ascending, with buffer 2, 5, marker and incoming 3: 3 against 2
						// is not negative, but 3 against 5 is, so 5 moves into the marker slot and
						// 3 takes its place, giving 2, 3, 5.
						if (this.CompareStrings(left, right, flag3, flag2) < 0 && text2 != text)
						{
							// Shifts from the end downward so each slot is copied on before it is
							// overwritten.
							for (int num8 = (int)num - 1; num8 > j; num8--)
							{
								this.CloneListViewItem(array[num8], array[num8 - 1]);
							}
							this.CloneListViewItem(array[j], listView.Items[num6]);
							break;
						}
						// Reaching a marker means the incoming row sorts after every buffered row,
						// so it is appended there.
						if (text2 == text)
						{
							this.CloneListViewItem(array[j], listView.Items[num6]);
							break;
						}
					}
					num6++;
				}
				// Buffered clones replace the original items, so the rows shown afterward are new
				// ListViewItem objects.
				listView.Items.Clear();
				for (int k = 0; k < (int)num; k++)
				{
					listView.Items.Add(array[k]);
				}
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// Copies Text and subitem texts from item2 into item1. The loop stops one short of item1's
		/// count because buffer items carry one more subitem than source rows, so that extra
		/// trailing subitem keeps its "%&amp;" text. Exceptions, for instance from a source row
		/// with fewer subitems, are ignored and leave a partial copy.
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
		/// Returns -1, 0 or 1 for numeric and date comparisons. If a number parse fails, dates are tried
		/// next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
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
				catch (Exception ex)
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
				catch (Exception ex2)
				{
				}
			}
			// The text fallback returns the sign-carrying result of the culture-sensitive
			// string.Compare; callers only test whether it is negative.
			return (short)string.Compare(string1, string2);
		}
		/// <summary>
		/// Numeric-then-text comparison with dates disabled.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			return this.CompareStrings(string1, string2, tryDouble, false);
		}
		/// <summary>
		/// Tests strCheck against a list of patterns separated by ";" or "|", each trimmed. "%"
		/// alone matches anything, and "x" must equal the trimmed strCheck. "%x%" matches when
		/// strCheck contains x, "x%" when it starts with x and "%x" when it ends with x. Matching
		/// is case-sensitive, and a pattern whose text without "%" is longer than strCheck is
		/// skipped. Example: "AB%;%99" matches "AB1299" through the prefix rule. Blank input on
		/// either side gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				short num = 1;
				// The last character is not counted, so a trailing separator does not create an
				// extra empty slot.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						num += 1;
					}
				}
				string[] array = new string[(int)num];
				for (int j = 0; j < array.Length; j++)
				{
					array[j] = "";
				}
				short num2 = 0;
				short num3 = 0;
				// Appending ";;" puts a separator after the last pattern so the split loop can
				// close it; the loop stops once all counted slots are filled. Example: "AB%;%99"
				// becomes "AB%" and "%99".
				strSubStrings += ";;";
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						array[(int)num2] = strSubStrings.Substring((int)num3, i - (int)num3).Trim();
						num3 = (short)(i + 1);
						num2 += 1;
						if (num2 == array.Length)
						{
							break;
						}
					}
				}
				// A "%" found only in the middle, as in "a%b", matches none of the branches below.
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k] == "%")
					{
						return true;
					}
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
							if (array[k].Length <= strCheck.Length)
							{
								string text = array[k];
								if (strCheck.Substring(0, text.Length) == text)
								{
									return true;
								}
							}
						}
						else if (array[k].Substring(0, 1) == "%")
						{
							array[k] = array[k].Substring(1, array[k].Length - 1);
							if (array[k].Length <= strCheck.Length)
							{
								string text = array[k];
								if (strCheck.Substring(strCheck.Length - array[k].Length, text.Length) == text)
								{
									return true;
								}
							}
						}
					}
				}
				return false;
			}
			return false;
		}
		/// <summary>
		/// Builds an OCR reference. It returns "0" when ocrUse is off. Otherwise it joins the
		/// customer, bill and organisation numbers in the positions 1 to 3 set for them. A part
		/// with any other position is left out, and parts with equal positions join in customer,
		/// bill, organisation order. The result is then padded, truncated, and given a length digit
		/// and a Luhn check digit.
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
			// Padding first uses the start of fillOcrNumber, then zeros if that text is too short
			// to reach minimumOcrNumber.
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
				string str = "0000000000000000000000000000000000000000";
				text += str.Substring(0, (int)(this.minimumOcrNumber - (short)text.Length));
			}
			short num2 = this.maximumOcrNumber;
			if (text.Length > (int)num2)
			{
				text = text.Substring(0, (int)num2);
			}
			// The two last characters are replaced by a length digit and a check digit, so the
			// total length is unchanged; for lengths of 10 to 99 the units digit of the length is
			// used. Example: "123" and "4567" at positions 1 and 2, minimum 10, fill "00000":
			// "1234567000" has length 10, becomes "12345670" plus "0", and GetLuhn adds "4",
			// giving "1234567004".
			string text2 = Convert.ToString(text.Length);
			if (text2.Length > 1)
			{
				text2 = text2.Substring(1, 1);
			}
			text = text.Substring(0, text.Length - 2);
			text += text2;
			// Parts containing non-digit characters make GetLuhn return "E" as the last character.
			return text + this.GetLuhn(text);
		}
		/// <summary>
		/// Strips apostrophes and asterisks from any path. For a single file name it also strips
		/// colons, slashes, backslashes and the other characters Windows rejects in names, e.g.
		/// "a/b:c?.txt" becomes "abc.txt".
		/// </summary>
		private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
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
		/// Returns true for an existing directory. Otherwise, with createPath it asks the user in
		/// the language chosen by selectedLanguage, where any unlisted value gets the final default
		/// text. It creates the directory on Yes and shows a message if creation fails. Without
		/// createPath it only shows an invalid-path message. Every case where the directory does
		/// not exist and is not created returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
		{
			bool flag = true;
			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath == flag)
			{
				string text;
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
				if (MessageBox.Show(this, text, this.GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				try
				{
					Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception ex)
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
			}
			string text3;
			if (this.selectedLanguage == "en")
			{
				text3 = "The path is invalid.";
			}
			else if (this.selectedLanguage == "no")
			{
				text3 = "Filbanen er ugyldig.";
			}
			else if (this.selectedLanguage == "de")
			{
				text3 = "Filstien er ugyldig.";
			}
			else if (this.selectedLanguage == "fi")
			{
				text3 = "Hakemistoa ei voitu luoda.";
			}
			else
			{
				text3 = "Sökvägen är ogiltig.";
			}
			MessageBox.Show(text3, this.GetMessageTitle(text3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return false;
		}
		/// <summary>
		/// Silent counterpart of ValidPath: creates the directory if needed and turns any exception
		/// into false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreatePath(string path)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			bool result;
			try
			{
				Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception ex)
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Same buffered insertion sort as SortListView, applied to the item texts, with the
		/// numeric-then-text overload of CompareStrings. Items are re-added as their ToString text,
		/// so non-string objects are replaced by strings.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			bool flag = true;
			bool flag2 = true;
			bool flag3 = true;
			short num = (short)comboBox.Items.Count;
			if (num >= 1)
			{
				string text = "%&";
				string[] array = new string[(int)num];
				for (int i = 0; i < (int)num; i++)
				{
					array[i] = text;
				}
				int num4 = 0;
				short num5 = 0;
				int num6 = 0;
				while ((int)num6 < (int)num)
				{
					for (int j = 0; j < (int)num; j++)
					{
						string right;
						string left;
						if (ascending == flag)
						{
							left = comboBox.Items[(int)num6].ToString();
							right = array[j];
						}
						else
						{
							right = comboBox.Items[(int)num6].ToString();
							left = array[j];
						}
						string text2 = array[j];
						if (flag3 == flag)
						{
							try
							{
								if (this.strDecimal == ".")
								{
									left = left.Replace(",", ".");
									right = right.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									left = left.Replace(".", ",");
									right = right.Replace(".", ",");
								}
								if (j == 0)
									Convert.ToDouble(ascending ? left : right);
							}
							catch (Exception ex)
							{
								num4++;
								flag3 = ((num4 <= 2) ? flag3 : false);
							}
						}
						if (flag2 == flag)
						{
							try
							{
								DateTime dateTime = Convert.ToDateTime(left);
							}
							catch (Exception ex2)
							{
								num5 += 1;
								flag2 = ((num5 <= 2) ? flag2 : false);
							}
						}
						if (this.CompareStrings(left, right, flag3) < 0 && text2 != text)
						{
							// Plain string shifts replace the item cloning of the ListView
							// version; the last slot is still a marker at this point.
							for (int num8 = (int)num - 1; num8 > j; num8--)
							{
								array[num8] = array[num8 - 1];
							}
							array[j] = comboBox.Items[(int)num6].ToString();
							break;
						}
						if (text2 == text)
						{
							array[j] = comboBox.Items[(int)num6].ToString();
							break;
						}
					}
					num6++;
				}
				comboBox.Items.Clear();
				for (int k = 0; k < (int)num; k++)
				{
					comboBox.Items.Add(array[k]);
				}
			}
		}
		/// <summary>
		/// Counts occurrences of a one-character divider after trimming and adds one, so "a;b;c"
		/// gives 3 and an empty phrase gives 1. A divider longer than one character never equals a
		/// single-character substring, so the count stays 1.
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
		/// Space-separated count in which an empty phrase gives 0. Each space counts, so "a  b"
		/// with two spaces gives 3.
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
		/// The loop returns once all counted slots are filled, before the tail is written.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			// Each piece between dividers is trimmed, e.g. "a ; b;c" with ";" gives "a", "b", "c".
			// A trailing divider leaves a final "" entry.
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
			int num2 = -1;
			int num3 = 0;
			short num4 = 0;
			for (int j = 0; j < phrase.Length; j++)
			{
				// num2 always equals j minus num3 here, the length of the current piece.
				num2++;
				if (phrase.Substring(j, 1).Contains(divider))
				{
					if (num2 >= 0)
					{
						array[(int)num4] = phrase.Substring(num3, num2);
						array[(int)num4] = array[(int)num4].Trim();
						num4 += 1;
					}
					if ((int)num4 == this.CountWords(phrase, divider))
					{
						return array;
					}
					num3 = j + 1;
					num2 = -1;
				}
			}
			if (phrase.Length > 0)
			{
				// Like earlier entries, the last word is trimmed.
				array[(int)num4] = phrase.Substring(num3, num2 + 1).Trim();
			}
			return array;
		}
		/// <summary>
		/// Splits on single spaces. Runs of spaces produce no empty entries because a zero-length
		/// piece is skipped, and the array sized by CountWords is shrunk to the pieces found.
		/// Example: "a  b c" counts 4 but returns "a", "b", "c".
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
			short num3 = 0;
			// Scanning starts at index 1, since after Trim the first character cannot be a space.
			for (int i = 1; i < phrase.Length; i++)
			{
				num++;
				if (phrase.Substring(i, 1).Contains(" "))
				{
					if (num != 0)
					{
						array[(int)num3] = phrase.Substring(num2, num);
						num3 += 1;
					}
					if ((int)num3 == this.CountWords(phrase))
					{
						return array;
					}
					num2 = i + 1;
					num = -1;
				}
			}
			array[(int)num3] = phrase.Substring(num2, num + 1);
			Array.Resize(ref array, (int)num3 + 1);
			return array;
		}
		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
		/// back to None.
		/// </summary>
		private BillCredit.UserAccess ConvertToUserAccess(short i)
		{
			switch (i)
			{
			case 0:
				return BillCredit.UserAccess.None;
			case 1:
				return BillCredit.UserAccess.Limited;
			case 2:
				return BillCredit.UserAccess.Full;
			default:
				MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return BillCredit.UserAccess.None;
			}
		}
		/// <summary>
		/// Counts ";" characters plus one, so "a;b" gives 2 and an empty string gives 1.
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
		/// Splits on ";" with trimmed entries. A trailing ";" fills all slots inside the loop
		/// and returns early.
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
			// Example: "x; ;y" gives "x", "", "y", and "a;b;" gives "a", "b" and a final "" entry
			// filled after the loop.
			for (int i = 1; i < phrase.Length; i++)
			{
				num++;
				if (phrase.Substring(i, 1).Contains(";"))
				{
					if (num >= 0)
					{
						array[num3] = phrase.Substring(num2, num);
						array[num3] = array[num3].Trim();
						num3 += 1;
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
