/*
 * Helpers for a Windows Forms class cover several jobs: pulling a form back onto the desktop and
 * scaling its minimum size, mod-11 check digits, and filtering and clamping numeric text. They
 * also do price and VAT arithmetic rounded to cents, grow arrays, write error log entries, and
 * provide small UI and text utilities. Class fields are shared across them: selectedLanguage picks
 * message texts, colorChangedText marks edited controls, and binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad drive SaveErrorLogEntry. GetInformationIpAddress calls SaveErrorLogEntry
 * when the host name lookup fails. The shorter overloads forward default arguments to the fullest
 * variant.
 */
using System;

namespace Ekonomi
{
  public partial class ColorCode : System.Windows.Forms.Form
  {
    /// <summary>
    /// Fits the form into a desktop area. maxWidth is the sum of every screen's working-area width,
    /// and maxHeight is the primary screen's working-area height. If the form's top-left corner
    /// lies outside that area, the user is asked whether to move it to (3,3). Next, the right,
    /// bottom, left and top edges are corrected, and the size is shrunk to fit. Finally,
    /// MinimumSize is enlarged when autoScaleRatioX or autoScaleRatioY exceeds 1, damped by ratioX
    /// and ratioY.
    /// </summary>
    private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
    {
      bool primary = true;
      int maxWidth = 0;
      // Used only when no screen reports itself as primary.
      int maxHeight = 700;
      System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
      // Every screen adds its width to maxWidth, but only the primary screen sets maxHeight.
      for (int i = 0; i <= screens.Length - 1; i += 1)
      {
        System.Windows.Forms.Screen screen = screens[i];
        if (screen.Primary == primary)
        {
          System.Drawing.Rectangle workingArea = screen.WorkingArea;
          int workingAreaWidth = workingArea.Width;
          workingArea = screen.WorkingArea;
          int workingAreaHeight = workingArea.Height;
          maxHeight = workingAreaHeight;
        }
        maxWidth += screen.WorkingArea.Width;
      }
      // The 3-pixel tolerance means that, on a 1920-pixel-wide desktop, X = 1918 already counts as
      // outside (1920 < 1921).
      if ((maxWidth < form.Location.X + 3) || (maxHeight < form.Location.Y + 3))
      {
        string message;
        // Any language code other than the four tested falls through to the last text.
        if (selectedLanguage == "en")
        {
          message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
        }
        else if (selectedLanguage == "no")
        {
          message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
        }
        else if (selectedLanguage == "de")
        {
          message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
        }
        else if (selectedLanguage == "fi")
        {
          message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
        }
        else
        {
          message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
        }
        // Answering No returns at once, so none of the edge, size or minimum-size corrections
        // below run.
        if (System.Windows.Forms.MessageBox.Show(this, message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
        {
          return;
        }
        form.Location = new System.Drawing.Point(3, 3);
      }
      // These checks run in order. Right and bottom overflow is fixed first, then coordinates left
      // of or above all screens, and every corrected edge keeps a 3-pixel margin.
      if (form.Width + form.Location.X > maxWidth)
      {
        // Example: maxWidth 1920, width 800 and X 1500 overflow (2300 > 1920), so X becomes 1120.
        // A form wider than the desktop would get a negative X, which is raised to 3.
        int location = maxWidth - form.Width;
        if (location < 3)
        {
          location = 3;
        }
        form.Location = new System.Drawing.Point(location, form.Location.Y);
      }
      if (form.Height + form.Location.Y > maxHeight)
      {
        int location = maxHeight - form.Height;
        if (location < 3)
        {
          location = 3;
        }
        form.Location = new System.Drawing.Point(form.Location.X, location);
      }
      // VirtualScreen.Left can be negative when a screen sits left of the primary one, so only
      // positions beyond every screen are reset to 3.
      if (form.Location.X < System.Windows.Forms.SystemInformation.VirtualScreen.Left)
      {
        form.Location = new System.Drawing.Point(3, form.Location.Y);
      }
      if (form.Location.Y < System.Windows.Forms.SystemInformation.VirtualScreen.Top)
      {
        form.Location = new System.Drawing.Point(form.Location.X, 3);
      }
      // The size is the working area minus a 3-pixel margin on each side, and never below the
      // MinimumSize.
      if (form.Width > maxWidth)
      {
        // Example: maxWidth 1920 and width 2000 give 1914, unless MinimumSize.Width is larger.
        int width = maxWidth - 6;
        if (width < form.MinimumSize.Width)
        {
          width = form.MinimumSize.Width;
        }
        form.Size = new System.Drawing.Size(width, form.Height);
      }
      if (form.Height > maxHeight)
      {
        int height = maxHeight - 6;
        if (height < form.MinimumSize.Height)
        {
          height = form.MinimumSize.Height;
        }
        form.Size = new System.Drawing.Size(form.Width, height);
      }
      // Only the part of the ratio above 1 is scaled. With autoScaleRatioX 1.5 and ratioX 0.25,
      // the factor is 1.125, so a MinimumSize.Width of 400 becomes 450.
      if ((autoScaleRatioX > 1.0d) || (autoScaleRatioY > 1.0d))
      {
        // A form whose minimum and maximum sizes are equal in both directions is fixed-size and is
        // left alone.
        if ((form.MinimumSize.Width == form.MaximumSize.Width) && (form.MinimumSize.Height == form.MaximumSize.Height))
        {
          return;
        }
        double autoScalePercentX = (autoScaleRatioX - 1.0d) * ratioX + 1.0d;
        double autoScalePercentY = (autoScaleRatioY - 1.0d) * ratioY + 1.0d;
        int newWidth = form.MinimumSize.Width;
        int newHeight = form.MinimumSize.Height;
        if (form.MinimumSize.Width != form.MaximumSize.Width)
        {
          newWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * autoScalePercentX);
          if (newWidth > form.MaximumSize.Width)
          {
            // A MaximumSize of 0 means no maximum in Windows Forms, so the scaled value is kept
            // uncapped.
            if (form.MaximumSize.Width > 0)
            {
              newWidth = form.MaximumSize.Width;
            }
          }
        }
        if (form.MinimumSize.Height != form.MaximumSize.Height)
        {
          newHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * autoScalePercentY);
          if (newHeight > form.MaximumSize.Height)
          {
            if (form.MaximumSize.Height > 0)
            {
              newHeight = form.MaximumSize.Height;
            }
          }
        }
        form.MinimumSize = new System.Drawing.Size(newWidth, newHeight);
      }
    }

