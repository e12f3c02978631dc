/*
 * Helpers for a Windows Forms form that keep a window on the desktop and scale its minimum size,
 * compute mod-11 check digits, filter typed text into integer or decimal strings with optional
 * clamping, and work out agreement, VAT and service prices rounded to cents. They also grow
 * arrays, read OS and IPv4 details, append retried entries to a binary error log, and adjust list,
 * picker and spinner controls. The methods read form fields such as selectedLanguage,
 * autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and colorChangedText. They
 * call OnlyKeepNumbersInString, GetWords, CountWords, ConvertToPrice and GetMessageTitle. Most
 * overloads only fill in defaults and forward to the fullest version.
 */
namespace Ekonomi
{
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
    public partial class LogTransaction : Form
    {
        /// <summary>
        /// Models the desktop as one strip: the width is the sum of every screen's working-area
        /// width, and the height is the primary screen's working-area height, or 700 when no screen
        /// is primary. The form is fixed in a set order: it may be moved, then pulled back on
        /// screen, then resized, and finally its MinimumSize is scaled. If the user answers No to
        /// the restore prompt, the method returns at once and skips every later step, including the
        /// scaling.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool @true = true;
            int x = 0; // total width of screens
            string strMessage;
            var minHeight = 700;
            foreach (Screen scr in Screen.AllScreens)
            {
                if (scr.Primary == @true)
                {
                    minHeight = Convert.ToInt32(scr.WorkingArea.Height);
                }

                x = scr.WorkingArea.Width + x;
            }
            // The 3-pixel margin counts a form as outside only when fewer than 3 pixels of it
            // could still be on the desktop.
            if (form.Location.X + 3 > x || form.Location.Y + 3 > minHeight)
            {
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
                // Only a Yes answer moves the form to the top-left corner. The language branches
                // above pick the prompt text, and any unlisted language code falls through to the
                // last branch.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }

            // the form does not fit into the desktop's workspace
            if (form.Width + form.Location.X > x)
            {
                int left;
                // Shifts the form left so its right edge fits, but never left of x = 3. Example: x
                // = 1920, width 800, X = 1500 gives 2300 > 1920, so left = max(1120, 3) = 1120.
                left = Math.Max(x - form.Width, 3);
                form.Location = new Point(left, form.Location.Y);
            }
            if (form.Height + form.Location.Y > minHeight)
            {
                int y;
                // Same rule for the bottom edge. If the form is taller than the work area, the
                // result is clamped at 3 and the height check further down shrinks the form.
                y = Math.Max(minHeight - form.Height, 3);
                form.Location = new Point(form.Location.X, y);
            }

            // the form is located outside the desktop's workspace
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // the form size does not fit in the desktop's workspace
            if (form.Width > x)
            {
                // Subtracting 6 leaves the 3-pixel margin on both sides. MinimumSize.Width still
                // wins when it is larger, so the form can stay wider than the desktop.
                var minWidth = x - 6;
                if (minWidth < form.MinimumSize.Width)
                    minWidth = Convert.ToInt32(form.MinimumSize.Width);
                // The width cannot be less than the minimum value for the form
                form.Size = new Size(new Point(minWidth, form.Height));
            }
            if (form.Height > minHeight)
            {
                var minHeight2 = minHeight - 6;

                // The height cannot be less than the minimum value for the form
                if (minHeight2 < form.MinimumSize.Height)
                    minHeight2 = Convert.ToInt32(form.MinimumSize.Height);
                form.Size = new Size(new Point(form.Width, minHeight2));
            }
            // Runs only when the form was auto-scaled up. A form whose minimum equals its maximum
            // in both dimensions is fixed-size and is left alone.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                {
                    return;
                }
                double rY;
                double rX;
                // Only a fraction of the scale excess is applied. Example: autoScaleRatioX = 1.5
                // and ratioX = 0.25 give rX = 0.5 * 0.25 + 1 = 1.125, so a minimum width of 400
                // becomes 450.
                rX = (autoScaleRatioX - 1d) * ratioX + 1d;
                rY = (autoScaleRatioY - 1d) * ratioY + 1d;
                int minWidth = form.MinimumSize.Width;
                int minHeight2 = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * rX);
                    if (minWidth > form.MaximumSize.Width)
                    {
                        // A MaximumSize dimension of 0 means no maximum in Windows Forms, so the
                        // cap is applied only when it is positive.
                        if (form.MaximumSize.Width > 0)
                        {
                            minWidth = form.MaximumSize.Width;
                        }
                    }
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    minHeight2 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * rY);
                    if (minHeight2 > form.MaximumSize.Height)
                    {
                        if (form.MaximumSize.Height > 0)
                        {
                            minHeight2 = form.MaximumSize.Height;
                        }
                    }
                }
                form.MinimumSize = new Size(minWidth, minHeight2);
            }
        }

        /// <summary>
        /// Default weighting: a quarter of the horizontal scale excess and half of the vertical one
        /// is applied to MinimumSize.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Works on digits only. ints[0] holds the rightmost digit, so weights are applied from the
        /// right. With no multipliers, the weights cycle 2,3,4,5,6,7,2,… and the check digit is 11
        /// minus (sum mod 11). A remainder of 0 gives "0", and a remainder of 1 gives 10, which is
        /// returned as charX. Example: "123" gives 3*2 + 2*3 + 1*4 = 16, and 16 mod 11 = 5, so the
        /// result is "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            int sum;

            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                // An input without digits yields an empty check digit instead of "0".
                return "";
            }

            if (multipliers.Length > 0)
            {
                // Doubles the weight string until it covers every digit. The first weight
                // character pairs with the rightmost digit.
                while (multipliers.Length < number.Length)
                    multipliers += multipliers;
            }

            var ints = new int[number.Length];
            int loopTo1 = ints.Length - 1;
            for (int i = 0; i <= loopTo1; i++)
                ints[i] = 0;

            // Convert number to array of integers:
            short index;
            int loopTo2 = (short)(number.Length - 1);
            for (index = 0; index <= loopTo2; index++)
                ints[index] = Convert.ToInt32(number.Substring(number.Length - index - 1, 1));

            // Calculate MOD11
            short multiplier = 2;
            sum = 0;
            int loopTo3 = (short)(ints.Length - 1);
            for (index = 0; index <= loopTo3; index++)
            {
                if (multipliers == "")
                {
                    sum = ints[index] * multiplier + sum;
                    multiplier = (short)(multiplier + 1);
                    if (multiplier > 7)
                    {
                        multiplier = 2;
                    }
                }
                else
                {
                    sum = Convert.ToInt32(multipliers.Substring(index, 1)) * ints[index] + sum;
                }
            }

            double REST;
            REST = Convert.ToDouble(sum) / 11d;
            // KTRL is the fractional part of sum / 11, which equals (sum mod 11) / 11. The ±0.001
            // window and the later Convert.ToInt16 rounding absorb floating-point error.
            double KTRL = REST - Convert.ToDouble(sum / 11);

            if (KTRL < 0.001 && KTRL > -0.001)
            {
                return "0";
            }

            KTRL = 11 - KTRL * 11;
            if (Convert.ToInt16(KTRL) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(KTRL).ToString();
        }

        /// <summary>
        /// Uses "X" as the symbol for a computed value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the cycling 2–7 weights and "X" for 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative. A
        /// '-' is accepted only as the very first character after trimming. The result is clamped
        /// only when max &gt; 0 or min &lt; 0; otherwise the bare digits come back, possibly
        /// empty, and leading zeros are kept.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool @true = true;
            bool allowZeroAsFirstCharacter;
            if (min < 0L || allowNegative)
            {
                allowZeroAsFirstCharacter = true;
            }
            else
            {
                allowZeroAsFirstCharacter = false;
            }
            @string = @string.Trim();
            string text;
            string returnString;
            returnString = "";
            int num;
            int loopTo = @string.Length - 1;
            for (num = 0; num <= loopTo; num++)
            {
                text = @string.Substring(num, 1);
                // Every other character is dropped, not rejected, so "12.5" becomes "125" and "1
                // 000" becomes "1000". Despite its name, allowZeroAsFirstCharacter only controls
                // whether a leading '-' is kept.
                if (text == "0" || text == "1" || text == "2" || text == "3" || text == "4" || text == "5" || text == "6" || text == "7" || text == "8" || text == "9" || text == "-" && allowZeroAsFirstCharacter == @true && num == 0)
                {
                    returnString = returnString + text;
                }
            }
            if (max > 0 || min < 0)
            {
                long number = 0L;
                // An empty string, a lone "-" or a value beyond the Int64 range fails to parse and
                // leaves number at 0, which is then clamped. Example: max 100 and input "250"
                // return "100".
                try
                {
                    number = Convert.ToInt64(returnString);
                }
                catch (Exception)
                {
                }
                if (number > max)
                {
                    number = max;
                }
                else if (number < min)
                {
                    number = min;
                }
                returnString = number.ToString();
            }
            return returnString;
        }

        /// <summary>
        /// With max 0, the 3-argument overload passes min = -0 = 0, so no clamping happens. A
        /// leading '-' is still kept when allowNegative is true.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        /// <summary>
        /// Digits only, with no sign and no clamping.
        /// </summary>
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// allowNegative gives the symmetric range [-max, max]. Otherwise the range is [0, max],
        /// and it is applied only when max &gt; 0.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool @true = true;
            if (allowNegative == @true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0L);
        }

        /// <summary>
        /// Keeps digits, a '-' only at the first trimmed position, and only the first ',' or '.'.
        /// Later separators are dropped, so "1.234,5" becomes "1.2345". With max = 0, that filtered
        /// text is returned with its separator exactly as typed. Otherwise it is parsed and clamped
        /// to [-max, max], or to [0, max] when negatives are not allowed.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool @true = true;
            @string = @string.Trim();
            string text;
            string returnString;
            returnString = "";
            bool decimalPointLoaded;
            decimalPointLoaded = false;
            short i;
            int loopTo = @string.Length - 1;
            for (i = 0; i <= loopTo; i++)
            {
                text = @string.Substring(i, 1);
                if (text == "0" || text == "1" || text == "2" || text == "3" || text == "4" || text == "5" || text == "6" || text == "7" || text == "8" || text == "9" || (text == "-" && allowNegative == @true && i == 0))
                {
                    returnString = returnString + text;
                }
                else if ((text == "," || text == ".") && !decimalPointLoaded)
                {
                    returnString = returnString + text;
                    decimalPointLoaded = true;
                }
            }
            if (max != 0)
            {
                double number;
                double msg = 12.34d;
                // msg.ToString might return ',' or '.'
                string separator = msg.ToString();
                if (separator.Contains(","))
                {
                    returnString = returnString.Replace(".", ",");
                }
                else if (separator.Contains("."))
                {
                    returnString = returnString.Replace(",", ".");
                }
                number = 0d;
                // An empty or unparsable string becomes 0 before clamping, so that case returns
                // "0".
                try
                {
                    number = Convert.ToDouble(returnString);
                }
                catch (Exception)
                {
                }

                // None of the values are more than max
                if (number > max)
                {
                    number = max;
                }
                if (allowNegative == @true)
                {
                    double min = -max;

                    // None of the values are less than min
                    if (number < min)
                    {
                        number = min;
                    }
                }
                else if (!allowNegative)
                {
                    if (number < 0d)
                    {
                        number = 0d;
                    }
                }
                // Formats in the current culture, so the returned separator is the local one.
                returnString = "" + number;
            }
            return returnString;
        }

        /// <summary>
        /// max 0 skips parsing and clamping and returns only the filtered text.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0d);
        }

        /// <summary>
        /// Positive values only, with no clamping.
        /// </summary>
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Strings shorter than 12 characters must parse as an Int64 greater than 0, so "", "0" and
        /// "-5" give false. Longer strings would overflow Int64, so they are checked in
        /// 10-character chunks that each only have to parse; no positivity check is applied to
        /// them.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            short intString;
            byte letThrough;
            if (@string.Length >= 12)
            {
                short slots;
                string hundredChar;
                slots = (short)(@string.Length / 10 + 1);
                // The zero padding keeps the last Substring in range. Example: length 25 gives
                // slots = 3, which reads up to index 29 of the padded 46-character string.
                @string = @string + "000000000000000000000";
                for (intString = 0; intString < slots; intString++)
                {
                    hundredChar = @string.Substring(intString * 10, 10);
                    try
                    {
                        Convert.ToInt64(hundredChar); // it's not an integer if an error is generated
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return true;
            }

            try
            {
                if (Convert.ToInt64(@string) > 0L)
                {
                    letThrough = 1;
                }
                else
                {
                    letThrough = 0;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return letThrough == 1;
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift items not yet visited. lowestIndex ends
        /// as the smallest removed index. Afterwards the item that moved into that position is
        /// selected, or the last item when that index is now past the end. Example: with 5 items
        /// and items 1 and 2 selected, the former item 3 ends up selected at index 1. When nothing
        /// was selected, the last item is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool @true = true;
            int i;
            int lowestIndex = listView.Items.Count - 1;
            for (i = listView.Items.Count - 1; i >= 0; i += -1)
            {
                if (listView.Items[i].Selected == @true)
                {
                    if (i < lowestIndex)
                    {
                        lowestIndex = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }

            // if anything is left then select an item and go to it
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
                // Gives the ListView focus so the new selection is visible to the user.
                listView.Select();
            }
        }

        /// <summary>
        /// Builds "&lt;platform&gt; major.minor.revision.build", with revision printed before
        /// build. A known name is appended only for the exact major/minor/build combinations
        /// tested. Any platform other than the three Win32 values is labelled "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string os;
            short os_minor;
            short os_major;
            short build;
            int revision;
            PlatformID osPlatform;
            OperatingSystem osInfo;
            Version osVersion;
            osInfo = Environment.OSVersion;
            osPlatform = osInfo.Platform;
            if (osPlatform == PlatformID.Win32NT)
            {
                os = "Win32NT";
            }
            else if (osPlatform == PlatformID.Win32S)
            {
                os = "Win32S";
            }
            else if (osPlatform == PlatformID.Win32Windows)
            {
                os = "Win32Windows";
            }
            else
            {
                os = "WinCE";
            }
            osVersion = osInfo.Version;
            if (!(osVersion == null))
            {
                // Version.Build and Revision are -1 when undefined, and that value is printed
                // as-is.
                build = (short)osVersion.Build;
                os_major = (short)osVersion.Major;
                os_minor = (short)osVersion.Minor;
                revision = osVersion.Revision;
                os = os + " " + os_major + "." + os_minor + "." + revision + "." + build;
                if (os_major == 4)
                {
                    if (os_minor == 1)
                    {
                        os = os + " (WinNT)";
                    }
                    else if (os_minor == 10)
                    {
                        os = os + " (Windows 98)";
                    }
                    else if (os_minor == 90)
                    {
                        os = os + " (Windows Me)";
                    }
                }
                else if (os_major == 5)
                {
                    if (os_minor == 0)
                    {
                        os = os + " (Windows 2000)";
                    }
                    else if (os_minor == 1)
                    {
                        if (build == 2600)
                        {
                            os = os + " (Windows XP)";
                        }
                    }
                    else if (os_minor == 2 & build == 3790)
                    {
                        os = os + " (Windows XP 64-bit)";
                    }
                }
                else if (os_major == 6)
                {
                    if (os_minor == 0)
                    {
                        if (build == 6000)
                        {
                            os = os + " (Vista / Win2008Server)";
                        }
                    }
                    else if (os_minor == 1)
                    {
                        if (build >= 7600)
                        {
                            os = os + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (os_minor == 2)
                    {
                        os = os + " (Windows 8 / Win2012Server)";
                    }
                    else if (os_minor == 3)
                    {
                        os = os + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (os_major == 10)
                {
                    os = os + " (Windows 10)";
                }
            }
            return os;
        }

        /// <summary>
        /// Returns the first host address that looks like dotted IPv4: four space-separated parts
        /// after dots become spaces, each at most 3 characters and parsable as Int16. A failure of
        /// GetHostName is logged through SaveErrorLogEntry and yields "".
        /// </summary>
        private string GetInformationIpAddress()
        {
            string host;
            string[] ipNumbers;
            short index;
            string host2;
            IPHostEntry ipEntry;
            host = "";
            try
            {
                host = Dns.GetHostName();
            }
            catch (Exception exc)
            {
                var msgDate = DateTime.Now;
                SaveErrorLogEntry(msgDate, "Exception on System::Net::Dns::GetHostName()", exc.Message);
                return "";
            }
            ipEntry = Dns.GetHostEntry(host);
            int loopTo = ipEntry.AddressList.Length - 1;
            for (index = 0; index <= loopTo; index++)
            {
                host = ipEntry.AddressList[index].ToString();
                // if host returns 127.0.0.1, return nothing
                if (host == "127.0.0.1")
                {
                    // Meeting the loopback address ends the whole search with "", even if later
                    // addresses would match.
                    return "";
                }
                host2 = host.Replace(".", " ");
                if (CountWords(host2) == 4)
                {
                    ipNumbers = GetWords(host2);
                    if (ipNumbers[0].Length < 4 && ipNumbers[1].Length < 4 && ipNumbers[2].Length < 4 && ipNumbers[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(ipNumbers[0]) < 1000 && Convert.ToInt16(ipNumbers[1]) < 1000 && Convert.ToInt16(ipNumbers[2]) < 1000 && Convert.ToInt16(ipNumbers[3]) < 1000)
                            {
                                return host;
                            }
                        }
                        catch (Exception)
                        {
                            // Do nothing if it is not an Ip-address
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Null becomes "". The apostrophe is replaced by an acute accent and braces by
        /// parentheses, then the text is cut to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text is null)
            {
                return "";
            }
            text = text.Replace("'", "´"); // " ' " has a special meaning in sql
            text = text.Replace("'", "´"); // " ' " has a special meaning in sql
            text = text.Replace("{", "("); // " {" has a special meaning in sql
            text = text.Replace("}", ")"); // " }" has a special meaning in sql
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }
            return text;
        }

        /// <summary>
        /// The huge limit means text is in practice never truncated.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Turns the discount percentage into a factor, so 20 gives 0.8. When billIntervallDays
        /// &lt; 1, price is treated as yearly and billIntervall as months (divide by 12). Otherwise
        /// it is per 366 days. The result is rounded to cents by Convert.ToInt64, which rounds
        /// halves to even. Example: price 1200, amount 2, discount 20 and 30 days give 57600 / 366
        /// = 157.377…, which rounds to 157.38.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double agreementPrice;
            discount = (100d - discount) / 100d;
            if (billIntervallDays < 1d)
            {
                agreementPrice = amount * billIntervall * price * discount / 12d;
            }
            else
            {
                agreementPrice = amount * billIntervallDays * price * discount / 366d;
            }
            return Convert.ToDouble(Convert.ToInt64(agreementPrice * 100d)) / 100d;
        }

        /// <summary>
        /// vat is a percentage, so 25 turns 100 into 125. No rounding is applied.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100d) * price / 100d;
        }

        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at 25 % gives 100. No rounding is applied.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100d / (vat + 100d) * priceIncl;
        }

        /// <summary>
        /// Rounded to cents: price 99.99 at 25 % gives 24.9975, which becomes 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100d * 100d)) / 100d;
        }

        /// <summary>
        /// price × amount × discount factor, rounded to cents. Example: 10 × 3 at 10 % gives 27.00.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100d - discount) / 100d) * 100d)) / 100d;
        }

        /// <summary>
        /// Returns a new array. Existing items are copied, and the new slots hold "" rather than
        /// null. increase must be ≥ 0, because the copy loop writes all old items into the new
        /// array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i;
            var newArray = new string[oldArray.Length + increase];
            int loopTo = oldArray.Length - 1;
            for (i = 0; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            int loopTo1 = newArray.Length - 1;
            for (i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = "";
            return newArray;
        }

        /// <summary>
        /// Same copy-and-extend rule, with the new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            var newArray = new int[oldArray.Length + increase];
            int loopTo = oldArray.Length - 1;
            for (int i = 0; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            int loopTo1 = newArray.Length - 1;
            for (int i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = 0;
            return newArray;
        }

        /// <summary>
        /// Same copy-and-extend rule for Int16, with the new slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int i;
            var newArray = new short[oldArray.Length + increase];
            int loopTo = oldArray.Length - 1;
            for (i = 0; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            int loopTo1 = newArray.Length - 1;
            for (i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = 0;
            return newArray;
        }

        /// <summary>
        /// Same copy-and-extend rule for Int64, with the new slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            long[] returnArray;
            int i;
            returnArray = new long[oldArray.Length + increase];
            int loopTo = oldArray.Length - 1;
            for (i = 0; i <= loopTo; i++)
                returnArray[i] = oldArray[i];
            int loopTo1 = returnArray.Length - 1;
            for (i = oldArray.Length; i <= loopTo1; i++)
                returnArray[i] = 0L;
            return returnArray;
        }

        /// <summary>
        /// Same copy-and-extend rule, with the new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i;
            var newArray = new bool[oldArray.Length + increase];
            int loopTo = oldArray.Length - 1;
            for (i = 0; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            int loopTo1 = newArray.Length - 1;
            for (i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = false;
            return newArray;
        }

        /// <summary>
        /// New slots get DateTime.Now, read once per slot.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i;
            var newArray = new DateTime[oldArray.Length + increase];
            int loopTo = oldArray.Length - 1;
            for (i = 0; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            int loopTo1 = newArray.Length - 1;
            for (i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = DateTime.Now;
            return newArray;
        }

        /// <summary>
        /// Same copy-and-extend rule, with the new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i;
            var newArray = new double[oldArray.Length + increase];
            int loopTo = oldArray.Length - 1;
            for (i = 0; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            int loopTo1 = newArray.Length - 1;
            for (i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = 0d;
            return newArray;
        }

        /// <summary>
        /// An agreement that is not canceled ends length × 100 months after start, which acts as
        /// open-ended. A canceled one ends on the first whole multiple of length months from start
        /// that is not before cancelDate + cancelTime, up to 1000 periods. Example: length 12, a
        /// cancel 20 months after start and cancelTime 3 give a last order at start+23 months, so
        /// the end date moves from start+12 to start+24. The loop always runs 999 times, and with
        /// length 0 the end stays at start.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            short i;
            DateTime endDate;
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }

            // Canceled
            endDate = agreementStart.AddMonths(length);
            DateTime lastOrderDate;
            lastOrderDate = cancelDate.AddMonths(cancelTime);
            for (i = 0; i <= 998; i++)
            {
                if (lastOrderDate > endDate)
                {
                    endDate = agreementStart.AddMonths(length * (i + 2));
                }
            }
            return endDate;
        }

        /// <summary>
        /// Shows the no-permission text in selectedLanguage with the strStandard_Message caption.
        /// An unlisted language uses the last branch.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string msg;
            if (selectedLanguage == "en")
            {
                msg = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                msg = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                msg = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                msg = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                msg = "Användaren saknar behörighet.";
            }
            MessageBox.Show(msg, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private string GetStringFromInternetAddress(string address)
        {
            // Get the real-world name from a domain-name.
            // The links is returned without the prefix www, ://, @
            short i;
            string stringFromInternetAddress;
            string[] words;
            string savedAddress;
            savedAddress = address;
            if (!address.Contains("."))
                return address;
            address = address.Replace(".", " ");
            int loopTo = address.Length - 1;
            for (i = 0; i <= loopTo; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return savedAddress;
            }

            words = GetWords(address, " ");
            stringFromInternetAddress = "";
            int loopTo1 = words.Length - 1;
            for (i = 0; i <= loopTo1; i++)
            {
                if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
                {
                    if (!string.IsNullOrEmpty(stringFromInternetAddress))
                    {
                        stringFromInternetAddress += " ";
                    }
                    stringFromInternetAddress += words[i];
                }
            }
            if (string.IsNullOrEmpty(stringFromInternetAddress))
            {
                return savedAddress;
            }
            return stringFromInternetAddress;
        }

        /// <summary>
        /// Appends three length-prefixed strings (the date in current-culture text, internalError
        /// and exceptionError) to binDirectory + "ErrorLog.bin", so binDirectory must end with a
        /// path separator. It tries up to maxSaveAttempts times and sleeps timeBetweenSaveLoad
        /// milliseconds after each failure. It returns true on the first success and false
        /// otherwise, including when maxSaveAttempts ≤ 0.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = default;
            int attempt;

            BinaryWriter fsWrite;
            attempt = 0;
            while (attempt < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    fsWrite = new BinaryWriter(fileStream);
                    fsWrite.Write(Convert.ToString(dateTime));
                    fsWrite.Write(internalError);
                    fsWrite.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // fileStream may still be null if opening the file failed, so this Close
                        // can throw, and that exception is ignored.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                        // Do nothing
                    }

                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                attempt += 1;
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
                // Do nothing
            }
            return false;
        }

        /// <summary>
        /// Shows the wait cursor on this form. ProcessStop restores it.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = Cursors.WaitCursor;
        }

        /// <summary>
        /// Restores the cursor that ProcessStart replaced.
        /// </summary>
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The round-off is the rounded price incl. VAT minus the rounded VAT minus the rounded
        /// price excl. VAT, each first rounded through ConvertToPrice. Example: 125.00 − 25.00 −
        /// 99.99 = 0.01, which is nudged away from zero to 0.01001.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool @true = true;
            string separator = "";
            double roundOffValue;
            // The current culture's decimal separator is found by formatting 1.2.
            string msg = Convert.ToString(1.2d);
            if (msg.Contains(",") == @true)
            {
                separator = ",";
            }
            if (msg.Contains(".") == @true)
            {
                separator = ".";
            }

            // Round off dblPriceExcl to avoid errors inside this subroutine. E.g. 0.005 will be numeric 0.005000001 which will cause errors.
            // Use the standard ToString command which utilizes 2 decimals too.
            // Delimiters differ between different countries. We remove both just in case, and then add the proper one
            dblVat = Convert.ToDouble(ConvertToPrice(currency, (dblVat).ToString(), false, false).Replace(",", separator).Replace(".", separator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, (dblPriceExcl).ToString(), false, false).Replace(",", separator).Replace(".", separator));
            roundOffValue = Convert.ToDouble(ConvertToPrice(currency, (dblPriceIncl).ToString(), true, false).Replace(",", separator).Replace(".", separator)) - dblVat - dblPriceExcl;
            if (roundOffValue > 0d)
            {
                roundOffValue += 0.00001d; // Add .00001 due to round down during calculation
            }
            else if (roundOffValue < 0d)
            {
                roundOffValue -= 0.00001d; // Subtract .00001 due to round down during calculation
            }
            return roundOffValue;
        }

        /// <summary>
        /// Checks each byte of the ASCII-encoded string. The range test and the case list pass
        /// directly. Byte 64 passes only when email is true. Any other byte must fall in one of the
        /// default ranges, or the method returns false. An empty string returns true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool @true = true;
            byte[] ascii = Encoding.ASCII.GetBytes(@string);
            int i;
            int lastIndex;
            byte asciiNumber;
            lastIndex = ascii.Length - 1;
            for (i = 0; i <= lastIndex; i++)
            {
                asciiNumber = ascii[i];
                if (asciiNumber == 46 || (asciiNumber > 64 && asciiNumber < 91) || (asciiNumber > 96 && asciiNumber < 123) || (asciiNumber > 47 && asciiNumber < 58))
                {
                    continue;
                }
                switch (asciiNumber)
                {
                    case 33:
                    case 42:
                    case 43:
                    case 45:
                    case 47:
                    case 61:
                    case 63:
                    case 140:
                    case 142:
                    case 156:
                    case 158:
                    case 159:
                        break;

                    case 64:
                        {
                            if (email != @true)
                            {
                                return false;
                            }

                            break;
                        }

                    default:
                        {
                            if (!((asciiNumber > 34 && asciiNumber < 40) || (asciiNumber > 93 && asciiNumber < 97) || (asciiNumber > 122 && asciiNumber < 127) || asciiNumber >= 192))
                            {
                                return false;
                            }

                            break;
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// Defaults to allowing the email-only byte.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Picks the arrow step from the current value: 1 below 20, 10 below 200, 100 below 2000,
        /// 1000 below 20000 and 10000 below 200000. At 200000 or more the Increment is left as it
        /// was. Example: a value of 350 gets a step of 100. Call it again after the value changes
        /// so the step follows the size.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            decimal twoDigits, threeDigits, fourDigits, fiveDigits;
            int highestValueBeforeIncrease, higherValueBeforeIncrease, moderateValueBeforeIncrease;
            int lowerValueBeforeIncrease, lowestValueBeforeIncrease;

            // Values before the increment value increases by one order of magnitude
            highestValueBeforeIncrease = 200000;
            higherValueBeforeIncrease = 20000;
            moderateValueBeforeIncrease = 2000;
            lowerValueBeforeIncrease = 200;
            lowestValueBeforeIncrease = 20;

            // Set increments
            fiveDigits = 10000m;
            fourDigits = 1000m;
            threeDigits = 100m;
            twoDigits = 10m;
            if (numericUpDown.Value < lowestValueBeforeIncrease)
            {
                numericUpDown.Increment = 1;
            }
            else if (numericUpDown.Value < lowerValueBeforeIncrease)
            {
                numericUpDown.Increment = twoDigits;
            }
            else if (numericUpDown.Value < moderateValueBeforeIncrease)
            {
                numericUpDown.Increment = threeDigits;
            }
            else if (numericUpDown.Value < higherValueBeforeIncrease)
            {
                numericUpDown.Increment = fourDigits;
            }
            else if (numericUpDown.Value < highestValueBeforeIncrease)
            {
                numericUpDown.Increment = fiveDigits;
            }
        }

        /// <summary>
        /// Marks a label as edited by giving it colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Marks the picker's calendar title and days as edited with colorChangedText.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims, then strips every leading '0'. "00120" gives "120", "0.5" gives ".5" and "000"
        /// gives "". One character goes per pass, so Length + 1 passes are always enough.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            int i;
            string returnString;
            int maxLoopIterations;
            returnString = @string.Trim();
            maxLoopIterations = returnString.Length;
            int loopTo = returnString.Length;
            for (i = 0; i <= loopTo; i++)
            {
                if (returnString.Length > 0 && returnString.Substring(0, 1) == "0")
                {
                    returnString = returnString.Substring(1, returnString.Length - 1);
                }
                else
                {
                    return returnString;
                }
                if (i >= maxLoopIterations)
                {
                    break;
                }
            }
            return returnString;
        }
    }
}
