/*
 * Provides helper routines for a Windows Forms window: checking header strings of binary user and
 * settings files, writing a small settings file, building file names and folders, Luhn check
 * digits and OCR reference numbers, sorting list views and combo boxes, wildcard matching, and
 * splitting text into words or ';'-separated entries. Context comes from form fields rather than
 * parameters. strDecimal steers number detection in the sorts, selectedLanguage picks the language
 * of path messages, mainDirectory locates the settings file, and the OCR fields shape OCR numbers.
 * CreateOCR ends with the digit from GetLuhn, and a number ending in that digit passes CheckLuhn.
 * Both sorts order text through CompareStrings, which tries numbers, then dates, then
 * culture-aware text.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ExportListOrderFee : Form
	{
		/// <summary>
		/// Returns true only when the file opens for reading and its first BinaryReader string
		/// (length prefix, then text) equals "Users" exactly. A missing file, an empty or too short
		/// file, or any other header gives false, and a stream that was opened is closed before
		/// returning.
		/// </summary>
		private bool LoadUsersTest(string fileName)
		{
			FileStream file = null;
			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if (new BinaryReader(file).ReadString() != "Users")
				{
					file.Close();
					return false;
				}
				file.Close();
			}
			catch (Exception)
			{
				// If the FileStream constructor itself threw, file is still null and Close throws
				// again; the inner catch absorbs that so the method still returns false.
				try
				{
					file.Close();
				}
				catch (Exception)
				{
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same check as LoadUsersTest, except only the first eight characters must be "Settings",
		/// so a longer header starting with it also passes. A header shorter than eight characters
		/// makes Substring throw, which the catch turns into false.
		/// </summary>
		private bool LoadSettingsTest(string fileName)
		{
			FileStream file = null;
			try
			{
				file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if (new BinaryReader(file).ReadString().Substring(0, 8) != "Settings")
				{
					file.Close();
					return false;
				}
				file.Close();
			}
			catch (Exception)
			{
				try
				{
					file.Close();
				}
				catch (Exception)
				{
				}
				return false;
			}
			return true;
		}

		private bool LoadFileSettings()
		{
			return true;
		}

		private bool SaveFileSettings()
		{
			// The file name is appended to mainDirectory as is, so mainDirectory needs its
			// trailing separator for the file to land inside that folder. FileMode.Create replaces
			// any earlier file.
			FileStream file = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter w = new BinaryWriter(file);
			try
			{
				// The flag is stored as its string form, "True" or "False", followed by the file
				// name, both as length-prefixed strings, so a reader must read two strings in this
				// order.
				w.Write(this.useAdvancedFileSettings.ToString());
				w.Write(this.fileNameFileSettings);
			}
			catch (Exception)
			{
				return false;
			}
			file.Close();
			return true;
		}

		/// <summary>
		/// Returns "" for a null or empty name and the name unchanged for a null or empty
		/// extension. Every dot is stripped from extension first, so ".pdf" and "pdf" behave alike.
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			extension = extension.Replace(".", "");
			// The cut happens at the first '.' anywhere in the string, not the last. So
			// "report.v2.doc" with "pdf" becomes "report.pdf", while without removal it would
			// become "report.v2.doc.pdf".
			if (removeOtherExtensions == true)
			{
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
		/// Checks a number whose last digit is a Luhn check digit. Hyphens and spaces are dropped;
		/// any other non-digit makes Convert.ToInt16 throw and the method return false. Weights run
		/// 1, 2, 1, 2 from the right, so the check digit counts once. Example "18": 8×1 = 8, 1×2 =
		/// 2, sum 10 ends in 0, so it is valid. An empty string sums to 0 and also counts as valid.
		/// </summary>
		private bool CheckLuhn(string strValue)
		{
			short intWeight = 1;
			short intDigit = 0;
			short intLuhn = 0;
			int intLoop;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int intLength = strValue.Length;
			// data to check is read right to left
			for (intLoop = intLength; intLoop >= 1; intLoop--)
			{
				try
				{
					intDigit = (short)(Convert.ToInt16(strValue.Substring(intLoop - 1, 1)) * intWeight);
				}
				catch (Exception)
				{
					return false;
				}
				// because in our calculations numbers > 9 may occur
				if (intDigit > 9)
				{
					// we have to substract 9 in this case
					intLuhn = (short)(intLuhn + intDigit - 9);
				}
				else
				{
					intLuhn = (short)(intDigit + intLuhn);
				}
				// weight is 2, 1, 2, 1 and so on so switch it
				intWeight = (short)(intWeight + 1);
				if (intWeight == 3)
				{
					intWeight = 1;
				}
			}
			// number is valid if sum value's last digit is 0
			return Convert.ToString(intLuhn).EndsWith("0") == true;
		}

		/// <summary>
		/// Computes the digit to append to strValue, so weights start at 2 for the rightmost digit.
		/// Once the digit is appended it takes weight 1, and the existing digits shift onto the
		/// weights CheckLuhn uses. A non-digit other than hyphen or space returns "E" instead of a
		/// digit.
		/// </summary>
		private string GetLuhn(string strValue)
		{
			short intWeight = 2;
			short intLuhn = 0;
			short intResult;
			int intLoop;
			short intDigit = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int intLength = strValue.Length;
			// data to check is read right to left
			for (intLoop = intLength; intLoop >= 1; intLoop--)
			{
				try
				{
					intDigit = (short)(Convert.ToInt16(strValue.Substring(intLoop - 1, 1)) * intWeight);
				}
				catch (Exception)
				{
					return "E";
				}
				// because in our calculations numbers > 9 may occur
				if (intDigit > 9)
				{
					// we have to substract 9 in this case
					intLuhn = (short)(intLuhn + intDigit - 9);
				}
				else
				{
					intLuhn = (short)(intDigit + intLuhn);
				}
				// weight is 2, 1, 2, 1 and so on so switch it
				intWeight = (short)(intWeight + 1);
				if (intWeight == 3)
				{
					intWeight = 1;
				}
			}
			// The result is 10 minus the last digit of the sum, with 10 mapped to 0. Example "1":
			// 1×2 = 2, sum 2, 10 − 2 = 8, and "18" then passes CheckLuhn.
			string strLuhn = Convert.ToString(intLuhn);
			string strFinal;
			strFinal = strLuhn.Substring(strLuhn.Length - 1, 1);
			intResult = (short)(10 - Convert.ToInt16(strFinal));
			if (intResult == 10)
			{ intResult = 0; }
			return Convert.ToString(intResult);
		}

		/// <summary>
		/// Reorders rows by the text of column indexColumn with an insertion sort into a separate
		/// array, then replaces the list's items with that array. Equal keys keep their original
		/// order, because a row is only placed before a strictly larger slot (ascending) or a
		/// strictly smaller one (descending). An empty list returns at once.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, bool ascending)
		{
			short intLoop;
			int intMatch;
			ListViewItem[] objList;
			int intCount = listView.Items.Count;
			string strString1;
			string strString2;
			int intLoop2;
			int intLoop3;
			bool booDouble = true;
			bool booDate = true;
			int intDoubles = 0;
			int intDates = 0;
			string strTemp;
			short sngColumns;

			if (intCount < 1)
			{
				return;
			}

			// Each placeholder gets the text plus sngColumns extra subitems, one more than the
			// first row has. This matches CloneListViewItem copying all but the last subitem.
			sngColumns = (short)listView.Items[0].SubItems.Count;
			// Built-in sorting is switched off so the control does not reorder the items added
			// back at the end.
			listView.Sorting = System.Windows.Forms.SortOrder.None;

			this.Cursor = Cursors.WaitCursor;
			// "%&" marks a slot not yet filled. Slots fill from the front, so the first "%&" met
			// ends the sorted part.
			strTemp = "%&";
			objList = new ListViewItem[intCount];
			// initialize array with empty strings
			for (intLoop3 = 0; intLoop3 < intCount; intLoop3++)
			{
				objList[intLoop3] = new ListViewItem();
				objList[intLoop3].Text = strTemp;
				// initialize sub strings with empty strings
				for (intLoop2 = sngColumns; intLoop2 > 0; intLoop2--)
				{
					objList[intLoop3].SubItems.Add(strTemp);
				}
			}
			// first sort string values within objects array instead of manipulating lvwMain till the end
			for (intLoop = 0; intLoop < intCount; intLoop++)
			{
				// Setting intMatch past intCount below stops the scan once the row is placed. Each
				// row is compared against the filled slots from the front until its position is
				// found.
				intMatch = 0;
				while (intMatch < intCount)
				{ // count till number of items is reached or we need to break the loop at the right position
					// Swapping the operands turns the same less-than test into descending order:
					// the row goes before the first slot smaller than it.
					if (ascending == true)
					{  // ascending sorting borrows from descending
						strString1 = listView.Items[intLoop].SubItems[indexColumn].Text;
						strString2 = objList[intMatch].SubItems[indexColumn].Text;
					}
					else
					{
						strString2 = listView.Items[intLoop].SubItems[indexColumn].Text;
						strString1 = objList[intMatch].SubItems[indexColumn].Text;
					}
					strTemp = objList[intMatch].SubItems[indexColumn].Text;
					// While numeric mode is on, ',' or '.' in both values is rewritten to
					// strDecimal so a number using the other separator still parses. Only the
					// first comparison of each row test-parses the row's own value. The third
					// failure across the whole sort turns numeric comparison off for all remaining
					// rows, so up to two non-numbers are tolerated.
					if (booDouble == true)
					{
						try
						{
							if (strDecimal == ".")
							{
								strString1 = strString1.Replace(",", ".");
								strString2 = strString2.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								strString1 = strString1.Replace(".", ",");
								strString2 = strString2.Replace(".", ",");
							}
							if (intMatch == 0)
								System.Convert.ToDouble(ascending ? strString1 : strString2);
						}
						catch (Exception)
						{
							intDoubles = intDoubles + 1;
							if (intDoubles > 2)
							{
								booDouble = false;
							}
						}
					}
					// The same three-failure rule decides whether dates are tried, again testing
					// each row once.
					if (booDate == true && intMatch == 0)
					{
						try
						{
							DateTime dateTime = System.Convert.ToDateTime(ascending ? strString1 : strString2);
						}
						catch (Exception)
						{
							intDates = intDates + 1;
							if (intDates > 2)
							{
								booDate = false;
							}
						}
					}
					// CompareStrings runs even against an empty slot, but its result only matters
					// when the slot holds a value; an empty slot takes the row directly.
					if (CompareStrings(strString1, strString2, booDouble, booDate) < 0 && strTemp != "%&")
					{
						// This clever routine is used to make space for any new item in the array
						for (intLoop3 = intCount - 1; intLoop3 > intMatch; intLoop3--)
						{
							CloneListViewItem(objList[intLoop3], objList[intLoop3 - 1]);
						}
						CloneListViewItem(objList[intMatch], listView.Items[intLoop]);
						intMatch = intCount + 1;
					}
					else if (strTemp == "%&")
					{
						CloneListViewItem(objList[intMatch], listView.Items[intLoop]);
						intMatch = intCount + 1;
					}
					intMatch = intMatch + 1;
				}
			}
			// The list receives the placeholder objects, not the original rows, so only texts
			// carry over and other properties of the original items are not copied.
			listView.Items.Clear();
			for (intLoop3 = 0; intLoop3 < intCount; intLoop3++)
			{
				listView.Items.Add(objList[intLoop3]);
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Copies item2's text and subitem texts into item1, stopping before item1's last subitem,
		/// which covers every subitem a row has in SortListView. If item2 has fewer subitems, the
		/// index error is swallowed and copying just stops there.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				for (int intLoop = 0; intLoop < item1.SubItems.Count - 1; intLoop++)
				{
					item1.SubItems[intLoop].Text = item2.SubItems[intLoop].Text;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns -1, 0 or 1 for numbers and dates. Otherwise it returns the sign from culture-aware
		/// String.Compare. If a parse fails, it falls through to the text compare. If a number parse
		/// fails, dates are tried next when tryDate is set, then text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
		{
			short intCompare;
			// Both strings must parse for a numeric result; if only one does, comparison falls on
			// to dates and then text. Example "9" versus "10": numerically -1, while the text
			// compare would put "10" first.
			if (tryDouble == true)
			{
				try
				{
					double double1 = System.Convert.ToDouble(string1);
					double double2 = System.Convert.ToDouble(string2);
					if (double1 < double2)
					{
						intCompare = -1;
					}
					else if (double1 > double2)
					{
						intCompare = 1;
					}
					else
					{
						intCompare = 0;
					}
					return intCompare;
				}
				catch (Exception)
				{
				}
			}
			if (tryDate == true)
			{
				try
				{
					DateTime date1 = System.Convert.ToDateTime(string1);
					DateTime date2 = System.Convert.ToDateTime(string2);
					if (date1 < date2)
					{
						intCompare = -1;
					}
					else if (date1 > date2)
					{
						intCompare = 1;
					}
					else
					{
						intCompare = 0;
					}
					return intCompare;
				}
				catch (Exception)
				{
				}
			}

			return (short)String.Compare(string1, string2);
		}
		/// <summary>
		/// Dates are never tried with this overload, so non-numeric date-like text is ordered as
		/// text.
		/// </summary>
		private short CompareStrings(string string1, string string2, bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Returns true if strCheck, trimmed, matches any pattern in strSubStrings; patterns are
		/// split at ';' or '|' and trimmed. A lone "%" matches anything, "x" must equal the text
		/// exactly (case-sensitive), "x%" matches a prefix, "%x" a suffix, and "%x%" any
		/// containment. Blank input on either side returns false, and a null argument throws on
		/// Trim.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();
				int intFinds = 1;
				// The last character is skipped while counting, so a trailing separator adds no
				// extra slot: "a;" gives one slot and "a;b" gives two.
				for (int intLoop = 0; intLoop < strSubStrings.Length - 1; intLoop++)
				{
					if ((strSubStrings.Substring(intLoop, 1) == ";") || (strSubStrings.Substring(intLoop, 1) == "|"))
					{
						intFinds = intFinds + 1;
					}
				}
				string[] strSearch = new string[intFinds];
				for (int intLoop = 0; intLoop < strSearch.Length; intLoop++)
				{
					strSearch[intLoop] = "";
				}
				short intFind = 0;
				short intStartPos = 0;
				// The appended ";;" ensures the final pattern is also followed by a separator, so
				// the same loop extracts it; the break stops once every slot is filled.
				strSubStrings = strSubStrings + ";;";
				for (int intLoop = 0; intLoop < strSubStrings.Length - 1; intLoop++)
				{
					if ((strSubStrings.Substring(intLoop, 1) == ";") || (strSubStrings.Substring(intLoop, 1) == "|"))
					{
						strSearch[intFind] = strSubStrings.Substring(intStartPos, intLoop - intStartPos).Trim();
						intStartPos = (short)(intLoop + 1);
						intFind = (short)(intFind + 1);
						if (intFind == strSearch.Length)
						{
							break;
						}
					}
				}
				for (int intLoop = 0; intLoop < strSearch.Length; intLoop++)
				{
					if (strSearch[intLoop] == "%")
					{
						return true;
					}
					else if ((strSearch[intLoop].Replace("%", "").Length > 0) & (strSearch[intLoop].Replace("%", "").Length <= strCheck.Length))
					{
						if ((!(strSearch[intLoop].Contains("%"))) & (strSearch[intLoop] == strCheck))
						{
							return true;
						}
						else if ((strSearch[intLoop].Substring(strSearch[intLoop].Length - 1, 1) == "%") && (strSearch[intLoop].Substring(0, 1) == "%"))
						{
							strSearch[intLoop] = strSearch[intLoop].Substring(1, strSearch[intLoop].Length - 2);
							if (strCheck.Contains(strSearch[intLoop]) || strCheck == strSearch[intLoop])
							{
								return true;
							}
						}
						else if (strSearch[intLoop].Substring(strSearch[intLoop].Length - 1, 1) == "%")
						{
							strSearch[intLoop] = strSearch[intLoop].Substring(0, strSearch[intLoop].Length - 1);
							if (strSearch[intLoop].Length <= strCheck.Length)
							{
								string strSearch1 = strSearch[intLoop];
								if (strCheck.Substring(0, strSearch1.Length) == strSearch1)
								{
									return true;
								}
							}
						}
						else if (strSearch[intLoop].Substring(0, 1) == "%")
						{
							strSearch[intLoop] = strSearch[intLoop].Substring(1, strSearch[intLoop].Length - 1);
							if (strSearch[intLoop].Length <= strCheck.Length)
							{
								string strSearch2 = strSearch[intLoop];
								if (strCheck.Substring(strCheck.Length - strSearch[intLoop].Length, strSearch2.Length) == strSearch2)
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
			// With OCR off, the method returns "0" and ignores every argument.
			if (!ocrUse)
			{
				return "0";
			}
			string ocrNumber = "";
			// The parts are appended in slot order 1, 2, 3 given by their order fields. A part
			// whose order is outside 1–3 is left out, and parts sharing a slot appear as customer,
			// bill, organisation.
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
			// A short number is padded first with the start of fillOcrNumber, then with zeros up
			// to minimumOcrNumber. The zero string has 40 characters, so the second step pads by
			// at most 40.
			if (ocrNumber.Length < minimumOcrNumber)
			{
				short intGap = (short)(minimumOcrNumber - ocrNumber.Length);
				if (intGap > fillOcrNumber.Length)
				{
					intGap = (short)fillOcrNumber.Length;
				}
				ocrNumber = ocrNumber + fillOcrNumber.Substring(0, intGap);
			}
			if (ocrNumber.Length < minimumOcrNumber)
			{
				string strFill = "0000000000000000000000000000000000000000";
				ocrNumber = ocrNumber + strFill.Substring(0, minimumOcrNumber - ocrNumber.Length);
			}
			short intMaxSize = maximumOcrNumber;
			if (ocrNumber.Length > intMaxSize)
			{
				ocrNumber = ocrNumber.Substring(0, intMaxSize);
			}
			// The length becomes one digit: the second character of its decimal form, which for 10
			// to 99 is the last digit (15 gives "5"). A single-digit length is used as is.
			string intLength;
			intLength = Convert.ToString(ocrNumber.Length);
			if (intLength.Length > 1)
			{
				intLength = intLength.Substring(1, 1);
			}
			// Skip last number as a base
			ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2); 
			// Dropping two characters, then adding the length digit and the check digit, keeps the
			// final length equal to the counted length. Example: "1234567" with minimum 10 and
			// empty fill becomes "1234567000", with length digit "0", so "12345670" + "0" =
			// "123456700" plus its Luhn digit. A non-digit in any part makes GetLuhn's "E" the
			// last character.
			ocrNumber = ocrNumber + intLength;
			return ocrNumber + GetLuhn(ocrNumber);
		}

		/// <summary>
		/// With fileName false, '\\', '/' and ':' are kept, so a full path keeps its structure;
		/// with it true, the result can serve as a single file name.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName)
		{
			// Remove invalid characters from path
			path = path.Replace("'", "");
			path = path.Replace("*", "");

			// Remove all characters which are allowed within a path but not within a filename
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
		/// Returns true silently when the directory exists. Otherwise, with createPath, it asks in
		/// the language chosen by selectedLanguage (any code other than en, no, de or fi gets the
		/// Swedish text) and creates the directory on Yes. No, or a failed create after a message,
		/// returns false. Without createPath it only reports the path as invalid and returns false.
		/// </summary>
		private bool ValidPath(string path, bool createPath)
		{
			string strMessage;

			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath == true)
			{
				if (selectedLanguage == "en")
				{
					strMessage = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";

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
					return true;
				}
				catch (Exception)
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
					MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
			}
			MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return false;
		}

		/// <summary>
		/// Silent counterpart of ValidPath: true if the directory exists or could be created, false
		/// if checking or creating threw, with no message.
		/// </summary>
		private bool CreatePath(string path)
		{
			try
			{
				if (Directory.Exists(path))
				{
					return true;
				}
			}
			catch (Exception)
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
			}
			return false;
		}

		/// <summary>
		/// Sorts entries with the same front-filled insertion sort and number detection as
		/// SortListView, then refills the box with the sorted strings, so every entry becomes its
		/// ToString text. An empty box returns at once.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending)
		{
			short intLoop;
			int intMatch;
			short intItems = (short)comboBox.Items.Count;
			string strString1;
			string strString2;
			int intLoop3;
			bool booDouble = true;
			bool booDate = true;
			int intDoubles = 0;
			int intDates = 0;

			if (intItems < 1)
			{
				return;
			}
			string strTemp;
			string[] items;
			strTemp = "%&";
			items = new string[intItems];
			// initialize array with empty strings
			for (intLoop3 = 0; intLoop3 < intItems; intLoop3++)
			{
				items[intLoop3] = strTemp;
			}
			// first sort string values within objects array instead of manipulating lvwMain till the end
			for (intLoop = 0; intLoop < intItems; intLoop++)
			{
				// Setting intMatch to intItems + 1 on placement ends this for loop after its
				// increment.
				for (intMatch = 0; intMatch < intItems; intMatch++)
				{
					if (ascending == true)
					{
						strString1 = comboBox.Items[intLoop].ToString();
						strString2 = items[intMatch];
					}
					else
					{
						strString2 = comboBox.Items[intLoop].ToString();
						strString1 = items[intMatch];
					}
					strTemp = items[intMatch];
					if (booDouble == true)
					{
						try
						{
							if (strDecimal == ".")
							{
								strString1 = strString1.Replace(",", ".");
								strString2 = strString2.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								strString1 = strString1.Replace(".", ",");
								strString2 = strString2.Replace(".", ",");
							}
							if (intMatch == 0)
								System.Convert.ToDouble(ascending ? strString1 : strString2);
						}
						catch (Exception)
						{
							intDoubles = intDoubles + 1;
							if (intDoubles > 2)
							{
								booDouble = false;
							}
						}
					}
					// Unlike SortListView, this date test runs on every comparison and parses
					// strString1, which is the slot value when sorting descending.
					if (booDate == true)
					{
						try
						{
							DateTime dateTime = System.Convert.ToDateTime(strString1);
						}
						catch (Exception)
						{
							intDates = intDates + 1;
							if (intDates > 2)
							{
								booDate = false;
							}
						}
					}
					// This overload never compares as dates, so only numbers or text decide the
					// order.
					if (CompareStrings(strString1, strString2, booDouble) < 0 && strTemp != "%&")
					{
						// This clever routine is used to make space for any new item in the array
						for (intLoop3 = intItems - 1; intLoop3 > intMatch; intLoop3--)
						{
							items[intLoop3] = items[intLoop3 - 1];
						}
						items[intMatch] = comboBox.Items[intLoop].ToString();
						intMatch = intItems + 1;
					}
					else if (strTemp == "%&")
					{
						items[intMatch] = comboBox.Items[intLoop].ToString();
						intMatch = intItems + 1;
					}
				}
			}
			comboBox.Items.Clear();
			for (intLoop3 = 0; intLoop3 < intItems; intLoop3++)
			{
				comboBox.Items.Add(items[intLoop3]);
			}
		}

		/// <summary>
		/// Counts single-character matches of divider and adds one, giving the number of pieces and
		/// never 0. An empty phrase gives 1, and "a,,b" with "," gives 3. A longer divider never
		/// equals one character, so it yields 1.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			int intLoop;
			int intCount = phrase.Length;
			int intWordCount;
			intWordCount = 0;
			for (intLoop = 0; intLoop < intCount; intLoop++)
			{
				if (phrase.Substring(intLoop, 1) == divider)
				{
					intWordCount = intWordCount + 1;
				}
			}
			return intWordCount + 1;
		}

		/// <summary>
		/// Space-separated version that returns 0 for a blank phrase. Each space counts, so "a  b"
		/// with two spaces gives 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int intLoop;
			int intWords = phrase.Length;
			int intWordCount;
			intWordCount = 0;
			for (intLoop = 0; intLoop < intWords; intLoop++)
			{
				if (phrase.Substring(intLoop, 1) == " ")
				{
					intWordCount = intWordCount + 1;
				}
			}
			return intWordCount + 1;
		}

		/// <summary>
		/// Splits the trimmed phrase at each one-character divider, trimming every piece and
		/// keeping empty ones. CountWords sizes the array, so it has at least one entry: "" gives
		/// [""], ",a" gives ["", "a"], and "a," gives ["a", ""].
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short intWords = (short)CountWords(phrase, divider);
			if (intWords == 0)
			{
				string[] emptyString;
				emptyString = new string[1];
				emptyString[0] = "";
				return emptyString;
			}
			string[] words;
			words = new string[intWords];
			int intLoop;
			for (intLoop = 0; intLoop < words.Length; intLoop++)
			{
				words[intLoop] = "";
			}
			int intChars = -1;
			int intWord = 0;
			int intWordCount = 0;
			// intChars is set to -1 after a divider so that the next increment counts the next word
			// from zero.
			for (intLoop = 0; intLoop < phrase.Length; intLoop++)
			{
				intChars = intChars + 1;
				if (phrase.Substring(intLoop, 1).Contains(divider))
				{
					// After the increment intChars is at least 0 here, so every divider stores an
					// entry, empty between adjacent dividers.
					if (intChars >= 0)
					{ //if there is a word before phrase type ' ' then add word to array
						words[intWordCount] = phrase.Substring(intWord, intChars);
						words[intWordCount] = words[intWordCount].Trim();
						intWordCount = intWordCount + 1;
					}
					if (intWordCount == CountWords(phrase, divider))
					{
						break;
					}
					else
					{
						intWord = intLoop + 1;
						intChars = -1;
					}
				}
			}
			if (phrase.Length > 0)
			{
				// Example "a,b": at index 1 intChars is 1, so "a" is stored, intWord becomes 2 and
				// intChars -1. The loop ends with intChars 0, and Substring(2, 1) gives "b".
				words[intWordCount] = phrase.Substring(intWord, intChars + 1).Trim();
			}
			return words;
		}

		/// <summary>
		/// Splits on spaces only, collapsing runs of spaces. Empty pieces are not stored, and a
		/// blank phrase gives an empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			int intLoop;
			int intChars;
			string[] words = new string[CountWords(phrase)];
			intChars = 0;
			int intWord = 0;
			int intWordCount = 0;
			// Scanning starts at index 1 with intChars 0, so the first character is already inside
			// the first word. Example "ab cd": at index 2 intChars is 2, storing "ab", and the
			// tail then takes "cd".
			for (intLoop = 1; intLoop < phrase.Length; intLoop++)
			{
				intChars = intChars + 1;
				if (phrase.Substring(intLoop, 1).Contains(" "))
				{
					if (intChars != 0)
					{
						words[intWordCount] = phrase.Substring(intWord, intChars);
						intWordCount = intWordCount + 1;
					}
					if (intWordCount == CountWords(phrase))
					{
						break;
					}
					else
					{
						intWord = intLoop + 1;
						intChars = -1;
					}
				}
			}
			words[intWordCount] = phrase.Substring(intWord, intChars + 1);
			// CountWords counted every space, so repeated spaces left spare slots; resizing drops
			// them, and "a  b" shrinks from 3 to 2 entries.
			Array.Resize(ref words, intWordCount + 1);
			return words;
		}

		/// <summary>
		/// Convert a stored number (0, 1 or 2) to a UserAccess value
		/// </summary>
		private ExportListOrderFee.UserAccess ConvertToUserAccess(short i)
		{
			if (i == 0)
			{
				return ExportListOrderFee.UserAccess.None;
			}
			else if (i == 1)
			{
				return ExportListOrderFee.UserAccess.Limited;
			}
			else if (i == 2)
			{
				return ExportListOrderFee.UserAccess.Full;
			}

			// Any other number shows an error box and returns None rather than throwing.
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return UserAccess.None;
		}

		/// <summary>
		/// Number of ';' plus one, used to size GetServerStringArray's result; an empty phrase
		/// gives 1.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			int intLoop;
			int intCount = phrase.Length;
			int intWordCount;
			intWordCount = 0;
			for (intLoop = 0; intLoop < intCount; intLoop++)
			{
				if (phrase.Substring(intLoop, 1) == ";")
				{
					intWordCount = intWordCount + 1;
				}
			}
			return intWordCount + 1;
		}

		/// <summary>
		/// Splits on ';' and trims each entry. Blank input gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			int intLoop;
			int intChars;
			string[] words = new string[CountServerStrings(phrase)];
			intChars = 0;
			int intWordCount;
			intWordCount = 0;
			int intWord = 0;
			// Scanning starts at index 1, so the first character always belongs to the first
			// entry. Adjacent separators keep an empty entry, so "a;;b" gives "a", "", "b", and a
			// trailing ';' adds a final empty entry.
			for (intLoop = 1; intLoop < phrase.Length; intLoop++)
			{
				intChars = intChars + 1;
				if (phrase.Substring(intLoop, 1).Contains(";"))
				{
					if (intChars >= 0)
					{
						words[intWordCount] = phrase.Substring(intWord, intChars);
						words[intWordCount] = words[intWordCount].Trim();
						intWordCount = intWordCount + 1;
					}
					if (intWordCount == CountServerStrings(phrase))
					{
						break;
					}
					else
					{
						intWord = intLoop + 1;
						intChars = -1;
					}
				}
			}
			words[intWordCount] = phrase.Substring(intWord, intChars + 1).Trim();
			return words;
		}
	}
}
