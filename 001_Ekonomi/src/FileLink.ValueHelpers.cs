/*
 * Helper methods for a form: keeping a window inside the desktop work area and scaling up its
 * minimum size, working out modulus-11 check characters, filtering typed text down to integer or
 * decimal strings with optional clamping, money sums rounded to two decimals, growing typed
 * arrays, and assorted UI, network and log helpers. The methods declare no state of their own.
 * They read fields of the form such as selectedLanguage, autoScaleRatioX/Y, binDirectory and the
 * save-retry settings, and they call helpers such as OnlyKeepNumbersInString, GetWords and
 * ConvertToPrice. Most conversion failures are swallowed and replaced by a default value, such as
 * 0, an empty string or the original input. The host-name lookup failure is the exception: it is
 * logged through SaveErrorLogEntry.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
    public partial class FileLink : Form
    {
        /// <summary>
        /// Moves and resizes the given form so it fits the desktop, then raises its minimum size
        /// when scaling is above 1. ratioX and ratioY set what share of the scaling above 1 is
        /// applied to the minimum width and height. The target area is the summed working-area
        /// width of every screen by the primary screen's working-area height (700 if no screen
        /// reports Primary), treated as starting at 0,0. Answering No to the relocation question
        /// returns at once, so the size and minimum-size steps are skipped too.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            int height;
            int width = 0;
            string text;
            int newX;
            int j;
            int minHeight;
            int minWidth;
            int newY;
            int containerWidth = 0;
            int containerheight = 700;
            // Example: two screens with 1920-pixel working areas give containerWidth 3840;
            // containerheight is the primary's working height, e.g. 1040.
            Screen[] screens = Screen.AllScreens;
            for (j = 0; j <= screens.Length - 1; j++)
            {
                Screen screen = screens[j];
                if (screen.Primary)
                {
                    containerheight = screen.WorkingArea.Height;
                }
                containerWidth = screen.WorkingArea.Width + containerWidth;
            }
            // A form whose top-left corner lies within 3 pixels of the right or bottom edge of the
            // area, or beyond it, counts as lost, and the user is asked before it is moved.
            if (form.Location.X + 3 > containerWidth | form.Location.Y + 3 > containerheight)
            {
                // The question text is chosen by selectedLanguage; any value other than the four
                // tested ones gets the last text.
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
                // GetMessageTitle is given the same text to build the caption.
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // Yes puts the form at the 3-pixel margin in the top left; the steps below still
                // run and may move it again.
                form.Location = new Point(3, 3);
            }
            // Pulls the right edge back inside the area. Example: containerWidth 1920 and an
            // 800-wide form at X 1500 give 2300 > 1920, so X becomes 1120. A form wider than the
            // area gets X 3 instead of a negative value.
            if (form.Location.X + form.Width > containerWidth)
            {
                newX = containerWidth - form.Width;
                if (newX < 3)
                {
                    newX = 3;
                }
                form.Location = new Point(newX, form.Location.Y);
            }
            // Same clamp vertically, against the primary screen's working height.
            if (form.Location.Y + form.Height > containerheight)
            {
                newY = containerheight - form.Height;
                if (newY < 3)
                {
                    newY = 3;
                }
                form.Location = new Point(form.Location.X, newY);
            }
            // Coordinates left of or above all screens are snapped back to 3. Those of a screen
            // placed left of or above the primary one are kept, although the area computed
            // above starts at 0.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // The 6 pixels leave the 3-pixel margin on both sides, and the result never drops
            // below the form's own minimum size. This assigns the Size of the form that was passed
            // in.
            if (form.Width > containerWidth)
            {
                width = containerWidth - 6;
                if (width < form.MinimumSize.Width)
                {
                    width = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(width, form.Height));
            }
            if (form.Height > containerheight)
            {
                height = containerheight - 6;
                if (height < form.MinimumSize.Height)
                {
                    height = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, height));
            }
            // Only scaling above 1 changes the minimum size, and only on forms whose minimum and
            // maximum differ on at least one axis; fixed-size forms are left alone.
            if (autoScaleRatioX > 1 | autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width | form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only the given fraction of the scaling above 1 is used. Example:
                    // autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a 400-pixel minimum
                    // width becomes 450.
                    double scaleX = (autoScaleRatioX - 1) * ratioX + 1;
                    double scaleY = (autoScaleRatioY - 1) * ratioY + 1;
                    minWidth = form.MinimumSize.Width;
                    minHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        // The scaled value is capped at MaximumSize only when that maximum is
                        // positive, since WinForms uses 0 for no maximum. The minimum is scaled
                        // from its current value, so each call multiplies it again.
                        minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * scaleX);
                        if (minWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0)
                            {
                                minWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        // Same rule for the height, using ratioY.
                        minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * scaleY);
                        if (minHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                minHeight = form.MaximumSize.Height;
                            }
                        }
                    }
                    // If the form is now smaller than the new minimum, WinForms enlarges it to
                    // match.
                    form.MinimumSize = new Size(minWidth, minHeight);
                }
            }
        }



        /// <summary>
        /// Applies a quarter of the horizontal scaling above 1 and half of the vertical.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check character for the digits of number, after both strings pass
        /// through OnlyKeepNumbersInString. With no multipliers, the weights 2 to 7 repeat starting
        /// at the rightmost digit. Otherwise the weight for the i-th digit from the right is the
        /// i-th multiplier digit. Returns "0" when the weighted sum divides by 11, and charX when
        /// 11 minus the remainder is 10. Otherwise it returns that difference as text. Input with
        /// no digits gives "".
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            int[] digits;
            double remainder;
            int index;
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            // Doubles the multiplier string until it is longer than the number, so every digit
            // position has a weight.
            if (multipliers.Length > 0)
            {
                // Example: multipliers "21" for a 5-digit number grow to "2121" and then to
                // "21212121".
                for (index = 0; multipliers.Length < number.Length; index++)
                {
                    multipliers += multipliers;
                }
            }
            digits = new int[number.Length];
            for (index = 0; index <= digits.Length - 1; index++)
            {
                digits[index] = 0;
            }
            // digits[0] holds the rightmost digit, so weights are applied from the right end.
            // Example: "123" gives digits 3, 2, 1.
            for (short position = 0; position <= number.Length - 1; position++)
            {
                digits[position] = Convert.ToInt32(number.Substring(number.Length - position - 1, 1));
            }
            short weight, last;
            weight = 2;
            int sum = 0;
            // With default weights, "123" sums to 3·2 + 2·3 + 1·4 = 16.
            if (multipliers == "")
            {
                last = (short)(digits.Length - 1);
                for (short position = 0; position <= last; position++)
                {
                    sum = digits[position] * weight + sum;
                    weight = (short)(weight + 1);
                    if (weight > 7)
                    {
                        weight = 2;
                    }
                }
            }
            else
            {
                last = (short)(digits.Length - 1);
                for (short position = 0; position <= last; position++)
                {
                    sum = Convert.ToInt32(multipliers.Substring(position, 1)) * digits[position] + sum;
                }
            }
            // This is the fractional part of sum/11, that is (sum mod 11)/11; for 16 it is 5/11.
            // The tolerance absorbs floating error when the true value is 0.
            remainder = Convert.ToDouble(sum) / 11 - Convert.ToDouble(sum / 11);
            if (remainder < 0.001 & remainder > -0.001)
            {
                return "0";
            }
            // For the example, 11 − 5 = 6, so "6" is returned. Convert.ToInt16 rounds to the
            // nearest integer, which removes floating error left by the division.
            remainder = 11 - remainder * 11;
            if (Convert.ToInt16(remainder) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(remainder).ToString();
        }

        /// <summary>
        /// Returns "X" when the check value is 10.
        /// </summary>
        string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the cycling weights 2 to 7, with "X" for a check value of 10.
        /// </summary>
        string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// With max 0 and no negative min, no clamping happens and the filtered digits are returned
        /// as they are.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }

        string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only the digits of the trimmed input, plus a leading '-' when allowNegative is set
        /// or min is negative.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            string character;
            long value;
            string result = "";
            bool negativeAllowed;
            if (min < 0 || allowNegative)
            {
                negativeAllowed = true;
            }
            else
            {
                negativeAllowed = false;
            }
            // Because the text is trimmed first, a '-' is kept only when it is the first character
            // after any leading spaces. Later dashes are dropped, so "1-2" gives "12".
            @string = @string.Trim();
            result = "";
            short last = (short)(@string.Length - 1);
            for (short index = 0; index <= last; index++)
            {
                character = @string.Substring(index, 1);
                // & binds tighter than |, so the dash test is one term: a dash counts only when
                // negatives are allowed and it sits at index 0. All other characters, separators
                // included, are dropped.
                if (character == "0" | character == "1" | character == "2" | character == "3" | character == "4" | character == "5" | character == "6" | character == "7" | character == "8" | character == "9" | character == "-" & negativeAllowed & index == 0)
                {
                    result = result + character;
                }
            }
            // Without a range, the filtered text is returned as is, keeping leading zeros and
            // possibly empty. With a range, the text is parsed and clamped; text that fails to
            // parse, such as "", "-" or more digits than a long holds, becomes 0 first. Example: "
            // 12a34 " with max 100 filters to "1234" and returns "100".
            if (max > 0 | min < 0)
            {
                value = 0L;
                try
                {
                    value = Convert.ToInt64(result);
                }
                catch (Exception)
                {
                }
                if (value > max)
                {
                    value = max;
                }
                else if (value < min)
                {
                    value = min;
                }
                result = value.ToString();
            }
            return result;
        }

        /// <summary>
        /// When negatives are allowed the range is symmetric, -max to max. A max of 0 with
        /// allowNegative still gives min = 0, so the sign is kept and no clamping happens.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        /// <summary>
        /// Max 0 means no range check and no separator normalization.
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a dash at index 0 of the trimmed text when allowNegative is set, and only
        /// the first ',' or '.' met; later separators of either kind are dropped. With max 0 the
        /// filtered text is returned with the separator as typed. Otherwise the text is parsed
        /// (failure gives 0) and clamped to max, then to −max when negatives are allowed or to 0
        /// when not. Example: "1.234,5" filters to "1.2345".
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            double value;
            // Formatting 12.34 in the current culture shows which decimal separator the culture
            // uses, for the normalization below.
            double sample = 12.34;
            string character;
            string result = "";
            bool hasSeparator = false;
            short last = (short)(@string.Length - 1);
            for (short index = 0; index <= last; index++)
            {
                character = @string.Substring(index, 1);
                // Digits and an allowed leading dash fall through to the append at the end. Any
                // other character is either the first separator, appended here, or skipped by
                // continue.
                if (!(character == "0" | character == "1" | character == "2" | character == "3" | character == "4" | character == "5" | character == "6" | character == "7" | character == "8" | character == "9"))
                {
                    if (!(character == "-" & allowNegative & index == 0))
                    {
                        if ((character == "," | character == ".") & !hasSeparator)
                        {
                            result = result + character;
                            hasSeparator = true;
                        }
                        continue;
                    }
                }
                result = result + character;
            }
            if (max != 0)
            {
                string sampleText = sample.ToString();
                if (sampleText.Contains(","))
                {
                    result = result.Replace(".", ",");
                }
                else if (sampleText.Contains("."))
                {
                    result = result.Replace(",", ".");
                }
                value = 0.0;
                try
                {
                    value = Convert.ToDouble(result);
                }
                catch (Exception)
                {
                }
                if (value > max)
                {
                    value = max;
                }
                if (allowNegative)
                {
                    double min = -max;
                    if (value < min)
                    {
                        value = min;
                    }
                }
                else if (!allowNegative && value < 0)
                {
                    value = 0;
                }
                // The result is formatted in the current culture, so its separator may differ from
                // the one typed.
                result = value.ToString();
            }
            return result;
        }

        /// <summary>
        /// Input shorter than 12 characters passes only when it parses as a positive long, so "0",
        /// "-5", "" and text with letters give false. Longer input is checked in 10-character
        /// chunks that must each parse as a long; for those, the value need not be positive.
        /// </summary>
        bool CheckIntString(string @string)
        {
            bool result;
            short parts;
            string part;
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return result;
            }
            // Example: 25 characters give 3 chunks covering 30 positions. The appended zeros fill
            // the last 5, so every Substring stays in range.
            parts = (short)(@string.Length / 10 + 1);
            @string += "000000000000000000000";
            for (short index = 0; index <= parts - 1; index++)
            {
                part = @string.Substring(index * 10, 10);
                try
                {
                    Convert.ToInt64(part);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes every selected item, then selects the item that now sits where the first removed
        /// one was, or the last item when that position is past the end, and focuses the list.
        /// Scanning from the end keeps the indexes of items not yet visited valid during RemoveAt.
        /// </summary>
        void RemoveSelectedItems(ListView listView)
        {
            int lowest;
            int index;
            // lowest starts at the last index, so with nothing selected the last item ends up
            // selected.
            lowest = listView.Items.Count - 1;
            index = listView.Items.Count - 1;
            if (index > -1)
            {
                do
                {
                    if (listView.Items[index].Selected)
                    {
                        if (index < lowest)
                        {
                            lowest = index;
                        }
                        listView.Items.RemoveAt(index);
                    }
                    index--;
                }
                while (index > -1);
            }
            // Example: of 5 items with indexes 1 and 3 selected, both are removed, lowest is 1,
            // and the item formerly at 2 is selected. With 3 and 4 selected, lowest 3 is past the
            // 3 remaining items, so the new last item is selected.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < lowest)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[lowest].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Returns a platform name followed by major.minor.revision.build and, for known
        /// combinations, a Windows name in parentheses. The revision comes from the
        /// OS version.
        /// </summary>
        string GetInformationOsVersion()
        {
            string text;
            PlatformID platformID;
            short build;
            string[] parts;
            short major, minor;
            int revision;
            Version version;

            OperatingSystem operatingSystem = Environment.OSVersion;
            platformID = operatingSystem.Platform;
            // Any platform other than the three tested values, non-Windows ones included, is
            // reported as "WinCE".
            if (platformID == PlatformID.Win32NT)
            {
                text = "Win32NT";
            }
            else
            {
                if (platformID == PlatformID.Win32S)
                {
                    text = "Win32S";
                }
                else
                {
                    if (platformID == PlatformID.Win32Windows)
                    {
                        text = "Win32Windows";
                    }
                    else
                    {
                        text = "WinCE";
                    }
                }
            }
            version = operatingSystem.Version;
            if (version != null)
            {
                build = (short)version.Build;
                major = (short)version.Major;
                minor = (short)version.Minor;
                revision = version.Revision;
                parts = new string[9];
                parts[0] = text;
                parts[1] = " ";
                parts[2] = major.ToString();
                parts[3] = ".";
                parts[4] = minor.ToString();
                parts[5] = ".";
                parts[6] = revision.ToString();
                parts[7] = ".";
                parts[8] = build.ToString();
                // Example: version 6.1, build 7601, revision 0 gives "Win32NT 6.1.0.7601", and the
                // test below then adds " (Windows 7 / Win2008Server R2)".
                text = string.Concat(parts);
                // A name is appended only for the listed combinations. Some need an exact build
                // (2600, 3790, 6000), so other builds of those versions get no name, and a version
                // matching none keeps just the numbers.
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        text = text + " (WinNT)";
                    }
                    else
                    {
                        if (minor == 10)
                        {
                            text = text + " (Windows 98)";
                        }
                        else
                        {
                            if (minor == 90)
                            {
                                text = text + " (Windows Me)";
                            }
                        }
                    }
                }
                else
                {
                    if (major == 5)
                    {
                        if (minor == 0)
                        {
                            text = text + " (Windows 2000)";
                        }
                        else
                        {
                            if (minor == 1)
                            {
                                if (build == 2600)
                                {
                                    text = text + " (Windows XP)";
                                }
                            }
                            else
                            {
                                if (minor == 2)
                                {
                                    if (build == 3790)
                                    {
                                        text = text + " (Windows XP 64-bit)";
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (major == 6)
                        {
                            if (minor == 0)
                            {
                                if (build == 6000)
                                {
                                    text = text + " (Vista / Win2008Server)";
                                }
                            }
                            else
                            {
                                if (minor == 1)
                                {
                                    // This test uses the OS build number.
                                    if (build >= 7600)
                                    {
                                        text = text + " (Windows 7 / Win2008Server R2)";
                                    }
                                }
                                else
                                {
                                    if (minor == 2)
                                    {
                                        text = text + " (Windows 8 / Win2012Server)";
                                    }
                                    else
                                    {
                                        if (minor == 3)
                                        {
                                            text = text + " (Windows 8.1 / Win2012Server R2)";
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (major == 10)
                            {
                                text = text + " (Windows 10)";
                            }
                        }
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Returns the first local-host address that splits into four parts of at most 3
        /// characters, each parsing as a short below 1000; otherwise returns "". A failure of
        /// GetHostName is logged and gives "", while exceptions from GetHostEntry are not caught
        /// here.
        /// </summary>
        string GetInformationIpAddress()
        {
            string[] parts;
            string address;
            string spacedAddress;
            string strHost;
            IPHostEntry ipHostEntry;
            short index;
            strHost = "";
            try
            {
                strHost = Dns.GetHostName();
            }
            catch (Exception exception)
            {
                DateTime now = DateTime.Now;
                SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }
            ipHostEntry = Dns.GetHostEntry(strHost);
            index = 0;
            while (index <= ipHostEntry.AddressList.Length - 1)
            {
                address = ipHostEntry.AddressList[index].ToString();
                if (address == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so that CountWords and GetWords are handed the parts as
                // separate words.
                spacedAddress = address.Replace(".", " ");
                if (CountWords(spacedAddress) == 4)
                {
                    parts = GetWords(spacedAddress);
                    if (parts[0].Length < 4 & parts[1].Length < 4 & parts[2].Length < 4 & parts[3].Length < 4)
                    {
                        // A part that fails to parse as a short is caught, and the loop moves on
                        // to the next address.
                        try
                        {
                            if (Convert.ToInt16(parts[0]) < 1000 & Convert.ToInt16(parts[1]) < 1000 & Convert.ToInt16(parts[2]) < 1000 & Convert.ToInt16(parts[3]) < 1000)
                            {
                                return address;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                index++;
            }
            return "";
        }

        /// <summary>
        /// Returns text with straight single quotes replaced by ´ and braces by parentheses, cut to
        /// at most maxLength characters; null gives "". maxLength must not be negative, or
        /// Substring throws.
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
        /// The very large limit means the text is in practice not truncated.
        /// </summary>
        string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Scales price by quantity, period and discount percent, rounded to two decimals. With
        /// billIntervallDays below 1, the period is billIntervall twelfths of price; otherwise it
        /// is billIntervallDays 366ths. Example: price 1200, amount 2, billIntervall 3 and discount
        /// 10 give 2·3·1200·0.9/12 = 540.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double total;
            discount = (100 - discount) / 100;
            if (billIntervallDays < 1)
            {
                total = amount * billIntervall * price * discount / 12;
            }
            else
            {
                total = amount * billIntervallDays * price * discount / 366;
            }
            // Convert.ToInt64 rounds to the nearest whole cent, ties to even, before dividing back
            // by 100.
            return Convert.ToDouble(Convert.ToInt64(total * 100)) / 100;
        }

        /// <summary>
        /// Example: 100 at 25 gives 125; the result is not rounded.
        /// </summary>
        double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at 25 gives 100, unrounded.
        /// </summary>
        double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }

        /// <summary>
        /// Rounded to two decimals: 99.99 at 25 gives 24.9975, which becomes 2500 cents, so 25.
        /// </summary>
        double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }

        /// <summary>
        /// Example: 19.99 × 3 with a 10 percent discount is 53.973, returned as 53.97.
        /// </summary>
        double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array of length oldArray.Length + increase, with the old elements first
        /// and "" in each added slot, so the tail holds no nulls. The loops never write to
        /// oldArray. increase must not be negative, because a shorter result makes the copy loop
        /// index past its end. Example: ["a","b"] with increase 2 gives ["a","b","",""].
        /// </summary>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            string[] strArr;
            int fillIndex;
            int copyIndex;
            int len = oldArray.Length;
            strArr = new string[len + increase];
            copyIndex = 0;
            if (0 < len)
            {
                do
                {
                    strArr[copyIndex] = oldArray[copyIndex];
                    copyIndex = copyIndex + 1;
                }
                while (copyIndex < oldArray.Length);
            }
            fillIndex = oldArray.Length;
            if (fillIndex < strArr.Length)
            {
                do
                {
                    strArr[fillIndex] = "";
                    fillIndex = fillIndex + 1;
                }
                while (fillIndex < strArr.Length);
            }
            return strArr;
        }

        /// <summary>
        /// Same copy-and-extend as IncreaseStringArray; added slots hold 0.
        /// </summary>
        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int[] iArr;
            int fillIndex;
            int copyIndex;
            int len = oldArray.Length;
            iArr = new int[len + increase];
            copyIndex = 0;
            if (0 < len)
            {
                do
                {
                    iArr[copyIndex] = oldArray[copyIndex];
                    copyIndex = copyIndex + 1;
                }
                while (copyIndex < oldArray.Length);
            }
            fillIndex = oldArray.Length;
            if (fillIndex < iArr.Length)
            {
                do
                {
                    iArr[fillIndex] = 0;
                    fillIndex = fillIndex + 1;
                }
                while (fillIndex < iArr.Length);
            }
            return iArr;
        }

        /// <summary>
        /// Same copy-and-extend; added slots hold 0.
        /// </summary>
        short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            short[] numArr;
            int fillIndex;
            int copyIndex;
            int len = oldArray.Length;
            numArr = new short[len + increase];
            copyIndex = 0;
            if (0 < len)
            {
                do
                {
                    numArr[copyIndex] = oldArray[copyIndex];
                    copyIndex = copyIndex + 1;
                }
                while (copyIndex < oldArray.Length);
            }
            fillIndex = oldArray.Length;
            if (fillIndex < numArr.Length)
            {
                do
                {
                    numArr[fillIndex] = 0;
                    fillIndex = fillIndex + 1;
                }
                while (fillIndex < numArr.Length);
            }
            return numArr;
        }

        /// <summary>
        /// Same copy-and-extend; added slots hold 0.
        /// </summary>
        long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            long[] lArr;
            int fillIndex;
            int copyIndex;
            int len = oldArray.Length;
            lArr = new long[len + increase];
            copyIndex = 0;
            if (0 < len)
            {
                do
                {
                    lArr[copyIndex] = oldArray[copyIndex];
                    copyIndex = copyIndex + 1;
                }
                while (copyIndex < oldArray.Length);
            }
            fillIndex = oldArray.Length;
            if (fillIndex < lArr.Length)
            {
                do
                {
                    lArr[fillIndex] = 0;
                    fillIndex = fillIndex + 1;
                }
                while (fillIndex < lArr.Length);
            }
            return lArr;
        }

        /// <summary>
        /// Same copy-and-extend; added slots hold false.
        /// </summary>
        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            bool[] bools;
            int fillIndex;
            int copyIndex;
            int len = oldArray.Length;
            bools = new bool[len + increase];
            copyIndex = 0;
            if (0 < len)
            {
                do
                {
                    bools[copyIndex] = oldArray[copyIndex];
                    copyIndex = copyIndex + 1;
                }
                while (copyIndex < oldArray.Length);
            }
            fillIndex = oldArray.Length;
            if (fillIndex < bools.Length)
            {
                do
                {
                    bools[fillIndex] = false;
                    fillIndex = fillIndex + 1;
                }
                while (fillIndex < bools.Length);
            }
            return bools;
        }

        /// <summary>
        /// Same copy-and-extend. Each added slot gets DateTime.Now, read once per slot, so the
        /// values may differ slightly.
        /// </summary>
        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime[] times;
            int fillIndex;
            int copyIndex;
            int len = oldArray.Length;
            times = new DateTime[len + increase];
            copyIndex = 0;
            if (0 < len)
            {
                do
                {
                    times[copyIndex] = oldArray[copyIndex];
                    copyIndex = copyIndex + 1;
                }
                while (copyIndex < oldArray.Length);
            }
            fillIndex = oldArray.Length;
            if (fillIndex < times.Length)
            {
                do
                {
                    times[fillIndex] = DateTime.Now;
                    fillIndex = fillIndex + 1;
                }
                while (fillIndex < times.Length);
            }
            return times;
        }

        /// <summary>
        /// Same copy-and-extend; added slots hold 0.0.
        /// </summary>
        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] dots;
            int fillIndex;
            int copyIndex;
            int len = oldArray.Length;
            dots = new double[len + increase];
            copyIndex = 0;
            if (0 < len)
            {
                do
                {
                    dots[copyIndex] = oldArray[copyIndex];
                    copyIndex = copyIndex + 1;
                }
                while (copyIndex < oldArray.Length);
            }
            fillIndex = oldArray.Length;
            if (fillIndex < dots.Length)
            {
                do
                {
                    dots[fillIndex] = 0.0;
                    fillIndex = fillIndex + 1;
                }
                while (fillIndex < dots.Length);
            }
            return dots;
        }

        /// <summary>
        /// Returns an end date for an agreement running in periods of length months from
        /// agreementStart. An agreement that is not canceled gets 100 periods. A canceled one ends
        /// at the first period end, counted from the start, that is on or after cancelDate plus
        /// cancelTime months, up to 1000 periods.
        /// </summary>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            short counter;
            if (!canceled)
            {
                // Example: length 12 gives 1200 months. AddMonths throws
                // ArgumentOutOfRangeException if the result passes year 9999.
                return agreementStart.AddMonths(length * 100);
            }
            DateTime endDate = agreementStart.AddMonths(length);
            DateTime cancelEndDate = cancelDate.AddMonths(cancelTime);
            counter = 0;
            // Pass c sets the end to (c+2)·length months only while the current end is still
            // before the notice end; once it reaches that end, later passes change nothing.
            // Example: length 12, a cancellation 20 months after start and cancelTime 3 give a
            // notice end at 23 months and an end date at 24 months. With length 0 the end stays at
            // agreementStart.
            do
            {
                if (cancelEndDate > endDate)
                {
                    endDate = agreementStart.AddMonths(length * (counter + 2));
                }
                counter = (short)(counter + 1);
            }
            while (counter < 999);
            return endDate;
        }

        /// <summary>
        /// Shows a no-permission message in the language chosen by selectedLanguage, with
        /// strStandard_Message as the caption; any other language value gets the last text.
        /// </summary>
        void NoUserAccessMessage()
        {
            string text;
            if (selectedLanguage == "en")
            {
                text = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                text = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                text = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                text = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                text = "Användaren saknar behörighet.";
            }
            MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Turns an address into readable words. Text without a dot is returned unchanged.
        /// Otherwise dots become spaces and everything from the first '@' on is cut off. The words
        /// longer than 4 characters that contain no ':', '/' or ',' are then joined with spaces.
        /// When nothing is left, the original text is returned.
        /// </summary>
        string GetStringFromInternetAddress(string address)
        {
            string[] wordsArray;
            short wordIndex;
            string result;
            string original;
            short position;
            original = address;
            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
            position = 0;
            // Without an '@', position ends at Length, so the whole text is kept.
            if (0 < address.Length)
            {
                do
                {
                    if (address.Substring((int)position, 1) == "@")
                    {
                        break;
                    }
                    position = (short)(position + 1);
                }
                while (position < address.Length);
                address = address.Substring(0, (int)position);
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return original;
            }
            wordsArray = GetWords(address, " ");
            result = "";
            wordIndex = 0;
            if (0 < wordsArray.Length)
            {
                do
                {
                    if (wordsArray[(int)wordIndex].Length > 4 && !wordsArray[(int)wordIndex].Contains(":") && !wordsArray[(int)wordIndex].Contains("/") &&
                        !wordsArray[(int)wordIndex].Contains(","))
                    {
                        if (result != "")
                        {
                            result = result + " ";
                        }
                        result = result + wordsArray[(int)wordIndex];
                    }
                    wordIndex = (short)(wordIndex + 1);
                }
                while (wordIndex < wordsArray.Length);
            }
            if (result == "")
            {
                return original;
            }
            return result;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory: the date formatted in the current
        /// culture, internalError and exceptionError. BinaryWriter writes each as a length-prefixed
        /// string, so a reader must read three strings per entry. binDirectory is joined directly
        /// to the file name, so it needs its trailing separator. Returns true on the first
        /// successful write.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            int attempt;
            System.IO.FileStream fs = null;
            System.IO.BinaryWriter bw;
            attempt = 0;
            // A failed attempt, e.g. while another writer holds the file, closes whatever stream
            // exists and sleeps timeBetweenSaveLoad milliseconds before retrying. After
            // maxSaveAttempts attempts, false is returned.
            while (attempt < maxSaveAttempts)
            {
                try
                {
                    fs = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);
                    bw = new System.IO.BinaryWriter(fs);
                    bw.Write(dateTime.ToString());
                    bw.Write(internalError);
                    bw.Write(exceptionError);
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // fs is still null if the first FileStream constructor failed; the
                        // resulting exception is swallowed here. After a later failure, fs may
                        // refer to a stream that is already closed.
                        fs.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attempt = attempt + 1;
            }
            try
            {
                fs.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Shows the wait cursor on this form; ProcessStop puts back the default one, so the two
        /// are called as a pair.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            double roundOff;
            string separator = "";
            string sample = Convert.ToString(1.2);
            if (sample.Contains(","))
            {
                separator = ",";
            }
            if (sample.Contains("."))
            {
                separator = ".";
            }
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));
            roundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
            // A nonzero difference is moved 0.00001 further from zero, while zero is returned
            // exactly. Example: 100.00 − 19.95 − 79.80 = 0.25 gives 0.25001.
            if (roundOff > 0)
            {
                roundOff += 0.00001;
            }
            else if (roundOff < 0)
            {
                roundOff -= 0.00001;
            }
            return roundOff;
        }

        /// <summary>
        /// Returns false at the first byte that matches none of the accepted values and ranges, and
        /// true otherwise, including for "". Encoding.ASCII turns every character outside ASCII
        /// into the '?' byte, so such characters are judged as that byte. With email set, one more
        /// byte value is accepted.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
            int index;
            int length;
            byte character;
            index = 0;
            length = bytes.Length;
            while (index < length)
            {
                character = bytes[index];
                if (character != 46 && (character <= 64 || character >= 91) && (character <= 96 || character >= 123) && (character <= 47 || character >= 58) && character != 33 &&
                       (character <= 34 || character >= 40) && character != 42 && character != 43 && character != 45 && character != 47 && character != 61 && character != 63 && !(character == 64 & email) &&
                       (character <= 93 || character >= 97) && (character <= 122 || character >= 127) && character != 140 && character != 142 && character != 156 && character != 158 && character != 159 && character < 192)
                {
                    return false;
                }
                index++;
            }
            return true;
        }

        /// <summary>
        /// Checks with the email flag set.
        /// </summary>
        bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step from the current value: below 20 gives 1, below 200 gives 10, below 2000
        /// gives 100, below 20000 gives 1000 and below 200000 gives 10000. At 200000 or more, the
        /// existing Increment is left unchanged, and negative values get 1. Example: 150 gets step
        /// 10, so one click moves it to 160.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int increment20 = 20;
            int increment1 = 1;
            int increment200 = 200;
            int increment10 = 10;
            int increment2000 = 2000;
            int increment100 = 100;
            int increment20000 = 20000;
            int increment1000 = 1000;
            int increment200000 = 200000;
            int increment10000 = 10000;
            decimal increment;
            if (numericUpDown.Value < increment20)
            {
                increment = increment1;
                numericUpDown.Increment = increment;
            }
            else if (numericUpDown.Value < increment200)
            {
                increment = increment10;
                numericUpDown.Increment = increment;
            }
            else if (numericUpDown.Value < increment2000)
            {
                increment = increment100;
                numericUpDown.Increment = increment;
            }
            else if (numericUpDown.Value < increment20000)
            {
                increment = increment1000;
                numericUpDown.Increment = increment;
            }
            else if (numericUpDown.Value < increment200000)
            {
                increment = increment10000;
                numericUpDown.Increment = increment;
            }
        }

        /// <summary>
        /// Marks the label as changed by giving it colorChangedText.
        /// </summary>
        void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Only the calendar title and calendar text colors are set to colorChangedText.
        /// </summary>
        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading '0' characters: "007" gives "7", "0" and "000" give
        /// "", "0.5" gives ".5", and "-007" stays as it is.
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int length = @string.Length;
            int removed = 0;
            if (0 < length)
            {
                while (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    removed = removed + 1;
                    // removed reaching the original length means every character was a zero, so
                    // the loop stops with "".
                    if (removed >= length)
                        break;
                }
            }
            return @string;
        }
    }
}
