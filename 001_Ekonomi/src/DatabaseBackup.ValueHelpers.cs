/*
 * Helper routines for the DatabaseBackup form: cleaning user-typed numbers, prices and addresses,
 * VAT and agreement arithmetic, growing typed arrays, keeping windows on screen, computing
 * modulus-11 check digits, reporting OS and IP details, and appending to a binary error log. Most
 * overloads only fill in defaults and forward to one full version. Several methods read form
 * fields kept elsewhere in the class: selectedLanguage picks the message text, autoScaleRatioX/Y
 * drive window scaling, binDirectory, maxSaveAttempts and timeBetweenSaveLoad control logging, and
 * colorChangedText marks edited controls. GetInformationIpAddress reports a host-name failure
 * through SaveErrorLogEntry.
 */
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Management;
using System.Management.Instrumentation;
using System.DirectoryServices;
using Microsoft.Win32;
using Ekonomi;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.IO.Compression;
using System.Security.Principal;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using BarcodeLib;

namespace Ekonomi {
   public partial class DatabaseBackup : Form {
      /// <summary>
      /// Moves and resizes a form so it fits the desktop, then enlarges its MinimumSize by a share
      /// of the form-wide auto-scale ratio. ratioX and ratioY set how much of the extra scale is
      /// applied: 0 ignores it and 1 applies all of it.
      /// </summary>
      void CheckFormValues(Form form, double ratioX, double ratioY) {
         bool primary = true;

         int maxWidth;
         int maxHeight;
         int index;
         string message;
         Screen[] screen = Screen.AllScreens;

         // The width limit is the sum of every screen's working-area width, as if the screens sat
         // side by side. The height limit is the primary screen's working-area height, or 700 when
         // no screen reports itself as primary.
         maxWidth = 0;
         maxHeight = 700;
         for (index = 0; index < screen.Length; index++) {
            if (screen[index].Primary == primary) {
               maxHeight = screen[index].WorkingArea.Height;
            }
            maxWidth = screen[index].WorkingArea.Width + maxWidth;
         }

         // A form whose top-left corner lies within 3 pixels of the limits, or beyond them, counts
         // as off the desktop. If the user answers No, the method returns at once and skips the
         // clamping and scaling below.
         if ((maxWidth < form.Location.X + 3) || (maxHeight < form.Location.Y + 3)) {
            if (selectedLanguage == "en") { message = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?"; }
            else if (selectedLanguage == "no") { message = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?"; }
            else if (selectedLanguage == "de") { message = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?"; }
            else if (selectedLanguage == "fi") { message = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?"; }
            else { message = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?"; }
            if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) { return; }
            form.Location = new Point(3, 3);
         }

         // The right and bottom edges are pulled back inside the limits, but the corner never goes
         // below 3. A form 900 wide at X=600 with a 1280 limit moves to X=380.
         if (form.Width + form.Location.X > maxWidth) {
            index = maxWidth - form.Width;
            index = index < 3 ? 3 : index;
            form.Location = new Point(index, form.Location.Y);
         }
         if (form.Height + form.Location.Y > maxHeight) {
            index = maxHeight - form.Height;
            index = index < 3 ? 3 : index;
            form.Location = new Point(form.Location.X, index);
         }

         // A position left of or above the virtual screen's origin is reset to 3, which covers
         // monitors placed at negative coordinates.
         if (form.Location.X < SystemInformation.VirtualScreen.Left) form.Location = new Point(3, form.Location.Y);
         if (form.Location.Y < SystemInformation.VirtualScreen.Top) form.Location = new Point(form.Location.X, 3);

         // A form that is wider or taller than the limit is cut to the limit minus 6, but never
         // below its MinimumSize.
         if ((form.Width > maxWidth)) {
            index = maxWidth - 6;
            if (index < form.MinimumSize.Width) index = form.MinimumSize.Width;
            form.Size = new Size(index, form.Height);
         }
         if ((form.Height > maxHeight)) {
            index = maxHeight - 6;
            if (index < form.MinimumSize.Height) index = form.MinimumSize.Height;
            form.Size = new Size(form.Width, index);
         }

         // Only dimensions the user can resize, where the minimum and maximum differ, are scaled.
         // With autoScaleRatioX 1.4 and ratioX 0.25 the factor is 1.1, so a minimum width of 400
         // becomes 440.
         if ((autoScaleRatioX > 1.0) || (autoScaleRatioY > 1.0)) {
            if ((form.MinimumSize.Width != form.MaximumSize.Width) || (form.MinimumSize.Height != form.MaximumSize.Height)) {
               double d;
               double e;
               int f;
               int g;
               if (form.MinimumSize.Width != form.MaximumSize.Width) {
                  d = (autoScaleRatioX - 1) * ratioX + 1;
                  f = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * d);
                  if (f > form.MaximumSize.Width) {
                     // In WinForms a MaximumSize of 0 means no limit, so the scaled minimum is
                     // capped only when a real maximum is set.
                     if (form.MaximumSize.Width > 0) f = form.MaximumSize.Width;
                  }
               } else f = form.MinimumSize.Width;
               if (form.MinimumSize.Height != form.MaximumSize.Height) {
                  e = (autoScaleRatioY - 1) * ratioY + 1;
                  g = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * e);
                  if (g > form.MaximumSize.Height) {
                     if (form.MaximumSize.Height > 0) g = form.MaximumSize.Height;
                  }
               } else g = form.MinimumSize.Height;
               form.MinimumSize = new Size(f, g);
            }
         }
      }

      /// <summary>
      /// Applies a quarter of the extra horizontal scale and half of the extra vertical scale.
      /// </summary>
      void CheckFormValues(Form form) {
         CheckFormValues(form, 0.25, 0.5);
      }
      /// <summary>
      /// Computes a modulus-11 check character for the digits of number. An empty number gives "".
      /// A remainder of 0 gives "0", and a check value of 10 gives charX.
      /// </summary>
      string GetMod11(string number, string multipliers, string charX) {
         int[] digit;
         double sum;
         int result;
         short mult;
         short calc;
         short mod;
         int index;

         multipliers = OnlyKeepNumbersInString(multipliers);
         number = OnlyKeepNumbersInString(number);

         if (String.IsNullOrEmpty(number)) return "";

         // The multiplier string is doubled until it is at least as long as the number, so every
         // digit finds a weight at its position.
         if (multipliers.Length > 0) {
            for (index = 0; multipliers.Length < number.Length; index++) {
               multipliers = multipliers + multipliers;
            }
         }

         digit = new int[number.Length];
         for (index = 0; index < digit.Length; index++) {
            digit[index] = 0;
         }

         // Digits are stored right to left, so digit[0] is the last digit of number and gets the
         // first weight.
         for (mod = 0; mod < number.Length; mod++) {
            digit[mod] = Convert.ToInt32(number.Substring(number.Length - mod - 1, 1));
         }

         mult = 2;
         result = 0;

         // With no multipliers the weights run 2, 3, 4, 5, 6, 7 and then start again at 2. For
         // "123" the sum is 3·2 + 2·3 + 1·4 = 16.
         if (multipliers == "") {
            for (calc = 0; calc < digit.Length; calc++) {
               result = digit[calc] * mult + result;
               mult = (short)(mult + 1);
               mult = mult <= 7 ? mult : (short)2;
            }
         }
         else {
            // Custom weights are also read from the left of the multiplier string, and weight i is
            // applied to the i-th digit counted from the right.
            for (calc = 0; calc < digit.Length; calc++) {
               result = Convert.ToInt32(multipliers.Substring(calc, 1)) * digit[calc] + result;
            }
         }

         // The fractional part of result/11 stands for the remainder. For 16 it is 16/11 − 1 ≈
         // 0.4545, and a near-zero fraction gives "0".
         sum = Convert.ToDouble(result) / 11 - Convert.ToDouble(result / 11);

         if ((sum > -0.001) && (sum < 0.001)) { return "0"; }

         // Multiplying the fraction by 11 recovers the remainder, here 5, so the check value is 11
         // − 5 = 6. A remainder of 1 gives 10, which returns charX.
         sum = 11 - sum * 11;

         return (Convert.ToInt16(sum) == 10) ? charX : Convert.ToInt16(sum).ToString();

      }
      string GetMod11(string number, string multipliers) {
         return GetMod11(number, multipliers, "X");

      }
      string GetMod11(string number) {
         return GetMod11(number, "", "X");

      }
      /// <summary>
      /// Passing max 0 turns off clamping, so the result is just the filtered characters.
      /// </summary>
      string GetIntFromString(string @string, bool allowNegative) {
         return GetIntFromString(@string, allowNegative, 0);
      }
      string GetIntFromString(string @string) {
         return GetIntFromString(@string, false, 0);
      }
      /// <summary>
      /// Keeps the digits of the input, and a leading minus sign when allowed, then clamps the
      /// result to [min, max] when a limit is set. The result is returned as a string.
      /// </summary>
      string GetIntFromString(string @string, bool allowNegative, long max, long min) {
         string[] stringArray = new string[6];
         string @char;
         long sum;
         short index;
         bool useNegative = (min < 0 || allowNegative ? true : false);
         // The input must not be null. A minus sign is kept only when allowNegative is set or
         // min is negative, and it is the first character after trimming.
         @string = @string.Trim();
         stringArray[0] = "";

         for (index = 0; index < @string.Length; index++) {
            @char = @string.Substring(index, 1);
            if (@char == "0" || @char == "1" || @char == "2" || @char == "3" || @char == "4" || @char == "5" || @char == "6" || @char == "7" || @char == "8" || @char == "9" || ((@char == "-") && useNegative == true && index == 0)) {
               stringArray[0] = stringArray[0] + @char;
            }
         }

         // Clamping runs only when max is above 0 or min is below 0. In that case input that is
         // empty, a lone "-" or too big for Int64 is first treated as 0 and then clamped.
         if (max > 0 || min < 0) {
            sum = 0;
            try { sum = Convert.ToInt64(stringArray[0]); }
            catch { }
            if (sum > max) {
               sum = max;
            } else if (sum < min) {
               sum = min;
            }
            stringArray[0] = sum.ToString();
         }

         return stringArray[0];
      }
      /// <summary>
      /// Builds a symmetric range. With ("12a3", false, 100) the filtered text is "123", which is
      /// clamped to "100". With allowNegative true and max 0 the range is [0, -0], so no clamping
      /// takes place.
      /// </summary>
      string GetIntFromString(string @string, bool allowNegative, long max) {
         if (allowNegative == true) {
            return GetIntFromString(@string, true, max, -max);
         }
         else {
            return GetIntFromString(@string, allowNegative, max, 0);
         }
      }

      string GetDoubleFromString(string @string, bool allowNegative) {
         return GetDoubleFromString(@string, allowNegative, 0);
      }
      string GetDoubleFromString(string @string) {
         return GetDoubleFromString(@string, false);
      }
      /// <summary>
      /// Keeps the digits, a leading minus when allowed, and only the first comma or dot, so
      /// "1.234,5" becomes "1.2345". When max is 0, that filtered text is returned without being
      /// parsed.
      /// </summary>
      string GetDoubleFromString(string @string, bool allowNegative, double max) {
         string[] stringArray = new string[6];
         string @char;
         double sum;
         short index;
         stringArray[1] = "";
         bool dotFound = false;

         @string = @string.Trim();
         for (index = 0; index < @string.Length; index++) {
            @char = @string.Substring(index, 1);
            if (@char == "0" || @char == "1" || @char == "2" || @char == "3" || @char == "4" || @char == "5" || @char == "6" || @char == "7" || @char == "8" || @char == "9" || ((@char == "-") && allowNegative == true && index == 0)) {
               stringArray[1] = stringArray[1] + @char;
            }
            else if ((@char == ",") || (@char == ".")) {
               if (!dotFound) {
                  stringArray[1] = stringArray[1] + @char;
                  dotFound = true;
               }
            }
         }

         // Before parsing, the kept separator is switched to the current culture's decimal mark,
         // found by formatting 12.34. Otherwise "1.5" could parse as 15 under a comma culture.
         if (max != 0) {
            @char = (12.34).ToString();
            if (@char.Contains(",")) {
               stringArray[1] = stringArray[1].Replace(".", ",");
            } else if (@char.Contains(".")) {
               stringArray[1] = stringArray[1].Replace(",", ".");
            }
            sum = 0;
            try { sum = Convert.ToDouble(stringArray[1]); }
            catch { }
            // The parsed value is clamped to [-max, max] when negatives are allowed and to [0,
            // max] otherwise. Text that fails to parse becomes 0, and the result is returned
            // formatted in the current culture.
            if (sum > max) { sum = max; }
            if (allowNegative == true) {
               if (sum < -max) { sum = -max; }
            } else if (!allowNegative) {
               if (sum < 0) { sum = 0; }
            }
            stringArray[1] = sum.ToString();
         }

         return stringArray[1];
      }

      /// <summary>
      /// Checks whether a string holds an integer. Strings of 12 or more characters are split into
      /// 10-character chunks, and each chunk must parse as Int64. Shorter strings must parse to a
      /// value above 0.
      /// </summary>
      bool CheckIntString(string @string) {
         short index;
         string str;
         short max;

         if (@string.Length >= 12) {
            // There are length/10 + 1 chunks, and the 21 padding zeros keep the last Substring
            // inside the string. A 15-character input is checked as characters 0–9 and then 10–14
            // followed by five zeros.
            max = (Convert.ToInt16(@string.Length / 10 + 1));
            @string = @string + "000000000000000000000";

            for (index = 0; index < max; index++) {
               str = @string.Substring(index * 10, 10);
               try { Convert.ToInt64(str); }
               catch { return false; }

            }
            return true;
         }
         try {
            return (Convert.ToInt64(@string) > 0);
         }
         catch { return false; }
      }

      /// <summary>
      /// Removes every selected item, then selects the item that now holds the lowest removed
      /// index, so the selection stays near where it was.
      /// </summary>
      void RemoveSelectedItems(ListView listView) {
         bool selected = true;

         int index;
         int selectIndex = listView.Items.Count - 1;
         // Walking backwards means each RemoveAt only shifts items that have already been visited.
         // With items 0–4 and items 1 and 3 selected, the list left is [0, 2, 4] and old item 2 is
         // selected.
         for (index = listView.Items.Count - 1; index > -1; index--) {
            if (listView.Items[index].Selected == selected) {
               selectIndex = (index < selectIndex) ? index : selectIndex;
               listView.Items.RemoveAt(index);
            }
         }

         // If nothing was selected, selectIndex stays at the last item, which then gets selected.
         // When the removed index lies beyond the new end, the last item is chosen instead.
         // Select() gives the list the focus.
         if (listView.Items.Count >= 1) {
            if (listView.Items.Count - 1 < selectIndex) {
               listView.Items[listView.Items.Count - 1].Selected = true;
            }
            else {
               listView.Items[selectIndex].Selected = true;

            }
            listView.Select();
         }
      }

      /// <summary>
      /// Returns the platform name, the version and, for known major/minor/build combinations, a
      /// Windows release label. Any platform other than the three named ones is reported as
      /// "WinCE".
      /// </summary>
      string GetInformationOsVersion() {
         string op;
         int serv;
         short subversion;
         short version;
         short build;
         string[] array;
         System.OperatingSystem operatingSystem = Environment.OSVersion;
         System.PlatformID platformId = operatingSystem.Platform;

         if (platformId == PlatformID.Win32NT) {
            op = "Win32NT";
         } else if (platformId == PlatformID.Win32S) {
            op = "Win32S";
         } else if (platformId == PlatformID.Win32Windows) {
            op = "Win32Windows";
         } else {
            op = "WinCE";
         }

         System.Version verx = operatingSystem.Version;
         if (verx != null) {
            build = (short)verx.Build;
            version = (short)verx.Major;
            subversion = (short)verx.Minor;
            // The third number is the OS revision, kept as int.
            serv = verx.Revision;
            // The parts are joined as "Platform Major.Minor.Revision.Build", so the revision
            // appears before the build number.
            array = new string[9];
            array[0] = op;
            array[1] = " ";
            short svms;
            short @short = version;
            array[2] = @short.ToString();
            array[3] = ".";
            svms = subversion;
            array[4] = svms.ToString();
            array[5] = ".";
            array[6] = serv.ToString();
            array[7] = ".";
            @short = build;
            array[8] = @short.ToString();
            op = string.Concat(array);

            // A label is added only for exact matches. Version 5.1 gets "Windows XP" only for
            // build 2600, and version 6.1 is labelled for any build from 7600 up.
            if (version == 4) {
               if (subversion == 1) {
                  op = op + " (WinNT)";
               } else if (subversion == 10) {
                  op = op + " (Windows 98)";
               } else if (subversion == 90) {
                  op = op + " (Windows Me)";
               }
            }
            else if (version == 5) {
               if (subversion == 0) {
                  op = op + " (Windows 2000)";
               } else if (subversion == 1) {
                  if (build == 2600) {
                     op = op + " (Windows XP)";
                  }
               } else if (subversion == 2) {
                  if (build == 3790) {
                     op = op + " (Windows XP 64-bit)";
                  }
               }
            }
            else if (version == 6) {
               if (subversion == 0) {
                  if (build == 6000) {
                     op = op + " (Vista / Win2008Server)";
                  }
               } else if (subversion == 1) {
                  if (build >= 7600) {
                     op = op + " (Windows 7 / Win2008Server R2)";
                  }
               } else if (subversion == 2) {
                  op = op + " (Windows 8 / Win2012Server)";
               } else if (subversion == 3) {
                  op = op + " (Windows 8.1 / Win2012Server R2)";
               }
            }
            else if (version == 10) {
               op = op + " (Windows 10)";
            }
         }

         return op;
      }

      /// <summary>
      /// Returns the first IPv4-looking address of the local host, or "" if there is none. If the
      /// host name cannot be read, the error is written to the error log.
      /// </summary>
      string GetInformationIpAddress() {
         string[] wordsArray;
         short ipPos;
         string ipAddress;
         string thisIp;
         string newIp;
         System.Net.IPHostEntry entry;
         string hostname = "";
         try {
            hostname = System.Net.Dns.GetHostName();
         }
         catch (Exception e) {
            SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", e.Message);
            return "";
         }

         // GetHostEntry runs outside the try block, so a failure to resolve the name reaches the
         // caller as an exception.
         entry = System.Net.Dns.GetHostEntry(hostname);
         for (ipPos = 0; ipPos < entry.AddressList.Length; ipPos++) {
            ipAddress = entry.AddressList[ipPos].ToString();
            if (ipAddress == "127.0.0.1") {
               return "";
            } else {
               thisIp = ipAddress.Replace(".", " ");
               if (CountWords(thisIp) == 4) {
                  wordsArray = new string[4];
                  wordsArray = GetWords(thisIp);
                  // Each of the four parts must have at most three characters and parse as a
                  // number; the first address that passes is returned unchanged.
                  if ((wordsArray[0].Length < 4) && (wordsArray[1].Length < 4) && (wordsArray[2].Length < 4) && (wordsArray[3].Length < 4)) {
                     try {
                        if ((Convert.ToInt16(wordsArray[0]) < 1000) && (Convert.ToInt16(wordsArray[1]) < 1000) && (Convert.ToInt16(wordsArray[2]) < 1000) && (Convert.ToInt16(wordsArray[3]) < 1000)) {
                           newIp = ipAddress;
                           return (newIp);
                        }
                     }
                     catch {}
                  }
               }
            }
         }
         return "";
      }

      /// <summary>
      /// Swaps apostrophes for an acute accent and braces for parentheses, then cuts the text to
      /// maxLength characters. Null input gives "".
      /// </summary>
      string ProperSqlString(string text, int maxLength) {
         if (text == null) return "";

         text = text.Replace("'", "´");
         text = text.Replace("'", "´");
         text = text.Replace("{", "(");
         text = text.Replace("}", ")");

         if (text.Length > maxLength) text = text.Substring(0, maxLength);
         return (text);
      }
      string ProperSqlString(string text) {
         return ProperSqlString(text, 999999999);
      }

      /// <summary>
      /// Returns the agreement's charge for one billing period after discount, rounded to two
      /// decimals. price is treated as a yearly amount and split by months (/12) or by days (/366).
      /// </summary>
      double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays) {
         discount = (100 - discount) / 100;
         double percentNumber;
         // When billIntervallDays is below 1, billIntervall counts months: price 1200, amount 1,
         // discount 10 and 3 months give 1200·3·0.9/12 = 270. With 30 days the charge is
         // 1200·30·0.9/366 ≈ 88.52.
         if (billIntervallDays < 1) {
            percentNumber = (amount * billIntervall * price) * discount / 12;

         } else {
            percentNumber = (amount * billIntervallDays * price) * discount / 366;

         }

         // Converting through Int64 rounds to the nearest cent. Convert.ToInt64 rounds exact
         // halves to the even number.
         return Convert.ToDouble(Convert.ToInt64((percentNumber * 100))) / 100;
      }
      /// <summary>
      /// Adds VAT given in percent, so 100 at 25 % gives 125. The result is not rounded.
      /// </summary>
      double CalculatePriceInclVat(double price, double vat) {
         return ((vat + 100) * price / 100);
      }
      /// <summary>
      /// Removes VAT from a gross price, so 125 at 25 % gives 100. It is the inverse of
      /// CalculatePriceInclVat and is not rounded.
      /// </summary>
      double CalculatePriceExclVat(double priceIncl, double vat) {
         return (100 / (vat + 100)) * priceIncl;
      }
      /// <summary>
      /// Returns the VAT part of a net price, rounded to two decimals: 99.99 at 25 % gives 25.00.
      /// </summary>
      double CalculateVat(double price, double vat) {
         return Convert.ToDouble(Convert.ToInt64((price * vat / 100) * 100)) / 100;
      }
      /// <summary>
      /// Multiplies price by quantity, takes off the percentage discount and rounds to two
      /// decimals.
      /// </summary>
      double CalculateServicePrice(double price, double amount, double discount) {
         return Convert.ToDouble(Convert.ToInt64((price * amount * ((100 - discount) / 100)) * 100)) / 100;
      }

      /// <summary>
      /// Returns a new array that is increase elements longer, copies the old elements and fills
      /// the new slots with "". increase must not be negative, because the copy runs over the full
      /// old length. The typed versions below follow the same pattern.
      /// </summary>
      string[] IncreaseStringArray(string[] oldArray, int increase) {
         string[] newArray;
         int length;
         int precIndex;
         int prec;
         int nextPrec = 0;
         length = oldArray.Length;
         newArray = new string[length + increase];
         for (prec = 0; prec < length; prec++) {
            newArray[prec] = oldArray[prec];
         }
         nextPrec = oldArray.Length;
         if (nextPrec < newArray.Length) {
            for (precIndex = nextPrec; precIndex < newArray.Length; precIndex++) {
               newArray[precIndex] = "";
            }
         }
         return (newArray);
      }
      int[] IncreaseInt32Array(int[] oldArray, int increase) {
         int[] newArray;
         int length;
         int precIndex;
         int prec;
         int nextPrec = 0;
         length = oldArray.Length;
         newArray = new int[length + increase];
         for (prec = 0; prec < length; prec++) {
            newArray[prec] = oldArray[prec];
         }
         nextPrec = oldArray.Length;
         if (nextPrec < newArray.Length) {
            for (precIndex = nextPrec; precIndex < newArray.Length; precIndex++) {
               newArray[precIndex] = 0;
            }
         }
         return (newArray);
      }
      short[] IncreaseInt16Array(short[] oldArray, int increase) {
         short[] newArray;
         int length;
         int precIndex;
         int prec;
         int nextPrec = 0;
         length = oldArray.Length;
         newArray = new short[length + increase];
         for (prec = 0; prec < length; prec++) {
            newArray[prec] = oldArray[prec];
         }
         nextPrec = oldArray.Length;
         if (nextPrec < newArray.Length) {
            for (precIndex = nextPrec; precIndex < newArray.Length; precIndex++) {
               newArray[precIndex] = 0;
            }
         }
         return (newArray);
      }
      long[] IncreaseInt64Array(long[] oldArray, int increase) {
         long[] newArray;
         int length;
         int precIndex;
         int prec;
         int nextPrec = 0;
         length = oldArray.Length;
         newArray = new long[length + increase];
         for (prec = 0; prec < length; prec++) {
            newArray[prec] = oldArray[prec];
         }
         nextPrec = oldArray.Length;
         if (nextPrec < newArray.Length) {
            for (precIndex = nextPrec; precIndex < newArray.Length; precIndex++) {
               newArray[precIndex] = 0;
            }
         }
         return (newArray);
      }
      bool[] IncreaseBooleanArray(bool[] oldArray, int increase) {
         bool[] newArray;
         int length;
         int precIndex;
         int prec;
         int nextPrec = 0;
         length = oldArray.Length;
         newArray = new bool[length + increase];
         for (prec = 0; prec < length; prec++) {
            newArray[prec] = oldArray[prec];
         }
         nextPrec = oldArray.Length;
         if (nextPrec < newArray.Length) {
            for (precIndex = nextPrec; precIndex < newArray.Length; precIndex++) {
               newArray[precIndex] = false;
            }
         }
         return (newArray);
      }
      /// <summary>
      /// Each new slot gets DateTime.Now, read again for every slot, rather than DateTime's default
      /// value.
      /// </summary>
      DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase) {
         DateTime[] newArray;
         int length;
         int precIndex;
         int prec;
         int nextPrec = 0;
         length = oldArray.Length;
         newArray = new DateTime[length + increase];
         for (prec = 0; prec < length; prec++) {
            newArray[prec] = oldArray[prec];
         }
         nextPrec = oldArray.Length;
         if (nextPrec < newArray.Length) {
            for (precIndex = nextPrec; precIndex < newArray.Length; precIndex++) {
               newArray[precIndex] = DateTime.Now;
            }
         }
         return (newArray);
      }
      double[] IncreaseDoubleArray(double[] oldArray, int increase) {
         double[] newArray;
         int length;
         int precIndex;
         int prec;
         int nextPrec = 0;
         length = oldArray.Length;
         newArray = new double[length + increase];
         for (prec = 0; prec < length; prec++) {
            newArray[prec] = oldArray[prec];
         }
         nextPrec = oldArray.Length;
         if (nextPrec < newArray.Length) {
            for (precIndex = nextPrec; precIndex < newArray.Length; precIndex++) {
               newArray[precIndex] = 0;
            }
         }
         return (newArray);
      }
      /// <summary>
      /// Works out when an agreement that renews every length months ends. An agreement that is not
      /// cancelled gets a date 100 periods ahead.
      /// </summary>
      DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime) {
         DateTime end;
         DateTime cancelEnd;
         short index;
         if (!canceled) {
            return (agreementStart.AddMonths(length * 100));
         }
         end = agreementStart.AddMonths(length);
         cancelEnd = cancelDate.AddMonths(cancelTime);
         // Moves end forward to the first whole period boundary that is on or after the notice end
         // (cancelDate + cancelTime months). For a 12-month agreement from 1 January with notice
         // ending 1 February of the next year, end becomes 24 months after the start. A length of
         // 0 returns the start date.
         for (index = 0; index < 999; index++) {
            if (cancelEnd > end) {
               end = agreementStart.AddMonths(length * (index + 2));
            }
         }
         return (end);
      }

