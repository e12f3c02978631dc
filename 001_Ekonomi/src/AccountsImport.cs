/*
 * Helper methods for an account-import form. They check the header string of binary data files and
 * save a small settings file. They calculate mod-10 check digits and build OCR payment references
 * from customer, bill and organisation numbers. They sort ListView and ComboBox contents in place,
 * detecting numbers, dates or plain text. They also match text against wildcard lists, split
 * strings into words, and check or create folders with prompts in the chosen language. The public
 * fields and the OCR fields are shared state and must be set before the sorting, path and OCR
 * methods use them. CreateOCR ends by calling GetLuhn, both sorts compare through CompareStrings,
 * and the splitting methods size their arrays with the matching count method.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi {

	public partial class AccountsImport : Form {

		/// <summary>
		/// Chooses the message language in ValidPath: "en", "no", "de" and "fi" each have their own
		/// text, and any other value falls back to Swedish.
		/// </summary>
		public string selectedLanguage;
		/// <summary>
		/// Decimal separator, "." or ",". Both sorts rewrite the other separator to this one before
		/// trying to parse a value as a number.
		/// </summary>
		public string strDecimal;
		/// <summary>
		/// Prefix joined directly to "Ekonomi.bin" with no separator added, so it needs its own
		/// trailing separator.
		/// </summary>
		public string mainDirectory;

		private bool useAdvancedFileSettings;
		private string fileNameFileSettings;

		// Constants and properties for OCR
		private bool ocrUse;
		/// <summary>
		/// Position of the customer number in the OCR reference, 1 to 3. Any other value leaves the
		/// field out.
		/// </summary>
		private Int16 ocrCustomerNumberOrder;
		private Int16 ocrBillNumberOrder;
		private Int16 ocrOrganisationNumberOrder;
		/// <summary>
		/// Upper length limit of the reference before the length digit and check digit are applied.
		/// </summary>
		private Int16 maximumOcrNumber;
		/// <summary>
		/// Lower length limit, reached first with fillOcrNumber and then with zeros.
		/// </summary>
		private Int16 minimumOcrNumber;
		/// <summary>
		/// Padding characters, used from the start up to as many as are needed.
		/// </summary>
		private string fillOcrNumber;

		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string, read the way
		/// BinaryReader reads it, is exactly "Users". An open or read failure returns false.
		/// </summary>
		private bool LoadUsersTest(string fileName) {
			System.IO.FileStream inStream = null;
			try {
				inStream = new System.IO.FileStream(fileName,System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.BinaryReader rw = new System.IO.BinaryReader(inStream);
				string strTest = rw.ReadString();
				if (strTest != "Users") {
					inStream.Close();
					return false;
				}
				inStream.Close();
			} catch (Exception) {
				try {
					inStream.Close();
				}
				catch (Exception) {}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Accepts any header string whose first 8 characters are "Settings". A shorter header
		/// makes Substring throw, and that is reported as false.
		/// </summary>
		private bool LoadSettingsTest(string fileName) {
			System.IO.FileStream inStream = null;
			try {
				inStream = new System.IO.FileStream(fileName,System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.BinaryReader rw = new System.IO.BinaryReader(inStream);
				string strSettings = rw.ReadString();
				strSettings = strSettings.Substring(0, 8);
				if (strSettings != "Settings") {
					inStream.Close();
					return false;
				}
				inStream.Close();
			} catch (Exception) {
				try {
					inStream.Close();
				}
				catch (Exception) {}
				return false;
			}

			return true;
		}


		/// <summary>
		/// Returns true without reading anything.
		/// </summary>
		private bool LoadFileSettings() {
			return true;
		}

		/// <summary>
		/// Overwrites Ekonomi.bin with two BinaryWriter strings: the flag as "True" or "False",
		/// then the file name. A null file name makes the write throw, and the method then returns
		/// false.
		/// </summary>
		private bool SaveFileSettings() {
			System.IO.BinaryWriter rw;

			System.IO.FileStream outStream = new System.IO.FileStream(mainDirectory + "Ekonomi.bin",System.IO.FileMode.Create);
			rw = new System.IO.BinaryWriter(outStream);
			try {
				bool bValue = useAdvancedFileSettings;
				rw.Write(bValue.ToString());
				rw.Write(fileNameFileSettings);
			} catch (Exception) {
				return false;
			}

			outStream.Close();
			return true;
		}
		/// <summary>
		/// With removeOtherExtensions true, the name is cut at its first "." anywhere in the
		/// string. Example: ("report.old.txt", ".csv", true) gives "report.csv", and with false
		/// gives "report.old.txt.csv".
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) {
			if (string.IsNullOrEmpty(fileName)==true) {
				return "";
			}
			if (string.IsNullOrEmpty(extension)==true) {
				return fileName;
			}
			// Dots are removed from the extension so a single "." is placed between name and
			// extension.
			extension = extension.Replace(".", "");
			if (removeOtherExtensions==false) {
				// skip and return the filename + extension
			}
			else {
				// strip off any include extension if any
				for (int i=0; i<fileName.Length; i++) {
					if (fileName.Substring(i, 1) == ".") {
						// found the extension char, strip off from there
						fileName = fileName.Substring(0, i);
						break;
					}
				}
			}
			return fileName + "." + extension;
		}

		// Code for Luhn algoritm (Modulus 10)
		private bool CheckLuhn(string strValue) {
			short intSum = 0;
			Int32 i;
			short addValue = 0;
			short factor = 1;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");

			for (i = strValue.Length; i >= 1; --i) {
				try {
					addValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor);
				} catch (Exception) {
					return false;
				}

				if (addValue > 9 ) {
					intSum = (short)(intSum + addValue - 9);
				}
				else {
					intSum = (short)(addValue + intSum);
				}
				factor = (short)(factor + 1);
				// Resets the weight to 1 after 2, so it alternates.
				factor = (factor == 3 ? (short)1 : factor);
			}
			if (Convert.ToString(intSum).EndsWith("0")==true) {
				return true;
			}
			else {
				return false;
			}
		}
		/// <summary>
		/// Computes the check digit to append to a number that has none yet. The weights therefore
		/// start at 2 on the rightmost digit. Example: "12" gives 2×2 + 1×1 = 5, and 10 − 5 = 5, so
		/// it returns "5". A non-digit returns "E".
		/// </summary>
		private string GetLuhn(string strValue) {
			short intSum = 0;
			short step1 = 0;
			short step2;
			Int32 i;
			string step3;
			short addValue = 0;
			short factor = 2;

			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");

			for (i = strValue.Length; i >= 1; --i) {
				try {
					addValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * factor);
				} catch (Exception) {
					return "E";
				}

				if (addValue > 9) {
					intSum = (short)(intSum + addValue - 9);
				}
				else {
					intSum = (short)(addValue + intSum);
				}
				factor = (short)(factor + 1);
				factor = (factor == 3 ? (short)1 : factor);
			}

			step1 = intSum;
			step3 = Convert.ToString(step1);
			step3 = step3.Substring(step3.Length - 1, 1);

			step2 = (short)(10 - (Convert.ToInt16(step3)));
			// A sum ending in 0 would give 10, which becomes the digit 0.
			step2 = (short)(step2 == 10 ? 0 : step2);

			return Convert.ToString(step2);
		}

		/// <summary>
		/// Sorts by one column with an insertion sort into a buffer of placeholder rows, then
		/// replaces the list's items with the buffer. A descending sort swaps the two compared
		/// strings so CompareStrings inverts the order.
		/// </summary>
		private void SortListView(ListView listView, Int16 indexColumn, bool ascending) {
			Int32 i;

			Int32 itemCount = listView.Items.Count;

			if (itemCount < 1) {
				return;
			}

			Int16 itemColumnCount = (Int16) listView.Items[0].SubItems.Count;

			bool trydouble = true;
			bool trydate = true;

			listView.Sorting = System.Windows.Forms.SortOrder.None;

			this.Cursor = Cursors.WaitCursor;

			// Marker for a buffer slot that is still empty. Row text equal to this marker would be
			// taken for an empty slot.
			string stringEmpty = "%&";
			var itemsSort = new ListViewItem[itemCount];

			for (int j=0; j<itemCount;++j) {
				itemsSort[j] = new System.Windows.Forms.ListViewItem();
				itemsSort[j].Text = stringEmpty;
				// Adds one subitem per column on top of the item's built-in first subitem, so each
				// buffer row has one more subitem than the source rows.
				for (uint m = (uint)itemColumnCount; m > 0; --m) {
					itemsSort[j].SubItems.Add(stringEmpty);
				}
			}
			int numberNotDouble = 0;
			int numberNotDate = 0;

			string string1, string2, string3;
			for (int j=0; j<itemCount; ++j) {
				for (i=0; i<itemCount; ++i) {
					if (ascending==true) {
						string1 = listView.Items[j].SubItems[indexColumn].Text;
						string2 = itemsSort[i].SubItems[indexColumn].Text;
					}
					else {
						string2 = listView.Items[j].SubItems[indexColumn].Text;
						string1 = itemsSort[i].SubItems[indexColumn].Text;
					}
					// The slot's raw text, kept before any separator rewriting, so the empty-slot
					// check sees the real marker.
					string3 = itemsSort[i].SubItems[indexColumn].Text;

					if (trydouble==true) {
						try {
							if (strDecimal == ".") {
								string1 = string1.Replace(",", ".");
								string2 = string2.Replace(",", ".");
							}
							if (strDecimal == ",") {
								string1 = string1.Replace(".", ",");
								string2 = string2.Replace(".", ",");
							}
							// The parse test runs only against the first slot for each source row.
							// After more than two failures the column is no longer treated as
							// numeric.
							if (i == 0)
								Convert.ToDouble(ascending ? string1 : string2);
						} catch (Exception) {
							// not a valid double
							numberNotDouble++;
							if (numberNotDouble > 2) {
								trydouble = false;
							}
						}
					}

					// Same probe for dates. More than two failures turn date comparison off.
					if (trydate==true && i == 0) {
						try {
							DateTime d = Convert.ToDateTime(ascending ? string1 : string2);
						} catch (Exception) {
							// not a valid datetime
							numberNotDate++;
							if (numberNotDate > 2) {
								trydate = false;
							}
						}
					}

					// If the source row sorts before an occupied slot, the rows from that slot on
					// move one place right and the row goes into the freed slot. Setting i past
					// the end leaves the scan loop.
					if ((CompareStrings(string1, string2, trydouble, trydate) < 0) && (string3 != stringEmpty)) {
						for (Int32 k = itemCount-1; k>i; --k) {
							CloneListViewItem(itemsSort[k],itemsSort[k-1]);
						}
						CloneListViewItem(itemsSort[i],listView.Items[j]);
						i = itemCount + 1;
					}
					else {
						// Reaching the first empty slot means the row sorts after every row placed
						// so far.
						if (string3 == stringEmpty) {
							CloneListViewItem(itemsSort[i],listView.Items[j]);
							i = itemCount + 1;
						}
					}
				}
			}
			// The buffer rows replace the list's items, so any other data on the original items is
			// not carried over.
			listView.Items.Clear();
			for (i=0; i<itemCount;++i) {
				listView.Items.Add(itemsSort[i]);
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Copies the text of the target's subitems except its last. For buffer rows this is
		/// exactly the source's column count. Failures such as a shorter source are ignored.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2) {
			try {
				item1.Text = item2.Text;
				for (int i = 0; i < item1.SubItems.Count-1; ++i) {
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			} catch (Exception) {} // only needed to catch because of the compiler
		}

		/// <summary>
		/// Compares as numbers first, then as dates, and finally with string.Compare, each step
		/// only if the earlier one is switched off or fails to parse. It returns −1, 0 or 1 for
		/// numbers and dates.
		/// </summary>
		private Int16 CompareStrings(string string1, string string2, bool tryDouble, bool tryDate) {
			if (tryDouble==true) {
				try {
					double double1 = Convert.ToDouble(string1);
					double double2 = Convert.ToDouble(string2);
					if (double1 < double2) {
						return -1;
					}
					else {
						if (double1 > double2) {
							return 1;
						}
						else {
							return 0;
						}
					}
				} catch (Exception) {
					// If a number parse fails, dates are tried next when tryDate is set, then text.
				}
			}
			if (tryDate==true) {
				try {
					System.DateTime date1 = Convert.ToDateTime(string1);
					System.DateTime date2 = Convert.ToDateTime(string2);
					if (date1 < date2) {
						return -1;
					}
					else {
						if (date1 > date2) {
							return 1;
						}
						else {
							return 0;
						}
					}
				} catch (Exception) {} // only needed to catch because of the compiler
			}
			return (Int16) string.Compare(string1, string2);
		}
		/// <summary>
		/// Same comparison without the date step; used by the ComboBox sort.
		/// </summary>
		private Int16 CompareStrings(string string1, string string2, bool tryDouble) {
			return CompareStrings(string1, string2, tryDouble, false);
		}
		/// <summary>
		/// Checks text against a list of patterns separated by ";" or "|", case-sensitively. A lone
		/// "%" matches any non-blank text, "x" means equal, "%x%" means contains, "x%" means starts
		/// with, and "%x" means ends with. Example: "ABC" against "Q;A%" is true through the prefix
		/// pattern. Blank text or a blank list returns false.
		/// </summary>
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings) {
			if (string.IsNullOrEmpty(strSubStrings.Trim())==true) {
				return false;
			}
			if (string.IsNullOrEmpty(strCheck.Trim())==true) {
				return false;
			}
			strCheck = strCheck.Trim();

			int countSubStrings = 1;
			// The last character is not counted, so a trailing separator adds no extra pattern
			// slot.
			for (int i=0; i<strSubStrings.Length-1; ++i) {
				if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|")) {
					countSubStrings++;
				}
			}
			string[] subStrings = new string[countSubStrings];
			for (int i=0; i<subStrings.Length; ++i) {
				subStrings[i] = "";
			}

			Int16 nextSubString = 0;
			Int16 positionSubstring = 0;
			// Extra separators make sure the last pattern is closed off and stored.
			strSubStrings = strSubStrings + ";;";

			for (int i=0; i<strSubStrings.Length-1; ++i) {
				if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|")) {
					subStrings[nextSubString] = strSubStrings.Substring(positionSubstring, i-positionSubstring).Trim();
					positionSubstring = (Int16) (i + 1);
					nextSubString = (Int16) (nextSubString + 1);
					if (nextSubString == subStrings.Length) {
						break;
					}
				}
			}
			string tmpString = "";
			for (int i = 0; i < subStrings.Length; ++i) {
				if (subStrings[i]=="%") {
					// just matching %, do not search in empty strings
					return true;
				}
				// Skips patterns that are empty once "%" is removed, or longer than the text, so
				// the Substring calls below stay in range.
				if (subStrings[i].Replace("%", "").Length > 0 && subStrings[i].Replace("%", "").Length <= strCheck.Length) {
					if (subStrings[i].Contains("%")==false) {
						if (subStrings[i] == strCheck) {
							return true;
						}
					}
					else {
						if ((subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%") && (subStrings[i].Substring(0, 1) == "%")) {
							subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);
							if ((strCheck.Contains(subStrings[i]) == true) || (strCheck == subStrings[i])) {
								return true;
							}
						}
						else {
							if (subStrings[i].Substring(subStrings[i].Length - 1, 1) =="%") {
								subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);
								if (subStrings[i].Length <= strCheck.Length) {
									tmpString = subStrings[i];
									if (strCheck.Substring(0, tmpString.Length) == tmpString) {
										return true;
									}
								}
							}
							else {
								if (subStrings[i].Substring(0, 1) =="%") {
									subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 1);
									if (subStrings[i].Length <= strCheck.Length) {
										tmpString = subStrings[i];
										if (strCheck.Substring(strCheck.Length - subStrings[i].Length, tmpString.Length) == tmpString) {
											return true;
										}
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		// OCR numbers (KID in Norway, Värde- bild- eller meddelandenummer in Sweden)
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber) {
			if (ocrUse==false) {
				return "0";
			}

			string strOCR = "";
			if (ocrCustomerNumberOrder==1) {
				strOCR = strOCR + customerNumber;
			}
			if (ocrBillNumberOrder==1) {
				strOCR = strOCR + billNumber;
			}
			if (ocrOrganisationNumberOrder==1) {
				strOCR = strOCR + organisationNumber;
			}

			if (ocrCustomerNumberOrder==2) {
				strOCR = strOCR + customerNumber;
			}
			if (ocrBillNumberOrder==2) {
				strOCR = strOCR + billNumber;
			}
			if (ocrOrganisationNumberOrder==2) {
				strOCR = strOCR + organisationNumber;
			}

			if (ocrCustomerNumberOrder==3) {
				strOCR = strOCR + customerNumber;
			}
			if (ocrBillNumberOrder==3) {
				strOCR = strOCR + billNumber;
			}
			if (ocrOrganisationNumberOrder==3) {
				strOCR = strOCR + organisationNumber;
			}

			// Fill characters are used first, but never more than fillOcrNumber has. Zeros then
			// make up any remaining shortfall.
			if (strOCR.Length < minimumOcrNumber) {
				Int16 countLength = (Int16) (minimumOcrNumber - strOCR.Length);
				if (countLength > fillOcrNumber.Length) {
					countLength = (Int16) fillOcrNumber.Length;
				}
				strOCR += fillOcrNumber.Substring(0, countLength);
			}

			if (strOCR.Length < minimumOcrNumber) {
				string strZero = "0000000000000000000000000000000000000000";
				strOCR = strOCR + strZero.Substring(0, minimumOcrNumber - strOCR.Length);
			}

			// strip off excess numbers at the end of the OCR
			Int16 countOCR = maximumOcrNumber;
			if (strOCR.Length > countOCR) {
				strOCR = strOCR.Substring(0, countOCR);
			}

			// add length at the end
			string strCount = Convert.ToString(strOCR.Length);
			// Only one digit of the length is kept: for 12 characters, "12" becomes "2".
			if (strCount.Length > 1) {
				strCount = strCount.Substring(1, 1);
			}
			// The last two characters are replaced by the length digit and then the check digit,
			// so the final length equals the length after the maximum cut. Example: 12 characters
			// become 10 characters, plus "2", plus a check digit, giving 12.
			strOCR = strOCR.Substring(0, strOCR.Length - 2);
			strOCR = strOCR + strCount;

			// add luhn
			return strOCR + GetLuhn(strOCR);
		}

		/// <summary>
		/// Quotes and asterisks are always removed. In file-name mode the folder separators, drive
		/// colon and the other characters Windows forbids in names are removed too.
		/// </summary>
		private string RemoveInvalidPathChar(string path, bool fileName) {
			// Strip path from invalid path chars
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName==true) {
				path = path.Replace(":", "");
				path = path.Replace(@"\", "");
				path = path.Replace(@"/", "");
				path = path.Replace(@"/", "");
				path = path.Replace("?", "");
				path = path.Replace("\"", "");
				path = path.Replace("<", "");
				path = path.Replace(">", "");
				path = path.Replace("|", "");
			}
			return path;
		}

		/// <summary>
		/// An existing folder returns true. Otherwise, with createPath the user is asked and the
		/// folder is created on Yes. Without it, an error message is shown, and every case except a
		/// successful creation returns false.
		/// </summary>
		private bool ValidPath(string path, bool createPath) {
			if (System.IO.Directory.Exists(path)==true) {
				return true;
			}
			string s;
			if (createPath==true) {
				// ask to create path
				if (selectedLanguage == "en") {
					s = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no") {
					s = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				} else if (selectedLanguage == "de") {
					s = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				} else if (selectedLanguage == "fi") {
					s = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				} else {
					s = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				// Answering No leaves the folder uncreated and returns false without any further
				// message.
				if (MessageBox.Show(this, s, GetMessageTitle(s), MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No) {
					return false;
				}

				try {
					System.IO.Directory.CreateDirectory(path);
					return true;
				} catch (Exception) {
					if (selectedLanguage == "en") {
						s = "Could not create directory.";
					}
					else if (selectedLanguage == "no") {
						s = "Kunne ikke opprette mappen.";
					} else if (selectedLanguage == "de") {
						s = "Kunne ikke oprette mappe.";
					} else if (selectedLanguage == "fi") {
						s = "Hakemistoa ei voitu luoda.";
					} else {
						s = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(s, GetMessageTitle(s), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			else {
				if (selectedLanguage == "en") {
					s = "The path is invalid.";
				}
				else if (selectedLanguage == "no") {
					s = "Filbanen er ugyldig.";
				} else if (selectedLanguage == "de") {
					s = "Filstien er ugyldig.";
				} else if (selectedLanguage == "fi") {
					s = "Hakemistoa ei voitu luoda.";
				} else {
					s = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(s, GetMessageTitle(s), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
		}

		/// <summary>
		/// Silent counterpart of ValidPath: creates the folder if it is missing and reports only
		/// success or failure.
		/// </summary>
		private bool CreatePath(string path) {
			if (System.IO.Directory.Exists(path)==true) {
				return true;
			}
			try {
				System.IO.Directory.CreateDirectory(path);
				return true;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Same insertion sort as SortListView, but over the item strings, with no date detection.
		/// Items are rebuilt from their ToString text.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, bool ascending) {
			Int32 i, j;

			Int16 itemCount = (Int16) comboBox.Items.Count;

			if (itemCount < 1) {
				return;
			}

			bool trydouble = true;
			string stringEmpty = "%&";
			var itemsSort = new string[itemCount];

			for (i=0; i<itemCount;++i) {
				itemsSort[i] = stringEmpty;
			}
			int numberNotDouble = 0;

			string string1, string2, string3;
			for (int k=0; k<itemCount; ++k) {
				for (i=0; i<itemCount; ++i) {
					// string2 always holds the raw slot text for the empty-slot check. Ascending
					// compares item against slot, and descending compares slot against item.
					if (ascending==true) {
						string1 = comboBox.Items[k].ToString();
						string2 = (string) itemsSort[i];
						string3 = string2;
					}
					else {
						string3 = comboBox.Items[k].ToString();
						string2 = (string) itemsSort[i];
						string1 = string2;
					}

					if (trydouble==true) {
						try {
							if (strDecimal == ".") {
								string1 = string1.Replace(",", ".");
								string3 = string3.Replace(",", ".");
							}
							if (strDecimal == ",") {
								string1 = string1.Replace(".", ",");
								string3 = string3.Replace(".", ",");
							}
							if (i == 0)
								Convert.ToDouble(ascending ? string1 : string3);
						} catch (Exception) {
							// not a valid double
							numberNotDouble++;
							if (numberNotDouble > 2) {
								trydouble = false;
							}
						}
					}

					if (CompareStrings(string1, string3, trydouble) < 0 && string2 != stringEmpty) {
						for (j=itemCount-1; j > i; --j) {
							itemsSort[j] = (string) itemsSort[j-1];
						}
						itemsSort[i] = comboBox.Items[k].ToString();
						i=itemCount + 1;
					}
					else {
						if (string2 == stringEmpty) {
							itemsSort[i] = comboBox.Items[k].ToString();
							i=itemCount + 1;
						}
					}
				}
			}
			comboBox.Items.Clear();
			for (j=0; j<itemCount;++j) {
				comboBox.Items.Add(itemsSort[j]);
			}
		}

		/// <summary>
		/// Counts divider occurrences plus one after trimming, so blank text still counts as 1
		/// word. Example: "a,b,c" with "," gives 3.
		/// </summary>
		private int CountWords(string phrase, string divider) {
			phrase = phrase.Trim();

			int intCount = 0;

			int intLength = phrase.Length;

			intCount = 0;

			for (int j=0;j<intLength;++j) {
				if (phrase.Substring(j, 1)==divider) {
					intCount = intCount + 1;
				}
			}

			return intCount + 1;
		}
		/// <summary>
		/// Space-separated count. Blank text gives 0, and each run of spaces adds one per space.
		/// </summary>
		private int CountWords(string phrase) {
			phrase = phrase.Trim();
			if (phrase=="") {
				return 0;
			}

			int intCount = 0;

			int intLength = phrase.Length;

			intCount = 0;

			for (int j=0;j<intLength;++j) {
				if (phrase.Substring(j, 1)==" ") {
					intCount = intCount + 1;
				}
			}

			return intCount + 1;
		}

		/// <summary>
		/// Splits on a single-character divider into trimmed pieces. Empty pieces between adjacent
		/// dividers are kept. Example: "a, b" with "," gives "a" and "b".
		/// </summary>
		private string[] GetWords(string phrase, string divider) {
			phrase = phrase.Trim();

			Int16 intWordCount = (Int16) CountWords(phrase, divider);

			if (intWordCount == 0) {
				string[] strNoWordsArray = new string[1];
				strNoWordsArray[0] = "";
				return strNoWordsArray;
			}

			string[] strWordArray = new string[intWordCount];

			for (int i = 0; i < strWordArray.Length; ++i) {
				strWordArray[i] = "";
			}

			int intLength = -1;
			int lastPosition = 0;
			int arrayPosition = 0;

			// intLength is reset to -1 so the next step makes it 0 at the word's first character.
			for (int j=0;j<phrase.Length;++j) {
				// intLength counts characters since the last divider. It is −1 right after a
				// divider, so on the next character it is 0 and equals the offset from
				// lastPosition.
				intLength = intLength + 1;
				if (phrase.Substring(j, 1).Contains(divider)) {
					if (intLength >= 0) {
						strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength);
						strWordArray[arrayPosition] = strWordArray[arrayPosition].Trim();
						arrayPosition = arrayPosition + 1;
					}
					if (arrayPosition == CountWords(phrase, divider)) {
						return strWordArray;
					}
					lastPosition = j + 1;
					intLength = -1;
				}
			}
			if (phrase.Length > 0) {
				// The text after the last divider is stored as the final piece.
				strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength + 1).Trim();
			}
			return strWordArray;
		}
		/// <summary>
		/// Space split that skips the empty pieces between consecutive spaces. The array is then
		/// shrunk to the words found. Example: "a  b" is sized for 3 words but returns "a" and "b".
		/// </summary>
		private string[] GetWords(string phrase) {
			phrase = phrase.Trim();

			if (phrase=="") {
				return new string[0];
			}

			string[] strWordArray = new string[CountWords(phrase)];

			int intLength = 0;
			int lastPosition = 0;
			int arrayPosition = 0;

			// Starts at the second character, since the phrase is trimmed and cannot start with a
			// space.
			for (int j=1;j<phrase.Length;++j) {
				intLength = intLength + 1;
				if (phrase.Substring(j, 1).Contains(" ")) {
					if (intLength != 0) {
						strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength);
						arrayPosition = arrayPosition + 1;
					}
					if (arrayPosition == CountWords(phrase)) {
						return strWordArray;
					}
					lastPosition = j + 1;
					intLength = -1;
				}
			}
			strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength + 1);
			// Shrinks the array from the number of spaces to the number of words actually stored.
			Array.Resize(ref strWordArray, arrayPosition + 1);
			return strWordArray;
		}
		// convert from a short to enum UserAccess
		private UserAccess ConvertToUserAccess(Int16 i) {
			if (i==0)
				return UserAccess.None;
			if (i==1)
				return UserAccess.Limited;
			if (i==2)
				return UserAccess.Full;
			MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return UserAccess.None;
		}
		/// <summary>
		/// Number of ";" characters plus one, after trimming.
		/// </summary>
		private int CountServerStrings(string phrase) {
			phrase = phrase.Trim();

			int intCount = 0;

			int intLength = phrase.Length;

			intCount = 0;

			for (int j=0;j<intLength;++j) {
				if (phrase.Substring(j, 1)==";") {
					intCount = intCount + 1;
				}
			}

			return intCount + 1;
		}

		/// <summary>
		/// Splits on ";" into trimmed entries and keeps empty entries between adjacent separators.
		/// Example: "a; b" gives "a" and "b". Blank text gives an empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase) {
			phrase = phrase.Trim();
			if (phrase.Trim() =="") {
				return new string[0];
			}

			string[] strWordArray = new string[CountServerStrings(phrase)];

			Int32 intLength = 0;
			Int32 lastPosition = 0;
			Int32 arrayPosition = 0;

			for (int j = 1; j < phrase.Length; ++j) {
				intLength = intLength + 1;
				if (phrase.Substring(j, 1).Contains(";")) {
					if (intLength >= 0) {
						strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength);
						strWordArray[arrayPosition] = strWordArray[arrayPosition].Trim();
						arrayPosition = arrayPosition + 1;
					}
					if (arrayPosition == CountServerStrings(phrase)) {
						return strWordArray;
					}
					lastPosition = j + 1;
					intLength = -1;

				}
			}
			// The text after the last ";" is stored as the final entry.
			strWordArray[arrayPosition] = phrase.Substring(lastPosition, intLength + 1).Trim();
			return strWordArray;
		}
	}
}
