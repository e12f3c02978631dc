using System;
using System.IO;

using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillException : Form
    {
        // Test if file is a users database
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadUsersTest(string fileName)
        {

            // Locals
            FileStream fileStream = null;

            //
            // Main entry

            try
            {
                // Open the user database file
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                // BinaryReader.ReadString reads a length-prefixed string, so this matches the
                // first value written by BinaryWriter.Write(string). The file counts as a users
                // database only when that first string is exactly "Users".
                switch (new BinaryReader(fileStream).ReadString())
                {
                    case "Users":
                        {
                            // Close
                            fileStream.Close();

                            // Go back
                            return true;
                        }
                    default:
                        {
                            // Close
                            fileStream.Close();

                            // Go back
                            return false;
                        }
                } // End switch
            }
            catch (Exception)
            {
                // Error opening or reading users database file

                // Clean up
                try
                {
                    // fileStream is still null when the constructor threw. The inner catch absorbs
                    // that, so any open or read failure just returns false.
                    fileStream.Close();
                }
                catch (Exception) { }

                // Go back
                return false;
            }
        } // End LoadUsersTest

        // Test if the file is a settings file
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadSettingsTest(string fileName)
        {

            // Locals
            FileStream fileStream = null;

            //
            // Main entry

            try
            {
                // Open the settings file
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                // Only the first 8 characters are compared, so any first string that begins with
                // "Settings" is accepted. A first string shorter than 8 characters throws in
                // Substring and ends up returning false.
                switch (new BinaryReader(fileStream).ReadString().Substring(0, 8))
                {
                    case "Settings":
                        {
                            // Close
                            fileStream.Close();

                            // Go back
                            return true;
                        }
                    default:
                        {
                            // Close
                            fileStream.Close();

                            // Go back
                            return false;
                        }
                } // End switch
            }
            catch (Exception)
            {
                // Error opening or reading settings file

                // Clean up
                try
                {
                    fileStream.Close();
                }
                catch (Exception) { }

                // Go back
                return false;
            }

        } // End LoadSettingsTest

        /// <summary>
        /// Always reports success and reads nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadFileSettings()
        {
            return true;
        } // End LoadFileSettings

        // Save file settings
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveFileSettings()
        {

            // Locals
            FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
            // The write order below is the on-disk format: a "True"/"False" string first, then the
            // settings file name. Any reader of Ekonomi.bin must read the values in this same
            // order.
            BinaryWriter binWriter;

            //
            // Main entry
            //

            // Create a writer
            binWriter = new BinaryWriter(fileStream);

            // FileMode.Create truncates an existing Ekonomi.bin before anything is written, so a
            // failure here leaves a partial or empty file.
            try
            {
                // Save the 'UseAdvancedFileSettings' field
                binWriter.Write(useAdvancedFileSettings.ToString());

                // Save the 'SettingsFile' field
                binWriter.Write(fileNameFileSettings);
            }
            catch (Exception)
            {
                // Error saving file

                // Go back
                return false;
            } // End try

            // Close
            fileStream.Close();

            // No exception encountered
            return true;

        } // End SaveFileSettings

        /// <summary>
        /// Appends extension after a dot. When removeOtherExtensions is true, everything from the
        /// first dot onward is cut first, e.g. "a.b.txt" with "pdf" gives "a.pdf". The first dot
        /// anywhere in the string is used, including one in a folder name.
        /// </summary>
        string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
        {

            // Locals
            bool doRemoveOtherExtensions = true;
            int index;

            //
            // Main entry
            //

            // Check if we got a filename
            // if we didnt go back with empty string
            if (string.IsNullOrEmpty(fileName))
            {
                // A null or empty name gives "" even when an extension is supplied.
                return "";
            } // End If

            // Check for a zero length extension.
            if (string.IsNullOrEmpty(extension))
            {
                // Go back with the file name unchanged.
                return fileName;
            } // End If

            // Clean up the optional leading '.'
            extension = extension.Replace(".", "");

            // Should we remove other extensions?
            if (removeOtherExtensions == doRemoveOtherExtensions)
            {
                // Look for the first '.'
                index = 0;
                // A name that starts with a dot is cut to "", so ".x" with "pdf" gives ".pdf".
                if (index < fileName.Length)
                {
                    do
                    {

                        if (fileName.Substring(index, 1) == ".")
                        {
                            // Trim off the old extension
                            fileName = fileName.Substring(0, index);
                            break;
                        } // End If

                        index = index + 1;
                    } while (index < fileName.Length);
                } // End If
            } // End If

            // Add the new extension
            return fileName + "." + extension;

        } // End SetFileNameExtension

        // Verify that the left-to-right string returns zero on the
        // modulo 10 (Luhn algorithm).
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckLuhn(string strValue)
        {

            // Locals
            bool doSumIsInvalid = true;
            // The rightmost digit gets weight 1 because it is the check digit itself. Weights then
            // alternate 2, 1, 2 moving left.
            short strWeight = 1;
            short longLength;

            // Sum of all digit's Luhn weight.
            short intLuhnSum = 0;

            // index variable of For loop and index to 'strValue'.
            int intIndex;

            // Weights for each digit.
            short intLuhnweight = 0;

            // Strip out any extraneous dashes and blank spaces.
            strValue = strValue.Replace("-", "");
            // Every dot in extension was removed above, not only a leading one, so ".tar.gz"
            // becomes "targz".
            strValue = strValue.Replace(" ", "");

            //Prepare to walk the weighted values from right to left.
            longLength = (short)strValue.Length;

            // Loop from right to left using descending step.
            for (intIndex = longLength; intIndex >= 1; intIndex += -1)
            {
                //Get value of current digit.
                try
                {
                    // Any character other than a digit, dash or space makes Convert.ToInt16 throw,
                    // and the whole check returns false.
                    intLuhnweight = (short)(System.Convert.ToInt16(strValue.Substring(intIndex - 1, 1)) * strWeight);
                }
                catch (Exception)
                {

                    // Error in value
                    return false;
                } // End try


                // if digit's Luhn weight is 10 or greater then
                // add 10's digit to 1's digit (subtract 9).
                if (intLuhnweight > 9)
                {
                    // A doubled digit is at most 18. Subtracting 9 equals adding its two digits,
                    // e.g. 7*2=14 adds 1+4=5.
                    intLuhnSum = (short)((intLuhnSum + intLuhnweight) - 9);
                }
                else
                {
                    intLuhnSum = (short)(intLuhnweight + intLuhnSum);
                } // End if

                // Wrap strWeight between 1 and 2.
                strWeight = (short)((strWeight == 2) ? 1 : 2);
            } // End For

            //
            // Test intLuhnSum for a Zero mod 10 sum.
            //

            // Convert intLuhnSum to String and get the "1s" digit.
            // If it's zero then it is a valid Luhn number.

            return (System.Convert.ToString(intLuhnSum).EndsWith("0") == doSumIsInvalid);

        } // End CheckLuhn

        /// <summary>
        /// Returns the single Luhn check digit to append to strValue, or "E" when a character is
        /// not a digit. The rightmost given digit gets weight 2 because the check digit will sit to
        /// its right. Example: "12" gives 2*2=4 plus 1*1=1, sum 5, result "5"; CheckLuhn("125")
        /// then sums 5+4+1=10 and passes.
        /// </summary>
        string GetLuhn(string strValue)
        {

            // Locals
            short intLength;

            // Sum of all digit's Luhn weight.
            short intLuhnSum = 0;
            short intWeight;
            short intTens;
            int strIndex;

            // Weight of the current digit, alternating between 2 and 1.
            short digitWeight = 2;

            // Weights for each digit.
            short intLuhnweight = 0;

            // Strip out any extraneous dashes and blank spaces.
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            //Prepare to walk the weighted values from right to left.
            intLength = (short)strValue.Length;

            // Loop from right to left.
            for (strIndex = intLength; strIndex >= 1; strIndex += -1)
            {
                // Get value of current digit.
                try
                {
                    intLuhnweight = (short)(System.Convert.ToInt16(strValue.Substring(strIndex - 1, 1)) * digitWeight);
                }
                catch (Exception)
                {
                    // Error in value
                    return "E";
                } // End try

                // if digit's Luhn weight is 10 or greater then
                // add 10's digit to 1's digit (subtract 9).
                if (intLuhnweight > 9)
                {
                    intLuhnSum = (short)((intLuhnSum + intLuhnweight) - 9);
                }
                else
                {
                    intLuhnSum = (short)(intLuhnweight + intLuhnSum);
                } // End if

                // Wrap digitWeight between 2 and 1.
                digitWeight = (short)((digitWeight == 2) ? 1 : 2);
            } // End For

            //
            // Find out what to add to the sum to get the total dividable on 10.
            //

            // Convert intLuhnSum to String and get the "1s" digit.
            string strSum = System.Convert.ToString(intLuhnSum);
            // Only the ones digit of the sum matters. For example, a sum of 34 gives 4, and
            // 10-4=6.
            string strLastDigit = strSum.Substring(strSum.Length - 1, 1);
            intWeight = (short)(10 - System.Convert.ToInt16(strLastDigit));

            short intWeightReplace;
            // A sum already divisible by 10 gives 10-0=10. That is mapped to 0 so the result is
            // always one character from "0" to "9". An empty input sums to 0 and yields "0".
            if (intWeight != 10)
            {
                intWeightReplace = intWeight;
            }
            else
            {
                intWeightReplace = 0;
            }
            intTens = intWeightReplace;

            return System.Convert.ToString(intTens);
        } // End GetLuhn

        /// <summary>
        /// Insertion sort of listView rows by the text in column indexColumn. Rows are placed one
        /// by one into placeholder copies in item2, then the list is rebuilt from those copies. It
        /// runs in O(n²) comparisons.
        /// </summary>
        void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {

            // Locals
            bool doAscending = true;
            int index1;
            ListViewItem[] item2;
            int index2;
            int itemCount = listView.Items.Count;
            string str1;
            string str2;
            int listViewSubItemCount;
            int indexLastString;
            int indexString;
            int doubleErrorCounter = 0;
            int dateTimeErrorCount = 0;
            bool tryDouble = true;
            bool tryDateTime = true;
            string strLastDate;

            // Check if there is any items to sort
            if (itemCount >= 1)
            {

                // The column count is taken from the first row only, so the placeholders have the
                // shape of that row.
                listViewSubItemCount = listView.Items[0].SubItems.Count;
                double doubleCheck;
                System.DateTime dateTimeCheck;

                listView.Sorting = SortOrder.None;
                this.Cursor = Cursors.WaitCursor;

                // "%&" marks a placeholder slot that has not been filled yet. The first such slot
                // met in the inner loop is where the current row is appended.
                strLastDate = "%&";

                // Create a new ListViewItem
                item2 = new ListViewItem[itemCount];
                for (indexString = 0; indexString < itemCount; indexString++)
                {
                    item2[indexString] = new ListViewItem();
                    item2[indexString].Text = strLastDate;
                    // Adds listViewSubItemCount extra subitems after the one ListViewItem already
                    // holds for Text.
                    for (indexLastString = listViewSubItemCount; indexLastString > 0; indexLastString--)
                    {
                        item2[indexString].SubItems.Add(strLastDate);
                    } // End For
                } // End For

                // Sort
                doubleErrorCounter = 0;
                dateTimeErrorCount = 0;
                for (index2 = 0; index2 < itemCount; index2++)
                {
                    for (index1 = 0; index1 < itemCount; index1++)
                    {
                        // For descending order the operands are swapped, so the same "less than"
                        // test places larger values first.
                        if (ascending == doAscending)
                        {
                            // Get the strings to sort
                            str1 = listView.Items[index2].SubItems[indexColumn].Text;
                            str2 = item2[index1].SubItems[indexColumn].Text;
                        }
                        else
                        {
                            str2 = listView.Items[index2].SubItems[indexColumn].Text;
                            str1 = item2[index1].SubItems[indexColumn].Text;
                        } // End If

                        // Tells whether slot index1 is still an unfilled placeholder.
                        strLastDate = item2[index1].SubItems[indexColumn].Text;

                        //
                        if (tryDouble == doAscending)
                        {
                            // This conversion is only a probe. After more than two failures (the
                            // third), number comparison is switched off for the rest of the sort,
                            // so mixed columns fall back to dates or text.
                            try
                            {
                                // The separator is normalised to strDecimal in str1 and str2, which
                                // CompareStrings receives below.
                                if (strDecimal == ".")
                                {
                                    str1 = str1.Replace(",", ".");
                                    str2 = str2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    str1 = str1.Replace(".", ",");
                                    str2 = str2.Replace(".", ",");
                                } // End If

                                if (index1 == 0)
                                    System.Convert.ToDouble(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                doubleErrorCounter = doubleErrorCounter + 1;
                                // The counter is not reset per row, so three failures anywhere in
                                // the column disable the number mode.
                                tryDouble = (doubleErrorCounter <= 2) ? tryDouble : false;
                            } // End try
                        } // End If

                        //
                        if (tryDateTime == doAscending && index1 == 0)
                        {
                            try
                            {
                                dateTimeCheck = System.Convert.ToDateTime(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                dateTimeErrorCount = dateTimeErrorCount + 1;
                                // The date mode uses the same rule: the third failure disables it.
                                tryDateTime = (dateTimeErrorCount <= 2) ? tryDateTime : false;
                            } // End try
                        } // End If

                        //
                        if (CompareStrings(str1, str2, tryDouble, tryDateTime) < 0 && strLastDate != "%&")
                        {
                            // Insert the item
                            for (indexString = itemCount - 1; indexString > index1; indexString += -1)
                            {
                                // Shifts the filled slots one place toward the end to open slot
                                // index1. The last slot is overwritten, and it is always still a
                                // placeholder because fewer than itemCount rows have been placed.
                                CloneListViewItem(item2[indexString], item2[indexString - 1]);
                            } // End For

                            // Setting index1 past itemCount ends the inner loop, since C# has no
                            // labelled break here.
                            CloneListViewItem(item2[index1], listView.Items[index2]);
                            // break exit for
                            index1 = itemCount + 1;
                        }
                        else if (strLastDate == "%&")
                        {
                            // Join the item to the end of the list
                            CloneListViewItem(item2[index1], listView.Items[index2]);
                            // cannot break exit for
                            index1 = itemCount + 1;
                        } // End If
                    } // End For
                } // End For

                // Clear the list and add the sorted items
                listView.Items.Clear();
                // The rebuilt list holds new ListViewItem objects with copied text. Tags, images
                // and other item properties are not carried over.
                for (indexString = 0; indexString < itemCount; indexString++)
                {
                    listView.Items.Add(item2[indexString]);
                } // End For

                // The wait cursor is only restored on this path; with no rows it was never set.
                this.Cursor = Cursors.Default;
            } // End if

        } // End SortListView

        /// <summary>
        /// Copies the text of item2 into item1. SubItems[0] is the item Text, and the loop stops
        /// one short of item1's subitem count. Any exception, such as item2 having fewer subitems,
        /// is swallowed and leaves item1 partly copied.
        /// </summary>
        private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
        {
            try
            {
                item1.Text = item2.Text;
                for (int i = 0; i < item1.SubItems.Count - 1; i++)
                {
                    item1.SubItems[i].Text = item2.SubItems[i].Text;
                } // End For
            }
            catch (Exception)
            {

            } // End Try
        } // End CloneListViewItem

        /// <summary>
        /// Returns -1, 0 or 1 for numbers and dates, or the sign result of string.Compare. Numbers
        /// take priority over dates.
        /// </summary>
        short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
        {
            // Compare as numbers if 'tryDouble' is True, else as dates if 'tryDate' is True, else as strings
            bool doTryDouble = true;

            if (tryDouble == doTryDouble)
            {
                try
                {
                    double double1 = System.Convert.ToDouble(string1);
                    double double2 = System.Convert.ToDouble(string2);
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
                    } // End If
                }
                catch (Exception)
                {
                } // End Try
            } // End If

            if (tryDate == doTryDouble)
            {
                try
                {
                    System.DateTime dateTime1 = System.Convert.ToDateTime(string1);
                    System.DateTime dateTime2 = System.Convert.ToDateTime(string2);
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
                    } // End If
                }
                catch (Exception)
                {
                    // Do nothing
                } // End Try
            } // End If

            // Compare them as strings
            return (short) string.Compare(string1, string2);

        } // End CompareStrings

        /// <summary>
        /// Number-or-text comparison; dates are never tried.
        /// </summary>
        short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
        {
            return CompareStrings(string1, string2, tryDouble, false);
        } // End CompareStrings

        /// <summary>
        /// Returns true when strCheck matches any pattern in strSubStrings. Patterns are separated
        /// by ';' or '|' and may have '%' as a wildcard at the start, at the end, or both. For
        /// example, with strCheck "abc", "ab%", "%bc" and "%b%" all match, and a lone "%" matches
        /// anything. Matching is case-sensitive, and an empty or all-blank argument gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {

            // Locals
            string[] strArr;
            int strArrIndex;
            int strSubStringsIndex;
            int charIndex;
            short index;
            short index2;

            // One more pattern than separators. The counting loop below stops before the last
            // character, so a separator in the final position is not counted.
            short numberOfStr = 1;

            //
            // Main entry
            //

            if (!string.IsNullOrEmpty((strSubStrings.Trim())) && !string.IsNullOrEmpty(strCheck.Trim()))
            {

                strCheck = strCheck.Trim();

                // Count the sub strings
                strSubStringsIndex = 0;
                // strSubStrings is not trimmed here, so leading or trailing blanks still count as
                // characters.
                if (strSubStringsIndex < strSubStrings.Length - 1)
                {
                    do
                    {
                        if (strSubStrings.Substring(strSubStringsIndex, 1) == ";" || strSubStrings.Substring(strSubStringsIndex, 1) == "|")
                            numberOfStr = (short)(numberOfStr + 1);

                        strSubStringsIndex = strSubStringsIndex + 1;
                    } while (strSubStringsIndex < strSubStrings.Length - 1);
                } // End If

                // Split up the strSubStrings and look for % characters
                strArr = new string[numberOfStr];
                strArrIndex = 0;
                // Every slot starts as "" so unfilled slots fail the Length > 0 test below instead
                // of being null.
                if (strArrIndex < strArr.Length)
                {
                    do
                    {
                        strArr[strArrIndex] = "";
                        strArrIndex = strArrIndex + 1;
                    } while (strArrIndex < strArr.Length);
                } // End If

                // Index to keep track of where to put the each indivitual substring
                index = 0;
                index2 = 0;

                // Add ';;' to the end of the 'strSubStrings'
                strSubStrings = strSubStrings + ";;";


                // Always add 1 for the last character
                charIndex = 0;
                // The appended ";;" guarantees the last pattern is followed by a separator the
                // loop can see, since the loop stops one character short of the end.
                if (charIndex < strSubStrings.Length - 1)
                {
                    do
                    {
                        if (strSubStrings.Substring(charIndex, 1) == ";" || strSubStrings.Substring(charIndex, 1) == "|")
                        {
                            strArr[index] = strSubStrings.Substring(index2, charIndex - index2).Trim();
                            index2 = (short)(charIndex + 1);
                            index = (short)(index + 1);
                            // Stops once every counted slot is filled. The extra separators added
                            // above would otherwise index past the array.
                            if (index == strArr.Length)
                                break;
                        } // End If

                        charIndex = charIndex + 1;
                    } while (charIndex < strSubStrings.Length - 1);
                } // End If

                strArrIndex = 0;
                if (strArrIndex < strArr.Length)
                {
                    do
                    {

                        if (strArr[strArrIndex] == "%")
                        {
                            return true;
                        } // End If

                        // The pattern length without '%' must be between 1 and the length of
                        // strCheck. This keeps the Substring calls below in range and skips empty
                        // entries such as those made by ";;".
                        if (strArr[strArrIndex].Replace("%", "").Length > 0 && strArr[strArrIndex].Replace("%", "").Length <= strCheck.Length)
                        {
                            if (strArr[strArrIndex].Contains("%") == false && strArr[strArrIndex] == strCheck)
                            {

                                // Equal
                                return true;

                            } // End If

                            // "%text%" is a contains test.
                            if (strArr[strArrIndex].Substring(strArr[strArrIndex].Length - 1, 1) == "%" && strArr[strArrIndex].Substring(0, 1) == "%")
                            {
                                strArr[strArrIndex] = strArr[strArrIndex].Substring(1, strArr[strArrIndex].Length - 2);


                                if (strCheck.Contains(strArr[strArrIndex]) || strCheck == strArr[strArrIndex])
                                {
                                    return true;
                                } // End If

                            }
                            else
                            {

                                string str; // temp variable

                                // "text%" is a starts-with test.
                                if (strArr[strArrIndex].Substring(strArr[strArrIndex].Length - 1, 1) == "%")
                                {
                                    strArr[strArrIndex] = strArr[strArrIndex].Substring(0, strArr[strArrIndex].Length - 1);

                                    if (strArr[strArrIndex].Length <= strCheck.Length)
                                    {
                                        // Do the comparing
                                        str = strArr[strArrIndex];

                                        if (strCheck.Substring(0, str.Length) == str)
                                        {
                                            return true;
                                        } // End If

                                    } // End If

                                }
                                else if (strArr[strArrIndex].Substring(0, 1) == "%")
                                {
                                    // "%text" is an ends-with test.
                                    strArr[strArrIndex] = strArr[strArrIndex].Substring(1, strArr[strArrIndex].Length - 1);

                                    if (strArr[strArrIndex].Length <= strCheck.Length)
                                    {
                                        // Do the comparing
                                        str = strArr[strArrIndex];

                                        // The start index strCheck.Length - pattern length is
                                        // never negative because of the length check just above.
                                        if (strCheck.Substring(strCheck.Length - strArr[strArrIndex].Length, str.Length) == str)
                                        {
                                            return true;
                                        } // End If

                                    } // End If

                                } // End If
                            } // End If

                        } // End If

                        strArrIndex = strArrIndex + 1;
                    } while (strArrIndex < strArr.Length);

                } // End If

            } // End If

            // No match

            return false;

        } // End CheckStringForSubstrings



        /// <summary>
        /// Builds a payment reference (OCR) number from the three inputs in the order set by the
        /// ocr...Order fields (1 to 3). It pads the number to minimumOcrNumber, cuts it to
        /// maximumOcrNumber, and then replaces its last two characters with a length digit and a
        /// Luhn check digit. "0" means OCR is off.
        /// </summary>
        string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {

            // Locals
            string strOCR;

            if (ocrUse == false)
            {
                return "0";
            } // End If

            strOCR = "";

            //
            // Insert the number first in the string that should be first
            // Add the other numbers after it
            //
            if (ocrCustomerNumberOrder == 1)
            {
                // A field whose order value is not 1, 2 or 3 is left out of the number.
                strOCR = strOCR + customerNumber;
            } // End If

            if (ocrBillNumberOrder == 1)
            {
                strOCR = strOCR + billNumber;
            } // End If

            if (ocrOrganisationNumberOrder == 1)
            {
                strOCR = strOCR + organisationNumber;
            } // End If

            //
            // Second
            //
            if (ocrCustomerNumberOrder == 2)
            {
                strOCR = strOCR + customerNumber;
            } // End If

            if (ocrBillNumberOrder == 2)
            {
                strOCR = strOCR + billNumber;
            } // End If

            if (ocrOrganisationNumberOrder == 2)
            {
                strOCR = strOCR + organisationNumber;
            } // End If

            //
            // Third
            //
            if (ocrCustomerNumberOrder == 3)
            {
                strOCR = strOCR + customerNumber;
            } // End If

            if (ocrBillNumberOrder == 3)
            {
                strOCR = strOCR + billNumber;
            } // End If

            if (ocrOrganisationNumberOrder == 3)
            {
                strOCR = strOCR + organisationNumber;
            } // End If

            //
            // Add the default number to the OCR if the OCR number is under the minimal default number
            // First fill in the value of fieldFillOcrNumber, then if the number is under minimum
            // add '0' to the number
            short tempValue;
            // Padding comes from fillOcrNumber first, but only as much of it as exists. Any
            // remaining shortfall is filled with zeros below.
            if (strOCR.Length < minimumOcrNumber)
            {
                tempValue = (short)(minimumOcrNumber - strOCR.Length);
                if (tempValue > fillOcrNumber.Length)
                    tempValue = (short)fillOcrNumber.Length;

                strOCR = strOCR + fillOcrNumber.Substring(0, tempValue);
            } // End If

            // Add '0' if the number still is to short.
            if (strOCR.Length < minimumOcrNumber)
            {
                string strZeroString = "0000000000000000000000000000000000000000";
                // Only 40 zeros are available, so this step relies on minimumOcrNumber - length
                // staying within 40.
                strOCR = strOCR + strZeroString.Substring(0, minimumOcrNumber - strOCR.Length);
            } // End If

            // Remove odd numbers
            tempValue = maximumOcrNumber;
            // Truncation happens before the check characters are made, so the final length equals
            // this cut length.
            if (strOCR.Length > tempValue)
            {
                strOCR = strOCR.Substring(0, tempValue);
            } // End If

            // Find the check character
            string strCheckNumber;
            // The length digit is the ones digit of the length for lengths 10 to 99, e.g. 12 gives
            // "2"; for a single-digit length it is the length itself. It lets the total length be
            // checked.
            strCheckNumber = System.Convert.ToString(strOCR.Length);
            if (strCheckNumber.Length > 1)
            {
                strCheckNumber = strCheckNumber.Substring(1, 1);
            } // End If

            // Subtract the last 2 characters
            strOCR = strOCR.Substring(0, strOCR.Length - 2);

            // Add the checknumber
            strOCR = strOCR + strCheckNumber;

            // Add the luhnNumber
            strOCR = strOCR + GetLuhn(strOCR);

            return strOCR;

        } // End CreateOCR

        // Remove invalid path and file name characters
        string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
        {

            // Locals
            bool doFileName = true;

            //
            // Main entry

            // Remove single quotes and star characters from both filename and path
            path = path.Replace("'", "");
            // In path mode only ' and * are removed, so separators and drive colons survive.
            path = path.Replace("*", "");

            // Remove invalid filename characters
            if (fileName == doFileName)
            {
                // In file name mode, the separators and the characters Windows rejects in file
                // names are removed as well.
                path = path.Replace(":", "");
                path = path.Replace(@"\", "");
                path = path.Replace("/", "");
                path = path.Replace("/", "");
                path = path.Replace("?", "");
                path = path.Replace("\"", "");
                path = path.Replace("<", "");
                path = path.Replace(">", "");
                path = path.Replace("|", "");
            } // End If

            return path;

        } // End RemoveInvalidPathChar;

        // Validate the directory, optionally creating it
        [return: MarshalAs(UnmanagedType.U1)]
        bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
        {

            // Locals
            bool doCreatePath = true;
            string strReturn;
            string strMsgQuestion;
            
            //
            // Main entry
            //

            // Check to see if the directory already exists
            if (Directory.Exists(path))
            {
                // Returns true only when the folder exists afterward. Otherwise the user has been
                // shown a message.
                return true;
            } // End If

            if (createPath == doCreatePath)
            {
                // "en", "no", "de" and "fi" have their own texts; every other language code gets
                // the Swedish text.
                if (selectedLanguage == "en")
                {
                    strMsgQuestion = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
                }
                else if (selectedLanguage == "no")
                {
                    strMsgQuestion = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if (selectedLanguage == "de")
                {
                    strMsgQuestion = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMsgQuestion = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strMsgQuestion = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
                } // End If

                // Ask the user if he wants to create a path at 'path'
                if (MessageBox.Show(this, strMsgQuestion, GetMessageTitle(strMsgQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                } // End If

                // Create the path if 'CreatePath' = True
                try
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(path);

                    // Go back with created path
                    return true;
                }
                catch (Exception)
                {
                    // Failed or was cancelled
                    if (selectedLanguage == "en")
                    {
                        strReturn = "Could not create directory.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strReturn = "Kunne ikke opprette mappen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strReturn = "Kunne ikke oprette mappe.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strReturn = "Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strReturn = "Kunde inte skapa katalogen.";
                    } // End If
                    MessageBox.Show(strReturn, GetMessageTitle(strReturn), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                } // End Try
            }
            else
            {
                if (selectedLanguage == "en")
                {
                    strReturn = "The path is invalid.";
                }
                else if (selectedLanguage == "no")
                {
                    strReturn = "Filbanen er ugyldig.";
                }
                else if (selectedLanguage == "de")
                {
                    strReturn = "Filstien er ugyldig.";
                }
                else if (selectedLanguage == "fi")
                {
                    strReturn = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strReturn = "Sökvägen är ogiltig.";
                } // End If

                MessageBox.Show(strReturn, GetMessageTitle(strReturn), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            } // End If
        } // End ValidPath

        //
        // This is so we can create a path in the application startup
        //
        [return: MarshalAs(UnmanagedType.U1)]
        bool CreatePath(string path)
        {
            // Check to see if the directory already exists
            if (Directory.Exists(path))
            {
                // Same as ValidPath with creation, but with no prompt or message, so it can run
                // before the user interface is up.
                return true;
            } // End If

            // Create the path
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            {
                // Failed or was cancelled
                return false;
            } // End Try
        } // End CreatePath

        // Sorts the items in a combobox
        void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
        {

            // Locals
            bool doAscending = true;
            // Same insertion sort as SortListView, with "%&" marking free slots. The combo box is
            // refilled with the ToString() text of each item, so the original item objects are
            // replaced by strings.
            int index1, index2;
            // The count is held in a short, so it assumes at most 32767 items.
            short itemCount = (short)comboBox.Items.Count;
            string str1;
            string str2;
            string[] item3;
            int index3;
            int index4;
            int doubleErrorCounter = 0;
            int dateTimeErrorCount = 0;
            bool tryDouble = true;
            bool tryDateTime = true;
            string strLastDate;
            //
            // Check if there is any items to sort
            if (itemCount >= 1)
            {

                // Create a new 'item3', the size of 'itemCount'
                strLastDate = "%&";
                item3 = new string[itemCount];
                for (index3 = 0; index3 < itemCount; index3++)
                {
                    item3[index3] = strLastDate;
                } // End For

                //
                // Sort
                //
                doubleErrorCounter = 0;
                dateTimeErrorCount = 0;
                for (index4 = 0; index4 < itemCount; index4++)
                {
                    for (index1 = 0; index1 < itemCount; index1++)
                    {
                        if (ascending == doAscending)
                        {
                            // Get the strings to sort
                            str1 = comboBox.Items[index4].ToString();
                            str2 = item3[index1];
                        }
                        else
                        {
                            str2 = comboBox.Items[index4].ToString();
                            str1 = item3[index1];
                        } // End If

                        strLastDate = item3[index1];

                        // Check if 'tryDouble' is True (typeCode = Double) and the current string is Double convertable
                        double doubleCheck;
                        System.DateTime dateTimeCheck;

                        //
                        if (tryDouble == doAscending)
                        {
                            try
                            {
                                if (strDecimal == ".")
                                {
                                    str1 = str1.Replace(",", ".");
                                    str2 = str2.Replace(",", ".");
                                }
                                if (strDecimal == ",")
                                {
                                    str1 = str1.Replace(".", ",");
                                    str2 = str2.Replace(".", ",");
                                } // End If

                                if (index1 == 0)
                                    System.Convert.ToDouble(ascending ? str1 : str2);
                            }
                            catch (Exception)
                            {
                                doubleErrorCounter = doubleErrorCounter + 1;
                                tryDouble = (doubleErrorCounter <= 2) ? tryDouble : false;
                            } // End try
                        } // End If

                        if (tryDateTime == doAscending && str1 != "%&")
                        {
                            try
                            {
                                dateTimeCheck = System.Convert.ToDateTime(str1);
                            }
                            catch (Exception)
                            {
                                dateTimeErrorCount = dateTimeErrorCount + 1;
                                tryDateTime = (dateTimeErrorCount <= 2) ? tryDateTime : false;
                            } // End try
                        } // End If

                        //
                        if (CompareStrings(str1, str2, tryDouble) < 0 && strLastDate != "%&")
                        {
                            for (index2 = itemCount - 1; index2 > index1; index2 += -1)
                            {
                                item3[index2] = item3[index2 - 1];
                            } // End For

                            item3[index1] = comboBox.Items[index4].ToString();
                            // break exit for
                            index1 = itemCount + 1;
                        }
                        else if (strLastDate == "%&")
                        {
                            item3[index1] = comboBox.Items[index4].ToString();
                            // cannot break exit for
                            index1 = itemCount + 1;
                        } // End If
                    } // End For
                } // End For

                // Clear and set the sorted list
                comboBox.Items.Clear();
                for (index3 = 0; index3 < itemCount; index3++)
                {
                    comboBox.Items.Add(item3[index3]);
                } // End For

            } // End If

        } // End SortComboBox

        /// <summary>
        /// Returns the number of dividers plus one, so "" gives 1 and "a,,b" gives 3. The
        /// comparison works per character, so divider is expected to be one character.
        /// </summary>
        int CountWords(string phrase, string divider)
        {

            phrase = phrase.Trim();

            // Count the dividers
            int index;
            int lenOfString = phrase.Length;
            int counter = 0;
            index = 0;

            if (index < lenOfString)
            {
                do
                {

                    if (phrase.Substring(index, 1) == divider)
                    {
                        counter = counter + 1;
                    } // End If

                    index = index + 1;
                } while (index < lenOfString);
            } // End For

            return (counter + 1);

        } // End CountWords

        /// <summary>
        /// Counts single spaces after trimming. Double spaces count as an extra word, so "a  b"
        /// gives 3. Empty input gives 0.
        /// </summary>
        int CountWords(string phrase)
        {

            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            } // End If

            // Count white spaces
            int index;
            int lenOfString = phrase.Length;
            int counter = 0;
            index = 0;

            if (index < lenOfString)
            {
                do
                {

                    if (phrase.Substring(index, 1) == " ")
                    {
                        counter = counter + 1;
                    } // End If

                    index = index + 1;
                } while (index < lenOfString);
            } // End For

            return (counter + 1);

        } // End CountWords

        /// <summary>
        /// Splits phrase on a one-character divider and trims each piece. Example:
        /// "a,b" gives {"a","b"}. An empty phrase gives one empty word, because CountWords returns
        /// 1 for it.
        /// </summary>
        string[] GetWords(string phrase, string divider)
        {
            // Count the number of dividers
            phrase = phrase.Trim();

            short countWords = (short)CountWords(phrase, divider);

            if (countWords == 0)
            {
                string[] backString = new string[1];
                backString[0] = "";
                return backString;
            } // End If

            // Create the string matrix
            string[] words;
            words = new string[countWords];

            // Initialise the words
            int wordIndex = 0;
            if (wordIndex < words.Length)
            {
                do
                {
                    words[wordIndex] = "";
                    wordIndex = wordIndex + 1;
                } while (wordIndex < words.Length);
            } // End if

            int charIndex;
            int stringLength;
            int whiteSpace;
            int phraseIndex;

            charIndex = -1;
            stringLength = 0;
            whiteSpace = 0;
            phraseIndex = 0;

            // Always add 1 for the last character
            if (phraseIndex < phrase.Length)
            {
                do
                {
                    // charIndex is the length of the current word. Resetting it to -1 after a
                    // divider makes it 0 at the next character.
                    charIndex = charIndex + 1;

                    if (phrase.Substring(phraseIndex, 1).Contains(divider))
                    {

                        if (charIndex >= 0)
                        {
                            words[whiteSpace] = phrase.Substring(stringLength, charIndex);
                            words[whiteSpace] = words[whiteSpace].Trim();
                            whiteSpace = whiteSpace + 1;
                        } // End If

                        // Returns early once every slot is filled, which happens when the phrase
                        // ends with a divider; the last-word step would otherwise write past the
                        // array.
                        if (whiteSpace == CountWords(phrase, divider))
                        {
                            return words;
                        } // End If

                        stringLength = phraseIndex + 1;
                        charIndex = -1;
                    } // End If

                    phraseIndex = phraseIndex + 1;
                } while (phraseIndex < phrase.Length);
            } // End If

            //
            // Do the last word
            //
            if (phrase.Length > 0)
            {
                // The final piece runs from stringLength to the end.
                words[whiteSpace] = phrase.Substring(stringLength, charIndex + 1).Trim();
            } // End If

            // Return the array
            return words;

        } // End GetWords

        /// <summary>
        /// Splits on single spaces. Empty or all-blank input gives an empty array. In "a b", the
        /// space at index 1 ends "a", and "b" is taken as the last word.
        /// </summary>
        string[] GetWords(string phrase)
        {
            // Count the number of " "
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new string[0];
            } // End If

            // Create the string matrix
            string[] words = new string[CountWords(phrase)];
            int charIndex;
            int stringLength;
            int whiteSpace;
            int phraseIndex;

            charIndex = 0;
            stringLength = 0;
            whiteSpace = 0;
            phraseIndex = 1;

            // Always add 1 for the last character
            if (phraseIndex < phrase.Length)
            {
                do
                {
                    charIndex = charIndex + 1;

                    if (phrase.Substring(phraseIndex, 1).Contains(" "))
                    {

                        // Unlike the divider overload, a zero-length piece is skipped here.
                        if (charIndex != 0)
                        {
                            words[whiteSpace] = phrase.Substring(stringLength, charIndex);
                            whiteSpace = whiteSpace + 1;
                        } // End If

                        if (whiteSpace == CountWords(phrase))
                        {
                            return words;
                        } // End If

                        stringLength = phraseIndex + 1;
                        charIndex = -1;
                    } // End If

                    phraseIndex = phraseIndex + 1;
                } while (phraseIndex < phrase.Length);
            } // End If

            // Do the last word
            words[whiteSpace] = phrase.Substring(stringLength, charIndex + 1);
            Array.Resize(ref words, whiteSpace + 1);

            // Return the array
            return words;

        } // End GetWords

        /// <summary>
        /// 0, 1 and 2 map to None, Limited and Full. Any other value shows a message and falls back
        /// to None, the lowest access.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {
            switch (i)
            {
                case 0:
                    return UserAccess.None;
                case 1:
                    return UserAccess.Limited;
                case 2:
                    return UserAccess.Full;
                default:
                    MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return UserAccess.None;
            } // End Select
        } // End ConvertToUserAccess


        /// <summary>
        /// Semicolon count plus one; an empty phrase gives 1.
        /// </summary>
        int CountServerStrings(string phrase)
        {

            phrase = phrase.Trim();

            // Count the separators
            int index;
            int lenOfString = phrase.Length;
            int counter = 0;
            index = 0;

            if (index < lenOfString)
            {
                do
                {

                    if (phrase.Substring(index, 1) == ";")
                    {
                        counter = counter + 1;
                    } // End If

                    index = index + 1;
                } while (index < lenOfString);
            } // End For

            return (counter + 1);

        }  // End CountServerStrings

        /// <summary>
        /// Splits a ';'-separated server list into trimmed entries. For example, "a; b" gives
        /// {"a","b"}. Empty input gives an empty array.
        /// </summary>
        string[] GetServerStringArray(string phrase)
        {

            // Count the number of ";"
            phrase = phrase.Trim();
            if (phrase.Trim() == "")
            {
                return new string[0];
            } // End If

            // Create the string matrix
            string[] serverStringArray = new string[CountServerStrings(phrase)];
            int charIndex;
            int stringLength;
            int wordIndex;
            int phraseIndex;


            charIndex = 0;
            stringLength = 0;
            phraseIndex = 0;
            wordIndex = 1;

            // Always add 1 for the last character
            if (wordIndex < phrase.Length)
            {
                do
                {
                    charIndex = charIndex + 1;
                    if (phrase.Substring(wordIndex, 1).Contains(";"))
                    {
                        if (charIndex >= 0)
                        {
                            serverStringArray[phraseIndex] = phrase.Substring(stringLength, charIndex);
                            serverStringArray[phraseIndex] = serverStringArray[phraseIndex].Trim();
                            phraseIndex = phraseIndex + 1;
                        } // End If

                        // Returns early when the list ends with ';', because every counted slot is
                        // already filled.
                        if (phraseIndex == CountServerStrings(phrase))
                        {
                            return serverStringArray;
                        } // End If

                        stringLength = wordIndex + 1;
                        charIndex = -1;
                    } // End If

                    wordIndex = wordIndex + 1;
                } while (wordIndex < phrase.Length);
            } // End if

            // Do the last word
            serverStringArray[phraseIndex] = phrase.Substring(stringLength, charIndex + 1).Trim();

            // Return the array
            return serverStringArray;

        } // End GetServerStringArray

    } // End BillException
} // End Ekonomi
