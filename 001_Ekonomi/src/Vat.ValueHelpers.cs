using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net;

namespace Ekonomi
{
    public partial class Vat: Form
    {
        /// <summary>
        /// Keeps a form reachable on screen. The width limit is the sum of every screen's
        /// working-area width and the height limit is the primary screen's working height, or 700
        /// if no screen reports as primary. The form is then shifted back so its right and bottom
        /// edges fit, shrunk to the limit minus 6 but never below MinimumSize, and finally
        /// MinimumSize is raised for screen scaling.
        /// </summary>
        void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool primary = true;
            int maxWidth;
            string str;
            int maxHeight = 700;
            maxWidth = 0;
            foreach(Screen screen in Screen.AllScreens)
            {
                // Only the primary screen sets the height, while the widths of all screens are
                // added whatever their arrangement.
                if (screen.Primary == primary)
                {
                    maxHeight = screen.WorkingArea.Height;
                }
                maxWidth += screen.WorkingArea.Width;
            }
            // A top-left corner within 3 pixels of the limits or beyond them triggers the prompt:
            // X 1918 with maxWidth 1920 qualifies, since 1920 < 1921.
            if (maxWidth < form.Location.X + 3 || maxHeight < form.Location.Y + 3)
            {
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
                else
                {
                    str = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // GetMessageTitle derives the caption from the chosen text. Answering No leaves
                // the form where it is and ends the method here, so none of the later size or
                // scaling steps run.
                if (MessageBox.Show(this, str, GetMessageTitle(str), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                // (3,3) is just inside the top-left of the primary screen; the checks below may
                // still shift or shrink the form.
                form.Location = new System.Drawing.Point(3, 3);
            }
            if (form.Width + form.Location.X > maxWidth)
            {
                int newPositionX = maxWidth - form.Width;
                // The new left edge never goes below 3, so a form wider than the whole area is
                // pinned at 3 and later shrunk by the width check. Example: maxWidth 1920, width
                // 800, X 1500 gives 1120.
                if (newPositionX > 2) newPositionX = newPositionX; else newPositionX = 3;
                form.Location = new System.Drawing.Point(newPositionX, form.Location.Y);
            }
            if (form.Height + form.Location.Y > maxHeight)
            {
                int newPositionY = maxHeight - form.Height;
                // Same rule vertically: maxHeight 1040, height 600, Y 700 moves the form to Y 440.
                if (newPositionY > 2) newPositionY = newPositionY; else newPositionY = 3;
                form.Location = new System.Drawing.Point(form.Location.X, newPositionY);
            }
            // Positions left of or above all screens are reset to 3 pixels from the edge.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) form.Location = new System.Drawing.Point(3, form.Location.Y);
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) form.Location = new System.Drawing.Point(form.Location.X, 3);
            // Size checks run after the position checks, so a form pinned at 3 that is then cut to
            // maxWidth - 6 ends 3 pixels short of the far edge.
            if (form.Width > maxWidth)
            {
                int newWidth = maxWidth - 6;
                // MinimumSize wins over the screen limit, so a form can stay larger than the area.
                if (newWidth < form.MinimumSize.Width) newWidth = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(newWidth, form.Height));
            }
            if (form.Height > maxHeight)
            {
                int newHeight = maxHeight - 6;
                if (newHeight < form.MinimumSize.Height) newHeight = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, newHeight));
            }
            // Only when auto-scaling is above 1 in either direction, and only for forms whose
            // minimum and maximum sizes differ in some direction; fixed-size forms keep their
            // limits.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // ratioX and ratioY take only that share of the extra scale: autoScaleRatioX
                    // 1.5 with ratioX 0.25 gives 1.125, so a minimum width of 400 becomes 450.
                    double movingRatioX = (autoScaleRatioX - 1) * ratioX + 1;
                    double movingRatioY = (autoScaleRatioY - 1) * ratioY + 1;
                    int minWidth = form.MinimumSize.Width;
                    int minHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * movingRatioX);
                        // The scaled minimum is capped at MaximumSize only when a positive maximum
                        // is set; a maximum of 0 leaves it uncapped.
                        if (minWidth > form.MaximumSize.Width)
                        {
                            if (form.MaximumSize.Width > 0) minWidth = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * movingRatioY);
                        if (minHeight > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0) minHeight = form.MaximumSize.Height;
                        }
                    }
                    form.MinimumSize = new System.Drawing.Size(minWidth, minHeight);
                }
            }
        }
        /// <summary>
        /// Default overload: a quarter of the extra horizontal scale and half of the extra vertical
        /// scale go into MinimumSize.
        /// </summary>
        void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }
        /// <summary>
        /// Computes a modulus-11 check digit. Digits are read from the right; without multipliers
        /// the weights cycle 2,3,4,5,6,7,2,… and with multipliers the given digits are used in
        /// order starting at the rightmost digit. Remainder 0 gives "0", 11 minus the remainder
        /// equal to 10 gives charX, and any other remainder gives 11 minus it as text. Example:
        /// "123" weighs 3*2 + 2*3 + 1*4 = 16, remainder 5, result "6".
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
            // Both inputs are reduced to digits first, so spaces and separators are ignored; a
            // multiplier string with no digits falls back to the default cycle.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (String.IsNullOrEmpty(number)) return "";
            int sum;
            double mod;
            int[] intNumber;
            short multiplier;
            short partStart;
            short partEnd;
            short i;
            short k;
            // Doubles the multiplier string until it covers every digit, so "21" becomes "2121"
            // for a four-digit number; k only counts passes.
            if (multipliers.Length > 0) for(k = 0; multipliers.Length < number.Length; k++) multipliers = multipliers + multipliers;
            intNumber = new int[number.Length];
            for (i = 0; i < intNumber.Length; i++) intNumber[i] = 0;
            // intNumber[0] holds the rightmost digit, so weighting starts at the least significant
            // end.
            for (i = 0; i < number.Length; i++) intNumber[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            multiplier = 2;
            sum = 0;
            if (multipliers == "") for(partStart = 0, partEnd = (short)intNumber.Length;partStart < partEnd;partStart++)
            {
                sum = intNumber[partStart] * multiplier + sum;
                multiplier++;
                // Wraps the weight from 7 back to 2.
                if (multiplier > 7) multiplier = 2; else multiplier = multiplier;
            }
            else for(partStart = 0;partStart < intNumber.Length;partStart++) 
                sum = Convert.ToInt32(multipliers.Substring(partStart, 1)) * intNumber[partStart] + sum;
            // These two steps keep the fractional part of sum / 11, which equals the remainder
            // divided by 11; for 16 that is 5/11, about 0.4545.
            mod = Convert.ToDouble(sum) / 11;
            mod -= Convert.ToDouble(sum / 11);
            // The tolerance treats floating error around zero as a sum that is an exact multiple
            // of 11.
            if (mod < 0.001 && mod > -0.001) return "0";
            // 11 - fraction * 11 equals 11 minus the remainder up to floating error;
            // Convert.ToInt16 rounds to the nearest whole number, so 5.9999 becomes 6.
            mod = 11 - mod * 11;
            // Remainder 1 gives 10, which is not one digit, so charX is returned; both shorter
            // overloads pass "X".
            if (Convert.ToInt16(mod) == 10) return charX;
            return Convert.ToInt16(mod).ToString();
        }
        string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// Max 0 means no clamping, so only filtering happens; with allowNegative a leading minus
        /// survives, so " -5a" gives "-5".
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative)
        {
            return GetIntFromString(@string, allowNegative, 0);
        }
        /// <summary>
        /// Digits only, no minus and no clamping: "12-3" gives "123".
        /// </summary>
        string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        /// <summary>
        /// Keeps only the digits, plus a leading minus when allowNegative is set or min is
        /// negative. It clamps to max and min only when max &gt; 0 or min &lt; 0. Example:
        /// "abc250" with max 100 gives "100".
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool submin;
            string chr;
            short k;
            string retString;
            // submin is true when a negative result is possible, either by flag or by a negative
            // min.
            if (min < 0 || allowNegative) submin = true; else submin = false;
            @string = @string.Trim();
            retString = "";
            for (k = 0; k < @string.Length; k++)
            {
                chr = @string.Substring(k, 1);
                if (chr == "0" || chr == "1" || chr == "2" || chr == "3" || chr == "4" || chr == "5" || chr == "6" || chr == "7" || chr == "8" || chr == "9")
                {
                    retString = retString + chr;
                }
                else
                {
                    if (chr == "-" && submin == true)
                    {
                        // A minus is kept only as the very first character after trimming; one
                        // elsewhere is dropped, so "5-3" gives "53".
                        if (k == 0)
                        {
                            retString = retString + chr;
                        }
                    }
                }
            }
            // Clamping runs only with a positive max or negative min. Text that does not parse
            // ("", a lone "-", or more digits than Int64 holds) becomes 0 first, so the method
            // then returns a number even for input with no digits.
            if (max > 0 || min < 0)
            {
                long val = 0;
                try { val = Convert.ToInt64(retString); }
                catch (Exception) { }
                // With max 100 and min -100, "-250" gives -100. With max 0 and a negative min, any
                // positive value is clamped down to 0.
                if (val > max) val = max; else if (val < min) val = min;
                retString = val.ToString();
            }
            return retString;
        }
        /// <summary>
        /// allowNegative makes the range symmetric, -max to max; otherwise it is 0 to max. With max
        /// 0 neither case clamps, since the four-argument method then sees max 0 and min 0.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            if (allowNegative == true)
            {
                return GetIntFromString(@string, true, max, -max);
            }
            else return GetIntFromString(@string, allowNegative, max, 0);
        }
        /// <summary>
        /// Max 0 turns off clamping and separator conversion, so the filtered text is returned as
        /// typed.
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Filters text to a decimal string: digits, a leading minus when allowed, and only the
        /// first ',' or '.' as separator, with later separators dropped. Example: "1.234,5" becomes
        /// "1.2345".
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            // negativeAllowed is always true, so comparing allowNegative with it just tests
            // whether allowNegative is true.
            bool negativeAllowed = true;
            @string = @string.Trim();
            string chr;
            string retString = "";
            double val;
            short k;
            string str;
            bool has = false;
            for (k = 0; k < @string.Length; k++)
            {
                chr = @string.Substring(k, 1);
                if (chr == "0" || chr == "1" || chr == "2" || chr == "3" || chr == "4" || chr == "5" || chr == "6" || chr == "7" || chr == "8" || chr == "9")
                {
                    retString = retString + chr;
                }
                else if (chr == "-" && allowNegative == negativeAllowed && k == 0)
                {
                    retString = retString + chr;
                }
                else if ((chr != "," && chr != ".") || has == true) continue;
                else
                {
                    retString = retString + chr;
                    has = true;
                }
            }
            // Only with a non-zero max is the text parsed. The separator is first rewritten to the
            // one the current culture produces when formatting 12.34, and the clamped value is
            // formatted back, so the output then carries the culture's separator.
            if (max != 0)
            {
                double tmpMin = -max;
                str = Convert.ToString(12.34);
                if (str.Contains(",")) retString = retString.Replace(".", ",");
                else if (str.Contains(".")) retString = retString.Replace(",", ".");
                val = 0;
                // Unparsable text such as "" or "-" becomes 0 before clamping.
                try { val = Convert.ToDouble(retString); }
                catch (Exception) { }
                // With negatives allowed the range is -max to max, else 0 to max. With
                // allowNegative false, "-7" has already lost its minus during filtering and stays
                // 7.
                if (val > max) val = max;
                if (allowNegative == negativeAllowed && val < tmpMin) val = tmpMin;
                else if (allowNegative == false && val < 0) val = 0;
                retString = val.ToString();
            }
            return retString;
        }
        /// <summary>
        /// Validates a digit string. Under 12 characters it must parse as Int64 and be greater than
        /// 0, so "0", "" and "-5" give false. From 12 characters up, a positive value is not
        /// required, only that each 10-character chunk parses.
        /// </summary>
        bool CheckIntString(string @string)
        {
            short i;
            bool bResult;
            string str;
            short maxParts;
            if (@string.Length >= 12)
            {
                // A 15-character string gives 15 / 10 + 1 = 2 chunks: characters 0-9, then 10-14
                // followed by five padding zeros.
                maxParts = (short)(@string.Length / 10 + 1);
                // The padding keeps the last chunk's Substring inside the string for any length.
                @string = @string + "000000000000000000000";
                bResult = true;
                for (i = 0; i < maxParts; i++)
                {
                    str = @string.Substring(i * 10, 10);
                    try { Convert.ToInt64(str); }
                    catch (Exception)
                    {
                        bResult = false;
                        break;
                    }
                }
                return bResult;
            }
            else
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0) bResult = true; else bResult = false;
                }
                catch (Exception) { return false; }
            }
            return bResult;
        }
        /// <summary>
        /// Removes every selected item, then selects one near where removal happened. Walking from
        /// the end keeps the indexes of items not yet visited unchanged as items are removed.
        /// </summary>
        void RemoveSelectedItems(ListView listView)
        {
            bool active = true;
            int i;
            int selectedIndex = listView.Items.Count - 1;
            for (i = listView.Items.Count - 1; i > -1; i--)
            {
                if (listView.Items[i].Selected == active)
                {
                    // selectedIndex ends as the lowest removed index, or the last index when
                    // nothing was selected.
                    if (i >= selectedIndex) selectedIndex = selectedIndex; else selectedIndex = i;
                    listView.Items.RemoveAt(i);
                }
            }
            if (listView.Items.Count >= 1)
            {
                i = listView.Items.Count - 1;
                // The item now at selectedIndex is selected, or the last item if that index is
                // past the end. Example: five items with 1 and 3 selected leaves three items and
                // selects index 1, formerly index 2.
                if (i < selectedIndex) listView.Items[listView.Items.Count - 1].Selected = true;
                else listView.Items[selectedIndex].Selected = true;
                // Gives the list focus after the change.
                listView.Select();
            }
        } 
        /// <summary>
        /// Builds a text such as "Win32NT 6.1.0.7600 (Windows 7 / Win2008Server R2)": platform
        /// name, then the version numbers, then a product name when major, minor and in some cases
        /// build match the table below. Any platform other than the first three is reported as
        /// "WinCE".
        /// </summary>
        string GetInformationOsVersion()
        {
            string informationOSVersion;
            short minor;
            string[] ostmp;
            short build;
            short major;
            int revision;
            PlatformID platformID;
            System.OperatingSystem version;
            version = Environment.OSVersion;
            platformID = version.Platform;
            if (platformID == PlatformID.Win32Windows)
            {
                informationOSVersion = "Win32Windows";
            }
            else if (platformID == PlatformID.Win32NT)
            {
                informationOSVersion = "Win32NT";
            }
            else if (platformID == PlatformID.Win32S)
            {
                informationOSVersion = "Win32S";
            }
            else
            {
                informationOSVersion = "WinCE";
            }
            System.Version version2 = version.Version;
            if (version2 != null)
            {
                build = (short)version2.Build;
                major = (short)version2.Major;
                minor = (short)version2.Minor;
                revision = version2.Revision;
                // The order is major.minor.revision.build, with revision placed before build.
                ostmp = new string[] { informationOSVersion, " ", major.ToString(), ".", minor.ToString(), ".", revision.ToString(), ".", build.ToString() };
                informationOSVersion = String.Concat(ostmp);
                // Combinations outside the table, such as major 5 minor 1 with a build other than
                // 2600, get no suffix.
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        informationOSVersion += " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        informationOSVersion += " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        informationOSVersion += " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        informationOSVersion += " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            informationOSVersion += " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            informationOSVersion += " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            informationOSVersion += " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            informationOSVersion += " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        informationOSVersion += " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        informationOSVersion += " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    informationOSVersion += " (Windows 10)";
                }
            }
            return informationOSVersion;
        }
        /// <summary>
        /// Returns the first local address in dotted four-part form whose parts each have at most
        /// three characters and convert to Int16 below 1000; otherwise "". A failed host-name
        /// lookup is logged via SaveErrorLogEntry and gives "". Errors from GetHostEntry are not
        /// caught here and reach the caller.
        /// </summary>
        string GetInformationIpAddress()
        {
            string[] words;
            string myHostName = "";
            short i;
            string ipAddress;
            string word;
            IPHostEntry entryIP;
            try
            {
                myHostName = Dns.GetHostName();
            }
            catch (Exception exceptionError)
            {
                DateTime date = DateTime.Now;
                SaveErrorLogEntry(date, "Exception on System::Net::Dns::GetHostName()", exceptionError.Message);
                return "";
            }
            entryIP = Dns.GetHostEntry(myHostName);
            for (i = 0; i < entryIP.AddressList.Length; i = (short)(i + 1))
            { 
                ipAddress = entryIP.AddressList[i].ToString();
                // Reaching the loopback address ends the search with "", even if later entries
                // would match.
                if (ipAddress == "127.0.0.1") return "";
                // Dots become spaces so CountWords and GetWords can handle the four parts as
                // words.
                word = ipAddress.Replace(".", " ");
                if (CountWords(word) == 4)
                {
                    words = new string[4];
                    words = GetWords(word);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                    {
                        try
                        {
                            // A part that is not a number throws in Convert.ToInt16; the catch
                            // skips that address and moves on.
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000) return ipAddress;
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Replaces apostrophes with an acute accent and curly braces with round ones, then cuts
        /// the text to maxLength characters; null gives "". The one-argument overload uses a limit
        /// of 999999999.
        /// </summary>
        string ProperSqlString(string text, int maxLength)
        {
            if (text == null) return "";
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength) text = text.Substring(0, maxLength);

            return text;
        }
        string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }
        /// <summary>
        /// Price for one billing period, rounded to cents; discount is a percentage. With
        /// billIntervallDays below 1, the period is billIntervall months of a yearly price (divided
        /// by 12); otherwise it is billIntervallDays days of the yearly price divided by 366.
        /// Example: price 1200, amount 2, discount 10, 3 months gives 2*3*1200*0.9/12 = 540.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100.0 - discount) / 100.0;
            double dblprice;

            if (billIntervallDays < 1) dblprice = amount * billIntervall * price * discount / 12.0;
            else dblprice = amount * billIntervallDays * price * discount / 366;

            // Convert.ToInt64 rounds to the nearest whole number, so scaling by 100 first rounds
            // to cents: 12.3456 gives 12.35.
            return Convert.ToDouble(Convert.ToInt64(dblprice * 100)) / 100.0;
        }
        /// <summary>
        /// Adds vat as a percentage: 100 at 25 gives 125, without rounding.
        /// </summary>
        double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100.0) * price / 100.0;
        }
        /// <summary>
        /// Inverse of CalculatePriceInclVat, without rounding: 125 at 25 gives 100.
        /// </summary>
        double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100.0 / (vat + 100.0) * priceIncl;
        }
        /// <summary>
        /// VAT amount on a price, rounded to cents: 19.99 at 25 is 4.9975, which rounds to 5.00.
        /// </summary>
        double CalculateVat(double price, double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }
        /// <summary>
        /// Discounted line total rounded to cents: 19.99 × 3 with 10 percent discount is 53.973,
        /// which gives 53.97.
        /// </summary>
        double CalculateServicePrice(double price, double amount, double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
        }
        /// <summary>
        /// Returns a larger copy of oldArray with increase extra slots filled with "". increase
        /// must be zero or more, because the copy loop always runs over the full old length. The
        /// Int32, Int16, Int64, Boolean and Double versions below follow the same pattern with 0,
        /// false or 0.0.
        /// </summary>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int i;
            int size = oldArray.Length;
            string[] newArray = new string[size + increase];
            for (i = 0; i < size; i++) newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++) newArray[i] = "";
            return newArray;
        }
        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int i;
            int size = oldArray.Length;
            int[] newArray = new int[size + increase];
            for (i = 0; i < size; i++) newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++) newArray[i] = 0;
            return newArray;
        }
        short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int i;
            int size = oldArray.Length;
            short[] newArray = new short[size + increase];
            for (i = 0; i < size; i++) newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++) newArray[i] = 0;
            return newArray;
        }
        long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int i;
            int size = oldArray.Length;
            long[] newArray = new long[size + increase];
            for (i = 0; i < size; i++) newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++) newArray[i] = 0;
            return newArray;
        }
        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i;
            int size = oldArray.Length;
            bool[] newArray = new bool[size + increase];
            for (i = 0; i < size; i++) newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++) newArray[i] = false;
            return newArray;
        }
        /// <summary>
        /// New slots get DateTime.Now, read once per slot, so their values can differ slightly.
        /// </summary>
        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            DateTime date;
            int i;
            int size = oldArray.Length;
            DateTime[] newArray = new DateTime[size + increase];
            for (i = 0; i < size; i++) newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                date = DateTime.Now;
                newArray[i] = date;
            }
            return newArray;
        }
        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i;
            int size = oldArray.Length;
            double[] newArray = new double[size + increase];
            for (i = 0; i < size; i++) newArray[i] = oldArray[i];
            for (i = oldArray.Length; i < newArray.Length; i++) newArray[i] = 0.0;
            return newArray;
        }
        /// <summary>
        /// Finds the end date of an agreement that renews by whole periods of length months. When
        /// not canceled, the end is start plus length × 100 months.
        /// </summary>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            short j;
            if (canceled == false)
                return agreementStart.AddMonths(length * 100);
            // Canceled: the end starts one period after agreementStart and moves forward whole
            // periods until it is not before the cancel date plus cancelTime months. Example:
            // length 12 and a notice ending 17 months after start moves the end from month 12 to
            // month 24, and later passes leave it there.
            DateTime agrementEndDate = agreementStart.AddMonths(length);
            DateTime cancelDatePlus = cancelDate.AddMonths(cancelTime);
            // The 999 passes bound the search: beyond that the end stops at start plus 1000 ×
            // length months.
            for (j = 0; j < 999; j++)
            {
                if (cancelDatePlus > agrementEndDate)
                    agrementEndDate = agreementStart.AddMonths(length * (j + 2));
            }
            return agrementEndDate;
        }
        /// <summary>
        /// Shows the no-permission notice in the language set by selectedLanguage; any code other
        /// than the four tested uses the last text. The caption is strStandard_Message.
        /// </summary>
        void NoUserAccessMessage()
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
            MessageBox.Show(str, strStandard_Message, 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Reduces an internet or e-mail address to its meaningful words. Text without a dot is
        /// returned unchanged. Dots become spaces and everything from the first '@' on is cut.
        /// </summary>
        string GetStringFromInternetAddress(string address)
        {
            string addressSave;
            string str;
            string[] words;
            short k;
            str = address;
            if (!address.Contains(".")) return address;
            address = address.Replace(".", " ");
            for (k = 0; k < address.Length; k++)
            {
                if (address.Substring(k, 1) == "@")
                {
                    address = address.Substring(0, k);
                    break;
                }
            }
            if (String.IsNullOrEmpty(address.Trim())) return str;
            words = GetWords(address, " ");
            addressSave = "";
            for (k = 0; k < words.Length; k++)
                if (words[k].Length > 4 && !words[k].Contains(":") && 
                    !words[k].Contains("/") && !words[k].Contains(","))
                {
                    if (addressSave != "") addressSave = addressSave + " ";
                    addressSave = addressSave + words[k];
                }
            if (addressSave == "") return str;
            return addressSave;
        }
        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory, made of three length-prefixed
        /// strings: date text, internal description and exception message. A failed attempt closes
        /// the stream, waits timeBetweenSaveLoad and retries, up to maxSaveAttempts times. True
        /// means written; false means every attempt failed, and with maxSaveAttempts 0 nothing is
        /// tried.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            int i;
            FileStream fs = null;
            BinaryWriter writer;
            for (i = 0; i < maxSaveAttempts; i = i + 1)
            {
                try
                {
                    fs = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writer = new BinaryWriter(fs);
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fs may still be null, or a stream from an earlier attempt; any error from
                    // Close is ignored.
                    try { fs.Close(); }
                    catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try { fs.Close(); }
            catch (Exception) { }
            return false;
        }
        public void ProcessStart()
        {
            // The wait cursor stays until ProcessStop sets the default cursor again.
            Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Returns the round-off. It takes the incl-VAT price formatted by ConvertToPrice with its
        /// third argument true, then subtracts the VAT and excl-VAT price formatted with it false,
        /// all parsed back as numbers. The culture's decimal separator is found by formatting 1.2,
        /// and every ',' or '.' in ConvertToPrice's output is rewritten to it before parsing.
        /// </summary>
        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool active = true;
            string strPoint = "";
            double roundOffValue;
            string str1_2 = Convert.ToString(1.2);
            if (str1_2.Contains(",") == active) strPoint = ",";
            if (str1_2.Contains(".") == active) strPoint = ".";
            dblVat = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblVat), false, false).Replace(",", strPoint).Replace(".", strPoint));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceExcl), false, false).Replace(",", strPoint).Replace(".", strPoint));
            roundOffValue = Convert.ToDouble(ConvertToPrice(currency, Convert.ToString(dblPriceIncl), true, false).Replace(",", strPoint).Replace(".", strPoint)) - dblVat - dblPriceExcl;
            // A non-zero result is moved 0.00001 further from zero; zero stays zero.
            if (roundOffValue > 0) roundOffValue = roundOffValue + 0.00001;
            else if (roundOffValue < 0) roundOffValue = roundOffValue - 0.00001;
            return roundOffValue;
        }
        /// <summary>
        /// Checks every character against an allowed set: ASCII letters and digits, '.', and the
        /// symbols in the comment below, with '@' passing only when email is true. Any other byte
        /// returns false at once, and an empty string returns true. Encoding.ASCII turns each
        /// non-ASCII character into byte 63, which the '?' case accepts.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            //True retun if email = True: "a-z A-Z 0-9 @ . ! # $ % & ' * + / = ? ^ _ ` { | } ~ -"
            bool result = true;
            byte chr;
            int size;
            int i;
            byte[] bytes = Encoding.ASCII.GetBytes(@string);
            size = bytes.Length;
            for (i = 0; i < size; i++)
            {
                chr = (byte)(bytes[i]);
                if (chr == 46) continue;
                else if (chr > 64 && chr < 91) continue;
                else if (chr > 96 && chr < 123) continue;
                else if (chr > 47 && chr < 58) continue;
                else if (chr == 33) continue;
                else if (chr > 34 && chr < 40) continue;
                else
                {
                    switch (chr)
                    {
                        case 42: continue; //*
                        case 43: continue; //+
                        case 45: continue; //-
                        case 47: continue; // /
                        case 61: continue; //=
                        case 63: continue; //?
                    }
                    if (chr == 64)
                    {
                        // result is still true here, so this tests whether email is true.
                        if (email == result) continue;
                        return false;
                    }
                    else if (chr > 93 && chr < 97) continue;
                    else if (chr > 122 && chr < 127) continue;
                    else
                    {
                        switch (chr)
                        {
                            case 140: continue; //Œ               
                            case 142: continue; //Ž
                            case 156: continue; //œ 
                            case 158: continue; //ž
                            case 159: continue; //Ÿ
                        }
                        //'' Alla tecken från 192 och uppåt:  ÁÀÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖ×ØÙÚÛÜÝÞßàáâãäåæçèéêëìíîïðñòóôõö÷øùúûüýþÿ
                        if (chr < 192) return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Default overload treats the text as an e-mail address, so '@' is allowed.
        /// </summary>
        bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }
        /// <summary>
        /// Sets the step from the current value. Below 20 it steps by 1, below 200 by 10, below
        /// 2000 by 100, below 20000 by 1000 and below 200000 by 10000; from 200000 up the increment
        /// is left as it was. The thresholds are the values assigned, e.g. five_hundred holds 20.
        /// Example: 150 gets 10.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int five_hundred = 20;
            int one = 1;
            int two_hundred_fifty = 200;
            int ten = 10;
            int twenty_hundred = 2000;
            int hundred = 100;
            int twenty_thousands = 20000;
            int thousand = 1000;
            int two_hundred_thousands = 200000;
            int ten_thousands = 10000;
            if (numericUpDown.Value < five_hundred)
            {
                numericUpDown.Increment = one;
                return;
            }
            if (numericUpDown.Value < two_hundred_fifty)
            {
                numericUpDown.Increment = ten;
                return;
            }
            if (numericUpDown.Value < twenty_hundred)
            {
                numericUpDown.Increment = hundred;
                return;
            }
            if (numericUpDown.Value < twenty_thousands)
            {
                numericUpDown.Increment = thousand;
                return;
            }
            if (numericUpDown.Value < two_hundred_thousands)
            {
                numericUpDown.Increment = ten_thousands;
            }
        }
        void ValidateLabelChange(Label label)
        {
            // Marks the label as changed by giving it colorChangedText.
            label.ForeColor = colorChangedText;
        }
        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // Only the calendar title and calendar text colors are set.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        /// <summary>
        /// Trims the text and drops leading zeros: "007" gives "7", "000" gives "" and "0.5" gives
        /// ".5". The loop runs at most the original length, and the length check stops it once the
        /// text is empty.
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            short i, max;
            @string = @string.Trim();
            max = (short)@string.Length;
            for (i = 0; i < max; i = (short)(i + 1))
            {
                if (@string.Length <= 0 || @string.Substring(0, 1) != "0")break;
                @string = @string.Substring(1, @string.Length - 1);
            }
            return @string;
        }

    }
}