    /// <summary>
    /// Defaults apply a quarter of the horizontal and half of the vertical scale excess.
    /// </summary>
    private void CheckFormValues(System.Windows.Forms.Form form)
    {
      CheckFormValues(form, 0.25d, 0.5d);
    }

    /// <summary>
    /// Computes a modulus-11 check digit. Non-digits are stripped from number and multipliers, and
    /// the digits are weighted from the right. The weighted sum is reduced modulo 11: remainder 0
    /// gives "0", and otherwise 11 minus the remainder is returned, with 10 replaced by charX.
    /// Example: "123" with default weights takes 3·2 + 2·3 + 1·4 = 16, and 16 mod 11 = 5, so the
    /// result is "6". A number with no digits returns "".
    /// </summary>
    private string GetMod11(string number, string multipliers, string charX)
    {
      short number0 = 0;
      short number2 = 0;
      int remainder;
      double dRemainder;

      multipliers = OnlyKeepNumbersInString(multipliers);
      number = OnlyKeepNumbersInString(number);
      if (string.IsNullOrEmpty(number))
      {
        return "";
      }

      // The multiplier string is doubled repeatedly until it is at least as long as number, so
      // that Substring(number0, 1) further down stays in range.
      if (multipliers.Length > 0)
      {
        // number0 only counts here. Example: weights "5432" for a 6-digit number grow to
        // "54325432". Empty multipliers stay empty and select the default weights below.
        for (number0 = 0; multipliers.Length < number.Length; number0 += 1)
        {
          multipliers += multipliers;
        }
      }

      int[] numbers = new int[number.Length];
      for (number0 = 0; number0 <= numbers.Length - 1; number0 += 1)
      {
        numbers[number0] = 0;
      }

      for (number2 = 0; number2 <= number.Length - 1; number2 += 1)
      {
        // numbers[0] holds the rightmost digit, so weighting starts at the end of the number.
        numbers[number2] = System.Convert.ToInt32(number.Substring(number.Length - number2 - 1, 1));
      }

      short multiplier = 2;
      remainder = 0;
      if (multipliers == "")
      {
        for (number0 = 0; number0 <= numbers.Length - 1; number0 += 1)
        {
          // Default weights cycle 2, 3, 4, 5, 6, 7, 2, … from the rightmost digit.
          remainder += numbers[number0] * multiplier;
          multiplier += 1;
          if (multiplier <= 7)
          {
            multiplier = multiplier;
          }
          else
          {
            multiplier = 2;
          }
        }
      }
      else
      {
        for (number0 = 0; number0 <= numbers.Length - 1; number0 += 1)
        {
          // The first multiplier character weights the rightmost digit, the second the next one to
          // the left, and so on.
          remainder += System.Convert.ToInt32(multipliers.Substring(number0, 1)) * numbers[number0];
        }
      }

      // Integer division by 11 is subtracted from the real quotient, leaving the fraction
      // remainder/11. For 16 that is 1.4545 − 1 = 0.4545.
      dRemainder = System.Convert.ToDouble(remainder) / 11d;
      dRemainder = dRemainder - System.Convert.ToDouble(remainder / 11);

      // The tolerance absorbs floating-point error when the sum is a multiple of 11.
      if ((dRemainder < 0.001d) & (dRemainder > -0.001d))
      {
        return "0";
      }

      // Multiplying the fraction by 11 recovers the remainder, so 0.4545 gives 11 − 5 = 6. ToInt16
      // rounds, which removes small floating-point error.
      dRemainder = 11d - dRemainder * 11d;

      // A remainder of 1 yields 10, which has no single digit and is replaced by charX. 11 cannot
      // occur because remainder 0 returned above.
      if (System.Convert.ToInt16(dRemainder) == 10)
      {
        return charX;
      }

      return System.Convert.ToInt16(dRemainder).ToString();
    }

    private string GetMod11(string number, string multipliers)
    {
      return GetMod11(number, multipliers, "X");
    }

