/*
 * Form-level helpers that keep a window on the desktop and turn loosely typed text into clean
 * numbers, money amounts, check digits and SQL or web-safe strings. Several of them read form
 * fields such as selectedLanguage, autoScaleRatioX/Y, colorChangedText, strStandard_Message,
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Their values must be set before those
 * helpers are called. The parsing helpers filter text one character at a time. They only clamp and
 * reformat when a limit is given. The price helpers round to two decimals through Convert.ToInt64,
 * which rounds to the nearest whole number. Failures in host lookup and error logging are caught
 * and turned into an empty string or false.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Management;//E0026
using System.Linq;
using System.Security.Cryptography;//E0071  Host.ProductVersion,
using System.Drawing.Printing;//E0026
using System.Globalization;//E0083
using System.Diagnostics.Eventing.Reader;//E0089
using System.DirectoryServices;//E0092
using System.Security.Principal;//E0092
using System.Windows.Forms.DataVisualization.Charting;//E0114
using System.Windows.Forms.VisualStyles;
using BarcodeLib;
using System.Security.AccessControl;//E0068
using System.Drawing.Imaging;//E0114  ImageFormat.
using System.Reflection;//E0114
using System.Net;//E0159
using System.Data;//E0150  DataRow

namespace Ekonomi
{
    public partial class StockInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Keeps a form inside the desktop work area and can raise its minimum size when
        /// auto-scaling is above 1. The monitors are treated as one row: the usable width is the
        /// sum of every screen's working-area width, and the height is the primary screen's
        /// working-area height, or 700 when no primary screen is reported. ratioX and ratioY set
        /// how much of the extra scale goes into the minimum size.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            bool VERTRUE = true;
            Int32 intDesktopWidth; Int32 intDesktopHeight;
            intDesktopWidth = 0; intDesktopHeight = 700;

            System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
            for (int j = 0; j < screens.Length; ++j)
            {
                System.Windows.Forms.Screen scr = screens[j];
                if (scr.Primary == VERTRUE) { intDesktopHeight = scr.WorkingArea.Height; }
                intDesktopWidth = scr.WorkingArea.Width + intDesktopWidth;
            }

            string strMessageText;
            // The form counts as off-desktop when its top-left corner is within 3 pixels of the
            // summed width or the primary height, or past them. If the user answers No, the method
            // returns before any clamping or minimum-size change.
            if (intDesktopWidth < form.Location.X + 3 || intDesktopHeight < form.Location.Y + 3)
            {
                if (selectedLanguage == "en")
                {
                    strMessageText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    strMessageText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    strMessageText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessageText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strMessageText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (System.Windows.Forms.MessageBox.Show(this, strMessageText, GetMessageTitle(strMessageText), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    form.Location = new Point(3, 3);
                }
                else
                {
                    return;
                }
            }
            // These clamps run in order: right edge, bottom edge, left and top against the virtual
            // screen, then width and height. A form wider than the desktop is first moved to x = 3
            // and then shrunk to the desktop width minus 6. The new size never goes below
            // MinimumSize.
            if (form.Location.X + form.Width > intDesktopWidth) { int intMax; intMax = intDesktopWidth - form.Width; if (intMax < 3) { intMax = 3; } form.Location = new Point(intMax, form.Location.Y); }
            if (form.Location.Y + form.Height > intDesktopHeight) { int intMax; intMax = intDesktopHeight - form.Height; if (intMax < 3) { intMax = 3; } form.Location = new Point(form.Location.X, intMax); }
            if (form.Location.X < SystemInformation.VirtualScreen.Left) { form.Location = new Point(3, form.Location.Y); }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) { form.Location = new Point(form.Location.X, 3); }
            if (form.Width > intDesktopWidth) { int x = intDesktopWidth - 6; if (x < form.MinimumSize.Width) { x = form.MinimumSize.Width; } form.Size = new Size(x, form.Height); }//E0172
            if (form.Height > intDesktopHeight) { int y = intDesktopHeight - 6; if (y < form.MinimumSize.Height) { y = form.MinimumSize.Height; } form.Size = new Size(form.Width, y); }//E0172
            //E0091 if the program gets too small the form becomes shredded. Also allow the user to change programs size to make the form eligble for the users configurations and programs proportions.
            if ((autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height))
            {
                // Only the given fraction of the extra scale is applied. With autoScaleRatioX 1.5
                // and ratioX 0.25 the factor is (0.5 × 0.25) + 1 = 1.125, so a minimum width of
                // 800 becomes 900.
                double dblSizeRatioX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
                double dblSizeRatioY = (autoScaleRatioY - 1.0) * ratioY + 1.0;
                Int32 intMinWidth = form.MinimumSize.Width;
                Int32 intMinHeight = form.MinimumSize.Height;
                // A dimension whose minimum equals its maximum is fixed and keeps its size.
                // Otherwise the scaled minimum is capped at the maximum, but only when a maximum
                // is set (greater than 0).
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    intMinWidth = Convert.ToInt32(((double)form.MinimumSize.Width) * dblSizeRatioX);
                    if (intMinWidth > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width>0)
                        {
                            intMinWidth = form.MaximumSize.Width;
                        }
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    intMinHeight = Convert.ToInt32(((double)form.MinimumSize.Height) * dblSizeRatioY);
                    if (intMinHeight > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                        {
                            intMinHeight = form.MaximumSize.Height;
                        }
                    }
                }
                form.MinimumSize = new Size(intMinWidth, intMinHeight);
            }
        }

        /// <summary>
        /// Uses the default fractions 0.25 and 0.5. With an auto-scale of 1.5, the minimum width
        /// grows by 12.5% and the minimum height by 25%.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            CheckFormValues(form, 0.25, 0.5);//E0080 The maximum additional resize for the form that the form created to +25% width and +50% height.
        }

        /// <summary>
        /// Computes a modulus-11 check digit for number. Without multipliers the weights run 2, 3,
        /// …, 7 and then repeat, starting from the rightmost digit. With multipliers, the first
        /// multiplier digit goes with the rightmost number digit. Example with "123" and default
        /// weights: 3×2 + 2×3 + 1×4 = 16, and 16 mod 11 = 5, so the result is 11 − 5 = "6". A
        /// remainder of 0 gives "0", and a remainder of 1 gives charX.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)//E0055
        {
            int j, intMod11; multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";//E0188 invalid string "OnlyKeepNumbersInString" does not deal with.
            }
            // The multiplier string is doubled until it is at least as long as the number, so
            // every digit gets a weight. For example, "432" used with a six-digit number becomes
            // "432432".
            if (multipliers.Length > 0)
            {
                for (j = 0; multipliers.Length < number.Length; j++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] NumberDigit = new Int32[number.Length];
            int[] Multiplier = new Int32[number.Length];
            for (j = 0; j < NumberDigit.Length; j++)
            {
                NumberDigit[j] = 0;
            }
            for (Int16 i = 0; i < number.Length; i++)
            {
                NumberDigit[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            Int16 intMultiplier; intMultiplier = 2; intMod11 = 0;
            if (multipliers == "")
            {
                for (Int16 i = 0; i < NumberDigit.Length; i++)
                {
                    intMod11 = NumberDigit[i] * intMultiplier + intMod11;
                    intMultiplier++;
                    if (intMultiplier > 7) { intMultiplier = 2; }
                }
            }
            else
            {
                for (Int16 i = 0; i < NumberDigit.Length; i++)
                {
                    intMod11 = (Convert.ToInt32(multipliers.Substring(i, 1)) * NumberDigit[i]) + intMod11;
                }
            }
            // The fraction left after dividing by 11 equals remainder/11. Near-zero fractions
            // (remainder 0) return "0".
            Double dblMod11 = Convert.ToDouble(intMod11) / 11; double dblCheck;
            dblCheck = dblMod11 - Convert.ToDouble(intMod11 / 11);
            if (dblCheck < 0.001 && dblCheck > -0.001)
            {
                return "0";
            }
            // Converts the fraction back to 11 − remainder. Convert.ToInt16 rounds to the nearest
            // value, so tiny floating-point errors such as 5.9999 still give 6.
            dblCheck = 11 - (dblCheck * 11);
            if (Convert.ToInt16(dblCheck) == 10)
            {
                return charX;   //E0005 Norwegian identity / other
            }
            else
            {
                return Convert.ToInt16(dblCheck).ToString();
            }
        }

        /// <summary>
        /// Uses "X" when the check value would be 10.
        /// </summary>
        private string GetMod11(string number, string multipliers) { return GetMod11(number, multipliers, "X"); }//E0055
        private string GetMod11(string number) { return GetMod11(number, "", "X"); }//E0055
        /// <summary>
        /// Filters only; with max 0 the text is never parsed or clamped.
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
        /// Keeps only digits, plus a minus sign when it is the very first character after trimming
        /// and negatives are allowed. Example: "abc-12 3" with a max of 100 loses its '-' (it is
        /// not first) and becomes "123". That is then clamped to "100". Parsing and clamping happen
        /// only when max &gt; 0 or min &lt; 0.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)////E0241
        {
            bool VERTRUE = true; string strCheckChar; long longVal;
            // A minus sign is accepted only when allowNegative is set or min is negative. It must
            // also be the first character after trimming.
            bool allowEqualNegative; if (min < 0 || allowNegative) { allowEqualNegative = VERTRUE; } else { allowEqualNegative = false; }
            @string = @string.Trim(); string strNumbers = ""; short i;
            for (i = 0; i < @string.Length; i++)
            {
                strCheckChar = @string.Substring(i, 1);
                if (strCheckChar == "0"
                    || strCheckChar == "1"
                    || strCheckChar == "2"
                    || strCheckChar == "3"
                    || strCheckChar == "4"
                    || strCheckChar == "5"
                    || strCheckChar == "6"
                    || strCheckChar == "7"
                    || strCheckChar == "8"
                    || strCheckChar == "9"
                    || (strCheckChar == "-" && allowEqualNegative == VERTRUE && i == 0)
                    )
                {
                    strNumbers = strNumbers + strCheckChar;
                }
            }
            if (max > 0 || min < 0)////E0241
            {
                // Text that cannot be parsed is taken as 0 before clamping. This includes empty
                // text, a lone "-" and values beyond Int64. So with limits, empty input comes back
                // as "0" (or as min, if min is above 0). Without limits it comes back as "".
                longVal = 0;
                try
                {
                    longVal = Convert.ToInt64(strNumbers);
                }
                catch (Exception)
                {
                }
                if (longVal > max)
                {
                    longVal = max;
                }
                else if (longVal < min)
                {
                    longVal = min;
                }
                strNumbers = longVal.ToString(); ////E0118
            }
            return strNumbers;
        }

        /// <summary>
        /// With allowNegative the range is symmetric, −max to max; otherwise it is 0 to max. A max
        /// of 0 turns clamping off in both cases.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool VERTRUE = true;
            if (allowNegative == VERTRUE)
            {
                return GetIntFromString(@string, VERTRUE, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);////E0241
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
        /// Keeps digits, a minus sign in the first position when allowed, and only the first ',' or
        /// '.'. Later separators are dropped, so "1.234,5" becomes "1.2345". boolFoundDecimal is
        /// set after the check so that the first separator itself is kept. With max 0 the filtered
        /// text is returned as typed, with no parsing.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool VERTRUE = true;
            @string = @string.Trim(); string strBoolVal, strCompare = ""; double dblVal; short i; double dblCompare; bool boolFoundDecimal = false;
            for (i = 0; i < @string.Length; i++)
            {
                strBoolVal = @string.Substring(i, 1);
                if (strBoolVal == "0"
                    || strBoolVal == "1"
                    || strBoolVal == "2"
                    || strBoolVal == "3"
                    || strBoolVal == "4"
                    || strBoolVal == "5"
                    || strBoolVal == "6"
                    || strBoolVal == "7"
                    || strBoolVal == "8"
                    || strBoolVal == "9"
                    || (strBoolVal == "-" && allowNegative == VERTRUE && i == 0)
                    || ((strBoolVal == "," || strBoolVal == ".") && !boolFoundDecimal)
                    )
                {
                    strCompare = strCompare + strBoolVal;
                }
                if (strBoolVal == "," || strBoolVal == ".")
                {
                    boolFoundDecimal = true;
                }
            }
            if (max != 0)
            {
                double dblDecimalTest = 12.34; string strNumber = dblDecimalTest.ToString(); if (strNumber.Contains(",")) { strCompare = strCompare.Replace(".", ","); } else if (strNumber.Contains(".")) { strCompare = strCompare.Replace(",", "."); }////E0176
                dblVal = 0;
                try { dblVal = Convert.ToDouble(strCompare); } catch (Exception) { }
                if (dblVal > max) { dblVal = max; }
                // Clamps to −max…max when negatives are allowed, otherwise to 0…max. The result is
                // formatted again with the current culture, so its separator follows the machine
                // settings.
                if (allowNegative == VERTRUE) { dblCompare = -max; if (dblVal < dblCompare) { dblVal = dblCompare; } } else if (!allowNegative && dblVal < 0) { dblVal = 0; }////E0176
                strCompare = dblVal.ToString();////E0118
            }
            return strCompare;
        }

        /// <summary>
        /// Short strings (under 12 characters) pass only if Convert.ToInt64 reads them as a value
        /// above zero. So "", "0", "-5" and text with letters fail. Longer strings are checked in
        /// 10-character chunks instead.
        /// </summary>
        private bool CheckIntString(string @string)
        {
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
                // For long strings, the chunk count is length/10 + 1. The string is padded with
                // zeros so the last chunk is always 10 characters long; a 25-character string is
                // read as chunks 0–9, 10–19 and 20–29. Any chunk that will not parse fails the
                // string. On this path an all-zero string passes.
                Int16 iLoops = Convert.ToInt16(@string.Length / 10 + 1); Int16 i;
                @string = @string + "000000000000000000000";//E0109
                for (i = 0; i < iLoops; i++)
                {
                    string strCompare = @string.Substring(i * 10, 10);
                    try
                    {
                        Convert.ToInt64(strCompare);
                    }
                    catch (Exception)
                    {
                        return false;//E0109 return false if any 10 values are nondigit 
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index (the
        /// item that followed the removed block). If that index is past the end, the last item is
        /// selected instead. The list then gets focus. The loop runs backward so removals do not
        /// shift the indices still to be visited. If nothing was selected, the lowest index stays
        /// at the last item, and that item gets selected.
        /// </summary>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)//E0002
        {
            bool VERTRUE = true;
            int intLowestSelectedIndex, intIndex;
            intLowestSelectedIndex = listView.Items.Count - 1;
            for (intIndex = listView.Items.Count - 1; intIndex > -1; intIndex--)
            {
                if (listView.Items[intIndex].Selected == VERTRUE)
                {
                    if (intIndex < intLowestSelectedIndex) { intLowestSelectedIndex = intIndex; }
                    listView.Items.RemoveAt(intIndex);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intLowestSelectedIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = VERTRUE;
                }
                else
                {
                    listView.Items[intLowestSelectedIndex].Selected = VERTRUE;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text of the form "Platform major.minor.revision.build" from
        /// Environment.OSVersion. Revision comes before build in this text. A friendly Windows name
        /// is added only for the version combinations tested below. Any platform other than the
        /// three Win32 values is labelled "WinCE".
        /// </summary>
        private string GetInformationOsVersion()//E0004
        {
            string strInfoOsVersion; short shoVersionMajor, shoVersionMinor, shoVersionBuild; int shoVersionRevision;
            OperatingSystem MyOSVersionClass = System.Environment.OSVersion; PlatformID pidPlatformName; pidPlatformName = MyOSVersionClass.Platform;
            if (pidPlatformName == PlatformID.Win32NT) { strInfoOsVersion = "Win32NT"; } else if (pidPlatformName == PlatformID.Win32S) { strInfoOsVersion = "Win32S"; } else if (pidPlatformName == PlatformID.Win32Windows) { strInfoOsVersion = "Win32Windows"; } else { strInfoOsVersion = "WinCE"; }
            // The revision comes from the OS version and is kept as int.
            System.Version VerifyOSVersion = MyOSVersionClass.Version; if (VerifyOSVersion != null) { shoVersionBuild = (short)VerifyOSVersion.Build; shoVersionMajor = (short)VerifyOSVersion.Major; shoVersionMinor = (short)VerifyOSVersion.Minor; shoVersionRevision = VerifyOSVersion.Revision; strInfoOsVersion = strInfoOsVersion + " " + shoVersionMajor.ToString() + "." + shoVersionMinor.ToString() + "." + shoVersionRevision.ToString() + "." + shoVersionBuild.ToString();
                if (shoVersionMajor == 4)
                {//4:x
                    if (shoVersionMinor == 1) { strInfoOsVersion = strInfoOsVersion + " (WinNT)"; }
                    else if (shoVersionMinor == 10) { strInfoOsVersion = strInfoOsVersion + " (Windows 98)"; }
                    else if (shoVersionMinor == 90) { strInfoOsVersion = strInfoOsVersion + " (Windows Me)"; }
                }
                else if (shoVersionMajor == 5)
                {//5:x
                    if (shoVersionMinor == 0) { strInfoOsVersion = strInfoOsVersion + " (Windows 2000)"; }
                    else if (shoVersionMinor == 1) { if (shoVersionBuild == 2600) { strInfoOsVersion = strInfoOsVersion + " (Windows XP)"; } }//5:1
                    else if (shoVersionMinor == 2) { if (shoVersionBuild == 3790) { strInfoOsVersion = strInfoOsVersion + " (Windows XP 64-bit)"; } }//5:2
                }
                else if (shoVersionMajor == 6)
                {//6:x
                    if (shoVersionMinor == 0)
                    {//6:0
                        if (shoVersionBuild == 6000) { strInfoOsVersion = strInfoOsVersion + " (Vista / Win2008Server)"; }
                    }
                    else if (shoVersionMinor == 1)
                    {//6:1
                        if (shoVersionBuild >= 7600) { strInfoOsVersion = strInfoOsVersion + " (Windows 7 / Win2008Server R2)"; }
                    }
                    else if (shoVersionMinor == 2) { strInfoOsVersion = strInfoOsVersion + " (Windows 8 / Win2012Server)"; }//6:2
                    else if (shoVersionMinor == 3) { strInfoOsVersion = strInfoOsVersion + " (Windows 8.1 / Win2012Server R2)"; }//6:3
                }
                else if (shoVersionMajor == 10) { strInfoOsVersion = strInfoOsVersion + " (Windows 10)"; }//10:x
            }
            return strInfoOsVersion;
        }

        /// <summary>
        /// Returns the first IPv4-looking address of the local host, or "". If the host name cannot
        /// be read, the error is logged and "" is returned. GetHostEntry sits outside the try
        /// block, so its exceptions reach the caller.
        /// </summary>
        private string GetInformationIpAddress()//E0004
        {
            string strIpHost = ""; try { strIpHost = System.Net.Dns.GetHostName(); } catch (Exception ex) { DateTime dttLogDateTime = DateTime.Now; SaveErrorLogEntry(dttLogDateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message); return ""; }//E0052
            System.Net.IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(strIpHost); string strAddress, strWords, strIp; string[] Words, strIpAddress = new string[4]; short i;
            for (i = 0; i < ipHostEntry.AddressList.Length; i++)
            {
                strAddress = ipHostEntry.AddressList[i].ToString();
                if (strAddress == "127.0.0.1")//E0188 Ignores 127.0.0.1
                {
                    return "";//E0188 Ignores 127.0.0.1
                }
                strWords = strAddress.Replace(".", " ");
                // An address qualifies when it splits into four dot-separated parts, each at most
                // three characters long, that parse as Int16 below 1000. Parse errors are
                // swallowed and the next address is tried.
                if (CountWords(strWords) == 4)
                {
                    Words = GetWords(strWords);
                    if (Words[0].Length < 4 && Words[1].Length < 4 && Words[2].Length < 4 && Words[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(Words[0]) < 1000 && Convert.ToInt16(Words[1]) < 1000 && Convert.ToInt16(Words[2]) < 1000 && Convert.ToInt16(Words[3]) < 1000)
                            {
                                strIp = strAddress; return strIp;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Null gives "". Apostrophes become '´' and curly braces become parentheses, so the text
        /// can be placed inside SQL literals. The result is then cut to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null) { return ""; }//E0176
            text = text.Replace("'", "´");//E0046
            text = text.Replace("'", "´");//E0041
            text = text.Replace("{", "(");//E0041 Åpne store parantes { Not allowed in Microsoft SQL 2008 Server
            text = text.Replace("}", ")");//E0041 Lukke store parantes } Not allowed in Microsoft SQL 2008 Server
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }

        private string ProperSqlString(string text)
        {
            // 999999999 works as "no practical length limit".
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// discount is a percentage; 10 becomes a factor of 0.9. With billIntervallDays below 1,
        /// billIntervall counts months of a yearly price. For example, price 1200, amount 1, 10%
        /// and 3 months give 1×3×1200×0.9/12 = 270. Otherwise days are used over 366: 30 days gives
        /// 32400/366 = 88.52459, which is stored as 88.52.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double dblResult;
            if (billIntervallDays < 1)
                dblResult = amount * billIntervall * price * discount / 12;//E0236
            else
                dblResult = amount * billIntervallDays * price * discount / 366;//E0236
            return Convert.ToDouble(Convert.ToInt64(dblResult * 100)) / 100;
        }

        /// <summary>
        /// Example: a price of 100 with 25% VAT gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 with 25% VAT gives 100. The result is not rounded.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return (100 / (vat + 100)) * priceIncl;
        }

        /// <summary>
        /// Returns the VAT amount rounded to two decimals. Example: 99.99 at 25% is 2499.75 cents,
        /// which rounds to 2500 and comes back as 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            double Result = price * vat / 100 * 100;
            return Convert.ToDouble(Convert.ToInt64(Result)) / 100;
        }

        /// <summary>
        /// Line total after a percentage discount, rounded to two decimals. Example: 19.99 × 3 ×
        /// 0.95 = 56.9715, which becomes 56.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array holding the old elements followed by increase new slots set to "".
        /// The caller must use the returned array. increase is expected to be zero or more; with
        /// fewer slots the copy runs past the end and throws.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int j; string[] newArray; int length = oldArray.Length;
            newArray = new string[length + increase];
            for (j = 0; j < oldArray.Length; j++) { newArray[j] = oldArray[j]; }
            for (j = oldArray.Length; j < newArray.Length; j++) { newArray[j] = ""; }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for int, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)//E0203
        {
            int j; int[] newArray; int length = oldArray.Length;
            newArray = new int[length + increase];
            for (j = 0; j < oldArray.Length; j++) { newArray[j] = oldArray[j]; }
            for (j = oldArray.Length; j < newArray.Length; j++) { newArray[j] = 0; }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for Int16, with new slots set to 0.
        /// </summary>
        private Int16[] IncreaseInt16Array(Int16[] oldArray, int increase)//E0203
        {
            int j; Int16[] newArray; int length = oldArray.Length;
            newArray = new Int16[length + increase];
            for (j = 0; j < oldArray.Length; j++) { newArray[j] = oldArray[j]; }
            for (j = oldArray.Length; j < newArray.Length; j++) { newArray[j] = 0; }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for Int64, with new slots set to 0.
        /// </summary>
        private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)//E0212
        {
            int j; Int64[] newArray; int length = oldArray.Length;
            newArray = new Int64[length + increase];
            for (j = 0; j < oldArray.Length; j++) { newArray[j] = oldArray[j]; }
            for (j = oldArray.Length; j < newArray.Length; j++) { newArray[j] = 0; }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for bool, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)//E0203
        {
            int j; bool[] newArray; int length = oldArray.Length;
            newArray = new Boolean[length + increase];
            for (j = 0; j < oldArray.Length; j++) { newArray[j] = oldArray[j]; }
            for (j = oldArray.Length; j < newArray.Length; j++) { newArray[j] = false; }
            return newArray;
        }

        /// <summary>
        /// New slots get DateTime.Now, not a neutral value. Each slot reads the clock on its own,
        /// so their values can differ slightly.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)//E0203
        {
            int j; DateTime[] newArray; int length = oldArray.Length;
            newArray = new DateTime[length + increase];
            for (j = 0; j < oldArray.Length; j++) { newArray[j] = oldArray[j]; }
            for (j = oldArray.Length; j < newArray.Length; j++) { newArray[j] = DateTime.Now; }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for double, with new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)//E0203
        {
            int j; double[] newArray; int length = oldArray.Length;
            newArray = new double[length + increase];
            for (j = 0; j < oldArray.Length; j++) { newArray[j] = oldArray[j]; }
            for (j = oldArray.Length; j < newArray.Length; j++) { newArray[j] = 0; }
            return newArray;
        }

        /// <summary>
        /// For an agreement that has not been cancelled, returns a far-future end of 100 periods.
        /// For a cancelled one, returns the first whole period boundary on or after cancelDate plus
        /// cancelTime months, with at most 1000 periods. Example: with 12-month periods and notice
        /// running out 20 months after the start, 12 months is too early, so the end becomes 24
        /// months after the start. A length of 0 returns agreementStart.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)//E0227
        {
            if (!canceled) { return agreementStart.AddMonths(length * 100); }
            short i; DateTime dttEndDate, dttExpireDate;
            dttEndDate = agreementStart.AddMonths(length);
            dttExpireDate = cancelDate.AddMonths(cancelTime);
            for (i = 0; i < 999; i++)
            {
                if (dttExpireDate > dttEndDate)
                {
                    dttEndDate = agreementStart.AddMonths(length * (i + 2));
                }
            }
            return dttEndDate;//E0227
        }

        /// <summary>
        /// Shows the no-permission message in the selected language. The title comes from
        /// strStandard_Message, and no owner window is passed.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string strMessageText;
            if (selectedLanguage == "en")
            {
                strMessageText = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                strMessageText = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                strMessageText = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessageText = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                strMessageText = "Användaren saknar behörighet.";
            }
            System.Windows.Forms.MessageBox.Show(strMessageText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);////E0210
        }

        /// <summary>
        /// Makes readable words from an address. Text without a '.' comes back unchanged. Dots
        /// become spaces, and everything from the first '@' on is dropped. Only words longer than
        /// four characters with no ':', '/' or ',' are kept. For example, a mail address whose
        /// local part is "first.second" gives "first second". If nothing is left, the original text
        /// is returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)//E0215
        {
            string strOrignalAddress = address;
            if (!address.Contains(".")) { return address; }
            address = address.Replace(".", " ");
            for (short i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i); break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))////E0227
            {
                return strOrignalAddress;
            }
            string[] strWords = GetWords(address, " ");
            string strReturnAddress = "";
            for (short i = 0; i < strWords.Length; i++)
            {
                if (strWords[i].Length > 4 && !strWords[i].Contains(":") && !strWords[i].Contains("/") && !strWords[i].Contains(","))
                {
                    if (strReturnAddress != "")
                    {
                        strReturnAddress = strReturnAddress + " ";
                    }
                    strReturnAddress = strReturnAddress + strWords[i];
                }
            }
            if (strReturnAddress == "") { return strOrignalAddress; }
            return strReturnAddress;
        }

        /// <summary>
        /// Appends one log record to ErrorLog.bin in binDirectory. Each record is three
        /// length-prefixed BinaryWriter strings in this order: date, internal text, exception text.
        /// Any reader must read them back in the same order. It tries up to maxSaveAttempts times,
        /// waiting timeBetweenSaveLoad milliseconds after each failure. It returns true on the
        /// first success and false when all attempts fail, including when maxSaveAttempts is 0 or
        /// less.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null; BinaryWriter binaryWriter; int i = 0;
            while (i < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    binaryWriter = new BinaryWriter(fileStream); binaryWriter.Write(dateTime.ToString()); binaryWriter.Write(internalError); binaryWriter.Write(exceptionError); fileStream.Close(); return true;
                }
                catch (Exception) { try { fileStream.Close(); } catch (Exception) { } Thread.Sleep(timeBetweenSaveLoad); }
                i++;
            }
            try { fileStream.Close(); } catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Call together with ProcessStop; the wait cursor stays until ProcessStop resets it.
        /// </summary>
        public void ProcessStart()//E0238
        {
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()//E0238
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Finds the difference between the rounded price including VAT and the sum of the rounded
        /// VAT and the rounded price excluding VAT. Each value goes through ConvertToPrice; only
        /// the price including VAT passes true as the third argument. The ',' and '.' in its output
        /// are changed to the current culture's decimal separator, found by formatting 1.2, before
        /// parsing. A nonzero result is moved 0.00001 further from zero; zero stays zero.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool VERTRUE = true; string strDecimalException = ""; string strDecimalSupport = Convert.ToString(1.2);
            if (strDecimalSupport.Contains(",") == VERTRUE) { strDecimalException = ","; }
            if (strDecimalSupport.Contains(".") == VERTRUE) { strDecimalException = "."; }
            double dblRoundOffValue; 
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strDecimalException).Replace(".", strDecimalException));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strDecimalException).Replace(".", strDecimalException));
            dblRoundOffValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strDecimalException).Replace(".", strDecimalException)) - dblVat - dblPriceExcl;
            if (dblRoundOffValue > 0) { dblRoundOffValue = dblRoundOffValue + 0.00001; } else if (dblRoundOffValue < 0) { dblRoundOffValue = dblRoundOffValue - 0.00001; }

            return dblRoundOffValue;
        }

        //E0266 Accept only permitted ascii characters ("@" only for e-mail). For exchanging data with web.
        private bool CheckValidInternetCharacters(string @string, bool email)//E0047 (Any boolean value) //E0160 //E0166
        {
            bool VERTRUE = true;
            // Encoding.ASCII turns every character above 127 into '?'. The list below accepts '?',
            // so letters such as 'å' pass the check. Space, quotes, brackets, '(', ')', ',', ':',
            // ';', '<', '>', '\\' and control characters fail. An empty string returns true.
            byte[] asciiBytes = Encoding.ASCII.GetBytes(@string);//E0266 Convert all letters to ASCII
            int intLoops = asciiBytes.Length;
            for (int j = 0; j < intLoops; j++)
            {
                switch (asciiBytes[j])
                {
                    case 46://"."
                    case 45://"-"
                    case 42://"*"
                    case 43://"+"
                    case 47://"/"
                    case 61://"="
                    case 33://"!"
                    case 35://"#"
                    case 36://"$"
                    case 37://"%"
                    case 38://"&"
                    case 39://"'"
                    case 63://"?"
                    case 94://"^"
                    case 95://"_"
                    case 96://"`"
                    case 123://"{"
                    case 124://"|"
                    case 125://"}"
                    case 126://"~"
                    case 140://"Œ"
                    case 158://"ž"
                    case 159://"Ÿ"
                    case 142://"Ž"
                    case 156://"œ"
                        continue;
                    case 64://"@"
                        if (email == VERTRUE) { continue; } else { return false; }
                    default:
                        if (asciiBytes[j] > 47 && asciiBytes[j] < 58) { continue; }////"0-9"
                        if (asciiBytes[j] > 64 && asciiBytes[j] < 91) { continue; }////"A-Z"
                        if (asciiBytes[j] > 96 && asciiBytes[j] < 123) { continue; }////"a-z"
                        if (asciiBytes[j] > 191) { continue; }////"À-ÿ"
                        return false;
                }
            }
            return VERTRUE;
        }

        /// <summary>
        /// The one-argument form accepts '@'.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)//E0047
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Makes the step grow with the current value: below 20 the step is 1, below 200 it is 10,
        /// and so on up to 10000 below 200000. A value of 150 gets a step of 10. From 200000 up the
        /// Increment is left as it was; negative values get 1.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)//E0246
        {
            int intLimit1 = 20; int intIncrement1 = 1;
            int intLimit2 = 200; int intIncrement2 = 10;
            int intLimit3 = 2000; int intIncrement3 = 100;
            int intLimit4 = 20000; int intIncrement4 = 1000;
            int intLimit5 = 200000; int intIncrement5 = 10000;
            if (numericUpDown.Value < intLimit1) { numericUpDown.Increment = intIncrement1; }
            else if (numericUpDown.Value < intLimit2) { numericUpDown.Increment = intIncrement2; }
            else if (numericUpDown.Value < intLimit3) { numericUpDown.Increment = intIncrement3; }
            else if (numericUpDown.Value < intLimit4) { numericUpDown.Increment = intIncrement4; }
            else if (numericUpDown.Value < intLimit5) { numericUpDown.Increment = intIncrement5; }
        }

        /// <summary>
        /// Marks the label as edited by painting it with colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Only the drop-down calendar's title and text colors are changed to colorChangedText.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading '0' characters. "0012" becomes "12" and "000" becomes
        /// "". "-007" stays as it is, because its first character is '-'. The loop is bounded by
        /// the trimmed length, so it always ends.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            int i, intValuesLoop;
            @string = @string.Trim(); intValuesLoop = @string.Length;
            for (i = 0; i < intValuesLoop; i++)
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
