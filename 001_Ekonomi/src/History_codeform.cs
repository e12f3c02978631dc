/*
 * Helper methods shared by the History form. The first group keeps a window on screen and, on
 * high-DPI displays, raises its minimum size. Another group cleans typed text into digits or
 * decimal text, optionally clamping it, and computes a mod-11 check digit. Price helpers compute
 * agreement, service and VAT amounts rounded to hundredths, and the IncreaseXArray helpers copy
 * arrays into larger ones. The rest reads OS and IP details, appends error-log records to a file
 * with retries, and shows localized messages. The helpers read class fields such as
 * selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and
 * colorChangedText, which must be set before they are called.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace Ekonomi
{
    public partial class History
	{
        //Om programmet ligger utanför skrivbordets arbetsyta( Sâ„¢d ) så ska dessa ändras.
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            string strMessage;

            int intWidth = 1400;
            int intHeight = 700;

            #region Fixa arbetsyta

            // The usable area is the working-area widths of all screens added together, as if they
            // sat side by side, and the height of the primary screen only (700 if no screen is
            // primary). Example: working areas 1920 and 1280 wide give intWidth 3200.
            intWidth = 0;
            intHeight = 700;
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                Screen screen = Screen.AllScreens[i];

                if (screen.Primary == true)
                //Finns endast en skâ…—mbild.
                {
                    intHeight = screen.WorkingArea.Height;
                }

                intWidth = screen.WorkingArea.Width + intWidth;
            }

            // The form counts as on screen when its top-left corner is at least 3 pixels inside
            // that area. Example: intWidth 3200 and X 3198 fails the test (3198 > 3197), so the
            // user is asked.
            if (form.Location.X <= intWidth - 3 && form.Location.Y <= intHeight - 3)
            {
            }
            else
            {
                #region meddelande

                if (selectedLanguage == "en")
                {
                    strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                // Answering No returns at once, so none of the fitting, clamping or minimum-size
                // steps below run.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                #endregion
                #region x

                // Answering Yes moves the form to 3,3, and the size checks below still run on it.
                form.Location = new Point(3, 3);

                #endregion
            }

            // These steps run in order: shift left or up to fit, then pull coordinates left of
            // or above all screens back to 3, then shrink the size. A form larger than the area
            // therefore ends up at 3,3.
            if (form.Location.X + form.Width > intWidth)
            //Hamnat över skârmens högra kant
            {
                // Example: intWidth 1920, width 1000 and X 1500 overflow (2500 > 1920), so X
                // becomes 920. A width of 2000 would give -80, which is raised to 3.
                int tempX = intWidth - form.Width;
                if (tempX < 3)
                {
                    tempX = 3;
                }
                form.Location = new Point(tempX, form.Location.Y);
            }

            if (form.Location.Y + form.Height > intHeight)
            {
                int tempY = intHeight - form.Height;
                if (tempY < 3)
                {
                    tempY = 3;
                }
                form.Location = new Point(form.Location.X, tempY);
            }

            // VirtualScreen.Left is negative when a monitor lies left of the primary one, so only
            // positions beyond every screen are reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            if (form.Width > intWidth)
            {
                // Shrinks to the area minus 6, which leaves 3 pixels on each side, but never below
                // MinimumSize. Example: intWidth 1280 and width 1400 give 1274.
                int intTemp = intWidth - 6;
                if (intTemp < form.MinimumSize.Width)
                {
                    intTemp = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(intTemp, form.Height));
            }

            if (form.Height > intHeight)
            {
                int intTemp = intHeight - 6;
                if (intTemp < form.MinimumSize.Height)
                {
                    intTemp = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, intTemp));
            }

            #endregion
            #region öka minimum-size om det är högupplöst skärm

            //Att det är högupplöst skärm.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // Fixed-size forms, whose minimum equals their maximum in both dimensions, are
                // left alone. Each dimension is also scaled only when its own minimum and maximum
                // differ.
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // ratioX is the share of the extra DPI scaling that is applied. Example:
                    // autoScaleRatioX 1.5 and ratioX 0.25 give 1 + 0.5 * 0.25 = 1.125.
                    double dblTempRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    double dblTempRatioY = (autoScaleRatioY - 1) * ratioY + 1;

                    int tempWidth = form.MinimumSize.Width;
                    int tempHeight = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        // Example: a minimum width of 800 times 1.125 gives 900. It is capped at
                        // MaximumSize only when that is above 0, because 0 means no maximum in
                        // Windows Forms.
                        tempWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblTempRatioX);
                        if (tempWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                        {
                            tempWidth = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        tempHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblTempRatioY);
                        if (tempHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                        {
                            tempHeight = form.MaximumSize.Height;
                        }
                    }
                    form.MinimumSize = new Size(tempWidth, tempHeight);
                }
            }

            #endregion
        }

        /// <summary>
        /// Uses fixed shares of 0.25 for width and 0.5 for height of the extra DPI scaling.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            #region alternativ - för övriga

            //Okända värden.
            CheckFormValues(form, 0.25, 0.5);

            #endregion
        }

        /// <summary>
        /// Computes a mod-11 check character from the digits of number, with other characters
        /// stripped. Weights start at the rightmost digit: 2, 3, …, 7 and then back to 2 by
        /// default, or the digits of multipliers, where the first weight goes to the rightmost
        /// digit. Empty input gives "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number)) { return ""; }

            if (multipliers.Length > 0)
            {
                // Doubles the weight string until it is at least as long as the number, so every
                // digit position has a weight. Example: "21" with a 5-digit number becomes
                // "21212121".
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            int[] fromRightToLeft = new int[number.Length];
            for (int i = 0; i < fromRightToLeft.Length; i++)
            {
                fromRightToLeft[i] = 0;
            }

            // Reverses the digits so that index 0 is the rightmost digit, matching the weight
            // order.
            for (short i = 0; i < number.Length; i++)
            {
                fromRightToLeft[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            // Example with default weights: "123" reversed is 3,2,1 with weights 2,3,4, so the sum
            // is 6 + 6 + 4 = 16.
            short multipluer = 2;

            int sum = 0;

            if (multipliers == "")
            {
                for (short i = 0; i < fromRightToLeft.Length; i++)
                {
                    sum = fromRightToLeft[i] * multipluer + sum;
                    multipluer = (short)(multipluer + 1);
                    if (multipluer > 7)
                    {
                        multipluer = 2;
                    }
                }
            }
            else
            {
                for (short i = 0; i < fromRightToLeft.Length; i++)
                {
                    sum = Convert.ToInt32(multipliers.Substring(i, 1)) * fromRightToLeft[i] + sum;
                }
            }

            double quotient = Convert.ToDouble(sum) / 11;

            // sum / 11 is integer division, so difference is the fractional part of sum/11. For 16
            // it is 1.4545 - 1 = 0.4545.
            double difference = quotient - Convert.ToDouble(sum / 11);

            // A sum divisible by 11 gives check digit "0"; the tolerance absorbs floating-point
            // error.
            if (difference < 0.001 && difference > -0.001)
            {
                return "0";
            }

            // 11 minus the remainder, rebuilt from the fraction. For 16: 11 - 0.4545 * 11 = 6, so
            // "6" is returned. Convert.ToInt16 rounds to the nearest whole number, which removes
            // values such as 5.9999.
            difference = (11 - difference * 11);

            // A remainder of 1 gives 10, which cannot be one digit, so charX is returned instead
            // ("X" in the shorter overloads).
            if (Convert.ToInt16(difference) == 10)
            {
                return charX;
            }

            return Convert.ToInt16(difference).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        #region GetIntFromString, Integer från sträng

        /// <summary>
        /// A max of 0 turns off clamping, so the result is only the filtered digits, with a leading
        /// '-' when allowNegative is set.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only the digits, plus a '-' when it is the first character after trimming and
        /// allowNegative is set or min is negative.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // Trimming first lets a '-' after leading spaces still count as the first character.
            @string = @string.Trim();
            string stringChar;
            string stringChange = "";

            short i;
            for (i = 0; i < @string.Length; i++)
            {
                stringChar = @string.Substring(i, 1);
                if (stringChar == "0" || stringChar == "1" || stringChar == "2" || stringChar == "3" || stringChar == "4" || stringChar == "5" || stringChar == "6" || stringChar == "7" || stringChar == "8" || stringChar == "9" || (stringChar == "-" && (min < 0 || allowNegative) && i == 0))
                {
                    stringChange = stringChange + stringChar;
                }
            }

            // Clamping and parsing happen only when a positive max or a negative min is given.
            // Otherwise the filtered text, which may be empty, is returned as is.
            if (max > 0 || min < 0)
            {
                long longTemp = 0;

                try
                {
                    // Empty text, a lone "-" or a value beyond Int64 fails to parse and stays 0
                    // before clamping. Example: "ab12x3" with max 100 filters to "123" and returns
                    // "100"; "" with max 100 returns "0".
                    longTemp = Convert.ToInt64(stringChange);
                }
                catch (Exception)
                {
                }

                if (longTemp > max)
                {
                    longTemp = max;
                }
                else if (longTemp < min)
                {
                    longTemp = min;
                }
                stringChange = longTemp.ToString();
            }

            return stringChange;
        }

        /// <summary>
        /// allowNegative gives the symmetric range -max..max; otherwise the range is 0..max.
        /// Example: max 50 with negatives allowed clamps "-80" to "-50".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading '-' when allowNegative is set, and only the first ',' or '.';
        /// any later separator and every other character is dropped. Example: " 1.234,5 kr" becomes
        /// "1.2345".
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string stringChar;
            string stringChange = "";
            short i;
            bool blnFoundComma = false;
            for (i = 0; i < @string.Length; i++)
            {
                stringChar = @string.Substring(i, 1);
                if (!(stringChar == "0" || stringChar == "1" || stringChar == "2" || stringChar == "3" || stringChar == "4" || stringChar == "5" || stringChar == "6" || stringChar == "7" || stringChar == "8" || stringChar == "9") && !(stringChar == "-" && allowNegative == true && i == 0))
                {
                    if ((stringChar == "," || (stringChar == ".")) && !(blnFoundComma))
                    {
                        stringChange = stringChange + stringChar;
                        blnFoundComma = true;
                        continue;
                    }

                    //any non-number will be abandoned
                    continue;
                }

                stringChange = stringChange + stringChar;
            }

            // With max 0 nothing is parsed, so the filtered text comes back with its separator
            // unchanged.
            if (max != 0)
            {
                string stringDecimal = (12.34).ToString();

                if (stringDecimal.Contains(","))
                {
                    stringChange = stringChange.Replace(".", ",");
                }
                else if (stringDecimal.Contains("."))
                {
                    stringChange = stringChange.Replace(",", ".");
                }

                double dblTemp = 0;
                try
                {
                    // Text that cannot be parsed, such as "" or "-", stays 0 and is then clamped
                    // like any other value.
                    dblTemp = Convert.ToDouble(stringChange);
                }
                catch (Exception)
                {
                }
                if (dblTemp > max)
                {
                    dblTemp = max;
                }
                // Negative values are bounded at -max; without allowNegative any negative result
                // becomes 0.
                if (allowNegative == true)
                {
                    double dobMin = -max;
                    if (dblTemp < dobMin)
                    {
                        dblTemp = dobMin;
                    }
                }
                else if (!(allowNegative) && dblTemp < 0)
                {
                    dblTemp = 0;
                }

                // The clamped value is returned formatted in the current culture, so its separator
                // may differ from the one typed.
                stringChange = dblTemp.ToString();
            }

            return stringChange;
        }

        /// <summary>
        /// Strings shorter than 12 characters pass only if they parse as an Int64 above zero, so
        /// "0", negatives and non-numbers give false.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                #region korta strängar

                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                #endregion
            }
            else
            {
                #region långa strängar

                // Long strings are checked in 10-character chunks. For length 25 that is 25 / 10 +
                // 1 = 3 chunks, covering characters 0–29.
                short intGroups = Convert.ToInt16((@string.Length / 10) + 1);

                // The added zeros make the last Substring stay in range: 25 characters grow to 46,
                // enough for the chunk at 20–29.
                @string = @string + "000000000000000000000";
                for (short i = 0; i < intGroups; i++)
                {
                    string strTemp = @string.Substring((i * 10), 10);
                    try
                    {
                        // On this path only whether each chunk parses is checked, not the sign or
                        // being above zero.
                        Convert.ToInt64(strTemp);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }

                #endregion
            }

            return true;
        }



        #endregion

        /// <summary>
        /// Removes every selected item, then selects the item that now sits where the first removed
        /// one was.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            int intNextSelect = listView.Items.Count - 1;
            // Walks backwards so RemoveAt never shifts the indices of items not yet visited.
            // Because i only decreases, intNextSelect ends as the lowest removed index.
            for (int i = listView.Items.Count - 1; i > -1; i += -1)
            {
                if (listView.Items[i].Selected == true)
                {
                    if (i >= intNextSelect)
                    {
                        intNextSelect = intNextSelect;
                    }
                    else
                    {
                        intNextSelect = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }

            #region nästa val

            // Example: with 5 items and 1 and 3 selected, 3 items remain and index 1 is selected,
            // which was item 2. If that index is past the end, the last item is chosen. If nothing
            // was selected, intNextSelect stays at the last index, so the last item is selected.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intNextSelect)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[intNextSelect].Selected = true;
                }
                // Activates the ListView so the new selection has focus.
                listView.Select();
            }

            #endregion
        }

        private string GetInformationOsVersion()
        {
            string returnString;

            // Any platform other than the three listed is labelled "WinCE".
            PlatformID platform = Environment.OSVersion.Platform;
            if (platform == PlatformID.Win32NT)
            {
                returnString = "Win32NT";
            }
            else if (platform == PlatformID.Win32S)
            {
                returnString = "Win32S";
            }
            else if (platform == PlatformID.Win32Windows)
            {
                returnString = "Win32Windows";
            }
            else
            {
                returnString = "WinCE";
            }

            Version vs = Environment.OSVersion.Version;
            if ((object)vs != null)
            {
                // The parts are printed as Major.Minor.Revision.Build; note that Revision comes
                // before Build.
                short shoBuild = unchecked((short)vs.Build);
                short shoMajor = unchecked((short)vs.Major);
                short shoMinor = unchecked((short)vs.Minor);
                int shoRevision = vs.Revision;

                returnString = returnString + " " + shoMajor + "." + shoMinor + "." + shoRevision + "." + shoBuild;

                // A readable name is appended only for the listed Major/Minor/Build combinations;
                // any other version gets no name in brackets.
                if (shoMajor == 4)
                {
                    if (shoMinor == 1)
                    {
                        returnString = returnString + " (WinNT)";
                    }
                    else if (shoMinor == 10)
                    {
                        returnString = returnString + " (Windows 98)";
                    }
                    else if (shoMinor == 90)
                    {
                        returnString = returnString + " (Windows Me)";
                    }
                }
                else if (shoMajor == 5)
                {
                    if (shoMinor == 0)
                    {
                        returnString = returnString + " (Windows 2000)";
                    }
                    //XP
                    else if (shoMinor == 1)
                    {
                        if (shoBuild == 2600)
                        {
                            returnString = returnString + " (Windows XP)";
                        }
                    }
                    else if (shoMinor == 2 && shoBuild == 3790)
                    {
                        returnString = returnString + " (Windows XP 64-bit)";
                    }
                }

                //Vista/Win7/Win8/Win8.1/Win10
                else if ((shoMajor) == 6)
                {
                    if (shoMinor == 0 && shoBuild == 6000)
                    {
                        returnString = returnString + " (Vista / Win2008Server)";
                    }
                    else if (shoMinor == 1 && shoBuild >= 7600)
                    {
                        returnString = returnString + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (shoMinor == 2)
                    {
                        returnString = returnString + " (Windows 8 / Win2012Server)";
                    }
                    else if (shoMinor == 3)
                    {
                        returnString = returnString + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if ((shoMajor) == 10)
                {
                    returnString = returnString + " (Windows 10)";
                }
            }

            return returnString;
        }

        /// <summary>
        /// Returns the first address of this host that has four dot-separated numeric parts of at
        /// most 3 characters each, or "" when there is none.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string strHostName = "";
            try
            {
                strHostName = Dns.GetHostName();
            }
            catch (Exception exceptionError)
            {
                // A failure to read the host name is written to the error log and gives "".
                SaveErrorLogEntry(System.DateTime.Now, "Exception on System::Net::Dns::GetHostName()", exceptionError.Message);
                return "";
            }

            IPHostEntry ipHostEntry = Dns.GetHostEntry(strHostName);
            for (short i = 0; i < ipHostEntry.AddressList.Length; i++)
            {
                string strIpAddress = ipHostEntry.AddressList[i].ToString();

                // Meeting the loopback address ends the search with "", even if later entries
                // would qualify.
                if (strIpAddress == "127.0.0.1")
                {
                    return "";
                }

                string strReplaced = strIpAddress.Replace(".", " ");
                if (CountWords(strReplaced) == 4)
                {
                    string[] strWords = new string[4];
                    strWords = GetWords(strReplaced);
                    if (strWords[0].Length < 4 && strWords[1].Length < 4 && strWords[2].Length < 4 && strWords[3].Length < 4)
                    {
                        //Numeriska
                        try
                        {
                            // A part that is not a number makes Convert.ToInt16 throw; the
                            // exception is caught and the next address is tried.
                            if (Convert.ToInt16(strWords[0]) < 1000 && Convert.ToInt16(strWords[1]) < 1000 && Convert.ToInt16(strWords[2]) < 1000 && Convert.ToInt16(strWords[3]) < 1000)
                            {
                                return strIpAddress;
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
        /// Null gives "". Otherwise quote characters become ´ and braces become parentheses before
        /// the text is cut to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text is null)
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
            // A limit of 999999999 means the text is never shortened in practice.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// discount is a percentage turned into a factor: 20 gives 0.8. With billIntervallDays
        /// below 1, price is per year and billIntervall counts months (divided by 12). Otherwise it
        /// counts days, divided by 366. Example: price 1200, amount 1, 3 months and no discount
        /// give 300.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double dblPrice;
            if (billIntervallDays < 1)
            {
                dblPrice = amount * billIntervall * price * discount / 12;
            }
            else
            {
                dblPrice = amount * billIntervallDays * price * discount / 366;
            }

            // Rounds to hundredths; Convert.ToInt64 rounds to the nearest whole number, with
            // halves going to the even one.
            return (Convert.ToDouble((Convert.ToInt64(dblPrice * 100)))) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: price 100 with vat 25 gives 125.
            return (vat + 100) * price / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // The reverse of CalculatePriceInclVat: 100 / 125 * 125 = 100. The result is not
            // rounded.
            return 100 / (vat + 100) * priceIncl;
        }
        private double CalculateVat(double price, double vat)
        {
            // Example: 99.99 at 25 gives 24.9975, which becomes 2499.75 hundredths, rounds to 2500
            // and is returned as 25.00.
            return (Convert.ToDouble((Convert.ToInt64(price * vat / 100 * 100)))) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: price 19.99, amount 3 and discount 10 give 59.97 * 0.9 = 53.973, returned
            // as 53.97.
            return (Convert.ToDouble((Convert.ToInt64((price * amount) * ((100.0 - discount) / 100) * 100)))) / 100;
        }

        #region IncreaseXArray

        /// <summary>
        /// Returns a new, longer array with the old elements copied in and the added slots set to
        /// "". The passed array is not resized, so callers must use the returned one.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intOldLength = oldArray.Length;
            string[] newArray = new string[intOldLength + increase];

            for (int i = 0; i < intOldLength; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = "";
            }

            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intOldLength = oldArray.Length;
            int[] newArray = new int[intOldLength + increase];

            for (int i = 0; i < intOldLength; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }

            return newArray;
        }

        private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
        {
            int intOldLength = oldArray.Length;
            Int16[] newArray = new Int16[intOldLength + increase];

            for (int i = 0; i < intOldLength; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }

            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intOldLength = oldArray.Length;
            long[] newArray = new long[intOldLength + increase];

            for (int i = 0; i < intOldLength; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }

            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            bool[] newArray = new bool[oldLength + increase];

            for (int i = 0; i < oldLength; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = false;
            }

            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intOldLength = oldArray.Length;
            DateTime[] newArray = new DateTime[intOldLength + increase];

            for (int i = 0; i < intOldLength; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                // Added date slots are filled with the current time, not DateTime.MinValue.
                newArray[i] = DateTime.Now;
            }

            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intOldLength = oldArray.Length;
            double[] newArray = new double[intOldLength + increase];

            for (int i = 0; i < intOldLength; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }

            return newArray;
        }

        #endregion

        /// <summary>
        /// An agreement that is not canceled gets an end date 100 terms out, which stands in as no
        /// end in practice.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }

            // For a canceled agreement, the end is the first whole-term boundary on or after
            // cancelDate plus cancelTime months. Example: term 12, notice ending at month 13 after
            // the start: month 12 is too early, so month 24 is returned.
            DateTime returnDate = agreementStart.AddMonths(length);
            DateTime cancelEndTime = cancelDate.AddMonths(cancelTime);

            for (short i = 0; i < 999; i++)
            {
                if (cancelEndTime > returnDate)
                {
                    // Each pass moves one more term past the start (i + 2 terms). The loop stops
                    // changing returnDate once it reaches the notice end, for at most 999 extra
                    // terms.
                    returnDate = agreementStart.AddMonths(length * (i + 2));
                }
            }

            return returnDate;
        }

        private void NoUserAccessMessage()
        {
            string strMessage;

            if (selectedLanguage == "en")
            {
                strMessage = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                strMessage = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                strMessage = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessage = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                strMessage = "Användaren saknar behörighet.";
            }

            // Shown with strStandard_Message as the title; any language code not listed falls back
            // to the Swedish text.
            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }




        /// <summary>
        /// Builds a readable label from an address. It turns dots into spaces, cuts everything from
        /// the first '@' on, and keeps only words longer than 4 characters without ':', '/' or ','.
        /// Text without a dot is returned unchanged.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string origAddress = address;

            //Att inte plocka bort alltför mycket
            if (address.Contains(".") == false)
            {
                return address;
            }

            address = address.Replace(".", " ");

            for (short i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            // An address starting with '@' leaves nothing, so the original is returned.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return origAddress;
            }

            string[] words = GetWords(address, " ");

            string newAddress = "";
            for (short i = 0; i < words.Length; i++)
            {
                if (words[i].Length > 4 && words[i].Contains(":") == false && words[i].Contains("/") == false && words[i].Contains(",") == false)
                {
                    if (newAddress != "")
                    {
                        newAddress = newAddress + " ";
                    }
                    newAddress = newAddress + words[i];
                }
            }

            // When no word qualifies, the original text is returned rather than an empty string.
            if (newAddress == "")
            {
                return origAddress;
            }

            return newAddress;
        }

        /// <summary>
        /// Appends one record to ErrorLog.bin in binDirectory: the date as text in the current
        /// culture, the internal message and the exception message, each written as a BinaryWriter
        /// length-prefixed string. It returns true on the first attempt that succeeds, or false
        /// after maxSaveAttempts failures.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            int intAttempts = 0;
            FileStream stream = null;
            while (intAttempts < maxSaveAttempts)
            {
                #region kod

                try
                {
                    #region försök att spara

                    stream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    var writer = new BinaryWriter(stream);

                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);

                    // Closing the stream flushes the record and releases the file before
                    // returning.
                    stream.Close();
                    return true;

                    #endregion
                }
                catch (Exception)
                {
                    #region försök att lossa strömmen

                    // Releases the file before waiting and retrying. When the FileStream
                    // constructor threw, stream is null or a stream already closed, so this Close
                    // may throw and is ignored.
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    #endregion
                    // Waits timeBetweenSaveLoad milliseconds so the next attempt can find the file
                    // free.
                    Thread.Sleep(timeBetweenSaveLoad);
                }

                #endregion

                intAttempts = intAttempts + 1;
            }

            try
            {
                stream.Close();
            }
            catch (Exception)
            {
            }

            return false;
        }

        public void ProcessStart()
        {
            // Shows the wait cursor on this form until ProcessStop restores the default cursor.
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string decimalSeparator = "";

            // Formats 1.2 to learn the current culture's decimal separator, so the price strings
            // can be turned back into doubles.
            string strTest = System.Convert.ToString(1.2);
            if (strTest.Contains(",") == true)
            {
                decimalSeparator = ",";
            }
            if (strTest.Contains(".") == true)
            {
                decimalSeparator = ".";
            }

            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            // The result is the rounding difference: the converted price including VAT minus the
            // converted VAT and the converted price excluding VAT. Example: converted values
            // 125.00, 24.99 and 99.99 give 0.02.
            double returnValue = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;

            // Any nonzero difference is moved 0.00001 further from zero, so 0.02 becomes 0.02001;
            // a zero stays zero.
            if (returnValue > 0)
            {
                returnValue = returnValue + 0.00001;
            }
            else if (returnValue < 0)
            {
                returnValue = returnValue - 0.00001;
            }

            return returnValue;
        }

        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            // Checks every byte of the ASCII-encoded string. Letters, digits and . ! # $ % & ' * +
            // - / = ? ^ _ ` { | } ~ are allowed, and '@' only when email is true. Space, " ( ) , :
            // ; < > [ \ ] give false.
            byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(@string);

            for (short i = 0; i < asciiBytes.Length; i++)
            {
                byte asciiByte = asciiBytes[i];
                if (!(asciiByte == 46 || (asciiByte > 64 && asciiByte < 91) || (asciiByte > 96 && asciiByte < 123) || (asciiByte > 47 && asciiByte < 58) || (asciiByte == 33) || (asciiByte > 34 && asciiByte < 40) || (asciiByte == 42 || (asciiByte == 43)) || (asciiByte == 45) || (asciiByte == 47) || (asciiByte == 61) || (asciiByte == 63) || (asciiByte == 64 && email == true) || (asciiByte > 93 && asciiByte < 97) || (asciiByte > 122 && asciiByte < 127) || (asciiByte == 140 || (asciiByte == 142) || (asciiByte == 156) || (asciiByte == 158) || (asciiByte == 159)) || (asciiByte > 191)))
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckValidInternetCharacters(string @string)
        {
            // This overload allows '@', as for an email address.
            return CheckValidInternetCharacters(@string, true);
        }

        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            const int intScroll20 = 20;
            const int intScroll1 = 1;
            const int intScroll200 = 200;
            const int intScroll10 = 10;
            const int intScroll2000 = 2000;
            const int intScroll100 = 100;
            const int intScroll20000 = 20000;
            const int intScroll1000 = 1000;
            const int intScroll200000 = 200000;
            const int intScroll10000 = 10000;

            // The step grows with the value: below 20 it is 1, below 200 it is 10, and so on up to
            // 10000 below 200000. Example: 150 steps by 10. At 200000 or more the current
            // increment is left unchanged.
            if (numericUpDown.Value < intScroll20)
            {
                numericUpDown.Increment = intScroll1;
            }
            else if (numericUpDown.Value < intScroll200)
            {
                numericUpDown.Increment = intScroll10;
            }
            else if (numericUpDown.Value < intScroll2000)
            {
                numericUpDown.Increment = intScroll100;
            }
            else if (numericUpDown.Value < intScroll20000)
            {
                numericUpDown.Increment = intScroll1000;
            }
            else if (numericUpDown.Value < intScroll200000)
            {
                numericUpDown.Increment = intScroll10000;
            }
        }

        private void ValidateLabelChange(Label label)
        {
            // Marks the label as changed by colouring it with colorChangedText.
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text, then removes leading zeros one at a time. The loop runs as many times as
        /// the trimmed length, enough to remove them all: "0012" gives "12" and "000" gives "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();

            int intLength = @string.Length;
            for (int i = 0; i < intLength; i++)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                }
            }

            return @string;
        }
    }
}
