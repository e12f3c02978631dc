/*
 * Helper routines for a Windows Forms window. They fit and resize a form to the screens, compute
 * modulus-11 check digits, and filter text down to integer or decimal strings with optional
 * clamping. They also do price and VAT arithmetic rounded to cents, grow typed arrays, append
 * entries to a binary error log, and provide assorted UI and text helpers. Most methods are
 * independent and share only form members such as selectedLanguage, autoScaleRatioX/Y,
 * binDirectory, maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. The shorter overloads
 * forward default arguments to the fullest variant, and GetInformationIpAddress records host-name
 * failures through SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class NoteFollowUp : Form
    {
        /// <summary>
        /// Widths of every screen's working area are summed into intTotalWidth, while
        /// intDesktopWidth takes the working-area height of the primary screen and stays 700 if no
        /// primary is found. The form is then checked, optionally reset to (3,3), clamped in
        /// position and size, and finally has its MinimumSize scaled by the auto-scale ratios
        /// damped by ratioX and ratioY.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool blnPrimary = true;
            int intTotalWidth = 0;
            int X;
            int intDesktopWidth = 700;
            // Example: two screens whose working areas are 1920 and 1280 wide give intTotalWidth
            // 3200; only the primary screen contributes the height.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == blnPrimary)
                {
                    intDesktopWidth = screen.WorkingArea.Height;
                }
                intTotalWidth = screen.WorkingArea.Width + intTotalWidth;
            }
            // The top-left corner must lie at least 3 pixels inside the summed width and the
            // primary height; the empty branch means a form inside these bounds goes straight to
            // clamping.
            if (intTotalWidth >= form.Location.X + 3 && intDesktopWidth >= form.Location.Y + 3)
            {
            }
            else
            {
                string strMessage;
                if (selectedLanguage == "en")
                    strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    form.Location = new Point(3, 3);
                }
                else
                {
                    // Declining the prompt returns before any clamping or minimum-size scaling, so
                    // the form is left exactly as it was.
                    return;
                }
            }

            // A right edge past the summed width moves the form left so its edge meets that width,
            // but never to an X below 3. Example: total 3200, width 800, X 2600 gives X 2400.
            if (form.Width + form.Location.X > intTotalWidth)
            {
                X = intTotalWidth - form.Width;
                if (X < 3)
                    X = 3;
                form.Location = new Point(X, form.Location.Y);
            }

            // Same rule vertically against the primary height; the variable X is reused here to
            // hold the new Y.
            if (form.Height + form.Location.Y > intDesktopWidth)
            {
                X = intDesktopWidth - form.Height;
                if (X < 3)
                    X = 3;
                form.Location = new Point(form.Location.X, X);
            }
            // VirtualScreen Left and Top can be negative when a monitor sits left of or above the
            // primary one, so only positions beyond the whole virtual screen are reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new Point(form.Location.X, 3);

            // A form larger than the desktop is shrunk to the desktop size minus 6, but never
            // below its MinimumSize.
            if (form.Width > intTotalWidth)
            {
                X = intTotalWidth - 6;
                if (X < form.MinimumSize.Width)
                    X = form.MinimumSize.Width;
                form.Size = new Size(new Point(X, form.Height));
            }
            if (form.Height > intDesktopWidth)
            {
                X = intDesktopWidth - 6;
                if (X < form.MinimumSize.Height)
                    X = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, X));
            }

            // Scaling runs only when the form was auto-scaled up in some direction, and only when
            // MinimumSize differs from MaximumSize in at least one dimension, so fixed-size forms
            // are skipped.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double lngScaleWidth;
                    double lngScaleHeight;

                    // Only the fraction ratioX of the extra scale is applied. Example:
                    // autoScaleRatioX 1.5 with the default ratioX 0.25 gives 0.5 × 0.25 + 1 =
                    // 1.125, so a minimum width of 400 becomes 450.
                    lngScaleWidth = (autoScaleRatioX - 1) * ratioX + 1;
                    lngScaleHeight = (autoScaleRatioY - 1) * ratioY + 1;

                    int intWidth = form.MinimumSize.Width;
                    int intHeight = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        intWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * lngScaleWidth);
                        // The scaled value is capped by MaximumSize only when that maximum is
                        // above 0, because a zero MaximumSize dimension means no limit in Windows
                        // Forms.
                        if (intWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                intWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * lngScaleHeight);
                        if (intHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                intHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // Only MinimumSize is written; a dimension whose minimum equals its maximum
                    // keeps its old minimum.
                    form.MinimumSize = new Size(intWidth, intHeight);
                }
            }
        }
        /// <summary>
        /// Uses the default damping: 25% of the extra auto-scale for width and 50% for height.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, .25, .5);
        }
        /// <summary>
        /// Both inputs are stripped to digits by OnlyKeepNumbersInString, and an empty number
        /// yields "". Digits are weighted starting from the rightmost one, either cycling 2 to 7 or
        /// using the multiplier digits in order. The result is "0" when the sum divides by 11,
        /// charX when 11 minus the remainder is 10, and that difference as a digit otherwise.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            int intI;

            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (String.IsNullOrEmpty(number))
                return "";

            // The multiplier string is doubled until it is at least as long as the number, because
            // the weighted loop reads one multiplier per digit by index.
            if ((multipliers.Length > 0))
            {
                // intI only counts passes; the string doubles until it covers every digit.
                // Example: "21" for a 5-digit number becomes "2121" and then "21212121".
                for (intI = 0; multipliers.Length < number.Length; intI++)
                {
                    multipliers = (multipliers + multipliers);
                }
            }

            int[] intNumber;
            double lngNumber;
            int intNumbers = number.Length;

            int intMod11 = 0;
            intNumber = new int[intNumbers];
            for (intI = 0; intI < intNumber.Length; intI++)
            {
                intNumber[intI] = 0;
            }
            // intNumber[0] holds the rightmost digit, so weights and multipliers are applied from
            // the right end of the number.
            for (intI = 0; intI < intNumbers; intI++)
            {
                intNumber[intI] = Convert.ToInt32(number.Substring((number.Length - intI - 1), 1));
            }
            int intMultiplier = 2;
            if (multipliers == "")
            {
                for (intI = 0; intI < intNumbers; intI++)
                {
                    intMod11 = intNumber[intI] * intMultiplier + intMod11;
                    intMultiplier = (intMultiplier + 1);
                    // The weight sequence is 2, 3, 4, 5, 6, 7 and then starts over at 2.
                    int intTempMultiplier = (intMultiplier > 7 ? 2 : intMultiplier);
                    intMultiplier = intTempMultiplier;
                }
            }
            else
            {
                for (intI = 0; intI < intNumbers; intI++)
                {
                    intMod11 = Convert.ToInt32(multipliers.Substring(intI, 1)) * intNumber[intI] + intMod11;
                }
            }

            // The remainder is formed as a fraction: sum / 11 minus the integer quotient. Example:
            // sum 25 gives 2.2727 − 2 = 0.2727.
            lngNumber = Convert.ToDouble(intMod11) / 11;
            lngNumber = lngNumber - Convert.ToDouble(intMod11 / 11); // Rest

            // A small tolerance treats a floating fraction near zero as remainder 0.
            if ((lngNumber < 0.001) && (lngNumber > -0.001))
                return "0";

            // Continuing the example, 11 − 0.2727 × 11 = 8, which Convert.ToInt16 rounds to the
            // nearest integer. A remainder of 1 gives 10, which returns charX instead.
            lngNumber = 11 - lngNumber * 11;
            if (Convert.ToInt16(lngNumber) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(lngNumber).ToString();
        }
        /// <summary>
        /// Uses "X" as the character for a check value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// No multipliers, so the cycling 2 to 7 weights apply, with "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// Forwards with max 0. The three-argument overload then passes min 0 (or −0), so no
        /// clamping happens and the result is only the filtered text.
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
        /// After trimming, only digits and a '-' at index 0 of the trimmed input are kept. Example:
        /// "  12a3 " gives "123", and with max 100 and min 0 it becomes "100". Parsing and clamping
        /// happen only when max is positive or min is negative.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool blnPositive;
            // A leading '-' is accepted only when allowNegative is set or the lower bound is
            // negative.
            if (min < 0 || allowNegative)
                blnPositive = true;
            else
                blnPositive = false;

            @string = @string.Trim();
            string strChar;
            string strTemp = "";
            short intI;
            for (intI = 0; intI < @string.Length; intI++)
            {
                strChar = @string.Substring(intI, 1);
                if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || (strChar == "-" && blnPositive == true && intI == 0))
                {
                    strTemp = strTemp + strChar;
                }
            }
            if (max > 0 || min < 0)
            {
                long intVerdi = 0;
                try
                {
                    // Empty text, a lone "-" or more digits than Int64 holds throws here; the
                    // value stays 0 and is then clamped into range.
                    intVerdi = Convert.ToInt64(strTemp);
                }
                catch (Exception ignored)
                {
                }
                // The upper bound is tested first. With max 0 and a negative min, any positive
                // value is therefore set to 0.
                if (intVerdi > max)
                    intVerdi = max;
                else if (intVerdi < min)
                    intVerdi = min;
                strTemp = intVerdi.ToString();
            }
            return strTemp;
        }
        /// <summary>
        /// Allowing negatives makes the range symmetric. Example: max 50 allows −50 through 50.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
                return GetIntFromString(@string, true, max, -max);
            else
                return GetIntFromString(@string, allowNegative, max, 0);
        }
        /// <summary>
        /// Forwards with max 0, which skips parsing, so the result is the filtered text with its
        /// separator as typed.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string)
        {
            // Negative signs are dropped and no range is applied.
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a leading '-' when allowed, and only the first ',' or '.' as typed.
        /// Example: "1.234,5" gives "1.2345". Only a nonzero max makes the text be parsed, clamped
        /// and reformatted.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string strChar;
            string strTemp = "";
            short intI;
            bool blnDecimal = false;
            for (intI = 0; intI < @string.Length; intI++)
            {
                strChar = @string.Substring(intI, 1);
                if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || (strChar == "-" && allowNegative == true && intI == 0))
                {
                    strTemp = strTemp + strChar;
                }
                else if ((strChar == "," || strChar == ".") && blnDecimal == false)
                {
                    strTemp = strTemp + strChar;
                    blnDecimal = true;
                }
            }
            if (max != 0)
            {
                double intVerdi;

                double aa = 12.34;
                string strTellerVerdi = aa.ToString();
                if (strTellerVerdi.Contains(","))
                {
                    strTemp = strTemp.Replace(".", ",");
                }
                else if (strTellerVerdi.Contains("."))
                {
                    strTemp = strTemp.Replace(",", ".");
                }

                intVerdi = 0;
                try
                {
                    // Text that cannot be parsed leaves the value at 0.
                    intVerdi = Convert.ToDouble(strTemp);
                }
                catch (Exception ignored)
                {
                }
                // The value is clamped to max, then to −max when negatives are allowed, otherwise
                // floored at 0. It is returned formatted with the current culture.
                if (intVerdi > max)
                    intVerdi = max;
                if (allowNegative == true)
                {
                    double strThatMax = -max;
                    if (intVerdi < strThatMax)
                        intVerdi = strThatMax;
                }
                else if (allowNegative == false && intVerdi < 0)
                    intVerdi = 0;
                strTemp = intVerdi.ToString();
            }
            return strTemp;
        }
        /// <summary>
        /// Strings shorter than 12 characters must parse as an Int64 greater than 0. Longer strings
        /// are checked in 10-character chunks that must each parse as Int64, with no positivity
        /// test.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                        return true;
                    return false;
                }
                catch (Exception ignored)
                {
                    return false;
                }
            }

            bool blnNumber = true;
            string strNextNumber;
            // The chunk count is length / 10 + 1. Example: 25 characters give 3 chunks covering
            // positions 0 to 29.
            short intNumbers = (short)(@string.Length / 10 + 1);

            // The zero padding guarantees the last chunk can still take 10 characters past the end
            // of the input.
            @string = @string + "000000000000000000000";
            for (short intI = 0; intI < intNumbers; intI++)
            {
                strNextNumber = @string.Substring(intI * 10, 10);
                try
                {
                    Convert.ToInt64(strNextNumber);
                }
                catch (Exception ignored)
                {
                    blnNumber = false;
                    break;
                }
            }
            return blnNumber;
        }
        /// <summary>
        /// Walks from the end so that RemoveAt does not shift indices not yet visited. intFocus
        /// ends at the lowest removed index, and the item now at that index, or the last item if
        /// the index is past the end, is selected and the list focused. Example: 5 items with 1 and
        /// 3 selected leave 3 items, and the new item 1 is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool blnSelected = true;
            int intI;
            int intFocus = listView.Items.Count - 1;

            if (listView.Items.Count > 0)
            {
                for (intI = listView.Items.Count - 1; intI > -1; intI--)
                {
                    if (listView.Items[intI].Selected == blnSelected)
                    {
                        if (intI < intFocus)
                            intFocus = intI;
                        listView.Items.RemoveAt(intI);
                    }
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intFocus)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[intFocus].Selected = true;
                }
                listView.Select();
            }
        }
        /// <summary>
        /// Builds the platform name followed by Major.Minor.Revision.Build, plus a Windows name in
        /// parentheses for recognised major/minor pairs. A platform that is not one of the three
        /// Win32 values is reported as "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string strVersion;

            OperatingSystem MyOS = Environment.OSVersion;
            var platformID = MyOS.Platform;

            if (platformID == PlatformID.Win32NT)
                strVersion = "Win32NT";
            else if (platformID == PlatformID.Win32S)
                strVersion = "Win32S";
            else if (platformID == PlatformID.Win32Windows)
                strVersion = "Win32Windows";
            else
                strVersion = "WinCE";

            Version MyVersion = MyOS.Version;
            if (MyVersion != null)
            {
                // The other version fields are cast to short, so build numbers above 32767
                // wrap. The revision comes from the OS and is kept as int.
                short intBuild = (short)MyVersion.Build;
                short intMajor = (short)MyVersion.Major;
                short intMinor = (short)MyVersion.Minor;
                int intRevision = MyVersion.Revision;

                // Revision is written before Build in this string.
                strVersion = strVersion + " " + intMajor + "." + intMinor + "." + intRevision + "." + intBuild;

                // For 5.1, 5.2 and 6.0 the build must match one exact value, and 6.1 needs build
                // 7600 or higher. Any other major/minor combination gets no name appended.
                if (intMajor == 4)
                {
                    if (intMinor == 1)
                    {
                        strVersion = strVersion + " (WinNT)";
                    }
                    else if (intMinor == 10)
                    {
                        strVersion = strVersion + " (Windows 98)";
                    }
                    else if (intMinor == 90)
                    {
                        strVersion = strVersion + " (Windows Me)";
                    }
                }
                else if (intMajor == 5)
                {
                    if (intMinor == 0)
                    {
                        strVersion = strVersion + " (Windows 2000)";
                    }
                    else if (intMinor == 1)
                    {
                        if (intBuild == 2600)
                        {
                            strVersion = strVersion + " (Windows XP)";
                        }
                    }
                    else if (intMinor == 2)
                    {
                        if (intBuild == 3790)
                        {
                            strVersion = strVersion + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (intMajor == 6)
                {
                    if (intMinor == 0)
                    {
                        if (intBuild == 6000)
                        {
                            strVersion = strVersion + " (Vista / Win2008Server)";
                        }
                    }
                    else if (intMinor == 1)
                    {
                        // The Windows 7 test uses the OS build.
                        if (intBuild >= 7600)
                        {
                            strVersion = strVersion + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (intMinor == 2)
                    {
                        strVersion = strVersion + " (Windows 8 / Win2012Server)";
                    }
                    else if (intMinor == 3)
                    {
                        strVersion = strVersion + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (intMajor == 10)
                {
                    strVersion = strVersion + " (Windows 10)";
                }
            }
            return strVersion;
        }
        private string GetInformationIpAddress()
        {
            string strComputerName = "";
            try
            {
                strComputerName = System.Net.Dns.GetHostName();
            }
            catch (Exception ex)
            {
                DateTime dltNow = DateTime.Now;
                SaveErrorLogEntry(dltNow, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }
            // This lookup sits outside any try block, so its exceptions reach the caller.
            System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(strComputerName);
            for (short intI = 0; intI < host.AddressList.Length; intI++)
            {
                string strIPAddress = host.AddressList[intI].ToString();
                // Reaching the loopback address ends the search with "", even if later entries
                // would match.
                if (strIPAddress == "127.0.0.1")
                    return "";
                // Dots become spaces so that CountWords and GetWords can split the address into
                // its four parts.
                string strTemp = strIPAddress.Replace(".", " ");
                if (CountWords(strTemp) == 4)
                {
                    string[] strIP = GetWords(strTemp);
                    if (strIP[0].Length < 4 && strIP[1].Length < 4 && strIP[2].Length < 4 && strIP[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(strIP[0]) < 1000 && Convert.ToInt16(strIP[1]) < 1000 && Convert.ToInt16(strIP[2]) < 1000 && Convert.ToInt16(strIP[3]) < 1000)
                                return strIPAddress;
                        }
                        catch (Exception ignored)
                        {
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// A null input gives "". Quote characters become ´, braces become parentheses, and the
        /// result is cut to maxLength. Example: "{a'b}" with maxLength 3 gives "(a´".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
                return "";

            text = text.Replace("'", "´");
            text = text.Replace("'", "´");

            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            if ((text.Length > maxLength))
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }
        private string ProperSqlString(string text)
        {
            // The very large limit means the text is in practice never truncated.
            return ProperSqlString(text, 999999999);
        }
        /// <summary>
        /// discount is a percentage turned into a factor. With billIntervallDays below 1 the
        /// interval counts months of a yearly price (/12); otherwise it counts days of a 366-day
        /// year. Example: price 1200, amount 1, discount 10, interval 3 months gives 3 × 1200 × 0.9
        /// / 12 = 270.00.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double verdi;
            if (billIntervallDays < 1)
                verdi = amount * billIntervall * price * discount / 12;
            else
                verdi = amount * billIntervallDays * price * discount / 366;
            // Multiplying by 100 and converting to Int64 rounds to the nearest cent before
            // dividing back.
            return Convert.ToDouble(Convert.ToInt64(verdi * 100)) / 100;
        }
        /// <summary>
        /// Adds vat percent without rounding. Example: 100 at 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }
        /// <summary>
        /// Inverse of the inclusive price. Example: 125 at 25 gives 100 / 125 × 125 = 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }
        /// <summary>
        /// The VAT amount is rounded to cents through Int64. Example: 99.99 at 25 gives 24.9975,
        /// then 2499.75, then 2500, so 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }
        /// <summary>
        /// Applies the discount percentage and rounds to cents. Example: price 10, amount 3,
        /// discount 15 gives 25.50.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }
        /// <summary>
        /// Returns a new array longer by increase with the old items copied and the new slots set
        /// to "" rather than null; the old array is not changed.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intI;
            var newArray = new string[oldArray.Length + increase];
            for (intI = 0; intI < oldArray.Length; intI++)
            {
                newArray[intI] = oldArray[intI];
            }
            for (intI = oldArray.Length; intI < newArray.Length; intI++)
            {
                newArray[intI] = "";
            }
            return newArray;
        }
        /// <summary>
        /// Same growth for int arrays, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intI;
            var newArray = new int[oldArray.Length + increase];
            for (intI = 0; intI < oldArray.Length; intI++)
            {
                newArray[intI] = oldArray[intI];
            }
            for (intI = oldArray.Length; intI < newArray.Length; intI++)
            {
                newArray[intI] = 0;
            }
            return newArray;
        }
        /// <summary>
        /// Same growth for short arrays, with new slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intI;
            var newArray = new short[oldArray.Length + increase];
            for (intI = 0; intI < oldArray.Length; intI++)
            {
                newArray[intI] = oldArray[intI];
            }
            for (intI = oldArray.Length; intI < newArray.Length; intI++)
            {
                newArray[intI] = 0;
            }
            return newArray;
        }
        /// <summary>
        /// Same growth for long arrays, with new slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intI;
            var newArray = new long[oldArray.Length + increase];
            for (intI = 0; intI < oldArray.Length; intI++)
            {
                newArray[intI] = oldArray[intI];
            }
            for (intI = oldArray.Length; intI < newArray.Length; intI++)
            {
                newArray[intI] = 0;
            }
            return newArray;
        }
        /// <summary>
        /// Same growth for bool arrays, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int intI;
            var newArray = new bool[oldArray.Length + increase];
            for (intI = 0; intI < oldArray.Length; intI++)
            {
                newArray[intI] = oldArray[intI];
            }
            for (intI = oldArray.Length; intI < newArray.Length; intI++)
            {
                newArray[intI] = false;
            }
            return newArray;
        }
        /// <summary>
        /// Same growth for DateTime arrays; each new slot gets DateTime.Now read at the moment it
        /// is filled.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intI;
            var newArray = new DateTime[oldArray.Length + increase];
            for (intI = 0; intI < oldArray.Length; intI++)
            {
                newArray[intI] = oldArray[intI];
            }
            for (intI = oldArray.Length; intI < newArray.Length; intI++)
            {
                var dltDate = DateTime.Now;
                newArray[intI] = dltDate;
            }
            return newArray;
        }
        /// <summary>
        /// Same growth for double arrays, with new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intI;
            var newArray = new double[oldArray.Length + increase];
            for (intI = 0; intI < oldArray.Length; intI++)
            {
                newArray[intI] = oldArray[intI];
            }
            for (intI = oldArray.Length; intI < newArray.Length; intI++)
            {
                newArray[intI] = 0;
            }
            return newArray;
        }
        /// <summary>
        /// An agreement that is not canceled ends length × 100 months after its start. A canceled
        /// one takes effect cancelTime months after cancelDate, and its end moves forward by whole
        /// periods of length months until it is no earlier than that point, over at most 999 steps.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
                return agreementStart.AddMonths(length * 100);

            DateTime lastAgreementDate = agreementStart.AddMonths(length);
            DateTime cancelAgreementDate = cancelDate.AddMonths(cancelTime);
            // Example: length 12 with the cancellation effective 30 months after the start moves
            // the end from 12 to 24 to 36 months, after which it stays put.
            for (short intI = 0; intI < 999; intI++)
            {
                if (cancelAgreementDate > lastAgreementDate)
                    lastAgreementDate = agreementStart.AddMonths(length * (intI + 2));
            }
            return lastAgreementDate;
        }
        /// <summary>
        /// Shows the no-permission text in selectedLanguage, with strStandard_Message as the
        /// caption.
        /// </summary>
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
            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private string GetStringFromInternetAddress(string address)
        {
            string strOriginalAddress = address;
            if (!address.Contains("."))
                return address;

            address = address.Replace(".", " ");
            for (short intI = 0; intI < address.Length; intI++)
            {
                if (address.Substring(intI, 1) == "@")
                {
                    address = address.Substring(0, intI);
                    break;
                }
            }
            // When nothing precedes the '@', the original address is returned.
            if (string.IsNullOrWhiteSpace(address.Trim()))
                return strOriginalAddress;

            string[] strWords = GetWords(address, " ");
            string strOut = "";
            for (short intI = 0; intI < strWords.Length; intI++)
            {
                if (strWords[intI].Length > 4 && !strWords[intI].Contains(":") && !strWords[intI].Contains("/") && !strWords[intI].Contains(","))
                {
                    if (strOut != "")
                        strOut = strOut + " ";
                    strOut = strOut + strWords[intI];
                }
            }
            // When no word qualifies, the original address is returned instead of "".
            if (strOut == "")
                return strOriginalAddress;
            return strOut;
        }
        /// <summary>
        /// Appends three length-prefixed strings to ErrorLog.bin in binDirectory. It tries up to
        /// maxSaveAttempts times and sleeps timeBetweenSaveLoad milliseconds after each failure,
        /// for instance while the file is locked. It returns true on the first successful write and
        /// false once all attempts fail.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream objStream = null;
            int intSaveAttempt = 0;
            while (intSaveAttempt < maxSaveAttempts)
            {
                try
                {
                    objStream = new System.IO.FileStream(binDirectory + @"ErrorLog.bin", System.IO.FileMode.Append);
                    var objWriter = new System.IO.BinaryWriter(objStream);
                    objWriter.Write(dateTime.ToString());
                    objWriter.Write(internalError);
                    objWriter.Write(exceptionError);
                    objStream.Close();
                    return true;
                }
                catch (Exception ignored)
                {
                    // Closing here releases the handle before the retry. If the constructor itself
                    // failed, objStream is null or still points to an earlier stream, and the
                    // resulting exception is ignored.
                    try
                    {
                        objStream.Close();
                    }
                    catch (Exception ignored2)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                intSaveAttempt++;
            }
            try
            {
                objStream.Close();
            }
            catch (Exception ignored)
            {
            }
            return false;
        }
        /// <summary>
        /// Shows the wait cursor on this form; ProcessStop restores it.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }
        /// <summary>
        /// Restores the default cursor set aside by ProcessStart.
        /// </summary>
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// VAT, the exclusive price and the inclusive price are each formatted through
        /// ConvertToPrice, with its third argument true only for the inclusive price. Their
        /// separators are rewritten to the current culture before parsing. The result is the
        /// inclusive price minus VAT minus the exclusive price.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            // Sjekker underliggende riktig avrunding
            bool blnDesimalKomma = true;
            string strDesimal = "";
            // Formatting 1.20 with the current culture decides whether strDesimal is ',' or '.'.
            if (Convert.ToString(1.20).Contains(",") == blnDesimalKomma) { strDesimal = ","; }
            if (Convert.ToString(1.20).Contains(".") == blnDesimalKomma) { strDesimal = "."; }
            double dblTemp;
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strDesimal).Replace(".", strDesimal));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strDesimal).Replace(".", strDesimal));

            dblTemp = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strDesimal).Replace(".", strDesimal)) - dblVat - dblPriceExcl;
            // A nonzero difference is pushed 0.00001 further from zero; exactly zero stays zero.
            if (dblTemp > 0) {dblTemp += 0.00001;}
            else if (dblTemp < 0) { dblTemp -= 0.00001; }
            return dblTemp;
        }
        /// <summary>
        /// Returns false at the first byte outside the allowed set; an empty string returns true.
        /// Rejected bytes include space, '"', '(', ')', ',', ':', ';', '&lt;', '&gt;', '[', '\' and
        /// ']', and '@' is accepted only when email is true. Encoding.ASCII turns non-ASCII
        /// characters into '?', which is allowed.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool blnInternetPermittedChars = true;
            byte[] strChars = Encoding.ASCII.GetBytes(@string);
            byte bytChar;
            for (int intI = 0, loopTo = strChars.Length - 1; intI <= loopTo; intI++)
            {
                bytChar = strChars[intI];
                if (bytChar == 46 || (bytChar > 64 && bytChar < 91) || (bytChar > 96 && bytChar < 123) || (bytChar > 47 && bytChar < 58) || bytChar == 33 || (bytChar > 34 && bytChar < 40) || bytChar == 42 || bytChar == 43 || bytChar == 45 || bytChar == 47 || bytChar == 61 || bytChar == 63 || (bytChar == 64 && email == blnInternetPermittedChars) || (bytChar > 93 && bytChar < 97) || (bytChar > 122 && bytChar < 127) || bytChar == 140 || bytChar == 142 || bytChar == 156 || bytChar == 158 || bytChar == 159 || bytChar >= 192)
                {
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        private bool CheckValidInternetCharacters(string @string)
        {
            // The one-argument form accepts '@', so email addresses pass.
            return CheckValidInternetCharacters(@string, true);
        }
        /// <summary>
        /// Sets the step from the current value: below 20 gives 1, below 200 gives 10, and so on up
        /// to 10000 below 200000. At 200000 or more the Increment is left as it was. Example: a
        /// value of 150 gives an Increment of 10.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            const int input20 = 20;
            const int input200 = 200;
            const int input2000 = 2000;
            const int input20000 = 20000;
            const int input200000 = 200000;
            if (numericUpDown.Value < input20)
            {
                numericUpDown.Increment = 1;
            }
            else if (numericUpDown.Value < input200)
            {
                numericUpDown.Increment = 10;
            }
            else if (numericUpDown.Value < input2000)
            {
                numericUpDown.Increment = 100;
            }
            else if (numericUpDown.Value < input20000)
            {
                numericUpDown.Increment = 1000;
            }
            else if (numericUpDown.Value < input200000)
            {
                numericUpDown.Increment = 10000;
            }
        }
        /// <summary>
        /// Marks the label as changed by giving it colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Only the calendar title and text colours change; the picker's own text box keeps its
        /// colour.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        /// <summary>
        /// Trims the string and then strips leading '0' characters, with the loop bounded by the
        /// trimmed length. Example: "0012" gives "12", and "000" gives "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int intI;
            int intBefore = @string.Length;
            for (intI = 0; intI < intBefore; intI++)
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
