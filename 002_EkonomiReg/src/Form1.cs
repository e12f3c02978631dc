/*
 * Runs a multi-step Windows Forms registration wizard that ties a free, trial or paid licence to
 * one Windows installation. A 14-digit machine key is taken from the OS install date through WMI.
 * That key passes through a reversible digit encoding (EnCryptInt/DeCryptInt with Luhn check
 * digits) to form the request key and the serials, while a separate character encoding
 * (EnCryptString/DeCryptString) is used for the saved files and the network request. The steps are
 * group boxes stacked at one spot, and whichever is visible is the state that buttonOK_Click,
 * buttonBack_Click and ValidateForm branch on. Paid serials are either typed in and checked
 * locally or fetched from a TCP server by a BackgroundWorker, which trades data with the UI thread
 * through public string fields. Finishing writes binary files under BIN, registry values and the
 * saved form fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Management;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;

namespace EkonomiReg {
    public partial class Form1 : Form {


        #region Idl-fil Inkluderade Funktioner
        //______________________ Här börjar funktioner inkluderade från off-fil ______________________________
        #pragma warning disable 0108

        private class ComputerSoftFingerPrint {
            /// <summary>
            /// Each field holds the text of one WMI property exactly as GetWin32Information returns
            /// it, so numeric values such as the memory size stay strings.
            /// </summary>
            public string NumberOfLogicalProcessors;
            public string NumberOfProcessors;
            public string SystemType;
            public string TotalPhysicalMemory;
            public string MBVendor;
            public string VideoCaption;
            public string ProcessorId;

            /// <summary>
            /// Every field starts as an empty string rather than null, so callers can read Length
            /// or compare text on any field without a null check.
            /// </summary>
            public ComputerSoftFingerPrint() {
                string s = "";
                NumberOfLogicalProcessors = s;
                NumberOfProcessors = s;
                SystemType = s;
                TotalPhysicalMemory = s;
                MBVendor = s;
                VideoCaption = s;
                ProcessorId = s;
            }
        }

        /// <summary>
        /// Groups the OS values tied to one installation; GetComputerHardFingerPrint fills it and
        /// GetWindowsIDKey turns its InstallDate into the 14-digit machine key.
        /// </summary>
        private class ComputerHardFingerPrint {
            public string InstallDate;
            public string SerialNumber;
            public string OSCaption;

            public ComputerHardFingerPrint() {
                string s = "";
                InstallDate = s;
                SerialNumber = s;
                OSCaption = s;
            }
        }

        /// <summary>
        /// Plain holder for eight Win32_OperatingSystem properties; the constructor gives each one
        /// an empty default, so an unreadable property stays empty instead of null.
        /// </summary>
        private class OSInformation {
            public string Caption;
            public string CodeSet;
            public string CSDVersion;
            public string LastBootUpTime;
            public string OSArchitecture;
            public string Version;
            public string SystemDirectory;
            public string WindowsDirectory;

            public OSInformation() {
                string s = "";
                Caption = s;
                CodeSet = s;
                CSDVersion = s;
                LastBootUpTime = s;
                OSArchitecture = s;
                Version = s;
                SystemDirectory = s;
                WindowsDirectory = s;
            }
        }

        /// <summary>
        /// Runs the WQL query SELECT &lt;Instance&gt; FROM &lt;Win32Class&gt; and returns the first
        /// property of the first result as text; because the select names a single property, that
        /// first property is the one requested. No result, a null property value (ToString then
        /// throws) or any query failure all end in an empty string, so callers never receive null.
        /// An Instance that is not a property of the class makes the query fail, which also yields
        /// an empty string.
        /// </summary>
        private string GetWin32Information(string Win32Class, string Instance) {
            //Instance byter objektet eller variabeln som ska returneras. OBS, den måste också stå i Select.

            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT " + Instance + " FROM " + Win32Class)) {

                try {
                    // The return inside both loops means only the first instance counts; on a
                    // machine with two video controllers, for example, only the first one's
                    // Caption is used.
                    foreach (ManagementObject m in mos.Get()) {
                        foreach (PropertyData pd in m.Properties) {
                            return pd.Value.ToString();
                        }
                    }
                } catch (Exception) {}
            }

            return "";
        }

        /// <summary>
        /// Each property is fetched with its own WMI query, so this makes seven separate queries;
        /// any query that fails leaves only that field empty and does not stop the others.
        /// </summary>
        private ComputerSoftFingerPrint GetComputerSoftFingerPrint() {
            ComputerSoftFingerPrint cP = new ComputerSoftFingerPrint();

            //ComputerSoftFingerPrint
            cP.NumberOfLogicalProcessors = GetWin32Information("Win32_ComputerSystem", "NumberOfLogicalProcessors");
            cP.NumberOfProcessors = GetWin32Information("Win32_ComputerSystem", "NumberOfProcessors");
            cP.SystemType = GetWin32Information("Win32_ComputerSystem", "SystemType");
            cP.TotalPhysicalMemory = GetWin32Information("Win32_ComputerSystem", "TotalPhysicalMemory");
            cP.MBVendor = GetWin32Information("Win32_ComputerSystemProduct", "Vendor");
            cP.VideoCaption = GetWin32Information("Win32_VideoController", "Caption");
            cP.ProcessorId = GetWin32Information("Win32_Processor", "ProcessorId");

            return cP;
        }

        /// <summary>
        /// Collects the install date, OS serial number and caption from Win32_OperatingSystem,
        /// keeping only the first 14 characters of the install date.
        /// </summary>
        private ComputerHardFingerPrint GetComputerHardFingerPrint() {
            ComputerHardFingerPrint cP = new ComputerHardFingerPrint();

            //ComputerHardFingerPrint
            string instDate = GetWin32Information("Win32_OperatingSystem", "InstallDate");
            cP.InstallDate = instDate;
            cP.SerialNumber = GetWin32Information("Win32_OperatingSystem", "SerialNumber");
            cP.OSCaption = GetWin32Information("Win32_OperatingSystem", "Caption");

            // WMI returns dates in the CIM datetime form yyyyMMddHHmmss.ffffff followed by a UTC
            // offset; cutting to 14 characters keeps just the date and time digits that
            // GetWindowsIDKey uses. Shorter values are kept unchanged.
            if (instDate.Length > 14) {
                cP.InstallDate = instDate.Substring(0, 14);
            }

            return cP;
        }

        /// <summary>
        /// Fills an OSInformation with eight Win32_OperatingSystem properties, one WMI query per
        /// property.
        /// </summary>
        private OSInformation GetOSInformation() {
            OSInformation osInfo = new OSInformation();

            osInfo.Caption = GetWin32Information("Win32_OperatingSystem", "Caption");
            osInfo.CodeSet = GetWin32Information("Win32_OperatingSystem", "CodeSet");
            osInfo.CSDVersion = GetWin32Information("Win32_OperatingSystem", "CSDVersion");
            string lastBootUpTime = GetWin32Information("Win32_OperatingSystem", "LastBootUpTime");
            osInfo.LastBootUpTime = lastBootUpTime;
            osInfo.OSArchitecture = GetWin32Information("Win32_OperatingSystem", "OSArchitecture");
            osInfo.Version = GetWin32Information("Win32_OperatingSystem", "Version");
            osInfo.SystemDirectory = GetWin32Information("Win32_OperatingSystem", "SystemDirectory");
            osInfo.WindowsDirectory = GetWin32Information("Win32_OperatingSystem", "WindowsDirectory");

            // Same 14-character cut as for the install date, dropping the fractional seconds and
            // UTC offset from the CIM datetime.
            if (lastBootUpTime.Length > 14) {
                osInfo.LastBootUpTime = lastBootUpTime.Substring(0, 14);
            }

            return osInfo;
        }

        /// <summary>
        /// Keeps only the digits of the trimmed input, plus a minus sign when allowNegative is set
        /// and the sign is the very first character. With max equal to 0 the digit string comes
        /// back untouched, so leading zeros survive; the key and serial code depends on that.
        /// Otherwise the digits are parsed and clamped to [-max, max] when negatives are allowed,
        /// or to [0, max] when not. Examples: (" a1b-2 ", false, 0) gives "12"; ("-99", true, 50)
        /// gives "-50"; ("-99", false, 50) drops the sign and gives "50".
        /// </summary>
        private string GetIntFromString(string @string, bool allowNegative, long max) {
            int x;
            int length;
            string s;
            string sAlfa = @string.Trim();
            string s3 = "";
            x = 0;
            length = sAlfa.Length;

            if (length > 0) {
                do {
                    s = sAlfa.Substring(x, 1);

                    if (s == "0" | s == "1" | s == "2" | s == "3" | s == "4" | s == "5" 
                        | s == "6" | s == "7" | s == "8" | s == "9"
                        | (s == "-" & allowNegative == true & x == 0)) {
                        s3 = s3 + s;
                    }

                    x = x + 1;
                }
                while (x < length);
            }

            if (max != 0) {

                long maxInt, minInt;
                maxInt = 0;
                
                // An empty or over-long digit string makes Convert.ToInt64 throw, and the value
                // stays 0. With a non-zero max, an input with no digits therefore comes back as
                // "0", not as an empty string.
                try {
                    maxInt = Convert.ToInt64(s3);
                } catch (Exception) {}

                if (maxInt > max) {
                    maxInt = max;
                }

                if (allowNegative == true) {
                    minInt = -max;
                    if (maxInt < minInt) {
                        maxInt = minInt;
                    }
                } else {
                    if (maxInt < 0) {
                        maxInt = 0;
                    }
                }

                // Formatting the clamped long drops any leading zeros, unlike the max == 0 path.
                s3 = maxInt.ToString();

            }

            return s3;

        }

        /// <summary>
        /// Computes a Luhn check digit for a digit string. Digits are weighted 2, 1, 2, 1, ...
        /// starting from the rightmost one, and a product above 9 has 9 subtracted, which equals
        /// adding its two digits. The check digit is 10 minus the last digit of the sum, with 10
        /// turned into 0. Example: "7992739871" sums to 67, whose last digit is 7, so the result is
        /// "3". Any non-digit makes Convert.ToInt16 throw, and the method then returns "E".
        /// </summary>
        private string GetLuhn(string strValue) {
            int numberLength = strValue.Length;
            short counter = 0;
            short weight = 2;
            int x;
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            // Walks from the last character to the first, so the rightmost digit gets the starting
            // weight of 2.
            for (x = numberLength; x > 0; x += -1) {
                short weightedValue = 0;
                try {
                    weightedValue = (short)(Convert.ToInt16(strValue.Substring(x - 1, 1)) * weight);
                } catch (Exception) {
                    return "E";
                }

                if (weightedValue > 9) {
                    counter = (short)(counter + weightedValue - 9);
                } else {
                    counter = (short)(weightedValue + counter);
                }

                // The weight goes 2, then 3, which is reset to 1, then 2 again, giving the
                // alternating 2, 1 pattern.
                weight = (short)(weight + 1);

                if (weight == 3) {
                    weight = 1;
                }
            }

            string strTemp;
            // Only the last decimal digit of the sum matters, so it is read as the final character
            // of the sum's text; a sum of 60 gives 10 - 0 = 10, which becomes 0 below.
            strTemp = Convert.ToString(counter);
            string tempStringValue = strTemp.Substring(strTemp.Length - 1, 1);
            short retInt = (short)(10 - Convert.ToInt16(tempStringValue));

            if (retInt == 10) {
                retInt = 0;
            }

            return Convert.ToString(retInt);
        }

        //______________

        private string EnsureIntStringLength(string @string, short length) {
            // Pads on the right by default.
            return EnsureIntStringLength(@string, length, false);
        }

        /// <summary>
        /// Forces a string to exactly length characters. Longer input is cut from the right end;
        /// shorter input is padded with '0', appended by default or prepended when
        /// insertInBeginning is true. Examples: ("7", 2, true) gives "07", ("5", 3) gives "500",
        /// ("12345", 4) gives "1234". Callers use the prepend form for month and day, so a single
        /// digit keeps its value, and the append form to pin the total width after each field.
        /// </summary>
        private string EnsureIntStringLength(string @string, short length, bool insertInBeginning ) {
            int x;
            int intStringLength = length;

            if (@string.Length > intStringLength) {
                intStringLength = length;
                @string = @string.Substring(0, intStringLength);
            }

            x = length;
            if (@string.Length < x) {
                x = length;
                if (@string.Length < x) {
                    do {
                        if (insertInBeginning == false) {
                            @string = @string + "0";
                        } else {
                            @string = "0" + @string;
                        }	    
                    }
                    while (@string.Length < x);
                }
            }

            return @string;
        }

        //_______

        private string EnCryptString(string word) {
            return EnCryptString(word, 4, 0, 2);
        }

        /// <summary>
        /// Encodes text as a string of Unicode characters that DeCryptString reverses when given
        /// the same three parameters. The output starts with initialDiluteLength random filler
        /// characters and one marker character whose code, diluteNumber, is random in 250..349.
        /// Each input character then becomes one coded character followed by betweenDiluteLength
        /// random fillers. A coded character is the input code plus an offset plus a cycling step
        /// multiTo. Example with the defaults (4, 0, 2): "AB" becomes 4 + 1 + 2 * 3 = 11
        /// characters.
        /// </summary>
        private string EnCryptString(string word, short initialDiluteLength, short randomKey, short betweenDiluteLength) {
            string cryptWord;
            int diluteNumber;
            short multiTo;
            int x;
            int wordLength = word.Length;
            // multiTo steps through 99, 101, ..., 149 and then wraps back to 99, so it repeats
            // every 26 characters; the decoder tracks the same cycle.
            multiTo = 99;
            cryptWord = "";
            int numberOfDilutes = initialDiluteLength;
            // A zero or negative initialDiluteLength skips the leading filler entirely; the
            // unsigned counter is only used once the count is known to be positive.
            if (0 < numberOfDilutes) {
                uint x5;
                x5 = (uint)numberOfDilutes;

                do {
                    // Random.Next excludes its upper bound, so filler codes fall in 34..533.
                    char r1 = (char)randNum.Next(34, 534);
                    cryptWord = cryptWord + r1.ToString();
                    x5 = x5 - 1;
                }
                while (x5 > 0);
            }

            diluteNumber = randNum.Next(250, 350);
            char charValue = (char)diluteNumber;
            cryptWord = cryptWord + charValue.ToString();
            // The offset is derived from the marker, so the decoder can rebuild it from the marker
            // character alone. With randomKey 0 and marker 300 the offset is 51; with randomKey
            // 123 and marker 300 it is 174, which the rule below reduces to 74.
            int x1 = randomKey + diluteNumber - 249;

            if (x1 > 101) {
                x1 = x1 - 100;
            }

            x = 0;
            if (x < wordLength) {
                int y = betweenDiluteLength;

                do {
                    // Example with offset 51: 'A' (65) at the first position gives 99 + 51 + 65 =
                    // 215; at the second position multiTo is 101, so the same letter gives 217.
                    char charValue2 = (char)(multiTo + (x1 + word[x]));
                    cryptWord = cryptWord + charValue2.ToString();

                    // The fillers after each coded character are what the decoder skips by
                    // stepping betweenDiluteLength + 1 characters at a time.
                    if (y > 0) {
                        uint x4;
                        x4 = (uint)y;
                        do {
                            char charValue3 = (char)randNum.Next(34, 534);
                            cryptWord = cryptWord + charValue3.ToString();
                            x4 = x4 - 1;
                        }
                        while (x4 > 0);
                    }
                    multiTo = (short)(multiTo + 2);
                    if (multiTo > 150) {
                        multiTo = 99;
                    }
                    x = x + 1;
                }
                while (x < wordLength);

            }

            return @cryptWord;

        }

        private string DeCryptString(string word) {
            return DeCryptString(word, 4, 0, 2);
        }

        /// <summary>
        /// Reverses EnCryptString and must be called with the same initialDiluteLength, randomKey
        /// and betweenDiluteLength used to encode. It drops the leading filler and reads the marker
        /// to rebuild the offset with the same over-101 rule. It then takes the first character of
        /// each group of betweenDiluteLength + 1 characters and subtracts multiTo and the offset
        /// from it. Input that is not longer than initialDiluteLength yields "?".
        /// </summary>
        private string DeCryptString(string word, short initialDiluteLength, short randomKey, short betweenDiluteLength) {
            string cryptWord;
            short multiTo = 99;
            int diluteNumber, dilutedLength;
            if (word.Length > initialDiluteLength) {
                cryptWord = "";
                int words, x9;

                word = word.Substring(initialDiluteLength);
                char s1 = word[0];
                word = word.Substring(1);

                // Continuing the encode example: marker 300 with randomKey 0 gives offset 51, and
                // 215 - 99 - 51 = 65, which is back to 'A'.
                diluteNumber = randomKey + s1 - 249;
                if (diluteNumber > 101) {
                    diluteNumber = diluteNumber - 100;
                }

                dilutedLength = betweenDiluteLength + 1;

                // Integer division counts only complete groups; an unaltered encoding divides
                // exactly, because every coded character is followed by its full filler.
                words = (word.Length / dilutedLength);
                if (words > 0) {
                    x9 = words;

                    do {
                        char s9 = (char)(word[0] - multiTo - diluteNumber);
                        cryptWord = cryptWord + s9.ToString();
                        word = word.Substring(dilutedLength);
                        multiTo = (short)(multiTo + 2);
                        if (multiTo > 150) {
                            multiTo = 99;
                        }
                        x9 = x9 - 1;
                    }
                    while (x9 > 0);
                }

                return cryptWord;

            }

            return "?";

        }

        //_____

        private string EnCryptBool(bool boolvalue) {
            string w;
            uint x;
            int r;
            bool trueValue = true;
            int value = boolvalue == trueValue ? 1 : 0;
            w = "";
            x = 2;

            do {
                char s1 = (char)randNum.Next(34, 534);
                w = w + s1.ToString();
                x = x - 1;
            }
            while (x > 0);

            r = randNum.Next(180, 430);
            char s9 = (char)(r);
            w = w + s9.ToString();

            char s8 = (char)(value + r + 90);
            w = w + s8.ToString();

            char s3 = (char)randNum.Next(34, 534);
            w = w + s3.ToString();

            return w;
        }

        /// <summary>
        /// Skips the two leading fillers, reads the base r, and returns true only when the next
        /// character is exactly r + 91; the trailing filler is ignored. Input shorter than four
        /// characters throws, and LoadForm catches that.
        /// </summary>
        private bool DeCryptBool(string encryptedText) {
            encryptedText = encryptedText.Substring(2);
            int r = encryptedText[0];
            encryptedText = encryptedText.Substring(1);
            return encryptedText[0] - r - 90 == 1;
        }

        //____

        private int CountStrings(string phrase) {
            phrase = phrase.Trim();
            int x;
            int length = phrase.Length;
            int stringCount = 0;
            x = 0;

            if (length > 0) {
                do {
                    if (phrase.Substring(x, 1) == "|") {
                        stringCount = stringCount + 1;
                    }
                    x = x + 1;
                }
                while (x < length);
            }

            return stringCount + 1;
        }

        /// <summary>
        /// Splits a trimmed phrase on '|' into CountStrings(phrase) pieces, trimming every piece
        /// before the last. The scan starts at index 1, and length2 counts the characters of the
        /// current piece. Trace for "a|b": at index 1 the pipe stores "a" and resets wordStart to 2
        /// and length2 to -1. Index 2 raises length2 to 0, and after the loop the last piece is
        /// Substring(2, 1) = "b". A trailing pipe, as in "a|", leaves an empty last piece.
        /// </summary>
        private string[] GetStringArray(string phrase) {
            phrase = phrase.Trim();
            int x;
            string[] string1 = new string[CountStrings(phrase)];
            int length2 = 0;
            x = 0;
            int y;
            int wordStart = 0;
            y = 1;

            // A one-character phrase skips the scan and becomes the single element.
            if (phrase.Length > 1) {
                do {
                    length2 = length2 + 1;

                    if (phrase.Substring(y, 1).Contains("|")) {
                        if (length2 >= 0) {
                            string1[x] = phrase.Substring(wordStart, length2);
                            string1[x] = string1[x].Trim();
                            x = x + 1;
                        }

                        if (x == CountStrings(phrase)) {
                            return @string1;
                        }

                        // With length2 at -1, the next pass brings it to 0, so at the next pipe it
                        // equals the number of characters between wordStart and that pipe. The
                        // final piece takes length2 + 1, because the loop ends without having
                        // added the last character.
                        wordStart = y + 1;
                        length2 = -1;
                    }

                    y = y + 1;

                }
                while (y < phrase.Length);

            } else {
                string1[x] = phrase.Substring(wordStart, length2 + 1);
                return @string1;
            }

            string1[x] = phrase.Substring(wordStart, length2 + 1);

            return @string1;
        }

        /// <summary>
        /// Builds the 14-digit machine key from the OS install date: digits only (max 0 keeps
        /// leading zeros), then forced to exactly 14 characters. The same key feeds the request key
        /// shown to the user, the trial and free serials and the automatic registration request,
        /// which ties all of them to this Windows installation.
        /// </summary>
        private string GetWindowsIDKey() {
            string inputString;
            ComputerHardFingerPrint cP = GetComputerHardFingerPrint();
            inputString = GetIntFromString(cP.InstallDate, false, 0);
            return EnsureIntStringLength(inputString, 14);
        }

        /// <summary>
        /// Encodes a digit string into a longer digit string that DeCryptInt reverses when given
        /// the same six parameters. cryptInt1 is the count of random pad digits put in front,
        /// cryptInt2 a fixed shift, cryptInt3 the count of random filler digits after each data
        /// digit, cryptInt4 the count of Luhn digits appended, and cryptInt5 and cryptInt6 the
        /// multipliers for the right and left chaining passes. The output length is cryptInt1 + n *
        /// (1 + cryptInt3) + cryptInt4, so 14 digits with (4, 7, 0, 3, 2, 3) give 21 digits.
        /// </summary>
        private string EnCryptInt(string strInt, short cryptInt1, short cryptInt2, short cryptInt3, short cryptInt4, short cryptInt5, short cryptInt6) {
            strInt = GetIntFromString(strInt, false, 0);
            if (strInt == "") {
                return "";
            }
            string outStr;
            short[] arrInt;
            // cryptInt1 must be at least 2, because the masking below reads thru[1].
            short[] thru = new short[cryptInt1];
            int randInt;
            short intIndex1 = 0;

            if (intIndex1 < thru.Length) {
                do {
                    // Pad digits are drawn from 1..9, since Random.Next excludes its upper bound.
                    thru[intIndex1] = (short)randNum.Next(1, 10);
                    int i1 = intIndex1;
                    if (thru[i1] > 9) {
                        thru[i1] = 2;
                    }
                    intIndex1 = (short)(intIndex1 + 1);
                }
                while (intIndex1 < thru.Length);
            }

            arrInt = new short[strInt.Length];
            short intIndex3 = 1;
            bool trueValue = false;
            short intIndex2 = 0;

            if (intIndex2 < arrInt.Length) {
                do {
                    arrInt[intIndex2] = Convert.ToInt16(strInt.Substring(intIndex2, 1));
                    // Even positions add thru[j] + cryptInt2 and odd positions subtract it, each
                    // taken mod 10 by GetOneDigitUInt. Example with cryptInt2 7 and thru[j] 5:
                    // digit 7 at an even position gives 19, which becomes 9; at an odd position it
                    // gives 7 - 12 = -5, which becomes 5. DeCryptInt applies the opposite sign at
                    // the same position.
                    if (trueValue == false) {
                        randInt = intIndex2;
                        arrInt[randInt] = (short)(thru[intIndex3] + arrInt[randInt] + cryptInt2);
                    } else {
                        randInt = intIndex2;
                        arrInt[randInt] = (short)(arrInt[randInt] - cryptInt2 - thru[intIndex3]);
                    }
                    int i3 = intIndex2;
                    arrInt[i3] = GetOneDigitUInt(arrInt[i3]);
                    // The pad index j starts at 1, advances by 2 and returns to 1 once it reaches
                    // cryptInt1. With 4 pads it runs 1, 3, 1, 3; with 6 pads it runs 1, 3, 5, 1;
                    // with 2 or 3 pads it stays at 1.
                    intIndex3 = (short)(intIndex3 + 1 + 1);
                    if (intIndex3 >= thru.Length) {
                        intIndex3 = 1;
                    }
                    trueValue = !trueValue;
                    intIndex2 = (short)(intIndex2 + 1);
                }
                while (intIndex2 < arrInt.Length);
            }

            outStr = "";
            short intIndex5 = 0;

            // The pads go first, so DeCryptInt can read them back from the first cryptInt1 digits
            // before unmasking.
            if (intIndex5 < thru.Length) {
                do {
                    short s5 = thru[intIndex5];
                    outStr = outStr + s5.ToString();
                    intIndex5 = (short)(intIndex5 + 1);
                }
                while (intIndex5 < thru.Length);
            }

            short intIndex4 = 0;
            if (intIndex4 < arrInt.Length) {
                do {
                    short s4 = arrInt[intIndex4];
                    outStr = outStr + s4.ToString();

                    short diluteIndex1 = 0;

                    if (diluteIndex1 < cryptInt3) {
                        do {
                            // Filler digits come from 0..8 and carry no data; DeCryptInt skips
                            // them by stepping cryptInt3 + 1 digits per data digit.
                            int r1 = randNum.Next(0, 9);
                            outStr = outStr + r1.ToString();
                            diluteIndex1 = (short)(diluteIndex1 + 1);
                        }
                        while (diluteIndex1 < cryptInt3);
                    }

                    intIndex4 = (short)(intIndex4 + 1);

                }
                while (intIndex4 < arrInt.Length);
            }

            short multipleIndex = 0;

            // Each Luhn digit covers everything before it, earlier Luhn digits included; with
            // cryptInt4 = 3 the last digit also checks the first two. DeCryptInt strips and checks
            // them in reverse order.
            if (multipleIndex < cryptInt4) {
                do {
                    outStr = outStr + GetLuhn(outStr);
                    multipleIndex = (short)(multipleIndex + 1);
                }
                while (multipleIndex < cryptInt4);
            }

            // The right pass runs before the left pass here, so DeCryptInt must undo the left pass
            // first and the right pass second.
            outStr = EnCryptIntRight(outStr, cryptInt5);
            return EnCryptIntLeft(outStr, cryptInt6);

        }

        /// <summary>
        /// Reverses EnCryptInt for the same six parameters and returns the original digits, or an
        /// empty string when the input is too short or a Luhn digit does not match. Non-digits,
        /// such as the dashes from AddDividerToKey, are dropped first, so a key typed with dashes
        /// still decodes. The steps mirror the encoder in reverse: undo the left pass, undo the
        /// right pass, check and strip the Luhn digits, read the pads, then unmask every (cryptInt3
        /// + 1)-th digit after them.
        /// </summary>
        private string DeCryptInt(string strInt, short cryptInt1, short cryptInt2, short cryptInt3, short cryptInt4, short cryptInt5, short cryptInt6) {
            strInt = GetIntFromString(strInt, false, 0);
            short multipleIndex;
            if (strInt.Length <= cryptInt4) {
                return ""; //Ogiltigt lösenord
            }
            strInt = DeCryptIntLeft(strInt, cryptInt6);
            strInt = DeCryptIntRight(strInt, cryptInt5);

            multipleIndex = 0;
            if (multipleIndex < cryptInt4) {
                do {
                    // The last digit must equal the Luhn digit of everything before it; a mismatch
                    // at any of the cryptInt4 checks rejects the whole input.
                    string cryptChar = strInt.Substring(strInt.Length - 1, 1);
                    strInt = strInt.Substring(0, strInt.Length - 1);
                    if (cryptChar != GetLuhn(strInt)) {
                        return ""; //Ogiltigt lösenord
                    }
                    multipleIndex = (short)(multipleIndex + 1);
                }
                while (multipleIndex < cryptInt4);
            }

            strInt = GetIntFromString(strInt, false, 0);

            // At least one data digit must follow the pads.
            if (strInt.Length <= cryptInt1) {
                return ""; //Ogiltigt lösenord
            }

            short[] thru = new short[cryptInt1];
            short intIndex1 = 0;
            if (intIndex1 < thru.Length) {
                do {
                    thru[intIndex1] = Convert.ToInt16(strInt.Substring(intIndex1, 1));
                    intIndex1 = (short)(intIndex1 + 1);
                }
                while (intIndex1 < thru.Length);
            }

            int diluteLength;
            // Each data digit is followed by cryptInt3 fillers, so data digit i sits at cryptInt1
            // + i * (cryptInt3 + 1); integer division ignores an incomplete trailing group.
            diluteLength = cryptInt3 + 1;
            int compSize;
            compSize = (strInt.Length - cryptInt1) / diluteLength;

            short[] arrInt = new short[compSize];
            
            short intIndex3 = 1;
            bool trueValue = false;
            short intIndex2 = 0;

            if (intIndex2 < compSize) {
                do {
                    arrInt[intIndex2] = Convert.ToInt16(strInt.Substring((intIndex2 * diluteLength) + cryptInt1, 1));

                    // The signs are the reverse of the encoder's: subtract at even positions, add
                    // at odd ones. The pad index runs through the same sequence 1, 3, ..., so each
                    // position meets the pad it was masked with.
                    if (trueValue == false) {
                        int i3 = intIndex2;
                        arrInt[i3] = (short)(arrInt[i3] - cryptInt2 - thru[intIndex3]);
                    } else {
                        int i4 = intIndex2;
                        arrInt[i4] = (short)(thru[intIndex3] + arrInt[i4] + cryptInt2);
                    }

                    int i1 = intIndex2;
                    arrInt[i1] = GetOneDigitUInt(arrInt[i1]);

                    intIndex3 = (short)(intIndex3 + 1 + 1);
                    if (intIndex3 >= thru.Length) {
                        intIndex3 = 1;
                    }
                    trueValue = !trueValue;

                    intIndex2 = (short)(intIndex2 + 1);

                }
                while (intIndex2 < compSize);
            }

            string retValue = "";
            short intIndex4 = 0;

            if (intIndex4 < arrInt.Length) {
                do {
                    short s4 = arrInt[intIndex4];
                    retValue = retValue + s4.ToString();
                    intIndex4 = (short)(intIndex4 + 1);
                }
                while (intIndex4 < arrInt.Length);
            }

            return retValue;

        }

        /// <summary>
        /// Chains each digit to its right-hand neighbour: for x from 0 to n - 2, digit x becomes
        /// (digit x+1 + x) * multiplier + digit x, taken mod 10. Going left to right means digit
        /// x+1 still holds its original value when it is read. Example: "12" with multiplier 2
        /// gives (2 + 0) * 2 + 1 = 5 for the first digit, so the result is "52". Any non-digit
        /// character makes the whole result empty.
        /// </summary>
        private string EnCryptIntRight(string strInt, short multiplier) {
            short[] arrInt;
            short x;
            short y;
            string strOut = "";

            arrInt = new short[strInt.Length];
            y = 0;

            while (true) {
                if (y >= arrInt.Length) {
                    break;
                }
                try {
                    arrInt[y] = Convert.ToInt16(strInt.Substring(y, 1));
                } catch (Exception) {
                    return "";
                }
                y = (short)(y + 1);
            }

            x = 0;

            if (x < arrInt.Length - 1) {
                do {
                    int rightI = x + 1;
                    int leftI = x;

                    arrInt[leftI] = (short)((arrInt[rightI] + x) * multiplier + arrInt[leftI]);
                    
                    int s4 = x;
                    arrInt[s4] = GetOneDigitUInt(arrInt[s4]);
                    x = (short)rightI;
                }
                while (x < arrInt.Length - 1);
            }

            y = 0;
            if (y < arrInt.Length) {
                do {
                    short s5 = arrInt[y];
                    strOut = strOut + s5.ToString();
                    y = (short)(y + 1);
                }
                while (y < arrInt.Length);
            }

            return strOut;
        }

        /// <summary>
        /// Undoes EnCryptIntRight by walking from n - 2 down to 0. By the time digit x is restored,
        /// digit x+1 already holds its original value again, so the same term can be subtracted.
        /// Example: "52" with multiplier 2 gives 5 - (2 + 0) * 2 = 1, back to "12". The last digit
        /// is never changed by either pass.
        /// </summary>
        private string DeCryptIntRight(string strInt, short multiplier) {
            short[] arrInt;
            short x;
            short y;
            string strOut = "";

            arrInt = new short[strInt.Length];
            y = 0;
            while (true) {
                if (y >= arrInt.Length) {
                    break;
                }
                try {
                    arrInt[y] = Convert.ToInt16(strInt.Substring(y, 1));
                } catch (Exception) {
                    return "";
                }
                y = (short)(y + 1);
            }

            x = (short)(arrInt.Length - 2);
            if (x >= 0) {
                do {
                    int leftI = x;
                    int rightI = x + 1;

                    arrInt[leftI] = (short)(arrInt[leftI] - ((arrInt[rightI] + x) * multiplier));
                    
                    int i1 = x;
                    arrInt[i1] = GetOneDigitUInt(arrInt[i1]);
                    x = (short)(x - 1);
                }
                while (x >= 0);
            }

            y = 0;
            if (y < arrInt.Length) {
                do {
                    int s5 = arrInt[y];
                    strOut = strOut + s5.ToString();
                    y = (short)(y + 1);
                }
                while (y < arrInt.Length);
            }

            return strOut;
        }

        /// <summary>
        /// Mirror image of EnCryptIntRight: for x from n - 1 down to 1, digit x becomes (digit x-1
        /// + x) * multiplier + digit x, mod 10, and each left neighbour is read before it is
        /// changed. Example: "12" with multiplier 3 gives (1 + 1) * 3 + 2 = 8 for the second digit,
        /// so the result is "18". The first digit is left as it is.
        /// </summary>
        private string EnCryptIntLeft(string strInt, short multiplier) {
            short[] arrInt;
            short x;
            short y;
            string strOut = "";

            arrInt = new short[strInt.Length];
            y = 0;
            while (true) {
                if (y >= arrInt.Length) {
                    break;
                }
                try {
                    arrInt[y] = Convert.ToInt16(strInt.Substring(y, 1));
                } catch (Exception) {
                    return "";
                }
                y = (short)(y + 1);
            }
    
            x = (short)(arrInt.Length - 1);
            if (x > 0) {
                do {
                    int leftI = x - 1;
                    int rightI = x;
                    arrInt[rightI] = (short)((arrInt[leftI] + x) * multiplier + arrInt[rightI]);
                    int i1 = x;
                    arrInt[i1] = GetOneDigitUInt(arrInt[i1]);
                    x = (short)leftI;
                }
                while (x > 0);
            }

            y = 0;
            if (y < arrInt.Length) {
                do {
                    int s4 = arrInt[y];
                    strOut = strOut + s4.ToString();
                    y = (short)(y + 1);
                }
                while (y < arrInt.Length);
            }

            return strOut;

        }

        /// <summary>
        /// Undoes EnCryptIntLeft from left to right, subtracting (restored digit x-1 + x) *
        /// multiplier from digit x. Example: "18" with multiplier 3 gives 8 - 6 = 2, back to "12".
        /// </summary>
        private string DeCryptIntLeft(string strInt, short multiplier) {
            short[] arrInt;
            short x;
            short y;
            string strOut = "";

            arrInt = new short[strInt.Length];
            y = 0;
            while (true) {
                if (y >= arrInt.Length) {
                    break;
                }
                try {
                    arrInt[y] = Convert.ToInt16(strInt.Substring(y, 1));
                } catch (Exception) {
                    return "";
                }
                y = (short)(y + 1);
            }

            x = 1;
            if (x < arrInt.Length) {
                do {
                    int rightI = x;
                    int leftI = x - 1;

                    arrInt[rightI] = (short)(arrInt[rightI] - ((arrInt[leftI] + x) * multiplier));

                    int i1 = x;
                    arrInt[i1] = GetOneDigitUInt(arrInt[i1]);
                    x = (short)(x + 1);
                }
                while (x < arrInt.Length);
            }

            y = 0;
            if (y < arrInt.Length) {
                do {
                    int s4 = arrInt[y];
                    strOut = strOut + s4.ToString();
                    y = (short)(y + 1);
                }
                while (y < arrInt.Length);
            }

            return strOut;
        }

        /// <summary>
        /// Returns the value mod 10 in the range 0..9, also for negatives, by adding or subtracting
        /// multiples of 10 until it fits, which keeps the last-digit class. Examples: 19 gives 9,
        /// -5 gives 5, and -1234 gives 6. The encoders rely on the result never being negative, so
        /// that every output position is one decimal digit.
        /// </summary>
        private short GetOneDigitUInt(short returnInt) {
            while (returnInt < 0 || returnInt > 9) {
                if (returnInt > 99999) {
                    returnInt = (short)(returnInt - 100000);
                }

                if (returnInt < -100000) {
                    returnInt = (short)(returnInt + 100000);
                }

                if (returnInt > 999) {
                    returnInt = (short)(returnInt - 1000);
                }

                if (returnInt < -1000) {
                    returnInt = (short)(returnInt + 1000);
                }

                if (returnInt > 9) {
                    returnInt = (short)(returnInt - 10);
                }

                if (returnInt < 0) {
                    returnInt = (short)(returnInt + 10);
                }

            }

            return returnInt;
        }

        /// <summary>
        /// Inserts a dash after every length characters, never within the last two characters of
        /// the key. Each insertion makes the string longer, so the next position is length + 1
        /// further on. Example: the 21-digit request key with length 5 gets dashes at 5, 11 and 17,
        /// giving groups of 5, 5, 5 and 6 digits.
        /// </summary>
        private string AddDividerToKey(string key, short length) {
            short start = length;

            if (length < key.Length - 2) {
                do {
                    key = key.Insert(start, "-");
                    start = (short)(length + start + 1);
                }
                while (start < key.Length - 2);
            }

            return key;
        }

        /// <summary>
        /// Reads a value under HKEY_CLASSES_ROOT\key and returns it as text. A missing key
        /// (OpenSubKey returns null) or a missing value makes the call throw, which is caught, so
        /// both cases give an empty string and never null. CheckIfPreviouslyRegistered treats any
        /// non-empty result as a sign of an earlier registration.
        /// </summary>
        private string GetRegistryValue(string name, string key) {

            string val = null;
            RegistryKey reg = Registry.ClassesRoot.OpenSubKey(key);
            try {
                val = reg.GetValue(name).ToString();
            } catch (Exception) { }


            if (val != null) {
                return val;
            } else {
                return "";
            }

        }

        /// <summary>
        /// The default subkey is the one RegisterValues writes SK, DI and RT under.
        /// </summary>
        private string GetRegistryValue(string name) {
            return GetRegistryValue(name, "TeldeLio.Main\\");
        }

        /// <summary>
        /// Returns the major version of Internet Explorer read from HKLM, taking the larger of the
        /// Version and svcVersion values; each is cut at its first dot and parsed. A missing or
        /// unparsable value counts as 0, so a machine with neither value reports 0.
        /// </summary>
        private int GetIEVersion() {
            RegistryKey pKey;
            pKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer");
            string pVerString = null;
            string pSvcVerString = null;
            int pVer;
            int pSvcVer;
            pVer = 0;
            pSvcVer = 0;

            try {
                pVerString = pKey.GetValue("Version").ToString();
                pVerString = pVerString.Split('.')[0];
                pVer = Convert.ToInt32(pVerString);
            } catch (Exception) { }

            try {
                pSvcVerString = pKey.GetValue("svcVersion").ToString();
                pSvcVerString = pSvcVerString.Split('.')[0];
                pSvcVer = Convert.ToInt32(pSvcVerString);
            } catch (Exception) { }

            if (pVer > pSvcVer) {
                return pVer;
            } else {
                return pSvcVer;
            }
        }

        /// <summary>
        /// Reads the browser emulation value stored for the main executable's name in the HKLM
        /// FEATURE_BROWSER_EMULATION key. A DWORD comes back as its decimal text, so it can be
        /// compared directly with the strings SetAppropriateIEVersion builds. A missing key or
        /// value gives an empty string.
        /// </summary>
        private string GetIEEmulationVersion() {
            RegistryKey pKey;
            pKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION");
            string pVerString = null;
            pVerString = "";

            try {
                pVerString = pKey.GetValue("EE.exe").ToString();
            } catch (Exception) { }

            return pVerString;
        }

        /// <summary>
        /// Writes the emulation value as a DWORD in up to three places: the current-user key, the
        /// machine key, and on 64-bit Windows the Wow6432Node machine key that 32-bit processes
        /// see. It returns false at the first failure, so a refused machine-wide write leaves only
        /// the current-user value in place. value must be the decimal text of an integer for the
        /// DWORD write to succeed.
        /// </summary>
        private bool SetIEEmulationVersion(string value) {
            RegistryKey pKey;
            pKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION");

            try {
                pKey.SetValue("EE.exe", value, RegistryValueKind.DWord);
            } catch (Exception) {
                return false;
            }



            RegistryKey pLocalKey;
            pLocalKey = Registry.LocalMachine;
            RegistryKey pLocalKey2;

            try {
                pLocalKey2 = pLocalKey.CreateSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION");
                pLocalKey2.SetValue("EE.exe", value, RegistryValueKind.DWord);
            } catch (Exception) {
                return false;
            }


            RegistryKey pLocalKey3;
            if (Environment.Is64BitOperatingSystem == true) {
                try {
                    pLocalKey3 = pLocalKey.CreateSubKey("Software\\Wow6432Node\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION");
                    pLocalKey3.SetValue("EE.exe", value, RegistryValueKind.DWord);
                } catch (Exception) {
                    return false;
                }
    
            }

            return true;
        }


        //_________________________________ Här slutar off-funktioner _______________________
        #endregion

        #region Whole Form Functions

        public enum RegistrationType : short { None, Free, Trial, Licence };

        /// <summary>
        /// Shared source of every random pad and filler the encoders produce; it is created once in
        /// the constructor.
        /// </summary>
        private readonly Random randNum;
        /// <summary>
        /// A single secondary window, reused to show either the agreement or the manual
        /// instructions; its title and RTF are replaced each time it is used.
        /// </summary>
        private ShowAgreement ShowAgreementForm;
        /// <summary>
        /// Process arguments captured in Form1_Load: element 0 is the program path, and element 1,
        /// lowercased there, selects a mode such as install, renew, startmain or free.
        /// </summary>
        private string[] commandLine;
        /// <summary>
        /// Set when the user leaves the choice step; buttonBack_Click checks for Licence to decide
        /// whether Back on the finish step goes to the register step or to the choice step.
        /// </summary>
        public RegistrationType registrationType;
        /// <summary>
        /// Folder of the running program with a trailing backslash and any \EXE segment removed;
        /// all BIN, Form, Resources and language.txt paths are built from it.
        /// </summary>
        private string currentDirectory;
        /// <summary>
        /// Counter behind the bouncing progress animation; it runs past the bar's Maximum so the
        /// bar pauses while full.
        /// </summary>
        public int intProgressBarValue;
        /// <summary>
        /// Handoff between the UI thread and the background worker. StartProgressBar fills the send
        /// string and key before the worker starts; the worker writes the message and the server
        /// reply; RunWorkerCompleted reads them on the UI thread. An empty message means success.
        /// </summary>
        public string strBackgroundWorkerConnectMessage;
        public string strBackgroundWorkerConnectSendString;
        public string strBackgroundWorkerKey;
        public string strBackgroundWorkerSerialFromServer;
        /// <summary>
        /// Licence texts set by GetFreeSerial, GetTrialSerial and CheckIfKeyIsValid; ValidateForm
        /// shows dateForLicence on the finish step.
        /// </summary>
        public string numberOfLicences;
        public string dateForLicence;
        /// <summary>
        /// The serial RegisterValues stores in the registry. It stays empty until a serial is
        /// generated, typed or received, and while it is empty every registry write is skipped.
        /// </summary>
        public string serialForRegistry;
        /// <summary>
        /// Lets Form1_Shown run its command-line shortcuts only the first time the form is shown.
        /// </summary>
        public bool firstLoad;
        public string selectedLanguage;
        /// <summary>
        /// Localized captions for the OK button, chosen in Form1_Load and reapplied by ValidateForm
        /// at each step.
        /// </summary>
        public string strButtonText_Next;
        public string strButtonText_Finish;
        
        /// <summary>
        /// The agreement viewer is created once here and is only shown on demand.
        /// </summary>
        public Form1() {
            randNum = new Random();
            InitializeComponent();
            ShowAgreementForm = new ShowAgreement();

        }

        /// <summary>
        /// Prepares the wizard in a fixed order: size and layout, the request key, the program
        /// folder, the language, then registration state, command-line checks, document loading,
        /// browser emulation and finally the saved form fields. currentDirectory must be set before
        /// GetSelectedLanguage and CheckIfPreviouslyRegistered, since both read files below it.
        /// LoadForm runs last, so saved values override the defaults filled in here.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e) {


            firstLoad = true;
            commandLine = System.Environment.GetCommandLineArgs();
            if (commandLine.Length > 1) {
                // Lowercasing once here lets later checks compare against lowercase words.
                commandLine[1] = commandLine[1].ToLower();
            }
            
            // Setting the minimum and maximum to the same size pins the window at 433 by 272
            // pixels.
            this.Size = new Size(1035 - 602, 750 - 478);


            this.MinimumSize = new Size(1035-602, 750-478);
            this.MaximumSize = new Size(1035-602, 750-478);
            // All step boxes share one position and only the visible one matters; the agreement
            // box is not hidden here, so it is the first step shown.
            groupBoxAgreement.Location = new Point(12, 12);
            groupBoxChoice.Location = new Point(12, 12);
            groupBoxRegister.Location = new Point(12, 12);
            groupBoxRegisterAuto.Location = new Point(12, 12);
            groupBoxRegisterManual.Location = new Point(12, 12);
            groupBoxFinish.Location = new Point(12, 12);
            groupBoxRegisterConnect.Location = new Point(12, 12);

            groupBoxChoice.Visible = false;
            groupBoxRegisterManual.Visible = false;
            groupBoxFinish.Visible = false;
            groupBoxRegisterAuto.Visible = false;

            groupBoxRegisterManual.Visible = false;
            groupBoxRegister.Visible = false;
            groupBoxRegisterConnect.Visible = false;


            numberOfLicences = "";
            dateForLicence = "";

            serialForRegistry = "";
            // The request key shown to the user is the machine key encoded with (4, 7, 0, 3, 2, 3)
            // and split into dashed groups. CheckIfKeyIsValid decodes this same text with the same
            // parameters, dropping the dashes.
            textBoxKey.Text = AddDividerToKey(EnCryptInt(GetWindowsIDKey(), 4, 7, 0, 3, 2, 3), 5);




            string s;
            s = Path.GetDirectoryName(System.Environment.GetCommandLineArgs()[0]) + "\\";
            currentDirectory = s;
            // Removing \EXE makes a program started from, for example, C:\App\EXE\ resolve its
            // data paths against C:\App\.
            currentDirectory = s.Replace("\\EXE", "");

            strBackgroundWorkerConnectMessage = "";
            strBackgroundWorkerConnectSendString = "";


            string Language;
            // GetSelectedLanguage always returns one of se, en, no, de or fi, and the agreement
            // viewer receives the same code.
            Language = GetSelectedLanguage();
            selectedLanguage = Language;
            SetSelectedLanguage(Language);
            ShowAgreementForm.SetSelectedLanguage(selectedLanguage);

            strButtonText_Next = "";
            strButtonText_Finish = "";

            // Any code other than en, no, de and fi, including se, falls through to the Swedish
            // captions; every language switch in this form follows the same pattern.
            if (selectedLanguage == "en") {
                strButtonText_Next = "Next >>";
                strButtonText_Finish = "Finish";
            } else if (selectedLanguage == "no") {
                strButtonText_Next = "Neste >>";
                strButtonText_Finish = "Fullfør";
            } else if (selectedLanguage == "de") {
                strButtonText_Next = "Næste >>";
                strButtonText_Finish = "Afslut";
            } else if (selectedLanguage == "fi") {
                strButtonText_Next = "Seuraava >>";
                strButtonText_Finish = "Viimeistely";
            } else {
                strButtonText_Next = "Nästa >>";
                strButtonText_Finish = "Slutför";
            }





            buttonOK.Enabled = false;
            buttonOK.Text = strButtonText_Next;
            buttonBack.Visible = false;
            radioButtonAuto.Checked = true;

            // CheckIfPreviouslyRegistered may disable the trial option, and the install prompt
            // below reads that state to choose its question.
            registrationType = RegistrationType.None;
            CheckIfPreviouslyRegistered();

            // Prefills the registration name with the Windows organization, falling back to the
            // registered user when that is blank; LoadForm may still replace it with a saved name.
            textBoxCustomerName.Text = GetWin32Information("Win32_OperatingSystem", "Organization");
            if (textBoxCustomerName.Text.Trim() == "") {
                textBoxCustomerName.Text = GetWin32Information("Win32_OperatingSystem", "RegisteredUser");
            }

            string[] a = commandLine;
            if (a.Length > 1) {
                if (a[1].ToLower() == "install") {

                    // The limit date is fixed in code. At or past it the program shows an error
                    // and closes; within the two months before it, the program only warns.
                    DateTime limitDate, warningDate;
                    limitDate = new DateTime(2122, 9, 1);
                    warningDate = limitDate;

                    if (DateTime.Now >= warningDate) {

                        string message;
                        if (selectedLanguage == "en") {
                            message = "The program must be updated to the latest version in order to continue to use.";
                        } else if (selectedLanguage == "no") {
                            message = "Programmet må oppdateres til den nyeste versjonen for å kunne fortsette å brukes.";
                        } else if (selectedLanguage == "de") {
                            message = "Programmet skal opdateres til den nyeste version for fortsat at kunne bruges.";
                        } else if (selectedLanguage == "fi") {
                            message = "Ohjelma on päivitettävä uusimpaan versioon, jotta sitä voidaan jatkaa.";
                        } else {
                            message = "Programmet måste uppdateras till den senaste versionen för att kunna fortsätta användas.";
                        }

                        MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        Close();

                    } else {

                        DateTime suggestionDate;
                        suggestionDate = warningDate.AddMonths(-2);
                        if (DateTime.Now > suggestionDate) {

                            string message;
                            if (selectedLanguage == "en") {
                                message = "The program must be updated to a newer version by " + warningDate.ToShortDateString() + " in order to continue to use.";
                            } else if (selectedLanguage == "no") {
                                message = "Programmet må oppdateres til en nyere versjon innen " + warningDate.ToShortDateString() + " for å fortsette å bruken.";
                            } else if (selectedLanguage == "de") {
                                message = "Programmet skal opdateres til en nyere version senest " + warningDate.ToShortDateString() + " for at fortsætte med at bruge.";
                            } else if (selectedLanguage == "fi") {
                                message = "Ohjelma on päivitettävä uudempaan versioon " + warningDate.ToShortDateString() + ", jotta sitä voidaan jatkaa.";
                            } else {
                                message = "Programmet måste uppdateras till en nyare version senast " + warningDate.ToShortDateString() + " för att kunna fortsätta användas.";
                            }
                            
                            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }

                    }




                    // A disabled trial option means an earlier registration was found, so the user
                    // is asked whether to register again; otherwise the user is told registration
                    // is required. Answering No closes the form in both cases.
                    if (radioButtonTrial.Enabled == false) {
                        //Programmet har registrerats tidigare på denna dator, vill du registrera igen?
                        if (MessageBox.Show(this, "Programmet har registrerats tidigare på denna dator. Vill du registrera programmet igen?\r\n\r\n(Om programmet inte registreras nu är det alltid möjligt att registrera det vid en senare tidspunkt.)", "Fortsätt med registreringen?", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No) {
                            Close();
                        }
                    } else {
                        //Programmet måste registreras. Om programmet inte registreras nu är det alltid möjligt att registrera det vid en senare tidspunkt. Vill du registrera programmet nu?
                        if (MessageBox.Show(this, "Programmet måste registreras. Om programmet inte registreras nu är det alltid möjligt att registrera det vid en senare tidspunkt. Vill du registrera programmet nu?", "Fortsätt med registreringen?", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No) {
                            Close();
                        }
                    }

                }
            }

            //Load the rtf-text for the license agreement.
            try {
                // The agreement RTF lives in Resources under the program folder; if it cannot be
                // loaded, a fixed English notice is shown instead so the accept step can still be
                // completed.
                richTextBoxAgreement.LoadFile(currentDirectory + @"\Resources\License.rtf");
            } catch (Exception) {
                richTextBoxAgreement.Text = "Could not load the license agreement. By ticking the check box below, you agree to the license agreement found at www.teldelio.example for this particular product.";
            }



            //Load the rtf-text for the manual registration instructions.
            string fileName = "";
            // Finnish uses the English instructions, de uses the _dk file, and se and anything
            // else use the file without a suffix.
            if (selectedLanguage == "en") {
                fileName = "ManualRegistrationInstructions_en";
            } else if (selectedLanguage == "no") {
                fileName = "ManualRegistrationInstructions_no";
            } else if (selectedLanguage == "de") {
                fileName = "ManualRegistrationInstructions_dk";
            } else if (selectedLanguage == "fi") {
                fileName = "ManualRegistrationInstructions_en";
            } else {
                fileName = "ManualRegistrationInstructions";
            }

            try {
                richTextBoxManualRegisterInfo.LoadFile(currentDirectory + @"\Resources\" + fileName + ".rtf");
            } catch (Exception) {
                richTextBoxManualRegisterInfo.Text = "Could not load the instruction. Please refer to the manual that can be found on www.teldelio.example for more information on how to register manually.";
            }

            
            //Set the correct value for compability view
            SetAppropriateIEVersion();

            //LoadForm
            LoadForm();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
        }

        /// <summary>
        /// Disables the trial option when any sign of an earlier registration exists: an SK value,
        /// a Crucial value in the second subkey, or a trial-state file whose second record does not
        /// decode to "000". A missing or unreadable file also disables it. The option is left as it
        /// is only when neither registry value exists and the file's second record decodes to
        /// "000". The checks run in this order and stop at the first hit.
        /// </summary>
        private void CheckIfPreviouslyRegistered() {

            if (GetRegistryValue("SK") != "") {
                radioButtonTrial.Enabled = false;
            } else if (GetRegistryValue("Crucial", "Tct853.Idl\\") != "") {
                radioButtonTrial.Enabled = false;
            } else {
                try {
                    FileStream fileStream;
                    BinaryReader binaryReader;
                    string decryptedString = "";

                    fileStream = new FileStream(currentDirectory + "BIN\\LI_TC.bin", FileMode.Open);
                    binaryReader = new BinaryReader(fileStream);
                    // The first record is skipped; only the second, encoded with (6, 8, 1, 3, 7,
                    // 8), is checked.
                    binaryReader.ReadString();
                    decryptedString = DeCryptInt(binaryReader.ReadString(), 6, 8, 1, 3, 7, 8);
                    fileStream.Close();
                    if (decryptedString != "000") {
                        radioButtonTrial.Enabled = false;
                    }

                } catch (Exception) {
                    radioButtonTrial.Enabled = false;
                }
            }
            
        }

        private void textBoxSerial_TextChanged(object sender, EventArgs e) {
            ValidateForm();
        }

        /// <summary>
        /// Advances the wizard one step, depending on which box is visible. Agreement leads to
        /// choice. Choice leads to finish for free or trial (with a serial made locally), or to the
        /// register step for a paid licence. Register leads to automatic or manual entry, manual
        /// leads to finish, automatic leads to the connect step, and finish saves and closes. Each
        /// branch hides the current box before showing the next and then calls ValidateForm, so the
        /// buttons match the new step.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e) {
            bool trueValue = true;

            if (groupBoxAgreement.Visible == trueValue) {
                // Moving on needs the acceptance box ticked; ValidateForm already keeps the button
                // disabled otherwise, and this check repeats that rule.
                if (checkBoxAccept.Checked == trueValue) { 
                    groupBoxAgreement.Visible = false;
                    groupBoxChoice.Visible = true;
                    ValidateForm();
                    textBoxCustomerName.Focus();
                }

            } else if (groupBoxChoice.Visible == trueValue) {
                if (radioButtonFree.Checked == trueValue) {
                    registrationType = RegistrationType.Free;
                    // Free and trial serials are generated here and shown only through the
                    // validity text on the finish step; nothing is written until Finish is
                    // pressed.
                    serialForRegistry = GetFreeSerial();
                    groupBoxChoice.Visible = false;
                    groupBoxFinish.Visible = true;
                    ValidateForm();
                } else if (radioButtonTrial.Checked == trueValue) {
                    registrationType = RegistrationType.Trial;
                    serialForRegistry = GetTrialSerial();
                    groupBoxChoice.Visible = false;
                    groupBoxFinish.Visible = true;
                    ValidateForm();
                } else if (radioButtonLicense.Checked == trueValue) {
                    registrationType = RegistrationType.Licence;
                    groupBoxChoice.Visible = false;
                    groupBoxRegister.Visible = true;
                    ValidateForm();
                }
            } else if (groupBoxRegister.Visible == trueValue) {
                if (radioButtonAuto.Checked == trueValue) {
                    groupBoxRegister.Visible = false;
                    groupBoxRegisterAuto.Visible = true;
                    ValidateForm();
                    ValidateCustomerID();
                } else if (radioButtonManual.Checked == trueValue) {
                    groupBoxRegister.Visible = false;
                    groupBoxRegisterManual.Visible = true;
                    ValidateForm();
                }
            } else if (groupBoxRegisterManual.Visible == trueValue) {
                string str;
                // The manual serial is stored without dashes; ValidateForm only enabled this step
                // if CheckIfKeyIsValid accepted the typed text.
                str = textBoxSerial.Text.Trim();
                serialForRegistry = str;
                serialForRegistry = str.Replace("-", "");
                groupBoxRegisterManual.Visible = false;
                groupBoxFinish.Visible = true;
                ValidateForm();
            } else if (groupBoxRegisterAuto.Visible == trueValue) {
                groupBoxRegisterAuto.Visible = false;
                groupBoxRegisterConnect.Visible = true;
                // StartProgressBar launches the background connection; the OK button stays
                // disabled on the connect step until RunWorkerCompleted moves on.
                StartProgressBar();
                ValidateForm();

            } else if (groupBoxFinish.Visible == trueValue) {
                // Files and registry come first, then the form fields, then the window closes.
                // RegisterValues shows its own errors and returns early when a file write fails,
                // but SaveForm and CloseForm still run.
                RegisterValues();
                SaveForm();
                CloseForm();
            }
        }

        private string ConvertToInvariantCultureDateTime(DateTime dateTime) {
            // Invariant culture gives the same date text on every machine, whatever its regional
            // settings.
            return dateTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the registration state. Two binary files under BIN are recreated first: one holds
        /// the encoded current date-time and an encoded "0", and the trial-state file holds three
        /// encoded number records that CheckIfPreviouslyRegistered reads later. If either write
        /// fails, the user sees an error and nothing reaches the registry. With a non-empty serial,
        /// the method then stores SK, DI and RT, sets the Crucial marker, and in the startmain and
        /// renew modes starts the main executable from the program folder.
        /// </summary>
        private void RegisterValues() {
            FileStream fileStream = null;
            BinaryWriter binaryWriter = null;
            BinaryWriter binaryWriter2;

            try {
                fileStream = new FileStream(currentDirectory + "BIN\\LI_DC.bin", FileMode.Create);
                binaryWriter = new BinaryWriter(fileStream);

                DateTime maxUsableDate = DateTime.Now;
                // BinaryWriter.Write(string) writes a length prefix, matching the
                // BinaryReader.ReadString calls that read these files back.
                binaryWriter.Write(EnCryptString(ConvertToInvariantCultureDateTime(maxUsableDate), 5, 2, 1));
                binaryWriter.Write(EnCryptString("0", 5, 2, 1));
                fileStream.Close();
            } catch (Exception ex) {
                MessageBox.Show("Fel vid skrivning till fil #1306.\r\n\r\n" + ex.Message, "Felmeddelande", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            } finally {
                // Closing again in finally covers an exception thrown after the stream opened; a
                // second Close has no further effect, and the exception from a null stream is
                // swallowed.
                try {
                    fileStream.Close();
                } catch (Exception) { } 
            }


            try {

                fileStream = new FileStream(currentDirectory + "BIN\\LI_TC.bin", FileMode.Create);
                binaryWriter2 = new BinaryWriter(fileStream);
                // The second record written here is the one CheckIfPreviouslyRegistered decodes;
                // it does not decode to "000", so the trial option is disabled on later runs.
                binaryWriter2.Write(EnCryptInt("5466", 6, 8, 1, 3, 7, 8));
                binaryWriter2.Write(EnCryptInt("78", 6, 8, 1, 3, 7, 8));
                binaryWriter2.Write(EnCryptInt("651", 6, 8, 1, 3, 7, 8));
                fileStream.Close();
            } catch (Exception) {
                MessageBox.Show("Fel vid skrivning till fil #1307.", "Felmeddelande", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            } finally {
                try {
                    fileStream.Close();
                } catch (Exception) { } 
            }

            if (serialForRegistry != "") {
                string s8;
                s8 = serialForRegistry;

                RegistryKey pkeySoftware;
                pkeySoftware = Registry.ClassesRoot.CreateSubKey("TeldeLio.Main\\");
                pkeySoftware.SetValue("SK", s8, RegistryValueKind.String);

                DateTime currentDate = DateTime.Now;
                // DI holds the registration date as the 12-digit encoded value from GetDateKey; RT
                // holds the trimmed customer name.
                pkeySoftware.SetValue("DI", GetDateKey(currentDate), RegistryValueKind.String);
                pkeySoftware.SetValue("RT", textBoxCustomerName.Text.Trim(), RegistryValueKind.String);


                //Set a value to remember previous installation if Trial is chosen.
                RegistryKey pkeySoftware3;
                pkeySoftware3 = Registry.ClassesRoot.CreateSubKey("Tct853.Idl\\");
                // The Crucial value is written for every registration type, so any completed
                // registration disables the trial option next time.
                pkeySoftware3.SetValue("Crucial", EnCryptInt("43", 2, 4, 2, 2, 6, 7), RegistryValueKind.String);


                string[] a;
                a = commandLine;
                if (a.Length > 1) {
                    // Only the startmain and renew modes launch the main program. File-not-found,
                    // Win32 launch errors and any other failure each get their own message, and
                    // the registration is already stored by then.
                    if (a[1] == "startmain" || commandLine[1] == "renew") {
                        try {
                            System.Diagnostics.Process.Start(currentDirectory + "EE.exe");
                        } catch (FileNotFoundException ex) {
                            MessageBox.Show("Kunde inte hitta filen:\r\n\r\n" + ex.Message, "Felmeddelande", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } catch (System.ComponentModel.Win32Exception e1) {
                            MessageBox.Show("Kunde inte öppna filen:\r\n\r\n" + e1.Message, "Felmeddelande", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } catch (Exception exc) {
                            MessageBox.Show("Ett fel inträffade när programmet skulle startas:\r\n\r\n" + exc.Message, "Felmeddelande", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Validation runs only when the button has focus, so checked changes made in code do not
        /// trigger it; the user's own clicks do.
        /// </summary>
        private void radioButtonTrial_CheckedChanged(object sender, EventArgs e) {
            if (radioButtonTrial.Focused == true) {
                ValidateForm();
            }
        }

        private void radioButtonLicense_CheckedChanged(object sender, EventArgs e) {

            if (radioButtonLicense.Focused == true) {
                ValidateForm();
            }
        }


        /// <summary>
        /// Sets the caption, enabled state and Back visibility of the navigation buttons for
        /// whichever step is visible. Only one step box is visible at a time, so the order of the
        /// branches does not change the outcome. The method is called after every step change and
        /// from several input handlers, so it must never change which box is visible.
        /// </summary>
        private void ValidateForm() {
            bool trueValue = true;

            if (groupBoxAgreement.Visible == trueValue) {
                buttonOK.Text = strButtonText_Next;
                if (checkBoxAccept.Checked == trueValue) {
                    buttonOK.Enabled = true;
                } else {
                    buttonOK.Enabled = false;
                }
                buttonBack.Visible = false;
            
            } else if (groupBoxChoice.Visible == trueValue) {
                buttonOK.Text = strButtonText_Next;
                buttonBack.Visible = true;
                // The choice step needs one option selected and a name longer than 3 characters
                // after trimming; "abcd" passes, "ab" does not.
                if (radioButtonFree.Checked == trueValue || radioButtonTrial.Checked == trueValue || radioButtonLicense.Checked == trueValue) {
                    if (textBoxCustomerName.Text.Trim().Length > 3) {
                        buttonOK.Enabled = true;
                    } else {
                        buttonOK.Enabled = false;
                    }
                } else {
                    buttonOK.Enabled = false;
                }
            } else if (groupBoxRegisterManual.Visible == trueValue) {
                buttonBack.Visible = true;
                buttonOK.Text = strButtonText_Next;
                // Checking the typed serial against the shown request key also refreshes the
                // licence texts as a side effect.
                if (CheckIfKeyIsValid(textBoxSerial.Text, textBoxKey.Text) == trueValue) {
                    buttonOK.Enabled = true;
                } else {
                    buttonOK.Enabled = false;
                }
            } else if (groupBoxFinish.Visible == trueValue) {
                // In free mode the finish step cannot be left: Back is hidden and Cancel is
                // disabled.
                if (commandLine.Length > 1 && commandLine[1].ToLower().Trim() == "free") {
                    buttonBack.Visible = false;
                    buttonCancel.Enabled = false;
                } else {
                    buttonBack.Visible = true;
                }
                buttonOK.Text = strButtonText_Finish;
                labelLicenceDate.Text = dateForLicence;
                buttonOK.Enabled = true;
            } else if (groupBoxRegister.Visible == trueValue) {
                buttonOK.Text = strButtonText_Next;
                buttonBack.Visible = true;
                if (radioButtonAuto.Checked == trueValue || radioButtonManual.Checked == trueValue) {
                    buttonOK.Enabled = true;
                } else {
                    buttonOK.Enabled = false;
                }
            } else if (groupBoxRegisterAuto.Visible == trueValue) {
                buttonOK.Text = strButtonText_Next;
                buttonBack.Visible = true;
                // The OK state of the automatic step comes from ValidateCustomerID. Focus goes to
                // the e-mail box when it is blank, otherwise to the password box.
                ValidateCustomerID();
                if (textBoxCustomerID.Text.Trim() == "") {
                    textBoxCustomerID.Focus();
                } else {
                    textBoxPassword.Focus();
                }
            } else if (groupBoxRegisterConnect.Visible == trueValue) {
                buttonOK.Text = strButtonText_Next;
                buttonBack.Visible = true;
                buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// Goes back one step from whichever box is visible. Leaving the connect step only stops
        /// the animation: the background worker keeps running, and RunWorkerCompleted then shows
        /// any error but ignores a reply, because the connect box is no longer visible. From
        /// finish, the target depends on registrationType: the register step for a paid licence,
        /// the choice step otherwise.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e) {
            bool trueValue = true;

            if (groupBoxChoice.Visible == trueValue) {
                groupBoxChoice.Visible = false;
                groupBoxAgreement.Visible = true;
                ValidateForm();
            } else if (groupBoxRegister.Visible == trueValue) {
                groupBoxRegister.Visible = false;
                groupBoxChoice.Visible = true;
                ValidateForm();
            } else if (groupBoxRegisterManual.Visible == trueValue) {
                groupBoxRegisterManual.Visible = false;
                groupBoxRegister.Visible = true;
                ValidateForm();
            } else if (groupBoxRegisterAuto.Visible == trueValue) {
                groupBoxRegisterAuto.Visible = false;
                groupBoxRegister.Visible = true;
                ValidateForm();
            } else if (groupBoxRegisterConnect.Visible == trueValue) {
                StopProgressBar();
                groupBoxRegisterConnect.Visible = false;
                groupBoxRegisterAuto.Visible = true;
                ValidateForm();
                ValidateCustomerID();
            } else if (groupBoxFinish.Visible == trueValue) {
                if (registrationType == RegistrationType.Licence) {
                    groupBoxFinish.Visible = false;
                    groupBoxRegister.Visible = true;
                } else {
                    groupBoxFinish.Visible = false;
                    groupBoxChoice.Visible = true;

                }
            }
            // ValidateForm runs once more at the end, which also covers the finish branch, since
            // that branch does not call it itself.
            ValidateForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            CloseForm();
        }

        private void CloseForm() {
            
            this.Close();
        }

        /// <summary>
        /// Builds the 29-digit trial serial and encodes it with (3, 3, 0, 3, 3, 4), giving 3 + 29 +
        /// 3 = 35 digits. The layout is the 14-digit machine key, then the 4-digit year, 2-digit
        /// month and 2-digit day of the date 30 days from now, then the fixed digits 33, 0000 and
        /// 0. Each EnsureIntStringLength call pins the running length at the end of a field, so a
        /// short field cannot shift the fields after it. CheckIfKeyIsValid reads the same positions
        /// back.
        /// </summary>
        private string GetTrialSerial() {
            string s;
            int month, day, year;
            DateTime validDate = DateTime.Now.AddDays(30);
            year = validDate.Year;
            month = validDate.Month;
            day = validDate.Day;
            s = GetIntFromString(GetWindowsIDKey(), false, 0);
            s = EnsureIntStringLength(s, 14);
            s = s + year.ToString();
            s = EnsureIntStringLength(s, 18);
            s = s + EnsureIntStringLength(month.ToString(), 2, true);
            s = EnsureIntStringLength(s, 20);
            s = s + EnsureIntStringLength(day.ToString(), 2, true);
            s = EnsureIntStringLength(s, 22);
            s = s + "33";
            s = EnsureIntStringLength(s, 24);
            s = s + "0000";
            s = EnsureIntStringLength(s, 28);
            s = s + "0";
            s = EnsureIntStringLength(s, 29);
            s = EnCryptInt(s, 3, 3, 0, 3, 3, 4);
            // numberOfLicences and dateForLicence are set for display; the finish step shows
            // dateForLicence.
            numberOfLicences = "Antal licenser: > 100";
            if (selectedLanguage == "en") {
                dateForLicence = "Valid until " + validDate.ToShortDateString();
            } else if (selectedLanguage == "no") {
                dateForLicence = "Gyldig til " + validDate.ToShortDateString();
            } else if (selectedLanguage == "de") {
                dateForLicence = "Gælder indtil " + validDate.ToShortDateString();
            } else if (selectedLanguage == "fi") {
                dateForLicence = "Voimassa " + validDate.ToShortDateString() + " asti";
            } else {
                dateForLicence = "Giltig till " + validDate.ToShortDateString();
            }
            return s;
        }

        /// <summary>
        /// Same layout and encoding as GetTrialSerial, but valid for 100 years and with 11 in place
        /// of 33. After the four zeros, the running text is cut to 27 characters and later padded
        /// to 29, so positions 24 to 28 are all zeros in both serials.
        /// </summary>
        private string GetFreeSerial() {
            string s;
            int month, day, year;
            DateTime validDate = DateTime.Now.AddYears(100);
            year = validDate.Year;
            month = validDate.Month;
            day = validDate.Day;
            s = GetIntFromString(GetWindowsIDKey(), false, 0);
            s = EnsureIntStringLength(s, 14);
            s = s + year.ToString();
            s = EnsureIntStringLength(s, 18);
            s = s + EnsureIntStringLength(month.ToString(), 2, true);
            s = EnsureIntStringLength(s, 20);
            s = s + EnsureIntStringLength(day.ToString(), 2, true);
            s = EnsureIntStringLength(s, 22);
            s = s + "11";
            s = EnsureIntStringLength(s, 24);
            s = s + "0000";
            s = EnsureIntStringLength(s, 27);
            s = s + "0";
            s = EnsureIntStringLength(s, 29);
            s = EnCryptInt(s, 3, 3, 0, 3, 3, 4);
            numberOfLicences = "Antal licenser: 1";
            if (selectedLanguage == "en") {
                dateForLicence = "Valid until " + validDate.ToShortDateString();
            } else if (selectedLanguage == "no") {
                dateForLicence = "Gyldig til " + validDate.ToShortDateString();
            } else if (selectedLanguage == "de") {
                dateForLicence = "Gælder indtil " + validDate.ToShortDateString();
            } else if (selectedLanguage == "fi") {
                dateForLicence = "Voimassa " + validDate.ToShortDateString() + " asti";
            } else {
                dateForLicence = "Giltig till " + validDate.ToShortDateString();
            }
            return s;
        }
        
        /// <summary>
        /// Encodes a date as the 9 digits yyyyMMdd plus a trailing 0, using (2, 4, 0, 1, 5, 6),
        /// which yields 2 + 9 + 1 = 12 digits. Month and day are zero-padded on the left so each
        /// keeps two positions.
        /// </summary>
        private string GetDateKey(DateTime date) {
            string s = "";
            int month, day, year;
            year = date.Year;
            s = s + year.ToString();
            s = EnsureIntStringLength(s, 4);

            month = date.Month;
            s = s + EnsureIntStringLength(month.ToString(), 2, true);
            s = EnsureIntStringLength(s, 6);

            day = date.Day;
            s = s + EnsureIntStringLength(day.ToString(), 2, true);
            s = EnsureIntStringLength(s, 8);
            s = s + "0";
            s = EnsureIntStringLength(s, 9);
            return EnCryptInt(s, 2, 4, 0, 1, 5, 6);
        }

        /// <summary>
        /// Encodes a digit string with the parameter set (2, 4, 0, 2, 7, 8); n input digits give 2
        /// + n + 2 output digits.
        /// </summary>
        private string GetTrialKey(string number) {
            return EnCryptInt(number, 2, 4, 0, 2, 7, 8);
        }

        private void textBoxKey_MouseClick(object sender, MouseEventArgs e) {
            if (textBoxKey.Text != "") {
                textBoxKey.SelectionStart = 0;
                textBoxKey.SelectionLength = textBoxKey.Text.Length;
            }
            textBoxKey.Focus();
        }

        private void buttonCopy_Click(object sender, EventArgs e) {
            try {
                // Clipboard.SetText throws for an empty string or when the clipboard cannot be
                // opened; both cases are ignored, and the button then does nothing.
                Clipboard.SetText(textBoxKey.Text.Trim());
            } catch (Exception) { }

        }

        private void textBoxSerial_MouseClick(object sender, MouseEventArgs e) {
            
            if (textBoxSerial.Text != "") {
                textBoxSerial.SelectionStart = 0;
                textBoxSerial.SelectionLength = textBoxSerial.Text.Length;
            }

            textBoxSerial.Focus();
        }

        private void buttonCopyAgreement_Click(object sender, EventArgs e) {
            try {
                Clipboard.SetText(richTextBoxAgreement.Text);
            } catch (Exception) { }
    
        }

        private void checkBoxAccept_CheckedChanged(object sender, EventArgs e) {
            ValidateForm();
        }

        /// <summary>
        /// Applies the choice step's name-length rule while the user types, without waiting for
        /// ValidateForm. The focus check keeps text set in code, such as the prefill in Form1_Load,
        /// from touching the button.
        /// </summary>
        private void textBoxCustomerName_TextChanged(object sender, EventArgs e) {
            bool trueValue = true;
            if (textBoxCustomerName.Focused == trueValue) {
                if (textBoxCustomerName.Text.Trim().Length > 3) {
                    buttonOK.Enabled = true;
                } else {
                    buttonOK.Enabled = false;
                }
            }
        }

        private void textBoxCustomerID_TextChanged(object sender, EventArgs e) {
            ValidateCustomerID();
        }

        private void ValidateCustomerID() {
            if (textBoxCustomerID.Text.Length > 4 && textBoxPassword.Text.Length > 0 && textBoxCustomerID.Text.Contains("@") && textBoxCustomerID.Text.Contains(".")) {
                buttonOK.Enabled = true;
            } else {
                buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// Animates the progress bar back and forth while connecting. intProgressBarValue moves by
        /// 2 each tick; going forward it runs on to Maximum + 30 while the bar stays full, then the
        /// bar flips to right-to-left and the counter restarts at Maximum + 10. With Maximum 100,
        /// the bar fills in 50 ticks and stays full for 15. It then empties in 50 ticks while the
        /// counter falls to 10, and stays empty for 5 more ticks until the counter reaches 0 and
        /// the direction flips back.
        /// </summary>
        private void timerConnect_Tick(object sender, EventArgs e) {
            if (progressBar.RightToLeftLayout == false) {
                progressBar.Increment(2);
                intProgressBarValue = intProgressBarValue + 2;
            } else {
                progressBar.Increment(-2);
                intProgressBarValue = intProgressBarValue - 2;
            }
            if (intProgressBarValue <= 0) {
                progressBar.RightToLeftLayout = false;
                progressBar.RightToLeft = RightToLeft.No;
            } else if (intProgressBarValue >= progressBar.Maximum + 30) {
                progressBar.RightToLeftLayout = true;
                progressBar.RightToLeft = RightToLeft.Yes;
                intProgressBarValue = progressBar.Maximum + 10;
            }

        }

        /// <summary>
        /// Builds the request, starts the animation and launches a fresh background worker. The
        /// plain request is key|password|e-mail| followed by the encoded machine key, and the whole
        /// text is then encoded with EnCryptString(..., 2, 123, 0) for sending. Everything the
        /// worker needs is copied into fields here, because the worker thread must not read the
        /// text boxes. The key uses the same parameters as the shown request key; its digits differ
        /// because new random pads are drawn, but both decode to the same machine key.
        /// </summary>
        private void StartProgressBar() {
            string sendString;
            string html;
            
            sendString = "key" + "|" + textBoxPassword.Text + "|" + textBoxCustomerID.Text + "|";
            html = EnCryptInt(GetWindowsIDKey(), 4, 7, 0, 3, 2, 3);
            sendString = sendString + html;
            strBackgroundWorkerConnectSendString = sendString;
            strBackgroundWorkerConnectSendString = EnCryptString(sendString, 2, 123, 0);
            strBackgroundWorkerKey = html;
            progressBar.Visible = true;
            progressBar.Value = 0;
            intProgressBarValue = 0;
            timerConnect.Start();
            this.Cursor = Cursors.AppStarting;

            // Disposing and recreating the worker means each run has exactly one DoWork handler
            // and one RunWorkerCompleted handler attached.
            if (backgroundWorkerConnect != null) {
                backgroundWorkerConnect.Dispose();
            }
            backgroundWorkerConnect = new BackgroundWorker();
            backgroundWorkerConnect.DoWork += new DoWorkEventHandler(backgroundWorkerConnect_DoWork);
            backgroundWorkerConnect.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerConnect_RunWorkerCompleted);

            backgroundWorkerConnect.RunWorkerAsync();
        }

        private void StopProgressBar() {
            progressBar.Visible = false;
            timerConnect.Stop();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs on a worker thread. It reads two encoded strings from the connection file, decodes
        /// them with (8, 1, 2) and splits them on '|' into host and port lists, then tries each
        /// host, in order, with the port at the same index. The first host that answers ends the
        /// loop: the request is sent, one reply is read and decoded into
        /// strBackgroundWorkerSerialFromServer, an encoded "OK" is sent back, and the message is
        /// cleared. Each failure stores a message and moves on, so after a total failure the
        /// message from the last attempt remains.
        /// </summary>
        private void backgroundWorkerConnect_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e) {
            
            Byte[] data;

            FileStream fileStream = null;
            string[] writePorts = null;
            string[] writeIps = null;

            try {
                fileStream = new FileStream(currentDirectory + "BIN\\LI_CO.bin", FileMode.Open);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                // The host list is read before the port list, matching the order of the two
                // length-prefixed strings in the file.
                writeIps = GetStringArray(DeCryptString(binaryReader.ReadString(), 8, 1, 2));
                writePorts = GetStringArray(DeCryptString(binaryReader.ReadString(), 8, 1, 2));
                fileStream.Close();

            } catch (EndOfStreamException ex) {
                strBackgroundWorkerConnectMessage = "Error when opening file #1507.\r\n\r\n" + ex.Message;
                return;
            } catch (FileNotFoundException ex) {
                strBackgroundWorkerConnectMessage = "Error when opening file #1508.\r\n\r\n" + ex.Message;
                return;
            } catch (Exception ex) {
                strBackgroundWorkerConnectMessage = "Error when opening file #1509.\r\n\r\n" + ex.Message;
                return;
            } finally {
                if (fileStream != null) {
                    fileStream.Close();
                }
            }

            // Any problem with the file or the lists ends the worker with a message;
            // RunWorkerCompleted shows it and returns the user to the automatic step.
            if (writeIps == null || writePorts == null) {
                strBackgroundWorkerConnectMessage = "Error when reading IP string #1598.";
                return;
            }

            if (writeIps.Length == 0) {
                strBackgroundWorkerConnectMessage = "Error when reading IP string #1599.";
                return;
            }

            int ipStringArrayLength;
            ipStringArrayLength = writePorts.Length;
            if (ipStringArrayLength == 0) {
                strBackgroundWorkerConnectMessage = "Error when reading IP string #1599.";
                return;
            }

            short[] intPorts = new short[ipStringArrayLength];
            try {
                for (short x = 0; x < intPorts.Length; x = (short)(x + 1)) {
                    // Every port must parse as an integer; one bad entry stops the whole attempt
                    // before any connection is made.
                    intPorts[x] = (short)Convert.ToInt32(writePorts[x]);
                }
            } catch (Exception) {
                strBackgroundWorkerConnectMessage = "Error when converting port string #1513.";
                return;
            }

            // Hosts and ports are paired by index, and the shorter list decides how many hosts are
            // tried.
            for (short x = 0; x < writeIps.Length && x < intPorts.Length; x++) {
                try {
                    TcpClient client = new TcpClient(writeIps[x].Trim(), intPorts[x]);

                    data = System.Text.Encoding.UTF8.GetBytes(strBackgroundWorkerConnectSendString);

                    NetworkStream stream = client.GetStream();

                    // Send the message to the connected TcpServer. 
                    stream.Write(data, 0, data.Length);

                    data = new Byte[256];

                    // Read the first batch of the TcpServer response bytes.
                    String responseData = String.Empty;
                    // A single Read returns at most 256 bytes of whatever has arrived so far, and
                    // that chunk is what gets decoded as the reply.
                    Int32 bytes = stream.Read(data, 0, data.Length);
                    responseData = System.Text.Encoding.UTF8.GetString(data, 0, bytes);

                    //Send OK, motttagit svarstring
                    string sendString = EnCryptString("OK", 2, 123, 0);


                    // The reply is decoded with the same parameters as the request. It is either
                    // an encoded serial or a status word such as DATEEXP or NOCUSTOMER, which
                    // RunWorkerCompleted tells apart.
                    strBackgroundWorkerSerialFromServer = DeCryptString(responseData, 2, 123, 0);
               
                    data = System.Text.Encoding.UTF8.GetBytes(sendString);

                    // Send the message to the connected TcpServer. 
                    stream.Write(data, 0, data.Length);


                    client.Close();

                    strBackgroundWorkerConnectMessage = "";
                    return;


                } catch (ArgumentNullException) {

                    strBackgroundWorkerConnectMessage = "ArgumentNullException #1521.";


                } catch (SocketException) {

                    strBackgroundWorkerConnectMessage = "Kunde inte etablera en kontakt med servern. Kontrollera att datorn är ansluten till internet och att programmet inte blockeras av en brandvägg.";

                } catch (Exception) {

                    strBackgroundWorkerConnectMessage = "Other Exception #1526.";
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. A non-empty message means the connection
        /// failed, and the user is returned to the automatic step. Otherwise, if the connect step
        /// is still visible, the reply is checked as a serial against the same encoded key that was
        /// sent. A valid serial becomes serialForRegistry and opens the finish step; DATEEXP
        /// returns to the register step, and every other reply returns to the automatic step with
        /// the serial cleared.
        /// </summary>
        private void backgroundWorkerConnect_RunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            bool trueValue = true;
            StopProgressBar();

            if (strBackgroundWorkerConnectMessage != "") {
                //Fel registrering
                MessageBox.Show("" + strBackgroundWorkerConnectMessage, "Felmeddelande", MessageBoxButtons.OK, MessageBoxIcon.Error);
                groupBoxRegisterAuto.Visible = true;
                groupBoxRegisterConnect.Visible = false;
                ValidateForm();

            } else if (groupBoxRegisterConnect.Visible == trueValue) {
                groupBoxRegisterConnect.Visible = false;
                string sendMessage;
                sendMessage = "";


                // Checking against strBackgroundWorkerKey, the key actually sent, also fills the
                // licence texts the finish step shows.
                if (CheckIfKeyIsValid(strBackgroundWorkerSerialFromServer, strBackgroundWorkerKey) == trueValue) {
                    serialForRegistry = strBackgroundWorkerSerialFromServer;
                    groupBoxFinish.Visible = true;
                } else if (strBackgroundWorkerSerialFromServer == "DATEEXP") {
                    sendMessage = "Licensen har gått ut.";
                    groupBoxRegister.Visible = true;
                    serialForRegistry = "";
                } else if (strBackgroundWorkerSerialFromServer == "NOCUSTOMER") {
                    sendMessage = "Uppgifterna som angetts kan inte verifieras. Kontrollera att du angett korrekt e-post och lösenord.";
                    groupBoxRegisterAuto.Visible = true;
                    serialForRegistry = "";
                } else if (strBackgroundWorkerSerialFromServer == "SUSPENDED") {
                    sendMessage = "Uppgifterna som angetts kan inte längre verifieras eftersom licensen tillfälligt har suspenderats. Kontakta kundsupport för mer information och för att upphäva suspensionen.";
                    groupBoxRegisterAuto.Visible = true;
                    serialForRegistry = "";
                } else if (strBackgroundWorkerSerialFromServer == "INVALID") {
                    sendMessage = "Response from server: INVALID REQUEST.";
                    groupBoxRegisterAuto.Visible = true;
                    serialForRegistry = "";
                } else {
                    sendMessage = "UNKNOWN RESPONSE FROM SERVER.";
                    groupBoxRegisterAuto.Visible = true;
                    serialForRegistry = "";
                }

                if (sendMessage != "") {
                    //Fel registrering
                    MessageBox.Show("" + sendMessage, "Felmeddelande", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            ValidateForm();
        }

        /// <summary>
        /// Decodes a serial with (3, 3, 0, 3, 3, 4) and accepts it only when it is 29 digits long,
        /// contains no run of 14 zeros, and starts with the machine key decoded from inputKey with
        /// (4, 7, 0, 3, 2, 3). It must also hold a real calendar date at positions 14 to 21 and a
        /// number at positions 24 to 26; positions 22 and 23 are not read here. On success it fills
        /// numberOfLicences and dateForLicence. Both are cleared first, so a failed check leaves
        /// them empty. Non-digits in either input are ignored.
        /// </summary>
        private bool CheckIfKeyIsValid(string inputSerial, string inputKey) {
            numberOfLicences = "";
            dateForLicence = "";

            string strSerial = GetIntFromString(inputSerial, false, 0);
            strSerial = DeCryptInt(strSerial, 3, 3, 0, 3, 3, 4);
            
            if (strSerial.Length == 29 && !strSerial.Contains("00000000000000")) {
                // The serial's first 14 digits must equal the decoded key, so a serial made for a
                // different key fails here.
                if (strSerial.Substring(0, 14) == DeCryptInt(inputKey, 4, 7, 0, 3, 2, 3)) {
                    short year;
                    DateTime myDate, maxDate;
                    string month, day;
                    year = 1;
                    string yearString = strSerial.Substring(14, 4);
                    month = strSerial.Substring(18, 2);
                    day = strSerial.Substring(20, 2);
                    maxDate = new DateTime();




                    try {
                        // The DateTime constructor throws for an impossible date such as month 13,
                        // or day 31 in a 30-day month, which rejects the serial.
                        myDate = new DateTime(Convert.ToInt32(yearString), Convert.ToInt32(month), Convert.ToInt32(day));
                        maxDate = myDate;
                    } catch (Exception) {
                        return false;
                    }

                    try {
                        // The three digits at positions 24 to 26 go into year and are shown as the
                        // licence count; "005" gives 5.
                        year = Convert.ToInt16(strSerial.Substring(24, 3));
                    } catch (Exception) {
                        return false;
                    }

                    


                    numberOfLicences = "Antal licenser: " + year;

                    #region multi-language
                    if (selectedLanguage == "en") {
                        dateForLicence = "Valid until " + maxDate.ToShortDateString();
                    } else if (selectedLanguage == "no") {
                        dateForLicence = "Gyldig til " + maxDate.ToShortDateString();
                    } else if (selectedLanguage == "de") {
                        dateForLicence = "Gælder indtil " + maxDate.ToShortDateString();
                    } else if (selectedLanguage == "fi") {
                        dateForLicence = "Voimassa " + maxDate.ToShortDateString() + " asti";
                    } else {
                        dateForLicence = "Giltig till " + maxDate.ToShortDateString();
                    }
                    #endregion
                    return true;
                }

            }
            return false;

        }

        private void radioButtonFree_CheckedChanged(object sender, EventArgs e) {
            ValidateForm();
        }

        private void textBoxCustomerName_Leave(object sender, EventArgs e) {
            textBoxCustomerName.Text = textBoxCustomerName.Text.Trim();
        }
        
        /// <summary>
        /// Copies the current agreement RTF into the shared viewer and titles it in the selected
        /// language; the viewer is shown modeless, so the wizard stays usable while it is open.
        /// </summary>
        private void buttonOpenAgreement_Click(object sender, EventArgs e) {

            #region multi-language
            if (selectedLanguage == "en") {
                ShowAgreementForm.Text = "Licence agreement";
            } else if (selectedLanguage == "no") {
                ShowAgreementForm.Text = "Lisensavtale";
            } else if (selectedLanguage == "de") {
                ShowAgreementForm.Text = "Licensaftale";
            } else if (selectedLanguage == "fi") {
                ShowAgreementForm.Text = "Lisenssisopimus";
            } else {
                ShowAgreementForm.Text = "Licensavtal";
            }
            #endregion

            ShowAgreementForm.richTextBoxAgreement.Rtf = richTextBoxAgreement.Rtf;
            ShowAgreementForm.Visible = true;
        }

        private void groupBoxRegisterAuto_VisibleChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Reuses the same viewer for the manual instructions, replacing whatever it showed before.
        /// </summary>
        private void richTextBoxManualRegisterInfo_Click(object sender, EventArgs e) {

            #region multi-language
            if (selectedLanguage == "en") {
                ShowAgreementForm.Text = "Instructions";
            } else if (selectedLanguage == "no") {
                ShowAgreementForm.Text = "Instruksjoner";
            } else if (selectedLanguage == "de") {
                ShowAgreementForm.Text = "Instruktioner";
            } else if (selectedLanguage == "fi") {
                ShowAgreementForm.Text = "Ohjeet";
            } else {
                ShowAgreementForm.Text = "Instruktioner";
            }
            #endregion

            ShowAgreementForm.richTextBoxAgreement.Rtf = richTextBoxManualRegisterInfo.Rtf;
            ShowAgreementForm.Visible = true;


        }

        /// <summary>
        /// Saves the wizard inputs for the next run: a fixed header string, then the encoded
        /// customer name, e-mail and password (with the EnCryptString defaults), then the encoded
        /// acceptance flag. It makes two attempts 300 ms apart and returns false when both fail.
        /// LoadForm reads the fields in the same order.
        /// </summary>
        private bool SaveForm() {
            int x = 0;
            FileStream fileStream = null;
            while (x < 2) {
                try {
                    fileStream = new FileStream(currentDirectory + @"Form\CalraTra.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write("CalraTra.exe");
                    binaryWriter.Write(EnCryptString(textBoxCustomerName.Text));
                    binaryWriter.Write(EnCryptString(textBoxCustomerID.Text));
                    binaryWriter.Write(EnCryptString(textBoxPassword.Text));
                    binaryWriter.Write(EnCryptBool(checkBoxAccept.Checked));
                    fileStream.Close();
                    return true;
                } catch (Exception) {
                    try {
                        fileStream.Close();
                    } catch (Exception) {}
                    System.Threading.Thread.Sleep(300);
                }
                x = x + 1;
            }

            try {
                fileStream.Close();
            } catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Restores what SaveForm wrote, skipping the header and decoding the fields in the same
        /// order. A missing file returns false at once; any other error closes the stream and
        /// retries once after 300 ms. An empty decoded name leaves the current name in place, and
        /// the password is only restored together with a non-empty e-mail.
        /// </summary>
        private bool LoadForm() {
            int x = 0;
            while (x < 2) {
                string decryptedString;
                FileStream fileStream = null;
                try {
                    fileStream = new FileStream(currentDirectory + @"Form\CalraTra.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);

                    binaryReader.ReadString();

                    decryptedString = "";
                    decryptedString = DeCryptString(binaryReader.ReadString());
                    if (decryptedString != "") {
                        textBoxCustomerName.Text = decryptedString;
                    }

                    decryptedString = DeCryptString(binaryReader.ReadString());
                    textBoxCustomerID.Text = decryptedString;

                    decryptedString = DeCryptString(binaryReader.ReadString());
                    if (decryptedString != "" && textBoxCustomerID.Text != "") {
                        textBoxPassword.Text = decryptedString;
                    }

                    // DeCryptBool throws on a value that is too short; that lands in the catch
                    // below and leads to a retry.
                    checkBoxAccept.Checked = DeCryptBool(binaryReader.ReadString());

                    fileStream.Close();
                    return true;
                } catch (Exception loadException) {
                    try {
                        fileStream.Close();
                    } catch (Exception) { }

                    // A missing file cannot appear on a second attempt, so it ends the loop at
                    // once instead of waiting.
                    if (loadException is FileNotFoundException) {
                        return false;
                    } else {
                        System.Threading.Thread.Sleep(300);
                    }
                }
                x = x + 1;
            }

            return false;
        }
        #endregion

        private void Form1_Activated(object sender, EventArgs e) {

        }

        /// <summary>
        /// Runs the command-line shortcuts once, after the form is on screen. renew, with a saved
        /// name, e-mail, password and accepted agreement, skips straight to the connect step and
        /// starts the request. free fills fixed free-account details and does the same, and
        /// ValidateForm then locks the finish step for that mode.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e) {
            if (firstLoad == true) {

                firstLoad = false;

                string[] args;
                args = commandLine;
                if (args.Length > 1) {
                    if (args[1].ToLower().Trim() == "renew" && textBoxCustomerName.Text.Trim() != "" && textBoxCustomerID.Text.Trim() != "" && textBoxPassword.Text.Trim() != "" && checkBoxAccept.Checked == true) {
                        radioButtonLicense.Checked = true;
                        radioButtonAuto.Checked = true;

                        groupBoxAgreement.Visible = false;
                        groupBoxRegisterConnect.Visible = true;
                        ValidateForm();
                        StartProgressBar();
                    }
                    if (commandLine[1].ToLower().Trim() == "free") {
                        textBoxCustomerName.Text = Environment.UserName;
                        textBoxCustomerID.Text = "free@license.example";
                        textBoxPassword.Text = "<free-account-password>";
                        checkBoxAccept.Checked = true;
                        radioButtonLicense.Checked = true;
                        radioButtonAuto.Checked = true;

                        groupBoxAgreement.Visible = false;
                        groupBoxRegisterConnect.Visible = true;
                        ValidateForm();
                        StartProgressBar();
                    }
                }

            }
        }

        /// <summary>
        /// Maps the installed Internet Explorer major version to its emulation value (8888, 9999,
        /// 10001 or 11001 for 8, 9, 10 and 11 or later) and writes it only when the HKLM value
        /// differs. Versions below 8, including 0 when none could be read, return false without
        /// writing. Since the comparison uses the HKLM value, a failed machine-wide write is simply
        /// attempted again on the next start.
        /// </summary>
        private bool SetAppropriateIEVersion() {

            string emulationVersionStr = null;
            int ieVer = GetIEVersion();

            if (ieVer == 8) {
                emulationVersionStr = "8888";
            } else if (ieVer == 9) {
                emulationVersionStr = "9999";
            } else if (ieVer == 10) {
                emulationVersionStr = "10001";
            } else if (ieVer >= 11) {
                emulationVersionStr = "11001";
            } else {
                return false;
            }

            string currentVal = GetIEEmulationVersion();
            
            if (emulationVersionStr != currentVal) {
                SetIEEmulationVersion(emulationVersionStr);
            }

            return true;
        }











        #region Multi-language

        /// <summary>
        /// Sets every caption for the given code. The parameter hides the field of the same name,
        /// so the value passed in is used. buttonOK gets a placeholder here because Form1_Load and
        /// ValidateForm set its real caption for each step.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage) {

            if (selectedLanguage == "en") {
                labelKey.Text = "Key";
                labelSerial.Text = "Serial number";
                buttonOK.Text = "...";
                buttonCancel.Text = "Cancel";
                radioButtonTrial.Text = "PRO - Test 30 days";
                radioButtonLicense.Text = "PRO - Paid licence";
                groupBoxRegisterManual.Text = "Manual registration";
                groupBoxManualRegisterInfo.Text = "Instruction";
                buttonCopy.Text = "Copy";
                groupBoxChoice.Text = "Registration options";
                labelCustomerName.Text = "Register till:";
                radioButtonFree.Text = "Light - Free";
                groupBoxFinish.Text = "Finish registration";
                labelFinishText.Text = "Press 'Finish' to complete the registration";
                buttonBack.Text = "<< Back";
                groupBoxAgreement.Text = "Licence agreement";
                buttonOpenAgreement.Text = "Open";
                buttonCopyAgreement.Text = "Copy";
                checkBoxAccept.Text = "Accept the agreement";
                groupBoxRegister.Text = "Registration";
                radioButtonManual.Text = "Manual registration";
                radioButtonAuto.Text = "Automatic registration (requires internet access)";
                groupBoxRegisterAuto.Text = "Automatic registration";
                labelPassword.Text = "Password";
                labelCustomerID.Text = "E-mail";
                groupBoxRegisterConnect.Text = "Connecting to the server";
                this.Text = "TeldeLio Registration";




            } else if (selectedLanguage == "no") {
                labelKey.Text = "Nøkkel";
                labelSerial.Text = "Serienummer";
                buttonOK.Text = "...";
                buttonCancel.Text = "Avbryt";
                radioButtonTrial.Text = "PRO - Prøv 30 dager";
                radioButtonLicense.Text = "PRO - Betalt lisens";
                groupBoxRegisterManual.Text = "Manuell registrering";
                groupBoxManualRegisterInfo.Text = "Instruksjon";
                buttonCopy.Text = "Kopiere";
                groupBoxChoice.Text = "Registreringsalternativer";
                labelCustomerName.Text = "Registrer til:";
                radioButtonFree.Text = "Enkel - Gratis";
                groupBoxFinish.Text = "Fullfør registreringen";
                labelFinishText.Text = "Trykk 'Fullfør' for å fullføre registreringen";
                buttonBack.Text = "<< Tilbake";
                groupBoxAgreement.Text = "Lisensavtale";
                buttonOpenAgreement.Text = "Åpne";
                buttonCopyAgreement.Text = "Kopiere";
                checkBoxAccept.Text = "Godta avtalen";
                groupBoxRegister.Text = "Registrering";
                radioButtonManual.Text = "Manuell registrering";
                radioButtonAuto.Text = "Automatisk registrering (krever internettilgang)";
                groupBoxRegisterAuto.Text = "Automatisk registrering";
                labelPassword.Text = "Passord";
                labelCustomerID.Text = "E-post";
                groupBoxRegisterConnect.Text = "Kobler til serveren";
                this.Text = "TeldeLio Registrering";

            } else if (selectedLanguage == "de") {
                labelKey.Text = "Nøgle";
                labelSerial.Text = "Serienummer";
                buttonOK.Text = "...";
                buttonCancel.Text = "Afbryd";
                radioButtonTrial.Text = "PRO - Prøv 30 dage";
                radioButtonLicense.Text = "PRO - Betalt licens";
                groupBoxRegisterManual.Text = "Manuel registrering";
                groupBoxManualRegisterInfo.Text = "Instruktion";
                buttonCopy.Text = "Kopiere";
                groupBoxChoice.Text = "Registreringsmuligheder";
                labelCustomerName.Text = "Registrer til:";
                radioButtonFree.Text = "Enkel - Gratis";
                groupBoxFinish.Text = "Komplet registreringen";
                labelFinishText.Text = "Tryk på 'Afslut' for at afslutte registreringen";
                buttonBack.Text = "<< Tilbage";
                groupBoxAgreement.Text = "Licensaftale";
                buttonOpenAgreement.Text = "Åbne";
                buttonCopyAgreement.Text = "Kopiere";
                checkBoxAccept.Text = "Accepter aftalen";
                groupBoxRegister.Text = "Registrering";
                radioButtonManual.Text = "Manuel registrering";
                radioButtonAuto.Text = "Automatisk registrering (kræver internetadgang)";
                groupBoxRegisterAuto.Text = "Automatisk registrering";
                labelPassword.Text = "Adgangskode";
                labelCustomerID.Text = "E-mail";
                groupBoxRegisterConnect.Text = "Forbinder til serveren";
                this.Text = "TeldeLio Registrering";

            } else if (selectedLanguage == "fi") {
                labelKey.Text = "Uusickel";
                labelSerial.Text = "Serienummer";
                buttonOK.Text = "...";
                buttonCancel.Text = "Peruuttaa";
                radioButtonTrial.Text = "PRO - Testa 30 päivää";
                radioButtonLicense.Text = "PRO - Betald licens";
                groupBoxRegisterManual.Text = "Manuell registrering";
                groupBoxManualRegisterInfo.Text = "Instruktion";
                buttonCopy.Text = "Kopiera";
                groupBoxChoice.Text = "Registreringsval";
                labelCustomerName.Text = "Registrera että:";
                radioButtonFree.Text = "Enkel - Gratis";
                groupBoxFinish.Text = "Slutför registrering";
                labelFinishText.Text = "Tryck på 'Slutför' för att slutföra registreringen";
                buttonBack.Text = "<< Backa";
                groupBoxAgreement.Text = "Licensavtal";
                buttonOpenAgreement.Text = "Öppna...";
                buttonCopyAgreement.Text = "Kopiera";
                checkBoxAccept.Text = "Acceptera avtalet";
                groupBoxRegister.Text = "Registrering";
                radioButtonManual.Text = "Manuell registrering";
                radioButtonAuto.Text = "Automatisk registrering (kräver ettägång että internet)";
                groupBoxRegisterAuto.Text = "Automatisk registrering";
                labelPassword.Text = "Lösenord";
                labelCustomerID.Text = "E-post";
                groupBoxRegisterConnect.Text = "Ansluter että servern";
                this.Text = "TeldeLio Registrering";

            } else {
                labelKey.Text = "Nyckel";
                labelSerial.Text = "Serienummer";
                buttonOK.Text = "...";
                buttonCancel.Text = "Avbryt";
                radioButtonTrial.Text = "PRO - Testa 30 dagar";
                radioButtonLicense.Text = "PRO - Betald licens";
                groupBoxRegisterManual.Text = "Manuell registrering";
                groupBoxManualRegisterInfo.Text = "Instruktion";
                buttonCopy.Text = "Kopiera";
                groupBoxChoice.Text = "Registreringsval";
                labelCustomerName.Text = "Registrera till:";
                radioButtonFree.Text = "Enkel - Gratis";
                groupBoxFinish.Text = "Slutför registrering";
                labelFinishText.Text = "Tryck på 'Sluför' för att slutföra registreringen";
                buttonBack.Text = "<< Backa";
                groupBoxAgreement.Text = "Licensavtal";
                buttonOpenAgreement.Text = "Öppna...";
                buttonCopyAgreement.Text = "Kopiera";
                checkBoxAccept.Text = "Acceptera avtalet";
                groupBoxRegister.Text = "Registrering";
                radioButtonManual.Text = "Manuell registrering";
                radioButtonAuto.Text = "Automatisk registrering (kräver tillgång till internet)";
                groupBoxRegisterAuto.Text = "Automatisk registrering";
                labelPassword.Text = "Lösenord";
                labelCustomerID.Text = "E-post";
                groupBoxRegisterConnect.Text = "Ansluter till servern";
                this.Text = "TeldeLio Registrering";
            }

        }

        /// <summary>
        /// Reads the language entry from language.txt and normalizes it to se, en, no, de or fi.
        /// Exact codes pass through; other text is matched by substring in a fixed order, so
        /// "English" gives en, "suomi" gives fi, "Norwegian" gives no and "dansk" gives de.
        /// Anything else, including a missing file or entry, gives se.
        /// </summary>
        private string GetSelectedLanguage() {
            string retLanguage;
            string[] fileToArray;

            fileToArray = GetStringArrayFromFile(currentDirectory + "language.txt");

            retLanguage = GetValueFromArray(fileToArray, "language");

            retLanguage = retLanguage.Trim().ToLower();

            if (retLanguage != "se" && retLanguage != "de" && retLanguage != "fi" && retLanguage != "en" && retLanguage != "no") {
                if (retLanguage.Contains("eng")) {
                    return "en";
                } else if (retLanguage.Contains("fi") || retLanguage.Contains("suo")) {
                    return "fi";
                } else if (retLanguage.Contains("no")) {
                    return "no";
                } else if (retLanguage.Contains("da") || retLanguage.Contains("dk") || retLanguage.Contains("de")) {
                    return "de";
                } else {
                    return "se";
                }
            } else {
                return retLanguage;
            }

        }

        /// <summary>
        /// Picks the message box title by content: text containing '?' is treated as a question and
        /// gets the inquiry title, and anything else gets the plain message title, each in the
        /// selected language.
        /// </summary>
        private string GetMessageTitle(string text) {
            if (text.Contains("?")) {
                //Förfrågan, Inquiry, Spørsmål, Forespørgsel
                if (selectedLanguage == "en") {
                    return "Inquiry";
                } else if (selectedLanguage == "no") {
                    return "Forespørsel";
                } else if (selectedLanguage == "de") {
                    return "Forespørgsel";
                } else if (selectedLanguage == "fi") {
                    return "Tiedustelu";
                } else {
                    return "Förfrågan";
                }
            } else {
                //Meddelande, Notice, Melding, Besked
                if (selectedLanguage == "en") {
                    return "Message";
                } else if (selectedLanguage == "no") {
                    return "Melding";
                } else if (selectedLanguage == "de") {
                    return "Beskjed";
                } else if (selectedLanguage == "fi") {
                    return "Viesti";
                } else {
                    return "Meddelande";
                }
            }
        }


        /// <summary>
        /// Returns the trimmed text after '=' on the first line whose left-hand side, lowercased
        /// and trimmed, equals parameter; " Language = EN " gives "EN", keeping the value's case.
        /// Lines that merely contain the word, such as "mylanguage=x", are passed over. The first
        /// matching '=' wins, so "language=a=b" yields "a=b". No match gives an empty string.
        /// </summary>
        private string GetValueFromArray(string[] stringArray, string parameter) {
            parameter = parameter.ToLower();
            int x = 0;

            if (x < stringArray.Length) {
                short z;
                do {
                    if (stringArray[x].ToLower().Contains(parameter)) {
                        z = 0;
                        if (z < stringArray[x].Length) {
                            do {
                                if (stringArray[x].Substring(z, 1) == "=" && stringArray[x].ToLower().Substring(0, z).Trim() == parameter.Trim()) {
                                    return stringArray[x].Substring(z + 1, stringArray[x].Length - z - 1).Trim();
                                }
                                z = (short)(z + 1);
                            }
                            while (z < stringArray[x].Length);
                        }
                    }
                    x = x + 1;
                }
                while (x < stringArray.Length);
            }

            return "";
        }

        /// <summary>
        /// Reads all lines of a text file as Windows-1252 and returns them as an array. The file is
        /// opened once, before the loop. If opening fails, the stream stays null, the StreamReader
        /// constructor throws on both attempts, and an empty array comes back after two 200 ms
        /// pauses. A read error partway through likewise ends in an empty array rather than the
        /// lines read so far.
        /// </summary>
        private string[] GetStringArrayFromFile(string fileName) {
            FileStream fileStream = null;
            string[] retStrArr;
            string OutString;

            int x;
            List<string> tempListString = new List<string>();

            System.Text.Encoding enc = System.Text.Encoding.GetEncoding(1252); //Windows-encoding för svenska

            try {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

            } catch (Exception) {
            }

            for (x = 0; x < 2; x++) {
                try {
                    StreamReader streamReader = new StreamReader(fileStream, enc);

                    OutString = "";

                    while (true) {
                        OutString = streamReader.ReadLine();
                        if (!(OutString != null)) {
                            break;
                        }
                        tempListString.Add(OutString);
                    }
                    fileStream.Close();
                    retStrArr = tempListString.ToArray();
                    return retStrArr;

                } catch (EndOfStreamException) {
                    retStrArr = tempListString.ToArray();
                    return retStrArr;
                } catch (FileNotFoundException) {
                    return new string[0];
                } catch (Exception) {
                    try {
                        fileStream.Close();
                    } catch (Exception) {
                    }
                    Thread.Sleep(200);
                } finally {
                    if (fileStream != null) {
                        fileStream.Close();
                    }
                }
            }
            return new string[0];
        }

        #endregion

    }
}
