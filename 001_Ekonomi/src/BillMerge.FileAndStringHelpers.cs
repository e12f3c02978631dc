/*
 * Provides the BillMerge form's file, text and sorting helpers. Settings files are recognised by
 * their leading BinaryReader string and written as two strings. Path helpers build names, strip
 * characters and create directories, asking the user through dialogs chosen by selectedLanguage.
 * CreateOCR assembles a payment reference and finishes it with GetLuhn, the counterpart of
 * CheckLuhn. SortListView and SortComboBox run an insertion sort that rewrites decimal separators
 * to strDecimal and lets CompareStrings choose number, date or text order. The splitters size
 * their arrays with the matching counting method before filling them.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using MessageBox = System.Windows.Forms.MessageBox;
using SortOrder = System.Windows.Forms.SortOrder;
using BarcodeLib;
using ZXing;
using ZXing.Common;

namespace Ekonomi
{
	public partial class BillMerge : Form
	{
		/// <summary>
		/// Reports whether fileName starts with a BinaryReader length-prefixed string equal to
		/// "Users", so a file can be recognised before it is loaded. A missing, unreadable or
		/// too-short file gives false instead of an exception.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				if (binaryReader.ReadString() == "Users")
				{
					fileStream.Close();
					return true;
				}
				fileStream.Close();
				return false;
			}
			catch (Exception ex)
			{
				// The stream is still null when the constructor failed, so Close can throw here;
				// the inner catch absorbs that so this path still returns false.
				try
				{
					fileStream.Close();
				}
				catch (Exception ex2)
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Works like LoadUsersTest, but only the first eight characters of the leading string must
		/// read "Settings", so a header with more text after that word still passes. A leading
		/// string shorter than eight characters makes Substring throw, and the result is false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				if (binaryReader.ReadString().Substring(0, 8) == "Settings")
				{
					fileStream.Close();
					return true;
				}
				fileStream.Close();
				return false;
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
				return false;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Overwrites Ekonomi.bin with two BinaryWriter strings: the useAdvancedFileSettings flag
		/// in its text form ("True" or "False"), then fileNameFileSettings. The path is built by
		/// plain concatenation, so mainDirectory must already end with a directory separator.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try
			{
				bool num = this.useAdvancedFileSettings;
				binaryWriter.Write(num.ToString());
				binaryWriter.Write(this.fileNameFileSettings);
			}
			catch (Exception ex)
			{
				return false;
			}
			fileStream.Close();
			return true;
		}

		/// <summary>
		/// Appends extension after a single dot. Dots inside extension are removed first, so ".pdf"
		/// and "pdf" behave the same. Example: "report.v2" with "pdf" gives "report.v2.pdf", or
		/// "report.pdf" when removeOtherExtensions is set. An empty fileName gives "", and an empty
		/// extension returns fileName unchanged.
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
			extension = extension.Replace(".", "");
			// The cut is made at the first dot anywhere in the string. A name with no dot reaches
			// the inner return and only gets the extension added.
			if (removeOtherExtensions)
			{
				int i = 0;
				if (i < fileName.Length)
				{
					while (fileName.Substring(i, 1) != ".")
					{
						i++;
						if (i >= fileName.Length)
						{
							return fileName + "." + extension;
						}
					}
					fileName = fileName.Substring(0, i);
				}
			}
			return fileName + "." + extension;
		}

		/// <summary>
		/// Validates a number whose last digit is a Luhn check digit. Digits are weighted 1, 2, 1,
		/// 2... from the right, 9 is subtracted from any product above 9, and the number passes
		/// when the sum ends in 0. Example: "12351" gives 1+1+3+4+1 = 10, so the result is true.
		/// Dashes and spaces are ignored, any other non-digit returns false, and an empty string
		/// sums to 0 and passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			short num = 1;
			short num3 = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int num2 = strValue.Length;
			while (num2 > 0)
			{
				short num4;
				try
				{
					num4 = (short)(Convert.ToInt16(strValue.Substring(num2 - 1, 1)) * num);
				}
				catch (Exception ex)
				{
					return false;
				}
				if (num4 > 9)
				{
					num3 = (short)(num3 + num4 - 9);
				}
				else
				{
					num3 = (short)(num3 + num4);
				}
				num += 1;
				short num5;
				num5 = ((num != 3) ? num : (short)1);
				num = num5;
				num2--;
			}
			return Convert.ToString(num3).EndsWith("0");
		}

		/// <summary>
		/// Computes the Luhn check digit to append to strValue. Weights start at 2 on the rightmost
		/// digit because the new digit will take the weight-1 place. Example: "1235" gives 10→1, 3,
		/// 4 and 1, for a sum of 9, so the digit is 10 − 9 = 1, and "12351" then passes CheckLuhn.
		/// Returns "E" when a character other than a digit, dash or space is found.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short num = 2;
			short num3 = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int num2 = strValue.Length;
			short num4;
			while (num2 > 0)
			{
				try
				{
					num4 = (short)(Convert.ToInt16(strValue.Substring(num2 - 1, 1)) * num);
				}
				catch (Exception ex)
				{
					return "E";
				}
				if (num4 > 9)
				{
					num3 = (short)(num3 + num4 - 9);
				}
				else
				{
					num3 = (short)(num3 + num4);
				}
				num += 1;
				short num5;
				if (num == 3)
				{
					num5 = 1;
				}
				else
				{
					num5 = num;
				}
				num = num5;
				num2--;
			}
			string text = Convert.ToString(num3);
			// Only the last digit of the sum matters. A last digit of 0 gives 10, which the next
			// step turns into 0.
			num4 = (short)(10 - Convert.ToInt16(text.Substring(text.Length - 1, 1)));
			short num6;
			if (num4 == 10)
			{
				num6 = 0;
			}
			else
			{
				num6 = num4;
			}
			num4 = num6;
			return Convert.ToString(num4);
		}

		/// <summary>
		/// Sorts listView's rows by the text in column indexColumn. Each row is insertion-sorted
		/// into a separate array of placeholder rows, and that array then replaces the list's
		/// items. The placeholder "%&amp;" marks a slot not yet filled, so a real cell holding
		/// exactly that text is treated as empty. A list with no rows returns at once.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int num2 = listView.Items.Count;
			if (num2 < 1)
			{
				return;
			}
			short num = (short)listView.Items[0].SubItems.Count;
			bool flag = true;
			bool flag2 = true;
			listView.Sorting = SortOrder.None;
			base.Cursor = Cursors.WaitCursor;
			string b = "%&";
			ListViewItem[] array = new ListViewItem[num2];
			for (int i = 0; i < num2; i++)
			{
				array[i] = new ListViewItem();
				array[i].Text = b;
				// Each placeholder gets one subitem per column of the first row on top of its own
				// text subitem, so CloneListViewItem can copy every column into it.
				for (uint num4 = (uint)num; num4 > 0U; num4 -= 1U)
				{
					array[i].SubItems.Add(b);
				}
			}
			int num5 = 0;
			int num6 = 0;
			for (int num7 = 0; num7 < num2; num7++)
			{
				for (int num8 = 0; num8 < num2; num8++)
				{
					string strA;
					string strB;
					// For descending order the operands are swapped, so a row is placed ahead of
					// the first filled slot that sorts below it.
					if (ascending)
					{
						strA = listView.Items[num7].SubItems[(int)indexColumn].Text;
						strB = array[num8].SubItems[(int)indexColumn].Text;
					}
					else
					{
						strB = listView.Items[num7].SubItems[(int)indexColumn].Text;
						strA = array[num8].SubItems[(int)indexColumn].Text;
					}
					string text = array[num8].SubItems[(int)indexColumn].Text;
					// Number detection stays on until a third row's value fails to parse; the
					// parse is tried once per row, when num8 is 0. While it is on, commas and dots
					// are rewritten to strDecimal so "1,5" and "1.5" compare as the same number.
					if (flag)
					{
						try
						{
							if (this.strDecimal == ".")
							{
								strA = strA.Replace(",", ".");
								strB = strB.Replace(",", ".");
							}
							if (this.strDecimal == ",")
							{
								strA = strA.Replace(".", ",");
								strB = strB.Replace(".", ",");
							}
							if (num8 == 0)
								Convert.ToDouble(ascending ? strA : strB);
						}
						catch (Exception ex)
						{
							num5++;
							flag = (flag && num5 <= 2);
						}
					}
					// Date detection follows the same rule: it is switched off after the third row
					// whose value is not a date.
					if (flag2 && num8 == 0)
					{
						try
						{
							DateTime dateTime = Convert.ToDateTime(ascending ? strA : strB);
						}
						catch (Exception ex2)
						{
							num6++;
							flag2 = (flag2 && num6 <= 2);
						}
					}
					// When the row sorts before a filled slot, the slots from the end down to num8
					// shift one place right and the row is copied into num8. The last slot is
					// still empty while rows remain, so nothing is lost. Setting num8 past the end
					// moves on to the next row.
					if (this.CompareStrings(strA, strB, flag, flag2) < 0 && text != b)
					{
						int num10 = num2 - 1;
						if (num10 > num8)
						{
							do
							{
								this.CloneListViewItem(array[num10], array[num10 - 1]);
								num10--;
							}
							while (num10 > num8);
						}
						this.CloneListViewItem(array[num8], listView.Items[num7]);
						num8 = num2 + 1;
					}
					else if (text == b)
					{
						this.CloneListViewItem(array[num8], listView.Items[num7]);
						num8 = num2 + 1;
					}
				}
			}
			listView.Items.Clear();
			for (int j = 0; j < num2; j++)
			{
				listView.Items.Add(array[j]);
			}
			base.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Copies item2's text and subitem texts into item1, covering one slot fewer than item1
		/// holds; for SortListView's placeholders this matches the source row's columns. An error
		/// such as item2 having fewer subitems stops the copy silently.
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
		/// Returns -1, 0 or 1. If a number parse fails, dates are tried next when tryDate is set, then
		/// text.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
		{
			// Both conversions use the current culture. A value that fails to convert falls
			// through to the next kind of comparison instead of raising.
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
				catch (Exception ex)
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
				catch (Exception ex2)
				{
				}
			}
			// String.Compare is culture-sensitive. SortListView and SortComboBox only test whether
			// the result is below zero.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// This overload turns date comparison off; SortComboBox uses it.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			return this.CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Tests strCheck against patterns separated by ";" or "|", where "%" is a wildcard. "%"
		/// alone matches anything, "x%" matches a prefix, "%x" a suffix and "%x%" any substring; a
		/// pattern without "%" must equal strCheck. Example: "Invoice 12" matches "Inv%;%99".
		/// strCheck is trimmed first, and a blank argument gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				int num = 1;
				// Separators are counted over all but the last character, so a trailing separator
				// does not create an extra, empty pattern.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						num++;
					}
				}
				string[] array = new string[num];
				for (int j = 0; j < array.Length; j++)
				{
					array[j] = "";
				}
				short num2 = 0;
				short num3 = 0;
				// The appended separators make sure the last pattern is closed and stored by the
				// loop below, which stops once every slot is filled.
				strSubStrings += ";;";
				for (int k = 0; k < strSubStrings.Length - 1; k++)
				{
					if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
					{
						array[(int)num2] = strSubStrings.Substring((int)num3, k - (int)num3).Trim();
						num3 = (short)(k + 1);
						num2 = (short)((int)num2 + 1);
						if ((int)num2 == array.Length)
						{
							break;
						}
					}
				}
				for (int l = 0; l < array.Length; l++)
				{
					if (array[l] == "%")
					{
						return true;
					}
					// A pattern whose text without "%" is empty or longer than strCheck cannot
					// match and is skipped.
					if (array[l].Replace("%", "").Length > 0 && array[l].Replace("%", "").Length <= strCheck.Length)
					{
						if (!array[l].Contains("%") && array[l] == strCheck)
						{
							return true;
						}
						if (array[l].Substring(array[l].Length - 1, 1) == "%" && array[l].Substring(0, 1) == "%")
						{
							array[l] = array[l].Substring(1, array[l].Length - 2);
							if (strCheck.Contains(array[l]) || strCheck == array[l])
							{
								return true;
							}
						}
						else
						{
							if (array[l].Substring(array[l].Length - 1, 1) == "%")
							{
								array[l] = array[l].Substring(0, array[l].Length - 1);
								if (array[l].Length <= strCheck.Length)
								{
									string value = array[l];
									if (strCheck.Substring(0, value.Length) == value)
									{
										return true;
									}
								}
							}
							else if (array[l].Substring(0, 1) == "%")
							{
								array[l] = array[l].Substring(1, array[l].Length - 1);
								if (array[l].Length <= strCheck.Length)
								{
									string value = array[l];
									if (strCheck.Substring(strCheck.Length - array[l].Length, value.Length) == value)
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
			return false;
		}

		/// <summary>
		/// Builds an OCR payment reference, or returns "0" when ocrUse is off. The customer, bill
		/// and organisation numbers are joined in the order given by their order fields, 1 to 3. A
		/// piece with any other order value is left out, and equal orders keep the customer, bill,
		/// organisation sequence. The text is padded to minimumOcrNumber and cut to
		/// maximumOcrNumber. Its last two characters are then replaced by a length digit and a Luhn
		/// check digit, which keeps the length.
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
			// Padding takes characters from fillOcrNumber first, at most its whole length; the
			// next step fills any remaining shortfall with zeros.
			if ((int)text.Length < (int)this.minimumOcrNumber)
			{
				short num = (short)(this.minimumOcrNumber - text.Length);
				if ((int)num > this.fillOcrNumber.Length)
				{
					num = (short)this.fillOcrNumber.Length;
				}
				text += this.fillOcrNumber.Substring(0, (int)num);
			}
			if ((int)text.Length < (int)this.minimumOcrNumber)
			{
				string str = "0000000000000000000000000000000000000000";
				text += str.Substring(0, (int)this.minimumOcrNumber - text.Length);
			}
			short num2 = this.maximumOcrNumber;
			if (text.Length > (int)num2)
			{
				text = text.Substring(0, (int)num2);
			}
			// For a one-digit length the digit is the length itself, otherwise its second digit;
			// length 15 gives "5". Example: customer "123" at order 1 and bill "45" at order 2
			// with minimum 5 give "12345" of length 5. That becomes "123" + "5" + GetLuhn("1235")
			// = "12351".
			string text2 = Convert.ToString(text.Length);
			if (text2.Length > 1)
			{
				text2 = text2.Substring(1, 1);
			}
			text = text.Substring(0, text.Length - 2);
			text += text2;
			return text + this.GetLuhn(text);
		}

		/// <summary>
		/// The apostrophe and asterisk are always removed. With fileName set, ':', slashes, '?',
		/// '"', '&lt;', '&gt;' and '|' go as well, so the result cannot carry a directory part.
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
		/// Returns true when path is an existing directory. Otherwise, with createPath set, the
		/// user is asked whether to create it, in Swedish when selectedLanguage is none of "en",
		/// "no", "de" or "fi". Declining returns false, and a failed creation returns false after a
		/// message. Without createPath, an invalid-path message is shown and the result is false.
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
		/// Works like ValidPath without any dialogs: true when the directory exists or could be
		/// created, false on any creation error.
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
			catch (Exception ex)
			{
			}
			return false;
		}

		/// <summary>
		/// Sorts the combo box's entries with the same placeholder insertion scheme as
		/// SortListView, working on string copies of the items. The box therefore ends up holding
		/// strings, whatever objects it held before. Entries compare as numbers until a third entry
		/// fails to parse.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			short num = (short)comboBox.Items.Count;
			bool flag = true;
			bool flag2 = true;
			if (num >= 1)
			{
				string[] array = new string[(int)num];
				string text = "%&";
				for (int i = 0; i < (int)num; i++)
				{
					array[i] = text;
				}
				int num2 = 0;
				int num3 = 0;
				for (int j = 0; j < (int)num; j++)
				{
					for (int k = 0; k < (int)num; k++)
					{
						string strA;
						string strB;
						if (ascending)
						{
							strA = comboBox.Items[j].ToString();
							strB = array[k];
						}
						else
						{
							strB = comboBox.Items[j].ToString();
							strA = array[k];
						}
						string text2 = array[k];
						if (flag)
						{
							try
							{
								if (this.strDecimal == ".")
								{
									strA = strA.Replace(",", ".");
									strB = strB.Replace(",", ".");
								}
								if (this.strDecimal == ",")
								{
									strA = strA.Replace(".", ",");
									strB = strB.Replace(".", ",");
								}
								if (k == 0)
									Convert.ToDouble(ascending ? strA : strB);
							}
							catch (Exception ex)
							{
								num2++;
								flag = (flag && num2 <= 2);
							}
						}
						if (flag2)
						{
							try
							{
								DateTime dateTime = Convert.ToDateTime(strA);
							}
							catch (Exception ex2)
							{
								num3++;
								flag2 = (flag2 && num3 <= 2);
							}
						}
						// This is the same shift-and-insert step as in SortListView, but the slots
						// hold plain strings, so shifting is simple assignment.
						if (this.CompareStrings(strA, strB, flag) < 0 && text2 != text)
						{
							int num5 = (int)num - 1;
							if (num5 > k)
							{
								do
								{
									array[num5] = array[num5 - 1];
									num5--;
								}
								while (num5 > k);
							}
							array[k] = comboBox.Items[j].ToString();
							k = (int)num;
						}
						else if (text2 == text)
						{
							array[k] = comboBox.Items[j].ToString();
							k = (int)num;
						}
					}
				}
				comboBox.Items.Clear();
				for (int l = 0; l < (int)num; l++)
				{
					comboBox.Items.Add(array[l]);
				}
			}
		}

		/// <summary>
		/// Returns one more than the number of times divider occurs in the trimmed phrase. Divider
		/// is matched against single characters, so a longer divider is never found, and an empty
		/// phrase still counts as one word. Example: "a;b;" with ";" gives 3.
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
		/// Counts space-separated words after trimming; an empty phrase gives 0. Every space
		/// counts, so "a  b" with two spaces gives 3.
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
		/// Splits on a single-character divider and trims each piece.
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
			// Num2 tracks the length of the current piece and num3 its start. At each divider the
			// piece is stored, and the text after the last divider is stored after the loop.
			// Example: "a; b;" gives "a", "b" and a trailing "".
			int num2 = -1;
			int num3 = 0;
			int num4 = 0;
			int j;
			for (j = 0; j < phrase.Length; j++)
			{
				num2++;
				if (phrase.Substring(j, 1).Contains(divider))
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
					num3 = j + 1;
					num2 = -1;
				}
			}
			if (phrase.Length > 0)
			{
				array[num4] = phrase.Substring(num3, num2 + 1).Trim();
			}
			return array;
		}

		/// <summary>
		/// Splits the trimmed phrase on spaces. A zero-length piece is skipped, so runs of spaces
		/// yield no empty words, and the array is then shrunk to the words found. Example: "a  b"
		/// is sized for 3 but returns "a" and "b"; a blank phrase gives an empty array.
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
			int i;
			// The scan can start at index 1 because the trimmed phrase cannot begin with a space.
			for (i = 1; i < phrase.Length; i++)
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
			Array.Resize(ref array, num3 + 1);
			return array;
		}

		/// <summary>
		/// Maps the stored codes 0, 1 and 2 to None, Limited and Full. Any other value shows an
		/// error box and falls back to None.
		/// </summary>
		private BillMerge.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return BillMerge.UserAccess.None;
			}
			if (i == 1)
			{
				return BillMerge.UserAccess.Limited;
			}
			if (i == 2)
			{
				return BillMerge.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return BillMerge.UserAccess.None;
		}

		/// <summary>
		/// Returns the number of ";" in the trimmed phrase plus one, which GetServerStringArray
		/// uses as its array size. An empty phrase gives 1.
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
		/// Splits a ";"-separated list into trimmed entries. Unlike GetWords, an empty entry
		/// between adjacent semicolons is kept as "". Example: "srv1; srv2" gives "srv1" and
		/// "srv2"; a blank phrase gives an empty array.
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
			int i;
			for (i = 1; i < phrase.Length; i++)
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
			// The last entry is trimmed too.
			array[num3] = phrase.Substring(num2, num + 1).Trim();
			return array;
		}
	}
}
