/*
 * Checks the header string of binary files, saves two settings values, adjusts file name
 * extensions, computes and checks Luhn check digits, builds a reference number, sorts ListView
 * rows and ComboBox entries, matches text against wildcard pattern lists, checks or creates
 * directories, and splits text into words or server entries. Both sorts insert each entry into a
 * buffer whose empty slots hold a sentinel string, and both order entries through CompareStrings,
 * which tries numbers, then dates, then text. CreateOCR finishes with GetLuhn, and CheckLuhn
 * accepts what GetLuhn produces. Several methods read form state kept elsewhere in the class, such
 * as strDecimal, selectedLanguage, mainDirectory and the ocr fields. GetWords and
 * GetServerStringArray size their output with the matching count methods.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class DatabaseSettings : Form
	{
		/// <summary>
		/// Returns true only when the file opens for reading and its first length-prefixed string,
		/// in the format BinaryWriter.Write(string) produces, equals "Users" exactly. A missing,
		/// locked or too short file ends in the catch and gives false.
		/// </summary>
		bool LoadUsersTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if (new BinaryReader(fileStream).ReadString() != "Users")
				{
					fileStream.Close();
					return false;
				}
				fileStream.Close();
			}
			catch (Exception)
			{
				// If the constructor threw, fileStream is still null and this Close throws as
				// well; the inner catch swallows that so the method still returns false.
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Works like LoadUsersTest, but only the first eight characters must be "Settings", so a
		/// longer header that starts with that word passes. A header shorter than eight characters
		/// makes Substring throw, which the catch turns into false.
		/// </summary>
		bool LoadSettingsTest(string fileName)
		{
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				if (new BinaryReader(fileStream).ReadString().Substring(0, 8) != "Settings")
				{
					fileStream.Close();
					return false;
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
				return false;
			}
			return true;
		}
		
		bool LoadFileSettings()
		{
            return true;
        }

        /// <summary>
        /// Writes two length-prefixed strings to Ekonomi.bin and replaces any existing file: first
        /// the flag as its text form, "True" or "False", then the settings file name. A reader must
        /// read them back in this order.
        /// </summary>
        bool SaveFileSettings()
        {
            BinaryWriter binaryWriter;
            // mainDirectory is joined by plain concatenation, so it must end with a directory
            // separator for the file to land inside it.
            FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
            binaryWriter = new BinaryWriter((Stream)fileStream);
            try
            {
                bool useAdvancedFileSettings = this.useAdvancedFileSettings;
                binaryWriter.Write(useAdvancedFileSettings.ToString());
                binaryWriter.Write(this.fileNameFileSettings);
            }
            catch (Exception)
            {
                return false;
            }
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for an empty name and returns the name unchanged for an empty extension. Dots
        /// are removed from the extension, so "pdf" and ".pdf" give the same result.
        /// </summary>
        string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            bool bTrue = true;
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            extension = extension.Replace(".", "");

            // Cuts at the first dot anywhere in the string, not at the last one. With "pdf",
            // "report.final.txt" becomes "report.pdf" when other extensions are removed, and
            // "report.final.txt.pdf" when they are kept.
            if (removeOtherExtensions == bTrue)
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
        /// Validates a number whose last digit is a Luhn check digit. Walking from the rightmost
        /// digit, the weights alternate 1, 2, 1, 2; a product over 9 has 9 subtracted, and the
        /// number passes when the sum ends in 0. Example "18": 8 times 1 is 8, 1 times 2 is 2, the
        /// sum is 10, so it is valid.
        /// </summary>
        bool CheckLuhn(string strValue)
        {
            bool bTrue = true;
            int length = strValue.Length;
            short mv = 1;
            short fv = 0;
            short mvTemp = 0;

            // Dashes and spaces are dropped first, so grouped input such as "1234 5678" is checked
            // as one digit string. Any other non-digit makes Convert.ToInt16 throw, and the method
            // returns false. If no characters remain, the sum is 0 and the result is true.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;

            for (int i = length; i > 0; i--)
            {
                try
                {
                    mvTemp = (short)(System.Convert.ToInt16(strValue.Substring(i - 1, 1)) * mv);
                }
                catch
                {
                    return false;
                }

                if (mvTemp > 9)
                {
                    fv = (short)(fv + (mvTemp - 9));
                }
                else
                {
                    fv = (short)(mvTemp + fv);
                }

                mv = (short)(mv + 1);
                // Wraps the weight from 3 back to 1, which gives the alternating 1, 2 pattern.
                mv = (short)(mv != 3 ? mv : 1);
            }

            return (System.Convert.ToString(fv).EndsWith("0") == bTrue);
        }

        /// <summary>
        /// Computes the check digit to append to strValue. Weights start at 2 on the rightmost
        /// digit because that digit becomes second from the right once the check digit is appended,
        /// where CheckLuhn uses weight 2. Returns "E" when any character other than a dash or space
        /// is not a digit.
        /// </summary>
        string GetLuhn(string strValue)
        {
            int length = strValue.Length;
            short mv = 2;
            short fv = 0;
            short i;
            string sNew;
            short mvTemp = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            length = strValue.Length;

            for (i = (short)length; i > 0; i--)
            {
                try
                {
                    mvTemp = (short)(System.Convert.ToInt16(strValue.Substring(i - 1, 1)) * mv);
                }
                catch
                {
                    return "E";
                }

                if (mvTemp > 9)
                {
                    fv = (short)(fv + (mvTemp - 9));
                }
                else
                {
                    fv = (short)(mvTemp + fv);
                }

                mv = (short)(mv + 1);
                mv = (short)(mv != 3 ? mv : 1);
            }

            // The check digit is 10 minus the last digit of the sum, with 10 mapped to 0. Example
            // "1": 1 times 2 is 2, and 10 minus 2 is 8, so "8" is returned and "18" then passes
            // CheckLuhn.
            sNew = System.Convert.ToString(fv);
            sNew = sNew.Substring(sNew.Length - 1, 1);
            i = (short)(10 - System.Convert.ToInt16(sNew));
            i = (short)(i != 10 ? i : 0);
            return System.Convert.ToString(i);
        }

        /// <summary>
        /// Reorders all rows of listView by the text in column indexColumn, comparing as numbers,
        /// dates or text. Each source row goes into a buffer of placeholder rows, either before the
        /// first filled slot it sorts ahead of or into the first empty slot. This is an insertion
        /// sort with O(n squared) comparisons, and rows with equal keys keep their original order.
        /// The buffer then replaces the control's items.
        /// </summary>
        void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            bool bTrue = true;
            ListViewItem[] listViewItem;
            int n = listView.Items.Count;

            if (n < 1)
            {
                return;
            }

            string s1;
            int j;
            int i1;
            int k;
            int k1;
            int t;
            string s;
            string s0;
            bool bTryDouble;
            bool bTryDate;
            int iError;
            int iErrorDate;
            // The subitem count of the first row sizes every placeholder, so indexColumn must be a
            // valid subitem index for that row.
            short n2 = (short)listView.Items[0].SubItems.Count;
            bTryDouble = true;
            bTryDate = true;
            // Switching off the control's own sorting keeps it from reordering the rows when they
            // are added back at the end.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            // Sentinel text that marks a buffer slot as still empty. A real cell whose sort-column
            // text is exactly this value is also treated as an empty slot.
            s = "%&";

            listViewItem = new ListViewItem[n];
            for (j = 0; j < n; j++)
            {
                listViewItem[j] = new ListViewItem();
                listViewItem[j].Text = s;
                for (t = n2; t > 0; t--)
                {
                    listViewItem[j].SubItems.Add(s);
                }
            }
            iError = 0;
            iErrorDate = 0;
            for (k = 0; k < n; k++)
            {
                for (k1 = 0; k1 < n; k1++)
                {
                    // For ascending order the source cell is the left operand, so it goes before
                    // the first buffered row it is less than. For descending order the operands
                    // swap, so it goes before the first buffered row that is less than it.
                    // Example, ascending with keys 3, 1, 2: the buffer becomes [3], then [1, 3],
                    // then [1, 2, 3].
                    if (ascending == bTrue)
                    {
                        s1 = listView.Items[k].SubItems[indexColumn].Text;
                        s0 = listViewItem[k1].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        s1 = listViewItem[k1].SubItems[indexColumn].Text;
                        s0 = listView.Items[k].SubItems[indexColumn].Text;
                    }
                    string s2 = listViewItem[k1].SubItems[indexColumn].Text;
                    if (bTryDouble == bTrue)
                    {
                        try
                        {
                            // Only the copies used for the parse test and the compare are
                            // normalized to the current decimal separator. The stored cell text
                            // keeps its original form.
                            if (strDecimal == ".") { s1 = s1.Replace(",", "."); s0 = s0.Replace(",", "."); }
                            if (strDecimal == ",") { s1 = s1.Replace(".", ","); s0 = s0.Replace(".", ","); }
                            // The parse test runs once per source row, on the first pass of the
                            // inner loop, and always uses the source cell, whichever operand it
                            // is.
                            if (k1 == 0)
                                System.Convert.ToDouble(ascending ? s1 : s0);
                        }
                        catch
                        {
                            // From the third source cell that fails to parse onward, numeric
                            // comparison is switched off for all remaining rows; rows already
                            // placed keep their positions.
                            iError = iError + 1;
                            bTryDouble = (iError <= 2 ? bTryDouble : false);
                        }
                    }
                    // Dates are tested the same way, with the same limit of three failures before
                    // they stop being tried.
                    if (bTryDate == bTrue && k1 == 0)
                    {
                        try
                        {
                            DateTime d = System.Convert.ToDateTime(ascending ? s1 : s0);
                        }
                        catch
                        {
                            iErrorDate = iErrorDate + 1;
                            bTryDate = (iErrorDate <= 2 ? bTryDate : false);
                        }
                    }
                    // The source row sorts before a filled slot, so every slot from k1 onward
                    // shifts one place right. The last slot is still empty at this point because
                    // only k rows have been placed, so the shift loses nothing.
                    if ((CompareStrings(s1, s0, bTryDouble, bTryDate) < 0) && (s2 != s))
                    {
                        for (i1 = n - 1; i1 > k1; i1--)
                        {
                            CloneListViewItem(listViewItem[i1], listViewItem[i1 - 1]);
                        }
                        CloneListViewItem(listViewItem[k1], listView.Items[k]);
                        // Setting k1 past n ends the inner loop once the row is placed.
                        k1 = n + 1;
                    }
                    else if (s2 == s)
                    {
                        // Reaching the first empty slot means the source row sorts after every row
                        // placed so far.
                        CloneListViewItem(listViewItem[k1], listView.Items[k]);
                        k1 = n + 1;
                    }
                }
            }
            // Afterwards the control holds the buffer rows, not the original row objects.
            listView.Items.Clear();
            for (int j0 = 0; j0 < n; j0++)
            {
                listView.Items.Add(listViewItem[j0]);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text, then each subitem from item2 into item1, for every subitem of item1
        /// except its last. Any exception, for example when item2 has fewer subitems, is swallowed
        /// and leaves item1 partly copied.
        /// </summary>
        void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 by numeric order when tryDouble is set. If a number parse fails,
        /// dates are tried next when tryDate is set, then text.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool BtryDouble = true;
            if (tryDouble == BtryDouble)
            {
                double d1;
                double d2;
                // Both strings must parse. If either fails, this block is skipped and the date and
                // text comparisons follow. Example: "10" against "9" gives 1 here, while the text
                // comparison at the end would give -1.
                try
                {
                    d1 = System.Convert.ToDouble(string1);
                    d2 = System.Convert.ToDouble(string2);
                    if (d1 < d2)
                    {
                        return -1;
                    }
                    if (d1 > d2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch
                {
                }
            }
            if (tryDate == BtryDouble)
            {
                DateTime d1;
                DateTime d2;
                try
                {
                    d1 = System.Convert.ToDateTime(string1);
                    d2 = System.Convert.ToDateTime(string2);
                    if (d1 < d2)
                    {
                        return -1;
                    }
                    if (d1 > d2)
                    {
                        return 1;
                    }
                    if (d1 == d2)
                    {
                        return 0;
                    }
                }
                catch
                {
                }
            }
            // The last fallback is string.Compare under the current culture, and callers test only
            // the sign of the result.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Performs the same comparison but never tries dates: numbers first, then text.
        /// </summary>
        short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
        /// separated by ';' or '|'. A pattern without '%' must equal strCheck exactly. "x%" means
        /// starts with, "%x" means ends with, "%x%" means contains, and "%" alone matches anything.
        /// Matching is case-sensitive. Both arguments must be non-null, and blank values give
        /// false. Example: "Invoice 12" against "Inv%; %99" matches through the first pattern.
        /// </summary>
        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && (!string.IsNullOrEmpty(strCheck.Trim())))
            {
                strCheck = strCheck.Trim();
                string[] strings;
                int i;
                int k;
                int t;
                int m;
                short sv;
                int p = 1;
                // Counts slots as one plus each separator, skipping the last character so that a
                // trailing separator adds no empty pattern. "a;b;" gives 2 slots.
                for (k = 0; k < strSubStrings.Length - 1; k++)
                {
                    if ((strSubStrings.Substring(k, 1) == ";") || (strSubStrings.Substring(k, 1) == "|"))
                    {
                        p = p + 1;
                    }
                }
                strings = new string[p];
                for (m = 0; m < strings.Length; m++)
                {
                    strings[m] = "";
                }
                t = 0;
                sv = 0;
                // The two extra separators make sure the last pattern is closed inside the loop,
                // which never looks at the final character. Filling stops once every counted slot
                // holds a pattern.
                strSubStrings = strSubStrings + ";;";
                for (k = 0; k < strSubStrings.Length - 1; k++)
                {
                    if ((strSubStrings.Substring(k, 1) == ";") || (strSubStrings.Substring(k, 1) == "|"))
                    {
                        strings[t] = strSubStrings.Substring(sv, k - sv).Trim();
                        sv = (short)(k + 1);
                        t = (short)(t + 1);
                        if (t == strings.Length) break;
                    }
                }
                for (i = 0; i < strings.Length; i++)
                {
                    if (strings[i] == "%")
                    {
                        return true;
                    }
                    // Patterns that are empty once '%' is removed, or longer than strCheck, are
                    // skipped, and "%%" is one of them. A '%' only in the middle of a pattern, as
                    // in "a%b", falls through every branch below and never matches.
                    if ((strings[i].Replace("%", "").Length > 0) && (strings[i].Replace("%", "").Length <= strCheck.Length))
                    {
                        if (strings[i].Contains("%") == false)
                        {
                            if (strings[i] == strCheck)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if ((strings[i].Substring(strings[i].Length - 1, 1) == "%") && (strings[i].Substring(0, 1) == "%"))
                            {
                                strings[i] = strings[i].Substring(1, strings[i].Length - 2);
                                if (strCheck.Contains(strings[i]) || (strCheck == strings[i]))
                                {
                                    return true;
                                }
                            }
                            else if (strings[i].Substring(strings[i].Length - 1, 1) == "%")
                            {
                                strings[i] = strings[i].Substring(0, strings[i].Length - 1);
                                if (strings[i].Length <= strCheck.Length)
                                {
                                    string s = strings[i];
                                    if (strCheck.Substring(0, s.Length) == s)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (strings[i].Substring(0, 1) == "%")
                            {
                                strings[i] = strings[i].Substring(1, strings[i].Length - 1);
                                if (strings[i].Length <= strCheck.Length)
                                {
                                    string s = strings[i];
                                    if (strCheck.Substring(strCheck.Length - strings[i].Length, s.Length) == s)
                                    {
                                        return true;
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
        /// Builds a reference number. The three numbers are joined in the positions 1 to 3 given by
        /// the ocr order fields, padded to the minimum length and cut to the maximum. A length
        /// digit and a Luhn check digit complete it. Returns "0" when ocrUse is off.
        /// </summary>
        string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                return "0";
            }

            string sReturn = "";

            // A number whose order value is not 1, 2 or 3 is left out. Two numbers with the same
            // order value are both added, in the order customer, bill, organisation.
            if (ocrCustomerNumberOrder == 1)
            {
                sReturn = sReturn + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                sReturn = sReturn + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                sReturn = sReturn + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 2)
            {
                sReturn = sReturn + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                sReturn = sReturn + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                sReturn = sReturn + organisationNumber;
            }
            if (ocrCustomerNumberOrder == 3)
            {
                sReturn = sReturn + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                sReturn = sReturn + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                sReturn = sReturn + organisationNumber;
            }
            // Padding first takes characters from fillOcrNumber, up to its full length, and zeros
            // then make up any remaining shortfall.
            if (sReturn.Length < this.minimumOcrNumber)
            {
                short num = (short)(this.minimumOcrNumber - sReturn.Length);
                if (num > fillOcrNumber.Length)
                {
                    num = (short)fillOcrNumber.Length;
                }
                sReturn = sReturn + this.fillOcrNumber.Substring(0, (int)num);
            }

            short maxLenght;
            if (sReturn.Length < this.minimumOcrNumber)
            {
                string text = "0000000000000000000000000000000000000000";
                sReturn = sReturn + text.Substring(0, this.minimumOcrNumber - sReturn.Length);
            }
            // Values longer than maximumOcrNumber are cut to that many characters.
            maxLenght = maximumOcrNumber;
            if (sReturn.Length > maxLenght)
            {
                sReturn = sReturn.Substring(0, maxLenght);
            }
            // For one- and two-digit lengths the length digit is the last digit of the length: 7
            // gives "7" and 16 gives "6".
            string sOCRLength = System.Convert.ToString(sReturn.Length);
            if (sOCRLength.Length > 1)
            {
                sOCRLength = sOCRLength.Substring(1, 1);
            }

            // The last two characters make room for the length digit and the check digit, so the
            // final reference has the length that was counted, and the value needs at least two
            // characters here. Example: "123" and "4567" with minimum 5 and maximum 25 give
            // "1234567", length 7, then "123457", and check digit 4 makes "1234574". Non-digit
            // input makes GetLuhn return "E" as the last character.
            sReturn = sReturn.Substring(0, sReturn.Length - 2);
            sReturn = sReturn + sOCRLength;
            return sReturn + GetLuhn(sReturn);
        }

        /// <summary>
        /// Strips ' and * from any path. When fileName is true it also strips the separators, ':'
        /// and the other characters that Windows does not allow in file names, which leaves a bare
        /// name; with false a full path keeps its separators.
        /// </summary>
        string RemoveInvalidPathChar(string path, bool fileName)
        {
            bool bTrue = true;
            // Remove non valid characters from path
            path = path.Replace((string)"'", (string)"");
            path = path.Replace((string)"*", (string)"");
            if (fileName == bTrue)
            {
                path = path.Replace((string)":", (string)"");
                path = path.Replace((string)"\\", (string)"");
                path = path.Replace((string)"/", (string)"");
                path = path.Replace((string)"/", (string)"");
                path = path.Replace((string)"?", (string)"");
                path = path.Replace((string)"\"", (string)"");
                path = path.Replace((string)"<", (string)"");
                path = path.Replace((string)">", (string)"");
                path = path.Replace((string)"|", (string)"");
            }
            return path;
        }

        /// <summary>
        /// Returns true if the directory exists. Otherwise, with createPath set, the user is asked
        /// in the selected language whether to create it: No gives false, a successful creation
        /// gives true, and a failed creation shows an error and gives false. With createPath false,
        /// an invalid-path message is shown and the method returns false.
        /// </summary>
        bool ValidPath(string path, bool createPath)
        {
            bool bTrue = true;
            if (Directory.Exists(path))
            {
                return true;
            }
            if (createPath == bTrue)
            {
                string sMessageBox;
                string sMessageBox2;
                // The language codes "en", "no", "de" and "fi" each have their own text, and any
                // other value uses the final branch.
                if (selectedLanguage == "en")
                {
                    sMessageBox = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    sMessageBox = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    sMessageBox = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    sMessageBox = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    sMessageBox = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                if (MessageBox.Show(this, sMessageBox, GetMessageTitle(sMessageBox), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    Directory.CreateDirectory((string)path);
                    return true;
                }
                catch (Exception)
                {
                    if (selectedLanguage == "en")
                    {
                        sMessageBox2 = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sMessageBox2 = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sMessageBox2 = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sMessageBox2 = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        sMessageBox2 = "Kunde inte skapa katalogen.";
                    }
                    MessageBox.Show(sMessageBox2, GetMessageTitle(sMessageBox2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string sMessageBox;
                if (selectedLanguage == "en")
                {
                    sMessageBox = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    sMessageBox = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    sMessageBox = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    sMessageBox = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    sMessageBox = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(sMessageBox, GetMessageTitle(sMessageBox), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return false;
        }
        /// <summary>
        /// Counterpart of ValidPath that does not ask: it creates the directory directly and
        /// returns false on any failure instead of showing a message.
        /// </summary>
        bool CreatePath(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }
            try
            {
                Directory.CreateDirectory((string)path);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Sorts the entries with the same sentinel-buffer insertion used by SortListView,
        /// comparing each entry's ToString text. Every item is replaced by that string, so the
        /// original item objects are gone afterwards.
        /// </summary>
        void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool bTrue = true;
            short ns = (short)(comboBox.Items.Count);

            if (ns < 1)
            {
                return;
            }

            string s1;
            string[] listViewItem;
            int j;
            int i1;
            int k;
            int m, k1;
            int q, t, x;
            string s;
            string s0, s00;
            bool bTryDouble;
            bool bTryDate;
            int iError;
            int iErrorDate;
            bTryDouble = true;
            bTryDate = true;
            // An entry whose text is exactly this sentinel is treated as an empty slot.
            s = "%&";

            listViewItem = new string[ns];
            for (j = 0; j < ns; j++)
            {
                listViewItem[j] = s;
            }
            iError = 0;
            iErrorDate = 0;
            for (k = 0; k < ns; k++)
            {
                for (k1 = 0; k1 < ns; k1++)
                {
                    // Ascending compares the source (s1) against the slot (s00), and descending
                    // compares the slot (s1) against the source (s00). s0 keeps the raw slot text
                    // for the sentinel test, because s1 and s00 can be changed by the separator
                    // normalization.
                    if (ascending == bTrue)
                    {
                        s1 = comboBox.Items[k].ToString();
                        s0 = listViewItem[k1];
                        s00 = s0;
                    }
                    else
                    {
                        s00 = comboBox.Items[k].ToString();
                        s0 = listViewItem[k1];
                        s1 = s0;
                    }
                    string s2 = s0;
                    if (bTryDouble == bTrue)
                    {
                        try
                        {
                            if (strDecimal == ".") { s1 = s1.Replace(",", "."); s00 = s00.Replace(",", "."); }
                            if (strDecimal == ",") { s1 = s1.Replace(".", ","); s00 = s00.Replace(".", ","); }
                            if (k1 == 0)
                                System.Convert.ToDouble(ascending ? s1 : s00);
                        }
                        catch
                        {
                            iError = iError + 1;
                            bTryDouble = (iError <= 2 ? bTryDouble : false);
                        }
                    }
                    if (bTryDate == bTrue)
                    {
                        try
                        {
                            DateTime d = System.Convert.ToDateTime(s1);
                        }
                        catch
                        {
                            iErrorDate = iErrorDate + 1;
                            bTryDate = (iErrorDate <= 2 ? bTryDate : false);
                        }
                    }
                    // Compares as numbers while that is still switched on, and as text otherwise.
                    if ((CompareStrings(s1, s00, bTryDouble) < 0) && (s2 != s))
                    {
                        for (i1 = ns - 1; i1 > k1; i1--)
                        {
                            listViewItem[i1] = listViewItem[i1 - 1];
                        }
                        listViewItem[k1] = comboBox.Items[k].ToString();
                        // These assignments only set k1 past the end, which stops the inner loop.
                        q = ns + 1;
                        m = q;
                        k1 = m;
                    }
                    else if (s2 == s)
                    {
                        listViewItem[k1] = comboBox.Items[k].ToString();
                        x = ns + 1;
                        t = x;
                        k1 = t;
                    }
                }
            }
            comboBox.Items.Clear();
            int j0 = 0;
            while (j0 < ns)
            {
                comboBox.Items.Add(listViewItem[j0]);
                j0++;
            }
        }

        /// <summary>
        /// Returns the number of divider occurrences plus one, counted after trimming, and only a
        /// single-character divider can match. An empty phrase gives 1, and "a,,b" with "," gives
        /// 3.
        /// </summary>
        int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int i;
            int j;
            int n = phrase.Length;
            j = 0;
            for (i = 0; i < n; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    j = j + 1;
                }
            }
            return j + 1;
        }

        /// <summary>
        /// Gives the same count for single spaces, except that a blank phrase gives 0. Every space
        /// counts, so "a  b" with two spaces gives 3.
        /// </summary>
        int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int i;
            int j;
            int n = phrase.Length;
            j = 0;
            for (i = 0; i < n; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    j = j + 1;
                }
            }
            return j + 1;
        }

        /// <summary>
        /// Splits on a single-character divider and trims each piece. The word count from
        /// CountWords sizes the array, so consecutive dividers give empty entries.
        /// </summary>
        string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            string[] strings;
            int nn;
            int i;
            int j;
            int j1;
            int y;
            string[] strings1;
            short nw = (short)CountWords(phrase, divider);
            if (nw == 0)
            {
                strings1 = new string[1];
                strings1[0] = "";
                return strings1;
            }
            // An empty phrase gets one slot and comes back as a single empty string.
            strings = new string[nw];
            for (y = 0; y < strings.Length; y++)
            {
                strings[y] = "";
            }
            // i is the length of the current piece, measured from j1 to the current character. At
            // a divider the piece is cut, and i restarts at -1 so the next character gives 0.
            // Example "a, b" with ",": "a" is cut at the comma, and " b" at the end is trimmed to
            // "b".
            i = -1;
            j1 = 0;
            nn = 0;
            for (j = 0; j < phrase.Length; j++)
            {
                i = i + 1;
                if (phrase.Substring(j, 1).Contains(divider) == true)
                {
                    if (i >= 0)
                    {
                        strings[nn] = phrase.Substring(j1, i);
                        strings[nn] = strings[nn].Trim();
                        nn = nn + 1;
                    }
                    if (nn == CountWords(phrase, divider))
                    {
                        return strings;
                    }
                    j1 = j + 1;
                    i = -1;
                }
            }
            // The text after the last divider becomes the final entry, and a trailing divider
            // gives an empty one.
            if (phrase.Length > 0)
            {
                strings[nn] = phrase.Substring(j1, i + 1).Trim();
            }
            return strings;
        }

        /// <summary>
        /// Splits on single spaces. Extra spaces between words produce no entries.
        /// </summary>
        string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int i, n;
            // The array is sized for the number of spaces plus one, which is an upper bound when
            // spaces repeat, and is shrunk to the words found at the end.
            string[] strings = new string[CountWords(phrase)];
            i = 0;
            int l = 0;
            int h1 = 0;
            // Scanning starts at index 1 because a trimmed phrase cannot begin with a space. At a
            // space that directly follows another, i is 0 and no entry is made. Example "ab  cd":
            // "ab" is cut at the first space, the second space adds nothing, and "cd" is the tail,
            // which gives two entries.
            for (n = 1; n < phrase.Length; n++)
            {
                i = i + 1;
                if (phrase.Substring(n, 1).Contains(" ") == true)
                {
                    if (i != 0)
                    {
                        strings[h1] = phrase.Substring(l, i);
                        h1 = h1 + 1;
                    }
                    if (h1 == CountWords(phrase))
                    {
                        return strings;
                    }
                    l = n + 1;
                    i = -1;
                }
            }
            strings[h1] = phrase.Substring(l, i + 1);
            Array.Resize(ref strings, h1 + 1);
            return strings;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and
        /// returns None, so the caller gets the lowest access level.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;
            if (i == 1)
                return UserAccess.Limited;
            if (i == 2)
                return UserAccess.Full;
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Returns the number of ';' characters after trimming, plus one; an empty string gives 1.
        /// </summary>
        int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i;
            int j;
            int n = phrase.Length;
            j = 0;
            for (i = 0; i < n; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    j = j + 1;
                }
            }
            return j + 1;
        }

        /// <summary>
        /// Splits a server list on ';' and trims each entry. Returns an empty array for blank
        /// input.
        /// </summary>
        string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }
            int i, j;
            string[] strings = new string[CountServerStrings(phrase)];
            j = 0;
            int j1 = 0;
            int h1 = 0;
            // Works like GetWords with a divider, but j is never negative when it is tested, so
            // two semicolons in a row still give an empty entry: "a;;b" gives "a", "" and "b". A
            // trailing semicolon gives an empty last entry.
            for (i = 1; i < phrase.Length; i++)
            {
                j = j + 1;
                if (phrase.Substring(i, 1).Contains(";") == true)
                {
                    if (j >= 0)
                    {
                        strings[h1] = phrase.Substring(j1, j);
                        strings[h1] = strings[h1].Trim();
                        h1 = h1 + 1;
                    }
                    if (h1 == CountServerStrings(phrase))
                    {
                        return strings;
                    }
                    j1 = i + 1;
                    j = -1;
                }
            }
            // The text after the last semicolon, trimmed, fills the final slot.
            strings[h1] = phrase.Substring(j1, j + 1).Trim();
            return strings;
        }
    }
}
