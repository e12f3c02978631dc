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
    /// Members that the other pieces of EmailAddress use: fields and nested classes as the other
    /// forms declare them, and the helpers the pieces call.
    /// </summary>
    public partial class EmailAddress : Form
    {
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
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Reads the stored user name and password from UI.tmp. A missing file returns false at
        /// once. Any other error is retried up to five times, 500 ms apart, and only the final
        /// failure is logged.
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
                    // The name must be read before the password, because the two strings are
                    // stored one after the other in that order.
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
                    // fileStream is still null if the constructor itself threw. The empty catch
                    // absorbs the NullReferenceException from Close in that case.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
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
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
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
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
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
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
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
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string text)
        {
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
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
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
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            return EnCryptString(value.ToString());
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            return text;
        }
    
        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
    
        private bool CheckValidEmailAddress(string email)
        {
            string str = "";
            // Blanks and tabs are removed, and commas are read as dots before any check is made.
            email = email.Replace(" ", str).Replace("\t", str).Replace(",", ".");
            if (email.Length < 6) {
                return false;
            }
            if (!email.Contains(".")) {
                return false;
            }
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
            // Exactly one "@" is allowed. The domain needs at least two labels, and no label on
            // either side may be empty, so leading, trailing or doubled dots are rejected.
            if (email.Split('@').Length == 2) {
                string[] array = email.Split('@')[0].Split('.');
                string[] array2 = email.Split('@')[1].Split('.');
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
        /// <summary>
        /// Selects the address around the caret, using a space, comma, semicolon or tab as the
        /// boundary on each side.
        /// </summary>
        private void SelectWordInTextBox(TextBox textBox)
        {
            if (!string.IsNullOrEmpty(textBox.Text)) {
                int num = textBox.SelectionStart;
                int num2 = 0;
                int num3 = 0;
                int num4 = num;
                if (num >= 0) {
                    do {
                        if (num < textBox.Text.Length - 1 && (textBox.Text.Substring(num4, 1) == " " || textBox.Text.Substring(num4, 1) == "," || textBox.Text.Substring(num4, 1) == ";" || textBox.Text.Substring(num4, 1) == "\t")) {
                            num2 = num4 + 1;
                            break;
                        }
                        num4 = num4 - 1;
                    }
                    while (num4 >= 0);
                }
                num4 = num;
                if (num < textBox.Text.Length - 1) {
                    do {
                        if (textBox.Text.Substring(num4, 1) == " " || textBox.Text.Substring(num4, 1) == "," || textBox.Text.Substring(num4, 1) == ";" || textBox.Text.Substring(num4, 1) == "\t") {
                            num3 = num4;
                            break;
                        } else {
                            num3 = textBox.Text.Length;
                        }
                        num4 = num4 + 1;
                    }
                    while (num4 < textBox.Text.Length - 1);
                }
                if (num2 >= 0) {
                    int num5 = num3 - num2;
                    if (num5 > 0) {
                        textBox.SelectionStart = num2;
                        textBox.SelectionLength = num5;
                    }
                }
                textBox.Focus();
            }
        }
        /// <summary>
        /// Commas, semicolons and tabs all act as separators. Exact duplicates are dropped, keeping
        /// the first one, and the comparison is case-sensitive. The entries are joined with " ; ".
        /// </summary>
        private string GetProperEmailAddressList(string emailAddresses)
        {
            if (string.IsNullOrEmpty(emailAddresses.Trim())) {
                return "";
            }
            emailAddresses = emailAddresses.Replace(",", " ");
            emailAddresses = emailAddresses.Replace(";", " ");
            emailAddresses = emailAddresses.Replace("\t", " ");
            string text = "";
            string[] words = GetWords(emailAddresses, " ");
            short num = 0;
            while (num < words.Length) {
                if (words[num].Trim() != "") {
                    bool duplicate = false;
                    short num2 = 0;
                    while (num2 < num) {
                        // Only earlier words are compared, so the first occurrence is the one
                        // kept.
                        if (words[num] == words[num2] && num != num2) {
                            duplicate = true;
                            break;
                        }
                        num2 = (short)(num2 + 1);
                    }
                    if (!duplicate) {
                        if (text != "") {
                            text += " ; ";
                        }
                        text += words[num];
                    }
                }
                num = (short)(num + 1);
            }
            return text;
        }
        /// <summary>
        /// A max of 0 means there is no limit on the number of addresses. Only non-empty entries
        /// between semicolons are counted.
        /// </summary>
        private void ValidateEmailInTextBox(TextBox textBox, short max)
        {
            string text = textBox.Text;
            // An empty box counts as valid.
            if (string.IsNullOrEmpty(text.Trim())) {
                textBox.ForeColor = colorSavedText;
                return;
            }
            // Spaces are removed before splitting, so only semicolons separate the entries here.
            text = text.Replace(" ", "");
            string[] words = GetWords(text, ";");
            short num = (short)0;
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].Trim() != "")
                {
                    num = (short)((int)num + 1);
                    if (!CheckValidEmailAddress(words[i]))
                    {
                        textBox.ForeColor = colorInvalidText;
                        return;
                    }
                }
            }
            if (max != (short)0 && num > max)
            {
                textBox.ForeColor = colorInvalidText;
                return;
            }
            textBox.ForeColor = colorSavedText;
        }

        private void ValidateEmailInTextBox(TextBox textBox)
        {
            ValidateEmailInTextBox(textBox, 0);
        }
        /// <summary>
        /// Shows the control's changed text as its tool tip, so a long value can be read whole.
        /// </summary>
        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            toolTip.SetToolTip(control, control.Text);
        }
        /// <summary>
        /// The form's own clean-up before the base form is disposed: its tool tip.
        /// </summary>
        private void ReleaseResources()
        {
            if (toolTip != null)
            {
                toolTip.Dispose();
            }
        }

        public EmailAddress()
        {
            InitializeComponent();
            randNum = new Random();
        }

        /// <summary>
        /// EmailAddress's designer code: the controls its
        /// pieces declare, laid out plainly at the design size EmailAddressResizeForm starts from,
        /// with the handlers its pieces write.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxSearch = new GroupBox();
            this.labelCompany = new Label();
            this.comboBoxCompany = new ComboBox();
            this.labelCustomerGroup = new Label();
            this.comboBoxCustomerGroup = new ComboBox();
            this.labelCustomer = new Label();
            this.textBoxCustomer = new TextBox();
            this.buttonSearch = new Button();
            this.groupBoxCustomer = new GroupBox();
            this.listViewCustomer = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.labelEmail = new Label();
            this.comboBoxEmail = new ComboBox();
            this.buttonCustomerTo = new Button();
            this.buttonCustomerCc = new Button();
            this.buttonCustomerBcc = new Button();
            this.groupBoxEmail = new GroupBox();
            this.listViewEmail = new ListView();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.buttonEmailTo = new Button();
            this.buttonEmailCc = new Button();
            this.buttonEmailBcc = new Button();
            this.groupBoxMain = new GroupBox();
            this.labelTo = new Label();
            this.textBoxTo = new TextBox();
            this.labelCc = new Label();
            this.textBoxCc = new TextBox();
            this.labelBcc = new Label();
            this.textBoxBcc = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.ToolStripMenuItemClear = new ToolStripMenuItem();
            this.ToolStripMenuItemSelectAll = new ToolStripMenuItem();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();

            Control[] searchControls = { this.labelCompany, this.comboBoxCompany, this.labelCustomerGroup, this.comboBoxCustomerGroup, this.labelCustomer, this.textBoxCustomer };
            string[] searchNames = { "labelCompany", "comboBoxCompany", "labelCustomerGroup", "comboBoxCustomerGroup", "labelCustomer", "textBoxCustomer" };
            for (int i = 0; i < searchControls.Length; i++)
            {
                searchControls[i].Name = searchNames[i];
                searchControls[i].Location = new Point(i % 2 == 0 ? 6 : 110, 22 + (i / 2) * 27);
                searchControls[i].Size = new Size(i % 2 == 0 ? 100 : 250, 21);
                searchControls[i].TextChanged += new EventHandler(this.controlAny_TextChanged);
            }
            this.comboBoxCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCustomerGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            this.textBoxCustomer.KeyDown += new KeyEventHandler(this.textBoxCustomer_KeyDown);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Location = new Point(366, 73);
            this.buttonSearch.Size = new Size(75, 23);
            this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.Location = new Point(12, 12);
            this.groupBoxSearch.Size = new Size(698, 110);
            this.groupBoxSearch.Controls.AddRange(searchControls);
            this.groupBoxSearch.Controls.Add(this.buttonSearch);

            this.listViewCustomer.Name = "listViewCustomer";
            this.listViewCustomer.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
            this.listViewCustomer.View = View.Details;
            this.listViewCustomer.FullRowSelect = true;
            this.listViewCustomer.HideSelection = false;
            this.listViewCustomer.Location = new Point(6, 19);
            this.listViewCustomer.Size = new Size(333, 155);
            this.listViewCustomer.MouseDown += new MouseEventHandler(this.listViewCustomer_MouseDown);
            this.listViewCustomer.ItemActivate += new EventHandler(this.listViewCustomer_ItemActivate);
            this.listViewCustomer.SelectedIndexChanged += new EventHandler(this.listViewCustomer_SelectedIndexChanged);
            this.listViewCustomer.KeyDown += new KeyEventHandler(this.listViewCustomer_KeyDown);
            this.listViewCustomer.ColumnClick += new ColumnClickEventHandler(this.listViewCustomer_ColumnClick);
            this.columnHeader1.Width = 100;
            this.columnHeader2.Width = 130;
            this.columnHeader3.Width = 100;
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Location = new Point(6, 183);
            this.labelEmail.Size = new Size(72, 20);
            this.comboBoxEmail.Name = "comboBoxEmail";
            this.comboBoxEmail.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEmail.Location = new Point(80, 180);
            this.comboBoxEmail.Size = new Size(259, 21);
            this.groupBoxCustomer.Name = "groupBoxCustomer";
            this.groupBoxCustomer.Location = new Point(12, 128);
            this.groupBoxCustomer.Size = new Size(346, 236);
            this.groupBoxCustomer.Controls.AddRange(new Control[] { this.listViewCustomer, this.labelEmail, this.comboBoxEmail, this.buttonCustomerTo, this.buttonCustomerCc, this.buttonCustomerBcc });

            this.listViewEmail.Name = "listViewEmail";
            this.listViewEmail.Columns.AddRange(new ColumnHeader[] { this.columnHeader4, this.columnHeader5 });
            this.listViewEmail.View = View.Details;
            this.listViewEmail.FullRowSelect = true;
            this.listViewEmail.HideSelection = false;
            this.listViewEmail.Location = new Point(6, 19);
            this.listViewEmail.Size = new Size(333, 182);
            this.listViewEmail.MouseDown += new MouseEventHandler(this.listViewEmail_MouseDown);
            this.listViewEmail.ColumnClick += new ColumnClickEventHandler(this.listViewEmail_ColumnClick);
            this.columnHeader4.Width = 150;
            this.columnHeader5.Width = 170;
            this.groupBoxEmail.Name = "groupBoxEmail";
            this.groupBoxEmail.Location = new Point(364, 128);
            this.groupBoxEmail.Size = new Size(346, 236);
            this.groupBoxEmail.Controls.AddRange(new Control[] { this.listViewEmail, this.buttonEmailTo, this.buttonEmailCc, this.buttonEmailBcc });

            Button[] addButtons = { this.buttonCustomerTo, this.buttonCustomerCc, this.buttonCustomerBcc, this.buttonEmailTo, this.buttonEmailCc, this.buttonEmailBcc };
            string[] addNames = { "buttonCustomerTo", "buttonCustomerCc", "buttonCustomerBcc", "buttonEmailTo", "buttonEmailCc", "buttonEmailBcc" };
            EventHandler[] addClicks = { this.buttonCustomerTo_Click, this.buttonCustomerCc_Click, this.buttonCustomerBcc_Click, this.buttonEmailTo_Click, this.buttonEmailCc_Click, this.buttonEmailBcc_Click };
            for (int i = 0; i < addButtons.Length; i++)
            {
                addButtons[i].Name = addNames[i];
                addButtons[i].Location = new Point(6 + (i % 3) * 113, 207);
                addButtons[i].Size = new Size(107, 23);
                addButtons[i].Click += addClicks[i];
            }

            Label[] labels = { this.labelTo, this.labelCc, this.labelBcc };
            TextBox[] textBoxes = { this.textBoxTo, this.textBoxCc, this.textBoxBcc };
            string[] names = { "To", "Cc", "Bcc" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Name = "label" + names[i];
                labels[i].Location = new Point(6, 22 + i * 26);
                labels[i].Size = new Size(95, 20);
                textBoxes[i].Name = "textBox" + names[i];
                textBoxes[i].Location = new Point(107, 19 + i * 26);
                textBoxes[i].Size = new Size(585, 20);
                textBoxes[i].TextChanged += new EventHandler(this.controlAny_TextChanged);
                this.groupBoxMain.Controls.Add(labels[i]);
                this.groupBoxMain.Controls.Add(textBoxes[i]);
            }
            this.textBoxTo.Enter += new EventHandler(this.textBoxTo_Enter);
            this.textBoxTo.MouseClick += new MouseEventHandler(this.textBoxTo_MouseClick);
            this.textBoxTo.Leave += new EventHandler(this.textBoxTo_Leave);
            this.textBoxCc.MouseClick += new MouseEventHandler(this.textBoxCc_MouseClick);
            this.textBoxCc.Leave += new EventHandler(this.textBoxCc_Leave);
            this.textBoxBcc.MouseClick += new MouseEventHandler(this.textBoxBcc_MouseClick);
            this.textBoxBcc.Leave += new EventHandler(this.textBoxBcc_Leave);
            this.groupBoxMain.Name = "groupBoxMain";
            this.groupBoxMain.Location = new Point(12, 370);
            this.groupBoxMain.Size = new Size(698, 104);

            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Location = new Point(553, 489);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Location = new Point(634, 489);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            this.ToolStripMenuItemClear.Name = "ToolStripMenuItemClear";
            this.ToolStripMenuItemClear.Click += new EventHandler(this.ToolStripMenuItemClear_Click);
            this.ToolStripMenuItemSelectAll.Name = "ToolStripMenuItemSelectAll";
            this.ToolStripMenuItemSelectAll.Click += new EventHandler(this.ToolStripMenuItemSelectAll_Click);
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] { this.ToolStripMenuItemClear, this.ToolStripMenuItemSelectAll });

            this.ClientSize = new Size(721, 523);
            this.Controls.AddRange(new Control[] { this.groupBoxSearch, this.groupBoxCustomer, this.groupBoxEmail, this.groupBoxMain, this.buttonOK, this.buttonCancel });
            this.Name = "EmailAddress";
            this.Text = "E-postadresser";
            this.Load += new EventHandler(this.EmailAddress_Load);
            this.Activated += new EventHandler(this.EmailAddress_Activated);
            this.FormClosing += new FormClosingEventHandler(this.EmailAddress_FormClosing);
            this.Resize += new EventHandler(this.EmailAddress_Resize);
            this.ResumeLayout(false);
        }
    }
}
