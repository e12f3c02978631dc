/*
 * Shared helpers for the ApplicationFiles form: keeping forms on screen and scaling their minimum
 * size, computing a modulus-11 check digit, filtering typed text down to numbers, price and VAT
 * arithmetic, growing arrays, working out agreement end dates and appending to an error log.
 * Several methods read form fields declared elsewhere. selectedLanguage picks the message text,
 * autoScaleRatioX and autoScaleRatioY drive the size scaling, binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad control the log writes, and colorChangedText marks edited controls. The
 * short overloads pass fixed defaults to the full versions. GetInformationIpAddress reports a
 * failed host-name lookup through SaveErrorLogEntry.
 */
namespace Ekonomi {
  using System;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;
  using System.Drawing;

  public partial class ApplicationFiles : Form {

    /// <summary>
    /// Moves and resizes a form so it sits inside the screens' working areas, then widens its
    /// MinimumSize by the form's auto-scale ratios. The order matters: a form off the desktop is
    /// first moved to (3,3), then its right and bottom edges are pulled in, then it is shrunk to
    /// fit, and only then is MinimumSize scaled. If the user answers No to the question, the method
    /// returns at once and none of the later steps run.
    /// </summary>
    private void CheckFormValues(Form form, double ratioX, double ratioY) {

      // Only the primary screen's working-area height is used for the height limit, and 700 stays
      // as the limit when no screen reports itself as primary.
      bool boolPrimaryScreen = true;

      int intTotalScreenWidth   = 0;
      int intTotalScreenHeight  = 700;

      // The widths of all screens' working areas are added together, as if the screens were placed
      // side by side. For example, two screens 1920 pixels wide give a limit of 3840.
      foreach (var screen in System.Windows.Forms.Screen.AllScreens) {
        if (screen.Primary == boolPrimaryScreen) {
          intTotalScreenHeight = screen.WorkingArea.Height;
        }
        intTotalScreenWidth = screen.WorkingArea.Width + intTotalScreenWidth;
      }

      // The 3-pixel margin matches the (3,3) position used below, so a form at exactly that spot
      // is never reported as off the desktop.
      if (intTotalScreenWidth < form.Location.X + 3 || intTotalScreenHeight < form.Location.Y + 3){
        string strQuestion;
        
        if (selectedLanguage == "en") {
          strQuestion = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
        }
        else if (selectedLanguage == "no") {
          strQuestion = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
        }
        else if(selectedLanguage == "de") {
          strQuestion = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
        }
        else if (selectedLanguage == "fi") {
          strQuestion = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
        }
        else {
          strQuestion = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
        }

        // The dialog title comes from GetMessageTitle, which is given the question text.
        if (MessageBox.Show(this, strQuestion, GetMessageTitle(strQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
          return;
        }
        form.Location = new Point(3, 3);
      }

      // A form that sticks out past the right edge is moved left until it fits, but never to an X
      // below 3. If the form is wider than the total width, it stays at X = 3 and is shrunk
      // further down.
      if (form.Width + form.Location.X > intTotalScreenWidth) {
        int intX = intTotalScreenWidth - form.Width;
        form.Location = new Point(intX >= 3 ? intX : 3, form.Location.Y);
      }
      if (form.Height + form.Location.Y > intTotalScreenHeight) {
        int intY = intTotalScreenHeight - form.Height;
        form.Location = new Point(form.Location.X, intY >= 3 ? intY : 3);
      }

      // A position left of or above the virtual screen's origin is reset to 3 on that axis.
      if (form.Location.X < SystemInformation.VirtualScreen.Left) { form.Location = new Point(3, form.Location.Y); }
      if (form.Location.Y < SystemInformation.VirtualScreen.Top) { form.Location = new Point(form.Location.X, 3); }

      // The form is shrunk to the limit minus 6, which leaves 3 pixels on each side, but never
      // below its MinimumSize. So a large MinimumSize can still leave the form larger than the
      // screen.
      if (form.Width > intTotalScreenWidth) {
        int intWidth = intTotalScreenWidth - 6;
        if (intWidth < form.MinimumSize.Width) {
          intWidth = form.MinimumSize.Width;
        }
        // This sets the size of the form passed in.
        form.Size = new Size(new Point(intWidth, form.Height));
      }
      if (form.Height > intTotalScreenHeight) {
        int intHeight = intTotalScreenHeight - 6;
        if (intHeight < form.MinimumSize.Height) {
          intHeight = form.MinimumSize.Height;
        }
        form.Size = new Size(new Point(form.Width, intHeight));
      }

      // Scaling only happens when at least one auto-scale ratio is above 1. A form whose minimum
      // and maximum sizes are equal on both axes has a fixed size and is left alone.
      if (this.autoScaleRatioX > 1 || this.autoScaleRatioY > 1) {
        if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height) {
          return;
        }

        // ratioX and ratioY set how much of the extra auto-scale is applied. With autoScaleRatioX
        // 1.5 and ratioX 0.25, the factor is 0.5 × 0.25 + 1 = 1.125, so a minimum width of 400
        // becomes 450.
        double doublePosX = (this.autoScaleRatioX - 1) * ratioX + 1;
        double doublePosY = (this.autoScaleRatioY - 1) * ratioY + 1;

        int intWidth = form.MinimumSize.Width;
        int intHeight = form.MinimumSize.Height;

        if(form.MinimumSize.Width != form.MaximumSize.Width) {
          intWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * doublePosX);
          // The scaled value is capped at MaximumSize only when a maximum is set. A maximum of 0
          // means no limit, so the scaled value is kept.
          if(intWidth > form.MaximumSize.Width) {
            if (form.MaximumSize.Width > 0) {
              intWidth = form.MaximumSize.Width;
            }
          }
        }
        if (form.MinimumSize.Height != form.MaximumSize.Height) {
          intHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * doublePosY);
          if (intHeight > form.MaximumSize.Height) {
            if (form.MaximumSize.Height > 0) {
              intHeight = form.MaximumSize.Height;
            }
          }
        }

        // Only MinimumSize changes here. If the current Size is smaller than the new minimum,
        // WinForms enlarges the form to match.
        form.MinimumSize = new Size(intWidth, intHeight);
      }
    }
    /// <summary>
    /// Applies a quarter of the extra horizontal scale and half of the extra vertical scale.
    /// </summary>
    private void CheckFormValues(Form form) {
      CheckFormValues(form, 0.25, 0.5);
    }

