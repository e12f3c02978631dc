/*
 * Drives the verification browser of a form: it builds search filters, lists matching
 * verifications, loads one verification with its posts, and lets the user add, edit or delete
 * posts against it. Control flows from search to UpdateVerificationList, from list activation to
 * LoadSelectedVerification, then to UpdatePostList, and from post activation to LoadSelectedPost
 * before a save. The fields currentVerification and currentVerificationPost hold the IDs that
 * later queries and updates use, so a verification must be loaded before posts are saved. The flag
 * boolChangeText is false while fields are filled from the database, so fill-in events are not
 * treated as user edits. Each database step opens and closes the connection from ConnectToDatabase
 * inside try/finally.
 */
namespace Ekonomi {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Resources;
    using System.Windows.Forms;

    public partial class VerificationList : Form {
        /// <summary>
        /// Adds one row to the verification list, with columns for id, short date, "serie number",
        /// transaction type, text and exported yes/no. The item's Text is the VerificationID, which
        /// SelectVerification later reads back to load the record.
        /// </summary>
        private void VerificationAddItem(string id, DateTime date, string serie, string number, string tableName, string text, bool exported) {
            ListViewItem item = new ListViewItem();
            item.Text = id;
            item.SubItems.Add(date.ToShortDateString());
            // A number of "", "0" or "-1" means the verification has no number yet, so the column
            // is left blank rather than showing, for example, "A -1".
            if ((((number != "") && (number != "0")) && (number != "-1"))) {
                item.SubItems.Add(string.Concat(new object[] { serie, " ", number }));
            }
            else {
                item.SubItems.Add("");
            }
            // Maps the source table to a localized transaction label by index 0 to 3 into
            // transaction. Any other table name leaves the column empty.
            string str = "";
            if (tableName == "Bill") {
                str = this.transaction[0];
            }
            else if (tableName == "CreditBill") {
                str = this.transaction[1];
            }
            else if (tableName == "Payment") {
                str = this.transaction[2];
            }
            else if ((tableName == "OCRFile") || (tableName == "OCRfile")) {
                str = this.transaction[3];
            }
            item.SubItems.Add(str);
            item.SubItems.Add(text);
            item.SubItems.Add(exported ? this.strStandard_Yes : this.strStandard_No);
            this.listViewVerification.Items.Add(item);
            IDisposable disposable = item as IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e) {
            this.Search();
        }

        /// <summary>
        /// Builds a filter string of clauses that each begin with " AND", so they can be chained in
        /// any combination. With no box checked the string stays empty and UpdateVerificationList
        /// gets no extra filter.
        /// </summary>
        private void Search() {
            DateTime valueDt = this.dateTimePickerSearchFrom.Value;
            DateTime time2 = this.dateTimePickerSearchTo.Value;
            string str = "";
            if (this.checkBoxSearchDate.Checked) {
                object obj2 = str;
                // The upper bound is the To day plus one with a strict less-than, so entries at
                // any time on the To day are included. For To = day D, the clause is Date < D+1.
                str = string.Concat(new object[] { obj2, " AND Verification.Date >= '", this.ConvertToSqlDate(valueDt), "' AND Verification.Date < '", this.ConvertToSqlDate(time2.AddDays(1)), "'" });
            }
            // Single quotes are doubled so a search text such as O'Neil stays inside the LIKE
            // literal; the % on both sides matches the text anywhere.
            if ((this.checkBoxSearchText.Checked && !string.IsNullOrEmpty(this.textBoxSearchText.Text.Trim()))) {
                str = str + " AND Verification.Text LIKE '%" + this.textBoxSearchText.Text.Trim().Replace("'", "''") + "%'";
            }
            if ((this.checkBoxSearchNumber.Checked && !string.IsNullOrEmpty(this.textBoxSearchNumber.Text.Trim()))) {
                // A dash means a number range such as "3-7", which becomes Number >= '3' AND
                // Number <= '7'. Without a dash, an exact match is used.
                if (this.textBoxSearchNumber.Text.Contains("-")) {
                    // A leading dash such as "-5" has no lower bound, so "0" is put in front,
                    // giving "0-5". This writes back into the text box, so the user sees the
                    // changed value.
                    if (this.textBoxSearchNumber.Text.Trim().StartsWith("-")) {
                        this.textBoxSearchNumber.Text = "0" + this.textBoxSearchNumber.Text;
                    }
                    string[] words = this.GetWords(this.textBoxSearchNumber.Text, "-");
                    // Each side of the range is added only if it is not blank, so "10-" can give a
                    // lower bound alone when GetWords returns an empty second part.
                    if (words.Length >= 2) {
                        if (words[0].Trim() != "") {
                            str = str + " AND Verification.Number >= '" + words[0].Replace("'", "''") + "'";
                        }
                        if (words[1].Trim() != "") {
                            str = str + " AND Verification.Number <= '" + words[1].Replace("'", "''") + "'";
                        }
                    }
                }
                else {
                    str = str + " AND Verification.Number = '" + this.textBoxSearchNumber.Text.Trim().Replace("'", "''") + "'";
                }
            }
            // The two exported checkboxes clear each other in their CheckedChanged handlers, so at
            // most one of these two clauses is added.
            if (this.checkBoxSearchExported.Checked) {
                str = str + " AND Verification.Exported = 'True'";
            }
            if (this.checkBoxSearchNotExported.Checked) {
                str = str + " AND Verification.Exported = 'False'";
            }
            this.UpdateVerificationList(str);
        }

