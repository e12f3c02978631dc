#pragma warning disable 1591

namespace Ekonomi
{
    partial class VerificationYearDate
	{
        /// <summary>
        /// Used to check and see if the file contains the correct identifier for Users.
        /// </summary>
		private bool LoadUsersTest(string fileName)
		{
			// Create stream and reader objects, to read the file...

			System.IO.FileStream BinMyStream = null;
			
			try
			{
				BinMyStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.BinaryReader BinReader = new System.IO.BinaryReader(BinMyStream);

				// Try to read the identifier...

				string stringIdentifier = BinReader.ReadString();

				// Only the first string in the file is read; the file is accepted when it equals
				// "Users" exactly.
				if (stringIdentifier != "Users")
				{
					BinMyStream.Close();
					return false;
				}

				BinMyStream.Close();
			}
			catch (System.Exception)
			{
				// The stream may still be null if opening the file failed, so closing is wrapped
				// to swallow that error too.
				try { BinMyStream.Close(); }
				catch (System.Exception)
				{
				}
				return false;
			}

			return true;
		}


		/// <summary>
		/// Used to check and see if the file contains the correct identifier for Settings.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			// Create stream and reader objects, to read the file...

			System.IO.FileStream BinMyStream = null;
			
			try
			{
				BinMyStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.BinaryReader BinReader = new System.IO.BinaryReader(BinMyStream);

				// Try to read the identifier...

				if (BinReader.ReadString().Substring(0, 8) != "Settings")
				{
					BinMyStream.Close();
					return false;
				}

				BinMyStream.Close();
			}
			catch (System.Exception)
			{
				try { BinMyStream.Close(); }
				catch (System.Exception)
				{
				}
				return false;
			}

			return true;
		}


        /// <summary>
        /// Loads the file settings of the program (created in "Services").
        /// </summary>
		private bool LoadFileSettings()
		{
			return true;
		}

		
		/// <summary>
        /// Save the file settings of the program.
        /// </summary>
		private bool SaveFileSettings()
		{
			// FileMode.Create truncates an existing file before writing.
			System.IO.FileStream my_stream = new System.IO.FileStream(mainDirectory + "Ekonomi.bin" , System.IO.FileMode.Create);
			System.IO.BinaryWriter BinWriter = new System.IO.BinaryWriter(my_stream);

			try 
			{
				// Write the file settings...

				BinWriter.Write(this.useAdvancedFileSettings.ToString());
                BinWriter.Write(this.fileNameFileSettings);
			}
			catch (System.Exception) 
			{
				// On a write failure the stream is left open and false is returned.
				return false;
			}
			
			my_stream.Close();

			return true;
		}


        /// <summary>
		/// Sets a new extension to a specified filename.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			// if fileName is empty return nothing...

			if (fileName == null || fileName.Length == 0) return "";

			// if extension is empty return filename as it is...

			if (extension == null || extension.Length == 0) return fileName;

			// remove all points from extension name...

			extension = extension.Replace(".", "");

			// if true, remove all text after a point if one occurs...

			if (removeOtherExtensions == true)
			{
				// Everything from the first dot onward is cut, so "a.b.txt" with extension "bin"
				// becomes "a.bin".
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
		/// Checks a string value with Luhn formula. Returns true if valid string.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			int iTotalCount = strValue.Length; 
			// Weights alternate 1,2,1,2 starting from the rightmost character, which is taken to
			// be the check digit already in place.
			short iMultiplicator = 1; 
			short iCheckSum = 0; 
			int iTempCheckSum = 0; 
     
			// Dashes and spaces are removed before counting, so grouped input such as "1234-5678"
			// is weighted on its digits only.
			strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
			iTotalCount = strValue.Length;

			// Calculate the sum of all numbers
			for ( int x = iTotalCount; x >= 1; x-- )
			{
				// Any non-digit character makes Convert.ToInt16 throw, so the whole value is
				// reported invalid rather than skipped.
				try { iTempCheckSum = System.Convert.ToInt16(strValue.Substring(x - 1, 1)) * iMultiplicator; }
				catch (System.Exception) { return false; }
     
				// Who takes it too hard with numbers greater than 9
				if ( iTempCheckSum > 9 )
					iCheckSum += (short)(iTempCheckSum - 9);
				else
					iCheckSum += (short)(iTempCheckSum);
     
				// Adjust multiplicator
				iMultiplicator++;
				// Resetting at 3 keeps the weight cycling between 1 and 2.
				if ( iMultiplicator == 3 )
					iMultiplicator = 1;
			}

			// Check, if the sum of all numbers ends with zero
			return System.Convert.ToString(iCheckSum).EndsWith("0");
		}


