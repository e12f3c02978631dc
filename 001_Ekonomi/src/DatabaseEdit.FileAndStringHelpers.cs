/*
 * Helpers for the DatabaseEdit form. They check the header of a users or settings file, write a
 * small settings file, shape file names and folder paths, and compute Luhn check digits that
 * CreateOCR uses to finish a payment reference. They also sort ListView and ComboBox contents
 * through a numeric, date and text comparer, match a string against a ';' or '|' separated
 * wildcard list, and split phrases into words or server names. The methods read form state shared
 * with the rest of the class, such as strDecimal, selectedLanguage, mainDirectory and the ocr*
 * settings. The splitters size their result arrays from the matching counting methods, and both
 * sort methods place rows by calling CompareStrings.
 */
using System;
using System.Windows.Forms;
using System.IO.Compression;
using System.DirectoryServices;
using System.Management;
using System.Linq;
using System.Drawing.Drawing2D;
using System.IO;
using System.Web;
using System.Net.Mail;
using System.Management.Instrumentation;

namespace Ekonomi
{
    public partial class DatabaseEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the file read-only and returns true only when the first length-prefixed string
        /// read by BinaryReader is exactly "Users". A missing file, a file too short to hold a
        /// string, or any other exception ends in false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            System.IO.FileStream fileStream = null;

            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader fileRead = new System.IO.BinaryReader(fileStream);

                if (fileRead.ReadString() != "Users")
                {
                    fileStream.Close();
                    return false;
                }

