using Microsoft.Win32;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BarcodeLib;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Linq;

namespace Ekonomi
{
    public partial class OCRSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Moves and resizes form back inside the desktop area, then raises its minimum size by the
        /// auto-scale ratios. ratioX and ratioY (0 to 1) control how much of that scale is applied.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            // Checks if a form has left its position or changed its size due to
            // a reduction in resolution.

            bool bln_Primary = true;
            int int_ScreensSummedWidth = 0;
            // Fallback height used when no screen reports itself as primary.
            int int_PrimaryScreenHeight = 700;
            int int_Dummy;
            int int_FormPosition;
            int sin_A;
            double dbl_AutoScaleHeight;
            double dbl_AutoScaleWidth;
            string str_Question;
            System.Drawing.Size newSize;
            System.Drawing.Point newPoint;

            // Widths of all screens are added together, as if the screens sat side by side. Height
            // is taken from the primary screen only.
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                if (screen.Primary == bln_Primary)
                {
                    // Storing height of the primary screen, since the program should be displayed on it.
                    int_PrimaryScreenHeight = screen.WorkingArea.Height;
                }
                // Summing width of screens.
                int_ScreensSummedWidth = screen.WorkingArea.Width + int_ScreensSummedWidth;
            }

            // Check if the upper left position of the form is displayed outside the desktop area.
            if (int_ScreensSummedWidth < form.Location.X + 3 || 
                int_PrimaryScreenHeight < form.Location.Y + 3)
            {
                if (selectedLanguage == "en")
                {
                    str_Question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    str_Question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    str_Question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    str_Question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    str_Question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (MessageBox.Show(this, str_Question, GetMessageTitle(str_Question),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    // The user declined, so position, size and scaling are all left unchanged.
                    return;
                }
                // Fix lost form.
                form.Location = new System.Drawing.Point(3, 3);
            }

            // Check if the bottom right position of the form is outside the desktop area. 
            // If so, check if that can be corrected.
            if (form.Location.X + form.Width > int_ScreensSummedWidth)
            {
                // Shifts the form left so its right edge meets the summed width. It never goes
                // closer to the left edge than 3 pixels.
                int_Dummy = (int)int_ScreensSummedWidth - (int)form.Width;
                if (int_Dummy < 3)
                {
                    int_Dummy = 3;
                }
                form.Location = new System.Drawing.Point((int)int_Dummy, (int)form.Location.Y);
            }
            if (form.Location.Y + form.Height > int_PrimaryScreenHeight)
            {
                // Shifts the form up so its bottom edge meets the primary screen height, with at
                // least 3 pixels from the top.
                int_FormPosition = int_PrimaryScreenHeight - form.Height;
                if (int_FormPosition < 3)
                {
                    int_FormPosition = 3;
                }
                form.Location = new System.Drawing.Point((int)form.Location.X, (int)int_FormPosition);
            }    

            // Check if the top left position of the form is outside the desktop area. 
            // If so, correct it.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, (int)form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point((int)form.Location.X, 3);
            }

            // Check size.
            if (form.Width > int_ScreensSummedWidth)
            {
                // The form is wider than the desktop area. Try to repair the problem.
                int_Dummy = (int)int_ScreensSummedWidth - 6;
                if (int_Dummy < form.MinimumSize.Width)
                {
                    int_Dummy = form.MinimumSize.Width;
                }
                newSize = new System.Drawing.Size((int)int_Dummy, (int)form.Height);
                form.Size = newSize;
            }
            if (form.Height > int_PrimaryScreenHeight)
            {
                // The form is higher than the desktop area. Try to repair the problem.
                int_Dummy = (int)int_PrimaryScreenHeight - 6;
                if (int_Dummy < form.MinimumSize.Height)
                {
                    int_Dummy = form.MinimumSize.Height;
                }
                newPoint = new System.Drawing.Point((int)form.Width, (int)int_Dummy);
                newSize = new System.Drawing.Size(newPoint);
                form.Size = newSize;
            }

            // AutoScale.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // A form whose minimum and maximum sizes are equal cannot be resized, so no new
                // minimum is set.
                if (form.MinimumSize.Width == form.MaximumSize.Width &&
                    form.MinimumSize.Height == form.MaximumSize.Height)
                {
                    // Not allow resizing.
                    return;
                }
                // Blends the stored auto-scale ratio toward 1 by ratioX/ratioY. Example:
                // autoScaleRatioX 1.4 with ratioX 0.25 gives 1.1.
                dbl_AutoScaleWidth = (autoScaleRatioX - 1) * ratioX + 1;
                dbl_AutoScaleHeight = (autoScaleRatioY - 1) * ratioY + 1;
          
                // Set AutoScale.
                int_Dummy = form.MinimumSize.Width;
                sin_A = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    // Only the minimum size is scaled. The result is capped at the maximum, except
                    // when MaximumSize is 0, which means no limit.
                    int_Dummy = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * dbl_AutoScaleWidth);
                    if (int_Dummy > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width > 0)
                        {
                            int_Dummy = form.MaximumSize.Width;
                        }
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    sin_A = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * dbl_AutoScaleHeight);
                    if (sin_A > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                        {
                            sin_A = form.MaximumSize.Height;
                        }
                    }
                }
                System.Drawing.Size int_NewMinimumSize = new System.Drawing.Size((int)int_Dummy, (int)sin_A);
                // Raising MinimumSize makes Windows Forms grow the form itself if it is currently
                // smaller.
                form.MinimumSize = int_NewMinimumSize;
            }
        }

        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            // Override this method.
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check digit for the digits in number. multipliers holds the
        /// weights as digits; when it is empty, the cycle 2..7 is used.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Y = charX
            // X = multipliers     X = "98765432X98765432X98765432X98765432X98765432..."
            // Y = "12345678998765432123456789"

            multipliers = OnlyKeepNumbersInString(multipliers);

            // Check string.
            number = OnlyKeepNumbersInString(number);
            // Nothing to check once non-digits are stripped, so an empty string is returned
            // instead of a digit.
            if (String.IsNullOrEmpty(number))
            {
                return "";
            }

            // X needs to have number.length numbers in it. Duplicate it until it's long enough,
            // and the needed length is 1 more than the number (Because of check numbers...). 
            // If it is not long enough, add.
            if (multipliers.Length > 0)
            {
                // Fix multipliers length.
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    // Each pass doubles the string, until there is at least one multiplier digit
                    // per number digit.
                    multipliers = multipliers + multipliers;
                }
            }

            // Putting a list holding the specific numbers into the array.
            int[] intNumbers = new int[number.Length];
            for (int i = 0; i < intNumbers.Length; i++)
            {
                intNumbers[i] = 0;
            }

            short i_multiplier;
            for (i_multiplier = 0; i_multiplier < number.Length; i_multiplier++)
            {
                // Digits are stored reversed, so index 0 holds the rightmost digit. Weighting
                // therefore starts from the right end of the number.
                intNumbers[(int)i_multiplier] = System.Convert.ToInt32(number.Substring(number.Length - i_multiplier - 1, 1));
            }

            // If no multipliers are provided, try 2, 3, 4, 5, 6, 7, 2, 3,...   
            short sin_Dummy = 2;
            int int_TempNumber = 0;
            if (multipliers == "")
            {
                // Default weights run 2,3,4,5,6,7 and then wrap back to 2, applied from the
                // rightmost digit. Example: "123" sums 3*2 + 2*3 + 1*4 = 16.
                for (i_multiplier = 0; i_multiplier < intNumbers.Length; i_multiplier++)
                {
                    int_TempNumber = intNumbers[(int)i_multiplier] * sin_Dummy + int_TempNumber;
                    sin_Dummy += 1;
                    if (sin_Dummy > 7)
                    {
                        sin_Dummy = 2;
                    }
                }
            
            }
            else
            {
                for (i_multiplier = 0; i_multiplier < intNumbers.Length; i_multiplier++)
                {
                    // Multiplier i pairs with the i-th digit counted from the right. The string
                    // must be at least number.Length long, or Substring throws.
                    int_TempNumber = System.Convert.ToInt32(multipliers.Substring(i_multiplier, 1)) 
                        * intNumbers[(int)i_multiplier] + int_TempNumber;
                }
            }

            // Divide with 11 and get rest.
            double dbl_Temp = System.Convert.ToDouble(int_TempNumber) / 11;
            // Remainder of the sum divided by 11, computed as a fraction. Integer division on the
            // right drops the whole part. Example: sum 25 gives 25/11 = 2.2727 minus 2, so 0.2727.
            double dbl_Modulo = dbl_Temp - System.Convert.ToDouble(int_TempNumber / 11);

            // A remainder of zero gives check digit 0. The tolerance absorbs floating point error
            // from the division.
            if (dbl_Modulo < 0.001 && dbl_Modulo > -0.001)
            {
                return "0";
            }
            // Turns the fraction back into 11 minus the remainder. Example: 0.2727 * 11 = 3, so 11
            // - 3 = 8.
            dbl_Modulo = 11 - dbl_Modulo * 11;
            // A result of 10 cannot be written as one digit, so charX is returned in its place.
            // Convert.ToInt16 rounds, which absorbs small floating point drift.
            if (System.Convert.ToInt16(dbl_Modulo) == 10)
            {
                return charX;
            }
            else
            {
                return System.Convert.ToInt16(dbl_Modulo).ToString();
            }
        }

        private string GetMod11(string number, string multipliers)
        {
            // Override this methods.
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            // Override this methods.
            return GetMod11(number, "", "X");
        }

        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            // Override this method.
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            // Override this method.
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps the digits of the text and, when max &gt; 0 or min &lt; 0, clamps the value into
        /// [min, max]. A sign is allowed when allowNegative is set or min is negative.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            // Get integer from string.
     
            string chr;
            long long_Integer;
            short i;
            string str_Integer;
            bool bln_min;

            if (min < 0 || allowNegative)
            {
                bln_min = true;
            }
            else
            {
                bln_min = false;
            }
            @string = @string.Trim();
            str_Integer = "";
            for (i = 0; i < @string.Length; i++)
            {
                chr = @string.Substring(i, 1);
                if (chr == "0" || chr == "1" || chr == "2" 
                    || chr == "3" || chr == "4" || chr == "5" 
                    || chr == "6" || chr == "7" || chr == "8" 
                    || chr == "9" 
                    || (chr == "-" && bln_min == true && i == 0))
                {
                    str_Integer = str_Integer + chr;
                }
            }

            // The clamp only runs when a limit is given. Without one, the digit string is returned
            // unparsed and may be empty.
            if (max > 0 || min < 0)
            {
                long_Integer = 0;
                try
                {
                    // A failed parse, for example an empty string or an overflow, leaves 0, and 0
                    // is then clamped.
                    long_Integer = System.Convert.ToInt64(str_Integer);
                }
                catch (Exception)
                {
                }
                // Check min max.
                if (long_Integer > max)
                {
                    // Check min max.
                    long_Integer = max;
                }
                else if (long_Integer < min)
                {
                    // Check min max.
                    long_Integer = min;
                }
                str_Integer = long_Integer.ToString();
            }

            return str_Integer;
        }

        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            // Override this method.
            if (allowNegative == true)
            {
                // Negative input gets a symmetric range. Example: max 500 allows -500..500.
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                // No use of minimum number allowed.
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            // Override this method.
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        private string GetDoubleFromString(string @string)
        {
            // Override this method.
            return GetDoubleFromString(@string, false);
        }

        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            // Get double from string.
            @string = @string.Trim();
            string chr;
            string @double = "";
            double dbl_Temp;
            short i;
            double dbl_Dummy;
            double dbl_Min;
            string str_Text;
            bool bln_Dummy = false;
            for (i = 0; i < @string.Length; i++)
            {
                chr = @string.Substring(i, 1);
                if (!(chr == "0" || chr == "1" || chr == "2" || chr == "3" || chr == "4" 
                    || chr == "5" || chr == "6" || chr == "7" || chr == "8" || chr == "9" 
                    || (chr == "-" && allowNegative == true && i == 0)))
                {
                    // Only the first comma or point is kept as the decimal separator; any later
                    // ones are dropped.
                    if ((chr == "," || chr == ".") && bln_Dummy == false)
                    {
                        @double = @double + chr;
                        bln_Dummy = true;
                    }
                    continue;
                }
                @double = @double + chr;
            }

            // Without a max, the cleaned text is returned unparsed, with its separator as the user
            // typed it.
            if (max != 0)
            {
                // Check min max.
                str_Text = 12.34.ToString();
                if (str_Text.Contains(","))
                {
                    @double = @double.Replace(".", ",");                
                }
                else if (str_Text.Contains("."))
                {
                    @double = @double.Replace(",", ".");                
                }
                dbl_Temp = 0;
                try
                {
                    dbl_Temp = System.Convert.ToDouble(@double);                  
                }
                catch (Exception)
                {
                }
                if (dbl_Temp > max)
                {
                    // Check min max.
                    dbl_Temp = max;
                }
                if (allowNegative == true)
                {
                    dbl_Min = -max;
                    if (dbl_Temp < dbl_Min)
                    {
                        dbl_Temp = dbl_Min;
                    }
                }
                else
                {
                    if (dbl_Temp < 0)
                    {
                        dbl_Temp = 0;
                    }
                }
                dbl_Dummy = dbl_Temp;
                // The result is formatted in the current culture, so its separator may differ from
                // the input.
                @double = dbl_Dummy.ToString();
            }

            return @double;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            bool functionReturnValue;
            //Checks if a string is an integer.

            short z;
            string str_Temp;
            short sin_Times;
            byte byt_Number;

            // Short strings are checked directly and count as integers only when greater than
            // zero. Zero and negative values return false.
            if (@string.Length < 12)
            {
                try
                {
                    if (System.Convert.ToInt64(@string) > 0)
                    {
                        byt_Number = 1;
                    }
                    else
                    {
                        byt_Number = 0;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // Long strings are checked in 10-character chunks, so each one fits in Int64. The
                // zero padding keeps the last Substring from running past the end.
                sin_Times = (short)(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                for (z = 0; z < sin_Times; z++)
                {
                    str_Temp = @string.Substring(z * 10, 10);
                    try
                    {
                        System.Convert.ToInt64(str_Temp);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return true;
            }

            functionReturnValue = byt_Number != 0;
            return functionReturnValue;
        }

        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            // listViewItem.Selected needs to be True, that is, selected items.

            int int_NumberOnMarkedPosition = listView.Items.Count - 1;
            int int_DummyMarker;
            // Items are removed from the end backwards, so the indexes not yet visited stay valid.
            for (int i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected == true)
                {
                    // Keeps the lowest removed index, so the item that moves into that slot gets
                    // selected afterwards.
                    int_DummyMarker = (i >= int_NumberOnMarkedPosition) ? int_NumberOnMarkedPosition : i;
                    int_NumberOnMarkedPosition = int_DummyMarker;
                    listView.Items.RemoveAt(i);
                }
            }
            if (listView.Items.Count >= 1)
            {
                // If the removed items were at the end, the new last item is selected instead.
                if (listView.Items.Count - 1 < int_NumberOnMarkedPosition)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[int_NumberOnMarkedPosition].Selected = true;
                }
                listView.Select();
            }
        }

        private string GetInformationOsVersion()
        {
            string str_OS;
            // Major version.
            short Major;
            // Minor version.
            short Minor;
            // Revision.
            int Revision;
            // Build number.
            short Build;
            string[] strStringArray = new string[9];
            
            System.OperatingSystem os = System.Environment.OSVersion;
            switch (os.Platform)
            {
                case PlatformID.Win32NT:
                    str_OS = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    str_OS = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    str_OS = "Win32Windows";
                    break;
                default:
                    str_OS = "WinCE";
                    break;
            }

            System.Version v = os.Version;
            if (v != null)
            {
                Build = (short)v.Build;
                Major = (short)v.Major;
                Minor = (short)v.Minor;
                // Revision comes from the OS version and is kept as int.
                Revision = v.Revision;
                strStringArray[0] = str_OS;
                strStringArray[1] = " ";
                strStringArray[2] = Major.ToString();
                strStringArray[3] = ".";
                strStringArray[4] = Minor.ToString();
                strStringArray[5] = ".";
                strStringArray[6] = Revision.ToString();
                strStringArray[7] = ".";
                strStringArray[8] = Build.ToString();
                str_OS = System.String.Concat(strStringArray);

                // Comment:
                // The later versions of Windows cheats on version numbering. 
                // Microsoft wants you to know it’s a new OS, but that you shouldn’t worry about running your old programs 
                // because it’s a compatible update. The stinky cheese of the OS world, Vista sports a 6.0 version,
                // (identical to Windows NT 6.0 and to Windows 2008 Server) and 7 is version 6.1 (same as Windows 2008 Server R2.)
                // This version matters for Microsoft’s update systems that need to know,
                // and some of their tracking systems smartly track partner systems to identify 6.1 OSs appropriately.

                if (Major == 4)
                {
                    if (Minor == 1)
                    {
                        str_OS = str_OS + " (WinNT)";
                    }
                    if (Minor == 10)
                    {
                        str_OS = str_OS + " (Windows 98)";
                    }
                    if (Minor == 90)
                    {
                        str_OS = str_OS + " (Windows Me)";
                    }
                }
                if (Major == 5)
                {
                    if (Minor == 0)
                    {
                        str_OS = str_OS + " (Windows 2000)";
                    }
                    if (Minor == 1)
                    {
                        if (Build == 2600)
                        {
                            str_OS = str_OS + " (Windows XP)";
                        }
                    }
                    if (Minor == 2)
                    {
                        if (Build == 3790)
                        {
                            str_OS = str_OS + " (Windows XP 64-bit)";
                        }
                    }
                }
                if (Major == 6)
                {
                    if (Minor == 0)
                    {
                        if (Build == 6000)
                        {
                            str_OS = str_OS + " (Vista / Win2008Server)";
                        }
                    }
                    if (Minor == 1)
                    {
                        // Windows 7 is detected through the OS build.
                        if (Build >= 7600)
                        {
                            str_OS = str_OS + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    // Win2012Server version = 6.2
                    if (Minor == 2)
                    {
                        str_OS = str_OS + " (Windows 8 / Win2012Server)";
                    }
                    // Win2012Server R2 version = 6.3
                    if (Minor == 3)
                    {
                        str_OS = str_OS + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                if (Major == 10)
                {
                    str_OS = str_OS + " (Windows 10)";
                }
            }
            return str_OS;
        }

        private string GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (System.Exception exception)
            {

                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }
            
            // Only GetHostName is guarded. An exception from GetHostEntry reaches the caller.
            IPHostEntry ipHostEntry = System.Net.Dns.GetHostEntry(hostName);
            short sin_A;
            for (sin_A = 0; sin_A < ipHostEntry.AddressList.Length; sin_A++)
            {
                string ipString = ipHostEntry.AddressList[sin_A].ToString();
                // A loopback address ends the search at once, even if a later entry would match.
                if (ipString == "127.0.0.1")
                {
                    // Return empty due to local IP address alone.
                    return "";   
                }
                string IpAddressWithSpace = ipString.Replace(".", " ");
                if (CountWords(IpAddressWithSpace) == 4)
                {
                    string[] strWord = new string[4];
                    strWord = GetWords(IpAddressWithSpace);
                    if (strWord[0].Length < 4 && strWord[1].Length < 4 && strWord[2].Length < 4 && strWord[3].Length < 4)
                    {
                        try
                        {
                            // Four dot-separated parts, each a number of up to three digits, pick
                            // out an IPv4 address. IPv6 entries are skipped.
                            if (System.Convert.ToInt16(strWord[0]) < 1000 && System.Convert.ToInt16(strWord[1]) < 1000 && System.Convert.ToInt16(strWord[2]) < 1000 && System.Convert.ToInt16(strWord[3]) < 1000)
                            {
                                string IpAddress = ipString;
                                return IpAddress;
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

        private string ProperSqlString(string text, int maxLength)
        {
            // Replaces potential dangerous characters for SQL inserts or updates with other 
            // characters to prevent SQL injection attacks. 
            // If text is longer than maxlength it is cut off.

            // Check for empty string.
            if (text == null)
            {
                return "";
            }

            // Replace ' with a similar char.
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");

            // Replace { with ( and } with ) to prevent escape syntax.
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            // Check if text is longer than the max length is ntended.
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }

        private string ProperSqlString(string text)
        {
            // Override function.
            return ProperSqlString(text, 999999999);
        }

        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Calculates the price for the entiere order rounda to whole integers.
            discount = (100 - discount) / 100;

            double double_Dummy;
            // A day count below 1 means the interval is in months, out of 12. Otherwise it is in
            // days, out of 366.
            if (billIntervallDays < 1)
            {
                double_Dummy = (amount * billIntervall * price * discount / 12);
            }
            else
            {
                double_Dummy = (amount * billIntervallDays * price * discount / 366);
            }
            // Rounds toward zero to cents, because Int64 conversion of the value times 100 rounds.
            // Example: 12.345 gives 1234.5, then 1234 (banker's rounding), so 12.34.
            return (System.Convert.ToDouble(System.Convert.ToInt64(double_Dummy * 100)) / 100);
        }

        private double CalculatePriceInclVat(double price, double vat)
        {
            // Calculates the price adding the vat.
            return (vat + 100) * price / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Calculates the price without the vat.
            return 100 / (vat + 100) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // Calculates the amount of vat that is included in the price and round of to two decimals.
            return (System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100 * 100)) / 100);
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // used int agreements template
            return (System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100);
        }

        /// <summary>
        /// The array helpers below return a copy that is longer by increase. New slots hold an
        /// empty string, 0, false or, for dates, the current time.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int int_A;
            string[] strNewArray;
            int lngIndex = oldArray.Length;
            // Resize new array.
            strNewArray = new string[lngIndex + increase];
            // Copy old array elements to new array.
            for (int_A = 0; int_A < oldArray.Length; int_A++)
            {
                strNewArray[int_A] = oldArray[int_A];
            }
            // Check and provide defualt if empty.
            for (int_A = oldArray.Length; int_A < strNewArray.Length; int_A++)
            {
                strNewArray[int_A] = "";
            }
            return strNewArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int int_A;
            int[] intNewArray;
            int lngIndex = oldArray.Length;
            // Resize new array.
            intNewArray = new int[lngIndex + increase];
            // Copy old array elements to new array.
            for (int_A = 0; int_A < oldArray.Length; int_A++)
            {
                intNewArray[int_A] = oldArray[int_A];
            }
            // Check and provide defualt if empty.
            for (int_A = oldArray.Length; int_A < intNewArray.Length; int_A++)
            {
                intNewArray[int_A] = 0;
            }
            return intNewArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int sin_Named;
            short[] sin_New;
            int lngIndex = oldArray.Length;
            // Resize new array.
            sin_New = new short[lngIndex + increase];
            // Copy old array elements to new array.
            for (sin_Named = 0; sin_Named < oldArray.Length; sin_Named++)
            {
                sin_New[sin_Named] = oldArray[sin_Named];
            }
            // Check and provide defualt if empty.
            for (sin_Named = oldArray.Length; sin_Named < sin_New.Length; sin_Named++)
            {
                sin_New[sin_Named] = 0;
            }
            return sin_New;
        }

        private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
        {
            int int_A;
            Int64[] lng_NewArray;
            int lngIndex = oldArray.Length;
            // Resize new array.
            lng_NewArray = new Int64[lngIndex + increase];
            // Copy old array elements to new array.
            for (int_A = 0; int_A < oldArray.Length; int_A++)
            {
                lng_NewArray[int_A] = oldArray[int_A];
            }
            // Check and provide defualt if empty.
            for (int_A = oldArray.Length; int_A < lng_NewArray.Length; int_A++)
            {
                lng_NewArray[int_A] = 0;
            }
            return lng_NewArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int int_A;
            bool[] blnNewArray;
            int lngIndex = oldArray.Length;
            // Resize new array.
            blnNewArray = new bool[lngIndex + increase];
            // Copy old array elements to new array.
            for (int_A = 0; int_A < oldArray.Length; int_A++)
            {
                blnNewArray[int_A] = oldArray[int_A];
            }
            // Check and provide defualt if empty.
            for (int_A = oldArray.Length; int_A < blnNewArray.Length; int_A++)
            {
                blnNewArray[int_A] = false;
            }
            return blnNewArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int int_A;
            DateTime[] dbl_NewArray;
            int lngIndex = oldArray.Length;
            // Resize new array.
            dbl_NewArray = new DateTime[lngIndex + increase];
            // Copy old array elements to new array.
            for (int_A = 0; int_A < oldArray.Length; int_A++)
            {
                dbl_NewArray[int_A] = oldArray[int_A];
            }
            // Check and provide defualt if empty.
            for (int_A = oldArray.Length; int_A < dbl_NewArray.Length; int_A++)
            {
                DateTime dtmDateTime = DateTime.Now;
                dbl_NewArray[int_A] = dtmDateTime;
            }
            return dbl_NewArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int int_A;
            double[] dbl_NewArray;
            int lngIndex = oldArray.Length;
            // Resize new array.
            dbl_NewArray = new double[lngIndex + increase];
            // Copy old array elements to new array.
            for (int_A = 0; int_A < oldArray.Length; int_A++)
            {
                dbl_NewArray[int_A] = oldArray[int_A];
            }
            // Check and provide defualt if empty.
            for (int_A = oldArray.Length; int_A < dbl_NewArray.Length; int_A++)
            {
                dbl_NewArray[int_A] = 0;
            }
            return dbl_NewArray;
        }

        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            // Get agreement end date. 
            // This function does not return the automatically adjusted agreement end date.

            // Check.
            if (!canceled)
            {
                // An agreement that is not canceled gets a far-off end, length*100 months, which
                // works as open-ended.
                return agreementStart.AddMonths(length * 100);
            }
            System.DateTime EndDate = agreementStart.AddMonths(length);
            System.DateTime CancelDateEnd = cancelDate.AddMonths(cancelTime);
            short i;
            // Extends the end by whole periods until it reaches the cancel date plus notice. 999
            // passes cap the loop. A length of 0 never moves the end.
            for (i = 0; i < 999; i++)
            {
                if (CancelDateEnd > EndDate)
                {
                    EndDate = agreementStart.AddMonths(length * (i + 2));
                }
            }
            return EndDate;
        }

        private void NoUserAccessMessage()
        {
            string str_Message;

            if (selectedLanguage == "en")
            {
                str_Message = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                str_Message = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                str_Message = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                str_Message = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                str_Message = "Användaren saknar behörighet.";
            }
            MessageBox.Show(str_Message, strStandard_Message,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string GetStringFromInternetAddress(string address)
        {
            // Takes strings that include http:// (Internet address) and removes those characters.
            // This is done to enable grouping of specific sites that are assigned
            // several addresses that refer to the same site with the same content.
            // Input: address, e.g. a web address, or an email address (All email adresses will start with company- or individual name).

            // Check empty string (or no points included).
            string oldAddress = address;
            // A text with no point is returned as it is. A null address throws here.
            if (!address.Contains("."))
            {
                return address;
            }

            // Check email adress.
            address = address.Replace(".", " ");
            short i;
            for (i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    // For an email address, only the part before @ is kept.
                    address = address.Substring(0, i);
                    break;
                }
            }

            if (String.IsNullOrEmpty(address.Trim()))
            {
                // Internet address.
                return oldAddress;
            }

            string[] strWord = GetWords(address, " ");
            string str_InternetAddress = "";
            for (i = 0; i < strWord.Length; i++)
            {
                // Words of four characters or fewer, and words holding ':', '/' or ',', are
                // dropped, so short parts such as "www" and "com" and the scheme are removed.
                if (strWord[i].Length > 4 && !strWord[i].Contains(":") && !strWord[i].Contains("/") && !strWord[i].Contains(","))
                {
                    if (str_InternetAddress != "")
                    {
                        str_InternetAddress = str_InternetAddress + " ";
                    }
                    str_InternetAddress = str_InternetAddress + strWord[i];
                }
            }
            if (str_InternetAddress == "")
            {
                return oldAddress;
            }
            else
            {
                return str_InternetAddress;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            // Here the data is saved into an error log file. 

            FileStream objFileStream = null;
            BinaryWriter writer;
            int int_SaveAttempt = 0;

            // Retries up to maxSaveAttempts times, waiting timeBetweenSaveLoad between tries, to
            // ride out a file held by another writer.
            while (int_SaveAttempt < maxSaveAttempts)
            {
                try
                {
                    // Each entry appends three length-prefixed strings written by BinaryWriter.
                    // Readers must read them back in the same order.
                    objFileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writer = new BinaryWriter(objFileStream);
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    objFileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // If the FileStream constructor failed, objFileStream is still null. The
                        // resulting exception is swallowed here.
                        objFileStream.Close();
                    }
                    catch (Exception)
                    {
                        // Do not callstack.
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                int_SaveAttempt++;
            }
            try
            {
                objFileStream.Close();
            }
            catch (Exception)
            {
                // Do not callstack.
            }
            return false;
        }

        public void ProcessStart()
        {
            // Sets hour glass cursor.
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            // Sets default cursor.
            this.Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool bln_Dummy = true;
            string str_Char = "";

            // Get major or minor sing.
            string str_Double = System.Convert.ToString(1.2);
            // Finds the culture's decimal separator, so the converted strings parse in this
            // culture.
            if (str_Double.Contains(",") == bln_Dummy)
            {
                // Sv.
                str_Char = ",";
            }
            if (str_Double.Contains(".") == bln_Dummy)
            {
                // En.
                str_Char = ".";
            }

            // Local currency.
            double dblVat_LocalCurrency = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", str_Char).Replace(".", str_Char));
            double dblPriceExcl_LocalCurrency = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", str_Char).Replace(".", str_Char));
            double dblPriceIncl_LocalCurrency = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", str_Char).Replace(".", str_Char));

            // Calculate round off.

            double dblRoundOff = dblPriceIncl_LocalCurrency - dblVat_LocalCurrency - dblPriceExcl_LocalCurrency;
            if (dblRoundOff > 0)
            {
                // Nudges the value away from zero, so later rounding does not drop a half-unit
                // difference.
                dblRoundOff = dblRoundOff + 0.00001;
            }
            else if (dblRoundOff < 0)
            {
                dblRoundOff = dblRoundOff - 0.00001;
            }
            return dblRoundOff;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            bool bln_True = true;
            byte z;

            // Check so that invalid characters are not included in an email address or URL.

            byte[] b = Encoding.ASCII.GetBytes(@string);

            for (int i = 0; i < b.Length; i++)
            {
                z = b[i];

                /*
                From https://www.coreformat.com/url-encoder

                American Standard Code for Information Interchange

                Source of table.
                https://en.wikipedia.org/wiki/Percent-encoding

                Values above 127 and below 192 should therefore mostly not be used. However, ASCII has a lot of
                control characters in the table - which is seldom used. Because of all the control codes both 
                uppercase and lowercase characters should be accepted. Otherwise it is hard to know what to interprete as contol characters
                and which ones that are genuine lower case characters.

                21 hex = 33 dec = !
                2a hex = 42 dec = *
                2d hex = 45 dec = -
                2e hex = 46 dec = . (Also in URL:s)
                2f hex = 47 dec = /
                3d hex = 61 dec = =
                3f hex = 63 dec = ?
                */

                if (z == 46 ||
                    (z >= 65 && z <= 90) ||
                    (z >= 97 && z <= 122) ||
                    (z >= 48 && z <= 57) ||
                    z == 33 ||
                    (z >= 35 && z <= 39) ||
                    z == 42 || z == 43 || z == 45 || z == 47 || z == 61 || z == 63
                    )
                {
                    continue;
                }
                else if (email == bln_True && z == 64)
                {
                    // Only @ allowed in an email adress.
                    continue;
                }
                else if (z == 140 || z == 142 || z == 156 || z == 158 || z == 159)
                {
                    // Included characters.
                    continue;
                }
                else if ((z >= 94 && z <= 96) || (z >= 123 && z <= 126))
                {
                    // Included characters.
                    continue;
                }
                else if (z >= 192)
                {
                    continue;
                }
                return false;
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // Alias.
            return CheckValidInternetCharacters(@string, true);
        }

        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            const int intLimit1 = 20;
            const int intLimit2 = 200;
            const int intLimit3 = 2000;
            const int intLimit4 = 20000;
            const int intLimit5 = 200000;

            const int intValue1 = 1;
            const int intValue2 = 10;
            const int intValue3 = 100;
            const int intValue4 = 1000;
            const int intValue5 = 10000;
            
            // The step grows with the value. Example: 150 steps by 10, 5000 steps by 1000. At
            // 200000 and above, Increment stays as it was.
            if (numericUpDown.Value < intLimit1)
            {
                numericUpDown.Increment = intValue1;
            }
            else if (numericUpDown.Value < intLimit2)
            {
                numericUpDown.Increment = intValue2;
            }
            else if (numericUpDown.Value < intLimit3)
            {
                numericUpDown.Increment = intValue3;
            }
            else if (numericUpDown.Value < intLimit4)
            {
                numericUpDown.Increment = intValue4;
            }
            else if (numericUpDown.Value < intLimit5)
            {
                numericUpDown.Increment = intValue5;
            }
        }

        // Standard use of colors.
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        private string RemoveInitialZeros(string @string)
        {
            // Removes initial zeros e.g. "001" returns "1", "000" returns "".

            // Remove empty spaces before checking.
            @string = @string.Trim();
            int int_Dummy;
            int int_Length = @string.Length;
            int_Dummy = 0;
            for (int i = 0; i < int_Length; i++)
            {
                // Stops at the first character that is not '0'. A string of all zeros ends up
                // empty.
                if (@string.Length <= 0 || @string.Substring(0, 1) != "0")
                {
                    break;
                }
                else
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    int_Dummy = int_Dummy + 1;
                    if (int_Dummy >= int_Length)
                    {
                        break;
                    }
                }
            }
            return @string;
        }
    }
}
