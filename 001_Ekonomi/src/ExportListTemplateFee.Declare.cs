/*
 * Loads the form's shared state from files and supplies small text helpers. LoadCurrentConnection,
 * LoadCurrentServer and LoadCurrentUser read BinaryReader strings from CI.tmp, SI.bin and UI.tmp.
 * LoadSettings reads EEset.bin, whose layout depends on a version number stored first in the file.
 * Each of these loaders retries after a pause, returns false at once when its file does not exist,
 * and wraps its work in ProcessStart and ProcessStop. GetDatabaseFromServer and LoadUserSettings
 * search the users file named by GetUsersFileName, which is built from serverDirectory, so that
 * directory must be known before either is called; LoadUserSettings fills loggedInUser and then
 * EnsureFullRightsForAdmin widens an administrator's rights. Every stored value passes through
 * EnCryptString or DeCryptString, and the two must stay each other's reverse for files to read
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Fields, helpers and nested types that the other pieces of ExportListTemplateFee use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class ExportListTemplateFee : Form
    {

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are replaced by the culture's own decimal sign before parsing, so
            // "12,5" and "12.5" both read as 12.5 in any culture. Null or blank text fails the
            // parse and counts as 0.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero rounds halves outward: with roundOff, "12.5" becomes 13 and "-12.5"
            // becomes -13, and without it two decimals are kept. ToString("0.00") then writes 13
            // as "13.00" with the current culture's decimal sign, which gives "13,00" under a
            // Swedish culture.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency follows the amount after one space, so "13,00" and "kr" give "13,00
                // kr".
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets a question with trailing blanks, such as "Continue? ", still count as a
            // question. A null message gets the plain message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Only the two-letter language of the UI culture counts, so "en-GB" and "en-US" both
            // give "en".
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // All three Norwegian language codes share one set of texts.
                case "nb": case "nn": case "no": return "no";
                // Danish maps to the code "de", and the texts chosen under that code are Danish,
                // as NoConnectionToServerMessage shows.
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // A null text yields "". Only ASCII '0' to '9' are kept, so "12-34 5" gives "12345",
            // and digits from other scripts are dropped along with everything else.
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The connection name is encrypted before the search, so the users file is matched on
            // its stored form. The returned values come in the order Name, FileName, DataSource,
            // IntegratedSecurity, UserInstance, ConnectTimeOut.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // databaseConnection2 is replaced only after a match; when false is returned it keeps
            // its earlier value.
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // A time-out that is not a number or lies outside the Int16 range throws out of this
            // method. databaseConnection2 has already been replaced by then, so it is left holding
            // a partly filled object.
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// Reads the name of the current connection from CI.tmp in the temp directory into
        /// currentConnectionName. It makes up to five attempts 500 ms apart. A missing file returns
        /// false at once without a log entry; when all five attempts fail, one error entry is saved
        /// and false is returned.
        /// </summary>
        private bool LoadCurrentConnection()
        {
            //Periodically check CPU load
            ProcessStart();

            FileStream          fstream = null;
            for(int m=0;m<5;m++)
            {
                try
                {
                    try
                    {
                        fstream     = new FileStream(tempDirectory+"CI.tmp", FileMode.Open, FileAccess.Read);
                        BinaryReader    binReader       = new BinaryReader(fstream);
                        currentConnectionName           = DeCryptString(binReader.ReadString());
                        // The file holds a single length-prefixed BinaryReader string, the
                        // encrypted connection name, which is decrypted before it is stored.
                        fstream.Close();

                        return true;
                    }
                    catch(Exception fatal)
                    {
                        try
                        {
                            // If the FileStream constructor threw on the first attempt, fstream is
                            // still null and Close throws a NullReferenceException, which the
                            // empty catch absorbs. On later attempts fstream may hold the previous
                            // attempt's stream, which is already closed.
                            fstream.Close();
                        }
                        catch (Exception)
                        {
                        }

                        // Only FileNotFoundException ends the loop early. Any other failure, such
                        // as an IOException while the file is in use or a bad string, waits 500 ms
                        // and tries again, so the waits add up to at most about 2.5 seconds.
                        if(fatal is  FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop(); //Stop to check CPU load
                }
            }

            // This point is reached only after five failed attempts, none of which was a missing
            // file.
            DateTime errorTime                      = DateTime.Now;
            SaveErrorLogEntry(errorTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the server settings from SI.bin in serverDirectory into the form's fields; with
        /// license type 11 no file is read at all. It uses the same five-attempt scheme as
        /// LoadCurrentConnection, except that every failed attempt, a missing file included, is
        /// written to the error log first.
        /// </summary>
        bool LoadCurrentServer()
        {
            if (licenseType == 11)
            {
                // License type 11 sets a local server, a time-out of 20, a fixed server key and no
                // TCP client, then returns true. currentServer and the TCP address, port, time-out
                // and attempts keep whatever they held before.
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                boolTcpClient = false;
                return true;
            }

            ProcessStart();
            BinaryReader binaryReader;
            FileStream fs = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    try
                    {
                        fs = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                        binaryReader = new BinaryReader(fs);
                        // Nine strings are read in a fixed order: local flag, server, time-out,
                        // key, TCP flag, TCP address, TCP port, TCP time-out and TCP attempts.
                        // Reading them in any other order would shift every later value. A
                        // time-out outside Int16 or a port outside Int32 throws and counts as a
                        // failed attempt.
                        boolLocalServer = DeCryptBool(binaryReader.ReadString());
                        if (licenseType == 11)
                        {
                            boolLocalServer = true;
                        }
                        currentServer = DeCryptString(binaryReader.ReadString());
                        serverTimeOut = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                        boolTcpClient = DeCryptBool(binaryReader.ReadString());
                        currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                        currentTcpPort = Convert.ToInt32(DeCryptString(binaryReader.ReadString()));
                        serverTimeOutTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        serverAttemptsTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        fs.Close();
                        // The increment is computed from serverTimeOutTcp and serverAttemptsTcp,
                        // so it must run after both have been read. After a failed read it is not
                        // recomputed.
                        CalculateServerTimeOutTcpIncrement();
                        return true;
                    }
                    catch (Exception e)
                    {
                        DateTime errorDateTime = DateTime.Now;
                        // Each failed attempt is logged, so five failures leave five entries plus
                        // the closing entry saved after the loop.
                        SaveErrorLogEntry(errorDateTime, e.Message, "");

                        try
                        {
                            // This is the same null or already-closed stream case as in
                            // LoadCurrentConnection, and the exception is absorbed.
                            fs.Close();
                        }
                        catch (Exception en)
                        {
                        }
                        if (e is FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop();
                }
            }
            DateTime errorDateTime2 = DateTime.Now;
            SaveErrorLogEntry(errorDateTime2, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the current user's name and password from UI.tmp in the temp directory into
        /// currentUserName and currentUserPassword. It makes five attempts 500 ms apart, returns
        /// false at once for a missing file, and saves a log entry when every attempt fails.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // The using block disposes the stream on every path. The Close in the catch is
                    // therefore a second close, or a NullReferenceException when the constructor
                    // threw, and the bare catch absorbs it.
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentUserName = DeCryptString(br.ReadString());
                        // If the name is read but the password fails, currentUserName already
                        // holds the new name while the attempt is retried.
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    // ProcessStop runs after each attempt, before the counter is incremented,
                    // although ProcessStart ran only once above the loop.
                    ProcessStop();
                }
                // The counter ends the loop after j, which is five attempts.
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Läser in statiska inställningar från fil
        /// </summary>
        /// <returns>Returnerar true om inställningar lästs in, annars false</returns>
        private Boolean LoadSettings()
        {
            //Hämtar lokala ip:n och sparar i variabel
            localIpAddress = GetInformationIpAddress();

            //Sparar gamla rubriken
            String old = this.Text;

            //Meddelar det finns en process
            ProcessStart();

            //Prövar flera gånger
            FileStream binFile = null;
            // Makes up to maxLoadAttempts attempts, pausing timeBetweenSaveLoad milliseconds after
            // each failure other than a missing file. After the last failed attempt it puts back
            // the caption saved on entry and returns false, without an error log entry.
            for (int attempt = 0; attempt < maxLoadAttempts; attempt++)
            {
                try
                {
                    //Öppnar binär fil
                    binFile = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                    //Öppnar tillhörande läsare med ström
                    System.IO.BinaryReader sr = new System.IO.BinaryReader(binFile);

                    //Läser värden
                    String ver = sr.ReadString();
                    // vr stays 0 unless the version string has one of the two lengths checked
                    // below. A 0 reads every block guarded by "vr <= 14" or "vr <= 13" and none
                    // guarded by "vr >= N".
                    short vr = 0;
                    // The version number is taken from the characters after the eighth. A
                    // nine-character string gives the one digit at index 8; a ten-character string
                    // gives the two digits at indexes 8 and 9, so a ten-character string ending in
                    // "15" gives 15. A non-digit there throws and counts as a failed attempt.
                    if (ver.Length == 9)
                        vr = Convert.ToInt16(ver.Substring(8, 1));
                    else if (ver.Length == 10)
                        vr = Convert.ToInt16(ver.Substring(8, 2));

                    // vr decides which blocks the file holds. Blocks under "vr <= 14" or "vr <=
                    // 13" exist only in older files, and blocks under "vr >= N" only in newer
                    // ones. Reading is strictly sequential, so each test must match how the file
                    // was written, or every later value comes from the wrong place.
                    if (vr <= 14)
                    {
                        //Typer av prissättningar

                        try
                        {
                            //Möjliggör uppdatering
                            priceGroup = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierungsprocess
                        priceGroup = new PriceGroup[5];

                        //Läser värden
                        for (int i = 0; i < priceGroup.Length; i++)
                        {
                            // There are always five price groups, each holding only a name; their
                            // count is not stored in the file.
                            priceGroup[i] = new PriceGroup();
                            priceGroup[i].Name = sr.ReadString();
                        }
                    }

                    // The page size count is read here, before the pixel distance, but used only
                    // after it, because that is the order in the file. The distance then has
                    // commas turned into points and is parsed with the invariant culture, so "0,5"
                    // and "0.5" both give 0.5.
                    short siDS = Convert.ToInt16(sr.ReadString());

                    //Avstånd i cm per pixel
                    floatPixelPerCm = Convert.ToSingle(sr.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);

                    // Setting the old array to null cannot throw, so the empty catch never runs;
                    // the array is replaced on the next line anyway.
                    try
                    {
                        //Möjliggör uppdatering av sidstorlekar
                        documentSize = null;
                    }
                    catch (Exception)
                    { }
                    // A negative count throws when the array is created. The retry then rereads
                    // the same file and fails the same way until the attempts run out.
                    documentSize = new DocumentSize[siDS];

                    //Typer av sidstorlekar
                    for (int i = 0; i < documentSize.Length; i++)
                        documentSize[i] = new DocumentSize();
                    //Läser sidstorlekar
                    for (int i = 0; i < siDS; i++)
                    {
                        //Bredd som flyttal
                        double dtW = Convert.ToSingle(sr.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        // The width is parsed as single precision and stored in a double, so it
                        // carries float precision, as does the height below.
                        documentSize[i].X = dtW;

                        //Höjd som flyttal
                        double dtH = Convert.ToSingle(sr.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        documentSize[i].Y = dtH;

                        //Namn på sidstorlek
                        documentSize[i].Name = sr.ReadString();

                        //Kontrollerar sidstorleken för dokumentbredden
                        if (documentSize[i].X > 99)
                            documentSize[i].X = 99;
                        // Width and height are each clamped into the range 1 to 99, so 120 becomes
                        // 99 and 0.4 becomes 1.
                        if (documentSize[i].X < 1)
                            documentSize[i].X = 1;

                        //Kontrollerar sidstorleken för dokumentshöjden
                        if (documentSize[i].Y > 99)
                            documentSize[i].Y = 99;
                        if (documentSize[i].Y < 1)
                            documentSize[i].Y = 1;
                    }


                    // From here on, the file holds the terms as a count followed by name and day
                    // pairs, and then the units as a count followed by name and abbreviation
                    // pairs.
                    if (vr <= 14)
                    {
                        //Nödvändiga villkor

                        short term_Number = Convert.ToInt16(sr.ReadString());

                        // The old terms array is dropped and rebuilt at the read count, so a file
                        // with fewer terms shrinks the list rather than leaving old entries
                        // behind.
                        try
                        {
                            //Möjliggör uppdatering
                            term = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierungsprocess
                        term = new Terms[term_Number];

                        //Typer av villkor
                        for (int i = 0; i < term.Length; i++)
                            term[i] = new Terms();

                        //Läser värden
                        for (int i = 0; i < term_Number; i++)
                        {
                            term[i].Name = sr.ReadString();
                            // Days must fit in an Int16; otherwise the whole attempt fails and
                            // restarts from the beginning of the file.
                            term[i].Days = Convert.ToInt16(sr.ReadString());
                        }

                        //Mängdenheter

                        if (vr <= 14)
                        {
                            // The unit count comes right after the last term pair.
                            short siU = Convert.ToInt16(sr.ReadString());

                            try
                            {
                                //Möjliggör uppdatering
                                unit = null;
                            }
                            catch (Exception)
                            { }

                            //Nyinitierungsprocess
                            unit = new Units[siU];

                            //Typer av mängdenheter
                            for (int i = 0; i < unit.Length; i++)
                            {
                                unit[i] = new Units();
                            }

                            //Läser värden
                            for (int i = 0; i < siU; i++)
                            {
                                unit[i].Name = sr.ReadString();
                                // Each unit takes two strings, the name and then the abbreviation.
                                unit[i].Abbreviation = sr.ReadString();
                            }
                        }
                    }

                    // Currencies exist only in files up to version 13. Within them, RoundUp and
                    // RoundDown exist from version 10 and Default from version 11, so a version 12
                    // file holds all three and a version 9 file holds none of them.
                    if (vr <= 13)
                    {
                        //Valutor

                        short switch_number = Convert.ToInt16(sr.ReadString());

                        try
                        {
                            //Möjliggör uppdatering
                            currency = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierungsprocess
                        currency = new Currencies[switch_number];

                        //Typer av valutor
                        for (int i = 0; i < currency.Length; i++)
                            currency[i] = new Currencies();

                        //Läser värden
                        for (int i = 0; i < switch_number; i++)
                        {
                            currency[i].International = sr.ReadString();
                            currency[i].Name = sr.ReadString();
                            currency[i].Abbreviation = sr.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(sr.ReadString());
                            currency[i].Decimals = Convert.ToInt16(sr.ReadString());
                            // Unlike the page sizes, these doubles are parsed with the current
                            // culture, so the text in the file must use that culture's decimal
                            // sign to read correctly.
                            currency[i].Round = Convert.ToDouble(sr.ReadString());
                            currency[i].Divider = Convert.ToBoolean(sr.ReadString());
                            currency[i].StringDivider = sr.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(sr.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(sr.ReadString());
                            currency[i].Ignore = Convert.ToDouble(sr.ReadString());
                            currency[i].Redebit = Convert.ToDouble(sr.ReadString());
                            // The two rounding flags come right after Redebit for each currency,
                            // so they sit inside that currency's run of strings rather than after
                            // all currencies.
                            if (vr >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(sr.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(sr.ReadString());
                            }
                            if (vr >= 11)
                                currency[i].Default = Convert.ToBoolean(sr.ReadString());
                        }
                    }

                    // Next come the VAT rates as a count followed by name and percentage pairs,
                    // and then the countries as a count followed by name and currency pairs.
                    if (vr <= 14)
                    {
                        //Momsar

                        short sw_V = Convert.ToInt16(sr.ReadString());
                        try
                        {
                            //Möjliggör uppdatering
                            vat = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitieringsprocess
                        vat = new Vats[sw_V];

                        //Initierar momsar
                        for (int i = 0; i < vat.Length; i++)
                            vat[i] = new Vats();

                        //Läser värden
                        for (int i = 0; i < sw_V; i++)
                        {
                            vat[i].Name = sr.ReadString();
                            // The percentage is a single parsed with the current culture, like the
                            // currency amounts.
                            vat[i].Percentage = Convert.ToSingle(sr.ReadString());
                        }

                        //Länder

                        if (vr <= 14)
                        {
                            short switch_countries = Convert.ToInt16(sr.ReadString());

                            try
                            {
                                //Möjliggör uppdatering
                                country = null;
                            }
                            catch (Exception)
                            { }

                            //Nyinitierungsprocess
                            country = new Countries[switch_countries];

                            //Initierar länderna
                            for (int i = 0; i < country.Length; i++)
                                country[i] = new Countries();

                            //Läser värden
                            for (int i = 0; i < switch_countries; i++)
                            {
                                country[i].Name = sr.ReadString();
                                // Country.Currency is stored as plain text, not as an index into
                                // the currency array.
                                country[i].Currency = sr.ReadString();
                            }
                        }
                    }

                    // The titles are a count followed by one name each.
                    if (vr <= 14)
                    {
                        //Titlar

                        short switch_titles = Convert.ToInt16(sr.ReadString());

                        try
                        {
                            //Möjliggör uppdatering
                            title = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierar
                        title = new Titles[switch_titles];

                        //Initierar titlarna
                        for (int i = 0; i < title.Length; i++)
                            title[i] = new Titles();

                        //Läser värden
                        for (int i = 0; i < switch_titles; i++)
                            title[i].Name = sr.ReadString();
                    }

                    //Statiska meddelanden
                    boolMessageValidate = Convert.ToBoolean(sr.ReadString());
                    // These message flags, like the search limit below them, are read from files
                    // of every version.
                    boolMessageDelete = Convert.ToBoolean(sr.ReadString());
                    boolMessageHelp = Convert.ToBoolean(sr.ReadString());

                    //Maximal träffmängd vid sökning
                    searchMaxResults = Convert.ToInt16(sr.ReadString());

                    // This block holds the OCR settings, number series, reminder settings and
                    // standard discounts, and exists only up to version 14. For later files these
                    // fields keep whatever they held before the call.
                    if (vr <= 14)
                    {
                        //OCR-inställningar

                        minimumOrderNumber = Convert.ToInt32(sr.ReadString());
                        separateOrderNumber = Convert.ToBoolean(sr.ReadString());
                        increamentOrderNumber = Convert.ToInt32(sr.ReadString());
                        minimumTicketNumber = Convert.ToInt32(sr.ReadString());
                        increamentTicketNumber = Convert.ToInt32(sr.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(sr.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(sr.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(sr.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(sr.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(sr.ReadString());
                        minimumBillNumber = Convert.ToInt32(sr.ReadString());
                        increamentBillNumber = Convert.ToInt32(sr.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(sr.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(sr.ReadString());
                        minimumFeeNumber = Convert.ToInt32(sr.ReadString());
                        increamentFeeNumber = Convert.ToInt32(sr.ReadString());
                        ocrUse = Convert.ToBoolean(sr.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(sr.ReadString());
                        ocrBillNumber = Convert.ToBoolean(sr.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(sr.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(sr.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(sr.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(sr.ReadString());
                        maximumOcrNumber = Convert.ToInt16(sr.ReadString());
                        minimumOcrNumber = Convert.ToInt16(sr.ReadString());
                        // The fill string is read as it stands, without conversion, unlike the
                        // number fields around it.
                        fillOcrNumber = sr.ReadString();

                        //Påminnelseinställningar
                        maxBillRemind = Convert.ToInt16(sr.ReadString());
                        feeBillRemind = Convert.ToInt16(sr.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(sr.ReadString());
                        boolRebillRees = Convert.ToBoolean(sr.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(sr.ReadString());
                        // The fee description text follows its flag, whether or not the flag is
                        // set.
                        strUpdateFeeDescription = sr.ReadString();
                        //standardrabatter
                        short siSD = Convert.ToInt16(sr.ReadString());
                        // The standard discounts are a count followed by one percentage each,
                        // parsed with the current culture.
                        try
                        {
                            //Möjliggör uppdatering
                            standardDiscount = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierar
                        standardDiscount = new StandardDiscounts[siSD];

                        //Initierar standardrabatter
                        for (int i = 0; i < standardDiscount.Length; i++)
                            standardDiscount[i] = new StandardDiscounts();

                        //Läser värden
                        for (int i = 0; i < siSD; i++)
                            standardDiscount[i].Percent = Convert.ToSingle(sr.ReadString());
                    }

                    //Sparar automatisk bild av utskrivna dokument
                    saveFileAuto = Convert.ToBoolean(sr.ReadString());
                    // These image-saving settings and the paths below are read from files of every
                    // version.
                    saveFileResolution = Convert.ToInt16(sr.ReadString());
                    saveFileBit = Convert.ToInt16(sr.ReadString());
                    saveFileFormat = sr.ReadString();
                    saveFileTransparent = Convert.ToBoolean(sr.ReadString());

                    //Sökväg & filnamn för sparade bilder
                    saveFileNameBill = sr.ReadString();
                    saveFileNameBillRemind = sr.ReadString();
                    saveFileNameCreditBill = sr.ReadString();
                    saveFilePathBill = sr.ReadString();
                    saveFilePathBillRemind = sr.ReadString();
                    saveFilePathCreditBill = sr.ReadString();

                    // The customer, agreement and cancel document names and paths exist from
                    // version 2.
                    if (vr >= 2)
                    {
                        saveFileNameDocumentCustomer = sr.ReadString();
                        saveFileNameDocumentAgreement = sr.ReadString();
                        saveFileNameDocumentCancel = sr.ReadString();
                        saveFilePathDocumentCustomer = sr.ReadString();
                        saveFilePathDocumentAgreement = sr.ReadString();
                        saveFilePathDocumentCancel = sr.ReadString();
                    }

                    //Inställning som skriver ut datum i dokument
                    if (vr >= 3)
                    {
                        // The twelve print-date and document-date flags exist from version 3, six
                        // of each in document order.
                        saveFileBillPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(sr.ReadString());
                    }

                    //Nya inställningar för offerter för sparade bilder
                    if (vr >= 13)
                    {
                        //Sökväg & filnamn för sparade bilder
                        saveFileNameOffer = sr.ReadString();
                        // Offer names, paths and date flags exist from version 13. They sit here
                        // in the file, after the version 3 date flags, not at the end of the file.
                        saveFilePathOffer = sr.ReadString();

                        //Inställning som skriver ut datum i dokument
                        saveFileOfferPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(sr.ReadString());
                    }

                    //Optimering av prestanda
                    boolOptimizePerformance = Convert.ToBoolean(sr.ReadString());

                    //Avancerade sökningar denna session
                    boolAdvancedSearchAuto = Convert.ToBoolean(sr.ReadString());
                    // The performance and search flags before this line and the unmark flags after
                    // it are present in every version.
                    boolAdvancedSearchOpen = Convert.ToBoolean(sr.ReadString());

                    //Avmarkering av markerade objekt för visuell markering för ny information av objekt
                    boolUnmarkNewAuto = Convert.ToBoolean(sr.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(sr.ReadString());
                    // The unmark day count must fit an Int16.
                    intUnmarkNewDays = Convert.ToInt16(sr.ReadString());

                    //Fulltext
                    if (vr >= 4)
                        boolIncludeAllSubstrings = Convert.ToBoolean(sr.ReadString());

                    //Max rullgardin
                    maxDropDown = Convert.ToInt16(sr.ReadString());

                    //Fyll kundväljar-comboboxarna
                    fillCustomerComboBoxes = Convert.ToBoolean(sr.ReadString());

                    //Kundsökningshistoria
                    customerSearchHistory = Convert.ToInt16(sr.ReadString());

                    //Automatiskt besvarande av avtalsdokument
                    if (vr >= 3)
                    {
                        // The automatic insertion flags for agreement and cancel documents exist
                        // from version 3, after the customer search history.
                        boolInsertDocumentAgreement = Convert.ToBoolean(sr.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(sr.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(sr.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(sr.ReadString());
                    }

                    //Pdf-inställningar
                    if (vr >= 4)
                    {
                        //Dokumentegenskaper
                        pdfTitle = sr.ReadString();
                        // The PDF properties, security flags, passwords and permissions exist from
                        // version 4, in that order.
                        pdfAuthor = sr.ReadString();
                        pdfSubject = sr.ReadString();
                        pdfKeywords = sr.ReadString();

                        //Säkerhet
                        pdfSecurityBill = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(sr.ReadString());
                        pdfUserPassword = sr.ReadString();
                        // The owner password follows the user password; both are read as stored
                        // text without decryption, unlike the e-mail credentials below.
                        pdfOwnerPassword = sr.ReadString();

                        //Behörigheter
                        pdfEncrypted40Bit = Convert.ToBoolean(sr.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(sr.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(sr.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(sr.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(sr.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(sr.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(sr.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(sr.ReadString());
                        // The print permission is the last of the nine permission flags.
                        pdfPermitPrint = Convert.ToBoolean(sr.ReadString());
                    }

                    // The result sort order exists from version 6.
                    if (vr >= 6)
                    {
                        //Resultatsortering i databasen, som parameter till SQL order by
                        String ob = sr.ReadString();
                        // The value is assigned first, then reset to "" unless it is exactly
                        // "ASC", "DESC" or "". The comparison is case-sensitive, so "asc" also
                        // becomes "".
                        sqlOrderResults = ob;

                        //Kollar så inställningen är korrekt
                        if (ob != "ASC" && ob != "DESC" && ob != "")
                            sqlOrderResults = "";
                    }

                    // The e-mail server settings exist from version 7. The port stays text, while
                    // the time-out is an Int16.
                    if (vr >= 7)
                    {
                        //E-post, meddelandeinställningar
                        emailSmptServer = sr.ReadString();
                        emailPort = sr.ReadString();
                        emailTimeOut = Convert.ToInt16(sr.ReadString());
                        emailPickupDirectoryLocation = sr.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(sr.ReadString());
                        emailFileName = sr.ReadString();
                    }

                    // The e-mail wait and maximum exist from version 9.
                    if (vr >= 9)
                    {
                        //E-post, inställningar i pausering av avsändning av meddelanden
                        emailWait = Convert.ToInt16(sr.ReadString());
                        emailMax = Convert.ToInt16(sr.ReadString());
                    }

                    // Later versions are read here in file order, not in version order: 16 and 17
                    // come before the version 8 and version 12 settings.
                    if (vr >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(sr.ReadString());
                    }

                    //E-post, inloggning och SSL-krypteringsinställning
                    if (vr >= 17)
                    {
                        // Only the e-mail user name and password pass through DeCryptString in
                        // this method.
                        emailUsername = DeCryptString(sr.ReadString());
                        emailPassword = DeCryptString(sr.ReadString());
                        emailSsl = Convert.ToBoolean(sr.ReadString());
                    }

                    // The culture name and code page exist from version 8.
                    if (vr >= 8)
                    {
                        //Vilken språkfil som används
                        cultureName = sr.ReadString();
                        encodingCodePage = Convert.ToInt32(sr.ReadString());
                    }

                    // The list maximum exists from version 12.
                    if (vr >= 12)
                        //Antal poster som visas i lista efter uppdatering av objektet
                        intUpdateCurrentListMax = Convert.ToInt32(sr.ReadString());

                    //Textdokumentssparande
                    if (vr >= 18)
                    {
                        // The text document name, path and date flag exist from version 18.
                        saveFileNameTextDocument = sr.ReadString();
                        saveFilePathTextDocument = sr.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(sr.ReadString());
                    }

                    //Lägger till alla orter som finns i databasen som förslag, kontrolleras i textbox samt defaultvärde
                    if (vr >= 19)
                    {
                        // The three city suggestion flags exist from version 19; older files get
                        // the defaults below.
                        customerSuggestCity = Convert.ToBoolean(sr.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(sr.ReadString());
                        customerAddCities = Convert.ToBoolean(sr.ReadString());
                    }
                    else
                    {
                        // The defaults for older files suggest cities but add none.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    //Lägger till alla länder som finns i databasen som förslag, kontrolleras i textbox samt defaultvärde
                    if (vr >= 20)
                        customerSuggestCountry = Convert.ToBoolean(sr.ReadString());
                    else
                        customerSuggestCountry = true;

                    //Kontrollerar parameter
                    short newTimeout = emailTimeOut;
                    // The three e-mail numbers are each forced to 1 when outside the range 1 to
                    // 9999, so 0 or 10000 becomes 1. For files older than version 7 or 9 they hold
                    // earlier values, which are checked in the same way.
                    if (newTimeout < 1 || newTimeout > 9999)
                        emailTimeOut = 1;

                    //Kontrollerar parameter
                    short newWait = emailWait;
                    if (newWait < 1 || newWait > 9999)
                        emailWait = 1;

                    //Kontrollerar parameter
                    short newMax = emailMax;
                    // The check runs even when the file had no e-mail maximum, using whatever
                    // value the field already held.
                    if (newMax < 1 || newMax > 9999)
                        emailMax = 1;

                    //Stänger filströmmen
                    binFile.Close();

                    //Ändrar rubriken tillbaka
                    this.Text = old;

                    //Returnerar rätt värde
                    return true;
                }
                catch (System.Exception exc)
                {
                    //Stänger filenEn
                    try
                    {
                        // Fields and arrays assigned before the failure keep their new values;
                        // nothing is rolled back. A null binFile makes Close throw, and the empty
                        // catch absorbs it.
                        binFile.Close();
                    }
                    catch (System.Exception)
                    { }

                    //Kollar felmeddelanedt
                    if (exc is System.IO.FileNotFoundException)
                        return false;
                    else
                        //Pausar lite
                        System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    //Stänger processen
                    ProcessStop();
                }
            }

            //Ändrar rubriken tillbaka
            this.Text = old;

            //Returnerar rätt
            return false;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            // Name and password are both encrypted before the lookup, so the users file is matched
            // on their stored forms. Null means no user has both the name and the password.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            // next decrypts the value at i and moves i on. The lambda captures i, so each call,
            // and each values[i++] below, consumes exactly one value in file order.
            Func<string> next = () => DeCryptString(values[i++]);
            // access consumes one value, reads it as an Int16 code and maps it through
            // ConvertToUserAccess.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            // 44 values are consumed in all. A shorter array throws IndexOutOfRangeException out
            // of this method before loggedInUser is set.
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read with DeCryptBool, so "true" in any case counts and anything else is
            // false.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            // The customer, order, bill and payment rights each end with a maximum search result
            // count; verification, company and ticket have none.
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            // Document, offer, print template, mass update, export and e-mail rights are not read
            // here. They are set only for an administrator, by EnsureFullRightsForAdmin.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // loggedInUser is assigned before EnsureFullRightsForAdmin, because that method works
            // on loggedInUser.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Shows a message that the server cannot be reached, in the language held in
        /// selectedLanguage, using the codes GetSelectedLanguage returns; any other code gets
        /// Swedish. The text ends in '.', so GetMessageTitle gives it the plain message title.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string containsMessage;
            if (selectedLanguage == "en")
            {
                containsMessage = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                containsMessage = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                // Under "de" the text is Danish, matching the mapping in GetSelectedLanguage.
                containsMessage = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                containsMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                containsMessage = "Det går inte att ansluta till servern.";

            }
            MessageBox.Show(containsMessage, GetMessageTitle(containsMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Integer division: a time-out of 20 over 3 attempts gives 6, and the remainder is
            // dropped. Zero or negative attempts keep the whole time-out.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // The word is decrypted first and then compared without regard to case, so "true" and
            // "TRUE" give true, while "1", "yes" and null give false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // The word is returned as it is, so every value round-trips through EnCryptString.
            // Changing one of the two requires changing the other and every file written with it.
            return word;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // The text goes out unchanged, so users file lookups compare names and passwords
            // exactly as written.
            return word;
        }

        /// <summary>
        /// Gives an administrator full rights in every area, including those the users file does
        /// not store, and leaves any other user unchanged. loggedInUser must be set first; a null
        /// user throws NullReferenceException at the Admin check.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
           bool @true = true;
           Users2 users = this.loggedInUser;
           // users and this.loggedInUser are the same object, so writes through either name change
           // one user.
           bool flag = users.Admin == @true;
           if (flag)
           {
              users.CustomerRead = UserAccess.Full;
              this.loggedInUser.CustomerSaveNew = UserAccess.Full;
              this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
              this.loggedInUser.CustomerDelete = UserAccess.Full;
              // The maximum search results are set to 32766 for customers, orders, bills,
              // payments, documents and offers.
              this.loggedInUser.CustomerMaxSearchResults = 32766;
              this.loggedInUser.TemplateRead = UserAccess.Full;
              this.loggedInUser.TemplateSaveNew = UserAccess.Full;
              this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
              this.loggedInUser.TemplateDelete = UserAccess.Full;
              this.loggedInUser.OrderRead = UserAccess.Full;
              this.loggedInUser.OrderSaveNew = UserAccess.Full;
              this.loggedInUser.OrderSaveChanges = UserAccess.Full;
              this.loggedInUser.OrderDelete = UserAccess.Full;
              this.loggedInUser.OrderMaxSearchResults = 32766;
              this.loggedInUser.BillRead = UserAccess.Full;
              this.loggedInUser.BillSaveNew = UserAccess.Full;
              this.loggedInUser.BillSaveChanges = UserAccess.Full;
              this.loggedInUser.BillDelete = UserAccess.Full;
              this.loggedInUser.BillMaxSearchResults = 32766;
              this.loggedInUser.PaymentRead = UserAccess.Full;
              this.loggedInUser.PaymentSaveNew = UserAccess.Full;
              this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
              this.loggedInUser.PaymentDelete = UserAccess.Full;
              this.loggedInUser.PaymentMaxSearchResults = 32766;
              this.loggedInUser.VerificationRead = UserAccess.Full;
              this.loggedInUser.VerificationSaveNew = UserAccess.Full;
              this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
              this.loggedInUser.VerificationDelete = UserAccess.Full;
              this.loggedInUser.CompanyRead = UserAccess.Full;
              this.loggedInUser.CompanySaveNew = UserAccess.Full;
              this.loggedInUser.CompanySaveChanges = UserAccess.Full;
              this.loggedInUser.CompanyDelete = UserAccess.Full;
              this.loggedInUser.TicketRead = UserAccess.Full;
              this.loggedInUser.TicketSaveNew = UserAccess.Full;
              this.loggedInUser.TicketSaveChanges = UserAccess.Full;
              this.loggedInUser.TicketDelete = UserAccess.Full;
              // Document and offer rights are set only here, since LoadUserSettings does not read
              // them.
              this.loggedInUser.DocumentRead = UserAccess.Full;
              this.loggedInUser.DocumentSaveNew = UserAccess.Full;
              this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
              this.loggedInUser.DocumentDelete = UserAccess.Full;
              this.loggedInUser.DocumentMaxSearchResults = 32766;
              this.loggedInUser.OfferRead = UserAccess.Full;
              this.loggedInUser.OfferSaveNew = UserAccess.Full;
              this.loggedInUser.OfferSaveChanges = UserAccess.Full;
              this.loggedInUser.OfferDelete = UserAccess.Full;
              this.loggedInUser.OfferMaxSearchResults = 32766;
              // The seven flags from here on all get true, four of them never read from the users
              // file.
              this.loggedInUser.Print = @true;
              this.loggedInUser.Settings = @true;
              this.loggedInUser.Backup = @true;
              this.loggedInUser.PrintTemplate = @true;
              this.loggedInUser.MassUpdate = @true;
              this.loggedInUser.Export = @true;
              this.loggedInUser.Email = @true;
           }
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // Advanced file settings with a null or empty file name fall back to Users.bin. The
            // name is appended directly, so serverDirectory must already end with a path
            // separator.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
    }
}
