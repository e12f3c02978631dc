/*
 * Handles deleting and saving on the verification list form: it deletes single posts and whole
 * verifications, saves edits to the current verification, keeps the list rows in step with the
 * database, lays out the controls when the form is resized and writes the form settings to a file.
 * Every database step builds a parameterised command, opens the connection from ConnectToDatabase,
 * runs the command and closes the connection again in a finally block. A SqlException is passed to
 * SqlExceptionError and the method returns at once. Database work sits between ProcessStart and
 * ProcessStop. Each finished change is logged through InsertLogEntry. The fields
 * currentVerification and currentVerificationPost hold the verification and post being edited, and
 * an empty string in either means nothing is loaded.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Threading;
using System.IO;

namespace Ekonomi
{

    public partial class VerificationList : Form
    {
        /////////////////////////////////////////////////////////////////////////////////////
        private void PostDelete(string account, string amount)
        {
            // Deactivates one post of the current verification, found by account number and
            // amount, then reloads the post list and logs the change against the verification. The
            // account number has to be turned into its VerificationAccountID first, because posts
            // store the ID and not the number.
            SqlConnection sqlCon4 = new SqlConnection();
            SqlConnection sqlCon1 = ConnectToDatabase(databaseConnection2);
            
            //Processmeddelande
            ProcessStart();

            #region Get AccountID from Account
            // Stays empty if no active account has this number. The update below then runs with an
            // empty account ID.
            string VerificationAccountID = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon1;
                command.CommandType = System.Data.CommandType.Text;

                string commandstring = "";
                commandstring = "SELECT VerificationAccount.VerificationAccountID FROM VerificationAccount WHERE VerificationAccount.Active = 'True' AND VerificationAccount.Number = @account";
                command.CommandText = string.Format(commandstring, Name);
                command.Parameters.AddWithValue("@account", account ?? "");
                sqlCon1.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    while (dataReader.Read())
                    {
                        // When several active accounts share the number, the loop keeps the ID
                        // from the last row read.
                        VerificationAccountID = dataReader["VerificationAccountID"].ToString();
                    }
                }

            }
            catch (SqlException se)
            {
                this.SqlExceptionError(se);
                // Returning here skips the update, the list refresh, the log entry and
                // ProcessStop.
                return;
            }
            finally
            {
                sqlCon1.Close();
            }
            #endregion

            #region Update connected VerificationPost table
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon1;
                command.CommandType = System.Data.CommandType.Text;

                string commandstring = "";
                // TOP (1) means that when a verification has two posts with the same amount on the
                // same account, only one of them is deactivated, which matches removing a single
                // row from the post list.
                commandstring = "UPDATE TOP (1)  VerificationPost SET Active = 'False' WHERE Amount = @amount AND VerificationAccountID = @verificationAccountId AND VerificationID = @verificationId";
                command.CommandText = string.Format(commandstring, Name);
                // The amount comes from displayed text and may use a comma as the decimal sign. It
                // is rewritten with a dot, so "1234,50" is sent as "1234.50", and SQL Server can
                // then compare it with the stored Amount.
                command.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                command.Parameters.AddWithValue("@verificationAccountId", VerificationAccountID);
                command.Parameters.AddWithValue("@verificationId", currentVerification ?? "");
                sqlCon1.Open();
                int recordInserted = command.ExecuteNonQuery();

            }
            catch (SqlException se)
            {
                this.SqlExceptionError(se);
                return;
            }
            finally
            {
                sqlCon1.Close();
            }
            #endregion

            //Uppdatera postlista
            UpdatePostList();

            //Skriv till Logfilen
            InsertLogEntry(SqlTransactionType.Update, "Verification", currentVerification);

            //ta bort processmeddelande
            ProcessStop();
        }

        /// <summary>
        /// Resets the post editor to a new, unsaved post: the empty currentVerificationPost marks a
        /// new post, the amount shows a formatted zero and the post text is cleared. The saved
        /// state and validation are then updated.
        /// </summary>
        private void PostClear()
        {
            //Ny post
            currentVerificationPost = "";

            // The zero is formatted with the currency that is in the currency box at the time of
            // the call. When VerificationClear calls this method, that box has already been
            // emptied.
            textBoxAmount.Text = ConvertToPrice(textBoxCurrency.Text, "0", false, false);
            textBoxPostText.Text = "";
            PostSaved();

            ValidatePost();
        }

        /// <summary>
        /// Resets the whole form to the state where no verification is loaded: the fields and the
        /// post list are emptied, the date is set to now, both editing group boxes are disabled and
        /// the form is marked as saved. PostClear runs inside it, so the post editor is reset as
        /// well.
        /// </summary>
        private void VerificationClear()
        {
            //Ny verifikation
            currentVerification = "";

            textBoxText.Text = "";
            textBoxNumber.Text = "";
            // The balance is formatted before the currency box is cleared on the next line, so the
            // zero still uses the currency of the verification being closed. Swapping these two
            // lines would format it with an empty currency.
            textBoxBalance.Text = ConvertToPrice(textBoxCurrency.Text, "0", false, false);
            textBoxCurrency.Text = "";
            checkBoxExported.Checked = false;
            DateTime Date = DateTime.Now;
            dateTimePickerDate.Value = Date;
            listViewPosts.Items.Clear();

            // This runs after currencyBox has been cleared, so the post amount is formatted as a
            // zero with no currency.
            PostClear();

            // Both group boxes are disabled so that no verification or post can be edited while
            // currentVerification is empty.
            groupBoxVerification.Enabled = false;
            groupBoxPost.Enabled = false;
            VerificationSaved();
            ValidateForm();
        }

        private void buttonPostClear_Click(object sender, System.EventArgs e)
        {
            PostClear();
        }

        private void buttonVerificationRemove_Click(object sender, System.EventArgs e)
        {
            DeleteVerification();
        }

        /// <summary>
        /// After the user confirms, every selected row of the verification list is deleted in the
        /// database and removed from the list. If the verification being edited is among them, the
        /// editor is cleared as well.
        /// </summary>
        private void DeleteVerification()
        {
            bool flag = true;

            string strMessage1 = "";

            // The prompt is chosen by the language code. Any code other than the four tested here
            // gets the Swedish text.
            if (selectedLanguage == "en")
                strMessage1 = "Do you want to delete the selected verifications?";
            else if (selectedLanguage == "no")
                strMessage1 = "Vil du slette valgte verifikasjoner";
            else if (selectedLanguage == "de")
                strMessage1 = "Vil du slette udvalgte verifikationer?";
            else if (selectedLanguage == "fi")
                strMessage1 = "Haluatko poistaa valitut tarkistukset?";
            else
                strMessage1 = "Vill du ta bort markerade verifikationer?";

            // The dialog only offers Yes and No, so any result other than No is taken as
            // confirmation.
            if (MessageBox.Show(this, strMessage1, GetMessageTitle(strMessage1), MessageBoxButtons.YesNo, MessageBoxIcon.Information) != System.Windows.Forms.DialogResult.No)
            {
                // The loop runs from the last index down to the first, so RemoveAt only shifts
                // rows that have already been visited. A forward loop would skip the row that
                // follows each removed one.
                for (int i = listViewVerification.Items.Count - 1; i > -1; i--)
                {
                    if (listViewVerification.Items[i].Selected == flag)
                    {
                        VerificationDelete(listViewVerification.Items[i].SubItems[0].Text);
                        // The ID is compared while the row still exists. The editor is cleared
                        // only when the deleted verification is the one that is open, which leaves
                        // currentVerification empty.
                        if (listViewVerification.Items[i].SubItems[0].Text == currentVerification)
                        {
                            VerificationClear();
                        }
                        listViewVerification.Items.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Soft-deletes one verification. It reads which source record the verification came from,
        /// marks the verification and all of its posts inactive, and then marks that source record
        /// as not accounted again. For OCR files it also marks the payments of that file as not
        /// accounted. Each UPDATE runs on its own connection with no shared transaction, so if a
        /// later step fails, the earlier ones stay in the database.
        /// </summary>
        private void VerificationDelete(string id)
        {
            SqlConnection sqlCon2 = new SqlConnection();
            SqlConnection sqlCon3 = ConnectToDatabase(databaseConnection2);
            DateTime dateNow = DateTime.Now;

            #region Get cell value from TableName and TableID from listed verification to delete
            // Both values stay empty when no active verification has this ID. In that case neither
            // source-record branch below matches, and only the verification and post updates run.
            string strTableName = "";
            string strTableID = "";
            //Processmeddelande
            ProcessStart();
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlCon3;
                command.CommandType = System.Data.CommandType.Text;

                string commandstring = "";
                commandstring = "SELECT Verification.TableName,Verification.TableID FROM Verification WHERE Verification.Active = 'True' AND VerificationID = @id";
                command.CommandText = string.Format(commandstring, Name);
                command.Parameters.AddWithValue("@id", id ?? "");
                sqlCon3.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows == true)
                {
                    while (dataReader.Read())
                    {
                        // When several rows match, the last row read sets the values.
                        strTableName = dataReader["TableName"].ToString();
                        strTableID = dataReader["TableID"].ToString();
                    }
                }
            }
            catch (SqlException se)
            {
                this.SqlExceptionError(se);
                return;
            }
            finally
            {
                sqlCon3.Close();
            }
            #endregion

            #region Update chosen listed verification to false 
            // The verification row is kept but marked inactive, and it gets the current time and
            // the logged-in user name as its modification stamp. The same dateNow value is used
            // for every table touched in this call.
            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = sqlCon3;
                command2.CommandType = System.Data.CommandType.Text;

                string commandstring2 = "";
                commandstring2 = "UPDATE Verification SET Active = 'False', DateModified = @dateModified, UserModified = @userModified  WHERE VerificationID = @id";
                command2.CommandText = string.Format(commandstring2, Name);
                command2.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateNow));
                command2.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@id", id ?? "");
                sqlCon3.Open();
                int recordUpdated = command2.ExecuteNonQuery();
            }
            catch (SqlException se)
            {
                this.SqlExceptionError(se);
                return;
            }
            finally
            {
                sqlCon3.Close();
            }
            #endregion

            #region UPDATE VerificationPost,[Bill,CreditBill,OCRFile,Payment) TO Accounted = FALSE
            try
            {
                SqlCommand command3 = new SqlCommand();
                command3.Connection = sqlCon3;
                command3.CommandType = System.Data.CommandType.Text;

                string commandstring3 = "";
                // All posts of the verification are deactivated, whatever their account or amount.
                commandstring3 = "UPDATE VerificationPost SET Active = 'False' WHERE VerificationID = @id";
                command3.CommandText = string.Format(commandstring3, Name);
                command3.Parameters.AddWithValue("@id", id ?? "");
                sqlCon3.Open();
                int recordUpdated3 = command3.ExecuteNonQuery();
            }
            catch (SqlException se)
            {
                this.SqlExceptionError(se);
                return;
            }
            finally
            {
                sqlCon3.Close();
            }

            //Skriv till Logfilen
            InsertLogEntry(SqlTransactionType.Update, "Verification", id);

            // The table name comes from the database but can only be one of these fixed names when
            // it is put into the SQL text. The key column is derived from it, so "Bill" gives the
            // column "BillID".
            if ((strTableName == "Bill") || (strTableName == "CreditBill") || (strTableName == "Payment"))
            {
                try
                {
                    SqlCommand command4 = new SqlCommand();
                    command4.Connection = sqlCon3;
                    command4.CommandType = System.Data.CommandType.Text;

                    string commandstring4 = "";
                    // For example, strTableName "Payment" with TableID 42 turns into an UPDATE of
                    // Payment where PaymentID is 42. The ID itself is still passed as a parameter.
                    commandstring4 = "UPDATE " + strTableName + " SET Accounted = 'False', DateModified = @dateModified, UserModified = @userModified WHERE " + strTableName + "ID = @tableId";
                    command4.CommandText = string.Format(commandstring4, Name);
                    command4.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateNow));
                    command4.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    command4.Parameters.AddWithValue("@tableId", strTableID);
                    sqlCon3.Open();
                    int recordUpdated4 = command4.ExecuteNonQuery();
                }
                catch (SqlException se)
                {
                    this.SqlExceptionError(se);
                    return;
                }
                finally
                {
                    sqlCon3.Close();
                }

                //Skriv till Logfilen
                InsertLogEntry(SqlTransactionType.Update, strTableName, strTableID);
            }
            else if ((strTableName == "OCRfile") || (strTableName == "OCRFile"))
            {
                // Both spellings are accepted. The spelling that is stored is also the one used in
                // the table and column names of the UPDATE.
                try
                {
                    SqlCommand command6 = new SqlCommand();
                    command6.Connection = sqlCon3;
                    command6.CommandType = System.Data.CommandType.Text;

                    string commandstring4 = "";
                    commandstring4 = "UPDATE " + strTableName + " SET Accounted = 'False', DateModified = @dateModified, UserModified = @userModified WHERE " + strTableName + "ID = @tableId";
                    command6.CommandText = string.Format(commandstring4, Name);
                    command6.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateNow));
                    command6.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    command6.Parameters.AddWithValue("@tableId", strTableID);
                    sqlCon3.Open();
                    int recordUpdated4 = command6.ExecuteNonQuery();
                }
                catch (SqlException se)
                {
                    this.SqlExceptionError(se);
                    return;
                }
                finally
                {
                    sqlCon3.Close();
                }

                //För att sätt betalningarna som inte är bokförda i ocrfilen som inte är bokförda
                try
                {
                    SqlCommand command7 = new SqlCommand();
                    command7.Connection = sqlCon3;
                    command7.CommandType = System.Data.CommandType.Text;

                    string commandstring3 = "";
                    // Payments that were imported from the OCR file point back to it through
                    // OCRfileID. They are reset together with the file, so none of them stays
                    // marked as accounted once its verification is gone.
                    commandstring3 = "UPDATE Payment SET Accounted = 'False', DateModified = @dateModified, UserModified = @userModified WHERE OCRfileID = @tableId";
                    command7.CommandText = string.Format(commandstring3, Name);
                    command7.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateNow));
                    command7.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    command7.Parameters.AddWithValue("@tableId", strTableID);
                    sqlCon3.Open();
                    int recordUpdated3 = command7.ExecuteNonQuery();
                }
                catch (SqlException se)
                {
                    this.SqlExceptionError(se);
                    return;
                }
                finally
                {
                    sqlCon3.Close();
                }

                //Skriv till Log Tabellen
                InsertLogEntry(SqlTransactionType.Update, strTableName, strTableID);
            }

            //ta bort processmeddelande
            ProcessStop();
            #endregion
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            VerificationListClose();
        }

        /// <summary>
        /// Clicking the column that is already sorted reverses the direction. Clicking another
        /// column sorts it ascending. The column and direction are saved so the next click can be
        /// compared.
        /// </summary>
        private void listViewVerification_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool flag = true;

            // For example, two clicks on column 2 give ascending and then descending, and a later
            // click on column 3 starts again with ascending.
            if (e.Column == currentColumnVerification)
            {
                bool flag1 = currentSortAscendingVerification;
                if (flag1 == flag)
                {
                    currentSortAscendingVerification = false;
                }
                else if (!flag1)
                {
                    currentSortAscendingVerification = true;
                }
            }
            else
            {
                currentSortAscendingVerification = true;
            }
            // The column is stored after the comparison above, because that comparison needs the
            // column of the previous click.
            currentColumnVerification = (short)(e.Column);
            SortListView(listViewVerification, (short)e.Column, currentSortAscendingVerification);
        }


        /// <summary>
        /// The same toggle as for the verification list, kept in its own fields so that each list
        /// remembers its own sort column and direction.
        /// </summary>
        private void listViewPosts_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool flag = true;

            if (e.Column == currentColumnPost)
            {
                bool flag1 = currentSortAscendingPost;
                if (flag1 == flag)
                {
                    currentSortAscendingPost = false;
                }
                else if (!flag1)
                {
                    currentSortAscendingPost = true;
                }
            }
            else
            {
                currentSortAscendingPost = true;
            }
            currentColumnPost = (short)(e.Column);
            SortListView(listViewPosts, (short)e.Column, currentSortAscendingPost);
        }

        private void buttonSaveChanges_Click(object sender, System.EventArgs e)
        {
            VerificationSaveChanges();
        }

        /// <summary>
        /// Writes the header fields of the current verification (series, number, text and date)
        /// back to the database, stamps the modification time and user, logs the change and then
        /// reloads only that verification's row in the list. An empty text field stops the save
        /// with a message and nothing is written.
        /// </summary>
        private void VerificationSaveChanges()
        {
            //ok Validate    
            if (string.IsNullOrEmpty(textBoxText.Text))
            {
                string strMessage1 = "";

                if (selectedLanguage == "en")
                    strMessage1 = "The text field can not be empty.";
                else if (selectedLanguage == "no")
                    strMessage1 = "Tekstfeltet kan ikke være tomt.";
                else if (selectedLanguage == "de")
                    strMessage1 = "Tekstfeltet kan ikke være tomt.";
                else if (selectedLanguage == "fi")
                    strMessage1 = "Tekstikenttä ei voi olla tyhjä.";
                else
                    strMessage1 = "Textfältet kan inte vara tomt.";

                MessageBox.Show(strMessage1, GetMessageTitle(strMessage1), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                SqlConnection sqlCon1 = ConnectToDatabase(databaseConnection2);
                SqlConnection sqlCon4 = new SqlConnection();

                string verificationNumber = "";

                string commandstring = "";
                // An empty number is stored as "-1". VerificationListUpdateCurrentList shows "-1"
                // and "0" as a blank number.
                verificationNumber = textBoxNumber.Text.Trim();
                if (verificationNumber == "")
                {
                    verificationNumber = "-1";
                }

                //Processmeddelande
                ProcessStart();
                #region Update Verification
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = sqlCon1;
                    command.CommandType = System.Data.CommandType.Text;

                    commandstring = "";
                    commandstring = "UPDATE Verification SET Serie = @serie, Number = @number, Text = @text, Date = @date, DateModified = @dateModified, UserModified = @userModified WHERE VerificationID = @verificationId";
                    command.CommandText = string.Format(commandstring, Name);
                    command.Parameters.AddWithValue("@serie", textBoxSerie.Text);
                    command.Parameters.AddWithValue("@number", verificationNumber);
                    command.Parameters.AddWithValue("@text", textBoxText.Text);
                    command.Parameters.AddWithValue("@date", ConvertToSqlDate(dateTimePickerDate.Value));
                    command.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(DateTime.Now));
                    command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@verificationId", currentVerification ?? "");
                    sqlCon1.Open();
                    int recordInserted = command.ExecuteNonQuery();
                }
                catch (SqlException se)
                {
                    this.SqlExceptionError(se);
                    return;
                }
                finally
                {
                    sqlCon1.Close();
                }

                // The form is marked as saved only after the UPDATE has succeeded. If the update
                // fails, the method returns early and this line is not reached.
                VerificationSaved();
                InsertLogEntry(SqlTransactionType.Update, "Verification", currentVerification);

                // Passing currentVerification refreshes only the row with that ID and not the
                // whole list.
                VerificationListUpdateCurrentList(currentVerification, listViewVerification);
                #endregion
                //ta bort processmeddelande
                ProcessStop();
            }
        }

        /// <summary>
        /// Reloads list rows from the Verification table in place, without removing or adding rows.
        /// With an empty strCheck every row is reloaded. Otherwise only the rows whose first column
        /// equals strCheck are reloaded. Rows whose ID is no longer found keep their old text.
        /// </summary>
        private void VerificationListUpdateCurrentList(string strCheck, ListView listView)
        {
            bool flag = true;

            SqlDataReader dataReader;
            string transactionType;
            string sNumber;
            string tableName;
            SqlCommand command;
            SqlConnection sqlCon1;
            string commandstring;
            bool isExported;
            string strExported;
            int antalVerifikationer = listView.Items.Count;

            SqlConnection sqlCon4 = new SqlConnection();

            sqlCon1 = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            // The row count is taken once before the loop. That holds because this method only
            // changes the text of existing rows.
            for (int i = 0; i < antalVerifikationer; i++)
            {
                // The row's text is its first sub-item, which holds the VerificationID.
                if (strCheck == listView.Items[i].Text || strCheck == "")
                {
                    try
                    {
                        command = new SqlCommand();
                        command.Connection = sqlCon1;
                        command.CommandType = System.Data.CommandType.Text;

                        commandstring = "";
                        commandstring = "SELECT Verification.VerificationID,Verification.TableName,Verification.Serie,Verification.Number,Verification.Text,Verification.Date,Verification.Exported FROM Verification WHERE VerificationID = @verificationId";
                        command.CommandText = string.Format(commandstring, Name);
                        command.Parameters.AddWithValue("@verificationId", listView.Items[i].Text);
                        sqlCon1.Open();
                        dataReader = command.ExecuteReader();
                        if (dataReader.HasRows)
                        {
                            // Only the first row is read, because VerificationID identifies a
                            // single verification. Unlike the delete lookups, this query does not
                            // filter on Active.
                            dataReader.Read();
                            sNumber = dataReader["Number"].ToString();

                            // "0" and "-1" both mean that no number is set and are shown as blank.
                            // A row with series "A" and number "-1" therefore shows as "A " in the
                            // number column.
                            if (sNumber == "0" || sNumber == "-1")
                            {
                                sNumber = "";
                            }

                            tableName = dataReader["TableName"].ToString();

                            // The table the verification came from picks the display label from
                            // the transaction array. Bill is index 0, CreditBill 1, Payment 2 and
                            // OCR file 3 (either spelling). Any other table gets an empty label.
                            if (tableName == "Bill")
                            {
                                transactionType = transaction[0];
                            }
                            else if (tableName == "CreditBill")
                            {
                                transactionType = transaction[1];
                            }
                            else if (tableName == "Payment")
                            {
                                transactionType = transaction[2];
                            }
                            else if ((tableName == "OCRFile") || (tableName == "OCRfile"))
                            {
                                transactionType = transaction[3];
                            }
                            else
                            {
                                transactionType = "";
                            }

                            // The Exported value is read back from its string form, for example
                            // "True", and shown with the standard Yes or No text.
                            isExported = Convert.ToBoolean(dataReader["Exported"].ToString());
                            if (isExported == flag)
                            {
                                strExported = strStandard_Yes;
                            }
                            else
                            {
                                strExported = strStandard_No;
                            }
                            //uppdatera i listan
                            listView.Items[i].SubItems[0].Text = dataReader["VerificationID"].ToString();
                            // The date goes through its string form and is shown in the short date
                            // format of the current culture.
                            DateTime tmpDate = Convert.ToDateTime(dataReader["Date"].ToString());
                            listView.Items[i].SubItems[1].Text = tmpDate.ToShortDateString();
                            // The sub-item positions follow the list columns: ID, date, series
                            // plus number, type, text and the exported flag.
                            listView.Items[i].SubItems[2].Text = dataReader["Serie"].ToString() + " " + sNumber;
                            listView.Items[i].SubItems[3].Text = transactionType;
                            listView.Items[i].SubItems[4].Text = dataReader["Text"].ToString();
                            listView.Items[i].SubItems[5].Text = strExported;
                        }
                    }
                    catch (SqlException se)
                    {
                        this.SqlExceptionError(se);
                        return;
                    }
                    finally
                    {
                        sqlCon1.Close();
                    }
                }
            }
            ProcessStop();
        }

        /// <summary>
        /// Rebuilds the verification list from scratch. It takes a snapshot of the IDs, empties the
        /// list, then adds a new row through VerificationAddItem for each ID that still has a
        /// Verification row. IDs with no row disappear from the list, and the rows come back in
        /// snapshot order.
        /// </summary>
        private void OLD_VerificationListUpdateCurrentList()
        {
            SqlDataReader dataReader;
            string[] verificationIds;
            SqlCommand command;
            int y, z;
            SqlConnection sqlCon1;
            string commandstring;
            int antalVerifikationer = listViewVerification.Items.Count;

            // The IDs have to be copied before Items.Clear on the next step, because after that
            // the list no longer has them.
            verificationIds = new string[antalVerifikationer];
            for (z = 0; z < verificationIds.Length; z++) verificationIds[z] = "";
            for (y = 0; y < listViewVerification.Items.Count; y++)
            {
                verificationIds[y] = listViewVerification.Items[y].Text;
            }

            // From here on, rows exist only for IDs that are found. A SqlException ends the
            // rebuild with only the rows added so far.
            listViewVerification.Items.Clear();

            SqlConnection sqlCon4 = new SqlConnection();

            sqlCon1 = ConnectToDatabase(databaseConnection2);

            for (int i = 0; i < antalVerifikationer; i++)
            {
                try
                {
                    command = new SqlCommand();
                    command.Connection = sqlCon1;
                    command.CommandType = System.Data.CommandType.Text;

                    commandstring = "";
                    commandstring = "SELECT Verification.VerificationID,Verification.TableName,Verification.Serie,Verification.Number,Verification.Text,Verification.Date,Verification.Exported FROM Verification WHERE VerificationID = @verificationId";
                    command.CommandText = string.Format(commandstring, Name);
                    command.Parameters.AddWithValue("@verificationId", verificationIds[i]);
                    sqlCon1.Open();
                    dataReader = command.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            DateTime tmpDate = Convert.ToDateTime(dataReader["Date"].ToString());
                            // Number and TableName are passed raw, and VerificationAddItem formats
                            // them. Exported is turned into a bool from its string form.
                            VerificationAddItem(dataReader["VerificationID"].ToString(),
                            tmpDate,
                            dataReader["Serie"].ToString(),
                            dataReader["Number"].ToString(),
                            dataReader["TableName"].ToString(),
                            dataReader["Text"].ToString(),
                            Convert.ToBoolean(dataReader["Exported"].ToString()));
                        }
                    }
                }
                catch (SqlException se)
                {
                    this.SqlExceptionError(se);
                    return;
                }
                finally
                {
                    sqlCon1.Close();
                }
            } //End For antalVerifikationer
        }

        /// <summary>
        /// Moves and resizes the controls when the form size changes. The growth of the form beyond
        /// its base size, 903 by 432 scaled by autoScaleRatio and reduced by half of
        /// autoScaleExtra, is spread over the controls. Some parts receive the full growth and
        /// others a capped share. Each position or size is its base value times the scale ratio
        /// plus the share it receives.
        /// </summary>
        private void VerificationListResizeForm()
        {
            Point locationLabel;        //2004-09-08
            Size  sizeListBox;          //2004-09-08
            Point locationVerifikation; //2004-09-08
            Point locationButton;       //2004-09-08

            int intDifferenceIncreaseWidth;         //breddökning
            int intDifferenceIncreaseHeight;        //höjdökning
            int iDifferenceIncreaseHeight;          //höjdökning för "nedersta" tabellen
            int iDifferenceIncreaseHeightHalved;    //halva höjdökningen

            int iDifferenceIncreaseWidth;     //begränsad breddökning
            int iDifferenceIncreaseWidth2;    //textfältets breddökning
            int iDifferenceIncreaseWidth3;    //Avstämningsrutans förflyttning

            //Hämta inställningar
            intDifferenceIncreaseWidth = this.Width - System.Convert.ToInt32(autoScaleRatioX * 903) - System.Convert.ToInt32(autoScaleExtraX * 0.5);

            //Höjden som tabellen ska ökas i
            intDifferenceIncreaseHeight = this.Height - System.Convert.ToInt32(autoScaleRatioY * 432) - System.Convert.ToInt32(autoScaleExtraY * 0.5);

            //Talar om för "nedersta" tabellen hur mycket den skal öka i höjd
            iDifferenceIncreaseHeight = intDifferenceIncreaseHeight - System.Convert.ToInt32(autoScaleRatioY * 200);
            // The bottom list only grows once the form is more than 200 scaled units taller than
            // its base height. With ratio 1, no extra and Height 732, the height growth is 300 and
            // this value is 100. Anything negative becomes 0.
            if (iDifferenceIncreaseHeight < 0)
                iDifferenceIncreaseHeight = 0;

            // Half of the height growth goes to the upper section, capped at 100 scaled units.
            // With a height growth of 300 the half is 150, which is capped to 100.
            iDifferenceIncreaseHeightHalved = intDifferenceIncreaseHeight / 2;

            //Sätt max ökning 100
            if (iDifferenceIncreaseHeightHalved > System.Convert.ToInt32(autoScaleRatioY * 100))
                iDifferenceIncreaseHeightHalved = System.Convert.ToInt32(autoScaleRatioY * 100);

            // The text box and the date picker may widen by at most 250 scaled units, however wide
            // the form becomes.
            iDifferenceIncreaseWidth2 = intDifferenceIncreaseWidth;

            if (intDifferenceIncreaseWidth > System.Convert.ToInt32(autoScaleRatioX * 250))
                iDifferenceIncreaseWidth2 = System.Convert.ToInt32(autoScaleRatioX * 250);

            // The post buttons move down with the upper section by the capped half of the height
            // growth.
            locationButton = new Point(System.Convert.ToInt32(autoScaleRatioX * 6), System.Convert.ToInt32(autoScaleRatioY * 126) + iDifferenceIncreaseHeightHalved);
            buttonRemove.Location = locationButton;
            locationButton = new Point(System.Convert.ToInt32(autoScaleRatioX * 122), System.Convert.ToInt32(autoScaleRatioY * 126) + iDifferenceIncreaseHeightHalved);
            buttonSaveChanges.Location = locationButton;

            //Posterna som ska ökas i höjd
            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 563) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 75) + iDifferenceIncreaseHeightHalved);
            // Size built from a Point takes X as the width and Y as the height, so these Point
            // values are sizes and not positions.
            sizeListBox = new Size(locationVerifikation);
            listViewPosts.Size = sizeListBox;

            //Verifikationsrutan
            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 575) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 155) + iDifferenceIncreaseHeightHalved);
            sizeListBox = new Size(locationVerifikation);
            groupBoxVerification.Size = sizeListBox;

            locationLabel = new Point(System.Convert.ToInt32(autoScaleRatioX * 343) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 131) + iDifferenceIncreaseHeightHalved);
            labelCurrency.Location = locationLabel;
            locationLabel = new Point(System.Convert.ToInt32(autoScaleRatioX * 402) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 127) + iDifferenceIncreaseHeightHalved);
            textBoxCurrency.Location = locationLabel;
            locationLabel = new Point(System.Convert.ToInt32(autoScaleRatioX * 445) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 130) + iDifferenceIncreaseHeightHalved);
            checkBoxExported.Location = locationLabel;

            // With ratio 1 and a width growth of 100, the text box is 244 wide and the date picker
            // moves to x 502.
            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 144) + iDifferenceIncreaseWidth2, System.Convert.ToInt32(autoScaleRatioY * 20));
            sizeListBox = new Size(locationVerifikation);
            textBoxText.Size = sizeListBox;

            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 402) + iDifferenceIncreaseWidth2, System.Convert.ToInt32(autoScaleRatioY * 19));
            dateTimePickerDate.Location = locationVerifikation;

            //maxWidth
            iDifferenceIncreaseWidth = intDifferenceIncreaseWidth;
            // The balance box may widen by at most 20 scaled units and never shrinks below its
            // base width. Whatever width growth is left over moves the balance label and box to
            // the right instead.
            if (intDifferenceIncreaseWidth > System.Convert.ToInt32(autoScaleRatioX * 20))
                iDifferenceIncreaseWidth = System.Convert.ToInt32(autoScaleRatioX * 20);

            if (iDifferenceIncreaseWidth < 0)
                iDifferenceIncreaseWidth = 0;

            // With ratio 1 and a width growth of 100, the balance box widens by 20 and moves right
            // by 80.
            iDifferenceIncreaseWidth3 = intDifferenceIncreaseWidth - iDifferenceIncreaseWidth;

            locationLabel = new Point(System.Convert.ToInt32(autoScaleRatioX * 225) + iDifferenceIncreaseWidth3, System.Convert.ToInt32(autoScaleRatioY * 131) + iDifferenceIncreaseHeightHalved);
            labelBalance.Location = locationLabel;

            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 287) + iDifferenceIncreaseWidth3, System.Convert.ToInt32(autoScaleRatioY * 127) + iDifferenceIncreaseHeightHalved);
            textBoxBalance.Location = locationVerifikation;

            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 50) + iDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 20));
            sizeListBox = new Size(locationVerifikation);
            textBoxBalance.Size = sizeListBox;

            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 593) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 33));
            groupBoxPost.Location = locationVerifikation;

            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 282), System.Convert.ToInt32(autoScaleRatioY * 155) + iDifferenceIncreaseHeightHalved);
            sizeListBox = new Size(locationVerifikation);
            groupBoxPost.Size = sizeListBox;

            //Sökrutan
            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 12), System.Convert.ToInt32(autoScaleRatioY * 194) + iDifferenceIncreaseHeightHalved);
            groupBoxSearch.Location = locationVerifikation;

            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 863) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 68));
            sizeListBox = new Size(locationVerifikation);
            groupBoxSearch.Size = sizeListBox;

            //Sökknapp
            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 782) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 39));
            buttonSearch.Location = locationVerifikation;

            //Sök tabellen
            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 12), System.Convert.ToInt32(autoScaleRatioY * 268) + iDifferenceIncreaseHeightHalved);
            listViewVerification.Location = locationVerifikation;

            // The verification list gets both the capped half of the height growth and the bottom
            // share. With a height growth of 300, that is 100 plus 100.
            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 863) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 85) + iDifferenceIncreaseHeightHalved + iDifferenceIncreaseHeight);
            sizeListBox = new Size(locationVerifikation);
            listViewVerification.Size = sizeListBox;

            //Ta bort knapp
            locationVerifikation = new Point(System.Convert.ToInt32(autoScaleRatioX * 12), System.Convert.ToInt32(autoScaleRatioY * 359) + intDifferenceIncreaseHeight);
            // The bottom buttons use the full height growth, so they stay at the same distance
            // from the lower edge of the form.
            buttonVerificationRemove.Location = locationVerifikation;

            //Stang Knapp
            locationButton = new Point(System.Convert.ToInt32(autoScaleRatioX * 800) + intDifferenceIncreaseWidth, System.Convert.ToInt32(autoScaleRatioY * 359) + intDifferenceIncreaseHeight);
            buttonClose.Location = locationButton;
        }

        /// <summary>
        /// Writes the form's position, size, column widths, chosen company and search dates to
        /// VerificationList.frm. It makes up to maxSaveAttempts tries and waits timeBetweenSaveLoad
        /// milliseconds after each failed try. It returns true on the first successful write and
        /// false when every try has failed.
        /// </summary>
        private bool SaveVerificationListForm()
        {
            BinaryWriter writer;
            FileStream fsFormFile = null;
            int i = 0;

            // If maxSaveAttempts is zero or less, the loop does not run. fsFormFile is then still
            // null, the final Close throws and is ignored, and the method returns false.
            while (i < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces an existing file, so every try starts from an empty
                    // file.
                    fsFormFile = new FileStream(formDirectory + "VerificationList.frm", FileMode.Create);
                    writer = new BinaryWriter(fsFormFile);

                    //Write singnature
                    writer.Write("VerificationList");

                    //Write Locaton
                    writer.Write(Location.X.ToString());
                    writer.Write(Location.Y.ToString());

                    //Write Size
                    writer.Write(Size.Width.ToString());
                    writer.Write(Size.Height.ToString());
                    //Write kolumnwidth
                    writer.Write(columnHeaderAccount.Width.ToString());
                    writer.Write(columnHeaderDebit.Width.ToString());
                    writer.Write(columnHeaderCredit.Width.ToString());
                    writer.Write(columnHeaderPostText.Width.ToString());

                    //Write kolumnwidth
                    writer.Write(columnHeaderID.Width.ToString());
                    writer.Write(columnHeaderDate.Width.ToString());
                    writer.Write(columnHeaderNumber.Width.ToString());
                    writer.Write(columnHeaderType.Width.ToString());
                    writer.Write(columnHeaderText.Width.ToString());
                    writer.Write(columnHeaderExported.Width.ToString());

                    // Each BinaryWriter.Write of a string writes a length prefix and then the
                    // text. The order of these writes is the file layout: the signature first,
                    // then the values from location through the search dates. Adding, removing or
                    // reordering a write changes the format.
                    writer.Write(comboBoxCompany.Text);
                    writer.Write(dateTimePickerSearchFrom.Value.ToShortDateString());
                    writer.Write(dateTimePickerSearchTo.Value.ToShortDateString());

                    fsFormFile.Close();

                    return (true);
                }
                catch (Exception)
                {
                    // The stream may be null if the FileStream constructor itself failed. The
                    // exception from Close is swallowed so that the retry can still go ahead.
                    try
                    {
                        fsFormFile.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // The pause gives whatever holds the file time to release it before the next
                    // try.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                i++;
            }

            // After the last failed try the stream was already closed in the catch, or was never
            // opened. Any exception from closing again is ignored.
            try
            {
                fsFormFile.Close();
            }
            catch (Exception)
            {
            }

            return (false);
        }
    }
}