    private string GetMod11(string number)
    {
      return GetMod11(number, "", "X");
    }

    /// <summary>
    /// Keeps only the digits, plus a leading '-' when allowNegative is set or min is negative,
    /// then clamps the value to [min, max]. When max &lt;= 0 and min &gt;= 0, the filtered string
    /// is returned without conversion or clamping. Unparsable text, such as an empty string or a
    /// lone "-", becomes 0 before clamping.
    /// </summary>
    private string GetIntFromString(string @string, bool allowNegative, long max, long min)
    {
      bool minimumIsNegative;
      string character;
      long finalValue;
      short number;
      string result;
      // A negative min allows a minus sign even when allowNegative is false.
      if (min < 0L || allowNegative)
      {
        minimumIsNegative = true;
      }
      else
      {
        minimumIsNegative = false;
      }

      @string = @string.Trim();
      result = "";
      for (number = 0; number <= @string.Length - 1; number += 1)
      {
        character = @string.Substring(number, 1);
        // A '-' is kept only as the first character of the trimmed text. With negatives allowed,
        // "-1 2x3" becomes "-123", while "12-3" becomes "123".
        if ((character == "0") || (character == "1") || (character == "2") || (character == "3") || (character == "4") || (character == "5") || (character == "6") || (character == "7") || (character == "8") || (character == "9") || ((character == "-") && (minimumIsNegative == true) && (number == 0)))
        {
          result = result + character;
        }
      }

      // Example: "250" with max 100 and min 0 becomes "100".
      if ((max > 0) || (min < 0))
      {
        finalValue = 0L;
        try
        {
          // Digit strings beyond the long range also throw here and leave 0, which is then clamped
          // into [min, max].
          finalValue = System.Convert.ToInt64(result);
        }
        catch (System.Exception exception)
        {
          exception = exception;
        }

        if (finalValue > max)
        {
          finalValue = max;
        }
        else if (finalValue < min)
        {
          finalValue = min;
        }
        result = finalValue.ToString();
      }

      return result;
    }

    /// <summary>
    /// Negatives give the symmetric range [-max, max]. With max 0 that range is [0, 0], so no
    /// clamping happens and a filtered "-12" is returned as is.
    /// </summary>
    private string GetIntFromString(string @string, bool allowNegative, long max)
    {
      if (allowNegative == true)
      {
        return GetIntFromString(@string, true, max, -max);
      }
      else
      {
        return GetIntFromString(@string, allowNegative, max, 0L);
      }
    }

    private string GetIntFromString(string @string, bool allowNegative)
    {
      // A max of 0 with min 0 means filter only, with no conversion.
      return GetIntFromString(@string, allowNegative, 0L);
    }
    private string GetIntFromString(string @string)
    {
      return GetIntFromString(@string, false, 0L);
    }


    /// <summary>
    /// Keeps digits, a leading '-' when allowNegative is set, and only the first ',' or '.'; later
    /// separators are dropped, so "1.234,5" becomes "1.2345". When max is non-zero, the text is
    /// parsed and clamped to [-max, max], or to [0, max] without negatives. When max is 0, the
    /// filtered text is returned unparsed.
    /// </summary>
    private string GetDoubleFromString(string @string, bool allowNegative, double max)
    {
      @string = @string.Trim();
      string characters = "";
      string character;
      double finalValue;
      short counter;
      double minValue;
      string checkTest;
      bool decimalee = false;
      for (counter = 0; counter <= @string.Length - 1; counter += 1)
      {
        character = @string.Substring(counter, 1);
        if ((character == "0") || (character == "1") || (character == "2") || (character == "3") || (character == "4") || (character == "5") || (character == "6") || (character == "7") || (character == "8") || (character == "9") || ((character == "-") && (allowNegative == true) && (counter == 0)) || ((character == ",") || (character == ".")) && (decimalee == false))
        {
          characters = characters + character;

          if ((character == ",") || (character == "."))
          {
            decimalee = true;
          }
        }
      }

      if (max != 0d)
      {
        // Formatting 12.34 under the current culture reveals its decimal separator, so "3.5"
        // becomes "3,5" where the culture uses a comma, before parsing.
        checkTest = (12.34d).ToString();
        if (checkTest.Contains(","))
        {
          characters = characters.Replace(".", ",");
        }
        else if (checkTest.Contains("."))
        {
          characters = characters.Replace(",", ".");
        }

        finalValue = 0d;
        try
        {
          // Text that cannot be parsed, such as "" or "-", becomes 0 and is then clamped.
          finalValue = System.Convert.ToDouble(characters);
        }
        catch (System.Exception exception)
        {
          exception = exception;
        }

        if (finalValue > max)
        {
          finalValue = max;
        }

        if (allowNegative == true)
        {
          minValue = -max;
          if (finalValue < minValue)
          {
            finalValue = minValue;
          }
        }
        else if (!(allowNegative) && finalValue < 0d)
        {
          finalValue = 0d;
        }

        // The result is formatted under the current culture, so its separator follows the culture
        // rather than the input.
        characters = finalValue.ToString();
      }

      return characters;
    }

    private string GetDoubleFromString(string @string, bool allowNegative)
    {
      return GetDoubleFromString(@string, allowNegative, 0d);
    }
    private string GetDoubleFromString(string @string)
    {
      return GetDoubleFromString(@string, false);
    }

