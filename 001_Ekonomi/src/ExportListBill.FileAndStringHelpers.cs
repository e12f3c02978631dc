/*
 * Helper routines for the ExportListBill form: probing binary files by their leading string,
 * saving file settings, cleaning file names and paths with localized prompts, Luhn check digits
 * and OCR references, sorting ListView and ComboBox contents, %-wildcard matching, and splitting
 * text into words or server entries. CreateOCR assembles its digits from form settings and
 * finishes them with GetLuhn, whose weighting matches CheckLuhn. Both sorts insert rows one at a
 * time into placeholder slots and rank them through CompareStrings, which tries numbers, then
 * dates (ListView only), then text; the ListView sort copies texts with CloneListViewItem. The
 * word and server-string splitters size their result arrays with the matching Count methods. Form
 * state read here includes strDecimal, selectedLanguage, mainDirectory and the ocr settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
	public partial class ExportListBill : Form
	{
		/// <summary>
		/// Reports whether fileName starts with the length-prefixed string "Users" as
		/// BinaryReader.ReadString reads it; a missing file, an unreadable prefix or any other
		/// exception yields false rather than propagating.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStreamHandler = null;
			BinaryReader binReader;
			try
			{
				fileStreamHandler = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				binReader = new BinaryReader(fileStreamHandler);
				if (binReader.ReadString() != "Users")
				{
					fileStreamHandler.Close();
					return false;
				}
				fileStreamHandler.Close();
				// Close the binary stream
			}
			catch (Exception e)
			{
				try
				{
					// fileStreamHandler is still null when the FileStream constructor threw, so
					// Close can fail here; the inner catch keeps that from escaping.
					fileStreamHandler.Close();
				}
				catch (Exception e2)
				{
				}
				return false;
			}
			return true;
		}
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName)
		{
			// Same probe as LoadUsersTest, but only the first eight characters must be "Settings",
			// so a header such as "Settings2" also passes.
			FileStream fileStreamHandler = null;
			BinaryReader binReader;
			string checkString;
			try
			{
				fileStreamHandler = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				binReader = new BinaryReader(fileStreamHandler);
				checkString = binReader.ReadString();
				// A header shorter than eight characters makes Substring throw, and the catch
				// turns that into false.
				if (!(checkString.Substring(0, 8) == "Settings"))
				{
					fileStreamHandler.Close();
					return false;
				}
				fileStreamHandler.Close();
				// Close the binary stream
			}
			catch (Exception e)
			{
				try
				{
					fileStreamHandler.Close();
				}
				catch (Exception e2)
				{
				}
				return false;
			}
			return true;
		}
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool LoadFileSettings()
		{
			return true;
		}
		
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			// mainDirectory is concatenated directly, so it must already end with a path
			// separator; FileMode.Create truncates any existing Ekonomi.bin. Opening sits outside
			// the try, so a failure to create the file propagates to the caller instead of
			// returning false.
			FileStream fileStreamHandler = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binWriter = new BinaryWriter(fileStreamHandler);
			try
			{
				// The flag is stored as its text ("True" or "False") followed by the file name,
				// both as length-prefixed strings; a reader must take them back in this order.
				binWriter.Write((useAdvancedFileSettings).ToString());
				binWriter.Write(fileNameFileSettings);
			}
			catch (Exception e)
			{
				return false;
			}
			fileStreamHandler.Close();
			return true;
		}
		
		/// <summary>
		/// Dots are stripped from extension, so ".pdf" and "pdf" act alike; an empty fileName
		/// returns "" and an empty extension returns fileName unchanged.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions = true)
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
			if (removeOtherExtensions == true)
			{
				// The name is cut at its first dot, not its last: "report.v2.txt" with "pdf" gives
				// "report.pdf", while with removeOtherExtensions off "report.txt" gives
				// "report.txt.pdf".
				int extensionStart = fileName.Length;
				for (int i = 0; i < fileName.Length; i++)
				{
					if (fileName.Substring(i, 1) == ".")
					{
						extensionStart = i;
						break;
					}
				}
				fileName = fileName.Substring(0, extensionStart);
			}
			return (fileName + "." + extension);
		}
		
		// Luhn
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			// After removing "-" and " ", digits are weighted 1, 2, 1, 2 from the rightmost; a
			// product above 9 has 9 subtracted, and the number is valid when the total ends in 0.
			// Example "18": 8×1 + 1×2 = 10, so true. Any other character makes Convert.ToInt16
			// throw and returns false; input empty after stripping sums to 0 and returns true.
			short s = 1;
			int vLenth = strValue.Length;
			short lSum = 0;
			int i;
			short value = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			vLenth = strValue.Length;
			for (i = vLenth; i >= 1; i+= -1)
			{
				try
				{
					value = (short) (Convert.ToInt16(strValue.Substring(i - 1, 1)) * s);
				}
				catch (Exception e)
				{
					return false;
				}
				if (value > 9)
				{
					lSum = (short) (lSum + value - 9);
				}
				else
				{
					lSum = (short) (value + lSum);
				}
				s = (short) (s + 1);
				// Cycles the weight 1 → 2 → 1; reaching 3 resets it to 1.
				s = (short) (s != 3 ? s : 1);
			}
			return Convert.ToString(lSum).EndsWith("0") == true;
		}
		
		
		// Luhn
		private string GetLuhn(string strValue)
		{
			// Computes the digit to append to strValue. Weighting starts at 2 on the rightmost
			// digit because that digit moves one place left once the check digit is appended,
			// which makes the result agree with CheckLuhn. Example "1": 1×2 = 2, check digit 10 −
			// 2 = 8, and "18" passes CheckLuhn. A non-digit returns "E".
			int vLenth = strValue.Length;
			short s = 2;
			short lSum = 0;
			short value = 0;
			string lString;
			short lSub;
			int i;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			vLenth = strValue.Length;
			for (i = vLenth; i >= 1; i+= -1)
			{
				try
				{
					value = (short) (Convert.ToInt16(strValue.Substring(i - 1, 1)) * s);
				}
				catch (Exception e)
				{
					return "E";
				}
				if (value > 9)
				{
					lSum = (short) (lSum + value - 9);
				}
				else
				{
					lSum = (short) (value + lSum);
				}
				s = (short) (s + 1);
				s = (short) (s != 3 ? s : 1);
			}
			lString = Convert.ToString(lSum);
			lString = lString.Substring(lString.Length - 1, 1);
			// Only the last digit of the sum matters; a last digit of 0 gives 10, which is mapped
			// back to 0.
			lSub = (short) (10 - Convert.ToInt16(lString));
			lSub = (short) (lSub != 10 ? lSub : 0);
			return Convert.ToString(lSub);
		}
		// Sort ListView
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			// Insertion sort of all rows by the text in column indexColumn, built in a separate
			// array of new items and then written back. Each source row goes before the first
			// filled slot it ranks ahead of, so equal keys keep their original order. Only texts
			// are copied, so other item properties such as tags, colours, check state or images
			// are not carried over. Comparison work grows with the square of the row count, and
			// indexColumn must exist on every row.
			int i1Ant;
			string strTry1;
			string strTry2;
			string strCurrent;
			ListViewItem[] s;
			int i1;
			int i2;
			int numColumns;
			int numRows;
			bool tryDouble = true;
			bool tryDate = true;
			int failedDouble = 0;
			int failedDate = 0;
			// Placeholder text marking a slot in s that has not been filled yet.
			string divider = "%&";
			numRows = listView.Items.Count;
			if (numRows < 1)
			{
				return;
			}
			numColumns = (short) listView.Items[0].SubItems.Count;
			// Turning off the control's own sorting keeps it from reordering the rows as they are
			// re-added below.
			listView.Sorting = SortOrder.None;
			this.Cursor = Cursors.WaitCursor;
			s = new ListViewItem[numRows];
			for (i1 = 0; i1 < numRows; i1++)
			{
				// A new item starts with one subitem (its Text), so each slot ends up with
				// numColumns + 1 subitems; CloneListViewItem relies on this by copying one fewer
				// than the target holds.
				s[i1] = new ListViewItem();
				s[i1].Text = divider;
				for (i2 = 0; i2 < numColumns; i2++)
				{
					s[i1].SubItems.Add(divider);
				}
			}
			for (i1 = 0; i1 < numRows; i1++)
			{
				for (i2 = 0; i2 < numRows; i2++)
				{
					if (ascending == true)
					{
						strTry1 = listView.Items[i1].SubItems[indexColumn].Text;
						strTry2 = s[i2].SubItems[indexColumn].Text;
					}
					else
					{
						strTry2 = listView.Items[i1].SubItems[indexColumn].Text;
						strTry1 = s[i2].SubItems[indexColumn].Text;
					}
					strCurrent = s[i2].SubItems[indexColumn].Text;
					if (tryDouble == true)
					{
						try
						{
							// Both values are normalized to the current decimal separator, for
							// the probe and for the comparison.
							if (strDecimal == ".")
							{
								strTry1 = strTry1.Replace(",", ".");
								strTry2 = strTry2.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								strTry1 = strTry1.Replace(".", ",");
								strTry2 = strTry2.Replace(".", ",");
							}
							// Only at i2 == 0, once per source row, is the source text (strTry1
							// ascending, strTry2 descending) test-parsed; the third failure
							// switches numeric comparison off for all later rows, so a column with
							// one or two non-numbers still sorts numerically.
							if (i2 == 0)
								Convert.ToDouble(ascending ? strTry1 : strTry2);
						}
						catch (Exception e)
						{
							failedDouble = failedDouble + 1;
							tryDouble = failedDouble <= 2 ? tryDouble : false;
						}
					}
					// Same three-strike probe for dates, also on the source text once per row.
					if (tryDate == true && i2 == 0)
					{
						try
						{
							DateTime tempVar2 = Convert.ToDateTime(ascending ? strTry1 : strTry2);
						}
						catch (Exception e)
						{
							failedDate = failedDate + 1;
							tryDate = failedDate <= 2 ? tryDate : false;
						}
					}
					// A filled slot that ranks after the source row is displaced: slots from it to
					// the end shift down one, dropping the last slot, which is still empty because
					// only i1 rows have been placed so far.
					if (CompareStrings(strTry1, strTry2, tryDouble, tryDate) < 0 && strCurrent != divider)
					{
						i1Ant = numRows - 1;
						while (i1Ant > i2)
						{
							CloneListViewItem(s[i1Ant], s[i1Ant - 1]);
							i1Ant = i1Ant - 1;
						}
						CloneListViewItem(s[i2], listView.Items[i1]);
						// Assigning past the end leaves the inner loop once the row is placed.
						i2 = numRows + 1;
					}
					else if (strCurrent == divider)
					{
						// Reaching the first empty slot means the row ranks after every placed
						// row, so it lands at the end of the filled part.
						CloneListViewItem(s[i2], listView.Items[i1]);
						i2 = numRows + 1;
					}
				}
			}
			listView.Items.Clear();
			for (i1 = 0; i1 <= numRows - 1; i1++)
			{
				listView.Items.Add(s[i1]);
			}
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Copies item2's texts into item1. Subitem 0 is the item's Text, and the loop stops one
		/// short of item1's count because slots built in SortListView carry one extra subitem. Any
		/// exception, such as item2 having fewer subitems, is swallowed and leaves the remaining
		/// texts as they were.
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
			catch (Exception e)
			{
			}
		}
		// ***
		
		
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
		{
			// Numbers are tried first. If a number parse fails, dates are tried next when tryDate is set,
			// then text.
			if (tryDouble == true)
			{
				// Numbers and dates return -1, 0 or 1; text goes to string.Compare under the
				// current culture. Example: "10" against "9" gives 1 as numbers, whereas as text
				// "10" sorts first. A pair where only one side parses falls through to the next
				// kind.
				try
				{
					double value1 = Convert.ToDouble(string1);
					double value2 = Convert.ToDouble(string2);
					if (value1 < value2)
					{
						return -1;
					}
					else if (value1 > value2)
					{
						return 1;
					}
					else
					{
						return 0;
					}
				}
				catch (Exception e)
				{
				}
			}
			if (tryDate == true)
			{
				try
				{
					DateTime datum1 = Convert.ToDateTime(string1);
					DateTime datum2 = Convert.ToDateTime(string2);
					if (datum1 < datum2)
					{
						return -1;
					}
					else if (datum1 > datum2)
					{
						return 1;
					}
					else
					{
						return 0;
					}
				}
				catch (Exception e)
				{
				}
			}
			return (short) string.Compare(string1, string2);
		}
		// *****
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			// Dates are never tried here: numbers, then text.
			return CompareStrings(string1, string2, tryDouble, false);
		}
		// *****
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			// Tests strCheck against patterns separated by ";" or "|". A pattern without "%" must
			// equal the trimmed strCheck exactly; "x%" is a prefix, "%x" a suffix, "%x%" a
			// substring, and "%" alone matches anything. Matching is case-sensitive, patterns are
			// trimmed and empty ones skipped. Example: "Bill 104" against "x | %10%" is true
			// through the substring rule. Blank input on either side gives false.
			string[] subStrings;
			int i;
			int j;
			short bookmark;
			int numStrings = 1;
			short index;
			
			if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
			{
				return false;
			}
			strCheck = strCheck.Trim();
			// The count stops before the last character, so a trailing separator adds no pattern.
			for (j = 0; j < strSubStrings.Length - 1; j++)
			{
				if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
				{
					numStrings = numStrings + 1;
				}
			}
			subStrings = new string[numStrings];
			for (j = 0; j <= subStrings.Length - 1; j++)
			{
				subStrings[j] = "";
			}
			index = 0;
			bookmark = 0;
			// The appended ";;" guarantees a separator after the final pattern, so the split loop
			// closes it off; the loop stops once the array is full.
			strSubStrings = strSubStrings + ";;";
			for (j = 0; j < strSubStrings.Length - 1; j++)
			{
				if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
				{
					subStrings[index] = strSubStrings.Substring(bookmark, j - bookmark).Trim();
					bookmark = (short) (j + 1);
					index = (short) (index + 1);
					if (index == subStrings.Length)
					{
						break;
					}
				}
			}
			for (i = 0; i <= subStrings.Length - 1; i++)
			{
				if (subStrings[i] == "%")
				{
					return true;
				}
				// A pattern whose text without "%" is longer than strCheck cannot match and is
				// skipped.
				if (subStrings[i].Replace("%", "").Length > 0 && subStrings[i].Replace("%", "").Length <= strCheck.Length)
				{
					if (!subStrings[i].Contains("%") && subStrings[i] == strCheck)
					{
						return true;
					}
					if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%" && subStrings[i].Substring(0, 1) == "%")
					{
						// "%string%"
						subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);
						if (strCheck.Contains(subStrings[i]) || strCheck == subStrings[i])
						{
							return true;
						}
					}
					else if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%")
					{
						// "string%"
						subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);
						if (subStrings[i].Length <= strCheck.Length)
						{
							string compareString = subStrings[i];
							if (strCheck.Substring(0, compareString.Length) == compareString)
							{
								return true;
							}
						}
					}
					else if (subStrings[i].Substring(0, 1) == "%")
					{
						// "%string"
						subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 1);
						if (subStrings[i].Length <= strCheck.Length)
						{
							string compareString = subStrings[i];
							if (strCheck.Substring(strCheck.Length - subStrings[i].Length, compareString.Length) == compareString)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		// ***
		
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// With ocrUse off the reference is "0". Otherwise customerNumber, billNumber and
			// organisationNumber are joined in the positions 1, 2, 3 given by their order fields;
			// one with any other order value is left out, and equal orders keep customer, bill,
			// organisation sequence.
			if (!ocrUse)
			{
				return "0";
			}
			string temp = "";
			if (ocrCustomerNumberOrder == 1)
			{
				temp = temp + customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				temp = temp + billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				temp = temp + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				temp = temp + customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				temp = temp + billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				temp = temp + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				temp = temp + customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				temp = temp + billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				temp = temp + organisationNumber;
			}
			// Determine the length of temp
			short length;
			// Padding takes as much of fillOcrNumber as needed toward minimumOcrNumber, then zeros
			// for any remainder; the result is then cut to maximumOcrNumber.
			if (temp.Length < minimumOcrNumber)
			{
				length = (short) (minimumOcrNumber - temp.Length);
				if (length > fillOcrNumber.Length)
				{
					length = (short) fillOcrNumber.Length;
				}
				temp = temp + fillOcrNumber.Substring(0, length);
			}
			if (temp.Length < minimumOcrNumber)
			{
				string fill = "0000000000000000000000000000000000000000";
				temp = temp + fill.Substring(0, minimumOcrNumber - temp.Length);
			}
			short length2 = (short) (maximumOcrNumber);
			if (temp.Length > length2)
			{
				temp = temp.Substring(0, length2);
			}
			// Create luhn number of the length
			string lString = Convert.ToString(temp.Length);
			if (lString.Length > 1)
			{
				lString = lString.Substring(1, 1);
			}
			temp = temp.Substring(0, temp.Length - 2);
			temp = temp + lString;
			// Return the OCR-number
			return temp + GetLuhn(temp);
		}
		// ***
		
		private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
		{
			// "'" and "*" are removed from any path; with fileName set, ":", "\", "/", "?", quote,
			// "<", ">" and "|" go as well, so a full path keeps its separators and drive colon
			// only when fileName is false.
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == true)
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
		// ***
		
		// Check for valid path
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
		{
			// An existing directory returns true at once. With createPath the user is asked, and
			// true comes only after Yes and a successful CreateDirectory; otherwise the path is
			// reported as invalid. Messages follow selectedLanguage, with a fallback text for any
			// other value; No returns false silently, while a failed creation or the invalid case
			// shows a message first.
			string text;
			if (Directory.Exists(path))
			{
				return true;
			}
			else if (createPath == true)
			{
				if (selectedLanguage == "en")
				{
					text = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					text = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					text = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					text = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					text = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(
					this, 
					text, 
					GetMessageTitle(text), 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				else
				{
					try
					{
						Directory.CreateDirectory(path);
						return true;
					}
					catch (Exception e)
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
						MessageBox.Show(
							text, 
							GetMessageTitle(text), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Asterisk);
						return false;
					}
				}
			}
			else
			{
				if (selectedLanguage == "en")
				{
					text = "The path is invalid.";
				}
				else if (selectedLanguage == "no")
				{
					text = "Filbanen er ugyldig.";
				}
				else if (selectedLanguage == "de")
				{
					text = "Filstien er ugyldig.";
				}
				else if (selectedLanguage == "fi")
				{
					text = "Polku on virheellinen.";
				}
				else
				{
					text = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(
					text, 
					GetMessageTitle(text), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk);
				return false;
			}
		}
		// ***
		
		// Create path if it does not exist 
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CreatePath(string path)
		{
			// Silent counterpart of ValidPath: true when the directory exists or could be created,
			// false on any error, with no prompt.
			if (Directory.Exists(path))
			{
				return true;
			}
			else
			{
				try
				{
					Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception e)
				{
					return false;
				}
			}
		}
		// ***
		// Sort ComboBox method
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			// Same placeholder insertion sort as SortListView, applied to item texts and ranked by
			// numbers, then text. Items are written back as their ToString() strings, so objects
			// of other types are replaced by their text.
			int i;
			int i1;
			int numRows;
			string strTry1;
			string strTry2;
			string strCurrent;
			string[] stringArray;
			int index;
			int indexAnt;
			bool tryDouble = true;
			bool tryDate = true;
			int failedDouble = 0;
			int failedDate = 0;
			string divider = "%&";
			
			numRows = comboBox.Items.Count;
			if (numRows < 1)
			{
				return;
			}
			stringArray = new string[numRows];
			for (index = 0; index <= numRows - 1; index++)
			{
				stringArray[index] = divider;
			}
			for (i = 0; i <= numRows - 1; i++)
			{
				for (i1 = 0; i1 <= numRows - 1; i1++)
				{
					if (ascending == true)
					{
						strTry1 = comboBox.Items[i].ToString();
						strTry2 = stringArray[i1];
					}
					else
					{
						strTry2 = comboBox.Items[i].ToString();
						strTry1 = stringArray[i1];
					}
					strCurrent = stringArray[i1];
					if (tryDouble == true)
					{
						try
						{
							if (strDecimal == ".")
							{
								strTry1 = strTry1.Replace(",", ".");
								strTry2 = strTry2.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								strTry1 = strTry1.Replace(".", ",");
								strTry2 = strTry2.Replace(".", ",");
							}
							if (i1 == 0)
								Convert.ToDouble(ascending ? strTry1 : strTry2);
						}
						catch (Exception e)
						{
							failedDouble = failedDouble + 1;
							tryDouble = failedDouble <= 2 ? tryDouble : false;
						}
					}
					if (tryDate == true)
					{
						try
						{
							DateTime tempVar2 = Convert.ToDateTime(strTry1);
						}
						catch (Exception e)
						{
							failedDate = failedDate + 1;
							tryDate = failedDate <= 2 ? tryDate : false;
						}
					}
					if (CompareStrings(strTry1, strTry2, tryDouble) < 0 && strCurrent != divider)
					{
						indexAnt = numRows - 1;
						while (indexAnt > i1)
						{
							stringArray[indexAnt] = stringArray[indexAnt - 1];
							indexAnt = indexAnt - 1;
						}
						stringArray[i1] = comboBox.Items[i].ToString();
						i1 = numRows + 1;
					}
					else if (strCurrent == divider)
					{
						stringArray[i1] = comboBox.Items[i].ToString();
						i1 = numRows + 1;
					}
				}
			}
			comboBox.Items.Clear();
			for (index = 0; index <= numRows - 1; index++)
			{
				comboBox.Items.Add(stringArray[index]);
			}
		}
		// Number of words
		private int CountWords(string phrase, string divider)
		{
			// Counts single-character occurrences of divider after trimming and adds one, so
			// "a,,b" with "," gives 3 because empty words count, and an empty phrase gives 1.
			int i;
			int length;
			short words;
			phrase = phrase.Trim();
			length = phrase.Length;
			words = (short) (0);
			for (i = (int) (0); i <= length - 1; i++)
			{
				if (phrase.Substring(i, 1) == divider)
				{
					words = (short) (words + 1);
				}
			}
			return words + 1;
		}
		// ***
		// Number of words
		private int CountWords(string phrase)
		{
			// Space-separated count with the same plus-one rule, except an empty phrase gives 0;
			// every space counts, so "a  b" gives 3.
			int i;
			int length;
			short words;
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			length = phrase.Length;
			words = (short) (0);
			for (i = (int) (0); i <= length - 1; i++)
			{
				if (phrase.Substring(i, 1) == " ")
				{
					words = (short) (words + 1);
				}
			}
			return words + 1;
		}
		// ***
		// Get a string with just a word
		private string[] GetWords(string phrase, string divider)
		{
			// Splits on divider and trims each piece; empty pieces between adjacent dividers are
			// kept and the array holds CountWords(phrase, divider) entries. Example: "a, b,c" with
			// "," gives "a", "b", "c"; an empty phrase gives a single "".
			string[] words;
			int index;
			int indexAnt;
			int word;
			int j;
			short numWords;
			phrase = phrase.Trim();
			numWords = (short) (CountWords(phrase, divider));
			if (numWords == 0)
			{
				string[] returnArray = new string[1];
				returnArray[0] = "";
				return returnArray;
			}
			words = new string[numWords];
			for (j = (int) (0); j <= words.Length - 1; j++)
			{
				words[j] = "";
			}
			index = (int) (-1);
			indexAnt = (int) (0);
			word = (int) (0);
			for (j = (int) (0); j <= phrase.Length - 1; j++)
			{
				// index counts the characters since the previous divider, so Substring(indexAnt,
				// index) is the text up to, not including, the divider at j.
				index = (int) (index + 1);
				if (phrase.Substring(j, 1).Contains(divider))
				{
					if (index >= 0)
					{
						words[word] = phrase.Substring(indexAnt, index);
						words[word] = words[word].Trim();
						word = (int) (word + 1);
					}
					if (word == CountWords(phrase, divider))
					{
						return words;
					}
					indexAnt = j + 1;
					index = (int) (-1);
				}
			}
			if (phrase.Length > 0)
			{
				words[word] = phrase.Substring(indexAnt, index + 1).Trim();
			}
			return words;
		}
		// Get a string with just a word
		private string[] GetWords(string phrase)
		{
			// Splits on spaces; runs of spaces produce no empty words, and the array sized by
			// CountWords, which counts every space, is trimmed to the words found. Example: "a  b"
			// gives "a", "b"; an empty phrase gives an empty array. The loop starts at 1 because a
			// trimmed phrase cannot begin with a space.
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			string[] words = new string[CountWords(phrase)];
			int index = (int) (0);
			int indexAnt = (int) (0);
			int word;
			int j;
			word = (int) (0);
			for (j = (int) (1); j <= phrase.Length - 1; j++)
			{
				index = (int) (index + 1);
				if (phrase.Substring(j, 1).Contains(" "))
				{
					// After a space index restarts at -1, so an immediately following space leaves
					// it at 0 and nothing is stored.
					if (index != 0)
					{
						words[word] = phrase.Substring(indexAnt, index);
						word = (int) (word + 1);
					}
					if (word == CountWords(phrase))
					{
						return words;
					}
					indexAnt = j + 1;
					index = (int) (-1);
				}
			}
			words[word] = phrase.Substring(indexAnt, index + 1);
			Array.Resize(ref words, word + 1);
			return words;
		}
		
		// Convert short to UserAccess
		private UserAccess ConvertToUserAccess(short i)
		{
			// Maps stored codes 0, 1 and 2 to UserAccess; any other value shows an error box and
			// falls back to None.
			switch (i)
			{
				case (short) 0:
				{
					return UserAccess.None;
				}
				case (short) 1:
				{
					return UserAccess.Limited;
				}
				case (short) 2:
				{
					return UserAccess.Full;
				}
			}
			MessageBox.Show(
				"The value of UserAccess could not be found.", 
				"Error", 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Hand);
			return UserAccess.None;
		}
		// ***
		// Number of server strings
		private int CountServerStrings(string phrase)
		{
			// Counts ";" separators plus one; "a;b" gives 2.
			int i;
			int length;
			short strings;
			phrase = phrase.Trim();
			length = phrase.Length;
			strings = (short) (0);
			for (i = (int) (0); i <= length - 1; i++)
			{
				if (phrase.Substring(i, 1) == ";")
				{
					strings = (short) (strings + 1);
				}
			}
			return strings + 1;
		}
		// ***
		// Get an array of server strings
		private string[] GetServerStringArray(string phrase)
		{
			// Splits a ";"-separated list into trimmed entries; unlike GetWords(phrase), adjacent
			// separators keep an empty entry, so "a; b;;c" gives "a", "b", "", "c", and a trailing
			// ";" adds a final "". An empty phrase gives an empty array.
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			string[] strings = new string[CountServerStrings(phrase)];
			int index = (int) (0);
			int indexAnt = (int) (0);
			int strings2;
			int j;
			strings2 = (short) (0);
			for (j = (int) (1); j <= phrase.Length - 1; j++)
			{
				index = (int) (index + 1);
				if (phrase.Substring(j, 1).Contains(";"))
				{
					if (index >= 0)
					{
						strings[strings2] = phrase.Substring(indexAnt, index);
						strings[strings2] = strings[strings2].Trim();
						strings2 = (int) (strings2 + 1);
					}
					if (strings2 == CountServerStrings(phrase))
					{
						return strings;
					}
					indexAnt = j + 1;
					index = (int) (-1);
				}
			}
			strings[strings2] = phrase.Substring(indexAnt, index + 1).Trim();
			return strings;
		}
		// ***
	}
}
