/*
 * Helper methods for the LogList form. They keep a form on the screens and scale its minimum size,
 * turn typed text into integer or decimal text with optional limits, compute a modulus 11 check
 * digit, do price, VAT and agreement arithmetic at two decimals, grow arrays, and handle small UI,
 * logging and text tasks. Several rely on form fields set elsewhere: selectedLanguage picks
 * message text, autoScaleRatioX/Y drive minimum-size scaling, and binDirectory, maxSaveAttempts
 * and timeBetweenSaveLoad control error logging. GetInformationIpAddress reports a host-name
 * failure through SaveErrorLogEntry, and GetRoundOffValue depends on ConvertToPrice.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class LogList : Form
    {
        // Checks that the form is placed within the desktop's workspace, and that the size of the form complies with the size of the workspace.
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // screenWidth adds up the working-area widths of all screens, so screens are treated
            // as standing side by side: 1920 and 1280 give 3200. screenHeight comes only from the
            // primary screen, and 700 is used only if no screen reports Primary.
            int screenWidth = 0;
            int screenHeight = 700; // default värde

            foreach (Screen screen in Screen.AllScreens)
            {
                // Hämtar höjden om primär aktiv skärm.

                if (screen.Primary == true)
                {
                    screenHeight = screen.WorkingArea.Height;
                }

                // Totalbredd på skärmen
                screenWidth = screen.WorkingArea.Width + screenWidth;
            }


            // Only the right and bottom edges are tested here, with 3 pixels of slack. A corner at
            // X = screenWidth - 3 passes, and one at screenWidth - 2 triggers the question.
            // Positions left of or above the screens are handled further down without asking.
            if (form.Location.X + 3 > screenWidth || form.Location.Y + 3 > screenHeight)
            {
                string text;
                // Any other value of selectedLanguage, including null, falls through to the
                // Swedish text.
                if (selectedLanguage == "en")
                {
                    text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                // Answering No returns at once, so the clamping and the minimum-size scaling below
                // are skipped as well.
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // After Yes the form moves to (3,3), and the clamping below still runs on its
                // size.
                form.Location = new System.Drawing.Point(3, 3);
            }

            // The clamping order matters. Right and bottom overflow are pulled back first, then
            // coordinates left of or above all screens are pushed to 3, and size is shrunk
            // last, to the workspace minus 6 (a 3-pixel margin on each side), but never below
            // MinimumSize.
            if (form.Width + form.Location.X > screenWidth)
            {
                // Example: screenWidth 1920, width 1000 and X 1200 give X 920. A form wider than
                // all screens gives a negative value, which becomes 3.
                int tempWidth = screenWidth - form.Width;
                if (tempWidth < 3)
                {
                    tempWidth = 3;
                }
                form.Location = new System.Drawing.Point(tempWidth, form.Location.Y);
            }

            if (form.Height + form.Location.Y > screenHeight)
            {
                int tempHeight = screenHeight - form.Height;
                if (tempHeight < 3)
                {
                    tempHeight = 3;
                }
                form.Location = new System.Drawing.Point(form.Location.X, tempHeight);
            }

            // VirtualScreen.Left can be negative when a monitor sits left of the primary one. A
            // position past that edge is set to 3, not to the virtual edge.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }

            // Example: screenWidth 1366 and width 1400 give width 1360. A larger MinimumSize wins,
            // so the form can still stay wider than the workspace.
            if (form.Width > screenWidth)
            {
                int tempWidth = screenWidth - 6;
                if (tempWidth < form.MinimumSize.Width)
                {
                    tempWidth = form.MinimumSize.Width;
                }
                form.Size = new System.Drawing.Size(new System.Drawing.Point(tempWidth, form.Height));
            }

            if (form.Height > screenHeight)
            {
                int tempHeight = screenHeight - 6;
                if (tempHeight < form.MinimumSize.Height)
                {
                    tempHeight = form.MinimumSize.Height;
                }
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, tempHeight));
            }

            // Checks the size of the form, and multiplies its minimum form size with autoScaleRatio in order to make the form well formed.
            if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
            {
                // Scaling runs only when a scale ratio is above 1 and at least one dimension can
                // be resized (minimum differs from maximum). A fixed dimension keeps its minimum.
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only the given fraction of the extra scale is applied. With autoScaleRatioX
                    // 1.25 and ratioX 0.25 the factor is 1.0625, so a minimum width of 480 becomes
                    // 510.
                    double ratioWidth = (autoScaleRatioX - 1.0) * ratioX + 1.0;
                    double ratioHeight = (autoScaleRatioY - 1.0) * ratioY + 1.0;

                    int newMinimumWidth = form.MinimumSize.Width;
                    int newMinimumHeight = form.MinimumSize.Height;

                    if(form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        newMinimumWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * ratioWidth);
                        // A MaximumSize dimension of 0 means no maximum, so the cap applies only
                        // when it is positive.
                        if (newMinimumWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                        {
                            newMinimumWidth = form.MaximumSize.Width;
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        newMinimumHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * ratioHeight);
                        if (newMinimumHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                        {
                            newMinimumHeight = form.MaximumSize.Height;
                        }
                    }

                    // The current MinimumSize is the base, so each new call on the same form
                    // scales it again.
                    form.MinimumSize = new System.Drawing.Size(newMinimumWidth, newMinimumHeight);
                }
            }
        }

        // More simple form process
        private void CheckFormValues(Form form)
        {
            // Bredd: 1920 / 4 = 480 (AutoScaleRatio 1.25)
            // Bredd: 1366 / 4 = 341.5 (AutoScaleRatio 1.25)
            // Höjd: 768 / 2 = 384 (AutoScaleRatio 1.25)
            // Höjd: 720 / 2 = 360 (AutoScaleRatio 1.25)
            CheckFormValues(form, 0.25, 0.5);
        }

        // Generates a modulus 11 check digit
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Both inputs are first reduced to digits by OnlyKeepNumbersInString. If no digit is
            // left in number, the result is an empty string.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            // Bygger multiplier.
            if (multipliers.Length > 0)
            {
                // Doubling the weight string until it is at least as long as the number keeps
                // Substring(i, 1) below in range.
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    // Example: weights "21" and a 7-digit number go 21, 2121, 21212121, and the
                    // loop stops at 8 characters.
                    multipliers = multipliers + multipliers;
                }
            }

            // numbers0 holds the digits in reverse, so index 0 is the rightmost digit and weights
            // are applied from the right.
            int[] numbers0 = new int[number.Length];
            for (int i = 0; i < numbers0.Length; i++)
            {
                numbers0[i] = 0;
            }

            for (short i = 0; i < number.Length; i++)
            {
                numbers0[i] = System.Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            // Without explicit weights the weights cycle 2, 3, 4, 5, 6, 7, 2 and so on from the
            // rightmost digit.
            short j = 2;
            int k = 0;
            if (multipliers == "")
            {
                for (short i = 0; i < numbers0.Length; i++)
                {
                    k = numbers0[i] * j + k;
                    j = (short)(j + 1);
                    if (j > 7)
                    {
                        j = 2;
                    }
                }
            }
            else
            {
                // With explicit weights the i-th weight character pairs with the i-th digit
                // counted from the right.
                for (short i = 0; i < numbers0.Length; i++)
                {
                    k = System.Convert.ToInt32(multipliers.Substring(i, 1)) * numbers0[i] + k;
                }
            }
            // Subtracting the integer quotient leaves the fraction r/11, where r is k mod 11.
            // Example "123" with default weights: 3*2 + 2*3 + 1*4 = 16, r = 5, fraction about
            // 0.4545.
            double dblMod11 = System.Convert.ToDouble(k) / 11;
            dblMod11 = dblMod11 - System.Convert.ToDouble(k / 11);
            if (dblMod11 < 0.001 && dblMod11 > -0.001)
            {
                return "0";
            }
            // 11 - r, so r = 5 gives 6. Convert.ToInt16 rounds to the nearest whole number, which
            // absorbs the floating-point error of the fraction.
            dblMod11 = 11 - (dblMod11 * 11);
            // A remainder of 1 gives 10, which has no single digit, so charX is returned instead.
            if (System.Convert.ToInt16(dblMod11) == 10)
            {
                return charX;
            }
            return System.Convert.ToInt16(dblMod11) + "";
        }
        /// <summary>
        /// Same weighting rules, with "X" standing for a check value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// Uses the cycling weights 2 to 7 and "X".
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        // Returns the integer in a string.
        private string GetIntFromString(string @string, bool allowNegative)
        {
            // Passing max 0 reaches the three-argument overload, which gives min 0 (or -0), so no
            // clamping runs. The result is just the filtered digits, with a leading '-' kept when
            // allowNegative is set.
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative.
        /// Clamping runs only when max &gt; 0 or min &lt; 0, so with max 0 and min 0 the digit
        /// string comes back unbounded, and possibly empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            string charActual;
            string returnString;

            bool minIsNegative;
            // '-' is accepted only as the first character of the trimmed input.
            if (min < 0 || allowNegative)
            {
                minIsNegative = true;
            }
            else
            {
                minIsNegative = false;
            }

            @string = @string.Trim();
            returnString = "";
            for (short i = 0; i < @string.Length; i++)
            {
                charActual = @string.Substring(i, 1);
                // Digits are kept from anywhere in the text and everything else is dropped: "12.5"
                // becomes "125", "1-2" becomes "12", and " -45kr" becomes "-45" when negatives are
                // allowed.
                if (charActual == "0" || charActual == "1" || charActual == "2" || charActual == "3" || charActual == "4" || charActual == "5" || charActual == "6" || charActual == "7" || charActual == "8" || charActual == "9" ||
                    (charActual == "-" && minIsNegative == true && i == 0))
                {
                    returnString = returnString + charActual;
                }
            }
            if (max > 0 || min < 0)
            {
                long max0 = 0;

                try
                {
                    // Text that does not parse (empty, a lone "-", or too long for a long) leaves
                    // max0 at 0, which is then clamped. Example: "abc" with max 100 returns "0".
                    max0 = (System.Convert.ToInt64(returnString));
                }
                catch (Exception)
                {
                }
                // The maximum is tested first. "250" with max 100 gives "100", and "-250" with
                // range -100 to 100 gives "-100". If only min is negative and max is 0, every
                // positive value becomes "0".
                if (max0 > max)
                {
                    max0 = max;
                }
                else if (max0 < min)
                {
                    max0 = min;
                }
                returnString = max0 + "";
            }
            return returnString;
        }
        /// <summary>
        /// With allowNegative the range is symmetric, -max to max. Otherwise it is 0 to max, and
        /// clamping happens only when max is above 0.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            // max 0 skips parsing, so the filtered text comes back with whichever separator was
            // typed.
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string charActual;
            string returnString = "";
            double dblReturn;
            short i;
            double dblMax;
            string strDecimalSeparator;
            bool decimalFound = false;
            for (i = 0; i < @string.Length; i++)
            {
                charActual = @string.Substring(i, 1);
                // Only the first '.' or ',' is kept and later separators are dropped: "1.234,5"
                // becomes "1.2345".
                if (charActual == "0" || charActual == "1" || charActual == "2" || charActual == "3" || charActual == "4" || charActual == "5" || charActual == "6" || charActual == "7" || charActual == "8" || charActual == "9" ||
                    (charActual == "-" && allowNegative == true && i == 0) ||
                    (charActual == "," && decimalFound == false) || (charActual == "." && decimalFound == false))
                {
                    returnString = returnString + charActual;
                    if (charActual == "," || charActual == ".")
                    {
                        decimalFound = true;
                    }
                }
            }
            if (max != 0)
            {
                strDecimalSeparator = (12.34).ToString();
                if (strDecimalSeparator.Contains(","))
                {
                    returnString = returnString.Replace(".", ",");
                }
                else if (strDecimalSeparator.Contains("."))
                {
                    returnString = returnString.Replace(",", ".");
                }

                dblReturn = 0;

                // Unparseable text leaves 0, which then goes through the same limits.
                try
                {
                    dblReturn = System.Convert.ToDouble(returnString);
                }
                catch (Exception)
                {
                }
                // The range is -max to max when negatives are allowed. Otherwise anything below 0
                // becomes 0.
                if (dblReturn > max)
                {
                    dblReturn = max;
                }
                if (allowNegative == true)
                {
                    dblMax = -(max);
                    if (dblReturn < dblMax)
                    {
                        dblReturn = dblMax;
                    }
                }
                else
                {
                    if (allowNegative == false)
                    {
                        if (dblReturn < 0)
                        {
                            dblReturn = 0;
                        }
                    }
                }
                // The number is formatted in the current culture, so "12,5" with max 100 comes
                // back as "12.5" where '.' is the separator.
                returnString = dblReturn + "";
            }
            return returnString;
        }

        private bool CheckIntString(string @string)
        {
            byte byteReturn;
            // Strings shorter than 12 characters are true only if they parse as a long greater
            // than 0, so "0", "-3" and "" give false.
            if (@string.Length < 12)
            {
                try
                {
                    if (System.Convert.ToInt64(@string) > 0)
                    {
                        byteReturn = 1;
                    }
                    else
                    {
                        byteReturn = 0;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                short pos;
                string str;
                short pos0;
                // Longer strings are padded with zeros and checked in 10-character slices, each of
                // which must parse. A 15-digit string checks two slices, the second padded, and is
                // true whatever its value.
                pos0 = (short)(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                for (pos = 0; pos < pos0; pos++)
                {
                    str = @string.Substring(pos * 10, 10);
                    try
                    {
                        System.Convert.ToInt64(str);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return true;
            }
            if (byteReturn == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void RemoveSelectedItems(ListView listView)
        {
            int pos;
            int pos0 = (listView.Items.Count - 1);
            // Walking from the end keeps RemoveAt from shifting items that are still to be
            // visited. pos0 ends at the lowest removed index.
            for (pos = (listView.Items.Count - 1); pos > -1; pos--)
            {
                if (listView.Items[pos].Selected == true)
                {
                    if (pos < pos0)
                    {
                        pos0 = pos;
                    }
                    listView.Items.RemoveAt(pos);
                }
            }
            // Selection moves to the item now at the first removed position, or to the last item
            // if that position is past the end. Example: 5 items with 1 and 3 selected leave 3
            // items and select index 1. With nothing selected, the last item gets selected.
            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < pos0)
                {
                    listView.Items[(listView.Items.Count - 1)].Selected = true;
                }
                else
                {
                    listView.Items[pos0].Selected = true;
                }
                listView.Select();
            }
        }

        public void ProcessStart()
        {
            // Sets the form's cursor only. ProcessStop restores it, so the two are meant to
            // bracket long work.
            Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        private string GetInformationOsVersion()
        {
            string strPersonalInformation;

            OperatingSystem os;
            System.Version v;
            System.PlatformID pid;
            short major;
            short minor;
            short build;
            int revision;

            os = System.Environment.OSVersion;
            pid = os.Platform;

            // Any platform value other than the three Windows ones is labelled "WinCE".
            switch (pid)
            {
                case System.PlatformID.Win32NT:
                    {
                        strPersonalInformation = "Win32NT";
                        break;
                    }
                case System.PlatformID.Win32S:
                    {
                        strPersonalInformation = "Win32S";
                        break;
                    }
                case System.PlatformID.Win32Windows:
                    {
                        strPersonalInformation = "Win32Windows";
                        break;
                    }
                default:
                    {
                        strPersonalInformation = "WinCE";
                        break;
                    }
            }

            v = os.Version;
            if (v != null)
            {
                build = (short)(v.Build);
                major = (short)(v.Major);
                minor = (short)(v.Minor);
                // The "revision" shown is the OS revision, kept as int; the Windows 7 test
                // reads the build.
                revision = v.Revision;

                // Revision comes before build in this text: version 6.1 with revision 0 and build
                // 7601 reads "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)".
                strPersonalInformation = strPersonalInformation + " " + major + "." + minor + "." + revision + "." + build;
                // A major/minor pair with no branch gets no suffix, and the XP and Vista labels
                // also need an exact build number.
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        strPersonalInformation = strPersonalInformation + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        strPersonalInformation = strPersonalInformation + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        strPersonalInformation = strPersonalInformation + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        strPersonalInformation = strPersonalInformation + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            strPersonalInformation = strPersonalInformation + " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            strPersonalInformation = strPersonalInformation + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            strPersonalInformation = strPersonalInformation + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            strPersonalInformation = strPersonalInformation + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        strPersonalInformation = strPersonalInformation + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        strPersonalInformation = strPersonalInformation + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    strPersonalInformation = strPersonalInformation + " (Windows 10)";
                }
            }
            return strPersonalInformation;
        }

        private string GetInformationIpAddress()
        {
            string strHostName = "";
            try 
            {
                // If the host name cannot be read, the failure is written to the error log and an
                // empty string is returned.
                strHostName = System.Net.Dns.GetHostName();
            }
            catch(Exception exception) 
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", exception.Message);

                return "";
            }

            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);

            // Addresses are checked in list order and the first that passes is returned.
            for(short i = 0; i < ipEntry.AddressList.Length; i++)
            {
                string address = ipEntry.AddressList[i].ToString();

                if (address == "127.0.0.1")
                {
                    return "";
                }

                // With dots turned into spaces, the text must form four words of at most three
                // characters each, which matches dotted four-part addresses.
                string address2 = address.Replace(".", " ");
                if (CountWords(address2) == 4)
                {
                    string[] strArrayAddressPart = new string[4];
                    strArrayAddressPart = GetWords(address2);
                    if (strArrayAddressPart[0].Length < 4 && strArrayAddressPart[1].Length < 4 && strArrayAddressPart[2].Length < 4 && strArrayAddressPart[3].Length < 4)
                    {
                        try
                        {
                            // A part that is not a number makes Convert.ToInt16 throw, and the
                            // catch moves on to the next address.
                            if ((System.Convert.ToInt16(strArrayAddressPart[0]) < 1000 && System.Convert.ToInt16(strArrayAddressPart[1]) < 1000 && System.Convert.ToInt16(strArrayAddressPart[2]) < 1000 && System.Convert.ToInt16(strArrayAddressPart[3]) < 1000) == true)
                            {
                                return address;
                            }
                        }
                        catch(Exception)
                        {
                        }
                    }
                }
            }
            return "";
        }
        private string ProperSqlString(string text, int maxLength)
        {
            if(text == null)
            {
                return "";
            }

            // Apostrophes become acute accents and braces become parentheses. The text is then cut
            // to maxLength characters, and null gives an empty string.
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
        private string ProperSqlString(string text)
        {
            // The limit of 999999999 characters leaves any realistic text uncut.
            return ProperSqlString(text, 999999999);
        }

        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // The discount percentage becomes a factor: 20 gives 0.8.
            discount = (100 - discount) / 100;

            double value;

            // Om man har betalningsintervall i månader
            if (billIntervallDays < 1)
            {
                // Days below 1 mean the interval is in months and the price is spread over 12.
                // Example: price 1200, amount 1, no discount and 3 months give 300.
                value = (amount * billIntervall) * price * discount / 12d;
            }
            // Om man har betalningsintervall i dagar:
            else
            {
                // Otherwise the price is spread over 366 days: 1200 for 30 days gives about
                // 98.3606.
                value = (amount * billIntervallDays) * price * discount / 366d;
            }

            // Avrund värdet nedåt till 2 decimaler.
            double tempResult = System.Convert.ToDouble(System.Convert.ToInt64(value * 100)) / 100;
            // Convert.ToInt64 rounds to the nearest whole number, so 9836.06 hundredths becomes
            // 98.36 and 12.9 hundredths becomes 0.13.
            return tempResult;
        }
        private double CalculatePriceInclVat(double price, double vat)
        {
            // Adds the VAT percentage: 100 at 25 gives 125.
            return (vat + 100) * price / 100;
        }
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Removes the VAT: 125 at 25 gives 100 / 125 * 125 = 100. vat is a double, so the
            // division is not an integer division.
            return 100 / (vat + 100) * priceIncl;
        }

        // Priset MOMS
        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is taken in hundredths and rounded to the nearest by Convert.ToInt64:
            // price 10.01 at 25 gives 250.25, then 250, returned as 2.5.
            double value = price * vat / 100.0 * 100;
            // AVRUNDAR ALLTID NEDÅT
            return System.Convert.ToDouble(System.Convert.ToInt64(value)) / 100;
        }

        // Tjänsten kostar detta
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: price 199, amount 3 and discount 10 give 537.3 (53730 hundredths).
            double value = price * amount * ((100 - discount) / 100) * 100;
            // AVRUNDAR ALLTID NEDÅT
            return System.Convert.ToDouble(System.Convert.ToInt64(value)) / 100;
        }

        // Utökar storleken på en string array.
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            // A negative increase makes the new array shorter than the old one, and the copy loop
            // then throws.
            string[] newArray = new string[oldLength + increase];

            for(int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for(int i = oldArray.Length; i < newArray.Length; i++)
            {
                // New slots become empty strings rather than null. The numeric and bool versions
                // below fill with 0 or false.
                newArray[i] = "";
            }
            return newArray;
        }

        // Utökar storleken på en int array.
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            int[] newArray = new int[oldLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        // Utökar storleken på en short array.
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            short[] newArray = new short[oldLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        // Utökar storleken på en long array.
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            long[] newArray = new long[oldLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        // Utökar storleken på en bool array.
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            bool[] newArray = new bool[oldLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = false;
            }
            return newArray;
        }

        // Utökar storleken på en DateTime array.
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            DateTime[] newArray = new DateTime[oldLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                // DateTime.Now is read once per new slot, so the filled values can differ
                // slightly.
                DateTime tempNow = DateTime.Now;
                newArray[i] = tempNow;
            }
            return newArray;
        }

        // Utökar storleken på en double array.
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            double[] newArray = new double[oldLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (int i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            int i;
            DateTime agreementEndDate;
            if (canceled == false)
            {
                // An agreement that is not cancelled is given an end 100 periods of length months
                // after the start.
                agreementEndDate = agreementStart.AddMonths(length * 100);
            }
            else
            {
                agreementEndDate = agreementStart.AddMonths(length);
                // The cancellation takes effect cancelTime months after cancelDate.
                DateTime cancelDateUtc = cancelDate.AddMonths(cancelTime);
                // While that moment lies strictly after the current end, the end moves forward one
                // whole period. Example: length 12 and an effective cancellation 30 months after
                // the start give 24, then 36 months, then stop. A length of 0 never moves the end.
                for (i = 0; i < 999; i++)
                {
                    if (cancelDateUtc > agreementEndDate)
                    {
                        agreementEndDate = agreementStart.AddMonths(length * (i + 2));
                    }
                }
            }
            return agreementEndDate;
        }

        // varning om användaren saknar behörighet
        private void NoUserAccessMessage()
        {
            string strMessage;
            // Any unlisted language falls back to Swedish. The dialog title comes from
            // strStandard_Message.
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
            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private string GetStringFromInternetAddress(string address)
        {
            string _address = address;

            // Text without a dot is returned unchanged.
            if (address.Contains(".") == false)
            {
                return address;
            }

            // Dots become word breaks and everything from the first '@' on is dropped, so only the
            // part of an e-mail address before '@' is used.
            address = address.Replace(".", " ");
            for (short pos = 0; pos < address.Length; pos++)
            {
                if (address.Substring(pos, 1) == "@")
                {
                    address = address.Substring(0, pos);
                    break;
                }
            }
            // Text that is empty before '@', such as text starting with '@', returns the original
            // unchanged.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return _address;
            }
            string[] words = GetWords(address, " ");
            string returnString = "";
            for (short pos = 0; pos < words.Length; pos++)
            {
                // Only words longer than 4 characters without ':', '/' or ',' are kept. A dotted
                // name with parts of 3, 7 and 3 letters keeps only the 7-letter part, and if
                // nothing is kept the original comes back.
                if (words[pos].Length > 4 && words[pos].Contains(":") == false && words[pos].Contains("/") == false && words[pos].Contains(",") == false)
                {
                    if (returnString != "")
                    {
                        returnString = returnString + " ";
                    }
                    returnString = returnString + words[pos];
                }
            }
            if (returnString == "")
            {
                return _address;
            }
            else
            {
                return returnString;
            }
        }

        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileStream = null;
            int i = 0;
            // Makes up to maxSaveAttempts attempts, sleeping timeBetweenSaveLoad after each
            // failure. It returns true on the first success and false when all attempts fail,
            // including when maxSaveAttempts is 0 or less.
            while(i < maxSaveAttempts)
            {
                try
                {
                    // binDirectory is joined directly to the file name, so it must end with a path
                    // separator.
                    fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
                    // Each entry is three length-prefixed strings: the date text in the current
                    // culture, the internal message and the exception message. A null message
                    // makes every attempt fail.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    // Closing the FileStream writes out what the BinaryWriter sent to it.
                    fileStream.Close();
                    return true;
                }
                catch(Exception)
                {
                    // Closing after a failure releases the file before the next attempt. The empty
                    // catch covers a stream that was never opened.
                    try
                    {
                        fileStream.Close();
                    }
                    catch(Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                i++;
            }
            try
            {
                fileStream.Close();
            }
            catch(Exception)
            {
            }
            return false;
        }

// GET ROUND OFF VALUE
private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
{
// The current decimal separator is found by formatting 1.2, so the texts from ConvertToPrice can
// be normalized to it before parsing.
string strDecimalSeparator = "";
string strTemp;
double roundOff = 0;
strTemp = System.Convert.ToString((1.2));
if (strTemp.Contains(",") == true)
{
strDecimalSeparator = ",";
}
if (strTemp.Contains(".") == true)
{
strDecimalSeparator = ".";
}
double currValue;
double dblVat0;
double dblPriceExcl0;
dblPriceExcl0 = (dblPriceExcl);
// The price excluding VAT and the VAT go through ConvertToPrice with both flags false, and the
// price including VAT with the first flag true. The round-off is the converted total minus the
// other two converted parts.
dblPriceExcl0 = (System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl0 + "", false, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator)));
dblVat0 = dblVat;
dblVat = (System.Convert.ToDouble(ConvertToPrice(currency, dblVat0 + "", false, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator)));
currValue = (dblPriceIncl);
roundOff = System.Convert.ToDouble(ConvertToPrice(currency, currValue + "", true, false).Replace(",", strDecimalSeparator).Replace(".", strDecimalSeparator)) - dblVat - dblPriceExcl0;
// A nonzero result is pushed 0.00001 further from zero: 0.3 becomes 0.30001 and -0.2 becomes
// -0.20001. Exactly 0 is returned as is.
if ((roundOff > 0))
{
roundOff = roundOff + 0.00001;
}
else if ((roundOff < 0))
{
roundOff = roundOff - 0.00001;
}
return roundOff;
}
private bool CheckValidInternetCharacters(string @string, bool email)
{
// Godkända tecken är siffrorna 0 till 9 (48 - 57), a - z (97 - 122), A - Z (65 - 90)
//  ** KOLLAR ASCII **
byte charAscii;
int i;
int max;
// Encoding.ASCII turns every non-ASCII character into 63 ('?'), which is in the accepted list, so
// such characters pass.
byte[] asciiCodes = System.Text.Encoding.ASCII.GetBytes(@string);
for (i = 0, max = asciiCodes.Length; i < max; i++)
{
charAscii = asciiCodes[i];
// Besides letters and digits, the accepted characters are . _ ! # $ % & ' * + - / = ? @ ^ ` and {
// | } ~. Space, " ( ) , : ; < > [ \ ] and control characters are rejected, and an empty string
// gives true.
if (charAscii == 46 || charAscii == 95 || (charAscii > 64 && charAscii < 91) || (charAscii > 96 && charAscii < 123) ||
((charAscii > 47 && charAscii < 58) || charAscii == 33 || (charAscii > 34 && charAscii < 40) ||
charAscii == 42 || charAscii == 43 || charAscii == 45 || charAscii == 47 || charAscii == 61 || charAscii == 63 || charAscii == 64 ||
(charAscii > 93 && charAscii < 97) ||
(charAscii > 122 && charAscii < 127) ||
charAscii == 140 || charAscii == 142 || charAscii == 156 || charAscii == 158 || charAscii == 159 ||
charAscii > 191))
{
// '@' is allowed only when checking an e-mail address.
if (email == false && charAscii == 64)
{
return false;
}
}
else
{
return false;
}
}
return true;
}

private bool CheckValidInternetCharacters(string @string)
{
// The one-argument form checks as an e-mail address, so '@' is allowed.
return CheckValidInternetCharacters(@string, true);
}

// NUMERIC UP DOWN SET INCREMENT
private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
{
int value_20 = 20;
int value_200 = 200;
int value_2000 = 2000;
int value_20000 = 20000;
int value_200000 = 200000;
int value_1 = 1;
int value_10 = 10;
int value_100 = 100;
int value_1000 = 1000;
int value_10000 = 10000;
// The step grows with the value: below 20 it is 1, below 200 it is 10, and so on up to 10000 below
// 200000. A value of 150 gets 10, and 200000 or more keeps the current increment.
if (numericUpDown.Value < value_20)
{
numericUpDown.Increment = value_1;
}
else if (numericUpDown.Value < value_200)
{
numericUpDown.Increment = value_10;
}
else if (numericUpDown.Value < value_2000)
{
numericUpDown.Increment = value_100;
}
else if (numericUpDown.Value < value_20000)
{
numericUpDown.Increment = value_1000;
}
else if (numericUpDown.Value < value_200000)
{
numericUpDown.Increment = value_10000;
}
}

private void ValidateLabelChange(Label label)
{
// Marks the label as edited with colorChangedText.
label.ForeColor = colorChangedText;
}

private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
{
// Only the calendar colors change, not the text shown in the closed picker.
dateTimePicker.CalendarTitleForeColor = colorChangedText;
dateTimePicker.CalendarForeColor = colorChangedText;
}

// Ta bort inledande nollor i ett tal som är i textformat.
private string RemoveInitialZeros(string @string)
{
@string = @string.Trim();
int i;
int max = @string.Length;
// The loop bound is the original length, so an all-zero string ends up empty: "000" gives "" and
// "00720" gives "720".
for (i = 0; i < max; i++)
{
// Only a leading '0' is removed, so "0.5" becomes ".5" and "-05" is left unchanged.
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