                fileStream.Close();
                return true;
            }
            catch (Exception) { }

            // If the FileStream constructor threw, fileStream is still null, so Close throws here
            // and this catch absorbs it before false is returned.
            try { fileStream.Close(); }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Works like LoadUsersTest, but compares only the first eight characters of the header
        /// string, so "Settings" followed by more text also passes.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            System.IO.FileStream fileStream = null;

            try
            {
                fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader fileRead = new System.IO.BinaryReader(fileStream);
                // A header string shorter than eight characters makes Substring throw, and the
                // catch turns that into false.
                if (fileRead.ReadString().Substring(0, 8) != "Settings")
                {
                    fileStream.Close();
                    return false;
                }

                fileStream.Close();
                return true;
            }
            catch (Exception) { }

            try { fileStream.Close(); }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Always returns true without reading anything.
        /// </summary>
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Creates or overwrites Ekonomi.bin in mainDirectory and writes two length-prefixed
        /// strings. An exception from creating the file is not caught here and reaches the caller.
        /// </summary>
        private bool SaveFileSettings()
        {
            // create file
            System.IO.FileStream fileStream = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            System.IO.BinaryWriter fileWrite = new System.IO.BinaryWriter(fileStream);

            try
            {
                // write new data
                fileWrite.Write(useAdvancedFileSettings.ToString());
                // The first string holds the bool as "True" or "False" and the second holds the
                // file name. A reader must take them back in this same order.
                fileWrite.Write(fileNameFileSettings);
            }
            catch (Exception) { return false; }

            // close file
            fileStream.Close();
            return true;
        }

        /// <summary>
        /// With removeOtherExtensions set, ("report.old.txt", ".pdf") is cut at the first dot to
        /// "report" and returns "report.pdf". Without it, the result is "report.old.txt.pdf". An
        /// empty fileName gives "", and an empty extension returns fileName unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            bool yes = true;

            // check if the string is null or empty
            if (String.IsNullOrEmpty(fileName) == true) return "";
            if (String.IsNullOrEmpty(extension) == true) return fileName;
            // Every dot is stripped from the extension, so ".pdf" and "pdf" give the same result
            // with exactly one dot added.
            extension = (extension.Replace(".", ""));

            // loop the string if we need to find the position of the first occurring "."
            if (removeOtherExtensions == yes)
            {
                for (int i = 0; i < fileName.Length; i++)
                {
                    // The first dot anywhere in the string is used, so "a.b.c" is cut to "a"
                    // before the extension is added.
                    if (fileName.Substring(i, 1) == ".")
                    {
                        // remove the previous extension and . from file name
                        fileName = fileName.Substring(0, i);

                        // exit for next
                        break;
                    }
                }
            }

            // return the file name
            return fileName + "." + extension;
        }

        /// <summary>
        /// Runs the Luhn check over the digits from right to left with weights 1, 2, 1, 2 and so
        /// on. A product above 9 has 9 taken off, which equals summing its two digits. The number
        /// is valid when the total ends in 0. For example, "79927398713" totals 70 and returns
        /// true.
        /// </summary>
        private bool CheckLuhn(string strValue)
        {
            bool yes = true;
            int iTotalOfDigits = strValue.Length;
            short iMultiplier = 1;
            short iTotal = 0;
            short iSum = 0;

            // remove space and - from value
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // The length is read again after dashes and spaces are removed, so "7992-7398 713" is
            // checked as eleven digits. A string that is empty after stripping gives a total of 0
            // and returns true.
            iTotalOfDigits = strValue.Length;

            // loop the string
            for (int i = iTotalOfDigits; i > 0; i--)
            {
                try
                {
                    // Any character other than a digit makes Convert.ToInt16 throw, and the method
                    // returns false.
                    iSum = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * iMultiplier);
                }
                catch (Exception) { return false; }

                if (iSum > 9)
                {
                    iTotal = (short)(iTotal + iSum - 9);
                }
                else
                {
                    iTotal = (short)(iSum + iTotal);
                }

                iMultiplier = (short)(iMultiplier + 1);
                // The multiplier alternates between 1 and 2 on each digit.
                if (iMultiplier == 3) iMultiplier = 1;
            }

            return Convert.ToString(iTotal).EndsWith("0") == yes;
        }

        /// <summary>
        /// Returns the single Luhn check digit to append to strValue. The weights start at 2 on the
        /// rightmost digit because the appended digit will take weight 1. For example, "7992739871"
        /// totals 67, the last digit is 7, and 10 - 7 gives "3".
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int iTotalOfDigits = strValue.Length;
            short iMultiplier = 2;
            short iTotal = 0;
            short iRestValue;
            short iSum = 0;
            string strSum;
            string strSum2 = "";

            // remove " " and - from value
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            iTotalOfDigits = strValue.Length;

            // loop the string
            for (int i = iTotalOfDigits; i > 0; i--)
            {
                try
                {
                    // A character other than a digit returns "E" instead of a check digit.
                    iSum = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * iMultiplier);
                }
                catch (Exception) { return "E"; }

                if (iSum > 9)
                {
                    iTotal = (short)(iTotal + iSum - 9);
                }
                else
                {
                    iTotal = (short)(iSum + iTotal);
                }

                iMultiplier = (short)(iMultiplier + 1);
                if (iMultiplier == 3) iMultiplier = 1;
            }

            // convert sum to string
            strSum = Convert.ToString(iTotal);

            // get last number from sum
            strSum2 = strSum.Substring(strSum.Length - 1, 1);
                        
            // calculate rest value
            iRestValue = (short)(10 - Convert.ToInt16(strSum2));
            // A total ending in 0 gives 10, which is mapped to 0 so the result is always one
            // character.
            if (iRestValue == 10) iRestValue = 0;

            // return
            return Convert.ToString(iRestValue);
        }

        /// <summary>
        /// Uses insertion into a new array. For each source row j, the scan finds the first slot u
        /// where the row sorts before the slot's row and shifts the slots below down, or else takes
        /// the first slot still holding the "%&amp;" marker. The list is then cleared and refilled
        /// from the array. The sort takes O(n²) comparisons and copies, and the cursor shows as
        /// busy meanwhile.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, bool ascending)
        {
            bool yes = true;
            bool doDouble = true;
            bool doDate = true;
            int iCountError = 0;
            int iCountError2 = 0;
            int iItemCount = listView.Items.Count;
            // An empty list returns before Items[0] is read. The column count for every new item
            // is taken from the first row.
            if (iItemCount < 1) return;
            short iItems = (short)listView.Items[0].SubItems.Count;
            string selectedItem1;
            string selectedItem2;
            string secureString = "%&";
            int i;
            int pos;
            ListViewItem[] itemsArray;

            // set no sorting
            listView.Sorting = SortOrder.None;
            this.Cursor = Cursors.WaitCursor;

            // create a secure string and clear the list item array
            itemsArray = new ListViewItem[iItemCount];
            for (i = 0; i < iItemCount; i++)
            {
                // create a new item
                itemsArray[i] = new ListViewItem();
                itemsArray[i].Text = secureString;
                // A new item already has one subitem for its Text, so adding iItems more gives it
                // one subitem beyond the source row. CloneListViewItem relies on that extra
                // subitem.
                for (int l = iItems; l > 0; l--) itemsArray[i].SubItems.Add(secureString);
            }

            // sort the item list
            for (int j = 0; j < iItemCount; j++)
            {
                for (int u = 0; u < iItemCount; u++)
                {
                    // compare two strings and get the correct sorting
                    if (ascending == yes)
                    {
                        // Descending order swaps the operands, so the same "less than zero" test
                        // below places rows in the reverse order.
                        selectedItem1 = listView.Items[j].SubItems[indexColumn].Text;
                        selectedItem2 = itemsArray[u].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        selectedItem1 = itemsArray[u].SubItems[indexColumn].Text;
                        selectedItem2 = listView.Items[j].SubItems[indexColumn].Text;
                    }

                    // The slot's own text is kept unchanged so it can be tested against the marker
                    // after the operands are rewritten.
                    string selectedItem3 = itemsArray[u].SubItems[indexColumn].Text;

                    // check if the values can be read as double
                    if (doDouble == yes)
                    {
                        try
                        {
                            // The normalised texts stay in selectedItem1 and selectedItem2 and are
                            // passed on to CompareStrings, so "1,5" and "1.5" compare alike under the
                            // current decimal separator.
                            if (strDecimal == ".") { selectedItem1 = selectedItem1.Replace(",", "."); selectedItem2 = selectedItem2.Replace(",", "."); }
                            if (strDecimal == ",") { selectedItem1 = selectedItem1.Replace(".", ","); selectedItem2 = selectedItem2.Replace(".", ","); }
                            // The parse test runs once per source row (u == 0) on that row's
                            // value. Comma and dot are first both rewritten to strDecimal, so
                            // "1,5" and "1.5" compare as the same number.
                            if (u == 0)
                                Convert.ToDouble(ascending ? selectedItem1 : selectedItem2);
                        }
                        catch (Exception)
                        {
                            iCountError++;
                            // Two rows may fail to parse. The third failure switches numeric
                            // comparison off for all remaining rows.
                            doDouble = iCountError <= 2 ? doDouble : false;
                        }
                    }

                    // check if the values can be read as date
                    if (doDate == yes && u == 0)
                    {
                        try
                        {
                            DateTime date = Convert.ToDateTime(ascending ? selectedItem1 : selectedItem2);
                        }
                        catch (Exception)
                        {
                            iCountError2++;
                            doDate = iCountError2 <= 2 ? doDate : false;
                        }
                    }

                    // check if items are not equal
                    if (CompareStrings(selectedItem1, selectedItem2, doDouble, doDate) < 0 && selectedItem3 != secureString)
                    {
                        // move the half items downwards
                        for (int p = iItemCount - 1; p > u; p--)
                        {
                            // Each slot from u to the end moves down one place. The slot dropped
                            // off the end is still a marker, because only j of the iItemCount
                            // slots are filled at this point.
                            CloneListViewItem(itemsArray[p], itemsArray[p - 1]);
                        }

                        CloneListViewItem(itemsArray[u], listView.Items[j]);
                        // Moving u past the end stops the inner scan once the row is placed.
                        u = iItemCount + 1;
                    }
                    else
                    {
                        // Reaching the first free slot means the row sorts after every row already
                        // placed, so it goes there.
                        if (selectedItem3 == "%&")
                        {
                            CloneListViewItem(itemsArray[u], listView.Items[j]);
                            u = iItemCount + 1;
                        }
                    }
                }
            }

            // clear list
            listView.Items.Clear();

            // add all new items
            for (pos = 0; pos < iItemCount; pos++) listView.Items.Add(itemsArray[pos]);
            // Restores the cursor set to waiting at the start of the sort.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies the text and the columns of item2 into item1, the array item that was built with
        /// one extra subitem.
        /// </summary>
        private void CloneListViewItem (ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                // The loop stops before item1's last subitem, so exactly as many columns are
                // copied as the source row has, with subitem 0 matching Text. An exception, such
                // as a shorter source row, is swallowed and leaves a partial copy.
                for (int i = 0; i < (item1.SubItems.Count - 1); i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns -1, 0 or 1. Numeric comparison is tried first. If a number parse fails, dates
        /// are tried next when tryDate is set, then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            bool yes = true;

            // try double compare
            if (tryDouble == yes)
            {
                try
                {
                    // convert to double
                    double value1 = Convert.ToDouble(string1);
                    double value2 = Convert.ToDouble(string2);

                    // compare strings
                    if (value1 < value2)
                        return -1;
                    else if (value1 > value2)
                        return 1;
                    else
                        return 0;
                }
                catch (Exception) {}
            }

            // try date compare
            if (tryDate == yes)
            {
                // Dates are compared only if both strings parse. Otherwise the culture-sensitive
                // string.Compare decides, and callers look only at the sign of its result.
                try
                {
                    // convert to date
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);

                    // compare strings
                    if (date1 < date2)
                        return -1;
                    else if (date1 > date2)
                        return 1;
                    else
                        return 0;
                }
                catch (Exception) { }
            }

            // default string compare
            return Convert.ToInt16(string.Compare(string1, string2));
        }

        /// <summary>
        /// Compares as numbers and then as text, with the date step always skipped.
        /// </summary>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Trims strCheck and tests it against each trimmed pattern in a ';' or '|' separated list.
        /// The pattern "%" matches anything, "%x%" needs x to be contained, "x%" needs x as a
        /// prefix, "%x" needs x as a suffix, and a pattern without % must match exactly. For
        /// example, "Oslo" against "Berg%;%lo" matches through the suffix "lo". An empty list or
        /// empty strCheck returns false.
        /// </summary>
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            bool bResultat = false;

            // do we have any data
            if ((string.IsNullOrEmpty(strSubStrings.Trim()) == false) && (string.IsNullOrEmpty(strCheck.Trim()) == false))
            {
                // remove any spaces
                strCheck = strCheck.Trim();

                // get number of substrings, always at least 1 substring
                int iTotSub;
                int iSub;
                string[] ssTemp;
                int iTotTemp = 1;

                // find total of substrings
                for (iSub = 0; iSub <= strSubStrings.Length - 2; iSub++)
                {
                    if ((strSubStrings.Substring(iSub, 1) == ";") || (strSubStrings.Substring(iSub, 1) == "|"))
                    {
                        // add 1
                        iTotTemp++;
                    }
                }

                ssTemp = new string[iTotTemp];

                // clean all the fields first
                for (iSub = 0; iSub <= ssTemp.Length - 1; iSub++)
                {
                    ssTemp[iSub] = "";
                }

                // get all substrings
                iTotSub = 0;
                int iSubCount = 0;
                // Adding ";;" ensures that the final piece is followed by a separator inside the
                // scan range, which stops before the last character. For example, "a;b|c;;" yields
                // "a", "b", "c", and the break then ignores the padding.
                strSubStrings = strSubStrings + ";;"; // minimum 2 fields, add ;; at end of string
                for (iSub = 0; iSub <= strSubStrings.Length - 2; iSub++)
                {
                    if ((strSubStrings.Substring(iSub, 1) == ";") || (strSubStrings.Substring(iSub, 1) == "|"))
                    {
                        ssTemp[iTotSub] = strSubStrings.Substring(iSubCount, iSub - iSubCount).Trim();

                        // set start on next substring
                        iSubCount = (short)(iSub + 1);

                        // add 1 to total
                        iTotSub = (short)(iTotSub + 1);

                        // have we finished our loop
                        if (iTotSub == ssTemp.Length)
                        {
                            // finish loop
                            break;
                        }
                    }
                }

                // find the substrings
                for (int i = 0; i <= ssTemp.Length - 1; i++)
                {
                    if (ssTemp[i] == "%") return true;

                    // Only patterns that keep at least one character once % is removed, and that
                    // are no longer than strCheck, are tested. A % found only in the middle, as in
                    // "a%b", matches nothing.
                    if (ssTemp[i].Replace("%", "").Length > 0 && ssTemp[i].Replace("%", "").Length <= strCheck.Length)
                    {
                        // check for fixed string
                        if (ssTemp[i].Contains("%") == false && ssTemp[i] == strCheck) return true;

                        // check if it contains %
                        if (ssTemp[i].Substring(ssTemp[i].Length - 1, 1) == "%" && ssTemp[i].Substring(0, 1) == "%")
                        {
                            // Both % signs are cut off before the contains test.
                            ssTemp[i] = ssTemp[i].Substring(1, ssTemp[i].Length - 2);
                            if (strCheck.Contains(ssTemp[i]) || strCheck == ssTemp[i]) return true;
                        }
                        else
                        {
                            if (ssTemp[i].Substring(ssTemp[i].Length - 1, 1) == "%")
                            {
                                ssTemp[i] = ssTemp[i].Substring(0, ssTemp[i].Length - 1);
                                // Compares strCheck's leading characters with the pattern after
                                // the trailing % is cut off.
                                if(ssTemp[i].Length <= strCheck.Length && strCheck.Substring(0, ssTemp[i].Length) == ssTemp[i])
                                    return true;
                            }
                            else
                            {
                                if (ssTemp[i].Substring(0, 1) == "%")
                                {
                                    ssTemp[i] = ssTemp[i].Substring(1, ssTemp[i].Length - 1);
                                    // Compares strCheck's trailing characters with the pattern
                                    // after the leading % is cut off.
                                    if (ssTemp[i].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - ssTemp[i].Length, ssTemp[i].Length) == ssTemp[i])
                                        return true;
                                }
                            }
                        }
                    }
                }
            }

            return bResultat;
        }

        /// <summary>
        /// Builds a payment reference, or returns "0" when ocrUse is off. The three parts are
        /// joined in the positions 1 to 3 given by the ocr*Order fields. A part whose order is
        /// outside 1 to 3 is left out, and parts sharing a position follow the order customer,
        /// bill, organisation.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (ocrUse == false) return "0";

            // full method for all variables
            string returnValue = "";

            if (ocrCustomerNumberOrder == 1) returnValue += customerNumber;
            if (ocrBillNumberOrder == 1) returnValue += billNumber;
            if (ocrOrganisationNumberOrder == 1) returnValue += organisationNumber;

            if (ocrCustomerNumberOrder == 2) returnValue += customerNumber;
            if (ocrBillNumberOrder == 2) returnValue += billNumber;
            if (ocrOrganisationNumberOrder == 2) returnValue += organisationNumber;

            if (ocrCustomerNumberOrder == 3) returnValue += customerNumber;
            if (ocrBillNumberOrder == 3) returnValue += billNumber;
            if (ocrOrganisationNumberOrder == 3) returnValue += organisationNumber;

            // fill up to the minimum length with the fill number
            if (returnValue.Length < minimumOcrNumber)
            {
                // Takes as much of fillOcrNumber as is needed or available. For example, "1234567"
                // with minimum 10 and fill "99" becomes "123456799".
                short restZero = (short)(minimumOcrNumber - returnValue.Length);
                if (restZero > fillOcrNumber.Length) restZero = (short)(fillOcrNumber.Length);
                returnValue += fillOcrNumber.Substring(0, restZero);
            }

            // add zeros up to the minimum length
            if (returnValue.Length < minimumOcrNumber)
            {
                string fillZero = "0000000000000000000000000000000000000000";
                // The remainder is padded with '0', so the example becomes "1234567990" with
                // length 10.
                returnValue += (fillZero.Substring(0, minimumOcrNumber - returnValue.Length));
            }

            // set maximum numbers
            short tempLength = maximumOcrNumber;
            // The value is cut to maximumOcrNumber characters.
            if (returnValue.Length > tempLength) returnValue = returnValue.Substring(0, tempLength);

            // replace the last two digits with the length digit
            string strLengthFirst = Convert.ToString(returnValue.Length);
            // For a two-digit length, the units digit is kept. A length of 10 gives "0".
            if (strLengthFirst.Length > 1) strLengthFirst = strLengthFirst.Substring(1, 1);
            // Two characters are dropped and one is added, so the check digit appended below
            // brings the length back to the padded length that the length digit encodes. For
            // example, "12345679" + "0" plus check digit 5 gives "1234567905".
            returnValue = returnValue.Substring(0, returnValue.Length - 2);
            returnValue += strLengthFirst;

            // return value
            return returnValue + GetLuhn(returnValue);
        }

        /// <summary>
        /// Always removes ' and *. When fileName is set, it also removes drive and folder
        /// separators and other characters Windows rejects in names, so the result can serve as a
        /// single name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // remove common
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            // remove characters used also in path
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

            // return string
            return path;
        }

        /// <summary>
        /// Returns true at once for an existing folder. With createPath set, it asks whether to
        /// create the folder and returns false on No or on a failed creation. Without createPath,
        /// it shows an error and returns false. Messages are chosen by selectedLanguage, with a
        /// fallback text for any other value.
        /// </summary>
        private bool ValidPath(string path, bool createPath)
        {
            bool yes = true;

            // do we have to create the path
            if (System.IO.Directory.Exists(path)) return true;

            string errMessage = "";
            string errTitle = "";

            // try create new file name
            if (createPath == yes)
            {
                if (selectedLanguage == "en")
                    errMessage = "The specified directory '" + path +
                           "' does not exist. Do you want to create this directory?";
                else if (selectedLanguage == "no")
                    errMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else if (selectedLanguage == "de")
                    errMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else if (selectedLanguage == "fi")
                    errMessage = "Määritettyä hakemistoa '" + path +
                                 "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                    errMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

                // The question box is owned by this form so it stays in front of it.
                if (MessageBox.Show(this, errMessage, GetMessageTitle(errMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
                    // error message
                    if (selectedLanguage == "en")
                        errMessage = "Could not create directory.";
                    else if (selectedLanguage == "no")
                        errMessage = "Kunne ikke opprette mappen.";
                    else if (selectedLanguage == "de")
                        errMessage = "Kunne ikke oprette mappe.";
                    else if (selectedLanguage == "fi")
                        errMessage = "Hakemistoa ei voitu luoda.";
                    else errMessage = "Kunde inte skapa katalogen.";

                    MessageBox.Show(errMessage, GetMessageTitle(errMessage),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            // error message
            if (selectedLanguage == "en")
                errMessage = "The path is invalid.";
            else if (selectedLanguage == "no")
                errMessage = "Filbanen er ugyldig.";
            else if (selectedLanguage == "de")
                errMessage = "Filstien er ugyldig.";
            else if (selectedLanguage == "fi")
                errMessage = "Hakemistoa ei voitu luoda.";
            else errMessage = "Sökvägen är ogiltig.";

            MessageBox.Show(errMessage, GetMessageTitle(errMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Returns true if the folder exists or could be created, and false if CreateDirectory
        /// throws. No message is shown.
        /// </summary>
        private bool CreatePath(string path)
        {
            // do we have to create the path
            if (System.IO.Directory.Exists(path)) return true;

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
        /// Uses the same insertion scheme as SortListView, applied to the items' ToString texts in
        /// an array filled with the "%&amp;" marker. The box is then cleared and refilled, so every
        /// item comes back as a string.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, bool ascending)
        {
            bool yes = true;
            bool doDouble = true;

            // can't sort an empty list
            int iCountError = 0;
            // The item count is held as a short, and an empty box returns before anything is
            // changed.
            short comboBoxItems = (short)comboBox.Items.Count;
            int i, u;
            if (comboBoxItems < 1) return;

            string selectedItem1;
            string selectedItem2;
            string[] selectedItemArray;
            int iPos;
            int itemPos;
            string secureString = "%&";
            selectedItemArray = new string[comboBoxItems];
            bool doDate = true;
            int iCountError2 = 0;

            // clear the list item array
            for (itemPos = 0; itemPos < comboBoxItems; itemPos++) selectedItemArray[itemPos] = secureString;

            for (int j = 0; j < comboBoxItems; j++)
            {
                for (u = 0; u < comboBoxItems; u++)
                {
                    // compare two strings and get the correct sorting
                    if (ascending == yes)
                    {
                        selectedItem1 = comboBox.Items[j].ToString();
                        selectedItem2 = selectedItemArray[u];
                    }
                    else
                    {
                        selectedItem1 = selectedItemArray[u];
                        selectedItem2 = comboBox.Items[j].ToString();
                    }

                    string selectedItem3 = selectedItemArray[u];

                    // check if the values can be read as double
                    if (doDouble == yes)
                    {
                        try
                        {
                            // two different double representations
                            if (strDecimal == ".") { selectedItem1 = selectedItem1.Replace(",", "."); selectedItem2 = selectedItem2.Replace(",", "."); }
                            if (strDecimal == ",") { selectedItem1 = selectedItem1.Replace(".", ","); selectedItem2 = selectedItem2.Replace(".", ","); }
                            // The parse test runs once per source item. After the third failure,
                            // numeric comparison is turned off for the remaining items.
                            if (u == 0)
                                Convert.ToDouble(ascending ? selectedItem1 : selectedItem2);
                        }
                        catch (Exception)
                        {
                            iCountError = iCountError + 1;
                            doDouble = iCountError <= 2 ? doDouble : false;
                        }
                    }

                    // check if the values can be read as date
                    if (doDate == yes)
                    {
                        try
                        {
                            DateTime date = Convert.ToDateTime(selectedItem1);
                        }
                        catch (Exception)
                        {
                            iCountError2 = iCountError2 + 1;
                            doDate = iCountError2 <= 2 ? doDate : false;
                        }
                    }

                    // check if items are not equal
                    if (CompareStrings(selectedItem1, selectedItem2, doDouble) < 0 && selectedItem3 != secureString)
                    {
                        // move the half items downwards
                        for (iPos = comboBoxItems - 1; iPos > u; iPos--)
                        {
                            // Shifts the placed texts down one slot to open slot u. The last slot
                            // is still a marker while j items are placed.
                            selectedItemArray[iPos] = selectedItemArray[iPos - 1];
                        }

                        selectedItemArray[u] = comboBox.Items[j].ToString();
                        // Setting u past the end ends the scan for this item.
                        u = comboBoxItems + 1;
                    }
                    else
                    {
                        // A free slot means the item sorts after all texts placed so far.
                        if (selectedItem3 == "%&")
                        {
                            selectedItemArray[u] = comboBox.Items[j].ToString();
                            u = comboBoxItems + 1;
                        }
                    }
                }
            }

            // clear combobox
            comboBox.Items.Clear();

            // add all new items
            for (iPos = 0; iPos < comboBoxItems; iPos++) comboBox.Items.Add(selectedItemArray[iPos]);
        }

        /// <summary>
        /// Counts single characters equal to divider in the trimmed phrase and adds one. For
        /// example, "a;b;c" with ";" gives 3, and "a;;b" gives 3 as well. An empty phrase gives 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            // cut extra spaces
            phrase = phrase.Trim();

            int iPos;
            int iLen = phrase.Length;
            int iWordCount = 0;

            // get all words
            for (iPos = 0; iPos < iLen; iPos++)
            {
                // count the dividers
                if (phrase.Substring(iPos, 1) == divider) iWordCount++;
            }

            return iWordCount + 1;
        }

        /// <summary>
        /// Counts spaces and adds one, after trimming. An empty phrase gives 0, and "a  b" with two
        /// spaces gives 3.
        /// </summary>
        private int CountWords(string phrase)
        {
            // cut extra spaces
            phrase = phrase.Trim();

            // do we have any words
            if (phrase == "") return 0;

            int iPos;
            int iLen = phrase.Length;
            int iWordCount = 0;

            // get all words
            for (iPos = 0; iPos < iLen; iPos++)
            {
                // count the spaces
                if (phrase.Substring(iPos, 1) == " ") iWordCount++;
            }

            return iWordCount + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at divider and trims each word. The array has CountWords
        /// entries, so empty words are kept: "a;;b" gives "a", "", "b". An empty phrase gives a
        /// single "".
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // cut extra spaces
            phrase = phrase.Trim();

            string[] retrunString;
            int iPos = 0;
            int iAntPos;
            int iLen = phrase.Length;
            int iWordCount = -1;
            int iWordRead = 0;
            string[] nResult;
            short iTotalWords = (short)CountWords(phrase, divider);

            // resize the array to prevent out of index array
            if (iTotalWords == 0)
            {
                nResult = new string[1];
                nResult[0] = "";
                return (nResult);
            }

            // create the array
            retrunString = new string[iTotalWords];

            // clear all words
            for (iAntPos = 0; iAntPos < retrunString.Length; iAntPos++)
                retrunString[iAntPos] = "";

            int lastPos = 0;

            // get all words
            for (iPos = 0; iPos < phrase.Length; iPos++)
            {
                // iWordCount is the number of characters in the current word. It starts at -1 and
                // is raised before each test, so it equals the word's length at a divider. For
                // example, "ab;c" stores "ab" at position 2.
                iWordCount++;

                // if we find a "divider" save the current word
                if (phrase.Substring(iPos, 1).Contains(divider))
                {
                    if (iWordCount >= 0)
                    {
                        retrunString[iWordRead] = phrase.Substring(lastPos, iWordCount);
                        retrunString[iWordRead] = retrunString[iWordRead].Trim();
                        iWordRead++;
                    }

                    // avoid out of index if we are on the last character
                    if (iWordRead == CountWords(phrase, divider)) return retrunString;

                    // set new last position
                    lastPos = iPos + 1;
                    // Resetting to -1 makes the next character count as position 0 of the new
                    // word.
                    iWordCount = -1;        // reset wordcount, reset to -1 because of next postion
                }
            }

            // The word after the last divider is stored here. A trailing divider, as in "a;",
            // stores "" as the last word.
            if (phrase.Length > 0)
            {
                // save the last word in the string
                retrunString[iWordRead] = phrase.Substring(lastPos, iWordCount + 1).Trim();
            }

            return retrunString;
        }

        /// <summary>
        /// Splits at single spaces without trimming the words. An empty phrase gives a zero-length
        /// array, and an empty word between two spaces is not stored.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            // cut extra spaces
            phrase = phrase.Trim();

            // if no phrase reutrn empty array
            if (phrase == "")
            {
                string[] zeroString = new string[0];
                return (zeroString);
            }

            int iPos;
            int iAntPos = 0;
            int iLen = phrase.Length;
            int iWordCount = 0;
            int iWordRead = 0;
            // The array is sized for every space and later shrunk to the words actually stored.
            string[] retrunString = new string[CountWords(phrase)];       // vi skal alltid ha 1 ord

            // The scan starts at index 1 because the trimmed phrase cannot begin with a space.
            // iAntPos tracks the current word's length; for example, in "ab cd" it is 2 at the
            // space.
            for (iPos = 1; iPos < phrase.Length; iPos++)
            {
                iAntPos++;

                // if we find a space, save the current word
                if (phrase.Substring(iPos, 1).Contains(" "))
                {
                    if (iAntPos != 0)
                    {
                        retrunString[iWordRead] = phrase.Substring(iWordCount, iAntPos);
                        iWordRead++;
                    }

                    // avoid out of index if we are on the last character
                    if (iWordRead == CountWords(phrase)) return retrunString;

                    // set antpos to zero, so we can reset the new count
                    iWordCount = iPos + 1;
                    // -1 becomes 0 on the next pass, so a second space right after this one has
                    // length 0 and is not stored.
                    iAntPos = -1;
                }
            }

            // save the last word in the string
            retrunString[iWordRead] = phrase.Substring(iWordCount, iAntPos + 1);
            // Drops the unused slots left by skipped empty words, so "a  b", sized 3, becomes "a",
            // "b".
            Array.Resize(ref retrunString, iWordRead + 1);

            return retrunString;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and gives
        /// None.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;
            else if (i == 1)
                return UserAccess.Limited;
            else if (i == 2)
                return UserAccess.Full;
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Counts ';' in the trimmed phrase and adds one, so an empty phrase gives 1 and "s1;s2"
        /// gives 2.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            // cut extra spaces
            phrase = phrase.Trim();

            int iPos;
            int iLen = phrase.Length;
            int iWordCount = 0;

            // get all words
            for (iPos = 0; iPos < iLen; iPos++)
            {
                // count the separators
                if (phrase.Substring(iPos, 1) == ";") iWordCount++;
            }

            return iWordCount + 1;
        }

        /// <summary>
        /// Splits a server list at ';' and trims every piece.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            // cut extra spaces
            phrase = phrase.Trim();

            // do we have any words
            if (phrase.Trim() == "") return new string[0];

            int iPos;
            int iAntPos = 0;
            int iLen = phrase.Length;
            int iWordCount = 0;
            int iWordRead = 0;
            // One slot is reserved per piece. Unlike GetWords(phrase), empty pieces are stored as
            // "", so "a;;b" gives "a", "", "b".
            string[] retrunString = new string[CountServerStrings(phrase)];

            for (iPos = 1; iPos < phrase.Length; iPos++)
            {
                iAntPos++;

                // if we find a separator, save the current word
                if (phrase.Substring(iPos, 1).Contains(";"))
                {
                    // iAntPos is never negative at this point, so every piece is stored, including
                    // an empty one.
                    if (iAntPos >= 0)
                    {
                        retrunString[iWordRead] = phrase.Substring(iWordCount, iAntPos);
                        retrunString[iWordRead] = retrunString[iWordRead].Trim();
                        iWordRead++;
                    }

                    // avoid out of index if we are on the last character
                    if (iWordRead == CountServerStrings(phrase)) return retrunString;

                    // set antpos to zero, so we can reset the new count
                    iWordCount = iPos + 1;
                    // -1 becomes 0 on the next pass, at the first character of the next piece.
                    iAntPos = -1;
                }
            }
 
            // save the last word in the string
            retrunString[iWordRead] = phrase.Substring(iWordCount, iAntPos + 1).Trim();

            return retrunString;
        }
    }
}
