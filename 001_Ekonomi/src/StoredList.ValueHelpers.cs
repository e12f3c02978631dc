/*
 * Helpers for the StoredList form that keep a window on the desktop, filter and clamp numbers
 * typed as text, compute a modulus-11 check digit, and do price, VAT and agreement-date
 * arithmetic. They also grow arrays, list-view selection and a few environment and UI utilities.
 * Each method works mostly on what it is given and returns a new value, but several read form
 * state: selectedLanguage for message text, autoScaleRatioX/Y for scaling, colorChangedText,
 * binDirectory and the save-retry settings. The IP lookup reports failures through
 * SaveErrorLogEntry. The string-to-number helpers and GetRoundOffValue depend on the current
 * culture's decimal separator.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Net;

namespace Ekonomi
{
    public partial class StoredList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Brings a form back onto the desktop, then enlarges its minimum size for display scaling.
        /// The desktop is taken as the sum of every screen's working-area width by the primary
        /// screen's working-area height, or 700 if no screen reports itself primary, so screens are
        /// treated as side by side. ratioX and ratioY set how much of the extra scaling reaches the
        /// minimum size.
        /// </summary>
        void CheckFormValues(Form form, Double ratioX, Double ratioY)
        {
            bool primaryScreen = true;

            int screenArea = 0, screenHeight = 700;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Primary == primaryScreen)
                {
                    screenHeight = screen.WorkingArea.Height;
                }

                screenArea += screen.WorkingArea.Width;
            }

            // A top-left corner within 3 pixels of the right or bottom edge already counts as
            // outside. Answering No returns at once, so none of the clamping or scaling below
            // runs.
            if (screenArea < form.Location.X + 3 || screenHeight < form.Location.Y + 3)
            {
                string strMessage;
                // Any language code other than the four tested falls through to the last message.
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
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // After Yes the form starts at (3, 3), and the clamps below can still shrink it if
                // it is larger than the desktop.
                form.Location = new System.Drawing.Point((int)3, (int)3);
            }

            // The clamps run in order: right and bottom edges first, then coordinates left of or
            // above all screens, then size. A form wider than the desktop ends up at X = 3
            // before its width is cut.
            if (form.Location.X + form.Width > screenArea)
            {
                int tmpX = screenArea - form.Width;

                form.Location = new System.Drawing.Point((int)(tmpX < 3 ? 3 : tmpX), form.Location.Y);
            }
            if (form.Location.Y + form.Height > screenHeight)
            {
                int tmpY = screenHeight - form.Height;

                form.Location = new System.Drawing.Point(form.Location.X, (int)(tmpY < 3 ? 3 : tmpY));
            }

            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }

            // The width is cut to the desktop width minus 6, which leaves 3 pixels on each side,
            // but never below MinimumSize.Width. A form whose minimum is wider than the desktop
            // therefore stays wider than it.
            if (form.Width > screenArea)
            {
                int tmpWidth = screenArea - 6;
                if (tmpWidth < form.MinimumSize.Width)
                {
                    tmpWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(new System.Drawing.Point(tmpWidth, form.Height));
            }
            if (form.Height > screenHeight)
            {
                int tmpHeight = screenHeight - 6;
                if (tmpHeight < form.MinimumSize.Height)
                {
                    tmpHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(new System.Drawing.Point(form.Width, tmpHeight));
            }

            // Minimum sizes are scaled only when at least one display ratio is above 1. A form
            // whose minimum and maximum sizes are equal is a fixed-size form and is left alone.
            if (autoScaleRatioX <= 1 && autoScaleRatioY <= 1)
            {
                return;
            }
            if (form.MinimumSize.Width == form.MaximumSize.Width &&
                form.MinimumSize.Height == form.MaximumSize.Height)
            {
                return;
            }

            // Only the fraction ratioX of the growth beyond 1 is applied. With autoScaleRatioX 1.5
            // and ratioX 0.25 the factor is 1.125, so a 400-pixel minimum width becomes 450.
            Double ratioXX = ((autoScaleRatioX - 1) * ratioX) + 1;
            Double ratioYY = ((autoScaleRatioY - 1) * ratioY) + 1;
            int newMinWidth = form.MinimumSize.Width;
            int newMinHeight = form.MinimumSize.Height;

            // Each axis is scaled only if it is free to resize. This keeps a fixed width with a
            // variable height fixed in width.
            if (form.MinimumSize.Width != form.MaximumSize.Width)
            {
                newMinWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratioXX);
                if (newMinWidth > form.MaximumSize.Width)
                {
                    // A MaximumSize of 0 means no maximum in Windows Forms, so the cap applies
                    // only when a positive maximum is set.
                    if (form.MaximumSize.Width > 0)
                    {
                        newMinWidth = form.MaximumSize.Width;
                    }
                }
            }
            if (form.MinimumSize.Height != form.MaximumSize.Height)
            {
                newMinHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratioYY);
                if (newMinHeight > form.MaximumSize.Height)
                {
                    if (form.MaximumSize.Height > 0)
                    {
                        newMinHeight = form.MaximumSize.Height;
                    }
                }
            }
            form.MinimumSize = new Size(newMinWidth, newMinHeight);
        }
        /// <summary>
        /// By default a quarter of the horizontal and half of the vertical extra scaling goes into
        /// the minimum size.
        /// </summary>
        void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Returns a modulus-11 check character for the digits of number, or "" when no digits
        /// remain after OnlyKeepNumbersInString. The digits are weighted from the right end,
        /// summed, and the result is 11 minus the sum's remainder modulo 11. A remainder of 0 gives
        /// "0" and a remainder of 1 gives charX.
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number))
            {
                return "";
            }


            // The custom weight string is doubled until it is at least as long as the number, so
            // weight i exists for every digit. An empty one is not extended; it selects the default
            // weights.
            if (multipliers.Length > 0)
            {
                // For example, weights "21" with a five-digit number grow to "2121" and then
                // "21212121"; extra weights past the number's length go unused.
                for (int i = 0; multipliers.Length < number.Length; i++)
                {
                    multipliers = multipliers + multipliers;
                }
            }

            int[] numbers = new int[number.Length];
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i] = 0;
            }
            // numbers[0] holds the rightmost digit, so index i counts positions from the right end
            // of the number.
            for (short i = 0; i < number.Length; i++)
            {
                numbers[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            }

            // The default weights cycle 2, 3, 4, 5, 6, 7, 2, ... starting at the rightmost digit.
            short c = 2;
            int mod11Int = 0;
            if (multipliers == "")
            {
                for (short i = 0; i < numbers.Length; i++)
                {
                    mod11Int = (numbers[i] * c) + mod11Int;
                    c++; if (c > 7) { c = 2; }
                }
            }
            else
            {
                for (short i = 0; i < numbers.Length; i++)
                {
                    // Custom weight i multiplies digit i counted from the right, so the first
                    // character of multipliers pairs with the last digit.
                    mod11Int = (Convert.ToInt32(multipliers.Substring(i, 1)) * numbers[i]) + mod11Int;
                }
            }

            Double mod11Dbl = Convert.ToDouble(mod11Int) / 11.0;

            // mod11Int / 11 is integer division, so decimals is the fractional part of sum/11;
            // multiplied by 11 it gives the remainder.
            Double decimals = mod11Dbl - Convert.ToDouble(mod11Int / 11);
            // The tolerance absorbs floating-point error when the sum is an exact multiple of 11.
            if (decimals < 0.001 && decimals > -0.001)
            {
                return "0";
            }

            // For example, "123" with default weights gives 3*2 + 2*3 + 1*4 = 16. The fractional
            // part of 16/11 is about 0.4545, times 11 gives 5, and 11 - 5 = 6, so the result is
            // "6". Convert.ToInt16 rounds away the floating-point residue.
            decimals = 11 - (decimals * 11);
            // Remainder 1 yields 10, which is not a single digit, so charX is returned in its
            // place.
            if (Convert.ToInt16(decimals) == 10)
            {
                return charX;
            }
            return Convert.ToInt16(decimals).ToString();
        }
        string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// Default weights, with "X" for a check value of 10.
        /// </summary>
        string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// A max of 0 turns off clamping, so both short overloads only filter the characters.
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
        /// Keeps only digits, plus a leading '-' when allowNegative is set or min &lt; 0. The '-'
        /// must be the first character after trimming. Clamping happens only when max &gt; 0 or min
        /// &lt; 0; otherwise the digit string is returned as filtered, and may be empty.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // allowNegativeBool is the constant true; comparisons against it amount to testing the
            // other flag.
            bool allowNegativeBool = true;

            @string = @string.Trim();
            string sChar, tmpString = "";

            bool negativeNumbers;
            // A minus sign is kept when allowNegative is set or min is negative.
            if (min < 0 || allowNegative)
            {
                negativeNumbers = allowNegativeBool;
            }
            else
            {
                negativeNumbers = false;
            }

            // Any character other than a digit is dropped without ending the scan, so "12a34"
            // becomes "1234". A '-' later in the text is dropped as well.
            for (short i = 0; i < @string.Length; i++)
            {
                sChar = @string.Substring(i, 1);
                if ((sChar == "0") || (sChar == "1") || (sChar == "2") || (sChar == "3") || (sChar == "4") ||
                    (sChar == "5") || (sChar == "6") || (sChar == "7") || (sChar == "8") || (sChar == "9") ||
                    ((sChar == "-") && (negativeNumbers == allowNegativeBool) && (i == 0)))
                {
                    tmpString = tmpString + sChar;
                }
            }

            if (max > 0 || min < 0)
            {
                long x = 0;

                try
                {
                    // Empty text, a lone "-" or a number too long for Int64 throws here, and x
                    // stays 0, which is then clamped.
                    x = Convert.ToInt64(tmpString);
                }
                catch (Exception)
                {
                }

                // For example, "12a34" with max 1000 and min 0 becomes 1234, which is capped to
                // "1000". When min is negative but max is 0, every positive input is capped to
                // "0".
                if (x > max)
                {
                    x = max;
                }
                else if (x < min)
                {
                    x = min;
                }

                tmpString = x.ToString();
            }

            return tmpString;
        }
        /// <summary>
        /// With allowNegative the range is symmetric, -max to max; otherwise it is 0 to max. A max
        /// of 0 on the negative path yields min 0, so no clamping happens.
        /// </summary>
        string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool allowNegativeBool = true;

            if (allowNegative == allowNegativeBool)
            {
                return GetIntFromString(@string, allowNegativeBool, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        string GetDoubleFromString(string @string, bool allowNegative)
        {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a leading '-' when allowNegative is set, and only the first ',' or '.'.
        /// For example, "1.234,5" becomes "1.2345" because the second separator is dropped. With
        /// max 0 the filtered text is returned as typed; otherwise it is parsed, clamped and
        /// reformatted.
        /// </summary>
        string GetDoubleFromString(string @string, bool allowNegative, Double max)
        {
            bool allowNegativeBool = true;

            @string = @string.Trim();
            string sChar, tmpString = "", tmpString2;
            Double x = 0;
            short i;
            bool addedDecimal = false;
            for (i = 0; i < @string.Length; i++)
            {
                sChar = @string.Substring(i, 1);
                if ((sChar == "0") || (sChar == "1") || (sChar == "2") || (sChar == "3") || (sChar == "4") ||
                    (sChar == "5") || (sChar == "6") || (sChar == "7") || (sChar == "8") || (sChar == "9") ||
                    ((sChar == "-") && (allowNegative == allowNegativeBool) && (i == 0)) ||
                    ((sChar == "," || sChar == ".") && addedDecimal == false))
                {
                    tmpString += sChar;

                    if (sChar == "," || sChar == ".")
                    {
                        addedDecimal = true;
                    }
                }
            }

            if (max != 0)
            {
                Double testDouble = 12.34;
                tmpString2 = testDouble.ToString();
                if (tmpString2.Contains(","))
                {
                    tmpString = tmpString.Replace(".", ",");
                }
                else if (tmpString2.Contains("."))
                {
                    tmpString = tmpString.Replace(",", ".");
                }


                x = 0;
                // Text that fails to parse, such as "" or "-", leaves x at 0.
                try
                {
                    x = Convert.ToDouble(tmpString);
                }
                catch (Exception)
                {
                }

                if (x > max)
                {
                    x = max;
                }
                // With negatives allowed the value is kept within -max to max; otherwise anything
                // below zero becomes 0.
                if (allowNegative == allowNegativeBool)
                {
                    Double tmpMaxRev = (Double)(max * -1.0);
                    if (x < tmpMaxRev)
                    {
                        x = tmpMaxRev;
                    }
                }
                else if (allowNegative == false && x < 0)
                {
                    x = 0;
                }

                // The result is formatted in the current culture, so its separator may differ from
                // the one typed.
                tmpString = x.ToString();
            }

            return tmpString;
        }
        /// <summary>
        /// Short strings, under 12 characters, pass only if they parse as an Int64 above zero, so
        /// "0", "-5" and "abc" are false. Longer strings are checked in 10-character chunks that
        /// each must parse, and there no sign or positive test is applied to the whole.
        /// </summary>
        bool CheckIntString(string @string)
        {
            if (@string.Length < 12)
            {
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // For a 23-character string, loops is 3, and chunks start at 0, 10 and 20. The zero
            // padding added below lets the last chunk read a full 10 characters.
            short loops = (short)((@string.Length / 10) + 1);
            @string = @string + "000000000000000000000";
            string tmpS;
            for (short i = 0; i < loops; i++)
            {
                tmpS = @string.Substring(i * 10, 10);

                try
                {
                    Convert.ToInt64(tmpS);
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
        /// one was, and focuses the list.
        /// </summary>
        void RemoveSelectedItems(ListView listView)
        {
            bool prelectedBool = true;

            int x;
            // tmpInt starts at the last index and tracks the lowest removed index. If nothing was
            // selected, the last item ends up selected.
            int tmpInt = listView.Items.Count - 1;
            // Walking backwards keeps the remaining indices valid while items are removed.
            for (x = listView.Items.Count - 1; x > -1; x--)
            {
                if (listView.Items[x].Selected == prelectedBool)
                {
                    tmpInt = x < tmpInt ? x : tmpInt;

                    listView.Items.RemoveAt(x);
                }
            }
            if (listView.Items.Count >= 1)
            {
                // If the lowest removed index is now past the end, the last remaining item is
                // selected. For example, with 5 items and indices 1 and 3 selected, the item
                // formerly at index 2 becomes index 1 and is selected.
                if (listView.Items.Count - 1 < tmpInt)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[tmpInt].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text of the platform name, the version numbers and, for known combinations, a
        /// Windows edition label.
        /// </summary>
        string GetInformationOsVersion()
        {
            string tmpString;
            OperatingSystem osInfo = System.Environment.OSVersion;

            switch (osInfo.Platform)
            {
                case System.PlatformID.Win32NT:
                    {
                        tmpString = "Win32NT";
                        break;
                    }
                case System.PlatformID.Win32S:
                    {
                        tmpString = "Win32S";
                        break;
                    }
                case System.PlatformID.Win32Windows:
                    {
                        tmpString = "Win32Windows";
                        break;
                    }
                case System.PlatformID.WinCE:
                    {
                        tmpString = "WinCE";
                        break;
                    }
                default:
                    {
                        tmpString = "WinCE";
                        break;
                    }
            }

            System.Version verInfo = osInfo.Version;
            if (verInfo != null)
            {
                short minor, major, build;
                int revision;
                build = (short)verInfo.Build;
                major = (short)verInfo.Major;
                minor = (short)verInfo.Minor;
                // Revision comes from the OS version and is kept as int.
                revision = verInfo.Revision;

                // The numbers are written in the order major.minor.revision.build.
                tmpString = tmpString + " " + major + "." + minor + "." + revision + "." + build;

                // Labels are added only for the listed major/minor pairs, and some only at a
                // specific build; other combinations keep only the platform and numbers. Major 10
                // is labelled whatever its minor and build.
                if (major == 4)
                {
                    if (minor == 1)
                    {
                        tmpString = tmpString + " (WinNT)";
                    }
                    else if (minor == 10)
                    {
                        tmpString = tmpString + " (Windows 98)";
                    }
                    else if (minor == 90)
                    {
                        tmpString = tmpString + " (Windows Me)";
                    }
                }
                else if (major == 5)
                {
                    if (minor == 0)
                    {
                        tmpString = tmpString + " (Windows 2000)";
                    }
                    else if (minor == 1)
                    {
                        if (build == 2600)
                        {
                            tmpString = tmpString + " (Windows XP)";
                        }
                    }
                    else if (minor == 2)
                    {
                        if (build == 3790)
                        {
                            tmpString = tmpString + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (major == 6)
                {
                    if (minor == 0)
                    {
                        if (build == 6000)
                        {
                            tmpString = tmpString + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minor == 1)
                    {
                        if (build >= 7600)
                        {
                            tmpString = tmpString + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minor == 2)
                    {
                        tmpString = tmpString + " (Windows 8 / Win2012Server)";
                    }
                    else if (minor == 3)
                    {
                        tmpString = tmpString + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (major == 10)
                {
                    tmpString = tmpString + " (Windows 10)";
                }
            }

            return tmpString;
        }

        /// <summary>
        /// Returns the first address of the local host that is written as four dot-separated
        /// numeric groups. It returns "" on a host-name failure, after logging it, and also when
        /// none matches.
        /// </summary>
        string GetInformationIpAddress()
        {
            string[] tmpParts;

            string hostName = "";
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception internalException)
            {
                DateTime tmpDT = DateTime.Now;

                SaveErrorLogEntry(tmpDT, "Exception on System::Net::Dns::GetHostName()", internalException.Message + "");
                return "";
            }

            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(hostName);
            string ip;

            for (short i = 0; i < ipEntry.AddressList.Length; i++)
            {
                ip = ipEntry.AddressList[i].ToString();
                // The loopback text stops the search at once, even if a matching address follows
                // it in the list.
                if (ip == "127.0.0.1")
                {
                    return "";
                }
                // Dots become spaces so that CountWords and GetWords split the address into its
                // groups. Addresses not written as four dot-separated groups are skipped.
                string ip2 = ip.Replace(".", " ");
                if (CountWords(ip2) == 4)
                {
                    tmpParts = GetWords(ip2);
                    // Each group must be at most three characters and parse as Int16. A parse
                    // failure skips only this address.
                    if (tmpParts[0].Length < 4 &&
                        tmpParts[1].Length < 4 &&
                        tmpParts[2].Length < 4 &&
                        tmpParts[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(tmpParts[0]) < 1000 &&
                                Convert.ToInt16(tmpParts[1]) < 1000 &&
                                Convert.ToInt16(tmpParts[2]) < 1000 &&
                                Convert.ToInt16(tmpParts[3]) < 1000)
                            {
                                return ip;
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
        /// Returns "" for null. Otherwise it replaces apostrophes with an acute accent and braces
        /// with parentheses, then cuts the text to maxLength characters. maxLength must not be
        /// negative, or Substring throws.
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
        string ProperSqlString(string text)
        {
            // The default limit is so large that in practice nothing is cut.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Price for one billing period of an agreement. price is taken as a yearly rate, spread
        /// over months (/12) or days (/366), and then discounted by a percentage.
        /// </summary>
        Double CalculateAgreementPrice(Double price, Double amount, Double discount, Double billIntervall, Double billIntervallDays)
        {
            // The percentage becomes a multiplier: 10 becomes 0.9.
            discount = (100 - discount) / 100;

            Double tmpPrice;
            // A day count under 1 selects the month-based formula. For example, price 1200, amount
            // 2, interval 3 months and discount 10 gives 2 * 3 * 1200 * 0.9 / 12 = 540.00.
            if (billIntervallDays < 1)
            {
                tmpPrice = (amount * billIntervall * price * discount) / 12;
            }
            else
            {
                tmpPrice = (amount * billIntervallDays * price * discount) / 366;
            }

            // Convert.ToInt64 rounds to the nearest whole number, with halves going to the even
            // one, so the result is rounded to two decimals.
            return Convert.ToDouble(Convert.ToInt64(tmpPrice * 100)) / 100.0;
        }
        /// <summary>
        /// No rounding here. For example, price 100 with VAT 25 gives 125.
        /// </summary>
        Double CalculatePriceInclVat(Double price, Double vat)
        {
            return ((vat + 100) * price) / 100.0;
        }
        /// <summary>
        /// The inverse of CalculatePriceInclVat: 125 with VAT 25 gives 100, unrounded.
        /// </summary>
        Double CalculatePriceExclVat(Double priceIncl, Double vat)
        {
            return (100.0 / (vat + 100)) * priceIncl;
        }
        /// <summary>
        /// The VAT amount is rounded to two decimals. For example, 19.99 at 25 gives 4.9975, which
        /// scales to 499.75 and rounds to 500, so the result is 5.00.
        /// </summary>
        Double CalculateVat(Double price, Double vat)
        {
            return Convert.ToDouble(Convert.ToInt64(((price * vat) / 100.0) * 100)) / 100.0;
        }
        /// <summary>
        /// For example, price 49.5, amount 3 and discount 10 gives 148.5 * 0.9 = 133.65, rounded to
        /// two decimals.
        /// </summary>
        Double CalculateServicePrice(Double price, Double amount, Double discount)
        {
            return Convert.ToDouble(Convert.ToInt64(((price * amount) * ((100 - discount) / 100)) * 100)) / 100.0;
        }

        /// <summary>
        /// Returns a new array that is increase slots longer, with the old values copied in front
        /// and the new slots set to "". The old array is not changed. A negative increase makes the
        /// copy loop run past the new array's end and throw.
        /// </summary>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            string[] tmpString = new string[oldArrayLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                tmpString[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < tmpString.Length; i++)
            {
                tmpString[i] = "";
            }

            return tmpString;
        }
        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            int[] tmpInt = new int[oldArrayLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                tmpInt[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < tmpInt.Length; i++)
            {
                tmpInt[i] = 0;
            }

            return tmpInt;
        }
        short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            short[] tmpInt = new short[oldArrayLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                tmpInt[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < tmpInt.Length; i++)
            {
                tmpInt[i] = 0;
            }

            return tmpInt;
        }
        long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            long[] tmpInt = new long[oldArrayLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                tmpInt[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < tmpInt.Length; i++)
            {
                tmpInt[i] = 0;
            }

            return tmpInt;
        }
        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            bool[] tmpBool = new bool[oldArrayLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                tmpBool[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < tmpBool.Length; i++)
            {
                tmpBool[i] = false;
            }

            return tmpBool;
        }
        /// <summary>
        /// Unlike the other array helpers, the new slots get the current time rather than a default
        /// value.
        /// </summary>
        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            DateTime[] tmpDate = new DateTime[oldArrayLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                tmpDate[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < tmpDate.Length; i++)
            {
                tmpDate[i] = System.DateTime.Now;
            }

            return tmpDate;
        }
        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int oldArrayLength = oldArray.Length;
            double[] tmpDate = new double[oldArrayLength + increase];

            for (int i = 0; i < oldArray.Length; i++)
            {
                tmpDate[i] = oldArray[i];
            }

            for (int i = oldArray.Length; i < tmpDate.Length; i++)
            {
                tmpDate[i] = 0.0;
            }

            return tmpDate;
        }

        /// <summary>
        /// Gives the date the last agreement period ends. If the agreement is not cancelled, the
        /// date is pushed 100 periods ahead. If it is cancelled, the end moves forward whole
        /// periods from agreementStart until it is not earlier than the cancel date plus the notice
        /// of cancelTime months.
        /// </summary>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            else
            {
                DateTime lastEndDate = agreementStart.AddMonths(length);
                DateTime cancelDatetime = cancelDate.AddMonths(cancelTime);
                // The loop runs a fixed 999 times, so an end date no later than the start plus
                // 1000 periods is returned. For example, with length 12 and a notice end 17 months
                // after the start, the end moves from month 12 to month 24 and then stays there.
                // With length 0 the end stays at agreementStart.
                for (short i = 0; i < 999; i++)
                {
                    if (cancelDatetime > lastEndDate)
                    {
                        lastEndDate = agreementStart.AddMonths(length * (i + 2));
                    }
                }
                return lastEndDate;
            }
        }

        /// <summary>
        /// Shows the no-permission message in selectedLanguage, with strStandard_Message as its
        /// title.
        /// </summary>
        void NoUserAccessMessage()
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

            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Turns an address into readable words: it keeps the part before '@' and, of its
        /// dot-separated pieces, those longer than 4 characters without ':', '/' or ','. Text
        /// without a dot, or input that leaves no such words, is returned unchanged.
        /// </summary>
        string GetStringFromInternetAddress(string address)
        {
            string tmpAddress = address;

            if (!address.Contains("."))
            {
                return address;
            }
            else
            {
                // The '@' cut comes after the dot replacement, so a dot-free text containing '@'
                // has already been returned whole.
                address = address.Replace(".", " ");

                for (short i = 0; i < address.Length; i++)
                {
                    if (address.Substring(i, 1) == "@")
                    {
                        address = address.Substring(0, i);
                        break;
                    }
                }
            }

            // A leading '@' leaves nothing, so the original text is returned.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return tmpAddress;
            }

            string[] word = GetWords(address, " ");

            string finalWord = "";
            for (short i = 0; i < word.Length; i++)
            {
                // For example, "abcdef.gh.ijklm" becomes "abcdef ijklm", because "gh" is too
                // short.
                if (word[i].Length > 4 &&
                    !word[i].Contains(":") &&
                    !word[i].Contains("/") &&
                    !word[i].Contains(","))
                {
                    if (finalWord != "")
                    {
                        finalWord = finalWord + " ";
                    }

                    finalWord = finalWord + word[i];
                }
            }

            if (finalWord == "")
            {
                return tmpAddress;
            }
            return finalWord;
        }

        /// <summary>
        /// Appends one entry to ErrorLog.bin in binDirectory: the date text, the internal error and
        /// the exception message, each as a BinaryWriter length-prefixed string. It retries up to
        /// maxSaveAttempts times, with a pause of timeBetweenSaveLoad between attempts. It returns
        /// true on the first success, and false when every attempt fails or maxSaveAttempts is 0 or
        /// less.
        /// </summary>
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            BinaryWriter binaryWriter;

            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    binaryWriter = new BinaryWriter(fileStream);

                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);

                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fileStream can be null, or an already closed stream from an earlier attempt,
                    // when opening failed, so Close is wrapped to ignore that.
                    try { fileStream.Close(); }
                    catch (Exception) { }
                    Thread.Sleep(timeBetweenSaveLoad);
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
        /// ProcessStart and ProcessStop are meant to be paired around long work: the wait cursor
        /// stays until ProcessStop restores the default one.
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
        /// Returns the difference between the inclusive price and the sum of VAT and exclusive
        /// price, all after ConvertToPrice, so only the inclusive price is converted with the third
        /// flag set. Any nonzero result is moved 0.00001 further from zero; for example, 0.05
        /// becomes 0.05001.
        /// </summary>
        Double GetRoundOffValue(string currency, Double dblPriceIncl, Double dblPriceExcl, Double dblVat)
        {
            bool usa = true;
            string seperator = "";
            string tmpTest;

            Double tmpValue;
            Double testNumber = 1.2;

            // Formatting 1.2 in the current culture shows its decimal separator. Both checks run
            // independently, and the one found is used as separator.
            tmpTest = Convert.ToString(testNumber);
            if (tmpTest.Contains(",") == usa)
            {
                seperator = ",";
            }
            {
                if (tmpTest.Contains(".") == usa)
                {
                    seperator = ".";
                }
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat + "", false, false).Replace(",", seperator).Replace(".", seperator));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl + "", false, false).Replace(",", seperator).Replace(".", seperator));

            tmpValue = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl + "", true, false).Replace(",", seperator).Replace(".", seperator)) - dblVat - dblPriceExcl;

            if (tmpValue > 0)
            {
                tmpValue = tmpValue + 0.00001;
            }
            else if (tmpValue < 0)
            {
                tmpValue = tmpValue - 0.00001;
            }

            return tmpValue;
        }

        /// <summary>
        /// Checks every byte of the ASCII-encoded text against a fixed set of allowed byte values
        /// and ranges. It returns false at the first byte outside the set, and true for an empty
        /// string.
        /// </summary>
        bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool strictRules = true;

            byte b;
            int tmpInt;
            int stringLength;
            byte[] tmpByte;

            // Encoding.ASCII writes each character outside ASCII as a question-mark byte, so such
            // characters are judged as that byte.
            tmpByte = System.Text.Encoding.ASCII.GetBytes(@string);

            tmpInt = 0;
            stringLength = tmpByte.Length;
            while (tmpInt < stringLength)
            {
                b = tmpByte[tmpInt];
                // A byte passes if it equals one of the listed values, lies in one of the listed
                // ranges, or is at least 0xC0. The 0x40 byte passes only when email is true.
                if (b != 0x2E &&
                    !(b > (byte)0x40 && b < (byte)0x5B) &&
                    !(b > (byte)0x60 && b < (byte)0x7B) &&
                    !(b > (byte)0x2F && b < (byte)0x3A) &&
                    b != 0x21 &&
                    !(b > (byte)0x22 && b < (byte)0x28) &&
                    b != 0x2A &&
                    b != 0x2B &&
                    b != 0x2D &&
                    b != 0x2F &&
                    b != 0x3D &&
                    b != 0x3F &&
                    (b != 0x40 || email != strictRules) &&
                    b != 0x8C &&
                    b != 0x8E &&
                    b != 0x9C &&
                    b != 0x9E &&
                    b != 0x9F &&
                    !(b > (byte)0x5D && b < (byte)0x61) &&
                    !(b > (byte)0x7A && b < (byte)0x7F) &&
                    b < 0xC0)
                {
                    return false;
                }
                tmpInt++;
            }

            return true;
        }
        bool CheckValidInternetCharacters(string @string)
        {
            // The short overload checks with email set to true.
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the step of a NumericUpDown by the size of its value: it grows tenfold at each band
        /// boundary, from 1 below 20 up to 10000 below 200000. For example, a value of 150 gets a
        /// step of 10. At 200000 or more the Increment is left unchanged.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int value2 = 20;
            int value3 = 1;
            int value4 = 200;
            int value5 = 10;
            int value6 = 2000;
            int value7 = 100;
            int value8 = 20000;
            int value9 = 1000;
            int value10 = 200000;
            int value11 = 10000;

            if (numericUpDown.Value < value2)
            {
                numericUpDown.Increment = value3;
            }
            else if (numericUpDown.Value < value4)
            {
                numericUpDown.Increment = value5;
            }
            else if (numericUpDown.Value < value6)
            {
                numericUpDown.Increment = value7;
            }
            else if (numericUpDown.Value < value8)
            {
                numericUpDown.Increment = value9;
            }
            else if (numericUpDown.Value < value10)
            {
                numericUpDown.Increment = value11;
            }
        }

        /// <summary>
        /// Marks a control as edited by giving it colorChangedText. The DateTimePicker version
        /// colours only its calendar title and text.
        /// </summary>
        void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims, then removes leading zeros one at a time. For example, "0012" becomes "12", and
        /// "000" becomes "". A sign or other first character stops the removal, so "-007" stays as
        /// it is.
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();

            int tmpLength = @string.Length;

            // The loop is bounded by the trimmed length, which is enough to strip every character.
            for (int tmpInt = 0; tmpInt < tmpLength; tmpInt++)
            {
                if (@string.Length > 0 &&
                    @string.Substring(0, 1) == "0")
                {
                    @string = @string.Substring(1, @string.Length - 1);
                }
                else
                {
                    return @string;
                }
            }
            return @string;
        }
    }
}
