/*
 * Helpers for the form: header checks on binary files, writing the file-settings file, file name
 * and path cleanup, Luhn check digits, building an OCR reference, sorting list and combo box
 * contents, wildcard matching and splitting text into words or server entries. Both sort methods
 * run an insertion sort into a spare array and use CompareStrings, which orders values as numbers,
 * then dates, then text. CreateOCR builds on GetLuhn. Form fields such as strDecimal,
 * selectedLanguage and the ocr settings control how several of these methods behave.
 */
#pragma warning disable 1591

namespace Ekonomi
{
	public partial class StatisticsTableView : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true only when the file opens for reading and its first length-prefixed string
		/// is exactly "Users". Any exception, such as a missing or too-short file, gives false. The
		/// nested try in the catch absorbs the error from closing a stream that never opened,
		/// because fileStream is still null then.
		/// </summary>
		private bool LoadUsersTest(string fileName) {
			System.IO.FileStream fileStream = null;
			try {
				fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				if((new System.IO.BinaryReader(fileStream)).ReadString() != "Users") {
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch(System.Exception) {
				try {
					fileStream.Close();
				}
				catch(System.Exception) {
				}
				return false;
			}
			return true;
		}
		/// <summary>
		/// Like LoadUsersTest, but only the first 8 characters of the first string must be
		/// "Settings", so "Settings2" also passes. A first string shorter than 8 characters makes
		/// Substring throw, which returns false.
		/// </summary>
		private bool LoadSettingsTest(string fileName) {
			System.IO.FileStream fileStream = null;
			try {
				fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				if((new System.IO.BinaryReader(fileStream)).ReadString().Substring(0, 8) != "Settings") {
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch(System.Exception) {
				try {
					fileStream.Close();
				}
				catch(System.Exception) {
				}
				return false;
			}
			return true;
		}
		private bool LoadFileSettings() {
			return true;
		}
		private bool SaveFileSettings() {
			// FileMode.Create replaces any existing file. mainDirectory is joined without a
			// separator, so it is expected to end with one.
			System.IO.FileStream fileStream = new System.IO.FileStream(this.mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
			System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
			try {
				bool advanced = this.useAdvancedFileSettings;
				// The file holds two length-prefixed strings: the flag as "True" or "False", then
				// the settings file name.
				binaryWriter.Write(advanced.ToString());
				binaryWriter.Write(this.fileNameFileSettings);
			}
			catch(System.Exception) {
				return false;
			}
			fileStream.Close();
			return true;
		}
		/// <summary>
		/// Returns "" for a null or empty name and the name unchanged for an empty extension. Dots
		/// are stripped from the extension, so ".pdf" and "pdf" give the same result. Without
		/// removeOtherExtensions, "a.txt" with "pdf" gives "a.txt.pdf".
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) {
			if(string.IsNullOrEmpty(fileName)) {
				return "";
			}
			if(string.IsNullOrEmpty(extension)) {
				return fileName;
			}
			extension = extension.Replace(".", "");
			if(removeOtherExtensions == true) {
				// Cuts at the first dot in the string, so "report.old.txt" with "bin" becomes
				// "report.bin".
				for(int i = 0;  i < fileName.Length;  i = i + 1) {
					if(fileName.Substring(i, 1) == ".") {
						fileName = fileName.Substring(0, i);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}
		/// <summary>
		/// Dashes and spaces are removed first. Walking from the rightmost digit, weights alternate
		/// 1,2,1,2. A product above 9 adds product-9, which is the sum of its two digits. The input
		/// is valid when the sum ends in 0. Example: "18" gives 8*1 + 1*2 = 10, so true. "1234"
		/// gives 4+6+2+2 = 14, so false. Any non-digit makes ToInt16 throw and returns false. An
		/// empty string gives a sum of 0 and so true.
		/// </summary>
		private bool CheckLuhn(string strValue) {
			bool expectedResult = true;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			short weight = 1;
			short sum = 0;
			for(int i = length;  i > 0;  i = i-1) {
				short product;
				try {
					product = (short)(System.Convert.ToInt16(strValue.Substring(i-1, 1)) * weight);
				}
				catch(System.Exception) {
					return false;
				}
				if(product > 9) {
					sum = (short)(sum + product - 9);
				}else {
					sum = (short)(product + sum);
				}
				weight = (short)(weight + 1);
				if(weight == 3) {
					weight = 1;
				}
			}
			return (System.Convert.ToString(sum).EndsWith("0") == expectedResult);
		}
		/// <summary>
		/// Computes the check digit to append to a payload. The rightmost payload digit gets weight
		/// 2, because the appended digit will take weight 1 in CheckLuhn. Any non-digit returns
		/// "E".
		/// </summary>
		private string GetLuhn(string strValue) {
			string sumText;
			short checkDigit;
			short sum = 0;
			short weight = 2;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for(int i = length;  i > 0;  i = i-1) {
				short product;
				try {
					product = (short)(System.Convert.ToInt16(strValue.Substring(i-1, 1)) * weight);
				}
				catch(System.Exception) {
					return "E";
				}
				if(product > 9) {
					sum = (short)(sum + product - 9);
				}else {
					sum = (short)(product + sum);
				}
				weight = (short)(weight + 1);
				if(weight == 3) {
					weight = 1;
				}
			}
			sumText = System.Convert.ToString(sum);
			sumText = sumText.Substring(sumText.Length-1, 1);
			// The result is (10 - last digit of sum) mod 10. Example: "1" gives 1*2 = 2, so the
			// result is 8, and "18" then passes CheckLuhn.
			checkDigit = (short)(10-System.Convert.ToInt16(sumText));
			if(checkDigit == 10) {
				checkDigit = 0;
			}
			return System.Convert.ToString(checkDigit);
		}
		/// <summary>
		/// Row insertion sort on one column. Each source row is placed before the first filled slot
		/// it compares less than, shifting later slots down; otherwise it goes into the first empty
		/// slot. Rows that compare equal keep their input order. For descending order the operands
		/// are swapped. The column count comes from the first row.
		/// </summary>
		private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, bool ascending) {
			bool trueValue = true;
			System.Windows.Forms.ListViewItem[] sortedItems;
			int itemCount = listView.Items.Count;
			if(itemCount >= 1) {
				string value1;
				string value2;
				string currentSlot;
				string emptyMarker;
				bool tryDouble;
				bool tryDate;
				int doubleFailures;
				int dateFailures;
				int position;
				short subItemCount = (short)listView.Items[0].SubItems.Count;
				tryDouble = true;
				tryDate = true;
				// Turning off the control's own sorting keeps it from reordering the items when
				// they are re-added.
				listView.Sorting = System.Windows.Forms.SortOrder.None;
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				emptyMarker = "%&";
				// Every slot starts as a fresh item with the marker in its text and in each added
				// sub-item, so an unfilled slot can be recognised by its text.
				sortedItems = new System.Windows.Forms.ListViewItem[itemCount];
				for(int i = 0;  i < itemCount; i = i+1) {
					sortedItems[i] = new System.Windows.Forms.ListViewItem();
					sortedItems[i].Text = emptyMarker;
					for(int j = 0;  j < subItemCount; j = j+1) {
						sortedItems[i].SubItems.Add(emptyMarker);
					}
				}
				doubleFailures = 0;
				dateFailures = 0;
				for(int source = 0;  source < itemCount; source = source+1) {
					int target = 0;
					while (target < itemCount) {
						if(ascending == trueValue) {
							// In descending order the source value becomes value2, so "less than"
							// means greater in value.
							value1 = listView.Items[source].SubItems[(int)indexColumn].Text;
							value2 = sortedItems[target].SubItems[(int)indexColumn].Text;
						}else {
							value2 = listView.Items[source].SubItems[(int)indexColumn].Text;
							value1 = sortedItems[target].SubItems[(int)indexColumn].Text;
						}
						currentSlot = sortedItems[target].SubItems[(int)indexColumn].Text;
						// A parse is attempted once for each row. After the third failure,
						// numeric (or date) comparison is switched off for the rest of this sort,
						// and the remaining rows compare as text.
						if(tryDouble == trueValue) {
							try{
								// value1 and value2 have their decimal separator normalised to strDecimal.
								if(this.strDecimal == ".") {
									value1 = value1.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								if(this.strDecimal == ",") {
									value1 = value1.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								if(target == 0)
									System.Convert.ToDouble(ascending ? value1 : value2);
							}catch(System.Exception) {
								doubleFailures = doubleFailures + 1;
								if(doubleFailures > 2) {
									tryDouble = false;
								}
							}
						}
						// The date check also runs once per source row, on the source value, at
						// the first slot only.
						if(tryDate == trueValue && target == 0) {
							try{
								System.DateTime date = System.Convert.ToDateTime(ascending ? value1 : value2);
							}catch(System.Exception) {
								dateFailures = dateFailures + 1;
								if(dateFailures > 2) {
									tryDate = false;
								}
							}
						}
						// Example in ascending order with values "10", "9", "2": "10" fills slot
						// 0; 9 < 10 shifts it down, giving [9,10]; 2 < 9 gives [2,9,10]. A text
						// comparison would have put "10" before "9".
						if(this.CompareStrings(value1, value2, tryDouble, tryDate) < 0 && currentSlot != emptyMarker) {
							position = itemCount-1;
							if(position > target) {
								do {
									StatisticsTableView.CloneListViewItem(sortedItems[position], sortedItems[position-1]);
									position = position - 1;
								}while(position > target);
							}
							StatisticsTableView.CloneListViewItem(sortedItems[target], listView.Items[source]);
							// Setting target past itemCount ends the while loop once the row is
							// placed.
							target = itemCount+1;
						}else if(currentSlot == emptyMarker) {
							StatisticsTableView.CloneListViewItem(sortedItems[target], listView.Items[source]);
							target = itemCount+1;
						}
						target = target + 1;
					}
				}
				// The original items are replaced by the new copies.
				listView.Items.Clear();
				for(int i = 0;  i < itemCount; i = i+1) {
					listView.Items.Add(sortedItems[i]);
				}
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
		/// <summary>
		/// Copies the text of item2 into item1, sub-item by sub-item. Sub-item 0 is the item's own
		/// text. The loop bound comes from item1's count minus one. An exception, such as item2
		/// having fewer sub-items, is swallowed, which leaves the remaining sub-items unchanged.
		/// </summary>
		private static void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2) {
			try{
				item1.Text = item2.Text;
				for(int i = 0;  i < item1.SubItems.Count-1; i = i+1) {
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}catch(System.Exception) {
			}
		}
		/// <summary>
		/// Numbers are tried first. If a number parse fails, dates are tried next when tryDate is set,
		/// then text. Returns -1, 0 or 1 for numbers and dates.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate) {
			short result;
			if(tryDouble == true) {
				try{
					double number2;
					double number1 = System.Convert.ToDouble(string1);
					number2 = System.Convert.ToDouble(string2);
					if(number1 < number2) {
						result = -1;
						return result;
					}else if(number1 > number2) {
						result = 1;
						return result;
					}else {
						result = 0;
						return result;
					}
				}catch(System.Exception) {
				}
			}
			if(tryDate == true) {
				try{
					System.DateTime date2;
					System.DateTime date1 = System.Convert.ToDateTime(string1);
					date2 = System.Convert.ToDateTime(string2);
					if(date1 < date2) {
						result = -1;
						return result;
					}else if(date1 > date2) {
						result = 1;
						return result;
					}else {
						result = 0;
						return result;
					}
				}catch(System.Exception) {
				}
			}
			short compareResult;
			// string.Compare is culture-sensitive, and its sign is all the callers test.
			compareResult = (short)string.Compare(string1, string2);
			return compareResult;
		}
		/// <summary>
		/// Same comparison with date ordering switched off. SortComboBox uses this overload.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble) {
			return CompareStrings(string1, string2, tryDouble, false);
		}
		/// <summary>
		/// Matches text against patterns split on ';' or '|', each trimmed. A lone "%" matches any
		/// non-blank text. "abc" must be equal, "%abc%" must be contained, "abc%" is a prefix and
		/// "%abc" is a suffix. All matching is case-sensitive. Blank text or a blank pattern list
		/// returns false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings) {
			if(string.IsNullOrEmpty(strSubStrings.Trim()) == true || string.IsNullOrEmpty(strCheck.Trim()) == true) {
				return false;
			}
			strCheck = strCheck.Trim();
			int index;
			short count = 1;
			// The last character is skipped, so a trailing separator does not add an entry.
			for(index = 0; index < strSubStrings.Length-1; index = index+1) {
				if(strSubStrings.Substring(index, 1) == ";" || strSubStrings.Substring(index, 1) == "|") {
					count = (short)(count+1);
				}
			}
			string[] subStrings = new string[count];
			for(int i = 0;  i < subStrings.Length; i = i+1) {
				subStrings[i] = "";
			}
			short subStringIndex = 0;
			short startIndex = 0;
			// The appended separators end the last entry. Example: "ab%;%cd" yields "ab%" and
			// "%cd", and "abxx" then matches by prefix.
			strSubStrings = strSubStrings + ";;";
			for(index = 0; index < strSubStrings.Length-1; index = index + 1) {
				if(strSubStrings.Substring(index, 1) == ";" || strSubStrings.Substring(index, 1) == "|") {
					subStrings[subStringIndex] = strSubStrings.Substring(startIndex, index - startIndex).Trim();
					startIndex = (short)(index + 1);
					subStringIndex = (short)(subStringIndex + 1);
					if(subStringIndex == subStrings.Length) {
						break;
					}
				}
			}
			for(int i = 0;  i < subStrings.Length; i = i+1) {
				if(subStrings[i] == "%") {
					return true;
				}
				// A pattern is skipped when, without its '%' characters, it is empty or longer
				// than the text. A '%' only in the middle of a pattern fits no branch and never
				// matches.
				if(subStrings[i].Replace("%", "").Length > 0 && subStrings[i].Replace("%", "").Length <= strCheck.Length) {
					if(subStrings[i].Contains("%") == false) {
						if(subStrings[i] == strCheck) {
							return true;
						}
					}else if(subStrings[i].Substring(subStrings[i].Length-1, 1) == "%" && subStrings[i].Substring(0, 1) == "%") {
						subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length-2);
						if(strCheck.Contains(subStrings[i]) || strCheck == subStrings[i]) {
							return true;
						}
					}else if(subStrings[i].Substring(subStrings[i].Length-1, 1) == "%") {
						subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length-1);
						if(subStrings[i].Length <= strCheck.Length) {
							string prefix = subStrings[i];
							if(strCheck.Substring(0, prefix.Length) == prefix) {
								return true;
							}
						}
					}else if(subStrings[i].Substring(0, 1) == "%") {
						subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length-1);
						if(subStrings[i].Length <= strCheck.Length) {
							string suffix = subStrings[i];
							if(strCheck.Substring(strCheck.Length - subStrings[i].Length, suffix.Length) == suffix) {
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Returns "0" when OCR is off. Parts are appended by their order value 1, 2 or 3; a part
		/// with any other order is left out, and parts that share an order follow customer, bill,
		/// organisation. The result is padded up to minimumOcrNumber, first from fillOcrNumber and
		/// then with zeros, and cut to maximumOcrNumber. Its last two characters are then replaced
		/// by a length digit and a Luhn check digit, so the final length stays the same.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber) {
			if(this.ocrUse == false) {
				return "0";
			}
			string ocr = "";
			if(this.ocrCustomerNumberOrder == 1) {
				ocr = ocr + customerNumber;
			}
			if(this.ocrBillNumberOrder == 1) {
				ocr = ocr + billNumber;
			}
			if(this.ocrOrganisationNumberOrder == 1) {
				ocr = ocr + organisationNumber;
			}
			if(this.ocrCustomerNumberOrder == 2) {
				ocr = ocr + customerNumber;
			}
			if(this.ocrBillNumberOrder == 2) {
				ocr = ocr + billNumber;
			}
			if(this.ocrOrganisationNumberOrder == 2) {
				ocr = ocr + organisationNumber;
			}
			if(this.ocrCustomerNumberOrder == 3) {
				ocr = ocr + customerNumber;
			}
			if(this.ocrBillNumberOrder == 3) {
				ocr = ocr + billNumber;
			}
			if(this.ocrOrganisationNumberOrder == 3) {
				ocr = ocr + organisationNumber;
			}
			if(ocr.Length < this.minimumOcrNumber) {
				short fillLength = (short)(this.minimumOcrNumber - ocr.Length);
				if(fillLength > this.fillOcrNumber.Length) {
					fillLength = (short)this.fillOcrNumber.Length;
				}
				ocr = ocr + this.fillOcrNumber.Substring(0, fillLength);
			}
			if(ocr.Length < this.minimumOcrNumber) {
				string zeros = "0000000000000000000000000000000000000000";
				ocr = ocr + zeros.Substring(0, this.minimumOcrNumber - ocr.Length);
			}
			short maximumLength = this.maximumOcrNumber;
			if(ocr.Length > maximumLength) {
				ocr = ocr.Substring(0, maximumLength);
			}
			// For lengths 10 to 99 this keeps the units digit.
			string lengthDigit = System.Convert.ToString(ocr.Length);
			if(lengthDigit.Length > 1) {
				lengthDigit = lengthDigit.Substring(1, 1);
			}
			// Needs at least two characters. Example: "123" and "45" with a minimum of 8 and no
			// fill give "12345000". That becomes "1234508", and GetLuhn appends 8, giving
			// "12345088".
			ocr = ocr.Substring(0, ocr.Length - 2);
			ocr = ocr + lengthDigit;
			ocr = ocr + this.GetLuhn(ocr);
			return ocr;
		}
		/// <summary>
		/// Always strips ' and *. With fileName set, it also removes separators and other reserved
		/// characters, so "a/b:c*.txt" becomes "abc.txt".
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName) {
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if(fileName == true) {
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
		/// An existing directory returns true at once. Otherwise, with createPath, the user is
		/// asked Yes/No and the directory is created on Yes. When creation fails, or without
		/// createPath, a message is shown and false is returned. Texts are chosen by
		/// selectedLanguage, and an unlisted code falls to the last branch.
		/// </summary>
		private bool ValidPath(string path, bool createPath) {
			string message, question;
			short created;
			if(System.IO.Directory.Exists(path) == true) {
				return true;
			}
			if(createPath == true) {
				if(this.selectedLanguage == "en") {
					question = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}else if(this.selectedLanguage == "no") {
					question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}else if(this.selectedLanguage == "de") {
					question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}else if(this.selectedLanguage == "fi") {
					question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}else {
					question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if(System.Windows.Forms.MessageBox.Show(this, question, GetMessageTitle(question), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) {
					return false;
				}
				try{
					System.IO.Directory.CreateDirectory(path);
					created = 1;
				}catch(System.Exception) {
					if(this.selectedLanguage == "en") {
						message = "Could not create directory.";
					}else if(this.selectedLanguage == "no") {
						message = "Kunne ikke opprette mappen.";
					}else if(this.selectedLanguage == "de") {
						message = "Kunne ikke oprette mappe.";
					}else if(this.selectedLanguage == "fi") {
						message = "Hakemistoa ei voitu luoda.";
					}else {
						message = "Kunde inte skapa katalogen.";
					}
					System.Windows.Forms.MessageBox.Show(message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					return false;
				}
				return (created == 1);
			}
			if(this.selectedLanguage == "en") {
				message = "The path is invalid.";
			}else if(this.selectedLanguage == "no") {
				message = "Filbanen er ugyldig.";
			}else if(this.selectedLanguage == "de") {
				message = "Filstien er ugyldig.";
			}else if(this.selectedLanguage == "fi") {
				message = "Hakemistoa ei voitu luoda.";
			}else {
				message = "Sökvägen är ogiltig.";
			}
			System.Windows.Forms.MessageBox.Show(message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			return false;
		}
		/// <summary>
		/// Silent variant of ValidPath: true if the directory exists or could be created, false on
		/// any creation error.
		/// </summary>
		private bool CreatePath(string path) {
			if(System.IO.Directory.Exists(path) == true) {
				return true;
			}
			try{
				System.IO.Directory.CreateDirectory(path);
				return true;
			}catch(System.Exception) {
				return false;
			}
		}
		/// <summary>
		/// Same insertion sort as SortListView, but on the item strings. Items are re-added as
		/// their ToString() text. Because the three-argument CompareStrings is used, dates never
		/// affect the order.
		/// </summary>
		private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending) {
			bool trueValue = true;
			string[] sortedItems;
			short itemCount = (short)comboBox.Items.Count;
			if(itemCount >= 1) {
				string value1;
				string value2;
				string currentSlot;
				string emptyMarker;
				bool tryDouble = true;
				bool tryDate = true;
				int doubleFailures;
				int dateFailures;
				int position;
				emptyMarker = "%&";
				sortedItems = new string[itemCount];
				for(int i = 0;  i < itemCount; i = i+1) {
					sortedItems[i] = emptyMarker;
				}
				doubleFailures = 0;
				dateFailures = 0;
				for(int source = 0;  source < itemCount; source = source+1) {
					int target = 0;
					while (target < itemCount) {
						if(ascending == trueValue) {
							value1 = comboBox.Items[source].ToString();
							currentSlot = sortedItems[target];
							value2 = currentSlot;
						}else {
							value2 = comboBox.Items[source].ToString();
							currentSlot = sortedItems[target];
							value1 = currentSlot;
						}
						if(tryDouble == trueValue) {
							try{
								if(this.strDecimal == ".") {
									value1 = value1.Replace(",", ".");
									value2 = value2.Replace(",", ".");
								}
								if(this.strDecimal == ",") {
									value1 = value1.Replace(".", ",");
									value2 = value2.Replace(".", ",");
								}
								if(target == 0)
									System.Convert.ToDouble(ascending ? value1 : value2);
							}catch(System.Exception) {
								doubleFailures = doubleFailures + 1;
								if(doubleFailures > 2) {
									tryDouble = false;
								}
							}
						}
						if(tryDate == trueValue) {
							try{
								System.DateTime date = System.Convert.ToDateTime(value1);
							}catch(System.Exception) {
								dateFailures = dateFailures + 1;
								if(dateFailures > 2) {
									tryDate = false;
								}
							}
						}
						if(this.CompareStrings(value1, value2, tryDouble) < 0 && currentSlot != emptyMarker) {
							position = itemCount-1;
							if(position > target) {
								do {
									sortedItems[position] = sortedItems[position-1];
									position = position-1;
								}while(position > target);
							}
							sortedItems[target] = comboBox.Items[source].ToString();
							target = itemCount+1;
						}else if(currentSlot == emptyMarker) {
							sortedItems[target] = comboBox.Items[source].ToString();
							target = itemCount+1;
						}
						target = target + 1;
					}
				}
				comboBox.Items.Clear();
				for(int i = 0;  i < itemCount; i = i+1) {
					comboBox.Items.Add(sortedItems[i]);
				}
			}
		}
		/// <summary>
		/// Counts occurrences of a one-character divider in the trimmed phrase, plus one. An empty
		/// phrase gives 1, and "a;;b" gives 3 because adjacent dividers count an empty word.
		/// </summary>
		private int CountWords(string phrase, string divider) {
			phrase = phrase.Trim();
			int result;
			int length = phrase.Length;
			int dividerCount = 0;
			for(int i = 0;  i < length; i = i+1) {
				if(phrase.Substring(i, 1) == divider) {
					dividerCount = dividerCount + 1;
				}
			}
			result = dividerCount + 1;
			return result;
		}
		/// <summary>
		/// Counts spaces plus one, and a blank phrase gives 0. Each space counts, so "a  b" gives
		/// 3.
		/// </summary>
		private int CountWords(string phrase) {
			phrase = phrase.Trim();
			if(phrase == "") {
				return 0;
			}
			int result;
			int length = phrase.Length;
			int spaceCount = 0;
			for(int i = 0;  i < length; i = i+1) {
				if(phrase.Substring(i, 1) == " ") {
					spaceCount = spaceCount + 1;
				}
			}
			result = spaceCount + 1;
			return result;
		}
		/// <summary>
		/// Splits on the divider and trims each word. Example: "a, b,c" with "," gives "a", "b" and
		/// "c". An empty phrase gives a one-element array holding "".
		/// </summary>
		private string[] GetWords(string phrase, string divider) {
			phrase = phrase.Trim();
			
			int wordIndex;
			int wordLength;
			int startIndex;
			int index;
			string[] emptyResult;
			string[] words = new string[this.CountWords(phrase, divider)];
			if(words.Length == 0) {
				emptyResult = new string[1];
				emptyResult[0] = "";
				return emptyResult;
			}
			for(int i = 0;  i < words.Length; i = i+1) {
				words[i] = "";
			}
			
			wordLength = -1;
			wordIndex = 0;
			startIndex = 0;
			for(index = 0;  index < phrase.Length; index = index + 1) {
				// wordLength holds the number of characters since the last divider. It is reset to
				// -1 so that the next step brings it to 0.
				wordLength = wordLength + 1;
				if(phrase.Substring(index, 1).Contains(divider) == true) {
					if(wordLength >= 0) {
						words[wordIndex] = phrase.Substring(startIndex, wordLength);
						words[wordIndex] = words[wordIndex].Trim();
						wordIndex = wordIndex + 1;
					}
					if(wordIndex == CountWords(phrase, divider)) {
						return words;
					}
					startIndex = index+1;
					wordLength = -1;
				}
			}
			
			if(phrase.Length > 0) {
				// The last segment is taken after the loop. Example: for "a,b", startIndex is 2
				// and wordLength+1 is 1, which gives "b".
				words[wordIndex] = phrase.Substring(startIndex, wordLength+1).Trim();
			}
			return words;
		}
		/// <summary>
		/// Splits on spaces. The array sized by CountWords is cut to the words actually found, so
		/// runs of spaces collapse: "a  b" gives a count of 3 but returns "a" and "b". A blank
		/// phrase returns an empty array.
		/// </summary>
		private string[] GetWords(string phrase) {
			phrase = phrase.Trim();
			
			int wordIndex;
			int wordLength;
			int startIndex;
			int index;
			string[] words = new string[this.CountWords(phrase)];
			if(phrase == "") {
				return new string[0];
			}
			wordLength = 0;
			wordIndex = 0;
			startIndex = 0;
			// Starting at index 1 means the first character is never a separator; a leading space
			// is already removed by the trim.
			for(index = 1;  index < phrase.Length; index = index + 1) {
				wordLength = wordLength + 1;
				if(phrase.Substring(index, 1).Contains(" ") == true) {
					// Zero length here means a second space in a row, so no empty word is stored.
					if(wordLength != 0) {
						words[wordIndex] = phrase.Substring(startIndex, wordLength);
						wordIndex = wordIndex + 1;
					}
					if(wordIndex == this.CountWords(phrase)) {
						return words;
					}
					startIndex = index+1;
					wordLength = -1;
				}
			}
			
			words[wordIndex] = phrase.Substring(startIndex, wordLength+1);
			System.Array.Resize(ref words, wordIndex + 1);
			return words;
		}
		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
		/// returns None.
		/// </summary>
		private StatisticsTableView.UserAccess ConvertToUserAccess(short value) {
			if(value == 0) {
				return StatisticsTableView.UserAccess.None;
			}else if(value == 1) {
				return StatisticsTableView.UserAccess.Limited;
			}else if(value == 2) {
				return StatisticsTableView.UserAccess.Full;
			}
			System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			return StatisticsTableView.UserAccess.None;
		}
		/// <summary>
		/// Number of ';' characters in the trimmed phrase plus one, so "a;;b" gives 3.
		/// </summary>
		private int CountServerStrings(string phrase) {
			phrase = phrase.Trim();
			int result;
			int length = phrase.Length;
			int separatorCount = 0;
			for(int i = 0;  i < length; i = i+1) {
				if(phrase.Substring(i, 1) == ";") {
					separatorCount = separatorCount + 1;
				}
			}
			result = separatorCount + 1;
			return result;
		}
		/// <summary>
		/// Splits on ';' into trimmed entries, and a blank phrase gives an empty array. The last
		/// entry is trimmed too.
		/// </summary>
		private string[] GetServerStringArray(string phrase) {
			phrase = phrase.Trim();
			
			int serverIndex;
			int serverLength;
			int startIndex;
			int index;
			if(phrase.Trim() == "") {
				return new string[0];
			}
			string[] servers = new string[this.CountServerStrings(phrase)];
			serverLength = 0;
			serverIndex = 0;
			startIndex = 0;
			// Example: "a; b" gives "a" and "b". "a;;b" gives "a", "" and "b", because an empty
			// entry between separators is kept.
			for(index = 1;  index < phrase.Length; index = index + 1) {
				serverLength = serverLength + 1;
				if(phrase.Substring(index, 1).Contains(";") == true) {
					if(serverLength >= 0) {
						servers[serverIndex] = phrase.Substring(startIndex, serverLength);
						servers[serverIndex] = servers[serverIndex].Trim();
						serverIndex = serverIndex + 1;
					}
					if(serverIndex == this.CountServerStrings(phrase)) {
						return servers;
					}
					startIndex = index+1;
					serverLength = -1;
				}
			}
			
			// serverLength+1 is the length of the final entry after the last ';', counted the same
			// way as in GetWords.
			servers[serverIndex] = phrase.Substring(startIndex, serverLength+1).Trim();
			return servers;
		}
	}
}

#pragma warning restore 1591
