/*
 * Tests and writes small binary settings files, fixes up file names and directories, computes Luhn
 * check digits that CreateOCR uses to build payment reference numbers, sorts ListView and ComboBox
 * contents, and matches or splits delimited text for the order agreement form. Before creating a
 * directory it asks the user, in the language held in selectedLanguage. Both sort methods fill a
 * placeholder array by insertion and rely on CompareStrings, which tries number, then date, then
 * text ordering. Number parsing follows the separator in strDecimal. GetWords and
 * GetServerStringArray size their result arrays from the matching Count methods.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class OrderAgreementInfo : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string, as
		/// BinaryWriter.Write(string) stores it, is exactly "Users". A missing file, an empty file
		/// or any other read error ends in the catch and gives false. Closing a stream that was
		/// never opened throws there too, and the inner catch absorbs that.
		/// </summary>
		private bool LoadUsersTest (string fileName)
		{
			FileStream settingsFileStream = null;
			try
			{
				settingsFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader settingsReader = new BinaryReader(settingsFileStream);
				if ((settingsReader.ReadString()) != "Users")
				{
					settingsFileStream.Close();
					return false;
				}
				settingsFileStream.Close();
			}
			catch (Exception)
			{
				try
				{
					settingsFileStream.Close();
				}
				catch (Exception) {}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Works like LoadUsersTest, but only the first eight characters must read "Settings", so a
		/// header with more text after that word also passes. A header shorter than eight
		/// characters makes Substring throw, and the catch turns that into false.
		/// </summary>
		private bool LoadSettingsTest (string fileName)
		{
			FileStream settingsFileStream = null;
			try
			{
				settingsFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader settingsReader = new BinaryReader(settingsFileStream);
				if ((settingsReader.ReadString()).Substring(0, 8)	!= "Settings")
				{
					settingsFileStream.Close();
					return false;
				}
				settingsFileStream.Close();
			}
			catch (Exception)
			{
				try
				{
					settingsFileStream.Close();
				}
				catch (Exception) {}
				return false;
			}
			return true;
		}

		private bool LoadFileSettings ()
		{
			return true;
		}

		/// <summary>
		/// Overwrites mainDirectory + "Ekonomi.bin" with two length-prefixed strings: first
		/// useAdvancedFileSettings as "True" or "False", then fileNameFileSettings, and a reader
		/// must take them back in that order. The path is plain concatenation, so mainDirectory
		/// must already end with a directory separator. Opening the file sits outside the try, so a
		/// failure there reaches the caller instead of returning false.
		/// </summary>
		private bool SaveFileSettings ()
		{
			FileStream settingsFileStream = new FileStream(mainDirectory+"Ekonomi.bin", FileMode.Create);
			BinaryWriter settingsWriter = new BinaryWriter(settingsFileStream);
			try
			{
				settingsWriter.Write((useAdvancedFileSettings).ToString());
				settingsWriter.Write(fileNameFileSettings);
			}
			catch (Exception)
			{
				return false;
			}
			settingsFileStream.Close();
			return true;
		}

		/// <summary>
		/// Example: ("report.v2.doc", ".pdf", true) gives "report.pdf", and with false it gives
		/// "report.v2.doc.pdf". A null or empty name yields "", and an empty extension returns the
		/// name untouched.
		/// </summary>
		private string SetFileNameExtension (string fileName, string extension, bool removeOtherExtensions)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return "";
			}
			else if (string.IsNullOrEmpty(extension))
			{
				return fileName;
			}
			else
			{
				// Every dot in the extension is dropped, not just a leading one, so ".tar.gz"
				// becomes "targz".
				extension = extension.Replace(".", "");
				if (removeOtherExtensions == true)
				{
					// Cuts at the first dot anywhere in the string, so a dot in a directory part
					// of a full path shortens the path there too.
					for (int i=0; i<fileName.Length; i++)
					{
						if ((fileName.Substring(i, 1)) == ".")
						{
							fileName = fileName.Substring(0, i);
							break;
						}
					}
				}
				return (fileName+"."+extension);
			}
		}

		/// <summary>
		/// Luhn test: after dashes and spaces are removed, digits are read from the right with
		/// weights 1, 2, 1, 2 and so on. A product above 9 counts as the product minus 9, and the
		/// number is valid when the total ends in 0. Example "18": 8×1 + 1×2 = 10, so true. Any
		/// other character makes Convert.ToInt16 throw and the result false, while an empty string
		/// totals 0 and returns true.
		/// </summary>
		private bool CheckLuhn (string strValue)
		{
			short intPoints=0;
			short intPosition=1;
			short intRegister=0;
			int intLength = strValue.Length;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			intLength = strValue.Length;

			for (int i=intLength; i>0; i--)
			{
				try
				{
					intPoints = (short)(Convert.ToInt16(strValue.Substring(i-1, 1)) * intPosition);
				}
				catch (Exception)
				{
					return false;
				}
				if (intPoints > 9)
				{
					intRegister = (short)(intRegister + intPoints - 9);
				}
				else
				{
					intRegister = (short)(intPoints + intRegister);
				}

				intPosition = (short)(intPosition + 1);
				if (intPosition == 3)
				{
					intPosition = 1;
				}
			}

			return (Convert.ToString(intRegister).EndsWith("0"));
		}

		/// <summary>
		/// Computes the check digit to append to strValue. Weights start at 2 because the rightmost
		/// digit here becomes second from the right once the check digit is added. Example "1": 1×2
		/// = 2, so the digit is 10 − 2 = 8, and CheckLuhn("18") is true. A character other than a
		/// digit, dash or space returns "E" instead of a digit.
		/// </summary>
		private string GetLuhn (string strValue)
		{
			short intPoints=0;
			short intPosition=2;
			short intRegister=0;
			int intLength = strValue.Length;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			intLength = strValue.Length;

			for (int i=intLength; i>0; i--)
			{
				try
				{
					intPoints = (short)(Convert.ToInt16(strValue.Substring(i-1, 1)) * intPosition);
				}
				catch (Exception)
				{
					return "E";
				}
				if (intPoints > 9)
				{
					intRegister = (short)(intRegister + intPoints - 9);
				}
				else
				{
					intRegister = (short)(intPoints + intRegister);
				}

				intPosition = (short)(intPosition + 1);
				if (intPosition == 3)
				{
					intPosition = 1;
				}

			}
				
			string strRegister = Convert.ToString(intRegister);
			string strTemp;
			short shortTemp;
			strTemp = strRegister.Substring(strRegister.Length-1, 1);
			shortTemp = (short)(10 - Convert.ToInt16(strTemp));
			// A total already ending in 0 would give 10, and mapping that to 0 keeps the result a
			// single digit.
			shortTemp = (shortTemp == 10) ? (short)0 : shortTemp;
			return (Convert.ToString(shortTemp));
		}

		/// <summary>
		/// Sorts the rows by the text in column indexColumn by building a new ordered array of
		/// placeholder items, then replacing the list contents with it. CloneListViewItem copies
		/// only texts, so the items added back are the new placeholder objects and carry no Tag,
		/// image or check state of the originals. indexColumn must be a valid subitem index for
		/// every row.
		/// </summary>
		private void SortListView (ListView listView, short indexColumn, bool ascending)
		{
			int i = listView.Items.Count;
			if (i >= 1)
			{
				short n = (short)(listView.Items[0].SubItems.Count);
				bool isDouble = true;
				bool isDate = true;
				// Turning the control's own sorting off keeps it from reordering the items as they
				// are re-added.
				listView.Sorting = SortOrder.None;
				this.Cursor = Cursors.WaitCursor;

				// Sätt upp sortListView
				string strTemp = "%&";
				// The sentinel "%&" marks a slot that is still empty, and a real cell holding
				// exactly that text is treated as empty too. Each placeholder gets the sentinel as
				// its main text plus n added subitems, so column indexes valid on the first row
				// are valid here.
				ListViewItem[] sortListView = new ListViewItem[i];
				for (int j=0; j < i; j++)
				{
					sortListView[j] = new ListViewItem();
					sortListView[j].Text = strTemp;
					for (int k=n; k > 0; k--)
					{
						sortListView[j].SubItems.Add(strTemp);
					}
				}
				// The column type is guessed while sorting. Numeric and date comparison start
				// enabled, and each is switched off for all later rows once a third row fails to
				// parse that way. Example: a column holding two text notes among numbers stays
				// numeric, and CompareStrings falls back to text only for pairs that do not parse.
				int doubleCounter = 0;
				int dateCounter = 0;
// Insertion pass: each source row a is compared with the filled slots in order. It goes in front
// of the first slot it sorts before, or into the first empty slot. Example, ascending "10", "9",
// "100": "10" fills slot 0, "9" sorts before it and shifts it down, and "100" passes both and
// fills slot 2. That gives 9, 10, 100, where plain text order would put "9" last.
for (int a=0; a < i; a++)
{
	for (int j=0; j < i; j++)
	{
		string stdString1;
		string stdString2;
		// Swapping the operands for descending order puts the row in front of the first slot that
		// sorts before it. In both directions, ties land after the rows already placed.
		if (ascending == true)
		{
			stdString1 = listView.Items[a].SubItems[indexColumn].Text;
			stdString2 = sortListView[j].SubItems[indexColumn].Text;

		}
		else
		{
			stdString2 = listView.Items[a].SubItems[indexColumn].Text;
			stdString1 = sortListView[j].SubItems[indexColumn].Text;
		}
		string strCompare2 = sortListView[j].SubItems[indexColumn].Text;
		if (isDouble == true)
		{
			try
			{
				// Both operands have their decimal separator normalised before the compare.
				if (strDecimal == ".")
				{
					stdString1 = stdString1.Replace (",", ".");
					stdString2 = stdString2.Replace(",", ".");
				}
				if (strDecimal == ",")
				{
					stdString1 = stdString1.Replace (".", ",");
					stdString2 = stdString2.Replace(".", ",");
				}
				// Only the first comparison for each row probes the value, so each row counts at
				// most once towards doubleCounter. The ternary picks the source row's value in
				// both directions.
				if (j == 0)
					Convert.ToDouble(ascending ? stdString1 : stdString2);
			}
			catch(Exception)
			{
				doubleCounter = doubleCounter + 1;
				if (doubleCounter > 2)
				{
					isDouble = false;
				}
			}
		}
		// The date probe follows the same once-per-row rule, and dateCounter switches date
		// comparison off on the third failing row.
		if (isDate == true && j == 0)
		{
			try
			{
				DateTime testDate = Convert.ToDateTime(ascending ? stdString1 : stdString2);
			}
			catch(Exception)
			{
				dateCounter = dateCounter + 1;
				if (dateCounter > 2)
				{
					isDate = false;
				}
			}
		}

		// Testar om rätt metod ska appliceras
		if ((CompareStrings(stdString1, stdString2, isDouble, isDate)<0) && strCompare2 != strTemp)
		{
			// Slot j is freed by moving every later slot down one, starting from the end. The last
			// slot is still empty at this point because fewer than i rows have been placed.
			for (int o = i-1; o > j; o = o - 1)
			{
				CloneListViewItem(sortListView[o], sortListView[o-1]);
			}
			CloneListViewItem(sortListView[j], listView.Items[a]);
			// Setting j past the end leaves the inner loop once the row is placed.
			j = i + 1;
		}
		else if (strCompare2 == strTemp)
		{
			CloneListViewItem(sortListView[j], listView.Items[a]);
			j = i + 1;
		}
	}
}
				// Töm listView
				listView.Items.Clear();
				
				// Lägg in item från sortListView i listView
				for (int j = 0; j < i; j++)
				{
					listView.Items.Add(sortListView[j]);
				}
				// Returnera markörikon
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the main text and the first SubItems.Count − 1 subitem texts of item1 from item2.
		/// Any exception, such as item2 having fewer subitems, is swallowed and leaves item1 partly
		/// updated.
		/// </summary>
		private void CloneListViewItem (ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				for (int w = 0; w < (item1.SubItems.Count - 1); w++)
				{
					item1.SubItems[w].Text = item2.SubItems[w].Text;
				}
			}
			catch (Exception) {}
		}

		// Retunerar 1 om string1 är större än string2
		// Retunerar 0 om strängarna är lika
		// Retunerar -1 om string1 är mindre än string2
		private short CompareStrings (string string1, string string2, bool tryDouble, bool tryDate)
		{
			if (tryDouble == true)
			{
				try
				{
					double double1 = Convert.ToDouble(string1);
					double double2 = Convert.ToDouble(string2);
					if (double1 < double2)
					{return -1;}
					if (double1 > double2)
					{return 1;}
					return 0;
				}
				catch (Exception) {}
			}
			if (tryDate == true)
			{
				try
				{
					DateTime date1 = Convert.ToDateTime(string1);
					DateTime date2 = Convert.ToDateTime(string2);
					if (date1 < date2)
					{return -1;}
					if (date1 > date2)
					{return 1;}
					return 0;
				}
				catch (Exception) {}
			}
			// String.Compare here is culture-aware. The callers in this file only test whether the
			// result is below zero.
			return (short)(String.Compare(string1, string2));
		}
		/// <summary>
		/// This overload never compares as dates, and SortComboBox uses it.
		/// </summary>
		private short CompareStrings (string string1, string string2, bool tryDouble)
		{
			return CompareStrings (string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
		/// separated by ';' or '|'. "%" alone matches anything, "x%" matches a prefix, "%x" a
		/// suffix, and "%x%" any occurrence. A pattern without "%" must equal strCheck exactly.
		/// Matching is case-sensitive, a "%" only in the middle of a pattern never matches, and
		/// blank input on either side gives false.
		/// </summary>
		private bool CheckStringForSubstrings (string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
			{
				strCheck = strCheck.Trim();

				string[] subStringArray;
				int numberOfSubStrings=1;
				// A separator in the last position is not counted, since the list ends there
				// anyway. Example: "abc%;%xyz|foo" gives three entries.
				for (int i=0; i<(strSubStrings.Length-1); i++)
				{
					if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1)) == "|")
					{
						numberOfSubStrings = numberOfSubStrings + 1;
					}
				}
				subStringArray = new string[numberOfSubStrings];
				for (int i=0; i<subStringArray.Length; i++)
				{
					subStringArray[i] = "";
				}

				short subStringIndex=0;
				short subStringStart=0;
				// The appended ";;" closes the final pattern so the split loop stores it. The loop
				// stops as soon as every entry is filled.
				strSubStrings = strSubStrings + ";;";
				for (int i=0; i<(strSubStrings.Length-1); i++)
				{
					if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1)) == "|")
					{
						subStringArray[subStringIndex] = strSubStrings.Substring(subStringStart, i - subStringStart).Trim();
						subStringStart = (short)(i + 1);
						subStringIndex = (short)(subStringIndex + 1);
						if (subStringIndex == subStringArray.Length)
						{
							break;
						}
					}
				}

				for (int i=0; i<subStringArray.Length; i++)
				{
					if (subStringArray[i] == "%")
					{
						return true;
					}
					else if ((subStringArray[i].Replace("%", "").Length > 0) && subStringArray[i].Replace("%", "").Length <= strCheck.Length)
					{
						if ((subStringArray[i].Contains("%") == false) && (subStringArray[i] == strCheck))
						{
							return true;
						}
						else if ((subStringArray[i].Substring(subStringArray[i].Length - 1, 1) == "%") && (subStringArray[i].Substring(0, 1))   == "%")
						{
							// Strips the outer "%" pair, so "%abc%" searches for "abc" anywhere in
							// strCheck.
							subStringArray[i] = subStringArray[i].Substring(1, subStringArray[i].Length - 2);
							if ((strCheck.Contains(subStringArray[i])) || (strCheck == subStringArray[i]))
							{
								return true;
							}
						}
						else if ((subStringArray[i].Substring(subStringArray[i].Length - 1, 1) == "%"))
						{
							subStringArray[i] = subStringArray[i].Substring(0, subStringArray[i].Length - 1);
							if (subStringArray[i].Length <= strCheck.Length)
							{
								string strTemp = subStringArray[i];
								if (strCheck.Substring(0, strTemp.Length) == strTemp)
								{
									return true;
								}
							}
						}
						else if ((subStringArray[i].Substring(0, 1))   == "%")
						{
							subStringArray[i] = subStringArray[i].Substring(1, subStringArray[i].Length-1);
							if (subStringArray[i].Length <= strCheck.Length)
							{
								string strTemp = subStringArray[i];
								if (strCheck.Substring(strCheck.Length - subStringArray[i].Length, strTemp.Length) == strTemp)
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
		/// Builds a payment reference from up to three number parts, placing each at the position
		/// 1, 2 or 3 held in its order field. A part with any other order value is left out, and
		/// parts sharing a position follow in customer, bill, organisation order. With ocrUse off
		/// it returns "0".
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (ocrUse == false)
			{
				return "0";
			}

			// Sätter ihop de olika nummerframställarna i rätt ordning
			string strOcrNumber = "";
			if (ocrCustomerNumberOrder == 1)
			{
				strOcrNumber = strOcrNumber + customerNumber;
			}
			if (ocrBillNumberOrder == 1)
			{
				strOcrNumber = strOcrNumber + billNumber;
			}
			if (ocrOrganisationNumberOrder == 1)
			{
				strOcrNumber = strOcrNumber + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 2)
			{
				strOcrNumber = strOcrNumber + customerNumber;
			}
			if (ocrBillNumberOrder == 2)
			{
				strOcrNumber = strOcrNumber + billNumber;
			}
			if (ocrOrganisationNumberOrder == 2)
			{
				strOcrNumber = strOcrNumber + organisationNumber;
			}
			if (ocrCustomerNumberOrder == 3)
			{
				strOcrNumber = strOcrNumber + customerNumber;
			}
			if (ocrBillNumberOrder == 3)
			{
				strOcrNumber = strOcrNumber + billNumber;
			}
			if (ocrOrganisationNumberOrder == 3)
			{
				strOcrNumber = strOcrNumber + organisationNumber;
			}

			// Fyller till med nollor i slutet om OCR-numret är kortare än det ska vara
			if (strOcrNumber.Length < minimumOcrNumber)
			{
				// Padding takes characters from fillOcrNumber first, at most its whole length, and
				// then zeros for any remaining gap.
				short tempInt = (short)(minimumOcrNumber - strOcrNumber.Length);
				if (tempInt > fillOcrNumber.Length)
				{
					tempInt = (short)(fillOcrNumber.Length);
				}
				strOcrNumber = strOcrNumber + fillOcrNumber.Substring(0, tempInt);
			}
			if (strOcrNumber.Length < minimumOcrNumber)
			{
				// The zero run holds 40 characters, so this step needs the remaining gap to be no
				// more than 40.
				string nullTitel = "0000000000000000000000000000000000000000";
				strOcrNumber = strOcrNumber + nullTitel.Substring(0, (minimumOcrNumber - strOcrNumber.Length));
			}

			// Begränsar längden på OCR-numret 
			short topValue = maximumOcrNumber;
			if (strOcrNumber.Length > topValue)
			{
				strOcrNumber = strOcrNumber.Substring(0, topValue);
			}

			// Lägg till längdindex
			var strLength = Convert.ToString(strOcrNumber.Length);
			// The length digit is the only digit for lengths below 10 and the last digit for
			// lengths 10 to 99.
			if (strLength.Length > 1)
			{
				strLength = strLength.Substring(1, 1);
			}
			// Dropping two characters, adding the length digit and then the Luhn digit restores
			// the length fixed above. Example: 14 characters give "4", 12 remain, adding "4" makes
			// 13, and the check digit makes 14, so the length digit matches the final length. The
			// number must be at least two characters long or Substring throws. A part containing
			// anything but digits, dashes or spaces makes GetLuhn return "E", which becomes the
			// last character.
			strOcrNumber = strOcrNumber.Substring(0, strOcrNumber.Length - 2);
			strOcrNumber = strOcrNumber + strLength;

			// Lägg till Luhn-nummer
			return strOcrNumber + GetLuhn(strOcrNumber);
		}

		/// <summary>
		/// Always strips apostrophes and asterisks. With fileName true it also strips colons, both
		/// slashes, question marks, double quotes, angle brackets and pipes, so a full path passed
		/// with fileName false keeps its separators and drive colon.
		/// </summary>
		private string RemoveInvalidPathChar (string path, bool fileName)
		{
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == true)
			{
				path = path.Replace(":", "");
				path = path.Replace(@"\", "");
				path = path.Replace(@"/", "");
				path = path.Replace("/", "");
				path = path.Replace("?", "");
				path = path.Replace(@"""", "");
				path = path.Replace("<", "");
				path = path.Replace(">", "");
				path = path.Replace(@"|", "");
			}
			return path;
		}

		/// <summary>
		/// Returns true at once for an existing directory. Otherwise, with createPath set, it asks
		/// the user whether to create the directory and returns true only on Yes and a successful
		/// creation. Without createPath it only reports the path as invalid. Messages follow
		/// selectedLanguage: "en", "no", "de" and "fi" are checked, and every other value falls
		/// back to Swedish. Every refusal or failure returns false.
		/// </summary>
		private bool ValidPath (string path, bool createPath)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			if (createPath == true)
			{
				string strMessage;
				if (this.selectedLanguage == "en")
				{
					strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question)  == DialogResult.No)
				{
					return false;
				}
				try
				{
					System.IO.Directory.CreateDirectory(path);
					return true;
				}
				catch (Exception)
				{
					string strMessage2;
					if (this.selectedLanguage == "en")
					{
						strMessage2 = "Could not create directory.";
					}
					else if (this.selectedLanguage == "no")
					{
						strMessage2 = "Kunne ikke opprette mappen.";
					}
					else if (this.selectedLanguage == "de")
					{
						strMessage2 = "Kunne ikke oprette mappe.";
					}
					else if (this.selectedLanguage == "fi")
					{
						strMessage2 = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						strMessage2 = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show (strMessage2, GetMessageTitle(strMessage2), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			else
			{
				string strMessage;
				if (this.selectedLanguage == "en")
				{
					strMessage = "The path is invalid.";
				}
				else if (this.selectedLanguage == "no")
				{
					strMessage = "Filbanen er ugyldig.";
				}
				else if (this.selectedLanguage == "de")
				{
					strMessage = "Filstien er ugyldig.";
				}
				else if (this.selectedLanguage == "fi")
				{
					strMessage = "Hakemistoa ei voitu luoda.";
				}
				else
				{
					strMessage = "Sökvägen är ogiltig.";
				}
				MessageBox.Show (strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return false;
		}

		/// <summary>
		/// Silent counterpart of ValidPath: returns true when the directory exists or
		/// Directory.CreateDirectory succeeds, which also creates missing parent directories. Any
		/// exception gives false with no message.
		/// </summary>
		private bool CreatePath(string path)
		{
			if (Directory.Exists(path))
			{
				return true;
			}
			try
			{
				System.IO.Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Applies the same insertion sort as SortListView to the items' ToString texts. The box is
		/// refilled with those strings, so items that were other objects come back as their text.
		/// The three-argument CompareStrings orders values as numbers or as text, not as dates.
		/// </summary>
		private void SortComboBox (ComboBox comboBox, bool ascending)
		{
			short i = (short)comboBox.Items.Count;
			if (i >= 1)
			{
				// Sätt upp sortComboBox
				string[] sortComboBox = new string[i];
				// "%&" again marks an empty slot, and an item whose text is exactly "%&" is
				// treated as one.
				string strTemp = "%&";
				for (int j=0; j < i; j++)
				{
					sortComboBox[j] = strTemp;
				}
				bool isDouble = true;
				bool isDate = true;
				
				string stdString1;
				string stdString2;
				int k;
				int doubleCounter = 0;
				int dateCounter = 0;
				for (int a=0; a<i; a++)
				{
					for (int j=0; j<i; j++)
					{
						if (ascending == true)
						{
							stdString1 = comboBox.Items[a].ToString();
						    stdString2 = sortComboBox[j].ToString();

						}
						else
						{
							stdString2 = comboBox.Items[a].ToString();
							stdString1 = sortComboBox[j].ToString();
						}

						string strCompare2 = sortComboBox[j].ToString();
						if (isDouble == true)
						{
							try
							{
								if (strDecimal == ".")
								{
									stdString1 = stdString1.Replace (",", ".");
									stdString2 = stdString2.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									stdString1 = stdString1.Replace (".", ",");
									stdString2 = stdString2.Replace(".", ",");
								}
								if (j == 0)
									Convert.ToDouble(ascending ? stdString1 : stdString2);
							}
							catch(Exception)
							{
								doubleCounter = doubleCounter + 1;
								if (doubleCounter > 2)
								{
									isDouble = false;
								}
							}
						}
						if (isDate == true)
						{
							try
							{
								DateTime testDate = Convert.ToDateTime(stdString1);
							}
							catch(Exception)
							{
								dateCounter = dateCounter + 1;
								if (dateCounter > 2)
								{
									isDate = false;
								}
							}
						}
						// Testar om rätt metod ska appliceras
						if ((CompareStrings(stdString1, stdString2, isDouble)<0) && strCompare2 != strTemp)
						{
							// Same shift as in SortListView: the last slot is still empty while
							// fewer than i items have been placed.
							for (int o = i-1;  o > j; o = o - 1)
							{
								sortComboBox[o] = sortComboBox[o-1];
							}
							sortComboBox[j] = comboBox.Items[a].ToString();
							j = i + 1;
						}
						else if (strCompare2 == strTemp)
						{
							sortComboBox[j] = comboBox.Items[a].ToString();
							j = i + 1;
						}
					}
				}
				// Töm comboBox
				comboBox.Items.Clear();
				// Lägg in item från sortComboBox i comboBox
				for (k = 0; k < i; k++)
				{
					comboBox.Items.Add(sortComboBox[k]);
				}
			}
		}

		/// <summary>
		/// Counts the one-character divider in the trimmed phrase and adds one, so "a;;b" with ";"
		/// gives 3 and an empty phrase gives 1. A divider longer than one character never equals a
		/// one-character substring, so the result is then 1.
		/// </summary>
		private int CountWords (string phrase, string divider)
		{
			phrase = phrase.Trim();

			int numberOfDivider = 0;
			int phraseLength = phrase.Length;
			for (int g=0; g < phraseLength; g++)
			{
				if ((phrase.Substring(g, 1)) == divider)
				{
					numberOfDivider = numberOfDivider + 1;
				}
			}
			return (numberOfDivider + 1);
		}

		/// <summary>
		/// Counts space-separated words, and an empty or blank phrase gives 0. Every space counts,
		/// so "a  b" gives 3 although it holds two words.
		/// </summary>
		private int CountWords (string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			int numberOfDivider = 0;
			int phraseLength = phrase.Length;
			for (int g=0; g < phraseLength; g++)
			{
				if ((phrase.Substring(g, 1)) == " ")
				{
					numberOfDivider = numberOfDivider + 1;
				}
			}
			return (numberOfDivider + 1);
		}

		/// <summary>
		/// Splits the trimmed phrase at each divider, trims each piece and keeps empty pieces.
		/// "a,,b" with "," gives "a", "", "b", and "a," gives "a", "". The result length equals
		/// CountWords(phrase, divider).
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			short NumberOfWords = (short)CountWords(phrase, divider);
			if (NumberOfWords == 0)
			{
				string[] strArray0 = {""};
				return strArray0;
			}
			string[] strArray = new string [NumberOfWords];
			for (int i=0; i < strArray.Length; ++i)
			{
				strArray[i] = "";
			}

			// wordIndex counts the characters since letterStart, so at a divider it equals the
			// length of the piece before it. The final piece is taken after the loop.
			int wordIndex = -1;
			int letterStart = 0;
			int numberOfWords = 0;
			for (int i=0; i<phrase.Length; i++)
			{
				wordIndex = wordIndex + 1;
				if ((phrase.Substring(i, 1)).Contains(divider) == true)
				{
					if (wordIndex >= 0)
					{
					strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex);
					strArray[numberOfWords] = strArray[numberOfWords].Trim();
					numberOfWords = numberOfWords + 1;
					}
					if (numberOfWords == CountWords(phrase, divider))
					{
						return strArray;
					}
					letterStart = i + 1;
					wordIndex = -1;
				}
			}
			if (phrase.Length > 0)
			{
				strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex + 1).Trim();
			}
			return strArray;
		}

		/// <summary>
		/// Splits the trimmed phrase at spaces only, so tabs and other whitespace stay inside
		/// words. An empty or blank phrase gives an empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				string[] strArray0 = new string[0];
				return strArray0;
			}
			string[] strArray = new string [CountWords(phrase)];

			// The loop starts at index 1 because the trimmed phrase cannot begin with a space, so
			// wordIndex starts at 0 already counting that first character.
			int wordIndex = 0;
			int letterStart = 0;
			int numberOfWords = 0;
			for (int i=1; i<phrase.Length; i++)
			{
				wordIndex = wordIndex + 1;
				if ((phrase.Substring(i, 1)).Contains(" ") == true)
				{
					if (wordIndex != 0)
					{
						strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex);
						numberOfWords = numberOfWords + 1;
					}
					if (numberOfWords == CountWords(phrase))
					{
						return strArray;
					}
					letterStart = i + 1;
					wordIndex = -1;
				}
			}
			// Whatever follows the last space becomes the final word. Consecutive spaces give
			// no empty entries.
			strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex + 1);
			// The array was sized by CountWords, which counts every space, so it is cut back to
			// the words actually stored. For example, "a  b" fills two of three slots.
			Array.Resize(ref strArray, numberOfWords + 1);
			return strArray;
		}

		/// <summary>
		/// Maps the stored numbers 0, 1 and 2 to UserAccess.None, Limited and Full. Any other value
		/// shows an error box and falls back to None.
		/// </summary>
		private UserAccess ConvertToUserAccess (short i)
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
			
			MessageBox.Show ("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return UserAccess.None;
		}

		/// <summary>
		/// Counts the ';'-separated entries in the trimmed phrase as separators plus one, so a
		/// blank phrase still gives 1. GetServerStringArray checks for blank input itself before
		/// sizing its array with this.
		/// </summary>
		private int CountServerStrings (string phrase)
		{
			phrase = phrase.Trim();

			int numberOfDivider = 0;
			int phraseLength = phrase.Length;
			for (int g=0; g < phraseLength; g++)
			{
				if ((phrase.Substring(g, 1)) == ";")
				{
					numberOfDivider = numberOfDivider + 1;
				}
			}
			return (numberOfDivider + 1);
		}

		/// <summary>
		/// Splits a ';'-separated list into trimmed entries, so "srv1; srv2" gives "srv1" and
		/// "srv2". Doubled separators leave empty entries, as in "a;;b", which gives "a", "", "b".
		/// A blank phrase gives an empty array.
		/// </summary>
		private string[] GetServerStringArray (string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				string[] strArray0 = new string[0];
				return strArray0;
			}
			string[] strArray = new string [CountServerStrings(phrase)];

			int wordIndex = 0;
			int letterStart = 0;
			int numberOfWords = 0;
			// As in GetWords(phrase), scanning starts at index 1, so the character at index 0
			// always belongs to the first entry.
			for (int i=1; i<phrase.Length; i++)
			{
				wordIndex = wordIndex + 1;
				if ((phrase.Substring(i, 1)).Contains(";") == true)
				{
					if (wordIndex >= 0)
					{
						strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex);
						strArray[numberOfWords] = strArray[numberOfWords].Trim();
						numberOfWords = numberOfWords + 1;
					}
					if (numberOfWords == CountServerStrings(phrase))
					{
						return strArray;
					}
					letterStart = i + 1;
					wordIndex = -1;
				}
			}
			// The final segment is trimmed like the earlier ones.
			strArray[numberOfWords] = phrase.Substring(letterStart, wordIndex + 1).Trim();
			return strArray;
		}
	}
}
