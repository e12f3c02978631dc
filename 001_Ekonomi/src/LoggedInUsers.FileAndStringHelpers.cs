/*
 * Helpers for the LoggedInUsers form that check the string header of binary files, save two file
 * settings, build file names, compute and check Luhn check digits, assemble OCR reference numbers,
 * sort ListView and ComboBox contents, match text against %-wildcard pattern lists, validate or
 * create directories with prompts in the selected language, and split strings into words. The two
 * sort methods work the same way. Each item is inserted into a buffer prefilled with the "%&"
 * placeholder, and CompareStrings orders the keys. CreateOCR ends by calling GetLuhn.
 * SaveFileSettings writes length-prefixed strings, the format that the two header tests read back.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
	public partial class LoggedInUsers : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string is exactly
		/// "Users"; any exception, such as a missing file or unreadable data, yields false.
		/// </summary>
		bool LoadUsersTest(string fileName)
		{
			FileStream stmTest = null;
			try 
			{
				stmTest = new FileStream(fileName,FileMode.Open, FileAccess.Read);							
				BinaryReader binReader = new BinaryReader(stmTest);
				string str = binReader.ReadString();
				if (str != "Users") 
				{
					stmTest.Close();
					return false;
				}
				stmTest.Close();
			}
			catch (Exception ex) 
			{
				try 
				{
					// stmTest is still null when the FileStream constructor threw, so Close raises
					// here and the inner catch absorbs it.
					stmTest.Close();
				}
				catch (Exception ex2)
				{
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true when the file's first string starts with "Settings", so later text after
		/// those eight characters is allowed.
		/// </summary>
		bool LoadSettingsTest(string fileName)
		{
			FileStream stmTest = null;
			try 
			{
				stmTest = new FileStream(fileName,FileMode.Open, FileAccess.Read);							
				BinaryReader binReader = new BinaryReader(stmTest);
				string str = binReader.ReadString();
				// A header shorter than eight characters makes Substring throw, and the catch
				// below turns that into false.
				if (str.Substring(0,8) != "Settings") 
				{
					stmTest.Close();
					return false;
				}
				stmTest.Close();
			}
			catch (Exception ex) 
			{
				try 
				{
					stmTest.Close();
				}
				catch (Exception ex2)
				{
				}
				return false;
			}
			return true;
		}


		/// <summary>
		/// Reads nothing and reports success.
		/// </summary>
		bool LoadFileSettings()
		{
			return true;			
		}

		bool SaveFileSettings()
		{
			// FileMode.Create replaces any existing Ekonomi.bin, and the two strings are written
			// in a fixed order that a reader must follow.
			FileStream stmSettingsFile = new FileStream(mainDirectory + "Ekonomi.bin",FileMode.Create);
			BinaryWriter binWriter = new BinaryWriter(stmSettingsFile);	
			try
			{
				// The flag is stored as its text form, "True" or "False", not as a binary bool.
				binWriter.Write(useAdvancedFileSettings.ToString());
				binWriter.Write(fileNameFileSettings);
			}
			catch (Exception ex)
			{
				return false;
			}						
			stmSettingsFile.Close();
			return true;
		}

		/// <summary>
		/// removeOtherExtension removes the other extension otherwise it will be extensionname.extension.extension
		/// </summary>
		string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			bool intResult = true;
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension)) 
			{
				return fileName;
			}
			// Dots are stripped so ".txt" and "txt" both give one separator, e.g. ("report",
			// ".txt", false) gives "report.txt".
			extension = extension.Replace(".","");
				if (removeOtherExtensions == intResult) 
				{
				// Cuts the name at its first dot, so ("report.v2.doc", "pdf", true) gives
				// "report.pdf" while false gives "report.v2.doc.pdf".
				for (int i = 0;i < fileName.Length;i++)
				{
					if (fileName.Substring(i,1) == ".") 
					{			
						fileName = fileName.Substring(0,i);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}

		/// <summary>
		/// Luhn check: after removing dashes and spaces, digits from the right get weights
		/// 1,2,1,2..., and the number is valid when the sum ends in 0. Example: "79927398713" sums
		/// to 70, so true.
		/// </summary>
		bool CheckLuhn(string strValue)
		{
			bool boolFalse = true;
			int dblLength = strValue.Length;
			short dblWeight = 1;
			short dblSum = 0;
			short dblProdukt = 0;
			dblWeight = 1;
			strValue = strValue.Replace("-","");
			strValue = strValue.Replace(" ","");
			dblLength = strValue.Length;
			
			for (int i = dblLength;i > 0;i--)
			{
				try
				{
					// A character that is not a digit makes Convert.ToInt16 throw, and the whole
					// value is rejected.
					dblProdukt = (short) (System.Convert.ToInt16(strValue.Substring((i - 1),1)) * dblWeight);
				}
				catch (Exception ex)
				{
					return false;
				}
				// Subtracting 9 from a doubled digit of 10 to 18 equals adding its two digits,
				// e.g. 16 counts as 7.
				if (dblProdukt > 9)					
					dblSum = (short) (dblSum + dblProdukt - 9);					
				else					
					dblSum =(short) (dblProdukt + dblSum);					
				
				dblWeight = (short) (dblWeight + 1);
				if (dblWeight == 3)
					dblWeight = 1;
			}
			// An empty string after stripping leaves the sum at 0, which ends in "0" and so
			// passes.
			return System.Convert.ToString(dblSum).EndsWith("0") == boolFalse;
		}

		#region GetLuhn
		/// <summary>
		/// Computes the Luhn check digit to append to strValue, returning "E" when a character is
		/// not a digit.
		/// </summary>
		string GetLuhn(string strValue)
		{
			int dblLength = strValue.Length;
			// Weighting starts at 2 because the appended check digit will take weight 1 at the far
			// right.
			short dblWeight = 2;
			short dblSum = 0;
			short dblProdukt = 0;
			dblWeight = 2;
			string strTemp;
			string strCheckDigit;
			
			strValue = strValue.Replace("-","");
			strValue = strValue.Replace(" ","");
			dblLength = strValue.Length;
			
			for (int i = dblLength;i > 0;i--)
			{
				try
				{
					dblProdukt = (short) (System.Convert.ToInt16(strValue.Substring((i - 1),1)) * dblWeight);
				}
				catch (Exception ex)
				{
					return "E";
				}
				if (dblProdukt > 9)
					dblSum = (short) (dblSum + dblProdukt - 9);					
				else
					dblSum = (short) (dblProdukt + dblSum);					
				
				dblWeight = (short) (dblWeight + 1);
				if (dblWeight == 3)
					dblWeight = 1;									
			}
			strTemp = System.Convert.ToString(dblSum);
			strCheckDigit = strTemp.Substring((strTemp.Length - 1),1);
			// Example: "7992739871" sums to 67, so the digit is 10-7 = 3. A sum ending in 0 gives
			// 10, which is mapped to 0.
			dblWeight = (short) (10 - System.Convert.ToInt16(strCheckDigit));
			if (dblWeight == 10)			
				dblWeight = 0;			
			
			return System.Convert.ToString(dblWeight);
		}		
		#endregion

		/// <summary>
		/// indexColumn 0 = first column. ascending = true : ascending, false : descending
		/// </summary>
		void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			bool boolTrue = true;
			int i;
			// An empty list is left untouched, cursor included.
			int intCount = listView.Items.Count;
			if (intCount >= 1)
			{				
				// The subitem count of the first row sizes every buffer row.
				short ixSubItems = (short) listView.Items[0].SubItems.Count;
				string string1;
				string string2;
				bool tryDouble = true;
				bool tryDate = true;
				// Automatic sorting is turned off so the control keeps the order in which items
				// are added back.
				listView.Sorting = System.Windows.Forms.SortOrder.None;
				this.Cursor = Cursors.WaitCursor;
				string TempString = "%&";
				// Buffer rows hold the "%&" placeholder in every column; a placeholder slot marks
				// the first free position.
				ListViewItem[] tempListView = new ListViewItem[intCount];
				for (int k = 0;k < intCount;k++)
				{
					tempListView[k] = new ListViewItem();
					tempListView[k].Text = TempString;
					for (int m = 0;m < ixSubItems;m++)
					{
						tempListView[k].SubItems.Add(TempString);
					}
				}
				int string1Err = 0;
				int string1ErrDate = 0;
				// Insertion sort: for each source row j, scan the buffer until a larger key or a
				// free slot is found.
				for (int j = 0;j < intCount;j++)
				{
					for (i = 0;i < intCount;i++)
					{						
						// Descending swaps the operands so the "less than" test below inserts
						// before smaller keys instead.
						if (ascending == boolTrue)
						{
							string1 = listView.Items[j].SubItems[(short)(indexColumn)].Text;
							string2 = tempListView[i].SubItems[(short)(indexColumn)].Text;
						}
						else
						{
							string2 = listView.Items[j].SubItems[(short)(indexColumn)].Text;
							string1 = tempListView[i].SubItems[(short)(indexColumn)].Text;
						}
						string string3 = tempListView[i].SubItems[(short)(indexColumn)].Text;
						if (tryDouble == boolTrue)
						{
							try
							{
								// Both separators are mapped to the current decimal character so
								// "1,5" and "1.5" parse alike; only the compared strings change,
								// not the copied row.
								if (strDecimal == ".")
								{
									string1 = string1.Replace(",",".");
									string2 = string2.Replace(",",".");
								}
								if (strDecimal == ",")
								{
									string1 = string1.Replace(".",",");
									string2 = string2.Replace(".",",");
								}
								// Only the source row's own key is test-parsed, once per row at i
								// == 0.
								if (i == 0)
									System.Convert.ToDouble(ascending ? string1 : string2);
							}
							catch (Exception ex)
							{
								// From the third row whose key is not a number, numbers are no
								// longer tried for the rows that follow.
								string1Err++;
								if (string1Err > 2)
									tryDouble = false;

							}
						}
							
						if (tryDate == boolTrue && i == 0)
						{
							try
							{								
								DateTime tryDate1 = System.Convert.ToDateTime(ascending ? string1 : string2);
								
							}
							catch (Exception ex)
							{								
								string1ErrDate++;
								if (string1ErrDate > 2)
									tryDate = false;

							}
						}

						// The placeholder check keeps a free slot from being treated as a real
						// key; the free slot is filled by the else branch.
						if (CompareStrings(string1,string2,tryDouble,tryDate) < 0 && string3 != TempString) 
						{	
							// Shifts the rows from i onward down one place, dropping the last
							// slot, which is still a placeholder while rows remain to insert.
							for (int l = intCount - 1;l > i;l--)
							{
								CloneListViewItem(tempListView[l], tempListView[l - 1]);
							}
							CloneListViewItem(tempListView[i], listView.Items[j]);							
							// Setting i past the end stops the scan once the row is placed.
							i = intCount + 1;
						}
						else
						{
							if (string3 == TempString)
							{								
								CloneListViewItem(tempListView[i],listView.Items[j]);
								i = intCount + 1;
							}
						}
					}
				}
					
					
				// Source rows are replaced by the buffer rows, not moved.
				listView.Items.Clear();					
				for (int j = 0;j < intCount;j++)
					listView.Items.Add(tempListView[j]);					

				this.Cursor = Cursors.Default;
			}			
		}

		/// <summary>
		/// Copies the text of item2's columns into item1, swallowing any exception such as item2
		/// having fewer subitems.
		/// </summary>
		void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				// Buffer rows have one subitem more than the source rows (Text plus the added
				// ones), so stopping one short copies exactly the source's columns.
				for (int ii = 0;ii < item1.SubItems.Count - 1;ii++)
				{
					item1.SubItems[ii].Text = item2.SubItems[ii].Text;				
				}
			}
			catch (Exception ex)
			{				
			}
		}

		/// <summary>
		/// Compares as numbers first, then as dates, then as culture-sensitive text, falling
		/// through whenever either string fails to parse. Example: "10" vs "9" gives 1 numerically,
		/// whereas text would put "10" first.
		/// </summary>
		short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			bool boolTrue = true;
			if (tryDouble == boolTrue)
			{
				try
				{
					double double1 = System.Convert.ToDouble(string1);
					double double2 = System.Convert.ToDouble(string2);
					if (double1 < double2)
					{
						return -1;
					}
					if (double1 > double2)
					{
						return 1;
					}
					else
					{
						return (short)0;
					}
				}
				catch (Exception ex)
				{
					// If a number parse fails, dates are tried next when tryDate is set, then text.
				}
			}
			if (tryDate == boolTrue)
			{
				try
				{
					System.DateTime dtTemp1 = System.Convert.ToDateTime(string1);
					System.DateTime dtTemp2 = System.Convert.ToDateTime(string2);
					int intResult = System.DateTime.Compare(dtTemp1,dtTemp2);
					if (intResult < 0)
					{
						return -1;
					}
					else if (intResult > 0)
					{
						return 1;
					}
					else
					{
						return (short) 0;
					}
				}
				catch (Exception ex)
				{
				}
			}
			// Text results keep string.Compare's sign but not necessarily the magnitude 1.
			int TempLong1 = string.Compare(string1, string2);
			return (short)(TempLong1);
		}

		/// <summary>
		/// Passes false for dates, so only numeric and text comparison are used.
		/// </summary>
		short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Matches the trimmed strCheck against patterns separated by ';' or '|'. A pattern matches
		/// with exact equality, or with % at the start, end or both for ends-with, starts-with or
		/// contains; a lone "%" matches anything. Example: "Inv%; %12" matches "Invoice 12". Empty
		/// input returns false.
		/// </summary>
		bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			string[] strArray;
			string str;
			int i;
			if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
			{
				return false;
			}
			strCheck = strCheck.Trim();
			int intArrayNumber = 1;
			// The last character is not examined, so a trailing separator adds no slot.
			for (i = 0;i < strSubStrings.Length - 1;i++)
			{
				if (strSubStrings.Substring(i,1) == ";" || strSubStrings.Substring(i,1) == "|")
				{
					intArrayNumber = intArrayNumber + 1;
				}
			}			
			strArray = new string[intArrayNumber];			
			for (i = 0;i < strArray.Length;i++)
			{
				strArray[i] = "";
			}
			short ix = 0;
			short startIndex = 0;
			
			// The extra ";;" terminates the last pattern so the split loop also stores it.
			strSubStrings = strSubStrings + ";;";

			for (i = 0;i < strSubStrings.Length - 1;i++)
			{
				if (strSubStrings.Substring(i,1) == ";" || strSubStrings.Substring(i,1) == "|")
				{					
					strArray[ix] = strSubStrings.Substring(startIndex,i - startIndex).Trim();
					startIndex = (short) (i + 1);
					ix = (short) (ix + 1);
					// Stops once every slot is filled, so the appended separators cannot overrun
					// the array.
					if (ix == strArray.Length)
					{
						break;
					}
				}
			}
			for (i = 0;i < strArray.Length;i++)
			{
				// A lone "%" accepts any non-empty check string.
				if (strArray[i] == "%")
				{					
					return true;
				}
				else if (strArray[i].Replace("%","").Length > 0 && strArray[i].Replace("%","").Length <= strCheck.Length)
				{
					// Patterns without % must equal the whole trimmed string, case-sensitively.
					if (!strArray[i].Contains("%"))
					{
						if (strArray[i] == strCheck)
						{
							return true;
						}
						else
						{
							continue;
						}
					}
					else if (strArray[i].Substring(strArray[i].Length - 1,1) == "%" && strArray[i].Substring(0,1) == "%")
					{
						// "%x%" becomes "x" and matches anywhere inside strCheck.
						strArray[i] = strArray[i].Substring(1,strArray[i].Length - 2);
						if (strCheck.Contains(strArray[i]) || strCheck == strArray[i])
						{
							return true;
						}
						else
						{
							continue;
						}
					}
					else if (strArray[i].Substring(strArray[i].Length - 1,1) == "%")
					{
						// "x%" becomes "x" and must match the start of strCheck.
						strArray[i] = strArray[i].Substring(0,strArray[i].Length - 1);
						if (strArray[i].Length <= strCheck.Length)
						{
							string strTemp = strArray[i];
							if (strCheck.Substring(0,strTemp.Length) == strTemp)
							{
								return true;
							}
							else
							{
								continue;
							}
						}
						else
						{
							continue;
						}
					}
					else if (strArray[i].Substring(0,1) == "%")
					{
						// "%x" becomes "x" and must match the end of strCheck.
						strArray[i] = strArray[i].Substring(1,strArray[i].Length - 1);
						if (strArray[i].Length <= strCheck.Length)
						{
							string strTemp = strArray[i];
							if (strCheck.Substring(strCheck.Length - strArray[i].Length,strTemp.Length) == strTemp)
							{
								return true;
							}
							else
							{
								continue;
							}
						}
						else
						{
							continue;
						}
					}
					else
					{
						// A pattern with % only in the middle, such as "a%b", never matches.
						continue;
					}								
				}
			}
			return false;
		}

		/// <summary> 
		/// Create OCR
		/// </summary>		
		string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{			
			// With OCR turned off the reference is the fixed string "0".
			if (ocrUse == false)
			{				
				return "0";
			}
			string strOCR = "";
			// Each part is appended at the position given by its order value 1, 2 or 3; a part
			// with another order is left out, and equal orders follow customer, bill,
			// organisation.
			if (ocrCustomerNumberOrder == 1)
			{
				strOCR = strOCR + customerNumber;
			}
            if (ocrBillNumberOrder == 1)
			{
				strOCR = strOCR + billNumber;
			}
            if (ocrOrganisationNumberOrder == 1)
			{
				strOCR = strOCR + organisationNumber;
			}

			if (ocrCustomerNumberOrder == 2) 
			{
				strOCR = strOCR + customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				strOCR = strOCR + billNumber;
			}
            if (ocrOrganisationNumberOrder == 2)
			{
				strOCR = strOCR + organisationNumber;
			}

			if (ocrCustomerNumberOrder == 3) 
			{
				strOCR = strOCR + customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				strOCR = strOCR + billNumber;
			}
            if (ocrOrganisationNumberOrder == 3)
			{
				strOCR = strOCR + organisationNumber;
			}

			// Short references are padded first from the start of fillOcrNumber, then with zeros.
			if (strOCR.Length < minimumOcrNumber) // fill strOCR if strOCR is shorter than minimumOCRLength
			{
				short fillInt = (short) (minimumOcrNumber - strOCR.Length);
				if (fillInt > fillOcrNumber.Length)
				{
					fillInt = (short) fillOcrNumber.Length;
				}
				strOCR = strOCR + fillOcrNumber.Substring(0,fillInt);
			}
			if (strOCR.Length < minimumOcrNumber) 
			{
				string temp = "0000000000000000000000000000000000000000";
				strOCR = strOCR + temp.Substring(0,(minimumOcrNumber) - strOCR.Length);
			}
			// Longer references are cut to the maximum length.
			short intResult = maximumOcrNumber;
			if (strOCR.Length > intResult)
			{
				strOCR = strOCR.Substring(0,intResult);
			}
 			// A length digit is taken from the length, keeping only the second character of a
 			// two-digit length, e.g. 10 gives "0".
 			string strCorrectLength = System.Convert.ToString(strOCR.Length);
			
			if (strCorrectLength.Length > 1)
			{
				strCorrectLength = strCorrectLength.Substring(1,1);
			}       
			// Dropping two characters and then adding the length digit and the check digit keeps
			// the length, so the length digit matches the final length. Example: "1234567" padded
			// to minimum 10 becomes "1234567000", then "123456700", then "1234567004".
			strOCR = strOCR.Substring(0,strOCR.Length - 2);
			
			strOCR = strOCR + strCorrectLength;
    		return strOCR + GetLuhn(strOCR);
		}

		/// <summary>
		/// Removes ' and * always; file-name mode also removes : \ / ? " &lt; &gt; |, while path
		/// mode keeps separators and drive colons.
		/// </summary>
		string RemoveInvalidPathChar(string path, bool fileName)
		{
			bool boolTrue = true;
			path = path.Replace("'","");
			path = path.Replace("*","");										
			if (fileName == boolTrue) 
			{
				path = path.Replace(":","");
				path = path.Replace(@"\","");
				path = path.Replace("/","");
				path = path.Replace("/","");
				path = path.Replace("?","");
				path = path.Replace("\"","");
				path = path.Replace("<","");
				path = path.Replace(">","");
				path = path.Replace("|","");
			}
			return path;
		}

		/// <summary>
		/// Returns true for an existing directory. Otherwise, with createPath set, it asks the user
		/// whether to create the directory and returns whether creation succeeded; without
		/// createPath it shows an invalid-path message and returns false.
		/// </summary>
		bool ValidPath(string path, bool createPath)
		{
			bool boolTrue = true;
			if (Directory.Exists(path))
			{
				return true;
			}
			else if (createPath == boolTrue)
			{
				string errText = "";
				// The message text follows selectedLanguage, and any code other than the four
				// listed uses the last branch.
				if (selectedLanguage == "en")
				{
					errText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					errText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					errText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					errText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					errText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				// Answering No returns false without creating anything.
				if (System.Windows.Forms.MessageBox.Show(this,errText,GetMessageTitle(errText),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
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
					string errText1 = "";
					if (selectedLanguage == "en")
					{
						errText1 = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						errText1 = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						errText1 = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						errText1 = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						errText1 = "Kunde inte skapa katalogen.";
					}
					System.Windows.Forms.MessageBox.Show(errText1,GetMessageTitle(errText1),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return false;
				}
			}
			else
			{
				string errText1 = "";
				if (selectedLanguage == "en")
				{
					errText1 = "The path is invalid.";
				}
				else if (selectedLanguage == "no")
				{
					errText1 = "Filbanen er ugyldig.";
				}
				else if (selectedLanguage == "de")
				{
					errText1 = "Filstien er ugyldig.";
				}
				else if (selectedLanguage == "fi")
				{
					errText1 = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					errText1 = "Sökvägen är ogiltig.";
				}
				System.Windows.Forms.MessageBox.Show(errText1,GetMessageTitle(errText1),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return false;
			}	
		}

		/// <summary>
		/// Silent counterpart of ValidPath that creates the directory without asking and returns
		/// false on any failure.
		/// </summary>
		bool CreatePath(string path)
		{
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
				catch (Exception ex)
				{
					return false;
				}
			}
		}

		#region Sortering

		/// <summary>
		/// Sorts the combo items by the same placeholder insertion method as SortListView,
		/// comparing as numbers or text only.
		/// </summary>
		void SortComboBox(ComboBox comboBox, bool ascending)
		{
			bool boolTrue = true;
			int i, j;
			short intCount = (short) comboBox.Items.Count;
			if (intCount >= 1)
			{
				string[] tempCombo;
				string string1;
				bool tryDouble = true;
				bool tryDate = true;
				string TempString = "%&";
				tempCombo = new string[intCount];
				for (int k = 0;k < intCount;k++)
				{
					tempCombo[k] = TempString;				
				}
				// Failure counters are strings that grow by one character per failed parse; a
				// length above 2 turns numeric comparison off.
				string string1Err = "";
				string string1ErrDate = "";
				for (i = 0;i < intCount;i++)
				{					
					for (j = 0;j < intCount;j++)
					{	
						string string2Err = "";
						if (ascending == boolTrue)
						{
							string1 = comboBox.Items[i].ToString();
							string2Err = tempCombo[j];
						}
						else
						{
							string2Err = comboBox.Items[i].ToString();
							string1 = tempCombo[j];
						}
						string string3 = tempCombo[j];
						if (tryDouble == boolTrue)
						{
							try 
							{
								if (strDecimal == ".")
								{
									string1 = string1.Replace(",",".");
									string2Err = string2Err.Replace(",",".");
								}
								if (strDecimal == ",")
								{
									string1 = string1.Replace(".",",");
									string2Err = string2Err.Replace(".",",");
								}
								if (j == 0)
									System.Convert.ToDouble(ascending ? string1 : string2Err);
							}
							catch (Exception ex)
							{
								string1Err = string1Err + "i";
								if (string1Err.Length > 2)
									tryDouble = false;
							}
						}
						if (tryDate == boolTrue)
						{
							try 
							{		
								DateTime dtTemp1 = System.Convert.ToDateTime(string1);
								
							}
							catch (Exception ex)
							{								
								string1ErrDate = string1ErrDate + "i";
								if (string1ErrDate.Length > 2)
									tryDate = false;
							}
						}
						// The three-argument overload disables date comparison, whatever tryDate
						// holds.
						if (CompareStrings(string1,string2Err,tryDouble) < 0 && string3 != TempString) 
						{						
							for (short l = (short) (intCount - 1);l > j;l--)
							{
								tempCombo[l] = tempCombo[l - 1];
							}
							// The item's own text is stored, not the separator-adjusted copy used
							// for comparing.
							tempCombo[j] = comboBox.Items[i].ToString();
							j = intCount + 1;
						}
						else 
						{
							if (string3 == TempString)
							{								
								tempCombo[j] = comboBox.Items[i].ToString();
								j = intCount + 1;
							}
						}
					}
				}
					
					
				// Items come back as their ToString text, so non-string objects are replaced by
				// strings.
				comboBox.Items.Clear();					
				for (j = 0;j < intCount;j++)
					comboBox.Items.Add(tempCombo[j]);					
			}
		}
		#endregion

		/// <summary>
		/// Counts occurrences of the single-character divider plus one, so an empty phrase gives 1
		/// and "a;b;;c" gives 4.
		/// </summary>
		int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int numberWords;
			int phraseLen = phrase.Length;
			int i;               
			numberWords = 0;
			for (i = 0;i < phraseLen;i++)
			{
				if (phrase.Substring(i,1) == divider)
				{
					numberWords = numberWords + 1;  
				}     
			}     
			return numberWords + 1;
		}
        
		/// <summary>
		/// Counts spaces plus one, except that an empty phrase gives 0; repeated spaces each count,
		/// so "a  b" gives 3.
		/// </summary>
		int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int numberWords;
			int phraseLen = phrase.Length;
			int i;               
			numberWords = 0;
			for (i = 0;i < phraseLen;i++)
			{
				if (phrase.Substring(i,1) == " ")
				{
					numberWords = numberWords + 1;  
				}     
			}     
			return numberWords + 1;
		}

		/// <summary>
		/// Splits at each divider and trims the pieces, keeping empty pieces: "a;;b" gives "a", "",
		/// "b", "a;" gives "a", "", and an empty phrase gives one empty string.
		/// </summary>
		string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short intArrSize = (short) CountWords(phrase,divider);
			if (intArrSize == 0)
			{
				string[] strReturn1 = new string[1];
				strReturn1[0] = "";
				return strReturn1;
			}
			string[] result = new string[intArrSize];
			int numberChar;
			int startPoint;
			int wordNo;
			int i;                 
			startPoint = 0;
			for (i = 0;i < result.Length;i++)
			{
				result[i] = "";
			}                  
			numberChar = -1;                  
			wordNo = 0;
			for (i = 0;i < phrase.Length;i++)
			{
				numberChar = numberChar + 1;
				if (phrase.Substring(i,1).Contains(divider))
				{
					if (numberChar >= 0)
					{
						// numberChar equals i - startPoint here, the length of the piece before
						// this divider.
						result[wordNo] = phrase.Substring(startPoint,numberChar);
						result[wordNo] = result[wordNo].Trim();
						wordNo = wordNo + 1;
					}
					if (wordNo == CountWords(phrase,divider))
					{
						return result;
					}
					startPoint = i + 1;
					numberChar = -1;
				}
			}
			if (phrase.Length > 0)
			{
				// The final piece runs from startPoint to the end, numberChar + 1 characters.
				result[wordNo] = phrase.Substring(startPoint,numberChar + 1).Trim();
			}
			return result;
		}


		/// <summary>
		/// Splits a trimmed phrase at spaces, e.g. "a b" gives "a", "b"; an empty phrase gives an
		/// empty array.
		/// </summary>
		string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			string[] result = new string[CountWords(phrase)];
			int numberChar;
			int startPoint;
			int wordNo;
			int i;                 
			startPoint = 0;                           
			numberChar = 0;                  
			wordNo = 0;
			// Scanning starts at 1 because the first character of a trimmed non-empty phrase is
			// never a space.
			for (i = 1;i < phrase.Length;i++)
			{
				numberChar = numberChar + 1;
				if (phrase.Substring(i,1).Contains(" "))
				{
					// A second space right after another space creates no empty word, but the
					// array was sized counting it, so it is cut to the words stored at the end.
					if (numberChar != 0)
					{
						result[wordNo] = phrase.Substring(startPoint,numberChar);
						wordNo = wordNo + 1;
					}
					if (wordNo == CountWords(phrase))
					{
						return result;
					}
					startPoint = i + 1;
					numberChar = -1;
				}
			}	
			result[wordNo] = phrase.Substring(startPoint,numberChar + 1);
			Array.Resize(ref result, wordNo + 1);
			return result;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls
		/// back to None.
		/// </summary>
		LoggedInUsers.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return LoggedInUsers.UserAccess.None;
			}
			else if (i == 1)
			{
				return LoggedInUsers.UserAccess.Limited;
			}
			else if (i == 2)
			{
				return LoggedInUsers.UserAccess.Full;
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.","Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				return LoggedInUsers.UserAccess.None;
			}
		}
		
		/// <summary>
		/// Counts semicolons in the trimmed phrase plus one, giving the slot count for
		/// GetServerStringArray.
		/// </summary>
		int CountServerStrings(string phrase)
		{           
			phrase = phrase.Trim();
			int numberWords;
			int phraseLen = phrase.Length;
			int i;               
			numberWords = 0;
			for (i = 0;i < phraseLen;i++)
			{
				if (phrase.Substring(i,1) == ";")
				{
					numberWords = numberWords + 1;  
				}     
			}     
			return numberWords + 1;
		}

		/// <summary>
		/// Entries between semicolons are trimmed, the last one too.
		/// </summary>
		string[] GetServerStringArray(string phrase)
		{
			// A blank phrase yields an empty array, and empty entries such as in "a;;b" come back
			// as "".
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			string[] result = new string[CountServerStrings(phrase)];
			int numberChar;
			int startPoint;
			int wordNo;
			int i;                 
			startPoint = 0;                           
			numberChar = 0;                  
			wordNo = 0;
			for (i = 1;i < phrase.Length;i++)
			{
				numberChar = numberChar + 1;
				if (phrase.Substring(i,1).Contains(";"))
				{
					if (numberChar >= 0)
					{
						result[wordNo] = phrase.Substring(startPoint,numberChar);
						result[wordNo] = result[wordNo].Trim();
						wordNo = wordNo + 1;
					}
					if (wordNo == CountServerStrings(phrase))
					{
						return result;
					}
					startPoint = i + 1;
					numberChar = -1;
				}
			}	
			result[wordNo] = phrase.Substring(startPoint,numberChar + 1).Trim();
			return result;
		}
	}
}
