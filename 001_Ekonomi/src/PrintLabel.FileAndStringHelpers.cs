/*
 * Collects helpers for the PrintLabel form: checking the leading string of a binary file, writing
 * the Ekonomi.bin settings file, forcing a file extension, computing and checking Luhn check
 * digits, sorting ListView and ComboBox contents, matching text against '%' patterns, building OCR
 * reference numbers, cleaning and validating paths, and splitting text into words or server
 * entries. Both sort methods work the same way: they fill a placeholder array by inserting each
 * source entry before the first occupant it sorts ahead of, then clear the control and refill it
 * from that array. CreateOCR ends by calling GetLuhn, and both sorts hand every comparison to
 * CompareStrings. The methods read form fields such as strDecimal, selectedLanguage, mainDirectory
 * and the OCR settings rather than taking them as arguments.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;

using Microsoft.Win32;

namespace Ekonomi
{
	public partial class PrintLabel :Form
	{
		#region Load/Save
		#region FileSettings
		/// <summary>
		/// Reads the first length-prefixed string, in the format BinaryWriter.Write(string)
		/// produces, and returns true only if it is exactly "Users". Any exception returns false: a
		/// missing file, a file too short or a bad length prefix. The inner try swallows the
		/// NullReferenceException that Close throws when opening the file failed and stream is
		/// still null.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream stream = null;
			bool ret_val = default(bool);
			
			try
			{
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if (new BinaryReader(stream).ReadString() != "Users")
				{
					stream.Close();
					return false;
				}
				else
				{
					stream.Close();
				}
			}
			catch (Exception ex)
			{
				try
				{
					stream.Close();
				}
				catch (Exception ex2)
				{}
				ret_val = false;
				return ret_val;
				
			}
			
			
			return true;
		}
		
		/// <summary>
		/// Works like LoadUsersTest, but compares only the first 8 characters of the leading
		/// string, so "Settings" followed by more text also passes. A leading string shorter than 8
		/// characters makes Substring throw, which is caught and gives false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream stream = null;
			bool ret_val = default(bool);
			
			try
			{
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if (new BinaryReader(stream).ReadString().Substring(0, 8) != "Settings")
				{
					stream.Close();
					return false;
				}
				else
				{
					stream.Close();
				}
			}
			catch (Exception ex)
			{
				try
				{
					stream.Close();
				}
				catch (Exception ex2)
				{}
				ret_val = false;
				return ret_val;
				
			}
			
			
			return true;
		}
		
		private bool LoadFileSettings()
		{			return true;
		}
		
		/// <summary>
		/// Creates or truncates mainDirectory + "Ekonomi.bin" and writes two length-prefixed
		/// strings: "True" or "False" for useAdvancedFileSettings, then fileNameFileSettings.
		/// mainDirectory is joined by plain concatenation, so it must end with a path separator.
		/// The FileStream is opened outside the try, so a failure to open reaches the caller as an
		/// exception instead of a false result.
		/// </summary>
		private bool SaveFileSettings()
		{
			FileStream fs = null;
			BinaryWriter bw = null;
			
			fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			
			
			bw = new BinaryWriter(fs);
			
			try
			{
				bool argbool = useAdvancedFileSettings;
				bw.Write(argbool.ToString());
				// A null fileNameFileSettings makes BinaryWriter.Write throw
				// ArgumentNullException, which the catch turns into a false result.
				bw.Write(fileNameFileSettings);
			}
			catch (Exception ex)
			{
				return false;
			}
			
			// Closing the FileStream flushes its buffer, so the two strings reach the disk only
			// here.
			fs.Close();
			return true;
		}
		#endregion
		#endregion
		#region AdititionalFunctions
		/// <summary>
		/// An empty fileName gives an empty string, and an empty extension returns fileName
		/// unchanged. Otherwise the extension is appended after a single dot, e.g. "report.txt"
		/// with "pdf" gives "report.txt.pdf", or "report.pdf" when removeOtherExtensions is set.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			int i = default(int);
			
			if (string.IsNullOrEmpty(fileName))
			{
				return string.Empty;
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			
			// Removing every dot makes ".pdf" and "pdf" give the same result, but a multi-part
			// extension also loses its inner dot: "tar.gz" becomes "targz".
			extension = extension.Replace(".", "");
			
			if (removeOtherExtensions == true)
			{
				// The scan cuts at the first dot anywhere in the string, including one in a
				// directory part, so "a.b.c" becomes "a" before the new extension is added.
				for (i = 0; i <= fileName.Length - 1; i++)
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
		/// Walks the digits from the right with weights 1, 2, 1, 2 and so on. A weighted value
		/// above 9 has 9 subtracted (7*2=14 counts as 5), and the number is valid when the sum ends
		/// in 0. Example "18": 8*1=8, 1*2=2, sum 10, true. An empty string leaves the sum at 0 and
		/// also returns true.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			bool ret_val = default(bool);
			
			Int32 i = 0;
			Int32 strLen = 0;
			Int16 luhnFactor = 1;
			Int16 digit = 0;
			Int16 LuhnSum = 0;
			
			luhnFactor = 1;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			strLen = strValue.Length;
			
			for (i = strLen; i >= 1; i--)
			{
				try
				{
					// Each character is parsed on its own, so any non-digit left after removing
					// '-' and ' ' throws and the method returns false.
					digit = (short) (Convert.ToInt16(strValue.Substring(i - 1, 1)) * luhnFactor);
				}
				catch (Exception ex)
				{
					ret_val = false;
					return ret_val;
					
				}
				if (digit > 9)
				{
					LuhnSum = (short) (LuhnSum + digit - 9);
				}
				else
				{
					LuhnSum = (short) (digit + LuhnSum);
				}
				
				luhnFactor = (short) (luhnFactor + 1);
				if (luhnFactor == 3)
				{
					luhnFactor = 1;
				}
			}
			
			return Convert.ToString(LuhnSum).EndsWith("0") == true;
		}
		
		/// <summary>
		/// Uses the same weighting as CheckLuhn, but starts at 2 because the digit it returns will
		/// be appended and take weight 1 in the rightmost position. Example "1": 1*2=2, sum 2,
		/// result 10-2=8, and CheckLuhn accepts "18". Returns "E" if any character other than '-'
		/// or ' ' is not a digit.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			Int32 i = 0;
			Int32 strLen = 0;
			Int16 luhnFactor = 1;
			Int16 digit = 0;
			Int16 LuhnSum = 0;
			string strSum = null;
			
			luhnFactor = 2;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			strLen = strValue.Length;
			
			for (i = strLen; i >= 1; i--)
			{
				try
				{
					digit = (short) (Convert.ToInt16(strValue.Substring(i - 1, 1)) * luhnFactor);
				}
				catch (Exception ex)
				{
					
					
					
					return "E";
				}
				
				if (digit > 9)
				{
					LuhnSum = (short) (LuhnSum + digit - 9);
				}
				else
				{
					LuhnSum = (short) (digit + LuhnSum);
				}
				luhnFactor = (short) (luhnFactor + 1);
				if (luhnFactor == 3)
				{
					luhnFactor = 1;
				}
			}
			
			
			
			strSum = Convert.ToString(LuhnSum);
			// Only the last decimal digit of the sum matters, and 10 minus it is the check digit.
			// A sum ending in 0, such as 20, gives 10, which the next step maps to 0.
			strSum = strSum.Substring(strSum.Length - 1, 1);
			LuhnSum = (short) (10 - Convert.ToInt16(strSum));
			if (LuhnSum == 10)
			{
				LuhnSum = 0;
			}
			
			return Convert.ToString(LuhnSum);
		}
		
		/// <summary>
		/// Insertion sort by cell text in column indexColumn. Each source row j is copied into
		/// tempList before the first occupied slot it sorts ahead of, or into the first empty slot.
		/// Descending order swaps the two operands. Equal values go after existing ones, so ties
		/// keep their original order.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			int i = default(int);
			int compareResult = default(int);
			
			int numberOfListItems = listView.Items.Count;
			if (numberOfListItems < 1)
			{
				return;
			}
			
			string itemToCompare = null;
			string otherItem = null;
			
			int j = default(int);
			int k = default(int);
			// The row width is taken from the first item. indexColumn must be below that count,
			// and each row is read up to that width.
			Int16 numberOfSubItems = (short) listView.Items[0].SubItems.Count;
			
			bool tryDouble = true;
			bool tryDate = true;
			
			// Turning off the ListView's own sorting keeps it from reordering the rows added at
			// the end.
			listView.Sorting = SortOrder.None;
			Cursor = Cursors.WaitCursor;
			
			// "%&" marks an empty slot in every cell of tempList. A real cell whose text is
			// exactly "%&" is therefore treated as empty when it is the occupant.
			string dummy = "%&";
			ListViewItem[] tempList = new ListViewItem[numberOfListItems];
			
			for (k = 0; k <= numberOfListItems - 1; k++)
			{
				tempList[k] = new ListViewItem();
				tempList[k].Text = dummy;
				for (i = 0; i <= numberOfSubItems - 1; i++)
				{
					tempList[k].SubItems.Add(dummy);
				}
			}

            int numberOfDoubleErrors = 0;
			int numberOfDateErrors = 0;
			
			for (j = 0; j <= numberOfListItems - 1; j++)
			{
				for (i = 0; i <= numberOfListItems - 1; i++)
				{
					
					if (ascending == true)
					{
						itemToCompare = listView.Items[j].SubItems[indexColumn].Text;
						otherItem = tempList[i].SubItems[indexColumn].Text;
					}
					else
					{
						otherItem = listView.Items[j].SubItems[indexColumn].Text;
						itemToCompare = tempList[i].SubItems[indexColumn].Text;
					}
					
					string mytempString = tempList[i].SubItems[indexColumn].Text;
					
					// Numeric and date comparison stay on until more than two cells fail to parse,
					// each cell counted once. A column with a few stray texts is therefore
					// still compared as numbers.
					if (tryDouble == true)
					{
						try
						{
							
							// Normalises the decimal separator to strDecimal in both values,
							// which are then compared.
							if (strDecimal == ".")
							{
								itemToCompare = itemToCompare.Replace(",", ".");
								otherItem = otherItem.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								itemToCompare = itemToCompare.Replace(".", ",");
								otherItem = otherItem.Replace(".", ",");
							}
							if (i == 0)
								Convert.ToDouble(ascending ? itemToCompare : otherItem);
						}
						catch (Exception ex)
						{
							numberOfDoubleErrors = numberOfDoubleErrors + 1;
							if (numberOfDoubleErrors > 2)
							{
								tryDouble = false;
							}
							
						}
					}
					if (tryDate == true && i == 0)
					{
						try
						{
							// Convert.ToDateTime parses with the current culture. At i == 0 the
							// conditional picks the new row's value in both directions.
							System.DateTime temp2 = Convert.ToDateTime(ascending ? itemToCompare : otherItem);
						}
						catch (Exception ex)
						{
							numberOfDateErrors = numberOfDateErrors + 1;
							if (numberOfDateErrors > 2)
							{
								tryDate = false;
							}
							
						}
					}
					compareResult = CompareStrings(itemToCompare, otherItem, tryDouble, tryDate);
					if (compareResult < 0 && mytempString != dummy)
					{
						
						// Shifts slots i through n-2 down by one. The slot dropped at n-1 always
						// holds the placeholder, because at most j rows, and j is below n, have
						// been placed so far.
						for (int z = numberOfListItems - 1; z >= i + 1; z--)
						{
							CloneListViewItem(tempList[z], tempList[z - 1]);
						}
						
						
						CloneListViewItem(tempList[i], listView.Items[j]);
						
						// Setting i past the end leaves the inner loop once the row has been
						// placed.
						i = numberOfListItems + 1;
					}
					else if (mytempString == dummy)
					{
						CloneListViewItem(tempList[i], listView.Items[j]);
						
						i = numberOfListItems + 1;
					}
				}
			}
			
			// The ListView ends up holding the new tempList objects. Only their texts were copied,
			// so other settings of the original items are not carried over.
			listView.Items.Clear();
			for (i = 0; i <= numberOfListItems - 1; i++)
			{
				listView.Items.Add(tempList[i]);
			}
			Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Copies text only, from item2 into item1, and swallows any exception, for example when
		/// item2 has fewer subitems.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			int i = default(int);
			try
			{
				
				
				item1.Text = item2.Text;
				// A new ListViewItem already holds one subitem for its Text, so the tempList items
				// have one more subitem than the source rows. Stopping at Count - 2 copies exactly
				// the source's cells and leaves the extra one untouched.
				for (i = 0; i <= item1.SubItems.Count - 2; i++)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch (Exception ex)
			{}
		}
		
		/// <summary>
		/// Compares as doubles when tryDouble is set and both parse. If a number parse fails, dates are
		/// tried next when tryDate is set, then text. The result is -1/0/1 for numbers and dates, and the
		/// sign of string.Compare otherwise.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			// A cell such as "12" parses as a number here, so it never reaches the date branch
			// while tryDouble is set.
			if (tryDouble == true)
			{
				try
				{
					double value1 = Convert.ToDouble(string1);
					double value2 = Convert.ToDouble(string2);
					
					if (value1 < value2)
					{
						return -1;
					}
					else if (value1 > value2)
					{
						return 1;
					}
					else
					{
						return 0;
					}
				}
				catch (Exception ex)
				{
				}
			}
			
			if (tryDate == true)
			{
				try
				{
					System.DateTime value1 = Convert.ToDateTime(string1);
					System.DateTime value2 = Convert.ToDateTime(string2);
					
					if (value1 < value2)
					{
						return -1;
					}
					else if (value1 > value2)
					{
						return 1;
					}
					else
					{
						return 0;
					}
				}
				catch (Exception ex)
				{
					
				}
			}
			
			// string.Compare here uses culture-sensitive comparison, and its result is cast to
			// short.
			return (short) string.Compare(string1, string2);
		}
		
		/// <summary>
		/// Calls the four-argument version with tryDate false, so only numbers and text are
		/// compared.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}
		
        /// <summary>
        /// Returns true if the trimmed strCheck matches any of the patterns in strSubStrings, which
        /// are separated by ';' or '|'. "%" alone matches anything, "x" matches only exactly, "%x%"
        /// matches any text containing x, "x%" matches a prefix and "%x" a suffix. Matching is
        /// case-sensitive. A pattern with '%' only inside it, like "a%b", never matches.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!String.IsNullOrEmpty(strSubStrings.Trim()) && !String.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();
                short i = 0;
                Int32 j = 0;
                Int32 k = 0;
                string[] strArrayStrings;
                Int16 indexArray = 0;
                Int32 numberOfStrings = 1;
                short lastCharPlusOne = 0;
                // The last character is not counted, so a trailing separator adds no pattern:
                // "a;b;" yields two patterns.
                for (k = 0; k <= strSubStrings.Length - 2; k++)
                {
                    if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
                    {
                        numberOfStrings = numberOfStrings + 1;
                    }
                }
                strArrayStrings = new string[numberOfStrings];
                for (i = 0; i <= strArrayStrings.Length - 1; i++)
                {
                    strArrayStrings[i] = "";
                }
                // The appended ";;" ends the last pattern with a separator. Example "a;b": pieces
                // "a" and "b" are cut at the two separators, then the loop stops once the array is
                // full.
                strSubStrings = strSubStrings + ";;";
                for (j = 0; j <= strSubStrings.Length - 2; j++)
                {
                    if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
                    {
                        strArrayStrings[indexArray] = strSubStrings.Substring(lastCharPlusOne, j - lastCharPlusOne).Trim();
                        lastCharPlusOne = (short) (j + 1);
                        indexArray = (short) (indexArray + 1);
                        if (indexArray == strArrayStrings.Length)
                        {
                            break;
                        }
                    }
                }
                for (k = 0; k <= strArrayStrings.Length - 1; k++)
                {
                    if (strArrayStrings[k] == "%")
                    {
                        return true;
                    }
                    else if (strArrayStrings[k].Replace("%", "").Length > 0 && strArrayStrings[k].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (strArrayStrings[k].Contains("%") == false && strArrayStrings[k] == strCheck)
                        {
                            return true;
                        }
                        else if (strArrayStrings[k].Substring(strArrayStrings[k].Length - 1, 1) == "%" && strArrayStrings[k].Substring(0, 1) == "%")
                        {
                            strArrayStrings[k] = strArrayStrings[k].Substring(1, strArrayStrings[k].Length - 2);
                            if (strCheck.Contains(strArrayStrings[k]) || strCheck == strArrayStrings[k])
                            {
                                return true;
                            }
                        }
                        else
                        {
                            string strMyRight = null;
                            if (strArrayStrings[k].Substring(strArrayStrings[k].Length - 1, 1) == "%")
                            {
                                strArrayStrings[k] = strArrayStrings[k].Substring(0, strArrayStrings[k].Length - 1);
                                if (strArrayStrings[k].Length <= strCheck.Length)
                                {
                                    string strLeft = strArrayStrings[k];
                                    if (strCheck.Substring(0, strLeft.Length) == strLeft)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (strArrayStrings[k].Substring(0, 1) == "%")
                            {
                                strArrayStrings[k] = strArrayStrings[k].Substring(1, strArrayStrings[k].Length - 1);
                                if (strArrayStrings[k].Length <= strCheck.Length)
                                {
                                    strMyRight = strArrayStrings[k];
                                    // Compares the last strMyRight.Length characters of strCheck,
                                    // so "%bc" matches "abc".
                                    if (strCheck.Substring(strCheck.Length - strArrayStrings[k].Length, strMyRight.Length) == strMyRight)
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
            return false;
        }
		
		/// <summary>
		/// Joins the three parts in the order given by their order fields, 1 then 2 then 3. A part
		/// whose field is none of these is left out, and parts sharing a number follow the order
		/// customer, bill, organisation. The result is padded to minimumOcrNumber and cut to
		/// maximumOcrNumber. Its last two characters are then replaced by a length digit, and a
		/// Luhn digit is appended, so the final length equals the padded length. Returns "0" when
		/// ocrUse is off.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (ocrUse == false)
			{
				return "0";
			}
			
			string ocr = "";
			
			if (ocrCustomerNumberOrder == 1)
			{
				ocr = ocr + customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				ocr = ocr + billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				ocr = ocr + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				ocr = ocr + customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				ocr = ocr + billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				ocr = ocr + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				ocr = ocr + customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				ocr = ocr + billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				ocr = ocr + organisationNumber;
			}
			
			// Padding first takes the leading characters of fillOcrNumber, as many as fit. Any
			// shortfall left after that is filled with zeros below.
			if (ocr.Length < minimumOcrNumber)
			{
				short i = (short) (minimumOcrNumber - ocr.Length);
				if (i > fillOcrNumber.Length)
				{
					i = (short) fillOcrNumber.Length;
				}
				ocr = ocr + fillOcrNumber.Substring(0, i);
			}
			
			if (ocr.Length < minimumOcrNumber)
			{
				string strTemp = "0000000000000000000000000000000000000000";
				ocr = ocr + strTemp.Substring(0, minimumOcrNumber - ocr.Length);
			}
			
			short strLen = maximumOcrNumber;
			if (ocr.Length > strLen)
			{
				ocr = ocr.Substring(0, strLen);
			}
			
			// For a two-digit length, Substring(1, 1) keeps the last digit, so a length of 12
			// gives "2".
			string controlChar = Convert.ToString(ocr.Length);
			if (controlChar.Length > 1)
			{
				controlChar = controlChar.Substring(1, 1);
			}
			// Dropping two characters and adding one length digit and one Luhn digit keeps the
			// length unchanged. Example "12345" (length 5) becomes "1235", GetLuhn("1235") gives 1
			// (weights 2,1,2,1 from the right: 1+3+4+1=9), and the result is "12351". This step
			// needs at least two characters.
			ocr = ocr.Substring(0, ocr.Length - 2);
			ocr = ocr + controlChar;
			
			
			return ocr + GetLuhn(ocr);
		}
		
		/// <summary>
		/// Always strips ' and *. When fileName is set, it also strips ':', both slashes, '?', '"',
		/// '&lt;', '&gt;' and '|', so a file name cannot carry a directory part.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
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
		/// Returns true when the directory exists. When it does not and createPath is set, it asks
		/// the user in the language from selectedLanguage and returns true only if the user agrees
		/// and creation succeeds. Otherwise it shows a message and returns false. Any language code
		/// not listed uses the last branch.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			string strMessage = null;
			
			if (Directory.Exists(path) == false)
			{
				if (createPath == true)
				{
					if (selectedLanguage == "en")
					{
						strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
					}
					else if (selectedLanguage == "no")
					{
						strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
					}
					else if (selectedLanguage == "de")
					{
						strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
					}
					else if (selectedLanguage == "fi")
					{
						strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
					}
					else
					{
						strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
					}
					
					if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return false;
					}
					
					try
					{
						Directory.CreateDirectory(path);
					}
					catch (Exception ex)
					{
						if (selectedLanguage == "en")
						{
							strMessage = "Could not create directory.";
						}
						else if (selectedLanguage == "no")
						{
							strMessage = "Kunne ikke opprette mappen.";
						}
						else if (selectedLanguage == "de")
						{
							strMessage = "Kunne ikke oprette mappe.";
						}
						else if (selectedLanguage == "fi")
						{
							strMessage = "Hakemistoa ei voitu luoda.";
						}
						else
						{
							strMessage = "Kunde inte skapa katalogen.";
						}
						
						MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
				}
				else
				{
					if (selectedLanguage == "en")
					{
						strMessage = "The path is invalid.";
					}
					else if (selectedLanguage == "no")
					{
						strMessage = "Filbanen er ugyldig.";
					}
					else if (selectedLanguage == "de")
					{
						strMessage = "Filstien er ugyldig.";
					}
					else if (selectedLanguage == "fi")
					{
						strMessage = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						strMessage = "Sökvägen är ogiltig.";
					}
					
					MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Creates the directory without asking; any exception during creation gives false.
		/// </summary>
		private bool CreatePath(string path)
		{
			if (Directory.Exists(path) == true)
			{
				return true;
			}

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch 
            {
                return false;
            }
		}
		
		/// <summary>
		/// Uses the same placeholder insertion sort as SortListView, on the items' ToString text.
		/// After the sort the ComboBox holds strings, not the original item objects.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			Int32 i = default(int);
			int k = default(int);
			short numberOfItems = (short) comboBox.Items.Count;
			if (numberOfItems < 1)
			{
				return;
			}
			
			string itemToCompare = null;
			string otherItem = null;
			
			string[] tempList = new string[numberOfItems];
			int j = default(int);
			string dummy = "%&";
			
			for (i = 0; i <= numberOfItems - 1; i++)
			{
				tempList[i] = dummy;
			}
			int testDouble = 0;
			bool tryDouble = true;
			int testDate = 0;
			bool tryDate = true;
			
			for (j = 0; j <= numberOfItems - 1; j++)
			{
				for (i = 0; i <= numberOfItems - 1; i++)
				{
					
					int compareResult = default(int);
					if (ascending == true)
					{
						itemToCompare = comboBox.Items[j].ToString();
						otherItem = tempList[i];
					}
					else
					{
						otherItem = comboBox.Items[j].ToString();
						itemToCompare = tempList[i];
					}
					
					string strTempString = tempList[i];
					
					if (tryDouble == true)
					{
						try
						{
							
							if (strDecimal == ".")
							{
								itemToCompare = itemToCompare.Replace(",", ".");
								otherItem = otherItem.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								itemToCompare = itemToCompare.Replace(".", ",");
								otherItem = otherItem.Replace(".", ",");
							}
							if (i == 0)
								Convert.ToDouble(ascending ? itemToCompare : otherItem);
						}
						catch (Exception ex)
						{
							testDouble = testDouble + 1;
							if (testDouble > 2)
							{
								tryDouble = false;
							}
							
						}
					}
					if (tryDate == true)
					{
						try
						{
							System.DateTime temp2 = Convert.ToDateTime(itemToCompare);
						}
						catch (Exception ex)
						{
							testDate = testDate + 1;
							if (testDate > 2)
							{
								tryDate = false;
							}
							
						}
					}
					// The three-argument overload compares as numbers while tryDouble holds, and
					// as text otherwise.
					compareResult = CompareStrings(itemToCompare, otherItem, tryDouble);
					if (compareResult < 0 && strTempString != dummy)
					{
						
						for (k = numberOfItems - 1; k >= i + 1; k--)
						{
							// As in SortListView, the entry dropped at the end is always still the
							// placeholder.
							tempList[k] = tempList[k - 1];
						}
						
						
						tempList[i] = comboBox.Items[j].ToString();
						i = numberOfItems + 1;
					}
					else if (strTempString == dummy)
					{
						tempList[i] = comboBox.Items[j].ToString();
						i = numberOfItems + 1;
					}
				}
			}
			
			comboBox.Items.Clear();
			for (i = 0; i <= numberOfItems - 1; i++)
			{
				comboBox.Items.Add(tempList[i]);
			}
		}
		
		/// <summary>
		/// Counts each character equal to divider and adds one. A divider longer than one character
		/// never matches, and an empty phrase returns 1.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			int wordCount = 0;
			
			phrase = phrase.Trim();
			int j = default(int);
			
			Int32 phraseLength = phrase.Length;
			
			wordCount = 0;
			
			for (j = 0; j <= phraseLength - 1; j++)
			{
				
				if (phrase.Substring(j, 1) == divider)
				{
					wordCount = wordCount + 1;
				}
			}
			
			return wordCount + 1;
		}
		
		/// <summary>
		/// Counts spaces plus one, so "a  b" counts 3 even though it holds two words. An empty or
		/// all-space phrase returns 0.
		/// </summary>
		private int CountWords(string phrase)
		{
			int wordCount = 0;
			
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int j = default(int);
			
			Int32 phraseLength = phrase.Length;
			
			wordCount = 0;
			
			for (j = 0; j <= phraseLength - 1; j++)
			{
				
				if (phrase.Substring(j, 1) == " ")
				{
					wordCount = wordCount + 1;
				}
			}
			
			return wordCount + 1;
		}
		
		/// <summary>
		/// Splits a trimmed phrase on a single-character divider into CountWords pieces, trimming
		/// each one. The empty case for wordCount is never reached, since CountWords returns at
		/// least 1.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			int j = 0;
			int strLen = default(int);
			int i = default(int);
			
			
			phrase = phrase.Trim();
			
			Int16 wordCount = (short) CountWords(phrase, divider);
			
			if (wordCount == 0)
			{
				string[] removeWords = new string[1];
				removeWords[0] = "";
				return removeWords;
			}
			
			string[] words = new string[wordCount];
			
			
			for (i = 0; i <= words.Length - 1; i++)
			{
				words[i] = "";
			}
			
			// j tracks k - strLen, the length of the piece that began at strLen. Example "a,b"
			// with ",": at k=1, "a" is stored, then strLen=2, and the tail "b" is taken after the
			// loop.
			j = -1;
			strLen = 0;
			
			i = 0;
			int k = 1;
			for (k = 0; k <= phrase.Length - 1; k++)
			{
				j = j + 1;
				
				
				if (phrase.Substring(k, 1).Contains(divider))
				{
					if (j >= 0)
					{
						words[i] = phrase.Substring(strLen, j);
						words[i] = words[i].Trim();
						i = i + 1;
					}
					
					if (i == CountWords(phrase, divider))
					{
						break;
					}
					
					strLen = k + 1;
					j = -1;
				}
			}
			// For an empty phrase the loop does not run and the single element stays "", so the
			// result is [""].
			if (phrase.Length > 0)
			{
				words[i] = phrase.Substring(strLen, j + 1).Trim();
			}
			
			return words;
		}
		
		/// <summary>
		/// Splits on single spaces. With two spaces in a row, the zero-length piece is skipped (j
		/// is 0), and the array is cut to the words stored. An empty phrase returns an empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			int j = 0;
			int strLen = default(int);
			int i = default(int);
			
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			string[] words = new string[CountWords(phrase)];
			
			j = 0;
			strLen = 0;
			
			i = 0;
			int k = 1;
			// Starting at k = 1 with j = 0 keeps j equal to k - strLen. After Trim, the character
			// at index 0 is never a space.
			for (k = 1; k <= phrase.Length - 1; k++)
			{
				j = j + 1;
				
				
				if (phrase.Substring(k, 1).Contains(" "))
				{
					if (j != 0)
					{
						words[i] = phrase.Substring(strLen, j);
						i = i + 1;
					}
					
					if (i == CountWords(phrase))
					{
						break;
					}
					
					strLen = k + 1;
					j = -1;
				}
			}
			
			// Takes the text after the last space. A one-character phrase such as "a" has no loop
			// steps, so j stays 0 and the result is ["a"].
			words[i] = phrase.Substring(strLen, j + 1);
			Array.Resize(ref words, i + 1);
			
			return words;
		}
		
		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
		/// returns None.
		/// </summary>
		private UserAccess ConvertToUserAccess(short i)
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
			else
			{
				MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return UserAccess.None;
			}
		}

        /// <summary>
        /// Counts ';' plus one on the trimmed phrase, so "a;b" gives 2.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            int wordCount = 0;

            phrase = phrase.Trim();
            int j = 0;

            Int32 phraseLength = phrase.Length;

            wordCount = 0;

            for (j = 0; j <= phraseLength - 1; j++)
            {

                if (phrase.Substring(j, 1) == ";")
                {
                    wordCount = wordCount + 1;
                }
            }

            return wordCount + 1;
        }

        /// <summary>
        /// Splits a server list on ';' into trimmed entries; empty input returns an empty array.
        /// The last entry is trimmed too.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            int j = 0;
            int strLen = default(int);
            int i = default(int);

            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            string[] words = new string[CountServerStrings(phrase)];

            j = 0;
            strLen = 0;

            i = 0;
            int k = 1;
            // Unlike GetWords, zero-length entries are kept because j is never negative here.
            // "a;;b" gives ["a", "", "b"], and "a;" gives ["a", ""].
            for (k = 1; k <= phrase.Length - 1; k++)
            {
                j = j + 1;


                if (phrase.Substring(k, 1).Contains(";"))
                {
                    if (j >= 0)
                    {
                        words[i] = phrase.Substring(strLen, j);
                        words[i] = words[i].Trim();
                        i = i + 1;
                    }

                    if (i == CountServerStrings(phrase))
                    {
                        break;
                    }

                    strLen = k + 1;
                    j = -1;
                }
            }

            words[i] = phrase.Substring(strLen, j + 1).Trim();

            return words;
        }
		#endregion
	}
}
