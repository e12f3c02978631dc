/*
 * Keeps a form inside the desktop working area and raises its minimum size by the auto-scale
 * ratios. Turns free text into integer or decimal strings, with optional clamping. Computes a
 * modulo 11 check digit and does price, VAT, agreement and round-off arithmetic rounded to two
 * decimals. Also grows arrays and provides small UI, OS, IP and error-log helpers. The methods are
 * independent of each other and read form fields such as selectedLanguage, autoScaleRatioX/Y,
 * colorChangedText, binDirectory, maxSaveAttempts and timeBetweenSaveLoad. Overloads with fewer
 * parameters forward fixed defaults to the fullest overload.
 */
using System;
using System.IO;

using System.Data;
using System.DirectoryServices;
using System.Drawing;
using System.IO.Compression;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Media;

namespace Ekonomi
{
    public partial class ExportListOrderFee : System.Windows.Forms.Form
    {

        // (Sub stödrutiner)

        // Formulärets skalbarhet och placering på datorns skrivbord

        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
         
            // i ends as the primary screen's working-area height; 700 survives only if no screen
            // reports Primary.
            int i = 700;
            int desktopWidth = 0;

            Screen[] screens = Screen.AllScreens;
            foreach (Screen screen in screens)
            {
                if (screen.Primary == true)
                {
                    i = screen.WorkingArea.Height;
                }
                // Widths of all screens are summed, so monitors side by side count as one wide
                // area, while the height comes from the primary screen alone.
                desktopWidth = screen.WorkingArea.Width + desktopWidth;
            }
            
