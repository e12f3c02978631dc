/*
 * Supports the Verification form with small helpers. They read and write binary files, tidy file
 * names and paths, compute and verify Luhn check digits, build OCR payment references, sort
 * ListView and ComboBox contents, match text against wildcard patterns and split strings into
 * words. CreateOCR assembles digits from the form's OCR settings and finishes with GetLuhn, whose
 * weighting matches what CheckLuhn expects, so a generated reference passes the check.
 * SortListView and SortComboBox share one insertion scheme and pass each pair of values to
 * CompareStrings, which picks number, date or text order. The helpers read form fields such as
 * mainDirectory, strDecimal and selectedLanguage.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Runtime.InteropServices;

namespace Ekonomi
{
	public partial class Verification : Form
	{
		//---------------------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName) 
		{
			// The stream is declared outside the try so the catch can close it. When the open
			// itself fails the stream is still null, the Close in the catch throws, and the inner
			// catch swallows that.
			FileStream fileStream = null;

			try 
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);

				// ReadString reads a length-prefixed string from the start of the file, and the
				// file counts only if that first string is exactly "Users". A file too short for
				// the prefix or the string throws and ends up as false.
				if (binaryReader.ReadString() == "Users") 
				{
					fileStream.Close();
					return true;
				} 
				else 
				{
					fileStream.Close();
					return false;
				}
			} 
			catch (Exception) 
			{
				try 
				{
					fileStream.Close();
				} 
				catch (Exception) {}

				return false;
			}
		}
		//---------------------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName) 
		{
			FileStream fileStream = null;

			try 
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);

				// Unlike the users test, this is a prefix match: the first stored string only has
				// to begin with "Settings". A first string shorter than eight characters makes
				// Substring throw, which the catch turns into false.
				if (binaryReader.ReadString().Substring(0, 8) == "Settings") 
				{
                    fileStream.Close();
					return true;
				}
                else 
				{
					fileStream.Close();
					return false;
				}
			} 
			catch (Exception) 
			{
				try 
				{
					fileStream.Close();
				} 
				catch (Exception) {}

				return false;
			}
		}
		//---------------------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadFileSettings()
		{
            // Always reports success; nothing is read here.
            return true;
		}
		//---------------------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			// FileMode.Create replaces any existing Ekonomi.bin. The stream is opened outside the
			// try, so a failure to open reaches the caller as an exception rather than as a false
			// result.
			FileStream fileStream	= new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);

			try 
			{
				// The flag is written first as its text form ("True" or "False"), then the file
				// name, each as a length-prefixed string; anything reading the file has to take
				// them back in this order.
				binaryWriter.Write(useAdvancedFileSettings.ToString());
				binaryWriter.Write(fileNameFileSettings);
			} 
			catch (Exception) 
			{
				return false;
			}

			fileStream.Close();

			return true;
		}
		//---------------------------------------------------------------------------------------------------
		private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)]bool removeOtherExtensions)
		{
			int i;

			// An empty file name gives an empty string, and an empty extension returns the name
			// unchanged.
			if (string.IsNullOrEmpty(fileName))
				return "";

			if (string.IsNullOrEmpty(extension))
				return fileName;

			// Dots are stripped from the extension so ".pdf" and "pdf" both end up behind exactly
			// one dot.
			extension = extension.Replace(".", "");

			if (removeOtherExtensions == true)
			{
				// Everything from the first dot on is dropped. For example "report.old.txt" with
				// "pdf" becomes "report.pdf", while with removeOtherExtensions false it becomes
				// "report.old.txt.pdf".
				for (i = 0; i < fileName.Length; i++)
				{
					if (fileName.Substring(i, 1) == ".")
					{
						fileName = fileName.Substring(0, i);
						break;
					}
				}
			}

			fileName += "." + extension;

			return fileName;
		}
		//---------------------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			int i;
			int len			= strValue.Length;
			short Mult		= 1;
			short Luhn		= 0;
			short Validate	= 0;

			// Dashes and spaces are removed so grouped input such as "1234-5678" is checked on its
			// digits only; len is recomputed afterwards for the shortened string.
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			len = strValue.Length;

			// The loop walks from the rightmost digit with weights 1, 2, 1, 2 and so on, so the
			// check digit itself gets weight 1. A weighted product above 9 contributes its digit
			// sum; for example 8*2=16 adds 7. Any character that isn't a digit makes
			// Convert.ToInt16 throw, and the method returns false.
			for (i = len; i > 0; i--)
			{
				try
				{
					Validate = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * Mult);
				}
				catch (Exception)
				{
					return false;
				}

				if (Validate > 9)
				{
					Luhn = (short)(Luhn + Validate - 9);
				} 
				else 
				{
					Luhn = (short)(Validate + Luhn);
				}


				Mult = (short)(Mult + 1);
				if (Mult == 3)
					Mult = 1;
			}

			// The number is valid when the weighted sum is a multiple of ten. For example "18":
			// 8*1=8 plus 1*2=2 gives 10, so it passes. A string with no digits left sums to 0 and
			// also passes.
			return Convert.ToString(Luhn).EndsWith("0");
		}
		//---------------------------------------------------------------------------------------------------
		private string GetLuhn(string strValue)
		{
			int i;

			int len			= strValue.Length;
			// Weighting starts at 2 because the digit returned here will be appended on the right
			// and take weight 1, which shifts every existing digit one place.
			short Mult		= 2;
			short Luhn		= 0;

			short Validate	= 0;
			string strEnd;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			len = strValue.Length;

			for (i = len; i > 0; i--)
			{
				try
				{
					Validate = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * Mult);
				}
				catch (Exception)
				{
					// A non-digit character yields "E" instead of a check digit.
					return "E";
				}

				if (Validate > 9) 
				{
					Luhn = (short)(Luhn + Validate - 9);
				} 
				else 
				{
					Luhn = (short)(Validate + Luhn);
				}

				Mult = (short)(Mult + 1);
				if (Mult == 3)
					Mult = 1;
			}

			// The check digit is ten minus the last digit of the sum, with 10 mapped to 0. For
			// example "1": 1*2=2, so the result is "8", and "18" passes CheckLuhn.
			strEnd = Convert.ToString(Luhn);
			strEnd = strEnd.Substring(strEnd.Length - 1, 1);

			Validate = (short)(10 - Convert.ToInt16(strEnd));
			if (Validate == 10)
				Validate = 0;

			return Convert.ToString(Validate);
		}
		//---------------------------------------------------------------------------------------------------
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)]bool ascending)
		{
			int i, j;
			int len;
			ListViewItem[] tmpItem;
			len = listView.Items.Count;

			if (len >= 1)
			{
				string strTmp;
				short _i, _j, lenColumn;
				int k, l;
				string charSort;
				bool tryDouble	= true;
				bool tryDate	= true;
				int s_double	= 0;
				int s_date		= 0;
				string strTmp2;
				string strTmp3;

				// The sub-item count of the first row sets how many cells every temporary row
				// gets.
				lenColumn				= (short)listView.Items[0].SubItems.Count;
				// Turning off the control's own sorting keeps it from reordering the rows when
				// they are added back.
				listView.Sorting		= System.Windows.Forms.SortOrder.None;

				this.Cursor = Cursors.WaitCursor;

				// "%&" marks an empty slot in tmpItem. Slots are filled from the left, so the
				// occupied slots always form a sorted prefix followed by empty ones.
				charSort				= "%&";
				tmpItem					= new ListViewItem[len];

				for (k = 0; k < len; k++)
				{
					tmpItem[k]			= new ListViewItem();
					tmpItem[k].Text		= charSort;

					for (l = 0; l < lenColumn; l++)
					{
						tmpItem[k].SubItems.Add(charSort);
					}
				}

				// This is an insertion sort. Each source row _i is compared with the occupied
				// slots from the left and goes into the first slot it belongs before, after later
				// slots shift one place right. If it belongs after all of them, it takes the first
				// empty slot. Example ascending 3, 1, 2: [3], then 1 goes before 3 giving [1, 3],
				// then 2 goes before 3 giving [1, 2, 3].
				for (_i = 0; _i < len; _i++)
				{
					for (_j = 0; _j < len; _j++)
					{
						// Swapping the operands flips the test: ascending places the row before a
						// slot holding a larger value, descending before a slot holding a smaller
						// one. strTmp2 keeps the raw slot text for the empty-slot test.
						if (ascending == true)
						{
							strTmp = listView.Items[_i].SubItems[indexColumn].Text;
							strTmp3 = tmpItem[_j].SubItems[indexColumn].Text;
						}
						else
						{
							strTmp3 = listView.Items[_i].SubItems[indexColumn].Text;
							strTmp = tmpItem[_j].SubItems[indexColumn].Text;
						}

						strTmp2 = tmpItem[_j].SubItems[indexColumn].Text;

						if (tryDouble == true)
						{
							try
							{
                                // Both separators are mapped to the configured decimal sign so
                                // "1,5" and "1.5" parse alike. The probed value and the value
                                // compared against are both rewritten.
                                if (strDecimal == ".") { strTmp = strTmp.Replace(",", "."); strTmp3 = strTmp3.Replace(",", "."); }
                                if (strDecimal == ",") { strTmp = strTmp.Replace(".", ","); strTmp3 = strTmp3.Replace(".", ","); }

                                // Only the first pass over the slots probes the row's own value.
                                // After three rows fail to parse as numbers, tryDouble stays false
                                // for the rest of the sort, and later rows are compared by date or
                                // text.
                                if (_j == 0)
                                    Convert.ToDouble(ascending ? strTmp : strTmp3);
							}
							catch (Exception)
							{
								s_double++;

								if (s_double > 2)
									tryDouble = false;
							}
						}

						// Date detection follows the same rule: after three rows fail to parse as
						// dates, it is switched off for the remaining rows.
						if (tryDate == true && _j == 0)
						{
							try
							{
								DateTime d = Convert.ToDateTime(ascending ? strTmp : strTmp3);
							}
							catch (Exception)
							{
								s_date++;

								if (s_date > 2)
									tryDate = false;
							}
						}

						// A row goes before an occupied slot only when it compares lower, while an
						// empty slot takes it unconditionally. Setting _j past len ends the inner
						// loop once the row is placed.
						if ((CompareStrings(strTmp, strTmp3, tryDouble, tryDate) < 0) && (strTmp2 != charSort))
						{
							for (i = len - 1; i > _j; i--)
							{
								CloneListViewItem(tmpItem[i], tmpItem[i - 1]);
							}

							// The row's texts are copied into the temporary slot, and the
							// temporary rows are what get added back after the control is cleared.
							CloneListViewItem(tmpItem[_j], listView.Items[_i]);
							_j = (short)(len + 1);
						}
						else if (strTmp2 == charSort)
						{
							CloneListViewItem(tmpItem[_j], listView.Items[_i]);
							_j = (short)(len + 1);
						}
					}
				}

				// The control is emptied and refilled from the sorted temporary rows, in slot
				// order.
				listView.Items.Clear();

				for (j = 0; j < len; j++)
				{
					listView.Items.Add(tmpItem[j]);
				}

				this.Cursor = Cursors.Default;
			}
		}
		//---------------------------------------------------------------------------------------------------
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			// Copies item2's text and sub-item texts into item1 by index, up to one less than
			// item1's sub-item count. Any exception, such as item2 having fewer sub-items, is
			// swallowed and leaves a partial copy.
			try
			{
				int i;
				item1.Text = item2.Text;

				for (i = 0; i < item1.SubItems.Count - 1; i++)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch (Exception) {}
		}
		//---------------------------------------------------------------------------------------------------
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)]bool tryDouble, [MarshalAs(UnmanagedType.U1)]bool tryDate)
		{
			// If a number parse fails, dates are tried next when tryDate is set, then text. Values that fail
			// to parse fall back to the culture-aware string comparison below.
			if (tryDouble == true)
			{
				// Both strings must parse for the numeric result to count; if either fails, the
				// empty catch lets control fall through to the next stage. Numbers and dates give
				// exactly -1, 0 or 1.
				try
				{
					double val = Convert.ToDouble(string1);
					double val2 = Convert.ToDouble(string2);

					if (val < val2)
						return -1;

					if (val > val2)
						return 1;

					return 0;
				}
				catch (Exception) {}
			}
			if (tryDate == true)
			{
				try
				{
					DateTime val = Convert.ToDateTime(string1);
					DateTime val2 = Convert.ToDateTime(string2);

					if (val < val2)
						return -1;

					if (val > val2)
						return 1;

					return 0;
				}
				catch (Exception) {}
			}

			// string.Compare uses the current culture, and the callers only test the sign of its
			// result.
			return (short)string.Compare(string1, string2);
		}
		//---------------------------------------------------------------------------------------------------
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)]bool tryDouble)
		{
			// Passing false for tryDate leaves number and text as the only orders.
			return this.CompareStrings(string1, string2, tryDouble, false);
		}
		//---------------------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			// Blank check text or a blank pattern list means no match.
			if ((string.IsNullOrEmpty(strSubStrings.Trim()) == false) && (string.IsNullOrEmpty(strCheck.Trim()) == false))
			{
				strCheck = strCheck.Trim();

				int i;
				int _i;
				int _ii;
				short lenArray = 1;
				short j = 0, j_ = 0;
				string[] strArray;

				// Counts separators (";" or "|") among all but the last character to size the
				// pattern array, so a trailing separator adds no slot.
				for (i = 0; i < strSubStrings.Length - 1; i++)
				{
					if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|"))
					{
						lenArray++;
					}
				}

				strArray = new string[lenArray];

				for (_ii = 0; _ii < strArray.Length; _ii++)
				{
					strArray[_ii] = "";
				}

				// Appending ";;" puts a separator after the last pattern inside the range the
				// split loop scans, so the last pattern is collected too.
				strSubStrings += ";;";

				for (i = 0; i < strSubStrings.Length - 1; i++)
				{
					if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|"))
					{
						// Each pattern runs from just after the previous separator up to this one
						// and is trimmed. For example "Kred%; %12" gives "Kred%" and "%12".
						strArray[j] = strSubStrings.Substring(j_, i - j_).Trim();
						j_ = (short)(i + 1);
						j++;

						if (j == strArray.Length) break;
					}
				}

				for (i = 0; i < strArray.Length; i++)
				{
					// A lone "%" matches any non-blank text. Otherwise "%" at both ends means
					// contains, "%" at the end means starts with, and "%" at the start means ends
					// with. A pattern without "%" must equal the trimmed text, and all tests are
					// case-sensitive. With the example patterns, "Faktura 12" matches through
					// "%12".
					if (strArray[i] == "%") return true;

					// Patterns made only of percent signs, or longer than the text once "%" is
					// removed, are skipped.
					if ((strArray[i].Replace("%", "").Length > 0) && (strArray[i].Replace("%", "").Length <= strCheck.Length))
					{
						if (strArray[i].Contains("%") == false)
						{
							if (strArray[i] == strCheck) return true;
						}
						else
						{
							if ((strArray[i].Substring(strArray[i].Length - 1, 1) == "%") && (strArray[i].Substring(0, 1) == "%"))
							{
								strArray[i] = strArray[i].Substring(1, strArray[i].Length - 2);

								if ((strCheck.Contains(strArray[i]) == true) || (strCheck == strArray[i])) return true;
							}
							else
							{
								if (strArray[i].Substring(strArray[i].Length - 1, 1) == "%")
								{
									strArray[i] = strArray[i].Substring(0, strArray[i].Length - 1);

									if (strArray[i].Length <= strCheck.Length)
									{
										string strArray_i = strArray[i];

										if ((strCheck.Substring(0, strArray_i.Length) == strArray_i))
											return true;
									}
								}
								else if (strArray[i].Substring(0, 1) == "%")
								{
									strArray[i] = strArray[i].Substring(1, strArray[i].Length - 1);

									if (strArray[i].Length <= strCheck.Length)
									{
										string strArray_i = strArray[i];
										if ((strCheck.Substring(strCheck.Length - strArray[i].Length, strArray_i.Length) == strArray_i))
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
		//---------------------------------------------------------------------------------------------------
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// With OCR turned off the reference is just "0".
			if (ocrUse == false) return "0";

			string baseString	= "";
			short fillLength;

			string strLen;
			short shtMAXLen;

			// The three numbers are joined in the order given by their order settings 1, 2 and 3.
			// A number whose setting lies outside 1 to 3 is left out, and numbers sharing a
			// setting appear in customer, bill, organisation order.
			if (ocrCustomerNumberOrder == 1) baseString += customerNumber;
			if (ocrBillNumberOrder == 1) baseString += billNumber;
			if (ocrOrganisationNumberOrder == 1) baseString += organisationNumber;
			if (ocrCustomerNumberOrder == 2) baseString += customerNumber;
			if (ocrBillNumberOrder == 2) baseString += billNumber;
			if (ocrOrganisationNumberOrder == 2) baseString += organisationNumber;
			if (ocrCustomerNumberOrder == 3) baseString += customerNumber;
			if (ocrBillNumberOrder == 3) baseString += billNumber;
			if (ocrOrganisationNumberOrder == 3) baseString += organisationNumber;

			// A short reference is padded first from the start of fillOcrNumber and then with
			// zeros, up to minimumOcrNumber characters.
			if (baseString.Length < minimumOcrNumber)
			{
				fillLength = (short)(minimumOcrNumber - baseString.Length);
				
				if (fillLength > fillOcrNumber.Length) fillLength = (short)fillOcrNumber.Length;
				
				baseString += fillOcrNumber.Substring(0, fillLength);
			}

			if (baseString.Length < minimumOcrNumber) 
			{
				string strOcrNumber = "0000000000000000000000000000000000000000";
				baseString += strOcrNumber.Substring(0, (minimumOcrNumber - baseString.Length));
			}

			// A longer reference is cut to maximumOcrNumber characters.
			shtMAXLen = maximumOcrNumber;

			if (baseString.Length > shtMAXLen)
			{
				baseString	= baseString.Substring(0, shtMAXLen);
			}

			// A digit of the length (for a two-digit length, its second digit) replaces the last
			// two characters, and the Luhn digit added after it restores the length. Example
			// "12345678": the length is 8, so it becomes "1234568", GetLuhn gives 2, and the
			// result "12345682" is eight characters long with 8 as its second-to-last digit.
			strLen		= Convert.ToString(baseString.Length);
			
			if (strLen.Length > 1)
			{
				strLen	= strLen.Substring(1, 1);
			}

			baseString	= baseString.Substring(0, baseString.Length - 2);
			baseString	+= strLen;

			// If any character isn't a digit, GetLuhn appends "E" instead of a check digit.
			return baseString + GetLuhn(baseString);
		}
		//---------------------------------------------------------------------------------------------------
		private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)]bool fileName)
		{
			// Quotes and asterisks are removed in every case. The other characters are removed
			// only when fileName is set, so a directory path keeps its separators and drive colon.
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
		//---------------------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)]bool createPath)
		{
			// An existing directory is accepted without prompting.
			if (Directory.Exists(path)) return true;

			string strErrorMessage;
			string strText;

			if (createPath == true)
			{
				// Texts are chosen by the selectedLanguage code, and any other code gets the last
				// text.
				if (this.selectedLanguage == "en") strText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				else if (this.selectedLanguage == "no") strText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				else if (this.selectedLanguage == "de") strText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				else if (this.selectedLanguage == "fi") strText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				else strText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

				// Answering No returns false and nothing is created.
				if (MessageBox.Show(this, strText, GetMessageTitle(strText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
					return false;

				try
				{
					// Any failure to create the directory is shown to the user and returned as
					// false.
					Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception) 
				{
					if (this.selectedLanguage == "en") strErrorMessage = "Could not create directory.";
					else if (this.selectedLanguage == "no") strErrorMessage = "Kunne ikke opprette mappen.";
					else if (this.selectedLanguage == "de") strErrorMessage = "Kunne ikke oprette mappe.";
					else if (this.selectedLanguage == "fi") strErrorMessage = "Hakemistoa ei voitu luoda.";
					else strErrorMessage = "Kunde inte skapa katalogen.";

					MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);

					return false; 
				}
			}
			else
			{
				// Without createPath a missing directory is only reported, never created.
				if (this.selectedLanguage == "en") strErrorMessage = "The path is invalid.";
				else if (this.selectedLanguage == "no") strErrorMessage = "Filbanen er ugyldig.";
				else if (this.selectedLanguage == "de") strErrorMessage = "Filstien er ugyldig.";
				else if (this.selectedLanguage == "fi") strErrorMessage = "Hakemistoa ei voitu luoda.";
				else strErrorMessage = "Sökvägen är ogiltig.";

				MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);

				return false;
			}
		}
		//---------------------------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreatePath(string path)
		{
			// Works like ValidPath with creation, but without prompts or messages: it returns true
			// if the directory exists or could be created.
			if (Directory.Exists(path)) return true;

			try
			{
				Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception) { return false; }
		}
		//---------------------------------------------------------------------------------------------------
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)]bool ascending)
		{
			int i, j;
			int len;
			len = comboBox.Items.Count;

			if (len >= 1)
			{
				string text = "";
				string[] strTmp;
				short _i, _j;
				int k;
				string charSort;
				bool tryDouble = true;
				bool tryDate = true;
				int s_double = 0;
				int s_date = 0;
				string strTmp2;
				string strTmp3;

				// Uses the same insertion scheme as SortListView on the item texts, with "%&"
				// marking empty slots. Ascending compares the item against a slot, and descending
				// swaps the two.
				charSort = "%&";
				strTmp = new string[len];

				for (k = 0; k < len; k++)
				{
					strTmp[k] = charSort;
				}

				for (_i = 0; _i < len; _i++)
				{
					for (_j = 0; _j < len; _j++)
					{
						if (ascending == true)
						{
							text = comboBox.Items[_i].ToString();
							strTmp2 = strTmp[_j];
							strTmp3 = strTmp2;
						}
						else
						{
							strTmp3 = comboBox.Items[_i].ToString();
							strTmp2 = strTmp[_j];
							text = strTmp2;
						}

						if (tryDouble == true)
						{
							try
							{
                                if (strDecimal == ".") { text = text.Replace(",", "."); strTmp3 = strTmp3.Replace(",", "."); }
                                if (strDecimal == ",") { text = text.Replace(".", ","); strTmp3 = strTmp3.Replace(".", ","); }

                                if (_j == 0)
                                    Convert.ToDouble(ascending ? text : strTmp3);
                            }
							catch (Exception)
							{
								s_double++;

								if (s_double > 2)
									tryDouble = false;
							}
						}

						if (tryDate == true)
						{
							try
							{
								DateTime d = Convert.ToDateTime(text);
							}
							catch (Exception)
							{
								s_date++;

								if (s_date > 2)
									tryDate = false;
							}
						}

						// Comparison is by number while tryDouble is still set, otherwise by text.
						if ((CompareStrings(text, strTmp3, tryDouble) < 0) && (strTmp2 != charSort))
						{
							for (i = len - 1; i > _j; i--)
							{
								strTmp[i] = strTmp[i - 1];
							}

							strTmp[_j] = comboBox.Items[_i].ToString();
							_j = (short)(len + 1);
						}
						else if (strTmp2 == charSort)
						{
							strTmp[_j] = comboBox.Items[_i].ToString();
							_j = (short)(len + 1);
						}
					}
				}

				// Items come back as their ToString texts, so non-string item objects are replaced
				// by strings.
				comboBox.Items.Clear();

				for (j = 0; j < len; j++)
				{
					comboBox.Items.Add(strTmp[j]);
				}
			}
		}
		//---------------------------------------------------------------------------------------------------
		private int CountWords(string phrase, string divider)
		{
			// Counts single-character divider hits in the trimmed phrase plus one. An empty phrase
			// gives 1, and doubled dividers count as an empty word; for example "x;;y" gives 3.
			phrase = phrase.Trim();

			int i, j;
			int len;
			int tmpI;

			len		= phrase.Length;
			tmpI	= 0;

			for (i = 0; i < len; i++)
			{
				if (phrase.Substring(i, 1) == divider)
					tmpI++;
			}

			return tmpI + 1;
		}
		//---------------------------------------------------------------------------------------------------
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();

			// Blank input gives 0. Otherwise every space counts, so "a  b" gives 3 even though it
			// holds two words, and GetWords trims its array to the real count.
			if (phrase == "") return 0;

            int i, j;
			int len;
			int tmpI;

			len		= phrase.Length;
			tmpI	= 0;

			for (i = 0; i < len; i++)
			{
				if (phrase.Substring(i, 1) == " ")
					tmpI++;
			}

			return tmpI + 1;
		}
		//---------------------------------------------------------------------------------------------------
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();

            string[] retVal;
            int i;
			int j;
			int len;
			int _i;
			int sp;
			string[] w;

			// CountWords returns at least 1, so one slot is made per divider plus one, each preset
			// to "".
			short numWords = (short)CountWords(phrase, divider);

			if (numWords == 0)
			{
				w = new string[1];
				w[0]= "";
				return w;
			}

			retVal = new string[numWords];

			for (j = 0; j < retVal.Length; j++)
			{
				retVal[j] = "";
			}
			i		= -1;
			sp		= 0;
			_i		= 0;

			// Each word's length starts at -1 in i, so the divider itself is skipped.
			for (j = 0; j < phrase.Length; j++)
			{
				i++;

				// At a divider, the i characters since sp are stored trimmed, and two dividers in
				// a row store "". For example "x;;y" gives "x", "" and "y".
				if (phrase.Substring(j, 1).Contains(divider) == true)
				{
					if (i > -1)
					{
						retVal[_i] = phrase.Substring(sp, i);
                        retVal[_i] = retVal[_i].Trim();
						_i++;
					}

					if (_i == CountWords(phrase, divider))
						return retVal;

					sp = j + 1;
					i = -1;
				}
			}

			// The last word is taken from after the final divider to the end of the phrase and,
			// like the others, is trimmed.
			if (phrase.Length > 0) retVal[_i] = phrase.Substring(sp, i + 1).Trim();

			return retVal;
		}
		//---------------------------------------------------------------------------------------------------
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();

			if (phrase == "") return new string[0];

			int i, j;
			int len;
			string[] retVal	= new string[CountWords(phrase)];

			i		= 0;
			int sp	= 0;
			j		= 0;

			// The scan starts at the second character because the trimmed phrase can't begin with
			// a space. i counts the characters since sp, not including the space itself.
			for (len = 1; len < phrase.Length; len++)
			{
				i++;

				if (phrase.Substring(len, 1).Contains(" ") == true)
				{
					// Consecutive spaces yield no entries here, because i is 0
					// right after a space.
					if (i != 0)
					{
						retVal[j] = phrase.Substring(sp, i);
						j++;
					}

					if (j == CountWords(phrase))
						return retVal;

					sp = len + 1;
					i = -1;
				}
			}

			retVal[j] = phrase.Substring(sp, i + 1);
			// The array was sized by counting every space, so the slots left empty by repeated
			// spaces are cut off here.
			Array.Resize(ref retVal, j + 1);

			return retVal;
		}

        private UserAccess ConvertToUserAccess(short i)
        {
            // 0, 1 and 2 map to None, Limited and Full. Any other value shows an error box and
            // falls back to None.
            if (i == 0) return UserAccess.None;
            if (i == 1) return UserAccess.Limited;
            if (i == 2) return UserAccess.Full;

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return UserAccess.None;
        }

        private int CountServerStrings(string phrase)
        {
            // Counts ";" in the trimmed phrase plus one, so it never returns less than 1.
            phrase = phrase.Trim();

            int i, j;
            int len;
            int tmpI;

            len = phrase.Length;
            tmpI = 0;

            for (i = 0; i < len; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                    tmpI++;
            }

            return tmpI + 1;
        }

        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            // Blank input gives an empty array.
            if (phrase.Trim() == "") return new string[0];

            int i, j;
            int len;
            string[] retVal = new string[CountServerStrings(phrase)];

            j = 0;
            int sp = 0;
            i = 0;

            // Splits on ";" and trims each entry, and an empty entry between two semicolons is
            // kept as "". For example "srv1; srv2" gives "srv1" and "srv2".
            for (len = 1; len < phrase.Length; len++)
            {
                j++;

                if (phrase.Substring(len, 1).Contains(";") == true)
                {
                    if (j >= 0)
                    {
                        retVal[i] = phrase.Substring(sp, j);
                        retVal[i] = retVal[i].Trim();
                        i++;
                    }

                    if (i == CountServerStrings(phrase))
                        return retVal;

                    sp = len + 1;
                    j = -1;
                }
            }

            retVal[i] = phrase.Substring(sp, j + 1).Trim();

            return retVal;
        }
	}
}
