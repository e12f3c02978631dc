using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Data.OleDb;

namespace Ekonomi
{
    public partial class CustomerGroupMassAdd : Form
    {
        /// <summary>
        /// Keeps the form on the desktop and may enlarge its MinimumSize on scaled displays. The
        /// width used is the sum of all screens' working-area widths, assuming they sit side by
        /// side, while the height comes from the primary screen only.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // denna kod anropas från formulärets Shown event för att se till att programmet inte startas utanför skärmen.

            // först ska skärminformation hämtas för att ta reda på skärmens storlek och placering.

            bool primaryScreen = true;

            int desktopWidth = 0; // används vid flerbildsskärm för hela skrivbordets bredd
            int desktopHigh = 700; // värdet ska åsidosättas med aktuell information

            foreach(Screen s in Screen.AllScreens)
            {
                if (s.Primary == primaryScreen)
                {
                    desktopHigh = s.WorkingArea.Height;
                }
                desktopWidth = s.WorkingArea.Width + desktopWidth;
            }

            // The 3-pixel margin treats a window whose top-left corner lies within 3 pixels of the
            // far edge as off screen. If the user answers No, the method returns before any size,
            // position or minimum-size adjustment.
            if (form.Location.X > (desktopWidth - 3) || form.Location.Y > (desktopHigh - 3)) {
                // programmets position ligger utanför skärmens område
                string strMessage;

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
                form.Location = new Point(3, 3);
            }

            // After the overflow checks, the position is kept at 3 pixels or more from the left
            // and top, even when the form is larger than the desktop.
            if (form.Location.X + form.Width > desktopWidth)
            {
                // kolla att programmet inte är för bredd  
                int wantedXposition = desktopWidth - form.Width;
                if (wantedXposition < 3) { wantedXposition = 3; }
                form.Location = new Point(wantedXposition, form.Location.Y);
            }

            if (form.Location.Y + form.Height > desktopHigh)
            {
                // kolla att programmet inte är för högt  
                int wantedYposition = desktopHigh - form.Height;
                if (wantedYposition < 3) { wantedYposition = 3; }
                form.Location = new Point(form.Location.X, wantedYposition);
            }

            if (form.Location.X < SystemInformation.VirtualScreen.Left)
            {
                form.Location = new Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
            {
                form.Location = new Point(form.Location.X, 3);
            }

            if (form.Width > desktopWidth)
            {
                // kontrollera om skrivbordet är för litet för att programfönstret skall rymmas
                int newProgramWidth = desktopWidth - 6;
                if (newProgramWidth < form.MinimumSize.Width)
                {
                    newProgramWidth = form.MinimumSize.Width;
                }
                form.Size = new Size(newProgramWidth, form.Height);
            }
            if (form.Height > desktopHigh)
            {
                // kontrollera om skrivbordet är för lågt för att programfönstret skall rymmas
                int newProgramHeight = desktopHigh - 6;
                if (newProgramHeight < form.MinimumSize.Height)
                {
                    newProgramHeight = form.MinimumSize.Height;
                }
                form.Size = new Size(form.Width, newProgramHeight);
            }

            // öka minimistorlek om upplösningen ökar
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // om det finns en angiven minimistorlek ska den förstoras om denna bildskärmsupplösning har autoförstoring

                // om minimum och maximum är = skippas denna del 
                if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    // kordinater för Minimum på form
                    double adjustWidth;
                    double adjustHigh;
                    // skala enligt den realtiva angivelsen i anropet
                    adjustWidth = ((autoScaleRatioX - 1) * ratioX) + 1;
                    adjustHigh = ((autoScaleRatioY - 1) * ratioY) + 1;
                    // startvärde ska vara om förstoring inte blir tillämpligt
                    int minimumWidth = form.MinimumSize.Width;
                    int minimumHigh = form.MinimumSize.Height;

                    // om minimum och maximum skiljer sig ska den förstoringsandel
                    // som bildskärmens upplösning har beräknas
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        minimumWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * adjustWidth);
                        if (minimumWidth > form.MaximumSize.Width)
                        {
                            // anpassa avvikelse från angiven maximumstorlek
                            if (form.MaximumSize.Width > 0)
                            {
                                minimumWidth = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        minimumHigh = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * adjustHigh);
                        if (minimumHigh > form.MaximumSize.Height)
                        {
                            // anpassa avvikelse från angiven maximumstorlek
                            if (form.MaximumSize.Height > 0)
                            {
                                minimumHigh = form.MaximumSize.Height;
                            }
                        }
                    }

