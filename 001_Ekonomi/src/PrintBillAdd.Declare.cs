/*
 * Builds SQL Server connections, formats prices and SQL dates, picks the language and message
 * titles, and loads the current connection, server, user, user rights and program settings into
 * the form's fields. LoadCurrentConnection, LoadCurrentServer, LoadCurrentUser and LoadSettings
 * share one pattern: ProcessStart once before the attempts, a fixed number of attempts to open and
 * read a file, an immediate false when the file does not exist, a pause before the next attempt
 * after any other error, and ProcessStop in the finally block of each attempt. These loaders write
 * straight into the form's fields as they read, so a read that stops partway leaves the fields
 * read before that point changed. GetDatabaseFromServer and LoadUserSettings look up records in
 * the users file that GetUsersFileName names, and pass every value through DeCryptString or
 * DeCryptBool as they take it.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Helpers and nested types that the other pieces of PrintBillAdd use and that stand in no
    /// piece of it; each is declared as the other forms of the program declare it.
    /// </summary>
    public partial class PrintBillAdd : Form
    {
        /// <summary>
        /// The slots of the array GetBillAmountArray returns, by the amount each holds; a type names
        /// the slot it reads, and GetBillAmountArray stops once the slots of that type are filled.
        /// </summary>
        private enum ListStrings : short
        {
            /// <summary>
            /// The values are the slot numbers themselves, so they are not consecutive: 7 and 12 to
            /// 17 name no slot here.
            /// </summary>
            BillIDAmountDue = 1,            // VAT
            BillIDAmount = 2,               // total before VAT
            BillIDAmountEx = 3,             // total with VAT
            BillIDAmountCurrent = 4,        // VAT after credits
            BillIDAmountCurrentPro = 5,     // total before VAT after credits
            BillIDAmountCurrentEx = 6,      // total with VAT after credits
            BillIDAmountPosts = 8,          // rows
            BillIDAmountPostsCurrent = 9,   // rows after credits
            BillIDAmountAdd = 10,           // total before VAT with reminder fees
            BillIDAmountTotal = 11,         // total with VAT and reminder fees
            BillIDAmountAddEx = 18          // reminder fees with VAT
        }

        /// <summary>
        /// Disposes the designer's components; Dispose calls it for the managed resources.
        /// </summary>
        private void DisposeManagedResources()
        {
            DisposeComponents();
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Each setting goes in as its ToString text, so the bools appear as True or False,
            // which SqlConnection accepts for Integrated Security and User Instance; Connect
            // Timeout is in seconds.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Integrated Security keeps its stored value either way; the user name and password
            // are added only when WindowsAuthentication is false.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection is returned closed; the caller opens it and disposes of it.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // With a culture such as sv-SE the separator is ',', so both ',' and '.' in the input
            // become ',' before parsing.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // A null price counts as empty text and fails to parse, as does "abc"; both give 0 and
            // so "0.00". TryParse uses the current culture, which is why the separator was swapped
            // in first.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero makes halves go outward: with roundOff, "12.5" gives 13 and "-12.5"
            // gives -13, where the default banker's rounding would give 12 and -12.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // The "0.00" format always writes two decimals with the culture's separator and no
            // group separator: a rounded 13 becomes "13.00" and 1234.5 becomes "1234.50" (or
            // "1234,50" under sv-SE).
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text is appended after one space, as in "13.00 SEK".
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // InvariantCulture fixes the Gregorian calendar and the digits, so the text is the
            // same whatever culture the user runs.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The unboxing cast throws InvalidCastException for any value that is not a DateTime;
            // HH writes a 24-hour clock.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // EnCryptString also returns the word unchanged, so the two stay inverse; a change to
            // one must be made to the other, or values already written to the users and settings
            // files no longer read back.
            return word;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // Lookups in the users file pass the searched name through this, so the stored text
            // and the searched text must be encoded the same way.
            return word;
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // FindConnection returns the record's values as strings, or null when the file holds
            // no connection of that name.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // A new object replaces any earlier databaseConnection2; WindowsAuthentication,
            // Username and Password are not set here.
            databaseConnection2 = new DatabaseConnections();
            // The values are read by position: 0 name, 1 file name, 2 data source, 3 integrated
            // security, 4 user instance, 5 time-out.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // Convert.ToInt16 throws on text that is no number or lies above 32767, and nothing
            // here catches it, so the exception reaches the caller.
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // A null message gets the message title; TrimEnd lets "Delete the bill? " count as a
            // question.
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
            // The two-letter code of the UI culture decides, so Swedish ("sv") and every unlisted
            // language fall to the default "" and the Swedish texts.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // All three Norwegian codes share the "no" texts.
                case "nb": case "nn": case "no": return "no";
                // Danish returns "de", so a German UI culture, whose code is "de", is not listed
                // and gets the Swedish texts.
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Reads the name of the current connection from CI.tmp in tempDirectory into
        /// currentConnectionName; true once read, false at once when the file does not exist, and
        /// false with an error log entry after five failed attempts for any other error.
        /// </summary>
        private bool LoadCurrentConnection()
        {
            //Periodically check CPU load
            ProcessStart();

            // Declared outside the attempts so the catch block can close the stream that the try
            // opened.
            FileStream          fstream = null;
            // Five attempts with a 500 ms pause after each failure, including the fifth, so a file
            // that stays locked holds the caller for about 2.5 seconds of sleep.
            for(int m=0;m<5;m++)
            {
                try
                {
                    try
                    {
                        // This constructor opens with FileShare.Read, so opening fails with an
                        // IOException while another process holds the file open for writing; that
                        // failure is what the retries wait out.
                        fstream     = new FileStream(tempDirectory+"CI.tmp", FileMode.Open, FileAccess.Read);
                        BinaryReader    binReader       = new BinaryReader(fstream);
                        // ReadString reads one length-prefixed string, the form
                        // BinaryWriter.Write(string) writes.
                        currentConnectionName           = DeCryptString(binReader.ReadString());
                        // The return inside the try still runs the finally, so ProcessStop follows
                        // a successful read too.
                        fstream.Close();

                        return true;
                    }
                    catch(Exception fatal)
                    {
                        try
                        {
                            // When the FileStream constructor threw, fstream is null or the stream
                            // an earlier attempt already closed; the empty catch absorbs whatever
                            // Close throws then.
                            fstream.Close();
                        }
                        catch (Exception)
                        {
                        }

                        // A missing file will not appear by waiting, so it ends the attempts with
                        // false and no log entry; a missing directory throws
                        // DirectoryNotFoundException, which is not a FileNotFoundException and so
                        // is retried.
                        if(fatal is  FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    // ProcessStart runs once before the loop, but this runs at the end of every
                    // attempt, also on the return paths.
                    ProcessStop(); //Stop to check CPU load
                }
            }

            // Reached only after five attempts that each failed with something other than a
            // missing file.
            DateTime errorTime                      = DateTime.Now;
            SaveErrorLogEntry(errorTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the server settings from SI.bin in serverDirectory into the server and TCP fields;
        /// with licenseType 11 no file is read and fixed local settings are used. True once read,
        /// false when the file is missing or after five failed attempts.
        /// </summary>
        bool LoadCurrentServer()
        {
            // This branch sets only the four fields below and returns before ProcessStart;
            // currentServer, the TCP address, port and attempts keep what they held, and
            // CalculateServerTimeOutTcpIncrement is not called.
            if (licenseType == 11)
            {
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                boolTcpClient = false;
                return true;
            }

            // Started only on the path that reads the file; every attempt's finally stops it.
            ProcessStart();
            BinaryReader binaryReader;
            FileStream fs = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    try
                    {
                        // Opened with FileShare.Read, as in LoadCurrentConnection, so a writer
                        // holding the file makes this attempt fail and retry.
                        fs = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                        binaryReader = new BinaryReader(fs);
                        // Nine strings are read in a fixed order: local-server flag, server,
                        // time-out, key, TCP flag, TCP address, TCP port, TCP time-out and TCP
                        // attempts; the file must hold them in exactly this order.
                        boolLocalServer = DeCryptBool(binaryReader.ReadString());
                        if (licenseType == 11)
                        {
                            boolLocalServer = true;
                        }
                        currentServer = DeCryptString(binaryReader.ReadString());
                        // A value that is no number throws here; the catch logs it and retries,
                        // and since the file's content does not change between attempts, the same
                        // failure repeats until the attempts run out.
                        serverTimeOut = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                        boolTcpClient = DeCryptBool(binaryReader.ReadString());
                        currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                        currentTcpPort = Convert.ToInt32(DeCryptString(binaryReader.ReadString()));
                        serverTimeOutTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        serverAttemptsTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        fs.Close();
                        // Runs only after both the TCP time-out and the attempts are read, since
                        // it divides one by the other: 30 over 3 attempts gives 10.
                        CalculateServerTimeOutTcpIncrement();
                        return true;
                    }
                    catch (Exception e)
                    {
                        // Unlike the other loaders, every failed attempt is logged with its
                        // exception message, including a missing file, so a bad file can give up
                        // to six log entries.
                        DateTime errorDateTime = DateTime.Now;
                        SaveErrorLogEntry(errorDateTime, e.Message, "");

                        try
                        {
                            // fs is null when the constructor threw in the first attempt; the
                            // empty catch absorbs that.
                            fs.Close();
                        }
                        catch (Exception en)
                        {
                        }
                        // A missing file ends the attempts at once, after its one log entry.
                        if (e is FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    // Runs after every attempt, including the successful return and the
                    // missing-file return.
                    ProcessStop();
                }
            }
            // Reached only after five failures; this entry follows the five logged with each
            // attempt's exception message.
            DateTime errorDateTime2 = DateTime.Now;
            SaveErrorLogEntry(errorDateTime2, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the current user's name and then password from UI.tmp in tempDirectory into
        /// currentUserName and currentUserPassword; true once read, false at once when the file is
        /// missing, false with an error log entry after five failed attempts.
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
                    // The using block closes the stream both after the reads and when they throw,
                    // so the Close in the catch block acts on a stream already closed or on null.
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // A file with fewer than two strings throws EndOfStreamException, which is
                        // retried like a locked file.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    // The using block has closed the stream before this return, and the finally
                    // still runs ProcessStop.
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
                    // A missing file returns false without a log entry and without waiting.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    // Half a second between attempts lets a process writing the file finish.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    // Runs after every attempt, on the return paths as well.
                    ProcessStop();
                }
                // The counter moves on only after a failed attempt, since every other path has
                // returned; five failures end the loop.
                i += 1;
            }
            // Logged only when all five attempts failed with something other than a missing file.
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            // Both the name and the password are encoded before the search, since the file stores
            // them encoded; a wrong password gives null, as a wrong name does.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // next and access share i through their closure: each call decodes the value at i and
            // moves on by one, so the order of the calls below is the order of the values in the
            // record.
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            // Each right is one value read as a short and turned into a UserAccess by
            // ConvertToUserAccess.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // The bool values are read from values[i++] directly with DeCryptBool, which decodes
            // them itself and advances i like next does.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            // The record holds 44 values in all: five for the user, four rights for each of eight
            // areas, four maximums of search results and three flags; a shorter record throws
            // IndexOutOfRangeException, which nothing here catches.
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            // The search maximums are Int32 values read with next, not rights, so they do not go
            // through access.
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
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // loggedInUser is replaced only after every value has been read and converted, so a
            // record that fails to convert leaves the previous user in place.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Shows that the server could not be reached, in the language of selectedLanguage, with OK
        /// only.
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
                containsMessage = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                containsMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                // Any other value of selectedLanguage, the "" of GetSelectedLanguage included,
                // gets the Swedish text.
                containsMessage = "Det går inte att ansluta till servern.";

            }
            // Every text here ends with '.', so GetMessageTitle gives the message title, not the
            // question title.
            MessageBox.Show(containsMessage, GetMessageTitle(containsMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // A null text counts as empty and gives "".
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits 0 to 9 are kept: "556-123 45" gives "55612345", and digits
                // of other scripts are dropped.
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Integer division drops the remainder: a time-out of 30 over 4 attempts gives 7. With
            // zero or negative attempts the whole time-out is used, which also keeps the division
            // away from zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // "true" and "TRUE" read as true; "1", "yes", "" and null read as false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // A null or empty fileNameFileUsers falls back to Users.bin even with advanced
            // settings; serverDirectory is joined by plain concatenation, so it must end with a
            // path separator.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Reads the program settings from EEset.bin in binDirectory; the first string carries the
        /// file's version, and the sections after it are read or skipped by that version. True once
        /// read; false at once when the file is missing and after maxLoadAttempts failures, without
        /// a log entry.
        /// </summary>
        private bool LoadSettings() {
            // Hämtar information om IP-adress
            localIpAddress = GetInformationIpAddress();

            // Läser senaste inställningsfil.
            BinaryReader stream;
            int version = 0;
            // The form's title is put back after a full read and after the last attempt.
            string strText = Text;
            ProcessStart();
            FileStream file = null;
            // maxLoadAttempts sets the number of attempts and timeBetweenSaveLoad the wait after
            // each failure.
            for (int i = 0; i < maxLoadAttempts; i++) {
                try {
                    file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    stream = new BinaryReader(file);
                    // The whole file is one sequence of strings, so every read must match the
                    // writer's order; a new setting needs a higher version and a version check
                    // here, or every value after it shifts.
                    string text = stream.ReadString();
                    version = 0;
                    // Kollar vilken version
                    if (text.Length == 9) {
                        // The version is what follows the first eight characters: one digit for a
                        // nine-character header, two for ten; any other length leaves version 0,
                        // and a non-digit there throws and is retried.
                        version = Convert.ToInt16(text[8].ToString());
                    } else if (text.Length == 10) {
                        version = Convert.ToInt16(text.Substring(8, 2));
                    }

                    // Sections read only up to version 14 are absent from newer files; their
                    // fields then keep what they held before this call.
                    if (version <= 14) {
                        try { priceGroup = null; } catch (Exception) { }
                        priceGroup = new PriceGroup[5];
                        for (int ii = 0; ii < priceGroup.Length; ii++) {
                            priceGroup[ii] = new PriceGroup();
                            priceGroup[ii].Name = stream.ReadString();
                        }
                    }

                    // The pixel size has ',' turned into '.' and is parsed with InvariantCulture,
                    // so "37,8" and "37.8" both read as 37.8 whatever the culture.
                    short numberOfSizes = Convert.ToInt16(stream.ReadString());
                    floatPixelPerCm = Convert.ToSingle(stream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    // Dokumentstorlekar
                    try { documentSize = null; } catch (Exception) { }
                    // A negative count makes the array creation throw OverflowException, which is
                    // caught and retried like any read error.
                    documentSize = new DocumentSize[numberOfSizes];
                    for (int ii = 0; ii < documentSize.Length; ii++) {
                        documentSize[ii] = new DocumentSize();
                    }
                    for (int i2 = 0; i2 < numberOfSizes; i2++) {
                        documentSize[i2].X = Convert.ToSingle(stream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i2].Y = Convert.ToSingle(stream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i2].Name = stream.ReadString();
                        // Each size is held to 1..99: 120 becomes 99 and 0.5 becomes 1.
                        if (documentSize[i2].X > 99) {
                            documentSize[i2].X = 99;
                        }
                        if (documentSize[i2].X < 1) {
                            documentSize[i2].X = 1;
                        }
                        if (documentSize[i2].Y > 99) {
                            documentSize[i2].Y = 99;
                        }
                        if (documentSize[i2].Y < 1) {
                            documentSize[i2].Y = 1;
                        }
                    }

                    if (version <= 14) {
                        // Terms are stored as a count, then a name and a number of days for each.
                        short numberOfTerms = Convert.ToInt16(stream.ReadString());
                        try { term = null; } catch (Exception) { }
                        term = new Terms[numberOfTerms];
                        for (int ii = 0; ii < term.Length; ii++) {
                            term[ii] = new Terms();
                        }
                        for (int i3 = 0; i3 < numberOfTerms; i3++) {
                            term[i3].Name = stream.ReadString();
                            term[i3].Days = Convert.ToInt16(stream.ReadString());
                        }

                        if (version <= 14) {
                            // Units follow the terms as a count, then a name and an abbreviation
                            // for each.
                            short units = Convert.ToInt16(stream.ReadString());
                            try { unit = null; } catch (Exception) { }
                            unit = new Units[units];
                            for (int ii = 0; ii < unit.Length; ii++) {
                                unit[ii] = new Units();
                            }
                            for (int i9 = 0; i9 < units; i9++) {
                                unit[i9].Name = stream.ReadString();
                                unit[i9].Abbreviation = stream.ReadString();
                            }
                        }
                    }

                    if (version <= 13) {
                        // Valuta
                        short numberOfCurr = Convert.ToInt16(stream.ReadString());
                        try { currency = null; } catch (Exception) { }
                        currency = new Currencies[numberOfCurr];
                        for (int ii = 0; ii < currency.Length; ii++) {
                            currency[ii] = new Currencies();
                        }
                        for (int i3 = 0; i3 < numberOfCurr; i3++) {
                            currency[i3].International = stream.ReadString();
                            currency[i3].Name = stream.ReadString();
                            currency[i3].Abbreviation = stream.ReadString();
                            currency[i3].Suffix = Convert.ToBoolean(stream.ReadString());
                            currency[i3].Decimals = Convert.ToInt16(stream.ReadString());
                            currency[i3].Round = Convert.ToDouble(stream.ReadString());
                            currency[i3].Divider = Convert.ToBoolean(stream.ReadString());
                            currency[i3].StringDivider = stream.ReadString();
                            currency[i3].UseInternational = Convert.ToBoolean(stream.ReadString());
                            currency[i3].UseAbbreviation = Convert.ToBoolean(stream.ReadString());
                            currency[i3].Ignore = Convert.ToDouble(stream.ReadString());
                            currency[i3].Redebit = Convert.ToDouble(stream.ReadString());
                            // The fields added within the currency record: a version 12 file holds
                            // RoundUp, RoundDown and Default, a version 10 file only the two
                            // rounding flags, a version 9 file none.
                            if (version >= 10) {
                                currency[i3].RoundUp = Convert.ToBoolean(stream.ReadString());
                                currency[i3].RoundDown = Convert.ToBoolean(stream.ReadString());
                            }
                            if (version >= 11) {
                                currency[i3].Default = Convert.ToBoolean(stream.ReadString());
                            }
                        }
                    }

                    if (version <= 14) {
                        // Momssatser
                        short numberOfVats = Convert.ToInt16(stream.ReadString());
                        try { vat = null; } catch (Exception) { }
                        vat = new Vats[numberOfVats];
                        for (int ii = 0; ii < vat.Length; ii++) {
                            vat[ii] = new Vats();
                        }
                        for (int i3 = 0; i3 < numberOfVats; i3++) {
                            vat[i3].Name = stream.ReadString();
                            vat[i3].Percentage = Convert.ToSingle(stream.ReadString());
                        }

                        if (version <= 14) {
                            short numberOfFeeTexts = Convert.ToInt16(stream.ReadString());
                            try { country = null; } catch (Exception) { }
                            country = new Countries[numberOfFeeTexts];
                            for (int ii = 0; ii < country.Length; ii++) {
                                country[ii] = new Countries();
                            }
                            for (int i3 = 0; i3 < numberOfFeeTexts; i3++) {
                                country[i3].Name = stream.ReadString();
                                country[i3].Currency = stream.ReadString();
                            }

                            if (version <= 14) {
                                short numberOfTitles = Convert.ToInt16(stream.ReadString());
                                try { title = null; } catch (Exception) { }
                                title = new Titles[numberOfTitles];
                                for (int ii = 0; ii < title.Length; ii++) {
                                    title[ii] = new Titles();
                                }
                                for (int i3 = 0; i3 < numberOfTitles; i3++) {
                                    title[i3].Name = stream.ReadString();
                                }
                            }
                        }
                    }

                    // Betalare
                    boolMessageValidate = Convert.ToBoolean(stream.ReadString());
                    // These four settings and the maximum search results are read for every
                    // version.
                    boolMessageDelete = Convert.ToBoolean(stream.ReadString());
                    boolMessageHelp = Convert.ToBoolean(stream.ReadString());
                    searchMaxResults = Convert.ToInt16(stream.ReadString());

                    // Nummer & OCR
                    if (version <= 14) {
                        // The number series, OCR settings, reminder settings and standard
                        // discounts follow, all only up to version 14.
                        minimumOrderNumber = Convert.ToInt32(stream.ReadString());
                        separateOrderNumber = Convert.ToBoolean(stream.ReadString());
                        increamentOrderNumber = Convert.ToInt32(stream.ReadString());
                        minimumTicketNumber = Convert.ToInt32(stream.ReadString());
                        increamentTicketNumber = Convert.ToInt32(stream.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(stream.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(stream.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(stream.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(stream.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(stream.ReadString());
                        minimumBillNumber = Convert.ToInt32(stream.ReadString());
                        increamentBillNumber = Convert.ToInt32(stream.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(stream.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(stream.ReadString());
                        minimumFeeNumber = Convert.ToInt32(stream.ReadString());
                        increamentFeeNumber = Convert.ToInt32(stream.ReadString());
                        ocrUse = Convert.ToBoolean(stream.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(stream.ReadString());
                        ocrBillNumber = Convert.ToBoolean(stream.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(stream.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(stream.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(stream.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(stream.ReadString());
                        maximumOcrNumber = Convert.ToInt16(stream.ReadString());
                        minimumOcrNumber = Convert.ToInt16(stream.ReadString());
                        // The fill character of OCR numbers is kept as text, not converted.
                        fillOcrNumber = stream.ReadString();
                        // Påminnelser & Rekvisitions
                        maxBillRemind = Convert.ToInt16(stream.ReadString());
                        feeBillRemind = Convert.ToInt16(stream.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(stream.ReadString());
                        boolRebillRees = Convert.ToBoolean(stream.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(stream.ReadString());
                        strUpdateFeeDescription = stream.ReadString();
                        // Rabatt
                        short numberOfDiscounts = Convert.ToInt16(stream.ReadString());
                        try { standardDiscount = null; } catch (Exception) { }
                        // Each standard discount is one percentage read with the current culture.
                        standardDiscount = new StandardDiscounts[numberOfDiscounts];
                        for (int ii = 0; ii < standardDiscount.Length; ii++) {
                            standardDiscount[ii] = new StandardDiscounts();
                        }
                        for (int i2 = 0; i2 < numberOfDiscounts; i2++) {
                            standardDiscount[i2].Percent = Convert.ToSingle(stream.ReadString());
                        }
                    }

                    // Spara Faktura mm
                    saveFileAuto = Convert.ToBoolean(stream.ReadString());
                    // The save-file settings for bills, reminders and credit bills are read for
                    // every version; document files from version 2, dates from version 3, offers
                    // from version 13.
                    saveFileResolution = Convert.ToInt16(stream.ReadString());
                    saveFileBit = Convert.ToInt16(stream.ReadString());
                    saveFileFormat = stream.ReadString();
                    saveFileTransparent = Convert.ToBoolean(stream.ReadString());
                    saveFileNameBill = stream.ReadString();
                    saveFileNameBillRemind = stream.ReadString();
                    saveFileNameCreditBill = stream.ReadString();
                    saveFilePathBill = stream.ReadString();
                    saveFilePathBillRemind = stream.ReadString();
                    saveFilePathCreditBill = stream.ReadString();
                    if (version >= 2) {
                        saveFileNameDocumentCustomer = stream.ReadString();
                        saveFileNameDocumentAgreement = stream.ReadString();
                        saveFileNameDocumentCancel = stream.ReadString();
                        saveFilePathDocumentCustomer = stream.ReadString();
                        saveFilePathDocumentAgreement = stream.ReadString();
                        saveFilePathDocumentCancel = stream.ReadString();
                    }
                    if (version >= 3) {
                        saveFileBillPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(stream.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(stream.ReadString());
                    }
                    if (version >= 13) {
                        saveFileNameOffer = stream.ReadString();
                        saveFilePathOffer = stream.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(stream.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(stream.ReadString());
                    }

                    // Avancerad Sökning, Okläggor & Optimera rutinerna.
                    boolOptimizePerformance = Convert.ToBoolean(stream.ReadString());
                    // Search and optimisation flags come for every version;
                    // boolIncludeAllSubstrings only from version 4.
                    boolAdvancedSearchAuto = Convert.ToBoolean(stream.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(stream.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(stream.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(stream.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(stream.ReadString());
                    if (version >= 4) {
                        boolIncludeAllSubstrings = Convert.ToBoolean(stream.ReadString());
                    }

                    // Utseende & Sök historik
                    maxDropDown = Convert.ToInt16(stream.ReadString());
                    // Drop-down size and search history are read for every version.
                    fillCustomerComboBoxes = Convert.ToBoolean(stream.ReadString());
                    customerSearchHistory = Convert.ToInt16(stream.ReadString());

                    // Automatiska Treideringsavtal
                    if (version >= 3) {
                        // The settings for inserting agreement and cancellation documents come
                        // from version 3.
                        boolInsertDocumentAgreement = Convert.ToBoolean(stream.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(stream.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(stream.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(stream.ReadString());
                    }
                    // PDF info
                    if (version >= 4) {
                        // PDF information, security and permissions come from version 4.
                        pdfTitle = stream.ReadString();
                        pdfAuthor = stream.ReadString();
                        pdfSubject = stream.ReadString();
                        pdfKeywords = stream.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(stream.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(stream.ReadString());
                        pdfUserPassword = stream.ReadString();
                        pdfOwnerPassword = stream.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(stream.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(stream.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(stream.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(stream.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(stream.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(stream.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(stream.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(stream.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(stream.ReadString());
                    }
                    // From version 6 the sort order is read; only "ASC", "DESC" or "" are kept,
                    // and anything else becomes "", so "asc" in lower case turns into "".
                    if (version >= 6) {
                        string strTemp = stream.ReadString();
                        sqlOrderResults = strTemp;
                        if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
                            sqlOrderResults = "";
                        }
                    }
                    // E-Post
                    if (version >= 7) {
                        // E-mail server settings come from version 7, wait and maximum from 9, the
                        // sleep flag from 16, and user name, password and SSL from 17.
                        emailSmptServer = stream.ReadString();
                        emailPort = stream.ReadString();
                        emailTimeOut = Convert.ToInt16(stream.ReadString());
                        emailPickupDirectoryLocation = stream.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(stream.ReadString());
                        emailFileName = stream.ReadString();
                    }
                    // E-Post
                    if (version >= 9) {
                        emailWait = Convert.ToInt16(stream.ReadString());
                        emailMax = Convert.ToInt16(stream.ReadString());
                    }
                    // E-Post
                    if (version >= 16) {
                        emailPreventSleepMode = Convert.ToBoolean(stream.ReadString());
                    }
                    // E-Post
                    if (version >= 17) {
                        // The e-mail user name and password pass through DeCryptString, the only
                        // settings here that do.
                        emailUsername = DeCryptString(stream.ReadString());
                        emailPassword = DeCryptString(stream.ReadString());
                        emailSsl = Convert.ToBoolean(stream.ReadString());
                    }
                    // Språk & Kodsida
                    if (version >= 8) {
                        // Culture name and code page come from version 8.
                        cultureName = stream.ReadString();
                        encodingCodePage = Convert.ToInt32(stream.ReadString());
                    }

                    // Maximalt antal träffar i uppdateringslistan
                    if (version >= 12) {
                        // The maximum of the update list comes from version 12.
                        intUpdateCurrentListMax = Convert.ToInt32(stream.ReadString());
                    }

                    // Text document file settings come from version 18.
                    if (version >= 18) {
                        saveFileNameTextDocument = stream.ReadString();
                        saveFilePathTextDocument = stream.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(stream.ReadString());
                    }

                    // Files older than version 19 get fixed defaults for the city suggestions, so
                    // these fields do not keep stale values.
                    if (version >= 19) {
                        customerSuggestCity = Convert.ToBoolean(stream.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(stream.ReadString());
                        customerAddCities = Convert.ToBoolean(stream.ReadString());
                    } else {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Files older than version 20 suggest countries by default.
                    if (version >= 20) {
                        customerSuggestCountry = Convert.ToBoolean(stream.ReadString());
                    } else {
                        customerSuggestCountry = true;
                    }

                    // Kontrollerar Timeout
                    if (emailTimeOut < 1 || emailTimeOut > 9999) {
                        // These checks run for every version, so they also cover values the file
                        // was too old to hold: a version 5 file leaves emailWait unread, and if it
                        // was 0 it becomes 1 here; 10000 becomes 1 as well.
                        emailTimeOut = 1;
                    }
                    if (emailWait < 1 || emailWait > 9999) {
                        emailWait = 1;
                    }
                    if (emailMax < 1 || emailMax > 9999) {
                        emailMax = 1;
                    }
                    // Closed before the title is put back and the method returns; the finally
                    // still stops the process check.
                    file.Close();
                    Text = strText;
                    return true;
                } catch (Exception exc) {
                    // file is null when opening failed in the first attempt; the empty catch
                    // absorbs that.
                    try { file.Close(); } catch (Exception) { }
                    // A missing file returns false at once, without waiting and without putting
                    // the title back.
                    if (exc is FileNotFoundException) {
                        return false;
                    }
                    // Thread.Sleep takes milliseconds, so timeBetweenSaveLoad is cast to int and
                    // read as a number of milliseconds.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                } finally {
                    // Runs after every attempt, also on the return paths, while ProcessStart ran
                    // only once before the loop.
                    ProcessStop();
                }
            }
            // Reached after maxLoadAttempts failures; unlike the other loaders, no error log entry
            // is written.
            Text = strText;
            return false;
        }
    }
}