    /// <summary>
    /// Returns a modulus-11 check digit for the digits in number, as "0" to "9", or charX when the
    /// result would be 10. Both inputs are first passed through OnlyKeepNumbersInString. An empty
    /// number gives "".
    /// </summary>
    private string GetMod11(string number, string multipliers, string charX) {

      multipliers = OnlyKeepNumbersInString(multipliers);
      number = OnlyKeepNumbersInString(number);
      if (string.IsNullOrEmpty(number) == true) { return ""; }


      // Doubles the multiplier string until it is at least as long as the number, so Substring(i,
      // 1) below never runs past its end.
      if (multipliers.Length > 0) {
        for (int i = 0; multipliers.Length < number.Length; i++) {
          multipliers = multipliers + multipliers;
        }
      }

      int[] intNumbers = new int[number.Length];
      for (int i = 0; i < intNumbers.Length; i++) {
        intNumbers[i] = 0;
      }

      // The digits are stored in reverse, so intNumbers[0] is the rightmost digit and the weights
      // are applied from the right.
      for (short i = 0; i < number.Length; i += 1) {
        intNumbers[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
      }

      // Without multipliers, the weights repeat 2, 3, 4, 5, 6, 7, 2, ... starting from the
      // rightmost digit. For "12345": 5×2 + 4×3 + 3×4 + 2×5 + 1×6 = 50.
      short shortMulti = 2;
      int intSum = 0;

      if(multipliers == "") {
        for (short i = 0; i < intNumbers.Length; i += 1) {
          intSum = intNumbers[i] * shortMulti + intSum;
          shortMulti += 1;
          shortMulti = (shortMulti <= 7) ? shortMulti : (short)2;
        }
      }
      else {
        // With multipliers, the i-th multiplier counted from the left is paired with the i-th
        // digit counted from the right.
        for (short i = 0; i < intNumbers.Length; i += 1) {
          intSum = Convert.ToInt32(multipliers.Substring(i, 1)) * intNumbers[i] + intSum;
        }
      }


      // doubleSum1 is the fractional part of sum/11, which equals remainder/11. For a sum of 50:
      // 50/11 = 4.5454..., and minus 4 this gives 0.4545..., which is a remainder of 5.
      double doubleSum2 = Convert.ToDouble(intSum) / 11;
      double doubleSum1 = doubleSum2 - Convert.ToDouble(intSum / 11);

      // A remainder of 0 gives check digit 0. The tolerance absorbs floating-point error in the
      // division.
      if (doubleSum1 < 0.001 && doubleSum1 > -0.001)
        return "0";

      // The check digit is 11 minus the remainder. For a sum of 50 this is 11 − 5 = 6.
      // Convert.ToInt16 rounds to the nearest whole number, so small floating-point error is
      // removed.
      doubleSum1 = 11 - (doubleSum1 * 11);

      // A remainder of 1 gives 10, which cannot be written as one digit, so charX is returned
      // instead.
      if (Convert.ToInt16(doubleSum1) == 10) {
        return charX;
      }
      else {
        return Convert.ToInt16(doubleSum1).ToString();
      }

    }

    private string GetMod11(string number, string multipliers) {
      return GetMod11(number, multipliers, "X");
    }
    /// <summary>
    /// Uses the repeating weights 2 to 7 and "X" for a check value of 10.
    /// </summary>
    private string GetMod11(string number) {
      return GetMod11(number, "", "X");
    }

    private string GetIntFromString(string @string, bool allowNegative) {
      return GetIntFromString(@string, allowNegative, 0);
    }

    private string GetIntFromString(string @string) {
      return GetIntFromString(@string, false, 0);
    }

    /// <summary>
    /// Keeps only the digits of the trimmed input, plus a minus sign when it is the first character
    /// and negatives are allowed. When a limit is set, the result is also parsed and clamped to the
    /// range [min, max].
    /// </summary>
    private string GetIntFromString(string @string, bool allowNegative, long max, long min) {

      // When a limit is set, the sign of min decides whether a leading minus is kept; without a
      // limit the allowNegative argument is used.
      if (min < 0) {
        allowNegative = true;
      }
      else if (max > 0) {
        allowNegative = false;
      }

      // Because the input is trimmed first, a minus sign after leading spaces still counts as the
      // first character.
      @string = @string.Trim();
      string strString = "";
      string strText;
      short i;

      for (i = 0; i < @string.Length; i += 1) {
        strText = @string.Substring(i, 1);
        // && binds tighter than ||, so the position and allowNegative checks apply only to the
        // minus sign, not to the digits. For example, "ab-12x3" with negatives not allowed gives
        // "123".
        if (strText == "0" || strText == "1" || strText == "2" || strText == "3" || strText == "4" || strText == "5" || strText == "6" || strText == "7" || strText == "8" || strText == "9" || strText == "-" && allowNegative == true && i == 0) {
          strString = strString + strText;
        }

      }
      // Without a limit, the filtered text is returned as it is, and it may be "". With a limit,
      // text that cannot be parsed, such as "" or a lone "-", becomes 0 before clamping, so the
      // result is never empty.
      if (max > 0 || min < 0) {
        long longValue = 0;
        try {
          longValue = System.Convert.ToInt64(strString); }
        catch (Exception) { }

        // For example, "250" with max 100 gives "100", and "-40" with min -10 gives "-10".
        if (longValue > max) { longValue = max; }
        else if(longValue < min) { longValue = min; }

        strString = longValue.ToString();
      }
      return strString;
    }

    private string GetIntFromString(string @string, bool allowNegative, long max) {
      if (allowNegative == true) {
        // When negatives are allowed, the range is made symmetric, from -max to max. With max 0
        // this also gives min 0, so no limit is applied and the plain filtered text is returned.
        return GetIntFromString(@string, true, max, (max * -1));
      }
      else {
        return GetIntFromString(@string, allowNegative, max, 0);
      }
    }

    private string GetDoubleFromString(string @string, bool allowNegative) {
      return GetDoubleFromString(@string, allowNegative, 0);
    }

    private string GetDoubleFromString(string @string) {
      return GetDoubleFromString(@string, false);
    }

    /// <summary>
    /// Keeps digits, a leading minus sign when allowed, and the first ',' or '.' only; any later
    /// separators are dropped. With a non-zero max, the text is also parsed and clamped, and the
    /// result is formatted back with the current culture.
    /// </summary>
    private string GetDoubleFromString(string @string, bool allowNegative, double max) {

      @string = @string.Trim();
      string strString;
      string strCopy = "";
      double doubleValue;
      short strLen;
      double minValue;
      string strPlusDecimal;

      bool boolDecimalsAdded = false;

      for (strLen = 0; strLen < @string.Length; strLen += 1) {
        strString = @string.Substring(strLen, 1);
        if (strString == "0" || strString == "1" || strString == "2" || strString == "3" || strString == "4" || strString == "5" || strString == "6" || strString == "7" || strString == "8" || strString == "9" || strString == "-" && allowNegative == true && strLen == 0) {
          strCopy = strCopy + strString;
        }
        else if ((strString == "," || strString == ".") && boolDecimalsAdded == false) {
          strCopy = strCopy + strString;
          boolDecimalsAdded = true;
        }
      }

      // With max 0, no parsing happens, so the result keeps whichever separator the user typed.
      if(max != 0) {
        // Formatting 12.34 shows whether the current culture writes decimals with a comma or a
        // period, so the kept separator can be changed to that one before parsing. For example,
        // "1.234,5" keeps "1.2345"; under a comma culture it becomes "1,2345" and parses as
        // 1.2345.
        double test = 12.34;
        strPlusDecimal = test.ToString();
        if (strPlusDecimal.Contains(",")) {
          strCopy = strCopy.Replace(".", ",");
        }
        else if (strPlusDecimal.Contains(".")) {
          strCopy = strCopy.Replace(",", ".");
        }

        doubleValue = 0;
        try {
          doubleValue = System.Convert.ToDouble(strCopy);
        } catch (Exception) { }
        // Values above max become max. When negatives are allowed, values below -max become -max;
        // otherwise any negative value becomes 0.
        if (doubleValue > max) { doubleValue = max; }
        if (allowNegative == true) {
          minValue = max * -1;
          if (doubleValue < minValue) { doubleValue = minValue; }
        }
        else if(allowNegative == false && doubleValue < 0) {
          doubleValue = 0;
        }
        strCopy = doubleValue.ToString();
      }
      
      return strCopy;
    }

    /// <summary>
    /// For up to 11 characters, returns true only when the whole string parses as an Int64 greater
    /// than 0, so "0", "" and non-numeric text give false. Longer strings are checked in
    /// 10-character blocks instead, and there only parsing matters, not the sign.
    /// </summary>
    private bool CheckIntString(string @string) {
      short shortCount;
      bool boolValidInt64;
      string strValue;
      short shortValues;

      if (@string.Length > 11) {
        // The block count is Length/10 + 1. For a 25-character string this is 3 blocks, covering
        // 30 characters.
        shortValues = (short)((@string.Length / 10) + 1);

        // The zero padding makes sure the last block's Substring does not run past the end of the
        // string.
        @string = @string + "000000000000000000000";

        for (shortCount = 0; shortCount < shortValues; shortCount += 1) {
          strValue = @string.Substring(shortCount * 10, 10);
          try {
            System.Convert.ToInt64(strValue);
          }
          catch (Exception) {
            return false;
          }
        }
        return true;

      }
      else {
        try {
          if (System.Convert.ToInt64(@string) > 0) { boolValidInt64 = true; } else { boolValidInt64 = false; }
        }
        catch (Exception) {
          return false;
        }
      }
      return boolValidInt64;
    }

    /// <summary>
    /// Removes every selected item, then selects the item now at the lowest removed index, or the
    /// last item if that index is past the end, and gives the list focus. Nothing is selected if
    /// the list ends up empty.
    /// </summary>
    private void RemoveSelectedItems(ListView listView) {

      int selected_index;
      int lowest_index = listView.Items.Count - 1;

      // The loop runs from the end so that removing an item does not shift the indices still to be
      // visited.
      for (selected_index = listView.Items.Count - 1; selected_index > -1; selected_index--) {
        if (listView.Items[selected_index].Selected == true) {
          // For example, with five items and items 1 and 3 selected, both are removed and
          // lowest_index is 1, so the former item 2 ends up selected. If no item was selected,
          // lowest_index stays at Count−1 and the last item gets selected.
          lowest_index = (selected_index >= lowest_index) ? lowest_index : selected_index;
          listView.Items.RemoveAt(selected_index);
        }
      }
      if (listView.Items.Count >= 1) {
        if (listView.Items.Count - 1 < lowest_index) {
          listView.Items[listView.Items.Count - 1].Selected = true;
        }
        else {
          listView.Items[lowest_index].Selected = true;
        }
        listView.Select();
      }
    }

    /// <summary>
    /// Builds a text of the platform name and version numbers, then appends a Windows release label
    /// when the major and minor numbers match a known pair. Some labels also require a specific
    /// build. Any platform not listed gets the name "WinCE".
    /// </summary>
    private string GetInformationOsVersion() {

      string strName;

      short shortMajor;
      short shortMinor;
      short shortBuild;
      int shortRevision;


      System.OperatingSystem oppSystem = Environment.OSVersion;

      PlatformID platform = oppSystem.Platform;
      if (platform == PlatformID.Win32NT) {
        strName = "Win32NT";
      }
      else if (platform == PlatformID.Win32S) {
        strName = "Win32S";
      }      
      else if (platform == PlatformID.Win32Windows) {
        strName = "Win32Windows";
      }
      else {
        strName = "WinCE";
      }
      
      Version versionObject = oppSystem.Version;
      if (versionObject != null) {
        shortBuild = (short)versionObject.Build;
        shortMajor = (short)versionObject.Major;
        shortMinor = (short)versionObject.Minor;
        // The revision comes from the operating system version and is kept as int.
        shortRevision = versionObject.Revision;

        // The numbers are joined in the order Major.Minor.Revision.Build, with revision placed
        // before build.
        strName = strName + " " + shortMajor.ToString() + "." + shortMinor.ToString() + "." + shortRevision.ToString() + "." + shortBuild.ToString();
        if(shortMajor == 4) {
          if (shortMinor == 1) {
            strName = strName + " (WinNT)";
          }
          else if (shortMinor == 10) {
            strName = strName + " (Windows 98)";
          }
          else if (shortMinor == 90) {
            strName = strName + " (Windows Me)";
          }
        }
        else if(shortMajor == 5) {
          if (shortMinor == 0) {
            strName = strName + " (Windows 2000)";
          }
          else if (shortMinor == 1) {
            if (shortBuild == 2600) {
              strName = strName + " (Windows XP)";
            }
          }
          else if (shortMinor == 2) {
            if (shortBuild == 3790) {
              strName = strName + " (Windows XP 64-bit)";
            }
          }
        }
        else if(shortMajor == 6) {
          if (shortMinor == 0) {
            if(shortBuild == 6000) {
              strName = strName + " (Vista / Win2008Server)";
            }
          }
          else if (shortMinor == 1) {
            // Here the Windows 7 test, like the other branches, tests the build number.
            if (shortBuild >= 7600) {
              strName = strName + " (Windows 7 / Win2008Server R2)";
            }
          }
          else if (shortMinor == 2) {
            strName = strName + " (Windows 8 / Win2012Server)";
          }
          else if (shortMinor == 3) {
            strName = strName + " (Windows 8.1 / Win2012Server R2)";
          }
        }
        else if(shortMajor == 10) {
          strName = strName + " (Windows 10)";
        }
      }

      return strName;
    }

    /// <summary>
    /// Returns the first address of the local host whose text has four dot-separated parts, each
    /// shorter than four characters and below 1000, or "" if none is found. A failed host-name
    /// lookup is written to the error log and also gives "".
    /// </summary>
    private string GetInformationIpAddress() {

      string strIP = "";
      string[] strWords;
      short shortCount;
      string strValue;
      string strCopy;
      string strReturn;
      string strHostName;

      try {
        strHostName = System.Net.Dns.GetHostName();
      }
      catch (Exception exc) {
        DateTime time = DateTime.Now;
        SaveErrorLogEntry(time, "Exception on System::Net::Dns::GetHostName()", exc.Message);
        strReturn = "";
        return strReturn;
      }
      
      // Only GetHostName is wrapped in a try block, so an exception from GetHostEntry reaches the
      // caller.
      System.Net.IPHostEntry iPHost = System.Net.Dns.GetHostEntry(strHostName);
      for (shortCount = 0; shortCount < iPHost.AddressList.Length; shortCount += 1) {
        strValue = iPHost.AddressList[shortCount].ToString();

        // Finding this address ends the search with "", even if later entries in the list would
        // have qualified.
        if (strValue == "127.0.0.1") {
          strReturn = "";
          return strReturn;
        }

        strCopy = strValue.Replace(".", " ");

        // The dots are replaced with spaces so that CountWords and GetWords can split the address
        // into its parts.
        if (CountWords(strCopy) == 4) {
          strWords = new string[4];
          strWords = GetWords(strCopy);
          if (strWords[0].Length < 4 && strWords[1].Length < 4 && strWords[2].Length < 4 && strWords[3].Length < 4) {
            try {
              // Convert.ToInt16 throws on text that is not a number, and the empty catch then
              // moves on to the next address.
              if (System.Convert.ToInt16(strWords[0]) < 1000 && System.Convert.ToInt16(strWords[1]) < 1000 && System.Convert.ToInt16(strWords[2]) < 1000 && System.Convert.ToInt16(strWords[3]) < 1000) {
                strIP = strValue;
                strReturn = strIP;
                return strReturn;
              }
            }
            catch (Exception) { }
          }
        }
      }
      strReturn = "";

      return strReturn;
    }

    /// <summary>
    /// Replaces apostrophes and curly braces with other characters and cuts the text to maxLength.
    /// A null input gives "".
    /// </summary>
    private string ProperSqlString(string text, int maxLength) {

      if (text == null) {
        return "";
      }
      else {
        text = text.Replace("'", "´"); // Apostrof
        text = text.Replace("'", "´"); // Winword

        text = text.Replace("{", "("); // MySql
        text = text.Replace("}", ")"); // MySql

        if (text.Length > maxLength) {
          text = text.Substring(0, maxLength);
        }

        return text;
      }
    }

    /// <summary>
    /// The very large maximum means the text is, in practice, never shortened.
    /// </summary>
    private string ProperSqlString(string text) {
      return ProperSqlString(text, 999999999);
    }

    /// <summary>
    /// Returns the price for one billing period of an agreement, rounded to two decimals. If
    /// billIntervallDays is below 1, billIntervall is treated as a number of months out of 12;
    /// otherwise billIntervallDays is treated as days out of 366.
    /// </summary>
    private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
      // The discount is given as a percentage and turned into a factor. For example, 10 becomes
      // 0.9.
      discount = (100 - discount) / 100;

      double dblValue;
      if (billIntervallDays < 1) {
        dblValue = (amount * billIntervall * price * discount) / 12;
      }
      else {
        dblValue = (amount * billIntervallDays * price * discount) / 366;
      }
      // Rounding to cents is done by multiplying by 100, rounding with Convert.ToInt64 (nearest
      // whole number, with ties going to the even number), and dividing by 100. For example, price
      // 1200, amount 1, no discount and 3 months gives 300.
      return (Convert.ToDouble(Convert.ToInt64(dblValue * 100)) / 100);
    }