                    // tilldela programmets minsta storlek till det förstorade värdet
                    form.MinimumSize = new Size(minimumWidth, minimumHigh);
                }
            }

        }
        /// <summary>
        /// The defaults apply a quarter of the extra horizontal scaling and half of the extra
        /// vertical scaling.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }


        /// <summary>
        /// Computes a modulo-11 check digit for the digits of number. Every non-digit is stripped
        /// from number and multipliers first, so "556-123" and "556123" give the same result. An
        /// empty or digit-free number returns "".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX)
        {
            // denna function beräknar modulo 11 av godtyckligt nummer
            // de frivilliga parametrarna uttrycker talets multiplikatorer uttryckt i en String med enbart siffror, typ "276983" eller "12"
            // den valfria parametern uttrycker hur Modulo 11 = 10 ska representeras och är förvald till X om ej angiven, antingen med
            // enbart ett tecken eller som en tom String (inget alls).

            string[] temp;
            double dblTemp;
            int intMultiply;
            short n;
            short sM;
            int w;

            // anpassa mutiplikatorsträngen

            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number)){
                return "";
            }

            // A custom weight string is doubled until it is at least as long as the number. For
            // example, "21" with a 5-digit number is doubled twice to "21212121".
            if (multipliers.Length > 0)
            {
                // anpassa angiven multiplikationsinformation så att den harmoniseras med längden på talet som skall beräknas
                for (w = 0; multipliers.Length < number.Length; w++)
                {
                    multipliers = multipliers + multipliers;
                }

            }

            // nollställ siffervektorn

            temp = new string[number.Length];
            for (n = 0; n < temp.Length; n++)
            {
                temp[n] = "0";
            }

            // hämta siffrorna bakifrån

            for (n = 0; n < number.Length; n++)
            {
                // temp holds the digits right to left. The first weight therefore applies to the
                // rightmost digit.
                temp[n] = number.Substring((number.Length - n) - 1, 1);
            }

            // aktuellt startvärde för den automatiska multiplikatorn
            sM = 2;
            // tilldela resultatvärdet startvärdet 0
            intMultiply = 0;

            // upprepa beräkning för varje siffras vikt
            if (multipliers == "")
            {
                // Default weights cycle 2,3,4,5,6,7,2,... from the right. For example, "123" reads
                // 3,2,1, which gives 3*2 + 2*3 + 1*4 = 16.
                for (n = 0; n < temp.Length; n++)
                {
                    intMultiply = (Int32.Parse(temp[n]) * sM) + intMultiply;
                    sM = (short)(sM + 1);
                    if (sM > 7)
                    {
                        sM = 2;
                    }
                }
            }
            else
            {
                for (n = 0; n < temp.Length; n++)
                {
                    intMultiply = (Int32.Parse(multipliers.Substring(n, 1)) * (Int32.Parse((string)temp[n]))) + intMultiply;
                }
            }
            // This is the fractional part of the sum / 11, that is, the remainder divided by 11.
            // For 16 it is 5/11. The 0.001 tolerance absorbs floating error when the remainder is
            // zero.
            dblTemp = (Convert.ToDouble(intMultiply) / 11) - (Convert.ToDouble(intMultiply / 11));
            if (dblTemp < 0.001 && dblTemp > -0.001)
            {
                return ("0");
            }
            else
            {
                // The check digit is 11 - remainder. For 16 that is 11 - 5 = 6. A remainder of 1
                // gives 10, which is returned as charX, so the caller decides whether that is "X",
                // another character or "".
                dblTemp = 11 - (dblTemp * 11);
                if (Convert.ToInt16(dblTemp) == 10)
                {
                    return charX;
                }
                else
                {
                    return Convert.ToInt16(dblTemp).ToString();
                }
            }
        }
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        private string GetMod11(string number)
        {
            // anrop med förinställda multiplikatorer och utan angivelse av hur Modulo 11 = 10 ska hanteras
            return GetMod11(number, "", "X");
        }

        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            // denna funktion returnerar endast heltalsdelar ur stringen.
            return GetIntFromString(@string, allowNegative, (Int32)0);
        }
        private string GetIntFromString(string @string)
        {
            // förvalt värde är negativt tal ej tillåtet och inget tak eller golv.
            return GetIntFromString(@string, false, (Int32)0);
        }
        /// <summary>
        /// Keeps only the digits, plus a leading '-', and optionally clamps the result to [min,
        /// max]. The result is a string so that callers can put it straight back into a text box.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
        {
            // funktionen plockar ut heltalets siffror ur stringen
            string intString;
            string result;
            bool unsignedInteger = true;
            bool haveMin;

            // först avgörs om ett negativt minimum är angivet
            if (min < 0 || allowNegative)
            {
                haveMin = true;
            }
            else
            {
                haveMin = false;
            }

            // börja med att trimma ev mellanslag, tabbar, linebreaks etc
            @string = @string.Trim();

            result = "";
            int n;
            for (n = 0; n <= @string.Length - 1; n++)
            {
                intString = @string.Substring(n, 1);
                switch (intString)
                {
                    case "0":
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                        result = result + intString;
                        break;

                    case "-":
                        // unsignedInteger is always true, so a '-' is kept only when it is the
                        // very first character after trimming and allowNegative is set
                        // or min is negative.
                        if (haveMin == unsignedInteger && n == 0)
                        {
                            // om - är första tecknet och negativa tal är tillåtna ska minustecknet läggas till
                            result = result + intString;
                        }
                        break;
                }
            }

            // vidare med begränsning till max och min
            if (max > 0 || min < 0)
            {
                long colMaxMin = 0;
                try
                {
                    // Anything that does not parse, such as "", a lone "-" or a value beyond
                    // Int64, stays 0 and is then clamped. For example, "" with max 50 and min 0
                    // becomes "0".
                    colMaxMin = System.Convert.ToInt64(result);
                }
                catch (Exception)
                {
                }
                if (colMaxMin > max)
                {
                    colMaxMin = max;
                }
                else if (colMaxMin < min)
                {
                    colMaxMin = min;
                }
                result = colMaxMin.ToString();
            }

            return result;
        }
        /// <summary>
        /// With allowNegative the range is symmetric. For example, max 100 gives [-100, 100].
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
        {
            // funktionen förenklar anropet när tidigare parametrar ska ersättas
            // kontrollera först om negativa tal är tillåtet - och anropa rätt funktion
            if (allowNegative == true)
            {
                // om negativa tal är tillåtna ska functionen bearbeta stringen med negativt värde
                return GetIntFromString(@string, true, max, -max);
            }
            else
            {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
        {
            // denna funktion returnerar endast taldelar ur stringen.
            return GetDoubleFromString(@string, allowNegative, (double)0);
        }
        private string GetDoubleFromString(string @string)
        {
            // förvalt värde är negativt tal: ej tillåtet och inget tak eller golv.
            return GetDoubleFromString(@string, false);
        }
        /// <summary>
        /// Keeps digits, a leading '-' and only the first ',' or '.', so "1.234,50" becomes
        /// "1.234". When max is 0 no clamping and no separator conversion take place, and the raw
        /// separator is returned.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
        {
            // denna funktion returnerar siffror och tecken ur stringen som kan användas som flyttal.
            // speciellt användbart för parsning av priser som kan ha olika kommatecken med olika språk/nationer

            string intString;
            string result = "";
            bool commaNotFound = true;
            bool unsignedInteger = true;
            double temp;
            double max2;
            string comma;

            // börja med att trimma ev mellanslag, tabbar, linebreaks etc
            @string = @string.Trim();

            int n;
            for (n = 0; n < (@string.Length); n++)
            {
                intString = @string.Substring(n, 1);
                switch (intString)
                {
                    case "0":
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                        result = result + intString;
                        break;

                    case "-":
                        // unsignedInteger is always true, so this reads "allowNegative is true".
                        // The '-' must be the first character after trimming.
                        if (allowNegative == unsignedInteger && n == 0)
                        {
                            // om - är första tecknet och negativa tal är tillåtna ska minustecknet läggas till
                            result = result + intString;
                        }
                        break;

                    case ",":
                    case ".":
                        if (commaNotFound)
                        {
                            result = result + intString;
                            commaNotFound = false;
                        }
                        break;
                }
            }

            // vidare med begränsning till max
            if (max != 0)
            {

                // pröva att hitta decimaltecken med hjälp av 12,34
                double temp2 = 12.34;
                comma = temp2.ToString();

                if (comma.Contains(","))
                {
                    result = result.Replace(".", ",");
                }
                else
                {
                    if (comma.Contains("."))
                    {
                        result = result.Replace(",", ".");
                    }
                }

                temp = 0;
                try
                {
                    // An unparsable result, such as "" or "-", stays 0 and is then clamped.
                    temp = System.Convert.ToDouble(result);
                }
                catch (Exception)
                {
                }
                if (temp > max)
                {
                    temp = max;
                }

                // om negativa tal är tillåtna
                if (allowNegative == unsignedInteger)
                {
                    // Negative values are clamped to -max. When negatives are not allowed they are
                    // raised to 0, although a '-' could only have survived when allowNegative was
                    // true.
                    max2 = -max;
                    if (temp < max2)
                    {
                        temp = max2;
                    }
                }
                else if (allowNegative == false && temp < 0)
                {
                    temp = 0;
                }
                result = temp.ToString();

            }

            return result;
        }

        /// <summary>
        /// Returns true when the string consists of digits that Int64 can parse. Strings shorter
        /// than 12 characters must also be greater than zero. Longer strings are checked in
        /// 10-character pieces, so any length of digits is accepted there, including all zeros.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string)
        {
            short pieces;
            short n;
            bool returnValue;
            string intValue;

            if (@string.Length < 12)
            {
                // korta strängar kontrolleras i ett enda anrop
                try
                {
                    returnValue = System.Convert.ToInt64(@string) > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // antal delar om 10 tecken
                pieces = (short)(@string.Length / 10 + 1);

                // The zero padding ensures the last Substring(n * 10, 10) never runs past the end.
                // It appends at most 21 characters, which covers the extra piece counted when the
                // length is a multiple of 10.
                @string = @string + "000000000000000000000";

                for (n = 0; n < pieces; n++)
                {
                    intValue = @string.Substring(n * 10, 10);
                    try
                    {
                        System.Convert.ToInt64(intValue);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Removes every selected item and then selects the item that took the place of the lowest
        /// removed index, or the last item if that index is now past the end.
        /// </summary>
        private void RemoveSelectedItems(ListView listView)
        {
            // denna borttagningsmetod förekommer på flera ställen i programmet och kan lätt återanvändas

            bool doit = true;
            int n;
            int toBeSelected = listView.Items.Count - 1;
            // The loop walks backwards so that RemoveAt does not shift the indexes of items not
            // yet visited.
            for (n = listView.Items.Count - 1; n >= 0; n += -1)
            {
                // gå runt i mängden artiklar
                if (listView.Items[n].Selected == doit)
                {
                    // ta bort aktuell artikel
                    if (n < toBeSelected)
                    {
                        // kom ihåg det lägsta index som tagits bort
                        toBeSelected = n;
                    }
                    listView.Items.RemoveAt(n);
                }
            }
            // åter sätta artikeln som aktuell (och dess tidigare index)
            if (listView.Items.Count >= 1)
            {
                // For example, with 5 items and indexes 3 and 4 selected, toBeSelected becomes 3,
                // only 3 items remain, and the new last item (index 2) is selected.
                if (listView.Items.Count - 1 < toBeSelected)
                {
                    listView.Items[listView.Items.Count - 1].Selected = true; // ange artikel
                }
                else
                {
                    listView.Items[toBeSelected].Selected = true; // ange artikel
                }
                listView.Select(); // sätt fokus på listfönstret
            }
        }


        /// <summary>
        /// Builds a text such as "Win32NT 6.1.x.7601 (Windows 7 / Win2008Server R2)". The third
        /// number is the revision of the operating system.
        /// </summary>
        private string GetInformationOsVersion()
        {
            // hämta uppgifter om datorns operativsystem
            OperatingSystem myOS = Environment.OSVersion;
            PlatformID myPlatform;
            string osInfo;
            Version osVer;

            myPlatform = myOS.Platform;
            if (myPlatform == PlatformID.Win32NT)
            {
                // NT eller XP
                osInfo = "Win32NT";
            }
            else if (myPlatform == PlatformID.Win32S)
            {
                // Windows 3.1
                osInfo = "Win32S";
            }
            else if (myPlatform == PlatformID.Win32Windows)
            {
                // 95, 98 eller ME
                osInfo = "Win32Windows";
            }
            else
            {
                osInfo = "WinCE";
            }

            // hämta detaljnivåinformation
            osVer = myOS.Version;
            if (osVer != null)
            {
                short regKHN;
                short regKHR;
                short regKHW;
                int regPCR;
                string[] temp;
                regPCR = osVer.Revision;
                // Build, major and minor are cast to short. A build number above 32767 would
                // wrap to a negative value.
                regKHW = (short)osVer.Build;
                regKHR = (short)osVer.Major;
                regKHN = (short)osVer.Minor;
                temp = new string[9];
                temp[0] = osInfo;
                temp[1] = " ";
                temp[2] = regKHR.ToString();
                temp[3] = ".";
                temp[4] = regKHN.ToString();
                temp[5] = ".";
                temp[6] = regPCR.ToString();
                temp[7] = ".";
                temp[8] = regKHW.ToString();
                osInfo = string.Concat(temp);
                if (regKHR == 4)
                {
                    if (regKHN == 1)
                    {
                        osInfo = string.Concat(osInfo, " (WinNT)");
                    }
                    else if (regKHN == 10)
                    {
                        osInfo = string.Concat(osInfo, " (Windows 98)");
                    }
                    else if (regKHN == 90)
                    {
                        osInfo = string.Concat(osInfo, " (Windows Me)");
                    }
                }
                else if (regKHR == 5)
                {
                    if (regKHN == 0)
                    {
                        osInfo = string.Concat(osInfo, " (Windows 2000)");
                    }
                    else if (regKHN == 1)
                    {
                        if (regKHW == 2600)
                        {
                            osInfo = string.Concat(osInfo, " (Windows XP)");
                        }
                    }
                    else if (regKHN == 2)
                    {
                        if (regKHW == 3790)
                        {
                            osInfo = string.Concat(osInfo, " (Windows XP 64-bit)");
                        }
                    }
                }
                else if (regKHR == 6)
                {
                    if (regKHN == 0)
                    {
                        // på en Vistadator ska det stå 6.0.6000.0 för att vara Vista RTM
                        if (regKHW == 6000)
                        {
                            osInfo = string.Concat(osInfo, " (Vista / Win2008Server)");
                        }
                    }
                    else if (regKHN == 1)
                    {
                        // kontrollera detaljer
                        if (regKHW >= 7600)
                        {
                            osInfo = string.Concat(osInfo, " (Windows 7 / Win2008Server R2)");
                        }
                    }
                    else if (regKHN == 2)
                    {
                        osInfo = string.Concat(osInfo, " (Windows 8 / Win2012Server)");
                    }
                    else if (regKHN == 3)
                    {
                        osInfo = string.Concat(osInfo, " (Windows 8.1 / Win2012Server R2)");
                    }
                }
                else if (regKHR == 10)
                {
                    osInfo = string.Concat(osInfo, " (Windows 10)");
                }
            }
            return osInfo;
        }

        private string GetInformationIpAddress()
        {
            // First Examine the host name of your local machine and the IP address
            string hostName;
            try
            {
                hostName = Dns.GetHostName();
            }
            catch (Exception e)
            {
                DateTime errorTime = DateTime.Now;
                SaveErrorLogEntry(errorTime, "Exception on System::Net::Dns::GetHostName()", e.Message);
                return "";
            }

            string ipAddress;
            string ipString;
            string[] ipParts;
            // Unlike GetHostName, this call is outside the try, so a resolution failure throws to
            // the caller.
            IPHostEntry thisHostIp = Dns.GetHostEntry(hostName);

            short pAddress = 0;
            while (pAddress < thisHostIp.AddressList.Length)
            {
                ipAddress = thisHostIp.AddressList[pAddress].ToString();

                if (ipAddress == "127.0.0.1")
                {
                    return "";
                }

                ipString = ipAddress.Replace(".", " ");

                // An address qualifies only if it has exactly four dot-separated parts, each up to
                // three characters long and parsable as Int16. IPv6 addresses contain no dots and
                // are skipped.
                if (CountWords(ipString) == 4)
                {
                    ipParts = new string[4];
                    ipParts = GetWords(ipString);

                    if (ipParts[0].Length < 4 && ipParts[1].Length < 4 && ipParts[2].Length < 4 && ipParts[3].Length < 4)
                    {
                        try
                        {
                            if (Convert.ToInt16(ipParts[0]) < 1000 && Convert.ToInt16(ipParts[1]) < 1000 && Convert.ToInt16(ipParts[2]) < 1000 && Convert.ToInt16(ipParts[3]) < 1000)
                            {
                                return ipAddress;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                pAddress = (short)(pAddress + 1);
            }
            return "";
        }

        /// <summary>
        /// Prepares text for an Access SQL string literal. Apostrophes become acute accents, braces
        /// become parentheses, and the text is cut to maxLength characters. A null input returns
        /// "".
        /// </summary>
        private string ProperSqlString(string text, int maxLength)
        {
            // denna korrigerar SQL-databassträngar så att de kan hanteras


            if (text == null)
            {
                return "";
            }

            // hantera citationstecken
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");

            // Access vill inte ha klammer i strängar
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            // avkorta vid behov
            if (text.Length > maxLength)
            {
                text = text.Substring(0, maxLength);
            }

            return text;
        }
        /// <summary>
        /// 999999999 works as no length limit.
        /// </summary>
        private string ProperSqlString(string text)
        {
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// discount is a percentage. With billIntervallDays below 1, the yearly price is spread
        /// over billIntervall months: price 1200, amount 1, discount 10, interval 3 give 1 * 3 *
        /// 1200 * 0.9 / 12 = 270.00. Otherwise the yearly price is spread over days of a 366-day
        /// year.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            double exact;
            discount = ((100 - discount) / 100);
            if (billIntervallDays < 1)
            {
                exact = amount * billIntervall * price * discount / 12;
            }
            else
            {
                exact = amount * billIntervallDays * price * discount / 366;
            }
            // Rounds to two decimals through Convert.ToInt64, which rounds to nearest, with halves
            // going to the even value.
            return System.Convert.ToDouble(System.Convert.ToInt64(exact * 100)) / 100;
        }

        /// <summary>
        /// vat is a percentage. For example, price 100 with vat 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat)
        {
            return ((vat + 100) * price / 100);
        }

        /// <summary>
        /// This is the inverse of CalculatePriceInclVat: 125 with vat 25 gives 100. The result is
        /// not rounded.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            return (100 / (vat + 100) * priceIncl);
        }

        private double CalculateVat(double price, double vat)
        {
            // VAT amount rounded to two decimals. For example, 99.99 at 25 gives 25.00.
            return System.Convert.ToDouble(System.Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // This is price * amount less discount percent, rounded to two decimals. For example,
            // 10 * 3 with 50 gives 15.00.
            return System.Convert.ToDouble(System.Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array of oldSize + increase elements. The old array is left unchanged, so
        /// callers must use the returned array. New slots get "", unlike the null that a plain
        /// resize would leave.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            // denna funktion utökar fältstorleken på oldArray med så mycket som increase anger

            int n;

            // identifiera ursprunglig storlek
            int oldSize = oldArray.Length;

            // reservera plats i minnet
            string[] newArray;
            newArray = new string[oldSize + increase];

            // kopiera tidigare värden
            for (n = 0; n < oldArray.Length; n++)
            {
                newArray[n] = oldArray[n];
            }

            // förbered med förvalt värde där värden saknas
            for (n = oldArray.Length; n < newArray.Length; n++)
            {
                newArray[n] = "";
            }

            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            // denna funktion utökar fältstorleken på oldArray med så mycket som increase anger

            int n;

            // identifiera ursprunglig storlek
            int oldSize = oldArray.Length;

            // reservera plats i minnet
            int[] newArray;
            newArray = new int[oldSize + increase];

            // kopiera tidigare värden
            for (n = 0; n < oldArray.Length; n++)
            {
                newArray[n] = oldArray[n];
            }

            // förbered med förvalt värde där värden saknas
            for (n = oldArray.Length; n < newArray.Length; n++)
            {
                newArray[n] = 0;
            }

            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            // denna funktion utökar fältstorleken på oldArray med så mycket som increase anger

            int n;

            // identifiera ursprunglig storlek
            int oldSize = oldArray.Length;

            // reservera plats i minnet
            short[] newArray;
            newArray = new short[oldSize + increase];

            // kopiera tidigare värden
            for (n = 0; n < oldArray.Length; n++)
            {
                newArray[n] = oldArray[n];
            }

            // förbered med förvalt värde där värden saknas
            for (n = oldArray.Length; n < newArray.Length; n++)
            {
                newArray[n] = 0;
            }

            return newArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            // denna funktion utökar fältstorleken på oldArray med så mycket som increase anger

            int n;

            // identifiera ursprunglig storlek
            int oldSize = oldArray.Length;

            // reservera plats i minnet
            long[] newArray;
            newArray = new long[oldSize + increase];

            // kopiera tidigare värden
            for (n = 0; n < oldArray.Length; n++)
            {
                newArray[n] = oldArray[n];
            }

            // förbered med förvalt värde där värden saknas
            for (n = oldArray.Length; n < newArray.Length; n++)
            {
                newArray[n] = 0;
            }

            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            // denna funktion utökar fältstorleken på oldArray med så mycket som increase anger

            int n;

            // identifiera ursprunglig storlek
            int oldSize = oldArray.Length;

            // reservera plats i minnet
            bool[] newArray;
            newArray = new bool[oldSize + increase];

            // kopiera tidigare värden
            for (n = 0; n < oldArray.Length; n++)
            {
                newArray[n] = oldArray[n];
            }

            // förbered med förvalt värde där värden saknas
            for (n = oldArray.Length; n < newArray.Length; n++)
            {
                newArray[n] = false;
            }

            return newArray;
        }


        /// <summary>
        /// New slots are filled with DateTime.Now, read once per slot, so the slots may differ by a
        /// few ticks. They are never left at DateTime.MinValue.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            // denna funktion utökar fältstorleken på oldArray med så mycket som increase anger

            int n;

            // identifiera ursprunglig storlek
            int oldSize = oldArray.Length;

            // reservera plats i minnet
            DateTime[] newArray;
            newArray = new DateTime[oldSize + increase];

            // kopiera tidigare värden
            for (n = 0; n < oldArray.Length; n++)
            {
                newArray[n] = oldArray[n];
            }

            // förbered med aktuell tid där värden saknas
            DateTime dateTimeNow;
            for (n = oldArray.Length; n < newArray.Length; n++)
            {
                dateTimeNow = DateTime.Now;
                newArray[n] = dateTimeNow;
            }

            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            // denna funktion utökar fältstorleken på oldArray med så mycket som increase anger

            int n;

            // identifiera ursprunglig storlek
            int oldSize = oldArray.Length;

            // reservera plats i minnet
            double[] newArray;
            newArray = new double[oldSize + increase];

            // kopiera tidigare värden
            for (n = 0; n < oldArray.Length; n++)
            {
                newArray[n] = oldArray[n];
            }

            // förbered med förvalt värde där värden saknas
            for (n = oldArray.Length; n < newArray.Length; n++)
            {
                newArray[n] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// Returns the end of the agreement period in which the cancellation takes effect. An
        /// agreement that is not canceled gets start + length * 100 months, which serves as a
        /// far-off end.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
        {

            // denna funktion räknar ut det senaste avtalsdatumet som kommer från startdatum+längd eller uppsägningsdatum+uppsägningstid

            // som standard sätts maxtiden
            if (canceled == false)
            {
                return agreementStart.AddMonths(length * 100);
            }

            // om avtalet är uppsagt ska avtalsdatumet förskjutas fram tills uppsägningstiden har passerats

            short dateFuse;

            // först räknas första avtalsperiodens slutdatum
            DateTime agreementDate = agreementStart.AddMonths(length);

            // sedan räknas det tidigaste datum då uppsägningen gäller
            DateTime cancelDatum = cancelDate.AddMonths(cancelTime);

            // Each pass adds one more period of length months while the notice end is still later.
            // For example, with a start in January, a length of 12 and notice ending in June of
            // the second year, the result is January of the third year. The loop is capped at 999
            // passes, and a length of 0 never moves the date.
            for (dateFuse = 0; dateFuse < 999; dateFuse++)
            {
                if (cancelDatum > agreementDate)
                {
                    agreementDate = agreementStart.AddMonths(length * (dateFuse + 2));
                }
            }
            return agreementDate;
        }



        private void NoUserAccessMessage()
        {
            // denna rutin kallas när användaren saknar behörighet
            string logoutTimeInfo;

            if (selectedLanguage == "en")
            {
                logoutTimeInfo = "The user has no permission.";
            }
            else if (selectedLanguage == "no")
            {
                logoutTimeInfo = "Brukeren mangler tillatelse.";
            }
            else if (selectedLanguage == "de")
            {
                logoutTimeInfo = "Brugeren mangler tilladelse.";
            }
            else if (selectedLanguage == "fi")
            {
                logoutTimeInfo = "Käyttäjälle puuttuu lupa.";
            }
            else
            {
                // det svenska språket är förvalt
                logoutTimeInfo = "Användaren saknar behörighet.";
            }
            MessageBox.Show(logoutTimeInfo, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private string GetStringFromInternetAddress(string address)
        {
            // används för att konvertera en internetadress till uppgift som kan användas för sökning

            // hoppa över om det inte finns punkt med i adressen
            string temp = address;
            if (address.Contains(".") == false)
            {
                return address;
            }
            address = address.Replace(".", " ");

            // ta bort @mailadress och efterliggande strängdel
            for (short n = 0; n < address.Length; n++)
            {
                if (address.Substring(n, 1) == "@")
                {
                    address = address.Substring(0, n);
                    break;
                }
            }

            // om inget återstår av strängen ska ursprunglig adress returneras
            if (string.IsNullOrEmpty(address.Trim()))
            {
                return temp;
            }

            // sammansätt strängen med endast de delar som är längre än fyra tecken och saknar : / ,
            string[] stringArray = GetWords(address, " ");
            string answer = "";
            for (short n = 0; n < stringArray.Length; n++)
            {
                if (stringArray[n].Length > 4 && stringArray[n].Contains(":") == false && stringArray[n].Contains("/") == false && stringArray[n].Contains(",") == false)
                {
                    if (answer != "")
                    {
                        answer = answer + " ";
                    }
                    answer = answer + stringArray[n];
                }
            }

            if (answer == "")
            {
                return temp;
            }
            else
            {
                return answer;
            }

        }

        /// <summary>
        /// Appends the time, the internal text and the exception text as three length-prefixed
        /// BinaryWriter strings to ErrorLog.bin in binDirectory. It tries up to maxSaveAttempts
        /// times, sleeping timeBetweenSaveLoad between tries, and returns false if every try fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream fs = null;
            BinaryWriter w;
            bool returnValue;
            int attemptNumber = 0;

            // upprepa angivet antal gånger
            while (attemptNumber < maxSaveAttempts)
            {
                try
                {
                    // pröva att öppna loggfilen
                    fs = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    w = new BinaryWriter(fs);

                    w.Write((dateTime.ToString()));
                    w.Write((internalError));
                    w.Write((exceptionError));

                    // stäng filen
                    fs.Close();

                    return true;
                }
                catch
                {
                    try
                    {
                        // fs is null when the FileStream constructor itself failed. The empty
                        // catch keeps that case from ending the retries.
                        fs.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                attemptNumber++;
            }

            try
            {
                fs.Close();
            }
            catch
            {
            }
            return false;
        }

        public void ProcessStart()
        {
            // visa indikation att arbete pågår
            this.Cursor = Cursors.WaitCursor;
        }


        public void ProcessStop()
        {
            // stänga av indikation att arbete pågår
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Returns the round-off part of an including-VAT price: the price including VAT minus the
        /// VAT minus the price excluding VAT, each passed through ConvertToPrice for the currency.
        /// </summary>
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            // denna function returnerar ett avrundningsvärde beräknat från angivelse av egenskaper enligt nedan

            bool yesit = true;

            // kontrollera vilket decimaltecken som används av datorns inställningar
            string decimalCharacter = "";
            double test1 = 1.2;
            string test2 = Convert.ToString(test1);
            if (test2.Contains(",") == yesit)
            {
                decimalCharacter = ",";
            }
            if (test2.Contains(".") == yesit)
            {
                decimalCharacter = ".";
            }

            // kontrollera att moms och priskomponenterna har rätt precision
            double temp = (dblVat);
            dblVat = Convert.ToDouble(ConvertToPrice(currency, temp.ToString(), false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter));
            temp = (dblPriceExcl);
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, temp.ToString(), false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter));

            temp = (dblPriceIncl);

            double roundOff;
            roundOff = Convert.ToDouble(ConvertToPrice(currency, temp.ToString(), true, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter)) - dblVat - dblPriceExcl;

            // A non-zero result is pushed 0.00001 further from zero, for example 0.25 becomes
            // 0.25001. Zero stays exactly 0, so callers can test for no round-off.
            if (roundOff > 0)
            {
                roundOff = roundOff + 0.00001;
            }
            else if (roundOff < 0)
            {
                roundOff = roundOff - 0.00001;
            }
            return roundOff;

        }

        /// <summary>
        /// Accepts letters, digits, '.' and the symbols listed below, plus '@' only when email is
        /// true. Space, '"', '(', ')', ',', ':', ';', '&lt;', '&gt;', '[', '\' and ']' reject the
        /// string. An empty string is accepted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
        {
            // denna rutin används vid kontroll av internetadresser och kontaktuppgifter
            bool internetFormatApproved = true;

            // plocka ut stringens tecken (AscII-kod)
            byte[] characters;
            // Encoding.ASCII turns every non-ASCII character, such as 'å', into '?' (63), and '?'
            // is in the accepted list. So no byte here is ever above 127.
            characters = System.Text.Encoding.ASCII.GetBytes(@string);

            // kontrollera varje tecken
            int counter;
            int length = characters.Length;
            for (counter = 0; counter < length; counter++)
            {
                byte ch;
                ch = characters[counter];

                if (ch == 46) continue; // .
                if (ch > 64 && ch < 91) continue; // A-Z
                if (ch > 96 && ch < 123) continue; // a-z 

                if (ch > 47 && ch < 58) continue; // 0..9

                if (ch == 33) continue; // !
                if (ch > 34 && ch < 40) continue; //  # $ % & '
                if (ch == 42) continue; // *
                if (ch == 43) continue; // +
                if (ch == 45) continue; // -
                if (ch == 47) continue; // /
                if (ch == 61) continue; // =
                if (ch == 63) continue; // ?

                if (email == true)
                {
                    //Is allowed email only
                    if (ch == 64) continue; // @
                }

                if (ch > 93 && ch < 97) continue; // ^ _ `
                if (ch > 122 && ch < 127) continue; // { | } ~
                if (ch == 140) continue; // Œ
                if (ch == 142) continue; // Ž
                if (ch == 156) continue; // œ
                if (ch == 158) continue; // ž
                if (ch == 159) continue; // Ÿ
                if (ch >= 192) continue; // À

                return false;
            }
            return true;

        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string)
        {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Raises the step size by steps of ten as the value grows: 1 below 20, 10 below 200, up to
        /// 10000 below 200000. At 200000 and above, the previous increment is kept.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
        {
            // denna rutin ökar inkrement allt eftersom värdet ökar i ett numeriskt värde
            int trigger1 = 20;
            int trigger2 = 200;
            int trigger3 = 2000;
            int trigger4 = 20000;
            int trigger5 = 200000;

            int inc1 = 1;
            int inc2 = 10;
            int inc3 = 100;
            int inc4 = 1000;
            int inc5 = 10000;

            if (numericUpDown.Value < (decimal)trigger1)
            {
                numericUpDown.Increment = (decimal)inc1;
            }
            else if (numericUpDown.Value < (decimal)trigger2)
            {
                numericUpDown.Increment = (decimal)inc2;
            }
            else if (numericUpDown.Value < (decimal)trigger3)
            {
                numericUpDown.Increment = (decimal)inc3;
            }
            else if (numericUpDown.Value < (decimal)trigger4)
            {
                numericUpDown.Increment = (decimal)inc4;
            }
            else if (numericUpDown.Value < (decimal)trigger5)
            {
                numericUpDown.Increment = (decimal)inc5;
            }
        }

        private void ValidateLabelChange(Label label)
        {
            // denna rutin markerar att ett label-textfält har manipulerats
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
        {
            // denna rutin markerar att ett datetimepicker-textfält har manipulerats
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }


        /// <summary>
        /// Trims the text and strips leading zeros. For example, " 00120 " becomes "120", and "000"
        /// becomes "". The loop is bounded by the trimmed length, so it cannot run past the string.
        /// </summary>
        private string RemoveInitialZeros(string @string)
        {
            // använd denna rutin då mellanslag och inledande nollsiffror ska köras bort     
            @string = @string.Trim();
            int toBeDeteced;
            int length = (@string.Length);
            for (toBeDeteced = 0; toBeDeteced < length; toBeDeteced++)
            {
                if (@string.Length > 0)
                {
                    if (@string.Substring(0, 1) == "0")
                    {
                        @string = @string.Substring(1, @string.Length - 1);
                    }
                    else
                    {
                        break;
                    }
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
