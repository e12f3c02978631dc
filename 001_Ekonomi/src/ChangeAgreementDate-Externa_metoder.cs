/*
 * Helpers for the ChangeAgreementDate form. They cover keeping a window inside the screens' work
 * area and rescaling its minimum size, computing a modulus-11 check digit, and filtering digits
 * out of text into integer or decimal strings with optional clamping. They also remove selected
 * list rows, describe the OS version and local IPv4 address, do agreement, VAT and service price
 * arithmetic, grow arrays, and find agreement end dates. The rest append error entries to a binary
 * log, switch the cursor, check internet-address characters, tune NumericUpDown steps and strip
 * leading zeros. Most methods stand alone and share only form fields such as selectedLanguage,
 * autoScaleRatioX/Y, binDirectory, maxSaveAttempts, timeBetweenSaveLoad and colorChangedText.
 * GetInformationIpAddress writes its failure to the error log through SaveErrorLogEntry.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ChangeAgreementDate : Form
    {
        /******************************************************************/
        /*                     Denna metod kontrollerar att form:en       */
        /*                     fortfarande är synlig på skärmen           */
        /******************************************************************/
        private void CheckFormValues(Form form, double ratioX, double ratioY)
        {
            // visible only serves as the value compared with screen.Primary, so the loop below
            // reads its height from the primary screen.
            bool visible=true;

            int totalWidth;
            // totalHeight keeps 700 if no screen reports itself as primary. totalWidth adds up
            // every screen's working-area width, so two 1920-wide screens give 3840, while the
            // height comes from the primary screen alone.
            int totalHeight=700;
            totalWidth=0;
            foreach (var screen in Screen.AllScreens)
            {
                // Screens to the left of or above the primary one still add to the width sum, but
                // their height is never used.
                if (screen.Primary == visible)
                {
                    totalHeight = screen.WorkingArea.Height;
                }
                totalWidth = screen.WorkingArea.Width + totalWidth;
            }

            //							*************************
            //							*  K O N T R O L L   1  *
            //							*  Kontroll 1 ska säkerställa att formen är synlig, om inte valideras åter till standardvärden Left = 3, Top = 3
            //							*************************
            if (totalWidth < form.Location.X + 3 || totalHeight < form.Location.Y + 3)
            {
                // The message is chosen from selectedLanguage, and any code not matched falls
                // through to the Swedish text.
                string text;
                //							*************
                //							*  ENGLISH  *
                //							*************
                if (selectedLanguage == "en") { text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?"; }

                //							*************
                //							*  NORWAY   *
                //							*************
                else if (selectedLanguage == "no") { text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?"; }

                //							**************
                //							*  DANISH    *
                //							**************
                else if (selectedLanguage == "de") { text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?"; }

                //							**************
                //							*  FINNISH    *
                //							**************
                else if (selectedLanguage == "fi") { text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?"; }

                //							*************
                //							*  SWEDISH  *
                //							*************
                else { text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?"; }

                // The question is owned by this form, and its caption comes from GetMessageTitle
                // applied to the same text.
                DialogResult answer = MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Any answer other than No moves the form to (3,3). No returns at once and skips
                // the edge clamping and the minimum-size scaling below.
                if (answer != DialogResult.No)
                {
                    form.Location = new Point(3, 3);
                }
                else { return; }
            }

            //							*************************
            //							*  K O N T R O L L   2  *
            //							*  Se till att använd yta begränsas och balanseras inom god begränsad yta
            //							*************************
            int tempValue;
            // If the right edge is past the summed width, the form is shifted left so it ends at
            // totalWidth, but never left of x = 3. Example: totalWidth 1920, Width 800, X 1500
            // gives X = 1120.
            if (form.Location.X + form.Width > totalWidth)
            {
                tempValue = totalWidth - form.Width;
                if (tempValue < 3) { tempValue = 3; }
                form.Location = new Point(tempValue, form.Location.Y);
            }
            // The bottom edge gets the same treatment. Example: totalHeight 1040 and a
            // 1200-pixel-tall form gives 1040 − 1200 = −160, which is raised to 3.
            if (form.Location.Y + form.Height > totalHeight)
            {
                tempValue = totalHeight - form.Height;
                if (tempValue < 3) { tempValue = 3; }
                form.Location = new Point(form.Location.X, tempValue);
            }
            // VirtualScreen.Left and Top are negative when a screen sits left of or above the
            // primary one. A position beyond those bounds is reset to 3 on that axis only.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) { form.Location = new Point(3, form.Location.Y); }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) { form.Location = new Point(form.Location.X, 3); }
            // These size checks compare and set the size of form. The new size is the
            // usable area minus 6 pixels, but not below MinimumSize.
            if (form.Width > totalWidth)
            {
                // Example: totalWidth 1920 and Width 2000 gives 1914, unless MinimumSize.Width is
                // larger, in which case the minimum wins.
                tempValue = totalWidth - 6;
                if (tempValue < form.MinimumSize.Width) { tempValue = form.MinimumSize.Width; }
                form.Size = new Size(tempValue, form.Height);
            }
            if (form.Height > totalHeight)
            {
                tempValue = totalHeight - 6;
                if (tempValue < form.MinimumSize.Height) { tempValue = form.MinimumSize.Height; }
                form.Size = new Size(form.Width, tempValue);
            }

            //							******************************************
            //							*  K O N T R O L L   3  *
            //							*  MinimumSize ska appJusteras om storleksändring skett på formen
            //							******************************************
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1)
            {
                // Equal minimum and maximum on both axes mean a fixed-size form, so nothing is
                // rescaled.
                if (form.MinimumSize.Width == form.MaximumSize.Width && form.MinimumSize.Height == form.MaximumSize.Height) { }
                else
                {
                    // Only the share ratioX of the extra auto-scaling is applied. Example:
                    // autoScaleRatioX 1.5 and ratioX 0.25 give 1.125. With the one-argument
                    // overload, ratioY 0.5 and autoScaleRatioY 1.5 give 1.25.
                    double xRatio = (autoScaleRatioX - 1) * ratioX + 1;
                    double yRatio = (autoScaleRatioY - 1) * ratioY + 1;
                    int width = form.MinimumSize.Width;
                    int height = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width)
                    {
                        // Convert.ToInt32 rounds to the nearest integer, with ties to even.
                        // Example: 400 × 1.125 = 450.
                        width = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * xRatio);
                        // The cap is applied only when a maximum is set, because a MaximumSize of
                        // 0 means no limit in Windows Forms.
                        if (width > form.MaximumSize.Width) { if (form.MaximumSize.Width > 0) { width = form.MaximumSize.Width; } }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height)
                    {
                        height = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * yRatio);
                        if (height > form.MaximumSize.Height) { if (form.MaximumSize.Height > 0) { height = form.MaximumSize.Height; } }
                    }
                    // An axis whose minimum equals its maximum keeps its old minimum, because
                    // width and height start from the current MinimumSize.
                    form.MinimumSize = new Size(width, height);
                }
            }
        }
        /// <summary>
        /// The default weights apply a quarter of the extra horizontal scaling and half of the
        /// vertical scaling.
        /// </summary>
        private void CheckFormValues(Form form)
        {
            CheckFormValues(form, 0.25, 0.5);
        }

        /******************************************************************/
        /*                     Denna Metod kalkylerar kontrolldigit        */
        /******************************************************************/
        private string GetMod11(string number, string multipliers, string charX)
        {
            // Both inputs are cut down to digits, so spaces or dashes in either one are ignored.
            // An input with no digits at all returns "".
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if (string.IsNullOrEmpty(number)) { return ""; }

            int i, j, workValue;
            short accumulated;
            int[] number2;
            double reminder;
            string result;

            //double multipliers-arrayen till dess längden når över totala längden av numbers
            if (multipliers.Length > 0)
            {
                j = 0;
                // Doubling the pattern until it is longer than the number means every digit
                // position has a weight. For example, pattern "21" with 5 digits becomes
                // "21212121".
                while (multipliers.Length < number.Length)
                {
                    multipliers = multipliers + multipliers;
                    j = j + 1;
                }
            }

            //creating work arrays
            number2 = new int[number.Length];

            //the number-array and the multiplier-array must have the same length, so any numberarray missing element is filled with zeroes
            i = 0;
            while (i < number2.Length) { number2[i] = 0; i = i + 1; }

            j = 0;
            while (j < number.Length)
            {
                // Digits are stored reversed, so number2[0] is the rightmost digit. Example:
                // "1234" becomes {4,3,2,1}, and weights are applied from the right.
                number2[j] = System.Convert.ToInt32(number.Substring(number.Length - j - 1, 1));
                j = j + 1;
            }

            // With no pattern, the weights cycle 2,3,4,5,6,7,2,… from the rightmost digit.
            // Example: "1234" gives 4·2 + 3·3 + 2·4 + 1·5 = 30.
            accumulated = 2;
            workValue = 0;

            if (multipliers == "")
            {
                j = 0;
                while (j < number2.Length)
                {
                    workValue = ((number2[j] * accumulated) + workValue);
                    accumulated = (short)(accumulated + 1);
                    accumulated = (accumulated <= 7) ? (short)accumulated : (short)(2);
                    j = j + 1;
                }
            }
            else
            {
                i = 0;
                while (i < number2.Length)
                {
                    // Weight i is the i-th character of the doubled pattern, counted from the
                    // left, and it multiplies the i-th digit from the right. Example: pattern "21"
                    // with number "123" gives 3·2 + 2·1 + 1·2 = 10.
                    workValue = (System.Convert.ToInt32(multipliers.Substring(i, 1)) * number2[i]) + workValue;
                    i = (short)(i + 1);
                }
            }

            // The remainder is taken as the fractional part of workValue / 11. A fraction near
            // zero means the sum divides evenly by 11, and the check digit is "0".
            reminder = (double)workValue / 11;
            reminder = reminder - ((double)(workValue / 11));
            if (reminder < 0.001 && reminder > -0.001) { return "0"; }

            // The result is 11 minus the remainder. Example: 30 / 11 leaves fraction 0.727…, which
            // times 11 is 8, and 11 − 8 = 3, so "3". Convert.ToInt16 rounds away the floating
            // error, and remainder 1 yields 10, which is reported as charX.
            reminder = (11 - (reminder * 11));
            if ((System.Convert.ToInt16(reminder) == 10)) { return charX; }

            result = System.Convert.ToInt16(reminder).ToString(); return result;
        }
        private string GetMod11(string number, string multipliers)
        {
            return GetMod11(number, multipliers, "X");
        }
        /// <summary>
        /// Uses the cycling 2–7 weights and reports a check value of 10 as "X".
        /// </summary>
        private string GetMod11(string number)
        {
            return GetMod11(number, "", "X");
        }

        /******************************************************************/
        /*                     Denna metod extraherar antalet siffror      */
        /*                     i en textsträng                             */
        /******************************************************************/
        private string GetIntFromString(string @string, bool allowNegative)
        {
            // This resolves to the (string, bool, long) overload with max 0. That produces min 0
            // as well, so the digits and any allowed leading minus come back unclamped.
            return GetIntFromString(@string, allowNegative, 0);
        }

        private string GetIntFromString(string @string)
        {
            // Digits only: no minus sign is accepted and no range is applied.
            return GetIntFromString(@string, false, 0, 0);
        }

        private string GetIntFromString(string @string, bool allowNegative, long max, long min)
        {
            bool positive = true;
            bool negativ;
            short i;
            string character;
            string result;
            long workvalue;
            // A negative min, or allowNegative, is what allows a leading minus. It is accepted
            // only as the very first character after trimming.
            if (min < 0 || allowNegative) { negativ = true; } else { negativ = false; }
            // Trimming first means leading spaces don't stop a minus at position 0. Every other
            // non-digit is dropped and the remaining digits are joined. Example: "12 a34" gives
            // "1234", "-5" gives "-5" when negatives are allowed, and "5-3" gives "53".
            @string = @string.Trim();
            result = "";
            for (i = 0; i < @string.Length; i++)
            {
                character = @string.Substring(i, 1);
                if (character == "0" ||
                    character == "1" ||
                    character == "2" ||
                    character == "3" ||
                    character == "4" ||
                    character == "5" ||
                    character == "6" ||
                    character == "7" ||
                    character == "8" ||
                    character == "9" ||
                    (character == "-" && negativ == positive && i == 0))
                { result = result + character; }
            }

            // Clamping runs only when a positive max or a negative min is given. Example: "abc123"
            // with max 100 gives "100".
            if (max > 0 || min < 0)
            {
                workvalue = 0;
                // An empty or lone "-" result, or one too long for Int64, fails to parse and
                // counts as 0. So with clamping active, a text without digits returns "0".
                try { workvalue = System.Convert.ToInt64(result); }
                catch (Exception) { }
                if (workvalue > max) { workvalue = max; }
                else if (workvalue < min) { workvalue = min; }
                result = workvalue.ToString();
            }

            return result;
        }
        private string GetIntFromString(string @string, bool allowNegative, long max)
        {
            bool positive = true;
            // allowNegative makes the range symmetric, so max 50 gives −50…50. A max of 0 gives
            // min 0, which means no clamping.
            if (allowNegative == positive) { return GetIntFromString(@string, true, max, -max); }
            else { return GetIntFromString(@string, allowNegative, max, 0); }
        }


        /******************************************************************/
        /*                     Denna metod extraherar antalet siffror      */
        /*                     i en textsträng                             */
        /******************************************************************/
        private string GetDoubleFromString(string @string, bool allowNegative)
        {
            // With max 0 the text is only filtered, never parsed or clamped.
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string)
        {
            return GetDoubleFromString(@string, false, 0);
        }
        private string GetDoubleFromString(string @string, bool allowNegative, double max)
        {
            // Only the first comma or period is kept and later ones are dropped. Example:
            // "1.234,5" becomes "1.2345".
            bool kommaAlreadyAdded = false;
            bool positive = true;
            @string = @string.Trim();
            string character, numberString = "", testString;
            double numberDouble;
            short i;
            double doubleValue;
            for (i = 0; i < @string.Length; i++)
            {
                character = @string.Substring(i, 1);
                if (character == "0" ||
                    character == "1" ||
                    character == "2" ||
                    character == "3" ||
                    character == "4" ||
                    character == "5" ||
                    character == "6" ||
                    character == "7" ||
                    character == "8" ||
                    character == "9" ||
                    (character == "-" && allowNegative == positive && i == 0))
                { numberString = numberString + character; }
                else if ((character == "," || character == ".") && !kommaAlreadyAdded)
                {
                    numberString = numberString + character;
                    kommaAlreadyAdded = true;
                }
            }

            // A max of 0 returns the filtered text unchanged, including its original separator
            // character.
            if (max != 0)
            {
                //Kollar räknareformat
                testString = ((double)12.34).ToString();
                if (testString.Contains(","))
                {
                    //har kommatecken
                    numberString = numberString.Replace(".", ",");
                }
                else if (testString.Contains("."))
                {
                    //har punkt
                    numberString = numberString.Replace(",", ".");
                }

                numberDouble = 0;
                // Text that won't parse, such as "", "-" or ",", becomes 0.
                try { numberDouble = System.Convert.ToDouble(numberString); }
                catch (Exception) { }
                // Values are capped at max. With allowNegative the floor is −max, otherwise
                // negatives become 0. Example: "2,5" with max 2 gives 2.
                if (numberDouble > max) { numberDouble = max; }
                if (allowNegative == positive)
                {
                    doubleValue = -max;
                    if (numberDouble < doubleValue) { numberDouble = doubleValue; }
                }
                else
                {
                    if (!allowNegative && numberDouble < 0)
                    {
                        numberDouble = 0;
                    }
                }
                // The clamped number is formatted back with the culture's separator.
                numberString = numberDouble.ToString();
            }

            return numberString;
        }
        private bool CheckIntString(string @string)
        {
            byte correct;
            short j;
            string substr;
            short slask;
            // Short strings must parse as Int64 and be greater than zero, so "0", "-5" and ""
            // return false.
            if (@string.Length < 12)
            {
                try
                {
                    if (System.Convert.ToInt64(@string) > 0) { correct = 1; }
                    else { correct = 0; }
                }
                catch (Exception) { return false; }
            }
            else
            {
                //Det är en lång sifferföljd som kontroll elnr och VAT-nr mm, denna ska valideras bit för bit
                slask = (short)((@string.Length / 10) + 1);
                // Long strings are checked in 10-character chunks, and there are length / 10 + 1
                // of them. The 21 appended zeros let the last chunk reach 10 characters. Example:
                // 15 characters gives chunks 0–9 and 10–19, where the second holds 5 digits and 5
                // padding zeros.
                @string = @string + "000000000000000000000";
                for (j = 0; j < slask; j++)
                {
                    substr = @string.Substring(j * 10, 10);
                    try { System.Convert.ToInt64(substr); }
                    catch (Exception) { return false; }
                }
                return true;
            }

            if (correct == 0) return false; else return true;
        }

        /******************************************************************/
        /*                     Denna Metod Tar bort markerade rader        */
        /*                     i ListViewn                                 */
        /******************************************************************/
        private void RemoveSelectedItems(ListView listView)
        {
            bool selected = true;
            int x, activeItemAfterRemoval;
            // Starting from the last index means that, if nothing is selected, the last item ends
            // up selected afterwards.
            activeItemAfterRemoval = listView.Items.Count - 1;
            // Walking backwards keeps RemoveAt from shifting the indexes of items not yet visited.
            // activeItemAfterRemoval ends as the lowest removed index.
            for (x = listView.Items.Count - 1; x > -1; x--)
            {
                if (listView.Items[x].Selected == selected)
                {
                    activeItemAfterRemoval = (x < activeItemAfterRemoval) ? x : activeItemAfterRemoval;
                    listView.Items.RemoveAt(x);
                }
            }
            // The item that now sits at the lowest removed position is selected, or the last item
            // if that position is past the end. Example: with 5 items and indexes 1 and 3 removed,
            // 3 items remain and index 1 is selected.
            if (listView.Items.Count >= 1)
            {
                if ((listView.Items.Count - 1) < activeItemAfterRemoval) { listView.Items[listView.Items.Count - 1].Selected = true; }
                else { listView.Items[activeItemAfterRemoval].Selected = true; }
                // This gives the list focus so the new selection is visible to the user.
                listView.Select();
            }
        }

        /******************************************************************/
        /*                     Denna metod extraherar information om       */
        /*                     windows operativsystemversion                */
        /******************************************************************/
        private string GetInformationOsVersion()
        {
            string osType;
            short majorVersion;
            short minorVersion;
            short buildVersion;
            int revisionVersion;
            OperatingSystem thisOsInfo = Environment.OSVersion;
            System.PlatformID platform;
            System.Version version;
            string[] strings;

            // The platform name forms the start of the returned text, and any value not listed
            // below is reported as "WinCE".
            platform = thisOsInfo.Platform;

            // Determine whether this is an NT or a 98 OS.
            if (platform == PlatformID.Win32NT) { osType = "Win32NT"; }
            else if (platform == PlatformID.Win32S) { osType = "Win32S"; }
            else if (platform == PlatformID.Win32Windows) { osType = "Win32Windows"; }
            else { osType = "WinCE"; }

            version = thisOsInfo.Version;
            if (version != null)
            {
                // The (short) casts keep the low 16 bits of each number.
                buildVersion = (short)version.Build;
                majorVersion = (short)version.Major;
                minorVersion = (short)version.Minor;
                revisionVersion = version.Revision;
                // The text is built as "<platform> major.minor.revision.build", with revision
                // placed before build.
                strings = new string[9];
                strings[0] = osType;
                strings[1] = " ";
                strings[2] = majorVersion.ToString();
                strings[3] = ".";
                strings[4] = minorVersion.ToString();
                strings[5] = ".";
                strings[6] = revisionVersion.ToString();
                strings[7] = ".";
                strings[8] = buildVersion.ToString();
                osType = String.Concat(strings);


                //Filtrerar ut kompletta versionen av operativsystemet 
                if (majorVersion == 4)
                {
                    // A release label is added only for the listed major/minor pairs, some of
                    // which also need a specific build. Other combinations keep just the numeric
                    // text.
                    if (minorVersion == 1)
                        osType = osType + " (WinNT)";
                    else if (minorVersion == 10)
                        osType = osType + " (Windows 98)";
                    else if (minorVersion == 90)
                        osType = osType + " (Windows Me)";
                }
                else if (majorVersion == 5)
                {
                    if (minorVersion == 0)
                    {
                        osType = osType + " (Windows 2000)";
                    }
                    else if (minorVersion == 1)
                    {
                        if (buildVersion == 2600)
                        {
                            osType = osType + " (Windows XP)";
                        }
                    }
                    else if (minorVersion == 2)
                    {
                        if (buildVersion == 3790)
                        {
                            osType = osType + " (Windows XP 64-bit)";
                        }
                    }
                }
                else if (majorVersion == 6)
                {
                    if (minorVersion == 0)
                    {
                        if (buildVersion == 6000)
                        {
                            osType = osType + " (Vista / Win2008Server)";
                        }
                    }
                    else if (minorVersion == 1)
                    {
                        // This branch accepts any build from 7600 up, while the other build checks
                        // need an exact match.
                        if (buildVersion >= 7600)
                        {
                            osType = osType + " (Windows 7 / Win2008Server R2)";
                        }
                    }
                    else if (minorVersion == 2)
                    {
                        osType = osType + " (Windows 8 / Win2012Server)";
                    }
                    else if (minorVersion == 3)
                    {
                        osType = osType + " (Windows 8.1 / Win2012Server R2)";
                    }
                }
                else if (majorVersion == 10)
                {
                    // Major version 10 is labelled whatever its minor and build numbers are.
                    osType = osType + " (Windows 10)";
                }
            }

            return osType;
        }

        /******************************************************************/
        /*                     Denna metod extraherar datorns IP adress    */
        /******************************************************************/
        private string GetInformationIpAddress()
        {
            string[] intArray;
            short i;
            string ipTemp;
            System.Net.IPHostEntry myIpHostEntry;
            string myip = "", hostname = "", tempValue;
            DateTime tid;
            // If the host name lookup throws, the message is written to the error log with the
            // current time and "" is returned.
            try { hostname = System.Net.Dns.GetHostName(); }
            catch (Exception exception)
            {
                tid = DateTime.Now;
                SaveErrorLogEntry(tid, "Exception on System::Net::Dns::GetHostName()", exception.Message);
                return "";
            }
            myIpHostEntry = System.Net.Dns.GetHostEntry(hostname);
            for (i = 0; i < myIpHostEntry.AddressList.Length; i++)
            {
                ipTemp = myIpHostEntry.AddressList[i].ToString();
                // A loopback entry found before any accepted address ends the search with "".
                if (ipTemp == "127.0.0.1") return "";

                // Dots become spaces so CountWords and GetWords can split an IPv4 address into
                // four octets. Entries without dots never produce four words and are skipped.
                tempValue = ipTemp.Replace(".", " ");
                if (CountWords(tempValue) == 4)
                {
                    intArray = GetWords(tempValue);
                    // Each part must be at most three characters and parse as a number under 1000.
                    // A parse failure skips the entry, and the first entry that passes is
                    // returned.
                    if (intArray[0].Length < 4 && intArray[1].Length < 4 && intArray[2].Length < 4 && intArray[3].Length < 4)
                    {
                        try
                        {
                            if (System.Convert.ToInt16(intArray[0]) < 1000 && System.Convert.ToInt16(intArray[1]) < 1000 && System.Convert.ToInt16(intArray[2]) < 1000 && System.Convert.ToInt16(intArray[3]) < 1000)
                            {
                                myip = ipTemp; return myip;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }

            return "";
        }

        /******************************************************************/
        /*                     Denna metod förhindrar SQL injection        */
        /*                     d v s den serverar bort riskfyllda tkn      */
        /******************************************************************/
        private string ProperSqlString(string text, int maxLength)
        {
            // A null input returns "" instead of throwing.
            if (text == null) return "";

            // Apostrophes become acute accents and curly braces become parentheses. The text is
            // then cut to maxLength characters.
            text = text.Replace("'", "´"); 
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");

            if (text.Length > maxLength) { text = text.Substring(0, maxLength); }

            return text;
        }
        private string ProperSqlString(string text)
        {
            // The very large limit means the text is in practice never truncated.
            return ProperSqlString(text, 999999999);
        }

        /******************************************************************/
        /*                     Denna metod extraherar avtalsbelopp         */
        /******************************************************************/
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
        {
            // A percentage discount becomes a factor, so 15 becomes 0.85.
            discount = (100 - discount) / 100;
            double result;
            // Below one day the interval counts months against a yearly price: amount × months ×
            // price × factor / 12. Example: price 1200, amount 2, discount 10, 3 months gives 540.
            // Otherwise the interval counts days over 366, so 2 units, 30 days and price 366 give
            // 60.
            if (billIntervallDays < 1)
            {
                result = (amount * billIntervall * price * discount) / 12;
            }
            else
            {
                result = (amount * billIntervallDays * price * discount) / 366;
            }

            // Multiplying by 100, converting to Int64 (nearest value, ties to even) and dividing
            // by 100 rounds the result to whole hundredths.
            return (System.Convert.ToDouble(System.Convert.ToInt64(result * 100))) / 100;
        }

        /******************************************************************/
        /*                     Denna metod extraherar belopp inkl moms     */
        /******************************************************************/
        private double CalculatePriceInclVat(double price, double vat)
        {
            // Example: price 100 at 25 % VAT gives 125.
            return ((vat + 100) * price) / 100;
        }

        /******************************************************************/
        /*                     Denna metod extraherar belopp exkl moms     */
        /******************************************************************/
        private double CalculatePriceExclVat(double priceIncl, double vat)
        {
            // This reverses CalculatePriceInclVat, so 125 at 25 % gives 100.
            return (100 / (vat + 100)) * priceIncl;
        }

        /******************************************************************/
        /*                     Denna metod extraherar momsbelopp           */
        /******************************************************************/
        private double CalculateVat(double price, double vat)
        {
            // The VAT amount is rounded to hundredths in the same way. Example: 80 at 25 % gives
            // 20.
            return (System.Convert.ToDouble(System.Convert.ToInt64(((price * vat) / 100) * 100))) / 100;
        }

        /******************************************************************/
        /*                     Denna metod extraherar belopp               */
        /*                     för kalkylering av serviceavtal             */
        /******************************************************************/
        private double CalculateServicePrice(double price, double amount, double discount)
        {
            // Example: 3 × 19.99 with a 10 % discount gives 53.973, which is stored as 53.97.
            return (System.Convert.ToDouble(System.Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100))) / 100;
        }

        /******************************************************************/
        /*                     Denna Metod ökar arrayens storlek           */
        /******************************************************************/
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            // A new array is returned and the old one is left as it was, so callers must use the
            // returned reference. increase must not be negative, or the copy loop runs past the
            // shorter new array.
            int j, i;
            string[] newArray;
            int size = oldArray.Length;

            newArray = new string[size + increase];
            i = 0;
            while (i < oldArray.Length) { newArray[i] = oldArray[i]; i = i + 1; }
            j = oldArray.Length;

            // Sets all new elements to empty strings
            while (j < newArray.Length) { newArray[j] = ""; j = j + 1; }
            return newArray;
        }
        /// <summary>
        /// Same pattern as IncreaseStringArray, with new slots set to 0.
        /// </summary>
        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int j, i;
            int[] newArray;
            int size = oldArray.Length;
            newArray = new int[size + increase];
            i = 0;
            while (i < oldArray.Length) { newArray[i] = oldArray[i]; i = i + 1; }
            j = oldArray.Length;

            while (j < newArray.Length) { newArray[j] = 0; j = j + 1; }
            return newArray;
        }

        /// <summary>
        /// Same pattern for short arrays, with new slots set to 0.
        /// </summary>
        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int j, i;
            short[] newArray;
            int size = oldArray.Length;

            newArray = new short[size + increase];
            i = 0;
            while (i < oldArray.Length) { newArray[i] = oldArray[i]; i = i + 1; }
            j = oldArray.Length;

            while (j < newArray.Length) { newArray[j] = 0; j = j + 1; }
            return newArray;
        }
        /// <summary>
        /// Same pattern for long arrays, with new slots set to 0.
        /// </summary>
        private long[] IncreaseInt64Array(long[] oldArray, int increase)
        {
            int j, i;
            long[] newArray;
            int size = oldArray.Length;
            newArray = new long[size + increase];
            i = 0;
            while (i < oldArray.Length) { newArray[i] = oldArray[i]; i = i + 1; }
            j = oldArray.Length;
            while (j < newArray.Length) { newArray[j] = 0; j = j + 1; }
            return newArray;
        }

        /// <summary>
        /// Same pattern for bool arrays, with new slots set to false.
        /// </summary>
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int i;
            bool[] newArray;
            int size = oldArray.Length;
            newArray = new bool[size + increase];
            i = 0;
            while (i < oldArray.Length) { newArray[i] = oldArray[i]; i = i + 1; }
            i = oldArray.Length;
            while (i < newArray.Length) { newArray[i] = false; i = i + 1; }
            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int i;
            DateTime tempDate;
            DateTime[] newArray;
            int size = oldArray.Length;
            newArray = new DateTime[size + increase];
            i = 0;
            while (i < oldArray.Length) { newArray[i] = oldArray[i]; i = i + 1; }
            i = oldArray.Length;
            // Each new slot reads DateTime.Now on its own, so the filled values can differ by a
            // few ticks.
            while (i < newArray.Length) { tempDate = DateTime.Now; newArray[i] = tempDate; i = i + 1; }
            return newArray;
        }

        /// <summary>
        /// Same pattern for double arrays, with new slots set to 0.
        /// </summary>
        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int i;
            double[] newArray;
            int size = oldArray.Length;
            newArray = new double[size + increase];
            i = 0;
            while (i < oldArray.Length) { newArray[i] = oldArray[i]; i = i + 1; }
            i = oldArray.Length;
            while (i < newArray.Length) { newArray[i] = 0; i = i + 1; }
            return newArray;
        }

        /******************************************************************/
        /*                     Denna metod kalkylerar avtalslngden         */
        /******************************************************************/
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            // An agreement that isn't cancelled is given an end 100 periods after its start.
            // Example: length 12 gives 1200 months.
            if (!canceled) { return agreementStart.AddMonths(100 * length); }

            short counter;
            // tempDate1 is the end of the first period, and tempDate2 is the cancellation date
            // plus the notice months.
            DateTime tempDate1 = agreementStart.AddMonths(length);
            DateTime tempDate2 = cancelDate.AddMonths(cancelTime);

            // The loop always runs 999 times. While the notice date is later than the current end,
            // the end moves to the next whole period. Example: start S, length 12, notice S+30
            // gives S+24, then S+36, where it stays. An end equal to the notice date is not
            // extended.
            for (counter = 0; counter < 999; counter++)
            {
                if (tempDate2 > tempDate1) { tempDate1 = agreementStart.AddMonths(length * (counter + 2)); }
            }
            return tempDate1;
        }

        /******************************************************************/
        /*                     Denna metod skriver ut meddelande om        */
        /*                     saknad användarbehörighet                   */
        /******************************************************************/
        private void NoUserAccessMessage()
        {
            // The text is chosen from selectedLanguage, with the Swedish text as fallback.
            string tempMessage;
            //								*************
            //								*  ENGLISH  *
            //								*************
            if (selectedLanguage == "en") { tempMessage = "The user has no permission."; }

            // ***************NORWAY***************
            else if (selectedLanguage == "no") { tempMessage = "Brukeren mangler tillatelse."; }

            // **************DENMARK***************
            else if (selectedLanguage == "de") { tempMessage = "Brugeren mangler tilladelse."; }

            // **************FINLAND***************
            else if (selectedLanguage == "fi") { tempMessage = "Käyttäjälle puuttuu lupa."; }

            // *************SWEDISH****************
            else { tempMessage = "Användaren saknar behörighet."; }

            // The caption comes from strStandard_Message.
            MessageBox.Show(tempMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /******************************************************************/
        /*                     Denna metod extraherar de ord i en          */
        /*                     internetadress (före @) som är längre än    */
        /*                     fyra tecken och saknar : / och ,            */
        /*                     Hittas inga returneras adressen oförändrad  */
        /******************************************************************/
        private string GetStringFromInternetAddress(string address)
        {
            short j;
            string result, testString;
            string[] strings;
            testString = address;
            // An address without any dot is returned unchanged.
            if (!address.Contains(".")) { return address; }

            // Dots become spaces so that the name parts can be split into words.
            address = address.Replace(".", " ");

            // Everything from the first "@" onward is cut off, so an e-mail address keeps only its
            // local part.
            for (j = 0; j < address.Length; j++)
            {
                if (address.Substring(j, 1) == "@")
                {
                    address = address.Substring(0, j);
                    break;
                }
            }

            // If nothing is left before the "@", the original address is returned.
            if (string.IsNullOrEmpty(address.Trim())) { return testString; }

            strings = GetWords(address, " ");

            result = "";
            for (j = 0; j < strings.Length; j++)
            {
                if (strings[j].Length > 4 && !strings[j].Contains(":") && !strings[j].Contains("/") && !strings[j].Contains(","))
                {
                    if (result != "") { result = result + " "; }
                    result = result + strings[j];
                }
            }
            // If no word qualifies, the original, unmodified address is returned.
            if (result == "") { return testString; }
            return result;
        }

        /******************************************************************/
        /*                     Denna metod sparar felmeddelande i          */
        /*                     binär-felfilen som senare kompletteras till */
        /*                     viss Log-fil... Dvs vi har interna problem  */
        /******************************************************************/
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream myFile = null;
            BinaryWriter myBinaryWriter;
            int i = 0;

            // Up to maxSaveAttempts tries are made, and a value of zero or less returns false
            // without writing anything. After each failure the method waits timeBetweenSaveLoad
            // milliseconds on the calling thread before retrying.
            while (i < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Append creates the file if it is absent and writes at its end, so
                    // entries pile up.
                    myFile = new System.IO.FileStream(binDirectory + "ErrorLog.bin", System.IO.FileMode.Append);

                    myBinaryWriter = new System.IO.BinaryWriter(myFile);

                    // Each entry is three strings: the culture-formatted time, the internal text
                    // and the exception text. BinaryWriter stores each one with a length prefix,
                    // so readers must use BinaryReader.ReadString three times per entry.
                    myBinaryWriter.Write(dateTime.ToString());
                    myBinaryWriter.Write(internalError);
                    myBinaryWriter.Write(exceptionError);

                    myFile.Close();
                    return true;
                }
                catch (Exception)
                {
                    // myFile can still be null or already closed here, and any exception from
                    // closing it is ignored.
                    try { myFile.Close(); }
                    catch (Exception) { }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                i = i + 1;
            }

            try { myFile.Close(); } catch (Exception) { }
            return false;
        }

        /******************************************************************/
        /*                     Denna metod Tillhandahåller "wait-cursor    */
        /*                     under vissa processer                       */
        /******************************************************************/
        public void ProcessStart()
        {
            // The wait cursor stays on this form until ProcessStop is called.
            this.Cursor = Cursors.WaitCursor;
        }

        /******************************************************************/
        /*                     Denna metod stter markören tillbaka till    */
        /*                     default-läge                                */
        /******************************************************************/
        public void ProcessStop()
        {
            // This ends the wait state begun by ProcessStart.
            this.Cursor = Cursors.Default;
        }

        /******************************************************************/
        /*                     Denna metod avrundar artikelradernas        */
        /*                     priser korrekt för att få t Z-inbetalning   */
        /******************************************************************/
        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
        {
            bool korrekt = true;

            string decimalSeparator = "";

            string kollaDecimalSeparator = Convert.ToString(1.2);

            if (kollaDecimalSeparator.Contains(",") == korrekt)
            {
                decimalSeparator = ",";
            }

            if (kollaDecimalSeparator.Contains(".") == korrekt)
            {
                decimalSeparator = ".";
            }

            double dblAvrundning;

            // Each amount goes through ConvertToPrice, and then both commas and periods are turned
            // into the culture's separator before parsing.
            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));

            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator));

            // The round-off is the converted inclusive price minus the VAT and the exclusive
            // price. Only the inclusive price is converted with the third argument set to true.
            dblAvrundning = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalSeparator).Replace(".", decimalSeparator)) - dblVat - dblPriceExcl;

            // A nonzero difference is pushed 0.00001 further from zero, so 0.005 becomes 0.00501,
            // while zero stays zero.
            if (dblAvrundning > 0)
            {
                dblAvrundning = dblAvrundning + 0.00001;
            }
            else if (dblAvrundning < 0)
            {
                dblAvrundning = dblAvrundning - 0.00001;
            }

            return dblAvrundning;
        }

        /******************************************************************/
        /*        Den här metoden kontrollerar att adress/webbadress/e-mail*/
        /*        endast innehåller godkända bokstavskombinationer          */
        /******************************************************************/
        private bool CheckValidInternetCharacters(string @string, bool email)
        {
            bool valid = true;
            
            // Internetadresser kan endast innehålla:
            // tecken ! # $ % & ' * + - . / = ? @ ^ _ ` { | } ~
            // siffror 48-57
            // versaler A .. Z 65-90
            // och normala gemener a .. z 97-122
            // samt vissa utökade tecken

            byte character;

            // Each character is checked by its ASCII byte value.
            byte[] ascii = System.Text.Encoding.ASCII.GetBytes(@string);

            for (int i = 0, j = ascii.Length; i < j; i++)
            {
                character = ascii[i];
                
                // Space, double quote, parentheses, comma, colon, semicolon, "<", ">", "[", "\"
                // and "]" match no rule and make the method return false.
                if (character == 33) { continue; } // !
                if (character >= 35 && character <= 39) { continue; } // #-'
                if (character == 42) { continue; } // *
                if (character == 43) { continue; } // +
                if (character == 45) { continue; } // -
                if (character == 46) { continue; } // . punkt
                if (character == 47) { continue; } // /
                if (character >= 48 && character <= 57) { continue; } // 0-9
                if (character == 61) { continue; } // =
                if (character == 63) { continue; } // ?
                // "@" is accepted only when email is true, and then any number of times, since
                // valid is always true.
                if (character == 64)
                {
                    if (email != valid) { return false; }
                    continue;
                } // @
                if (character >= 65 && character <= 90) { continue; } // A-Z
                if (character >= 94 && character <= 96) { continue; } // ^ _ `
                if (character >= 97 && character <= 122) { continue; } // a-z
                if (character >= 123 && character <= 126) { continue; } // { | } ~
                if (character == 140) { continue; } //expanded w
                if (character == 142) { continue; } // expanded w
                if (character == 156) { continue; } // ah
                if (character == 158) { continue; } // expanded w
                if (character == 159) { continue; } // expanded y

                if (character >= 192) { continue; } // A-Z expanded
                // Any byte not matched by a rule above rejects the whole string.
                return false;
            }
            return true;

        }

        //The overloaded version for email etc
        private bool CheckValidInternetCharacters(string @string)
        {
            // The one-argument form treats the input as an e-mail address, so "@" is allowed.
            return CheckValidInternetCharacters(@string, true);
        }

        //Nedanstående metod justerar numericUpDownen så att den inte surrar i onödan efter duktigt många ++
        private void NumericUpDownSetIncrement(System.Windows.Forms.NumericUpDown numericUpDown)
        {
            int limitOne    =     20;
            short setOne    =      1;
            int limitTwo    =    200;
            short setTwo    =     10;
            int limitThree  =   2000;
            short setThree  =    100;
            int limitFour   =  20000;
            short setFour   =   1000;
            int limitInf    = 200000;
            short setInf    =  10000;

            // The step grows tenfold per band: a value of 15 steps by 1, 150 by 10, 1500 by 100,
            // 15000 by 1000 and 150000 by 10000. From 200000 up, Increment is left as it was.
            if (numericUpDown.Value < limitOne) { numericUpDown.Increment = setOne; } else
            if (numericUpDown.Value < limitTwo) { numericUpDown.Increment = setTwo; } else
            if (numericUpDown.Value < limitThree) { numericUpDown.Increment = setThree; } else
            if (numericUpDown.Value < limitFour) { numericUpDown.Increment = setFour; } else
            if (numericUpDown.Value < limitInf) { numericUpDown.Increment = setInf; }
        }

        /******************************************************************/
        /*        Denna metod markerar ändrad text på labels               */
        /******************************************************************/
        private void ValidateLabelChange(System.Windows.Forms.Label label)
        {
            // Every label passed in gets colorChangedText as its text color.
            label.ForeColor = colorChangedText;
        }

        //Motsvarande funktion för DateTimePicker
        private void ValidateDateTimePickerChange(System.Windows.Forms.DateTimePicker dateTimePicker)
        {
            // These properties color only the drop-down calendar, not the date text shown in the
            // control.
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /******************************************************************/
        /*    Denna metod extraherar en textsträng utan inledande nollor  */
        /******************************************************************/
        private string RemoveInitialZeros(string @string)
        {
            @string = @string.Trim();
            int i, loopcount;
            int lenLeft = @string.Length;

            for (i = 0, loopcount = lenLeft; i < loopcount; i++)
            {

                // Leading "0" characters are removed one at a time until another character
                // appears. Example: "0012" gives "12", "0.5" gives ".5" and "000" gives "".
                if (@string.Length > 0) { if (@string.Substring(0, 1) == "0") { @string = @string.Substring(1, @string.Length - 1); } else break; }
            }

            return @string;
        }
    }

}
