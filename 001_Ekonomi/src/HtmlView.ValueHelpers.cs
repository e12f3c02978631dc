/*
 * Helpers for the HtmlView form: window placement and scaling, Mod11 check digits, cleaning typed
 * numbers, SQL text, VAT and agreement prices, growing arrays, OS and network information, and an
 * error log. Several of them read class fields: selectedLanguage picks the message language,
 * autoScaleRatioX and autoScaleRatioY drive minimum-size scaling, and binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad control where and how SaveErrorLogEntry appends to
 * ErrorLog.bin. GetInformationIpAddress writes to that log when the host name lookup fails. The
 * overloads all fall through to one full version that holds the logic, so behaviour changes belong
 * there. ProcessStart and ProcessStop are meant to be called as a pair around slow work.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Compression;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Drawing;
using System.Drawing.Printing;
using System.Management;
using System.Net;
using System.Text;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using BarcodeLib;
using System.Threading;
using System.Timers;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class HtmlView : Form
    {

		/// <summary>
		/// Keeps a form on the desktop and within its size, then raises its MinimumSize when
		/// autoscaling is above 1. ratioX and ratioY set how much of the extra scale reaches the
		/// minimum size. If the user declines the move prompt, the method returns before any
		/// clamping or scaling is done.
		/// </summary>
		private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool bolTrue = true;
            int intScreenWidth;
            int intScreenHeight = 700;
            intScreenWidth = 0;
            // The width is the sum of the working-area widths of all screens, which treats the
            // monitors as side by side. The height comes only from the primary screen, and stays
            // at 700 if no screen reports Primary.
            foreach (Screen screen in Screen.AllScreens)
            {

                
                if (screen.Primary == bolTrue)
                {
                    intScreenHeight = screen.WorkingArea.Height;

                }
                intScreenWidth = screen.WorkingArea.Width + intScreenWidth;
            }


            // The prompt appears only when the top-left corner lies beyond those totals, with 3
            // pixels of margin. A form that only overlaps an edge is clamped below without asking.
            if (intScreenWidth < form.Location.X + 3 || intScreenHeight < form.Location.Y + 3)
            {
                string strWarningMessage;
                // The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?
                if (selectedLanguage == "en")
                {
                    strWarningMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                //Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?
                else if (selectedLanguage == "no")
                {
                    strWarningMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                //Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?
                else if (selectedLanguage == "de")
                {
                    strWarningMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                //Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?
                else if (selectedLanguage == "fi")
                {
                    strWarningMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    strWarningMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                // Answering No leaves the position, the size and MinimumSize all unchanged.
                if (MessageBox.Show(this, strWarningMessage, GetMessageTitle(strWarningMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }


            // The position is pulled back before the left and top checks below run. A form wider
            // than the desktop therefore ends at x = 3 rather than at a negative x.
            if (form.Location.X + form.Width > intScreenWidth)
            {
                int intLeft;

                intLeft = intScreenWidth - form.Width;
                if (intLeft < 3)
                {
                    intLeft = 3;
                }
                form.Location = new Point(intLeft, form.Location.Y);
            }
            if (form.Location.Y + form.Height > intScreenHeight)
            {
                int intBottom;

                intBottom = intScreenHeight - form.Height;
                if (intBottom < 3)
                {
                    intBottom = 3;
                }
                form.Location = new Point(form.Location.X, intBottom);
            }
            
            // VirtualScreen.Left can be negative when a monitor sits left of the primary one. Only
            // a position beyond that edge is reset to 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // The form shrinks to the desktop less 6 pixels, but never below its MinimumSize, so a
            // large minimum can still leave it bigger than the screen.
            if (form.Width > intScreenWidth)
            {
                int intNewWidth;

                intNewWidth = intScreenWidth - 6;
                if (intNewWidth < form.MinimumSize.Width)
                {
                    intNewWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(intNewWidth, form.Height));
            }
            if (form.Height > intScreenHeight)
            {
                int intNewHeight;

                intNewHeight = intScreenHeight - 6;
                if (intNewHeight < form.MinimumSize.Height)
                {
                    intNewHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, intNewHeight));
            }

            // Scaling applies only to resizable forms, meaning MinimumSize differs from
            // MaximumSize on at least one axis. An axis whose minimum equals its maximum keeps its
            // minimum.
            if (autoScaleRatioX > 1D || autoScaleRatioY > 1D)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only a fraction of the extra scale is applied. For example, autoScaleRatioX
                    // 1.5 with ratioX 0.25 gives (0.5 × 0.25) + 1 = 1.125, so a minimum width of
                    // 400 becomes 450.
                    double dblRatioX = ((autoScaleRatioX - 1D) * ratioX) + 1D;
                    double dblRatioY = ((autoScaleRatioY - 1D) * ratioY) + 1D;
                    int intWidth = form.MinimumSize.Width;
                    int intHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        intWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblRatioX);
                        if (intWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no maximum in WinForms, so the cap applies
                            // only to a positive limit.
                            if (form.MaximumSize.Width > 0)
                            {
                                intWidth = form.MaximumSize.Width;
                            }
                        }

                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblRatioY);
                        if (intHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                intHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // WinForms enlarges the form if its current size is now below the new minimum.
                    form.MinimumSize = new Size(intWidth, intHeight);
                }
            }
        }

        /// <summary>
        /// The default split passes a quarter of the extra horizontal scale and half of the extra
        /// vertical scale to MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25D, 0.5D);
        }

        /// <summary>
        /// Computes a modulus-11 check digit for the digits of number. It returns "" when there are
        /// no digits, "0" when the weighted sum divides by 11, charX when the digit would be 10,
        /// and otherwise 11 minus the remainder. Example with default weights: "123" is read as 3,
        /// 2, 1 with weights 2, 3, 4, giving 6 + 6 + 4 = 16. The remainder is 5, so the result is
        /// "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {


            // Both inputs pass through OnlyKeepNumbersInString first, so separators in number do
            // not count as digits.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number) == true)
            {
                return "";
            }


            // Each pass doubles the multiplier string until it is at least as long as number. For
            // example, "21" with a 5-digit number runs 2 passes and ends at 8 characters. Its first
            // character weights the rightmost digit.
            if (multipliers.Length > 0)
            {
                for (int intLong = 0; multipliers.Length < number.Length; intLong = intLong + 1)
                {
                    multipliers = multipliers + multipliers;
                }
            }


            int[] intValue = new int[number.Length];

            for (int intLong = 0; intLong < intValue.Length; intLong++)
            {
                intValue[intLong] = 0;
            }

            // The digits are stored reversed, so index 0 holds the rightmost digit. That digit
            // receives the first weight.
            for (short shoInt = 0; shoInt < number.Length; shoInt++)
            {
                intValue[shoInt] = Convert.ToInt32(number.Substring(number.Length - shoInt - 1, 1));
            }

            short shoInt2;
            int intResult;
            short shoInt3 = 2;
            intResult = 0;
            // With no multipliers, the weights cycle 2, 3, 4, 5, 6, 7 and then back to 2, starting
            // at the rightmost digit.
            if (multipliers == "")
            {

                for (shoInt2 = 0; shoInt2 < intValue.Length; shoInt2++)
                {

                    intResult = (intValue[shoInt2] * shoInt3) + intResult;


                    shoInt3 = (shoInt3 = (short)(shoInt3 + 1)) <= 7 ? shoInt3 : (short)2;
                }
            }
            else
            {

                for (shoInt2 = 0; shoInt2 < intValue.Length; shoInt2++)
                {

                    intResult = (Convert.ToInt32(multipliers.Substring(shoInt2, 1)) * intValue[shoInt2]) + intResult;
                }
            }

            // The remainder is found as the fractional part of intResult / 11, using integer
            // division for the whole part. The ±0.001 band absorbs floating-point error when the
            // sum is an exact multiple of 11.
            var dblValue = Convert.ToDouble(intResult) / 11.0D - Convert.ToDouble(intResult / 11);
            if (dblValue < 0.001 && dblValue > -0.001)
            {
                return "0";
            }
            // The fraction times 11 recovers the remainder. Convert.ToInt16 rounds to the nearest
            // value, so 5.9999 from float error still becomes 6. A remainder of 1 gives 10, which
            // is returned as charX.
            dblValue = 11.0D - (dblValue * 11.0D);
            if (Convert.ToInt16(dblValue) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(dblValue).ToString();
        }

        /// <summary>
        /// Uses "X" when the check digit would be 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the default 2–7 weight cycle and "X".
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// With max 0 and min 0, no clamping happens, so the result is only the filtered digits
        /// plus an optional leading "-".
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only digits, plus a "-" that is the first character of the trimmed text. The sign
        /// is kept when allowNegative is set or min is negative. A null string throws at Trim.
        /// Clamping happens only when max &gt; 0 or min &lt; 0, and unparsable text such as "" or
        /// "-" then counts as 0. Example: "12a3" with max 100 gives "123" and then "100".
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            bool bolTrue = true;

            @string = @string.Trim();
            string newString = "";



            bool bolMin;
            if (min < 0L || allowNegative) { bolMin = true; } else { bolMin = false; }

            short shoInt;
            for (shoInt = 0; shoInt < @string.Length; shoInt++)
            {
                string strThis = @string.Substring(shoInt, 1);
                if (strThis == "0" || strThis == "1" || strThis == "2" || strThis == "3" || strThis == "4" || strThis == "5" || strThis == "6" || strThis == "7" || strThis == "8" || strThis == "9" || (strThis == "-" && bolMin == bolTrue && shoInt == 0))
                {
                    newString = newString + strThis;
                }
            }

            // The catch below also covers digit strings too long for Int64. Those count as 0
            // before clamping, so with max 100, twenty 9s give "0".
            if (max > 0L || min < 0L)
            {
                long lngValue = 0L;
                try
                {
                    lngValue = Convert.ToInt64(newString);
                }
                catch (Exception ex)
                {
                }
                // The upper limit is checked first. The lower limit is checked only when the value
                // is not above max.
                if (lngValue > max)
                {
                    lngValue = max;
                }
                else if (lngValue < min)
                {
                    lngValue = min;
                }
                newString = lngValue.ToString();
            }
            return newString;
        }

        /// <summary>
        /// allowNegative makes the range symmetric, -max to max. Otherwise the floor is 0. With max
        /// 0 and allowNegative, min is -0 = 0, so no clamping happens.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            bool bolTrue = true;
            if (allowNegative == bolTrue)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        /// <summary>
        /// A max of 0 turns off parsing and clamping, so only character filtering remains.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0D);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a "-" at index 0 of the trimmed text when allowNegative is set, and only
        /// the first "," or "." seen. For example, "1.234,5" becomes "1.2345". A null string throws
        /// at Trim.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            bool bolTrue = true;
            bool bolFalse = false;

            @string = @string.Trim();
            string strThis;
            string newString = "";
            double dblValue;
            short shoInt;
            double d = 12.34;
            string text;
            double dblMin;

            bool addedComma = bolFalse;
            for (shoInt = 0; shoInt < @string.Length; shoInt++)
            {
                strThis = @string.Substring(shoInt, 1);
                if (strThis == "0" || strThis == "1" || strThis == "2" || strThis == "3" || strThis == "4" || strThis == "5" || strThis == "6" || strThis == "7" || strThis == "8" || strThis == "9" || (strThis == "-" && allowNegative == bolTrue && shoInt == 0) || ((strThis == "," || strThis == ".") && addedComma == bolFalse))
                {
                    if (strThis == "," || strThis == ".") { addedComma = bolTrue; }
                    newString = newString + strThis;
                }
            }

            if (max != 0D)
            {
                text = d.ToString();
                if (text.Contains(","))
                {
                    newString = newString.Replace(".", ",");
                }
                else if (text.Contains("."))
                {
                    newString = newString.Replace(",", ".");
                }
                
                dblValue = 0.0D;
                // Text that cannot be parsed, such as "", "-" or ".", counts as 0.
                try
                {
                    dblValue = Convert.ToDouble(newString);
                }
                catch (Exception ex)
                {
                }
                if (dblValue > max)
                {
                    dblValue = max;
                }
                // Negative values are clamped to -max when allowed, or raised to 0 when not.
                if (allowNegative == bolTrue)
                {
                    dblMin = -max;
                    if (dblValue < dblMin)
                    {
                        dblValue = dblMin;
                    }
                }
                else if (allowNegative == bolFalse && dblValue < 0.0D)
                {
                    dblValue = 0.0D;
                }
                // The result is formatted in the current culture, so "1.5" can come back as "1,5".
                newString = dblValue.ToString();
            }
            return newString;
        }

        /// <summary>
        /// For text under 12 characters, returns true only for a positive Int64. Zero, a negative
        /// value or unparsable text gives false. Longer text is checked in 10-character chunks, and
        /// any chunk that parses as Int64 passes, so a long string of zeros returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            short shoInt;
            short shoInt2;
            string strSub;

            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0L)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception exception1)
                {
                    return false;
                }
            }

            // The chunk count is length / 10 + 1, and the zero padding makes the last chunk full
            // length. For example, 25 characters give 3 chunks, and the third is the last 5
            // characters followed by 5 zeros.
            shoInt2 = (short)(@string.Length / 10 + 1);
            @string = @string + "000000000000000000000";

            for (shoInt = 0; shoInt < shoInt2; shoInt++)
            {
                strSub = @string.Substring(shoInt * 10, 10);


                try
                {
                    Convert.ToInt64(strSub);
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now sitting where the first removed
        /// item was, or the last item if that position is past the end. With nothing selected, the
        /// last item is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool bolTrue = true;

            int intSelected = listView.Items.Count - 1;

            // Walking backwards keeps the indexes of unvisited items valid while RemoveAt shifts
            // later items down.
            for (int i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected == bolTrue)
                {
                    // Keeps the lowest removed index. For example, with 5 items and indexes 1 and
                    // 3 selected, intSelected ends at 1, and the item formerly at index 2 becomes
                    // selected.
                    intSelected = (i >= intSelected ? intSelected : i);
                    listView.Items.RemoveAt(i);
                }
            }

            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intSelected)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                } 
                else {
                    listView.Items[intSelected].Selected = true;
                }
                
                // Gives the list focus so the new selection is visible to the keyboard.
                listView.Select();
            }
       }

        /// <summary>
        /// Builds text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)". Revision is
        /// printed before Build. A name in parentheses is added only for the major, minor and build
        /// combinations tested below.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string strOS;
            System.Version versionO;
            short shoMajor;
            short shoMinor;
            short shoBuild;
            int shoRevision;

            OperatingSystem operatingSystem = Environment.OSVersion;
            var platformId = operatingSystem.Platform;
            if (platformId == PlatformID.Win32NT)
            {
                strOS = "Win32NT";
            }
            else if (platformId == PlatformID.Win32S)
            {
                strOS = "Win32S";
            }
            else if (platformId == PlatformID.Win32Windows)
            {
                strOS = "Win32Windows";
            }
            else
            {
                strOS = "WinCE";
            }

            versionO = operatingSystem.Version;
            if (versionO != null)
            {
                // Build, Major and Minor are cast to short, so the printed numbers are those
                // truncated values.
                shoBuild = (short)versionO.Build;
                shoMajor = (short)versionO.Major;
                shoMinor = (short)versionO.Minor;
                shoRevision = versionO.Revision;
                strOS = strOS + " " + shoMajor + "." + shoMinor + "." + shoRevision + "." + shoBuild;


                

                if (shoMajor == 4)
                {
                    if (shoMinor == 1)
                    {
                        strOS = strOS + " (WinNT)";
                    }
                    else if (shoMinor == 10)
                    {
                        strOS = strOS + " (Windows 98)";
                    }
                    else if (shoMinor == 90)
                    {
                        strOS = strOS + " (Windows Me)";
                    }
                }
                else if (shoMajor == 5)
                {
                    if (shoMinor == 0)
                    {
                        strOS = strOS + " (Windows 2000)";
                    }
                    else if (shoMinor == 1)
                    {
                        if (shoBuild == 2600)
                        {
                            strOS = strOS + " (Windows XP)";
                        }
                    }
                    else if (shoMinor == 2)
                    {
                        if (shoBuild == 3790)
                        {
                            strOS = strOS + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (shoMajor == 6)
                {
                    if (shoMinor == 0)
                    {
                        if (shoBuild == 6000)
                        {
                            strOS = strOS + " (Vista / Win2008Server)";
                        }
                    }
                    else if (shoMinor == 1)
                    {
                        if (shoBuild >= 7600)
                        {
                            strOS = strOS + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (shoMinor == 2)
                    {
                        strOS = strOS + " (Windows 8 / Win2012Server)";
                    }
                    else if (shoMinor == 3)
                    {
                        strOS = strOS + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (shoMajor == 10)
                {
                    strOS = strOS + " (Windows 10)";
                }
            }
            return strOS;
        }

        /// <summary>
        /// Returns the first address of the local host that looks like dotted IPv4, or "" when none
        /// is found. A failed host name lookup is written to the error log.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string strIpAddress = "";
            try
            {
                strIpAddress = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                DateTime timeNow = DateTime.Now;
                SaveErrorLogEntry(timeNow, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            // This lookup sits outside the try, so an exception here reaches the caller.
            IPHostEntry ipHostEntry = Dns.GetHostEntry(strIpAddress);

            for (short shoInt = 0; shoInt < ipHostEntry.AddressList.Length; shoInt = (short)(shoInt + 1))
            {
                string strAddress = ipHostEntry.AddressList[shoInt].ToString();
                // Returns "" as soon as the loopback address appears in the list, even when later
                // entries would match.
                if (strAddress == "127.0.0.1")
                {
                    return "";
                }

                string strAddress2 = strAddress.Replace(".", " ");
                // Replacing dots with spaces lets CountWords and GetWords split the octets. IPv6
                // text has no dots, so it does not produce four words here.
                if (CountWords(strAddress2) == 4)
                {
                    string[] strArray = new string[4];
                    strArray = GetWords(strAddress2);

                    if (strArray[0].Length < 4 && strArray[1].Length < 4 && strArray[2].Length < 4 && strArray[3].Length < 4)
                    {
                        try
                        {
                            // A non-numeric part makes Convert.ToInt16 throw. The catch skips to
                            // the next address.
                            if (Convert.ToInt16(strArray[0]) < 1000 && Convert.ToInt16(strArray[1]) < 1000 && Convert.ToInt16(strArray[2]) < 1000 && Convert.ToInt16(strArray[3]) < 1000)
                            {
                                return strAddress;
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

        /// <summary>
        /// Returns "" for null. Otherwise it replaces the quote character with "´" and curly braces
        /// with parentheses, then cuts the text to maxLength characters.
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


            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }

        /// <summary>
        /// The very large limit means no practical truncation.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }



        /// <summary>
        /// discount is a percentage, so 10 becomes a factor of 0.9. When billIntervallDays is below
        /// 1, billIntervall is used in twelfths: price 1200, amount 1, discount 10 and interval 3
        /// give 3 × 1200 × 0.9 / 12 = 270. Otherwise the price is spread over 366 days: 30 days
        /// gives 32400 / 366 ≈ 88.52.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100D - discount) / 100D;

            double dblValue;
            if (billIntervallDays < 1D)
            {
                dblValue = (amount * billIntervall) * price * discount / 12D;
            }
            else
            {
                dblValue = amount * billIntervallDays * price * discount / 366D;
            }

            // Convert.ToInt64 rounds to the nearest value, so the result is rounded to 2 decimals
            // rather than cut. For example, 8852.459 cents becomes 88.52.
            return Convert.ToDouble(Convert.ToInt64(dblValue * 100D)) / 100D;
        }

        /// <summary>
        /// vat is a percentage. For example, price 100 at 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100D) * price / 100D;
        }

        /// <summary>
        /// Reverses CalculatePriceInclVat. For example, 125 at 25 gives 100. No rounding is done.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100D / (vat + 100D) * priceIncl;
        }

        /// <summary>
        /// Rounds the VAT amount to 2 decimals. For example, 99.99 at 25 is 24.9975, which becomes
        /// 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100D * 100D)) / 100D;
        }

        /// <summary>
        /// price × amount less a percentage discount, rounded to 2 decimals the same way as
        /// CalculateVat.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            double price2 = price * amount * ((100D - discount) / 100D);
            return Convert.ToDouble(Convert.ToInt64(price2 * 100D)) / 100D;
        }


        /// <summary>
        /// The Increase*Array helpers return a new array increase slots longer, with the old values
        /// copied to the front. The caller must replace its reference, because the old array is
        /// unchanged. A null array throws, and increase must not be negative.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intOldLeng = oldArray.Length;
            string[] newArray = new string[intOldLeng + increase];

            for (int intLong = 0; intLong < oldArray.Length; intLong++)
            {
                newArray[intLong] = oldArray[intLong];
            }
            // New string slots are filled with "" rather than left null, so callers can use them
            // without null checks.
            for (int intLong = oldArray.Length; intLong < newArray.Length; intLong++)
            {
                newArray[intLong] = "";
            }
            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intOldLeng = oldArray.Length;
            int[] newArray = new int[intOldLeng + increase];

            for (int intLong = 0; intLong < oldArray.Length; intLong++)
            {
                newArray[intLong] = oldArray[intLong];
            }
            for (int intLong = oldArray.Length; intLong < newArray.Length; intLong++)
            {
                newArray[intLong] = 0;
            }
            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intOldLeng = oldArray.Length;
            short[] newArray = new short[intOldLeng + increase];

            for (int intLong = 0; intLong < oldArray.Length; intLong++)
            {
                newArray[intLong] = oldArray[intLong];
            }
            for (int intLong = oldArray.Length; intLong < newArray.Length; intLong++)
            {
                newArray[intLong] = 0;
            }
            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int intOldLeng = oldArray.Length;
            long[] newArray = new long[intOldLeng + increase];

            for (int intLong = 0; intLong < oldArray.Length; intLong++)
            {
                newArray[intLong] = oldArray[intLong];
            }
            for (int intLong = oldArray.Length; intLong < newArray.Length; intLong++)
            {
                newArray[intLong] = 0L;
            }
            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int intOldLeng = oldArray.Length;
            bool[] newArray = new bool[intOldLeng + increase];

            for (int intLong = 0; intLong < oldArray.Length; intLong++)
            {
                newArray[intLong] = oldArray[intLong];
            }
            for (int intLong = oldArray.Length; intLong < newArray.Length; intLong++)
            {
                newArray[intLong] = false;
            }
            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intOldLeng = oldArray.Length;
            DateTime[] newArray = new DateTime[intOldLeng + increase];

            for (int intLong = 0; intLong < oldArray.Length; intLong++)
            {
                newArray[intLong] = oldArray[intLong];
            }
            // Each new slot gets its own DateTime.Now call, so the filled values can differ
            // slightly.
            for (int intLong = oldArray.Length; intLong < newArray.Length; intLong++)
            {

                DateTime dtNew = DateTime.Now;
                newArray[intLong] = dtNew;
            }
            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intOldLeng = oldArray.Length;
            double[] newArray = new double[intOldLeng + increase];

            for (int intLong = 0; intLong < oldArray.Length; intLong++)
            {
                newArray[intLong] = oldArray[intLong];
            }
            for (int intLong = oldArray.Length; intLong < newArray.Length; intLong++)
            {
                newArray[intLong] = 0D;
            }
            return newArray;
        }

        /// <summary>
        /// Without a cancellation, the end is pushed 100 periods ahead. With one, the agreement
        /// runs for whole periods of length months until the notice end, cancelDate plus cancelTime
        /// months, is reached.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }


            DateTime dateTime = agreementStart.AddMonths(length);
            DateTime dateTime2 = cancelDate.AddMonths(cancelTime);

            // Each pass where the notice end is still later adds one more period. For example,
            // with length 12 and a notice ending 30 months after the start, the end moves from 12
            // to 24 to 36 months and then stays. At most 999 periods can be added.
            for (short num = 0; num < 999; num = (short)(num + 1))
            {

                if (dateTime2 > dateTime)
                {
                    dateTime = agreementStart.AddMonths(length * (num + 2));
                }
            }

            return dateTime;
        }

        /// <summary>
        /// Shows the no-permission text in the language from selectedLanguage. Any code other than
        /// en, no, de or fi gets the Swedish text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string strWarningMessage;

            //The user has no permission.
            if (selectedLanguage == "en")
            {
                strWarningMessage = "The user has no permission.";
            }
            //Brukeren mangler tillatelse.
            else if (selectedLanguage == "no")
            {
                strWarningMessage = "Brukeren mangler tillatelse.";
            }
            //Brugeren mangler tilladelse.
            else if (selectedLanguage == "de")
            {
                strWarningMessage = "Brugeren mangler tilladelse.";
            }
            //Käyttäjälle puuttuu lupa.
            else if (selectedLanguage == "fi")
            {
                strWarningMessage = "Käyttäjälle puuttuu lupa.";
            }
            // Användaren saknar behörighet.
            else
            {
                strWarningMessage = "Användaren saknar behörighet.";
            }

            // Unlike CheckFormValues, this uses no owner window and uses strStandard_Message as
            // the caption.
            MessageBox.Show(strWarningMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }




        /// <summary>
        /// Text without a dot is returned unchanged. Otherwise the dots become spaces and anything
        /// from the first "@" is cut off. Only words longer than 4 characters with no ":", "/" or
        /// "," are kept. For example, "alpha.bravo.cd" gives "alpha bravo". If nothing is left, the
        /// original text is returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string tempAddress = address;
            if (!address.Contains("."))
            {
                return address;
            }

            address = address.Replace(".", " ");

            for (short shoInt = 0; shoInt < address.Length; shoInt = (short)(shoInt + 1))
            {
                if (address.Substring(shoInt, 1) == "@")
                {
                    address = address.Substring(0, shoInt);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()) == true)
            {
                return tempAddress;
            }

            string[] arrWords = GetWords(address, " ");
            string newString = "";

            for (short shoInt = 0; shoInt < arrWords.Length; shoInt = (short)(shoInt + 1))
            {
                if (arrWords[shoInt].Length > 4 && !arrWords[shoInt].Contains(":") && !arrWords[shoInt].Contains("/") && !arrWords[shoInt].Contains(","))
                {
                    if (newString != "")
                    {
                        newString = newString + " ";
                    }
                    newString = newString + arrWords[shoInt];
                }
            }
            if (newString == "")
            {
                return tempAddress;
            }
            return newString;
        }

        /// <summary>
        /// Appends a record to binDirectory + "ErrorLog.bin" as three BinaryWriter strings: the
        /// time in current-culture format, internalError and exceptionError. It returns true on the
        /// first successful write, and false after maxSaveAttempts failures.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;

            short shoInt = 0;
            while (shoInt < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(dateTime.ToString());

                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // fileStream can still be null if the constructor threw. The nested catch
                    // absorbs that as well as a failing Close.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    // The wait between attempts gives another writer time to release the file. It
                    // also makes a failing log call block for up to maxSaveAttempts ×
                    // timeBetweenSaveLoad milliseconds.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }

                shoInt = (short)(shoInt + 1);
            }

            try
            {
                fileStream.Close();
            }
            catch (Exception ex3)
            {
            }

            return false;
        }

        /// <summary>
        /// Sets the wait cursor on this form only. ProcessStop restores the default cursor.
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
        /// Returns the rounding difference of a price: the rounded price including VAT, minus the
        /// rounded VAT, minus the rounded price excluding VAT. All three values go through
        /// ConvertToPrice. Only the including-VAT price is converted with the first flag set to
        /// true.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool bolTrue = true;
            string decimalChar = "";

            double decInt;

            string text = System.Convert.ToString(1.2);

            if (text.Contains(",") == bolTrue)
            {
                decimalChar = ",";
            }
            if (text.Contains(".") == bolTrue)
            {
                decimalChar = ".";
            }


            string strVat = ConvertToPrice(currency, dblVat.ToString(), false, false);
            dblVat = System.Convert.ToDouble(strVat.Replace(",", decimalChar).Replace(".", decimalChar));

            string strPriceExcl = ConvertToPrice(currency, dblPriceExcl.ToString(), false, false);
            dblPriceExcl = System.Convert.ToDouble(strPriceExcl.Replace(",", decimalChar).Replace(".", decimalChar));

            string strPriceIncl = ConvertToPrice(currency, dblPriceIncl.ToString(), true, false);
            decInt = (System.Convert.ToDouble(strPriceIncl.Replace(",", decimalChar).Replace(".", decimalChar)) - dblVat) - dblPriceExcl;

            // Any non-zero difference is moved 0.00001 further from zero, and zero stays zero.
            if (decInt > 0D) { decInt += 0.00001D; }
            if (decInt < 0D) { decInt -= 0.00001D; }

            return decInt;
        }

        /// <summary>
        /// Returns true when every byte is in the allowed set: letters, digits and ! # $ % &amp; '
        /// * + - . / = ? ^ _ ` { | } ~, plus "@" only when email is true. Space, control characters
        /// and the other punctuation fail. Empty text returns true. Encoding.ASCII turns each
        /// non-ASCII character into "?", byte 63, which is in the allowed set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            bool bolTrue = true;

            int intKey;
            int shoKeyMin;
            int shoKeyMax;


            byte[] asciiBytes = Encoding.ASCII.GetBytes(@string);
            shoKeyMin = 0;
            shoKeyMax = asciiBytes.Length;


            for (intKey = shoKeyMin; intKey < shoKeyMax; intKey++)
            {
                byte digit;
                digit = asciiBytes[intKey];

                // 33 !, 34 ", 35 #, 36 $, 38 &, 37 %, 39 ', 40 (, 41 ), 43 +, 42 *, 44 ,, 45 -, 48-57 sifrorna, 46 ., 47 /, 58 :, 59 ;, 61 =, 63 ?, 64 @, 65-90 A-Z, 91 [, 92 \, 93 ], 95 _, 97-122 a-z, 123 {, 125 }, 126 ~, 127 DEL

                if (digit == 46 || (digit > 64 && digit < 91) || (digit > 96 && digit < 123) || (digit > 47 && digit < 58) || digit == 33 || (digit > 34 && digit < 40) || digit == 42 || digit == 43 || digit == 45 || digit == 47 || digit == 61 || digit == 63 || ((digit == 64) && email == bolTrue) || (digit > 93 && digit < 97) || (digit > 122 && digit < 127) || digit == 140 || digit == 142 || digit == 156 || digit == 158 || digit == 159 || digit >= 192)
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
        /// Allows "@", so by default the text is checked as an e-mail address.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string text)
        {
            return CheckValidInternetCharacters(text, true);
        }


        /// <summary>
        /// Sets the step from the current value: below 20 it steps by 1, below 200 by 10, below
        /// 2000 by 100, below 20000 by 1000, and below 200000 by 10000. From 200000 up the
        /// Increment is left as it was. The variable names do not match the values they hold.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {

            int intMin1 = 20;
            int intMin = 1;
            int intDec1 = 200;
            int intDec = 10;
            int intMax1 = 2000;
            int intMax = 100;
            int intMax1000 = 20000;
            int intMax100 = 1000;
            int intMax10000 = 200000;
            int intMax1000000 = 10000;

            if (numericUpDown.Value < intMin1)
            {
                numericUpDown.Increment = (decimal)intMin;
            }
            else if (numericUpDown.Value < intDec1)
            {
                numericUpDown.Increment = (decimal)intDec;
            }
            else if (numericUpDown.Value < intMax1)
            {
                numericUpDown.Increment = (decimal)intMax;
            }
            else if (numericUpDown.Value < intMax1000)
            {
                numericUpDown.Increment = (decimal)intMax100;
            }
            else if (numericUpDown.Value < intMax10000)
            {
                numericUpDown.Increment = (decimal)intMax1000000;
            }
        }

        /// <summary>
        /// Paints the label with colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Only the calendar colours change, not the text shown in the closed control.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading zeros, so "  0045 " gives "45". Text made only of
        /// zeros, such as "000", becomes "". A null string throws at Trim.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();

            int intLeng = @string.Length;

            int num = 0;
            while (@string.Length > 0 && @string.Substring(0, 1) == "0")
            {
                @string = @string.Substring(1, @string.Length - 1);
                num++;
                // The counter caps the number of passes at the trimmed length, as a second guard
                // besides the empty-string test.
                if (num >= intLeng)
                {
                    break;
                }
            }
            return @string;
        }


    }
}
