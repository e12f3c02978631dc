/*
 * Helper routines for the DownloadWait form: quick header checks on binary files, writing the
 * settings file, cleanup of file names and paths, Luhn check digits and the OCR reference built on
 * them, sorting of ListView rows and ComboBox entries, wildcard matching against pattern lists,
 * and splitting text into words or server entries. Both sort routines follow one scheme. Rows are
 * inserted one by one into an array of placeholder slots, and every comparison goes through
 * CompareStrings, which tries numbers, then dates, then text; the control is then cleared and
 * refilled. CreateOCR joins the configured number parts, pads and cuts the result, and appends a
 * digit from GetLuhn that CheckLuhn can verify later. Several routines read form fields such as
 * strDecimal, selectedLanguage, mainDirectory and the ocr settings, so their results follow the
 * form's current configuration.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Ekonomi
{
    public partial class DownloadWait : Form
    {
        /// <summary>
        /// Opens the file read-only and reads one length-prefixed string with BinaryReader, so the
        /// file must start with a string written by BinaryWriter.Write(string). The result is true
        /// only when that string is exactly "Users". Any exception, such as a missing or locked
        /// file or a stream that ends early, gives false. If the FileStream constructor itself
        /// throws, inStream is still null, and the nested try in the catch absorbs the exception
        /// from calling Close on it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            FileStream inStream = null;
            try
            {
                inStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader d = new BinaryReader(inStream);

                // The comparison is ordinal and case-sensitive, so "users" or "Users " gives
                // false.
                if (d.ReadString() != "Users")
                {
                    inStream.Close();
                    return false;
                }
                else
                {
                    inStream.Close();
                }
            }
            catch (Exception)
            {
                try
                {
                    inStream.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the leading string are
        /// compared, so "Settings" followed by any further text passes. A leading string shorter
        /// than eight characters makes Substring throw, and the catch turns that into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream inStream = null;
            try
            {
                inStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BinaryReader d = new BinaryReader(inStream);

                if (d.ReadString().Substring(0, 8) != "Settings")
                {
                    inStream.Close();
                    return false;
                }
                else
                {
                    inStream.Close();
                }
            }
            catch (Exception)
            {
                try
                {
                    inStream.Close();
                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Creates or truncates Ekonomi.bin in mainDirectory. The path is joined by plain
        /// concatenation, so mainDirectory must already end with a directory separator. Two
        /// length-prefixed strings are written in a fixed order: the ToString() text of
        /// useAdvancedFileSettings, then fileNameFileSettings. Any reader of this file must take
        /// them in that order. An exception while opening the file happens before the try and
        /// reaches the caller; an exception while writing gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            System.IO.BinaryWriter d;
            System.IO.FileStream outStream = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            d = new System.IO.BinaryWriter(outStream);

            try
            {
                var woo = useAdvancedFileSettings;
                d.Write(woo.ToString());
                d.Write(fileNameFileSettings);

            }
            catch (Exception)
            {
                return false;
            }

            // Closing the stream flushes its buffer, and only then are the written strings sure to
            // be in the file.
            outStream.Close();
            return true;
        }

        /// <summary>
        /// Returns fileName with extension appended after a dot. Dots are first stripped from
        /// extension, so ".pdf" and "pdf" both give "pdf", and "tar.gz" gives "targz". With
        /// removeOtherExtensions, fileName is cut at the first dot anywhere in the string,
        /// directory part included. For example, "report.old.txt" with "pdf" gives "report.pdf",
        /// while without the flag it gives "report.old.txt.pdf". An empty fileName gives "", and an
        /// empty extension returns fileName unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            bool yes = true;

            if (string.IsNullOrEmpty(fileName))
                return "";
            if (string.IsNullOrEmpty(extension))
                return fileName;
            extension = extension.Replace(".", "");
            if (removeOtherExtensions == yes)
            {
                for (int n = 0; n < fileName.Length; n++)
                {
                    if (fileName.Substring(n, 1) == ".")
                    {
                        fileName = fileName.Substring(0, n);
                        break;
                    }
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// Removes hyphens and spaces, then weights the digits 1, 2, 1, 2 starting from the
        /// rightmost, which is the check digit itself. Products above 9 are reduced by 9, and the
        /// number is valid when the sum ends in 0. Example "109": 9×1 + 0×2 + 1×1 = 10, so true.
        /// Any other non-digit makes Convert.ToInt16 throw, and the result is false. A string that
        /// is empty once the separators are gone leaves the sum at 0 and returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        { // OCR-nummer.
            // Her returneres true hvis riktig, og false hvis feil.
            int valueLength = strValue.Length;
            short i = 0;
            short checkSum = 0;
            short intValue = 0;

            i = 1;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            valueLength = strValue.Length;

            for (int n = valueLength; n > 0; n--)
            {
                try
                {
                    intValue = (short)(Convert.ToInt16(strValue.Substring(n - 1, 1)) * i);
                }
                catch (Exception)
                {
                    return false;
                }

                // Subtracting 9 from a doubled digit equals adding its two digits: 7×2 = 14 gives
                // 5, the same as 1 + 4.
                if (intValue > 9)
                {
                    checkSum += (short)((intValue - 9));
                }
                else
                {
                    checkSum += (short)(intValue);
                }
                // Resetting at 3 keeps the weight alternating 1, 2, 1, 2.
                i++;
                if (i == 3)
                    i = 1;
            }
            //Check if LuhnValue is valid
            return Convert.ToString(checkSum).EndsWith("0");
        }

        /// <summary>
        /// Computes the digit that CheckLuhn accepts when it is appended to strValue. The new digit
        /// will take the rightmost, weight-1 position, so the current rightmost digit starts at
        /// weight 2. Example "10": 0×2 + 1×1 = 1, the last digit of 1 is 1, and 10 − 1 gives "9",
        /// so "109" passes CheckLuhn. Hyphens and spaces are dropped first; any other non-digit
        /// returns "E" instead of a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        { // Lager sjekkverdien til OCR-nummer.
            int valueLength = strValue.Length;
            short i = 0;
            short checkSum = 0;
            short intValue = 0;
            string strSum;

            i = 2;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            valueLength = strValue.Length;

            for (int n = valueLength; n > 0; n--)
            {
                try
                {
                    intValue = (short)(Convert.ToInt16(strValue.Substring(n - 1, 1)) * i);
                }
                catch (Exception)
                {
                    return "E";
                }

                if (intValue > 9)
                {
                    checkSum += (short)((intValue - 9));
                }
                else
                {
                    checkSum += (short)(intValue);
                }
                i++;
                if (i == 3)
                    i = 1;
            }
            // Only the last digit of the sum matters. A sum of 23 gives "3" and a check digit of
            // 7; a sum of 30 gives 10 − 0 = 10, which is folded to 0 below.
            string test = Convert.ToString(checkSum);
            strSum = test.Substring(test.Length - 1, 1);

            i = (short)(10 - Convert.ToInt16(strSum));
            if (i == 10) 
                i = 0;

            return Convert.ToString(i);
        }

        /// <summary>
        /// Sorts the rows of listView by the text in column indexColumn, using insertion. The
        /// target is a new array of placeholder rows filled with the marker text "%&amp;". Each
        /// source row j is compared with the filled slots from the top and placed above the first
        /// slot it sorts before, or in the first empty slot if there is none. At the end the
        /// control is cleared and refilled with the new items. Only text is copied into the new
        /// items, so other properties of the originals, such as Tag or colours, do not survive the
        /// sort. A cell whose text is exactly "%&amp;" is taken for an empty slot.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool yes = true;

            //Deklarasjon
            int i = 0;
            int n = 0;
            int j = 0;
            int numberOfSubItems = 0;
            int numberOfItems = 0;
            short numberOfColumns = 0;
            int validDoubleCount = 0;
            int validDateCount = 0;

            string tempString = "";
            string tempString1 = "";
            string tempString2 = "";
            string currentString = "";

            bool tryDouble = true;
            bool tryDate = true;

            DateTime tempDate;

            ListViewItem[] itemsArr;

            numberOfItems = listView.Items.Count;

            if (numberOfItems >= 1)
            {
                // SubItems includes the item's own text at index 0, so a row with two extra
                // columns gives 3 here. indexColumn must be below this count for every row.
                numberOfColumns = (short)listView.Items[0].SubItems.Count;
                tryDouble = true;
                tryDate = true;

                //Låser ListView før sortering.
                listView.Sorting = System.Windows.Forms.SortOrder.None;
                // The cursor is reset only at the end of the normal path, so an exception during
                // the sort leaves the wait cursor on the form.
                this.Cursor = Cursors.WaitCursor;
                tempString = "%&";
                itemsArr = new ListViewItem[numberOfItems];

                //Laster arrayet med verdier
                for (n = 0; n < numberOfItems; n++)
                {
                    // A new ListViewItem starts with one subitem holding its Text. After the inner
                    // loop each placeholder therefore has numberOfColumns + 1 subitems, and
                    // CloneListViewItem copies all but the last, which is exactly numberOfColumns.
                    itemsArr[n] = new ListViewItem();
                    itemsArr[n].Text = tempString;
                    for (numberOfSubItems = 0; numberOfSubItems < numberOfColumns; numberOfSubItems++)
                    {
                        itemsArr[n].SubItems.Add(tempString);
                    }
                }

                validDoubleCount = 0;
                validDateCount = 0;
                for (j = 0; j < numberOfItems; j++)
                {
                    for (i = 0; i < numberOfItems; i++)
                    {
                        // When ascending, tempString1 is the incoming row and tempString2 the
                        // slot, so a negative comparison places the incoming row above a larger
                        // one. Descending swaps the operands, so larger values go first. Example,
                        // ascending, with slots 3, 7, empty and incoming 5: 5 against 3 is
                        // positive and 5 against 7 is negative, so 7 shifts down into the empty
                        // slot and 5 takes its place.
                        if (ascending == yes)
                        {
                            tempString1 = listView.Items[j].SubItems[indexColumn].Text;
                            tempString2 = itemsArr[i].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            tempString2 = listView.Items[j].SubItems[indexColumn].Text;
                            tempString1 = itemsArr[i].SubItems[indexColumn].Text;
                        }
                        // The untouched slot text is kept here so the "%&" marker test below still
                        // works after the separator replacement has altered tempString1 and
                        // tempString2.
                        currentString = itemsArr[i].SubItems[indexColumn].Text;
                        // Numeric and date comparison switch off for the rest of the sort after
                        // the third failed parse. The counters add up over all rows, once each, and are
                        // never reset, so a column with a few non-numeric cells can end up sorted
                        // as text partway through.
                        if (tryDouble == yes)
                        {
                            try
                            {
                                // The decimal separator is brought in line with strDecimal before
                                // parsing, so that "1,5" and "1.5" both parse under the current
                                // setting. This is done for both operands.
                                if (strDecimal == ".")
                                {
                                    tempString1 = tempString1.Replace(",", ".");
                                    tempString2 = tempString2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    tempString1 = tempString1.Replace(".", ",");
                                    tempString2 = tempString2.Replace(".", ",");
                                }

                                // Because the operands swap with the direction, the operand picked
                                // here is always the incoming row's cell, never the slot's text.
                                if (i == 0)
                                    Convert.ToDouble(ascending ? tempString1 : tempString2);
                            }
                            catch (Exception)
                            {
                                validDoubleCount++;
                                if (validDoubleCount > 2)
                                    tryDouble = false;
                            }
                        }
                        // The date probe sees the strings after any separator replacement above.
                        if (tryDate == yes && i == 0)
                        {
                            try
                            {
                                tempDate = Convert.ToDateTime(ascending ? tempString1 : tempString2);
                            }
                            catch (Exception)
                            {
                                validDateCount++;
                                if (validDateCount > 2)
                                    tryDate = false;
                            }
                        }

                        // Slots fill from the top, so the first "%&" slot lies after every placed
                        // row. Reaching it means the incoming value sorts after all of them, and
                        // the else branch puts it there without comparing.
                        if (CompareStrings(tempString1, tempString2, tryDouble, tryDate) < 0 && currentString != tempString)
                        {
                            //Hvis itemsArr[i] er større en j, flytter vi verdiene oppover
                            for (n = numberOfItems - 1; n > i; n--)
                            {
                                // The bottom slot, overwritten first, is always still empty: only
                                // j of the numberOfItems slots are filled when row j arrives, so
                                // the shift loses no row.
                                CloneListViewItem(itemsArr[n], itemsArr[n - 1]);
                            }
                            //Og inserter j på riktig plass
                            CloneListViewItem(itemsArr[i], listView.Items[j]);
                            // Setting i past the end stops the inner loop once row j is placed.
                            i = numberOfItems + 1;
                        }
                        else if (currentString == tempString)
                        {
                            CloneListViewItem(itemsArr[i], listView.Items[j]);
                            i = numberOfItems + 1;
                        }
                    }
                }

                //Fyller inn med sortert verdi
                listView.Items.Clear();
                for (n = 0; n < numberOfItems; n++)
                {
                    // Clear removed the original items, so the list now holds only the new items
                    // from itemsArr.
                    listView.Items.Add(itemsArr[n]);
                }

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies item2's text into item1 in place. The loop stops one short of item1's subitem
        /// count, and index 0 is the item's own text again. With the placeholders built in
        /// SortListView it therefore copies exactly the source columns and leaves item1's last
        /// subitem as it was. Any exception, such as item2 having fewer subitems, is swallowed, and
        /// item1 keeps the subitems copied so far.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int n = 0; n < item1.SubItems.Count - 1; n++)
                {
                    item1.SubItems[n].Text = item2.SubItems[n].Text;
                }
            }
            catch (Exception)
            {
                //Ingenting ...
            }
        }

        /// <summary>
        /// Returns a negative value, zero or a positive value, like string.Compare. If a number
        /// parse fails, dates are tried next when tryDate is set, then text. Text order uses the
        /// current culture.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            bool yes = true;

            if (tryDouble == yes)
            {
                try
                {
                    double lst1;
                    double lst2;
                    lst1 = Convert.ToDouble(string1);
                    lst2 = Convert.ToDouble(string2);
                    if (lst1 < lst2)
                        return -1;
                    else if (lst1 > lst2)
                        return 1;
                    else
                        return 0;
                }
                catch (Exception)
                {
                }
            }

            // Reached when numbers are switched off or either string failed to parse. If dates
            // also fail to parse, the comparison falls through to text.
            if (tryDate == yes)
            {
                try
                {
                    DateTime lst1 = Convert.ToDateTime(string1);
                    DateTime lst2 = Convert.ToDateTime(string2);
                    if (lst1 < lst2)
                        return -1;
                    else if (lst1 > lst2)
                        return 1;
                    else
                        return 0;
                }
                catch (Exception)
                {
                }
            }
            // The text comparison is culture-sensitive, and null sorts before any string.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Compares with dates switched off, so only numbers and text decide the result.
        /// SortComboBox uses this overload.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when strCheck matches any pattern in strSubStrings, a list split on ";" or
        /// "|" with each piece trimmed. "%" alone matches any non-blank strCheck, "abc" must equal
        /// it, "abc%" tests a prefix, "%abc" a suffix and "%abc%" a substring. All tests are
        /// ordinal and case-sensitive. strCheck is trimmed first, and a blank strCheck or blank
        /// pattern list gives false. Example: "Oslo" against "Ber%;%sl%" fails the prefix test and
        /// passes the substring test.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            { // Hvis den minimaliserte strengen er større en NULL gjør vi følgende:
                short numberOfSubstrings = 1;
                strCheck = strCheck.Trim();
                string[] subStrings;

                //Teller antall substrenger i strSubStrings
                for (int n = 0; n < strSubStrings.Length - 1; n++)
                {
                    if (strSubStrings.Substring(n, 1) == ";"
                    || strSubStrings.Substring(n, 1) == "|")
                    {
                        numberOfSubstrings++;
                    }
                }

                // Allokkerer minne til alle substrengene.
                subStrings = new string[numberOfSubstrings];

                //Laster arrayet med blanke strenger for OL.
                for (int n = 0; n < subStrings.Length; n++)
                {
                    subStrings[n] = "";
                }

                short substringCounter = 0;
                // Mellomlagrer tidligere start index.
                short startIndex = 0;

                // The two appended separators make sure the final piece is terminated and
                // collected. Example: "a;b" becomes "a;b;;", which yields "a" and "b" before the
                // counter reaches 2 and the loop breaks.
                strSubStrings = strSubStrings + ";;";
                for (int n = 0; n < strSubStrings.Length - 1; n++)
                {
                    if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|")
                    {
                        subStrings[substringCounter] = strSubStrings.Substring(startIndex, n - startIndex).Trim();
                        startIndex = (short)(n + 1);
                        substringCounter++;
                        if (substringCounter == subStrings.Length)
                            break;
                    }
                }


                //Sjekker om noen av substrengene finnes i strCheck.
                for (int n = 0; n < subStrings.Length; n++)
                {
                    if (subStrings[n] == "%")
                        return true;
                    // Skips pieces that are empty once "%" is removed, such as those from ";;" or
                    // "%%", and pieces whose text is longer than strCheck. A "%" inside a piece,
                    // as in "a%b", is no wildcard: such a piece reaches none of the branches below
                    // and never matches.
                    if (subStrings[n].Replace("%", "").Length > 0 && subStrings[n].Replace("%", "").Length <= strCheck.Length)
                    {
                        //Hvis det er filter med totalt ord
                        if (!subStrings[n].Contains("%") && subStrings[n] == strCheck)
                            return true;

                        // A piece of the form "%abc%" loses both markers and becomes a plain
                        // contains test.
                        if (subStrings[n].Substring(subStrings[n].Length - 1, 1) == "%" && subStrings[n].Substring(0, 1) == "%")
                        {
                            // Fjerner %-teikna.
                            subStrings[n] = subStrings[n].Substring(1, subStrings[n].Length - 2);
                            // Om streng inneholder string, sann.
                            if (strCheck.Contains(subStrings[n]) || strCheck == subStrings[n])
                                return true;
                        }
                        else if (subStrings[n].Substring(subStrings[n].Length - 1, 1) == "%")
                        {
                            // Fjerner %-tegn.
                            subStrings[n] = subStrings[n].Substring(0, subStrings[n].Length - 1);
                            // Om streng inneholder string start, sann.
                            if (subStrings[n].Length <= strCheck.Length)
                            {
                                string t = subStrings[n];
                                // Tests the prefix by cutting strCheck to the pattern's length;
                                // the length check above keeps Substring in range.
                                if (strCheck.Substring(0, t.Length) == t)
                                    return true;
                            }
                        }
                        else if (subStrings[n].Substring(0, 1) == "%")
                        {
                            // Fjerner %-tegn.
                            subStrings[n] = subStrings[n].Substring(1, subStrings[n].Length - 1);
                            if (subStrings[n].Length <= strCheck.Length)
                            {
                                string t = subStrings[n];
                                // Tests the suffix by taking the last t.Length characters of
                                // strCheck.
                                if (strCheck.Substring(strCheck.Length - subStrings[n].Length, t.Length) == t)
                                    return true;
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns "0" when ocrUse is off. Otherwise the parts are appended for order 1, then 2,
        /// then 3. A part whose order field is outside 1 to 3 is left out, and parts sharing an
        /// order follow the sequence customer, bill, organisation. The result is padded to
        /// minimumOcrNumber and cut to maximumOcrNumber. Its last two characters are then replaced
        /// by a length digit and a Luhn digit, so the final length equals the length after cutting.
        /// Example: "12345678" (length 8) becomes "1234568" and then "12345682", which CheckLuhn
        /// accepts.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
                return "0";
            string ocrNumber = "";

            if (ocrCustomerNumberOrder == 1)
            {
                ocrNumber += customerNumber;
            }
            if (ocrBillNumberOrder == 1)
            {
                ocrNumber += billNumber;
            }
            if (ocrOrganisationNumberOrder == 1)
            {
                ocrNumber += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 2)
            {
                ocrNumber += customerNumber;
            }
            if (ocrBillNumberOrder == 2)
            {
                ocrNumber += billNumber;
            }
            if (ocrOrganisationNumberOrder == 2)
            {
                ocrNumber += organisationNumber;
            }

            if (ocrCustomerNumberOrder == 3)
            {
                ocrNumber += customerNumber;
            }
            if (ocrBillNumberOrder == 3)
            {
                ocrNumber += billNumber;
            }
            if (ocrOrganisationNumberOrder == 3)
            {
                ocrNumber += organisationNumber;
            }

            if (ocrNumber.Length < minimumOcrNumber)
            {
                // Padding first takes a prefix of fillOcrNumber, at most its whole length.
                // Example: minimum 10, "1234" and fill "99" give "123499", and the zeros below
                // then make "1234990000".
                short i = (short)(minimumOcrNumber - ocrNumber.Length);
                if (i > fillOcrNumber.Length)
                    i = (short)(fillOcrNumber.Length);

                ocrNumber += fillOcrNumber.Substring(0, i);
            }

            //Fyller ut strengen om den er for kort.
            if (ocrNumber.Length < minimumOcrNumber)
            {
                // The zero string has 40 characters, so a shortfall of more than 40 makes
                // Substring throw.
                string test = "0000000000000000000000000000000000000000";
                ocrNumber += test.Substring(0, (minimumOcrNumber - ocrNumber.Length));
            }

            //Sjekker om tallet i for langt. Hvis lengre en maxlengde, skjæres hele til og siste siffer legges på til slutt.
            short i2 = maximumOcrNumber;
            // Cuts the number to maximumOcrNumber characters, dropping the surplus from the right.
            if (ocrNumber.Length > i2)
            {
                ocrNumber = ocrNumber.Substring(0, i2);
            }

            //Her skal kontrollsifferet lages og adderes.
            string test2 = Convert.ToString(ocrNumber.Length);
            // A single-digit length is used as it is; otherwise the second digit is taken. A
            // length of 15 gives "5", and a length of 123 gives "2".
            if (test2.Length > 1)
                test2 = test2.Substring(1, 1);

            // At least two characters must be left here, otherwise Substring throws; the minimum
            // and maximum settings decide whether they are. Two characters come off and one goes
            // on, which leaves room for the Luhn digit appended by the return.
            ocrNumber = ocrNumber.Substring(0, ocrNumber.Length - 2);
            ocrNumber = ocrNumber + test2;


            // The Luhn digit is computed over the number including the length digit, so CheckLuhn
            // validates the whole returned string.
            return ocrNumber + GetLuhn(ocrNumber);
        }

        /// <summary>
        /// Always removes ' and *. With fileName set it also removes : \ / ? " &lt; &gt; |, so the
        /// result cannot contain a directory separator. Example with fileName set: "a/b:c?.txt"
        /// gives "abc.txt". All other characters pass through unchanged.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            bool yes = true;

            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == yes)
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
        /// Returns true at once when path exists as a directory. With createPath, it asks whether
        /// to create the directory, in the wording picked by selectedLanguage ("en", "no", "de",
        /// "fi", or Swedish for any other value). Answering No gives false, and a failing
        /// CreateDirectory shows an error and gives false. Without createPath, a missing directory
        /// always shows an invalid-path message and gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            bool yes = true;

            //Sjekker om katalogen eksisterer.
            if (Directory.Exists(path))
            {
                return yes;
            }

            //Den finnes ikke, og vi vil lage katalogen
            if (createPath == yes)
            {
                string str;
                string str2;

                if (selectedLanguage == "en")
                {
                    str = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                    str2 = "Could not create directory.";
                }
                else if (selectedLanguage == "no")
                {
                    str = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                    str2 = "Kunne ikke opprette mappen.";
                }
                else if (selectedLanguage == "de")
                {
                    str = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                    str2 = "Kunne ikke oprette mappe.";
                }
                else if (selectedLanguage == "fi")
                {
                    str = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                    str2 = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    str = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                    str2 = "Kunde inte skapa katalogen.";
                }

                // The question box is owned by this form, so it stays in front of it.
                if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception)
                {
                    MessageBox.Show(str2, GetMessageTitle(str2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            //Den finnes ikke. Vi ønsker ikke å lage katalogen.
            else
            {
                string str;
                if (selectedLanguage == "en")
                    str = "The path is invalid.";
                else if (selectedLanguage == "no")
                    str = "Filbanen er ugyldig.";
                else if (selectedLanguage == "de")
                    str = "Filstien er ugyldig.";
                else if (selectedLanguage == "fi")
                    str = "Hakemistoa ei voitu luoda.";
                else
                    str = "Sökvägen är ogiltig.";

                MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

        }

        /// <summary>
        /// Works like ValidPath without any prompt or message: true if the directory exists or
        /// could be created, false otherwise. Directory.CreateDirectory also creates any missing
        /// parent directories.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            // Sjekker om katalogen eksisterer
            if (Directory.Exists(path))
                return true;
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            { // Kal ikke lages. Vi avslutter.
                return false;
            }
        }

        /// <summary>
        /// Sorts comboBox entries with the same placeholder insertion scheme as SortListView,
        /// working on a string array. Each entry is converted with ToString(), so after sorting the
        /// control holds strings, not the original item objects. "%&amp;" marks an empty slot, and
        /// an entry with exactly that text is taken for one.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            bool yes = true;
            int i = 0;
            int n = 0;
            int j = 0;
            short numberOfItems = 0;
            string[] itemArr;

            bool tryDouble = true;
            bool tryDate = true;
            int validDoubleCount = 0;
            int validDateCount = 0;

            numberOfItems = (short)comboBox.Items.Count;

            if (numberOfItems >= 1)
            {
                tryDouble = true;
                tryDate = true;

                string tempString = "%&";
                string tempString1;
                string tempString2;
                string currentString;
                itemArr = new string[numberOfItems];
                for (i = 0; i < numberOfItems; i++)
                {
                    itemArr[i] = tempString;
                }

                validDoubleCount = 0;
                validDateCount = 0;
                for (j = 0; j < numberOfItems; j++)
                {
                    for (i = 0; i < numberOfItems; i++)
                    {
                        if (ascending == yes)
                        {
                            tempString1 = comboBox.Items[j].ToString();
                            tempString2 = itemArr[i];
                        }
                        else
                        {
                            tempString2 = comboBox.Items[j].ToString();
                            tempString1 = itemArr[i];
                        }
                        currentString = itemArr[i];

                        if (tryDouble == yes)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    tempString1 = tempString1.Replace(",", ".");
                                    tempString2 = tempString2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    tempString1 = tempString1.Replace(".", ",");
                                    tempString2 = tempString2.Replace(".", ",");
                                }

                                if (i == 0)
                                    Convert.ToDouble(ascending ? tempString1 : tempString2);
                            }
                            catch (Exception)
                            {
                                validDoubleCount++;
                                if (validDoubleCount > 2)
                                    tryDouble = false;
                            }
                        }
                        if (tryDate == yes)
                        {
                            try
                            {
                                DateTime tempDate = Convert.ToDateTime(tempString1);
                            }
                            catch (Exception)
                            {
                                validDateCount++;
                                if (validDateCount > 2)
                                    tryDate = false;
                            }
                        }

                        // The order comes from numbers or text only, because the overload called
                        // here compares with dates off.
                        if (CompareStrings(tempString1, tempString2, tryDouble) < 0 && currentString != tempString)
                        {
                            //Hvis itemsArr[i] er større en j, flytter vi verdiene oppover
                            for (n = numberOfItems - 1; n > i; n--)
                            {
                                // As in SortListView, the last slot overwritten by this shift is
                                // still empty when entry j arrives.
                                itemArr[n] = itemArr[n - 1];
                            }
                            //Og inserter j på riktig plass
                            itemArr[i] = comboBox.Items[j].ToString();
                            i = numberOfItems + 1;
                        }
                        else if (currentString == tempString)
                        {
                            // This is the first empty slot, so the entry sorts after everything
                            // placed so far.
                            itemArr[i] = comboBox.Items[j].ToString();
                            i = numberOfItems + 1;
                        }
                    }
                }

                //Fyller inn med sortert verdi
                comboBox.Items.Clear();
                for (i = 0; i < numberOfItems; i++)
                {
                    // Items.Add receives the sorted strings in place of the original objects.
                    comboBox.Items.Add(itemArr[i]);
                }
            }
        }

        /// <summary>
        /// Counts the occurrences of divider in the trimmed phrase and adds one. Each character is
        /// compared with divider as a one-character string, so a longer divider never matches and
        /// the result is 1. Empty pieces count: "a,,b" with "," gives 3, and an empty phrase gives
        /// 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        { // Tellekorpsfunksjon. Teller antall ord i et ord, og skiller ordene med et selvvalgt deler.
            phrase = phrase.Trim();
            int i = phrase.Length;
            int t = 0;
            int x = 0;
            //Teller først antall ord
            for (x = 0; x < i; x++)
            {
                if (phrase.Substring(x, 1) == divider)
                    t = t + 1;
            }

            return (t + 1);
        }

        /// <summary>
        /// Counts with a space as the divider, but an empty or blank phrase gives 0. Every space in
        /// a run counts: "a  b" gives 3.
        /// </summary>
        private int CountWords(string phrase)
        { // Tellekorpsfunksjon. Teller antall ord i et ord, og skiller ordene med et selvvalgt deler.
            phrase = phrase.Trim();
            if (phrase == "")
                return 0;

            int i = phrase.Length;
            int t = 0;
            int x = 0;
            //Teller først antall ord
            for (x = 0; x < i; x++)
            {
                if (phrase.Substring(x, 1) == " ")
                    t = t + 1;
            }

            return (t + 1);
        }

        /// <summary>
        /// Splits phrase on a single-character divider and trims each piece; empty pieces stay as
        /// "". The array is sized by CountWords with the same divider, so it has room for every
        /// piece. Example: "a, b," gives "a", "b" and a final "" from the trailing divider.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            // Deklarasjon.
            string[] arrWords;
            int charCount = 0, i = 0, n = 0, arrCount = 0;
            // Henter antall ord

            short iii = (short)CountWords(phrase, divider);
            if (iii == 0)
            {
                string[] jjj = new string[1];
                jjj[0] = "";
                return jjj;
            }

            // Allokkerer Arrayen til å hete det samme som telleren.
            arrWords = new string[iii];

            //Henter alle ord, og legger dem inn i arrayen.

            for (i = 0; i < arrWords.Length; i++)
            {
                arrWords[i] = "";
            }

            i = -1;
            arrCount = 0;
            n = 0;
            for (charCount = 0; charCount < phrase.Length; charCount++)
            {
                // i is -1 right after a divider and is raised before each check, so at the next
                // divider it equals the number of characters since arrCount.
                i++;

                if ((phrase.Substring(charCount, 1).Contains(divider)))
                {
                    if (i >= 0)
                    {
                        arrWords[n] = phrase.Substring(arrCount, i);
                        arrWords[n] = arrWords[n].Trim();
                        n = n + 1;
                    }
                    if (n == CountWords(phrase, divider))
                        return arrWords;
                    arrCount = charCount + 1;
                    // Den skal starte på:  charCount + 1.
                    i = -1;
                }
            }

            // Legger til det siste ordet i setningen.
            if (phrase.Length > 0)
            {
                // The last word is trimmed like the words before it.
                arrWords[n] = phrase.Substring(arrCount, i + 1).Trim();
            }

            return arrWords;
        }

        /// <summary>
        /// Splits on spaces and collapses runs of spaces. CountWords sizes the array for one word
        /// per space plus one, and Array.Resize cuts off the slots left unused by repeated spaces.
        /// Example "a  b": the array starts with 3 slots, the second space gives a zero-length
        /// piece that is skipped, and the result is "a", "b". A blank phrase gives an empty array.
        /// </summary>
        private string[] GetWords(string phrase)
        { // Denne tar ut ordet i ordrekken hvis dette er større en 0 tegn.
            phrase = phrase.Trim();
            if (phrase == "")
                return new string[0];

            // Deklarasjon.
            string[] arrWords;
            int length = 0, i = 0, n = 0, arrCount = 0;
            // Henter antall ord
            arrWords = new string[CountWords(phrase)];
            length = 0;

            arrCount = 0;
            i = 0;
            n = 0;
            // The scan starts at index 1; the phrase is trimmed, so index 0 is never a space.
            for (n = 1; n < phrase.Length; n++)
            {
                length++;

                if ((phrase.Substring(n, 1).Contains(" ")))
                {
                    // length is 0 when this space directly follows another, so no empty piece is
                    // stored.
                    if (length != 0)
                    {
                        arrWords[i] = phrase.Substring(arrCount, length);
                        i = i + 1;
                    }
                    if (i == CountWords(phrase))
                        return arrWords;
                    arrCount = n + 1;
                    length = -1;
                }
            }

            // length ends at one less than the number of characters after the last space, because
            // it was reset to -1 there; hence length + 1. Without any space, length reaches
            // phrase.Length − 1, and the whole phrase is taken.
            arrWords[i] = phrase.Substring(arrCount, length + 1);
            Array.Resize(ref arrWords, i + 1);

            return arrWords;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error box
        /// and returns None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;
            if (i == 1)
                return UserAccess.Limited;
            if (i == 2)
                return UserAccess.Full;

            //Hvis vi kommer hit har vi et problem.
            System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return UserAccess.None;


        }

        // Server functions
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();
            int i = phrase.Length;
            int t = 0;
            int x = 0;
            //Teller først antall ord
            for (x = 0; x < i; x++)
            {
                if (phrase.Substring(x, 1) == ";")
                    t = t + 1;
            }

            return (t + 1);
        }

        /// <summary>
        /// Splits a ";"-separated server list and trims every entry.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        { // Denne tar ut ordet i ordrekken hvis dette er større en 0 tegn.
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
                return new string[0];

            // Deklarasjon.
            string[] arrWords;
            int length = 0, i = 0, n = 0, arrCount = 0;
            // Henter antall ord
            arrWords = new string[CountServerStrings(phrase)];
            length = 0;

            arrCount = 0;
            i = 0;
            n = 0;
            for (n = 1; n < phrase.Length; n++)
            {
                length++;

                if ((phrase.Substring(n, 1).Contains(";")))
                {
                    // Unlike in GetWords, empty entries are kept: length is 0 for a ";" directly
                    // after another, and the >= 0 test still stores the trimmed "". Example: " a ;
                    // ;b " gives "a", "" and "b".
                    if (length >= 0)
                    {
                        arrWords[i] = phrase.Substring(arrCount, length);
                        arrWords[i] = arrWords[i].Trim();
                        i = i + 1;
                    }
                    if (i == CountServerStrings(phrase))
                        return arrWords;
                    arrCount = n + 1;
                    length = -1;
                }
            }

            // The last entry is taken and trimmed like the others, with the same length + 1 count
            // as in GetWords.
            arrWords[i] = phrase.Substring(arrCount, length + 1).Trim();

            return arrWords;
        }

    }
}
