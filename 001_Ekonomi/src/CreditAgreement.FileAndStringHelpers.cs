/*
 * Helpers for a Windows Forms class that check file headers, save a two-value settings file, build
 * file names, compute and verify Luhn check digits, build OCR reference numbers, sort list and
 * combo controls, match text against wildcard patterns, check folders and split text into words.
 * Both sort routines fill a placeholder buffer one row at a time and use CompareStrings to find
 * where each row goes. CreateOCR relies on GetLuhn for its final digit, and the splitters rely on
 * their counting methods to size their arrays. Form fields are shared state here: strDecimal,
 * selectedLanguage, the ocr settings and mainDirectory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CreditAgreement : Form
    {
      /// <summary>
      /// Returns true only when the file opens for reading and its first length-prefixed string,
      /// read with BinaryReader.ReadString, is exactly "Users". Any exception, such as a missing
      /// file or an unreadable prefix, gives false.
      /// </summary>
      private bool LoadUsersTest(string fileName)
      {
        FileStream fStream = null;

        // Just tests if the file is a recognized Ekonomi file type.
        try
        {
          fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

          // Read file header
          if (new BinaryReader(fStream).ReadString() != "Users")
          {
            fStream.Close();
            return false;
          }
          fStream.Close();
        }

        // Something went wrong
        catch
        {
          // If the FileStream constructor threw, fStream is still null, so Close throws here and
          // the empty inner catch absorbs it.
          try
          {
            fStream.Close();
          }
          catch
          {
          }
          return false;
        }
        return true;
      }

      /// <summary>
      /// The header passes when its first eight characters are "Settings", so longer headers also
      /// pass. A header shorter than eight characters makes Substring throw, and the catch turns
      /// that into false.
      /// </summary>
      private bool LoadSettingsTest(string fileName)
      {
        FileStream fStream = null;

        // Just tests if the file is a recognized Ekonomi file type.
        try
        {
          fStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

          // Check header
          if (new BinaryReader(fStream).ReadString().Substring(0, 8) != "Settings")
          {
            fStream.Close();
            return false;
          }
          fStream.Close();
        }
        catch
        {
          try
          {
            fStream.Close();
          }
          catch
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

      // Save settings file
      private bool SaveFileSettings()
      {
        BinaryWriter sw;
        // FileMode.Create truncates an existing file. The name is appended to mainDirectory
        // without a separator, so mainDirectory must end with one. The stream is opened outside
        // the try, so errors while opening reach the caller.
        FileStream fStream = new FileStream(mainDirectory + @"Ekonomi.bin", FileMode.Create);
        sw = new BinaryWriter(fStream);

        bool saved;
        try
        {
          bool advancedSettings = useAdvancedFileSettings;
          // Two strings are written in a fixed order: the flag as "True" or "False", then the file
          // name. A reader must call ReadString twice in the same order.
          sw.Write(advancedSettings.ToString());
          sw.Write(fileNameFileSettings);
        }
        catch
        {
          // A null fileNameFileSettings makes BinaryWriter.Write throw, which ends up here and
          // returns false.
          fStream.Close();
          saved = false;
          return saved;
        }

        fStream.Close();
        return true;
      }

      // Sets a file extension no matter if the filename already has a file extension or not.
      // removeOtherExtensions determines if the function should remove other extensions in the name
      // 'should it be information.csv.'

      // Example: SetFileNameExtension("information.csv", "com", True) Result: "information.com"
      // Example: SetFileNameExtension("information.csv", "com", False) Result: "information.csv.com"
      private string SetFileNameExtension(string fileName, string extension, [MarshalAs(UnmanagedType.I1)] bool removeOtherExtensions)
      {
        int k;

        // A null or empty file name gives "", and a null or empty extension returns the name
        // unchanged.
        if (string.IsNullOrEmpty(fileName))
        {
          return "";

        }
        if (string.IsNullOrEmpty(extension))
        {
          return fileName;

        }
        // Every dot in the extension is removed, so ".com" and "com" give the same result. An
        // extension made only of dots becomes empty, so "a.b" with "." and removal gives "a.".
        extension = extension.Replace(".", "");

        if (removeOtherExtensions == true)
        {
          k = 0;
          // The name is cut at its first dot, not its last, so "archive.tar.gz" with "zip" gives
          // "archive.zip", and ".csv" gives ".zip".
          if (0 < fileName.Length)
          {
            do
            {
              if (fileName.Substring(k, 1) == ".")
              {
                fileName = fileName.Substring(0, k);
                break;
              }
              k += 1;
            } while (k < fileName.Length);
          }
        }

        //Finally, build our filename with new extension
        return fileName + "." + extension;
      }

      // CheckLuhn function returns true if the strValue is modulo ten verified (or Luhn verified).

      private bool CheckLuhn(string strValue)
      {
        // Walks the digits from right to left with weights 1,2,1,2…, and when a doubled digit
        // exceeds 9 it subtracts 9. Example: "79927398713" sums to 70, which ends in 0, so it
        // returns true. An empty string sums to 0 and also returns true.
        short weight;
        int i;
        short product = 0;
        int j;
        short num = 0;

        // The rightmost digit gets weight 1 because it is the check digit itself. strValue must
        // not be null, because the Replace calls run outside any try.
        weight = 1;

        //remove hyphens, if any were entered
        strValue = strValue.Replace("-", "");

        //remove spaces, if any were entered
        strValue = strValue.Replace(" ", "");

        i = strValue.Length;
        for (j = i; j >= 1; j += -1)
        {
          try
          {
            // Any character other than a digit, hyphen or space makes Convert.ToInt16 throw, and
            // that returns false.
            num = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * weight);
          }
          catch
          {
            return false;
          }

          // A doubled digit from 10 to 18 has a digit sum equal to the value minus 9, so 16 adds
          // 7.
          if (num > 9)
          {
            product = (short)(product + num - 9);
          }
          else
          {
            product = (short)(num + product);
          }

          weight = (short)(weight + 1);

          //alternate weight between 1 and 2
          if (weight == 3)
          {
            weight = 1;
          }
        }

        //value is valid if modulo 10 sum is 0
        return Convert.ToString(product).EndsWith("0") == true;
      }

      /// <summary>
      /// Returns the one digit that makes strValue followed by it pass CheckLuhn. Example:
      /// "7992739871" sums to 67, the last digit is 7, 10 - 7 = 3, so it returns "3".
      /// </summary>
      private string GetLuhn(string strValue)
      {
        short weight;
        int i;
        int j;
        string sum;
        short product = 0;
        short checksum = 0;

        // Weighting starts at 2 because the check digit still to be appended will take weight 1 at
        // the far right.
        weight = 2;

        //remove hyphens, if any were entered
        strValue = strValue.Replace("-", "");

        //remove spaces, if any were entered
        strValue = strValue.Replace(" ", "");

        i = strValue.Length;
        for (j = i; j >= 1; j += -1)
        {
          try
          {
            checksum = (short)(Convert.ToInt16(strValue.Substring(j - 1, 1)) * weight);
          }
          catch
          {
            // A non-digit character returns "E" instead of a digit. CreateOCR passes this result
            // straight into its output.
            return "E";
          }

          if (checksum > 9)
          {
            product = (short)(product + checksum - 9);
          }
          else
          {
            product = (short)(checksum + product);
          }

          weight = (short)(weight + 1);

          //alternate weight between 1 and 2
          if (weight == 3)
          {
            weight = 1;
          }
        }

        sum = Convert.ToString(product);
        // The last decimal character of the sum is the sum modulo 10. The code subtracts it from
        // 10 and turns the result 10 into 0, so a sum ending in 0 gives "0".
        checksum = Convert.ToInt16(sum.Substring(sum.Length - 1, 1));
        checksum = (short)(10 - Convert.ToInt16(checksum));
        if (checksum == 10)
        {
          checksum = 0;
        }

        return Convert.ToString(checksum);
      }

      // Sorts a listview:
      // Parameters:
      // listView = the listview that is being sorted.
      // ingexColumn = the column number of the listview.
      // acsending = sorting ascending (True) or descending (False)

      private void SortListView(ListView listView, short indexColumn, [MarshalAs(UnmanagedType.I1)] bool ascending)
      {
        // Insertion sort into a buffer of n placeholder rows. Each source row is placed before the
        // first filled buffer row it compares lower than, or into the first empty slot. The
        // listview is then rebuilt from the buffer. The cost is quadratic in the number of rows.
        int i;
        ListViewItem[] items;
        int n = listView.Items.Count;

        if (n >= 1)
        {
          string str1;
          int m;
          int k;
          int j;
          string strValue;
          bool bAlpha;
          bool bNum;
          int numErrors;
          int dateErrors;
          uint index;
          string str2;
          string str3;
          int loopTo4;

          // The column count comes from the first row, so indexColumn must be a valid subitem
          // index for every row, or indexing throws.
          short columns = (short)listView.Items[0].SubItems.Count;
          bNum = true;
          bAlpha = true;
          // With Sorting set to None, the control does not reorder the rows as they are re-added
          // below.
          listView.Sorting = SortOrder.None;
          Cursor = Cursors.WaitCursor;
          // This text marks an unfilled buffer slot. Any cell with exactly this text is also
          // treated as unfilled by the checks below.
          strValue = "%&";
          items = new ListViewItem[n];
          j = 0;
          if (0 < n)
          {
            do
            {
              items[j] = new ListViewItem();
              items[j].Text = strValue;
              // A new ListViewItem already has one subitem, which holds its Text, so each buffer
              // row ends up with columns + 1 subitems, one more than a source row.
              loopTo4 = columns;
              if (0 < loopTo4)
              {
                index = (uint)loopTo4;
                do
                {
                  items[j].SubItems.Add(strValue);

                  index -= 1u;
                } while (index > 0u);
              }

              j += 1;
            } while (j < n);
          }

          numErrors = 0;
          dateErrors = 0;
          // The outer loop takes source rows in their current order, and the inner loop scans the
          // sorted buffer for the insertion point.
          for (k = 0; k < n; k++)
          {
            for (i = 0; i < n; i++)
            {
              // For descending order the operands are swapped, so a row goes before the first
              // buffer row that compares lower than it.
              if (ascending == true)
              {
                str1 = listView.Items[k].SubItems[indexColumn].Text;
                str2 = items[i].SubItems[indexColumn].Text;
              }
              else
              {
                str2 = listView.Items[k].SubItems[indexColumn].Text;
                str1 = items[i].SubItems[indexColumn].Text;
              }
              str3 = items[i].SubItems[indexColumn].Text;

              if (bNum == true)
              {
                try
                {
                  // The separator is normalized to strDecimal before the parse probe. The copies
                  // passed to CompareStrings keep this normalization.
                  if (strDecimal == ".")
                  {
                    str1 = str1.Replace(",", ".");
                    str2 = str2.Replace(",", ".");
                  }
                  if (strDecimal == ",")
                  {
                    str1 = str1.Replace(".", ",");
                    str2 = str2.Replace(".", ",");
                  }
                  // The numeric probe parses the source row's value once per row, on the first
                  // buffer comparison.
                  if (i == 0)
                    Convert.ToDouble(ascending ? str1 : str2);
                }
                catch
                {
                  // Two values that fail to parse are tolerated. The third turns number comparison
                  // off for every later row, and those rows also skip the separator normalization.
                  numErrors += 1;
                  if (numErrors <= 2)
                  {
                    bNum = bNum;
                  }
                  else
                  {
                    bNum = false;
                  }
                }
              }

              // bAlpha is passed to CompareStrings as tryDate, and it is switched off by the third
              // value that fails to parse as a date.
              if (bAlpha == true && i == 0)
              {
                try
                {
                  System.DateTime date = Convert.ToDateTime(ascending ? str1 : str2);
                }
                catch
                {
                  dateErrors += 1;
                  if (dateErrors <= 2)
                  {
                    bAlpha = bAlpha;
                  }
                  else
                  {
                    bAlpha = false;
                  }
                }
              }

              // Example in ascending order: buffer [2,5,empty,empty] and row 3. At i=0, 3<2 fails.
              // At i=1, 3<5 holds, so rows from index 1 shift down one place and 3 goes in, giving
              // [2,3,5,empty]. Equal values keep their original order.
              if (CompareStrings(str1, str2, bNum, bAlpha) < 0 && str3 != strValue)
              {
                m = n - 1;
                if (m > i)
                {
                  do
                  {
                    CloneListViewItem(items[m], items[m - 1]);
                    m -= 1;
                  } while (m > i);
                }
                CloneListViewItem(items[i], listView.Items[k]);
                // Setting i past n ends the inner for loop once the row is placed.
                i = n + 1;
              }
              else if (str3 == strValue)
              {
                // Reaching an empty slot means the row is not lower than any filled row, so it
                // goes at the end of the filled part.
                CloneListViewItem(items[i], listView.Items[k]);

                i = n + 1;
              }
            }
          }

          // The rows shown afterwards are the buffer objects. Only text is copied into them, so
          // other properties of the original items do not carry over.
          listView.Items.Clear();
          j = 0;
          if (0 < n)
          {
            do
            {
              listView.Items.Add(items[j]);
              j += 1;
            } while (j < n);
          }

          Cursor = Cursors.Default;
        }
      }

      /// <summary>
      /// Copies the text of item2 into item1. Any exception stops the copy silently, which can
      /// leave item1 partly updated.
      /// </summary>
      private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
      {
        try
        {
          item1.Text = item2.Text;
          int i = 0;
          // The loop stops one short of item1's subitem count, because buffer rows carry one more
          // subitem than source rows. This covers exactly the source subitems.
          while (i < item1.SubItems.Count - 1)
          {
            item1.SubItems[i].Text = item2.SubItems[i].Text;
            i += 1;
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// Returns -1, 0 or 1, or the sign from string.Compare. The parses follow the current
      /// culture. If a number parse fails, dates are tried next when tryDate is set, then text.
      /// </summary>
      private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.I1)] bool tryDouble, [MarshalAs(UnmanagedType.I1)] bool tryDate)
      {
        // Convert treats a null string as 0 or DateTime.MinValue, but an empty string throws and
        // falls through to the next mode. Example: "10" and "9" compare as 1 numerically, while as
        // text they give -1.
        if (tryDouble == true)
        {
          try
          {
            double number1 = Convert.ToDouble(string1);
            double number2 = Convert.ToDouble(string2);
            if (number1 < number2)
            {
              return -1;
            }
            if (number1 > number2)
            {
              return 1;
            }
            return 0;
          }
          catch
          {
          }
        }
        if (tryDate == true)
        {
          try
          {
            System.DateTime dateTime1 = Convert.ToDateTime(string1);
            System.DateTime dateTime2 = Convert.ToDateTime(string2);
            if (dateTime1 < dateTime2)
            {
              return -1;
            }
            if (dateTime1 > dateTime2)
            {
              return 1;
            }
            return 0;
          }
          catch
          {
          }
        }

        // The final fallback is the culture-sensitive string.Compare, and its sign decides the
        // order.
        return (short)string.Compare(string1, string2);
      }

      /// <summary>
      /// Dates are never tried in this overload: numbers first, then text.
      /// </summary>
      private short CompareStrings(string string1, string string2, [MarshalAs(UnmanagedType.I1)] bool tryDouble)
      {
        return CompareStrings(string1, string2, tryDouble, false);
      }

      /// <summary>
      /// strSubStrings holds patterns separated by ';' or '|', each trimmed. "%" alone matches
      /// anything, "%x%" means contains, "x%" means starts with, "%x" means ends with, and a
      /// pattern without % must match exactly. Matching is case-sensitive, and the first match
      /// returns true.
      /// </summary>
      private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
      {
        // Null arguments throw here. Empty or blank arguments return false.
        if (string.IsNullOrEmpty(strSubStrings.Trim()) || string.IsNullOrEmpty(strCheck.Trim()))
        {
          return false;
        }
        strCheck = strCheck.Trim();

        string[] subStrings;
        int l;
        int i;
        int n;
        short itemsAdded;
        int j;
        short startIndex;

        int counter = 1;
        n = 0;
        // Separators in every position but the last are counted, so the pattern count is the
        // number of separators plus one. A trailing separator does not add an empty pattern.
        while (n < strSubStrings.Length - 1)
        {
          if (strSubStrings.Substring(n, 1) == ";" || strSubStrings.Substring(n, 1) == "|")
          {
            counter += 1;
          }
          n += 1;
        }
        subStrings = new string[counter];
        j = 0;
        while (j < subStrings.Length)
        {
          subStrings[j] = "";
          j += 1;
        }
        itemsAdded = 0;
        startIndex = 0;
        // The scan below never looks at the last character, so two separators are appended to make
        // sure the final pattern is closed. Example: "a;b" becomes "a;b;;", and it splits into "a"
        // and "b" before stopping.
        strSubStrings += ";;";
        i = 0;
        while (i < strSubStrings.Length - 1)
        {
          if (strSubStrings.Substring(i, 1) == ";" || strSubStrings.Substring(i, 1) == "|")
          {
            subStrings[itemsAdded] = strSubStrings.Substring(startIndex, i - startIndex).Trim();
            startIndex = (short)(i + 1);
            itemsAdded = (short)(itemsAdded + 1);
            if (itemsAdded == subStrings.Length)
            {
              break;
            }
          }
          i += 1;
        }
        l = 0;
        while (l < subStrings.Length)
        {
          // A pattern of just "%" matches anything before any length check. A pattern such as
          // "%%", which is empty once the % signs are removed, is skipped.
          if (subStrings[l] == "%")
          {
            return true;
          }
          // A pattern whose text, without % signs, is longer than strCheck can never match and is
          // skipped.
          if (subStrings[l].Replace("%", "").Length > 0 && subStrings[l].Replace("%", "").Length <= strCheck.Length)
          {
            // The exact match applies only to patterns with no % at all, compared against the
            // trimmed strCheck.
            if (!subStrings[l].Contains("%") && subStrings[l] == strCheck)
            {
              return true;
            }
            // With % at both ends, the inner text is searched anywhere in strCheck. Example:
            // "%bc%" matches "abcd".
            if (subStrings[l].Substring(subStrings[l].Length - 1, 1) == "%" && subStrings[l].Substring(0, 1) == "%")
            {
              subStrings[l] = subStrings[l].Substring(1, subStrings[l].Length - 2);
              if (strCheck.Contains(subStrings[l]) || strCheck == subStrings[l])
              {
                return true;
              }
            }
            else
            {
              // Here % is at one end only or only inside. A pattern with % only inside, such as
              // "a%b", reaches neither branch below and matches nothing.
              string lastPart;
              string firstPart;
              if (subStrings[l].Substring(subStrings[l].Length - 1, 1) == "%")
              {
                subStrings[l] = subStrings[l].Substring(0, subStrings[l].Length - 1);
                // Example: "AB%" becomes "AB" and matches "ABC", because the first two characters
                // are compared.
                if (subStrings[l].Length <= strCheck.Length)
                {
                  firstPart = subStrings[l];
                  if (strCheck.Substring(0, firstPart.Length) == firstPart)
                  {
                    return true;
                  }
                }
              }
              else if (subStrings[l].Substring(0, 1) == "%")
              {
                // Example: "%yz" becomes "yz" and is compared with the last two characters of
                // strCheck.
                subStrings[l] = subStrings[l].Substring(1, subStrings[l].Length - 1);
                if (subStrings[l].Length <= strCheck.Length)
                {
                  lastPart = subStrings[l];
                  if (strCheck.Substring(strCheck.Length - subStrings[l].Length, lastPart.Length) == lastPart)
                  {
                    return true;
                  }
                }
              }
            }
          }
          l += 1;
        }

        return false;
      }

      // Creates and OCR number from the values in customerNumber, billNumber and organisationNumber.
      private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
      {
        string strOCR;
        string strLength;

        // When OCR is switched off, the result is "0" and no other settings are read.
        if (!ocrUse)
        {
          return 0.ToString();
        }

        strOCR = "";
        // The three parts are appended in the order given by their order fields, 1 to 3. A part
        // whose order is outside 1–3 is left out. Parts that share an order value follow customer,
        // bill, then organisation.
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

        // A short number is padded with the start of fillOcrNumber, but never with more than its
        // whole length.
        if (strOCR.Length < minimumOcrNumber)
        {
          short missingLength;
          missingLength = (short)(minimumOcrNumber - strOCR.Length);

          if (missingLength > fillOcrNumber.Length)
          {
            missingLength = (short)fillOcrNumber.Length;
          }

          strOCR = strOCR + fillOcrNumber.Substring(0, missingLength);
        }

        // Any remaining shortfall is filled with zeros. This string has 40 zeros, so a gap larger
        // than that makes Substring throw.
        if (strOCR.Length < minimumOcrNumber)
        {
          string strEMinimum;
          strEMinimum = "0000000000000000000000000000000000000000";
          strOCR = strOCR + strEMinimum.Substring(0, minimumOcrNumber - strOCR.Length);
        }

        short maxOCR;
        // Numbers longer than maximumOcrNumber are cut from the right.
        maxOCR = maximumOcrNumber;
        if (strOCR.Length > maxOCR)
        {
          strOCR = strOCR.Substring(0, maxOCR);
        }

        // The length digit is the length itself when below 10. Otherwise it is the second
        // character of the length, so 15 gives "5" and 123 gives "2".
        strLength = Convert.ToString(strOCR.Length);
        if (strLength.Length > 1)
        {
          strLength = strLength.Substring(1, 1);
        }
        // The last two characters make room for the length digit and the check digit, so the final
        // length matches the length measured above. The string must be at least two characters
        // long here.
        strOCR = strOCR.Substring(0, strOCR.Length - 2);
        strOCR = strOCR + strLength;
        // Example: "12345678" has length 8 and becomes "1234568". GetLuhn adds "2", giving
        // "12345682". A part with non-digits leads to an "E" at the end.
        return strOCR + GetLuhn(strOCR);
      }

      // Remove invalid path or filename characters to prevent error messages
      // 2013-05-10 Also replaces * because the sql querie routine can't but it doesn't remove all
      // sql characters such as % ; and can use ' for more.
      private string RemoveInvalidPathChar(string path, [MarshalAs(UnmanagedType.I1)] bool fileName)
      {
        // Apostrophes and asterisks are always removed. A null path throws.
        path = path.Replace("'", "");
        path = path.Replace("*", "");

        // Only in file-name mode are separators and the other reserved characters removed, so full
        // paths keep their backslashes.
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

      // Checks if a path exist.

      // If it doesn't it gives the user the option to create the path
      private bool ValidPath(string path, [MarshalAs(UnmanagedType.I1)] bool createPath)
      {
        string message;
        string createPath2;

        // Directory.Exists returns false for null, empty or malformed paths, so those reach the
        // branches below.
        if (Directory.Exists(path))
        {
          return true;
        }
        else if (createPath == true)
        {
          // Each known language code selects its message text. Any other value, including null,
          // uses the last branch.
          if (selectedLanguage == "en")
          {
            createPath2 = "The specified directory '" + path + "' does not exist. Do you want to create this directory?";
          }
          else if (selectedLanguage == "no")
          {
            createPath2 = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";

          }
          else if (selectedLanguage == "de")
          {
            createPath2 = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
          }
          else if (selectedLanguage == "fi")
          {
            createPath2 = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
          }
          else
          {

            createPath2 = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
          }

          if (MessageBox.Show(this, createPath2, GetMessageTitle(createPath2), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          {
            return false;
          }
          try
          {
            // CreateDirectory also creates any missing parent folders. A failure shows a message
            // and returns false.
            Directory.CreateDirectory(path);
            return true;

          }
          catch
          {
            if (selectedLanguage == "en")
            {
              message = "Could not create directory.";
            }
            else if (selectedLanguage == "no")
            {
              message = "Kunne ikke opprette mappen.";
            }
            else if (selectedLanguage == "de")
            {
              message = "Kunne ikke oprette mappe.";
            }
            else if (selectedLanguage == "fi")
            {
              message = "Hakemistoa ei voitu luoda.";
            }
            else
            {
              message = "Kunde inte skapa katalogen.";
            }
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
          }
        }
        else
        {
          // Without createPath, a missing folder always shows a message and returns false.
          if (selectedLanguage == "en")
          {
            message = "The path is invalid.";
          }
          else if (selectedLanguage == "no")
          {
            message = "Filbanen er ugyldig.";
          }
          else if (selectedLanguage == "de")
          {
            message = "Filstien er ugyldig.";
          }
          else if (selectedLanguage == "fi")
          {
            message = "Hakemistoa ei voitu luoda.";
          }
          else
          {
            message = "Sökvägen är ogiltig.";
          }
          MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return false;
        }
      }

      // Creates a path if it doesn't already exist

      private bool CreatePath(string path)
      {
        // Same as ValidPath with creation, but it asks no question and shows no message. Any
        // failure just gives false.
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

      // Code Note:
      // This routine uses this algorithm:
      // Let there be n elements in the array to be sorted.

      // for k as integer to n -1
      // for i as integer to n
      // if (compare(array(k), array(i)) < 0 then array(k) goes after array(i)

      // This code was copied from the SortListView method 11 nov 2008.

      // Except that indexColumn is not a parameter in this method.
      private void SortComboBox(ComboBox comboBox, [MarshalAs(UnmanagedType.I1)] bool ascending)
      {
        int i;
        // This uses the same placeholder-buffer insertion sort as SortListView, on the item texts.
        // Compared with that method, the roles of the compared strings are arranged differently.
        short itemCount = (short)comboBox.Items.Count;

        if (itemCount >= 1)
        {
          string str1;
          string[] items;
          int m;
          int k;
          int j;
          string strValue;
          bool bAlpha;
          bool bNum;
          int numErrors;
          int dateErrors;
          int index;

          bNum = true;
          bAlpha = true;
          strValue = "%&";
          items = new string[itemCount];
          index = 0;
          m = itemCount;
          if (0 < m)
          {
            do
            {
              items[index] = strValue;
              index += 1;
            } while (index < m);
          }

          numErrors = 0;
          dateErrors = 0;
          for (k = 0; k < itemCount; k++)
          {
            for (i = 0; i < itemCount; i++)
            {
              string str3;
              string str2;
              // The operands are str1 and str3. In ascending order str1 is the source item and
              // str3 the buffer value. In descending order they swap, so an item goes before the
              // first buffer value that compares lower.
              if (ascending == true)
              {
                str1 = comboBox.Items[k].ToString();
                str2 = items[i];
                str3 = str2;
              }
              else
              {
                str3 = comboBox.Items[k].ToString();
                str2 = items[i];
                str1 = str2;
              }

              // str4 always holds the buffer value, so the empty-slot test works in both
              // directions.
              string str4 = str2;

              if (bNum == true)
              {
                try
                {
                  if (strDecimal == ".")
                  {
                    str1 = str1.Replace(",", ".");
                    str3 = str3.Replace(",", ".");
                  }
                  if (strDecimal == ",")
                  {
                    str1 = str1.Replace(".", ",");
                    str3 = str3.Replace(".", ",");
                  }
                  // As in SortListView, the number probe runs on the source item once per item.
                  // Separators are normalized to strDecimal while numbers stay enabled.
                  if (i == 0)
                    Convert.ToDouble(ascending ? str1 : str3);
                }
                catch
                {
                  numErrors += 1;
                  if (numErrors <= 2)
                  {
                    bNum = bNum;
                  }
                  else
                  {
                    bNum = false;
                  }
                }
              }

              if (bAlpha == true)
              {
                try
                {
                  System.DateTime date = Convert.ToDateTime(str1);
                }
                catch
                {
                  dateErrors += 1;
                  if (dateErrors <= 2)
                  {
                    bAlpha = bAlpha;
                  }
                  else
                  {
                    bAlpha = false;
                  }
                }
              }

              // This calls the two-argument CompareStrings, so only number and text comparison
              // apply here.
              if (CompareStrings(str1, str3, bNum) < 0 && str4 != strValue)
              {
                j = itemCount - 1;
                if (j > i)
                {
                  do
                  {
                    items[j] = items[j - 1];
                    j -= 1;
                  } while (j > i);
                }
                // Example in ascending order: buffer ["a","c",empty] and item "b". "b"<"a" fails,
                // "b"<"c" holds, so "c" shifts down and the buffer becomes ["a","b","c"].
                items[i] = comboBox.Items[k].ToString();
                i = itemCount + 1;
              }
              else if (str4 == strValue)
              {
                items[i] = comboBox.Items[k].ToString();
                i = itemCount + 1;
              }
            }
          }

          // The combo box is refilled with ToString texts, so objects that are not strings are
          // replaced by their text.
          comboBox.Items.Clear();
          j = 0;
          int loopTo4 = itemCount;
          if (0 < loopTo4)
          {
            do
            {
              comboBox.Items.Add(items[j]);
              j += 1;
            } while (j < loopTo4);
          }
        }
      }

      // There are two CountWord methods. The CountWord() has customized divider while CountWords()
      // assumes the delimeter is blank space.
      private int CountWords(string phrase, string divider)
      {
        // Counts occurrences of divider plus one, after trimming. A blank phrase returns 1, unlike
        // the overload without a divider.
        phrase = phrase.Trim();
        // Trim strin before processing so to prevent unnecessary large strings being processed.

        int n = phrase.Length;
        int counter = 0;
        int index = 0;
        if (0 < n)
        {
          do
          {
            // Each single character is compared with divider, so a divider longer than one
            // character never matches and the result is 1.
            if (phrase.Substring(index, 1) == divider)
            {
              counter += 1;
            }
            index += 1;
          } while (index < n);
        }
        // Consecutive dividers count separately: "a,,b" with "," gives 3.
        return counter + 1;
      }

      private int CountWords(string phrase)
      {
        // Counts spaces plus one, and a blank phrase gives 0. Repeated spaces each count, so "a
        // b" gives 3, which GetWords later shrinks.
        phrase = phrase.Trim();
        // Trim strin before processing so to prevent unnecessary large strings being processed.

        if (phrase == "")
        {
          return 0;
        }

        int n = phrase.Length;
        int counter = 0;
        int index = 0;
        if (0 < n)
        {
          do
          {
            if (phrase.Substring(index, 1) == " ")
            {
              counter += 1;
            }
            index += 1;
          } while (index < n);
        }
        return counter + 1;
      }

      // Gets the words and puts them into the array words(), finding spaces and assumes a word is
      // between two spaces:

      // There are two GetWord methods. The GetWord() has customized divider while GetWords() assumes
      // the delimeter is blank space.

      private string[] GetWords(string phrase, string divider)
      {
        string[] words;
        int j;
        int k;
        int i;
        int i0;
        string[] returnArray;
        // The array size comes from CountWords with the same divider, so there is one slot per
        // divider plus one, and empty segments stay as "".
        short cw = (short)CountWords(phrase, divider);

        phrase = phrase.Trim();

        if (cw == 0)
        {
          returnArray = new string[] { "" };
          return returnArray;
        }

        words = new string[cw];

        // To prevent empty elements:
        i0 = 0;
        while (i0 < words.Length)
        {
          words[i0] = "";
          i0 += 1;
        }

        // k is the length of the current segment. It goes back to -1 at each divider so the next
        // character makes it 0. Example: "a,b,c" fills "a", then "b", and the last segment "c" is
        // taken after the loop.
        k = -1;
        int counter = 0;
        j = 0;
        i = 0;
        if (0 < phrase.Length)
        {
          do
          {
            k = k + 1;
            if (phrase.Substring(i, 1).Contains(divider))
            {
              if ((k >= 0))
              {
                words[j] = phrase.Substring(counter, k);
                words[j] = words[j].Trim();
                j += 1;
              }

              if (j == CountWords(phrase, divider))
              {
                return words;
              }

              counter = i + 1;
              k = -1;
            }
            i += 1;
          } while (i < phrase.Length);
        }

        // Example: "a," leaves counter at 2 and k at -1 after the loop, so the final slot gets "".
        if (phrase.Length > 0)
        {
          // The segment after the last divider is stored trimmed.
          words[j] = phrase.Substring(counter, k + 1).Trim();
        }
        return words;
      }

      // Gets the words and puts them into the array words(), finding spaces and assumes a word is
      // between two spaces:

      // There are two GetWord methods. The GetWord() has customized divider while GetWords() assumes
      // the delimeter is blank space.

      private string[] GetWords(string phrase)
      {
        string[] words;
        int spaceCount;
        int j;
        int counter;
        int i;

        // Splits on single spaces and drops empty words. A blank phrase gives an empty array.
        phrase = phrase.Trim();

        if (phrase == "")
        {
          return new string[0];
        }

        words = new string[CountWords(phrase)];

        spaceCount = 0;
        counter = 0;
        j = 0;
        // Scanning starts at index 1 because a trimmed phrase cannot begin with a space. A
        // one-character phrase skips the loop and becomes a single word.
        i = 1;
        if (1 < phrase.Length)
        {
          do
          {
            spaceCount = spaceCount + 1;
            if (phrase.Substring(i, 1).Contains(" "))
            {
              // Fixed 7 nov 2009: Code was originally just "If j <> 0 Then" which caused
              // problem when two whitespaces were found immediately after one another.
              if ((spaceCount != 0))
              {
                // A space right after another space finds spaceCount at 0, so no word is stored.
                // Example: "a  b" stores "a", skips the second space, then stores "b" after the
                // loop.
                words[j] = phrase.Substring(counter, spaceCount);
                j += 1;
              }
              // Exit when end of phrase has been reached
              if (j == CountWords(phrase))
              {
                return words;
              }

              counter = i + 1;
              spaceCount = -1;
            }
            i += 1;
          } while (i < phrase.Length);
        }

        words[j] = phrase.Substring(counter, spaceCount + 1);
        // CountWords counted every space, so the array is shrunk to the words actually stored. "a
        // b" goes from 3 slots to 2.
        Array.Resize(ref words, j + 1);

        return words;
      }

      /// <summary>
      /// Maps 0, 1 and 2 to None, Limited and Full. Any other value shows an error box and returns
      /// None.
      /// </summary>
      private UserAccess ConvertToUserAccess(short i)
      {
        if (i == 0)
        {
          return CreditAgreement.UserAccess.None;
        }
        else if (i == 1)
        {
          return CreditAgreement.UserAccess.Limited;
        }
        else if (i == 2)
        {
          return CreditAgreement.UserAccess.Full;
        }
        // In case something goes wrong:
        else
        {
          MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return CreditAgreement.UserAccess.None;
        }
      }

      // There are two CountWords methods. The CountServerStrings() has customized divider while
      // CountWords() assumes the delimeter is blank space.
      private int CountServerStrings(string phrase)
      {
        // Counts ';' characters plus one after trimming, so a blank phrase gives 1.
        phrase = phrase.Trim();
        // Trim strin before processing so to prevent unnecessary large strings being processed.

        int n = phrase.Length;
        int counter = 0;
        int index = 0;
        if (0 < n)
        {
          do
          {
            if (phrase.Substring(index, 1) == ";")
            {
              counter += 1;
            }
            index += 1;
          } while (index < n);
        }
        return counter + 1;
      }

      // Gets the words and puts them into the array words(), finding spaces and assumes a word is
      // between two spaces:

      // There are two GetWord methods. The GetServerStringArray() has customized divider while
      // GetWords() assumes the delimeter is blank space.

      private string[] GetServerStringArray(string phrase)
      {
        // Splits on ';' and trims each entry. Unlike GetWords, empty entries are kept and the
        // array is not shrunk.
        string[] words;
        int spaceCount;
        int j;
        int counter;
        int i;

        phrase = phrase.Trim();

        if (phrase.Trim() == "")
        {
          return new string[0];
        }

        words = new string[CountServerStrings(phrase)];

        spaceCount = 0;
        counter = 0;
        j = 0;
        i = 1;
        if (1 < phrase.Length)
        {
          do
          {
            spaceCount = spaceCount + 1;
            if (phrase.Substring(i, 1).Contains(";"))
            {
              // spaceCount is at least 0 here, so an empty segment is stored as "". Example:
              // "a;;b" gives "a", "", "b".
              if ((spaceCount >= 0))
              {
                words[j] = phrase.Substring(counter, spaceCount);
                words[j] = words[j].Trim();
                j += 1;
              }
              // Exit when end of phrase has been reached
              if (j == CountServerStrings(phrase))
              {
                return words;
              }

              counter = i + 1;
              spaceCount = -1;
            }
            i += 1;
          } while (i < phrase.Length);
        }

        // The text after the last ';' is trimmed and stored in the next slot.
        words[j] = phrase.Substring(counter, spaceCount + 1).Trim();
        return words;
      }
    }
}
