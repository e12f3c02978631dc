using System;
using System.Web;
using System.Net;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.Sql;
using System.Linq;
using System.Management.Instrumentation;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Web.UI.DataVisualization.Charting;
using System.Management;
using Microsoft.Win32;
using System.DirectoryServices;
using System.IO.Compression;

namespace Ekonomi
{
    public partial class CustomerGroups : Form
    {
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // Sätter formulärets max antal pixlar i x- och y-led
            const bool TRUE = true;
            int maxX = 0;
            int maxY = 700;
            string strMessage;

            // Widths of all screens are summed to get the usable x range, assuming screens sit
            // side by side; y uses only the primary screen's working height.
            foreach (Screen screen in Screen.AllScreens)
            {
                // Sätter maxY till arbetsytans höjd för det primära skärmen
                if (screen.Primary == TRUE)
                {
                    maxY = screen.WorkingArea.Height;
                }
                maxX = maxX + screen.WorkingArea.Width;
            }

            // Om formuläret inte hamnar inom ramen för arbetsytan fråga om återställning
            if (maxX < form.Location.X + 3 || maxY < form.Location.Y + 3)
            {
                // Fråga om formulär skall återställas
                if (selectedLanguage == "en")
                { strMessage = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?"; }
                else if (selectedLanguage == "no")
                { strMessage = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?"; }
                else if (selectedLanguage == "de")
                { strMessage = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?"; }
                else if (selectedLanguage == "fi")
                { strMessage = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?"; }
                else
                { strMessage = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?"; }
                // Answering No leaves the form untouched and skips all later size checks.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Skifta så att övre vänstra hörnet hamnar ca 3 pixlar i från överkanten och vänsterkanten
                    form.Location = new System.Drawing.Point(3, 3);
                }
                else
                { return; }
            }
            // Se till att formulärets storlek ej krockar med skärmens storlek, skifta dock inte
            int xStart;
            // A form running past the right edge is shifted left, but never closer than 3 pixels
            // to the left edge.
            if (form.Width + form.Location.X > maxX)
            {
                xStart = maxX - form.Width;
                if (xStart < 3)
                { xStart = 3; }
                form.Location = new System.Drawing.Point(xStart, form.Location.Y);
            }
            int yStart;
            if (form.Height + form.Location.Y > maxY)
            {
                yStart = maxY - form.Height;
                if (yStart < 3)
                { yStart = 3; }
                form.Location = new System.Drawing.Point(form.Location.X, yStart);
            }
            // Om formuläret hamnar utanför arbetsområdet - flytta fram den
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                xStart = 3;
                form.Location = new System.Drawing.Point(xStart, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                yStart = 3;
                form.Location = new System.Drawing.Point(form.Location.X, yStart);
            }
            // Om formuläret blir för stort i förhållande till skärmen, storleksändra formuläret
            if (form.Width > maxX)
            {
                int width = maxX - 6;
                if (width < form.MinimumSize.Width)
                { width = form.MinimumSize.Width; }
                form.Size = new System.Drawing.Size(width, form.Height);
            }
            if (form.Height > maxY)
            {
                int height = maxY - 6;
                if (height < form.MinimumSize.Height)
                { height = form.MinimumSize.Height; }
                form.Size = new System.Drawing.Size(form.Width, height);
            }
            // Minimum sizes grow only when auto scaling enlarged the form. Forms with equal min
            // and max sizes are fixed size and left alone.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // Om minsta bredd/höjd och högsta bredd/höjd ej är lika
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // Only a fraction of the extra scaling is applied. With autoScaleRatioX 1.4
                    // and ratioX 0.25, ax is 1.1, so a 500-pixel minimum width becomes 550.
                    double ax = (autoScaleRatioX - 1) * ratioX + 1;
                    double ay =
                    (autoScaleRatioY - 1) * ratioY + 1;
                    int width = form.MinimumSize.Width;
                    int height = form.MinimumSize.Height;
                    // Om minsta bredd ej får vara samma som högsta bredd
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * ax);
                        // Justera ev minsta formulärbredden om storleken på skärmen blev mindre
                        if (width > form.MaximumSize.Width)
                        {
                            // Sätt till maxSize om denna var större än noll (den borde vara det!)
                            if (form.MaximumSize.Width > 0)
                            { width = form.MaximumSize.Width; }
                        }
                    }
                    // Om minsta höjd ej får vara samma som högsta höjd
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * ay);
                        // Justera ev minsta formulärhöjden om storleken på skärmen blev mindre
                        if (height > form.MaximumSize.Height)
                        {
                            // Sätt till maxSize om denna var större än noll (den borde vara det!)
                            if (form.MaximumSize.Height > 0)
                            { height = form.MaximumSize.Height; }
                        }
                    }
                    form.MinimumSize = new System.Drawing.Size(width, height);
                }
            }
        }
        /// <summary>
        /// Default share of auto scaling applied to minimum sizes: a quarter in width and half in
        /// height.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a mod 11 check digit; charX is returned when the result would be 10, and "0"
        /// when the weighted sum divides by 11.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Returnerar Mod11 för angivet textvärde
            // charX -> "X" eller "0"

            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            // An input with no digits gives an empty check digit rather than "0".
            if (string.IsNullOrEmpty(number))
            {
                return "";
            }
            else
            {

                // Utöka eventuella multipliers
                if (multipliers.Length > 0)
                {
                    // Doubling repeats the pattern until it is at least as long as the number, so
                    // Substring(i2, 1) below never runs past the end. Example: "12" for a 5-digit
                    // number becomes "12121212..." after doubling.
                    for (int n = 0; multipliers.Length < number.Length; n++)
                    { multipliers = multipliers + multipliers; }
                }

                // Units är 0 innan nästa påbörjas
                int[] units = new int[number.Length];
                for (int n = 0; n < units.Length; n++)
                { units[n] = 0; }

                // Inmatning i "längdled"
                short i;
                for (i = 0; i < number.Length; i++)
                {
                    // Digits are stored right to left so weights start at the last digit, as in
                    // mod 11 schemes.
                    units[i] = Convert.ToInt32(number.Substring(number.Length - i - 1, 1));
                }

                // Kontrollsiffran är från början 0
                short multiplier = 2;
                int number2 = 0;

                // Om ej multipliers ska påföras
                if (multipliers == "")
                {
                    // Without multipliers the weights cycle 2,3,4,5,6,7,2,... from the rightmost
                    // digit.
                    for (i = 0; i < units.Length; i++)
                    {
                        number2 = units[i] * multiplier + number2;
                        multiplier++;
                        if (multiplier <= 7)
                        { multiplier = multiplier; }
                        else
                        { multiplier = 2; }
                    }
                }
                else
                {
                    // Summan av vartdera siffran påförs(1,2,1,2,1..upp till fr V till H)
                    // Om längden överstiger antalen i multiplier används första siffrorna igen
                    short i2;
                    for (i2 = 0; i2 < units.Length; i2++)
                    {
                        // With multipliers, the first multiplier digit applies to the rightmost
                        // number digit.
                        number2 = Convert.ToInt32(multipliers.Substring(i2, 1)) *
                        units[i2] + number2;
                    }
                }

                // Sedan klamras kontrollsiffran fram
                double x = Convert.ToDouble(number2) / 11;
                // Fractional part of sum/11, so y*11 is the remainder; number2 / 11 is integer
                // division. Example: sum 25 gives x 2.2727, y 0.2727, remainder 3.
                double y = x - Convert.ToDouble(number2 / 11);

                // A zero remainder is tested with a tolerance because y comes from floating point
                // division.
                if (y < 0.001 && y > -0.001)
                {
                    // Om kontrollsumman är 00 skall kontrollsiffran vara noll
                    return "0";
                }
                else
                {
                    // Check digit is 11 minus the remainder; with remainder 3 this gives 8.
                    // Convert.ToInt16 rounds the small float error away, so a remainder of 1
                    // yields 10.
                    y = 11 - y * 11;
                    if (Convert.ToInt16(y) == 10)
                    {
                        // Om kontrollsiffran blir 10 används "X"
                        return charX;
                    }
                    else
                    { return Convert.ToInt16(y).ToString(); }
                }
            }
        }
        private string GetMod11(string number, string multipliers)
        {
            // Uses "X" for a check digit of 10.
            return GetMod11(number, multipliers, "X");
        }
        private string GetMod11(string number)
        {
            // Uses the default 2..7 weight cycle and "X" for 10.
            return GetMod11(number, "", "X");
        }


        private string GetIntFromString(string @string, bool allowNegative)
        {
            // max 0 means no clamping; a minus sign is kept when allowNegative is set.
            return GetIntFromString(@string, allowNegative, 0);
        }
        private string GetIntFromString(string @string)
        {
            return GetIntFromString(@string, false, 0);
        }
        /// <summary>
        /// Keeps digits (and a leading minus if allowNegative is set or min is negative) and
        /// clamps to [min, max] when either bound is set.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            // Tar bort allt utom positiva int
            // Om negativa tillåts blir detta första (och enda) tecken (min används ej)
            const bool TRUE = true;
            string ch, newString;
            short i;
            long value;
            bool allowMinus;

            if (min < 0 || allowNegative)
            { allowMinus = TRUE; }
            else
            { allowMinus = false; }

            @string = @string.Trim();
            newString = "";
            for (i = 0; i < @string.Length; i++)
            {
                ch = @string.Substring(i, 1);
                // Only digits pass, plus a leading minus when allowNegative is set or min is
                // negative.
                if (ch == "0" || ch == "1" || ch == "2" || ch == "3" || ch == "4" || ch == "5" ||
                ch == "6" || ch == "7" || ch == "8" || ch == "9" ||
                (ch == "-" && allowMinus == TRUE && i == 0))
                { newString = newString + ch; }
            }

            // Begränsa värde
            if (max > 0 || min < 0)
            {
                value = 0;
                // A string that cannot be parsed (empty, a lone "-", or too large) leaves value at
                // 0 before clamping.
                try
                { value = Convert.ToInt64(newString); }

                catch (Exception) { }

                if (value > max)
                { value = max; }
                else if (value < min)
                { value = min; }

                newString = value.ToString();
            }

            return newString;
        }
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            const bool TRUE = true;

            // A negative range is symmetric: max 500 allows -500..500.
            if (allowNegative == TRUE)
            { return GetIntFromString(@string, allowNegative, max, -max); }
            else
            { return GetIntFromString(@string, allowNegative, max, 0); }
        }
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            // max 0 means the text is filtered but not parsed or range-limited.
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false);
        }
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            const bool TRUE = true;
            @string = @string.Trim();
            string ch;
            string newString = "";
            double value;
            short i;
            double value2;
            string separator;
            bool separatorFound = false;

            for (i = 0; i < @string.Length; i++)
            {
                ch = @string.Substring(i, 1);
                // Only the first ',' or '.' is kept; later separators are dropped, so "1.234,5"
                // becomes "1.2345".
                if (ch == "0" || ch == "1" || ch == "2" || ch == "3" || ch == "4" || ch == "5" ||
                ch == "6" || ch == "7" || ch == "8" || ch == "9" ||
                (ch == "-" && allowNegative == TRUE && i == 0) ||
                ((ch == "," || ch == ".") && separatorFound == false))
                {
                    newString = newString + ch;
                    // Om tecknet är en decimalseparator, avmarkera detta så att ev ytterligare tas bort
                    if (ch == "," || ch == ".")
                    { separatorFound = true; }
                }
            }
            // Begränsa värde
            if (max != 0)
            {
                // Sätt eventuella superfluösa kommatecken till punkt (används datorberoende)
                double sample = 12.34;
                separator = sample.ToString();
                if (separator.Contains(","))
                {
                    newString = newString.Replace(".", ",");
                }
                else if (separator.Contains("."))
                {
                    newString = newString.Replace(",", ".");
                }

                // Unparseable text such as "" or "-" becomes 0.
                value = 0;
                try
                { value = Convert.ToDouble(newString); }

                catch (Exception) { }

                if (value > max)
                { value = max; }

                // With allowNegative the range is -max..max; otherwise negatives are raised to 0.
                if (allowNegative == TRUE)
                {
                    value2 = -max;
                    if (value < value2)
                    { value = value2; }
                }
                else
                {
                    if (value < 0)
                    { value = 0; }
                }

                newString = value.ToString();
            }

            return newString;
        }

        /// <summary>
        /// Returns true for a positive digit string; any character Convert.ToInt64 rejects makes it
        /// false.
        /// </summary>
        private bool CheckIntString(string @string)
        {
            // Kontrollerar ifall strängen endast innehåller ett heltal av längden [strängbas]

            const bool TRUE = true;
            const bool FALSE = false;
            byte intResult = 0;
            short n, count;

            // Strings under 12 characters fit in Int64, so they are parsed whole and must be
            // greater than zero.
            if (@string.Length < 12)
            {
                // Om värdet har längden av en int
                try
                {
                    if (Convert.ToInt64(@string) > 0)
                    { intResult = 1; }
                    else
                    { intResult = 0; }
                }
                catch (Exception)
                { return false; }
            }
            else
            {
                // Om värdet överstiger längden för en int
                count = (short)(@string.Length / 10 + 1);
                // Zero padding makes every 10-character slice below exist, including the last
                // partial one.
                @string = @string + "000000000000000000000";
                for (n = 0; n < count; n++)
                {
                    try
                    { Convert.ToInt64(@string.Substring(n * 10, 10)); }
                    catch (Exception)
                    { return FALSE; }
                }
                return TRUE;
            }

            if (intResult == 1)
            { return TRUE; }
            else
            { return FALSE; }
        }

        private void RemoveSelectedItems(ListView listView)
        {
            const bool TRUE = true;

            // Ta bort markerade, från sista och bakåt
            int n;
            int selectedIndex = listView.Items.Count - 1;
            // Removes from the end backwards so earlier indices stay valid after each RemoveAt;
            // selectedIndex ends as the lowest removed index.
            for (n = listView.Items.Count - 1; n > -1; n--)
            {
                if (listView.Items[n].Selected == TRUE)
                {
                    if (n >= selectedIndex)
                    { selectedIndex = selectedIndex; }
                    else
                    { selectedIndex = n; }
                    listView.Items.RemoveAt(n);
                }
            }

            // Om listan ej är tom, markera ny aktiv rad 
            if (listView.Items.Count >= 1)
            {
                // The row that moved into the lowest removed position is selected; if removal
                // reached the end, the new last row is selected.
                if (listView.Items.Count - 1 < selectedIndex)
                {
                    listView.Items[listView.Items.Count - 1].Selected = TRUE;
                }
                else
                {
                    listView.Items[selectedIndex].Selected = TRUE;
                }
                listView.Select();
            }
        }

        private string GetInformationOsVersion()
        {
            // Get computer's OS (Operating System) and version
            System.OperatingSystem os = Environment.OSVersion;
            string[] strings;
            string osString = "";
            short versionBuild, versionMajor, versionMinor;
            int versionRevision;

            switch (os.Platform)
            {
                case System.PlatformID.Win32NT: { osString = "Win32NT"; break; }
                case System.PlatformID.Win32S: { osString = "Win32S"; break; }
                case System.PlatformID.Win32Windows: { osString = "Win32Windows"; break; }
                // Any platform not listed, including Unix, is reported as "WinCE".
                default: { osString = "WinCE"; break; }
            }
            System.Version osVersion = os.Version;

            if (osVersion != null)
            {
                versionBuild = (short)osVersion.Build;
                versionMajor = (short)osVersion.Major;
                versionMinor = (short)osVersion.Minor;
                // Revision comes from the OS version and is kept as int.
                versionRevision = osVersion.Revision;

                strings = new string[9];
                strings[0] = osString;
                strings[1] = " ";
                strings[2] = versionMajor.ToString();
                strings[3] = ".";
                strings[4] = versionMinor.ToString();
                strings[5] = ".";
                strings[6] = versionRevision.ToString();
                strings[7] = ".";
                strings[8] = versionBuild.ToString();
                osString = String.Concat(strings);

                // Add name of version if possible to recognized all versions
                if (versionMajor == 4)
                {
                    // OS is an older version
                    if (versionMinor == 1)
                    { osString = osString + " (WinNT)"; }
                    else if (versionMinor == 10)
                    { osString = osString + " (Windows 98)"; }
                    else if (versionMinor == 90)
                    { osString = osString + " (Windows Me)"; }
                }
                else if (versionMajor == 5)
                {
                    // OS is older than 6
                    if (versionMinor == 0)
                    { osString = osString + " (Windows 2000)"; }
                    else if (versionMinor == 1)
                    {
                        // Build 2600 can also belong to Windows 2002, but probably not less
                        // used platform
                        if (versionBuild == 2600)
                        { osString = osString + " (Windows XP)"; }
                    }
                    else if (versionMinor == 2)
                    {
                        if (versionBuild == 3790)
                        { osString = osString + " (Windows XP 64-bit)"; }
                    }
                }
                else if (versionMajor == 6)
                {
                    // OS is at least version 6
                    if (versionMinor == 0)
                    {
                        // Vista or Windows Server 2008
                        if (versionBuild == 6000)
                        { osString = osString + " (Vista / Win2008Server)"; }
                    }
                    else if (versionMinor == 1)
                    {
                        // Windows 7 or Windows Server 2008 R2
                        if (versionBuild >= 7600)
                        { osString = osString + " (Windows 7 / Win2008Server R2)"; }
                    }
                    else if (versionMinor == 2)
                    {
                        // Windows 8 or Windows Server 2012
                        osString = osString + " (Windows 8 / Win2012Server)";
                    }
                    else if (versionMinor == 3)
                    {
                        // Windows 8.1 or Windows Server 2012 R2
                        osString = osString + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (versionMajor == 10)
                {
                    // Windows 10
                    osString = osString + " (Windows 10)";
                }
            }
            return osString;
        }
        private string GetInformationIpAddress()
        {
            // Returns the local computers IP-address or a blank string.
            // It is also possible to get other IP-addresses, use loop in IPHostEntry,
            // but caution must be taken (if this is used for securtiy reasons, which
            // we don't)

            // Get local computer's name
            string hostName;
            DateTime dateTime;
            try
            { hostName = System.Net.Dns.GetHostName(); }
            catch (Exception ex)
            {
                dateTime = System.DateTime.Now;
                SaveErrorLogEntry(dateTime, "Exception on System::Net::Dns::GetHostName()", ex.Message);
                return "";
            }

            // Get IP addresses for local computer
            IPHostEntry ip = System.Net.Dns.GetHostEntry(hostName);

            // Test all available addresses to find one that looks like an address
            short i;
            for (i = 0; i < ip.AddressList.Length; i++)
            {
                string address = ip.AddressList[i].ToString();

                // Don't return local loop-back address
                if (address == "127.0.0.1")
                { return ""; }

                // Test address to check that it looks valid
                string addresstest = address.Replace(".", " ");
                if (CountWords(addresstest) == 4)
                {
                    string[] temp = new string[4];
                    temp = GetWords(addresstest);
                    // Keeps an address with four dot-separated parts of up to three digits each,
                    // which filters out IPv6 entries. Non-numeric parts throw and are skipped.
                    if (temp[0].Length < 4 && temp[1].Length < 4 && temp[2].Length < 4 && temp[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(temp[0]) < 1000 && Convert.ToInt16(temp[1]) < 1000 &&
                            Convert.ToInt16(temp[2]) < 1000 && Convert.ToInt16(temp[3]) < 1000)
                            {
                                return address;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            return "";
        }

        /// <summary> 
        ///  Skyddar texten som ska sparas i databasen. Ersätter tecknet ' med ´ samt byter ut {}<br/>
        ///  som, ifall det saknas, faller ut. Används precis innan databasanrop samt kontroll av text <br/>
        ///  längd samt används på inläsning av dess från text för Data och Produkter, Super- och <br/>
        ///  Undergrupp samt Kollegiemall och Avtalstexter. Parametern maxLength är längden på <br/>
        ///  databasvariabeln som denna text ska sparas i.
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            if (text == null)
            {
                return "";
            }

            // Replaces apostrophes with an acute accent so text cannot end a quoted SQL string
            // literal; braces become parentheses.
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            // Cuts the text to the length of the database column it is stored in.
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }
        private string ProperSqlString(string text)
        {
            // This large limit leaves the length effectively unlimited.
            return ProperSqlString(text, 999999999);
        }

        private double CalculateAgreementPrice(double price, double amount, double discount,
        double billIntervall, double billIntervallDays)
        {
            double amountPrice;

            // Sätt discount som multiplikator
            discount = (100 - discount) / 100;

            // With no interval in days, billIntervall counts months of a 12-month year. Otherwise
            // days are a share of 366. Example: price 1200, amount 1, 3 months, no discount gives
            // 300.
            if (billIntervallDays < 1)
            {
                amountPrice = amount * billIntervall * price * discount / 12;
            }
            else
            {
                amountPrice = amount * billIntervallDays * price * discount / 366;
            }

            // Avrunda pris
            return (Convert.ToDouble(Convert.ToInt64(amountPrice * 100)) / 100);
        }
        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: 100 at 25% VAT gives 125.
            return (vat + 100) * price / 100;
        }
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Reverses CalculatePriceInclVat: 125 at 25% gives 100.
            return 100 / (vat + 100) * priceIncl;
        }
        private double CalculateVat(double price, double vat)
        {
            // VAT amount rounded to 2 decimals: 99.99 at 25% gives 25.00.
            return Convert.ToDouble(Convert.ToInt64(price * vat / 100 * 100)) / 100;
        }
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 3 x 10.00 with 10% discount gives 27.00.
            return Convert.ToDouble(Convert.ToInt64(price * amount *
            ((100 - discount) / 100) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array that holds the old items followed by 'increase' new empty strings. A
        /// negative increase makes the copy loop run past the new array's end.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            // Öka antalet element i Array
            const string NULL = "";
            int nNew;
            int tot = oldArray.Length;
            string[] newArray = new string[tot + increase];

            // Tilldela det nya arrayobjektet innehållet i tidigare array
            for (nNew = 0; nNew < tot; nNew++)
            {
                newArray[nNew] = oldArray[nNew];
            }

            // Tilldela nya antalet element ett värde
            for (nNew = oldArray.Length; nNew < newArray.Length; nNew++)
            {
                newArray[nNew] = NULL;
            }

            return newArray;
        }
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            // Öka antalet element i Array
            const int NULL = 0;
            int nNew;
            int tot = oldArray.Length;
            int[] newArray = new int[tot + increase];

            // Tilldela det nya arrayobjektet innehållet i tidigare array
            for (nNew = 0; nNew < tot; nNew++)
            {
                newArray[nNew] = oldArray[nNew];
            }

            // Tilldela nya antalet element ett värde
            for (nNew = oldArray.Length; nNew < newArray.Length; nNew++)
            {
                newArray[nNew] = NULL;
            }

            return newArray;
        }
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            // Öka antalet element i Array
            const short NULL = 0;
            int nNew;
            int tot = oldArray.Length;
            short[] newArray = new short[tot + increase];

            // Tilldela det nya arrayobjektet innehållet i tidigare array
            for (nNew = 0; nNew < tot; nNew++)
            {
                newArray[nNew] = oldArray[nNew];
            }

            // Tilldela nya antalet element ett värde
            for (nNew = oldArray.Length; nNew < newArray.Length; nNew++)
            {
                newArray[nNew] = NULL;
            }

            return newArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            // Öka antalet element i Array
            const long NULL = 0;
            int nNew;
            int tot = oldArray.Length;
            long[] newArray = new long[tot + increase];

            // Tilldela det nya arrayobjektet innehållet i tidigare array
            for (nNew = 0; nNew < tot; nNew++)
            {
                newArray[nNew] = oldArray[nNew];
            }

            // Tilldela nya antalet element ett värde
            for (nNew = oldArray.Length; nNew < newArray.Length; nNew++)
            {
                newArray[nNew] = NULL;
            }

            return newArray;
        }
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            // Öka antalet element i Array
            const bool NULL = false;
            int nNew;
            int tot = oldArray.Length;
            bool[] newArray = new bool[tot + increase];

            // Tilldela det nya arrayobjektet innehållet i tidigare array
            for (nNew = 0; nNew < tot; nNew++)
            {
                newArray[nNew] = oldArray[nNew];
            }

            // Tilldela nya antalet element ett värde
            for (nNew = oldArray.Length; nNew < newArray.Length; nNew++)
            {
                newArray[nNew] = NULL;
            }

            return newArray;
        }
        /// <summary>
        /// New DateTime slots get the current time, not DateTime.MinValue.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            // Öka antalet element i Array
            int nNew;
            int tot = oldArray.Length;
            DateTime[] newArray = new DateTime[tot + increase];

            // Tilldela det nya arrayobjektet innehållet i tidigare array
            for (nNew = 0; nNew < tot; nNew++)
            {
                newArray[nNew] = oldArray[nNew];
            }

            // Tilldela nya antalet element ett värde
            for (nNew = oldArray.Length; nNew < newArray.Length; nNew++)
            {
                DateTime value = DateTime.Now;
                newArray[nNew] = value;
            }

            return newArray;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            // Öka antalet element i Array
            const Double NULL = 0;
            int nNew;
            int tot = oldArray.Length;
            double[] newArray = new double[tot + increase];

            // Tilldela det nya arrayobjektet innehållet i tidigare array
            for (nNew = 0; nNew < tot; nNew++)
            {
                newArray[nNew] = oldArray[nNew];
            }

            // Tilldela nya antalet element ett värde
            for (nNew = oldArray.Length; nNew < newArray.Length; nNew++)
            {
                newArray[nNew] = NULL;
            }

            return newArray;
        }

        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length,
        bool canceled, DateTime cancelDate, int cancelTime)
        {
            // An agreement that is not canceled gets an end date length*100 months away. For a
            // length of 12 that is 100 years.
            if (canceled == false)
            { return agreementStart.AddMonths(length * 100); }
            else
            {
                // Hämta slutdatum
                DateTime dateTimeEnd = agreementStart.AddMonths(length);
                // Ökas med längden så länge som avtalet ej har avslutats
                DateTime dateTimeCancel = cancelDate.AddMonths(cancelTime);
                short count;
                // Extends the end date in whole agreement periods until it reaches cancelDate plus
                // the notice time. A length of 0 never moves the date.
                for (count = 0; count < 999; count++)
                {
                    if (dateTimeCancel > dateTimeEnd)
                    {
                        dateTimeEnd = agreementStart.AddMonths(length * (count + 2));
                    }
                }
                return dateTimeEnd;
            }
        }

        private void NoUserAccessMessage()
        {
            string strMessage;
            if (selectedLanguage == "en")
            { strMessage = "The user has no permission."; }
            else if (selectedLanguage == "no")
            { strMessage = "Brukeren mangler tillatelse."; }
            else if (selectedLanguage == "de")
            { strMessage = "Brugeren mangler tilladelse."; }
            else if (selectedLanguage == "fi")
            { strMessage = "Käyttäjälle puuttuu lupa."; }
            else
            { strMessage = "Användaren saknar behörighet."; }

            MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK,
            MessageBoxIcon.Asterisk);
        }


        private string GetStringFromInternetAddress(string address)
        {
            // Return a string with slashes removed
            string[] strings;
            string newString;
            short i;
            string address2 = address;

            // If no period no need to search further
            if (!address.Contains("."))
            { return address; }

            // Dots become spaces so the host can be split into words.
            address = address.Replace(".", " ");

            // Ta bort eventuella information efter @-tecknet
            for (i = 0; i < address.Length; i++)
            {
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            if (string.IsNullOrEmpty(address.Trim()))
            {
                // E-mail address has no website address name
                return address2;
            }

            // Remove filenames at end etc
            strings = GetWords(address, " ");

            // Rebuild using only important parts
            newString = "";
            for (i = 0; i < strings.Length; i++)
            {
                if (strings[i].Length > 4 && strings[i].Contains(":") == false
                && strings[i].Contains("/") == false && strings[i].Contains(",") == false)
                {
                    if (newString != "")
                    { newString = newString + " "; }
                    newString = newString + strings[i];
                }
            }
            // Falls back to the original text when no word qualifies.
            if (newString == "")
            { return address2; }
            else
            { return newString; }
        }
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fileStream = null;
            const bool FALSE = false;

            // Save to error log file
            BinaryWriter binWriter;
            short saveAttemps = 0;
            // Retries up to maxSaveAttempts, sleeping timeBetweenSaveLoad between tries. Returns
            // false when every attempt fails.
            while (saveAttemps < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin",
                    FileMode.Append);
                    binWriter = new BinaryWriter(fileStream);
                    // Entries are length-prefixed strings from BinaryWriter, so the log must be
                    // read back with BinaryReader.ReadString in this order.
                    binWriter.Write(dateTime.ToString());
                    binWriter.Write(internalError);
                    binWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // Close file, ignore errors if file was not open
                    try { fileStream.Close(); }
                    catch (Exception) { }

                    // Something prevents file from being written. Let application wait
                    // a while and thereafter try again.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                saveAttemps++;
            }
            // Close file, ignore errors if file was not opened
            try { fileStream.Close(); }
            catch (Exception) { }
            return FALSE;
        }
        public void ProcessStart()
        {
            // Sätt cursor till writing
            this.Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop()
        {
            // Återställ arrow cursor
            this.Cursor = Cursors.Default;
        }
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl,
        double dblVat)
        {
            // Returns a value containding the difference between the excluding vat price + vat
            // and the including vat price, to handle rounding of prices. Currency points sets
            // precision.
            const bool TRUE = true;

            // Set decimal point
            string strDecimalPoint = "";
            // Formats a sample number to learn the culture's decimal separator, so ConvertToPrice
            // output can be parsed again.
            double dbl = System.Convert.ToDouble(1.2);
            string str = System.Convert.ToString(dbl);
            if (str.Contains(",") == TRUE)
            { strDecimalPoint = ","; }
            if (str.Contains(".") == TRUE)
            { strDecimalPoint = "."; }

            double dblRoundOff;
            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(),
            false, false).Replace(",", strDecimalPoint).Replace(".", strDecimalPoint));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency,
            dblPriceExcl.ToString(), false, false).Replace(",", strDecimalPoint).Replace(".",
            strDecimalPoint));
            // Round-off is the rounded price incl. VAT minus the rounded VAT and the rounded price
            // excl. VAT.
            dblRoundOff = System.Convert.ToDouble(ConvertToPrice(currency,
            dblPriceIncl.ToString(), true, false).Replace(",", strDecimalPoint).Replace(".",
            strDecimalPoint)) - dblVat - dblPriceExcl;

            // A small nudge away from zero keeps later rounding of the difference from falling
            // back toward zero.
            if (dblRoundOff > 0)
            { dblRoundOff = dblRoundOff + 0.00001; }
            else if (dblRoundOff < 0)
            { dblRoundOff = dblRoundOff - 0.00001; }

            return dblRoundOff;
        }
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            const bool TRUE = true;
            const bool FALSE = false;

            byte number;
            int i, chars;
            // Non-ASCII characters become '?' through Encoding.ASCII, and '?' is accepted below.
            byte[] bString = System.Text.Encoding.ASCII.GetBytes(@string);
            for (i = 0, chars = bString.Length; i < chars; i++)
            {
                number = bString[i];
                // Returns false at the first byte that matches none of the listed allowed ranges
                // or values. '@' is accepted only when email is true.
                if (number != 46 && (number <= 64 || number >= 91) &&
                (number <= 96 || number >= 123) && (number <= 47 || number >= 58) &&
                number != 33 && (number <= 34 || number >= 40) &&
                number != 42 && number != 43 && number != 45 && number != 47 &&
                number != 61 && number != 63 &&
                ((number != 64) || email != TRUE) &&
                ((number <= 93) || (number >= 97)) &&
                ((number <= 122) || (number >= 127)) &&
                number != 140 && number != 142 &&
                number != 156 && number != 158 && number != 159 &&
                (number < 192))
                {
                    // Invalid character found
                    return FALSE;
                }
            }

            return TRUE;
        }
        private bool CheckValidInternetCharacters(string @string)
        {
            const bool TRUE = true;
            return CheckValidInternetCharacters(@string, TRUE);
        }
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            int int01 = 20;
            int int02 = 1;
            int int03 = 200;
            int int04 = 10;
            int int05 = 2000;
            int int06 = 100;
            int int07 = 20000;
            int int08 = 1000;
            int int09 = 200000;
            int int10 = 10000;

            // Step grows tenfold per range. Values from 200000 up keep their current increment.
            if (numericUpDown.Value < int01)
            { numericUpDown.Increment = (decimal)int02; }
            else
            {
                if (numericUpDown.Value < int03)
                { numericUpDown.Increment = (decimal)int04; }
                else
                {
                    if (numericUpDown.Value < int05)
                    { numericUpDown.Increment = (decimal)int06; }
                    else
                    {
                        if (numericUpDown.Value < int07)
                        { numericUpDown.Increment = (decimal)int08; }
                        else
                        {
                            if (numericUpDown.Value < int09)
                            { numericUpDown.Increment = (decimal)int10; }
                        }
                    }
                }
            }
        }

        private void ValidateLabelChange(Label label)
        {
            label.ForeColor = colorChangedText;
        }
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int count;
            int len = @string.Length;
            // Strips leading zeros, so "000" becomes "".
            for (count = 0; count < len; count++)
            {
                if (@string.Length > 0 && @string.Substring(0, 1) == "0")
                { @string = @string.Substring(1, @string.Length - 1); }
                else
                { break; }
            }
            return @string;
        }
    }
}
