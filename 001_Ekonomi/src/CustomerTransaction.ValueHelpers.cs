/*
 * Helpers for the CustomerTransaction form. They keep a window on the visible desktop and scale
 * its minimum size, compute modulus-11 check digits, and filter typed text into integer or decimal
 * strings with optional clamping. They also do price and VAT arithmetic rounded to hundredths,
 * grow arrays by copying, and answer small environment and UI queries. Shared state comes from
 * fields declared elsewhere in the class: selectedLanguage picks message text,
 * autoScaleRatioX/autoScaleRatioY drive minimum-size scaling, and binDirectory, maxSaveAttempts
 * and timeBetweenSaveLoad control error logging. The short overloads all forward to one
 * full-parameter version, and GetInformationIpAddress writes to the error log through
 * SaveErrorLogEntry when the host name lookup fails.
 */
using BarcodeLib;
using System;
using System.DirectoryServices;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerTransaction : Form
    {
        /// <summary>
        /// Fits a form to the desktop, then enlarges its minimum size on scaled displays. The
        /// usable width is the sum of every screen's working-area width, as if the screens sat side
        /// by side. The usable height is the primary screen's working-area height, or 700 when no
        /// screen reports itself as primary. ratioX and ratioY set how much of the display scaling
        /// reaches the minimum size.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool bTrue = true;
            int maxCoordinateFormX;
            string strText;
            int maxCoordinateFormY = 700;
            maxCoordinateFormX = 0;
            // Example: two screens with working areas 1920x1040 (primary) and 1280x1000 give
            // maxCoordinateFormX 3200 and maxCoordinateFormY 1040.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == bTrue)
                    maxCoordinateFormY = screen.WorkingArea.Height;
                maxCoordinateFormX += screen.WorkingArea.Width;
            }
            // The +3 margin means only a top-left corner that sits past the bounds triggers the
            // prompt. With maxCoordinateFormX 1920, a form at X 1918 (1921 > 1920) asks the user,
            // while X 1917 does not.
            if (form.Location.X + 3 > maxCoordinateFormX || form.Location.Y + 3 > maxCoordinateFormY)
            {
                if (selectedLanguage == "en")
                    strText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no")
                    strText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de")
                    strText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi")
                    strText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else
                    strText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                // Answering No returns at once, so none of the later size and position
                // corrections, nor the minimum-size scaling, are applied to this form.
                if (MessageBox.Show(this, strText, GetMessageTitle(strText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    form.Location = new Point(3, 3);
                else
                    return;
            }
            // Slides the form left until its right edge meets the desktop edge, but never left of
            // X 3. Example: width 800 at X 1500 with maxCoordinateFormX 1920 moves to X 1120; a
            // form wider than the desktop goes to X 3.
            if (form.Location.X + form.Width > maxCoordinateFormX)
            {
                int idx = maxCoordinateFormX - form.Width;
                if (idx < 3)
                    idx = 3;
                form.Location = new Point(idx, form.Location.Y);
            }
            // Same correction vertically: the bottom edge is pulled up to the usable height, with
            // Y no smaller than 3.
            if (form.Location.Y + form.Height > maxCoordinateFormY)
            {
                int idy = maxCoordinateFormY - form.Height;
                if (idy < 3)
                    idy = 3;
                form.Location = new Point(form.Location.X, idy);
            }
            // A corner left of or above the virtual screen's origin is placed back at 3 on that
            // axis.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new Point(form.Location.X, 3);
            // A form still wider than the desktop is shrunk to the width minus 6, but never below
            // its MinimumSize width. The height case below follows the same rule.
            if (form.Width > maxCoordinateFormX)
            {
                int idx2 = maxCoordinateFormX - 6;
                if (idx2 < form.MinimumSize.Width)
                    idx2 = form.MinimumSize.Width;
                form.Size = new Size(new Point(idx2, form.Height));
            }
            if (form.Height > maxCoordinateFormY)
            {
                int idy2 = maxCoordinateFormY - 6;
                if (idy2 < form.MinimumSize.Height)
                    idy2 = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, idy2));
            }
            // Scaling only runs on a scaled display (a ratio above 1) and only for forms that can
            // be resized, meaning MinimumSize and MaximumSize differ in at least one dimension.
            if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only the fraction ratioX of the extra scaling is applied. Example:
                    // autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 400
                    // becomes 450.
                    double ratioScaleX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
                    double ratioScaleY = (autoScaleRatioY - 1.0) * ratioY + 1.0;
                    int minimumWidth = form.MinimumSize.Width;
                    int minimumHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioScaleX);
                        // The scaled minimum is capped at MaximumSize only when that maximum is
                        // positive. A MaximumSize of 0 means no maximum in Windows Forms, so the
                        // scaled value stays as it is.
                        if (minimumWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                                minimumWidth = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioScaleY);
                        if (minimumHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                                minimumHeight = form.MaximumSize.Height;
                        }
                    }
                    Size ti = new Size(minimumWidth, minimumHeight);
                    form.MinimumSize = ti;
                }
            }
        }
        /// <summary>
        /// Default weights: a quarter of the horizontal scaling and half of the vertical scaling
        /// reach the minimum size.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check digit. The digits of number are weighted from the rightmost
        /// digit leftwards. By default the weights cycle 2,3,4,5,6,7,2,... otherwise each digit of
        /// multipliers is used in order. The sum's remainder r modulo 11 gives "0" when r is 0,
        /// else 11 - r, with 10 (r = 1) returned as charX. Example: "123" weights 3*2 + 2*3 + 1*4 =
        /// 16, and 16 mod 11 = 5, so the result is "6". Empty number after filtering returns "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number)) return "";
            // The multiplier string is doubled until it is at least as long as number, so
            // Substring(i, 1) below never runs past its end.
            if (multipliers.Length > 0)
            {
                for (int i = 0; multipliers.Length < number.Length; i++)
                    multipliers += multipliers;
            }
            int[] number_arr = new int[number.Length];
            for (int i = 0; i < number_arr.Length; i++)
                number_arr[i] = 0;
            // Stores the digits reversed, so number_arr[0] is the rightmost digit and is the one
            // that meets the first weight.
            for (short i = 0; i < number.Length; i++)
                number_arr[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            // The default weight starts at 2, rises by one per digit and wraps back to 2 after 7.
            short mod = 2;
            Int32 sum = 0;
            if (multipliers == "")
            {
                for (short i = 0; i < number_arr.Length; i++)
                {
                    sum = number_arr[i] * mod + sum;
                    mod ++;
                    mod = (mod <= 7) ? mod : (short)2;
                }
            }
            else
            {
                for (short i = 0; i < number_arr.Length; i++)
                {
                    // With custom multipliers, the first multiplier digit pairs with the rightmost
                    // number digit, the second with the next digit to its left, and so on.
                    sum = Convert.ToInt32(multipliers.Substring(i, 1)) * number_arr[i] + sum;
                }
            }
            // These two steps leave the fractional part of sum/11, which equals r/11. Example:
            // 16/11 = 1.4545..., minus the integer quotient 1, gives 0.4545...
            double modsum = Convert.ToDouble(sum) / 11.0;
            modsum = modsum - (Convert.ToDouble(sum / 11));
            if (modsum < 0.001 && modsum > -0.001)
                return "0";
            // Multiplying back by 11 recovers r up to floating-point error, and Convert.ToInt16
            // rounds that error away. Example: 11 - 5.0000001 rounds to 6.
            modsum = (Convert.ToDouble(11.0 - (modsum * 11)));
            if (Convert.ToInt16(modsum) == 10)
                return charX;
            return Convert.ToInt16(modsum).ToString();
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
        /// Forwards with max 0, so no clamping happens, even when allowNegative is set: the 226
        /// overload then passes min -0, which is 0. The result is just the kept digits with an
        /// optional leading minus.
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
        /// Keeps only the digits, plus a leading '-' when allowNegative is set or min is negative.
        /// The result is clamped to [min, max] only when max &gt; 0 or min &lt; 0. With max 0 and
        /// min 0 the digit string is returned unclamped, and it may be empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool bTrue = true;
            string strString;
            long longVal;
            short i;
            string tempStr;
            bool canBeNeg;

            // A minus sign is kept only at index 0 of the trimmed input, and only when
            // allowNegative is set or min allows negatives.
            canBeNeg = (min < 0 || allowNegative) ? true : false;

            @string = @string.Trim();
            tempStr = "";
            for (i = 0; i < @string.Length; i++)
            {
                strString = @string.Substring(i, 1);
                // Any other character is dropped silently. Example: "12-34 kr" becomes "1234", and
                // "-12" keeps its sign only when a minus is allowed.
                if (strString == "0" || strString == "1" || strString == "2" || strString == "3" || strString == "4" || strString == "5" || strString == "6" || strString == "7" || strString == "8" || strString == "9" || (strString == "-" && canBeNeg == bTrue && i == 0))
                {
                    tempStr = tempStr + strString;
                }
            }

            // Clamping turns the string into a canonical number. Leading zeros disappear, so "007"
            // with max 100 becomes "7".
            if (max > 0 || min < 0)
            {
                longVal = 0;
                // An empty string, a lone "-" or a value beyond the Int64 range fails to convert,
                // and the failure is swallowed, leaving 0. Example: "abc" with max 100 returns
                // "0".
                try
                {
                    longVal = Convert.ToInt64(tempStr);
                }
                catch (Exception)
                {
                }
                // Example: "1234" with max 100 returns "100", and "-50" with min -20 returns
                // "-20".
                if (longVal > max)
                    longVal = max;
                else if (longVal < min)
                    longVal = min;
                tempStr = longVal.ToString();
            }
            return tempStr;
        }
        /// <summary>
        /// With allowNegative set, the accepted range is symmetric, [-max, max]; otherwise it is
        /// [0, max].
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool bTrue = true;
            if (allowNegative == bTrue)
                return GetIntFromString(@string, true, max, -max);
            else
                return GetIntFromString(@string, allowNegative, max, 0);
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a leading minus when allowNegative is set, and only the first ',' or '.';
        /// later separators are dropped. Example: "1.234,5" becomes "1.2345". When max is 0, this
        /// filtered text is returned with its separator exactly as typed.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool bTrue = true;
            string strString;
            string tempStr = "";
            @string = @string.Trim();
            bool hasDot = false;
            for (short i = 0; i < @string.Length; i++)
            {
                strString = @string.Substring(i, 1);
                if (strString == "0" || strString == "1" || strString == "2" || strString == "3" || strString == "4" || strString == "5" || strString == "6" || strString == "7" || strString == "8" || strString == "9" || (strString == "-" && allowNegative == bTrue && i == 0) || ((strString == "," || strString == ".") && !hasDot))
                {
                    tempStr = tempStr + strString;
                    if (strString == "," || strString == ".")
                        hasDot = true;
                }
            }
            // With a limit, the separator is changed to the one the current culture prints. The
            // filtered text is then parsed, clamped to [-max, max] or [0, max], and formatted
            // again in the current culture.
            if (max != 0)
            {
                string strDotChar;
                double longVal;
                double test = 12.34;
                // Formatting 12.34 shows the culture's decimal separator. Example: under a comma
                // culture, "12.5kr" with max 10 becomes "12,5", parses as 12.5 and is clamped to
                // "10".
                strDotChar = test.ToString();
                if (strDotChar.Contains(","))
                    tempStr = tempStr.Replace(".", ",");
                else if (strDotChar.Contains("."))
                    tempStr = tempStr.Replace(",", ".");
                longVal = 0;
                try
                {
                    longVal = Convert.ToDouble(tempStr);
                }
                catch (Exception)
                {
                }
                if (longVal > max)
                    longVal = max;
                if (allowNegative == bTrue)
                {
                    double minValue = -max;
                    if (longVal < minValue)
                        longVal = minValue;
                }
                else if (allowNegative == false)
                {
                    if (longVal < 0)
                        longVal = 0;
                }

                double fuValue = longVal;
                tempStr = fuValue.ToString();
            }
            return tempStr;
        }

        /// <summary>
        /// Validates a digit string. Strings shorter than 12 characters must parse as an Int64
        /// greater than 0, so "", "0", negatives and non-numeric text give false. Longer strings
        /// are checked in 10-character slices and only need to parse; positivity is not required
        /// for them.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            bool bTrue = true;
            byte boolReturn;
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                        boolReturn = 1;
                    else
                        boolReturn = 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // Checks Length/10 + 1 slices. The 21 padding zeros keep the last Substring inside
                // the string. Example: 15 characters give 2 slices, covering characters 0-9 and
                // then the last 5 characters plus 5 zeros.
                short maxLoop = Convert.ToInt16(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                for (short i = 0; i < maxLoop; i++)
                {
                    string value = @string.Substring(i * 10, 10);
                    try
                    {
                        Convert.ToInt64(value);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return true;
            }
            return boolReturn == 1 ? bTrue : false;
        }

        /// <summary>
        /// Removes every selected item, then selects one remaining item and focuses the list so the
        /// user can keep working from the same spot.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool bTrue = true;
            int maxIndex = listView.Items.Count - 1;
            int ix = listView.Items.Count - 1;
            if (ix > -1)
            {
                // Walks from the end towards the start, so RemoveAt never shifts an index that has
                // not been visited yet.
                while (true)
                {
                    if (listView.Items[ix].Selected == bTrue)
                    {
                        // maxIndex ends as the lowest removed index. It starts at the last index,
                        // so when nothing was selected the last item is selected afterwards.
                        maxIndex = ix >= maxIndex ? maxIndex : ix;
                        listView.Items.RemoveAt(ix);
                    }
                    ix--;
                    if (ix <= -1)
                        break;
                }
            }
            // Selects the item that moved into the lowest removed slot, or the new last item when
            // that slot is past the end. Example: 5 items with 1 and 3 selected leave 3 items, and
            // the one now at index 1 is selected.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < maxIndex)
                    listView.Items[listView.Items.Count - 1].Selected = bTrue;
                else
                    listView.Items[maxIndex].Selected = bTrue;
                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text of the form "Platform Major.Minor.Revision.Build", with the revision
        /// placed before the build, and appends a Windows name for known major/minor/build
        /// combinations. Example: 6.1, build 7601, revision 0 gives "Win32NT 6.1.0.7601 (Windows 7
        /// / Win2008Server R2)".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string[] arrOsVersion;
            short iMajorVersion;
            short iMinorVersion;
            string osVersion = "";
            OperatingSystem osInfo = Environment.OSVersion;
            PlatformID osId = osInfo.Platform;
            // Any platform other than Win32NT, Win32S and Win32Windows is reported as "WinCE".
            if (osId == PlatformID.Win32NT)
                osVersion = "Win32NT";
            else if (osId == PlatformID.Win32S)
                osVersion = "Win32S";
            else if (osId == PlatformID.Win32Windows)
                osVersion = "Win32Windows";
            else
                osVersion = "WinCE";
            Version verInfo = osInfo.Version;
            short iBuildVersion;
            int iMinorRevision;
            if (verInfo != null)
            {
                iBuildVersion = (short)verInfo.Build;
                iMajorVersion = (short)verInfo.Major;
                iMinorVersion = (short)verInfo.Minor;
                // The revision comes from the OS version and is kept as int.
                iMinorRevision = verInfo.Revision;
                // The nine pieces are joined without a separator, so the " " and "." entries
                // provide the spacing.
                arrOsVersion = new string[9];
                arrOsVersion[0] = osVersion;
                arrOsVersion[1] = " ";
                arrOsVersion[2] = iMajorVersion.ToString();
                arrOsVersion[3] = ".";
                arrOsVersion[4] = iMinorVersion.ToString();
                arrOsVersion[5] = ".";
                arrOsVersion[6] = iMinorRevision.ToString();
                arrOsVersion[7] = ".";
                arrOsVersion[8] = iBuildVersion.ToString();
                osVersion = string.Join("", arrOsVersion);
                if (iMajorVersion == 4)
                {
                    if (iMinorVersion == 1)
                        osVersion += " (WinNT)";
                    else if (iMinorVersion == 10)
                        osVersion += " (Windows 98)";
                    else if (iMinorVersion == 90)
                        osVersion += " (Windows Me)";
                }
                else if (iMajorVersion == 5)
                {
                    if (iMinorVersion == 0)
                        osVersion += " (Windows 2000)";
                    else if (iMinorVersion == 1)
                    {
                        if (iBuildVersion == 2600)
                            osVersion += " (Windows XP)";
                    }
                    else if (iMinorVersion == 2)
                    {
                        if (iBuildVersion == 3790)
                            osVersion += " (Windows XP 64-bit)";
                    }
                }
                else if (iMajorVersion == 6)
                {
                    if (iMinorVersion == 0)
                    {
                        if (iBuildVersion == 6000)
                            osVersion += " (Vista / Win2008Server)";
                    }
                    else if (iMinorVersion == 1)
                    {
                        // Like the sibling branches, this compares the build number.
                        if (iBuildVersion >= 7600)
                            osVersion += " (Windows 7 / Win2008Server R2)";
                    }
                    else if (iMinorVersion == 2)
                        osVersion += " (Windows 8 / Win2012Server)";
                    else if (iMinorVersion == 3)
                        osVersion += " (Windows 8.1 / Win2012Server R2)";
                }
                else if (iMajorVersion == 10)
                    osVersion += " (Windows 10)";
            }
            return osVersion;
        }

        /// <summary>
        /// Returns the first address of the local host that looks like dotted IPv4, or "" when no
        /// address matches.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string[] arrIpAddress;
            short ix;
            string ipAddress;
            string ipAddressDots;
            string hostName = "";
            DateTime currentTime;
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception e)
            {
                currentTime = DateTime.Now;
                SaveErrorLogEntry(currentTime, "Exception on System::Net::Dns::GetHostName()", e.Message);
                return "";
            }
            // Only GetHostName is wrapped, so exceptions from Dns.GetHostEntry reach the caller.
            IPHostEntry ipHostEntry = Dns.GetHostEntry(hostName);
            for (ix = 0; ix < ipHostEntry.AddressList.Length; ix++)
            {
                ipAddress = Convert.ToString(ipHostEntry.AddressList[ix]);
                // Meeting the loopback address ends the search with "" even if a later entry in
                // AddressList would match.
                if (ipAddress == "127.0.0.1")
                    return "";
                ipAddressDots = ipAddress.Replace(".", " ");
                // After the dots become spaces, an address qualifies when it splits into four
                // words of at most three characters that each convert to Int16.
                if (CountWords(ipAddressDots) == 4)
                {
                    arrIpAddress = new string[4];
                    arrIpAddress = GetWords(ipAddressDots);
                    if (arrIpAddress[0].Length < 4 && arrIpAddress[1].Length < 4 && arrIpAddress[2].Length < 4 && arrIpAddress[3].Length < 4)
                    {
                        // A word that does not convert throws; the exception is swallowed and the
                        // next address is tried.
                        try
                        {
                            if (Convert.ToInt16(arrIpAddress[0]) < 1000 && Convert.ToInt16(arrIpAddress[1]) < 1000 && Convert.ToInt16(arrIpAddress[2]) < 1000 && Convert.ToInt16(arrIpAddress[3]) < 1000)
                                return ipAddress;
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
        /// Replaces each apostrophe with an acute accent and braces with parentheses, then
        /// truncates to maxLength characters. null gives "". maxLength must not be negative, or
        /// Substring throws once the text is longer than it.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null) return "";
            text = text.Replace("\'", "´");
            text = text.Replace("\'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);
            return text;
        }
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// discount is a percentage. When billIntervallDays is below 1, billIntervall counts months
        /// out of 12; otherwise billIntervallDays counts days out of 366. Example: price 1200,
        /// amount 2, discount 10 and 3 months give 2*3*1200*0.9/12 = 540.00; the same values with
        /// 30 days give 177.049..., which rounds to 177.05.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double priceAgr;
            discount = (100.0 - discount) / 100.0;
            if (billIntervallDays < 1)
                priceAgr = amount * billIntervall * price * discount / 12.0;
            else
                priceAgr = amount * billIntervallDays * price * discount / 366;
            // Rounds to hundredths. Convert.ToInt64 rounds to the nearest integer, and exact
            // halves go to the even neighbour.
            return (Convert.ToDouble(Convert.ToInt64(priceAgr * 100)) / 100.0);
        }

        /// <summary>
        /// vat is a percentage and the result is not rounded. Example: price 100 with vat 25 gives
        /// 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100.0) * price / 100.0;
        }

        /// <summary>
        /// The inverse of CalculatePriceInclVat, also unrounded. Example: 125 with vat 25 gives
        /// 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        /// <summary>
        /// The VAT amount, rounded to hundredths. Example: 99.99 at 25 percent is 24.9975, then
        /// 2499.75 as hundredths, which rounds to 2500, giving 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64((price * vat / 100) * 100)) / 100.0;
        }

        /// <summary>
        /// Computes price times amount less a percentage discount, rounded to hundredths. Example:
        /// 19.99 x 3 with 10 percent off is 53.973, which becomes 53.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100.0;
        }

        /// <summary>
        /// Returns a new array of length oldArray.Length + increase holding the old elements, and
        /// fills the extra slots with "". The argument array is left unchanged, so callers must
        /// keep the returned one. A negative increase makes the copy loop or the allocation throw.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            string[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new string[oldArrayLength + increase];

            for (int ix = 0; ix < oldArrayLength; ix++)
                newArray[ix] = oldArray[ix];
            for (int ix = oldArray.Length; ix < newArray.Length; ix++)
                newArray[ix] = "";

            return newArray;
        }

        private Int32[] IncreaseInt32Array(Int32[] oldArray, int increase)
        {
            Int32[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new Int32[oldArrayLength + increase];

            for (int ix = 0; ix < oldArrayLength; ix++)
                newArray[ix] = oldArray[ix];
            for (int ix = oldArray.Length; ix < newArray.Length; ix++)
                newArray[ix] = 0;

            return newArray;
        }

        private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)
        {
            Int16[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new Int16[oldArrayLength + increase];

            for (int ix = 0; ix < oldArrayLength; ix++)
                newArray[ix] = oldArray[ix];
            for (int ix = oldArray.Length; ix < newArray.Length; ix++)
                newArray[ix] = 0;

            return newArray;
        }

        private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
        {
            Int64[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new Int64[oldArrayLength + increase];

            for (int ix = 0; ix < oldArrayLength; ix++)
                newArray[ix] = oldArray[ix];
            for (int ix = oldArray.Length; ix < newArray.Length; ix++)
                newArray[ix] = 0;

            return newArray;
        }

        /// <summary>
        /// Same copy-and-pad as IncreaseStringArray; the new slots are false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            bool[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new bool[oldArrayLength + increase];

            for (int ix = 0; ix < oldArrayLength; ix++)
                newArray[ix] = oldArray[ix];
            for (int ix = oldArray.Length; ix < newArray.Length; ix++)
                newArray[ix] = false;

            return newArray;
        }

        /// <summary>
        /// The new slots get DateTime.Now, read again for each slot, so the padded values may
        /// differ slightly from one another.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime[] newArray;

            int oldArrayLength = oldArray.Length;
            DateTime currentTime;
            newArray = new DateTime[oldArrayLength + increase];

            for (int ix = 0; ix < oldArrayLength; ix++)
                newArray[ix] = oldArray[ix];
            for (int ix = oldArray.Length; ix < newArray.Length; ix++)
            {
                currentTime = DateTime.Now;
                newArray[ix] = currentTime;
            }

            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] newArray;

            int oldArrayLength = oldArray.Length;
            newArray = new double[oldArrayLength + increase];

            for (int ix = 0; ix < oldArrayLength; ix++)
                newArray[ix] = oldArray[ix];
            for (int ix = oldArray.Length; ix < newArray.Length; ix++)
                newArray[ix] = 0;

            return newArray;
        }

        /// <summary>
        /// When the agreement is not canceled, returns a date 100 agreement periods after the
        /// start. When it is canceled, the end is the first multiple of length months from the
        /// start that is not earlier than cancelDate plus cancelTime months, extending at most 999
        /// extra periods.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
                return agreementStart.AddMonths(length * 100);
            else
            {
                DateTime agreementEnd = agreementStart.AddMonths(length);
                DateTime cancelEnd = cancelDate.AddMonths(cancelTime);
                // Example: start month M, length 12, cancellation at M+10 with cancelTime 3. The
                // notice ends at M+13, which is later than M+12, so the end becomes M+24, and
                // later checks find nothing more to extend. A length of 0 never moves the end.
                for (short ix = 0; ix < 999; ix++)
                {
                    if (cancelEnd > agreementEnd)
                        agreementEnd = agreementStart.AddMonths(length * (ix + 2));
                }
                return agreementEnd;
            }
        }

        /// <summary>
        /// Shows an information box in the selected language, with strStandard_Message as its
        /// caption. Any language code other than en, no, de or fi gets the default text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string strText;
            if (selectedLanguage == "en")
                strText = "The user has no permission.";
            else if (selectedLanguage == "no")
                strText = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de")
                strText = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi")
                strText = "Käyttäjälle puuttuu lupa.";
            else
                strText = "Användaren saknar behörighet.";
            MessageBox.Show(strText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Turns an internet address into readable words. Text without a dot is returned unchanged.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string returnString;
            string originalAddress = address;
            // Everything from the first '@' onwards is dropped. If only blanks remain, the
            // original address is returned.
            if (!address.Contains("."))
                return address;
            address = address.Replace(".", " ");
            short indexOf;
            for (short i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    indexOf = i;
                    address = address.Substring(0, indexOf);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))
                return originalAddress;
            string[] arrWords = GetWords(address, " ");
            returnString = "";
            for (short i = 0; i < arrWords.Length; i++)
            {
                if (arrWords[i].Length > 4 && !arrWords[i].Contains(":") && !arrWords[i].Contains("/") && !arrWords[i].Contains(","))
                {
                    if (returnString != "")
                        returnString = returnString + " ";
                    returnString = returnString + arrWords[i];
                }
            }
            if (returnString == "")
                return originalAddress;
            return returnString;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory as three BinaryWriter strings: the
        /// time text, the internal error and the exception message. A reader must read the three
        /// strings back in that order. Returns true once a write succeeds.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fs = null;
            BinaryWriter bw;
            int ix = 0;
            byte boolReturn = 0;
            // Tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad milliseconds after
            // each failure, for example while another process holds the file. With maxSaveAttempts
            // 0 or less nothing is written and the method returns false.
            while (ix < maxSaveAttempts)
            {
                try
                {
                    // The time is written as dateTime.ToString(), so its format follows the
                    // current culture.
                    fs = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    bw = new BinaryWriter(fs);
                    bw.Write(dateTime.ToString());
                    bw.Write(internalError);
                    bw.Write(exceptionError);
                    fs.Close();
                    boolReturn = 1;
                    break;
                }
                catch (Exception)
                {
                    // fs is null when the FileStream constructor itself threw; the resulting
                    // exception is swallowed like any other close failure.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                ix++;
            }
            // A final close that repeats the one inside the loop; closing an already closed
            // stream, or failing on null, is swallowed.
            try
            {
                fs.Close();
            }
            catch (Exception)
            {
            }
            return boolReturn == 1 ? true : false;
        }
        /// <summary>
        /// Shows the wait cursor over the form until ProcessStop restores the default cursor, so
        /// calls should be paired.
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
        /// Returns the rounding difference between the including price and the sum of VAT and
        /// excluding price, each as formatted by ConvertToPrice and parsed back. Any nonzero
        /// difference is shifted 0.00001 further from zero, and an exact zero stays 0.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool bTrue = true;
            string dot = "", strTestValue = Convert.ToString(1.2);
            if (strTestValue.Contains(",") == bTrue)
                dot = ",";
            if (strTestValue.Contains(".") == bTrue)
                dot = ".";
            double rest;
            // Both ',' and '.' become the culture's separator before parsing, so the price text
            // parses whichever separator it carries.
            dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVat), false, false).Replace(",", dot).Replace(".", dot));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false).Replace(",", dot).Replace(".", dot));
            rest = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false).Replace(",", dot).Replace(".", dot)) - dblVat - dblPriceExcl;
            if (rest > 0)
                rest = rest + 0.00001;
            else if (rest < 0)
                rest = rest - 0.00001;
            return rest;
        }
        /// <summary>
        /// Returns false at the first character outside the allowed set; an empty string returns
        /// true. Allowed characters are letters, digits, . ! # $ % &amp; ' * + - / = ? ^ _ ` { | }
        /// ~, plus @ only when email is true. Space, ", ( ) , : ; &lt; &gt; [ \ ] are rejected.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool bTrue = true;
            byte asciiCode;
            int ix;
            int maxIx;
            // Encoding.ASCII turns each non-ASCII character into '?' (63), and that character is
            // accepted.
            byte[] chars = Encoding.ASCII.GetBytes(@string);
            ix = 0;
            maxIx = chars.Length;
            if (ix < maxIx)
            {
                do
                {
                    asciiCode = chars[ix];
                    if (asciiCode == 46 || (asciiCode > 64 && asciiCode < 91) || (asciiCode > 96 && asciiCode < 123) || (asciiCode > 47 && asciiCode < 58) || asciiCode == 33 || (asciiCode > 34 && asciiCode < 40) || asciiCode == 42 || asciiCode == 43 || asciiCode == 45 || asciiCode == 47 || asciiCode == 61 || asciiCode == 63 || (email == bTrue && asciiCode == 64) || (asciiCode > 93 && asciiCode < 97) || (asciiCode > 122 && asciiCode < 127) || asciiCode == 140 || asciiCode == 142 || asciiCode == 156 || asciiCode == 158 || asciiCode == 159 || asciiCode >= 192)
                    {
                    }
                    else
                        return false;
                    ix++;
                }
                while (ix < maxIx);
            }
            return true;
        }
        /// <summary>
        /// The one-argument form treats the text as an e-mail address, so '@' is allowed.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the spinner step from the current magnitude. Values below 20 step by 1, below 200
        /// by 10, below 2000 by 100, below 20000 by 1000, and below 200000 by 10000. From 200000
        /// upwards the existing increment is kept. Example: a value of 150 steps by 10.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            short lim1 = 20;
            short increm1 = 1;
            short lim2 = 200;
            short increm2 = 10;
            short lim3 = 2000;
            short increm3 = 100;
            short lim4 = 20000;
            short increm4 = 1000;
            int lim5 = 200000;
            short increm5 = 10000;
            if (numericUpDown.Value < lim1)
                numericUpDown.Increment = increm1;
            else if (numericUpDown.Value < lim2)
                numericUpDown.Increment = increm2;
            else if (numericUpDown.Value < lim3)
                numericUpDown.Increment = increm3;
            else if (numericUpDown.Value < lim4)
                numericUpDown.Increment = increm4;
            else if (numericUpDown.Value < lim5)
                numericUpDown.Increment = increm5;
        }

        /// <summary>
        /// Marks a label as edited by giving it colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Marks a date picker as edited by colouring its calendar title and calendar text with
        /// colorChangedText.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims blanks, then removes every leading '0'. Example: "  0042 " becomes "42", and "000"
        /// becomes "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int ix;
            int maxIx = @string.Length;
            ix = 0;
            if (ix < maxIx)
            {
                // The counter stops the loop after at most as many removals as the trimmed string
                // had characters.
                while (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    ix++;
                    if (ix >= maxIx)
                        break;
                }
            }
            return @string;
        }
    }
}
