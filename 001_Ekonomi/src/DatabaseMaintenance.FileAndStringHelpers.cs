/*
 * Helpers used by the DatabaseMaintenance form for file headers, the settings file, file names and
 * directories, Luhn check digits and OCR references, sorting list and combo boxes, wildcard
 * matching and text splitting. Both sort methods insert each item into a sorted copy and order
 * pairs through CompareStrings, which tries numbers, then dates, then plain text, after separators
 * are rewritten to strDecimal. CreateOCR builds a reference from configured parts and appends a
 * digit from GetLuhn. Each splitter sizes its array with a matching counter: GetWords with
 * CountWords and GetServerStringArray with CountServerStrings. Form state read here includes
 * strDecimal, selectedLanguage, mainDirectory and the OCR settings.
 */
namespace Ekonomi
{
using System;
using System.Management;
using System.IO;
using System.Management.Instrumentation;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms;

	public partial class DatabaseMaintenance : Form
	{

    /// <summary>
    /// Reports whether the file starts with the length-prefixed string "Users", as
    /// BinaryWriter.Write(string) writes it. A missing file, an unreadable header or any other
    /// exception gives false.
    /// </summary>
    private bool LoadUsersTest(string fileName)
    {
      FileStream fileStream1 = null;
      try
      {
        fileStream1 = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader binaryReader1 = new BinaryReader((Stream) fileStream1);
        bool flag;
        if (binaryReader1.ReadString() != "Users")
        {
          fileStream1.Close();
          flag = false;
        }
        else
        {
          fileStream1.Close();
          flag = true;
        }
        return flag;
      }
      catch (System.Exception)
      {
        // If the FileStream constructor threw, fileStream1 is still null, so Close throws here and
        // the inner catch swallows it.
        try
        {
          fileStream1.Close();
        }
        catch (System.Exception)
        {
        }
        bool flag = false;
        return flag;
      }
    }

    /// <summary>
    /// Only the first eight characters of the leading string are compared, so any header beginning
    /// with "Settings" passes. A header shorter than eight characters makes Substring throw, and
    /// the catch returns false.
    /// </summary>
    private bool LoadSettingsTest(string fileName)
    {
      FileStream fileStream1 = null;
      try
      {
        fileStream1 = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader binaryReader1 = new BinaryReader((Stream) fileStream1);
        bool flag;
        if (binaryReader1.ReadString().Substring(0, 8) != "Settings")
        {
          fileStream1.Close();
          flag = false;
        }
        else
        {
          fileStream1.Close();
          flag = true;
        }
        return flag;
      }
      catch (System.Exception)
      {
        try
        {
          fileStream1.Close();
        }
        catch (System.Exception)
        {
        }
        bool flag = false;
        return flag;
      }
    }

    /// <summary>
    /// Reads nothing; every caller gets true.
    /// </summary>
    private bool LoadFileSettings()
    {
      return true;
    }

    /// <summary>
    /// Overwrites mainDirectory + "Ekonomi.bin" with two length-prefixed strings: first the flag as
    /// "True" or "False" text, then fileNameFileSettings. mainDirectory is joined by plain
    /// concatenation, so it must already end with a path separator. A reader has to take the two
    /// strings in this order.
    /// </summary>
    private bool SaveFileSettings()
    {
      FileStream fileStream1 = new FileStream(this.mainDirectory + "Ekonomi.bin", FileMode.Create);
      BinaryWriter binaryWriter3 = new BinaryWriter((Stream) fileStream1);
      try
      {
        bool flag1 = this.useAdvancedFileSettings;
        binaryWriter3.Write(flag1.ToString());
        binaryWriter3.Write(this.fileNameFileSettings);
      }
      catch (System.Exception)
      {
        bool flag2 = false;
        return flag2;
      }
      // Closing the stream writes its buffered data to disk.
      fileStream1.Close();
      return true;
    }

