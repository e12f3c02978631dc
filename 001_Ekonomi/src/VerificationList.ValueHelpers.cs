/*
 * Helper routines for a Windows Forms window: they pull a form back onto the screens' working area
 * and scale its minimum size, compute mod-11 check digits, cut typed text down to clamped integer
 * or decimal strings, do price, VAT and agreement arithmetic rounded to two decimals, grow arrays,
 * and report the OS version and a dotted host address. Several of them read form state kept
 * elsewhere in the class. selectedLanguage picks the message text, with Swedish for any unmatched
 * code. autoScaleRatioX/Y drive the minimum-size scaling. binDirectory, maxSaveAttempts and
 * timeBetweenSaveLoad control error logging, which GetInformationIpAddress uses as its failure
 * path.
 */
using BarcodeLib;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
namespace Ekonomi
{
    public partial class VerificationList : Form
    {
        /// <summary>
        /// The screens are treated as one row. maxWidth is the sum of every working-area width, and
        /// maxHeight is the primary screen's working-area height, or 700 if no screen reports
        /// Primary. With two 1920-wide screens, maxWidth is 3840. The form is then kept 3 pixels
        /// inside these bounds and shrunk to fit, and its MinimumSize is scaled by ratioX/ratioY of
        /// the auto-scale growth.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            bool setLocation = true;
            int maxWidth = 0;
            int maxHeight = 700;
            var loopTo = Screen.AllScreens.Length - 1;
            for (int i = 0; i <= loopTo; i++)
            {
                Screen screen = Screen.AllScreens[i];
                if (screen.Primary == setLocation)
                {
                    maxHeight = screen.WorkingArea.Height;
                }
                maxWidth = screen.WorkingArea.Width + maxWidth;
            }
            // A form whose top-left corner is less than 3 pixels from the right or bottom bound,
            // or past it, counts as off the desktop. Answering No returns at once and leaves the
            // position, size and minimum size untouched. Answering Yes moves the form to (3, 3)
            // before the clamps below.
            if (maxWidth < form.Location.X + 3 || maxHeight < form.Location.Y + 3)
            {
                string question;
                if (selectedLanguage == "en")
                {
                    question = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                }
                else if (selectedLanguage == "no")
                {
                    question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                }
                else if (selectedLanguage == "de")
                {
                    question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                }
                else if (selectedLanguage == "fi")
                {
                    question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                }
                else
                {
                    question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (MessageBox.Show(this, question, GetMessageTitle(question), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                form.Location = new Point(3, 3);
            }
            // Pulls the right edge back inside. For example, a width of 800 at X 3500 with
            // maxWidth 3840 gives X 3040. A form wider than the area would get a negative left, so
            // the left is held at 3.
            if (form.Width + form.Location.X > maxWidth)
            {
                int maxLeft = maxWidth - form.Width;
                if (maxLeft < 3)
                {
                    maxLeft = 3;
                }
                form.Location = new Point(maxLeft, form.Location.Y);
            }
            // Same clamp for the bottom edge, measured against the primary screen's height only.
            if (form.Height + form.Location.Y > maxHeight)
            {
                int maxTop = maxHeight - form.Height;
                if (maxTop < 3)
                {
                    maxTop = 3;
                }
                form.Location = new Point(form.Location.X, maxTop);
            }
            // Coordinates left of or above all screens can remain after the clamps above. They
            // are reset to the 3-pixel margin.
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }
            // Shrinks an oversized form to the area less 6 pixels, but never below its
            // MinimumSize. A large minimum can therefore still leave the form bigger than the
            // area.
            if (form.Width > maxWidth)
            {
                int wide = maxWidth - 6;
                if (wide < form.MinimumSize.Width)
                {
                    wide = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(wide, form.Height));
            }
            if (form.Height > maxHeight)
            {
                int height = maxHeight - 6;
                if (height < form.MinimumSize.Height)
                {
                    height = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width, height));
            }
            // Runs only when auto-scaling enlarged the layout and the form can be resized in at
            // least one direction. Only a share of the growth is applied. For example,
            // autoScaleRatioX 1.5 with ratioX 0.25 gives 1.125, so a 400-pixel minimum width
            // becomes 450. A dimension whose minimum equals its maximum keeps its value, and a
            // result past a nonzero maximum is capped at that maximum.
            if (autoScaleRatioX > 1D || autoScaleRatioY > 1D)
            {
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    double ratioScaleX = (autoScaleRatioX - 1D) * ratioX + 1D;
                    double ratioScaleY = (autoScaleRatioY - 1D) * ratioY + 1D;
                    int minWidth = form.MinimumSize.Width;
                    int minHeight = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        // Convert.ToInt32 rounds the scaled double to the nearest integer, with
                        // ties going to the even value.
                        minWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * ratioScaleX);
                        if (minWidth > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                        {
                            minWidth = form.MaximumSize.Width;
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * ratioScaleY);
                        if (minHeight > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                        {
                            minHeight = form.MaximumSize.Height;
                        }
                    }
                    form.MinimumSize = new Size(minWidth, minHeight);
                }
            }
        }
        /// <summary>
        /// Default weighting: the minimum width grows by a quarter of the auto-scale growth and the
        /// minimum height by half of it.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25D, 0.5D);
        }
        /// <summary>
        /// Returns the mod-11 check digit of the digits in number. Weights are applied from the
        /// rightmost digit leftwards. They cycle 2 to 7 when multipliers is empty, and otherwise
        /// are read from the start of multipliers. The result is 11 minus the remainder of the
        /// weighted sum divided by 11. It is "0" when the remainder is 0, and charX when the result
        /// would be 10.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            // Input with no digits yields an empty string instead of a check digit.
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            // The weight string is repeated until it is at least as long as
            // the number.
            if (multipliers.Length > 0)
            {
                // Doubling can overshoot: weights "12" for a 5-digit number become "12121212".
                // Only the first number.Length weights are read.
                while (multipliers.Length < number.Length)
                    multipliers = multipliers + multipliers;
            }
            int[] calcarray = new int[number.Length];
            int k = calcarray.Length - 1;
            for (int j = 0; j <= k; j++)
                calcarray[j] = 0;
            var loopTo1 = number.Length - 1;
            // Stores the digits reversed, so calcarray[0] is the rightmost digit. This is what
            // makes both weight schemes start from the right.
            for (short i = 0; i <= loopTo1; i++)
                calcarray[i] = System.Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
            short multi = 2;
            int total = 0;
            // A weight string made only of non-digits is empty after filtering, so it also falls
            // back to the 2-to-7 cycle.
            if (multipliers == "")
            {
                int loopTo2 = calcarray.Length;
                for (short i = 0; i < loopTo2; i++)
                {
                    total = calcarray[i] * multi + total;
                    multi = (short)(multi + 1);
                    if (multi > 7)
                    {
                        multi = 2;
                    }
                }
            }
            else
            {
                int loopTo3 = calcarray.Length - 1;
                for (short i = 0; i <= loopTo3; i++)
                    total = System.Convert.ToInt32(multipliers.Substring(i, 1)) * calcarray[i] + total;
            }
            // The remainder is recovered as the fraction of total / 11. For "123" with default
            // weights, the reversed digits 3, 2, 1 get weights 2, 3, 4 for a total of 16. The
            // fraction is 5/11, so the result is 11 - 5 = "6". A fraction within 0.001 of zero
            // means the sum divides evenly.
            double dbltotal = System.Convert.ToDouble(total) / 11d;
            double prod = dbltotal - System.Convert.ToDouble(total / 11);
            if (prod < 0.001d && prod > -0.001d)
            {
                return "0";
            }
            prod = 11d - prod * 11d;
            // Convert.ToInt16 rounds the floating-point result, which absorbs small errors such as
            // 5.9999 standing for 6. A remainder of 1 gives 10, which has no single digit, so
            // charX is returned.
            if (System.Convert.ToInt16(prod) == 10)
            {
                return charX;
            }
            return System.Convert.ToString(System.Convert.ToInt16(prod));
        }
        /// <summary>
        /// Uses "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// Cycles weights 2 to 7 and uses "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }
        /// <summary>
        /// Keeps digits, plus a leading '-' only when allowNegative is set or min is negative,
        /// and the '-' is the first character after trimming. A '-' anywhere else is dropped,
        /// so "5-3" becomes "53".
        /// </summary>
        private string GetIntFromString(string stringIn, bool allowNegative, long max, long min)
        {
            bool allowMinus = true;
            if (min < 0L || allowNegative)
            {
                allowMinus = true;
            }
            else
            {
                allowMinus = false;
            }
            // Trimming first means leading spaces don't stop a '-' from counting as the first
            // character.
            stringIn = stringIn.Trim();
            string result = "";
            string checkchar;
            var loopTo = stringIn.Length - 1;
            for (short i = 0; i <= loopTo; i++)
            {
                checkchar = stringIn.Substring(i, 1);
                if (checkchar == "0" || checkchar == "1" || checkchar == "2" || checkchar == "3" || checkchar == "4" || checkchar == "5" || checkchar == "6" || checkchar == "7" || checkchar == "8" || checkchar == "9" || checkchar == "-" && allowMinus == true && i == 0)
                {
                    result = result + checkchar;
                }
            }
            // Bounds apply only when max is positive or min is negative. Otherwise the filtered
            // characters come back unparsed, so "007" stays "007", while a bounded call returns
            // "7". When bounds apply, max is checked before min. With max 0 and a negative min,
            // any positive input becomes "0".
            if (max > 0L || min < 0L)
            {
                long num = 0L;
                try
                {
                    // Empty input, a lone '-' or a number too large for Int64 fails to parse and
                    // is taken as 0 before clamping. For example, bounds 1 to 100 turn "" into
                    // "1".
                    num = System.Convert.ToInt64(result);
                }
                catch (Exception ex)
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
                result = num.ToString();
            }
            return result;
        }
        /// <summary>
        /// allowNegative gives the symmetric range -max to max; otherwise the range is 0 to max.
        /// For example, ("-250", true, 100) gives "-100". With max 0, both choices switch clamping
        /// off, so only the filtered characters are returned.
        /// </summary>
        private string GetIntFromString(string stringIn, bool allowNegative, long max)
        {
            bool allowMinus = true;
            if (allowNegative == allowMinus)
            {
                return GetIntFromString(stringIn, true, max, -max);
            }
            else
            {
                return GetIntFromString(stringIn, allowNegative, max, 0L);
            }
        }
        /// <summary>
        /// With max 0, digits (and a leading '-' if allowed) are filtered, and nothing is clamped.
        /// </summary>
        private string GetIntFromString(string stringIn, bool allowNegative)
        {
            return GetIntFromString(stringIn, allowNegative, 0L);
        }
        /// <summary>
        /// Keeps digits only, with no sign and no clamping.
        /// </summary>
        private string GetIntFromString(string stringIn)
        {
            return GetIntFromString(stringIn, false, 0L);
        }
        /// <summary>
        /// Keeps digits, a leading '-' when allowNegative is set, and only the first '.' or ','.
        /// Later separators are dropped, so "1.234,5" becomes "1.2345". With max 0, that string is
        /// returned as typed. Otherwise it is parsed, clamped to max (and to -max when negatives
        /// are allowed) and formatted in the current culture.
        /// </summary>
        private string GetDoubleFromString(string stringIn, bool allowNegative, double max)
        {
            bool allowMinus = true;
            stringIn = stringIn.Trim();
            string checkchar;
            string result = "";
            double retDouble;
            short i;
            string doubleString;
            double min;
            bool pioont = false;
            var loopTo = stringIn.Length - 1;
            for (i = 0; i <= loopTo; i++)
            {
                checkchar = stringIn.Substring(i, 1);
                if (checkchar == "0" || checkchar == "1" || checkchar == "2" || checkchar == "3" || checkchar == "4" || checkchar == "5" || checkchar == "6" || checkchar == "7" || checkchar == "8" || checkchar == "9" || checkchar == "-" && allowNegative == allowMinus && i == 0)
                {

                    // Skall bara tillåtas tecknet "-" första tecknet i strängen
                    result = result + checkchar;
                }
                else if ((checkchar == "," || checkchar == ".") && pioont == false)
                {
                    result = result + checkchar;
                    pioont = true;
                }
            }
            if (max != 0d)
            {
                string testTALbrytareString = 12.34d.ToString();
                if (testTALbrytareString.Contains(","))
                {
                    result = result.Replace(".", ",");
                }
                else if (testTALbrytareString.Contains("."))
                {
                    result = result.Replace(",", ".");
                }
                retDouble = 0d;
                try
                {
                    // Unparsable text such as "", "-" or "," is taken as 0.
                    retDouble = System.Convert.ToDouble(result);
                }
                catch (Exception ex)
                {
                }
                if (retDouble > max)
                {
                    retDouble = max;
                }
                // With max 50 and negatives allowed, "-80" ends as -50. Without negatives, the '-'
                // was already dropped by the filter.
                if (allowNegative == allowMinus)
                {
                    min = -max;
                    if (retDouble < min)
                    {
                        retDouble = min;
                    }
                }
                else if (allowNegative == false && retDouble < 0d)
                {
                    retDouble = 0d;
                }
                // The result uses the culture's separator and has no trailing zeros. For example,
                // "2,50" comes back as "2,5" in a comma culture.
                doubleString = retDouble.ToString();
                result = doubleString;
            }
            return result;
        }
        /// <summary>
        /// With max 0, the text is only filtered, with no parsing or clamping.
        /// </summary>
        private string GetDoubleFromString(string stringIn, bool allowNegative)
        {
            return GetDoubleFromString(stringIn, allowNegative, 0d);
        }
        /// <summary>
        /// No sign and no clamping.
        /// </summary>
        private string GetDoubleFromString(string stringIn)
        {
            return GetDoubleFromString(stringIn, false);
        }
        /// <summary>
        /// Text of up to 11 characters returns true only if it parses as a positive Int64, so zero,
        /// negatives and non-numbers give false. Longer text is checked in 10-character chunks that
        /// must each parse, which lets digit strings exceed the Int64 range. Positivity is not
        /// required for long text, so a long run of zeros passes.
        /// </summary>
        private bool CheckIntString(string stringIn)
        {
            if (stringIn.Length < 12)
            {
                try
                {
                    if (System.Convert.ToInt64(stringIn) > 0L)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                }
                return false;
            }
            // The chunk count is length / 10 + 1, and the 21 appended zeros guarantee the last
            // chunk has 10 characters. For 25 characters, chunks start at 0, 10 and 20, and the
            // last holds 5 real characters plus 5 padding zeros.
            short loops = System.Convert.ToInt16(stringIn.Length / 10 + 1);
            stringIn = stringIn + "000000000000000000000";
            for (short i = 0; i < loops; i++)
            {
                string checkstring = stringIn.Substring(i * 10, 10);
                try
                {
                    System.Convert.ToInt64(checkstring);
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Removes every selected item, then selects the item now at the lowest removed index,
        /// which is the one that followed the first removed item. If that index is past the end,
        /// the last item is selected instead. Example: of five items with 1 and 3 selected, the old
        /// item 2 ends up selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            bool setFocus = true;
            int newFocus;
            // Starting at the last index means that when nothing is selected, the last item gets
            // selected and the list gets focus.
            newFocus = listView.Items.Count - 1;
            var loopTo = listView.Items.Count - 1;
            // Walking backwards keeps the indexes of unvisited items valid as items are removed.
            for (int i = loopTo; i >= 0; i += -1)
            {
                if (listView.Items[i].Selected == setFocus)
                {
                    if (i < newFocus)
                    {
                        newFocus = i;
                    }
                    listView.Items.RemoveAt(i);
                }
            }
            if (listView.Items.Count >= 1)
            {
                if (listView.Items.Count - 1 < newFocus)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                }
                else
                {
                    listView.Items[newFocus].Selected = true;
                }
                listView.Select();
            }
        }
        /// <summary>
        /// Builds text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)": the platform
        /// name, the version numbers and, for known major/minor/build combinations, a product
        /// label.
        /// </summary>
        private string GetInformationOsVersion()
        {
            string osreturn = "";
            OperatingSystem osInfo = Environment.OSVersion;
            string platform = System.Convert.ToString(osInfo.Platform);
            if (platform == System.Convert.ToString(PlatformID.Win32NT) + "")
            {
                osreturn = "Win32NT";
            }
            else if (platform == System.Convert.ToString(PlatformID.Win32S) + "")
            {
                osreturn = "Win32S";
            }
            else if (platform == System.Convert.ToString(PlatformID.Win32Windows) + "")
            {
                osreturn = "Win32Windows";
            }
            else
            {
                osreturn = "WinCE";
            }

            // The text has the form "platform major.minor.X.build". X is the revision of the OS
            // version, kept as int. The other parts are cast to short.
            Version stringVersion = osInfo.Version;
            if (stringVersion != null)
            {
                // The local names don't match their sources: Servicepack holds Build, Revision
                // holds Major and num holds Minor. The label checks below use them in that sense.
                short Servicepack = (short)stringVersion.Build;
                short Revision = (short)stringVersion.Major;
                short num = (short)stringVersion.Minor;
                int Build = stringVersion.Revision;
                osreturn = osreturn + " " + System.Convert.ToString(Revision) + "." + System.Convert.ToString(num) + "." + System.Convert.ToString(Build) + "." + System.Convert.ToString(Servicepack);

                // Microsoft have changed their numbers several times between Windows NT release
                if (Revision == 4)
                {
                    if (num == 1)
                    {
                        osreturn = osreturn + " (WinNT)";
                    }
                    else if (num == 10)
                    {
                        osreturn = osreturn + " (Windows 98)";
                    }
                    else if (num == 90)
                    {
                        osreturn = osreturn + " (Windows Me)";
                    }
                }
                else if (Revision == 5)
                {
                    // Windows 2000, XP
                    if (num == 0)
                    {
                        osreturn = osreturn + " (Windows 2000)";
                    }
                    else if (num == 1)
                    {
                        // Minor 1 is labelled only with build 2600, and minor 2 only with build
                        // 3790; other builds get no label.
                        if (Servicepack == 2600)
                        {
                            osreturn = osreturn + " (Windows XP)";
                        }
                    }
                    else if (num == 2)
                    {
                        if (Servicepack == 3790)
                        {
                            osreturn = osreturn + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (Revision == 6)
                {
                    if (num == 0)
                    {
                        if (Servicepack == 6000)
                        {
                            osreturn = osreturn + " (Vista / Win2008Server)";
                        }
                    }
                    else if (num == 1)
                    {
                        // Any build from 7600 up counts for 6.1, while 6.0 needs exactly build
                        // 6000. Major 10 is labelled regardless of minor and build.
                        if (Servicepack >= 7600)
                        {
                            osreturn = osreturn + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (num == 2)
                    {
                        osreturn = osreturn + " (Windows 8 / Win2012Server)";
                    }
                    else if (num == 3)
                    {
                        osreturn = osreturn + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (Revision == 10)
                {
                    osreturn = osreturn + " (Windows 10)";
                }
            }
            return osreturn;
        }
        /// <summary>
        /// Returns the first host address made of four dot-separated numbers, or an empty string.
        /// </summary>
        private string GetInformationIpAddress()
        {
            string hostname = "";
            try
            {
                hostname = Dns.GetHostName();
            }
            catch (Exception exc)
            {
                // A host-name failure is logged and yields an empty string. Dns.GetHostEntry below
                // has no such guard, so its exceptions reach the caller.
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", exc.Message);
                return "";
            }
            IPHostEntry ipHostEntry;
            ipHostEntry = Dns.GetHostEntry(hostname);
            short i = 0;
            while (i < ipHostEntry.AddressList.Length)
            {
                string ipAddress = ipHostEntry.AddressList[i].ToString();
                // Meeting the loopback address ends the search with an empty string, even if
                // usable addresses follow it.
                if (ipAddress == "127.0.0.1")
                {
                    return "";
                }
                string[] ipAddressWords;
                // Dots become spaces so the word helpers can split the address. Anything that does
                // not give exactly four words is skipped.
                string ipAddress2 = ipAddress.Replace(".", " ");
                if (CountWords(ipAddress2) == 4)
                {
                    ipAddressWords = GetWords(ipAddress2);
                    if (ipAddressWords[0].Length < 4 && ipAddressWords[1].Length < 4 && ipAddressWords[2].Length < 4 && ipAddressWords[3].Length < 4)
                    {
                        try
                        {
                            // Each part must also parse as Int16 and be below 1000. A part that
                            // doesn't parse is caught, and the next address is tried.
                            if (System.Convert.ToInt16(ipAddressWords[0]) < 1000 && System.Convert.ToInt16(ipAddressWords[1]) < 1000 && System.Convert.ToInt16(ipAddressWords[2]) < 1000 && System.Convert.ToInt16(ipAddressWords[3]) < 1000)
                            {
                                return ipAddress;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                i = (short)(i + 1);
            }
            return "";
        }
        /// <summary>
        /// Returns an empty string for null. Otherwise it swaps quote characters for an acute
        /// accent and curly braces for parentheses, then truncates to MaxLength. Each replacement
        /// is one character for one, so the truncation counts the same characters as the input.
        /// </summary>
        private string ProperSqlString(string Text, int MaxLength)
        {
            if (Text is null)
            {
                return "";
            }
            Text = Text.Replace("'", "´");
            Text = Text.Replace("'", "´");
            Text = Text.Replace("{", "(");
            Text = Text.Replace("}", ")");
            if (Text.Length > MaxLength)
            {
                Text = Text.Substring(0, MaxLength);
            }
            return Text;
        }
        private string ProperSqlString(string Text)
        {
            // The large limit means only text longer than 999999999 characters is cut.
            return ProperSqlString(Text, 999999999);
        }
        /// <summary>
        /// discount is a percentage. With billIntervallDays below 1, price is a yearly price
        /// charged for billIntervall months, divided by 12. Otherwise it is charged for
        /// billIntervallDays days of a 366-day year. Examples: price 1200, amount 2, discount 10
        /// and 3 months give 2 * 3 * 1200 * 0.9 / 12 = 540.00, and price 366 for 30 days gives
        /// 30.00.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            discount = (100d - discount) / 100d;
            double result;
            if (billIntervallDays < 1d)
            {
                result = amount * billIntervall * price * discount / 12d;
            }
            else
            {
                result = amount * billIntervallDays * price * discount / 366d;
            }
            // Rounds to two decimals by scaling to cents. Convert.ToInt64 rounds to the nearest
            // value with ties to even, so an exact half cent rounds towards the even cent.
            return System.Convert.ToDouble(System.Convert.ToInt64(result * 100d)) / 100d;
        }
        /// <summary>
        /// No rounding is done: 100 at 25 % gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return (vat + 100d) * price / 100d;
        }
        /// <summary>
        /// The inverse of CalculatePriceInclVat, also unrounded: 125 at 25 % gives 100.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return 100d / (vat + 100d) * priceIncl;
        }
        private double CalculateVat(double price, double vat)
        {
            // Rounded to two decimals: 99.99 at 25 % is 24.9975, which becomes 25.00.
            return System.Convert.ToDouble(System.Convert.ToInt64(price * vat / 100d * 100d)) / 100d;
        }
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // price * amount less a percentage discount, rounded to two decimals. For example,
            // 19.99 * 3 at 10 % gives 53.973, which is returned as 53.97.
            return System.Convert.ToDouble(System.Convert.ToInt64(price * amount * ((100d - discount) / 100d) * 100d)) / 100d;
        }
        /// <summary>
        /// Returns a new array that is increase elements longer, with the old values copied to the
        /// front and the new slots set to "" instead of null. The old array is left as it was.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            string[] newArray = new string[oldLength + increase];
            for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            var loopTo1 = newArray.Length - 1;
            for (int i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = "";
            return newArray;
        }
        /// <summary>
        /// Same as IncreaseStringArray for int; new slots are 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            int[] newArray = new int[oldLength + increase];
            for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            var loopTo1 = newArray.Length - 1;
            for (int i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = 0;
            return newArray;
        }
        /// <summary>
        /// Same as IncreaseStringArray for short; new slots are 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            short[] newArray = new short[oldLength + increase];
            for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            var loopTo1 = newArray.Length - 1;
            for (int i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = 0;
            return newArray;
        }
        /// <summary>
        /// Same as IncreaseStringArray for long; new slots are 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            long[] newArray = new long[oldLength + increase];
            for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            var loopTo1 = newArray.Length - 1;
            for (int i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = 0L;
            return newArray;
        }
        /// <summary>
        /// Same as IncreaseStringArray for bool; new slots are false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            bool[] newArray = new bool[oldLength + increase];
            for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            var loopTo1 = newArray.Length - 1;
            for (int i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = false;
            return newArray;
        }
        /// <summary>
        /// New slots get DateTime.Now, read once per slot during the call, instead of the DateTime
        /// default.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            DateTime[] newArray = new DateTime[oldLength + increase];
            for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            var loopTo1 = newArray.Length - 1;
            for (int i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = DateTime.Now;
            return newArray;
        }
        /// <summary>
        /// Same as IncreaseStringArray for double; new slots are 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int oldLength = oldArray.Length;
            double[] newArray = new double[oldLength + increase];
            for (int i = 0, loopTo = oldArray.Length - 1; i <= loopTo; i++)
                newArray[i] = oldArray[i];
            var loopTo1 = newArray.Length - 1;
            for (int i = oldArray.Length; i <= loopTo1; i++)
                newArray[i] = 0d;
            return newArray;
        }
        /// <summary>
        /// Without a cancellation, the end is pushed 100 terms ahead. With one, the end starts one
        /// term of length months after agreementStart and is extended in whole terms until it is
        /// not before cancelDate plus cancelTime months. Example: a 12-month term cancelled in
        /// month 10 with 3 months' notice has its notice end in month 13. That is past the first
        /// end at month 12, so the result is 24 months after the start.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }
            short i;
            DateTime agreementEnd = agreementStart.AddMonths(length);
            DateTime cancelEnd = cancelDate.AddMonths(cancelTime);
            short loopTo = 999;
            // The loop always runs 999 times. Because i grows, each extension sets the end to (i +
            // 2) terms, so the end advances one term per pass until it reaches the notice end,
            // capped at 1000 terms. A zero length keeps the end at agreementStart.
            for (i = 0; i < loopTo; i++)
            {
                if (cancelEnd > agreementEnd)
                {
                    agreementEnd = agreementStart.AddMonths(length * (i + 2));
                }
            }
            return agreementEnd;
        }
        /// <summary>
        /// Shows the no-permission text in the selected language, with strStandard_Message as the
        /// title.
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
            MessageBox.Show(question, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private string GetStringFromInternetAddress(string address)
        {
            short i;
            string inline;
            string[] addressWords;
            string oldAddress = address;
            if (!address.Contains("."))
            {
                return address;
            }
            address = address.Replace(".", " ");
            {
                int loopTo = address.Length - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    if (address.Substring(i, 1) == "@")
                    {
                        // For an e-mail address whose local part is info.sales, this leaves "info
                        // sales", of which only "sales" passes the length test below.
                        address = address.Substring(0, i);
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return oldAddress;
            }
            addressWords = GetWords(address, " ");
            inline = "";
            var loopTo1 = addressWords.Length - 1;
            for (i = 0; i <= loopTo1; i++)
            {
                if (addressWords[i].Length > 4 == true && addressWords[i].Contains(":") == false && addressWords[i].Contains("/") == false && addressWords[i].Contains(",") == false)
                {
                    if (inline != "")
                    {
                        inline = inline + " ";
                    }
                    inline = inline + addressWords[i];
                }
            }
            // When no word survives, the untouched original address is returned.
            if (inline == "")
            {
                return oldAddress;
            }
            return inline;
        }
        /// <summary>
        /// Appends one entry of three strings to ErrorLog.bin in binDirectory: the timestamp
        /// formatted in the current culture, then the two messages, each length-prefixed by
        /// BinaryWriter. A failed attempt closes the stream, waits timeBetweenSaveLoad milliseconds
        /// and retries, up to maxSaveAttempts attempts. True means one attempt succeeded. With
        /// maxSaveAttempts at 0 or below, nothing is written and false is returned.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = default;
            BinaryWriter writer;
            int attempts = 0;
            while (attempts < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    writer = new BinaryWriter(fileStream);
                    writer.Write(dateTime.ToString());
                    writer.Write(internalError);
                    writer.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is still null if the first open failed. The resulting
                        // exception is swallowed here.
                        fileStream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                    attempts = attempts + 1;
                }
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        /// <summary>
        /// Sets the wait cursor on this form; ProcessStop puts back the default one.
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
            bool stringSettingTALbrytare = true;
            string settingTALbrytare = "";
            string testTALbrytareString = System.Convert.ToString(1.2d);
            if (testTALbrytareString.Contains(",") == stringSettingTALbrytare)
            {
                settingTALbrytare = ",";
            }
            if (testTALbrytareString.Contains(".") == stringSettingTALbrytare)
            {
                settingTALbrytare = ".";
            }
            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblVat), false, false).Replace(",", settingTALbrytare).Replace(".", settingTALbrytare));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblPriceExcl), false, false).Replace(",", settingTALbrytare).Replace(".", settingTALbrytare));
            double roundoff = System.Convert.ToDouble(ConvertToPrice(currency, System.Convert.ToString(dblPriceIncl), true, false).Replace(",", settingTALbrytare).Replace(".", settingTALbrytare)) - dblVat - dblPriceExcl;

            // A nonzero difference is moved 0.00001 further from zero, so 0.3 becomes 0.30001 and
            // -0.2 becomes -0.20001. Exactly 0 stays 0.
            if (roundoff > 0d)
            {
                roundoff = roundoff + 0.00001d;
            }
            else if (roundoff < 0d)
            {
                roundoff = roundoff - 0.00001d;
            }
            return roundoff;
        }
        /// <summary>
        /// Checks with e-mail rules, so '@' is accepted.
        /// </summary>
        private bool CheckValidInternetCharacters(string stringIn)
        {
            return CheckValidInternetCharacters(stringIn, true);
        }
        /// <summary>
        /// Returns false on the first character outside the allowed set: letters, digits, '.', '!',
        /// '#' through the single quote, '*', '+', '-', '/', '=', '?', '^', '_', '`', '{', '|',
        /// '}', '~', and '@' only when email is true. Space, '"', parentheses, ',', ':', ';',
        /// '&lt;', '&gt;', square brackets and backslash are rejected. An empty string returns
        /// true.
        /// </summary>
        private bool CheckValidInternetCharacters(string stringIn, bool email)
        {
            // Encoding.ASCII turns each non-ASCII character into '?', which is in the allowed set,
            // so such characters pass.
            var bytearray = Encoding.ASCII.GetBytes(stringIn);
            int i = 0;
            int loops = bytearray.Length;
            if (loops > 0)
            {
                while (true)
                {
                    var byteascii = bytearray[i];
                if (byteascii == 46 || byteascii > 64 && byteascii < 91 || byteascii > 96 && byteascii < 123 || byteascii > 47 && byteascii < 58 || byteascii == 33 || byteascii > 34 && byteascii < 40 || byteascii == 42 || byteascii == 43 || byteascii == 45 || byteascii == 47 || byteascii == 61 || byteascii == 63 || byteascii == 64 && email == true || byteascii > 93 && byteascii < 97 || byteascii > 122 && byteascii < 127 || byteascii == 140 || byteascii == 142 || byteascii == 156 || byteascii == 158 || byteascii == 159 || byteascii >= 192)
                {
                }
                else
                {
                    return false;
                }
                    i = i + 1;
                    if (i >= loops)
                    {
                        break;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Sets the step from the current value: below 20 it steps 1, below 200 it steps 10, below
        /// 2000 it steps 100, below 20000 it steps 1000, and below 200000 it steps 10000. From
        /// 200000 up, Increment is left as it was. Negative values step by 1.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            var smallestStepLimit = default(decimal);
            int smallestStepLimitInt = 20;
            var smallestStepValue = default(decimal);
            int smallestStepValueInt = 1;
            var smallStepLimit = default(decimal);
            int smallStepLimitInt = 200;
            var smallStepValue = default(decimal);
            int smallStepValueInt = 10;
            var medStepLimit = default(decimal);
            int medStepLimitInt = 2000;
            var medStepValue = default(decimal);
            int medStepValueInt = 100;
            var largeStepLimit = default(decimal);
            int largeStepLimitInt = 20000;
            var largeStepValue = default(decimal);
            int largeStepValueInt = 1000;
            var largestStepLimit = default(decimal);
            int largestStepLimitInt = 200000;
            var largestStepValue = default(decimal);
            int largestStepValueInt = 10000;
            smallestStepLimit = System.Convert.ToDecimal(smallestStepLimitInt);
            if (numericUpDown.Value < smallestStepLimit)
            {
                smallestStepValue = System.Convert.ToDecimal(smallestStepValueInt);
                numericUpDown.Increment = smallestStepValue;
            }
            else
            {
                smallStepLimit = System.Convert.ToDecimal(smallStepLimitInt);
                if (numericUpDown.Value < smallStepLimit)
                {
                    smallStepValue = System.Convert.ToDecimal(smallStepValueInt);
                    numericUpDown.Increment = smallStepValue;
                }
                else
                {
                    medStepLimit = System.Convert.ToDecimal(medStepLimitInt);
                    if (numericUpDown.Value < medStepLimit)
                    {
                        medStepValue = System.Convert.ToDecimal(medStepValueInt);
                        numericUpDown.Increment = medStepValue;
                    }
                    else
                    {
                        largeStepLimit = System.Convert.ToDecimal(largeStepLimitInt);
                        if (numericUpDown.Value < largeStepLimit)
                        {
                            largeStepValue = System.Convert.ToDecimal(largeStepValueInt);
                            numericUpDown.Increment = largeStepValue;
                        }
                        else
                        {
                            largestStepLimit = System.Convert.ToDecimal(largestStepLimitInt);
                            if (numericUpDown.Value < largestStepLimit)
                            {
                                largestStepValue = System.Convert.ToDecimal(largestStepValueInt);
                                numericUpDown.Increment = largestStepValue;
                            }
                        }
                    }
                }
            }
        }
        private void ValidateLabelChange(Label label)
        {
            // Marks the label as changed by giving it colorChangedText.
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Only the drop-down calendar's title and text take the changed colour; the picker's own
        /// text field keeps its colour.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        /// <summary>
        /// Trims the text, then strips leading '0' characters: "00120" gives "120" and "000" gives
        /// an empty string. Only the leading run is removed, so "0 5" gives " 5".
        /// </summary>
        private string RemoveInitialZeros(string stringIn)
        {
            stringIn = stringIn.Trim();
            int i;
            int loops = stringIn.Length;
            i = 0;
            if (loops > 0)
            {
                while (stringIn.Length > 0 && stringIn.Substring(0, 1) == "0")
                {
                    stringIn = stringIn.Substring(1, stringIn.Length - 1);
                    i = i + 1;
                    if (i >= loops)
                    {
                        break;
                    }
                }
            }
            return stringIn;
        }
    }
}
