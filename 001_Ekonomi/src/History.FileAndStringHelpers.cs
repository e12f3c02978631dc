/*
 * Holds file, text and sorting helpers for the History form. The two load tests open a file and
 * accept it only if its first length-prefixed string is a fixed marker. SaveFileSettings writes
 * the form's file settings as two strings into Ekonomi.bin under mainDirectory. SortListView and
 * SortComboBox build a sorted copy by insertion and rank values through CompareStrings, which
 * tries numbers, then dates, then text. CheckLuhn and GetLuhn share one digit-weighting walk, and
 * CreateOCR, when enabled, builds a reference number that ends in a length digit and a GetLuhn
 * check digit. Each split helper pairs a counting method, which sizes the array, with a walker
 * that fills it.
 */
using System;
using System.IO;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Management;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using ZXing;
using ZXing.Common;
using System.Web;
using System.Windows.Forms.DataVisualization.Charting;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace Ekonomi
{
	public partial class History : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true only when the file opens for reading and its first BinaryReader string,
		/// read through its length prefix, equals "Users". A missing file, a short file or any
		/// other read error gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName)
		{
			System.IO.FileStream myFileStream = null;
			System.IO.BinaryReader myReader;
			try
			{
				myFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				myReader = new BinaryReader(myFileStream);
				if (myReader.ReadString() != "Users")
				{
					myFileStream.Close();
					return false;
				}
				myFileStream.Close();
			}
			catch (Exception ex)
			{
				// myFileStream is still null when the open itself failed, so Close can throw here;
				// that exception is swallowed and the result stays false.
				try
				{
					myFileStream.Close();
				}
				catch (Exception ex2)
				{
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only the first eight characters of the first string are compared, so the marker followed
		/// by more text still passes. A first string shorter than eight characters makes Substring
		/// throw, which is caught and gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName)
		{
			System.IO.FileStream myFileStream = null;
			System.IO.BinaryReader myReader;
			try
			{
				myFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				myReader = new BinaryReader((Stream)(myFileStream));
				if (myReader.ReadString().Substring(0, 8) != "Settings")
				{
					myFileStream.Close();
					return false;
				}
				myFileStream.Close();
			}
			catch (Exception ex)
			{
				try
				{
					myFileStream.Close();
				}
				catch (Exception ex2)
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
		/// Overwrites Ekonomi.bin in mainDirectory with two length-prefixed strings:
		/// useAdvancedFileSettings as "True" or "False", then fileNameFileSettings.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			string fileName;
			System.IO.FileStream myFileStream;
			System.IO.BinaryWriter fileWriter;
			fileName = mainDirectory + "Ekonomi.bin";
			// The file is created and truncated before the try block, so a failure to open it
			// reaches the caller as an exception instead of returning false.
			myFileStream = new FileStream(fileName, FileMode.Create);
			fileWriter = new BinaryWriter((Stream)(myFileStream));
			try
			{
				bool useAdvanced = useAdvancedFileSettings;
				fileWriter.Write(useAdvanced.ToString());
				fileWriter.Write(fileNameFileSettings);
			}
			catch (Exception ex)
			{
				myFileStream.Close();
				return false;
			}
			myFileStream.Close();
			return true;
		}

		/// <summary>
		/// Returns "" for an empty name and the name unchanged for an empty extension. Dots are
		/// removed from the extension, so ".pdf" and "pdf" behave alike.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
		{
			var i = 0;
			var removeExtensions = true;
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			extension = extension.Replace(".", "");
			// Cuts at the first dot anywhere in the string, so "report.tar.gz" with "pdf" becomes
			// "report.pdf", and a dot in a folder name cuts there too. Without removal the result
			// is "report.tar.gz.pdf".
			if (removeOtherExtensions == removeExtensions)
			{
				for (i = 0; i < fileName.Length; i++)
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
		/// Walks the digits right to left with weights 1, 2, 1, 2, subtracts 9 from any product
		/// above 9, and accepts when the sum ends in 0. Example "18": 8*1 + 1*2 = 10, so true.
		/// Dashes and spaces are ignored, any other non-digit returns false, and an empty string
		/// sums to 0 and passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			var luhn = true;
			int strLength = strValue.Length;
			var factor = 1;
			var sum = 0;
			var sum2 = 0;
			int i;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			strLength = strValue.Length;
			// The factor cycles between 1 and 2 by resetting when it reaches 3, so the rightmost
			// digit, the check digit, always gets weight 1.
			for (i = strLength; i > 0; i -= 1)
			{
				try
				{
					sum2 = Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor;
				}
				catch (Exception ex)
				{
					return false;
				}
				if (sum2 > 9)
				{
					sum = sum + sum2 - 9;
				}
				else
				{
					sum = sum2 + sum;
				}
				factor = factor + 1;
				if (factor == 3)
				{
					factor = 1;
				}
			}
			return Convert.ToString(sum).EndsWith("0") == luhn;
		}

		/// <summary>
		/// Uses the same walk as CheckLuhn but starts the weight at 2, because the returned digit
		/// will be appended on the right with weight 1. Example "1": 1*2 = 2, the sum ends in 2,
		/// and 10 - 2 = 8, so the result is "8"; "18" then passes CheckLuhn. A non-digit returns
		/// "E".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			int strLength = strValue.Length;
			var factor = 2;
			var sum = 0;
			var product = 0;
			var luhnValue = 0;
			var luhnNumber = "";
			int i;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			strLength = strValue.Length;
			for (i = strLength; i > 0; i -= 1)
			{
				try
				{
					product = Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor;
				}
				catch (Exception ex)
				{
					return "E";
				}
				if (product > 9)
				{
					sum = sum + product - 9;
				}
				else
				{
					sum = product + sum;
				}
				factor = factor + 1;
				if (factor == 3)
				{
					factor = 1;
				}
			}
			string sumString = Convert.ToString(sum);
			luhnNumber = sumString.Substring(sumString.Length - 1, 1);
			luhnValue = 10 - Convert.ToInt16(luhnNumber);
			// A sum already ending in 0 gives 10 here, which must become the single digit 0.
			if (luhnValue == 10)
			{
				luhnValue = 0;
			}
			return Convert.ToString(luhnValue);
		}

		/// <summary>
		/// Sorts rows by the text in column indexColumn. It runs an insertion sort into a new array
		/// of placeholder items, then replaces the list's items with that array. Each source row is
		/// compared against the slots from the top. It is inserted before the first filled slot
		/// that should follow it, shifting later slots down, or placed in the first empty slot.
		/// </summary>
		private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int i = 0;
			var useDouble = true;
			var useDate = true;
			string newString;
			string checkString;
			var row = 0;
			int rowCount = listView.Items.Count;
			if (rowCount < 1)
			{
				return;
			}
			short columnCount = (short)listView.Items[0].SubItems.Count;
			var errCounter = 0;
			var errCounterDate = 0;
			// Built-in sorting is switched off so that adding the items back keeps this order.
			listView.Sorting = System.Windows.Forms.SortOrder.None;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// Slots whose sort cell reads "%&" count as empty, so that text must not appear as
			// real cell data.
			var emptyString = "%&";
			var newListViewItems = new System.Windows.Forms.ListViewItem[rowCount];
			for (row = 0; row < rowCount; row++)
			{
				newListViewItems[row] = new System.Windows.Forms.ListViewItem();
				newListViewItems[row].Text = emptyString;
				// Each new item gets columnCount sub-items beyond its Text, one more than the
				// source rows. CloneListViewItem relies on this to stop its copy within the
				// source's range.
				for (int column = 0; column < columnCount; column++)
				{
					newListViewItems[row].SubItems.Add(emptyString);
				}
			}
			for (row = 0; row < rowCount; row++)
			{
				for (i = 0; i < rowCount; i++)
				{
					// Descending order swaps the operands, so the test asks whether the slot ranks
					// below the source row, which puts larger values first.
					if (ascending == true)
					{
						newString = listView.Items[row].SubItems[indexColumn].Text;
						checkString = newListViewItems[i].SubItems[indexColumn].Text;
					}
					else
					{
						checkString = listView.Items[row].SubItems[indexColumn].Text;
						newString = newListViewItems[i].SubItems[indexColumn].Text;
					}
					string iStr = newListViewItems[i].SubItems[indexColumn].Text;
					if (useDouble == true)
					{
						try
						{
							if (strDecimal == ".")
							{
								newString = newString.Replace(",", ".");
								checkString = checkString.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								newString = newString.Replace(".", ",");
								checkString = checkString.Replace(".", ",");
							}
							// The source value is probed only at the first slot, once per row.
							// After the third failed parse useDouble goes false, and numeric
							// comparison stops for the rest of the sort; for example, a text
							// column turns it off on its third row.
							if (i == 0)
								Convert.ToDouble(ascending ? newString : checkString);
						}
						catch (Exception ex)
						{
							errCounter = errCounter + 1;
							useDouble = errCounter <= 2 ? useDouble : false;
						}
					}
					// Date probing follows the same rule: three failed parses of source values
					// turn useDate off.
					if (useDate == true && i == 0)
					{
						try
						{
							System.DateTime dateValue = Convert.ToDateTime(ascending ? newString : checkString);
						}
						catch (Exception ex)
						{
							errCounterDate = errCounterDate + 1;
							useDate = errCounterDate <= 2 ? useDate : false;
						}
					}
					// A value is never ranked against an empty slot, because the iStr check guards
					// the insert. The shift overwrites the last slot, which is still empty while
					// fewer than rowCount rows are placed. Setting i past rowCount ends the scan
					// for this row.
					if (CompareStrings(newString, checkString, useDouble, useDate) < 0 && iStr != emptyString)
					{
						var j = rowCount - 1;
						while (j > i)
						{
							CloneListViewItem(newListViewItems[j], newListViewItems[j - 1]);
							j += -1;
						}
						CloneListViewItem(newListViewItems[i], listView.Items[row]);
						i = rowCount + 1;
					}
					else if (iStr == emptyString)
					{
						CloneListViewItem(newListViewItems[i], listView.Items[row]);
						i = rowCount + 1;
					}
				}
			}
			listView.Items.Clear();
			for (row = 0; row < rowCount; row++)
			{
				listView.Items.Add(newListViewItems[row]);
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Copies Text and the sub-item texts from item2 into item1 for every sub-item of item1
		/// except its last; index 0 is the Text again. Any exception, such as item2 having fewer
		/// sub-items, stops the copy silently and leaves the rest of item1 unchanged.
		/// </summary>
		private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
		{
			int column = 0;
			try
			{
				item1.Text = item2.Text;
				for (column = 0; column < item1.SubItems.Count - 1; column++)
				{
					item1.SubItems[column].Text = item2.SubItems[column].Text;
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// If a number parse fails, dates are tried next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
		{
			bool useDouble = true;
			bool useDate = true;
			System.DateTime dateString1 = default(System.DateTime);
			System.DateTime dateString2 = default(System.DateTime);
			// Both strings must parse for a numeric result; if either fails, the pair falls
			// through to the next stage. For example, "10" against "9" gives 1 here, whereas text
			// order would give -1.
			if (tryDouble == useDouble)
			{
				try
				{
					var numberString1 = Convert.ToDouble(string1);
					var numberString2 = Convert.ToDouble(string2);
					if (numberString1 < numberString2)
					{
						return -1;
					}
					else if (numberString1 > numberString2)
					{
						return 1;
					}
					return 0;
				}
				catch (Exception ex)
				{
				}
			}
			if (tryDate == useDate)
			{
				try
				{
					dateString1 = Convert.ToDateTime(string1);
					dateString2 = Convert.ToDateTime(string2);
					if (dateString1 < dateString2)
					{
						return -1;
					}
					else if (dateString1 > dateString2)
					{
						return 1;
					}
					return 0;
				}
				catch (Exception ex)
				{
				}
			}
			// string.Compare is culture-sensitive, and its result is cast to short, so callers
			// should test only the sign.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// Same as the four-argument overload with date comparison turned off; numbers are still
		/// tried before text.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			return this.CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Tests the trimmed strCheck against patterns split on ';' or '|'. "%" alone matches
		/// anything, "%x%" matches if x occurs inside, "x%" a prefix, "%x" a suffix, and a pattern
		/// without "%" only an exact match; all comparisons are case-sensitive. Example: "Invoice
		/// 77" against "inv%;%77" fails the first pattern and matches the second. Blank input on
		/// either side gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				string[] Strings;
				strCheck = strCheck.Trim();
				int subStringsCounter = 1;
				int i;
				// The last character is not examined, so a trailing divider adds no slot: "a;b|c"
				// gives 3 slots and "a;" gives 1.
				for (i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						subStringsCounter = subStringsCounter + 1;
					}
				}
				Strings = new string[subStringsCounter];
				for (int row = 0; row < Strings.Length; row++)
				{
					Strings[row] = "";
				}
				short subCounter = 0;
				var lastDivider = 0;
				// The appended dividers make sure the last pattern is also closed by a divider,
				// and the loop stops once every slot is filled.
				strSubStrings = strSubStrings + ";;";
				for (i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						Strings[subCounter] = strSubStrings.Substring(lastDivider, i - lastDivider).Trim();
						lastDivider = i + 1;
						subCounter = (short)(subCounter + 1);
						if (subCounter == Strings.Length)
						{
							break;
						}
					}
				}
				for (int row = 0; row < Strings.Length; row++)
				{
					if (Strings[row] == "%")
					{
						return true;
					}
					// Patterns whose text without "%" is empty or longer than strCheck are
					// skipped, and a "%" only in the middle of a pattern matches nothing.
					if (Strings[row].Replace("%", "").Length > 0 && Strings[row].Replace("%", "").Length <= strCheck.Length)
					{
						if (!Strings[row].Contains("%") && Strings[row] == strCheck)
						{
							return true;
						}
						if (Strings[row].Substring(Strings[row].Length - 1, 1) == "%" && Strings[row].Substring(0, 1) == "%")
						{
							Strings[row] = Strings[row].Substring(1, Strings[row].Length - 2);
							if (strCheck.Contains(Strings[row]) || strCheck == Strings[row])
							{
								return true;
							}
						}
						else if (Strings[row].Substring(Strings[row].Length - 1, 1) == "%")
						{
							Strings[row] = Strings[row].Substring(0, Strings[row].Length - 1);
							if (Strings[row].Length <= strCheck.Length && strCheck.Substring(0, Strings[row].Length) == Strings[row])
							{
								return true;
							}
						}
						else if (Strings[row].Substring(0, 1) == "%")
						{
							Strings[row] = Strings[row].Substring(1, Strings[row].Length - 1);
							if (Strings[row].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - Strings[row].Length, Strings[row].Length) == Strings[row])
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
		/// Returns "0" when OCR is off. Otherwise it joins the customer, bill and organisation
		/// numbers in the positions 1 to 3 given by the order fields, leaving out any part with
		/// another order value. Parts sharing a position follow in customer, bill, organisation
		/// order.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			string ocrNumber = "";
			if (!this.ocrUse)
			{
				return "0";
			}
			if (this.ocrCustomerNumberOrder == 1)
			{
				ocrNumber = ocrNumber + customerNumber;
			}
			if (this.ocrBillNumberOrder == 1)
			{
				ocrNumber = ocrNumber + billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 1)
			{
				ocrNumber = ocrNumber + organisationNumber;
			}
			if (this.ocrCustomerNumberOrder == 2)
			{
				ocrNumber = ocrNumber + customerNumber;
			}
			if (this.ocrBillNumberOrder == 2)
			{
				ocrNumber = ocrNumber + billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 2)
			{
				ocrNumber = ocrNumber + organisationNumber;
			}
			if (this.ocrCustomerNumberOrder == 3)
			{
				ocrNumber = ocrNumber + customerNumber;
			}
			if (this.ocrBillNumberOrder == 3)
			{
				ocrNumber = ocrNumber + billNumber;
			}
			if (this.ocrOrganisationNumberOrder == 3)
			{
				ocrNumber = ocrNumber + organisationNumber;
			}
			// Pads to minimumOcrNumber first with as much of fillOcrNumber as is needed, then with
			// zeros, and afterwards cuts to maximumOcrNumber.
			if (ocrNumber.Length < this.minimumOcrNumber)
			{
				var toAdd = this.minimumOcrNumber - ocrNumber.Length;
				if (toAdd > this.fillOcrNumber.Length)
				{
					toAdd = this.fillOcrNumber.Length;
				}
				ocrNumber = ocrNumber + this.fillOcrNumber.Substring(0, toAdd);
			}
			if (ocrNumber.Length < this.minimumOcrNumber)
			{
				var toAdd2 = "0000000000000000000000000000000000000000";
				ocrNumber = ocrNumber + toAdd2.Substring(0, this.minimumOcrNumber - ocrNumber.Length);
			}
			if (ocrNumber.Length > this.maximumOcrNumber)
			{
				ocrNumber = ocrNumber.Substring(0, this.maximumOcrNumber);
			}
			// For a one- or two-digit length, the length digit is the last digit of the total
			// length; 10 gives 0. The last two characters are replaced by that digit and the check
			// digit, so the length stays the same. Example with an empty fillOcrNumber and minimum
			// 10: "123" + "4567" pads to "1234567000", becomes "123456700", and GetLuhn adds 4,
			// giving "1234567004".
			string sumString = Convert.ToString(ocrNumber.Length);
			if (sumString.Length > 1)
			{
				sumString = sumString.Substring(1, 1);
			}
			// ocrNumber needs at least two characters here, or Substring throws.
			ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
			ocrNumber = ocrNumber + sumString;
			return ocrNumber + this.GetLuhn(ocrNumber);
		}

		/// <summary>
		/// Always strips ' and *. For a file name it also strips the colon, both slashes, ?, ",
		/// &lt;, &gt; and |; a folder path keeps these, so drive letters and separators survive.
		/// </summary>
		private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
		{
			bool isFileName = true;
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == isFileName)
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
		/// Returns true for an existing directory. Otherwise, with createPath set, the user is
		/// asked in selectedLanguage whether to create it, with Swedish for any unlisted code.
		/// Answering No gives false, and a failed create shows a message and gives false. Without
		/// createPath, a missing directory shows an invalid-path message and returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
		{
			bool create = true;
			string valid;
			if (System.IO.Directory.Exists(path))
			{
				return true;
			}
			if (createPath == create)
			{
				if (selectedLanguage == "en")
				{
					valid = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					valid = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					valid = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					valid = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					valid = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, valid, this.GetMessageTitle(valid), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				try
				{
					System.IO.Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception ex)
				{
					string isNotValid;
					if (selectedLanguage == "en")
					{
						isNotValid = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						isNotValid = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						isNotValid = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						isNotValid = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						isNotValid = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(isNotValid, this.GetMessageTitle(isNotValid), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			if (selectedLanguage == "en")
			{
				valid = "The path is invalid.";
			}
			else if (selectedLanguage == "no")
			{
				valid = "Filbanen er ugyldig.";
			}
			else if (selectedLanguage == "de")
			{
				valid = "Filstien er ugyldig.";
			}
			else if (selectedLanguage == "fi")
			{
				valid = "Hakemistoa ei voitu luoda.";
			}
			else
			{
				valid = "Sökvägen är ogiltig.";
			}
			MessageBox.Show(valid, this.GetMessageTitle(valid), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return false;
		}

		/// <summary>
		/// Works like ValidPath without any dialog: an existing or newly created directory gives
		/// true, and any creation error gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreatePath(string path)
		{
			if (System.IO.Directory.Exists(path))
			{
				return true;
			}
			try
			{
				System.IO.Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception ex)
			{
			}
			return false;
		}

		/// <summary>
		/// Applies the same insertion sort as SortListView to the items' ToString texts, with the
		/// "%&amp;" empty-slot marker and the three-failure numeric switch, ranking by number and
		/// then text. The combo box is refilled with those strings, so the original item objects
		/// are replaced by their text.
		/// </summary>
		private void SortComboBox(System.Windows.Forms.ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int i = 0;
			var useDouble = true;
			bool useDate = true;
			string newString;
			string checkString;
			var row = 0;
			int rowCount = comboBox.Items.Count;
			if (rowCount < 1)
			{
				return;
			}
			var errCounter = 0;
			var errCounterDate = 0;
			string emptyString = "%&";
			string[] comboItems = new string[rowCount];
			for (row = 0; row < rowCount; row++)
			{
				comboItems[row] = emptyString;
			}
			for (row = 0; row < rowCount; row++)
			{
				for (i = 0; i < rowCount; i++)
				{
					if (ascending == true)
					{
						newString = comboBox.Items[row].ToString();
						checkString = comboItems[i];
					}
					else
					{
						checkString = comboBox.Items[row].ToString();
						newString = comboItems[i];
					}
					string iStr = comboItems[i];
					if (useDouble == true)
					{
						try
						{
							if (strDecimal == ".")
							{
								newString = newString.Replace(",", ".");
								checkString = checkString.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								newString = newString.Replace(".", ",");
								checkString = checkString.Replace(".", ",");
							}
							if (i == 0)
								Convert.ToDouble(ascending ? newString : checkString);
						}
						catch (Exception ex)
						{
							errCounter = errCounter + 1;
							useDouble = errCounter <= 2 ? useDouble : false;
						}
					}
					if (useDate == true)
					{
						try
						{
							System.DateTime dateValue = Convert.ToDateTime(newString);
						}
						catch (Exception ex)
						{
							errCounterDate = errCounterDate + 1;
							useDate = errCounterDate <= 2 ? useDate : false;
						}
					}
					if (CompareStrings(newString, checkString, useDouble) < 0 && iStr != emptyString)
					{
						var j = rowCount - 1;
						while (j > i)
						{
							comboItems[j] = comboItems[j - 1];
							j += -1;
						}
						comboItems[i] = comboBox.Items[row].ToString();
						i = rowCount + 1;
					}
					else if (iStr == emptyString)
					{
						comboItems[i] = comboBox.Items[row].ToString();
						i = rowCount + 1;
					}
				}
			}
			comboBox.Items.Clear();
			for (row = 0; row < rowCount; row++)
			{
				comboBox.Items.Add(comboItems[row]);
			}
		}

		/// <summary>
		/// Counts divider occurrences in the trimmed phrase plus one, comparing one character at a
		/// time, so only a single-character divider can match. "a;;b" gives 3 because the empty
		/// piece counts, and an empty phrase gives 1.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int wordCounter;
			var strLength = phrase.Length;
			wordCounter = 0;
			var charCounter = 0;
			if (0 < strLength)
			{
				do
				{
					if (phrase.Substring(charCounter, 1) == divider)
					{
						wordCounter = wordCounter + 1;
					}
					charCounter = charCounter + 1;
				} while (charCounter < strLength);
			}
			return wordCounter + 1;
		}

		/// <summary>
		/// Works like the divider overload with a space, except that an empty phrase gives 0; "a
		/// b" with two spaces gives 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int wordCounter;
			var strLength = phrase.Length;
			wordCounter = 0;
			var charCounter = 0;
			if (0 < strLength)
			{
				do
				{
					if (phrase.Substring(charCounter, 1) == " ")
					{
						wordCounter = wordCounter + 1;
					}
					charCounter = charCounter + 1;
				} while (charCounter < strLength);
			}
			return wordCounter + 1;
		}

		/// <summary>
		/// Returns one trimmed entry per divider-separated piece; the final piece is taken from the
		/// last divider to the end.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			int charCounter = 0;
			int charCounter2 = 0;
			int wordCounter;
			int startPos;
			string[] Strings;
			phrase = phrase.Trim();
			var totalWords = (short)CountWords(phrase, divider);
			if (totalWords == 0)
			{
				Strings = new string[1];
				Strings[0] = "";
				return Strings;
			}
			var returnStrings = new string[totalWords];
			for (int row = 0; row < returnStrings.Length; row++)
			{
				returnStrings[row] = "";
			}
			// charCounter counts the characters since the last divider, so at a divider it equals
			// the piece length. Example "a; b;c": "a" and " b" are cut at each ';' and trimmed,
			// and "c" comes from the tail, giving ["a", "b", "c"]. A leading divider yields an
			// empty first entry.
			charCounter = -1;
			startPos = 0;
			wordCounter = 0;
			for (charCounter2 = 0; charCounter2 < phrase.Length; charCounter2++)
			{
				charCounter = charCounter + 1;
				if (phrase.Substring(charCounter2, 1).Contains(divider))
				{
					if (charCounter >= 0)
					{
						returnStrings[wordCounter] = phrase.Substring(startPos, charCounter);
						returnStrings[wordCounter] = returnStrings[wordCounter].Trim();
						wordCounter = wordCounter + 1;
					}
					if (wordCounter == CountWords(phrase, divider))
					{
						return returnStrings;
					}
					startPos = charCounter2 + 1;
					charCounter = -1;
				}
			}
			if (phrase.Length > 0)
				returnStrings[wordCounter] = phrase.Substring(startPos, (charCounter + 1)).Trim();
			return returnStrings;
		}

		/// <summary>
		/// Splits on single spaces. An empty piece between adjacent spaces is skipped, and its slot
		/// is cut off at the end.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			int wordCounter;
			int charCounter = 0;
			int startPos;
			int charCounter2;
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			// The array is sized by CountWords, which counts every space, and is then cut by
			// Array.Resize to the pieces actually filled.
			var returnStrings2 = new string[CountWords(phrase)];
			charCounter = 0;
			startPos = 0;
			wordCounter = 0;
			// Scanning starts at index 1 because the trimmed phrase cannot begin with a space, and
			// charCounter is the piece length so far. Example "ab cd": the space at index 2 cuts
			// "ab", startPos moves to 3, and the tail gives "cd". In "a  b" the second space finds
			// charCounter at 0 and adds nothing.
			for (charCounter2 = 1; charCounter2 < phrase.Length; charCounter2++)
			{
				charCounter = charCounter + 1;
				if (phrase.Substring(charCounter2, 1).Contains(" "))
				{
					if (charCounter != 0)
					{
						returnStrings2[wordCounter] = phrase.Substring(startPos, charCounter);
						wordCounter = wordCounter + 1;
					}
					if (wordCounter == CountWords(phrase))
					{
						return returnStrings2;
					}
					startPos = charCounter2 + 1;
					charCounter = -1;
				}
			}
			returnStrings2[wordCounter] = phrase.Substring(startPos, charCounter + 1);
			Array.Resize(ref returnStrings2, wordCounter + 1);
			return returnStrings2;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
		/// back to None.
		/// </summary>
		private History.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return History.UserAccess.None;
			}
			if (i == 1)
			{
				return History.UserAccess.Limited;
			}
			if (i == 2)
			{
				return History.UserAccess.Full;
			}
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return History.UserAccess.None;
		}

		/// <summary>
		/// Counts ';' in the trimmed phrase plus one, so an empty phrase gives 1 and "a;;b" gives
		/// 3. GetServerStringArray sizes its array with this count.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int wordCounter;
			var strLength = phrase.Length;
			wordCounter = 0;
			var charCounter = 0;
			if (0 < strLength)
			{
				do
				{
					if (phrase.Substring(charCounter, 1) == ";")
					{
						wordCounter = wordCounter + 1;
					}
					charCounter = charCounter + 1;
				} while (charCounter < strLength);
			}
			var totalWords = wordCounter + 1;
			return totalWords;
		}

		/// <summary>
		/// Splits a ';'-separated server list into trimmed entries, the last one too, and a blank
		/// input gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			int wordCounter;
			var returnStrings2 = new string[CountServerStrings(phrase)];
			wordCounter = 0;
			int charCounter;
			int startPos;
			int charCounter2;
			charCounter = 0;
			startPos = 0;
			// Uses the same walk as GetWords with a divider, starting at index 1. Adjacent
			// semicolons add an empty entry, because charCounter is 0 there rather than negative.
			// Example "srv1; srv2": the ';' at index 4 cuts "srv1", and the tail " srv2" is
			// trimmed to "srv2".
			for (charCounter2 = 1; charCounter2 < phrase.Length; charCounter2++)
			{
				charCounter = charCounter + 1;
				if (phrase.Substring(charCounter2, 1).Contains(";"))
				{
					if (charCounter >= 0)
					{
						returnStrings2[wordCounter] = phrase.Substring(startPos, charCounter);
						returnStrings2[wordCounter] = returnStrings2[wordCounter].Trim();
						wordCounter = wordCounter + 1;
					}
					if (wordCounter == CountServerStrings(phrase))
					{
						return returnStrings2;
					}
					startPos = charCounter2 + 1;
					charCounter = -1;
				}
			}
			returnStrings2[wordCounter] = phrase.Substring(startPos, charCounter + 1).Trim();
			return returnStrings2;
		}
	}
}
