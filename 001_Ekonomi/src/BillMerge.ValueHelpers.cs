/*
 * Helper routines for the BillMerge form. They keep a window inside the screen work area and scale
 * its minimum size, clean and clamp typed numbers, compute MOD11 check digits, prices, VAT and
 * round-off, grow arrays, work out agreement end dates, and handle small UI, logging and
 * system-information tasks. The methods do not call each other in a chain. They share the form's
 * fields (selectedLanguage, autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts,
 * timeBetweenSaveLoad, strStandard_Message) and helpers such as OnlyKeepNumbersInString, GetWords,
 * CountWords and ConvertToPrice. GetInformationIpAddress reports host-name failures through
 * SaveErrorLogEntry. Several number routines parse and format with the current culture, so their
 * text output depends on the machine's regional settings.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Net;
using System.Management;
using System.Security.Cryptography;

using BarcodeLib;

using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class BillMerge : Form
    {
        /// <summary>
        /// Moves and shrinks the form so it fits the desktop, then scales its minimum size by the
        /// form's autoScaleRatioX/Y. The usable width is the sum of every screen's working-area
        /// width, but the usable height is only the primary screen's working-area height. If the
        /// user answers No to the restore question, the method returns at once and skips every
        /// later step, including the minimum-size scaling.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Compared with Screen.Primary, so only the primary screen's working area sets the
            // height bound.
            bool primary = true;

            // Start values used only if no screen reports itself as primary.
            int maxWidthDesktop = 700;
            int maxHeightDesktop = 700;
            // Running total of all working-area widths. Screens are treated as if they sit side by
            // side horizontally.
            int x = 0;

            string str = "";

            Screen[] screen = Screen.AllScreens;
            Screen scr;

            for (int i = 0; i <= screen.Length - 1; i++)
            {
                scr = screen[i];

                if (scr.Primary == primary)
                {
                    maxWidthDesktop = scr.WorkingArea.Width;
                    maxHeightDesktop = scr.WorkingArea.Height;
                }

                // Example: two screens 1920 and 1280 wide give x = 3200, so the form may start
                // anywhere up to about X 3197.
                x = x + scr.WorkingArea.Width;
                
            }


            // The 3-pixel margin matches the (3, 3) position used when restoring. A form whose
            // top-left corner lies within 3 pixels of the right or bottom edge counts as
            // off-screen.
            if (x < form.Location.X + 3 || maxHeightDesktop < form.Location.Y + 3)
            {
                // The message text is chosen by the selectedLanguage code. Any code not listed
                // falls through to the last text.
                if (selectedLanguage == "en")
                {
                    str = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    str = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    str = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    str = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else {
                    str = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                // The same string is passed to GetMessageTitle, which derives the caption from it.
                if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // Justerer posisjonen til en syntetisk venstre hjørne på skjermen
                form.Location = new Point(3, 3);
            }

            // Om hele bredden til skjemaet ikke er innenfor visningsskjermen
            if ((form.Location.X + form.Width) > x)
            {
                int tempA;

                tempA = x - form.Width;

                if (tempA < 3)
                {
                    tempA = 3;
                }

                // Flytter skjemaet til venstre slik at det vises innenfor visningsskjermen
                form.Location = new Point(tempA, form.Location.Y);
            }


            // Om hele høyden til skjemaet ikke er innenfor visningsskjermen
            if ((form.Location.Y + form.Height) > maxHeightDesktop)
            {
                int tempA;

                tempA = maxHeightDesktop - form.Height;

                if (tempA < 3)
                {
                    tempA = 3;
                }

                // Flytter skjemaet opp slik at det vises innenfor visningsskjermen
                form.Location = new Point(form.Location.X, tempA);
            }

            // Justerer X-verdien til skjemaet
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            // Justerer Y-verdien til skjemaet
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // Justerer skjemaets størrelse så den ikke er større enn antallet piksler til skjermen
            if (form.Width > x)
            {
                int tempA;

                tempA = x - 6;

                if (tempA < form.MinimumSize.Width)
                {
                    tempA = form.MinimumSize.Width;
                }

                form.Size = new Size(tempA, form.Height);
            }

            // Justerer skjemaets størrelse så den ikke er større enn antallet piksler til skjermen
            if (form.Height > maxHeightDesktop)
            {
                int tempA;

                tempA = maxHeightDesktop - 6;

                if (tempA < form.MinimumSize.Height)
                {
                    tempA = form.MinimumSize.Height;
                }

                form.Size = new Size(form.Width, tempA);
            }

            
            // Runs only when scaling is above 1 and at least one dimension is resizable. A form
            // whose MinimumSize equals its MaximumSize in both dimensions is left alone.
            if ((autoScaleRatioX > 1 || autoScaleRatioY > 1) && (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height))
            {
                // Only part of the auto-scale factor is applied. Example: autoScaleRatioX 1.5 with
                // ratioX 0.25 gives (0.5 × 0.25) + 1 = 1.125, so a minimum width of 400 becomes
                // 450.
                double doubleRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                double doubleRatioY = (autoScaleRatioY - 1) * ratioY + 1;

                int minimumWidth = form.MinimumSize.Width;
                int minimumHeight = form.MinimumSize.Height;
                                
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                    // number.
                    minimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * doubleRatioX);
                    // A MaximumSize of 0 means no maximum in Windows Forms, so the cap applies
                    // only when a real maximum is set.
                    if (minimumWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                    {
                        minimumWidth = form.MaximumSize.Width;
                    }
                }

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    minimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * doubleRatioY);
                    if (minimumHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                    {
                        minimumHeight = form.MaximumSize.Height;
                    }
                }


                form.MinimumSize = new Size(minimumWidth, minimumHeight);

            }

        }

        /// <summary>
        /// Default weighting: width grows by a quarter of the extra auto-scale factor and height by
        /// half.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }


        #region Return MOD11 check digit
        /// <summary>
        /// Computes the MOD11 check digit of the digits in number. By default the weights 2..7
        /// repeat from the rightmost digit; otherwise the weights are the digits of multipliers in
        /// order. The result is "0" when the sum divides evenly by 11, charX when 11 minus the
        /// remainder is 10, and otherwise that difference as text. An empty or digit-free number
        /// gives "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {

            // Both inputs are reduced to digits first. A multipliers string with no digits
            // therefore falls back to the default 2..7 weights.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number) == true)
            {
                return "";
            }

            string mod11Return;

            short i;
            short x;

            int[] intArray;
            double doubleResultMOD11;

            int intSum = 0; ;
            int quotient;

            /*
			Denne delen beregner kontrollsiffer (MOD11) for OCR-nummer.
			Hvert siffer, regnet bakfra, multipliseres med 2, 3, 4 ... 7
			(eller med de oppgitte multiplikatorene) og svarene summeres.
			Resten etter divisjon med 11 gir kontrollsifferet.
			*/

            if (multipliers.Length > 0)
            {
                // Repeats the weight string by doubling until it covers every digit, so indexing
                // it by digit position cannot run past its end.
                for (x = 0; multipliers.Length < number.Length; x++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            intArray = new int[number.Length];

            for (i = 0; i < intArray.Length; i++)
            {
                intArray[i] = 0;
            }

            for (i = 0; i < number.Length; i++)
            {
                // Reverses the digits: index 0 holds the rightmost digit, so weights apply from
                // the right.
                intArray[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }


            short ctrl = 2;


            if (multipliers == "")
            {
                for (i = 0; i < intArray.Length; i++)
                {
                    // Example: "1234" reversed is 4,3,2,1 with weights 2,3,4,5, giving 8 + 9 + 8 +
                    // 5 = 30.
                    intSum = intArray[i] * ctrl + intSum;

                    ctrl = Convert.ToInt16(ctrl + 1);
                    if (ctrl > 7)
                    {
                        ctrl = 2;
                    }
                }

            }
            else
            {
                for (i = 0; i < intArray.Length; i++)
                {
                    // The first weight character pairs with the rightmost digit.
                    intSum = (System.Convert.ToInt32(multipliers.Substring(i, 1)) * intArray[i]) + intSum;
                }
            }

            doubleResultMOD11 = Convert.ToDouble(intSum) / 11d;
            quotient = intSum / 11;

            double doubleA;
            // doubleA is the fractional part of sum / 11. Multiplied by 11 it gives the remainder:
            // for 30, 30/11 = 2.727…, so the remainder is 8.
            doubleA = doubleResultMOD11 - System.Convert.ToDouble(quotient);

            // A tolerance is used because the remainder comes from floating-point division. A sum
            // divisible by 11 returns "0".
            if (doubleA < 0.001 && doubleA > -0.001)
            {
                return "0";
            }

            // 11 minus the remainder: for the sum 30 this is 11 - 8 = 3. Convert.ToInt16 below
            // rounds away the floating-point error.
            doubleResultMOD11 = 11d - (doubleA * 11d);

            // A remainder of 1 gives 10, which cannot be one digit, so charX is returned ("X" in
            // both shorter overloads).
            if (Convert.ToInt16(doubleResultMOD11) == 10)
            {
                mod11Return = charX;
            }
            else
            {
                mod11Return = System.Convert.ToString(Convert.ToInt16(doubleResultMOD11));
            }

            return mod11Return;

        }
        
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        #endregion

        #region Return string with only numbers
        /// <summary>
        /// Passes max 0, which through the three-argument overload also makes min 0, so no clamping
        /// happens.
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
        /// Keeps the digits of the trimmed input, plus a minus sign only if it is the very first
        /// character. When max is positive or min is negative, it also parses and clamps the value
        /// to [min, max]. Without clamping, the raw filtered text is returned, which may be empty,
        /// a lone "-", or carry leading zeros.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // Constant true; the minus test below compares acceptMinus with it, so that test is
            // true only when acceptMinus is true.
            bool negativeAllowed = true;
            string c;

            bool acceptMinus;
            if (min < 0 || allowNegative)
            {
                acceptMinus = true;
            }
            else
            {
                acceptMinus = false;
            }
            

            /// Ta vekk mellomrom først og sist i strengen
            @string = @string.Trim();

            /// Kjør så gjennom tall for tall og tar med bare tall og andre inntastede karakterer
            string temp = "";
            
            for (short i = 0; i < @string.Length; i++)
            {
                c = @string.Substring(i, 1);

                // A leading minus is kept only when allowNegative is set or min is negative.
                if (c == "0" || c == "1" || c == "2" || c == "3" || c == "4" || c == "5" || c == "6" || c == "7" || c == "8" || c == "9" || (c == "-" && acceptMinus == negativeAllowed && i == 0))
                { temp = temp + c; }
            }

            // Once this branch runs, max is applied even when it is 0. A call with max 0 and a
            // negative min therefore turns every positive value into 0.
            if (max > 0 || min < 0)
            {
                long intTemp;

                intTemp = 0;
                try
                {
                    // Empty text, a lone "-" or a value beyond the range of Int64 leaves intTemp
                    // at 0, which then goes through the clamp.
                    intTemp = Convert.ToInt64(temp);
                }
                catch (System.Exception excep)
                { }


                if (intTemp > max)
                {
                    intTemp = max;
                }
                else if (intTemp < min)
                {
                    intTemp = min;
                }

                // Example: "12 345 kr" with max 10000 filters to "12345", is clamped to 10000 and
                // returned as "10000".
                temp = Convert.ToString(intTemp);

            }

            return temp;
        }

        /// <summary>
        /// Chooses the lower bound. Allowing negatives makes the range symmetric, [-max, max];
        /// otherwise it is [0, max].
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool negativeAllowed = true;

            if (allowNegative == negativeAllowed)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
            
        }
        #endregion


        #region Return string with only numbers
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps the digits, a leading minus when allowNegative is true, and only the first ',' or
        /// '.'. Later separators are dropped, so "1.234,50" becomes "1.23450". When max is
        /// non-zero, the text is parsed, clamped and reformatted in the current culture; with max 0
        /// the filtered text is returned as typed.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool negativeAllowed = true;

            /// Ta vekk mellomrom først og sist i strengen
            @string = @string.Trim();

            /// Kjør så gjennom tall for tall og tar med bare tall og andre inntastede karakterer

            string c;
            string temp = "";
            double doubleTemp;
            short i;
            string testString;
            bool oneMoreAllowed = false;
            
            double doubleZ;

            for (i = 0; i < @string.Length; i++)
            {
                c = @string.Substring(i, 1);

                // Accepts a separator only while oneMoreAllowed is still false. The flag is set
                // after the first one, so every later ',' or '.' is skipped.
                if (c == "0" || c == "1" || c == "2" || c == "3" || c == "4" || c == "5" || c == "6" || c == "7" || c == "8" || c == "9" || (c == "-" && allowNegative == negativeAllowed && i == 0) || ((c == "," || c == ".") && oneMoreAllowed == false))
                {
                    temp = temp + c;

                    if ((c == "," || c == ".") && oneMoreAllowed == false)
                    {
                        oneMoreAllowed = true;
                    }

                }
            }

            if (max != 0)
            {
                doubleZ = 12.34;

                testString = Convert.ToString(doubleZ);

                if (testString.Contains(","))
                {
                    temp = temp.Replace(".", ",");
                }
                else if (testString.Contains("."))
                {
                    temp = temp.Replace(",", ".");
                }

                doubleTemp = 0;
                try
                {
                    // Unparseable text, such as an empty string or a lone separator, leaves the
                    // value at 0.
                    doubleTemp = Convert.ToDouble(temp);
                }
                catch (System.Exception excep)
                { }
                
                if (doubleTemp > max)
                {
                    doubleTemp = max;
                }
                // With negatives allowed the range is [-max, max]. Without them the value is
                // raised to at least 0.
                if (allowNegative == negativeAllowed)
                {
                    double minus;

                    minus = -max;

                    if (doubleTemp < minus)
                    {
                        doubleTemp = minus;
                    }
                }
                else if (allowNegative == false && doubleTemp < 0)
                {
                    doubleTemp = 0;
                }

                temp = Convert.ToString(doubleTemp);

            }
            

            return temp;
        }
        #endregion

        /// <summary>
        /// Checks whether text is numeric. Strings shorter than 12 characters must parse as Int64
        /// and be greater than 0, so "0", negative values and empty text give false. Longer strings
        /// are cut into 10-character chunks, and every chunk must be accepted by Convert.ToInt64;
        /// the overall value is not checked there.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short i;
            bool success = true;

            string subs;
            short str;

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
                catch (System.Exception excep)
                {
                    return false;
                }
            }


            // Number of chunks: length / 10 + 1. Example: 25 characters give 3 chunks covering
            // positions 0 to 29.
            str = Convert.ToInt16(@string.Length / 10 + 1);

            // Padding with zeros keeps the last chunk's Substring inside the string. The chunks
            // reach at most 10 characters past the original length, and 21 zeros are added. When
            // the length is a multiple of 10, the final chunk is all zeros.
            @string = @string + "000000000000000000000";

            for (i = 0; i < str; i++)
            {
                subs = @string.Substring(i * 10, 10);

                try
                {
                    Convert.ToInt64(subs);
                }
                catch (System.Exception excep)
                {
                    success = false;
                    break;
                }

            }

            return success;

        }

        /// <summary>
        /// Removes every selected item and then selects one neighbour so the user keeps a
        /// selection. Walking from the end means RemoveAt never shifts an index the loop has yet to
        /// visit.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool removeItem = true;

            int i;
            int r;

            // r ends as the lowest removed index. If nothing was selected it stays at the last
            // index, so the last item gets selected.
            r = listView.Items.Count - 1;
            
            for (i = listView.Items.Count - 1; i > -1; i--)
            {

                if (listView.Items[i].Selected == removeItem)
                {
                    if (i < r)
                    {
                        r = i;
                    }

                    listView.Items.RemoveAt(i);
                }
                
            }

            if (listView.Items.Count >= 1)
            {
                // Example: five items with 1 and 3 selected leave three items and r = 1, so the
                // item that was at index 2 is selected. If r is now past the end, the last item is
                // selected instead.
                if (listView.Items.Count - 1 < r)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[r].Selected = true;
                }

                // Gives the ListView focus so the new selection shows.
                listView.Select();
            }

        }
        

        /// <summary>
        /// Builds a text such as "Win32NT 10.0.0.19045 (Windows 10)". It holds the platform name,
        /// then major.minor.revision.build (revision comes before build), then a friendly name when
        /// major and minor, and in some cases build, match a listed case.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string str;

            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;
            
            switch (os.Platform)
            {
                case PlatformID.Win32NT:
                    {
                        str = "Win32NT";
                        break;
                    }
                case PlatformID.Win32S:
                    {
                        str = "Win32S";
                        break;
                    }
                case PlatformID.Win32Windows:
                    {
                        str = "Win32Windows";
                        break;
                    }
                // Every PlatformID not listed above, including non-Windows platforms, is reported
                // as "WinCE".
                default:
                    {
                        str = "WinCE";
                        break;
                    }
            }

            if ((vs != null))
            {
                short build;
                short major;
                short minor;
                int revision;

                // Unchecked casts: parts above 32767 wrap to negative values instead of throwing.
                build = unchecked((short)vs.Build);
                major = unchecked((short)vs.Major);
                minor = unchecked((short)vs.Minor);
                // The revision comes from the operating system version and is kept as int; the
                // other parts are truncated to short.
                revision = vs.Revision;

                str = str + " " + Convert.ToString(major) + "." + Convert.ToString(minor) + "." + Convert.ToString(revision) + "." + Convert.ToString(build);

                if (major == 4)
                {
                    switch (minor)
                    {
                        case 1:
                            {
                                str = str + " (WinNT)";
                                break;
                            }
                        case 10:
                            {
                                str = str + " (Windows 98)";
                                break;
                            }
                        case 90:
                            {
                                str = str + " (Windows Me)";
                                break;
                            }
                    }
                }
                else if (major == 5)
                {
                    switch (minor)
                    {
                        case 0:
                            {
                                str = str + " (Windows 2000)";
                                break;
                            }
                        case 1:
                            {
                                // For 5.1 and 6.0 the name is added only on the exact build
                                // number; any other build gets no name.
                                if (build == 2600)
                                {
                                    str = str + " (Windows XP)";
                                }
                                break;
                            }
                        case 2:
                            {
                                if (build == 3790)
                                {
                                    str = str + " (Windows XP 64-bit)";
                                }
                                break;
                            }
                    }
                }
                else if (major == 6)
                {

                    switch (minor)
                    {
                        case 0:
                            {
                                if (build == 6000)
                                {
                                    str = str + " (Vista / Win2008Server)";
                                }
                                break;
                            }
                        case 1:
                            {
                                if (build >= 7600)
                                {
                                    str = str + " (Windows 7 / Win2008Server R2)";
                                }
                                break;
                            }
                        case 2:
                            {
                                str = str + " (Windows 8 / Win2012Server)";
                                break;
                            }
                        case 3:
                            {
                                str = str + " (Windows 8.1 / Win2012Server R2)";
                                break;
                            }
                    }
                }
                else if (major == 10)
                {
                    str = str + " (Windows 10)";
                }
            }
            

            return str;
        }
        


        private string GetInformationIpAddress()
        {
            string[] str2;
            string str, str3;
            var str4 = "";
            
            Array ipArray;
            try
            {
                str4 = Dns.GetHostName();
            }
            catch (System.Exception excep)
            {
                // Only a GetHostName failure is logged and turned into "". GetHostEntry below sits
                // outside any try block, so its exceptions reach the caller.
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", excep.Message);
                return "";
            }

            ipArray = Dns.GetHostEntry(str4).AddressList;
                        
            short i;
            for (i = 0; i < ipArray.Length; i++)
            {
                str = Convert.ToString(ipArray.GetValue(i));

                if (str == "127.0.0.1")
                {
                    return "";
                }


                // Dots become spaces so CountWords/GetWords can split the address into parts. IPv6
                // text has no dots and fails the four-word test.
                str3 = str.Replace(".", " ");

                if (CountWords(str3) == 4)
                {
                    str2 = new string[4];
                    str2 = GetWords(str3);

                    // Each part must be at most 3 characters and parse as Int16 below 1000. Any
                    // parse failure is swallowed and the address is skipped.
                    if (str2[0].Length < 4 && str2[1].Length < 4 && str2[2].Length < 4 && str2[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(str2[0]) < 1000 && Convert.ToInt16(str2[1]) < 1000 && Convert.ToInt16(str2[2]) < 1000 && Convert.ToInt16(str2[3]) < 1000)
                            {
                                return str;
                            }
                        }
                        catch { }
                    }

                }

            }

            return "";

        }

        /// <summary>
        /// Prepares text for use in SQL. Straight quotes become "´", braces become parentheses, and
        /// the result is cut to maxLength characters. Null gives "".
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
        /// 999999999 leaves every realistic string uncut.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Computes the price of one billing interval, rounded to whole hundredths. The price is
        /// treated as a yearly amount: per month when billIntervallDays is below 1 (billIntervall
        /// months / 12), otherwise per day (billIntervallDays / 366).
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {

            double sum;

            // Turns a discount percentage into a factor: 25 becomes 0.75, and 0 becomes 1.
            discount = (100 - discount) / 100;

            if (billIntervallDays < 1)
            {
                // Example: price 1200, amount 2, discount 25, 3 months: 2 × 3 × 1200 × 0.75 / 12 =
                // 450.
                sum = (amount * billIntervall * price * (discount)) / 12;
            }
            else
            {
                sum = (amount * billIntervallDays * price * (discount)) / 366;
            }


            // Convert.ToInt64 rounds to the nearest hundredth step, with halves going to the even
            // number, before dividing back by 100.
            return Convert.ToDouble(Convert.ToInt64(sum * 100)) / 100;

        }

        /// <summary>
        /// Example: 100 at 25 % VAT gives 125. The result is not rounded.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return ((vat + 100) * price / 100);
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at 25 % gives 100 / 125 × 125 = 100. The result is
        /// not rounded.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return (100 / (vat + 100) * priceIncl);
        }

        /// <summary>
        /// VAT amount rounded to hundredths: 99.99 at 25 % is 24.9975, which becomes 25.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        /// <summary>
        /// Line total after a percentage discount, rounded to hundredths: 99.9 × 3 with 10 % off
        /// gives 269.73.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }
                
        /// <summary>
        /// Returns a copy lengthened by increase, with the new slots set to "". increase must not
        /// be negative, because the copy loop always walks the whole old array. The Int32, Int16,
        /// Int64, Boolean, Date and Double versions below follow the same pattern with 0, false or
        /// the current time.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i;
            int oldLength;

            
            string[] newArray;

            oldLength = oldArray.Length;

            newArray = new string[oldLength + increase];
            
            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = "";

            return newArray;

        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int i;
            int oldLength;

            int[] newArray;

            oldLength = oldArray.Length;

            newArray = new int[oldLength + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;

            return newArray;

        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int i;
            int oldLength;

            short[] newArray;

            oldLength = oldArray.Length;

            newArray = new short[oldLength + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;

            return newArray;

        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int i;
            int oldLength;

            long[] newArray;

            oldLength = oldArray.Length;

            newArray = new long[oldLength + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;

            return newArray;

        }

        


        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i;
            int oldLength;

            bool[] newArray;

            oldLength = oldArray.Length;

            newArray = new bool[oldLength + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = false;

            return newArray;

        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i;
            int oldLength;
            DateTime dt;

            DateTime[] newArray;

            oldLength = oldArray.Length;

            newArray = new DateTime[oldLength + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                // DateTime.Now is read once per slot, so new slots may differ by a few ticks.
                dt = DateTime.Now;
                newArray[i] = dt;
            }

            return newArray;

        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i;
            int oldLength;

            double[] newArray;

            oldLength = oldArray.Length;

            newArray = new double[oldLength + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;

            return newArray;

        }

        /// <summary>
        /// Returns the end of the agreement period in which a cancellation takes effect. The
        /// agreement renews every length months from agreementStart. An uncancelled agreement gets
        /// a date 100 periods ahead.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {

            // Om ikke sagt opp så gå hundre avtaleperioder frem i tiden
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
                        
            DateTime endDate;
            // The cancellation takes effect cancelTime months after cancelDate.
            DateTime cancelEnd = cancelDate.AddMonths(cancelTime);
            short i;


            endDate = agreementStart.AddMonths(length);

            // Moves endDate forward one whole period each time it is still before cancelEnd, up to
            // 1000 periods. Example in month offsets: length 12, cancellation at month 14 with 3
            // months' notice gives cancelEnd 17, so endDate goes from 12 to 24 and then stays
            // there. A cancelEnd exactly on a boundary keeps that boundary.
            for (i = 0; i < 999; i++)
            {
                if (cancelEnd > endDate)
                {
                    endDate = agreementStart.AddMonths(length * (i + 2));
                }
            }

            return endDate;
        }

        /// <summary>
        /// Shows a "no permission" notice in the language set by selectedLanguage, with the form's
        /// standard message caption.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string str;

            if (selectedLanguage == "en")
            {
                str = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                str = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                str = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                str = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                str = "Användaren saknar behörighet.";
            }

            MessageBox.Show(str, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        

        /// <summary>
        /// Extracts readable words from an e-mail or web address. Dots become spaces, everything
        /// from the first "@" on is dropped, and only words longer than 4 characters without ':',
        /// '/' or ',' are kept, joined by spaces. Input without a dot, or leaving nothing usable,
        /// is returned unchanged.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string[] inputWords;
            string temp;

            short i;

            string originalAddress;
            
            originalAddress = address;

            if (address.Contains(".") == false)
            {
                return address;
            }

            address = address.Replace(".", " ");

            for (i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    // Example: "abcdef.xy@…" becomes "abcdef xy" here, and only "abcdef" passes
                    // the length filter below.
                    address = address.Substring(0, i);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()) == true)
            {
                return originalAddress;
            }


            inputWords = GetWords(address, " ");
            temp = "";
            for (i = 0; i < inputWords.Length; i++)
            {
                if (inputWords[i].Length > 4 && (inputWords[i].Contains(":") == false && inputWords[i].Contains("/") == false && inputWords[i].Contains(",") == false))
                {
                    if (temp != "")
                    {
                        temp = temp + " ";
                    }

                    temp = temp + inputWords[i];

                }
            }

            if (temp == "")
            {
                return originalAddress;
            }

            return temp;
        }

        /// <summary>
        /// Appends one entry to binDirectory + "ErrorLog.bin", making up to maxSaveAttempts tries
        /// and waiting timeBetweenSaveLoad between failed tries. It returns true only when an
        /// attempt wrote all three fields; with a maxSaveAttempts of 0 or less nothing is written
        /// and false is returned.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fs = null;
            BinaryWriter output;
            byte success = 0;            
            int i = 0;

            while (i < maxSaveAttempts)
            {
                try
                {
                    fs = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    output = new BinaryWriter(fs);

                    // Each entry is three length-prefixed BinaryWriter strings in this order: the
                    // timestamp in the current culture's format, the internal text and the
                    // exception text. A reader must read them back in the same order.
                    output.Write(dateTime.ToString());
                    output.Write(internalError);
                    output.Write(exceptionError);

                    fs.Close();

                    success = 1;
                    break;
                }
                catch (Exception excep)
                {
                    try
                    {
                        // Closes a stream left open by a failed write so the next attempt can open
                        // the file. If the stream was never created, the exception is swallowed.
                        fs.Close();
                    }
                    catch (Exception exc) { }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }

                i = i + 1;
            }

            // Extra close after the loop. Closing an already closed FileStream, or a null one
            // inside the try, has no effect on the result.
            try
            {
                fs.Close();
            }
            catch (Exception exc3) { }

            if (success == 1)
            {
                return true;
            }

            return false;


        }


        /// <summary>
        /// Shows the wait cursor on the form. Pair each call with ProcessStop, which restores the
        /// default cursor.
        /// </summary>
        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Returns the rounding difference between the price including VAT, as formatted by
        /// ConvertToPrice with its third argument true, and the sum of the VAT and the price
        /// excluding VAT, both formatted with it false. A non-zero result is moved a further
        /// 0.00001 away from zero; a zero result stays 0.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool allowed = true;

            double roundOff;
            string decimalString;
            
            double aTemp;
            double eTemp;

            decimalString = "";
            aTemp = 1.2;
            
            if (Convert.ToString(aTemp).Contains(",") == allowed)
            {
                decimalString = ",";
            }

            if (Convert.ToString(aTemp).Contains(".") == allowed)
            {
                decimalString = ".";
            }
            

            eTemp = dblVat;
            dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(eTemp), false, false).Replace(",", decimalString).Replace(".", decimalString));

            eTemp = dblPriceExcl;
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(eTemp), false, false).Replace(",", decimalString).Replace(".", decimalString));

            eTemp = dblPriceIncl;
            
            // Example: a converted incl. price of 125.00 with VAT 24.99 and excl. price 99.99
            // gives about 0.02, which is returned as about 0.02001.
            roundOff = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(eTemp), true, false).Replace(",", decimalString).Replace(".", decimalString)) - dblVat - dblPriceExcl;

            if (roundOff > 0d)
            {
                roundOff = roundOff + 0.00001d;
            }
            else if (roundOff < 0d)
            {
                roundOff = roundOff - 0.00001d;
            }
            

            return roundOff;
        }

        /// <summary>
        /// Returns false on the first byte outside the allowed set; empty text gives true. Allowed
        /// are letters, digits, '.', and ! # $ % &amp; ' * + - / = ? ^ _ ` { | } ~. '@' is allowed
        /// only when email is true. Space, quotes, parentheses, comma, colon, semicolon, angle and
        /// square brackets and backslash are rejected.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool allowAtSign = true;
            byte b;

            /// Konverter teksten til decimal
            byte[] vs = System.Text.Encoding.ASCII.GetBytes(@string);

            int x;

            for (x = 0; x < vs.Length; x++)
            {
                b = vs[x];

                if (b != 46 && ((b > 64 && b < 91) || (b > 96 && b < 123) || (b > 47 && b < 58) || b == 33 || (b > 34 && b < 40) || b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63 || (b == 64 && email == allowAtSign) || (b > 93 && b < 97) || (b > 122 && b < 127) ||
                b == 140 || b == 142 || b == 156 || b == 158 || b == 159 || (b > 191)) == false)
                {
                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// The one-argument form treats the text as an e-mail address, so '@' is accepted.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }
                
        /// <summary>
        /// Sets the step size from the current value: below 20 the step is 1, below 200 it is 10,
        /// below 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000. At 200000 or
        /// more the existing Increment is kept. Example: a value of 350 gets a step of 100.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int sec1 = 20;
            int sec2 = 200;
            
            int min1 = 1;
            int min2 = 100;

            int hours = 2000;
            
            int day = 20000;

            int work = 1000;
            
            int week = 200000;
            
            int month = 10000;

            if (numericUpDown.Value < sec1)
            {
                numericUpDown.Increment = min1;
            }
            else
            {
                if (numericUpDown.Value < sec2)
                {
                    numericUpDown.Increment = 10;
                }
                else
                {
                    if (numericUpDown.Value < hours)
                    {
                        numericUpDown.Increment = min2;
                    }
                    else
                    {
                        if (numericUpDown.Value < day)
                        {
                            numericUpDown.Increment = work;
                        }
                        else
                        {
                            if (numericUpDown.Value < week)
                            {
                                numericUpDown.Increment = month;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Marks a label as changed by giving it the form's colorChangedText color.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Marks a date picker as changed by giving its calendar title and text the form's
        /// colorChangedText color.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and removes leading zeros: "0012" gives "12", "0.5" gives ".5", and "000"
        /// gives "". The loop is bounded by the original length, so a string of only zeros ends
        /// empty rather than looping.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            /// Ta vekk mellomrom først og sist i strengen
            @string = @string.Trim();

            int i;
            int strLength;

            strLength = @string.Length;

            /// Ta først bort tomme tall
            if (@string.Length > 0)
            {
                for (i = 0; i < strLength; i++)
                {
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
