/*
 * Helpers for the EmailAddress form covering several jobs: binary file-header checks, settings
 * output, Luhn check digits and OCR reference building, in-place sorting of ListView and ComboBox
 * contents, wildcard matching, word splitting and directory checks. SortListView and SortComboBox
 * both rank values through CompareStrings. CreateOCR finishes with GetLuhn, and CheckLuhn accepts
 * the strings GetLuhn completes. The splitting methods size their arrays from the matching
 * counters (CountWords, CountServerStrings). Form fields such as strDecimal, selectedLanguage,
 * mainDirectory and the ocr settings are read here rather than passed in.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class EmailAddress: Form
  {
    /// <summary>
    /// Returns true only when the file's first length-prefixed string, as read by
    /// BinaryReader.ReadString, is exactly "Users". A missing file, a locked file or one too short
    /// to hold a string all end in the catch and give false.
    /// </summary>
    private bool LoadUsersTest(string fileName)
    {
      FileStream fileStream = null;

      try
      {
        fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader binaryReader = new BinaryReader(fileStream);
        string text = binaryReader.ReadString();
        if (text != "Users")
        {
          fileStream.Close();
          return false;
        }

        fileStream.Close();

        return true;
      }
      catch (Exception)
      {
        try
        {
          // fileStream is still null when the FileStream constructor itself threw, so this Close
          // is wrapped again and its exception is swallowed.
          fileStream.Close();
        }
        catch (Exception)
        {
        }

        return false;
      }
    }

    /// <summary>
    /// Works like LoadUsersTest, but the header only has to start with "Settings", so trailing text
    /// after those eight characters is allowed.
    /// </summary>
    private bool LoadSettingsTest(string fileName)
    {
      FileStream fileStream = null;

      try
      {
        fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader binaryReader = new BinaryReader(fileStream);
        string text = binaryReader.ReadString();
        // A header shorter than eight characters makes Substring throw, which the catch turns into
        // false.
        if (text.Substring(0, 8) != "Settings")
        {
          fileStream.Close();
          return false;
        }

        fileStream.Close();

        return true;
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

        return false;
      }
    }

    /// <summary>
    /// Returns true without reading anything.
    /// </summary>
    private bool LoadFileSettings()
    {
      return true;
    }
    /// <summary>
    /// Overwrites mainDirectory + "Ekonomi.bin" (FileMode.Create truncates it) with two
    /// length-prefixed strings, in this order: the flag as "True" or "False", then
    /// fileNameFileSettings. Any reader must read them back in the same order.
    /// </summary>
    private bool SaveFileSettings()
    {
      BinaryWriter binaryWriter;
      FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
      binaryWriter = new BinaryWriter(fileStream);

      try
      {
        bool useAdvancedFileSettingsValue = this.useAdvancedFileSettings;
        binaryWriter.Write(useAdvancedFileSettingsValue.ToString());

        binaryWriter.Write(fileNameFileSettings);
      }
      catch (Exception)
      {
        return false;
      }

      fileStream.Close();
      return true;
    }

    /// <summary>
    /// Returns fileName with a single extension appended. Example: ("report.v2.txt", ".pdf", true)
    /// gives "report.pdf", while removeOtherExtensions false gives "report.v2.txt.pdf". A null or
    /// empty name gives "", and a null or empty extension returns the name unchanged.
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
      // Every dot is removed from the extension, so a leading dot in the argument is not doubled.
      extension = extension.Replace(".", "");
      if (removeOtherExtensions == true)
      {
        // The cut is made at the first dot, so everything after it goes, including dots that
        // belong to folder names in a full path.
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
    /// Validates a Luhn number after removing dashes and spaces. It walks from the rightmost digit
    /// with weights 1, 2, 1, 2…, subtracts 9 from any product above 9 and accepts a sum ending in
    /// 0. Example: "79927398713" sums to 70 and passes. An empty string sums to 0 and also passes.
    /// </summary>
    private bool CheckLuhn(string strValue)
    {
      short digit = 1;
      int strLen = strValue.Length;
      short sum = 0;
      short temp = 0;

      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      strLen = strValue.Length;

      for (int i = strLen; i > 0; i--)
      {
        try
        {
          // Any character that Convert.ToInt16 cannot parse as a number lands in the catch, and
          // the whole value is rejected.
          temp = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * digit);
        }
        catch (Exception)
        {
          return false;
        }

        if (temp > 9)
        {
          sum = (short)(sum + temp - 9);
        }
        else
        {
          sum = (short)(temp + sum);
        }

        digit++;
        if (digit == 3)
        {
          digit = 1;
        }
      }

      return Convert.ToString(sum).EndsWith("0");
    }
    /// <summary>
    /// Computes the check digit to append to strValue. The weight starts at 2 because, once the
    /// digit is appended, the current rightmost digit becomes second from the right. Example:
    /// "7992739871" sums to 67, giving 10 − 7 = 3, and CheckLuhn accepts "79927398713".
    /// </summary>
    private string GetLuhn(string strValue)
    {
      int strLen = strValue.Length;
      short digit = 2;
      short sum = 0;
      short loss;
      string lastDigit;
      short temp = 0;
      
      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      strLen = strValue.Length;

      for (int i = strLen; i > 0; i--)
      {
        try
        {
          temp = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * digit);
        }
        catch (Exception)
        {
          // "E" is returned instead of a digit when a character does not parse.
          return "E";
        }

        if (temp > 9)
        {
          sum = (short)(sum + temp - 9);
        }
        else
        {
          sum = (short)(temp + sum);
        }

        digit++;
        if (digit == 3)
        {
          digit = 1;
        }
      }

      string retur = Convert.ToString(sum);
      lastDigit = retur.Substring(retur.Length - 1, 1);
      // The last decimal digit of the sum is sum mod 10. When it is 0 the subtraction gives 10,
      // and the next lines map that to check digit 0.
      loss = (short)(10 - Convert.ToInt16(lastDigit));
      if (loss == 10)
      {
        loss = 0;
      }
      return Convert.ToString(loss);
    }

    /// <summary>
    /// Rebuilds the ListView sorted on column indexColumn using an insertion sort into a scratch
    /// array. Each source row is compared against the filled slots from the top. It goes in front
    /// of the first slot it ranks before, or into the first empty slot. Example ascending with
    /// numbers: "10", "9", "2" build [10], then [9, 10], then [2, 9, 10].
    /// </summary>
    private void SortListView(ListView listView, short indexColumn, bool ascending)
    {
      int i = listView.Items.Count;

      if (i >= 1)
      {
        short numberColumns = (short)listView.Items[0].SubItems.Count;
        string string1;
        string string2;
        string text2;
        ListViewItem[] tempItem = new ListViewItem[i];
        // "%&" marks a scratch slot as still empty. A real cell holding exactly this text would be
        // treated as an empty slot.
        string tempText = "%&";
        int j;
        int k;
        int l;
        bool tryDouble = true;
        bool tryDate = true;
        int numberFalseDouble = 0;
        int numberFalseDate = 0;

        // Turning off the control's own sorting keeps it from reordering the rows added back at
        // the end.
        listView.Sorting = SortOrder.None;
        this.Cursor = Cursors.WaitCursor;

        for (j = 0; j < i; j++)
        {
          tempItem[j] = new ListViewItem();

          tempItem[j].Text = tempText;

          // A new ListViewItem already has one subitem for its Text, so after this loop each
          // scratch item has numberColumns + 1 subitems.
          for (uint k2 = (uint)numberColumns; k2 > 0; k2--)
          {
            tempItem[j].SubItems.Add(tempText);
          }
        }

        for (j = 0; j < i; j++)
        {
          for (l = 0; l < i; l++)
          {
            // For descending order the arguments are swapped, so a row is inserted before the
            // first slot that ranks below it.
            if (ascending == true)
            {
              string1 = listView.Items[j].SubItems[indexColumn].Text;
              string2 = tempItem[l].SubItems[indexColumn].Text;
            }
            else
            {
              string1 = tempItem[l].SubItems[indexColumn].Text;
              string2 = listView.Items[j].SubItems[indexColumn].Text;
            }
            text2 = tempItem[l].SubItems[indexColumn].Text;
            if (tryDouble == true)
            {
              try
              {
                // string1 and string2 are normalised to the current decimal separator before
                // CompareStrings gets them.
                if (this.strDecimal == ".")
                {
                  string1 = string1.Replace(",", ".");
                  string2 = string2.Replace(",", ".");
                }
                if (this.strDecimal == ",")
                {
                  string1 = string1.Replace(".", ",");
                  string2 = string2.Replace(".", ",");
                }
                // Only the first pass for each source row test-parses the row's own value, so each
                // row counts at most once toward numberFalseDouble.
                if (l == 0)
                  Convert.ToDouble(ascending ? string1 : string2);
              }
              catch (Exception)
              {
                numberFalseDouble++;
                // After the third failed parse, numeric comparison stays off for the remaining
                // rows and separators are no longer normalised.
                if (numberFalseDouble > 2)
                {
                  tryDouble = false;
                }
              }
            }
            if (tryDate == true && l == 0)
            {
              try
              {
                DateTime d2 = Convert.ToDateTime(ascending ? string1 : string2);
              }
              catch (Exception)
              {
                numberFalseDate++;
                // Dates are dropped in the same way after three rows fail to parse as dates.
                if (numberFalseDate > 2)
                {
                  tryDate = false;
                }
              }
            }
            // The check text2 != tempText keeps a comparison against an empty slot from counting,
            // since "%&" would fall through to text comparison.
            if (CompareStrings(string1, string2, tryDouble, tryDate) < 0 && text2 != tempText)
            {
              // Slots l through i−2 move down by one. The last slot is overwritten, and it is
              // empty because at most j rows have been placed so far.
              for (k = i - 1; k > l; k--)
              {
                CloneListViewItem(tempItem[k], tempItem[k - 1]);
              }
              CloneListViewItem(tempItem[l], listView.Items[j]);
              // Setting l past i ends the inner scan once the row has been placed.
              l = i + 1;
            }
            else if (text2 == tempText)
            {
              CloneListViewItem(tempItem[l], listView.Items[j]);
              l = i + 1;
            }
          }
        }

        // The original rows are discarded. The new rows carry only the copied texts.
        listView.Items.Clear();
        for (j = 0; j < i; j++)
        {
          listView.Items.Add(tempItem[j]);
        }
        this.Cursor = Cursors.Default;
      }
    }
    /// <summary>
    /// Copies Text and subitem texts from item2 into item1. Subitem 0 is the item's Text, and the
    /// loop stops one short of item1's subitem count. An exception, such as item2 having fewer
    /// subitems, is swallowed and leaves the copy partial.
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
    /// If a number parse fails, dates are tried next when tryDate is set, then text. The
    /// culture-sensitive string result is cast to short.
    /// </summary>
    private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
    {
      double d;
      double d2;
      DateTime d3;
      DateTime d4;

      if (tryDouble == true)
      {
        try
        {
          d = Convert.ToDouble(string1);
          d2 = Convert.ToDouble(string2);
          if (d < d2)
          {
            return -1;
          }
          if (d > d2)
          {
            return 1;
          }
          return 0;
        }
        catch (Exception)
        {
        }
      }
      if (tryDate == true)
      {
        try
        {
          d3 = Convert.ToDateTime(string1);
          d4 = Convert.ToDateTime(string2);
          if (d3 < d4)
          {
            return -1;
          }
          if (d3 > d4)
          {
            return 1;
          }
          return 0;
        }
        catch (Exception)
        {
        }
      }

      return (short)string.Compare(string1, string2);
    }
    /// <summary>
    /// Same comparison with dates never tried.
    /// </summary>
    private short CompareStrings(string string1, string string2, bool tryDouble)
    {
      return CompareStrings(string1, string2, tryDouble, false);
    }

    /// <summary>
    /// Tests strCheck against a list of patterns separated by ';' or '|', where '%' is a wildcard.
    /// "%" alone matches any non-blank text, "abc" must match exactly, "abc%" is a prefix, "%abc"
    /// is a suffix and "%abc%" is a substring. Comparisons are case-sensitive. Example:
    /// "invoice.pdf" against "%.pdf;report%" matches on the first pattern. If either input is
    /// blank, the result is false.
    /// </summary>
    private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
    {
      string[] tempSubStrings;
      short numberWords = 1;
      int k;
      short j;
      int startSubStringWord;
      int i;
      short wordCounter;
      short startWord;

      if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
      {
        strCheck = strCheck.Trim();
        // The last character is not checked, so a trailing separator does not add an empty
        // pattern. Example: "a;b;" counts 2.
        for (k = 0; k < strSubStrings.Length - 1; k++)
        {
          if (strSubStrings.Substring(k, 1) == ";" || strSubStrings.Substring(k, 1) == "|")
          {
            numberWords++;
          }
        }
        tempSubStrings = new string[numberWords];
        for (startSubStringWord = 0; startSubStringWord < tempSubStrings.Length; startSubStringWord++)
        {
          tempSubStrings[startSubStringWord] = "";
        }

        wordCounter = 0;
        startWord = 0;
        // The two appended separators make sure the final pattern is closed by a separator and
        // stored by the loop below.
        strSubStrings = strSubStrings + ";;";
        for (i = 0; i < strSubStrings.Length - 1; i++)
        {
          if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
          {
            tempSubStrings[wordCounter] = strSubStrings.Substring(startWord, i - startWord).Trim();
            startWord = (short)(i + 1);
            wordCounter++;
            // Parsing stops once the array is full, so the extra appended separators add no
            // entries.
            if (wordCounter == tempSubStrings.Length)
            {
              break;
            }
          }
        }

        for (j = 0; j < tempSubStrings.Length; j++)
        {
          if (tempSubStrings[j] == "%")
          {
            return true;
          }
          // A pattern is only tried when its text without '%' is non-empty and no longer than
          // strCheck. A pattern with '%' only in the middle fits none of the branches and never
          // matches.
          if (tempSubStrings[j].Replace("%", "").Length > 0 && tempSubStrings[j].Replace("%", "").Length <= strCheck.Length)
          {
            if (tempSubStrings[j].Contains("%") == false && tempSubStrings[j] == strCheck)
            {
              return true;
            }
            if (tempSubStrings[j].Substring(tempSubStrings[j].Length - 1, 1) == "%" && tempSubStrings[j].Substring(0, 1) == "%")
            {
              tempSubStrings[j] = tempSubStrings[j].Substring(1, tempSubStrings[j].Length - 2);
              if (strCheck.Contains(tempSubStrings[j]) == true || strCheck == tempSubStrings[j])
              {
                return true;
              }
            }
            else if (tempSubStrings[j].Substring(tempSubStrings[j].Length - 1, 1) == "%")
            {
              tempSubStrings[j] = tempSubStrings[j].Substring(0, tempSubStrings[j].Length - 1);
              if (tempSubStrings[j].Length <= strCheck.Length)
              {
                string tempString = tempSubStrings[j];
                if (strCheck.Substring(0, tempString.Length) == tempString)
                {
                  return true;
                }
              }
            }
            else if(tempSubStrings[j].Substring(0, 1) == "%")
            {
              tempSubStrings[j] = tempSubStrings[j].Substring(1, tempSubStrings[j].Length - 1);
              if (tempSubStrings[j].Length <= strCheck.Length)
              {
                string tempString = tempSubStrings[j];
                if (strCheck.Substring(strCheck.Length - tempSubStrings[j].Length, tempString.Length) == tempString)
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
    /// <summary>
    /// Builds an OCR payment reference. The enabled parts are joined in order 1, 2, then 3. A part
    /// whose order is none of these is left out, and parts sharing an order appear customer, bill,
    /// then organisation. The result is padded to minimumOcrNumber, cut to maximumOcrNumber, and
    /// its last two characters are replaced by a length digit plus a Luhn check digit. When OCR is
    /// off, "0" is returned.
    /// </summary>
    private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
    { 
      if (ocrUse == false)
      {
        return "0";
      }
      string theReturn = "";
      string lastNumber;
      
      if (ocrCustomerNumberOrder == 1)
      {
        theReturn = theReturn + customerNumber;
      }
      if (ocrBillNumberOrder == 1)
      {
        theReturn = theReturn + billNumber;
      }
      if (ocrOrganisationNumberOrder == 1)
      {
        theReturn = theReturn + organisationNumber;
      }

      if (ocrCustomerNumberOrder == 2)
      {
        theReturn = theReturn + customerNumber;
      }
      if (ocrBillNumberOrder == 2)
      {
        theReturn = theReturn + billNumber;
      }
      if (ocrOrganisationNumberOrder == 2)
      {
        theReturn = theReturn + organisationNumber;
      }

      if (ocrCustomerNumberOrder == 3)
      {
        theReturn = theReturn + customerNumber;
      }
      if (ocrBillNumberOrder == 3)
      {
        theReturn = theReturn + billNumber;
      }
      if (ocrOrganisationNumberOrder == 3)
      {
        theReturn = theReturn + organisationNumber;
      }

      // Padding first takes characters from the start of fillOcrNumber, limited to its length,
      // before any zero fill.
      if (theReturn.Length < this.minimumOcrNumber)
      {
        short tempOcrNumberInt = (short)(this.minimumOcrNumber - theReturn.Length);

        if (tempOcrNumberInt > this.fillOcrNumber.Length)
        {
          tempOcrNumberInt = (short)this.fillOcrNumber.Length;
        }

        theReturn = theReturn + this.fillOcrNumber.Substring(0, tempOcrNumberInt);
      }

      if (theReturn.Length < this.minimumOcrNumber)
      {
        // Zero fill can supply at most 40 characters, so a minimum more than 40 above the current
        // length makes Substring throw.
        string tempOcrNumber = "0000000000000000000000000000000000000000";

        theReturn = theReturn + tempOcrNumber.Substring(0, (int)this.minimumOcrNumber - theReturn.Length);
      }

      short intMaximumOcrNumber = maximumOcrNumber;

      if (theReturn.Length > intMaximumOcrNumber)
      {
        theReturn = theReturn.Substring(0, intMaximumOcrNumber);
      }

      // Example: customer "123" and bill "4567" at orders 1 and 2, with minimum 10, give
      // "1234567000". The length 10 yields digit "0", so "123456700" gets Luhn digit 4, making
      // "1234567004", again 10 characters long.
      lastNumber = Convert.ToString(theReturn.Length);
      if (lastNumber.Length > 1)
      {
        lastNumber = lastNumber.Substring(1, 1);
      }
      // The result must hold at least two characters here, or Substring throws. Dropping two and
      // adding the length digit and check digit keeps the final length unchanged.
      theReturn = theReturn.Substring(0, theReturn.Length - 2);
      theReturn = theReturn + lastNumber;

      return theReturn + GetLuhn(theReturn);

    }

    /// <summary>
    /// Always removes apostrophes and asterisks. When fileName is true it also removes the
    /// directory separators and : ? " &lt; &gt; |, so the result can be used as a single name
    /// rather than a path.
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
    /// Returns true at once for an existing directory. Otherwise, with createPath, it asks the user
    /// (in the language picked by selectedLanguage, with the last branch as fallback) and creates
    /// the directory on Yes. Declining, a failed creation, or createPath false shows or returns a
    /// negative result and gives false. Message titles come from GetMessageTitle applied to the
    /// message text.
    /// </summary>
    private bool ValidPath(string path, bool createPath)
    {
      if (Directory.Exists(path))
      {
        return true;
      }
      string returnText;
      string message;

      if (createPath == true)
      {
        if (selectedLanguage == "en")
        {
          message = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
        }
        else if (selectedLanguage == "no")
        {
          message = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
        }
        else if (this.selectedLanguage == "de")
        {
          message = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
        }
        else if (this.selectedLanguage == "fi")
        {
          message = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
        }
        else
        {
          message = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
        }

        if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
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
          if (this.selectedLanguage == "en")
          {
            returnText = "Could not create directory.";
          }
          else if (this.selectedLanguage == "no")
          {
            returnText = "Kunne ikke opprette mappen.";
          }
          else if (this.selectedLanguage == "de")
          {
            returnText = "Kunne ikke oprette mappe.";
          }
          else if (this.selectedLanguage == "fi")
          {
            returnText = "Hakemistoa ei voitu luoda.";
          }
          else
          {
            returnText = "Kunde inte skapa katalogen.";
          }
          MessageBox.Show(returnText, GetMessageTitle(returnText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return false;
        }
      }
      else
      {
        if (this.selectedLanguage == "en")
        {
          returnText = "The path is invalid.";
        }
        else if (this.selectedLanguage == "no")
        {
          returnText = "Filbanen er ugyldig.";
        }
        else if (this.selectedLanguage == "de")
        {
          returnText = "Filstien er ugyldig.";
        }
        else if (this.selectedLanguage == "fi")
        {
          returnText = "Hakemistoa ei voitu luoda.";
        }
        else
        {
          returnText = "Sökvägen är ogiltig.";
        }
        MessageBox.Show(returnText, GetMessageTitle(returnText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return false;
      }
    }

    /// <summary>
    /// Same outcome as ValidPath with creation, but with no prompt or messages. Any exception from
    /// CreateDirectory gives false.
    /// </summary>
    private bool CreatePath(string path)
    {
      if (Directory.Exists(path))
      {
        return true;
      }

      try
      {
        Directory.CreateDirectory(path);
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Sorts the ComboBox texts with the same insertion scheme as SortListView. Comparison uses
    /// numbers when enabled and text otherwise, because the three-argument CompareStrings never
    /// compares dates. The items are re-added as their ToString text, so the original item objects
    /// are replaced.
    /// </summary>
    private void SortComboBox(ComboBox comboBox, bool ascending)
    {
      short comboBoxItems = (short)comboBox.Items.Count;

      if (comboBoxItems >= 1)
      {
        string string1;
        string string2;
        string[] items;
        int i;
        int k;
        int j;
        string text2;
        int j2;
        bool tryDouble = true;
        int numberFalseDouble = 0;
        int numberFalseDate = 0;
        bool tryDate = true;
        string tempText;
        tempText = "%&";
        
        items = new string[comboBoxItems];
        for (j2 = 0; j2 < comboBoxItems; j2++)
        {
          items[j2] = tempText;
        }

        for (i = 0; i < comboBoxItems; i++)
        {
          for (j = 0; j < comboBoxItems; j++)
          {
            if (ascending == true)
            {
              string1 = comboBox.Items[i].ToString();
              string2 = items[j];
            }
            else
            {
              string1 = items[j];
              string2 = comboBox.Items[i].ToString();
            }
            text2 = items[j];
            if (tryDouble == true)
            {
              try
              {
                if (this.strDecimal == ".")
                {
                  string1 = string1.Replace(",", ".");
                  string2 = string2.Replace(",", ".");
                }
                if (this.strDecimal == ",")
                {
                  string1 = string1.Replace(".", ",");
                  string2 = string2.Replace(".", ",");
                }
                if (j == 0)
                  Convert.ToDouble(ascending ? string1 : string2);
              }
              catch (Exception)
              {
                numberFalseDouble++;
                if (numberFalseDouble > 2)
                {
                  tryDouble = false;
                }
              }
            }
            if (tryDate == true)
            {
              try
              {
                DateTime d2 = Convert.ToDateTime(string1);
              }
              catch (Exception)
              {
                numberFalseDate++;
                if (numberFalseDate > 2)
                {
                  tryDate = false;
                }
              }
            }
            if (CompareStrings(string1, string2, tryDouble) < 0 && text2 != tempText)
            {
              for (k = comboBoxItems - 1; k > j; k--)
              {
                items[k] = items[k - 1];
              }
              items[j] = comboBox.Items[i].ToString();
              // Setting j past the item count ends the scan once the text has been placed.
              j = comboBoxItems + 1;
            }
            else if (text2 == tempText)
            {
              items[j] = comboBox.Items[i].ToString();
              j = comboBoxItems + 1;
            }
          }
        }

        comboBox.Items.Clear();
        for (j2 = 0; j2 < comboBoxItems; j2++)
        {
          comboBox.Items.Add(items[j2]);
        }
      }
    }

    /// <summary>
    /// Returns the count of divider occurrences in the trimmed phrase plus one, so a blank phrase
    /// still gives 1. Only a one-character divider can ever match, because the phrase is compared
    /// one character at a time.
    /// </summary>
    private int CountWords(string phrase, string divider)
    {
      phrase = phrase.Trim();
      int valueInt;
      int counter;
      int strLen = phrase.Length;
      counter = 0;
      for (valueInt = 0; valueInt < strLen; valueInt++)
      {
        if (phrase.Substring(valueInt, 1) == divider)
        {
          counter++;
        }
      }

      return (counter + 1);
    }
    /// <summary>
    /// Returns 0 for a blank phrase, otherwise the number of spaces plus one. Each space in a run
    /// counts, so "a  b" gives 3.
    /// </summary>
    private int CountWords(string phrase)
    {
      phrase = phrase.Trim();
      if (phrase == "")
      {
        return 0;
      }
      int valueInt;
      int counter;
      int strLen = phrase.Length;
      counter = 0;
      for (valueInt = 0; valueInt < strLen; valueInt++)
      {
        if (phrase.Substring(valueInt, 1) == " ")
        {
          counter++;
        }
      }

      return (counter + 1);
    }
    /// <summary>
    /// Splits on divider and trims each word.
    /// </summary>
    private string[] GetWords(string phrase, string divider)
    {
      // Example: "a, ,b" with "," gives ["a", "", "b"]. Empty pieces are kept. A blank phrase
      // gives a single empty string.
      phrase = phrase.Trim();
      if (CountWords(phrase, divider) == 0)
      {
        string[] ruturn = new string[1];
        ruturn[0] = "";
        return ruturn;
      }
      string[] words = new string[CountWords(phrase, divider)];
      int i;
      int j;
      int start;
      int stringStart;
      int charsCount;

      for (i = 0; i < words.Length; i++)
      {
        words[i] = "";
      }

      charsCount = -1;
      stringStart = 0;
      start = 0;
      for (j = 0; j < phrase.Length; j++)
      {
        // charsCount counts the characters since stringStart, so at a divider it equals the length
        // of the word before it.
        charsCount++;

        if (phrase.Substring(j, 1).Contains(divider) == true)
        {
          if (charsCount >= 0)
          {
            words[start] = phrase.Substring(stringStart, charsCount);
            words[start] = words[start].Trim();
            start++;
          }
          if (start == CountWords(phrase, divider))
          {
            return words;
          }
          stringStart = j + 1;
          charsCount = -1;
        }
      }

      if (phrase.Length > 0)
      {
        // The text after the last divider is taken here. Without it the final word would stay
        // empty.
        words[start] = phrase.Substring(stringStart, charsCount + 1).Trim();
      }
      
      return words;
    }
    /// <summary>
    /// Splits on single spaces. With consecutive spaces the count exceeds the words found, and the
    /// array is cut to the words found.
    /// </summary>
    private string[] GetWords(string phrase)
    {
      // Example: "ab cd" gives ["ab", "cd"], and "a  b" gives ["a", "b"]. A blank phrase gives an
      // empty array, and words are not trimmed.
      phrase = phrase.Trim();
      if (phrase == "")
      {
        return new string[0];
      }
      string[] returnItems = new string[CountWords(phrase)];
      int charsCount = 0;
      int stringStart = 0;
      int start = 0;
      int i;

      // The scan starts at index 1 because, after Trim, the first character cannot be a space.
      for (i = 1; i < phrase.Length; i++)
      {
        charsCount++;

        if (phrase.Substring(i, 1).Contains(" ") == true)
        {
          // A zero count means a space directly follows another space, so no word is stored.
          if (charsCount != 0)
          {
            returnItems[start] = phrase.Substring(stringStart, charsCount);
            start++;
          }
          if (start == CountWords(phrase))
          {
            return returnItems;
          }
          stringStart = i + 1;
          charsCount = -1;
        }
      }

      returnItems[start] = phrase.Substring(stringStart, charsCount + 1);
      Array.Resize(ref returnItems, start + 1);
      return returnItems;
    }

    /// <summary>
    /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and falls back
    /// to None.
    /// </summary>
    private UserAccess ConvertToUserAccess(short i)
    {
      switch (i)
      {
        case 0: return UserAccess.None;
        case 1: return UserAccess.Limited;
        case 2: return UserAccess.Full;
      }
      MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      return UserAccess.None;
    }

    /// <summary>
    /// Returns the number of ';' in the trimmed phrase plus one, so a blank phrase gives 1.
    /// </summary>
    private int CountServerStrings(string phrase)
    {
      phrase = phrase.Trim();
      int strLen = phrase.Length;
      int counter = 0;
      int i;

      for (i = 0; i < strLen; i++)
      {
        if (phrase.Substring(i, 1) == ";")
        {
          counter++;
        }
      }

      return (counter + 1);
    }
    /// <summary>
    /// Splits a ';'-separated list, trimming each entry. A blank phrase gives an empty array.
    /// </summary>
    private string[] GetServerStringArray(string phrase)
    {
      phrase = phrase.Trim();
      if (phrase.Trim() == "")
      {
        return new string[0];
      }
      string[] words = new string[CountServerStrings(phrase)];
      int charsCount;
      int stringStart;
      int start;
      int j;

      charsCount = 0;
      stringStart = 0;
      start = 0;
      // Starting at index 1 means a ';' in the first position is not treated as a separator.
      // Example: "a; b;c" gives ["a", "b", "c"], and "a;" gives ["a", ""].
      for (j = 1; j < phrase.Length; j++)
      {
        charsCount++;

        if (phrase.Substring(j, 1).Contains(";"))
        {
          if (charsCount >= 0)
          {
            words[start] = phrase.Substring(stringStart, charsCount);
            words[start] = words[start].Trim();
            start++;
          }
          if (start == CountServerStrings(phrase))
          {
            return words;
          }
          stringStart = j + 1;
          charsCount = -1;
        }
      }

      // The text after the last ';' is stored here, trimmed. A trailing ';' leaves an empty final
      // entry.
      words[start] = phrase.Substring(stringStart, charsCount + 1).Trim();

      return words;
    }
  }
}
