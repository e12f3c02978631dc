/*
 * Helper methods for the OfferAddOrder form cover several tasks: checking binary files for a
 * leading header string, saving two settings strings, fixing file extensions, and computing Luhn
 * check digits and the OCR reference built from them. Others sort ListView and ComboBox contents,
 * match text against wildcard patterns, check and create directories, and split text into words or
 * ';' lists. They read form fields kept elsewhere in the class, such as strDecimal for the sorts,
 * selectedLanguage for messages, the ocr settings for CreateOCR and mainDirectory for the settings
 * file. CreateOCR ends by calling GetLuhn, and both sort methods place items through
 * CompareStrings, which tries number, then date, then text comparison; SortListView copies rows
 * with CloneListViewItem. The splitters size their arrays from the matching CountWords or
 * CountServerStrings call, and most failures are caught and turned into false, "E" or a default
 * value instead of being thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class OfferAddOrder : System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns true only if fileName opens for reading and begins with the length-prefixed
        /// string "Users", read the way BinaryReader.ReadString reads it. A missing file, a short
        /// file, a read error or any other header gives false, and the stream is closed on every
        /// path.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream fileReader = null;

            try
            {
                fileReader = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader binaryFileReader = new BinaryReader(fileReader);

                if (binaryFileReader.ReadString() != "Users")
                {
                    fileReader.Close();

                    return false;
                }

                fileReader.Close();
            }
            catch (Exception e)
            {
                // If the FileStream constructor threw, fileReader is still null and Close throws
                // as well; this inner try swallows that, so the method still returns false.
                try
                {
                    fileReader.Close();
                }
                catch (Exception)
                {
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the header string must
        /// read "Settings", so text after them is accepted. A header shorter than eight characters
        /// makes Substring throw, which lands in the catch and returns false.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fileReader = null;

            try
            {
                fileReader = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                BinaryReader binaryFileReader = new BinaryReader(fileReader);

                if (binaryFileReader.ReadString().Substring(0, 8) != "Settings")
                {
                    fileReader.Close();

                    return false;
                }

                fileReader.Close();
            }
            catch (Exception e)
            {
                try
                {
                    fileReader.Close();
                }
                catch (Exception)
                {
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true without reading anything.
        /// </summary>
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes two length-prefixed strings to Ekonomi.bin in mainDirectory and replaces any file
        /// already there: first useAdvancedFileSettings as its ToString text ("True" or "False"),
        /// then fileNameFileSettings. A reader must call ReadString twice in this order.
        /// mainDirectory is joined to the name with no separator, so it has to end with one.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fileWriter = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter myBinaryWriter = new BinaryWriter(fileWriter);

            try
            {
                myBinaryWriter.Write(useAdvancedFileSettings.ToString());
                myBinaryWriter.Write(fileNameFileSettings);
            }
            catch (Exception exc)
            {
                return false;
            }

            fileWriter.Close();

            return true;
        }

        /// <summary>
        /// Returns fileName with one extension on the end. Example: "report.old.txt" with "pdf"
        /// gives "report.pdf" when removeOtherExtensions is true and "report.old.txt.pdf" when it
        /// is false. An empty fileName gives "", and an empty extension returns the name unchanged.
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

            // Dots are stripped from the extension, so ".pdf" and "pdf" both end up with exactly
            // one dot before them.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // The cut is made at the first '.' anywhere in the string, a directory part of a
                // path included, and everything from that dot on is dropped.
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
        /// Checks a complete number, check digit included, with the Luhn rule. From the rightmost
        /// digit the weights alternate 1, 2, 1, 2; a product above 9 counts as the product minus 9,
        /// and the number passes when the total ends in 0. Example: "79927398713" sums to 70, so it
        /// passes. Hyphens and spaces are ignored, any other non-digit makes the conversion throw
        /// and returns false, and an empty string sums to 0 and returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            short i = (short)strValue.Length;

            short iSum = 0;

            short i2 = 1;
            short iValue = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (i = (short)strValue.Length; i > 0; i += -1)
            {
                try
                {
                    iValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * i2);
                }
                catch (Exception exc)
                {
                    return false;
                }

                if (iValue > 9)
                {
                    iSum = (short)(iSum + iValue - 9);
                }
                else
                {
                    iSum = (short)(iValue + iSum);
                }

                i2 = (short)(i2 + 1);
                // Reaching 3 resets the weight to 1, so i2 cycles 1, 2, 1, 2 from right to left.
                i2 = (short)((i2 == 3) ? 1 : i2);
            }

            return (Convert.ToString(iSum).EndsWith("0") == true);
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue. The weighting starts at 2 on the
        /// rightmost digit, one place shifted from CheckLuhn, because the appended digit will take
        /// the weight-1 place. The digit is 10 minus the ones digit of the sum, with 10 turned into
        /// 0. Example: "7992739871" sums to 67, and 10 - 7 gives "3". A non-digit other than a
        /// hyphen or space returns "E".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            short i = (short)strValue.Length;

            short i2 = 2;
            short iResult = 0;
            short iValue = 0;

            string strResult;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (i = (short)strValue.Length; i > 0; i += -1)
            {
                try
                {
                    iValue = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * i2);
                }
                catch (Exception exc)
                {
                    return "E";
                }

                if (iValue > 9)
                {
                    iResult = (short)(iResult + iValue - 9);
                }
                else
                {
                    iResult = (short)(iValue + iResult);
                }

                i2 = (short)(i2 + 1);
                i2 = (short)((i2 == 3) ? 1 : i2);
            }

            // The last character of the sum's decimal text is its ones digit; 67 gives "7".
            strResult = Convert.ToString(iResult);
            strResult = strResult.Substring(strResult.Length - 1, 1);

            iResult = (short)(10 - Convert.ToInt16(strResult));
            iResult = (iResult == 10) ? (short)0 : iResult;

            return Convert.ToString(iResult);
        }

        /// <summary>
        /// Sorts the rows of listView by the text in column indexColumn using an insertion sort
        /// into a new array, then replaces all the items. Each source row, in its current order, is
        /// compared with the sorted slots from the front. It goes into the first slot it should
        /// come before, shifting the later slots right, or into the first slot still empty. The
        /// subitem count comes from the first row, so every row needs at least indexColumn + 1
        /// subitems.
        /// </summary>
        private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, bool ascending)
        {
            int i;
            bool shortCheckNumbers = true;
            bool shortCheckDates = true;

            int iItems = listView.Items.Count;

            if (iItems < 1)
            {
                return;
            }

            short iSubItemCount = (short)listView.Items[0].SubItems.Count;

            // Sorting is set to None so that the control's own sort does not reorder the rows
            // added back at the end.
            listView.Sorting = System.Windows.Forms.SortOrder.None;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // "%&" marks a sorted slot that is still empty; a cell whose text is exactly "%&" is
            // taken for an empty slot.
            string strNothing = "%&";

            // Each placeholder row gets its text plus iSubItemCount more subitems, one more than a
            // source row has. CloneListViewItem's loop bound relies on this to copy every source
            // subitem.
            System.Windows.Forms.ListViewItem[] viewItem = new System.Windows.Forms.ListViewItem[iItems];
            for (int iCount = 0; iCount < iItems; iCount++)
            {
                viewItem[iCount] = new System.Windows.Forms.ListViewItem();
                viewItem[iCount].Text = strNothing;

                for (uint iSubCount = (uint)iSubItemCount; iSubCount > 0; iSubCount -= 1)
                {
                    viewItem[iCount].SubItems.Add(strNothing);
                }
            }

            // After the third row whose value fails to parse, numeric or date comparison is
            // switched off for the rest of the sort. Rows placed before that point were compared
            // in the earlier mode, and the flags never turn back on.
            int iCheckFailure = 0;
            int iCheckFailure2 = 0;
            for (int iMain = 0; iMain < iItems; iMain++)
            {
                for (i = 0; i < iItems; i++)
                {
                    string strString1;
                    string strString2;

                    // For descending order the operands swap, so "the new row sorts before this
                    // slot" becomes "this slot sorts before the new row". With i at 0, both
                    // branches test the incoming row's value.
                    if (ascending == true)
                    {
                        strString1 = listView.Items[iMain].SubItems[indexColumn].Text;
                        strString2 = viewItem[i].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        strString2 = listView.Items[iMain].SubItems[indexColumn].Text;
                        strString1 = viewItem[i].SubItems[indexColumn].Text;
                    }

                    // strString3 holds the slot's raw text in either direction, so the empty-slot
                    // test works the same both ways.
                    string strString3 = viewItem[i].SubItems[indexColumn].Text;

                    if (shortCheckNumbers == true)
                    {
                        try
                        {
                            // Decimal separators are swapped to the configured one in both values,
                            // which the compare below sees.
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

                            // Only the first comparison for each row tests the parse, so each row
                            // adds at most one failure to the count.
                            if (i == 0)
                                Convert.ToDouble(ascending ? strString1 : strString2);
                        }
                        catch (Exception exc)
                        {
                            iCheckFailure += 1;
                            shortCheckNumbers = (iCheckFailure <= 2) ? shortCheckNumbers : false;
                        }
                    }

                    if (shortCheckDates == true && i == 0)
                    {
                        try
                        {
                            DateTime date = Convert.ToDateTime(ascending ? strString1 : strString2);
                        }
                        catch (Exception exc)
                        {
                            iCheckFailure2 += 1;
                            shortCheckDates = (iCheckFailure2 <= 2) ? shortCheckDates : false;
                        }
                    }

                    // The placeholder test stops a comparison with an empty slot from inserting
                    // through this branch; empty slots are filled by the else-if branch instead.
                    if (CompareStrings(strString1, strString2, shortCheckNumbers, shortCheckDates) < 0 && strString3 != strNothing)
                    {
                        // Shifts slots i through the next-to-last one place right and overwrites
                        // the last slot. That slot is still a placeholder, since fewer than iItems
                        // rows have been placed so far.
                        for (int i2 = iItems - 1; i2 > i; i2 += -1)
                        {
                            CloneListViewItem(viewItem[i2], viewItem[i2 - 1]);
                        }

                        CloneListViewItem(viewItem[i], listView.Items[iMain]);

                        // Setting i past the end ends the inner loop, so each source row is placed
                        // exactly once.
                        i = iItems + 1;
                    }
                    else if (strString3 == strNothing)
                    {
                        CloneListViewItem(viewItem[i], listView.Items[iMain]);

                        i = iItems + 1;
                    }
                }
            }

            // The sorted rows are new ListViewItem objects that carry only the copied texts, and
            // the original items are removed here.
            listView.Items.Clear();

            for (int iCount = 0; iCount < iItems; iCount++)
            {
                listView.Items.Add(viewItem[iCount]);
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Copies item2's text and subitem texts into item1 in place. The loop stops one short of
        /// item1's subitem count. Any exception, for example item2 having fewer subitems, is
        /// swallowed and leaves item1 partly copied.
        /// </summary>
        private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;

                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception exc)
            {
            }
        }

        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double double1 = Convert.ToDouble(string1);
                    double double2 = Convert.ToDouble(string2);

                    if (double1 < double2)
                    {
                        return -1;
                    }
                    else if (double1 > double2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception exc)
                {
                    // If a number parse fails, dates are tried next when tryDate is set, then text.
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);

                    if (date1 < date2)
                    {
                        return -1;
                    }
                    else if (date1 > date2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception exc)
                {
                }
            }

            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Same comparison without the date step.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true if strCheck matches any pattern in strSubStrings, a list split at ';' or
        /// '|'. Each trimmed entry is "%" (matches anything), plain text (exact match), "%x%"
        /// (contains x), "x%" (starts with x) or "%x" (ends with x), and matching is
        /// case-sensitive. Example: "abc%;%xyz" matches "abcdef" and "99xyz". A blank list or blank
        /// check text returns false, and an entry with '%' only in its middle matches nothing.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            short i2;
            short iEntries = 1;

            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
            {
                return false;
            }
            else
            {
                strCheck = strCheck.Trim();
            }

            // Counts separators to size the array. The last character is not counted, so a
            // trailing separator adds no entry.
            for (int i1 = 0; i1 < strSubStrings.Length - 1; i1++)
            {
                if (strSubStrings.Substring(i1, 1) == ";" || strSubStrings.Substring(i1, 1) == "|")
                {
                    iEntries += 1;
                }
            }

            string[] strSubEntry = new string[iEntries];

            for (int i = 0; i < strSubEntry.Length; i++)
            {
                strSubEntry[i] = "";
            }

            i2 = 0;
            short iStart = 0;

            // Appending ";;" makes sure the final entry is followed by a separator and gets
            // extracted; the loop stops once every slot is filled.
            strSubStrings = strSubStrings + ";;";

            for (int i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    strSubEntry[i2] = strSubStrings.Substring(iStart, i - iStart).Trim();

                    iStart = (short)(i + 1);
                    i2 = (short)(i2 + 1);

                    if (i2 == strSubEntry.Length)
                    {
                        break;
                    }
                }
            }

            for (int i = 0; i < strSubEntry.Length; i++)
            {
                if (strSubEntry[i] == "%")
                {
                    return true;
                }
                else if (strSubEntry[i].Replace("%", "").Length > 0)
                {
                    // Entries whose text without '%' is longer than strCheck cannot match and are
                    // skipped, as are empty entries such as those from ";;".
                    if (strSubEntry[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (strSubEntry[i].Contains("%") == false)
                        {
                            if (strSubEntry[i] == strCheck)
                            {
                                return true;
                            }
                        }
                        else if (strSubEntry[i].Substring(strSubEntry[i].Length - 1, 1) == "%" && strSubEntry[i].Substring(0, 1) == "%")
                        {
                            // "%ab%" becomes "ab" here; the two outer characters are dropped.
                            strSubEntry[i] = strSubEntry[i].Substring(1, strSubEntry[i].Length - 2);

                            if (strCheck.Contains(strSubEntry[i]) || strCheck == strSubEntry[i])
                            {
                                return true;
                            }
                        }
                        else if (strSubEntry[i].Substring(strSubEntry[i].Length - 1, 1) == "%")
                        {
                            strSubEntry[i] = strSubEntry[i].Substring(0, strSubEntry[i].Length - 1);

                            if (strSubEntry[i].Length <= strCheck.Length)
                            {
                                if (strCheck.Substring(0, strSubEntry[i].Length) == strSubEntry[i])
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strSubEntry[i].Substring(0, 1) == "%")
                        {
                            strSubEntry[i] = strSubEntry[i].Substring(1, strSubEntry[i].Length - 1);

                            if (strSubEntry[i].Length <= strCheck.Length)
                            {
                                string strCheckPart = strSubEntry[i];

                                // Compares the last n characters of strCheck, where n is the
                                // length of the pattern without its leading '%'.
                                if (strCheck.Substring(strCheck.Length - strSubEntry[i].Length, strCheckPart.Length) == strCheckPart)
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
        /// Builds an OCR reference from the customer, bill and organisation numbers, placed by
        /// their ocr...Order values 1, 2 and 3; any other value leaves that part out. It pads and
        /// caps the result, then ends it with a length digit and a GetLuhn check digit, and returns
        /// "0" when ocrUse is off. Example: customer "123" at 1, bill "45" at 2, minimum 10,
        /// maximum at least 10, fillOcrNumber "9". "0012345" pads to "00123459" and then
        /// "0012345900"; length 10 gives "0", so the result is "123459000" plus its check digit.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }

            // Two places are held at the front for the length digit and the check digit, so the
            // padding and the cut below count them.
            string strResult = "00";

            if (ocrCustomerNumberOrder == 1)
            {
                strResult += customerNumber;
            }

            if (ocrBillNumberOrder == 1)
            {
                strResult += billNumber;
            }

            if (ocrOrganisationNumberOrder == 1)
            {
                strResult += organisationNumber;
            }


            if (ocrCustomerNumberOrder == 2)
            {
                strResult += customerNumber;
            }

            if (ocrBillNumberOrder == 2)
            {
                strResult += billNumber;
            }

            if (ocrOrganisationNumberOrder == 2)
            {
                strResult += organisationNumber;
            }


            if (ocrCustomerNumberOrder == 3)
            {
                strResult += customerNumber;
            }

            if (ocrBillNumberOrder == 3)
            {
                strResult += billNumber;
            }

            if (ocrOrganisationNumberOrder == 3)
            {
                strResult += organisationNumber;
            }

            // The first padding comes from the start of fillOcrNumber, at most all of it; any
            // shortfall left over is made up with zeros in the next step.
            if (strResult.Length < minimumOcrNumber)
            {
                short iDifference = (short)(minimumOcrNumber - strResult.Length);
                
                if (iDifference > fillOcrNumber.Length)
                {
                    iDifference = (short)fillOcrNumber.Length;
                }

                strResult += fillOcrNumber.Substring(0, iDifference);
            }

            if (strResult.Length < minimumOcrNumber)
            {
                string strStaticResult = "0000000000000000000000000000000000000000";
                strResult += strStaticResult.Substring(0, minimumOcrNumber - strResult.Length);
            }

            // Characters past the maximum are cut from the end, which can shorten or remove the
            // last part placed.
            short iMaxium = maximumOcrNumber;

            if (strResult.Length > iMaxium)
            {
                strResult = strResult.Substring(0, iMaxium);
            }

            // Only one digit of the length is kept: the length itself when it is below 10,
            // otherwise its second character, so 23 gives "3".
            string strLength = Convert.ToString(strResult.Length);

            if (strLength.Length > 1)
            {
                strLength = strLength.Substring(1, 1);
            }

            // The two places held at the front are dropped and replaced by one length digit plus one
            // check digit at the end, so the final length stays as capped above and none of the
            // reference's own digits is lost. Example: "00" and 16 digits, 18 characters, become
            // the 16 digits, then "8" (second digit of 18), then the check digit. A maximum below
            // two would make this Substring throw.
            strResult = strResult.Substring(2);

            strResult += strLength;
            strResult += GetLuhn(strResult);

            return strResult;
        }

        /// <summary>
        /// Strips the apostrophe and '*' from path. When fileName is true it also strips ':', '\',
        /// '/', '?', '"', '&lt;', '&gt;' and '|', so none of these characters remain in a name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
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
        /// Returns true at once if the directory exists. With createPath set, it asks the user
        /// whether to create it and returns true only on Yes followed by a successful
        /// Directory.CreateDirectory; a failed creation shows a message and returns false. Without
        /// createPath it shows an invalid-path message and returns false. The codes "en", "no",
        /// "de" and "fi" pick the message text, and any other selectedLanguage uses the final else
        /// text.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (Directory.Exists(path))
            {
                return true;
            }

            string strMessage;

            if (createPath == true)
            {
                if (selectedLanguage == "en")
                {
                    strMessage = "The specified directory " + "'" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Den angitte mappen " + "'" + path + "'" + " eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Den angivne mappe " + "'" + path + "'" + " eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Määritettyä hakemistoa " + "'" + path + "'" + " ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strMessage = "Den angivna katalogen " + "'" + path + "'" + " existerar inte. Vill du skapa denna katalog?";
                }

                // The question box is owned by this form, and its caption comes from
                // GetMessageTitle for the same message.
                if (System.Windows.Forms.MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }

                try
                {
                    Directory.CreateDirectory(path);

                    return true;
                }
                catch (Exception exc)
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

                    System.Windows.Forms.MessageBox.Show(strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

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

                System.Windows.Forms.MessageBox.Show(strMessage, GetMessageTitle(strMessage), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                return false;
            }
        }

        /// <summary>
        /// Does what ValidPath does without any prompt or message: returns true if the directory
        /// exists or is created, and false if CreateDirectory throws.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (Directory.Exists(path))
            {
                return true;
            }

            try
            {
                Directory.CreateDirectory(path);

                return true;
            }
            catch (Exception exc)
            {
                return false;
            }
        }

        /// <summary>
        /// Sorts the combo box entries by their ToString text, using the same insertion scheme and
        /// "%&amp;" placeholder as SortListView, with numeric comparison first and text comparison
        /// after. The box is refilled with those strings, so the original item objects are replaced
        /// by their text.
        /// </summary>
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
        {
            int i;
            int iCount;
            bool shortCheckNumbers = true;
            bool shortCheckDates = true;

            int iItems = comboBox.Items.Count;

            if (iItems < 1)
            {
                return;
            }

            string strNothing = "%&";

            string[] strItem = new string[iItems];
            for (int iCount1 = 0; iCount1 < iItems; iCount1++)
            {
                strItem[iCount1] = strNothing;
            }

            int iCheckFailure = 0;
            int iCheckFailure2 = 0;
            for (int iMain = 0; iMain < iItems; iMain++)
            {
                for (i = 0; i < iItems; i++)
                {
                    string strString1;
                    string strString2;

                    if (ascending == true)
                    {
                        strString1 = comboBox.Items[iMain].ToString();
                        strString2 = strItem[i];
                    }
                    else
                    {
                        strString2 = comboBox.Items[iMain].ToString();
                        strString1 = strItem[i];
                    }

                    string strString3 = strItem[i];

                    if (shortCheckNumbers == true)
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

                            if (i == 0)
                                Convert.ToDouble(ascending ? strString1 : strString2);
                        }
                        catch (Exception exc)
                        {
                            iCheckFailure += 1;
                            shortCheckNumbers = (iCheckFailure <= 2) ? shortCheckNumbers : false;
                        }
                    }

                    if (shortCheckDates == true)
                    {
                        try
                        {
                            DateTime date = Convert.ToDateTime(strString1);
                        }
                        catch (Exception exc)
                        {
                            iCheckFailure2 += 1;
                            shortCheckDates = (iCheckFailure2 <= 2) ? shortCheckDates : false;
                        }
                    }

                    if (CompareStrings(strString1, strString2, shortCheckNumbers) < 0 && strString3 != strNothing)
                    {
                        for (int i2 = iItems - 1; i2 > i; i2 += -1)
                        {
                            strItem[i2] = strItem[i2 - 1];
                        }

                        strItem[i] = comboBox.Items[iMain].ToString();

                        i = iItems + 1;
                    }
                    else if (strString3 == strNothing)
                    {
                        strItem[i] = comboBox.Items[iMain].ToString();

                        i = iItems + 1;
                    }
                }
            }

            comboBox.Items.Clear();

            for (iCount = 0; iCount < iItems; iCount++)
            {
                comboBox.Items.Add(strItem[iCount]);
            }
        }

        /// <summary>
        /// Returns the number of divider occurrences in the trimmed phrase plus one, so "" gives 1
        /// and "a,,b" with "," gives 3. Each single character is compared with divider, so a
        /// divider longer than one character never matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int iCount = 0;
            int iLength = phrase.Length;

            int i;

            for (i = 0; i < iLength; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    iCount += 1;
                }
            }

            return iCount + 1;
        }

        /// <summary>
        /// Returns 0 for a blank phrase, otherwise the number of spaces plus one, so a double space
        /// counts one extra word.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int iCount = 0;
            int iLength = phrase.Length;

            int i;

            for (i = 0; i < iLength; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    iCount += 1;
                }
            }

            return iCount + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at each divider and trims every piece, keeping empty pieces:
        /// "a, b ,,c" with "," gives "a", "b", "" and "c". The array is sized by CountWords(phrase,
        /// divider), and a blank phrase gives a single "".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            short iCountWords = (short)CountWords(phrase, divider);

            if (iCountWords == 0)
            {
                return new string[] { "" };
            }

            string[] strWords = new string[iCountWords];

            for (int i = 0; i < strWords.Length; i++)
            {
                strWords[i] = "";
            }

            // iThisLength counts the characters since the last divider and starts at -1 so that it
            // reads 0 on the first character; iPrevLength is where the current piece starts.
            int iThisLength = -1;
            int iPrevLength = 0;
            int iCountConverted = 0;

            for (int i = 0; i < phrase.Length; i++)
            {
                iThisLength += 1;

                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (iThisLength >= 0)
                    {
                        strWords[iCountConverted] = phrase.Substring(iPrevLength, iThisLength);
                        strWords[iCountConverted] = strWords[iCountConverted].Trim();

                        iCountConverted += 1;
                    }

                    if (iCountConverted == CountWords(phrase, divider))
                    {
                        break;
                    }

                    iPrevLength = i + 1;
                    iThisLength = -1;
                }
            }

            if (phrase.Length > 0)
            {
                // Whatever follows the last divider becomes the final word, trimmed like the
                // others.
                strWords[iCountConverted] = phrase.Substring(iPrevLength, iThisLength + 1).Trim();
            }

            return strWords;
        }

        /// <summary>
        /// Splits the trimmed phrase at spaces, treating a run of spaces as a single break, so "ab
        /// cd" gives "ab" and "cd". The array is first sized by CountWords(phrase), which counts
        /// every space, and Array.Resize then cuts the unused slots. A blank phrase gives an empty
        /// array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[] { };
            }

            int iCount = 0;
            int iThisLength = 0;
            int iPrevLength = 0;
            int iCountConverted = 0;

            string[] strWords = new string[CountWords(phrase)];

            // Scanning can start at index 1 because, after Trim, the first character cannot be a
            // space. iThisLength here is where the current word starts and iCount its length so
            // far.
            for (int i = 1; i < phrase.Length; i++)
            {
                iCount += 1;

                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // A space right after another space leaves iCount at 0, so no empty word is
                    // stored.
                    if (iCount != 0)
                    {
                        strWords[iCountConverted] = phrase.Substring(iThisLength, iCount);
                        iCountConverted += 1;
                    }

                    if (iCountConverted == CountWords(phrase))
                    {
                        break;
                    }

                    iThisLength = i + 1;
                    iCount = -1;
                }
            }

            // The text after the last space becomes the final word; for a phrase with no spaces it
            // is the whole phrase.
            strWords[iCountConverted] = phrase.Substring(iThisLength, iCount + 1);
            Array.Resize(ref strWords, iCountConverted + 1);

            return strWords;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and
        /// returns None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            switch (i)
            {
                case 0:
                    return UserAccess.None;

                case 1:
                    return UserAccess.Limited;

                case 2:
                    return UserAccess.Full;
            }

            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            return UserAccess.None;
        }


        /// <summary>
        /// Returns the number of ';' in the trimmed phrase plus one, which sizes the array in
        /// GetServerStringArray.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int iCount = 0;
            int iLength = phrase.Length;

            int i;

            for (i = 0; i < iLength; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    iCount += 1;
                }
            }

            return iCount + 1;
        }

        /// <summary>
        /// Splits a ';' separated list; an empty phrase gives an empty array and each entry is
        /// trimmed.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase.Trim() == "")
            {
                return new string[] { };
            }

            int iCount = 0;
            int iThisLength = 0;
            int iPrevLength = 0;
            int iCountConverted = 0;

            // Unlike GetWords(phrase), empty entries between adjacent ';' are kept, so "a;;b"
            // gives "a", "" and "b", and the array is never resized. iPrevLength is where the
            // current entry starts and iCount its length so far.
            string[] strWords = new string[CountServerStrings(phrase)];

            for (int i = 1; i < phrase.Length; i++)
            {
                iCount += 1;

                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (iCount >= 0)
                    {
                        strWords[iCountConverted] = phrase.Substring(iPrevLength, iCount);
                        strWords[iCountConverted] = strWords[iCountConverted].Trim();

                        iCountConverted += 1;
                    }

                    if (iCountConverted == CountServerStrings(phrase))
                    {
                        break;
                    }

                    iPrevLength = i + 1;
                    iCount = -1;
                }
            }

            // The text after the last ';', trimmed, fills the final slot.
            strWords[iCountConverted] = phrase.Substring(iPrevLength, iCount + 1).Trim();

            return strWords;
        }
	}
}
