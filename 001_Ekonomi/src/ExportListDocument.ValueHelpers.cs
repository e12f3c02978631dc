/*
 * Helpers for the export-list form. They keep a form inside the desktop's working area and scale
 * its minimum size, compute a mod-11 check digit, filter text down to integer or decimal strings
 * with optional clamping, and do price and VAT arithmetic rounded to two decimals. They also grow
 * typed arrays, describe the OS and local IPv4 address, append entries to a binary error log with
 * retries, and provide small UI helpers. The methods share form-level state rather than passing it
 * around: selectedLanguage picks message texts, autoScaleRatioX/Y drive size scaling,
 * binDirectory, maxSaveAttempts and timeBetweenSaveLoad control logging, and colorChangedText
 * marks edited controls. Most methods stand alone; GetInformationIpAddress relies on
 * SaveErrorLogEntry, CountWords and GetWords, and GetRoundOffValue relies on ConvertToPrice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Management;
using System.Text;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Reflection.Emit;

namespace Ekonomi
{
    public partial class ExportListDocument : Form
    {
        // Check form values
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // blPrimaryScreen only holds true here; it is the value each screen's Primary flag is
            // compared against.
            bool blPrimaryScreen = true;
            int intWorkspaceWidth = 0;
            // The usable area is the summed width of every screen plus the primary screen's
            // working height. The 700 is kept only if no screen reports itself as primary.
            int intWorkspaceHeight = 700;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == blPrimaryScreen)
                {
                    intWorkspaceHeight = screen.WorkingArea.Height - 0;
                }
                // Widths are added up as if all monitors sat side by side. With two 1920-wide
                // working areas the limit becomes 3840.
                intWorkspaceWidth = intWorkspaceWidth + screen.WorkingArea.Width;
            }
            // The form counts as lost when its top-left corner is within 3 pixels of, or beyond,
            // the right or bottom limit.
            if (form.Location.X + 3 > intWorkspaceWidth || form.Location.Y + 3 > intWorkspaceHeight)
            {
                string internalText = "";
                if (selectedLanguage == "en")
                {
                    internalText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    internalText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    internalText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    internalText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    internalText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // Answering No returns at once, so none of the later moving, shrinking or scaling
                // happens.
                if (MessageBox.Show(this, internalText, GetMessageTitle(internalText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // Restoring puts the form near the top-left corner; the checks below can still
                // adjust it.
                form.Location = new Point(3, 3);
            }
            // If the right edge overflows, the form is slid left just enough, but never left of X
            // = 3. Example: limit 1920, width 800, X 1500 gives 2300 > 1920, so X becomes 1120.
            if (form.Width + form.Location.X > intWorkspaceWidth)
            {
                int intNewLocationX = intWorkspaceWidth - form.Width;
                if (intNewLocationX < 3)
                {
                    intNewLocationX = 3;
                }
                form.Location = new Point(intNewLocationX, form.Location.Y);
            }
            // The same correction vertically: a form whose bottom overflows is slid up, but not
            // above Y = 3.
            if (form.Height + form.Location.Y > intWorkspaceHeight)
            {
                int intNewLocationY = intWorkspaceHeight - form.Height;
                if (intNewLocationY < 3)
                {
                    intNewLocationY = 3;
                }
                form.Location = new Point(form.Location.X, intNewLocationY);
            }
            // VirtualScreen.Left can be negative when a monitor lies left of the primary one. Only
            // positions beyond the whole virtual desktop are reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // A form wider than the whole workspace is narrowed to the workspace minus 6, but
            // never below its own MinimumSize width.
            if (form.Width > intWorkspaceWidth)
            {
                int intWidth = intWorkspaceWidth - 6;
                if (intWidth < form.MinimumSize.Width)
                {
                    intWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(intWidth, form.Height));
            }
            // The same rule for height, using the primary screen's working height.
            if (form.Height > intWorkspaceHeight)
            {
                int intHeight = intWorkspaceHeight - 6;
                if (intHeight < form.MinimumSize.Height)
                {
                    intHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, intHeight));
            }
            // AutoScaleRatio (Does not work with Visual Studios, therefore it must be done manually
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // Scaling applies only when the form can be resized in at least one direction,
                // that is, when its minimum and maximum sizes differ.
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only a fraction of the extra scale is applied. Example: autoScaleRatioX 1.5
                    // and ratioX 0.25 give (0.5 × 0.25) + 1 = 1.125, so a minimum width of 800
                    // becomes 900.
                    double dblRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    double dblRatioY = (autoScaleRatioY - 1) * ratioY + 1;
                    int intMinimumWidth = form.MinimumSize.Width;
                    int intMinimumHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        intMinimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblRatioX);
                        // The scaled minimum is capped at MaximumSize only when that maximum is
                        // above 0; a 0 maximum means no limit in WinForms.
                        if (intMinimumWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                intMinimumWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intMinimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblRatioY);
                        if (intMinimumHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                intMinimumHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // Only MinimumSize changes here; the current Size is left to the form, which
                    // grows if it is now below the new minimum.
                    form.MinimumSize = new Size(intMinimumWidth, intMinimumHeight);
                }
            }
        }

        private void CheckFormValues(Form form)
        {
            // By default a quarter of the extra horizontal scale and half of the extra vertical
            // scale are applied.
            CheckFormValues(form, 0.25, 0.5);
        }

        // Get Mod11
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Remove all non-numbers
            multipliers = OnlyKeepNumbersInString(multipliers);
            // After stripping, both the number and the weights contain only digits, so each
            // Substring below converts to a single digit.
            number = OnlyKeepNumbersInString(number);
            // Check that the variables are valid
            if (string.IsNullOrEmpty(number) == true)
            {
                // Input with no digits at all yields an empty string rather than a check digit.
                return "";
            }
            // Expand the multipliers, if it is too short
            if (multipliers.Length > 0)
            {
                // The multiplier string is doubled until it is at least as long as the number,
                // because the weights are read by index below.
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            // Get all numbers
            int[] intNumbers = new int[number.Length];
            for (int intX = 0; intX < intNumbers.Length; intX++)
            {
                intNumbers[intX] = 0;
            }
            for (short sintX = 0; sintX < number.Length; sintX++)
            {
                // Digits are stored reversed, so index 0 holds the rightmost digit and every
                // weight starts from the right.
                intNumbers[sintX] = Convert.ToInt32(number.Substring(number.Length - sintX - 1, 1));
            }
            // Calculate
            short sintDigit = 2;
            int intValue = 0;
            // With no weights given, the classic cycle 2, 3, 4, 5, 6, 7, 2, … is applied from the
            // rightmost digit leftwards.
            if (multipliers == "")
            {
                for (short sintX = 0; sintX < intNumbers.Length; sintX = (short)(sintX + 1))
                {
                    intValue = intValue + intNumbers[sintX] * sintDigit;
                    sintDigit = (short)(sintDigit + 1);
                    if (sintDigit > 7)
                    {
                        sintDigit = 2;
                    }
                }
            }
            else
            {
                for (short sintX = 0; sintX < intNumbers.Length; sintX = (short)(sintX + 1))
                {
                    // A given weight string is read left to right against the digits read right to
                    // left, so its first weight belongs to the last digit.
                    intValue = Convert.ToInt32(multipliers.Substring(sintX, 1)) * intNumbers[sintX] + intValue;
                }
            }
            // Get the result
            double dblValue = Convert.ToDouble(intValue) / 11;
            double dblValue2 = dblValue - Convert.ToDouble(intValue / 11);
            // A remainder of zero gives check digit "0" instead of 11.
            if (dblValue2 < 0.001 && dblValue2 > -0.001)
            {
                return "0";
            }
            // The check digit is 11 minus the remainder. Example: "123" with default weights gives
            // 3×2 + 2×3 + 1×4 = 16, remainder 5, so the digit is 6.
            dblValue2 = 11 - dblValue2 * 11;
            // Convert.ToInt16 rounds, absorbing floating-point error from the fraction. A
            // remainder of 1 gives 10, which is returned as charX.
            if (Convert.ToInt16(dblValue2) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(dblValue2) + "";
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        // Get Integer/Double from string
        private string GetIntFromString(string @string, bool allowNegative)
        {
            // Calls the three-argument overload with max 0, which leads to a range with no
            // clamping, so only the filtered digits are returned.
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string)
        {
            // Digits only, no sign, no clamping.
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Only digits survive, plus a leading '-' when allowNegative is set or min is negative.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // blPrimaryScreen is used only as the constant true in the comparison below.
            bool blPrimaryScreen = true;
            @string = @string.Trim();
            string strNewString = "";
            string strChar;
            bool allowNeaativeTemp;
            // A minus sign is accepted when negatives are requested or when the lower bound is
            // itself negative.
            if (min < 0 || allowNegative)
            {
                allowNeaativeTemp = true;
            }
            else
            {
                allowNeaativeTemp = false;
            }
            for (short sintX = 0; sintX < @string.Length; sintX = (short)(sintX + 1))
            {
                strChar = @string.Substring(sintX, 1);
                // A '-' survives only as the very first character of the trimmed input. All other
                // non-digits are dropped, so "a1-2b3" becomes "123".
                if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || (strChar == "-" && allowNeaativeTemp == blPrimaryScreen && sintX == 0))
                {
                    strNewString = strNewString + strChar;
                }
            }
            // Clamping only happens when a positive max or a negative min is given; otherwise the
            // filtered text is returned as is, which may be empty.
            if (max > 0 || min < 0)
            {
                long lngTemp = 0;
                try
                {
                    // Text that cannot be parsed (empty, a lone "-", or too large for Int64)
                    // leaves lngTemp at 0 before the bounds are applied.
                    lngTemp = Convert.ToInt64(strNewString);
                }
                catch (Exception e)
                {
                }
                // Example: max 100, min 0 and input "abc250" filter to "250", which is then
                // clamped to "100".
                if (lngTemp > max)
                {
                    lngTemp = max;
                }
                else if (lngTemp < min)
                {
                    lngTemp = min;
                }
                strNewString = lngTemp.ToString();
            }
            return strNewString;
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool blPrimaryScreen = true;
            // A negative allowance makes the range symmetric, [-max, max]. Example: max 50 and
            // "-80" return "-50".
            if (allowNegative == blPrimaryScreen)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                // Without negatives the lower bound is 0, so with max 0 no clamping occurs in the
                // four-argument overload.
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            // A max of 0 skips parsing and clamping, so the filtered string keeps whichever
            // separator the user typed.
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool blPrimaryScreen = true;
            @string = @string.Trim();
            string strChar;
            string strNewString = "";
            double dblTemp;
            short sintX;
            string stringTemp;
            double dblTemp2;
            // Only the first ',' or '.' is kept and later ones are dropped, so "1.234,5" becomes
            // "1.2345".
            bool blComma = false;
            for (sintX = 0; sintX < @string.Length; sintX = (short)(sintX + 1))
            {
                strChar = @string.Substring(sintX, 1);
                if (strChar == "0" || strChar == "1" || strChar == "2" || strChar == "3" || strChar == "4" || strChar == "5" || strChar == "6" || strChar == "7" || strChar == "8" || strChar == "9" || (strChar == "-" && allowNegative == blPrimaryScreen && sintX == 0))
                {
                    strNewString = strNewString + strChar;
                }
                else if ((strChar == "," || strChar == ".") && blComma == false)
                {
                    strNewString = strNewString + strChar;
                    blComma = true;
                }
            }
            // Set
            if (max != 0)
            {
                double douTemp = 12.34;
                stringTemp = douTemp.ToString();
                if (stringTemp.Contains(",") == true)
                {
                    strNewString = strNewString.Replace(".", ",");
                }
                else if (stringTemp.Contains(".") == true)
                {
                    strNewString = strNewString.Replace(",", ".");
                }
                dblTemp = 0;
                try
                {
                    // Unparseable text, such as an empty string or a lone separator, leaves
                    // dblTemp at 0.
                    dblTemp = Convert.ToDouble(strNewString);
                }
                catch (Exception e)
                {
                }
                if (dblTemp > max)
                {
                    dblTemp = max;
                }
                // With negatives allowed, the lower bound is -max. Otherwise a negative result is
                // raised to 0.
                if (allowNegative == blPrimaryScreen)
                {
                    dblTemp2 = -max;
                    if (dblTemp < dblTemp2)
                    {
                        dblTemp = dblTemp2;
                    }
                }
                else if (allowNegative == false && dblTemp < 0)
                {
                    dblTemp = 0;
                }
                // The clamped value is returned in current-culture formatting, so its separator
                // may differ from the input.
                strNewString = dblTemp.ToString();
            }
            return strNewString;
        }

        // Check Int64 sting
        private bool CheckIntString(string @string)
        {
            byte bytTemp;
            short sintX;
            string strTemp;
            // Strings shorter than 12 characters are accepted only if they parse as Int64 and the
            // value is greater than 0. "0", "-5" and "abc" return false.
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    {
                        bytTemp = 1;
                    }
                    else
                    {
                        bytTemp = 0;
                    }
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            else
            {
                // Longer strings are checked in 10-character chunks, and each chunk must parse as
                // Int64. Example: length 25 gives 3 chunks, covering characters 0–9, 10–19 and
                // 20–29.
                short sintMax = (short)(@string.Length / 10 + 1);
                // The 21 zeros are padding so the last chunk's Substring never runs past the end;
                // any chunk made up of padding parses as 0.
                @string = @string + "000000000000000000000";
                for (sintX = 0; sintX < sintMax; sintX = (short)(sintX + 1))
                {
                    strTemp = @string.Substring(sintX * 10, 10);
                    try
                    {
                        Convert.ToInt64(strTemp);
                    }
                    catch (Exception e)
                    {
                        return false;
                    }
                }
                // For long strings only parseability is tested. Unlike the short path, a string of
                // zeros still returns true.
                return true;
            }
            if (bytTemp == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        // Remove selected items from listview when pressing "Delete"
        private void RemoveSelectedItems(ListView listView)
        {
            bool blPrimaryScreen = true;
            // intTemp ends up holding the lowest removed index; it starts at the last index.
            int intX = listView.Items.Count - 1;
            int intTemp = listView.Items.Count - 1;
            // Items are visited from the end, so removing one does not shift the indexes of items
            // not yet visited.
            for (intX = listView.Items.Count - 1; intX > -1; intX = intX - 1)
            {
                if (listView.Items[intX].Selected == blPrimaryScreen)
                {
                    if (intX >= intTemp)
                    {
                        intTemp = intTemp;
                    }
                    else
                    {
                        intTemp = intX;
                    }
                    listView.Items.RemoveAt(intX);
                }
            }
            // The item now at the lowest removed index, which is the one that followed the first
            // deleted item, is selected. If that index is past the end, the last item is selected.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intTemp)
                {
                    // Example: 5 items with indexes 1 and 3 selected leave 3 items, and the item
                    // at index 1 (originally index 2) is selected. If nothing was selected, the
                    // last item becomes selected.
                    listView.Items[listView.Items.Count - 1].Selected = blPrimaryScreen;
                }
                else
                {
                    listView.Items[intTemp].Selected = blPrimaryScreen;
                }
                // The list view gets focus so that Delete can be pressed again at once.
                listView.Select();
            }
        }

        // GetInformationOsVersion
        private string GetInformationOsVersion()
        {
            string osInfo;
            short minor;
            int revision;
            string[] revisionString;
            short major;
            short build;
            Version OSVersion;
            PlatformID operatingSystem;
            OperatingSystem osInfo2 = System.Environment.OSVersion;
            operatingSystem = osInfo2.Platform;
            // Any platform other than the three Win32 values, including Unix, is labelled "WinCE".
            if (operatingSystem == PlatformID.Win32NT)
            {
                osInfo = "Win32NT";
            }
            else if (operatingSystem == PlatformID.Win32S)
            {
                osInfo = "Win32S";
            }
            else if (operatingSystem == PlatformID.Win32Windows)
            {
                osInfo = "Win32Windows";
            }
            else
            {
                osInfo = "WinCE";
            }
            OSVersion = osInfo2.Version;
            if (OSVersion != null)
            {
                // Version parts are narrowed to short before being formatted.
                build = (short)OSVersion.Build;
                major = (short)OSVersion.Major;
                minor = (short)OSVersion.Minor;
                // The revision comes from the OS version and is kept as int.
                revision = OSVersion.Revision;
                // The text is "platform major.minor.revision.build", with revision placed before
                // build. Example: 10.0, revision 0, build 19045 gives "Win32NT 10.0.0.19045".
                revisionString = new string[] { osInfo, " ", major + "", ".", minor + "", ".", revision + "", ".", build + "" };
                osInfo = string.Concat(revisionString);
                // A friendly name is appended only for the listed major/minor (and sometimes
                // build) combinations; any other version keeps just the numeric text.
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        osInfo = osInfo + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        osInfo = osInfo + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        osInfo = osInfo + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        osInfo = osInfo + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            osInfo = osInfo + " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            osInfo = osInfo + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            osInfo = osInfo + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            osInfo = osInfo + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        osInfo = osInfo + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        osInfo = osInfo + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    osInfo = osInfo + " (Windows 10)";
                }
            }
            return osInfo;
        }

        // GetInformationIpAddress
        private string GetInformationIpAddress()
        {
            string[] ipTemp;
            short intX;
            string strIPAddress;
            string strIPAddress2;
            IPHostEntry localMachine;
            string hostName = "";
            string lanIPAddress;
            DateTime dateTime;
            try
            {
                // A failure to get the host name is written to the error log and yields an empty
                // result.
                hostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }
            localMachine = Dns.GetHostEntry(hostName);
            for (intX = 0; intX < localMachine.AddressList.Length; intX = (short)(intX + 1))
            {
                strIPAddress = localMachine.AddressList[intX].ToString();
                // Meeting the loopback address stops the search and returns empty, even if later
                // entries might qualify.
                if (strIPAddress == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so CountWords can count octets. IPv6 addresses contain no
                // dots and so fail the four-word test.
                strIPAddress2 = strIPAddress.Replace(".", " ");
                if (CountWords(strIPAddress2) == 4)
                {
                    ipTemp = new string[4];
                    ipTemp = GetWords(strIPAddress2);
                    // An address qualifies when it has exactly four parts of at most three
                    // characters, each of which parses as a short below 1000. The first such
                    // address is returned.
                    if (ipTemp[0].Length < 4 && ipTemp[1].Length < 4 && ipTemp[2].Length < 4 && ipTemp[3].Length < 4)
                    {
                        try
                        {
                            // A part that is not numeric throws; the exception is swallowed and
                            // the next address is tried.
                            if (Convert.ToInt16(ipTemp[0]) < 1000 && Convert.ToInt16(ipTemp[1]) < 1000 && Convert.ToInt16(ipTemp[2]) < 1000 && Convert.ToInt16(ipTemp[3]) < 1000)
                            {
                                lanIPAddress = strIPAddress;
                                return lanIPAddress;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            return "";
        }

        // Proper sql string
        private string ProperSqlString(string text, int maxLength)
        {
            // null is returned as an empty string, so callers never get null back.
            if (text == null)
            {
                return "";
            }
            // Single quotes are replaced with an acute accent and braces with parentheses before
            // the result is placed into SQL text.
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            // Truncation happens after replacement; each substitution is one character for one, so
            // the length is unchanged by it.
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }

        private string ProperSqlString(string text)
        {
            // The very large limit means no truncation in practice.
            return ProperSqlString(text, 999999999);
        }

        // Calculate
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double dblTemp;
            // The discount percentage becomes a factor; 10 gives 0.9.
            discount = (100 - discount) / 100;
            // A day count below 1 means the interval is in months and the yearly price is split
            // over 12. Otherwise it is in days and split over 366.
            if (billIntervallDays < 1)
            {
                // Example: price 1200, amount 2, discount 10 and a 3-month interval give 2 × 3 ×
                // 1200 × 0.9 / 12 = 540.
                dblTemp = amount * billIntervall * price * discount / 12;
            }
            else
            {
                dblTemp = amount * billIntervallDays * price * discount / 366;
            }
            // Convert.ToInt64 rounds to the nearest whole cent (midpoints to even), and dividing
            // by 100 leaves two decimals.
            return Convert.ToDouble(Convert.ToInt64(dblTemp * 100)) / 100;
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Adds the VAT percentage. Example: 100 at 25 gives 125.
            return ((vat + 100) * price / 100);
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // The inverse of CalculatePriceInclVat: 125 at 25 gives 100. This result is not
            // rounded.
            return (100 / (vat + 100) * priceIncl);
        }

        private double CalculateVat(double price, double vat)
        {
            // VAT amount rounded to cents. Example: 99.99 at 25 gives 24.9975, which becomes
            // 2499.75 cents, rounded to 2500, so 25.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Line total after the discount percentage, rounded to cents the same way.
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        // Increase array
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intX;
            int intOldPosition = oldArray.Length;
            // The new array is longer by increase. Old values are copied, so increase must be 0 or
            // more for the copy loop to stay in bounds.
            string[] newArray = new string[intOldPosition + increase];
            for (intX = 0; intX < oldArray.Length; intX++)
            {
                newArray[intX] = oldArray[intX];
            }
            for (intX = oldArray.Length; intX < newArray.Length; intX = intX + 1)
            {
                // New string slots get "" rather than null, so callers can use them without null
                // checks.
                newArray[intX] = "";
            }
            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intX;
            int intOldPosition = oldArray.Length;
            int[] newArray = new int[intOldPosition + increase];
            for (intX = 0; intX < oldArray.Length; intX++)
            {
                newArray[intX] = oldArray[intX];
            }
            for (intX = oldArray.Length; intX < newArray.Length; intX = intX + 1)
            {
                // Fills new slots with zero explicitly; a new int array already starts at 0.
                newArray[intX] = 0;
            }
            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intX;
            int intOldPosition = oldArray.Length;
            short[] newArray = new short[intOldPosition + increase];
            for (intX = 0; intX < oldArray.Length; intX++)
            {
                newArray[intX] = oldArray[intX];
            }
            for (intX = oldArray.Length; intX < newArray.Length; intX = intX + 1)
            {
                // Fills new slots with zero explicitly; a new short array already starts at 0.
                newArray[intX] = 0;
            }
            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intX;
            int intOldPosition = oldArray.Length;
            long[] newArray = new long[intOldPosition + increase];
            for (intX = 0; intX < oldArray.Length; intX++)
            {
                newArray[intX] = oldArray[intX];
            }
            for (intX = oldArray.Length; intX < newArray.Length; intX = intX + 1)
            {
                // Fills new slots with zero explicitly; a new long array already starts at 0.
                newArray[intX] = 0;
            }
            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int intX;
            int intOldPosition = oldArray.Length;
            bool[] newArray = new bool[intOldPosition + increase];
            for (intX = 0; intX < oldArray.Length; intX++)
            {
                newArray[intX] = oldArray[intX];
            }
            for (intX = oldArray.Length; intX < newArray.Length; intX = intX + 1)
            {
                // Fills new slots with false explicitly; a new bool array already starts at false.
                newArray[intX] = false;
            }
            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intX;
            int intOldPosition = oldArray.Length;
            DateTime[] newArray = new DateTime[intOldPosition + increase];
            for (intX = 0; intX < oldArray.Length; intX++)
            {
                newArray[intX] = oldArray[intX];
            }
            for (intX = oldArray.Length; intX < newArray.Length; intX = intX + 1)
            {
                // Each new slot gets the current time, read separately per slot, rather than
                // DateTime's default value.
                DateTime dateTemp = DateTime.Now;
                newArray[intX] = dateTemp;
            }
            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intX;
            int intOldPosition = oldArray.Length;
            double[] newArray = new double[intOldPosition + increase];
            for (intX = 0; intX < oldArray.Length; intX++)
            {
                newArray[intX] = oldArray[intX];
            }
            for (intX = oldArray.Length; intX < newArray.Length; intX = intX + 1)
            {
                // Fills new slots with zero explicitly; a new double array already starts at 0.
                newArray[intX] = 0;
            }
            return newArray;
        }

        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            short sintX;
            if (canceled == false)
            {
                // An agreement that is not cancelled gets an end 100 periods after the start.
                return agreementStart.AddMonths(length * 100);
            }
            else
            {
                // endDate starts as the end of the first period, and cancelDateTime is the cancel
                // date plus the notice time in months.
                DateTime endDate = agreementStart.AddMonths(length);
                DateTime cancelDateTime = cancelDate.AddMonths(cancelTime);
                // Each pass where the notice date is still after endDate moves endDate to the end
                // of the next period (start + length × (pass + 2)). Once it reaches or passes the
                // notice date, later passes change nothing.
                for (sintX = 0; sintX < 999; sintX = (short)(sintX + 1))
                {
                    if (cancelDateTime > endDate)
                    {
                        // Example: length 12 with the notice date falling 17 months after the
                        // start. The first end (month 12) is earlier, so pass 0 moves it to month
                        // 24, and it stays there.
                        endDate = agreementStart.AddMonths(length * (sintX + 2));
                    }
                }
                return endDate;
            }
        }

        // NoUserAccessMessage
        private void NoUserAccessMessage()
        {
            string messageBoxText;
            // The text follows selectedLanguage; any code other than the four checked uses the
            // final branch.
            if (selectedLanguage == "en")
            {
                messageBoxText = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                messageBoxText = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                messageBoxText = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                messageBoxText = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                messageBoxText = "Användaren saknar behörighet.";
            }
            // The caption comes from the shared strStandard_Message field, and the box is shown
            // without an owner window.
            var caption = strStandard_Message;
            var buttons = MessageBoxButtons.OK;
            var icon = MessageBoxIcon.Asterisk;
            MessageBox.Show(messageBoxText, caption, buttons, icon);
        }

        // Get string from internet address
        private string GetStringFromInternetAddress(string address)
        {
            string temp = address;
            // Text without a dot is returned unchanged.
            if (address.Contains(".") == false)
            {
                return address;
            }
            // Dots become word separators, and everything from the first '@' onward is cut away.
            address = address.Replace(".", " ");
            for (short sintX = 0; sintX < address.Length; sintX = (short)(sintX + 1))
            {
                if (address.Substring(sintX, 1) == "@")
                {
                    address = address.Substring(0, sintX);
                    break;
                }
            }
            // If nothing remains before the '@', the original text is returned.
            if (string.IsNullOrEmpty(address.Trim()) == true)
            {
                return temp;
            }
            string[] ipTemp = GetWords(address, " ");
            string ipTemp2 = "";
            for (short sintX = 0; sintX < ipTemp.Length; sintX = (short)(sintX + 1))
            {
                // Only parts longer than four characters that contain no ':', '/' or ',' are kept.
                // Example: "abc.defgh.ij" keeps only "defgh".
                if (ipTemp[sintX].Length > 4 && ipTemp[sintX].Contains(":") == false && ipTemp[sintX].Contains("/") == false && ipTemp[sintX].Contains(",") == false)
                {
                    if (ipTemp2 != "")
                    {
                        ipTemp2 = ipTemp2 + " ";
                    }
                    ipTemp2 = ipTemp2 + ipTemp[sintX];
                }
            }
            // If no part qualifies, the original text is returned rather than an empty string.
            if (ipTemp2 == "")
            {
                return temp;
            }
            return ipTemp2;
        }

        // Log all errors
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            bool fileSaved = false;
            bool blPrimaryScreen = true;
            FileStream fileStream = null;
            BinaryWriter hndOutput;
            short sintX = 0;
            // Up to maxSaveAttempts attempts are made. If that setting is 0 or less, nothing is
            // written and false is returned.
            while (sintX < maxSaveAttempts)
            {
                try
                {
                    // Each call appends one entry to ErrorLog.bin in binDirectory, and the file is
                    // created if missing.
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    hndOutput = new BinaryWriter(fileStream);
                    // BinaryWriter writes each string length-prefixed, so an entry is three
                    // strings: the timestamp text, the internal message and the exception message.
                    hndOutput.Write(dateTime.ToString());
                    hndOutput.Write(internalError);
                    hndOutput.Write(exceptionError);
                    fileStream.Close();
                    fileSaved = blPrimaryScreen;
                    // Returns true as soon as one attempt succeeds.
                    return fileSaved;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // On the first failure fileStream may still be null; the resulting
                        // exception is swallowed by the inner catch.
                        fileStream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    // Waits timeBetweenSaveLoad milliseconds before retrying, for example while
                    // another process holds the file.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                sintX = (short)(sintX + 1);
            }
            try
            {
                // Reached only when every attempt failed, so the result is false.
                fileStream.Close();
            }
            catch (Exception e)
            {
            }
            return fileSaved;
        }

        // Use a wait cursor during queries
        public void ProcessStart()
        {
            // Sets the wait cursor on this form only; ProcessStop must be called afterwards to
            // restore it.
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        // GetRoundOffValue
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool blPrimaryScreen = true;
            string decimalTemp = "";
            double intPriceTemp;
            string strTemp = Convert.ToString(1.2);
            if (strTemp.Contains(",") == blPrimaryScreen)
            {
                decimalTemp = ",";
            }
            if (strTemp.Contains(".") == blPrimaryScreen)
            {
                decimalTemp = ".";
            }
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalTemp).Replace(".", decimalTemp));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalTemp).Replace(".", decimalTemp));
            // The round-off is the formatted price including VAT (third argument true) minus the
            // formatted VAT and price excluding VAT.
            intPriceTemp = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalTemp).Replace(".", decimalTemp)) - dblVat - dblPriceExcl;
            // A nonzero round-off is moved 0.00001 further from zero; an exact zero is returned
            // unchanged.
            if (intPriceTemp > 0)
            {
                intPriceTemp = intPriceTemp + 0.00001;
            }
            else if (intPriceTemp < 0)
            {
                intPriceTemp = intPriceTemp - 0.00001;
            }
            return intPriceTemp;
        }

        // Check valid characters for data send over internet
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool blPrimaryScreen = true;
            // Encoding.ASCII turns every non-ASCII character into '?' (63), which is on the
            // allowed list.
            byte[] bytesOld = Encoding.ASCII.GetBytes(@string);
            for (int intX = 0; intX < bytesOld.Length; intX++)
            {
                byte bytTemp = bytesOld[intX];
                // Allowed are letters, digits, '.', '!', '#' to ''', '*', '+', '-', '/', '=', '?',
                // '^' to '`', '{' to '~', and '@' only when email is true. Space, quotes,
                // parentheses, ',', ':', ';', '<', '>' and brackets are rejected.
                if (bytTemp == 46 || (bytTemp > 64 && bytTemp < 91) || (bytTemp > 96 && bytTemp < 123) || (bytTemp > 47 && bytTemp < 58) || bytTemp == 33 ||
                    (bytTemp > 34 && bytTemp < 40) || bytTemp == 42 || bytTemp == 43 || bytTemp == 45 || bytTemp == 47 || bytTemp == 61 || bytTemp == 63 ||
                    ((bytTemp == 64 && email == blPrimaryScreen)) || (bytTemp > 93 && bytTemp < 97) || (bytTemp > 122 && bytTemp < 127) ||
                    bytTemp == 140 || bytTemp == 142 || bytTemp == 156 || bytTemp == 158 || bytTemp == 159 || bytTemp >= 192)
                {
                }
                else
                {
                    return false;
                }
            }
            // An empty string passes.
            return true;
        }

        private bool CheckValidInternetCharacters(string @string)
        {
            // The single-argument form allows '@'.
            return CheckValidInternetCharacters(@string, true);
        }

        // Numeric up-down, increment later sum is at correct level
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int intLevel_10 = 20;
            int intLevel_100 = 200;
            int intLevel_1000 = 2000;
            int intLevel_10000 = 20000;
            int intLevel_100000 = 200000;
            decimal decLevel_1 = 1;
            decimal decLevel_10 = 10;
            decimal decLevel_100 = 100;
            decimal decLevel_1000 = 1000;
            decimal decLevel_10000 = 10000;
            // The step grows with the value: below 20 the step is 1, below 200 it is 10, and so on
            // up to 10000 below 200000. Example: 150 gets step 10.
            if (numericUpDown.Value < intLevel_10)
            {
                numericUpDown.Increment = decLevel_1;
            }
            else if (numericUpDown.Value < intLevel_100)
            {
                numericUpDown.Increment = decLevel_10;
            }
            else if (numericUpDown.Value < intLevel_1000)
            {
                numericUpDown.Increment = decLevel_100;
            }
            else if (numericUpDown.Value < intLevel_10000)
            {
                numericUpDown.Increment = decLevel_1000;
            }
            else if (numericUpDown.Value < intLevel_100000)
            {
                // At 200000 or above the increment is left as it was.
                numericUpDown.Increment = decLevel_10000;
            }
        }

        // Validate label change
        private void ValidateLabelChange(System.Windows.Forms.Label label)
        {
            // Changed controls are marked by colouring them with the shared colorChangedText.
            label.ForeColor = colorChangedText;
        }

        // Validate DateTimePicker change
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Both calendar colours are set, because a DateTimePicker has no plain ForeColor for
            // its calendar.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        // Remove initial zero's
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int intX;
            int intZeroCount;
            intZeroCount = @string.Length;
            // The loop runs at most once per original character and stops at the first non-zero
            // character, so "0070" becomes "70" and "000" becomes "".
            for (intX = 0; intX < intZeroCount; intX = intX + 1)
            {
                if (@string.Length > 0)
                {
                    // Only leading '0' characters are removed; "-007" and " 07" (after trimming,
                    // "07" becomes "7") follow the same rule.
                    if (@string.Substring(0, 1) == "0")
                    {
                        @string = @string.Substring(1, @string.Length - 1);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return @string;
        }
    }
}