    /// <summary>
    /// A null or empty fileName gives "", and an empty extension returns the name unchanged. Dots
    /// are stripped from the extension, so ".csv" and "csv" behave alike. With
    /// removeOtherExtensions the name is cut at its first dot: ("report.old.txt", ".csv", true)
    /// gives "report.csv", while false gives "report.old.txt.csv".
    /// </summary>
    private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
    {
      bool flag = true;
      string str1;
      if (string.IsNullOrEmpty(fileName))
      {
        str1 = "";
      }
      else if (string.IsNullOrEmpty(extension))
      {
        str1 = fileName;
      }
      else
      {
        extension = extension.Replace(".", "");
        if (removeOtherExtensions == flag)
        {
          for (int num1 = 0; num1 < fileName.Length; ++num1)
          {
            if (fileName.Substring(num1, 1) == ".")
            {
              fileName = fileName.Substring(0, num1);
              break;
            }
          }
        }
        str1 = fileName + "." + extension;
      }
      return str1;
    }

    /// <summary>
    /// Luhn validation. After dashes and spaces are removed, digits are weighted 1, 2, 1, 2 and so
    /// on from the rightmost. A product above 9 has 9 subtracted, which equals adding its two
    /// digits. The number is valid when the total ends in 0: "79927398713" sums to 70, so it
    /// passes. Any other non-digit character returns false, and an empty string sums to 0 and
    /// passes.
    /// </summary>
    private bool CheckLuhn(string strValue)
    {
      bool flag1 = true;
      int length = strValue.Length;
      short num1 = 1;
      short num2 = (short) 0;
      short num3 = (short) 0;
      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      length = strValue.Length;
      int index = length;
      while (index > 0)
      {
        try
        {
          // Convert.ToInt16 on a single character throws for anything that is not a digit, and the
          // catch turns that into a failed check.
          num3 = (short) (Convert.ToInt16(strValue.Substring(index - 1, 1)) * num1);
        }
        catch (System.Exception)
        {
          return false;
        }
        if (num3 > 9)
          num2 = (short) (num2 + num3 - 9);
        else
          num2 = (short) (num3 + num2);
        num1 = (short) (num1 + 1);
        if (num1 == 3)
          num1 = (short) 1;
        --index;
      }
      // Testing the last decimal digit of the total is the same as testing the total modulo 10.
      return Convert.ToString(num2).EndsWith("0") == flag1;
    }

    /// <summary>
    /// Computes the digit to append so that CheckLuhn accepts the result. Weights start at 2 on the
    /// rightmost digit because the appended digit will take the weight-1 position. For "7992739871"
    /// the weighted total is 67, so 10 - 7 = 3 is returned. A total ending in 0 gives "0" rather
    /// than 10, and a non-digit character returns "E".
    /// </summary>
    private string GetLuhn(string strValue)
    {
      int length = strValue.Length;
      short num1 = 2;
      short num3 = (short) 0;
      short num4 = (short) 0;
      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");
      length = strValue.Length;
      int index = length;
      while (index > 0)
      {
        try
        {
          num4 = (short) (Convert.ToInt16(strValue.Substring(index - 1, 1)) * num1);
        }
        catch (System.Exception)
        {
          return "E";
        }
        if (num4 > 9)
          num3 = (short) (num3 + num4 - 9);
        else
          num3 = (short) (num4 + num3);
        num1 = (short) (num1 + 1);
        if (num1 == 3)
          num1 = (short) 1;
        --index;
      }
      string str1 = Convert.ToString(num3);
      // Takes the last digit of the total from its decimal text, giving a value from 1 to 10; the
      // next step maps 10 to 0.
      short num6 = (short) (10 - Convert.ToInt16(str1.Substring(str1.Length - 1, 1)));
      if (num6 == 10)
        num6 = (short) 0;
      return Convert.ToString(num6);
    }

