/*
 * Helpers for the ExportListOffer form fall into a few groups. Some keep a form inside the desktop
 * work area and scale its minimum size. Others parse digits or decimals out of free text with
 * optional clamping, compute a modulus-11 check digit, do price and VAT arithmetic rounded to two
 * decimals, grow arrays and work out agreement end dates. The rest show localized messages and
 * read environment details. They share form state such as selectedLanguage, autoScaleRatioX/Y,
 * colorChangedText, binDirectory and the save-retry settings. The overloads of GetMod11,
 * GetIntFromString and GetDoubleFromString all funnel into one full-parameter version, and
 * GetInformationIpAddress logs through SaveErrorLogEntry.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Net;

namespace Ekonomi
{
    public partial class ExportListOffer : Form
    {
        /// <summary>
        /// Moves and shrinks the given form so it fits the desktop, then, when the form can be
        /// resized, raises its minimum size by a share of the auto-scale growth. The desktop width
        /// is the sum of every screen's working-area width, while the height is the primary
        /// screen's working-area height, so screens are treated as side by side. If no screen
        /// reports Primary the height stays 700. ratioX and ratioY set how much of the extra scale
        /// is applied.
        /// </summary>
        private void CheckFormValues( Form form, double ratioX, double ratioY )
        {
            Boolean locationIsFound = true;
            string strMessage;
            int i = 700;
            int desktopWidth = 0;
            int desktopHeight;
            foreach ( var screen in System.Windows.Forms.Screen.AllScreens )
            {
                // locationIsFound is true, so this picks out the primary screen.
                if ( screen.Primary == locationIsFound )
                {
                    desktopHeight = screen.WorkingArea.Height;
                    i = desktopHeight;
                }
                desktopWidth = screen.WorkingArea.Width + desktopWidth;
            }
            // A form whose top-left corner lies within 3 pixels of the right or bottom desktop
            // edge, or beyond it, counts as lost; the user is asked before it is moved back to (3,
            // 3).
            if ( desktopWidth < form.Location.X + 3 || i < form.Location.Y + 3 )
            {
                // The prompt text follows selectedLanguage; any value other than the four checked
                // falls through to the last text.
                if ( selectedLanguage == "en" )
                {
                    strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else
                {
                    if ( selectedLanguage == "no" )
                    {
                        strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                    }
                    else
                    {
                        if ( selectedLanguage == "de" )
                        {
                            strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                        }
                        else
                        {
                            if ( selectedLanguage == "fi" )
                            {
                                strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                            }
                            else
                            {
                                strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                            }
                        }
                    }
                }
                // Answering No leaves the form where it is and skips every later step, including
                // the size and minimum-size changes.
                if ( MessageBox.Show( this, strMessage, GetMessageTitle( strMessage ), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
                {
                    return;
                }
                form.Location = new System.Drawing.Point( 3, 3 );
            }
            // Pulls the right edge back inside the summed width; a form wider than the desktop
            // gets X = 3 rather than a negative value and is narrowed further below.
            if ( form.Width + form.Location.X > desktopWidth )
            {
                int maximumX = desktopWidth - form.Width;
                if ( maximumX < 3 )
                {
                    maximumX = 3;
                }
                form.Location = new System.Drawing.Point( maximumX, form.Location.Y );
            }
            // Same clamp for the bottom edge against the primary screen's working height.
            if ( form.Height + form.Location.Y > i )
            {
                int maximumY = i - form.Height;
                if ( maximumY < 3 )
                {
                    maximumY = 3;
                }
                form.Location = new System.Drawing.Point( form.Location.X, maximumY );
            }
            // VirtualScreen can start left of or above zero when a screen sits on that side; a
            // corner past that start is reset to 3.
            if ( form.Location.X < SystemInformation.VirtualScreen.Left )
            {
                form.Location = new System.Drawing.Point( 3, form.Location.Y );
            }
            if ( form.Location.Y < SystemInformation.VirtualScreen.Top )
            {
                form.Location = new System.Drawing.Point( form.Location.X, 3 );
            }
            // Shrinks to the desktop size minus a 3-pixel margin on each side, but never below
            // MinimumSize, so a form with a larger minimum can still overflow.
            if ( form.Width > desktopWidth )
            {
                int maximumWidth = desktopWidth - 6;
                if ( maximumWidth < form.MinimumSize.Width )
                {
                    maximumWidth = form.MinimumSize.Width;
                }
                form.Size = new System.Drawing.Size( maximumWidth, form.Height );
            }
            if ( form.Height > i )
            {
                int maximumHeight = i - 6;
                if ( maximumHeight < form.MinimumSize.Height )
                {
                    maximumHeight = form.MinimumSize.Height;
                }
                form.Size = new System.Drawing.Size( form.Width, maximumHeight );
            }
            // Minimum-size scaling runs only when an auto-scale ratio grew and the form is
            // resizable in some direction, meaning its minimum and maximum sizes differ. Only the
            // part of the growth above 1 is scaled: with autoScaleRatioX 1.5 and ratioX 0.25,
            // ratioMinimumX is 0.5 × 0.25 + 1 = 1.125, so a minimum width of 400 becomes 450.
            if ( autoScaleRatioX > 1 || autoScaleRatioY > 1 )
            {
                if ( form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height )
                {
                    double ratioMinimumX = (autoScaleRatioX - 1) * ratioX + 1;
                    double ratioMinimumY = (autoScaleRatioY - 1) * ratioY + 1;

                    int newMinimumWidth = form.MinimumSize.Width;
                    int newMinimumHeight = form.MinimumSize.Height;
                    // A dimension whose minimum equals its maximum is fixed and keeps its minimum.
                    if ( form.MinimumSize.Width != form.MaximumSize.Width )
                    {
                        // Find minimum width
                        newMinimumWidth = Convert.ToInt32( Convert.ToDouble( form.MinimumSize.Width ) * ratioMinimumX );
                        // The new minimum is capped at the maximum, but a maximum of 0 means no
                        // limit for a WinForms form, so then the scaled value is kept.
                        if ( newMinimumWidth > form.MaximumSize.Width )
                        {
                            if ( form.MaximumSize.Width > 0 )
                            {
                                newMinimumWidth = form.MaximumSize.Width;
                            }
                        }

                    }
                    if ( form.MinimumSize.Height != form.MaximumSize.Height )
                    {
                        // Find minimum height
                        newMinimumHeight = Convert.ToInt32( Convert.ToDouble( form.MinimumSize.Height ) * ratioMinimumY );
                        if ( newMinimumHeight > form.MaximumSize.Height )
                        {
                            if ( form.MaximumSize.Height > 0 )
                            {
                                newMinimumHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // Both dimensions are written together; a dimension that was skipped keeps its
                    // old minimum.
                    form.MinimumSize = new System.Drawing.Size( newMinimumWidth, newMinimumHeight );
                }
            }
        }
        
        /// <summary>
        /// Default scaling applies a quarter of the horizontal and half of the vertical auto-scale
        /// growth to the minimum size.
        /// </summary>
        private void CheckFormValues( Form form )
        {
            CheckFormValues( form, 0.25, 0.50 );
        }
        
        /// <summary>
        /// Computes a modulus-11 check digit. Both inputs pass through OnlyKeepNumbersInString
        /// first, and an empty number gives an empty string. The result is 11 minus the remainder
        /// of the weighted sum; a remainder of 0 gives "0" and a result of 10 gives charX.
        /// </summary>
        private string GetMod11( string number, string multipliers, string charX )
        {
            multipliers = OnlyKeepNumbersInString( multipliers );
            number = OnlyKeepNumbersInString( number );
            if ( string.IsNullOrEmpty( number ) )
            {
                return "";
            }
            // A short multiplier string is repeated by doubling until it covers every digit, so
            // "21" becomes "2121" for a four-digit number; surplus characters are ignored.
            if ( multipliers.Length > 0 )
            {
                while ( multipliers.Length < number.Length )
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] digits = new int[number.Length];
            {
                var loopTo1 = digits.Length - 1;
                for ( int i = 0; i <= loopTo1; i++ )
                {
                    digits[i] = 0;
                }
            }
            {
                // digits[0] holds the rightmost digit, so weights are applied from right to left.
                var loopTo2 = (Int16)(number.Length - 1);
                for ( Int16 i = 0; i <= loopTo2; i++ )
                {
                    digits[i] = Convert.ToInt32( number.Substring( number.Length - i - 1, 1 ) );
                }
            }
            Int16 x = 2;
            int y = 0;
            // Without multipliers the weights cycle 2, 3, 4, 5, 6, 7, 2, and so on from the right.
            // For "123" the sum is 3×2 + 2×3 + 1×4 = 16.
            if ( multipliers == "" )
            {
                {
                    var loopTo3 = (Int16)(digits.Length - 1);
                    for ( Int16 i = 0; i <= loopTo3; i++ )
                    {
                        y = digits[i] * x + y;
                        x = (Int16) (x + 1);
                        x = x <= 7 ? x : (Int16)2;
                    }
                }
            }
            else
            {
                {
                    // With multipliers, the first multiplier character weights the rightmost
                    // digit.
                    var loopTo4 = (Int16)(digits.Length - 1);
                    for ( Int16 i = 0; i <= loopTo4; i++ )
                    {
                        y = Convert.ToInt32( multipliers.Substring( i, 1 ) ) * digits[i] + y;
                    }
                }
            }
            // z minus the integer quotient y / 11 is the fractional part of y / 11, which is
            // remainder / 11; a value near zero means the sum divides evenly by 11.
            double z = Convert.ToDouble( y ) / 11;
            double decimals = z - Convert.ToDouble( y / 11 );
            if ( decimals < 0.001 && decimals > -0.001 )
            {
                return "0";
            }
            // 11 − fraction × 11 equals 11 − remainder, and Convert.ToInt16 rounds away the
            // floating error. For the sum 16 the remainder is 5, giving "6".
            decimals = 11 - decimals * 11;
            if ( Convert.ToInt16( decimals ) == 10 )
            {
                return charX;
            }
            return Convert.ToInt16( decimals ).ToString();
        }
        
        /// <summary>
        /// Uses "X" when the check value comes out as 10.
        /// </summary>
        private string GetMod11( string number, string multipliers )
        {
            return GetMod11( number, multipliers, "X" );
        }
        
        /// <summary>
        /// Uses the fixed weight cycle 2 to 7 and "X" for a check value of 10.
        /// </summary>
        private string GetMod11( string number )
        {
            return GetMod11( number, "", "X" );
        }
        
        /// <summary>
        /// Passing max 0 means the value is only filtered and never clamped.
        /// </summary>
        private string GetIntFromString( string @string, bool allowNegative )
        {
            return GetIntFromString( @string, allowNegative, 0 );
        }
        
        /// <summary>
        /// Digits only, no minus sign and no clamping.
        /// </summary>
        private string GetIntFromString( string @string )
        {
            return GetIntFromString( @string, false, 0 );
        }
        
        /// <summary>
        /// Keeps only the digits, plus a leading minus sign, and then clamps the value to the range
        /// min..max. A minus sign is kept only when it is the first character after trimming and
        /// allowNegative is set or min is below 0.
        /// </summary>
        private string GetIntFromString( string @string, bool allowNegative, long max, long min )
        {
            Boolean allowNegativeIsTrue = true;
            @string = @string.Trim();
            string @char;
            string returnString = "";
            bool negativeIsUsed;
            // A minus sign is allowed when the range reaches below zero or the caller asks for
            // negatives.
            if ( min < 0 || allowNegative )
            {
                negativeIsUsed = true;
            }
            else
            {
                negativeIsUsed = false;
            }
            {
                var loopTo = (Int16)(@string.Length - 1);
                for ( Int16 i = 0; i <= loopTo; i++ )
                {
                    @char = @string.Substring( i, 1 );
                    // The minus sign counts only at index 0 of the trimmed text, so "abc-12" loses
                    // it and gives "12", while "-12abc" keeps it and gives "-12".
                    if ( @char == "0" || @char == "1" || @char == "2" || @char == "3" || @char == "4" || @char == "5" || @char == "6" || @char == "7" || @char == "8" || @char == "9" || ( @char == "-" && negativeIsUsed == allowNegativeIsTrue && i == 0 ) )
                    {
                        returnString = returnString + @char;
                    }
                }
            }
            // Parsing and clamping happen only when a bound is set. Text that fails to parse, such
            // as "" or a lone "-", or that lies outside the Int64 range, leaves 0 before the
            // clamp. Without a bound leading zeros survive ("007"), while with one the result is
            // reformatted ("7").
            if ( max > 0 || min < 0 )
            {
                long intNumber = 0;
                try
                {
                    intNumber = Convert.ToInt64( returnString );
                }
                catch ( Exception ex )
                {
                }
                // Example: " -45 " with allowNegative, max 40 and min −40 filters to "-45" and is
                // raised to "-40".
                if ( intNumber > max )
                {
                    intNumber = max;
                }
                else if ( intNumber < min )
                {
                    intNumber = min;
                }
                returnString = intNumber.ToString();
            }
            return returnString;
        }
        
        /// <summary>
        /// Builds a symmetric range −max..max when negatives are allowed, otherwise 0..max. With
        /// max 0 both bounds are 0, so the four-parameter version skips clamping.
        /// </summary>
        private string GetIntFromString( string @string, bool allowNegative, long max )
        {
            var allowNegativeIsTrue = true;
            if ( allowNegative == allowNegativeIsTrue )
            {
                return GetIntFromString( @string, allowNegative, max, -max );
            }
            else
            {
                return GetIntFromString( @string, allowNegative, max, 0 );
            }
        }
        
        /// <summary>
        /// Passing max 0 returns the filtered text without parsing or clamping.
        /// </summary>
        private string GetDoubleFromString( string @string, bool allowNegative )
        {
            return GetDoubleFromString( @string, allowNegative, 0 );
        }
        
        private string GetDoubleFromString( string @string )
        {
            return GetDoubleFromString( @string, false );
        }
        
        /// <summary>
        /// Filters text down to digits, a minus sign at index 0 when allowNegative is set, and the
        /// first comma or point; later separators are dropped, so "1.234,5" becomes "1.2345". With
        /// max 0 that filtered text is returned as is, with the separator as typed. Otherwise it is
        /// parsed and clamped.
        /// </summary>
        private string GetDoubleFromString( string @string, bool allowNegative, double max )
        {
            bool allowNegativeIsTrue = true;
            @string = @string.Trim();
            string @char;
            string returnString = "";
            double @decimal;
            Int16 i;
            bool @decimalisUsed = false;
            {
                var loopTo = (Int16)(@string.Length - 1);
                for ( i = 0; i <= loopTo; i++ )
                {
                    @char = @string.Substring( i, 1 );
                    if ( @char == "0" || @char == "1" || @char == "2" || @char == "3" || @char == "4" || @char == "5" || @char == "6" || @char == "7" || @char == "8" || @char == "9" || ( @char == "-" && allowNegative == allowNegativeIsTrue && i == 0 ) || ( ( @char == "," || @char == "." ) && @decimalisUsed == false ) )
                    {
                        returnString = returnString + @char;
                        if ( ( @char == "," || @char == "." ) )
                        {
                            @decimalisUsed = true;
                        }
                    }
                }
            }
            if ( max != 0 )
            {
                string decimalChar = 12.34.ToString();
                if ( decimalChar.Contains( "," ) )
                {
                    returnString = returnString.Replace( ".", "," );
                }
                else if ( decimalChar.Contains( "." ) )
                {
                    returnString = returnString.Replace( ",", "." );
                }
                // Text that does not parse, an empty string included, becomes 0 before clamping.
                @decimal = 0;
                try
                {
                    @decimal = Convert.ToDouble( returnString );
                }
                catch ( Exception ex )
                {
                }
                if ( @decimal > max )
                {
                    @decimal = max;
                }
                // The lower bound is −max when negatives are allowed and 0 otherwise. Example:
                // "12,75" with max 10 gives 10, formatted with the culture's separator.
                if ( allowNegative == allowNegativeIsTrue )
                {
                    if ( @decimal < -max )
                    {
                        @decimal = -max;
                    }
                }
                else if ( allowNegative == false )
                {
                    if ( @decimal < 0 )
                    {
                        @decimal = 0;
                    }
                }
                returnString = @decimal.ToString();
            }
            return returnString;
        }
        
        /// <summary>
        /// Tells whether text is a whole number. Under 12 characters it must parse as an Int64
        /// greater than 0, so "0", "-5" and "" give false. Longer text is checked in blocks of ten
        /// characters, each of which must parse as Int64; there is no positivity test on that path.
        /// </summary>
        private bool CheckIntString( string @string )
        {
            if ( @string.Length < 12 )
            {
                try
                {
                    Int64 integer = Convert.ToInt64( @string );
                    if ( integer > 0 )
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch ( Exception ex )
                {
                }
                return false;
            }
            else
            {
                // The block count is length / 10 + 1, and the padding keeps the last block ten
                // characters long. A 25-character string yields 3 blocks covering positions 0 to
                // 29, the last five of them padding zeros.
                Int16 loopCounter = (Int16)(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                {
                    var loopTo = (Int16)(loopCounter - 1);
                    for ( Int16 i = 0; i <= loopTo; i++ )
                    {
                        var check = @string.Substring( i * 10, 10 );
                        try
                        {
                            var test = Convert.ToInt64( check );
                        }
                        catch ( Exception ex )
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        
        /// <summary>
        /// Removes every selected item, then selects the item that moved into the lowest removed
        /// slot, or the last item when that slot is past the end, and gives the list focus. When
        /// nothing was selected, the last item becomes selected; an emptied list gets no selection.
        /// </summary>
        private void RemoveSelectedItems( ListView listView )
        {
            Boolean itemIsSelected = true;
            int selectedItemIndex;
            int lastIndex = listView.Items.Count - 1;
            {
                var loopTo = listView.Items.Count - 1;
                // Walks backwards so each RemoveAt only shifts items that were already visited.
                for ( selectedItemIndex = loopTo; selectedItemIndex >= 0; selectedItemIndex += -1 )
                {
                    if ( listView.Items[selectedItemIndex].Selected == itemIsSelected )
                    {
                        // lastIndex keeps the lowest index removed. With five items and indexes 1
                        // and 3 selected, 3 and then 1 are removed, lastIndex is 1, and the item
                        // formerly at index 2 becomes selected.
                        lastIndex = selectedItemIndex >= lastIndex ? lastIndex : selectedItemIndex;
                        listView.Items.RemoveAt( selectedItemIndex );
                    }
                }
            }
            if ( listView.Items.Count >= 1 )
            {
                if ( listView.Items.Count - 1 < lastIndex )
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[lastIndex].Selected = true;
                }
                listView.Select();
            }
        }
        
        /// <summary>
        /// Describes the running OS as the platform, then major.minor.revision.build, plus a
        /// product name for known version numbers. Version 6.1 with build 7601 and revision 0 gives
        /// "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)". Any platform other than the three
        /// tested is labelled "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string OSVersion;
            Int16 oSMinor;
            int oSServicePack;
            PlatformID PlatformID = Environment.OSVersion.Platform;
            if ( PlatformID == PlatformID.Win32NT )
            {
                OSVersion = "Win32NT";
            }
            else if ( PlatformID == PlatformID.Win32S )
            {
                OSVersion = "Win32S";
            }
            else if ( PlatformID == PlatformID.Win32Windows )
            {
                OSVersion = "Win32Windows";
            }
            else
            {
                OSVersion = "WinCE";
            }
            System.Version vi = Environment.OSVersion.Version;
            if ( vi is object )
            {
                Int16 oSBuild = (Int16)vi.Build;
                Int16 oSMajor = (Int16)vi.Major;
                oSMinor = (Int16)vi.Minor;
                oSServicePack = vi.Revision;
                // The revision is written before the build number.
                OSVersion = OSVersion + " " + oSMajor.ToString() + "." + oSMinor.ToString() + "." + oSServicePack.ToString() + "." + oSBuild.ToString();
                // Names are added only for exact matches, and some also require a specific build,
                // so version 5.1 with any build other than 2600 gets no name.
                if ( oSMajor == 4 )
                {
                    if ( oSMinor == 1 )
                    {
                        OSVersion = OSVersion + " (WinNT)";
                    }
                    else if ( oSMinor == 10 )
                    {
                        OSVersion = OSVersion + " (Windows 98)";
                    }
                    else if ( oSMinor == 90 )
                    {
                        OSVersion = OSVersion + " (Windows Me)";
                    }
                }
                else if ( oSMajor == 5 )
                {
                    if ( oSMinor == 0 )
                    {
                        OSVersion = OSVersion + " (Windows 2000)";
                    }
                    else if ( oSMinor == 1 )
                    {
                        if ( oSBuild == 2600 )
                        {
                            OSVersion = OSVersion + " (Windows XP)";
                        }
                    }
                    else if ( oSMinor == 2 )
                    {
                        if ( oSBuild == 3790 )
                        {
                            OSVersion = OSVersion + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if ( oSMajor == 6 )
                {
                    if ( oSMinor == 0 )
                    {
                        if ( oSBuild == 6000 )
                        {
                            OSVersion = OSVersion + " (Vista / Win2008Server)";
                        }
                    }
                    else if ( oSMinor == 1 )
                    {
                        if ( oSBuild >= 7600 )
                        {
                            OSVersion = OSVersion + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if ( oSMinor == 2 )
                    {
                        OSVersion = OSVersion + " (Windows 8 / Win2012Server)";
                    }
                    else if ( oSMinor == 3 )
                    {
                        OSVersion = OSVersion + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if ( oSMajor == 10 )
                {
                    OSVersion = OSVersion + " (Windows 10)";
                }
            }
            return OSVersion;
        }
        
        /// <summary>
        /// Returns the first IPv4-looking address of this host, or an empty string. A failing
        /// GetHostName is logged through SaveErrorLogEntry; GetHostEntry sits outside the try, so
        /// its exceptions reach the caller.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string ipAddress = "";
            try
            {
                ipAddress = Dns.GetHostName();
            }
            catch ( Exception ex )
            {
                DateTime now = DateTime.Now;
                SaveErrorLogEntry( now, "Exception on System::Net::Dns::GetHostName()", ex.Message );
                return "";
            }
            IPHostEntry hostEntry;
            hostEntry = Dns.GetHostEntry( ipAddress );
            Int16 iIP;
            var loopTo = (Int16)(hostEntry.AddressList.Length - 1);
            for ( iIP = 0; iIP <= loopTo; iIP++ )
            {
                string rowIP = hostEntry.AddressList[iIP].ToString();
                if ( rowIP == "127.0.0.1" )
                {
                    return "";
                }
                // Dots become spaces so CountWords and GetWords can split the address; IPv6 text
                // has no dots and so does not give four words.
                string rowIpBlock = rowIP.Replace( ".", " " );
                if ( CountWords( rowIpBlock ) == 4 )
                {
                    string[] ipBlock = new string[4];
                    ipBlock = GetWords( rowIpBlock );
                    // Each part must be at most three characters and parse as an Int16 below 1000.
                    // A part that fails to parse is caught, and the loop moves on to the next
                    // address.
                    if ( ipBlock[0].Length < 4 && ipBlock[1].Length < 4 && ipBlock[2].Length < 4 && ipBlock[3].Length < 4 )
                    {
                        try
                        {
                            if ( Convert.ToInt16( ipBlock[0] ) < 1000 && Convert.ToInt16( ipBlock[1] ) < 1000 && Convert.ToInt16( ipBlock[2] ) < 1000 && Convert.ToInt16( ipBlock[3] ) < 1000 )
                            {
                                return rowIP;
                            }
                        }
                        catch ( Exception ex )
                        {
                        }
                    }
                }
            }
            return "";
        }
        
        /// <summary>
        /// Prepares text for embedding in SQL: null gives "", apostrophes become acute accents,
        /// braces become parentheses, and the result is cut to maxLength characters.
        /// </summary>
        private string ProperSqlString( string text, int maxLength )
        {
            if ( text == null )
            {
                return "";
            }
            text = text.Replace( "'", "´" );
            text = text.Replace( "'", "´" );
            text = text.Replace( "{", "(" );
            text = text.Replace( "}", ")" );
            if ( text.Length > maxLength )
            {
                text = text.Substring( 0, maxLength );
            }
            return text;
        }
        
        private string ProperSqlString( string text )
        {
            // The limit is large enough to leave ordinary text uncut.
            return ProperSqlString( text, 999999999 );
        }
        
        /// <summary>
        /// Returns the price for one billing period rounded to two decimals, with discount given in
        /// percent. When billIntervallDays is below 1, price is read as a yearly price and
        /// billIntervall as months: price 1200, amount 2, discount 10 and 3 months give 2 × 3 ×
        /// 1200 × 0.9 / 12 = 540. Otherwise the period is counted in days over a 366-day year, so
        /// price 366 for 30 days gives 30.
        /// </summary>
        private double CalculateAgreementPrice( double price, double amount, double discount, double billIntervall, double billIntervallDays )
        {
            discount = ( 100 - discount ) / 100;
            double returnDouble;
            if ( billIntervallDays < 1 )
            {
                returnDouble = amount * billIntervall * price * discount / 12;
            }
            else
            {
                returnDouble = amount * billIntervallDays * price * discount / 366;
            }
            // Convert.ToInt64 rounds to the nearest integer, with exact halves going to the even
            // value, so cents are rounded the same way.
            return Convert.ToDouble( Convert.ToInt64( returnDouble * 100 ) ) / 100;
        }
        
        /// <summary>
        /// vat is a percentage: price 100 at 25 gives 125, unrounded.
        /// </summary>
        private double CalculatePriceInclVat( double price, double vat )
        {
            return ( vat + 100 ) * price / 100;
        }
        
        /// <summary>
        /// Reverses CalculatePriceInclVat without rounding: 125 at 25 gives 100.
        /// </summary>
        private double CalculatePriceExclVat( double priceIncl, double vat )
        {
            return 100 / ( vat + 100 ) * priceIncl;
        }
        
        /// <summary>
        /// Rounds to two decimals: 99.99 at 25 gives 24.9975, which becomes 25.
        /// </summary>
        private double CalculateVat( double price, double vat )
        {
            return Convert.ToDouble( Convert.ToInt64( price * vat / 100 * 100 ) ) / 100;
        }
        
        /// <summary>
        /// Line total after a percentage discount, rounded to two decimals: 19.99 × 3 × 0.85 =
        /// 50.9745 gives 50.97.
        /// </summary>
        private double CalculateServicePrice( double price, double amount, double discount )
        {
            return Convert.ToDouble( Convert.ToInt64( price * amount * ( ( 100 - discount ) / 100 ) * 100 ) ) / 100;
        }
        
        /// <summary>
        /// Returns a new array that is increase elements longer, with the old elements copied in
        /// order and the added slots set to empty strings rather than null. The old array is left
        /// unchanged, so callers must keep the returned one. With increase 0 the fill loop is
        /// skipped and a same-length copy comes back.
        /// </summary>
        private string[] IncreaseStringArray( string[] oldArray, int increase )
        {
            int i;
            int j = oldArray.Length;
            string[] newArray = new string[j + increase];
            {
                var loopTo = oldArray.Length - 1;
                for ( i = 0; i <= loopTo; i++ )
                {
                    newArray[i] = oldArray[i];
                }
            }
            int k = oldArray.Length;
            if ( k < newArray.Length )
            {
                do
                {
                    newArray[k] = "";
                    k = k + 1;
                }
                while ( k < newArray.Length );
            }
            return newArray;
        }
        
        /// <summary>
        /// Same growth pattern as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array( int[] oldArray, int increase )
        {
            int i;
            int j = oldArray.Length;
            int[] newArray = new int[j + increase];
            {
                var loopTo = oldArray.Length - 1;
                for ( i = 0; i <= loopTo; i++ )
                {
                    newArray[i] = oldArray[i];
                }
            }
            int k = oldArray.Length;
            if ( k < newArray.Length )
            {
                do
                {
                    newArray[k] = 0;
                    k = k + 1;
                }
                while ( k < newArray.Length );
            }
            return newArray;
        }
        
        /// <summary>
        /// Same growth pattern for Int16 values, with new slots set to 0.
        /// </summary>
        private Int16[] IncreaseInt16Array( Int16[] oldArray, int increase )
        {
            int i;
            int j = oldArray.Length;
            Int16[] newArray = new Int16[j + increase];
            {
                var loopTo = oldArray.Length - 1;
                for ( i = 0; i <= loopTo; i++ )
                {
                    newArray[i] = oldArray[i];
                }
            }
            int k = oldArray.Length;
            if ( k < newArray.Length )
            {
                do
                {
                    newArray[k] = 0;
                    k = k + 1;
                }
                while ( k < newArray.Length );
            }
            return newArray;
        }
        
        /// <summary>
        /// Same growth pattern for Int64 values, with new slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array( long[] oldArray, int increase )
        {
            int i;
            int j = oldArray.Length;
            long[] newArray = new long[j + increase];
            {
                var loopTo = oldArray.Length - 1;
                for ( i = 0; i <= loopTo; i++ )
                {
                    newArray[i] = oldArray[i];
                }
            }
            int k = oldArray.Length;
            if ( k < newArray.Length )
            {
                do
                {
                    newArray[k] = 0;
                    k = k + 1;
                }
                while ( k < newArray.Length );
            }
            return newArray;
        }
        
        /// <summary>
        /// Same growth pattern for flags, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray( bool[] oldArray, int increase )
        {
            int i;
            int j = oldArray.Length;
            bool[] newArray = new bool[j + increase];
            {
                var loopTo = oldArray.Length - 1;
                for ( i = 0; i <= loopTo; i++ )
                {
                    newArray[i] = oldArray[i];
                }
            }
            int k = oldArray.Length;
            if ( k < newArray.Length )
            {
                do
                {
                    newArray[k] = false;
                    k = k + 1;
                }
                while ( k < newArray.Length );
            }
            return newArray;
        }
        
        /// <summary>
        /// Same growth pattern, but each new slot gets the current time, read once per slot,
        /// instead of DateTime.MinValue.
        /// </summary>
        private DateTime[] IncreaseDateArray( DateTime[] oldArray, int increase )
        {
            int i;
            int j = oldArray.Length;
            DateTime[] newArray = new DateTime[j + increase];
            {
                var loopTo = oldArray.Length - 1;
                for ( i = 0; i <= loopTo; i++ )
                {
                    newArray[i] = oldArray[i];
                }
            }
            int k = oldArray.Length;
            if ( k < newArray.Length )
            {
                do
                {
                    DateTime @null = DateTime.Now;
                    newArray[k] = @null;
                    k = k + 1;
                }
                while ( k < newArray.Length );
            }
            return newArray;
        }

        /// <summary>
        /// Same growth pattern for doubles, with new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray( double[] oldArray, int increase )
        {
            int i;
            int j = oldArray.Length;
            double[] newArray = new double[j + increase];
            {
                var loopTo = oldArray.Length - 1;
                for ( i = 0; i <= loopTo; i++ )
                {
                    newArray[i] = oldArray[i];
                }
            }
            int k = oldArray.Length;
            if ( k < newArray.Length )
            {
                do
                {
                    newArray[k] = 0;
                    k = k + 1;
                }
                while ( k < newArray.Length );
            }
            return newArray;
        }
        
        /// <summary>
        /// Finds the end of the last agreement period an order runs to. An agreement that is not
        /// canceled ends 100 periods after its start. For a canceled one, the cancellation takes
        /// effect cancelTime months after cancelDate, and the end moves forward one whole period of
        /// length months at a time until it is no earlier than that moment.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate( DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime )
        {
            if ( canceled == false )
            {
                return agreementStart.AddMonths( length * 100 );
            }
            else
            {
                Int16 i;
                DateTime lastOrderPeriodEnd = agreementStart.AddMonths( length );
                DateTime agreementCancel = cancelDate.AddMonths( cancelTime );
                var loopTo = (Int16)998;
                // At most 999 steps, so the end reaches at most 1000 periods after start. With
                // length 12, a cancellation at start + 14 months and 3 months' notice takes effect
                // at start + 17, so the end moves from start + 12 to start + 24 and stays there. A
                // length of 0 leaves the end at start.
                for ( i = 0; i <= loopTo; i++ )
                {
                    if ( agreementCancel > lastOrderPeriodEnd )
                    {
                        lastOrderPeriodEnd = agreementStart.AddMonths( length * (i + 2) );
                    }
                }
                return lastOrderPeriodEnd;
            }
        }
        
        /// <summary>
        /// Shows a permission warning in selectedLanguage, falling back to the last text for any
        /// other value, titled with strStandard_Message.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string strWarning;
            if ( selectedLanguage == "en" )
            {
                strWarning = "The user has no permission.";
            }
            else if ( selectedLanguage == "no" )
            {
                strWarning = "Brukeren mangler tillatelse.";
            }
            else if ( selectedLanguage == "de" )
            {
                strWarning = "Brugeren mangler tilladelse.";
            }
            else if ( selectedLanguage == "fi" )
            {
                strWarning = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                strWarning = "Användaren saknar behörighet.";
            }
            MessageBox.Show( strWarning, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information );
        }
       
        /// <summary>
        /// Reduces a web or e-mail address to its distinctive words, and text with no dot comes
        /// back unchanged. Otherwise dots become spaces and everything from the first "@" on is
        /// dropped. Only words longer than four characters and free of ":", "/" and "," are kept,
        /// joined with spaces. If nothing is left, the original address is returned.
        /// </summary>
        private string GetStringFromInternetAddress( string address )
        {
            var originalAddress = address;
            bool dIsFound = false;
            {
                var loopTo = (Int16)(address.Length - 1);
                for ( Int16 i = 0; i <= loopTo; i++ )
                {
                    if ( address.Substring( i, 1 ) == "." )
                    {
                        dIsFound = true;
                        break;
                    }
                }
            }

            if ( dIsFound == false )
            {
                return address;
            }
            address = address.Replace( ".", " " );
            {
                var loopTo1 = (Int16)(address.Length - 1);
                for ( Int16 i = 0; i <= loopTo1; i++ )
                {
                    if ( address.Substring( i, 1 ) == "@" )
                    {
                        // Cutting at "@" keeps only the part before it, so an address starting
                        // with "@" becomes empty and the original is returned below.
                        address = address.Substring( 0, i );
                        break;
                    }
                }
            }
            if ( string.IsNullOrWhiteSpace( address ) )
            {
                return originalAddress;
            }
            string[] addressBlock;
            addressBlock = GetWords( address, " " );
            string returnAddress = "";
            {
                var loopTo2 = (Int16)(addressBlock.Length - 1);
                for ( Int16 i = 0; i <= loopTo2; i++ )
                {
                    // For host parts www, abcdef and com only abcdef is kept; for first.last
                    // before an "@" only first is kept, since last has just four characters.
                    if ( addressBlock[i].Length > 4 && !addressBlock[i].Contains( ":" ) && !addressBlock[i].Contains( "/" ) && !addressBlock[i].Contains( "," ) )
                    {
                        if ( returnAddress != "" )
                        {
                            returnAddress = returnAddress + " ";
                        }
                        returnAddress = returnAddress + addressBlock[i];
                    }
                }
            }
            if ( returnAddress == "" )
            {
                return originalAddress;
            }
            else
            {
                return returnAddress;
            }
        }
        
        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory as three length-prefixed strings from
        /// BinaryWriter: the date formatted for the current culture, internalError and
        /// exceptionError. A failed attempt closes any opened stream, waits timeBetweenSaveLoad and
        /// retries, for up to maxSaveAttempts attempts. Returns true on the first success and false
        /// when all attempts fail.
        /// </summary>
        private bool SaveErrorLogEntry( DateTime dateTime, string internalError, string exceptionError )
        {
            FileStream fileStream = null;
            Int64 slot = 0;
            while ( slot < maxSaveAttempts )
            {
                try
                {
                    // FileMode.Append creates the file when it is missing and positions writes at
                    // its end.
                    fileStream = new FileStream( binDirectory + "ErrorLog.bin", FileMode.Append );
                    var binWriter = new BinaryWriter( fileStream );
                    binWriter.Write( dateTime.ToString() );
                    binWriter.Write( internalError );
                    binWriter.Write( exceptionError );
                    fileStream.Close();
                    return true;
                }
                catch ( Exception ex )
                {
                    try
                    {
                        // fileStream is null when opening itself failed; the resulting exception
                        // is swallowed here.
                        fileStream.Close();
                    }
                    catch ( Exception exc )
                    {
                    }
                    Thread.Sleep( timeBetweenSaveLoad );
                }
                slot = slot + 1;
            }
            try
            {
                // A final close covers a stream left from the last attempt; any error is ignored.
                fileStream.Close();
            }
            catch ( Exception ex )
            {
            }
            return false;
        }

        /// <summary>
        /// Shows the wait cursor over this form until ProcessStop restores the default.
        /// </summary>
        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }
        
        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }
        
        private double GetRoundOffValue( string currency, double dblPriceIncl, double dblPriceExcl, double dblVat )
        {
            Boolean stringContainsTrue = true;
            string decimalChar = "";
            // Formatting 1.2 reveals the culture's decimal separator; if neither character is
            // found, decimalChar stays empty and the separators are removed from the texts.
            string roundOffValueString = Convert.ToString( 1.2 );
            if ( roundOffValueString.Contains( "," ) == stringContainsTrue )
            {
                decimalChar = ",";
            }
            if ( roundOffValueString.Contains( "." ) == stringContainsTrue )
            {
                decimalChar = ".";
            }
            double dblValuePriceIncl, dblPriceExclTmp, dblVatTmp;
            dblVatTmp = dblVat;
            dblVat = Convert.ToDouble(ConvertToPrice( currency, dblVatTmp.ToString(), false, false ).Replace( ",", decimalChar ).Replace( ".", decimalChar ));
            dblPriceExclTmp = dblPriceExcl;
            dblPriceExcl = Convert.ToDouble(ConvertToPrice( currency, dblPriceExclTmp.ToString(), false, false ).Replace( ",", decimalChar ).Replace( ".", decimalChar ));
            dblValuePriceIncl = dblPriceIncl;
            double returnDbl = Convert.ToDouble(ConvertToPrice( currency, dblValuePriceIncl.ToString(), true, false ).Replace( ",", decimalChar ).Replace( ".", decimalChar )) - dblVat - dblPriceExcl;
            // A nonzero result is pushed 0.00001 further from zero, while exactly 0 stays 0.
            if ( returnDbl > 0 )
            {
                returnDbl += 0.00001;
            }
            else if ( returnDbl < 0 )
            {
                returnDbl -= 0.00001;
            }
            return returnDbl;
        }
        
        /// <summary>
        /// Checks that every byte of the ASCII-encoded text falls in an allowed set; the first byte
        /// outside it returns false, and empty text returns true. Byte 64 is allowed only when
        /// email is true.
        /// </summary>
        private bool CheckValidInternetCharacters( string @string, bool email )
        {
            Boolean emailIsTrue = true;
            byte @char;
            byte[] ByteCharArray = Encoding.ASCII.GetBytes( @string );
            int n = ByteCharArray.Length;
            var loopTo = n - 1;
            for ( Int32 i = 0; i <= loopTo; i++ )
            {
                @char = ByteCharArray[i];
                // A byte fails only when it matches none of the listed values or ranges. Each
                // range excludes both ends, so 64 < b < 91 covers 65 to 90.
                if ( ( @char != 46 ) 
                    && !(  64 < @char &  @char < 91  ) 
                    && !(  96 < @char  &  @char < 123 ) 
                    && !(  47 < @char  &  @char < 58  ) 
                    && ( @char != 33 ) 
                    && !(  34 < @char  &  @char < 40  ) 
                    && ( @char != 42  &&  @char != 43  &&  @char != 45  &&  @char != 47 ) 
                    && ( @char != 61 ) 
                    && ( @char != 63 ) 
                    && ( @char != 64  ||  email != emailIsTrue  ) 
                    && !(  93 < @char & @char < 97 ) 
                    && !(  122 < @char & @char < 127 ) 
                    && ( @char != 140  &&  @char != 142  &&  @char != 156  &&  @char != 158  &&  @char != 159 ) 
                    && ( @char < 192 ) )
                {
                    return false;
                }
            }
            return true;
        }
        
        private bool CheckValidInternetCharacters( string @string )
        {
            // E-mail mode, so byte 64 is accepted.
            return CheckValidInternetCharacters( @string, true );
        }
        
        /// <summary>
        /// Sets the step to suit the current size of the value: below 20 the step is 1, below 200
        /// it is 10, below 2000 it is 100, below 20000 it is 1000 and below 200000 it is 10000.
        /// From 200000 up the existing Increment is kept. A value of 150 gets step 10.
        /// </summary>
        private void NumericUpDownSetIncrement( NumericUpDown numericUpDown )
        {
            int decimalsConvert = 20;
            int decimalsConvert1 = 1;
            int incrementConvert = 200;
            int incrementConvert1 = 10;
            int incrementConvert2 = 2000;
            int incrementConvert3 = 100;
            int incrementConvert4 = 20000;
            int incrementConvert5 = 1000;
            int incrementConvert6 = 200000;
            int incrementConvert7 = 10000;
            if ( numericUpDown.Value < decimalsConvert )
            {
                decimal decimalNumber1 = decimalsConvert1;
                numericUpDown.Increment = decimalNumber1;
            }
            else if ( numericUpDown.Value < incrementConvert )
            {
                decimal decimalNumber2 = incrementConvert1;
                numericUpDown.Increment = decimalNumber2;
            }
            else if ( numericUpDown.Value < incrementConvert2 )
            {
                decimal decimalNumber3 = incrementConvert3;
                numericUpDown.Increment = decimalNumber3;
            }
            else if ( numericUpDown.Value < incrementConvert4 )
            {
                decimal decimalNumber4 = incrementConvert5;
                numericUpDown.Increment = decimalNumber4;
            }
            else if ( numericUpDown.Value < incrementConvert6 )
            {
                decimal decimalNumber5 = incrementConvert7;
                numericUpDown.Increment = decimalNumber5;
            }
        }
        
        /// <summary>
        /// Marks the label as edited by giving it colorChangedText.
        /// </summary>
        private void ValidateLabelChange( Label label )
        {
            label.ForeColor = colorChangedText;
        }
        
        /// <summary>
        /// Only the drop-down calendar colours change; the text shown in the box keeps its colour.
        /// </summary>
        private void ValidateDateTimePickerChange( DateTimePicker dateTimePicker )
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        
        /// <summary>
        /// Trims the text and drops leading zeros: "0012" gives "12" and "000" gives an empty
        /// string. The loop is bounded by the trimmed length, so it ends even when every character
        /// is removed.
        /// </summary>
        private string RemoveInitialZeros( string @string )
        {
            @string = @string.Trim();
            int i;
            int charsTotal = @string.Length;
            var loopTo = charsTotal - 1;
            for ( i = 0; i <= loopTo; i++ )
            {
                if ( @string.Length > 0 )
                {
                    if ( @string.Substring( 0, 1 ) == "0" )
                    {
                        @string = @string.Substring( 1, @string.Length - 1 );
                    }
                    else
                    {
                        break;
                    }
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