        /// <summary>
		/// Creates the last Luhn check number of a string value, with Luhn algorithm.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			int iTotalCount = strValue.Length;
			// Weights start at 2 on the rightmost digit because the check digit is not yet
			// appended; once it is added it takes weight 1, matching CheckLuhn.
			short iMultiplicator = 2;
			short iCheckSum = 0; 
			short iTempCheckSum = 0;
		
			strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
			iTotalCount = strValue.Length;
		
			// Calculate the sum of all numbers
			for ( int x = iTotalCount; x >= 1; x-- )
			{
				// On a non-digit this returns "E" instead of a digit, so callers appending the
				// result get a letter in the reference.
				try { iTempCheckSum = (short)(System.Convert.ToInt16(strValue.Substring(x - 1, 1)) * iMultiplicator); }
				catch (System.Exception) { return "E"; }
		
				// Who takes it too hard with numbers greater than 9
				if ( iTempCheckSum > 9 )
					iCheckSum += (short)(iTempCheckSum - 9);
				else
					iCheckSum += (short)(iTempCheckSum);
		
				// Adjust multiplicator
				iMultiplicator++;
				if ( iMultiplicator == 3 )
					iMultiplicator = 1;
			}
		
			// Create check number
			string valueCheckSum = System.Convert.ToString(iCheckSum);

			// Check digit is 10 minus the last digit of the sum, e.g. sum 67 gives 10-7 = 3; a sum
			// ending in 0 gives 10, mapped to 0 below.
			iCheckSum = (short)(10 - System.Convert.ToInt16(valueCheckSum.Substring(valueCheckSum.Length - 1, 1)));

			// Handle special case of 0 instead of 10
			iCheckSum = (short)((iCheckSum == 10) ? 0 : iCheckSum);

