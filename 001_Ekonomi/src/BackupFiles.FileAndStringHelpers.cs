/*
 * Helper routines for the backup form: quick checks of a binary file's leading string, saving two
 * settings to a file, file-name and path cleanup, Luhn checksums and OCR numbers, wildcard
 * matching against a list of patterns, and splitting or sorting text. Several methods read form
 * fields set elsewhere, such as mainDirectory, strDecimal, selectedLanguage and the ocr* settings.
 * CreateOCR finishes by appending the GetLuhn check digit, GetWords sizes its result with
 * CountWords, and both sort routines order entries through CompareStrings, the ListView one
 * copying rows with CloneListViewItem. The path checks report problems to the user in one of five
 * languages.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Ekonomi
{
	public partial class BackupFiles : Form
	{
    /// <summary>
    /// Reads the first length-prefixed string with BinaryReader and returns true only if it is
    /// exactly "Users". Any failure, such as a missing file or a file too short to hold the string,
    /// returns false; when the stream was never opened, the inner Close throws on null and that
    /// exception is swallowed as well.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool LoadUsersTest(string fileName)
		{
      BinaryReader _binaryReader;
      FileStream _fileStream = null;

			try
			{
				_fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				_binaryReader = new BinaryReader(_fileStream);
        if (_binaryReader.ReadString() != "Users")
				{
					_fileStream.Close();
					return false;
				}
				_fileStream.Close();
				return true;
			}
			catch (Exception ex)
			{
        try
        {
          _fileStream.Close();
        }
        catch (Exception ex1)
        {
        }
				return false;
			}
		}

    /// <summary>
    /// Same test as LoadUsersTest, but only the first eight characters must read "Settings", so a
    /// header with more text after it still passes. A header shorter than eight characters makes
    /// Substring throw, which lands in the catch and gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool LoadSettingsTest(string fileName)
		{
      BinaryReader _binaryReader;
      FileStream _fileStream = null;
			try
			{
				_fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				_binaryReader = new BinaryReader(_fileStream);
        if (_binaryReader.ReadString().Substring(0, 8) != "Settings")
				{
					_fileStream.Close();
					return false;
				}
				_fileStream.Close();
				return true;
			}
			catch (Exception ex)
			{
        try
        {
          _fileStream.Close();
        }
        catch (Exception ex1)
        {
        }
				return false;
			}
		}

    [return: MarshalAs(UnmanagedType.U1)]
    private bool LoadFileSettings()
    {
      return true;
    }

    /// <summary>
    /// Overwrites mainDirectory + "Ekonomi.bin" with two strings in a fixed order, the flag's text
    /// form and then the file name; whatever reads the file must take them back in that order.
    /// mainDirectory is joined without a separator, so it needs its trailing one. The stream is
    /// opened outside the try, so an error creating the file propagates instead of giving false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool SaveFileSettings()
    {
      BinaryWriter _binaryWriter;
      FileStream _fileStream;
      _fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
      _binaryWriter = new BinaryWriter(_fileStream);

      try
      {
        _binaryWriter.Write(useAdvancedFileSettings.ToString());
        _binaryWriter.Write(fileNameFileSettings);
      }
      catch (Exception ex)
      {
        return false;
      }

      _fileStream.Close();

      return true;
    }

    /// <summary>
    /// Returns "" for a null or empty name and the name unchanged for an empty extension. Dots are
    /// stripped from the extension first, so ".pdf" and "pdf" act alike.
    /// </summary>
    private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.U1)] bool removeOtherExtensions)
    {
      int i;

      if (string.IsNullOrEmpty(fileName))
      {
        return "";
      }
      if (string.IsNullOrEmpty(extension))
      {
        return fileName;
      }
      extension = extension.Replace(".", "");

      // Cuts the name at its first dot, anywhere in the string. Example: "report.old.txt" with
      // "pdf" gives "report.pdf" here, and "report.old.txt.pdf" when removeOtherExtensions is
      // false.
      if (removeOtherExtensions == true)
      {
        i = 0;
        if (fileName.Length > 0)
        {
          do
          {
            if (fileName.Substring(i, 1) == ".")
            {
              fileName = fileName.Substring(0, i);
              break;
            }
            i = i + 1;
          } while (i < fileName.Length);
        }
      }

      return fileName + "." + extension;
    }

    /// <summary>
    /// Luhn test over the digits, ignoring '-' and spaces. Walking from the rightmost digit the
    /// weights alternate 1, 2, 1, and so on; a product above 9 has 9 subtracted, and the string is
    /// valid when the sum ends in 0. Example: "79927398713" sums to 70, so true. Any other
    /// character makes Convert.ToInt16 throw and gives false; an empty string sums to 0 and gives
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool CheckLuhn(string strValue)
    {
      int i;
      Int16 luhn = 0;
      Int16 iluhn = 0;
      Int16 index;

      luhn = 1;
      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      for (i = strValue.Length; i >= 1; i = i - 1)
      {
        try
        {
          index = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * luhn);
        }
        catch (Exception ex)
        {
          return false;
        }
        if (index > 9)
        {
          iluhn = (Int16)(iluhn + index - 9);
        }
        else
        {
          iluhn =(Int16)(index + iluhn);
        }
        luhn =(short)(luhn + 1); luhn = (short)(luhn == 3 ? 1 : luhn);
      }
      return Convert.ToString(iluhn).EndsWith("0") == true;
    }

    /// <summary>
    /// Computes the check digit that makes strValue pass CheckLuhn once appended. Weights start at
    /// 2 because the digit to be added will take weight 1 at the right end. The result is 10 minus
    /// the sum's last digit, with 10 turned into 0. Example: "7992739871" sums to 67, so "3" is
    /// returned. A non-digit character returns "E".
    /// </summary>
    private string GetLuhn(string strValue)
    {
      int i;
      Int16 luhn = 0;
      Int16 iluhn = 0;
      Int16 index;
      string sload;

      luhn=2;
      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      for (i = strValue.Length; i >= 1; i = i - 1)
      {
        try
        {
          index = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * luhn);
        }
        catch (Exception ex)
        {
          return "E";
        }
        if (index > 9)
        {
          iluhn = (short)(iluhn + index - 9);
        }
        else
        {
          iluhn = (short)(index + iluhn);
        }
        luhn = (short)(luhn + 1); luhn = (short)(luhn == 3 ? 1 : luhn);
      }
      sload = Convert.ToString(iluhn);
      sload = sload.Substring(sload.Length - 1, 1);
      index = (short)(10 - Convert.ToInt16(sload));
      index = (short)(index == 10 ? 0 : index);
      return Convert.ToString(index);
    }

    /// <summary>
    /// Sorts rows by one column with an insertion sort into a buffer of placeholder items, then
    /// replaces the control's rows with the buffer. Each source row is compared against buffer
    /// slots from the start; it is inserted before the first filled slot it sorts below, shifting
    /// later slots right, or put into the first empty slot. Ties go after existing entries, so in
    /// ascending order equal rows keep their order. Comparisons grow with the square of the row
    /// count.
    /// </summary>
    private void SortListView(ListView listView, Int16 indexColumn, [MarshalAs(UnmanagedType.U1)] bool ascending)
    {
      if (listView.Items.Count >= 1)
      {
        string string1;
        int i;
        int j;
        int k;
        short columneCount;
        bool isNumeric;
        bool isDate;
        short nNumeric;
        short nDate;
        string emptyString;
        string string2;
        string string3;
        int n;
        ListViewItem[] listViewItems;
        isNumeric = true;
        isDate = true;
        // Turning off the control's own sorting keeps it from reordering the rows when the buffer
        // is added back.
        listView.Sorting = SortOrder.None;
        this.Cursor = Cursors.WaitCursor;
        // Marker text that identifies a buffer slot not filled yet.
        emptyString = "%&";
        columneCount = (short)listView.Items[0].SubItems.Count;
        listViewItems = new ListViewItem[listView.Items.Count];
        n = listView.Items.Count;
        for (i = 0; i < n; i = i + 1)
        {
          listViewItems[i] = new ListViewItem();
          listViewItems[i].Text = emptyString;
          // Sub-items are added once per sub-item of the first row, so the buffer items have the
          // column at indexColumn for CloneListViewItem to fill.
          for (j = columneCount; j >= 1; j = j - 1)
          {
            listViewItems[i].SubItems.Add(emptyString);
          }
        }
        nNumeric = 0;
        nDate = 0;
        for (k = 0; k < n; k = k + 1)
        {
          for (i = 0; i < n; i = i + 1)
          {
            // Descending order just swaps the operands, so a row goes in front of the first filled
            // slot that sorts below it.
            if (ascending == true)
            {
              string1 = listView.Items[k].SubItems[indexColumn].Text;
              string2 = listViewItems[i].SubItems[indexColumn].Text;
            }
            else
            {
              string2 = listView.Items[k].SubItems[indexColumn].Text;
              string1 = listViewItems[i].SubItems[indexColumn].Text;
            }
            string3 = listViewItems[i].SubItems[indexColumn].Text;
            // Numeric mode stays on until the third row whose value fails to parse as a double;
            // from then on later rows compare as dates or text, while rows already placed keep
            // their numeric positions. Example: two blank cells in a column of amounts still leave
            // it numeric.
            if (isNumeric == true)
            {
              try
              {
                // Decimal marks on both sides are turned into the current separator, for the parse
                // test and for the comparison.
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
                if (i == 0)
                  Convert.ToDouble(ascending ? string1 : string2);
              }
              catch (Exception ex)
              {
                ++nNumeric;
                isNumeric = nNumeric <= 2 ? isNumeric : false;
              }
            }
            // The date test also runs once per row, on that row's own value, and turns off after
            // the third failure in the same way.
            if (isDate == true && i == 0)
            {
              try
              {
                Convert.ToDateTime(ascending ? string1 : string2);
              }
              catch (Exception ex)
              {
                ++nDate;
                isDate = nDate <= 2 ? isDate : false;
              }
            }
            // A comparison against a placeholder still runs, but its result is ignored because
            // string3 holds the marker there.
            if (CompareStrings(string1, string2, isNumeric, isDate) < 0 && string3 != emptyString)
            {
              for (j = listView.Items.Count - 1; j > i; j = j - 1)
              {
                CloneListViewItem(listViewItems[j], listViewItems[j - 1]);
              }
              // The row's texts are copied, not the item itself, so anything else on the original
              // items, such as Tag, is lost when the control is cleared; the decimal-mark changes
              // above touch only the compared strings, never the copied text.
              CloneListViewItem(listViewItems[i], listView.Items[k]);
              // Setting i past n ends the scan for this row.
              i = n + 1;
            }
            else if (string3 == emptyString)
            {
              CloneListViewItem(listViewItems[i], listView.Items[k]);
              i = n + 1;
            }
          }
        }
        listView.Items.Clear();
        for (i = 0; i < n; i = i + 1)
        {
          listView.Items.Add(listViewItems[i]);
        }
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Copies text from item2 into item1, destination first. Sub-items are copied for every index
    /// but item1's last; an index item2 lacks makes the copy throw, and the catch stops it silently
    /// with the remaining sub-items unchanged.
    /// </summary>
    private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
    {
      int i;
      try
      {
        item1.Text = item2.Text;
        for (i = 0; i < item1.SubItems.Count - 1; i = i + 1)
        {
          item1.SubItems[i].Text = item2.SubItems[i].Text;
        }
      }
      catch (Exception ex)
      {
      }
    }

    /// <summary>
    /// Returns -1, 0 or 1 by number when tryDouble is set, otherwise by date when tryDate is set.
    /// If the values fail to parse, it falls back to culture-aware string order. If a number parse
    /// fails, dates are tried next when tryDate is set, then text.
    /// </summary>
    private Int16 CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble, [MarshalAs(UnmanagedType.U1)] bool tryDate)
    {
      DateTime dateTime1;
      DateTime dateTime2;
      if (tryDouble == true)
      {
        try
        {
          double double1 = Convert.ToDouble(string1);
          double double2 = Convert.ToDouble(string2);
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
          }
        }
        catch (Exception ex)
        {
        }
      }

      if (tryDate == true)
      {
        try
        {
          dateTime1 = Convert.ToDateTime(string1);
          dateTime2 = Convert.ToDateTime(string2);
          if (dateTime1 < dateTime2)
          {
            return -1;
          }
          if (dateTime1 > dateTime2)
          {
            return 1;
          }
          else
          {
            return 0;
          }
        }
        catch (Exception ex)
        {
        }
      }
      // string.Compare is culture-aware and case-sensitive here, so the order follows the current
      // culture's text rules rather than character codes.
      return (Int16)string.Compare(string1, string2);
    }

    /// <summary>
    /// Two-value form used by SortComboBox: numbers first, then text, never dates.
    /// </summary>
    private Int16 CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.U1)] bool tryDouble)
    {
      return CompareStrings(string1, string2, tryDouble, false);
    }

    /// <summary>
    /// Returns true if strCheck, trimmed, matches any pattern in strSubStrings, a list separated by
    /// ';' or '|'. "%" alone matches anything, "x" must be equal, "x%" is a prefix, "%x" a suffix
    /// and "%x%" a substring; matches are case-sensitive. Example: "ABC;%de%|x%" with "xyz" matches
    /// through "x%". Blank input on either side gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
    {
      int n;
      int i;
      int j;
      short k;
      int index;
      short firstCharIndex;
      string[] substrings;

      if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
      {
        return false;
      }

      strCheck = strCheck.Trim();

      // Counting skips the last character, so a trailing separator does not add an empty pattern.
      // Example: "a;b;" gives 2 slots.
      n = 1;
      for (j = 0; j < strSubStrings.Length - 1; j = j + 1)
      {
        if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
        {
          ++n;
        }
      }

      substrings = new string[n];

      for (index = 0; index < substrings.Length; index = index + 1)
      {
        substrings[index] = "";
      }

      k = 0;
      firstCharIndex = 0;
      // The two extra separators close the final pattern, since the loop stops before the last
      // character. Once all n slots are filled the loop breaks, so the padding never yields extra
      // patterns.
      strSubStrings = strSubStrings + ";;";
      for (j = 0; j < strSubStrings.Length - 1; j = j + 1)
      {
        if (strSubStrings.Substring(j, 1) == ";" || strSubStrings.Substring(j, 1) == "|")
        {
          substrings[k] = strSubStrings.Substring(firstCharIndex, j - firstCharIndex).Trim();
          firstCharIndex = (Int16)(j + 1);
          ++k;
          if (k == substrings.Length)
          {
            break;
          }
        }
      }

      for (i = 0; i < substrings.Length; i = i + 1)
      {
        if (substrings[i] == "%")
        {
          return true;
        }

        // Empty patterns and patterns made only of '%' signs are skipped, as are patterns longer
        // than strCheck once their '%' is removed. A '%' only in the middle, as in "a%b", reaches
        // none of the branches below and never matches.
        if (substrings[i].Replace("%", "").Length > 0 && substrings[i].Replace("%", "").Length <= strCheck.Length)
        {
          if (!substrings[i].Contains("%"))
          {
            if (substrings[i] == strCheck)
            {
              return true;
            }
          }
          else
          {
            if (substrings[i].Substring(substrings[i].Length - 1, 1) == "%" && substrings[i].Substring(0, 1) == "%")
            {
              substrings[i] = substrings[i].Substring(1, substrings[i].Length - 2);
              if (strCheck.Contains(substrings[i]) || strCheck == substrings[i])
              {
                return true;
              }
            }
            else
            {
              string str;
              if (substrings[i].Substring(substrings[i].Length - 1, 1) == "%")
              {
                substrings[i] = substrings[i].Substring(0, substrings[i].Length - 1);
                if (substrings[i].Length <= strCheck.Length)
                {
                  str = substrings[i];
                  if (strCheck.Substring(0, str.Length) == str)
                  {
                    return true;
                  }
                }
              }
              else if (substrings[i].Substring(0, 1) == "%")
              {
                substrings[i] = substrings[i].Substring(1, substrings[i].Length - 1);
                if (substrings[i].Length <= strCheck.Length)
                {
                  str = substrings[i];
                  if (strCheck.Substring(strCheck.Length - substrings[i].Length, str.Length) == str)
                  {
                    return true;
                  }
                }
              }
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Builds an OCR number from up to three parts placed by their order settings 1 to 3; a part
    /// whose order is none of these is left out, and parts sharing an order follow customer, bill,
    /// organisation. The result is padded to minimumOcrNumber and cut to maximumOcrNumber, then its
    /// last two characters give way to a length digit and a Luhn check digit, so the length is
    /// unchanged. With ocrUse off it returns "0".
    /// </summary>
    private string CreateOCR(string customerNumber, string billNumber , string organisationNumber)
    {
      string string1;
      string string2;
      short index;
  
      if (!ocrUse)
      {
        return "0";
      }

      string1 = "";
      if (ocrCustomerNumberOrder == 1)
      {
        string1 = string1 + customerNumber;
      }
      if (ocrBillNumberOrder == 1)
      {
        string1 = string1 + billNumber;
      }
      if (ocrOrganisationNumberOrder == 1)
      {
        string1 = string1 + organisationNumber;
      }

      if (ocrCustomerNumberOrder == 2)
      {
        string1 = string1 + customerNumber;
      }
      if (ocrBillNumberOrder == 2)
      {
        string1 = string1 + billNumber;
      }
      if (ocrOrganisationNumberOrder == 2)
      {
        string1 = string1 + organisationNumber;
      }

      if (ocrCustomerNumberOrder == 3)
      {
        string1 = string1 + customerNumber;
      }
      if (ocrBillNumberOrder == 3)
      {
        string1 = string1 + billNumber;
      }
      if (ocrOrganisationNumberOrder == 3)
      {
        string1 = string1 + organisationNumber;
      }

      // Padding takes as much of fillOcrNumber as fits, and zeros make up any remainder.
      if (string1.Length < minimumOcrNumber)
      {
        index = (short)(minimumOcrNumber - string1.Length);
        if (index > fillOcrNumber.Length)
        {
          index = (Int16)fillOcrNumber.Length;
        }
        string1 = string1 + fillOcrNumber.Substring(0, index);
      }

      if (string1.Length < minimumOcrNumber)
      {
        string2 = "0000000000000000000000000000000000000000";
        string1 = string1 + string2.Substring(0, minimumOcrNumber - string1.Length);
      }

      index = maximumOcrNumber;
      if (string1.Length > index)
      {
        string1 = string1.Substring(0, index);
      }

      // The length digit is the units digit of the final length. Example: customer "123" at order
      // 1, bill "4567" at order 2, organisation at order 0, minimum 10, empty fill: "1234567000"
      // becomes "123456700" plus check digit "4", giving "1234567004".
      string2 = Convert.ToString(string1.Length);
      if (string2.Length > 1)
      {
        string2 = string2.Substring(1, 1);
      }
      string1 = string1.Substring(0, string1.Length - 2);
      string1 = string1 + string2;

      // If a part holds a non-digit, GetLuhn returns "E" and the number ends in that letter.
      return string1 + GetLuhn(string1);
    }

    /// <summary>
    /// Always removes apostrophes and asterisks; for a file name it also strips ':', both slashes,
    /// '?', '"', '&lt;', '&gt;' and '|'. Example: "a:b/c?.txt" as a file name gives "abc.txt".
    /// </summary>
    private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.U1)] bool fileName)
    {
      path = path.Replace("'", "");
      path = path.Replace("*", "");
      if (fileName == true)
      {
        path = path.Replace(":", "");
        path = path.Replace(@"\", "");
        path = path.Replace("/", "");
        path = path.Replace(@"/", "");
        path = path.Replace("?", "");
        path = path.Replace("\"", "");
        path = path.Replace("<", "");
        path = path.Replace(">", "");
        path = path.Replace("|", "");
      }
      return path;
    }

    /// <summary>
    /// Returns true if the directory exists. Otherwise, with createPath set, it asks the user and
    /// creates the directory, returning false on refusal or failure; without createPath it shows an
    /// error and returns false. Messages are chosen by selectedLanguage, with the last branch used
    /// for any other code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool ValidPath(string path, [MarshalAs(UnmanagedType.U1)] bool createPath)
    {
      string answerString;
      string messageText;

      if (Directory.Exists(path))
      {
        return true;
      }

      if (createPath == true)
      {
        if (selectedLanguage == "en")
        {
          messageText = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
        }
        else if (selectedLanguage == "no")
        {
          messageText = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
        }
        else if (selectedLanguage == "de")
        {
          messageText = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
        }
        else if (selectedLanguage == "fi")
        {
          messageText = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
        }
        else
        {
          messageText = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
        }

        if (MessageBox.Show(this, messageText, GetMessageTitle(messageText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
          return false;
        }

        try
        {
          Directory.CreateDirectory(path);
          return true;
        }
        catch (Exception ex)
        {
          if (selectedLanguage == "en")
          {
            answerString = "Could not create directory.";
          }
          else if (selectedLanguage == "no")
          {
            answerString = "Kunne ikke opprette mappen.";
          }
          else if (selectedLanguage == "de")
          {
            answerString = "Kunne ikke oprette mappe.";
          }
          else if (selectedLanguage == "fi")
          {
            answerString = "Hakemistoa ei voitu luoda.";
          }
          else
          {
            answerString = "Kunde inte skapa katalogen.";
          }
          MessageBox.Show(answerString, GetMessageTitle(answerString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return false;
        }
      }
      else
      {
        if (selectedLanguage == "en")
        {
          answerString = "The path is invalid.";
        }
        else if (selectedLanguage == "no")
        {
          answerString = "Filbanen er ugyldig.";
        }
        else if (selectedLanguage == "de")
        {
          answerString = "Filstien er ugyldig.";
        }
        else if (selectedLanguage == "fi")
        {
          answerString = "Hakemistoa ei voitu luoda.";
        }
        else
        {
          answerString = "Sökvägen är ogiltig.";
        }
        MessageBox.Show(answerString, GetMessageTitle(answerString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return false;
      }
    }

    /// <summary>
    /// Silent counterpart of ValidPath: true if the directory exists or could be created, false on
    /// any exception, with no dialogs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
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
      catch (Exception ex)
      {
        return false;
      }
    }

    /// <summary>
    /// Same insertion sort as SortListView, applied to the items' text and compared as numbers
    /// until the third item fails to parse, then as text. The list is refilled with strings, so
    /// non-string items come back as their ToString text.
    /// </summary>
    private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.U1)] bool ascending)
    {
      bool isNumeric;
      bool isDate;
      Int16 nNumeric;
      Int16 nDate;
      string emptyString;
      string[] items;
      string item1;
      string item2;
      string item3;
      int i;
      int j;
      int k;
      short count;

      isNumeric = true;
      isDate = true;
      count = (short)comboBox.Items.Count;

      if (count >= 1)
      {
        emptyString = "%&";
        items = new string[count];
        for (i = 0; i < count; i = i + 1)
        {
          items[i] = emptyString;
        }
        nNumeric = 0;
        nDate = 0;
        for (k = 0; k < count; k = k + 1)
        {
          for (i = 0; i < count; i = i + 1)
          {
            if (ascending == true)
            {
              item1 = comboBox.Items[k].ToString();
              item2 = items[i];
            }
            else
            {
              item2 = comboBox.Items[k].ToString();
              item1 = items[i];
            }
            item3 = items[i];
            if (isNumeric == true)
            {
              try
              {
                if (strDecimal == ".")
                {
                  item1 = item1.Replace(",", ".");
                  item2 = item2.Replace(",", ".");
                }
                if (strDecimal == ",")
                {
                  item1 = item1.Replace(".", ",");
                  item2 = item2.Replace(".", ",");
                }
                if (i == 0)
                  Convert.ToDouble(ascending ? item1 : item2);
              }
              catch (Exception ex)
              {
                ++nNumeric;
                isNumeric = nNumeric <= 2 ? isNumeric : false;
              }
            }
            if (isDate == true)
            {
              try
              {
                Convert.ToDateTime(item1);
              }
              catch (Exception ex)
              {
                ++nDate;
                isDate = nDate <= 2 ? isDate : false;
              }
            }
            if (CompareStrings(item1, item2, isNumeric) < 0 && item3 != emptyString)
            {
              for (j = count - 1; j > i; j = j - 1)
              {
                items[j] = items[j - 1];
              }
              items[i] = comboBox.Items[k].ToString() ;
              i = count + 1;
            }
            else if (item3 == emptyString)
            {
              items[i] = comboBox.Items[k].ToString();
              i = count + 1;
            }
          }
        }
        comboBox.Items.Clear();
        for (i = 0; i < count; i = i + 1)
        {
          comboBox.Items.Add(items[i]);
        }
      }
    }

    /// <summary>
    /// Number of divider characters in the trimmed phrase plus one, so "a;b;;c" gives 4 and an
    /// empty phrase gives 1. Only a one-character divider can match.
    /// </summary>
    private int CountWords(string phrase, string divider)
    {
      int i;
      int j;
      int l;

      phrase = phrase.Trim();
      l = phrase.Length;
      j = 0;
      for (i = 0; i < l; i = i + 1)
      {
        if (phrase.Substring(i, 1) == divider)
        {
          ++j;
        }
      }
      return j + 1;
    }

    /// <summary>
    /// Counts words split by spaces; a blank phrase gives 0. Each space counts, so "a  b" gives 3,
    /// which GetWords(string) later trims back.
    /// </summary>
    private int CountWords(string phrase)
    {
      int i;
      int j;
      int l;

      phrase = phrase.Trim();
      if (phrase == "")
      {
        return 0;
      }
      l = phrase.Length;
      j = 0;
      for (i = 0; i < l; i = i + 1)
      {
        if (phrase.Substring(i, 1) == " ")
        {
          ++j;
        }
      }
      return j + 1;
    }

    /// <summary>
    /// Splits on a one-character divider into trimmed words, including empty ones between adjacent
    /// dividers.
    /// </summary>
    private string[] GetWords(string phrase, string divider)
    {
      string[] words;
      int j;
      int k;
      int l;
      int m;
      int n;
      string[] emptyWords;
      short sNumberOfWords;

      phrase = phrase.Trim();
      sNumberOfWords = (short)CountWords(phrase, divider);
      if (sNumberOfWords == 0)
      {
        emptyWords = new string[1];
        emptyWords[0] = "";
        return emptyWords;
      }

      words = new string[sNumberOfWords];
      for (n = 0; n < words.Length; n = n + 1)
      {
        words[n] = "";
      }

      // k counts characters of the current word since m, its start; at each divider the word from
      // m is stored trimmed and the counters reset. Example: "a; b;;c" gives "a", "b", "", "c",
      // and "a;b;" ends with an empty word.
      k = -1;
      m = 0;
      j = 0;
      for (l = 0; l < phrase.Length; l = l + 1)
      {
        k = k + 1;
        if (phrase.Substring(l, 1).Contains(divider))
        {
          if (k >= 0)
          {
            words[j] = phrase.Substring(m, k);
            words[j] = words[j].Trim();
            j = j + 1;
          }
          if (j == CountWords(phrase, divider))
          {
            return words;
          }
          m = l + 1;
          k = -1;
        }
      }

      // Takes the text after the last divider as the final word, trimmed like the others.
      if (phrase.Length > 0)
      {
        words[j] = phrase.Substring(m, k + 1).Trim();
      }
      return words;
    }

    /// <summary>
    /// Splits on spaces without empty words. Example: "a  b c" allocates 4 slots from CountWords,
    /// fills "a", "b", "c", and Array.Resize drops the spare slot. A blank phrase gives an empty
    /// array.
    /// </summary>
    private string[] GetWords(string phrase)
    {
      string[] words;
      int i;
      int j;
      int k;
      int l;

      phrase = phrase.Trim();
      if (phrase == "")
      {
        return new string[0];
      }
      
      words = new string[CountWords(phrase)];
      i = 0;
      j = 0;
      k = 0;
      // Starting at 1 is possible because the trimmed phrase cannot begin with a space; i is the
      // length of the current word, and reaching a space with i at 0 means two spaces in a row, so
      // nothing is stored.
      for (l = 1; l < phrase.Length; l = l + 1)
      {
        i = i + 1;
        if (phrase.Substring(l, 1).Contains(" "))
        {
          if (i != 0)
          {
            words[k] = phrase.Substring(j, i);
            k = k + 1;   
          }
          if (k == CountWords(phrase))
          {
            return words;
          }
          j = l + 1;
          i = -1;
        }
      }
      words[k] = phrase.Substring(j, i + 1);
      Array.Resize(ref words, k + 1);
      return words;
    }

    /// <summary>
    /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an English error box and
    /// falls back to None.
    /// </summary>
    private UserAccess ConvertToUserAccess(Int16 i)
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

    /// <summary>
    /// Same count as CountWords with ';' as divider; it sizes the array in GetServerStringArray.
    /// </summary>
    private int CountServerStrings(string phrase)
    {
      int i;
      int j;
      int l;

      phrase = phrase.Trim();
      l = phrase.Length;
      j = 0;
      for (i = 0; i < l; i = i + 1)
      {
        if (phrase.Substring(i, 1) == ";")
        {
          ++j;
        }
      }
      return j + 1;
    }

    /// <summary>
    /// Splits on ';' into trimmed entries. A blank phrase gives an empty array, and the last entry
    /// is trimmed too.
    /// </summary>
    private string[] GetServerStringArray(string phrase)
    {
      string[] words;
      int j;
      int k;
      int l;
      int m;

      phrase = phrase.Trim();
      if (phrase.Trim() == "")
      {
        return new string[0];
      }
      
      words = new string[CountServerStrings(phrase)];
      j = 0;
      k = 0;
      m = 0;
      // j is the length of the current entry starting at k, and m is the next slot to fill.
      // Example: "a; b;;c" gives "a", "b", "", "c".
      for (l = 1; l < phrase.Length; l = l + 1)
      {
        j = j + 1;
        if (phrase.Substring(l, 1).Contains(";"))
        {
          if (j >= 0)
          {
            words[m] = phrase.Substring(k, j);
            words[m] = words[m].Trim();
            m = m + 1;
          }
          if (m == CountServerStrings(phrase))
          {
            return words;
          }
          k = l + 1;
          j = -1;
        }
      }
      // The text after the last ';' becomes the final entry.
      words[m] = phrase.Substring(k, j + 1).Trim();
      return words;
    }
	}
}
