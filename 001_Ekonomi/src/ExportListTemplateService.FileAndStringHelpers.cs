/*
 * Helper methods for the form: signature checks on binary files, saving file settings, file-name
 * and path handling, Luhn check digits and OCR reference building, insertion sorts for ListView
 * and ComboBox contents, wildcard matching, and word and list splitting. Both sorters rank values
 * through CompareStrings, which tries numbers, then dates, then text. Before that they turn commas
 * or dots into the separator held in strDecimal. CreateOCR reads the ocr* fields and ends with
 * GetLuhn. ValidPath chooses its message texts by selectedLanguage.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi;

public partial class ExportListTemplateService : Form
{
	/// <summary>
	/// Returns true only when the first length-prefixed string that BinaryReader reads from the
	/// file is exactly "Users". A missing file, a short file or a read error all return false.
	/// </summary>
	private bool LoadUsersTest(string fileName)
	{
		FileStream fileStream = null;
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
		catch (Exception)
		{
			try
			{
				// fileStream is still null when the constructor threw, so Close can fail here too.
				// The inner catch swallows that.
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
	/// Like LoadUsersTest, but only the first 8 characters must be "Settings", so longer headers
	/// pass. A header shorter than 8 characters makes Substring throw, which returns false.
	/// </summary>
	private bool LoadSettingsTest(string fileName)
	{
		FileStream fileStream = null;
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

	private bool SaveFileSettings()
	{
		// mainDirectory is concatenated directly, so it must end with a path separator.
		// FileMode.Create overwrites an existing file. An error while opening is not caught here
		// and reaches the caller.
		FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
		BinaryWriter binaryWriter = new BinaryWriter(fileStream);
		try
		{
			// The flag is stored as its text ("True" or "False") and the file name follows it,
			// both length-prefixed. Any reader must take them in this order.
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
	/// Empty or null fileName gives "", and an empty extension returns fileName unchanged. Example:
	/// ("report.v2.txt", ".pdf", true) gives "report.pdf", and with false it gives
	/// "report.v2.txt.pdf".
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
		if (removeOtherExtensions)
		{
			// Cuts at the first dot anywhere in the string, including a dot in a directory part of
			// a path.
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
	/// Checks a number that ends in its check digit. Dashes and spaces are ignored. Digits are read
	/// from the right with weights 1,2,1,2…, and a product over 9 has 9 subtracted. Example: "18"
	/// gives 8·1 + 1·2 = 10, which ends in 0, so it is valid. Any non-digit returns false.
	/// </summary>
	private bool CheckLuhn(string strValue)
	{
		short weight = 1;
		short sum = 0;
		short product = 0;
		strValue = strValue.Replace("-", "");
		strValue = strValue.Replace(" ", "");
		int length = strValue.Length;
		for (int position = length; position > 0; position--)
		{
			try
			{
				product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
			}
			catch (Exception)
			{
				return false;
			}
			if (product > 9)
			{
				sum = (short)(sum + product - 9);
			}
			else
			{
				sum = (short)(product + sum);
			}
			weight = (short)(weight + 1);
			// Weight steps 1→2→3, and 3 is folded back to 1, so the weights alternate.
			weight = ((weight != 3) ? weight : ((short)1));
		}
		return Convert.ToString(sum).EndsWith("0");
	}

	/// <summary>
	/// Computes the check digit to append to strValue. Weighting starts at 2 on the rightmost
	/// digit, because that digit moves one place left once the check digit is added. Example: "1"
	/// gives sum 2, so 10 − 2 = 8, and "18" passes CheckLuhn. A non-digit returns "E". An empty
	/// input gives "0".
	/// </summary>
	private string GetLuhn(string strValue)
	{
		short weight = 2;
		short sum = 0;
		short product = 0;
		strValue = strValue.Replace("-", "");
		strValue = strValue.Replace(" ", "");
		int length = strValue.Length;
		for (int position = length; position > 0; position--)
		{
			try
			{
				product = (short)(Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
			}
			catch (Exception)
			{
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
			weight = (short)(weight + 1);
			weight = ((weight != 3) ? weight : ((short)1));
		}
		string sumText = Convert.ToString(sum);
		string lastDigit = sumText.Substring(sumText.Length - 1, 1);
		product = (short)(10 - Convert.ToInt16(lastDigit));
		// A last sum digit of 0 would give 10, so it becomes 0 to keep the result a single digit.
		product = ((product != 10) ? product : ((short)0));
		return Convert.ToString(product);
	}

	/// <summary>
	/// Insertion sort on the text of column indexColumn. Rows are copied into a buffer of
	/// placeholder items in order, and then the control is refilled. Rows that compare equal keep
	/// their original order, because a row is inserted only before a strictly greater (or,
	/// descending, smaller) entry.
	/// </summary>
	private void SortListView(ListView listView, short indexColumn, bool ascending)
	{
		bool trueValue = true;
		int itemCount = listView.Items.Count;
		if (itemCount < 1)
		{
			return;
		}
		int subItemCount = listView.Items[0].SubItems.Count;
		bool tryDouble = true;
		bool tryDate = true;
		// Turns off the control's own sorting so the refilled items keep the order built here.
		listView.Sorting = SortOrder.None;
		Cursor = Cursors.WaitCursor;
		string emptyMarker = "%&";
		// Every slot starts as the "%&" marker, which means "empty". Filled slots always come
		// before empty ones.
		ListViewItem[] sortedItems = new ListViewItem[itemCount];
		for (int i = 0; i < itemCount; i++)
		{
			sortedItems[i] = new ListViewItem();
			sortedItems[i].Text = emptyMarker;
			// A new ListViewItem already has one sub-item for Text, so each placeholder ends up
			// with one more than the first row. CloneListViewItem copies Count − 1 sub-items,
			// which matches that row.
			for (int j = subItemCount; j > 0; j--)
			{
				sortedItems[i].SubItems.Add(emptyMarker);
			}
		}
		int doubleFailures = 0;
		int dateFailures = 0;
		string value1 = "";
		string value2 = "";
		for (int sourceIndex = 0; sourceIndex < itemCount; sourceIndex++)
		{
			for (int targetIndex = 0; targetIndex < itemCount; targetIndex++)
			{
				// For descending order the operands are swapped, so the same "less than" test
				// inserts before smaller entries.
				if (ascending == trueValue)
				{
					value1 = listView.Items[sourceIndex].SubItems[indexColumn].Text;
					value2 = sortedItems[targetIndex].SubItems[indexColumn].Text;
				}
				else
				{
					value2 = listView.Items[sourceIndex].SubItems[indexColumn].Text;
					value1 = sortedItems[targetIndex].SubItems[indexColumn].Text;
				}
				string currentSorted = sortedItems[targetIndex].SubItems[indexColumn].Text;
				if (tryDouble == trueValue)
				{
					try
					{
						if (strDecimal == ".")
						{
							value1 = value1.Replace(",", ".");
							value2 = value2.Replace(",", ".");
						}
						if (strDecimal == ",")
						{
							value1 = value1.Replace(".", ",");
							value2 = value2.Replace(".", ",");
						}
						// The parse probe runs once per source row, on its own value. After three
						// failures, numeric comparison is dropped for the rest of the sort.
						if (targetIndex == 0)
							Convert.ToDouble(ascending ? value1 : value2);
					}
					catch (Exception)
					{
						doubleFailures++;
						tryDouble = ((doubleFailures > 2) ? false : tryDouble);
					}
				}
				if (tryDate == trueValue && targetIndex == 0)
				{
					DateTime parsedDate;
					try
					{
						parsedDate = Convert.ToDateTime(ascending ? value1 : value2);
					}
					catch (Exception)
					{
						dateFailures++;
						tryDate = ((dateFailures > 2) ? false : tryDate);
					}
				}
				// Example, ascending 3,1,2: 3 fills slot 0. Then 1 < 3 shifts 3 down and fills
				// slot 0. Then 2 passes 1 and is inserted before 3, giving 1,2,3. Placeholders are
				// never compared, so a value not less than any filled entry goes into the first
				// empty slot.
				if (CompareStrings(value1, value2, tryDouble, tryDate) < 0 && currentSorted != emptyMarker)
				{
					// The shift drops the last slot. That slot is still a placeholder because
					// fewer than itemCount rows have been placed.
					for (int k = itemCount - 1; k > targetIndex; k--)
					{
						CloneListViewItem(sortedItems[k], sortedItems[k - 1]);
					}
					CloneListViewItem(sortedItems[targetIndex], listView.Items[sourceIndex]);
					// Setting targetIndex past the end leaves the inner loop once the row is
					// placed.
					targetIndex = itemCount + 1;
				}
				else if (currentSorted == emptyMarker)
				{
					CloneListViewItem(sortedItems[targetIndex], listView.Items[sourceIndex]);
					targetIndex = itemCount + 1;
				}
			}
		}
		listView.Items.Clear();
		for (int i = 0; i < itemCount; i++)
		{
			listView.Items.Add(sortedItems[i]);
		}
		Cursor = Cursors.Default;
	}

	/// <summary>
	/// Copies item2's text and sub-item texts into item1. Any exception, such as item2 having fewer
	/// sub-items, is swallowed, and item1 is left partly copied.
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
	/// Returns -1, 0 or 1 when both values parse as numbers (or dates), otherwise falls back to
	/// culture-aware string comparison. If a number parse fails, dates are tried next when tryDate is
	/// set, then text.
	/// </summary>
	private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
	{
		if (tryDouble)
		{
			try
			{
				double value1 = Convert.ToDouble(string1);
				double value2 = Convert.ToDouble(string2);
				if (value1 < value2)
				{
					return -1;
				}
				if (value1 > value2)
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
				DateTime date1 = Convert.ToDateTime(string1);
				DateTime date2 = Convert.ToDateTime(string2);
				if (date1 < date2)
				{
					return -1;
				}
				if (date1 > date2)
				{
					return 1;
				}
				return 0;
			}
			catch (Exception)
			{
			}
		}
		return (short)string.Compare(string1, string2);
	}

	/// <summary>
	/// Passes tryDate false, so values are compared only as numbers or as text.
	/// </summary>
	private short CompareStrings(string string1, string string2, bool tryDouble)
	{
		return CompareStrings(string1, string2, tryDouble, tryDate: false);
	}

	/// <summary>
	/// strSubStrings holds patterns separated by ';' or '|'. A pattern matches strCheck by ordinal
	/// comparison. Example: strCheck "Invoice 12" and "Inv%; %99" return true through the prefix
	/// rule.
	/// </summary>
	private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
	{
		if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
		{
			return false;
		}
		strCheck = strCheck.Trim();
		int count = 1;
		// The last character is not counted, so a trailing separator adds no extra pattern.
		for (int i = 0; i < strSubStrings.Length - 1; i++)
		{
			if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
			{
				count++;
			}
		}
		string[] patterns = new string[count];
		for (int j = 0; j < patterns.Length; j++)
		{
			patterns[j] = "";
		}
		short patternIndex = 0;
		short start = 0;
		// The appended ";;" ends the last pattern with a separator, so the split loop captures it.
		strSubStrings += ";;";
		for (int k = 0; k < strSubStrings.Length - 1; k++)
		{
			if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
			{
				patterns[patternIndex] = strSubStrings.Substring(start, k - start).Trim();
				start = (short)(k + 1);
				patternIndex = (short)(patternIndex + 1);
				if (patternIndex == patterns.Length)
				{
					break;
				}
			}
		}
		for (int l = 0; l < patterns.Length; l++)
		{
			// A lone "%" matches any non-empty strCheck.
			if (patterns[l] == "%")
			{
				return true;
			}
			// Skips empty patterns and patterns whose literal text is longer than strCheck,
			// because those cannot match.
			if (patterns[l].Replace("%", "").Length <= 0 || patterns[l].Replace("%", "").Length > strCheck.Length)
			{
				continue;
			}
			if (!patterns[l].Contains("%") && patterns[l] == strCheck)
			{
				return true;
			}
			// "%abc%" means contains, "abc%" means starts with, "%abc" means ends with, and a
			// pattern without '%' must equal strCheck.
			if (patterns[l].Substring(patterns[l].Length - 1, 1) == "%" && patterns[l].Substring(0, 1) == "%")
			{
				patterns[l] = patterns[l].Substring(1, patterns[l].Length - 2);
				if (strCheck.Contains(patterns[l]) || strCheck == patterns[l])
				{
					return true;
				}
			}
			else if (patterns[l].Substring(patterns[l].Length - 1, 1) == "%")
			{
				patterns[l] = patterns[l].Substring(0, patterns[l].Length - 1);
				if (patterns[l].Length <= strCheck.Length && strCheck.Substring(0, patterns[l].Length) == patterns[l])
				{
					return true;
				}
			}
			else if (patterns[l].Substring(0, 1) == "%")
			{
				patterns[l] = patterns[l].Substring(1, patterns[l].Length - 1);
				string pattern = patterns[l];
				if (patterns[l].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - patterns[l].Length, pattern.Length) == pattern)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Builds a payment reference. When ocrUse is off it returns "0". Parts whose order field is 1,
	/// 2 or 3 are joined in that order. The reference is then padded to minimumOcrNumber and cut to
	/// maximumOcrNumber. Its last two characters are replaced by a length digit and a Luhn check
	/// digit, so the final length is unchanged.
	/// </summary>
	private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
	{
		if (!ocrUse)
		{
			return "0";
		}
		string ocr = "";
		if (ocrCustomerNumberOrder == 1)
		{
			ocr += customerNumber;
		}
		if (ocrBillNumberOrder == 1)
		{
			ocr += billNumber;
		}
		if (ocrOrganisationNumberOrder == 1)
		{
			ocr += organisationNumber;
		}
		if (ocrCustomerNumberOrder == 2)
		{
			ocr += customerNumber;
		}
		if (ocrBillNumberOrder == 2)
		{
			ocr += billNumber;
		}
		if (ocrOrganisationNumberOrder == 2)
		{
			ocr += organisationNumber;
		}
		if (ocrCustomerNumberOrder == 3)
		{
			ocr += customerNumber;
		}
		if (ocrBillNumberOrder == 3)
		{
			ocr += billNumber;
		}
		if (ocrOrganisationNumberOrder == 3)
		{
			ocr += organisationNumber;
		}
		// Padding first uses a prefix of fillOcrNumber. Any remaining shortfall is filled with
		// zeros.
		if (ocr.Length < minimumOcrNumber)
		{
			short fillLength = (short)(minimumOcrNumber - ocr.Length);
			if (fillLength > fillOcrNumber.Length)
			{
				fillLength = (short)fillOcrNumber.Length;
			}
			ocr += fillOcrNumber.Substring(0, fillLength);
		}
		if (ocr.Length < minimumOcrNumber)
		{
			string zeros = "0000000000000000000000000000000000000000";
			ocr += zeros.Substring(0, minimumOcrNumber - ocr.Length);
		}
		short maximum = maximumOcrNumber;
		if (ocr.Length > maximum)
		{
			ocr = ocr.Substring(0, maximum);
		}
		// A two-digit length keeps its second digit, so length 15 gives "5".
		string lengthDigit = Convert.ToString(ocr.Length);
		if (lengthDigit.Length > 1)
		{
			lengthDigit = lengthDigit.Substring(1, 1);
		}
		// Example: customer "123" (order 1), bill "4567" (order 2), minimum 10, empty fill. This
		// gives "1234567000", which has length 10 and so length digit "0". Then "12345670" + "0"
		// is passed to GetLuhn, which returns 4, so the result is "1234567004".
		ocr = ocr.Substring(0, ocr.Length - 2);
		ocr += lengthDigit;
		return ocr + GetLuhn(ocr);
	}

	/// <summary>
	/// Always strips apostrophes and asterisks. When fileName is true, it also strips the
	/// separators and the other characters that are not allowed in a file name.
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
	/// Returns true when the directory exists, or after the user agrees and it is created.
	/// Otherwise it shows a message in the language from selectedLanguage and returns false. Any
	/// value other than the four listed codes gets the last text.
	/// </summary>
	private bool ValidPath(string path, bool createPath)
	{
		if (Directory.Exists(path))
		{
			return true;
		}
		if (createPath)
		{
			string question = ((!(selectedLanguage == "en")) ? ((!(selectedLanguage == "no")) ? ((!(selectedLanguage == "de")) ? ((!(selectedLanguage == "fi")) ? ("Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?") : ("Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?")) : ("Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?")) : ("Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?")) : ("The specified directory '" + path + "' does not exist. Do you want to create this directory?"));
			if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
				string errorMessage = ((!(selectedLanguage == "en")) ? ((!(selectedLanguage == "no")) ? ((!(selectedLanguage == "de")) ? ((!(selectedLanguage == "fi")) ? "Kunde inte skapa katalogen." : "Hakemistoa ei voitu luoda.") : "Kunne ikke oprette mappe.") : "Kunne ikke opprette mappen.") : "Could not create directory.");
				MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
		}
		string invalidMessage = ((!(selectedLanguage == "en")) ? ((!(selectedLanguage == "no")) ? ((!(selectedLanguage == "de")) ? ((!(selectedLanguage == "fi")) ? "Sökvägen är ogiltig." : "Hakemistoa ei voitu luoda.") : "Filstien er ugyldig.") : "Filbanen er ugyldig.") : "The path is invalid.");
		MessageBox.Show(invalidMessage, GetMessageTitle(invalidMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		return false;
	}

	/// <summary>
	/// Same as ValidPath with creation, but with no questions or messages. Failure simply returns
	/// false.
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
	/// Works like SortListView, on the ToString text of each item. The combo box is refilled with
	/// those strings, so non-string items become strings.
	/// </summary>
	private void SortComboBox(ComboBox comboBox, bool ascending)
	{
		bool trueValue = true;
		short itemCount = (short)comboBox.Items.Count;
		if (itemCount < 1)
		{
			return;
		}
		bool tryDouble = true;
		bool tryDate = true;
		string emptyMarker = "%&";
		string[] sortedItems = new string[itemCount];
		for (int i = 0; i < itemCount; i++)
		{
			sortedItems[i] = emptyMarker;
		}
		int doubleFailures = 0;
		int dateFailures = 0;
		for (int sourceIndex = 0; sourceIndex < itemCount; sourceIndex++)
		{
			int j;
			string value2;
			for (j = 0; j < itemCount; j++)
			{
				string value1;
				string sortedValue;
				if (ascending == trueValue)
				{
					value1 = comboBox.Items[sourceIndex].ToString();
					sortedValue = (value2 = sortedItems[j]);
				}
				else
				{
					value2 = comboBox.Items[sourceIndex].ToString();
					sortedValue = (value1 = sortedItems[j]);
				}
				string currentSorted = sortedValue;
				if (tryDouble == trueValue)
				{
					try
					{
						if (strDecimal == ".")
						{
							value1 = value1.Replace(",", ".");
							value2 = value2.Replace(",", ".");
						}
						if (strDecimal == ",")
						{
							value1 = value1.Replace(".", ",");
							value2 = value2.Replace(".", ",");
						}
						if (j == 0)
							Convert.ToDouble(ascending ? value1 : value2);
					}
					catch (Exception)
					{
						doubleFailures++;
						tryDouble = ((doubleFailures > 2) ? false : tryDouble);
					}
				}
				if (tryDate == trueValue)
				{
					DateTime parsedDate;
					try
					{
						parsedDate = Convert.ToDateTime(value1);
					}
					catch (Exception)
					{
						dateFailures++;
						tryDate = ((dateFailures > 2) ? false : tryDate);
					}
				}
				if (CompareStrings(value1, value2, tryDouble) < 0 && currentSorted != emptyMarker)
				{
					// Shifts the sorted strings down one place to open slot j. The last slot is
					// still "%&" at this point.
					for (int k = (short)(itemCount - 1); k > j; k--)
					{
						sortedItems[k] = sortedItems[k - 1];
					}
					sortedItems[j] = comboBox.Items[sourceIndex].ToString();
					j = itemCount + 1;
				}
				else if (currentSorted == emptyMarker)
				{
					sortedItems[j] = comboBox.Items[sourceIndex].ToString();
					j = itemCount + 1;
				}
			}
		}
		comboBox.Items.Clear();
		for (int i = 0; i < itemCount; i++)
		{
			comboBox.Items.Add(sortedItems[i]);
		}
	}

	/// <summary>
	/// Returns the number of divider occurrences plus one, so an empty phrase gives 1. divider is
	/// compared one character at a time, so it must be one character long.
	/// </summary>
	private int CountWords(string phrase, string divider)
	{
		phrase = phrase.Trim();
		int dividerCount = 0;
		int length = phrase.Length;
		int i = 0;
		while (i < length)
		{
			if (phrase.Substring(i, 1) == divider)
			{
				dividerCount++;
			}
			i++;
		}
		return dividerCount + 1;
	}

	/// <summary>
	/// Counts spaces plus one, so doubled spaces count as extra words. An empty or all-space phrase
	/// gives 0.
	/// </summary>
	private int CountWords(string phrase)
	{
		phrase = phrase.Trim();
		if (phrase == "")
		{
			return 0;
		}
		int spaceCount = 0;
		int length = phrase.Length;
		int i = 0;
		while (i < length)
		{
			if (phrase.Substring(i, 1) == " ")
			{
				spaceCount++;
			}
			i++;
		}
		return spaceCount + 1;
	}

	/// <summary>
	/// Splits on a one-character divider and trims each word.
	/// </summary>
	private string[] GetWords(string phrase, string divider)
	{
		phrase = phrase.Trim();
		short wordCount = (short)CountWords(phrase, divider);
		if (wordCount == 0)
		{
			return new string[1] { "" };
		}
		string[] words = new string[wordCount];
		for (int i = 0; i < words.Length; i++)
		{
			words[i] = "";
		}
		// Example: "a, b" with "," gives "a" at the comma. After the loop the rest, " b", is
		// trimmed to "b". Adjacent dividers produce an empty entry, and an empty phrase gives
		// [""].
		int length = -1;
		int start = 0;
		int index = 0;
		for (int j = 0; j < phrase.Length; j++)
		{
			length++;
			if (phrase.Substring(j, 1).Contains(divider))
			{
				if (length >= 0)
				{
					words[index] = phrase.Substring(start, length);
					words[index] = words[index].Trim();
					index++;
				}
				if (index == CountWords(phrase, divider))
				{
					return words;
				}
				start = j + 1;
				length = -1;
			}
		}
		if (phrase.Length > 0)
		{
			// The word after the last divider is trimmed too.
			words[index] = phrase.Substring(start, length + 1).Trim();
		}
		return words;
	}

	/// <summary>
	/// Splits on single spaces. The word array is sized by CountWords and cut to the words found,
	/// so doubled spaces leave no null entries.
	/// </summary>
	private string[] GetWords(string phrase)
	{
		phrase = phrase.Trim();
		if (phrase == "")
		{
			return new string[0];
		}
		int start = 0;
		string[] words = new string[CountWords(phrase)];
		int length = 0;
		int index = 0;
		// The loop starts at 1, which is safe because the phrase is trimmed and cannot begin with
		// a space. length reset to −1 becomes 0 on the next character.
		for (int i = 1; i < phrase.Length; i++)
		{
			length++;
			if (phrase.Substring(i, 1).Contains(" "))
			{
				if (length != 0)
				{
					words[index] = phrase.Substring(start, length);
					index++;
				}
				if (index == CountWords(phrase))
				{
					return words;
				}
				start = i + 1;
				length = -1;
			}
		}
		words[index] = phrase.Substring(start, length + 1);
		Array.Resize(ref words, index + 1);
		return words;
	}

	/// <summary>
	/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and returns
	/// None.
	/// </summary>
	private UserAccess ConvertToUserAccess(short i)
	{
		if (i == 0)
		{
			return UserAccess.None;
		}
		if (i == 1)
		{
			return UserAccess.Limited;
		}
		if (i == 2)
		{
			return UserAccess.Full;
		}
		MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		return UserAccess.None;
	}

	/// <summary>
	/// Same count rule as CountWords with a divider, fixed to ';'.
	/// </summary>
	private int CountServerStrings(string phrase)
	{
		phrase = phrase.Trim();
		int separatorCount = 0;
		int length = phrase.Length;
		int i = 0;
		while (i < length)
		{
			if (phrase.Substring(i, 1) == ";")
			{
				separatorCount++;
			}
			i++;
		}
		return separatorCount + 1;
	}

	/// <summary>
	/// Splits a ';' separated list of server strings, trimming every part.
	/// </summary>
	private string[] GetServerStringArray(string phrase)
	{
		phrase = phrase.Trim();
		if (phrase.Trim() == "")
		{
			return new string[0];
		}
		int length = 0;
		string[] serverStrings = new string[CountServerStrings(phrase)];
		int index = 0;
		int start = 0;
		// A ';' at position 0 is not treated as a separator. A trailing ';' leaves an empty final
		// entry. Example: "a;b" gives ["a","b"], and "a;" gives ["a",""].
		for (int i = 1; i < phrase.Length; i++)
		{
			length++;
			if (phrase.Substring(i, 1).Contains(";"))
			{
				if (length >= 0)
				{
					serverStrings[index] = phrase.Substring(start, length);
					serverStrings[index] = serverStrings[index].Trim();
					index++;
				}
				if (index == CountServerStrings(phrase))
				{
					return serverStrings;
				}
				start = i + 1;
				length = -1;
			}
		}
		serverStrings[index] = phrase.Substring(start, length + 1).Trim();
		return serverStrings;
	}
}
