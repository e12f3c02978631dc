/*
 * Keeps a form inside the usable desktop and scales its minimum size. Also computes mod-11 check
 * digits, filters and clamps numbers typed as text, and does price, VAT and agreement-date
 * arithmetic. The rest grows arrays, builds short system and address texts, and writes error-log
 * entries. Most methods work only on their arguments; a few read form fields such as
 * selectedLanguage, the auto-scale ratios, binDirectory, the save-retry settings and
 * colorChangedText. Parse failures are caught and replaced by a default value rather than thrown.
 * GetInformationIpAddress reports a host-name failure through SaveErrorLogEntry.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class SearchMonth : Form
    {
        /// <summary>
        /// Moves and shrinks form so it fits the usable desktop, then raises its MinimumSize to
        /// follow auto-scaling. ratioX and ratioY set what fraction of the auto-scale growth goes
        /// into the minimum size; the one-argument overload passes 0.25 and 0.5.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool primary = true;
            // The usable width is the sum of every screen's working-area width, while the height
            // comes only from the primary screen; 700 remains only when no screen reports itself
            // as primary.
            int displayWidth = 0;
            int displayHeight = 700;
            Screen[] screen = Screen.AllScreens;
            for (int i = 0, loopTo = screen.Length - 1; i <= loopTo; i++)
            {
                var s = screen[i];
                if (s.Primary == primary)
                {
                    displayHeight = s.WorkingArea.Height;
                }

                displayWidth = s.WorkingArea.Width + displayWidth;
            }

            string message;
            // With the 3-pixel margin, a form whose top-left corner lies within 3 pixels of the
            // right or bottom limit also counts as outside the desktop.
            if (form.Location.X + 3 > displayWidth | form.Location.Y + 3 > displayHeight)
            {
                // The prompt text is chosen by selectedLanguage; any code other than the four
                // listed falls through to the last branch.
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

                // Answering No leaves the form where it is and skips every later step, including
                // the size and MinimumSize adjustments.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // After Yes the form sits at (3,3), and the edge and size checks below still run
                // on it.
                form.Location = new Point(3, 3);
            }

            if (form.Width + form.Location.X > displayWidth)
            {
                // Shifts the form left so its right edge meets displayWidth, but never past x = 3.
                // Example: displayWidth 1920, width 800 and X 1500 give xLeft 1120; a form 2000
                // wide would give -80, which becomes 3.
                int xLeft = displayWidth - form.Width;
                int tmp = xLeft >= 3 ? xLeft : 3;
                xLeft = tmp;
                form.Location = new Point(xLeft, form.Location.Y);
            }

            if (form.Height + form.Location.Y > displayHeight)
            {
                // Same rule vertically, using the primary screen's working-area height.
                int yTop = displayHeight - form.Height;
                int tmp = yTop >= 3 ? yTop : 3;
                yTop = tmp;
                form.Location = new Point(form.Location.X, yTop);
            }

            // The edge clamps above never produce negative values. This catches forms placed left
            // of or above all screens.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            if (form.Width > displayWidth)
            {
                // A form wider than the display is cut to 6 pixels less than displayWidth, but
                // never below MinimumSize.Width, so a large minimum can still leave it wider than
                // the desktop.
                int z = displayWidth - 6;
                if (z < form.MinimumSize.Width)
                {
                    z = form.MinimumSize.Width;
                }

                form.Size = new Size(new Point(z, form.Height));
            }

            if (form.Height > displayHeight)
            {
                // Same rule for height, limited below by MinimumSize.Height.
                int z = displayHeight - 6;
                if (z < form.MinimumSize.Height)
                {
                    z = form.MinimumSize.Height;
                }

                form.Size = new Size(new Point(form.Width, z));
            }

            // MinimumSize is raised only when auto-scaling enlarged the form in some direction and
            // at least one dimension is resizable, that is, its minimum and maximum differ.
            if ((autoScaleRatioX > 1d | autoScaleRatioY > 1d) && (form.MinimumSize.Width != form.MaximumSize.Width | form.MinimumSize.Height != form.MaximumSize.Height))
            {
                // Only the fraction ratioX (or ratioY) of the growth above 1 is applied. Example:
                // autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 400
                // becomes 450.
                double ratioXnew = (autoScaleRatioX - 1d) * ratioX + 1d;
                double ratioYnew = (autoScaleRatioY - 1d) * ratioY + 1d;
                int newMinimumWidth = form.MinimumSize.Width;
                int newMinimumHeigth = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    // Convert.ToInt32 rounds to the nearest integer. In Windows Forms a
                    // MaximumSize dimension of 0 means no maximum, so the cap below applies only
                    // when a positive maximum is set.
                    newMinimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioXnew);
                    if (newMinimumWidth > form.MaximumSize.Width)
                    {
                        if (form.MaximumSize.Width > 0)
                        {
                            newMinimumWidth = form.MaximumSize.Width;
                        }
                    }
                }

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Same scaling and cap for the height, using ratioYnew.
                    newMinimumHeigth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioYnew);
                    if (newMinimumHeigth > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                        {
                            newMinimumHeigth = form.MaximumSize.Height;
                        }
                    }
                }

                // A fixed dimension keeps its old minimum, because its new value was initialised
                // from MinimumSize and left untouched.
                form.MinimumSize = new Size(newMinimumWidth, newMinimumHeigth);
            }
        }

        /// <summary>
        /// Runs CheckFormValues with default damping: a quarter of the horizontal and half of the
        /// vertical auto-scale growth go into MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            double defaultRatioX = 0.25d;
            double defaultRatioY = 0.5d;
            CheckFormValues(form, defaultRatioX, defaultRatioY);
        }

        /// <summary>
        /// Computes a mod-11 check digit for the digits of number. With an empty multiplier string
        /// the weights run 2 through 7 and repeat, starting at the rightmost digit. Otherwise the
        /// digits of multipliers are used in order, the first paired with the rightmost digit. A
        /// zero remainder returns "0", a check value of 10 returns charX, and input with no digits
        /// returns "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            short tmpInt;
            byte tmpByte;
            // Both inputs are reduced to digits first, so spaces or separators inside a number do
            // not affect the result.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            // Each pass doubles the multiplier string, so it ends up at least as long as number.
            if (multipliers.Length > 0)
            {
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers += multipliers;
                }
            }

            int[] digits = new int[number.Length];
            for (int j = 0, loopTo1 = digits.Length - 1; j <= loopTo1; j++)
            {
                digits[j] = 0;
            }

            // digits holds number reversed: digits[0] is the last digit, which is where weighting
            // starts.
            for (short k = 0, loopTo2 = (short)(number.Length - 1); k <= loopTo2; k++)
            {
                digits[k] = Convert.ToInt32(number.Substring(number.Length - k - 1, 1));
            }

            short baseArray = 2;
            int modSum = 0;
            if (multipliers == "")
            {
                short l = 0;
                int loopTo3 = digits.Length - 1;
                // Example: number "123" gives digits 3, 2, 1 with weights 2, 3, 4, so modSum is 6
                // + 6 + 4 = 16.
                while (l <= loopTo3)
                {
                    modSum = digits[l] * baseArray + modSum;
                    baseArray = (short)(baseArray + 1);
                    // After weight 7 the weight wraps back to 2.
                    tmpByte = baseArray <= 7 ? (byte)baseArray : (byte)2;
                    baseArray = tmpByte;
                    l = (short)(l + 1);
                }
            }
            else
            {
                // Multiplier digits are read from the left of multipliers, while digits runs from
                // the right end of number.
                for (int m = 0, loopTo4 = digits.Length - 1; m <= loopTo4; m++)
                {
                    modSum = Convert.ToInt32(multipliers.Substring(m, 1)) * digits[m] + modSum;
                }
            }

            // mod ends as the fractional part of modSum / 11, which equals the remainder divided
            // by 11; the integer division supplies the whole part. For 16 this is 0.4545...
            double mod = modSum / 11.0d;
            mod -= Convert.ToDouble(modSum / 11);
            // The tolerance absorbs floating-point error when the remainder is zero.
            if (mod < 0.001d & mod > -0.001d)
            {
                return "0";
            }

            // This yields 11 minus the remainder, and Convert.ToInt16 rounds away the
            // floating-point error. For 16 the remainder is 5, giving "6"; a remainder of 1 gives
            // 10, which is not one digit, so charX is returned.
            mod = 11.0d - mod * 11.0d;
            if (Convert.ToInt16(mod) == 10)
            {
                return charX;
            }

            tmpInt = Convert.ToInt16(mod);
            return tmpInt.ToString();
        }

        /// <summary>
        /// Mod-11 check digit with the given multipliers and "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Mod-11 check digit with the repeating weights 2 to 7 and "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Keeps digits, and a leading minus when allowNegative is set; no clamping, because max
        /// and min end up 0.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        /// <summary>
        /// Keeps only digits, with no clamping.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps the digits. A minus sign is kept only when allowNegative is set or min is
        /// negative, and it is the first character after trimming. Without clamping the result
        /// can be "".
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            bool positiveOrNegative = true;
            string character;
            long num;
            // Trimming first lets a minus sign after leading spaces still count as the first
            // character.
            @string = @string.Trim();
            string stringFinal = "";
            bool allowNegative2;
            if (min < 0L || allowNegative)
            {
                allowNegative2 = true;
            }
            else
            {
                allowNegative2 = false;
            }

            short i = 0;
            int loopTo = @string.Length - 1;
            while (i <= loopTo)
            {
                character = @string.Substring(i, 1);
                // && binds tighter than ||, so a minus must meet all three tests while any digit
                // passes alone. A minus anywhere but position 0 is dropped; "12-34" becomes
                // "1234".
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" ||
                    character == "5" || character == "6" || character == "7" || character == "8" || character == "9" ||
                    character == "-" && allowNegative2 == positiveOrNegative && i == 0)
                {
                    stringFinal += character;
                }

                i = (short)(i + 1);
            }

            // Clamping runs only for a positive max or a negative min. Example: "abc150" with max
            // 100 and min 0 filters to "150" and is clamped to "100".
            if (max > 0L | min < 0L)
            {
                num = 0L;
                try
                {
                    // An empty result, a lone "-" or a value outside Int64 fails here and falls
                    // back to 0 before clamping, so with min 0 the method returns "0".
                    num = Convert.ToInt64(stringFinal);
                }
                catch (Exception)
                {
                }

                if (num > max)
                {
                    num = max;
                }
                else if (num < min)
                {
                    num = min;
                }

                stringFinal = num.ToString();
            }

            return stringFinal;
        }

        /// <summary>
        /// A true allowNegative gives the symmetric range -max to max; otherwise the range is 0 to
        /// max. With max 0 both cases skip clamping.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            bool positiveOrNegative = true;
            if (allowNegative == positiveOrNegative)
            {
                return GetIntFromString(@string, true, max, 0L - max);
            }

            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        /// <summary>
        /// Filtered decimal string; max 0 turns off clamping and separator conversion.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0d);
        }

        /// <summary>
        /// Filtered decimal string without sign, clamping or separator conversion.
        /// </summary>
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a minus sign only as the first trimmed character when allowNegative is
        /// set, and only the first comma or dot. Example: "1.234,5" becomes "1.2345". A nonzero max
        /// also converts the separator, parses, clamps and reformats.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            bool positiveOrNegative = true;
            bool commaOrDot = false;
            @string = @string.Trim();
            string character;
            string stringFinal = "";
            double num;
            short i = 0;
            int loopTo = @string.Length - 1;
            while (i <= loopTo)
            {
                character = @string.Substring(i, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" ||
                    character == "5" || character == "6" || character == "7" || character == "8" || character == "9")
                {
                    stringFinal += character;
                }
                else if (character == "-")
                {
                    if (allowNegative == positiveOrNegative && i == 0)
                    {
                        stringFinal += character;
                    }
                }
                else if (character == "," | character == ".")
                {
                    // Whichever separator comes first is kept as typed; later ones of either kind
                    // are dropped.
                    if (!commaOrDot)
                    {
                        stringFinal += character;
                        commaOrDot = true;
                    }
                }

                i = (short)(i + 1);
            }

            if (max != 0.0d)
            {
                double tmpDouble = 12.34d;
                string decimalSeparator = tmpDouble.ToString();
                if (decimalSeparator.Contains(","))
                {
                    stringFinal = stringFinal.Replace(".", ",");
                }
                else if (decimalSeparator.Contains("."))
                {
                    stringFinal = stringFinal.Replace(",", ".");
                }

                num = 0.0d;
                try
                {
                    // Unparsable text, such as an empty result or a lone "-", leaves num at 0.
                    num = Convert.ToDouble(stringFinal);
                }
                catch (Exception)
                {
                }

                // The value is capped at max, then limited below at -max when negatives are
                // allowed, or at 0 when not. Example: "-7,5" with allowNegative true and max 5
                // gives -5; with false the sign is dropped, giving 7.5, capped to 5.
                if (num > max)
                {
                    num = max;
                }

                if (allowNegative == positiveOrNegative)
                {
                    double tmp3 = -max;
                    if (num < tmp3)
                    {
                        num = tmp3;
                    }
                }
                else if (!allowNegative)
                {
                    if (num < 0.0d)
                    {
                        num = 0.0d;
                    }
                }

                tmpDouble = num;
                // The result uses the current culture's formatting, so its separator may differ
                // from the input's.
                stringFinal = tmpDouble.ToString();
            }

            return stringFinal;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    return Convert.ToInt64(@string) > 0L;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Example: 25 characters give 3 blocks covering positions 0 to 29; the zero padding
            // supplies the missing 5 so Substring stays inside the string.
            short numBlocks = (short)(@string.Length / 10 + 1);
            @string += "000000000000000000000";
            for (short i = 0, loopTo = (short)(numBlocks - 1); i <= loopTo; i = (short)(i + 1))
            {
                string block = @string.Substring(i * 10, 10);
                try
                {
                    // In this branch only parseability is tested, not that the value is positive.
                    Convert.ToInt64(block);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item now at the first removed index, or
        /// the last item if that index is past the end. With nothing selected, the last item
        /// becomes selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool selected = true;
            int i;
            int min = listView.Items.Count - 1;
            // Walking from the end keeps the indexes of items not yet visited valid after
            // RemoveAt.
            for (i = listView.Items.Count - 1; i > -1; i += -1)
            {
                if (listView.Items[i].Selected == selected)
                {
                    int j;
                    // min ends as the smallest removed index. Example: five items with 1 and 3
                    // selected; removing 3 sets min 3, removing 1 sets min 1, and the former item
                    // 2 is selected at index 1.
                    if (i >= min)
                    {
                        j = min;
                    }
                    else
                    {
                        j = i;
                    }

                    min = j;
                    listView.Items.RemoveAt(i);
                }
            }

            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < min)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[min].Selected = true;
                }

                // Activates the list view control after the selection change.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)": platform name,
        /// then major, minor, revision and build, in that order. A product label is added when the
        /// numbers match one of the listed cases.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string osVersion;
            short minorVersion;
            string[] tmpStringArray;
            short build;
            short majorVersion;
            int revision;
            var os = Environment.OSVersion;
            var i = os.Platform;
            if (i == PlatformID.Win32NT)
            {
                osVersion = "Win32NT";
            }
            else if (i == PlatformID.Win32S)
            {
                osVersion = "Win32S";
            }
            else if (i == PlatformID.Win32Windows)
            {
                osVersion = "Win32Windows";
            }
            else
            {
                // Every platform value other than the three named ones is reported as WinCE.
                osVersion = "WinCE";
            }

            var version = os.Version;
            if (version != null)
            {
                build = (short)version.Build;
                majorVersion = (short)version.Major;
                minorVersion = (short)version.Minor;
                revision = version.Revision;
                tmpStringArray = new string[9];
                tmpStringArray[0] = osVersion;
                tmpStringArray[1] = " ";
                tmpStringArray[2] = majorVersion.ToString();
                tmpStringArray[3] = ".";
                tmpStringArray[4] = minorVersion.ToString();
                tmpStringArray[5] = ".";
                tmpStringArray[6] = revision.ToString();
                tmpStringArray[7] = ".";
                tmpStringArray[8] = build.ToString();
                osVersion = string.Concat(tmpStringArray);
                if (majorVersion == 4)
                {
                    if (minorVersion == 1)
                    {
                        osVersion += " (WinNT)";
                    }
                    else if (minorVersion == 10)
                    {
                        osVersion += " (Windows 98)";
                    }
                    else if (minorVersion == 90)
                    {
                        osVersion += " (Windows Me)";
                    }
                }
                else if (majorVersion == 5)
                {
                    if (minorVersion == 0)
                    {
                        osVersion += " (Windows 2000)";
                    }
                    else if (minorVersion == 1)
                    {
                        // For 5.1, 5.2 and 6.0 the label is added only for one exact build number;
                        // other builds keep the numeric text alone.
                        if (build == 2600)
                        {
                            osVersion += " (Windows XP)";
                        }
                    }
                    else if (minorVersion == 2)
                    {
                        if (build == 3790)
                        {
                            osVersion += " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (majorVersion == 6)
                {
                    if (minorVersion == 0)
                    {
                        if (build == 6000)
                        {
                            osVersion += " (Vista / Win2008Server)";
                        }
                    }
                    else if (minorVersion == 1)
                    {
                        // 6.1 takes the label for any build from 7600 up.
                        if (build >= 7600)
                        {
                            osVersion += " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minorVersion == 2)
                    {
                        osVersion += " (Windows 8 / Win2012Server)";
                    }
                    else if (minorVersion == 3)
                    {
                        osVersion += " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (majorVersion == 10)
                {
                    osVersion += " (Windows 10)";
                }
            }

            return osVersion;
        }

        private string GetInformationIpAddress()
        {
            string[] tmpStringArray;
            short i;
            string addressText, addressTextMod;
            IPHostEntry ip1;
            string strHostName = "";
            DateTime dateAndTime;
            try
            {
                strHostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                dateAndTime = DateTime.Now;
                SaveErrorLogEntry(dateAndTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            // Dns.GetHostEntry sits outside the try, so a lookup failure propagates to the caller.
            ip1 = Dns.GetHostEntry(strHostName);
            i = 0;
            while (i < ip1.AddressList.Length)
            {
                addressText = ip1.AddressList[i].ToString();
                // The loopback address ends the search at once, even if a usable address follows
                // it in the list.
                if (addressText == "127.0.0.1")
                {
                    return "";
                }

                // Dots become spaces so the parts can be counted and split as words. An address
                // qualifies only with four parts of at most three characters, each parsing as a
                // number below 1000; a part that fails to parse makes the catch skip the address.
                addressTextMod = addressText.Replace(".", " ");
                if (CountWords(addressTextMod) == 4)
                {
                    tmpStringArray = GetWords(addressTextMod);
                    if (tmpStringArray[0].Length < 4 && tmpStringArray[1].Length < 4 && tmpStringArray[2].Length < 4 && tmpStringArray[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(tmpStringArray[0]) < 1000 && Convert.ToInt16(tmpStringArray[1]) < 1000 && Convert.ToInt16(tmpStringArray[2]) < 1000 && Convert.ToInt16(tmpStringArray[3]) < 1000)
                            {
                                return addressText;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                i = (short)(i + 1);
            }

            return "";
        }

        /// <summary>
        /// Replaces quote and brace characters one-for-one with substitutes, then cuts the text to
        /// maxLength characters; null becomes "".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text is null)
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
        /// Same conversion with a limit of 999999999 characters, so text is in effect never
        /// truncated.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Monthly price of an agreement line, with discount as a percentage. When
        /// billIntervallDays is below 1 the charge is amount × billIntervall × price over 12;
        /// otherwise amount × billIntervallDays × price over 366.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double monthPrice;
            discount = (100.0d - discount) / 100.0d;
            // Example: price 100, amount 2, discount 10 and billIntervall 1 give 2 × 1 × 100 × 0.9
            // / 12 = 15. With billIntervallDays 30 instead, 5400 / 366 = 14.754..., which rounds
            // to 14.75.
            if (billIntervallDays < 1.0d)
            {
                monthPrice = amount * billIntervall * price * discount / 12.0d;
            }
            else
            {
                monthPrice = amount * billIntervallDays * price * discount / 366.0d;
            }

            // Convert.ToInt64 rounds to the nearest integer, halves going to the even neighbour,
            // so cents are rounded rather than truncated.
            return Convert.ToDouble(Convert.ToInt64(monthPrice * 100.0d)) / 100.0d;
        }

        /// <summary>
        /// Adds vat percent without rounding: price 80 at vat 25 gives 80 × 125 / 100 = 100.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100.0d) * price / 100.0d;
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat, without rounding: 100 at vat 25 gives 100 / 125 × 100
        /// = 80.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0d / (vat + 100.0d) * priceIncl;
        }

        /// <summary>
        /// VAT amount on a price excluding VAT, rounded to two decimals: 80 at 25 gives 20.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            double realVat = price * vat / 100.0d;
            return Convert.ToDouble(Convert.ToInt64(realVat * 100.0d)) / 100.0d;
        }

        /// <summary>
        /// price × amount less discount percent, rounded to two decimals. Example: 19.99 × 3 at 15
        /// percent is 50.9745, which becomes 50.97.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            double total = price * amount * ((100.0d - discount) / 100.0d);
            return Convert.ToDouble(Convert.ToInt64(total * 100.0d)) / 100.0d;
        }

        /// <summary>
        /// Returns a new array increase elements longer, with the old values copied to the front
        /// and new slots set to "". oldArray itself is unchanged, so the caller must keep the
        /// returned reference; oldArray must not be null.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i, loopTo, j;
            int oldLength = oldArray.Length;
            string[] newArray = new string[oldLength + increase];
            for (i = 0, loopTo = oldLength - 1; i <= loopTo; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length, loopTo = newArray.Length - 1; j <= loopTo; j++)
            {
                newArray[j] = "";
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for int arrays; new slots are 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int i, loopTo, j;
            int oldLength = oldArray.Length;
            int[] newArray = new int[oldLength + increase];
            for (i = 0, loopTo = oldLength - 1; i <= loopTo; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length, loopTo = newArray.Length - 1; j <= loopTo; j++)
            {
                newArray[j] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for short arrays; new slots are 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int i, loopTo, j;
            int oldLength = oldArray.Length;
            short[] newArray = new short[oldLength + increase];
            for (i = 0, loopTo = oldLength - 1; i <= loopTo; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length, loopTo = newArray.Length - 1; j <= loopTo; j++)
            {
                newArray[j] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for long arrays; new slots are 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int i, loopTo, j;
            int oldLength = oldArray.Length;
            long[] newArray = new long[oldLength + increase];
            for (i = 0, loopTo = oldLength - 1; i <= loopTo; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length, loopTo = newArray.Length - 1; j <= loopTo; j++)
            {
                newArray[j] = 0L;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for bool arrays; new slots are false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i, loopTo, j;
            int oldLength = oldArray.Length;
            bool[] newArray = new bool[oldLength + increase];
            for (i = 0, loopTo = oldLength - 1; i <= loopTo; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length, loopTo = newArray.Length - 1; j <= loopTo; j++)
            {
                newArray[j] = false;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for DateTime arrays. Each new slot gets the current time, read separately
        /// per slot, so slots can differ slightly.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i, loopTo, j;
            int oldLength = oldArray.Length;
            DateTime[] newArray = new DateTime[oldLength + increase];
            for (i = 0, loopTo = oldLength - 1; i <= loopTo; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length, loopTo = newArray.Length - 1; j <= loopTo; j++)
            {
                var defaultTime = DateTime.Now;
                newArray[j] = defaultTime;
            }

            return newArray;
        }

        /// <summary>
        /// Same growth for double arrays; new slots are 0.0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i, loopTo, j;
            int oldLength = oldArray.Length;
            double[] newArray = new double[oldLength + increase];
            for (i = 0, loopTo = oldLength - 1; i <= loopTo; i++)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length, loopTo = newArray.Length - 1; j <= loopTo; j++)
            {
                newArray[j] = 0.0d;
            }

            return newArray;
        }

        /// <summary>
        /// End date of an agreement renewed in periods of length months. Without cancellation the
        /// end is pushed 100 periods ahead. When canceled, the cancellation takes effect cancelTime
        /// months after cancelDate, and the end is the first period boundary from agreementStart
        /// that is not before that date.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }

            DateTime agreementEndDate = agreementStart.AddMonths(length);
            var agreementCancelDate = cancelDate.AddMonths(cancelTime);
            // Example: length 12, cancellation effective 30 months after the start. The tried ends
            // are 12, 24, then 36 months; 36 is the first not earlier, and later passes leave it
            // unchanged. The search stops at 1000 periods.
            for (short i = 0; i <= 998; i = (short)(i + 1))
            {
                if (agreementCancelDate > agreementEndDate)
                {
                    // Each end counts whole periods from the start, so a day such as the 31st that
                    // AddMonths clamps in a shorter month is not carried into later ends.
                    agreementEndDate = agreementStart.AddMonths(length * (i + 2));
                }
            }

            return agreementEndDate;
        }

        /// <summary>
        /// Shows a localised no-permission message box, with strStandard_Message as caption; any
        /// selectedLanguage other than the four listed falls back to the last text.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string userAccessText;
            if (selectedLanguage == "en")
            {
                userAccessText = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                userAccessText = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                userAccessText = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                userAccessText = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                userAccessText = "Användaren saknar behörighet.";
            }

            MessageBox.Show(userAccessText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Text without a dot is returned unchanged. Otherwise dots become spaces, everything from
        /// the first @ on is dropped, and the parts longer than 4 characters with no colon, slash
        /// or comma are joined by spaces. If nothing is left, the original text is returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            short i;
            string stringFinal;
            string[] arrayWords;
            short loopTo;
            string originalAddress = address;
            if (!address.Contains("."))
            {
                return address;
            }

            address = address.Replace(".", " ");
            short loopTo1 = (short)(address.Length - 1);
            for (i = 0; i <= loopTo1; i = (short)(i + 1))
            {
                // For a mail address only the part before the @ survives, so first.lastname
                // followed by @ and a domain gives "first lastname".
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()))
            {
                return originalAddress;
            }

            arrayWords = GetWords(address, " ");
            stringFinal = "";
            for (i = 0, loopTo = (short)(arrayWords.Length - 1); i <= loopTo; i = (short)(i + 1))
            {
                // Example: the dotted parts "ab", "hello" and "xyz" give "hello", since the others
                // have 4 characters or fewer. A long part carrying a scheme with a colon and
                // slashes is dropped.
                if (arrayWords[i].Length > 4)
                {
                    if (!arrayWords[i].Contains(":"))
                    {
                        if (!arrayWords[i].Contains("/"))
                        {
                            if (!arrayWords[i].Contains(","))
                            {
                                if (stringFinal != "")
                                {
                                    stringFinal += " ";
                                }

                                stringFinal += arrayWords[i];
                            }
                        }
                    }
                }
            }

            if (stringFinal == "")
            {
                return originalAddress;
            }

            return stringFinal;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory, trying up to maxSaveAttempts times
        /// with a pause of timeBetweenSaveLoad between tries, and returns whether a write
        /// succeeded. Each entry is three BinaryWriter strings, read back in the same order: the
        /// culture-formatted timestamp, the internal error and the exception message.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream file = null;
            BinaryWriter errorLog;
            int i = 0;
            while (i < maxSaveAttempts)
            {
                try
                {
                    file = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    errorLog = new BinaryWriter(file);
                    errorLog.Write(dateTime.ToString());
                    errorLog.Write(internalError);
                    errorLog.Write(exceptionError);
                    file.Close();
                    return true;
                }
                catch (Exception)
                {
                    // The close is guarded because file is still null when the FileStream
                    // constructor itself failed; otherwise it closes the stream before the next
                    // attempt reopens the file.
                    try
                    {
                        file.Close();
                    }
                    catch (Exception)
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }

                i = i + 1;
            }

            try
            {
                file.Close();
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Shows the wait cursor over the form; ProcessStop must be called to restore it.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Restores the default cursor set by ProcessStart.
        /// </summary>
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Returns the price including VAT minus the VAT and the price excluding VAT, after each
        /// value passes through ConvertToPrice for the currency and is parsed back.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool tmpBool = true;
            string decimalSeparator = "";
            double value;
            string testValue = Convert.ToString(1.2d);
            if (testValue.Contains(",") == tmpBool)
            {
                decimalSeparator = ",";
            }

            if (testValue.Contains(".") == tmpBool)
            {
                decimalSeparator = ".";
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            value = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;
            // A nonzero difference is moved 0.00001 further from zero, so 0.01 becomes 0.01001 and
            // -0.02 becomes -0.02001; an exact zero is returned unchanged.
            if (value > 0.0d)
            {
                value += 0.00001d;
            }
            else if (value < 0.0d)
            {
                value -= 0.00001d;
            }

            return value;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            bool email2 = true;
            byte characterByte;
            int i, loopTo;
            byte[] buffer = Encoding.ASCII.GetBytes(@string);
            for (i = 0, loopTo = buffer.Length - 1; i <= loopTo; i++)
            {
                characterByte = buffer[i];
                if (characterByte != 46)
                {
                    if (characterByte <= 64 || characterByte >= 91)
                    {
                        if (characterByte <= 96 || characterByte >= 123)
                        {
                            if (characterByte <= 47 || characterByte >= 58)
                            {
                                if (characterByte != 33)
                                {
                                    if (characterByte <= 34 || characterByte >= 40)
                                    {
                                        // Bytes matching the listed cases are accepted by leaving
                                        // the switch; all others go through the range tests in the
                                        // default branch.
                                        switch (characterByte)
                                        {
                                            case 42:
                                            case 43:
                                            case 45:
                                            case 47:
                                            case 61:
                                            case 63:
                                                {
                                                    break;
                                                }

                                            default:
                                                {
                                                    if (characterByte == 64)
                                                    {
                                                        if (email2 != email)
                                                        {
                                                            return false;
                                                        }
                                                    }
                                                    else if (characterByte <= 93 || characterByte >= 97)
                                                    {
                                                        if (characterByte <= 122 || characterByte >= 127)
                                                        {
                                                            switch (characterByte)
                                                            {
                                                                case 140:
                                                                case 142:
                                                                case 156:
                                                                case 158:
                                                                case 159:
                                                                    {
                                                                        break;
                                                                    }
                                                                default:
                                                                    {
                                                                        // A byte reaching this point fails when below 192;
                                                                        // the listed values and bytes of 192 or more pass.
                                                                        if (characterByte < 192)
                                                                        {
                                                                            return false;
                                                                        }

                                                                        break;
                                                                    }
                                                            }
                                                        }
                                                    }

                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            // Character check with email set to true.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step size from the current value: 1 below 20, 10 below 200, 100 below 2000,
        /// 1000 below 20000 and 10000 below 200000. At 200000 or more, Increment is left unchanged.
        /// Example: a value of 150 gets a step of 10.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int threshold1 = 20, threshold2 = 200, threshold3 = 2000, threshold4 = 20000, threshold5 = 200000;
            int minimumIncrement = 1, value1 = 10, value2 = 100, value3 = 1000, value4 = 10000;
            if (numericUpDown.Value < threshold1)
            {
                decimal tmp = minimumIncrement;
                numericUpDown.Increment = tmp;
            }
            else if (numericUpDown.Value < threshold2)
            {
                decimal tmp = value1;
                numericUpDown.Increment = tmp;
            }
            else if (numericUpDown.Value < threshold3)
            {
                decimal tmp = value2;
                numericUpDown.Increment = tmp;
            }
            else if (numericUpDown.Value < threshold4)
            {
                decimal tmp = value3;
                numericUpDown.Increment = tmp;
            }
            else if (numericUpDown.Value < threshold5)
            {
                decimal tmp = value4;
                numericUpDown.Increment = tmp;
            }
        }

        /// <summary>
        /// Marks a label as changed by giving it colorChangedText as text colour.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Marks a date picker as changed by colouring its calendar title and calendar text with
        /// colorChangedText.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims, then strips leading "0" characters one per pass, at most as many as the trimmed
        /// length. "00120" gives "120", "0.5" gives ".5", and "000" gives "".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int i;
            int parts = @string.Length;
            for (i = 0; i <= parts - 1; i++)
            {
                if (@string.Length > 0)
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
