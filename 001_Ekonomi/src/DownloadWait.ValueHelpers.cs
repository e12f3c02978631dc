/*
 * Helper routines for the DownloadWait form. They keep a form placed on the desktop and scale its
 * minimum size, filter typed text into integer or decimal strings with optional clamping, and
 * compute modulo-11 check digits. They also do price, VAT and discount arithmetic rounded to
 * cents, grow arrays, work out agreement end dates, read host and OS information, adjust list and
 * input controls, and append entries to a binary error log. The methods are independent and share
 * state only through class fields such as selectedLanguage, the autoscale ratios, binDirectory and
 * the save-retry settings.
 */
#pragma warning disable 1591

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.Management.Instrumentation;
using System.DirectoryServices;

namespace Ekonomi
{
  public partial class DownloadWait : System.Windows.Forms.Form
  {
    /// <summary>
    /// Keeps a form reachable on the desktop. The usable width is the sum of the working-area
    /// widths of all screens. The usable height is the primary screen's working-area height, or 700
    /// when no screen reports itself primary. The steps run in order: offer to reset an off-desktop
    /// location, pull the right and bottom edges inside, reset edges beyond the virtual screen to
    /// 3, shrink oversized dimensions, then enlarge MinimumSize by a damped autoscale ratio.
    /// </summary>
    private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
    {
      int widthScreen = 0;
      int heightScreen = 700;
      string question;

      bool showMessage = true;


      foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
      {
        if (screen.Primary == showMessage)
          heightScreen = System.Convert.ToInt32(screen.WorkingArea.Height);
        widthScreen = System.Convert.ToInt32(screen.WorkingArea.Width) + widthScreen;
      }
      // The user is asked when the top-left corner lies less than 3 pixels from the right or
      // bottom limit, or beyond it. Answering No returns at once, so none of the later clamping or
      // minimum-size scaling happens.
      if (widthScreen < (form.Location.X) + 3 | heightScreen < (form.Location.Y) + 3)
      {
        if (selectedLanguage == "en") //English
        {
          question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
        }
        else if (selectedLanguage == "no") //Norsk
        {
          question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
        }
        else if (selectedLanguage == "de") //Dansk
        {
          question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
        }
        else if (selectedLanguage == "fi") //Suomi
        {
          question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
        }
        else //Standard: Svenska
        {
          question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
        }

        if (System.Windows.Forms.MessageBox.Show(this, question, GetMessageTitle(question),
         System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
        {
          form.Location = new System.Drawing.Point(3, 3);
        }
        else
          return;
      }

      // Example: widthScreen 1920, Width 800 and X 1500 give a right edge of 2300, so X becomes
      // 1920 - 800 = 1120. A form wider than the screen gives a negative difference, and X falls
      // back to 3.
      if (form.Width + (form.Location.X) > widthScreen)
      {
        int floatVal = widthScreen - form.Width;
        floatVal = floatVal >= 3 ? floatVal : 3;
        form.Location = new System.Drawing.Point(floatVal, form.Location.Y);
      }
      if (form.Height + (form.Location.Y) > heightScreen)
      {
        int floatVal = heightScreen - form.Height;
        floatVal = floatVal >= 3 ? floatVal : 3;
        form.Location = new System.Drawing.Point(form.Location.X, floatVal);
      }
      // VirtualScreen.Left and Top can be negative when a monitor sits left of or above the
      // primary one, so only positions outside the whole virtual desktop are reset.
      if ((form.Location.X) < SystemInformation.VirtualScreen.Left)
      {
        form.Location = new System.Drawing.Point(3, form.Location.Y);
      }
      if ((form.Location.Y) < SystemInformation.VirtualScreen.Top)
      {
        form.Location = new System.Drawing.Point((form.Location.X), 3);
      }
      // An oversized form is shrunk to leave 3 pixels on each side, but never below MinimumSize,
      // so a large minimum can still leave it larger than the screen.
      if (form.Width > widthScreen)
      {
        int floatVal = widthScreen - 6;
        if (floatVal < form.MinimumSize.Width) floatVal = form.MinimumSize.Width;
        form.Size = new System.Drawing.Size(new System.Drawing.Point(floatVal, form.Height));
      }
      if (form.Height > heightScreen)
      {
        int floatVal = heightScreen - 6;
        if (floatVal < form.MinimumSize.Height) floatVal = form.MinimumSize.Height;
        form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, floatVal));
      }

      // Scaling needs a class autoscale ratio above 1 and a size not fixed by equal minimum and
      // maximum. Only the part above 1 is damped by ratioX and ratioY: a ratio of 1.5 with ratioX
      // 0.25 gives 1.125, turning a minimum width of 400 into 450.
      if ((autoScaleRatioX > 1.0 | autoScaleRatioY > 1.0) && !(form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height))
      {
        double autoscaleRatioX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
        double autoscaleRatioY = (autoScaleRatioY - 1.0) * ratioY + 1.0;
        int widthMinimumSize = form.MinimumSize.Width;
        int heightMinimumSize = form.MinimumSize.Height;
        if (!(form.MinimumSize.Width == form.MaximumSize.Width))
        {
          widthMinimumSize = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * autoscaleRatioX);

          // A MaximumSize dimension of 0 means no limit in Windows Forms, so only a positive
          // maximum caps the scaled minimum.
          if (widthMinimumSize > form.MaximumSize.Width)
          {
            if (form.MaximumSize.Width > 0)
              widthMinimumSize = form.MaximumSize.Width;
          }
        }
        if (!(form.MinimumSize.Height == form.MaximumSize.Height))
        {
          heightMinimumSize = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * autoscaleRatioY);

          if (heightMinimumSize > form.MaximumSize.Height)
          {
            if (form.MaximumSize.Height > 0)
              heightMinimumSize = form.MaximumSize.Height;
          }
        }
        form.MinimumSize = new System.Drawing.Size(widthMinimumSize, heightMinimumSize);
      }
    }
    private void CheckFormValues(System.Windows.Forms.Form form)
    { CheckFormValues(form, 0.25, 0.5); } // 1.0 + (0.7 - 1) * 0.25     1.0 + (0.7 - 1.0) * 0.5
    /// <summary>
    /// Computes a modulo-11 check digit, reading digits from the right so numbers[0] is the last
    /// digit. The result is "0" for remainder 0, charX for remainder 1, and otherwise 11 minus the
    /// remainder. Example: "123" gives 3*2 + 2*3 + 1*4 = 16, remainder 5, result "6".
    /// </summary>
    private string GetMod11(string number, string multipliers, string charX)
    { // multipliers can be an empty string (multipliers from 2 to 7)
      double dblX;
      int[] numbers;
      // Both inputs pass through OnlyKeepNumbersInString first. An empty number returns "" before
      // any arithmetic.
      number = OnlyKeepNumbersInString(number);
      multipliers = OnlyKeepNumbersInString(multipliers);
      if (string.IsNullOrEmpty(number))
        return "";
      if (multipliers.Length > 0)
      {
        for (int index = 0; multipliers.Length < number.Length; index++)
          multipliers = multipliers + multipliers;
      }
      numbers = new int[number.Length];
      for (int index = 0; index < numbers.Length; index++)
        numbers[index] = 0;
      for (short index = 0; index < number.Length; index++)
        numbers[index] = (System.Convert.ToInt32(number.Substring(number.Length - 0 - 1 - index, 1)));
      short stepwise = 2;
      int sumInt = 0;
      if (multipliers == "")
      {
        foreach (int i in numbers)
        {
          sumInt = (i * stepwise) + sumInt;
          stepwise = (short)(stepwise + 1);
          if (stepwise > 7)
            stepwise = 2;
        }
      }
      else
      {
        for (short i = 0; i < numbers.Length; i++)
          sumInt = (System.Convert.ToInt32(multipliers.Substring(i, 1))) * numbers[i] + sumInt;
      }
      // The remainder is recovered from the fractional part of sum / 11, and a fraction within
      // 0.001 of zero counts as remainder 0. Convert.ToInt16 rounds the scaled value to the
      // nearest integer, so a result such as 5.9999 becomes 6.
      double dblSum = System.Convert.ToDouble(sumInt) / 11;
      dblX = dblSum - (System.Convert.ToDouble(System.Convert.ToInt32(sumInt / 11))); // dblX will be = 0,xxx
      if (dblX < 0.001 && dblX > -0.001)
        return "0";
      dblX = 11 - (dblX * 11);
      if (System.Convert.ToInt16(dblX) == 10)
        return charX; // normally "X"

      return System.Convert.ToInt16(dblX).ToString();
    }
    private string GetMod11(string number, string multipliers)
    { return GetMod11(number, multipliers, "X"); } // charX = "X"
    private string GetMod11(string number)
    { return GetMod11(number, "", "X"); } // multipliers from 2 to 7, charX = "X"
    private string GetIntFromString(string @string, Boolean allowNegative)
    { return GetIntFromString(@string, allowNegative, 0); }
    private string GetIntFromString(string @string)
    { return GetIntFromString(@string, false, 0); }
    /// <summary>
    /// Keeps only digits. A '-' is kept only as the first character and only when
    /// allowNegative is set or min &lt; 0.
    /// Clamping happens only when max &gt; 0 or min &lt; 0. Text that cannot be parsed, including
    /// an empty result, becomes 0 and is then clamped. Example: "12a3" with max 100 gives "100".
    /// </summary>
    private string GetIntFromString(string @string, Boolean allowNegative, long max, long min)
    {
      Boolean checkMin;
      bool showMessage = true;
      // showMessage is a local that is always true, here and in the other helpers, so comparing
      // with it is the same as testing the value directly.
      if (min < 0 || allowNegative) checkMin = showMessage;
      else checkMin = false;
      string changedChar, changedString = "";
      @string = @string.Trim();
      for (short i = 0; i < @string.Length; i++)
      {
        changedChar = @string.Substring(i, 1);
        // The & operators bind tighter than ||, so the last term is one condition. A '-' is kept
        // only at index 0 of the trimmed text and only when checkMin is set; every other non-digit
        // is dropped.
        if (changedChar == "0" || changedChar == "1" || changedChar == "2" || changedChar == "3" || changedChar == "4" || changedChar == "5" || changedChar == "6" || changedChar == "7" || changedChar == "8" || changedChar == "9" || changedChar == "-" & checkMin == showMessage & i == 0)
          changedString = changedString + changedChar;
      }
      if (max > 0 || min < 0)
      {
        long @long = 0;
        try
        { @long = System.Convert.ToInt64(changedString); }
        catch (Exception)
        { }
        // Convert.ToInt64 throws on "", on a lone "-", or on digits too large for a long, leaving
        // 0, which is then clamped. With max 100 and min 5, for example, an empty input becomes
        // "5".
        if (@long > max)
          @long = max;
        else if (@long < min)
          @long = min;
        changedString = @long.ToString();
      }    
      return changedString;
    }
    /// <summary>
    /// A true allowNegative gives the symmetric range -max to max, otherwise 0 to max. With max 0,
    /// as the shorter overloads pass, neither bound triggers clamping, and the filtered characters
    /// are returned as typed.
    /// </summary>
    private string GetIntFromString(string @string, Boolean allowNegative, long max)
    {
      bool showMessage = true;
      if (allowNegative == showMessage)
      { return GetIntFromString(@string, showMessage, max, -max); }
      else
      { return GetIntFromString(@string, allowNegative, max, 0); }
    }
    private string GetDoubleFromString(string @string, Boolean allowNegative)
    { return GetDoubleFromString(@string, allowNegative, 0); }
    private string GetDoubleFromString(string @string)
    { return GetDoubleFromString(@string, false, 0); }
    /// <summary>
    /// Keeps digits, a leading '-' when allowNegative is true, and only the first ',' or '.' found,
    /// so "1.234,5" becomes "1.2345".
    /// </summary>
    private string GetDoubleFromString(string @string, Boolean allowNegative, double max)
    {
      bool showMessage = true;
      @string = @string.Trim();
        string changedChar, changedString = "";
        double dblString;
        short i;
        double minMax;
        string CorrectDecimalSeparator;
        bool added = false;

        for (i = 0; i < @string.Length; i++)
        {
            changedChar = @string.Substring(i, 1);
            if (changedChar == "0" || changedChar == "1" || changedChar == "2" || changedChar == "3" || changedChar == "4" || changedChar == "5" || changedChar == "6" || changedChar == "7" || changedChar == "8" || changedChar == "9" || (changedChar == "-" & allowNegative == showMessage & i == 0))
                changedString = changedString + changedChar;
            else if ((changedChar == "," || changedChar == ".") && !added)
            {
                changedString = changedString + changedChar;
                added = true;
            }

        }
      // Parsing and clamping happen only for a non-zero max; otherwise the filtered text is
      // returned unparsed, with either separator. The culture's separator is found by formatting
      // 12.34, and the kept separator is rewritten to it before parsing.
      if (max != 0)
      {
        CorrectDecimalSeparator = 12.34.ToString();
        if (CorrectDecimalSeparator.Contains(","))
          changedString = changedString.Replace(".", ",");
        else if (CorrectDecimalSeparator.Contains("."))
          changedString = changedString.Replace(",", ".");
        dblString = 0.0;
        try
        { dblString = System.Convert.ToDouble(changedString); }
        catch (Exception)
        { }
        // Unparsable text becomes 0.0. Values above max become max. With allowNegative the floor
        // is -max; otherwise a negative value becomes 0.
        if (dblString > max)
          dblString = max;
        if (allowNegative == showMessage)
        {
          minMax = -max;
          if (dblString < minMax)
            dblString = minMax;
        }
        else if (allowNegative == false && dblString < 0.0)
          dblString = 0.0;
        changedString = dblString.ToString();
      }
      return changedString;
    }
    /// <summary>
    /// Strings under 12 characters pass only when they parse as an Int64 greater than zero, so "0",
    /// negatives, empty and non-numeric text give false. Longer strings are checked in 10-character
    /// slices that must each parse as Int64, with no positivity test.
    /// </summary>
    private bool CheckIntString(string @string)
    {
      if (@string.Length < 12)
      {
        try
        {
          if (System.Convert.ToInt64(@string) > 0)
            return true;
          
          return false;
        }
        catch (Exception)
        { return false; }
      }
      else
      {
        // Appended zeros give the last slice a full 10 characters. A 15-character string needs
        // loops = 2, reading characters 0-9 and then 10-14 plus five padding zeros.
        short loops = System.Convert.ToInt16(@string.Length / 10 + 1);
        @string = @string + "000000000000000000000";
        string checkString;
        for (short i = 0; i < loops; i++)
        {
          checkString = @string.Substring(i * 10, 10);
          try
          { System.Convert.ToInt64(checkString); }
          catch ( Exception)
          { return false; }
        }
        return true;
      }
    }
    /// <summary>
    /// Removes all selected items, then selects one survivor. Walking from the last index down
    /// means a removal never shifts indexes still to be visited.
    /// </summary>
    private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
    {
      bool showMessage = true;
      int lastRemoved;
      int nextToSelect = listView.Items.Count - 1;
      for (int i = listView.Items.Count - 1; i > -1; i += -1)
      {
        if (listView.Items[i].Selected == showMessage)
        {
          // nextToSelect ends as the lowest removed index, or the last index when nothing was
          // selected.
          if (i >= nextToSelect)
            lastRemoved = nextToSelect;
          else
            lastRemoved = i;
          nextToSelect = lastRemoved;
          listView.Items.RemoveAt(i);
        }
      }
      // Selects the item now in the lowest removed slot, or the new last item when that slot is
      // past the end. Example: five items with 1 and 3 selected leave three items and select the
      // one now at index 1. Select then activates the list control.
      if (listView.Items.Count >= 1)
      {
        if ((listView.Items.Count - 1) < nextToSelect)
          listView.Items[listView.Items.Count - 1].Selected = showMessage;
        else
          listView.Items[nextToSelect].Selected = showMessage;
        listView.Select();
      }
    }
    /// <summary>
    /// Builds "platform major.minor.revision.build", with revision before build. A Windows name is
    /// appended only when the major/minor pair, and in some cases the build, matches a listed
    /// combination. Any platform outside the three Win32 values is labeled "WinCE".
    /// </summary>
    private string GetInformationOsVersion()
    {
      OperatingSystem os = Environment.OSVersion;
      string osVersion;
      short minor, major;
      short build;
      PlatformID pid = os.Platform;
      switch (pid)
      {
        case PlatformID.Win32NT:
          osVersion = "Win32NT";
          break;
        case PlatformID.Win32S:
          osVersion = "Win32S";
          break;
        case PlatformID.Win32Windows:
          osVersion = "Win32Windows";
          break;
        default:
          osVersion = "WinCE";
          break;
      }

      Version version = os.Version;

      build = (short)version.Build;
      major = (short)version.Major;
      minor = (short)version.Minor;
      int revision = version.Revision;
      osVersion = osVersion + " " + major + "." + minor + "." + revision + "." + build;

      if (major == 4)
      {
        if (minor == 1)
          osVersion = osVersion + " (WinNT)";
        else if (minor == 10)
          osVersion = osVersion + " (Windows 98)";
        else if (minor == 90)
          osVersion = osVersion + " (Windows Me)";
      }

      else if (major == 5)
      {
        if (minor == 0)
          osVersion = osVersion + " (Windows 2000)";
        else if (minor == 1)
        {
          if (build == 2600)
            osVersion = osVersion + " (Windows XP)";
        }
        else if (minor == 2 && build == 3790)
          osVersion = osVersion + " (Windows XP 64-bit)";
      }
      else if (major == 6)
      {

        if (minor == 0)
        {
          if (build == 6000)
            osVersion = osVersion + " (Vista / Win2008Server)";
        }
        else if (minor == 1)
        {
          if (build >= 7600)
            osVersion = osVersion + " (Windows 7 / Win2008Server R2)";
        }
        else if (minor == 2)
          osVersion = osVersion + " (Windows 8 / Win2012Server)";
        else if (minor == 3)
          osVersion = osVersion + " (Windows 8.1 / Win2012Server R2)";
      }
      else if (major == 10)
        osVersion = osVersion + " (Windows 10)";

      return osVersion;
    }
    private string GetInformationIpAddress()
    {
      string ipAddress;
      string hostName = "";
      try
      {
        hostName = System.Net.Dns.GetHostName();
      }
      catch (Exception @checked)
      {
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", @checked.Message);
        return "";
      }
      IPAddress[] addresses = System.Net.Dns.GetHostEntry(hostName).AddressList;
      for(short index = 0; index < addresses.Length; index++)
      {
        ipAddress = addresses[index].ToString();
        if (ipAddress == "127.0.0.1")
          return "";
        string stringAddress = ipAddress.Replace(".", " ");
        if (CountWords(stringAddress) == 4)
        {
          string[] ipArray = new string[4];
          ipArray = GetWords(stringAddress);
          if (ipArray[0].Length < 4 && ipArray[1].Length < 4 && ipArray[2].Length < 4 && ipArray[3].Length < 4)
          { 
            try
            {
              if (System.Convert.ToInt16(ipArray[0]) < 1000 && System.Convert.ToInt16(ipArray[1]) < 1000 && System.Convert.ToInt16(ipArray[2]) < 1000 && System.Convert.ToInt16(ipArray[3]) < 1000)
                return ipAddress;
            }
            catch (Exception)
            { }
          }
        }
      }        
      return "";
    }
    /// <summary>
    /// Swaps the listed characters one for one, so the length compared with maxLength is the input
    /// length. Null gives "". The one-argument overload passes 999999999, which in practice never
    /// truncates.
    /// </summary>
    private string ProperSqlString(string text, int maxLength)
    {
      if (text == null)
        return "";
      
      text = text.Replace("'", "´"); // ' -> Highlighted / accentuated background ´ 
      text = text.Replace("'", "´"); // ' -> Highlighted / accentuated background ´ 
      text = text.Replace("{", "("); // { -> (
      text = text.Replace("}", ")"); // } -> )
      if (text.Length > maxLength)
        text = text.Substring(0, maxLength);

      return text;
    }
    private string ProperSqlString(string text)
    { return ProperSqlString(text, 999999999); }
    /// <summary>
    /// The discount percentage becomes a factor, so 10 gives 0.9. A billIntervallDays below 1 means
    /// the interval counts months out of 12; otherwise days out of 366. Example: price 1200, amount
    /// 2, discount 10 and 3 months gives 540.00. With 30 days it gives 64800 / 366 = 177.049...,
    /// returned as 177.05.
    /// </summary>
    private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
    {
      discount = (100.0 - discount) / 100.0;
      double sum;
      if (billIntervallDays < 1.0)
        sum = amount * billIntervall * price * discount / 12.0;
      else
        sum = amount * billIntervallDays * price * discount / 366.0;

      // Convert.ToInt64 rounds to the nearest integer, ties to even, so the value is rounded to
      // cents rather than truncated. CalculateVat and CalculateServicePrice use the same idiom.
      return (System.Convert.ToDouble(System.Convert.ToInt64(sum * 100.0)) / 100.0);
    }

    /// <summary>
    /// vat is a percentage: 100 at 25 gives 125. The result is not rounded.
    /// </summary>
    private double CalculatePriceInclVat(double price, double vat)
    {
      return (((vat + 100.0) * price) / 100.0);
    }

    /// <summary>
    /// Inverse of CalculatePriceInclVat: 125 at 25 gives 100, unrounded.
    /// </summary>
    private double CalculatePriceExclVat(double priceIncl, double vat)
    {
      return ((100.0 / (vat + 100.0)) * priceIncl);
    }

    /// <summary>
    /// 99.99 at 25 percent is 24.9975, or 2499.75 cents, which rounds to 2500 and returns 25.00.
    /// </summary>
    private double CalculateVat(double price, double vat)
    {
      return (System.Convert.ToDouble(System.Convert.ToInt64(price * vat/100.0 * 100.0)) / 100.0);
    }
    /// <summary>
    /// 19.95 times 3 at a 15 percent discount is 50.8725, or 5087.25 cents, returning 50.87.
    /// </summary>
    private double CalculateServicePrice(double price, double amount, double discount)
    {
      return ((System.Convert.ToDouble(System.Convert.ToInt64((price * amount) * ((100.0 - discount) / 100.0) * 100.0))) / 100.0);
    }
    /// <summary>
    /// Returns a new array, increase elements longer, and leaves the input as it was, so callers
    /// must keep the returned reference. Existing items keep their indexes and new slots hold "".
    /// The sibling versions fill with 0, false or 0.0.
    /// </summary>
    private string[] IncreaseStringArray(string[] oldArray, int increase)
    {
      
      string[] newArray = new string[((oldArray.Length + increase))];
      for (int i = 0; i < oldArray.Length; i += 1)
        newArray[i] = oldArray[i];
      for (int i = oldArray.Length; i < newArray.Length; i += 1)
        newArray[i] = "";
      return newArray;
    }
    private int[] IncreaseInt32Array(int[] oldArray, int increase)
    {

      int[] newArray = new int[((oldArray.Length + increase))];
      for (int i = 0; i < oldArray.Length; i += 1)
        newArray[i] = oldArray[i];
      for (int i = oldArray.Length; i < newArray.Length; i += 1)
        newArray[i] = 0;
      return newArray;
    }
    private short[] IncreaseInt16Array(short[] oldArray, int increase)
    {

      short[] newArray = new short[((oldArray.Length + increase))];
      for (int i = 0; i < oldArray.Length; i += 1)
        newArray[i] = oldArray[i];
      for (int i = oldArray.Length; i < newArray.Length; i += 1)
        newArray[i] = 0;
      return newArray;
    }
    private long[] IncreaseInt64Array(long[] oldArray, int increase)
    {

      long[] newArray = new long[((oldArray.Length + increase))];
      for (int i = 0; i < oldArray.Length; i += 1)
        newArray[i] = oldArray[i];
      for (int i = oldArray.Length; i < newArray.Length; i += 1)
        newArray[i] = 0;
      return newArray;
    }
    private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
    {
      bool[] newArray = new bool[((oldArray.Length + increase))];
      for (int i = 0; i < oldArray.Length; i += 1)
        newArray[i] = oldArray[i];
      for (int i = oldArray.Length; i < newArray.Length; i += 1)
        newArray[i] = false;
      return newArray;
    }
    /// <summary>
    /// Each new slot reads DateTime.Now separately, so the filled values can differ by a few ticks.
    /// </summary>
    private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
    {
      DateTime[] newArray = new DateTime[((oldArray.Length + increase))];
      for (int i = 0; i < oldArray.Length; i += 1)
        newArray[i] = oldArray[i];
      for (int i = oldArray.Length; i < newArray.Length; i += 1)
      {
        DateTime now = DateTime.Now;
        newArray[i] = now;
      }
      return newArray;

    }
    private double[] IncreaseDoubleArray(double[] oldArray, int increase)
    {

      double[] newArray = new double[((oldArray.Length + increase))];
      for (int i = 0; i < oldArray.Length; i += 1)
        newArray[i] = oldArray[i];
      for (int i = oldArray.Length; i < newArray.Length; i += 1)
        newArray[i] = 0.0;
      return newArray;
    }
    /// <summary>
    /// An agreement that is not canceled ends a hundred periods after its start. A canceled one
    /// starts with an end one period after agreementStart and a cancel date moved cancelTime months
    /// later. The end is then extended in whole periods until it is on or after that moved date.
    /// Example: length 12 with a moved cancel date 21 months after the start gives an end 24 months
    /// after it.
    /// </summary>
    private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
    {
      DateTime modifiedEndDate;
      if (canceled == false)
      {
        modifiedEndDate = agreementStart.AddMonths(length * 100); //100 * 12 month = 100 years
        return modifiedEndDate;
      }

      modifiedEndDate = agreementStart.AddMonths(length);
      DateTime modifiedCancelDate = cancelDate.AddMonths(cancelTime);

      // The loop always runs 999 passes. Pass i sets the end to i + 2 periods only while the
      // cancel date is still later, so at most 1000 periods are covered, and a length of 0 never
      // moves the end.
      for (short i = 0; i < 999; i++)
      {
        if (modifiedCancelDate > modifiedEndDate)
          modifiedEndDate = agreementStart.AddMonths(length * (i + 2));
      }
      return modifiedEndDate;
    }
    /// <summary>
    /// Picks the message by selectedLanguage, falling back to Swedish, and uses strStandard_Message
    /// as the caption.
    /// </summary>
    private void NoUserAccessMessage()
    {
      string question;
      if (selectedLanguage == "en") //English
        question = "The user has no permission.";
      else if (selectedLanguage == "no") //Norsk
        question = "Brukeren mangler tillatelse.";
      else if (selectedLanguage == "de") //Dansk
        question = "Brugeren mangler tilladelse.";
      else if (selectedLanguage == "fi") //Suomi
        question = "Käyttäjälle puuttuu lupa.";
      else //Standard: Svenska
        question = "Användaren saknar behörighet.";


            System.Windows.Forms.MessageBox.Show(question, strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
    }
    /// <summary>
    /// Text without a dot is returned unchanged. Dots become spaces, and the text is cut at the
    /// first '@', keeping what precedes it. Only words longer than four characters without ':', '/'
    /// or ',' are kept, joined by spaces, so "aa.bbbbbb.cc" gives "bbbbbb". If nothing remains, the
    /// original text is returned.
    /// </summary>
    private string GetStringFromInternetAddress(string address)
    {
      string backupAddress = address;
      if (!(address.Contains(".")))
        return address;

      address = address.Replace(".", " ");
      //Clear after @ (off record after the company name)
      for(short i = 0; i < address.Length; i++)
      {
        if (address.Substring(i, 1) == "@")
        {
          address = address.Substring(0, i);
          break;
        }
      }
        
      if(string.IsNullOrEmpty(address.Trim()))
        return backupAddress;

      string[] wordList = GetWords(address, " ");
      string encodedAddress = "";

      for (short i = 0; i < wordList.Length; i++)
      {
        if ((wordList[i].Length > 4) && (!wordList[i].Contains(":")) && (!wordList[i].Contains("/")) && (!wordList[i].Contains(",")))
        {
          if (encodedAddress != "")
            encodedAddress = encodedAddress + " ";
          encodedAddress = encodedAddress + wordList[i];
        }
      }
      if(encodedAddress == "")
        return backupAddress;
      return encodedAddress;
    }

    /// <summary>
    /// Appends a record of three length-prefixed strings to ErrorLog.bin under binDirectory: the
    /// date in current-culture text, then the two messages. A failed attempt closes its stream,
    /// waits timeBetweenSaveLoad and retries, up to maxSaveAttempts times. Returns false when every
    /// attempt fails.
    /// </summary>
    private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
    {
      FileStream streamErrorLog = null;
      BinaryWriter binWriter;
      for (int i = 0; i < maxSaveAttempts; i++)
      {
        try
        {
          streamErrorLog = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
          binWriter = new BinaryWriter(streamErrorLog);
          binWriter.Write(dateTime.ToString());
          binWriter.Write(internalError);
          binWriter.Write(exceptionError);
          streamErrorLog.Close();
          return true;
        }
        catch (Exception) {
          // If the FileStream constructor failed, streamErrorLog can be null, and the empty catch
          // absorbs the exception from closing it.
          try
          { streamErrorLog.Close(); }
          catch(Exception)
          { }
          Thread.Sleep(timeBetweenSaveLoad);
        }
      }
      try
      { streamErrorLog.Close(); }
      catch (Exception)
      { }
      return false;
    }

    /// <summary>
    /// Shows the wait cursor on this form; ProcessStop restores the default.
    /// </summary>
    public void ProcessStart()
    { 
        Cursor = Cursors.WaitCursor;
    }

    public void ProcessStop()
    {
        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Returns the currency-rounded gross price minus the separately converted VAT and net price.
    /// The separator is detected by formatting 1.2, and both ',' and '.' in ConvertToPrice's text
    /// are rewritten to it before parsing. Only the gross price is converted with the third
    /// argument true.
    /// </summary>
    private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
    {
      bool showMessage = true;
      double roundOffValue;
      string decimalSeparator = "";
      double checkDouble = 1.2;
      string checkString = System.Convert.ToString(checkDouble);
      if (checkString.Contains(",") == showMessage)
      {
        decimalSeparator = ",";
      }
      if (checkString.Contains(".") == showMessage)
      {
        decimalSeparator = ".";
      }
      double dblPriceInclConvert;
      double dblVatConvert = dblVat;
      dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVatConvert.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
      double dblPriceExclConvert = dblPriceExcl;
      dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExclConvert.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
      dblPriceInclConvert = dblPriceIncl;
      roundOffValue = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceInclConvert.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;

      // A non-zero difference is moved 0.00001 further from zero; zero stays zero.
      if (roundOffValue > 0.0)
        roundOffValue = roundOffValue + 0.00001;
      else if (roundOffValue < 0.0)
        roundOffValue = roundOffValue - 0.00001;

      return roundOffValue;
    }
    
    /// <summary>
    /// Converts the text to ASCII bytes and returns false at the first byte outside every allowed
    /// value or range. Byte 64 is allowed only when email is true. Empty text returns true.
    /// </summary>
    private Boolean CheckValidInternetCharacters(string @string, Boolean email)
    {
      bool showMessage = true;
      byte @byte;
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
      int startIndex = 0;
      int count = bytes.Length;
      for (int i = startIndex; i < count; i++)
      {
        @byte = bytes[i];
        if (@byte != 46 && (@byte <= 64 || @byte >= 91) && (@byte <= 96 || @byte >= 123) && (@byte <= 47 || @byte >= 58) && @byte != 33 && (@byte <= 34 || @byte >= 40) && @byte != 42 && @byte != 43 && @byte != 45 && @byte != 47 && @byte != 61 && @byte != 63 && (@byte != 64 | email != showMessage) && (@byte <= 93 || @byte >= 97) && (@byte <= 122 || @byte >= 127) && @byte != 140 && @byte != 142 && @byte != 156 && @byte != 158 && @byte != 159 && @byte < 192)
        {
          return false;
        }
      }
      return showMessage;
    }

    private Boolean CheckValidInternetCharacters(string @string)
    { return CheckValidInternetCharacters(@string, true); }

    /// <summary>
    /// Chooses the step from the current value: 1 below 20, 10 below 200, 100 below 2000, 1000
    /// below 20000, 10000 below 200000. At 200000 or more the increment is left unchanged. Example:
    /// 150 gets a step of 10.
    /// </summary>
    private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
    {
      int minimumForStep = 20;
      int step1 = 1;

      int minimumForStep2 = 200;
      int step2 = 10;

      int minimumForStep3 = 2000;
      int step3 = 100;

      int minimumForStep4 = 20000;
      int step4 = 1000;

      int minimumForStep5 = 200000;
      int step5 = 10000;

      if (numericUpDown.Value < System.Convert.ToDecimal(minimumForStep)) { numericUpDown.Increment = System.Convert.ToDecimal(step1); }
      else if (numericUpDown.Value < System.Convert.ToDecimal(minimumForStep2)) { numericUpDown.Increment = System.Convert.ToDecimal(step2); }
      else if (numericUpDown.Value < System.Convert.ToDecimal(minimumForStep3)) { numericUpDown.Increment = System.Convert.ToDecimal(step3); }
      else if (numericUpDown.Value < System.Convert.ToDecimal(minimumForStep4)) { numericUpDown.Increment = System.Convert.ToDecimal(step4); }
      else if (numericUpDown.Value < System.Convert.ToDecimal(minimumForStep5)) { numericUpDown.Increment = System.Convert.ToDecimal(step5); }
    }

    /// <summary>
    /// Colors a label with the class field colorChangedText; the date-picker variant applies it to
    /// the calendar title and calendar text.
    /// </summary>
    private void ValidateLabelChange(System.Windows.Forms.Label label)
    { label.ForeColor = colorChangedText;}

    private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
    {
      dateTimePicker.CalendarTitleForeColor = colorChangedText;
      dateTimePicker.CalendarForeColor = colorChangedText;
    }

    /// <summary>
    /// Trims, then strips leading zeros: "0012" gives "12" and "000" gives "". The loop stops at
    /// the first non-zero character or at empty text.
    /// </summary>
    private string RemoveInitialZeros(string @string)
    {
      @string = @string.Trim();
      int count = @string.Length;
      for (int i = 0; i < count; i++)
      {
        if(@string.Length == 0 || @string.Substring(0, 1) != "0")
          break;
        @string = @string.Substring(1, @string.Length - 1);
      }
      return @string;
    }
  }
}
