/*
 * Helpers for the OfferAddOrder form that keep a form inside the desktop work area and scale its
 * minimum size, clean up numbers typed as text, compute a modulus 11 check digit, work out prices,
 * VAT and agreement end dates, grow arrays, show localized messages and append error entries to a
 * binary log. The methods share no state among themselves but read form fields such as
 * selectedLanguage, autoScaleRatioX and autoScaleRatioY, colorChangedText, binDirectory,
 * maxSaveAttempts and timeBetweenSaveLoad. Several parsers find the current culture's decimal
 * separator by formatting a known number and rewrite input to match it before converting.
 * GetInformationIpAddress reports a host name failure through SaveErrorLogEntry, and both address
 * helpers split text with GetWords.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Versioning;
using System.Data.SqlClient;
using ZXing;
using ZXing.Common;
using System.Threading;
using System.Net.Sockets;
using System.Management;
using System.Net;
using System.Security.Principal;
using ZXing.QrCode;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Net.Mail;
using System.Web;
using System.Media;
using System.DirectoryServices;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Image = System.Drawing.Image;
using System.Security.AccessControl;
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class OfferAddOrder : Form
    {
        /// <summary>
        /// Moves and resizes a form so it lies inside the combined desktop work area, then, when
        /// the form's auto-scale ratios are above 1, enlarges MinimumSize by a share of that
        /// scaling. ratioX and ratioY set that share: 0 leaves the minimum as it is and 1 applies
        /// the full auto-scale factor. The steps run in order, so the size fit below still uses the
        /// old MinimumSize.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form, double ratioX, double ratioY)
        {
            bool isPrimaryDisplay = true;
            int screenWidth, screenHeight;
            {
                screenHeight = 700;
                screenWidth = 0;
                // The usable width is the sum of every screen's work area width, as if all screens
                // stood side by side, while the height comes from the primary screen only. If no
                // screen reports itself as primary, the height stays 700.
                System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens;
                for (int n = 0; n < screens.Length; n++)
                {
                    System.Windows.Forms.Screen screen = screens[n];
                    if (screen.Primary == isPrimaryDisplay)
                    {
                        _ = screen.WorkingArea.Width;
                        screenHeight = screen.WorkingArea.Height;
                    }
                    screenWidth = screen.WorkingArea.Width + screenWidth;
                }
            }

            // A top-left corner within 3 pixels of the far edge counts as off the desktop.
            // Answering No returns at once, so none of the later moves, size fits or minimum-size
            // scaling take place.
            if (form.Location.X + 3 > screenWidth || form.Location.Y + 3 > screenHeight)
            {
                string text;
                if (selectedLanguage == "en") text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no") text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de") text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi") text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                if (System.Windows.Forms.MessageBox.Show(this, text, GetMessageTitle(text), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) return;
                form.Location = new System.Drawing.Point(3, 3);
            }

            // Pulls the right edge back inside the width, but never further left than x = 3; a
            // form wider than the desktop ends up at 3 and is then narrowed below.
            if (form.Location.X + form.Width > screenWidth)
            {
                int X = screenWidth - form.Width;
                if (X < 3) X = 3;
                form.Location = new System.Drawing.Point(X, form.Location.Y);
            }

            if (form.Location.Y + form.Height > screenHeight)
            {
                int Y = screenHeight - form.Height;
                if (Y < 3) Y = 3;
                form.Location = new System.Drawing.Point(form.Location.X, Y);
            }

            // A corner left of or above the virtual screen origin, as on a monitor placed left of
            // the primary one, is moved back to 3 on that axis.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }

            // Narrows a form wider than the desktop to the width minus a 6 pixel margin.
            if (form.Width > screenWidth)
            {
                int width = screenWidth - 6;
                if (width < form.MinimumSize.Width) width = form.MinimumSize.Width;
                // MinimumSize wins over the screen limit.
                form.Size = new System.Drawing.Size(new System.Drawing.Point(width, form.Height));
            }

            if (form.Height > screenHeight)
            {
                int height = screenHeight - 6;
                if (height < form.MinimumSize.Height) height = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, height));
            }

            // Only runs when some dimension is resizable, meaning its minimum and maximum differ;
            // a fixed-size form keeps its MinimumSize.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Blends the auto-scale ratio with the share: with autoScaleRatioX 1.5 and
                    // ratioX 0.25 the factor is 0.5 * 0.25 + 1 = 1.125, so a minimum width of 400
                    // becomes 450.
                    double ratioChangeX = (autoScaleRatioX - 1) * ratioX + 1;
                    double ratioChangeY = (autoScaleRatioY - 1) * ratioY + 1;

                    int minimumWidth = form.MinimumSize.Width;
                    int minimumHeight = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minimumWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioChangeX);

                        if (minimumWidth > form.MaximumSize.Width)
                        {
                            // A MaximumSize dimension of 0 means no maximum in Windows Forms, so
                            // the scaled minimum is only capped when a real maximum exists.
                            if (form.MaximumSize.Width > 0) minimumWidth = form.MaximumSize.Width;
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minimumHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioChangeY);

                        if (minimumHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0) minimumHeight = form.MaximumSize.Height;
                        }
                    }

                    form.MinimumSize = new System.Drawing.Size(minimumWidth, minimumHeight);
                }
            }
        }

        /// <summary>
        /// Default share: a quarter of the width scaling and half of the height scaling go into
        /// MinimumSize.
        /// </summary>
        private void CheckFormValues(System.Windows.Forms.Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus 11 check character for the digits in number, ignoring any other
        /// characters in number and multipliers. Returns "" when no digits remain, "0" when the
        /// weighted sum divides evenly by 11, charX when the check value is 10, and otherwise the
        /// digit 11 minus the remainder.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (String.IsNullOrEmpty(number)) return "";

            {
                if (multipliers.Length > 0)
                {
                    // Doubles the multiplier string until it is at least as long as the number, so
                    // the weights repeat. With "21" and 5 digits the loop runs 2 times and gives
                    // 8 characters.
                    for (int n = 0; multipliers.Length < number.Length; n++)
                    {
                        multipliers = multipliers + multipliers;
                    }
                }
                int[] digits = new int[number.Length];
                for (int n = 0; n < digits.Length; n++) digits[n] = 0;

                short x = 0;
                while (x < number.Length)
                {
                    // Stores the digits in reverse, so digits[0] is the rightmost digit and
                    // weights are applied from the right end of the number.
                    digits[x] = Convert.ToInt32(number.Substring(number.Length - x - 1, 1));
                    x = (short)(x + 1);
                }

                short mod = 2;
                int summa = 0;

                // With no multipliers the weights run 2, 3, 4, 5, 6, 7 from the rightmost digit
                // and then start again at 2.
                if (multipliers == "")
                {
                    x = 0;
                    while (x < digits.Length)
                    {
                        summa = digits[x] * mod + summa;
                        mod = (short)(mod + 1);
                        if (mod > 7) mod = 2;
                        x = (short)(x + 1);
                    }
                }

                else
                {
                    x = 0;
                    while (x < digits.Length)
                    {
                        // The first multiplier character weights the rightmost digit, the second
                        // the next one to its left, and so on.
                        summa = Convert.ToInt32(multipliers.Substring(x, 1)) * digits[x] + summa;
                        x = (short)(x + 1);
                    }
                }

                {
                    // The fractional part of the sum divided by 11, times 11, is the remainder.
                    // For "123" with default weights the sum is 3*2 + 2*3 + 1*4 = 16, the
                    // remainder is 5 and the result is 11 - 5 = "6"; the tolerance check absorbs
                    // floating point error when the remainder is 0.
                    double division = Convert.ToDouble(summa) / 11;
                    {
                        double multiplyResult = division - Convert.ToDouble(summa / 11);
                        if (multiplyResult < 0.001 && multiplyResult > -0.001) return "0";
                        multiplyResult = (11 - (multiplyResult * 11));
                        // A remainder of 1 gives a check value of 10, which cannot be one digit,
                        // so charX is returned instead.
                        if (Convert.ToInt16(multiplyResult) == 10) return charX;
                        return (Convert.ToInt16(multiplyResult)).ToString();
                    }
                }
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
        /// Overloads without max pass 0, which turns off range clamping, so the result is just the
        /// filtered characters and may be empty.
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
        /// Keeps only the digits of the trimmed input, plus a leading minus sign when negatives are
        /// allowed; "12a-3" becomes "123". When a range is active, the filtered text is converted
        /// and clamped to min..max.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool allow1 = true;
            @string = @string.Trim();
            string newString = "";
            string character;
            bool allowNegativeCounter;
            {
                if (min < 0 || allowNegative) allowNegativeCounter = true;
                else allowNegativeCounter = false;

                if (@string.Length > 0)
                {
                    short x = 0;
                    while (x < @string.Length)
                    {
                        character = @string.Substring(x, 1);
                        // A minus sign is accepted only at index 0 and only when allowNegative is
                        // set or min is negative.
                        if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9"
                            || (character == "-" && allowNegativeCounter == allow1 && x == 0))
                            newString = newString + character;
                        x = (short)(x + 1);
                    }
                }

                // Clamping only happens when max is positive or min is negative; otherwise the
                // digit string is returned unconverted.
                if (max > 0 || min < 0)
                {
                    Int64 number = 0;
                    try
                    {
                        // Empty text, a lone "-" or a digit run too long for Int64 fails to
                        // convert and leaves 0, which the range then keeps or clamps, so such
                        // input returns "0" or a range limit.
                        number = Convert.ToInt64(newString);
                    }
                    catch { }
                    if (number > max) number = max;
                    else if (number < min) number = min;
                    newString = number.ToString();
                }
                return newString;
            }
        }

        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool allow1 = true;
            // A negative range is made symmetric. With max 0 this gives min 0 too, so no clamping
            // takes place and the minus sign is kept.
            if (allowNegative == allow1) return GetIntFromString(@string, true, max, -max);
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
        /// Keeps digits, a leading minus sign when allowNegative is set, and the first comma or
        /// period; later separators are dropped, so "1.234,5" becomes "1.2345". When max is
        /// non-zero the text is also parsed and clamped to -max..max, or 0..max without negatives.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool allow1 = true;
            {
                @string = @string.Trim();
                string character;
                string newString = "";
                double number;

                bool commaInString = false;

                {
                    short x = 0;
                    while (x < @string.Length)
                    {
                        character = @string.Substring(x, 1);
                        if (character == "0" || character == "1" || character == "2" || character == "3" || character == "4" || character == "5" || character == "6" || character == "7" || character == "8" || character == "9"
                            || (character == "-" && allowNegative == allow1 && x == 0))
                            newString = newString + character;
                        else
                        {
                            if ((character == "," || character == ".") && commaInString == false)
                            {
                                newString = newString + character;
                                commaInString = true;
                            }
                        }
                        x = (short)(x + 1);
                    }
                }

                number = 0;
                // With max 0 the filtered text is returned as it is, still holding whichever
                // separator the user typed.
                if (max != 0)
                {
                    string punctuationChar;
                    {
                        double answer = 12.34;
                        punctuationChar = Convert.ToString(answer);
                    }
                    {
                        if (punctuationChar.Contains(",")) newString = newString.Replace(".", ",");
                        else if (punctuationChar.Contains(".")) newString = newString.Replace(",", ".");
                    }

                    try
                    {
                        number = Convert.ToDouble(newString);
                    }
                    catch { }

                    // Example: max 100 and input "150,5" give 150.5, clamped to 100 and returned
                    // as "100"; unparsable text stays 0.
                    if (number > max) number = max;
                    if (allowNegative == allow1)
                    {
                        double tempDouble;
                        tempDouble = -max;
                        if (number < tempDouble) number = tempDouble;
                    }
                    else
                    {
                        if (allowNegative == false && number < 0) number = 0;
                    }
                    newString = number.ToString();
                }
                return newString;
            }
        }

        /// <summary>
        /// Tells whether a string holds a whole number. Up to 11 characters it must parse as Int64
        /// and be above 0, so "0", "-3" and "abc" give false.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            {
                if (@string.Length < 12)
                {
                    Int64 number;
                    try
                    {
                        number = Convert.ToInt64(@string);
                        if (number > 0) return true;
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }

                {
                    string snit2;
                    // Longer strings are checked in 10-character chunks, padded with zeros so the
                    // last chunk is full: 25 characters give 3 chunks covering 30 characters. Any
                    // chunk that does not parse as Int64 makes the result false.
                    Int16 numberOfBigInt = (Int16)((@string.Length / 10) + 1);
                    @string = @string + "000000000000000000000";
                    Int16 x = 0;
                    while (x < numberOfBigInt)
                    {
                        snit2 = @string.Substring(x * 10, 10);
                        try
                        {
                            Int64 z = Convert.ToInt64(snit2);
                        }
                        catch
                        {
                            return false;
                        }
                        x = (Int16)(x + 1);
                    }
                    return true;
                }

            }
        }

        /// <summary>
        /// Removes every selected item from a ListView and then selects the item that now sits
        /// where the first removed item was, or the last item if that position is past the end, and
        /// gives the list focus.
        /// </summary>
        private void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            bool isSelected = true;
            int y = listView.Items.Count - 1;
            {
                int x;
                x = listView.Items.Count - 1;
                if (x > -1)
                {
                    // Walks from the last index down to 0 so removing an item never shifts the
                    // indexes still to be visited.
                    do
                    {
                        if (listView.Items[x].Selected == isSelected)
                        {
                            int y1;
                            // y ends as the lowest removed index; it starts at the last index, so
                            // when nothing is selected the last item gets selected.
                            if (x >= y) y1 = y;
                            else y1 = x;
                            y = y1;
                            listView.Items.RemoveAt(x);
                        }
                        x = x - 1;
                    }
                    while (x > -1);
                }
            }

            // Example: with five items and items 1 and 3 selected, both are removed, y is 1 and
            // the item formerly at index 2 becomes selected. An emptied list selects nothing.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < y) listView.Items[listView.Items.Count - 1].Selected = true;
                else listView.Items[y].Selected = true;
                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text from Environment.OSVersion: the platform name, the version numbers and,
        /// when major, minor and build match a known combination, a Windows name in parentheses.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string result;
            Int16 version3, version4, version5;
            int revision;
            string[] strArray1;
            {
                OperatingSystem os = Environment.OSVersion;
                PlatformID platform = os.Platform;
                {
                    // Any platform other than the three named Win32 ones, Unix included, is
                    // reported as WinCE.
                    if (platform == PlatformID.Win32NT) result = "Win32NT";
                    else if (platform == PlatformID.Win32S) result = "Win32S";
                    else if (platform == PlatformID.Win32Windows) result = "Win32Windows";
                    else result = "WinCE";
                }

                {
                    Version version1 = os.Version;
                    if (version1 != null)
                    {
                        version5 = (Int16)version1.Build;
                        version4 = (Int16)version1.Major;
                        version3 = (Int16)version1.Minor;
                        // The third number is the operating system's revision, kept as int.
                        revision = version1.Revision;
                        strArray1 = new string[9];
                        strArray1[0] = result;
                        strArray1[1] = " ";
                        int i = version4;
                        strArray1[2] = i.ToString();
                        strArray1[3] = ".";
                        int i1 = version3;
                        strArray1[4] = i1.ToString();
                        strArray1[5] = ".";
                        int i2 = revision;
                        strArray1[6] = i2.ToString();
                        strArray1[7] = ".";
                        int i3 = version5;
                        strArray1[8] = i3.ToString();
                        // The numbers are joined as major.minor.revision.build, for example
                        // "Win32NT 6.1.0.7601".
                        result = string.Concat(strArray1);

                        {
                            // Some names also require an exact build, such as 2600 for 5.1, so an
                            // unmatched build leaves the name off; every version with major 10 is
                            // reported as Windows 10.
                            if (version4 == 4)
                            {
                                if (version3 == 1) result += " (WinNT)";
                                else if (version3 == 10) result += " (Windows 98)";
                                else if (version3 == 90) result += " (Windows Me)";
                            }

                            else if (version4 == 5)
                            {
                                if (version3 == 0) result += " (Windows 2000)";
                                else if (version3 == 1)
                                {
                                    if (version5 == 2600) result += " (Windows XP)";
                                }
                                else if (version3 == 2)
                                {
                                    if (version5 == 3790) result += " (Windows XP 64-bit)";
                                }
                            }

                            else if (version4 == 6)
                            {
                                if (version3 == 0)
                                {
                                    if (version5 == 6000) result += " (Vista / Win2008Server)";
                                }
                                else if (version3 == 1)
                                {
                                    if (version5 >= 7600) result += " (Windows 7 / Win2008Server R2)";
                                }
                                else if (version3 == 2) result += " (Windows 8 / Win2012Server)";
                                else if (version3 == 3) result += " (Windows 8.1 / Win2012Server R2)";
                            }

                            else if (version4 == 10)
                                result += " (Windows 10)";
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the first address of the local host that looks like a dotted IPv4 address, or ""
        /// when the host name cannot be read or none matches.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string[] strArray1 = new string[4];
            Int16 number;
            string hostName = "", ipAddress, newIP;

            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                DateTime logDate = System.DateTime.Now;
                SaveErrorLogEntry(logDate, "Exception on System::Net::Dns::GetHostName()", ex.Message);

                return "";
            }

            // Only the host name lookup is guarded; an exception from GetHostEntry goes to the
            // caller without a log entry.
            IPHostEntry entry = Dns.GetHostEntry(hostName);
            for (number = 0; number < entry.AddressList.Length; number = (Int16)(number + 1))
            {
                ipAddress = entry.AddressList[number].ToString();

                // Reaching the loopback address ends the search with "", even if later entries
                // would match.
                if (ipAddress == "127.0.0.1") return "";

                newIP = ipAddress.Replace(".", " ");
                // An address qualifies only when, with dots read as spaces, CountWords reports
                // four parts, each shorter than four characters and parsing as a number below
                // 1000; a part that fails to parse skips to the next address.
                if (CountWords(newIP) == 4)
                {
                    strArray1 = GetWords(newIP);
                    if (strArray1[0].Length < 4 && strArray1[1].Length < 4 && strArray1[2].Length < 4 && strArray1[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(strArray1[0]) < 1000 && Convert.ToInt16(strArray1[1]) < 1000 && Convert.ToInt16(strArray1[2]) < 1000 && Convert.ToInt16(strArray1[3]) < 1000)
                                return ipAddress;
                        }
                        catch { }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Replaces apostrophes with acute accents and curly braces with parentheses, then cuts the
        /// text to maxLength characters; null gives "". Example: "O'Neil {x}" becomes "O´Neil (x)".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null) return "";
            text = text.Replace("'", "´"); // ´ = alt + 0180
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            return text;
        }

        private string ProperSqlString(string text)
        {
            // The very large limit means the text is in practice never shortened.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Prices an agreement period with discount given as a percentage. With billIntervallDays
        /// below 1 the price is treated as yearly and billIntervall as months; otherwise
        /// billIntervallDays is charged against a 366-day year.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100 - discount) / 100;

            double beräknat;
            // Example: price 1200, amount 2, discount 10, billIntervall 3 months gives 2 * 3 *
            // 1200 * 0.9 / 12 = 540; price 366 for 30 days with no discount gives 30.
            if (billIntervallDays < 1) beräknat = (amount * billIntervall) * price * discount / 12;
            else beräknat = (amount * billIntervallDays) * price * discount / 366;
            // Rounds to two decimals by scaling by 100 and converting to Int64, which rounds to
            // the nearest whole number with ties going to the even value.
            return Convert.ToDouble(Convert.ToInt64(beräknat * 100)) / 100;
        }

        /// <summary>
        /// Adds VAT given in percent without rounding: price 100 with vat 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }

        /// <summary>
        /// Reverses CalculatePriceInclVat without rounding: 125 with vat 25 gives 100 / 125 * 125 =
        /// 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }

        /// <summary>
        /// VAT amount rounded to two decimals the same way as the agreement price: price 99.99 with
        /// vat 25 gives 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }

        /// <summary>
        /// Line total after a percentage discount, rounded to two decimals: price 50, amount 3,
        /// discount 20 gives 150 * 0.8 = 120.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
        }

        /// <summary>
        /// Each IncreaseXArray returns a new array increase elements longer, copies the old
        /// elements to the front and fills the new tail. increase must be zero or more, and the old
        /// array is left unchanged.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            {
                int count = oldArray.Length;
                string[] newArray = new string[count + increase];
                int count1;
                for (count1 = 0; count1 < count; count1++) newArray[count1] = oldArray[count1];
                // New string slots hold empty strings rather than null.
                for (int count2 = oldArray.Length; count2 < newArray.Length; count2++) newArray[count2] = "";
                return newArray;
            }
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            {
                int count = oldArray.Length;
                int[] array = new int[count + increase];
                int count1;
                for (count1 = 0; count1 < count; count1++) array[count1] = oldArray[count1];
                for (int count2 = oldArray.Length; count2 < array.Length; count2++) array[count2] = 0;
                return array;
            }
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            {
                int count = oldArray.Length;
                short[] array = new short[count + increase];
                int count1;
                for (count1 = 0; count1 < count; count1++) array[count1] = oldArray[count1];
                for (int count2 = oldArray.Length; count2 < array.Length; count2++) array[count2] = 0;
                return array;
            }
        }

        private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
        {
            {
                int count = oldArray.Length;
                long[] array = new Int64[count + increase];
                int count1;
                for (count1 = 0; count1 < count; count1++) array[count1] = oldArray[count1];
                for (int count2 = oldArray.Length; count2 < array.Length; count2++) array[count2] = 0;
                return array;
            }
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            {
                int count = oldArray.Length;
                bool[] array = new bool[count + increase];
                int count1;
                for (count1 = 0; count1 < count; count1++) array[count1] = oldArray[count1];
                for (int count2 = oldArray.Length; count2 < array.Length; count2++) array[count2] = false;
                return array;
            }
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            {
                int count = oldArray.Length;
                DateTime[] array = new DateTime[count + increase];
                int count1;
                for (count1 = 0; count1 < count; count1++) array[count1] = oldArray[count1];
                {
                    // New date slots get the current time, read separately for each slot, so their
                    // values can differ slightly.
                    for (int count2 = oldArray.Length; count2 < array.Length; count2++)
                    {
                        System.DateTime dateTime = System.DateTime.Now;
                        array[count2] = dateTime;
                    }
                }

                return array;
            }
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            {
                int count = oldArray.Length;
                double[] array = new double[count + increase];
                int count1;
                for (count1 = 0; count1 < count; count1++) array[count1] = oldArray[count1];
                for (int count2 = oldArray.Length; count2 < array.Length; count2++) array[count2] = 0.0D;
                return array;
            }
        }

        /// <summary>
        /// Finds when an agreement of length-month periods ends. Without cancellation it returns
        /// start plus 100 periods; when canceled it returns the first period end on or after
        /// cancelDate plus cancelTime months.
        /// </summary>
        private System.DateTime GetLastOrderAgreementEndDate(System.DateTime agreementStart, int length, bool canceled, System.DateTime cancelDate, int cancelTime)
        {
            if (canceled == false) return agreementStart.AddMonths(length * 100);

            {
                short x;
                System.DateTime newEndDate = agreementStart.AddMonths(length);
                System.DateTime cancelledEndDate = cancelDate.AddMonths(cancelTime);
                // Each candidate is computed from the start as a whole number of periods, so
                // month-end clipping does not add up. Example: length 12, canceled at month 20
                // with cancelTime 3 needs month 23, so the end moves from month 12 to 24 and stays
                // there; with length 0 every candidate equals the start.
                for (x = 0; x < 999; x = (short)(x + 1))
                {
                    if (cancelledEndDate > newEndDate)
                        newEndDate = agreementStart.AddMonths(length * (x + 2));
                }
                return newEndDate;
            }
        }

        /// <summary>
        /// Shows a localized no-permission notice, choosing its text from selectedLanguage and
        /// falling back to the Swedish text for any other code.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string message;
            {
                if (selectedLanguage == "en") message = "The user has no permission.";
                else if (selectedLanguage == "no") message = "Brukeren mangler tillatelse.";
                else if (selectedLanguage == "de") message = "Brugeren mangler tilladelse.";
                else if (selectedLanguage == "fi") message = "Käyttäjälle puuttuu lupa.";
                else message = "Användaren saknar behörighet.";
            }

            System.Windows.Forms.MessageBox.Show(message, strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Shortens an address to its significant words: text without a dot is returned unchanged,
        /// anything from the first "@" on is cut off, and only dot-separated words longer than four
        /// characters without ":", "/" or "," are kept, joined by spaces. For a.bbbbbb.cc the
        /// result is "bbbbbb".
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            {
                short index;
                string newAddress = "";
                string originalAddress = address;
                string[] words;

                if (address.Contains(".") == false) return address;
                address = address.Replace(".", " ");

                for (index = 0; index < address.Length; index = (short)(index + 1))
                {
                    if (address.Substring(index, 1) == "@") break;
                }

                {
                    if (index < address.Length)
                        address = address.Substring(0, index);
                }

                // A string that starts with "@" leaves nothing to keep, so the original text is
                // returned; the same happens when no word passes the filter.
                if (String.IsNullOrEmpty(address.Trim())) return originalAddress;

                words = GetWords(address, " ");

                for (index = 0; index < words.Length; index = (short)(index + 1))
                {
                    if (words[index].Length > 4 && words[index].Contains(":") == false && words[index].Contains("/") == false && words[index].Contains(",") == false)
                    {
                        if (newAddress != "") newAddress = newAddress + " ";
                        newAddress = newAddress + words[index];
                    }
                }

                if (newAddress == "") return originalAddress;
                return newAddress;
            }
        }

        /// <summary>
        /// Appends one error entry to ErrorLog.bin in binDirectory, retrying up to maxSaveAttempts
        /// times with timeBetweenSaveLoad milliseconds between tries; returns true on the first
        /// write that succeeds.
        /// </summary>
        private bool SaveErrorLogEntry(System.DateTime dateTime, string internalError, string exceptionError)
        {
            {
                FileStream fileStream = null;
                short x = 0;
                while (x < maxSaveAttempts)
                {
                    try
                    {
                        fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);

                        BinaryWriter writer1 = new BinaryWriter(fileStream);
                        // Each entry is three length-prefixed strings in a fixed order, the date
                        // in current culture format, the internal message and the exception text,
                        // so a reader must consume them in the same order.
                        writer1.Write(dateTime.ToString());
                        writer1.Write(internalError);
                        writer1.Write(exceptionError);

                        fileStream.Close();
                        return true;
                    }
                    catch
                    {
                        // If the FileStream constructor threw, fileStream is still null or left
                        // from an earlier attempt; the nested catch swallows whatever Close does
                        // then.
                        try { fileStream.Close(); }
                        catch { }
                        System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                    }
                    x = (short)(x + 1);
                }
                try { fileStream.Close(); }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// Shows the wait cursor over this form; ProcessStop puts back the default one, so the two
        /// are meant to be called in pairs.
        /// </summary>
        public void ProcessStart()
        {
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Returns the rounding difference of a price: the incl-VAT price formatted by
        /// ConvertToPrice, minus the formatted VAT and excl-VAT amounts. Only the incl price passes
        /// true as ConvertToPrice's third argument.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool isActive = true;
            string punctuationChar = "";
            double value;
            {
                string newString = Convert.ToString(1.2);
                if (newString.Contains(",") == isActive) punctuationChar = ",";
                if (newString.Contains(".") == isActive) punctuationChar = ".";
            }

            {
                string doubleString;
                doubleString = ConvertToPrice(currency, dblVat.ToString(), false, false);
                dblVat = Convert.ToDouble(doubleString.Replace(",", punctuationChar).Replace(".", punctuationChar));

                doubleString = ConvertToPrice(currency, dblPriceExcl.ToString(), false, false);
                dblPriceExcl = Convert.ToDouble(doubleString.Replace(",", punctuationChar).Replace(".", punctuationChar));

                doubleString = ConvertToPrice(currency, dblPriceIncl.ToString(), true, false);
                // Example: if the three strings come back as 125, 24.80 and 99.00, the difference
                // is 125 - 24.80 - 99.00 = 1.20.
                value = Convert.ToDouble(doubleString.Replace(",", punctuationChar).Replace(".", punctuationChar)) - dblVat - dblPriceExcl;
                // A nonzero difference is pushed 0.00001 further from zero; exactly zero stays
                // zero.
                if (value > 0) value = value + 0.00001; else if (value < 0) value = value - 0.00001;
                return value;
            }
        }

        /// <summary>
        /// Returns true when every byte of the ASCII-encoded text is allowed: letters, digits, "."
        /// and the symbols ! # $ % &amp; ' * + - / = ? ^ _ ` { | } ~, plus "@" only when email is
        /// true. Space, quotes, brackets, "," ":" ";" "&lt;" "&gt;" and "\" fail; an empty string
        /// passes.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool emailFormat = true;
            // Encoding.ASCII turns each non-ASCII character into a question mark byte, 63, which
            // is in the allowed list.
            byte[] word = System.Text.Encoding.ASCII.GetBytes(@string);
            byte character;
            int index, length;
            for (index = 0, length = word.Length; index < length; )
            {
                character = word[index];
                if (character == 46 || (character > 64 && character < 91) || (character > 96 && character < 123) || (character > 47 && character < 58) || character == 33
                    || (character > 34 && character < 40) || character == 42 || character == 43 || character == 45 || character == 47 || character == 61 || character == 63 || (character == 64 && email == emailFormat)
                    || (character > 93 && character < 97) || (character > 122 && character < 127) || character == 140 || character == 142 || character == 156 || character == 158 || character == 159 || character >= 192)
                    index = index + 1;
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The one-argument form checks with email rules, so "@" is accepted.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the spin step from the current value: below 20 it is 1, below 200 it is 10, below
        /// 2000 it is 100, below 20000 it is 1000 and below 200000 it is 10000; a value of 350 gets
        /// a step of 100.
        /// </summary>
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            {
                decimal maxValue = 20;
                decimal increment = 1;
                decimal maxValue1 = 200;
                decimal increment1 = 10;
                decimal maxValue2 = 2000;
                decimal increment2 = 100;
                decimal maxValue3 = 20000;
                decimal increment3 = 1000;
                decimal maxValue4 = 200000;
                decimal increment4 = 10000;
                if (numericUpDown.Value < maxValue)
                {
                    numericUpDown.Increment = increment;
                }
                else
                {
                    System.Decimal variable;
                    if (numericUpDown.Value < maxValue1) variable = increment1;
                    else
                    {
                        System.Decimal variable1;
                        if (numericUpDown.Value < maxValue2) variable1 = increment2;
                        else
                        {
                            System.Decimal variable2;
                            if (numericUpDown.Value < maxValue3) variable2 = increment3;
                            else
                            {
                                // At 200000 or more the Increment is left as it was.
                                if (numericUpDown.Value < maxValue4) numericUpDown.Increment = increment4;
                                return;
                            }
                            numericUpDown.Increment = variable2;
                            return;
                        }
                        numericUpDown.Increment = variable1;
                        return;
                    }
                    numericUpDown.Increment = variable;
                    return;
                }
            }
        }

        private void ValidateLabelChange(System.Windows.Forms.Label label)
        {
            // Marks a changed value by giving the label the colorChangedText color.
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Only the drop-down calendar's title and day colors change; the picker's text box keeps
        /// its color.
        /// </summary>
        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and removes leading "0" characters: "007" becomes "7", "0000" becomes ""
        /// and " 0 5" becomes " 5", since only zeros are stripped after trimming.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            {
                int x = 0;
                {
                    @string = @string.Trim();
                    int y = @string.Length;
                    if (0 < y)
                    {
                        while (@string.Length > 0 && @string.Substring(0, 1) == "0")
                        {
                            @string = @string.Substring(1, @string.Length - 1);
                            x = x + 1;
                            if (x >= y) break;
                        }
                    }
                }

                return @string;
            }
        }
    }
}
