/*
 * Gives the EmailAdd form its database, user and settings plumbing. It builds SQL connections from
 * stored connection settings and looks up connections and user rights in the server's users file
 * through UsersFile. It also reads the current user's name and password from UI.tmp and loads the
 * program settings from EEset.bin. Values pass through EnCryptString and DeCryptString, which here
 * hand back the text unchanged, so lookups and stored values compare as plain text. The file
 * readers share one pattern: ProcessStart before the attempts, ProcessStop after each one, an
 * immediate false on a missing file, and a pause and retry on any other error. Smaller helpers
 * format prices, SQL dates, message titles and language codes, check e-mail addresses and fix a
 * form's size.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Globalization;
using System.Management;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of EmailAdd use: fields and nested classes as the other forms
    /// declare them, and the helpers the pieces call.
    /// </summary>
    public partial class EmailAdd : Form
    {
        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // The parts are joined as they stand, and the booleans and the Int16 time-out become
            // their ToString text, so an IntegratedSecurity of true gives "Integrated
            // Security=True".
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // Only when WindowsAuthentication is false are the user and password appended; with it
            // true, the string carries no credentials.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection is returned unopened, so the caller opens it and must also close or
            // dispose it.
            return new SqlConnection(connectionString);
        }
        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            // The cast unboxes, so anything but a DateTime throws InvalidCastException and null
            // throws NullReferenceException. The invariant culture keeps dashes, colons and
            // 24-hour hours the same under every user culture, and milliseconds are dropped.
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            // Declared outside the loop so the catch can close a stream that opened before a later
            // read failed.
            FileStream fileStream = null;
            // ProcessStart runs once before the attempts, while ProcessStop runs in the finally of
            // every attempt, the returning ones included.
            ProcessStart();
            // There are at most five attempts, and only errors other than a missing file lead to
            // another one.
            int num = 0;
            while (num < 5)
            {
                try
                {
                    // The file name is appended to tempDirectory directly, so tempDirectory must
                    // end with a path separator.
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The file holds two length-prefixed strings, as BinaryWriter writes them: the
                    // user name first, then the password, and each is passed through
                    // DeCryptString.
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    // Closing the stream before the return releases the file for the next reader.
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file ends the method with false at once, with no retry and no
                    // error log entry, although the finally still calls ProcessStop.
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // The stream is still null when the constructor itself failed, and the
                        // empty catch swallows that and any error from closing, so the retry goes
                        // on.
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    // The pause is 500 ms, so five failed attempts wait about 2.5 seconds in all
                    // before giving up.
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            // This is reached only after all five attempts threw something other than
            // FileNotFoundException, and the failure is logged with the current time and an empty
            // third argument.
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is first put in its stored form, so the match is made on stored text, and a
            // null result means the file holds no connection by that name.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // A fresh object replaces any earlier databaseConnection2, so no value from a previous
            // lookup survives. The fields not read below, WindowsAuthentication, Username and
            // Password, keep whatever a new DatabaseConnections has.
            databaseConnection2 = new DatabaseConnections();
            // values must hold at least six entries in this order: name, file name, data source,
            // integrated security, user instance and connect time-out.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            // Convert.ToInt16 throws FormatException on text that is not a number and
            // OverflowException above 32767, and either one leaves this method.
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }
        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            // Both the name and the password are put in stored form, so a user is found only when
            // both match their stored text.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // i is captured by both lambdas, so every call of next or access, and every
            // values[i++] below, moves one step along the same array.
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            // access reads one number and turns it into a UserAccess through ConvertToUserAccess,
            // so a value that is not a number throws FormatException here.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            // Statements on one line still run from left to right, so the reads happen in the
            // order written here.
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read with DeCryptBool straight from values[i++], but it still takes its
            // place in the sequence as the fifth value.
            user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
            // From here the order is fixed: for each area Read, SaveNew, SaveChanges and Delete,
            // followed, for Customer, Order, Bill and Payment only, by a maximum search result
            // count.
            user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
            user.CustomerMaxSearchResults = Convert.ToInt32(next());
            user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
            user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
            user.OrderMaxSearchResults = Convert.ToInt32(next());
            user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
            user.BillMaxSearchResults = Convert.ToInt32(next());
            user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
            user.PaymentMaxSearchResults = Convert.ToInt32(next());
            // Verification, Company and Ticket have no maximum search count in the file, so none
            // is read for them.
            user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
            user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
            user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
            // Print, Settings and Backup end the sequence, 44 values in all, so an array with
            // fewer entries throws IndexOutOfRangeException.
            user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
            // loggedInUser is replaced only after every value has been read, so a read that throws
            // leaves the previous user in place.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }
        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd lets trailing spaces or a line break follow the question mark, so "Delete
            // the bill?\r\n" still gets the question title. Null and empty text get the message
            // title.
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
            // Only the language part of the culture counts, so all regions of one language give
            // the same code; Swedish in any region, for example, gives "".
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // The three culture codes for Norwegian all share the "no" texts.
                case "nb": case "nn": case "no": return "no";
                // Danish returns the code "de". A German culture, whose two-letter name is also
                // "de", has no case of its own and falls to the default, which gives the Swedish
                // texts.
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }
        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are turned into the culture's own decimal separator, so "19.5" and
            // "19,5" read the same under any culture.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Text with both signs, such as "1,234.50", ends up with two separators, and when that
            // fails to parse the amount becomes 0. Null is treated as empty text, which also gives
            // 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Away from zero moves halves outward, so with roundOff 19.5 gives 20 and -19.5 gives
            // -20; without it, two decimals are kept.
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            // The format always shows two decimals in the current culture, so 20 becomes "20.00"
            // or "20,00" depending on the culture.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency follows after a single space, as in "19,50 kr" under a culture that
                // uses a decimal comma.
                text += " " + currency;
            }
            return text;
        }
        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // Only the ASCII digits 0 to 9 are kept, so "12-34 a5" gives "12345". Digits from
            // other scripts are dropped, and null or empty text gives an empty string.
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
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
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            // bool.ToString gives "True" or "False", the text DeCryptBool compares against.
            return EnCryptString(value.ToString());
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            // The stored form equals the input, so everything written or looked up through it is
            // plain text. This method and DeCryptString must stay each other's reverse, or every
            // lookup by name or password stops matching.
            return text;
        }
        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // A time-out of 10 over 5 attempts gives a step of 2. Zero or negative attempts make
            // the whole time-out the step and keep the division from dividing by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }
        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string text)
        {
            // DeCryptString hands its input back, so null compares unequal to "True" and gives
            // false, as do "yes" and "1".
            return string.Equals(DeCryptString(text), "True", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// The server program is started with its "hide" argument and keeps no window of its own
        /// here, so there is nothing more to hide.
        /// </summary>
        private void HideServer()
        {
        }
        /// <summary>
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // Only the date part is written, so the time of day is dropped, and the invariant
            // culture keeps the dashes whatever the user's culture.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
    
        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // fileNameFileUsers is used only when advanced settings are on and the name is not
            // empty. Otherwise "Users.bin" is appended to serverDirectory without a separator, so
            // serverDirectory must end with one.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
        private bool CheckValidEmailAddress(string email)
        {
            string str = "";
            email = email.Replace(" ", str).Replace("\t", str).Replace(",", ".");
            if (email.Length < 6) {
                return false;
            }
            // At least one dot must appear somewhere, in either part of the address.
            if (!email.Contains(".")) {
                return false;
            }
            // Each character in this run of checks makes the whole address fail, wherever it
            // stands.
            if (email.Contains("<")) {
                return false;
            }
            if (email.Contains(">")) {
                return false;
            }
            if (email.Contains("|")) {
                return false;
            }
            if (email.Contains("#")) {
                return false;
            }
            if (email.Contains("&")) {
                return false;
            }
            if (email.Contains("(")) {
                return false;
            }
            if (email.Contains(")")) {
                return false;
            }
            if (email.Contains("{")) {
                return false;
            }
            if (email.Contains("}")) {
                return false;
            }
            if (email.Contains("[")) {
                return false;
            }
            if (email.Contains("]")) {
                return false;
            }
            if (email.Contains("!")) {
                return false;
            }
            if (email.Contains("%")) {
                return false;
            }
            if (email.Contains("*")) {
                return false;
            }
            if (email.Contains("§")) {
                return false;
            }
            if (email.Contains("½")) {
                return false;
            }
            if (email.Contains(";")) {
                return false;
            }
            if (email.Contains("/")) {
                return false;
            }
            if (email.Contains(":")) {
                return false;
            }
            if (email.Contains("¤")) {
                return false;
            }
            if (email.Contains("+")) {
                return false;
            }
            if (email.Contains("?")) {
                return false;
            }
            if (email.Contains("^")) {
                return false;
            }
            if (email.Contains("'")) {
                return false;
            }
            if (email.Contains("\"")) {
                return false;
            }
            // Exactly one @ is required: no @ gives one part and two @s give three, and both cases
            // return false.
            if (email.Split('@').Length == 2) {
                // array holds the part before the @ and array2 the domain, each split on dots.
                string[] array = email.Split('@')[0].Split('.');
                string[] array2 = email.Split('@')[1].Split('.');
                // The domain needs at least two labels, so "a.b@cd" fails here even though it
                // passed the earlier dot check.
                if (array2.Length < 2) {
                    return false;
                }
                short num = 0;
                while (num < array2.Length) {
                    if (array2[num] == str) {
                        return false;
                    }
                    num = (short)(num + 1);
                }
                short num2 = 0;
                while (num2 < array.Length) {
                    if (array[num2] == str) {
                        return false;
                    }
                    num2 = (short)(num2 + 1);
                }
                return true;
            }
            return false;
        }
        private void ResizeFormOnce(Form form)
        {
            // The new size is the current size plus the extras, each rounded by Convert.ToInt32 to
            // the nearest integer with halves going to the even number. A 400 x 300 form with
            // extras of 20.5 and 10 becomes 420 x 310, and each further call adds the extras
            // again.
            Size OriginalSize = form.Size;
            var screenSize = new Point(Convert.ToInt32(autoScaleExtraX) + OriginalSize.Width, Convert.ToInt32(autoScaleExtraY) + OriginalSize.Height);
            var windowSize = new Size(screenSize);
            try
            {
                // The maximum is raised first, so the Size set below is not cut down by an older,
                // smaller maximum.
                form.MaximumSize = windowSize;
            }
            catch (Exception)
            {
            }
            try
            {
                form.Size = windowSize;
            }
            catch (Exception)
            {
            }
            try
            {
                // The minimum is set last, after Size. With maximum and minimum equal, the user
                // can no longer resize the form, and the separate empty catches let each step run
                // even when another one fails.
                form.MinimumSize = windowSize;
            }
            catch (Exception)
            {
            }
        }

        private bool LoadSettings() {
            // The local IP address is looked up on every call, before the file is touched, even
            // when the settings file turns out to be missing.
            localIpAddress = GetInformationIpAddress();
            System.IO.BinaryReader binaryReader;
            short productMajorPart;
            int i;
            string productVersion;
            System.IO.FileStream settingsStream;
            int attempts;
            string requiredOrder;
            short emailTimeOutCheck, emailWaitCheck, emailMaxCheck;
            short LabelCount;
            short TermCount;
            short CurrencyCount, UomCount, VatCount, CountryCount, TitleCount, StandardDiscountCount;
            EmailAdd.DocumentSize sizeMaxX, sizeMinX, sizeMaxY, sizeMinY;
            // The window title is saved here and put back on success and after all attempts have
            // failed.
            string originalText = this.Text;
            ProcessStart();
            settingsStream = null;
            // With maxLoadAttempts at zero or less, the loop never runs and the method returns
            // false without opening the file.
            for(attempts = 0; attempts < maxLoadAttempts; attempts++) {
                try {
                    // The file name is appended to binDirectory directly, so binDirectory must end
                    // with a path separator.
                    settingsStream = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    binaryReader = new System.IO.BinaryReader(settingsStream);
                    // The first string is the product version, and it decides which blocks follow.
                    // Every later read must match the order in which the file was written, or all
                    // the values after a mismatch shift.
                    productVersion = binaryReader.ReadString();
                    productMajorPart = 0;
                    // Only lengths 9 and 10 are understood, taking the one or two characters from
                    // index 8; a 10-character version whose characters 8 and 9 are "12" gives 12.
                    // Any other length leaves 0, which takes every "<= 14" branch and no ">="
                    // branch, and non-digits throw FormatException, which the catch treats as a
                    // failed attempt.
                    if(productVersion.Length == 9) {
                        productMajorPart = System.Convert.ToInt16(productVersion.Substring(8, 1));
                    } else if(productVersion.Length == 10) {
                        productMajorPart = System.Convert.ToInt16(productVersion.Substring(8, 2));
                    }
                    if(productMajorPart <= 14) {
                        try {
                            priceGroup = null;
                        } catch {
                        }
                        // There are always exactly five price groups, each stored as one name.
                        this.priceGroup = new Ekonomi.EmailAdd.PriceGroup[5];
                        for(i = 0; i < this.priceGroup.Length; i++) {
                            priceGroup[i] = new EmailAdd.PriceGroup();
                            priceGroup[i].Name = binaryReader.ReadString();
                        }
                    }
                    // The label count and the pixels per centimetre are read in every version.
                    LabelCount = System.Convert.ToInt16(binaryReader.ReadString());
                    // Commas become dots and the text is read with the invariant culture, so
                    // "37,8" and "37.8" both give 37.8 whatever the user's culture.
                    floatPixelPerCm = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                    try {
                        documentSize = null;
                    } catch {
                    }
                    // The array is sized from the count in the file, and a negative count makes
                    // the creation throw, which counts as a failed attempt.
                    this.documentSize = new Ekonomi.EmailAdd.DocumentSize[LabelCount];
                    for(i = 0; i < this.documentSize.Length; i++) {
                        this.documentSize[i] = new EmailAdd.DocumentSize();
                    }
                    for(i = 0; i < LabelCount; i++) {
                        // Each label is three strings: X, Y and a name. X and Y are parsed as
                        // float before they are stored.
                        double oldX = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        this.documentSize[i].X = oldX;
                        double oldY = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        this.documentSize[i].Y = oldY;
                        this.documentSize[i].Name = binaryReader.ReadString();
                        // The four locals take this element and cap X to the range 1 to 99, then Y
                        // the same way, so an X of 120 becomes 99 and one of 0.5 becomes 1.
                        sizeMaxX = this.documentSize[i];
                        if(sizeMaxX.X > 99) {
                            sizeMaxX.X = 99;
                        }
                        sizeMinX = documentSize[i];
                        if(sizeMinX.X < 1) {
                            sizeMinX.X = 1;
                        }
                        sizeMaxY = this.documentSize[i];
                        if(sizeMaxY.Y > 99) {
                            sizeMaxY.Y = 99;
                        }
                        sizeMinY = this.documentSize[i];
                        if(sizeMinY.Y < 1) {
                            sizeMinY.Y = 1;
                        }
                    }
                    // Terms and units exist only in files up to 14: each term is a name and a day
                    // count, each unit a name and an abbreviation.
                    if(productMajorPart <= 14) {
                        TermCount = System.Convert.ToInt16(binaryReader.ReadString());
                        try {
                            term = null;
                        } catch {
                        }
                        this.term = new Ekonomi.EmailAdd.Terms[TermCount];
                        for(i = 0; i < this.term.Length; i++) {
                            term[i] = new EmailAdd.Terms();
                        }
                        for(i = 0; i < TermCount; i++) {
                            term[i].Name = binaryReader.ReadString();
                            term[i].Days = System.Convert.ToInt16(binaryReader.ReadString());
                        }
                        if(productMajorPart <= 14) {
                            UomCount = System.Convert.ToInt16(binaryReader.ReadString());
                            try {
                                unit = null;
                            } catch {
                            }
                            this.unit = new Ekonomi.EmailAdd.Units[UomCount];
                            for(i = 0; i < this.unit.Length; i++) {
                                unit[i] = new EmailAdd.Units();
                            }
                            for(i = 0; i < UomCount; i++) {
                                unit[i].Name = binaryReader.ReadString();
                                unit[i].Abbreviation = binaryReader.ReadString();
                            }
                        }
                    }
                    // Currencies are read only up to major part 13; within them, RoundUp and
                    // RoundDown need 10 or more and Default needs 11 or more.
                    if(productMajorPart <= 13) {
                        CurrencyCount = System.Convert.ToInt16(binaryReader.ReadString());
                        try {
                            currency = null;
                        } catch {
                        }
                        this.currency = new Ekonomi.EmailAdd.Currencies[CurrencyCount];
                        for(i = 0; i < this.currency.Length; i++) {
                            currency[i] = new EmailAdd.Currencies();
                        }
                        for(i = 0; i < CurrencyCount; i++) {
                            currency[i].International = binaryReader.ReadString();
                            currency[i].Name = binaryReader.ReadString();
                            currency[i].Abbreviation = binaryReader.ReadString();
                            // These conversions take no culture, so Round, Ignore and Redebit are
                            // parsed with the current culture, unlike the sizes above.
                            currency[i].Suffix = System.Convert.ToBoolean(binaryReader.ReadString());
                            currency[i].Decimals = System.Convert.ToInt16(binaryReader.ReadString());
                            currency[i].Round = System.Convert.ToDouble(binaryReader.ReadString());
                            currency[i].Divider = System.Convert.ToBoolean(binaryReader.ReadString());
                            currency[i].StringDivider = binaryReader.ReadString();
                            currency[i].UseInternational = System.Convert.ToBoolean(binaryReader.ReadString());
                            currency[i].UseAbbreviation = System.Convert.ToBoolean(binaryReader.ReadString());
                            currency[i].Ignore = System.Convert.ToDouble(binaryReader.ReadString());
                            currency[i].Redebit = System.Convert.ToDouble(binaryReader.ReadString());
                            if(productMajorPart >= 10) {
                                currency[i].RoundUp = System.Convert.ToBoolean(binaryReader.ReadString());
                                currency[i].RoundDown = System.Convert.ToBoolean(binaryReader.ReadString());
                            }
                            if(productMajorPart >= 11) {
                                currency[i].Default = System.Convert.ToBoolean(binaryReader.ReadString());
                            }
                        }
                    }
                    // VAT rates, countries and titles follow, again only in files up to 14: a name
                    // and a percentage, a name and a currency, and a name alone.
                    if(productMajorPart <= 14) {
                        VatCount = System.Convert.ToInt16(binaryReader.ReadString());
                        try {
                            vat = null;
                        } catch {
                        }
                        this.vat = new Ekonomi.EmailAdd.Vats[VatCount];
                        for(i = 0; i < this.vat.Length; i++) {
                            vat[i] = new EmailAdd.Vats();
                        }
                        for(i = 0; i < VatCount; i++) {
                            vat[i].Name = binaryReader.ReadString();
                            vat[i].Percentage = System.Convert.ToSingle(binaryReader.ReadString());
                        }
                        if(productMajorPart <= 14) {
                            CountryCount = System.Convert.ToInt16(binaryReader.ReadString());
                            try {
                                country = null;
                            } catch {
                            }
                            this.country = new Ekonomi.EmailAdd.Countries[CountryCount];
                            for(i = 0; i < this.country.Length; i++) {
                                country[i] = new EmailAdd.Countries();
                            }
                            for(i = 0; i < CountryCount; i++) {
                                country[i].Name = binaryReader.ReadString();
                                country[i].Currency = binaryReader.ReadString();
                            }
                            if(productMajorPart <= 14) {
                                TitleCount = System.Convert.ToInt16(binaryReader.ReadString());
                                try {
                                    title = null;
                                } catch {
                                }
                                this.title = new Ekonomi.EmailAdd.Titles[TitleCount];
                                for(i = 0; i < this.title.Length; i++) {
                                    title[i] = new EmailAdd.Titles();
                                }
                                for(i = 0; i < TitleCount; i++) {
                                    title[i].Name = binaryReader.ReadString();
                                }
                            }
                        }
                    }
                    // These four values are present in every version.
                    boolMessageValidate = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolMessageDelete = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolMessageHelp = System.Convert.ToBoolean(binaryReader.ReadString());
                    searchMaxResults = System.Convert.ToInt16(binaryReader.ReadString());
                    // The numbering, OCR, reminder, fee description and standard discount settings
                    // are read only from files up to 14.
                    if(productMajorPart <= 14) {
                        minimumOrderNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        separateOrderNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        increamentOrderNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumTicketNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentTicketNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumAgreementNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentAgreementNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumCustomerNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentCustomerNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        generateCustomerNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        minimumBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumCreditBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentCreditBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        minimumFeeNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        increamentFeeNumber = System.Convert.ToInt32(binaryReader.ReadString());
                        // The OCR values come in this order: the use flag, the three part flags,
                        // their three order numbers, then the maximum, the minimum and
                        // fillOcrNumber.
                        ocrUse = System.Convert.ToBoolean(binaryReader.ReadString());
                        ocrCustomerNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        ocrBillNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        ocrOrganisationNumber = System.Convert.ToBoolean(binaryReader.ReadString());
                        ocrCustomerNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
                        ocrBillNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
                        ocrOrganisationNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
                        maximumOcrNumber = System.Convert.ToInt16(binaryReader.ReadString());
                        minimumOcrNumber = System.Convert.ToInt16(binaryReader.ReadString());
                        fillOcrNumber = binaryReader.ReadString();
                        maxBillRemind = System.Convert.ToInt16(binaryReader.ReadString());
                        feeBillRemind = System.Convert.ToInt16(binaryReader.ReadString());
                        maxOneBillRemind = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolRebillRees = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolUpdateFeeDescription = System.Convert.ToBoolean(binaryReader.ReadString());
                        strUpdateFeeDescription = binaryReader.ReadString();
                        StandardDiscountCount = System.Convert.ToInt16(binaryReader.ReadString());
                        try {
                            standardDiscount = null;
                        } catch {
                        }
                        this.standardDiscount = new Ekonomi.EmailAdd.StandardDiscounts[StandardDiscountCount];
                        for(i = 0; i < this.standardDiscount.Length; i++) {
                            standardDiscount[i] = new EmailAdd.StandardDiscounts();
                        }
                        for(i = 0; i < StandardDiscountCount; i++) {
                            standardDiscount[i].Percent = System.Convert.ToSingle(binaryReader.ReadString());
                        }
                    }
                    // From here on, each block is read only when the major part reaches its
                    // threshold, so older files leave those fields as they were.
                    saveFileAuto = System.Convert.ToBoolean(binaryReader.ReadString());
                    saveFileResolution = System.Convert.ToInt16(binaryReader.ReadString());
                    saveFileBit = System.Convert.ToInt16(binaryReader.ReadString());
                    saveFileFormat = binaryReader.ReadString();
                    saveFileTransparent = System.Convert.ToBoolean(binaryReader.ReadString());
                    saveFileNameBill = binaryReader.ReadString();
                    saveFileNameBillRemind = binaryReader.ReadString();
                    saveFileNameCreditBill = binaryReader.ReadString();
                    saveFilePathBill = binaryReader.ReadString();
                    saveFilePathBillRemind = binaryReader.ReadString();
                    saveFilePathCreditBill = binaryReader.ReadString();
                    if(productMajorPart >= 2) {
                        saveFileNameDocumentCustomer = binaryReader.ReadString();
                        saveFileNameDocumentAgreement = binaryReader.ReadString();
                        saveFileNameDocumentCancel = binaryReader.ReadString();
                        saveFilePathDocumentCustomer = binaryReader.ReadString();
                        saveFilePathDocumentAgreement = binaryReader.ReadString();
                        saveFilePathDocumentCancel = binaryReader.ReadString();
                    }
                    if(productMajorPart >= 3) {
                        saveFileBillPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillRemindPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileCreditBillPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCustomerPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentAgreementPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCancelPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileBillRemindDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileCreditBillDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileDocumentCancelDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 13) {
                        saveFileNameOffer = binaryReader.ReadString();
                        saveFilePathOffer = binaryReader.ReadString();
                        saveFileOfferPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
                        saveFileOfferDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    boolOptimizePerformance = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolAdvancedSearchAuto = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolAdvancedSearchOpen = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolUnmarkNewAuto = System.Convert.ToBoolean(binaryReader.ReadString());
                    boolUnmarkNewDays = System.Convert.ToBoolean(binaryReader.ReadString());
                    intUnmarkNewDays = System.Convert.ToInt16(binaryReader.ReadString());
                    if(productMajorPart >= 4) {
                        boolIncludeAllSubstrings = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    maxDropDown = System.Convert.ToInt16(binaryReader.ReadString());
                    fillCustomerComboBoxes = System.Convert.ToBoolean(binaryReader.ReadString());
                    customerSearchHistory = System.Convert.ToInt16(binaryReader.ReadString());
                    if(productMajorPart >= 3) {
                        boolInsertDocumentAgreement = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentAgreementAsk = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentCancel = System.Convert.ToBoolean(binaryReader.ReadString());
                        boolInsertDocumentCancelAsk = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 4) {
                        pdfTitle = binaryReader.ReadString();
                        pdfAuthor = binaryReader.ReadString();
                        pdfSubject = binaryReader.ReadString();
                        pdfKeywords = binaryReader.ReadString();
                        pdfSecurityBill = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityBillRemind = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityCreditBill = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentAgreement = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentCustomer = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfSecurityDocumentCancel = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfUserPassword = binaryReader.ReadString();
                        pdfOwnerPassword = binaryReader.ReadString();
                        pdfEncrypted40Bit = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAccessibilityExtractContent = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAnnotations = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitAssembleDocument = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitExtractContent = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitFormsFill = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitFullQualityPrint = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitModifyDocument = System.Convert.ToBoolean(binaryReader.ReadString());
                        pdfPermitPrint = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 6) {
                        // Only "ASC", "DESC" or an empty string are kept; anything else, including
                        // a lower-case "asc", becomes empty.
                        requiredOrder = binaryReader.ReadString();
                        sqlOrderResults = requiredOrder;
                        if(sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
                            sqlOrderResults = "";
                        }
                    }
                    if(productMajorPart >= 7) {
                        emailSmptServer = binaryReader.ReadString();
                        emailPort = binaryReader.ReadString();
                        emailTimeOut = System.Convert.ToInt16(binaryReader.ReadString());
                        emailPickupDirectoryLocation = binaryReader.ReadString();
                        emailSpecifiedPickupDirectory = System.Convert.ToBoolean(binaryReader.ReadString());
                        emailFileName = binaryReader.ReadString();
                    }
                    if(productMajorPart >= 9) {
                        emailWait = System.Convert.ToInt16(binaryReader.ReadString());
                        emailMax = System.Convert.ToInt16(binaryReader.ReadString());
                    }
                    // The thresholds run 7, 9, 16, 17 and then 8, 12, 18, 19, 20, which is the
                    // order the values lie in the file, so the blocks must not be sorted by
                    // number.
                    if(productMajorPart >= 16) {
                        emailPreventSleepMode = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 17) {
                        // The e-mail user name and password go through DeCryptString, which hands
                        // them back unchanged.
                        emailUsername = DeCryptString(binaryReader.ReadString());
                        emailPassword = DeCryptString(binaryReader.ReadString());
                        emailSsl = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 8) {
                        cultureName = binaryReader.ReadString();
                        encodingCodePage = System.Convert.ToInt32(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 12) {
                        intUpdateCurrentListMax = System.Convert.ToInt32(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 18) {
                        saveFileNameTextDocument = binaryReader.ReadString();
                        saveFilePathTextDocument = binaryReader.ReadString();
                        saveFileDateTextDocument = System.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if(productMajorPart >= 19) {
                        customerSuggestCity = System.Convert.ToBoolean(binaryReader.ReadString());
                        customerAddCitiesCapital = System.Convert.ToBoolean(binaryReader.ReadString());
                        customerAddCities = System.Convert.ToBoolean(binaryReader.ReadString());
                    } else {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    if(productMajorPart >= 20) {
                        customerSuggestCountry = System.Convert.ToBoolean(binaryReader.ReadString());
                    } else {
                        // Files older than 20 likewise get customerSuggestCountry switched on.
                        customerSuggestCountry = true;
                    }
                    // Each e-mail count must lie between 1 and 9999, and a value outside that
                    // range, such as 0 or 10000, becomes 1. In files older than 9, emailWait and
                    // emailMax are not read, so the check applies to whatever they held before.
                    emailTimeOutCheck = emailTimeOut;
                    if((((emailTimeOutCheck < 1) || (emailTimeOutCheck > 9999)))) {
                        emailTimeOut = 1;
                    }
                    emailWaitCheck = emailWait;
                    if((((emailWaitCheck < 1) || (emailWaitCheck > 9999)))) {
                        emailWait = 1;
                    }
                    emailMaxCheck = emailMax;
                    if((((emailMaxCheck < 1) || (emailMaxCheck > 9999)))) {
                        emailMax = 1;
                    }
                    // On success the file is closed and the title restored before true is
                    // returned.
                    settingsStream.Close();
                    this.Text = originalText;
                    return true;
                } catch(System.Exception e) {
                    try {
                        // settingsStream can be null or already closed here, and the empty catch
                        // keeps the retry going.
                        settingsStream.Close();
                    } catch {
                    }
                    // A missing file ends the method at once with false, with no further attempts.
                    if(e is System.IO.FileNotFoundException) {
                        return false;
                    }
                    // Any other failure, such as a value that is not a number, waits
                    // timeBetweenSaveLoad milliseconds, and the next attempt reads the file again
                    // from the start.
                    System.Threading.Thread.Sleep((int) timeBetweenSaveLoad);
                } finally {
                    // ProcessStop runs after every attempt, including the one that returns, while
                    // ProcessStart ran only once before the loop.
                    ProcessStop();
                }
            }
            // This is reached only when every attempt failed with an error other than a missing
            // file.
            this.Text = originalText;
            return false;
        }
    }
}
