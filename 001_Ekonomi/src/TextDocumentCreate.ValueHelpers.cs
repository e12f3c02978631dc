/*
 * Keeps a form inside the desktop work area and scales its minimum size for display scaling. It
 * also computes mod-11 check digits, filters typed text down to integer or decimal strings with
 * optional clamping, and does price, VAT and agreement arithmetic rounded to two decimals. Other
 * helpers grow arrays by copying, and a set of small UI, network and logging utilities complete
 * the file. The methods read form state kept elsewhere, such as selectedLanguage,
 * autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Most
 * methods with overloads route the short forms to one full version that does the work, filling in
 * defaults such as "X", max 0 or the 0.25/0.5 ratios. A failing host-name lookup is written
 * through SaveErrorLogEntry, which appends to a binary log with retries.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextDocumentCreate : Form
    {
        /// <summary>
        /// Measures the desktop, moves the form back inside it, shrinks it if it is larger than the
        /// area, and then scales MinimumSize when the display is scaled up. ratioX and ratioY set
        /// how much of the extra autoscale growth reaches the minimum size. Position fixes run
        /// before size fixes, so the size checks see the corrected location.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool boolMainScreen = true;
            int intAreaWidth;
            string strOutOfArea;
            // 700 is kept only if no screen reports itself as primary.
            int intAreaHeight = 700;
            intAreaWidth = 0;
            // The width adds every screen's working width as if the screens sat side by side,
            // while the height comes from the primary screen alone. Two screens 1920 wide give
            // intAreaWidth 3840.
            Screen[] allScreens = Screen.AllScreens;
            for (int i = 0; i < allScreens.Length; i++)
            {
                Screen screen = allScreens[i];
                if (screen.Primary == boolMainScreen) intAreaHeight = screen.WorkingArea.Height;
                intAreaWidth = intAreaWidth + screen.WorkingArea.Width;
            }
            // A form counts as lost when its top-left corner is within 3 pixels of, or beyond, the
            // right or bottom edge of the measured area.
            if (form.Location.X + 3 > intAreaWidth || form.Location.Y + 3 > intAreaHeight)
            {
                if (selectedLanguage == "en")
                {
                    strOutOfArea = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    strOutOfArea = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    strOutOfArea = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    strOutOfArea = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strOutOfArea = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // Answering No returns at once, which skips every later clamp and the MinimumSize
                // scaling as well.
                if (MessageBox.Show(this, strOutOfArea, GetMessageTitle(strOutOfArea), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // When the right edge sticks out, the form is moved left so that it ends at the area
            // edge. For example, an area of 1920, width 800 and X 1500 give X 1120. The position
            // never drops below 3, so a form wider than the area stays at the left margin.
            if (form.Width + form.Location.X > intAreaWidth)
            {
                int intCorrectPosition = intAreaWidth - form.Width;
                if (intCorrectPosition < 3) intCorrectPosition = 3;
                form.Location = new Point(intCorrectPosition, form.Location.Y);
            }
            // This is the vertical version of the step above, using the primary screen's height.
            if (form.Height + form.Location.Y > intAreaHeight)
            {
                int intCorrectPosition = intAreaHeight - form.Height;
                if (intCorrectPosition < 3) intCorrectPosition = 3;
                form.Location = new Point(form.Location.X, intCorrectPosition);
            }
            // VirtualScreen.Left can be negative when a monitor sits left of the primary one, so
            // only positions beyond the whole virtual desktop are reset here.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // A form wider than the whole area gets the area width minus 6, which leaves a 3-pixel
            // margin on each side. It is never narrower than MinimumSize.Width. For example, an
            // area of 1280 turns a width of 1400 into 1274.
            if (form.Width > intAreaWidth)
            {
                int intNewWidth = intAreaWidth - 6;
                if (intNewWidth < form.MinimumSize.Width) intNewWidth = form.MinimumSize.Width;
                form.Size = new Size(new Point(intNewWidth, form.Height));
            }
            if (form.Height > intAreaHeight)
            {
                int intNewHeight = intAreaHeight - 6;
                if (intNewHeight < form.MinimumSize.Height) intNewHeight = form.MinimumSize.Height;
                form.Size = new Size(new Point(form.Width, intNewHeight));
            }
            // This runs only when the display is scaled up. A form whose minimum and maximum sizes
            // are equal in both directions has a fixed size and is skipped.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    int intOldWidth;
                    int intOldHeight;
                    // This applies a share of the extra scaling. With autoScaleRatioX 1.5 and the
                    // default ratioX 0.25, the factor is 0.5 × 0.25 + 1 = 1.125. With ratioY 0.5,
                    // the same 1.5 gives 1.25.
                    double dblRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    double dblRatioY = (autoScaleRatioY - 1) * ratioY + 1;
                    intOldWidth = form.MinimumSize.Width;
                    intOldHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        // A minimum width of 400 times 1.125 becomes 450. The cap at MaximumSize
                        // applies only when that maximum is above 0, because a WinForms maximum of
                        // 0 means unlimited.
                        intOldWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblRatioX);
                        if (intOldWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                intOldWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intOldHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblRatioY);
                        if (intOldHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                intOldHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // A direction whose minimum equals its maximum keeps its original minimum,
                    // because intOldWidth and intOldHeight start from the current MinimumSize.
                    form.MinimumSize = new Size(intOldWidth, intOldHeight);
                }
            }
        }

        /// <summary>
        /// By default a quarter of the extra horizontal scaling and half of the extra vertical
        /// scaling are added to the minimum size.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a mod-11 check digit over the digits of number, after dropping non-digits from
        /// both number and multipliers. Weights apply from the rightmost digit. Without multipliers
        /// they cycle 2..7; otherwise the i-th multiplier weights the i-th digit from the right.
        /// The result is "0" when the sum divides by 11, charX when 11 minus the remainder is 10,
        /// and that difference otherwise.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            else
            {
                if (multipliers.Length > 0)
                {
                    // Doubles the multiplier string until it is at least as long as number, so the
                    // Substring(i, 1) lookup in the weighted loop stays in range. Example: 3
                    // multipliers and 7 digits give 2 passes, ending at 12 characters.
                    for (int i = 0; multipliers.Length < number.Length; i++)
                    {
                        multipliers = multipliers + multipliers;
                    }
                }
                int[] numbers = new int[number.Length];
                for (int i = 0; i < numbers.Length; i++)
                {
                    numbers[i] = 0;
                }
                // The digits are stored reversed, so numbers[0] is the last digit of the input and
                // receives the first weight.
                for (short num = 0; num < number.Length; num = (short)(num + 1))
                {
                    numbers[num] = Convert.ToInt32(number.Substring(number.Length - num - 1, 1));
                }
                // Default weights for "123": the digits reversed are 3, 2, 1, so the sum is 3×2 +
                // 2×3 + 1×4 = 16.
                short multiplier = 2;
                int numSum = 0;
                if (multipliers == "")
                {
                    for (short num = 0; num < numbers.Length; num = (short)(num + 1))
                    {
                        numSum = (numbers[num] * multiplier) + numSum;
                        multiplier = (short)(multiplier + 1);
                        if (multiplier > 7)
                        {
                            multiplier = 2;
                        }
                    }
                }
                else
                {
                    for (short i = 0; i < numbers.Length; i = (short)(i + 1))
                    {
                        numSum = (Convert.ToInt32(multipliers.Substring(i, 1)) * numbers[i]) + numSum;
                    }
                }
                // The remainder is found as a fraction: the double quotient minus the integer
                // quotient gives remainder/11. For 16 this is 1.4545 − 1 = 0.4545. The ±0.001
                // window treats an exact multiple of 11 as zero in spite of floating error.
                double num2 = Convert.ToDouble(numSum) / 11.0;
                double num3 = num2 - (double)(numSum / 11);
                if ((num3 < 0.001) && (num3 > -0.001))
                {
                    return "0";
                }
                // For 16, 11 − 0.4545 × 11 = 6. Convert.ToInt16 rounds to the nearest whole
                // number, which absorbs values like 5.9999999, so "123" yields "6".
                num3 = 11.0 - (num3 * 11.0);
                // A remainder of 1 gives 10, which cannot be one digit, so charX is returned
                // instead.
                if (Convert.ToInt16(num3) == 10)
                {
                    return charX;
                }
                else
                {
                    return Convert.ToInt16(num3).ToString();
                }
            }
        }

        /// <summary>
        /// Uses "X" as the symbol for a check value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the cycling 2..7 weights and "X" for 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Passes max 0, so the digits are filtered but no range is applied.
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
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative.
        /// Clamping to [min, max] happens only when max &gt; 0 or min &lt; 0. Otherwise the raw
        /// digit string is returned, and it may be empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool boolTrue = true;
            string strChar, strReturn;
            long lngReturn;
            short intChar;
            bool boolAllowNegative;
            // A negative min also allows the minus sign, even when allowNegative is false.
            if (min < 0 || allowNegative) boolAllowNegative = true; else boolAllowNegative = false;
            @string = @string.Trim();
            strReturn = "";
            for (intChar = 0; intChar < @string.Length; intChar = (short)(intChar + 1))
            {
                strChar = @string.Substring(intChar, 1);
                // A minus sign is kept only at index 0 of the trimmed text. With negatives
                // allowed, "-12a3" gives "-123" and "1-2" gives "12".
                if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || 
                    strChar == "8" || strChar == "9" || ((strChar == "-") && (boolAllowNegative == boolTrue) && (intChar == 0)))
                {
                    strReturn = strReturn + strChar;
                }
            }
            // Clamping turns the text into a number and back. For example, with max 50, "999"
            // gives "50" and "abc" gives "0".
            if (max > 0 || min < 0)
            {
                lngReturn = 0;
                // Text that cannot be parsed, such as "", a lone "-" or digits beyond the long
                // range, leaves 0 in place before the clamp.
                try
                {
                    lngReturn = Convert.ToInt64(strReturn);
                }
                catch (Exception)
                {
                }
                // The min test runs only when the value is not above max.
                if (lngReturn > max)
                {
                    lngReturn = max;
                }
                else if (lngReturn < min)
                {
                    lngReturn = min;
                }
                strReturn = lngReturn.ToString();
            }
            return strReturn;
        }

        /// <summary>
        /// A negative range is symmetric: max 100 allows -100..100. With max 0 and negatives
        /// allowed, min is 0, so no clamping happens and '-' is kept.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool boolTrue = true;
            if (allowNegative == boolTrue)
            {
                // The negative limit mirrors max. With max 0 it is also 0, which leaves the text
                // unclamped.
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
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
        /// Keeps digits, a minus sign at index 0 when negatives are allowed, and only the first ','
        /// or '.'. For example, "1.234,5" becomes "1.2345". With max 0 the filtered text is
        /// returned without parsing. Otherwise the text is parsed in the current culture, clamped
        /// to [-max, max] or [0, max], and formatted again.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool boolTrue = true;
            @string = @string.Trim();
            string strChar;
            string strReturn = "";
            double dblReturn;
            short intChar;
            double dblRound;
            string strTest;
            bool boolFoundDigit = false;
            for (intChar = 0; intChar < @string.Length; intChar = (short)(intChar + 1))
            {
                strChar = @string.Substring(intChar, 1);
                if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" ||
                    strChar == "8" || strChar == "9" || ((strChar == "-") && (allowNegative == boolTrue && intChar == 0)))
                {
                    strReturn = strReturn + strChar;
                }
                else if (((strChar == ",") || (strChar == ".")) && boolFoundDigit == false)
                {
                    strReturn = strReturn + strChar;
                    boolFoundDigit = true;
                }
            }
            if (max != 0)
            {
                // Formatting 12.34 shows the current culture's decimal mark. The kept separator is
                // switched to match, so "3.5" parses as 3,5 under a comma culture.
                strTest = 12.34.ToString();
                if (strTest.Contains(","))
                {
                    strReturn = strReturn.Replace(".", ",");
                }
                else if (strTest.Contains("."))
                {
                    strReturn = strReturn.Replace(",", ".");
                }
                dblReturn = 0;
                // Text that cannot be parsed becomes 0 before clamping.
                try
                {
                    dblReturn = Convert.ToDouble(strReturn);
                }
                catch (Exception)
                {
                }
                if (dblReturn > max)
                {
                    dblReturn = max;
                }
                if (allowNegative == boolTrue)
                {
                    double dblMinimum;
                    dblMinimum = -max;
                    if (dblReturn < dblMinimum)
                    {
                        dblReturn = dblMinimum;
                    }
                }
                else if (!allowNegative && dblReturn < 0)
                {
                    dblReturn = 0;
                }
                dblRound = dblReturn;
                strReturn = dblRound.ToString();
            }
            return strReturn;
        }

        /// <summary>
        /// Strings shorter than 12 characters pass only if they parse as a long greater than 0.
        /// Longer strings are checked in 10-character chunks, and each chunk only has to parse,
        /// with no sign test. For example, "12345-6789..." fails because of its first chunk.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short intPart, numbCount;
            bool boolReturn = true;
            string strCheck;
            if (@string.Length < 12)
            {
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
            }
            else
            {
                // The chunk count is length/10 + 1. A 25-character string gives 3 chunks, starting
                // at 0, 10 and 20.
                numbCount = (short)(@string.Length / 10 + 1);
                // Padding with 21 zeros keeps the last Substring in range. When the length is a
                // multiple of 10, the final chunk is all padding and parses.
                @string = @string + "000000000000000000000";
                intPart = 0;
                while (intPart < numbCount)
                {
                    strCheck = @string.Substring(intPart * 10, 10);
                    try
                    {
                        Convert.ToInt64(strCheck);
                        boolReturn = true;
                    }
                    catch (Exception)
                    {
                        boolReturn = false;
                        break;
                    }
                    intPart = (short)(intPart + 1);
                }
                return boolReturn;
            }
        }

        /// <summary>
        /// Removes the selected items, walking from the last index to the first so that RemoveAt
        /// never shifts an item still waiting to be checked. intSelectOther ends at the lowest
        /// removed index, or at the last index if nothing was removed. The item now at that
        /// position is then selected, or the last item if that position is past the end, and the
        /// list gets focus.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool boolTrue = true;
            int intItem;
            int intSelectOther = listView.Items.Count - 1;
            intItem = listView.Items.Count - 1;
            if (intItem > -1)
            {
                do
                {
                    // With five items and indexes 1 and 3 selected, both are removed and
                    // intSelectOther becomes 1. The item formerly at index 2 is then selected.
                    if (listView.Items[intItem].Selected == boolTrue)
                    {
                        if (intItem < intSelectOther)
                        {
                            intSelectOther = intItem;
                        }
                        listView.Items.RemoveAt(intItem);
                    }
                    intItem = intItem - 1;
                } while (intItem > -1);
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intSelectOther)
                {
                    listView.Items[listView.Items.Count - 1].Selected = boolTrue;
                }
                else
                {
                    listView.Items[intSelectOther].Selected = boolTrue;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds a platform and version text with a Windows name, chosen by major and minor
        /// version and sometimes by build. The version numbers other than the
        /// revision are cast to short.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string strOs, strReturn;
            short intMajor, intMinor, intBuild;
            int intRevision;
            OperatingSystem oSVersion = Environment.OSVersion;
            // Any PlatformID other than the three listed, such as Unix, is labeled "WinCE".
            switch (oSVersion.Platform)
            {
                case PlatformID.Win32NT: strOs = "Win32NT"; break;
                case PlatformID.Win32S: strOs = "Win32S"; break;
                case PlatformID.Win32Windows: strOs = "Win32Windows"; break;
                default: strOs = "WinCE"; break;
            }
            Version version = oSVersion.Version;
            if (version != null)
            {
                intBuild = (short)(version.Build);
                intMajor = (short)(version.Major);
                intMinor = (short)(version.Minor);
                // The revision comes from the OS version and is kept as int.
                intRevision = version.Revision;
                // The text lists major.minor.revision.build, with the revision before the build.
                // Major 6, minor 1 and build 7700 give "Win32NT 6.1.0.7700 (Windows 7 /
                // Win2008Server R2)".
                strOs = strOs + " " + intMajor.ToString() + "." + intMinor.ToString() + "." + intRevision.ToString() + "." + intBuild.ToString();
                if (intMajor == 4)
                {
                    if (intMinor == 1)
                    {
                        strOs = strOs + " (WinNT)";
                    }
                    else if (intMinor == 10)
                    {
                        strOs = strOs + " (Windows 98)";
                    }
                    else if (intMinor == 90)
                    {
                        strOs = strOs + " (Windows Me)";
                    }
                }
                else if (intMajor == 5)
                {
                    if (intMinor == 0)
                    {
                        strOs = strOs + " (Windows 2000)";
                    }
                    else if (intMinor == 1)
                    {
                        // Version 5.1 gets its name only for build 2600 exactly. Any other build
                        // adds no suffix, and the same holds for 5.2 and 6.0 with their builds.
                        if (intBuild == 2600)
                        {
                            strOs = strOs + " (Windows XP)";
                        }
                    }
                    else if (intMinor == 2)
                    {
                        if (intBuild == 3790)
                        {
                            strOs = strOs + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (intMajor == 6)
                {
                    if (intMinor == 0)
                    {
                        if (intBuild == 6000)
                        {
                            strOs = strOs + " (Vista / Win2008Server)";
                        }
                    }
                    else if (intMinor == 1)
                    {
                        // Any build of 7600 or more counts for 6.1.
                        if (intBuild >= 7600)
                        {
                            strOs = strOs + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (intMinor == 2)
                    {
                        strOs = strOs + " (Windows 8 / Win2012Server)";
                    }
                    else if (intMinor == 3)
                    {
                        strOs = strOs + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (intMajor == 10)
                {
                    strOs = strOs + " (Windows 10)";
                }
            }
            strReturn = strOs;
            return strReturn;
        }

        private string GetInformationIpAddress()
        {
            string strReturn = "";
            string strHostName;
            try
            {
                strHostName = Dns.GetHostName();
            }
            catch (Exception Exc)
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", Exc.Message);
                return "";
            }
            IPHostEntry ipHostInfo = Dns.GetHostEntry(strHostName);
            for (short i = 0; i < ipHostInfo.AddressList.Length; i = (short)(i + 1))
            {
                string strIpAddress = ipHostInfo.AddressList[i].ToString();
                if (strIpAddress == "127.0.0.1") return "";
                // Dots become spaces so CountWords and GetWords can split the address into its
                // parts. An address without four such parts is skipped.
                string strHelp = strIpAddress.Replace(".", " ");
                if (CountWords(strHelp) == 4)
                {
                    String[] strArray = new String[4];
                    strArray = GetWords(strHelp);
                    if (strArray[0].Length < 4 && strArray[1].Length < 4 && strArray[2].Length < 4 && strArray[3].Length < 4)
                    {
                        try
                        {
                            // A part that is not numeric makes Convert.ToInt16 throw. The catch
                            // then skips that address and moves on to the next one.
                            if (Convert.ToInt16(strArray[0]) < 1000 && Convert.ToInt16(strArray[1]) < 1000 && Convert.ToInt16(strArray[2]) < 1000 && Convert.ToInt16(strArray[3]) < 1000)
                            {
                                strReturn = strIpAddress;
                                return strReturn;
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
        /// Returns "" for null. Otherwise it replaces quote characters with ´ and curly braces with
        /// round ones, then cuts the text to maxLength characters.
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
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            return text;
        }

        private string ProperSqlString(string text)
        {
            // The very large limit means the text is in effect never cut.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// discount is a percentage turned into a factor, so 10 becomes 0.9. When billIntervallDays
        /// is below 1, price is spread over 12 months per billed month; otherwise it is spread over
        /// 366 days per billed day. The result is rounded to cents.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = ((100 - discount) / 100);
            double dblPrice;
            if (billIntervallDays < 1)
            {
                // For example, 2 × 3 months × 1200 × 0.9 / 12 = 540.
                dblPrice = amount * billIntervall * price * discount / 12;
            }
            else
            {
                // For example, 2 × 30 days × 1200 × 0.9 / 366 = 177.049…, which is rounded to
                // 177.05.
                dblPrice = amount * billIntervallDays * price * discount / 366;
            }
            // Multiplying by 100, converting to Int64 (which rounds to the nearest whole number)
            // and dividing by 100 rounds to two decimals.
            return (Convert.ToDouble(Convert.ToInt64(dblPrice * 100))) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // A price of 100 with vat 25 gives 125, unrounded.
            return (((vat + 100) * price) / 100);
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This is the inverse of the line above: 100/125 × 125 gives 100, unrounded.
            return ((100 / (vat + 100)) * priceIncl);
        }

        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to cents: 99.99 × 25% = 24.9975, which becomes 2499.75,
            // then 2500, then 25.00.
            return (Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100))) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // For example, 19.99 × 3 × 0.85 = 50.9745, which becomes 50.97.
            return (Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100))) / 100;
        }

        /// <summary>
        /// Returns a new array longer by increase, with the old values copied in and the new slots
        /// set to "" rather than null. increase must not be negative, because the copy loop walks
        /// the full old length.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intCount;
            string[] newArray;
            int intOldLength = oldArray.Length;
            newArray = new String[intOldLength + increase];
            for (int i = 0; i < oldArray.Length; i = i + 1)
            {
                newArray[i] = oldArray[i];
            }
            intCount = oldArray.Length;
            if (intCount < newArray.Length)
            {
                do
                {
                    newArray[intCount] = "";
                    intCount = intCount + 1;
                } while (intCount < newArray.Length);
            }
            return newArray;
        }

        /// <summary>
        /// Works like IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intCount;
            int[] newArray;
            int intOldLength = oldArray.Length;
            newArray = new int[intOldLength + increase];
            for (int i = 0; i < oldArray.Length; i = i + 1)
            {
                newArray[i] = oldArray[i];
            }
            intCount = oldArray.Length;
            if (intCount < newArray.Length)
            {
                do
                {
                    newArray[intCount] = 0;
                    intCount = intCount + 1;
                } while (intCount < newArray.Length);
            }
            return newArray;
        }

        /// <summary>
        /// Works like IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intCount;
            short[] newArray;
            int intOldLength = oldArray.Length;
            newArray = new short[intOldLength + increase];
            for (int i = 0; i < oldArray.Length; i = i + 1)
            {
                newArray[i] = oldArray[i];
            }
            intCount = oldArray.Length;
            if (intCount < newArray.Length)
            {
                do
                {
                    newArray[intCount] = 0;
                    intCount = intCount + 1;
                } while (intCount < newArray.Length);
            }
            return newArray;
        }

        /// <summary>
        /// Works like IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intCount;
            long[] newArray;
            int intOldLength = oldArray.Length;
            newArray = new long[intOldLength + increase];
            for (int i = 0; i < oldArray.Length; i = i + 1)
            {
                newArray[i] = oldArray[i];
            }
            intCount = oldArray.Length;
            if (intCount < newArray.Length)
            {
                do
                {
                    newArray[intCount] = 0;
                    intCount = intCount + 1;
                } while (intCount < newArray.Length);
            }
            return newArray;
        }

        /// <summary>
        /// Works like IncreaseStringArray, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int intCount;
            bool[] newArray;
            int intOldLength = oldArray.Length;
            newArray = new bool[intOldLength + increase];
            for (int i = 0; i < oldArray.Length; i = i + 1)
            {
                newArray[i] = oldArray[i];
            }
            intCount = oldArray.Length;
            if (intCount < newArray.Length)
            {
                do
                {
                    newArray[intCount] = false;
                    intCount = intCount + 1;
                } while (intCount < newArray.Length);
            }
            return newArray;
        }

        /// <summary>
        /// New slots get the current time. DateTime.Now is read on each pass, so the filled values
        /// can differ slightly.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intCount;
            DateTime[] newArray;
            int intOldLength = oldArray.Length;
            newArray = new DateTime[intOldLength + increase];
            for (int i = 0; i < oldArray.Length; i = i + 1)
            {
                newArray[i] = oldArray[i];
            }
            intCount = oldArray.Length;
            if (intCount < newArray.Length)
            {
                do
                {
                    DateTime dateTimeNow = DateTime.Now;
                    newArray[intCount] = dateTimeNow;
                    intCount = intCount + 1;
                } while (intCount < newArray.Length);
            }
            return newArray;
        }

        /// <summary>
        /// Works like IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intCount;
            double[] newArray;
            int intOldLength = oldArray.Length;
            newArray = new double[intOldLength + increase];
            for (int i = 0; i < oldArray.Length; i = i + 1)
            {
                newArray[i] = oldArray[i];
            }
            intCount = oldArray.Length;
            if (intCount < newArray.Length)
            {
                do
                {
                    newArray[intCount] = 0;
                    intCount = intCount + 1;
                } while (intCount < newArray.Length);
            }
            return newArray;
        }

        /// <summary>
        /// An agreement that is not canceled ends length × 100 months after its start. A canceled
        /// one ends at the first whole period end on or after cancelDate plus cancelTime months'
        /// notice, with the search capped at 1000 periods.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            short s;
            DateTime endDate = agreementStart.AddMonths(length), cancel = cancelDate.AddMonths(cancelTime);
            // endDate only grows, so once it reaches the notice date it stays fixed. For example,
            // with length 12 and notice ending at month 17, month 12 is too early, so the end
            // moves to month 24. A length of 0 leaves the end at the start.
            for (s = 0; s < 999; s = (short)(s + 1))
            {
                if (cancel > endDate)
                {
                    endDate = agreementStart.AddMonths(length * (s + 2));
                }
            }
            return endDate;
        }

        /// <summary>
        /// Shows the localized no-permission notice. Any language code not listed uses the text of
        /// the final branch, and the title comes from strStandard_Message.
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
            short intChar;
            string strReturn;
            string[] strArray;
            string addressOld = address;
            if (!address.Contains(".")) return address;
            address = address.Replace(".", " ");
            for (intChar = 0; intChar < address.Length; intChar = (short)(intChar + 1))
            {
                if (address.Substring(intChar, 1) == "@")
                {
                    address = address.Substring(0, intChar);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim())) return addressOld;
            strArray = GetWords(address, " ");
            strReturn = "";
            for (intChar = 0; intChar < strArray.Length; intChar = (short)(intChar + 1))
            {
                if (strArray[intChar].Length > 4 && !strArray[intChar].Contains(":") && !strArray[intChar].Contains("/") && !strArray[intChar].Contains(","))
                {
                    if (strReturn != "") strReturn = strReturn + " ";
                    strReturn = strReturn + strArray[intChar];
                }
            }
            if (strReturn == "") return addressOld;
            return strReturn;
        }

        /// <summary>
        /// Appends a timestamp, an internal description and an exception message to ErrorLog.bin in
        /// binDirectory as three length-prefixed BinaryWriter strings, and anything reading the log
        /// must expect that order. The write is tried up to maxSaveAttempts times, with a pause of
        /// timeBetweenSaveLoad between tries. The method returns true on the first success and
        /// false once every attempt has failed.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fsErrorLog = null;
            BinaryWriter bwErrorLog;
            int intAttempts = 0;
            while (intAttempts < maxSaveAttempts)
            {
                try
                {
                    fsErrorLog = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    bwErrorLog = new BinaryWriter(fsErrorLog);
                    // The time is written as text in the current culture's format.
                    bwErrorLog.Write(dateTime.ToString());
                    bwErrorLog.Write(internalError);
                    bwErrorLog.Write(exceptionError);
                    fsErrorLog.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // Closing a stream left open by a failed write frees the file for the next
                        // try. If opening itself failed, fsErrorLog is still null or points to an
                        // earlier stream, and any exception here is swallowed.
                        fsErrorLog.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                intAttempts = intAttempts + 1;
            }
            try
            {
                fsErrorLog.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        public void ProcessStart()
        {
            // ProcessStart and ProcessStop are meant to be called as a pair around long work, so
            // that the wait cursor is cleared afterwards.
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Formats VAT and the excluding price through ConvertToPrice with (false, false), and the
        /// including price with (true, false). Each result is parsed back after its ',' and '.' are
        /// changed to the culture's decimal mark. The round-off is the including price minus VAT
        /// minus the excluding price. A nonzero result is moved 0.00001 further from zero, while
        /// zero stays zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool boolPoint = true;
            string strPoint = "";
            // The mark is found by formatting 1.2. If '.' appears it wins, because it is tested
            // last.
            string strCurrency = Convert.ToString(1.2);
            if (strCurrency.Contains(",") == boolPoint)
            {
                strPoint = ",";
            }
            if (strCurrency.Contains(".") == boolPoint)
            {
                strPoint = ".";
            }
            double dblRoundOff;
            dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVat), false, false).Replace(",", strPoint).Replace(".", strPoint));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false).Replace(",", strPoint).Replace(".", strPoint));
            dblRoundOff = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false).Replace(",", strPoint).Replace(".", strPoint)) - dblVat - dblPriceExcl;
            if (dblRoundOff > 0)
            {
                dblRoundOff = dblRoundOff + 0.00001;
            }
            else if (dblRoundOff < 0)
            {
                dblRoundOff = dblRoundOff - 0.00001;
            }
            return dblRoundOff;
        }

        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool boolTrue = true;
            byte charByte;
            int intChar, charByteCount;
            byte[] charByteArray;
            // Encoding.ASCII turns characters outside ASCII into '?' (63), which the test accepts.
            charByteArray = Encoding.ASCII.GetBytes(@string);
            intChar = 0;
            charByteCount = charByteArray.Length;
            for (; intChar < charByteCount; intChar = intChar + 1)
            {
                charByte = charByteArray[intChar];
                // Accepted characters are '.', letters, digits, '!', '#' through the apostrophe,
                // '*', '+', '-', '/', '=', '?', '^', '_', '`' and '{' through '~'. '@' is accepted
                // only when email is true, because && binds tighter than ||. Space, '"',
                // parentheses, ',', ':', ';', '<', '>', square brackets, the backslash and control
                // characters are rejected. An empty string passes.
                if ((charByte == 46) || ((charByte > 64) && (charByte < 91)) || ((charByte > 96) && (charByte < 123)) || ((charByte > 47) && (charByte < 58)) ||
                    (charByte == 33) || ((charByte > 34) && (charByte < 40)) || (charByte == 42) || (charByte == 43) || (charByte == 45) || (charByte == 47) || 
                    (charByte == 61) || (charByte == 63) || charByte == 64 && email == boolTrue || ((charByte > 93) && (charByte < 97)) ||
                    ((charByte > 122) && (charByte < 127)) || (charByte == 140 || charByte == 142 || 
                    charByte == 156 || charByte == 158 || charByte == 159) || (charByte > 191))
                {
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The default treats the text as an email address, so '@' is allowed.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// The spin step grows tenfold per band: 1 below 20, 10 below 200, and so on up to 10000
        /// below 200000. A value of 150 steps by 10. At 200000 or above the existing increment is
        /// left unchanged.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int intLevel1 = 20;
            int intLevel2 = 200;
            int intLevel3 = 2000;
            int intLevel4 = 20000;
            int intLevel5 = 200000;
            int intIncrement1 = 1;
            int intIncrement2 = 10;
            int intIncrement3 = 100;
            int intIncrement4 = 1000;
            int intIncrement5 = 10000;
            if (numericUpDown.Value < intLevel1)
            {
                numericUpDown.Increment = intIncrement1;
            }
            else if (numericUpDown.Value < intLevel2)
            {
                numericUpDown.Increment = intIncrement2;
            }
            else if (numericUpDown.Value < intLevel3)
            {
                numericUpDown.Increment = intIncrement3;
            }
            else if (numericUpDown.Value < intLevel4)
            {
                numericUpDown.Increment = intIncrement4;
            }
            else if (numericUpDown.Value < intLevel5)
            {
                numericUpDown.Increment = intIncrement5;
            }
        }

        /// <summary>
        /// Colors a label with colorChangedText to mark its value as edited.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Applies the same edited color to both the calendar title and its text.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and then strips leading '0's, so "007" becomes "7" and "000" becomes "".
        /// The loop cannot run more times than the trimmed length.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            int count;
            @string = @string.Trim();
            count = @string.Length;
            for (int i = 0; i < count; i++)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                }
                else break;
            }
            return @string;
        }
    }
}