    /// <summary>
    /// Not rounded. For example, 100 at 25 percent VAT gives 125.
    /// </summary>
    private double CalculatePriceInclVat(double price, double vat) {
      return ((vat + 100) * price / 100);
    }

    /// <summary>
    /// The reverse of CalculatePriceInclVat, also not rounded. For example, 125 at 25 percent gives
    /// 100.
    /// </summary>
    private double CalculatePriceExclVat(double priceIncl, double vat) {
      return (100 / (vat + 100) * priceIncl);
    }

    /// <summary>
    /// Returns the VAT amount rounded to two decimals. For example, 19.99 at 25 percent gives
    /// 4.9975, which rounds to 5.
    /// </summary>
    private double CalculateVat(double price, double vat) {
      return (Convert.ToDouble(Convert.ToInt64((price * vat / 100) * 100)) / 100);
    }

    /// <summary>
    /// For example, price 19.99, amount 3 and 10 percent discount gives 53.973, which rounds to
    /// 53.97.
    /// </summary>
    private double CalculateServicePrice(double price, double amount, double discount) {
      return (Convert.ToDouble(Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100);
    }

    /// <summary>
    /// Returns a new array that is longer by increase, with the old items copied into the first
    /// slots and "" in the added ones. The same pattern is used by the other Increase methods
    /// below, each filling its new slots with its own default. increase must not be negative, or
    /// the copy loop runs past the end of the shorter new array.
    /// </summary>
    private string[] IncreaseStringArray(string[] oldArray, int increase) {

      int intCount;
      int intSize = oldArray.Length;

      string[] newArray = new string[intSize + increase];

      for (intCount = 0; intCount < intSize; intCount++) {
        newArray[intCount] = oldArray[intCount];
      }
      for (intCount = oldArray.Length; intCount < newArray.Length; intCount++) {
        newArray[intCount] = "";
      }

      return newArray;
    }

    private int[] IncreaseInt32Array(int[] oldArray, int increase) {

      int intCount;
      int intSize = oldArray.Length;
      int[] newArray = new int[intSize + increase];

      for (intCount = 0; intCount < intSize; intCount++) {
        newArray[intCount] = oldArray[intCount];
      }
      for (intCount = oldArray.Length; intCount < newArray.Length; intCount++) {
        newArray[intCount] = 0;
      }
      return newArray;
    }


    private short[] IncreaseInt16Array(short[] oldArray, int increase) {

      int intCount;
      int intSize = oldArray.Length;
      short[] newArray = new short[intSize + increase];

      for (intCount = 0; intCount < intSize; intCount++) {
        newArray[intCount] = oldArray[intCount];
      }
      for (intCount = oldArray.Length; intCount < newArray.Length; intCount++) {
        newArray[intCount] = 0;
      }
      return newArray;
    }

    private long[] IncreaseInt64Array(long[] oldArray, int increase) {

      int intCount;
      int intSize = oldArray.Length;
      long[] newArray = new long[intSize + increase];

      for (intCount = 0; intCount < intSize; intCount++) {
        newArray[intCount] = oldArray[intCount];
      }
      for (intCount = oldArray.Length; intCount < newArray.Length; intCount++) {
        newArray[intCount] = 0;
      }
      return newArray;
    }

    private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {

      int intCount;
      int intSize = oldArray.Length;
      bool[] newArray = new bool[intSize + increase];

      for (intCount = 0; intCount < intSize; intCount++) {
        newArray[intCount] = oldArray[intCount];
      }
      for (intCount = oldArray.Length; intCount < newArray.Length; intCount++) {
        newArray[intCount] = false;
      }
      return newArray;
    }

    private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) {

      int intCount;
      int intSize = oldArray.Length;
      DateTime[] newArray = new DateTime[intSize + increase];

      for (intCount = 0; intCount < intSize; intCount++) {
        newArray[intCount] = oldArray[intCount];
      }
      for (intCount = oldArray.Length; intCount < newArray.Length; intCount++) {
        // The added slots are filled with the current time rather than a fixed default. Each slot
        // reads the clock separately.
        newArray[intCount] = DateTime.Now;
      }
      return newArray;
    }

