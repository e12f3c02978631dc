/*
 * Helpers for the Ekonomi form cover several jobs: binary file header checks, saving file
 * settings, file-name and path handling, Luhn check digits, OCR reference numbers, sorting,
 * wildcard matching and text splitting. CreateOCR builds its reference from the parts and fields
 * of the ocr settings and ends it with the digit from GetLuhn. SortListView and SortComboBox each
 * do an insertion sort into a buffer of "%&" placeholders. They share CompareStrings, which
 * compares as numbers, then dates, then text, and they read the form field strDecimal. GetWords
 * relies on CountWords, and GetServerStringArray on CountServerStrings. ValidPath shows messages
 * in the language set by selectedLanguage.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class StandardList : System.Windows.Forms.Form
    {




        /// <summary>
        /// Returns true only when the file opens and its first BinaryWriter-style length-prefixed
        /// string is exactly "Users". A missing file, an unreadable file or a different header all
        /// return false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            FileStream filInn = null;
            try
            {
                filInn = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                BinaryReader inStream = new BinaryReader(filInn);
                // ReadString reads the length prefix and then that many characters, so only a file
                // written with BinaryWriter.Write(string) can match.
                if (inStream.ReadString() != "Users")
                {
                    filInn.Close();
                    return false;
                }
                filInn.Close();
            }
            catch (Exception e)
            {
                // If the FileStream constructor threw, filInn is still null and Close would throw
                // as well. This inner try absorbs that, so the method still returns false.
                try
                {
                    filInn.Close();
                }
                catch (Exception f)
                {
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest, but the first string only has to start with "Settings", so
        /// more text may follow it in the same string.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            FileStream filInn = null;
            try
            {
                filInn = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                BinaryReader inStream = new BinaryReader(filInn);
                // A first string shorter than 8 characters makes Substring throw. The catch below
                // then turns that into false.
                if (inStream.ReadString().Substring(0, 8) != "Settings")
                {
                    filInn.Close();
                    return false;
                }
                filInn.Close();
            }
            catch (Exception e)
            {
                try
                {
                    filInn.Close();
                }
                catch (Exception f)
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

        /// <summary>
        /// Writes two length-prefixed strings to mainDirectory + "Ekonomi.bin":
        /// useAdvancedFileSettings as "True" or "False", then fileNameFileSettings. FileMode.Create
        /// replaces any existing file.
        /// </summary>
        private bool SaveFileSettings()
        {
            // mainDirectory is joined with no separator, so it is expected to end with one. The
            // stream is opened outside the try, so a failure to open propagates to the caller
            // instead of returning false.
            FileStream filUt = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            BinaryWriter outStream = new BinaryWriter(filUt);
            try
            {
                bool temp = useAdvancedFileSettings;
                // The flag is stored as text, so a reader must parse "True" or "False" with
                // ReadString rather than ReadBoolean.
                outStream.Write(temp.ToString());
                // BinaryWriter.Write throws on a null string, and that case lands in the catch and
                // returns false.
                outStream.Write(fileNameFileSettings);

            }
            catch (Exception e)
            {
                return false;
            }
            filUt.Close();
            return true;
        }

        /// <summary>
        /// Returns "" for an empty name and the name unchanged for an empty extension. Example:
        /// ("report.tar.gz", ".zip", true) gives "report.zip", while ("a.txt", "csv", false) gives
        /// "a.txt.csv".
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

            // Every dot is stripped from the extension, so ".txt" and "txt" both give a single dot
            // before it.
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == true)
            {
                // Cuts at the first dot anywhere in the string, not the last one, so everything
                // after it is dropped.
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
        /// Validates a number whose last digit is its Luhn check digit. Dashes and spaces are
        /// ignored, and any other non-digit returns false. Example: "79927398713" sums to 70, which
        /// ends in 0, so it is valid. An empty string sums to 0 and returns true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            int i;
            short count, Luhn = 0, number;
            // The weight starts at 1 for the rightmost digit (the check digit itself) and then
            // alternates 2, 1, 2, … moving left.
            count = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (i = strValue.Length; i > 0; i--)
            {
                try
                {
                    // Convert.ToInt16 throws on a non-digit character, and that is the only path
                    // that returns false early.
                    number = Convert.ToInt16(strValue.Substring(i - 1, 1));
                    number *= count;
                }
                catch (Exception e)
                {
                    return false;
                }
                // A doubled digit is at most 18. Subtracting 9 equals adding its two digits, for
                // example 16 becomes 7.
                if (number > 9)
                {
                    Luhn += (short)(number - 9);
                }
                else
                {
                    Luhn += number;
                }
                count += 1;
                if (count == 3) count = 1;
            }
            // Testing the decimal text for a trailing "0" is the same as checking that the sum is
            // a multiple of 10.
            if (Convert.ToString(Luhn).EndsWith("0"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes the Luhn check digit to append to strValue, or "E" if it has a non-digit other
        /// than a dash or space. Example: "7992739871" weighs 1×2, 7×1, 8×2→7 and so on up to a sum
        /// of 67, giving 10 − 7 = 3.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int i;
            short count, Luhn = 0, number;
            string strLast;
            // The weight starts at 2 because the rightmost digit here sits next to the check digit
            // that will be appended. CheckLuhn gives that check digit weight 1.
            count = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for (i = strValue.Length; i > 0; i--)
            {
                try
                {
                    number = Convert.ToInt16(strValue.Substring(i - 1, 1));
                    number *= count;
                }
                catch (Exception e)
                {
                    return "E";
                }
                if (number > 9)
                {
                    Luhn += (short)(number - 9);
                }
                else
                {
                    Luhn += number;
                }
                count += 1;
                if (count == 3) count = 1;
            }
            string s = Convert.ToString(Luhn);
            strLast = s.Substring(s.Length - 1, 1);
            // Uses only the last digit of the sum. A remainder of 0 would give 10, so the next
            // line maps it back to 0.
            i = (short)(10 - Convert.ToInt16(strLast));
            i = (short)(i != 10 ? i : 0);
            return Convert.ToString(i);
        }

        /// <summary>
        /// Sorts the ListView's rows by the text in column indexColumn and rebuilds the list in
        /// place. For each source row, it scans an output buffer from the top. It inserts the row
        /// before the first filled slot it compares lower than, shifting the rest down, or it drops
        /// the row into the first placeholder slot. An empty list returns immediately.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            int i;
            int count = listView.Items.Count;
            if (count < 1)
            {
                return;
            }
            short columns;
            int i2;
            int i3;
            int j;
            string txt1;
            string txt2;
            // The column count comes from the first row, and every buffer item gets that many
            // placeholder subitems plus its own text.
            columns = (short)listView.Items[0].SubItems.Count;
            string txt;
            // These flags start true and switch off after the third value in the column fails to
            // parse as a number or as a date. From then on, the comparison falls back to the next
            // kind.
            bool tryDouble2 = true;
            bool tryDate = true;
            int opCount1 = 0; // vid försök att omvandla till double misslyckas flaggas objektet som String
            int opCount2 = 0; // vid försök att omvandla till datum misslyckas flaggas objektet som String

            // Turns off the control's own sorting so the items re-added at the end keep the order
            // built here.
            listView.Sorting = System.Windows.Forms.SortOrder.None;
            this.Cursor = Cursors.WaitCursor;
            // "%&" marks a buffer slot as still empty. A slot whose sort-column text equals it is
            // filled rather than compared.
            txt = "%&";

            ListViewItem[] items2 = new ListViewItem[count];
            for (i2 = 0; i2 < count; i2++)
            {
                items2[i2] = new ListViewItem();
                items2[i2].Text = txt;
                for (i3 = 0; i3 < columns; i3++)
                {
                    items2[i2].SubItems.Add(txt);
                }
            }

            for (i2 = 0; i2 < count; i2++)
            {
                for (j = 0; j < count; j++)
                {
                    // Swapping which side is the source row reverses the sense of the "< 0" test
                    // below, and that produces descending order.
                    if (ascending == true)
                    {
                        txt1 = listView.Items[i2].SubItems[indexColumn].Text;
                        txt2 = items2[j].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        txt2 = listView.Items[i2].SubItems[indexColumn].Text;
                        txt1 = items2[j].SubItems[indexColumn].Text;
                    }
                    string txtEmpty = items2[j].SubItems[indexColumn].Text;
                    // The decimal fix-up makes either separator parse with strDecimal. For
                    // example, with strDecimal "," the text "3.5" becomes "3,5". The rewritten
                    // text is also what gets compared.
                    if (tryDouble2 == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                txt1 = txt1.Replace(",", ".");
                                txt2 = txt2.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                txt1 = txt1.Replace(".", ",");
                                txt2 = txt2.Replace(".", ",");
                            }
                            // Only the first comparison per source row probes whether the value
                            // parses. Each row therefore counts at most once toward opCount1.
                            if (j == 0)
                                Convert.ToDouble(ascending ? txt1 : txt2);
                        }
                        catch (Exception x1)
                        {
                            // Keeps number mode while opCount1 is 2 or less, so it is dropped on
                            // the third failure.
                            opCount1 += 1;
                            tryDouble2 = (opCount1 <= 2) ? tryDouble2 : false;
                        }
                    }

                    // The same first-comparison-only probe, for dates.
                    if (tryDate == true && j == 0)
                    {
                        try
                        {
                            DateTime d = Convert.ToDateTime(ascending ? txt1 : txt2);
                        }
                        catch (Exception x1)
                        {
                            opCount2 += 1;
                            tryDate = (opCount2 <= 2) ? tryDate : false;
                        }
                    }

                    // Inserting here keeps the buffer ordered. Everything from slot j down moves
                    // one place, and the last slot can only hold a placeholder because the buffer
                    // has exactly count slots.
                    if (CompareStrings(txt1, txt2, tryDouble2, tryDate) < 0 && txtEmpty != txt)
                    {
                        for (int k = count-1; k > j; k--)
                        {
                            CloneListViewItem(items2[k], items2[k-1]);
                        }
                        CloneListViewItem(items2[j], listView.Items[i2]);
                        // Setting j past count ends the inner scan once the row has been placed.
                        j = count + 1;
                    }
                    else if (txtEmpty == txt)
                    {
                        // The first placeholder reached means the row compared at or above every
                        // filled slot, so it goes after them.
                        CloneListViewItem(items2[j], listView.Items[i2]);
                        j = count + 1;
                    }

                }
            }

            // The sorted buffer items themselves become the list's items, replacing the original
            // ListViewItem objects.
            listView.Items.Clear();
            for (i = 0; i < count; i++)
            {
                listView.Items.Add(items2[i]);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text of item2 and its subitems into item1. The buffer items carry one more
        /// subitem than the source rows, so the bound Count − 1 keeps the index inside the source
        /// row. Any exception is swallowed.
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
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 for number or date comparisons. If a number parse fails, dates are
        /// tried next when tryDate is set, then text. If a date fails to parse, string.Compare is
        /// used as well.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            if (tryDouble == true)
            {
                try
                {
                    double d1, d2;
                    d1 = Convert.ToDouble(string1);
                    d2 = Convert.ToDouble(string2);
                    if (d1 < d2)
                    {
                        return -1;
                    }

                    else if (d1 > d2)
                    {
                        return 1;
                    }

                    else
                    {
                        return 0;
                    }
                }
                catch (Exception e)
                {
                }
            }

            if (tryDate == true)
            {
                try
                {
                    DateTime d1, d2;
                    d1 = Convert.ToDateTime(string1);
                    d2 = Convert.ToDateTime(string2);
                    if (d1 < d2)
                    {
                        return -1;
                    }
                    else if (d1 > d2)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch (Exception e)
                {

                }
            }

            // string.Compare is culture-sensitive and returns any sign-carrying int. The cast
            // keeps the sign, and callers only test it against 0.
            return (short)string.Compare(string1, string2);
        }
        /// <summary>
        /// Compares as a number, then as text, with no date attempt.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Tests strCheck against a list of patterns separated by ';' or '|'. "%" alone matches
        /// anything, "%x%" means contains, "x%" means starts with, "%x" means ends with, and no %
        /// means exact match. Matching is case-sensitive. Example: "xyz" against "abc;%de%|x%"
        /// matches on "x%". Blank input on either side returns false, and both arguments must be
        /// non-null.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {

            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {

                strCheck = strCheck.Trim();
                string[] s;
                int i;
                short start;
                short count = 0;
                short j;

                // Counts separators but skips the last character, so a trailing separator does not
                // add an empty pattern.
                int splitCount = 1;
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        splitCount += 1;
                    }
                }

                s = new string[splitCount];
                for (i = 0; i < s.Length; i++)
                {
                    s[i] = "";
                }

                count = 0;
                start = 0;
                // Appending ";;" makes sure the final pattern is followed by a separator, so the
                // split loop below captures it.
                strSubStrings = strSubStrings + ";;";
                for (i = 0; i < strSubStrings.Length - 1; i++)
                {
                    if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                    {
                        s[count] = strSubStrings.Substring(start, i - start).Trim();
                        start = (short)(i + 1);
                        count = (short)(count + 1);
                        // The break stops once every counted slot is filled. This is why a
                        // trailing separator, ignored by the count above, never overflows the
                        // array.
                        if (count == s.Length)
                        {
                            break;
                        }
                    }
                }

                for (i = 0; i < s.Length; i++)
                {
                    if (s[i] == "%")
                    {
                        return true;
                    }
                    // Patterns that are only % signs, or longer than strCheck once the % signs are
                    // removed, are skipped. A pattern with % only in the middle matches none of
                    // the branches below.
                    if (s[i].Replace("%", "").Length > 0 && s[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        if (s[i].Contains("%") == false)
                        {
                            if (s[i] == strCheck)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // "%x%" loses both % signs and then becomes a substring test.
                            if (s[i].Substring(s[i].Length - 1, 1) == "%" && s[i].Substring(0, 1) == "%")
                            {
                                s[i] = s[i].Substring(1, s[i].Length - 2);
                                if (strCheck.Contains(s[i]) || strCheck == s[i])
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                // "x%" becomes a prefix test against the first characters of
                                // strCheck.
                                if (s[i].Substring(s[i].Length - 1, 1) == "%")
                                {
                                    s[i] = s[i].Substring(0, s[i].Length - 1);
                                    if (s[i].Length <= strCheck.Length)
                                    {
                                        string temp = s[i];
                                        if (strCheck.Substring(0, temp.Length) == temp)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                else
                                {
                                    // "%x" becomes a suffix test against the last characters of
                                    // strCheck.
                                    if (s[i].Substring(0, 1) == "%")
                                    {
                                        s[i] = s[i].Substring(1, s[i].Length - 1);
                                        if (s[i].Length <= strCheck.Length)
                                        {
                                            string temp = s[i];
                                            if (strCheck.Substring(strCheck.Length - s[i].Length, temp.Length) == temp)
                                            {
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
            return false;
        }

        /// <summary>
        /// Builds an OCR payment reference, or returns "0" when ocrUse is off. Example: customer
        /// "123" at position 1, bill "4567" at position 2, minimum 8, fill "999", maximum 25. That
        /// gives "1234567", padded to "12345679", then "123456" plus length digit "8", plus Luhn
        /// digit "2", for "12345682".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false)
            {
                return "0";
            }

            string OCR = "";
            // Parts are appended by position 1, then 2, then 3. A part whose order value is
            // outside 1–3 is left out. Parts sharing a position go in the order customer, bill,
            // organisation.
            if (ocrCustomerNumberOrder == 1)
            {
                OCR += customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                OCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                OCR += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                OCR += customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                OCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                OCR += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                OCR += customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                OCR += billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                OCR += organisationNumber;
            }

            // Pads first with as much of fillOcrNumber as fits, then with zeros below. The zero
            // string allows up to 40 characters of padding.
            if (OCR.Length < minimumOcrNumber)
            {
                short i;
                i = (short)(minimumOcrNumber - OCR.Length);
                i = (short)(i <= fillOcrNumber.Length ? i : fillOcrNumber.Length);
                OCR += fillOcrNumber.Substring(0, i);
            }
            if (OCR.Length < minimumOcrNumber)
            {
                string empty = "0000000000000000000000000000000000000000";
                OCR += empty.Substring(0, minimumOcrNumber - OCR.Length);
            }

            // Truncation to the maximum happens before the two closing digits are written, so the
            // length stays within maximumOcrNumber.
            short max;
            max = maximumOcrNumber;
            if (OCR.Length > max)
            {
                OCR = OCR.Substring(0, max);
            }
            // The length digit is the ones digit of the total length. For example, a length of 8
            // gives "8" and a length of 12 gives "2".
            string L = Convert.ToString(OCR.Length);
            if (L.Length > 1)
                L = L.Substring(1, 1);
            // Replaces the last two characters with the length digit and then the Luhn digit, so
            // the total length stays the same. This needs at least two characters by this point.
            OCR = OCR.Substring(0, OCR.Length - 2);
            OCR += L;

            //Luhn
            OCR += this.GetLuhn(OCR);

            return OCR;

        }

        /// <summary>
        /// Strips ' and * from any path. When fileName is true, it also strips the separators and
        /// reserved characters : \ / ? " &lt; &gt; |, so the result has no directory part.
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
        /// Returns true for an existing directory. Otherwise, with createPath, it asks the user in
        /// the selected language ("en", "no", "de", "fi", or Swedish by default) and creates the
        /// directory on Yes. Without createPath, it shows an error message. Both declining and
        /// failing return false.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            else
            {
                if (createPath == true)
                {
                    string txt2;
                    if (selectedLanguage == "en")
                    {
                        txt2 = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        txt2 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        txt2 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        txt2 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                    }
                    else
                    {
                        txt2 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                    }
                    // Answering No returns false before any attempt to create the directory.
                    if (MessageBox.Show(this, txt2, GetMessageTitle(txt2), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    {
                        return false;
                    }
                    // CreateDirectory also creates any missing parent directories in the path.
                    try
                    {
                        System.IO.Directory.CreateDirectory(path);
                        return true;
                    }
                    catch (Exception e)
                    {
                        // Any exception from CreateDirectory is reported with a generic message in
                        // the selected language, and the cause is not shown.
                        string txt;
                        if (selectedLanguage == "en")
                        {
                            txt = "Could not create directory.";
                        }
                        else if (selectedLanguage == "no")
                        {
                            txt = "Kunne ikke opprette mappen.";
                        }
                        else if (selectedLanguage == "de")
                        {
                            txt = "Kunne ikke oprette mappe.";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            txt = "Hakemistoa ei voitu luoda.";
                        }
                        else
                        {
                            txt = "Kunde inte skapa katalogen.";
                        }
                        MessageBox.Show(txt, GetMessageTitle(txt), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                else
                {
                    string txt;
                    if (selectedLanguage == "en")
                    {
                        txt = "The path is invalid.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        txt = "Filbanen er ugyldig.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        txt = "Filstien er ugyldig.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        txt = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        txt = "Sökvägen är ogiltig.";
                    }
                    MessageBox.Show(txt, GetMessageTitle(txt), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                
            }
        }

        /// <summary>
        /// Creates the directory without asking or showing messages. It returns false on any
        /// failure and true if the directory already exists.
        /// </summary>
        private bool CreatePath(string path)
        {
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }
            try
            {
                System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same placeholder insertion sort as SortListView, on the item texts. The combo
        /// box ends up holding the ToString texts of its former items, not the original objects.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            int i, j;
            int count = comboBox.Items.Count;
            if (count < 1)
            {
                return;
            }
            string txt, txt1, txt2, txt3;

            txt = "%&";
            bool tryDouble2 = true;
            bool tryDate = true;
            int opCount1 = 0; // vid försök att omvandla till double misslyckas flaggas objektet som String
            int opCount2 = 0; // vid DateTime
            string[] items2 = new string[count];
            for (i = 0; i < count; i++)
            {
                items2[i] = txt;
            }
            
            // In ascending order txt1 is the source text and txt3 the buffer entry. In descending
            // order txt1 is the buffer entry and txt3 the source, which reverses the "< 0" test.
            for(i = 0; i < count; i++)
            {
                for (j = 0; j < count; j++)
                {
                    if (ascending == true)
                    {
                        txt1 = comboBox.Items[i].ToString();
                        txt2 = items2[j];
                        txt3 = txt2;
                    }
                    else
                    {
                        txt3 = comboBox.Items[i].ToString();
                        txt2 = items2[j];
                        txt1 = txt2;
                    }
                    string txtEmpty = txt2;
                    if (tryDouble2 == true)
                    {
                        try
                        {
                            if (strDecimal == ".")
                            {
                                txt1 = txt1.Replace(",", ".");
                                txt3 = txt3.Replace(",", ".");
                            }
                            if (strDecimal == ",")
                            {
                                txt1 = txt1.Replace(".", ",");
                                txt3 = txt3.Replace(".", ",");
                            }
                            // Only the first comparison per item probes number parsing, so each
                            // item adds at most one failure.
                            if (j == 0)
                                Convert.ToDouble(ascending ? txt1 : txt3);
                        }
                        catch (Exception x1)
                        {
                            opCount1 += 1;
                            tryDouble2 = (opCount1 <= 2) ? tryDouble2 : false;
                        }
                    }

                    if (tryDate == true)
                    {
                        try
                        {
                            DateTime d = Convert.ToDateTime(txt1);
                        }
                        catch (Exception x1)
                        {
                            opCount2 += 1;
                            tryDate = (opCount2 <= 2) ? tryDate : false;
                        }
                    }

                    // Uses the number-or-text overload, so dates are compared as text here.
                    if (CompareStrings(txt1, txt3, tryDouble2) < 0 && txtEmpty != txt)
                    {
                        for (int k = count - 1; k > j; k--)
                        {
                            // Shifts the buffer down one slot to open position j. The last slot
                            // can only hold a placeholder.
                            items2[k] = items2[k - 1];
                        }
                        items2[j] = comboBox.Items[i].ToString();
                        j = count + 1;
                    }
                    else if (txtEmpty == txt)
                    {
                        items2[j] = comboBox.Items[i].ToString();
                        j = count + 1;
                    }

                }
            }

            comboBox.Items.Clear();
            for (i = 0; i < count; i++)
            {
                comboBox.Items.Add(items2[i]);
            }
        }

        /// <summary>
        /// Counts the single-character divider after trimming, plus one. Blank text returns 1, and
        /// adjacent dividers count an empty word. A divider longer than one character never
        /// matches.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int words = 0;
            for (int j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == divider)
                {
                    words += 1;
                }
            }
            return words + 1;
        }

        /// <summary>
        /// Counts spaces plus one in the trimmed text. Blank text returns 0, and each extra space
        /// between words adds to the count.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return 0;
            }
            int i = phrase.Length;
            int words = 0;
            for (int j = 0; j < i; j++)
            {
                if (phrase.Substring(j, 1) == " ")
                {
                    words += 1;
                }
            }
            return words + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at the divider and trims each part. Example:
        /// "a; b;c" with ";" gives "a", "b", "c".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            // CountWords with a divider returns at least 1, so the array always has a slot for
            // each part, including empty parts between adjacent dividers.
            short words = (short)CountWords(phrase, divider);
            if (words == 0)
            {
                string[] returnWords = new string[1];
                returnWords[0] = "";
                return returnWords;
            }
            string[] returnWords2;
            returnWords2 = new string[words];
            for (int k = 0; k < returnWords2.Length; k++)
            {
                returnWords2[k] = "";
            }
            // i holds the offset of the current character from the start of the current part, so
            // at a divider it equals the part's length.
            int i = -1;
            int spaceCount = 0;
            int count = 0;
            for (int j = 0; j < phrase.Length; j++)
            {
                i += 1;
                if (phrase.Substring(j, 1).Contains(divider))
                {
                    if (i >= 0)
                    {
                        // Example: for "a;;b", the second divider gives the empty part "". A
                        // trailing divider gives a final empty part.
                        returnWords2[count] = phrase.Substring(spaceCount, i);
                        returnWords2[count] = returnWords2[count].Trim();
                        count += 1;
                    }

                    if (count == CountWords(phrase, divider))
                    {
                        return returnWords2;
                    }

                    spaceCount = j + 1;
                    i = - 1;
                }
            }

            // The text after the last divider is the final part, and it takes length i + 1 because
            // i is the offset of its last character.
            if (phrase.Length > 0)
            {
                returnWords2[count] = phrase.Substring(spaceCount, i + 1).Trim();
            }
            return returnWords2;
        }

        /// <summary>
        /// Splits the trimmed text on spaces. Runs of spaces collapse, so "a  b" gives "a" and "b".
        /// Blank text gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase == "")
            {
                return new string[0];
            }
            int i;
            int count = 0;
            string[] returnWords = new string[CountWords(phrase)];
            i = 0;
            int pos = 0;
            count = 0;
            // The loop starts at the second character. The text is trimmed, so the first character
            // is never a space.
            for (int j = 1; j < phrase.Length; j++)
            {
                i += 1;
                if (phrase.Substring(j, 1).Contains(" "))
                {
                    // i is 0 when this space directly follows another space, and then no empty
                    // word is stored.
                    if (i != 0)
                    {
                        returnWords[count] = phrase.Substring(pos, i);
                        count += 1;
                    }
                    if (count == CountWords(phrase))
                    {
                        return returnWords;
                    }
                    pos = j + 1;
                    i = -1;
                }
            }
            returnWords[count] = phrase.Substring(pos, i + 1);
            // CountWords counted every space, so the array can be longer than the number of words.
            // Resizing drops the unused slots.
            Array.Resize(ref returnWords, count + 1);
            return returnWords;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and returns None.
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
            MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return UserAccess.None;
        }

        /// <summary>
        /// Counts ';' in the trimmed text plus one, which is the number of parts
        /// GetServerStringArray will create.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i;
            int j = phrase.Length;
            int words;
            words = 0;
            for (i = 0; i < j; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    words += 1;
                }
            }
            return words + 1;
        }

        /// <summary>
        /// Splits the trimmed text at ';' and trims each part. Example: "srv1; srv2" gives
        /// "srv1" and "srv2". Blank text returns an empty array.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            }

            int spaceCount;
            int count;
            string[] returnWords = new string[CountServerStrings(phrase)];
            int i;
            int j;
            count = 0;
            i = 0;
            spaceCount = 0;
            // count holds the offset of the current character from the start of the current entry.
            // Unlike GetWords without a divider, empty entries between adjacent ';' are kept, so
            // "a;;b" gives "a", "" and "b".
            for (j = 1; j < phrase.Length; j++)
            {
                count += 1;
                if (phrase.Substring(j, 1).Contains(";"))
                {
                    if (count >= 0)
                    {
                        returnWords[i] = phrase.Substring(spaceCount, count);
                        returnWords[i] = returnWords[i].Trim();
                        i += 1;
                    }

                    if (i == CountServerStrings(phrase))
                    {
                        return returnWords;
                    }
                    spaceCount = j + 1;
                    count = -1;
                }
            }
            // The text after the last ';' becomes the final entry. A trailing ';' leaves an empty
            // final entry.
            returnWords[i] = phrase.Substring(spaceCount, count + 1).Trim();
            return returnWords;
        }
    }
}
