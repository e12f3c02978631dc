/*
 * Holds shared helpers for the EmailAddress form: fitting a window onto the desktop and scaling
 * its minimum size, cleaning and clamping numeric text typed by users, modulus-11 check
 * characters, price and VAT arithmetic rounded to cents, array growth, agreement end dates, host
 * and OS information, an error log with retries, and small control tweaks. The methods keep no
 * state of their own. They read fields of the form, such as selectedLanguage for message text,
 * autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad.
 * GetInformationIpAddress reports failures through SaveErrorLogEntry, and GetRoundOffValue parses
 * the output of ConvertToPrice. Short overloads forward to the fullest one with fixed defaults,
 * such as weights 0.25 and 0.5 or check character "X".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class EmailAddress : Form
    {
        /// <summary>
        /// Moves and resizes form so it fits the desktop, then enlarges its MinimumSize by a
        /// weighted share of the form's auto-scale ratios. Desktop width is the sum of every
        /// screen's working-area width, as if the screens stood side by side. Height is the primary
        /// screen's working-area height, or 700 if no screen reports itself as primary. ratioX and
        /// ratioY weight how much of the scaling beyond 1.0 is applied.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            int totalWidth = 0;
            int screenHeight = 700;
            string text;
            Point location;
            bool outside;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary)
                {
                    screenHeight = screen.WorkingArea.Height;
                }
                totalWidth = screen.WorkingArea.Width + totalWidth;
            }
            location = form.Location;
            // A form counts as outside when its top-left corner lies within 3 pixels of, or
            // beyond, the right or bottom of that desktop; e.g. with total width 1920, X 1918 is
            // outside because 1920 < 1921.
            outside = totalWidth < location.X + 3 || screenHeight < location.Y + 3;
            if (outside)
            {
                // The message text is picked by selectedLanguage; any code not matched falls to
                // the last branch.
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
                // Answering No leaves the form where it is and skips every later adjustment,
                // including the minimum-size scaling.
                if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // The form is reset to a 3-pixel margin from the top-left corner; the checks below
                // still run on the new position.
                form.Location = new Point(3, 3);
            }
            location = form.Location;
            // A form whose right edge passes the desktop width is pulled left, but not past the
            // 3-pixel margin; e.g. width 800 at X 1500 on a 1920 desktop moves to X 1120.
            if (form.Width + location.X > totalWidth)
            {
                int left = totalWidth - form.Width;
                if (left < 3)
                {
                    left = 3;
                }
                form.Location = new Point(left, form.Location.Y);
            }
            location = form.Location;
            // The same rule vertically against the primary screen's height, again keeping at least
            // 3 pixels from the top.
            if (form.Height + location.Y > screenHeight)
            {
                int top = screenHeight - form.Height;
                if (top < 3)
                {
                    top = 3;
                }
                form.Location = new Point(form.Location.X, top);
            }
            // A position before the virtual screen's left or top bound is set to 3 on that axis.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // A form larger than the desktop is shrunk to leave 3 pixels on each side, but not
            // below its MinimumSize.
            if (form.Width > totalWidth)
            {
                int newWidth = totalWidth - 6;
                if (newWidth < form.MinimumSize.Width)
                {
                    newWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(newWidth, form.Height);
            }
            if (form.Height > screenHeight)
            {
                int newHeight = screenHeight - 6;
                if (newHeight < form.MinimumSize.Height)
                {
                    newHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(form.Width, newHeight);
            }
            // Scaling runs only when at least one auto-scale ratio exceeds 1.0, and not for forms
            // whose minimum and maximum sizes are equal on both axes.
            if (!(autoScaleRatioX > 1.0) && !(autoScaleRatioY > 1.0))
            {
                return;
            }
            if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
            {
                return;
            }
            // Only the part of each ratio above 1.0 is weighted: with autoScaleRatioX 1.5 and
            // ratioX 0.25, scaleX is 1.125, so a minimum width of 400 becomes 450. An axis whose
            // ratio is below 1.0 gets a factor below 1, and its minimum shrinks.
            double scaleX = (autoScaleRatioX - 1.0) * ratioX + 1.0;
            double scaleY = (autoScaleRatioY - 1.0) * ratioY + 1.0;
            int width = form.MinimumSize.Width;
            int height = form.MinimumSize.Height;
            // An axis whose minimum equals its maximum keeps its minimum. Otherwise the scaled
            // minimum is capped at the maximum, but only when a nonzero maximum is set.
            if (form.MinimumSize.Width != form.MaximumSize.Width)
            {
                width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * scaleX);
                if (width > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                {
                    width = form.MaximumSize.Width;
                }
            }
            if (form.MinimumSize.Height != form.MaximumSize.Height)
            {
                height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * scaleY);
                if (height > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                {
                    height = form.MaximumSize.Height;
                }
            }
            // Only MinimumSize changes here; Windows Forms enlarges a form that is smaller than
            // its new minimum.
            form.MinimumSize = new Size(width, height);
        }

        /// <summary>
        /// The default weights apply a quarter of the horizontal and half of the vertical scaling
        /// beyond 1.0.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check character for the digits of number. Digits are taken from
        /// the right. Without multipliers they are weighted 2, 3, up to 7 and then 2 again; with
        /// multipliers, the i-th multiplier digit weights the i-th digit from the right. A sum
        /// divisible by 11 gives "0", a remainder of 1 gives charX, and any other remainder gives
        /// 11 minus the remainder.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            // Text with no digits yields an empty result.
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            // Doubles the multiplier string until it is at least as long as number, so
            // Substring(position, 1) below stays in range.
            if (multipliers.Length > 0)
            {
                for (int repeat = 0; multipliers.Length < number.Length; repeat++)
                {
                    multipliers += multipliers;
                }
            }
            int[] digits = new int[number.Length];
            for (int index = 0; index < digits.Length; index++)
            {
                digits[index] = 0;
            }
            // digits[0] is the rightmost digit, so the weighting starts at the end of number.
            for (short position = 0; position < number.Length; position++)
            {
                digits[position] = Convert.ToInt32(number.Substring(number.Length - position - 1, 1));
            }
            // Example without multipliers, number "123": digits 3, 2, 1 times weights 2, 3, 4 sum
            // to 16, the remainder is 5, and the check digit is 11 - 5 = 6.
            short weight = 2;
            int sum = 0;
            if (multipliers == "")
            {
                for (short position = 0; position < digits.Length; position++)
                {
                    sum = digits[position] * weight + sum;
                    weight = (short)(weight + 1);
                    weight = ((weight <= 7) ? weight : ((short)2));
                }
            }
            else
            {
                // Example with multipliers "21" and number "123": the multipliers are doubled to
                // "2121", the sum is 2*3 + 1*2 + 2*1 = 10, the remainder is 10, and the result is
                // 1.
                for (short position = 0; position < digits.Length; position++)
                {
                    sum = Convert.ToInt32(multipliers.Substring(position, 1)) * digits[position] + sum;
                }
            }
            // The remainder is found through floating point: fraction is sum/11 minus its whole
            // part, so fraction*11 equals the remainder up to rounding error. The 0.001 tolerance
            // and Convert.ToInt16's rounding absorb that error.
            double quotient = Convert.ToDouble(sum) / 11.0;
            double fraction = quotient - Convert.ToDouble(sum / 11);
            if (fraction < 0.001 && fraction > -0.001)
            {
                return "0";
            }
            fraction = 11.0 - fraction * 11.0;
            // A remainder of 1 would need the digit 10, so charX is returned instead; e.g. a
            // single digit 1 with multiplier "1" sums to 1.
            if (Convert.ToInt16(fraction) == 10)
            {
                return charX;
            }
            short checkDigit = Convert.ToInt16(fraction);
            return checkDigit.ToString();
        }

        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the cyclic weights 2 to 7 and "X" for the value 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Passes max 0, so nothing is clamped: the result is just the kept digits with an optional
        /// leading minus, and it can be empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        /// <summary>
        /// Keeps digits only, with no minus and no clamping.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative. The
        /// '-' counts only at position 0 of the trimmed input. When a max or negative min is
        /// given, the digits are parsed and clamped into [min, max].
        /// Unparsable or empty text becomes 0 before clamping.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            string character;
            long value;
            short position;
            string result;
            bool allowMinus;
            // A negative lower bound makes a minus sign acceptable even when allowNegative is
            // false.
            if (min < 0 || allowNegative)
            {
                allowMinus = true;
            }
            else
            {
                allowMinus = false;
            }
            @string = @string.Trim();
            result = "";
            // Example: "  -12a5 " trims to "-12a5" and keeps "-125" when a minus is allowed; a '-'
            // anywhere after position 0 is dropped.
            for (position = 0; position < @string.Length; position++)
            {
                character = @string.Substring(position, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowMinus && position == 0))
                {
                    result += character;
                }
            }
            // Parsing happens only when a range is in force; with max 0 and min 0 the digit text
            // is returned unparsed, however long it is.
            if (max > 0 || min < 0)
            {
                value = 0L;
                try
                {
                    value = Convert.ToInt64(result);
                }
                catch (Exception)
                {
                }
                // Values over max become max, e.g. "250" with max 100 gives "100". With max 0 and
                // a negative min, any positive value is clamped to 0.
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
        /// With allowNegative the range is symmetric, [-max, max]; otherwise it is [0, max]. max 0
        /// with allowNegative gives min 0, so nothing is clamped.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        /// <summary>
        /// max 0 means the filtered text is returned without parsing or clamping.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a minus at position 0 when allowNegative is set, and only the first ',' or
        /// '.' found; later separators are dropped, so "1.234,5" becomes "1.2345".
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            @string = @string.Trim();
            string character;
            string result = "";
            double value;
            short position;
            double min;
            string sample;
            bool hasSeparator = false;
            for (position = 0; position < @string.Length; position++)
            {
                character = @string.Substring(position, 1);
                if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9" || (character == "-" && allowNegative && position == 0))
                {
                    result += character;
                }
                else if ((character == "," || character == ".") && !hasSeparator)
                {
                    result += character;
                    hasSeparator = true;
                }
            }
            // Without a max, the filtered text is returned with whatever separator was typed.
            if (max != 0.0)
            {
                // The current culture's decimal separator is detected by formatting 12.34, and the
                // kept separator is swapped to match before parsing.
                double sampleValue = 12.34;
                sample = sampleValue.ToString();
                if (sample.Contains(","))
                {
                    result = result.Replace(".", ",");
                }
                else if (sample.Contains("."))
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
                // Example: "-7,5" with allowNegative and max 5 parses to -7.5 and is raised to -5;
                // without allowNegative, any negative value becomes 0.
                if (value > max)
                {
                    value = max;
                }
                if (allowNegative)
                {
                    min = 0.0 - max;
                    if (value < min)
                    {
                        value = min;
                    }
                }
                else if (value < 0.0)
                {
                    value = 0.0;
                }
                // The returned text is formatted in the current culture, so its separator can
                // differ from the one that was typed.
                result = value.ToString();
            }
            return result;
        }

        /// <summary>
        /// Inputs shorter than 12 characters must parse as Int64 and be greater than zero. Longer
        /// inputs are checked in 10-character chunks, and each chunk must parse as Int64; the
        /// positivity test applies only to the short branch.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short parts;
            if (@string.Length < 12)
            {
                try
                {
                    return Convert.ToInt64(@string) > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            // The chunk count is length/10 + 1, and the zero padding keeps every chunk's Substring
            // in range; e.g. 15 characters give 2 chunks, the second being the last 5 characters
            // followed by 5 zeros.
            parts = (short)(@string.Length / 10 + 1);
            @string += "000000000000000000000";
            for (short part = 0; part < parts; part++)
            {
                try
                {
                    Convert.ToInt64(@string.Substring(part * 10, 10));
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes all selected items, then selects the item that now sits where the first removed
        /// one was, or the last item if that index is past the end, and gives the list focus.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            int index;
            // Starting at the last index means the last item ends up selected when nothing was
            // selected.
            int firstRemoved = listView.Items.Count - 1;
            // Walking from the end keeps the indexes of items not yet visited valid after each
            // RemoveAt.
            for (index = listView.Items.Count - 1; index > -1; index--)
            {
                if (listView.Items[index].Selected)
                {
                    if (index < firstRemoved)
                    {
                        firstRemoved = index;
                    }

                    listView.Items.RemoveAt(index);
                }
            }
            if (listView.Items.Count < 1)
            {
                return;
            }
            // Example: with 5 items and items 1 and 3 selected, 3 remain and the one now at index
            // 1, formerly index 2, is selected.
            if (listView.Items.Count - 1 < firstRemoved)
            {
                listView.Items[listView.Items.Count - 1].Selected = true;
            }
            else
            {
                listView.Items[firstRemoved].Selected = true;
            }
            listView.Select();
        }

        /// <summary>
        /// Builds the text "platform major.minor.revision.build" plus a Windows name where the
        /// major/minor pair is recognised. Revision is read from the OS version as int. The other
        /// parts are cast to short, so values above 32767 wrap.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string result;
            short minor;
            short major;
            short build;
            int revision;
            Version version;
            PlatformID platform;
            OperatingSystem osVersion = Environment.OSVersion;
            platform = osVersion.Platform;
            if (platform == PlatformID.Win32NT)
            {
                result = "Win32NT";
            }
            else if (platform == PlatformID.Win32S)
            {
                result = "Win32S";
            }
            else if (platform == PlatformID.Win32Windows)
            {
                result = "Win32Windows";
            }
            else
            {
                // Any platform other than the three named ones is labelled WinCE.
                result = "WinCE";
            }
            version = osVersion.Version;
            if (version != null)
            {
                build = (short)version.Build;
                major = (short)version.Major;
                minor = (short)version.Minor;
                revision = version.Revision;
                result = result + " " + major.ToString() + "." + minor.ToString() + "." + revision.ToString() + "." + build.ToString();
                // A name is appended only for recognised major/minor pairs, and for some only with
                // a matching build; e.g. 5.1 with a build other than 2600 gets no name, while
                // every major 10 gets the same name.
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        result += " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        result += " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        result += " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        result += " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            result += " (Windows XP)";
                        }
                    }
                    else if (minor == 2 && build == 3790)
                    {
                        result += " (Windows XP 64-bit)";
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            result += " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        // The Windows 7 check compares the OS build.
                        if (build >= 7600)
                        {
                            result += " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        result += " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        result += " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    result += " (Windows 10)";
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first address in the local host's DNS entry that looks like a dotted quad,
        /// or an empty string if none does. A failure to get the host name is written to the error
        /// log and also gives an empty result.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string[] parts;
            short index;
            string address;
            string spaced;
            IPHostEntry hostEntry;
            string hostName = "";
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }
            hostEntry = Dns.GetHostEntry(hostName);

            for (index = 0; index < hostEntry.AddressList.Length; index = (short)(index + 1))
            {
                address = hostEntry.AddressList[index].ToString();
                // Meeting the loopback address ends the search with an empty result, even if later
                // addresses would qualify.
                if (address == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so that CountWords and GetWords can split out four parts.
                // Each part must be at most 3 characters and parse as a short under 1000; a parse
                // failure moves on to the next address.
                spaced = address.Replace(".", " ");
                if (CountWords(spaced) == 4)
                {
                    parts = GetWords(spaced);
                    if (parts[0].Length < 4 && parts[1].Length < 4 && parts[2].Length < 4 && parts[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(parts[0]) < 1000 && Convert.ToInt16(parts[1]) < 1000 && Convert.ToInt16(parts[2]) < 1000 && Convert.ToInt16(parts[3]) < 1000)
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
        /// Replaces apostrophes with an acute accent and curly braces with round brackets, then
        /// cuts the text to maxLength characters; null gives an empty string.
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

        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // discount is a percentage turned into a factor: 10 gives 0.9.
            discount = (100.0 - discount) / 100.0;
            double total;
            // With a day count below 1, billIntervall is treated as months of a 12-month price;
            // otherwise billIntervallDays is treated as days of a 366-day year. E.g. price 1200,
            // amount 2, discount 10 and 3 months give 540.00, while 30 days instead give 64800/366
            // = 177.049..., which rounds to 177.05.
            if (billIntervallDays < 1.0)
            {
                total = amount * billIntervall * price * discount / 12.0;
            }
            else
            {
                total = amount * billIntervallDays * price * discount / 366.0;
            }
            // Rounds to cents: Convert.ToInt64 rounds to the nearest whole number, with halves
            // going to even.
            return Convert.ToDouble(Convert.ToInt64(total * 100.0)) / 100.0;
        }

        /// <summary>
        /// Adds vat percent to price: 100 at 25 gives 125, unrounded.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100.0) * price / 100.0;
        }

        /// <summary>
        /// Reverses CalculatePriceInclVat: 125 at 25 gives 100, unrounded.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }

        /// <summary>
        /// Returns the VAT amount on price rounded to cents: 99.99 at 25 gives 24.9975, which
        /// becomes 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
        }

        /// <summary>
        /// Returns the line total after a percent discount, rounded to cents: 10 × 3 with discount
        /// 15 gives 25.50.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }

        /// <summary>
        /// Returns a new array with increase extra slots, the old items copied over and the new
        /// slots set to ""; the input array is not modified. A negative increase throws, because
        /// the new array is shorter than the copy loop expects.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            string[] array = new string[oldArray.Length + increase];
            for (int index = 0; index < oldArray.Length; index++)
            {
                array[index] = oldArray[index];
            }
            for (int index = oldArray.Length; index < array.Length; index++)
            {
                array[index] = "";
            }
            return array;
        }

        /// <summary>
        /// Grows the array in the same way, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int[] array = new int[oldArray.Length + increase];
            for (int index = 0; index < oldArray.Length; index++)
            {
                array[index] = oldArray[index];
            }
            for (int index = oldArray.Length; index < array.Length; index++)
            {
                array[index] = 0;
            }
            return array;
        }

        /// <summary>
        /// Grows the array in the same way, with new slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            short[] array = new short[oldArray.Length + increase];
            for (int index = 0; index < oldArray.Length; index++)
            {
                array[index] = oldArray[index];
            }
            for (int index = oldArray.Length; index < array.Length; index++)
            {
                array[index] = 0;
            }
            return array;
        }

        /// <summary>
        /// Grows the array in the same way, with new slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            long[] array = new long[oldArray.Length + increase];
            for (int index = 0; index < oldArray.Length; index++)
            {
                array[index] = oldArray[index];
            }
            for (int index = oldArray.Length; index < array.Length; index++)
            {
                array[index] = 0L;
            }
            return array;
        }

        /// <summary>
        /// Grows the array in the same way, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            bool[] array = new bool[oldArray.Length + increase];
            for (int index = 0; index < oldArray.Length; index++)
            {
                array[index] = oldArray[index];
            }
            for (int index = oldArray.Length; index < array.Length; index++)
            {
                array[index] = false;
            }
            return array;
        }

        /// <summary>
        /// Grows the array in the same way; each new slot gets DateTime.Now, read separately for
        /// every slot.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime[] array = new DateTime[oldArray.Length + increase];
            for (int index = 0; index < oldArray.Length; index++)
            {
                array[index] = oldArray[index];
            }
            for (int index = oldArray.Length; index < array.Length; index++)
            {
                array[index] = DateTime.Now;
            }
            return array;
        }

        /// <summary>
        /// Grows the array in the same way, with new slots set to 0.0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            double[] array = new double[oldArray.Length + increase];
            for (int index = 0; index < oldArray.Length; index++)
            {
                array[index] = oldArray[index];
            }
            for (int index = oldArray.Length; index < array.Length; index++)
            {
                array[index] = 0.0;
            }
            return array;
        }

        /// <summary>
        /// Without cancellation, the end is pushed 100 periods of length months past
        /// agreementStart. With cancellation, the end is the first whole number of periods after
        /// agreementStart that is not earlier than cancelDate plus cancelTime months, counting up
        /// to 1000 periods. E.g. length 12 with the notice ending 20 months after start gives 24
        /// months.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }
            short counter;
            DateTime endDate = agreementStart.AddMonths(length);
            DateTime cancelEnd = cancelDate.AddMonths(cancelTime);
            counter = 0;
            // The loop runs all 999 rounds; for a positive length, endDate only grows, so once it
            // reaches cancelEnd it stays. A length of 0 leaves the end at agreementStart.
            do
            {
                if (cancelEnd > endDate)
                {
                    endDate = agreementStart.AddMonths(length * (counter + 2));
                }
                counter = (short)(counter + 1);
            }
            while (counter < 999);
            return endDate;
        }

        /// <summary>
        /// Shows a permission message in the language from selectedLanguage, falling back to the
        /// last text for other codes, with strStandard_Message as the caption.
        /// </summary>
        private void NoUserAccessMessage()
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

        private string GetStringFromInternetAddress(string address)
        {
            short wordIndex;
            string text;
            string[] words;
            short position;
            string original = address;
            // Text without a dot is returned as given.
            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
            // Everything from the first '@' on is cut, so only the part before it is examined.
            for (position = 0; position < address.Length; position++)
            {
                if (address.Substring(position, 1) == "@")
                {
                    address = address.Substring(0, position);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return original;
            }
            words = GetWords(address, " ");
            text = "";
            for (wordIndex = 0; wordIndex < words.Length; wordIndex++)
            {
                if (words[wordIndex].Length > 4 && !words[wordIndex].Contains(":") && !words[wordIndex].Contains("/") && !words[wordIndex].Contains(","))
                {
                    if (text != "")
                    {
                        text += " ";
                    }
                    text += words[wordIndex];
                }
            }
            if (text == "")
            {
                return original;
            }
            return text;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory, trying up to maxSaveAttempts times,
        /// and returns true on the first success.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            BinaryWriter binaryWriter;
            int attempt = 0;
            while (attempt < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    binaryWriter = new BinaryWriter(fileStream);
                    // Each entry is three length-prefixed strings in this order: the time as
                    // current-culture text, the internal message and the exception message; a
                    // reader must follow the same order.
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // On failure, the stream is closed, ignoring any error from Close, then the
                    // thread sleeps for timeBetweenSaveLoad before the next attempt.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attempt++;
            }
            // After every attempt has failed, false is returned; with maxSaveAttempts of zero or
            // less, nothing is written.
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
        /// Shows the wait cursor over this form; ProcessStop restores the default cursor.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string separator = "";
            double roundOff;
            // The culture's decimal separator is found by formatting 1.2.
            string sample = Convert.ToString(1.2);
            if (sample.Contains(","))
            {
                separator = ",";
            }
            if (sample.Contains("."))
            {
                separator = ".";
            }
            // Each value passes through ConvertToPrice for currency, then both ',' and '.' are
            // replaced by the culture separator before parsing.
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", separator).Replace(".", separator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", separator).Replace(".", separator));
            // The round-off is the formatted price including VAT minus the formatted VAT and the
            // formatted price excluding VAT; e.g. 100.00 - 19.99 - 80.00 = 0.01.
            roundOff = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
            // A nonzero result is moved 0.00001 further from zero, so 0.01 becomes 0.01001; zero
            // stays zero.
            if (roundOff > 0.0)
            {
                roundOff += 1E-05;
            }
            else if (roundOff < 0.0)
            {
                roundOff -= 1E-05;
            }
            return roundOff;
        }

        /// <summary>
        /// Checks that every byte of the text's ASCII encoding falls in one of the accepted groups
        /// below. The first byte that fits none returns false, and empty text returns true. Byte 64
        /// is accepted only when email is true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            byte character;
            byte[] bytes = Encoding.ASCII.GetBytes(@string);
            for (int index = 0; index < bytes.Length; index++)
            {
                character = bytes[index];
                if (character == 46 || (character > 64 && character < 91) || (character > 96 && character < 123) || (character > 47 && character < 58) || character == 33 || (character > 34 && character < 40))
                {
                    continue;
                }
                if (character == 42 || character == 43 || character == 45 || character == 47 || character == 61 || character == 63)
                {
                    continue;
                }
                if (character == 64)
                {
                    if (email)
                    {
                        continue;
                    }
                    return false;
                }
                if ((character > 93 && character < 97) || (character > 122 && character < 127))
                {
                    continue;
                }
                if (character == 140 || character == 142 || character == 156 || character == 158 || character == 159 || character >= 192)
                {
                    continue;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks with email set to true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Picks the step from the current value: under 20 gives 1, under 200 gives 10, and so on
        /// up to 10000 below 200000; e.g. 150 steps by 10. At 200000 or more, the previous
        /// Increment is kept.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            if (numericUpDown.Value < 20)
            {
                numericUpDown.Increment = 1;
                return;
            }
            if (numericUpDown.Value < 200)
            {
                numericUpDown.Increment = 10;
                return;
            }
            if (numericUpDown.Value < 2000)
            {
                numericUpDown.Increment = 100;
                return;
            }
            if (numericUpDown.Value < 20000)
            {
                numericUpDown.Increment = 1000;
                return;
            }
            if (numericUpDown.Value < 200000)
            {
                numericUpDown.Increment = 10000;
            }
        }

        /// <summary>
        /// Marks the label as changed by setting its text colour to colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Marks the picker as changed by setting its calendar title and calendar text colours to
        /// colorChangedText.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading '0' characters: "00120" gives "120", and "000" gives
        /// an empty string. The removed counter stops at the trimmed length, which the shrinking
        /// string already bounds.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int removed;
            int length = @string.Length;
            removed = 0;
            if (0 < length)
            {
                while (@string.Length > 0 && @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                    removed++;
                    if (removed >= length)
                    {
                        break;
                    }
                }
            }
            return @string;
        }
    }
}
