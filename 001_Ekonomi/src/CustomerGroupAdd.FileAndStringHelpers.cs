/*
 * Helpers for the CustomerGroupAdd form that check the leading header string of binary files,
 * write the settings file, adjust file names and paths, split delimited text, match wildcard
 * patterns and build Luhn-checked payment references. CreateOCR joins the customer, bill and
 * organisation numbers in the order set by the ocr*Order fields, pads or cuts them to the
 * configured length and finishes with a check digit from GetLuhn. SortListView and SortComboBox
 * run the same insertion sort into a scratch array and then rebuild the control from it, ordering
 * values through CompareStrings, which tries a number comparison, then a date comparison, then a
 * text comparison. State comes from fields held elsewhere in the class: mainDirectory, strDecimal,
 * selectedLanguage and the OCR settings. Prompts and messages use the text for selectedLanguage
 * and fall back to Swedish.
 */
#pragma warning disable 1591

namespace Ekonomi
{
    partial class CustomerGroupAdd
    {
        /// <summary>
        /// Returns true only when the file opens for reading and its first BinaryReader string is
        /// exactly "Users". A missing file, an empty file or any other header gives false.
        /// </summary>
        private bool LoadUsersTest(string fileName)
        {
            System.IO.FileStream streamLoad = null;

            try
            {
                // FileMode.Open throws when the file does not exist; the outer catch turns that
                // into false.
                streamLoad=new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader binaryRead = new System.IO.BinaryReader(streamLoad);
                try
                {
                    // ReadString reads a length-prefixed string, the layout
                    // BinaryWriter.Write(string) produces, so the header must have been written
                    // that way.
                    string strValue = binaryRead.ReadString();
                    if (strValue != "Users")
                    {
                        streamLoad.Close();
                        return false;
                    }
                }
                catch (System.Exception)
                {
                    streamLoad.Close();
                    return false;
                }
                streamLoad.Close();
            }

            catch (System.Exception)
            {
                // If the FileStream constructor threw, streamLoad is still null and Close throws
                // NullReferenceException, so that call has its own empty catch.
                try
                {
                    streamLoad.Close();
                }
                catch (System.Exception)
                {
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like LoadUsersTest but only compares the first eight characters, so any header
        /// that starts with "Settings" passes, such as a longer versioned name.
        /// </summary>
        private bool LoadSettingsTest(string fileName)
        {
            System.IO.FileStream streamLoad = null;

            try
            {
                streamLoad=new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader binaryRead = new System.IO.BinaryReader(streamLoad);
                try
                {
                    string strValue = binaryRead.ReadString();
                    // A header shorter than eight characters makes Substring throw
                    // ArgumentOutOfRangeException, and the inner catch turns that into false.
                    if (strValue.Substring(0, 8) != "Settings")
                    {
                        streamLoad.Close();
                        return false;
                    }
                }
                catch (System.Exception)
                {
                    streamLoad.Close();
                    return false;
                }
                streamLoad.Close();
            }

            catch (System.Exception)
            {
                try
                {
                    streamLoad.Close();
                }
                catch (System.Exception)
                {
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reports success without opening or reading any file.
        /// </summary>
        private bool LoadFileSettings()
        {
            return true;
        }

        /// <summary>
        /// Overwrites Ekonomi.bin in mainDirectory with two length-prefixed strings:
        /// useAdvancedFileSettings converted to text, then fileNameFileSettings. Any reader must
        /// take them back in that order.
        /// </summary>
        private bool SaveFileSettings()
        {
            System.IO.FileStream streamSave;
            System.IO.BinaryWriter binaryWrite;

            // The name is joined to mainDirectory with no separator, so mainDirectory must end
            // with its own. This call is outside the try, so a failure to open the file reaches
            // the caller as an exception.
            streamSave=new System.IO.FileStream(mainDirectory+"Ekonomi.bin", System.IO.FileMode.Create);
            binaryWrite=new System.IO.BinaryWriter(streamSave);

            try
            {
                binaryWrite.Write(System.Convert.ToString(useAdvancedFileSettings));
                binaryWrite.Write(fileNameFileSettings);
            }
            catch (System.Exception)
            {
                return false;
            }

            // Closing the stream flushes the written strings to disk. The method returns true only
            // when both writes finished.
            streamSave.Close();
            return true;
        }

        /// <summary>
        /// Sets the file name extention of a filename, and removes other extensions if requested.
        /// </summary>
        /// <param name="fileName">The filename.</param>
        /// <param name="extension">The extension.</param>
        /// <returns>New filename.</returns>
        private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
        {
            // Empty input gives "" whatever the extension is.
            const bool yes=true;

            if(string.IsNullOrEmpty(fileName) == true)
            {
                return "";
            }
            // An empty extension leaves the name unchanged, even when removeOtherExtensions is
            // set.
            if(string.IsNullOrEmpty(extension) == true)
            {
                return fileName;
            }

            // Every dot is removed from the extension, so ".txt" and "txt" give the same result.
            extension=extension.Replace(".", "");

            // The name is cut at the first dot anywhere in the string, so "report.v2.old" with
            // "txt" becomes "report.txt". Without this option, "a.txt" with "bak" becomes
            // "a.txt.bak".
            if(removeOtherExtensions == yes)
            {
                // Remove all other extensions
                for(int cnt=0;cnt < fileName.Length;cnt++)
                {
                    if(fileName.Substring(cnt, 1) == ".")
                    {
                        fileName=fileName.Substring(0, cnt);
                        break;
                    }
                }
            }

            // Return filename including extension
            return fileName+"."+extension;
        }

        /// <summary>
        /// Checks the luhn.
        /// </summary>
        /// <param name="strValue">The value to check. A valid value might have a ending zero, or not. Both formats are acceppted.</param>
        /// <returns>Wether the created luhn digit is valid or not. If the created luhn digit is not zero it means that the value can never be valid.</returns>
        private bool CheckLuhn(string strValue)
        {
            // Checks a number that already ends in its check digit. Right to left, digits are
            // weighted 1, 2, 1, 2…, and the number is valid when the weighted sum is a multiple of
            // ten. Example: "79927398713" sums to 70 and passes.
            const bool yes=true;
            bool valid=true;
            // A null argument throws NullReferenceException here, before any cleaning.
            int length=strValue.Length;
            short multiplier=0;
            short product=0;
            short total=0;

            // The rightmost digit is the check digit itself, so it gets weight 1 and the digit to
            // its left is doubled.
            multiplier=1;

            // Remove whitespace and hyphens
            strValue=strValue.Replace("-", "");
            // Hyphens and spaces are removed first, so "7992-7398 713" is checked the same as the
            // plain digits.
            strValue=strValue.Replace(" ", "");
            length=strValue.Length;

            for(int cnt=length;cnt > 0;cnt--)
            {
                try
                {
                    // Each character is parsed alone. Any non-digit throws, and the value is
                    // reported as invalid rather than skipped.
                    product=(short)(System.Convert.ToInt16(strValue.Substring(cnt-1, 1))*multiplier);
                }
                catch(System.Exception)
                {
                    valid=false;
                    break;
                }
                // A product above 9 can only come from a doubled digit from 5 to 9. Subtracting 9
                // equals adding its two digits, for example 7×2=14 gives 1+4=5.
                if(product > 9)
                {
                    total=(short)(total+product-9);
                }
                else
                {
                    total=(short)(product+total);
                }

                // The weight cycles 1, 2, 1, 2 because it resets to 1 when it reaches 3.
                multiplier=(short)(multiplier+1);
                if(multiplier == 3)
                {
                    multiplier=1;
                }
            }

            if(valid == false)
            {
                return false;
            }

            // A sum whose text ends in "0" is a multiple of ten. An empty or all-separator string
            // leaves the sum at 0 and so counts as valid.
            if(System.Convert.ToString(total).EndsWith("0") == yes)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the luhn.
        /// </summary>
        /// <param name="strValue">The value to create the luhn control number for.</param>
        /// <returns>Luhn number for the requested value. Will return a string containing a character E on errors.</returns>
        private string GetLuhn(string strValue)
        {
            // A null argument throws NullReferenceException here.
            int length=strValue.Length;
            short multiplier=0;
            short product=0;
            short total=0;
            short luhn;

            // The check digit is not in the value yet and will be appended on the right, so the
            // current rightmost digit is the one doubled. Weights run 2, 1, 2, 1… from the right,
            // the reverse of CheckLuhn's cycle.
            multiplier=2;

            // Remove whitespace and hyphens
            strValue=strValue.Replace("-", "");
            strValue=strValue.Replace(" ", "");
            length=strValue.Length;
            
            for(int cnt=length;cnt > 0;cnt--)
            {
                try
                {
                    // Any non-digit left after removing hyphens and spaces ends the calculation
                    // with "E" instead of a digit.
                    product=(short)(System.Convert.ToInt16(strValue.Substring(cnt-1, 1))*multiplier);
                }
                catch(System.Exception)
                {
                    return "E";
                }
                if(product > 9)
                {
                    total=(short)(total+product-9);
                }
                else
                {
                    total=(short)(product+total);
                }

                // From 2 the weight becomes 3 and is reset to 1; from 1 it becomes 2.
                multiplier=(short)(multiplier+1);
                if(multiplier == 3)
                {
                    multiplier=1;
                }
            }

            string strTotal=System.Convert.ToString(total);
            // The last character of the sum's text is the sum modulo 10.
            string strLast=strTotal.Substring(strTotal.Length-1, 1);

            // The check digit brings the sum up to the next multiple of ten. Example: "7992739871"
            // sums to 67, the last digit is 7, and 10−7 gives "3", so CheckLuhn accepts
            // "79927398713".
            luhn=(short)(10-System.Convert.ToInt16(strLast));
            // A sum already ending in 0 would give 10, which is not a single digit, so it becomes
            // 0. An empty value sums to 0 and also gives "0".
            if(luhn == 10)
            {
                luhn=0;
            }

            return System.Convert.ToString(luhn);
        }

        /// <summary>
        /// Sorts the list view. When more than 2 values cannot be read as double or date, that kind of comparison is dropped and the values are compared as strings.
        /// </summary>
        /// <param name="listView">The list view to sort.</param>
        /// <param name="indexColumn">Index of the column to sort. Zero indexed.</param>
        /// <param name="ascending">True if the values should be sorted ascending, false if they should be sorted descending.</param>
        private void SortListView(System.Windows.Forms.ListView listView, short indexColumn, bool ascending)
        {
            // Insertion sort into itemsClone: each source row, taken in order, is placed before
            // the first filled slot it sorts ahead of, or into the first empty slot. The clones
            // then replace the list's items. Comparisons grow with the square of the row count.
            const bool yes=true;
            short longest;
            int indexFirst;
            int indexSecond;
            int indexTemp;
            int indexClone;
            // Zero rows return at once, before the cursor changes or the sort setting is touched.
            int itemCount=listView.Items.Count;
            bool dialogTryShownDouble=yes;
            bool dialogTryShownDate=yes;
            short failedString;
            short failedInt;
            string string1;
            string string2;
            string noSort;
            System.Windows.Forms.ListViewItem[] itemsClone;

            if(itemCount < 1)
            {
                return;
            }

            // The first row's subitem count sets how many subitems each clone gets, so rows with
            // fewer subitems are copied only as far as they have them (see CloneListViewItem).
            longest=(short)listView.Items[0].SubItems.Count;

            failedInt=0;
            failedString=0;

            // Temporary columns
            itemsClone=new System.Windows.Forms.ListViewItem[itemCount];

            // Clear sorting of target list view
            listView.Sorting=System.Windows.Forms.SortOrder.None;

            // The wait cursor stays until the rebuilt rows are added; the method only restores it
            // at its end.
            this.Cursor=System.Windows.Forms.Cursors.WaitCursor;

            // Marks a slot that has not been filled yet. Every clone's text and subitems start
            // with it.
            noSort="%&";

            // Load temporary columns
            for(int cnt=0;cnt < itemCount;cnt++)
            {
                // A new ListViewItem already has one subitem for its Text, so after the loop each
                // clone has longest+1 subitems and CloneListViewItem fills the first longest of
                // them.
                itemsClone[cnt]=new System.Windows.Forms.ListViewItem();
                itemsClone[cnt].Text=noSort;
                for(int cnt2=longest;cnt2 > 0;cnt2--)
                {
                    itemsClone[cnt].SubItems.Add(noSort);
                }
            }

            // Go through all columns and add it to the temporary columns
            for(indexFirst=0;indexFirst < itemCount;indexFirst++)
            {
                for(indexSecond=0;indexSecond < itemCount;indexSecond++)
                {
                    // Descending order swaps the operands, so a row goes ahead of the first slot
                    // it is greater than, not less than.
                    if(ascending == yes)
                    {
                        string1=listView.Items[indexFirst].SubItems[indexColumn].Text;
                        string2=itemsClone[indexSecond].SubItems[indexColumn].Text;
                    }
                    else
                    {
                        string2=listView.Items[indexFirst].SubItems[indexColumn].Text;
                        string1=itemsClone[indexSecond].SubItems[indexColumn].Text;
                    }
                    // noSort now holds the slot's current text, and the placement tests below use
                    // it to tell an empty slot from a filled one.
                    noSort=itemsClone[indexSecond].SubItems[indexColumn].Text;

                    // Up to three failed number parses, the values are rewritten to the decimal
                    // separator in strDecimal. The rewritten strings are also the ones passed to
                    // CompareStrings below.
                    if(dialogTryShownDouble == yes)
                    {
                        // Try double (decimal) values
                        try
                        {
                            // Decimal
                            if(strDecimal == ".")
                            {
                                string1=string1.Replace(",", ".");
                                string2 = string2.Replace(",", ".");
                            }
                            if(strDecimal == ",")
                            {
                                string1=string1.Replace(".", ",");
                                string2 = string2.Replace(".", ",");
                            }

                            if (indexSecond == 0)
                                System.Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch(System.Exception)
                        {
                            // The failure counter is shared across all rows, each row counted once,
                            // not reset per row. After the third failed parse, number comparison is switched
                            // off for the rest of the sort.
                            failedString=(short)(failedString+1);
                            dialogTryShownDouble=failedString > 2?false:dialogTryShownDouble;
                        }
                    }

                    // The date check also runs once per row, on the first slot only, and is
                    // switched off after its third failure, as the number check is.
                    if(dialogTryShownDate == yes && indexSecond == 0)
                    {
                        // Try date (date + time) values
                        try
                        {
                            System.DateTime dateTime=System.Convert.ToDateTime(ascending ? string1 : string2);
                        }
                        catch(System.Exception)
                        {
                            failedInt=(short)(failedInt+1);
                            dialogTryShownDate=failedInt > 2?false:dialogTryShownDate;
                        }
                    }

                    /* String */
                    if(CompareStrings(string1, string2, dialogTryShownDouble, dialogTryShownDate) < 0 && noSort != "%&")
                    {
                        // Slots from indexSecond to the end move down one place. The last slot is
                        // always empty at this point because only indexFirst slots have been
                        // filled.
                        indexClone=itemCount-1;
                        if(indexClone > indexSecond)
                        {
                            do
                            {
                                // Only text is copied between the existing clone objects, and the
                                // slot's old content moves one place down.
                                CloneListViewItem(itemsClone[indexClone], itemsClone[indexClone-1]);
                                indexClone=indexClone-1;
                            } while(indexClone > indexSecond);
                        }
                        CloneListViewItem(itemsClone[indexSecond], listView.Items[indexFirst]);
                        // Setting indexSecond past the end stops the inner loop once the row is
                        // placed.
                        indexSecond=itemCount+1;
                    }
                    else if(noSort == "%&")
                    {
                        // When the scan reaches the first empty slot, the row goes after every
                        // filled slot. The first row always lands here in slot 0. Example,
                        // ascending "10", "9", "2": the slots become ["10"], then ["9","10"], then
                        // ["2","9","10"], because the values compare as numbers.
                        CloneListViewItem(itemsClone[indexSecond], listView.Items[indexFirst]);
                        indexSecond=itemCount+1;
                    }
                }

            }

            // Clear target items
            listView.Items.Clear();

            // Fill target items
            for(indexTemp=0;indexTemp < itemCount;indexTemp++)
            {
                // The rebuilt rows hold only the text that CloneListViewItem copied from the
                // originals.
                listView.Items.Add(itemsClone[indexTemp]);
            }
            
            this.Cursor=System.Windows.Forms.Cursors.Default;
        }
        
        /// <summary>
        /// Clones the ListView item.
        /// </summary>
        /// <param name="item1">The destination item.</param>
        /// <param name="item2">The source item.</param>
        private void CloneListViewItem(System.Windows.Forms.ListViewItem item1, System.Windows.Forms.ListViewItem item2)
        {
            // Load subitems
            try
            {
                // The source's Text is copied first, then subitems by index, and subitem 0 is the
                // item's Text, so it is written twice.
                item1.Text=item2.Text;

                // Only the destination's first Count−1 subitems are filled, so its last subitem
                // keeps its previous text.
                for(int cnt=0;cnt < item1.SubItems.Count-1;cnt++)
                {
                    // If the source has fewer subitems, indexing throws
                    // ArgumentOutOfRangeException at the first missing one. The empty catch then
                    // leaves the remaining destination subitems unchanged.
                    item1.SubItems[cnt].Text=item2.SubItems[cnt].Text;
                }
            }
            catch(System.Exception)
            {
            }

            return;
        }
                
        /// <summary>
        /// Compares the two strings.
        /// </summary>
        /// <param name="string1">First string to compare.</param>
        /// <param name="string2">Second string to compare.</param>
        /// <param name="tryDouble">If set to <c>true</c> the strings will be compared as doubles (decimal numbers).</param>
        /// <param name="tryDate">If set to <c>true</c> the strings will be compared as dates (dates and times).</param>
        private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
        {
            // Returns −1, 0 or 1 from the number or date comparison, otherwise the sign-bearing
            // result of String.Compare cast to short.
            const bool yes=true;

            // If a number parse fails, dates are tried next when tryDate is set, then text.
            if(tryDouble == yes)
            {
                // Try double (decimal) values
                try
                {
                    double double1;
                    double double2;
                    // Both strings must parse under the current culture. If either fails, the pair
                    // is treated as not numeric.
                    double1=System.Convert.ToDouble(string1);
                    double2=System.Convert.ToDouble(string2);
                    if(double1 < double2)
                    {
                        return -1;
                    }
                    else if(double1 > double2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch(System.Exception)
                {
                }
            }

            if(tryDate == yes)
            {
                // Try date (date + time) values
                try
                {
                    // Convert.ToDateTime uses the current culture, so the date formats accepted
                    // depend on the machine's settings. Example: "x" and "1,5" fail both number
                    // and date parsing and are compared as text.
                    System.DateTime date1=System.Convert.ToDateTime(string1);
                    System.DateTime date2=System.Convert.ToDateTime(string2);
                    if(date1 < date2)
                    {
                        return -1;
                    }
                    else if(date1 > date2)
                    {
                        return 1;
                    }
                    return 0;
                }
                catch(System.Exception)
                {
                }
            }

            /* String */
            return (short)System.String.Compare(string1, string2);
        }
                
        /// <summary>
        /// Compares the two strings.
        /// </summary>
        /// <param name="string1">First string to compare.</param>
        /// <param name="string2">Second string to compare.</param>
        /// <param name="tryDouble">If set to <c>true</c> the strings will be compared as doubles (decimal numbers).</param>
        private short CompareStrings(string string1, string string2, bool tryDouble)
        {
            // Date comparison is always off here, so only number and text comparison are used.
            return CompareStrings(string1, string2, tryDouble, false);
        }

        private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
        {
            // Returns true when the trimmed strCheck matches any of the patterns in strSubStrings,
            // which are separated by ';' or '|'. Matching is case-sensitive.
            int countSubStrings;
            int count;
            int indexLast=0;
            string[] arrSubStrings;

            // A blank strCheck or blank pattern list gives false. A null for either argument
            // throws NullReferenceException at Trim.
            if(!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
            {
                strCheck=strCheck.Trim();
                countSubStrings=1;

                // Separators are counted up to but not including the last character, so a trailing
                // separator such as "A;" does not add an empty pattern.
                for(count=0;count < strSubStrings.Length-1;count++)
                {
                    if(strSubStrings.Substring(count, 1)==";" || strSubStrings.Substring(count, 1)=="|")
                    {
                        countSubStrings=countSubStrings+1;
                    }
                }

                arrSubStrings=new string[countSubStrings];

                for(count=0;count < arrSubStrings.Length;count++)
                {
                    arrSubStrings[count]="";
                }
                countSubStrings=0;
                indexLast=0;

                // The two appended separators make sure the last pattern is closed by a separator
                // this loop reaches, since it stops before the final character.
                strSubStrings=strSubStrings+";;";

                for(count=0;count < strSubStrings.Length-1;count++)
                {
                    if(strSubStrings.Substring(count, 1)==";" || strSubStrings.Substring(count, 1)=="|")
                    {
                        // The text between the previous separator and this one becomes one trimmed
                        // pattern.
                        arrSubStrings[countSubStrings]=strSubStrings.Substring(indexLast, count-indexLast).Trim();
                        indexLast=(count+1);
                        countSubStrings=countSubStrings+1;

                        // Stops once every slot is filled, so the appended separators never write
                        // past the array. Example: "AB%;%CD" gives 2 slots, filled with "AB%" and
                        // "%CD".
                        if(countSubStrings==arrSubStrings.Length)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            for(count=0;count < arrSubStrings.Length;count++)
            {
                // A single "%" matches any non-blank strCheck.
                if(arrSubStrings[count]=="%")
                {
                    return true;
                }
                // Patterns that are only '%' characters, such as "%%", are skipped. So are
                // patterns whose literal part is longer than strCheck.
                if(arrSubStrings[count].Replace("%", "").Length > 0)
                {
                    if(arrSubStrings[count].Replace("%", "").Length <= strCheck.Length)
                    {
                        if(!arrSubStrings[count].Contains("%"))
                        {
                            // A pattern without '%' needs an exact match with the trimmed
                            // strCheck.
                            if(arrSubStrings[count]==strCheck)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // "%text%" matches when strCheck contains the text anywhere. A '%'
                            // only in the middle, as in "A%B", fits none of the three forms and
                            // never matches.
                            if(arrSubStrings[count].Substring(arrSubStrings[count].Length-1, 1)=="%"
                                && arrSubStrings[count].Substring(0, 1)=="%")
                            {
                                // Only one '%' is removed from each end; any '%' left inside is
                                // compared as a literal character.
                                arrSubStrings[count]=arrSubStrings[count].Substring(1, arrSubStrings[count].Length-2);

                                if(strCheck.Contains(arrSubStrings[count]))
                                {
                                    return true;
                                }
                                if(strCheck==arrSubStrings[count])
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if(arrSubStrings[count].Substring(arrSubStrings[count].Length-1, 1)=="%")
                                {
                                    // "text%" is a prefix test: "ABC%" matches "ABC123".
                                    arrSubStrings[count]=arrSubStrings[count].Substring(0, arrSubStrings[count].Length-1);

                                    if(arrSubStrings[count].Length <= strCheck.Length)
                                    {
                                        string strCheckForFirst=arrSubStrings[count];
                                        if(strCheck.Substring(0, strCheckForFirst.Length)==strCheckForFirst)
                                        {
                                            return true;
                                        }
                                    }
                                }
                                else
                                {
                                    if(arrSubStrings[count].Substring(0, 1)=="%")
                                    {
                                        // "%text" is a suffix test: "%123" matches "ABC123".
                                        arrSubStrings[count]=arrSubStrings[count].Substring(1, arrSubStrings[count].Length-1);

                                        if(arrSubStrings[count].Length <= strCheck.Length)
                                        {
                                            string strCheckForLast=arrSubStrings[count];
                                            // The start index is chosen so the compared slice is
                                            // the last characters of strCheck.
                                            if(strCheck.Substring(strCheck.Length-arrSubStrings[count].Length, strCheckForLast.Length)==strCheckForLast)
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
            }

            return false;
        }

        private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
        {
            // With OCR turned off, the reference is the single character "0".
            if(!ocrUse)
            {
                return "0";
            }

            // Two places are held at the front for the length digit and the check digit, so the
            // padding and the cut below count them.
            string strValue="00";
            short numberCount;

            // Positions 1, 2 and 3 are appended in that order. A number whose order field is none
            // of these is left out. Numbers that share a position are appended in customer, bill,
            // organisation order.
            if(ocrCustomerNumberOrder==1)
            {
                strValue=strValue+customerNumber;
            }
            if(ocrBillNumberOrder==1)
            {
                strValue=strValue+billNumber;
            }
            if(ocrOrganisationNumberOrder==1)
            {
                strValue=strValue+organisationNumber;
            }

            if(ocrCustomerNumberOrder==2)
            {
                strValue=strValue+customerNumber;
            }
            if(ocrBillNumberOrder==2)
            {
                strValue=strValue+billNumber;
            }
            if(ocrOrganisationNumberOrder==2)
            {
                strValue=strValue+organisationNumber;
            }

            if(ocrCustomerNumberOrder==3)
            {
                strValue=strValue+customerNumber;
            }
            if(ocrBillNumberOrder==3)
            {
                strValue=strValue+billNumber;
            }
            if(ocrOrganisationNumberOrder==3)
            {
                strValue=strValue+organisationNumber;
            }

            if(strValue.Length < minimumOcrNumber)
            {
                // Padding first takes characters from the start of fillOcrNumber, only as many as
                // it holds.
                numberCount=(short)(minimumOcrNumber-strValue.Length);
                if(numberCount > fillOcrNumber.Length)
                {
                    numberCount=(short)fillOcrNumber.Length;
                }
                strValue=strValue+fillOcrNumber.Substring(0, numberCount);
            }

            // Any length still missing is made up with zeros from this fixed string.
            if(strValue.Length < minimumOcrNumber)
            {
                string strFill="0000000000000000000000000000000000000000";
                strValue=strValue+strFill.Substring(0, minimumOcrNumber-strValue.Length);
            }

            // The cut to maximumOcrNumber comes after the padding, so the maximum wins when it is
            // smaller than the minimum.
            numberCount=maximumOcrNumber;
            if(strValue.Length > numberCount)
            {
                strValue=strValue.Substring(0, numberCount);
            }

            // The length digit is the last digit of the current length, which includes the two
            // held places and so equals the final reference length. Lengths of 10 to 99 use their
            // second digit, for example 15 gives "5".
            string strCount=System.Convert.ToString(strValue.Length);
            if(strCount.Length > 1)
            {
                strCount=strCount.Substring(1, 1);
            }
            // The two places held at the front give way to the length digit and the check digit at
            // the end, so the reference keeps the length reached above and none of its own digits
            // is lost.
            strValue=strValue.Substring(2);
            strValue=strValue+strCount;

            // The Luhn digit covers the numbers and the length digit. Example: customer "123" at
            // order 1, bill "4567" at order 2, minimum 8: "001234567" has length 9, becomes
            // "12345679", and GetLuhn adds "0" to give "123456790". Non-digit input makes the last
            // character "E".
            return strValue+GetLuhn(strValue);
        }

        /// <summary>
        /// Removes the invalid path char.
        /// </summary>
        /// <param name="path">The path to remove invalid chars from.</param>
        /// <param name="fileName">True to test for filename (:\/?"<>|), false to only test for paths (')</param>
        /// <returns>A path without invalid path chars</returns>
        private string RemoveInvalidPathChar(string path, bool fileName)
        {
            // Apostrophes and asterisks are removed in both modes, not only the characters listed
            // for file names.
            const bool yes=true;

            path=path.Replace("'", "");
            path=path.Replace("*", "");
            // For file names the drive, folder and other reserved characters are also removed, for
            // example "a:b*c?.txt" becomes "abc.txt".
            if(fileName==yes)
            {
                path=path.Replace(":", "");
                path=path.Replace("\\", "");
                path=path.Replace("/", "");
                path=path.Replace("/", "");
                path=path.Replace("?", "");
                path=path.Replace("\"", "");
                path=path.Replace("<", "");
                path=path.Replace(">", "");
                path=path.Replace("|", "");
            }

            return path;
        }

        /// <summary>
        /// Checks the path and creates it if requested.
        /// </summary>
        /// <param name="path">The path.</param>
        private bool ValidPath(string path, bool createPath)
        {
            // An existing directory returns true without any prompt. Otherwise the result depends
            // on createPath and, when asked, on the user's answer.
            const bool yes=true;

            if(System.IO.Directory.Exists(path))
            {
                return true;
            }

            if(createPath==yes)
            {
                string strText="";
                string strCaption=strText;

                // The prompt text is chosen from selectedLanguage. Any code other than en, no, de
                // and fi gets the Swedish text.
                if(selectedLanguage=="en")
                {
                    strText="The specified directory '"+path+" does not exist. Do you want to create this directory?";
                }
                else if(selectedLanguage=="no")
                {
                    strText="Den angitte mappen '"+path+"' eksisterer ikke. Ønsker du å lage denne mappen?";
                }
                else if(selectedLanguage=="de")
                {
                    strText="Den angivne mappe '"+path+"' eksisterer ikke. Vil du oprette denne mappe?";
                }
                else if(selectedLanguage=="fi")
                {
                    strText="Määritettyä hakemistoa '"+path+"' ei ole olemassa. Haluatko luoda tämän hakemiston?";
                }
                else
                {
                    strText="Den angivna katalogen '"+path+"' existerar inte. Vill du skapa denna katalog?";
                }

                // The user's No answer returns false, and the directory is not created.
                if(System.Windows.Forms.MessageBox.Show(this, strText, GetMessageTitle(strText), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                    == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }

                try
                {
                    // CreateDirectory also creates any missing parent directories.
                    System.IO.Directory.CreateDirectory(path);
                    return true;
                }
                catch(System.Exception)
                {
                    // A failed creation is reported in the selected language and gives false, and
                    // the exception is not passed on.
                    if(selectedLanguage=="en")
                    {
                        strCaption="Could not create directory.";
                    }
                    else if(selectedLanguage=="no")
                    {
                        strCaption="Kunne ikke opprette mappen.";
                    }
                    else if(selectedLanguage=="de")
                    {
                        strCaption="Kunne ikke oprette mappe.";
                    }
                    else if(selectedLanguage=="fi")
                    {
                        strCaption="Hakemistoa ei voitu luoda.";
                    }
                    else
                    {
                        strCaption="Kunde inte skapa katalogen.";
                    }

                    System.Windows.Forms.MessageBox.Show(strCaption, GetMessageTitle(strCaption), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                string strText="";
                string strCaption=strText;

                // Without createPath, a missing directory gives a message in the selected
                // language, then false.
                if(selectedLanguage=="en")
                {
                    strText="The path is invalid.";
                }
                else if(selectedLanguage=="no")
                {
                    strText="Filbanen er ugyldig.";
                }
                else if(selectedLanguage=="de")
                {
                    strText="Filstien er ugyldig.";
                }
                else if(selectedLanguage=="fi")
                {
                    strText="Hakemistoa ei voitu luoda.";
                }
                else
                {
                    strText="Sökvägen är ogiltig.";
                }

                System.Windows.Forms.MessageBox.Show(strText, GetMessageTitle(strText), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }

            return false;
        }

        /// <summary>
        /// Creates the path not shown to user.
        /// </summary>
        /// <param name="path">The path.</param>
        private bool CreatePath(string path)
        {
            // Same result as ValidPath with creation, but with no prompt or message. Any exception
            // from CreateDirectory just gives false.
            if(System.IO.Directory.Exists(path))
            {
                return true;
            }

            try
            {
                System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch(System.Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Sorts the combo box.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        /// <param name="ascending">True if the values should be sorted ascending, false if they should be sorted descending.</param>
        private void SortComboBox(System.Windows.Forms.ComboBox comboBox, bool ascending)
        {
            // Same insertion sort as SortListView, over the items' ToString texts, comparing with
            // numbers and text only because the overload without dates is used.
            const bool yes=true;
            int indexFirst, indexSecond, indexTemp;
            int itemCount=comboBox.Items.Count;
            bool dialogTryShownDouble=yes;
            bool dialogTryShownDate=yes;
            short failedCount=0;
            short failedInt=0;
            string string1, string2;
            string noSort;
            // The array is built before the empty check; for zero items it has length 0, and the
            // method returns at the next check.
            string[] itemsClone=new string[itemCount];

            if(itemCount < 1)
            {
                return;
            }
            noSort="%&";

            // Load temporary columns
            for(int cnt=0;cnt < itemCount;cnt++)
            {
                itemsClone[cnt]=noSort;
            }

            // Go through all columns and add it to the temporary columns
            for(indexFirst=0;indexFirst < itemCount;indexFirst++)
            {
                for(indexSecond=0;indexSecond < itemCount;indexSecond++)
                {
                    if(ascending == yes)
                    {
                        // Items are read through ToString, so the sort orders their display text
                        // and not the objects themselves.
                        string1=comboBox.Items[indexFirst].ToString();
                        string2=itemsClone[indexSecond];
                    }
                    else
                    {
                        string2=comboBox.Items[indexFirst].ToString();
                        string1=itemsClone[indexSecond];
                    }
                    noSort=itemsClone[indexSecond];

                    // Number parsing is switched off for the rest of the sort after the third
                    // failure, each row's value counted once.
                    if(dialogTryShownDouble == yes)
                    {
                        // Try double (decimal) values
                        try
                        {
                            // Decimal
                            if(strDecimal == ".")
                            {
                                string1=string1.Replace(",", ".");
                                string2 = string2.Replace(",", ".");
                            }
                            if(strDecimal == ",")
                            {
                                string1=string1.Replace(".", ",");
                                string2 = string2.Replace(".", ",");
                            }
                            if (indexSecond == 0)
                                System.Convert.ToDouble(ascending ? string1 : string2);
                        }
                        catch(System.Exception)
                        {
                            failedCount=(short)(failedCount+1);
                            dialogTryShownDouble=failedCount > 2?false:dialogTryShownDouble;
                        }
                    }

                    // This probe is not limited to the first slot, so it runs on every comparison
                    // until it has failed three times. In descending order it reads the slot text.
                    if(dialogTryShownDate == yes)
                    {
                        // Try date (date + time) values
                        try
                        {
                            // Date
                            System.DateTime dateTime=System.Convert.ToDateTime(string1);
                        }
                        catch(System.Exception)
                        {
                            failedInt=(short)(failedInt+1);
                            dialogTryShownDate=failedInt > 2?false:dialogTryShownDate;
                        }
                    }
                                        
                    /* Standard string */
                    if(CompareStrings(string1, string2, dialogTryShownDouble) < 0 && noSort != "%&")
                    {
                        // Slots from indexSecond to the end move down one place; the last slot is
                        // still empty because only indexFirst items have been placed.
                        indexTemp=itemCount-1;
                        if(indexTemp > indexSecond)
                        {
                            do
                            {
                                itemsClone[indexTemp]=itemsClone[indexTemp-1];
                                indexTemp=indexTemp-1;
                            } while(indexTemp > indexSecond);
                        }

                        itemsClone[indexSecond]=comboBox.Items[indexFirst].ToString();
                        indexSecond=itemCount+1;
                    }
                    else if(noSort == "%&")
                    {
                        // The first empty slot takes the item, after every filled slot.
                        itemsClone[indexSecond]=comboBox.Items[indexFirst].ToString();
                        indexSecond=itemCount+1;
                    }
                }

            }

            // Clear target items
            comboBox.Items.Clear();

            // Fill target items
            for(indexTemp=0;indexTemp < itemCount;indexTemp++)
            {
                // The list is refilled with strings, so items that were other objects come back as
                // their text.
                comboBox.Items.Add(itemsClone[indexTemp]);
            }
        }
        
        /// <summary>
        /// Counts the words.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        /// <param name="divider">The divider.</param>
        private int CountWords(string phrase, string divider)
        {
            // Counts each single character equal to divider after trimming, then adds one. Empty
            // input gives 1, a divider longer than one character never matches, and "a,,b" with
            // "," gives 3.
            phrase=phrase.Trim();
            int length;
            int words;
            length=phrase.Length;
            words=0;

            for(int cnt=0;cnt < length;cnt++)
            {
                if(phrase.Substring(cnt, 1) == divider)
                {
                    words=words+1;
                }
            }

            return words +1;
        }

        /// <summary>
        /// Counts the words and uses " " (one space) as the divider.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        private int CountWords(string phrase)
        {
            // Empty or all-space input gives 0. Otherwise the result is spaces + 1, so two spaces
            // in a row add an extra count: "a  b" gives 3.
            phrase=phrase.Trim();
            if(phrase=="")
            {
                return 0;
            }

            int length;
            int words;
            length=phrase.Length;
            words=0;

            for(int cnt=0;cnt < length;cnt++)
            {
                if(phrase.Substring(cnt, 1) == " ")
                {
                    words=words+1;
                }
            }

            return words + 1;
        }

        /// <summary>
        /// Gets the words of a phrase as an array.
        /// </summary>
        /// <param name="phrase">The whole phrase to divide into words.</param>
        /// <param name="divider">Divider</param>
        /// <returns>String array containing the words.</returns>
        private string[] GetWords(string phrase, string divider)
        {
            // The array size comes from CountWords(phrase, divider), which returns at least 1, so
            // empty input gives one "" entry.
            phrase=phrase.Trim();

            string[] words;
            int length;
            int counterWords;
            int indexDivider;
            int startIndex;
            short countWords = (short)CountWords(phrase, divider);
            if (countWords == 0)
            {
                string[] arr = new string[1];
                arr[0] = "";
                return arr;
            }

            words = new string[countWords];

            for(int count=0;count < words.Length;count++)
            {
                words[count]="";
            }

            // counterWords counts the characters since the last divider; at a divider it is the
            // length of the word before it.
            counterWords=-1;
            startIndex=0;
            indexDivider=0;

            for(length=0;length < phrase.Length;length++)
            {
                counterWords=counterWords+1;
                if(phrase.Substring(length, 1).Contains(divider))
                {
                    if(counterWords >= 0)
                    {
                        // Example "a, b,c" with ",": the first comma gives "a" and the second
                        // gives " b", trimmed to "b". Consecutive dividers give empty entries.
                        words[indexDivider]=phrase.Substring(startIndex, counterWords);
                        words[indexDivider]=words[indexDivider].Trim();
                        indexDivider=indexDivider+1;
                    }

                    if(indexDivider == CountWords(phrase, divider))
                    {
                        return words;
                    }
                    // The next word starts just after the divider, and the counter restarts at −1
                    // so the next character counts as 0.
                    startIndex=length+1;
                    counterWords=-1;
                }
            }

            if(phrase.Length > 0)
            {
                // The text after the last divider becomes the final word. Like the others, it is
                // trimmed.
                words[indexDivider]=phrase.Substring(startIndex, counterWords+1).Trim();
            }

            return words;
        }

        /// <summary>
        /// Gets the words of a phrase as an array. This method use " " (space) as the divider.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        /// <returns>String array containing the words.</returns>
        private string[] GetWords(string phrase)
        {
            // Empty input gives an empty array, not an array holding one "".
            phrase=phrase.Trim();
            if(phrase=="")
            {
                return new string[0];
            }

            int length, counterWords;
            int indexDivider;
            int startIndex;
            string[] words=new string[CountWords(phrase)];
            length=0;
            counterWords=0;
            startIndex=0;
            indexDivider=0;

            // The scan starts at index 1 because the trimmed first character cannot be a space,
            // and counterWords becomes the length of the word before each space.
            for(length=1;length < phrase.Length;length++)
            {

                counterWords=counterWords+1;
                if(phrase.Substring(length, 1).Contains(" "))
                {
                    // A space right after another space gives a zero-length word, and it is
                    // skipped.
                    if(counterWords != 0)
                    {
                        words[indexDivider]=phrase.Substring(startIndex, counterWords);
                        indexDivider=indexDivider+1;
                    }

                    if(indexDivider == CountWords(phrase))
                    {
                        return words;
                    }
                    startIndex=length+1;
                    counterWords=-1;
                }
            }

            // The text after the last space becomes the last word. A single character such as "a"
            // becomes the only word because the loop never runs.
            words[indexDivider]=phrase.Substring(startIndex, counterWords+1);
            // The array was sized by counting every space, so the slots left empty by skipped
            // double spaces are cut off: "a  b" gives ["a","b"]. Words are not trimmed here.
            System.Array.Resize(ref words, indexDivider + 1);

            return words;
        }

        /// <summary>
        /// Converts to user access.
        /// </summary>
        /// <param name="i">The i.</param>
        private UserAccess ConvertToUserAccess(short i)
        {
            // Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an English error
            // box and falls back to None.
            if(i==0)
            {
                return UserAccess.None;
            }
            else if(i==1)
            {
                return UserAccess.Limited;
            }
            else if(i==2)
            {
                return UserAccess.Full;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }

        /// <summary>
        /// Counts the server strings. This function use ";" (semicolon) as a divider.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        private int CountServerStrings(string phrase)
        {
            // Counts ';' after trimming and adds one, so empty input gives 1 and "a;" gives 2.
            phrase=phrase.Trim();
            int length;
            int words;
            length=phrase.Length;
            words=0;

            for(int cnt=0;cnt < length;cnt++)
            {
                if(phrase.Substring(cnt, 1) == ";")
                {
                    words=words+1;
                }
            }

            return words +1;
        }

        /// <summary>
        /// Gets the server string array.
        /// </summary>
        /// <param name="phrase">The phrase.</param>
        private string[] GetServerStringArray(string phrase)
        {
            // Empty or blank input gives an empty array.
            phrase=phrase.Trim();
            if(phrase.Trim() == "")
            {
                return new string[0];
            }
            int length;
            int counterWords;
            int indexDivider;
            int startIndex;
            string[] words=new string[CountServerStrings(phrase)];
            counterWords=0;
            startIndex=0;
            indexDivider=0;

            // Splits on ';' the way GetWords(phrase) splits on spaces, but empty entries are kept
            // and each entry is trimmed.
            for(length=1;length < phrase.Length;length++)
            {
                counterWords=counterWords+1;
                if(phrase.Substring(length, 1).Contains(";"))
                {
                    // counterWords is never negative here, so even an empty entry between two
                    // semicolons is stored: "srv1; srv2;;srv3" gives ["srv1","srv2","","srv3"].
                    if(counterWords >= 0)
                    {
                        words[indexDivider]=phrase.Substring(startIndex, counterWords);
                        words[indexDivider]=words[indexDivider].Trim();
                        indexDivider=indexDivider+1;
                    }

                    if(indexDivider==CountServerStrings(phrase))
                    {
                        return words;
                    }
                    startIndex=length+1;
                    counterWords=-1;
                }
            }

            // The text after the last ';' becomes the last entry, so a trailing semicolon adds a
            // final "": "a;" gives ["a",""].
            words[indexDivider]=phrase.Substring(startIndex, counterWords+1).Trim();

            return words;
        }
    }
}