    /// <summary>
    /// Texts shorter than 12 characters are valid only when they parse as an Int64 greater than 0,
    /// so "0", negative values and non-numbers give false. Longer texts are checked in 10-character
    /// chunks that must each parse as an Int64, so their total value may exceed the long range and
    /// need not be positive. For example, "000000000000" gives true.
    /// </summary>
    private bool CheckIntString(string @string)
    {
      short loops;
      byte @yield;
      string length12;
      short counter;
      if (@string.Length < 12)
      {
        try
        {
          if (System.Convert.ToInt64(@string) > 0L)
          {
            @yield = 1;
          }
          else
          {
            @yield = 0;
          }
        }
        catch (System.Exception exception)
        {
          exception = exception;
          return false;
        }
        return @yield != 0;
      }
      // Example: 25 characters give 3 chunks starting at 0, 10 and 20. The padding of 21 zeros
      // keeps the last Substring in range and fills the short final chunk.
      loops = System.Convert.ToInt16(@string.Length / 10 + 1);
      @string += "000000000000000000000";
      for (counter = 0; counter <= loops - 1; counter += 1)
      {
        length12 = @string.Substring(counter * 10, 10);
        try
        {
          System.Convert.ToInt64(length12);
        }
        catch (System.Exception exception)
        {
          exception = exception;
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Removes every selected item, then selects the item that now occupies the lowest removed
    /// index. If that index is past the end, the last item is selected instead, and the list gets
    /// focus. The backward loop keeps the indexes of unvisited items stable. Example: 5 items with
    /// indexes 1 and 3 selected leave 3 items, and the one now at index 1 is selected. With nothing
    /// selected, the last item is selected.
    /// </summary>
    private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
    {
      bool removeHere = true;
      int counter;
      int maxValue = listView.Items.Count - 1;
      for (counter = listView.Items.Count - 1; counter >= 0; counter += -1)
      {
        if (listView.Items[counter].Selected == removeHere)
        {
          // maxValue ends as the lowest removed index, or the last index when nothing is removed.
          if (counter >= maxValue)
          {
            maxValue = maxValue;
          }
          else
          {
            maxValue = counter;
          }

          listView.Items.RemoveAt(counter);
        }
      }

      if (listView.Items.Count >= 1)
      {
        if (listView.Items.Count - 1 < maxValue)
        {
          listView.Items[listView.Items.Count - 1].Selected = true;
        }
        else
        {
          listView.Items[maxValue].Selected = true;
        }

        listView.Select();
      }
    }

    /// <summary>
    /// Builds text such as "Win32NT major.minor.revision.build (name)", with revision placed before
    /// build. Any platform other than the three listed is labelled "WinCE". A name is appended only
    /// for the major/minor pairs tested, and some require an exact build, so version 6.0 with a
    /// build other than 6000 gets no name.
    /// </summary>
    private string GetInformationOsVersion()
    {
      System.OperatingSystem osInformation = System.Environment.OSVersion;
      string result;
      switch (osInformation.Platform)
      {
        case System.PlatformID.Win32NT:
          {
            result = "Win32NT";
            break;
          }

        case System.PlatformID.Win32S:
          {
            result = "Win32S";
            break;
          }

        case System.PlatformID.Win32Windows:
          {
            result = "Win32Windows";
            break;
          }

        default:
          {
            result = "WinCE";
            break;
          }
      }

      if (osInformation.Version != null)
      {
        short build = (short)osInformation.Version.Build;
        short major = (short)osInformation.Version.Major;
        short minor = (short)osInformation.Version.Minor;
        // The revision comes from the OS version and is kept as int.
        int revision = osInformation.Version.Revision;
        result = result + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();

        if (major == 4)
        {
          if (minor == 1)
          {
            result = result + " (WinNT)";
          }
          else if (minor == 10)
          {
            result = result + " (Windows 98)";
          }
          else if (minor == 90)
          {
            result = result + " (Windows Me)";
          }
        }
        else if (major == 5)
        {
          if (minor == 0)
          {
            result = result + " (Windows 2000)";
          }
          else if (minor == 1)
          {
            if (build == 2600)
            {
              result = result + " (Windows XP)";
            }
          }
          else if ((minor == 2) && (build == 3790))
          {
            result = result + " (Windows XP 64-bit)";
          }
        }
        else if (major == 6)
        {
          if (minor == 0)
          {
            if (build == 6000)
            {
              result = result + " (Vista / Win2008Server)";
            }
          }
          else if (minor == 1)
          {
            if (build >= 7600)
            {
              result = result + " (Windows 7 / Win2008Server R2)";
            }
          }
          else if (minor == 2)
          {
            result = result + " (Windows 8 / Win2012Server)";
          }
          else if (minor == 3)
          {
            result = result + " (Windows 8.1 / Win2012Server R2)";
          }
        }
        else if (major == 10)
        {
          result = result + " (Windows 10)";
        }
      }
      return result;
    }

    private string GetInformationIpAddress()
    {
      string hostname = "";
      string[] numbers;
      short counter;
      string iPAddress;
      string IPAddress;
      System.Net.IPHostEntry myHostName;
      try
      {
        hostname = System.Net.Dns.GetHostName();
      }
      catch (System.Exception exception)
      {
        DateTime now = DateTime.Now;
        SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
        return "";
      }
      myHostName = System.Net.Dns.GetHostEntry(hostname);

      for (counter = 0; counter <= myHostName.AddressList.Length - 1; counter += 1)
      {
        iPAddress = myHostName.AddressList[counter].ToString();
        if (iPAddress == "127.0.0.1")
        {
          return "";
        }

        // Dots become spaces so that CountWords and GetWords see the four parts as words.
        IPAddress = iPAddress.Replace(".", " ");
        if (CountWords(IPAddress) == 4)
        {
          numbers = new string[4];
          numbers = GetWords(IPAddress);

          if ((numbers[0].Length < 4) && (numbers[1].Length < 4) && (numbers[2].Length < 4) && (numbers[3].Length < 4))
          {
            try
            {
              // A part that ToInt16 cannot parse throws, and the catch moves on to the next
              // address.
              if ((System.Convert.ToInt16(numbers[0]) < 1000) && (System.Convert.ToInt16(numbers[1]) < 1000) && (System.Convert.ToInt16(numbers[2]) < 1000) && (System.Convert.ToInt16(numbers[3]) < 1000))
              {
                return iPAddress;
              }
            }
            catch (Exception exception)
            {
              exception = exception;
            }
          }
        }

      }

      return "";
    }

    /// <summary>
    /// Null gives "". Apostrophes become '´' and curly braces become parentheses before truncation.
    /// Example: "O'Neil {x}" with maxLength 6 gives "O´Neil".
    /// </summary>
    private string ProperSqlString(string text, int maxLength)
    {
      if (text == null)
      {
        return "";
      }

      text = text.Replace("'", "´");
      text = text.Replace("'", "´");
      text = text.Replace("{", "(");
      text = text.Replace("}", ")");

      if (text.Length > maxLength)
      {
        text = text.Substring(0, maxLength);
      }

      return text;
    }
    private string ProperSqlString(string text)
    {
      // The large default length leaves any realistic text untruncated.
      return ProperSqlString(text, 999999999);
    }

    /// <summary>
    /// The discount is a percentage, so 10 becomes the factor 0.9. When billIntervallDays is below
    /// 1, billIntervall counts months of a yearly price; otherwise days are used over a 366-day
    /// year. Example: price 1200, amount 2, discount 10 and 3 months give 540.00. With 30 days
    /// instead, the result is 64800 / 366 = 177.049…, rounded to 177.05.
    /// </summary>
    private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
    {
      double calcPrice;

      discount = (100.0d - discount) / 100.0d;

      if (billIntervallDays < 1)
      {
        calcPrice = amount * billIntervall * price * discount / 12.0d;
      }
      else
      {
        calcPrice = amount * billIntervallDays * price * discount / 366d;
      }

      // Convert.ToInt64 rounds to the nearest whole number, so this rounds to cents.
      return System.Convert.ToDouble(System.Convert.ToInt64(calcPrice * 100d)) / 100d;
    }

    /// <summary>
    /// Not rounded: price 100 at 25 % VAT gives 125.
    /// </summary>
    private double CalculatePriceInclVat(double price, double vat)
    {
      return (vat + 100.0d) * price / 100d;
    }

    /// <summary>
    /// Inverse of CalculatePriceInclVat: 125 at 25 % gives 100, also unrounded.
    /// </summary>
    private double CalculatePriceExclVat(double priceIncl, double vat)
    {
      return 100d / (vat + 100.0d) * priceIncl;
    }

    /// <summary>
    /// Rounded to cents: 19.99 at 25 % gives 4.9975, which becomes 5.00.
    /// </summary>
    private double CalculateVat(double price, double vat)
    {
      return System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100d * 100d)) / 100d;
    }

    /// <summary>
    /// Rounded to cents: price 50, amount 3 and discount 10 give 135.00.
    /// </summary>
    private double CalculateServicePrice(double price, double amount, double discount)
    {
      return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100d - discount) / 100d) * 100d)) / 100d;
    }

    /// <summary>
    /// Returns a new array increase elements longer, with the old values copied in order and new
    /// slots set to "". The sibling methods below do the same for their types, filling new slots
    /// with 0 or false, apart from the DateTime version.
    /// </summary>
    private string[] IncreaseStringArray(string[] oldArray, int increase)
    {
      int counter;

      int lengthOld = oldArray.Length;

      string[] newArray = new string[lengthOld + increase];

      for (counter = 0; counter <= lengthOld - 1; counter += 1)
      {
        newArray[counter] = oldArray[counter];
      }
      for (counter = oldArray.Length; counter <= newArray.Length - 1; counter += 1)
      {
        newArray[counter] = "";
      }

      return newArray;
    }

    private int[] IncreaseInt32Array(int[] oldArray, int increase)
    {
      int counter;

      int lengthOld = oldArray.Length;

      int[] newArray = new int[lengthOld + increase];

      for (counter = 0; counter <= lengthOld - 1; counter += 1)
      {
        newArray[counter] = oldArray[counter];
      }
      for (counter = oldArray.Length; counter <= newArray.Length - 1; counter += 1)
      {
        newArray[counter] = 0;
      }

      return newArray;
    }

    private short[] IncreaseInt16Array(short[] oldArray, int increase)
    {
      int counter;

      int lengthOld = oldArray.Length;

      short[] newArray = new short[lengthOld + increase];

      for (counter = 0; counter <= lengthOld - 1; counter += 1)
      {
        newArray[counter] = oldArray[counter];
      }
      for (counter = oldArray.Length; counter <= newArray.Length - 1; counter += 1)
      {
        newArray[counter] = 0;
      }

      return newArray;
    }

    private long[] IncreaseInt64Array(long[] oldArray, int increase)
    {
      int counter;

      int lengthOld = oldArray.Length;

      long[] newArray = new long[lengthOld + increase];

      for (counter = 0; counter <= lengthOld - 1; counter += 1)
      {
        newArray[counter] = oldArray[counter];
      }
      for (counter = oldArray.Length; counter <= newArray.Length - 1; counter += 1)
      {
        newArray[counter] = 0L;
      }

      return newArray;
    }

    private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
    {
      int counter;

      int lengthOld = oldArray.Length;

      bool[] newArray = new bool[lengthOld + increase];

      for (counter = 0; counter <= lengthOld - 1; counter += 1)
      {
        newArray[counter] = oldArray[counter];
      }
      for (counter = oldArray.Length; counter <= newArray.Length - 1; counter += 1)
      {
        newArray[counter] = false;
      }

      return newArray;
    }

    private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
    {
      int counter;

      int lengthOld = oldArray.Length;

      DateTime[] newArray = new DateTime[lengthOld + increase];

      for (counter = 0; counter <= lengthOld - 1; counter += 1)
      {
        newArray[counter] = oldArray[counter];
      }
      for (counter = oldArray.Length; counter <= newArray.Length - 1; counter += 1)
      {
        // DateTime.Now is read once per new slot, so filled dates can differ slightly from each
        // other.
        DateTime now = DateTime.Now;

        newArray[counter] = now;
      }

      return newArray;
    }

    private double[] IncreaseDoubleArray(double[] oldArray, int increase)
    {
      int counter;

      int lengthOld = oldArray.Length;

      double[] newArray = new double[lengthOld + increase];

      for (counter = 0; counter <= lengthOld - 1; counter += 1)
      {
        newArray[counter] = oldArray[counter];
      }
      for (counter = oldArray.Length; counter <= newArray.Length - 1; counter += 1)
      {
        newArray[counter] = 0.0d;
      }

      return newArray;
    }

    /// <summary>
    /// Uncanceled agreements get an end 100 periods of length months after the start. For a
    /// canceled one, the end starts one period after the start and moves forward a whole period at
    /// a time until it is no earlier than cancelDate plus cancelTime months, with at most 999
    /// steps. Example in months from the start: length 12, canceled at month 14 and notice 3 give a
    /// notice end at month 17, so the end moves from 12 to 24.
    /// </summary>
    private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
    {
      short loops;
      DateTime newEndDate;
      if (canceled == false)
      {
        return agreementStart.AddMonths(length * 100);
      }

      newEndDate = agreementStart.AddMonths(length);

      for (loops = 0; loops <= 998; loops += 1)
      {
        // The test does not depend on loops, so once the end passes the notice date the remaining
        // iterations change nothing. A length of 0 never moves the end.
        if (cancelDate.AddMonths(cancelTime) > newEndDate)
        {
          newEndDate = agreementStart.AddMonths(length * (loops + 2));
        }
      }
      return newEndDate;
    }

    /// <summary>
    /// Shows the message text chosen by selectedLanguage, using strStandard_Message as the caption
    /// and no owner window.
    /// </summary>
    private void NoUserAccessMessage()
    {
      string message;
      if (selectedLanguage == "en")
      {
        message = "The user has no permission.";
      }
      else if (selectedLanguage == "no")
      {
        message = "Brukeren mangler tillatelse.";
      }
      else if (selectedLanguage == "de")
      {
        message = "Brugeren mangler tilladelse.";
      }
      else if (selectedLanguage == "fi")
      {
        message = "Käyttäjälle puuttuu lupa.";
      }
      else
      {
        message = "Användaren saknar behörighet.";
      }

      System.Windows.Forms.MessageBox.Show(message, strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
    }

    private string GetStringFromInternetAddress(string address)
    {
      short counter;
      string newAddress;
      string[] words;

      string origAddress = address;
      // Text without a dot is returned unchanged.
      if (!address.Contains("."))
      {
        return address;
      }

      address = address.Replace(".", " ");

      for (counter = 0; counter <= address.Length - 1; counter += 1)
      {
        if (address.Substring(counter, 1) == "@")
        {
          address = address.Substring(0, counter);
          break;
        }
      }
      if (string.IsNullOrEmpty(address.Trim()))
      {
        return origAddress;
      }

      words = GetWords(address, " ");
      newAddress = "";
      for (counter = 0; counter <= words.Length - 1; counter += 1)
      {
        if ((words[counter].Length > 4) && !(words[counter].Contains(":")) && !(words[counter].Contains("/")) && !(words[counter].Contains(",")))
        {
          if (newAddress != "")
          {
            newAddress = newAddress + " ";
          }

          newAddress = newAddress + words[counter];
        }
      }

      if (newAddress == "")
      {
        return origAddress;
      }
      return newAddress;
    }

    /// <summary>
    /// Appends the time as text, the internal description and the exception message as three
    /// BinaryWriter strings to ErrorLog.bin in binDirectory. A failed attempt, for example on a
    /// file locked elsewhere, waits timeBetweenSaveLoad milliseconds and retries, up to
    /// maxSaveAttempts times in total. The method returns true on the first success and false
    /// otherwise.
    /// </summary>
    private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
    {
      System.IO.FileStream stream = null;
      System.IO.BinaryWriter writer;
      int counter = 0;

      while (counter < maxSaveAttempts)
      {
        try
        {
          stream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
          writer = new System.IO.BinaryWriter(stream);
          writer.Write(dateTime.ToString());
          writer.Write(internalError);
          writer.Write(exceptionError);
          stream.Close();
          return true;
        }
        catch (System.Exception exception)
        {
          exception = exception;
          try
          {
            // stream is still null when the first FileStream could not be opened. Close then
            // throws, and that is caught here.
            stream.Close();
          }
          catch (System.Exception exception2)
          {
            exception2 = exception2;
          }
          System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
        }

        counter += 1;
      }
      // With maxSaveAttempts at 0 or below, no attempt is made and this Close on a null stream
      // throws into the catch, so the result is false.
      try
      {
        stream.Close();
      }
      catch (System.Exception exception3)
      {
        exception3 = exception3;
      }
      return false;
    }

    /// <summary>
    /// Pairs with ProcessStop to show a wait cursor over this form during longer work; each call
    /// must be matched to restore the default cursor.
    /// </summary>
    public void ProcessStart()
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
    }

    public void ProcessStop()
    {
      this.Cursor = System.Windows.Forms.Cursors.Default;
    }

      /// <summary>
      /// Finds the round-off between the formatted price including VAT and the formatted VAT plus
      /// price excluding VAT. Each value is passed through ConvertToPrice for the currency, its
      /// separators are set to the culture's decimal character, and it is parsed back. Only the
      /// price including VAT is formatted with the third argument true. A non-zero difference is
      /// pushed 0.00001 further from zero, so 0.005 becomes 0.00501 and −0.005 becomes −0.00501.
      /// </summary>
      private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
    {
      bool convertDecimalCharactersDone = true;
      string strDecimalCharacter = "";
      double dblRoundOff;

      var test = 1.2;
      string strTest = System.Convert.ToString(test);
      if (strTest.Contains(",") == convertDecimalCharactersDone)
      {
        strDecimalCharacter = ",";
      }
      if (strTest.Contains(".") == convertDecimalCharactersDone)
      {
        strDecimalCharacter = ".";
      }

      var strVat = dblVat;
      dblVat = System.Convert.ToDouble(ConvertToPrice(currency, strVat.ToString(), false, false).Replace(",", strDecimalCharacter).Replace(".", strDecimalCharacter));
      var strPriceExcl = dblPriceExcl;
      dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, strPriceExcl.ToString(), false, false).Replace(",", strDecimalCharacter).Replace(".", strDecimalCharacter));
      var strPriceIncl = dblPriceIncl;
      dblRoundOff = System.Convert.ToDouble(ConvertToPrice(currency, strPriceIncl.ToString(), true, false).Replace(",", strDecimalCharacter).Replace(".", strDecimalCharacter)) - dblVat - dblPriceExcl;
      if (dblRoundOff > 0.0d)
      {
        dblRoundOff = dblRoundOff + 0.00001d;
      }
      else if (dblRoundOff < 0)
      {
        dblRoundOff = dblRoundOff - 0.00001d;
      }
      return dblRoundOff;
    }

    /// <summary>
    /// Returns true when every character is in the accepted set: '.', digits, letters, ^ _ ` { | }
    /// ~, ! # $ % &amp; ', * + - / = ?, and '@' only when email is true. A space, quote,
    /// parenthesis, comma, colon, semicolon, angle bracket, square bracket or backslash gives
    /// false, so "a b" fails. An empty string gives true. Encoding.ASCII turns each non-ASCII
    /// character into '?' (63), which is accepted.
    /// </summary>
    private bool CheckValidInternetCharacters(string @string, bool email)
    {
      bool dontCheck = true;
      byte characterCode;
      int character;
      int maxValue;
      byte[] asciiText = System.Text.Encoding.ASCII.GetBytes(@string);
      character = 0;

      maxValue = asciiText.Length;
      if (0 < maxValue)
      {
        do
        {
          characterCode = asciiText[character];
          switch (characterCode)
          {
            case 46: // .
            case 48: // 0
            case 49: // 1
            case 50: // 2
            case 51: // 3
            case 52: // 4
            case 53: // 5
            case 54: // 6
            case 55: // 7
            case 56: // 8
            case 57: // 9
            case 65: // A
            case 66: // B
            case 67: // C
            case 68: // D
            case 69: // E
            case 70: // F
            case 71: // G
            case 72: // H
            case 73: // I
            case 74: // J
            case 75: // K
            case 76: // L
            case 77: // M
            case 78: // N
            case 79: // O
            case 80: // P
            case 81: // Q
            case 82: // R
            case 83: // S
            case 84: // T
            case 85: // U
            case 86: // V
            case 87: // W
            case 88: // X
            case 89: // Y
            case 90: // Z
            case 94: // ^
            case 95: // _
            case 96: // `
            case 97: // a
            case 98: // b
            case 99: // c
            case 100: // d
            case 101: // e
            case 102: // f
            case 103: // g
            case 104: // h
            case 105: // i
            case 106: // j
            case 107: // k
            case 108: // l
            case 109: // m
            case 110: // n
            case 111: // o
            case 112: // p
            case 113: // q
            case 114: // r
            case 115: // s
            case 116: // t
            case 117: // u
            case 118: // v
            case 119: // w
            case 120: // x
            case 121: // y
            case 122: // z
            case 123: // {
            case 124: // |
            case 125: // }
            case 126: // ~
            case 140: // Œ
            case 142: // Ž
            case 156: // œ
            case 158: // ž
            case 159: // Ÿ
            case 192: // À
            case 193: // Á
            case 194: // Â
            case 195: // Ã
            case 196: // Ä
            case 197: // Å
            case 198: // Æ
            case 199: // Ç
            case 200: // È
            case 201: // É
            case 202: // Ê
            case 203: // Ë
            case 204: // Ì
            case 205: // Í
            case 206: // Î
            case 207: // Ï
            case 208: // Ð
            case 209: // Ñ
            case 210: // Ò
            case 211: // Ó
            case 212: // Ô
            case 213: // Õ
            case 214: // Ö
            case 215: // ×
            case 216: // Ø
            case 217: // Ù
            case 218: // Ú
            case 219: // Û
            case 220: // Ü
            case 221: // Ý
            case 222: // Þ
            case 223: // ß
            case 224: // à
            case 225: // á
            case 226: // â
            case 227: // ã
            case 228: // ä
            case 229: // å
            case 230: // æ
            case 231: // ç
            case 232: // è
            case 233: // é
            case 234: // ê
            case 235: // ë
            case 236: // ì
            case 237: // í
            case 238: // î
            case 239: // ï
            case 240: // ð
            case 241: // ñ
            case 242: // ò
            case 243: // ó
            case 244: // ô
            case 245: // õ
            case 246: // ö
            case 247: // ÷
            case 248: // ø
            case 249: // ù
            case 250: // ú
            case 251: // û
            case 252: // ü
            case 253: // ý
            case 254: // þ
            case 255: // ÿ
              {
                break;
              }

            case 33: // !
            case 35: // #
            case 36: // $
            case 37: // %
            case 38: // &
            case 39: // '
              {
                break;
              }

            case 42: // *
            case 43: // +
            case 45: // -
            case 47: // /
            case 61: // =
            case 63: // ?
              {
                break;
              }

            default:
              {
                // dontCheck is true, so '@' passes only for email checks.
                if ((characterCode == 64) && (email == dontCheck))
                {
                  break;
                }

                return false;
              }
          }

          character = character + 1;
        } while (character < maxValue);
      }
      return true;
    }

    private bool CheckValidInternetCharacters(string @string)
    {
      // The default allows '@'.
      return CheckValidInternetCharacters(@string, true);
    }

    /// <summary>
    /// Sets the step to match the current value: below 20 the step is 1, below 200 it is 10, below
    /// 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000. A value of 150
    /// therefore steps by 10, and values of 200000 or more keep their current Increment.
    /// </summary>
    private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
    {
      int level1 = 20;
      decimal increment1 = 1;
      int level2 = 200;
      decimal increment2 = 10;
      int level3 = 2000;
      decimal increment3 = 100;
      int level4 = 20000;
      decimal increment4 = 1000;
      int level5 = 200000;
      decimal increment5 = 10000;

      if (numericUpDown.Value < level1)
      {
        numericUpDown.Increment = increment1;
      }
      else if (numericUpDown.Value < level2)
      {
        numericUpDown.Increment = increment2;
      }
      else if (numericUpDown.Value < level3)
      {
        numericUpDown.Increment = increment3;
      }
      else if (numericUpDown.Value < level4)
      {
        numericUpDown.Increment = increment4;
      }
      else if (numericUpDown.Value < level5)
      {
        numericUpDown.Increment = increment5;
      }
    }

    private void ValidateLabelChange(System.Windows.Forms.Label label)
    {
      // colorChangedText marks a label whose value the user has edited.
      label.ForeColor = colorChangedText;
    }

    private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
    {
      // Both calendar colours take colorChangedText to mark the picker as edited.
      dateTimePicker.CalendarTitleForeColor = colorChangedText;
      dateTimePicker.CalendarForeColor = colorChangedText;
    }

    /// <summary>
    /// Trims the text and strips its leading zeros. "007" becomes "7", "000" becomes "", and " 0.5"
    /// becomes ".5". The loop runs at most once per original character and stops at the first
    /// non-zero.
    /// </summary>
    private string RemoveInitialZeros(string @string)
    {
      @string = @string.Trim();
      int counter;
      int loops = @string.Length;
      for (counter = 0; counter <= loops - 1; counter += 1)
      {
        if ((@string.Length > 0) && (@string.Substring(0, 1) == "0"))
        {
          @string = @string.Substring(1, @string.Length - 1);
        }
        else
        {
          break;
        }
      }
      return @string;
    }
  }
}
