/*
 * A Windows Forms partial class that bundles helper routines: binary header checks and a settings
 * writer, file-name and path clean-up with localised prompts, Luhn check-digit verification and
 * generation, in-place sorting of ListView and ComboBox contents, semicolon/pipe wildcard
 * matching, and word or entry splitting. CreateOCR builds a reference string from form settings
 * and finishes it with GetLuhn, so CheckLuhn accepts its result. Both sorters follow the same
 * algorithm and order values through CompareStrings. The helpers read form fields such as
 * strDecimal, selectedLanguage, mainDirectory and the ocr settings but keep no state of their own
 * between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Ekonomi
{
	/// <summary>
	/// This class is used when checking different type of logical structures.
	/// </summary>
    public partial class Supplier : System.Windows.Forms.Form
	{
        #region Settings

        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string is exactly
        /// "Users"; any failure to open or read gives false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream file = null;
            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                // BinaryReader.ReadString reads a length-prefixed string, so this matches only
                // files whose header was written by BinaryWriter.Write(string).
                string textRead = new BinaryReader(file).ReadString();

                if (textRead != "Users" )
                {
                    file.Close();
                    return false;
                }
                file.Close();
            }
            catch (Exception ex)
            {
                // file is still null when the FileStream constructor threw, so this Close is
                // wrapped to absorb that exception too.
                try { file.Close(); }
                catch (Exception ex1) { }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same check as LoadUsersTest, except only the first eight characters must be "Settings",
        /// so longer headers that start with it also pass.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream file = null;
            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                
                string textRead = new BinaryReader(file).ReadString();
                // A header shorter than eight characters makes Substring throw, which the catch
                // turns into false.
                if (textRead.Substring(0, 8) != "Settings")
                {
                    file.Close();
                    return false;
                }
                file.Close();
            }
            catch (Exception ex)
            {
                try { file.Close(); }
                catch (Exception ex1) { }
                return false;
            }
            return true;
        }
        #endregion

        #region File Settings
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadFileSettings()
		{
            return true;
		}

		/// <summary>
		/// Overwrites the file with two length-prefixed strings in a fixed order, the flag and then
		/// the file name, and returns false if writing throws.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			// mainDirectory is joined without a separator, so it must already end with one for the
			// file to land inside that directory.
			FileStream file = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter written = new BinaryWriter(file);
			
			try
			{
				bool s = useAdvancedFileSettings;
				// The bool is stored as its text form, "True" or "False", not as a binary bool.
				written.Write(s.ToString());
				written.Write(fileNameFileSettings);
			}
			catch (Exception ex)
			{
				return false;
			}
			file.Close();
			return true;
		}
		#endregion

		#region SetFileNameExtension
		/// <summary>
		/// Add a file extension to a filename.
		/// </summary>
		/// <param name="fileName">The path to the file, including the filename to alter.</param>
		/// <param name="extension">The string containing the file extension to add.</param>
		/// <param name="removeOtherExtensions">Removes other extensions, whatever they might be.</param>
		/// <returns></returns>
		private string SetFileNameExtension(string fileName,  string extension, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool removeOtherExtensions)
		{
			bool solution = true;
			
			// A null or empty file name gives "", while an empty extension leaves the name
			// unchanged.
			if (String.IsNullOrEmpty(fileName)) return "";
			if (String.IsNullOrEmpty(extension)) return fileName;
						
			// Every dot is removed from the extension, so ".txt" and "txt" give the same result,
			// and "tar.gz" becomes "targz".
			extension = extension.Replace(".", "");

			if (removeOtherExtensions == solution)
			{
				// The cut happens at the first dot anywhere in the string, directory part
				// included: "C:\data.v2\report.old" with "txt" becomes "C:\data.txt". Without
				// removal, "report.old" becomes "report.old.txt".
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
		#endregion

		#region Luhn
		/// <summary>
		/// Use Luhn to check the value of a string.
		/// </summary>
		/// <param name="strValue">String to check.</param>
		/// <returns></returns>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{		
			bool success = true;

			short i;
			short shtLuhn = 1;
			short shtWeight = 0;       
			short shtSubStr = 0;

			// Hyphens and spaces are ignored; any other non-digit makes the check fail. An empty
			// string sums to 0 and passes.
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
            
			// Digits are read from the right with weights 1, 2, 1, 2, and so on, starting at 1
			// because the rightmost digit is the check digit itself.
			for (i=(short)strValue.Length; i>0; i--)
			{
				try
				{
					shtSubStr = (short)(Convert.ToInt16(strValue.Substring(i-1, 1)) * shtLuhn);
				}
				catch (Exception ex)
				{
					return false;
				}
				// A doubled digit above 9 counts as its digit sum, found by subtracting 9: 7×2=14
				// adds 5.
				if (shtSubStr > 9) shtWeight = (short)((shtWeight + shtSubStr) -9);
				else shtWeight = (short)(shtSubStr + shtWeight);
				shtLuhn ++;

				if (shtLuhn == 3) shtLuhn = 1;
			}

			// The number is valid when the weighted sum ends in 0. For "18": 8×1=8 and 1×2=2 give
			// 10, so it passes.
			if (Convert.ToString(shtWeight).EndsWith("0") == success) return true;

			return false;
		}

		/// <summary>
		/// Applies the Luhn to a string and returns the result.
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		private string GetLuhn(string strValue)
		{
			short i;
			// The weighting starts at 2 because the digit returned here will be appended on the
			// right, shifting every existing digit one place left of it. A non-digit returns "E"
			// instead of a digit.
			short shtLuhn = 2;
			short shtWeight = 0;       
			short shtSubStr = 0;
            
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
            
			for (i=(short)strValue.Length; i>0; i--)
			{
				try
				{
					shtSubStr = (short)(Convert.ToInt16(strValue.Substring(i-1, 1)) * shtLuhn);
				}
				catch (Exception ex)
				{
					return "E";
				}
				if (shtSubStr > 9) shtWeight = (short)((shtWeight + shtSubStr) -9);
				else shtWeight = (short)(shtSubStr + shtWeight);
				shtLuhn ++;
				if (shtLuhn == 3) shtLuhn = 1;
			}

			string test = Convert.ToString(shtWeight);
			string strNumberROne = test.Substring(test.Length-1 , 1);
			// The check digit tops the sum up to the next multiple of ten. For "1", the sum is 2,
			// so 10−2=8 and "18" passes CheckLuhn; a sum ending in 0 gives 10, which becomes 0.
			shtWeight = (short)(10 - Convert.ToInt16(strNumberROne));
			if (shtWeight == 10) shtWeight = 0;

			return Convert.ToString(shtWeight);
		}

		#endregion
		
		#region SortListView
		/// <summary>
		/// Sorts the items in place by the text in column indexColumn. Each item is inserted into a
		/// new array filled with placeholder items, then the control is refilled from it. The work
		/// is quadratic in the item count.
		/// </summary>
		private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ascending)
		{
			bool solution = true;
			if (listView.Items.Count < 1) return;
			
			short shtSubCount;
			short i;
			int j;
			int k;
			int intASC;
			int intDouble = 0, intDate = 0;
			string strComp;
			short shtCompare;
			ListViewItem[] listNewItems;
			bool useDouble = true;
			bool useDate = true;
			string strLVDescription;
			double dblCompare;
			DateTime datetimeCompare;

			i = (short)listView.Items.Count;
			shtSubCount = (short)listView.Items[0].SubItems.Count;

			useDouble = true;
			useDate = true;

			//Prepare ListView for sorting
			listView.Sorting = SortOrder.None;
			// Sorting was set to None just above so that the final re-adding keeps this order
			// instead of the control's own text ordering.
			this.Cursor = Cursors.WaitCursor;

			// "%&" marks a slot that has not been filled yet. Any slot whose column text equals it
			// is treated as empty.
			strLVDescription = "%&";

			//Create temporary ListView

			listNewItems = new ListViewItem[i];
			for (j=0; j<i; j++)
			{
				listNewItems[j] = new ListViewItem();
				listNewItems[j].Text = strLVDescription;
				for (k=0; k<shtSubCount; k++)
				{
					// A new ListViewItem already holds one subitem for its Text, so each
					// placeholder ends up with shtSubCount+1 subitems, which is enough for
					// CloneListViewItem to copy every column of a source item.
					listNewItems[j].SubItems.Add(strLVDescription);
				}
			}

			// Each source item scans the slots from the top and stops at the first filled slot it
			// should precede or at the first empty slot, whichever comes first.
			for (intASC=0; intASC<i; intASC++)
			{
				for (j=0; j<i; j++)
				{
                    string str1;
                    string str2;

                    // Swapping the operands for descending order reverses the "comes before" test
                    // without needing a second comparison routine.
                    if (ascending == true)
                    {
                        str1 = listView.Items[intASC].SubItems[indexColumn].Text;
                        str2 = listNewItems[j].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        str2 = listView.Items[intASC].SubItems[indexColumn].Text;
                        str1 = listNewItems[j].SubItems[indexColumn].Text;
                    }

					strComp = listNewItems[j].SubItems[indexColumn].Text;

                    if (useDouble == true)
                    {
                        try
                        {
                            // The separator is normalised to strDecimal in str1 and str2, for the
                            // probe and for the comparison.
                            if(strDecimal == ".") { str1 = str1.Replace(",", "."); str2 = str2.Replace(",", "."); }
                            if(strDecimal == ",") { str1 = str1.Replace(".", ","); str2 = str2.Replace(".", ","); }
                            // The number probe runs once per source item, at j==0. After the third
                            // item that fails to parse, numeric comparison is switched off for the
                            // rest of the sort.
                            if (j == 0)
                                Convert.ToDouble(ascending ? str1 : str2);
                        }
                        catch (Exception fail)
                        {
                            intDouble++;
                            if (intDouble > 2) useDouble = false;
                        }
                    }

					if (useDate == true && j == 0)
					{
  						try
						{
							datetimeCompare = Convert.ToDateTime(ascending ? str1 : str2);
						}
						catch (Exception fail)
						{
							intDate++;
							if (intDate > 2) useDate = false;
						}
					}

					// Only a strictly smaller result inserts before a filled slot, so items with
					// equal keys keep their original relative order.
					if (CompareStrings(str1, str2, useDouble, useDate) < 0 && strComp != strLVDescription)
					{
						// Slots from j downward are shifted one place toward the end. The last
						// slot is overwritten, but it is still a placeholder because fewer than i
						// items have been placed.
						for (k=i-1; k>j; k--)
						{
							CloneListViewItem(listNewItems[k], listNewItems[k-1]);
						}
						// The source item is copied from listView, so the stored text is the
						// original and not the separator-normalised copy used for comparing.
						CloneListViewItem(listNewItems[j], listView.Items[intASC]); 

						j=i+1; //Break
					}
					else if (strComp == strLVDescription) 
					{
						CloneListViewItem(listNewItems[j], listView.Items[intASC]);
						j=i+1; //Break
					}
				}
			}
			// The placeholders are added to the control after all their texts have been
			// overwritten with copies of the real items.
			listView.Items.Clear();
			for (k=0; k<i; k++)
			{
				listView.Items.Add(listNewItems[k]);
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Copies the text of item2 into the existing item1 rather than reusing item2. Subitems are
		/// copied up to one less than item1's count, and any exception, such as item2 having fewer
		/// subitems, silently stops the copy partway.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				for (int i=0; i<item1.SubItems.Count-1; i++)
				{
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch (System.Exception e)
			{}
		}

		/// <summary>
		/// Returns a negative value, 0 or a positive value. Numeric and date results are exactly
		/// -1, 0 or 1, while the text fallback returns whatever String.Compare gives, cast to
		/// short.
		/// </summary>
		private short CompareStrings(string string1, string string2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDouble, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDate)
		{
			bool solution = true;

			// If a number parse fails, dates are tried next when tryDate is set, then text.
			if (tryDouble == solution)
			{
				try
				{
					double dblValue1 = Convert.ToDouble(string1);
					double dblValue2 = Convert.ToDouble(string2);
					if (dblValue1 < dblValue2) return -1;
					if (dblValue1 > dblValue2) return 1;
					return 0;
				}
				catch (Exception ex)
				{
				}
			}

			if (tryDate == solution)
			{
				try
				{
					DateTime dateValue1 = Convert.ToDateTime(string1);
					DateTime dateValue2 = Convert.ToDateTime(string2);
					if (dateValue1 < dateValue2) return -1;
					if (dateValue1 > dateValue2) return 1;
					return 0;
				}
				catch (Exception ex)
				{}
			}

			// String.Compare is culture-sensitive, so text order follows the current culture
			// rather than ordinal character codes.
			return (short)String.Compare(string1, string2);
		}

		/// <summary>
		/// Passes false for dates, so callers of this overload get only numeric ordering or text
		/// ordering.
		/// </summary>
		private short CompareStrings(string string1, string string2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

        /// <summary>
        /// Matches strCheck, after trimming, against a list of patterns separated by ";" or "|".
        /// Patterns may be exact, "x%" for starts with, "%x" for ends with, "%x%" for contains, or
        /// a lone "%" for anything. Matching is case-sensitive, and an empty check string or an
        /// empty pattern list gives false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim())) return false;
			strCheck = strCheck.Trim();
			
			string[] strFindValue;
			// The count skips the last character, so a trailing separator does not add an empty
			// pattern: "a;b;" holds two.
			int intSubStrings = 1;
			
			//Get how many sub strings to find.
			for (int i=0; i<strSubStrings.Length-1; i++)
			{
				if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|") intSubStrings++;
			}
			
			//Save sub strings in an array.
			strFindValue = new string[intSubStrings];
			for (int i=0; i<strFindValue.Length; i++)
			{
				strFindValue[i] = "";
			}
			short j = 0;
			short intLast = 0;

			// The appended ";;" guarantees a separator after the final pattern, so the split loop
			// stores it too. The loop stops once the array is full.
			strSubStrings += ";;";
			for (int i=0; i<strSubStrings.Length-1; i++)
			{
				if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
				{
					strFindValue[j] = strSubStrings.Substring(intLast, i-intLast).Trim();
					intLast = (short)(i+1);
					j++;
					if (j == strFindValue.Length) break;
				}
			}
			
			for (int i=0; i<strFindValue.Length; i++)
			{
				if (strFindValue[i] == "%") return true;
				// A pattern that is empty once its % signs are removed, or longer than the checked
				// text, is skipped.
				if (strFindValue[i].Replace("%", "").Length > 0 && strFindValue[i].Replace("%", "").Length <= strCheck.Length)
				{
					//The difference between "Of Nothing" and "Ends and Begins" is realised later in the code based on how much to read from the start and how much to read from the end of the string.
					if (strFindValue[i].Contains("%") == false && strFindValue[i] == strCheck) return true;
					else if (strFindValue[i].Substring(strFindValue[i].Length-1, 1) == "%" && strFindValue[i].Substring(0, 1) == "%")
					{
						// Both % signs are stripped, so "%voice%" tests whether strCheck contains
						// "voice".
						strFindValue[i] = strFindValue[i].Substring(1, strFindValue[i].Length-2);
						if (strCheck.Contains(strFindValue[i]) || strCheck == strFindValue[i])
						{
							//Ends and Begins
							return true;
						}
					}
					else if (strFindValue[i].Substring(strFindValue[i].Length-1, 1) == "%")
					{
						// "Inv%" becomes "Inv" and matches when strCheck starts with it, as
						// "Invoice 42" does.
						strFindValue[i] = strFindValue[i].Substring(0, strFindValue[i].Length-1);
						if (strFindValue[i].Length <= strCheck.Length)
						{
							if (strCheck.Substring(0, strFindValue[i].Length) == strFindValue[i])
							{
								//Ends min %
								return true;
							}
						}
					}
					else if (strFindValue[i].Substring(0, 1) == "%")
					{
						// "%42" becomes "42" and matches when strCheck ends with it.
						strFindValue[i] = strFindValue[i].Substring(1, strFindValue[i].Length-1);
						if (strFindValue[i].Length <= strCheck.Length)
						{
							string temp = strFindValue[i];
							if (strCheck.Substring(strCheck.Length-strFindValue[i].Length, temp.Length) == temp)
							{
								//Begins min %
								return true;
							}
						}
					}
				}
			}
		
			return false;
		}
        #endregion
        #region OCR		

		/// <summary>
		/// Creates an OCR for the specified bill number and customer. Change this method in order to create an OCR with settings.
		/// </summary>
		/// <param name="customerNumber">The customer number to be included in the OCR.</param>
		/// <param name="billNumber">The bill number to be included in the OCR.</param>
        /// <param name="organisationNumber">The organisation number to be included in the OCR.</param>
		/// <returns></returns>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			// Returns "0" when OCR use is switched off, whatever the inputs.
			if (ocrUse == false) return "0";
			// Parts are appended by their order setting: everything set to 1 first, then 2, then
			// 3. A part whose order is none of these is left out, and two parts with the same
			// order keep the customer, bill, organisation sequence.
			// Two places are held at the front for the length digit and the check digit, so the
			// padding and the cut below count them.
			string ocr1 = "00";

			if (ocrCustomerNumberOrder == 1) ocr1 += customerNumber;
			if (ocrBillNumberOrder == 1) ocr1 += billNumber;
			if (ocrOrganisationNumberOrder == 1) ocr1 += organisationNumber;
			if (ocrCustomerNumberOrder == 2) ocr1 += customerNumber;
			if (ocrBillNumberOrder == 2) ocr1 += billNumber;
			if (ocrOrganisationNumberOrder == 2) ocr1 += organisationNumber;
			if (ocrCustomerNumberOrder == 3) ocr1 += customerNumber;
			if (ocrBillNumberOrder == 3) ocr1 += billNumber;
			if (ocrOrganisationNumberOrder == 3) ocr1 += organisationNumber;
			if (ocr1.Length < minimumOcrNumber)
			{
				// Padding first takes as much of fillOcrNumber as is needed, capped at its length.
				short shtTemp = (short)(minimumOcrNumber - ocr1.Length);
				if (shtTemp > fillOcrNumber.Length) shtTemp = (short)fillOcrNumber.Length;
				ocr1 += fillOcrNumber.Substring(0, shtTemp);
			}

			if (ocr1.Length < minimumOcrNumber)
			{
				// Any remaining shortfall is padded with zeros. This assumes the shortfall is at
				// most 40 characters, the length of this string.
				string strEpty = "0000000000000000000000000000000000000000";
				ocr1 += strEpty.Substring(0, minimumOcrNumber-ocr1.Length);
			}

			short shtMax = maximumOcrNumber;
			// Characters beyond maximumOcrNumber are cut from the end, so the trailing parts lose
			// digits first.
			if (ocr1.Length > shtMax) ocr1 = ocr1.Substring(0, shtMax);
			
			string strOcrLength = Convert.ToString(ocr1.Length);
			// For a two-digit length only the ones digit is kept: 25 becomes "5".
			if (strOcrLength.Length > 1) strOcrLength = strOcrLength.Substring(1, 1);
			// The two places held at the front are dropped and two are added back (the length
			// digit, then the Luhn digit), so the final length equals the length counted above and
			// none of the reference's own digits is lost. For example, "00" and 8 digits become the
			// 8 digits + "0" + check digit, 10 characters whose length digit "0" describes them.
			ocr1 = ocr1.Substring(2);
			ocr1 += strOcrLength;
			
			// The check digit is computed over the reference plus its length digit. With customer
			// "123" at order 1, bill "45" at order 2 and no padding, "0012345" becomes "123457",
			// and appending 4 gives "1234574", whose weighted sum of 30 passes CheckLuhn. A
			// non-digit in any part appends "E" instead.
			return ocr1 + GetLuhn(ocr1);
		}

		/// <summary>
		/// Removes every character specified as invalid by the OS.
		/// </summary>
		/// <param name="path">The string to remove characters from.</param>
		/// <returns></returns>
        private string RemoveInvalidPathChar(string path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool fileName)
		{
			bool solution = true;
			
			// Apostrophes and asterisks are removed from every input. Full paths keep ":", "\" and
			// "/", so "C:\dir" survives.
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			
			if (fileName == solution)
			{
				// For a single file name, the drive and directory separators are removed as well,
				// so the result cannot point into another folder.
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
		/// Create a path and asks the user if the bath does not exist.
		/// </summary>
		/// <param name="path">The path to check and create.</param>
		/// <returns>Returns false if the directory cannot be created.</returns>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool ValidPath(string path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool createPath)
		{
			bool solution = true;

			// An existing directory returns true without prompting.
			if (System.IO.Directory.Exists(path)) return true;

			if (createPath == solution)
			{
				string strQuestion;
				// The text is chosen by selectedLanguage; any code other than the four listed
				// falls to the last text.
				if (selectedLanguage == "en") strQuestion = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				else if (selectedLanguage == "no") strQuestion = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				else if (selectedLanguage == "de") strQuestion = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				else if (selectedLanguage == "fi") strQuestion = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				else strQuestion = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

				// Answering No returns false and nothing is created.
				if (MessageBox.Show(this, strQuestion, GetMessageTitle(strQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;
				else
				{
					try
					{
						// CreateDirectory also creates any missing parent directories.
						System.IO.Directory.CreateDirectory(path);
						return true;
					}
					catch (Exception err)
					{
						string strMessage;
						if(selectedLanguage == "en") strMessage = "Could not create directory.";
						else if (selectedLanguage == "no") strMessage = "Kunne ikke opprette mappen.";
						else if (selectedLanguage == "de") strMessage = "Kunne ikke oprette mappe.";
						else if (selectedLanguage == "fi") strMessage = "Hakemistoa ei voitu luoda.";
						else strMessage = "Kunde inte skapa katalogen.";
						MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}
				}
			}

			else
			{
				string strMessage;
				// When creating is not allowed, a missing directory is reported as invalid and the
				// method returns false.
				if (selectedLanguage == "en") strMessage = "The path is invalid.";
				else if (selectedLanguage == "no") strMessage = "Filbanen er ugyldig.";
				else if (selectedLanguage == "de") strMessage = "Filstien er ugyldig.";
				else if (selectedLanguage == "fi") strMessage = "Hakemistoa ei voitu luoda.";
				else strMessage = "Sökvägen är ogiltig.";
				MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return false;
		}

		/// <summary>
		/// The same as ValidPath with creation allowed, but it shows no prompt or message and
		/// reports only success or failure.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool CreatePath(string path)
		{
			if (System.IO.Directory.Exists(path)) return true;

			try
			{
				System.IO.Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception err)
			{
				return false;
			}
		}
		#endregion

		#region ComboBox sort
		/// <summary>
		/// Uses the same placeholder-slot insertion as SortListView, but works on item strings and
		/// always compares without dates.
		/// </summary>
		private void SortComboBox(System.Windows.Forms.ComboBox comboBox, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ascending)
		{
			bool solution = true;
			if (comboBox.Items.Count < 1) return;

			short i;
			int j;
			int k;
			int intASC;
			int intDouble = 0, intDate = 0;
			string strComp;
			string[] newItems;
			bool useDouble = true;
			bool useDate = true;
			string strLVDescription;
			double dblCompare;
			DateTime datetimeCompare;

			i = (short)comboBox.Items.Count;

			useDouble = true;
			useDate = true;

			//Create temporary ComboBox

			strLVDescription = "%&";

			newItems = new string[i];
			for (j=0; j<i; j++)
			{
				newItems[j] = strLVDescription;
			}
		
			for (intASC=0; intASC<i; intASC++)
			{
				for (j=0; j<i; j++)
				{
					string str1;
					string str2;

					if (ascending == solution)
					{
						// Items are read through ToString, and after sorting the control holds
						// those strings instead of the original item objects.
						str1 = comboBox.Items[intASC].ToString();
						str2 = newItems[j];
					}
					else
					{
						str2 = comboBox.Items[intASC].ToString();
						str1 = newItems[j];
					}

					strComp = newItems[j];
					
					if (useDouble == true)
					{
						try
						{
							if(strDecimal == ".") { str1 = str1.Replace(",", "."); str2 = str2.Replace(",", "."); }
							if(strDecimal == ",") { str1 = str1.Replace(".", ","); str2 = str2.Replace(".", ","); }
							if (j == 0)
								Convert.ToDouble(ascending ? str1 : str2);
						}
						catch (Exception fail)
						{
							intDouble++;
							if (intDouble > 2) useDouble = false;
						}
					}

					if (useDate == true)
					{
  						try
						{
							datetimeCompare = Convert.ToDateTime(str1);
						}
						catch (Exception fail)
						{
							intDate++;
							if (intDate > 2) useDate = false;
						}
					}

					// The three-argument overload leaves dates out, so the ordering is numeric
					// while numbers are in use and textual otherwise.
					if (CompareStrings(str1, str2, useDouble) < 0 && strComp != strLVDescription)
					{
						for (k=i-1; k>j; k--)
						{
							newItems[k] = newItems[k-1];
						}
						
						// The original item text is stored, not the separator-normalised copy used
						// for the comparison.
						newItems[j] = comboBox.Items[intASC].ToString();
						
						j=i+1; //Break
					}
					else if (strComp == strLVDescription) 
					{
						newItems[j] = comboBox.Items[intASC].ToString();
						
						j=i+1; //Break
					}
				}
			}

			// The ComboBox is cleared only after the whole order is built, so the source items
			// remain readable throughout the loop.
			comboBox.Items.Clear();
			
			for (k=0; k<i; k++)
			{
			
				comboBox.Items.Add(newItems[k]);
			}
		}
		#endregion

		/// <summary>
		/// Counts single-character dividers plus one, without collapsing repeats: "a,,b" counts 3,
		/// and an empty phrase still counts 1.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();

			int i, count;
			i = phrase.Length;
			count = 0;
			for (i=0; i<phrase.Length; i++)
			{
				if (phrase.Substring(i, 1) == divider) count += 1;
			}
			
			return count + 1;
		}

		/// <summary>
		/// Unlike the divider overload, an empty phrase counts 0. Each space counts, so "a  b" with
		/// two spaces counts 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "") return 0;
			int i, count;
			i = phrase.Length;
			count = 0;
			for (i=0; i<phrase.Length; i++)
			{
				if (phrase.Substring(i, 1) == " ") count += 1;
			}
			
			return count + 1;
		}

		/// <summary>
		/// Splits on each occurrence of divider and trims every piece. Repeated dividers produce
		/// empty entries, so "a,,b" gives "a", "", "b". An empty phrase gives a single "".
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();

			string[] strPhrase;
			int i, j, k, intThis, intLast;
			short shtCount = (short)CountWords(phrase, divider);
			if (shtCount == 0) return new string[]{""};
			else strPhrase = new string[(short)shtCount];

			for (i=0; i<strPhrase.Length; i++)
			{
				strPhrase[i] = "";
			}

			j = -1;
			intLast = 0;
			k = 0;
			// j counts characters since the last divider; it is reset to -1 so the next increment
			// starts it at 0.
			for (intThis=0; intThis<phrase.Length; intThis++)
			{
				j++;
				if (phrase.Substring(intThis, 1).Contains(divider))
				{
					if (j >= 0)
					{
						// A divider at the start stores an empty first entry, because j is 0
						// there.
						strPhrase[k] = phrase.Substring(intLast, j);
						strPhrase[k] = strPhrase[k].Trim();
						k++;
					}
					if (k == CountWords(phrase, divider)) return strPhrase; //No more words
					intLast = intThis+1;
					j = -1;
				}
			}

			// The text after the last divider becomes the final word and, like the others, is
			// trimmed.
			if (phrase.Length > 0) strPhrase[k] = phrase.Substring(intLast, j+1).Trim();

			return strPhrase;
		}

		/// <summary>
		/// Splits on spaces, but runs of spaces collapse: "a  b" gives "a" and "b". An empty or
		/// all-space phrase gives an empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();

			if (phrase == "") return new string[]{};

			string[] strPhrase;
			int count1, count2, count3, intLast;
			short shtCount = (short)CountWords(phrase);

			strPhrase = new string [shtCount];

			count1 = 0;
			count2 = 0;
			count3 = 0;
			intLast = 0;
			// Scanning starts at index 1. The phrase is trimmed, so its first character is never a
			// space.
			for (count2=1; count2<phrase.Length; count2++)
			{
				count1 += 1;
				if (phrase.Substring(count2, 1).Contains(" "))
				{
					// count1 is 0 only when this space directly follows another one, and in that
					// case nothing is stored, which is what collapses a run of spaces.
					if (count1 != 0)
					{
						strPhrase[count3] = phrase.Substring(intLast, count1);
						count3 += 1;
					}
					if (count3 == CountWords(phrase)) return strPhrase; //No more words
					intLast = count2 + 1;
					count1 = -1;
				}
			}

			strPhrase[count3] = phrase.Substring(intLast, count1+1);
			// CountWords counted every space, so the array may have more slots than words;
			// resizing to count3+1 drops the unused ones.
			Array.Resize(ref strPhrase, count3 + 1);

			return strPhrase;
		}
		
        #region UserAccess
        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0) return UserAccess.None;
            else if (i == 1) return UserAccess.Limited;
            else if (i == 2) return UserAccess.Full;
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }
		#endregion
		#region ServerSettings
		/// <summary>
		/// Returns the number of ";" characters plus one, so an empty phrase still gives 1.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();

			int i, count;
			i = phrase.Length;
			count = 0;
			for (i=0; i<phrase.Length; i++)
			{
				if (phrase.Substring(i, 1) == ";") count += 1;
			}

			return count + 1;
		}

		/// <summary>
		/// Splits on ";" and trims each entry. An empty phrase gives an empty array. The array
		/// length is always the separator count plus one.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();

			if (phrase.Trim() == "") return new string[]{};

			string[] strPhrase;
			int count1, count2, count3, intLast;
			short shtCount = (short)CountServerStrings(phrase);

			strPhrase = new string [shtCount];

			count1 = 0;
			count2 = 0;
			count3 = 0;
			intLast = 0;
			for (count2=1; count2<phrase.Length; count2++)
			{
				count1 += 1;
				if (phrase.Substring(count2, 1).Contains(";"))
				{
					// The test also accepts count1 == 0, so consecutive separators keep their
					// empty entries: "a;;b" gives "a", "", "b".
					if (count1 >= 0)
					{
						strPhrase[count3] = phrase.Substring(intLast, count1);
						strPhrase[count3] = strPhrase[count3].Trim();
						count3++;
					}
					if (count3 == CountServerStrings(phrase)) return strPhrase; //No more words
					intLast = count2 + 1;
					count1 = -1;
					
				}
			}

			// The final entry is trimmed like the earlier entries.
			strPhrase[count3] = phrase.Substring(intLast, count1+1).Trim();

			return strPhrase;
		}
		#endregion
    }
}
