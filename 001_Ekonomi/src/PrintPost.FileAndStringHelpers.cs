/*
 * Holds helper routines for the PrintPost form: quick header checks on binary user and settings
 * files, saving file settings, file-name and path cleanup, Luhn check digits, building an OCR
 * reference, sorting ListView and ComboBox contents in place, pattern matching against ";"- or
 * "|"-separated lists, and splitting text into words or server entries. The two sort routines
 * share CompareStrings, which tries numeric, then date, then text ordering. CreateOCR relies on
 * GetLuhn for its final digit. Several helpers read form fields such as strDecimal,
 * selectedLanguage, mainDirectory and the ocr settings, so those must be set before these methods
 * are called.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.XPath;

#endregion

namespace Ekonomi
{
    public partial class PrintPost : Form
    {
        #region Funktioner

        /// <summary>
        /// Returns true only when the file opens and its first length-prefixed string, as read by
        /// BinaryReader.ReadString, is exactly "Users". A missing file, a locked file or a file too
        /// short to hold that string throws, and the catch turns the throw into false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadUsersTest(string fileName)
        {
            // Declared outside the try so the catch can still reach it; it stays null if the
            // FileStream constructor itself throws.
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                var reader = new BinaryReader(fs);

                if(reader.ReadString() != "Users")
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
            }
            catch(Exception)
            {
                // The Close is wrapped in its own try because fs is null when opening failed, and
                // calling Close on null would throw again out of the catch block.
                try
                {
                    fs.Close();
                }
                catch(Exception)
                {
                }

                return false;
            }

            return true;
        }
        /// <summary>
        /// Works like LoadUsersTest, but only the first eight characters of the header string must
        /// equal "Settings", so a header such as "Settings2" also passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettingsTest(string fileName)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                var reader = new BinaryReader(fs);

                // A header shorter than eight characters makes Substring throw
                // ArgumentOutOfRangeException, which lands in the catch below and returns false.
                if(reader.ReadString().Substring(0, 8) != "Settings")
                {
                    fs.Close();
                    return false;
                }

                fs.Close();
            }
            catch(Exception)
            {
                try
                {
                    fs.Close();
                }
                catch(Exception)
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
        /// Writes two length-prefixed strings to Ekonomi.bin in mainDirectory: the
        /// advanced-settings flag as "True" or "False", then fileNameFileSettings. FileMode.Create
        /// truncates any existing file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileSettings()
        {
            // The path is built by plain concatenation, so mainDirectory has to end with a
            // directory separator already.
            var fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);

            var writer = new BinaryWriter(fs);

            try
            {
                bool useAdvanced = useAdvancedFileSettings;

                // The flag is stored as its text form rather than as a binary bool, so a reader
                // has to call ReadString and parse the result.
                writer.Write(useAdvanced.ToString());
                writer.Write(fileNameFileSettings);
            }
            catch(Exception)
            {
                return false;
            }

            fs.Close();

            return true;
        }

        /// <summary>
        /// Appends extension after a single dot. Dots inside extension are stripped first, so
        /// ".pdf" and "pdf" give the same result. With removeOtherExtensions, the name is cut at
        /// its first dot before the new extension goes on. For example "report.old.txt" with "pdf"
        /// gives "report.pdf" when the flag is true and "report.old.txt.pdf" when it is false.
        /// </summary>
        private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {
            int index;

            // A null or empty name gives an empty string, not a bare extension such as ".pdf".
            if(string.IsNullOrEmpty(fileName))
                return "";

            if(string.IsNullOrEmpty(extension))
                return fileName;

            extension = extension.Replace(".", "");

            if(removeOtherExtensions)
            {
                index = 0;

                if(index <= fileName.Length - 1)
                {
                    // The cut is made at the first dot anywhere in the string, scanning from the
                    // left, and the loop stops there.
                    do
                    {
                        if(fileName.Substring(index, 1) == ".")
                        {
                            fileName = fileName.Substring(0, index);
                            break;
                        }

                        index = index + 1;
                    }
                    while(index <= fileName.Length - 1);
                }
            }

            return fileName + "." + extension;
        }

        /// <summary>
        /// Checks a number that already ends in its check digit. Hyphens and spaces are removed,
        /// then digits are weighted 1, 2, 1, 2 from the right. A product above 9 has 9 subtracted,
        /// which equals the sum of its two digits. The number passes when the total ends in 0. For
        /// example "18": 8×1=8 and 1×2=2 give 10, so it passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckLuhn(string strValue)
        {
            int i;
            short weight = 1;
            short sum = 0;
            short product = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for(i = strValue.Length; i >= 1; --i)
            {
                try
                {
                    // Any character other than a digit makes Convert.ToInt16 throw, and the whole
                    // check then returns false.
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch(Exception)
                {
                    return false;
                }

                if(product > 9)
                {
                    sum = (short)(sum + product - 9);
                }
                else
                {
                    sum = (short)(product + sum);
                }

                weight = (short)(weight + 1);

                // The weight only alternates between 1 and 2: when it reaches 3 it falls back to
                // 1.
                if(weight == 3)
                {
                    weight = 1;
                }
            }

            return Convert.ToString(sum).EndsWith("0");
        }

        /// <summary>
        /// Computes the check digit to append to strValue. The weights start at 2 because the
        /// appended digit will take the weight-1 position that CheckLuhn expects at the far right.
        /// For example "1": 1×2=2, the last digit of the sum is 2, the check digit is 10−2=8, and
        /// "18" passes CheckLuhn. A character that is not a digit gives "E" instead of a digit.
        /// </summary>
        private string GetLuhn(string strValue)
        {
            int i;
            short weight = 2;
            short sum = 0;
            short checkDigit;
            string lastDigit;

            short product = 0;

            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            for(i = strValue.Length; i >= 1; --i)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * weight);
                }
                catch(Exception)
                {
                    return "E";
                }

                if(product > 9)
                {
                    sum = (short)(sum + product - 9);
                }
                else
                {
                    sum = (short)(product + sum);
                }

                weight = (short)(weight + 1);

                if(weight == 3)
                {
                    weight = 1;
                }
            }

            // Only the last decimal digit of the sum matters, which is the sum modulo 10, taken
            // here from the sum's text.
            lastDigit = Convert.ToString(sum);

            lastDigit = lastDigit.Substring(lastDigit.Length - 1, 1);

            checkDigit = (short)(10 - Convert.ToInt16(lastDigit));

            // When the sum already ends in 0, 10−0 would give 10, so the check digit becomes 0 to
            // stay a single digit.
            if(checkDigit == 10)
            {
                checkDigit = 0;
            }

            return Convert.ToString(checkDigit);
        }

        /// <summary>
        /// Sorts the rows of listView on column indexColumn by insertion into a new array of
        /// placeholder rows. The list is then cleared and refilled from that array. Each source row
        /// is compared with the filled slots from the top. It goes into the first slot it sorts
        /// before, after the later slots are shifted down by one, or else into the first empty
        /// slot. Descending order comes from swapping value1 and value2, so the same "less than
        /// zero" test places rows in reverse.
        /// </summary>
        private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int itemIndex, slotIndex, addIndex;
            ListViewItem[] sortedItems;
            int itemCount = listView.Items.Count;

            if(itemCount >= 1)
            {
                string value1, value2, slotText;
                string emptyText;
                bool tryDouble, tryDate;
                int doubleFailures, dateFailures;
                int shiftIndex, newIndex, subIndex;

                // The column count is taken from the first row only, so every row is expected to
                // have at least indexColumn + 1 subitems.
                short subItemCount = (short)listView.Items[0].SubItems.Count;

                tryDouble = true;
                tryDate = true;

                // Built-in sorting is switched off first so the control keeps the order in which
                // the rows are added back.
                listView.Sorting = SortOrder.None;

                Cursor = Cursors.WaitCursor;
                // "%&" marks a slot that has not been filled yet. A real cell whose text is
                // exactly "%&" would be taken for an empty slot.
                emptyText = "%&";
                sortedItems = new ListViewItem[itemCount];

                for(newIndex = 0; newIndex <= itemCount - 1; ++newIndex)
                {
                    // The placeholder rows get subItemCount extra subitems on top of the one that
                    // holds Text, so they have one subitem more than the source rows;
                    // CloneListViewItem takes this into account.
                    sortedItems[newIndex] = new ListViewItem();
                    sortedItems[newIndex].Text = emptyText;

                    for(subIndex = 0; subIndex < subItemCount; ++subIndex)
                        sortedItems[newIndex].SubItems.Add(emptyText);
                }

                doubleFailures = 0;
                dateFailures = 0;

                for(itemIndex = 0; itemIndex <= itemCount - 1; ++itemIndex)
                {
                    for(slotIndex = 0; slotIndex <= itemCount - 1; ++slotIndex)
                    {
                        if(ascending)
                        {
                            value1 = listView.Items[itemIndex].SubItems[(int)indexColumn].Text;
                            value2 = sortedItems[slotIndex].SubItems[(int)indexColumn].Text;
                        }
                        else
                        {
                            value2 = listView.Items[itemIndex].SubItems[(int)indexColumn].Text;
                            value1 = sortedItems[slotIndex].SubItems[(int)indexColumn].Text;
                        }

                        slotText = sortedItems[slotIndex].SubItems[(int)indexColumn].Text;

                        // Numeric comparison stays on until more than two values fail to parse as
                        // numbers. The decimal separator is normalised to strDecimal first. The
                        // result only switches the comparison mode; the values being compared are
                        // the normalised value1 and value2.
                        if(tryDouble)
                        {
                            try
                            {
                                if(strDecimal == ".")
                                {
                                    value1 = value1.Replace(",", ".");
                                    value2 = value2.Replace(",", ".");
                                }

                                if(strDecimal == ",")
                                {
                                    value1 = value1.Replace(".", ",");
                                    value2 = value2.Replace(".", ",");
                                }

                                // The parse test runs only once per source row, at the first slot,
                                // so doubleFailures counts rows that are not numbers rather than
                                // single comparisons.
                                if(slotIndex == 0)
                                    Convert.ToDouble(ascending ? value1 : value2);
                            }
                            catch(Exception)
                            {
                                ++doubleFailures;

                                if(doubleFailures > 2)
                                    tryDouble = false;
                            }
                        }

                        // Date detection works the same way: after more than two source rows fail
                        // to parse as dates, CompareStrings stops trying dates for the rest of the
                        // sort.
                        if(tryDate && slotIndex == 0)
                        {
                            try
                            {
                                Convert.ToDateTime(ascending ? value1 : value2);
                            }
                            catch(Exception)
                            {
                                ++dateFailures;

                                if(dateFailures > 2)
                                    tryDate = false;
                            }
                        }

                        // The slotText check keeps a row from being compared against a
                        // placeholder, because "%&" could order either way against real text.
                        if(CompareStrings(value1, value2, tryDouble, tryDate) < 0 && slotText != emptyText)
                        {
                            // Shifting runs from the bottom up so each slot is copied before it is
                            // overwritten. The row in the last slot is dropped, but that slot is
                            // always still empty while rows remain to place.
                            shiftIndex = itemCount - 1;

                            while(shiftIndex > slotIndex)
                            {
                                CloneListViewItem(sortedItems[shiftIndex], sortedItems[shiftIndex - 1]);
                                shiftIndex = shiftIndex - 1;
                            }

                            // Slots hold copies of the text through CloneListViewItem rather than
                            // references, so the source rows stay intact until Items.Clear.
                            CloneListViewItem(sortedItems[slotIndex], listView.Items[itemIndex]);
                            break;
                        }
                        else
                            if(slotText == emptyText)
                            {
                                CloneListViewItem(sortedItems[slotIndex], listView.Items[itemIndex]);
                                break;
                            }
                    }
                }

                listView.Items.Clear();

                for(addIndex = 0; addIndex <= itemCount - 1; ++addIndex)
                    listView.Items.Add(sortedItems[addIndex]);

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the text of item2 into item1 in place. The loop stops at item1.SubItems.Count − 2
        /// because item1 is a placeholder row with one subitem more than the source rows, so the
        /// copy stays within the source's range. Any exception is swallowed, which leaves item1
        /// partly copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;

                for(int i = 0; i <= item1.SubItems.Count - 2; ++i)
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Compares two strings as numbers, then as dates, then as text. The result is negative,
        /// zero or positive. If a number parse fails, dates are tried next when tryDate is set,
        /// then text.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            if(tryDouble)
            {
                try
                {
                    double number1 = Convert.ToDouble(string1);
                    double number2 = Convert.ToDouble(string2);

                    if(number1 < number2)
                        return -1;

                    if(number1 > number2)
                        return 1;

                    return 0;
                }
                catch(Exception)
                {
                }
            }

            if(tryDate)
            {
                try
                {
                    DateTime date1 = Convert.ToDateTime(string1);
                    DateTime date2 = Convert.ToDateTime(string2);

                    if(date1 < date2)
                        return -1;

                    if(date1 > date2)
                        return 1;

                    return 0;
                }
                catch(Exception)
                {
                }
            }

            // string.Compare without options is culture-sensitive and case-sensitive. Its int
            // result is narrowed to short, and callers only test its sign.
            return (short)string.Compare(string1, string2);
        }

        /// <summary>
        /// Compares as numbers and then as text, with date comparison turned off; SortComboBox uses
        /// this form.
        /// </summary>
        private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return this.CompareStrings(string1, string2, tryDouble, false);
        }

        /// <summary>
        /// Returns true when strCheck, trimmed, matches any pattern in strSubStrings separated by
        /// ";" or "|". A pattern of only "%" matches anything. A pattern without "%" must equal
        /// strCheck. "%x%" matches when x occurs anywhere, "x%" when strCheck starts with x, and
        /// "%x" when it ends with x. For example "abc%;%xyz" matches "abcdef" by its prefix. All
        /// matching is case-sensitive. A blank pattern list or a blank strCheck returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            if(!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck = strCheck.Trim();

                string[] patterns;
                int patternIndex, position, countPosition, initIndex;
                int partIndex, start;

                int partCount = 1;
                countPosition = 0;

                // Counts the parts from the separators. The scan stops one character before the
                // end, so a separator in the last position does not add an empty part.
                if(0 <= strSubStrings.Length - 2)
                {
                    do
                    {
                        if(strSubStrings.Substring(countPosition, 1) == ";" || strSubStrings.Substring(countPosition, 1) == "|")
                            ++partCount;

                        ++countPosition;
                    }
                    while(countPosition <= strSubStrings.Length - 2);
                }

                patterns = new string[partCount];
                initIndex = 0;

                if(initIndex <= patterns.Length - 1)
                {
                    do
                    {
                        patterns[initIndex] = "";
                        ++initIndex;
                    }
                    while(initIndex <= patterns.Length - 1);
                }

                partIndex = 0;
                start = 0;
                // Two separators are appended so the final part is also followed by a separator
                // and gets stored by the loop below. The break stops once every counted slot is
                // filled.
                strSubStrings = strSubStrings + ";;";

                if(0 <= strSubStrings.Length - 2)
                {
                    for(position = 0; position <= strSubStrings.Length - 2; ++position)
                    {
                        if(strSubStrings.Substring(position, 1) == ";" || strSubStrings.Substring(position, 1) == "|")
                        {
                            patterns[partIndex] = strSubStrings.Substring(start, position - start).Trim();

                            start = position + 1;
                            ++partIndex;

                            if(partIndex == patterns.Length)
                                break;
                        }
                    }
                }

                for(patternIndex = 0; patternIndex <= patterns.Length - 1; ++patternIndex)
                {
                    if(patterns[patternIndex] == "%")
                        return true;
                    
                    // A pattern is tried only when its text without "%" is not empty and no longer
                    // than strCheck. This skips "%%" and any pattern that could never fit.
                    if(patterns[patternIndex].Replace("%", "").Length > 0 && patterns[patternIndex].Replace("%", "").Length <= strCheck.Length)
                    {
                        if(!patterns[patternIndex].Contains("%") && patterns[patternIndex] == strCheck)
                            return true;

                        if(patterns[patternIndex].Substring(patterns[patternIndex].Length - 1, 1) == "%" && patterns[patternIndex].Substring(0, 1) == "%")
                        {
                            // Both percent signs are stripped, and a plain containment test is
                            // used. For "%de%" against "abcdef", Contains("de") is true.
                            patterns[patternIndex] = patterns[patternIndex].Substring(1, patterns[patternIndex].Length - 2);

                            if(strCheck.Contains(patterns[patternIndex]) || strCheck == patterns[patternIndex])
                                return true;

                            continue;
                        }
                        
                        if(patterns[patternIndex].Substring(patterns[patternIndex].Length - 1, 1) == "%")
                        {
                            patterns[patternIndex] = patterns[patternIndex].Substring(0, patterns[patternIndex].Length - 1);

                            // This length test repeats the outer check, since only one "%" was
                            // removed, but it still guards the Substring below against a prefix
                            // longer than strCheck.
                            if(patterns[patternIndex].Length <= strCheck.Length)
                            {
                                string prefix = patterns[patternIndex];

                                if(strCheck.Substring(0, prefix.Length) == prefix)
                                    return true;
                            }

                            continue;
                        }
                        
                        if(patterns[patternIndex].Substring(0, 1) == "%")
                        {
                            patterns[patternIndex] = patterns[patternIndex].Substring(1, patterns[patternIndex].Length - 1);

                            if(patterns[patternIndex].Length <= strCheck.Length)
                            {
                                string suffix = patterns[patternIndex];

                                // The suffix is compared against the last suffix.Length
                                // characters. For "%def" against "abcdef" that is Substring(3, 3),
                                // "def".
                                if(strCheck.Substring(strCheck.Length - patterns[patternIndex].Length, suffix.Length) == suffix)
                                    return true;
                            }

                            continue;
                        }
                    }
                }

                return false;
            }
        
            return false;
        }
        
        /// <summary>
        /// Joins customer, bill and organisation numbers in the order set by their ocr order fields
        /// (1, 2, 3). It pads and trims the result to the minimum and maximum lengths, puts a
        /// length digit in the second-to-last place, then appends a Luhn check digit. When OCR is
        /// turned off the result is "0".
        /// </summary>
        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {            
            short fillLength;
            string strOCR;
          
            if(ocrUse == false)
              return "0";
              
            strOCR = "";

            // The fields are appended pass by pass. A field whose order is not 1, 2 or 3 is left
            // out. Fields that share an order value are appended in customer, bill, organisation
            // order.
            if(ocrCustomerNumberOrder == 1)
              strOCR = strOCR + customerNumber;
              
            if(ocrBillNumberOrder == 1)
              strOCR = strOCR + billNumber;
              
            if(ocrOrganisationNumberOrder == 1)
              strOCR = strOCR + organisationNumber;
              
            if(ocrCustomerNumberOrder == 2)
              strOCR = strOCR + customerNumber;
              
            if(ocrBillNumberOrder == 2)
              strOCR = strOCR + billNumber;
              
            if(ocrOrganisationNumberOrder == 2)
              strOCR = strOCR + organisationNumber;
              
            if(ocrCustomerNumberOrder == 3)
              strOCR = strOCR + customerNumber;
              
            if(ocrBillNumberOrder == 3)
              strOCR = strOCR + billNumber;
              
            if(ocrOrganisationNumberOrder == 3)
              strOCR = strOCR + organisationNumber;
              
            // Padding uses fillOcrNumber first, only as far as its length allows. Any shortfall
            // that remains is filled with zeros in the next step. For example "12345" with minimum
            // 8 and fill "9" becomes "123459", then "12345900".
            if(Convert.ToInt32(strOCR.Length) < minimumOcrNumber)
            {
              fillLength = (short)(minimumOcrNumber - Convert.ToInt32(strOCR.Length));
                        
              if(fillLength > Convert.ToInt32(fillOcrNumber.Length))
                fillLength = (short)Convert.ToInt32(fillOcrNumber.Length);
                
              strOCR = strOCR + fillOcrNumber.Substring(0, (int)fillLength);
            }
                    
            if(Convert.ToInt32(strOCR.Length) < minimumOcrNumber)
            {
              string zeros = "0000000000000000000000000000000000000000";

              // The zero string has 40 characters, so this Substring relies on the remaining
              // shortfall being no more than 40.
              strOCR = strOCR + zeros.Substring(0, (int)(minimumOcrNumber - Convert.ToInt32(strOCR.Length)));
            }
            
            fillLength = (short)maximumOcrNumber;
                          
            if(Convert.ToInt32(strOCR.Length) > fillLength)
              strOCR = strOCR.Substring(0, (int)fillLength);
           
            string lengthDigit;

            // The length is measured before the last two characters are replaced by one length
            // digit and one check digit. That leaves the total unchanged, so the digit describes
            // the final length. For a two-digit length such as 12, the digit is the second
            // character, "2".
            lengthDigit = Convert.ToString(strOCR.Length);
            
            if(Convert.ToInt32(lengthDigit.Length) > Convert.ToInt32("1"))
              lengthDigit = lengthDigit.Substring(1, 1);
              
            strOCR = strOCR.Substring(0, (int)(strOCR.Length - 2));
            strOCR = strOCR + lengthDigit;
            
            // Continuing the example: "12345900" has length 8, becomes "1234598", and GetLuhn
            // gives 9, so the final number is "12345989".
            return strOCR + GetLuhn(strOCR);
        }        
        
        /// <summary>
        /// Always removes apostrophes and asterisks. When fileName is true it also removes the
        /// drive colon, both slash characters and the other characters Windows forbids in a name.
        /// The result can then serve as a single file-name component, but as a path it loses its
        /// folder structure.
        /// </summary>
        private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {
            path = path.Replace("'", "");
            path = path.Replace("*", "");

            if(fileName)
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
        /// Returns true when the directory exists. Otherwise, if createPath is set, it asks in the
        /// selected language whether to create the directory. True is returned only when the user
        /// agrees and creation succeeds. Without createPath, a message saying the path is invalid
        /// is shown and false is returned. Any language code not listed falls back to the Swedish
        /// text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {
            if(Directory.Exists(path))
                return true;

            string invalidMessage, failedMessage, question;
            
            if(createPath)
            {
                if(selectedLanguage == "en")
                  question = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
                else
                if(selectedLanguage == "no")
                  question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                else
                if(selectedLanguage == "de")
                  question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                else
                if(selectedLanguage == "fi")
                  question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                else
                  question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                
                // Passing this as owner makes the question modal to the form. Answering No returns
                // false without showing any further message.
                if(MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;

                try
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(path);
                    
                    return true;
                }
                catch(Exception)
                {
                    if(selectedLanguage == "en")
                      failedMessage = "Could not create directory.";
                    else
                    if(selectedLanguage == "no")
                      failedMessage = "Kunne ikke opprette mappen.";
                    else
                    if(selectedLanguage == "de")
                      failedMessage = "Kunne ikke oprette mappe.";
                    else
                    if(selectedLanguage == "fi")
                      failedMessage = "Hakemistoa ei voitu luoda.";
                    else
                      failedMessage = "Kunde inte skapa katalogen.";
                      
                    MessageBox.Show(failedMessage, GetMessageTitle(failedMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    
                    return false;
                }
            }

            if(selectedLanguage == "en")
              invalidMessage = "The path is invalid.";
            else
            if(selectedLanguage == "no")
              invalidMessage = "Filbanen er ugyldig.";
            else
            if(selectedLanguage == "de")
              invalidMessage = "Filstien er ugyldig.";
            else
            if(selectedLanguage == "fi")
              invalidMessage = "Hakemistoa ei voitu luoda.";            
            else
              invalidMessage = "Sökvägen är ogiltig.";

            MessageBox.Show(invalidMessage, GetMessageTitle(invalidMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            return false;
        }

        /// <summary>
        /// Same outcome as ValidPath with creation, but without any dialogs. Failures such as an
        /// invalid path or missing rights return false instead of throwing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CreatePath(string path)
        {
            if(Directory.Exists(path))
                return true;

            try
            {
                Directory.CreateDirectory(path);

                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sorts the combo box entries by the same placeholder-slot insertion as SortListView, but
        /// on the ToString text of each entry. The list is refilled with those strings, so the
        /// original objects are replaced by their text.
        /// </summary>
        private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {
            int slotIndex;
            short itemCount;

            itemCount = (short)comboBox.Items.Count;
            
            if(itemCount >= 1)
            {
                string value1;
                string[] sortedItems;

                int itemIndex, shiftIndex, addIndex;
                string slotValue;
                int initIndex;
                bool tryDouble = true;
                int dateFailures, doubleFailures;
                string emptyText;
                bool tryDate = true;
        
                // "%&" marks an empty slot here as well, so an entry whose text is exactly "%&"
                // would be treated as empty.
                emptyText = "%&";
                sortedItems = new string[itemCount];

                for(initIndex = 0; initIndex <= itemCount - 1; ++initIndex)
                    sortedItems[initIndex] = emptyText;
                    
                doubleFailures = 0;
                dateFailures = 0;

                for(itemIndex = 0; itemIndex <= itemCount - 1; ++itemIndex)
                {
                    for(slotIndex = 0; slotIndex <= itemCount - 1; ++slotIndex)
                    {
                        string slotText, value2;

                        if(ascending)
                        {
                            value1 = comboBox.Items[itemIndex].ToString();
                            slotValue = sortedItems[slotIndex];
                            value2 = slotValue;
                        }
                        else
                        {
                            value2 = comboBox.Items[itemIndex].ToString();
                            slotValue = sortedItems[slotIndex];
                            value1 = slotValue;
                        }
                        
                        slotText = slotValue;
                        
                        if(tryDouble)
                        {
                            try
                            {
                                if(strDecimal == ".")
                                {
                                    value1 = value1.Replace(",", ".");
                                    value2 = value2.Replace(",", ".");
                                }
                                    
                                if(strDecimal == ",")
                                {
                                    value1 = value1.Replace(".", ",");
                                    value2 = value2.Replace(".", ",");
                                }
                                
                                // As in SortListView, only the first slot of each entry is parsed,
                                // so more than two entries that are not numbers turn numeric
                                // comparison off for the rest of the sort.
                                if(slotIndex == 0)
                                    Convert.ToDouble(ascending ? value1 : value2);
                            }
                            catch(Exception)
                            {
                                ++doubleFailures;
                                
                                if(doubleFailures > 2)
                                    tryDouble = false;
                            }                     
                        }

                        if(tryDate)
                        {
                            try
                            {
                                Convert.ToDateTime(value1);
                            }
                            catch(Exception)
                            {
                                ++dateFailures;
                                
                                if(dateFailures > 2)
                                    tryDate = false;
                            }                     
                        }
                        
                        // The two-argument overload compares numbers and then text; the date
                        // result gathered above does not affect the order.
                        if(CompareStrings(value1, value2, tryDouble) < 0 && slotText != emptyText)
                        {
                            shiftIndex = itemCount - 1;

                            while(shiftIndex > slotIndex)
                            {
                                // The slots hold plain strings, so shifting moves references
                                // instead of cloning, working from the bottom up as in
                                // SortListView.
                                sortedItems[shiftIndex] = sortedItems[shiftIndex - 1];
                                shiftIndex = shiftIndex - 1;
                            }

                            sortedItems[slotIndex] = comboBox.Items[itemIndex].ToString();
                            break;
                        }
                        else
                            if(slotText == emptyText)
                            {
                                sortedItems[slotIndex] = comboBox.Items[itemIndex].ToString();
                                break;
                            }
                    }
                }

                comboBox.Items.Clear();
                
                for(addIndex = 0; addIndex <= itemCount - 1; ++addIndex)
                    comboBox.Items.Add(sortedItems[addIndex]);
            }
        }
        
        /// <summary>
        /// Counts the occurrences of a single-character divider in the trimmed phrase and adds one.
        /// An empty phrase therefore counts as one word, and "a,,b" counts as three.
        /// </summary>
        private int CountWords(string phrase, string divider)
        {
            phrase = phrase.Trim();

            int i;
            int count;
            
            count = 0;
            
            for(i = 0; i <= phrase.Length - 1; ++i)
            {
                if(phrase.Substring(i, 1) == divider) 
                    ++count;
            }
            
            return count + 1;
        }

        /// <summary>
        /// Counts spaces in the trimmed phrase plus one, so each run of spaces adds to the count.
        /// "a  b" gives 3, which is an upper bound on the real word count. An empty or blank phrase
        /// gives 0.
        /// </summary>
        private int CountWords(string phrase)
        {
            phrase = phrase.Trim();

            if(phrase == "")
                return 0;

            int i;
            int count;
            
            count = 0;
            
            for(i = 0; i <= phrase.Length - 1; ++i)
            {
                if(phrase.Substring(i, 1) == " ") 
                    ++count;
            }
            
            return count + 1;
        }

        /// <summary>
        /// Splits on a single-character divider and trims each part.
        /// </summary>
        private string[] GetWords(string phrase, string divider)
        {
            // Trimming first means separators at the ends still count, but surrounding spaces do
            // not. For example " a,b " splits as "a" and "b".
            phrase = phrase.Trim();

            int position, length = -1;
            int start = 0, wordIndex = 0;

            short wordCount = (short)CountWords(phrase, divider);
            
            if(wordCount == 0)
            {
                string[] emptyWords = new string[1];
                emptyWords[0] = ""; 
                
                return emptyWords;
            }
                
            string[] words = new string[(int)wordCount];
            
            for(int initIndex = 0; initIndex <= words.Length - 1; ++initIndex)
                words[initIndex] = "";
            
            for(position = 0; position <= phrase.Length - 1; ++position)
            {
                // length counts the characters since start; it is reset to −1 at a divider so the
                // next increment makes it 0 at the first character after it.
                ++length;
                
                if(phrase.Substring(position, 1).Contains(divider) == true)
                {
                    if(length >= 0)
                    {
                        // Empty parts are kept. For example "a,,b" gives "a", "", "b", matching
                        // the count from CountWords.
                        words[wordIndex] = phrase.Substring(start, length);
                        words[wordIndex] = words[wordIndex].Trim();
                        
                        ++wordIndex;
                    }
                            
                    if(wordIndex == CountWords(phrase, divider))
                        return words;
                    
                    start = position + 1;
                    length = -1;
                }
            }
            
            // The remainder after the last divider becomes the final word; this one is
            // trimmed too.
            if(phrase.Length > 0)
              words[wordIndex] = phrase.Substring(start, length + 1).Trim();
            
            return words;            
        }

        /// <summary>
        /// Splits on spaces. Runs of spaces give no extra entries: the length check skips them, and
        /// the array is cut to the words stored.
        /// </summary>
        private string[] GetWords(string phrase)
        {
            phrase = phrase.Trim();

            if(phrase == "")
                return new string[0];
            
            int position, length;
            int start, wordIndex;
            string[] words = new string[CountWords(phrase)];

            length = 0;
            start = 0;
            wordIndex = 0;

            // The scan starts at position 1 because trimming guarantees the first character is not
            // a space. length starts at 0 to count that first character.
            for(position = 1; position <= phrase.Length - 1; ++position)
            {
                ++length;
                
                if(phrase.Substring(position, 1).Contains(" ") == true)
                {
                    // A space right after another space finds length 0 and stores nothing, which
                    // is how runs of spaces are skipped. For example "a  b" stores "a", skips the
                    // second space, and ends with "b".
                    if(length != 0)
                    {
                        words[wordIndex] = phrase.Substring(start, length);
                        ++wordIndex;    
                    }
                        
                    if(wordIndex == CountWords(phrase))
                        return words;

                    start = position + 1;
                    length = -1;
                }
            }

            // The text after the last space becomes the final word, for example "cd" in "ab cd".
            words[wordIndex] = phrase.Substring(start, length + 1);
            // The array was sized by the space count, so it is cut to the words actually stored,
            // wordIndex + 1.
            Array.Resize(ref words, wordIndex + 1);
            
            return words;            
        }
        
        /// <summary>
        /// Maps stored numbers 0, 1 and 2 to None, Limited and Full. Any other value shows an
        /// English error box and falls back to None, the lowest access.
        /// </summary>
        private UserAccess ConvertToUserAccess(short i)
        {
            if(i == 0)
                return UserAccess.None;
            else
            if(i == 1)
                return UserAccess.Limited;
            else
            if(i == 2)
                return UserAccess.Full;
            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return UserAccess.None;
            }
        }
        
        /// <summary>
        /// Counts ";" separators in the trimmed phrase plus one, which is the number of entries
        /// GetServerStringArray stores.
        /// </summary>
        private int CountServerStrings(string phrase)
        {
            phrase = phrase.Trim();

            int i;
            int count;
            
            count = 0;
            
            for(i = 0; i <= phrase.Length - 1; ++i)
            {
                if(phrase.Substring(i, 1) == ";") 
                    ++count;
            }
            
            return count + 1;
        }
        
        /// <summary>
        /// Splits a ";"-separated list of servers. Every entry, the last one too, is trimmed.
        /// </summary>
        private string[] GetServerStringArray(string phrase)
        {
            phrase = phrase.Trim();

            if(phrase.Trim() == "")
                return new string[0];
            
            int position, length;
            int start, serverIndex;
            string[] servers = new string[CountServerStrings(phrase)];

            length = 0;
            start = 0;
            serverIndex = 0;

            // As in GetWords, position 0 is never tested as a separator; a first character of ";"
            // stays part of the first entry.
            for(position = 1; position <= phrase.Length - 1; ++position)
            {
                ++length;
                
                if(phrase.Substring(position, 1).Contains(";") == true)
                {
                    // length is never negative here, so each ";" stores an entry. Consecutive
                    // separators give an empty entry, for example "a;;b" gives "a", "", "b".
                    if(length >= 0)
                    {
                        servers[serverIndex] = phrase.Substring(start, length);
                        servers[serverIndex] = servers[serverIndex].Trim();
                        
                        ++serverIndex;
                    }
                        
                    if(serverIndex == CountServerStrings(phrase))
                        return servers;

                    start = position + 1;
                    length = -1;
                }
            }
            
            // The text after the last ";" fills the final slot. This is an empty string when the
            // phrase ends in ";".
            servers[serverIndex] = phrase.Substring(start, length + 1).Trim();
            
            return servers;            
        }
        
#endregion
    }
}
