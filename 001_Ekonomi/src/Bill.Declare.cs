using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The constructor and the helpers that Bill's pieces call, as the other forms have them.
    /// </summary>
    public partial class Bill
    {
        public Bill()
        {
            // Both are readonly and set nowhere else; randNum numbers new records, timerWait is
            // disposed with the form.
            randNum = new Random();
            timerWait = new System.Windows.Forms.Timer();
            InitializeComponent();
            // The dialogs Bill opens, whose fields Form1 and Bill's load set.
            BillExceptionForm = new BillException();
            MonthsForm = new Months();
            CustomerSearchForm = new CustomerSearch();
            WaitForm = new Wait();
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text of this form writes it: yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form writes it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The server program's window is hidden by that program (EEsrv.exe, outside this
        /// project); there is nothing of it to hide from here.
        /// </summary>
        private void HideServer()
        {
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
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
                if (values[0] == EnCryptString(connectionName))
                {
                    databaseConnection2 = new DatabaseConnections();
                    databaseConnection2.Name = DeCryptString(values[0]);
                    databaseConnection2.FileName = DeCryptString(values[1]);
                    databaseConnection2.DataSource = DeCryptString(values[2]);
                    databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
                    databaseConnection2.UserInstance = DeCryptBool(values[4]);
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
            string fileName = useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    for (int part = 0; part < 2; part++)
                    {
                        int count = Convert.ToInt32(reader.ReadString());
                        for (int i = 0; i < count; i++)
                        {
                            string[] values = new string[part == 0 ? 44 : 6];
                            for (int j = 0; j < values.Length; j++)
                            {
                                values[j] = reader.ReadString();
                            }
                            if (users == (part == 0))
                            {
                                list.Add(values);
                            }
                        }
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
            return list;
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
                if (!string.Equals(values[0], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) || values[2] != EnCryptString(password))
                {
                    continue;
                }
                int i = 0;
                Func<string> next = () => DeCryptString(values[i++]);
                Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
                Users2 user = new Users2();
                user.UserName = next(); user.FullName = next(); user.Password = next();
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
                user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
                loggedInUser = user;
                EnsureFullRightsForAdmin();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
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
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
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
        /// Opens one of the program's dialogs beside the main window, without blocking it. The
        /// dialog hides itself when done, and Activateform then finishes the action left in
        /// currentAction. A dialog that is already open is brought to the front.
        /// </summary>
        private void MakeFormVisible(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.BringToFront();
            form.Focus();
        }

        /// <summary>
        /// Opens a dialog as MakeFormVisible does, placed in the middle of the main window.
        /// </summary>
        private void MakeDialogFormVisible(Form form)
        {
            if (form.Visible == false)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(this.Left + (this.Width - form.Width) / 2, this.Top + (this.Height - form.Height) / 2);
            }
            MakeFormVisible(form);
        }

        /// <summary>
        /// The boxed forms of ConvertToSqlDateTime and ConvertToSqlDate, as some pieces call them.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ConvertToSqlDateTime((DateTime)dateTime);
        }

        private string ConvertToSqlDate(ValueType date)
        {
            return ConvertToSqlDate((DateTime)date);
        }

    }
}
