/*
 * Helper routines for the Campaign form, grouped by task. File checks open a file read-only and
 * compare its first length-prefixed string with an expected tag. SaveFileSettings writes two
 * settings strings to Ekonomi.bin. GetLuhn and CheckLuhn compute and verify a mod-10 check digit,
 * and CreateOCR uses GetLuhn to close the reference number it builds. SortListView and
 * SortComboBox do an insertion sort into a buffer and rank values through CompareStrings, which
 * tries numbers, then dates, then text. The remaining helpers split strings, match wildcard lists
 * and check paths, and they read form fields such as strDecimal, selectedLanguage and the ocr
 * settings.
 */
#pragma warning disable 108

namespace Ekonomi
{
    using System;

    using System.Data.OleDb;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Management;
    using System.Windows.Forms;

    public partial class Campaign : System.Windows.Forms.Form
    {

//-----------------------------------------------------------------
// Load files
//-----------------------------------------------------------------
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
private bool LoadUsersTest(string fileName)
{
    // Stays null if the open below throws, so the catch block must cope with a null stream.
    System.IO.FileStream fileKundeRegister = null;
    try
    {
        fileKundeRegister = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        // BinaryReader.ReadString reads a length-prefixed string, so the file passes only if its
        // first record is exactly "Users". A missing, locked or too-short file throws and returns
        // false.
        if (new System.IO.BinaryReader(fileKundeRegister).ReadString() != "Users")
        {
            fileKundeRegister.Close();
            return false;
        }

        fileKundeRegister.Close();
    }
    catch (System.Exception err)
    {
        // Closing has its own try because fileKundeRegister is still null when the FileStream
        // constructor failed.
        try
        {
            fileKundeRegister.Close();
        }
        catch (System.Exception err2)
        {
        }
        return false;
    }
    return true;
}

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
private bool LoadSettingsTest(string fileName)
{
    System.IO.FileStream fileSettings = null;
    try
    {
        fileSettings = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        // Only the first eight characters must match, so a first record longer than "Settings"
        // still passes. A record shorter than eight characters makes Substring throw, which
        // returns false.
        if (new System.IO.BinaryReader(fileSettings).ReadString().Substring(0, 8) != "Settings")
        {
            fileSettings.Close();
            return false;
        }

        fileSettings.Close();
    }
    catch (System.Exception err)
    {
        try
        {
            fileSettings.Close();
        }
        catch (System.Exception err2)
        {
        }
        return false;
    }
    return true;
}

//-----------------------------------------------------------------
// Load settings from file
//-----------------------------------------------------------------
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
private bool LoadFileSettings()
{
return true;
}

//-----------------------------------------------------------------
// Save setttings to file
//-----------------------------------------------------------------
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
private bool SaveFileSettings()
{
    System.IO.BinaryWriter writerSettings;
    // FileMode.Create truncates an existing file. mainDirectory is joined by plain concatenation,
    // so it must already end with a directory separator.
    System.IO.FileStream fileSettings = new System.IO.FileStream(mainDirectory + "Ekonomi.bin", System.IO.FileMode.Create);
    writerSettings = new System.IO.BinaryWriter(fileSettings);
    try
    {
        // Each Write stores a length-prefixed string, so a reader must read the two values back
        // with ReadString in this order.
        writerSettings.Write(useAdvancedFileSettings.ToString());
        writerSettings.Write(fileNameFileSettings);
    }
    catch (System.Exception err)
    {
        return false;
    }
    fileSettings.Close();
    return true;
}

//-----------------------------------------------------------------
// Set file extension
//
// Remarks:
// example:
// running SetFileNameExtension("Legg til.txt", "ufa", false)
// will give the result "Legg til.txt.ufa".
// 
// running SetFileNameExtension("Legg til.txt", "ufa", true)
// will give the result "Legg til.ufa"
//-----------------------------------------------------------------
private string SetFileNameExtension(string fileName, string extension, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool removeOtherExtensions)
{
	// A null or empty name gives "", and a null or empty extension returns the name unchanged.
	if (string.IsNullOrEmpty(fileName))
	  return "";
	  
	if (string.IsNullOrEmpty(extension))
	  return fileName;
	  
// Remove prefix "." is this exists.
	
	extension = extension.Replace(".", "");

// Remove extension if this exists.
	
	if (removeOtherExtensions == true)
	   {
	// Cuts at the first dot, so every extension is dropped: "archive.tar.gz" with "ufa" gives
	// "archive.ufa". A name with no dot is kept whole.
	for (int i1 = 0; i1 < fileName.Length; i1++)
	    {
	if (fileName.Substring(i1, 1) == ".")
	    {
	fileName = fileName.Substring(0, i1);
	break;
	    }
	    }
	   }
	// Any dot inside the extension argument was stripped above, so ".ufa" and "ufa" give the same
	// result.
	return fileName + "." + extension;
}



//-----------------------------------------------------------------
// Control last processed digit
//-----------------------------------------------------------------
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
private bool CheckLuhn(string strValue)
{
    int id;
    
    // Walks the digits from the right with weight 1, 2, 1, 2 and so on. Products above 9 have 9
    // taken off, and the number passes when the sum ends in 0. For example, "1230" gives 0 + 3*2 +
    // 2 + 1*2 = 10, so it returns true.
    short h = 1;
    short j = 0;
    short jj = 0;
	
    h = 1;
    // Dashes and spaces are removed, so formatted numbers such as "1234-5678" are checked as plain
    // digits. A string with no digits left sums to 0 and returns true.
    strValue = strValue.Replace("-", "");
    strValue = strValue.Replace(" ", "");
    id = strValue.Length;
	
    for (int i = id; i > 0; i--)
       {
try
{
  // Any character that is not a digit makes Convert.ToInt16 throw, and the check fails.
  jj = (short)(System.Convert.ToInt16(strValue.Substring(i - 1, 1)) * h);
}
catch (System.Exception err)
{
  return false;
}
// A weight of at most 2 keeps jj at or below 18, so taking 9 off gives the digit sum of the
// product.
if (jj > 9)
   j = (short)(j + jj - 9);
else
   j = (short)(jj + j);
h = (short)(h + 1);
if (h == 3)
   h = 1;
    }
	
    // Testing the last character of the decimal text is the same as testing j mod 10 == 0.
    if (Convert.ToString(j).EndsWith("0") == true)
       return true;
    else
       return false;
}



//-----------------------------------------------------------------
// Calculate next digit for OCR-number
//-----------------------------------------------------------------
private string GetLuhn(string strValue)
{
    int iLength;
    // The weight starts at 2, not 1, because the digit being computed will take the weight-1
    // position on the far right. For "123" the sum is 3*2 + 2 + 1*2 = 10, which gives check digit
    // "0", and CheckLuhn("1230") then passes.
    short h = 2;
    short j = 0;
    int i;
    var jj = 0;
    string strTemp;
    string strOne;

    h = 2;
    strValue = strValue.Replace("-", "");
    strValue = strValue.Replace(" ", "");
    iLength = strValue.Length;

    for (int position = 1; position <= iLength; position++)
    {
        i = position;
        try
        {
            // A character that is not a digit returns "E" instead of a digit, and callers get that
            // letter as the check digit.
            jj = Convert.ToInt16(strValue.Substring(iLength - i, 1)) * h;
        }
        catch (Exception err)
        {
            return "E";
        }

        if (jj > 9)
        {
            j = (short)(j + jj - 9);
        }
        else
        {
            j = (short)(jj + j);
        }

        h = (short)(h + 1);

        if (h == 3)
        {
            h = 1;
        }
    }

    // The check digit is 10 minus the last digit of the sum, and 10 becomes 0. For a sum of 67 the
    // digit is 3.
    strTemp = Convert.ToString(j);
    strOne = strTemp.Substring(strTemp.Length - 1, 1);
    jj = (short)(10 - Convert.ToInt16(strOne));
    if (jj == 10)
        jj = 0;
    return Convert.ToString(jj);
}


//-----------------------------------------------------------------
// Sort
//-----------------------------------------------------------------
private void SortListView(ListView listView, short indexColumn, bool ascending)
{
	string thisValue;
	string strCompareTo;
	
    // Lists with no items are left untouched.
    var i = listView.Items.Count;
	
		if (i >= 1)
		   {
	int j, k, l;
	
	// The first row's subitem count is used for every buffer row. Each buffer item gets that many
	// subitems on top of its own Text subitem.
	short s = (short)(listView.Items[0].SubItems.Count);
	bool lDouble, lDate;
	string strTemp;
	string strTest1;
	int i1 = 0;
	int wordCount = 0;


	lDouble = true;
	lDate = true;
	listView.Sorting = SortOrder.None;
	this.Cursor = Cursors.WaitCursor;
	
	// "%&" marks an empty buffer slot. Any cell still holding that text counts as free.
	strTest1 = "%&";
	ListViewItem[] itemTemp = new ListViewItem[i];

           for (int x = 0; x <= i - 1; x++)
    { 
        itemTemp[x] = new ListViewItem();
        itemTemp[x].Text = strTest1;

        for (short y = 1; y <= s; y++)
          itemTemp[x].SubItems.Add(strTest1);
    }
	
	// This is an insertion sort. Each source row j scans the buffer from the top and is placed in
	// the first slot it ranks before, or in the first empty slot. Setting k past the end leaves
	// the scan.
	for (j = 0; j <= i - 1; j++)
	    {
	for (k = 0; k <= i - 1; k++)
	    {
	if (ascending == true)
	   {
	thisValue = listView.Items[j].SubItems[indexColumn].Text;
	strCompareTo = itemTemp[k].SubItems[indexColumn].Text;
	   }
	else
	   {
	strCompareTo = listView.Items[j].SubItems[indexColumn].Text;
	thisValue = itemTemp[k].SubItems[indexColumn].Text;
	   }
	strTemp = itemTemp[k].SubItems[indexColumn].Text;
	// The decimal separator is rewritten only while numeric mode is on, and the rewritten texts
	// are what CompareStrings sees. Only the first comparison per row, k == 0, test-parses the
	// source row's value. After the third failure numeric comparison is switched off for all later
	// rows.
	if (lDouble == true)
	   {
	try
	{
	  // The other separator is converted to strDecimal so that both "1,5" and "1.5" parse as
	  // numbers. The rewritten values are the ones passed to CompareStrings.
	  if (strDecimal == ".")
	  {
	     thisValue = thisValue.Replace(",", ".");
	     strCompareTo = strCompareTo.Replace(",", ".");
	  }
	  if (strDecimal == ",")
	  {
	     thisValue = thisValue.Replace(".", ",");
	     strCompareTo = strCompareTo.Replace(".", ",");
	  }
	  if (k == 0)
	    System.Convert.ToDouble(ascending ? thisValue : strCompareTo);
	}
	catch (System.Exception err)
	{
	  i1 = i1 + 1;
	  if (i1 > 2)
	     lDouble = false;
	}
	   }
	// Date detection works the same way: it tests the source row's value once per row and is
	// switched off after its third failed parse.
	if (lDate == true && k == 0)
	   {
	DateTime dDate;

	try
	{
	dDate = System.Convert.ToDateTime(ascending ? thisValue : strCompareTo);
	}
	catch (System.Exception err)
	{
	  wordCount = wordCount + 1;
	  if (wordCount > 2)
	     lDate = false;
	}
	   }
	// In descending order the two operands are swapped, so "less than" means the source row ranks
	// after the buffer value.
	if ((CompareStrings(thisValue, strCompareTo, lDouble, lDate) < 0) && strTemp != strTest1)
	    {
	// Shifts the filled slots from k onward down one place, starting at the bottom, so the row at
	// index i - 1 is overwritten before its copy is needed. The last slot is always empty at this
	// point because only j rows have been placed.
	l = i - 1;
	if (l > k)
	   {
	do
	{
	CloneListViewItem(itemTemp[l], itemTemp[l - 1]);
	l = l - 1;
	} while (l > k);
	   }
	CloneListViewItem(itemTemp[k], listView.Items[j]);
	k = i + 1;
	    }
	else
	if ((strTemp == strTest1))
	    {
	// A free slot means every placed row ranked ahead, so the source row goes at the end of the
	// sorted part.
	CloneListViewItem(itemTemp[k], listView.Items[j]);
	k = i + 1;
	    }
	    }
	    }
	
	// The list is rebuilt from the buffer items, so the original ListViewItem objects are replaced
	// by new ones with copied texts.
	listView.Items.Clear();
	
	for (l = 0; l <= i - 1; l++)
		listView.Items.Add(itemTemp[l]);
	
	this.Cursor = Cursors.Default;

        }
}

