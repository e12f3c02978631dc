/*
 * Helper routines for the LogError form. They check a binary file's leading marker string, write a
 * two-string settings file and build file names. They also compute and check Luhn digits, assemble
 * an OCR reference from three numbers, match text against wildcard patterns, and split phrases
 * into words or parts. SortListView and SortComboBox share one insertion scheme: empty slots hold
 * a placeholder, each source entry goes in front of the first filled slot it should precede, and
 * CompareStrings tries numbers, then dates, then text. CreateOCR reads the ocr fields, which must
 * be set first, and ends with a GetLuhn digit. ValidPath picks its message text by
 * selectedLanguage.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Ekonomi
{
	public partial class LogError : Form
	{
		/// <summary>
		/// Picks message text in ValidPath: "en", "no", "de" and "fi" have their own texts, and any
		/// other value, null included, gets the last text in each chain.
		/// </summary>
		public string selectedLanguage;
		/// <summary>
		/// Decimal sign for the sorts: when it is "." or ",", the other of the two signs is swapped
		/// to it before a value is parsed as a number.
		/// </summary>
		public string strDecimal;
		/// <summary>
		/// Joined directly to "Ekonomi.bin" with no separator added, so it must already end with
		/// one.
		/// </summary>
		public string mainDirectory;
		/// <summary>
		/// Written by SaveFileSettings as its ToString text, "True" or "False".
		/// </summary>
		private bool useAdvancedFileSettings;
		private string fileNameFileSettings;
		/// <summary>
		/// When false, CreateOCR returns "0" at once.
		/// </summary>
		private bool ocrUse;
		/// <summary>
		/// Position 1, 2 or 3 of the customer number in the OCR; a value outside 1 to 3 leaves the
		/// part out. Parts sharing a position are added in customer, bill, organisation order. The
		/// same holds for the next two fields.
		/// </summary>
		private short ocrCustomerNumberOrder;
		private short ocrBillNumberOrder;
		private short ocrOrganisationNumberOrder;
		/// <summary>
		/// Longest OCR allowed before the last two characters are replaced; longer text is cut to
		/// this length.
		/// </summary>
		private short maximumOcrNumber;
		/// <summary>
		/// Shorter OCR text is padded up to this length, first from fillOcrNumber and then with
		/// zeros.
		/// </summary>
		private short minimumOcrNumber;
		/// <summary>
		/// Only its leading characters are used, as many as the OCR is short of minimumOcrNumber.
		/// </summary>
		private string fillOcrNumber;

		/// <summary>
		/// Returns true only when the file opens and the first length-prefixed string read from it
		/// is exactly "Users". A missing file or a stream too short for the string gives false. If
		/// opening failed, file is still null; the Close in the catch then throws, and the inner
		/// catch swallows it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName)
		{
			FileStream file = null;
			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader reader = new BinaryReader(file);
				if (reader.ReadString() != "Users")
				{
					file.Close();
					return false;
				}
				file.Close();
			}
			catch (Exception ex)
			{
				try
				{
					file.Close();
				}
				catch (Exception ex2)
				{
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Works like LoadUsersTest, but only the first 8 characters must be "Settings", so longer
		/// marker strings pass too. A string shorter than 8 characters makes Substring throw, which
		/// gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName)
		{
			FileStream file = null;
			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader reader = new BinaryReader(file);
				if (reader.ReadString().Substring(0, 8) != "Settings")
				{
					file.Close();
					return false;
				}
				file.Close();
			}
			catch (Exception ex)
			{
				try
				{
					file.Close();
				}
				catch (Exception ex2)
				{
				}
				return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// Creates or overwrites Ekonomi.bin and writes two length-prefixed strings: the flag text,
		/// then the file name. A write that throws, such as one given a null fileNameFileSettings,
		/// returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			FileStream file = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter writer = new BinaryWriter(file);
			try
			{
				writer.Write(this.useAdvancedFileSettings.ToString());
				writer.Write(this.fileNameFileSettings);
			}
			catch (Exception)
			{
				return false;
			}
			file.Close();
			return true;
		}

		/// <summary>
		/// A null or empty name gives "", and an empty extension returns the name unchanged. With
		/// removeOtherExtensions the name is cut at its first dot: "report.v1.txt" with "pdf" gives
		/// "report.pdf", and without the flag it gives "report.v1.txt.pdf".
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			// Dropping dots lets callers pass ".pdf" or "pdf" with the same result.
			extension = extension.Replace(".", "");
			if (removeOtherExtensions == true)
			{
				for (int cCount = 0; cCount < fileName.Length; cCount++)
				{
					if (fileName.Substring(cCount, 1) == ".")
					{
						fileName = fileName.Substring(0, cCount);
						break;
					}
				}
			}
			return (fileName + "." + extension);
		}

		/// <summary>
		/// Dashes and spaces are removed first. Digits are then weighted 1, 2, 1, 2… from the
		/// right, products over 9 lose 9, and the check passes when the sum ends in 0. "18": 8×1 +
		/// 1×2 = 10 gives true. "1234": 4 + 6 + 2 + 2 = 14 gives false. Any non-digit makes ToInt16
		/// throw and gives false. An empty string sums to 0 and passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			short i;
			short sum = 0;
			short weight = 1;
			Int16 temp = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (i = (short)length; i > 0; i--)
			{
				try
				{
					temp = (short)(System.Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
					if (temp > 9) sum = (short)(sum + temp - 9);
					else sum = (short)(temp + sum);
					weight = (short)(weight + 1);
					if (weight == 3) weight = 1;
				}
				catch (Exception exception)
				{
					return false;
				}
			}
			
			if (System.Convert.ToString(sum).EndsWith("0") == true) return true;
			return false;
		}

		/// <summary>
		/// Weights start at 2 because the returned digit will sit to the right of these digits,
		/// taking weight 1. It returns the digit that brings the total to a multiple of 10. "1":
		/// 1×2 = 2, 10 − 2 = 8, so "8", and "18" then passes CheckLuhn. A non-digit gives "E".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short i, A, c;
			short sum = 0;
			short weight = 2;
			Int16 temp = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (i = (short)length; i > 0; i--)
			{
				try
				{
					temp = (short)(System.Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
					if (temp > 9) sum = (short)(sum + temp - 9);
					else sum = (short)(temp + sum);
					weight = (short)(weight + 1);
					if (weight == 3) weight = 1;
				}
				catch (Exception exception)
				{
					return "E";
				}
			}
			string strCheck = System.Convert.ToString(sum);
			A = System.Convert.ToInt16(strCheck.Substring(strCheck.Length - 1, 1));
			c = (short)(10 - System.Convert.ToInt16(A));
			// A sum already ending in 0 gives 10 − 0 = 10, which must become the digit 0.
			if (c == 10) c = 0;
			return (System.Convert.ToString(c));
		}

		/// <summary>
		/// Sorts rows by the text of column indexColumn by building a new array: each source row is
		/// inserted in front of the first filled slot it should precede, or into the first free
		/// slot. Every row must have more subitems than indexColumn. Only texts are carried over,
		/// because the control's items are replaced by new ListViewItems.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int i, i2;
			int listViewCount, listViewSubitemCount;
			string checkValue, currentValue, oldListValue, newListValue;

			// Numbers, and separately dates, are tried until more than 2 source rows fail to
			// parse. After that, comparisons skip that type for the remaining rows.
			bool checkDouble = true;
			bool checkDate = true;
			int countOldDouble, countOldDate;

			listViewCount = listView.Items.Count;

			if (listViewCount >= 1)
            {
				ListViewItem[] newList;

				listViewSubitemCount = listView.Items[0].SubItems.Count;

				checkDouble = true;
				checkDate = true;
				// With sorting switched off, the control keeps the order in which the rebuilt
				// items are added instead of reordering them itself.
				listView.Sorting = SortOrder.None;
				Cursor = Cursors.WaitCursor;
				// Slots still holding this text count as free.
				checkValue = "%&";
				newList = new ListViewItem[listViewCount];
				for (i = 0; i < listViewCount; i++)
                {
					// Each slot gets the placeholder as its text plus as many subitems as row 0
					// has, so its shape matches the rows copied into it.
					newList[i] = new ListViewItem();
					newList[i].Text = checkValue;
					for (i2 = listViewSubitemCount; i2 > 0; i2--)
                    {
						newList[i].SubItems.Add(checkValue);
					}
				}
				countOldDouble = 0;
				countOldDate = 0;

				for (i = 0; i < listViewCount; i++)
				{
					for (i2 = 0; i2 < listViewCount; i2++)
					{
						if (ascending == true)
						{
							oldListValue = listView.Items[i].SubItems[indexColumn].Text;
							newListValue = newList[i2].SubItems[indexColumn].Text;
						}
						else
                        {
							oldListValue = newList[i2].SubItems[indexColumn].Text;
							newListValue = listView.Items[i].SubItems[indexColumn].Text;
						}
						currentValue = newList[i2].SubItems[indexColumn].Text;

						if (checkDouble == true)
						{
							try
							{
								// Commas and points are changed to the decimal sign the user has
								// set before parsing, in both values; CompareStrings parses the
								// changed texts.
								if (strDecimal == ".")
                                {
									oldListValue = oldListValue.Replace(",", ".");
									newListValue = newListValue.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									oldListValue = oldListValue.Replace(".", ",");
									newListValue = newListValue.Replace(".", ",");
								}
								// The parse test runs once per source row, at i2 == 0, on the
								// source row's value in both directions. The swapped text is still
								// used by CompareStrings for every slot.
								if (i2 == 0)
									double.Parse(ascending ? oldListValue : newListValue);
							}
							catch (Exception exception)
							{
								countOldDouble++;
								if (countOldDouble > 2) checkDouble = false;
							}
						}
						if (checkDate == true && i2 == 0)
						{
							try
							{
								DateTime dateTime = DateTime.Parse(ascending ? oldListValue : newListValue);
							}
							catch (Exception exception)
							{
								countOldDate++;
								if (countOldDate > 2) checkDate = false;
							}
						}

						// In ascending order the test is source < slot, and in descending order
						// slot < source. Equal values are not inserted in front, so rows with
						// equal keys keep their original order.
						if (CompareStrings(oldListValue, newListValue, checkDouble, checkDate) < 0 && currentValue != checkValue)
						{
							// Rows shift right from i2. The last slot is always still free here,
							// because fewer than listViewCount rows have been placed, so no row is
							// lost.
							for (int i3 = listViewCount - 1; i3 > (int)i2; i3--)
							{
								CloneListViewItem(newList[i3], newList[i3 - 1]);
							}
							CloneListViewItem(newList[i2], listView.Items[i]);
							// Setting i2 past the bound ends the slot scan for this source row.
							i2 = listViewCount + 1;
						}
						else if (currentValue == checkValue)
						{
							CloneListViewItem(newList[i2], listView.Items[i]);
							i2 = listViewCount + 1;
						}
					}
				}

				listView.Items.Clear();
				for (i = 0; i < listViewCount; i++)
				{
					listView.Items.Add(newList[i]);
				}
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies item2's texts into item1, leaving other properties untouched. SubItems[0] is the
		/// item text itself, so indices up to Count − 2 cover the placeholder shape built in
		/// SortListView. Any index error is swallowed and leaves the remaining texts uncopied.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			int i;

			try
			{
				item1.Text = item2.Text;
				for (i = 0; i < item1.SubItems.Count - 1; i++)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch (Exception exception)
			{

			}
		}

		/// <summary>
		/// Returns −1, 0 or 1. If a number parse fails, dates are tried next when tryDate is set, then
		/// text.
		/// </summary>
		private Int16 CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
		{
			Int16 returnValue;
			double dValue1, dValue2;
			DateTime dateTime1, dateTime2;

			if (tryDouble == true)
			{
				try
				{
					// double.Parse uses the current culture, which is why the sorts first swap
					// separators to strDecimal. If either value fails to parse, the exception is
					// caught and the dates are tried next.
					dValue1 = double.Parse(string1);
					dValue2 = double.Parse(string2);
					if (dValue1 < dValue2)
					{
						returnValue = -1;
					}
					else if (dValue1 > dValue2)
					{
						returnValue = 1;
					}
					else
					{
						returnValue = 0;
					}
					return returnValue;
				}
				catch (Exception exception)
				{
				}
			}
			if (tryDate == true)
			{
				try
				{
					dateTime1 = DateTime.Parse(string1);
					dateTime2 = DateTime.Parse(string2);
					if (dateTime1 < dateTime2)
					{
						returnValue = -1;
					}
					else if (dateTime1 > dateTime2)
					{
						returnValue = 1;
					}
					else
					{
						returnValue = 0;
					}
					return returnValue;
				}
				catch (Exception exception)
				{
				}
			}
			// Culture-sensitive text comparison, used when neither the number nor the date test
			// settled the order.
			return (Int16)string.Compare(string1, string2);
		}

		/// <summary>
		/// Tries numbers, then text, and never dates.
		/// </summary>
		private Int16 CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// strSubStrings holds patterns separated by ";" or "|", each one trimmed. "%" alone
		/// matches any non-blank text, "%x%" matches when x is contained, "x%" when x is a prefix,
		/// "%x" when x is a suffix, and a pattern without "%" needs an exact match. Matching is
		/// case-sensitive. "abc%;%xyz" with "abcdef" is true through the prefix. Blank input on
		/// either side gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			string[] strArray;
			int countWord;
			int i2, i3, i4;
			Int16 countPhrase, startPhrase;
			int cWords;

			if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
			{
				return false;
			}
			strCheck = strCheck.Trim();

			countWord = 1;
			// The last character is not scanned, so a trailing separator adds no empty pattern:
			// "a;b|c" and "a;b|c;" both give 3.
			for (i4 = 0; i4 < strSubStrings.Length - 1; i4++)
            {
				if (strSubStrings.Substring(i4, 1) == ";" || strSubStrings.Substring(i4, 1) == "|")
                {
					countWord++;
                }
            }
			strArray = new string[countWord];
			for (i3 = 0; i3 < strArray.Length; i3++) strArray[i3] = "";

			countPhrase = 0;
			startPhrase = 0;
			// The appended separators end the last pattern, so the split loop stores it too.
			strSubStrings = strSubStrings + ";;";
			for (i2 = 0; i2 < strSubStrings.Length - 1; i2++)
			{
				if (strSubStrings.Substring(i2, 1) == ";" || strSubStrings.Substring(i2, 1) == "|")
				{
					strArray[countPhrase] = strSubStrings.Substring(startPhrase, i2 - (int)startPhrase).Trim();
					startPhrase = (Int16)(i2 + 1);
					countPhrase = (Int16)(countPhrase + 1);
					if (countPhrase == strArray.Length) break;
				}
			}
			cWords = 0;
			while (cWords < strArray.Length)
			{
				if (strArray[cWords] == "%") return true;
				// Patterns that are empty once "%" is removed, or longer than the text, are
				// skipped.
				if (strArray[cWords].Replace("%", "").Length > 0 && strArray[cWords].Replace("%", "").Length <= strCheck.Length)
				{
					if (!strArray[cWords].Contains("%") && strArray[cWords] == strCheck)
					{
						return true;
					}
					if (strArray[cWords].Substring(strArray[cWords].Length - 1, 1) == "%" && strArray[cWords].Substring(0, 1) == "%")
					{
						strArray[cWords] = strArray[cWords].Substring(1, strArray[cWords].Length - 2);
						if (strCheck.Contains(strArray[cWords]) || strCheck == strArray[cWords])
						{
							return true;
						}
					}
					else if (strArray[cWords].Substring(strArray[cWords].Length - 1, 1) == "%")
					{
						strArray[cWords] = strArray[cWords].Substring(0, strArray[cWords].Length - 1);
						if (strArray[cWords].Length <= strCheck.Length)
						{
							string strSubstring = strArray[cWords];
							if (strCheck.Substring(0, strSubstring.Length) == strSubstring)
							{
								return true;
							}
						}
					}
					else if (strArray[cWords].Substring(0, 1) == "%")
					{
						strArray[cWords] = strArray[cWords].Substring(1, strArray[cWords].Length - 1);
						if (strArray[cWords].Length <= strCheck.Length)
						{
							string strSubstring = strArray[cWords];
							if (strCheck.Substring(strCheck.Length - strArray[cWords].Length, strSubstring.Length) == strSubstring)
							{
								return true;
							}
						}
					}
				}
				cWords++;
			}
			return false;
		}

		/// <summary>
		/// Joins the parts with position 1, then 2, then 3, pads to minimumOcrNumber, and cuts to
		/// maximumOcrNumber. The last two characters are then replaced by a length digit and a Luhn
		/// digit. Example: "123" first and "4567" second, minimum 8 and fill "00" give "12345670".
		/// Its length 8 gives "1234568", and GetLuhn adds "2", giving "12345682". The text must be
		/// at least 2 characters long before the replacement.
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			string strControlFigure;
			if (ocrUse == false) return "0";

			string strOCR = "";
			if (ocrCustomerNumberOrder == 1) strOCR = strOCR + customerNumber;
			if (ocrBillNumberOrder == 1) strOCR = strOCR + billNumber;
			if (ocrOrganisationNumberOrder == 1) strOCR = strOCR + organisationNumber;
			if (ocrCustomerNumberOrder == 2) strOCR = strOCR + customerNumber;
			if (ocrBillNumberOrder == 2) strOCR = strOCR + billNumber;
			if (ocrOrganisationNumberOrder == 2) strOCR = strOCR + organisationNumber;
			if (ocrCustomerNumberOrder == 3) strOCR = strOCR + customerNumber;
			if (ocrBillNumberOrder == 3) strOCR = strOCR + billNumber;
			if (ocrOrganisationNumberOrder == 3) strOCR = strOCR + organisationNumber;
	//	  Checks against the minimum length and adds extra zeros if needed.
			  
				if(strOCR.Length < minimumOcrNumber)
				{
					Int16 i = (Int16)(minimumOcrNumber - strOCR.Length);
					// If the fill text is shorter than the gap, all of it is used, and zeros cover
					// the rest below.
					if(i > fillOcrNumber.Length)
					{
						i = (Int16)fillOcrNumber.Length;
					}

					strOCR = strOCR + fillOcrNumber.Substring(0, i);
				}

				if(strOCR.Length < minimumOcrNumber)
				{
					string strZeros = "0000000000000000000000000000000000000000";

					strOCR = strOCR + strZeros.Substring(0, minimumOcrNumber - strOCR.Length);
				}

				// checks against the maximum length of the number and cuts off the extra numbers.
				Int16 i0 = maximumOcrNumber;

				if(strOCR.Length > i0)
				{
					strOCR = strOCR.Substring(0, i0);
				}

	//	  Calculates the length/control numbers and replaces the end of the OCR to match these two numbers.
				strControlFigure = Convert.ToString(strOCR.Length);
				if(strControlFigure.Length > 1)
				{
					strControlFigure = strControlFigure.Substring(1, 1);
				}
				strOCR = strOCR.Substring(0, strOCR.Length - 2);
				strOCR = strOCR + strControlFigure;

				strOCR = strOCR + GetLuhn(strOCR);

			return strOCR;
		}

		/// <summary>
		/// Apostrophes and asterisks are always removed. For a file name, the separators and
		/// reserved characters listed below are removed too: "a:b/c?.txt" gives "abc.txt".
		/// </summary>
		private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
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
		/// An existing directory gives true. With createPath the user is asked: No gives false, Yes
		/// tries to create the directory and gives true, and a failure shows a message and gives
		/// false. Without createPath an invalid-path message is shown and the result is false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
		{
			string message;
			string messageTitle;

			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath == true)
            {
				if (selectedLanguage == "en") message = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				else if (selectedLanguage == "no") message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				else if (selectedLanguage == "de") message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				else if (selectedLanguage == "fi") message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				else message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				DialogResult dialogResult = MessageBox.Show(this, message, this.GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialogResult == DialogResult.No)
				{
					return false;
				}
				try
				{
					Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception exception)
				{
					if (selectedLanguage == "en") message = "Could not create directory.";
					else if (selectedLanguage == "no") message = "Kunne ikke opprette mappen.";
					else if (selectedLanguage == "de") message = "Kunne ikke oprette mappe.";
					else if (selectedLanguage == "fi") message = "Hakemistoa ei voitu luoda.";
					else message = "Kunde inte skapa katalogen.";
					MessageBox.Show(message, this.GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				return false;
			}
			else if (selectedLanguage == "en") message = "The path is invalid.";
			else if (selectedLanguage == "no") message = "Filbanen er ugyldig.";
			else if (selectedLanguage == "de") message = "Filstien er ugyldig.";
			else if (selectedLanguage == "fi") message = "Hakemistoa ei voitu luoda.";
			else message = "Sökvägen är ogiltig.";
			MessageBox.Show(message, this.GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return false;
		}

		/// <summary>
		/// Silent form of ValidPath's creation branch: true if the directory exists or is created,
		/// and false on any error.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreatePath(string path)
		{
			if (Directory.Exists(path)) return true;
			try
			{
				Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Sorts with the same insertion scheme as SortListView, but on ToString texts. The items
		/// are replaced by those strings, so objects that are not strings lose their type.
		/// Comparison goes through the two-value overload, so dates are never compared.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			int comboBoxItemCount = comboBox.Items.Count;

			if (comboBoxItemCount >= 1)
			{
				string[] newValueStrings;
				string checkValue, currentValue;
				string oldValue, newValue;
				int i2;

				bool checkDouble = true;
				bool checkDate = true;
				int countOldDouble, countOldDate;

				checkDouble = true;
				checkDate = true;
				checkValue = "%&";
				newValueStrings = new string[comboBoxItemCount];
				for (i2 = 0; i2 < comboBoxItemCount; i2++)
				{
					newValueStrings[i2] = checkValue;
				}
				countOldDouble = 0;
				countOldDate = 0;

				for (int i = 0; i < comboBoxItemCount; i++)
				{
					for (i2 = 0; i2 < comboBoxItemCount; i2++)
					{
						if (ascending == true)
						{
							oldValue = comboBox.Items[i].ToString();
							newValue = newValueStrings[i2];
						}
						else
						{
							oldValue = newValueStrings[i2];
							newValue = comboBox.Items[i].ToString();
						}
						currentValue = newValueStrings[i2];

						if (checkDouble == true)
						{
							try
							{
								if (strDecimal == ".")
								{
									oldValue = oldValue.Replace(",", ".");
									newValue = newValue.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									oldValue = oldValue.Replace(".", ",");
									newValue = newValue.Replace(".", ",");
								}
								if (i2 == 0)
									double.Parse(ascending ? oldValue : newValue);
							}
							catch (Exception exception)
							{
								countOldDouble++;
								if (countOldDouble > 2) checkDouble = false;
							}
						}
						if (checkDate == true)
						{
							try
							{
								DateTime dateTime = DateTime.Parse(oldValue);
							}
							catch (Exception exception)
							{
								countOldDate++;
								if (countOldDate > 2) checkDate = false;
							}
						}

						// Equal values are not inserted in front, so equal items keep their source
						// order.
						if (CompareStrings(oldValue, newValue, checkDouble) < 0 && currentValue != checkValue)
						{
							for (int i3 = comboBoxItemCount - 1; i3 > (int)i2; i3--)
							{
								newValueStrings[i3] = newValueStrings[i3 - 1];
							}
							newValueStrings[i2] = comboBox.Items[i].ToString();
							i2 = comboBoxItemCount + 1;
						}
						else if (currentValue == checkValue)
						{
							newValueStrings[i2] = comboBox.Items[i].ToString();
							i2 = comboBoxItemCount + 1;
						}
					}
				}

				comboBox.Items.Clear();
				for (int i3 = 0; i3 < comboBoxItemCount; i3++)
				{
					comboBox.Items.Add(newValueStrings[i3]);
				}
			}
		}

		/// <summary>
		/// Counts single characters equal to divider in the trimmed phrase and adds 1. "a;b;;c"
		/// with ";" gives 4, and an empty phrase gives 1. A divider longer than one character never
		/// matches.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int i;
			int i2 = phrase.Length;
			int c = 0;
			for (i = 0; i < i2; i++)
			{
				if (phrase.Substring(i, 1) == divider) c++;
			}

			return c + 1;
		}

		/// <summary>
		/// A blank phrase gives 0, and otherwise spaces + 1. Repeated spaces each count, so "a  b"
		/// gives 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "") return 0;
			int i;
			int i2 = phrase.Length;
			int c = 0;
			for (i = 0; i < i2; i++)
			{
				if (phrase.Substring(i, 1) == " ") c++;
			}

			return c + 1;
		}

		/// <summary>
		/// Splits at each divider and trims every part, keeping empty parts: "a; b;;c" gives "a",
		/// "b", "", "c". A trailing divider leaves a last empty part.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			Int16 cWords;
			string[] strWords;
			int i, i2;
			int j;
			int start;
			string[] empty;

			cWords = (Int16)CountWords(phrase, divider);
			if (cWords == 0)
			{
				empty = new string[1];
				empty[0] = "";
				return empty;
			}
			strWords = new string[cWords];
			for (j = 0; j < strWords.Length; j++)
			{
				strWords[j] = "";
			}

			i = -1;
			start = 0;
			i2 = 0;
			// i counts the characters since start, so at a divider Substring(start, i) is the text
			// before it.
			for (int x = 0; x < phrase.Length; x++)
			{
				i++;
				if (phrase.Substring(x, 1).Contains(divider))
				{
					if (i >= 0)
					{
						strWords[i2] = phrase.Substring(start, i);
						strWords[i2] = strWords[i2].Trim();
						i2 = i2 + 1;
					}
					if (i2 == CountWords(phrase, divider)) return strWords;
					start = x + 1;
					i = -1;
				}
			}

			// Stores the text after the last divider.
			if (phrase.Length > 0) strWords[i2] = phrase.Substring(start, i + 1).Trim();
			return strWords;
		}

		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			// Splitting is on single spaces; two spaces in a row give no empty word.
			if (phrase == "") return new string[0];
			// Sized by space count, which can be too large when spaces repeat; the Resize below
			// trims the extra slots.
			string[] strWords = new string[CountWords(phrase)];
			int i, i2;
			int c = 0;
			int start = 0;
			i2 = 0;
			// Scanning starts at 1 because the trimmed phrase cannot begin with a space.
			for (i = 1; i < phrase.Length; i++)
			{
				c++;
				if (phrase.Substring(i, 1).Contains(" "))
				{
					if (c != 0)
					{
						strWords[i2] = phrase.Substring(start, c);
						i2++;
					}
					if (i2 == CountWords(phrase)) return strWords;
					start = i + 1;
					// A second space right after this one finds c at 0 and stores nothing.
					c = -1;
				}
			}

			strWords[i2] = phrase.Substring(start, c + 1);
			// "a  b" has 3 slots but 2 words, so the array is cut to the words found.
			Array.Resize(ref strWords, i2 + 1);
			return strWords;
		}

		/// <summary>
		/// 0, 1 and 2 map to None, Limited and Full. Any other value shows an error box and gives
		/// None.
		/// </summary>
		private UserAccess ConvertToUserAccess(Int16 i)
		{
			if (i == 0) return UserAccess.None;
			if (i == 1) return UserAccess.Limited;
			if (i == 2) return UserAccess.Full;
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return UserAccess.None;
		}

		/// <summary>
		/// Count of ";" in the trimmed phrase plus 1, so a blank phrase gives 1.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int i;
			int i2 = phrase.Length;
			int c = 0;
			for (i = 0; i < i2; i++)
			{
				if (phrase.Substring(i, 1) == ";") c++;
			}

			return c + 1;
		}

		/// <summary>
		/// Parts are separated by ";" and each part is trimmed, the last one too.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			// A blank phrase gives an empty array before any counting.
			if (phrase.Trim() == "") return new string[0];
			string[] server = new string[CountServerStrings(phrase)];
			int i, i2;
			int c = 0;
			int start = 0;
			i2 = 0;
			for (i = 1; i < phrase.Length; i++)
			{
				c++;
				if (phrase.Substring(i, 1).Contains(";"))
				{
					// Unlike GetWords(phrase), a ";" straight after another stores an empty part:
					// "a;;b" gives "a", "", "b".
					if (c >= 0)
					{
						server[i2] = phrase.Substring(start, c);
						server[i2] = server[i2].Trim();
						i2++;
					}
					if (i2 == CountServerStrings(phrase)) return server;
					start = i + 1;
					c = -1;
				}
			}

			// Stores the part after the last ";". A trailing ";" makes this an empty last part:
			// "a;" gives "a", "".
			server[i2] = phrase.Substring(start, c + 1).Trim();
			return server;
		}
		
	}
}
