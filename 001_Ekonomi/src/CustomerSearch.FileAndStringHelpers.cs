/*
 * Probes saved user and settings files by their leading string and writes the file-settings
 * record. It also builds OCR payment references with a Luhn check digit, matches text against
 * %-wildcard pattern lists, splits delimited text, sorts ListView and ComboBox contents in place,
 * and checks or creates directories. CreateOCR assembles its number from form fields and finishes
 * with GetLuhn, whose weights start at 2 so that CheckLuhn, which starts at 1, accepts the result.
 * SortListView and SortComboBox share one insertion scheme that fills a marker-initialised array
 * and compares through CompareStrings, with the form's strDecimal field deciding the decimal
 * separator. The word and server-string splitters size their arrays from the matching counting
 * methods, so each pair must agree on what separates items.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace Ekonomi
{
    public partial class CustomerSearch : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads the first length-prefixed string with BinaryReader and returns true only when it
        /// is exactly "Users". A missing file, a file too short to hold a string, or any other read
        /// error gives false instead of an exception.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            System.IO.FileStream fileReadUsers = null;
            try
            {
                fileReadUsers = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                var binaryReaderUsers = new System.IO.BinaryReader(fileReadUsers);
                if (binaryReaderUsers.ReadString() != "Users")
                {
                    fileReadUsers.Close();
                    return false;
                }
                fileReadUsers.Close();
            }
            catch (Exception ex)
            {
                // The inner try covers the case where the FileStream constructor itself failed and
                // left fileReadUsers null, so Close would throw; that exception is dropped and
                // false is still returned.
                try
                {
                    fileReadUsers.Close();
                }
                catch (Exception ex2)
                {
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the leading string must
        /// read "Settings", so longer headers that start with it pass. A leading string shorter
        /// than eight characters makes Substring throw, and the catch turns that into false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            System.IO.FileStream fileReadSettings = null;
            try
            {
                fileReadSettings = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                var binaryReaderSettings = new System.IO.BinaryReader(fileReadSettings);
                if (binaryReaderSettings.ReadString().Substring(0, 8) != "Settings")
                {
                    fileReadSettings.Close();
                    return false;
                }
                fileReadSettings.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    fileReadSettings.Close();
                }
                catch (Exception ex2)
                {
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs no reading and always reports success.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Creates or truncates Ekonomi.bin directly under mainDirectory, so mainDirectory must end
        /// with a path separator. It writes two length-prefixed strings: the flag, then
        /// fileNameFileSettings. Opening the file happens outside the try, so errors there reach
        /// the caller instead of returning false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            var fileStreamWrite = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
            var binaryWriterWrite = new System.IO.BinaryWriter(fileStreamWrite);

            try
            {
                bool valueBool = useAdvancedFileSettings;
                // bool.ToString gives "True" or "False", so the flag is stored as text, not as a
                // single byte.
                binaryWriterWrite.Write(valueBool.ToString());
                binaryWriterWrite.Write(fileNameFileSettings);
            }
            catch (Exception ex)
            {
                return false;
            }

            fileStreamWrite.Close();

            return true;
        }

        /// <summary>
        /// Returns fileName with the extension appended after a dot. Example: ("report.old.txt",
        /// ".pdf", true) gives "report.pdf", and with false it gives "report.old.txt.pdf". A null
        /// or empty fileName gives "", and a null or empty extension returns fileName unchanged.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool removeOtherExtensions)
        {
            const bool yes = true;
            if (string.IsNullOrEmpty(fileName))
            {
                return "";
            }

            if (string.IsNullOrEmpty(extension))
            {
                return fileName;
            }

            // Every dot is removed from the extension, not only a leading one, so ".tar.gz"
            // becomes "targz".
            extension = extension.Replace(".", "");

            if (removeOtherExtensions == yes)
            {
                // Cuts at the first dot anywhere in the string, so a dot in a directory name also
                // ends the kept part.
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
        /// Applies the Luhn check. After hyphens and spaces are removed, digits are weighted 1, 2,
        /// 1, 2 ... from the right, products above 9 lose 9, and the value passes when the sum ends
        /// in 0. Example: "18" gives 8*1 + 1*2 = 10, so true. A character that is not a digit makes
        /// Convert.ToInt16 throw and the result false; an empty string sums to 0 and passes.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            // Returnerer true hvis validering er OK
            const bool yes = true;

            int strLength = strValue.Length;
            short intSum = 0;
            short intMop = 1;
            short intRes;

            // Fjern eventuelle bindestreker og mellomrom
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            // Recomputed after the separators are removed, so the loop runs over the stripped
            // string only.
            strLength = strValue.Length;

            for (int i = strLength; i >= 1; i += -1)
            {
                try
                {
                    intRes = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intMop);
                }
                catch (Exception ex)
                {
                    return false;
                }

                // A product above 9 is at most 18, and subtracting 9 equals adding its two digits;
                // for example 16 becomes 7.
                if (intRes > 9)
                {
                    intSum = (short)(intSum + intRes - 9);
                }
                else
                {
                    intSum = (short)(intRes + intSum);
                }

                intMop = (short)(intMop + 1);
                if (intMop == 3)
                {
                    intMop = 1;
                }
            }
            // Comparing the last character of the sum's decimal text to "0" tests that the sum is
            // a multiple of 10.
            return (Convert.ToString(intSum).EndsWith("0") == yes);
        }

        /// <summary>
        /// Computes the check digit to append to strValue. Weights start at 2 on the rightmost
        /// digit because, once the check digit is appended, that digit takes weight 1 and the rest
        /// shift by one, which matches CheckLuhn. Example: "1" gives 1*2 = 2 and a check digit of
        /// 10 - 2 = 8, and CheckLuhn("18") is true. A non-digit character returns "E" instead of a
        /// digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int strLength = strValue.Length;
            short intSum = 0;
            short intMop = 2;
            short intRes = 0;
            short intCalculatedKeyDigit;
            string strCalculatedKeyDigit;

            // Fjern eventuelle bindestreker og mellomrom
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");
            strLength = strValue.Length;

            for (int i = strLength; i >= 1; i += -1)
            {
                try
                {
                    intRes = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * intMop);
                }
                catch (Exception ex)
                {
                    return "E";
                }

                if (intRes > 9)
                {
                    intSum = (short)(intSum + intRes - 9);
                }
                else
                {
                    intSum = (short)(intRes + intSum);
                }

                intMop = (short)(intMop + 1);
                if (intMop == 3)
                {
                    intMop = 1;
                }
            }

            string intSumString = Convert.ToString(intSum);
            strCalculatedKeyDigit = intSumString.Substring(intSumString.Length - 1, 1);
            // The digit raises the sum to the next multiple of 10. A sum already ending in 0 would
            // give 10, which the next step maps to 0.
            intCalculatedKeyDigit = (short)(10 - Convert.ToInt16(strCalculatedKeyDigit));
            if (intCalculatedKeyDigit == 10)
            {
                intCalculatedKeyDigit = 0;
            }
            return Convert.ToString(intCalculatedKeyDigit);
        }

        /// <summary>
        /// Sorts the rows of listView in place by the text in column indexColumn, ascending or
        /// descending, as an insertion sort into a separate array. Every row needs at least
        /// indexColumn + 1 subitems, and the subitem count of the first row sizes the copies. Rows
        /// that compare equal keep their original order, because a new row goes in front only of a
        /// strictly greater slot (strictly smaller when descending).
        /// </summary>
        private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ascending)
        {
            const bool yes = true;
            string value1, value2;
            int 
                intA, intB, intC;
            bool tryDouble = true;
            bool tryDate = true;
            int countDouble = 0;
            int countDate = 0;
            short columnCounter;
            int itemCounter;

            int intListSize = listView.Items.Count;
            if (intListSize < 1)
            {
                return;
            }

            ListViewItem[] itemStore;
            short columnNumber = (short)listView.Items[0].SubItems.Count;
            // Marks store slots not yet filled; a slot holding this text in the sort column is
            // treated as free.
            const string @NullString = "%&";

            // Turns off the control's own sorting so the rows added back at the end stay in the
            // order built here.
            listView.Sorting = SortOrder.None;
            Cursor = Cursors.WaitCursor;

            // creating array large enough to hold all the items
            itemStore = new ListViewItem[intListSize];

            // Initialize array with items
            // Add as many subitems so each item has
            // the same number of subitems
            for (intA = 0; intA < intListSize; intA++)
            {
                // A new ListViewItem already has one subitem for its Text, so each copy ends with
                // columnNumber + 1 subitems. CloneListViewItem copies all but the last of these,
                // which matches the columnNumber subitems of a source row.
                itemStore[intA] = new ListViewItem();
                itemStore[intA].Text = @NullString;
                for (columnCounter = columnNumber; columnCounter >= 1; columnCounter += -1)
                {
                    itemStore[intA].SubItems.Add(@NullString);
                }
            }

            // The filled slots always form a prefix 0..intA-1 of itemStore in sorted order. Each
            // source row is placed by scanning that prefix for the first slot it should precede,
            // or otherwise goes into the first free slot.
            for (intA = 0; intA < intListSize; intA++)
            {
                for (intC = 0; intC < intListSize; intC++)
                {
                    // Swapping the operands reverses the order: when descending, the test asks
                    // whether the slot is smaller than the new row.
                    if (ascending == yes)
                    {
                        value1 = listView.Items[intA].SubItems[indexColumn].Text;
                        value2 = itemStore[intC].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        value1 = itemStore[intC].SubItems[indexColumn].Text;
                        value2 = listView.Items[intA].SubItems[indexColumn].Text;
                    }
                    // The raw text of the slot, read before any separator change, decides whether
                    // the slot is free.
                    string valueSpec = itemStore[intC].SubItems[indexColumn].Text;

                    if (tryDouble == yes)
                    {
                        try
                        {
                            // Before the numeric trial parse, the separator is made to match
                            // strDecimal, in value1 and value2; CompareStrings gets both
                            // changed.
                            if (this.strDecimal == ".")
                            {
                                value1 = value1.Replace(",", ".");
                                value2 = value2.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                value1 = value1.Replace(".", ",");
                                value2 = value2.Replace(".", ",");
                            }
                            // The parse runs only on the first slot visit, so failures are counted
                            // once per source row rather than once per comparison.
                            if (intC == 0)
                                System.Convert.ToDouble(ascending ? value1 : value2);
                        }
                        catch (Exception ex)
                        {
                            countDouble = countDouble + 1;
                            // After three failed parses, numeric (or date) comparison stays off
                            // for the rest of this sort. Placeholder texts are not parsed.
                            if (countDouble > 2)
                            {
                                tryDouble = false;
                            }
                        }
                    }
                    // Date failures are counted under the same once-per-row rule as the numeric
                    // ones.
                    if (tryDate == yes && intC == 0)
                    {
                        try
                        {
                            DateTime colDate = System.Convert.ToDateTime(ascending ? value1 : value2);
                        }
                        catch (Exception ex)
                        {
                            countDate = countDate + 1;
                            if (countDate > 2)
                            {
                                tryDate = false;
                            }
                        }
                    }

                    // Determine whether the text of the item we are looking at
                    // should be inserted at this location.
                    if ((CompareStrings(value1, value2, tryDouble, tryDate) < 0) && (valueSpec != @NullString))
                    {
                        // If so, then move all the items down one
                        // location in the item array.
                        intB = intListSize - 1;
                        // While a row is still being placed, the last slot is always free (only
                        // intA of intListSize slots are filled), so shifting from the end drops
                        // nothing.
                        if (intB > intC)
                        {
                            do
                            {
                                CloneListViewItem(itemStore[intB], itemStore[intB - 1]);
                                intB = intB - 1;
                            } while (intB > intC);
                        }

                        // insert the new item
                        CloneListViewItem(itemStore[intC], listView.Items[intA]);

                        //  end search and go to next item
                        intC = intListSize + 1;
                    }
                    else if (valueSpec == @NullString)
                    {
                        // If a <null> flagged item is being read, store it to the current location.
                        CloneListViewItem(itemStore[intC], listView.Items[intA]);
                        intC = intListSize + 1;
                    }
                }
            }
            // Clear the ListView control
            listView.Items.Clear();

            // Refill the ListView with sorted order of items
            for (itemCounter = 0; itemCounter < intListSize; itemCounter++)
            {
                // Only texts were copied into the new items, so the rows shown now are these
                // copies, not the original ListViewItem objects.
                listView.Items.Add(itemStore[itemCounter]);
            }

            // back to normal cursor
            Cursor = Cursors.Default;
        }

        //Sub to handle the copying of ListItems - This is a Sub simply to make it
        //easier to copy the item and it's corrpsonding subitems
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            // Copies Text and the subitem texts at indexes 0 to item1.SubItems.Count - 2 from
            // item2, so item1 must have one more subitem than item2 has to supply; the
            // SortListView copies are built that way. Any exception, such as item2 having too few
            // subitems, is swallowed and leaves item1 partly copied.
            try
            {
                item1.Text = item2.Text;
                // Here we are asuming item1 and item2 have the same amount of subitems.

                for (int subItemNum = 0; subItemNum <= item1.SubItems.Count - 2; subItemNum++)
                    item1.SubItems[subItemNum].Text = item2.SubItems[subItemNum].Text;
            }
            catch (Exception ex)
            {
            }
        }

        //This function takes 2 string value
        //Returns a value to indicate if one string if previous,
        //equal or greater than the other
        //Similar to the value used in StrCmp in VB
        private short CompareStrings(string string1, string string2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDouble, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDate)
        {
            // Returns a negative, zero or positive value. Example: "10" against "9" gives 1 when
            // tryDouble is set, while text comparison would put "10" first. Number and date
            // parsing follow the current culture, so the separator normalisation the callers do
            // matters.
            const bool yes = true;
            short cmpValue;

            // Numeric comparison wins over date comparison. If a number parse fails, dates are
            // tried next when tryDate is set, then text.
            if (tryDouble == yes)
            {
                // Both strings must parse. If either fails, as the marker text of a free slot
                // does, the pair falls through to dates or text.
                try
                {
                    double d1 = System.Convert.ToDouble(string1);
                    double d2 = System.Convert.ToDouble(string2);
                    if (d1 < d2)
                    {
                        cmpValue = -1;
                    }
                    else if (d1 > d2)
                    {
                        cmpValue = 1;
                    }
                    else
                    {
                        cmpValue = 0;
                    }
                    return cmpValue;
                }
                catch (Exception ex)
                {
                }
            }
            if (tryDate == yes)
            {
                try
                {
                    DateTime d1 = System.Convert.ToDateTime(string1);
                    DateTime d2 = System.Convert.ToDateTime(string2);
                    if (d1 < d2)
                    {
                        cmpValue = -1;
                    }
                    else if (d1 > d2)
                    {
                        cmpValue = 1;
                    }
                    else
                    {
                        cmpValue = 0;
                    }
                    return cmpValue;
                }
                catch (Exception ex)
                {
                }
            }
            // The text fallback uses string.Compare, which is culture-sensitive. Its result may be
            // any negative or positive number, so only its sign should be relied on.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Compares without the date step. SortComboBox uses this overload, so its sort never
        /// orders by date.
        /// </summary>
        private short CompareStrings(string string1, string string2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when the trimmed strCheck matches any pattern in strSubStrings, a list
        /// split at ";" or "|". A pattern may be "%" (matches anything), "%x%" (contains), "x%"
        /// (starts with), "%x" (ends with) or plain (exact match), and matching is case-sensitive.
        /// Example: "Oslo" with "Ber%|%lo" is true through the ends-with rule. Blank inputs return
        /// false, and null input throws.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // "%"-chars in front and back is accepted both
            if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
            {
                return false;
            }
            strCheck = strCheck.Trim();
            int dividers = 1, i;
            // The last character is not counted, so a trailing divider adds no empty pattern;
            // dividers ends as one more than the dividers found.
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    dividers = dividers + 1;
                }
            }

            string[] ss = new string[dividers];
            for (i = 0; i < ss.Length; i++)
            {
                ss[i] = "";
            }

            Int16 ssCounter = 0;
            short startPos = 0;

            // The two extra dividers make sure the final pattern is closed by a divider that the
            // loop can reach, since the loop stops one character before the end.
            strSubStrings = strSubStrings + ";;";
            for (i = 0; i < strSubStrings.Length - 1; i++)
            {
                if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
                {
                    ss[ssCounter] = strSubStrings.Substring(startPos, i - startPos).Trim();
                    startPos = (short)(i + 1);
                    ssCounter = (short)(ssCounter + 1);
                    // Stops once every slot is filled, so the appended dividers never write past
                    // the array.
                    if (ssCounter == ss.Length) { break; }
                }
            }

            for (int j = 0; j < ss.Length; j++)
            {
                if (ss[j] == "%")
                {
                    return true;
                }
                // Skips patterns whose text without "%" is empty or longer than strCheck, since
                // they cannot match; "%%" therefore matches nothing.
                if (ss[j].Replace("%", "").Length > 0 && ss[j].Replace("%", "").Length <= strCheck.Length)
                {
                    // A pattern with "%" only in the middle, such as "a%b", meets none of these
                    // branches and does not match.
                    if (!ss[j].Contains("%") && ss[j] == strCheck)
                    {
                        return true;
                    }
                    else if (ss[j].Substring(ss[j].Length - 1, 1) == "%" && ss[j].Substring(0, 1) == "%")
                    {
                        ss[j] = ss[j].Substring(1, ss[j].Length - 2);
                        if (strCheck.Contains(ss[j]) || strCheck == ss[j])
                        {
                            return true;
                        }
                    }
                    else if (ss[j].Substring(ss[j].Length - 1, 1) == "%")
                    {
                        ss[j] = ss[j].Substring(0, ss[j].Length - 1);
                        if (ss[j].Length <= strCheck.Length)
                        {
                            var ssTmp = ss[j];
                            if (strCheck.Substring(0, ssTmp.Length) == ssTmp)
                            {
                                return true;
                            }
                        }
                    }
                    else if (ss[j].Substring(0, 1) == "%")
                    {
                        ss[j] = ss[j].Substring(1, ss[j].Length - 1);
                        if (ss[j].Length <= strCheck.Length)
                        {
                            var ssTmp = ss[j];
                            if (strCheck.Substring(strCheck.Length - ss[j].Length, ssTmp.Length) == ssTmp)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds an OCR payment reference, or returns "0" when ocrUse is off. Parts are joined in
        /// the positions 1 to 3 given by the three order fields; a part with any other order value
        /// is left out, and parts that share a position follow customer, bill, organisation order.
        /// The result is padded to minimumOcrNumber and cut to maximumOcrNumber. Its last two
        /// characters are then replaced by a length digit and a Luhn check digit, so the final
        /// length equals the padded and cut length.
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            if (!ocrUse)
            {
                return "0";
            }
            else
            {
                string newNumber = "";
                if (ocrCustomerNumberOrder == 1)
                {
                    newNumber = newNumber + customerNumber;
                }
                if (ocrBillNumberOrder == 1)
                {
                    newNumber = newNumber + billNumber;
                }
                if (ocrOrganisationNumberOrder == 1)
                {
                    newNumber = newNumber + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 2)
                {
                    newNumber = newNumber + customerNumber;
                }
                if (ocrBillNumberOrder == 2)
                {
                    newNumber = newNumber + billNumber;
                }
                if (ocrOrganisationNumberOrder == 2)
                {
                    newNumber = newNumber + organisationNumber;
                }

                if (ocrCustomerNumberOrder == 3)
                {
                    newNumber = newNumber + customerNumber;
                }
                if (ocrBillNumberOrder == 3)
                {
                    newNumber = newNumber + billNumber;
                }
                if (ocrOrganisationNumberOrder == 3)
                {
                    newNumber = newNumber + organisationNumber;
                }

                // Padding first takes characters from the start of fillOcrNumber, up to the number
                // missing or the length of fillOcrNumber, whichever is smaller.
                if (newNumber.Length < minimumOcrNumber)
                {
                    short fillLength = (short)(minimumOcrNumber - newNumber.Length);
                    if (fillLength > fillOcrNumber.Length)
                    {
                        fillLength = (short)fillOcrNumber.Length;
                    }
                    newNumber = newNumber + fillOcrNumber.Substring(0, fillLength);
                }
                // Any remaining gap is filled with zeros. This string holds 40 zeros, so a gap of
                // more than 40 makes Substring throw.
                if (newNumber.Length < minimumOcrNumber)
                {
                    string strFillZeros;
                    strFillZeros = "0000000000000000000000000000000000000000";
                    newNumber = newNumber + strFillZeros.Substring(0, minimumOcrNumber - newNumber.Length);
                }
                short length;
                length = maximumOcrNumber;
                if (newNumber.Length > length)
                {
                    newNumber = newNumber.Substring(0, length);
                }

                // For a one-digit length the length digit is that digit; otherwise it is the
                // second character of the length's text, which is the last digit for lengths 10 to
                // 99.
                string lengString;
                lengString = Convert.ToString(newNumber.Length);
                if (lengString.Length > 1)
                {
                    lengString = lengString.Substring(1, 1);
                }
                // Drops the last two characters so that the length digit takes the second-to-last
                // place and the check digit the last place. Fewer than two characters at this
                // point makes Substring throw.
                newNumber = newNumber.Substring(0, newNumber.Length - 2);
                newNumber = newNumber + lengString;

                // Example: customer "123" at order 1, bill "4567" at order 2, organisation unused,
                // minimum 8, empty fillOcrNumber and maximum 25. "1234567" is padded to
                // "12345670", becomes "1234568", and GetLuhn adds 2, giving "12345682". A
                // non-digit anywhere makes GetLuhn return "E" as the last character.
                return newNumber + GetLuhn(newNumber);
            }
        }

        /// <summary>
        /// Always removes apostrophes and asterisks. When fileName is true it also removes both
        /// slashes and the characters : ? " &lt; &gt; |, so no directory parts remain. Example:
        /// "C:\a*b" gives "C:\ab" as a path and "Cab" as a file name.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool fileName)
        {
            const bool yes = true;
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if (fileName == yes)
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
        /// Returns true if the directory exists. Otherwise, with createPath set, it asks in
        /// selectedLanguage whether to create the directory: answering No returns false at once,
        /// and a failed creation shows a message and returns false. With createPath false it shows
        /// a message and returns false. The codes "en", "no", "de" and "fi" have their own texts,
        /// and any other value falls to the last branch.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool ValidPath(string path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool createPath)
        {
            const bool yes = true;

            if (System.IO.Directory.Exists(path))
            {
                return true;
            }

            if (createPath == yes)
            {
                string createMessage;
                if (selectedLanguage == "en")
                {
                    createMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    createMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    createMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    createMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    createMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                }
                if (MessageBox.Show(this, createMessage, GetMessageTitle(createMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
                try
                {
                    // CreateDirectory also creates any missing parent directories.
                    System.IO.Directory.CreateDirectory(path);
                    return true;
                }
                catch (Exception ex)
                {
                    string createMessage2;
                    if (selectedLanguage == "en")
                    {
                        createMessage2 = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        createMessage2 = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        createMessage2 = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        createMessage2 = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        createMessage2 = "Kunde inte skapa katalogen.";
                    }

                    MessageBox.Show(createMessage2, GetMessageTitle(createMessage2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                string pathMessage;
                if (selectedLanguage == "en")
                {
                    pathMessage = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    pathMessage = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    pathMessage = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    pathMessage = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    pathMessage = "Sökvägen är ogiltig.";
                }
                MessageBox.Show(pathMessage, GetMessageTitle(pathMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
        }

        /// <summary>
        /// Creates the directory, with any missing parents, without asking the user, and turns
        /// every failure into false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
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
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Sorts the items of comboBox with the same insertion scheme as SortListView, comparing
        /// numerically where possible but never by date. The control is refilled with each item's
        /// ToString text, so item objects that are not strings are replaced by their text.
        /// Separator normalisation affects only the comparison; the stored text is the original.
        /// </summary>
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ascending)
        {
            const bool yes = true;
            string value1, value2;
            int 
                intA, intB, intC;
            bool tryDouble = true;
            bool tryDate = true;
            int countDouble = 0;
            int countDate = 0;
            int itemCounter;

            int intListSize = comboBox.Items.Count;
            if (intListSize < 1)
            {
                return;
            }

            string[] itemStore;
            const string @NullString = "%&";

            // creating array large enough to hold all the items
            itemStore = new string[intListSize];

            // Initialize array with items
            for (intA = 0; intA < intListSize; intA++)
            {
                itemStore[intA] = @NullString;
            }

            for (intA = 0; intA < intListSize; intA++)
            {
                for (intC = 0; intC < intListSize; intC++)
                {
                    if (ascending == yes)
                    {
                        value1 = comboBox.Items[intA].ToString();
                        value2 = itemStore[intC];
                    }
                    else
                    {
                        value1 = itemStore[intC];
                        value2 = comboBox.Items[intA].ToString();
                    }
                    string valueSpec = itemStore[intC];

                    if (tryDouble == yes)
                    {
                        try
                        {
                            if (this.strDecimal == ".")
                            {
                                value1 = value1.Replace(",", ".");
                                value2 = value2.Replace(",", ".");
                            }
                            if (this.strDecimal == ",")
                            {
                                value1 = value1.Replace(".", ",");
                                value2 = value2.Replace(".", ",");
                            }
                            if (intC == 0)
                                System.Convert.ToDouble(ascending ? value1 : value2);
                        }
                        catch (Exception ex)
                        {
                            countDouble = countDouble + 1;
                            if (countDouble > 2)
                            {
                                tryDouble = false;
                            }
                        }
                    }
                    if (tryDate == yes)
                    {
                        try
                        {
                            DateTime colDate = System.Convert.ToDateTime(value1);
                        }
                        catch (Exception ex)
                        {
                            countDate = countDate + 1;
                            if (countDate > 2)
                            {
                                tryDate = false;
                            }
                        }
                    }

                    // Determine whether the text of the item we are looking at
                    // should be inserted at this location.
                    if ((CompareStrings(value1, value2, tryDouble) < 0) && (valueSpec != @NullString))
                    {
                        // If so, then move all the items down one
                        // location in the item array.
                        intB = intListSize - 1;
                        // As in SortListView, the last slot is free while a row is being placed.
                        if (intB > intC)
                        {
                            do
                            {
                                itemStore[intB] = itemStore[intB - 1];
                                intB = intB - 1;
                            } while (intB > intC);
                        }

                        // insert the new item
                        itemStore[intC] = comboBox.Items[intA].ToString();

                        //  end search and go to next item
                        intC = intListSize + 1;
                    }
                    else if (valueSpec == @NullString)
                    {
                        // If a <null> flagged item is being read, store it to the current location.
                        itemStore[intC] = comboBox.Items[intA].ToString();
                        intC = intListSize + 1;
                    }
                }
            }
            // Clear the ComboBox control
            comboBox.Items.Clear();

            // Refill the ComboBox with sorted order of items
            for (itemCounter = 0; itemCounter < intListSize; itemCounter++)
            {
                comboBox.Items.Add(itemStore[itemCounter]);
            }
        }

        /// <summary>
        /// Counts the divider occurrences in the trimmed phrase and adds one, so empty fields count
        /// too: "a;b;;c" with ";" gives 4. Each character is compared on its own, so a divider
        /// longer than one character never matches and the result is 1. An empty phrase also gives
        /// 1.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            int wordCount;
            int phraseLength = phrase.Length;
            wordCount = 0;

            for (int i = 0; i < phraseLength; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    wordCount = wordCount + 1;
                }
            }

            return wordCount + 1;
        }

        /// <summary>
        /// Counts the words of the trimmed phrase as one more than its spaces, and an empty phrase
        /// gives 0. Every space counts, so "a  b" gives 3, an upper bound that GetWords(phrase)
        /// cuts back with Array.Resize.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }

            int wordCount;
            int phraseLength = phrase.Length;
            wordCount = 0;

            for (int i = 0; i < phraseLength; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    wordCount = wordCount + 1;
                }
            }

            return wordCount + 1;
        }

        /// <summary>
        /// Splits the trimmed phrase at each divider into CountWords(phrase, divider) trimmed
        /// fields and keeps empty ones. Example: "a; b;;c" gives "a", "b", "" and "c". An empty
        /// phrase gives one empty string.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            phrase = phrase.Trim();
            string[] words;
            int fLength, currentWord, start;
            short wordCount;

            wordCount = (short)CountWords(phrase, divider);

            if (wordCount == 0)
            {
                string[] retNull = new string[1];
                retNull[0] = "";
                return retNull;
            }

            words = new string[wordCount];

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = "";
            }

            fLength = -1;
            start = 0;
            currentWord = 0;

            // The current word's length is tracked in fLength, starting from -1.
            for (int i = 0; i < phrase.Length; i++)
            {
                fLength = fLength + 1;

                if (phrase.Substring(i, 1).Contains(divider))
                {
                    if (fLength >= 0)
                    {
                        // At a divider at position i, fLength equals i - start, the number of
                        // characters since the previous divider.
                        words[currentWord] = phrase.Substring(start, fLength);
                        words[currentWord] = words[currentWord].Trim();
                        currentWord = currentWord + 1;
                    }

                    if (currentWord == CountWords(phrase, divider))
                    {
                        return words;
                    }

                    start = i + 1;
                    fLength = -1;
                }
            }

            // The loop's last increment counted the final character, so fLength + 1 is the length
            // of the last field; a trailing divider leaves it empty.
            if (phrase.Length > 0)
            {
                // Like the earlier words, the last word is trimmed.
                words[currentWord] = phrase.Substring(start, fLength + 1).Trim();
            }

            return words;
        }

        //Separate at spaces
        private string[] GetWords(string phrase)
        {
            // Returns the space-separated words of the trimmed phrase and drops the empty entries
            // that repeated spaces would give: "a  b" gives "a" and "b". An empty phrase gives an
            // empty array.
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[]{ };
            }
            int fLength, start, currentWord;

            // Sized for the worst case of one entry per space plus one; Array.Resize below drops
            // the unused tail.
            string[] words = new string[CountWords(phrase)];

            fLength = 0;
            start = 0;
            currentWord = 0;

            // The scan can start at index 1 because the trimmed phrase cannot begin with a space.
            // fLength then counts the characters from start up to the current one.
            for (int i = 1; i < phrase.Length; i++)
            {
                fLength = fLength + 1;

                if (phrase.Substring(i, 1).Contains(" "))
                {
                    // A space directly after another space finds fLength 0 and adds no word.
                    if (fLength != 0)
                    {
                        words[currentWord] = phrase.Substring(start, fLength);
                        currentWord = currentWord + 1;
                    }

                    if (currentWord == CountWords(phrase))
                    {
                        return words;
                    }

                    start = i + 1;
                    fLength = -1;
                }
            }

            // fLength + 1 covers the last word up to the final character, which cannot be a space.
            words[currentWord] = phrase.Substring(start, fLength + 1);
            Array.Resize(ref words, currentWord + 1);

            return words;
        }

        /// <summary>
        /// Converts a stored number to the permissions a user has.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            // Only 0, 1 and 2 are mapped. Any other value shows an English error box and returns
            // UserAccess.None.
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
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return UserAccess.None;
            }
        }

        //Counts ";"
        private int CountServerStrings(string phrase)
        {
            // Counts the ";" characters in the trimmed phrase and adds one, empty fields included.
            // An empty phrase gives 1, although GetServerStringArray returns no entries for it.
            phrase = phrase.Trim();
            int wordCount;
            int phraseLength = phrase.Length;
            wordCount = 0;
            for (int i = 0; i < phraseLength; i++)
            {
                if (phrase.Substring(i, 1) == ";")
                {
                    wordCount = wordCount + 1;
                }
            }

            return wordCount + 1;
        }

        //Separate at ";"
        private string[] GetServerStringArray(string phrase)
        {
            // Splits the trimmed phrase at each ";" into trimmed entries and keeps empty ones: "a
            // ; b;;c" gives "a", "b", "" and "c", and "a;" gives "a" and "". A blank phrase gives
            // an empty array.
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[]{ };
            }
            int fLength, start, currentWord;

            string[] words = new string[CountServerStrings(phrase)];

            fLength = 0;
            start = 0;
            currentWord = 0;

            // Uses the same bookkeeping as GetWords(phrase), but empty entries between adjacent
            // separators are kept instead of skipped.
            for (int i = 1; i < phrase.Length; i++)
            {
                fLength = fLength + 1;

                if (phrase.Substring(i, 1).Contains(";"))
                {
                    if (fLength >= 0)
                    {
                        words[currentWord] = phrase.Substring(start, fLength);
                        words[currentWord] = words[currentWord].Trim();
                        currentWord = currentWord + 1;
                    }

                    if (currentWord == CountServerStrings(phrase))
                    {
                        return words;
                    }

                    start = i + 1;
                    fLength = -1;
                }
            }
            // The last entry runs from start to the end of the phrase.
            words[currentWord] = phrase.Substring(start, fLength + 1).Trim();

            return words;
        }
    }
}