      /// <summary>
      /// Shows the permission-denied notice in the selected language. Any other language code gets
      /// the last text.
      /// </summary>
      void NoUserAccessMessage() {
         string message;
         if (selectedLanguage == "en") { message = "The user has no permission."; }
         else if (selectedLanguage == "no") { message = "Brukeren mangler tillatelse."; }
         else if (selectedLanguage == "de") { message = "Brugeren mangler tilladelse."; }
         else if (selectedLanguage == "fi") { message = "Käyttäjälle puuttuu lupa."; }
         else { message = "Användaren saknar behörighet."; }
         MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      string GetStringFromInternetAddress(string address) {
         string[] internNetwordsArray;
         string internAddress;
         short index;
         string newAddress = address;
         // Input without a dot, or that leaves nothing before the "@" or no word that passes the
         // filter, is returned as it was given.
         if (!address.Contains(".")) return address;
         address = address.Replace(".", " ");
         for (index = 0; index < address.Length; index++) {
            if (address.Substring(index, 1) == "@") {
               address = address.Substring(0, index);
               break;
            }

         }

         if (String.IsNullOrEmpty(address.Trim())) {
            return newAddress;
         }
         internAddress = "";
         internNetwordsArray = GetWords(address, " ");
         for (index = 0; index < internNetwordsArray.Length; index++) {
            if ((internNetwordsArray[index].Length > 4) && (!internNetwordsArray[index].Contains(":")) && (!internNetwordsArray[index].Contains("/")) && (!internNetwordsArray[index].Contains(","))) {
               if (internAddress != "") internAddress = internAddress + " ";
               internAddress = internAddress + internNetwordsArray[index];
            }
         }
         return internAddress != "" ? internAddress : newAddress;
      }

      /// <summary>
      /// Appends one entry to ErrorLog.bin in binDirectory as three length-prefixed strings: the
      /// date in current-culture format, the internal text and the exception text. It makes up to
      /// maxSaveAttempts tries and returns true after the first write that succeeds.
      /// </summary>
      bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError) {
         FileStream errorLogFile = null;
         BinaryWriter errorLogFileWrite;
         for (int attempt = 0; attempt < maxSaveAttempts; attempt++) {
            try {
               errorLogFile = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
               errorLogFileWrite = new BinaryWriter(errorLogFile);
               errorLogFileWrite.Write(dateTime.ToString());
               errorLogFileWrite.Write(internalError);
               errorLogFileWrite.Write(exceptionError);
               errorLogFile.Close();
               return true;
            }
            catch {
               // After a failed attempt the stream is closed so the file is released, then the
               // method waits timeBetweenSaveLoad ms. If the FileStream was never opened, Close
               // throws and that exception is ignored.
               try { errorLogFile.Close(); }
               catch { }
               System.Threading.Thread.Sleep(timeBetweenSaveLoad);
            }
         }
         try { errorLogFile.Close(); }
         catch { }
         return false;
      }
      /// <summary>
      /// Shows the wait cursor on this form; call ProcessStop when the work ends to restore the
      /// default cursor.
      /// </summary>
      public void ProcessStart() {
         this.Cursor = Cursors.WaitCursor;
      }
      public void ProcessStop() {
         this.Cursor = Cursors.Default;
      }
      /// <summary>
      /// Returns the rounding difference: the rounded gross price minus the rounded VAT and the
      /// rounded net price, each passed through ConvertToPrice for the currency.
      /// </summary>
      double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat) {
         bool useDot = true;
         string useDecimalSeperator = "";
         double result;
         string decimalTest = Convert.ToString(1.2);
         if (decimalTest.Contains(",") == useDot) { useDecimalSeperator = ","; }
         if (decimalTest.Contains(".") == useDot) { useDecimalSeperator = "."; }

         dblVat = Convert.ToDouble(ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", useDecimalSeperator).Replace(".", useDecimalSeperator));
         dblPriceExcl = Convert.ToDouble(ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", useDecimalSeperator).Replace(".", useDecimalSeperator));
         result = Convert.ToDouble(ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", useDecimalSeperator).Replace(".", useDecimalSeperator)) - dblVat - dblPriceExcl;

         // A non-zero result is moved 0.00001 further from zero; zero stays exactly zero.
         if (result > 0) {
            result = result + 0.00001;
         }
         else if (result < 0) {
            result = result - 0.00001;
         }
         return result;
      }
      /// <summary>
      /// Returns false at the first byte outside the allowed set and true otherwise, including for
      /// an empty string. The allowed characters are ASCII letters, digits, . ! # $ % &amp; ' * + -
      /// / = ? ^ _ ` { | } ~, and @ only when email is true.
      /// </summary>
      bool CheckValidInternetCharacters(string @string, bool email) {
         byte[] charactersByteArray = System.Text.Encoding.ASCII.GetBytes(@string);

         int index;
         int positionMax;
         byte span;

         positionMax = charactersByteArray.Length;
         for (index = 0; index < positionMax; index++) {
            span = charactersByteArray[index];
            if (span != byte.Parse("46") && (span <= byte.Parse("64") || span >= byte.Parse("91")) && (span <= byte.Parse("96") || span >= byte.Parse("123")) &&
               (span <= byte.Parse("47") || span >= byte.Parse("58")) &&
               (span != byte.Parse("33")) &&
               (span <= byte.Parse("34") || span >= byte.Parse("40")) &&
               span != byte.Parse("42") &&
               span != byte.Parse("43") && span != byte.Parse("45") &&
               ((span != byte.Parse("64")) || email != true) && span != byte.Parse("47") && span != byte.Parse("61") &&
               span != byte.Parse("63") &&
               (span <= byte.Parse("93") || span >= byte.Parse("97")) && (span <= byte.Parse("122") || span >= byte.Parse("127")) &&
               span != byte.Parse("140") && span != byte.Parse("142") && span != byte.Parse("156") &&
               span != byte.Parse("158") && span != byte.Parse("159") &&
               span < byte.Parse("192")) {
               return false;
            }
         }
         return true;
      }
      /// <summary>
      /// Uses the e-mail rules, so "@" is accepted.
      /// </summary>
      bool CheckValidInternetCharacters(string @string) {
         return CheckValidInternetCharacters(@string, true);
      }
      /// <summary>
      /// Sets the step to match the size of the current value: below 20 the step is 1, below 200 it
      /// is 10, and so on up to 10000 below 200000. At 200000 or more the existing Increment is
      /// left unchanged.
      /// </summary>
      void NumericUpDownSetIncrement(NumericUpDown numericUpDown) {
         const int lastValue1 = 20;
         const int incrValue1 = 1;
         const int lastValue2 = 200;
         const int incrValue2 = 10;
         const int lastValue3 = 2000;
         const int incrValue3 = 100;
         const int lastValue4 = 20000;
         const int incrValue4 = 1000;
         const int lastValue5 = 200000;
         const int incrValue5 = 10000;

         if (numericUpDown.Value < lastValue1) {
            numericUpDown.Increment = incrValue1;
         } else if (numericUpDown.Value < lastValue2) {
            numericUpDown.Increment = incrValue2;
         } else if (numericUpDown.Value < lastValue3) {
            numericUpDown.Increment = incrValue3;
         } else if (numericUpDown.Value < lastValue4) {
            numericUpDown.Increment = incrValue4;
         } else if (numericUpDown.Value < lastValue5) {
            numericUpDown.Increment = incrValue5;
         }
      }
      /// <summary>
      /// Marks a label as edited by giving it the colorChangedText colour.
      /// </summary>
      void ValidateLabelChange(Label label) {
         label.ForeColor = colorChangedText;
      }
      /// <summary>
      /// Only the drop-down calendar's title and text take the changed colour; the picker's own
      /// text box keeps its colour.
      /// </summary>
      void ValidateDateTimePickerChange(DateTimePicker dateTimePicker) {
         dateTimePicker.CalendarTitleForeColor = colorChangedText;
         dateTimePicker.CalendarForeColor = colorChangedText;
      }
      /// <summary>
      /// Trims the string and strips leading zeros, so "0012" becomes "12" and "000" becomes "".
      /// </summary>
      string RemoveInitialZeros(string @string) {
         @string = @string.Trim();
         int maxLoop;
         int index;
         maxLoop = @string.Length;
         for (index = 0; index < maxLoop; index++) {
            if ((@string.Length > 0) && (@string.Substring(0, 1) == "0")) {
               @string = @string.Substring(1, @string.Length - 1);
            } else break;
         }
         return @string;
      }
   }
}
