/*
 * Helper routines for the form: they check a binary file's header string, write two settings
 * values to a binary file, compute and check Luhn digits, build OCR reference strings, sort
 * ListView and ComboBox contents in place, match text against wildcard patterns, split and count
 * words, and check or create directories with localized prompts. Many of them read form fields
 * such as strDecimal, selectedLanguage, mainDirectory and the ocr settings. CreateOCR gets its
 * final digit from GetLuhn. Both sort routines call CompareStrings for every comparison, and
 * SortListView also copies rows with CloneListViewItem. The GetWords and GetServerStringArray
 * splitters size their result arrays from the matching counting method.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class ExportListDocument : Form
  {
    // Functions

    private bool LoadUsersTest(string fileName)
    {
      // Returns true only when the file opens and the first length-prefixed string read by
      // BinaryReader is exactly "Users". A missing file, a short read or any other exception gives
      // false.
      FileStream usersFile = null;
      try
      {
        usersFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader usersFileReader = new BinaryReader(usersFile); 
        if (usersFileReader.ReadString() != "Users")
        {
          usersFile.Close();
          return false;        
        }
      
        else
        {
          usersFile.Close();
          return true;
        }
      }
      catch (Exception ex) 
      { 
        // If the FileStream constructor threw, usersFile is still null and Close throws as well;
        // this inner catch absorbs that so the method still returns false.
        try
        {
          usersFile.Close();
        }
        catch (Exception ex2) {}
        return false; 
      }
    }

    /// <summary>
    /// Works like LoadUsersTest, but only the first eight characters of the header must be
    /// "Settings", so "Settings2" passes. A header shorter than eight characters makes Substring
    /// throw, and the catch turns that into false.
    /// </summary>
    private bool LoadSettingsTest(string fileName)
    {
      FileStream settingsFile = null;
      try
      {
        settingsFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader settingsFileReader = new BinaryReader(settingsFile); 
        if (settingsFileReader.ReadString().Substring(0,8) != "Settings")
        {
          settingsFile.Close();
          return false;        
        }
      
        else
        {
          settingsFile.Close();
          return true;
        }
      }
      catch (Exception ex) 
      { 
        try
        {
          settingsFile.Close();
        }
        catch (Exception ex2) {}
        return false; 
      }
    }


    private bool LoadFileSettings()
    {
      return true;
    }

  
    private bool SaveFileSettings()
    {
      // FileMode.Create overwrites Ekonomi.bin each time. mainDirectory is joined without a
      // separator, so it must already end with one. Errors opening the file are outside the try
      // and reach the caller.
      FileStream Fs = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create); 
      BinaryWriter Writer = new BinaryWriter(Fs);
      try
      {
        // Two length-prefixed strings are written in this order: the flag as its ToString text,
        // then the file name. Any reader must read them back in the same order.
        Writer.Write(useAdvancedFileSettings.ToString());
        Writer.Write(fileNameFileSettings);
      }
      catch (Exception ex) { return false; }

      Fs.Close();
      return true;
    }


    /// <summary>
    /// Returns "" for a null or empty name and the name unchanged for a null or empty extension.
    /// Dots are stripped from the extension, so ".pdf" and "pdf" act alike. With
    /// removeOtherExtensions, everything from the first dot in the whole string is cut first.
    /// Example: "report.2020.txt" with "pdf" gives "report.pdf" when true and "report.2020.txt.pdf"
    /// when false.
    /// </summary>
    private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions) 
    {
      if(string.IsNullOrEmpty(fileName))
      {
        return "";
      }
      if (string.IsNullOrEmpty(extension))
      {
        return fileName;
      }
      extension = extension.Replace(".", "");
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
    
    
    /// <summary>
    /// Dashes and spaces are removed, then digits are read right to left with weights 1, 2, 1, 2.
    /// Products above 9 are reduced by 9, and the number is valid when the sum ends in 0. Example:
    /// "18" gives 8×1 + 1×2 = 10, so true. Any other character makes Convert.ToInt16 throw and
    /// returns false; an empty string sums to 0 and counts as valid.
    /// </summary>
    private bool CheckLuhn(string strValue)
    {
      int stringLength = strValue.Length;
      short multiple;
      short sum = 0;
      int index;
      short number = 0;
      multiple = 1;

      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      stringLength = strValue.Length;

      for (index = stringLength; index > 0; index--) 
      {
        try 
        {
          number = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * multiple);
        }    
        catch (Exception ex)
        {
          return false;
        }

        if (number > 9)
        {
          sum = (short)(sum + number - 9);
        }
        else
        {
          sum = (short)(number + sum);
        }
        // The weight alternates by counting up and wrapping 3 back to 1.
        multiple = (short)(multiple + 1);
        if (multiple == 3)
        {
          multiple = 1;
        }
      }
      return Convert.ToString(sum).EndsWith("0"); 
    }


    /// <summary>
    /// Computes the digit to append. Weights start at 2 on the rightmost digit because the check
    /// digit is not yet present, and the result is 10 minus the last digit of the sum, with 10
    /// mapped to 0. Example: "1" gives sum 2, so "8", and "18" then passes CheckLuhn. A non-digit
    /// character returns "E" instead of a digit.
    /// </summary>
    private string GetLuhn(string strValue)
    {
      int stringLength = strValue.Length;
      short multiple;
      short sum = 0;
      short checkSum;
      int index;
      string checkString;
      short number = 0;
      multiple = 2;
      string retval = "";

      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      stringLength = strValue.Length;

      for (index = stringLength; index > 0; index--) 
      {
        try 
        {
          number = (short)(Convert.ToInt16(strValue.Substring(index - 1, 1)) * multiple);
        }    
        catch (Exception ex)
        {
          return "E";
        }

        if (number > 9)
        {
          sum = (short)(sum + number - 9);
        }
        else
        {
          sum = (short)(number + sum);
        }
        multiple = (short)(multiple + 1);
        if (multiple == 3)
        {
          multiple = 1;
        }
      }
      // Taking the last character of the sum's decimal text gives sum mod 10 for the non-negative
      // sums this loop produces.
      checkString = Convert.ToString(sum);
      checkString = checkString.Substring(checkString.Length - 1, 1);
      checkSum = (short)(10 - Convert.ToInt16(checkString));
      if (checkSum == 10)
      {
        checkSum = 0;
      }

      return Convert.ToString(checkSum);
    }

               



    /// <summary>
    /// Insertion sort on the text of column indexColumn, where 0 is the item's own text. Each
    /// source item goes into a scratch array of placeholder items, either in front of the first
    /// filled slot it should precede or into the first empty slot. Comparisons are strict, so equal
    /// values keep their original order. CompareStrings tries numbers, then dates, then text, until
    /// repeated parse failures switch the number or date tries off. Work grows with the square of
    /// the item count.
    /// </summary>
    private void SortListView(ListView listView, short indexColumn, bool ascending)
    // Function to sort a list view control ascending or descending
    {
      int i, j;
      const bool TRY_DOUBLE = true;
      const bool TRY_DATE = true;
      int countItems = listView.Items.Count;
      if (countItems < 1)
      {
        return;
      }
      // The first item's sub-item count sizes every placeholder, so all rows are taken to have
      // that many sub-items.
      short numSubItems = (short)listView.Items[0].SubItems.Count;
      bool removeFDOEstimate;
      bool removeSOEstimate;
      // The marker text "%&" identifies a scratch slot that is not yet filled.
      string stringTemp = "%&";

      // Built-in sorting is turned off so the control does not reorder the items re-added at the
      // end.
      listView.Sorting = SortOrder.None;
      this.Cursor = Cursors.WaitCursor;
      removeFDOEstimate = TRY_DOUBLE;
      removeSOEstimate = TRY_DATE;
      stringTemp = "%&";
      string s1;
      string s2;
      string s3;
      ListViewItem[] itemsTemp = new ListViewItem[countItems];
      // Each placeholder holds the marker in its text and in numSubItems added sub-items.
      for (i = 0; i < countItems; i++)
      {
        itemsTemp[i] = new ListViewItem();
        itemsTemp[i].Text = stringTemp;
        for (j = 0; j < numSubItems; j++)
        {
          itemsTemp[i].SubItems.Add(stringTemp);
        }
      }

      bool allowDouble;
      bool allowDate;
      int errorCountDouble = 0;
      int errorCountDate = 0;

      for (i = 0; i < countItems; i++)
      {
        for (j = 0; j < countItems; j++)
        {
          // s1 is the left operand and s3 the right. Ascending tests source < slot; descending
          // tests slot < source, so a descending item goes in front of the first smaller slot. s2
          // always keeps the slot's raw text for the empty-slot check.
          if (ascending == true)
          {
            s1 = listView.Items[i].SubItems[indexColumn].Text;
            s3 = itemsTemp[j].SubItems[indexColumn].Text;
          }
          else
          {
            s3 = listView.Items[i].SubItems[indexColumn].Text;
            s1 = itemsTemp[j].SubItems[indexColumn].Text;
          }
          s2 = itemsTemp[j].SubItems[indexColumn].Text;
          if (removeFDOEstimate == true)
          {
            try
            {
              // Both compared values are converted to the local decimal sign, so they may
              // differ from the raw cell text in the separator.
              if (strDecimal == ".")
              {
                s1 = s1.Replace(",", ".");
                s3 = s3.Replace(",", ".");
              }
              if (strDecimal == ",")
              {
                s1 = s1.Replace(".", ",");
                s3 = s3.Replace(".", ",");
              }
              // The number test parses the source value once per item, at j == 0. The third
              // failure switches numeric comparison off for the rest of the sort. Example: with
              // strDecimal "," the text "1.5" is compared as "1,5".
              if (j == 0)
                Convert.ToDouble(ascending ? s1 : s3);
            }
            catch (Exception ex)
            {
              errorCountDouble = errorCountDouble + 1;
              if (errorCountDouble > 2)
              {
                allowDouble = false;
              }
              else
              {
                allowDouble = removeFDOEstimate;
              }
              removeFDOEstimate = allowDouble;
            }
          }
          // Dates get the same treatment: the source value is parsed once per item, and the third
          // failure stops date comparison.
          if (removeSOEstimate == true && j == 0)
          {
            try
            {
              DateTime dat = Convert.ToDateTime(ascending ? s1 : s3);
            }
            catch (Exception ex)
            {
              errorCountDate = errorCountDate + 1;
              if (errorCountDate > 2)
              {
                allowDate = false;
              }
              else
              {
                allowDate = removeSOEstimate;
              }
              removeSOEstimate = allowDate;
            }
          }
          // A smaller source value is inserted at j. Later slots shift right by one, overwriting
          // the last slot, which is still a placeholder while items remain. Setting j past the end
          // stops the scan.
          if ((CompareStrings(s1, s3, removeFDOEstimate, removeSOEstimate) < 0) && (s2 != stringTemp))
          {
            for (int k = countItems - 1; k > j; k--)
            {
              CloneListViewItem(itemsTemp[k], itemsTemp[k - 1]);
            }
            CloneListViewItem(itemsTemp[j], listView.Items[i]);
            j = countItems + 1;
          }
          else if (s2 == stringTemp)
          {
            // Reaching the first placeholder means no filled slot is larger, so the item goes
            // right after the filled part.
            CloneListViewItem(itemsTemp[j], listView.Items[i]);
            j = countItems + 1;
          }
        }
      }

      // The control is refilled with the scratch items. These are new objects that carry only
      // copied texts, and the wait cursor is then reset.
      listView.Items.Clear();
      for (int i3 = 0; i3 < countItems; i3++)
      {
        listView.Items.Add(itemsTemp[i3]);
      }
      this.Cursor = Cursors.Default;
    }


    /// <summary>
    /// Copies item2's text and sub-item texts into item1 for indices up to item1's sub-item count
    /// minus two. An index error when item2 has fewer sub-items is swallowed, leaving the rest of
    /// item1 as it was.
    /// </summary>
    private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
    // Function to clone one listview item to another
    {
      try
      {
        item1.Text = item2.Text;
        for (int i = 0; i < item1.SubItems.Count - 1; i++)
        {
          item1.SubItems[i].Text = item2.SubItems[i].Text;
        }
      }
      catch (Exception ex) {}
    }


    private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
    // Function to compare strings. returns 0 if strings equal,
    // returns 1 if string1 > string2, returns -1 if string1 < string2
    {
      // If a number parse fails, dates are tried next when tryDate is set, then text.
      if (tryDouble == true)
      {
        try
        {
          // Both strings must parse for a numeric result; if either fails, the exception is
          // swallowed and the date step follows. Example: "10" against "9" gives 1 here, while as
          // text it would compare lower.
          double double1 = Convert.ToDouble(string1);
          double double2 = Convert.ToDouble(string2);
          if (double1 < double2)
          {
            return -1;
          }
          if (double1 > double2)
          {
            return 1;
          }
          return 0;
        }
        catch (Exception ex) {}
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
          if (date1 > date2)
          {
            return 1;
          }
          return 0;
        }
        catch (Exception ex) {}
      }
      // The culture-sensitive text fallback passes on String.Compare's sign, which need not be
      // exactly 1 or -1. The callers in this code only test for < 0.
      return (short)String.Compare(string1, string2);
    }


    private short CompareStrings(string string1, string string2, bool tryDouble)
    // Function to compare strings. returns 0 if strings equal,
    // returns 1 if string1 > string2, returns -1 if string1 < string2
    {
      // Leaves the date step out, so only numbers and text are compared.
      return CompareStrings(string1, string2, tryDouble, false);
    }


    private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
    // Function to check strCheck for same value as strSubStrings,
    // strSubStrings can have multiple string separated by ; or |,
    // also it can contain wildcard % for wildcard characters on either side
    {
      // Blank input on either side gives false. strCheck is trimmed, and every comparison is
      // case-sensitive.
      if ((strSubStrings.Trim() != "") && (strCheck.Trim() != ""))
      {
        strCheck = strCheck.Trim();
        string[] strValues;
        int i, j;
        short countStrings = 1;
        short startCharIndex;
        short extractedChars;
        // Counts separators to size the array. The last character is not examined, so a trailing
        // ";" adds no pattern; for example, "a;b;" yields two patterns.
        for (i = 0; i < strSubStrings.Length - 1; i++)
        {
          if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|"))
          {
            countStrings = (short)(countStrings + 1);
          }
        }
        strValues = new string[countStrings];
        for (startCharIndex = 0; startCharIndex < strValues.Length; startCharIndex++)
        {
          strValues[startCharIndex] = "";
        }
        extractedChars = 0;
        startCharIndex = 0;
        // Appending ";;" puts a separator after the final pattern so it is cut off like the
        // others. The loop stops once the array is full.
        strSubStrings = strSubStrings + ";;";
        for (i = 0; i < strSubStrings.Length - 1; i++)
        {
          if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|"))
          {
            strValues[extractedChars] = strSubStrings.Substring(startCharIndex, i - startCharIndex);
            strValues[extractedChars] = strValues[extractedChars].Trim();
            startCharIndex = (short)(i + 1);
            extractedChars = (short)(extractedChars + 1);
            if (extractedChars == strValues.Length)
            {
              break;
            }
          }
        }
        // A lone "%" matches anything. No "%" needs exact equality, "%x%" a substring, "x%" a
        // prefix and "%x" a suffix. Patterns whose text without "%" is empty or longer than
        // strCheck are skipped, and a "%" only in the middle matches nothing. Example: "inv%;%12"
        // against "Invoice 12" fails the prefix on case and matches the suffix, so true.
        for (i = 0; i < strValues.Length; i++)
        {
          if (strValues[i] == "%")
          {
            return true;
          }
          if ((strValues[i].Replace("%", "").Length > 0) && (strValues[i].Replace("%", "").Length <= strCheck.Length))
          {
            if (strValues[i].Contains("%") == false)
            {
              if (strValues[i] == strCheck)
              {
                return true;
              }
            }
            else if ((strValues[i].Substring(strValues[i].Length - 1, 1) == "%") && (strValues[i].Substring(0, 1) == "%"))
            {
              strValues[i] = strValues[i].Substring(1, strValues[i].Length - 2);
              if (strCheck.Contains(strValues[i]) || (strCheck == strValues[i]))
              {
                return true;
              }
            }
            else if (strValues[i].Substring(strValues[i].Length - 1, 1) == "%")
            {
              strValues[i] = strValues[i].Substring(0, strValues[i].Length - 1);
              if (strValues[i].Length <= strCheck.Length)
              {
                string strTemp = strValues[i];
                if (strCheck.Substring(0, strTemp.Length) == strTemp)
                {
                  return true;
                }
              }
            }
            else if (strValues[i].Substring(0, 1) == "%")
            {
              strValues[i] = strValues[i].Substring(1, strValues[i].Length - 1);
              if (strValues[i].Length <= strCheck.Length)
              {
                string strTemp;
                strTemp = strValues[i];
                if (strCheck.Substring(strCheck.Length - strValues[i].Length, strTemp.Length) == strTemp)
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
   

    private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
    // Function to create OCR from the parameter strings using the order that settings specify, always with luhn
    {
      // With OCR turned off, the fixed text "0" is returned.
      if (ocrUse == false)
      {
        return "0";
      }

      string strOCR = "";

      // Parts are appended by their order settings, 1 then 2 then 3. A part whose setting is none
      // of these is left out, and parts sharing a value follow in customer, bill, organisation
      // order.
      if (ocrCustomerNumberOrder == 1)
      {
        strOCR = strOCR + customerNumber;
      }
      if (ocrBillNumberOrder == 1)
      {
        strOCR = strOCR + billNumber;
      }
      if (ocrOrganisationNumberOrder == 1)
      {
        strOCR = strOCR + organisationNumber;
      }
      if (ocrCustomerNumberOrder == 2)
      {
        strOCR = strOCR + customerNumber;
      }
      if (ocrBillNumberOrder == 2)
      {
        strOCR = strOCR + billNumber;
      }
      if (ocrOrganisationNumberOrder == 2)
      {
        strOCR = strOCR + organisationNumber;
      }
      if (ocrCustomerNumberOrder == 3)
      {
        strOCR = strOCR + customerNumber;
      }
      if (ocrBillNumberOrder == 3)
      {
        strOCR = strOCR + billNumber;
      }
      if (ocrOrganisationNumberOrder == 3)
      {
        strOCR = strOCR + organisationNumber;
      }
      short fillCharacters;
      short ocrLength;
      string ocrLengthString;

      // Cut with min length
      if (strOCR.Length < minimumOcrNumber)
      {
        // Short results are padded first with the start of fillOcrNumber, then with zeros up to
        // minimumOcrNumber.
        fillCharacters = (short)(minimumOcrNumber - strOCR.Length);
        if (fillCharacters > fillOcrNumber.Length)
        {
          fillCharacters = (short)fillOcrNumber.Length;
        }
        strOCR = strOCR + fillOcrNumber.Substring(0, fillCharacters);
      }
      if (strOCR.Length < minimumOcrNumber)
      {
        string stringTemp = "0000000000000000000000000000000000000000";
        strOCR = strOCR + stringTemp.Substring(0, minimumOcrNumber - strOCR.Length);
      }

      // Cut with max length
      ocrLength = maximumOcrNumber;
      if (strOCR.Length > ocrLength)
      {
        strOCR = strOCR.Substring(0, ocrLength);
      }

      // The last two characters are replaced by one length digit, the last digit when the length
      // has two, and the Luhn digit restores the length. Example: parts "123" and "4567", minimum
      // 10, fill "00": padding gives "1234567000", and length 10 gives digit "0". That yields
      // "123456700", whose Luhn digit 4 makes "1234567004".
      ocrLengthString = Convert.ToString(strOCR.Length);
      if (ocrLengthString.Length > 1)
      {
        ocrLengthString = ocrLengthString.Substring(1, 1);
      }
      strOCR = strOCR.Substring(0, strOCR.Length - 2);
      strOCR = strOCR + ocrLengthString;

      // A non-digit in any part makes GetLuhn return "E", which is appended as it is.
      return (strOCR + GetLuhn(strOCR));
    }
  
  
    private string RemoveInvalidPathChar(string path, bool fileName)
    // Function to remove invalid chars in path or filename (fileName = true)
    {
      // Apostrophes and asterisks are removed in both modes. In file-name mode, separators and the
      // other characters below are removed too, so "a/b:c.txt" becomes "abc.txt". Characters are
      // dropped, not replaced.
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


    private bool ValidPath(string path, bool createPath) 
    // Create path and give a default filename in the calling code to make a path to a file
    {
      // An existing directory passes without a dialog. Otherwise, with createPath the user is
      // asked in the selected language (any code but en, no, de or fi gets the Swedish text), and
      // the directory is created on yes. Without createPath, a missing directory is reported as an
      // invalid path. Every other outcome returns false.
      if (Directory.Exists(path))
      {
        return true;
      }
      else
      {
        if (createPath == true)
        {
          string messageCreateDirectory;
          if (selectedLanguage == "en")
          {
            messageCreateDirectory = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
          }
          else if (selectedLanguage == "no")
          {
            messageCreateDirectory = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
          }
          else if (selectedLanguage == "de")
          {
            messageCreateDirectory = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
          }
          else if (selectedLanguage == "fi")
          {
            messageCreateDirectory = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
          }
          else
          {
            messageCreateDirectory = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
          }
          if (MessageBox.Show(this, messageCreateDirectory, GetMessageTitle(messageCreateDirectory), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          {
            return false;
          }

          try
          {
            // CreateDirectory also creates missing parent directories. Any failure shows a message
            // and returns false.
            Directory.CreateDirectory(path);
            return true;
          }
          catch
          {
            string messageFailCreateDirectory;
            if (selectedLanguage == "en")
            {
              messageFailCreateDirectory = "Could not create directory.";
            }
            else if (selectedLanguage == "no")
            {
              messageFailCreateDirectory = "Kunne ikke opprette mappen.";
            }
            else if (selectedLanguage == "de")
            {
              messageFailCreateDirectory = "Kunne ikke oprette mappe.";
            }
            else if (selectedLanguage == "fi")
            {
              messageFailCreateDirectory = "Hakemistoa ei voitu luoda.";
            }
            else
            {
              messageFailCreateDirectory = "Kunde inte skapa katalogen.";
            }
            MessageBox.Show(messageFailCreateDirectory , GetMessageTitle(messageFailCreateDirectory), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
          }
        }
        else
        {
          string messageInvalidPath;
          if (selectedLanguage == "en")
          {
            messageInvalidPath = "The path is invalid.";
          }
          else if (selectedLanguage == "no")
          {
            messageInvalidPath = "Filbanen er ugyldig.";
          }
          else if (selectedLanguage == "de")
          {
            messageInvalidPath = "Filstien er ugyldig.";
          }
          else if (selectedLanguage == "fi")
          {
            messageInvalidPath = "Hakemistoa ei voitu luoda.";
          }
          else
          {
            messageInvalidPath = "Sökvägen är ogiltig.";
          }
          MessageBox.Show(messageInvalidPath , GetMessageTitle(messageInvalidPath), MessageBoxButtons.OK, MessageBoxIcon.Information);
          return false;
        }
      }
    }


    private bool CreatePath(string path) 
    {
      // Same check and creation as ValidPath but without any dialog; any failure returns false.
      if (Directory.Exists(path))
      {
        return true;
      }
      else
      {
        try
        {
          Directory.CreateDirectory(path);
          return true;
        }
        catch
        {
          return false;
        }
      }
    }


    private void SortComboBox(ComboBox comboBox, bool ascending)
    // Function to sort a combobox ascending or descending
    {
      // Same insertion scheme as SortListView, applied to each item's ToString text, with
      // placeholders held as plain strings. The list is rebuilt from these strings, so non-string
      // item objects are replaced by their text.
      int i, j;
      short countItems = (short)comboBox.Items.Count;
      if (countItems < 1)
      {
        return;
      }
      const bool TRY_DOUBLE = true;
      const bool TRY_DATE = true;
      string[] itemsTemp = new string[countItems];
      bool removeFDOEstimate;
      bool removeSOEstimate;
      string stringTemp;
      int errorCountDouble;
      int errorCountDate;
      stringTemp = "%&";
      for (j = 0; j < countItems; j++)
      {
        itemsTemp[j] = stringTemp;
      }
      removeFDOEstimate = TRY_DOUBLE;
      removeSOEstimate = TRY_DATE;
      errorCountDouble = 0;
      errorCountDate = 0;
      bool allowDouble;
      bool allowDate;
      for (i = 0; i < countItems; i++)
      {
        for (j = 0; j < countItems; j++)
        {
          string s1;
          string s2;
          string s3;
          // Ascending puts the source text in s1 and the slot in s2; descending swaps them. s3
          // keeps the raw slot text for the placeholder check, and only the compared copies get
          // their decimal sign normalized.
          if (ascending == true)
          {
            s1 = comboBox.Items[i].ToString();
            s3 = itemsTemp[j];
            s2 = s3;
          }
          else
          {
            s2 = comboBox.Items[i].ToString();
            s3 = itemsTemp[j];
            s1 = s3;
          }
          if (removeFDOEstimate == true)
          {
            try
            {
              if (strDecimal == ".")
              {
                s1 = s1.Replace(",", ".");
                s2 = s2.Replace(",", ".");
              }
              if (strDecimal == ",")
              {
                s1 = s1.Replace(".", ",");
                s2 = s2.Replace(".", ",");
              }
              if (j == 0)
                Convert.ToDouble(ascending ? s1 : s2);
            }
            catch (Exception ex)
            {
              errorCountDouble = errorCountDouble + 1;
              if (errorCountDouble > 2)
              {
                allowDouble = false;
              }
              else
              {
                allowDouble = removeFDOEstimate;
              }
              removeFDOEstimate = allowDouble;
            }
          }
          if (removeSOEstimate == true)
          {
            try
            {
              DateTime dat = Convert.ToDateTime(s1);
            }
            catch (Exception ex)
            {
              errorCountDate = errorCountDate + 1;
              if (errorCountDate > 2)
              {
                allowDate = false;
              }
              else
              {
                allowDate = removeSOEstimate;
              }
              removeSOEstimate = allowDate;
            }
          }
          // The three-argument CompareStrings orders combo items as numbers or text, never as
          // dates. Setting j past the end and continuing ends the scan. A filled slot that is not
          // larger moves on to the next j, and the first placeholder receives the item.
          if ((CompareStrings(s1, s2, removeFDOEstimate) < 0) && (s3 != stringTemp))
          {
            for (int k = countItems - 1; k > j; k--)
            {
              itemsTemp[k] = itemsTemp[k - 1];
            }
            itemsTemp[j] = comboBox.Items[i].ToString();
            j = countItems + 1;
            continue;
          }
          if (s3 != stringTemp)
          {
            continue;
          }
          itemsTemp[j] = comboBox.Items[i].ToString();
          j = countItems + 1;
        }
      }

      // Updates combobox values with temp values
      comboBox.Items.Clear();
      for (int i2 = 0; i2 < countItems; i2++)
      {
        comboBox.Items.Add(itemsTemp[i2]);
      }
    }


    private int CountWords(string phrase, string divider)
    // Function to count how many words there are in phrase divided by divider
    {
      // Counts single characters equal to divider and adds one, so the result is at least 1, even
      // for an empty phrase. A divider longer than one character never matches. Example: "a;;b"
      // with ";" gives 3.
      phrase = phrase.Trim();
      int numWords  = 0;
      int phraseLength = phrase.Length;
      for (int i = 0; i < phraseLength; i++)
      {
        if (phrase.Substring(i, 1).Equals(divider, StringComparison.Ordinal))
        {
          numWords = numWords + 1;
        }
      }
      return (numWords + 1);
    }


    private int CountWords(string phrase)
    // Function to count how many words there are in phrase, one word must be divided by space
    {
      // Blank input gives 0; otherwise the result is the number of spaces plus one, so "a  b" with
      // two spaces counts 3.
      phrase = phrase.Trim();
      if (phrase == "")
      {
        return 0;
      }
      int numWords  = 0;
      int phraseLength = phrase.Length;
      for (int i = 0; i < phraseLength; i++)
      {
        if (phrase.Substring(i, 1) == " ")
        {
          numWords = numWords + 1;
        }
      }
      return (numWords + 1);
    }


    private string[] GetWords(string phrase, string divider)
    // Function to put all words in a string array
    {
      // Cuts the trimmed phrase at each divider and trims each piece. Empty pieces are kept, so
      // "a;;b" gives "a", "", "b" and "a;" gives "a", "". An empty phrase returns one empty string
      // because CountWords reports 1.
      phrase = phrase.Trim();
      short numWords;
      numWords = (short)CountWords(phrase, divider);
      if (numWords == 0)
      {
        string[] errorRet = {""};
        return errorRet;
      }
      string[] words = new string[numWords];
      for (int i = 0; i < words.Length; i++)
      {
        words[i] = "";
      }
      // countChar counts characters since the last divider. It starts at -1 so it equals the piece
      // length when the next divider is reached.
      int countChar = -1;
      int startSearchIndex =0;
      short indexWord = 0;
      for (int j = 0; j < phrase.Length; j++)
      {
        countChar = countChar + 1;
        if (phrase.Substring(j, 1).Contains(divider))
        {
          if (countChar >= 0)
          {
            words[indexWord] = phrase.Substring(startSearchIndex, countChar);
            words[indexWord] = words[indexWord].Trim();
            indexWord = (short)(indexWord + 1);
          }
          if (indexWord == CountWords(phrase, divider))
          {
            return words;
          }
          else
          {
            startSearchIndex = j + 1;
            countChar = -1;
          }
        }
      }
      if (phrase.Length > 0)
      {  
        // After the loop the remaining characters form the last word, which is trimmed like
        // the earlier ones.
        words[indexWord] = phrase.Substring(startSearchIndex, countChar + 1).Trim();
      }
      return words;
    }


    private string[] GetWords(string phrase)
    // Function to put all words in a string array
    {
      // Splits on spaces, treating a run of spaces as one. A space right after another produces no
      // word, and Array.Resize drops the unused slots. Example: "a   b" sizes the array to 4,
      // fills "a" and "b", and returns two items.
      phrase = phrase.Trim();
      if (phrase == "")
      {
        return new string[0];
      }
      string[] words = new string[this.CountWords(phrase)];
      int countChar = 0;  
      int startSearchIndex = 0;
      int indexWord = 0;
      // The scan starts at index 1 because the trimmed phrase cannot begin with a space. countChar
      // then equals the length of the word before each space.
      for (int i = 1; i < phrase.Length; i++)
      { 
        countChar = countChar + 1;
        if (phrase.Substring(i, 1).Contains(" "))
        {
          if (countChar != 0)
          {
            words[indexWord] = phrase.Substring(startSearchIndex, countChar);
            indexWord = indexWord + 1;
          }
          if (indexWord == CountWords(phrase))
          {
            return words;
          }
          else
          {
            startSearchIndex = i + 1;
            countChar = -1;
          }
        }
      }
      words[indexWord] = phrase.Substring(startSearchIndex, countChar + 1);
      Array.Resize(ref words, indexWord + 1);
      return words;
    }


  

    private UserAccess ConvertToUserAccess(short i)
    {
      // Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and returns
      // None.
      if (i == 0)
      {
        return UserAccess.None;
      }
      if (i == 1)
      {
        return UserAccess.Limited;
      }
      if (i == 2)
      {
        return UserAccess.Full;
      }
      MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      return UserAccess.None;
    }


    private int CountServerStrings(string phrase)
    // Function to count how many words there are in phrase divided by ;
    {
      // Returns the number of semicolons plus one, so an empty phrase still counts 1.
      // GetServerStringArray sizes its array from this count.
      phrase = phrase.Trim();
      int numWords  = 0;
      int phraseLength = phrase.Length;
      for (int i = 0; i < phraseLength; i++)
      {
        if (phrase.Substring(i, 1) == ";")
        {
          numWords = numWords + 1;
        }
      }
      return (numWords + 1);
    }


    /// <summary>
    /// Splits on ";" and trims each piece; an empty or blank phrase gives an empty array.
    /// </summary>
    private string[] GetServerStringArray(string phrase)
    // Function to put all words in a string array divided by ;
    {
      phrase = phrase.Trim();
      if (phrase.Trim() == "")
      {
        return new string[0];
      }
      // Unlike GetWords on spaces, empty pieces are kept here, so "a;;b" gives "a", "", "b", and
      // the array is never resized.
      string[] words = new string[this.CountServerStrings(phrase)];
      int countChar = 0;  
      int startSearchIndex = 0;
      int indexWord = 0;
      // The scan starts at index 1, so the character at index 0 never ends a piece. countChar is
      // the length of the piece before each semicolon.
      for (int i = 1; i < phrase.Length; i++)
      { 
        countChar = countChar + 1;
        if (phrase.Substring(i, 1).Contains(";"))
        {
          if (countChar >= 0)
          {
            words[indexWord] = phrase.Substring(startSearchIndex, countChar);
            words[indexWord] = words[indexWord].Trim();
            indexWord = indexWord + 1;
          }
          if (indexWord == CountServerStrings(phrase))
          {
            return words;
          }
          else
          {
            startSearchIndex = i + 1;
            countChar = -1;
          }
        }
      }
      words[indexWord] = phrase.Substring(startSearchIndex, countChar + 1).Trim();
      return words;
    }
  }
}