    /// <summary>
    /// Sorts rows by the text of one column. A new array of placeholder items, each holding the
    /// sentinel "%&amp;" in every cell, is filled by insertion. Each source item is compared
    /// against the sorted slots from the top and goes in front of the first filled slot it
    /// precedes, shifting later slots down, or into the first empty slot. With ascending false the
    /// operands are swapped, so larger values come first. Ascending 3, 1, 2 traces as [3], then [1,
    /// 3], then [1, 2, 3]. The list is refilled with these copies, which carry only text.
    /// </summary>
    private void SortListView(ListView listView, short indexColumn, bool ascending)
    {
      bool flag = true;
      int count = listView.Items.Count;
      if (count >= 1)
      {
        int index2 = 0;
        int num1 = 0;
        short num2 = (short) listView.Items[0].SubItems.Count;
        bool flag1 = true;
        bool flag2 = true;
        listView.Sorting = System.Windows.Forms.SortOrder.None;
        this.Cursor = Cursors.WaitCursor;
        string empty = "%&";
        ListViewItem[] sortedItems = new ListViewItem[count];
        for (int index1 = 0; index1 < count; ++index1)
        {
          sortedItems[index1] = new ListViewItem();
          sortedItems[index1].Text = empty;
          for (int index8 = 0; index8 < num2; ++index8)
            sortedItems[index1].SubItems.Add(empty);
        }
        int index3 = count - 1;
        int index4 = 0;
        while (index4 <= index3)
        {
          int index5 = count - 1;
          int index6 = 0;
          while (index6 <= index5)
          {
            string text1;
            string text2;
            if (ascending == flag)
            {
              text1 = listView.Items[index4].SubItems[(int) indexColumn].Text;
              text2 = sortedItems[index6].SubItems[(int) indexColumn].Text;
            }
            else
            {
              text1 = sortedItems[index6].SubItems[(int) indexColumn].Text;
              text2 = listView.Items[index4].SubItems[(int) indexColumn].Text;
            }
            string key = sortedItems[index6].SubItems[(int) indexColumn].Text;
            if (flag1 == flag)
            {
              try
              {
                if (this.strDecimal == ".")
                {
                  text1 = text1.Replace(",", ".");
                  text2 = text2.Replace(",", ".");
                }
                if (this.strDecimal == ",")
                {
                  text1 = text1.Replace(".", ",");
                  text2 = text2.Replace(".", ",");
                }
                if (index6 == 0)
                  Convert.ToDouble(ascending ? text1 : text2);
              }
              catch (System.Exception)
              {
                num1 = num1 + 1;
                if (num1 > 2)
                  flag1 = false;
              }
            }
            // Dates are probed the same way: three failed Convert.ToDateTime parses switch date
            // comparison off.
            if (flag2 == flag && index6 == 0)
            {
              try
              {
                DateTime dateTime = Convert.ToDateTime(ascending ? text1 : text2);
              }
              catch (System.Exception)
              {
                index2 = index2 + 1;
                if (index2 > 2)
                  flag2 = false;
              }
            }
            // The sentinel check keeps an item from being placed in front of an empty slot.
            // Setting index6 past count ends the inner scan once the item is placed.
            if (this.CompareStrings(text1, text2, flag1, flag2) < 0 && key != empty)
            {
              // Shifting runs from the bottom up, so each slot is copied before it is overwritten.
              // The last slot, which is dropped, always still holds the sentinel because fewer
              // than count items have been placed.
              for (int index7 = count - 1; index7 > index6; --index7)
                this.CloneListViewItem(sortedItems[index7], sortedItems[index7 - 1]);
              this.CloneListViewItem(sortedItems[index6], listView.Items[index4]);
              index6 = count + 1;
            }
            else if (key == empty)
            {
              this.CloneListViewItem(sortedItems[index6], listView.Items[index4]);
              index6 = count + 1;
            }
            ++index6;
          }
          ++index4;
        }
        listView.Items.Clear();
        for (int index9 = 0; index9 < count; ++index9)
          listView.Items.Add(sortedItems[index9]);
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Copies text from item2 into item1, so the target comes first. Target subitems 0 through
    /// Count - 2 are copied. The placeholders built by SortListView hold one more subitem than a
    /// source row, so this matches the source width. An exception stops the copy silently and
    /// leaves the remaining target cells unchanged.
    /// </summary>
    private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
    {
      try
      {
        item1.Text = item2.Text;
        int num = item1.SubItems.Count - 2;
        for (int index = 0; index <= num; ++index)
          item1.SubItems[index].Text = item2.SubItems[index].Text;
      }
      catch (System.Exception)
      {
      }
    }

    /// <summary>
    /// Returns -1, 0 or 1. If a number parse fails, dates are tried next when tryDate is set, then
    /// text.
    /// </summary>
    private short CompareStrings(string string1, string string2, bool tryDouble, bool tryDate)
    {
      bool flag = true;
      if (tryDouble == flag)
      {
        try
        {
          double double1_1 = Convert.ToDouble(string1);
          double double1_2 = Convert.ToDouble(string2);
          // A failed parse of either string drops through to the next kind of comparison.
          return double1_1 < double1_2 ? (short) -1 : (double1_1 > double1_2 ? (short) 1 : (short) 0);
        }
        catch (System.Exception)
        {
        }
      }
      if (tryDate == flag)
      {
        try
        {
          DateTime dateTime1 = Convert.ToDateTime(string1);
          DateTime dateTime3 = Convert.ToDateTime(string2);
          if (dateTime1 < dateTime3)
            return (short) -1;
          return dateTime1 > dateTime3 ? (short) 1 : (short) 0;
        }
        catch (System.Exception)
        {
        }
      }
      // string.Compare promises only the sign of its result, so callers test for a negative value.
      return (short) string.Compare(string1, string2);
    }

    private short CompareStrings(string string1, string string2, bool tryDouble)
    {
      // Never compares as dates; SortComboBox uses this overload.
      return this.CompareStrings(string1, string2, tryDouble, false);
    }

    /// <summary>
    /// Matches strCheck against patterns split on ';' or '|', each trimmed. A lone "%" matches
    /// anything, and a pattern without "%" must equal strCheck. "%x%" needs x anywhere, "x%" needs
    /// x as a prefix and "%x" as a suffix. Matching is case-sensitive and runs against the trimmed
    /// strCheck. A blank strCheck or pattern list gives false. For "Invoice A" with "Bill%|%A",
    /// "Bill%" fails and "%A" matches the end, so the result is true.
    /// </summary>
    private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
    {
      if (!string.IsNullOrEmpty(strSubStrings.Trim()) && !string.IsNullOrEmpty(strCheck.Trim()))
      {
        strCheck = strCheck.Trim();
        short divider = 1;
        checked
        {
          // Separators are counted in all but the last character, so a trailing separator adds no
          // slot: "a;b;" yields two patterns.
          int num2 = strSubStrings.Length - 2;
          for (int index = 0; index <= num2; ++index)
          {
            if (strSubStrings.Substring(index, 1) == ";" || strSubStrings.Substring(index, 1) == "|")
              ++divider;
          }
          string[] strArray = new string[divider];
          int num4 = strArray.Length - 1;
          int index1 = 0;
          while (index1 <= num4)
          {
            strArray[index1] = "";
            ++index1;
          }
          short num5 = (short) 0;
          short num6 = (short) 0;
          // Appending ";;" ensures the final pattern is followed by a separator, so the split loop
          // stores it. The loop stops as soon as every slot is filled.
          string left = strSubStrings + ";;";
          int num7 = left.Length - 2;
          for (int index2 = 0; index2 <= num7; ++index2)
          {
            if (left.Substring(index2, 1) == ";" || left.Substring(index2, 1) == "|")
            {
              strArray[(int) num5] = left.Substring((int) num6, index2 - (int) num6).Trim();
              num6 = (short) (index2 + 1);
              num5 = (short) ((int) num5 + 1);
              if ((int) num5 == strArray.Length)
                break;
            }
          }
          int num8 = strArray.Length - 1;
          for (int index2 = 0; index2 <= num8; ++index2)
          {
            if (strArray[index2] == "%")
              return true;
            // A pattern is skipped if nothing is left once "%" is removed, or if what is left is
            // longer than strCheck. A "%" only in the middle, as in "a%b", fits none of the cases
            // below and never matches.
            if (strArray[index2].Replace("%", "").Length > 0 && strArray[index2].Replace("%", "").Length <= strCheck.Length)
            {
              if (!strArray[index2].Contains("%") && strArray[index2] == strCheck)
                return true;
              if (strArray[index2].Substring(strArray[index2].Length - 1, 1) == "%" && strArray[index2].Substring(0, 1) == "%")
              {
                strArray[index2] = strArray[index2].Substring(1, strArray[index2].Length - 2);
                if (strCheck.Contains(strArray[index2]) || strCheck == strArray[index2])
                  return true;
              }
              else if (strArray[index2].Substring(strArray[index2].Length - 1, 1) == "%")
              {
                strArray[index2] = strArray[index2].Substring(0, strArray[index2].Length - 1);
                if (strArray[index2].Length <= strCheck.Length && strCheck.Substring(0, strArray[index2].Length) == strArray[index2])
                  return true;
              }
              else if (strArray[index2].Substring(0, 1) == "%")
              {
                strArray[index2] = strArray[index2].Substring(1, strArray[index2].Length - 1);
                if (strArray[index2].Length <= strCheck.Length && strCheck.Substring(strCheck.Length - strArray[index2].Length, strArray[index2].Length) == strArray[index2])
                  return true;
              }
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Builds a payment reference when ocrUse is set, and otherwise returns "0". Parts go in by
    /// order positions 1, 2 and 3 from the three order fields. A part with any other order value is
    /// left out, and parts sharing a position keep customer, bill, organisation sequence. The text
    /// is padded up to minimumOcrNumber and cut to maximumOcrNumber. Its last two characters are
    /// then replaced by a length digit and a Luhn digit, so the length is unchanged.
    /// </summary>
    private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
    {
      if (!this.ocrUse)
        return "0";
      string Expression = "";
      if (this.ocrCustomerNumberOrder == 1)
        Expression = string.Concat(Expression, customerNumber);
      if (this.ocrBillNumberOrder == 1)
        Expression = string.Concat(Expression, billNumber);
      if (this.ocrOrganisationNumberOrder == 1)
        Expression = string.Concat(Expression, organisationNumber);
      if (this.ocrCustomerNumberOrder == 2)
        Expression = string.Concat(Expression, customerNumber);
      if (this.ocrBillNumberOrder == 2)
        Expression = string.Concat(Expression, billNumber);
      if (this.ocrOrganisationNumberOrder == 2)
        Expression = string.Concat(Expression, organisationNumber);
      if (this.ocrCustomerNumberOrder == 3)
        Expression = string.Concat(Expression, customerNumber);
      if (this.ocrBillNumberOrder == 3)
        Expression = string.Concat(Expression, billNumber);
      if (this.ocrOrganisationNumberOrder == 3)
        Expression = string.Concat(Expression, organisationNumber);
      if (Expression.Length < this.minimumOcrNumber)
      {
        // fillOcrNumber supplies at most its own length of padding; any remaining shortfall is
        // filled with zeros next.
        short length = (short) (this.minimumOcrNumber - Expression.Length);
        if (length > this.fillOcrNumber.Length)
          length = (short) this.fillOcrNumber.Length;
        Expression = string.Concat(Expression, this.fillOcrNumber.Substring(0, length));
      }
      if (Expression.Length < this.minimumOcrNumber)
      {
        string str = "0000000000000000000000000000000000000000";
        Expression = Expression + str.Substring(0, this.minimumOcrNumber - Expression.Length);
      }
      short num2 = this.maximumOcrNumber;
      if (Expression.Length > num2)
        Expression = Expression.Substring(0, num2);
      // The length digit is the length itself below 10, and the second digit of a two-digit
      // length. Example: customer "123" at order 1, bill "4567" at order 2, organisation at order
      // 0, minimum 10, maximum 25, empty fill. "1234567" is zero-padded to "1234567000", and
      // length 10 gives "0". "12345670" plus "0" is "123456700", and GetLuhn adds "4", giving
      // "1234567004".
      string str1 = Convert.ToString(Expression.Length);
      if (str1.Length > 1)
        str1 = str1.Substring(1, 1);
      Expression = Expression.Substring(0, Expression.Length - 2);
      Expression = Expression + str1;
      return Expression + this.GetLuhn(Expression);
    }

    /// <summary>
    /// Apostrophes and asterisks are always stripped. With fileName set, ':', '\', '/', '?', '"',
    /// '&lt;', '&gt;' and '|' are stripped as well. Separators vanish, so a path collapses into one
    /// name: "C:\data\a*.txt" becomes "Cdataa.txt".
    /// </summary>
    private string RemoveInvalidPathChar(string path, bool fileName)
    {
      bool flag = true;
      path = path.Replace("'", "");
      path = path.Replace("*", "");
      if (fileName == flag)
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
    /// Returns true at once for an existing directory. With createPath, the user is asked in the
    /// language chosen by selectedLanguage whether to create it. No returns false, a successful
    /// create returns true, and a failed create shows a message and returns false. Without
    /// createPath it only shows an invalid-path message and returns false. Any unrecognised
    /// language code gets the default text.
    /// </summary>
    private bool ValidPath(string path, bool createPath)
    {
      bool flag = true;
      if (System.IO.Directory.Exists(path))
        return true;
      if (createPath == flag)
      {
        string messageBoxContent;
        if (this.selectedLanguage == "en")
          messageBoxContent = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
        else if (this.selectedLanguage == "no")
          messageBoxContent = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
        else if (this.selectedLanguage == "de")
          messageBoxContent = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
        else if (this.selectedLanguage == "fi")
          messageBoxContent = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
        else
          messageBoxContent = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
        if (MessageBox.Show((IWin32Window) this, messageBoxContent, this.GetMessageTitle(messageBoxContent), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
          return false;
        try
        {
          System.IO.Directory.CreateDirectory(path);
          return true;
        }
        catch (System.Exception)
        {
          string str;
          if (this.selectedLanguage == "en")
            str = "Could not create directory.";
          else if (this.selectedLanguage == "no")
            str = "Kunne ikke opprette mappen.";
          else if (this.selectedLanguage == "de")
            str = "Kunne ikke oprette mappe.";
          else if (this.selectedLanguage == "fi")
            str = "Hakemistoa ei voitu luoda.";
          else
            str = "Kunde inte skapa katalogen.";
          int num = (int) MessageBox.Show(str, this.GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          bool flag1 = false;
          return flag1;
        }
      }
      else
      {
        string text;
        if (this.selectedLanguage == "en")
          text = "The path is invalid.";
        else if (this.selectedLanguage == "no")
          text = "Filbanen er ugyldig.";
        else if (this.selectedLanguage == "de")
          text = "Filstien er ugyldig.";
        else if (this.selectedLanguage == "fi")
          text = "Hakemistoa ei voitu luoda.";
        else
          text = "Sökvägen är ogiltig.";
        int num = (int) MessageBox.Show(text, this.GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      return false;
    }

    /// <summary>
    /// Silent version of ValidPath's create step: true when the directory exists or can be created,
    /// false on any exception.
    /// </summary>
    private bool CreatePath(string path)
    {
      if (System.IO.Directory.Exists(path))
        return true;
      checked
      {
        try
        {
          System.IO.Directory.CreateDirectory(path);
          return true;
        }
        catch (System.Exception)
        {
        }
        return false;
      }
    }

    /// <summary>
    /// Sorts the items as text with the same insertion scheme as SortListView, with "%&amp;"
    /// marking empty slots. Items are stored back as their ToString text, so non-string objects are
    /// replaced by strings. Comparisons use the three-argument CompareStrings, so dates never
    /// decide the order. The separator rewrite changes only the comparison text, not the stored
    /// value.
    /// </summary>
    private void SortComboBox(ComboBox comboBox, bool ascending)
    {
      bool flag = true;
      short Count = (short) comboBox.Items.Count;
      if (Count >= 1)
      {
        bool flag1 = true;
        bool flag2 = true;
        string empty = "%&";
        string[] strArray = new string[Count];
        for (int index2 = 0; index2 < Count; ++index2)
          strArray[index2] = empty;
        int num3 = 0;
        int num4 = 0;
        int index3 = 0;
        while (index3 < Count)
        {
          int index4 = 0;
          while (index4 < Count)
          {
            string text1;
            string text2;
            if (ascending == flag)
            {
              text1 = comboBox.Items[index3].ToString();
              text2 = strArray[index4];
            }
            else
            {
              text1 = strArray[index4];
              text2 = comboBox.Items[index3].ToString();
            }
            string key = strArray[index4];
            if (flag1 == flag)
            {
              try
              {
                if (this.strDecimal == ".")
                {
                  text1 = text1.Replace(",", ".");
                  text2 = text2.Replace(",", ".");
                }
                if (this.strDecimal == ",")
                {
                  text1 = text1.Replace(".", ",");
                  text2 = text2.Replace(".", ",");
                }
                // Three failed numeric parses across the whole sort turn numeric comparison off,
                // as in SortListView.
                if (index4 == 0)
                  Convert.ToDouble(ascending ? text1 : text2);
              }
              catch (System.Exception)
              {
                num3 = num3 + 1;
                if (num3 > 2)
                  flag1 = false;
              }
            }
            if (flag2 == flag)
            {
              try
              {
                DateTime dateTime = Convert.ToDateTime(text1);
              }
              catch (System.Exception)
              {
                num4 = num4 + 1;
                if (num4 > 2)
                  flag2 = false;
              }
            }
            if (this.CompareStrings(text1, text2, flag1) < 0 && key != empty)
            {
              // Shifting from the bottom up keeps each entry until it has been copied; the
              // overwritten last slot is always still empty.
              for (int index5 = Count - 1; index5 > index4; --index5)
                strArray[index5] = strArray[index5 - 1];
              strArray[index4] = comboBox.Items[index3].ToString();
              index4 = Count + 1;
            }
            else if (key == empty)
            {
              strArray[index4] = comboBox.Items[index3].ToString();
              index4 = Count + 1;
            }
            ++index4;
          }
          ++index3;
        }
        comboBox.Items.Clear();
        for (int index6 = 0; index6 < Count; ++index6)
          comboBox.Items.Add((object) strArray[index6]);
      }
    }

    /// <summary>
    /// Counts the parts a single-character divider would produce: the number of dividers plus one.
    /// An empty phrase gives 1, and adjacent dividers count empty parts, so "a;;b" gives 3. A
    /// divider longer than one character never matches, giving 1.
    /// </summary>
    private int CountWords(string phrase, string divider)
    {
      phrase = phrase.Trim();
      checked
      {
        int length = phrase.Length;
        int num1 = 0;
        int num2 = 0;
        for (int index = num2; index < length; ++index)
        {
          if (phrase.Substring(index, 1) == divider)
            ++num1;
        }
        return num1 + 1;
      }
    }

    /// <summary>
    /// Counts space-separated words, with 0 for a blank phrase. Each space counts, so "a  b" gives
    /// 3; GetWords(string) trims its array to the real count.
    /// </summary>
    private int CountWords(string phrase)
    {
      phrase = phrase.Trim();
      if (phrase == "")
        return 0;
      checked
      {
        int length = phrase.Length;
        int num1 = 0;
        int num2 = 0;
        for (int index = num2; index < length; ++index)
        {
          if (phrase.Substring(index, 1) == " ")
            ++num1;
        }
        return num1 + 1;
      }
    }

    /// <summary>
    /// Splits on a single-character divider and trims each part. Once every counted part is
    /// filled, it returns early.
    /// </summary>
    private string[] GetWords(string phrase, string divider)
    {
      phrase = phrase.Trim();
      short num = (short) this.CountWords(phrase, divider);
      if ((int) num == 0)
        return new string[1] { "" };
      string[] strArray = new string[num];
      for (int index1 = 0; index1 < strArray.Length; ++index1)
        strArray[index1] = "";
      // num3 is incremented before the test, so at a divider it equals the number of characters
      // since the current part began. "a; b;c" yields "a", "b" and "c".
      int num3 = -1;
      int index3 = 0;
      int index4 = 0;
      int index5 = 0;
      while (index5 < phrase.Length)
      {
        ++num3;
        if (phrase.Substring(index5, 1).Contains(divider))
        {
          if (num3 >= 0)
          {
            strArray[index4] = phrase.Substring(index3, num3).Trim();
            ++index4;
          }
          if (index4 == this.CountWords(phrase, divider))
            return strArray;
          index3 = index5 + 1;
          num3 = -1;
        }
        ++index5;
      }
      // Stores the part after the last divider. A trailing divider yields an empty last part, and
      // a blank phrase returns a single empty string.
      if (phrase.Length > 0)
        strArray[index4] = phrase.Substring(index3, num3 + 1).Trim();
      return strArray;
    }

    private string[] GetWords(string phrase)
    {
      // Splits on spaces without trimming parts. Scanning starts at index 1 because the trimmed
      // phrase cannot start with a space.
      phrase = phrase.Trim();
      if (phrase == "")
        return new string[0];
      string[] strArray = new string[this.CountWords(phrase)];
      int num2 = 0;
      int index1 = 0;
      int index2 = 0;
      int index3 = 1;
      while (index3 < phrase.Length)
      {
        ++num2;
        if (phrase.Substring(index3, 1).Contains(" "))
        {
          // A zero count here means the previous character was also a space, so runs of spaces
          // produce no empty words.
          if (num2 != 0)
          {
            strArray[index2] = phrase.Substring(index1, num2);
            ++index2;
          }
          if (index2 == this.CountWords(phrase))
            return strArray;
          index1 = index3 + 1;
          num2 = -1;
        }
        ++index3;
      }
      strArray[index2] = phrase.Substring(index1, num2 + 1);
      // The array was sized by counting every space, so "a  b" gets three slots but fills only "a"
      // and "b"; the resize drops the unused tail.
      Array.Resize(ref strArray, index2 + 1);
      return strArray;
    }

    /// <summary>
    /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and yields
    /// None.
    /// </summary>
    private DatabaseMaintenance.UserAccess ConvertToUserAccess(short i)
    {
      DatabaseMaintenance.UserAccess userAccess;
      if ((int) i == 0)
        userAccess = DatabaseMaintenance.UserAccess.None;
      else if ((int) i == 1)
        userAccess = DatabaseMaintenance.UserAccess.Limited;
      else if ((int) i == 2)
      {
        userAccess = DatabaseMaintenance.UserAccess.Full;
      }
      else
      {
        int num = (int) MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        userAccess = DatabaseMaintenance.UserAccess.None;
      }
      return userAccess;
    }

    private int CountServerStrings(string phrase)
    {
      // Returns the number of ';' plus one, so a blank phrase still gives 1; GetServerStringArray
      // handles blank input itself.
      phrase = phrase.Trim();
      int length = phrase.Length;
      int num1 = 0;
      int num2 = 0;
      checked
      {
        for (int index = num2; index < length; ++index)
        {
          if (phrase.Substring(index, 1) == ";")
            ++num1;
        }
        return num1 + 1;
      }
    }

    /// <summary>
    /// Splits a ';'-separated server list. Parts are trimmed.
    /// </summary>
    private string[] GetServerStringArray(string phrase)
    {
      phrase = phrase.Trim();
      if (phrase.Trim() == "")
        return new string[0];
      string[] strArray = new string[this.CountServerStrings(phrase)];
      int num2 = 0;
      int index1 = 0;
      int index2 = 0;
      // Scanning starts at index 1. Unlike GetWords(string), empty parts are kept: "a;;b" gives
      // "a", "", "b", and "a;" gives "a", "".
      int index3 = 1;
      while (index3 < phrase.Length)
      {
        ++num2;
        if (phrase.Substring(index3, 1).Contains(";"))
        {
          if (num2 >= 0)
          {
            strArray[index2] = phrase.Substring(index1, num2).Trim();
            ++index2;
          }
          if (index2 == this.CountServerStrings(phrase))
            return strArray;
          index1 = index3 + 1;
          num2 = -1;
        }
        ++index3;
      }
      strArray[index2] = phrase.Substring(index1, num2 + 1).Trim();
      return strArray;
    }
  }
}
