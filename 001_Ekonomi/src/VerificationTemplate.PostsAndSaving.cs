/*
 * Keeps one verification template per company, currency and transaction choice in SQL Server, and
 * lets the user edit its text and its list of posts. ValidateForm clears the editor and calls
 * LoadTemplate, which finds the active template row and then calls LoadPosts to fill the list
 * view; ValidateForm then refills the transaction type choices. Edits are written back at once:
 * SaveChanges and AddPost call SaveNew first when no template ID is held, and the ID read back
 * through @@identity is kept in currentVerificationTemplate, which the post queries and updates
 * use to tie posts to the template. Each database step opens and closes its own connection, and
 * removed posts are only marked inactive. ValidateListView weighs the debit and credit columns
 * after each list change and colours the rows by whether the two sums match.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class VerificationTemplate : Form
    {
        /// <summary>
        /// Looks up the active template for the chosen company, currency and transaction and, if
        /// one exists, shows its text and loads its posts. Nothing happens unless all three combo
        /// boxes have text and databaseConnection2 is set.
        /// </summary>
        private void LoadTemplate()
        {
            if ((!string.IsNullOrEmpty(this.comboBoxCompany.Text)) && (!string.IsNullOrEmpty(this.comboBoxCurrency.Text)) && (!string.IsNullOrEmpty(this.comboBoxTransaction.Text)) && (this.databaseConnection2 != null))
            {
                // The transaction is stored as its index in the transaction array, written as a
                // string; for example, the third entry is stored as "2". If the combo text is not
                // in the array, i ends at Length, text stays empty and the query is sent with an
                // empty TransactionType.
                int i;
                string text = "";
                for (i = 0; i < this.transaction.Length; i++)
                {
                    if (this.transaction[i] == this.comboBoxTransaction.Text)
                    {
                        break;
                    }
                }
                if (i < this.transaction.Length)
                {
                    text = i.ToString();
                }

                var sqlConnection = new SqlConnection();
                sqlConnection = this.ConnectToDatabase(this.databaseConnection2);

                this.ProcessStart();
                try
                {
                    var sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str = "";
                    // Company names are joined to their IDs inside the query, so the template is
                    // found by the name shown in the combo box rather than by a stored ID.
                    string text2 = "SELECT VerificationTemplate.VerificationTemplateID,VerificationTemplate.Text FROM VerificationTemplate, Company WHERE VerificationTemplate.Active = 'True' AND VerificationTemplate.CompanyID = Company.CompanyID AND Company.Name = @CompanyName AND VerificationTemplate.Currency = @Currency AND VerificationTemplate.TransactionType = @TransactionType";
                    str = string.Concat(new string[]
					{
						str,
						text2
					});
                    // The query text has no format placeholders, so Format returns it unchanged;
                    // all user values travel as parameters.
                    sqlCommand.CommandText = string.Format(str, this.Name);
                    sqlCommand.Parameters.AddWithValue("@CompanyName", this.comboBoxCompany.Text);
                    sqlCommand.Parameters.AddWithValue("@Currency", this.comboBoxCurrency.Text);
                    sqlCommand.Parameters.AddWithValue("@TransactionType", text);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        // If several active templates match, each row read overwrites the previous
                        // one, so the last row read decides the ID and the text.
                        while (sqlDataReader.Read())
                        {
                            this.currentVerificationTemplate = sqlDataReader["VerificationTemplateID"].ToString();
                            this.textBoxText.Text = sqlDataReader["Text"].ToString();
                        }
                    }
                    else
                    {
                        // With no matching template, the editor stays as Clear left it, with an
                        // empty ID, so the next save inserts a new template instead of updating
                        // one.
                        this.ProcessStop();
                        return;
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // Posts are loaded only after this connection is closed, because LoadPosts opens
                // its own connection and filters by the ID just read.
                LoadPosts();
                this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Select, "VerificationTemplate", this.currentVerificationTemplate);
                this.ProcessStop();
            }
        }

        /// <summary>
        /// Refills the post list for currentVerificationTemplate. With an empty ID the list is left
        /// untouched.
        /// </summary>
        private void LoadPosts()
        {
            if (this.currentVerificationTemplate != "")
            {
                this.listViewPosts.Items.Clear();
                var sqlConnection = new SqlConnection();
                sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
                try
                {
                    var sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string text = "";
                    text = string.Concat(new string[]
					{
						text,
						"SELECT VerificationTemplatePost.AmountType,VerificationTemplatePost.Debit,VerificationAccount.Number FROM VerificationTemplatePost, VerificationAccount WHERE VerificationTemplatePost.Active = 'True' AND VerificationTemplatePost.VerificationAccountID = VerificationAccount.VerificationAccountID AND VerificationTemplatePost.VerificationTemplateID = @VerificationTemplateID"
					});
                    sqlCommand.CommandText = string.Format(text, this.Name);
                    sqlCommand.Parameters.AddWithValue("@VerificationTemplateID", this.currentVerificationTemplate);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            string text2 = "";
                            // AmountType holds the index into transactionType as a string and is
                            // turned back into the display name; for example, "1" becomes
                            // transactionType[1]. A value with no matching index is shown as the
                            // raw stored text.
                            text2 = sqlDataReader["AmountType"].ToString();
                            for (int i = 0; i < this.transactionType.Length; i++)
                            {
                                if (i.ToString() == text2)
                                {
                                    text2 = this.transactionType[i];
                                    break;
                                }
                            }
                            // Debit is stored as "True" or "False" and decides which column of the
                            // row gets the account number.
                            this.PostsAddItem(text2, Convert.ToBoolean(sqlDataReader["Debit"].ToString()), sqlDataReader["Number"].ToString());
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Leaving the text box saves at once, so the template text is stored without a separate
        /// save step.
        /// </summary>
        private void textBoxText_Leave(object sender, EventArgs e)
        {
            this.textBoxText.Text = ProperSqlString(this.textBoxText.Text);
            SaveChanges();
        }

        /// <summary>
        /// Resets the editor and, once company, currency and transaction are all chosen, loads the
        /// matching template. It then limits the transaction type choices to those that fit the
        /// chosen transaction.
        /// </summary>
        private void ValidateForm()
        {
            this.Clear();
            if (!string.IsNullOrEmpty(this.comboBoxCompany.Text) && !string.IsNullOrEmpty(this.comboBoxCurrency.Text) && !string.IsNullOrEmpty(this.comboBoxTransaction.Text))
            {
                // The transaction text is kept here and written back at the end, so the combo box
                // still shows the user's choice after the reload steps.
                string text = this.comboBoxTransaction.Text;
                this.groupBoxVerificationTemplate.Enabled = true;
                    LoadTemplate();
                // The comparisons can reach index 6 of transaction, and the lists use indexes up
                // to 5 of transactionType. Transactions 0, 1, 4, 5 and 6 offer types 0, 1, 2 and
                // 5; transaction 2 offers only type 3; transaction 3 offers types 3 and 4. Any
                // other transaction leaves the previous choices in place.
                if (this.comboBoxTransaction.Text == this.transaction[0] || this.comboBoxTransaction.Text == this.transaction[1] || this.comboBoxTransaction.Text == this.transaction[4] || this.comboBoxTransaction.Text == this.transaction[5] || this.comboBoxTransaction.Text == this.transaction[6])
                {
                    this.comboBoxTransactionType.Items.Clear();
                    this.comboBoxTransactionType.Items.Add(this.transactionType[0]);
                    this.comboBoxTransactionType.Items.Add(this.transactionType[1]);
                    this.comboBoxTransactionType.Items.Add(this.transactionType[2]);
                    this.comboBoxTransactionType.Items.Add(this.transactionType[5]);
                }
                else
                {
                    if (this.comboBoxTransaction.Text == this.transaction[2])
                    {
                        this.comboBoxTransactionType.Items.Clear();
                        this.comboBoxTransactionType.Items.Add(this.transactionType[3]);
                    }
                    else
                    {
                        if (this.comboBoxTransaction.Text == this.transaction[3])
                        {
                            this.comboBoxTransactionType.Items.Clear();
                            this.comboBoxTransactionType.Items.Add(this.transactionType[3]);
                            this.comboBoxTransactionType.Items.Add(this.transactionType[4]);
                        }
                    }
                }
                // Re-checks the Add button, because the type choices may have changed.
                this.ValidateVerificationForm();
                this.comboBoxTransaction.Text = text;
                return;
            }
            else
            {
                this.comboBoxTransactionType.Items.Clear();
                // Without all three choices the template group is disabled, so neither text nor
                // posts can be edited.
                this.groupBoxVerificationTemplate.Enabled = false;
                return;
            }
        }

        /// <summary>
        /// Writes the text box to the current template. It first inserts a new template through
        /// SaveNew when no ID is held yet.
        /// </summary>
        private void SaveChanges()
        {
            if (!string.IsNullOrEmpty(this.comboBoxCompany.Text) && !string.IsNullOrEmpty(this.comboBoxCurrency.Text) && !string.IsNullOrEmpty(this.comboBoxTransaction.Text))
            {
                if (string.IsNullOrEmpty(this.currentVerificationTemplate))
                {
                    this.SaveNew();
                }
                // This is tested again rather than handled with else, because SaveNew sets the ID
                // on success. If the insert failed, the ID is still empty and no update is tried.
                if (!string.IsNullOrEmpty(this.currentVerificationTemplate))
                {
                    var sqlConnection = new SqlConnection();
                    sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
                    this.ProcessStart();
                    try
                    {
                        var sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        string text = "";
                        DateTime now = DateTime.Now;
                        text = string.Concat(new string[]
						{
							text,
							"UPDATE VerificationTemplate SET Text = @Text, DateModified = @DateModified, UserModified = @UserModified WHERE VerificationTemplateID = @VerificationTemplateID"
						});
                        sqlCommand.CommandText = string.Format(text, this.Name);
                        sqlCommand.Parameters.AddWithValue("@Text", this.textBoxText.Text);
                        sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                        sqlCommand.Parameters.AddWithValue("@VerificationTemplateID", this.currentVerificationTemplate);
                        sqlConnection.Open();
                        sqlCommand.ExecuteNonQuery();
                        // The text colour changes only after ExecuteNonQuery returns; a
                        // SqlException skips this and leaves the colour as it was.
                        this.Saved();
                    }
                    catch (SqlException ex)
                    {
                        this.SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    // The update is logged with the template ID, after the connection has been
                    // closed.
                    this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Update, "VerificationTemplate", this.currentVerificationTemplate);
                    this.ProcessStop();
                }
            }
        }

        /// <summary>
        /// Inserts a new active template for the chosen company, currency and transaction and keeps
        /// its new ID. It refuses to run while an ID is already held, so one editor state never
        /// inserts a template twice.
        /// </summary>
        private void SaveNew()
        {
            if (!string.IsNullOrEmpty(this.comboBoxCompany.Text) && !string.IsNullOrEmpty(this.comboBoxCurrency.Text) && !string.IsNullOrEmpty(this.comboBoxTransaction.Text))
            {
                if (!string.IsNullOrEmpty(this.currentVerificationTemplate))
                {
                    MessageBox.Show("currentVerificationTemplate is not empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                var sqlConnection = new SqlConnection();
                sqlConnection = this.ConnectToDatabase(this.databaseConnection2);

                // Uses the same index-as-string encoding of the transaction as LoadTemplate, so
                // the two methods agree on the stored TransactionType.
                int i;
                string text = "";
                for (i = 0; i < this.transaction.Length; i++)
                {
                    if (this.transaction[i] == this.comboBoxTransaction.Text)
                    {
                        break;
                    }
                }
                if (i < this.transaction.Length)
                {
                    text = i.ToString();
                }
                string text2 = "";

                this.ProcessStart();
                try
                {
                    var sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str = "";
                    str = string.Concat(new string[]
					{
						str,
						"SELECT CompanyID FROM Company WHERE Name = @CompanyName"
					});
                    sqlCommand.CommandText = string.Format(str, this.Name);
                    sqlCommand.Parameters.AddWithValue("@CompanyName", this.comboBoxCompany.Text);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        // The company ID is looked up by name; if several rows share the name, the
                        // last one read is used.
                        while (sqlDataReader.Read())
                        {
                            text2 = sqlDataReader["CompanyID"].ToString();
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(this.currentVerificationTemplate))
                        {
                            MessageBox.Show("Could not find company name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // A second command on the same connection object, which is reopened after the
                // finally above closed it.
                try
                {
                    var sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    // DateCreated and DateModified each take their own DateTime.Now call, so the
                    // two values can differ by the time between the calls.
                    DateTime now = DateTime.Now;
                    DateTime now2 = DateTime.Now;
                    string str2 = "";
                    // The 'True' literal for Active is split over two strings; joined, they read
                    // VALUES('True', @TransactionType, ...). The trailing select @@identity
                    // returns the new identity value in the same batch.
                    str2 = string.Concat(new string[]
					{
						str2,
						"INSERT INTO [VerificationTemplate] ([Active],[TransactionType],[CompanyID],[Currency],[Text],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('",
						"True', @TransactionType, @CompanyID, @Currency, @Text, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo"
					});
                    sqlCommand.CommandText = string.Format(str2, this.Name);
                    sqlCommand.Parameters.AddWithValue("@TransactionType", text);
                    sqlCommand.Parameters.AddWithValue("@CompanyID", text2);
                    sqlCommand.Parameters.AddWithValue("@Currency", this.comboBoxCurrency.Text);
                    sqlCommand.Parameters.AddWithValue("@Text", this.textBoxText.Text);
                    sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
                    sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now2));
                    sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName);
                    sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        // The new ID is read from IdentityNo. Without a row,
                        // currentVerificationTemplate stays empty, and SaveChanges then skips its
                        // update.
                        this.currentVerificationTemplate = sqlDataReader["IdentityNo"].ToString();
                    }
                }
                catch (SqlException ex2)
                {
                    this.SqlExceptionError(ex2);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Insert, "VerificationTemplate", this.currentVerificationTemplate);
                this.ProcessStop();
            }
        }

        private void Saved()
        {
            // Marks the text as stored by switching it to colorSavedText.
            this.textBoxText.ForeColor = this.colorSavedText;
        }

        /// <summary>
        /// Empties the text, the held template ID and the post list, so the next save starts a new
        /// template unless LoadTemplate finds one first.
        /// </summary>
        private void Clear()
        {
            this.textBoxText.Text = "";
            this.currentVerificationTemplate = "";
            this.listViewPosts.Items.Clear();
        }

        private void comboBoxTransactionType_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void comboBoxSide_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void comboBoxAccount_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Add is enabled only when type, side and account all have text.
        /// </summary>
        private void ValidateVerificationForm()
        {
            if ((!string.IsNullOrEmpty(this.comboBoxTransactionType.Text)) && (!string.IsNullOrEmpty(this.comboBoxSide.Text)) && (!string.IsNullOrEmpty(this.comboBoxAccount.Text)))
            {
                this.buttonAdd.Enabled = true;
                return;
            }
            this.buttonAdd.Enabled = false;
        }

        private void comboBoxTransactionType_TextChanged(object sender, EventArgs e)
        {
            this.ValidateVerificationForm();
        }

        private void comboBoxSide_TextChanged(object sender, EventArgs e)
        {
            this.ValidateVerificationForm();
        }

        private void comboBoxAccount_TextChanged(object sender, EventArgs e)
        {
            this.ValidateVerificationForm();
            this.SetControlToolTip(this.toolTip, this.comboBoxAccount);
        }

        private void comboBoxTransactionType_SelectedValueChanged(object sender, EventArgs e)
        {
            this.ValidateVerificationForm();
            this.SetControlToolTip(this.toolTip, this.comboBoxTransactionType);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            AddPost();
        }

        /// <summary>
        /// Stores one post for the current template, made of a type, a side and an account, and
        /// shows it in the list. It creates the template first if needed.
        /// </summary>
        private void AddPost()
        {
            // The limit is checked before the post is added and uses greater than. For example,
            // with 100 rows the post is still added, and with 101 it is refused.
            if (this.listViewPosts.Items.Count > 100)
            {
                string text;
                // The message follows selectedLanguage: en, no, de and fi each have their own
                // string, and every other value falls back to the last string.
                if (this.selectedLanguage == "en")
                {
                    text = "Maximum number of entries is 100.";
                }
                else
                {
                    if (this.selectedLanguage == "no")
                    {
                        text = "Maksimum antall oppføringer er 100.";
                    }
                    else
                    {
                        if (this.selectedLanguage == "de")
                        {
                            text = "Maksimalt antal opføringer er 100.";
                        }
                        else
                        {
                            if (this.selectedLanguage == "fi")
                            {
                                text = "Merkintöjen enimmäismäärä on 100.";
                            }
                            else
                            {
                                text = "Maximalt antal poster är 100.";
                            }
                        }
                    }
                }
                MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!string.IsNullOrEmpty(this.comboBoxTransactionType.Text) && !string.IsNullOrEmpty(this.comboBoxSide.Text) && !string.IsNullOrEmpty(this.comboBoxAccount.Text))
            {
                // A missing template is inserted first, so the new post has a template ID to point
                // at.
                if (string.IsNullOrEmpty(this.currentVerificationTemplate))
                {
                    this.SaveNew();
                }
                var sqlConnection = new SqlConnection();
                sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
                // GetAccountNumber turns the account combo text into the account number. That
                // number is what the list shows and what the lookup below uses.
                string accountNumber = this.GetAccountNumber(this.comboBoxAccount.Text);

                short num;
                for (num = 0; num < this.listViewPosts.Items.Count; num = (short)((int)num + 1))
                {
                    // A row counts as a duplicate when its type column contains the chosen type
                    // text and the account number sits in the column for the chosen side: column 1
                    // for transactionSide[0], column 2 for transactionSide[1]. Contains is a
                    // substring test, so a type name that is part of a longer one also matches.
                    if (this.listViewPosts.Items[(int)num].SubItems[0].Text.Contains(this.comboBoxTransactionType.Text) && ((this.listViewPosts.Items[(int)num].SubItems[1].Text.Trim() == accountNumber.Trim() && this.comboBoxSide.Text == this.transactionSide[0]) || (this.listViewPosts.Items[(int)num].SubItems[2].Text.Trim() == accountNumber.Trim() && this.comboBoxSide.Text == this.transactionSide[1])))
                    {
                        break;
                    }
                }
                if (num < this.listViewPosts.Items.Count)
                {
                    string text;
                    if (this.selectedLanguage == "en")
                    {
                        text = "An identical entry already exists.";
                    }
                    else
                    {
                        if (this.selectedLanguage == "no")
                        {
                            text = "En identisk oppføring eksisterer allerede.";
                        }
                        else
                        {
                            if (this.selectedLanguage == "de")
                            {
                                text = "En identisk opføring eksisterer allerede.";
                            }
                            else
                            {
                                if (this.selectedLanguage == "fi")
                                {
                                    text = "Vastaava merkintä on jo olemassa.";
                                }
                                else
                                {
                                    text = "En identisk post existerar redan.";
                                }
                            }
                        }
                    }
                    MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                string text2 = "";
                // The chosen type is stored as its index in transactionType; for example,
                // transactionType[2] is stored as "2". A text not found in the array leaves the
                // value empty.
                for (num = 0; num < this.transactionType.Length; num = (short)((int)num + 1))
                {
                    if (this.transactionType[(int)num] == this.comboBoxTransactionType.Text)
                    {
                        break;
                    }
                }
                if (num < this.transactionType.Length)
                {
                    text2 = num.ToString();
                }
                string text3 = "";

                this.ProcessStart();
                try
                {
                    var sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str = "";
                    str = string.Concat(new string[]
					{
						str,
						"SELECT VerificationAccountID FROM VerificationAccount WHERE Number = @Number"
					});
                    sqlCommand.CommandText = string.Format(str, this.Name);
                    sqlCommand.Parameters.AddWithValue("@Number", accountNumber);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    // If several accounts share the number, the last ID read is used.
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            text3 = sqlDataReader["VerificationAccountID"].ToString();
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(this.currentVerificationTemplate))
                        {
                            MessageBox.Show("Could not find account number", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // Any side other than transactionSide[1] is stored as debit.
                bool flag = true;
                if (this.comboBoxSide.Text == this.transactionSide[1])
                {
                    flag = false;
                }
                try
                {
                    var sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string text4 = "";
                    // Uses the same split 'True' literal as SaveNew. Debit is sent as "True" or
                    // "False", the form that LoadPosts reads back with Convert.ToBoolean.
                    text4 = string.Concat(new string[]
					{
						text4,
						"INSERT INTO [VerificationTemplatePost] ([Active],[VerificationTemplateID],[VerificationAccountID],[AmountType],[Debit]) VALUES('",
						"True', @VerificationTemplateID, @VerificationAccountID, @AmountType, @Debit); select @@identity as IdentityNo"
					});
                    sqlCommand.CommandText = string.Format(text4, this.Name);
                    sqlCommand.Parameters.AddWithValue("@VerificationTemplateID", this.currentVerificationTemplate);
                    sqlCommand.Parameters.AddWithValue("@VerificationAccountID", text3);
                    sqlCommand.Parameters.AddWithValue("@AmountType", text2);
                    sqlCommand.Parameters.AddWithValue("@Debit", flag.ToString());
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                    }
                }
                catch (SqlException ex2)
                {
                    this.SqlExceptionError(ex2);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // The list row is added only after the insert succeeded, so the list mirrors what
                // was stored; adding the row also re-runs the balance check.
                this.PostsAddItem(this.comboBoxTransactionType.Text, flag, accountNumber);
                // This is logged as an Update of the template, not as an insert of a post.
                this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Update, "VerificationTemplate", this.currentVerificationTemplate);
                this.ProcessStop();
            }
        }

        /// <summary>
        /// Adds one list row. Column 0 holds the type name, column 1 holds the account number for a
        /// debit post and column 2 holds it for a credit post, with the other column left empty.
        /// Remove, AddPost and ValidateListView rely on this layout to find the side.
        /// </summary>
        private void PostsAddItem(string type, bool debit, string number)
        {
            bool flag = true;
            var listViewItem = new ListViewItem();
            listViewItem.Text = type;
            if (debit == flag)
            {
                listViewItem.SubItems.Add(number);
                listViewItem.SubItems.Add("");
            }
            else
            {
                listViewItem.SubItems.Add("");
                listViewItem.SubItems.Add(number);
            }
            this.listViewPosts.Items.Add(listViewItem);
            var disposable = listViewItem as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            this.ValidateListView();
        }

        private void listViewPosts_ColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            ValidateListView();
        }

        /// <summary>
        /// Checks that the weighted debit and credit sides match and colours the type column of
        /// every row. Each row's type name is turned back into its index and given a weight: index
        /// 0 gives 1001, 1 gives 1000, 2 gives 1, 3 gives 1001, and any other index gives 0. The
        /// weight goes to the debit sum if column 1 has text and to the credit sum if column 2 has
        /// text.
        /// </summary>
        private void ValidateListView()
        {
            if (this.listViewPosts.Items.Count != 0)
            {
                long num = 0L;
                long num2 = 0L;
                for (short num3 = 0; num3 < this.listViewPosts.Items.Count; num3 = (short)((int)num3 + 1))
                {
                    // A type name not found in transactionType leaves num4 at 0, so it weighs 1001
                    // like type 0.
                    short num4 = 0;
                    for (short num5 = 0; num5 < this.transactionType.Length; num5 = (short)((int)num5 + 1))
                    {
                        if (this.transactionType[(int)num5] == this.listViewPosts.Items[(int)num3].SubItems[0].Text)
                        {
                            num4 = num5;
                            break;
                        }
                    }
                    long num6 = 0L;
                    if (num4 == 0)
                    {
                        num6 = 1001L;
                    }
                    else
                    {
                        if (num4 == 1)
                        {
                            num6 = 1000L;
                        }
                        else
                        {
                            if (num4 == 2)
                            {
                                num6 = 1L;
                            }
                            else
                            {
                                if (num4 == 3)
                                {
                                    num6 = 1001L;
                                }
                            }
                        }
                    }
                    if (this.listViewPosts.Items[(int)num3].SubItems[1].Text != "")
                    {
                        num += num6;
                    }
                    if (this.listViewPosts.Items[(int)num3].SubItems[2].Text != "")
                    {
                        num2 += num6;
                    }
                }
                Color colorChangedText = default(Color);
                // Example: type 0 on debit and type 3 on credit give 1001 against 1001, so the
                // rows get colorChangedText. Type 0 on debit and type 1 on credit give 1001
                // against 1000, so they get colorInvalidText.
                if (num == num2)
                {
                    colorChangedText = this.colorChangedText;
                }
                else
                {
                    colorChangedText = this.colorInvalidText;
                }

                for (short num5 = 0; num5 < this.listViewPosts.Items.Count; num5 = (short)((int)num5 + 1))
                {
                    this.listViewPosts.Items[(int)num5].SubItems[0].ForeColor = colorChangedText;
                }
            }
        }

        /// <summary>
        /// Scans from the last row upward and removes only the first selected row it meets, the
        /// selected row nearest the bottom; other selected rows stay.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            bool selected = true;
            int num = this.listViewPosts.Items.Count - 1;
            if (num > -1)
            {
                do
                {
                    if (this.listViewPosts.Items[num].Selected == selected)
                    {
                        this.Remove(num);
                        return;
                    }

                    num--;
                }
                while (num > -1);
            }
        }

        /// <summary>
        /// Marks the matching posts of the current template inactive in the database, then drops
        /// the list row. The type, side and account number are read back from the row through the
        /// column layout that PostsAddItem builds.
        /// </summary>
        private void Remove(int row)
        {
            short num = 0;
            // A type not found in transactionType is sent as AmountType "0".
            for (short num2 = 0; num2 < this.transactionType.Length; num2 = (short)((int)num2 + 1))
            {
                if (this.transactionType[(int)num2] == this.listViewPosts.Items[row].SubItems[0].Text)
                {
                    num = num2;
                    break;
                }
            }
            bool flag = true;
            string text = "";
            string text2 = text;
            if (this.listViewPosts.Items[row].SubItems[1].Text != text)
            {
                text2 = this.listViewPosts.Items[row].SubItems[1].Text.Trim();
            }
            // A number in column 2 marks a credit post; it overrides column 1 and sets Debit to
            // False.
            if (this.listViewPosts.Items[row].SubItems[2].Text != "")
            {
                text2 = this.listViewPosts.Items[row].SubItems[2].Text.Trim();
                flag = false;
            }
            var sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            this.ProcessStart();
            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                // Posts are not deleted but set to Active = 'False', which hides them from
                // LoadPosts. The UPDATE joins the account table to match by account number, and it
                // affects every post of this template with the same type, side and account.
                str = string.Concat(new object[]
				{
					str,
					"UPDATE VerificationTemplatePost SET Active = 'False' FROM VerificationTemplatePost, VerificationAccount WHERE  VerificationTemplatePost.AmountType = @AmountType",
					" AND VerificationTemplatePost.Debit = @Debit",
					" AND VerificationTemplatePost.VerificationAccountID = VerificationAccount.VerificationAccountID AND VerificationTemplatePost.VerificationTemplateID = @VerificationTemplateID",
					" AND VerificationAccount.Number = @Number"
				});
                sqlCommand.CommandText = string.Format(str, this.Name);
                sqlCommand.Parameters.AddWithValue("@AmountType", num.ToString());
                sqlCommand.Parameters.AddWithValue("@Debit", flag.ToString());
                sqlCommand.Parameters.AddWithValue("@VerificationTemplateID", this.currentVerificationTemplate);
                sqlCommand.Parameters.AddWithValue("@Number", text2);
                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();
                // The list row is removed only after the update ran. On a SqlException the row
                // stays and the balance check is not re-run.
                this.listViewPosts.Items.RemoveAt(row);
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            this.ValidateListView();
            this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Update, "VerificationTemplate", this.currentVerificationTemplate);
            this.ProcessStop();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            VerificationTemplateClose();
        }

        /// <summary>
        /// Clicking the column that is already sorted flips the order, and clicking another column
        /// sorts it ascending. currentColumn and currentSortAscending keep this state between
        /// clicks.
        /// </summary>
        private void listViewPosts_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool flag = true;
            if (e.Column == (int)this.currentColumn)
            {
                bool flag2 = this.currentSortAscending;
                if (flag2 == flag)
                {
                    this.currentSortAscending = false;
                }
                else
                {
                    if (!flag2)
                    {
                        this.currentSortAscending = true;
                    }
                }
            }
            else
            {
                this.currentSortAscending = true;
            }
            this.currentColumn = (short)e.Column;
            this.SortListView(this.listViewPosts, (short)e.Column, this.currentSortAscending);
        }

        /// <summary>
        /// Lays out the controls for the current form size from a base design of 525 by 381, scaled
        /// by autoScaleRatioX and autoScaleRatioY. num and num2 are the width and height beyond
        /// that base, less half of autoScaleExtraX or autoScaleExtraY. Controls on the right or
        /// bottom edge move by them, and the list and group box grow by them.
        /// </summary>
        private void VerificationTemplateResizeForm()
        {
            var size = base.Size;
            int num = size.Width - Convert.ToInt32(this.autoScaleRatioX * 525.0) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
            size = base.Size;
            int num2 = size.Height - Convert.ToInt32(this.autoScaleRatioY * 381.0) - Convert.ToInt32(this.autoScaleExtraY * 0.5);

            // num3 is half the extra width minus 60 scaled, clamped to the range 0 to 100 scaled.
            // num4 is a third of the extra width, capped at 40 scaled, with no lower bound.
            // Example with ratio 1 and no extra: width 725 gives num 200, num3 = 100 - 60 = 40,
            // and num4 = 66, capped to 40.
            int num3 = num / 2 - Convert.ToInt32(this.autoScaleRatioX * 60.0);
            if (num3 < 0)
            {
                num3 = 0;
            }
            else
            {
                if (num3 > Convert.ToInt32(this.autoScaleRatioX * 100.0))
                {
                    num3 = Convert.ToInt32(this.autoScaleRatioX * 100.0);
                }
            }
            int num4 = num / 3;
            if (num4 > Convert.ToInt32(this.autoScaleRatioX * 40.0))
            {
                num4 = Convert.ToInt32(this.autoScaleRatioX * 40.0);
            }
            Point location = default(Point);
            // The Remove button keeps its left edge and only moves down by the extra height.
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 6.0), Convert.ToInt32(this.autoScaleRatioY * 179.0) + num2);
            this.buttonRemove.Location = location;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 388.0) + num, Convert.ToInt32(this.autoScaleRatioY * 59.0));
            this.buttonAdd.Location = location;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 411.0) + num, Convert.ToInt32(this.autoScaleRatioY * 310.0) + num2);
            this.buttonClose.Location = location;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 416.0) + num4 + num3, Convert.ToInt32(this.autoScaleRatioY * 20.0));
            // A Size built from a Point takes X as the width and Y as the height, so these points
            // set sizes, not positions.
            Size size2 = new Size(location);
            this.textBoxText.Size = size2;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 480.0) + num, Convert.ToInt32(this.autoScaleRatioY * 208.0) + num2);
            size2 = new Size(location);
            this.groupBoxVerificationTemplate.Size = size2;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 468.0) + num, Convert.ToInt32(this.autoScaleRatioY * 86.0) + num2);
            size2 = new Size(location);
            this.listViewPosts.Size = size2;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 120.0) + num4 + num3, Convert.ToInt32(this.autoScaleRatioY * 21.0));
            size2 = new Size(location);
            this.comboBoxTransactionType.Size = size2;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 62.0) + num4, Convert.ToInt32(this.autoScaleRatioY * 21.0));
            size2 = new Size(location);
            this.comboBoxSide.Size = size2;
            // Each combo box in the row moves right by the growth of the boxes before it. The side
            // box moves by the type box's growth, num4 + num3, and the account box moves by that
            // plus the side box's num4, which is why num5 doubles num4.
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 132.0) + num4 + num3, Convert.ToInt32(this.autoScaleRatioY * 60.0));
            this.comboBoxSide.Location = location;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 129.0) + num4 + num3, Convert.ToInt32(this.autoScaleRatioY * 44.0));
            this.labelSide.Location = location;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 182.0) + num4 + num3, Convert.ToInt32(this.autoScaleRatioY * 21.0));
            size2 = new Size(location);
            this.comboBoxAccount.Size = size2;
            int num5 = num4 * 2;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 200.0) + num5 + num3, Convert.ToInt32(this.autoScaleRatioY * 60.0));
            this.comboBoxAccount.Location = location;
            location = new Point(Convert.ToInt32(this.autoScaleRatioX * 197.0) + num5 + num3, Convert.ToInt32(this.autoScaleRatioY * 44.0));
            this.labelAccount.Location = location;
        }
    }
}
