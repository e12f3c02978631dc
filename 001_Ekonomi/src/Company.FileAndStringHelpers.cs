/*
 * Helpers for the Company form: probing binary files by their first stored string, writing a small
 * settings file, adjusting file names and paths, Luhn check digits, OCR reference numbers,
 * wildcard matching and splitting text into words or server entries. CreateOCR relies on GetLuhn
 * for its last digit, and the check digits that GetLuhn produces are accepted by CheckLuhn.
 * SortListView and SortComboBox share one insertion-sort scheme whose comparisons go through
 * CompareStrings. Several members read form fields set elsewhere, such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr settings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Company : Form
	{
		/// <summary>
		/// Returns true only when the file opens and its first length-prefixed string, as read by
		/// BinaryReader, is exactly "Users"; a missing, unreadable or too-short file lands in the
		/// catch and gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			bool result;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				if ((binaryReader).ReadString() != "Users")
				{
					fileStream.Close();
					result = false;
					return result;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				// fileStream is still null if the FileStream constructor threw, so Close is
				// wrapped in its own try to stop that second exception from escaping.
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
				result = false;
				return result;
			}
			return true;
		}

		/// <summary>
		/// Same probe as LoadUsersTest, but only the first eight characters must be "Settings", so
		/// a stored string such as "Settings2" also passes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			bool result;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				BinaryReader binaryReader = new BinaryReader(fileStream);
				// A first string shorter than eight characters makes Substring throw, which the
				// catch turns into false.
				if ((binaryReader).ReadString().Substring(0, 8) != "Settings")
				{
					fileStream.Close();
					result = false;
					return result;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
				result = false;
				return result;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadFileSettings()
		{
			return true;
		}

		/// <summary>
		/// The FileStream is opened before the try, so a failure to create the file reaches the
		/// caller instead of returning false; FileMode.Create replaces any existing file.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileSettings()
		{
			FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			bool result;
			try
			{
				bool value = useAdvancedFileSettings;
				// Two length-prefixed strings are written in this order, the flag as "True" or
				// "False" and then the file name, so a reader must call ReadString twice in the
				// same order.
				binaryWriter.Write(value.ToString());
				binaryWriter.Write(fileNameFileSettings);
			}
			catch (Exception)
			{
				result = false;
				return result;
			}
			fileStream.Close();
			return true;
		}

		/// <summary>
		/// Null or empty fileName gives ""; an empty extension returns fileName unchanged. Example:
		/// ("report.v2.doc", ".pdf", true) gives "report.pdf", while with false it gives
		/// "report.v2.doc.pdf".
		/// </summary>
		private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
		{
			bool trueValue = true;
			string result;
			if (string.IsNullOrEmpty(fileName))
			{
				result = "";
			}
			else
			{
				if (!string.IsNullOrEmpty((extension)))
				{
					// Removing every dot lets callers pass either ".pdf" or "pdf" without
					// producing a doubled dot.
					extension = extension.Replace(".", "");
					if (removeOtherExtensions == trueValue)
					{
						int index = 0;
						if (0 < fileName.Length)
						{
							// The cut is made at the first dot anywhere in the string, so
							// everything from that dot onward is dropped, even when it sits in a
							// directory part of the path.
							do
							{
								if ((fileName.Substring(index, 1)).Equals((".")))
								{
									fileName = fileName.Substring(0, index);
									break;
								}
								index++;
							} while (index < fileName.Length);
						}
					}
					result = fileName + "." + extension;
				}
				else
				{
					result = fileName;
				}
			}
			return result;
		}

		/// <summary>
		/// Weights alternate 1, 2, 1, 2 starting from the rightmost character; a weighted digit
		/// above 9 has 9 subtracted, and the value is valid when the sum ends in 0. Example: "18"
		/// gives 8*1 + 1*2 = 10, so true. Hyphens and spaces are ignored, and an empty string sums
		/// to 0 and returns true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckLuhn(string strValue)
		{
			short weight = 1;
			short sum = 0;
			short digit = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			bool result;
			for (int position = length; position > 0; position--)
			{
				try
				{
					// Any character that is not a digit makes Convert.ToInt16 throw, and the
					// method returns false at once.
					digit = (short)(System.Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
				}
				catch (Exception)
				{
					result = false;
					return result;
				}
				if (digit > 9)
				{
					sum = (short)(sum + digit - 9);
				}
				else
				{
					sum = (short)(digit + sum);
				}
				weight = (short)(weight + 1);
				if (weight == 3)
				{
					weight = 1;
				}
			}
			// Testing the decimal text for a trailing "0" is the same as testing that sum is a
			// multiple of 10.
			result = System.Convert.ToString((int)sum).EndsWith("0");
			return result;
		}

		/// <summary>
		/// Returns the one-digit check digit to append to strValue, or "E" when a character is not
		/// a digit. Example: "1" gives 1*2 = 2, and 10 - 2 = 8, so "8"; CheckLuhn then accepts
		/// "18".
		/// </summary>
		private string GetLuhn(string strValue)
		{
			// Weighting starts at 2, not 1 as in CheckLuhn, because the check digit appended later
			// takes the rightmost weight-1 place.
			short weight = 2;
			short sum = 0;
			short checkDigit;
			short result;
			short digit = 0;
			strValue = strValue.Replace("-", "");
			strValue = strValue.Replace(" ", "");
			int length = strValue.Length;
			for (int position = length; position > 0; position--)
			{
				try
				{
					digit = (short)(System.Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight);
				}
				catch (Exception)
				{
					string error = "E";
					return error;
				}
				if (digit > 9)
				{
					sum = (short)(sum + digit - 9);
				}
				else
				{
					sum = (short)(digit + sum);
				}
				weight = (short)(weight + 1);
				if (weight == 3)
				{
					weight = 1;
				}
			}
			string sumText = System.Convert.ToString((int)sum);
			string lastDigit = sumText.Substring(sumText.Length - 1, 1);
			// A sum ending in 0 gives 10 here, which is mapped to 0 so the result stays a single
			// digit.
			checkDigit = (short)(10 - System.Convert.ToInt16(lastDigit));
			if (checkDigit == 10)
			{
				result = 0;
			}
			else
			{
				result = checkDigit;
			}
			return System.Convert.ToString(result);
		}

		/// <summary>
		/// Insertion sort on the text of column indexColumn. Each source row is placed into a new
		/// array of placeholder items, and the list is then rebuilt from that array. The work is
		/// quadratic in the row count, and a row that compares equal is placed after the earlier
		/// rows in both directions.
		/// </summary>
		private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			bool trueValue = true;
			int count = listView.Items.Count;
			if (count < 1)
			{
				return;
			}
			string left;
			string right;
			checked
			{
				short subItemCount = (short)listView.Items[0].SubItems.Count;
				bool tryDouble = true;
				bool tryDate = true;
				// Automatic sorting is switched off so the control does not reorder the rows again
				// while they are re-added at the end.
				listView.Sorting = SortOrder.None;
				this.Cursor = Cursors.WaitCursor;
				// This text marks a slot that has not been filled yet; only the sort column's text
				// is checked against it.
				string emptyMark = "%&";
				ListViewItem[] sortedItems = new ListViewItem[count];
				for (int i = 0; i < count; i++)
				{
					sortedItems[i] = new ListViewItem();
					sortedItems[i].Text = emptyMark;
					// Each placeholder gets as many added sub-items as the first row has in total,
					// so it ends up with one more entry than that row; CloneListViewItem copies
					// all but its last entry.
					for (int subItem = 1; subItem <= subItemCount; subItem++)
					{
						sortedItems[i].SubItems.Add(emptyMark);
					}
				}
				int target = 0;
				int doubleFailures = 0;
				int source = 0;
				int dateFailures = 0;
				// For each source row, the inner loop finds the first filled slot that the row
				// must precede, or the first empty slot, whichever comes first.
				while (source < count)
				{
					for (target = 0; target < count; target++)
					{
						// Descending order is obtained by swapping the operands, so the same "less
						// than zero" test then means "sorts after".
						if (ascending == trueValue)
						{
							left = listView.Items[source].SubItems[(int)indexColumn].Text;
							right = sortedItems[target].SubItems[(int)indexColumn].Text;
						}
						else
						{
							right = listView.Items[source].SubItems[(int)indexColumn].Text;
							left = sortedItems[target].SubItems[(int)indexColumn].Text;
						}
						string current = sortedItems[target].SubItems[(int)indexColumn].Text;
						// The left and the right text have their decimal separator
						// normalised; CompareStrings receives both.
						if (tryDouble == trueValue)
						{
							try
							{
								if (strDecimal == ".")
								{
									left = left.Replace(",", ".");
									right = right.Replace(",", ".");
								}
								if (strDecimal == ",")
								{
									left = left.Replace(".", ",");
									right = right.Replace(".", ",");
								}
								// The parse probe runs once per source row, on that row's own
								// text; a failure throws into the catch, and the value itself is
								// discarded.
								if (target == 0)
									System.Convert.ToDouble(ascending ? left : right);
							}
							catch (Exception)
							{
								doubleFailures = (doubleFailures + 1);
								// Numeric and date comparison stay on until the third failed parse
								// across all rows. Example: if the first three rows are not
								// numbers, the rest are compared as dates or text.
								tryDouble = ((doubleFailures > 2) ? false : tryDouble);
							}
						}
						if (tryDate == trueValue && target == 0)
						{
							try
							{
								System.Convert.ToDateTime(ascending ? left : right);
							}
							catch (Exception)
							{
								dateFailures = (dateFailures + 1);
								tryDate = ((dateFailures > 2) ? false : tryDate);
							}
						}
						// To insert, the slots from target to the end are shifted one place right
						// by copying their texts, which drops the last slot; that slot is still a
						// placeholder while rows remain to be placed.
						if (CompareStrings(left, right, tryDouble, tryDate) < 0 && current != emptyMark)
						{
							for (int j = count - 1; j > target; j += -1)
							{
								CloneListViewItem(sortedItems[j], sortedItems[j - 1]);
							}
							CloneListViewItem(sortedItems[target], listView.Items[source]);
							// Setting target to count ends the inner loop once the row has been
							// placed.
							target = count;
						}
						else if (current == emptyMark)
						{
							CloneListViewItem(sortedItems[target], listView.Items[source]);
							target = count;
						}
					}
					source++;
				}
				// The rows are replaced by the new ListViewItem objects, so only their texts are
				// carried over from the original items.
				listView.Items.Clear();
				for (int i = 0; i < count; i++)
				{
					listView.Items.Add(sortedItems[i]);
				}
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the text from item2 into item1, the destination. Any exception, such as item2
		/// having fewer sub-items, is swallowed and leaves a partial copy.
		/// </summary>
		private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
		{
			try
			{
				item1.Text = item2.Text;
				int index = 0;
				checked
				{
					while (index < item1.SubItems.Count - 1)
					{
						item1.SubItems[index].Text = item2.SubItems[index].Text;
						index++;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns -1, 0 or 1 for typed values. If a number parse fails, dates are tried next when
		/// tryDate is set, then text. The text comparison uses string.Compare, which is
		/// culture-sensitive.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
		{
			short result;
			bool trueValue = true;
			if (tryDouble == trueValue)
			{
				try
				{
					double value1 = System.Convert.ToDouble(string1);
					double value2 = System.Convert.ToDouble(string2);
					if (value1 < value2)
					{
						result = -1;
						return result;
					}
					if (value1 > value2)
					{
						result = 1;
						return result;
					}
					result = 0;
					return result;
				}
				catch (Exception)
				{
				}
			}
			if (tryDate == trueValue)
			{
				try
				{
					DateTime dateTime = System.Convert.ToDateTime(string1);
					DateTime dateTime2 = System.Convert.ToDateTime(string2);
					if (dateTime < dateTime2)
					{
						result = -1;
						return result;
					}
					if (dateTime > dateTime2)
					{
						result = 1;
						return result;
					}
					result = 0;
					return result;
				}
				catch (Exception)
				{
				}
			}
			result = (short)string.Compare(string1, string2);
			return result;
		}

		/// <summary>
		/// Passes tryDate as false, so callers of this overload never get date ordering.
		/// </summary>
		private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
		{
			return CompareStrings(string1, string2, tryDouble, false);
		}

		/// <summary>
		/// strSubStrings holds patterns separated by ';' or '|', each exact or with '%' at its
		/// start, end or both. Returns true on the first pattern that matches the trimmed strCheck,
		/// using case-sensitive ordinal comparison. Example: "Invoice 12" against "Inv%;%99"
		/// matches through the prefix pattern. Blank input on either side gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
		{
			if (!string.IsNullOrEmpty(strSubStrings.Trim()))
			{
				if (!string.IsNullOrEmpty(strCheck.Trim()))
				{
					strCheck = strCheck.Trim();
					int partCount = 1;
					int index = 0;
					// The last character is not counted, so a trailing separator adds no part:
					// "a;b;" yields two parts.
					if (0 < strSubStrings.Length - 1)
					{
						do
						{
							if ((strSubStrings.Substring(index, 1).Equals((";"))) || (strSubStrings.Substring(index, 1).Equals(("|"))))
							{
								partCount++;
							}
							index++;
						} while (index < strSubStrings.Length - 1);
					}
					string[] parts = new string[partCount];

					for (int i = 0; i < parts.Length; i++)
					{
						parts[i] = "";
					}
					short partIndex = 0;
					short start = 0;
					// The appended separators make sure the final pattern is followed by one, so
					// the split loop stores it too.
					strSubStrings = strSubStrings + ";;";
					int position = 0;
					if (0 < strSubStrings.Length - 1)
					{
						do
						{
							if ((strSubStrings.Substring(position, 1).Equals((";"))) || (strSubStrings.Substring(position, 1).Equals(("|"))))
							{
								parts[partIndex] = strSubStrings.Substring(start, position - start).Trim();
								start = (short)(position + 1);
								partIndex = (short)(partIndex + 1);
								if (partIndex == parts.Length)
								{
									break;
								}
							}
							position++;
						} while (position < strSubStrings.Length - 1);
					}
					for (int i = 0; i < parts.Length; i++)
					{
						// A lone "%" matches any non-blank strCheck.
						if (parts[i] == "%")
						{
							return true;
						}

						// Parts that are empty or made only of '%' are skipped, as are patterns
						// whose literal text is longer than strCheck; a '%' in the middle of a
						// part is not treated as a wildcard.
						if (parts[i].Replace("%", "").Length > 0 && parts[i].Replace("%", "").Length <= strCheck.Length)
						{
							if (!parts[i].Contains("%") && parts[i] == strCheck)
							{
								return true;
							}
							// With '%' at both ends the core must appear anywhere in strCheck:
							// "%voice%" matches "Invoice 12".
							if (parts[i].Substring(parts[i].Length - 1, 1) == "%" && parts[i].Substring(0, 1) == "%")
							{
								parts[i] = parts[i].Substring(1, parts[i].Length - 2);
								if (strCheck.Contains(parts[i]) || strCheck == parts[i])
								{
									return true;
								}
							}
							else if (parts[i].Substring(parts[i].Length - 1, 1) == "%")
							{
								// A trailing '%' makes a prefix test: "Inv%" matches text that
								// starts with "Inv".
								parts[i] = parts[i].Substring(0, parts[i].Length - 1);
								if (parts[i].Length <= strCheck.Length)
								{
									string text = parts[i];
									if (strCheck.Substring(0, text.Length) == text)
									{
										return true;
									}
								}
							}
							else if (parts[i].Substring(0, 1) == "%")
							{
								// A leading '%' makes a suffix test on the last characters of
								// strCheck.
								parts[i] = parts[i].Substring(1, parts[i].Length - 1);
								if (parts[i].Length <= strCheck.Length)
								{
									string text = parts[i];
									if (strCheck.Substring(strCheck.Length - parts[i].Length, text.Length) == text)
									{
										return true;
									}
								}
							}
						}
					}
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a payment reference. The three numbers are concatenated in the positions given by
		/// the order fields, padded to minimumOcrNumber and cut to maximumOcrNumber. The last two
		/// characters are then replaced by a length digit and a Luhn check digit, so the length
		/// does not change. When ocrUse is off the result is "0".
		/// </summary>
		private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
		{
			if (!ocrUse)
			{
				return "0";
			}
			string ocr = "";
			checked
			{
				// A number whose order field is not 1, 2 or 3 is left out; two numbers with the
				// same order are appended in customer, bill, organisation order.
				if (ocrCustomerNumberOrder == 1)
				{
					ocr += customerNumber;
				}
				if (ocrBillNumberOrder == 1)
				{
					ocr += billNumber;
				}
				if (ocrOrganisationNumberOrder == 1)
				{
					ocr += organisationNumber;
				}
				if (ocrCustomerNumberOrder == 2)
				{
					ocr += customerNumber;
				}
				if (ocrBillNumberOrder == 2)
				{
					ocr += billNumber;
				}
				if (ocrOrganisationNumberOrder == 2)
				{
					ocr += organisationNumber;
				}
				if (ocrCustomerNumberOrder == 3)
				{
					ocr += customerNumber;
				}
				if (ocrBillNumberOrder == 3)
				{
					ocr += billNumber;
				}
				if (ocrOrganisationNumberOrder == 3)
				{
					ocr += organisationNumber;
				}
				// Padding takes characters from the start of fillOcrNumber first; zeros fill
				// whatever is still missing.
				if (ocr.Length < minimumOcrNumber)
				{
					short fillLength = (short) (minimumOcrNumber - ocr.Length);
					if (fillLength > fillOcrNumber.Length)
					{
						fillLength =(short) fillOcrNumber.Length;
					}
					ocr += fillOcrNumber.Substring(0, fillLength);
				}
				if (ocr.Length < minimumOcrNumber)
				{
					string zeros = "0000000000000000000000000000000000000000";
					ocr += zeros.Substring(0, minimumOcrNumber - ocr.Length);
				}
				short maximum;
				// maximumOcrNumber is read once into maximum, which is then used for the cut.
				if (ocr.Length > (maximum = maximumOcrNumber))
				{
					ocr = ocr.Substring(0, maximum);
				}
				// Only one digit of the length is kept; for a two-digit length Substring(1, 1)
				// takes the units digit, so a length of 12 gives "2".
				string lengthDigit = System.Convert.ToString(ocr.Length);
				if (lengthDigit.Length > 1)
				{
					lengthDigit = lengthDigit.Substring(1, 1);
				}
				ocr = ocr.Substring(0, ocr.Length - 2);
				ocr += lengthDigit;
				// Example: customer "123" at order 1 and bill "4567" at order 2 give "1234567".
				// That becomes "12345" + "7", and GetLuhn("123457") returns "4", so the result is
				// "1234574". A non-digit anywhere makes GetLuhn append "E".
				ocr += GetLuhn(ocr);
				return ocr;
			}
		}

		/// <summary>
		/// Apostrophes and asterisks are always removed. With fileName set, the directory
		/// separators and the other characters listed are removed as well, so the result is a
		/// single name with no folder part.
		/// </summary>
		private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
		{
			bool trueValue = true;
			path = path.Replace("'", "");
			path = path.Replace("*", "");
			if (fileName == trueValue)
			{
				path = path.Replace(":", "");
				path = path.Replace(@"\", "");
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
		/// Returns true only when the directory exists or was created after the user agreed. Every
		/// other outcome shows a message and returns false. Message texts are chosen by
		/// selectedLanguage, with the last branch used for any unlisted value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
		{
			bool trueValue = true;
			if (Directory.Exists((path)))
			{
				return true;
			}
			// With createPath false, a missing directory is reported as an invalid path without
			// offering to create it.
			if (createPath == trueValue)
			{
				string question;
				if (selectedLanguage == "en")
				{
					question = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
				}
				else if (selectedLanguage == "no")
				{
					question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
				}
				else if (selectedLanguage == "de")
				{
					question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
				}
				else if (selectedLanguage == "fi")
				{
					question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
				}
				else
				{
					question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
				}
				// Answering No returns false before anything is created.
				if (MessageBox.Show(this, question, (GetMessageTitle((question))), (MessageBoxButtons.YesNo), (MessageBoxIcon.Question)) == DialogResult.No)
				{
					return false;
				}
				try
				{
					Directory.CreateDirectory((path));
					return true;
				}
				catch (Exception)
				{
					string error;
					if (selectedLanguage == "en")
					{
						error = "Could not create directory.";
					}
					else if (selectedLanguage == "no")
					{
						error = "Kunne ikke opprette mappen.";
					}
					else if (selectedLanguage == "de")
					{
						error = "Kunne ikke oprette mappe.";
					}
					else if (selectedLanguage == "fi")
					{
						error = "Hakemistoa ei voitu luoda.";
					}
					else
					{
						error = "Kunde inte skapa katalogen.";
					}
					MessageBox.Show(error, GetMessageTitle((error)), (MessageBoxButtons.OK), (MessageBoxIcon.Asterisk));
				}
				return false;
			}
			string invalid;
			if (selectedLanguage == "en")
			{
				invalid = "The path is invalid.";
			}
			else if (selectedLanguage == "no")
			{
				invalid = "Filbanen er ugyldig.";
			}
			else if (selectedLanguage == "de")
			{
				invalid = "Filstien er ugyldig.";
			}
			else if (selectedLanguage == "fi")
			{
				invalid = "Hakemistoa ei voitu luoda.";
			}
			else
			{
				invalid = "Sökvägen är ogiltig.";
			}
			MessageBox.Show(invalid, GetMessageTitle((invalid)), (MessageBoxButtons.OK), (MessageBoxIcon.Asterisk));
			return false;
		}

		/// <summary>
		/// Silent counterpart of ValidPath: any exception from CreateDirectory gives false and
		/// shows no message.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreatePath(string path)
		{
			if (Directory.Exists((path)))
			{
				return true;
			}
			try
			{
				Directory.CreateDirectory((path));
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Same insertion sort as SortListView, applied to the items' ToString text; the combo box
		/// is refilled with those strings in place of the original item objects.
		/// </summary>
		private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
		{
			bool trueValue = true;
			short count = (short)comboBox.Items.Count;
			if (count < 1)
			{
				return;
			}
			string emptyMark = "%&";
			string[] sortedItems = new string[count];
			for (int i = 0; i < count; i++)
			{
				sortedItems[i] = emptyMark;
			}
			bool tryDouble = true;
			bool tryDate = true;
			int doubleFailures = 0;
			int dateFailures = 0;
			int source = 0;
			while (source < count)
			{
				for (int target = 0; target < count; target++)
				{
					string left;
					string right;
					if (ascending == trueValue)
					{
						left = comboBox.Items[source].ToString();
						right = sortedItems[target];
					}
					else
					{
						right = comboBox.Items[source].ToString();
						left = sortedItems[target];
					}
					string current = sortedItems[target];
					if (tryDouble == trueValue)
					{
						try
						{
							if (strDecimal == ".")
							{
								left = left.Replace(",", ".");
								right = right.Replace(",", ".");
							}
							if (strDecimal == ",")
							{
								left = left.Replace(".", ",");
								right = right.Replace(".", ",");
							}
							if (target == 0)
								System.Convert.ToDouble(ascending ? left : right);
						}
						catch (Exception)
						{
							doubleFailures = (doubleFailures + 1);
							tryDouble = ((doubleFailures > 2) ? false : tryDouble);
						}
					}
					if (tryDate == trueValue)
					{
						try
						{
							System.Convert.ToDateTime(left);
						}
						catch (Exception)
						{
							dateFailures = (dateFailures + 1);
							tryDate = ((dateFailures > 2) ? false : tryDate);
						}
					}
					// The three-argument overload is used here, so items compare as numbers or as
					// text, never as dates.
					if ((CompareStrings(left, right, tryDouble) < 0) && current != emptyMark)
					{
						for (int j = count - 1; j > target; j += -1)
						{
							sortedItems[j] = sortedItems[j - 1];
						}
						sortedItems[target] = comboBox.Items[source].ToString();
						target = count;
					}
					else if (current == emptyMark)
					{
						sortedItems[target] = comboBox.Items[source].ToString();
						target = count;
					}
				}
				source++;
			}
			comboBox.Items.Clear();
			for (int i = 0; i < count; i++)
			{
				comboBox.Items.Add(sortedItems[i]);
			}
		}

		/// <summary>
		/// Counts positions whose single character equals divider and adds one, so an empty phrase
		/// gives 1. Example: "a,b,,c" with "," gives 4. A divider longer than one character never
		/// matches.
		/// </summary>
		private int CountWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			checked
			{
				int length = phrase.Length;
				int dividers = 0;
				int index = 0;
				if (0 < length)
				{
					do
					{
						if ((phrase.Substring(index, 1).Equals((divider))))
						{
							dividers++;
						}
						index++;
					} while (index < length);
				}
				return dividers + 1;
			}
		}

		/// <summary>
		/// Unlike the divider overload, an empty phrase gives 0. Each space counts, so "a  b" gives
		/// 3.
		/// </summary>
		private int CountWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return 0;
			}
			checked
			{
				int length = phrase.Length;
				int spaces = 0;
				int index = 0;
				if (0 < length)
				{
					do
					{
						if (phrase.Substring(index, 1) == " ")
						{
							spaces++;
						}
						index++;
					} while (index < length);
				}
				return spaces + 1;
			}
		}

		/// <summary>
		/// Splits on a single-character divider and trims each piece, keeping empty pieces: "a,
		/// b,,c" gives "a", "b", "", "c". An empty phrase gives one empty string.
		/// </summary>
		private string[] GetWords(string phrase, string divider)
		{
			phrase = phrase.Trim();
			checked
			{
				short wordCount = (short) CountWords(phrase, divider);
				string[] words;
				if (wordCount == 0)
				{
					words = new string[1];
					words[0] = "";
					return words;
				}
				words = new string[wordCount];
				for (int i = 0; i < words.Length; i++)
				{
					words[i] = "";
				}
				int wordLength = -1;
				int start = 0;
				int wordIndex = 0;
				int position = 0;
				if (0 < phrase.Length)
				{
					do
					{
						// wordLength starts at -1 and grows once per character, so at a divider it
						// equals the distance from start, the length of the piece before it.
						wordLength++;
						if (phrase.Substring(position, 1).Contains(divider))
						{
							if (wordLength >= 0)
							{
								words[wordIndex] = phrase.Substring(start, wordLength);
								words[wordIndex] = words[wordIndex].Trim();
								wordIndex++;
							}
							if (wordIndex == CountWords(phrase, divider))
							{
								return words;
							}
							start = position + 1;
							wordLength = -1;
						}
						position++;
					} while (position < phrase.Length);
				}
				if (phrase.Length > 0)
				{
					// The piece after the last divider runs from start to the end of phrase.
					words[wordIndex] = phrase.Substring(start, wordLength + 1).Trim();
				}
				return words;
			}
		}

		/// <summary>
		/// Splits on spaces, skipping the empty pieces that runs of spaces would give: "a  b" gives
		/// "a", "b". An empty phrase gives an empty array.
		/// </summary>
		private string[] GetWords(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase == "")
			{
				return new string[0];
			}
			checked
			{
				string[] words = new string[CountWords(phrase)];
				int wordLength = 0;
				int start = 0;
				int wordIndex = 0;
				// The scan starts at the second character, since a trimmed phrase cannot start
				// with a space.
				int position = 1;
				if (1 < phrase.Length)
				{
					do
					{
						wordLength++;
						if (phrase.Substring(position, 1).Contains(" "))
						{
							// A zero length means this space directly followed another one, so
							// nothing is stored.
							if (wordLength != 0)
							{
								words[wordIndex] = phrase.Substring(start, wordLength);
								wordIndex++;
							}
							if (wordIndex == CountWords(phrase))
							{
								return words;
							}
							start = position + 1;
							wordLength = -1;
						}
						position++;
					} while (position < phrase.Length);
				}
				words[wordIndex] = phrase.Substring(start, wordLength + 1);
				// The array was sized by counting every space, so it is cut down to the words
				// actually stored.
				Array.Resize(ref words, wordIndex + 1);
				return words;
			}
		}

		/// <summary>
		/// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
		/// back to None.
		/// </summary>
		private Company.UserAccess ConvertToUserAccess(short i)
		{
			Company.UserAccess result;
			if (i == 0)
			{
				result = Company.UserAccess.None;
			}
			else if (i == 1)
			{
				result = Company.UserAccess.Limited;
			}
			else if (i == 2)
			{
				result = Company.UserAccess.Full;
			}
			else
			{
				MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				result = Company.UserAccess.None;
			}
			return result;
		}

		/// <summary>
		/// Semicolon count plus one; an empty phrase gives 1.
		/// </summary>
		private int CountServerStrings(string phrase)
		{
			phrase = phrase.Trim();
			checked
			{
				int length = phrase.Length;
				int separators = 0;
				int index = 0;
				if (0 < length)
				{
					do
					{
						if ((phrase.Substring(index, 1).Equals((";"))))
						{
							separators++;
						}
						index++;
					} while (index < length);
				}
				return separators + 1;
			}
		}

		/// <summary>
		/// Splits on ';' and trims each entry. Empty entries are kept, so "srv1; srv2;;srv3" gives
		/// "srv1", "srv2", "", "srv3", and a trailing ';' adds a final "". An empty phrase gives an
		/// empty array.
		/// </summary>
		private string[] GetServerStringArray(string phrase)
		{
			phrase = phrase.Trim();
			if (phrase.Trim() == "")
			{
				return new string[0];
			}
			checked
			{
				string[] serverStrings = new string[CountServerStrings(phrase)];
				int partLength = 0;
				int start = 0;
				int partIndex = 0;
				int position = 1;
				if (1 < phrase.Length)
				{
					do
					{
						partLength++;
						if (phrase.Substring(position, 1).Contains((";")))
						{
							if (partLength >= 0)
							{
								serverStrings[partIndex] = phrase.Substring(start, partLength);
								serverStrings[partIndex] = serverStrings[partIndex].Trim();
								partIndex++;
							}
							if (partIndex == CountServerStrings(phrase))
							{
								return serverStrings;
							}
							start = position + 1;
							partLength = -1;
						}
						position++;
					} while (position < phrase.Length);
				}
				serverStrings[partIndex] = phrase.Substring(start, partLength + 1).Trim();
				return serverStrings;
			}
		}
	}
}