    private double[] IncreaseDoubleArray(double[] oldArray, int increase) {

      int intCount;
      int intSize = oldArray.Length;
      double[] newArray = new double[intSize + increase];

      for (intCount = 0; intCount < intSize; intCount++) {
        newArray[intCount] = oldArray[intCount];
      }
      for (intCount = oldArray.Length; intCount < newArray.Length; intCount++) {
        newArray[intCount] = 0;
      }
      return newArray;
    }

    /// <summary>
    /// Returns the date on which an agreement's period ends. An agreement that is not canceled gets
    /// a date 100 periods after its start. A canceled agreement ends at the first period end that
    /// is on or after the cancellation date plus the notice time in months.
    /// </summary>
    private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime) {

      if(canceled == false) {
        // No limit to this value

        return agreementStart.AddMonths(length * 100);
      }
      else {
        DateTime result = agreementStart.AddMonths(length);
        DateTime cancelTimeMax = cancelDate.AddMonths(cancelTime);

        // The result moves forward one whole period at a time, always counted from the start date,
        // until it reaches the notice limit. For example, with 12-month periods and a notice limit
        // 14 months after the start, the end moves from 12 to 24 months. The loop is limited to
        // 999 steps.
        for (short shortCount = 0; shortCount < 999; shortCount += 1) {
          if(cancelTimeMax > result) {
            result = agreementStart.AddMonths(length * (shortCount + 2));
          }
        }
        return result;
      }
    }

    /// <summary>
    /// Shows the no-permission message in the language given by selectedLanguage. Any other
    /// language code gets the last text. The title comes from strStandard_Message.
    /// </summary>
    private void NoUserAccessMessage() {

      string strText;

      if (selectedLanguage == "en") {
        strText = "The user has no permission.";
      }
      else if (selectedLanguage == "no") {
        strText = "Brukeren mangler tillatelse.";
      }
      else if (selectedLanguage == "de") {
        strText = "Brugeren mangler tilladelse.";
      }
      else if (selectedLanguage == "fi") {
        strText = "Käyttäjälle puuttuu lupa.";
      }
      else {
        strText = "Användaren saknar behörighet.";
      }

      MessageBox.Show(strText, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Reduces an internet or e-mail address to its longer name parts, joined with spaces. Text
    /// with no dot, nothing before the first '@', or no part that qualifies is returned unchanged.
    /// </summary>
    private string GetStringFromInternetAddress(string address) {

      string strOriginal = address;

      short shortCount;
      string strReturn;

      if (!address.Contains(".")) {
        return address;
      }

      // Dots are turned into spaces first, so that GetWords can split the text into its parts.
      address = address.Replace(".", " ");
      // Cutting at the first '@' keeps only the part before it. For an e-mail address, this is the
      // part before the domain.
      for (shortCount = 0; shortCount < address.Length; shortCount += 1) {
        if(address.Substring(shortCount, 1) == "@") {
          address = address.Substring(0, shortCount);
          break;
        }
      }

      if (string.IsNullOrEmpty(address.Trim())) {
        return strOriginal;
      }

      string[] strWords = GetWords(address, " ");

      strReturn = "";
      for (shortCount = 0; shortCount < strWords.Length; shortCount += 1) {
        // A part is kept only if it has more than four characters and contains no ':', '/' or ','.
        // For example, "abc.defghij.klmno" gives "defghij klmno".
        if(strWords[shortCount].Length > 4) {
          if (strWords[shortCount].Contains(":") == false) {
            if (strWords[shortCount].Contains("/") == false) {
              if (strWords[shortCount].Contains(",") == false) {
                if (strReturn != "") {
                  strReturn = strReturn + " ";
                }
                strReturn = strReturn + strWords[shortCount];
              }
            }
          }
        }
      }
      if(strReturn == "") {
        return strOriginal;
      }
      return strReturn;
    }

    /// <summary>
    /// Appends a record of three strings (the time, the internal error text and the exception text)
    /// to ErrorLog.bin in binDirectory. It tries up to maxSaveAttempts times, waiting
    /// timeBetweenSaveLoad between failed tries. Returns true on the first success and false once
    /// all tries have failed.
    /// </summary>
    private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError) {

      FileStream fileStream = null;
      int counter = 0;

      while (counter < maxSaveAttempts) {
        try {
          fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
          BinaryWriter binaryWriter = new BinaryWriter(fileStream);

          // BinaryWriter writes each string with a length prefix, so a reader must read the three
          // strings back in this same order. The time text is formatted with the current culture.
          binaryWriter.Write(dateTime.ToString());
          binaryWriter.Write(internalError);
          binaryWriter.Write(exceptionError);

          fileStream.Close();

          return true;
        }
        catch (Exception) {
          // If the stream was never opened, Close on null throws, and the inner catch absorbs
          // this.
          try { fileStream.Close(); }
          catch (Exception) { }

          System.Threading.Thread.Sleep(timeBetweenSaveLoad);
        }

        counter += 1;
      }

      try { fileStream.Close(); }
      catch (Exception) { }

      return false;
    }

    /// <summary>
    /// Shows the wait cursor. ProcessStop puts back the default cursor and is meant to be called
    /// after it.
    /// </summary>
    public void ProcessStart () {
      Cursor = Cursors.WaitCursor;
    }
    public void ProcessStop () {
      Cursor = Cursors.Default;
    }

    /// <summary>
    /// Returns the round-off amount: the price including VAT as converted by ConvertToPrice, minus
    /// the converted VAT and the converted price excluding VAT. The result is pushed 0.00001
    /// further from zero, and a result of exactly zero is left unchanged.
    /// </summary>
    private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {
      
      bool boolDecimal = true;

      string decimalSymbol = "";
      double dblRoundOff;
      
      // Formatting 1.2 shows which decimal symbol the current culture uses, so the text from
      // ConvertToPrice can be changed to that symbol before parsing.
      string strTest = System.Convert.ToString(1.2); // Added to help with convertion between languages
      if(strTest.Contains(",") == boolDecimal) {
        decimalSymbol = ",";
      }
      if(strTest.Contains(".") == boolDecimal) {
        decimalSymbol = ".";
      }

      dblVat      = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol));
      dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol));
      dblRoundOff  = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSymbol).Replace(".", decimalSymbol)) -
        dblVat - dblPriceExcl;

      if (dblRoundOff > 0) {
        dblRoundOff = dblRoundOff + 0.00001;
      }
      else if (dblRoundOff < 0) {
        dblRoundOff = dblRoundOff - 0.00001;
      }

      return dblRoundOff;
    }

    /// <summary>
    /// Returns false as soon as any byte of the ASCII-encoded text is outside the allowed set, and
    /// true otherwise, including for an empty string. The '@' byte is allowed only when email is
    /// true.
    /// </summary>
    private bool CheckValidInternetCharacters(string @string, bool email) {

      byte[] bytes = Encoding.ASCII.GetBytes(@string);

      for (int intCount = 0; intCount < bytes.Length; intCount += 1) {
        byte bytValue = bytes[intCount];
        if (
          bytValue == 46 ||                                   // .
          (bytValue > 64 && bytValue < 91) ||                 // A - Z
          (bytValue > 96 && bytValue < 123) ||                // a - z
          (bytValue > 47 && bytValue < 58) ||                 // 0 - 9
          bytValue == 33 ||                                   // !
          (bytValue > 34 && bytValue < 40) ||                 // # $ % & '
          bytValue == 42 ||                                   // *
          bytValue == 43 ||                                   // +
          bytValue == 45 ||                                   // -
          bytValue == 47 ||                                   // /
          bytValue == 61 ||                                   // =
          bytValue == 63 ||                                   // ?
          (bytValue == 64 && email == true) ||                // @      
          (bytValue > 93 && bytValue < 97) ||                 // ^ _ `
          (bytValue > 96 && bytValue < 123) ||                // Char a - z (again)
          (bytValue > 122 && bytValue < 127) ||               // { | } ~
          bytValue == 140 ||                                  // Œ
          bytValue == 142 ||                                  // Ž
          bytValue == 156 ||                                  // œ
          bytValue == 158 ||                                  // ž
          bytValue == 159 ||                                  // Ÿ
          bytValue > 191) {                                   // Öläsä
          // Ok
        }
        else {
          return false;
        }

      }
      return true;
    }



    /// <summary>
    /// Checks with '@' allowed.
    /// </summary>
    private bool CheckValidInternetCharacters(string @string) {
      return CheckValidInternetCharacters(@string, true);
    }

    /// <summary>
    /// Sets the step size by the current value: 1 below 20, 10 below 200, 100 below 2000, 1000
    /// below 20000, and 10000 below 200000. For example, 150 gives steps of 10. From 200000 up, the
    /// existing Increment is left unchanged.
    /// </summary>
    private void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {

      int intGroup1 = 20;
      int intGroup2 = 200;
      int intGroup3 = 2000;
      int intGroup4 = 20000;
      int intGroup5 = 200000;

      int intValue1 = 1;
      int intValue2 = 10;
      int intValue3 = 100;
      int intValue4 = 1000;
      int intValue5 = 10000;

      if (numericUpDown.Value < intGroup1) {
        numericUpDown.Increment = intValue1;
      }
      else if (numericUpDown.Value < intGroup2) {
        numericUpDown.Increment = intValue2;
      }
      else if (numericUpDown.Value < intGroup3) {
        numericUpDown.Increment = intValue3;
      }
      else if (numericUpDown.Value < intGroup4) {
        numericUpDown.Increment = intValue4;
      }
      else if (numericUpDown.Value < intGroup5) {
        numericUpDown.Increment = intValue5;
      }
    }


    /// <summary>
    /// Marks the label as changed by giving its text the colorChangedText color.
    /// </summary>
    private void ValidateLabelChange(Label label) {
      label.ForeColor = colorChangedText;
    }

    /// <summary>
    /// Only the calendar's title and text colors are changed, not the control's own text field.
    /// </summary>
    private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker) {
      dateTimePicker.CalendarTitleForeColor = colorChangedText;
      dateTimePicker.CalendarForeColor = colorChangedText;
    }

    /// <summary>
    /// Trims the text and removes its leading zeros. For example, "007" gives "7", and "000" gives
    /// "". The loop runs at most once per character of the trimmed text.
    /// </summary>
    private string RemoveInitialZeros(string @string) {

      @string = @string.Trim();
      int intCount;
      int intSize = @string.Length;
      for (intCount = 0; intCount < intSize; intCount += 1) {
        if (@string.Length > 0 && @string.Substring(0, 1) == "0") {
          @string = @string.Substring(1, @string.Length - 1);
        }
        else {
          break;
        }
      }

      return @string;
    }
  }
}