        /// <summary>
        /// A new company invalidates the shown rows and the loaded verification, so both are
        /// cleared until a new search is run.
        /// </summary>
        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e) {
            this.listViewVerification.Items.Clear();
            this.VerificationClear();
        }

        private void dateTimePickerSearchFrom_ValueChanged(object sender, EventArgs e) {
            DateTime valueDt = this.dateTimePickerSearchFrom.Value;
            // Keeps the To date from being earlier than From. If To's current value is below the
            // new minimum, the picker raises it to MinDate.
            this.dateTimePickerSearchTo.MinDate = valueDt;
        }

        private void checkBoxSearchExported_CheckedChanged(object sender, EventArgs e) {
            if (this.checkBoxSearchExported.Checked) {
                this.checkBoxSearchNotExported.Checked = false;
            }
        }

        private void checkBoxSearchNotExported_CheckedChanged(object sender, EventArgs e) {
            if (this.checkBoxSearchNotExported.Checked) {
                this.checkBoxSearchExported.Checked = false;
            }
        }

        private void listViewVerification_ItemActivate(object sender, EventArgs e) {
            this.SelectVerification();
        }

        /// <summary>
        /// Loads only the first selected row and stops. Its Text is the VerificationID set by
        /// VerificationAddItem, used as the WHERE condition.
        /// </summary>
        private void SelectVerification() {
            int index = 0;
            while (index < this.listViewVerification.Items.Count) {
                if (this.listViewVerification.Items[index].Selected) {
                    this.LoadSelectedVerification("Verification.VerificationID = '" + this.listViewVerification.Items[index].Text + "'");
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// Loads one active verification matching searchString into the edit fields, then refreshes
        /// its posts. The save button is disabled and boolChangeText is cleared first, so the
        /// TextChanged and ValueChanged handlers that fire while the fields are set keep the saved
        /// colour and do not enable saving.
        /// </summary>
        private void LoadSelectedVerification(string searchString) {
            SqlDataReader reader;
            this.buttonSaveChanges.Enabled = false;
            this.boolChangeText = false;
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            this.ProcessStart();
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string str = "";
                // The query has no brace placeholders, so the string.Format below returns it
                // unchanged. A literal brace added to the SQL would have to be doubled.
                str = "SELECT Verification.VerificationID,Verification.Currency,Verification.Serie,Verification.Number,Verification.Text,Verification.Date,Verification.Exported FROM Verification WHERE Verification.Active = 'True' AND " + searchString;
                command.CommandText = string.Format(str, base.Name);
                sqlConnection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    // Post fields are cleared only when a different verification is loaded.
                    // Reloading the same one keeps the post being edited.
                    if (this.currentVerification != reader["VerificationID"].ToString()) {
                        this.PostClear();
                    }
                    this.currentVerification = reader["VerificationID"].ToString();
                    this.textBoxCurrency.Text = reader["Currency"].ToString();
                    this.textBoxSerie.Text = reader["Serie"].ToString();
                    // As in the list, a number of "-1" or "0" means no number and shows as blank.
                    if (((reader["Number"].ToString() != "-1") && (reader["Number"].ToString() != "0"))) {
                        this.textBoxNumber.Text = reader["Number"].ToString();
                    }
                    else {
                        this.textBoxNumber.Text = "";
                    }
                    this.textBoxText.Text = reader["Text"].ToString();
                    // The date is parsed from its string form with the current culture before it
                    // is shown in the picker.
                    DateTime time = Convert.ToDateTime(reader["Date"].ToString());
                    this.dateTimePickerDate.Value = time;
                    this.checkBoxExported.Checked = Convert.ToBoolean(reader["Exported"].ToString());
                }
            }
            catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return;
            }
            finally {
                sqlConnection.Close();
            }
            // Runs after the reader's connection is closed, because UpdatePostList opens its own
            // connection on currentVerification. The post selection is reset and the amount box
            // shows a formatted zero in the verification's currency.
            this.UpdatePostList();
            this.currentVerificationPost = "";
            this.textBoxAmount.Text = this.ConvertToPrice(this.textBoxCurrency.Text, "0", false, false);
            this.ValidateForm();
            // Edits from here on count as user changes. VerificationSaved then resets the colours
            // and checks whether the number is a duplicate.
            this.boolChangeText = true;
            this.VerificationSaved();
            this.InsertLogEntry(SqlTransactionType.Select, "Verification", this.currentVerification);
            this.ProcessStop();
        }

