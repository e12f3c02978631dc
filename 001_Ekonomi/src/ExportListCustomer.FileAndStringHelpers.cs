/*
 * Helpers for a Windows Forms form. They check that a binary file starts with a given header
 * string, write a settings file, adjust file names and paths, and ask before creating a folder.
 * They also compute and check Luhn digits, build OCR references from them, sort ListView rows and
 * ComboBox entries, match text against wildcard patterns, and split text into parts. The methods
 * read form fields that are set outside them: strDecimal for number parsing while sorting,
 * selectedLanguage for message texts, mainDirectory for the settings file, and the ocr fields for
 * the reference layout. CreateOCR depends on GetLuhn, and both sort methods depend on
 * CompareStrings.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Design;
using System.Management;
using System.Management.Instrumentation;
using System.Runtime.CompilerServices;
using ZXing;
using ZXing.QrCode.Internal;
using BarcodeLib;
using System.Drawing.Imaging;

namespace Ekonomi
{
    public partial class ExportListCustomer : Form
    {
		/// <summary>
		/// Opens the file read-only and reads its first length-prefixed string with BinaryReader,
		/// returning true only when that string is exactly "Users". A missing, locked or too-short
		/// file throws and ends in false. The inner try absorbs a failure of Close, including when
		/// the stream was never opened.
		/// </summary>
		private bool LoadUsersTest(string fileName)	//Gets the name of the file
		{
			FileStream inFile = null;
			try
			{
				inFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);

				BinaryReader inStream = new BinaryReader(inFile);
				string s = inStream.ReadString();
				if (s != "Users")
				{
					inFile.Close();
					return false;
				}
				inFile.Close();
			}
			catch (Exception)
			{
				try
				{
					inFile.Close();
				}
				catch (Exception)
				{ }
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same check as LoadUsersTest, except that only the first 8 characters must read
		/// "Settings", so a header with more text after it passes. A first string shorter than 8
		/// characters throws in Substring and gives false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)	//Gets the name of the file
		{
			FileStream inFile = null;
			try
			{
				inFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);

				BinaryReader inStream = new BinaryReader(inFile);

				string s = inStream.ReadString().Substring(0, 8);
				if (s != "Settings")
				{
					inFile.Close();
					return false;
				}

				inFile.Close();
			}
			catch (Exception)
			{
				try
				{
					inFile.Close();
				}
				catch (Exception)
				{ }
				return false;
			}
			return true;
		}

		private bool LoadFileSettings()
		{
			return true;
		}

		private bool SaveFileSettings()
		{
			// FileMode.Create replaces any earlier Ekonomi.bin. Both values are written as
			// length-prefixed strings, the flag as the text "True" or "False", so a reader must
			// take two strings in this order.
			FileStream outFile = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter outStream = new BinaryWriter(outFile);
			try
			{
				bool t = useAdvancedFileSettings;
				outStream.Write(t.ToString());
				outStream.Write(fileNameFileSettings);
			}
			catch (Exception)
			{
				return false;
			}
			outFile.Close();
			return true;
		}

		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)	//Changes the extension to the specified one. If removeOtherExtensions is set, everything from the first dot is removed first.
		{
			if (String.IsNullOrEmpty(fileName)) return "";
			if (String.IsNullOrEmpty(extension)) return fileName;

			// Every dot is removed from the extension, so ".csv" and "csv" give the same result.
			extension = extension.Replace(".", "");

			// Example: ("report.old.txt", "csv", true) cuts at the first dot to "report" and
			// returns "report.csv". With false the result is "report.old.txt.csv".
			if (removeOtherExtensions == true)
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

		bool CheckLuhn(string strValue)	// returns true if the Luhn checksum is correct.
		{
			int iLen = strValue.Length;
			short iW;
			short iTotal = 0;
			int i;
			short prod = 0;

			// Weights alternate 1, 2, 1, 2 starting from the rightmost character, so the check
			// digit itself takes weight 1.
			iW = 1;

			// Dashes and spaces are removed first, so grouped input such as "1234-5678" is checked
			// as one digit string.
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			iLen = strValue.Length;

			for (i = iLen; i > 0; i--)
			{
				try
				{
					// Any remaining character that is not a digit makes Convert.ToInt16 throw, and
					// the value is reported invalid.
					prod = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * iW);
				}
				catch (Exception)
				{
					return false;
				}
				// A product above 9 adds its digit sum, e.g. 8 * 2 = 16 adds 16 - 9 = 7.
				if (prod > 9)
				{
					iTotal = (short)((iTotal + prod) - 9);
				}
				else
				{
					iTotal = (short)(prod + iTotal);
				}
				iW = (short)(iW + 1);
				if (iW == 3)
				{
					iW = 1;
				}
			}
			// The total must end in 0. Example "18": 8 * 1 = 8 and 1 * 2 = 2 give a total of 10,
			// so it is valid. An empty string gives a total of 0 and passes.
			if (Convert.ToString(iTotal).EndsWith("0")) return true; else return false;
		}

		string GetLuhn(string strValue)	// Calculates the Luhn checksum
		{
			int iLen = strValue.Length;
			short iW;
			short iTotal = 0, iCheck, iDigit;
			int i;
			string strCalc;
			short prod = 0;

			// Weights start at 2 because the returned digit will be appended on the right with
			// weight 1, which moves every existing digit one place over.
			iW = 2;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			iLen = strValue.Length;

			for (i = iLen; i > 0; i--)
			{
				try
				{
					prod = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * iW);
				}
				catch (Exception)
				{
					// A non-digit yields "E" in place of a digit.
					return "E";
				}
				if (prod > 9)
				{
					iTotal = (short)((iTotal + prod) - 9);
				}
				else
				{
					iTotal = (short)(prod + iTotal);
				}
				iW = (short)(iW + 1);
				if (iW == 3)
				{
					iW = 1;
				}
			}
			// The check digit is 10 minus the last digit of the total, with 10 mapped to 0.
			// Example "1": 1 * 2 = 2, so the check digit is 8, and "18" passes CheckLuhn.
			strCalc = Convert.ToString(iTotal);
			iDigit = Convert.ToInt16(strCalc.Substring(strCalc.Length - 1, 1));
			iCheck = (short)(10 - Convert.ToInt16(iDigit));
			iCheck = (short)((iCheck == 10) ? 0 : iCheck);

			return Convert.ToString(iCheck);
		}

		/// <summary>
		/// Rebuilds the list sorted on indexColumn. Each row in turn is inserted into a separate
		/// array, either before the first occupant it should precede or into the first free slot,
		/// and later occupants move one place down. Rows that compare equal keep their original
		/// order. The work grows with the square of the row count.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			int i;
			ListViewItem[] items;
			int lc = listView.Items.Count;

			if (lc >= 1)
			{
				string strCompare;

				int count1;

				int j;
				string lv2;
				bool isDouble;
				bool isDate;
				int popError = 0;
				int popError2 = 0;

				// Placeholder rows are sized from the subitem count of the first row.
				short col = (short)listView.Items[0].SubItems.Count;

				isDouble = true;
				isDate = true;

				// Sorting is switched off so the control does not reorder the rows by text when
				// they are added back at the end.
				listView.Sorting = System.Windows.Forms.SortOrder.None;

				Cursor = Cursors.WaitCursor;

				// Marker text for a free slot. A slot that still holds it is filled without any
				// comparison.
				string None = "%&";

				items = new ListViewItem[lc];

				for (j = 0; j < lc; j++)
				{
					// Each placeholder gets col added subitems on top of the one a new
					// ListViewItem already has, so it holds col + 1. CloneListViewItem copies
					// Count - 1 of them, which is exactly the col subitems of a row sized like the
					// first row.
					items[j] = new ListViewItem();
					items[j].Text = None;
					for (uint ui = (uint)col; ui > 0; ui--)
					{
						items[j].SubItems.Add(None);
					}
				}

				count1 = 0;
				popError = 0;
				popError2 = 0;

				for (count1 = 0; count1 < lc; count1++)
				{
					for (i = 0; i < lc; i++)
					{
						// For descending order the roles swap: the row being placed becomes the
						// second argument, so it goes before the first occupant that compares
						// smaller than it.
						if (ascending == true)
						{
							strCompare = listView.Items[count1].SubItems[indexColumn].Text;
							lv2 = items[i].SubItems[indexColumn].Text;
						}
						else
						{
							lv2 = listView.Items[count1].SubItems[indexColumn].Text;
							strCompare = items[i].SubItems[indexColumn].Text;
						}
						string item2 = items[i].SubItems[indexColumn].Text;

						// Number comparison stays on while no more than two placed rows have
						// failed to parse; the third failure turns it off for all later
						// comparisons. Only the row being placed is test-parsed, once per row when
						// i is 0.
						if (isDouble == true)
						{
							try
							{
								// strCompare and lv2 are normalised to the current decimal separator.
								if (strDecimal == ".")
								{
									strCompare = strCompare.Replace(",", ".");
									lv2 = lv2.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									strCompare = strCompare.Replace(".", ",");
									lv2 = lv2.Replace(".", ",");
								}
								if (i == 0)
									Convert.ToDouble(ascending ? strCompare : lv2);
							}
							catch (Exception)
							{
								popError++;
								if (popError > 2) isDouble = false;
							}
						}
						// Dates are detected the same way: a test parse once per placed row, with
						// the third failure ending date comparison.
						if (isDate == true && i == 0)
						{
							try
							{
								DateTime tmp = Convert.ToDateTime(ascending ? strCompare : lv2);
							}
							catch (Exception)
							{
								popError2++;
								if (popError2 > 2) isDate = false;
							}
						}

						// Texts are copied backwards from the last slot down to i, then the row
						// goes into slot i. Setting i past lc ends the scan for this row.
						if (CompareStrings(strCompare, lv2, isDouble, isDate) < 0 && item2 != None)
						{
							for (j = lc - 1; j > i; j--)
							{
								CloneListViewItem(items[j], items[j - 1]);
							}
							CloneListViewItem(items[i], listView.Items[count1]);
							i = lc + 1;
						}
						else if (item2 == None)
						{
							CloneListViewItem(items[i], listView.Items[count1]);
							i = lc + 1;
						}
					}
				}

				// The rebuilt rows are new ListViewItem objects that carry only texts, so no other
				// property of the original rows survives.
				listView.Items.Clear();
				for (j = 0; j < lc; j++)
				{
					listView.Items.Add(items[j]);
				}
				Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// Copies Text and the subitem texts from item2 into item1, stopping one short of item1's
		/// subitem count. If the source has fewer subitems, the copy throws at the first missing
		/// one; the exception is absorbed and the rest of item1 keeps its old texts.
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
			{ }
		}
		/// <summary>
		/// Compares as numbers when tryDouble is set and both strings parse, otherwise as dates
		/// when tryDate is set and both parse, otherwise with String.Compare. Example "10" against
		/// "9": 1 as numbers, but -1 as text. Parsing uses the current culture, which is why the
		/// sort methods first align decimal separators with strDecimal.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			if (tryDouble == true)
			{
				try
				{
					double num1 = Convert.ToDouble(string1);
					double num2 = Convert.ToDouble(string2);

					if (num1 < num2) return -1;
					if (num1 > num2) return 1;
					return 0;
				}
				catch (Exception)
				{
					// If a number parse fails, dates are tried next when tryDate is set, then text.
				}
			}
			if (tryDate == true)
			{
				try
				{
					DateTime num1 = Convert.ToDateTime(string1);
					DateTime num2 = Convert.ToDateTime(string2);

					if (num1 < num2) return -1;
					if (num1 > num2) return 1;
					return 0;
				}
				catch (Exception)
				{ }
			}

			return (short)String.Compare(string1, string2);
		}
		/// <summary>
		/// Never tries dates, so strings are compared only as numbers or as text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Tests the trimmed strCheck against patterns split on ';' or '|', each pattern trimmed.
		/// "%" matches any text; "abc" must equal strCheck, "abc%" must start it, "%abc" must end
		/// it and "%abc%" must occur in it. Matching is case-sensitive, and a pattern with '%' only
		/// inside, such as "a%b", matches nothing. Example: "AB%|%99" matches "AB1299" on the first
		/// pattern. Blank input on either side returns false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!String.IsNullOrEmpty(strSubStrings.Trim()) && !String.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();

				// The last character is not counted, so a trailing separator adds no empty slot:
				// "a;b" gives 2 slots and "a;" gives 1.
				int dividerCount = 1;
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						dividerCount++;
					}
				}

				string[] sub = new string[dividerCount];
				for (int i = 0; i < sub.Length; i++)
				{
					sub[i] = "";
				}

				short count = 0, max = 0;
				// The appended separators close the last pattern so the split loop stores it. The
				// loop stops once every slot is filled.
				strSubStrings += ";;";
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						sub[count] = strSubStrings.Substring(max, i - max).Trim();
						max = (short)(i + 1);
						count++;
						if (count == sub.Length) break;
					}
				}
				for (int i = 0; i < sub.Length; i++)
				{
					if (sub[i] == "%") return true;
					// Patterns whose text without '%' is empty or longer than strCheck are
					// skipped.
					if (sub[i].Replace("%", "").Length > 0 && sub[i].Replace("%", "").Length <= strCheck.Length)
					{
						if (!sub[i].Contains("%") && sub[i] == strCheck)		//Matches check character by character
						{
							return true;
						}
						else if (sub[i].Substring(sub[i].Length - 1, 1) == "%" && sub[i].Substring(0, 1) == "%")	//Contains it.
						{
							sub[i] = sub[i].Substring(1, sub[i].Length - 2);										//Removes the two search characters
							if (strCheck.Contains(sub[i]) || strCheck == sub[i])										//Checks if it contains it
							{
								return true;
							}
						}
						else if (sub[i].Substring(sub[i].Length - 1, 1) == "%")										//Begins with it.
						{
							sub[i] = sub[i].Substring(0, sub[i].Length - 1);										//Removes the search character
							if (sub[i].Length <= strCheck.Length)													//Checks the length
							{
								string sub2 = sub[i];
								if (strCheck.Substring(0, sub2.Length) == sub2)										//Matches check character by character
								{
									return true;
								}
							}
						}
						else if (sub[i].Substring(0, 1) == "%")														//Ends with it.
						{
							sub[i] = sub[i].Substring(1, sub[i].Length - 1);										//Removes the search character
							if (sub[i].Length <= strCheck.Length)													//Checks the length
							{
								string sub2 = sub[i];
								if (strCheck.Substring(strCheck.Length - sub[i].Length, sub2.Length) == sub2)		//Matches check character by character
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
		/// Returns "0" when OCR is off. Otherwise the fields are joined by their order positions 1,
		/// 2 and 3; a field with any other position is left out, and fields sharing a position
		/// follow customer, bill, organisation order. Example: customer "123" at 1, bill "45" at 2,
		/// minimum 8, maximum 25 and fill "9999" give "00123459". The length digit is 8, which
		/// makes "1234598", and its Luhn digit 9 gives "12345989".
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (ocrUse == false) return "0";

			// Two places are held at the front for the length digit and the check digit, so the
			// padding and the cut below count them.
			string strRet = "00";
			if (ocrCustomerNumberOrder == 1) strRet = strRet + customerNumber;
			if (ocrBillNumberOrder == 1) strRet = strRet + billNumber;
			if (ocrOrganisationNumberOrder == 1) strRet = strRet + organisationNumber;

			if (ocrCustomerNumberOrder == 2) strRet = strRet + customerNumber;
			if (ocrBillNumberOrder == 2) strRet = strRet + billNumber;
			if (ocrOrganisationNumberOrder == 2) strRet = strRet + organisationNumber;

			if (ocrCustomerNumberOrder == 3) strRet = strRet + customerNumber;
			if (ocrBillNumberOrder == 3) strRet = strRet + billNumber;
			if (ocrOrganisationNumberOrder == 3) strRet = strRet + organisationNumber;

			// Padding first takes as much of fillOcrNumber as needed, then zeros from a
			// 40-character string. Any shortfall left after the fill must be 40 or less, or
			// Substring throws.
			if (strRet.Length < minimumOcrNumber)
			{
				short max = (short)(minimumOcrNumber - strRet.Length);
				if (max > fillOcrNumber.Length) max = (short)(fillOcrNumber.Length);
				strRet = strRet + fillOcrNumber.Substring(0, max);
			}
			if (strRet.Length < minimumOcrNumber)
			{
				string none = "0000000000000000000000000000000000000000";
				strRet = strRet + none.Substring(0, minimumOcrNumber - strRet.Length);
			}
			{
				// The cut to maximumOcrNumber counts the two held places, so the finished
				// reference never exceeds the maximum.
				short i = maximumOcrNumber;
				if (strRet.Length > i)
				{
					strRet = strRet.Substring(0, i);
				}
			}

			// The length digit is the last digit of the length when the length has two digits,
			// e.g. length 12 gives "2", length 7 gives "7". The length counted here includes the
			// length digit and the check digit added below.
			string ending = Convert.ToString(strRet.Length);
			if (ending.Length > 1) ending = ending.Substring(1, 1);

			// The two places held at the front give way to the length digit and the check digit at
			// the end, so the reference keeps the length reached above and none of its own digits
			// is lost.
			strRet = strRet.Substring(2);
			strRet = strRet + ending;

			return strRet + GetLuhn(strRet);
		}
		/// <summary>
		/// Always strips ' and *. When fileName is true, separators and the other listed characters
		/// are removed as well, so "a/b:c?.txt" becomes "abc.txt". When it is false, '\', '/' and
		/// ':' stay, so a path with folders survives.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			const bool allowSubDirectories = true;

			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == allowSubDirectories)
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
		/// Returns true at once for an existing directory. With createPath set, it asks in
		/// selectedLanguage and creates the directory on Yes; any language code other than the four
		/// tested uses the last text. No returns false without a message, and a failed create warns
		/// and returns false. Without createPath it only warns and returns false.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			if (Directory.Exists(path))
			{
				return true;
			}

			string warningMessage;
			string tempMessage = "";
			if (createPath == true)
			{
				if (selectedLanguage == "en")		tempMessage = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
				else if (selectedLanguage == "no")	tempMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				else if (selectedLanguage == "de")	tempMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				else if (selectedLanguage == "fi")	tempMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				else								tempMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				if (MessageBox.Show(this, tempMessage, GetMessageTitle(tempMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
					if (selectedLanguage == "en")		warningMessage = "Could not create directory.";
					else if (selectedLanguage == "no")	warningMessage = "Kunne ikke opprette mappen.";
					else if (selectedLanguage == "de")	warningMessage = "Kunne ikke oprette mappe.";
					else if (selectedLanguage == "fi")	warningMessage = "Hakemistoa ei voitu luoda.";
					else								warningMessage = "Kunde inte skapa katalogen.";
					MessageBox.Show(warningMessage, GetMessageTitle(warningMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			else
			{
				if (selectedLanguage == "en")		warningMessage = "The path is invalid.";
				else if (selectedLanguage == "no")	warningMessage = "Filbanen er ugyldig.";
				else if (selectedLanguage == "de")	warningMessage = "Filstien er ugyldig.";
				else if (selectedLanguage == "fi")	warningMessage = "Hakemistoa ei voitu luoda.";
				else								warningMessage = "Sökvägen är ogiltig.";
				MessageBox.Show(warningMessage, GetMessageTitle(warningMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
		}

		/// <summary>
		/// Same outcome as ValidPath with createPath, but without prompts or messages; any failure
		/// to create returns false.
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
		/// Sorts the entries by their ToString text, using the same insertion method as
		/// SortListView. Comparison goes through the overload without dates, so entries compare as
		/// numbers until a third entry fails to parse, then as text. All entries are put back as
		/// strings, replacing whatever objects were held.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			int i;

			// The count is held in a short, so the method expects at most 32767 entries.
			short lc = (short)comboBox.Items.Count;

			if (lc >= 1)
			{
				string strCompare;
				string[] items;
				int count1;
				int popError = 0;
				int popError2 = 0;
				bool isDouble = true;
				bool isDate = true;
				string None = "%&";

				items = new string[lc];

				for (i = 0; i < lc; i++)
				{
					items[i] = None;
				}
				count1 = 0;
				popError = 0;
				popError2 = 0;
				for (count1 = 0; count1 < lc; count1++)
				{
					for (i = 0; i < lc; i++)
					{
						string lv2;
						if (ascending == true)
						{
							strCompare = comboBox.Items[count1].ToString();
							lv2 = items[i];
						}
						else
						{
							lv2 = comboBox.Items[count1].ToString();
							strCompare = items[i];
						}
						string item2 = items[i];

						if (isDouble == true)
						{
							try
							{
								if (strDecimal == ".")
								{
									strCompare = strCompare.Replace(",", ".");
									lv2 = lv2.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									strCompare = strCompare.Replace(".", ",");
									lv2 = lv2.Replace(".", ",");
								}
								if (i == 0)
									Convert.ToDouble(ascending ? strCompare : lv2);
							}
							catch (Exception)
							{
								popError++;
								if (popError > 2) isDouble = false;
							}
						}
						if (isDate == true)
						{
							try
							{
								DateTime tmp = Convert.ToDateTime(strCompare);
							}
							catch (Exception)
							{
								popError2++;
								if (popError2 > 2) isDate = false;
							}
						}

						if (CompareStrings(strCompare, lv2, isDouble) < 0 && item2 != None)
						{
							for (int j = lc - 1; j > i; j--)
							{
								items[j] = items[j - 1];
							}
							items[i] = comboBox.Items[count1].ToString();
							i = lc + 1;
						}
						else if (item2 == None)
						{
							items[i] = comboBox.Items[count1].ToString();
							i = lc + 1;
						}
					}
				}
				comboBox.Items.Clear();
				for (int j = 0; j < lc; j++)
				{
					comboBox.Items.Add(items[j]);
				}
			}
		}

		/// <summary>
		/// Counts single-character matches of divider in the trimmed phrase and adds 1, so empty
		/// parts count: "a,,b" gives 3 and an empty phrase gives 1. A divider longer than one
		/// character never matches, so the result is 1.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int i, j;
			int ln = phrase.Length;

			j = 0;
			for (i = 0; i < ln; i++)
			{
				if (phrase.Substring(i, 1) == divider)
				{
					j++;
				}
			}

			return j + 1;
		}
		/// <summary>
		/// Counts spaces instead; an empty phrase gives 0, and every space counts, so "a  b" gives
		/// 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			int i, j;
			int ln = phrase.Length;

			if (phrase == "") return 0;

			j = 0;
			for (i = 0; i < ln; i++)
			{
				if (phrase.Substring(i, 1) == " ")
				{
					j++;
				}
			}

			return j + 1;
		}

		/// <summary>
		/// Splits the trimmed phrase on divider and trims each part, keeping empty parts: "a, b
		/// ,,c" split on "," gives "a", "b", "", "c". While scanning, k is the start of the current
		/// part and j its length so far.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short numWords = (short)CountWords(phrase, divider);

			if (numWords == 0)
			{
				string[] dummy = new string[1];
				dummy[0] = "";
				return dummy;
			}

			string[] returnString = new string[numWords];

			for (int i = 0; i < returnString.Length; i++)
			{
				returnString[i] = "";
			}

			int j = -1, k = 0, counter = 0;
			// The last word is trimmed like the earlier ones.
			for (int i = 0; i < phrase.Length; i++)
			{
				j++;
				if (phrase.Substring(i, 1).Contains(divider))
				{
					if (j >= 0)
					{
						returnString[counter] = phrase.Substring(k, j);
						returnString[counter] = returnString[counter].Trim();
						counter++;
					}
					if (counter == CountWords(phrase, divider)) return returnString;
					k = i + 1;
					j = -1;
				}
			}
			if (phrase.Length > 0)
			{
				returnString[counter] = phrase.Substring(k, j + 1).Trim();
			}

			return returnString;
		}
		/// <summary>
		/// Splits on spaces, so the words need no trimming. Example: "one two" gives "one" and
		/// "two"; an empty phrase gives an empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "") return new string[0];

			int i, counter;

			string[] returnString = new string[CountWords(phrase)];

			i = 0;
			int k = 0;
			counter = 0;
			// The scan starts at the second character because, after trimming, the first cannot be
			// a space.
			for (int l = 1; l < phrase.Length; l++)
			{
				i++;
				if (phrase.Substring(l, 1).Contains(" "))
				{
					if (i != 0)
					{
						returnString[counter] = phrase.Substring(k, i);
						counter++;
					}

					// Consecutive spaces produce no entries; the array is cut to the words
					// stored.
					if (counter == CountWords(phrase)) return returnString;
					k = l + 1;
					i = -1;
				}
			}
			returnString[counter] = phrase.Substring(k, i + 1);
			Array.Resize(ref returnString, counter + 1);

			return returnString;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
		/// back to None.
		/// </summary>
		private UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0) return UserAccess.None;
			else if (i == 1) return UserAccess.Limited;
			else if (i == 2) return UserAccess.Full;
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return UserAccess.None;
		}

		/// <summary>
		/// Counts ';' in the trimmed phrase and adds 1, e.g. "a;b;c" gives 3.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int i, j;
			int ln = phrase.Length;

			j = 0;
			for (i = 0; i < ln; i++)
			{
				if (phrase.Substring(i, 1) == ";")
				{
					j++;
				}
			}

			return j + 1;
		}

		/// <summary>
		/// Unlike GetWords, this keeps empty entries between consecutive ';': "a;;b" gives "a", "",
		/// "b", and "a;" gives "a", "". A blank phrase gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			// Entries are split on ';' and trimmed, the last one too.
			phrase = phrase.Trim();
			if (phrase.Trim() == "") return new string[0];
			int i, counter;

			string[] returnString = new string[CountServerStrings(phrase)];

			i = 0;
			int k = 0;
			counter = 0;
			for (int l = 1; l < phrase.Length; l++)
			{
				i++;
				if (phrase.Substring(l, 1).Contains(";"))
				{
					if (i >= 0)
					{
						returnString[counter] = phrase.Substring(k, i);
						returnString[counter] = returnString[counter].Trim();
						counter++;
					}
					if (counter == CountServerStrings(phrase)) return returnString;
					k = l + 1;
					i = -1;
				}
			}
			returnString[counter] = phrase.Substring(k, i + 1).Trim();

			return returnString;
		}
    }
}
