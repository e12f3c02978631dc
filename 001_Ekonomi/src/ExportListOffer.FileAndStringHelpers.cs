/*
 * Helper methods for a Windows Forms form. They check the first string stored in binary files,
 * write a settings file, build file names and folders, compute Luhn check digits and OCR reference
 * numbers, match text against '%' wildcard patterns, sort ListView and ComboBox contents, and
 * split delimited strings. Both sort methods insert each item into an array pre-filled with
 * placeholders, and CompareStrings decides whether values compare as numbers, dates or text.
 * CreateOCR ends by appending GetLuhn's digit. They read form fields such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr* settings, and user-facing messages follow
 * selectedLanguage.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Xml.XPath;

namespace Ekonomi
{
	public partial class ExportListOffer : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string, as read by
		/// BinaryReader.ReadString, is exactly "Users". A missing or unreadable file, or one that
		/// is too short, throws inside the try and gives false.
		/// </summary>
		bool LoadUsersTest(string fileName)
		{
			FileStream stream = null;
			try
			{
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader br = new BinaryReader(stream);
				if (br.ReadString() != "Users")
				{
					stream.Close();
					return false;
				}
				stream.Close();
			}
			catch (Exception)
			{
				// The stream may still be null here when the constructor failed, so the Close call
				// has its own catch.
				try { stream.Close(); }
				catch (Exception) { }
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same probe as LoadUsersTest, but it only needs the first eight characters to be
		/// "Settings", so a header such as "Settings" followed by more text also passes.
		/// </summary>
		bool LoadSettingsTest(string fileName)
		{
			FileStream stream = null;
			string str;
			try
			{
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader br = new BinaryReader(stream);
				str = br.ReadString();
				// A first string shorter than eight characters makes Substring throw, which the
				// catch turns into false.
				if (str.Substring(0, 8) != "Settings")
				{
					stream.Close();
					return false;
				}
				stream.Close();
			}
			catch (Exception e)
			{
				try { stream.Close(); }
				catch (Exception) { }
				return false;
			}
			return true;
		}

		bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Writes two length-prefixed strings to Ekonomi.bin under mainDirectory: the
		/// advanced-settings flag as "True" or "False", then fileNameFileSettings. FileMode.Create
		/// replaces any existing file.
		/// </summary>
		bool SaveFileSettings()
		{
			FileStream stream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter writer = new BinaryWriter(stream);
			try { writer.Write(useAdvancedFileSettings.ToString()); }
			catch (Exception e) 
			{
				return false; 
			}

			try { writer.Write(fileNameFileSettings); }
			catch (Exception e) 
			{
				return false; 
			}

			stream.Close();

			return true;
		}

		/// <summary>
		/// Forces one extension onto a name. For example, ("report.old.txt", ".pdf", true) cuts at
		/// the first dot and gives "report.pdf", while removeOtherExtensions false gives
		/// "report.old.txt.pdf". An empty name returns "", and an empty extension returns the name
		/// unchanged.
		/// </summary>
		string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			// Dots are stripped so that ".pdf" and "pdf" give the same result.
			extension = extension.Replace(".", "");
			if (removeOtherExtensions == true)
			{
				// The cut happens at the first dot anywhere in the string, so any earlier dot also
				// ends the kept part.
				for (int t = 0; t < fileName.Length; t++)
				{
					if (fileName.Substring(t, 1) == ".")
					{
						fileName = fileName.Substring(0, t);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}

		/// <summary>
		/// Luhn validation over a number that includes its check digit. Digits are weighted 1, 2,
		/// 1, 2… from the right, any product above 9 loses 9, and the sum must end in 0. Example:
		/// "125" gives 5*1 + 2*2 + 1*1 = 10, so true. Dashes and spaces are ignored, any other
		/// non-digit returns false, and an empty string sums to 0 and passes.
		/// </summary>
		bool CheckLuhn(string strValue)
		{                       
			short k;
			short i = 0;
			short x = 0;
			k = 1;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			for (int t = strValue.Length; t > 0; t--)
			{
				try { x = (short)(Convert.ToInt16(strValue.Substring(t - 1, 1)) * k); }
				catch (Exception) { return false; }
				// Subtracting 9 from a doubled digit of 10–18 equals the sum of its two digits,
				// for example 16 gives 7.
				if (x > 9)
				{
					i = (short)((i + x - 9));
				}
				else
				{
					i = (short)((x + i));
				}
				k = (short)(k + 1);
				k = k == 3 ? (short)1 : k;
			}
			return Convert.ToString(i).EndsWith("0") == true;
		}

		/// <summary>
		/// Computes the Luhn digit to append. Weighting starts at 2 on the rightmost digit because
		/// the check digit will occupy the position weighted 1. Example: "12" gives 2*2 + 1*1 = 5,
		/// so the result is "5". A non-digit returns "E", and a sum ending in 0 gives "0" rather
		/// than "10".
		/// </summary>
		string GetLuhn(string strValue)
		{
			short k;
			short i = 0;
			string j;
			short h;
			short x = 0;
			k = 2;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			for (int t = strValue.Length; t > 0; t--)
			{
				try { x = (short)(Convert.ToInt16(strValue.Substring(t - 1, 1)) * k); }
				catch (Exception) { return "E"; }
				if (x > 9)
				{
					i = (short)((i + x - 9));
				}
				else
				{
					i = (short)((x + i));
				}
				k = (short)(k + 1);
				k = k == 3 ? (short)1 : k;
			}
		
			j = Convert.ToString(i);
			string numberAsString = j.Substring(j.Length - 1, 1);
			i = (short)(10 - (Convert.ToInt16(numberAsString)));
			i = i == 10 ? (short)0 : i;
			return Convert.ToString(i);
		}

		/// <summary>
		/// Sorts the rows of listView by one column, using insertion into an array of placeholder
		/// rows. Each source row is compared with the filled slots in turn. It is placed before the
		/// first slot it compares lower than, with later slots shifted one step right, or else into
		/// the first empty slot. Example, ascending numbers "10","9","100": 10 goes to slot 0, 9
		/// shifts it and takes slot 0, and 100 lands in slot 2.
		/// </summary>
		void SortListView(ListView listView, short indexColumn, bool ascending)
		{
                        
			int i;
			i = listView.Items.Count;
			if (i >= 1)
			{
                                short temp8;
				// Every placeholder row gets as many sub-items as the first row has, so each row
				// is assumed to have the same column count.
				temp8 = (short)(listView.Items[0].SubItems.Count);
				bool canBeDouble, canBeDate;
				canBeDouble = true;
				canBeDate = true;
				listView.Sorting = SortOrder.None;
				Cursor = Cursors.WaitCursor;

				// "%&" marks a slot not yet filled.
				string savedStringItem = "%&";
				ListViewItem[] savedItem = new ListViewItem[i];
                                int temp;
				for (temp = 0; temp < i; temp++)
				{
					savedItem[temp] = new ListViewItem();
					savedItem[temp].Text = savedStringItem;
                                        short temp5;
                                        temp5 = temp8;
					for (int temp6 = 0; temp6 < temp5; temp6++)
					{
						savedItem[temp].SubItems.Add(savedStringItem);
					}
				}

				string strI, strY;
				int temp2;
                                int tryDoubleCounter, tryDateCounter;
                                tryDoubleCounter = 0;
                                tryDateCounter = 0;
				for (int savedItemSortedRow = 0; savedItemSortedRow < i; savedItemSortedRow++)
				{
					for (temp = 0; temp < i; temp++)
					{
						// Descending order swaps the two operands, so the same "less than" test
						// puts larger values first.
						if (ascending == true)
						{
							strI = listView.Items[savedItemSortedRow].SubItems[indexColumn].Text;
							strY = savedItem[temp].SubItems[indexColumn].Text;
						}
						else
						{
							strY = listView.Items[savedItemSortedRow].SubItems[indexColumn].Text;
							strI = savedItem[temp].SubItems[indexColumn].Text;
						}
						string comparedString = savedItem[temp].SubItems[indexColumn].Text;

						if (canBeDouble == true)
						{
							try
							{
								if (strDecimal == ".")
								{
									// Both operands have their decimal separator normalised here,
									// for the parse test and for CompareStrings.
									strI = strI.Replace(",", ".");
									strY = strY.Replace(",", ".");
								}
                                                                if (strDecimal == ",")
                                                                {
                                                                    strI = strI.Replace(".", ",");
                                                                    strY = strY.Replace(".", ",");
                                                                }
								// The incoming row's value is parse-tested only against the first
								// slot. More than two failures switch numeric comparison off for
								// the rest of the sort.
								if (temp == 0)
									Convert.ToDouble(ascending ? strI : strY);
							}
							catch (Exception)
							{
								tryDoubleCounter++;
								if (tryDoubleCounter > 2)
								{
									canBeDouble = false;
								}
							}
						}
						// Same three-strikes rule for dates, which CompareStrings only tries after
						// the numeric attempt fails.
						if (canBeDate == true && temp == 0)
						{
							try
							{
                                                                System.DateTime pointyTime;
								pointyTime = Convert.ToDateTime(ascending ? strI : strY);
							}
							catch (Exception)
							{
								tryDateCounter++;
								if (tryDateCounter > 2)
								{
									canBeDate = false;
								}
							}
						}

						if (CompareStrings(strI, strY, canBeDouble, canBeDate) < 0 && comparedString != savedStringItem)
						{
							int tri;
							tri = i - 1;
							if (tri > temp)
							{
								// Shifting copies texts from slot to slot through
								// CloneListViewItem instead of moving objects, so every slot keeps
								// its own ListViewItem.
								for (int temp4 = tri; temp4 > temp; temp4--)
								{
									CloneListViewItem(savedItem[temp4], savedItem[temp4 - 1]);
								}
							}
							CloneListViewItem(savedItem[temp], listView.Items[savedItemSortedRow]);
							// Setting temp past the end leaves the inner scan once the row has
							// been placed.
							temp = i + 1;
						}
						else if (comparedString == savedStringItem)
						{
							CloneListViewItem(savedItem[temp], listView.Items[savedItemSortedRow]);
							temp = i + 1;
						}
					}
				}

				// The sorted copies replace the original items, and the cursor is restored only
				// after the rebuild.
				listView.Items.Clear();
                                int temp7;
				for (temp7 = 0; temp7 < i; temp7++)
				{
					listView.Items.Add(savedItem[temp7]);
				}
				Cursor = Cursors.Default;

			}

		}

		/// <summary>
		/// Copies Text and sub-item texts from item2 into item1. Any exception, for example when
		/// item2 has fewer sub-items, is swallowed and leaves item1 partly updated.
		/// </summary>
		void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				for (int temp3 = 0; temp3 < item1.SubItems.Count - 1; temp3++)
				{
					item1.SubItems[temp3].Text = item2.SubItems[temp3].Text;
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Compares numerically when tryDouble is set and both strings parse, then as dates when
		/// tryDate is set and both parse, and otherwise with culture-sensitive string.Compare.
		/// Number and date results are -1, 0 or 1, and text results are only meaningful by sign.
		/// Convert uses the current culture, which is why callers first normalise decimal
		/// separators to strDecimal.
		/// </summary>
		short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{

			if (tryDouble == true)
			{
				try
				{
					double double1;
					double double2;
					double1 = Convert.ToDouble(string1);
					double2 = Convert.ToDouble(string2);
					if (double1 < double2)
					{
                                            return -1;
					}
					else if (double1 > double2)
					{
						return 1;
					}
					else
					{
                                            return 0;
					}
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
                                        System.DateTime date1;
					date1 = Convert.ToDateTime(string1);
                                        System.DateTime date2;
					date2 = Convert.ToDateTime(string2);
					if (date1 < date2)
					{
                                            return -1;
					}
					else if (date1 > date2)
					{
						return 1;
					}
					else
					{
                                            return 0;
					}
				}
				catch (Exception)
				{}
			}
			return (short)(string.Compare(string1, string2));
		}

		/// <summary>
		/// Dates are never tried through this overload.
		/// </summary>
		short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Matches strCheck against a list of patterns separated by ";" or "|". A pattern "%" alone
		/// matches anything, "x%" means starts with, "%x" means ends with, "%x%" means contains,
		/// and a pattern without '%' needs an exact match. Example: "Invoice 42" matches "Inv%;
		/// %99". Comparisons are case-sensitive, and an empty or blank input or pattern list
		/// returns false.
		/// </summary>
		bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
                if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();

				// Count the number of sub-strings:
				short numberOfSubStrings = 1;

				// The loop stops one character early, so a trailing separator does not add an
				// extra pattern. "a;b" counts 2 and "a;" counts 1.
				for (int temp = 0; temp < strSubStrings.Length - 1; temp++)
				{
					if (strSubStrings.Substring(temp, 1) == ";" || strSubStrings.Substring(temp, 1) == "|")
					{
						numberOfSubStrings = (short)(numberOfSubStrings + 1);
					}
				}

				string[] saveStrings;
				saveStrings = new string[numberOfSubStrings];
				for (int temp4 = 0; temp4 < saveStrings.Length; temp4++)
				{
					saveStrings[temp4] = "";
				}

				// Extract the sub-strings:
				int i;
				int j;
				short numberCounter = 0;
				short lastSemicolon = 0;
				// The two appended separators guarantee that the last pattern is terminated and
				// saved. Extraction stops once the counted number of patterns is filled.
				strSubStrings = strSubStrings + ";" + ";";
				for (i = 0; i < strSubStrings.Length - 1; i++)
				{
					if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
					{
						saveStrings[numberCounter] = strSubStrings.Substring(lastSemicolon, i - lastSemicolon).Trim();
						lastSemicolon = (short)(i + 1);
						numberCounter = (short)(numberCounter + 1);
						if (numberCounter == saveStrings.Length)
						{
							break;
						}
					}
				}

				// Check all sub-strings for compliance:
				for (j = 0; j < saveStrings.Length; j++)
				{

					// '%' denotes every substring being valid, also empty strings:
					if (saveStrings[j] == "%")
					{
						return true; //Leave by returning
					}
					// Patterns that are only '%' characters, or whose literal part is longer than
					// strCheck, are skipped.
					if (saveStrings[j].Replace("%", "").Length > 0 && saveStrings[j].Replace("%", "").Length <= strCheck.Length)
					{
						if (saveStrings[j].Contains("%") == false && saveStrings[j] == strCheck)
						{
							return true;
						}
						else if (saveStrings[j].Substring(saveStrings[j].Length - 1, 1) == "%" && saveStrings[j].Substring(0, 1) == "%")
						{
							saveStrings[j] = saveStrings[j].Substring(1, saveStrings[j].Length - 2);
							if (strCheck.Contains(saveStrings[j]) || strCheck == saveStrings[j])
							{
								return true;
							}
						}
						else if (saveStrings[j].Substring(saveStrings[j].Length - 1, 1) == "%")
						{
							saveStrings[j] = saveStrings[j].Substring(0, saveStrings[j].Length - 1);
							{
								if (saveStrings[j].Length <= strCheck.Length)
								{
									if (strCheck.Substring(0, saveStrings[j].Length) == saveStrings[j])
									{
										return true;
									}
								}
							}
						}
						else if (saveStrings[j].Substring(0, 1) == "%")
						{
							saveStrings[j] = saveStrings[j].Substring(1, saveStrings[j].Length - 1);
							if (saveStrings[j].Length <= strCheck.Length)
							{
								if (strCheck.Substring(strCheck.Length - saveStrings[j].Length, saveStrings[j].Length) == saveStrings[j])
								{
									return true;
								}
							}
						}
					}
				}
				return false;
			}

			return false;

		}

		/// <summary>
		/// Builds an OCR reference from up to three parts, placed in order by their ocr*Order
		/// values 1–3. A part with any other order value is left out, and parts that share an order
		/// keep the order customer, bill, organisation. The result is padded from fillOcrNumber and
		/// then with zeros up to minimumOcrNumber, and cut to maximumOcrNumber. Returns "0" when
		/// OCR is disabled.
		/// </summary>
		string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// Create the basic number ('GrunnOCR'):
			if (ocrUse == false)
			{
				return "0";
			}

			string ocrNumber = "";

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
			//Fyll ut tallet hvis det er for kort:
			if (ocrNumber.Length < minimumOcrNumber)
			{
				short addCharacters = (short)(minimumOcrNumber - ocrNumber.Length);
				// Padding draws at most the whole fill string. Any shortfall that remains is made
				// up with zeros below.
				if (addCharacters > fillOcrNumber.Length)
				{
					addCharacters = (short)fillOcrNumber.Length;
				}
				ocrNumber = ocrNumber + fillOcrNumber.Substring(0, addCharacters);
			}
			//Legge 0 til slutt i tallet hvis det fortsatt er for kort:
			if (ocrNumber.Length < minimumOcrNumber)
			{
				string zeroString = "0000000000000000000000000000000000000000";
				ocrNumber = ocrNumber + zeroString.Substring(0, System.Convert.ToInt16(minimumOcrNumber - ocrNumber.Length));
			}
			//Forkorte tallet hvis det er for langt:
			short maxNumber;
			maxNumber = maximumOcrNumber;
			if (ocrNumber.Length > maxNumber)
			{
				ocrNumber = ocrNumber.Substring(0, maxNumber);
			}

			// The last two characters are replaced by a length digit and the Luhn digit, so the
			// final length equals the cut length. Example: "1234567890" (length 10) becomes
			// "123456780" and then "1234567806". For two-digit lengths the length digit is the
			// units digit.
			string lengthString;
			lengthString = Convert.ToString(ocrNumber.Length);
			if (lengthString.Length > 1)
			{
				lengthString = lengthString.Substring(1, 1);
			}
			ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
			ocrNumber = ocrNumber + lengthString;
			return ocrNumber + GetLuhn(ocrNumber);

		}

		/// <summary>
		/// Strips apostrophes and asterisks from any path. For a single file name it also removes
		/// the characters Windows forbids in names, including both slash kinds and the drive colon.
		/// </summary>
		string RemoveInvalidPathChar(string path, bool fileName)
		{
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == true)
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
		/// Returns true for an existing directory. With createPath set, it asks the user and then
		/// creates the directory, returning false on No or on failure. Without createPath it
		/// reports an invalid path and returns false. Message texts follow selectedLanguage, and
		/// any language code not listed falls to the last branch.
		/// </summary>
		bool ValidPath(string path, bool createPath)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath == true)
			{
				string msg;
				if (selectedLanguage == "en")
				{
					msg = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					msg = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					msg = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					msg = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					msg = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, msg, GetMessageTitle(msg), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
					string str;
					if (selectedLanguage == "en")
					{
						str = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						str = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						str = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						str = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						str = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			else
			{
				string msg;
				if (selectedLanguage == "en")
				{
					msg = "The path is invalid.";
				}
				else if (selectedLanguage == "no")
				{
					msg = "Filbanen er ugyldig.";
				}
				else if (selectedLanguage == "de")
				{
					msg = "Filstien er ugyldig.";
				}
				else if (selectedLanguage == "fi")
				{
					msg = "Polku on virheellinen.";
				}
				else
				{
					msg = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(msg, GetMessageTitle(msg), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return false;
		}

		/// <summary>
		/// Silent version of ValidPath's create path: true if the directory exists or could be
		/// created, false on any exception, with no message shown.
		/// </summary>
		bool CreatePath(string path)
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
		/// Sorts ComboBox entries with the same placeholder-insertion scheme as SortListView,
		/// working on each item's ToString text. The list is rebuilt from those strings, so item
		/// objects of other types come back as plain strings.
		/// </summary>
		void SortComboBox(ComboBox comboBox, bool ascending)
		{
			// now sort them

			int i;
			i = comboBox.Items.Count;
			if (i >= 1)
			{
				string strI;

				// Fill the array with placeholders first
				string[] savedItem;
				savedItem = new string[i];
				string savedStringItem = "%&";
				int v;
				for (v = 0; v < i; v++)
				{
					savedItem[v] = savedStringItem;
				}

				// Now loop thru the array and sort them
				string strY;
				int x;
				int y;
				int tryDoubleCounter, tryDateCounter;
				tryDoubleCounter = 0;
				tryDateCounter = 0;
				bool canBeDouble, canBeDate;
				canBeDouble = true;
				canBeDate = true;
				for (int temp6 = 0; temp6 < comboBox.Items.Count; temp6++)
				{
					// v equals the item count after the fill loop, so the scan covers every slot.
					for (y = 0; y < v; y++)
					{
						if (ascending == true)
						{
							strI = comboBox.Items[temp6].ToString();
							strY = savedItem[y];
						}
						else
						{
							strI = savedItem[y];
							strY = comboBox.Items[temp6].ToString();
						}
						string comparedString = savedItem[y];

						if (canBeDouble == true)
						{
							try
							{
								if (strDecimal == ".")
								{
									strI = strI.Replace(",", ".");
									strY = strY.Replace(",", ".");
								}
                                                                if (strDecimal == ",")
                                                                {
                                                                    strI = strI.Replace(".", ",");
                                                                    strY = strY.Replace(".", ",");
                                                                }
								if (y == 0)
									Convert.ToDouble(ascending ? strI : strY);
							}
							catch (Exception)
							{
								tryDoubleCounter++;
								if (tryDoubleCounter > 2)
								{
									canBeDouble = false;
								}
							}
						}
						// Unlike SortListView, the date test runs on every comparison. The
						// comparison below uses the overload that never tries dates.
						if (canBeDate == true)
						{
							try
							{
                                                                System.DateTime pointyTime;
								pointyTime = Convert.ToDateTime(strI);
							}
							catch (Exception)
							{
								tryDateCounter++;
								if (tryDateCounter > 2)
								{
									canBeDate = false;
								}
							}
						}

						if (CompareStrings(strI, strY, canBeDouble) < 0 && comparedString != savedStringItem)
						{
							for (x = v - 1; x > y; x--)
							{
								savedItem[x] = savedItem[x - 1];
							}
							savedItem[y] = comboBox.Items[temp6].ToString();
							y = v + 1;
						}
						else if (comparedString == savedStringItem)
						{
							savedItem[y] = comboBox.Items[temp6].ToString();
							y = v + 1;
						}

					}
				}

				comboBox.Items.Clear();
                                int numberOfItems;
				numberOfItems = i;
				for (int temp7 = 0; temp7 < numberOfItems; temp7++)
				{
					comboBox.Items.Add(savedItem[temp7]);
				}

			}
		}

		/// <summary>
		/// Counts divider occurrences plus one after trimming. An empty phrase returns 1, adjacent
		/// dividers count an empty word between them, and a divider longer than one character never
		/// matches.
		/// </summary>
		int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int numberOfChars, i;
			numberOfChars = phrase.Length;
			i = 0;
			for (int j = 0; j < numberOfChars; j++)
			{
				if (phrase.Substring(j, 1) == divider)
				{
					i = i + 1;
				}
			}
			return i + 1;
		}

		/// <summary>
		/// Counts single spaces plus one, so "a  b" with two spaces gives 3. Only a blank phrase
		/// returns 0.
		/// </summary>
		int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int numberOfChars, i;
			numberOfChars = phrase.Length;
			i = 0;
			for (int j = 0; j < numberOfChars; j++)
			{
				if (phrase.Substring(j, 1) == " ")
				{
					i = i + 1;
				}
			}
			return i + 1;
		}

		// Splits the string into an array of substrings split by the chosen divider:
		string[] GetWords(string phrase, string divider)
		{
			// Example with ",": "a,b ,c" gives ["a","b","c"] because each word is trimmed. "a,"
			// gives ["a",""], since the array size comes from CountWords.
			phrase = phrase.Trim();
			// Count the number of words in the string phrase with the chosen divider:
			short z = (short)CountWords(phrase, divider);
			if (z == 0)
			{
				string[] saveStrings;
				saveStrings = new string[1];
				saveStrings[0] = "";
				return saveStrings;
			}
			string[] words;
			words = new string[z];
			int temp7;
			for (temp7 = 0; temp7 < words.Length; temp7++)
			{
				words[temp7] = "";
			}
			// Fill 'words' with the words in 'phrase':
			int i, j, k, l;
			i = -1;
			j = 0;
			k = 0;
			for (l = 0; l < phrase.Length; l++)
			{
				// i is the length of the current word and j its start. Both reset after each
				// divider.
				i = i + 1;
				if (phrase.Substring(l, 1).Contains(divider))
				{
					if (i >= 0)
					{
						words[k] = phrase.Substring(j, i);
						words[k] = words[k].Trim();
						k = k + 1;
					}
					if (k == CountWords(phrase, divider))
					{
						return words;
					}
					j = l + 1;
					i = -1;
				}
			}
			if (phrase.Length > 0)
			{
				words[k] = phrase.Substring(j, i + 1).Trim();
			}
			return words;
		}

		// Splits the string into an array of substrings split by the space char:
		string[] GetWords(string phrase)
		{
			// Runs of spaces collapse: "a  b" is sized for 3 words by CountWords, but the empty
			// word between the spaces is skipped (i == 0), and Array.Resize trims the result to
			// ["a","b"].
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			// Count the number of words in the string phrase with spaces as dividers:
			int i;
			string[] saveStrings;
			saveStrings = new string[CountWords(phrase)];
			i = 0;
			int saveI;
			int temp = 0;
			saveI = 0;
			for (int j = 1; j < phrase.Length; j++)
			{
				i = i + 1;
				if (phrase.Substring(j, 1).Contains(" "))
				{
					if (i != 0)
					{
						saveStrings[temp] = phrase.Substring(saveI, i);
						temp = temp + 1;
					}
					if (temp == CountWords(phrase))
					{
						return saveStrings;
					}
					saveI = j + 1;
					i = -1;
				}
			}

			saveStrings[temp] = phrase.Substring(saveI, i + 1);
			Array.Resize(ref saveStrings, temp + 1);
			return saveStrings;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
		/// back to None.
		/// </summary>
		UserAccess ConvertToUserAccess(short i)
		{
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
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			return UserAccess.None;
		}

		/// <summary>
		/// Counts semicolons plus one after trimming, which equals the number of segments
		/// GetServerStringArray returns.
		/// </summary>
		int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int numberOfChars, i;
			numberOfChars = phrase.Length;
			i = 0;
			for (int j = 0; j < numberOfChars; j++)
			{
				if (phrase.Substring(j, 1) == ";")
				{
					i = i + 1;
				}
			}
			return i + 1;
		}

		/// <summary>
		/// Splits on ";" and trims each segment, keeping empty segments. For example "a;;b" gives
		/// ["a","","b"] and "srv1; srv2" gives ["srv1","srv2"]. A blank phrase returns an empty
		/// array.
		/// </summary>
		string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			int i = CountServerStrings(phrase);
			string[] saveStrings;
			saveStrings = new string[i];
			int j;
			int saveI;
			int temp9 = 0;
			j = 0;
			saveI = 0;
			for (int k = 1; k < phrase.Length; k++)
			{
				j = j + 1;
				if (phrase.Substring(k, 1).Contains(";"))
				{
					if (j >= 0)
					{
						saveStrings[saveI] = phrase.Substring(temp9, j);
						saveStrings[saveI] = saveStrings[saveI].Trim();
						saveI = saveI + 1;
					}
					if (saveI == CountServerStrings(phrase))
					{
						return saveStrings;
					}
					temp9 = k + 1;
					j = -1;
				}
			}
			// The text after the last semicolon becomes the final segment. For a phrase with no
			// semicolon this is the whole phrase.
			saveStrings[saveI] = phrase.Substring(temp9, j + 1).Trim();
			return saveStrings;
		}

	}
}
