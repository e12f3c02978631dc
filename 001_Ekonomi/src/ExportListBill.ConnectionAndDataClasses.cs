/*
 * Gives the export list form its shared plumbing: the constructor builds the designer controls and
 * then fills the position lists that sit beside the field check boxes. A set of loaders reads the
 * server information, the current connection and user, and the user rights from binary files into
 * the form's fields. The three small-file loaders make up to five read attempts half a second
 * apart, wrap them in ProcessStart and ProcessStop, and log through SaveErrorLogEntry.
 * LoadUserSettings and GetDatabaseFromServer both walk the server's users file through
 * ReadUsersFile. ConvertToPrice formats amounts from the currency list, the nested record classes
 * hold settings data with field-by-field Copy methods, and SetSelectedLanguage and the message
 * helpers pick texts by a language code.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The designer, fields and helpers that the other pieces of ExportListBill use; the fields have
    /// the type and start value they have in the other forms.
    /// </summary>
    public partial class ExportListBill : Form
    {
        /// <summary>
        /// The order of the steps matters here: InitializeComponent has to create the designer
        /// controls first, because AddPositionNumbers finds its check boxes and combo boxes by
        /// walking the live control tree.
        /// </summary>
        public ExportListBill()
        {
            InitializeComponent();
            // Dispose disposes timerWait, which no piece creates.
            timerWait = new System.Windows.Forms.Timer();
            // Runs last so that every designer control already exists. A combo box added to the
            // form after this call would get no numbers.
            AddPositionNumbers();
        }

        /// <summary>
        /// Each field's position list (comboBoxX beside checkBoxX) offers the column numbers 1 to N
        /// for the N fields, which ValidateComboBoxes picks from; no piece adds them.
        /// </summary>
        private void AddPositionNumbers()
        {
            // The matched combo boxes are collected first so that their total N is known before
            // any list is filled. Filling each list during the search would give the early boxes
            // shorter ranges than the later ones.
            List<ComboBox> positions = new List<ComboBox>();
            foreach (Control checkBox in AllControls(this))
            {
                // The part of the name after the eight characters of "checkBox" names the partner
                // box. For example, checkBoxCity pairs with comboBoxCity. Other check boxes and
                // other controls are passed over.
                if (checkBox is CheckBox && checkBox.Name.StartsWith("checkBox"))
                {
                    // Find with true also searches nested containers, so a combo box inside a
                    // group box is found. A check box is skipped when no control has the partner
                    // name, when more than one does, or when the match is not a ComboBox.
                    Control[] found = this.Controls.Find("comboBox" + checkBox.Name.Substring(8), true);
                    if (found.Length == 1 && found[0] is ComboBox)
                    {
                        positions.Add((ComboBox)found[0]);
                    }
                }
            }
            foreach (ComboBox comboBox in positions)
            {
                // With three pairs, each list gets "1", "2" and "3" as strings. The items are
                // appended to whatever the list already holds.
                for (int i = 1; i <= positions.Count; i++)
                {
                    comboBox.Items.Add(i.ToString());
                }
            }
        }

        /// <summary>
        /// Walks the tree depth first and lists each control before its own children. The result
        /// holds every descendant but not parent itself, and a control with no children gives an
        /// empty list.
        /// </summary>
        private static List<Control> AllControls(Control parent)
        {
            List<Control> controls = new List<Control>();
            foreach (Control control in parent.Controls)
            {
                controls.Add(control);
                controls.AddRange(AllControls(control));
            }
            return controls;
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // With serverTimeOutTcp 30 and serverAttemptsTcp 3 the increment is 10. When attempts
            // is zero or negative the whole time-out is used as the step, which also avoids a
            // division by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Formats a price as the named currency of the settings shows it: with its number of
        /// decimals and, when round is true, rounded to its Round step (up or down where RoundUp or
        /// RoundDown is set); showCurrency adds its abbreviation before or after (Suffix). An
        /// unknown currency formats with two decimals.
        /// </summary>
        private string ConvertToPrice(string currencyName, string price, bool round, bool showCurrency)
        {
            double value;
            // Commas become points and spaces are dropped before parsing with the invariant
            // culture, so "1 234,50" reads as 1234.5. Null text or text that still fails to parse
            // counts as 0, so the method never throws on bad input.
            if (!double.TryParse((price ?? "").Replace(",", ".").Replace(" ", ""), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                value = 0;
            }
            // A currency matches on its Name, its Abbreviation or its International code, and the
            // first match in list order wins. Null entries are skipped, and a null currency list
            // leaves found null, which means the two-decimal fallback applies.
            Currencies found = null;
            if (currency != null)
            {
                foreach (Currencies c in currency)
                {
                    if (c != null && (c.Name == currencyName || c.Abbreviation == currencyName || c.International == currencyName))
                    {
                        found = c;
                        break;
                    }
                }
            }
            // A negative Decimals value is clamped to 0, so the "F" format string below is always
            // valid.
            int decimals = found == null ? 2 : Math.Max((int)found.Decimals, 0);
            // Rounds to a multiple of Round. For 123.4 with Round 0.5 there are 246.8 steps: the
            // default rounds to the nearest step (247) and gives 123.5, RoundUp also gives 247 and
            // 123.5, and RoundDown gives 246 and 123.0. RoundUp is tested first, so it wins when
            // both flags are set. A Round of zero or less skips this step.
            if (round && found != null && found.Round > 0)
            {
                double steps = value / found.Round;
                steps = found.RoundUp ? Math.Ceiling(steps) : found.RoundDown ? Math.Floor(steps) : Math.Round(steps, MidpointRounding.AwayFromZero);
                value = steps * found.Round;
            }
            // A second rounding to the number of decimals also goes away from zero: 12.5 with 0
            // decimals gives "13" and -12.5 gives "-13". ToString("F…") uses the current culture,
            // so the decimal separator in the text follows that culture and not the invariant one
            // used for parsing.
            string text = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals);
            if (showCurrency && found != null)
            {
                // With the abbreviation SEK and a point as separator, Suffix true gives "123.50
                // SEK" and Suffix false gives "SEK 123.50". An unknown currency gets no
                // abbreviation even when showCurrency is true.
                text = found.Suffix ? text + " " + found.Abbreviation : found.Abbreviation + " " + text;
            }
            return text;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // Because the stored form equals the plain text, comparisons such as values[0] ==
            // EnCryptString(connectionName) come down to comparing the plain strings.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // A null or empty stored value reads as false, because string.Equals accepts null.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The users file is read again on each call, and only its connection records (six
            // values each) are searched. The first record whose name matches exactly, case
            // included, is used.
            foreach (string[] values in ReadUsersFile(false))
            {
                if (values[0] == EnCryptString(connectionName))
                {
                    // Only six values are stored per connection. WindowsAuthentication, Username,
                    // Password and UseUserForSQLAuth therefore keep the DatabaseConnections
                    // constructor defaults.
                    databaseConnection2 = new DatabaseConnections();
                    databaseConnection2.Name = DeCryptString(values[0]);
                    databaseConnection2.FileName = DeCryptString(values[1]);
                    databaseConnection2.DataSource = DeCryptString(values[2]);
                    databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
                    databaseConnection2.UserInstance = DeCryptBool(values[4]);
                    // A time-out that is not a number that fits a short makes Convert.ToInt16
                    // throw, and nothing here catches it, so the exception reaches the caller.
                    databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The users (44 values each) or the database connections (6 values each) of the server's
        /// users file, in the layout UserSettings writes: "Users", the number of users and their
        /// values, then the number of connections and theirs. A file that can't be read gives none.
        /// </summary>
        private List<string[]> ReadUsersFile(bool users)
        {
            List<string[]> list = new List<string[]>();
            // The advanced settings path is used only when it is turned on and not empty.
            // Otherwise the file is Users.bin in serverDirectory, which is expected to end with a
            // separator because it is joined by plain concatenation.
            string fileName = useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    // A file that does not start with the "Users" marker gives an empty list.
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    // Part 0 holds the users and part 1 holds the connections. Each part starts
                    // with its record count, which is stored as a string.
                    for (int part = 0; part < 2; part++)
                    {
                        int count = Convert.ToInt32(reader.ReadString());
                        for (int i = 0; i < count; i++)
                        {
                            // A user record has 44 strings and a connection record has 6, so the
                            // record size depends on the part.
                            string[] values = new string[part == 0 ? 44 : 6];
                            for (int j = 0; j < values.Length; j++)
                            {
                                values[j] = reader.ReadString();
                            }
                            // The strings are length-prefixed and read in sequence, so every user
                            // record has to be read even when only connections are wanted; that is
                            // how the reader gets to part 1. Records of the part not asked for are
                            // simply dropped.
                            if (users == (part == 0))
                            {
                                list.Add(values);
                            }
                        }
                        // When users are wanted, reading stops after part 0, so a damaged
                        // connection section cannot affect the user list.
                        if (users)
                        {
                            return list;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any failure, such as a missing file, a truncated record or a count that is not a
            // number, ends the read. Records already added stay in the list, so a file cut off
            // partway gives the records that were read before the break.
            return list;
        }

        /// <summary>
        /// The caption of a message box, picked from its text: a question (ending in "?") gets
        /// strStandard_QuestionMessage, any other text strStandard_Message.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // TrimEnd makes "Continue? " count as a question. A null message gets the plain
            // message caption.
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
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // Norwegian Bokmål ("nb"), Nynorsk ("nn") and the general "no" all select the
                // Norwegian texts.
                case "nb": case "nn": case "no": return "no";
                // A German culture reports "de" but falls through to the default and gets the
                // Swedish texts; only "da" produces the code "de".
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// Reads the first string of CI.tmp in tempDirectory into currentConnectionName. A missing
        /// file returns false at once, without a log entry. Any other failure is retried after 500
        /// ms, up to five attempts, and only then is a log entry written. ProcessStart runs once
        /// before the loop, and the finally runs ProcessStop after each attempt, the attempts that
        /// return included.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    this.currentConnectionName = this.DeCryptString(new BinaryReader(fileStream).ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (Exception ex)
                {
                    // fileStream is still null when the FileStream constructor itself threw, for
                    // example on a locked file. The empty catch absorbs the error from Close so
                    // that the retry still happens.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    // Five attempts with a 500 ms pause after each failure add up to about 2.5
                    // seconds of waiting before the failure is logged.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the server settings from SI.bin in serverDirectory. When licenseType is 11, no
        /// file is read: the method sets a local server, a 20 second time-out and a fixed key,
        /// turns TCP off, and leaves currentServer and the other TCP fields as they are.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            if (this.licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    // Nine strings are read in this order: local flag, server, time-out, key, TCP
                    // flag, TCP address, port, TCP time-out and TCP attempts. The order has to
                    // match the order the file was written in, or every later field is read from
                    // the wrong value.
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    this.boolLocalServer = this.DeCryptBool(binaryReader.ReadString());
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(binaryReader.ReadString());
                    // If a conversion throws partway through, the fields assigned before it keep
                    // their new values while the later ones keep their old values, and the attempt
                    // is retried.
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(binaryReader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(binaryReader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(binaryReader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(binaryReader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    // Has to run after serverTimeOutTcp and serverAttemptsTcp are both read,
                    // because the increment is derived from those two values.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    // Unlike the connection and user loaders, a missing SI.bin is logged with the
                    // exception message before returning false.
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(fileNotFoundException.Message), "");
                    return false;
                }
                catch (Exception ex)
                {
                    // Every other failure is logged on each attempt, so five failed attempts leave
                    // five entries plus the final summary entry.
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(ex.Message), "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads currentUserName and then currentUserPassword from UI.tmp in tempDirectory, with
        /// the same handling as LoadCurrentConnection: a missing file returns false without a log
        /// entry, and other failures get five attempts 500 ms apart before one log entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            // The user name is compared without regard to case, but the password has to match
            // exactly. The first user record that matches both is used.
            foreach (string[] values in ReadUsersFile(true))
            {
                if (!string.Equals(values[0], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) || values[2] != EnCryptString(password))
                {
                    continue;
                }
                // i is captured by both lambdas, so each call to next() or access() consumes the
                // next stored value. The order of the assignments below therefore has to follow
                // the order in the file.
                int i = 0;
                Func<string> next = () => DeCryptString(values[i++]);
                Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
                Users2 user = new Users2();
                user.UserName = next(); user.FullName = next(); user.Password = next();
                // The assignments consume 5 + 5 + 4 + 5 + 5 + 5 + 4 + 4 + 4 + 3 = 44 values,
                // exactly one record, so adding a stored field also means changing the record size
                // of 44 in ReadUsersFile.
                user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
                // The Document and Offer rights and the flags after Backup are not stored, so they
                // keep the Users2 defaults of None, false and 1 unless the admin step below
                // changes them. A stored number that is not valid makes Convert throw out of this
                // method.
                user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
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
                loggedInUser = user;
                // Called only after loggedInUser already holds the newly loaded user.
                EnsureFullRightsForAdmin();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Chooses the text from the selectedLanguage field. Any code that is not "en", "no", "de"
        /// or "fi", the empty code included, gets the Swedish text.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string str;
            if (this.selectedLanguage == "en")
            {
                str = "Unable to connect to the server.";
            }
            else if (this.selectedLanguage == "no")
            {
                str = "Kan ikke koble til serveren.";
            }
            else if (this.selectedLanguage == "de")
            {
                str = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (this.selectedLanguage != "fi")
            {
                str = "Det g\u00e5r inte att ansluta till servern.";
            }
            else
            {
                str = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            // Each of these texts ends in a full stop, so GetMessageTitle always gives
            // strStandard_Message as the caption here.
            MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Returns the digits of the text in their order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            string numbers = "";
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits 0 to 9 are kept, so "12-34 5" becomes "12345". Digits from
                // other scripts, which char.IsDigit would accept, are dropped. A null text gives
                // "".
                if (c >= '0' && c <= '9')
                {
                    numbers += c;
                }
            }
            return numbers;
        }

        /// <summary>
        /// Storlekar och annat för fönstret
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Adds autoScaleExtraX and autoScaleExtraY to the form's current size: 400 × 300 with
            // extras of 16 and 39 gives 416 × 339. The maximum, the size and the minimum are all
            // set to that value, which fixes the window at that size.
            Size OriginalSize = form.Size;
            var screenSize = new Point(Convert.ToInt32(autoScaleExtraX) + OriginalSize.Width, Convert.ToInt32(autoScaleExtraY) + OriginalSize.Height);
            var windowSize = new Size(screenSize);
            try
            {
                // The maximum is set first so that the larger Size is not clamped by an older,
                // smaller maximum. The minimum is set last, once the size has been reached.
                form.MaximumSize = windowSize;
            }
            catch (Exception)
            {
            }
            // Each step has its own try, so a failure in one step still lets the other steps run.
            try
            {
                form.Size = windowSize;
            }
            catch (Exception)
            {
            }
            try
            {
                form.MinimumSize = windowSize;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A backup job record. Copy overwrites every field from another instance, which makes two
        /// objects equal without sharing a reference.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;
            public Backups()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.Folder = defaultValue;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }
            public void Copy(Backups copy)
            {
                this.Name = copy.Name;
                this.Folder = copy.Folder;
                this.Frequency = copy.Frequency;
                this.Overwrite = copy.Overwrite;
                this.Message = copy.Message;
                this.Database = copy.Database;
                this.Settings = copy.Settings;
                this.Users = copy.Users;
                this.DatabaseNumber = copy.DatabaseNumber;
            }
        }

        /// <summary>
        /// Pairs a country name with the name of a currency.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.Currency = defaultValue;
            }
            public void Copy(Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// ConvertToPrice looks a currency up by Name, Abbreviation or International code and uses
        /// its Decimals, Round, RoundUp, RoundDown, Suffix and Abbreviation. With the defaults and
        /// rounding turned on, 12.4 is rounded to whole units and becomes "12.00" with the
        /// abbreviation after it.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;
            /// <summary>
            /// The defaults are a suffix abbreviation, two decimals, a rounding step of 1.0 and
            /// neither rounding direction forced, so default rounding goes to the nearest whole
            /// unit.
            /// </summary>
            public Currencies()
            {
                string defaultValue = "";
                this.International = defaultValue;
                this.Name = defaultValue;
                this.Abbreviation = defaultValue;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1.0;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.0;
                this.Redebit = 0.0;
            }
            public void Copy(Currencies copy)
            {
                this.International = copy.International;
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
                this.Suffix = copy.Suffix;
                this.Decimals = copy.Decimals;
                this.Default = copy.Default;
                this.Round = copy.Round;
                this.RoundUp = copy.RoundUp;
                this.RoundDown = copy.RoundDown;
                this.Divider = copy.Divider;
                this.StringDivider = copy.StringDivider;
                this.UseInternational = copy.UseInternational;
                this.UseAbbreviation = copy.UseAbbreviation;
                this.Ignore = copy.Ignore;
                this.Redebit = copy.Redebit;
            }
        }

        /// <summary>
        /// GetDatabaseFromServer fills Name, FileName, DataSource, IntegratedSecurity, UserInstance
        /// and ConnectTimeOut. The other four fields come only from these defaults or from Copy.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;
            /// <summary>
            /// By default there are no credentials, Windows and integrated authentication are on,
            /// and ConnectTimeOut is 30.
            /// </summary>
            public DatabaseConnections()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.FileName = defaultValue;
                this.DataSource = defaultValue;
                this.WindowsAuthentication = true;
                this.Username = defaultValue;
                this.Password = defaultValue;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }
            public void Copy(DatabaseConnections copy)
            {
                this.Name = copy.Name;
                this.FileName = copy.FileName;
                this.DataSource = copy.DataSource;
                this.WindowsAuthentication = copy.WindowsAuthentication;
                this.Username = copy.Username;
                this.Password = copy.Password;
                this.IntegratedSecurity = copy.IntegratedSecurity;
                this.UserInstance = copy.UserInstance;
                this.ConnectTimeOut = copy.ConnectTimeOut;
                this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }

        /// <summary>
        /// A named page size given by its X and Y extents.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;
            public DocumentSize()
            {
                this.X = 0.0;
                this.Y = 0.0;
                this.Name = "";
            }
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Pairs a table name with its display name. Unlike the other records it has no Copy
        /// method.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.ShowName = defaultValue;
            }
        }

        private class PriceGroup
        {
            public string Name;
            public PriceGroup()
            {
                this.Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A single discount percentage, stored as a float.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;
            public StandardDiscounts()
            {
                this.Percent = 0;
            }
            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// A payment term: a number of days with a name.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }
            public void Copy(Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        private class Titles
        {
            public string Name;
            public Titles()
            {
                this.Name = "";
            }
            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.Abbreviation = defaultValue;
            }
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// A smaller user record with one short value per area. Copy assigns each of its ten
        /// fields, though not in declaration order.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;
            public Users()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.Password = defaultValue;
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }
            public void Copy(Users copy)
            {
                this.Name = copy.Name;
                this.Password = copy.Password;
                this.Customer = copy.Customer;
                this.Administrator = copy.Administrator;
                this.Product = copy.Product;
                this.Order = copy.Order;
                this.Bill = copy.Bill;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
            }
        }

        /// <summary>
        /// The full rights record that LoadUserSettings fills. It has more fields than the users
        /// file stores, so the fields that are not read keep these constructor values.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            public bool LogSelect;
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogExport;
            public bool LogPrint;
            public bool LogEmail;
            /// <summary>
            /// Every right starts at UserAccess.None, every flag at false and every search limit at
            /// 1, so a freshly built user has no rights until values are assigned.
            /// </summary>
            public Users2()
            {
                string defaultValue = "";
                this.UserName = defaultValue;
                this.FullName = defaultValue;
                this.Password = defaultValue;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;
                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;
                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;
                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;
                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
                this.OfferMaxSearchResults = 1;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
                this.BackupRemote = false;
                this.PrintTemplate = false;
                this.MassUpdate = false;
                this.Export = false;
                this.Email = false;
                this.ChangePassword = false;
                this.LogSelect = false;
                this.LogMultiSelect = false;
                this.LogUpdate = false;
                this.LogMultiUpdate = false;
                this.LogInsert = false;
                this.LogMultiInsert = false;
                this.LogDelete = false;
                this.LogMultiDelete = false;
                this.LogExport = false;
                this.LogPrint = false;
                this.LogEmail = false;
            }
            /// <summary>
            /// Copies field by field, which gives a separate record with the same rights.
            /// </summary>
            public void Copy(Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;
                this.CustomerRead = copy.CustomerRead;
                this.CustomerSaveNew = copy.CustomerSaveNew;
                this.CustomerSaveChanges = copy.CustomerSaveChanges;
                this.CustomerDelete = copy.CustomerDelete;
                this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                this.TemplateRead = copy.TemplateRead;
                this.TemplateSaveNew = copy.TemplateSaveNew;
                this.TemplateSaveChanges = copy.TemplateSaveChanges;
                this.TemplateDelete = copy.TemplateDelete;
                this.OrderRead = copy.OrderRead;
                this.OrderSaveNew = copy.OrderSaveNew;
                this.OrderSaveChanges = copy.OrderSaveChanges;
                this.OrderDelete = copy.OrderDelete;
                this.OrderMaxSearchResults = copy.OrderMaxSearchResults;
                this.BillRead = copy.BillRead;
                this.BillSaveNew = copy.BillSaveNew;
                this.BillSaveChanges = copy.BillSaveChanges;
                this.BillDelete = copy.BillDelete;
                this.BillMaxSearchResults = copy.BillMaxSearchResults;
                this.PaymentRead = copy.PaymentRead;
                this.PaymentSaveNew = copy.PaymentSaveNew;
                this.PaymentSaveChanges = copy.PaymentSaveChanges;
                this.PaymentDelete = copy.PaymentDelete;
                this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                this.VerificationRead = copy.VerificationRead;
                this.VerificationSaveNew = copy.VerificationSaveNew;
                this.VerificationSaveChanges = copy.VerificationSaveChanges;
                this.VerificationDelete = copy.VerificationDelete;
                this.CompanyRead = copy.CompanyRead;
                this.CompanySaveNew = copy.CompanySaveNew;
                this.CompanySaveChanges = copy.CompanySaveChanges;
                this.CompanyDelete = copy.CompanyDelete;
                this.TicketRead = copy.TicketRead;
                this.TicketSaveNew = copy.TicketSaveNew;
                this.TicketSaveChanges = copy.TicketSaveChanges;
                this.TicketDelete = copy.TicketDelete;
                this.DocumentRead = copy.DocumentRead;
                this.DocumentSaveNew = copy.DocumentSaveNew;
                this.DocumentSaveChanges = copy.DocumentSaveChanges;
                this.DocumentDelete = copy.DocumentDelete;
                this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                this.OfferRead = copy.OfferRead;
                this.OfferSaveNew = copy.OfferSaveNew;
                this.OfferSaveChanges = copy.OfferSaveChanges;
                this.OfferDelete = copy.OfferDelete;
                this.OfferMaxSearchResults = copy.OfferMaxSearchResults;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
                this.BackupRemote = copy.BackupRemote;
                this.PrintTemplate = copy.PrintTemplate;
                this.MassUpdate = copy.MassUpdate;
                this.Export = copy.Export;
                this.Email = copy.Email;
                this.ChangePassword = copy.ChangePassword;
                this.LogSelect = copy.LogSelect;
                this.LogMultiSelect = copy.LogMultiSelect;
                this.LogUpdate = copy.LogUpdate;
                this.LogMultiUpdate = copy.LogMultiUpdate;
                this.LogInsert = copy.LogInsert;
                this.LogMultiInsert = copy.LogMultiInsert;
                this.LogDelete = copy.LogDelete;
                this.LogMultiDelete = copy.LogMultiDelete;
                this.LogExport = copy.LogExport;
                this.LogPrint = copy.LogPrint;
                this.LogEmail = copy.LogEmail;
            }
        }

        /// <summary>
        /// A named VAT rate with its percentage.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;
            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }
            public void Copy(Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }


        /// <summary>
        /// Sets the captions from a language code, as the credit bill export list does for the
        /// same boxes; the boxes only bills have keep their designer text.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The codes follow GetSelectedLanguage, but there is no "fi" branch, so Finnish falls
            // to the Swedish captions here, while NoConnectionToServerMessage has a Finnish text.
            if (selectedLanguage == "en")
            {
                this.checkBoxBilled.Text = "Finalised";
                this.checkBoxCurrency.Text = "Currency";
                this.checkBoxAccounted.Text = "Accounted";
                this.checkBoxBillDate.Text = "Invoce date";
                this.checkBoxBillNumber.Text = "Invoice number";
                this.checkBoxTerminated.Text = "Terminated";
                this.checkBoxPriceIncl.Text = "Amount (incl VAT)";
                this.checkBoxPriceExcl.Text = "Amount (excl VAT)";
                this.checkBoxCountry.Text = "Country";
                this.checkBoxCity.Text = "City";
                this.checkBoxZipCode.Text = "Zip code";
                this.checkBoxAddress2.Text = "Address 2";
                this.checkBoxAddress1.Text = "Address 1";
                this.checkBoxName.Text = "Customer name";
                this.checkBoxCustomerNumber.Text = "Customer number";
                this.buttonCancel.Text = "Cancel";
                this.buttonOK.Text = "OK";
                this.groupBoxFile.Text = "File format";
                this.labelTextType.Text = "Delineate";
                this.labelFileType.Text = "File type";
                this.labelDataType.Text = "Type";
                this.checkBoxOrganisationNumber.Text = "Organisation number";
                this.Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                this.checkBoxBilled.Text = "Fullført";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bokførd";
                this.checkBoxBillDate.Text = "Fakturadato";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxTerminated.Text = "Avlyst";
                this.checkBoxPriceIncl.Text = "Beløp (ink MVA)";
                this.checkBoxPriceExcl.Text = "Beløp (eks MVA)";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxCity.Text = "By";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxAddress2.Text = "Adresse 2";
                this.checkBoxAddress1.Text = "Adresse 1";
                this.checkBoxName.Text = "Kundenavn";
                this.checkBoxCustomerNumber.Text = "Kundenummer";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgrense";
                this.labelFileType.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxOrganisationNumber.Text = "Organisasjonsnummer";
                this.Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                // The "de" code carries the Danish captions.
                this.checkBoxBilled.Text = "Afsluttet";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bogført";
                this.checkBoxBillDate.Text = "Fakturadato";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxTerminated.Text = "Annuleret";
                this.checkBoxPriceIncl.Text = "Beløb (ink moms)";
                this.checkBoxPriceExcl.Text = "Beløb (eks moms)";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxCity.Text = "By";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxAddress2.Text = "Adresse 2";
                this.checkBoxAddress1.Text = "Adresse 1";
                this.checkBoxName.Text = "Kundenavn";
                this.checkBoxCustomerNumber.Text = "kundenummer";
                this.buttonCancel.Text = "Afbryd";
                this.buttonOK.Text = "OK";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Afgrænse";
                this.labelFileType.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
                this.Text = "Eksport liste";
            }
            //default is sv-SE
            else
            {
                // Any other code, "" and "fi" included, gets these Swedish captions.
                this.checkBoxBilled.Text = "Slutförd";
                this.checkBoxCurrency.Text = "Valuta";
                this.checkBoxAccounted.Text = "Bokförd";
                this.checkBoxBillDate.Text = "Fakturadatum";
                this.checkBoxBillNumber.Text = "Fakturanummer";
                this.checkBoxTerminated.Text = "Makulerad";
                this.checkBoxPriceIncl.Text = "Belopp (inkl moms)";
                this.checkBoxPriceExcl.Text = "Belopp (exkl moms)";
                this.checkBoxCountry.Text = "Land";
                this.checkBoxCity.Text = "Ort";
                this.checkBoxZipCode.Text = "Postnummer";
                this.checkBoxAddress2.Text = "Adress 2";
                this.checkBoxAddress1.Text = "Adress 1";
                this.checkBoxName.Text = "Kundnamn";
                this.checkBoxCustomerNumber.Text = "Kundnummer";
                this.buttonCancel.Text = "Avbryt";
                this.buttonOK.Text = "OK";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgränsa";
                this.labelFileType.Text = "Filtyp";
                this.labelDataType.Text = "Typ";
                this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
                this.Text = "Exportera lista";
            }
        }
    }
}
