/*
 * Helpers for the form: checks and writes binary settings files, builds file names and folders,
 * computes Luhn check digits, sorts ListView and ComboBox contents, matches text against wildcard
 * patterns, builds OCR reference numbers and splits text into pieces. The OCR fields set how
 * CreateOCR assembles a reference, and CreateOCR finishes it with GetLuhn. strDecimal steers how
 * both sort methods read numbers, and both order values through CompareStrings. selectedLanguage
 * picks the text of the messages ValidPath shows.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using System.Data.SqlClient;

namespace Ekonomi
{
  public partial class TicketTitle : System.Windows.Forms.Form
  {
    // OCR
    private bool ocrUse;
    /// <summary>
    /// Each order field is compared with 1, 2 and 3 in CreateOCR to place its number first, second
    /// or third; any other value leaves that number out. The minimum and maximum bound the OCR
    /// length before the length and check digits are set.
    /// </summary>
    private Int16 ocrCustomerNumberOrder, ocrBillNumberOrder, ocrOrganisationNumberOrder, maximumOcrNumber, minimumOcrNumber;
    /// <summary>
    /// Padding text appended, from its start, when the joined OCR numbers are shorter than
    /// minimumOcrNumber; zeros fill any remaining gap.
    /// </summary>
    private string fillOcrNumber;
    #region PublicVariables
    /// <summary>
    /// Compared with "en", "no", "de" and "fi" in ValidPath; any other value, null included,
    /// selects the last message text in each chain.
    /// </summary>
    public string selectedLanguage;
    /// <summary>
    /// strDecimal is expected to be "." or ","; the sort methods rewrite the other separator to it
    /// before parsing numbers. mainDirectory is joined to the settings file name with no separator
    /// added, so it must end with one.
    /// </summary>
    public string strDecimal, mainDirectory;
    #endregion

    /// <summary>
    /// Written by SaveFileSettings as its two stored values.
    /// </summary>
    private bool useAdvancedFileSettings;
    private string fileNameFileSettings;

    #region CustomFunctions

    #region FileHandling

    /// <summary>
    /// True only when the first length-prefixed string read by BinaryReader is exactly "Users"; a
    /// missing file, a file too short or any other read error ends in the catch and gives false.
    /// </summary>
    private bool LoadUsersTest(string fileName)
    {
      FileStream fileStream = null;

      try
      {
        fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader binReader = new BinaryReader(fileStream);
        if (binReader.ReadString() != "Users")
        {
          fileStream.Close();
          return false;
        }
       
        fileStream.Close();
        return true;
      }
      catch (Exception ex)
      {   
        // fileStream is still null when the FileStream constructor threw, so Close raises an
        // exception that this inner try swallows.
        try
        {
          fileStream.Close();
        }
        catch (Exception ex2) { }
        return false;
      }
    }

    /// <summary>
    /// Same check as LoadUsersTest, but only the first eight characters must be "Settings", so
    /// longer headers that begin with it also pass.
    /// </summary>
    private bool LoadSettingsTest(string fileName)
    {
      FileStream fileStream = null;

      try
      {
        fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        BinaryReader binReader = new BinaryReader(fileStream);
        // A first string shorter than eight characters makes Substring throw, which the catch
        // turns into false.
        if (binReader.ReadString().Substring(0,8) != "Settings")
        {
          fileStream.Close();
          return false;
        }

        fileStream.Close();
        return true;
      }
      catch (Exception ex)
      {
        try
        {
          fileStream.Close();
        }
        catch (Exception ex2) { }
        return false;
      }
    }

    private bool LoadFileSettings()
    {
      return true;
    }

    /// <summary>
    /// Overwrites mainDirectory + "Ekonomi.bin" with two length-prefixed strings: the flag as text,
    /// then the file name. Returns false when writing throws, for example when fileNameFileSettings
    /// is null.
    /// </summary>
    private bool SaveFileSettings()
    {
      // The stream is opened outside the try, so errors opening the file are not caught here and
      // reach the caller.
      FileStream fileStream = new FileStream(mainDirectory + "Ekonomi.bin", FileMode.Create);
      BinaryWriter binWriter = new BinaryWriter(fileStream);
      try
      {
        // Stored as the text "True" or "False" rather than as a binary bool, so a reader must
        // parse the string.
        binWriter.Write(Convert.ToString(useAdvancedFileSettings));
        binWriter.Write(fileNameFileSettings);
      }
      catch (Exception ex)
      {
        return false;
      }

      fileStream.Close();
      return true;
    }

    #endregion

    #region FileFunctions

    /// <summary>
    /// Example: ("report.old.csv", ".txt", true) gives "report.txt"; with false it gives
    /// "report.old.csv.txt". An empty or null name gives "" and an empty extension returns the name
    /// unchanged.
    /// </summary>
    private string SetFileNameExtension(string fileName, string extension, bool removeOtherExtensions)
    {
      if (String.IsNullOrEmpty(fileName))
        return "";

      if (String.IsNullOrEmpty(extension))
        return fileName;

      // remove dots
      extension = extension.Replace(".", "");

      // The cut is made at the first dot anywhere in the string, so a path whose folder names
      // contain a dot is cut inside the folder part.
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

    #endregion

    #region Luhn
    /// <summary>
    /// Luhn validation: digits from the right are weighted 1, 2, 1, 2…, products above 9 lose 9
    /// (their digit sum), and the total must end in 0. Example "125": 5·1 + 2·2 + 1·1 = 10, so
    /// true. Dashes and spaces are ignored, and an empty string sums to 0 and passes.
    /// </summary>
    private Boolean CheckLuhn(string strValue)
    {

      bool returnValue = true;

      Int16 tempInt = 1;
      Int16 checkMod10 = 0;
      Int16 numbers = -1;

      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");

      int strLength = strValue.Length;

      for (int i = strLength; i > 0; i--)
      {
        try
        {
          // Any character that is not a digit makes Convert.ToInt16 throw, which rejects the whole
          // value.
          numbers = (Int16)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * tempInt);
        }
        catch (Exception)
        {
          return false;
        }

        // A doubled digit is at most 18, so subtracting 9 gives the sum of its two digits, e.g. 16
        // becomes 7.
        if (numbers > 9)
        {
          checkMod10 = (Int16)(checkMod10 + numbers - 9);
        }
        else
        {
          checkMod10 = (Int16)(numbers + checkMod10);
        }

        tempInt = (short)(tempInt + 1);
        if (tempInt == 3)
          tempInt = 1;
      }

      // returnValue is always true here, so this only asks whether the decimal text of the sum
      // ends with "0".
      if (Convert.ToString(checkMod10).EndsWith("0") == returnValue)
        return true;
      else
        return false;
    }

    /// <summary>
    /// Computes the Luhn check digit to append to strValue, or "E" when a non-digit remains after
    /// dashes and spaces are removed. Example "12346": 6·2=12→3, 4, 3·2=6, 2, 1·2=2; sum 17, last
    /// digit 7, 10 − 7 = 3, so "3".
    /// </summary>
    private string GetLuhn(string strValue)
    {
      // Weighting starts at 2 because the rightmost digit here becomes the second from the right
      // once the check digit is appended, matching the 1, 2 pattern CheckLuhn uses on the full
      // number.
      Int16 tempInt = 2;
      Int16 checkMod10 = 0;
      Int16 numbers = -1;

      strValue = strValue.Replace("-", "");
      strValue = strValue.Replace(" ", "");

      int strLength = strValue.Length;

      for (int i = strLength; i > 0; i--)
      {
        try
        {
          numbers = (Int16)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * tempInt);
        }
        catch (Exception)
        {
          return "E";
        }

        if (numbers > 9)
        {
          checkMod10 = (Int16)(checkMod10 + numbers - 9);
        }
        else
        {
          checkMod10 = (Int16)(numbers + checkMod10);
        }

        tempInt = (short)(tempInt + 1);
        if (tempInt == 3)
          tempInt = 1;
      }

      // find the last value of the sum
      string tempString = Convert.ToString(checkMod10);
      string lastDigit = tempString.Substring(tempString.Length - 1, 1);

      // take away last digit from 10
      numbers = (Int16)(10 - Convert.ToInt16(lastDigit));

      // A sum ending in 0 gives 10 − 0 = 10, but the check digit must be a single digit, so it
      // becomes 0; an empty input also returns "0".
      if (numbers == 10) // avoid errors with 10
        numbers = 0;

      return Convert.ToString(numbers);
    }
    #endregion

    #region Listviews
    /// <summary>
    /// Insertion sort on the text in column indexColumn: each row in turn is copied into the first
    /// slot of a new array where it belongs, shifting later slots right, and the list is then
    /// refilled from the array. Values compare as numbers, then dates, then text, and the numeric
    /// and date tries are dropped after their third parse failure. indexColumn must exist in every
    /// row.
    /// </summary>
    private void SortListView(ListView listView, Int16 indexColumn, Boolean ascending)
    {
      bool boolReturnValue = true;

      if (listView.Items.Count >= 1)
      {
        Int16 tempInt2 = (Int16)listView.Items[0].SubItems.Count;

        string tempString;
        int moveIndex, counter;
        string tempString2;
        string valueString;
        bool isDouble = true;
        bool isDate = true;

        int countDouble = 0, countDate = 0;
        uint subItemsLeft;

        // Switches off the control's own sorting so the rows re-added at the end keep the order
        // built here.
        listView.Sorting = System.Windows.Forms.SortOrder.None;

        this.Cursor = Cursors.WaitCursor;

        // Marks an unfilled slot; a slot whose column text is still "%&" takes the current row
        // without comparing, so the sort relies on no real cell holding this text.
        valueString = "%&";

        ListViewItem[] listViewItems = new ListViewItem[listView.Items.Count];

        for (int i = 0; i < listView.Items.Count; i++)
        {
          // A new ListViewItem already holds one subitem for its text, so adding tempInt2 more
          // leaves each slot one subitem longer than the first row; CloneListViewItem stops one
          // short to match.
          listViewItems[i] = new ListViewItem();
          listViewItems[i].Text = valueString;

          // add empty subitems
          counter = tempInt2;
          if (0 < counter)
          {
            subItemsLeft = (uint)counter;
            do
            {
              listViewItems[i].SubItems.Add(valueString);
              subItemsLeft -= 1;
            } while (subItemsLeft > 0);
          }
        }

        for (int i = 0; i < listView.Items.Count; i++)
        {
          for (int i2 = 0; i2 < listView.Items.Count; i2++)
          {
            // For descending order the operands are swapped, so "less than" means the slot's value
            // is smaller than the row's and the row is placed ahead of it.
            if (ascending == boolReturnValue)
            {
              tempString = listView.Items[i].SubItems[indexColumn].Text;
              tempString2 = listViewItems[i2].SubItems[indexColumn].Text;
            }
            else
            {
              tempString2 = listView.Items[i].SubItems[indexColumn].Text;
              tempString = listViewItems[i2].SubItems[indexColumn].Text;
            }

            valueString = listViewItems[i2].SubItems[indexColumn].Text;

            // Both compared strings are rewritten to the local separator while numeric comparison
            // is still on; once isDouble turns false it stays false and later comparisons use the
            // raw text.
            if (isDouble == boolReturnValue)
            {
              try
              {
                // Both compared values are converted to the local decimal separator, so "1,5"
                // and "1.5" are both read as one and a half.
                if (strDecimal == ".")
                {
                  tempString = tempString.Replace(",", ".");
                  tempString2 = tempString2.Replace(",", ".");
                }

                if (strDecimal == ",")
                {
                  tempString = tempString.Replace(".", ",");
                  tempString2 = tempString2.Replace(".", ",");
                }

                // The parse test runs once per row (at i2 == 0) and always on that row's own
                // value, since the ternary picks the row in both directions; three failing rows
                // switch numbers off.
                if (i2 == 0)
                  Convert.ToDouble(ascending ? tempString : tempString2);
              }
              catch (Exception ex)
              {
                countDouble++;

                if (countDouble > 2)
                  isDouble = false;
              }
            }

            // Same three-failure rule for dates; rows already placed keep their positions when a
            // flag turns off.
            if (isDate == boolReturnValue && i2 == 0)
            {
              try
              {
                DateTime tempDouble = Convert.ToDateTime(ascending ? tempString : tempString2);
              }
              catch (Exception ex)
              {
                countDate++;

                if (countDate > 2)
                  isDate = false;
              }
            }


            // Comparing against an empty slot also runs CompareStrings, but the result is ignored
            // there by the "%&" test.
            if (CompareStrings(tempString, tempString2, isDouble, isDate) < 0 && valueString != "%&")
            {
              // move items

              moveIndex = (Int16)listView.Items.Count - 1;
              if (moveIndex > i2)
              {
                do
                {
                  CloneListViewItem(listViewItems[moveIndex], listViewItems[moveIndex - 1]);
                  moveIndex -= 1;
                } while (moveIndex > i2);
              }

              CloneListViewItem(listViewItems[i2], listView.Items[i]);
              // Setting i2 past Count ends the inner loop once the row has a slot, so each row is
              // placed exactly once.
              i2 = (Int16)(listView.Items.Count + 1); // stop the loop

            }
            else if (valueString == "%&")
            {
              CloneListViewItem(listViewItems[i2], listView.Items[i]);
              i2 = (Int16)(listView.Items.Count + 1); // stop the loop
            }
          }
        }

        // The list is refilled with the copies, so only Text and subitem texts survive; other
        // properties of the original items are not carried over.
        listView.Items.Clear();

        counter = 0;
        if (0 < listViewItems.Length)
        {
          do
          {
            listView.Items.Add(listViewItems[counter]);
            counter += 1;
          } while (counter < listViewItems.Length);
        }

        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Copies texts from item2 into item1; any exception, such as item2 having fewer subitems, is
    /// swallowed and leaves item1 partly copied.
    /// </summary>
    private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
    {
      try
      {
        item1.Text = item2.Text;
        // Stops at Count − 1 because the placeholder items built in SortListView carry one more
        // subitem than the source rows.
        for (int i = 0; i < item1.SubItems.Count - 1; i++)
        {
          item1.SubItems[i].Text = item2.SubItems[i].Text;
        }
      }
      catch (Exception ex) { }
    }
    #endregion

    #region SortingFunctions
    /// <summary>
    /// Returns −1, 0 or 1 as numbers when both strings parse as doubles, otherwise as dates when
    /// both parse and tryDate is set, otherwise the String.Compare result. A failed parse falls
    /// through silently to the next way of comparing.
    /// </summary>
    private Int16 CompareStrings(string string1, string string2, Boolean tryDouble, Boolean tryDate)
    {
      if (tryDouble == true)
      {
        try
        {
          double string1Double = Convert.ToDouble(string1);
          double string2Double = Convert.ToDouble(string2);

          if (string1Double < string2Double)
            return -1;
          else if (string1Double > string2Double)
            return 1;
          else
            return 0;
        }
        catch (Exception ex)
        {
        }
      }

      if (tryDate == true)
      {
        try
        {
          DateTime string1Date = Convert.ToDateTime(string1);
          DateTime string2Date = Convert.ToDateTime(string2);

          if (string1Date < string2Date)
            return -1;
          else if (string1Date > string2Date)
            return 1;
          else
            return 0;
        }
        catch (Exception ex) { }
      }

      // String.Compare uses the current culture, so text order follows its rules, not plain
      // character codes.
      return (Int16)String.Compare(string1, string2);
    }

    private Int16 CompareStrings(string string1, string string2, Boolean tryDouble)
    {
      return CompareStrings(string1, string2, tryDouble, false);
    }

    #endregion

    #region SearchFunctions
    /// <summary>
    /// Returns true when strCheck (trimmed) matches any pattern in strSubStrings, which are
    /// separated by ";" or "|" and trimmed. "%" alone matches anything, "%x%" means contains, "x%"
    /// starts with, "%x" ends with, and no "%" means equality; all comparisons are case-sensitive.
    /// Example: patterns "ab%;%cd" accept "abxcd" through the first one. Neither argument may be
    /// null.
    /// </summary>
    private Boolean CheckStringForSubstrings(string strCheck, string strSubStrings)
    {
      if (!String.IsNullOrEmpty(strSubStrings.Trim()) && !String.IsNullOrEmpty(strCheck.Trim()))
      {
        strCheck = strCheck.Trim();

        int charIndex, index;
        Int16 tempInt16, intValue2;
        int tempInt3;
        Int16 tempInt2;

        int arrayLength = 1;
        tempInt3 = 0;
        // Counts separators to size the array, skipping the last character, so a trailing
        // separator adds no slot.
        if (0 < strSubStrings.Length - 1)
        {
          do
          {
            if (strSubStrings.Substring(tempInt3, 1) == ";" || strSubStrings.Substring(tempInt3, 1) == "|")
              arrayLength++;

            tempInt3 += 1;
          } while (tempInt3 < strSubStrings.Length - 1);
        }

        string[] subStrings = new string[arrayLength];

        index = 0;
        if (0 < subStrings.Length)
        {
          do
          {
            subStrings[index] = "";
            index += 1;
          } while (index < subStrings.Length);
        }

        tempInt16 = 0;
        tempInt2 = 0;

        // The two extra separators ensure the last piece is followed by a separator and is cut out
        // like the others; the loop stops once every slot is filled.
        strSubStrings = strSubStrings + ";;";

        charIndex = 0;
        if (0 < strSubStrings.Length - 1)
        {
          do
          {
            if (strSubStrings.Substring(charIndex, 1) == ";" || strSubStrings.Substring(charIndex, 1) == "|")
            {
              subStrings[tempInt16] = strSubStrings.Substring(tempInt2, charIndex - tempInt2).Trim();
              tempInt2 = (Int16)(charIndex + 1);
              tempInt16 = (Int16)(tempInt16 + 1);
              if (tempInt16 == subStrings.Length)
                break;
            }

            charIndex += 1;
          } while (charIndex < strSubStrings.Length - 1);
        }

        index = 0;
        if (0 < subStrings.Length)
        {
          do
          {
            if (subStrings[index] == "%")
              return true;

            // Empty pieces, "%%", and patterns whose text without "%" is longer than strCheck are
            // skipped.
            if (subStrings[index].Replace("%", "").Length > 0 && subStrings[index].Replace("%", "").Length <= strCheck.Length)
            {
              // A pattern with a "%" only in the middle, such as "a%b", reaches none of these
              // branches and never matches.
              if (!subStrings[index].Contains("%") && subStrings[index] == strCheck)
                return true;
              else if (subStrings[index].Substring(subStrings[index].Length - 1, 1) == "%" && subStrings[index].Substring(0, 1) == "%")
              {
                // Drops the leading and trailing "%" so the remaining text is searched anywhere in
                // strCheck.
                subStrings[index] = subStrings[index].Substring(1, subStrings[index].Length - 2);
                
                if (strCheck.Contains(subStrings[index]) || strCheck == subStrings[index])
                  return true;
              }
              else if (subStrings[index].Substring(subStrings[index].Length - 1, 1) == "%")
              {
                subStrings[index] = subStrings[index].Substring(0, subStrings[index].Length-1);
                intValue2 = (Int16)subStrings[index].Length;

                if (subStrings[index].Length <= strCheck.Length)
                {
                  // The earlier length check ensures strCheck is long enough for this Substring.
                  if (strCheck.Substring(0, intValue2) == subStrings[index])
                    return true;
                }
              }
              else if (subStrings[index].Substring(0, 1) == "%")
              {
                subStrings[index] = subStrings[index].Substring(1, subStrings[index].Length-1);
                intValue2 = (Int16)subStrings[index].Length;
                if (subStrings[index].Length <= strCheck.Length)
                {
                  if (strCheck.Substring(strCheck.Length - subStrings[index].Length, intValue2) == subStrings[index])
                    return true;
                }
              }
            }

            index += 1;
          } while (index < subStrings.Length);
        }

        return false;
      }

      return false;
    }
    #endregion

    #region OCR

    /// <summary>
    /// Returns "0" when OCR is off. Otherwise joins the numbers in the configured order, pads to
    /// minimumOcrNumber, cuts to maximumOcrNumber, replaces the last two characters with a length
    /// digit and appends a Luhn digit, so the final length equals the padded and cut length.
    /// Example: "123" then "45", minimum 6, empty fill: "123450" → "1234" + "6" → "12346" + "3" =
    /// "123463".
    /// </summary>
    private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
    {
      if (ocrUse == false)
        return "0";

      // Null numbers add nothing, because string concatenation treats null as empty.
      string tempString = "";

      // what order are the numbers entered?
      if (ocrCustomerNumberOrder == 1)
        tempString += customerNumber;
      if (ocrBillNumberOrder == 1)
        tempString += billNumber;
      if (ocrOrganisationNumberOrder == 1)
        tempString += organisationNumber;

      if (ocrCustomerNumberOrder == 2)
        tempString += customerNumber;
      if (ocrBillNumberOrder == 2)
        tempString += billNumber;
      if (ocrOrganisationNumberOrder == 2)
        tempString += organisationNumber;

      if (ocrCustomerNumberOrder == 3)
        tempString += customerNumber;
      if (ocrBillNumberOrder == 3)
        tempString += billNumber;
      if (ocrOrganisationNumberOrder == 3)
        tempString += organisationNumber;

      // Takes as much of fillOcrNumber as is needed, or all of it when it is shorter;
      // fillOcrNumber must not be null when padding is needed.
      if (tempString.Length < minimumOcrNumber)
      {
        Int16 tempInt = (Int16)(minimumOcrNumber - tempString.Length);
        if (tempInt > fillOcrNumber.Length)
          tempInt = (Int16)fillOcrNumber.Length;
        tempString = tempString + fillOcrNumber.Substring(0, tempInt);
      }

      // add zeros to be able to create numbers with the preferred length
      if (tempString.Length < minimumOcrNumber)
      {
        // Forty zeros, so the gap left after the fill text may be at most 40 characters.
        string addNull = "0000000000000000000000000000000000000000";
        tempString += addNull.Substring(0, minimumOcrNumber - tempString.Length);
      }

      Int16 maximumOcrNumber2 = maximumOcrNumber;
      // shorten if too long
      if (tempString.Length > maximumOcrNumber2)
        tempString = tempString.Substring(0, maximumOcrNumber2);

      // get length of ocr number
      string ocrLength = Convert.ToString(tempString.Length);
      // Only the last digit of a two-digit length is kept, so a length of 15 gives "5". The result
      // must have at least two characters before the last two are removed.
      if (ocrLength.Length > 1)
        ocrLength = ocrLength.Substring(1, 1);

      // remove last two numbers
      tempString = tempString.Substring(0, tempString.Length - 2);

      // add length number
      tempString = tempString + ocrLength;

      // add control number
      return tempString + GetLuhn(tempString);
    }
    #endregion

    #region Paths
    /// <summary>
    /// Always removes apostrophes and asterisks; when fileName is true it also removes ':', '\',
    /// '/', '?', '"', '&lt;', '&gt;' and '|', so the result can serve as a single name rather than
    /// a path.
    /// </summary>
    private string RemoveInvalidPathChar(string path, Boolean fileName)
    {
      bool boolReturnValue = true;

      path = path.Replace("'", "");
      path = path.Replace("*", "");

      if (fileName == boolReturnValue)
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
    /// True when the folder exists. Otherwise, with createPath set, asks the user in the selected
    /// language and creates it on Yes, returning false on No or when creation fails; without
    /// createPath it reports the path as invalid and returns false. Every false return comes after
    /// a message box, except on No.
    /// </summary>
    private Boolean ValidPath(string path, Boolean createPath)
    {
      bool boolReturnValue = true;
      string stringReturnValue = "";

      if (Directory.Exists(path))
        return true;
      else
      {
        if (createPath == boolReturnValue)
        {
          if (selectedLanguage == "en")
	          stringReturnValue = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
          else if (selectedLanguage == "no")
            stringReturnValue = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
          else if (selectedLanguage == "de")
            stringReturnValue = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
          else if (selectedLanguage == "fi")
            stringReturnValue = "Määritettyä hakemistoa '" + path  + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
          else
            stringReturnValue = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
          // Only this prompt is owned by the form; the later message boxes are shown without an
          // owner.
          if (MessageBox.Show(this, stringReturnValue, GetMessageTitle(stringReturnValue), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            return false;
          else
          {
            try
            {
              Directory.CreateDirectory(path);
              return true;
            }
            catch (Exception ex)
            {
              if (selectedLanguage == "en")
                stringReturnValue = "Could not create directory.";
              else if (selectedLanguage == "no")
                stringReturnValue = "Kunne ikke opprette mappen.";
              else if (selectedLanguage == "de")
                stringReturnValue = "Kunne ikke oprette mappe.";
              else if (selectedLanguage == "fi")
                stringReturnValue = "Hakemistoa ei voitu luoda.";
              else
                stringReturnValue = "Kunde inte skapa katalogen.";

              MessageBox.Show(stringReturnValue, GetMessageTitle(stringReturnValue), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              return false;
            }

          }
        }
        else
        {
          if (selectedLanguage == "en")
            stringReturnValue = "The path is invalid.";
          else if (selectedLanguage == "no")
            stringReturnValue = "Filbanen er ugyldig.";
          else if (selectedLanguage == "de")
            stringReturnValue = "Filstien er ugyldig.";
          else if (selectedLanguage == "fi")
            stringReturnValue = "Hakemistoa ei voitu luoda.";
          else
            stringReturnValue = "Sökvägen är ogiltig.";
          MessageBox.Show(stringReturnValue, GetMessageTitle(stringReturnValue), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return false;
        }
      }
    }

    #endregion

    #region Path
    /// <summary>
    /// Silent counterpart of ValidPath: true when the folder exists or is created, false when
    /// CreateDirectory throws, for example when a file already has that name.
    /// </summary>
    private Boolean CreatePath(string path)
    {
      if (Directory.Exists(path))
        return true;
      else
      {
        try
        {
          Directory.CreateDirectory(path);
          return true;
        }
        catch (Exception ex) { return false; }
      }
    }
    #endregion

    #region ComboBox

    /// <summary>
    /// Same insertion sort as SortListView applied to the item texts: each item goes into the first
    /// slot of a string array where it belongs, and the list is then refilled.
    /// </summary>
    private void SortComboBox(ComboBox comboBox, Boolean ascending)
    {
      bool boolReturnValue = true;

      Int16 itemCount = (Int16)comboBox.Items.Count;
      if (itemCount >= 1)
      {
        string tempString, tempString2, currentValue;
        string[] comboBoxStrings = new string[itemCount];
        string emptyValue = "%&";
        int moveIndex;
        bool isDouble = true;
        bool isDate = true;
        int countDouble = 0, countDate = 0;

        for (int i = 0; i < itemCount; i++)
          comboBoxStrings[i] = emptyValue;

        for (int i = 0; i < itemCount; i++)
        {
          for (int i2 = 0; i2 < itemCount; i2++)
          {
            if (ascending == boolReturnValue)
            {
              tempString = comboBox.Items[i].ToString();
              tempString2 = comboBoxStrings[i2];
            }
            else
            {
              tempString2 = comboBox.Items[i].ToString();
              tempString = comboBoxStrings[i2];
            }

            currentValue = comboBoxStrings[i2];

            if (isDouble == boolReturnValue)
            {
              try
              {
                if (strDecimal == ".")
                {
                  tempString = tempString.Replace(",", ".");
                  tempString2 = tempString2.Replace(",", ".");
                }

                if (strDecimal == ",")
                {
                  tempString = tempString.Replace(".", ",");
                  tempString2 = tempString2.Replace(".", ",");
                }

                if (i2 == 0)
                  Convert.ToDouble(ascending ? tempString : tempString2);
              }
              catch (Exception ex)
              {
                countDouble++;

                if (countDouble > 2)
                  isDouble = false;
              }
            }

            if (isDate == boolReturnValue)
            {
              try
              {
                DateTime tempDate = Convert.ToDateTime(tempString);
              }
              catch (Exception ex)
              {
                countDate++;

                if (countDate > 2)
                  isDate = false;
              }
            }

            // The three-argument overload passes false for dates, so this list is ordered as
            // numbers or as text only.
            if (CompareStrings(tempString, tempString2, isDouble) < 0 && currentValue != emptyValue)
            {
              // move items
              moveIndex = itemCount - 1;
              while (moveIndex > i2)
              {
                comboBoxStrings[moveIndex] = comboBoxStrings[moveIndex - 1];
                moveIndex -= 1;
              }

              // Items are stored as their ToString text, so after the refill the list holds
              // strings, not the original objects.
              comboBoxStrings[i2] = comboBox.Items[i].ToString();
              i2 = itemCount + 1; // stop the loop
            }
            else if (currentValue == emptyValue)
            {
              comboBoxStrings[i2] = comboBox.Items[i].ToString();
              i2 = itemCount + 1; // stop the loop
            }
          }
        }

        comboBox.Items.Clear();

        for (int i = 0; i < itemCount; i++)
          comboBox.Items.Add(comboBoxStrings[i]);
      }
    }

    /// <summary>
    /// Returns the number of single-character dividers in the trimmed phrase plus one; an empty
    /// phrase still gives 1, and a divider longer than one character never matches.
    /// </summary>
    private int CountWords(string phrase, string divider)
    {
      // remove spaces
      phrase = phrase.Trim();

      int matchCounter, index;
      int inverseLevelCounter = phrase.Length;
      matchCounter = 0;

      index = 0;
      if (0 < inverseLevelCounter)
      {
        do
        {
          if (phrase.Substring(index, 1) == divider)
            matchCounter += 1;
          index += 1;
        } while (index < inverseLevelCounter);
      }

      return matchCounter + 1;
    }

    /// <summary>
    /// Counts spaces plus one, but returns 0 for an empty or blank phrase; each space counts, so "a
    /// b" gives 3.
    /// </summary>
    private int CountWords(string phrase)
    {
      // remove spaces
      phrase = phrase.Trim();
      if (phrase == "")
        return 0;

      int matchCounter, index;
      int inverseLevelCounter = phrase.Length;
      matchCounter = 0;

      index = 0;
      if (0 < inverseLevelCounter)
      {
        do
        {
          if (phrase.Substring(index, 1) == " ")
            matchCounter += 1;
          index += 1;
        } while (index < inverseLevelCounter);
      }

      return matchCounter + 1;
    }

    /// <summary>
    /// Pieces are trimmed. The method returns as soon as the expected number of pieces has been
    /// found.
    /// </summary>
    private string[] GetWords(string phrase, string divider)
    {
      // remove spaces
      phrase = phrase.Trim();

      // CountWords with a divider is never below 1, so an empty phrase yields an array holding one
      // "".
      Int16 tempInt = (Int16)CountWords(phrase, divider);
      // return empty array with one element in case of empty texts
      if (tempInt == 0)
      {
        string[] stringReturnValue0 = new string[1];
        stringReturnValue0[0] = "";
        return stringReturnValue0;
      }
      string[] stringReturnValue = new string[tempInt];

      int index = 0;
      if (0 < stringReturnValue.Length)
      {
        do
        {
          stringReturnValue[index] = "";
          index += 1;
        } while (index < stringReturnValue.Length);
      }

      int intValue2 = -1;
      int startLevelCounter = 0;
      int returnValueCounter = 0;
      int stringLevelCounter = 0;

      if (0 < phrase.Length)
      {
        do
        {
          intValue2 += 1;

          if (phrase.Substring(stringLevelCounter, 1).Contains(divider))
          {
            if (intValue2 >= 0)
            {
              // intValue2 counts the characters since the last divider, so this cuts out exactly
              // the piece between two dividers.
              stringReturnValue[returnValueCounter] = phrase.Substring(startLevelCounter, intValue2);
              stringReturnValue[returnValueCounter] = stringReturnValue[returnValueCounter].Trim();
              returnValueCounter++;
            }
            if (returnValueCounter == CountWords(phrase, divider))
              return stringReturnValue;

            startLevelCounter = stringLevelCounter + 1;
            intValue2 = -1;
          }

          stringLevelCounter += 1;
        } while (stringLevelCounter < phrase.Length);
      }

      // The piece after the last divider is taken here, so "a,b," yields "a", "b" and "". Example:
      // "a, b ,c" with "," yields "a", "b", "c".
      if (phrase.Length > 0)
        stringReturnValue[returnValueCounter] = phrase.Substring(startLevelCounter, intValue2 + 1).Trim();
      return stringReturnValue;
    }

    /// <summary>
    /// Splits on spaces and drops empty pieces, so "ab  c" yields "ab" and "c"; a blank phrase
    /// yields an empty array.
    /// </summary>
    private string[] GetWords(string phrase)
    {
      // remove spaces
      phrase = phrase.Trim();
      if (phrase == "")
        return new string[0];

      string[] stringReturnValue = new string[CountWords(phrase)];

      int intValue2 = 0;
      int startLevelCounter = 0;
      int returnValueCounter = 0;
      // Scanning starts at the second character because a trimmed phrase cannot begin with a
      // space.
      int stringLevelCounter = 1;

      if (1 < phrase.Length)
      {
        do
        {
          intValue2 = intValue2 + 1;

          if (phrase.Substring(stringLevelCounter, 1).Contains(" "))
          {
            // A second space in a row leaves intValue2 at 0 after the −1 reset, so no empty piece
            // is stored.
            if (intValue2 != 0)
            {
              stringReturnValue[returnValueCounter] = phrase.Substring(startLevelCounter, intValue2);
              returnValueCounter++;
            }

            if (returnValueCounter == CountWords(phrase))
              return stringReturnValue;

            startLevelCounter = stringLevelCounter + 1;
            intValue2 = -1;
          }

          stringLevelCounter = stringLevelCounter + 1;
        } while (stringLevelCounter < phrase.Length);
      }

      stringReturnValue[returnValueCounter] = phrase.Substring(startLevelCounter, intValue2 + 1);
      // The array was sized from the raw space count, so it is shrunk to the pieces actually found
      // when spaces repeat.
      Array.Resize(ref stringReturnValue, returnValueCounter + 1);
      return stringReturnValue;
    }

    /// <summary>
    /// Maps 0, 1 and 2 to None, Limited and Full; any other value shows an error box and falls back
    /// to None.
    /// </summary>
    private UserAccess ConvertToUserAccess(Int16 i)
    {
      if (i == 0)
        return UserAccess.None;

      if (i == 1)
        return UserAccess.Limited;

      if (i == 2)
        return UserAccess.Full;

      MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      return UserAccess.None;
    }

    /// <summary>
    /// Semicolons in the trimmed phrase plus one; an empty phrase gives 1.
    /// </summary>
    private int CountServerStrings(string phrase)
    {
      // remove spaces
      phrase = phrase.Trim();

      int matchCounter, index;
      int inverseLevelCounter = phrase.Length;
      matchCounter = 0;

      index = 0;
      if (0 < inverseLevelCounter)
      {
        do
        {
          if (phrase.Substring(index, 1) == ";")
            matchCounter += 1;
          index += 1;
        } while (index < inverseLevelCounter);
      }

      return matchCounter + 1;
    }

    /// <summary>
    /// Splits on ";" and trims each piece, keeping empty ones: "srv1; srv2" yields "srv1" and
    /// "srv2", and "a;;b" yields "a", "" and "b". A blank phrase yields an empty array.
    /// </summary>
    private string[] GetServerStringArray(string phrase)
    {
      // remove spaces
      phrase = phrase.Trim();
      if (phrase.Trim() == "")
        return new string[0];

      string[] serverString = new string[CountServerStrings(phrase)];

      int matchCounter;
      matchCounter = 0;
      int intValue;
      int intValue2;
      int startLevelCounter = 0;
      int returnValueCounter = 0;
      int serverLevelCounter = 1;

      if (1 < phrase.Length)
      {
        do
        {
          matchCounter = matchCounter + 1;

          if (phrase.Substring(serverLevelCounter, 1).Contains(";"))
          {
            // Unlike GetWords, matchCounter is never below 0 here, so adjacent semicolons store an
            // empty piece.
            if (matchCounter >= 0)
            {
              serverString[returnValueCounter] = phrase.Substring(startLevelCounter, matchCounter);
              serverString[returnValueCounter] = serverString[returnValueCounter].Trim();
              returnValueCounter++;
            }

            intValue = returnValueCounter;
            intValue2 = CountServerStrings(phrase);

            if (intValue == intValue2)
              return serverString;

            startLevelCounter = serverLevelCounter + 1;
            matchCounter = -1;
          }

          serverLevelCounter = serverLevelCounter + 1;
        } while (serverLevelCounter < phrase.Length);
      }

      // Takes the text after the last semicolon, so a trailing ";" leaves a final "".
      serverString[returnValueCounter] = phrase.Substring(startLevelCounter, matchCounter + 1).Trim();
      return serverString;
    }
    #endregion

  }
  #endregion
}
