/*
 * Provides the CurrencyList form's helpers for checking binary file headers, writing a settings
 * file, cleaning file names and paths, Luhn check digits and OCR payment references, wildcard
 * matching, sorting ListView and ComboBox contents, and splitting strings. CreateOCR builds its
 * reference from instance fields and ends it with GetLuhn, whose weighting matches CheckLuhn.
 * SortListView and SortComboBox both compare through CompareStrings, which tries numbers, then
 * dates, then text, and both first normalise decimal separators according to the strDecimal field.
 * The text of ValidPath's prompts and messages depends on selectedLanguage. Each splitter sizes
 * its result array with a matching counter method.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Ekonomi
{
  public partial class CurrencyList : Form
  {
    /// <summary>
    /// Returns true only when the file opens for reading and its first BinaryReader string, which
    /// is length-prefixed, equals "Users" exactly. A missing file, a read past the end or any other
    /// exception gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool LoadUsersTest(string fileName)
    {
      // Starts as null so the catch block can try to close it; if the constructor threw, Close on
      // null throws and the inner catch swallows that.
      FileStream fileStream = null;
      bool result;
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
        try
        {
          fileStream.Close();
        }
        catch (Exception)
        {
        }
        return result = false;
      }
      return true;
    }

    /// <summary>
    /// Same test as LoadUsersTest, except that only the first eight characters must be "Settings",
    /// so a header with more text after that word also passes. A header shorter than eight
    /// characters makes Substring throw, and the catch turns that into false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool LoadSettingsTest(string fileName)
    {
      FileStream fileStream = null;
      bool result;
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
        return result = false;
      }
      return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private bool LoadFileSettings()
    {
      return true;
    }

    /// <summary>
    /// Overwrites mainDirectory + "Ekonomi.bin" with two length-prefixed strings: the text form of
    /// useAdvancedFileSettings, then fileNameFileSettings. mainDirectory is joined without a
    /// separator, so it must already end with one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool SaveFileSettings()
    {
      // The file is opened outside the try, so a failure to create it reaches the caller as an
      // exception instead of a false result.
      FileStream fileStream = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
      BinaryWriter binaryWriter = new BinaryWriter(fileStream);
      bool result;
      try
      {
        // The order of these two writes is the file layout; they must be read back in the same
        // order.
        binaryWriter.Write(useAdvancedFileSettings.ToString());
        binaryWriter.Write(fileNameFileSettings);
      }
      catch (Exception)
      {
        return result = false;
      }
      fileStream.Close();
      return true;
    }

    /// <summary>
    /// Returns fileName with a dot and the extension appended. A null or empty fileName gives "", a
    /// null or empty extension returns fileName unchanged, and every dot is removed from extension,
    /// so ".txt" and "txt" act the same.
    /// </summary>
    private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return "";
      }
      if (string.IsNullOrEmpty(extension))
      {
        return fileName;
      }
      extension = extension.Replace(".", "");
      // The cut is made at the first dot anywhere in the string, not only in the last path
      // segment. Example: "report.old.bin" with "txt" gives "report.txt" here, and
      // "report.old.bin.txt" when removeOtherExtensions is false.
      if (removeOtherExtensions)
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
    /// Validates a number whose last digit is a Luhn check digit. Dashes and spaces are ignored,
    /// digits are read from the right with weights 1, 2, 1, 2, and a product above 9 counts as the
    /// product minus 9. The number is valid when the sum ends in 0. Example: "18" gives 8*1 + 1*2 =
    /// 10, so true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool CheckLuhn(string strValue)
    {
      checked
      {
        strValue = strValue.Replace("-", "");
        strValue = strValue.Replace(" ", "");
        int length = strValue.Length;
        int weight = 1;
        int sum = 0;
        for (int position = length; position > 0; position--)
        {
          int product;
          try
          {
            // Any character that is not a digit makes the conversion throw, and the whole check
            // returns false. An empty string skips the loop, leaves the sum at 0 and so returns
            // true.
            product = System.Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight;
          }
          catch (Exception)
          {
            return false;
          }
          if (product > 9)
          {
            sum += product - 9;
          }
          else
          {
            sum += product;
          }
          weight++;
          if (weight == 3)
          {
            weight = 1;
          }
        }
        return System.Convert.ToString(sum).EndsWith("0");
      }
    }

    /// <summary>
    /// Computes the Luhn check digit to append to strValue so that CheckLuhn accepts the result.
    /// Weighting starts at 2 because the rightmost digit here sits next to the digit still to come.
    /// The digit is 10 minus the last digit of the sum, with 10 turned into 0. Example: "1" gives
    /// sum 2 and so "8", and "18" then passes CheckLuhn.
    /// </summary>
    private string GetLuhn(string strValue)
    {
      checked
      {
        strValue = strValue.Replace("-", "");
        strValue = strValue.Replace(" ", "");
        int length = strValue.Length;
        int weight = 2;
        int sum = 0;
        for (int position = length; position > 0; position--)
        {
          int product;
          try
          {
            product = System.Convert.ToInt16(strValue.Substring(position - 1, 1)) * weight;
          }
          catch (Exception)
          {
            // A non-digit character yields "E" instead of a digit; CreateOCR appends whatever
            // comes back, so "E" would end its reference.
            return "E";
          }
          if (product > 9)
          {
            sum += product - 9;
          }
          else
          {
            sum += product;
          }
          weight++;
          if (weight == 3)
          {
            weight = 1;
          }
        }
        string sumText = System.Convert.ToString(sum);
        string lastDigit = sumText.Substring(sumText.Length - 1, 1);
        int checkDigit = System.Convert.ToInt16(lastDigit);
        checkDigit = 10 - checkDigit;
        if (checkDigit == 10)
        {
          checkDigit = 0;
        }
        return System.Convert.ToString(checkDigit);
      }
    }

    /// <summary>
    /// Reorders the rows by the text in column indexColumn with an insertion sort into a new array,
    /// then replaces every row. A row is placed before the first placed row that it compares lower
    /// than (ascending) or higher than (descending), so equal rows keep their relative order. The
    /// rows are rebuilt as new ListViewItem objects that carry only texts, so no other property of
    /// the original rows is carried over. indexColumn must be a valid subitem index in every row.
    /// </summary>
    private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
    {
      checked
      {
        int itemCount = listView.Items.Count;
        if (itemCount >= 1)
        {
          // SubItems includes the item text at index 0. Each placeholder gets its text plus this
          // many added subitems, one more than the first row has; CloneListViewItem copies one
          // fewer than the placeholder holds, which equals the first row's count.
          short subItemCount = (short)listView.Items[0].SubItems.Count;
          bool tryDouble = true;
          bool tryDate = true;
          // Turned off so the control does not re-sort the rows added at the end.
          listView.Sorting = SortOrder.None;
          this.Cursor = Cursors.WaitCursor;
          // Marks a free slot; a cell whose real text is exactly "%&" is treated as free as well.
          string empty = "%&";
          ListViewItem[] sortedItems = new ListViewItem[itemCount];
          for (int i = 0; i < itemCount; i++)
          {
            sortedItems[i] = new ListViewItem
            {
              Text = empty
            };
            for (int j = 1; j <= subItemCount; j++)
            {
              sortedItems[i].SubItems.Add(empty);
            }
          }
          int doubleErrors = 0;
          int dateErrors = 0;
          // The outer loop takes rows in their current order; the inner loop finds the slot for
          // row i and ends early by pushing k past itemCount.
          for (int i = 0; i < itemCount; i++)
          {
            for (int k = 0; k < itemCount; k++)
            {
              string string1;
              string string2;
              // For descending order the operands are swapped, so the same "less than" test places
              // a row before the first slot holding a smaller value.
              if (ascending)
              {
                string1 = listView.Items[i].SubItems[(int)indexColumn].Text;
                string2 = sortedItems[k].SubItems[(int)indexColumn].Text;
              }
              else
              {
                string2 = listView.Items[i].SubItems[(int)indexColumn].Text;
                string1 = sortedItems[k].SubItems[(int)indexColumn].Text;
              }
              string currentText = sortedItems[k].SubItems[(int)indexColumn].Text;
              bool keep;
              if (tryDouble)
              {
                try
                {
                  // The decimal separator is normalised in string1 and string2, for this parse
                  // test and for the later comparison.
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
                    System.Convert.ToDouble(ascending ? string1 : string2);
                }
                catch (Exception)
                {
                  // Only the row's own text is test-parsed, once per row at k == 0. The third row
                  // whose text fails to parse switches numeric comparison off for the rest of the
                  // sort; rows already placed keep their positions.
                  doubleErrors++;
                  if (doubleErrors <= 2)
                  {
                    keep = tryDouble;
                  }
                  else
                  {
                    keep = false;
                  }
                  tryDouble = keep;
                }
              }
              // Dates follow the same three-failure rule, also tested once per row on the row's
              // own text.
              if (tryDate && k == 0)
              {
                try
                {
                  DateTime dateTime = System.Convert.ToDateTime(ascending ? string1 : string2);
                }
                catch (Exception)
                {
                  dateErrors++;
                  if (dateErrors <= 2)
                  {
                    keep = tryDate;
                  }
                  else
                  {
                    keep = false;
                  }
                  tryDate = keep;
                }
              }
              // CompareStrings still parses each pair itself, so a pair that fails as numbers
              // falls back to dates or text even while tryDouble is on. Example: "9" and "10"
              // compare as 9 < 10, while text order would put "10" first.
              if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 && currentText != empty)
              {
                // Shifts the occupied slots from k onward one place right by copying texts; the
                // last slot is overwritten, and it is still free because fewer than itemCount rows
                // have been placed.
                for (int l = itemCount - 1; l >= k + 1; l += -1)
                {
                  CloneListViewItem(sortedItems[l], sortedItems[l - 1]);
                }
                CloneListViewItem(sortedItems[k], listView.Items[i]);
                k = itemCount + 1;
              }
              else
              {
                // Reaching the first free slot means row i is not lower than any placed row, so it
                // goes right after them.
                if (currentText == empty)
                {
                  CloneListViewItem(sortedItems[k], listView.Items[i]);
                  k = itemCount + 1;
                }
              }
            }
          }
          listView.Items.Clear();
          for (int m = 0; m < itemCount; m++)
          {
            listView.Items.Add(sortedItems[m]);
          }
          this.Cursor = Cursors.Default;
        }
      }
    }

    /// <summary>
    /// Copies the text and the first item1.SubItems.Count - 1 subitem texts from item2 into item1.
    /// If item2 has fewer subitems, the index exception stops the copy and is swallowed, leaving
    /// the remaining cells of item1 as they were.
    /// </summary>
    private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
    {
      try
      {
        item1.Text = item2.Text;
        for (int i = 0; i < item1.SubItems.Count - 1; i++)
        {
          item1.SubItems[i].Text = item2.SubItems[i].Text;
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Tries a numeric comparison first, then a date comparison, then an ordinal culture string
    /// compare. If a number parse fails, dates are tried next when tryDate is set, then text.
    /// </summary>
    private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
    {
      // Both strings must parse under the current culture; if either fails, the pair falls through
      // to the date test or to text.
      if (tryDouble)
      {
        try
        {
          double value1 = System.Convert.ToDouble(string1);
          double value2 = System.Convert.ToDouble(string2);
          if (value1 < value2)
          {
            return -1;
          }
          if (value1 > value2)
          {
            return 1;
          }
          return 0;
        }
        catch (Exception)
        {
        }
      }
      if (tryDate)
      {
        try
        {
          DateTime dateTime = System.Convert.ToDateTime(string1);
          DateTime dateTime2 = System.Convert.ToDateTime(string2);
          if (dateTime < dateTime2)
          {
            return -1;
          }
          if (dateTime > dateTime2)
          {
            return 1;
          }
          return 0;
        }
        catch (Exception)
        {
        }
      }
      // string.Compare without options compares using the current culture; the callers here use
      // only the sign of the result.
      return (short)string.Compare(string1, string2);
    }

    /// <summary>
    /// Passes tryDate as false, so callers of this overload get a numeric and then a text
    /// comparison, never dates.
    /// </summary>
    private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
    {
      return this.CompareStrings(string1, string2, tryDouble, false);
    }

    /// <summary>
    /// Returns true when the trimmed strCheck matches any pattern in strSubStrings. Patterns are
    /// separated by ';' or '|' and trimmed: "%" alone matches anything, "abc" must equal strCheck,
    /// "abc%" is a prefix, "%abc" a suffix and "%abc%" a substring, all case-sensitive. Blank input
    /// on either side gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
    {
      checked
      {
        if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
        {
          strCheck = strCheck.Trim();
          int count = 1;
          // The last character is not counted, so a trailing separator adds no empty pattern.
          // Example: "a;b" gives 2 patterns and "a;" gives 1.
          for (int i = 0; i < strSubStrings.Length - 1; i++)
          {
            if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
            {
              count++;
            }
          }
          string[] subStrings = new string[count];
          for (int i = 0; i < subStrings.Length; i++)
          {
            subStrings[i] = "";
          }
          short index = 0;
          short start = 0;
          // The appended ";;" makes sure the last pattern is followed by a separator; the loop
          // stops before the final ';', and the break stops it once every slot is filled. Example:
          // "abc%;%xyz" splits at indices 4 and 9 into "abc%" and "%xyz".
          strSubStrings += ";;";
          for (int i = 0; i < strSubStrings.Length - 1; i++)
          {
            if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
            {
              subStrings[(int)index] = strSubStrings.Substring((int)start, i - (int)start).Trim();
              start = (short)(i + 1);
              index = (short)(index + 1);
              if ((int)index == subStrings.Length)
              {
                break;
              }
            }
          }
          for (int i = 0; i < subStrings.Length; i++)
          {
            if (subStrings[i] == "%")
            {
              return true;
            }
            // A pattern that is empty without its '%' signs, or longer than strCheck, is skipped.
            // A pattern with '%' only in its middle fits none of the branches below and so never
            // matches.
            if (subStrings[i].Replace("%", "").Length > 0 && subStrings[i].Replace("%", "").Length <= strCheck.Length)
            {
              if (!subStrings[i].Contains("%") && subStrings[i] == strCheck)
              {
                return true;
              }
              // Example: "%fee%" becomes "fee" and matches "Bank fee charge".
              if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%" && subStrings[i].Substring(0, 1) == "%")
              {
                subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 2);
                if (strCheck.Contains(subStrings[i]) || strCheck == subStrings[i])
                {
                  return true;
                }
              }
              else
              {
                // Example: "Bank%" becomes "Bank", which matches "Bank fee" on its first four
                // characters.
                if (subStrings[i].Substring(subStrings[i].Length - 1, 1) == "%")
                {
                  subStrings[i] = subStrings[i].Substring(0, subStrings[i].Length - 1);
                  if (subStrings[i].Length <= strCheck.Length)
                  {
                    string prefix = subStrings[i];
                    if (strCheck.Substring(0, prefix.Length) == prefix)
                    {
                      return true;
                    }
                  }
                }
                else
                {
                  if (subStrings[i].Substring(0, 1) == "%")
                  {
                    subStrings[i] = subStrings[i].Substring(1, subStrings[i].Length - 1);
                    if (subStrings[i].Length <= strCheck.Length)
                    {
                      string suffix = subStrings[i];
                      if (strCheck.Substring(strCheck.Length - subStrings[i].Length, suffix.Length) == suffix)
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
    }

    /// <summary>
    /// Builds an OCR payment reference from the three numbers, placed by ocrCustomerNumberOrder,
    /// ocrBillNumberOrder and ocrOrganisationNumberOrder as positions 1 to 3. A number whose order
    /// is not 1, 2 or 3 is left out, and numbers sharing a position are joined in the order
    /// customer, bill, organisation. Returns "0" when ocrUse is off.
    /// </summary>
    private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
    {
      if (!ocrUse)
      {
        return "0";
      }
      string ocr = "";
      if (ocrCustomerNumberOrder == 1)
      {
        ocr += customerNumber;
      }
      if (ocrBillNumberOrder == 1)
      {
        ocr += billNumber;
      }
      if (ocrOrganisationNumberOrder == 1)
      {
        ocr += organisationNumber;
      }
      if (ocrCustomerNumberOrder == 2)
      {
        ocr += customerNumber;
      }
      if (ocrBillNumberOrder == 2)
      {
        ocr += billNumber;
      }
      if (ocrOrganisationNumberOrder == 2)
      {
        ocr += organisationNumber;
      }
      if (ocrCustomerNumberOrder == 3)
      {
        ocr += customerNumber;
      }
      if (ocrBillNumberOrder == 3)
      {
        ocr += billNumber;
      }
      if (ocrOrganisationNumberOrder == 3)
      {
        ocr += organisationNumber;
      }
      // Padding first takes as much of fillOcrNumber as needed, capped at its length so Substring
      // stays inside it, then tops up with zeros if the fill text was too short.
      if (ocr.Length < (int)minimumOcrNumber)
      {
        short fillLength = (short)(minimumOcrNumber - checked((short)ocr.Length));
        if (checked((int)fillLength) > fillOcrNumber.Length)
        {
          fillLength = checked((short)fillOcrNumber.Length);
        }
        ocr += fillOcrNumber.Substring(0, checked((int)fillLength));
      }
      if (ocr.Length < (int)minimumOcrNumber)
      {
        // Holds 40 zeros; a shortfall of more than 40 makes Substring throw.
        string zeros = "0000000000000000000000000000000000000000";
        ocr += zeros.Substring(0, checked(minimumOcrNumber - ocr.Length));
      }
      short maximum = maximumOcrNumber;
      if (ocr.Length > (int)maximum)
      {
        ocr = ocr.Substring(0, (int)maximum);
      }
      // The length digit is the length as text, or its second character when the length has two or
      // more digits, so lengths 7 and 17 both give "7".
      string lengthDigit = System.Convert.ToString(ocr.Length);
      if (lengthDigit.Length > 1)
      {
        lengthDigit = lengthDigit.Substring(1, 1);
      }
      // The last two characters are replaced by the length digit and the check digit, so the final
      // reference keeps the length measured above. Example: "1234567" padded with fill "000" to a
      // minimum of 10 gives "1234567000"; the length digit is "0", the body becomes "123456700",
      // and GetLuhn adds "4", giving "1234567004". The string needs at least two characters here,
      // or Substring throws.
      ocr = ocr.Substring(0, checked(ocr.Length - 2));
      ocr += lengthDigit;
      return ocr + this.GetLuhn(ocr);
    }

    /// <summary>
    /// When fileName is true, strips the colon, both slashes, '?', '"', '&lt;', '&gt;' and '|'; the
    /// apostrophe and '*' are stripped in either case. Characters are removed, not replaced.
    /// </summary>
    private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
    {
      if (fileName)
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
      path = path.Replace("'", "");
      path = path.Replace("*", "");
      return path;
    }

    /// <summary>
    /// Returns true for an existing directory without any prompt. With createPath, asks in
    /// selectedLanguage whether to create it and returns false on No, or on a failed creation after
    /// showing a message; without createPath, shows an invalid-path message and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
    {
      string errorMessage;
      string invalidMessage;
      if (Directory.Exists(path))
      {
        return true;
      }
      if (createPath)
      {
        string question;
        // Language codes other than "en", "no", "de" and "fi" get the Swedish text; each message
        // below uses the same fallback.
        if (selectedLanguage == "en")
        {
          question = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
        }
        else
        {
          if (selectedLanguage == "no")
          {
            question = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
          }
          else
          {
            if (selectedLanguage == "de")
            {
              question = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
            }
            else
            {
              if (selectedLanguage == "fi")
              {
                question = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
              }
              else
              {
                question = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
              }
            }
          }
        }
        if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
          return false;
        }
        try
        {
          Directory.CreateDirectory(path);
          return true;
        }
        catch (Exception)
        {
          if (selectedLanguage == "en")
          {
            errorMessage = "Could not create directory.";
          }
          else
          {
            if (selectedLanguage == "no")
            {
              errorMessage = "Kunne ikke opprette mappen.";
            }
            else
            {
              if (selectedLanguage == "de")
              {
                errorMessage = "Kunne ikke oprette mappe.";
              }
              else
              {
                if (selectedLanguage == "fi")
                {
                  errorMessage = "Hakemistoa ei voitu luoda.";
                }
                else
                {
                  errorMessage = "Kunde inte skapa katalogen.";
                }
              }
            }
          }
          bool result;
          MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return result = false;
        }
      }
      if (selectedLanguage == "en")
      {
        invalidMessage = "The path is invalid.";
      }
      else
      {
        if (selectedLanguage == "no")
        {
          invalidMessage = "Filbanen er ugyldig.";
        }
        else
        {
          if (selectedLanguage == "de")
          {
            invalidMessage = "Filstien er ugyldig.";
          }
          else
          {
            if (selectedLanguage == "fi")
            {
              invalidMessage = "Hakemistoa ei voitu luoda.";
            }
            else
            {
              invalidMessage = "Sökvägen är ogiltig.";
            }
          }
        }
      }
      MessageBox.Show(invalidMessage, GetMessageTitle(invalidMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      return false;
    }

    /// <summary>
    /// Returns true when the directory exists or could be created and false if creation throws,
    /// without any prompt or message.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool CreatePath(string path)
    {
      if (Directory.Exists(path))
      {
        return true;
      }
      bool result;
      try
      {
        Directory.CreateDirectory(path);
        return true;
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Sorts the entries by their ToString text with the same insertion scheme as SortListView,
    /// comparing through the three-argument CompareStrings. The entries are put back as strings, so
    /// objects of other types are replaced by their text. The count is cast to short in a checked
    /// context, so more than 32767 entries throw an OverflowException.
    /// </summary>
    private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
    {
      checked
      {
        short count = (short)comboBox.Items.Count;
        if (count >= 1)
        {
          bool tryDouble = true;
          bool tryDate = true;
          string empty = "%&";
          string[] sortedItems = new string[(int)count];
          for (int i = 0; i < count; i++)
          {
            sortedItems[i] = empty;
          }
          int doubleErrors = 0;
          int dateErrors = 0;
          for (int i = 0; i < comboBox.Items.Count; i++)
          {
            for (int j = 0; j < count; j++)
            {
              string string1;
              string string2;
              if (ascending)
              {
                string1 = comboBox.Items[i].ToString();
                string2 = sortedItems[j];
              }
              else
              {
                string1 = sortedItems[j];
                string2 = comboBox.Items[i].ToString();
              }
              string currentText = sortedItems[j];
              bool keep;
              if (tryDouble)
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
                  if (j == 0)
                    System.Convert.ToDouble(ascending ? string1 : string2);
                }
                catch (Exception)
                {
                  doubleErrors++;
                  if (doubleErrors <= 2)
                  {
                    keep = tryDouble;
                  }
                  else
                  {
                    keep = false;
                  }
                  tryDouble = keep;
                }
              }
              if (tryDate)
              {
                try
                {
                  DateTime dateTime = System.Convert.ToDateTime(string1);
                }
                catch (Exception)
                {
                  dateErrors++;
                  if (dateErrors <= 2)
                  {
                    keep = tryDate;
                  }
                  else
                  {
                    keep = false;
                  }
                  tryDate = keep;
                }
              }
              if (CompareStrings(string1, string2, tryDouble) < 0 && currentText != empty)
              {
                for (int k = count - 1; k >= j + 1; k += -1)
                {
                  sortedItems[k] = sortedItems[k - 1];
                }
                sortedItems[j] = comboBox.Items[i].ToString();
                j = count + 1;
              }
              else
              {
                if (currentText == empty)
                {
                  sortedItems[j] = comboBox.Items[i].ToString();
                  j = count + 1;
                }
              }
            }
          }
          comboBox.Items.Clear();
          for (int l = 0; l < count; l++)
          {
            comboBox.Items.Add(sortedItems[l]);
          }
        }
      }
    }

    /// <summary>
    /// Returns the number of single characters equal to divider, plus one, after trimming. It never
    /// returns 0: an empty phrase gives 1, and "a;;b" with ";" gives 3.
    /// </summary>
    private int CountWords(string phrase, string divider)
    {
      phrase = phrase.Trim();
      checked
      {
        int length = phrase.Length;
        int count = 0;
        for (int i = 0; i < length; i++)
        {
          if (phrase.Substring(i, 1) == divider)
          {
            count++;
          }
        }
        return count + 1;
      }
    }

    /// <summary>
    /// Counts words separated by single spaces; a blank phrase gives 0, and every space counts, so
    /// "a  b" gives 3 though it holds two words.
    /// </summary>
    private int CountWords(string phrase)
    {
      phrase = phrase.Trim();
      if (phrase == "")
      {
        return 0;
      }
      checked
      {
        int length = phrase.Length;
        int count = 0;
        for (int i = 0; i < length; i++)
        {
          if (phrase.Substring(i, 1) == " ")
          {
            count++;
          }
        }
        return count + 1;
      }
    }

    /// <summary>
    /// Splits the trimmed phrase at each divider character and trims every part. Consecutive
    /// dividers give empty strings, and a trailing divider gives a last empty string. Example: "12;
    /// 34 ;56" with ";" gives "12", "34" and "56"; an empty phrase gives one empty string.
    /// </summary>
    private string[] GetWords(string phrase, string divider)
    {
      phrase = phrase.Trim();
      short wordCount = checked((short)this.CountWords(phrase, divider));
      if (wordCount == 0)
      {
        return new string[]
        {
          ""
        };
      }
      string[] words = new string[(int)wordCount];
      checked
      {
        for (int i = 0; i < words.Length; i++)
        {
          words[i] = "";
        }
        // Starts at -1 because it is incremented before the current character is checked, so at a
        // divider it equals the number of characters since wordStart.
        int wordLength = -1;
        int wordStart = 0;
        int wordIndex = 0;
        for (int i = 0; i < phrase.Length; i++)
        {
          wordLength++;
          if (phrase.Substring(i, 1).Contains(divider))
          {
            if (wordLength >= 0)
            {
              words[wordIndex] = phrase.Substring(wordStart, wordLength);
              words[wordIndex] = words[wordIndex].Trim();
              wordIndex++;
            }
            if (wordIndex == this.CountWords(phrase, divider))
            {
              return words;
            }
            wordStart = i + 1;
            wordLength = -1;
          }
        }
        if (phrase.Length > 0)
        {
          // The last segment is trimmed like the segments before it.
          words[wordIndex] = phrase.Substring(wordStart, wordLength + 1).Trim();
        }
        return words;
      }
    }

    /// <summary>
    /// Splits the trimmed phrase at spaces; a blank phrase gives an empty array. The array is first
    /// sized by CountWords, which counts every space, so "a  b" gets three slots and is returned as
    /// "a" and "b".
    /// </summary>
    private string[] GetWords(string phrase)
    {
      phrase = phrase.Trim();
      if (phrase == "")
      {
        return new string[0];
      }
      checked
      {
        string[] words = new string[this.CountWords(phrase)];
        int wordLength = 0;
        int wordStart = 0;
        int wordIndex = 0;
        // Scanning starts at index 1 with wordLength 0; the phrase is trimmed, so its first
        // character is never a space.
        for (int i = 1; i < phrase.Length; i++)
        {
          wordLength++;
          if (phrase.Substring(i, 1).Contains(" "))
          {
            // Empty words between repeated spaces are skipped, and the array is cut to the
            // words stored.
            if (wordLength != 0)
            {
              words[wordIndex] = phrase.Substring(wordStart, wordLength);
              wordIndex++;
            }
            if (wordIndex == this.CountWords(phrase))
            {
              return words;
            }
            wordStart = i + 1;
            wordLength = -1;
          }
        }
        words[wordIndex] = phrase.Substring(wordStart, wordLength + 1);
        Array.Resize(ref words, wordIndex + 1);
        return words;
      }
    }
    /// <summary>
    /// Maps 0, 1 and 2 to UserAccess.None, Limited and Full; any other value shows an error box and
    /// falls back to None.
    /// </summary>
    private UserAccess ConvertToUserAccess(short i)
    {
      checked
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
        }
      }
    }

    /// <summary>
    /// Counts ';' characters plus one after trimming; an empty phrase gives 1.
    /// </summary>
    private int CountServerStrings(string phrase)
    {
      phrase = phrase.Trim();
      checked
      {
        int length = phrase.Length;
        int count = 0;
        for (int i = 0; i < length; i++)
        {
          if (phrase.Substring(i, 1) == ";")
          {
            count++;
          }
        }
        return count + 1;
      }        
    }

    /// <summary>
    /// Splits the phrase on ';' in the same way as GetWords with a divider. Every part is
    /// trimmed.
    /// </summary>
    private string[] GetServerStringArray(string phrase)
    {
      phrase = phrase.Trim();
      if (phrase.Trim() == "")
      {
        return new string[0];
      }
      checked
      {
        string[] serverStrings = new string[this.CountServerStrings(phrase)];
        int partLength = 0;
        int partStart = 0;
        int partIndex = 0;
        // Scanning starts at index 1, so a ';' as the first character stays inside the first part
        // instead of splitting it off.
        for (int i = 1; i < phrase.Length; i++)
        {
          partLength++;
          if (phrase.Substring(i, 1).Contains(";"))
          {
            if (partLength >= 0)
            {
              serverStrings[partIndex] = phrase.Substring(partStart, partLength);
              serverStrings[partIndex] = serverStrings[partIndex].Trim();
              partIndex++;
            }
            if (partIndex == this.CountServerStrings(phrase))
            {
              return serverStrings;
            }
            partStart = i + 1;
            partLength = -1;
          }
        }
        // The text after the last ';' fills the final slot; a trailing ';' leaves an empty string
        // there.
        serverStrings[partIndex] = phrase.Substring(partStart, partLength + 1).Trim();
        return serverStrings;
      }
        }
    }
}