			// Return the check number
			return System.Convert.ToString(iCheckSum);
		}

		
        /// <summary>
		/// Sorts a listview by a specified column.
		/// </summary>
		private void SortListView( System.Windows.Forms.ListView listView, short indexColumn, bool ascending )
		{
			int iIndex1, iIndex2;
			System.Windows.Forms.ListViewItem[] listViewItems;							// holds the ListView items temporarily during the sorting operation
			int itemCount = listView.Items.Count;										// holds the number of items to sort
			short subItemCount = 0;
			if ( listView.Items.Count >= 1 )
			{
				string stringItem1, stringItem2;
				int iCount;

				string stringEmpty;
				bool tryDouble = true;
				bool tryDate = true;

				subItemCount = (short)listView.Items[0].SubItems.Count;
            
				// Set properties for the listview.
				listView.Sorting = System.Windows.Forms.SortOrder.None;
             
				// Set cursor to wait cursor...
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Create the empty string..
				stringEmpty = "%&";
				
				// Create the array of empty listviewitems that holds the sorted items...
				listViewItems = new System.Windows.Forms.ListViewItem[itemCount];

				for (int counter = 0; counter < itemCount; counter++)
				{
					listViewItems[counter] = new System.Windows.Forms.ListViewItem();
					listViewItems[counter].Text = stringEmpty;

					// Each placeholder gets as many extra subitems as the first row has, so every
					// row is assumed to have the same column count as row 0.
					for (uint counter2 = (uint)subItemCount; counter2 > 0; counter2--)
					{
						listViewItems[counter].SubItems.Add(stringEmpty);
					}
				}

				// sort the items.        
				int countErrorDouble = 0;
				int countErrorDate = 0;

				for ( iIndex1 = 0; iIndex1 < itemCount; iIndex1++ )
				{
					for ( iIndex2 = 0; iIndex2 < itemCount; iIndex2++ )
					{
						// Compare the items
						// string1 = item1 subitem
						// string2 = Holding subitem

						if ( ascending == true )
						{
							stringItem1 = listView.Items[iIndex1].SubItems[indexColumn].Text;
							stringItem2 = listViewItems[iIndex2].SubItems[indexColumn].Text;
						}
						else
						{
							stringItem2 = listView.Items[iIndex1].SubItems[indexColumn].Text;
							stringItem1 = listViewItems[iIndex2].SubItems[indexColumn].Text;
						}

						// Make substring
						stringEmpty = listViewItems[iIndex2].SubItems[indexColumn].Text;
																
						// After more than two failed number conversions the column is no longer
						// treated as numeric for the rest of the sort, and likewise for dates; the
						// tests run once for each row, so a few bad values early can switch the
						// mode off.
						if (tryDouble == true)
						{                      
							try 
							{
								// The decimal separator is normalised in both values, for this trial
								// conversion and for CompareStrings.
								if (strDecimal == ".")
								{
									stringItem1 = stringItem1.Replace(",", ".");
									stringItem2 = stringItem2.Replace(",", ".");
								}

								if (strDecimal == ",")
								{
									stringItem1 = stringItem1.Replace(".", ",");
									stringItem2 = stringItem2.Replace(".", ",");
								}

								if (iIndex2 == 0)
									System.Convert.ToDouble(ascending ? stringItem1 : stringItem2);
							}
							catch (System.Exception)
							{
								countErrorDouble += 1;
								if (countErrorDouble > 2)
								{
									tryDouble = false;
								}
							}
						}

						if (tryDate == true && iIndex2 == 0)
						{
							try
							{
								System.DateTime dateTime1 = System.Convert.ToDateTime(ascending ? stringItem1 : stringItem2);
							}
							catch (System.Exception)
							{
								countErrorDate += 1;
								if (countErrorDate > 2)
								{
									tryDate = false;
								}
							}
						}
												
						// Items are placed by insertion: the first slot whose held value sorts
						// after the current item receives it, later slots are shifted down by one,
						// and "%&" marks a slot still unfilled so the item goes there if nothing
						// larger was found.
						if (CompareStrings(stringItem1, stringItem2, tryDouble, tryDate) < 0 && stringEmpty != "%&")
						{
							// if item1 < item2...
                            
							for( iCount = itemCount - 1; iCount > iIndex2; iCount-- ) 
							{
								// Shifting copies texts into the existing placeholder items rather
								// than moving objects, so the rebuilt list holds new items and any
								// Tag or image data of the originals is not carried over.
								CloneListViewItem(listViewItems[iCount], listViewItems[iCount - 1]);
							}

							CloneListViewItem(listViewItems[iIndex2], listView.Items[iIndex1]);

							// Setting the index past the end ends the inner loop once the item has
							// been placed.
							iIndex2 = itemCount + 1;
						}

                        else if (stringEmpty == "%&")
						{
							CloneListViewItem(listViewItems[iIndex2], listView.Items[iIndex1]);
							iIndex2 = itemCount + 1;
						}
					}
				}


				// The list is rebuilt from the placeholder array, so the view's own Sorting is set
				// to None first to keep it from reordering the added items.
				listView.Items.Clear();

				for (int sortCount = 0; sortCount < itemCount; sortCount++)
				{
					listView.Items.Add(listViewItems[sortCount]);
				}
             
				// Set cursor to default...

				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}


		/// <summary>
		/// Clones one listviewitem to another.
		/// </summary>
		private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;

				// The last subitem is not copied, because the loop stops one short of the count.
				for (int i = 0; i < item1.SubItems.Count - 1; i++)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch (System.Exception)
			{
			}
		}


		/// <summary>
		/// Comparison function for comparing two strings. # version with tryDate.
		/// </summary>
		/// <returns>Returns -1 if string1 is smaller than string2. Returns 1 if string 1 is greater than string2. Returns 0 if string1 is equal to string2. </returns>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			// First check to see if strings is doubles...

			if (tryDouble == true)
			{
				try 
				{
					double doubleString1 = System.Convert.ToDouble(string1);
					double doubleString2 = System.Convert.ToDouble(string2);

					if (doubleString1 < doubleString2) return -1;
					if (doubleString1 > doubleString2) return 1;
					return 0;
				}
				catch (System.Exception) 
				{
					// If a number parse fails, dates are tried next when tryDate is set, then text.
				}
			}

			// Next check to see if strings is dates...
						
			if (tryDate == true)
			{
				try 
				{
					System.DateTime dateString1 = System.Convert.ToDateTime(string1);
					System.DateTime dateString2 = System.Convert.ToDateTime(string2);

					if (dateString1 < dateString2) return -1;
					if (dateString1 > dateString2) return 1;
					return 0;
				}
				catch (System.Exception) 
				{
					
				}
			}

			// Compare the strings...

			return (short)string.Compare(string1, string2);
		}


		/// <summary>
		/// Comparison function for comparing two strings. Returns -1 if string1 is smaller than string2. Returns 1 if string 1 is greater than string2. Returns 0 if string1 is equal to string2. 
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}


		/// <summary>
		/// Check a string to see if it contains specified substrings or char(s) available.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			// Patterns are split on ";" or "|". A lone "%" matches anything; "%x%" matches text
			// containing x, "x%" text starting with x, "%x" text ending with x, and a pattern
			// without "%" must equal the trimmed text exactly.
			if (strSubStrings.Trim() != "" && strCheck.Trim() != "")
			{
				strCheck = strCheck.Trim();
				
				string[] arrayStrings;
			
				// Get the number of strings...

				int iStringCount = 1;

				// The last character is not counted as a separator, so a trailing ";" adds no
				// extra pattern.
				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|") iStringCount += 1;
				}

				arrayStrings = new string[iStringCount];

				for (int i = 0; i < arrayStrings.Length; i++)
				{
					arrayStrings[i] = "";
				}

				// Add all single strings to the array...
			
				short indexArray = 0;				
				short strIndex = 0;

				// Two separators are appended so the final pattern is also ended by a separator
				// and stored by the loop below.
				strSubStrings = strSubStrings + ";;";

				for (int i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						arrayStrings[indexArray] = strSubStrings.Substring(strIndex, i - strIndex).Trim();

						strIndex = (short)(i + 1);
						indexArray += 1;

						if (indexArray == arrayStrings.Length) break;
					}
				}

				// Start the comparison of strCheck with the different strings in subStrings...

				for (int i = 0; i < arrayStrings.Length; i++)
				{					
					if (arrayStrings[i] == "%")
					{
						return true;
					}

					// Patterns whose text without "%" is longer than the checked string are
					// skipped, as is an empty pattern.
					if (arrayStrings[i].Replace("%", "").Length > 0 && arrayStrings[i].Replace("%", "").Length <= strCheck.Length)
					{
						// First check to see if the charcter % exists, otherwise just check to see if the two strings are equal or not...

						if (arrayStrings[i].Contains("%") == false)
						{
							if (arrayStrings[i] == strCheck)
							{
								return true;								
							}
						}

						// ELSE check to see if the character % is at the start or a end of the string arrayStrings[i]...
											
						// Check to see if arrayStrings[i] starts and ends with a %, that means the users want to check to see if the middle
						// of the words is found in the strCheck string...
						
						else if (arrayStrings[i].Substring(arrayStrings[i].Length - 1, 1) == "%" && arrayStrings[i].Substring(0, 1) == "%")
						{
							// First remove the first and last % character...

							arrayStrings[i] = arrayStrings[i].Substring(1, arrayStrings[i].Length - 2);
						
							// Now see if the strCheck string contains the substring arrayString[i]...
							
							if (strCheck.Contains(arrayStrings[i]) || strCheck == arrayStrings[i])
							{
								return true;
							}

						
						}
								
						// Check to see if arrayStrings[i] ends with the character %, that means that the users want to check to see if the beginning of the words
						// is found in the strCheck string...
						else if (arrayStrings[i].Substring(arrayStrings[i].Length - 1, 1) == "%")
						{
							// First, check to see that strCheck is longer or equal to the found string...
                            
							arrayStrings[i] = arrayStrings[i].Substring(0, arrayStrings[i].Length - 1);

							if (arrayStrings[i].Length <= strCheck.Length)
							{
								// Check to see if the beginning of the strCheck string matches arrayStrings[i] string...

								string stringToCheck = arrayStrings[i];

								if (strCheck.Substring(0, stringToCheck.Length) == stringToCheck)
								{
									return true;										
								}
							}
						}
                        // Check to see if arrayStrings[i] starts with the character %, that means that the users want to check to see if the end of the words
                        // is found in the strCheck string...
						else if (arrayStrings[i].Substring(0, 1) == "%")
						{
							// First, check to see that strCheck is longer or equal to the found string...

							arrayStrings[i] = arrayStrings[i].Substring(1, arrayStrings[i].Length - 1);

							if (arrayStrings[i].Length <= strCheck.Length)
							{								
								// Check to see if the end of the string strCheck matches the arrayStrings[i] string...

								string stringToCheck = arrayStrings[i];

								if (strCheck.Substring(strCheck.Length - arrayStrings[i].Length, stringToCheck.Length) == stringToCheck)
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
		/// Creates a valid OCR with Luhn numbers from the user inputted values, retrieved from the users automatic OCR prefixes. 
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// With OCR turned off the caller gets "0" rather than an empty reference.
			if (ocrUse == false) return "0";

			string ocrValue = "";

			// Parts are appended by their order setting 1, 2, then 3; a part whose order matches
			// none of these is left out, and two parts sharing an order are both appended in
			// customer, bill, organisation sequence.
			if (ocrCustomerNumberOrder == 1)
			{
				ocrValue += customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				ocrValue += billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				ocrValue += organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				ocrValue += customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				ocrValue += billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				ocrValue += organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				ocrValue += customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				ocrValue += billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				ocrValue += organisationNumber;
			}


			// Fill up the ocrValue with filler characters if the ocr number is shorter than the minimum ocr number...

			if (ocrValue.Length < minimumOcrNumber)
			{
				// At most the whole fill string is used; any remaining gap is padded with zeros in
				// the next step.
				short iLength = (short)(minimumOcrNumber - ocrValue.Length);
				if (iLength > fillOcrNumber.Length) iLength = (short)fillOcrNumber.Length;
				ocrValue += fillOcrNumber.Substring(0, iLength);
			}

			// Fill up with 0 length to reach minimum ocr number if steel shorter than minimum ocr number...

			if (ocrValue.Length < minimumOcrNumber)
			{
				// Padding is limited to these 40 zeros, so a minimum more than 40 above the
				// current length makes Substring throw.
				string fillString = "0000000000000000000000000000000000000000";

				ocrValue += fillString.Substring(0, minimumOcrNumber - ocrValue.Length);
			}
			
			// Make sure that the ocr number is not longer than the maximum ocr number...
						
			short maxLength = maximumOcrNumber;
	
			// Truncation happens after padding, so a minimum larger than the maximum still ends at
			// the maximum length.
			if (ocrValue.Length > maxLength) 
			{
				ocrValue = ocrValue.Substring(0, maxLength);
			}

			// Create a string that resentent the length of the ocrValue and add to ocrNumber...

			string theLength = System.Convert.ToString(ocrValue.Length);
			// Only the last digit of the length is kept when it has two digits, e.g. length 12
			// gives "2"; a one-digit length is used as is.
			if (theLength.Length > 1) theLength = theLength.Substring(1, 1);
			// The last two characters are dropped to make room for the length digit and the check
			// digit, so the final reference keeps the length computed above. With fewer than two
			// characters Substring throws.
			ocrValue = ocrValue.Substring(0, ocrValue.Length - 2);
			ocrValue += theLength;

			// Return...

			return ocrValue + GetLuhn(ocrValue);
		}


		/// <summary>
		/// Removes some values that is not allowed to be used in paths and names for files and folders.
		/// </summary>
		private string RemoveInvalidPathChar( string path, bool fileName )
		{
			// Quotes and asterisks are removed from every path; the other characters only when the
			// value is a file name, since a full path needs its colons and backslashes.
			path = path.Replace("'", "");
			path = path.Replace("*", "");

			if ( fileName == true )
			{
				path = path.Replace(":", "");
				path = path.Replace("\\", "");
				path = path.Replace("/", "");
				path = path.Replace("/", "");
				path = path.Replace("?", "");
				path = path.Replace( "\"", "");
				path = path.Replace("<", "");
				path = path.Replace(">", "");
				path = path.Replace("|", "");
			}

			return path;
		}

		/// <summary>
		/// Checks to see that a directory is valid, and if createPath is true it will create the path if it does not exist.
		/// </summary>
		private bool ValidPath( string path, bool createPath )
		{
			if ( System.IO.Directory.Exists(path) == true ) return true;
			
			if ( createPath == true )
			{
                string actionMessageCreate;
                if (selectedLanguage == "en") actionMessageCreate = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no") actionMessageCreate = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de") actionMessageCreate = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi") actionMessageCreate = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else actionMessageCreate = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

				// Declining the prompt returns false without showing the invalid-path message
				// below.
				if ( System.Windows.Forms.MessageBox.Show( this, actionMessageCreate , GetMessageTitle(actionMessageCreate), 
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) return false;

				try
				{
					System.IO.Directory.CreateDirectory(path);
					return true;
				}
				catch ( System.Exception )
				{
                    string actionMessageError;
                    if (selectedLanguage == "en") actionMessageError = "Could not create directory.";
                    else if (selectedLanguage == "no") actionMessageError = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de") actionMessageError = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi") actionMessageError = "Hakemistoa ei voitu luoda.";
                    else actionMessageError = "Kunde inte skapa katalogen.";

					System.Windows.Forms.MessageBox.Show(actionMessageError, GetMessageTitle(actionMessageError), 
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

					return false;
				}
				
			}
            // This message is shown only when the folder is missing and creation was not
            // requested.
            string actionMessage;
            if (selectedLanguage == "en") actionMessage = "The path is invalid.";
            else if (selectedLanguage == "no") actionMessage = "Filbanen er ugyldig.";
            else if (selectedLanguage == "de") actionMessage = "Filstien er ugyldig.";
            else if (selectedLanguage == "fi") actionMessage = "Hakemistoa ei voitu luoda.";
            else actionMessage = "Sökvägen är ogiltig.";

			System.Windows.Forms.MessageBox.Show(actionMessage, GetMessageTitle(actionMessage), 
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

			return false;
		}


        /// <summary>
        /// Creates the specified directory if it does not exist.
        /// </summary>
		private bool CreatePath( string path )
		{
			if ( System.IO.Directory.Exists(path) == true ) return true;

			try
			{
				System.IO.Directory.CreateDirectory(path);
				return true;
			}
			catch ( System.Exception )
			{
				return false;
			}
		}


        /// <summary>
        /// Sort a combo box ascending or descending.
        /// </summary>
		private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
		{
			int iIndex1, iIndex2;
			string[] strComboBoxItems;							// holds the combobox items temporarily during the sorting operation
			int itemCount = comboBox.Items.Count;				// holds the number of items to sort
			if (comboBox.Items.Count >= 1)
			{
				string stringItem1, stringItem2;
				int iCount;
				string stringEmpty;
				bool tryDouble = true;
				bool tryDate = true;

				// Create the empty string..
				stringEmpty = "%&";
                
				// Prepare the object array to hold the sorted items.
				strComboBoxItems = new string[itemCount];

				for (int counter = 0; counter < itemCount; counter++)
				{
					strComboBoxItems[counter] = stringEmpty;
				}

				// sort the items.        

				int countErrorDouble = 0;
				int countErrorDate = 0;

				for ( iIndex1 = 0; iIndex1 < comboBox.Items.Count; iIndex1++ )
				{
					for ( iIndex2 = 0; iIndex2 < itemCount; iIndex2++ )
					{
						// Compare the items

						// string1 = item1
						// string2 = Holding item
						if ( ascending == true)
						{
							stringItem1 = comboBox.Items[iIndex1].ToString();
							stringItem2 = strComboBoxItems[iIndex2];
						}
						else
						{
							stringItem2 = comboBox.Items[iIndex1].ToString();
							stringItem1 = strComboBoxItems[iIndex2];
						}

						// Make substring
						stringEmpty = strComboBoxItems[iIndex2];
												
						if (tryDouble == true)
						{
							try 
							{
								if (strDecimal == ".")
								{
									stringItem1 = stringItem1.Replace(",", ".");
									stringItem2 = stringItem2.Replace(",", ".");
								}

								if (strDecimal == ",")
								{
									stringItem1 = stringItem1.Replace(".", ",");
									stringItem2 = stringItem2.Replace(".", ",");
								}

								if (iIndex2 == 0)
									System.Convert.ToDouble(ascending ? stringItem1 : stringItem2);
							}
							catch (System.Exception)
							{
								countErrorDouble += 1;
								if (countErrorDouble > 2)
								{
									tryDouble = false;
								}
							}
						}

						if (tryDate == true)
						{
							try 
							{
								System.DateTime dateString1 = System.Convert.ToDateTime(stringItem1);
							}
							catch (System.Exception)
							{
								countErrorDate += 1;
								if (countErrorDate > 2)
								{
									tryDate = false;
								}
							}
						}
						
						// This overload never uses date comparison, so the date test counted above
						// only affects how long it keeps running.
						if (CompareStrings(stringItem1, stringItem2, tryDouble) < 0 && stringEmpty != "%&")
						{
							// if item1 < item2...
                            
							for( iCount = itemCount - 1; iCount > iIndex2; iCount-- ) 
							{
								strComboBoxItems[iCount] = strComboBoxItems[iCount - 1];
							}
                            

							// The combo box is refilled with the ToString text of each item, so
							// non-string item objects become plain strings after sorting.
							strComboBoxItems[iIndex2] = comboBox.Items[iIndex1].ToString();

							iIndex2 = itemCount + 1;
						}
						else if (stringEmpty == "%&")
						{
							strComboBoxItems[iIndex2] = comboBox.Items[iIndex1].ToString();
							iIndex2 = itemCount + 1;
						}
					}
				}


				comboBox.Items.Clear();

				for (int sortCount = 0; sortCount < itemCount; sortCount++)
				{
					comboBox.Items.Add(strComboBoxItems[sortCount]);
				}                
			}
		}



		/// <summary>
		/// Count the number of words in a phrase with a specified string as divider.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();

			// count the numbers of words...
            
			int count = 0;
			// Every divider character counts as a boundary, so consecutive dividers add empty
			// words; an empty phrase still returns 1.
			for (int i = 0; i < phrase.Length; i++)
			{
				if (phrase.Substring(i, 1) == divider)
				{
					count += 1;
				}
			}

			// return the numbers of words...
			return (int)(count + 1);
		}


		/// <summary>
		/// Count the number of words in a phrase with a blank string as divider.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
		
			// Unlike the overload with a divider, an empty phrase here gives 0 words.
			if (phrase == "") return 0;

            // count the numbers of words...
            
			int count;
			count = 0;
			for (int i = 0; i < phrase.Length; i++)
			{
				if (phrase.Substring(i, 1) == " ")
				{
					count += 1;
				}
			}

			// return the numbers of words...
			return (int)(count + 1);
		}


		/// <summary>
		/// Get all words in a phrase with a specified divider, between words.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();

			if (phrase == "")
			{
				string[] returnArray2 = new string[1];
				returnArray2[0] = "";
				return returnArray2;
			}

			string[] returnArray = new string[(int)CountWords(phrase, divider)];

			for (int t = 0; t < returnArray.Length; t++)
			{
				returnArray[t] = "";
			}

			int currentLength;
			int oldStartPosition;
			int n;

			currentLength = -1;
			oldStartPosition = 0;
			n = 0;

			for (int i = 0; i < phrase.Length; i++)
			{
				currentLength = currentLength + 1;

				if (phrase.Substring(i, 1).Contains(divider))
				{
					if (currentLength >= 0)
					{
						returnArray[n] = phrase.Substring(oldStartPosition, currentLength);
						returnArray[n] = returnArray[n].Trim();
						n = n + 1;
					}

					// Returning when all slots are filled keeps the last-word write from indexing
					// past the array.
					if (n == CountWords(phrase, divider)) 
					{
						return returnArray;
					}
					else
					{
						oldStartPosition = i + 1;
						currentLength = -1;
					}
				}
			}

			// the last word...

			if (phrase.Length > 0)
			{
				// The final word is written trimmed, like the earlier words.
				returnArray[n] = phrase.Substring(oldStartPosition, currentLength + 1).Trim();
			}

			return returnArray;
		}


		/// <summary>
		/// Get all words in a phrase, with the blank string as divider between words.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();

			if (phrase == "") return new string[0];

			string[] returnArray = new string[CountWords(phrase)];


			int currentLength;
			int oldStartPosition;
			int n;

			currentLength = 0;
			oldStartPosition = 0;
			n = 0;

			for (int i = 1; i < phrase.Length; i++)
			{
				currentLength = currentLength + 1;

				if (phrase.Substring(i, 1).Contains(" "))
				{
					// Consecutive spaces leave an unfilled slot at the end, since the count still
					// includes them; it is cut off below.
					if (currentLength != 0)
					{
						returnArray[n] = phrase.Substring(oldStartPosition, currentLength);
						n = n + 1;
					}

					if (n == CountWords(phrase)) 
					{
						return returnArray;
					}
					else
					{
						oldStartPosition = i + 1;
						currentLength = -1;
					}
				}
			}

			// the last word...

			returnArray[n] = phrase.Substring(oldStartPosition, currentLength + 1);
			System.Array.Resize(ref returnArray, n + 1);

			return returnArray;
		}


        /// <summary>
		/// A converter method that converts a specified integer to a UserAccess type.
		/// </summary>
		private UserAccess ConvertToUserAccess(short i)
		{
			// Values 0, 1 and 2 map to None, Limited and Full; anything else shows an error and
			// falls back to None.
			if (i == (short)0) return UserAccess.None;
			if (i == (short)1) return UserAccess.Limited;
			if (i == (short)2) return UserAccess.Full;

			System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error",
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

			return UserAccess.None;
		}


        /// <summary>
        /// Counts the amount of server strings in a string.
        /// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
		
			// count the numbers of words...
			
			int count = 0;
			// The count is one more than the number of ";" characters, so "a;b" gives 2 and a
			// trailing ";" adds an empty entry.
			for (int i = 0; i < phrase.Length; i++)
			{
				if (phrase.Substring(i, 1) == ";")
				{
					count += 1;
				}
			}

			// return the numbers of words...
			return (int)(count + 1);
		}


        /// <summary>
        /// Get all words in a phrase, with the ";" string as divider between words.
        /// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();

			// An empty string yields an empty array instead of one empty entry.
			if (phrase.Trim() == "") return new string[0];

			string[] returnArray = new string[CountServerStrings(phrase)];


			int currentLength;
			int oldStartPosition;
			int n;

			currentLength = 0;
			oldStartPosition = 0;
			n = 0;

			for (int i = 1; i < phrase.Length; i++)
			{
				currentLength = currentLength + 1;

				if (phrase.Substring(i, 1).Contains(";"))
				{
					if (currentLength >= 0)
					{
						returnArray[n] = phrase.Substring(oldStartPosition, currentLength);
						returnArray[n] = returnArray[n].Trim();
						n = n + 1;
					}

					if (n == CountServerStrings(phrase)) 
					{
						return returnArray;
					}
					else
					{
						oldStartPosition = i + 1;
						currentLength = -1;
					}
				}
			}

			// the last word...
			returnArray[n] = phrase.Substring(oldStartPosition, currentLength + 1).Trim();
			
			return returnArray;
		}


	}
}

#pragma warning restore 1591