  private void CloneListViewItem(ListViewItem item1, ListViewItem item2)
  {
      // Any exception, such as item2 having fewer subitems, ends the copy silently and leaves the
      // rest of item1 as it was.
      try
      {
      item1.Text = item2.Text;
    // Stops one short of item1's count. For the sort's buffer items, which carry one more subitem
    // than the source rows, this copies every source subitem, the Text subitem at index 0
    // included.
    for (var i = 0; i < item1.SubItems.Count-1; i++)
        item1.SubItems[i].Text = item2.SubItems[i].Text; 
      }
      catch (System.Exception err)
      {
      }
  }

//-----------------------------------------------------------------
// Compare the values of strings of dates
//-----------------------------------------------------------------

private short CompareStrings(string string1, string string2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDouble, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDate)
{
if (tryDouble == true)
{
  try
  {
   var value1 = System.Convert.ToDouble(string1);
   var value2 = System.Convert.ToDouble(string2);

    if (value1 < value2)
		return -1;
	else
		if (value1 > value2)
			return 1;
		else
			return 0;
  } 
  catch (System.Exception err)
  {
	// If a number parse fails, dates are tried next when tryDate is set, then text.
  }
}

if (tryDate == true)
{
  try
  {
  DateTime date1, date2;
  date1 = System.Convert.ToDateTime(string1);
  date2 = System.Convert.ToDateTime(string2);
   if (date1 < date2)
		return -1;
	else
		if (date1 > date2)
         return 1;
		else
         return 0;
  }
  catch (System.Exception err)
  {
  }
}


	// The fallback is a culture-aware string comparison, and only its sign matters to the callers.
	return (short)string.Compare(string1, string2);

}
//-----------------------------------------------------------------
// Compare the values of two strings and possibly compares them as double
//-----------------------------------------------------------------

private short CompareStrings(string string1, string string2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool tryDouble)
{
	return CompareStrings(string1, string2, tryDouble, false);
}


//-----------------------------------------------------------------
// Return true if one of the substrings on a semicolon list exists
//-----------------------------------------------------------------

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
private bool CheckStringForSubstrings(string strCheck, string strSubStrings)
{
// Validate entries

	if (string.IsNullOrEmpty(strSubStrings.Trim()) || (string.IsNullOrEmpty(strCheck.Trim())) )
		return false;

	// Only strCheck is trimmed, and each pattern is trimmed when it is split out below. Matching
	// is case-sensitive.
	strCheck = strCheck.Trim();
	
// Count number of words in strSubStrings and make array

    int j = 1;
	int i;
	string[] words;
	
	// Counts ";" and "|" separators, except a final character, to size the pattern array.
	// "Oslo;Ber%|%gen" gives 3 slots, and a trailing separator adds no slot.
	for (int wrdCnt = 0; wrdCnt < strSubStrings.Length-1; wrdCnt++)
	    {

           if (strSubStrings.Substring(wrdCnt, 1) == ";" || strSubStrings.Substring(wrdCnt, 1) == "|")
	      j = j + 1;

	}      
	
	words = new String[j];
	
     for (i = 0; i <= j-1; i++)
         words[i] = "";


// Split words into array
	
	short p = 0;	// Position
	short k1 = 0;	// Order
	
	// The appended ";;" makes sure the last pattern is also closed by a separator, so the loop can
	// split it out.
	strSubStrings = strSubStrings + ";;";

          for (int wrdCnt = 0; wrdCnt < strSubStrings.Length-1; wrdCnt++)
	{
	if (strSubStrings.Substring(wrdCnt, 1) == ";" || strSubStrings.Substring(wrdCnt, 1) == "|")
	    {
	words[k1] = strSubStrings.Substring(p, wrdCnt - p).Trim();
	p = (short)(wrdCnt + 1);
	k1 = (short)(k1 + 1);
	// Stops once every counted slot is filled, so the extra separators added above never overflow
	// the array.
	if (k1 == words.Length)
           break;
	    }
	}

// Search for the word in strCheck

	string strTemp;
	
        for (i = 0; i <= words.Length-1; i++)
	{
	// A lone "%" matches any non-blank strCheck.
	if (words[i] == "%")
	   return true;
	
	// Empty patterns and patterns whose text, without "%", is longer than strCheck are skipped. A
	// "%" that is only in the middle matches none of the branches below.
	if (words[i].Replace("%", "").Length > 0 && (words[i].Replace("%", "").Length <= strCheck.Length) )
	    {
	
// Return if the word is exactly right (no wildcards)

	if (!words[i].Contains("%") && (words[i] == strCheck))
	   return true;
	
// Return if the the startstring and the endstring is correct 
// Example %end%

	if (words[i].Substring(words[i].Length-1, 1) == "%" && words[i].Substring(0, 1) == "%")
	    {
	// "%gen%" becomes "gen" and matches anywhere in strCheck.
	strTemp = words[i].Substring(1, words[i].Length-2);
	if (strCheck.Contains(strTemp) || (strCheck == strTemp))
	   return true;
	    }
	else
	if (words[i].Substring(words[i].Length-1, 1) == "%")
	    {
        // "Ber%" is a prefix test, so "Bergen" matches.
        strTemp = words[i].Substring(0, words[i].Length-1);
	if (strTemp.Length <= strCheck.Length)
	    {
	if (strCheck.Substring(0, strTemp.Length) == strTemp)
	   return true;
	    }
	    }	
	else
	if (words[i].Substring(0, 1) == "%")
	    {
	// "%gen" is a suffix test that compares the last strTemp.Length characters of strCheck.
	strTemp = words[i].Substring(1, words[i].Length-1);
	if (strTemp.Length <= strCheck.Length)
	    {
	if (strCheck.Substring(strCheck.Length-strTemp.Length, strTemp.Length) == strTemp)
	   return true;
	    }
	    }

	    }
		
	}
	
	return false;
}


//-----------------------------------------------------------------
// Create OCR number
//-----------------------------------------------------------------
	private string CreateOCR(string customerNumber, string billNumber, string organisationNumber)
	{
// With OCR turned off the reference is the fixed text "0".
if (ocrUse == false)
	    {
		return "0";
	    }

	    // The parts are added in positions 1, 2 and 3 as set by the order fields. A part whose
	    // order is none of these is left out, and parts sharing a position follow in customer,
	    // bill, organisation order.
	    var ocr1 = "";
	    if (ocrCustomerNumberOrder == 1)
	    {
           ocr1 = ocr1 + customerNumber;
	    }

	    if (ocrBillNumberOrder == 1)
	    {
           ocr1 = ocr1 + billNumber;
	    }

	    if (ocrOrganisationNumberOrder == 1)
	    {
           ocr1 = ocr1 + organisationNumber;
       }

	    if (ocrCustomerNumberOrder == 2)
	    {
           ocr1 = ocr1 + customerNumber;
	    }

	    if (ocrBillNumberOrder == 2)
	    {
           ocr1 = ocr1 + billNumber;
	    }

	    if (ocrOrganisationNumberOrder == 2)
	    {
           ocr1 = ocr1 + organisationNumber;
       }

	    if (ocrCustomerNumberOrder == 3)
	    {
           ocr1 = ocr1 + customerNumber;
	    }

	    if (ocrBillNumberOrder == 3)
	    {
           ocr1 = ocr1 + billNumber;
	    }

	    if (ocrOrganisationNumberOrder == 3)
	    {
           ocr1 = ocr1 + organisationNumber;
       }
       
// Check if the length is too short
       
       if (ocr1.Length < minimumOcrNumber)
           {
            // Padding takes as many characters from fillOcrNumber as are needed and available.
            // Zeros make up any shortfall next.
            short i = (short)(minimumOcrNumber - ocr1.Length);
            if (i > fillOcrNumber.Length)
                i = (short)(fillOcrNumber.Length);
            ocr1 = ocr1 + fillOcrNumber.Substring(0, i);
           }

	    if (ocr1.Length < minimumOcrNumber)
	    {
           var i = "0000000000000000000000000000000000000000";
           ocr1 = ocr1 + i.Substring(0, minimumOcrNumber - ocr1.Length);
	    }

    // Values longer than maximumOcrNumber are cut from the right.
    short i1 = maximumOcrNumber;
	    if (ocr1.Length > i1)
	    {
           ocr1 = ocr1.Substring(0, i1);
	    }

        // The length digit is the second character of the length, so 12 gives "2" and 7 gives "7".
        // The length counted includes the check digit that is added later.
        var digit = Convert.ToString(ocr1.Length);
	    if (digit.Length > 1)
	    {
           digit = digit.Substring(1, 1);
	    }
	    // Two characters are dropped, then the length digit and the check digit are added, so the
	    // result has the same length as after padding and truncation. For example, customer "123"
	    // and bill "4567" in positions 1 and 2, with minimum 10 and fill "99", become
	    // "1234567990", then "123456790", then "1234567905".
	    ocr1 = ocr1.Substring(0, ocr1.Length - 2);
	    ocr1 = ocr1 + digit;

	    return ocr1 + GetLuhn(ocr1);
	}

//-----------------------------------------------------------------
// Remove invalid char in the path
//
// Invalid chars in filename is: \ / : * ? " < > |
//-----------------------------------------------------------------
private string RemoveInvalidPathChar(string path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool fileName)
{
// Apostrophes and asterisks are removed in every mode.
path = path.Replace("'", "");
path = path.Replace("*", "");

// Directory separators and ":" are removed only for file names, so a full path keeps its structure
// when fileName is false.
if (fileName == true) // Filename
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

//-----------------------------------------------------------------
// ValidPath checks the path entered
//-----------------------------------------------------------------
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
private bool ValidPath(string path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool createPath)
{
    string strTemp;
    string user;

    // An existing directory passes without any prompt.
    if (System.IO.Directory.Exists(path))
        return true;

    // Each message is chosen by selectedLanguage, and any value other than the four codes tested
    // falls to the last branch.
    if (createPath == true)
    {
        if (selectedLanguage == "en")
            user = "The specified directory '" + path + " does not exist. Do you want to create this directory?";
        else
            if (selectedLanguage == "no")
            user = "Den angitte mappen '" + path + "' eksisterer ikke. Ønsker du å lage denne mappen?";
        else
                if (selectedLanguage == "de")
            user = "Den angivne mappe '" + path + "' eksisterer ikke. Vil du oprette denne mappe?";
        else
                    if (selectedLanguage == "fi")
            user = "Määritettyä hakemistoa '" + path + "' ei ole olemassa. Haluatko luoda tämän hakemiston?";
        else
            user = "Den angivna katalogen '" + path + "' existerar inte. Vill du skapa denna katalog?";
        // Answering No returns false without creating anything.
        if (MessageBox.Show(this, user, GetMessageTitle(user), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            return false;

        try

        {
            System.IO.Directory.CreateDirectory(path);
            return true;
        }

        catch (System.Exception err)
        {
            if (selectedLanguage == "en")
                strTemp = "Could not create directory.";
            else
                if (selectedLanguage == "no")
                strTemp = "Kunne ikke opprette mappen.";
            else
                    if (selectedLanguage == "de")
                strTemp = "Kunne ikke oprette mappe.";
            else
                        if (selectedLanguage == "fi")
                strTemp = "Hakemistoa ei voitu luoda.";
            else
                strTemp = "Kunde inte skapa katalogen.";
            MessageBox.Show(strTemp,GetMessageTitle(strTemp), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
    }

    // Without createPath, a missing directory is reported and rejected.
    if (selectedLanguage == "en")
        user = "The path is invalid.";
    else
        if (selectedLanguage == "no")
        user = "Filbanen er ugyldig.";
    else
            if (selectedLanguage == "de")
        user = "Filstien er ugyldig.";
    else
                if (selectedLanguage == "fi")
        user = "Hakemistoa ei voitu luoda.";
    else
        user = "Sökvägen är ogiltig.";
    MessageBox.Show(user, GetMessageTitle(user), MessageBoxButtons.OK, MessageBoxIcon.Information);
    return false;
}

//-----------------------------------------------------------------
// CreatePath creates new path
//-----------------------------------------------------------------
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
private bool CreatePath(string path)
{

  // A silent version of ValidPath: it shows no dialogs and returns false on any creation error.
  if (System.IO.Directory.Exists(path))
     return true;
		try
		{
		System.IO.Directory.CreateDirectory(path);
		return true;
		}
		catch (System.Exception err)
		{
		}
	return false;
}

//-----------------------------------------------------------------
// Sort ComboBox
//-----------------------------------------------------------------
private void SortComboBox(ComboBox comboBox, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ascending)
{
    // Uses the same insertion sort as SortListView, but on the item texts. The box is refilled
    // with strings, so items that were other objects come back as their ToString text.
    short i = (short)(comboBox.Items.Count);
		if (i >= 1)
		   {
	int j, k, l;
	string thisValue;
	string strCompareTo;
	string[] strTemp;
	int i1 = 0;
	int wordCount = 0;
	bool lDouble = true;
	bool lDate = true;

	string strTest1;

	// Marks an empty slot in the strTemp buffer.
	strTest1 = "%&";

	strTemp = new String[i];

    for (i1 = 0; i1 <= i - 1; i1++)
	    {
        strTemp[i1] = strTest1;
    	}
	// i1 served as the fill index above and is reset here to count numeric parse failures.
	i1 = 0;
	
	for (j = 0; j <= i - 1; j++)
	    {
	for (k = 0; k <= i - 1; k++)
	    {
	if (ascending == true)
	   {
	thisValue = comboBox.Items[j].ToString();
	strCompareTo = strTemp[k];
	   }
	else
	   {
	strCompareTo = comboBox.Items[j].ToString();
	thisValue = strTemp[k];
	   }
	// Numeric mode mirrors SortListView: a test parse of the source value at k == 0, switched off
	// after the third failure.
	if (lDouble == true)
	   {
	try
	{
	  if (strDecimal == ".")
	  {
	     thisValue = thisValue.Replace(",", ".");
	     strCompareTo = strCompareTo.Replace(",", ".");
	  }
	  if (strDecimal == ",")
	  {
	     thisValue = thisValue.Replace(".", ",");
	     strCompareTo = strCompareTo.Replace(".", ",");
	  }
	  if (k == 0)
	    System.Convert.ToDouble(ascending ? thisValue : strCompareTo);
	}
	catch (System.Exception err)
	{
	  i1 = i1 + 1;
	  if (i1 > 2)
	     lDouble = false;
	}
	   }
	if (lDate == true)
	   {
	DateTime dDate;

	try
	{
	dDate = System.Convert.ToDateTime(thisValue);
	}
	catch (System.Exception err)
	{
	  wordCount = wordCount + 1;
	  if (wordCount > 2)
	     lDate = false;
	}
	   }
	// Uses the overload without date comparison, so the box sorts by number or by text only.
	if ((CompareStrings(thisValue, strCompareTo, lDouble) < 0) && strTemp[k] != strTest1)
	    {
	l = i - 1;
	if (l > k)
	   {
	do
	{
	strTemp[l] = strTemp[l - 1];
	l = l - 1;
	} while (l > k);
	   }
	strTemp[k] = comboBox.Items[j].ToString();
	k = i + 1;
	    }
	else
	if (strTemp[k] == strTest1)
	    {
	strTemp[k] = comboBox.Items[j].ToString();
	k = i + 1;
	    }
	    }
	    }
	
	// The box is emptied and refilled from the sorted buffer.
	comboBox.Items.Clear();
	
	for (l = 0; l <= i - 1; l++)
		comboBox.Items.Add(strTemp[l]);
				
		}
}


//-----------------------------------------------------------------
// CountWords
//-----------------------------------------------------------------

private int CountWords(string phrase, string divider)
{
// Returns the number of divider characters plus one. An empty phrase therefore gives 1, and
// "a;b;;c" gives 4. Only a one-character divider can match, since each character is compared on
// its own.
phrase = phrase.Trim();
    short k;
	 var l = phrase.Length;
	k = 0;
	int j;
	
	for (j = 0; j <= l - 1; j++)
	{
	if (phrase.Substring(j, 1) == divider)
	   k = (short)(k + 1);
	}
	
	return k + 1;
}



//-----------------------------------------------------------------
// CountWords
//-----------------------------------------------------------------
private int CountWords(string phrase)
{
	phrase = phrase.Trim();

// Unlike the divider overload, a blank phrase gives 0. Each space counts, so "a  b" gives 3.
if ((phrase == "")) return 0;

	int k;
	 var l = phrase.Length;
	k = 0; 
	int j;
	
	for (j = 0; j <= l - 1; j++)
	{
	if (phrase.Substring(j, 1) == " ")
	   k = k + 1;
	}
	
	return k + 1;

}


//-----------------------------------------------------------------
// GetWords returns an array with the words in the phrase
//-----------------------------------------------------------------
private string[] GetWords(string phrase, string divider)
{     
	phrase = phrase.Trim();  
	
    string[] array1;

    int n, j, tempP;
    string[] words;
    	
    	short count, i1;
	// The divider overload of CountWords returns at least 1, so the array always has a slot for
	// the text after the last divider.
	count = (short)CountWords(phrase, divider);

if (count == 0)
   {
	    array1 = new String[1];
	    array1[0] = "";
	    return array1;
}
	    
	    words = new String[count];
	
	for (n = 0; n <= words.Length - 1; n++)
	    words[n] = "";

	// j counts the characters since the last divider. It starts at -1 so that on reaching a
	// divider it equals the length of the word before it.
	j = -1; 
	tempP = 0;
	i1 = 0;

	// For example "a;b" yields ["a", "b"].
	for (n = 0; n <= phrase.Length - 1; n++)
	{
	j = j + 1;
	// Empty entries between adjacent dividers are kept as "" slots, which keeps the array the size
	// CountWords gave.
	if (phrase.Substring(n, 1).Contains(divider))
	    {
	if (j >= 0)
	   {
	words[i1] = phrase.Substring(tempP, j);
	words[i1] = words[i1].Trim();
	i1 = (short)(i1 + 1);
	   }
	if (i1 == CountWords(phrase, divider))
	   return words;
	tempP = n + 1;
	j = -1;
	    }
	}

	// Whatever follows the last divider fills the final slot. Like the earlier entries, it is
	// trimmed.
	if (phrase.Length > 0)
	   words[i1] = phrase.Substring(tempP, j + 1).Trim();
	
	return words;
}



//-----------------------------------------------------------------
// GetWords returns an array with the words in the phrase
//-----------------------------------------------------------------
private string[] GetWords(string phrase)
{     
	phrase = phrase.Trim();  
	
    // A blank phrase gives an empty array here, while the divider overload gives one empty entry.
    if ((phrase == ""))
    {
	    string[] array1;

	    array1 = new String[0];
	    return array1;
    }
    
    int n, j, tempP;
    string[] words;
    
    
	words = new String[CountWords(phrase)];

	j = 0; 
	tempP = 0;
	int i1 = 0;

	// Scanning starts at index 1 with j already 0, so the first character always belongs to the
	// first word.
	for (n = 1; n <= phrase.Length - 1; n++)
	{
	j = j + 1;
	if (phrase.Substring(n, 1).Contains(" "))
	    {
	// A run of spaces gives j == 0 at the second space, so no empty word is stored. "a  b" yields
	// ["a", "b"].
	if (j != 0)
	   {
	words[i1] = phrase.Substring(tempP, j);
	i1 = i1 + 1;
	   }
	if (i1 == CountWords(phrase))
	   return words;
	tempP = n + 1;
	j = -1;
	    }
	}

	words[i1] = phrase.Substring(tempP, (j + 1));
	// Shrinks the array to the words actually stored, because CountWords counted one slot per
	// space.
	Array.Resize(ref words, i1 + 1);

	return words;
}

//*******************************************************************************************************
// INTERNAL USER MANAGEMENT
//*******************************************************************************************************


//-----------------------------------------------------------------
// Convert short to Campaign.UserAccess
//-----------------------------------------------------------------
private UserAccess ConvertToUserAccess(short i)
{
	if (i == 0)
		return UserAccess.None;

	if (i == 1)
		return UserAccess.Limited;

	if (i == 2)
		return UserAccess.Full;
		
	// Values other than 0, 1 and 2 show an English error box and map to None.
	System.Windows.Forms.MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

	return UserAccess.None;
}
	


//*******************************************************************************************************
// SERVER
//*******************************************************************************************************


//-----------------------------------------------------------------
// CountServerStrings
//-----------------------------------------------------------------

private int CountServerStrings(string phrase)
{
	// Returns the number of semicolons plus one, after trimming. "a;b" gives 2.
	phrase = phrase.Trim();
	
	short k = 0;
	var l = phrase.Length;
	k = 0; 
	int j;
	
	for (j = 0; j <= l - 1; j++)
	{
	if (phrase.Substring(j, 1) == ";")
	   k = (short)(k + 1);
	}
	
	return k + 1;
}

//-----------------------------------------------------------------
// GetServerStringArray returns an array with the strings in the phrase
//-----------------------------------------------------------------
private string[] GetServerStringArray(string phrase)
{     
	phrase = phrase.Trim();
	
    if (phrase.Trim() == "")
    {
	    string[] array1;
	    array1= new String[0];
	    return array1;
    }
    
    short j;
    int k, n, tempP;
    string[] words;
    
    
	// Scanning starts at index 1, so the first character always belongs to the first entry.
	words = new String[CountServerStrings(phrase)];
	j = 0;

	tempP = 0;
	k = 0;

    for (n = 1; n <= phrase.Length - 1; n++)
	{
	j = (short)(j + 1);
	if (phrase.Substring(n, 1).Contains(";"))
	    {
	// Empty entries are kept, so "a;;b" yields ["a", "", "b"], each entry trimmed.
	if (j >= 0)
	   {
	words[k] = phrase.Substring(tempP, j);
	words[k] = words[k].Trim();
	k = k + 1;
	   }
	if (k == CountServerStrings(phrase))
	   return words;
	tempP = n + 1;
	j = -1;
	    }
	}
	
	// The text after the last semicolon fills the final slot. A trailing semicolon leaves it as
	// "".
	words[k] = phrase.Substring(tempP, (j + 1)).Trim();
	
    return words;
}
	}
}