            // Återställ formulärets position om det ligger utanför skrivbordets arbetsyta
            if (desktopWidth < form.Location.X + 3 || i < form.Location.Y + 3)
            {
                string questionText;
                // Swedish is the fallback for any language code other than the four tested.
                if (selectedLanguage == "en") questionText = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                else if (selectedLanguage == "no") questionText = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                else if (selectedLanguage == "de") questionText = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                else if (selectedLanguage == "fi") questionText = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                else questionText = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                
                // Answering No returns at once, so none of the later clamping or minimum-size
                // scaling runs for this call.
                if (MessageBox.Show(this, questionText, GetMessageTitle(questionText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The form is parked at (3,3), and the checks below then fit it to the area.
                form.Location = new Point(3, 3);
            }

            // Flytta programmeringsformuläret åt vänster om det hamnar utanför skrivbordets arbetsyta
            if ((form.Width + form.Location.X) > desktopWidth)
            {
                // Example: desktopWidth 1920, form width 800 at X 1500 gives 2300 > 1920, so X
                // becomes 1120; the result is never below 3.
                int xValue = desktopWidth - form.Width;
                if (xValue < 3) xValue = 3;
                form.Location = new Point(xValue, form.Location.Y);
            }

            // Flytta programmeringsformuläret uppåt om det hamnar utanför skrivbordets arbetsyta
            if ((form.Height + form.Location.Y) > i)
            {
                // Same clamp vertically against the primary screen's working-area height.
                int yValue = i - form.Height;
                if (yValue < 3) yValue = 3;
                form.Location = new Point(form.Location.X, yValue);
            }

            // Flytta programmeringsformuläret höger om det hamnar utanför skrivbordets arbetsyta
            if (form.Location.X < SystemInformation.VirtualScreen.Left)
                form.Location = new Point(3, form.Location.Y);

            // Flytta programmeringsformuläret nedåt om det hamnar utanför skrivbordets arbetsyta
            if (form.Location.Y < SystemInformation.VirtualScreen.Top)
                form.Location = new Point(form.Location.X, 3);

            // Krymp formuläret om det är större än skrivbordets arbetsyta
            if (form.Width > desktopWidth)
            {
                // Leaves a 3-pixel margin on each side (6 in total), but never goes below the
                // form's MinimumSize width.
                int xValue = desktopWidth - 6;
                if (xValue < form.MinimumSize.Width) xValue = form.MinimumSize.Width;
                form.Size = new System.Drawing.Size(new Point(xValue, form.Height));
            }
            if (form.Height > i)
            {
                // Example: primary height 1040 gives 1034, unless MinimumSize.Height is larger.
                int yValue = i - 6;
                if (yValue < form.MinimumSize.Height) yValue = form.MinimumSize.Height;
                form.Size = new System.Drawing.Size(new Point(form.Width, yValue));
            }

            // Minimum-size scaling happens only when a display scale ratio above 1 is in effect.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // A form whose minimum and maximum sizes are equal in both directions is treated
                // as fixed size and left alone.
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height)
                    return;

                // Only a share of the extra scale is applied. Example: autoScaleRatioX 1.5 with
                // ratioX 0.25 gives (0.5 × 0.25) + 1 = 1.125, so a 400-pixel minimum width becomes
                // 450.
                double xFactor = (autoScaleRatioX - 1) * ratioX + 1;
                double yFactor = (autoScaleRatioY - 1) * ratioY + 1;

                int minWidth = form.MinimumSize.Width;
                int minHeight = form.MinimumSize.Height;

                if (form.MinimumSize.Width != form.MaximumSize.Width)
                {
                    // Convert.ToInt32 rounds the scaled double to the nearest integer. A
                    // MaximumSize of 0 means no maximum, so the cap below applies only when a
                    // maximum is set.
                    minWidth = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * xFactor);
                    // Minimum över maximum
                    if (minWidth > form.MaximumSize.Width)
                        if (form.MaximumSize.Width > 0)
                            minWidth = form.MaximumSize.Width;
                }

                if (form.MinimumSize.Height != form.MaximumSize.Height)
                {
                    minHeight = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * yFactor);
                    // Minimum över maximum
                    if (minHeight > form.MaximumSize.Height)
                        if (form.MaximumSize.Height > 0)
                            minHeight = form.MaximumSize.Height;
                }
                // Both minimums are written together; a direction whose minimum equalled its
                // maximum keeps its old value.
                form.MinimumSize = new System.Drawing.Size(minWidth, minHeight);
            }
        }

        // Skalbarhet och placering på datorns skrivbord
        private void CheckFormValues(Form form)
        {
            // Default shares: a quarter of the extra horizontal scale and half of the extra
            // vertical scale.
            CheckFormValues(form, 0.25, 0.5);
        }

        // Ta fram en modulo 11-beräkning för personnummer och organisationsnummer
        private string GetMod11(string number, string multipliers, string charX)
        {
            int[] idArray;
            double modulo;
            int idSum;
            short i, startInt, startInt2;

            // Both inputs pass through OnlyKeepNumbersInString first; if the number is left empty,
            // the result is "".
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (String.IsNullOrEmpty(number) == true)
                return "";

            // The multiplier string is doubled again and again until it is at least as long as the
            // number, so a short pattern repeats over the digits. Example: "21" with a 10-digit
            // number grows to 16 characters.
            if (multipliers.Length > 0)
                for (i = 0; multipliers.Length < number.Length; i++)
                    multipliers += multipliers;

            // idArray holds the digits in reverse order, so idArray[0] is the rightmost digit.
            // Example: "123" becomes [3,2,1].
            idArray = new int[number.Length];
            for (i = 0; i < idArray.Length; i++)
                idArray[i] = 0;

            for (startInt = 0; startInt < number.Length; startInt++)
                idArray[startInt] = System.Convert.ToInt32(number.Substring(number.Length - startInt - 1, 1));

            // With no multipliers, weights 2,3,4,5,6,7 are applied from the rightmost digit,
            // restarting at 2 after 7. Example: "123" gives 3×2 + 2×3 + 1×4 = 16.
            startInt = 2;
            idSum = 0;

            if (multipliers == "")
            {
                for (startInt2 = 0; startInt2 < idArray.Length; startInt2++)
                {
                    idSum = (idArray[startInt2] * startInt) + idSum;
                    startInt = (short)(startInt + 1);
                    if (startInt > 7) startInt = 2;
                }
            }
            else
            {
                // With a multiplier pattern, its k-th character from the left weights the k-th
                // digit from the right. The doubling above ensures the pattern is long enough.
                for (startInt = 0; startInt < idArray.Length; startInt++)
                    idSum = (System.Convert.ToInt32(multipliers.Substring(startInt, 1)) * idArray[startInt]) + idSum;
            }

            // These two lines leave remainder/11 as a fraction. Example: for 16, 16/11 ≈ 1.4545
            // minus the integer quotient 1 gives ≈ 0.4545.
            modulo = System.Convert.ToDouble(idSum) / 11;
            modulo = modulo - System.Convert.ToDouble(idSum / 11);

            // A sum that is an exact multiple of 11 yields check digit "0"; the tolerance absorbs
            // floating-point error.
            if (modulo < 0.001 && modulo > -0.001)
                return "0";

            // Example continued: 11 − 0.4545 × 11 = 6, so "123" gets check digit 6.
            modulo = 11 - (modulo * 11);

            // Convert.ToInt16 rounds the double back to a whole number. A result of 10 has no
            // single digit, so charX is returned instead ("X" through the shorter overloads).
            if (System.Convert.ToInt16(modulo) == 10)
                return charX;
            
            return System.Convert.ToInt16(modulo).ToString();
        }

        // Ta fram en modulo 11-beräkning för personnummer och organisationsnummer
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }

        // Ta fram en modulo 11-beräkning för personnummer och organisationsnummer
        private string GetMod11(string number)
        {
            return GetMod11(number, "");
        }

        // Ta bort icke-heltalstecken från strängar
        private string GetIntFromString(string pString, Boolean allowNegative)
        {
            // max 0 means the four-argument overload does no clamping, so only the characters are
            // filtered.
            return GetIntFromString(pString, allowNegative, 0);
        }

        // Ta bort icke-heltalstecken från strängar
        private string GetIntFromString(string pString)
        {
            return GetIntFromString(pString, false, 0);
        }

        // Ta bort icke-heltalstecken från strängar och ev. förkorta långa tal för att förhindra haveri
        private string GetIntFromString(string pString, Boolean allowNegative, long max, long min)
        {
            // "-" is kept when allowNegative is set or min is negative.
            bool isNegativeAllowed;
            if (min < 0 || allowNegative)
                isNegativeAllowed = true;
            else
                isNegativeAllowed = false;

            string newString = "";
            string tempStr;

            // Trimming first lets a minus sign after leading spaces still sit at index 0.
            pString = pString.Trim();

            for (short i = 0; i < pString.Length; i++)
            {
                tempStr = pString.Substring(i, 1);

                // Digits are kept, and a minus only at position 0 when negatives are allowed;
                // everything else is dropped. Example: " 12a-3 " becomes "123".
                if (tempStr == "0" || tempStr == "1" || tempStr == "2" || tempStr == "3" || tempStr == "4" || tempStr == "5" || tempStr == "6" || tempStr == "7" || tempStr == "8" || tempStr == "9" || ((tempStr == "-") && isNegativeAllowed && (i == 0)))
                    newString += tempStr;
            }

            // Numeric clamping happens only when a positive max or a negative min is given;
            // otherwise the filtered text is returned as is, possibly empty.
            if (max > 0 || min < 0)
            {
                long number = 0;
                // Text that cannot be parsed as Int64 (empty, a lone "-", or too many digits)
                // leaves number at 0, which is then clamped. Example: "" with max 100 and min 0
                // returns "0".
                try
                {
                    number = System.Convert.ToInt64(newString);
                }
                catch (Exception) { }

                // Example: "250" with max 100 returns "100"; "-900" with range −500..500 returns
                // "-500".
                if (number > max)
                    number = max;
                else if (number < min)
                    number = min;
                newString = number.ToString();
            }

            return newString;
        }

        // Ta bort icke-heltalstecken från strängar och ev. förkorta långa tal för att förhindra haveri
        private string GetIntFromString(string pString, Boolean allowNegative, long max)
        {
            // Negatives allowed gives the symmetric range −max..max, otherwise 0..max. max 0 with
            // negatives gives min 0, so no clamping happens then.
            if (allowNegative == true)
                return GetIntFromString(pString, true, max, -max);
            else
                return GetIntFromString(pString, false, max, 0);
        }

        // Ta bort icke-numeriska tecken från strängar
        private string GetDoubleFromString(string pString, bool allowNegative)
        {
            // max 0 disables both clamping and separator conversion, so the filtered text is
            // returned unchanged.
            return GetDoubleFromString(pString, allowNegative, 0);
        }

        // Ta bort icke-numeriska tecken från strängar
        private string GetDoubleFromString(string pString)
        {
            return GetDoubleFromString(pString, false);
        }

        // Ta bort icke-numeriska tecken från strängar och ev. förkorta långa tal för att förhindra haveri
        private string GetDoubleFromString(string pString, bool allowNegative, double max)
        {
            pString = pString.Trim();
            string newChar;
            string newString = "";
            double resultNumber;
            short i;
            double number2;
            string doubleString;
            bool commaOrPeriodIncluded = false;

            // Keeps digits, a leading minus when allowed, and only the first comma or period;
            // later separators are dropped. Example: "1.234,5" becomes "1.2345".
            for (i = 0; i < pString.Length; i++)
            {
                newChar = pString.Substring(i, 1);

                if (newChar == "0" || newChar == "1" || newChar == "2" || newChar == "3" || newChar == "4" || newChar == "5" || newChar == "6" || newChar == "7" || newChar == "8" || newChar == "9" || (newChar == "-" && allowNegative == true && i == 0))
                    newString = newString + newChar;
                else if ((newChar == "," || newChar == ".") && !commaOrPeriodIncluded)
                {
                    newString = newString + newChar;
                    commaOrPeriodIncluded = true;
                }
            }

            if (max != 0)
            {
                double number3 = 12.34;
                doubleString = System.Convert.ToString(number3);
                if (doubleString.Contains(","))
                    newString = newString.Replace(".", ",");
                else if (doubleString.Contains("."))
                    newString = newString.Replace(",", ".");

                resultNumber = 0;
                // Unparsable text leaves resultNumber at 0 before clamping.
                try
                {
                    resultNumber = System.Convert.ToDouble(newString);
                }
                catch (Exception) { }

                // The upper bound is max; the lower bound is −max when negatives are allowed,
                // otherwise 0.
                if (resultNumber > max) resultNumber = max;
                if (allowNegative == true)
                {
                    number2 = -max;
                    if (resultNumber < number2)
                        resultNumber = number2;
                }
                else if (!allowNegative && resultNumber < 0)
                    resultNumber = 0;

                // The result is formatted in the current culture. Example: "25" with max 10
                // returns "10".
                newString = resultNumber.ToString();
            }

            return newString;
        }
        
        // Kolla ifall texten är ett heltal
        private bool CheckIntString(string pString)
        {
            // Talet ryms i vanlig ordning
            if (pString.Length < 12)
            {
                // Under 12 characters the whole text is parsed as Int64. The result is true only
                // for values strictly above zero, so "0", "-5" and non-numeric text give false.
                byte result;
                try
                {
                    if (System.Convert.ToInt64(pString) > 0)
                        result = 1;
                    else
                        result = 0;
                }
                catch (Exception)
                {
                    return false;
                }
                return result == 1;
            }

            // Talet ryms ej i vanlig ordning, sök i delsteg om 10 tecken i taget
            short startInt;
            string string11;

            // Longer text is checked in 10-character chunks; the chunk count is length/10 + 1.
            // Example: 25 characters gives 3 chunks.
            short startInt6 = System.Convert.ToInt16((pString.Length / 10) + 1);
            // The zero padding makes sure the last Substring never runs past the end. Here only
            // parseability of each chunk is tested, not positivity.
            pString += "000000000000000000000";
            startInt = 0;
            while (startInt < startInt6)
            {
                string11 = pString.Substring(startInt * 10, 10);
                try
                {
                    System.Convert.ToInt64(string11);
                }
                catch (Exception)
                {
                    return false;
                }
                startInt++;
            }
            return true;
        }

        // Markera titel som ska ändras med ny färg
        private void ValidateLabelChange(System.Windows.Forms.Label label)
        {
            // colorChangedText marks a control whose value has been edited.
            label.ForeColor = colorChangedText;
        }

        // Markera variabler som ska ändras med ny färg
        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
        {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        private string RemoveInitialZeros(string pString)
        {
            // Strips leading zeros after trimming. Example: "0012" becomes "12", and "000" becomes
            // "".
            pString = pString.Trim();

            int i = 0;
            // The loop can run at most once per character of the trimmed input.
            int failSafeLength = pString.Length;
            while (pString.Length > 0 && pString.Substring(0, 1) == "0")
            {
                pString = pString.Substring(1, pString.Length - 1);
                i = i + 1;
                if (i >= failSafeLength) break;
            }

            return pString;
        }

        // Ta bort markerade rader i en listview
        private void RemoveSelectedItems(ListView listView)
        {
            int startInt;
            // startInt2 records the lowest removed index. If nothing is selected it stays at the
            // last index, so the last item gets selected.
            int startInt2 = listView.Items.Count - 1;

            // Removing from the end backwards keeps the indexes not yet visited valid.
            for (startInt = (listView.Items.Count - 1); startInt > -1; startInt += -1)
            {
                if (listView.Items[startInt].Selected == true)
                {
                    if (startInt < startInt2)
                        startInt2 = startInt;
                    listView.Items.RemoveAt(startInt);
                }
            }

            // The row that moved into the first removed position is selected, or the last row if
            // that position is now past the end. Example: 5 items with 3 and 4 removed gives
            // startInt2 3 and count 3, so index 2 is selected.
            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < startInt2)
                    listView.Items[(listView.Items.Count - 1)].Selected = true;
                else
                    listView.Items[startInt2].Selected = true;
                // Gives the list focus so the new selection is visible to the user.
                listView.Select();
            }
        }

        // Ta reda på datorns operativsystem och dess version

        private string GetInformationOsVersion()
        {
            string getInformationMachineOsVersion;
            short majorNumberSh;
            short minorNumberSh;
            string[] versionStringArray;
            short buildNumberSh;
            int startInt;

            getInformationMachineOsVersion = "";

            OperatingSystem osInformation = System.Environment.OSVersion;
            Version osVersion = osInformation.Version;

            // Platforms other than the three tested are all labelled "WinCE".
            PlatformID platformID = System.Environment.OSVersion.Platform;
            if (platformID == PlatformID.Win32NT)
                getInformationMachineOsVersion = "Win32NT";
            else if (platformID == PlatformID.Win32S)
                getInformationMachineOsVersion = "Win32S";
            else if (platformID == PlatformID.Win32Windows)
                getInformationMachineOsVersion = "Win32Windows";
            else
                getInformationMachineOsVersion = "WinCE";

            if (osVersion != null)
            {
                // The other version parts are cast to short; builds above 32767 wrap
                // around into negative numbers.
                buildNumberSh = (short)osVersion.Build;
                majorNumberSh = (short)osVersion.Major;
                minorNumberSh = (short)osVersion.Minor;
                // This part is the OS revision, kept as int, and is placed between minor and
                // build.
                startInt = osVersion.Revision;

                // The text is built as platform, a space, then major.minor.revision.build.
                versionStringArray = new string[9];
                versionStringArray[0] = getInformationMachineOsVersion;
                versionStringArray[1] = " ";
                versionStringArray[2] = majorNumberSh.ToString();
                versionStringArray[3] = ".";
                versionStringArray[4] = minorNumberSh.ToString();
                versionStringArray[5] = ".";
                versionStringArray[6] = startInt.ToString();
                versionStringArray[7] = ".";
                versionStringArray[8] = buildNumberSh.ToString();

                getInformationMachineOsVersion = String.Concat(versionStringArray);

                // A readable suffix is added only for known major/minor pairs, and for some of
                // them only for an exact build number; other combinations get no suffix.
                if (majorNumberSh == 4)
                {
                    if (minorNumberSh == 1)
                        getInformationMachineOsVersion = getInformationMachineOsVersion + " (WinNT)";
                    else if (minorNumberSh == 10)
                        getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows 98)";
                    else if (minorNumberSh == 90)
                        getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows Me)";
                }
                else if (majorNumberSh == 5)
                {
                    if (minorNumberSh == 0)
                        getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows 2000)";
                    else if (minorNumberSh == 1)
                    {
                        if (buildNumberSh == 2600)
                            getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows XP)";
                    }
                    else if (minorNumberSh == 2)
                    {
                        if (buildNumberSh == 3790)
                            getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows XP 64-bit)";
                    }
                }
                else if (majorNumberSh == 6)
                {
                    if (minorNumberSh == 0)
                    {
                        if (buildNumberSh == 6000)
                            getInformationMachineOsVersion = getInformationMachineOsVersion + " (Vista / Win2008Server)";
                    }
                    else if (minorNumberSh == 1)
                    {
                        if (buildNumberSh >= 7600)
                            getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows 7 / Win2008Server R2)";
                    }
                    else if (minorNumberSh == 2)
                        getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows 8 / Win2012Server)";
                    else if (minorNumberSh == 3)
                        getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows 8.1 / Win2012Server R2)";
                }
                else if (majorNumberSh == 10)
                    getInformationMachineOsVersion = getInformationMachineOsVersion + " (Windows 10)";
            }

            return getInformationMachineOsVersion;
        }

        // Ta fram relevant och giltig vanlig IP-adress

        private string GetInformationIpAddress()
        {
            string[] ipArray;
            short startInt;
            string ipString;
            string newString, hostName = "";

            // If the host name lookup fails, the error is logged through SaveErrorLogEntry and ""
            // is returned.
            try
            {
                hostName = System.Net.Dns.GetHostName();
            }
            catch (Exception currentException)
            {
                DateTime currentTime = DateTime.Now;
                SaveErrorLogEntry(currentTime, "Exception on System::Net::Dns::GetHostName()", currentException.Message);
                return "";
            }

            System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(hostName);
            // The first address that looks like a dotted four-part address is returned.
            for (startInt = 0; startInt < hostEntry.AddressList.Length; startInt++)
            {
                ipString = hostEntry.AddressList[startInt].ToString();
                // Meeting the loopback entry ends the search with "", even if later entries exist.
                if (ipString == "127.0.0.1")
                    return "";

                // Dots become spaces so CountWords and GetWords can split the address into its
                // parts.
                newString = ipString.Replace(".", " ");
                if (CountWords(newString) == 4)
                {
                    ipArray = GetWords(newString);
                    if (ipArray[0].Length < 4 && ipArray[1].Length < 4 && ipArray[2].Length < 4 && ipArray[3].Length < 4)
                    {
                        try
                        {
                            // Each part must have at most three characters and parse as Int16. A
                            // parse failure skips this address and moves on to the next.
                            if (System.Convert.ToInt16(ipArray[0]) < 1000 && System.Convert.ToInt16(ipArray[1]) < 1000 && System.Convert.ToInt16(ipArray[2]) < 1000 && System.Convert.ToInt16(ipArray[3]) < 1000)
                                return ipString;
                        }
                        catch (Exception) { }
                    }
                }
            }

            return "";
        }

        // Sql strings

        // En del tecken behöver specialbehandlas för att inte krascha sql
        private string ProperSqlString(string text, int maxLength)
        {
            // null gives "". Otherwise single quotes become acute accents, braces become
            // parentheses, and the text is cut to maxLength characters.
            if (text == null)
                return "";
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);

            return text;
        }

        // En del tecken behöver specialbehandlas för att inte krascha sql
        private string ProperSqlString(string text)
        {
            // The very large length means no practical truncation.
            return ProperSqlString(text, 999999999);
        }

        // Avtalts-relaterade beräkningar

        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // The discount percentage becomes a factor. Example: 15 gives 0.85.
            discount = (100 - discount) / 100;
            // With whole-number intervals the price counts as yearly and is scaled by
            // intervals/12; with a day count it is scaled by days/366. The result is rounded to
            // hundredths with ToInt64. Example: price 1200, amount 2, no discount, 3 intervals
            // gives 600.
            double result;

            // Faktureringsperioden är i heltal, antingen månader eller år
            if (billIntervallDays < 1)
                result = (amount * billIntervall * price * discount) / 12;
            // Faktureringsperioden är i dagar
            else
                result = (amount * billIntervallDays * price * discount) / 366;

            // Returna resultatet av beräkningen
            return System.Convert.ToDouble(System.Convert.ToInt64(result * 100)) / 100;
        }
        
        private double CalculatePriceInclVat(double price, double vat)
        {
            // Adds VAT to a net price. Example: 100 at 25 gives 125.
            return ((vat + 100) * price) / 100;
        }

        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // Inverse of CalculatePriceInclVat. Example: 125 at 25 gives 100. No rounding is
            // applied.
            return (100 / (vat + 100)) * priceIncl;
        }

        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to hundredths. Example: 99.99 at 25 gives 24.9975, then
            // 2499.75, rounded to 2500, so 25.00.
            return System.Convert.ToDouble(System.Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }

        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: price 10.5, amount 3, discount 10 gives 31.5 × 0.9 = 28.35, rounded to
            // hundredths.
            return System.Convert.ToDouble(System.Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
        }

        // StringArray - Utökar en string array med "increase" antal nya arrayelement med ett värde på "" till
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            // A new array is returned, so callers must use the return value. Old items are copied,
            // and the added tail is "". increase must not be negative.
            int i;

            int len = oldArray.Length;
            string[] newArray = new string[len + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = "";

            return newArray;
        }

        // Int32 - Utökar en Int32 array med "increase" antal nya arrayelement med ett värde på 0 till
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            // Same pattern as IncreaseStringArray, with new elements set to 0.
            int i;

            int len = oldArray.Length;
            int[] newArray = new int[len + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;

            return newArray;
        }

        // Int16 - Utökar en Int16 array med "increase" antal nya arrayelement med ett värde på 0 till
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            // Same pattern for short arrays, with new elements set to 0.
            int i;

            int len = oldArray.Length;
            short[] newArray = new short[len + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;

            return newArray;
        }

        // Int64 - Utökar en Int64 array med "increase" antal nya arrayelement med ett värde på 0 till
        private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
        {
            // Same pattern for Int64 arrays, with new elements set to 0.
            int i;

            int len = oldArray.Length;
            Int64[] newArray = new Int64[len + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;

            return newArray;
        }

        // Utökar bool array med "increase" antal nya arrayelement med ett värde på false till
        private Boolean[] IncreaseBooleanArray(Boolean[] oldArray, int increase)
        {
            // Same pattern for bool arrays, with new elements set to false.
            int i;

            int len = oldArray.Length;
            Boolean[] newArray = new Boolean[len + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = false;

            return newArray;
        }

        // Utökar datetime arrayer (Date) med Increase - antal nya arrayelement med ett värde på DateTime.Now till
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i;

            int len = oldArray.Length;
            DateTime[] newArray = new DateTime[len + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
            {
                // DateTime.Now is read once per new element, so added entries may differ slightly
                // in time.
                DateTime dateTime = DateTime.Now;

                newArray[i] = dateTime;
            }

            return newArray;
        }

        // Utökar en double array med "increase" antal nya arrayelement med ett värde på 0 till
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            // Same pattern for double arrays, with new elements set to 0.
            int i;

            int len = oldArray.Length;
            double[] newArray = new double[len + increase];

            for (i = 0; i < oldArray.Length; i++)
                newArray[i] = oldArray[i];

            for (i = oldArray.Length; i < newArray.Length; i++)
                newArray[i] = 0;

            return newArray;
        }

        // Ta fram ett avtals slutdatum med hänsyn till ev. uppsägning
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, Boolean canceled, DateTime cancelDate, int cancelTime)
        {
            DateTime endDate;
            // An agreement that is not canceled gets an end 100 periods ahead, in effect far in
            // the future.
            if (canceled == false)
                return agreementStart.AddMonths(length * 100);
            else
            {
                // A canceled agreement starts from the end of its first period. cancelDate2 is the
                // cancel date plus the notice in months.
                endDate = agreementStart.AddMonths(length);
                DateTime cancelDate2 = cancelDate.AddMonths(cancelTime);
                // Each pass where the notice date is still past the end moves the end to the next
                // whole period, so the end becomes the first period boundary at or after the
                // notice date (at most 1000 periods). Example: length 12, notice ending at month
                // 17 gives an end at month 24.
                for (short i = 0; i < 999; i++)
                {
                    if (cancelDate2 > endDate)
                        endDate = agreementStart.AddMonths(length * (i + 2));
                }
                return endDate;
            }
        }

        // Skriv ett meddelande om användaren saknar behörighet
        private void NoUserAccessMessage()
        {
            string questionText;
            if (selectedLanguage == "en") questionText = "The user has no permission.";
            else if (selectedLanguage == "no") questionText = "Brukeren mangler tillatelse.";
            else if (selectedLanguage == "de") questionText = "Brugeren mangler tilladelse.";
            else if (selectedLanguage == "fi") questionText = "Käyttäjälle puuttuu lupa.";
            else questionText = "Användaren saknar behörighet.";

            // strStandard_Message is used as the dialog title.
            MessageBox.Show(questionText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // Bearbeta internetadressers namn
        private string GetStringFromInternetAddress(string address)
        {
            string finalAddress;

            // The original text is kept to return when nothing usable is extracted.
            string orginal = address;

            // Inga punkter finns i mejlet, return standardvärdet som den var från början
            if (address.Contains(".") == false)
                return address;

            // Ta bort "." i mejlen för att göra dem lättare att dela in i arrayer
            address = address.Replace(".", " ");

            // Ta bort alla tecken efter ett "@"-tecken
            for (short i = 0; i < address.Length; i++)
            {
                // Everything from the first "@" on is discarded.
                if (address.Substring(i, 1) == "@")
                {
                    address = address.Substring(0, i);
                    break;
                }
            }

            // I vissa fall kanske bara det enda som var med i mejlet var ett ".", return strängens originalvärde
            if (string.IsNullOrEmpty(address.Trim()) == true)
                return orginal;

            // Dela upp strängen i mindre delar
            string[] address1;
            // The remaining text is split by GetWords with a space separator.
            address1 = GetWords(address, " ");

            // Plocka ut alla strängar med fler än fyra tecken och klistra ihop en sammanställningssträng
            finalAddress = "";
            for (short i = 0; i <= address1.Length - 1; i++)
            {
                if (address1[i].Length > 4 && !address1[i].Contains(":") && !address1[i].Contains("/") && !address1[i].Contains(","))
                {
                    if (finalAddress != "")
                        finalAddress = finalAddress + " ";
                    finalAddress = finalAddress + address1[i];
                }
            }

            // Om ingen förändring har skett i strängen, return dess originalvärde
            if (finalAddress == "")
                return orginal;

            // Returnera den slutgiltiga strängen
            return finalAddress;
        }

       // Spara felmeddelanden på datorn
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            // Appends an entry to ErrorLog.bin in binDirectory. Up to maxSaveAttempts tries are
            // made, sleeping timeBetweenSaveLoad between them. The result is true on the first
            // success and false if every try fails.
            FileStream currentFileStream = null;
            BinaryWriter currentBinaryWriter;

            int saveAttempt = 0;
            while (saveAttempt < maxSaveAttempts)
            {
                try
                {
                    currentFileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    currentBinaryWriter = new BinaryWriter(currentFileStream);

                    // BinaryWriter writes each string length-prefixed, so a reader must read three
                    // strings per entry in this order.
                    currentBinaryWriter.Write(dateTime.ToString());
                    currentBinaryWriter.Write(internalError);
                    currentBinaryWriter.Write(exceptionError);

                    currentFileStream.Close();

                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // The stream may be null if opening failed; any exception from closing is
                        // swallowed so the retry can go on.
                        currentFileStream.Close();
                    }
                    catch (Exception) { }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                saveAttempt = saveAttempt + 1;
            }

            try
            {
                currentFileStream.Close();
            }
            catch (Exception) { }

            return false;
        }

        public void ProcessStart()
        {
            // Pair with ProcessStop, or the wait cursor stays on the form.
            Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            string decSeperator = "";
            // Converting 1.2 to text shows the culture's decimal separator, which is used when
            // parsing ConvertToPrice output.
            string tngDouble = System.Convert.ToString(1.2);

            if (tngDouble.Contains(",") == true) decSeperator = ",";
            if (tngDouble.Contains(".") == true) decSeperator = ".";

            // The VAT and net price are formatted by ConvertToPrice with false flags, and the
            // gross price with true as its third argument. Each is reparsed under the culture's
            // separator.
            dblVat = System.Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decSeperator).Replace(".", decSeperator));
            dblPriceExcl = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decSeperator).Replace(".", decSeperator));
            double dblRoundOff = System.Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decSeperator).Replace(".", decSeperator));
            // The round-off is the formatted gross amount minus the formatted VAT and net amounts.
            dblRoundOff = dblRoundOff - dblVat - dblPriceExcl;

            // Förhindra flyttalsfelberäkningar (bl.a. avrundningsfel överskridande 2 decimaler), genererar normalt värde för annars överfört som 0,010000001, 0,009999999, -0,010000001, -0,009999999 eller andra värden
            if (dblRoundOff > 0)
                dblRoundOff = dblRoundOff + 0.00001;
            else if (dblRoundOff < 0)
                dblRoundOff = dblRoundOff - 0.00001;

            return dblRoundOff;
        }

        // Kontrollera att endast tecken som är godkända i URL-er förekommer
        private Boolean CheckValidInternetCharacters(string pString, Boolean email)
        {
            byte tempLength;

            // Encoding.ASCII turns each non-ASCII character into 63 ("?"), which is in the
            // accepted list below.
            byte[] ASCIIValues = System.Text.Encoding.ASCII.GetBytes(pString);

            int i = 0;
            int len = ASCIIValues.Length;
            // Empty text passes as valid.
            if (i < len)
            {
                do
                {
                    // Each byte must be a period, a letter, a digit or one of the listed special
                    // codes. "@" (64) is accepted only when email is true, and space (32) is
                    // rejected.
                    tempLength = ASCIIValues[i];
                    // Punkt ASCII .
                    if (tempLength == 46)
                    {
                        // Fortsätt med programmenet
                    }
                    // Versaler A-Z
                    else if (tempLength > 64 && tempLength < 91)
                    {
                        // Fortsätt med programmenet
                    }
                    // Gemener a-z
                    else if (tempLength > 96 && tempLength < 123)
                    {
                        // Fortsätt med programmenet
                    }
                    // Siffror 0-9
                    else if (tempLength > 47 && tempLength < 58)
                    {
                        // Fortsätt med programmenet
                    }
                    // Specialtecken
                    else if (tempLength == 33 || (tempLength > 34 && tempLength < 40) || tempLength == 42 || tempLength == 43 || tempLength == 45 || tempLength == 47 || tempLength == 61 || tempLength == 63 || (tempLength == 64 && email == true) || (tempLength > 93 && tempLength < 97) || (tempLength > 122 && tempLength < 127) || tempLength == 140 || tempLength == 142 || tempLength == 156 || tempLength == 158 || tempLength == 159 || tempLength > 191)
                    {
                        // Fortsätt med programmenet
                    }
                    // Återgå - Godkända tecken finns ej
                    else
                        return false;

                    i = i + 1;
                }
                while (i < len);
            }

            return true;
        }

        // Kontrollera att endast tecken som är godkända i URL-er förekommer
        private Boolean CheckValidInternetCharacters(string pString)
        {
            // The one-argument form allows "@".
            return CheckValidInternetCharacters(pString, true);
        }

        // Sätt progressiv inkrementation på en NumericUpDown
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            decimal thousand = 1000;
            decimal hundred = 100;
            decimal ten = 10;

            decimal level1 = 20;
            decimal level2 = 200;
            decimal level3 = 2000;
            decimal level4 = 20000;
            decimal level5 = 200000;

            // The step grows tenfold per band: below 20 it is 1, below 200 it is 10, below 2000 it
            // is 100, below 20000 it is 1000, and below 200000 it is 10000. Example: 150 gives 10.
            // At 200000 or above the existing Increment is left unchanged.
            if (numericUpDown.Value < level1)
            {
                decimal increment = 1;
                numericUpDown.Increment = increment;
            }
            else if (numericUpDown.Value < level2)
            {
                decimal increment = ten;
                numericUpDown.Increment = increment;
            }
            else if (numericUpDown.Value < level3)
            {
                decimal increment = hundred;
                numericUpDown.Increment = increment;
            }
            else if (numericUpDown.Value < level4)
            {
                decimal increment = thousand;
                numericUpDown.Increment = increment;
            }
            else if (numericUpDown.Value < level5)
            {
                decimal increment = ten * thousand;
                numericUpDown.Increment = increment;
            }
        }
    }
}
