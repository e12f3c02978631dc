/*
 * Shared helpers for the DatabaseEdit form. They keep a form on the visible desktop and scale its
 * minimum size, filter and clamp typed numbers, compute mod-11 check digits, and compute VAT,
 * discount and agreement prices rounded to cents. They also grow fixed-size arrays and handle
 * small UI, network and logging chores. The methods do not call each other in any required order;
 * they share state only through form members such as selectedLanguage, autoScaleRatioX/Y,
 * colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad. The number filters
 * return strings, not numbers, and they clamp only when a nonzero limit is passed.
 * SaveErrorLogEntry is the failure sink that GetInformationIpAddress writes to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

namespace Ekonomi
{
    public partial class DatabaseEdit : Form
    {
        /// <summary>
        /// Pulls a form back onto the desktop, shrinks it if it is larger than the desktop, and
        /// then enlarges its MinimumSize by a fraction of the display scaling. ratioX and ratioY
        /// decide how much of the extra scale is applied. If the user declines the offer to move an
        /// off-screen form, the method returns at once, and none of the size or minimum-size steps
        /// run.
        /// </summary>
        void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // resoulutionX becomes the sum of all screens' working-area widths, which treats the
            // screens as if placed side by side. resoulutionY is only the primary screen's
            // working-area height, or 700 if no screen reports itself as primary.
            bool primary = true;
            int resoulutionX = 0;
            int resoulutionY = 700;
            foreach (var device in System.Windows.Forms.Screen.AllScreens)
            {
                if (device.Primary == primary)
                {
                    resoulutionY = device.WorkingArea.Height;
                }

                resoulutionX += device.WorkingArea.Width;
            }

            // The 3-pixel margin means a top-left corner at x = 1917 on a 1920-wide desktop still
            // counts as visible, while x = 1918 counts as off-screen.
            if (form.Location.X + 3 > resoulutionX || form.Location.Y + 3 > resoulutionY)
            {
                string quest;
                // The prompt text is chosen from selectedLanguage, and any code other than "en",
                // "no", "de" or "fi" falls through to the last branch.
                if (selectedLanguage == "en")
                {
                    quest = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    quest = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    quest = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    quest = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    quest = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }

                if (MessageBox.Show(this, quest, GetMessageTitle(quest), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // After a Yes answer the form is parked 3 pixels in from the top-left corner, the
                // same margin used by every clamp below.
                form.Location = new Point(3, 3);
            }

            int l;
            // If the right edge overflows, the form is moved left so that it ends at the desktop
            // edge, but never further left than x = 3. Example: width 800 at x 1500 on a 1920
            // desktop gives x = 1120.
            if (form.Location.X + form.Width > resoulutionX)
            {
                l = resoulutionX - form.Width;
                if (l < 3)
                {
                    l = 3;
                }

                form.Location = new Point(l, form.Location.Y);
            }

            // This is the same vertical clamp, measured against the primary screen's height only.
            if (form.Location.Y + form.Height > resoulutionY)
            {
                l = resoulutionY - form.Height;
                if (l < 3)
                {
                    l = 3;
                }

                form.Location = new Point(form.Location.X, l);
            }

            // These guards use the virtual screen, not the summed widths, so a monitor placed left
            // of or above the primary one (negative coordinates) still counts as visible.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }

            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            // The form is shrunk to 6 pixels less than the desktop, leaving a 3-pixel margin on
            // each side, but never below its MinimumSize. This keeps it resizable by the user.
            if (form.Width > resoulutionX)
            {
                l = resoulutionX - 6;
                if (l < form.MinimumSize.Width)
                {
                    l = form.MinimumSize.Width;
                }

                form.Size = new Size(new Point(l, form.Height));
            }

            if (form.Height > resoulutionY)
            {
                l = resoulutionY - 6;
                if (l < form.MinimumSize.Height)
                {
                    l = form.MinimumSize.Height;
                }

                form.Size = new Size(new Point(form.Width, l));
            }

            // Minimum sizes are raised only when the display scale is above 1, and only for forms
            // that are not fixed-size.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only part of the extra scale is applied. Example: autoScaleRatioX 1.5 with
                    // ratioX 0.25 gives 1.125, so a 400-pixel minimum width becomes 450.
                    double ratioXadjusted = (autoScaleRatioX - 1) * ratioX + 1;
                    double ratioYadjusted = (autoScaleRatioY - 1) * ratioY + 1;

                    int minX = form.MinimumSize.Width;
                    int minY = form.MinimumSize.Height;

                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        // Convert.ToInt32 rounds to the nearest integer, using banker's rounding
                        // on exact halves. A fixed axis (min equal to max) keeps its original
                        // value.
                        minX = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * ratioXadjusted);
                        if (minX > form.MaximumSize.Width)
                        {
                            // A MaximumSize of 0 means no maximum in Windows Forms, so the scaled
                            // minimum is capped only when a real maximum exists.
                            if (form.MaximumSize.Width > 0)
                            {
                                minX = form.MaximumSize.Width;
                            }
                        }
                    }

                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minY = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * ratioYadjusted);
                        if (minY > form.MaximumSize.Height)
                        {
                            if (form.MaximumSize.Height > 0)
                            {
                                minY = form.MaximumSize.Height;
                            }
                        }
                    }

                    form.MinimumSize = new Size(minX, minY);
                }
            }
        }

        void CheckFormValues(Form form)
        {
            // Default scaling applies a quarter of the extra horizontal scale and half of the
            // extra vertical scale.
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check character for a digit string. It returns "" for input with
        /// no digits, "0" when the weighted sum divides by 11, charX when the check value would be
        /// 10, and otherwise the digit 11 - (sum mod 11).
        /// </summary>
        string GetMod11(string number, string multipliers, string charX)
        {
            // Both inputs are passed through OnlyKeepNumbersInString before use, so separators in
            // account or reference numbers do not affect the sum.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }

            // The custom weight string is doubled until it is at least as long as the number, so
            // every digit has a weight. Example: "21" for a five-digit number becomes "21212121".
            if (multipliers.Length > 0)
            {
                int q;
                for (q = 0; multipliers.Length < number.Length; q++)
                {
                    multipliers = string.Concat(multipliers, multipliers);
                }
            }

            int[] numbersInt = new int[number.Length];
            int z;
            for (z = 0; z < numbersInt.Length; z++)
            {
                numbersInt[z] = 0;
            }

            short w;
            // Digits are stored reversed, so index 0 is the rightmost digit. Weights therefore
            // apply from the right.
            for (w = 0; w < number.Length; w++)
            {
                numbersInt[w] = System.Convert.ToInt32(number.Substring(number.Length - w - 1, 1));
            }

            short j = 2;
            int sum = 0;
            short i;
            // With no custom weights, the weights cycle 2,3,4,5,6,7,2,… starting at the rightmost
            // digit. Example: "123" gives 3·2 + 2·3 + 1·4 = 16.
            if (multipliers == "")
            {
                for (i = 0; i < numbersInt.Length; i++)
                {
                    sum += numbersInt[i] * j;
                    j++;
                    if (j > 7)
                    {
                        j = 2;
                    }
                }
            }
            else
            {
                // Custom weights pair their first character with the rightmost digit.
                for (i = 0; i < numbersInt.Length; i++)
                {
                    sum += (System.Convert.ToInt32(multipliers.Substring(i, 1)) * numbersInt[i]);
                }
            }

            // The remainder is taken as a fraction: sum / 11 as a double minus the integer-divided
            // sum / 11. For 16 this is 1.4545… − 1 = 0.4545…. The tolerance absorbs floating-point
            // error when the sum is a multiple of 11.
            double division = System.Convert.ToDouble(sum) / 11;
            double remainder = division - System.Convert.ToDouble(sum / 11);
            if (remainder < 0.001 && remainder > -0.001)
            {
                return "0";
            }

            // Multiplying the fraction by 11 gives back the remainder. 11 − 5 = 6 for the example,
            // and ToInt16 rounds away the floating-point noise. A remainder of 1 yields 10, which
            // becomes charX.
            remainder = 11 - (remainder * 11);
            if (System.Convert.ToInt16(remainder) == 10)
            {
                return charX;
            }

            return System.Convert.ToString(System.Convert.ToInt16(remainder));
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
        /// A max of 0 turns clamping off, so this overload only filters characters.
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
        /// Keeps the digits of a string, plus one leading minus sign when negatives are allowed. If
        /// max &gt; 0 or min &lt; 0, it clamps the parsed value into [min, max] and returns the
        /// clamped number as text. Otherwise it returns the filtered text unparsed, which can be
        /// "".
        /// </summary>
        string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            bool allow = true;
            bool neg;
            // Negatives are accepted either on request or because the range itself goes below
            // zero.
            if (min < 0 || allowNegative)
            {
                neg = true;
            }
            else
            {
                neg = false;
            }

            // Trimming first means a minus sign counts only when it is the first non-blank
            // character. Example: " -42 " gives "-42", but "ab-5" gives "5".
            @string = @string.Trim();
            string result = "";
            string c;
            short w;
            for (w = 0; w < @string.Length; w++)
            {
                c = @string.Substring(w, 1);
                // All other characters are dropped rather than rejected, so "1 234 kr" yields
                // "1234". Because && binds tighter than ||, the index-0 and neg tests apply only
                // to the minus sign.
                if (c == "0" || c == "1" || c == "2" || c == "3" || c == "4" || c == "5" || c == "6" || c == "7" || c == "8" || c == "9" || c == "-" && neg == allow && w == 0)
                {
                    result = string.Concat(result, c);
                }
            }

            if (max > 0 || min < 0)
            {
                long maxInt = 0;
                // Text that cannot be parsed, such as "", a lone "-" or a value beyond the Int64
                // range, is treated as 0 and then clamped.
                try
                {
                    maxInt = System.Convert.ToInt64(result);
                }
                catch (Exception)
                {
                }

                // Example: "9999" with max 500 returns "500". With a negative min, "-80" and min
                // −50 returns "-50".
                if (maxInt > max)
                {
                    maxInt = max;
                }
                else if (maxInt < min)
                {
                    maxInt = min;
                }

                result = System.Convert.ToString(maxInt);
            }

            return result;
        }

        string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            bool allow = true;
            // When negatives are allowed, the range is symmetric: max 100 clamps to [−100, 100].
            // With max 0 the range is [0, 0], and the four-argument overload skips clamping
            // entirely.
            if (allowNegative == allow)
            {
                return GetIntFromString(@string, true, max, -max);
            }

            return GetIntFromString(@string, allowNegative, max, 0);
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
        /// Keeps digits, one leading minus when allowed, and only the first '.' or ','. Example:
        /// "1.234,50" becomes "1.23450". When max is nonzero, the text is parsed, clamped to ±max
        /// or [0, max], and reformatted in the current culture.
        /// </summary>
        string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            bool allow = true;
            @string = @string.Trim();
            string c;
            short w;
            string result = "";
            double maxDouble;
            bool commaUsed = false;
            for (w = 0; w < @string.Length; w++)
            {
                c = @string.Substring(w, 1);
                if (c == "0" || c == "1" || c == "2" || c == "3" || c == "4" || c == "5" || c == "6" || c == "7" || c == "8" || c == "9" || c == "-" && allowNegative == allow && w == 0 || (c == "," || c == ".") && commaUsed == false)
                {
                    result = string.Concat(result, c);
                    if (c == "," || c == ".")
                    {
                        commaUsed = true;
                    }
                }
            }

            // The clamping step needs a parse, so the separator is first rewritten to whatever the
            // current culture prints for 12.34. Example: "1.5" becomes "1,5" under a comma
            // culture. With max 0 the user's own separator is returned unchanged.
            if (max != 0.0)
            {
                double dummy2 = 12.34;
                string str = System.Convert.ToString(dummy2);
                if (str.Contains(","))
                {
                    result = result.Replace(".", ",");
                }
                else if (str.Contains("."))
                {
                    result = result.Replace(",", ".");
                }

                // Unparsable text, such as "" or "-", becomes 0 before clamping.
                maxDouble = 0.0;
                try
                {
                    maxDouble = System.Convert.ToDouble(result);
                }
                catch (Exception)
                {
                }

                if (maxDouble > max)
                {
                    maxDouble = max;
                }

                // With negatives allowed the lower bound mirrors max. Example: max 50 clamps "-80"
                // to −50.
                if (allowNegative == allow)
                {
                    dummy2 = -max;
                    if (maxDouble < dummy2)
                    {
                        maxDouble = dummy2;
                    }
                }
                else if (!allowNegative && maxDouble < 0.0)
                {
                    maxDouble = 0.0;
                }

                // The result is culture-formatted. It may therefore contain a different separator
                // than the input, and it drops trailing zeros: "2.50" comes back as "2,5" or
                // "2.5".
                result = System.Convert.ToString(maxDouble);
            }

            return result;
        }

        /// <summary>
        /// Reports whether a string is a positive integer. Strings shorter than 12 characters must
        /// parse as Int64 above zero. Longer strings are checked in 10-character chunks, each of
        /// which must parse as Int64, with no positivity test.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckIntString(string @string)
        {
            bool allow = true;
            // Zero, negative numbers and unparsable text all return false on this short path.
            if (@string.Length < 12)
            {
                try
                {
                    if (System.Convert.ToInt64(@string) > 0)
                    {
                        return allow;
                    }

                    return false;
                }
                catch (Exception)
                {
                }

                return false;
            }

            // The chunk count is length / 10 + 1. Example: a 25-character string gives 3 chunks
            // covering characters 0–29.
            short itterations = System.Convert.ToInt16(@string.Length / 10 + 1);
            // Twenty-one zeros of padding make sure the last Substring call never runs past the
            // end of the string, even when the final chunk is partly empty.
            @string = string.Concat(@string, "000000000000000000000");
            short i;
            string str2;
            for (i = 0; i < itterations; i += 1)
            {
                str2 = @string.Substring(i * 10, 10);
                try
                {
                    System.Convert.ToInt64(str2);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return allow;
        }

        /// <summary>
        /// Deletes every selected item from a ListView, then selects the item that moved into the
        /// lowest removed position and focuses the list. If that position is now past the end, the
        /// last item is selected instead.
        /// </summary>
        void RemoveSelectedItems(System.Windows.Forms.ListView listView)
        {
            bool alem = true;
            // first tracks the lowest removed index. It starts at the last index, so when nothing
            // was selected, the last item ends up selected.
            int first = listView.Items.Count - 1;
            int i;
            // Walking backwards keeps the indices of not-yet-visited items valid while items are
            // removed. Example: five items with 1 and 3 selected removes 3, then 1; old item 2 now
            // sits at index 1 and gets selected.
            for (i = listView.Items.Count - 1; i > -1; i += -1)
            {
                if (listView.Items[i].Selected == alem)
                {
                    int dummy;
                    if (i < first)
                    {
                        dummy = i;
                    }
                    else
                    {
                        dummy = first;
                    }

                    first = dummy;
                    listView.Items.RemoveAt(i);
                }
            }

            // An emptied list gets no selection and no focus call.
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 >= first)
                {
                    listView.Items[first].Selected = alem;
                }
                else
                {
                    listView.Items[listView.Items.Count - 1].Selected = alem;
                }

                listView.Select();
            }
        }

        /// <summary>
        /// Builds a text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)": the platform
        /// label, then major.minor.revision.build, then a friendly name when the version matches
        /// the table below.
        /// </summary>
        string GetInformationOsVersion()
        {
            string os;
            System.OperatingSystem osInfo = Environment.OSVersion;
            PlatformID pid = osInfo.Platform;
            // Every platform not listed, including Unix and MacOSX values, is labelled "WinCE".
            switch (pid)
            {
                case System.PlatformID.Win32NT:
                    os = "Win32NT";
                    break;
                case System.PlatformID.Win32S:
                    os = "Win32S";
                    break;
                case System.PlatformID.Win32Windows:
                    os = "Win32Windows";
                    break;
                default:
                    os = "WinCE";
                    break;
            }

            Version osVer = osInfo.Version;
            if (osVer != null )
            {
                short bit = (short)osVer.Build;
                short mayor = (short)osVer.Major;
                short minor = (short)osVer.Minor;
                int revision = osVer.Revision;
                // The order is major, minor, revision, build, so the build number comes last even
                // though Version.ToString puts it third.
                os = string.Concat(os, " ", System.Convert.ToString(mayor), ".", System.Convert.ToString(minor), ".", System.Convert.ToString(revision), ".", System.Convert.ToString(bit));
                // Some names also need an exact build number. For 5.1 and 5.2 no name is added
                // unless the build is 2600 or 3790, while any 10.x is named Windows 10.
                if (mayor == 4)
                {
                    if (minor == 1)
                    {
                        os = string.Concat(os, " (WinNT)");
                    }
                    else if (minor == 10)
                    {
                        os = string.Concat(os, " (Windows 98)");
                    }
                    else if (minor == 90)
                    {
                        os = string.Concat(os, " (Windows Me)");
                    }
                }
                else if (mayor == 5)
                {
                    if (minor == 0)
                    {
                        os = string.Concat(os, " (Windows 2000)");
                    }
                    else if (minor == 1)
                    {
                        if (bit == 2600)
                        {
                            os = string.Concat(os, " (Windows XP)");
                        }
                    }
                    else if (minor == 2)
                    {
                        if (bit == 3790)
                        {
                            os = string.Concat(os, " (Windows XP 64-bit)");
                        }
                    }
                }
                else if (mayor == 6)
                {
                    if (minor == 0)
                    {
                        if (bit == 6000)
                        {
                            os = string.Concat(os, " (Vista / Win2008Server)");
                        }
                    }
                    else if (minor == 1)
                    {
                        if (bit >= 7600)
                        {
                            os = string.Concat(os, " (Windows 7 / Win2008Server R2)");
                        }
                    }
                    else if (minor == 2)
                    {
                        os = string.Concat(os, " (Windows 8 / Win2012Server)");
                    }
                    else if (minor == 3)
                    {
                        os = string.Concat(os, " (Windows 8.1 / Win2012Server R2)");
                    }
                }
                else if (mayor == 10)
                {
                    os = string.Concat(os, " (Windows 10)");
                }
            }

            return os;
        }

        /// <summary>
        /// Returns the first address of the local host that looks like a dotted IPv4 address. It
        /// returns "" when the host name cannot be read, when the loopback address appears, or when
        /// no candidate qualifies.
        /// </summary>
        string GetInformationIpAddress()
        {
            string hostName = "";
            // Only this lookup is guarded; its failure is written to the error log through
            // SaveErrorLogEntry.
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception ex)
            {
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            // GetHostEntry sits outside the try block, so its exceptions reach the caller.
            System.Net.IPHostEntry ih = System.Net.Dns.GetHostEntry(hostName);
            string[] result;
            string data;
            string data2;
            for (short i = 0; i < ih.AddressList.Length; i += 1)
            {
                data = ih.AddressList[i].ToString();
                if (data == "127.0.0.1")
                {
                    return "";
                }

                // Dots are turned into spaces so that CountWords and GetWords can split the
                // address into its four parts. IPv6 entries do not give four parts here and are
                // skipped.
                data2 = data.Replace(".", " ");
                if (CountWords(data2) == 4)
                {
                    result = new string[4];
                    result = GetWords(data2);
                    if (result[0].Length < 4 && result[1].Length < 4 && result[2].Length < 4 && result[3].Length < 4)
                    {
                        try
                        {
                            // Each part must be at most three characters and parse as a number
                            // under 1000. A part that fails to parse is swallowed, and the next
                            // address is tried.
                            if (System.Convert.ToInt16(result[0]) < 1000 && System.Convert.ToInt16(result[1]) < 1000 && System.Convert.ToInt16(result[2]) < 1000 && System.Convert.ToInt16(result[3]) < 1000)
                            {
                                return data;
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
        /// Prepares text for an SQL literal. It returns "" for null, replaces quote characters with
        /// an acute accent and braces with parentheses, then truncates to maxLength characters.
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
            // Truncation happens after the replacements, which keep the length the same. maxLength
            // counts characters, not bytes.
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }

        string ProperSqlString(string text)
        {
            // 999999999 is large enough that truncation does not happen in practice.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// Prices a billing period of an agreement, rounded to cents. price is treated as a yearly
        /// price. With billIntervallDays below 1, billIntervall counts months (a twelfth each);
        /// otherwise the days count against a 366-day year.
        /// </summary>
        double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // This turns a percentage into a factor: a discount of 10 gives 0.9, 0 gives 1, and
            // 100 gives a free price.
            discount = (100 - discount) / 100;
            double result;
            // Example: price 1200, amount 2, discount 10, interval 3 months gives 2·3·1200·0.9/12
            // = 540.00.
            if (billIntervallDays < 1)
            {
                result = amount * billIntervall * price * discount / 12;
            }
            else
            {
                result = amount * billIntervallDays * price * discount / 366;
            }

            // Convert.ToInt64 rounds to the nearest cent, using banker's rounding on exact halves,
            // and does not truncate.
            return (System.Convert.ToInt64(result * 100)) / 100.0;
        }

        /// <summary>
        /// This result is not rounded: price 100 at 25 % VAT gives 125.
        /// </summary>
        double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100) * price / 100;
        }

        /// <summary>
        /// This inverts CalculatePriceInclVat without rounding: 125 at 25 % gives 100.
        /// </summary>
        double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100 / (vat + 100) * priceIncl;
        }

        /// <summary>
        /// VAT amount rounded to cents: 80 at 25 % gives 20.00.
        /// </summary>
        double CalculateVat(double price, double vat)
        {
            return (System.Convert.ToInt64(price * vat / 100 * 100) / 100.0);
        }

        /// <summary>
        /// Line total after a percentage discount, rounded to cents. Example: 19.99 · 3 · 0.85 =
        /// 50.9745, which gives 50.97.
        /// </summary>
        double CalculateServicePrice(double price, double amount, double discount)
        {
            return (System.Convert.ToInt64(price * amount * ((100 - discount) / 100.0) * 100) / 100.0);
        }

        /// <summary>
        /// Returns a new array that is increase elements longer, with the old contents copied to
        /// the front. oldArray must not be null, and increase must not be negative, or the copy
        /// loop indexes past the new array.
        /// </summary>
        string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            string[] newArray = new string[oldLength + increase];
            int i, j;
            for (i = 0; i < oldLength; i += 1)
            {
                newArray[i] = oldArray[i];
            }

            // New string slots are set to "" rather than left null, so callers can use them
            // without null checks. The numeric and boolean versions below write the same defaults
            // the runtime already provides.
            for (j = oldArray.Length; j < newArray.Length; j += 1)
            {
                newArray[j] = "";
            }

            return newArray;
        }

        int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            int[] newArray = new int[oldLength + increase];
            int i, j;
            for (i = 0; i < oldLength; i += 1)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length; j < newArray.Length; j += 1)
            {
                newArray[j] = 0;
            }

            return newArray;
        }

        short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            short[] newArray = new short[oldLength + increase];
            int i, j;
            for (i = 0; i < oldLength; i += 1)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length; j < newArray.Length; j += 1)
            {
                newArray[j] = 0;
            }

            return newArray;
        }

        long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            long[] newArray = new long[oldLength + increase];
            int i, j;
            for (i = 0; i < oldLength; i += 1)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length; j < newArray.Length; j += 1)
            {
                newArray[j] = 0;
            }

            return newArray;
        }

        bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            bool[] newArray = new bool[oldLength + increase];
            int i, j;
            for (i = 0; i < oldLength; i += 1)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length; j < newArray.Length; j += 1)
            {
                newArray[j] = false;
            }

            return newArray;
        }

        DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            DateTime[] newArray = new DateTime[oldLength + increase];
            int i, j;
            for (i = 0; i < oldLength; i += 1)
            {
                newArray[i] = oldArray[i];
            }

            DateTime dateTime;
            // Each new date slot gets DateTime.Now, read again per slot, so the values may differ
            // by a few ticks.
            for (j = oldArray.Length; j < newArray.Length; j += 1)
            {
                dateTime = DateTime.Now;
                newArray[j] = dateTime;
            }

            return newArray;
        }

        double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            double[] newArray = new double[oldLength + increase];
            int i, j;
            for (i = 0; i < oldLength; i += 1)
            {
                newArray[i] = oldArray[i];
            }

            for (j = oldArray.Length; j < newArray.Length; j += 1)
            {
                newArray[j] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// Finds the date an order agreement runs until, working in whole periods of length months
        /// from agreementStart. An agreement that is not cancelled gets a date 100 periods ahead.
        /// </summary>
        DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }

            // This is the end of the first period. The cancellation takes effect cancelTime months
            // after cancelDate.
            DateTime last = agreementStart.AddMonths(length);
            DateTime cancelDateTime = cancelDate.AddMonths(cancelTime);
            short j;
            // The end moves forward one whole period at a time until it is no longer before the
            // effective cancellation. Example: start 1 Jan, 12-month periods, cancelled 1 Nov with
            // 3 months' notice gives 1 Feb, so the end moves to start + 24 months. At most 1000
            // periods are reached.
            for (j = 0; j < 999; j += 1)
            {
                if (cancelDateTime > last)
                {
                    last = agreementStart.AddMonths(length * (j + 2));
                }
            }

            return last;
        }

        /// <summary>
        /// Shows the no-permission notice in the selected language, with strStandard_Message as the
        /// caption and no owner window.
        /// </summary>
        void NoUserAccessMessage()
        {
            string q;
            if (selectedLanguage == "en")
            {
                q = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                q = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                q = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                q = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                q = "Användaren saknar behörighet.";
            }

            MessageBox.Show(q, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        string GetStringFromInternetAddress(string address)
        {
            string address2 = address;
            // Text without a dot is returned as it is.
            if (!address.Contains("."))
            {
                return address;
            }

            address = address.Replace(".", " ");
            short i;
            for (i = 0; i < address.Length; i += 1)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            // If the part before '@' is blank, as in "@host.com", the original address is
            // returned.
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return address2;
            }

            string[] words = GetWords(address, " ");
            string result = "";
            short j;
            for (j = 0; j < words.Length; j += 1)
            {
                if (words[j].Length > 4 && !words[j].Contains(":") && !words[j].Contains("/") && !words[j].Contains(","))
                {
                    if (result != "")
                    {
                        result = string.Concat(result, " ");
                    }

                    result = string.Concat(result, words[j]);
                }
            }

            // If no word qualifies, the original address is returned rather than "".
            if (result == "")
            {
                return address2;
            }

            return result;
        }

        /// <summary>
        /// Appends one entry of three length-prefixed strings (date, internal text, exception text)
        /// to ErrorLog.bin under binDirectory. It retries up to maxSaveAttempts times, waiting
        /// timeBetweenSaveLoad milliseconds between attempts, and returns whether any attempt
        /// succeeded.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            int saveAttempts = 0;
            while (saveAttempts < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Append creates the file if needed and positions at its end. Any
                    // reader must take the three strings back in this order.
                    fileStream = new FileStream(string.Concat(binDirectory, "ErrorLog.bin"), FileMode.Append);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // The date is stored in current-culture text, so entries written under
                    // different cultures are formatted differently.
                    binaryWriter.Write(System.Convert.ToString(dateTime));
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // If the FileStream constructor itself failed, fileStream is still null or
                    // from an earlier attempt; the inner catch absorbs the resulting exception.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }

                saveAttempts += 1;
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
        /// Shows the wait cursor on this form. Pair it with ProcessStop, because nothing resets the
        /// cursor automatically.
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
        /// Returns the rounding difference of a price: the converted price including VAT minus the
        /// converted VAT and the converted price excluding VAT, each passed through ConvertToPrice
        /// first. A nonzero result is pushed 0.00001 further from zero, and exactly zero stays
        /// zero.
        /// </summary>
        double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool to = true;
            string numberPeriod = "";
            double checkSum;
            // The decimal separator of the current culture is read from how 1.2 is printed.
            string dbl = System.Convert.ToString(1.2);
            if (dbl.Contains(",") == to)
            {
                numberPeriod = ",";
            }

            if (dbl.Contains(".") == to)
            {
                numberPeriod = ".";
            }

            // Every ',' and '.' in ConvertToPrice's output is rewritten to that separator before
            // parsing, so both separators are read as decimal points.
            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblVat), false, false).Replace(",", numberPeriod).Replace(".", numberPeriod));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblPriceExcl), false, false).Replace(",", numberPeriod).Replace(".", numberPeriod));
            checkSum = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblPriceIncl), true, false).Replace(",", numberPeriod).Replace(".", numberPeriod)) - dblVat - dblPriceExcl;
            // Example: a difference of 0.004 becomes 0.00401, and −0.004 becomes −0.00401.
            if (checkSum > 0.0)
            {
                checkSum += 0.00001;
            }
            else if (checkSum < 0.0)
            {
                checkSum += -0.00001;
            }

            return checkSum;
        }

        /// <summary>
        /// Checks that every character belongs to a set allowed in internet names. The set is
        /// letters, digits, '.', '!', '#', '$', '%', '&amp;', apostrophe, '*', '+', '-', '/', '=',
        /// '?', '^', '_', '`', '{', '|', '}', '~', and '@' when email is true. An empty string
        /// passes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            bool alem = true;
            System.Byte asciiBytes;
            int i;
            // The checks work on ASCII byte codes, so the numbers below are character codes. For
            // example 46 is '.', and 65–90 and 97–122 are the letters.
            byte[] asciiBytesArray = System.Text.Encoding.ASCII.GetBytes(@string);
            for (i = 0; i < asciiBytesArray.Length; i += 1)
            {
                asciiBytes = asciiBytesArray[i];
                if (asciiBytes != 46)
                {
                    if (asciiBytes <= 64 || asciiBytes >= 91)
                    {
                        if (asciiBytes <= 96 || asciiBytes >= 123)
                        {
                            if (asciiBytes <= 47 || asciiBytes >= 58)
                            {
                                if (asciiBytes != 33)
                                {
                                    // Codes 35–39 are '#', '$', '%', '&' and the apostrophe. The
                                    // switch then lets '*', '+', '-', '/', '=' and '?' through.
                                    if (asciiBytes <= 34 || asciiBytes >= 40)
                                    {
                                        switch (asciiBytes)
                                        {
                                            case 42:
                                            case 43:
                                            case 45:
                                            case 47:
                                            case 61:
                                            case 63:
                                                continue;
                                        }

                                        // An '@' is refused only when email is false. Past this
                                        // point '^', '_' and '`' (94–96) and '{', '|', '}', '~'
                                        // (123–126) are allowed. Space, control codes, quotes,
                                        // parentheses, ',', ':', ';', '<', '>' and square brackets
                                        // or backslash are rejected.
                                        if (asciiBytes == 64)
                                        {
                                            if (email != alem)
                                            {
                                                return false;
                                            }
                                        }
                                        else if (asciiBytes <= 93 || asciiBytes >= 97)
                                        {
                                            if (asciiBytes <= 122 || asciiBytes >= 127)
                                            {
                                                switch (asciiBytes)
                                                {
                                                    case 140:
                                                    case 142:
                                                    case 156:
                                                    case 158:
                                                    case 159:
                                                        continue;
                                                }

                                                if (asciiBytes < 192)
                                                {
                                                    return false;
                                                }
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

        /// <summary>
        /// By default '@' is allowed, as for an e-mail address.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Sets the arrow-key step from the current value, so each click changes roughly one
        /// significant digit. Example: 150 steps by 10, and 15000 steps by 1000.
        /// </summary>
        void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int limit1 = 20;
            decimal increment1 = 1;
            int limit2 = 200;
            decimal increment2 = 10;
            int limit3 = 2000;
            decimal increment3 = 100;
            int limit4 = 20000;
            decimal increment4 = 1000;
            int limit5 = 200000;
            decimal increment5 = 10000;
            // Negative values fall into the first band, so they step by 1. Values of 200000 or
            // more keep whatever increment they already had.
            if (numericUpDown.Value < limit1)
            {
                numericUpDown.Increment = increment1;
            }
            else if (numericUpDown.Value < limit2)
            {
                numericUpDown.Increment = increment2;
            }
            else if (numericUpDown.Value < limit3)
            {
                numericUpDown.Increment = increment3;
            }
            else if (numericUpDown.Value < limit4)
            {
                numericUpDown.Increment = increment4;
            }
            else if (numericUpDown.Value < limit5)
            {
                numericUpDown.Increment = increment5;
            }
        }

        /// <summary>
        /// Marks a label as edited by colouring its text with colorChangedText.
        /// </summary>
        void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }

        /// <summary>
        /// These properties colour only the drop-down calendar, not the date shown in the closed
        /// picker.
        /// </summary>
        void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims the string and strips leading '0' characters: "007" becomes "7", "0.5" becomes
        /// ".5", and "000" becomes "".
        /// </summary>
        string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int itterations = 0;
            int maxItterations = @string.Length;
            // The length check stops the loop once an all-zero string has been consumed, so
            // Substring is never called on an empty string.
            while (@string.Length > 0 && @string.Substring(0, 1) == "0")
            {
                @string = @string.Substring(1, @string.Length - 1);
                itterations += 1;
                if (itterations >= maxItterations)
                {
                    break;
                }
            }

            return @string;
        }
    }
}
