/*
 * Helpers for the SumFromList form: they check binary file headers, save file settings, set file
 * name extensions, compute Luhn check digits, sort ListView and ComboBox contents, match text
 * against wildcard patterns, build OCR numbers, check or create directories with localized
 * dialogs, and split text into words or server strings. CreateOCR ends by appending GetLuhn's
 * digit. Both sort routines use CompareStrings, after the form's strDecimal field has been used to
 * normalize decimal separators. GetWords and GetServerStringArray size their arrays from
 * CountWords and CountServerStrings. The form fields mainDirectory, selectedLanguage and the ocr
 * settings are read here but set elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Ekonomi
{
	public partial class SumFromList : Form
	{
		/// <summary>
		/// Reads one length-prefixed string with BinaryReader and returns true only when it is
		/// exactly "Users". A missing file, an empty file or any other read error goes to the catch
		/// and gives false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream file = null;

			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader reader = new BinaryReader(file);
				string readans2;
				readans2 = reader.ReadString();
				if (readans2 != "Users")
				{
					file.Close();
					return false;
				}
				file.Close();
				return true;
			}
			catch (Exception err)
			{
				try
				{
					// If the FileStream constructor threw, file is still null here, and the inner
					// catch absorbs that exception so the method still returns false.
					file.Close();
				}
				catch (Exception err2)
				{
				}
				return false;
			}
		}

		/// <summary>
		/// Works like LoadUsersTest, but only the first 8 characters of the leading string must
		/// equal "Settings", so a header such as "Settings2" also passes.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream file = null;

			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader reader = new BinaryReader(file);
				string readans2;
				// A leading string shorter than 8 characters makes Substring throw, which the
				// catch turns into false.
				readans2 = reader.ReadString().Substring(0, 8);
				if (readans2 != "Settings")
				{
					file.Close();
					return false;
				}
				file.Close();
				return true;
			}
			catch (Exception err)
			{
				try
				{
					file.Close();
				}
				catch (Exception err2)
				{
				}
				return false;
			}
		}


		// ************************************
		//  Colors, Files
		// ************************************

		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Creates or truncates Ekonomi.bin in mainDirectory and writes two length-prefixed
		/// strings: the bool as "True" or "False", then fileNameFileSettings. Any reader of this
		/// file must read them back in the same order.
		/// </summary>
		private bool SaveFileSettings()
		{
			FileStream file = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);

			BinaryWriter writer = new BinaryWriter(file);
			try
			{
				// Preferences - File settings /////////////////////////////////////
				writer.Write(useAdvancedFileSettings.ToString());
				writer.Write(fileNameFileSettings);
			}
			catch
			{
				return false;
			}
			// Closing the stream flushes its buffered bytes to disk; only the success path reaches
			// this line.
			file.Close();

			return true;
		}

		//***************************************
		//* GENERAL ROUTINES                    *
		//***************************************

		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			// An empty or null fileName gives "", and an empty extension leaves fileName
			// unchanged. Dots are stripped from the extension, so ".txt" and "txt" behave the
			// same. With removeOtherExtensions, everything from the first dot anywhere in the
			// string is dropped: "report.old.bak" with "txt" gives "report.txt", while without it
			// the result is "report.old.bak.txt".
			int counter;

			// Skall bara finnas 'fileName'
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}

			// Ingen extension ska sättas
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}

			extension = extension.Replace(".", "");

			// Extension ska sättas
			if (removeOtherExtensions == true)
			{
				// Bort med gamla extensions
				for (counter = 0; counter < fileName.Length; counter++)
				{
					if (fileName.Substring(counter, 1) == ".")
					{
						fileName = fileName.Substring(0, counter);
						break;
					}
				}
			}

			// Bara en extension tillåten
			return fileName + "." + extension;
		}

		// ******************************************************
		//* Check last sifter
		// ******************************************************

		private bool CheckLuhn(string strValue)
		{
			// Dashes and spaces are removed before the digits are weighted. Starting from the
			// rightmost digit, weights alternate 1, 2, 1, 2, and any product above 9 has 9
			// subtracted. The number is valid when the sum ends in 0. For "79927398713" the sum is
			// 70, so the result is true. An empty string sums to 0 and also returns true.
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");

			int index = strValue.Length;
			int i;
			short mul = 1, sum = 0, tempResult = 0;

			for (i = index; i >= 1; i--)
			{
				try
				{
					// A character that is not a digit makes Convert.ToInt16 throw, and the method
					// then returns false.
					tempResult = ((short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * mul));
				}
				catch (Exception err)
				{
					return false;
				}
				if (tempResult > 9)
				{
					sum = (short)(sum + tempResult - 9);
				}
				else
				{
					sum = (short)(tempResult + sum);
				}
				mul = (short)(mul + 1);
				// After the increment, a weight of 3 wraps back to 1, which keeps the 1, 2 cycle.
				mul = (short)(mul != 3 ? mul : 1);
			}

			return Convert.ToString(sum).EndsWith("0");
		}

		/// <summary>
		/// Uses the same walk as CheckLuhn, but the weights start at 2. The check digit will be
		/// appended on the right, so the current last digit moves to a doubled position. The result
		/// is a single digit as a string, or "E" if a character is not a digit. Example:
		/// "7992739871" sums to 67, giving 10 - 7 = "3".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");

			int index = strValue.Length;
			int i;
			short mul = 2, sum = 0, tempResult = 0;

			for (i = index; i >= 1; i--)
			{
				try
				{
					tempResult = ((short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * mul));
				}
				catch (Exception err)
				{
					return "E";
				}
				if (tempResult > 9)
				{
					sum = (short)(sum + tempResult - 9);
				}
				else
				{
					sum = (short)(tempResult + sum);
				}
				mul = (short)(mul + 1);
				mul = (short)(mul != 3 ? mul : 1);
			}

			string tempString;
			string tempString2;
			short temp;

			tempString = Convert.ToString(sum);
			tempString2 = tempString.Substring(tempString.Length - 1, 1);
			temp = (short)(10 - Convert.ToInt16(tempString2));
			// When the sum ends in 0, 10 - 0 gives 10, which is mapped to 0 so that the result
			// stays one digit.
			temp = (short)(temp != 10 ? temp : 0);
			return Convert.ToString(temp);
		}

		//***************************************
		//* List view routines                  *
		//***************************************

		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			// Sorts the column by insertion into a temporary array of placeholder items. For each
			// source row, the array is scanned from the start. The row is inserted before the
			// first filled slot that it compares lower than; otherwise it goes into the first
			// empty slot. The text "%&" in the sort column marks an empty slot. Rows with equal
			// values end up after rows already placed, so they keep their original order. Cost
			// grows with the square of the row count.
			bool doIt = true;
			int count;
			int counter;
			int counter2;
			int counter3;
			int iSubItems;
			int sortResult;
			ListViewItem[] tempList;
			string tempValue;
			string tempValue2;
			string tempValue3;
			bool bTryDouble = true;
			bool bTryDateTime = true;
			int iErrorDouble = 0;
			int iErrorDateTime = 0;

			count = listView.Items.Count;

			if (count >= 1)
			{
				// SubItems[0] is the item's own text, so this count includes the main column.
				iSubItems = (short)listView.Items[0].SubItems.Count;
				// Sorting is turned off so the control does not reorder the items when they are
				// added back at the end.
				listView.Sorting = SortOrder.None;
				this.Cursor = Cursors.WaitCursor;

				// Temporary listView		
				tempValue2 = "%&";
				tempList = new ListViewItem[count];
				for (counter = 0; counter < count; counter++)
				{
					tempList[counter] = new ListViewItem();
					tempList[counter].Text = tempValue2;
					// The new item already has one subitem for its text, and this adds iSubItems
					// more. CloneListViewItem copies Count - 1 subitems, which is exactly the
					// source's iSubItems.
					for (counter2 = iSubItems; counter2 > 0; counter2--)
					{
						tempList[counter].SubItems.Add(tempValue2);
					}
				}

				for (counter = 0; counter < count; counter++)
				{
					for (counter2 = 0; counter2 < count; counter2++)
					{
						// When ascending, the source value is compared to the slot value. When
						// descending, the two are swapped, so the same "< 0" test inserts before
						// smaller values.
						if (ascending == doIt)
						{
							tempValue = listView.Items[counter].SubItems[indexColumn].Text;
							tempValue3 = tempList[counter2].SubItems[indexColumn].Text;
						}
						else
						{
							tempValue3 = listView.Items[counter].SubItems[indexColumn].Text;
							tempValue = tempList[counter2].SubItems[indexColumn].Text;
						}
						// The raw slot text is kept apart from the possibly swapped and normalized
						// values; it is only used to detect the empty-slot marker.
						tempValue2 = tempList[counter2].SubItems[indexColumn].Text;

						// Sista försök, konvertera till flyttal
						if (bTryDouble == doIt)
						{
							try
							{
								// The decimal separator is normalized on both compared values,
								// which CompareStrings receives.
								if (strDecimal == ".")
								{
									tempValue = tempValue.Replace(",", ".");
									tempValue3 = tempValue3.Replace(",", ".");
								}

								if (strDecimal == ",")
								{
									tempValue = tempValue.Replace(".", ",");
									tempValue3 = tempValue3.Replace(".", ",");
								}
								// The number parse test runs once per source row, at the first
								// slot, and always on the source value. From the third failure on,
								// numeric comparison is switched off for the rest of the sort. For
								// example, rows "12", "abc", "x", "y" switch it off at "y".
								if (counter2 == 0)
									Convert.ToDouble(ascending ? tempValue : tempValue3);
							}
							catch
							{
								iErrorDouble++;
								bTryDouble = iErrorDouble <= 2 ? bTryDouble : false;
							}
						}

						// Datum?
						if (bTryDateTime == doIt && counter2 == 0)
						{
							try
							{
								DateTime temp = Convert.ToDateTime(ascending ? tempValue : tempValue3);
							}
							catch
							{
								iErrorDateTime++;
								bTryDateTime = iErrorDateTime <= 2 ? bTryDateTime : false;
							}
						}

						// Slots from counter2 onward are shifted down by one. The last slot is
						// still empty at this point, because fewer than count rows have been
						// placed. Setting counter2 past count ends the inner scan.
						if (CompareStrings( tempValue, tempValue3, bTryDouble, bTryDateTime ) < 0 && tempValue2 != "%&")
						{   // toIns < toComp    
							for (counter3 = count - 1; counter3 > counter2; counter3--)
							{

								CloneListViewItem(tempList[counter3], tempList[counter3 - 1]);
							}
							CloneListViewItem(tempList[counter2], listView.Items[counter]);

							counter2 = count + 1;
						}
						else if (tempValue2 == "%&")
						{
							// Reaching an empty slot means the row did not sort before any placed
							// row, so it goes after all of them.
							CloneListViewItem(tempList[counter2], listView.Items[counter]);

							counter2 = count + 1;
						}
					}
				}

				// The rebuilt items are new objects that carry only the text and subitem texts of
				// the originals.
				listView.Items.Clear();

				for (counter = 0; counter < count; counter++)
				{
					listView.Items.Add(tempList[counter]);
				}

				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies item2's text onto item1, then copies subitem texts for indices 0 to
		/// item1.SubItems.Count - 2. Index 0 is the text again. If item2 has fewer subitems, the
		/// exception is swallowed and the remaining subitems of item1 stay as they were.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				for (int counter = 0; counter < item1.SubItems.Count - 1; counter++)
				{
					item1.SubItems[counter].Text = item2.SubItems[counter].Text;
				}
			}
			catch (Exception err)
			{
			}
			return;
		}

		/// <summary>
		/// Tries comparing the two strings as doubles, then as dates, and finally as culture-aware
		/// text, returning -1, 0 or 1 from the first stage where both strings parse. For example,
		/// "9" and "10" compare as -1 numerically, but as text "10" sorts first.
		/// </summary>
		private short CompareStrings( string string1, string string2, bool tryDouble, bool tryDate )
		{
			bool doFirst = true;

			// Try double
			if (tryDouble == doFirst)
			{
				try
				{
					double value1, value2;
					value1 = Convert.ToDouble(string1);
					value2 = Convert.ToDouble(string2);
					
					if ( value1 < value2 ) 
					{
						return -1;
					} 
					else if ( value1 > value2 ) 
					{
						return 1;
					}
					return 0;
				}
				catch
				{
					// If a number parse fails, dates are tried next when tryDate is set, then text.
				}
			}

			// Try datetime
			if (tryDate == doFirst)
			{
				try
				{
					DateTime value1 = Convert.ToDateTime(string1);
					DateTime value2 = Convert.ToDateTime(string2);

					if ( value1 < value2 ) 
					{
						return -1;
					} 
					else if ( value1 > value2 ) 
					{
						return 1;
					}
					return 0;
				}
				catch
				{
				}
			}
			
			return ( (short) String.Compare( string1, string2 ) );
		}

		/// <summary>
		/// Comparison with dates disabled, so it is numeric or text only; SortComboBox uses this
		/// form.
		/// </summary>
		private short CompareStrings( string string1, string string2, bool tryDouble )
		{
			return ( CompareStrings( string1, string2, tryDouble, false ) );
		}

		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			// Patterns are separated by ';' or '|' and are matched case-sensitively against the
			// trimmed strCheck. A lone "%" matches anything. Without a '%' the pattern must match
			// exactly; "%x%" means contains, "x%" means starts with and "%x" means ends with. A
			// '%' in the middle of a pattern never matches. A blank strCheck or pattern list gives
			// false. Example: "Invoice 42" against "Inv%;%99" is true through the prefix pattern.
			if ( ( ! string.IsNullOrEmpty( strSubStrings.Trim() ) ) && ( ! string.IsNullOrEmpty( strCheck.Trim() ) ) )
			{
				strCheck = strCheck.Trim();
				string[] words;
				short counter;
				int count;
				int counter2;
				short pos1;
				int length;
				short thisStartPos;

				count = 1;
				// The last character is not examined, so a trailing separator does not add a slot:
				// "a;b;" counts 2.
				for (counter2 = 0; counter2 < strSubStrings.Length - 1; counter2++)
				{
					if ( (strSubStrings.Substring(counter2, 1) == ";") || (strSubStrings.Substring(counter2, 1) == "|" ) )
					{
						count++;
					}
				}

				words = new string[count];

				for (counter = 0; counter < words.Length; counter++)
				{
					words[counter] = "";
				}

				pos1 = 0;
				thisStartPos = 0;
				// The appended ";;" ends the final pattern with a checked separator, so it is
				// captured, and the loop breaks once every slot is filled. Example: "a;b" becomes
				// "a;b;;", giving "a" and "b".
				strSubStrings = strSubStrings + ";;";
				for (counter2 = 0; counter2 < strSubStrings.Length - 1; counter2++)
				{
					if ( (strSubStrings.Substring(counter2, 1) == ";") || (strSubStrings.Substring(counter2, 1) == "|" ) )
					{
						words[pos1] = strSubStrings.Substring(thisStartPos, counter2 - thisStartPos).Trim();

						thisStartPos = (short) (counter2 + 1);
						pos1 = (short) (pos1 + 1);
						if (pos1 == words.Length)
						{
							break;
						}
					}
				}

				for (counter = 0; counter < words.Length; counter++)
				{
					if ( words[counter] == "%" )
						return true;	// Alla
					// Patterns that are empty once '%' is removed, or longer than strCheck, are
					// skipped.
					if ((words[counter].Replace("%", "").Length > 0) && (words[counter].Replace("%", "")).Length <= strCheck.Length)
					{
						if ((! words[counter].Contains("%")) && (words[counter] == strCheck))
						{
							return true;
						}
						else if ((words[counter].Substring(words[counter].Length - 1, 1) == "%") && (words[counter].Substring(0, 1) == "%"))
						{
							words[counter] = words[counter].Substring(1, words[counter].Length - 2);
							if (strCheck.Contains(words[counter]) || (strCheck == words[counter]))
							{
								return true;
							}
						}
						else if (words[counter].Substring(words[counter].Length - 1, 1) == "%")
						{
							words[counter] = words[counter].Substring(0, words[counter].Length - 1);
							if (words[counter].Length <= strCheck.Length)
							{
								if (strCheck.Substring(0, words[counter].Length) == words[counter])
								{
									return true;
								}
							}
						}
						else if (words[counter].Substring(0, 1) == "%")
						{
							words[counter] = words[counter].Substring(1, words[counter].Length - 1);
							if (words[counter].Length <= strCheck.Length)
							{
								if (strCheck.Substring(strCheck.Length - words[counter].Length, words[counter].Length) == words[counter])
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

		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// When OCR is disabled the result is "0". Otherwise the three parts are joined in the
			// positions 1 to 3 given by the order fields. A part with any other order value is
			// left out, and parts sharing a position appear in the order customer, bill,
			// organisation.
			if (! ocrUse)
				return "0";

			string ocrNumber;
			ocrNumber = "";

			if (ocrCustomerNumberOrder == 1)
			{
				ocrNumber = ocrNumber + customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				ocrNumber = ocrNumber + billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				ocrNumber = ocrNumber + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				ocrNumber = ocrNumber + customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				ocrNumber = ocrNumber + billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				ocrNumber = ocrNumber + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				ocrNumber = ocrNumber + customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				ocrNumber = ocrNumber + billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				ocrNumber = ocrNumber + organisationNumber;
			}

			// Short numbers are first padded with the start of fillOcrNumber, then padded with
			// zeros up to minimumOcrNumber.
			if (ocrNumber.Length < minimumOcrNumber)
			{
				short i = (short) (minimumOcrNumber - ocrNumber.Length);
				if (i > (short) fillOcrNumber.Length) i = (short) fillOcrNumber.Length;
				ocrNumber = ocrNumber + fillOcrNumber.Substring(0, i);
			}

			string temp = "0000000000000000000000000000000000000000";
			if (ocrNumber.Length < minimumOcrNumber)
			{
				ocrNumber = ocrNumber + temp.Substring(0, minimumOcrNumber - ocrNumber.Length);
			}

			short count = maximumOcrNumber;
			if (ocrNumber.Length > count)
			{
				ocrNumber = ocrNumber.Substring(0, count);
			}

			string tempString;
			tempString = Convert.ToString(ocrNumber.Length);
			if (tempString.Length > 1)
				tempString = tempString.Substring(1, 1);
			// The last two characters are replaced by the last digit of the length and the Luhn
			// digit, so the final length equals the length after truncation. Example: customer
			// "123" (order 1), bill "4567" (order 2), min 8, fill "99": "12345679" becomes
			// "1234568" + "2" = "12345682", which is eight characters long with 8 as its length
			// digit.
			ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
			ocrNumber = ocrNumber + tempString;

			// If any character is not a digit, GetLuhn returns "E" as the last character.
			return ocrNumber + GetLuhn(ocrNumber);

		}

		/// <summary>
		/// Tar bort invalida tecken i sökvägar
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			// Apostrophes and asterisks are always removed. The separators and other reserved
			// characters are removed only for file names, so a full path keeps its structure:
			// "C:\Data\a*b.txt" gives "C:\Data\ab.txt" as a path and "CDataab.txt" as a file name.
			bool doIt = true;
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == doIt)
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
		/// Undersöker om sökvägen finns.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			// An existing directory returns true with no dialog. Otherwise, with createPath set,
			// the user is asked in the language of selectedLanguage, and codes other than the four
			// listed fall back to Swedish. Answering No, or a failed creation, returns false; the
			// failure also shows a message. Without createPath, an "invalid path" message is shown
			// and false is returned. initReadans is always 1, so a successful creation returns
			// true.
			byte initReadans = 1;
			bool doIt = true;
			string tempString;

			if (System.IO.Directory.Exists(path))
			{
				return true;
			}

			if (createPath == doIt)
			{
				if (selectedLanguage == "en")
				{
					tempString = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					tempString = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					tempString = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					tempString = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					tempString = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, tempString, GetMessageTitle(tempString), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
				{
					return false;
				}

				try
				{
					System.IO.Directory.CreateDirectory(path);
					return initReadans != 0;
				}
				catch (Exception err)
				{
					if (selectedLanguage == "en")
					{
						tempString = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						tempString = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						tempString = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						tempString = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						tempString = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(tempString, GetMessageTitle(tempString), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					return false;
				}
			}
			else
			{
				if (selectedLanguage == "en")
				{
					tempString = "The path is invalid.";
				}
				else if (selectedLanguage == "no")
				{
					tempString = "Filbanen er ugyldig.";
				}
				else if (selectedLanguage == "de")
				{
					tempString = "Filstien er ugyldig.";
				}
				else if (selectedLanguage == "fi")
				{
					tempString = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					tempString = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(tempString, GetMessageTitle(tempString), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				return false;
			}
		}

		/// <summary>
		/// Create the specified path. Does not ask for confirmation. Returns true is the path already exists.
		/// </summary>
		private bool CreatePath(string path)
		{
			// Same check and creation as ValidPath, without any dialogs; a creation failure
			// returns false.
			byte initReadans = 1;

			if (System.IO.Directory.Exists(path))
			{
				return true;
			}

			try
			{
				System.IO.Directory.CreateDirectory(path);
				return initReadans != 0;
			}
			catch (Exception err)
			{
				return false;
			}
		}

		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			// Uses the same insertion scheme as SortListView, on ToString() texts with "%&"
			// marking empty slots. The combo box is refilled with plain strings, so the original
			// item objects are not kept.
			bool doIt = true;
			int iCount;
			int counter;
			int counter2;
			int counter3;
			int sortResult;
			string[] tempList;
			string tempValue;
			string tempValue2;
			string tempValue3;

			bool bTryDouble = true;
			bool bTryDateTime = true;
			int iErrorDouble = 0;
			int iErrorDateTime = 0;
			counter3 = 0;

			iCount = (short) comboBox.Items.Count;
			
			if (iCount >= 1)
			{
				// Temporary list
				tempValue2 = "%&";
				tempList = new string[iCount];
				for (counter = 0; counter < iCount; counter++)
				{
					tempList[counter] = tempValue2;
				}
				iErrorDouble = 0;
				iErrorDateTime = 0;
				for (counter = 0; counter < iCount; counter++)
				{
					for (counter2 = 0; counter2 < iCount; counter2++)
					{
						if (ascending == doIt)
						{
							tempValue = comboBox.Items[counter].ToString();
							tempValue3 = tempList[counter2];
						}
						else
						{
							tempValue3 = comboBox.Items[counter].ToString();
							tempValue = tempList[counter2];
						}

						tempValue2 = tempList[counter2];

						// Sista försök, konvertera till flyttal
						if (bTryDouble == doIt)
						{
							try
							{
								if (strDecimal == ".")
								{
									tempValue = tempValue.Replace(",", ".");
									tempValue3 = tempValue3.Replace(",", ".");
								}

								if (strDecimal == ",")
								{
									tempValue = tempValue.Replace(".", ",");
									tempValue3 = tempValue3.Replace(".", ",");
								}
								
								if (counter2 == 0)
									Convert.ToDouble(ascending ? tempValue : tempValue3);
							}
							catch
							{
								iErrorDouble++;
								bTryDouble = iErrorDouble <= 2 ? bTryDouble : false;
							}
						}

						// Datum?
						if (bTryDateTime == doIt)
						{
							try
							{
								DateTime temp = Convert.ToDateTime(tempValue);
							}
							catch
							{
								iErrorDateTime++;
								bTryDateTime = iErrorDateTime <= 2 ? bTryDateTime : false;
							}
						}

						// The three-argument overload compares as numbers or text, never as dates.
						if (CompareStrings( tempValue, tempValue3, bTryDouble ) < 0 && tempValue2 != "%&")
						{   // toIns < toComp    
							for (counter3 = iCount - 1; counter3 > counter2; counter3--)
							{
								tempList[counter3] = tempList[counter3 - 1];
							}
							tempList[counter2] = comboBox.Items[counter].ToString();
							counter2 = iCount + 1;
						}
						else if (tempValue2 == "%&")
						{
							tempList[counter2] = comboBox.Items[counter].ToString();
							counter2 = iCount + 1;
						}
					}
				}

				comboBox.Items.Clear();
	
				for (counter = 0; counter < iCount; counter++)
				{
					comboBox.Items.Add(tempList[counter]);
				}
			}
		}

		// *************************************
		//* SplitWords
		// *************************************

		private int CountWords(string phrase, string divider)
		{
			// Counts occurrences of a one-character divider in the trimmed phrase and adds one. An
			// empty phrase gives 1, and "a;b;;c" gives 4.
			phrase = phrase.Trim();
			int counter;
			int length = phrase.Length;
			int count = 0;

			for (counter = 0; counter < length; counter++)
			{
				if (phrase.Substring(counter, 1) == divider)
				{
					count++;
				}
			}
			return count + 1;
		}

		private int CountWords(string phrase)
		{
			// An empty phrase gives 0. Each space counts, so "a  b" gives 3; this is an upper
			// bound on the number of words.
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}

			int counter;
			int length = phrase.Length;
			int count = 0;

			for (counter = 0; counter < length; counter++)
			{
				if (phrase.Substring(counter, 1) == " ")
				{
					count++;
				}
			}
			return count + 1;
		}

		private string[] GetWords(string phrase, string divider)
		{
			// Splits the phrase at the divider and trims each piece; adjacent dividers give empty
			// strings. Example: "a ; b;;c" gives "a", "b", "", "c", and a trailing divider adds a
			// final "".
			phrase = phrase.Trim();
			short iCountWords = (short)CountWords(phrase, divider);

			if (iCountWords == 0)
			{
				string[] temp = new string[1];
				temp[0] = "";
				return temp;
			}

			string[] words = new string[iCountWords];

			int counter2;
			for (counter2 = 0; counter2 < words.Length; counter2++)
			{
				words[counter2] = "";
			}

			int length;
			int counter;
			int pos1;
			int pos2 = 0;

			pos1 = 0;
			length = -1;
			for (counter = 0; counter < phrase.Length; counter++)
			{
				length = length + 1;
				if (phrase.Substring(counter, 1).Contains(divider))
				{
					if (length >= 0)
					{
						words[pos1] = phrase.Substring(pos2, length);
						words[pos1] = words[pos1].Trim();
						pos1++;
					}
					if (pos1 == CountWords(phrase, divider))
					{
						return words;
					}
					pos2 = counter + 1;
					length = -1;
				}
			}

			if (phrase.Length > 0)
			{
				// The last word is trimmed like the earlier ones.
				words[pos1] = phrase.Substring(pos2, length + 1).Trim();
			}

			return words;
		}

		private string[] GetWords(string phrase)
		{
			// The phrase is trimmed, so its first character is never a space and the scan starts
			// at index 1. Example: "a  bc" first gets a 3-slot array, fills "a" and "bc", and
			// Array.Resize cuts it to 2. A single word such as "abc" skips every split and is
			// taken whole at the end.
			phrase = phrase.Trim();
			if (phrase == "")
			{
				string[] temp = new string[0];
				return temp;

			}

			int length;
			int counter;
			int pos1;
            string[] words = new string[CountWords(phrase)];

			length = 0;
			int pos2 = 0;

			pos1 = 0;
			for (counter = 1; counter < phrase.Length; counter++)
			{
				length++;
				if (phrase.Substring(counter, 1).Contains(" "))
				{
					// Consecutive spaces give no empty strings in the array; their slots are cut off
					// at the end.
					if (length != 0)
					{
						words[pos1] = phrase.Substring(pos2, length);
						pos1++;
					}
					if (pos1 == CountWords(phrase))
					{
						return words;
					}
					pos2 = counter + 1;
					length = -1;
				}
			}

			words[pos1] = phrase.Substring(pos2, length + 1);
			Array.Resize(ref words, pos1 + 1);

			return words;
		}

		private UserAccess ConvertToUserAccess(short i)
		{
			// The stored values 0, 1 and 2 map to None, Limited and Full. Any other value shows an
			// English error box and returns None.
			if (i == 0)
			{
				return UserAccess.None;
			}
			else if (i == 1)
			{
				return UserAccess.Limited;
			}
			else if (i == 2)
			{
				return UserAccess.Full;
			}
			else
			{
				MessageBox.Show("The value of UserAccess could not be found.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return UserAccess.None;
			}
		}

		// ***************************************************************
		// Server routines
		// ***************************************************************

		private int CountServerStrings(string phrase)
		{
			// Counts ';' in the trimmed phrase plus one, so it is at least 1 and sizes the array
			// in GetServerStringArray.
			phrase = phrase.Trim();
			int counter;
			int length = phrase.Length;
			int count = 0;

			for (counter = 0; counter < length; counter++)
			{
				if (phrase.Substring(counter, 1) == ";")
				{
					count++;
				}
			}
			return count + 1;
		}

		/// <summary>
		/// Returns an array with server strings (row;column;...)
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			// Splits at ';' and trims each piece. Unlike GetWords(phrase), adjacent separators
			// keep empty strings. Example: "1;2; 3" gives "1", "2", "3". A blank phrase gives an
			// empty array.
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				string[] temp = new string[0];
				return temp;

			}

			int length;
			int counter;
			int pos1;
			string[] words = new string[CountServerStrings(phrase)];
			length = 0;
			int pos2 = 0;

			pos1 = 0;
			for (counter = 1; counter < phrase.Length; counter++)
			{
				length++;
				if (phrase.Substring(counter, 1).Contains(";"))
				{
					if (length >= 0)
					{
						words[pos1] = phrase.Substring(pos2, length);
						words[pos1] = words[pos1].Trim();
						pos1++;
					}
					if (pos1 == CountServerStrings(phrase))
					{
						return words;
					}
					pos2 = counter + 1;
					length = -1;
				}
			}

			words[pos1] = phrase.Substring(pos2, length + 1).Trim();

			return words;
		}

	}
}