        /// <summary>
        /// Reloads the posts of currentVerification with the account number and name, and adds up
        /// the amounts to show the balance. A balanced verification has posts that sum to zero.
        /// </summary>
        private void UpdatePostList() {
            this.listViewPosts.Items.Clear();
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            double num = 0.0;
            this.ProcessStart();
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string str = "";
                str = "SELECT VerificationPost.Amount,VerificationPost.Text,VerificationAccount.Number,VerificationAccount.Name FROM VerificationPost, VerificationAccount WHERE VerificationPost.Active = 'True' AND VerificationPost.VerificationAccountID = VerificationAccount.VerificationAccountID AND VerificationPost.VerificationID = '" + this.currentVerification + "'";
                command.CommandText = string.Format(str, base.Name);
                sqlConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    while (reader.Read()) {
                        double amount = this.ConvertPriceFromStringToDouble(reader["Amount"].ToString());
                        // The first column is "Number (Name)". SelectPost and
                        // DeleteVerificationPost later pass this text through GetAccountNumber.
                        this.PostAddItem(reader["Number"].ToString() + " (" + reader["Name"].ToString() + ")", amount, this.textBoxCurrency.Text, reader["Text"].ToString());
                        num = amount + num;
                    }
                }
            }
            catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return;
            }
            finally {
                sqlConnection.Close();
            }
            // Summing doubles leaves tiny residues. For example 0.1 + 0.2 - 0.3 gives about
            // 5.6e-17, so anything within ±0.01 is snapped to exactly 0 before formatting.
            if ((num < 0.01) && (num > -0.01)) {
                num = 0.0;
            }
            this.textBoxBalance.Text = this.ConvertToPrice(this.textBoxCurrency.Text, num.ToString(), false, false);
            // Shows the balance in the saved colour only when the formatted text has no digit 1 to
            // 9, meaning it is zero. Any other balance, such as "150,00", shows in the invalid
            // colour.
            if ((((((!this.textBoxBalance.Text.Contains("1") && !this.textBoxBalance.Text.Contains("2")) && (!this.textBoxBalance.Text.Contains("3") && !this.textBoxBalance.Text.Contains("4"))) && ((!this.textBoxBalance.Text.Contains("5") && !this.textBoxBalance.Text.Contains("6")) && (!this.textBoxBalance.Text.Contains("7") && !this.textBoxBalance.Text.Contains("8")))) && !this.textBoxBalance.Text.Contains("9")))) {
                this.textBoxBalance.ForeColor = this.colorSavedText;
            }
            else {
                this.textBoxBalance.ForeColor = this.colorInvalidText;
            }
            this.ProcessStop();
        }

        /// <summary>
        /// Positive amounts go in the first amount column. Zero and negative amounts go in the
        /// second column as their absolute value, so -250 shows blank then 250. SelectPost and
        /// DeleteVerificationPost undo this by negating the second column.
        /// </summary>
        private void PostAddItem(string number, double amount, string currency, string text) {
            ListViewItem item = new ListViewItem();
            item.Text = number;
            if (amount > 0.0) {
                double num = amount;
                item.SubItems.Add(this.ConvertToPrice(currency, num.ToString(), false, false));
                item.SubItems.Add("");
            }
            else {
                item.SubItems.Add("");
                double num2 = -amount;
                item.SubItems.Add(this.ConvertToPrice(currency, num2.ToString(), false, false));
            }
            item.SubItems.Add(text);
            this.listViewPosts.Items.Add(item);
            IDisposable disposable = item as IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Unchecking also empties the search text, so no old text is left in the disabled box.
        /// Search only reads it when the box is checked.
        /// </summary>
        private void checkBoxSearchText_CheckedChanged(object sender, EventArgs e) {
            if (this.checkBoxSearchText.Checked) {
                this.textBoxSearchText.Enabled = true;
            }
            else {
                this.textBoxSearchText.Enabled = false;
                this.textBoxSearchText.Text = "";
            }
        }

        private void comboBoxAccount_SelectionChangeCommitted(object sender, EventArgs e) {
            this.ValidateAccount();
        }

        /// <summary>
        /// With no account chosen, the amount and text inputs and both post save buttons are
        /// disabled and emptied. Otherwise the inputs are enabled and ValidatePost decides the
        /// buttons.
        /// </summary>
        private void ValidateAccount() {
            if (string.IsNullOrEmpty(this.comboBoxAccount.Text)) {
                this.textBoxAmount.Enabled = false;
                this.textBoxAmount.Text = "";
                this.textBoxPostText.Enabled = false;
                this.textBoxPostText.Text = "";
                this.buttonPostSaveNew.Enabled = false;
                this.buttonPostSaveChanges.Enabled = false;
                this.PostSaved();
            }
            else {
                this.textBoxAmount.Enabled = true;
                this.textBoxPostText.Enabled = true;
                this.ValidatePost();
            }
        }

        private void textBoxText_TextChanged(object sender, EventArgs e) {
            this.ValidateTextBoxChange(this.textBoxText);
            this.ValueChanged();
        }

        private void dateTimePickerDate_ValueChanged(object sender, EventArgs e) {
            this.ValueChanged();
        }

        private void checkBoxExported_CheckedChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// While boolChangeText is false, which is during programmatic loads, the box keeps the
        /// saved colour. Otherwise it is marked changed and its tooltip is refreshed.
        /// </summary>
        private void ValidateTextBoxChange(TextBox textBoxName) {
            if (!this.boolChangeText) {
                textBoxName.ForeColor = this.colorSavedText;
            }
            else {
                textBoxName.ForeColor = this.colorChangedText;
                this.SetControlToolTip(this.toolTip, textBoxName);
            }
        }

        /// <summary>
        /// Saving needs a loaded verification, a finished load (boolChangeText true) and non-empty
        /// verification text. Otherwise the save button stays disabled.
        /// </summary>
        private void ValueChanged() {
            if ((!string.IsNullOrEmpty(this.currentVerification) && this.boolChangeText) && !string.IsNullOrEmpty(this.textBoxText.Text)) {
                this.buttonSaveChanges.Enabled = true;
            }
            else {
                this.buttonSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Posts can be opened for editing only when the logged-in user's CustomerSaveChanges is
        /// non-zero.
        /// </summary>
        private void listViewPosts_ItemActivate(object sender, EventArgs e) {
            if (this.loggedInUser.CustomerSaveChanges != 0) {
                this.SelectPost();
            }
        }

        /// <summary>
        /// Rebuilds the signed amount of the first selected post from the list columns. The first
        /// column's value is kept as it is, and the second column's value is negated. Both are
        /// parsed from their formatted text with the current culture.
        /// </summary>
        private void SelectPost() {
            int index = 0;
            while (index < this.listViewPosts.Items.Count) {
                if (this.listViewPosts.Items[index].Selected) {
                    double amount = 0.0;
                    string account = this.GetAccountNumber(this.listViewPosts.Items[index].SubItems[0].Text);
                    if (!string.IsNullOrEmpty(this.listViewPosts.Items[index].SubItems[1].Text)) {
                        amount = Convert.ToDouble(this.listViewPosts.Items[index].SubItems[1].Text);
                    }
                    if (!string.IsNullOrEmpty(this.listViewPosts.Items[index].SubItems[2].Text)) {
                        amount = -Convert.ToDouble(this.listViewPosts.Items[index].SubItems[2].Text);
                    }
                    string text = this.listViewPosts.Items[index].SubItems[3].Text;
                    // The combo box gets the whole "Number (Name)" display text, while the lookup
                    // uses only what GetAccountNumber returns from it.
                    this.comboBoxAccount.Text = this.listViewPosts.Items[index].SubItems[0].Text;
                    this.LoadSelectedPost(account, amount, text);
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// Finds the database ID of a post by matching verification, account number, exact amount
        /// and text, because the list rows do not store post IDs. If several posts match, the first
        /// returned row becomes currentVerificationPost.
        /// </summary>
        private void LoadSelectedPost(string account, double amount, string text) {
            SqlDataReader reader;
            this.boolChangeText = false;
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            this.ProcessStart();
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string str = "";
                str = "SELECT VerificationPost.VerificationPostID FROM VerificationPost, VerificationAccount WHERE VerificationPost.Active = 'True' AND VerificationPost.Amount = @amount AND VerificationPost.Text = @text AND VerificationPost.VerificationID = '" + this.currentVerification + "' AND VerificationPost.VerificationAccountID = VerificationAccount.VerificationAccountID AND VerificationAccount.Number = @account";
                command.CommandText = string.Format(str, base.Name);
                // The amount is sent as text with commas replaced by dots, so under a
                // decimal-comma culture 12.5 is sent as "12.5" and not "12,5".
                command.Parameters.AddWithValue("@amount", amount.ToString().Replace(",", "."));
                command.Parameters.AddWithValue("@text", text ?? "");
                command.Parameters.AddWithValue("@account", account ?? "");
                sqlConnection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    this.currentVerificationPost = reader["VerificationPostID"].ToString();
                }
                else {
                    // When no row matches, the method returns here after the finally block closes
                    // the connection. currentVerificationPost keeps its earlier value and the
                    // fields are not filled.
                    MessageBox.Show("Could not find the post.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return;
            }
            finally {
                sqlConnection.Close();
            }
            // The flag is set back before the fields are filled. textBoxAmount_TextChanged only
            // marks the box changed when it has focus, so this fill-in does not colour it.
            this.boolChangeText = true;
            double num = amount;
            this.textBoxAmount.Text = this.ConvertToPrice(this.textBoxCurrency.Text, num.ToString(), false, false);
            this.textBoxPostText.Text = text.Trim();
            if (!this.textBoxAmount.Enabled) {
                this.textBoxAmount.Enabled = true;
            }
            // ValidateAccount re-enables the post inputs for the chosen account and lets
            // ValidatePost set the save buttons.
            this.ValidateAccount();
            this.ProcessStop();
        }

        private void textBoxAmount_Leave(object sender, EventArgs e) {
            // Reformats whatever was typed into the price format of the verification's currency
            // when focus leaves the box.
            this.textBoxAmount.Text = this.ConvertToPrice(this.textBoxCurrency.Text, this.textBoxAmount.Text, false, false);
        }

        private void buttonPostSaveChanges_Click(object sender, EventArgs e) {
            this.PostSaveChanges();
        }

        /// <summary>
        /// Updates the loaded post after three checks, in order: an account is chosen, the amount
        /// is not zero, and no other post in this verification has the same account and amount.
        /// Only then is the account ID looked up and the UPDATE run on currentVerificationPost.
        /// </summary>
        private void PostSaveChanges() {
            string strStandardAccountIsNotSelected;
            string str2;
            string str3;
            if (string.IsNullOrEmpty(this.comboBoxAccount.Text)) {
                // Messages are chosen by selectedLanguage codes en, no, de and fi. Any other code
                // gets the final branch's text.
                if (this.selectedLanguage == "en") {
                    strStandardAccountIsNotSelected = "An account must be selected.";
                }
                else if (this.selectedLanguage == "no") {
                    strStandardAccountIsNotSelected = "En konto må velges.";
                }
                else if (this.selectedLanguage == "de") {
                    strStandardAccountIsNotSelected = "En konto skal vælges.";
                }
                else if (this.selectedLanguage == "fi") {
                    strStandardAccountIsNotSelected = "Tili on valittava.";
                }
                else {
                    strStandardAccountIsNotSelected = "Ett konto måste vara valt.";
                }
                MessageBox.Show(strStandardAccountIsNotSelected, this.GetMessageTitle(strStandardAccountIsNotSelected), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try {
                // If the amount text is not a number, the conversion throws, the empty catch
                // swallows it, and the zero check is skipped.
                double num = Convert.ToDouble(this.textBoxAmount.Text);
                if (num == 0.0) {
                    str2 = "";
                    if (this.selectedLanguage == "en") {
                        str2 = "The amount can not be 0.";
                    }
                    else if (this.selectedLanguage == "no") {
                        str2 = "Beløpet kan ikke være 0.";
                    }
                    else if (this.selectedLanguage == "de") {
                        str2 = "Beløbet kan ikke være 0.";
                    }
                    else if (this.selectedLanguage == "fi") {
                        str2 = "Määrä ei voi olla 0.";
                    }
                    else {
                        str2 = "Belopp kan inte vara 0.";
                    }
                    MessageBox.Show(str2, this.GetMessageTitle(str2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (Exception) {
            }
            string strA = this.GetPostID(this.currentVerification, this.GetAccountNumber(this.comboBoxAccount.Text).Trim(), this.textBoxAmount.Text);
            // A match is accepted when it is the post being edited, so saving a post without
            // changing its account or amount does not report a duplicate.
            if ((!string.IsNullOrEmpty(strA) && (strA != this.currentVerificationPost))) {
                str3 = "";
                if (this.selectedLanguage == "en") {
                    str3 = "An item with the same account and amount already exists.";
                }
                else if (this.selectedLanguage == "no") {
                    str3 = "En oppføring med samme konto og beløp finnes allerede.";
                }
                else if (this.selectedLanguage == "de") {
                    str3 = "Der findes allerede en opføring med samme konto og beløb.";
                }
                else if (this.selectedLanguage == "fi") {
                    str3 = "Sama tili ja määrä on jo olemassa.";
                }
                else {
                    str3 = "En post med samma konto och belopp finns redan.";
                }
                MessageBox.Show(str3, this.GetMessageTitle(str3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            this.ProcessStart();
            string str4 = "";
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string str5 = "";
                // Turns the account number into its VerificationAccountID. If no active account
                // matches, str4 stays empty and that empty value is written.
                str5 = "SELECT VerificationAccount.VerificationAccountID FROM VerificationAccount WHERE VerificationAccount.Active = 'True' AND VerificationAccount.Number = @account";
                command.CommandText = string.Format(str5, base.Name);
                command.Parameters.AddWithValue("@account", this.GetAccountNumber(this.comboBoxAccount.Text) ?? "");
                sqlConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    str4 = reader["VerificationAccountID"].ToString();
                }
            }
            catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return;
            }
            finally {
                sqlConnection.Close();
            }
            // The same connection object is opened a second time for the update, since the finally
            // block above closed it after the lookup.
            try {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = sqlConnection;
                command2.CommandType = CommandType.Text;
                string str6 = "";
                str6 = "UPDATE VerificationPost SET VerificationAccountID = '" + str4 + "', Amount = @amount, Text = @text WHERE VerificationPostID = '" + this.currentVerificationPost + "'";
                command2.CommandText = string.Format(str6, base.Name);
                // The amount is sent as the box's text with commas turned into dots, so the stored
                // value follows the formatted text in the box.
                command2.Parameters.AddWithValue("@amount", this.textBoxAmount.Text.Replace(",", "."));
                command2.Parameters.AddWithValue("@text", this.textBoxPostText.Text.Trim());
                sqlConnection.Open();
                int num2 = command2.ExecuteNonQuery();
            }
            catch (SqlException exception2) {
                this.SqlExceptionError(exception2);
                return;
            }
            finally {
                sqlConnection.Close();
            }
            // Resets button states and colours, reloads the list so the new balance shows, and
            // logs the change against the verification, not the post.
            this.PostSaved();
            this.UpdatePostList();
            this.InsertLogEntry(SqlTransactionType.Update, "Verification", this.currentVerification);
            this.ProcessStop();
        }

        /// <summary>
        /// With no current post only "save changes" is disabled; with a current post only "save
        /// new" is disabled. Both post boxes go back to the saved colour.
        /// </summary>
        private void PostSaved() {
            if (string.IsNullOrEmpty(this.currentVerificationPost)) {
                this.buttonPostSaveChanges.Enabled = false;
            }
            else {
                this.buttonPostSaveNew.Enabled = false;
            }
            this.textBoxAmount.ForeColor = this.colorSavedText;
            this.textBoxPostText.ForeColor = this.colorSavedText;
        }

        /// <summary>
        /// After a load, edit colours are reset. The number box shows the invalid colour when
        /// CheckIfVerificationNumberExists returns true for this verification's ID, number and
        /// serie.
        /// </summary>
        private void VerificationSaved() {
            this.buttonSaveChanges.Enabled = false;
            this.textBoxText.ForeColor = this.colorSavedText;
            this.dateTimePickerDate.ForeColor = this.colorSavedText;
            if (this.CheckIfVerificationNumberExists(this.currentVerification, this.textBoxNumber.Text.Trim(), this.textBoxSerie.Text.Trim())) {
                this.textBoxNumber.ForeColor = this.colorInvalidText;
            }
            else {
                this.textBoxNumber.ForeColor = this.colorSavedText;
            }
        }

        /// <summary>
        /// Only typing while the box has focus marks it as changed. Programmatic fills, such as in
        /// LoadSelectedPost, leave the colour alone.
        /// </summary>
        private void textBoxAmount_TextChanged(object sender, EventArgs e) {
            if (this.textBoxAmount.Focused) {
                this.ValidateTextBoxChange(this.textBoxAmount);
            }
        }

        /// <summary>
        /// Returns the ID of the first active post in the given verification with the same account
        /// number and amount, or "" when none matches or the amount cannot be parsed. The amount
        /// goes through double and back to text with a dot decimal, so under a decimal-comma
        /// culture "1250,50" becomes "1250.5".
        /// </summary>
        private string GetPostID(string verificationID, string account, string amount) {
            double num = 0.0;
            try {
                num = Convert.ToDouble(amount);
            }
            catch (Exception) {
                MessageBox.Show("CheckIfPostExist()", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string str2 = "";
                str2 = "SELECT VerificationPost.VerificationPostID FROM VerificationPost, VerificationAccount, Verification WHERE VerificationPost.Active = 'True' AND VerificationPost.Amount = @amount AND VerificationPost.VerificationID = '" + verificationID + "' AND VerificationPost.VerificationAccountID = VerificationAccount.VerificationAccountID AND VerificationAccount.Number = @account";
                command.CommandText = string.Format(str2, base.Name);
                command.Parameters.AddWithValue("@amount", num.ToString().Replace(",", "."));
                command.Parameters.AddWithValue("@account", account ?? "");
                sqlConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows && reader.Read()) {
                    string str3 = reader["VerificationPostID"].ToString();
                    // The connection is closed before the early return, and the finally block
                    // closes it again. A second Close on a closed SqlConnection does nothing.
                    sqlConnection.Close();
                    return str3;
                }
            }
            catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return "";
            }
            finally {
                sqlConnection.Close();
            }
            return "";
        }

        private void buttonPostSaveNew_Click(object sender, EventArgs e) {
            this.PostSaveNew();
        }

        /// <summary>
        /// Adds a post to the loaded verification after the same three checks as PostSaveChanges.
        /// Here any existing post with the same account and amount blocks the insert, because no
        /// post is excluded.
        /// </summary>
        private void PostSaveNew() {
            string strStandardAccountIsNotSelected;
            string str2;
            string str3;
            if (string.IsNullOrEmpty(this.comboBoxAccount.Text)) {
                if (this.selectedLanguage == "en") {
                    strStandardAccountIsNotSelected = "An account must be selected.";
                }
                else if (this.selectedLanguage == "no") {
                    strStandardAccountIsNotSelected = "En konto må velges.";
                }
                else if (this.selectedLanguage == "de") {
                    strStandardAccountIsNotSelected = "En konto skal vælges.";
                }
                else if (this.selectedLanguage == "fi") {
                    strStandardAccountIsNotSelected = "Tili on valittava.";
                }
                else {
                    strStandardAccountIsNotSelected = "Ett konto måste vara valt.";
                }
                MessageBox.Show(strStandardAccountIsNotSelected, this.GetMessageTitle(strStandardAccountIsNotSelected), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try {
                double num = Convert.ToDouble(this.textBoxAmount.Text);
                if (num == 0.0) {
                    str2 = "";
                    if (this.selectedLanguage == "en") {
                        str2 = "The amount can not be 0.";
                    }
                    else if (this.selectedLanguage == "no") {
                        str2 = "Beløpet kan ikke være 0.";
                    }
                    else if (this.selectedLanguage == "de") {
                        str2 = "Beløbet kan ikke være 0.";
                    }
                    else if (this.selectedLanguage == "fi") {
                        str2 = "Määrä ei voi olla 0.";
                    }
                    else {
                        str2 = "Belopp kan inte vara 0.";
                    }
                    MessageBox.Show(str2, this.GetMessageTitle(str2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (Exception) {
            }
            if (this.GetPostID(this.currentVerification, this.GetAccountNumber(this.comboBoxAccount.Text).Trim(), this.textBoxAmount.Text) != "") {
                str3 = "";
                if (this.selectedLanguage == "en") {
                    str3 = "An item with the same account and amount already exists.";
                }
                else if (this.selectedLanguage == "no") {
                    str3 = "En oppføring med samme konto og beløp finnes allerede.";
                }
                else if (this.selectedLanguage == "de") {
                    str3 = "Der findes allerede en opføring med samme konto og beløb.";
                }
                else if (this.selectedLanguage == "fi") {
                    str3 = "Sama tili ja määrä on jo olemassa.";
                }
                else {
                    str3 = "En post med samma konto och belopp finns redan.";
                }
                MessageBox.Show(str3, this.GetMessageTitle(str3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            this.ProcessStart();
            // "-1" is kept as the account ID when no active account has this number. If several
            // rows match, the loop leaves the last one.
            string strB = "-1";
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string str4 = "";
                str4 = "SELECT VerificationAccount.VerificationAccountID FROM VerificationAccount WHERE VerificationAccount.Active = 'True' AND VerificationAccount.Number = @account";
                command.CommandText = string.Format(str4, base.Name);
                command.Parameters.AddWithValue("@account", this.GetAccountNumber(this.comboBoxAccount.Text) ?? "");
                sqlConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    while (reader.Read()) {
                        strB = reader["VerificationAccountID"].ToString();
                    }
                }
            }
            catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return;
            }
            finally {
                sqlConnection.Close();
            }
            try {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = sqlConnection;
                command2.CommandType = CommandType.Text;
                string str5 = "";
                // The INSERT is followed by SELECT @@identity, so the reader's single row holds
                // the new post's ID.
                str5 = "INSERT INTO [VerificationPost] ([Active],[VerificationID],[VerificationAccountID],[Amount],[Text]) VALUES('" + "True', '" + this.currentVerification + "', '" + strB + "', @amount, @text); select @@identity as IdentityNo";
                command2.CommandText = string.Format(str5, base.Name);
                command2.Parameters.AddWithValue("@amount", this.textBoxAmount.Text.Replace(",", "."));
                command2.Parameters.AddWithValue("@text", this.textBoxPostText.Text.Trim());
                sqlConnection.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows) {
                    reader2.Read();
                    // Storing the new ID makes it the current post, so the PostSaved call below
                    // disables "save new" and further edits go through PostSaveChanges.
                    this.currentVerificationPost = reader2["IdentityNo"].ToString();
                }
            }
            catch (SqlException exception2) {
                this.SqlExceptionError(exception2);
                return;
            }
            finally {
                sqlConnection.Close();
            }
            this.PostSaved();
            this.UpdatePostList();
            this.InsertLogEntry(SqlTransactionType.Update, "Verification", this.currentVerification);
            this.ProcessStop();
        }

        private void buttonRemove_Click(object sender, EventArgs e) {
            this.DeleteVerificationPost();
        }

        /// <summary>
        /// Asks for confirmation; any answer other than No continues. It then walks the post list
        /// from the end, rebuilding each selected row's signed amount the way SelectPost does, and
        /// deletes it by account number and amount.
        /// </summary>
        private void DeleteVerificationPost() {
            string strStandardShouldSelectedItemsBeDeleted;
            if (this.selectedLanguage == "en") {
                strStandardShouldSelectedItemsBeDeleted = "Do you want to delete selected items?";
            }
            else if (this.selectedLanguage == "no") {
                strStandardShouldSelectedItemsBeDeleted = "Vil du slette valgte oppføringer?";
            }
            else if (this.selectedLanguage == "de") {
                strStandardShouldSelectedItemsBeDeleted = "Vil du slette udvalgte opføringer?";
            }
            else if (this.selectedLanguage == "fi") {
                strStandardShouldSelectedItemsBeDeleted = "Haluatko poistaa valitut kohteet?";
            }
            else {
                strStandardShouldSelectedItemsBeDeleted = "Vill du ta bort markerade poster?";
            }
            if (MessageBox.Show(this, strStandardShouldSelectedItemsBeDeleted, this.GetMessageTitle(strStandardShouldSelectedItemsBeDeleted), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.No) {
                // Iterates from the last index down to 0, so rows at lower indexes keep their
                // positions while the loop moves on.
                for (int i = this.listViewPosts.Items.Count - 1; i > -1; i--) {
                    if (this.listViewPosts.Items[i].Selected) {
                        double amount = 0.0;
                        if (!string.IsNullOrEmpty(this.listViewPosts.Items[i].SubItems[1].Text)) {
                            amount = Convert.ToDouble(this.listViewPosts.Items[i].SubItems[1].Text);
                        }
                        else if (!string.IsNullOrEmpty(this.listViewPosts.Items[i].SubItems[2].Text)) {
                            amount = -Convert.ToDouble(this.listViewPosts.Items[i].SubItems[2].Text);
                        }
                        double num4 = amount;
                        // If the post being deleted is the one loaded for editing, its fields are
                        // cleared first, so currentVerificationPost no longer points at a removed
                        // post.
                        if (this.GetPostID(this.currentVerification, this.GetAccountNumber(this.listViewPosts.Items[i].SubItems[0].Text).Trim(), num4.ToString()) == this.currentVerificationPost) {
                            this.PostClear();
                        }
                        double num5 = amount;
                        this.PostDelete(this.GetAccountNumber(this.listViewPosts.Items[i].SubItems[0].Text).Trim(), num5.ToString());
                        // The list and balance are reloaded after each deletion, so they show what
                        // the database holds after every removal.
                        this.UpdatePostList();
                    }
                }
            }
        }
    }
}
