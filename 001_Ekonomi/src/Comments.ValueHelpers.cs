/*
 * Shared helpers on the Comments form: keeping a window on the desktop and scaling its minimum
 * size, computing mod-11 check digits, filtering typed text into integer or decimal strings with
 * optional clamping, growing typed arrays, price, VAT and agreement arithmetic, and small UI,
 * system-information and logging utilities. Most methods are independent and return a new value
 * from their arguments, and the shorter overloads fill in defaults and forward to the fullest
 * signature. Shared state comes from fields of the form. selectedLanguage picks message text,
 * autoScaleRatioX and autoScaleRatioY drive minimum-size scaling, and binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad control the error log. colorChangedText marks edited
 * controls, and GetInformationIpAddress reports failures through SaveErrorLogEntry.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Comments : Form
	{
        /// <summary>
        /// Moves and resizes the given form so it stays within the screens, then grows its
        /// MinimumSize by a share of the auto-scale factor. Available width is the sum of every
        /// screen's working-area width, as if the screens sat side by side. Available height is the
        /// primary screen's working-area height, or 700 if no screen reports as primary. ratioX and
        /// ratioY are the fraction of the extra scale to apply: with autoScaleRatioX 1.5 and ratioX
        /// 0.25 the width factor is 1.125.
        /// </summary>
        void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool bolPrimaryScreen = true;

            int intScreenMaxWidth = 0;
            int intScreenMaxHeight = 700;
            foreach (Screen sc in Screen.AllScreens)
            {
                if (sc.Primary == bolPrimaryScreen)
                {
                    intScreenMaxHeight = sc.WorkingArea.Height;
                }
                intScreenMaxWidth = sc.WorkingArea.Width + intScreenMaxWidth;
            }
            // A form whose top-left corner is less than 3 pixels from, or beyond, the right or
            // bottom limit is treated as lost, and the user is asked before it is moved to (3,3).
            // Answering No returns at once, skipping every clamp and the scaling below.
            if (intScreenMaxWidth < form.Location.X + 3 || intScreenMaxHeight < form.Location.Y + 3)
            {
                string strMessage;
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
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // Right-edge clamp: with 1920 px in total and a 600 px form at X 1500, the form ends
            // at 2100, so X becomes 1320. X never goes below 3, even when the form is wider than
            // the screens.
            if (form.Location.X + form.Width > intScreenMaxWidth)
            {
                int intX = intScreenMaxWidth - form.Width;
                if (intX < 3)
                {
                    intX = 3;
                }
                form.Location = new Point(intX, form.Location.Y);
            }
            // Same clamp for the bottom edge against the primary screen's height, again with 3 as
            // the least Y.
            if (form.Location.Y + form.Height > intScreenMaxHeight)
            {
                int intY = intScreenMaxHeight - form.Height;
                if (intY < 3)
                {
                    intY = 3;
                }
                form.Location = new Point(form.Location.X, intY);
            }
            // Coordinates left of or above all screens are checked after the right and bottom
            // clamps, so the left and top edges win when both cannot fit.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // A form wider than all screens shrinks to the total width minus 6, but not below
            // MinimumSize.Width, so a large minimum wins over the screen limit.
            if (form.Width > intScreenMaxWidth)
            {
                int intWidth = intScreenMaxWidth - 6;
                if (intWidth < form.MinimumSize.Width)
                {
                    intWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(intWidth, form.Height);
            }
            // Height counterpart of the width shrink; MinimumSize.Height again takes precedence.
            if (form.Height > intScreenMaxHeight)
            {
                int intHeight = intScreenMaxHeight - 6;
                if (intHeight < form.MinimumSize.Height)
                {
                    intHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(form.Width, intHeight);
            }
            // Scaling runs only when either auto-scale ratio exceeds 1 and the form is not
            // fixed-size. A form whose minimum and maximum size match in both dimensions is left
            // alone.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (!(form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height))
                {
                    // Maps a global ratio r to 1 + (r - 1) × share, so only part of the extra
                    // scale is applied: r 2.0 with the default height share 0.50 gives 1.5.
                    double autoScaleRatioXForm = ((autoScaleRatioX - 1) * ratioX) + 1;
                    double autoScaleRatioYForm = ((autoScaleRatioY - 1) * ratioY) + 1;
                    // A dimension whose minimum equals its maximum keeps its minimum unscaled.
                    int intMaximumWidth = form.MinimumSize.Width;
                    int intMaximumHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        // Example: minimum width 400 × 1.125 = 450. The result is capped to
                        // MaximumSize.Width only when that is above 0, since 0 means no maximum in
                        // WinForms.
                        intMaximumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * autoScaleRatioXForm);
                        if (intMaximumWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                intMaximumWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intMaximumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * autoScaleRatioYForm);
                        if (intMaximumHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                intMaximumHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // Only MinimumSize is assigned here; MaximumSize is not changed.
                    form.MinimumSize = new Size(intMaximumWidth, intMaximumHeight);
                }
            }
        }
        /// <summary>
        /// Default shares: a quarter of the extra scale for width, half for height.
        /// </summary>
        void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.50);
        }
        /// <summary>
        /// Computes a modulus-11 check character for the digits in number. Non-digits are removed
        /// from both number and multipliers first, and an empty number yields "". Digits are
        /// weighted from the rightmost one: without multipliers the weights cycle 2,3,4,5,6,7,2,…,
        /// and with multipliers the first multiplier digit weights the rightmost number digit, the
        /// second the next, and so on. The check is 11 minus the weighted sum's remainder, "0" when
        /// the remainder is 0, and charX when it is 10.
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (String.IsNullOrEmpty(number))
            {
                return "";
            }
            else
            {
                int[] intNumber;
                double dblCheck;
                int intMod;
                short shtMultiplier;
                // Doubles the multiplier string until it covers every digit, so "27" with a
                // 5-digit number becomes "27272727" and the weights repeat.
                if (multipliers.Length > 0)
                {
                    for (int count = 0; multipliers.Length < number.Length; count++)
                    {
                        multipliers = multipliers + multipliers;
                    }
                }
                intNumber = new int[number.Length];
                for (int count = 0; count < intNumber.Length; count++)
                {
                    intNumber[count] = 0;
                }
                // intNumber[0] holds the last digit: "123" becomes {3, 2, 1}.
                for (short counter = 0; counter < number.Length; counter++)
                {
                    intNumber[counter] = Convert.ToInt32(number.Substring(number.Length - counter - 1, 1));
                }
                shtMultiplier = 2;
                intMod = 0;
                if (multipliers == "")
                {
                    // Example for "123": 3×2 + 2×3 + 1×4 = 16.
                    for (short counter = 0; counter < intNumber.Length; counter++)
                    {
                        intMod = intNumber[counter] * shtMultiplier + intMod;
                        shtMultiplier = (short)(shtMultiplier + 1); 
                        if(shtMultiplier > 7)
                        {
                            shtMultiplier = 2;
                        }
                    }
                }
                else
                {
                    for (short counter = 0; counter < intNumber.Length; counter++)
                    {
                        intMod = Convert.ToInt32(multipliers.Substring(counter, 1)) * intNumber[counter] + intMod;
                    }
                }
                // Fraction of intMod/11, which equals remainder/11; intMod / 11 is integer
                // division. For 16 that is 1.4545 − 1 = 0.4545, a remainder of 5.
                dblCheck = Convert.ToDouble(intMod) / 11.0;
                dblCheck = dblCheck - Convert.ToDouble(intMod / 11);
                // The tolerance treats a remainder of 0 as exact despite floating-point error.
                if (dblCheck < 0.001 && dblCheck > -0.001)
                {
                    return "0";
                }
                else
                {
                    // (1 − remainder/11) × 11 = 11 − remainder, so 16 gives 6. Convert.ToInt16
                    // rounds to the nearest integer, absorbing the small floating-point error.
                    dblCheck = (1 - dblCheck) * 11;
                    if (Convert.ToInt16(dblCheck) == 10)
                    {
                        // Remainder 1 gives 10, which has no single digit, so charX is returned
                        // instead.
                        return charX;
                    }
                    else
                    {
                        return Convert.ToInt16(dblCheck).ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Forwards with "X" as the check character for a result of 10.
        /// </summary>
        string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// Uses the cycling 2–7 weights and "X".
        /// </summary>
        string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// Max 0 disables clamping, so this only filters characters.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        /// <summary>
        /// Keeps digits only; a leading '-' is dropped.
        /// </summary>
        string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        /// <summary>
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min &lt; 0. The '-'
        /// counts only as the first character after trimming. Example: "12a3" gives "123", or
        /// "100" with max 100.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool bolNegative = true;
            string strNumber = "";
            long lngNumber = 0;
            short shtCount;
            string strIntString;
            bool bolNotNegativeAllowed;
            // Negatives are allowed either explicitly or implicitly when the lower bound itself is
            // negative.
            if(min < 0 || allowNegative)
            {
                bolNotNegativeAllowed = true;
            }
            else
            {
                bolNotNegativeAllowed = false;
            }
            // Trimming first lets a '-' after leading spaces still count as the first character.
            @string = @string.Trim();
            strIntString = "";
            for (shtCount = 0; shtCount < @string.Length; shtCount++)
            {
                strNumber = @string.Substring(shtCount, 1);
                // Example: "1-2" becomes "12".
                if (strNumber == "0" || strNumber == "1" || strNumber == "2" || strNumber == "3" || strNumber == "4" || strNumber == "5" || strNumber == "6" || strNumber == "7" || strNumber == "8" || strNumber == "9" || (strNumber == "-" && bolNotNegativeAllowed == bolNegative && shtCount == 0))
                {
                    strIntString = strIntString + strNumber;
                }
            }
            // Without a positive max or a negative min, the filtered text is returned as is, even
            // if empty or too long for a long.
            if(max > 0 || min < 0)
            {
                try
                {
                    // Empty text, a lone "-" or digits beyond the Int64 range throw and leave 0,
                    // which is then clamped like any other value.
                    lngNumber = Convert.ToInt64(strIntString);
                }
                catch (Exception)
                {
                }
                // Max is tested before min, and only one bound is applied. For example, "-75" with
                // bounds -50..50 gives "-50", and "abc" with max 50 gives "0".
                if (lngNumber > max)
                {
                    lngNumber = max;
                }
                else if (lngNumber < min)
                {
                    lngNumber = min;
                }
                strIntString = lngNumber.ToString();
            }
            return strIntString;
        }
        /// <summary>
        /// Builds the range for the four-argument overload: [-max, max] when negatives are allowed,
        /// else [0, max]. With max 0 both bounds are 0 and no clamping happens.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool bolNegative = true;
            if(allowNegative == bolNegative)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }
        /// <summary>
        /// Max 0 means no clamping, so the filtered text is returned with its separator as typed.
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        /// <summary>
        /// Filters without negatives or clamping.
        /// </summary>
        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a '-' only in the first position after trimming and only when
        /// allowNegative is set, and the first ',' or '.'. Later separators are dropped, so
        /// "1.234,5" becomes "1.2345". When max is non-zero, the text is parsed with the current
        /// culture and clamped, and the formatted number is returned instead.
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool bolNegative = true;
            bool bolComma = false;
            double dblNumber = 0;
            string strNumber = "";
            string strInput;
            @string = @string.Trim();
            for (short counter=0; counter < @string.Length; counter++)
            {
                strInput = @string.Substring(counter, 1);
                if (strInput == "0" || strInput == "1" || strInput == "2" || strInput == "3" || strInput == "4" || strInput == "5" || strInput == "6" || strInput == "7" || strInput == "8" || strInput == "9" || (strInput == "-" && allowNegative == bolNegative && counter == 0))
                {
                    strNumber = strNumber + strInput;
                    continue;
                }
                else if ((strInput == "," || strInput == ".") && bolComma == false)
                {
                    strNumber = strNumber + strInput;
                    bolComma = true;
                    continue;
                }
                continue;
            }
            if (max != 0)
            {
                double dblMax;
                // Formatting 12.34 reveals the current culture's decimal symbol, so the kept
                // separator is converted to it before parsing.
                string strDecimalPointSymbol = (12.34).ToString();
                if (strDecimalPointSymbol.Contains(","))
                {
                    strNumber = strNumber.Replace(".", ",");
                }
                else if (strDecimalPointSymbol.Contains("."))
                {
                    strNumber = strNumber.Replace(",", ".");
                }
                dblNumber = 0;
                try
                {
                    // Unparsable text such as "" or "-" leaves 0.
                    dblNumber = Convert.ToDouble(strNumber);
                }
                catch (Exception)
                {
                }
                // The upper bound is max; the lower bound is -max when negatives are allowed, else
                // 0. Example: "3.5" with max 2 gives "2".
                if (dblNumber > max)
                {
                    dblNumber = max;
                }
                if (allowNegative == bolNegative)
                {
                    dblMax = -max;
                    if (dblNumber < dblMax)
                    {
                        dblNumber = dblMax;
                    }
                }
                else if (allowNegative == false && dblNumber < 0)
                {
                    dblNumber = 0;
                }
                dblMax = dblNumber;
                // The result is formatted with the current culture, so its separator may differ
                // from the input's.
                strNumber = dblMax.ToString();
            }
            return strNumber;
        }
        /// <summary>
        /// Tests whether the text is numeric. Strings shorter than 12 characters must parse as an
        /// Int64 greater than 0, so "0", "-5" and "" give false. Longer strings are checked in
        /// 10-character chunks, each of which must parse on its own; the positive test does not
        /// apply to them.
        /// </summary>
        bool CheckIntString(string @string)
        {
            short shtMaxStrLength = 10;
            long lngTest = 0;
            bool bolReturn;
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    {
                        bolReturn = true;
                    }
                    else
                    {
                        bolReturn = false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                short shtSplit;
                string strPart;
                // Chunk count is length / 10 + 1: 25 characters give 3 chunks covering 30
                // characters.
                shtSplit = (short)(@string.Length / shtMaxStrLength + 1);
                // The zero padding guarantees the last chunk has 10 characters, so Substring never
                // runs past the end.
                @string = @string + "000000000000000000000";
                bolReturn = true;
                for (short shtCounter = 0; shtCounter < shtSplit; shtCounter++)
                {
                    strPart = @string.Substring(shtCounter * shtMaxStrLength, shtMaxStrLength);
                    try
                    {
                        lngTest = Convert.ToInt64(strPart);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            return bolReturn;
        }
        /// <summary>
        /// Removes every selected item, then selects one item so the list keeps a selection and
        /// focus. intSelectItem ends as the lowest removed index, or the last index when nothing
        /// was selected.
        /// </summary>
        void RemoveSelectedItems(ListView listView)
        {
            bool bolItem = true;
            int intLocation;
            int intSelectItem = listView.Items.Count - 1;
            // Walking from the end keeps the indices still to visit valid while items are removed.
            for (intLocation = listView.Items.Count - 1; intLocation > -1; intLocation--)
            {
                if (listView.Items[intLocation].Selected == bolItem)
                {
                    if (intLocation >= intSelectItem)
                    {
                        intSelectItem = intSelectItem;
                    }
                    else
                    {
                        intSelectItem = intLocation;
                    }
                    listView.Items.RemoveAt(intLocation);
                }
            }
            // After removing indices 1 and 3 of five items, the item formerly at 2 now sits at 1
            // and is selected. If the lowest removed index is past the new end, the last item is
            // chosen, and an emptied list gets no selection.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intSelectItem)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[intSelectItem].Selected = true;
                }
                listView.Select();
            }
        }
        /// <summary>
        /// Builds display text from Environment.OSVersion: the platform name, then major, minor,
        /// revision and build in that order, separated by dots. A product label is added for the
        /// listed combinations.
        /// </summary>
        string GetInformationOsVersion()
        {
            string strOSVersion;
            short shtOSMajorVersion;
            short shtOSMinorVersion;
            int shtOSRevision;
            short shtOSBuild;
            OperatingSystem OSInfo = Environment.OSVersion;
            switch (OSInfo.Platform)
            {
                case PlatformID.Win32NT:
                    strOSVersion = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    strOSVersion = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    strOSVersion = "Win32Windows";
                    break;
                // Every other PlatformID value is labelled "WinCE".
                default:
                    strOSVersion = "WinCE";
                    break;
            }
            if (OSInfo.Version != null)
            {
                shtOSBuild = (short)OSInfo.Version.Build;
                shtOSMajorVersion = (short)OSInfo.Version.Major;
                shtOSMinorVersion = (short)OSInfo.Version.Minor;
                shtOSRevision = OSInfo.Version.Revision;
                strOSVersion = strOSVersion + " " + shtOSMajorVersion + "." + shtOSMinorVersion + "." + shtOSRevision + "." + shtOSBuild;
                // Labels are appended only for the exact major/minor values tested below, in some
                // cases also checking build or revision; any other version gets the numbers alone.
                if (shtOSMajorVersion == 4)
                {
                    if (shtOSMinorVersion == 1)
                    {
                        strOSVersion = strOSVersion + " (WinNT)";
                    }
                    else if (shtOSMinorVersion == 10)
                    {
                        strOSVersion = strOSVersion + " (Windows 98)";
                    }
                    else if (shtOSMinorVersion == 90)
                    {
                        strOSVersion = strOSVersion + " (Windows Me)";
                    }
                }
                else if (shtOSMajorVersion == 5)
                {
                    if(shtOSMinorVersion == 0)
                    {
                        strOSVersion = strOSVersion + " (Windows 2000)";
                    }
                    else if (shtOSMinorVersion == 1)
                    {
                        if (shtOSBuild == 2600)
                        {
                            strOSVersion = strOSVersion + " (Windows XP)";
                        }
                    }
                    else if (shtOSMinorVersion == 2)
                    {
                        if (shtOSBuild == 3790)
                        {
                            strOSVersion = strOSVersion + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (shtOSMajorVersion == 6)
                {
                    if (shtOSMinorVersion == 0)
                    {
                        if (shtOSBuild == 6000)
                        {
                            strOSVersion = strOSVersion + " (Vista / Win2008Server)";
                        }
                    }
                    else if (shtOSMinorVersion == 1)
                    {
                        if (shtOSRevision > 7599)
                        {
                            strOSVersion = strOSVersion + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (shtOSMinorVersion == 2)
                    {
                        strOSVersion = strOSVersion + " (Windows 8 / Win2012Server)";
                    }
                    else if (shtOSMinorVersion == 3)
                    {
                        strOSVersion = strOSVersion + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (shtOSMajorVersion == 10)
                {
                    strOSVersion = strOSVersion + " (Windows 10)";
                }
            }
            return strOSVersion;
        }
        /// <summary>
        /// Returns the first IPv4-looking address of this host, or "" when none is found. A
        /// host-name failure is logged through SaveErrorLogEntry and gives "". GetHostEntry is
        /// outside any try, so its exceptions reach the caller.
        /// </summary>
        string GetInformationIpAddress()
        {
            string[] strParts;
            short shtReturnShortString;
            string strReturnString;
            string strHostName;
            string strIp4;
            System.Net.IPHostEntry ipHostEntry;
            string strComputerName = "";
            try
            {
                strComputerName = System.Net.Dns.GetHostName();
            }
            catch (Exception ex)
            {
                DateTime dteHere = DateTime.Now;
                SaveErrorLogEntry(dteHere, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }
            ipHostEntry = System.Net.Dns.GetHostEntry(strComputerName);
            for (shtReturnShortString = 0; shtReturnShortString < ipHostEntry.AddressList.Length; shtReturnShortString++)
            {
                strHostName = ipHostEntry.AddressList[shtReturnShortString].ToString();
                // Finding the loopback address ends the search with "", even if later entries
                // would qualify.
                if (strHostName == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so CountWords and GetWords can split the address into its
                // four parts.
                strIp4 = strHostName.Replace(".", " ");
                if (CountWords(strIp4) == 4)
                {
                    strParts = new string[4];
                    strParts = GetWords(strIp4);
                    // Each part must have at most 3 characters and parse as a short below 1000. A
                    // non-numeric part throws, is caught, and the next address is tried.
                    if (strParts[0].Length < 4 && strParts[1].Length < 4 && strParts[2].Length < 4 && strParts[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(strParts[0]) < 1000 && Convert.ToInt16(strParts[1]) < 1000 && Convert.ToInt16(strParts[2]) < 1000 && Convert.ToInt16(strParts[3]) < 1000)
                            {
                                return strHostName;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            strReturnString = "";
            return strReturnString;
        }
        /// <summary>
        /// Replaces quote characters with an acute accent and curly braces with parentheses, then
        /// cuts the text to maxLength characters. Null gives "".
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
        /// <summary>
        /// 999999999 effectively disables truncation.
        /// </summary>
        string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }
        /// <summary>
        /// Price for one billing period of an agreement. discount is a percentage turned into a
        /// factor, so 10 becomes 0.9. With billIntervallDays below 1 the period is billIntervall
        /// months of a yearly price: price 1200, amount 1, 3 months and no discount give 300.
        /// Otherwise the period is billIntervallDays days over a 366-day year.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double dblAmount;
            if (billIntervallDays < 1)
            {
                dblAmount = amount * billIntervall * price * discount / 12;
            }
            else
            {
                dblAmount = amount * billIntervallDays * price * discount / 366;
            }
            // Rounds to cents; Convert.ToInt64 rounds to the nearest integer, with halves going to
            // the even one.
            return Convert.ToDouble(Convert.ToInt64(dblAmount * 100)) / 100;
        }
        /// <summary>
        /// Adds VAT given as a percentage: 100 at 25 gives 125. No rounding.
        /// </summary>
        double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }
        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at 25 gives 100. No rounding.
        /// </summary>
        double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }
        /// <summary>
        /// VAT amount rounded to cents: 19.99 at 25 is 4.9975, returned as 5.00.
        /// </summary>
        double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }
        /// <summary>
        /// Line total after a percentage discount, rounded to cents: 19.99 × 3 at 10 gives 53.97.
        /// </summary>
        double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }
        /// <summary>
        /// Returns a copy of oldArray lengthened by increase, with new slots set to "" rather than
        /// null. increase must not be negative, because every old element is copied into the new
        /// array. The other Increase…Array methods follow the same pattern for their element types.
        /// </summary>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intCounter;
            int intLength = oldArray.Length;
            string[] newArray = new string[intLength + increase];
            for (intCounter = 0; intCounter < intLength; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }
            intLength = oldArray.Length;
            if (intLength < newArray.Length)
            {
                for (intCounter = intLength; intCounter < newArray.Length; intCounter++)
                {
                    newArray[intCounter] = "";
                }
            }
            return newArray;
        }
        /// <summary>
        /// New slots hold 0.
        /// </summary>
        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intCounter;
            int intLength = oldArray.Length;
            int[] newArray = new int[intLength + increase];
            for (intCounter = 0; intCounter < intLength; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }
            intLength = oldArray.Length;
            if (intLength < newArray.Length)
            {
                for (intCounter = intLength; intCounter < newArray.Length; intCounter++)
                {
                    newArray[intCounter] = 0;
                }
            }
            return newArray;
        }
        /// <summary>
        /// The length is still an int; only the elements are short. New slots hold 0.
        /// </summary>
        short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intCounter;
            int intLength = oldArray.Length;
            short[] newArray = new short[intLength + increase];
            for (intCounter = 0; intCounter < intLength; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }
            intLength = oldArray.Length;
            if (intLength < newArray.Length)
            {
                for (intCounter = intLength; intCounter < newArray.Length; intCounter++)
                {
                    newArray[intCounter] = 0;
                }
            }
            return newArray;
        }
        /// <summary>
        /// New slots hold 0.
        /// </summary>
        long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intCounter;
            int intLength = oldArray.Length;
            long[] newArray = new long[intLength + increase];
            for (intCounter = 0; intCounter < intLength; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }
            intLength = oldArray.Length;
            if (intLength < newArray.Length)
            {
                for (intCounter = intLength; intCounter < newArray.Length; intCounter++)
                {
                    newArray[intCounter] = 0;
                }
            }
            return newArray;
        }
        /// <summary>
        /// New slots hold false.
        /// </summary>
        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int intCounter;
            int intLength = oldArray.Length;
            bool[] newArray = new bool[intLength + increase];
            for (intCounter = 0; intCounter < intLength; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }
            intLength = oldArray.Length;
            if (intLength < newArray.Length)
            {
                for (intCounter = intLength; intCounter < newArray.Length; intCounter++)
                {
                    newArray[intCounter] = false;
                }
            }
            return newArray;
        }
        /// <summary>
        /// New slots get the current time, read once per slot, so they can differ by a few ticks.
        /// </summary>
        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intCounter;
            int intLength = oldArray.Length;
            DateTime[] newArray = new DateTime[intLength + increase];
            for (intCounter = 0; intCounter < intLength; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }
            intLength = oldArray.Length;
            if (intLength < newArray.Length)
            {
                for (intCounter = intLength; intCounter < newArray.Length; intCounter++)
                {
                    DateTime dtmNew = DateTime.Now;
                    newArray[intCounter] = dtmNew;
                }
            }
            return newArray;
        }
        /// <summary>
        /// New slots hold 0.
        /// </summary>
        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intCounter;
            int intLength = oldArray.Length;
            double[] newArray = new double[intLength + increase];
            for (intCounter = 0; intCounter < intLength; intCounter++)
            {
                newArray[intCounter] = oldArray[intCounter];
            }
            intLength = oldArray.Length;
            if (intLength < newArray.Length)
            {
                for (intCounter = intLength; intCounter < newArray.Length; intCounter++)
                {
                    newArray[intCounter] = 0;
                }
            }
            return newArray;
        }
        /// <summary>
        /// End date of an agreement that renews in periods of length months. An uncancelled
        /// agreement gets an end 100 periods ahead. For a cancelled one, the notice runs cancelTime
        /// months from cancelDate, and the end is the first period boundary not before it, up to
        /// 1000 periods.
        /// </summary>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }
            short shtCount;
            DateTime dteAgreementEnd = agreementStart.AddMonths(length);
            DateTime dteAgreementCancel = cancelDate.AddMonths(cancelTime);
            // Once the end reaches the notice date, the condition stays false and later iterations
            // change nothing. Example: start 1 Jan, length 12, cancelled 1 Mar of the next year
            // with 3 months' notice. The notice ends 1 Jun, 12 months falls short, so the end
            // becomes start + 24 months.
            for (shtCount = 0; shtCount < 999; shtCount++)
            {
                if (dteAgreementCancel > dteAgreementEnd)
                {
                    dteAgreementEnd = agreementStart.AddMonths(length * (shtCount + 2));
                }
            }
            return dteAgreementEnd;
        }
        /// <summary>
        /// Shows the no-permission message in the language chosen by selectedLanguage. A code other
        /// than the four tested falls through to the final text.
        /// </summary>
        void NoUserAccessMessage()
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
        /// <summary>
        /// Derives a readable name from a web or e-mail address. Dots become spaces, everything
        /// from the first '@' is dropped, and the words longer than 4 characters without ':', '/'
        /// or ',' are joined with spaces. Text without a dot, or text that leaves nothing, is
        /// returned unchanged.
        /// </summary>
        string GetStringFromInternetAddress(string address)
        {
            short shtCounter;
            string strReturn;
            string[] strParts;
            string strOriginal = address;
            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
            for (shtCounter = 0; shtCounter < address.Length; shtCounter++)
            {
                if (address.Substring(shtCounter, 1) == "@")
                {
                    address = address.Substring(0, shtCounter);
                    break;
                }
            }
            if (String.IsNullOrEmpty(address.Trim()))
            {
                return strOriginal;
            }
            strParts = GetWords(address, " ");
            strReturn = "";
            for (shtCounter = 0; shtCounter < strParts.Length; shtCounter++)
            {
                if (strParts[shtCounter].Length > 4 && !strParts[shtCounter].Contains(":") && !strParts[shtCounter].Contains("/") && !strParts[shtCounter].Contains(","))
                {
                    if (strReturn != "")
                    {
                        strReturn = strReturn + " ";
                    }
                    strReturn = strReturn + strParts[shtCounter];
                }
            }
            if (strReturn == "")
            {
                return strOriginal;
            }
            return strReturn;
        }
        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory as three strings written by
        /// BinaryWriter: the time in the current culture's format, the internal text and the
        /// exception message. Readers must read the three strings in this order. Up to
        /// maxSaveAttempts tries are made, pausing timeBetweenSaveLoad milliseconds after each
        /// failure, and true means the entry was written.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileStream = null;
            System.IO.BinaryWriter binaryWriter;
            int intCounter = 0;
            while(intCounter < maxSaveAttempts)
            {
                try
                {
                    fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    binaryWriter = new System.IO.BinaryWriter(fileStream);
                    // BinaryWriter prefixes each string with its length, so entries carry no
                    // delimiter and are not plain text.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                intCounter += 1;
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            // False after all attempts fail, or at once when maxSaveAttempts is 0 or less.
            return false;
        }
        /// <summary>
        /// Shows the wait cursor on this form; ProcessStop restores the default, so pair the two
        /// around long work.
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
        /// Returns the price including VAT as formatted by ConvertToPrice (third argument true),
        /// minus the formatted VAT and the formatted net price (third argument false). Non-zero
        /// results are pushed 0.00001 further from zero, and zero stays zero.
        /// </summary>
        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool bolComma = true;
            string strSeparator = "";
            // Formatting 1.2 reveals the current decimal symbol. If it is neither ',' nor '.',
            // strSeparator stays "" and separators are removed before parsing.
            string strDecimal = Convert.ToString(1.2);
            double dblRounding;
            if (strDecimal.Contains(",") == bolComma)
            {
                strSeparator = ",";
            }
            if (strDecimal.Contains(".") == bolComma)
            {
                strSeparator = ".";
            }
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", strSeparator).Replace(".", strSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", strSeparator).Replace(".", strSeparator));
            dblRounding = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", strSeparator).Replace(".", strSeparator)) - dblVat - dblPriceExcl;
            if (dblRounding > 0)
            {
                dblRounding = dblRounding + 0.00001;
            }
            else if (dblRounding < 0)
            {
                dblRounding = dblRounding - 0.00001;
            }
            return dblRounding;
        }
        /// <summary>
        /// True when every character is in the allowed set: letters, digits, '.', and the symbols !
        /// # $ % &amp; ' * + - / = ? ^ _ ` { | } ~. '@' passes only when email is true, and the
        /// number of '@' is not checked. An empty string gives true.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool bolValid = true;
            foreach (byte bte in System.Text.Encoding.ASCII.GetBytes(@string))
            {
                if (bte == '@')
                {
                    if (email != bolValid)
                    {
                        return false;
                    }
                }
                else if (bte != '.' && (bte < 'A' || bte > 'Z') && (bte < 'a' || bte > 'z') && (bte < '0' || bte > '9') && bte != '!' && (bte < '#' || bte > '\'') && bte != '*' && bte != '+' && bte != '-' && bte != '/' && bte != '=' && bte != '?' && (bte < '^' || bte > '`') && (bte < '{' || bte > '~') && bte != 140 && bte != 142 && bte != 156 && bte != 158 && bte != 159 && bte < 192)
                {
                    return false;
                }
            }
            return bolValid;
        }
        /// <summary>
        /// Defaults email to true, so '@' is accepted.
        /// </summary>
        bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }
        /// <summary>
        /// Sets the spin step from the current value. Below 20 the step is 1, below 200 it is 10,
        /// below 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000; for example,
        /// 150 gets 10. A value of 200000 or more leaves Increment unchanged.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int intValue1 = 20;
            int intValue2 = intValue1 * 10;
            int intValue3 = intValue2 * 10;
            int intValue4 = intValue3 * 10;
            int intValue5 = intValue4 * 10;
            int intInc1 = 1;
            int intInc2 = intInc1 * 10;
            int intInc3 = intInc2 * 10;
            int intInc4 = intInc3 * 10;
            int intInc5 = intInc4 * 10;
            if (numericUpDown.Value < intValue1)
            {
                numericUpDown.Increment = intInc1;
            }
            else if (numericUpDown.Value < intValue2)
            {
                numericUpDown.Increment = intInc2;
            }
            else if (numericUpDown.Value < intValue3)
            {
                numericUpDown.Increment = intInc3;
            }
            else if (numericUpDown.Value < intValue4)
            {
                numericUpDown.Increment = intInc4;
            }
            else if (numericUpDown.Value < intValue5)
            {
                numericUpDown.Increment = intInc5;
            }
        }
        /// <summary>
        /// Colours the label with colorChangedText to mark an edited value.
        /// </summary>
        void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Only the drop-down calendar's colours change.
        /// </summary>
        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        /// <summary>
        /// Trims, then removes leading '0' characters: "0012" gives "12", "000" gives "", and
        /// "-012" is unchanged because it does not start with '0'. The loop is bounded by the
        /// trimmed length.
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int intCount;
            int intLength = @string.Length;
            for (intCount = 0; intCount < intLength; intCount++)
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
