using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi; 

public partial class TextDocument : Form
{
    // void CheckFormValues(Form form, double ratioX, double ratioY)
    // [ok] function checks and corrects values existing in the sent form
    private void CheckFormValues(Form form, double ratioX, double ratioY)
    {
        // define fixed parameters
        bool trueValue = true;
        // Widths of all screens are summed, which assumes the monitors sit side by side from the
        // left; the height comes from the primary screen only and stays 700 if no screen reports
        // as primary.
        int screenWidth = 0;
        int screenHeight = 700;
        // Get the screens width and height from ALL screens combined.
        // Some monitors has to have different widths and heights
        foreach (var screen in Screen.AllScreens)
        {
            if (screen.Primary == trueValue)
            {
                screenHeight = screen.WorkingArea.Height;
            }

            // A screen placed left of or above the primary one has negative coordinates that this
            // sum does not account for.
            screenWidth = screen.WorkingArea.Width + screenWidth;
        }

        // Report and ask user to back-up/restore if the form are outside the defined area
        if (screenWidth < form.Location.X + 3 ||
            screenHeight < form.Location.Y + 3)
        {
            string strMsg = "";
            if (selectedLanguage == "en")
            {
                strMsg =
                    "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
            }
            else if (selectedLanguage == "no")
            {
                strMsg = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
            }
            else if (selectedLanguage == "de")
            {
                strMsg = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
            }
            else if (selectedLanguage == "fi")
            {
                strMsg = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
            }
            else
            {
                strMsg =
                    "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
            }

            // Answering No leaves the form where it is and skips every later size and position
            // correction, including the minimum size scaling.
            if (MessageBox.Show(this, strMsg, GetMessageTitle(strMsg), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                DialogResult.No)
            {
                return;
            }

            // Return form to back-up position
            form.Location = new Point(3, 3); //Program positions in the upper left corner
        }

        // Validate horizontal position. Users in different country could have forms saved in non-close monitors
        int location;
        int location2;
        if (form.Location.X + form.Width > screenWidth)
        {
            location = screenWidth - form.Width;
            // A form wider than the working area is pinned to 3 here and shrunk further down, so
            // the left edge never goes negative.
            location = location > 3 ? location : 3;
            form.Location = new Point(location, form.Location.Y);
        }

        // Validate vertical position. Users in different country could have forms saved in non-close monitors
        if (form.Location.Y + form.Height > screenHeight)
        {
            location2 = screenHeight - form.Height;
            location2 = location2 > 3 ? location2 : 3;
            form.Location = new Point(form.Location.X, location2);
        }

        // Validate that the left position is greater than zero
        if (form.Location.X < SystemInformation.VirtualScreen.Left)
        {
            form.Location = new Point(3, form.Location.Y);
        }

        // Validate that the top position is greater than zero
        if (form.Location.Y < SystemInformation.VirtualScreen.Top)
        {
            form.Location = new Point(form.Location.X, 3);
        }

        // Validate form widht. Must be smaller that the smallest of the monitors that are connected
        if (form.Width > screenWidth)
        {
            // Leaves a 3 pixel margin on each side, but never goes below the form's MinimumSize,
            // so on a narrow desktop the form can still be wider than the screen.
            location2 = screenWidth - 6;
            if (location2 < form.MinimumSize.Width)
            {
                location2 = form.MinimumSize.Width;
            }

            form.Size = new Size(location2, form.Height);
        }

        // Validate form height. Must be smaller that the smallest of the monitors that are connected
        if (form.Height > screenHeight)
        {
            location = screenHeight - 6;
            if (location < form.MinimumSize.Height)
            {
                location = form.MinimumSize.Height;
            }

            form.Size = new Size(form.Width, location);
        }

        // Adjust values if the monitor is higher that 1080 pixels (4K monitors)
        // and if the minimum and maximum values for the form is different
        if ((autoScaleRatioX > 1 || autoScaleRatioY > 1) &&
            (form.MinimumSize.Width != form.MaximumSize.Width ||
             form.MinimumSize.Height != form.MaximumSize.Height))
        {
            // The form's own ratio scales only the part of the auto-scale factor above 1, so with
            // autoScaleRatioX 2.0 and ratioX 0.25 the minimum width grows by 1.25, for example 400
            // becomes 500.
            var ratiox = (autoScaleRatioX - 1) * ratioX + 1;
            var ratioy = (autoScaleRatioY - 1) * ratioY + 1;
            var min_w = form.MinimumSize.Width;
            var min_h = form.MinimumSize.Height;

            // Validate form width. Must be smaller that the smallest of the monitors that are connected
            if (form.MinimumSize.Width != form.MaximumSize.Width)
            {
                min_w = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratiox);
                // A MaximumSize of 0 means no maximum, so the scaled minimum is capped only when a
                // real maximum exists.
                if (min_w > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                {
                    min_w = form.MaximumSize.Width;
                }
            }

            // Validate form height. Must be smaller that the smallest of the monitors that are connected
            if (form.MinimumSize.Height != form.MaximumSize.Height)
            {
                min_h = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioy);
                if (min_h > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                {
                    min_h = form.MaximumSize.Height;
                }
            }

            // MinimumSize is assigned after the position and size checks, so a grown minimum can
            // make the form larger than the working area again.
            form.MinimumSize = new Size(min_w, min_h);
        }
    }

    void CheckFormValues(Form form)
    {
        // The default weights apply a quarter of the horizontal auto-scale growth and half of the
        // vertical growth.
        CheckFormValues(form, 0.25, 0.5);
    }

    // string GetMod11(string cstrNumber, string cstrMultipliers, string cstrCharX)
    // [ok] function to make a mathematical calculation based on the Module 11 method
    private string GetMod11(string number, string multipliers, string charX)
    {
        // Clean data and ensure only numbers are returned
        multipliers = OnlyKeepNumbersInString(multipliers);
        number = OnlyKeepNumbersInString(number);

        // Input with no digits at all returns an empty string rather than a check digit.
        if (string.IsNullOrEmpty(number)) return "";

        if (multipliers.Length > 0)
        {
            // If more figures were sent to the function
            do
            {
                // Extend text with the sent multipliers
                multipliers = multipliers + multipliers;
            } while (multipliers.Length < number.Length);
        }

        int[] numberInt = new int[number.Length];
        for (int i = 0;
             i < numberInt.Length;
             ++i)
        {
            numberInt[i] = 0;
        }

        // Send each line of digits to an array
        for (int counter = 0; counter < number.Length; ++counter)
        {
            // Digits are stored right to left, so index 0 is the last digit and receives the first
            // weight.
            numberInt[counter] = Convert.ToInt32(number.Substring(number.Length - counter - 1, 1));
        }

        short value = 2;
        int isum = 0;
        // With no multipliers the weights run 2, 3, 4, 5, 6, 7 and then restart at 2, starting
        // from the rightmost digit.
        if (multipliers == "")
        {
            // If no module was sent, a Module 11 calculation shall be used
            for (var i3 = 0;
                 i3 < numberInt.Length;
                 ++i3)
            {
                // Add-multiplication of the module and the number in the line
                isum = numberInt[i3] * value + isum;

                // Add the multiplier by 1
                value = (short)(value + 1);

                // If the multiplier is more than 7, the value shall start at two
                value = value <= 7 ? value : (short)2;
            }
        }
        else
            // If at least one module was sent
        {
            // Add up the different numbers with the module numbers
            for (short i2 = 0;
                 i2 < numberInt.Length;
                 i2++)
            {
                // Add-multiplication of the module and the number in the line
                isum = Convert.ToInt32(multipliers.Substring(i2, 1)) * numberInt[i2] + isum;
            }
        }

        // Calculate digits which shall be utilized for control figure
        double doubleMod = Convert.ToDouble(isum) / 11;

        // Keep only the decimals
        double doubleNumber2 = doubleMod - Convert.ToDouble(isum / 11);
        // The remainder is recovered from the fractional part of isum / 11, so the tolerance
        // absorbs floating-point error when isum is an exact multiple of 11.
        if (doubleNumber2 < 0.001 && doubleNumber2 > -0.001)
        {
            return "0";
        }

        // Subtract 11 with the found mod number
        doubleNumber2 = 11 - doubleNumber2 * (11.0);

        // If control figure is determined to become 10, the charX shall be returned instead
        if (Convert.ToInt16(doubleNumber2) == 10)
        {
            return charX;
        }

        return Convert.ToInt16(doubleNumber2).ToString();
    }

    private string GetMod11(string number, string multipliers)
    {
        return GetMod11(number, multipliers, "X");
    }

    private string GetMod11(string number)
    {
        return GetMod11(number, "", "X");
    }

    // void GetIntFromString(string cstrInput, bool allowNegative, long max, min)
    // [ok] function to receive values that are only acceptable to insert in integers
    private string GetIntFromString(string strInput, bool allowNegative)
    {
        return GetIntFromString(strInput, allowNegative, 0);
    }

    private string GetIntFromString(string strInput)
    {
        return GetIntFromString(strInput, false, 0);
    }

    private string GetIntFromString(string strInput, bool allowNegative, long max, long min)
    {
        bool trueValue = true;
        string strLetter;
        long longValue;
        short i;
        string strReply;
        // Detect if min is set to something else than zero
        bool minNotZero = min < 0 || allowNegative;

        // Remove spaces at the beginning and ending of the text
        strInput = strInput.Trim();

        // Check all inserted characters
        strReply = "";
        for (i = 0; i < strInput.Length; i++)
        {
            strLetter = strInput.Substring(i, 1);
            if (strLetter == "0" || strLetter == "1" || strLetter == "2" || strLetter == "3" || strLetter == "4" ||
                strLetter == "5" || strLetter == "6" || strLetter == "7" || strLetter == "8" || strLetter == "9")
            {
                strReply = strReply + strLetter;
            }
            else if (strLetter == "-" && minNotZero == trueValue && i == 0)
            {
                strReply = strReply + strLetter;
            }
        }

        // Check a maximum value was sent
        if (max > 0 || min < 0)
        {
            // Convert to long int
            longValue = 0;
            // Empty input, a lone minus sign or digits beyond the long range fail to convert and
            // fall back to 0, which is then clamped.
            try
            {
                longValue = Convert.ToInt64(strReply);
            }
            catch (Exception)
            {
            }

            // Set value to default
            if (longValue > max)
            {
                longValue = max;
            }
            else if (longValue < min)
            {
                longValue = min;
            }

            // Return data that may be altered
            strReply = longValue.ToString();
        }

        return strReply;
    }

    // void GetIntFromString(string cstrInput, bool allowNegative, long max)
    // [ok] function to receive values that are only acceptable to insert in integers
    // Call the sub with the minium value
    private string GetIntFromString(string strInput, bool allowNegative, long max)
    {
        bool trueValue = true;
        if (allowNegative == trueValue)
        {
            // The range is symmetric, so a max of 500 with negatives allowed gives -500 to 500.
            return GetIntFromString(strInput, trueValue, max, -max);
        }

        return GetIntFromString(strInput, allowNegative, max, 0);
    }

    // void GetDoubleFromString(string cstrInput, bool allowNegative, double max)
    // [ok] function to receive values that are only acceptable to insert in Double
    private string GetDoubleFromString(string strInput, bool allowNegative)
    {
        return GetDoubleFromString(strInput, allowNegative, 0);
    }

    private string GetDoubleFromString(string strInput)
    {
        return GetDoubleFromString(strInput, false);
    }

    private string GetDoubleFromString(string strInput, bool allowNegative, double max)
    {
        bool trueValue = true;

        // Remove spaces at the beginning and ending of the text
        strInput = strInput.Trim();
        string strLetter;

        // Check all inserted characters
        string strReply = "";
        short i;
        double doubleValue;
        bool commaInserted = false;
        for (i = 0; i < strInput.Length; i++)
        {
            strLetter = strInput.Substring(i, 1);
            if (strLetter == "0" || strLetter == "1" || strLetter == "2" || strLetter == "3" || strLetter == "4" ||
                strLetter == "5" || strLetter == "6" ||
                strLetter == "7" || strLetter == "8" || strLetter == "9")
            {
                strReply = strReply + strLetter;
            }
            else if (strLetter == "-" && allowNegative == trueValue && i == 0)
            {
                strReply = strReply + strLetter;
            }
            else if ((strLetter == "," || strLetter == ".") && commaInserted == false)
            {
                strReply = strReply + strLetter;
                commaInserted = true;
            }
        }

        // Check a maximum value was sent
        const double sampleNumber = 12.34;
        string strDecimalSeperator = sampleNumber.ToString();
        // With max 0 the text is returned unclamped and with its separator as typed.
        if (max != 0)
        {
            // Replace correct comma mark
            if (strDecimalSeperator.Contains(","))
            {
                strReply = strReply.Replace(".", ",");
            }
            else if (strDecimalSeperator.Contains("."))
            {
                strReply = strReply.Replace(",", ".");
            }

            // Convert to long int
            doubleValue = 0;
            // Text that does not parse, such as an empty string or a lone minus sign, becomes 0.
            try
            {
                doubleValue = Convert.ToDouble(strReply);
            }
            catch (Exception)
            {
            }

            // Set max value
            if (doubleValue > max)
            {
                doubleValue = max;
            }

            // Set minimum value
            if (allowNegative == trueValue)
            {
                var minus = -max;
                if (doubleValue < minus)
                {
                    doubleValue = minus;
                }
            }
            else if (!allowNegative && doubleValue < 0)
            {
                doubleValue = 0;
            }

            // Return data that may be altered
            strReply = doubleValue.ToString();
        }

        return strReply;
    }


    // void CheckIntString(string cstrInput)
    // [ok] function to check if all string is a valid integer not to long
    private bool CheckIntString(string strInput)
    {
        short j;
        byte check_;
        string strTxt;
        // Up to 11 characters are parsed as one number and only a value above zero counts as
        // valid; zero and negatives return false.
        if (strInput.Length < 12)
        {
            try
            {
                if (Convert.ToInt64(strInput) > 0)
                {
                    check_ = 1;
                }
                else
                {
                    check_ = 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        else
        {
            // Longer strings are checked in 10-character blocks after padding with zeros, so every
            // block only has to parse as a long; signs inside a block are not rejected.
            short iParts = (short)(strInput.Length / 10 + 1);
            strInput = strInput + "000000000000000000000";
            for (j = 0;
                 j < iParts;
                 j++)
            {
                strTxt = strInput.Substring(j * 10, 10);
                try
                {
                    Convert.ToInt64(strTxt);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        return check_ != 0;
    }

    // void RemoveSelectedItems(ListView listView)
    // [ok] function to remove selected items from a listView (can select multible items to remove)
    private void RemoveSelectedItems(ListView listView)
    {
        // Define fixed values
        bool trueValue = true;

        // Save the last item in the listView before deleting
        int index;
        // Tracks the lowest removed index so that the item now sitting in its place can be
        // selected afterwards.
        int iptrRow = listView.Items.Count - 1;

        // Loop and remove marked rows
        for (index = listView.Items.Count - 1;
             index > -1;
             --index)
        {
            if (listView.Items[index].Selected == trueValue)
            {
                iptrRow = index >= iptrRow ? iptrRow : index;
                listView.Items.RemoveAt(index);
            }
        }

        // If there is one item in the list that remains
        // The check if an item shall be selected afther the deletion
        if (listView.Items.Count >= 1)
        {
            // When the removed rows were at the end, the new last item is selected instead.
            if (listView.Items.Count - 1 < iptrRow)
            {
                listView.Items[listView.Items.Count - 1].Selected = true;
            }
            else
            {
                listView.Items[iptrRow].Selected = true;
            }

            // Present the selected item
            listView.Select();
        }
    }

    // string GetInformationOsVersion
    // [ok] function to return the operating system (version) 
    private string GetInformationOsVersion()
    {
        // Define general variables
        string returns;
        int iRevision;
        string[] operatingVersion;
        short iPlatform;
        short iMajor;
        short iMinor;
        var os = Environment.OSVersion;
        PlatformID pid = os.Platform;
        switch (pid)
        {
            // Set default operating system
            case PlatformID.Win32NT:
                returns = "Win32NT";
                break;
            case PlatformID.Win32S:
                returns = "Win32S";
                break;
            case PlatformID.Win32Windows:
                returns = "Win32Windows";
                break;
            // Any platform other than the three Windows families is reported as WinCE.
            default:
                returns = "WinCE";
                break;
        }

        // Present the full operating system version
        var version = Environment.OSVersion.Version;
        if (version != null)
        {
            // The build number is cast to short, so builds above 32767 wrap to a negative value.
            iPlatform = (short)version.Build;
            iMajor = (short)version.Major;
            iMinor = (short)version.Minor;
            // This revision is read from the operating system version and is kept as int.
            iRevision = version.Revision;
            operatingVersion = ["", "", "", "", "", "", "", "", ""];
            operatingVersion[0] = returns;
            operatingVersion[1] = " ";
            operatingVersion[2] = iMajor.ToString();
            operatingVersion[3] = ".";
            operatingVersion[4] = iMinor.ToString();
            operatingVersion[5] = ".";
            operatingVersion[6] = iRevision.ToString();
            operatingVersion[7] = ".";
            operatingVersion[8] = iPlatform.ToString();
            returns = string.Concat(operatingVersion);

            // Fix internal codes to marketing codes by comparing numbers
            if (iMajor == 4)
            {
                if (iMinor == 1)
                {
                    returns = returns + " (WinNT)";
                }
                else if (iMinor == 10)
                {
                    returns = returns + " (Windows 98)";
                }
                else if (iMinor == 90)
                {
                    returns = returns + " (Windows Me)";
                }
            }
            else if (iMajor == 5)
            {
                if (iMinor == 0)
                {
                    returns = returns + " (Windows 2000)";
                }
                else if (iMinor == 1)
                {
                    if (iPlatform == 2600)
                    {
                        returns = returns + " (Windows XP)";
                    }
                }
                else if (iMinor == 2)
                {
                    if (iPlatform == 3790)
                    {
                        returns = returns + " (Windows XP 64-bit)";
                    }
                }
            }
            else if (iMajor == 6)
            {
                if (iMinor == 0)
                {
                    if (iPlatform == 6000)
                    {
                        returns = returns + " (Vista / Win2008Server)";
                    }
                }
                else if (iMinor == 1)
                {
                    if (iPlatform >= 7600)
                    {
                        returns = returns + " (Windows 7 / Win2008Server R2)";
                    }
                }
                else if (iMinor == 2)
                {
                    returns = returns + " (Windows 8 / Win2012Server)";
                }
                else if (iMinor == 3)
                {
                    returns = returns + " (Windows 8.1 / Win2012Server R2)";
                }
            }
            else if (iMajor == 10)
            {
                returns = returns + " (Windows 10)";
            }
        }

        return returns;
    }

    // void GetInformationIpAddress(ref string returns)
    // [ok] function to get the ip address for the program (internet connection)
    private string GetInformationIpAddress()
    {
        // Get local ip address
        var HostName = "";

        try
        {
            HostName = Dns.GetHostName();
        }
        catch (Exception ex)
        {
            var inpDateTime = DateTime.Now;
            SaveErrorLogEntry(inpDateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
            return "";
        }

        // Only the lookup of the host name is guarded; a failure in GetHostEntry propagates to the
        // caller.
        var ipEntry = Dns.GetHostEntry(HostName);
        IPAddress[] address = ipEntry.AddressList;
        for (short i = 0;
             i < address.Length;
             ++i)
        {
            var strAddress = address[i].ToString();
            // If the loopback address is listed, the search stops and returns empty even when
            // other addresses follow it.
            if (strAddress == "127.0.0.1")
            {
                return
                    "";
            }

            // Segregate ip address in four parts
            var strParts = strAddress.Replace(".", " ");
            // Only addresses that split into four dot-separated parts pass, so IPv6 addresses are
            // skipped.
            if (CountWords(strParts) == 4)
            {
                var strBoxes = GetWords(strParts);

                // Ensure all parts are less than 4 digits long
                if (strBoxes[0].Length < 4 && strBoxes[1].Length < 4 && strBoxes[2].Length < 4 &&
                    strBoxes[3].Length < 4)
                {
                    try
                    {
                        // Ensure value is numbers only
                        if (Convert.ToInt16(strBoxes[0]) < 1000 && Convert.ToInt16(strBoxes[1]) < 1000 &&
                            Convert.ToInt16(strBoxes[2]) < 1000 &&
                            Convert.ToInt16(strBoxes[3]) < 1000)
                        {
                            return
                                strAddress;
                        }
                    }
                    catch (Exception)
                    {
                        // Only convert what is a valid ip address
                    }
                }
            }
        }

        return
            "";
    }

    // string ProperSqlString(string text, int maxLength)
    // [ok] function to convert string to be sent to SQL for expressionss that crach
    string ProperSqlString(string text, int maxLength)
    {
        if (text == null)
        {
            return "";
        }

        // Remove single apostrophe
        // Remove problems in stored procedure
        text = text.Replace("'", "´");

        // Remove single apostrophe
        // Removes problems with wrong JSON-text
        text = text.Replace("'", "´");

        // Remove problems in VBscript function
        text = text.Replace("{", "(");
        text = text.Replace("}", ")");

        // Remove long texts in sent criterias
        if (text.Length > maxLength)
        {
            // Set only a part of text
            text = text.Substring(0, maxLength);
        }

        return text;
    }

    string ProperSqlString(string text)
    {
        return ProperSqlString(text, 999999999);
    }

    // double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
    // [ok] function to calculate net price of an agreement
    private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall,
        double billIntervallDays)
    {
        // Present the net price
        discount = (100 - discount) / 100;
        double netPrice;
        // Without a day count the interval is taken in months out of 12; otherwise in days out of
        // 366, so 30 days at price 1200 with no discount gives about 98.36.
        if (billIntervallDays < 1)
        {
            // No agreement length
            netPrice = amount * billIntervall * price * discount / 12;
        }
        else
        {
            // The price for the agreeent length
            netPrice = amount * billIntervallDays * price * discount / 366;
        }

        // Converting to long rounds to the nearest cent, with ties going to the even value.
        return Convert.ToDouble(Convert.ToInt64(netPrice * 100)) / 100;
    }

    // double CalculatePriceInclVat(double price, double vat)
    // [ok] function to calculate gross price given a net price and vat
    private double CalculatePriceInclVat(double price, double vat)
    {
        // Present the price including vat
        double priceIncl = (vat + 100) * price / 100;
        return priceIncl;
    }

    // double CalculatePriceExclVat(double priceIncl, double vat)
    // [ok] function to calculate net price given a gross price and vat
    private double CalculatePriceExclVat(double priceIncl, double vat)
    {
        // Present the price excluding vat
        double priceExcl = 100 / (vat + 100) * priceIncl;
        return priceExcl;
    }

    // double CalculateVat(double price, double vat)
    // [ok] function to calculate vat given a net price and vat
    private double CalculateVat(double price, double vat)
    {
        // Present the vat amount
        double vatAmount = Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        return vatAmount;
    }

    // double CalculateServicePrice(double price, double amount, double discount)
    // [ok] function to calculate the net price given a price, number of items and service discount
    private double CalculateServicePrice(double price, double amount, double discount)
    {
        double netPrice;
        // Discount is a percentage, so 10 becomes a factor of 0.9; 100 % makes the price 0.
        discount = (100 - discount) / 100;
        netPrice = Convert.ToDouble(Convert.ToInt64(price * amount * discount * 100)) / 100;

        return netPrice;
    }

    // void IncreaseStringArray(ref string[] oldArray, int increase)
    // [ok] function to increase the array with the parameter increase
    private string[] IncreaseStringArray(string[] oldArray, int increase)
    {
        int i;

        // Define new string
        var length = oldArray.Length;
        // A negative increase smaller than the array length throws here or in the copy loop below,
        // since the new array is shorter than the old one.
        var newArray = new string[length + increase];

        // Copy old array
        for (i = 0; i < oldArray.Length; ++i)
        {
            newArray[i] = oldArray[i];
        }

        // Add new lines
        i = oldArray.Length;
        if (i < newArray.Length)
        {
            do
            {
                newArray[i] = "";
                i = i + 1;
            } while (i < newArray.Length);
        }

        return newArray;
    }

    // void IncreaseInt32Array(ref Int[] oldArray, int increase)
    // [ok] function to increase the array with the parameter increase
    private int[] IncreaseInt32Array(int[] oldArray, int increase)
    {
        int i;

        // Define new string
        var length = oldArray.Length;
        var newArray = new int[length + increase];

        // Copy old array
        for (i = 0; i < oldArray.Length; ++i)
        {
            newArray[i] = oldArray[i];
        }

        // Add new lines
        i = oldArray.Length;
        if (i < newArray.Length)
        {
            do
            {
                newArray[i] = 0;
                i = i + 1;
            } while (i < newArray.Length);
        }

        return newArray;
    }

    // void IncreaseInt16Array(ref Int[] oldArray, int increase)
    // [ok] function to increase the array with the parameter increase
    private short[] IncreaseInt16Array(short[] oldArray, int increase)
    {
        int i;

        // Define new string
        var length = oldArray.Length;
        var newArray = new short[length + increase];

        // Copy old array
        for (i = 0; i < oldArray.Length; ++i)
        {
            newArray[i] = oldArray[i];
        }

        // Add new lines
        i = oldArray.Length;
        if (i < newArray.Length)
        {
            do
            {
                newArray[i] = 0;
                i = i + 1;
            } while (i < newArray.Length);
        }

        return newArray;
    }

    // void IncreaseInt64Array(ref Int[] oldArray, int increase)
    // [ok] function to increase the array with the parameter increase
    private long[] IncreaseInt64Array(long[] oldArray, int increase)
    {
        int i;

        // Define new string
        var length = oldArray.Length;
        var newArray = new long[length + increase];

        // Copy old array
        for (i = 0; i < oldArray.Length; ++i)
        {
            newArray[i] = oldArray[i];
        }

        // Add new lines
        i = oldArray.Length;
        if (i < newArray.Length)
        {
            do
            {
                newArray[i] = 0;
                i = i + 1;
            } while (i < newArray.Length);
        }

        return newArray;
    }

    // void IncreaseBooleanArray(ref Int[] oldArray, int increase)
    // [ok] function to increase the array with the parameter increase
    private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
    {
        int i;

        // Define new string
        var length = oldArray.Length;
        var newArray = new bool[length + increase];

        // Copy old array
        for (i = 0; i < oldArray.Length; ++i)
        {
            newArray[i] = oldArray[i];
        }

        // Add new lines
        i = oldArray.Length;
        if (i < newArray.Length)
        {
            do
            {
                newArray[i] = false;
                i = i + 1;
            } while (i < newArray.Length);
        }

        return newArray;
    }

    // void IncreaseDateArray(ref Date[] oldArray, int increase)
    // [ok] function to increase the array with the parameter increase
    private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
    {
        int i;

        // Define new string
        var length = oldArray.Length;
        var newArray = new DateTime[length + increase];

        // Copy old array
        for (i = 0; i < oldArray.Length; ++i)
        {
            newArray[i] = oldArray[i];
        }

        // Add new lines
        i = oldArray.Length;
        if (i < newArray.Length)
        {
            do
            {
                // New entries receive the current time, read once per entry, rather than a fixed
                // empty date.
                var nullValue = DateTime.Now;
                newArray[i] = nullValue;
                i = i + 1;
            } while (i < newArray.Length);
        }

        return newArray;
    }

    // void IncreaseDoubleArray(ref Double[] oldArray, int increase)
    // [ok] function to increase the array with the parameter increase
    private double[] IncreaseDoubleArray(double[] oldArray, int increase)
    {
        int i;

        // Define new string
        var length = oldArray.Length;
        var newArray = new double[length + increase];

        // Copy old array
        for (i = 0; i < oldArray.Length; ++i)
        {
            newArray[i] = oldArray[i];
        }

        // Add new lines
        i = oldArray.Length;
        if (i < newArray.Length)
        {
            do
            {
                newArray[i] = 0;
                i = i + 1;
            } while (i < newArray.Length);
        }

        return newArray;
    }

    // DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
    // [ok] function to return the agreement end date
    // If a cancel date is set the date returned shall be calculated based on the cancel date
    private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled,
        DateTime cancelDate, int cancelTime)
    {
        if (canceled == false)
        {
            // An uncancelled agreement is given an end date 100 lengths ahead; a length of 0
            // returns the start date unchanged.
            return agreementStart.AddMonths(length * 100);
        }
        else
        {
            DateTime agreementEnd = agreementStart.AddMonths(length);
            DateTime agreementCancel = cancelDate.AddMonths(cancelTime);

            // Set a limit of max order agreements to check
            short i;
            // The loop always runs 999 times but only extends the end date while the cancel date
            // plus notice lies beyond it, so the end lands on the first period boundary at or
            // after that point.
            for (i = 0; i < 999; ++i)
            {
                if (agreementCancel > agreementEnd)
                {
                    agreementEnd = agreementStart.AddMonths(length * (i + 2));
                }
            }

            return agreementEnd;
        }
    }

    // void NoUserAccessMessage()
    // [ok] function to present a message which informs that the user has no access
    private void NoUserAccessMessage()
    {
        string strErr;
        if (selectedLanguage == "en")
        {
            strErr = "The user has no permission.";
        }
        else if (selectedLanguage == "no")
        {
            strErr = "Brukeren mangler tillatelse.";
        }
        else if (selectedLanguage == "de")
        {
            strErr = "Brugeren mangler tilladelse.";
        }
        else if (selectedLanguage == "fi")
        {
            strErr = "Käyttäjälle puuttuu lupa.";
        }
        else
        {
            strErr = "Användaren saknar behörighet.";
        }

        MessageBox.Show(strErr, strStandard_Message, MessageBoxButtons.OK,
            MessageBoxIcon.Information);
    }

    // string GetStringFromInternetAddress(string address)
    // [ok] function to return the part of an internet address that is useable
    private string GetStringFromInternetAddress(string address)
    {
        // Terminate if the address has no internet addressing
        short i;
        string newAddress;

        string originalAddress = address;
        // Text without a period is returned unchanged.
        if (!address.Contains("."))
        {
            return address;
        }

        address = address.Replace(".", " ");

        // Remove email address
        for (i = 0; i < address.Length; ++i)
        {
            if (address.Substring(i, 1) == "@")
            {
                address = address.Substring(0, i);
                break;
            }
        }

        // If trimmed is empty later, send back the original address
        if (string.IsNullOrEmpty(address.Trim()))
        {
            return originalAddress;
        }

        string[] words = GetWords(address, " ");
        newAddress = "";
        for (i = 0; i < words.Length; ++i)
        {
            // Only words longer than four characters without colon, slash or comma are kept, which
            // drops short parts and scheme or path fragments.
            if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
            {
                if (newAddress != "")
                {
                    newAddress = newAddress + " ";
                }

                // Add numbers
                newAddress = newAddress + words[i];
            }
        }

        if (newAddress == "")
        {
            return originalAddress;
        }

        return newAddress;
    }

    // bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
    // [ok] function to save error report to binary file
    private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
    {
        short i = 0;
        FileStream myFileStream = null;

        // Try a limited number of times
        while (i < maxSaveAttempts)
        {
            try
            {
                // Write data to ErrorLog.bin located in the bin directory
                myFileStream = new FileStream(binDirectory + @"ErrorLog.bin", FileMode.Append);
                var binWriter = new System.IO.BinaryWriter(myFileStream);
                // Each entry is three length-prefixed strings written by BinaryWriter, so a reader
                // has to read them back in the same order.
                binWriter.Write(dateTime.ToString());

                binWriter.Write(internalError);
                binWriter.Write(exceptionError);

                // Close the file
                myFileStream.Close();

                return true;
            }
            catch (Exception)
            {
                try
                {
                    // The stream may still be null if opening the file failed, so the close is
                    // wrapped to ignore that exception.
                    myFileStream.Close();
                }
                catch (Exception)
                {
                }

                System.Threading.Thread.Sleep(timeBetweenSaveLoad);
            }

            i = (short)(i + 1);
        }

        try
        {
            myFileStream.Close();
        }
        catch (Exception)
        {
        }

        return false;
    }

    // void ProcessStart()
    // [ok] function to show the wait cursor while the database process is working
    public void ProcessStart()
    {
        Cursor = Cursors.WaitCursor;
    }

    // void ProcessStop()
    // [ok] functions to restore the cursor when the database responds as normal
    public void ProcessStop()
    {
        Cursor = Cursors.Default;
    }

    // double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
    // [ok] function to return the round-off money amount in the correct currency format
    private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
    {
        bool trueValue = true;
        string comma = "";
        double returns;
        // Formatting 1.2 reveals the culture's decimal separator, which both separators in the
        // formatted prices are converted to before parsing.
        string strValue = Convert.ToString(1.2);
        if (strValue.Contains(",") == trueValue)
        {
            comma = ",";
        }

        if (strValue.Contains(".") == trueValue)
        {
            comma = ".";
        }

        dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", comma).Replace(".", comma));
        dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", comma)
            .Replace(".", comma));
        dblPriceIncl = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", comma)
            .Replace(".", comma));
        // The difference is what remains after the formatted VAT and net price are taken from the
        // formatted gross price.
        returns = dblPriceIncl - dblVat - dblPriceExcl;
        if (returns > 0)
        {
            // A tiny offset away from zero pushes the value past a rounding boundary so later
            // rounding does not flip a half-cent remainder.
            returns = returns + 0.00001;
        }
        else if (returns < 0)
        {
            returns = returns - 0.00001;
        }

        return returns;
    }

    // bool CheckValidInternetCharacters(string cstrString)
    // [ok] function to check if all characters are valid for use on Internet
    private bool CheckValidInternetCharacters(string strString, bool email)
    {
        bool emailValue = true;

        // Convert string to Ascii
        var Asii = System.Text.Encoding.ASCII.GetBytes(strString);
        int i;

        // Loop through the Ascii-chars
        for (i = 0; i < Asii.Length; ++i)
        {
            var b = Asii[i];
            switch (b)
            {
                // Check if a valid char
                case 46:    // .
                case 33:    // !
                case 42:    // *
                case 43:    // +
                case 45:    // -
                case 47:    // /
                case 61:    // =
                case 63:    // ?
                case 140:   // Š
                case 142:   // Ž
                case 156:   // œ
                case 158:   // ž
                case 159:   // Ÿ
                    break;
                case 64:
                    // Emails must have an @-sign
                    if (email != emailValue)
                    {
                        return false;
                    }

                    break;
                default:
                {
                    // A - Z
                    if (b > 64 && b < 91)
                    {
                        break;
                    }

                    // a - z
                    if (b > 96 && b < 123)
                    {
                        break;
                    }

                    // 0 - 9
                    if (b > 47 && b < 58)
                    {
                        break;
                    }

                    // #$%&'
                    if (b > 34 && b < 40)
                    {
                        break;
                    }

                    // ^_`
                    if (b > 93 && b < 97)
                    {
                        break;
                    }

                    // {|}~
                    if (b > 122 && b < 127)
                    {
                        break;
                    }

                    // À and above
                    if (b >= 192)
                    {
                        break;
                    }

                    // It is not a normal character, mark as invalid
                    return false;
                }
            }
        }

        // All characters confirmed
        return true;
    }

    private bool CheckValidInternetCharacters(string strString)
    {
        return CheckValidInternetCharacters(strString, true);
    }

    // void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
    // [ok] function to set increment of the numeric up down based on the current value
    void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
    {
        // Define variables
        decimal dblValue;

        // Check high values
        decimal max1 = 20;
        decimal max2 = 1;
        decimal max3 = 200;
        decimal max4 = 10;
        decimal max5 = 2000;
        decimal max6 = 100;
        decimal max7 = 20000;
        decimal max8 = 1000;
        decimal max9 = 200000;
        decimal max10 = 10000;
        // Each band gives a step one twentieth of its upper bound, so values under 20 step by 1
        // and values from 20 to 199 step by 10.
        if (numericUpDown.Value < max1)
        {
            dblValue = max2;
        }
        else
        {
            if (numericUpDown.Value < max3)
            {
                dblValue = max4;
            }
            else
            {
                if (numericUpDown.Value < max5)
                {
                    dblValue = max6;
                }
                else
                {
                    if (numericUpDown.Value < max7)
                    {
                        dblValue = max8;
                    }
                    else
                    {
                        if (numericUpDown.Value < max9)
                        {
                            dblValue = max10;
                        }
                        else
                        {
                            // At 200000 and above the current increment is kept.
                            dblValue = numericUpDown.Increment;
                        }
                    }
                }
            }
        }

        // Present the value
        numericUpDown.Increment = dblValue;
    }


    // void ValidateLabelChange(System.Windows.Forms.Label label)
    // [ok] function to set colorChangedText to the label exposed
    private void ValidateLabelChange(Label label)
    {
        label.ForeColor = colorChangedText;
    }

    // void ValidateDateTimePicker(System.Windows.Forms.DateTimePicker dateTimePicker)
    // [ok] function to set colorChangedText to the date picker exposed
    private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
    {
        dateTimePicker.CalendarTitleForeColor = colorChangedText;
        dateTimePicker.CalendarForeColor = colorChangedText;
    }

    // string RemoveInitialZeros(string cstrString)
    // [ok] function to remove initial zeros in a string of integers
    private string RemoveInitialZeros(string strString)
    {
        // Remove spaces before and ending of the string
        strString = strString.Trim();

        // Remove zeros in the beginning of the string
        int zero;
        int length = strString.Length;
        for (zero = 0;
             zero < length;
             ++zero)
        {
            // Leading zeros are removed until the first non-zero character, so "000" becomes empty
            // and "0012" becomes "12".
            while (strString.Length > 0)
            {
                if (strString.Substring(0, 1) != "0")
                {
                    return strString;
                }

                strString = strString.Substring(1, strString.Length - 1);
                zero = zero + 1;

                // Break if the string includes no valid data
                if (zero >= length)
                {
                    break;
                }
            }
        }

        return strString;
    }
}
