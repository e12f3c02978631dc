/*
 * Supplies the ExportListTemplateFee form with general helpers: keeping a window inside the
 * desktop and scaling its minimum size, mod-11 check digits, filtering numeric text, price and VAT
 * arithmetic, growing arrays, agreement end dates, host and OS information, input character checks
 * and an append-only error log. Apart from overload forwarding and GetInformationIpAddress logging
 * through SaveErrorLogEntry, the methods shown don't call one another. They share form state
 * instead. selectedLanguage picks message text, and autoScaleRatioX and autoScaleRatioY drive
 * minimum-size scaling. binDirectory, maxSaveAttempts and timeBetweenSaveLoad control the error
 * log, and colorChangedText marks edited controls. Each overload only fills in default arguments
 * and forwards to the fullest version of its method.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListTemplateFee : Form
    {
        /// <summary>
        /// Brings a form back inside the desktop and then widens its minimum size for display
        /// scaling. The steps run in order: an off-screen check that may ask the user, edge
        /// clamping of the location, shrinking an oversized form, and finally scaling MinimumSize
        /// by autoScaleRatioX and autoScaleRatioY weighted by ratioX and ratioY. Every repositioned
        /// edge keeps a 3-pixel margin, and shrinking takes 6 pixels off the available size.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {

            // Width is the sum of every screen's working-area width, so monitors are treated as if
            // placed side by side in one row. Height comes from the primary screen alone and stays
            // 700 if no screen reports itself as primary.
            int screenWidth = 0;
            int screenHeight = 700;

            foreach (Screen screen in Screen.AllScreens)
            {

                if (screen.Primary == true)
                {
                    screenHeight = screen.WorkingArea.Height;
                }

                screenWidth = screen.WorkingArea.Width + screenWidth;
            }

            // A form counts as off-screen when its top-left corner, moved 3 pixels in, lies past
            // the combined width or the primary height. Example: with two working areas 1920 wide,
            // screenWidth is 3840, so X = 3838 triggers the question but X = 3836 does not.
            if (form.Location.X + 3 > screenWidth || form.Location.Y + 3 > screenHeight)
            {
                string message;

                // The question text is chosen by selectedLanguage, and any code not matched by the
                // first four branches falls through to the last text. The caption comes from
                // GetMessageTitle given that same text.
                if (selectedLanguage == "en")
                {
                    message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                // Returning on No skips all clamping and the minimum-size scaling below, leaving
                // the form exactly where and how large it was.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                form.Location = new Point(3, 3);
            }

            // Pulls the right edge back inside screenWidth by moving the form left, but never to
            // an X below 3. Example: a form 1000 wide at X 3500 on a 3840 total moves to X 2840. A
            // form wider than the total lands at 3 and is narrowed further down.
            if (form.Location.X + form.Width > screenWidth)
            {
                int tempPoint = screenWidth - form.Width;
                if (tempPoint < 3)
                {
                    tempPoint = 3;
                }
                form.Location = new Point(tempPoint, form.Location.Y);
            }

            // The bottom edge follows the same rule, measured against the primary screen's working
            // height only.
            if (form.Location.Y + form.Height > screenHeight)
            {
                int tempPoint = screenHeight - form.Height;
                if (tempPoint < 3)
                {
                    tempPoint = 3;
                }
                form.Location = new Point(form.Location.X, tempPoint);
            }

            // A location left of or above the virtual screen's origin snaps to 3 on that axis
            // only; the other coordinate is kept.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // Runs after the position clamps, which used the old width. An oversized form
            // therefore first sits at X 3 and is then cut to screenWidth - 6, ending 3 pixels
            // short of the right edge. MinimumSize wins if it is larger than that, and the height
            // below follows the same rule with screenHeight.
            if (form.Width > screenWidth)
            {
                int tempWidth = screenWidth - 6;

                if (tempWidth < form.MinimumSize.Width)
                {
                    tempWidth = form.MinimumSize.Width;
                }

                form.Size = new Size(new Point(tempWidth, form.Height));
            }

            if (form.Height > screenHeight)
            {
                int tempHeight = screenHeight - 6;

                if (tempHeight < form.MinimumSize.Height)
                {
                    tempHeight = form.MinimumSize.Height;
                }

                form.Size = new Size(new Point(form.Width, tempHeight));
            }

            // Scaling runs only when at least one auto-scale ratio exceeds 1.0 and the form can be
            // resized in at least one direction. An axis whose minimum equals its maximum keeps
            // its minimum unchanged.
            if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Each scale moves only part of the way from 1.0 toward the auto-scale ratio.
                    // Example: autoScaleRatioX 1.5 with ratioX 0.25 gives 1 + 0.5 × 0.25 = 1.125,
                    // so a minimum width of 800 becomes 900. An auto-scale ratio of 1.0 or less on
                    // one axis gives a scale of at most 1.0 there.
                    double currentWidthScale = (((autoScaleRatioX - 1.0) * ratioX) + 1.0);
                    double currentHeightScale = (((autoScaleRatioY - 1.0) * ratioY) + 1.0);

                    int newMinimumSizeWidth = form.MinimumSize.Width;
                    int newMinimumSizeHeight = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        newMinimumSizeWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * currentWidthScale);

                        // A scaled minimum larger than the maximum is cut to the maximum only when
                        // that maximum is positive. A maximum of 0 means the form has no upper
                        // bound on that axis.
                        if (newMinimumSizeWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                newMinimumSizeWidth = form.MaximumSize.Width;
                            }
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        newMinimumSizeHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * currentHeightScale);

                        if (newMinimumSizeHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                newMinimumSizeHeight = form.MaximumSize.Height;
                            }
                        }
                    }

                    // Setting MinimumSize also enlarges the form when its current size is below
                    // the new minimum.
                    form.MinimumSize = new Size(newMinimumSizeWidth, newMinimumSizeHeight);
                }
            }
        }

        /// <summary>
        /// The default weights apply 25% of the extra horizontal scale and 50% of the extra
        /// vertical scale. With both auto-scale ratios at 1.5, minimums grow by 12.5% in width and
        /// 25% in height.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a mod-11 check digit for number. Digits are weighted from the rightmost one
        /// leftward: by the repeating weights 2 to 7, or, when multipliers holds digits, by those
        /// digits in order. Let r be the weighted sum's remainder after division by 11. The result
        /// is "0" for r = 0, charX for r = 1 and 11 − r otherwise. A number with no digits left
        /// yields an empty string.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {

            // Both inputs go through OnlyKeepNumbersInString first. The per-character
            // Convert.ToInt32 calls further down need every remaining character to be a digit.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            if (multipliers.Length > 0)
            {
                // The multiplier string is doubled on each pass until it is at least as long as
                // the number, so Substring(a, 1) further down stays in range.
                for (int a = 0; multipliers.Length < number.Length; a++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            var numberArray = new int[number.Length];

            for (int a = 0; a < numberArray.Length; a++)
            {
                numberArray[a] = 0;
            }

            // numberArray holds the digits in reverse, so numberArray[0] is the last digit of
            // number and receives the first weight.
            for (short a = 0; a < number.Length; a++)
            {
                numberArray[a] = Convert.ToInt32(number.Substring(number.Length - a - 1, 1));
            }

            short multiplier = 2;
            var sum = 0;

            // Default weights cycle 2, 3, 4, 5, 6, 7, 2 and onward. Example: "1234" reversed is 4,
            // 3, 2, 1 with weights 2, 3, 4, 5, giving 8 + 9 + 8 + 5 = 30.
            if (multipliers == "")
            {
                for (short a = 0; a < numberArray.Length; a++)
                {
                    sum = (numberArray[a] * multiplier) + sum;
                    multiplier = (short)(multiplier + 1);

                    if (multiplier > 7)
                    {
                        multiplier = 2;
                    }
                }
            }
            else
            {
                // Explicit weights are read left to right against the reversed digits. Example:
                // multipliers "21" and number "123" expand to "2121", and digits 3, 2, 1 take
                // weights 2, 1, 2 for a sum of 10.
                for (short a = 0; a < numberArray.Length; a++)
                {
                    sum = (Convert.ToInt32(multipliers.Substring(a, 1)) * numberArray[a]) + sum;
                }
            }

            // The remainder is found as a fraction: sum / 11.0 minus the integer quotient sum /
            // 11. For 30 that is 2.7272… − 2 = 0.7272…, which is r / 11 with r = 8.
            double result = Convert.ToDouble(sum) / 11.0;
            result = result - Convert.ToDouble(sum / 11);

            if (result < 0.001 & result > -0.001)
            {
                return "0";
            }

            // Multiplying the fraction back by 11 recovers r, so this yields 11 − r: 3 for the sum
            // 30 and 1 for the sum 10. Convert.ToInt16 rounds to the nearest integer, which
            // absorbs the floating-point error in the fraction.
            result = 11.0 - (result * 11.0);

            // A result of 10 comes from r = 1 and has no single-digit form, so charX is returned
            // instead; the shorter overloads pass "X".
            if (Convert.ToInt16(result) == 10)
            {
                return charX;
            }
            else
            {
                return Convert.ToInt16(result).ToString();
            }
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Passing max 0 leads, through the three-argument overload, to no clamping at all. This
        /// only filters characters and may return an empty string or a bare "-".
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
        /// Keeps only the digits, plus a leading "-" when allowNegative is set or min is
        /// negative. Clamping to [min, max] happens only when max &gt; 0 or min &lt; 0. Otherwise
        /// the filtered string is returned without clamping, and it may be empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // Trimming first puts a leading minus sign at index 0 even when the input starts with
            // spaces. Index 0 is the only position where "-" is kept.
            @string = @string.Trim();
            string character;
            string correctString = "";
            bool checkMinimum;

            if (min < 0 || allowNegative)
            {
                checkMinimum = true;
            }
            else
            {
                checkMinimum = false;
            }

            for (short a = 0; a < @string.Length; a++)
            {
                character = @string.Substring(a, 1);

                // Every character other than the ten digits is dropped silently. "12-3a4" becomes
                // "1234", and "-12.5" becomes "-125" when a sign is allowed.
                if (character == "0" || character == "1" || character == "2" || 
                    character == "3" || character == "4" || character == "5" || 
                    character == "6" || character == "7" || character == "8" || 
                    character == "9" || (((character == "-" && checkMinimum == true)) && a == 0))
                {
                    correctString = correctString + character;
                }
            }

            if (max > 0 || min < 0)
            {
                long intString = 0;

                // An empty string, a lone "-" or a value beyond the Int64 range makes
                // Convert.ToInt64 throw. The value then stays 0 and is clamped like any other.
                // Example: max 999 and min 0 turn "" into "0" and "5000" into "999".
                try
                {
                    intString = Convert.ToInt64(correctString);
                }
                catch (Exception)
                {
                }

                if (intString > max)
                {
                    intString = max;
                }
                else if (intString < min)
                {
                    intString = min;
                }

                correctString = Convert.ToString(intString);
            }

            return correctString;
        }
        /// <summary>
        /// Maps the sign flag onto a range: allowing negatives gives [-max, max], otherwise [0,
        /// max]. With max 0 both collapse to [0, 0], which the four-argument overload treats as no
        /// clamping.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool checkMinimum = true;

            if (allowNegative == checkMinimum)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        /// <summary>
        /// Passing max 0 here means the string is only filtered. The decimal separator is not
        /// normalized and the value is not clamped.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading "-" when allowNegative is set, and only the first "," or "."
        /// seen; later separators are dropped. When max is nonzero, the separator is converted to
        /// the current culture's and the text is parsed. The value is then clamped to [-max, max]
        /// when negatives are allowed, or to [0, max] when they are not.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool checkMinimum = true;
            @string = @string.Trim();
            string character;
            string correctString = "";
            double doubleString = 0;
            short count;
            double test = 12.34;
            string stest = Convert.ToString(test);
            bool isEnough = false;

            for (count = 0; count < @string.Length; count = (short)(count + 1))
            {
                character = @string.Substring(count, 1);

                if (character == "0" || character == "1" || character == "2" || 
                    character == "3" || character == "4" || character == "5" || 
                    character == "6" || character == "7" || character == "8" || 
                    character == "9" || 
                    (((character == "-" && allowNegative == checkMinimum)) && count == 0))
                {
                    correctString = correctString + character;
                }
                else if ((character == "," || character == ".") && !isEnough)
                {
                    correctString = correctString + character;
                    isEnough = true;
                }
            }

            if (max != 0)
            {
                if (stest.Contains(","))
                {
                    correctString = correctString.Replace(".", ",");
                }
                else if (stest.Contains("."))
                {
                    correctString = correctString.Replace(",", ".");
                }

                doubleString = 0;

                try
                {
                    // Text that fails to parse, such as "" or "-", leaves the value at 0 before
                    // clamping.
                    doubleString = Convert.ToDouble(correctString);
                }
                catch (Exception)
                {
                }
                if (doubleString > max)
                {
                    doubleString = max;
                }
                if (allowNegative == checkMinimum)
                {
                    double min = -max;

                    if (doubleString < min)
                    {
                        doubleString = min;
                    }
                }
                else if (!allowNegative && doubleString < 0)
                {
                    doubleString = 0;
                }

                // The clamped value is written back with Convert.ToString, so its separator
                // follows the current culture too.
                correctString = Convert.ToString(doubleString);
            }

            return correctString;
        }

        /// <summary>
        /// Returns true for text that looks like a positive whole number. Text under 12 characters
        /// must parse as Int64 and be greater than 0, so "0", "-5", "" and "12a" give false. Longer
        /// text is checked in 10-character chunks instead, each of which only has to parse as
        /// Int64.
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

                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // The text is padded with zeros so the last chunk has 10 characters. Example: 25
                // characters give count 3, with chunks starting at 0, 10 and 20. The last chunk is
                // characters 20 to 24 followed by five padding zeros.
                short count = (short)(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";

                for (short a = 0; a < count; a = (short)(a + 1))
                {
                    string longString = @string.Substring(a * 10, 10);

                    try
                    {
                        Convert.ToInt64(longString);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Removes every selected item. It then selects the item that now occupies the lowest
        /// removed position, or the last item if that position is past the end, and focuses the
        /// list.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool setIndex = true;
            int index = listView.Items.Count - 1;

            // Walking from the last index down means RemoveAt never shifts an item that hasn't
            // been visited yet. index starts at the last position and drops to the lowest removed
            // index.
            for (int count = (listView.Items.Count - 1); count > -1; count--)
            {
                if (listView.Items[count].Selected == setIndex)
                {
                    if (count < index)
                    {
                        index = count;
                    }

                    listView.Items.RemoveAt(count);
                }
            }

            // Example: five items with indexes 1 and 3 selected leave three items, and the item
            // now at index 1, formerly at 2, is selected. When nothing was selected, index is
            // still the last position, so the last item becomes selected. An empty list gets no
            // selection and no focus.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < index)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[index].Selected = true;
                }

                listView.Select();
            }
        }

        /// <summary>
        /// Builds text of the form "platform major.minor.revision.build (label)". Example: Win32NT
        /// with version 6.1, revision 0 and build 7601 gives "Win32NT 6.1.0.7601 (Windows 7 /
        /// Win2008Server R2)". A version that matches none of the branches gets no label.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string tempString;
            // Any platform value other than the three listed is reported as "WinCE".
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                    tempString = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    tempString = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    tempString = "Win32Windows";
                    break;
                default:
                    tempString = "WinCE";
                    break;
            }

            var version = Environment.OSVersion.Version;
            if (version != null)
            {
                // Build, major and minor are cast to short, and a value above 32767 would
                // wrap to a negative number.
                short build = (short)version.Build;
                short major = (short)version.Major;
                short minor = (short)version.Minor;
                // revision comes from the OS version and is kept as int.
                int revision = version.Revision;
                // The parts are joined in the order major, minor, revision, build, not in
                // Version's own major.minor.build.revision order.
                tempString = tempString + " " + major + "." + minor + "." + revision + "." + build;

                if (major == 4)
                {
                    if (minor == 1)
                    {
                        tempString = tempString + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        tempString = tempString + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        tempString = tempString + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        tempString = tempString + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        // Some labels need an exact build number: 5.1 only with build 2600, 5.2
                        // only with 3790 and 6.0 only with 6000. 6.1 accepts any build from 7600
                        // up.
                        if (build == 2600)
                        {
                            tempString = tempString + " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            tempString = tempString + " (Windows XP 64-bit)";
                        }
                    }

                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            tempString = tempString + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            tempString = tempString + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        tempString = tempString + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        tempString = tempString + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    tempString = tempString + " (Windows 10)";
                }
            }

            return tempString;
        }

        private string GetInformationIpAddress()
        {
            string tempIpAddress = "";

            try
            {
                tempIpAddress = Dns.GetHostName();
            }
            catch (Exception error)
            {
                var dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", error.Message);
                return "";
            }

            // Only GetHostName is guarded; an exception from Dns.GetHostEntry reaches the caller.
            var host = Dns.GetHostEntry(tempIpAddress);

            for (short i = 0; i < host.AddressList.Length; i++)
            {
                string address = host.AddressList[i].ToString();

                if (address == "127.0.0.1")
                {
                    return "";
                }

                string spacedAddress = address.Replace(".", " ");

                // With dots turned into spaces, an address qualifies when CountWords reports four
                // parts. The first four parts from GetWords must each have at most three
                // characters and parse as Int16 below 1000. A part that fails to parse is caught,
                // and the loop moves on to the next address.
                if (CountWords(spacedAddress) == 4)
                {
                    string[] arrAddress = GetWords(spacedAddress);

                    if (arrAddress[0].Length < 4 && arrAddress[1].Length < 4 && arrAddress[2].Length < 4 && arrAddress[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(arrAddress[0]) < 1000 && 
                                Convert.ToInt16(arrAddress[1]) < 1000 && 
                                Convert.ToInt16(arrAddress[2]) < 1000 && 
                                Convert.ToInt16(arrAddress[3]) < 1000)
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
        /// Replaces the apostrophe with an acute accent and curly braces with round ones, then cuts
        /// the text to maxLength characters. A null text gives "". maxLength must not be negative,
        /// since Substring throws for a negative length.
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
        /// With a limit of 999999999, this overload truncates only text longer than that and
        /// otherwise just does the character replacements.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Gives the price of one billing period, with discount as a percentage; the formula treats
        /// price as covering 12 months or 366 days. When billIntervallDays is below 1, the period
        /// is billIntervall months divided by 12; otherwise it is billIntervallDays days divided by
        /// 366. Example: price 1200, amount 1, discount 10 and a 3-month interval give 1 × 3 × 1200
        /// × 0.9 / 12 = 270. Price 366, amount 2, no discount and 30 days give 60.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100.0 - discount) / 100.0;
            double agreementPrice;

            if (billIntervallDays < 1.0)
            {
                agreementPrice = (amount * billIntervall) * price * discount / 12.0;
            }
            else
            {
                agreementPrice = (amount * billIntervallDays) * price * discount / 366.0;
            }

            // Rounds to two decimals through Convert.ToInt64, which rounds to the nearest whole
            // cent and sends exact halves to the even neighbour: 0.125 → 12.5 → 12 → 0.12.
            // CalculateVat and CalculateServicePrice use the same rounding.
            return Convert.ToDouble(Convert.ToInt64(agreementPrice * 100.0)) / 100.0;
        }

        /// <summary>
        /// vat is a percentage, so 100 at 25 gives 125. No rounding is applied.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return ((vat + 100.0) * price / 100.0);
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at 25 gives 100. The result is not rounded, so it
        /// can carry many decimals.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        /// <summary>
        /// Example: 99.99 at 25 gives 24.9975, which becomes 2499.75 cents and rounds to 2500, so
        /// 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
        }

        /// <summary>
        /// Example: price 19.99, amount 3 and discount 15 give 59.97 × 0.85 = 50.9745, rounded to
        /// 50.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }

        /// <summary>
        /// Returns a new array that is increase slots longer, with the old items copied to the
        /// front and the new slots set to "" rather than left null. The old array is not changed. A
        /// negative increase makes the allocation or the copy loop throw. The sibling methods below
        /// follow the same pattern, filling with 0, false or the current time.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int count;
            int oldCount = oldArray.Length;

            var newArray = new string[oldCount + increase];

            for (int a = 0; a < oldArray.Length; a++)
            {
                newArray[a] = oldArray[a];
            }

            count = oldArray.Length;

            while (count < newArray.Length)
            {
                newArray[count] = "";
                count = count + 1;
            }

            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int count;
            int oldCount = oldArray.Length;
            var newArray = new int[oldCount + increase];

            for (int a = 0; a < oldArray.Length; a++)
            {
                newArray[a] = oldArray[a];
            }

            count = oldArray.Length;

            while (count < newArray.Length)
            {
                newArray[count] = 0;
                count = count + 1;
            }

            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int count;
            int oldCount = oldArray.Length;
            var newArray = new short[oldCount + increase];

            for (int a = 0; a < oldArray.Length; a++)
            {
                newArray[a] = oldArray[a];
            }

            count = oldArray.Length;

            while (count < newArray.Length)
            {
                newArray[count] = 0;
                count = count + 1;
            }

            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int count;
            int oldCount = oldArray.Length;
            var newArray = new long[oldCount + increase];

            for (int a = 0; a < oldArray.Length; a++)
            {
                newArray[a] = oldArray[a];
            }

            count = oldArray.Length;

            while (count < newArray.Length)
            {
                newArray[count] = 0;
                count = count + 1;
            }

            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int count;
            int oldCount = oldArray.Length;
            var newArray = new bool[oldCount + increase];

            for (int a = 0; a < oldArray.Length; a++)
            {
                newArray[a] = oldArray[a];
            }

            count = oldArray.Length;

            while (count < newArray.Length)
            {
                newArray[count] = false;
                count = count + 1;
            }

            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int count;
            int oldCount = oldArray.Length;
            var newArray = new DateTime[oldCount + increase];

            for (int a = 0; a < oldArray.Length; a++)
            {
                newArray[a] = oldArray[a];
            }

            count = oldArray.Length;

            while (count < newArray.Length)
            {
                // DateTime.Now is read again for each slot, so new slots can differ by a few
                // ticks.
                var dateTime = DateTime.Now;
                newArray[count] = dateTime;
                count = count + 1;
            }

            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int count;
            int oldCount = oldArray.Length;
            var newArray = new double[oldCount + increase];

            for (int a = 0; a < oldArray.Length; a++)
            {
                newArray[a] = oldArray[a];
            }

            count = oldArray.Length;

            while (count < newArray.Length)
            {
                newArray[count] = 0;
                count = count + 1;
            }

            return newArray;
        }

        /// <summary>
        /// Finds the end of the last billing period for an agreement that runs in periods of length
        /// months. An agreement that isn't canceled ends 100 periods after agreementStart. A
        /// canceled one ends at the first period end that is not before cancelDate plus cancelTime
        /// months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                // Example: length 12 gives agreementStart plus 1200 months. A length of 0 returns
                // agreementStart itself, here and in the canceled case.
                return agreementStart.AddMonths(length * 100);
            }

            DateTime serviceDate = agreementStart.AddMonths(length);
            DateTime canceledDate = cancelDate.AddMonths(cancelTime);

            // Each pass moves serviceDate to the next period end while the cancellation date is
            // still later; after that, the remaining passes change nothing. Example: length 12 and
            // a cancellation date 23 months after the start go from 12 months to 24, so the result
            // is 24 months after the start. The search stops at 1000 periods.
            for (short a = (short)0; a < 999; a = (short)(a + 1))
            {
                if (canceledDate > serviceDate)
                {
                    serviceDate = agreementStart.AddMonths(length * (a + 2));
                }
            }

            return serviceDate;
        }

        /// <summary>
        /// Shows an OK information box with a caption of strStandard_Message. The text is chosen by
        /// selectedLanguage, with any unmatched code using the last text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string message;

            if (selectedLanguage == "en")
            {
                message = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                message = "Användaren saknar behörighet.";
            }

            MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reduces an address to its longer name parts. Text without a dot comes back unchanged.
        /// Otherwise dots become spaces, everything from the first "@" on is cut off, and only
        /// parts from GetWords longer than four characters with no ":", "/" or "," are kept. The
        /// kept parts are joined by single spaces, and if none remain the original text is
        /// returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            string oldAddress = address;

            if (address.Contains(".") == false)
            {
                return address;
            }

            address = address.Replace(".", " ");

            for (short a = 0; a < address.Length; a = (short)(a + 1))
            {
                // Cutting here means e-mail style text keeps only what precedes the "@".
                if (address.Substring(a, 1) == "@")
                {
                    address = address.Substring(0, a);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()))
            {
                return oldAddress;
            }

            var arrAddress = GetWords(address, " ");
            string correctedString = "";

            for (short a = 0; a < arrAddress.Length; a = (short)(a + 1))
            {
                // Parts of four characters or fewer are dropped, so short segments never appear in
                // the result.
                if (arrAddress[a].Length > 4 && !arrAddress[a].Contains(":") && !arrAddress[a].Contains("/") && !arrAddress[a].Contains(","))
                {
                    if (correctedString != "")
                    {
                        correctedString = correctedString + " ";
                    }

                    correctedString = correctedString + arrAddress[a];
                }
            }

            if (correctedString == "")
            {
                return oldAddress;
            }
            else
            {
                return correctedString;
            }
        }

        /// <summary>
        /// Appends one entry of three strings to ErrorLog.bin in binDirectory. The strings are the
        /// time formatted with the current culture, internalError and exceptionError. BinaryWriter
        /// writes each as a length-prefixed string, so a reader must read three strings per entry
        /// in this order. A failed attempt waits timeBetweenSaveLoad through Thread.Sleep and
        /// retries, up to maxSaveAttempts times. The result is true on the first success and false
        /// when all attempts fail.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;

            for (int count = 0; count < maxSaveAttempts; count = count + 1)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    var binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {

                    // fileStream is null if the constructor itself threw, so Close is wrapped in
                    // its own try and any error is ignored before the wait.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // Reached only after every attempt failed. With maxSaveAttempts 0 or less, no attempt
            // is made and fileStream is still null. The exception from Close is then ignored, and
            // false is returned.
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
        /// The wait cursor stays on the form until ProcessStop sets the default cursor again.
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
        /// Returns a rounding difference. The incl-VAT price is passed through ConvertToPrice with
        /// its third argument true; the VAT and the excl-VAT price are passed with false, and both
        /// are subtracted from it. Each ConvertToPrice text is parsed after "," and "." are both
        /// replaced by the current culture's decimal separator. A nonzero difference is moved
        /// 0.00001 further from zero; zero is returned unchanged.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool checkComma = true;
            string commaChar = "";
            // Formatting 1.2 reveals whether the current culture writes a comma or a point. If
            // neither appears, commaChar stays empty and the replacements below remove both
            // characters.
            string testString = Convert.ToString(1.2);

            if (testString.Contains(",") == checkComma)
            {
                commaChar = ",";
            }

            if (testString.Contains(".") == checkComma)
            {
                commaChar = ".";
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVat), false, false).Replace(",", commaChar).Replace(".", commaChar));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false).Replace(",", commaChar).Replace(".", commaChar));
            double dblRoundOffValue = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false).Replace(",", commaChar).Replace(".", commaChar)) - dblVat - dblPriceExcl;

            // Example: if ConvertToPrice returns the amounts as given, 100.00 minus 20.00 and
            // 79.99 is 0.01, returned as 0.01001.
            if (dblRoundOffValue > 0)
            {
                dblRoundOffValue = dblRoundOffValue + 0.00001;
            }
            else if (dblRoundOffValue < 0)
            {
                dblRoundOffValue = dblRoundOffValue - 0.00001;
            }

            return dblRoundOffValue;
        }

        /// <summary>
        /// Returns false at the first byte of the ASCII-encoded text that falls outside the
        /// accepted single codes and ranges below. Otherwise it returns true, including for an
        /// empty string.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool forBid = true;

            byte[] arrBytes = System.Text.Encoding.ASCII.GetBytes(@string);

            for (int count = 0; count < arrBytes.Length; count = count + 1)
            {
                byte theByte = arrBytes[count];

                if (theByte == 46)
                {
                    continue;
                }
                else if (theByte > 64 && theByte < 91)
                {
                    continue;
                }
                else if (theByte > 96 && theByte < 123)
                {
                    continue;
                }
                else if (theByte > 47 && theByte < 58)
                {
                    continue;
                }
                else if (theByte == 33)
                {
                    continue;
                }
                else if (theByte > 34 && theByte < 40)
                {
                    continue;
                }
                else if (theByte == 42 || theByte == 43 || theByte == 45 || theByte == 47 || theByte == 61 || theByte == 63)
                {
                    continue;
                }
                else if (theByte == 64)
                {
                    // Code 64 is the only one whose acceptance depends on email. It fails here
                    // when email is false; when email is true, the branch ends without returning
                    // and the loop moves on.
                    if (email != forBid)
                    {
                        return false;
                    }
                }
                else if (theByte > 93 && theByte < 97)
                {
                    continue;
                }
                else if (theByte > 122 && theByte < 127)
                {
                    continue;
                }
                else if (theByte == 140 || theByte == 142 || theByte == 156 || theByte == 158 || theByte == 159)
                {
                    continue;
                }
                else if (theByte >= 192)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks with email set, so code 64 is accepted.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the spin step from the current value: below 20 the step is 1, below 200 it is 10,
        /// below 2000 it is 100, below 20000 it is 1000 and below 200000 it is 10000. From 200000
        /// up, the existing Increment is left as it is. Example: a value of 350 gives steps of 100,
        /// and any negative value gives steps of 1.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int level2 = 20;
            int level2value = 1;
            int level3 = 200;
            int level3value = 10;
            int level4 = 2000;
            int level4value = 100;
            int level5 = 20000;
            int level5value = 1000;
            int level6 = 200000;
            int level6value = 10000;

            if (numericUpDown.Value < level2)
            {
                numericUpDown.Increment = level2value;
            }
            else if (numericUpDown.Value < level3)
            {
                numericUpDown.Increment = level3value;
            }
            else if (numericUpDown.Value < level4)
            {
                numericUpDown.Increment = level4value;
            }
            else if (numericUpDown.Value < level5)
            {
                numericUpDown.Increment = level5value;
            }
            else if (numericUpDown.Value < level6)
            {
                numericUpDown.Increment = level6value;
            }
        }

        /// <summary>
        /// This method and the one below only recolor the control with colorChangedText; neither
        /// checks the control's value.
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
        /// Trims, then removes leading "0" characters one at a time. "0012" gives "12" and "000"
        /// gives "", so a caller needing a zero value must handle the empty result. maxCount caps
        /// the passes at the trimmed length.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int maxCount = @string.Length;

            for (int count = 0; count < maxCount; count = count + 1)
            {
                if (@string.Length > 0 && (@string.Substring(0, 1) == "0"))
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
