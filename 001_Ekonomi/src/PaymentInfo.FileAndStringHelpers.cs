/*
 * Helper routines for the PaymentInfo form: probing and writing small binary files, building file
 * names, checking or creating directories, computing Luhn check digits and OCR payment references,
 * sorting the contents of a ListView or ComboBox in place, and splitting delimited text. Both sort
 * routines use the same insertion scheme. They fill a temporary array of placeholder slots,
 * normalise decimal separators to the form's strDecimal field, and order values through
 * CompareStrings as numbers, dates or text. CreateOCR assembles digits from the ocr settings
 * fields and ends with a GetLuhn check digit, the kind CheckLuhn accepts. The splitting methods
 * size their result arrays with the matching counting methods before filling them, and the
 * directory prompts take their text from selectedLanguage.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using System.Security;

namespace Ekonomi 
{
	public partial class PaymentInfo : Form
	{
		/// <summary>
		/// Opens the file read-only and reads one length-prefixed string with BinaryReader. It
		/// returns true only when that string is exactly "Users". A missing or unreadable file, or
		/// one too short to hold the string, ends in the catch and yields false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		private bool LoadUsersTest(string fileName)
		{
			FileStream streamTest = null;
			
			try 
			{
				streamTest = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				
				if(new BinaryReader(streamTest).ReadString() != "Users" )
				{
					streamTest.Close();

					return false;
				}
		
				streamTest.Close();
			}
			catch(Exception)
			{
				try
				{
					// When the FileStream constructor itself threw, streamTest is still null and
					// Close throws. The inner catch swallows that, so false is still returned.
					streamTest.Close();
				}
				catch(Exception)
				{
				}
				
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same probe as LoadUsersTest, except that only the first eight characters must be
		/// "Settings", so longer headers starting with it also pass. A header shorter than eight
		/// characters makes Substring throw, which the catch turns into false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		private bool LoadSettingsTest(string fileName)
		{
			FileStream streamTest = null;
			
			try 
			{	
				streamTest = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				
				if( new BinaryReader(streamTest).ReadString().Substring(0, 8) != "Settings" )
				{
					streamTest.Close();

					return false;
				}
			
				streamTest.Close();
			}
			catch(Exception)
			{
				try
				{
					streamTest.Close();
				}
				catch(Exception)
				{
				}
				
				return false;
			}

			return true;
		}

		[return: MarshalAs(UnmanagedType.I1)]
		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Recreates Ekonomi.bin in mainDirectory, truncating any earlier content. It writes two
		/// length-prefixed strings in this order: useAdvancedFileSettings as text ("True" or
		/// "False"), then fileNameFileSettings. A reader must take them back in the same order and
		/// parse the first as a bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		private bool SaveFileSettings()
		{
			FileStream streamSettingsFile = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter bw = new BinaryWriter(streamSettingsFile);
			
			try
			{
				bw.Write( useAdvancedFileSettings.ToString() );
				bw.Write( fileNameFileSettings );
			}
			catch(Exception)
			{
				// A write failure, such as a null fileNameFileSettings, which BinaryWriter
				// rejects, returns false.
				return false;
			}
			
			streamSettingsFile.Close();
			
			return true;
		}

		/// <summary>
		/// Appends extension after one dot. Dots are stripped from extension first, so ".pdf" and
		/// "pdf" give the same result. An empty fileName gives "", and an empty extension returns
		/// fileName unchanged.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.I1)] bool removeOtherExtensions)
		{
			if(string.IsNullOrEmpty(fileName) == true)
				return "";
			
			if(string.IsNullOrEmpty(extension) == true)
				return fileName;
			
			extension = extension.Replace(".", "");
			
			// With removeOtherExtensions, everything from the first dot on is cut, so "a.b.txt"
			// with "pdf" becomes "a.pdf". Without it the result is "a.b.txt.pdf".
			if(removeOtherExtensions == true)
			{
				for(int i = 0; i < fileName.Length; i++)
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
		/// Hyphens and spaces are removed, then digits are read right to left with weights 1, 2, 1,
		/// 2; a product above 9 has 9 subtracted, and the number passes when the sum ends in 0.
		/// Example: "18" gives 8·1 + 1·2 = 10, so true. A character that cannot be parsed as a
		/// digit returns false, and an empty string sums to 0 and returns true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		private bool CheckLuhn(string strValue)
		{
			int intLength;
			short shtValue;
			short shtSum = 0;
			int i;
			short shtX2 = 0;
			
			shtValue = 1;
			
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			intLength = strValue.Length;
						
			for(i = intLength; i > 0; i--)
			{
				try
				{
					shtX2 = (short)(Convert.ToInt16( strValue.Substring(i - 1, 1) ) * shtValue);
				}
				catch(Exception)
				{
					return false;
				}
				
				if(shtX2 > 9)
				{
					shtSum += (short)(shtX2 - 9);
				}
				else
				{
					shtSum += (short)(shtX2);
				}
				
				shtValue++;
				
				if(shtValue == 3)
					shtValue = 1;
			}
			
			if(Convert.ToString(shtSum).EndsWith("0") == true)
				return true;

			return false;
		}

		/// <summary>
		/// Computes the check digit to append to strValue. The rightmost digit starts at weight 2
		/// because, once the check digit is appended, it sits second from the right, where
		/// CheckLuhn doubles. Example: "123" gives 3·2 + 2·1 + 1·2 = 10, so the digit is "0" and
		/// CheckLuhn("1230") is true. A non-digit character returns "E".
		/// </summary>
		private string GetLuhn(string strValue) 
		{
			int intLength;
			short shtValue;
			short shtSum = 0;
			short shtNumber;
			int i;
			short shtX2 = 0;
			string strReturn;
			
			shtValue = 2;
			
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			
			intLength = strValue.Length;
			
			for(i = intLength; i > 0; i--)
			{
				try
				{
					shtX2 = (short)(Convert.ToInt16( strValue.Substring(i - 1, 1) ) * shtValue);
				}
				catch(Exception)
				{
					return "E";
				}
				
				if(shtX2 > 9)
				{
					shtSum += (short)(shtX2 - 9);
				}
				else
				{
					shtSum += (short)(shtX2);
				}
				
				shtValue++;
				
				if(shtValue == 3)
					shtValue = 1;
			}
			
			string strLess;
			strLess = Convert.ToString(shtSum); 
			// Only the last decimal digit of the sum matters: the check digit is 10 minus it, with
			// 10 mapped to 0. A sum of 26 gives 6, so the digit is 4.
			strReturn = strLess.Substring(strLess.Length - 1, 1);  
			
			shtNumber = (short)( 10 - Convert.ToInt16(strReturn) );
			if(shtNumber == 10)
				shtNumber = 0;
			
			return Convert.ToString(shtNumber);
		}

		/// <summary>
		/// Rebuilds listView sorted by column indexColumn through an insertion sort into listTemp,
		/// whose slots start as placeholders holding key. Each row is compared with the filled
		/// slots from the front. It goes in before the first slot it should precede, shifting later
		/// slots right, or into the first slot still holding key; filled slots stay contiguous, so
		/// that placeholder marks the end. Equal texts never pass each other, so equal rows keep
		/// their order. The work grows with the square of the row count.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.I1)] bool ascending)
		{
			int i;
			int q;
			int p;
			int j = listView.Items.Count;
			bool tryDoubleConvert = true;
			bool tryDateConvert = true;
			short shtSubColumns;
			
			
			if(j >= 1)
			{
				shtSubColumns = (short)(listView.Items[0].SubItems.Count);
				
				tryDoubleConvert = true;
				tryDateConvert = true;
				
				// Automatic sorting is switched off so the control does not reorder the rows as
				// they are added back at the end.
				listView.Sorting = SortOrder.None;
				
				this.Cursor = Cursors.WaitCursor;
				
				ListViewItem[] listTemp;
				string key = "%&";
				int iTiDoubleMsg = 0;
				int iTiDateMsg = 0;
				int k;
				
				// Placeholders carry key in Text and in shtSubColumns added sub-items, so a slot
				// reads as empty in any column; the column count is taken from the first row.
				listTemp = new ListViewItem[j];
				for(k = 0; k < j; k++)
				{
					listTemp[k] = new ListViewItem();
					listTemp[k].Text = key;
					
					for(int n = 0; n < shtSubColumns; n++)
						listTemp[k].SubItems.Add(key);	
				}
				
				// In ascending order the source text is the left operand, so the row lands before
				// the first slot greater than it. Descending swaps the operands, so it lands
				// before the first smaller slot.
				for(q = 0; q < j; q++)
				{
					for(i = 0; i < j; i++)
					{
						string strMain;
						string strComp;
						
						
						if(ascending == true)
						{
							strMain = listView.Items[q].SubItems[indexColumn].Text;
							strComp = listTemp[i].SubItems[indexColumn].Text;
						}
						else
						{
							strComp = listView.Items[q].SubItems[indexColumn].Text;
							strMain = listTemp[i].SubItems[indexColumn].Text;
						}
						
						string strTempMain;
						strTempMain = listTemp[i].SubItems[indexColumn].Text;
						
						// Numbers are probed only at i == 0, on whichever operand holds the source
						// text, so once per row; dates likewise. After the third failed parse of a
						// type its flag goes off for the rest of the sort and CompareStrings stops
						// trying that type, so up to two unparsable rows are tolerated.
						if(tryDoubleConvert == true)
						{
							try
							{
// The separator is normalised to strDecimal before parsing. Because strMain and strComp are changed, the
// comparison below sees the normalised texts.
if(strDecimal == ".") { strMain = strMain.Replace(",", "."); strComp = strComp.Replace(",", "."); }
if(strDecimal == ",") { strMain = strMain.Replace(".", ","); strComp = strComp.Replace(".", ","); }
if(i == 0) Convert.ToDouble(ascending ? strMain : strComp);
							}
							catch(Exception)
							{
								iTiDoubleMsg++;
								
								tryDoubleConvert = iTiDoubleMsg <= 2 ? tryDoubleConvert : false;
							}
						}
						
						if(tryDateConvert == true && i == 0)
						{
							try
							{
								DateTime dateTry = Convert.ToDateTime(ascending ? strMain : strComp);
							}
							catch(Exception)
							{
								iTiDateMsg++;
								
								tryDateConvert = iTiDateMsg <= 2 ? tryDateConvert : false;
							}
						}
						
						// Setting i to j + 1 ends the inner scan once the row has been placed.
						if(CompareStrings(strMain, strComp, tryDoubleConvert, tryDateConvert) < 0 && strTempMain != key)
						{
							// Shifting runs from the end backwards so no slot is overwritten
							// before being copied. The dropped last slot is always still a
							// placeholder, because at most j − 1 rows have been placed so far.
							for(int o = j - 1; o > i; o--) { CloneListViewItem(listTemp[o], listTemp[o - 1]); }
							
							CloneListViewItem(listTemp[i], listView.Items[q]);
							
							i = j + 1;
						}
						else if(strTempMain == key)
						{
							CloneListViewItem(listTemp[i], listView.Items[q]);
							
							i = j + 1;
						}
					}
				}
				
				// The list is refilled with the new items, which carry only the copied texts.
				listView.Items.Clear();
				
				for(p = 0; p < j; p++)
				{
					listView.Items.Add(listTemp[p]);
				}
				
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies Text and the first item1.SubItems.Count − 1 sub-item texts from item2 into item1.
		/// If item2 has fewer sub-items, the indexer throws and copying stops silently, leaving
		/// later sub-items unchanged.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				
				for(int i = 0; i < (item1.SubItems.Count - 1); i++)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Returns &lt;0, 0 or &gt;0. Number comparison is tried first. If a number parse fails, dates
		/// are tried next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.I1)] bool tryDouble, [MarshalAs(UnmanagedType.I1)] bool tryDate)
		{
			double dbl1;
			DateTime date1;
			DateTime date2;
			
			// Both strings must parse for a type to be used; otherwise the next type is tried.
			// Example: "10" against "9" returns 1 here, while string.Compare alone would put "10"
			// first.
			if(tryDouble == true)
			{
				try
				{
					double dbl2;
					
					dbl1 = Convert.ToDouble(string1);
					dbl2 = Convert.ToDouble(string2);
					
					if(dbl1 < dbl2)
						return -1;
					else if(dbl1 > dbl2)
						return 1;
					else
						return 0;
					
				}
				catch(Exception)
				{
				}
			}
			
			if(tryDate == true)
			{
				try
				{
					date1 = Convert.ToDateTime(string1);
					date2 = Convert.ToDateTime(string2);
					
					if(date1 < date2)
						return -1;
					else if(date1 > date2)
						return 1;
					else
						return 0;
				}
				catch(Exception)
				{	
				}
			}
			
			
			// The culture-aware string.Compare result is narrowed to short; the callers here only
			// test whether it is below zero.
			return (short)(string.Compare(string1, string2));
		}

		/// <summary>
		/// Same comparison without the date step: numbers when tryDouble is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.I1)] bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Matches strCheck against patterns separated by ";" or "|". "%" alone matches anything.
		/// Otherwise a trailing % means prefix, a leading % means suffix, % at both ends means
		/// contains, and no % means exact, case-sensitive equality. Example: "Oslo" against
		/// "Ber%;%lo" is true through the suffix "lo". A blank strCheck or pattern list gives
		/// false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if(string.IsNullOrEmpty(strSubStrings.Trim()) == true || string.IsNullOrEmpty(strCheck.Trim()) == true) 
			{
				return false;
			}
			
			strCheck = strCheck.Trim();
			
			int shtNrSplitters = 1;
			
			// Separators are counted only up to the second-to-last character, so a trailing
			// separator adds no slot.
			for(int i = 0; i < (strSubStrings.Length - 1); i++)
			{
				if(strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
				{
					shtNrSplitters++;
				}
			}
			
			string[] substrings;
			short shtPos = 0;
			short shtStart = 0;
			
			substrings = new string[shtNrSplitters];
			
			for(int i2 = 0; i2 < substrings.Length; i2++) { substrings[i2] = ""; }
			
			// Terminate the last substring
			strSubStrings += ";;";
			
			// Example: "AB%;%CD" has one separator and so two slots, and "AB%;%CD;;" yields "AB%"
			// and "%CD". The break stops once every slot is filled, so the extra separators are
			// ignored.
			for(int i = 0; i < (strSubStrings.Length - 1); i++)
			{
				if(strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
				{
					substrings[shtPos] = strSubStrings.Substring(shtStart, i - shtStart).Trim();
	
					shtStart = (short)(i + 1);
					shtPos++;
					
					if(shtPos == substrings.Length) break;
				}
			}
			
			for(int j = 0; j < substrings.Length; j++)
			{
				if(substrings[j] == "%")
					return true;
				
				// Patterns whose text without % is empty or longer than strCheck are skipped. A %
				// standing only between other characters fits none of the branches below and does
				// not match.
				if((substrings[j].Replace("%", "")).Length > 0 && (substrings[j].Replace("%", "")).Length <= strCheck.Length)
				{
					if(substrings[j].Contains("%") == false && 
					   substrings[j] == strCheck)
					{
						return true;
					}
					else if(substrings[j].Substring(substrings[j].Length - 1, 1) == "%" &&
					   substrings[j].Substring(0, 1) == "%")
					{
						// Both % signs are cut off and containment is tested, so "%sl%" matches
						// "Oslo".
						substrings[j] = substrings[j].Substring(1, substrings[j].Length - 2);
						
						if(strCheck.Contains(substrings[j]) || strCheck == substrings[j])
						{
							return true;
						}
						
					}
					else if(substrings[j].Substring(substrings[j].Length - 1, 1) == "%")
					{
						substrings[j] = substrings[j].Substring(0, substrings[j].Length - 1);
						
						if(substrings[j].Length <= strCheck.Length)
						{	
							string thisTemp = substrings[j];
							
							if(strCheck.Substring(0, thisTemp.Length) == thisTemp)
							{
								return true;
							}
						}
						
					}
					else if(substrings[j].Substring(0, 1) == "%")
					{
						substrings[j] = substrings[j].Substring(1, substrings[j].Length - 1);
						
						if(substrings[j].Length <= strCheck.Length)
						{
							string thisTemp = substrings[j];
							
							if(strCheck.Substring(strCheck.Length - substrings[j].Length, thisTemp.Length) == thisTemp)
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
		/// Builds a payment reference from the three numbers; when ocrUse is false it returns "0".
		/// Parts are joined in positions 1, 2 and 3 as set by the three order fields. A part with
		/// any other order value is left out, and parts sharing a position follow in the order
		/// customer, bill, organisation.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if(ocrUse == false) return "0";
			
			string tempNumber = "";
			
			if(ocrCustomerNumberOrder == 1)
				tempNumber += customerNumber;
			
			if(ocrBillNumberOrder == 1)
				tempNumber += billNumber;
			
			if(ocrOrganisationNumberOrder == 1)
				tempNumber += organisationNumber;
			
			if(ocrCustomerNumberOrder == 2)
				tempNumber += customerNumber;
			
			if(ocrBillNumberOrder == 2)
				tempNumber += billNumber;
			
			if(ocrOrganisationNumberOrder == 2)
				tempNumber += organisationNumber;
			
			if(ocrCustomerNumberOrder == 3)
				tempNumber += customerNumber;
			
			if(ocrBillNumberOrder == 3)
				tempNumber += billNumber;
			
			if(ocrOrganisationNumberOrder == 3)
				tempNumber += organisationNumber;
			
			// Short results are padded from the start of fillOcrNumber and, if that string is too
			// short, with zeros up to minimumOcrNumber. Anything beyond maximumOcrNumber is then
			// cut off.
			if(tempNumber.Length < minimumOcrNumber)
			{
				short howManyToFill;
				
				howManyToFill = (short)(minimumOcrNumber - tempNumber.Length);
				
				if(howManyToFill > fillOcrNumber.Length)
					howManyToFill = (short)fillOcrNumber.Length;
				
				tempNumber += fillOcrNumber.Substring(0, howManyToFill);
			}
			
			if(tempNumber.Length < minimumOcrNumber)
			{
				string tempStr = "0000000000000000000000000000000000000000";
				
				tempNumber += tempStr.Substring(0, minimumOcrNumber - tempNumber.Length);
			}
			
			short shtMax;
			shtMax = maximumOcrNumber;
			
			if(tempNumber.Length > shtMax)
			{
				tempNumber = tempNumber.Substring(0, shtMax);
			}
			
			// Uses the length before the last two characters are replaced. One length digit and
			// one check digit take their place, so the final reference has exactly this length.
			// For a two-digit length the second character is kept, so 12 gives "2".
			string totalLengthStr = Convert.ToString(tempNumber.Length);
			
			if(totalLengthStr.Length > 1) totalLengthStr = totalLengthStr.Substring(1, 1);
			
			// Bytt ut OCR-kontroll med total lengde
			tempNumber = tempNumber.Substring(0, tempNumber.Length - 2);
			tempNumber += totalLengthStr;
			
			// Example: parts "123" and "4567", with no padding or cut, give "1234567", length 7.
			// Dropping two characters and adding "7" gives "123457", whose Luhn digit is 4 (sum
			// 26), so the result is "1234574". tempNumber needs at least two characters before the
			// cut.
			return (tempNumber + GetLuhn(tempNumber));
		}

		/// <summary>
		/// Strips ' and * from any path. With fileName set it also removes : \ / ? " &lt; &gt; |,
		/// so "a:b/c?.txt" becomes "abc.txt". Without it, separators and the drive colon stay so a
		/// full path survives.
		/// </summary>
		private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.I1)] bool fileName)
		{
			// Remove characters that is not allowed from the path

			path = path.Replace("'", "");
			path = path.Replace("*", "");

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
		/// An existing directory returns true. Otherwise, with createPath set, the user is asked
		/// whether to create it, and true comes only after a successful CreateDirectory; a refusal
		/// or a failure returns false. Without createPath an error is shown and false returned.
		/// Texts are picked by selectedLanguage, and any unmatched code falls to the last branch.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		private bool ValidPath(string path, [MarshalAs(UnmanagedType.I1)] bool createPath)
		{
			string strMessage;
			
			if(System.IO.Directory.Exists(path) == true)
				return true;
			
			if(createPath == true)
			{
				if(selectedLanguage == "en")
					strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				else if(selectedLanguage == "no")
					strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				else if(selectedLanguage == "de")
					strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				else if(selectedLanguage == "fi")
					strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				else
					strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				
				if ( MessageBox.Show(this, strMessage,
                GetMessageTitle(strMessage),  
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return false;
				}
				
				try
				{
					System.IO.Directory.CreateDirectory(path);
				}
				catch(Exception)
				{
					if(selectedLanguage == "en")
						strMessage = "Could not create directory.";
					else if(selectedLanguage == "no")
						strMessage = "Kunne ikke opprette mappen.";
					else if(selectedLanguage == "de")
						strMessage = "Kunne ikke oprette mappe.";
					else if(selectedLanguage == "fi")
						strMessage = "Hakemistoa ei voitu luoda.";
					else
						strMessage = "Kunde inte skapa katalogen.";
					
					MessageBox.Show(strMessage,
					GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					
					return false;
				}

				return true;
			}
			else
			{
				if(selectedLanguage == "en")
					strMessage = "The path is invalid.";
				else if(selectedLanguage == "no")
					strMessage = "Filbanen er ugyldig.";
				else if(selectedLanguage == "de")
					strMessage = "Filstien er ugyldig.";
				else if(selectedLanguage == "fi")
					strMessage = "Hakemistoa ei voitu luoda.";
				else
					strMessage = "Sökvägen är ogiltig.";
				
				MessageBox.Show(strMessage,
				GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				
				return false;
			}
		}

		/// <summary>
		/// Works like ValidPath with createPath, but without dialogs: an existing directory or a
		/// successful CreateDirectory gives true, and any exception gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		private bool CreatePath(string path)
		{
			if(System.IO.Directory.Exists(path) == true)
				return true;
			
			try
			{
				System.IO.Directory.CreateDirectory(path);
			}
			catch(Exception)
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Sorts comboBox with the same slot-and-shift insertion as SortListView, working on the
		/// items' ToString texts in strTemp, so the box ends up holding strings only. Ordering uses
		/// the three-argument CompareStrings: values compare as numbers while that flag holds and
		/// as text otherwise.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.I1)] bool ascending)
		{
			short j = (short)comboBox.Items.Count;
			
			if(j >= 1)
			{
				string[] strTemp;
				string key = "%&";
				int iTiDoubleMsg = 0;
				int iTiDateMsg = 0;
				int i;
				int k;
				bool tryDoubleConvert = true;
				bool tryDateConvert = true;
				
				strTemp = new string[j];
				
				for(k = 0; k < j; k++)
				{
					strTemp[k] = key;
				}
				
				for(int l = 0; l < j; l++)
				{
					for(i = 0; i < j; i++)
					{
						string strMain;
						string strComp;
						string strTempMain;
						
						// In descending order the slot text is the left operand, so strMain and
						// strTempMain both hold it and the item goes before the first smaller
						// slot.
						if(ascending == true)
						{
							strMain = comboBox.Items[l].ToString();
							strComp = strTemp[i];
							strTempMain = strComp;
						}
						else
						{
							strComp = comboBox.Items[l].ToString();
							strTempMain = strTemp[i];
							strMain = strTempMain;
						}
						
						if(tryDoubleConvert == true)
						{
							try
							{
if(strDecimal == ".") { strMain = strMain.Replace(",", "."); strComp = strComp.Replace(",", "."); }
if(strDecimal == ",") { strMain = strMain.Replace(".", ","); strComp = strComp.Replace(".", ","); }
if(i == 0) Convert.ToDouble(ascending ? strMain : strComp);
							}
							catch(Exception)
							{
								iTiDoubleMsg++;
								
								tryDoubleConvert = iTiDoubleMsg <= 2 ? tryDoubleConvert : false;
							}
						}
						
						if(tryDateConvert == true)
						{
							try
							{
								DateTime dateTry = Convert.ToDateTime(strMain);
							}
							catch(Exception)
							{
								iTiDateMsg++;
								
								tryDateConvert = iTiDateMsg <= 2 ? tryDateConvert : false;
							}
						}
						
						if(CompareStrings(strMain, strComp, tryDoubleConvert) < 0 && strTempMain != key)
						{
							// Shifts from the end, as in SortListView; the last slot is still key
							// while items remain to be placed.
							for(int o = j - 1; o > i; o--) { strTemp[o] = strTemp[o - 1]; }
							
							strTemp[i] = comboBox.Items[l].ToString();
							
							i = j + 1;
						}
						else if(strTempMain == key)
						{
							strTemp[i] = comboBox.Items[l].ToString();
							
							i = j + 1;
						}
					}
				}
				
				comboBox.Items.Clear();
				
				for(int p = 0; p < j; p++)
				{
					comboBox.Items.Add(strTemp[p]);
				}
			}
		}

		/// <summary>
		/// Counts occurrences of divider in the trimmed phrase and adds one, so "a;b;;c" with ";"
		/// gives 4 and an empty phrase gives 1. Each single character is compared with divider, so
		/// only a one-character divider can match.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			
			int svar = 0;
			int i;
			
			int length = phrase.Length;
			
			for(i = 0; i < length; i++)
			{
				if(phrase.Substring(i, 1) == divider)
					svar++;
			}
			
			return (svar + 1);
		}

		/// <summary>
		/// Counts spaces plus one, with a blank phrase giving 0. Each space counts, so "a  b" gives
		/// 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			
			if(phrase == "") return 0;
			
			int svar = 0;
			int i;
			
			int length = phrase.Length;
			
			for(i = 0; i < length; i++)
			{
				if(phrase.Substring(i, 1) == " ")
					svar++;
			}
			
			return (svar + 1);
		}

		/// <summary>
		/// Splits the trimmed phrase at divider into CountWords(phrase, divider) trimmed pieces,
		/// keeping empty ones: "a; b;;c" gives "a", "b", "", "c". i2 counts the characters since
		/// start, so at a divider Substring(start, i2) is exactly the piece before it.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			
			short j = (short)CountWords(phrase, divider);
			
			if(j == 0)
			{
				string[] val = new string[1];
				
				val[0] = "";
				
				return val;
			}
			
			string[] val2 = new string[j];
			
			for(int k = 0; k < val2.Length; k++) { val2[k] = ""; }
			
			int i2 = -1;
			int start = 0;
			int result = 0;
			int length = 0;
			
			while(length < phrase.Length)
			{
				i2++;
				
				if(phrase.Substring(length, 1).Contains(divider) == true)
				{
					if(i2 >= 0)
					{
						val2[result] = phrase.Substring(start, i2);
						val2[result] = val2[result].Trim();
						
						result++;
					}
					
					if(result == CountWords(phrase, divider)) return val2;
					
					start = length + 1;
					
					i2 = -1;
				}
				
				length++;
			}
			
			// Stores the text after the last divider. A trailing divider leaves an empty last
			// piece, and an empty phrase yields a single "" entry.
			if(phrase.Length > 0)
				val2[result] = phrase.Substring(start, (i2 + 1)).Trim();
			
			return val2;
		}

		/// <summary>
		/// Splits the trimmed phrase at spaces, skipping empty words, so "a  b" gives "a" and "b".
		/// Index 0 cannot be a space after Trim, so the scan starts at 1 with i2 already counting
		/// that character. A blank phrase gives an empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			
			if(phrase == "") return new string[0];
			
			string[] val2 = new string[CountWords(phrase)];
			
			int i2 = 0;
			int start = 0;
			int result = 0;
			int length = 1;
			
			while(length < phrase.Length)
			{
				i2++;
				
				if(phrase.Substring(length, 1).Contains(" ") == true)
				{
					// Skips an empty word where spaces follow each other. The array was still
					// sized for it, so it is cut to the words stored at the end.
					if(i2 != 0)
					{
						val2[result] = phrase.Substring(start, i2);
						
						result++;
					}
					
					if(result == CountWords(phrase)) return val2;
					
					start = length + 1;
					
					i2 = -1;
				}
				
				length++;
			}
			
			// The last word runs from start to the end, and i2 + 1 is its length. Example: "ab cd"
			// ends with start 3 and i2 1, giving "cd".
			val2[result] = phrase.Substring(start, i2 + 1);
			Array.Resize(ref val2, result + 1);
			
			return val2;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
		/// returns None.
		/// </summary>
		private UserAccess ConvertToUserAccess(short i)
		{
			if(i == 0)
				return UserAccess.None;
			else if(i == 1)
				return UserAccess.Limited;
			else if(i == 2)
				return UserAccess.Full;
			
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return UserAccess.None;
		}

		/// <summary>
		/// Counts ";" plus one. A blank phrase gives 1, but GetServerStringArray returns before
		/// using the count in that case.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			
			int svar = 0;
			int i;
			int length = phrase.Length;
			
			for(i = 0; i < length; i++)
			{
				if(phrase.Substring(i, 1) == ";")
					svar++;
			}
			
			return (svar + 1);
		}

		/// <summary>
		/// Splits the trimmed phrase at ";" into trimmed entries, keeping empty ones, so "a;;b"
		/// gives "a", "", "b" and a trailing ";" adds a last "". The scan starts at index 1 with i2
		/// counting index 0, as in GetWords(string). A blank phrase gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			
			if(phrase.Trim() == "") return new string[0];
			
			string[] val2 = new string[CountServerStrings(phrase)];
			
			int i2 = 0;
			int start = 0;
			int result = 0;
			int length = 1;
			
			while(length < phrase.Length)
			{
				i2++;
				
				if(phrase.Substring(length, 1).Contains(";") == true)
				{
					if(i2 >= 0)
					{
						val2[result] = phrase.Substring(start, i2);
						val2[result] = val2[result].Trim();
						
						result++;
					}
					
					if(result == CountServerStrings(phrase)) return val2;
					
					start = length + 1;
					
					i2 = -1;
				}
				
				length++;
			}
			
			val2[result] = phrase.Substring(start, (i2 + 1)).Trim();
			
			return val2;
		}
	}
}
