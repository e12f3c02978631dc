/*
 * Shared helpers for the ErrorReport form: window placement and scaling checks, localized user
 * messages, digit and number cleanup of typed text, mod-11 check digits, price, VAT and agreement
 * arithmetic, array growth, system and network details, and an error log file. The methods mostly
 * work alone on their arguments, but several read form state: selectedLanguage picks message text,
 * autoScaleRatioX/Y drive form resizing, and binDirectory, maxSaveAttempts and timeBetweenSaveLoad
 * control where and how log entries are written. GetInformationIpAddress is the one method that
 * records its own failures, through SaveErrorLogEntry. Number parsing adapts to the current
 * culture's decimal separator by formatting a probe value and checking which separator it
 * contains.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.Cryptography;
using System.DirectoryServices;

namespace Ekonomi {
    public partial class ErrorReport: Form {
        /// <summary>
        /// Language code that picks the text of user messages; a value matching none of the tested
        /// codes falls through to the last, default branch.
        /// </summary>
        public string selectedLanguage;
        /// <summary>
        /// Scaling factors read by CheckFormValues; when both are 1 or less, forms keep their
        /// minimum size.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        /// <summary>
        /// Folder prefix for ErrorLog.bin; it is joined without a separator, so it must already end
        /// with one.
        /// </summary>
        private string binDirectory;
        /// <summary>
        /// Number of tries SaveErrorLogEntry makes; zero or less means no write is tried and the
        /// call returns false.
        /// </summary>
        private short maxSaveAttempts;
        /// <summary>
        /// Pause in milliseconds passed to Thread.Sleep between failed save tries.
        /// </summary>
        private short timeBetweenSaveLoad;
        private Users[] user;
        public Currencies[] currency;
        private Vats[] vat;
        /// <summary>
        /// Caption used by NoUserAccessMessage.
        /// </summary>
        private string strStandard_Message;
        /// <summary>
        /// Foreground color that ValidateLabelChange and ValidateDateTimePickerChange apply to mark
        /// an edited control.
        /// </summary>
        public System.Drawing.Color colorChangedText;

        /// <summary>
        /// Keeps a form on the desktop and optionally enlarges its minimum size. The usable area is
        /// the sum of all screens' working-area widths by the primary screen's working-area height.
        /// If the top-left corner is out of range the user is asked to move it to (3,3); answering
        /// No returns at once and skips every later step, scaling included. The form is then
        /// shifted and shrunk to fit, and the minimum size is scaled by 1 + (autoScaleRatio - 1) *
        /// ratio. Example: autoScaleRatioX 1.5 and ratioX 0.25 give 1.125, so a minimum width of
        /// 800 becomes 900.
        /// </summary>
        private void CheckFormValues(Form form, double ratioX, double ratioY) {
            bool true_ = true;
            int width = 700;
            int height = 700;
            // Width starts from zero so the loop can add up every screen's working width.
            width = 0;
            foreach(Screen screen in Screen.AllScreens) {
                if(screen.Primary == true_) {
                    height = screen.WorkingArea.Height;
                }
                width = screen.WorkingArea.Width + width;
            }
            // The 3 pixel margin also treats a corner lying just inside the right or bottom edge
            // as out of range.
            if((width < (form.Location.X + 3)) || (height < (form.Location.Y + 3))) {
                string strMsg;
                if(selectedLanguage == "en") {
                    strMsg = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
                } else if(selectedLanguage == "no") {
                    strMsg = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
                } else if(selectedLanguage == "de") {
                    strMsg = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
                } else if(selectedLanguage == "fi") {
                    strMsg = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
                } else {
                    strMsg = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
                }
                // The title is built from the message itself by GetMessageTitle.
                if(MessageBox.Show(this, strMsg, GetMessageTitle(strMsg), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    form.Location = new Point(3 ,3);
                } else {
                    return;
                }
            }
            // Pulls the form left so its right edge fits, never further left than x = 3; a form
            // wider than the area stays at 3 and is narrowed further down.
            if((form.Width + form.Location.X) > width) {
                int x = width - form.Width;
                if(x < 3) {
                    x = 3;
                }
                form.Location = new Point(x ,form.Location.Y);
            }
            if((form.Height + form.Location.Y) > height) {
                int y = height - form.Height;
                if(y < 3) {
                    y = 3;
                }
                form.Location = new Point(form.Location.X ,y);
            }
            // Covers screens placed left of or above the primary one, where the virtual screen
            // starts at a negative coordinate.
            if(form.Location.X < SystemInformation.VirtualScreen.Left) {
                form.Location = new Point(3 ,form.Location.Y);
            }
            if(form.Location.Y < SystemInformation.VirtualScreen.Top) {
                form.Location = new Point(form.Location.X ,3);
            }
            // Leaves 3 pixels on each side, but MinimumSize wins if it is larger, so the form can
            // still overflow.
            if(form.Width > width) {
                int w = width - 6;
                if(w < form.MinimumSize.Width) {
                    w = form.MinimumSize.Width;
                }
                form.Size = new Size(new Point(w ,form.Height));
            }
            if(form.Height > height) {
                int h = height - 6;
                if(h < form.MinimumSize.Height) {
                    h = form.MinimumSize.Height;
                }
                form.Size = new Size(new Point(form.Width ,h));
            }
            // Below this point only MinimumSize changes; the current Size is never scaled here.
            if(autoScaleRatioX <= 1 && autoScaleRatioY <= 1) {
                return;
            }
            // A form whose minimum equals its maximum in both directions has a fixed size and is
            // not scaled.
            if((form.MinimumSize.Width == form.MaximumSize.Width) && (form.MinimumSize.Height == form.MaximumSize.Height)) {
                return;
            }
            double newRatioX = ((autoScaleRatioX - 1) * ratioX) + 1;
            double newRatioY = ((autoScaleRatioY - 1) * ratioY) + 1;
            int newWidth = form.MinimumSize.Width;
            int newHeight = form.MinimumSize.Height;
            if(form.MinimumSize.Width != form.MaximumSize.Width) {
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // value.
                newWidth = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * newRatioX);
                if(newWidth > form.MaximumSize.Width) {
                    // A maximum of 0 means no upper limit in Windows Forms, so the cap is applied
                    // only for a positive maximum.
                    if(form.MaximumSize.Width > 0) {
                        newWidth = form.MaximumSize.Width;
                    }
                }
            }
            if(form.MinimumSize.Height != form.MaximumSize.Height) {
                newHeight = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * newRatioY);
                if(newHeight > form.MaximumSize.Height) {
                    if(form.MaximumSize.Height > 0) {
                        newHeight = form.MaximumSize.Height;
                    }
                }
            }
            form.MinimumSize = new Size(newWidth ,newHeight);
        }
        /// <summary>
        /// Default scaling applies a quarter of the extra horizontal factor and half of the extra
        /// vertical one.
        /// </summary>
        private void CheckFormValues(Form form) {
            CheckFormValues(form ,0.25000 ,0.5000);
        }
        /// <summary>
        /// Computes a mod-11 check digit over the digits of number, ignoring any other characters.
        /// Weights are paired with digits starting from the rightmost: either the digits of
        /// multipliers in order, or the cycle 2,3,4,5,6,7 repeated when multipliers holds no
        /// digits. A remainder of 0 gives "0", a result of 10 gives charX, and otherwise 11 minus
        /// the remainder. Example: "123" without multipliers gives 3*2 + 2*3 + 1*4 = 16, remainder
        /// 5, check digit "6". Empty input returns an empty string.
        /// </summary>
        private string GetMod11(string number, string multipliers, string charX) {
            multipliers = OnlyKeepNumbersInString(multipliers);
            number = OnlyKeepNumbersInString(number);
            if(string.IsNullOrEmpty(number)) {
                return "";
            }
            // Repeats the weight string by doubling until it covers every digit, so Substring(v,
            // 1) below stays in range.
            if(multipliers.Length > 0) {
                for(int k = 0; multipliers.Length < number.Length; k++) {
                    multipliers = multipliers + multipliers;
                }
            }
            int[] numbers = new int[number.Length];
            for(int k = 0; k < numbers.Length; k++) {
                numbers[k] = 0;
            }
            for(short v = 0; v < number.Length; v++) {
                // Stores the digits in reverse, so numbers[0] is the last digit of the input.
                numbers[v] = Convert.ToInt32(number.Substring(number.Length - v - 1 ,1));
            }

            short i = 2;
            int total = 0;
            if(multipliers == "") {
                for(short v = 0; v < numbers.Length; v++) {
                    total = (numbers[v] * i) + total;
                    i = (short) (i + 1);
                    if(i > 7) {
                        i = 2;
                    }
                }
            } else {
                for(short v = 0; v < numbers.Length; v++) {
                    total = (Convert.ToInt32(multipliers.Substring(v ,1)) * numbers[v]) + total;
                }
            }
            // Remainder found in floating point: n2 is the fractional part of total / 11, and a
            // value near zero means total is divisible by 11.
            double n = Convert.ToDouble(total) / 11;
            double n2 = n - Convert.ToDouble(total / 11);
            if((n2 < 0.0010000) && (n2 > -0.0010000)) {
                return "0";
            }
            // 11 - n2 * 11 equals 11 minus the remainder; Convert.ToInt16 rounds away the floating
            // error, so a remainder of 1 yields 10.
            n = 11 - (n2 * 11);
            if(Convert.ToInt16(n) == 10) {
                return charX;
            }
            return Convert.ToInt16(n).ToString();
        }
        private string GetMod11(string number, string multipliers) {
            return GetMod11(number, multipliers, "X");
        }
        private string GetMod11(string number) {
            return GetMod11(number, "", "X");
        }
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative) {
            return GetIntFromString(@string, allowNegative, 0, 0);
        }
        private string GetIntFromString(string @string) {
            return GetIntFromString(@string, false, 0, 0);
        }
        /// <summary>
        /// Returns only the digits of the trimmed text, plus a leading minus when negatives are
        /// allowed by the flag or by a negative min. Clamping to [min, max] happens only when max
        /// is positive or min is negative; text that does not parse as a long, such as "" or a lone
        /// "-", then becomes 0 before clamping. Example: " -45x6" with allowNegative, max 100 and
        /// min -100 keeps "-456", which is clamped to "-100".
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min) {
            bool true_ = true;
            string l;
            long n;
            short index;
            string numbers;
            bool negativeOK;
            if(min < 0 || allowNegative) {
                negativeOK = true;
            } else {
                negativeOK = false;
            }
            @string = @string.Trim();
            numbers = "";
            for(index = 0; index < @string.Length; index++) {
                l = @string.Substring(index ,1);
                if((l == "0") ||
                   (l == "1") ||
                   (l == "2") ||
                   (l == "3") ||
                   (l == "4") ||
                   (l == "5") ||
                   (l == "6") ||
                   (l == "7") ||
                   (l == "8") ||
                   (l == "9") ||
                   (((l == "-") && (negativeOK == true_)) && (index == 0))) {
                    numbers = numbers + l;
                }
            }
            if((max > 0) || (min < 0)) {
                n = 0;
                try {
                    n = Convert.ToInt64(numbers);
                } catch {
                }
                if(n > max) {
                    n = max;
                } else if(n < min) {
                    n = min;
                }
                numbers = n.ToString();
            }
            return numbers;
        }
        /// <summary>
        /// With negatives allowed the range is made symmetric, from -max to max.
        /// </summary>
        private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max) {
            bool true_ = true;
            if(allowNegative == true_) {
                return GetIntFromString(@string ,true_ ,max ,(-max));
            }
            return GetIntFromString(@string, allowNegative, max, 0);
        }
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative) {
            return GetDoubleFromString(@string, allowNegative, 0);
        }
        private string GetDoubleFromString(string @string) {
            return GetDoubleFromString(@string, false, 0);
        }
        /// <summary>
        /// Keeps the digits, a leading minus when allowNegative is set, and only the first comma or
        /// period, dropping later ones. With max 0 the filtered text is returned as is and may
        /// still carry either separator. Otherwise the separator is changed to the current
        /// culture's, the text is parsed (0 on failure) and clamped to [-max, max] or [0, max].
        /// Example: "1.234,5" keeps "1.2345", which parses as 1.2345 whatever the culture.
        /// </summary>
        private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max) {
            bool true_ = true;
            @string = @string.Trim();
            string l;
            string numbers = "";
            double d;
            short index;
            bool decimaalTegnAdded = false;
            for(index = 0; index < @string.Length; index++) {
                l = @string.Substring(index ,1);
                if((l == "0") ||
                   (l == "1") ||
                   (l == "2") ||
                   (l == "3") ||
                   (l == "4") ||
                   (l == "5") ||
                   (l == "6") ||
                   (l == "7") ||
                   (l == "8") ||
                   (l == "9") ||
                   ((l == "-") && (allowNegative == true_) && (index == 0))) {
                    numbers = numbers + l;
                } else if((l == ",") ||
                          (l == ".")) {
                    if(decimaalTegnAdded == false) {
                        numbers = numbers + l;
                        decimaalTegnAdded = true;
                    }
                }
            }
            if(max != 0) {
                // Formatting 12.34 shows which decimal separator the current culture uses.
                double test = 12.34;
                string testString = test.ToString();
                if(testString.Contains(",")) {
                    numbers = numbers.Replace(".", ",");
                } else if(testString.Contains(".")) {
                    numbers = numbers.Replace(",", ".");
                }

                d = 0.0;
                try {
                    d = Convert.ToDouble(numbers);
                } catch {
                }
                if(d > max) {
                    d = max;
                }
                if(allowNegative == true_) {
                    double max2 = -max;
                    if(d < max2) {
                        d = max2;
                    }
                } else if(allowNegative == false) {
                    if(d < 0) {
                        d = 0;
                    }
                }
                numbers = d.ToString();
            }
            return numbers;
        }
        /// <summary>
        /// Checks that text is a positive whole number. Text shorter than 12 characters must parse
        /// as a long greater than 0. Longer text is checked in 10-character chunks, each of which
        /// must parse as a long. Example: 25 characters give 25 / 10 + 1 = 3 chunks; the appended
        /// zeros keep the last Substring in range and fill the final chunk.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIntString(string @string) {
            short index;
            string l;
            if(@string.Length < 12) {
                try {
                    long n;
                    n = Convert.ToInt64(@string);
                    return n > 0L;
                } catch {
                    return false;
                }
            }
            short multisteps;

            multisteps = ((short) ((@string.Length / 10) + 1));
            @string = @string + "000000000000000000000";
            for(index = 0; index < multisteps; index++) {
                l = @string.Substring(index * 10 ,10);
                try {
                    Convert.ToInt64(l);
                } catch {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Removes every selected item and then selects the item that now sits at the lowest
        /// removed index, or the last item if that index is past the end. Example: with five items
        /// and indexes 1 and 3 selected, two items remain and index 1 (formerly index 2) is
        /// selected. With nothing selected, the last item is selected.
        /// </summary>
        private void RemoveSelectedItems(ListView listView) {
            bool true_ = true;
            int removeNumber;
            int number = listView.Items.Count - 1;
            // Walks backwards so each RemoveAt shifts only items already visited.
            for(removeNumber = listView.Items.Count - 1; removeNumber > -1; removeNumber--) {
                if(listView.Items[removeNumber].Selected == true_) {
                    if(removeNumber < number) {
                        number = removeNumber;
                    }
                    listView.Items.RemoveAt(removeNumber);
                }
            }
            if(listView.Items.Count >= 1) {
                if((listView.Items.Count - 1) < number) {
                    listView.Items[listView.Items.Count - 1].Selected = true;
                } else {
                    listView.Items[number].Selected = true;
                }
                // Moves focus to the list so the new selection is visible.
                listView.Select();
            }
        }
        /// <summary>
        /// Builds a description of the running Windows system: platform name, then
        /// major.minor.revision.build, then a release label when a known major, minor and build
        /// combination matches. Any platform other than the three listed is reported as WinCE.
        /// Example: version 6.1, build 7601, revision 0 gives "Win32NT 6.1.0.7601 (Windows 7 /
        /// Win2008Server R2)".
        /// </summary>
        private string GetInformationOsVersion() {
            string str;
            OperatingSystem osInfo = Environment.OSVersion;
            switch(osInfo.Platform) {
                case PlatformID.Win32NT:
                    str = "Win32NT";
                    break;
                case PlatformID.Win32S:
                    str = "Win32S";
                    break;
                case PlatformID.Win32Windows:
                    str = "Win32Windows";
                    break;
                default:
                    str = "WinCE";
                    break;
            }
            Version version = osInfo.Version;
            if(version != null) {
                short build = (short) version.Build;
                short major = (short) version.Major;
                short minor = (short) version.Minor;
                int revision = version.Revision;
                // Revision comes before build in this string, unlike the order of
                // Version.ToString().
                str = ((((((((str + " ") + major.ToString()) + ".") + minor.ToString()) + ".") + revision.ToString()) + ".") + build.ToString());
                if(major == 4) {
                    if(minor == 1) {
                        str = (str + " (WinNT)");
                    } else if(minor == 10) {
                        str = (str + " (Windows 98)");
                    } else if(minor == 90) {
                        str = (str + " (Windows Me)");
                    }
                } else if(major == 5) {
                    if(minor == 0) {
                        str = (str + " (Windows 2000)");
                    } else if(minor == 1) {
                        if(build == 2600) {
                            str = (str + " (Windows XP)");
                        }
                    } else if(minor == 2) {
                        if(build == 3790) {
                            str = (str + " (Windows XP 64-bit)");
                        }
                    }
                } else if(major == 6) {
                    if(minor == 0) {
                        if(build == 6000) {
                            str = (str + " (Vista / Win2008Server)");
                        }
                    } else if(minor == 1) {
                        if(build >= 7600) {
                            str = (str + " (Windows 7 / Win2008Server R2)");
                        }
                    } else if(minor == 2) {
                        str = (str + " (Windows 8 / Win2012Server)");
                    } else if(minor == 3) {
                        str = (str + " (Windows 8.1 / Win2012Server R2)");
                    }
                } else if(major == 10) {
                    str = (str + " (Windows 10)");
                }
            }
            return str;
        }
        private string GetInformationIpAddress() {
            string hostName = "";
            try {
                hostName = Dns.GetHostName();
            }
            catch(Exception exception) {
                DateTime d = DateTime.Now;
                SaveErrorLogEntry(d ,"Exception on System::Net::Dns::GetHostName()" ,exception.Message);
                return "";
            }

            IPHostEntry ipHost = Dns.GetHostEntry(hostName);

            for(short index = 0; index < ipHost.AddressList.Length; index++) {
                string IpString;
                IpString = ipHost.AddressList[index].ToString();
                if(IpString == "127.0.0.1") {
                    return "";
                }
                string[] words;
                string ipRow;
                // Dots become spaces so CountWords and GetWords can count and split the four
                // parts.
                ipRow = IpString.Replace(".", " ");
                if(CountWords(ipRow) == 4) {
                    words = GetWords(ipRow);
                    if((words[0].Length < 4) &&
                       (words[1].Length < 4) &&
                       (words[2].Length < 4) &&
                       (words[3].Length < 4)) {
                        try {
                            if((Convert.ToInt16(words[0]) < 1000) &&
                               (Convert.ToInt16(words[1]) < 1000) &&
                               (Convert.ToInt16(words[2]) < 1000) &&
                               (Convert.ToInt16(words[3]) < 1000)) {
                                return IpString;
                            }
                        } catch {
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Prepares text for an SQL statement: null becomes empty, single quotes become an acute
        /// accent, curly braces become parentheses, and the result is cut to maxLength characters.
        /// </summary>
        private string ProperSqlString(string text, int maxLength) {
            if(text == null){
                return("");
            }
            text = text.Replace("\'", "´");
            text = text.Replace("'", "´");
            text = text.Replace("{", "(");
            text = text.Replace("}", ")");
            if(text.Length > maxLength){
                text = text.Substring(0 ,maxLength);
            }
            return(text);
        }
        /// <summary>
        /// The very large limit means the text is in effect never cut.
        /// </summary>
        private string ProperSqlString(string text){
            return(ProperSqlString(text ,999999999));
        }
        /// <summary>
        /// Prices part of an agreement after a percent discount. When billIntervallDays is below 1,
        /// billIntervall is counted in months of a yearly price; otherwise billIntervallDays is
        /// counted in days of a 366-day year. The result is rounded to two decimals. Example: price
        /// 1200, amount 1, discount 10, interval 3, days 0 gives 1200 * 3 * 0.9 / 12 = 270.00.
        /// </summary>
        private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
            discount = (100 - discount) / 100;
            double totalPrice;
            if(billIntervallDays < 1.0) {
                totalPrice = (amount * billIntervall) * price * discount / 12;
            } else {
                totalPrice = (amount * billIntervallDays) * price * discount / 366;
            }
            return Convert.ToDouble(Convert.ToInt64(totalPrice * 100)) / 100;
        }
        /// <summary>
        /// Adds VAT given in percent, without rounding; 100 at 25 gives 125.
        /// </summary>
        private double CalculatePriceInclVat(double price, double vat) {
            return ((vat + 100.0) * price) / 100.0;
        }
        /// <summary>
        /// Inverse of CalculatePriceInclVat: 125 at 25 gives 100, without rounding.
        /// </summary>
        private double CalculatePriceExclVat(double priceIncl, double vat) {
            return 100 / (vat + 100.0) * priceIncl;
        }
        /// <summary>
        /// VAT amount rounded to two decimals; Convert.ToInt64 rounds halves to the even value.
        /// Example: 99.99 at 25 gives 24.9975, which rounds to 25.00.
        /// </summary>
        private double CalculateVat(double price, double vat) {
            return(Convert.ToDouble(Convert.ToInt64((price * vat) / 100 * 100)) / 100);
        }
        /// <summary>
        /// Price times amount less a percent discount, rounded to two decimals. Example: 10 * 3
        /// with 15 discount gives 25.50.
        /// </summary>
        private double CalculateServicePrice(double price, double amount, double discount){
            return(Convert.ToDouble(Convert.ToInt64((price * amount) * ((100.0 - discount) / 100) * 100)) / 100);
        }
        /// <summary>
        /// Returns a longer copy with the new slots set to empty strings; increase must not be
        /// negative, since the copy loop walks the whole old array.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase) {
            int newSize = oldArray.Length + increase;
            string[] newArray = new string[newSize];
            for(int index = 0; index < oldArray.Length; index++) {
                newArray[index] = oldArray[index];
            }
            for(int index = oldArray.Length; index < newArray.Length; index++) {
                newArray[index] = "";
            }
            return newArray;
        }
        private int[] IncreaseInt32Array(int[] oldArray, int increase) {
            int newSize = oldArray.Length + increase;
            int[] newArray = new int[newSize];
            for(int index = 0; index < oldArray.Length; index++) {
                newArray[index] = oldArray[index];
            }
            for(int index = oldArray.Length; index < newArray.Length; index++) {
                newArray[index] = 0;
            }
            return newArray;
        }
        private short[] IncreaseInt16Array(short[] oldArray, int increase) {
            int newSize = oldArray.Length + increase;
            short[] newArray = new short[newSize];
            for(int index = 0; index < oldArray.Length; index++) {
                newArray[index] = oldArray[index];
            }
            for(int index = oldArray.Length; index < newArray.Length; index++){
                newArray[index] = 0;
            }
            return newArray;
        }
        private long[] IncreaseInt64Array(long[] oldArray, int increase) {
            int newSize = oldArray.Length + increase;
            long[] newArray = new long[newSize];
            for (int index = 0; index < oldArray.Length; index++) {
                newArray[index] = oldArray[index];
            }
            for (int index = oldArray.Length; index < newArray.Length; index++) {
                newArray[index] = 0;
            }
            return newArray;
        }
        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {
            int newSize = oldArray.Length + increase;
            bool[] newArray = new bool[newSize];
            for(int index = 0; index < oldArray.Length; index++) {
                newArray[index] = oldArray[index];
            }
            for(int index = oldArray.Length; index < newArray.Length; index++)  {
                newArray[index] = false;
            }
            return newArray;
        }
        /// <summary>
        /// Each new slot gets the current time, read once per slot.
        /// </summary>
        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) {
            int newSize = oldArray.Length + increase;
            DateTime[] newArray = new DateTime[newSize];
            for(int index = 0; index < oldArray.Length; index++) {
                newArray[index] = oldArray[index];
            }
            for(int index = oldArray.Length; index < newArray.Length; index++) {
                DateTime dateTimeNow = DateTime.Now;
                newArray[index] = dateTimeNow;
            }
            return newArray;
        }
        private double[] IncreaseDoubleArray(double[] oldArray, int increase) {
            int newSize = oldArray.Length + increase;
            double[] newArray = new double[newSize];
            for(int index = 0; index < oldArray.Length; index++) {
                newArray[index] = oldArray[index];
            }
            for(int index = oldArray.Length; index < newArray.Length; index++) {
                newArray[index] = 0;
            }
            return newArray;
        }
        /// <summary>
        /// Finds the last end date of an agreement that renews every length months from
        /// agreementStart. Without cancellation the end is placed 100 periods ahead. When canceled,
        /// the end moves forward one whole period at a time while it is still before cancelDate
        /// plus the notice of cancelTime months, for at most 999 steps. Example: length 12 and a
        /// notice ending in month 17 after the start: the first end at month 12 is earlier, so it
        /// becomes month 24, which is kept.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime) {
            if(canceled == false) {
                return agreementStart.AddMonths(length * 100);
            }
            short index;
            DateTime agreementEndDate = agreementStart.AddMonths(length);
            DateTime cancelEndDate = cancelDate.AddMonths(cancelTime);
            for(index = 0; index < 999; index++) {
                // An end date equal to the notice end is kept; the loop does not break early, but
                // later passes change nothing once the end is past the notice end.
                if(cancelEndDate > agreementEndDate) {
                    agreementEndDate = agreementStart.AddMonths(length * (index + 2));
                }
            }
            return agreementEndDate;
        }
        /// <summary>
        /// Shows the localized no-permission message, using strStandard_Message as caption.
        /// </summary>
        private void NoUserAccessMessage() {
            string str;

            if(selectedLanguage == "en") {
                str = "The user has no permission.";
            } else if(selectedLanguage == "no") {
                str = "Brukeren mangler tillatelse.";
            } else if(selectedLanguage == "de") {
                str = "Brugeren mangler tilladelse.";
            } else if(selectedLanguage == "fi") {
                str = "Käyttäjälle puuttuu lupa.";
            } else {
                str = "Användaren saknar behörighet.";
            }
            MessageBox.Show(str, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Turns an internet address into readable words. Text without a dot is returned unchanged.
        /// Dots become spaces and anything from the first @ on is cut off. Words longer than four
        /// characters that contain no colon, slash or comma are joined with spaces. If no word
        /// qualifies, or nothing is left before the @, the original text is returned. Example:
        /// "alpha.beta.gamma" gives "alpha gamma", since "beta" is only four characters long.
        /// </summary>
        private string GetStringFromInternetAddress(string address) {
            short index;
            string stringBack;
            string[] words;
            string save = address;
            if(!address.Contains(".")) {
                return address;
            }
            address = address.Replace(".", " ");
            for(index = 0; index < address.Length; index++) {
                if(address.Substring(index ,1) == "@") {
                    address = address.Substring(0 ,index);
                    break;
                }
            }
            if(string.IsNullOrWhiteSpace(address)) {
                return save;
            }
            words = GetWords(address ," ");
            stringBack = "";
            for(index = 0; index < words.Length; index++) {
                if(words[index].Length > 4) {
                    if(!words[index].Contains(":") &&
                       !words[index].Contains("/") &&
                       !words[index].Contains(",")) {
                        if(stringBack != "") {
                            stringBack = stringBack + " ";
                        }
                        stringBack = stringBack + words[index];
                    }
                }
            }
            if(stringBack == "") {
                return save;
            }
            return stringBack;
        }
        /// <summary>
        /// Appends a time stamp, the internal error text and the exception text to ErrorLog.bin as
        /// three length-prefixed strings written by BinaryWriter. A failure closes the stream,
        /// waits timeBetweenSaveLoad milliseconds and tries again, up to maxSaveAttempts times.
        /// Returns true once a write succeeds and false after all tries fail.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError) {
            FileStream fileName = null;
            BinaryWriter save;
            for(int index = 0; index < maxSaveAttempts; index++) {
                try {
                    fileName = new FileStream(binDirectory + "ErrorLog.bin" ,FileMode.Append);
                    save = new BinaryWriter(fileName);
                    save.Write(dateTime.ToString());
                    save.Write(internalError);
                    save.Write(exceptionError);
                    fileName.Close();
                    return true;
                } catch {
                    try {
                        // fileName may still be null if the FileStream constructor threw; the
                        // empty catch absorbs that.
                        fileName.Close();
                    } catch {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                    continue;
                }
            }
            try {
                fileName.Close();
            } catch {
            }
            return false;
        }
        /// <summary>
        /// Shows the wait cursor on this form; call ProcessStop when the work ends to restore it.
        /// </summary>
        public void ProcessStart() {
            Cursor = Cursors.WaitCursor;
        }
        public void ProcessStop() {
            Cursor = Cursors.Default;
        }
        private double GetRoundOffValue(string currency ,double dblPriceIncl ,double dblPriceExcl ,double dblVat){
            bool true_ = true;

            string neededDivider = "";

            // Formatting 1.2 shows whether the current culture uses a comma or a period as decimal
            // separator.
            string test = Convert.ToString(1.2);
            if(test.Contains(",") == true_){
                neededDivider = ",";
            }
            if(test.Contains(".") == true_){
                neededDivider = ".";
            }

            dblVat = Convert.ToDouble(ConvertToPrice(currency ,dblVat.ToString() ,
                                                     false ,false).Replace(",",neededDivider).Replace(".",neededDivider));
            dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency ,dblPriceExcl.ToString() ,
                                                           false ,false).Replace(",",neededDivider).Replace(".",neededDivider));
            double roundOff = Convert.ToDouble(ConvertToPrice(currency ,dblPriceIncl.ToString() ,
                                                              true ,false).Replace(",",neededDivider).Replace(".",neededDivider)) - dblVat - dblPriceExcl;

            if(roundOff > 0){
                roundOff = roundOff + 0.00001;   // To turn of rounding errors
            }else if(roundOff < 0){
                roundOff = roundOff - 0.00001;   // To turn of rounding errors
            }
            return(roundOff);
        }
        /// <summary>
        /// Returns false as soon as one byte of the text's ASCII encoding lies outside the accepted
        /// sets, and true otherwise, including for empty text. The value 46 is accepted first. The
        /// email flag only decides whether the value 64 is accepted.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email) {
            bool true_ = true;

            byte @char;   // ASCII
            int index;
            int numberOfChars;

            byte[] chars = Encoding.ASCII.GetBytes(@string);

            numberOfChars = chars.Length;
            for(index = 0; index < numberOfChars; index++) {
                @char = chars[index];
                if(@char == 46) {
                } else if(((@char > 64) && (@char < 91)) ||
                          ((@char > 96) && (@char < 123)) ||
                          ((@char > 47) && (@char < 58)) ||
                          ((@char == 33) ||
                           ((@char > 34) && (@char < 40)) ||
                           (@char == 42) ||
                           (@char == 43) ||
                           (@char == 45) ||
                           (@char == 47) ||
                           (@char == 61) ||
                           (@char == 63))) {
                } else if((((@char == 64) && (email == true_)) ||
                           ((@char > 93) && (@char < 97)) ||
                           ((@char > 122) && (@char < 127)) ||
                           (@char == 140) ||
                           (@char == 142) ||
                           (@char == 156) ||
                           (@char == 158) ||
                           (@char == 159) ||
                           (@char > 191))) {
                } else {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The short form accepts the email value 64.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckValidInternetCharacters(string @string) {
            return CheckValidInternetCharacters(@string ,true);
        }
        /// <summary>
        /// Sets the step size to grow with the current value: under 20 steps by 1, under 200 by 10,
        /// and so on up to 10000 for values under 200000. From 200000 up the increment is left as
        /// it was. Example: at 150 each click moves by 10.
        /// </summary>
        private void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {
            if(numericUpDown.Value < 20) {
                numericUpDown.Increment = 1;
            } else if(numericUpDown.Value < 200) {
                numericUpDown.Increment = 10;
            } else if(numericUpDown.Value < 2000) {
                numericUpDown.Increment = 100;
            } else if(numericUpDown.Value < 20000) {
                numericUpDown.Increment = 1000;
            } else if(numericUpDown.Value < 200000) {
                numericUpDown.Increment = 10000;
            }
        }
        /// <summary>
        /// Marks a label as changed by giving it colorChangedText.
        /// </summary>
        private void ValidateLabelChange(Label label) {
            label.ForeColor = colorChangedText;
        }
        /// <summary>
        /// Changes only the calendar colors of the picker, not its edit box.
        /// </summary>
        private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker) {
            dateTimePicker.CalendarTitleForeColor = colorChangedText;
            dateTimePicker.CalendarForeColor = colorChangedText;
        }
        /// <summary>
        /// Trims the text and strips leading zeros. Example: "  007" gives "7", and a text of only
        /// zeros becomes an empty string rather than "0". The index check stops the loop after at
        /// most the starting length plus one passes.
        /// </summary>
        private string RemoveInitialZeros(string @string) {
            @string = @string.Trim();
            for(int index = 0, startLength = @string.Length; (@string.Length > 0) && (@string.Substring(0, 1) == "0"); index++){
                @string = @string.Substring(1, (@string.Length - 1));
                if(index >= startLength) {
                    break;
                }
            }
            return @string;
        }
    }
}
