/*
 * Helper routines for the CurrencyList form. They keep a form inside the desktop working area,
 * pull integers and decimals out of free text, compute mod-11 check digits, do VAT and price
 * arithmetic rounded to two decimals, grow typed arrays, and handle small UI chores such as
 * messages, cursors and error logging. The methods share form state such as selectedLanguage,
 * autoScaleRatioX/Y, colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Many
 * overloads only supply default arguments and forward to the fullest overload, so behaviour lives
 * in one place per helper.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Management;
using System.Net.Mail;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using BarcodeLib;
using System.Web;
using System.Text;
using Microsoft.Win32;

namespace Ekonomi
{
    public partial class CurrencyList : Form
    {
        /// <summary>
        /// Clamps a form's position and size to the desktop, then optionally enlarges its minimum
        /// size for display scaling. The usable width w is the sum of all screens' working-area
        /// widths, as if they stood side by side. The usable height h is the primary screen's
        /// working-area height. ratioX and ratioY set how much of the extra scaling beyond 1.0 is
        /// applied to the minimum size.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool first = true;
            int w;
            string s;
            int h = 700;
            w = 0;
            // The primary screen decides h, while every screen adds to w. With two 1920-wide
            // screens, w is 3840.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == first)
                {
                    h = screen.WorkingArea.Height;
                }
                w += screen.WorkingArea.Width;
            }
            // Only a top-left corner within 3 px of the far edges, or beyond them, triggers the
            // question. For example, X = 3839 with w = 3840 asks the user. The prompt text follows
            // selectedLanguage, and any unmatched code uses the last branch.
            if (w < form.Location.X + 3 || h < form.Location.Y + 3)
            {
                if (selectedLanguage == "en")
                {
                    s = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    s = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    s = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    s = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    s = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // Answering No returns at once, so none of the later edge, size or minimum-size
                // adjustments run. Answering Yes moves the form to (3,3) before the checks below.
                if (MessageBox.Show(this, s, GetMessageTitle(s), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // Slides the form left so its right edge fits inside w, but never to an X below 3. For
            // example, w 1920, width 800 and X 1500 give X 1120.
            if (form.Location.X + form.Width > w)
            {
                int x = w - form.Width;
                form.Location = new Point(((x >= 3) ? x : 3), form.Location.Y);
            }
            // The same rule applies vertically against h: the bottom edge is pulled inside, and Y
            // stays at least 3.
            if (form.Location.Y + form.Height > h)
            {
                int y = h - form.Height;
                form.Location = new Point(form.Location.X, ((y >= 3) ? y : 3));
            }
            // A form left of or above the virtual screen's origin, which can happen with monitors
            // placed to the left or above, is put back at coordinate 3.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            if (form.Width > w)
            {
                int reduced = w - 6;
                if (reduced < form.MinimumSize.Width)
                {
                    reduced = form.MinimumSize.Width;
                }
                // This sets the Size of form, and reduces to 6 px less than the desktop but not
                // below the form's minimum size.
                form.Size = new Size(new Point(reduced, form.Height));
            }
            // Height follows the same rule as width: h minus 6, but not below MinimumSize.Height.
            if (form.Height > h)
            {
                int reduced = h - 6;
                if (reduced < form.MinimumSize.Height)
                {
                    reduced = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, reduced));
            }
            // Minimum size is scaled only when display scaling exceeds 1.0 and the form is not
            // fixed-size, meaning its minimum and maximum differ in at least one dimension.
            if (autoScaleRatioX > 1.0 || autoScaleRatioY > 1.0)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only a fraction of the extra scale is used. With autoScaleRatioX 1.5 and
                    // ratioX 0.25, xRed is 1.125, so a minimum width of 400 becomes 450.
                    double xRed = ((autoScaleRatioX - 1.0) * ratioX + 1.0);
                    double yRed = ((autoScaleRatioY - 1.0) * ratioY + 1.0);
                    int minWidth = form.MinimumSize.Width;
                    int minHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * xRed);
                        // A MaximumSize of 0 means no maximum, so the cap is applied only when a
                        // positive maximum exists.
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
                        minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * yRed);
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
        /// Default weighting applies a quarter of the extra horizontal scale and half of the extra
        /// vertical scale to the minimum size.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Returns a mod-11 check digit for the digits in number as a one-character string. The
        /// result is "0" when the weighted sum divides by 11, charX when the digit would be 10, and
        /// otherwise 11 minus the remainder. An empty digit string gives "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            if (multipliers.Length > 0)
            {
                // The string is doubled until it is at least as long as the number, so that
                // Substring(p, 1) below never runs past the end.
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] weighted = new int[number.Length];
            for (int i = 0; i < weighted.Length; i++)
            {
                weighted[i] = 0;
            }
            for (short p = 0; p < number.Length; p++)
            {
                // Digits are stored from the right, so weighted[0] is the last digit. Weights
                // therefore start at the rightmost position.
                weighted[p] = Convert.ToInt32(number.Substring(number.Length - p - 1, 1));
            }
            short multiplier = 2;
            int sum = 0;
            // Without custom multipliers the weights cycle 2,3,4,5,6,7,2,... from the right. For
            // "12": 2×2 + 1×3 = 7, 7 mod 11 = 7, and the result is 11 − 7 = "4".
            if (multipliers == "")
            {
                for (short p = 0; p < weighted.Length; p++)
                {
                    sum += weighted[p] * multiplier;
                    multiplier++;
                    multiplier = ((multiplier <= 7) ? multiplier : (short)2);
                }
            }
            else
            {
                // With custom multipliers, the p-th multiplier digit pairs with the p-th digit
                // counted from the right.
                for (short p = 0; p < weighted.Length; p++)
                {
                    sum += Convert.ToInt32(multipliers.Substring(p, 1)) * weighted[p];
                }
            }
            // The remainder is found through floating point: the fractional part of sum/11 times
            // 11 gives sum mod 11. For sum 25, 25/11 is about 2.2727, the fraction 0.2727 times 11
            // is 3, and the result is 11 − 3 = 8.
            double result = Convert.ToDouble(sum) / 11.0;
            double difference = result - Convert.ToDouble(sum / 11);
            if (difference < 0.001 && difference > -0.001)
            {
                return "0";
            }
            difference = 11.0 - difference * 11.0;
            // A remainder of 1 gives 10, which cannot be a single digit, so charX is returned
            // instead.
            if (Convert.ToInt16(difference) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(difference).ToString();
        }

        /// <summary>
        /// Uses "X" as the symbol for a check value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the default 2–7 weight cycle and "X".
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// Passing max 0 means no clamping: only the characters are filtered.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0L);
        }

        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0L);
        }

        /// <summary>
        /// Keeps only the digits of the trimmed input, plus a leading minus when one is accepted,
        /// and optionally clamps the value to [min, max]. For " 12a3 " with max 100 and min 0, the
        /// digits give "123", which is clamped to "100".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool first = true;
            string c;
            long check;
            short p;
            string adding;
            bool acceptMinus;
            // A minus sign is accepted only when allowNegative is set or min is negative.
            if (min < 0 || allowNegative)
            {
                acceptMinus = first;
            }
            else
            {
                acceptMinus = false;
            }
            @string = @string.Trim();
            adding = "";
            for (p = 0; p < @string.Length; p++)
            {
                c = @string.Substring(p, 1);
                // A minus survives only as the very first character of the trimmed text, so "5-3"
                // becomes "53".
                if (c == "0" || c == "1" || c == "2" || c == "3" || c == "4" || c == "5" || c == "6" || c == "7" || c == "8" || c == "9" || (c == "-" && acceptMinus == first && p == 0))
                {
                    adding = adding + c;
                }
            }
            // Clamping runs only when a positive max or a negative min is given. Otherwise the
            // filtered digit text is returned as is, even when empty.
            if (max > 0 || min < 0)
            {
                check = 0L;
                try
                {
                    // Text that will not parse, such as "" or more digits than Int64 holds, leaves
                    // check at 0 before clamping.
                    check = Convert.ToInt64(adding);
                }
                catch (Exception e)
                {
                }
                if (check > max)
                {
                    check = max;
                }
                else if (check < min)
                {
                    check = min;
                }
                adding = check.ToString();
            }
            return adding;
        }

        /// <summary>
        /// When negatives are allowed the range becomes symmetric, [-max, max]. Otherwise it is [0,
        /// max].
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool first = true;
            if (allowNegative == first)
            {
                // With max 0 this becomes min 0 too, so no clamping happens.
                return GetIntFromString(@string, true, max, -max);
            }
            return GetIntFromString(@string, allowNegative, max, 0);
        }

        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0.0);
        }

        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a leading minus when allowNegative is true, and only the first ',' or '.'.
        /// For example "1.234,5" becomes "1.2345". With max 0 that text is returned with its
        /// original separator. Otherwise it is parsed and clamped to [-max, max], or to [0, max]
        /// when negatives are not allowed.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            bool first = true;
            @string = @string.Trim();
            string c;
            string adding = "";
            double check;
            short p;
            bool hasDot = false;
            for (p = 0; p < @string.Length; p++)
            {
                c = @string.Substring(p, 1);
                if (c == "0" || c == "1" || c == "2" || c == "3" || c == "4" || c == "5" || c == "6" || c == "7" || c == "8" || c == "9" || (c == "-" && allowNegative == first && p == 0) || ((c == "," || c == ".") && hasDot == false))
                {
                    adding = adding + c;
                    if (c == "," || c == ".")
                    {
                        hasDot = true;
                    }
                }
            }
            if (max != 0.0)
            {
                string onlyDots = 12.34.ToString();
                if (onlyDots.Contains(","))
                {
                    adding = adding.Replace(".", ",");
                }
                else if (onlyDots.Contains("."))
                {
                    adding = adding.Replace(",", ".");
                }
                check = 0.0;
                try
                {
                    // A failed parse, such as empty text, leaves check at 0.
                    check = Convert.ToDouble(adding);
                }
                catch (Exception e)
                {
                }
                if (check > max)
                {
                    check = max;
                }
                if (allowNegative == first)
                {
                    double min = -max;
                    if (check < min)
                    {
                        check = min;
                    }
                }
                else if (allowNegative == false && check < 0.0)
                {
                    check = 0.0;
                }
                // The returned text is formatted in the current culture, so its separator may
                // differ from the input's.
                adding = check.ToString();
            }
            return adding;
        }

        /// <summary>
        /// Tells whether the text is all numeric. Strings under 12 characters must parse as an
        /// Int64 above zero, so "0" and negatives give false. Longer strings are checked in
        /// 10-character blocks, each of which must parse as an Int64.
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
                catch (Exception e)
                {
                    return false;
                }
            }
            // There is one block per started ten characters plus one more. A 25-character string
            // gives 3 blocks: 0–9, 10–19 and 20–29.
            short sections = (short)(@string.Length / 10 + 1);
            // The padding zeros let the last block's Substring reach past the original end. They
            // also make a short final block parse, for example "12345" + "00000".
            @string = @string + "000000000000000000000";
            for (short p = 0; p < sections; p++)
            {
                string check = @string.Substring(p * 10, 10);
                try
                {
                    Convert.ToInt64(check);
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes all selected items, then selects the item that moved into the lowest removed
        /// position, or the new last item if that position is now past the end. The list then gets
        /// focus. With 5 items and indexes 1 and 3 selected, both go and old item 2, now at index
        /// 1, is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool first = true;
            int x;
            // This starts at the last index, so when nothing is selected the last item ends up
            // selected.
            int last = (int)(listView.Items.Count - 1);
            // Walking from the end keeps lower indexes valid while items are removed.
            for (x = (int)(listView.Items.Count - 1); x > -1; x--)
            {
                if (listView.Items[x].Selected == first)
                {
                    last = ((x >= last) ? last : x);
                    listView.Items.RemoveAt(x);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < last)
                {
                    listView.Items[(int)(listView.Items.Count - 1)].Selected = first;
                }
                else
                {
                    listView.Items[last].Selected = first;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text such as "Win32NT 10.0.0.19045 (Windows 10)": the platform name, then
        /// major.minor.revision.build, then a label when the version matches one of the listed
        /// combinations. Any platform other than the three named ones is shown as "WinCE".
        /// </summary>
        private string GetInformationOsVersion()
        {
            string os;
            short minorVersion;
            string description;
            short majorVersion;
            short build;
            OperatingSystem osVersion = Environment.OSVersion;
            switch (osVersion.Platform)
            {
                case PlatformID.Win32NT:
                    os = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    os = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    os = "Win32Windows";
                    break;
                default:
                    os = "WinCE";
                    break;
            }
            description = os;
            Version version = osVersion.Version;
            if (version != null)
            {
                build = (short)version.Build;
                majorVersion = (short)version.Major;
                minorVersion = (short)version.Minor;
                // The revision shown comes from the OS version and is kept as int.
                int revision = version.Revision;
                description = os + " " + majorVersion + "." + minorVersion + "." + revision + "." + build;
                // Labels are chosen first by major and then by minor version, with some also
                // requiring an exact build. For example, 5.1 is labelled only at build 2600, and
                // an unmatched combination keeps just the numbers.
                if (majorVersion == 4)
                {
                    if (minorVersion == 1)
                    {
                        description = description + " (WinNT)";
                    }
                    else if (minorVersion == 10)
                    {
                        description = description + " (Windows 98)";
                    }
                    else if (minorVersion == 90)
                    {
                        description = description + " (Windows Me)";
                    }
                }
                else if (majorVersion == 5)
                {
                    if (minorVersion == 0)
                    {
                        description = description + " (Windows 2000)";
                    }
                    else if (minorVersion == 1)
                    {
                        if (build == 2600)
                        {
                            description = description + " (Windows XP)";
                        }
                    }
                    else if (minorVersion == 2)
                    {
                        if (build == 3790)
                        {
                            description = description + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (majorVersion == 6)
                {
                    if (minorVersion == 0)
                    {
                        if (build == 6000)
                        {
                            description = description + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minorVersion == 1)
                    {
                        if (build >= 7600)
                        {
                            description = description + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minorVersion == 2)
                    {
                        description = description + " (Windows 8 / Win2012Server)";
                    }
                    else if (minorVersion == 3)
                    {
                        description = description + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (majorVersion == 10)
                {
                    description = description + " (Windows 10)";
                }
            }
            return description;
        }

        /// <summary>
        /// Returns the first address of this host that looks like a dotted IPv4 address, or "" if
        /// none is found or the host name cannot be read. A failure to read the host name is
        /// written to the error log.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string[] check;
            short p;
            string text, clean;
            string computerName = "";
            DateTime saveDateTime;
            try
            {
                computerName = Dns.GetHostName();
            }
            catch (Exception exceptionError)
            {
                saveDateTime = DateTime.Now;
                SaveErrorLogEntry(saveDateTime, "Exception on System::Net::Dns::GetHostName()", exceptionError.Message);
                return "";
            }
            IPHostEntry host = Dns.GetHostEntry(computerName);
            for (p = 0; p < host.AddressList.Length; p++)
            {
                text = host.AddressList[p].ToString();
                // Meeting the loopback address ends the search with "", even if a usable address
                // comes later in the list.
                if (text == "127.0.0.1")
                {
                    return "";
                }
                else
                {
                    // Dots become spaces so the word helpers can split the address into its four
                    // parts.
                    clean = text.Replace(".", " ");
                    if (CountWords(clean) == 4)
                    {
                        check = GetWords(clean);
                        // Each part must be at most 3 characters and parse as a number below 1000.
                        // The try block covers parts that are not numeric.
                        if (check[0].Length < 4 && check[1].Length < 4 && check[2].Length < 4 && check[3].Length < 4)
                        {
                            try
                            {
                                if (Convert.ToInt16(check[0]) < 1000 && Convert.ToInt16(check[1]) < 1000 && Convert.ToInt16(check[2]) < 1000 && Convert.ToInt16(check[3]) < 1000)
                                {
                                    return text;
                                }
                            }
                            catch (Exception e)
                            {
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Prepares text for an SQL string: apostrophes become an accent character, braces become
        /// parentheses, and the result is cut to maxLength characters. null gives "".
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

        private string ProperSqlString(string text)
        {
            // The very large limit means text is, in practice, never truncated.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Returns the charge for one billing period, rounded to two decimals. discount is a
        /// percent, so 10 gives a factor of 0.9. When billIntervallDays is below 1, price is a
        /// yearly price split by months: amount 2, interval 3, price 1200 and 10% give
        /// 2×3×1200×0.9/12 = 540.00. Otherwise the price is spread over 366 days: 30 days gives
        /// 177.049…, which rounds to 177.05.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100.0 - discount) / 100.0;
            double temporary;
            if (billIntervallDays < 1.0)
            {
                temporary = (amount * billIntervall * price * discount / 12.0);
            }
            else
            {
                temporary = (amount * billIntervallDays * price * discount / 366.0);
            }
            // Convert.ToInt64 rounds to the nearest whole number, with ties going to the even
            // neighbour, so this rounds to cents and does not truncate.
            return Convert.ToDouble(Convert.ToInt64(temporary * 100.0)) / 100.0;
        }

        /// <summary>
        /// vat is a percent: 100 at 25 gives 125. The result is not rounded.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return ((vat + 100.0) * price / 100.0);
        }

        /// <summary>
        /// This reverses CalculatePriceInclVat: 125 at 25 gives 100. The result is not rounded.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return (100.0 / (vat + 100.0) * priceIncl);
        }

        /// <summary>
        /// The VAT amount is rounded to cents. For example, 10.01 at 25% gives about 2.5025, which
        /// becomes 2.50.
        /// </summary>
        private double CalculateVat(double price, double vat)
        {
            return (Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0);
        }

        /// <summary>
        /// price × amount less a percent discount, rounded to cents. For example, 49.90 × 3 at 10%
        /// gives 134.73.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }

        /// <summary>
        /// Returns a new array that is increase slots longer. Old entries keep their indexes and
        /// the new slots are "". The other Increase* methods below follow the same pattern with
        /// their own fill values.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int p;
            string[] returnArray;
            int newSize = oldArray.Length;
            returnArray = new string[newSize + increase];
            for (p = 0; p < newSize; p++)
            {
                returnArray[p] = oldArray[p];
            }
            for (p = oldArray.Length; p < returnArray.Length; p++)
            {
                returnArray[p] = "";
            }
            return returnArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int p;
            int[] returnArray;
            int newSize = oldArray.Length;
            returnArray = new int[newSize + increase];
            for (p = 0; p < newSize; p++)
            {
                returnArray[p] = oldArray[p];
            }
            for (p = oldArray.Length; p < returnArray.Length; p++)
            {
                returnArray[p] = 0;
            }
            return returnArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int p;
            short[] returnArray;
            int newSize = oldArray.Length;
            returnArray = new short[newSize + increase];
            for (p = 0; p < newSize; p++)
            {
                returnArray[p] = oldArray[p];
            }
            for (p = oldArray.Length; p < returnArray.Length; p++)
            {
                returnArray[p] = 0;
            }
            return returnArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int p;
            long[] returnArray;
            int newSize = oldArray.Length;
            returnArray = new long[newSize + increase];
            for (p = 0; p < newSize; p++)
            {
                returnArray[p] = oldArray[p];
            }
            for (p = oldArray.Length; p < returnArray.Length; p++)
            {
                returnArray[p] = 0L;
            }
            return returnArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int p;
            bool[] returnArray;
            int newSize = oldArray.Length;
            returnArray = new bool[newSize + increase];
            for (p = 0; p < newSize; p++)
            {
                returnArray[p] = oldArray[p];
            }
            for (p = oldArray.Length; p < returnArray.Length; p++)
            {
                returnArray[p] = false;
            }
            return returnArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int p;
            DateTime[] returnArray;
            int newSize = oldArray.Length;
            returnArray = new DateTime[newSize + increase];
            for (p = 0; p < newSize; p++)
            {
                returnArray[p] = oldArray[p];
            }
            // Each new slot gets its own DateTime.Now reading, so the slots may differ by a few
            // ticks.
            for (p = oldArray.Length; p < returnArray.Length; p++)
            {
                DateTime newDate = DateTime.Now;
                returnArray[p] = newDate;
            }
            return returnArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int p;
            double[] returnArray;
            int newSize = oldArray.Length;
            returnArray = new double[newSize + increase];
            for (p = 0; p < newSize; p++)
            {
                returnArray[p] = oldArray[p];
            }
            for (p = oldArray.Length; p < returnArray.Length; p++)
            {
                returnArray[p] = 0.0;
            }
            return returnArray;
        }

        /// <summary>
        /// Works out when an agreement ends. An uncancelled agreement gets an end 100 periods
        /// ahead. A cancelled one ends at the first whole multiple of length months from the start
        /// that is not before cancelDate plus the cancelTime months of notice.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths(length * 100);
            }
            short p;
            DateTime end = agreementStart.AddMonths(length);
            DateTime cancel = cancelDate.AddMonths(cancelTime);
            // end only grows, so the loop finds the smallest k from 1 to 1000 with start +
            // k×length on or after the cancel date. For a 12-month agreement and a notice date 14
            // months in, p = 0 sets the end to 24 months, and later passes change nothing.
            for (p = 0; p < 999; p++)
            {
                if (cancel > end)
                {
                    end = agreementStart.AddMonths(length * (p + 2));
                }
            }
            return end;
        }

        /// <summary>
        /// Shows a no-permission notice in the language chosen by selectedLanguage, with any other
        /// code using the last branch. The dialog title is strStandard_Message.
        /// </summary>
        private void NoUserAccessMessage()
        {
            string question;
            if (selectedLanguage == "en")
            {
                question = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                question = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                question = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                question = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                question = "Användaren saknar behörighet.";
            }
            MessageBox.Show(question, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Turns an address into readable words. Text without a dot is returned unchanged.
        /// Otherwise dots become spaces, everything from the first '@' is dropped, and only words
        /// longer than 4 characters without ':', '/' or ',' are kept. For example "a.bbbbb.cc"
        /// gives "bbbbb". If no word survives, the original input is returned.
        /// </summary>
        private string GetStringFromInternetAddress(string address)
        {
            short p;
            string complete;
            string[] words;
            string input = address;
            if (address.Contains(".") == false)
            {
                return address;
            }
            address = address.Replace(".", " ");
            for (p = 0; p < address.Length; p++)
            {
                if (address.Substring(p, 1) == "@")
                {
                    address = address.Substring(0, p);
                    break;
                }
            }
            // An input that starts with '@' leaves nothing before it, so the original text is
            // returned.
            if (string.IsNullOrEmpty(address.Trim()) == true)
            {
                return input;
            }
            words = GetWords(address, " ");
            complete = "";
            for (p = 0; p < words.Length; p++)
            {
                if (words[p].Length > 4 && words[p].Contains(":") == false && words[p].Contains("/") == false && words[p].Contains(",") == false)
                {
                    if (complete != "")
                    {
                        complete = complete + " ";
                    }
                    complete = complete + words[p];
                }
            }
            if (complete == "")
            {
                return input;
            }
            return complete;
        }

        /// <summary>
        /// Appends three length-prefixed strings to ErrorLog.bin in binDirectory: the time as text,
        /// the internal description and the exception message. A failed try closes the stream,
        /// waits timeBetweenSaveLoad milliseconds and tries again, up to maxSaveAttempts times. It
        /// returns true on the first success and false when every attempt fails, or when
        /// maxSaveAttempts is 0 or less.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream file = null;
            BinaryWriter writer;
            int tries = 0;
            while (tries < maxSaveAttempts)
            {
                try
                {
                    file = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writer = new BinaryWriter(file);
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    file.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    // The close is wrapped because file is still null when the FileStream
                    // constructor itself threw.
                    try
                    {
                        file.Close();
                    }
                    catch (Exception exception2)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                tries++;
            }
            try
            {
                file.Close();
            }
            catch (Exception exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Shows the wait cursor over this form. Pair it with ProcessStop so the default cursor
        /// comes back.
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
        /// Returns the rounding difference: the including-VAT price minus the VAT and the
        /// excluding-VAT price, after each is formatted by ConvertToPrice and read back as a
        /// number. A nonzero result is moved 0.00001 further from zero, and zero stays zero. If the
        /// three formatted values read 125.00, 25.00 and 99.99, the result is 0.01001.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool first = true;
            string decimalSeparator = "";
            // Formatting 1.2 shows whether the current culture writes ',' or '.', and that
            // separator is put into every value before it is parsed.
            string sample = Convert.ToString(1.2);
            if (sample.Contains(",") == first)
            {
                decimalSeparator = ",";
            }
            if (sample.Contains(".") == first)
            {
                decimalSeparator = ".";
            }
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));
            double p = (Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl);
            if (p > 0.0)
            {
                p = p + 0.00001;
            }
            else if (p < 0.0)
            {
                p = p - 0.00001;
            }
            return p;
        }

        /// <summary>
        /// Returns true when every character is in an allowed set: letters, digits and . _ ! # $ %
        /// &amp; ' * + - / = ? ^ ` { | } ~, plus @ when email is true. An empty string gives true.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool first = true;
            byte b;
            int p;
            byte[] ascii = Encoding.ASCII.GetBytes(@string);
            for (p = 0; p < ascii.Length; p++)
            {
                b = ascii[p];
                if (b == 46 || b == 95 || (b > 64 && b < 91) || (b > 96 && b < 123) || (b > 47 && b < 58) || b == 33 || (b > 34 && b < 40) || b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63 || (b == 64 && email == first) || (b > 93 && b < 97) || (b > 122 && b < 127) || b == 140 || b == 142 || b == 156 || b == 158 || b == 159 || b >= 192)
                {
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The default allows '@', so email addresses pass.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step size by the value's size: below 20 the step is 1, then 10 below 200, 100
        /// below 2000, 1000 below 20000 and 10000 below 200000. For example, 150 gets a step of 10.
        /// At 200000 or more the current Increment is left unchanged.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int limit1 = 20, limit2 = 200, limit3 = 2000, limit4 = 20000, limit5 = 200000;
            int i1 = 1, i2 = 10, i3 = 100, i4 = 1000, i5 = 10000;
            if (numericUpDown.Value < limit1)
            {
                numericUpDown.Increment = i1;
            }
            else
            {
                if (numericUpDown.Value < limit2)
                {
                    numericUpDown.Increment = i2;
                }
                else
                {
                    if (numericUpDown.Value < limit3)
                    {
                        numericUpDown.Increment = i3;
                    }
                    else
                    {
                        if (numericUpDown.Value < limit4)
                        {
                            numericUpDown.Increment = i4;
                        }
                        else
                        {
                            if (numericUpDown.Value < limit5)
                            {
                                numericUpDown.Increment = i5;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks a label as edited by giving it the colour used for changed text.
        /// </summary>
        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// Shows a date picker as changed by colouring its calendar title and dates. The picker's
        /// own text box colour is not set here.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the text and strips leading zeros, so "0070" becomes "70". An all-zero value such
        /// as "000" becomes "", not "0".
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int p;
            int length = @string.Length;
            // The loop runs at most once per original character, and the length check stops
            // Substring on an empty string.
            for (p = 0; p < length; p++)
            {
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
