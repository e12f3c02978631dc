/*
 * Supplies the form's helper routines. Some probe binary data files for a leading type string or
 * save two settings values. Others validate and generate Luhn check digits, and CreateOCR uses the
 * generator together with configured field order and padding to build OCR numbers. An insertion
 * sort rebuilds ListView and ComboBox contents using a number, then date, then text comparison,
 * and other routines do %-wildcard matching against ';' or '|' separated patterns and split space
 * or ';' separated text. Path helpers strip characters and check or create directories, asking and
 * reporting in the language held in selectedLanguage. The routines read form fields such as
 * strDecimal, mainDirectory and the OCR settings, and declare no fields of their own.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class EmailView : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string, as
		/// BinaryReader.ReadString reads it, is exactly "Users"; a missing file, a short stream or
		/// any other exception gives false. If the FileStream constructor throws, file is still
		/// null, and the inner catch absorbs the exception from calling Close on it.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			BinaryReader reader;
			FileStream file = null;
			
			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				
				reader = new BinaryReader(file);
				
				if(reader.ReadString() != "Users")
				{
					file.Close();
					
					return false;
				}
				
				file.Close();
			}
			catch (Exception)
			{
				try
				{
					file.Close();
				}
				catch (Exception)
				{
				}
				
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Same probe as LoadUsersTest, but the header only has to start with "Settings", so
		/// further text may follow it. A header shorter than eight characters makes Substring
		/// throw, which the catch turns into false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			BinaryReader reader;
			FileStream file = null;
			
			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				
				reader = new BinaryReader(file);
				
				if(reader.ReadString().Substring(0, 8) != "Settings")
				{
					file.Close();
					
					return false;
				}
				
				file.Close();
			}
			catch (Exception)
			{
				try
				{
					file.Close();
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
		
		/// <summary>
		/// Overwrites Ekonomi.bin (FileMode.Create truncates it) with two length-prefixed strings:
		/// the flag as "True" or "False", then fileNameFileSettings. The file name is appended
		/// directly to mainDirectory with no separator added. Opening the file sits outside the
		/// try, so its exceptions reach the caller; only write failures return false.
		/// </summary>
		private bool SaveFileSettings()
		{
			FileStream file = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter writer = new BinaryWriter(file);
			
			try
			{
				writer.Write(useAdvancedFileSettings.ToString());
				writer.Write(fileNameFileSettings);
			}
			catch (Exception)
			{
				file.Close();
				
				return false;
			}
			
			file.Close();
			
			return true;
		}
		
		/// <summary>
		/// A null or empty fileName gives "", and an empty extension returns fileName unchanged.
		/// Dots are stripped from extension, so "txt" and ".txt" behave alike. With
		/// removeOtherExtensions everything from the first dot anywhere in fileName is cut,
		/// including a dot in a directory name: "report.old.pdf" with "txt" gives "report.txt", or
		/// "report.old.pdf.txt" when the flag is false.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			if(string.IsNullOrEmpty(fileName)) return "";
			if(string.IsNullOrEmpty(extension)) return fileName;
			
			extension = extension.Replace(".", "");
			
			if(removeOtherExtensions == true)
			{
				for(int i = 0; i < fileName.Length; i ++)
				{
					if(fileName.Substring(i, 1) == ".")
					{
						fileName = fileName.Substring(0, i);
						
						break;
					}
				}
			}
			
			return fileName + "." + extension;
		}
		
		/// <summary>
		/// Validates a number whose last digit is its Luhn check digit. Dashes and spaces are
		/// ignored; digits are weighted 1, 2, 1, 2... from the right, products above 9 lose 9, and
		/// the sum must end in 0. For "18": 8×1 + 1×2 = 10, so true. Any other non-digit returns
		/// false, and an input left empty sums to 0 and passes.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			int pointerStart;
			short result = 0;
			short multiplyWith = 1;
			short checkValue = 0;
			
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			
			pointerStart = strValue.Length;
			
			for(int i = pointerStart; i > 0; i --)
			{
				try
				{
					checkValue = short.Parse(strValue.Substring(i - 1, 1));
				}
				catch (Exception)
				{
					return false;
				}
				
				checkValue = (short)(checkValue * multiplyWith);
				
				if(checkValue > 9)
				{
					result = (short)(result + checkValue - 9);
				}
				else
				{
					result = (short)(checkValue + result);
				}
				
				// Alternates the weight between 1 and 2.
				multiplyWith = short.Parse((multiplyWith + 1).ToString());
				
				if(multiplyWith == 3)
				{
					multiplyWith = 1;
				}
			}
			
			return short.Parse(result.ToString()).ToString().EndsWith("0") == true;
		}
		
		/// <summary>
		/// Computes the check digit to append, so weighting starts at 2 on the rightmost digit, the
		/// position it will hold once the digit is added. The digit is 10 minus the last digit of
		/// the sum, with 10 mapped to 0. For "1": 1×2 = 2, giving "8", and "18" then passes
		/// CheckLuhn. Any character other than a digit, dash or space returns "E".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			int pointerStart;
			short result = 0;
			short multiplyWith = 2;
			short checkValue = 0;
			string firstOfResult;
			short luhn;
			
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			
			pointerStart = strValue.Length;
			
			for(int i = pointerStart; i > 0; i --)
			{
				try
				{
					checkValue = short.Parse(strValue.Substring(i - 1, 1));
				}
				catch (Exception)
				{
					return "E"; //Error
				}
				
				checkValue = (short)(checkValue * multiplyWith);
				
				if(checkValue > 9)
				{
					result = (short)(result + checkValue - 9);
				}
				else
				{
					result = (short)(checkValue + result);
				}
				
				multiplyWith = short.Parse((multiplyWith + 1).ToString());
				if(multiplyWith == 3) multiplyWith = 1;
			}
			
			firstOfResult = result.ToString();
			firstOfResult = firstOfResult.Substring(firstOfResult.Length - 1, 1);
			
			luhn = (short)(10 - short.Parse(firstOfResult));
			
			luhn = ((luhn == 10) ? (short)0 : luhn);
			
			return luhn.ToString();
		}
		
		/// <summary>
		/// Rebuilds listView ordered by column indexColumn (0 is the item text) with an insertion
		/// sort: each row in turn goes before the first placed row that compares greater
		/// (ascending) or smaller (descending), or into the first empty slot. Rows 5, 2, 9
		/// ascending give [5], then [2, 5], then [2, 5, 9]. Only texts are copied, into new items,
		/// so other item properties are not carried over. Each row can take up to count
		/// comparisons, so the work grows with the square of the row count.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			int count = listView.Items.Count;
			
			if(count >= 1)
			{
				string value1, value2, value2Temp;
				ListViewItem[] sortArray;
				int i, j;
				// Marks a slot of sortArray that holds no row yet.
				string oneSpace = "%&";
				short numOfSubItems = short.Parse(listView.Items[0].SubItems.Count.ToString()); //Since the sub items tell us the number of columns in this case
				bool tryDouble = true;
				bool tryDate = true;
				int count1, count2; //Count number of invalid outcomes
				
				// Turns off the control's own sorting so the items re-added at the end stay in the
				// order built here.
				listView.Sorting = SortOrder.None;
				
				this.Cursor = Cursors.WaitCursor;
				
				// Each placeholder gets its Text plus numOfSubItems added sub items, one more than
				// a source row has, which CloneListViewItem's Count - 1 bound relies on.
				sortArray = new ListViewItem[count];
				
				for(i = 0; i < count; i ++)
				{
					sortArray[i] = new ListViewItem();
					sortArray[i].Text = oneSpace;
					
					for(j = 0; j < numOfSubItems; j ++)
					{
						sortArray[i].SubItems.Add(oneSpace);
					}
				}
				
				count1 = 0;
				count2 = 0;
				
				for(i = 0; i < count; i ++)
				{
					for(j = 0; j < count; j ++)
					{
						// Descending swaps the operands, so a row goes before the first placed row
						// that is smaller than it.
						if(ascending == true)
						{
							value1 = listView.Items[i].SubItems[indexColumn].Text;
							value2Temp = sortArray[j].SubItems[indexColumn].Text;
						}
						else
						{
							value2Temp = listView.Items[i].SubItems[indexColumn].Text;
							value1 = sortArray[j].SubItems[indexColumn].Text;
						}
						
						// value2 keeps the slot's raw text for the empty-slot test, since
						// value2Temp may have had its separators replaced.
						value2 = sortArray[j].SubItems[indexColumn].Text;
						
						if(tryDouble == true)
						{
							try
							{
								// Normalises the decimal separator of value1 and value2Temp, which
								// are then passed on in normalised form to CompareStrings.
								if(strDecimal == ".") { value1 = value1.Replace(",", "."); value2Temp = value2Temp.Replace(",", "."); }
								if(strDecimal == ",") { value1 = value1.Replace(".", ","); value2Temp = value2Temp.Replace(".", ","); }
								
								if(j == 0)
									double.Parse(ascending ? value1 : value2Temp);
							}
							catch (Exception)
							{
								count1 ++;
								// After three values fail to parse, each row's own value parsed
								// once at its first comparison, numeric comparison is abandoned
								// for the rest of the sort; sentinel cells are not parsed.
								if(count1 > 2) tryDouble = false;
							}
						}
						
						// Each row's own value is tested as a date once, at j == 0; after three
						// failures CompareStrings no longer tries dates.
						if(tryDate == true && j == 0)
						{
							try
							{
								DateTime test = System.DateTime.Parse(ascending ? value1 : value2Temp);
							}
							catch (Exception)
							{
								count2 ++;
								if(count2 > 2) tryDate = false;
							}
						}
						
						// On a match, slots from j on move one place later, dropping the last
						// slot, which is still empty because fewer than count rows are placed at
						// this point; j = count + 1 then ends the inner loop.
						if(CompareStrings(value1, value2Temp, tryDouble, tryDate) < 0 && value2 != oneSpace)
						{
							for(int k = count - 1; k > j; k --)
							{
								CloneListViewItem(sortArray[k], sortArray[k-1]);
							}
							
							CloneListViewItem(sortArray[j], listView.Items[i]);
							
							j = count + 1;
						}
						else if(value2 == oneSpace)
						{
							CloneListViewItem(sortArray[j], listView.Items[i]);
							
							j = count + 1;
						}
					}
				}
				
				listView.Items.Clear();
				
				for(i = 0; i < count; i ++)
				{
					listView.Items.Add(sortArray[i]);
				}
				
				this.Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Copies texts from item2 into item1, where item1 is expected to be a placeholder with one
		/// sub item more than the source, hence the Count - 1 bound; SubItems[0] is the item text
		/// itself. Any exception, such as item2 having fewer sub items, stops the copying silently
		/// at that point.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				
				for(int i = 0; i < item1.SubItems.Count - 1; i ++)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Returns -1, 0 or 1 for numbers and dates; the string fallback returns string.Compare's sign.
		/// If a number parse fails, dates are tried next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			// double.Parse and DateTime.Parse follow the current culture, so the separator
			// replacement done by the sort routines decides how "1,5" or "1.5" parses.
			if(tryDouble == true)
			{
				try
				{
					double value1 = double.Parse(string1);
					double value2 = double.Parse(string2);
					
					if(value1 < value2)
					{
						return -1;
					}
					else if(value1 > value2)
					{
						return 1;
					}
					
					return 0;
				}
				catch (Exception)
				{
					//Nevermind, not a double then
				}
			}
			
			if(tryDate == true)
			{
				try
				{
					System.DateTime value1 = System.DateTime.Parse(string1);
					System.DateTime value2 = System.DateTime.Parse(string2);
					
					if(value1 < value2)
					{
						return -1;
					}
					else if(value1 > value2)
					{
						return 1;
					}
					
					return 0;
				}
				catch (Exception)
				{
					//Nevermind, not a datetime then
				}
			}
			
			// string.Compare is culture-sensitive and its result is narrowed to short; the callers
			// only test its sign.
			return (short)string.Compare(string1, string2);
		}
		
		/// <summary>
		/// Dates are never tried through this overload, so SortComboBox compares numbers or text
		/// only.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}
		
		/// <summary>
		/// Returns true when the trimmed strCheck matches any pattern in strSubStrings, split on
		/// ';' or '|' and trimmed. A lone "%" matches anything; "x" must equal strCheck, "x%" is a
		/// prefix test, "%x" a suffix test and "%x%" a substring test, all case-sensitive. A '%'
		/// only inside a pattern never matches. For "Invoice 12", "inv%;%12" is true through "%12"
		/// alone.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if(string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim())) return false;
			
			strCheck = strCheck.Trim();
			
			string[] arrayString;
			int arrayLength;
			short count = 0;
			short start = 0;
			
			arrayLength = 1;
			
			// The last character is not checked, so a trailing separator adds no entry.
			for(int i = 0; i < strSubStrings.Length - 1; i ++)
			{
				if(strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
				{
					arrayLength ++;
				}
			}
			
			arrayString = new string[arrayLength];
			for(int i = 0; i < arrayString.Length; i ++)
			{
				arrayString[i] = "";
			}
			
			count = 0;
			start = 0;
			// This guarantees the last pattern ends in a separator and gets cut out; the loop
			// stops once arrayLength entries are filled, so "abc%;%xyz" yields "abc%" and "%xyz".
			strSubStrings += ";;"; //Adds sub strings length 2 to start
			
			for(int i = 0; i < strSubStrings.Length - 1; i ++)
			{
				if(strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
				{
					arrayString[count] = strSubStrings.Substring(start, i - start).Trim();
					
					start = (short)(i + 1);
					
					count = (short)(count + 1);
					
					if(count == arrayString.Length) break;
				}
			}
			
			for(int i = 0; i < arrayString.Length; i ++)
			{
				if(arrayString[i] == "%") //It will find anything
				{
					return true;
				}
				else if(arrayString[i].Replace("%", "").Length > 0 && arrayString[i].Replace("%", "").Length <= strCheck.Length)
				{
					if(arrayString[i].Contains("%") == false && arrayString[i] == strCheck)
					{
						return true;
					}
					else if(arrayString[i].Substring(arrayString[i].Length - 1, 1) == "%" && arrayString[i].Substring(0, 1) == "%")
					{
						arrayString[i] = arrayString[i].Substring(1, arrayString[i].Length - 2); //Take out '%' on each side
						
						if(strCheck.Contains(arrayString[i]) == true || strCheck == arrayString[i])
						{
							return true;
						}
					}
					else if(arrayString[i].Substring(arrayString[i].Length - 1, 1) == "%") //End with '%'
					{
						arrayString[i] = arrayString[i].Substring(0, arrayString[i].Length - 1); //Take out '%'
						
						if(arrayString[i].Length <= strCheck.Length)
						{
							string strArray = arrayString[i]; //Using this to avoid CA1820
							
							if(strCheck.Substring(0, strArray.Length) == strArray)
							{
								return true;
							}
						}
					}
					else if(arrayString[i].Substring(0, 1) == "%") //Start with '%'
					{
						arrayString[i] = arrayString[i].Substring(1, arrayString[i].Length - 1); //Take out '%'
						
						if(arrayString[i].Length <= strCheck.Length)
						{
							string strArray = arrayString[i]; //Using this to avoid CA1820
							
							if(strCheck.Substring(strCheck.Length - arrayString[i].Length, strArray.Length) == strArray)
							{
								return true;
							}
						}
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Builds an OCR number. The customer, bill and organisation numbers are joined in the
		/// positions 1 to 3 given by the order fields, leaving out a part with any other order. The
		/// result is padded to minimumOcrNumber, first from fillOcrNumber and then with zeros, and
		/// cut to maximumOcrNumber. Its last two characters are then replaced by the last digit of
		/// that length and a GetLuhn digit, so the cut length is kept. Customer "123" at 1, bill
		/// "4567" at 2, minimum 6, maximum 25: "1234567" becomes "12345" + "7" + "4".
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if(ocrUse == false)
			{
				return "0";
			}
			
			string ocr = "";
			string luhn = "";
			
			// Parts sharing an order value are all appended, in customer, bill, organisation
			// sequence.
			if(ocrCustomerNumberOrder == 1) ocr += customerNumber;
			if(ocrBillNumberOrder == 1) ocr += billNumber;
			if(ocrOrganisationNumberOrder == 1) ocr += organisationNumber;
			
			if(ocrCustomerNumberOrder == 2) ocr += customerNumber;
			if(ocrBillNumberOrder == 2) ocr += billNumber;
			if(ocrOrganisationNumberOrder == 2) ocr += organisationNumber;
			
			if(ocrCustomerNumberOrder == 3) ocr += customerNumber;
			if(ocrBillNumberOrder == 3) ocr += billNumber;
			if(ocrOrganisationNumberOrder == 3) ocr += organisationNumber;
			
			if(ocr.Length < minimumOcrNumber)
			{
				short minFill = short.Parse((minimumOcrNumber - ocr.Length).ToString());
				
				if(minFill > fillOcrNumber.Length)
				{
					minFill = short.Parse(fillOcrNumber.Length.ToString());
				}
				
				ocr += fillOcrNumber.Substring(0, minFill);
			}
			
			// Zeros fill whatever fillOcrNumber could not supply.
			if(ocr.Length < minimumOcrNumber)
			{
				string fill = "0000000000000000000000000000000000000000";
				
				ocr += fill.Substring(0, minimumOcrNumber - ocr.Length);
			}
			
			short maxLength = maximumOcrNumber;
			
			if(ocr.Length > maxLength)
			{
				ocr = ocr.Substring(0, maxLength);
			}
			
			// For a two-digit length such as 12 this keeps the units digit "2".
			luhn = (ocr.Length).ToString();
			
			if(luhn.Length > 1)
			{
				luhn = luhn.Substring(1, 1);
			}
			
			ocr = ocr.Substring(0, ocr.Length - 2);
			
			ocr += luhn;
			
			// A non-digit in any part makes GetLuhn append "E".
			return ocr + GetLuhn(ocr);
		}
		
		/// <summary>
		/// Always strips ' and *; with fileName set it also strips : \ / ? " &lt; &gt; |, so the
		/// result can serve as a single name rather than a path.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			
			if(fileName == true)
			{
				path = path.Replace(@":", "");
				path = path.Replace(@"\", "");
				path = path.Replace(@"/", "");
				path = path.Replace(@"/", "");
				path = path.Replace("?", "");
				path = path.Replace("\"", "");
				path = path.Replace("<", "");
				path = path.Replace(">", "");
				path = path.Replace("|", "");
			}
			
			return path;
		}
		
		/// <summary>
		/// Returns true at once for an existing directory. Otherwise, with createPath set, the user
		/// is asked whether to create it, and false is returned on No or on failure, which is also
		/// reported; without createPath an invalid-path message is shown. Texts follow
		/// selectedLanguage, with the final else used for any code not listed.
		/// </summary>
		private bool ValidPath(string path, bool createPath) //Check that the given path exist
		{
			if(Directory.Exists(path))
			{
				return true;
			}
			else if(createPath == true)
			{
				string message;
				
				if(selectedLanguage == "en")
				{
					message = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if(selectedLanguage == "no")
				{
					message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if(selectedLanguage == "de")
				{
					message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if(selectedLanguage == "fi")
				{
					message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				
				if(MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
					string errorMessage;
					
					if(selectedLanguage == "en")
					{
						errorMessage = "Could not create directory.";
					}
					else if(selectedLanguage == "no")
					{
						errorMessage = "Kunne ikke opprette mappen.";
					}
					else if(selectedLanguage == "de")
					{
						errorMessage = "Kunne ikke oprette mappe.";
					}
					else if(selectedLanguage == "fi")
					{
						errorMessage = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						errorMessage = "Kunde inte skapa katalogen.";
					}
					
					MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					
					return false;
				}
			}
			else
			{
				string message;
				
				if(selectedLanguage == "en")
				{
					message = "The path is invalid.";
				}
				else if(selectedLanguage == "no")
				{
					message = "Filbanen er ugyldig.";
				}
				else if(selectedLanguage == "de")
				{
					message = "Filstien er ugyldig.";
				}
				else if(selectedLanguage == "fi")
				{
					message = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					message = "Sökvägen är ogiltig.";
				}
				
				MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				
				return false;
			}
		}
		
		/// <summary>
		/// Quiet counterpart of ValidPath: creates the directory without asking and reports failure
		/// only through the false result.
		/// </summary>
		private bool CreatePath(string path)
		{
			if(Directory.Exists(path))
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
		/// Same insertion sort as SortListView over the items' ToString texts. The items are
		/// replaced by those strings, so item objects that are not strings do not survive.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			int count = comboBox.Items.Count;
			
			if(count >= 1)
			{
				string value1, value2, value2Temp;
				String[] sortArray;
				int i, j;
				string oneSpace = "%&";
				bool tryDouble = true;
				bool tryDate = true; //Maybe this have some use in ComboBox
				int count1, count2; //Count number of invalid outcomes
				
				sortArray = new String[count];
				for(j = 0; j < count; j ++)
				{
					sortArray[j] = oneSpace;
				}
				
				count1 = 0;
				count2 = 0;
				
				for(i = 0; i < count; i ++)
				{
					for(j = 0; j < count; j ++)
					{
						if(ascending == true)
						{
							value1 = comboBox.Items[i].ToString();
							value2Temp = sortArray[j];
						}
						else
						{
							value2Temp = comboBox.Items[i].ToString();
							value1 = sortArray[j];
						}
						
						value2 = sortArray[j];
						
						if(tryDouble == true)
						{
							try
							{
								if(this.strDecimal == ".") { value1 = value1.Replace(",", "."); value2Temp = value2Temp.Replace(",", "."); }
								if(this.strDecimal == ",") { value1 = value1.Replace(".", ","); value2Temp = value2Temp.Replace(".", ","); }
								
								if(j == 0)
									double.Parse(ascending ? value1 : value2Temp);
							}
							catch (Exception)
							{
								count1 ++;
								if(count1 > 2) tryDouble = false;
							}
						}
						
						if(tryDate == true)
						{
							try
							{
								DateTime testD = System.DateTime.Parse(value1);
							}
							catch (Exception)
							{
								count2 ++;
								if(count2 > 2) tryDate = false;
							}
						}
						
						if(CompareStrings(value1, value2Temp, tryDouble) < 0 && value2 != oneSpace)
						{
							// Slots hold plain strings, so shifting references is enough and no
							// cloning is needed.
							for(int k = count - 1; k > j; k --)
							{
								sortArray[k] = sortArray[k - 1];
							}
							
							sortArray[j] = comboBox.Items[i].ToString();
							
							j = count + 1;
						}
						else if(value2 == oneSpace)
						{
							sortArray[j] = comboBox.Items[i].ToString();
							
							j = count + 1;
						}
					}
				}
				
				comboBox.Items.Clear();
				
				for(i = 0; i < count; i ++)
				{
					comboBox.Items.Add(sortArray[i]);
				}
			}
		}
		
		/// <summary>
		/// Counts single characters equal to divider in the trimmed phrase and adds one, so a
		/// divider longer than one character never matches and an empty phrase still gives 1.
		/// Adjacent dividers count separately: "a,b,,c" gives 4.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			
			// Count the words with the given divider:
			
			int phraseLength = phrase.Length;
			int count = 0;
			
			for(int i = 0; i < phraseLength; i ++)
			{
				if(phrase.Substring(i, 1) == divider)
				{
					count ++;
				}
			}
			
			return count + 1; //Words gets first, then dividers
		}
		
		/// <summary>
		/// Unlike the divider overload, a blank phrase gives 0. Every space counts, so "a  b" gives
		/// 3 though it holds two words; GetWords(phrase) shrinks its array for that.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			
			if(phrase == "")
			{
				return 0;
			}
			
			// Count the words with space as divider:
			
			int phraseLength = phrase.Length;
			int count = 0;
			
			for(int i = 0; i < phraseLength; i ++)
			{
				if(phrase.Substring(i, 1) == " ")
				{
					count ++;
				}
			}
			
			return count + 1; //Words gets first, then dividers
		}
		
		/// <summary>
		/// Splits phrase on divider into CountWords(phrase, divider) entries, each trimmed, keeping
		/// empty entries between adjacent dividers: "a, b,c" with "," gives ["a", "b", "c"], and an
		/// empty phrase gives [""].
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			
			short nWords = (short)CountWords(phrase, divider);
			
			string[] words;
			if(nWords == 0)
			{
				string[] words2 = new String[1];
				words2[0] = "";
				
				return words2;
			}
			else
			{
				words = new String[nWords];
			}
			
			// Fill array with empty strings
			
			for(int i = 0; i < words.Length; i ++) words[i] = "";
			
			// Save all words into array:
			
			int count = -1; //Count the length
			int countWords = 0; //Count number of words
			int start = 0; //Start value for substring
			
			for(int i = 0; i < phrase.Length; i ++)
			{
				count ++; //All words have at least 1 long lenght
				
				if(phrase.Substring(i, 1).Contains(divider) == true)
				{
					// At a divider, count equals i - start, the length of the segment before it.
					if(count >= 0)
					{
						words[countWords] = phrase.Substring(start, count);
						words[countWords] = words[countWords].Trim();
						
						countWords ++;
					}
					
					if(countWords == CountWords(phrase, divider))
					{
						return words;
					}
					
					start = i + 1;
					
					count = -1;
				}
			}
			
			if(phrase.Length > 0)
			{
				// The final segment runs from the last divider to the end of the phrase and is
				// trimmed.
				words[countWords] = phrase.Substring(start, count + 1).Trim();
			}

			return words;
		}
		
		/// <summary>
		/// Splits on spaces without trimming the pieces. The array is sized by the raw space count,
		/// a run of spaces stores nothing, and the array is then shrunk to the words found: "a  b"
		/// gives ["a", "b"].
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			
			if(phrase == "")
			{
				return new String[0];
			}
			
			string[] words = new String[CountWords(phrase)];

			int count = 0; //Count the length
			int start = 0; //Start value for substring
			int countWords = 0; //Count number of words

			for(int i = 1; i < phrase.Length; i ++) //Start at 1, single chars can not be divider
			{
				count ++; //All words have at least 1 long lenght

				if(phrase.Substring(i, 1).Contains(" ") == true)
				{
					if(count != 0)
					{
						words[countWords] = phrase.Substring(start, count);
						countWords ++;
					}
					
					if(countWords == CountWords(phrase))
					{
						return words;
					}
					
					start = i + 1;

					count = -1;
				}
			}

			// The final word runs from start to the end; for a one-character phrase the loop never
			// runs and this takes the whole phrase.
			words[countWords] = phrase.Substring(start, count + 1);
			Array.Resize(ref words, countWords + 1);

			return words;
		}
		
		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
		/// back to None.
		/// </summary>
		private UserAccess ConvertToUserAccess(short i)
		{
			if(i == 0)
			{
				return UserAccess.None;
			}
			else if(i == 1)
			{
				return UserAccess.Limited;
			}
			else if(i == 2)
			{
				return UserAccess.Full;
			}
			else
			{
				MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				return UserAccess.None;
			}
		}
		
		/// <summary>
		/// Same count as CountWords with ';' as the divider: separators plus one, so a non-blank
		/// string without ';' gives 1.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			
			// Count the strings with ';' as divider:
			
			int phraseLength = phrase.Length;
			int count = 0;
			
			for(int i = 0; i < phraseLength; i ++)
			{
				if(phrase.Substring(i, 1) == ";")
				{
					count ++;
				}
			}
			
			return count + 1; //Words gets first, then dividers
		}
		
		/// <summary>
		/// Splits a ';' separated list such as a server string. All segments, the final one
		/// too, are trimmed.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			
			if(phrase.Trim() == "")
			{
				return new String[0];
			}
			
			// Adjacent ';' keep an empty entry: "a; b;;c" gives ["a", "b", "", "c"].
			string[] words = new String[CountServerStrings(phrase)];
			
			int count = 0; //Count the length
			int countWords = 0; //Count number of words
			int start = 0; //Start value for substring
			
			for(int i = 1; i < phrase.Length; i ++) //Start at 1, single chars can not be divider
			{
				count ++; //All words have at least 1 long lenght
				
				if(phrase.Substring(i, 1).Contains(";") == true)
				{
					if(count >= 0)
					{
						words[countWords] = phrase.Substring(start, count);
						words[countWords] = words[countWords].Trim();
						countWords ++;
					}
					
					if(countWords == CountServerStrings(phrase))
					{
						return words;
					}
					
					start = i + 1;
					
					count = -1;
				}
			}
			
			words[countWords] = phrase.Substring(start, count + 1).Trim();
			
			return words;
		}
	}
}
