/*
 * Helper routines for the About form. Two routines check a file's type by reading a leading
 * length-prefixed header string, and one writes a two-string settings file. Others clean up file
 * names and folders, and compute and check Luhn digits; the check-digit routine closes the OCR
 * reference built from the form's ocr* settings. Two insertion sorts reorder ListView rows and
 * ComboBox entries in place, and CompareStrings ranks values as numbers, then dates, then text,
 * using strDecimal to align decimal separators first. The rest match text against '%' wildcard
 * lists, split text on spaces or ';', and map short codes to UserAccess.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;

using System.Management;
using System.Management.Instrumentation;


namespace Ekonomi
{
    public partial class About : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when the file opens and its first BinaryReader string
        /// (length-prefixed) is exactly "Users". A missing, unreadable or empty file throws inside
        /// the try and gives false.
        /// </summary>
        private bool LoadUsersTest(String fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fs);

                if (binaryReader.ReadString().Equals("Users") == false)
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
            }
            catch (System.Exception)
            {
                // If the FileStream constructor threw, fs is still null, and the
                // NullReferenceException from Close is swallowed here so the method still returns
                // false.
                try
                {
                    fs.Close();
                }
                catch (System.Exception) { }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Like LoadUsersTest, but only the first eight characters of the header string must be
        /// "Settings", so a header such as "Settings2" also passes.
        /// </summary>
        private bool LoadSettingsTest(String fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fs);

                // A header shorter than eight characters makes Substring throw, which the catch
                // turns into false.
                if (binaryReader.ReadString().Substring(0, 8).Equals("Settings") == false)
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
            }
            catch (System.Exception)
            {
                try
                {
                    fs.Close();
                }
                catch (System.Exception) { }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads nothing and always reports success.
        /// </summary>
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Writes mainDirectory + "Ekonomi.bin", truncating any existing file (FileMode.Create), as
        /// two length-prefixed strings.
        /// </summary>
        private bool SaveFileSettings()
        {
            FileStream fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            BinaryWriter binaryWriter = new BinaryWriter(fs);

            try
            {
                // The flag is stored as the text "True" or "False", followed by the file name
                // string. This write order fixes the file layout, so anything reading the file
                // must read the two strings in the same order.
                binaryWriter.Write(useAdvancedFileSettings.ToString());
                binaryWriter.Write(fileNameFileSettings);
            }
            catch (System.Exception)
            {
                return false;
            }
            fs.Close();

            return true;
        }

        //Legger tilbake fil-endelsen
        private String SetFileNameExtension(String fileName, String extension, bool removeOtherExtensions)
        {
            if (String.IsNullOrEmpty(fileName) == true)
            {
                return "";
            }

            if (String.IsNullOrEmpty(extension) == true)
            {
                return fileName;
            }

            extension = extension.Replace(".", "");

            // Cuts the name at its first dot, not its last. For example, ("report.old.txt",
            // ".pdf", true) gives "report.pdf", while removeOtherExtensions = false gives
            // "report.old.txt.pdf".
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

        //Bruker Luhn-algoritme for å sjekke om nummeret er lovlig
        //http://en.wikipedia.org/wiki/Luhn_algorithm
        private bool CheckLuhn(String strValue)
        {
            // Multiplier applied to each digit, counting from the right; it alternates 1, 2, 1, 2,
            // so the rightmost (check) digit is never doubled.
            short digit = 1;

            short total = 0;
            short product;

            // Dashes and spaces are separators only, so "7992-7398 713" is checked as
            // "79927398713".
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int numberLength = strValue.Length;

            for (int i = numberLength; i > 0; i--)
            {
                try
                {
                    // Any character that is not a digit makes Convert.ToInt16 throw, and the
                    // number is rejected.
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * digit);
                }
                catch (System.Exception)
                {
                    return false;
                }
                // A doubled digit above 9 is replaced by the sum of its two digits, which is
                // product - 9 (for example 8*2 = 16 becomes 7).
                if(product > 9)
                {
                    total = (short)(total + (product - 9));
                }
                else
                {
                    total = (short)(product + total);
                }
                digit++;
                digit = (short)(digit == 3 ? 1 : digit);
            }
            // Valid when the total is a multiple of ten. For example, "79927398713" sums to 70 and
            // passes. An empty string leaves the total at 0 and also passes.
            return (Convert.ToString(total).EndsWith("0")) ? true : false;
        }


        /// <summary>
        /// Computes the Luhn check digit to append to strValue, or returns "E" if a character is
        /// not a digit. The multiplier starts at 2 because the appended digit will become the
        /// rightmost, undoubled position.
        /// </summary>
        private String GetLuhn(String strValue)
        {

            short digit = 2;
            short cyfir = 0;
            short product = 0;

            short total = 0;

            
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int numberLength = strValue.Length;

            for (int i = numberLength; i > 0; i--)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * digit);
                }
                catch (System.Exception)
                {
                    return "E";
                }
                if (product > 9)
                {
                    total = (short)(total + (product - 9));
                }
                else
                {
                    total = (short)(product + total);
                }
                digit++;
                digit = (short)(digit == 3 ? 1 : digit);
            }

            String totalString = Convert.ToString(total);

            // The check digit is (10 - last digit of total) mod 10. For example, "7992739871" sums
            // to 67, giving 10 - 7 = 3; the full number "79927398713" then satisfies CheckLuhn.
            cyfir = Convert.ToInt16(totalString.Substring(totalString.Length - 1, 1));
            cyfir = (short)(10 - (Convert.ToInt16(cyfir)));
            cyfir = (short)(cyfir == 10 ? 0 : cyfir);
            return Convert.ToString(cyfir);
        }

        /// <summary>
        /// Sorts the rows by the text in column indexColumn with an insertion sort into a temporary
        /// array. Each source row is placed before the first filled slot it ranks below, or into
        /// the first empty slot. Equal keys keep their original order, because a new row only goes
        /// before a strictly greater one.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i, k, index;
            ListViewItem[] tempItems;
            int numberOfItems = listView.Items.Count;

            if (numberOfItems < 1)
            {
                return;
            }

            String string1, string2, tempString;

            // The subitem count of the first row is used as the row width for every temporary row.
            short numberOfItemsPerRow = (short)listView.Items[0].SubItems.Count;

            bool tryDouble = true;
            bool tryDate = true;

            int tryDoubleErrors = 0;
            int tryDateErrors = 0;

            // Turns off the control's own sorting so it does not reorder the rows while they are
            // re-added below.
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;

            // Placeholder text marking a temporary slot that has not been filled yet; slots fill
            // from index 0 upward with no gaps.
            String emptyText = "%&";

            tempItems = new ListViewItem[numberOfItems];
            for (i = 0; i < numberOfItems; i++)
            {
                // A new ListViewItem already holds the Text subitem, so after the loop each
                // temporary row has numberOfItemsPerRow + 1 subitems. CloneListViewItem copies
                // Count - 1 of them, which matches the source row's width.
                tempItems[i] = new ListViewItem();
                tempItems[i].Text = emptyText;
                for (index = numberOfItemsPerRow; index > 0; index--)
                {
                    tempItems[i].SubItems.Add(emptyText);
                }
            }

            for (i = 0; i < numberOfItems; i++)
            {
                for (k = 0; k < numberOfItems; k++)
                {
                    // For a descending sort the operands are swapped, so the same "less than" test
                    // below puts larger values first.
                    if (ascending == true)
                    {
                        string1 = listView.Items[i].SubItems[indexColumn].Text;
                        string2 = tempItems[k].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        string2 = listView.Items[i].SubItems[indexColumn].Text;
                        string1 = tempItems[k].SubItems[indexColumn].Text;
                    }

                    tempString = tempItems[k].SubItems[indexColumn].Text;

                    // Detects whether the column is numeric. Only the first comparison for each
                    // source row (k == 0) test-parses that row's value, since the ternary picks
                    // the source text in both directions. After three failed parses, numeric
                    // comparison is dropped for the rest of the sort.
                    if (tryDouble == true)
                    {
                        try
                        {
                            // Both string1 and string2 are rewritten to the current decimal separator,
                            // for this parse test and for the compare below.
                            if (strDecimal == ".")
                            {
                                string1 = string1.Replace(",", ".");
                                string2 = string2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                string1 = string1.Replace(".", ",");
                                string2 = string2.Replace(".", ",");
                            }
                            if (k == 0)
                                Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch (System.Exception)
                        {
                            tryDoubleErrors = tryDoubleErrors + 1;
                            tryDouble = tryDoubleErrors <= 2 ? tryDouble : false;
                        }
                    }
                    // Detects dates the same way: after three rows whose value does not parse as a
                    // date, date comparison is switched off.
                    if (tryDate == true && k == 0)
                    {
                        try
                        {
                            DateTime kd = Convert.ToDateTime(ascending ? string1 : string2);
                        }
                        catch (System.Exception)
                        {
                            tryDateErrors = tryDateErrors + 1;
                            tryDate = tryDateErrors <= 2 ? tryDate : false;
                        }
                    }



                    // Example for ascending 5, 2, 9: 5 goes into empty slot 0; 2 < 5, so 5 shifts
                    // right and 2 takes slot 0; 9 passes both and lands in empty slot 2, giving 2,
                    // 5, 9.
                    if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 && tempString != emptyText)
                    {
                        // Shifts the filled slots from k onward one place right to open slot k;
                        // the last slot is still empty at this point, so nothing is lost.
                        for (index = numberOfItems - 1; index > k; index--)
                        {
                            CloneListViewItem(tempItems[index], tempItems[index - 1]);
                        }
                        CloneListViewItem(tempItems[k], listView.Items[i]);
                        // Setting k past the end stops the inner scan once the row has been
                        // placed.
                        k = numberOfItems + 1;
                    }
                    else if (tempString == emptyText)
                    {
                        CloneListViewItem(tempItems[k], listView.Items[i]);

                        k = numberOfItems + 1;
                    }
                }
            }
            // The control is refilled with the new temporary items, so only the copied text of
            // each row carries over.
            listView.Items.Clear();
            for (i = 0; i < numberOfItems; i++)
            {
                listView.Items.Add(tempItems[i]);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text of item2 into item1 in place. If item2 has fewer subitems, the exception
        /// is ignored and the remaining subitems of item1 keep their previous text.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                // SubItems[0] is the item's own Text, so index 0 repeats the copy above and later
                // indices hold the other columns.
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (System.Exception) { ;}
        }

        /// <summary>
        /// Returns a negative, zero or positive result. If a number parse fails, dates are tried
        /// next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(String string1, String string2, bool tryDouble, bool tryDate)
        {
            // shift is always true, so the tests below simply check whether tryDouble and tryDate
            // are set.
            bool shift = true;
            if (tryDouble == shift)
            {
                try
                {

                    // Parsing uses the current culture, which is why callers first rewrite
                    // separators to match strDecimal. If either value fails to parse, the date
                    // step and then the text step are tried.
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
                catch (System.Exception)
                {
                }
            }

            if (tryDate == shift)
            {
                try
                {
                    DateTime dateTime1 = Convert.ToDateTime(string1);
                    DateTime dateTime2 = Convert.ToDateTime(string2);

                    if (dateTime1 < dateTime2)
                    {
                        return -1;
                    }
                    else if (dateTime1 > dateTime2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (System.Exception)
                {
                    ;
                }
            }

            // Falls back to culture-aware text comparison. Only the sign of the result is used by
            // callers.
            return (short)String.Compare(string1, string2);

        }

        /// <summary>
        /// Ranks by number, then by text, with no date step; SortComboBox compares through this
        /// overload.
        /// </summary>
        private short CompareStrings(String string1, String string2, bool tryDouble)
        {
            return(CompareStrings(string1, string2, tryDouble, false));


        }

        /// <summary>
        /// Returns true if strCheck (trimmed) matches any entry in strSubStrings, a list separated
        /// by ';' or '|'. An entry that is exactly "%" matches anything. An entry without '%' must
        /// equal the text exactly, "%x%" means contains x, "x%" means starts with x, and "%x" means
        /// ends with x. Matching is case-sensitive, and an empty list or empty strCheck gives
        /// false.
        /// </summary>
        private bool CheckStringForSubstrings(String strCheck, String strSubStrings)
        {
            if ((!String.IsNullOrEmpty(strSubStrings.Trim())) && (!String.IsNullOrEmpty(strCheck.Trim())))
            {
                strCheck = strCheck.Trim();

                String[] strSubStringArray;
                int i;
                short n;
                int numberOfSubStrings = 1;

                // Counts separators to size the array. The last character is not examined, so a
                // trailing separator adds no entry; for example "a;b;" gives 2 entries.
                for (n = 0; n < strSubStrings.Length - 1; n++)
                {
                    if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|")
                    {
                        numberOfSubStrings++;
                    }
                }
                strSubStringArray = new String[numberOfSubStrings];

                for (int k = 0; k < strSubStringArray.Length; k++)
                {
                    strSubStringArray[k] = "";
                }

                short counter = 0;
                short k2 = 0;
                // Appending ";;" guarantees that the final entry is followed by a separator that
                // the loop (which stops one character short of the end) still reaches.
                strSubStrings = strSubStrings + ";;";
                for (n = 0; n < strSubStrings.Length - 1; n++)
                {
                    if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|")
                    {
                        strSubStringArray[counter] = strSubStrings.Substring(k2, n - k2).Trim();
                        k2 = (short)(n + 1);
                        counter = (short)(counter + 1);
                        // Stops once every counted entry has been filled, so the extra separators
                        // appended above produce no further entries.
                        if (counter == strSubStringArray.Length)
                        {
                            break;
                        }
                    }
                }


                for (i = 0; i < strSubStringArray.Length; i++)
                {
                    if (strSubStringArray[i] == "%")
                    {
                        return true;
                    }

                    // Entries that are empty once '%' is removed, or longer than strCheck, are
                    // skipped.
                    if ((strSubStringArray[i].Replace("%", "").Length > 0) && (strSubStringArray[i].Replace("%", "").Length <= (strCheck.Length)))
                    {
                        // An entry with '%' only in the middle, such as "a%b", satisfies none of
                        // the branches below and never matches.
                        if ((!strSubStringArray[i].Contains("%")))
                        {
                            if ((strSubStringArray[i] == strCheck))
                            {
                                return true;
                            }
                        }
                        else if ((strSubStringArray[i].Substring((strSubStringArray[i].Length - 1), 1) == "%") && (strSubStringArray[i].Substring(0, 1) == "%"))
                        {
                            strSubStringArray[i] = strSubStringArray[i].Substring(1, (strSubStringArray[i].Length - 2));
                            if (strCheck.Contains(strSubStringArray[i]) || strCheck == strSubStringArray[i])
                            {
                                return true;
                            }
                        }
                        else if (strSubStringArray[i].Substring((strSubStringArray[i].Length - 1), 1) == "%")
                        {
                            strSubStringArray[i] = strSubStringArray[i].Substring(0, (strSubStringArray[i].Length - 1));
                            if (strSubStringArray[i].Length <= strCheck.Length)
                            {
                                string strTemp = strSubStringArray[i];
                                if ((strCheck.Substring(0, strTemp.Length)) == strTemp)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (strSubStringArray[i].Substring(0, 1) == "%")
                        {
                            // Suffix test: for "%abc" against "xxabc", the last three characters
                            // "abc" are compared and match.
                            strSubStringArray[i] = strSubStringArray[i].Substring(1, (strSubStringArray[i].Length - 1));
                            if (strSubStringArray[i].Length <= strCheck.Length)
                            {
                                string strTemp = strSubStringArray[i];
                                if ((strCheck.Substring((strCheck.Length - (strSubStringArray[i]).Length), strTemp.Length)) == strTemp)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Builds an OCR payment reference from the customer, bill and organisation numbers, or
        /// returns "0" when OCR is turned off. Each part is appended at the position (1 to 3) given
        /// by its ocrXxxOrder field. A part with any other order value is left out, and parts
        /// sharing a position appear in customer, bill, organisation order.
        /// </summary>
        private String CreateOCR(String customerNumber, String billNumber, String organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }
            String strOcr = "";

            if (ocrCustomerNumberOrder == 1)
            {
                strOcr = strOcr + customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                strOcr = strOcr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                strOcr = strOcr + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                strOcr = strOcr + customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                strOcr = strOcr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                strOcr = strOcr + organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                strOcr = strOcr + customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                strOcr = strOcr + billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                strOcr = strOcr + organisationNumber;
            }

            // Pads up to minimumOcrNumber first with leading characters from fillOcrNumber, then
            // with zeros if the fill text is too short.
            if (strOcr.Length < minimumOcrNumber)
            {
                short difference;
                difference = (short)(minimumOcrNumber - strOcr.Length);
                if (difference > fillOcrNumber.Length)
                {
                    difference = (short)(fillOcrNumber.Length);
                }
                strOcr = strOcr + fillOcrNumber.Substring(0, difference);
            }

            if (strOcr.Length < minimumOcrNumber)
            {
                String missingString = "0000000000000000000000000000000000000000";

                strOcr = strOcr + missingString.Substring(0, (int)(minimumOcrNumber - strOcr.Length));
            }

            // Anything beyond maximumOcrNumber characters is cut off before the length digit and
            // check digit are placed.
            short shortTemp = maximumOcrNumber;
            if (strOcr.Length > shortTemp)
            {
                strOcr = strOcr.Substring(0, shortTemp);
            }

            // The last two characters are replaced by the last digit of the length and then the
            // Luhn digit, so the final length equals the padded length. Example: customer "1234"
            // at order 1, bill "5678" at order 2, minimum 10, fill "99" gives "1234567899" (length
            // 10). That becomes "123456780", and with check digit 6 the result is "1234567806".
            String strOcrLength = Convert.ToString(strOcr.Length);

            if (strOcrLength.Length > 1)
            {
                strOcrLength = strOcrLength.Substring(1, 1);
            }

            strOcr = strOcr.Substring(0, (strOcr.Length - 2));
            strOcr = strOcr + strOcrLength;


            return strOcr + GetLuhn(strOcr);
        }

        /// <summary>
        /// Removes the quote and asterisk from any path. When fileName is true it also strips the
        /// separators and other characters not allowed in a Windows file name, so "a/b:c.txt"
        /// becomes "abc.txt".
        /// </summary>
        private String RemoveInvalidPathChar(String path, bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if(fileName == true)
            {
                path = path.Replace(":", "");
                path = path.Replace("\\", "");
                path = path.Replace("/", "");
                path = path.Replace("/", "");
                path = path.Replace("?", "");
                path = path.Replace(@"""", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");

            }
            return path;
        }

        /// <summary>
        /// Returns true at once if the folder exists. Otherwise, when createPath is set, it asks
        /// the user in the language chosen by selectedLanguage (any unlisted code uses the last
        /// text) and creates the folder on Yes. Declining, a failed creation or createPath = false
        /// show no folder and return false; the last two cases also show a message.
        /// </summary>
        private bool ValidPath(String path, bool createPath)
        {
            bool shift = true;

            if (Directory.Exists(path) == true)
            {
                return true;
            }

            if (createPath == shift)
            {

                String strTemp;

                if (selectedLanguage == "en")
                {
                    strTemp = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strTemp = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strTemp = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strTemp = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strTemp = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }

                if (MessageBox.Show(this, strTemp, GetMessageTitle(strTemp), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }

                try
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (System.Exception)
                {
                    if (selectedLanguage == "en")
                    {
                        strTemp = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strTemp = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strTemp = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strTemp = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strTemp = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(strTemp, GetMessageTitle(strTemp),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                String strTemp;
                if (selectedLanguage == "en")
                {
                    strTemp = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strTemp = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strTemp = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strTemp = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strTemp = "Sökvägen är ogiltig.";
                }

                MessageBox.Show(strTemp, GetMessageTitle(strTemp),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Same result as ValidPath with createPath but with no prompts or messages: true if the
        /// folder exists or could be created, false if creation threw.
        /// </summary>
        private bool CreatePath(String path)
        {
            if (Directory.Exists(path) == true)
            {
                return true;
            }

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        //Sorterer i comboxBox-objektene
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool shift = true;

            int k, i;
            short numberOfItems = (short)comboBox.Items.Count;

            if (numberOfItems < 1)
            {
                return;
            }

            String string1, string2;

            String[] tempItems;

            bool tryDouble = true;
            bool tryDate = true;

            int tryDoubleErrors = 0;
            int tryDateErrors = 0;

            String tempString;
            // Placeholder for an unfilled slot, as in SortListView.
            String emptyText = "%&";



            tempItems = new String[numberOfItems];
            for (i = 0; i < numberOfItems; i++)
            {
                tempItems[i] = emptyText;
            }

            for (int j = 0; j < numberOfItems; j++)
            {
                for (k = 0; k < numberOfItems; k++)
                {
                    if (ascending == shift)
                    {
                        string1 = comboBox.Items[j].ToString();
                        string2 = tempItems[k].ToString();
                    }
                    else
                    {
                        string2 = comboBox.Items[j].ToString();
                        string1 = tempItems[k].ToString();
                    }

                    tempString = tempItems[k].ToString();

                    // Numeric detection stops after three values that fail to parse, as in
                    // SortListView.
                    if (tryDouble == shift)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                string1 = string1.Replace(",", ".");
                                string2 = string2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                string1 = string1.Replace(".", ",");
                                string2 = string2.Replace(".", ",");
                            }
                            if (k == 0)
                                Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch (System.Exception)
                        {
                            tryDoubleErrors = tryDoubleErrors + 1;
                            tryDouble = tryDoubleErrors <= 2 ? tryDouble : false;
                        }
                    }
                    if (tryDate == shift)
                    {
                        try
                        {
                            DateTime kd = Convert.ToDateTime(string1);
                        }
                        catch (System.Exception)
                        {
                            tryDateErrors = tryDateErrors + 1;
                            tryDate = tryDateErrors <= 2 ? tryDate : false;
                        }
                    }

                    // This overload ranks by number and then text, so dates are compared as plain
                    // text here.
                    if (CompareStrings(string1, string2, tryDouble) < 0 && tempString != emptyText)
                    {
                        for (i = numberOfItems - 1; i > k; i--)
                        {
                            tempItems[i] = tempItems[i - 1];
                        }
                        tempItems[k] = comboBox.Items[j].ToString();
                        k = numberOfItems + 1;
                    }
                    else if (tempString == emptyText)
                    {
                        tempItems[k] = comboBox.Items[j].ToString();
                        k = numberOfItems + 1;
                    }
                }
            }
            comboBox.Items.Clear();
            for (i = 0; i < numberOfItems; i++)
            {
                comboBox.Items.Add(tempItems[i]);
            }
        }

        /// <summary>
        /// Returns the number of divider occurrences plus one. Only single-character dividers can
        /// match, adjacent dividers count as separate words ("a;;b" gives 3), and an empty phrase
        /// gives 1.
        /// </summary>
        private int CountWords(String phrase, String divider)
        {
            phrase = phrase.Trim();
            int numberOfSpace = 0;
            int i;
            int k = phrase.Length;

            for (i = 0; i < k; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    numberOfSpace = numberOfSpace + 1;
                }
            }

            return numberOfSpace + 1;
        }

        /// <summary>
        /// Counts space-separated words, returning 0 for a blank phrase. Each space counts, so "a
        /// b" with two spaces gives 3; GetWords(phrase) later trims the array to the real number of
        /// words.
        /// </summary>
        private int CountWords(String phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }
            int numberOfSpace = 0;
            int i;
            int k = phrase.Length;

            for (i = 0; i < k; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    numberOfSpace = numberOfSpace + 1;
                }
            }

            return numberOfSpace + 1;
        }

        /// <summary>
        /// Splits on a single-character divider and trims each word.
        /// </summary>
        private String[] GetWords(String phrase, String divider)
        {
            phrase = phrase.Trim();
            int i;


            // length starts at -1 so that after the increment at index i it equals i - l, the
            // number of characters since the previous divider.
            int length = -1;

            String[] strArray;

            short numberOfWords = (short)(CountWords(phrase, divider));

            if (numberOfWords == 0)
            {
                strArray = new String[1];
                strArray[0] = "";
                return strArray;
            }


            strArray = new String[numberOfWords];

            for (int j = 0; j < strArray.Length; j++)
            {
                strArray[j] = "";
            }

            int l = 0;
            int m = 0;
            for (i = 0; i < phrase.Length; i++)
            {
                length = length + 1;
                if (phrase.Substring(i, 1).Contains(divider) == true)
                {
                    if (length >= 0)
                    {
                        strArray[m] = phrase.Substring(l, length);
                        strArray[m] = strArray[m].Trim();
                        m = m + 1;
                    }
                    if (m == (CountWords(phrase, divider)))
                    {
                        return strArray;
                    }
                    l = i + 1;
                    length = -1;
                }
            }
            if (phrase.Length > 0)
            {
                // The text after the last divider becomes the final word. This step also covers a
                // phrase with no divider at all.
                strArray[m] = phrase.Substring(l, length + 1).Trim();
            }
            return strArray;
        }

        /// <summary>
        /// Splits on spaces and returns the words without empty entries. A blank phrase gives an
        /// empty array.
        /// </summary>
        private String[] GetWords(String phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new String[0];
            }

            String[] strArray = new String[CountWords(phrase)]; ;
            int length = 0;

            int i;
            int l = 0;
            int m = 0;
            // The loop starts at index 1 with length 0, so length is i - l at each space. A space
            // right after another gives length 0 and is skipped.
            for (i = 1; i < phrase.Length; i++)
            {
                length = length + 1;

                if (phrase.Substring(i, 1).Contains(" ") == true)
                {
                    if (length != 0)
                    {
                        strArray[m] = phrase.Substring(l, length);
                        m = m + 1;
                    }
                    if (m == CountWords(phrase))
                    {
                        return strArray;
                    }
                    l = i + 1;
                    length = -1;
                }
            }
            strArray[m] = phrase.Substring(l, length + 1);
            // Shrinks the array to the words actually stored. For example, "a  b" is sized for 3
            // but yields "a", "b".
            Array.Resize(ref strArray, m + 1);

            return strArray;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls
        /// back to None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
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
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Counts ';'-separated entries as the number of semicolons plus one; an empty phrase gives
        /// 1.
        /// </summary>
        private int CountServerStrings(String phrase)
        {
            phrase = phrase.Trim();
            int numberOfSpace = 0;
            int i;
            int k = phrase.Length;

            for (i = 0; i < k; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    numberOfSpace = numberOfSpace + 1;
                }
            }

            return numberOfSpace + 1;
        }

        /// <summary>
        /// Splits on ';' and trims each entry. An empty phrase gives an empty array.
        /// </summary>
        private String[] GetServerStringArray(String phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new String[0];
            }

            String[] serverString = new String[CountServerStrings(phrase)]; ;
            int length = 0;

            int i;
            int index = 0;
            int l = 0;
            // As in GetWords(phrase), length equals i - l at each separator. Here an empty entry
            // is kept, so "a;;b" gives "a", "", "b".
            for (i = 1; i < phrase.Length; i++)
            {

                length = length + 1;

                if (phrase.Substring(i, 1).Contains(";") == true)
                {
                    if (length >= 0)
                    {
                        serverString[index] = phrase.Substring(l, length);
                        serverString[index] = serverString[index].Trim();
                        index = index + 1;
                    }
                    if (index == CountServerStrings(phrase))
                    {
                        return serverString;
                    }
                    l = i + 1;
                    length = -1;
                }

            }
            // The text after the last ';' fills the final slot.
            serverString[index] = phrase.Substring(l, length + 1).Trim();

            return serverString;
        }
    }
}
