/*
 * Helper routines for a Windows Forms sales form. They check and write small binary settings
 * files, build file names and folders, compute Luhn check digits and the OCR payment reference
 * built from them, match wildcard patterns, sort list views and combo boxes in place, and split
 * text into words or ";"-separated entries. The file checks read the first BinaryReader
 * length-prefixed string and compare it with a marker, so they only accept files whose first
 * string was written that way. CreateOCR ends with a digit from GetLuhn, which CheckLuhn then
 * accepts. SortListView and SortComboBox use the same slot-insertion scheme and share
 * CompareStrings, which tries numbers, then dates, then plain text.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class SalesTools : Form
	{
		// File handling
		private bool LoadUsersTest(string fileName)
		{
			// Only the first length-prefixed string is read, and the file is accepted when it is
			// exactly "Users". A missing file, a read failure or a bad length prefix ends in the
			// catch and gives false.
			FileStream fs = null;
			
			try
			{
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if( new BinaryReader(fs).ReadString() != "Users" ) { fs.Close(); return false; }
				fs.Close();
			}
			catch(Exception)
			{  
				// fs is still null when the FileStream constructor itself threw, so Close is
				// wrapped in its own try.
				try { fs.Close(); } catch(Exception) {}
				return false;
			}
			return true;
		}
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fs = null;

			try
			{
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				// Only the first eight characters must be "Settings", so longer markers also pass.
				// A first string shorter than eight characters makes Substring throw, and the
				// catch turns that into false.
				if(new BinaryReader(fs).ReadString().Substring(0,8) != "Settings") { fs.Close(); return false; }
				fs.Close();
			}
			catch(Exception)
			{ 
				try { fs.Close(); } catch(Exception) {}
				return false;
			}
			return true;
		}

		private bool LoadFileSettings()
		{
			// Always reports success without reading anything.
			return true;
		}
		private bool SaveFileSettings()
		{
			// FileMode.Create truncates an existing Ekonomi.bin in mainDirectory, so the previous
			// settings are gone once this line runs.
			FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);

			// Construct a BinaryWriter object over the FileStream. 
			BinaryWriter binaryWriter = new BinaryWriter(fs);
			
			try
			{
				// Two length-prefixed strings are written in this order: the flag as "True" or
				// "False", then the file name. Any reader must read them back in the same order.
				binaryWriter.Write(useAdvancedFileSettings.ToString());
				binaryWriter.Write(fileNameFileSettings);
			}
			catch(Exception)
			{
				return false;
			}

			fs.Close();
			return true;
		}
		
		/// <summary>
		/// Returns "" for a null or empty name, and the name unchanged for a null or empty
		/// extension. Dots inside extension are dropped, so ".pdf" and "pdf" behave alike. With
		/// removeOtherExtensions the name is cut at its first dot anywhere: ("report.old.txt",
		/// ".pdf", true) gives "report.pdf", while false gives "report.old.txt.pdf".
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			if ( string.IsNullOrEmpty(fileName) ) { return ""; }
			if ( string.IsNullOrEmpty(extension) ) { return fileName; }

			// Get rid of any "." before extension
			extension = extension.Replace(".", "");

			// See if remove other extension
			if ( removeOtherExtensions == true )
			{
				for (int i=0; i<fileName.Length; i++) 
				{
					if ( fileName.Substring(i, 1) == "." ) 
					{
						fileName = fileName.Substring(0, i);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}

		#region Common functions

		// Luhn math
		private bool CheckLuhn(string strValue)
		{
			// Checks a number whose last digit is its Luhn check digit. Walking right to left with
			// weights 1,2,1,2..., a product above 9 counts as the product minus 9, and the total
			// must end in 0. Example "79927398713": the weighted values 3,2,7,7,9,6,7,4,9,9,7 sum
			// to 70, so the result is true. Dashes and spaces are ignored, any other non-digit
			// makes Convert.ToInt16 throw and gives false, and an empty string sums to 0 and
			// returns true.
			string strTest;
			int intLength = strValue.Length;

			short shortMultiplier;
			short shortSum = 0;
			int intCounter;
			short shortLoopSum = 0;

			// Initiate multipluer
			shortMultiplier = 1;

			// Remove - and " "
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			intLength = strValue.Length;

			// Go thru
			for (intCounter = intLength; intCounter > 0; intCounter--)
			{
				try
				{
					shortLoopSum = (short)(Convert.ToInt16(strValue.Substring(intCounter-1, 1)) * shortMultiplier);
				}
				catch (Exception)
				{
					return false;
				}
				if  (shortLoopSum > 9)
				{
					shortSum = (short)(shortSum + shortLoopSum - 9);
				}
				else
				{
					shortSum = (short) (shortLoopSum + shortSum);
				}
				shortMultiplier = (short)(shortMultiplier + 1);
				if( shortMultiplier == 3) { shortMultiplier = 1; }
			}

			// Should be ended to 0
			strTest = Convert.ToString(shortSum);
			if( strTest.EndsWith("0") == true ) { return true; }
			return false;
		}
		private string GetLuhn(string strValue)
		{
			// Weights start at 2 on the rightmost digit because the appended digit will take the
			// weight-1 position that CheckLuhn expects. Example "7992739871": the weighted values
			// sum to 67, whose last digit 7 gives 10-7 = "3", and "79927398713" then passes
			// CheckLuhn. Returns "E" when any character other than a digit, dash or space is
			// present.
			string strTest;
			int intLength = strValue.Length;

			short shortMultiplier;
			short shortSum = 0;
			int intCounter;
			short shortLoopSum = 0;
			string strLuhn;
			short shortLuhn;

			// Initiate multipluer
			shortMultiplier = 2;

			// Remove - and " "
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			intLength = strValue.Length;

			// Go thru
			for (intCounter = intLength; intCounter > 0; intCounter--)
			{
				try
				{
					shortLoopSum = (short)(Convert.ToInt16(strValue.Substring(intCounter-1, 1)) * shortMultiplier);
				}
				catch (Exception)
				{
					return "E";
				}
				if  (shortLoopSum > 9)
				{
					shortSum = (short)(shortSum + shortLoopSum - 9);
				}
				else
				{
					shortSum = (short) (shortLoopSum + shortSum);
				}
				shortMultiplier = (short)(shortMultiplier + 1);
				if( shortMultiplier == 3) { shortMultiplier = 1; }
			}

			// Construct new number
			strTest = Convert.ToString(shortSum);
			strLuhn = strTest.Substring(strTest.Length-1, 1);
			shortLuhn = (short)(10 - Convert.ToInt16(strLuhn));
			// A sum ending in 0 gives 10 here, which becomes check digit 0.
			shortLuhn = shortLuhn == 10 ? (short)0 : shortLuhn;
			return Convert.ToString(shortLuhn);
		}

		// Lisview sort
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			// Each row, taken in its current order, is inserted into tempItems, whose slots start
			// holding the "%&" marker that means empty. A row goes into the first occupied slot it
			// sorts before, after the later slots shift back one step; otherwise it lands in the
			// first empty slot, so equal values keep their relative order. Descending order comes
			// from swapping which side is string1, so the same "< 0" test serves both directions.
			// The list is refilled with the new items, not the original objects.
			bool doubleContinue = true;
			bool dateContinue = true;
			int count = listView.Items.Count;

			// An empty list returns here, before item 0's subitems are read.
			if(count < 1) return;

			short columnCount = (short)listView.Items[0].SubItems.Count;

			string string1, string2;

			// Set some variables
			int i, j, returnInt;

			// Change cursor
			this.Cursor = Cursors.WaitCursor;

			// Turn off sorting
			listView.Sorting = SortOrder.None;

			// Create temporal list and set all values to ""
			ListViewItem[] tempItems;

			string divider = "%&";

			tempItems = new ListViewItem[count];
			// A new ListViewItem already holds one subitem for its Text, so after the loop
			// SubItems.Count is columnCount+1, and CloneListViewItem copies the first columnCount
			// of them.
			for (i=0; i<count; i++)
			{
				// Create itemobjekt
				tempItems[i] = new ListViewItem();
				tempItems[i].Text = divider;
				for (j=0; j<columnCount; j++)
				{
					// Add subitem
					tempItems[i].SubItems.Add(divider);
				}
			}

			// Go thru list and check for doubles
			int doubleCounts = 0;
			int dateCounts = 0;
			for (i=0; i<count; i++)
			{
				// Go thru items in sort order
				for (j=0; j<count; j++)
				{
					if( ascending == true )
					{
						string1 = listView.Items[i].SubItems[indexColumn].Text;
						string2 = tempItems[j].SubItems[indexColumn].Text;
					}
					else
					{
						string2 = listView.Items[i].SubItems[indexColumn].Text;
						string1 = tempItems[j].SubItems[indexColumn].Text;
					}
					// divider2 is the slot's value before any swap or separator change, and it
					// still equals the marker exactly when the slot is empty.
					string divider2 = tempItems[j].SubItems[indexColumn].Text;

					// Check for "-"
					if( doubleContinue == true)
					{
						try
						{
							// string1 and string2 are normalised to the current decimal separator
							// before CompareStrings gets them.
							if(strDecimal == ".") { string1 = string1.Replace(",", "."); string2 = string2.Replace(",", "."); }
							if(strDecimal == ",") { string1 = string1.Replace(".", ","); string2 = string2.Replace(".", ","); }

							// Only the incoming row's value is parsed, and the slot value is never
							// tested here.
							if (j == 0)
								Convert.ToDouble(ascending ? string1 : string2);
						}
						catch (Exception)
						{
							doubleCounts = doubleCounts + 1;
							if(doubleCounts > 2)
							{
								doubleContinue = false;
							}
						}

					}
					if( dateContinue == true && j == 0)
					{
						try
						{
							DateTime dateTest = Convert.ToDateTime(ascending ? string1 : string2);
						}
						catch (Exception)
						{
							dateCounts = dateCounts + 1;
							if(dateCounts > 2)
							{
								dateContinue = false;
							}
						}
					}
					

					// Compare sreings
					if( CompareStrings(string1, string2, doubleContinue, dateContinue) < 0  && divider2 != divider)
					{
						// Move one row one step "ahead"
						returnInt = count -1;
						// The last slot is always still empty when row i arrives, since only i
						// rows have been placed, so shifting slots j..count-2 back by one loses
						// nothing.
						if(returnInt > j)
						{
							do
							{
								CloneListViewItem(tempItems[returnInt], tempItems[returnInt-1]);
								returnInt = returnInt - 1;
							} while  (returnInt > j);
						}

						// Insert correct value in correct place
						CloneListViewItem(tempItems[j], listView.Items[i]);

						// End loop
						j = count+1;
					}
					else if (divider2 == divider)
					{
						// Insert correct value in correct place
						CloneListViewItem(tempItems[j], listView.Items[i]);

						// Setting j past count ends the inner loop once the row is placed.
						j = count+1;
					}
				}
			}

			// Add new items in correct order
			listView.Items.Clear();
			// Sorting was set to None earlier, so the control does not reorder items as they are
			// added back.
			for (i=0; i<count; i++)
			{
				listView.Items.Add(tempItems[i]);
			}
			this.Cursor = Cursors.Default;
		}
		/// <summary>
		/// Copies item2's Text, then the texts of item1's first SubItems.Count-1 subitems from
		/// item2; subitem 0 is the Text again. If item2 has fewer subitems, the index throws, the
		/// empty catch stops copying, and item1's remaining subitems keep their old text.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				// Copy text
				item1.Text = item2.Text;
                
				// Copy subitems
				for (int j=0; j<item1.SubItems.Count-1; j++)
				{
					item1.SubItems[j].Text = item2.SubItems[j].Text;
				}
			}
			catch (Exception)
			{
			}

		}
		/// <summary>
		/// Returns -1, 0 or 1 from a numeric comparison when tryDouble is set and both strings
		/// parse, else from a date comparison under tryDate, else String.Compare's
		/// culture-sensitive sign. With tryDouble, "10" and "9" compare as 10 &gt; 9, but as text
		/// "10" sorts before "9".
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			if(tryDouble == true)
			{
				try
				{
					double doubleOne = Convert.ToDouble(string1);
					double doubleTwo = Convert.ToDouble(string2);
					if(doubleOne < doubleTwo) { return -1; }
					else if (doubleOne > doubleTwo) { return 1; }
					else { return 0; }
				}
				catch (Exception)
				{
					// If a number parse fails, dates are tried next when tryDate is set, then text.
				}
			}
			if(tryDate == true)
			{
				try
				{
					DateTime dateOne = Convert.ToDateTime(string1);
					DateTime dateTwo = Convert.ToDateTime(string2);
					if(dateOne < dateTwo) { return -1; }
					else if (dateOne > dateTwo) { return 1; }
					else { return 0; }
				}
				catch (Exception)
				{
				}
			}

			return (short) String.Compare(string1, string2);
		}
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			// This overload never tries dates.
			return CompareStrings(string1, string2, tryDouble, false);
		}

		// Check string with substrings
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			// Splitta
			if(string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim())) { return false; }

			// Patterns are separated by ";" or "|" and trimmed. "%" alone matches anything, "x"
			// must be equal, "x%" is a prefix, "%x" a suffix and "%x%" anywhere, all
			// case-sensitive. Example: "abc; %son|Kal%" against "Karlsson" fails on "abc" and
			// succeeds on "%son". A "%" only in the middle matches nothing, a pattern longer than
			// strCheck without its "%" is skipped, and blank input gives false.
			strCheck = strCheck.Trim();

			// Fynns det några parametrar?
			int intParametrar = 1;
			// The count stops before the last character, so a separator at the very end adds no
			// slot.
			for (int intLoopCount = 0; intLoopCount < strSubStrings.Length - 1; intLoopCount++)
			{	
				if(strSubStrings.Substring(intLoopCount, 1) == ";" || strSubStrings.Substring(intLoopCount, 1) == "|" )
				{
					// Nästa parameter
					intParametrar = intParametrar + 1;
				}							
			}

			// Attribut
			string[] arrValue = new string[intParametrar];
			for (int intLoopCount = 0; intLoopCount < arrValue.Length ; intLoopCount++)
			{	
				arrValue[intLoopCount] = "";
			}

			int intCounter = 0;
			int intSet = 0;
			// Appending ";;" makes sure the last pattern is followed by a separator and gets
			// stored. The loop breaks once every counted slot is filled, so with "abc;" only "abc"
			// is kept.
			strSubStrings = strSubStrings + ";;";
			for (int intLoopCount = 0; intLoopCount < strSubStrings.Length - 1; intLoopCount++)
				{	
					if(strSubStrings.Substring(intLoopCount, 1) == ";" || strSubStrings.Substring(intLoopCount, 1) == "|" )
					{
						arrValue[intCounter] = strSubStrings.Substring(intSet, intLoopCount - intSet);
						arrValue[intCounter] = arrValue[intCounter].Trim();

						// Set new start
						intSet = intLoopCount + 1;

						// More than one parameters?
						intCounter = intCounter + 1;
						if(intCounter == arrValue.Length)
						{
							break;
						}
					}							
				}

			// Nu har vi alla strängar i en array
			for (int intLoopCount = 0; intLoopCount < arrValue.Length; intLoopCount++)
			{
				if(arrValue[intLoopCount] == "%") { return true; }

				if ( (arrValue[intLoopCount].Replace("%", "").Length > 0) && (arrValue[intLoopCount].Replace("%", "").Length <= strCheck.Length) )
				{
					// Not "%" in check string and equal
					if ( arrValue[intLoopCount].Contains("%") == false && arrValue[intLoopCount] == strCheck)
					{
						return true;
					}
					else
					{
						// Start and end with "%"
						if ( arrValue[intLoopCount].Substring(arrValue[intLoopCount].Length - 1, 1) == "%" && arrValue[intLoopCount].Substring(0 ,1) == "%" )
						{	
							// Check if is end
							arrValue[intLoopCount] = arrValue[intLoopCount].Substring(1, arrValue[intLoopCount].Length - 2);

							if ( strCheck.Contains(arrValue[intLoopCount]) || strCheck == arrValue[intLoopCount] )
							{
								return true;
							}
						}
						else
						{
							// End with "%"
							if ( arrValue[intLoopCount].Substring(arrValue[intLoopCount].Length - 1, 1) == "%" )
							{	
								// Check if is end
								arrValue[intLoopCount] = arrValue[intLoopCount].Substring(0, arrValue[intLoopCount].Length - 1);
								if( arrValue[intLoopCount].Length <= strCheck.Length )
								{
									if (strCheck.Substring(0, arrValue[intLoopCount].Length) == arrValue[intLoopCount])
									{
										return true;
									}
								}
							}
							else
							{
								// Start with "%"
								if ( arrValue[intLoopCount].Substring(0 ,1) == "%" )
								{	
									// Check if is end
									arrValue[intLoopCount] = arrValue[intLoopCount].Substring(1, arrValue[intLoopCount].Length - 1);
									if( arrValue[intLoopCount].Length <= strCheck.Length )
									{
										if (strCheck.Substring(strCheck.Length - arrValue[intLoopCount].Length, arrValue[intLoopCount].Length) == arrValue[intLoopCount])
										{
											return true;
										}
									}
								}
							}
						}
					}
				}
			}

			return false;
		}

		// OCR
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// Returns "0" when OCR is off. Otherwise the three numbers are joined in the order set
			// by their order fields; a part whose order is not 1, 2 or 3 is left out. The result
			// is padded from fillOcrNumber and then zeros up to minimumOcrNumber, cut to
			// maximumOcrNumber, and finished with a length digit and a Luhn digit.
			if(ocrUse == false) { return "0"; }

			// Create ocr no
			string strOCR = "";

			// Add element in order
			if(ocrCustomerNumberOrder == 1) { strOCR = strOCR + customerNumber; }
			if(ocrBillNumberOrder == 1) { strOCR = strOCR + billNumber; }
			if(ocrOrganisationNumberOrder == 1) { strOCR = strOCR + organisationNumber; }

			if(ocrCustomerNumberOrder == 2) { strOCR = strOCR + customerNumber; }
			if(ocrBillNumberOrder == 2) { strOCR = strOCR + billNumber; }
			if(ocrOrganisationNumberOrder == 2) { strOCR = strOCR + organisationNumber; }

			if(ocrCustomerNumberOrder == 3) { strOCR = strOCR + customerNumber; }
			if(ocrBillNumberOrder == 3) { strOCR = strOCR + billNumber; }
			if(ocrOrganisationNumberOrder == 3) { strOCR = strOCR + organisationNumber; }

			// Need to add more
			if( strOCR.Length < minimumOcrNumber )
			{
				short shortDiff = (short) (minimumOcrNumber - strOCR.Length);
				// fillOcrNumber supplies at most its own length; any shortfall left over is filled
				// with zeros below.
				if(shortDiff > fillOcrNumber.Length) 
				{
					shortDiff = (short)fillOcrNumber.Length;
				}
				strOCR = strOCR + fillOcrNumber.Substring(0, shortDiff);
			}

			// Need to add more
			if( strOCR.Length < minimumOcrNumber )
			{
				string strOCRHelp = "0000000000000000000000000000000000000000";
				strOCR = strOCR + strOCRHelp.Substring(0, minimumOcrNumber - strOCR.Length);
			}

			// Need to reduce
			short cutNumber = maximumOcrNumber;
			if( strOCR.Length > cutNumber ) { strOCR = strOCR.Substring(0, cutNumber); }

			// Add in what lenght this is one
			string strLength = Convert.ToString(strOCR.Length);
			// For a two-digit length only the second character is kept, so 15 gives "5".
			if( strLength.Length > 1 ) { strLength = strLength.Substring(1, 1); }

			// Cut one more
			strOCR = strOCR.Substring(0, strOCR.Length-2);
			// Two characters are dropped and two added, so the final length equals the length
			// measured above, and the digit before the check digit is that length's last digit.
			// Example: "123" and "4567" give "1234567" (length 7), which becomes "12345" plus "7",
			// then plus GetLuhn("123457") = "4", giving "1234574".
			strOCR = strOCR + strLength;

			// Luhn
			return strOCR + GetLuhn(strOCR);
		}

		// Check if valid path and creates path if not exists
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			// Removes ' and * from any path. With fileName set it also strips : \ / ? " < > |, so
			// a full path passed with fileName true loses its separators and drive colon.
			path = path.Replace("'", ""); // Better not to have ' in file names
			path = path.Replace("*", ""); // Better not to have *
			if(fileName == true)
			{
				// Remove :
				path = path.Replace(":", "");

				//Remove \ and /
				path = path.Replace(@"\", "");
				path = path.Replace(@"/", "");

				//Remove / and /
				path = path.Replace(@"/", "");

				// Remove ?
				path = path.Replace("?", "");

				// Remove "
				path = path.Replace("\"", "");

				// Remove <
				path = path.Replace("<", "");

				// Remove >
				path = path.Replace(">", "");

				// Remove | 
				path = path.Replace("|", "");
			}

			return path;
		}
		private bool ValidPath(string path, bool createPath)
		{	
			// With createPath the user is asked, in selectedLanguage with Swedish as the fallback,
			// whether to create the missing directory. Declining gives false, and a failing
			// CreateDirectory shows a message and also gives false. Without createPath the user is
			// told the path is invalid, and the method returns false.
			if( Directory.Exists(path) )
			{
				return true;
			}
			else
			{
				if ( createPath == true)
				{
					string strMessage = "";
					if(selectedLanguage == "en") { strMessage = "The specified directory '" + path + "' does not exist. Do you want to create this directory?"; }
					else if(selectedLanguage == "no") { strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?"; }
					else if(selectedLanguage == "de") { strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?"; }
					else if(selectedLanguage == "fi") { strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?"; }
					else { strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?"; }
		
					if(MessageBox.Show (this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
						string strHelp;
						if(selectedLanguage == "en") { strHelp = "Could not create directory."; }
						else if(selectedLanguage == "no") { strHelp = "Kunne ikke opprette mappen."; }
						else if(selectedLanguage == "de") { strHelp = "Kunne ikke oprette mappe."; }
						else if(selectedLanguage == "fi") { strHelp = "Hakemistoa ei voitu luoda."; }
						else { strHelp = "Kunde inte skapa katalogen."; }
						MessageBox.Show(strHelp, GetMessageTitle(strHelp), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}
				}
				else
				{
					string strMessage = "";
					if(selectedLanguage == "en") { strMessage = "The path is invalid."; }
					else if(selectedLanguage == "no") { strMessage = "Filbanen er ugyldig."; }
					else if(selectedLanguage == "de") { strMessage = "Filstien er ugyldig."; }
					else if(selectedLanguage == "fi") { strMessage = "Hakemistoa ei voitu luoda."; }
					else { strMessage = "Sökvägen är ogiltig."; }
		
					MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					return false;
				}
			}
		}
		private bool CreatePath(string path)
		{
			// Same check as ValidPath but with no dialog; an exception from CreateDirectory yields
			// false.
			if( Directory.Exists(path) )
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
				catch (Exception)
				{
					return false;
				}
			}
		}

		// Sort combo box
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			// Same slot insertion as SortListView on strings, with "%&" marking empty slots and
			// numeric comparison switched off after three failing items. CompareStrings is called
			// without the date flag, so items compare only as numbers or as text. The combo box is
			// refilled with the items' ToString texts, so non-string items become strings.
			bool boolContinue = true;
			bool boolDateContinue = true;
			int i = comboBox.Items.Count;

			if(i < 1) return;

			string string1, string2;

			// Set some variables
			int intLoopCount;
			
			// Create temporal list and set all values to ""
			string[] arrHelp;

			string strTrigger = "%&";

			arrHelp = new string[i];
			for (intLoopCount = 0; intLoopCount < i; intLoopCount++)
			{
				arrHelp[intLoopCount] = strTrigger;
			}

			// Go thru list and check for doubles
			int intString1Counts = 0;
			int intString2Counts = 0;
			for (int k=0; k<i; k++)
			{
				// Go thru items in sort order
				for (int j=0; j<i; j++)
				{
					if( ascending == true )
					{
						string1 = comboBox.Items[k].ToString();
						string2 = arrHelp[j];
					}
					else
					{
						string2 = comboBox.Items[k].ToString();
						string1 = arrHelp[j];
					}
					string strString2Org = arrHelp[j];

					// Check for "-"
					if( boolContinue == true)
					{
						try
						{
							if(strDecimal == ".") { string1 = string1.Replace(",", "."); string2 = string2.Replace(",", "."); }
							if(strDecimal == ",") { string1 = string1.Replace(".", ","); string2 = string2.Replace(".", ","); }

							if (j == 0)
								Convert.ToDouble(ascending ? string1 : string2);
						}
						catch (Exception)
						{
							intString1Counts = intString1Counts + 1;
							if(intString1Counts > 2)
							{
								boolContinue = false;
							}
						}

					}
					if( boolDateContinue == true )
					{
						try
						{
							DateTime dateTest = Convert.ToDateTime(string1);
						}
						catch (Exception)
						{
							intString2Counts = intString2Counts + 1;
							if(intString2Counts > 2)
							{
								boolDateContinue = false;
							}
						}
					}
					

					// Compare sreings
					if( CompareStrings(string1, string2, boolContinue) < 0  && strString2Org != strTrigger)
					{
						// Move one row one step "ahead"
						intLoopCount = i - 1;
						if(intLoopCount > j)
						{
							do
							{
								// The last slot is still empty when item k arrives, so shifting
								// toward it loses nothing.
								arrHelp[intLoopCount] = arrHelp[intLoopCount-1];
								intLoopCount = intLoopCount - 1;
							} while  (intLoopCount > j);
						}

						// Insert correct value in correct place
						arrHelp[j] = comboBox.Items[k].ToString();

						// End loop
						j = i+1;
					}
					else if (strString2Org == strTrigger)
					{
						// Insert correct value in correct place
						arrHelp[j] = comboBox.Items[k].ToString();

						j = i+1;
					}
				}
			}

			// Insert in combobox
			comboBox.Items.Clear();
			for (intLoopCount = 0; intLoopCount < i; intLoopCount++)
			{
				comboBox.Items.Add(arrHelp[intLoopCount]);
			}
		}

		// Words
		private int CountWords(string phrase, string divider)
		{
			// Trim
			phrase = phrase.Trim();
			
			// Antalet ord
			int intLength = phrase.Length;
			// Counts divider occurrences in the trimmed phrase, plus one. An empty phrase gives 1,
			// adjacent dividers count an empty word between them, and only a one-character divider
			// can match, since single characters are compared.
			int intOrd = 0;
			for (int intCounter=0; intCounter < intLength; intCounter++)
			{
				if( phrase.Substring(intCounter, 1) == divider )
				{
					intOrd = intOrd + 1;
				}
			}

			return intOrd + 1;
		}
		private int CountWords(string phrase)
		{
			// Trim
			phrase = phrase.Trim();

			// Unlike the divider overload, an empty phrase gives 0. Every space counts, so "a  b"
			// gives 3, which GetWords corrects by resizing.
			if( phrase == "" ) { return 0; }
			
			// Antalet ord
			int intLength = phrase.Length;
			int intOrd = 0;
			for (int intCounter=0; intCounter < intLength; intCounter++)
			{
				if( phrase.Substring(intCounter, 1) == " " )
				{
					intOrd = intOrd + 1;
				}
			}

			return intOrd + 1;
		}
		/// <summary>
		/// Splits the trimmed phrase at each divider into CountWords slots and trims each piece.
		/// Empty pieces are kept, and an empty phrase gives one "" entry. Example: "a,b,c" with ","
		/// gives "a","b","c", and "a,b," gives "a","b","".
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			int intCounter;

			// Trim
			phrase = phrase.Trim();
			// Fixa en array
			string[] arrWords = new string[CountWords(phrase, divider)];
			if( arrWords.Length == 0 ) 
			{
				string[] arrManualWords;
				arrManualWords = new string[1];
				arrManualWords[0] = "";
				return arrManualWords;
			}
			for (intCounter = 0; intCounter < arrWords.Length; intCounter++)
			{
				arrWords[intCounter] = "";
			}

			// Gå igenom alla bokstäver och plocka ord
			int intWordLenght = -1;
			int intSetStart = 0;
			int intCurrentWord = 0;
			// After a split, the length resets to -1 so the divider itself is skipped when the next
			// character is counted.
			for (intCounter=0; intCounter < phrase.Length; intCounter++)
			{
				// Öka ordets längd
				intWordLenght = intWordLenght + 1;
				
				if(phrase.Substring(intCounter, 1).Contains(divider))
				{
					if(intWordLenght >= 0)
					{
						arrWords[intCurrentWord] = phrase.Substring(intSetStart, intWordLenght);
						arrWords[intCurrentWord] = arrWords[intCurrentWord].Trim();
						intCurrentWord = intCurrentWord + 1;
					}

					if( intCurrentWord == CountWords(phrase, divider) )
					{
						// All words are found
						return arrWords;
					}
					else
					{
						intSetStart = intCounter + 1;
						intWordLenght = -1;
					}
				}
			}
			if(phrase.Length > 0)
			{
                // The text after the last divider fills the final slot.
                arrWords[intCurrentWord] = phrase.Substring(intSetStart, intWordLenght+1).Trim();
			}

			// Return words
			return arrWords;
		}
		/// <summary>
		/// Splits the trimmed phrase at spaces and drops empty pieces, so runs of spaces act as
		/// one; an empty phrase gives an empty array. Example "a  b": CountWords reserves 3 slots,
		/// the second space finds length 0 and stores nothing, and the array is resized to "a","b".
		/// </summary>
		private string[] GetWords(string phrase)
		{
			int intCounter;

			// Trim
			phrase = phrase.Trim();

			if( phrase == "" ) 
			{
				return new string[0];
			}

			// Create array
			string[] arrWords = new string[CountWords(phrase)];

			// Go thru each word
			int intWordLenght = 0;
			int intSetStart = 0;
			int intCurrentWord = 0;
			// Starting at index 1 with length 0 keeps intWordLenght equal to intCounter -
			// intSetStart, as in the divider overload.
			for (intCounter=1; intCounter < phrase.Length; intCounter++)
			{
				// Increase length
				intWordLenght = intWordLenght + 1;
				
				if(phrase.Substring(intCounter, 1).Contains(" "))
				{
					if(intWordLenght != 0)
					{
						arrWords[intCurrentWord] = phrase.Substring(intSetStart, intWordLenght);
						intCurrentWord = intCurrentWord + 1;
					}

					if( intCurrentWord == CountWords(phrase) )
					{
						// All words are found
						return arrWords;
					}
					else
					{
						intSetStart = intCounter + 1;
						intWordLenght = -1;
					}
				}
			}
			if(phrase.Length > 0)
			{
                arrWords[intCurrentWord] = phrase.Substring(intSetStart, intWordLenght+1);
                // Resize drops the slots reserved for extra spaces.
                Array.Resize(ref arrWords, intCurrentWord + 1);
			}

			// Return words
			return arrWords;
		}

		// Access
		private UserAccess ConvertToUserAccess (short i)
		{
			// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and
			// falls back to None.
			if(i == 0) { return UserAccess.None; }
			else if(i == 1) { return UserAccess.Limited; }
			else if(i == 2) { return UserAccess.Full; }
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return UserAccess.None;
		}

		// Count words
		private int CountServerStrings(string phrase)
		{
			// Trim
			phrase = phrase.Trim();
			
			// Antalet ord
			int intLength = phrase.Length;
			// Counts semicolons in the trimmed phrase, plus one, so an empty phrase still gives 1;
			// GetServerStringArray returns early for that case.
			int intOrd = 0;
			for (int intCounter=0; intCounter < intLength; intCounter++)
			{
				if( phrase.Substring(intCounter, 1) == ";" )
				{
					intOrd = intOrd + 1;
				}
			}

			return intOrd + 1;
		}

		// Get server string array
		private string[] GetServerStringArray(string phrase)
		{
			int intCounter;

			// Trim
			phrase = phrase.Trim();

			// Splits at ";" and trims each entry, keeping an empty piece between two ";" as "".
			// Example: "srv1; srv2;srv3" gives "srv1","srv2","srv3".
			if( phrase.Trim() == "" ) 
			{
				return new string[0];
			}

			// Create array
			string[] arrWords = new string[CountServerStrings(phrase)];

			// Go thru each word
			int intStringLenght = 0;
			int intCurrentString = 0;
			int intSetStart = 0;
			// The scan starts at index 1, so the first character is never treated as a separator.
			for (intCounter=1; intCounter < phrase.Length; intCounter++)
			{
				// Increase length
				intStringLenght = intStringLenght + 1;
				
				if(phrase.Substring(intCounter, 1).Contains(";"))
				{
					if(intStringLenght >= 0)
					{
						arrWords[intCurrentString] = phrase.Substring(intSetStart, intStringLenght);
						arrWords[intCurrentString] = arrWords[intCurrentString].Trim();
						intCurrentString = intCurrentString + 1;
					}

					if( intCurrentString == CountServerStrings(phrase) )
					{
						// All words are found
						return arrWords;
					}
					else
					{
						intSetStart = intCounter + 1;
						intStringLenght = -1;
					}
				}
			}
			// The text after the last ";" becomes the final entry, and like the earlier entries
			// it is trimmed.
			arrWords[intCurrentString] = phrase.Substring(intSetStart, intStringLenght+1).Trim();

			// Return words
			return arrWords;
		}

		#endregion
	}
}
