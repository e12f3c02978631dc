/*
 * Helper methods for the Campaign form. They keep a form's position and size inside the desktop
 * and scale its minimum size, and they filter typed text down to integer or decimal strings with
 * optional range limits. They also compute mod-11 check digits, prices, VAT and agreement end
 * dates, grow typed arrays by copying, and gather OS and IP details. The methods are independent
 * of each other and share only form fields such as selectedLanguage, autoScaleRatioX/Y,
 * colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Many overloads only
 * fill in default arguments and forward to one full version. A failed host-name lookup is recorded
 * through SaveErrorLogEntry, which appends to a binary log file with retries.
 */
namespace Ekonomi {
  using System;
  using System.Data;
  using System.Drawing;
  using System.Drawing.Printing;
  using System.IO;
  using System.Net; // Dns
  using System.Diagnostics; //Process
  using Microsoft.Win32; // Registry

  using System.Net.NetworkInformation;
  using System.Management; // ManagementObject

  using System.Windows.Forms;
  using System.Globalization; // CultureInfo

  public partial class Campaign : Form {
    /// <summary>
    /// Moves and shrinks form so it fits the desktop, then, when autoScaleRatioX or autoScaleRatioY
    /// is above 1, enlarges its MinimumSize by the share of that scaling given in ratioX and
    /// ratioY.
    /// </summary>
    private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY) {
      
      // Screen.Primary is compared with true, so only the primary screen's working-area height is
      // kept; if no screen reports primary, the height stays 700.
      var multipleScreens = true;
      int screenWidth = 0;
      int screenHeight = 700;
      string message;
      screenWidth = 0;
      foreach (Screen screen in Screen.AllScreens)
      {
        if (screen.Primary == multipleScreens) {
          screenHeight = screen.WorkingArea.Height;
        }
        // Working-area widths of all screens are summed, so the usable width is treated as if
        // every screen stood side by side starting at zero.
        screenWidth = screen.WorkingArea.Width + screenWidth;
      }
      // The 3-pixel margin means a form whose top-left corner is within 3 pixels of the far edge
      // also counts as off the desktop.
      if (screenWidth < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
      {
        if (selectedLanguage == "en")
          // ReSharper disable once LocalizableElement
          message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
        else if (selectedLanguage == "no")
          // ReSharper disable once LocalizableElement
          message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
        else if (selectedLanguage == "de")
          // ReSharper disable once LocalizableElement
          message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
        else if (selectedLanguage == "fi")
          // ReSharper disable once LocalizableElement
          message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
        else
          // ReSharper disable once LocalizableElement
          message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
        
        // Answering No returns at once, so the position, size and minimum-size steps below are all
        // skipped for this call.
        if (System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
          return;
        form.Location = new System.Drawing.Point(3, 3);
      }
      
      // The right and bottom edges are pulled back on screen first; the left and top checks after
      // this catch a position left of or above all screens, with 3 as the smallest margin.
      if (form.Width + form.Location.X > screenWidth)
      {
        var x = screenWidth - form.Width;
        if (x < 3)
          x = 3;
        form.Location = new Point(x, form.Location.Y);
      }
      if (form.Height + form.Location.Y > screenHeight)
      {
        var y = screenHeight - form.Height;
        if (y < 3)
          y = 3;
        form.Location = new Point(form.Location.X, y);
      }
      
      if (form.Location.X < SystemInformation.VirtualScreen.Left)
        form.Location = new System.Drawing.Point(3, form.Location.Y);
      if (form.Location.Y < SystemInformation.VirtualScreen.Top)
        form.Location = new System.Drawing.Point(form.Location.X, 3);
      
      // Example: screenWidth 1920 and form width 2000 gives w = 1914, unless MinimumSize.Width is
      // larger, in which case the minimum wins and the form may still overhang.
      if (form.Width > screenWidth)
      {
        var w = screenWidth - 6;
        if (w < form.MinimumSize.Width)
          w = form.MinimumSize.Width;
        // Size here is the passed form's Size, so the checked form gets resized.
        form.Size = new System.Drawing.Size(new Point(w, form.Height));
      }
      
      if (form.Height > screenHeight)
      {
        var h = screenHeight - 6;
        if (h < form.MinimumSize.Height)
          h = form.MinimumSize.Height;
        form.Size = new System.Drawing.Size(new Point(form.Width, h));
      }

      // Scaling applies when either axis ratio exceeds 1; an axis at 1 or below still gets factor
      // 1 plus its share of (ratio - 1).
      if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
      {
        // A form whose minimum and maximum sizes are equal in both dimensions is fixed-size, so
        // its MinimumSize is left alone.
        if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
          return;

        // Only the given share of the extra scaling is used. Example: autoScaleRatioX 1.5 with
        // ratioX 0.25 gives 1.125, so a MinimumSize.Width of 400 becomes 450.
        double ratioX1 = (autoScaleRatioX - 1) * ratioX + 1;
        double ratioY1 = (autoScaleRatioY - 1) * ratioY + 1;
        
        
        int w = form.MinimumSize.Width;
        int h = form.MinimumSize.Height;
        
        if (form.MinimumSize.Width != form.MaximumSize.Width)
        {
          w = Convert.ToInt32(form.MinimumSize.Width * ratioX1);
          if (w > form.MaximumSize.Width)
          {
            // A MaximumSize dimension of 0 means no maximum in WinForms, so the scaled value is
            // kept uncapped in that case.
            if (form.MaximumSize.Width > 0)
              w = form.MaximumSize.Width;
          }
        }

        if (form.MinimumSize.Height != form.MaximumSize.Height)
        {
          h = Convert.ToInt32(form.MinimumSize.Height * ratioY1);
          if (h > form.MaximumSize.Height)
          {
            if (form.MaximumSize.Height > 0)
              h = form.MaximumSize.Height;
          }
        }
        // An axis whose minimum equals its maximum keeps its old minimum, because w or h was never
        // recomputed for it.
        form.MinimumSize = new System.Drawing.Size(w, h);
      }
    }
    /// <summary>
    /// Applies a quarter of the extra horizontal scaling and half of the extra vertical scaling.
    /// </summary>
    private void CheckFormValues(System.Windows.Forms.Form form) {
      CheckFormValues(form, 0.25, 0.5);
    }
    /// <summary>
    /// Computes a modulus-11 check character for the digits of number. Digits are weighted from the
    /// rightmost digit, the weighted sum's remainder r modulo 11 gives 11 - r, a remainder of 0
    /// gives "0", and a result of 10 gives charX. Null or digit-free input gives "".
    /// </summary>
    string GetMod11(String number, String multipliers, String charX) {
      multipliers = OnlyKeepNumbersInString(multipliers);
      number = OnlyKeepNumbersInString(number);
      
      if (string.IsNullOrEmpty(number))
        return "";

      // Each pass doubles the string, so it ends at least as long as number and Substring(i, 1)
      // below stays in range.
      if (multipliers.Length > 0)
      {
        // The length is checked again on every pass until multipliers covers every digit.
        while (multipliers.Length < number.Length)
          multipliers = multipliers + multipliers;
      }
      
      // numbers holds the digits reversed, so numbers[0] is the rightmost digit of the input.
      int[] numbers = new int[number.Length];
      for (int i = 0; i < numbers.Length; i++)
        numbers[i] = 0;

      for (int i = 0; i <= number.Length - 1; i++)
        numbers[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
      
      // Without multipliers the weights run 2, 3, 4, 5, 6, 7 and then restart at 2.
      short j = 2;
      int n = 0;
      
      if (multipliers == "")
      {
        // Example: "123" reversed is 3, 2, 1, weighted 2, 3, 4, which gives 6 + 6 + 4 = 16, so n =
        // 16.
        for (int i = 0; i < numbers.Length; i++)
        {
          n = numbers[i] * j + n;
          j++;
          if (j > 7)
            j = 2;
        }
      }
      else
      {
        // The given multipliers are read from their left end and paired with digits from the right
        // end of number.
        for (int i = 0; i < numbers.Length; i++)
          n = Convert.ToInt32(multipliers.Substring(i, 1)) * numbers[i] + n;
      }
      
      // Integer division in n / 11 drops the remainder, so f is the fractional part r/11. For n =
      // 16, f is about 0.4545.
      double divide = n / 11.0;
      double f = divide - n / 11;
      
      if (f < 0.001 && f > -0.001)
        return "0";

      // For n = 16, f = 11 - 0.4545 * 11 = 6, so "6" is returned. A remainder of 1 gives 10, which
      // returns charX.
      f = 11 - f * 11;
      
      if (Convert.ToInt16(f) == 10)
        return charX;

      return Convert.ToInt16(f).ToString();
    }
    string GetMod11(String number, String multipliers) {
      return GetMod11(number, multipliers, "X");
    }
    string GetMod11(String number) {
      return GetMod11(number, "", "X");
    }
    string GetIntFromString(String @string, bool allowNegative) {
      return GetIntFromString(@string, allowNegative, 0);
    }
    string GetIntFromString(String @string) {
      return GetIntFromString(@string, false, 0);
    }
    /// <summary>
    /// Keeps only the digits of the trimmed text, plus a leading '-' when negatives are allowed,
    /// and clamps the result to [min, max] only when max &gt; 0 or min &lt; 0. Otherwise the
    /// filtered string is returned as is, which can be "" or a lone "-".
    /// </summary>
    string GetIntFromString(String @string, bool allowNegative, long max, long min) {
      const bool negativeMin = true;
      bool negative = false;
      if (min < 0 || allowNegative)
        negative = true;
      @string = @string.Trim();
      String c;
      String s = "";
      short i = 0;
      if (0 < @string.Length)
      {
        do
        {
          c = @string.Substring(i, 1);
          // The && binds tighter than ||, so '-' is kept only as the first character and only when
          // min is below zero or allowNegative is set. i counts characters of the trimmed input,
          // so skipped characters still count, and "x-5" drops its '-'.
          if (c == "0" || c == "1" || c == "2" || c == "3" || c == "4" || c == "5" || c == "6" || c == "7" || c == "8" || c == "9" || c == "-" && negative == negativeMin && i == 0)
            s = s + c;
          i++;
        } while (i < @string.Length);
      }
      
      // Example: "12a34" with max 100 and min 0 filters to "1234", which is clamped to "100".
      if (max > 0 || min < 0)
      {
        long v = 0;
        // Text that cannot be parsed, such as "" or "-", leaves v at 0, and 0 is then clamped like
        // any other value.
        try {
          v = Convert.ToInt64(s);
        } catch (Exception e) {
          // maybe double, or aft without zero from start
        }
        if (v > max)
          v = max;
        else if (v < min)
          v = min;
        s = v.ToString();
      }
      return s;
    }
    /// <summary>
    /// With negatives allowed the range is symmetric, -max..max; otherwise it is 0..max. A max of 0
    /// means no clamping at all.
    /// </summary>
    string GetIntFromString(String @string, bool allowNegative, long max) {
      const bool negativeMin = true;
      if (allowNegative == negativeMin)
        return GetIntFromString(@string, true, max, -max);
      return GetIntFromString(@string, allowNegative, max, 0);
    }
    string GetDoubleFromString(String @string, bool allowNegative) {
      return GetDoubleFromString(@string, allowNegative, 0);
    }
    string GetDoubleFromString(String @string) {
      return GetDoubleFromString(@string, false);
    }
    /// <summary>
    /// Like GetIntFromString, but only the first ',' or '.' is kept and later separators are
    /// dropped. Example: "1.234,5" becomes "1.2345". When max is 0, the string is returned with its
    /// separator unchanged.
    /// </summary>
    string GetDoubleFromString(String @string, bool allowNegative, double max) {
      const bool negativeMin = true;
      @string = @string.Trim();
      String c;
      String s = "";
      double v;
      short i;
      double max1;
      String t;
      bool c1 = false;
      i = 0;
      if (0 < @string.Length)
      {
        do
        {
          c = @string.Substring(i, 1);
          if (c == "0" || c == "1" || c == "2" || c == "3" || c == "4" || c == "5" || c == "6" || c == "7" || c == "8" || c == "9" || c == "-" && allowNegative == negativeMin && i == 0 || (c == "," || c == ".") && c1 == false)
          {
            s = s + c;
            if (c == "," || c == ".")
              c1 = true;
          }
          i++;
        } while (i < @string.Length);
      }

      if (max != 0)
      {
        double a = 12.34;
        t = a.ToString();

        // convert decimal/comma part to the special character of this culture
        if (t.Contains(","))
          s = s.Replace(".", ",");
        else if (t.Contains("."))
          s = s.Replace(",", ".");

        v = 0;
        try {
          v = Convert.ToDouble(s);
        } catch (Exception e) {
          // maybe double, or aft without zero from start
        }
        if (v > max)
          v = max;
        // The clamp range is -max..max when negatives are allowed and 0..max otherwise. The result
        // is written back with the culture's separator.
        if (allowNegative == negativeMin)
        {
          max1 = -max;
          if (v < max1)
            v = max1;
        }
        else if (!allowNegative)
        {
          if (v < 0)
            v = 0;
        }
        s = v.ToString();
      }
      
      return s;
    }
    /// <summary>
    /// Strings shorter than 12 characters must parse as an Int64 greater than 0. Longer strings are
    /// only checked to parse chunk by chunk, so a long run of zeros also passes.
    /// </summary>
    bool CheckIntString(String @string) {
      short checks;
      if (@string.Length < 12)
      {
        try
        {
          if (Convert.ToInt64(@string) > 0)
            return true;
          return false;
        }
        catch(Exception )
        {return false;}
      }
      else
      {
        // Example: a 25-character string gives checks = 3, and the chunks start at 0, 10 and 20.
        // The zero padding makes sure the last chunk has 10 characters to read.
        checks = (short)(@string.Length / 10 + 1);
        @string = @string + "000000000000000000000";
        for (short i = 0; i < checks; i++)
        {
          String v = @string.Substring(i * 10, 10);
          try
          {
            Convert.ToInt64(v);
          }
          catch(Exception )
          {return false;}
        }
        return true;
      }
    }
    /// <summary>
    /// Removes every selected item and then selects the item that now sits at the lowest removed
    /// index, or the last item if that index is past the end.
    /// </summary>
    void RemoveSelectedItems(System.Windows.Forms.ListView listView) {
      int i;
      // removed starts at the last index, so when nothing was selected the last item ends up
      // selected.
      int removed = listView.Items.Count - 1;
      // Walking backwards means RemoveAt only shifts items that have already been visited, so no
      // selected item is skipped.
      for (i = listView.Items.Count - 1; i >= 0; i += -1)
      {
        if (listView.Items[i].Selected == true)
        {
          if (i >= removed)
            removed = removed;
          else
            removed = i;
          listView.Items.RemoveAt(i);
        }
      }
      // Example: five items with 1 and 3 selected leave three items, and index 1, formerly item 2,
      // is selected.
      if (listView.Items.Count >= 1)
      {
        if (listView.Items.Count - 1 < removed)
          listView.Items[listView.Items.Count - 1].Selected = true;
        else
          listView.Items[removed].Selected = true;
        listView.Select();
      }
    }
    /// <summary>
    /// Builds "platform major.minor.revision.build", with revision placed before build, and appends
    /// a Windows name label for the major, minor and build combinations it recognises. Other
    /// combinations get no label.
    /// </summary>
    string GetInformationOsVersion() {
      String s;
      short iMinor;
      var os = Environment.OSVersion;
      var v = os.Version;
      if (os.Platform == PlatformID.Win32NT)
        s = "Win32NT";
      else if (os.Platform == PlatformID.Win32S)
        s = "Win32S";
      else if (os.Platform == PlatformID.Win32Windows)
        s = "Win32Windows";
      else
        s = "WinCE";

      if (v != null) {
        var iBuild = (short)v.Build;
        var iMajor = (short)v.Major;
        iMinor = (short)v.Minor;
        // The revision comes from the OS version and is kept as int. The casts to short overflow
        // on build numbers above 32767.
        int iRevision = v.Revision;
        s = s + " " + iMajor + "." + iMinor + "." + iRevision + "." + iBuild;

        if (iMajor == 4)
        {
          // Ok for 95, 98, Me, XP, 2k, Nt, Vista, 2008
          if (iMinor == 1)
            s = s + " (WinNT)";
          else if (iMinor == 10)
            s = s + " (Windows 98)";
          else if (iMinor == 90)
            s = s + " (Windows Me)";
        }
        else if (iMajor == 5)
        {
          if (iMinor == 0)
            s = s + " (Windows 2000)";
          else if (iMinor == 1)
          {
            if (iBuild == 2600)
              s = s + " (Windows XP)";
          }
          else if (iMinor == 2 && iBuild == 3790)
            s = s + " (Windows XP 64-bit)";
        }
        else if (iMajor == 6)
        {
          if (iMinor == 0)
          {
            if (iBuild == 6000)
              s = s + " (Vista / Win2008Server)";
          }
          else if (iMinor == 1)
          {
            if (iBuild >= 7600)
              s = s + " (Windows 7 / Win2008Server R2)";
          }
          else if (iMinor == 2)
            s = s + " (Windows 8 / Win2012Server)";
          else if (iMinor == 3)
            s = s + " (Windows 8.1 / Win2012Server R2)";
        }
        else if (iMajor == 10)
          s = s + " (Windows 10)";
      }
      return s;
    }
    /// <summary>
    /// Returns the first local address that splits at its dots into four parts, each of one to
    /// three characters and each parsing as a number below 1000. It returns "" on failure.
    /// </summary>
    string GetInformationIpAddress() {
      String strIp;
      String hostName = "";
      IPHostEntry IpEntry;
      try {
        hostName = Dns.GetHostName();
      } catch (System.Exception ex) {
        SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
        return "";
      }
      // Only the host-name lookup is guarded, so an exception thrown by GetHostEntry reaches the
      // caller.
      IpEntry = Dns.GetHostEntry(hostName);
      for (int i = 0; i < IpEntry.AddressList.Length; i++) {
        strIp = IpEntry.AddressList[i].ToString();
        if (strIp == "127.0.0.1")
          return "";

        // Addresses without dots, such as IPv6 ones, do not split into four parts and are passed
        // over.
        String words = strIp.Replace(".", " ");
        if (CountWords(words) == 4)
        {
          String[] tokens = GetWords(words);
          
          if (tokens[0].Length < 4 && tokens[1].Length < 4 && tokens[2].Length < 4 && tokens[3].Length < 4)
          {
            try {
              // A part that Int16 cannot parse throws, the empty catch swallows it, and the loop
              // moves on to the next address.
              if (Convert.ToInt16(tokens[0]) < 1000 && Convert.ToInt16(tokens[1]) < 1000 && Convert.ToInt16(tokens[2]) < 1000 && Convert.ToInt16(tokens[3]) < 1000)
              {
                return strIp;
              }
            } catch(Exception ) {}
          }
        }
      }
      return "";
    }
    /// <summary>
    /// Replaces quote characters with an accent character and curly braces with round ones, then
    /// cuts the text to maxLength characters. A null text gives "".
    /// </summary>
    string ProperSqlString(String text, int maxLength) {
      // remove char 39
      // remove char 123
      // remove char 125
      if (text == null)
        return "";
      text = text.Replace("'", "´");
      text = text.Replace("'", "´");
      text = text.Replace("{", "(");
      text = text.Replace("}", ")");
      if (text.Length > maxLength)
        text = text.Substring(0, maxLength);
      return text;
    }
    string ProperSqlString(String text) {
      // The very large limit means text is in practice never shortened.
      return ProperSqlString(text, 999999999);
    }
    /// <summary>
    /// discount is a percentage. Without a day count the yearly price uses billIntervall months
    /// over 12; with a day count it uses days over 366. The result is rounded to two decimals.
    /// </summary>
    double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
      // Equation comments;
      // 1 - discount = finalPriceExcl / priceExcl
      // finalPriceExcl = (1 - discount) * priceExcl
      // Enthet / quantity = 2015-02-15 - 2016-02-01 = 13.5 månader
      // Belopp * Enhet * Enhetspris * (1 - Rabatt) / 12 = A-pris/år
      // Belopp * Dagar * Dagspris * (1 - Rabatt) / 366 = A-pris/år
      discount = (100 - discount) / 100;

      double p;
      // Example: price 100, amount 2 and discount 10 with billIntervall 12 and no days gives 2 *
      // 12 * 100 * 0.9 / 12 = 180.
      if (billIntervallDays < 1)
        p = amount * billIntervall * price * discount / 12;
      else
        p = amount * billIntervallDays * price * discount / 366;
      
      // Convert.ToInt64 rounds to the nearest whole number, ties to even, so 14.754 becomes 1475
      // cents, which is 14.75.
      return Convert.ToDouble(Convert.ToInt64(p * 100)) / 100;
    }
    /// <summary>
    /// vat is a percentage: 100 at 25 gives 125.
    /// </summary>
    double CalculatePriceInclVat(double price, double vat) {
      return (vat + 100) * price / 100;
    }
    /// <summary>
    /// Inverse of CalculatePriceInclVat: 125 at 25 gives 100 / 125 * 125 = 100. Results are not
    /// rounded.
    /// </summary>
    double CalculatePriceExclVat(double priceIncl, double vat) {
      return 100 / (vat + 100) * priceIncl;
    }
    /// <summary>
    /// The VAT amount is rounded to cents: 19.99 at 25 gives 4.9975, which rounds to 5.00.
    /// </summary>
    double CalculateVat(double price, double vat) {
      return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
    }
    /// <summary>
    /// Example: 19.99 * 3 at 10 percent discount gives 53.973, which rounds to 53.97.
    /// </summary>
    double CalculateServicePrice(double price, double amount, double discount) {
      return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
    }
    /// <summary>
    /// Returns a copy that is increase slots longer, with the new slots set to "". The same pattern
    /// holds for the other Increase* methods. A negative increase makes the copy loop run past the
    /// shorter new array.
    /// </summary>
    string[] IncreaseStringArray(String[] oldArray, int increase) {
      int i;
      int t = oldArray.Length;
      var returnTxt = new String[t + increase];
      for (i = 0; i < t; i++)
        returnTxt[i] = oldArray[i];
      for (i = oldArray.Length; i < returnTxt.Length; i++)
        returnTxt[i] = "";
      return returnTxt;
    }
    int[] IncreaseInt32Array(int[] oldArray, int increase) {
      int i;
      int t = oldArray.Length;
      var returnTxt = new int[t + increase];
      for (i = 0; i < t; i++)
        returnTxt[i] = oldArray[i];
      for (i = oldArray.Length; i < returnTxt.Length; i++)
        returnTxt[i] = 0;
      return returnTxt;
    }
    short[] IncreaseInt16Array(short[] oldArray, int increase) {
      int i;
      int t = oldArray.Length;
      var returnTxt = new short[t + increase];
      for (i = 0; i < t; i++)
        returnTxt[i] = oldArray[i];
      for (i = oldArray.Length; i < returnTxt.Length; i++)
        returnTxt[i] = 0;
      return returnTxt;
    }
    long[] IncreaseInt64Array(long[] oldArray, int increase) {
      int i;
      int t = oldArray.Length;
      var returnTxt = new long[t + increase];
      for (i = 0; i < t; i++)
        returnTxt[i] = oldArray[i];
      for (i = oldArray.Length; i < returnTxt.Length; i++)
        returnTxt[i] = 0;
      return returnTxt;
    }
    bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {
      int i;
      int t = oldArray.Length;
      var returnTxt = new bool[t + increase];
      for (i = 0; i < t; i++)
        returnTxt[i] = oldArray[i];
      for (i = oldArray.Length; i < returnTxt.Length; i++)
        returnTxt[i] = false;
      return returnTxt;
    }
    DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) {
      int i;
      int t = oldArray.Length;
      var returnTxt = new DateTime[t + increase];
      for (i = 0; i < t; i++)
        returnTxt[i] = oldArray[i];
      // Each new slot reads DateTime.Now separately, so the padded values can differ slightly from
      // one another.
      for (i = oldArray.Length; i < returnTxt.Length; i++)
      {
        DateTime d = DateTime.Now;
        returnTxt[i] = d;
      }
      return returnTxt;
    }
    double[] IncreaseDoubleArray(double[] oldArray, int increase) {
      int i;
      int t = oldArray.Length;
      var returnTxt = new double[t + increase];
      for (i = 0; i < t; i++)
        returnTxt[i] = oldArray[i];
      for (i = oldArray.Length; i < returnTxt.Length; i++)
        returnTxt[i] = 0d;
      return returnTxt;
    }
    /// <summary>
    /// Not canceled gives a far end date of 100 agreement lengths. Canceled gives the first whole
    /// multiple of length months from agreementStart that is not before cancelDate plus cancelTime
    /// months.
    /// </summary>
    DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime) {
      if (canceled == false)
        return agreementStart.AddMonths(100 * length);
      else 
      {
        var i = agreementStart.AddMonths(length);
        var c = cancelDate.AddMonths(cancelTime);
        // Example: length 12 with the notice ending 30 months after start moves i from 12 to 24 to
        // 36 months, and start + 36 months is returned. At most 1000 periods are added. A length
        // of 0 returns agreementStart.
        for (short x = 0; x < 999; x++)
        {
          if (c > i)
            i = agreementStart.AddMonths(length * (x + 2));
        }
        return i;
      }
    }
    void NoUserAccessMessage() {
      string message;
      if (selectedLanguage == "en")
        // ReSharper disable once LocalizableElement
        message = "The user has no permission.";
      else if (selectedLanguage == "no")
        // ReSharper disable once LocalizableElement
        message = "Brukeren mangler tillatelse.";
      else if (selectedLanguage == "de")
        // ReSharper disable once LocalizableElement
        message = "Brugeren mangler tilladelse.";
      else if (selectedLanguage == "fi")
        // ReSharper disable once LocalizableElement
        message = "Käyttäjälle puuttuu lupa.";
      else
        // ReSharper disable once LocalizableElement
        message = "Användaren saknar behörighet.";

      // strStandard_Message is used as the caption of the dialog.
      System.Windows.Forms.MessageBox.Show(message, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
    /// <summary>
    /// Turns a dotted address into readable words: text from the first '@' on is dropped, the dots
    /// become spaces, and only words longer than four characters without ':', '/' or ',' are kept.
    /// Input without dots is returned unchanged.
    /// </summary>
    string GetStringFromInternetAddress(String address) {
      if (!address.Contains("."))
        return address;
      var savedAddress = address;
      
      address = address.Replace(".", " ");
      for (short i = 0; i < address.Length; i++)
      {
        if (address.Substring(i, 1) == "@")
        {
          address = address.Substring(0, i);
          break;
        }
      }
      if (string.IsNullOrEmpty(address.Trim()))
        return savedAddress;
      String[] address1 = GetWords(address, " ");
      
      string returnValue = "";
      for (short i = 0; i < address1.Length; i++)
      {
        if (address1[i].Length > 4 && !address1[i].Contains(":") && !address1[i].Contains("/") && !address1[i].Contains(","))
        {
          if (returnValue != "")
            returnValue = returnValue + " ";
          returnValue = returnValue + address1[i];
        }
      }
      // When no word qualifies, the original address is returned rather than "".
      if (returnValue == "")
        return savedAddress;
      return returnValue;
    }
    /// <summary>
    /// Appends the time, internalError and exceptionError as three length-prefixed BinaryWriter
    /// strings to ErrorLog.bin in binDirectory. It makes up to maxSaveAttempts tries, sleeps
    /// timeBetweenSaveLoad between them, and returns true on the first success.
    /// </summary>
    bool SaveErrorLogEntry(DateTime dateTime, String internalError, String exceptionError) {
      var rtn = false;

      const string fileName = "ErrorLog.bin";
      var fileNamePath = binDirectory + fileName;
      
      FileStream str = null;
      for (int i = 0; i < maxSaveAttempts; i++)
      {
        try {
          str = new FileStream(fileNamePath, FileMode.Append);
          var writer = new BinaryWriter(str);
          
          writer.Write(dateTime.ToString());
          writer.Write(internalError);
          writer.Write(exceptionError);
          
          str.Close();
          return true;
        } catch(System.Exception ) {
          // If the FileStream constructor itself failed, str is still null or the previous stream.
          // The resulting exception from Close is absorbed here.
          try {
            str.Close();
          } catch(Exception ) {
            // maybe already closed
          }
          System.Threading.Thread.Sleep(timeBetweenSaveLoad);
        }
      }
      try {
        str.Close();
      } catch(Exception ) {
          // maybe already closed
      }
      return rtn;
    }
    /// <summary>
    /// Sets the wait cursor. It stays until ProcessStop is called.
    /// </summary>
    public void ProcessStart() {
      Cursor = Cursors.WaitCursor;
    }
    public void ProcessStop() {
      Cursor = Cursors.Default;
    }
    /// <summary>
    /// Returns the rounding difference between the incl-VAT price as formatted by ConvertToPrice
    /// and the sum of the separately formatted VAT and excl-VAT amounts.
    /// </summary>
    double GetRoundOffValue(String currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {

      var s = "";
      // Formatting 1.2 shows the culture's decimal separator. Every ',' and '.' in the formatted
      // prices is changed to it before parsing.
      var d = Convert.ToString(1.2);
      if (d.Contains(","))
        s = ",";
      if (d.Contains("."))
        s = ".";

      var s1 = ConvertToPrice(currency, dblVat.ToString(), false, false);
      dblVat = Convert.ToDouble(s1.Replace(",", s).Replace(".", s));

      var s2 = ConvertToPrice(currency, dblPriceExcl.ToString(), false, false);
      dblPriceExcl = Convert.ToDouble(s2.Replace(",", s).Replace(".", s));

      var s3 = ConvertToPrice(currency, dblPriceIncl.ToString(), true, false);
      var roundOff = Convert.ToDouble(s3.Replace(",", s).Replace(".", s)) - dblVat - dblPriceExcl;

      // A nonzero difference is moved 0.00001 further from zero, and exactly 0 stays 0.
      if (roundOff > 0)
        roundOff = roundOff + 0.00001;
      else if (roundOff < 0)
        roundOff = roundOff - 0.00001;

      return roundOff;
    }
    /// <summary>
    /// Returns false at the first byte outside a fixed set of allowed codes. One code is accepted
    /// only when email is true. An empty string returns true.
    /// </summary>
    bool CheckValidInternetCharacters(String @string, bool email) {
      const bool allowEmailAddress = true;
      // Encoding.ASCII turns each non-ASCII character into its single replacement byte, so such
      // characters are judged as that byte.
      byte[] chars = System.Text.Encoding.ASCII.GetBytes(@string);
      byte b;
      int i;
      int t;
      t = chars.Length;
      for (i = 0; i < t; i++)
      {
        b = chars[i];
        if (b != 46 && (b <= 64 || b >= 91) && (b <= 96 || b >= 123) && (b <= 47 || b >= 58) && b != 33 && (b <= 34 || b >= 40) && b != 42 && b != 43 && b != 45 && b != 47 && b != 61 && b != 63 && (b == 64 && email != allowEmailAddress || b != 64 && (b <= 93 || b >= 97) && (b <= 122 || b >= 127) && b != 140 && b != 142 && b != 156 && b != 158 && b != 159 && b < 192))
          return false;
      }
      return true;
    }
    bool CheckValidInternetCharacters(String @string) {
      return CheckValidInternetCharacters(@string, true);
    }
    /// <summary>
    /// Picks the step from the current value: below 20 the step is 1, below 200 it is 10, and so on
    /// up to 10000 below 200000. At 200000 or more the increment is left unchanged.
    /// </summary>
    void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown) {
      int v1 = 20;
      int v1Inc = 1;
      int v2 = 200;
      int v2Inc = 10;
      int v3 = 2000;
      int v3Inc = 100;
      int v4 = 20000;
      int v4Inc = 1000;
      int v5 = 200000;
      int v5Inc = 10000;
      if (numericUpDown.Value < v1)
      {
        numericUpDown.Increment = v1Inc;
      }
      else if (numericUpDown.Value < v2)
      {
        numericUpDown.Increment = v2Inc;
      }
      else if (numericUpDown.Value < v3)
      {
        numericUpDown.Increment = v3Inc;
      }
      else if (numericUpDown.Value < v4)
      {
        numericUpDown.Increment = v4Inc;
      }
      else if (numericUpDown.Value < v5)
      {
        numericUpDown.Increment = v5Inc;
      }
    }
    void ValidateLabelChange(System.Windows.Forms.Label label) {
      label.ForeColor = colorChangedText;
    }
    /// <summary>
    /// Only the drop-down calendar colours change, not the text of the date box.
    /// </summary>
    void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker) {
      dateTimePicker.CalendarTitleForeColor = colorChangedText;
      dateTimePicker.CalendarForeColor = colorChangedText;
    }
    /// <summary>
    /// Trims the text and strips leading zeros, so "0012" becomes "12" and "000" becomes "". The
    /// loop runs at most once per original character.
    /// </summary>
    string RemoveInitialZeros(String @string) {
      @string = @string.Trim();
      int count = @string.Length;
      for (int i = 0; i < count; i++)
      {
        if (@string.Length > 0 && @string.Substring(0, 1) == "0")
          @string = @string.Substring(1, @string.Length - 1);
        else
          break;
      }
      return @string;
    }
}
}
