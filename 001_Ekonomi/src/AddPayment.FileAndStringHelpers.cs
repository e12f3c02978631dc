/*
 * These are helpers for the AddPayment form. They check that a binary file starts with an expected
 * header string and write a small settings file. They build an OCR payment reference whose last
 * digit is a Luhn check digit. They sort ListView and ComboBox items as numbers, dates or text,
 * match text against wildcard patterns, split strings on a divider, and check or create
 * directories with prompts in the selected language. Shared form fields steer the results:
 * strDecimal for number parsing, selectedLanguage for messages, and the ocr fields for reference
 * layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;


namespace Ekonomi
{
	public partial class AddPayment : System.Windows.Forms.Form
	{
		private bool LoadUsersTest(string fileName)
		{
			// Starts as null so the catch block can tell whether the open succeeded before it
			// tries to close the stream.
			FileStream testFile = null;
			try
			{
				testFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				// BinaryReader.ReadString reads one length-prefixed string, so the file must begin
				// with exactly that string as written by BinaryWriter.Write(string).
				if (new BinaryReader(testFile).ReadString() != "Users")
				{
					testFile.Close();
					return false;
				}
				testFile.Close();
				return true;
			}
			catch (Exception)
			{
				try
				{
					// When the open itself failed, testFile is still null and Close throws; the
					// inner empty catch swallows that, so any failure ends in false.
					testFile.Close();
				}
				catch (Exception)
				{
				}
				return false;
			}
		}

		private bool LoadSettingsTest(string fileName)
		{
			FileStream testFile = null;
			try
			{
				testFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				// Only the first eight characters are compared, so a longer header that starts
				// with the same word is accepted; a header shorter than eight characters makes
				// Substring throw, which the catch turns into false.
				if (new BinaryReader(testFile).ReadString().Substring(0, 8) != "Settings")
				{
					testFile.Close();
					return false;
				}
				testFile.Close();
				return true;
			}
			catch (Exception)
			{
				try
				{
					testFile.Close();
				}
				catch (Exception)
				{
				}
				return false;
			}
		}

		private bool LoadFileSettings()
		{
			return true;
		}

		private bool SaveFileSettings()
		{
			// FileMode.Create replaces any existing file, so each save rewrites the whole settings
			// file.
			FileStream fileStreamFileSettings = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriterFileSettings = new BinaryWriter(fileStreamFileSettings);
			try
			{
				// Two length-prefixed strings are written in this order: the flag as text ("True"
				// or "False"), then the file name. A reader must read them back in the same order.
				binaryWriterFileSettings.Write(useAdvancedFileSettings.ToString());
				binaryWriterFileSettings.Write(fileNameFileSettings);
			}
			catch (Exception)
			{
				return false;
			}
			fileStreamFileSettings.Close();
			return true;
		}

		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			// An empty or null name gives an empty result; an empty extension returns the name
			// unchanged.
			if (string.IsNullOrEmpty(fileName))
				return "";
			if (string.IsNullOrEmpty(extension))
				return fileName;
			// All dots are stripped from the extension, so ".csv" and "csv" both give the same
			// suffix.
			extension = extension.Replace(".", "");
			if (removeOtherExtensions == true)
			{
				//Remove other extensions
				for (int i = 0; i < fileName.Length; i++)
				{
					// The cut happens at the first dot anywhere in the string, so "report.old.txt"
					// with "csv" becomes "report.csv".
					if (fileName.Substring(i, 1) == ".")
					{
						fileName = fileName.Substring(0, i);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}

		//http://en.wikipedia.org/wiki/Luhn_algorithm
		//http://stackoverflow.com/questions/12310633/luhn-algorithm-c-sharp
		private bool CheckLuhn(string strValue)
		{
			// Weights alternate 1, 2, 1, … starting at the rightmost digit, which here is the
			// check digit itself.
			short oddEven = 1;
			int valueLength = strValue.Length;
			short sum = 0;
			short product = 0;

			// Dashes and spaces are removed before the digits are read, so grouped input such as
			// "1234-5682" is accepted.
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			valueLength = strValue.Length;
			for (int i = valueLength; i > 0; i--)
			{
				try
				{
					// Any character that is not a digit makes Convert.ToInt16 throw, and the
					// number is reported as invalid.
					product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * oddEven);
				}
				catch (Exception)
				{
					return false;
				}
				// A doubled digit above 9 has 9 subtracted, which equals the sum of its two digits
				// (16 becomes 7).
				if (product > 9)
				{
					sum = (short)(sum + product - 9);
				}
				else
				{
					sum = (short)(product + sum);
				}
				oddEven = (short)(oddEven + 1);
				oddEven = (short)(oddEven != 3 ? oddEven : 1);
			}
			// The number is valid when the weighted sum is a multiple of ten. For "12345682" the
			// sum is 30.
			if (Convert.ToString(sum).EndsWith("0") == true)
				return true;
			return false;
		}

		private string GetLuhn(string strValue)
		{
			int valueLength = strValue.Length;
			// Weighting starts at 2 because the check digit is not yet present; once it is
			// appended, the rightmost existing digit sits at weight 2 in CheckLuhn.
			short oddEven = 2;
			short sum = 0;
			short checkDigit;
			short product = 0;
			string s;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			valueLength = strValue.Length;
			for (int i = valueLength; i > 0; i--)
			{
				try
				{
					product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * oddEven);
				}
				catch (Exception)
				{
					// "E" is returned instead of a digit when the input holds a character that is
					// not a digit.
					return "E";
				}
				if (product > 9)
				{
					sum = (short)(sum + product - 9);
				}
				else
				{
					sum = (short)(product + sum);
				}
				oddEven = (short)(oddEven + 1);
				oddEven = (short)(oddEven != 3 ? oddEven : 1);
			}
			s = Convert.ToString(sum);
			s = s.Substring(s.Length - 1, 1);
			// The check digit is 10 minus the last digit of the sum, with 10 folded to 0. For
			// "1234568" the sum is 28, so the digit is 2.
			checkDigit = (short)(10 - Convert.ToInt16(s));
			checkDigit = (short)(checkDigit != 10 ? checkDigit : 0);
			return Convert.ToString(checkDigit);
		}

		private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, bool ascending)
		{
			const bool TRY_DOUBLE = true;
			const bool TRY_DATE = true;

			bool tryDouble;
			bool tryDate;
			int indexSwap;
			int tryDoubleErrors;
			int tryDateErrors;
			int listViewItemsCount = listView.Items.Count;
			if (listViewItemsCount < 1)
				return;
			// The subitem count of the first row is used for every row, so all rows are expected
			// to have the same number of columns.
			short listViewSubItemsCount = (short)(listView.Items[0].SubItems.Count);

			listView.Sorting = System.Windows.Forms.SortOrder.None;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// The mirror list is an insertion-sort buffer. Each slot starts as the placeholder
			// "%&", which marks it as not yet filled; slots fill from the front.
			List<System.Windows.Forms.ListViewItem> mirrorList = new List<ListViewItem>(listViewItemsCount);
			for (int i = 0; i < listViewItemsCount; i++)
			{
				// The ListViewItem constructor supplies subitem 0 from the text, so each mirror
				// row ends up with one more subitem than the source rows. CloneListViewItem relies
				// on that extra one.
				mirrorList.Add(new ListViewItem("%&"));
				for (int j = 0; j < listViewSubItemsCount; j++)
				{
					mirrorList[i].SubItems.Add("%&");
				}
			}
			tryDouble = TRY_DOUBLE;
			tryDate = TRY_DATE;
			tryDoubleErrors = 0;
			tryDateErrors = 0;
			for (int indexOuter = 0; indexOuter < listViewItemsCount; indexOuter++)
			{
				for (int indexInner = 0; indexInner < listViewItemsCount; indexInner++)
				{
					string string1;
					string string2;
					// In descending order the two strings swap places, so the same less-than test
					// inserts before larger values instead of smaller ones.
					if (ascending == true)
					{
						string1 = listView.Items[indexOuter].SubItems[indexColumn].Text;
						string2 = mirrorList[indexInner].SubItems[indexColumn].Text;
					}
					else
					{
						string2 = listView.Items[indexOuter].SubItems[indexColumn].Text;
						string1 = mirrorList[indexInner].SubItems[indexColumn].Text;
					}
					string stringInner = mirrorList[indexInner].SubItems[indexColumn].Text;
					//Decimal/Round off decimal
					if (tryDouble == true)
					{
						try
						{
							// Commas and dots are rewritten to the decimal separator held in
							// strDecimal before parsing. The rewritten strings are only used for
							// comparing; the row copied into the list keeps its own text.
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
							// The parse test runs once per outer row. After three rows fail to
							// parse, number comparison is switched off for the rest of the sort.
							if (indexInner == 0)
								Convert.ToDouble(ascending ? string1 : string2);
						}
						catch (Exception)
						{
							tryDoubleErrors++;
							if (tryDoubleErrors > 2)
								tryDouble = false;
						}
					}
					//Date
					if (tryDate == true && indexInner == 0)
					{
						try
						{
							Convert.ToDateTime(ascending ? string1 : string2);
						}
						catch (Exception)
						{
							tryDateErrors++;
							if (tryDateErrors > 2)
								tryDate = false;
						}
					}
					// The outer row goes in front of the first filled slot that compares greater.
					// The slots after it shift down one place, and the last slot falls off, which
					// is always still a placeholder.
					if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 && stringInner != "%&")
					{
						//Shift
						for (indexSwap = listViewItemsCount - 1; indexSwap > indexInner; indexSwap--)
							CloneListViewItem(mirrorList[indexSwap], mirrorList[indexSwap - 1]);
						CloneListViewItem(mirrorList[indexInner], listView.Items[indexOuter]);
						// Setting the index past the end leaves the inner loop once the row has
						// been placed.
						indexInner = listViewItemsCount + 1;
					}
					else
					{
						// No filled slot compared greater, so the row goes into the first
						// placeholder, which is the slot just after the filled part.
						if (stringInner == "%&")
						{
							CloneListViewItem(mirrorList[indexInner], listView.Items[indexOuter]);
							indexInner = listViewItemsCount + 1;
						}
					}
				}
			}
			// The list is rebuilt from the mirror rows, so the items shown afterwards are those
			// copies, not the original objects.
			listView.Items.Clear();
			for (int i = 0; i < listViewItemsCount; i++)
			{
				listView.Items.Add(mirrorList[i]);
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				// Copying stops one short of item1's subitem count, because the mirror rows carry
				// one more subitem than the source rows. Any exception is swallowed and leaves a
				// partial copy.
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
			// Numbers are tried first, then dates, then plain text. A failed parse falls through
			// to the next kind of comparison.
			if (tryDouble == true)
			{
				try
				{
					double int1 = Convert.ToDouble(string1);
					double int2 = Convert.ToDouble(string2);
					if (int1 < int2) return -1;
					if (int1 > int2) return 1;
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
					DateTime date1 = Convert.ToDateTime(string1);
					DateTime date2 = Convert.ToDateTime(string2);
					if (date1 < date2) return -1;
					if (date1 > date2) return 1;
					return 0;
				}
				catch (Exception)
				{
				}
			}
			// string.Compare follows the current culture's ordering. Its sign is all the callers
			// use.
			return (short)(string.Compare(string1, string2)); //ABC order
		}

		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			string[] subStringsArray;
			// When either string is empty or only spaces, nothing matches.
			if ((!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim())))
			{
				strCheck = strCheck.Trim();
				//Count number of substrings
				int numberOfSubstrings = 1;
				// The loop stops one character early, so a trailing separator adds no extra
				// pattern. "a;b;" counts 2.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
						numberOfSubstrings++;
				}
				//Fill substring array
				subStringsArray = new string[numberOfSubstrings];
				for (int i = 0; i < subStringsArray.Length; i++)
				{
					subStringsArray[i] = "";
				}
				short indexArray = 0;
				short startPos = 0;
				// The appended separators make sure the last pattern is followed by a separator,
				// so the loop below extracts it too.
				strSubStrings = strSubStrings + ";;"; //Hantera ev tomma substrings
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						subStringsArray[indexArray] = strSubStrings.Substring(startPos, i - startPos).Trim();
						startPos = (short)(i + 1);
						indexArray++;
						if (indexArray == subStringsArray.Length)
							break;
					}
				}

				for (int i = 0; i < subStringsArray.Length; i++)
				{
					// A lone "%" matches any non-empty text.
					if (subStringsArray[i] == "%")
						return true; //Only % is true
					// Patterns that are only "%" signs, or whose text is longer than the checked
					// string, are skipped. This keeps the Substring calls below inside bounds.
					if (subStringsArray[i].Replace("%", "").Length > 0 &&
						subStringsArray[i].Replace("%", "").Length <= strCheck.Length)
					{
						//Se till att underträngen är kortare eller lika med för att undvika exceptions i Substring().
						if (!subStringsArray[i].Contains("%") && subStringsArray[i] == strCheck)
							return true; //Text saknar %. Hela texten måste vara exakt lika med strängen.
						// "%12%" matches text that contains "12". "12%" matches text that starts
						// with it, and "%12" matches text that ends with it. For "AB%;%CD" against
						// "ABXCD", the first pattern matches as a prefix.
						if (subStringsArray[i].Substring(subStringsArray[i].Length - 1, 1) == "%" &&
							   subStringsArray[i].Substring(0, 1) == "%")
						{
							subStringsArray[i] = subStringsArray[i].Substring(1, subStringsArray[i].Length - 2);
							if (strCheck.Contains(subStringsArray[i]) || strCheck == subStringsArray[i])
								return true; //%12%
						}
						else
						{
							if (subStringsArray[i].Substring(subStringsArray[i].Length - 1, 1) == "%")
							{
								subStringsArray[i] = subStringsArray[i].Substring(0, subStringsArray[i].Length - 1);
								if (subStringsArray[i].Length <= strCheck.Length)
								{
									if (strCheck.Substring(0, subStringsArray[i].Length) == subStringsArray[i])
										return true; //12%
								}
							}
							else if (subStringsArray[i].Substring(0, 1) == "%")
							{
								subStringsArray[i] = subStringsArray[i].Substring(1, subStringsArray[i].Length - 1);
								if (subStringsArray[i].Length <= strCheck.Length)
								{
									string strSave = subStringsArray[i];
									if (strCheck.Substring(strCheck.Length - subStringsArray[i].Length, strSave.Length) == strSave)
										return true; //%12
								}
							}
						}
					}
				}
				return false;
			}
			return false;
		}

		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// "0" is returned when OCR references are switched off.
			if (ocrUse == false)
				return "0";
			string s;
			string stringLength;
			s = "";
			// The parts are appended by their order value, 1 to 3. A part whose order lies outside
			// 1 to 3 is left out, and parts with the same order follow the fixed sequence
			// customer, bill, organisation.
			if (ocrCustomerNumberOrder == 1)
			{
				s = s + customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				s = s + billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				s = s + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				s = s + customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				s = s + billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				s = s + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				s = s + customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				s = s + billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				s = s + organisationNumber;
			}
			if (s.Length < minimumOcrNumber)
			{
				//Om OCR-NUMMERN INTE är tillräcklig i längd
				short numberOfZeros = (short)(minimumOcrNumber - s.Length);
				// Padding first comes from fillOcrNumber, no more than its length. Any remaining
				// shortfall is filled with zeros below.
				if (numberOfZeros > fillOcrNumber.Length)
					numberOfZeros = (short)fillOcrNumber.Length;
				s = s + fillOcrNumber.Substring(0, numberOfZeros);
			}
			if (s.Length < minimumOcrNumber)
			{
				//Om OCR-NUMMERN INTE är tillräcklig i längd
				string strZeros = "0000000000000000000000000000000000000000";
				s = s + strZeros.Substring(0, minimumOcrNumber - s.Length);
			}
			// Values longer than maximumOcrNumber are cut at the right.
			short maxSize = maximumOcrNumber;
			if (s.Length > maxSize)
			{
				//Om OCR-NUMMERN är för stor i längd
				s = s.Substring(0, maxSize);
			}
			// The length digit is the last digit of the length when the length has two digits; 12
			// gives "2". This holds for lengths under 100.
			stringLength = Convert.ToString(s.Length);
			if (stringLength.Length > 1)
				stringLength = stringLength.Substring(1, 1);
			// The last two characters are replaced by the length digit and the check digit, so the
			// final length stays the same. For "12345670" the steps give "1234568", then
			// "12345682".
			s = s.Substring(0, s.Length - 2);
			s = s + stringLength;
			return s + GetLuhn(s);
		}

		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			const bool FILENAME = true;

			//https://msdn.microsoft.com/en-us/library/windows/desktop/aa365247%28v=vs.85%29.aspx
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == FILENAME)
			{
				path = path.Replace(":", "");
				path = path.Replace("\\", "");
				path = path.Replace("/", "");
				path = path.Replace(@"/", "");
				path = path.Replace("?", "");
				path = path.Replace("\"", "");
				path = path.Replace("<", "");
				path = path.Replace(">", "");
				path = path.Replace("|", "");
			}
			return path;
		}

		private bool ValidPath(string path, bool createPath)
		{
			const bool CREATE_PATH = true;

			if (Directory.Exists(path) == true)
			{
				return true;
			}
			// When the directory is missing and creation is allowed, the user is asked first.
			// Answering No returns false without creating anything.
			if (createPath == CREATE_PATH)
			{
				string str;
				// Messages are chosen by selectedLanguage. Any code not listed falls back to the
				// last text.
				if (selectedLanguage == "en")
				{
					str = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					str = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					str = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					str = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					str = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return false;
				else
				{
					try
					{
						// CreateDirectory also creates any missing parent directories.
						Directory.CreateDirectory(path);
						return true;
					}
					catch (Exception)
					{
						string s;
						if (selectedLanguage == "en")
						{
							s = "Could not create directory.";
						}
						else if (selectedLanguage == "no")
						{
							s = "Kunne ikke opprette mappen.";
						}
						else if (selectedLanguage == "de")
						{
							s = "Kunne ikke oprette mappe.";
						}
						else if (selectedLanguage == "fi")
						{
							s = "Hakemistoa ei voitu luoda.";
						}
						else
						{
							s = "Kunde inte skapa katalogen.";
						}
						MessageBox.Show(s, GetMessageTitle(s), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}
				}
			}
			else
			{
				string s;
				if (selectedLanguage == "en")
				{
					s = "The path is invalid.";
				}
				else if (selectedLanguage == "no")
				{
					s = "Filbanen er ugyldig.";
				}
				else if (selectedLanguage == "de")
				{
					s = "Filstien er ugyldig.";
				}
				else if (selectedLanguage == "fi")
				{
					s = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					s = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(s, GetMessageTitle(s), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
		}

		private bool CreatePath(string path)
		{
			// This creates a missing directory without asking and reports failure only through the
			// return value.
			if (Directory.Exists(path) == true)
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

		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			const bool TRY_DOUBLE = true;
			const bool TRY_DATE = true;

			bool tryDouble;
			bool tryDate;
			int indexSwap;
			int tryDoubleErrors;
			int tryDateErrors;

			// The item count is narrowed to short, so the sort expects well under 32768 items.
			short comboBoxItemsCount = (short)comboBox.Items.Count;
			if (comboBoxItemsCount < 1)
				return;
			// This uses the same insertion-sort buffer as SortListView, with "%&" marking empty
			// slots, but it holds plain strings.
			List<string> mirrorList = new List<string>(comboBoxItemsCount);
			for (int i = 0; i < comboBoxItemsCount; i++)
			{
				mirrorList.Add("%&");
			}

			tryDouble = TRY_DOUBLE;
			tryDate = TRY_DATE;
			tryDoubleErrors = 0;
			tryDateErrors = 0;
			for (int indexOuter = 0; indexOuter < comboBoxItemsCount; indexOuter++)
			{
				for (int indexInner = 0; indexInner < comboBoxItemsCount; indexInner++)
				{
					string string1, string2, stringInner;
					if (ascending == true)
					{
						string1 = comboBox.Items[indexOuter].ToString();
						stringInner = (string)mirrorList[indexInner];
						string2 = stringInner;
					}
					else
					{
						string2 = comboBox.Items[indexOuter].ToString();
						stringInner = (string)mirrorList[indexInner];
						string1 = stringInner;
					}
					//Decimal/Round off decimal
					if (tryDouble == true)
					{
						try
						{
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
							if (indexInner == 0)
								Convert.ToDouble(ascending ? string1 : string2);
						}
						catch (Exception)
						{
							tryDoubleErrors++;
							if (tryDoubleErrors > 2)
								tryDouble = false;
						}
					}
					//Date
					if (tryDate == true && string1 != "%&")
					{
						try
						{
							Convert.ToDateTime(string1);
						}
						catch (Exception)
						{
							tryDateErrors++;
							if (tryDateErrors > 2)
								tryDate = false;
						}
					}
					// The three-argument overload is called here, so comparisons try numbers and
					// then text; dates are not used in this sort.
					if (CompareStrings(string1, string2, tryDouble) < 0 && stringInner != "%&")
					{
						//Shift
						for (indexSwap = comboBoxItemsCount - 1; indexSwap > indexInner; indexSwap--)
							mirrorList[indexSwap] = mirrorList[indexSwap - 1];
						mirrorList[indexInner] = comboBox.Items[indexOuter].ToString();
						indexInner = comboBoxItemsCount + 1;
					}
					else
					{
						if (stringInner == "%&")
						{
							mirrorList[indexInner] = comboBox.Items[indexOuter].ToString();
							indexInner = comboBoxItemsCount + 1;
						}
					}
				}
			}
			comboBox.Items.Clear();
			for (int i = 0; i < comboBoxItemsCount; i++)
			{
				comboBox.Items.Add(mirrorList[i]);
			}
		}

		private int CountWords(string phrase, string divider)
		{
			// Each occurrence of the divider adds one, so an empty phrase still counts as one
			// word.
			phrase = phrase.Trim();
			int byteLength = phrase.Length;
			int i = 0;
			int iWord = 0;

			for (i = 0; i < byteLength; i++)
			{
				if (phrase.Substring(i, 1) == divider)
					iWord++;
			}
			return iWord + 1;
		}

		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			// Unlike the divider overload, this one returns 0 for an empty phrase. Each single
			// space counts, so double spaces raise the count.
			if (phrase == "")
				return 0;
			int byteLength = phrase.Length;
			int i = 0;
			int iWord = 0;

			for (i = 0; i < byteLength; i++)
			{
				if (phrase.Substring(i, 1) == " ")
					iWord++;
			}
			return iWord + 1;
		}

		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			// iChar counts characters since the start of the current word. It starts at -1 so the
			// first character brings it to 0.
			int iChar = -1;
			int iWord = 0;
			int startOfWord = 0;

			short wordsCount = (short)(CountWords(phrase, divider));
			if (wordsCount == 0)
				return new string[1] { "" };
			string[] words = new string[wordsCount];
			for (int i = 0; i < words.Length; i++)
			{
				words[i] = "";
			}

			for (int i = 0; i < phrase.Length; i++)
			{
				iChar++;
				// The divider is compared one character at a time, so it is treated as a single
				// character. For "a, b" with "," the result is ["a", "b"].
				if (phrase.Substring(i, 1).Contains(divider))
				{
					if (iChar >= 0)
					{
						words[iWord] = phrase.Substring(startOfWord, iChar);
						words[iWord] = words[iWord].Trim();
						iWord++;
					}
					if (iWord == CountWords(phrase, divider)) return words;
					startOfWord = i + 1;
					iChar = -1;
				}
			}
			// The text after the last divider becomes the final word. An empty phrase yields one
			// empty word.
			if (phrase.Length > 0)
				words[iWord] = phrase.Substring(startOfWord, iChar + 1).Trim();
			return words;
		}

		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
				return new string[0];
			int iChar = 0;
			int iWord = 0;
			int startOfWord = 0;

			string[] words = new string[CountWords(phrase)];
			// The scan starts at index 1, so a leading character cannot close a word; iChar starts
			// at 0 to stay in step with that.
			for (int i = 1; i < phrase.Length; i++)
			{
				iChar++;
				if (phrase.Substring(i, 1).Contains(" "))
				{
					// Two spaces in a row produce no word here, but CountWords still counted both,
					// so the array is cut to the words stored at the end.
					if (iChar != 0)
					{
						words[iWord] = phrase.Substring(startOfWord, iChar);
						iWord++;
					}
					if (iWord == CountWords(phrase)) return words;
					startOfWord = i + 1;
					iChar = -1;
				}
			}
			// The final word has no trailing space. The resize drops slots left empty by repeated
			// spaces, so "a  b" gives ["a", "b"].
			words[iWord] = phrase.Substring(startOfWord, iChar + 1);
			Array.Resize(ref words, iWord + 1);
			return words;
		}

		private UserAccess ConvertToUserAccess(short i)
		{
			// Only 0, 1 and 2 map to access levels. Any other value shows an error and falls back
			// to None.
			if (i == 0)
				return UserAccess.None;
			if (i == 1)
				return UserAccess.Limited;
			if (i == 2)
				return UserAccess.Full;
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			return UserAccess.None;
		}

		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int byteLength = phrase.Length;
			int i = 0;
			int iWord = 0;

			for (i = 0; i < byteLength; i++)
			{
				// Semicolons are counted plus one, so "srv1; srv2" counts 2 and an empty phrase
				// counts 1.
				if (phrase.Substring(i, 1) == ";")
					iWord++;
			}
			return iWord + 1;
		}

		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == string.Empty)
				return new string[0];
			int iChar = 0;
			int iWord = 0;
			int startOfWord = 0;

			string[] words = new string[CountServerStrings(phrase)];
			for (int i = 1; i < phrase.Length; i++)
			{
				iChar++;
				if (phrase.Substring(i, 1).Contains(";"))
				{
					// iChar is never below 0 here, so adjacent semicolons keep an empty entry:
					// "a;;b" gives ["a", "", "b"].
					if (iChar >= 0)
					{
						words[iWord] = phrase.Substring(startOfWord, iChar);
						words[iWord] = words[iWord].Trim();
						iWord++;
					}
					if (iWord == CountServerStrings(phrase)) return words;
					startOfWord = i + 1;
					iChar = -1;
				}
			}
			// The text after the last semicolon is trimmed and stored in the last slot.
			words[iWord] = phrase.Substring(startOfWord, iChar + 1).Trim();
			return words;
		}
	}
}
