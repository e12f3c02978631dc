/*
 * Helpers of the Bill form that keep a window inside the desktop working area and scale its
 * minimum size, compute mod-11 check digits, filter typed text into integer or decimal strings
 * with optional clamping, remove selected list view rows, report the OS version and a local
 * address in dotted four-part form, rewrite text for SQL use, and do price, discount and VAT
 * arithmetic rounded to cents. Several methods read fields of the class such as selectedLanguage
 * and autoScaleRatioX/Y, and the address lookup logs failures through SaveErrorLogEntry. Each
 * short overload fills in defaults and forwards, directly or through another overload, to the
 * fullest version.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Net;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        /// <summary>
        /// Works in two stages. Placement: the usable area is the summed width of all screens and
        /// the primary screen's height. A form whose top-left corner lies beyond it is moved to (3,
        /// 3) after the user agrees. It is then shifted so its right and bottom edges fit, pulled
        /// back to 3 if it starts left of or above the virtual screen, and shrunk to the area minus
        /// 6 pixels. Scaling: when auto scaling enlarged the UI, a share of that growth, set by
        /// ratioX and ratioY, is added to MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            /*
            The function ensures that the programmed is within the workspace of the desktop.

            double ratioX is the percentage of the width of the screen where the programmed forces the screen to widen.
            double ratioY is the percentage of height screen where the programmed requires the screen to be higher.
            */
            bool boolTest = true;
            int intWorkAreaWidth;
            int intTest;
            string strMessage;
            // Fallback height used only when no screen reports itself as primary.
            int intWorkAreaHeight = 700;

            intWorkAreaWidth = 0;

            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == boolTest)
                {
                    intWorkAreaHeight = System.Convert.ToInt32(screen.WorkingArea.Height);
                }

                // Widths of all screens are added, treating monitors as one row side by side,
                // while the height comes from the primary screen alone.
                intWorkAreaWidth = intWorkAreaWidth + screen.WorkingArea.Width;
            }

            // The +3 matches the 3-pixel margin used for repositioning. Example: total width 1920
            // and X = 1918 gives 1921 > 1920, so the user is asked.
            if (intWorkAreaWidth < form.Location.X + 3 || intWorkAreaHeight < form.Location.Y + 3)
            {
                // The prompt text is chosen by selectedLanguage; any code not tested here falls to
                // the last branch.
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

                // Answering No returns at once, so none of the edge clamping, shrinking or
                // minimum-size scaling below runs for this call.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                form.Location = new Point (3, 3);
            }

            // Example: working width 1920 and a form 800 wide at X = 1500 ends at 2300, so X
            // becomes 1120. A form wider than the area gives a negative value, which is raised to
            // 3.
            if (form.Location.X + form.Width > intWorkAreaWidth)
            {
                intTest = intWorkAreaWidth - form.Width;

                if (intTest < 3)
                {
                    intTest = 3;
                }

                form.Location = new Point (intTest, form.Location.Y);
            }

            // Same rule vertically against the primary screen height: height 1040 with a 600-high
            // form at Y = 700 moves it to Y = 440.
            if (form.Location.Y + form.Height > intWorkAreaHeight)
            {
                intTest = intWorkAreaHeight - form.Height;

                if (intTest < 3)
                {
                    intTest = 3;
                }

                form.Location = new Point (form.Location.X, intTest);
            }

            // VirtualScreen.Left can be negative when a monitor sits left of the primary one;
            // anything further left is pulled to X = 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point (3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point (form.Location.X, 3);
            }

            // The new size is never smaller than the form's MinimumSize.
            if (form.Width > intWorkAreaWidth)
            {
                // Subtracting 6 leaves room for the 3-pixel margin on both sides, so a width of
                // 1920 allows at most 1914 unless MinimumSize.Width is larger.
                intTest = intWorkAreaWidth - 6;

                if (intTest < form.MinimumSize.Width)
                {
                    intTest = form.MinimumSize.Width;
                }

                form.Size = new Size (intTest, form.Height);
            }

            if (form.Height > intWorkAreaHeight)
            {
                intTest = intWorkAreaHeight - 6;

                if (intTest < form.MinimumSize.Height)
                {
                    intTest = form.MinimumSize.Height;
                }

                form.Size = new Size (form.Width, intTest);
            }

            // Scaling only runs when either auto scale ratio is above 1, and a form whose minimum
            // equals its maximum in both directions has a fixed size and is skipped.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only the share ratioX of the extra scale is applied. Example:
                    // autoScaleRatioX 1.4 with ratioX 0.25 gives (0.4 × 0.25) + 1 = 1.1, so a
                    // minimum width of 800 becomes 880.
                    double dblX = (autoScaleRatioX - 1) * ratioX + 1;
                    double dblY = (autoScaleRatioY - 1) * ratioY + 1;
                    int intMinWidth;
                    int intMinHeight;

                    intMinWidth = form.MinimumSize.Width;
                    intMinHeight = form.MinimumSize.Height;

                    // A dimension whose minimum equals its maximum is left as it is, even when the
                    // other dimension is scaled.
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        intMinWidth = System.Convert.ToInt32 (System.Convert.ToDouble (form.MinimumSize.Width) * dblX);

                        if (intMinWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no maximum in Windows Forms, so the cap
                            // applies only when a real maximum is set.
                            if (form.MaximumSize.Width > 0)
                            {
                                intMinWidth = form.MaximumSize.Width;
                            }
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        intMinHeight = System.Convert.ToInt32 (System.Convert.ToDouble (form.MinimumSize.Height) * dblY);

                        if (intMinHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                intMinHeight = form.MaximumSize.Height;
                            }
                        }
                    }

                    form.MinimumSize = new Size (intMinWidth, intMinHeight);
                }
            }
        }

        /// <summary>
        /// Default shares: a quarter of the extra horizontal scale and half of the extra vertical
        /// scale go into the minimum size.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, .25, .5);
        }

        /// <summary>
        /// Returns a mod-11 check digit for the digits of number, or "" when it has none. Digits
        /// are weighted from the right: by default with 2, 3 ... 7 and then 2 again; with
        /// multipliers, the first multiplier digit weights the rightmost number digit, and so on.
        /// The result is 11 minus the remainder of the sum by 11, "0" for remainder 0 and charX for
        /// 10. Example: "123" gives 3×2 + 2×3 + 1×4 = 16, remainder 5, result "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            double res;
            int sum;
            int[] numberInt;
            int[] multipliersInt;
            string resFinal;

            // Anything but digits is dropped from both inputs, so spaces or dashes in number are
            // ignored.
            multipliers = OnlyKeepNumbersInString (multipliers);
            number      = OnlyKeepNumbersInString (number);

            if (string.IsNullOrEmpty (number))
            {
                return "";
            }

            // Doubles the multiplier string until it is at least as long as number, so the weights
            // repeat.
            if (multipliers.Length > 0)
            {
                // The length check above keeps an empty multiplier string out of this loop, since
                // doubling it would never make it longer. Example: weights "432" for a 7-digit
                // number become "432432432432".
                for (int intReset = 0; multipliers.Length < number.Length; intReset++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
          
            numberInt = new int[number.Length];

            for (int i = 0; i < numberInt.Length; i++)
            {
                numberInt[i] = 0;
            }

            // numberInt holds the digits in reverse, so index 0 is the rightmost digit of number.
            for (short num = 0; num < number.Length; num++)
            {
                numberInt[num] = System.Convert.ToInt32 (number.Substring (number.Length - num - 1, 1));
            }

            short mul  = 2;
            sum        = 0;

            if (multipliers == "")
            {
                for (short num = 0; num < numberInt.Length; num++)
                {
                    sum = (numberInt[num] * mul) + sum;
                    mul++;

                    // Default weights cycle 2..7, so the seventh digit from the right gets 2
                    // again.
                    if (mul > 7)
                    {
                        mul = 2;
                    }
                }
            }
            else
            {
                for (short num = 0; num < numberInt.Length; num++)
                {
                   // Weights come from multipliers left to right while digits go right to left,
                   // because numberInt is reversed.
                   sum = (System.Convert.ToInt32 (multipliers.Substring (num, 1)) * numberInt[num]) + sum;
                }
            }

            // The remainder is taken as the fractional part of sum / 11, and the integer division
            // on the next line gives the whole part. Example: 16 / 11 = 1.4545..., minus 1 leaves
            // 0.4545...
            res = (double) sum / 11;   //Divisjon med 11
            res = res - ((double) (sum / 11));

            // The small tolerance absorbs floating-point error when the remainder is zero; that
            // case returns "0" rather than 11.
            if (res < 0.001 && res > -0.001)
            {
                return "0";   //Restverdien er null
            }

            // Turns the fraction back into 11 minus the remainder: 11 − 0.4545... × 11 = 6.
            // Convert.ToInt16 rounds to the nearest whole number, which removes leftover
            // floating-point error.
            res = 11 - (res * 11);

            // A remainder of 1 gives 10, which is not a single digit and becomes charX.
            if (System.Convert.ToInt16 (res) == 10)
            {
                return charX;
            }
            else
            {
                resFinal = System.Convert.ToInt16 (res).ToString();
                return resFinal;
            }
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11 (number, multipliers, "X");
        }

        /// <summary>
        /// Uses the default cycling weights 2..7 and "X" for a result of 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Passing 0 as max selects the (string, bool, long) overload, where max 0 means the text
        /// is only filtered and never clamped.
        /// </summary>
        private string GetIntFromString (string @string, bool allowNegative)
        {
            return GetIntFromString (@string, allowNegative, 0);
        }

        private string GetIntFromString (string @string)
        {
            return GetIntFromString (@string, false, 0);
        }

        /// <summary>
        /// Keeps only the digits, plus a leading "-" when allowNegative is set or min is
        /// below zero.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool boolTest = true;
            bool boolNet;
            string strFinal, strTest;
            short shoReset;

            if (min < 0 || allowNegative)
            {
                boolNet = true;
            }
            else
            {
                boolNet = false;
            }

            @string = @string.Trim ();
            strFinal = "";

            // Characters are read one at a time after trimming; a minus counts only at index 0, so
            // " -12" keeps it while "1-2" gives "12".
            for (shoReset = 0; shoReset < @string.Length; shoReset++)
            {
                strTest = @string.Substring (shoReset, 1);

                if ((strTest == "0") || (strTest == "1") || (strTest == "2") || (strTest == "3") || (strTest == "4") || (strTest == "5") || (strTest == "6") || (strTest == "7") || strTest == "8" || strTest == "9")
                {
                    strFinal = strFinal + strTest;
                }
                else if (strTest == "-" && boolNet == boolTest && shoReset == 0)
                {
                    strFinal = strFinal + strTest;
                }
            }

            // Clamping runs only when max is above 0 or min below 0. Example: "abc99" with max 50
            // and min 0 gives "50"; text that filters to "" or "-" fails to parse, stays 0 and
            // comes back as "0".
            if (max > 0 || min < 0)
            {
                long lngInt = 0;

                try
                {
                    // Convert.ToInt64 throws for empty text, a lone minus or more digits than a
                    // long holds; the catch leaves lngInt at 0.
                    lngInt = System.Convert.ToInt64 (strFinal);
                }
                catch (Exception ex)
                {

                }

                if (lngInt > max)
                {
                    lngInt = max;
                }
                else if (lngInt < min)
                {
                    lngInt = min;
                }

                strFinal = lngInt.ToString();
            }

            return strFinal;
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool boolTest = true;
            
            if (allowNegative == boolTest)
            {
                // Allowing negatives makes the range symmetric. With max 0, min is also 0, so no
                // clamping happens and a minus sign is kept.
                return GetIntFromString (@string, boolTest, max, -max);
            }
            else
            {
                // Without negatives the lower bound is 0, so with max above 0 the result lies
                // between 0 and max.
                return GetIntFromString (@string, allowNegative, max, 0);
            }
        }

        /// <summary>
        /// A max of 0 means the text is only filtered; see the max check below.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString (@string, allowNegative, 0d);
        }

        private string GetDoubleFromString (string @string)
        {
            return GetDoubleFromString (@string, false);
        }

        private string GetDoubleFromString (string @string, bool allowNegative, double max)
        {
            bool boolTest = true;
            @string = @string.Trim();
            string strTest;
            string strResult = "";
            double dlbReset, dblMax;
            short shoReset;
            bool boolComma = false;
            string strDecimal;

            // Formatting 12.34 with the current culture reveals its decimal separator, comma or
            // period, which is used to normalize the text before parsing.
            strDecimal = 12.34.ToString ();

            // Keeps digits, a minus only as the first character when allowNegative is set, and the
            // first comma or period; later separators are dropped. Example: "1.234,5" becomes
            // "1.2345".
            for (shoReset = 0; shoReset < @string.Length; shoReset++)
            {
                strTest = @string.Substring (shoReset, 1);

                if ((strTest == "0") || (strTest == "1") || (strTest == "2") || (strTest == "3") ||
                    (strTest == "4") || (strTest == "5") || (strTest == "6") || (strTest == "7") ||
                    strTest == "8" || strTest == "9")
                {
                    strResult = strResult + strTest;
                }
                else if (strTest == "-" && allowNegative == boolTest && shoReset == 0)
                {
                    strResult = strResult + strTest;
                }
                else if ((strTest == ",") || strTest == ".")
                {
                    if (!boolComma)
                    {
                        strResult = strResult + strTest;
                        boolComma = true;
                    }
                }
            }
            
            // With max 0 the filtered text is returned as typed, keeping whichever separator the
            // user entered; otherwise it is parsed and clamped.
            if (max != 0)
            {
                if (strDecimal.Contains (","))
                {
                    strResult = strResult.Replace (".", ",");
                }
                else if (strDecimal.Contains ("."))
                {
                    strResult = strResult.Replace (",", ".");
                }

                dlbReset = 0;

                try
                {
                    // Unparseable text such as "" or "-" leaves the value at 0.
                    dlbReset = System.Convert.ToDouble (strResult);
                }
                catch (Exception ex)
                {
                }

                // Clamps to max, then to -max when negatives are allowed or to 0 otherwise.
                // Example: "-7,5" with max 5 and negatives allowed becomes -5.
                if (dlbReset > max)
                {
                    dlbReset = max;
                }

                if (allowNegative == boolTest)
                {
                    dblMax = -max;

                    if (dlbReset < dblMax)
                    {
                        dlbReset = dblMax;
                    }
                }
                else if (!allowNegative)
                {
                    if (dlbReset < 0)
                    {
                        dlbReset = 0;
                    }
                }

                strResult = dlbReset.ToString();
            }

            return strResult;   
        }

        /// <summary>
        /// Strings under 12 characters are true only when the whole string parses as a long greater
        /// than 0. Longer strings are padded with zeros and cut into 10-character chunks, and they
        /// are true only when every chunk parses as a long. Example: a 14-digit string gives two
        /// chunks, the second being its last four digits plus six padding zeros.
        /// </summary>
        private bool CheckIntString (string @string)
        {
            short sho;
            byte shoReturn;
            long lngTest;
            bool boolFinal;
            string strTest;
            short loops;

            if (@string.Length < 12)
            {
                try
                {
                    lngTest = System.Convert.ToInt64 (@string);
                    if (lngTest > 0)
                    {
                        shoReturn = 1; 
                    }
                    else
                    {
                        shoReturn = 0;
                    }
                }
                catch (Exception ex)
                {
                    shoReturn = 0;
                }

                return shoReturn == 1;
            }
            else
            {
                // length / 10 + 1 chunks cover the whole string, and the 21 padding zeros keep the
                // last Substring inside the string.
                loops = (short) (@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
            }

            boolFinal = true;

            for (sho = 0; sho < loops; sho++)
            {
                 strTest = @string.Substring (sho * 10, 10);

                try
                {
                    lngTest = System.Convert.ToInt64 (strTest);
                }
                catch (Exception ex)
                {
                    boolFinal = false;
                    break;
                }
            }
            
            return boolFinal;
        }

        /// <summary>
        /// Removes every selected row, then selects the row that now sits where the first removed
        /// row was, or the last row when that index is past the end, and gives the list focus.
        /// Example: rows 0 to 4 with 1 and 3 selected leave three rows, and the old row 2, now at
        /// index 1, is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool boolTrue = true;
            int intReset;
            // Starts at the last index, so with nothing selected the last row ends up selected.
            int intNegative = listView.Items.Count - 1;

            // Walking from the end keeps the indexes of rows not yet visited unchanged when
            // RemoveAt shifts later rows up.
            for (intReset = listView.Items.Count - 1; intReset > -1; intReset--)
            {
                if (listView.Items[intReset].Selected == boolTrue)
                {
                    if (intReset < intNegative)
                    {
                        intNegative = intReset;
                    }

                    listView.Items.RemoveAt (intReset);
                }
            }

            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < intNegative)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[intNegative].Selected = true;
                }

                listView.Select();
            }
        }

        /// <summary>
        /// Builds the platform name, then major.minor.rev.build and a Windows name where one is
        /// known. The rev part comes from the OS version as int, and the other fields are cast to
        /// short.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string str;
            short sho_SP, sho_Major, sho_Minor;
            int sho_Rev;
            OperatingSystem os;
            Version ver;
            PlatformID pid;

            // Environment.OSVersion supplies both the platform and the version numbers used below.
            os = Environment.OSVersion;
            pid = os.Platform;

            switch (pid)
            {
                case PlatformID.Win32NT:
                    str = "Win32NT";
                    break;

                case PlatformID.Win32S:
                    str = "Win32S";
                    break;

                case PlatformID.Win32Windows:
                    str = "Win32Windows";
                    break;

                // Any PlatformID not in the three cases above, including non-Windows values, is
                // named WinCE.
                default:
                    str = "WinCE";
                    break;
            }

            ver = os.Version;

            if (!(ver == null))
            {
                // The build number is stored in sho_SP. It is printed last and is also used below
                // to tell some Windows releases apart, while Revision keeps its int value.
                sho_SP    = (short) ver.Build;
                sho_Major = (short) ver.Major;
                sho_Minor = (short) ver.Minor;
                sho_Rev = ver.Revision;
                str = str + " " + sho_Major + "." + sho_Minor + "." + sho_Rev + "." + sho_SP;

                // Names are looked up by major and minor version, and in some cases also by build;
                // a combination not listed adds no name.
                if (sho_Major == 4)
                {
                    if (sho_Minor == 1)
                    {
                        str = str + " (WinNT)";
                    }
                    else if (sho_Minor == 10)
                    {
                        str = str + " (Windows 98)";
                    }
                    else if (sho_Minor == 90)
                    {
                        str = str + " (Windows Me)";
                    }
                }
                else if (sho_Major == 5)
                {
                    if (sho_Minor == 0)
                    {
                        str = str + " (Windows 2000)";
                    }
                    else if (sho_Minor == 1)
                    {
                        if (sho_SP == 2600)
                        {
                            str = str + " (Windows XP)";
                        }
                    }
                    else if (sho_Minor == 2)
                    {
                        if (sho_SP == 3790)
                        {
                            str = str + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (sho_Major == 6)
                {
                    if (sho_Minor == 0)
                    {
                        if (sho_SP == 6000)
                        {
                            str = str + " (Vista / Win2008Server)";
                        }
                    }
                    else if (sho_Minor == 1)
                    {
                        if (sho_SP >= 7600)
                        {
                            str = str + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (sho_Minor == 2)
                    {
                        str = str + " (Windows 8 / Win2012Server)";
                    }
                    else if (sho_Minor == 3)
                    {
                        str = str + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (sho_Major == 10)
                {
                    str = str + " (Windows 10)";
                }
            }

            return str;
        }

        /// <summary>
        /// Returns the first address of this host whose text splits at dots into four parts of at
        /// most three characters, each parsing as a short below 1000. Returns "" when none matches
        /// or the host name cannot be read.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string [] esb;
            short sho;
            string strTest, strTest2, strText;
            IPHostEntry ipHostEntry;

            strText = "";

            try
            {
                strText = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                // A failed host name lookup is written to the error log and yields "".
                SaveErrorLogEntry (System.DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }
            
            ipHostEntry = Dns.GetHostEntry (strText);

            for (sho = 0; sho < ipHostEntry.AddressList.Length; sho++)
            {
                strTest = ipHostEntry.AddressList[sho].ToString();

                // Reaching the loopback address ends the search with "", even if later entries
                // would match.
                if (strTest == "127.0.0.1")
                {
                    return "";
                }

                // Dots become spaces so CountWords and GetWords can split the address into its
                // parts.
                strTest2 = strTest.Replace (".", " ");

                if (CountWords (strTest2) == 4)
                {
                    esb = new string [4];
                    esb = GetWords (strTest2);

                    if (esb[0].Length < 4 && esb[1].Length < 4 && esb[2].Length < 4 && esb[3].Length < 4)
                    {
                        try
                        {
                            // A part that does not parse as a short throws and is caught, so that
                            // address is skipped and the next one is tried.
                            if (System.Convert.ToInt16 (esb[0]) < 1000 && System.Convert.ToInt16 (esb[1]) < 1000 && System.Convert.ToInt16 (esb[2]) < 1000 && System.Convert.ToInt16 (esb[3]) < 1000)
                            {
                                return strTest;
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
        /// Null gives "". Otherwise quote characters are replaced by an accent and braces by
        /// parentheses, one character for one, and the text is then cut to at most maxLength
        /// characters.
        /// </summary>
        private string ProperSqlString (string text, int maxLength)
        {
            if (text == null)
            {
                return "";
            }
            else
            {
                text = text.Replace ("'", "´");
                text = text.Replace ("'", "´");
                text = text.Replace ("{", "(");
                text = text.Replace ("}", ")");
 
                if (text.Length > maxLength)
                {
                    text = text.Substring (0, maxLength);
                }

                return text;
            }
        }

        private string ProperSqlString(string text)
        {
            // The very large limit means the text is in practice never cut.
            return ProperSqlString (text, 999999999);
        }

        /// <summary>
        /// discount is a percentage turned into a factor, so 25 becomes 0.75. With
        /// billIntervallDays below 1, price is spread over 12 months: price 1200, amount 2,
        /// discount 25 and a 3-month interval give 2 × 3 × 1200 × 0.75 / 12 = 450. Otherwise price
        /// is spread over 366 days, so 30 days at price 366 give 30.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;
            double dblRes;

            if (billIntervallDays < 1)
            {
                dblRes = amount * billIntervall * price * discount / 12;
            }
            else
            {
                dblRes = amount * billIntervallDays * price * discount / 366;
            }

            // Multiplying by 100, rounding with Convert.ToInt64 and dividing by 100 rounds to
            // whole cents; Convert.ToInt64 rounds exact halves to the even value.
            return System.Convert.ToDouble (System.Convert.ToInt64 (dblRes * 100)) / 100;
        }

        private double CalculatePriceInclVat (double price, double vat)
        {
            // Example: price 100 with vat 25 gives 125.
            return (vat + 100) * price / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Inverse of CalculatePriceInclVat, not rounded: 125 with vat 25 gives 100 / 125 × 125
            // = 100.
            return 100 / (vat + 100) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // VAT amount rounded to cents: price 80 with vat 25 gives 20.
            return System.Convert.ToDouble (System.Convert.ToInt64 (price * vat / 100 * 100)) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: price 10.5, amount 3 and discount 10 give 31.5 × 0.9 = 28.35, rounded to
            // cents.
            return System.Convert.ToDouble (System.Convert.ToInt64 (price * amount * ((100 - discount) / 100) * 100)) / 100;
        }
    }
}
