/*
 * Reads this form's connection, user and server settings from small binary files in the temp and
 * server directories, logs a user in against the server's users file, and holds helpers for
 * formatting prices, choosing language texts and sizing the window. The three Load methods share
 * one pattern: ProcessStart before the loop, up to five attempts 500 ms apart, ProcessStop after
 * each attempt, an immediate false when the file is missing, and an error-log entry when every
 * attempt fails. ReadUsersFile feeds both LoadUserSettings and GetDatabaseFromServer, which take
 * values by fixed position, so the file layout and these readers must keep the same order. Results
 * land in shared fields such as currentConnectionName, currentUserName, loggedInUser and
 * databaseConnection2.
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
    /// The designer, fields and helpers that the other pieces of ExportListCreditBill use; the fields have
    /// the type and start value they have in the other forms.
    /// </summary>
    public partial class ExportListCreditBill : Form
    {
        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // With 30 and 3 each step is 10. Zero or negative attempts make the whole time-out a
            // single step, which also avoids a division by zero.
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
            // A comma becomes a dot and spaces are dropped before parsing with the invariant
            // culture, so "1 234,50" reads as 1234.5. Null or text that still fails to parse
            // counts as 0.
            if (!double.TryParse((price ?? "").Replace(",", ".").Replace(" ", ""), NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                value = 0;
            }
            Currencies found = null;
            if (currency != null)
            {
                foreach (Currencies c in currency)
                {
                    // The currency may be named by its name, abbreviation or international code;
                    // the first entry that matches wins, and null entries are skipped.
                    if (c != null && (c.Name == currencyName || c.Abbreviation == currencyName || c.International == currencyName))
                    {
                        found = c;
                        break;
                    }
                }
            }
            // A negative Decimals is clamped to 0 so that the "F" format below stays valid.
            int decimals = found == null ? 2 : Math.Max((int)found.Decimals, 0);
            if (round && found != null && found.Round > 0)
            {
                // Example with Round 0.5 and value 12.3: steps is 24.6, which gives 25 and so 12.5
                // by default or with RoundUp, and 24 and so 12.0 with RoundDown. RoundUp is tested
                // first, so it wins when both flags are set.
                double steps = value / found.Round;
                steps = found.RoundUp ? Math.Ceiling(steps) : found.RoundDown ? Math.Floor(steps) : Math.Round(steps, MidpointRounding.AwayFromZero);
                value = steps * found.Round;
            }
            // A second rounding to the currency's decimals, away from zero, so that 2.345 with two
            // decimals shows as 2.35. "F" formatting uses the current culture's decimal separator,
            // even though the input accepted either separator.
            string text = Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals);
            if (showCurrency && found != null)
            {
                // Suffix puts the abbreviation after the amount with one space between; otherwise
                // it goes before.
                text = found.Suffix ? text + " " + found.Abbreviation : found.Abbreviation + " " + text;
            }
            return text;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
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
            // A null word also reads as false, because string.Equals returns false for null.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            foreach (string[] values in ReadUsersFile(false))
            {
                // The connection name must match exactly, including case, unlike the user name in
                // LoadUserSettings.
                if (values[0] == EnCryptString(connectionName))
                {
                    databaseConnection2 = new DatabaseConnections();
                    databaseConnection2.Name = DeCryptString(values[0]);
                    databaseConnection2.FileName = DeCryptString(values[1]);
                    databaseConnection2.DataSource = DeCryptString(values[2]);
                    databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
                    databaseConnection2.UserInstance = DeCryptBool(values[4]);
                    // Text in the time-out slot that is not a number throws a FormatException out
                    // of this method; nothing here catches it.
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
            // The advanced setting only takes effect when it also names a file; otherwise
            // Users.bin in serverDirectory is read. serverDirectory is joined by plain
            // concatenation, so it must end with a separator.
            string fileName = useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
            try
            {
                // The using block closes the reader and its stream on every path, including the
                // early returns.
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    // A file without the "Users" header string yields an empty list.
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    for (int part = 0; part < 2; part++)
                    {
                        // Each count is stored as a string, so text that is not a number ends the
                        // read through the catch below.
                        int count = Convert.ToInt32(reader.ReadString());
                        for (int i = 0; i < count; i++)
                        {
                            string[] values = new string[part == 0 ? 44 : 6];
                            for (int j = 0; j < values.Length; j++)
                            {
                                values[j] = reader.ReadString();
                            }
                            // Users are always read, even when only connections are wanted,
                            // because the connections come after them in the stream. Each part
                            // keeps only the entries it was asked for.
                            if (users == (part == 0))
                            {
                                list.Add(values);
                            }
                        }
                        // When users are wanted, reading stops after the first part.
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
            // After a read error the list keeps the entries that were completed before the
            // failure.
            return list;
        }

        /// <summary>
        /// The caption of a message box, picked from its text: a question (ending in "?") gets
        /// strStandard_QuestionMessage, any other text strStandard_Message.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing whitespace is trimmed first so that a question ending in "? " still counts
            // as a question.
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
            // The culture is read on each call, so a change to CurrentUICulture shows on the next
            // call.
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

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
                    // tempDirectory is joined by concatenation, so it must end with a separator.
                    // Only the first string in the file is read.
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    this.currentConnectionName = this.DeCryptString(new BinaryReader(fileStream).ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file means no saved connection: false at once, with no retry and
                    // no log entry. A missing directory throws a different exception and goes to
                    // the retry branch instead.
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream may still be null, or may hold the stream of an earlier
                        // attempt. Any exception from Close is swallowed so that the retry can go
                        // ahead.
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    // The finally also runs when an attempt returns, so ProcessStop runs once per
                    // attempt while ProcessStart ran only once.
                    ProcessStop();
                }
                num++;
            }
            // Reached only after five failed attempts, roughly 2.5 seconds of waiting in total.
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // When licenseType is 11, fixed values are used and no file is read. currentServer,
            // the TCP address and port, and the TCP time-out fields keep whatever they held
            // before.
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
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // Nine strings are read in a fixed order: local flag, server, time-out, key,
                    // TCP flag, IP address, port, TCP time-out, TCP attempts. The file must be
                    // written in the same order.
                    this.boolLocalServer = this.DeCryptBool(binaryReader.ReadString());
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(binaryReader.ReadString());
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(binaryReader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(binaryReader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(binaryReader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(binaryReader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    // The increment is computed only after both the TCP time-out and the attempt
                    // count have been read.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    DateTime now = DateTime.Now;
                    // Unlike the other Load methods, a missing server file is written to the error
                    // log before returning false.
                    SaveErrorLogEntry(now, string.Concat(fileNotFoundException.Message), "");
                    return false;
                }
                catch (Exception ex)
                {
                    DateTime now = DateTime.Now;
                    // Every failed attempt writes its own entry, so a full failure logs up to six
                    // entries, counting the final one.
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
                    // UI.tmp holds the user name followed by the password.
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file returns false at once, without logging.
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
            // Reached only when all five attempts have failed.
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
            foreach (string[] values in ReadUsersFile(true))
            {
                // The user name is compared ignoring case, but the password, stored in the third
                // slot, must match exactly.
                if (!string.Equals(values[0], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) || values[2] != EnCryptString(password))
                {
                    continue;
                }
                int i = 0;
                // i is shared by both lambdas and by the values[i++] reads, so each read consumes
                // the next slot. The order of the statements below therefore defines the file
                // layout.
                Func<string> next = () => DeCryptString(values[i++]);
                // Each access right is stored as a number and converted by ConvertToUserAccess;
                // text that is not a number throws out of this method.
                Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
                Users2 user = new Users2();
                user.UserName = next(); user.FullName = next(); user.Password = next();
                // PasswordCriteria and Admin fill slots 3 and 4.
                user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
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
                // The count ends at 44: 5 identity slots, 5 for customers, 4 for templates, 5 each
                // for orders, bills and payments, 4 each for verifications, companies and tickets,
                // and these final 3 flags.
                user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
                loggedInUser = user;
                EnsureFullRightsForAdmin();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The message text is picked by selectedLanguage; any code other than "en", "no", "de" or
        /// "fi", including "", gets the Swedish text.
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
            MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Returns the digits of the text in their order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            string numbers = "";
            // Only the ASCII digits 0 to 9 are kept; null gives "".
            foreach (char c in text ?? "")
            {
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
            Size OriginalSize = form.Size;
            // The target size is the current size plus autoScaleExtraX and autoScaleExtraY.
            // Calling this again grows the window again, because each call starts from the size
            // the window has at that moment.
            var screenSize = new Point(Convert.ToInt32(autoScaleExtraX) + OriginalSize.Width, Convert.ToInt32(autoScaleExtraY) + OriginalSize.Height);
            var windowSize = new Size(screenSize);
            try
            {
                // The maximum is set first so that the following Size assignment is not clamped by
                // an older, smaller maximum. Each of the three steps has its own try, so one
                // failure does not skip the rest. Once all three are set, the window is fixed at
                // the target size.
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
                form.MinimumSize = windowSize;
            }
            catch (Exception)
            {
            }
        }

        private const float cmPerInch = 2.54f;

        /// <summary>
        /// Each field's position list (comboBoxX beside checkBoxX) offers the column numbers 1 to N
        /// for the N fields, which ValidateComboBoxes picks from; no piece adds them.
        /// </summary>
        private void AddPositionNumbers()
        {
            List<ComboBox> positions = new List<ComboBox>();
            foreach (Control checkBox in AllControls(this))
            {
                if (checkBox is CheckBox && checkBox.Name.StartsWith("checkBox"))
                {
                    // Substring(8) removes "checkBox", so checkBox3 is paired with comboBox3. The
                    // search covers nested controls, and a pair is used only when exactly one
                    // ComboBox has that name.
                    Control[] found = this.Controls.Find("comboBox" + checkBox.Name.Substring(8), true);
                    if (found.Length == 1 && found[0] is ComboBox)
                    {
                        positions.Add((ComboBox)found[0]);
                    }
                }
            }
            foreach (ComboBox comboBox in positions)
            {
                // Every list gets the same numbers, so five pairs give each list "1" to "5". Items
                // are appended, not replaced, so a second call would add them again.
                for (int i = 1; i <= positions.Count; i++)
                {
                    comboBox.Items.Add(i.ToString());
                }
            }
        }

        /// <summary>
        /// Depth-first: each control comes before its own children, across the whole tree below the
        /// parent.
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
    }
}
