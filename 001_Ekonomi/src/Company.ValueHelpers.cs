/*
 * Helper methods for the Company form: keeping a window within the screen working area, check
 * digits, filtering numeric text, price and VAT arithmetic, growing arrays, agreement end dates,
 * OS and IP information, and an appended error log. These methods keep no state of their own. They
 * read form fields such as selectedLanguage, autoScaleRatioX/Y, binDirectory, maxSaveAttempts,
 * timeBetweenSaveLoad and colorChangedText, and call class helpers such as GetWords, CountWords,
 * ConvertToPrice and GetMessageTitle. GetInformationIpAddress writes to the log through
 * SaveErrorLogEntry when the host name lookup fails. Many methods have short overloads that fill
 * in default arguments and forward to the fullest version.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Management;
using System.Security.Cryptography;
using System.IO;

namespace Ekonomi
{
public partial class Company : Form
{
    /// <summary>
    /// Moves and shrinks a form so it lies within the screens, then may enlarge its MinimumSize by
    /// the form's auto-scale ratios. ratioX and ratioY set how much of the scaling beyond 1 is
    /// applied to the minimum width and height.
    /// </summary>
    private void CheckFormValues(Form form, double ratioX, double ratioY)
    {
        // Check if the shown window is outside the wrong place and position it so it fits.
        bool primary = true;
        // 700 is kept only if no screen reports itself as primary. Otherwise the height limit is
        // the primary screen's working-area height.
        int maximumWidth = 700, maximumHeight = 700;
        // i becomes the sum of all screens' working-area widths, and it is used as the right-hand
        // limit. Two 1920-wide screens give 3840.
        int i = 0;
        foreach (Screen screen in Screen.AllScreens)
        {
            if (screen.Primary == primary)
            {
                maximumWidth = screen.WorkingArea.Width;
                maximumHeight = screen.WorkingArea.Height;
            }
            i = screen.WorkingArea.Width + i;
        }
        // Asks before moving only when the top-left corner, plus a 3-pixel margin, lies beyond the
        // total width or the primary height.
        if (i < form.Location.X + 3 || maximumHeight < form.Location.Y + 3)
        {
            string question;
            if (selectedLanguage == "en")
                question = "The program is located outside the desktop\'s workspace. Do you want to restore the position of the programmed?";
            else if (selectedLanguage == "no")
                question = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
            else if (selectedLanguage == "de")
                question = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
            else if (selectedLanguage == "fi")
                question = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
            else
                question = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";

            // Answering No leaves the form as it is and returns early, so none of the later
            // clamping or minimum-size scaling runs.
            if (MessageBox.Show(this, question, GetMessageTitle(question),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            form.Location = new Point(3, 3);
        }
        // Pulls the right edge back inside the total width but never past x = 3. For example,
        // width 800 at x 3500 with i 3840 moves to x 3040.
        if (form.Location.X + form.Width > i)
            form.Location = new Point(Math.Max(i - form.Width, 3), form.Location.Y);
        if (form.Location.Y + form.Height > maximumHeight)
            form.Location = new Point(form.Location.X, Math.Max(maximumHeight - form.Height, 3));
        // Left and top are checked against the virtual screen, which can start at negative
        // coordinates when a screen lies left of or above the primary screen.
        if (form.Location.X < SystemInformation.VirtualScreen.Left)
            form.Location = new Point(3, form.Location.Y);
        if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            form.Location = new Point(form.Location.X, 3);

        // Leaves a 3-pixel margin on each side, but MinimumSize wins if it is larger than the
        // available space.
        if (form.Width > i)
            form.Size = new Size(Math.Max(i - 2 * 3, form.MinimumSize.Width), form.Height);
        if (form.Height > maximumHeight)
            form.Size = new Size(form.Width, Math.Max(maximumHeight - 2 * 3, form.MinimumSize.Height));

        // Change the value of minimum size.
        if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
        {
            // Scaling applies only if at least one dimension can change, that is, minimum and
            // maximum differ.
            if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
            {
                // Only the given fraction of the scaling beyond 1 is used. With autoScaleRatioX
                // 1.5 and ratioX 0.25, ratio is 1.125, so a minimum width of 400 becomes 450.
                double ratio = (autoScaleRatioX - 1) * ratioX + 1, ratio2 = (autoScaleRatioY - 1) * ratioY + 1;
                int w = form.MinimumSize.Width, h = form.MinimumSize.Height;
                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    w = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ratio);
                    // A MaximumSize of 0 means no maximum, so the cap applies only when a maximum
                    // is set.
                    if (w > form.MaximumSize.Width && form.MaximumSize.Width > 0)
                        w = form.MaximumSize.Width;
                }
                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    h = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ratio2);
                    if (h > form.MaximumSize.Height && form.MaximumSize.Height > 0)
                        h = form.MaximumSize.Height;
                }
                form.MinimumSize = new Size(w, h);
            }
        }
    }
    /// <summary>
    /// Uses a quarter of the horizontal and half of the vertical auto-scale excess for the minimum
    /// size.
    /// </summary>
    private void CheckFormValues(Form form)
    {
        CheckFormValues(form, 0.25, 0.5);
    }
    /// <summary>
    /// Computes a modulus-11 check digit for the digits of number. It returns "" for no digits, "0"
    /// when the weighted sum divides by 11, charX when the digit would be 10, and otherwise 11
    /// minus the remainder.
    /// </summary>
    private string GetMod11(string number, string multipliers, string charX)
    {
        // Non-digit characters are dropped from both strings, so "12-34" is treated as "1234".
        multipliers = OnlyKeepNumbersInString(multipliers);
        number = OnlyKeepNumbersInString(number);
        if (string.IsNullOrEmpty(number))
            return "";

        int i;
        short j;
        short k;
        short l;
        double mod11;
        // The multiplier string is doubled until it is longer than the number, so every digit has
        // a multiplier.
        if (multipliers.Length > 0)
        {
            // Repeats the whole multiplier string, so "21" becomes "2121", then "21212121", until
            // it is at least as long as the number.
            for (i = 0; multipliers.Length < number.Length; i++)
                multipliers = multipliers + multipliers;
        }

        int[] digits = new int[number.Length];
        for (i = 0; i < digits.Length; i++)
            digits[i] = 0;
        // digits holds the number reversed: digits[0] is the rightmost digit, so weights start at
        // the right.
        for (j = 0; j < number.Length; j++)
            digits[j] = Convert.ToInt32(number.Substring(number.Length - j - 1, 1));

        j = 2;
        int sum = 0;
        // Without multipliers, the weights cycle 2, 3, 4, 5, 6, 7, 2... from the right. For "123":
        // 3*2 + 2*3 + 1*4 = 16.
        if (multipliers == "")
        {
            for (k = 0; k < digits.Length; k++)
            {
                sum = digits[k] * j + sum;
                j++;
                if (j > 7)
                    j = 2;
            }
        }
        else
        {
            // Custom multipliers are read from the left of the multiplier string and paired with
            // digits from the right of the number.
            for (k = 0; k < digits.Length; k++)
                sum = Convert.ToInt32(multipliers.Substring(k, 1)) * digits[k] + sum;
        }

        // Fractional part of sum/11. sum / 11 is integer division, so for 16 this gives 1.4545 - 1
        // = 0.4545.
        mod11 = Convert.ToDouble(sum) / 11 - Convert.ToDouble(sum / 11);
        if (mod11 < 0.001 && mod11 > -0.001)
            return "0";
        // Turns the fraction back into 11 minus the remainder. For 16, 11 - 5 = 6, so "123" gives
        // "6".
        mod11 = 11 - mod11 * 11;
        if (Convert.ToInt16(mod11) == 10)
            return charX;
        l = Convert.ToInt16(mod11);
        return l.ToString();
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
    /// Keeps only digits and a leading minus sign, then clamps to [min, max] when a range is given.
    /// With max and min both 0 the filtered text is returned unparsed and may be "".
    /// </summary>
    private string GetIntFromString(string @string, bool allowNegative, Int64 max, Int64 min)
    {
        // The minus sign is accepted only at index 0 of the trimmed input, so "-5" keeps it and
        // "5-" drops it.
        @string = @string.Trim();
        string l;
        string str = "";
        short i;
        for (i = 0; i < @string.Length; i++)
        {
            l = @string.Substring(i, 1);
            if (l == "0" || l == "1" || l == "2" || l == "3" || l == "4" || l == "5" || l == "6" || l == "7" || l == "8" || l == "9" ||
                (l == "-" && (min < 0 || allowNegative) && i == 0))
                str = str + l;
        }
        if (max > 0 || min < 0)
        {
            Int64 i64 = 0;
            try
            {
                // Text that does not parse, such as "" or "-", leaves i64 at 0, which is then
                // clamped into the range.
                i64 = Convert.ToInt64(str);
            }
            catch (Exception)
            {
            }
            if (i64 > max)
                i64 = max;
            else if (i64 < min)
                i64 = min;
            str = i64.ToString();
        }
        return str;
    }
    /// <summary>
    /// With allowNegative the range is symmetric. For example, "  -12a3 " with max 100 filters to
    /// "-123" and clamps to "-100".
    /// </summary>
    private string GetIntFromString(string @string, bool allowNegative, Int64 max)
    {
        if (allowNegative == true)
            return GetIntFromString(@string, true, max, -max);
        return GetIntFromString(@string, allowNegative, max, 0);
    }
    private string GetIntFromString(string @string, bool allowNegative)
    {
        // A max of 0 here means no parsing or clamping: only the character filter applies.
        return GetIntFromString(@string, allowNegative, 0L);
    }
    private string GetIntFromString(string @string)
    {
        return GetIntFromString(@string, false, 0L);
    }
    /// <summary>
    /// Keeps digits, a leading minus if allowed, and only the first ',' or '.'. For example,
    /// "1.234,5" becomes "1.2345". Parsing, culture separator handling and clamping happen only
    /// when max is nonzero.
    /// </summary>
    private string GetDoubleFromString(string @string, bool allowNegative, double max)
    {
        @string = @string.Trim();
        string l;
        string str = "";
        short i;
        bool foundDecimalPoint = false;
        for (i = 0; i < @string.Length; i++)
        {
            l = @string.Substring(i, 1);
            if (l == "0" || l == "1" || l == "2" || l == "3" || l == "4" || l == "5" || l == "6" || l == "7" || l == "8" || l == "9" ||
                (l == "-" && allowNegative == true && i == 0))
                str = str + l;
            else if ((l == "," || l == ".") && foundDecimalPoint == false)
            {
                str = str + l;
                foundDecimalPoint = true;
            }
        }

        if (max != 0)
        {
            double d = 12.34;
            string s = d.ToString();
            if (s.Contains(","))
                str = str.Replace(".", ",");
            else if (s.Contains("."))
                str = str.Replace(",", ".");
            d = 0;
            try
            {
                d = Convert.ToDouble(str);
            }
            catch (Exception)
            {
            }
            // Clamps to [-max, max] when negatives are allowed, else to [0, max]. A failed parse
            // counts as 0.
            if (d > max)
                d = max;
            if (allowNegative == true)
            {
                double min = -max;
                if (d < min)
                    d = min;
            }
            else if (allowNegative == false && d < 0)
                d = 0;

            // The result is re-formatted in the current culture, so its separator can differ from
            // the input's.
            str = d.ToString();
        }
        return str;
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
    /// Tells whether text is a valid integer string. Up to 11 characters it must parse as Int64 and
    /// be greater than 0, so "0" and "-5" give false. Longer text is checked in 10-character
    /// chunks, with no sign test.
    /// </summary>
    private bool CheckIntString(string @string)
    {
        if (@string.Length > 11)
        {
            short i, total;
            string s;
            // Number of 10-character chunks. For 25 characters, total is 3, covering positions
            // 0-29.
            total = (short)(@string.Length / 10 + 1);
            // The zero padding lets the last chunk be cut to 10 characters even when the text ends
            // inside it.
            @string = @string + "000000000000000000000";
            for (i = 0; i < total; i++)
            {
                s = @string.Substring(i * 10, 10);
                try
                {
                    Convert.ToInt64(s);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            bool result;
            try
            {
                if (Convert.ToInt64(@string) > 0)
                    result = true;
                else
                    result = false;
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }
    }
    /// <summary>
    /// Removes every selected item, then selects the item that now sits where the first removed
    /// item was, or the last item if that position is past the end, and focuses the list.
    /// </summary>
    private void RemoveSelectedItems(ListView listView)
    {
        bool selected = true;
        int i, maximumi = listView.Items.Count - 1;
        // Walks backwards so that removing an item does not shift the indexes still to be visited.
        for (i = listView.Items.Count - 1; i > -1; i--)
        {
            if (listView.Items[i].Selected == selected)
            {
                // maximumi ends as the lowest removed index, unless that index was the last one.
                // With 5 items and 1 and 3 selected, it ends as 1, and the old item 2 gets
                // selected.
                if (i >= maximumi)
                    maximumi = maximumi;
                else
                    maximumi = i;
                listView.Items.RemoveAt(i);
            }
        }
        // When nothing was selected, nothing is removed, maximumi stays at the last index, and the
        // last item becomes selected.
        if (listView.Items.Count >= 1)
        {
            if (listView.Items.Count - 1 < maximumi)
                listView.Items[listView.Items.Count - 1].Selected = true;
            else
                listView.Items[maximumi].Selected = true;

            listView.Select();
        }
    }
    private string GetInformationOsVersion()
    {   // Retrieve information about the user's OS version.
        string information;
        short osMinor, osBuild;
        int osRevision;
        // The text starts with the platform name. Any platform other than the three listed is
        // labelled "WinCE".
        OperatingSystem os = System.Environment.OSVersion;
        switch (os.Platform)
        {
            case PlatformID.Win32NT:
                information = "Win32NT";
                break;
            case PlatformID.Win32S:
                information = "Win32S";
                break;
            case PlatformID.Win32Windows:
                information = "Win32Windows";
                break;
            default:
                information = "WinCE";
                break;
        }
        System.Version v = os.Version;
        if (v != null)
        {
            osBuild = (short)v.Build;
            short osMajor = (short)v.Major;
            osMinor = (short)v.Minor;
            // The revision comes from the OS version and is kept as int.
            osRevision = v.Revision;
            // The order is major.minor.revision.build. For example, 6.1 with build 7601 and
            // revision 0 gives "Win32NT 6.1.0.7601" plus the Windows 7 label.
            information = information + " " + osMajor + "." + osMinor + "." + osRevision + "." + osBuild;
            // The label is added only for known major/minor pairs, and for some also a matching
            // build. Unknown pairs get no label.
            if (osMajor == 4)
            {
                if (osMinor == 1)
                    information = information + " (WinNT)";
                else if (osMinor == 10)
                    information = information + " (Windows 98)";
                else if (osMinor == 90)
                    information = information + " (Windows Me)";
            }
            else if (osMajor == 5)
            {
                if (osMinor == 0)
                    information = information + " (Windows 2000)";
                else if (osMinor == 1)
                {
                    if (osBuild == 2600)
                        information = information + " (Windows XP)";
                }
                else if (osMinor == 2)
                {
                    if (osBuild == 3790)
                        information = information + " (Windows XP 64-bit)";
                }
            }
            else if (osMajor == 6)
            {
                if (osMinor == 0)
                {
                    if (osBuild == 6000)
                        information = information + " (Vista / Win2008Server)";
                }
                else if (osMinor == 1)
                {
                    // Windows 7 is tested on the OS build, as the other versions are.
                    if (osBuild >= 7600)
                        information = information + " (Windows 7 / Win2008Server R2)";
                }
                else if (osMinor == 2)
                    information = information + " (Windows 8 / Win2012Server)";
                else if (osMinor == 3)
                    information = information + " (Windows 8.1 / Win2012Server R2)";
            }
            else if (osMajor == 10)
                information = information + " (Windows 10)";
        }
        return information;
    }
    private string GetInformationIpAddress()
    {
        string[] words;
        short h;
        string s1, s2;
        string myHost = "";
        try
        {
            myHost = System.Net.Dns.GetHostName();
        }
        catch (System.Exception e)
        {
            DateTime dateTime = System.DateTime.Now;
            SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", e.Message);
            return "";
        }
        // The host entry lookup is not inside the try block, so its exceptions reach the caller.
        IPHostEntry hostInfo = System.Net.Dns.GetHostEntry(myHost);
        for (h = 0; h < hostInfo.AddressList.Length; h++)
        {
            s1 = hostInfo.AddressList[h].ToString();
            // Finding the loopback address ends the search at once with "", even if later entries
            // would match.
            if (s1 == "127.0.0.1")
                return "";

            // Dots become spaces so the class helpers CountWords and GetWords can check and split
            // the four parts.
            s2 = s1.Replace(".", " ");
            if (CountWords(s2) == 4)
            {
                words = new string[4];
                words = GetWords(s2);
                if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4)
                {
                    try
                    {
                        // A part that does not parse as Int16 throws here, and the exception is
                        // swallowed so the next address is tried.
                        if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 &&
                            Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000)
                            return s1;
                    }
                    catch (Exception)
                    {
                        ;
                    }
                }
            }
        }
        return "";
    }
    /// <summary>
    /// Replaces single quotes with an acute accent and braces with parentheses, then cuts the text
    /// to maxLength characters. Null gives "".
    /// </summary>
    private string ProperSqlString(string text, int maxLength)
    {   // Makes sure a string field is legal in SQL.
        if (text == null)
            return "";
        text = text.Replace("'", "´");
        text = text.Replace("\'", "´");
        text = text.Replace("{", "(");
        text = text.Replace("}", ")");
        if (text.Length > maxLength)
            text = text.Substring(0, maxLength);
        return text;
    }
    private string ProperSqlString(string text)
    {
        // 999999999 is so large that in practice no truncation happens.
        return ProperSqlString(text, 999999999);
    }
    /// <summary>
    /// discount is a percentage, and the result is rounded to 2 decimals. Monthly example: price
    /// 1200, amount 1, discount 10, 3 months gives 3*1200*0.9/12 = 270. With 30 days it gives
    /// 30*1200*0.9/366 = 88.52.
    /// </summary>
    private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
    {
        // Turns the discount percentage into a factor: 10 becomes 0.9.
        discount = (100 - discount) / 100;
        double price2;
        if (billIntervallDays < 1)
            // Calculate with months.
            price2 = amount * billIntervall * price * discount / 12;
        else
            // Calculate with days.
            price2 = amount * billIntervallDays * price * discount / 366;
        // Convert.ToInt64 rounds to the nearest whole cent, with exact halves going to the even
        // value, before dividing back by 100.
        return Convert.ToDouble(Convert.ToInt64(price2 * 100)) / 100;
    }
    private double CalculatePriceInclVat(double price, double vat)
    {
        // Adds vat percent: price 100 with vat 25 gives 125.
        return ((vat + 100) * price / 100);
    }
    private double CalculatePriceExclVat(double priceIncl, double vat)
    {
        // Inverse of CalculatePriceInclVat: 125 with vat 25 gives 100. No rounding is applied.
        return (100 / (vat + 100) * priceIncl);
    }
    private double CalculateVat(double price, double vat)
    {
        // VAT amount rounded to 2 decimals: price 100 with vat 25 gives 25.
        return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
    }
    private double CalculateServicePrice(double price, double amount, double discount)
    {
        // price × amount less a discount percentage, rounded to cents. For example, 99.5 × 3 with
        // discount 10 gives 268.65.
        return Convert.ToDouble(Convert.ToInt64(price * amount * ((100 - discount) / 100) * 100)) / 100;
    }
    /// <summary>
    /// Returns a longer copy of the array. Old values keep their indexes and new slots get "". The
    /// typed variants below do the same with 0, false or the current time.
    /// </summary>
    private string[] IncreaseStringArray(string[] oldArray, int increase)
    {
        int oldLength = oldArray.Length;
        string[] newArray = new string[oldLength + increase];
        for (int i = 0; i < oldArray.Length; i++)
            newArray[i] = oldArray[i];
        for (int i = oldArray.Length; i < newArray.Length; i++)
            newArray[i] = "";
        return newArray;
    }
    private int[] IncreaseInt32Array(int[] oldArray, int increase)
    {
        int oldLength = oldArray.Length;
        int[] newArray = new int[oldLength + increase];
        for (int i = 0; i < oldArray.Length; i++)
            newArray[i] = oldArray[i];
        for (int i = oldArray.Length; i < newArray.Length; i++)
            newArray[i] = 0;
        return newArray;
    }
    private short[] IncreaseInt16Array(short[] oldArray, int increase)
    {
        int oldLength = oldArray.Length;
        short[] newArray = new short[oldLength + increase];
        for (int i = 0; i < oldArray.Length; i++)
            newArray[i] = oldArray[i];
        for (int i = oldArray.Length; i < newArray.Length; i++)
            newArray[i] = 0;
        return newArray;
    }
    private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
    {
        int oldLength = oldArray.Length;
        Int64[] newArray = new Int64[oldLength + increase];
        for (int i = 0; i < oldArray.Length; i++)
            newArray[i] = oldArray[i];
        for (int i = oldArray.Length; i < newArray.Length; i++)
            newArray[i] = 0;
        return newArray;
    }
    private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
    {
        int oldLength = oldArray.Length;
        bool[] newArray = new bool[oldLength + increase];
        for (int i = 0; i < oldArray.Length; i++)
            newArray[i] = oldArray[i];
        for (int i = oldArray.Length; i < newArray.Length; i++)
            newArray[i] = false;
        return newArray;
    }
    private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
    {
        int oldLength = oldArray.Length;
        DateTime[] newArray = new DateTime[oldLength + increase];
        for (int i = 0; i < oldArray.Length; i++)
            newArray[i] = oldArray[i];
        for (int i = oldArray.Length; i < newArray.Length; i++)
        {
            // New date slots get the time at which each is filled, not a fixed default.
            DateTime d = DateTime.Now;
            newArray[i] = d;
        }
        return newArray;
    }
    private double[] IncreaseDoubleArray(double[] oldArray, int increase)
    {
        int oldLength = oldArray.Length;
        double[] newArray = new double[oldLength + increase];
        for (int i = 0; i < oldArray.Length; i++)
            newArray[i] = oldArray[i];
        for (int i = oldArray.Length; i < newArray.Length; i++)
            newArray[i] = 0;
        return newArray;
    }
    /// <summary>
    /// Without cancellation the end is set 100 agreement periods ahead. When canceled, the first
    /// period end is pushed forward one whole period at a time until it is no earlier than
    /// cancelDate plus cancelTime months.
    /// </summary>
    private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
    {
        if (!canceled)
            return agreementStart.AddMonths(length * 100);

        short i;
        DateTime agreementEnd = agreementStart.AddMonths(length);
        DateTime canceled2Time = cancelDate.AddMonths(cancelTime);
        // Each loop pass tests the current end and, if needed, moves to the next period end, so
        // the end can move up to 999 periods. For example, a 12-month agreement with cancellation
        // after 10 months and 3 months' notice gives 13 months, which is past the 12-month end, so
        // the end becomes 24 months.
        for (i = 0; i < 999; i++)
        {
            if (canceled2Time > agreementEnd)
                agreementEnd = agreementStart.AddMonths(length * (i + 2));
        }
        return agreementEnd;
    }
    private void NoUserAccessMessage()
    {
        string s;
        // Chooses the message by language code. Any code not listed uses the final else text.
        if (selectedLanguage == "en")
            s = "The user has no permission.";
        else if (selectedLanguage == "no")
            s = "Brukeren mangler tillatelse.";
        else if (selectedLanguage == "de")
            s = "Brugeren mangler tilladelse.";
        else if (selectedLanguage == "fi")
            s = "Käyttäjälle puuttuu lupa.";
        else
            s = "Användaren saknar behörighet.";
        // The caption comes from the class field strStandard_Message, not from the language
        // choice.
        MessageBox.Show(s, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    /// <summary>
    /// Builds a short readable name from a web or e-mail address. It drops everything from '@' on,
    /// splits at dots, keeps words longer than 4 characters that hold no ':', '/' or ',', and joins
    /// them with spaces. When that leaves nothing, the address is returned unchanged.
    /// </summary>
    private string GetStringFromInternetAddress(string address)
    {
        string[] words;
        short i;
        string address2;
        address2 = address;
        // Text without a dot is returned unchanged.
        if (!address.Contains("."))
            return address;

        address = address.Replace(".", " ");
        for (i = 0; i < address.Length; i++)
        {
            if (address.Substring(i, 1) == "@")
            {
                address = address.Substring(0, i);
                break;
            }
        }
        if (string.IsNullOrEmpty(address.Trim()))
            return address2;

        words = GetWords(address, " ");
        address = "";
        for (i = 0; i < words.Length; i++)
        {
            if (words[i].Length > 4 && !words[i].Contains(":") && !words[i].Contains("/") && !words[i].Contains(","))
            {
                if (address != "")
                    address = address + " ";
                address = address + words[i];
            }
        }
        if (address == "")
            return address2;
        return address;
    }
    /// <summary>
    /// Appends one entry of three strings (time, internal text, exception text) to ErrorLog.bin in
    /// binDirectory. It tries up to maxSaveAttempts times, waits timeBetweenSaveLoad milliseconds
    /// after each failure, and returns whether a write succeeded.
    /// </summary>
    private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
    {
        int i = 0;
        FileStream fileStream = null;
        while (i < maxSaveAttempts)
        {
            try
            {
                // Create logfile
                fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                BinaryWriter writer = new BinaryWriter(fileStream);
                // The time is stored as text in the current culture's format.
                writer.Write(dateTime.ToString());
                writer.Write(internalError);
                writer.Write(exceptionError);
                fileStream.Close();
                return true;
            }
            catch (Exception)
            {
                try
                {
                    // The file is probably already open. Close it.
                    fileStream.Close();
                }
                catch (Exception)
                {
                    ;
                }
                System.Threading.Thread.Sleep(timeBetweenSaveLoad);
            }
            i++;
        }
        try
        {
            // The file is probably already open. Close it.
            fileStream.Close();
        }
        catch (Exception)
        {
            ;
        }

        return false;
    }
    /// <summary>
    /// Shows the wait cursor on this form. ProcessStop restores the default cursor, so the two are
    /// called as a pair around long work.
    /// </summary>
    public void ProcessStart()
    {
        this.Cursor = Cursors.WaitCursor;
    }
    public void ProcessStop()
    {
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Returns how far the price including VAT differs from VAT plus the price excluding VAT, once
    /// each has been turned into the price strings ConvertToPrice returns. A nonzero result is
    /// pushed 0.00001 further from zero, and zero stays zero.
    /// </summary>
    private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
    {   // Check for Rounding off amounts.
        string s = "", s2;
        double roundOffAmount;
        double priceIncl;

        // Formats 1.2 to find the current culture's decimal separator, so both ',' and '.' in the
        // price strings can be changed to it before parsing.
        s2 = System.Convert.ToString(1.2);
        if (s2.Contains(",") == true)
            s = ",";
        if (s2.Contains(".") == true)
            s = ".";

        dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", s).Replace(".", s));

        dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", s).Replace(".", s));

        priceIncl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", s).Replace(".", s));
        // For example, 100.00 including VAT, 19.99 VAT and 79.98 excluding VAT give 0.03, which is
        // returned as 0.03001.
        roundOffAmount = (priceIncl - dblVat - dblPriceExcl);
        if (roundOffAmount > 0)
            roundOffAmount = roundOffAmount + 0.00001;
        else if (roundOffAmount < 0)
            roundOffAmount = roundOffAmount - 0.00001;
        return roundOffAmount;
    }
    /// <summary>
    /// Checks the ASCII bytes of the text one by one and returns false at the first byte outside
    /// the accepted sets. Letters, digits, '.' and a set of punctuation pass, and '@' passes only
    /// when email is true. Empty text returns true.
    /// </summary>
    private bool CheckValidInternetCharacters(string @string, bool email)
    {   // Check for valid web page/e-mail characters.
        byte[] charString = System.Text.Encoding.ASCII.GetBytes(@string);
        byte charByte;
        int charCounter;
        int icharStringLength = charString.Length;
        // Each byte is tested against the groups in turn. A byte that matches no group ends the
        // check with false.
        for (charCounter = 0; charCounter < icharStringLength; charCounter++)
        {
            charByte = charString[charCounter];
            if (charByte == 46 || (charByte >= 65 && charByte <= 90) || (charByte >= 97 && charByte <= 122) || (charByte >= 48 && charByte <= 57))
                continue;
            if (charByte == 33 || (charByte >= 35 && charByte <= 39) || charByte == 42 || charByte == 43 || charByte == 45 ||
                charByte == 47 || charByte == 61 || charByte == 63)
                continue;
            // ASCII 64 is '@', so a web address containing it is rejected when email is false.
            if (charByte == 64)
            {
                if (email != true)
                    return false;
                continue;
            }
            if ((charByte >= 94 && charByte <= 96) || (charByte >= 123 && charByte <= 126))
                continue;
            if (charByte == 140 || charByte == 142 || charByte == 156 || charByte == 158 || charByte == 159 || charByte >= 192)
                continue;
            return false;
        }
        return true;
    }
    /// <summary>
    /// With one argument the text is checked as an e-mail address, so '@' is allowed.
    /// </summary>
    private bool CheckValidInternetCharacters(string @string)
    {
        return CheckValidInternetCharacters(@string, true);
    }
    /// <summary>
    /// Sets the spin step by the current value's range: below 20 it is 1, below 200 it is 10, below
    /// 2000 it is 100, below 20000 it is 1000, and below 200000 it is 10000. At 200000 and above
    /// the increment is left as it was.
    /// </summary>
    private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
    {
        int i1 = 20;
        int i2 = 1;
        int i3 = 200;
        int i4 = 10;
        int i5 = 2000;
        int i6 = 100;
        int i7 = 20000;
        int i8 = 1000;
        int i9 = 200000;
        int i10 = 10000;
        if (numericUpDown.Value < i1)
        {
            decimal dec1 = (decimal)i2;
            numericUpDown.Increment = dec1;
        }
        else if (numericUpDown.Value < i3)
        {
            decimal dec2 = (decimal)i4;
            numericUpDown.Increment = dec2;
        }
        else if (numericUpDown.Value < i5)
        {
            decimal dec3 = (decimal)i6;
            numericUpDown.Increment = dec3;
        }
        else if (numericUpDown.Value < i7)
        {
            decimal dec4 = (decimal)i8;
            numericUpDown.Increment = dec4;
        }
        else if (numericUpDown.Value < i9)
        {
            decimal dec5 = (decimal)i10;
            numericUpDown.Increment = dec5;
        }
        return;
    }
    /// <summary>
    /// Marks a label as changed by giving its text the colorChangedText colour.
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
    /// Trims the text and strips leading '0' characters: "0070" gives "70", and "000" gives "".
    /// </summary>
    private string RemoveInitialZeros(string s)
    {
        s = s.Trim();
        int i, max = s.Length;
        // The loop is bounded by the original length, and the Length check stops it once every
        // character has been removed.
        for (i = 0; i < max; i++)
        {
            if (s.Length == 0 || s.Substring(0, 1) != "0")
                break;
            s = s.Substring(1, s.Length - 1);
        }
        return s;
    }
}
}
