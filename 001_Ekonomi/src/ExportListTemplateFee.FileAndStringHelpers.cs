/*
 * Helper methods for the ExportListTemplateFee form: checking binary files for a leading marker
 * string, writing a settings file, cleaning file names and paths, Luhn check digits and OCR
 * reference strings, insertion sorts of ListView and ComboBox contents, wildcard pattern matching,
 * and splitting text into parts. SortListView and SortComboBox both rank values through
 * CompareStrings, which compares as numbers, then dates, then text, and CreateOCR finishes by
 * appending the digit from GetLuhn. The helpers read shared form fields such as strDecimal,
 * selectedLanguage, mainDirectory and the OCR settings.
 */
namespace Ekonomi
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.DirectoryServices;
	using System.Data.SqlClient;
	using System.Management;
	using System.Security;
	using System.Security.Cryptography;
	using System.Data.Odbc;
	using System.Management.Instrumentation;
	using System.Security.Permissions;
	using System.Security.AccessControl;
	using System.Media;
	using System.Drawing.Imaging;
	using Ekonomi;
	using BarcodeLib;
	using System.Linq;
	using System.Security.Cryptography.X509Certificates;
	using System.Windows.Forms.DataVisualization.Charting;
    public partial class ExportListTemplateFee : System.Windows.Forms.Form
    {
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string (the
		/// BinaryReader.ReadString format) is exactly "Users". A missing file, or one too short to
		/// read, ends in the catch and returns false.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream f = null;
			try
			{
				f = new FileStream(fileName,FileMode.Open, FileAccess.Read);
				BinaryReader reader = new BinaryReader(f);
				if (reader.ReadString() != "Users")
				{
					f.Close();
					return false;
				}
				else
				{
					f.Close();
					return true;
				}
			}
			catch (Exception ex)
			{
				try
				{
					// When the FileStream constructor threw, f is still null and Close throws; the
					// inner catch swallows that so the method still returns false.
					f.Close();
				}
				catch (Exception ex2){}
				return false;
			}
		}

	
		/// <summary>
		/// Same check as LoadUsersTest, but only the first eight characters are compared, so a
		/// string like "Settings2" also passes. A string shorter than eight characters makes
		/// Substring throw, and the catch returns false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream f = null;
			try
			{
				f = new FileStream(fileName,FileMode.Open, FileAccess.Read);
				string temp = new BinaryReader(f).ReadString();
				if (temp.Substring(0,8) != "Settings")
				{
					f.Close();
					return false;
				}
				else
				{
					f.Close();
					return true;
				}
			}
			catch (Exception ex)
			{
				try
				{
					f.Close();
				}
				catch (Exception ex2){}
				return false;
			}
		}

		private bool LoadFileSettings()
		{
			return true;
		}

	
		private bool SaveFileSettings()
		{
			// FileMode.Create truncates any existing Ekonomi.bin. The stream is opened outside the
			// try, so a failure to open it reaches the caller instead of returning false.
			FileStream f = new FileStream(mainDirectory + "Ekonomi.bin",FileMode.Create);
			BinaryWriter writer = new BinaryWriter(f);
			try
			{
				// Two length-prefixed strings go out in this order: the flag as "True" or "False",
				// then the file name. Any reader has to read them back in the same order.
				writer.Write(useAdvancedFileSettings.ToString());
				writer.Write(fileNameFileSettings);
			}
			catch (Exception ex)
			{
				return false;
			}
			f.Close();
			return true;
		}

		/// <summary>
		/// A null or empty name gives "", and a null or empty extension returns the name unchanged.
		/// Dots are stripped from the extension, so "csv" and ".csv" behave alike: "report.txt"
		/// becomes "report.txt.csv", or "report.csv" when removeOtherExtensions cuts everything
		/// from the first dot.
		/// </summary>
		private string SetFileNameExtension(string fileName,string extension,bool removeOtherExtensions)
		{
			if (fileName == null || fileName == "")
			{
				return "";
			}
			if (extension == null || extension == "")
			{
				return fileName;
			}
			extension = extension.Replace(".","");
			if (removeOtherExtensions == true)
			{
				for (int x = 0; x < fileName.Length; x++)
				{
					if (fileName.Substring(x,1) == ".")
					{
						fileName = fileName.Substring(0,x);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}


		/// <summary>
		/// Luhn validation. Dashes and spaces are removed, then digits are weighted 1,2,1,2… from
		/// the right, and a product over 9 has 9 subtracted. Example "79927398713": the sum is 70,
		/// which ends in 0, so the result is true. Any other character makes Convert throw, giving
		/// false, and an empty string sums to 0 and passes.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			short intSum = 0;
			short intTempValue = 0;
			short intTempEnd = 1;
			strValue = strValue.Replace("-","");
			strValue = strValue.Replace(" ","");
			int totalLength = strValue.Length;

			for (int x = totalLength; x > 0; x--)
			{
				try
				{
					intTempValue = (short)(Convert.ToInt16(strValue.Substring(x-1,1)) * intTempEnd);
				}
				catch (Exception ex)
				{
					return false;
				}
				if (intTempValue > 9)
				{
					intSum = (short)(intSum + intTempValue - 9);
				}
				else
				{
					intSum = (short)(intTempValue + intSum);
				}
				intTempEnd = (short)(intTempEnd + 1);
				if (intTempEnd == 3)
				{
					intTempEnd = 1;
				}
			}
			if (Convert.ToString(intSum).EndsWith("0") == true)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Computes the digit to append. Weights start at 2 because the appended digit will take
		/// the weight-1 position. Example "7992739871": the sum is 67, and 10 - 7 gives "3". A last
		/// sum digit of 0 yields "0". A non-digit returns "E".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short intSum = 0;
			string strLastNumber;
			short intTempValue = 0;
			short intTempEnd = 2;
			strValue = strValue.Replace("-","");
			strValue = strValue.Replace(" ","");
			int totalLength = strValue.Length;

			for (int x = totalLength; x > 0; x--)
			{
				try
				{
					intTempValue = (short)(Convert.ToInt16(strValue.Substring(x-1,1)) * intTempEnd);
				}
				catch (Exception ex)
				{
					return "E";
				}
				if (intTempValue > 9)
				{
					intSum = (short)(intSum + intTempValue - 9);
				}
				else
				{
					intSum = (short)(intTempValue + intSum);
				}
				intTempEnd = (short)(intTempEnd + 1);
				if (intTempEnd == 3)
				{
					intTempEnd = 1;
				}
			}
			string strTemp = Convert.ToString(intSum);
			strLastNumber = strTemp.Substring(strTemp.Length - 1,1);
			intSum = (short)(10 - Convert.ToInt16(strLastNumber));
			if (intSum == 10)
			{
				intSum = 0;
			}
			return Convert.ToString(intSum);
		}
	
	
		/// <summary>
		/// Insertion sort. li starts as placeholder rows whose text and every subitem read
		/// "%&amp;". Each source row y goes into the first slot that is still a placeholder or that
		/// it compares below, and later slots shift right by one. The control is then cleared and
		/// refilled from li. Example with ascending 5,3: 5 fills slot 0, then 3 compares below 5,
		/// so 5 shifts to slot 1 and 3 takes slot 0.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			int x;
			ListViewItem[] li;
			int count = listView.Items.Count;
			if (count >= 1)
			{
				string string1;
				int y, count2;
				short columnsCount = (short)listView.Items[0].SubItems.Count;
				string tempString;
				bool tryDouble = true, tryDate = true;
				int doubleErrorNumber = 0, dateErrorNumber = 0;
				// With Sorting set to None, the control keeps the order in which li is re-added
				// instead of applying its own sort.
				listView.Sorting = System.Windows.Forms.SortOrder.None;
				this.Cursor = Cursors.WaitCursor;
				tempString = "%&";
				li = new System.Windows.Forms.ListViewItem[count];
				for (y = 0; y < count; y++)
				{
					li[y] = new ListViewItem();
					li[y].Text = tempString;
					for (uint z = (uint)columnsCount; z > 0; z--)
					{
						li[y].SubItems.Add(tempString);
					}
				}
				for (y = 0; y < count; y++)
				{
					for (x = 0; x < count; x++)
					{
						string string2, string3;
						// Descending swaps which side holds the new row, so the same "< 0" test
						// inserts larger values first.
						if (ascending == true)
						{
							string1 = listView.Items[y].SubItems[indexColumn].Text;
							string3 = li[x].SubItems[indexColumn].Text;
						}
						else
						{
							string3 = listView.Items[y].SubItems[indexColumn].Text;
							string1 = li[x].SubItems[indexColumn].Text;
						}
						string2 = li[x].SubItems[indexColumn].Text;
						if (tryDouble == true)
						{
							try
							{
								// Both separators are turned into the form's decimal separator, so
								// "1,5" and "1.5" both parse. The altered strings are also used
								// for the date and text comparisons that follow.
								if (strDecimal == ".")
								{
									string1 = string1.Replace(",",".");
									string3 = string3.Replace(",",".");
								}
								if (strDecimal == ",")
								{
									string1 = string1.Replace(".",",");
									string3 = string3.Replace(".",",");
								}
								// The parse test runs only against slot 0, so each row is tested
								// once. After three failed rows, numeric comparison is dropped for
								// the rest of the sort. The date test below follows the same rule.
								if (x == 0)
									Convert.ToDouble(ascending ? string1 : string3);
							}
							catch (Exception ex)
							{
								doubleErrorNumber = doubleErrorNumber + 1;
								if (doubleErrorNumber > 2)
								{
									tryDouble = false;
								}
							}
						}
						if (tryDate == true && x == 0)
						{
							try
							{
								DateTime dateTest = Convert.ToDateTime(ascending ? string1 : string3);
							}
							catch (Exception ex)
							{
								dateErrorNumber = dateErrorNumber + 1;
								if (dateErrorNumber > 2)
								{
									tryDate = false;
								}
							}	
						}
						if (CompareStrings(string1,string3,tryDouble,tryDate) < 0 && string2 != tempString)
						{
							count2 = count - 1;
							if (count2 > x)
							{
								while (count2 > x)
								{
									CloneListViewItem(li[count2],li[count2-1]);
									count2 = count2 - 1;
								}
							}
							CloneListViewItem(li[x],listView.Items[y]);
							// Setting x past count ends the inner scan once the row is placed.
							x = count + 1;
						}
						else if (string2 == tempString)
						{
							CloneListViewItem(li[x],listView.Items[y]);
							x = count + 1;
						}
					}
				}
				listView.Items.Clear();
				for (y = 0; y < count; y++)
				{
					listView.Items.Add(li[y]);
				}
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies item2's text into item1's first Count-1 subitems; subitem 0 is the Text itself.
		/// The placeholder rows carry one more subitem than the source rows, so this copies exactly
		/// the source columns in either direction. Any exception is swallowed, which leaves a
		/// partial copy.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1,ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				for (int x = 0; x < item1.SubItems.Count-1; x++)
				{
					item1.SubItems[x].Text = item2.SubItems[x].Text;
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Numbers are tried first. If a number parse fails, dates are tried next when tryDate is set,
		/// then text.
		/// </summary>
		private short CompareStrings(string string1,string string2,bool tryDouble,bool tryDate)
		{
			if(tryDouble == true)
			{
				try
				{
					// Both values must convert under the current culture. If either fails, the
					// catch falls through to the date attempt or the text comparison.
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
					DateTime date1 = Convert.ToDateTime(string1);
					DateTime date2 = Convert.ToDateTime(string2);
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
				catch (Exception ex)
				{
				}
			}
			// Culture-sensitive comparison of the original strings. A null sorts before any text.
			return (short)System.String.Compare(string1,string2);
		}

		/// <summary>
		/// Compares as numbers or text only. SortComboBox uses this overload, so its tryDate
		/// tracking never changes the ordering.
		/// </summary>
		private short CompareStrings(string string1,string string2,bool tryDouble)
		{
			return CompareStrings(string1,string2,tryDouble,false);
		}


		/// <summary>
		/// Matches strCheck against a list of patterns separated by ';' or '|'. "%" alone matches
		/// anything, a pattern without % must match exactly, "%x%" means contains, "x%" means
		/// starts with, and "%x" means ends with. Matching is case-sensitive, and a % only in the
		/// middle never matches. Example: "abc%;%xyz" matches "abcdef" through the prefix rule. An
		/// empty (after trimming) check string or pattern list returns false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck,string strSubStrings)
		{
			if (strSubStrings.Trim() != "" && strCheck.Trim() != "")
			{
				strCheck = strCheck.Trim();
				int x, y;
				short z, strStringsCount = 1;
				int intStartPoint, intEndPoint;
				short intCheckCount;
				// The last character is not scanned, so a trailing separator adds no slot: "a;b;"
				// gives two slots.
				for (y = 0; y < strSubStrings.Length - 1; y++)
				{
					if (strSubStrings.Substring(y,1) == ";" || strSubStrings.Substring(y,1) == "|")
					{
						strStringsCount++;
					}
				}
				string[] strStrings = new string[strStringsCount];
				for (intCheckCount = 0; intCheckCount < strStrings.Length; intCheckCount++)
				{
					strStrings[intCheckCount] = "";
				}
				z = 0;
				intStartPoint = 0;
				// The appended separators make sure the final pattern is cut off and stored. The
				// loop stops as soon as every slot is filled.
				strSubStrings = strSubStrings + ";;";
				for (x = 0; x <strSubStrings.Length - 1; x++)
				{
					if (strSubStrings.Substring(x,1) == ";" || strSubStrings.Substring(x,1) == "|")
					{
						strStrings[z] = strSubStrings.Substring(intStartPoint,x-intStartPoint).Trim();
						intStartPoint = (short)(x + 1);
						z = (short)(z + 1);
						if (z == strStrings.Length)
						{
							break;
						}
					}
				}
				for (y = 0; y < strStrings.Length; y++)
				{
					if (strStrings[y] == "%")
					{
						// Accepterar allt.
						return true;
					}
					else if (strStrings[y].Replace("%","").Length > 0 && strStrings[y].Replace("%","").Length <= strCheck.Length)
					{
						if (strStrings[y].Contains("%") == false && strStrings[y] == strCheck)
						{
							// Exact match.
							return true;
						}
						else if (strStrings[y].Substring(strStrings[y].Length - 1,1) == "%" &&
							strStrings[y].Substring(0,1) == "%")
						{
							strStrings[y] = strStrings[y].Substring(1,strStrings[y].Length - 2);
							if (strCheck.Contains(strStrings[y]) == true || strCheck == strStrings[y])
							{
								// Endast substring ska kolla om det finns.
								return true;
							}
						}
						else if (strStrings[y].Substring(strStrings[y].Length - 1,1) == "%")
						{
							strStrings[y] = strStrings[y].Substring(0,strStrings[y].Length - 1);
							if (strStrings[y].Length <= strCheck.Length)
							{
								if (strCheck.Substring(0,strStrings[y].Length) == strStrings[y])
								{
									return true;
								}
							}
						}
						else if (strStrings[y].Substring(0,1) == "%")
						{
							strStrings[y] = strStrings[y].Substring(1,strStrings[y].Length - 1);
							if (strStrings[y].Length <= strCheck.Length)
							{
								if (strCheck.Substring(strCheck.Length - strStrings[y].Length,strStrings[y].Length) == strStrings[y])
								{
									return true;
								}
							}
						}
					}
				}
				return false;
			}
			else
			{
				return false;
			}
		}
	
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// With OCR turned off, the result is the fixed string "0".
			if (ocrUse == false)
			{
				return "0";
			}
			string strTempOCR = "";
			// Parts are appended in the positions 1 to 3 given by the order settings. A part with
			// any other order value is left out, and parts sharing a position appear in customer,
			// bill, organisation order.
			if (ocrCustomerNumberOrder == 1)
			{
				strTempOCR = strTempOCR + customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				strTempOCR = strTempOCR + billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				strTempOCR = strTempOCR + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				strTempOCR = strTempOCR + customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				strTempOCR = strTempOCR + billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				strTempOCR = strTempOCR + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				strTempOCR = strTempOCR + customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				strTempOCR = strTempOCR + billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				strTempOCR = strTempOCR + organisationNumber;
			}

			// Short results are padded first with as much of fillOcrNumber as fits, then with
			// zeros up to minimumOcrNumber, and finally cut to maximumOcrNumber.
			if (strTempOCR.Length < minimumOcrNumber)
			{
				short z = (short)(minimumOcrNumber - strTempOCR.Length);
				if (z > fillOcrNumber.Length)
				{
					z = (short)fillOcrNumber.Length;
				}
				strTempOCR = strTempOCR + fillOcrNumber.Substring(0,z);
			}
			if (strTempOCR.Length < minimumOcrNumber)
			{
				string strTemp = "0000000000000000000000000000000000000000";
				strTempOCR = strTempOCR + strTemp.Substring(0,minimumOcrNumber-strTempOCR.Length);
			}
			short intMaximumOCR = maximumOcrNumber;
			if (strTempOCR.Length > intMaximumOCR)
			{
				strTempOCR = strTempOCR.Substring(0,intMaximumOCR);
			}
			// The last two characters are replaced by a length digit and a Luhn digit, so the
			// total length stays the same. The length digit is the length's ones digit when the
			// length has two digits. Example: customer "123" and bill "4567" in orders 1 and 2,
			// minimum 8 and empty fill give "12345670". That becomes "1234568", and GetLuhn adds
			// "2" to give "12345682".
			string strTempOcrSize = Convert.ToString(strTempOCR.Length);
			if (strTempOcrSize.Length > 1)
			{
				strTempOcrSize = strTempOcrSize.Substring(1,1);
			}
			strTempOCR = strTempOCR.Substring(0,strTempOCR.Length - 2);
			strTempOCR = strTempOCR + strTempOcrSize;
			strTempOCR = strTempOCR + GetLuhn(strTempOCR);
			return strTempOCR;
		}

		/// <summary>
		/// Quotes and asterisks are always removed. Separators and the other characters are removed
		/// only for a bare file name, so a full path must be passed with fileName false to keep its
		/// separators.
		/// </summary>
		private string RemoveInvalidPathChar(string path,bool fileName)
		{
			path = path.Replace("'","");
			path = path.Replace("*","");

			if (fileName == true)
			{
				path = path.Replace(":","");
				path = path.Replace("\\","");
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
		/// An existing directory returns true without any dialog. Otherwise, with createPath the
		/// user is asked in the selected language, and the last branch's text is used for any
		/// unrecognised code. Answering No, or a failed CreateDirectory, returns false. Without
		/// createPath a message is shown and the result is false.
		/// </summary>
		private bool ValidPath(string path,bool createPath)
		{
			if (System.IO.Directory.Exists(path) == true)
			{
				return true;
			}
			else if (createPath == true)
			{
				string strText;
				if (selectedLanguage == "en")
				{
					strText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					strText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					strText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					strText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					strText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this,strText,GetMessageTitle(strText),MessageBoxButtons.YesNo
					,MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				try
				{
					System.IO.Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception e1)
				{
					string strText2;
					if (selectedLanguage == "en")
					{
						strText2 = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						strText2 = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						strText2 = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						strText2 = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						strText2 = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(strText2,GetMessageTitle(strText2),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			else
			{
				string strText;
				if (selectedLanguage == "en")
				{
					strText = "The path is invalid.";
				}
				else if (selectedLanguage == "no")
				{
					strText = "Filbanen er ugyldig.";
				}
				else if (selectedLanguage == "de")
				{
					strText = "Filstien er ugyldig.";
				}
				else if (selectedLanguage == "fi")
				{
					strText = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					strText = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(strText,GetMessageTitle(strText),MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
		}

		/// <summary>
		/// Creates the directory, including missing parent directories, without asking the user.
		/// Any exception returns false.
		/// </summary>
		private bool CreatePath(string path)
		{
			if (System.IO.Directory.Exists(path) == true)
			{
				return true;
			}
			try
			{
				System.IO.Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception e1)
			{
				return false;
			}
		}

		/// <summary>
		/// The same insertion sort as SortListView, run on the items' ToString text with "%&amp;"
		/// marking empty slots. The combo box is refilled with these strings, so the original item
		/// objects are replaced by their text.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			int x, y;
			short count = (short)comboBox.Items.Count;
			if (count >= 1)
			{
				string string1, string2;
				string[] strArray = new string[count];
				int count1, count2;
				string strTemp;
				bool tryDouble = true, tryDate = true;
				strTemp = "%&";
				for (count1 = 0, count2 = count; count1 < count2; count1++)
				{
					strArray[count1] = strTemp;
				}
				
				int doubleErrorNumber = 0, dateErrorNumber = 0;
				for (x = 0; x < count; x++)
				{
					for (y = 0; y < count; y++)
					{
						if (ascending == true)
						{
							string1 = comboBox.Items[x].ToString();
							string2 = strArray[y];
						}
						else
						{
							string2 = comboBox.Items[x].ToString();
							string1 = strArray[y];
						}
						if (tryDouble == true)
						{
							try
							{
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
								// The numeric parse test runs once per item. Unlike SortListView,
								// the date test here runs on every slot.
								if (y == 0)
									Convert.ToDouble(ascending ? string1 : string2);
							}
							catch (Exception ex)
							{
								doubleErrorNumber = doubleErrorNumber + 1;
								if (doubleErrorNumber > 2)
								{
									tryDouble = false;
								}
							}
						}
						if (tryDate == true)
						{
							try
							{
								DateTime dateTest = Convert.ToDateTime(string1);
							}
							catch (Exception ex)
							{
								dateErrorNumber = dateErrorNumber + 1;
								if (dateErrorNumber > 2)
								{
									tryDate = false;
								}
							}	
						}
						if (CompareStrings(string1,string2,tryDouble) < 0 && strArray[y] != strTemp)
						{
							count1 = count - 1;
							if (count1 > y)
							{
								while (count1 > y)
								{
									strArray[count1] = strArray[count1-1];
									count1 = count1 - 1;
								}
							}
							strArray[y] = comboBox.Items[x].ToString();
							count1 = count;
							y = count1 + 1;
						}
						else if (strArray[y] == strTemp)
						{
							strArray[y] = comboBox.Items[x].ToString();
							count1 = count;
							y = count1 + 1;
						}
					}
				}
				comboBox.Items.Clear();
				for (x = 0, count1 = count; x < count1; x++)
				{
					comboBox.Items.Add(strArray[x]);
				}
			}
		}

		/// <summary>
		/// Returns the number of divider characters plus one, after trimming. "" gives 1 and "a,,b"
		/// gives 3. Only single characters are compared, so a divider longer than one character
		/// never matches and the result is 1.
		/// </summary>
		private int CountWords(string phrase,string divider)
		{
			phrase= phrase.Trim();
			int x, count1, count2 = phrase.Length;
			count1 = 0;
			for (x = 0; x < count2; x++)
			{
				if (phrase.Substring(x,1) == divider)
				{
					count1 = count1 + 1;
				}
			}
			return count1 + 1;
		}

		/// <summary>
		/// Counts each space separately, so "a  b" gives 3. An empty or blank phrase gives 0.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int x, count1, count2 = phrase.Length;
			count1 = 0;
			for (x = 0; x < count2; x++)
			{
				if (phrase.Substring(x,1) == " ")
				{
					count1 = count1 + 1;
				}
			}
			return count1 + 1;
		}
	
		/// <summary>
		/// Splits the trimmed phrase at each divider and trims every part. count4 marks where the
		/// current part starts and count2 its length. Example "a, b,c" with "," gives "a","b","c".
		/// A trailing divider leaves an empty last part: "a," gives "a","". An empty phrase gives
		/// one empty string.
		/// </summary>
		private string[] GetWords(string phrase,string divider)
		{
			phrase = phrase.Trim();
			string[] array;
			int count1 = 0, count2 = 0, count3 = 0, count4;
			short stringCount = (short)CountWords(phrase,divider);
			if (stringCount == 0)
			{
				array = new string[1];
				array[0] = "";
				return array;
			}
			array = new string[stringCount];
			for (count4 = 0; count4 < array.Length; count4++)
			{
				array[count4] = "";
			}
			count2 = -1;
			count4 = 0;
			count1 = 0;
			count3 = 0;
			// Once the expected number of parts is found, the method returns. Otherwise the text
			// after the last divider is stored after the loop.
			while (count3 < phrase.Length)
			{
				count2 = count2 + 1;
				if (phrase.Substring(count3,1).Contains(divider))
				{
					if (count2 >= 0)
					{
						array[count1] = phrase.Substring(count4,count2);
						array[count1] = array[count1].Trim();
						count1 = count1 + 1;
					}
					if (count1 == CountWords(phrase,divider))
					{
						return array;
					}
					count4 = count3 + 1;
					count2 = -1;
				}
				count3 = count3 + 1;
			}
			if (phrase.Length > 0)
			{
				array[count1] = phrase.Substring(count4,count2 + 1).Trim();
			}
			return array;
		}

		/// <summary>
		/// Splits on single spaces without trimming parts. The scan starts at index 1 because the
		/// trimmed first character is never a space. A zero-length part between adjacent spaces is
		/// not stored, and Array.Resize trims the unused slots, so "a  b" gives "a","b".
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			int count1, count2 = 0, count3 = 0, count4 = 0;
			string[] array = new string[CountWords(phrase)];
			count1 = 0;
			count2 = 0;
			count4 = 0;
			count3 = 1;
			while (count3 < phrase.Length)
			{
				count1 = count1 + 1;
				if (phrase.Substring(count3,1).Contains(" "))
				{
					if (count1 != 0)
					{
						array[count4] = phrase.Substring(count2,count1);
						count4 = count4 + 1;
					}
					if (count4 == CountWords(phrase))
					{
						return array;
					}
					count2 = count3 + 1;
					count1 = -1;
				}
				count3 = count3 + 1;
			}
			array[count4] = phrase.Substring(count2,count1 + 1);
			Array.Resize(ref array, count4 + 1);
			return array;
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
				MessageBox.Show("The value of UserAccess could not be found.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return UserAccess.None;
			}
		}

	
		private int CountServerStrings(string phrase)
		{
			phrase= phrase.Trim();
			int x, count1, count2 = phrase.Length;
			count1 = 0;
			for (x = 0; x < count2; x++)
			{
				if (phrase.Substring(x,1) == ";")
				{
					count1 = count1 + 1;
				}
			}
			return count1 + 1;
		}
	
		/// <summary>
		/// Splits on ';' and trims every part. Unlike GetWords, empty parts are kept: "a;;b" gives
		/// "a","","b". A blank phrase returns an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			int count1, count2 = 0, count3 = 0, count4 = 0;
			string[] array = new string[CountServerStrings(phrase)];
			count1 = 0;
			count2 = 0;
			count4 = 0;
			count3 = 1;
			while (count3 < phrase.Length)
			{
				count1 = count1 + 1;
				if (phrase.Substring(count3,1).Contains(";"))
				{
					if (count1 >= 0)
					{
						array[count4] = phrase.Substring(count2,count1);
						array[count4] = array[count4].Trim();
						count4 = count4 + 1;
					}
					if (count4 == CountServerStrings(phrase))
					{
						return array;
					}
					count2 = count3 + 1;
					count1 = -1;
				}
				count3 = count3 + 1;
			}
			array[count4] = phrase.Substring(count2,count1 + 1).Trim();
			return array;
		}
    }
}
