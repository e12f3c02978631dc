/*
 * Holds helper methods of the EmailList form. They check the headers of binary users and settings
 * files and write a settings file. They compute Luhn check digits and build an OCR reference on
 * top of them. They also sort list views and combo boxes, match wildcard patterns, check
 * directories and split strings. Both sort methods fill a temporary array by insertion, normalise
 * decimal signs from strDecimal, and compare through CompareStrings, which tries numbers, then
 * dates, then text. Each splitting method pairs a counter that sizes its result array with a
 * walker that fills it.
 */
namespace Ekonomi
{
  using System;
  using System.Windows.Forms;
  using System.DirectoryServices;
  using System.Management;
  using Microsoft.Win32;
  using System.IO;
  using System.IO.Compression;

  public partial class EmailList : System.Windows.Forms.Form
  {
    /// Language used in message boxes
    /// Decimal (, or .)
    public string strDecimal;
    /// Directory of the program
    public string mainDirectory;
    /// True => uses advanced file settings
    private bool useAdvancedFileSettings;
    /// Uses advanced filename
    private string fileNameFileSettings;
    /// OCR is used
    private bool ocrUse;
    /// Order of customer number (0 => OCR not used, 1=1. number, 2=2. number, 3=3.number)
    private short ocrCustomerNumberOrder;
    /// Order of bill number (0 => OCR not used, 1=1. number, 2=2. number, 3=3.number)
    private short ocrBillNumberOrder;
    /// Order of organisation number (0 => OCR not used, 1=1. number, 2=2. number, 3=3.number)
    private short ocrOrganisationNumberOrder;
    /// Maximum number of numbers in the OCR number
    private short maximumOcrNumber;
    /// Minimum number of numbers in the OCR number
    private short minimumOcrNumber;
    /// String to use if the number of numbers in the OCR number is too low
    private string fillOcrNumber;
    /// <summary>
    /// Returns true only when the file opens for reading and the first length-prefixed string read
    /// by BinaryReader is exactly "Users". A missing file, an unreadable file or any other header
    /// gives false.
    /// </summary>
    private bool LoadUsersTest(string fileName)
    {
      FileStream fileStreamLoad = null;
      BinaryReader binaryReaderLoad;
      string strText;

      try
      {
                fileStreamLoad = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        binaryReaderLoad = new BinaryReader(fileStreamLoad);

        strText = binaryReaderLoad.ReadString();
        if (strText != "Users")
        {
          fileStreamLoad.Close();
          return false;
        }
        fileStreamLoad.Close();
      }
      // Handle error
      catch (Exception)
      {
        try
        {
          // fileStreamLoad is still null when the FileStream constructor itself threw; the
          // exception from Close is then swallowed by the empty inner catch.
          fileStreamLoad.Close();
        }
        catch (Exception)
        {
        }

        return false;
      }
      return true;
    }
    /// <summary>
    /// Same check as LoadUsersTest, but only the first eight characters must be "Settings", so
    /// "Settings" followed by more text also passes. A header shorter than eight characters makes
    /// Substring throw, and the catch turns that into false.
    /// </summary>
    private bool LoadSettingsTest(string fileName)
    {
      FileStream fileStreamLoad = null;
      BinaryReader binaryReaderLoad;
      string strText;

      try
      {        
        fileStreamLoad = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        binaryReaderLoad = new BinaryReader(fileStreamLoad);

        strText = binaryReaderLoad.ReadString();
        if (strText.Substring(0, 8) != "Settings")
        {
          fileStreamLoad.Close();
          return false;
        }
        fileStreamLoad.Close();
      }
      // Handle error
      catch (Exception)
      {
        try
        {
          fileStreamLoad.Close();
        }
        catch (Exception)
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
    /// Overwrites mainDirectory + "Ekonomi.bin", so mainDirectory must already end with a path
    /// separator. Writes the flag as its text ("True" or "False"), then the file name, each as a
    /// length-prefixed string. Errors while opening the file are outside the try and reach the
    /// caller; errors while writing return false.
    /// </summary>
    private bool SaveFileSettings()
    {
      FileStream fileStreamSave = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
      BinaryWriter binaryWriterSave = new BinaryWriter(fileStreamSave);

      try
      {
        binaryWriterSave.Write(useAdvancedFileSettings.ToString());
        // BinaryWriter.Write throws on a null string, so a null fileNameFileSettings leads to
        // false.
        binaryWriterSave.Write(fileNameFileSettings);
      }
      catch (Exception)
      {
        return false;
      }
      fileStreamSave.Close();

      return true;
    }
    /// <summary>
    /// Joins fileName and extension with one dot. Example: ("report.old", ".pdf", true) gives
    /// "report.pdf"; with false it gives "report.old.pdf".
    /// </summary>
    private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
    {
      short i;

      if (string.IsNullOrEmpty(fileName))
        return "";
      if (string.IsNullOrEmpty(extension))
        return fileName;
      // All dots are stripped from the extension, so "..pdf" becomes "pdf" and the join never gets
      // a double dot.
      extension = extension.Replace(".", "");

      if (removeOtherExtensions == true)
      { 
        // Cuts at the first '.' anywhere in the whole string, directory parts included, so "a.b.c"
        // keeps only "a".
        for (i = 0; i < fileName.Length; i++)
        {
          if (fileName[i] == '.')
          { 
            fileName = fileName.Substring(0, i);
            break;
          }
        }
      }

      return fileName + "." + extension;
    }
    /// <summary>
    /// Luhn validation. After '-' and ' ' are removed, digits are read from the right with weights
    /// 1, 2, 1, 2..., and products above 9 lose 9. The value is valid when the sum ends in 0.
    /// Example: "18" gives 8*1 + 1*2 = 10, so true. A non-digit makes Convert.ToInt16 throw and
    /// returns false; an empty string sums to 0 and returns true.
    /// </summary>
    private bool CheckLuhn(string strValue)
    {
      int i;
      Int16 i16Len = (Int16)strValue.Length;
      Int16 i16Parity = 0;
      Int16 i16Sum = 0;
      Int16 i16mod;

      i16Parity = 1;
      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      i16Len = (Int16)strValue.Length;

      for (i = i16Len; i > 0; i--)
      {
        try
        {
          i16mod = (Int16) (((Convert.ToInt16(strValue.Substring(i - 1, 1))) * i16Parity));
        }
        catch (Exception)
        {
          return false;
        }

        if (i16mod > 9)
          i16Sum += (Int16)(i16mod - 9);
        else
          i16Sum += i16mod;

        i16Parity++;
        // Cycles the weight 1, 2, 1: a value of 3 wraps back to 1.
        i16Parity = (Int16) (i16Parity == 3 ? 1 : i16Parity);
      }
      return Convert.ToString(i16Sum).EndsWith("0");
    }
    /// <summary>
    /// Computes the Luhn check digit to append to strValue. Here the rightmost digit gets weight 2,
    /// one step ahead of CheckLuhn, because appending the digit shifts every weight by one.
    /// Example: "1" gives 1*2 = 2, so the check digit is 10 - 2 = 8, and "18" passes CheckLuhn.
    /// Returns "E" when a character is not a digit.
    /// </summary>
    private string GetLuhn(string strValue)
    {
      int i;
      Int16 i16Len = (Int16)strValue.Length;
      Int16 i16Parity;
      Int16 i16Sum = 0;
      Int16 i16mod;
      Int16 i16ControlLuhn;
      string strControlLuhn;
      string strSum;

      i16Parity = 2;
      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      i16Len = (Int16)strValue.Length;

      for (i = i16Len; i > 0; i--)
      {
        try
        {
          i16mod = (Int16)(((Convert.ToInt16(strValue.Substring(i - 1, 1))) * i16Parity));
        }
        catch (Exception)
        {
          return "E";
        }

        if (i16mod > 9)
          i16Sum += (Int16)(i16mod - 9);
        else
          i16Sum += i16mod;

        i16Parity = (Int16)(i16Parity + 1);
        i16Parity = (Int16)(i16Parity == 3 ? 1 : i16Parity);

      }
      strSum = Convert.ToString(i16Sum);
      strControlLuhn=strSum.Substring(strSum.Length - 1,1);

      // Only the last digit of the sum counts. A sum of 35 gives 10 - 5 = 5; a sum ending in 0
      // gives 10, which the next line maps to 0.
      i16ControlLuhn = (Int16)(10 - (Convert.ToInt16(strControlLuhn)));
      i16ControlLuhn = (Int16)(i16ControlLuhn == 10 ? 0 : i16ControlLuhn);

      return Convert.ToString(i16ControlLuhn);
  
    }
    /// <summary>
    /// Sorts the rows of listView by the text in column indexColumn, inserting them one by one into
    /// a temporary array, then replaces all items with the sorted copies (O(n²) comparisons). A row
    /// goes before the first filled slot it compares lower than, otherwise into the first free
    /// slot, so equal values keep their original order. For descending order the two compared
    /// strings swap places, which reverses the test.
    /// </summary>
    private void SortListView(ListView listView, short indexColumn, bool ascending)
    {
      // Temporary list view used for sorting
      ListViewItem[] listViewItemTemp;
      // Counters
      int i, j, intHold1, intHold2, count;
      string strUsedString, strHold1, strEmpty;
      bool bTryDouble = true, bTryDate = true;
      int iDoubleError = 0, iDateError = 0;
      DateTime date;
      
      count = listView.Items.Count;

      if (count >= 1)
      {
        // SubItems.Count includes the item's own text as SubItems[0].
        short subItems = (short)listView.Items[0].SubItems.Count;

        // A ListView with a Sorting value reorders items as they are added, which would undo the
        // order built here when the rows are added back.
        listView.Sorting = SortOrder.None;

        this.Cursor = Cursors.WaitCursor;


        // Defines the string that will be used as empty or null in the list view
        strEmpty = "%&";
        // Allocates memory
        listViewItemTemp = new ListViewItem[count];
        // Sets default to all items
        for (i = 0; i < count; i++)
        {
          // A new ListViewItem already has one sub-item for its text, so each placeholder has one
          // more sub-item than the source rows. CloneListViewItem copies Count - 1 of them, which
          // matches the source count.
          listViewItemTemp[i] = new ListViewItem();
          // Slots whose column text is the "%&" marker count as free, so a real cell holding
          // exactly "%&" is also treated as a free slot.
          listViewItemTemp[i].Text = strEmpty;
          for (j = subItems; j > 0; j--)
            listViewItemTemp[i].SubItems.Add(strEmpty);
        }

        // Goes thru each item in the model list view
        for (intHold1 = 0; intHold1 < count; intHold1++)
        {
          // Goes thru each item in the temp list view
          for (intHold2 = 0; intHold2 < count; intHold2++)
          {            
            // Compares string1 and string2
            if (ascending == true)
            {
              // Ascending tests the source cell against the slot. Descending swaps them, so a slot
              // lower than the source pushes the source in ahead of it.
              strUsedString = listView.Items[intHold1].SubItems[indexColumn].Text;
              strHold1 = listViewItemTemp[intHold2].SubItems[indexColumn].Text;
            }
            else
            {
              strHold1 = listView.Items[intHold1].SubItems[indexColumn].Text;
              strUsedString = listViewItemTemp[intHold2].SubItems[indexColumn].Text;
            }
            // strHold2 always holds the slot text, whichever direction is used, and drives the
            // free-slot tests below.
            string strHold2 = listViewItemTemp[intHold2].SubItems[indexColumn].Text;
            // This probe normalises the decimal sign of strUsedString and strHold1, and those
            // normalised texts are what gets compared below. After three failed parses the
            // numeric comparison is switched off for the rest of the sort.
            if (bTryDouble == true)
            {
              try
              {
                if (strDecimal == ".")
                {
                  strUsedString = strUsedString.Replace(",", ".");
                  strHold1 = strHold1.Replace(",", ".");
                }
                if (strDecimal == ",") 
                {
                  strUsedString = strUsedString.Replace(".", ",");
                  strHold1 = strHold1.Replace(".", ",");
                }
                // The parse probe runs once per source row, at the first slot, always on the
                // source text. The Replace calls above run on every comparison while bTryDouble
                // stays true, and stop when it turns false.
                if (intHold2 == 0)
                  Convert.ToDouble(ascending ? strUsedString : strHold1);
              }
              catch (Exception)
              {
                iDoubleError++;
                bTryDouble = (bool) (iDoubleError <= 2 ? bTryDouble : false);
              }
            }
            // The date probe also runs once per source row; after its third failure CompareStrings
            // stops trying dates. It sees the text after decimal normalisation, so with strDecimal
            // "," a date such as "01.02.2020" is probed as "01,02,2020".
            if (bTryDate == true && intHold2 == 0)
            {
              try
              {
                date = Convert.ToDateTime(ascending ? strUsedString : strHold1);
              }
              catch (Exception)
              {
                iDateError++;
                bTryDate = (bool)(iDateError <= 2 ? bTryDate : false);
              }
            }
            // A filled slot that compares higher: slots intHold2 to count-2 move down by one and
            // the row takes this slot. The last slot is still free here because fewer than count
            // rows have been placed, so nothing is lost.
            if ((CompareStrings(strUsedString, strHold1, bTryDouble, bTryDate) < 0) && (strHold2 != strEmpty))
            {
              j = count - 1;
              if (j > intHold2)
              { 
                do
                {
                  CloneListViewItem(listViewItemTemp[j], listViewItemTemp[j - 1]);
                  j = j - 1;
                } 
                while (j > intHold2);
              }
              CloneListViewItem(listViewItemTemp[intHold2], listView.Items[intHold1]);
              // Setting intHold2 past count ends the inner loop once the row is placed.
              intHold2 = count + 1;
            }
            else
              if (strHold2 == strEmpty)
              {
                // Reached when every filled slot compared lower or equal, so the row lands in the
                // first free slot, after its equals.
                CloneListViewItem(listViewItemTemp[intHold2], listView.Items[intHold1]);
                intHold2 = count + 1;
              }
          }
        }

        // The placeholder objects replace the original items, so only text survives the sort;
        // tags, images, colours and check states are not carried over.
        listView.Items.Clear();
        for (j = 0; j < count; j++)
          listView.Items.Add(listViewItemTemp[j]);

        this.Cursor = Cursors.Default;
      }
    }
    /// <summary>
    /// Copies the text of item2 and its first sub-items into item1 in place. The count comes from
    /// item1 minus one, matching the placeholder layout in SortListView. Any exception, such as
    /// item2 having fewer sub-items, stops the copy silently and leaves item1 partly updated.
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
    /// Returns a negative, zero or positive value. If a number parse fails, dates are tried next
    /// when tryDate is set, then text.
    /// </summary>
    private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
    {
      // Both strings must parse under the current culture; if either fails, the catch falls
      // through to the date test.
      if (tryDouble == true)
      { 
        try
        {
          double d1 = Convert.ToDouble(string1);
          double d2 = Convert.ToDouble(string2);
          if (d1 < d2)
            return (-1);
          if (d1 > d2)
            return (1);
          else
            return (0);
        }
        catch(Exception)
        {
        }
      }
      if (tryDate == true)
      {
        try
        {
          DateTime date1 = Convert.ToDateTime(string1);
          DateTime date2 = Convert.ToDateTime(string2);
          if (date1 < date2)
            return (-1);
          if (date1 > date2)
            return (1);
          else
            return (0);
        }
        catch (Exception)
        {
        }
      }
      // The text fallback uses string.Compare, which is culture-sensitive and case-sensitive; its
      // int result is narrowed to short.
      return (short) (string.Compare(string1, string2));
    }
    /// <summary>
    /// Numbers or text only: dates are never tried through this overload.
    /// </summary>
    private short CompareStrings(string string1, string string2, bool tryDouble)
    {
      return CompareStrings(string1, string2, tryDouble, false);
    }
    /// <summary>
    /// Tests strCheck against patterns separated by ';' or '|', each trimmed, and returns true on
    /// the first match. "%" matches anything. A pattern without '%' must be equal; "%x%" means
    /// contains x, "x%" starts with x and "%x" ends with x, all case-sensitive. Example:
    /// "invoice.pdf" against "draft%; %.pdf" matches through "%.pdf". Either side blank after
    /// trimming gives false.
    /// </summary>
    private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
    {
      if ((string.IsNullOrEmpty(strSubStrings.Trim()) == false) && (string.IsNullOrEmpty(strCheck.Trim()) == false))
      {
        strCheck = strCheck.Trim();
        int iCount = 1;
        // The last character is not counted, so a trailing separator adds no empty pattern: "a;b;"
        // gives 2 slots.
        for (int iChar = 0; iChar < strSubStrings.Length-1; iChar++)
        {
          if ((strSubStrings.Substring(iChar, 1) == ";") || (strSubStrings.Substring(iChar, 1) == "|"))
            iCount = iCount + 1;
        }
        string[] substrings = new string[iCount];
        for (int i = 0; i < substrings.Length; i++)
          substrings[i] = "";
        short j = 0;
        short start = 0;
        // Adds a ';' at the end to ensure that the last sendt is treated as the others
        strSubStrings = strSubStrings + ";;";
        for (int i = 0; i < strSubStrings.Length-1; i++)
        {
          if ((strSubStrings.Substring(i, 1) == ";") || (strSubStrings.Substring(i, 1) == "|"))
          {
            substrings[j] = strSubStrings.Substring(start, i-start).Trim();
            start = (short) (i + 1);
            j = (short)(j + 1);
            if (j == substrings.Length)
            { 
              break;
            }
          }
        }
        for (int i = 0; i < substrings.Length; i++)
        {
          if (substrings[i] == "%") 
            return (true);
          // Patterns made only of '%' signs, such as "%%", and patterns whose text without '%' is
          // longer than strCheck are skipped. A '%' in the middle, as in "a%b", matches nothing,
          // since it fits neither equality nor the three wildcard forms.
          if ((substrings[i].Replace("%", "").Length > 0) && (substrings[i].Replace("%", "").Length <= strCheck.Length))
          {
            // String is equal
            if ((substrings[i].Contains("%") == false) && (substrings[i] == strCheck))
              return (true);
            // String are: *xxx* (string contains xxx)
            if ((substrings[i].Substring(substrings[i].Length - 1, 1) == "%") && (substrings[i].Substring(0, 1) == "%"))
            {
              // Strips the first and last character, so "%ab%" becomes "ab".
              substrings[i] = substrings[i].Substring(1, substrings[i].Length - 2);
              if ((strCheck.Contains(substrings[i]) == true) || (strCheck == substrings[i]))
                return (true);
            }
            // String are: xxx* (String start with xxx)
            else
              if (substrings[i].Substring(substrings[i].Length-1, 1) == "%")
              {
                substrings[i] = substrings[i].Substring(0, substrings[i].Length - 1);
                if (substrings[i].Length <= strCheck.Length)
                { 
                  string substring = substrings[i];
                  if (strCheck.Substring(0, substring.Length) == substring)
                    return (true);
                }
              }
              else
                // String are: *xxx (String end with xxx)
                 if (substrings[i].Substring(0, 1) == "%")
                {
                  substrings[i] = substrings[i].Substring(1, substrings[i].Length - 1);
                  if (substrings[i].Length <= strCheck.Length)
                  { 
                    string substring = substrings[i];
                    if (strCheck.Substring(strCheck.Length - substrings[i].Length, substring.Length) == substring)
                      return (true);
                  }
                }
          }
        }
        return (false);
      }
      else
        return (false);
    }
    /// <summary>
    /// Builds an OCR payment reference. The customer, bill and organisation numbers are joined in
    /// slot order 1, 2, 3 as set by the three order fields. The result is padded to
    /// minimumOcrNumber and cut to maximumOcrNumber. Its last two characters are then replaced by a
    /// length digit and a Luhn check digit, so the length does not change. Returns "0" when OCR is
    /// off.
    /// </summary>
    private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
    {
      if (ocrUse == false)
        return ("0");

      string OCRString = "";

      // A field whose order is 0, or any value outside 1-3, is left out. Fields sharing one order
      // value are joined as customer, bill, organisation.
      if (this.ocrCustomerNumberOrder == 1)
        OCRString = OCRString + customerNumber;
      if (this.ocrBillNumberOrder == 1)
        OCRString = OCRString + billNumber;
      if (this.ocrOrganisationNumberOrder == 1)
        OCRString = OCRString + organisationNumber;

      if (this.ocrCustomerNumberOrder == 2)
        OCRString = OCRString + customerNumber;
      if (this.ocrBillNumberOrder == 2)
        OCRString = OCRString + billNumber;
      if (this.ocrOrganisationNumberOrder == 2)
        OCRString = OCRString + organisationNumber;

      if (this.ocrCustomerNumberOrder == 3)
        OCRString = OCRString + customerNumber;
      if (this.ocrBillNumberOrder == 3)
        OCRString = OCRString + billNumber;
      if (this.ocrOrganisationNumberOrder == 3)
        OCRString = OCRString + organisationNumber;

      // Example: customer "123" in slot 1, bill "4567" in slot 2, minimum 10, maximum 25, fill
      // "99". "1234567" becomes "123456799" here, then "1234567990" from the zero padding. The
      // length 10 gives digit "0", and the last two characters are dropped to "12345679". With "0"
      // appended, GetLuhn("123456790") returns "5", giving "1234567905".
      if (OCRString.Length < this.minimumOcrNumber)
      {
        short j = (short)(this.minimumOcrNumber - OCRString.Length);
        // At most the whole fill string is used; any shortfall is left for the zero padding below.
        if (j > this.fillOcrNumber.Length)
          j = (short)this.fillOcrNumber.Length;
        OCRString = OCRString + this.fillOcrNumber.Substring(0, j);
      }

      if (OCRString.Length < this.minimumOcrNumber)
      {
        // Zero padding is cut from this fixed run of zeros, so the remaining gap must not exceed
        // its length or Substring throws.
        string strFillOCROld = "0000000000000000000000000000000000000000";
        OCRString = OCRString + strFillOCROld.Substring(0, this.minimumOcrNumber - OCRString.Length);
      }

      short numberOfLetters = this.maximumOcrNumber;

      if (OCRString.Length > numberOfLetters)
        OCRString = OCRString.Substring(0, numberOfLetters);
      // A one-digit length is used as is; otherwise its second character is used, so 12 gives "2"
      // and 25 gives "5".
      string strHold = Convert.ToString(OCRString.Length);
      if (strHold.Length > 1)
        strHold = strHold.Substring(1, 1);
      // At least two characters are needed here, or Substring throws. A fill string with
      // non-digits makes GetLuhn return "E" as the final character.
      OCRString = OCRString.Substring(0, OCRString.Length - 2);
      OCRString = OCRString + strHold;
      OCRString = OCRString + GetLuhn(OCRString);

      return OCRString;
    }
    /// <summary>
    /// Always removes apostrophes and asterisks. When fileName is true it also removes ':', both
    /// slash types, '?', '"', '&lt;', '&gt;' and '|', leaving a single name with no directory or
    /// drive part.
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
      return (path);
    }
    /// <summary>
    /// Returns true if the directory exists. Otherwise, with createPath set, it asks whether to
    /// create the directory and returns true only when the user agrees and
    /// Directory.CreateDirectory succeeds. Without createPath it shows an invalid-path message and
    /// returns false. Texts are chosen by selectedLanguage for "en", "no", "de" and "fi"; any other
    /// value gets the last text in each chain.
    /// </summary>
    private bool ValidPath(string path, bool createPath)
    {
      string strMessage;

      if (Directory.Exists(path) == true)
        return (true);

      if (createPath == true)
      {
        if (selectedLanguage == "en")
          strMessage = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
        else
          if (selectedLanguage == "no")
            strMessage = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
          else
            if (selectedLanguage == "de")
              strMessage = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
            else
              if (selectedLanguage == "fi")
                strMessage = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
              else
                strMessage = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";

        // Answering No returns false, with nothing created and no further message.
        if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          return (false);

        try
        {
          Directory.CreateDirectory(path);
          return (true);
        }
        catch (Exception)
        {
          if (selectedLanguage == "en")
            strMessage = "Could not create directory.";
          else
            if (selectedLanguage == "no")
              strMessage = "Kunne ikke opprette mappen.";
            else
              if (selectedLanguage == "de")
                strMessage = "Kunne ikke oprette mappe.";
              else
                if (selectedLanguage == "fi")
                  strMessage = "Hakemistoa ei voitu luoda.";
                else
                  strMessage = "Kunde inte skapa katalogen.";
          MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return (false);
        }
      }

      if (selectedLanguage == "en")
        strMessage = "The path is invalid.";
      else
        if (selectedLanguage == "no")
          strMessage = "Filbanen er ugyldig.";
        else
          if (selectedLanguage == "de")
            strMessage = "Filstien er ugyldig.";
          else
            if (selectedLanguage == "fi")
              strMessage = "Hakemistoa ei voitu luoda.";
            else
              strMessage = "Sökvägen är ogiltig.";
      MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      return (false);
    }
    /// <summary>
    /// Same result as ValidPath without questions or messages: true when the directory exists or is
    /// created, false on any exception.
    /// </summary>
    private bool CreatePath(string path)
    {
      if (Directory.Exists(path) == true)
        return (true);

      try
      {
        Directory.CreateDirectory(path);
        return (true);
      }
      catch (Exception)
      {
        return (false);
      }
    }
    /// <summary>
    /// Sorts the combo box entries by their ToString text with the same insertion scheme as
    /// SortListView, then refills the box with those strings, so items of other types come back as
    /// strings. Comparisons go through the three-argument CompareStrings, which tries numbers and
    /// then text.
    /// </summary>
    private void SortComboBox(ComboBox comboBox, bool ascending)
    {
      // Temporary array used for sorting
      string[] temp;
      // Counters
      int j, intHold1, intHold2, count;
      string strUsedString, strHold1, strEmpty;
      bool bTryDouble = true;
      bool bTryDate = true;
      int iDoubleError = 0;
      int iDateError = 0;

      count=comboBox.Items.Count;

      if (count >= 1)
      {
        // The same "%&" free-slot marker as SortListView, so an entry whose text is exactly "%&"
        // also counts as free.
        strEmpty = "%&";
        temp = new string[count];
        for (intHold1 = 0; intHold1 < count; intHold1++)
          temp[intHold1] = strEmpty;

        for (intHold1 = 0; intHold1 < count; intHold1++)
        {
          for (intHold2 = 0; intHold2 < count; intHold2++)
          {
            if (ascending == true)
            {
              strUsedString = comboBox.Items[intHold1].ToString();
              strHold1 = temp[intHold2];
            }
            else
            {
              strHold1 = comboBox.Items[intHold1].ToString();
              strUsedString = temp[intHold2];
            }

            string strHold2 = temp[intHold2];
            if (bTryDouble == true)
            {
              try
              {
                if (strDecimal == ".")
                {
                  strUsedString = strUsedString.Replace(",", ".");
                  strHold1 = strHold1.Replace(",", ".");
                }
                if (strDecimal == ",")
                {
                  strUsedString = strUsedString.Replace(".", ",");
                  strHold1 = strHold1.Replace(".", ",");
                }
                if (intHold2 == 0)
                  Convert.ToDouble(ascending ? strUsedString : strHold1);
              }
              catch (Exception)
              {
                iDoubleError++;
                bTryDouble = (iDoubleError <= 2 ? bTryDouble : false);
              }
            }
            if (bTryDate == true)
            {
              try
              {
                DateTime date = Convert.ToDateTime(strUsedString);
              }
              catch (Exception)
              {
                iDateError++;
                bTryDate = (bool)(iDateError <= 2 ? bTryDate : false);
              }
            }
            // On a lower, filled slot the later slots move down by one and the entry takes this
            // slot. Equal values fall through to a later slot, keeping their original order.
            if ((CompareStrings(strUsedString, strHold1, bTryDouble) < 0) && (strHold2 != strEmpty))
            {
              j = count - 1;
              if (j > intHold2)
              { 
                do
                {
                  temp[j] = temp[j - 1];
                  j = j - 1;
                } 
                while (j > intHold2);
              }
              temp[intHold2] = comboBox.Items[intHold1].ToString();
              intHold2 = count + 1;
            }
            else
              if (strHold2 == strEmpty)
              {
                temp[intHold2] = comboBox.Items[intHold1].ToString();
                intHold2 = count + 1;
              }
          }
        }

        comboBox.Items.Clear();
        for (j = 0; j < count ; j++)
          comboBox.Items.Add(temp[j]);
      }
    }

    /// <summary>
    /// Returns the number of divider characters plus one, after trimming. divider is compared
    /// against single characters, so a longer divider never matches. Adjacent dividers each count,
    /// so "a;;b" gives 3; an empty phrase gives 1.
    /// </summary>
    private int CountWords(string phrase, string divider)
    {
      phrase = phrase.Trim();
      int i;
      int phraseLenght = phrase.Length;
      int countWords = 0;
      for (i = 0; i < phraseLenght; i++)
      {
        if (phrase.Substring(i, 1) == divider)
          countWords = countWords + 1;
      }
      return (countWords + 1);
    }
    /// <summary>
    /// Space version of the counter, except that an empty phrase gives 0. Every space counts, so "a
    /// b" with two spaces gives 3; GetWords(phrase) shrinks its array to the real words.
    /// </summary>
    private int CountWords(string phrase)
    {
      phrase = phrase.Trim();
      if (phrase == "")
        return (0);
      int i;
      int phraseLenght = phrase.Length;
      int countWords = 0;
      for (i = 0; i < phraseLenght; i++)
      {
        if (phrase.Substring(i, 1) == " ")
          countWords = countWords + 1;
      }
      return (countWords + 1);
    }
    /// <summary>
    /// Splits on divider and trims each part. Unlike the space overload, adjacent dividers yield
    /// empty entries and a trailing divider yields a final empty entry: "a;;b" gives ["a", "", "b"]
    /// and "a; b ;c" gives ["a", "b", "c"]. An empty phrase gives one empty string.
    /// </summary>
    private string[] GetWords(string phrase, string divider)
    {
      phrase = phrase.Trim();

      string[] words;
      int j, i, start, k;
      string[] hold;

      short numberOfWords = (short)CountWords(phrase, divider);
      if (numberOfWords == 0)
      {
        hold = new string[1];
        hold[0] = "";
        return (hold);
      }
      words = new string[numberOfWords];

      for (k = 0; k < words.Length; k++)
        words[k] = "";

      j = -1;
      start = 0;
      i = 0;
      // j counts characters since the last divider, so at a divider Substring(start, j) takes
      // exactly the text between the two dividers.
      for (k = 0; k < phrase.Length; k++)
      {
        j = j + 1;
        if (phrase.Substring(k, 1).Contains(divider))
        {
          if (j >= 0)
          {
            words[i] = phrase.Substring(start, j);
            words[i] = words[i].Trim();
            i = i + 1;
          }
          if (i == CountWords(phrase, divider))
          {
            return (words);
          }
          start = k + 1;
          j = -1;
        }
      }
      // Whatever follows the last divider becomes the final entry.
      if (phrase.Length > 0)
        words[i] = phrase.Substring(start, j + 1).Trim();
      return words;
    }
    /// <summary>
    /// Splits on single spaces. Repeated spaces produce no empty entries.
    /// </summary>
    private string[] GetWords(string phrase)
    {
      phrase = phrase.Trim();

      if (phrase == "")
        return (new string[0]);

      short i, j;

      string[] words = new string[CountWords(phrase)];
      i = 0;
      int start = 0;
      j = 0;
      // The scan starts at index 1 because after trimming the first character cannot be a space. i
      // counts characters since start and is reset to -1 at a space, so a second space right after
      // finds i at 0 and stores nothing. Only ' ' separates; tabs stay inside words. Example: "a
      // b" stores "a", skips the second space, and ends with "b".
      for (int k = 1; k < phrase.Length; k++)
      {
        i = (short)(i + 1);
        if (phrase.Substring(k, 1).Contains(" "))
        {
          if (i != 0)
          {
            words[j] = phrase.Substring(start, i);
            j = (short)(j + 1);
          }
          if (j == CountWords(phrase))
          {
            return (words);
          }
          start = k + 1;
          i = -1;
        }
      }
      words[j] = phrase.Substring(start, i + 1);
      // The array was sized by counting every space, so it is shortened to the j + 1 entries
      // actually filled.
      Array.Resize(ref words, j + 1);
      return words;
    }

    /// Converts the value in number to Access.
    /// <returns>
    /// - None, Limited, or Full
    /// </returns>
    private UserAccess ConvertToUserAccess(short i)
    {
      if (i == 0)
        return (UserAccess.None);
      if (i == 1)
        return (UserAccess.Limited);
      if (i == 2)
        return (UserAccess.Full);
      // The error text is English whatever selectedLanguage is, and the result falls back to None.
      MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      return (UserAccess.None);
    }
    /// <summary>
    /// Returns the number of ';' plus one, so "a;;b" gives 3.
    /// </summary>
    private int CountServerStrings(string phrase)
    {
      phrase = phrase.Trim();
      int i;
      int phraseLenght = phrase.Length;
      int countWords = 0;
      for (i = 0; i < phraseLenght; i++)
      {
        if (phrase.Substring(i, 1) == ";")
          countWords = countWords + 1;
      }
      return (countWords + 1);
    }
    /// <summary>
    /// Splits a ';'-separated list; each entry is trimmed. A blank phrase gives an empty array.
    /// </summary>
    private string[] GetServerStringArray(string phrase)
    {
      phrase = phrase.Trim();

      if (phrase.Trim() == "")
        return new string[0];

      short i;
      string[] strings = new string[CountServerStrings(phrase)];
      i = 0;
      int start = 0;
      short j = 0;
      // Unlike GetWords(phrase), every ';' stores an entry, since i is at least 0 after its
      // increment. So "a;;b" gives ["a", "", "b"], and a trailing ';' gives a final empty entry.
      for (int k = 1; k < phrase.Length; k++)
      {
        i = (short)(i + 1);
        if (phrase.Substring(k, 1).Contains(";"))
        {
          if (i >= 0)
          {
            strings[j] = phrase.Substring(start, i);
            strings[j] = strings[j].Trim();
            j = (short)(j + 1);
          }
          if (j == CountServerStrings(phrase))
          {
            return (strings);
          }

          start = k + 1;
          i = -1;
        }
      }

      // The text after the last ';' fills the final slot, or the whole phrase when there is no
      // ';'.
      strings[j] = phrase.Substring(start, i + 1).Trim();
      return strings;
    }
  }
}
