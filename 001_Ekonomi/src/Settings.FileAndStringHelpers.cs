/*
 * Supplies helper routines for the Settings form. It checks the leading tag of a binary file,
 * writes the file-settings record, cleans file names and paths, builds Luhn check digits and OCR
 * references, and sorts ListView and ComboBox contents in place. It also matches text against a
 * ';'- or '|'-separated wildcard list and splits text into words or server entries. Both sort
 * routines order items through CompareStrings, and SortListView copies rows with
 * CloneListViewItem; CreateOCR finishes with GetLuhn, and the splitters size their arrays from
 * CountWords or CountServerStrings. Several methods read form fields such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr settings, so those must be set before the calls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Settings : Form
	{
		/// <summary>
		/// Reports whether fileName starts with the length-prefixed string "Users" as written by
		/// BinaryWriter.Write(string). Any failure, such as a missing file or one too short to hold
		/// a string, lands in the catch and gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool LoadUsersTest(string fileName)
		{
			// Kept null before the try so the catch can close only what was opened; if the
			// constructor threw, fs.Close() raises on null and the inner empty catch absorbs it.
			FileStream fs = null;
			string s;

			try
			{
				// open file for reading
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				
				BinaryReader reader = new BinaryReader(fs);
				
				s = reader.ReadString();
				// The comparison is exact and case-sensitive, so a longer tag that merely begins
				// with "Users" is rejected.
				if(s != "Users")
				{
					fs.Close();
					return false;
				}

				fs.Close();
				return true;
			}
			catch (Exception e)
			{
				try
				{
					fs.Close();
				}
				catch
				{
				}

				return false;
			}
		}
		
		/// <summary>
		/// Same probe as LoadUsersTest, but it accepts any leading string whose first eight
		/// characters are "Settings", so tags with text after it also pass. A string shorter than
		/// eight characters makes Substring throw, which the catch turns into false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool LoadSettingsTest(string fileName)
		{
			FileStream fs = null;
			string s;

			try
			{
				// open file for reading
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				
				BinaryReader reader = new BinaryReader(fs);
				
				s = reader.ReadString();
				
				// We only want to read the 8 first characters. Then we are backward compatible!
				if(s.Substring(0, 8) != "Settings")  
				{
					fs.Close();
					return false;
				}
				fs.Close();
				return true;
			}
			catch (Exception e)
			{
				try
				{
					fs.Close();
				}
				catch
				{
				}

				return false;
			}
		}
		
		/// <summary>
		/// Returns true without reading anything.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool LoadFileSettings()
		{
			return true;
		}
		
		/// <summary>
		/// Writes the file-settings record to Ekonomi.bin in mainDirectory, replacing any existing
		/// file. The path is plain concatenation, so mainDirectory must end with a directory
		/// separator. The file is opened before the try, so a failure there reaches the caller
		/// instead of returning false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);

			try
			{
				// The flag is stored as its text, "True" or "False", and each value gets
				// BinaryWriter's length prefix, so a reader must call ReadString twice in this
				// order.
				binaryWriter.Write(useAdvancedFileSettings.ToString());
				binaryWriter.Write(fileNameFileSettings);
			}
			catch (Exception e)
			{
				return false;
			}
			
			fileStream.Close();
			return true;
		}
		
		/// <summary>
		/// Returns fileName with the given extension appended after a single dot; an empty fileName
		/// gives "" and an empty extension leaves fileName unchanged.
		/// </summary>
		string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
		{
			if(string.IsNullOrEmpty(fileName)) return "";
			if(string.IsNullOrEmpty(extension)) return fileName;
			// Every dot is stripped from the extension, so ".txt" and "txt" both work, and
			// ".tar.gz" becomes "targz".
			extension = extension.Replace(".", "");
			if(removeOtherExtensions == true)  // Remove current extension if any
			{
				// Cuts at the first dot, not the last, so everything after it goes:
				// ("report.old.txt", "csv", true) gives "report.csv".
				for(int i = 0; i < fileName.Length; i++)
				{
					if(fileName.Substring(i, 1) == ".")
					{
						// Remove extension
						fileName = fileName.Substring(0, i);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}
		
		/// <summary>
		/// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are removed
		/// first; any other non-digit makes Convert.ToInt16 throw and the result is false. An empty
		/// string sums to 0 and passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool CheckLuhn(string strValue)
		{
			short sum0 = 0;
			int length = strValue.Length;
			
			// Digits are weighted 1, 2, 1, 2... from the right, so the check digit itself gets
			// weight 1.
			short factor1 = 1;
			
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			length = strValue.Length;

			short tempSum;
			
			for(int i = length; i > 0; i--)
			{
				try{tempSum = (short) (Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor1);}
				catch{return false;}

				// A doubled digit is at most 18; subtracting 9 gives the sum of its two digits,
				// e.g. 7*2=14 adds 5.
				if(tempSum > 9)
				{
					sum0 += (short) (tempSum - 9);
				}
				else
				{
					sum0 = (short) (tempSum + sum0);
				}
					
				factor1++;
					
				if(factor1 == 3)
				{
					factor1 = 1;
				}
			}

			// Valid when the total is a multiple of 10: for "18", 8*1 + 1*2 = 10, so true.
			if(Convert.ToString(sum0).EndsWith("0") == true)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Computes the Luhn check digit for strValue and returns it as a one-character string, or
		/// "E" if any character other than a digit, dash or space is present. GetLuhn("1") returns
		/// "8", and CheckLuhn accepts "18".
		/// </summary>
		string GetLuhn(string strValue)
		{
			int length = strValue.Length;
			
			// Starts at weight 2 because the digit to be appended will take weight 1 at the right
			// end.
			short factor1 = 2;
			short sum0 = 0;
			short check;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			length = strValue.Length;
			
			short tempSum = 0;

			for(int i = length; i > 0; i--)
			{
				try{tempSum = (short) (Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor1);}
				catch{return "E";}
					
				if(tempSum > 9)
				{
					sum0 += (short) (tempSum - 9);
				}
				else
				{
					sum0 = (short) (tempSum + sum0);
				}
					
				factor1++;
					
				if(factor1 == 3)
				{
					factor1 = 1;
				}
					
			}

			// The check digit is 10 minus the total's last digit, with 10 folded to 0: a total of
			// 28 gives 2, a total of 30 gives 0.
			string strSum0 = Convert.ToString(sum0);
			string strCheck = strSum0.Substring(strSum0.Length - 1, 1);
			check = (short) (10 - Convert.ToInt16(strCheck));
			check = (short) (check == 10 ? 0 : check);

			return Convert.ToString(check);
		}
		
		/// <summary>
		/// Sorts the rows of listView by the text in column indexColumn with an insertion sort into
		/// a temporary array of new items, then replaces the list's contents with them. Rows are
		/// compared numerically or as dates while those parses keep succeeding, otherwise as text.
		/// CloneListViewItem rebuilds rows from text only, so the items put back are new objects.
		/// The cost grows with the square of the row count.
		/// </summary>
		void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int i = listView.Items.Count;  // Number of items
			
			int i2, index;
			
			if(i >= 1)  // Only run if we have any items
			{
				// The first row's subitem count sets the shape of every temporary row, so all rows
				// are expected to have the same number of columns.
				short subitemCount = (short) listView.Items[0].SubItems.Count;
				
				bool tryDouble = true;
				bool tryDate = true;
				int doubleFailures = 0;
				int dateFailures = 0;
				
				// Before we sort, we need to clean up
				listView.Sorting = SortOrder.None;
				
				this.Cursor = Cursors.WaitCursor;

				// Marks a temporary slot as still empty; the first empty slot reached during a
				// scan is where a row goes when no filled slot sorts after it.
				string dummyString = "%&";  // Just something that should not be present
				
				// Create temporary an array of items
				ListViewItem[] tempItems = new ListViewItem[i];
				
				// Set the items in the array to some defaults
				for(index = 0; index < i; index++)
				{
					tempItems[index] = new ListViewItem();

					// Set first subitem to dummy
					tempItems[index].Text = dummyString;
					
					
					// A new ListViewItem already holds one subitem for its text, so each temporary
					// row ends up with subitemCount + 1 subitems; CloneListViewItem's Count - 1
					// bound relies on this.
					for(uint i1 = (uint) subitemCount; i1 > 0; i1--)
					{
						tempItems[index].SubItems.Add(dummyString);
					}
				}
				
				// Go through all items in listview
				for(index = 0; index < i; index++)
				{
					// Compare every item with every item in listview
					for(i2 = 0; i2 < i; i2++)
					{
						string string1, string2;

						// For descending order the operands are swapped, so
						// CompareStrings(string1, string2) < 0 then means the filled slot is
						// smaller than the row being placed.
						if(ascending == true)
						{
							string1 = listView.Items[index].SubItems[indexColumn].Text;  // Get first string
							string2 = tempItems[i2].SubItems[indexColumn].Text;  // Get second string
						}
						else
						{
							string2 = listView.Items[index].SubItems[indexColumn].Text;  // Get second string
							string1 = tempItems[i2].SubItems[indexColumn].Text;  // Get first string
						}
						
						string stringCompare = tempItems[i2].SubItems[indexColumn].Text;

						if(tryDouble == true)
						{
							try
							{
								// Decimal marks are rewritten to the separator in strDecimal, so
								// "1,5" and "1.5" compare as the same number; these rewritten
								// strings are also what CompareStrings receives.
								if(strDecimal == ".")
								{
									string1 = string1.Replace(",", ".");
									string2 = string2.Replace(",", ".");
								}
								if(strDecimal == ",")
								{
									string1 = string1.Replace(".", ",");
									string2 = string2.Replace(".", ",");
								}
								
								// ascending ? string1 : string2 picks the row from listView in
								// both orders, so only the row being placed is test-parsed, once
								// per row. After three failures across the whole sort, numeric
								// comparison stays off for the rows that follow.
								if(i2 == 0)
									Convert.ToDouble(ascending ? string1 : string2);
							}
							catch
							{
								doubleFailures++;
								if(doubleFailures > 2) tryDouble = false;
							}
						}
						
						// Date detection follows the same rule: three unparsable rows turn date
						// comparison off for the rest of the sort.
						if(tryDate == true && i2 == 0)
						{
							try
							{
								DateTime dateTime = Convert.ToDateTime(ascending ? string1 : string2);
							}
							catch
							{
								dateFailures++;
								if(dateFailures > 2) tryDate = false;
							}
						}
						
						// The row goes before the first filled slot that sorts after it: placing 3
						// into [1, 5, empty], the scan stops at 5.
						if(CompareStrings(string1, string2, tryDouble, tryDate) < 0 && stringCompare != dummyString)
						{
							// Move down all items first
							int i3 = i - 1;
							
							// Shifts slots i2 to i-2 down one place, dropping the last slot, which
							// is still empty because fewer than i rows have been placed.
							if(i3 > i2)
							{
								do
								{
									CloneListViewItem(tempItems[i3], tempItems[i3 - 1]);
									
									i3--;
								}while(i3 > i2);
							}
							
							// Insert the correct item
							CloneListViewItem(tempItems[i2], listView.Items[index]);
							
							// Setting i2 past the end stops the inner scan once the row is placed.
							i2 = i + 1;
						}
						else if(stringCompare == dummyString)
						{
							// No filled slot sorts after the row, so it goes into the first empty
							// slot, after the rows placed so far.
							CloneListViewItem(tempItems[i2], listView.Items[index]);
							
							i2 = i + 1;
						}
					}
				}
				
				// Reorder items according to Items array
				listView.Items.Clear();
				
				int i4;
				
				// Refills the list from the temporary rows, which now hold the sorted order.
				for(i4 = 0; i4 < i; i4++)
				{
					listView.Items.Add(tempItems[i4]);
				}
				
				// Restore cursor
				this.Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Copies the visible text of item2 into item1. Subitem 0 mirrors the item text; the loop
		/// copies indices 0 to Count - 2 of item1, matching the source row's count when item1 is a
		/// temporary row from SortListView. Any exception, such as item2 having fewer subitems, is
		/// swallowed and leaves item1 partly copied.
		/// </summary>
		void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			// Set text in the first item
			try
			{
				item1.Text = item2.Text;
			
				// Set all subitems
				for(int i = 0; i < item1.SubItems.Count - 1; i++)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch(Exception e)
			{
			}
		}
		
		/// <summary>
		/// Returns -1, 0 or 1 from a numeric or date comparison, when that is enabled and both strings
		/// parse. Otherwise it falls back to a culture-aware string comparison. If a number parse fails,
		/// dates are tried next when tryDate is set, then text.
		/// </summary>
		short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
		{
			if(tryDouble == true)
			{
				try
				{
					// Both strings must parse under the current culture; if either fails, the
					// catch moves on to dates or text.
					double d1 = Convert.ToDouble(string1);
					double d2 = Convert.ToDouble(string2);
					
					if(d1 < d2)
					{
						return -1;
					}
					else if(d1 > d2)
					{
						return 1;
					}
					else
					{
						return 0;
					}
				}
				catch(Exception e)
				{
				}
			}
			
			if(tryDate == true)
			{
				try
				{
					// First convert strings to datetime
					DateTime dateTime1 = Convert.ToDateTime(string1);
					DateTime dateTime2 = Convert.ToDateTime(string2);
					
					if(dateTime1 < dateTime2)
					{
						return -1;
					}
					else if(dateTime1 > dateTime2)
					{
						return 1;
					}
					else
					{
						return 0;
					}
				}
				catch(Exception e)
				{
					// Fall back to string comparison
				}
			}
			
			// If we did not return a value before, we will return the string comparison
			return (short) string.Compare(string1, string2);
		}
		
		/// <summary>
		/// Same comparison without date parsing; SortComboBox uses this overload, so combo items
		/// are ordered as numbers or text only.
		/// </summary>
		short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
		/// separated by ';' or '|'. '%' alone matches everything, a leading or trailing '%' stands
		/// for any text at that end, and a pattern without '%' must match exactly; matching is
		/// case-sensitive. If either argument is blank, the result is false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if(!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				
				int i, i2;
				
				int substringCount = 1;

				// The last character is not checked, so a trailing separator adds no slot: "a;b"
				// gives 2 slots and "a;" gives 1.
				for(i = 0; i < strSubStrings.Length - 1; i++)
				{
					if(strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						substringCount++;
					}
				}
				
				string[] arrayStrings = new string[substringCount];
				
				for(i2 = 0; i2 < arrayStrings.Length; i2++)
				{
					arrayStrings[i2] = "";
				}

				short i3, i4;

				i3 = 0;
				i4 = 0;
				
				// The appended separators end the last pattern; with "a;b" the scan cuts "a" at
				// index 1 and "b" at index 3, then stops because the array is full.
				strSubStrings = strSubStrings + ";;";  // ";;" Is needed to get the last substring
				
				for(i = 0; i < strSubStrings.Length - 1; i++)
				{
					if(strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
 						arrayStrings[i3] = strSubStrings.Substring(i4, i - i4).Trim();
						i4 = (short) (i + 1);
						i3++;

						// We might have got to many. Bit it does not matter!
						if(i3 == arrayStrings.Length) break;
 					}
				}

				for(i = 0; i < arrayStrings.Length; i++)
				{
					// First see if strCheck is equal to strSubString
					if(arrayStrings[i] == "%")  // This equals all!
					{
						return true;
					}

					// Empty patterns and patterns made only of '%' characters, other than "%"
					// itself, never match.
					if(arrayStrings[i].Replace("%", "").Length > 0)
					{
						// Dont proceed if there is no chance that the string compare is shorter than the string that shall be checked
						if(arrayStrings[i].Replace("%", "").Length <= strCheck.Length)
						{
							// A '%' only in the middle, as in "a%b", fits none of the branches
							// below, so such a pattern never matches.
							if(!arrayStrings[i].Contains("%"))
							{
								if(arrayStrings[i] == strCheck)
								{
									return true;
								}
							}
							// Both last and first charachter is %.
							else if(arrayStrings[i].Substring(arrayStrings[i].Length - 1, 1) == "%" && arrayStrings[i].Substring(0, 1) == "%")
							{
								// Strips both '%' signs; "%voice%" then matches "Invoice 12"
								// through Contains.
								arrayStrings[i] = arrayStrings[i].Substring(1, arrayStrings[i].Length - 2);

								if(strCheck.Contains(arrayStrings[i]) || strCheck == arrayStrings[i])
								{
									return true;
								}
							}
							// The last character is %
							else if(arrayStrings[i].Substring(arrayStrings[i].Length - 1, 1) == "%")
							{
								// Prefix test: "Inv%" matches "Invoice" because its first three
								// characters equal "Inv".
								arrayStrings[i] = arrayStrings[i].Substring(0, arrayStrings[i].Length - 1);
									
								if(arrayStrings[i].Length <= strCheck.Length)
								{
									string s = arrayStrings[i];

									if(strCheck.Substring(0, s.Length) == s)
									{
										return true;
									}
								}
							}
							// Is the first character %
							else if(arrayStrings[i].Substring(0, 1) == "%")
							{
								// Suffix test: "%12" compares the last two characters of strCheck
								// with "12".
								arrayStrings[i] = arrayStrings[i].Substring(1, arrayStrings[i].Length - 1);

								if(arrayStrings[i].Length <= strCheck.Length)
								{
									string s = arrayStrings[i];

									if
									(
										strCheck.Substring(strCheck.Length - arrayStrings[i].Length, s.Length) == s
									)
									{
										return true;
									}
								}
							}
						}
					}
				}
			}
			else
			{
				return false;
			}

			return false;
		}
		
		/// <summary>
		/// Builds an OCR payment reference from up to three numbers, returning "0" when OCR is
		/// turned off. Parts are joined in positions 1 to 3 given by the ocr order fields; a part
		/// with any other order value is left out, and parts sharing a position follow customer,
		/// bill, organisation. The result is padded or cut to the configured length bounds, then
		/// its last two characters are replaced by a length digit and a Luhn check digit.
		/// </summary>
		string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if(!ocrUse)
			{
				return "0";
			}
			
			string oCRNumber = "";
			
			if(ocrCustomerNumberOrder == 1) oCRNumber += customerNumber;
			if(ocrBillNumberOrder == 1) oCRNumber += billNumber;
			if(ocrOrganisationNumberOrder == 1) oCRNumber += organisationNumber;

			if(ocrCustomerNumberOrder == 2) oCRNumber += customerNumber;
			if(ocrBillNumberOrder == 2) oCRNumber += billNumber;
			if(ocrOrganisationNumberOrder == 2) oCRNumber += organisationNumber;

			if(ocrCustomerNumberOrder == 3) oCRNumber += customerNumber;
			if(ocrBillNumberOrder == 3) oCRNumber += billNumber;
			if(ocrOrganisationNumberOrder == 3) oCRNumber += organisationNumber;
			
			// Padding first takes characters from the start of fillOcrNumber, then zeros if that
			// text is too short.
			if(oCRNumber.Length < minimumOcrNumber)
			{
				short fill = (short) (minimumOcrNumber - oCRNumber.Length);

				if(fill > fillOcrNumber.Length) fill = (short) fillOcrNumber.Length;
				
				oCRNumber += fillOcrNumber.Substring(0, fill);
			}

			if(oCRNumber.Length < minimumOcrNumber)
			{
				string fill = "0000000000000000000000000000000000000000";
				
				oCRNumber += fill.Substring(0, minimumOcrNumber - oCRNumber.Length);
			}

			// Truncation keeps the leftmost characters.
			if(oCRNumber.Length > maximumOcrNumber)
			{
				oCRNumber = oCRNumber.Substring(0, maximumOcrNumber);
			}
			
			// The length digit is the units digit of the total length, which counts both trailing
			// digits: for a length of 15 it is "5".
			string checkSum = Convert.ToString(oCRNumber.Length);

			if(checkSum.Length > 1)
			{
				checkSum = checkSum.Substring(1, 1);
			}
			
			// Dropping two characters and adding the length digit and check digit keeps the length
			// unchanged. For "12345678", the length digit 8 gives "1234568", whose Luhn digit is
			// 2, so the result is "12345682".
			oCRNumber = oCRNumber.Substring(0, oCRNumber.Length - 2);
			
			oCRNumber += checkSum;

			// If any part contains a character other than a digit, dash or space, GetLuhn returns
			// "E" and that becomes the last character.
			return oCRNumber + GetLuhn(oCRNumber);
		}
		
		/// <summary>
		/// Always removes apostrophes and asterisks; with fileName true it also strips : \ / ? "
		/// &lt; &gt; |, which removes directory separators, so only a bare name should be passed
		/// that way.
		/// </summary>
		string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
		{
			path = path.Replace("'", "");
			path = path.Replace("*", "");

			// Only necessary for filename
			if(fileName == true)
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
		/// Returns true if the directory exists. Otherwise, with createPath set, asks the user
		/// whether to create it and returns whether creation went ahead and succeeded; without
		/// createPath it shows an invalid-path message and returns false. Messages follow
		/// selectedLanguage, and any value not listed gets the last branch's text.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
		{
			if(Directory.Exists(path))
			{
				return true;
			}
			else
			{
				if(createPath == true)
				{
					string s;

					if(selectedLanguage == "en")
					{
						s = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
					}
					else if(selectedLanguage == "no")
					{
						s = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
					}
					else if(selectedLanguage == "de")
					{
						s = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
					}
					else if(selectedLanguage == "fi")
					{
						s = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
					}
					else
					{
						s = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
					}

					// Check if the user wants this to be created
					if(MessageBox.Show(this, s, GetMessageTitle(s), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return false;
					}
					else  // Create if possible
					{
						try
						{
							// CreateDirectory also creates any missing parent directories.
							Directory.CreateDirectory(path);
							return true;
						}
						catch(Exception e)
						{
							if(selectedLanguage == "en")
							{
								s = "Could not create directory.";
							}
							else if(selectedLanguage == "no")
							{
								s = "Kunne ikke opprette mappen.";
							}
							else if(selectedLanguage == "de")
							{
								s = "Kunne ikke oprette mappe.";
							}
							else if(selectedLanguage == "fi")
							{
								s = "Hakemistoa ei voitu luoda.";
							}
							else
							{
								s = "Kunde inte skapa katalogen.";
							}

							// Creation errors, such as missing permissions or an invalid path, are
							// reported in a message box instead of thrown.
							MessageBox.Show(s, GetMessageTitle(s), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return false;
						}
					}
				}
				else
				{
					string s;

					if(selectedLanguage == "en")
					{
						s = "The path is invalid.";
					}
					else if(selectedLanguage == "no")
					{
						s = "Filbanen er ugyldig.";
					}
					else if(selectedLanguage == "de")
					{
						s = "Filstien er ugyldig.";
					}
					else if(selectedLanguage == "fi")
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
		}
		
		/// <summary>
		/// Silent counterpart to ValidPath: creates the directory, including parents, without
		/// asking, and returns false instead of throwing when that fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool CreatePath(string path)
		{
			if(Directory.Exists(path))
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
				catch(Exception e)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Sorts comboBox's items with the same insertion scheme as SortListView, holding text in a
		/// string array. Items are replaced by their ToString() text, so afterwards the list holds
		/// strings, not the original objects.
		/// </summary>
		void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int i = comboBox.Items.Count;  // Number of items
			
			int i2, index;
			
			if(i >= 1)  // Only run if we have any items
			{
				bool tryDouble = true;
				bool tryDate = true;
				int doubleFailures = 0;
				int dateFailures = 0;

				string dummyString = "%&";  // Just something that should not be present
				
				// Create temporary an array of items
				string[] tempItems = new string[i];
				
				// Set the items in the array to some defaults
				for(index = 0; index < i; index++)
				{
					// Set first subitem to dummy
					tempItems[index] = dummyString;
				}
				
				// Go through all items in combobox
				for(index = 0; index < i; index++)
				{
					// Compare every item with every item in combobox
					for(i2 = 0; i2 < i; i2++)
					{
						string string1, string2;

						if(ascending == true)
						{
							string1 = comboBox.Items[index].ToString();  // Get first string
							string2 = tempItems[i2];  // Get second string
						}
						else
						{
							string2 = comboBox.Items[index].ToString();  // Get first string
							string1 = tempItems[i2];  // Get second string
						}
						
						string stringCompare = tempItems[i2];  // Get second string
						
						if(tryDouble == true)
						{
							try
							{

								if(strDecimal == ".")
								{
									string1 = string1.Replace(",", ".");
									string2 = string2.Replace(",", ".");
								}
								if(strDecimal == ",")
								{
									string1 = string1.Replace(".", ",");
									string2 = string2.Replace(".", ",");
								}
								
								if(i2 == 0)
									Convert.ToDouble(ascending ? string1 : string2);
							}
							catch
							{
								doubleFailures++;
								if(doubleFailures > 2) tryDouble = false;
							}
						}
						
						// Unlike SortListView, the date test runs on every comparison and on
						// string1, which in descending order is the temporary slot, possibly the
						// empty marker.
						if(tryDate == true)
						{
							try
							{
								DateTime dateTime = Convert.ToDateTime(string1);
							}
							catch
							{
								dateFailures++;
								if(dateFailures > 2) tryDate = false;
							}
						}

						if(CompareStrings(string1, string2, tryDouble) < 0 && stringCompare != dummyString)
						{
							// Move down all items first
							int i3 = i - 1;
							
							if(i3 > i2)
							{
								do
								{
									// Shifts the placed strings down one slot to open position i2.
									tempItems[i3] = tempItems[i3 - 1];
									
									i3--;
									
								}while(i3 > i2);
							}
							
							// Insert the correct item
							tempItems[i2] = comboBox.Items[index].ToString();
							
							i2 = i + 1;
						}
						else if(stringCompare == dummyString)
						{
							tempItems[i2] = comboBox.Items[index].ToString();
							
							i2 = i + 1;
						}
					}
				}
				
				// Reorder items according to Items array
				comboBox.Items.Clear();
				
				int i4;
				
				for(i4 = 0; i4 < i; i4++)
				{
					comboBox.Items.Add(tempItems[i4]);
				}
			}
		}
		
		/// <summary>
		/// Counts divider occurrences in the trimmed phrase plus one, so an empty phrase gives 1
		/// and "a,,b" with "," gives 3. The divider is compared with one character at a time, so a
		/// longer divider never matches.
		/// </summary>
		int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();

			int i = phrase.Length;
			int i2 = 0;	

			int i3;

			for(i3 = 0; i3 < i; i3++)
			{
				if(phrase.Substring(i3, 1) == divider)
				{
					i2++;
				}
			}

			return (i2 + 1);
		}
		
		/// <summary>
		/// Counts words by spaces: a blank phrase gives 0, otherwise spaces plus one, with every
		/// space in a run counted, so "a  b" gives 3.
		/// </summary>
		int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			
			// Return 0
			if(phrase == "")
			{
				return 0;
			}
			
			int i = phrase.Length;
			int i2 = 0;	

			int i3;

			for(i3 = 0; i3 < i; i3++)
			{
				if(phrase.Substring(i3, 1) == " ")
				{
					i2++;
				}
			}

			return (i2 + 1);
		}
		
		/// <summary>
		/// Splits the trimmed phrase on a single-character divider, trimming each part and keeping
		/// empty parts as "": "a, b,c" gives ["a", "b", "c"] and "a," gives ["a", ""]. CountWords
		/// sizes the array at one slot per divider plus one.
		/// </summary>
		string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			
			short wordCount = (short) CountWords(phrase, divider);
			string[] str;
			
			if(wordCount == 0)
			{
				str = new string[1];
				str[0] = "";
				
				return str;
			}
			
			str = new string[wordCount];

			int i;

			for(i = 0; i < str.Length; i++)
			{
				str[i] = "";
			}

			// i2 counts characters since the start of the current part at i3; it is reset to -1 at
			// each divider so the next character brings it back to 0.
			int i2 = -1;
			int i3 = 0;
			int i4 = 0;

			int i5 = 1;

			for(i5 = 0; i5 < phrase.Length; i5++)
			{
				i2++;

				if(phrase.Substring(i5, 1).Contains(divider))
				{
					if(i2 >= 0)
					{
						str[i4] = phrase.Substring(i3, i2);
						str[i4] = str[i4].Trim();
						i4++;
					}
					
					if(i4 == CountWords(phrase, divider))
					{
						return str;
					}

					i3 = i5 + 1;
					i2 = -1;
				}
			}

			if(phrase.Length > 0)
			{
				// The last part runs from i3 to the end: in "a,b", i3 is 2 and i2 is 0, giving
				// "b".
				str[i4] = phrase.Substring(i3, i2 + 1).Trim();
			}
			
			return str;
		}
		
		/// <summary>
		/// Splits the trimmed phrase on spaces and skips empty words from runs of spaces, so "a  b"
		/// gives ["a", "b"]; a blank phrase gives an empty array. The scan starts at index 1
		/// because trimming leaves no space at index 0.
		/// </summary>
		string[] GetWords(string phrase)
		{
 			phrase = phrase.Trim();

			if(phrase == "")  // Empty
			{
				return new string[0];
			}
			
			int i;
			int i2 = 0;
			int i3 = 0;
			int i4 = 0;

			int i5;

			// Sized for one word per space; Array.Resize below drops the slots left unused.
			string[] str = new string[CountWords(phrase)];

			i = 0;
			
			for(i5 = 1; i5 < phrase.Length; i5++)
			{
				i++;

				if(phrase.Substring(i5, 1).Contains(" "))
				{
					// An empty word between adjacent spaces is skipped, and its slot at the end of
					// the array is cut off.
					if(i != 0)
					{
						str[i2] = phrase.Substring(i3, i);
						i2++;
					}
					
					if(i2 == CountWords(phrase))
					{
						return str;
					}

					i3 = i5 + 1;
					i = -1;
				}
			}

			str[i2] = phrase.Substring(i3, i + 1);
			// Shrinks the array to the words found: for "a  b", CountWords gives 3 but only 2
			// words are filled.
			Array.Resize(ref str, i2 + 1);
			
			return str;
		}
		
		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and gives
		/// None.
		/// </summary>
		UserAccess ConvertToUserAccess(short i)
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
		/// Counts ';' in the trimmed phrase plus one, giving the slot count for
		/// GetServerStringArray.
		/// </summary>
		int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();

			int i = phrase.Length;
			int i2 = 0;	

			int i3;

			for(i3 = 0; i3 < i; i3++)
			{
				if(phrase.Substring(i3, 1) == ";")
				{
					i2++;
				}
			}

			return (i2 + 1);
		}
		
		/// <summary>
		/// Splits a server list on ';' and trims each entry. A blank phrase gives an empty array.
		/// </summary>
		string[] GetServerStringArray(string phrase)
		{
 			phrase = phrase.Trim();

			if(phrase.Trim() == "")  // Empty
			{
				return new string[0];
			}
			
			int i;
			int i2 = 0;
			int i3 = 0;
			int i4 = 0;

			int i5;

			string[] words = new string[CountServerStrings(phrase)];

			i = 0;
			
			for(i5 = 1; i5 < phrase.Length; i5++)
			{
				i++;

				if(phrase.Substring(i5, 1).Contains(";"))
				{
					// Empty entries between separators are kept as "": "a;;b" gives ["a", "",
					// "b"].
					if(i >= 0)
					{
						words[i2] = phrase.Substring(i3, i);
						words[i2] = words[i2].Trim();
						i2++;
					}
					
					if(i2 == CountServerStrings(phrase))
					{
						return words;
					}

					i3 = i5 + 1;
					i = -1;
				}
			}

			// The last entry runs to the end; after a trailing ';' it is "", so "a;" gives ["a",
			// ""].
			words[i2] = phrase.Substring(i3, i + 1).Trim();
			return words;
		}
	}
}
