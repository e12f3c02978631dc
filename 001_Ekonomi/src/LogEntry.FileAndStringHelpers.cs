/*
 * Helper methods for the LogEntry form: probing binary files by their first length-prefixed
 * string, writing a small settings file, shaping file names and paths, computing and checking Luhn
 * check digits, building OCR payment references, wildcard matching, splitting text on separators,
 * and reordering ListView rows and ComboBox items. The methods declare no state of their own and
 * read form fields such as mainDirectory, strDecimal, selectedLanguage and the ocr settings. Both
 * sort methods insert each source entry into a buffer of placeholder slots, ordering them with
 * CompareStrings, which tries numbers, then dates, then text. CreateOCR ends by calling GetLuhn,
 * and CheckLuhn accepts the digit that GetLuhn appends. Many failures are caught and returned as
 * false, "E" or an empty value rather than thrown.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi {
    public partial class LogEntry : Form {
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string, as written
		/// by BinaryWriter.Write(string), is exactly "Users". A missing, unreadable or too-short
		/// file lands in the catch and yields false.
		/// </summary>
		private bool LoadUsersTest(string fileName) {
            FileStream fileStream = null;
            try {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                string text = "";
                text = binaryReader.ReadString();
                if (text != "Users") {
                    fileStream.Close();
                    return false;
                }
                fileStream.Close();
                return true;
            } catch(System.Exception) {
                // fileStream is still null when the constructor itself threw, so Close can fail
                // here as well; the inner catch swallows that so the method still returns false.
                try {
                    fileStream.Close();
                }
                catch (System.Exception) {
                }
                return false;
            }
        }

		/// <summary>
		/// Same probe as LoadUsersTest, but any first string that begins with "Settings" passes,
		/// including "Settings" followed by more text.
		/// </summary>
		bool LoadSettingsTest(string fileName) {
			FileStream fileStream = null;
			try {
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				string text = "";
				text = binaryReader.ReadString();
				// A first string shorter than eight characters makes Substring throw, which the
				// catch turns into false.
				if (text.Substring(0, 8) != "Settings") {
					fileStream.Close();
					return false;
				}
				fileStream.Close();
				return true;
			}
			catch(System.Exception) {
				try {
					fileStream.Close();
				}
				catch (System.Exception) {
				}
				return false;
			}
		}

		bool LoadFileSettings() {
			return true; 
		}

		/// <summary>
		/// Overwrites mainDirectory + "Ekonomi.bin" with two length-prefixed strings: the flag as
		/// "True" or "False", then fileNameFileSettings. A reader must read them back in that
		/// order.
		/// </summary>
		bool SaveFileSettings() {
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			try {
				bool tempUseAdvancedFileSettings = useAdvancedFileSettings;
				binaryWriter.Write(tempUseAdvancedFileSettings.ToString());
				// BinaryWriter.Write(string) throws on a null string, so a null
				// fileNameFileSettings makes the method return false.
				binaryWriter.Write(fileNameFileSettings);
			}
			catch(System.Exception) {
				return false;
			}
			fileStream.Close();
			return true;
		}

		string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) {
			int i = 0;
			bool isValid = true;
			string fileNameExtension;
			if (string.IsNullOrEmpty(fileName)) {
				return "";
			}
			if (string.IsNullOrEmpty(extension)) {
				return fileName;
			}
			// Dots are stripped from the extension, so ".txt" and "txt" give the same result.
			extension = extension.Replace(".", "");
			// With removeOtherExtensions set, the name is cut at its first dot anywhere in the
			// string. For example, "report.tar.gz" with "txt" becomes "report.txt"; with the flag
			// off it becomes "report.tar.gz.txt".
			if(removeOtherExtensions == isValid) {
				i = 0;
				while (i < fileName.Length) {
					if(fileName.Substring(i, 1) == ".") {
						break;
					}
					i++;
				}
				if(i < fileName.Length) {
					fileName = fileName.Substring(0, i);
				}
			}
			fileNameExtension = fileName + "." + extension;
			return fileNameExtension;
		}

		/// <summary>
		/// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are
		/// removed, digits are walked from the right with weights 1, 2, 1, 2 and so on, and 9 is
		/// subtracted from any product above 9. Example: "79927398713" sums to 70 and passes. Any
		/// other character makes Convert.ToInt16 throw and the method return false. An empty string
		/// sums to 0 and passes.
		/// </summary>
		bool CheckLuhn(string strValue) {
            short i;
            short result = 0;
            short weight = 1;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			for(int j = strValue.Length; j > 0; j--) {
                try {
                    i = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * weight);
                    if (i > 9) {
                        result = (short)(result + i - 9);
                    } else {
                        result = (short)(i + result);
                    }
                } catch (System.Exception) {
                    return false;
                }
                weight = (short)(weight == 2 ? 1 : 2);
			}
			// A sum ending in "0" is a multiple of 10.
			return Convert.ToString(result).EndsWith("0");
		}

		/// <summary>
		/// Computes the check digit to append to strValue. The rightmost digit gets weight 2
		/// because the appended digit will take weight 1, matching CheckLuhn. Example: "7992739871"
		/// sums to 67, whose last digit is 7, so the result is "3", and CheckLuhn("79927398713") is
		/// true. Non-digit input returns "E".
		/// </summary>
		string GetLuhn(string strValue) {
            short num;
            short sum = 0;
            short weight = 2;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			for(int i = strValue.Length; i > 0; i--) {
                try {
                    num = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                    if (num > 9) {
                        sum = (short)(sum + num - 9);
                    } else {
                        sum = (short)(num + sum);
                    }
                } catch (System.Exception) {
                    return "E";
                }
                weight = (short)(weight == 2 ? 1 : 2);
			}
            string strSum = Convert.ToString(sum);
            string lastDigit = strSum.Substring(strSum.Length - 1, 1);
            short lastDigitShort = Convert.ToInt16(lastDigit);
            // Ten minus the last digit, with 10 mapped to 0, is the digit that brings the total to
            // a multiple of 10.
            short luhn = (short)(10 - lastDigitShort);
            if (luhn == 10) luhn = 0;
            return Convert.ToString(luhn);
		}

		/// <summary>
		/// Reorders the rows by the text in column indexColumn. It does an insertion sort into a
		/// buffer of new items, then replaces the control's items with that buffer.
		/// CloneListViewItem copies only texts, so other properties of the original ListViewItem
		/// objects are not kept. Rows whose keys compare equal keep their original relative order.
		/// </summary>
		void SortListView(ListView listView, short indexColumn, bool ascending) {
            int i;
			bool validDouble = true;
			bool validDate = true;
			short countAttempts = 0;
			short countAttempts2 = 0;
            short numColumns;
            int countListViewItems = listView.Items.Count;
            if (countListViewItems >= 1) {
                ListViewItem[] listViewItems;
                string text;
                string text2;
                // numColumns comes from the first row. Each buffer item gets Text plus numColumns
                // extra sub-items, numColumns + 1 in all, so CloneListViewItem copies numColumns
                // sub-item texts.
                numColumns = (short)listView.Items[0].SubItems.Count;
                validDouble = true;
                validDate = true;
                // Turning off the control's own sorting stops it from reordering the rows when
                // they are added back at the end.
                listView.Sorting = SortOrder.None;
                Cursor = Cursors.WaitCursor;
                // Marks a buffer slot that has not been filled yet.
                string defaultString = "%&";
                listViewItems = new ListViewItem[countListViewItems];
                for (i = 0; i < countListViewItems; i++) {
                    listViewItems[i] = new ListViewItem();
                    listViewItems[i].Text = defaultString;
                    for (uint index = (uint)numColumns; index > 0; index--) {
                        listViewItems[i].SubItems.Add(defaultString);
                    }
                }
                countAttempts = 0;
                countAttempts2 = 0;
                // The outer loop takes each source row i2 in turn. The inner loop walks the buffer
                // slots from the top until it finds where that row belongs.
                for (int i2 = 0; i2 < countListViewItems; i2++) {
                    for (i = 0; i < countListViewItems; i++) {
                        // For descending order the operands are swapped, so the same "less than"
                        // test puts larger values first.
                        if (ascending == true) {
                            text = listView.Items[i2].SubItems[indexColumn].Text;
                            text2 = listViewItems[i].SubItems[indexColumn].Text;
                        } else {
                            text2 = listView.Items[i2].SubItems[indexColumn].Text;
                            text = listViewItems[i].SubItems[indexColumn].Text;
                        }
                        string text3 = listViewItems[i].SubItems[indexColumn].Text;
                        if (validDouble == true) {
                            try {
                                // The decimal separator is changed to strDecimal in both texts,
                                // which the comparison below uses.
                                if (strDecimal == ".") { text = text.Replace(",", "."); text2 = text2.Replace(",", "."); }
                                if (strDecimal == ",") { text = text.Replace(".", ","); text2 = text2.Replace(".", ","); }
                                // The number test runs once per source row (at i == 0) on that
                                // row's text. After three failed rows, countAttempts exceeds 2 and
                                // validDouble turns false for the rest of the sort. Numeric
                                // comparison is therefore tried only while at most two rows have
                                // failed to parse.
                                if (i == 0)
                                    Convert.ToDouble(ascending ? text : text2);
                            } catch(System.Exception) {
                                countAttempts = (short)(countAttempts + 1);
                                validDouble = countAttempts <= 2 ? validDouble : false;
                            }
                        }
                        // Dates follow the same counting rule: three failed rows switch date
                        // comparison off.
                        if (validDate == true && i == 0) {
                            try {
                                DateTime date = Convert.ToDateTime(ascending ? text : text2);
                            } catch(System.Exception) {
                                countAttempts2 = (short)(countAttempts2 + 1);
                                validDate = countAttempts2 <= 2 ? validDate : false;
                            }
                        }
                        // The source row sorts before an occupied slot, so slots from i onward
                        // move down one and the row is copied into slot i. Setting i past the end
                        // exits the inner loop.
                        if (CompareStrings(text, text2, validDouble, validDate) < 0 && text3 != defaultString) {
                            for (int num2 = countListViewItems - 1; num2 > i; num2--) {
                                CloneListViewItem(listViewItems[num2], listViewItems[num2 - 1]);
                            }
                            CloneListViewItem(listViewItems[i], listView.Items[i2]);
                            i = countListViewItems + 1;
                        }
                        else if (text3 == defaultString) {
                            CloneListViewItem(listViewItems[i], listView.Items[i2]);
                            i = countListViewItems + 1;
                        }
                    }
                }
                listView.Items.Clear();
                for (i = 0; i < countListViewItems; i++) {
                    listView.Items.Add(listViewItems[i]);
                }
                Cursor = Cursors.Default;
            }
		}

		/// <summary>
		/// Copies item2's texts into item1: first Text, then sub-item texts for indexes 0 to
		/// item1.SubItems.Count - 2, where sub-item 0 is the item's Text. An exception, such as
		/// item2 having fewer sub-items, stops the copy and leaves item1's remaining texts as they
		/// were.
		/// </summary>
		void CloneListViewItem(ListViewItem item1, ListViewItem item2) {
			try {
				item1.Text = item2.Text;
				for(int i = 0; i < item1.SubItems.Count - 1; i++) {
					item1.SubItems[i].Text = item2.SubItems[i].Text;
				}
			}
			catch(System.Exception) {
			}

		}

		/// <summary>
		/// Returns -1, 0 or 1 for numbers or dates. If a number parse fails, dates are tried next when
		/// tryDate is set, then text.
		/// </summary>
		short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate) {
			// Both strings must parse for the number comparison to apply. If either fails, the
			// date comparison is tried, then the text comparison.
			if (tryDouble == true) {
				try {
					double double1 = Convert.ToDouble(string1);
					double double2 = Convert.ToDouble(string2);
					if (double1 < double2) return -1;
					else if (double1 > double2) return 1;
					else return 0;
				} catch (System.Exception) {
				}
			}
			if(tryDate == true) {
				try {
					DateTime dateTime1 = Convert.ToDateTime(string1);
					DateTime dateTime2 = Convert.ToDateTime(string2);
					if (dateTime1 < dateTime2) return -1;
					else if (dateTime1 > dateTime2) return 1;
					else return 0;
				} catch(System.Exception) { }
			}
			// string.Compare is culture-sensitive and can return any negative or positive value,
			// so callers test only the sign.
			return (short)string.Compare(string1, string2);
		}

		/// <summary>
		/// Compares as numbers, then as text, never as dates.
		/// </summary>
		short CompareStrings(string string1, string string2, bool tryDouble) {
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// Tests strCheck against a list of patterns separated by ";" or "|". A pattern matches by
		/// equality, or with "%" as a wildcard at its start, end or both: "abc%" is a prefix test,
		/// "%xyz" a suffix test, "%mid%" a contains test, and "%" alone matches any non-blank text.
		/// Matching is case-sensitive, and a pattern with "%" only in its middle never matches.
		/// Both arguments must be non-null, and blank input returns false.
		/// </summary>
		bool CheckStringForSubstrings(string strCheck, string strSubStrings) {
            if (!string.IsNullOrEmpty(strSubStrings.Trim())) {
				if (!string.IsNullOrEmpty(strCheck.Trim())) {
					strCheck = strCheck.Trim();
					int countSubStrings = 1;
					// Counts separators to size the pattern array. The last character is not
					// checked, so a trailing separator adds no empty pattern. Example: "abc%;%xyz"
					// gives 2.
					for (int i2 = 0; i2 < strSubStrings.Length - 1; i2++) {
						if (strSubStrings.Substring(i2, 1) == ";" || strSubStrings.Substring(i2, 1) == "|") {
							countSubStrings = countSubStrings + 1;
						}
					}
					string[] textSubStrings = new string[countSubStrings];
					for (int i2 = 0; i2 < textSubStrings.Length; i2++) {
						textSubStrings[i2] = "";
					}
					short index = 0;
					short pos = 0;
					// The appended ";;" gives the final pattern a separator to end on. "abc%;%xyz"
					// becomes "abc%;%xyz;;" and yields "abc%" and "%xyz". The loop stops once
					// every slot is filled.
					strSubStrings = strSubStrings + ";;";
					for (int i2 = 0; i2 < strSubStrings.Length - 1; i2++) {
						if (strSubStrings.Substring(i2, 1) == ";" || strSubStrings.Substring(i2, 1) == "|") {
							textSubStrings[index] = strSubStrings.Substring(pos, i2 - pos).Trim();
							pos = (short)(i2 + 1);
							index = (short)(index + 1);
							if (index == textSubStrings.Length) {
								break;
							}
						}
					}
					for (int j = 0; j < textSubStrings.Length; j++) {
                        if (textSubStrings[j] == "%") return true;
						// Skipped patterns: those made only of "%" characters (other than a single
						// "%"), and those longer than strCheck once "%" is removed.
						if (textSubStrings[j].Replace("%", "").Length > 0) {
							if (textSubStrings[j].Replace("%", "").Length <= strCheck.Length) {
								if (textSubStrings[j].Contains("%") == false) {
									if (textSubStrings[j] == strCheck) return true;
								} else {
									if (textSubStrings[j].Substring(textSubStrings[j].Length - 1, 1) == "%" && textSubStrings[j].Substring(0, 1) == "%") {
										textSubStrings[j] = textSubStrings[j].Substring(1, textSubStrings[j].Length - 2);
										if (strCheck.Contains(textSubStrings[j]) || strCheck == textSubStrings[j]) return true;
									} else if (textSubStrings[j].Substring(textSubStrings[j].Length - 1, 1) == "%") {
										textSubStrings[j] = textSubStrings[j].Substring(0, textSubStrings[j].Length - 1);										
										if (textSubStrings[j].Length <= strCheck.Length) {
                                            string textSubStringShort = textSubStrings[j];
                                            if (strCheck.Substring(0, textSubStringShort.Length) == textSubStringShort) return true;
										}
									} else if (textSubStrings[j].Substring(0, 1) == "%") {
										textSubStrings[j] = textSubStrings[j].Substring(1, textSubStrings[j].Length - 1);
										if (textSubStrings[j].Length <= strCheck.Length) {	
                                            string textSubStringShort = textSubStrings[j];
                                            if (strCheck.Substring(strCheck.Length - textSubStrings[j].Length, textSubStringShort.Length) == textSubStringShort) return true;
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

		/// <summary>
		/// Builds a payment reference from the three numbers, ordered by ocrCustomerNumberOrder,
		/// ocrBillNumberOrder and ocrOrganisationNumberOrder using the values 1, 2 and 3. A number
		/// whose order is none of these is left out. Numbers sharing an order value appear in
		/// customer, bill, organisation sequence. Returns "0" when ocrUse is off.
		/// </summary>
		string CreateOCR(string customerNumber, string billNumber, string organisationNumber) {
			string orderledField = "";
			if (ocrUse == false) {
				return "0";
			}
			if(ocrCustomerNumberOrder == 1) {
				orderledField = orderledField + customerNumber;
			}
			if(ocrBillNumberOrder == 1) {
				orderledField = orderledField + billNumber;
			}
			if(ocrOrganisationNumberOrder == 1) {
				orderledField = orderledField + organisationNumber;
			}
			short i = 2;
			if (ocrCustomerNumberOrder == i) {
				orderledField = orderledField + customerNumber;
			}
			if (ocrBillNumberOrder == i) {
				orderledField = orderledField + billNumber;
			}
			if (ocrOrganisationNumberOrder == i) {
				orderledField = orderledField + organisationNumber;
			}
			short j = 3;
			if (ocrCustomerNumberOrder == j) {
				orderledField = orderledField + customerNumber;
			}
			if (ocrBillNumberOrder == j) {
				orderledField = orderledField + billNumber;
			}
			if (ocrOrganisationNumberOrder == j) {
				orderledField = orderledField + organisationNumber;
			}
			// Padding up to minimumOcrNumber takes the start of fillOcrNumber first, then zeros.
			// Example: customer "123" first, bill "4567" second, minimum 10 and an empty fill turn
			// "1234567" into "1234567000".
			if (orderledField.Length < minimumOcrNumber) {
				short countFill = (short)(minimumOcrNumber - orderledField.Length);
				if(countFill > fillOcrNumber.Length) {
					countFill = (short)fillOcrNumber.Length;
				}
				orderledField = orderledField + fillOcrNumber.Substring(0, countFill);
			}
            if (orderledField.Length < minimumOcrNumber) {
                // The forty zeros bound how far this step can pad; a larger gap makes Substring
                // throw.
                string strZeroString = "0000000000000000000000000000000000000000";
                orderledField = orderledField + strZeroString.Substring(0, minimumOcrNumber - orderledField.Length);
            }
            short num5 = maximumOcrNumber;
            if (orderledField.Length > num5) {
                orderledField = orderledField.Substring(0, num5);
            }
			// For one- or two-digit lengths, the length digit is the last digit of the current
			// length. Two characters are dropped and the length digit plus a Luhn digit are
			// appended, so the final length equals this length. Continuing the example: length 10
			// gives "0", "12345670" + "0" = "123456700", GetLuhn gives "4", and the result is
			// "1234567004". The string must hold at least two characters here.
			string digit = Convert.ToString(orderledField.Length);
			if(digit.Length > 1) {
				digit = digit.Substring(1, 1);
			}
			orderledField = orderledField.Substring(0, orderledField.Length - 2);
			orderledField = orderledField + digit;
			return orderledField + GetLuhn(orderledField);
		}

		/// <summary>
		/// Always removes ' and *. When fileName is true it also removes : \ / ? " &lt; &gt; |,
		/// leaving no directory separators. Example: "a:b/c*.txt" becomes "abc.txt" with fileName
		/// true and "a:b/c.txt" with false.
		/// </summary>
		string RemoveInvalidPathChar(string path, bool fileName) {
			bool isValid = true;
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if(fileName == isValid) {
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
		/// Returns true if the directory exists. Otherwise, with createPath set, it asks the user
		/// whether to create the directory and returns true only when the user agrees and creation
		/// succeeds. Without createPath it shows an error and returns false. Messages follow
		/// selectedLanguage: "en", "no", "de" and "fi" each have a branch, and any other value gets
		/// the final branch's text.
		/// </summary>
		bool ValidPath(string path, bool createPath) {
			byte byte0;
            if (Directory.Exists(path)) return true;
            if (createPath == true) {
				string question;
				string errorMessage;
				if(selectedLanguage == "en") {
					question = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
				}
				else if(selectedLanguage == "no") {
					question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if(selectedLanguage == "de") {
					question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if(selectedLanguage == "fi") {
					question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else {
					question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
                // Answering No returns false without creating anything.
                if(MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return false;
				}
				try {
					Directory.CreateDirectory(path);
					byte0 = 1;
				}
				catch(System.Exception) {
					if(selectedLanguage == "en") {
						errorMessage = "Could not create directory.";
					}
					else if(selectedLanguage == "no") {
						errorMessage = "Kunne ikke opprette mappen.";
					}
					else if(selectedLanguage == "de") {
						errorMessage = "Kunne ikke oprette mappe.";
					}
					else if(selectedLanguage == "fi") {
						errorMessage = "Hakemistoa ei voitu luoda.";
					}
					else {
						errorMessage = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			else {
				string messageCreate;
				if(selectedLanguage == "en") {
					messageCreate = "The path is invalid.";
				}
				else if(selectedLanguage == "no") {
					messageCreate = "Filbanen er ugyldig.";
				}
				else if(selectedLanguage == "de") {
					messageCreate = "Filstien er ugyldig.";
				}
				else if(selectedLanguage == "fi") {
					messageCreate = "Hakemistoa ei voitu luoda.";
				}
				else {
					messageCreate = "Sökvägen är ogiltig.";
				}
				MessageBox.Show(messageCreate, GetMessageTitle(messageCreate), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			return byte0 != 0;
		}

		/// <summary>
		/// Silent counterpart of ValidPath: returns true if the directory exists or could be
		/// created, and false on any exception, with no dialog.
		/// </summary>
		bool CreatePath(string path) {
            byte byte0;
            if (Directory.Exists(path) == true) return true;
            try {
                Directory.CreateDirectory(path);
                byte0 = 1;
            } catch(System.Exception) {
                return false;
            }
			return byte0 != 0;
		}

		/// <summary>
		/// Sorts the items with the same buffer insertion as SortListView, comparing as numbers and
		/// then as text. Each item is replaced by its ToString() text, so items that were not
		/// strings come back as strings.
		/// </summary>
		void SortComboBox(ComboBox comboBox, bool ascending) {
            int i;
            bool validDouble = true;
            bool validDate = true;
			short countAttempts = 0;
			short countAttempts2 = 0;
            short length = (short)comboBox.Items.Count;
            if (length >= 1) {
                string text;
                string[] items;
                string text2;
                validDouble = true;
                validDate = true;
                string defaultString = "%&";
                items = new string[length];
                for (i = 0; i < length; i++) {
                    items[i] = defaultString;
                }
                countAttempts = 0;
                countAttempts2 = 0;
                for (int i2 = 0; i2 < length; i2 = (short)(i2 + 1)) {
                    for (i = 0; i < length; i++) {
                        if (ascending == true) {
                            text = comboBox.Items[i2].ToString();
                            text2 = (items[i]).ToString();
                        }
                        else {
                            text2 = comboBox.Items[i2].ToString();
                            text = (items[i]).ToString();
                        }
                        string text3 = (items[i]).ToString();
                        if (validDouble == true) {
                            try {
                                if (strDecimal == ".") { text = text.Replace(",", "."); text2 = text2.Replace(",", "."); }
                                if (strDecimal == ",") { text = text.Replace(".", ","); text2 = text2.Replace(".", ","); }
                                // As in SortListView, three rows that fail to parse as numbers
                                // switch numeric comparison off for the rest of the sort.
                                if (i == 0)
                                    Convert.ToDouble(ascending ? text : text2);
                            }
                            catch (System.Exception) {
                                countAttempts = (short)(countAttempts + 1);
                                validDouble = countAttempts <= 2 ? validDouble : false;
                            }
                        }
                        if (validDate == true) {
                            try {
                                DateTime date = Convert.ToDateTime(text);
                            }
                            catch (System.Exception) {
                                countAttempts2 = (short)(countAttempts2 + 1);
                                validDate = countAttempts2 <= 2 ? validDate : false;
                            }
                        }
                        // This is the same insert-and-shift step as in SortListView, applied to
                        // plain strings.
                        if (CompareStrings(text, text2, validDouble) < 0 && text3 != defaultString) {
                            for (int num2 = length - 1; num2 > i; num2--) {
                                items[num2] = items[num2 - 1];
                            }
                            items[i] = comboBox.Items[i2].ToString();
                            i = length + 1;
                        } else if (text3 == defaultString) {
                            items[i] = comboBox.Items[i2].ToString();
                            i = length + 1;
                        }
                    }
                }
                comboBox.Items.Clear();
                for (i = 0; i < length; i++) {
                    comboBox.Items.Add(items[i]);
                }
            }
		}

		/// <summary>
		/// Counts one-character occurrences of divider in the trimmed phrase and adds one. For
		/// example, "a,b,,c" with "," gives 4, and an empty phrase gives 1. A divider longer than
		/// one character never matches.
		/// </summary>
		int CountWords(string phrase, string divider) {
			phrase = phrase.Trim();
			int index = 0;
			int length = phrase.Length;
			int wordCount = 0;
			while (index < length) {
				if (phrase.Substring(index, 1) == divider) {
					wordCount += 1;
				}
				index += 1;
			}
			return wordCount + 1;
		}

		/// <summary>
		/// Counts space-separated words. A blank phrase gives 0, and every space counts, so "a  b"
		/// gives 3.
		/// </summary>
		int CountWords(string phrase) {
			phrase = phrase.Trim();
			if (phrase == "") {
				return 0;
			}
			int index = 0;
			int length = phrase.Length;
			int wordCount = 0;
			while (index < length) {
				if (phrase.Substring(index, 1) == " ") {
					wordCount += 1;
				}
				index += 1;
			}
			return wordCount + 1;
		}

		/// <summary>
		/// Splits the trimmed phrase at each divider character, trims each piece and keeps empty
		/// pieces. Example: "a, b,,c" with "," gives "a", "b", "", "c", and "a," gives "a", "".
		/// </summary>
		string[] GetWords(string phrase, string divider) {
			phrase = phrase.Trim();
			string[] allWords;
			uint len = (uint)CountWords(phrase, divider);
			if (len == 0) {
				string[] ret = { "" };
				return ret;
			}
			allWords = new string[len];
			for (int index = 0; index < allWords.Length; index++) {
				allWords[index] = "";
			}
			// length starts at -1 and grows once per character, so at a divider it equals the
			// number of characters since startIndex.
			int length = -1;
			int startIndex = 0;
			int wordIndex = 0;
			int index2 = 0;
			int phraseLength = phrase.Length;
			while (index2 < phraseLength) {
				length += 1;
				if (phrase.Substring(index2, 1).Contains(divider) == true) {
					if (length >= 0) {
						allWords[wordIndex] = phrase.Substring(startIndex, length);
						allWords[wordIndex] = allWords[wordIndex].Trim();
						wordIndex += 1;
					}
					if (wordIndex == CountWords(phrase, divider)) {
						return allWords;
					}
					startIndex = index2 + 1;
					length = -1;
				}
				index2 += 1;
			}
			// The text after the last divider becomes the final piece.
			if (phrase.Length > 0) {
				allWords[wordIndex] = phrase.Substring(startIndex, length + 1).Trim();
			}
			return allWords;
		}

		/// <summary>
		/// Splits on spaces and collapses runs of spaces, so "a  b" gives "a", "b". The array is
		/// sized by CountWords, which counts every space, then shrunk to the pieces actually found.
		/// A blank phrase gives an empty array.
		/// </summary>
		string[] GetWords(string phrase) {
			phrase = phrase.Trim();
			if (phrase == "") {
				string[] ret = { };
				return ret;
			}
			string[] allWords = new string[CountWords(phrase)];
			int length = 0;
			int startIndex = 0;
			int wordIndex = 0;
			int index = 1;
			int phraseLength = phrase.Length;
			while (index < phraseLength) {
				length += 1;
                if (phrase.Substring(index, 1).Contains(" ") == true) {
					// A zero length means this space directly follows another one, so no piece is
					// stored.
					if (length != 0) {
						allWords[wordIndex] = phrase.Substring(startIndex, length);
						wordIndex += 1;
					}
					if (wordIndex == CountWords(phrase)) {
						return allWords;
					}
					startIndex = index + 1;
					length = -1;
				}
				index += 1;
			}
			allWords[wordIndex] = phrase.Substring(startIndex, length + 1);
			Array.Resize(ref allWords, wordIndex + 1);
			return allWords;
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
		/// and falls back to None.
		/// </summary>
		UserAccess ConvertToUserAccess(short i) {
			switch(i) {
				case 0:
					return UserAccess.None;
				case 1:
					return UserAccess.Limited;
				case 2:
					return UserAccess.Full;
				default:
					MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return UserAccess.None;
			}
		}

		/// <summary>
		/// Returns the number of ";" characters in the trimmed phrase plus one, so an empty phrase
		/// gives 1.
		/// </summary>
		int CountServerStrings(string phrase) {
			phrase = phrase.Trim();
			int index = 0;
			int length = phrase.Length;
			int wordCount = 0;
			while (index < length) {
				if (phrase.Substring(index, 1) == ";") {
					wordCount += 1;
				}
				index += 1;
			}
			return wordCount + 1;
		}

		/// <summary>
		/// Splits on ";" and trims each part. An empty phrase gives an empty array.
		/// </summary>
		string[] GetServerStringArray(string phrase) {
			phrase = phrase.Trim();
			if(phrase.Trim() == "") {
				return new string[]{};
			}
			// Unlike GetWords(string), this keeps empty pieces: " a ; ;b " gives "a", "", "b".
			string[] allWords = new string[CountServerStrings(phrase)];
			int length = 0;
			int startIndex = 0;
			int wordIndex = 0;
			// Scanning starts at index 1, so the first character is never taken as a separator.
			int index = 1;
			int phraseLength = phrase.Length;
			while (index < phraseLength) {
				length += 1;
                if (phrase.Substring(index, 1).Contains(";") == true) {
					if (length >= 0) {
						allWords[wordIndex] = phrase.Substring(startIndex, length);
						allWords[wordIndex] = allWords[wordIndex].Trim();
						wordIndex += 1;
					}
					if (wordIndex == CountServerStrings(phrase)) {
						return allWords;
					}
					startIndex = index + 1;
					length = -1;
				}
				index += 1;
			}
			allWords[wordIndex] = phrase.Substring(startIndex, length + 1).Trim();
			return allWords;
		}
	}
}
