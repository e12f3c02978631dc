/*
 * Helpers for the ImageViewer form that fit a window to the monitors and scale its minimum size,
 * compute modulus-11 check digits, filter typed text into integer or decimal strings, and do
 * price, VAT and agreement arithmetic rounded to cents. Other helpers grow arrays, tidy list
 * selections and form controls, and report OS and network details. They share form state such as
 * selectedLanguage, the autoScaleRatio fields, colorChangedText, binDirectory and the save-retry
 * settings. Most overload families fall through to one full method, and GetInformationIpAddress
 * records host-name failures through SaveErrorLogEntry.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ImageViewer : Form
    {
        /// <summary>
        /// Keeps a form on the desktop in a fixed order: optionally reset an off-screen position,
        /// pull the right and bottom edges back in, clamp a negative position, shrink the size,
        /// then raise the minimum size for scaling. The position steps run before the size steps.
        /// The method clamps against the summed width of every screen and the working-area height
        /// of the primary screen only.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool primaryScreen = true;
            int i;
            int loopI;
            int maxWidth = 700, maxHeight = 700;

            // Check dual monitors.
            i = 0;
            // With two screens whose working areas are 1920 wide, i ends at 3840 and counts as the
            // right edge of the desktop. maxHeight comes only from the primary screen, and keeps
            // 700 if no screen reports as primary.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == primaryScreen)
                {
                    maxWidth = screen.WorkingArea.Width;
                    maxHeight = screen.WorkingArea.Height;
                }
                i = screen.WorkingArea.Width + i;
            }

            // Check if outside workingarea, if so, move to first pixel.
            if (i < form.Location.X + 3 || maxHeight < form.Location.Y + 3)
            {
                // Reached when the left edge is within 3 pixels of the total width or the top is
                // within 3 pixels of the primary height. For example, X = 3900 against a width of
                // 3840 asks the user. Answering No returns at once, so none of the later size or
                // scaling checks run.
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
                // Any language code not matched above falls through to the last message.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    form.Location = new Point(3, 3);
                }
                else
                {
                    return;
                }
            }

            // Check show location of form on main screen.
            if (form.Location.X + form.Width > i)
            {
                // A form at X = 3000 and 1000 wide ends at 4000, past 3840, so it moves to X =
                // 2840. If the form is wider than the desktop, the result is floored at 3.
                loopI = i - form.Width;
                if (loopI < 3)
                {
                    loopI = 3;
                }
                form.Location = new Point(loopI, form.Location.Y);
            }

            // Check height of form.
            if (form.Location.Y + form.Height > maxHeight)
            {
                // Same rule for the bottom edge: the top moves up so the form ends at maxHeight,
                // but never above Y = 3.
                loopI = maxHeight - form.Height;
                if (loopI < 3)
                {
                    loopI = 3;
                }
                form.Location = new Point(form.Location.X, loopI);
            }

            // Check a location left of or above all screens.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                // A position left of or above the virtual screen, for example on a monitor placed
                // left of the primary one with negative coordinates, is reset to 3 pixels on that
                // axis.
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // Check width of form.
            if (form.Width > i)
            {
                // Leaves a 6-pixel margin, but never goes below the form's MinimumSize, so a form
                // with a large minimum can still end up wider than the desktop.
                loopI = i - 6;
                if (loopI < form.MinimumSize.Width)
                {
                    loopI = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(loopI, form.Height));
            }

            // Check height of form.
            if (form.Height > maxHeight)
            {
                loopI = maxHeight - 6;
                if (loopI < form.MinimumSize.Height)
                {
                    loopI = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, loopI));
            }

            // Is form scalable?
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // Only dimensions whose minimum and maximum differ, meaning the user can resize
                // them, are scaled. A fixed dimension keeps its current minimum.
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only part of the auto-scale growth is applied. With autoScaleRatioX 1.5 and
                    // ratioX 0.25, dblScaleX is 0.5 × 0.25 + 1 = 1.125, so a minimum width of 400
                    // becomes 450.
                    double dblScaleX = (autoScaleRatioX - 1) * ratioX + 1;
                    double dblScaleY = (autoScaleRatioY - 1) * ratioY + 1;
                    int minWidth = form.MinimumSize.Width, minHeight = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * dblScaleX);
                        if (minWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no maximum, so the scaled minimum is capped
                            // only when a real maximum exists.
                            if (form.MaximumSize.Width > 0)
                            {
                                minWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * dblScaleY);
                        if (minHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                minHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    form.MinimumSize = new Size(minWidth, minHeight);
                }
            }
        }

        /// <summary>
        /// Default share of the auto-scale growth: a quarter horizontally and half vertically.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Returns a modulus-11 check digit as a string: "0" when the weighted sum divides by 11,
        /// charX when the result is 10, otherwise 1 to 9. An empty number after filtering gives "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            int j;
            int[] intNumber;
            double dblModulus;
            int sum;
            short i;
            short rest = 2;

            // Repeats the multiplier string until it is at least as long as the number. The length
            // guard keeps an empty string out, because doubling "" would never grow and the loop
            // would not end.
            if (multipliers.Length > 0)
            {
                for (j = 0; multipliers.Length < number.Length; j++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            // Read number as integer.
            intNumber = new int[number.Length];
            for (j = 0; j < intNumber.Length; j++)
            {
                intNumber[j] = 0;
            }
            // Stores the digits reversed, so intNumber[0] is the rightmost digit and weights are
            // applied from the right.
            for (i = 0; i < number.Length; i++)
            {
                intNumber[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            // Calculate sum.
            sum = 0;
            if (multipliers == "")
            {
                // Default weights cycle 2, 3, 4, 5, 6, 7, 2, … starting at the rightmost digit.
                // For "1234" the digits 4, 3, 2, 1 get weights 2, 3, 4, 5, so the sum is 8 + 9 + 8
                // + 5 = 30.
                for (i = 0; i < intNumber.Length; i++)
                {
                    sum = intNumber[i] * rest + sum;
                    rest = (short)(rest + 1);
                    rest = rest <= 7 ? rest : (short)2;
                }
            }
            else
            {
                // The i-th multiplier character, read left to right, weights the i-th digit
                // counted from the right.
                for (i = 0; i < intNumber.Length; i++)
                {
                    sum = Convert.ToInt32(multipliers.Substring(i, 1)) * intNumber[i] + sum;
                }
            }

            // Takes the fractional part of sum/11, which is the remainder divided by 11. For sum
            // 30 that is 2.7272… − 2 = 0.7272…; the tolerance treats a tiny floating residue as
            // remainder 0.
            dblModulus = Convert.ToDouble(sum) / 11;
            dblModulus = dblModulus - Convert.ToDouble(sum / 11);
            if (dblModulus < 0.001 && dblModulus > -0.001)
            {
                return "0";
            }

            // 11 − 0.7272… × 11 = 3.000…, so "1234" gets check digit 3. Convert.ToInt16 rounds
            // away the floating error. A remainder of 1 gives 10, which returns charX instead.
            dblModulus = 11 - dblModulus * 11;
            if (Convert.ToInt16(dblModulus) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(dblModulus).ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only digits, plus a minus sign that survives only when allowNegative is set or
        /// min is below zero, and the minus is the first character after trimming. Clamping
        /// happens only when max &gt; 0 or min &lt; 0; otherwise the digits are returned as they
        /// are and can be "". For example, " 1a2-3 " with max 100 keeps "123" and returns "100".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool boAddToString = true;
            string strCharacter;
            long longNumber;
            short i;
            string strNewString;
            bool boMin;
            // A minus sign is allowed either explicitly or implicitly through a negative lower
            // bound.
            if (min < 0 || allowNegative)
            {
                boMin = true;
            }
            else
            {
                boMin = false;
            }

            @string = @string.Trim();
            strNewString = "";
            for (i = 0; i < @string.Length; i++)
            {
                strCharacter = @string.Substring(i, 1);
                // Anything other than digits and that leading minus is dropped silently, so "1.5"
                // becomes "15" rather than being rejected.
                if (strCharacter == "0" || strCharacter == "1" || strCharacter == "2" || strCharacter == "3" || strCharacter == "4" || strCharacter == "5" || strCharacter == "6" || strCharacter == "7" || strCharacter == "8" || strCharacter == "9" || (strCharacter == "-" && boMin == boAddToString && i == 0))
                {
                    strNewString = strNewString + strCharacter;
                }
            }
            if (max > 0 || min < 0)
            {
                longNumber = 0;
                // Empty text, a lone "-", or digits beyond the range of long fail to parse and
                // count as 0, which is then clamped. With min 5 and empty input the result is "5".
                try
                {
                    longNumber = Convert.ToInt64(strNewString);
                }
                catch (Exception)
                {
                }
                if (longNumber > max)
                {
                    longNumber = max;
                }
                else if (longNumber < min)
                {
                    longNumber = min;
                }
                @string = longNumber.ToString();
            }
            else
            {
                @string = strNewString;
            }
            return @string;
        }

        /// <summary>
        /// Negative input needs a positive max, since the range is then [-max, max]. With max 0
        /// both bounds are 0, so no clamping happens and the minus sign is kept.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool boAddToString = true;
            // Negative input gets the symmetric range −max to max; otherwise the lower bound is 0.
            if (allowNegative == boAddToString)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0);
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
        /// Keeps digits, a leading minus when allowNegative is true, and only the first comma or
        /// period. Later separators are dropped, so "1,2.3" becomes "1,23". With max 0 the filtered
        /// text is returned unparsed and unclamped.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool boAllowNegative = true;
            bool boFoundDecimalPoint = false;

            @string = @string.Trim();

            string strCharacter;
            string strNewString = "";
            double dblNewDouble;
            short j;
            double dblMin;
            string strTest;
            double dblTest = 12.34;

            // Remove errors.
            for (j = 0; j < @string.Length; j++)
            {
                strCharacter = @string.Substring(j, 1);
                if (strCharacter == "0" ||
                    strCharacter == "1" ||
                    strCharacter == "2" ||
                    strCharacter == "3" ||
                    strCharacter == "4" ||
                    strCharacter == "5" ||
                    strCharacter == "6" ||
                    strCharacter == "7" ||
                    strCharacter == "8" ||
                    strCharacter == "9" ||
                    (strCharacter == "-" && allowNegative == boAllowNegative && j == 0))
                {
                    strNewString = strNewString + strCharacter;
                }
                else if ((strCharacter == "," || strCharacter == ".") && !boFoundDecimalPoint)
                {
                    // Either separator is accepted as typed. The text is only normalized when max
                    // forces a parse below.
                    strNewString = strNewString + strCharacter;
                    boFoundDecimalPoint = true;
                }
            }

            // Check max value.
            if (max != 0)
            {
                // Formats 12.34 in the current culture to learn its decimal separator, then
                // rewrites the kept separator to match. With a comma culture, "2.5" becomes "2,5"
                // and parses as 2.5 instead of failing.
                strTest = dblTest.ToString();
                if (strTest.Contains(","))
                {
                    strNewString = strNewString.Replace(".", ",");
                }
                else if (strTest.Contains("."))
                {
                    strNewString = strNewString.Replace(",", ".");
                }
                dblNewDouble = 0;
                try
                {
                    dblNewDouble = Convert.ToDouble(strNewString);
                }
                catch (Exception)
                {
                }
                if (dblNewDouble > max)
                {
                    dblNewDouble = max;
                }
                if (allowNegative == boAllowNegative)
                {
                    dblMin = -max;
                    if (dblNewDouble < dblMin)
                    {
                        dblNewDouble = dblMin;
                    }
                }
                else if (!allowNegative && dblNewDouble < 0)
                {
                    // Without allowNegative no minus survives the filter, so this only applies if
                    // the parsed value ends up negative another way. The clamped number is
                    // formatted back in the current culture.
                    dblNewDouble = 0;
                }
                strNewString = dblNewDouble.ToString();
            }

            return strNewString;
        }

        /// <summary>
        /// Checks whether a digit string is numeric. Strings shorter than 12 characters must parse
        /// as a long greater than 0, so "0" and "-5" give false. Longer strings are checked in
        /// 10-character chunks that each only need to parse.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short i;
            bool boCheckWord;
            bool boNumberTest;
            string strCheckWord;
            short intWords;

            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    {
                        boCheckWord = true;
                    }
                    else
                    {
                        boCheckWord = false;
                    }
                    return boCheckWord;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Pads with zeros so every chunk Substring stays in range. For length 25 there are 3
            // chunks needing 30 characters, and 46 are available. For "123456789012" the chunks
            // are "1234567890" and "1200000000".
            intWords = (short)(@string.Length / 10 + 1);
            @string = @string + "000000000000000000000";
            for (i = 0; i < intWords; i++)
            {
                strCheckWord = @string.Substring(i * 10, 10);
                try
                {
                    Convert.ToInt64(strCheckWord);
                }
                catch (Exception)
                {
                    boNumberTest = false;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index, or
        /// the last item if that index is past the end. It then gives the list focus.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool boAddToString = true;
            int i;
            // If nothing is selected, lowestIndex stays at Count − 1, so the last item gets
            // selected. For an empty list the selection step is skipped.
            int lowestIndex = listView.Items.Count - 1;

            // Removing from the end backwards keeps the indices of items not yet visited valid.
            // With five items and items 1 and 3 selected, item 3 goes first, then item 1. Item 1
            // is then selected, which was originally index 2.
            for (i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected == boAddToString)
                {
                    if (i < lowestIndex)
                    {
                        lowestIndex = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }

            // Select item in list.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < lowestIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[lowestIndex].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text such as "Win32NT 6.1.&lt;revision&gt;.7601 (Windows 7 / Win2008Server R2)".
        /// Any platform not matched in the switch is reported as "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string informationVersion;
            int versionRevision;
            string[] text;
            OperatingSystem osInfo = Environment.OSVersion;
            switch (osInfo.Platform)
            {
                case PlatformID.Win32NT:
                    informationVersion = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    informationVersion = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    informationVersion = "Win32Windows";
                    break;
                default:
                    informationVersion = "WinCE";
                    break;
            }
            Version osVersion = osInfo.Version;
            if (osVersion != null)
            {
                short versionBuild = (short)osVersion.Build;
                short versionMajor = (short)osVersion.Major;
                short versionMinor = (short)osVersion.Minor;
                // The revision is the OS version's, kept as int.
                versionRevision = osVersion.Revision;
                // The parts are joined as major.minor.revision.build, with the revision placed
                // before the build.
                text = new string[9]
                {
                    informationVersion,
                    " ",
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null
                };
                short num = versionMajor;
                text[2] = num.ToString();
                text[3] = ".";
                num = versionMinor;
                text[4] = num.ToString();
                text[5] = ".";
                text[6] = versionRevision.ToString();
                text[7] = ".";
                num = versionBuild;
                text[8] = num.ToString();
                informationVersion = string.Concat(text);
                // A label is appended only for the listed major/minor/build combinations. Other
                // versions, such as 5.1 with a build other than 2600, get no label.
                if (versionMajor == 4)
                {
                    if (versionMinor == 1)
                    {
                        informationVersion = string.Concat(informationVersion, " (WinNT)");
                    }
                    else if (versionMinor == 10)
                    {
                        informationVersion = string.Concat(informationVersion, " (Windows 98)");
                    }
                    else if (versionMinor == 90)
                    {
                        informationVersion = string.Concat(informationVersion, " (Windows Me)");
                    }
                }
                else if (versionMajor == 5)
                {
                    if (versionMinor == 0)
                    {
                        informationVersion = string.Concat(informationVersion, " (Windows 2000)");
                    }
                    else if (versionMinor == 1)
                    {
                        if (versionBuild == 2600)
                        {
                            informationVersion = string.Concat(informationVersion, " (Windows XP)");
                        }
                    }
                    else if (versionMinor == 2 && versionBuild == 3790)
                    {
                        informationVersion = string.Concat(informationVersion, " (Windows XP 64-bit)");
                    }
                }
                else if (versionMajor == 6)
                {
                    if (versionMinor == 0)
                    {
                        if (versionBuild == 6000)
                        {
                            informationVersion = string.Concat(informationVersion, " (Vista / Win2008Server)");
                        }
                    }
                    else if (versionMinor == 1)
                    {
                        if (versionBuild >= 7600)
                        {
                            informationVersion = string.Concat(informationVersion, " (Windows 7 / Win2008Server R2)");
                        }
                    }
                    else if (versionMinor == 2)
                    {
                        informationVersion = string.Concat(informationVersion, " (Windows 8 / Win2012Server)");
                    }
                    else if (versionMinor == 3)
                    {
                        informationVersion = string.Concat(informationVersion, " (Windows 8.1 / Win2012Server R2)");
                    }
                }
                else if (versionMajor == 10)
                {
                    informationVersion = string.Concat(informationVersion, " (Windows 10)");
                }
            }

            return informationVersion;
        }

        private string GetInformationIpAddress()
        {
            string hostName = "";
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception exceptionError)
            {
                // Host-name failures are logged and yield "". Failures of GetHostEntry are not
                // caught here and reach the caller.
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", exceptionError.Message);
                return "";
            }
            System.Net.IPHostEntry ipHostEntries = System.Net.Dns.GetHostEntry(hostName);
            for (short i = 0; i < ipHostEntries.AddressList.Length; i = (short)(i + 1))
            {
                string address = ipHostEntries.AddressList[i].ToString();
                // Seeing loopback stops the whole search, even if later entries hold a usable
                // address.
                if (address == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so CountWords and GetWords can split the groups. Addresses
                // written without dots are skipped.
                string addressWords = address.Replace(".", " ");
                if (CountWords(addressWords) == 4)
                {
                    string[] words = new string[4];
                    words = GetWords(addressWords);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            // Convert.ToInt16 throws on anything non-numeric, and the empty catch
                            // lets the loop move on to the next address.
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                            {
                                return address;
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
        /// Replaces apostrophes with ´ and curly braces with round brackets, then cuts the text to
        /// maxLength characters. Null becomes "".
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
        /// Passes a very large limit, so in practice the text is never cut.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Prorates a yearly price over one billing period and rounds to cents. billIntervallDays
        /// under 1 selects month billing: amount 2, interval 3, price 1200, discount 10 gives 2 × 3
        /// × 1200 × 0.9 / 12 = 540.00. Otherwise days are used over 366, so 30 days at 366 gives
        /// 30.00.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // Turns a percentage into a multiplier: 10 % discount gives 0.9, 0 gives 1, and 100
            // gives 0.
            discount = (100 - discount) / 100;

            double finalPrice;
            if (billIntervallDays < 1)
            {
                finalPrice = amount * billIntervall * price * discount / 12;
            }
            else
            {
                finalPrice = amount * billIntervallDays * price * discount / 366;
            }

            // Convert.ToInt64 rounds the cent value to the nearest whole number, with ties to
            // even, so 5397.3 becomes 5397 and gives 53.97.
            return Convert.ToDouble(Convert.ToInt64(finalPrice * 100)) / 100;
        }

        /// <summary>
        /// Adds VAT given as a percentage: 100 at 25 gives 125. CalculatePriceExclVat reverses it,
        /// since 100 / 125 × 125 gives 100. Neither method rounds.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }

        /// <summary>
        /// Rounds the VAT amount to cents. For 80 at 25 % the result is 20.00; for 19.99 at 25 % it
        /// is 4.9975 → 499.75 → 500, which gives 5.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        /// <summary>
        /// 19.99 × 3 with 10 % discount is 53.973, which rounds to 53.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array with the old items copied and increase extra slots set to "". The
        /// increase must not be negative: a shorter array makes the copy loop run past its end.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i;
            int currentLength = oldArray.Length;
            string[] newArray = new string[currentLength + increase];
            for (i = 0; i < currentLength; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = "";
            }
            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int i;
            int currentLength = oldArray.Length;
            int[] newArray = new int[currentLength + increase];
            for (i = 0; i < currentLength; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int i;
            int currentLength = oldArray.Length;
            short[] newArray = new short[currentLength + increase];
            for (i = 0; i < currentLength; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int i;
            int currentLength = oldArray.Length;
            long[] newArray = new long[currentLength + increase];
            for (i = 0; i < currentLength; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i;
            int currentLength = oldArray.Length;
            bool[] newArray = new bool[currentLength + increase];
            for (i = 0; i < currentLength; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = false;
            }
            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i;
            int currentLength = oldArray.Length;
            DateTime[] newArray = new DateTime[currentLength + increase];
            for (i = 0; i < currentLength; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                // Each new slot reads the clock on its own, so the added dates can differ
                // slightly.
                newArray[i] = DateTime.Now;
            }
            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i;
            int currentLength = oldArray.Length;
            double[] newArray = new double[currentLength + increase];
            for (i = 0; i < currentLength; i++)
            {
                newArray[i] = oldArray[i];
            }
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                newArray[i] = 0;
            }
            return newArray;
        }

        /// <summary>
        /// Finds the end of the agreement period at which a canceled agreement stops. The period
        /// runs length months from agreementStart, and the stop must not come before cancelDate
        /// plus the cancelTime notice in months. An agreement that is not canceled gets an end 100
        /// periods away.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            short i;
            DateTime endDate, tempDate;

            // Get end date as last order.
            if (canceled)
            {
                endDate = agreementStart.AddMonths(length);
                tempDate = cancelDate.AddMonths(cancelTime);
                // Steps one period at a time, up to 1000 periods. With 12-month periods and a
                // cancellation 14 months after the start with 3 months' notice, the target is
                // month 17, so the end moves from month 12 to 24. After that the condition stays
                // false.
                for (i = 0; i < 999; i++)
                {
                    if (tempDate > endDate)
                    {
                        // Each end counts whole periods from the start, so a day that AddMonths clamped
                        // in a short month is not carried into later ends.
                        endDate = agreementStart.AddMonths(length * (i + 2));
                    }
                }
            }
            else
            {
                // With a length of 0 every branch returns agreementStart itself.
                endDate = agreementStart.AddMonths(length * 100);
            }

            return endDate;
        }

        /// <summary>
        /// Shows a permission-denied message in the selected language, using the
        /// strStandard_Message title. Any unmatched language code gets the final message.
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
            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private string GetStringFromInternetAddress(string address)
        {
            short i;
            string strNewAddress;
            string[] arrText;
            string strOriginalAddress = address;

            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");

            // Remove like email.
            for (i = 0; i < address.Length; i++)
            {
                // Only the part before the first @ is kept, so for a mail address the domain is
                // dropped.
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()))
            {
                return strOriginalAddress;
            }

            arrText = GetWords(address, " ");
            strNewAddress = "";
            for (i = 0; i < arrText.Length; i++)
            {
                if (arrText[i].Length > 4 && !arrText[i].Contains(":") && !arrText[i].Contains("/") && !arrText[i].Contains(","))
                {
                    if (strNewAddress != "")
                    {
                        strNewAddress = strNewAddress + " ";
                    }
                    strNewAddress = strNewAddress + arrText[i];
                }
            }
            if (strNewAddress == "")
            {
                return strOriginalAddress;
            }
            return strNewAddress;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory as three length-prefixed BinaryWriter
        /// strings: the time in the current culture's format, the internal text, and the exception
        /// text. It tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between tries,
        /// and returns false if every try fails.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            System.IO.FileStream fileStream = null;
            System.IO.BinaryWriter binaryWriter;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Append creates the file when it is missing and positions writes at
                    // its end, so earlier entries are never overwritten.
                    fileStream = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    binaryWriter = new System.IO.BinaryWriter(fileStream);
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // The stream may be null when the open itself failed, so the close is wrapped
                    // to keep that case from escaping the retry loop.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Start changing cursor.
        /// </summary>
        public void ProcessStart()
        {
            // Sets the form's cursor; it stays a wait cursor until ProcessStop resets it.
            Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Stop changing cursor.
        /// </summary>
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Returns the rounding difference between the rounded gross price and the sum of the
        /// rounded VAT and net amounts, each formatted by ConvertToPrice for the currency. A
        /// nonzero difference is pushed 0.00001 further from zero, so 0.005 becomes 0.00501.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool boAddToString = true;
            double dblDifference;
            string strTest;
            string dots = "";
            strTest = Convert.ToString(1.2);

            if (strTest.Contains(",") == boAddToString)
            {
                dots = ",";
            }
            if (strTest.Contains(".") == boAddToString)
            {
                dots = ".";
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", dots).Replace(".", dots));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", dots).Replace(".", dots));
            dblDifference = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", dots).Replace(".", dots)) - dblVat - dblPriceExcl;
            if (dblDifference > 0)
            {
                dblDifference = dblDifference + 0.00001;
            }
            else if (dblDifference < 0)
            {
                dblDifference = dblDifference - 0.00001;
            }

            return dblDifference;
        }

        /// <summary>
        /// Returns false at the first byte outside the allowed set: ASCII letters and digits, '.',
        /// the symbols ! # $ % &amp; ' * + - / = ? ^ _ ` { | } ~, and '@' only when email is true.
        /// An empty string returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool boAddToString = true;
            byte valueIndex;
            int i;
            int @bytesLength;
            byte[] bytesString = System.Text.Encoding.ASCII.GetBytes(@string);
            for (i = 0; i < bytesString.Length; i++)
            {
                valueIndex = bytesString[i];
                if (valueIndex != 46 &&
                    (valueIndex < 65 || valueIndex > 90) &&
                    (valueIndex < 97 || valueIndex > 122) &&
                    (valueIndex < 48 || valueIndex > 57) &&
                    valueIndex != 33 &&
                    (valueIndex < 35 || valueIndex > 39) &&
                    valueIndex != 42 &&
                    valueIndex != 43 &&
                    valueIndex != 45 &&
                    valueIndex != 47 &&
                    valueIndex != 61 &&
                    valueIndex != 63 &&
                    (valueIndex != 64 || email != boAddToString) &&
                    (valueIndex < 94 || valueIndex > 96) &&
                    (valueIndex < 123 || valueIndex > 126) &&
                    valueIndex != 140 &&
                    valueIndex != 142 &&
                    valueIndex != 156 &&
                    valueIndex != 158 &&
                    valueIndex != 159 &&
                    valueIndex < 192)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Defaults to the e-mail rules, so '@' is accepted.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step size from the current value: below 20 it steps by 1, below 200 by 10, and
        /// so on up to steps of 10000 below 200000. At 150 the step becomes 10. At 200000 or more
        /// the increment is left as it was.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int trigger1 = 20, trigger1out = 1, trigger2 = 200, trigger2out = 10, trigger3 = 2000, trigger3out = 100, trigger4 = 20000, trigger4out = 1000, trigger5 = 200000, trigger5out = 10000;

            if (numericUpDown.Value < trigger1)
            {
                numericUpDown.Increment = trigger1out;
            }
            else if (numericUpDown.Value < trigger2)
            {
                numericUpDown.Increment = trigger2out;
            }
            else if (numericUpDown.Value < trigger3)
            {
                numericUpDown.Increment = trigger3out;
            }
            else if (numericUpDown.Value < trigger4)
            {
                numericUpDown.Increment = trigger4out;
            }
            else if (numericUpDown.Value < trigger5)
            {
                numericUpDown.Increment = trigger5out;
            }
        }

        /// <summary>
        /// Marks a changed value by setting colorChangedText as the label's text color.
        /// ValidateDateTimePickerChange applies the same color to the picker's calendar title and
        /// text.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading zeros: "  00120" becomes "120", and "000" becomes "".
        /// The loop runs at most once per original character and stops at the first character that
        /// is not a zero.
        /// </summary>
        private string RemoveInitialZeros(string orgNumber)
        {
            int loopCount;
            int i;

            orgNumber = orgNumber.Trim();
            loopCount = orgNumber.Length;
            for (i = 0; i < loopCount; i++)
            {
                if (orgNumber.Length > 0 && orgNumber.Substring(0, 1) == "0")
                {
                    orgNumber = orgNumber.Substring(1, orgNumber.Length - 1);
                }
                else
                {
                    break;
                }
            }
            return orgNumber;
        }
    }
}
