/*
 * Helpers for the CreditAgreement form. They keep a window placed and sized on the desktop, filter
 * typed text into integer or decimal strings with optional clamping, compute modulus-11 check
 * digits, and do price, VAT and discount arithmetic with results rounded to two decimals. Others
 * grow typed arrays by copying, work out when a canceled agreement ends, append error records to a
 * binary log with retries, and show messages chosen by the selectedLanguage field. The methods
 * share form fields such as autoScaleRatioX, autoScaleRatioY, binDirectory, maxSaveAttempts,
 * timeBetweenSaveLoad and colorChangedText, and GetInformationIpAddress reports its lookup failure
 * through SaveErrorLogEntry. ProcessStop undoes the cursor that ProcessStart sets.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using Microsoft.Win32;
using System.Net;
using System.Windows.Forms;
using System.Text;
using System.Security.Principal;
using System.Net.Mail;
using System.IO.Compression;
using System.Net.Mime;
using System.Data.Odbc;
using System.DirectoryServices;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi {
    public partial class CreditAgreement : System.Windows.Forms.Form {

        /// <summary>
        /// Keeps a form reachable on the desktop, then enlarges its MinimumSize for scaled
        /// displays. The usable width is the sum of every screen's working-area width, which treats
        /// the screens as side by side. The height comes from the primary screen and stays 700 if
        /// no screen reports Primary. ratioX and ratioY weight how much of the form-wide
        /// autoScaleRatioX and autoScaleRatioY growth is applied to the minimum size.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY) {
            bool primary = true;
            int screenWidth = 0;
            int screenHeight = 700;
            foreach (Screen screen in Screen.AllScreens) {
                if (screen.Primary == primary) {
                    screenHeight = screen.WorkingArea.Height;
                } 
                screenWidth += screen.WorkingArea.Width;
            }

            // A form whose top-left corner is less than 3 pixels from, or past, the right or
            // bottom edge triggers a localized question. Answering No returns at once, so none of
            // the later clamping, shrinking or minimum-size scaling runs.
            if (form.Location.X > screenWidth - 3 || form.Location.Y > screenHeight - 3) {
                string strMsg = "";
                // Each recognised selectedLanguage code picks its text; any other value falls
                // through to the last branch.
                if (selectedLanguage == "en") {
                    strMsg = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                } else if (selectedLanguage == "no") {
                    strMsg = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                } else if (selectedLanguage == "de") {
                    strMsg = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                } else if (selectedLanguage == "fi") {
                    strMsg = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                } else {
                    strMsg = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                if (MessageBox.Show(this, strMsg, GetMessageTitle(strMsg),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    return;
                }
                form.Location = new System.Drawing.Point(3, 3);
            }

            // When the right edge overhangs, the form is slid left so it ends at screenWidth, but
            // never closer than 3 pixels to the origin. For example, screenWidth 1920 and width
            // 2000 give -80, which is raised to 3. The bottom edge is treated the same way against
            // screenHeight.
            if (form.Location.X + form.Width > screenWidth) {
                int moveX = screenWidth - form.Width;
                if (moveX < 3) {
                    moveX = 3;
                }
                form.Location = new System.Drawing.Point(moveX, form.Location.Y);
            }
            if (form.Location.Y + form.Height > screenHeight) {
                int moveY = screenHeight - form.Height;
                if (moveY < 3) {
                    moveY = 3;
                }
                form.Location = new System.Drawing.Point(form.Location.X, moveY);
            }

            // A form left of or above the virtual screen's bounds is snapped to 3 on that axis.
            // Negative coordinates that still lie inside the virtual screen are kept.
            if (form.Location.X < SystemInformation.VirtualScreen.Left) {
                form.Location = new System.Drawing.Point(3, form.Location.Y);
            }
            if (form.Location.Y < SystemInformation.VirtualScreen.Top) {
                form.Location = new System.Drawing.Point(form.Location.X, 3);
            }

            // A form wider than the summed width is shrunk to 6 pixels less than it, leaving 3
            // pixels on each side of the position set above.
            if (form.Width > screenWidth) {
                int newWidth = screenWidth - 6;
                if (newWidth < form.MinimumSize.Width) {
                    newWidth = form.MinimumSize.Width;
                }
                // Only the form's MinimumSize limits the new width.
                form.Size = new System.Drawing.Size(new System.Drawing.Point(newWidth, form.Height));
            }
            // Height is handled the same way, using the primary working-area height and
            // MinimumSize.Height as the floor.
            if (form.Height > screenHeight) {
                int newHeight = screenHeight - 6;
                if (newHeight < form.MinimumSize.Height) {
                    newHeight = form.MinimumSize.Height;
                }
                form.Size = new System.Drawing.Size(new System.Drawing.Point(form.Width, newHeight));
            }

            // Scaling runs only when a field ratio exceeds 1 and the form can be resized on at
            // least one axis, meaning MinimumSize differs from MaximumSize there. An axis whose
            // minimum equals its maximum keeps its minimum.
            if (autoScaleRatioX > 1 || autoScaleRatioY > 1) {
                if (form.MinimumSize.Width != form.MaximumSize.Width ||
                            form.MinimumSize.Height != form.MaximumSize.Height) {
                    int width1 = 0, height1 = 0;
                    // fraction applies only the weighted share of the extra scale. autoScaleRatioX
                    // 1.5 with ratioX 0.25 gives 0.5 × 0.25 + 1 = 1.125, so a minimum width of 800
                    // becomes 900.
                    double fraction = (autoScaleRatioX - 1) * ratioX + 1;
                    double fraction2 = (autoScaleRatioY - 1) * ratioY + 1;
                    width1 = form.MinimumSize.Width;
                    height1 = form.MinimumSize.Height;
                    if (form.MinimumSize.Width != form.MaximumSize.Width) {
                        width1 = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Width) * fraction);
                        // The scaled minimum is capped at MaximumSize only when a maximum is set;
                        // a MaximumSize of 0 on that axis leaves the scaled value uncapped.
                        if (width1 > form.MaximumSize.Width) {
                            if (form.MaximumSize.Width > 0) {
                                width1 = form.MaximumSize.Width;
                            }
                        }
                    }
                    if (form.MinimumSize.Height != form.MaximumSize.Height) {
                        height1 = System.Convert.ToInt32(System.Convert.ToDouble(form.MinimumSize.Height) * fraction2);
                        if (height1 > form.MaximumSize.Height) {
                            if (form.MaximumSize.Height > 0) {
                                height1 = form.MaximumSize.Height;
                            }
                        }
                    }
                    form.MinimumSize = new System.Drawing.Size(width1, height1);
                }
            }
        }

        /// <summary>
        /// The default weighting applies a quarter of the horizontal and half of the vertical extra
        /// scale.
        /// </summary>
        private void CheckFormValues(Form form) {
            CheckFormValues(form, 0.25, 0.5);
        }

        /// <summary>
        /// Computes a modulus-11 check digit. Weights are applied from the rightmost digit. With no
        /// multipliers they cycle 2, 3, 4, 5, 6, 7, 2 and so on; otherwise the multiplier
        /// characters are used in order, the first one for the rightmost digit. A remainder of 0
        /// gives "0", a remainder of 1 gives charX, and any other remainder r gives 11 - r. Example
        /// with "123": 3×2 + 2×3 + 1×4 = 16, and 16 mod 11 = 5, so the result is "6".
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX) {

            // Both strings pass through OnlyKeepNumbersInString before use, and an empty number
            // returns "" before any weight is needed.
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);

            if (string.IsNullOrEmpty(number)) {
                return "";
            }

            // A short multiplier string is repeated by doubling until it is at least as long as
            // the number, so every digit gets a weight. For example, "21" becomes "2121" for a
            // four-digit number.
            if (multipliers.Length > 0) {
                for (int i2 = 0; multipliers.Length < number.Length; i2++) {
                    multipliers = multipliers + multipliers;
                }
            }

            int[] numbers = new int[number.Length];
            
            for (int i1 = 0; i1 < numbers.Length; i1++) {
                numbers[i1] = 0;
            }
            // numbers holds the digits reversed: index 0 is the last character of number, so the
            // weights start at the rightmost digit.
            for (short number1 = 0; number1 < number.Length; number1++) {
                numbers[number1] = System.Convert.ToInt32(number.Substring(number.Length - number1 - 1, 1));
            }

            short number3;
            int number4 = 0;
            if (multipliers == "") {
                number3 = 2;
                for (short number1 = 0; number1 < numbers.Length; number1++) {
                    number4 = numbers[number1] * number3 + number4;
                    number3 = (short)(number3 + 1);
                    if (number3 > 7) {
                        number3 = 2;
                    }
                }
            } else {
                for (short number1 = 0; number1 < numbers.Length; number1++) {
                    number4 = System.Convert.ToInt32(multipliers.Substring(number1, 1)) * numbers[number1] + number4;
                }
            }
            
            double r;
            
            // r is the fractional part of number4 / 11, because the integer division is
            // subtracted, so r equals remainder / 11. The ±0.001 window treats floating-point
            // noise around zero as an exact multiple of 11.
            r = System.Convert.ToDouble(number4) / 11 - System.Convert.ToDouble(number4 / 11);
            if (r < 0.001 && r > - 0.001) {
                return "0";
            }
            // r * 11 recovers the remainder, so this yields 11 - remainder. Convert.ToInt16 rounds
            // to the nearest integer before the comparison with 10, absorbing the small error left
            // by the double arithmetic.
            r = 11 - r * 11;
            if (System.Convert.ToInt16(r) == 10) {
                return charX;
            }
            return Convert.ToInt16(r).ToString();
        }

        private string GetMod11(string number, string multipliers) {
            return GetMod11(number, multipliers, "X");
        }

        /// <summary>
        /// Uses the cycling weights 2 to 7 and "X" for a check value of 10.
        /// </summary>
        private string GetMod11(string number) {
            return GetMod11(number, "", "X");
        }

        /// <summary>
        /// With max 0 and min 0 passed down, no clamping happens; only the character filtering
        /// applies.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative) {
            return GetIntFromString(@string, allowNegative, 0);
        }

        /// <summary>
        /// Keeps digits only; a minus is never kept.
        /// </summary>
        private string GetIntFromString(string @string) {
            return GetIntFromString(@string, false, 0);
        }

        /// <summary>
        /// Keeps only digits, plus a leading "-" when min is negative or allowNegative is true; any other character is
        /// dropped, and a "-" anywhere after the first position is ignored. Limits are applied only
        /// when max &gt; 0 or min &lt; 0, so (0, 0) returns the digit string unclamped, and that
        /// result can be empty.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max, long min) {
            bool negativeNotAllowed = true;
            string oneLetter;
            long number;
            short n;
            string string1 = "";
            bool useNegative;

            // A minus is accepted when min is negative or when allowNegative is true.
            if (min < 0 || allowNegative) {
                useNegative = true;
            } else {
                useNegative = false;
            }
            // Trim runs before the loop, so a minus counts as leading only when it is the first
            // non-blank character. With allowNegative, "  -12a3" gives "-123", while "12-3" gives
            // "123".
            @string = @string.Trim();
            for (n = 0; n < @string.Length; n++) {
                oneLetter = @string.Substring(n, 1);
                if (oneLetter == "0" || oneLetter == "1" || oneLetter == "2" || oneLetter == "3" || oneLetter == "4") {
                    string1 = string1 + oneLetter;
                } else if (oneLetter == "5" || oneLetter == "6" || oneLetter == "7" || oneLetter == "8" || oneLetter == "9") {
                    string1 = string1 + oneLetter;
                } else if (oneLetter == "-" && useNegative == negativeNotAllowed && n == 0) {
                    string1 = string1 + oneLetter;
                }
            }

            // The filtered text is parsed as a long. If that fails, as with empty text, a lone "-"
            // or a value beyond the long range, number stays 0 and is then clamped, so "" with max
            // 100 and min 0 returns "0". Likewise "-57" with max 50 and min -50 becomes "-50".
            if (max > 0 || min < 0) {
                number = 0;
                try {
                    number = Convert.ToInt64(string1);
                } catch (Exception) {}
                if (number > max) {
                    number = max;
                } else if (number < min) {
                    number = min;
                }
                string1 = number.ToString();
            }
            
            return string1;
        }

        /// <summary>
        /// When allowNegative is true the range is symmetric, -max to max; otherwise it is 0 to
        /// max. With max 0 both bounds are 0, so no clamping is done, and with allowNegative true a
        /// leading minus is still kept.
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max) {
            bool negativeNotAllowed = true;
            if (allowNegative == negativeNotAllowed) {
                return GetIntFromString(@string, true, max, -max);
            } else {
                return GetIntFromString(@string, allowNegative, max, 0);
            }
        }

        /// <summary>
        /// Passing max 0 skips parsing and clamping, so the filtered text is returned with whatever
        /// separator the input used.
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative) {
            return GetDoubleFromString(@string, allowNegative, 0);
        }

        private string GetDoubleFromString(string @string) {
            return GetDoubleFromString(@string, false);
        }

        /// <summary>
        /// Keeps digits, a minus only as the first trimmed character and only when allowNegative is
        /// true, and the first "," or "." as the decimal separator. Later separators are dropped,
        /// so "1.234,5" becomes "1.2345".
        /// </summary>
        private string GetDoubleFromString(string @string, bool allowNegative, double max) {
            bool negativeNotAllowed = true;
            
            @string = @string.Trim();
            string oneLetter;
            bool decimalAdded = false;
            string string1 = "";
            double number;
            short n;
            double min;
            for (n = 0; n < @string.Length; n++) {
                oneLetter = @string.Substring(n, 1);
                if (oneLetter == "0" || oneLetter == "1" || oneLetter == "2" || oneLetter == "3" || oneLetter == "4") {
                    string1 = string1 + oneLetter;
                } else if (oneLetter == "5" || oneLetter == "6" || oneLetter == "7" || oneLetter == "8" || oneLetter == "9") {
                    string1 = string1 + oneLetter;
                } else if (oneLetter == "-" && allowNegative == negativeNotAllowed && n == 0) {
                    string1 = string1 + oneLetter;
                } else if ((oneLetter == "," || oneLetter == ".") && decimalAdded == false) {
                    string1 = string1 + oneLetter;
                    decimalAdded = true;
                }
            }

            if (max != 0) {

                string test = (12.34).ToString();
                if (test.Contains(",")) {
                    string1 = string1.Replace(".", ",");
                } else if (test.Contains(".")) {
                    string1 = string1.Replace(",", ".");
                }

                number = 0;
                try {
                    number = Convert.ToDouble(string1);
                } catch (Exception) {}
                // The value is capped at max, then floored at -max when negatives are allowed or
                // at 0 otherwise. For example, "-7,5" with allowNegative true and max 5 gives
                // "-5". The result comes from number.ToString(), so it uses the current culture's
                // separator.
                if (number > max) {
                    number = max;
                }
                if (allowNegative == negativeNotAllowed) {
                    min = -max;
                    if (number < min) {
                        number = min;
                    }
                } else if (!allowNegative) {
                    if (number < 0) {
                        number = 0;
                    }
                }
                string1 = number.ToString();
            }
            
            return string1;
        }

        /// <summary>
        /// Strings under 12 characters must parse as a long greater than zero, so "0", "-3" and ""
        /// all give false. Longer strings are checked in 10-character chunks, each of which only
        /// has to parse as a long, with no sign requirement.
        /// </summary>
        private bool CheckIntString(string @string) {
            short s;
            byte iuWait;
            bool iuFailed = false;
            string stringString;
            short stringLoops;

            if (@string.Length < 12) {
                try {
                    if (Convert.ToInt64(@string) > 0) {
                        iuWait = 1;
                    } else {
                        iuWait = 0;
                    }
                } catch (Exception) {
                    return false;
                }
            } else {
                // The chunk count is length / 10 + 1, and 21 zeros are appended so the last
                // Substring never runs past the end. A 15-character string is checked as
                // characters 0–9 and 10–19; the second chunk is its last five characters followed
                // by five padding zeros.
                stringLoops = (short)(@string.Length / 10 + 1);
                @string = @string + "000000000000000000000";
                for (s = 0; s < stringLoops; s++) {
                    stringString = @string.Substring(s * 10, 10);
                    try {
                        Convert.ToInt64(stringString);
                    } catch (Exception) {
                        iuFailed = true;
                        break;
                    }
                }
                return !iuFailed;
            }

            // iuWait is assigned on every path that reaches here, since the long-string branch has
            // already returned.
            return iuWait == 1;
        }
        /// <summary>
        /// Removes all selected items, then selects the item now at the lowest removed index, or
        /// the last item when that index is past the end, and gives the list focus. Walking
        /// backwards stops RemoveAt from shifting indices still to be visited. Example: with five
        /// items and items 1 and 3 selected, the former item 2 ends up at index 1 and is selected.
        /// With nothing selected, lastSelected stays at the last index and that item gets selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView) {
            bool boolTrue = true;
            int selectedItem, lastSelected = listView.Items.Count - 1;
            for (selectedItem = listView.Items.Count - 1; selectedItem > -1; selectedItem--) {
                if (listView.Items[selectedItem].Selected == boolTrue) {
                    if (selectedItem < lastSelected) {
                        lastSelected = selectedItem;
                    }
                    listView.Items.RemoveAt(selectedItem);
                }
            }
            if (listView.Items.Count >= 1) {
                if (listView.Items.Count - 1 < lastSelected) {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                } else {
                    listView.Items[lastSelected].Selected = true;
                }
                listView.Select();
            }
        }

        /// <summary>
        /// Builds text such as "Win32NT 6.1.0.7601 (Windows 7 / Win2008Server R2)". Any PlatformID
        /// other than the three Windows ones is labelled "WinCE". A name in parentheses is appended
        /// only for the major, minor and build combinations tested below; any other version gets
        /// none.
        /// </summary>
        private string GetInformationOsVersion() {
            string osPlatform = "";
            short osBuild, osMajor, osMinor;
            int osRevision;
            switch (System.Environment.OSVersion.Platform) {
                case PlatformID.Win32NT: osPlatform = "Win32NT"; break;
                case PlatformID.Win32S: osPlatform = "Win32S"; break;
                case PlatformID.Win32Windows: osPlatform = "Win32Windows"; break;
                default: osPlatform = "WinCE"; break;
            }

            System.Version osVersion = Environment.OSVersion.Version;
            if (osVersion != null) {
                // This revision comes from the OS version and is kept as int.
                osRevision = osVersion.Revision;
                osMinor = (short)osVersion.Minor;
                osMajor = (short)osVersion.Major;
                osBuild = (short)osVersion.Build;
                // The revision is placed before the build, unlike Version.ToString().
                osPlatform = osPlatform + " " + osMajor + "." + osMinor + "." + osRevision + "." + osBuild;

                if (osMajor == 4) {
                    if (osMinor == 1) {
                        osPlatform = osPlatform + " (WinNT)";
                    } else if (osMinor == 10) {   //Windows 98 SE
                        osPlatform = osPlatform + " (Windows 98)";
                    } else if (osMinor == 90) {   //Windows ME
                        osPlatform = osPlatform + " (Windows Me)";
                    }
                } else if (osMajor == 5) {       //Windows NT 5.0
                    if (osMinor == 0) {          //Windows 2000
                        osPlatform = osPlatform + " (Windows 2000)";
                    } else if (osMinor == 1) {   //Windows XP
                        if (osBuild == 2600) {   //Service Pack 0 or 1 or 2 or 3
                            osPlatform = osPlatform + " (Windows XP)";
                        }
                    } else if (osMinor == 2) {   //Windows NT 5.2
                        if (osBuild == 3790) {   //Service Pack 1 or 2
                            osPlatform = osPlatform + " (Windows XP 64-bit)";
                        }
                    }
                } else if (osMajor == 6) {       //Windows NT 6.0
                    if (osMinor == 0) {          //Windows Vista or Windows Server 2008
                        if (osBuild == 6000) {
                            osPlatform = osPlatform + " (Vista / Win2008Server)";
                        }
                    } else if (osMinor == 1) {   //Windows 7
                        if (osBuild >= 7600) {
                            osPlatform = osPlatform + " (Windows 7 / Win2008Server R2)";
                        }
                    } else if (osMinor == 2) {
                        osPlatform = osPlatform + " (Windows 8 / Win2012Server)";
                    } else if (osMinor == 3) {
                        osPlatform = osPlatform + " (Windows 8.1 / Win2012Server R2)";
                    }
                } else if (osMajor == 10) { // as it appears 10.0.*.* for win 10
                    osPlatform = osPlatform + " (Windows 10)";
                }
            }
            return osPlatform;
        }

        /// <summary>
        /// Returns the first local host address that looks like dotted IPv4: four parts, each at
        /// most three characters and parsing as a number below 1000. It returns "" if no address
        /// qualifies. A failure of Dns.GetHostName is logged through SaveErrorLogEntry and yields
        /// "", but Dns.GetHostEntry is outside the try, so its exceptions reach the caller.
        /// </summary>
        private string GetInformationIpAddress() {
            string hostName = "";
            try {
                hostName = Dns.GetHostName(); // Retrive the Name of HOST
            } catch (Exception e3) {
                DateTime date3 = DateTime.Now;
                SaveErrorLogEntry(date3, "Exception on System::Net::Dns::GetHostName()", e3.Message);
                return "";

            }
            // Get the IP
            IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
            string tempIpAddress;
            string tempIpAddress2;
            for (short n = 0; n < hostEntry.AddressList.Length; n++) {
                tempIpAddress = hostEntry.AddressList[n].ToString();
                // Reaching the loopback address ends the search with "", even if a later entry
                // would have matched.
                if (tempIpAddress == "127.0.0.1") {
                    return "";
                }
                // Dots become spaces so the parts can be counted and taken out by CountWords and
                // GetWords.
                tempIpAddress2 = tempIpAddress.Replace(".", " ");
                if (CountWords(tempIpAddress2) == 4) {
                    string[] words = new string[4];
                    words = GetWords(tempIpAddress2);
                    if (words[0].Length < 4 && words[1].Length < 4 && words[2].Length < 4 && words[3].Length < 4) {
                        try {
                            // A Convert.ToInt16 failure on a part is caught, and the loop moves on
                            // to the next address.
                            if (Convert.ToInt16(words[0]) < 1000 && Convert.ToInt16(words[1]) < 1000 && Convert.ToInt16(words[2]) < 1000 && Convert.ToInt16(words[3]) < 1000) {
                                return tempIpAddress;
                            }
                        } catch (Exception) {}
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Replaces apostrophes with "´" and curly braces with parentheses, then cuts the text to
        /// maxLength characters; null becomes "". No other characters are changed.
        /// </summary>
        private string ProperSqlString(string text, int maxLength) {
            if (text == null) {
                return "";
            }
            text = text.Replace("'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if (text.Length > maxLength) {
                text = text.Substring(0, maxLength);
            }
            return text;
        }

        private string ProperSqlString(string text) {
            // The very large default length leaves any realistic text uncut.
            return ProperSqlString(text, 999999999);
        }

        /// <summary>
        /// discount is a percentage turned into a factor, so 10 becomes 0.9. With billIntervallDays
        /// below 1 the price is a yearly amount split into months: price 1200, amount 2, discount
        /// 10 and billIntervall 3 give 2 × 3 × 1200 × 0.9 / 12 = 540. Otherwise the period is
        /// billIntervallDays of a 366-day year, so 30 days give 64800 / 366 = 177.049…, rounded to
        /// 177.05.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
            discount = (100 - discount) / 100;
            double amount1;

            if (billIntervallDays < 1) {
                amount1 = amount * billIntervall * price * discount / 12;
            } else {
                amount1 = amount * billIntervallDays * price * discount / 366;
            }
            // Rounds to two decimals through Convert.ToInt64, which rounds to the nearest integer
            // and sends exact halves to the even neighbour.
            amount1 = System.Convert.ToDouble(System.Convert.ToInt64(amount1 * 100)) / 100;
            return amount1;
        }

        /// <summary>
        /// vat is a percentage, so price 100 at 25 gives 125, with no rounding.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat) {
            return (vat + 100) * price / 100;
        }

        /// <summary>
        /// Reverses CalculatePriceInclVat: 125 at 25 gives 100 / 125 × 125 = 100, with no rounding.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat) {
            return (100) / (vat + 100) * priceIncl;
        }

        /// <summary>
        /// Returns the VAT amount rounded to cents: 99.99 at 25 gives 24.9975, and 2499.75 rounds
        /// to 2500, so the result is 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat) {
            return System.Convert.ToDouble(System.Convert.ToInt64((price * vat / 100) * 100)) / 100;
        }

        /// <summary>
        /// Multiplies price by amount, reduces it by the discount percentage and rounds to cents as
        /// CalculateVat does; 19.90 × 3 at 10 gives 53.73.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount) {
            return System.Convert.ToDouble(System.Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
        }

        /// <summary>
        /// Returns a new array of length old + increase with the old items in order, and fills new
        /// slots with "" rather than null. The other Increase…Array methods follow the same
        /// pattern, filling with 0, false, 0.0 or DateTime.Now.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase) {
            int n;
            string[] newArray;
            int arrayLength = oldArray.Length;

            newArray = new string[arrayLength + increase];

            for (n = 0; n < arrayLength; n++) {
                newArray[n] = oldArray[n];
            }

            for (n = oldArray.Length; n < newArray.Length; n++) {
                newArray[n] = "";
            }

            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase) {
            int n;
            int[] newArray;
            int arrayLength = oldArray.Length;

            newArray = new int[arrayLength + increase];

            for (n = 0; n < arrayLength; n++) {
                newArray[n] = oldArray[n];
            }

            for (n = oldArray.Length; n < newArray.Length; n++) {
                newArray[n] = 0;
            }

            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase) {
            int n;
            short[] newArray;
            int arrayLength = oldArray.Length;

            newArray = new short[arrayLength + increase];

            for (n = 0; n < arrayLength; n++) {
                newArray[n] = oldArray[n];
            }

            for (n = oldArray.Length; n < newArray.Length; n++) {
                newArray[n] = 0;
            }

            return newArray;
        }

        private long[] IncreaseInt64Array(long[] oldArray, int increase) {
            int n;
            long[] newArray;
            int arrayLength = oldArray.Length;

            newArray = new long[arrayLength + increase];

            for (n = 0; n < arrayLength; n++) {
                newArray[n] = oldArray[n];
            }

            for (n = oldArray.Length; n < newArray.Length; n++) {
                newArray[n] = 0;
            }

            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {
            int n;
            bool[] newArray;
            int arrayLength = oldArray.Length;

            newArray = new bool[arrayLength + increase];

            for (n = 0; n < arrayLength; n++) {
                newArray[n] = oldArray[n];
            }

            for (n = oldArray.Length; n < newArray.Length; n++) {
                newArray[n] = false;
            }

            return newArray;
        }

        /// <summary>
        /// Each new slot gets DateTime.Now read in its own iteration, so the filled values may
        /// differ slightly.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) {
            int n;
            DateTime[] newArray;
            int arrayLength = oldArray.Length;

            newArray = new DateTime[arrayLength + increase];

            for (n = 0; n < arrayLength; n++) {
                newArray[n] = oldArray[n];
            }

            for (n = oldArray.Length; n < newArray.Length; n++) {
                newArray[n] = DateTime.Now;
            }

            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase) {
            int n;
            double[] newArray;
            int arrayLength = oldArray.Length;

            newArray = new double[arrayLength + increase];

            for (n = 0; n < arrayLength; n++) {
                newArray[n] = oldArray[n];
            }

            for (n = oldArray.Length; n < newArray.Length; n++) {
                newArray[n] = 0.0;
            }

            return newArray;
        }

        /// <summary>
        /// An agreement that is not canceled ends length × 100 months after the start. For a
        /// canceled one, the notice period cancelTime is added to cancelDate. The end is then the
        /// first whole multiple of length months after the start that is not earlier than that
        /// date, searching up to 1000 periods. Example: length 12, a cancelDate 30 months after the
        /// start and cancelTime 3 put the notice end 33 months in; 12 and 24 are earlier, so the
        /// result is 36 months after the start.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime) {
            if (canceled != true) {
                return agreementStart.AddMonths(length * 100);
            }
            DateTime validToRegular = agreementStart.AddMonths(length);
            DateTime cancelDateExtended = cancelDate.AddMonths(cancelTime);
            // The loop always runs 999 times, but once validToRegular reaches the notice end the
            // condition stays false and later passes change nothing.
            for (short n = 0; n < 999; n++) {
                if (cancelDateExtended > validToRegular) {
                    validToRegular = agreementStart.AddMonths(length * (n + 2));
                }
            }
            return validToRegular;
        }

        /// <summary>
        /// Shows the localized no-permission text with strStandard_Message as caption; this box is
        /// shown without an owner window.
        /// </summary>
        private void NoUserAccessMessage() {
            string message;
            string messageTitle = strStandard_Message;
            if (selectedLanguage == "en") {
                message = "The user has no permission.";
            } else if (selectedLanguage == "no") {
                message = "Brukeren mangler tillatelse.";
            } else if (selectedLanguage == "de") {
                message = "Brugeren mangler tilladelse.";
            } else if (selectedLanguage == "fi") {
                message = "Käyttäjälle puuttuu lupa.";
            } else {
                message = "Användaren saknar behörighet.";
            }
            System.Windows.Forms.MessageBox.Show(message, messageTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        private string GetStringFromInternetAddress(string address) {
            string messageText = address;
            if (!address.Contains(".")) {
                return address;
            }
            address = address.Replace(".", " ");
            for (short n = 0; n < address.Length; n++) {
                if (address.Substring(n, 1) == "@") {
                    address = address.Substring(0, n);
                    break;
                }
            }
            if (string.IsNullOrEmpty(address.Trim())) {
                return messageText;
            }
            string[] words = GetWords(address, " ");
            string saveString = "";
            for (short n = 0; n < words.Length; n++) {
                if (words[n].Length > 4 && !words[n].Contains(":") && !words[n].Contains("/") && !words[n].Contains(",")) {
                    if (saveString != "") {
                        saveString = saveString + " ";
                    }
                    saveString = saveString + words[n];
                }
            }
            if (saveString == "") {
                return messageText;
            }
            return saveString;
        }

        /// <summary>
        /// Appends one record of three strings to ErrorLog.bin under binDirectory: the time as
        /// DateTime.ToString() in the current culture, then the two texts, each length-prefixed by
        /// BinaryWriter. binDirectory is concatenated directly, so it needs a trailing separator. A
        /// failed attempt sleeps for timeBetweenSaveLoad and retries, up to maxSaveAttempts times,
        /// and false is returned when all attempts fail.
        /// </summary>
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError) {
            FileStream fileStream = null;
            for (int saveAttempt = 0; saveAttempt < maxSaveAttempts; saveAttempt++) {
                try {
                    fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(dateTime.ToString());
                    binaryWriter.Write(internalError);
                    binaryWriter.Write(exceptionError);
                    fileStream.Close();
                    return true;
                } catch (Exception) {
                    // fileStream may still be null here or refer to an earlier attempt's stream;
                    // any exception from Close is swallowed, here and after the loop.
                    try {
                        fileStream.Close();
                    } catch (Exception) {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try {
                fileStream.Close();
            } catch (Exception) {
            }
            return false;
        }
        
        /// <summary>
        /// Shows the wait cursor over the form until ProcessStop restores the default one.
        /// </summary>
        public void ProcessStart() {
            Cursor = Cursors.WaitCursor;
        }
        
        public void ProcessStop() {
            Cursor = Cursors.Default;
        }

        private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {

            bool boolTrue = true;

            string decimalCharacter = "";
            string test = (1.2).ToString();
            if (test.Contains(",") == boolTrue) {
                decimalCharacter = ",";
            }
            if (test.Contains(".") == boolTrue) {
                decimalCharacter = ".";
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter)); 
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter)); 
            dblPriceIncl = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", decimalCharacter).Replace(".", decimalCharacter));
            // A nonzero difference is moved 0.00001 further from zero, and zero stays 0. For
            // example, 100.00 − 19.99 − 79.99 = 0.02 is returned as about 0.02001.
            double d1 = dblPriceIncl - dblVat - dblPriceExcl;
            if (d1 > 0) {
                d1 = d1 + 0.00001;
            } else if (d1 < 0) {
                d1 = d1 - 0.00001;
            }
            return d1;
        }

        /// <summary>
        /// Returns false at the first disallowed byte and true otherwise, so "" passes. Letters,
        /// digits, "." and ! # $ % &amp; ' * + - / = ? ^ _ ` { | } ~ are accepted, and "@" only
        /// when email is true. Space, the double quote, parentheses, comma, colon, semicolon, &lt;
        /// &gt;, square brackets and backslash fail.
        /// </summary>
        private bool CheckValidInternetCharacters(string @string, bool email) {
            bool boolTrue = true;
            byte romNumbers;
            int n, stringLength;

            // Encoding.ASCII turns each non-ASCII character into "?" (63), which the list accepts,
            // so such characters pass.
            byte[] ascii = Encoding.ASCII.GetBytes(@string);
            for (n = 0, stringLength = ascii.Length; n < stringLength; n++) {
                romNumbers = ascii[n];
                if (romNumbers == 46 ||
                        (romNumbers > 64 && romNumbers < 91) ||
                        (romNumbers > 96 && romNumbers < 123) ||
                        (romNumbers > 47 && romNumbers < 58) ||
                        (romNumbers == 33 ||
                        (romNumbers > 34 && romNumbers < 40)) ||
                        romNumbers == 42 ||
                        romNumbers == 43 ||
                        romNumbers == 45 ||
                        romNumbers == 47 ||
                        romNumbers == 61 ||
                        romNumbers == 63 ||
                        ((romNumbers == 64 && email == boolTrue) ||
                            (romNumbers > 93 && romNumbers < 97) ||
                            (romNumbers > 122 && romNumbers < 127) ||
                            romNumbers == 140 ||
                            romNumbers == 142 ||
                            romNumbers == 156 ||
                            romNumbers == 158 ||
                            romNumbers == 159 ||
                            romNumbers >= 192)) {
                    continue;
                } else {
                    return false;
                }
            }
            return true;
        }

        private bool CheckValidInternetCharacters(string @string) {
            return CheckValidInternetCharacters(@string, true);
        }

        /// <summary>
        /// Picks the step from the current value: below 20 it is 1, below 200 it is 10, below 2000
        /// it is 100, below 20000 it is 1000, and below 200000 it is 10000. For example, 350 gives
        /// 100. At 200000 or more, Increment is left as it was.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {

            int incTo20 = 20, numTo20 = 1;
            int incTo200 = 200, numTo200 = 10;
            int incTo2000 = 2000, numTo2000 = 100;
            int incTo20000 = 20000, numTo20000 = 1000;
            int incTo200000 = 200000, numTo200000 = 10000;

            if (numericUpDown.Value < incTo20) {
                numericUpDown.Increment = numTo20;
            } else if (numericUpDown.Value < incTo200) {
                numericUpDown.Increment = numTo200;
            } else if (numericUpDown.Value < incTo2000) {
                numericUpDown.Increment = numTo2000;
            } else if (numericUpDown.Value < incTo20000) {
                numericUpDown.Increment = numTo20000;
            } else if (numericUpDown.Value < incTo200000) {
                numericUpDown.Increment = numTo200000;
            }

        }

        /// <summary>
        /// Marks a control as changed with the form's colorChangedText colour; the DateTimePicker
        /// version colours only the calendar title and calendar text.
        /// </summary>
        private void ValidateLabelChange(Label label) {
            label.ForeColor = colorChangedText;
        }

        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker) {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }

        /// <summary>
        /// Trims blanks and strips leading "0" characters, so "00120" gives "120", "0.5" gives ".5"
        /// and "000" gives "". The loop is bounded by the trimmed length and stops once the text is
        /// empty or starts with another character.
        /// </summary>
        private string RemoveInitialZeros(string @string) {
            @string = @string.Trim();
            int n;
            int stringLength = @string.Length;
            for (n = 0; n < stringLength; n++) {
                if (@string.Length > 0) {
                    if (@string.Substring(0, 1) == "0") {
                        @string = @string.Substring(1, @string.Length - 1);
                    } else {
                        break;
                    }
                } else {
                    break;
                }
            }
            return @string;
        }
    }
}
