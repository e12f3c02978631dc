/*
 * Helpers for a Windows Forms form. They keep a form inside the screens' working area and scale
 * its minimum size, compute a mod-11 check character, and filter typed text into integer or
 * decimal strings with optional clamping. They also do price, VAT and discount arithmetic rounded
 * to two decimals, grow typed arrays, and handle small UI and system tasks such as removing
 * selected list items, showing a localized permission message, reading OS and IP details and
 * appending to a binary error log. The methods are mostly independent and rely on shared form
 * state: selectedLanguage, the auto-scale ratios, binDirectory, the save retry settings and
 * colorChangedText. Short overloads fill in default arguments and delegate to the full versions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
  /// <summary>
  /// Summary description for the form MassUpdateString.
  /// </summary>

  public partial class MassUpdateString : System.Windows.Forms.Form
  {
    /// <summary>
    /// Treats the screens as one row: totalWidth is the sum of every working-area width and
    /// standardHeight is the primary screen's working-area height. The 700 is kept only if no
    /// screen reports Primary. A form whose top-left corner lies within 3 pixels of, or past, those
    /// far edges triggers a localized Yes/No prompt. After that the method clamps the position,
    /// then shrinks the size to fit, and last enlarges MinimumSize by a share of the auto-scale
    /// ratio.
    /// </summary>
    void CheckFormValues(Form form, double ratioX, double ratioY)
    {
      bool primary = true;
      short i;
      string question;
      const int standardWidth = 700;
      int standardHeight = standardWidth;
      int totalWidth = 0;
      System.Drawing.Size adjustSizeSize;

      foreach (Screen screen in Screen.AllScreens)
      {
        if (screen.Primary == primary)
        {
          standardHeight = screen.WorkingArea.Height;
        }
        totalWidth += screen.WorkingArea.Width;
      }

      // The 3-pixel slack means a corner at X = totalWidth - 2 already counts as outside.
      if (totalWidth < form.Location.X + 3 || standardHeight < form.Location.Y + 3)
      {
        if (selectedLanguage == "en")
        {
          question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
        }
        else if (selectedLanguage == "no")
        {
          question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
        }
        else if (selectedLanguage == "de")
        {
          question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
        }
        else if (selectedLanguage == "fi")
        {
          question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
        }
        else
        {
          question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
        }
        // Answering No returns at once, so none of the clamping or minimum-size scaling below runs
        // either.
        if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
          return;
        }
        form.Location = new Point(3, 3);
      }

      // Example: totalWidth 1920, width 800, X 1500 gives 2300 > 1920, so newLeft = 1120. A form
      // 2000 wide would give -80, which is raised to the 3-pixel margin.
      if (form.Width + form.Location.X > totalWidth)
      {
        int newLeft = totalWidth - form.Width;
        if (newLeft < 3)
        {
          newLeft = 3;
        }

        form.Location = new Point(newLeft, form.Location.Y);
      }
      if (form.Height + form.Location.Y > standardHeight)
      {
        // Same clamp for the bottom edge, computed in a short. Example: standardHeight 1040,
        // height 900, Y 300 gives 1200 > 1040, so i = 140 becomes the new Y.
        i = (short)(standardHeight - form.Height);
        short lif;
        if (i < 3)
        {
          lif = 3;
        }
        else
        {
          lif = i;
        }
        i = lif;
        form.Location = new Point(form.Location.X, i);
      }
      // Coordinates left of or above all screens are reset to the 3-pixel margin after the
      // far-edge clamps, so a form larger than the area ends up at the near edge.
      if (form.Location.X < SystemInformation.VirtualScreen.Left)
      {
        form.Location = new Point(3, form.Location.Y);
      }
      if (form.Location.Y < SystemInformation.VirtualScreen.Top)
      {
        form.Location = new Point(form.Location.X, 3);
      }

      // A form wider than all screens is cut to totalWidth minus 6 (3 pixels each side). It is
      // never cut below MinimumSize.Width, so a large minimum can leave it wider than the area.
      if (form.Width > totalWidth)
      {
        i = (short)(totalWidth - 6);
        if (i < form.MinimumSize.Width)
        {
          i = (short)form.MinimumSize.Width;
        }
        // The Size(Point) constructor takes X as width and Y as height, so only the width changes
        // here.
        adjustSizeSize = new System.Drawing.Size(new Point(i, form.Height));
        form.Size = adjustSizeSize;
      }
      if (form.Height > standardHeight)
      {
        i = (short)(standardHeight - 6);
        if (i < form.MinimumSize.Height)
        {
          i = (short)form.MinimumSize.Height;
        }
        adjustSizeSize = new System.Drawing.Size(new Point(form.Width, i));
        form.Size = adjustSizeSize;
      }

      // Scaling runs only when an auto-scale ratio exceeds 1 and the form can be resized along at
      // least one axis (minimum differs from maximum).
      if ((autoScaleRatioX > 1 || autoScaleRatioY > 1) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height))
      {
        double autoScaleRatioNewX, autoScaleRatioNewY;
        int minWidth, minHeight;

        // Only a fraction of the auto-scale growth is applied. Example: autoScaleRatioX 1.5 with
        // ratioX 0.25 gives 0.5 * 0.25 + 1 = 1.125. autoScaleRatioY 1.5 with the default ratioY
        // 0.5 gives 1.25.
        autoScaleRatioNewX = (autoScaleRatioX - 1) * ratioX + 1;
        autoScaleRatioNewY = (autoScaleRatioY - 1) * ratioY + 1;
        minWidth = form.MinimumSize.Width;
        minHeight = form.MinimumSize.Height;

        if (form.MinimumSize.Width != form.MaximumSize.Width)
        {
          // Example: a minimum width of 400 at 1.125 becomes 450. It is then capped at
          // MaximumSize.Width unless that is 0, which Windows Forms treats as no maximum.
          minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * autoScaleRatioNewX);

          if (minWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
          {
            minWidth = form.MaximumSize.Width;
          }
        }

        if (form.MinimumSize.Height != form.MaximumSize.Height)
        {
          minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * autoScaleRatioNewY);

          if (minHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
          {
            minHeight = form.MaximumSize.Height;
          }
        }
        // An axis with a fixed size (minimum equal to maximum) keeps its original minimum.
        form.MinimumSize = new System.Drawing.Size(minWidth, minHeight);
      }
    }
    /// <summary>
    /// Default weighting: a quarter of the horizontal and half of the vertical auto-scale growth.
    /// </summary>
    void CheckFormValues(Form form)
    {
      CheckFormValues(form, 0.25, 0.5);
    }
    /// <summary>
    /// Digits are read right to left and multiplied by weights, and the check character is 11 minus
    /// the remainder of the sum divided by 11. Without multipliers the weights cycle 2, 3, 4, 5, 6,
    /// 7, 2, and so on. With multipliers, the first multiplier weights the rightmost digit. A
    /// remainder of 0 gives "0", and a result of 10 (remainder 1) gives charX. Example: "123" with
    /// default weights sums 3*2 + 2*3 + 1*4 = 16. 16 mod 11 = 5, so the result is "6".
    /// </summary>
    string GetMod11(string number, string multipliers, string charX)
    {
      short i, j;
      int sum = 0;
      int[] n;
      double dblSum, dblMod;

      // Both inputs are filtered first. An empty filtered number returns "" before any weighting.
      multipliers = OnlyKeepNumbersInString(multipliers);
      number = OnlyKeepNumbersInString(number);
      if (string.IsNullOrEmpty(number))
      {
        return "";
      }
      // The multiplier string is doubled until it is longer than the number, so every digit has a
      // weight.
      if (multipliers.Length > 0)
      {
        // Example: multipliers "21" for a five-digit number grows to "2121" and then to
        // "21212121". The counter i does not affect the loop.
        for (i = 0; multipliers.Length < number.Length; ++i)
        {
          multipliers = multipliers + multipliers;
        }
      }

      n = new int[number.Length];
      for (i = 0; i < n.Length; ++i)
      {
        n[i] = 0;
      }
      for (i = 0; i < number.Length; ++i)
      {
        // n[0] holds the last digit of the number, so weights are applied from the right.
        n[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
      }

      j = 2;
      if (multipliers == "")
      {
        for (i = 0; i < n.Length; ++i)
        {
          sum = (n[i] * j) + sum;
          ++j;
          short num;
          if (j <= 7)
          {
            num = j;
          }
          else
          {
            num = 2;
          }
          j = num;
        }
      }
      else
      {
        for (i = 0; i < n.Length; ++i)
        {
          sum = (Convert.ToInt32(multipliers.Substring(i, 1)) * n[i]) + sum;
        }
      }
      // dblMod is the fractional part of sum / 11, that is remainder / 11, recovered in floating
      // point.
      dblSum = Convert.ToDouble(sum) / 11;
      dblMod = dblSum - (double)(sum / 11);
      // The tolerance absorbs rounding error in the division when the remainder is exactly 0.
      if (dblMod < 0.001 && dblMod > -0.001)
      {
        return "0";
      }
      // Multiplying back by 11 turns the fraction into the remainder. Convert.ToInt16 then rounds
      // away leftovers such as 4.9999999.
      dblMod = 11 - (dblMod * 11);
      if (Convert.ToInt16(dblMod) == 10)
      {
        return charX;
      }
      short num1 = Convert.ToInt16(dblMod);
      return num1.ToString();
    }
    string GetMod11(string number, string multipliers)
    {
      return GetMod11(number, multipliers, "X");
    }
    string GetMod11(string number)
    {
      return GetMod11(number, "", "X");
    }

    /// <summary>
    /// Keeps only digits, plus a leading minus sign when allowNegative is set or min is below
    /// zero. The minus sign counts only at position 0 after trimming.
    /// </summary>
    string GetIntFromString(string @string, bool allowNegative, long max, long min)
    {
      const bool ALLOWED = true;
      short i;
      string onePart, strInt;
      bool negative;

      // A negative range or an explicit allowNegative enables a leading minus sign.
      if (min < 0 || allowNegative)
      {
        negative = true;
      }
      else
      {
        negative = false;
      }
      @string = @string.Trim();
      strInt = "";
      for (i = 0; i < @string.Length; ++i)
      {
        onePart = @string.Substring(i, 1);
        if (onePart == "0" || onePart == "1" || onePart == "2" || onePart == "3" || onePart == "4" || onePart == "5" || onePart == "6" || onePart == "7" || onePart == "8" || onePart == "9" || (onePart == "-" && negative == ALLOWED && i == 0))
        {
          strInt = strInt + onePart;
        }
      }

      // With max 0 and min not below 0, the filtered text is returned unparsed. It may then be
      // empty, a lone "-", or keep leading zeros.
      if (max > 0 || min < 0)
      {
        long lngInt = 0;
        // Parse failure (empty text, a lone "-", or more digits than a long holds) leaves 0, which
        // is then clamped. Example: "12a3" with max 100 and min 0 filters to "123" and is clamped
        // to "100".
        try
        {
          lngInt = Convert.ToInt64(strInt);
        }
        catch (Exception)
        {
        }
        if (lngInt > max)
        {
          lngInt = max;
        }
        else if (lngInt < min)
        {
          lngInt = min;
        }

        strInt = lngInt.ToString();
      }

      return strInt;
    }
    /// <summary>
    /// allowNegative gives the symmetric range [-max, max]; otherwise the range is [0, max].
    /// </summary>
    string GetIntFromString(string @string, bool allowNegative, long max)
    {
      const bool ALLOWED = true;

      if (allowNegative == ALLOWED)
      {
        return GetIntFromString(@string, ALLOWED, max, -max);
      }
      else
      {
        return GetIntFromString(@string, allowNegative, max, 0);
      }
    }
    /// <summary>
    /// Max 0 means no range, so this overload and the next one only filter characters.
    /// </summary>
    string GetIntFromString(string @string, bool allowNegative)
    {
      return GetIntFromString(@string, allowNegative, 0);
    }
    string GetIntFromString(string @string)
    {
      return GetIntFromString(@string, false, 0);
    }

    /// <summary>
    /// Keeps digits, a leading minus sign when allowed, and only the first "," or "." found. When
    /// max is not 0, the text is parsed in the current culture and clamped to [-max, max] or to [0,
    /// max]. Example: "1.234,5" keeps "1.2345", because the later comma is dropped, and parses as
    /// 1.2345.
    /// </summary>
    string GetDoubleFromString(string @string, bool allowNegative, double max)
    {
      const bool ALLOWED = true;
      double temp;
      string onePart, doubleFromString, stringValue;
      short i;
      bool commaEntered = false;

      @string = @string.Trim();
      doubleFromString = "";
      for (i = 0; i < @string.Length; ++i)
      {
        onePart = @string.Substring(i, 1);
        if (onePart == "0" || onePart == "1" || onePart == "2" || onePart == "3" || onePart == "4" || onePart == "5" || onePart == "6" || onePart == "7" || onePart == "8" || onePart == "9" ||
          (onePart == "-" && allowNegative == ALLOWED && i == 0))
        {
          doubleFromString = doubleFromString + onePart;
        }
        else if ((onePart == "," || onePart == ".") && commaEntered == false)
        {
          doubleFromString = doubleFromString + onePart;
          commaEntered = true;
        }
      }

      if (max != 0)
      {
        // Formatting 12.34 in the current culture shows which decimal separator it uses, and the
        // kept separator is rewritten to match before parsing.
        double doubleValue = 12.34;
        stringValue = doubleValue.ToString();
        if (stringValue.Contains(","))
        {
          doubleFromString = doubleFromString.Replace(".", ",");
        }
        else if (stringValue.Contains("."))
        {
          doubleFromString = doubleFromString.Replace(",", ".");
        }

        double doubleResult = 0;
        // A parse failure (such as empty text or a lone "-") leaves 0, which then passes through
        // the clamps.
        try
        {
          doubleResult = Convert.ToDouble(doubleFromString);
        }
        catch (Exception)
        {
        }

        if (doubleResult > max)
        {
          doubleResult = max;
        }
        if (allowNegative == ALLOWED)
        {
          temp = -max;
          if (doubleResult < temp)
          {
            doubleResult = temp;
          }
        }
        else if (allowNegative == false && doubleResult < 0)
        {
          doubleResult = 0;
        }

        doubleFromString = doubleResult.ToString();
      }

      return doubleFromString;
    }
    string GetDoubleFromString(string @string, bool allowNegative)
    {
      return GetDoubleFromString(@string, allowNegative, 0.0);
    }
    string GetDoubleFromString(string @string)
    {
      return GetDoubleFromString(@string, false);
    }

    /// <summary>
    /// Strings under 12 characters are valid only if they parse as a long greater than 0, so "0"
    /// and negative values return false. Longer strings are checked in 10-character chunks that
    /// must each parse, with no sign or range check on the whole value.
    /// </summary>
    bool CheckIntString(string @string)
    {
      short i;
      byte numLongs;
      bool returnVariable;
      string longString;
      short loops;

      if (@string.Length < 12)
      {
        try
        {
          if (Convert.ToInt64(@string) > 0)
          {
            numLongs = 1;
          }
          else
          {
            numLongs = 0;
          }
        }
        catch (Exception)
        {
          return false;
        }
      }
      else
      {
        // Example: 25 characters gives 3 chunks covering positions 0 to 29. The 21 padding zeros
        // keep the last chunk within the string.
        loops = (short)((@string.Length / 10) + 1);
        @string = @string + "000000000000000000000";
        for (i = 0; i < loops; ++i)
        {
          longString = @string.Substring(i * 10, 10);
          try
          {
            Convert.ToInt64(longString);
          }
          catch (Exception)
          {
            returnVariable = false;
            return returnVariable;
          }
        }
        return true;
      }

      if (numLongs > 0)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not shift items not yet visited, and records the lowest
    /// removed index. The item that then occupies that index is selected, or the last item if the
    /// removal ran past the end. Example: five items with 1 and 3 selected leave three items, and
    /// the old item 2, now at index 1, gets selected. With nothing selected, the last item is
    /// selected.
    /// </summary>
    void RemoveSelectedItems(ListView listView)
    {
      const bool SELECTED = true;
      int firstSelectedIndex = listView.Items.Count - 1;
      for (int i = listView.Items.Count - 1; i > -1; --i)
      {
        if (listView.Items[i].Selected == SELECTED)
        {
          if (i < firstSelectedIndex)
          {
            firstSelectedIndex = i;
          }
          listView.Items.RemoveAt(i);
        }
      }
      if (listView.Items.Count >= 1)
      {
        if (listView.Items.Count - 1 < firstSelectedIndex)
        {
          listView.Items[listView.Items.Count - 1].Selected = true;
        }
        else
        {
          listView.Items[firstSelectedIndex].Selected = true;
        }
        listView.Select();
      }
    }

    /// <summary>
    /// Builds a text of the form "platform major.minor.revision.build (name)". The revision comes
    /// from the OS version. Minor-version constants are reused across major versions, so
    /// VISTA_2008 and WINDOWS_2000 are both 0.
    /// </summary>
    string GetInformationOsVersion()
    {
      string str;
      const short WINDOWS_2000 = 0;
      const short WINDOWS_XP = 1;
      const short SERVER_2003 = 2;
      const short VISTA_2008 = 0;
      const short WINDOWS_7 = 1;
      const short WINDOWS_8 = 2;
      short QUEST_FOR_10;

      System.OperatingSystem osInfo = System.Environment.OSVersion;

      var platformID = osInfo.Platform;
      if (platformID == PlatformID.Win32NT)
      {
        str = "Win32NT";
      }
      else if (platformID == PlatformID.Win32S)
      {
        str = "Win32S";
      }
      else if (platformID == PlatformID.Win32Windows)
      {
        str = "Win32Windows";
      }
      else
      {
        str = "WinCE";
      }
      System.Version versionInfo = osInfo.Version;
      if (versionInfo != null)
      {
        // The build number decides several of the names below, so it is read first.
        QUEST_FOR_10 = (short)versionInfo.Build;
        short windowsMajorVersion = (short)versionInfo.Major;
        short windowsMinorVersion = (short)versionInfo.Minor;
        int windowsRevisionVersion = versionInfo.Revision;
        str = str + " " + string.Concat(windowsMajorVersion) + "." + string.Concat(windowsMinorVersion) + "." + string.Concat(windowsRevisionVersion) + "." + string.Concat(QUEST_FOR_10);
        // A name is appended only for the major, minor and build combinations listed; any other
        // version gets the numbers alone.
        if (windowsMajorVersion == 4)
        {
          if (windowsMinorVersion == 1)
          {
            str = str + " (WinNT)";
          }
          else if (windowsMinorVersion == 10)
          {
            str = str + " (Windows 98)";
          }
          else if (windowsMinorVersion == 90)
          {
            str = str + " (Windows Me)";
          }
        }
        else if (windowsMajorVersion == 5)
        {
          if (windowsMinorVersion == WINDOWS_2000)
          {
            str = str + " (Windows 2000)";
          }
          else if (windowsMinorVersion == WINDOWS_XP)
          {
            // Only build 2600 is named here. Other builds with version 5.1 keep just the numbers.
            if (QUEST_FOR_10 == 2600)
            {
              str = str + " (Windows XP)";
            }
          }
          else if (windowsMinorVersion == SERVER_2003)
          {
            if (QUEST_FOR_10 == 3790)
            {
              str = str + " (Windows XP 64-bit)";
            }
          }
        }
        else if (windowsMajorVersion == 6)
        {
          if (windowsMinorVersion == VISTA_2008)
          {
            if (QUEST_FOR_10 == 6000)
            {
              str = str + " (Vista / Win2008Server)";
            }
          }
          else if (windowsMinorVersion == WINDOWS_7)
          {
            // Any build from 7600 up counts for version 6.1, unlike the exact build matches above.
            if (QUEST_FOR_10 >= 7600)
            {
              str = str + " (Windows 7 / Win2008Server R2)";
            }
          }
          else if (windowsMinorVersion == WINDOWS_8)
          {
            str = str + " (Windows 8 / Win2012Server)";
          }
          else if (windowsMinorVersion == 3)
          {
            str = str + " (Windows 8.1 / Win2012Server R2)";
          }
        }
        else if (windowsMajorVersion == 10)
        {
          str = str + " (Windows 10)";
        }
      }
      return str;
    }
    /// <summary>
    /// Resolves the local host name and then its address list, and returns the first address whose
    /// dotted text has four parts of at most three digits each. Returns "" if the host-name lookup
    /// fails (after logging it), if no entry matches, or as soon as the loopback address appears,
    /// even when later entries would match.
    /// </summary>
    string GetInformationIpAddress()
    {
      string hostName = "";
      try
      {
        hostName = System.Net.Dns.GetHostName();
      }
      catch (Exception exception)
      {
        DateTime dateNow = DateTime.Now;
        SaveErrorLogEntry(dateNow, "Exception on System::Net::Dns::GetHostName()", exception.Message);
        return "";
      }

      System.Net.IPHostEntry myIPHostEntry = System.Net.Dns.GetHostEntry(hostName);
      for (short i = 0; i < myIPHostEntry.AddressList.Length; ++i)
      {
        string myIpAddress = myIPHostEntry.AddressList[i].ToString();
        if (myIpAddress == "127.0.0.1")
        {
          return "";
        }
        // Dots become spaces so that CountWords and GetWords can split the address into its parts.
        // Text without dots will not count as four parts here.
        string checkIp = myIpAddress.Replace(".", " ");
        if (CountWords(checkIp) == 4)
        {
          string[] ips = new string[4];
          ips = GetWords(checkIp);
          if (ips[0].Length < 4 && ips[1].Length < 4 && ips[2].Length < 4 && ips[3].Length < 4)
          {
            // A part that Convert.ToInt16 rejects skips this entry through the empty catch, and
            // the search moves on.
            try
            {
              if (Convert.ToInt16(ips[0]) < 1000 && Convert.ToInt16(ips[1]) < 1000 && Convert.ToInt16(ips[2]) < 1000 && Convert.ToInt16(ips[3]) < 1000)
              {
                return myIpAddress;
              }
            }
            catch (Exception)
            {
            }
          }
        }
      }
      return "";
    }
    /// <summary>
    /// Returns "" for null. Otherwise apostrophes become acute accents and braces become
    /// parentheses, and the text is cut to maxLength characters.
    /// </summary>
    string ProperSqlString(string text, int maxLength)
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
    string ProperSqlString(string text)
    {
      // The cap is far above normal text lengths, so this overload in effect only replaces
      // characters.
      const int MAX_LENGTH = 999999999;
      return ProperSqlString(text, MAX_LENGTH);
    }
    /// <summary>
    /// The discount is a percentage turned into a factor, so 10 becomes 0.9. With billIntervallDays
    /// under 1, the price is spread over 12 months; otherwise over 366 days. Example: price 1200,
    /// amount 2, discount 10, 3 months gives 2 * 3 * 1200 * 0.9 / 12 = 540.00. With 30 days instead
    /// it gives 64800 / 366 = 177.049..., which rounds to 177.05.
    /// </summary>
    double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
    {
      double dblReturn;
      discount = (100 - discount) / 100;
      if (billIntervallDays < 1)
      {
        dblReturn = amount * billIntervall * price * discount / 12;
      }
      else
      {
        dblReturn = amount * billIntervallDays * price * discount / 366;
      }
      // Convert.ToInt64 rounds to the nearest whole number with ties to even, so the result has
      // two decimals.
      return Convert.ToDouble(Convert.ToInt64(dblReturn * 100)) / 100;
    }
    double CalculatePriceInclVat(double price, double vat)
    {
      // Example: 100 at 25 percent VAT gives 125. CalculatePriceExclVat reverses this (125 back to
      // 100). Neither function rounds.
      return ((vat + 100) * price) / 100;
    }
    double CalculatePriceExclVat(double priceIncl, double vat)
    {
      return (100 / (vat + 100)) * priceIncl;
    }
    double CalculateVat(double price, double vat)
    {
      // Example: 99.99 at 25 percent is 24.9975, scaled to 2499.75, rounded to 2500, so 25.00.
      return Convert.ToDouble(Convert.ToInt64((price * vat) / 100 * 100)) / 100;
    }
    double CalculateServicePrice(double price, double amount, double discount)
    {
      // Example: 19.99 * 3 with a 15 percent discount is 50.9745, which rounds to 50.97.
      return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
    }

    /// <summary>
    /// Copies the old items and fills the added slots with "". The other Increase methods do the
    /// same with 0 or false. IncreaseDateArray fills its new slots with the current time.
    /// </summary>
    string[] IncreaseStringArray(string[] oldArray, int increase)
    {
      int j;
      string[] newArray;

      int i = oldArray.Length;
      newArray = new string[i + increase];
      for (j = 0; j < oldArray.Length; ++j)
      {
        newArray[j] = oldArray[j];
      }
      for (j = oldArray.Length; j < newArray.Length; ++j)
      {
        newArray[j] = "";
      }
      return newArray;
    }
    int[] IncreaseInt32Array(int[] oldArray, int increase)
    {
      int j;
      int[] newArray;

      int i = oldArray.Length;
      newArray = new int[i + increase];
      for (j = 0; j < oldArray.Length; ++j)
      {
        newArray[j] = oldArray[j];
      }
      for (j = oldArray.Length; j < newArray.Length; ++j)
      {
        newArray[j] = 0;
      }
      return newArray;
    }
    short[] IncreaseInt16Array(short[] oldArray, int increase)
    {
      int j;
      short[] newArray;

      int i = oldArray.Length;
      newArray = new short[i + increase];
      for (j = 0; j < oldArray.Length; ++j)
      {
        newArray[j] = oldArray[j];
      }
      for (j = oldArray.Length; j < newArray.Length; ++j)
      {
        newArray[j] = 0;
      }
      return newArray;
    }
    long[] IncreaseInt64Array(long[] oldArray, int increase)
    {
      int j;
      long[] newArray;

      int i = oldArray.Length;
      newArray = new long[i + increase];
      for (j = 0; j < oldArray.Length; ++j)
      {
        newArray[j] = oldArray[j];
      }
      for (j = oldArray.Length; j < newArray.Length; ++j)
      {
        newArray[j] = 0;
      }
      return newArray;
    }
    bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
    {
      int j;
      bool[] newArray;

      int i = oldArray.Length;
      newArray = new bool[i + increase];
      for (j = 0; j < oldArray.Length; ++j)
      {
        newArray[j] = oldArray[j];
      }
      for (j = oldArray.Length; j < newArray.Length; ++j)
      {
        newArray[j] = false;
      }
      return newArray;
    }
    DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
    {
      int j;
      DateTime[] newArray;

      int i = oldArray.Length;
      newArray = new DateTime[i + increase];
      for (j = 0; j < oldArray.Length; ++j)
      {
        newArray[j] = oldArray[j];
      }
      for (j = oldArray.Length; j < newArray.Length; ++j)
      {
        newArray[j] = DateTime.Now;
      }
      return newArray;
    }
    double[] IncreaseDoubleArray(double[] oldArray, int increase)
    {
      int j;
      double[] newArray;

      int i = oldArray.Length;
      newArray = new double[i + increase];
      for (j = 0; j < oldArray.Length; ++j)
      {
        newArray[j] = oldArray[j];
      }
      for (j = oldArray.Length; j < newArray.Length; ++j)
      {
        newArray[j] = 0;
      }
      return newArray;
    }

    /// <summary>
    /// An agreement that is not canceled gets an end 100 periods after the start. A canceled one
    /// ends at the first period boundary that is not earlier than cancelDate plus cancelTime
    /// months. Example: length 12, cancellation 17 months after the start with 3 months' notice
    /// gives a notice end at start + 20. Start + 12 is earlier, so the end moves to start + 24,
    /// which is returned.
    /// </summary>
    DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
    {
      DateTime endDate, cancelEndDate;
      short i;
      const short MAXIMUM_PERIODS = 999;

      if (canceled == false)
      {
        return agreementStart.AddMonths(length * 100);
      }
      endDate = agreementStart.AddMonths(length);
      cancelEndDate = cancelDate.AddMonths(cancelTime);
      // Each pass moves endDate one period further, up to 999 passes. With length 0 the date never
      // moves, and the start date is returned after the loop ends.
      for (i = 0; i < MAXIMUM_PERIODS; ++i)
      {
        if (cancelEndDate > endDate)
        {
          endDate = agreementStart.AddMonths(length * (i + 2));
        }
        else
        {
          return endDate;
        }
      }
      return endDate;
    }

    void NoUserAccessMessage()
    {
      string strNoUserAccess;
      // Any language code not listed falls through to the last text, which is also used when
      // selectedLanguage has no other match.
      if (selectedLanguage == "en")
      {
        strNoUserAccess = "The user has no permission.";
      }
      else if (selectedLanguage == "no")
      {
        strNoUserAccess = "Brukeren mangler tillatelse.";
      }
      else if (selectedLanguage == "de")
      {
        strNoUserAccess = "Brugeren mangler tilladelse.";
      }
      else if (selectedLanguage == "fi")
      {
        strNoUserAccess = "Käyttäjälle puuttuu lupa.";
      }
      else
      {
        strNoUserAccess = "Användaren saknar behörighet.";
      }
      MessageBox.Show(strNoUserAccess, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
    /// <summary>
    /// Text without a dot is returned unchanged. Otherwise dots become spaces, anything from the
    /// first "@" on is dropped, and words longer than four characters that contain no ":", "/" or
    /// "," are joined with spaces. Example: "first.second@host" gives "first second". The original
    /// text is returned when nothing is left or nothing is kept.
    /// </summary>
    string GetStringFromInternetAddress(string address)
    {
      short i;
      string dataString;
      string originalAddress = address;

      if (!address.Contains("."))
      {
        return address;
      }

      address = address.Replace(".", " ");
      for (i = 0; i < address.Length; ++i)
      {
        if (address.Substring(i, 1) == "@")
        {
          address = address.Substring(0, i);
          break;
        }
      }

      if (string.IsNullOrEmpty(address.Trim()))
      {
        return originalAddress;
      }

      string[] words = GetWords(address, " ");
      dataString = "";
      for (i = 0; i < words.Length; ++i)
      {
        if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
        {
          if (dataString != "")
          {
            dataString = dataString + " ";
          }
          dataString = dataString + words[i];
        }
      }

      if (dataString == "")
      {
        return originalAddress;
      }
      return dataString;
    }
    /// <summary>
    /// Appends the timestamp as text in the current culture, followed by the two messages, to
    /// ErrorLog.bin in binDirectory. BinaryWriter prefixes each string with its length. A failed
    /// attempt closes the file, waits timeBetweenSaveLoad and retries, up to maxSaveAttempts times.
    /// Returns true only if one attempt finished.
    /// </summary>
    bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
    {
      System.IO.FileStream writeFile = null;
      System.IO.BinaryWriter writeBinary;
      const bool SUCCESS_IN_WRITING = true;
      bool entrySaved;
      int attemptsSaving;

      entrySaved = false;
      for (attemptsSaving = 0; attemptsSaving < maxSaveAttempts; ++attemptsSaving)
      {
        try
        {
          writeFile = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
          writeBinary = new System.IO.BinaryWriter(writeFile);
          writeBinary.Write(dateTime.ToString());
          writeBinary.Write(internalError);
          writeBinary.Write(exceptionError);
          writeFile.Close();
          entrySaved = SUCCESS_IN_WRITING;
          break;
        }
        catch (Exception)
        {
          // Closing after a failure releases the file so the next attempt can open it again. The
          // inner catch covers writeFile still being null.
          try
          {
            writeFile.Close();
          }
          catch (Exception)
          {
          }
          System.Threading.Thread.Sleep(timeBetweenSaveLoad);
        }
      }
      // If no attempt ran, or the file is already closed, this final close is absorbed by the
      // catch.
      try
      {
        writeFile.Close();
      }
      catch (Exception)
      {
      }
      return entrySaved;
    }
    /// <summary>
    /// Shows the wait cursor for the form. ProcessStop restores the default cursor.
    /// </summary>
    public void ProcessStart()
    {
      Cursor = Cursors.WaitCursor;
    }
    public void ProcessStop()
    {
      Cursor = Cursors.Default;
    }
    double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
    {
      double roundOffValue;
      const bool AS_INT32 = true;

      string @unitedString = "";

      // Formatting 1.2 in the current culture reveals its decimal separator, and every "," or "."
      // returned by ConvertToPrice is rewritten to it before parsing.
      string checkForDecimal = Convert.ToString(1.2);
      if (checkForDecimal.Contains(",") == AS_INT32)
      {
        @unitedString = ",";
      }
      if (checkForDecimal.Contains(".") == AS_INT32)
      {
        @unitedString = ".";
      }
      dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", @unitedString).Replace(".", @unitedString));
      dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", @unitedString).Replace(".", @unitedString));
      // The round-off is the converted inclusive price minus the converted VAT and exclusive
      // price. The inclusive price is the only one passed with the third flag set to true.
      roundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", @unitedString).Replace(".", @unitedString)) - dblVat - dblPriceExcl;
      // A nonzero result is shifted 0.00001 further from zero; zero stays zero.
      if (roundOffValue > 0)
      {
        roundOffValue = roundOffValue + 0.00001;
      }
      else if (roundOffValue < 0)
      {
        roundOffValue = roundOffValue - 0.00001;
      }
      return roundOffValue;
    }

    /// <summary>
    /// Encodes the text as ASCII and returns false at the first byte outside the accepted code
    /// ranges. One code is accepted only when email is true. An empty string returns true.
    /// </summary>
    bool CheckValidInternetCharacters(string @string, bool email)
    {
      short i, stringLength;
      byte charValue;
      byte[] byteString;
      const bool ALLOWED = true;

      byteString = System.Text.Encoding.ASCII.GetBytes(@string);
      for (i = 0, stringLength = (short)byteString.Length; i < stringLength; ++i)
      {
        charValue = byteString[i];
        if (charValue != 46 && (charValue <= 64 || charValue >= 91) && (charValue <= 96 || charValue >= 123) && (charValue <= 47 || charValue >= 58) && charValue != 33 && (charValue <= 34 || charValue >= 40) && charValue != 42 && charValue != 43 && charValue != 45 && charValue != 47 && charValue != 61 && charValue != 63 && (charValue != 64 || email != ALLOWED) && (charValue <= 93 || charValue >= 97) && (charValue <= 122 || charValue >= 127) && charValue != 140 && charValue != 142 && charValue != 156 && charValue != 158 && charValue != 159 && charValue < 192)
        {
          return false;
        }
      }
      return true;
    }
    bool CheckValidInternetCharacters(string @string)
    {
      const bool EMAIL = true;
      return CheckValidInternetCharacters(@string, EMAIL);
    }

    /// <summary>
    /// Picks the step from the current value: below 20 it is 1, below 200 it is 10, below 2000 it
    /// is 100, below 20000 it is 1000, and below 200000 it is 10000. At 200000 or more the existing
    /// increment is left unchanged.
    /// </summary>
    void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
    {
      const int THRESHOLD_INCREASE_THREE_ROUND = 20;
      const int THRESHOLD_INCREASE_ONE = 1;
      const int THRESHOLD_DECREASE_ONE = 200;
      const int THRESHOLD_INCREASE_TEN = 10;
      const int THRESHOLD_DECREASE_TEN = 2000;
      const int THRESHOLD_INCREASE_HUNDRED = 100;
      const int THRESHOLD_DECREASE_HUNDRED = 20000;
      const int THRESHOLD_INCREASE_THOUSAND = 1000;
      const int THRESHOLD_DECREASE_THOUSAND = 200000;
      const int THRESHOLD_INCREASE_TEN_THOUSAND = 10000;

      if (numericUpDown.Value < THRESHOLD_INCREASE_THREE_ROUND)
      {
        numericUpDown.Increment = THRESHOLD_INCREASE_ONE;
      }
      else if (numericUpDown.Value < THRESHOLD_DECREASE_ONE)
      {
        numericUpDown.Increment = THRESHOLD_INCREASE_TEN;
      }
      else if (numericUpDown.Value < THRESHOLD_DECREASE_TEN)
      {
        numericUpDown.Increment = THRESHOLD_INCREASE_HUNDRED;
      }
      else if (numericUpDown.Value < THRESHOLD_DECREASE_HUNDRED)
      {
        numericUpDown.Increment = THRESHOLD_INCREASE_THOUSAND;
      }
      else if (numericUpDown.Value < THRESHOLD_DECREASE_THOUSAND)
      {
        numericUpDown.Increment = THRESHOLD_INCREASE_TEN_THOUSAND;
      }
    }
    /// <summary>
    /// Marks a label as changed by giving it the shared colorChangedText. The date picker version
    /// colors its calendar title and days the same way.
    /// </summary>
    void ValidateLabelChange(Label label)
    {
      label.ForeColor = colorChangedText;
    }
    void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
    {
      dateTimePicker.CalendarTitleForeColor = colorChangedText;
      dateTimePicker.CalendarForeColor = colorChangedText;
    }
    /// <summary>
    /// Trims the text, then strips leading "0" characters one at a time, with the loop bounded by
    /// the trimmed length. Example: "007" gives "7", while "000" gives an empty string.
    /// </summary>
    string RemoveInitialZeros(string @string)
    {
      @string = @string.Trim();
      int lenght = @string.Length;
      for (int i = 0; i < lenght; ++i)
      {
        if (@string.Length > 0 && @string.Substring(0, 1) == "0")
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
